/*
 * Builds the hangar scene: global objects and the camera, then HangarPanels for the panel insides,
 * then this file's placement of panels, the plane turntable, the main menu's Button_Function
 * wiring, level select with the unlock manager, and the first-run guide. The StarRatingSync
 * created at the start is only given its level buttons after the level select loop builds them.
 */
using UnityEngine;
using static Example.Kit;

namespace Example
{
	/// <summary>
	/// Scene 1 "VisitPlane", the hangar. Shared with HangarPanels (both get-or-create with uiRoot.Child):
	/// the menu panels, direct children of "UI Root": Panel_CAFI, Panel_Shop, Panel_Task, Panel_Rank,
	/// Panel_SelectMode, Panel_SelectBattle, Panel_Seting, Panel_Achieve, Panel_GoldenHelmet, Panel_King_Tishi.
	/// This file places their positions, each panel's "Button_Back" (Panel_GoldenHelmet: "Button_BackG",
	/// level button "99"; Panel_King_Tishi: "Button_HuiQu"), the tagged labels Panel_Main/Gold, Panel_Main/Diamonds,
	/// Panel_Shop/Gold, Panel_Shop/Diamonds. HangarPanels fills the insides of Shop, Task, Rank, Seting, Achieve
	/// (Label_CurID, read by Button_Function), GoldenHelmet and the gift packs, and adds PackageMgr (Mgr),
	/// PurchaseProxy (Main Camera), TaskMgr, AchieMgr.
	/// </summary>
	public static class HangarScene
	{
		public static void Build()
		{
			Obj("Global").Add<Global>();
			Obj("ReadDataInTxt").Add<ReadDataInTxt>();
			Fill(Obj("AudioBase", null, "audio").Add<AudioBase>());
			GameObject uiRoot = Obj("UI Root");
			uiRoot.Add<UIRoot>();
			// Tagged MainCamera, the tag Camera.main looks up, and handed to HangarPanels and
			// VisitPlane below.
			GameObject cam = Obj("Main Camera", null, "MainCamera");
			cam.Add<Camera>();
			cam.transform.localPosition = new Vector3(-7.5f, 8f, -16.3f);
			GameObject mgr = Obj("Mgr");
			StarRatingSync stars = mgr.Add<StarRatingSync>();
			// Called once the UI root, Mgr and camera exist, since HangarPanels adds components to
			// all three.
			HangarPanels.Build(uiRoot, mgr, cam);

			GameObject fx = Holder("HangarFX");
			GameObject back = uiRoot.Child("Null_Back");
			back.transform.localPosition = new Vector3(-3000, 0, 0);
			// All eight panels share Null_Back's x of -3000; the golden-helmet and king-tip panels
			// get their own x values.
			foreach (string p in new[] { "CAFI", "Shop", "Task", "Rank", "SelectMode", "SelectBattle", "Seting", "Achieve" })
				uiRoot.Child("Panel_" + p).transform.localPosition = new Vector3(-3000, 0, 0);
			GameObject golden = uiRoot.Child("Panel_GoldenHelmet"), tishi = uiRoot.Child("Panel_King_Tishi");
			golden.transform.localPosition = new Vector3(3330, 0, 0);
			tishi.transform.localPosition = new Vector3(-2258, 0, 0);

			// 3D: turntable with the 13 planes, camera at its far point
			GameObject visit = Obj("VisitPlane");
			VisitPlane vp = visit.Add<VisitPlane>();
			vp.plane = visit.Child("Plane");
			// vp.camera is the camera GameObject, not its Camera component.
			vp.camera = cam;
			vp.cameraPoint = visit.Child("CameraPoint");
			Fill(Obj("View_Ctrl").Add<View_Ctrl>());

			// main menu
			GameObject main = uiRoot.Child("Panel_Main");
			Button_Function bf = main.Add<Button_Function>();
			bf.childP = vp.plane.Child("childP");
			bf.childOldP = visit.Child("childOldP");
			bf.Planes = new GameObject[13];
			// The 13 hangar planes use the same ids as the battle's, 10001 to 10013, under
			// childOldP.
			for (int i = 0; i < 13; i++) bf.Planes[i] = Obj((10001 + i).ToString(), bf.childOldP, null, false);
			foreach (string t in new[] { "Gold", "Diamonds" }) {
				// Each tag is put on two labels, the main panel's and the shop's, so a search by
				// tag finds both.
				main.Label(t).tag = t;
				uiRoot.Label("Panel_Shop/" + t).tag = t;
			}
			bf.PlaneName = main.Label("PlaneName");
			bf.JQ = main.Child("JQ").Add<UIProgressBar>();
			bf.DD = main.Child("DD").Add<UIProgressBar>();
			bf.MZ = main.Child("MZ").Add<UIProgressBar>();
			bf.NJ = main.Child("NJ").Add<UIProgressBar>();
			bf.m_PlaneLevel = main.Label("Label_Level");
			bf.m_NeedCount = main.Label("Label_NeedCount");
			bf.m_NeedType = main.Sprite("Sprite_NeedType");
			bf.m_Max = main.Sprite("Max").gameObject;
			bf.m_UpFXPrefab = fx.Child("UpFX");
			bf.btnL = main.Child("Button_L");
			bf.btnR = main.Child("Button_R");
			bf.btnUp = main.Child("Button_Up");
			bf.btnBuy = main.Child("Button_Buy");
			bf.unLock = main.Sprite("Sprite_PlaneLock").gameObject;
			bf.btnExit = main.Child("Button_Exit");
			bf.ExitPanel = main.Child("ExitPanel");
			bf.btnYes = bf.ExitPanel.Child("Yes Button");
			bf.btnNo = bf.ExitPanel.Child("No Button");
			bf.ExitPanel.SetActive(false);
			bf.btnStart = MenuButton(main, "SelectMode");
			bf.btnShop = MenuButton(main, "Shop");
			bf.btnTask = MenuButton(main, "Task");
			bf.btnRank = MenuButton(main, "Rank");
			bf.btnSeting = MenuButton(main, "Seting");
			bf.btnAchieve = MenuButton(main, "Achieve");
			bf.btnKJJJ = MenuButton(main, "CAFI");
			bf.btnGold = main.Child("BtnGold_Shop");
			bf.btnPower = main.Child("BtnPower_Shop");
			bf.Null_Back = back;
			bf.Panel_CAFI = uiRoot.Child("Panel_CAFI");
			bf.Panel_Shop = uiRoot.Child("Panel_Shop");
			bf.Panel_Task = uiRoot.Child("Panel_Task");
			bf.Panel_Rank = uiRoot.Child("Panel_Rank");
			bf.Panel_SelectMode = uiRoot.Child("Panel_SelectMode");
			bf.Panel_SelectBattle = uiRoot.Child("Panel_SelectBattle");
			bf.Panel_Seting = uiRoot.Child("Panel_Seting");
			bf.Panel_Achieve = uiRoot.Child("Panel_Achieve");
			bf.Panel_GoldenHelmet = golden;
			bf.Panel_King_Tishi = tishi;
			// Each panel's back button has the same name Button_Back under its own panel, so only
			// the field tells them apart.
			bf.btnBack = bf.Panel_CAFI.Child("Button_Back");
			bf.btnBackSH = bf.Panel_Shop.Child("Button_Back");
			bf.btnBackT = bf.Panel_Task.Child("Button_Back");
			bf.btnBackR = bf.Panel_Rank.Child("Button_Back");
			bf.btnBackSM = bf.Panel_SelectMode.Child("Button_Back");
			bf.btnBackB = bf.Panel_SelectBattle.Child("Button_Back");
			bf.btnBackS = bf.Panel_Seting.Child("Button_Back");
			bf.btnBackA = bf.Panel_Achieve.Child("Button_Back");
			bf.btnBackG = golden.Child("Button_BackG");
			bf.btnSelectStart = bf.Panel_SelectMode.Child("ButtonB");
			bf.btnKing = bf.Panel_SelectMode.Child("ButtonK");
			bf.btnSelectBattleK = golden.Child("99");
			bf.J7GHuiQu = tishi.Child("Button_HuiQu");

			// level select: items 0..14, each with its button named by index; the lock of button N sits beside it as m_Copy[N-1]
			GameObject list = bf.Panel_SelectBattle.Child("NO_Panel_SeceltBattle");
			SelectBattle sb = list.Add<SelectBattle>();
			sb.item = new GameObject[15];
			bf.btnSelectBattles = new GameObject[15];
			GameObject[] locks = new GameObject[14];
			// Builds Level0 to Level14; button i is the child named by i and gets a BoxCollider
			// and a UIButton whose tween target is its Background sprite.
			for (int i = 0; i < 15; i++) {
				GameObject item = sb.item[i] = list.Child("Level" + i);
				foreach (string l in new[] { "Label_PlaneName", "Label_Description", "Label_LevelName" }) item.Label(l);
				item.Sprite("Description_Sprite");
				item.Sprite("Kuang/SpriteU");
				// Three dark sprites per item, Tex_Sprite1 to Tex_Sprite3, all with sprite name
				// LabelDark.
				for (int k = 1; k <= 3; k++) item.Sprite("Tex_Sprite" + k, "LabelDark");
				GameObject b = bf.btnSelectBattles[i] = item.Child(i.ToString());
				b.Add<BoxCollider>();
				b.Add<UIButton>().tweenTarget = b.Sprite("Background").gameObject;
				b.Sprite("Sprite_CanZhan");
				// Example: Level3's lock lands in locks[2]; Level0 gets none, which is why locks
				// holds only 14.
				if (i > 0) locks[i - 1] = item.Sprite("Lock", "Lock").gameObject;
			}
			// StarRatingSync shares the same array of 15 level buttons as Button_Function.
			stars.m_CopyID = bf.btnSelectBattles;

			UnLockMgr um = Obj("UnLockMgr", uiRoot).Add<UnLockMgr>();
			um.m_Copy = locks;
			um.m_PlaneLockSprite = bf.unLock;
			um.m_UpBtn = bf.btnUp;
			um.m_BuyBtn = bf.btnBuy;
			bf.btnBuy.Label("Label");
			bf.btnBuy.Sprite("BackgroundL");
			um.m_PlayFlyBtn = bf.btnStart;
			um.m_Max = bf.m_Max;
			um.m_UnLockFXPrefab = fx.Child("UnLockFX");
			um.m_UnLockCopyFXPrefab = fx.Child("UnLockCopyFX");
			um.m_MsgDialog = Obj("MsgDialog", uiRoot, null, false);
			// The message dialog's OK button goes to UnLockMgr, and its shop button into
			// Button_Function as btnCZ.
			um.m_MsgDiaogOKBtn = um.m_MsgDialog.Child("OKButton");
			bf.btnCZ = um.m_MsgDialog.Child("CZButton_Shop");
			um.m_MsgDialog.Label("MsgLabel");
			um.m_UnLockCopyProgress = bf.Panel_SelectBattle.Child("Progress").Add<UIProgressBar>();
			um.PanelSeceltBattle = bf.Panel_SelectBattle;
			um.btn_BattleSelectN = bf.Panel_SelectBattle.Child("Button_Normal");
			um.btn_BattleSelectJ = bf.Panel_SelectBattle.Child("Button_King");
			// Initial sprite names: Btn_N_Down for the normal tab, Btn_J_Normal for the king tab.
			um.BBSN = um.btn_BattleSelectN.Sprite("Background", "Btn_N_Down");
			um.BBSJ = um.btn_BattleSelectJ.Sprite("Background", "Btn_J_Normal");
			um.canYouWantKing = uiRoot.Child("Panel_YouKing");
			// Panel_YouKing and Panel_MeiQian are placed at (3333, 3333) and x 4560.
			um.canYouWantKing.transform.localPosition = new Vector3(3333, 3333, 0);
			um.btn_YouKingYes = um.canYouWantKing.Child("Button_Yes");
			um.btn_YouKingNo = um.canYouWantKing.Child("Button_No");
			um.m_MeiQian = uiRoot.Child("Panel_MeiQian");
			um.m_MeiQian.transform.localPosition = new Vector3(4560, 0, 0);
			um.btn_MeiQian = um.m_MeiQian.Child("Button_MeiQian");
			Fill(um);
			// ButtonB in the mode panel sends SelectBattleOnClick to UnLockMgr's object, so that
			// handler lives in UnLockMgr rather than Button_Function.
			bf.btnSelectStart.Message(um.gameObject, "SelectBattleOnClick");

			// first-run guide: masks stop hangar movement while pressed
			NewBeeGuide guide = Fill(Obj("NewBeeGuide", uiRoot).Add<NewBeeGuide>());
			// Fill runs first and the masks are then read from the guide's fields; the hand icon
			// array gets one sprite.
			guide.m_HandIcon = new[] { guide.gameObject.Sprite("Sprite_Hand").gameObject };
			foreach (GameObject m in new[] { guide.m_Mask1, guide.m_Mask2, guide.m_Mask3 }) {
				m.Add<MaskOnClick>();
				// Each mask sends AnXia to its own object on press and TanQi on release, the
				// object where MaskOnClick was just added.
				m.Message(m, "AnXia", UIButtonMessage.Trigger.OnPress);
				m.Message(m, "TanQi", UIButtonMessage.Trigger.OnRelease);
			}
			vp.newbee2 = guide.m_Mask2;
		}

		/// <summary>A menu button: BtnAudio, and BtnColor over its "btn_X_Normal" / "Label_X_Normal" sprites.</summary>
		static GameObject MenuButton(GameObject parent, string panel)
		{
			// Looks up Button_X under parent and the Background and Label sprites under it, named
			// from the panel: panel Shop gives btn_Shop_Normal and Label_Shop_Normal.
			GameObject b = parent.Child("Button_" + panel);
			b.Add<BtnAudio>();
			BtnColor c = b.Add<BtnColor>();
			c.S1 = b.Sprite("Background", "btn_" + panel + "_Normal");
			c.S2 = b.Sprite("Label", "Label_" + panel + "_Normal");
			return b;
		}
	}
}
