/*
 * Drives the hangar scene end to end through typed commands. Each fact calls Hangar, which runs
 * the start, optionally seeds PlayerPrefs, loads VisitPlane and steps two frames. The fact then
 * issues Run commands such as click, show, touch, key and seconds, and asserts on the reply text,
 * on PlayerPrefs and on static game state. Shows, Clicks and DoubleTap wrap the recurring command
 * patterns. Every fact ends by requiring Host.Errors to be zero, so any error logged along the way
 * fails it.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The hangar (J4-J9, J25) through the scene as the start builds it and typed commands.</summary>
	public class HangarTests : Play
	{
		/// <summary>The start, then the hangar on PREFS ("Gold", 500, "UnLockPlane", ",10002" ...); </summary>
		void Hangar(params object[] prefs)
		{
			// Start runs before the seeded prefs are written, so seeded values overwrite whatever
			// the start stored, and the scene load below reads them.
			Start();
			// Whenever prefs are given, "One" is also set to 1; a bare Hangar() never sets it
			// here.
			if (prefs.Length > 0) PlayerPrefs.SetInt("One", 1);
			// Arguments come as key/value pairs, and an odd count indexes past the end. An int
			// value goes through SetInt and anything else is cast to string, e.g. ("Gold", 500,
			// "UnLockPlane", ",10002") stores Gold=500 and UnLockPlane=",10002".
			for (int i = 0; i < prefs.Length; i += 2)
				if (prefs[i + 1] is int) PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
				else PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
			// Two steps after the load let the scene's startup code run before the first command.
			Host.LoadScene("VisitPlane");
			Host.Step(2);
		}

		static void Shows(string name, params string[] parts)
		{
			// Each fragment only has to appear somewhere in the show reply, so "-11.0)" matches
			// any value ending that way and " active" with its leading space excludes "inactive".
			string s = Run("show " + name);
			foreach (string p in parts) Assert.Contains(p, s);
		}

		/// <summary>
		/// Two touch/up pairs at the 640,360 screen centre form a double tap; the two seconds let
		/// the camera move finish before it is inspected.
		/// </summary>
		static void DoubleTap() { Run("touch 640 360"); Run("up"); Run("touch 640 360"); Run("up"); Run("seconds 2"); }

		/// <summary>
		/// The click reply must be exactly "OnClick " plus the name, so clicking an inactive or
		/// unclickable object fails here; the facts use Run directly where such a reply is
		/// expected.
		/// </summary>
		static void Clicks(params string[] names) { foreach (string n in names) Assert.Equal("OnClick " + n, Run("click " + n)); }

		[Fact]
		public void CarouselStepsThroughThePlanesAndTheViewTurnsAndZooms()
		{
			Hangar();
			Shows("PlaneName", "歼五");
			Shows("Button_L", "(0.0, 1000.0, 0.0)");
			Shows("Label_Level", "Lv.1/5");
			Shows("Label_NeedCount", "\"300\"");
			Shows("Sprite_NeedType", "Label_Gold");
			Shows("JQ", "value 0.19");
			Clicks("Button_R");
			Shows("PlaneName", "歼六");
			Shows("Button_Buy", "active");
			Shows("Button_Buy/Label", "\"1000\"");
			Shows("Sprite_PlaneLock", " active");
			Assert.Contains("inactive", Run("show Button_Up"));
			// Stepping to the second plane stores it as CurUsePlaneID even while its lock sprite
			// and Buy button are showing.
			Assert.Equal("10002", PlayerPrefs.GetString("CurUsePlaneID"));
			// Eleven more right clicks move from plane 2 to plane 13, which is the last one
			// because Button_R then parks.
			for (int i = 0; i < 11; i++) Clicks("Button_R");
			Shows("PlaneName", "歼三十一");
			Shows("Button_R", "(-25.0, 1000.0, 0.0)");

			// A 100 px drag to the right leaves the plane's yaw at 330 and view_obj's yaw at 5
			// degrees.
			Run("touch 640 360"); Run("move 690 360"); Run("move 740 360"); Run("up");
			Assert.Equal(330, GameObject.Find("VisitPlane/Plane").transform.localEulerAngles.y, 1);
			Assert.Equal(5, GameObject.Find("View_Ctrl/view_obj").transform.localEulerAngles.y, 1);
			DoubleTap();
			Shows("Main Camera", "-11.0)");

			// After the reload on a desktop platform, the J key gives the same camera zoom as the
			// double tap, and the selected plane survives the reload.
			Host.SetPlatform(RuntimePlatform.WindowsPlayer);
			Host.LoadScene("VisitPlane");
			Run("key J"); Run("seconds 2");
			Shows("Main Camera", "-11.0)");
			Shows("PlaneName", "歼三十一");
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void UpgradeChargesUpToLevelFiveAndNothingWhenUnderfunded()
		{
			Hangar();
			// With no gold, the upgrade only shows the message; gold and level stay unchanged.
			Clicks("Button_Up");
			Shows("MsgLabel", "资金不足.");
			Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
			Assert.Equal(1, PlayerPrefs.GetInt("Plane_10001_CurLevel"));
			Clicks("OKButton");

			// From 5000 the first upgrade leaves 4700 (cost 300), and the four upgrades to level 5
			// leave 900, so they cost 4100 in all.
			PlayerPrefs.SetInt("Gold", 5000);
			Clicks("Button_Up");
			Shows("Label_Level", "Lv.2/5");
			Shows("JQ", "value 0.22");
			Assert.Equal(4700, PlayerPrefs.GetInt("Gold"));
			Clicks("Button_Up", "Button_Up", "Button_Up");
			Shows("Label_Level", "Lv.5/5");
			Shows("Max", " active");
			// At level 5 Button_Up is hidden. Sending UpgradeOnClick straight to Panel_Main shows
			// that the handler itself charges nothing further and keeps the level at 5.
			Assert.Contains("no active object", Run("click Button_Up"));
			Run("send Panel_Main UpgradeOnClick");
			Assert.Equal(900, PlayerPrefs.GetInt("Gold"));
			Assert.Equal(5, PlayerPrefs.GetInt("Plane_10001_CurLevel"));
			Assert.Equal(18, PlayerPrefs.GetFloat("Plane_10001_CurGunDamage"));
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void PurchaseNeedsTheUnlockAndTheMoney()
		{
			Hangar("Gold", 500, "UnLockPlane", ",10002");
			Clicks("Button_R", "Button_Buy");
			Shows("MsgLabel", "资金不足.");
			Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
			// The shop button in the message dialog closes the dialog and slides the shop in.
			Clicks("CZButton_Shop");
			Shows("MsgDialog", "inactive");
			Shows("Panel_Shop", "(0.0, 0.0, 0.0)");
			Clicks("Panel_Shop/Button_Back");

			// At 1500 gold the purchase costs 1000, leaving 500, and BuyOKPlane gains ",10002".
			PlayerPrefs.SetInt("Gold", 1500);
			Clicks("Button_Buy");
			Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
			Assert.Equal(",10002", PlayerPrefs.GetString("BuyOKPlane"));
			Shows("Sprite_PlaneLock", "inactive");
			Shows("Button_Up", " active");
			Shows("Button_SelectMode", " active");

			// The unlock requirement is checked before gold, so locked planes only show their
			// condition message and gold stays at 500.
			Clicks("Button_R", "Button_Buy");
			Shows("MsgLabel", "通关关卡02可以");
			Clicks("OKButton");
			for (int i = 0; i < 10; i++) Clicks("Button_R");
			Clicks("Button_Buy");
			Shows("MsgLabel", "通关精英关卡15可以");
			Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void EachMenuPanelComesAndBackReturnsAndExitAsks()
		{
			Hangar();
			// Each panel slides to 0 while Panel_Main goes to 3000, and canMoveC is false until
			// Back restores both positions.
			foreach (string p in new[] { "Shop", "Task", "Rank", "Seting", "Achieve", "CAFI", "SelectMode" }) {
				Clicks("Button_" + p);
				Shows("Panel_" + p, "(0.0, 0.0, 0.0)");
				Shows("Panel_Main", "(3000.0, 0.0, 0.0)");
				Assert.False(BaseState.canMoveC);
				Clicks("Panel_" + p + "/Button_Back");
				Shows("Panel_" + p, "(-3000.0, 0.0, 0.0)");
				Shows("Panel_Main", "(0.0, 0.0, 0.0)");
				Assert.True(BaseState.canMoveC);
			}
			Clicks("BtnPower_Shop");
			Shows("Panel_Shop", "(0.0, 0.0, 0.0)");
			// The golden helmet panel opens from the mode panel, and its back button parks it at
			// 3330 and returns to the mode panel.
			Clicks("Panel_Shop/Button_Back", "Button_SelectMode", "ButtonK");
			Shows("Panel_GoldenHelmet", "(0.0, 0.0, 0.0)");
			Clicks("Button_BackG");
			Shows("Panel_GoldenHelmet", "(3330.0, 0.0, 0.0)");
			Shows("Panel_SelectMode", "(0.0, 0.0, 0.0)");

			Shows("ExitPanel", "inactive");
			// Exit requests a quit at once; ExitPanel was inactive before the click.
			Clicks("Button_Exit");
			Assert.True(Host.QuitRequested);
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void LevelSelectShowsLocksStarsAndTheEliteOffer()
		{
			Hangar("Diamonds", 60, "UnLockCopy", ",1002,1003", "CurBattleStarRating", ",0_3,1_2");
			Clicks("Button_SelectMode", "ButtonB");
			Shows("Panel_SelectBattle", "(0.0, 0.0, 0.0)");
			Shows("Level0/Label_LevelName", "东海初战");
			Shows("Level0/Label_PlaneName", "歼六");
			Shows("Level0/Label_Description", "完成关卡可购买");
			Shows("Level3/Label_Description", "\"\"");
			// Unlocked levels get a white background; locked Level3 is grey and refuses the click.
			Shows("Level2/2/Background", "RGBA(1.000, 1.000, 1.000");
			Shows("Level3/3/Background", "RGBA(0.500, 0.500, 0.500");
			Assert.Equal("Level3/3 is not clickable now", Run("click Level3/3"));
			Shows("Level0/Tex_Sprite3", "LabelStarLight");
			Shows("Level1/Tex_Sprite2", "LabelStarLight");
			Shows("Level1/Tex_Sprite3", "LabelDark");
			Shows("Progress", "value 0.09");
			// After two seconds the unlock effect for levels 1 and 2 is recorded in IsUseUnLockFX.
			// FindChild is used because Level2's hidden lock cannot be found by Find.
			Run("seconds 2");
			Assert.Equal(",1,2", PlayerPrefs.GetString("IsUseUnLockFX"));
			Assert.False(GameObject.Find("NO_Panel_SeceltBattle").transform.FindChild("Level2/Lock").gameObject.activeSelf);
			Shows("Level3/Lock", " active");

			Clicks("Panel_SelectBattle/Button_King");
			Shows("Panel_YouKing", "(0.0, 0.0, 0.0)");
			Clicks("Button_No");
			Shows("Panel_SelectBattle", "(0.0, 0.0, 0.0)");
			// With 60 diamonds the elite offer only opens Panel_MeiQian and takes nothing; at 61
			// it costs 60, leaving 1.
			Clicks("Panel_SelectBattle/Button_King", "Button_Yes");
			Shows("Panel_MeiQian", "(0.0, 0.0, 0.0)");
			Assert.Equal(60, PlayerPrefs.GetInt("Diamonds"));
			Clicks("Button_MeiQian");
			Shows("Panel_MeiQian", "(4560.0, 0.0, 0.0)");

			PlayerPrefs.SetInt("Diamonds", 61);
			Clicks("Panel_SelectBattle/Button_King", "Button_Yes");
			Assert.Equal(1, PlayerPrefs.GetInt("Diamonds"));
			Assert.Equal(1, PlayerPrefs.GetInt("youCanInKingBattle"));
			Shows("Level0/Label_LevelName", "精英东海初战");
			Clicks("Panel_SelectBattle/Button_Normal");
			Shows("Level0/Label_LevelName", "东海初战");
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void ALevelButtonStartsTheBattleAndTheGoldenHelmetNeedsALaterPlane()
		{
			Hangar("Gold", 300);
			// 300 gold pays the first upgrade. Entering the golden helmet level "99" with plane
			// 10001 shows Panel_King_Tishi and stays in VisitPlane.
			Clicks("Button_Up", "Button_SelectMode", "ButtonK", "99");
			Shows("Panel_King_Tishi", "(-258.0, 0.0, 0.0)");
			Assert.Equal("scene VisitPlane", Run("scene"));
			Clicks("Button_HuiQu");
			Shows("Panel_GoldenHelmet", "(0.0, 0.0, 0.0)");
			// A normal level button loads the Loading scene aimed at moou and sets plane, copy,
			// scene number and battle prefs.
			Clicks("Button_BackG", "ButtonB", "Level0/0");
			Assert.Equal("scene Loading", Run("scene"));
			Assert.Equal("moou", Global.s_Instance.CurLoadSceneName);
			Assert.Equal("10001", BaseState.curPlane);
			Assert.Equal("0", Global.s_Instance.CurBattleCopyID);
			Assert.Equal(2, BaseState.MatNum);
			Assert.Equal(1001, BaseState.curScence);
			Assert.Equal(60, PlayerPrefs.GetInt("timeLeft"));
			Assert.Equal(240, PlayerPrefs.GetFloat("playerBlood"));
			Run("frames 10");
			Assert.Equal("X 7", Program.Find("ZD_zi").GetComponent<UILabel>().text);

			// Owning 10002 and 10003 and choosing the third plane lets "99" load, with timeLeft
			// 999 and curScence 99.
			Hangar("UnLockPlane", ",10002,10003", "BuyOKPlane", ",10002,10003");
			Clicks("Button_R", "Button_R", "Button_SelectMode", "ButtonK", "99");
			Assert.Equal("scene Loading", Run("scene"));
			Assert.Equal(999, PlayerPrefs.GetInt("timeLeft"));
			Assert.Equal(99, BaseState.curScence);
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void ButtonsSoundChangeSpritesAndSlide()
		{
			Hangar();
			// While the guide mask is pressed canMoveC is false and a double tap leaves the camera
			// at -16.3; after release the double tap zooms to -11.0.
			Run("press NewBeeGuide/m_Mask1");
			Assert.False(BaseState.canMoveC);
			DoubleTap();
			Shows("Main Camera", "-16.3)");
			Run("release NewBeeGuide/m_Mask1");
			DoubleTap();
			Shows("Main Camera", "-11.0)");

			Clicks("Button_Shop");
			Assert.True(GameObject.FindWithTag("audio").GetComponent<AudioBase>().AMBtn.isPlaying);
			// Pressing swaps the button's background and label to their Down sprites, and
			// OnRelease brings back Normal.
			Run("press Button_Shop");
			Shows("Button_Shop/Background", "btn_Shop_Down");
			Shows("Button_Shop/Label", "Label_Shop_Down");
			Run("send Button_Shop OnRelease");
			Shows("Button_Shop/Background", "btn_Shop_Normal");
			// Btn_Open toggles the goods strip: open puts Goods at y 0 with the button turned 45
			// degrees, and closing returns Goods to y 240.
			Clicks("Btn_Open");
			Run("seconds 2");
			Shows("Goods", "(0.0, 0.0, 0.0)");
			Assert.Equal(45, GameObject.Find("Btn_Open").transform.localEulerAngles.z, 1);
			Clicks("Btn_Open");
			Run("seconds 2");
			Shows("Goods", "(0.0, 240.0, 0.0)");
			Assert.Equal(0, Host.Errors);
		}
	}
}
