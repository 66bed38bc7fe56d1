/*
 * Exercises the hangar's menu panels from a fresh player's hangar. Each fact seeds PlayerPrefs,
 * calls Reload so the VisitPlane scene rereads them, then clicks through a panel with Run and
 * checks label text, sprite names, positions and stored prefs. The lookup helpers fall back to a
 * scan of all objects when GameObject.Find misses, which reaches inactive objects. Task facts read
 * the current task IDs from "InTaskIds" and locate each task's row through the row's ID label.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The hangar's menu panels (J16-J22) through the hangar as the start builds it.</summary>
	public class PanelTests : Play
	{
		/// <summary>A new player's hangar.</summary>
		void Hangar() { Start(); Reload(); }
		/// <summary>
		/// Reload applies the same two-frame settling as the start, so prefs written before it are
		/// seen by the scene.
		/// </summary>
		static void Reload() { Host.LoadScene("VisitPlane"); Host.Step(2); }
		/// <summary>
		/// The fallback matches the exact name only, and First throws when nothing matches, so a
		/// missing object fails the fact at the lookup.
		/// </summary>
		static GameObject Go(string path) { return GameObject.Find(path) ?? Host.AllObjects().First(g => g.name == path); }
		static string Text(string path) { return Go(path).GetComponent<UILabel>().text; }
		static UISprite Sprite(string path) { return Go(path).GetComponent<UISprite>(); }
		/// <summary>
		/// On relies on Find returning no inactive objects, so it tells whether the object is
		/// active rather than whether it exists.
		/// </summary>
		static bool On(string path) { return GameObject.Find(path) != null; }
		static int Pref(string key) { return PlayerPrefs.GetInt(key); }
		/// <summary>
		/// Empty entries are dropped, so the leading comma of ",a,b" and an empty pref both
		/// contribute no IDs.
		/// </summary>
		static string[] TaskIds() { return PlayerPrefs.GetString("InTaskIds").Split(',').Where(s => s != "").ToArray(); }
		/// <summary>
		/// activeInHierarchy counts only the buttons actually shown, not the ones under a hidden
		/// parent.
		/// </summary>
		static int ActiveReplaceButtons() { return Host.AllObjects().Count(g => g.name == "ReplaceButton" && g.activeInHierarchy); }

		/// <summary>Path of the OK button of the shown task ID.</summary>
		static string OkButton(string id)
		{
			// Finds the row whose "0LabelTaskID" text equals the ID, takes the row's name and
			// builds TaskList/<row>/OkButton; an ID with no row makes First throw.
			return "TaskList/" + Host.AllObjects().First(g => g.name == "0LabelTaskID" && g.GetComponent<UILabel>().text == id).transform.parent.name + "/OkButton";
		}

		[Fact]
		public void J16_AchievementsPageClaimOnceAndUseTitle()
		{
			Hangar();
			Run("click Button_Achieve");
			// The first page is achievement 1, and its left, reward and title buttons are all
			// hidden; ten right clicks reach the last page, where ButtonAR is hidden.
			Assert.Equal("1", Text("Panel_Achieve/Label_CurID"));
			Assert.Equal("3星通关关卡1", Text("Label_ConditionsName"));
			Assert.False(On("ButtonAL") || On("Button_GetReward") || On("Button_UseTitle"));
			for (int i = 0; i < 10; i++) Run("click ButtonAR");
			Assert.Equal("金头盔", Text("Label_AchieveName"));
			Assert.Equal("(0/100)", Text("Label_Progress"));
			Assert.False(On("ButtonAR"));

			// Achievements 1 and 2 get progress 1 and achievement 5 gets 100; the reload lets the
			// red point pick this up.
			PlayerPrefs.SetInt("Achie_1_Progress", 1);
			PlayerPrefs.SetInt("Achie_2_Progress", 1);
			PlayerPrefs.SetInt("Achie_5_Progress", 100);
			Reload();
			Assert.True(On("AchieMgr/RedPoint"));
			Run("click Button_Achieve");
			// Four right clicks go from ID 1 to ID 5, whose claim pays 500. Its reward button
			// stays hidden after leaving the page and coming back.
			for (int i = 0; i < 4; i++) Run("click ButtonAR");
			Assert.Equal("总击落数达到100       ", Text("Label_ConditionsName"));
			Assert.Equal("(100/100)", Text("Label_Progress"));
			Run("click Button_GetReward");
			Assert.Equal(500, Pref("Gold"));
			Assert.False(On("Button_GetReward"));
			Run("click ButtonAL");
			Run("click ButtonAR");
			Assert.False(On("Button_GetReward"));
			// 领取首个成就后，进度显示的是它自己的
			Reload();
			Run("click Button_Achieve");
			// After the reload the first page is claimable and pays 200 (500 to 700). Using its
			// title stores ",1" and disables the button.
			Run("click Button_GetReward");
			Assert.Equal(700, Pref("Gold"));
			Assert.Equal("(1/1)", Text("Label_Progress"));
			Assert.False(On("Button_GetReward"));
			Run("click Button_UseTitle");
			Assert.Equal(",1", PlayerPrefs.GetString("CurUseTitleID"));
			Assert.Equal("三级飞行员", Text("Label_Title"));
			Assert.Equal("已使用", Text("Button_UseTitle/Label"));
			Assert.Equal("Button_UseTitle is not clickable now", Run("click Button_UseTitle"));
			// Using the next achievement's title replaces the shown title, and going back
			// re-enables the first page's button.
			Run("click ButtonAR");
			Run("click Button_UseTitle");
			Assert.Equal("二级飞行员", Text("Label_Title"));
			Run("click ButtonAL");
			Assert.Equal("使用称号", Text("Button_UseTitle/Label"));
			// After the reload achievement 5 remains claimed and gold stays 700.
			Reload();
			Run("click Button_Achieve");
			for (int i = 0; i < 4; i++) Run("click ButtonAR");
			Assert.Equal("5", Text("Panel_Achieve/Label_CurID"));
			Assert.False(On("Button_GetReward"));
			Assert.Equal(700, Pref("Gold"));
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void J17_DailyTasksShowPayAndLeave()
		{
			Hangar();
			string[] ids = TaskIds();
			// The first character of each ID stands for its task type, so three distinct
			// characters mean three distinct types.
			Assert.Equal(3, ids.Select(id => id[0]).Distinct().Count());
			Run("click Button_Task");
			Assert.Matches(@"^(通关第\d关\d次|击落敌机\d+架|连击等级达到\d级|使用技能\d次)$", Text("Task(Clone)_0/2LabelTaskContent"));
			// The target label reads "0/" followed by the task's TaskParameter2.
			Assert.Equal("0/" + Pref("Task_" + ids[0] + "_TaskParameter2"), Text("Task(Clone)_0/3LabelTaskTarget"));
			// The running totals start at 0 gold and 10 diamonds, the fresh player's balances.
			int gold = 0, diamonds = 10;
			foreach (string id in ids) {
				string m = "Task_" + id + "_";
				// Setting progress equal to TaskParameter2 completes each task. A reward type "1"
				// adds to the gold total and any other type adds to diamonds.
				PlayerPrefs.SetInt(m + "TaskProgress", Pref(m + "TaskParameter2"));
				if (PlayerPrefs.GetString(m + "TaskRewardType") == "1") gold += Pref(m + "TaskRewardCount");
				else diamonds += Pref(m + "TaskRewardCount");
			}
			// Fifty frames give the panel time to mark the red point.
			Run("frames 50");
			Assert.True(On("TaskMgr/RedPoint"));
			foreach (string id in ids) Run("click " + OkButton(id));
			Assert.Equal(gold, Pref("Gold"));
			Assert.Equal(diamonds, Pref("Diamonds"));
			Assert.Empty(TaskIds());
			// Tasks claimed in order a,b,c are stored as "c,b,a,", so each completed ID goes in
			// front.
			Assert.Equal(string.Join(",", ids.Reverse()) + ",", PlayerPrefs.GetString("CompleteTaskIds"));
			Assert.True(On("TaskList/LabelMsg"));

			// The first item's OK sends it to y 11110, while item 2 sits at x -330 and item 3 at x
			// 0.
			Run("click TaskItem1/Button_OK");
			Assert.Equal(11110, Go("TaskItem1").transform.localPosition.y);
			Assert.Equal(-330, Go("TaskItem2").transform.localPosition.x);
			Assert.Equal(0, Go("TaskItem3").transform.localPosition.x);
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void Tasks_ReplaceOnceADayAndANewDayTopsUpToThreeTypes()
		{
			Hangar();
			string[] before = TaskIds();
			Run("click Button_Task");
			// Replacing the middle task keeps the first and third IDs in front, still gives three
			// types, sets IsReplaceOK and hides every replace button.
			Run("click Task(Clone)_1/ReplaceButton");
			string[] ids = TaskIds();
			Assert.Equal(new[] { before[0], before[2] }, ids.Take(2));
			Assert.Equal(3, ids.Select(id => id[0]).Distinct().Count());
			Assert.Equal(1, Pref("IsReplaceOK"));
			Assert.Equal(0, ActiveReplaceButtons());

			// Even after a reload no replace button returns the same day; claiming the first task
			// leaves only the other two IDs.
			PlayerPrefs.SetInt("Task_" + ids[0] + "_TaskProgress", 100);
			Reload();
			Assert.Equal(0, ActiveReplaceButtons());
			Run("frames 50");
			Run("click " + OkButton(ids[0]));
			Reload();
			Assert.Equal(ids.Skip(1), TaskIds());

			// An old CurDate makes the reload count as a new day: the list is topped up to three
			// IDs of three types and all replace buttons return.
			PlayerPrefs.SetString("CurDate", "2000-01-01");
			Reload();
			ids = TaskIds();
			Assert.Equal(3, ids.Length);
			Assert.Equal(3, ids.Select(id => id[0]).Distinct().Count());
			Assert.Equal(3, ActiveReplaceButtons());
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void J18_RankTabsSwitchListsAndFillTenLabels()
		{
			Hangar();
			// Each ranking is ten comma-ended slots with "--" for empty places. CurScoreLin 700 is
			// shown between 900 and 500 in the battle list but not in the king list.
			PlayerPrefs.SetString("scoreManger", "900,500,--,--,--,--,--,--,--,--,");
			PlayerPrefs.SetString("scoreMangerKing", "300,--,--,--,--,--,--,--,--,--,");
			PlayerPrefs.SetInt("CurScoreLin", 700);
			Reload();
			Run("click Button_Rank");
			Assert.Equal(new[] { "900", "700", "500", "--" }, Enumerable.Range(1, 4).Select(i => Text("Score" + i)));
			Assert.Equal("--", Text("Score10"));
			Run("click Button_KingRank");
			Assert.Equal("300", Text("Score1"));
			Assert.Equal("--", Text("Score2"));
			// The selected tab shows its _D sprite and the other tab its _N sprite.
			Assert.Equal("Btn_King_D", Sprite("Button_KingRank").spriteName);
			Assert.Equal("Btn_Battle_N", Sprite("Button_BattleRank").spriteName);
			Run("click Button_BattleRank");
			Assert.Equal("700", Text("Score2"));
			Assert.Equal("Btn_Battle_D", Sprite("Button_BattleRank").spriteName);
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void J19_ShopGoodsCreditOnlyWhenPaidEachItsOwnAndPanelSlides()
		{
			Hangar();
			Run("click Button_Shop");
			Assert.Equal("￥2", Text("Item0/jiage"));
			Assert.Equal("1000", Text("Item0/name"));
			Assert.Equal(("Label_Gold", 48), (Sprite("Item0/Tex_Sprite").spriteName, Sprite("Item0/Tex_Sprite").width));
			Assert.Equal(("Label_Power", 40), (Sprite("Item5/Tex_Sprite").spriteName, Sprite("Item5/Tex_Sprite").width));
			// A purchase without NextPaid set credits nothing, so the fresh 0 gold and 10 diamonds
			// remain.
			Run("click Item0/0");
			Assert.Equal((0, 10), (Pref("Gold"), Pref("Diamonds")));
			int[] gold = { 1000, 3000, 6000, 15000, 25000 }, diamonds = { 20, 55, 120, 260, 400 };
			// NextPaid is set before every purchase. Items 0-4 add their gold amount and items 5-9
			// their diamond amount. The gold sums to 1000+3000+6000+15000+25000 = 50000, which the
			// shop label then shows.
			for (int i = 0; i < 10; i++) {
				int g = Pref("Gold"), d = Pref("Diamonds");
				CmBillingAndroid.NextPaid = true;
				Run("click Item" + i + "/" + i);
				Assert.Equal(i < 5 ? (g + gold[i], d) : (g, d + diamonds[i - 5]), (Pref("Gold"), Pref("Diamonds")));
			}
			Assert.Equal("50000", Text("Panel_Shop/Gold"));
			Run("click Btn_Open");
			Run("frames 40");
			Assert.Equal(0, Go("Goods").transform.localPosition.y);
			Assert.Equal(45, Go("Btn_Open").transform.localEulerAngles.z, 1);
			Run("click Btn_Open");
			Run("frames 40");
			Assert.Equal(240, Go("Goods").transform.localPosition.y);
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void J20_GiftPackTabsBuyWithTheirCodesAndShowBought()
		{
			Hangar();
			Run("click Button_Package");
			// Opening the package panel hides its own button and shows the TeHui tab first.
			Assert.False(On("Button_Package"));
			Assert.True(On("TeHui") && On("Button_TeHuiBuy") && On("FX_TeHui"));
			Assert.False(On("ShouZhan") || On("HuangJin") || On("Button_YiGou"));
			Run("click Button_TeHuiBuy");
			// The unpaid click changes nothing. The paid click adds 10000 gold and 500 diamonds
			// (10 to 510) and marks YiGouLBTH.
			Assert.Equal((0, 10, 0), (Pref("Gold"), Pref("Diamonds"), Pref("YiGouLBTH")));
			CmBillingAndroid.NextPaid = true;
			Run("click Button_TeHuiBuy");
			Assert.Equal((10000, 510, 1), (Pref("Gold"), Pref("Diamonds"), Pref("YiGouLBTH")));

			Run("click Button_ShouZhan");
			Assert.True(On("ShouZhan") && On("Button_ShouZhanBuy") && On("FX_ShouZhan"));
			Assert.False(On("TeHui") || On("HuangJin") || On("FX_TeHui"));
			CmBillingAndroid.NextPaid = true;
			Run("click Button_ShouZhanBuy");
			Assert.Equal(1, Pref("YiGouLBSZ"));
			// The ShouZhan pack adds plane 10011 to BuyOKPlane; opening its tab again shows
			// Button_YiGou instead of its buy button.
			Assert.EndsWith(",10011", PlayerPrefs.GetString("BuyOKPlane"));
			Run("click Button_ShouZhan");
			Assert.True(On("ShouZhan") && On("Button_YiGou"));
			Assert.False(On("Button_ShouZhanBuy"));

			Run("click Button_HuangJin");
			CmBillingAndroid.NextPaid = true;
			Run("click Button_HuangJinBuy");
			Assert.Equal(1, Pref("YiGouLBHJ"));
			// The HuangJin pack appends planes 10010-10013 to UnLockPlane.
			Assert.EndsWith(",10010,10011,10012,10013", PlayerPrefs.GetString("UnLockPlane"));
			Run("click Button_TeHui");
			Assert.True(On("Button_YiGou"));
			Assert.False(On("Button_TeHuiBuy"));
			// Closing the panel brings back Button_Package.
			Run("click Button_Close");
			Assert.False(On("Panel_Package"));
			Assert.True(On("Button_Package"));
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void J21_SettingsTogglesRoundTrip()
		{
			Hangar();
			AudioBase ab = GameObject.FindWithTag("audio").GetComponent<AudioBase>();
			Run("click Button_Seting");
			// For each toggle the first click shows Close, stores 0 and mutes its audio source,
			// and the second click restores Open, 1 and volume 1.
			foreach (var (button, key, source) in new[] { ("Button_Music", "isMusic", ab.AMBG), ("Button_Sound", "isSound", ab.AMBtn) }) {
				Assert.Equal("Open", Sprite(button + "/Background").spriteName);
				Run("click " + button);
				Assert.Equal(("Close", 0, 0f), (Sprite(button + "/Background").spriteName, Pref(key), source.volume));
				Run("click " + button);
				Assert.Equal(("Open", 1, 1f), (Sprite(button + "/Background").spriteName, Pref(key), source.volume));
			}
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void J22_GoldenHelmetBestAndInfoTabsScroll()
		{
			Hangar();
			// With no record the label reads " 0", and with MaxJTKScore 25 it shows the kill count
			// in its sentence.
			Assert.Equal(" 0", Text("Label_MaxShotDown"));
			PlayerPrefs.SetInt("MaxJTKScore", 25);
			Reload();
			Assert.Equal("击落25架敌机", Text("Label_MaxShotDown"));
			Run("click Button_CAFI");
			Assert.Equal(0.03f, Go("ScrollBar").GetComponent<UIScrollBar>().value);
			Assert.Equal("Btn_CAF_D", Sprite("Panel_CAFI/Button_CAF/Label").spriteName);
			Run("click Panel_CAFI/Button_King");
			Assert.True(On("Text_JTK"));
			Assert.False(On("Text_ZGKJ") || On("Text_JTKFXY"));
			Assert.Equal(("Btn_King_D", "BtnLable_CAF"), (Sprite("Panel_CAFI/Button_King/Label").spriteName, Sprite("Panel_CAFI/Button_CAF/Label").spriteName));
			float y = Go("Text_JTK").transform.localPosition.y;
			// A 5 px drag moves the text by 3. The bar value then follows as position over 1280,
			// e.g. (y+3)/1280.
			Run("drag Label_Scroll 0 5");
			Assert.Equal(y + 3, Go("Text_JTK").transform.localPosition.y);
			UIScrollBar bar = Go("ScrollBar").GetComponent<UIScrollBar>();
			Assert.Equal((y + 3) / 1280, bar.value, 4);
			// Dragging the bar moves the text to value times 1280, so text and bar stay in step
			// both ways.
			Run("drag Panel_CAFI/ScrollBar 0 -50");
			Assert.True(bar.value > 0.5f);
			Assert.Equal(bar.value * 1280, Go("Text_JTK").transform.localPosition.y, 3);
			Run("click Panel_CAFI/Button_CAF");
			// Switching tabs resets the bar and the new text's position to 0.
			Assert.Equal((0f, 0f), (bar.value, Go("Text_ZGKJ").transform.localPosition.y));
			Assert.Equal(0, Host.Errors);
		}
	}
}
