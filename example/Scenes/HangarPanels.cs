/*
 * Fills in the hangar's menu panels: each helper takes a panel from uiRoot.Child, adds its manager
 * component and wires that manager's fields to child labels, sprites and buttons created along the
 * way. Build needs only the UI root, the Mgr object and the main camera, which receive the
 * components that don't belong to a single panel.
 */
using UnityEngine;
using static Example.Kit;

namespace Example
{
	/// <summary>The hangar's menu panels: tasks, achievements, shop, gift packs, rank, settings, golden-helmet info.</summary>
	public static class HangarPanels
	{
		public static void Build(GameObject uiRoot, GameObject mgr, GameObject mainCamera)
		{
			// PurchaseProxy goes on the main camera passed in rather than on a panel.
			mainCamera.Add<PurchaseProxy>();
			Shop(uiRoot.Child("Panel_Shop"));
			Tasks(uiRoot.Child("Panel_Task"));
			Achieve(uiRoot, uiRoot.Child("Panel_Achieve"));
			Rank(uiRoot.Child("Panel_Rank"));
			Seting(uiRoot.Child("Panel_Seting"));
			Package(uiRoot, mgr);
			Info(uiRoot.Child("Panel_CAFI"), uiRoot.Child("Panel_GoldenHelmet"));
		}

		/// <summary>Ten goods (FormShop rows 0-9), each with its buy button named by its row; Btn_Open slides them.</summary>
		static void Shop(GameObject p)
		{
			p.Add<ShopGoods>();
			GameObject goods = p.Child("Goods");
			// Goods start 240 up; Btn_Open gets this object as the one it slides.
			goods.transform.localPosition = new Vector3(0, 240, 0);
			p.Child("Btn_Open").Add<Btn_Open>().child = goods;
			ShopMgr m = p.Add<ShopMgr>();
			m.m_GoodsItem = new Transform[10];
			for (int i = 0; i < 10; i++) {
				GameObject item = goods.Child("Item" + i);
				item.Label("jiage"); item.Label("name"); item.Sprite("Tex_Sprite");
				item.Child(i.ToString()).Add<ShopBtn_Buy>();
				m.m_GoodsItem[i] = item.transform;
			}
		}

		/// <summary>TaskMgr with its item prefab and list; three fixed items whose OK buttons carry Task_OK.</summary>
		static void Tasks(GameObject p)
		{
			GameObject list = p.Child("TaskList");
			// The empty-list message starts hidden; the tips label shows the daily refresh text.
			list.Label("LabelMsg", "暂无任务").gameObject.SetActive(false);
			list.Label("LabelTips", "每天登录刷新任务");
			// The task card template lives under its own TaskPrefabs holder, with numbered labels,
			// OK and replace buttons and a reward sprite.
			GameObject task = Obj("Task", Holder("TaskPrefabs"));
			foreach (string n in new[] { "0LabelTaskID", "1LabelTaskName", "2LabelTaskContent", "3LabelTaskTarget", "4LabelTaskReward" }) task.Label(n);
			task.Sprite("4LabelTaskReward/Spritejiangli1");
			task.Child("OkButton"); task.Child("ReplaceButton");
			TweenRotation tw = task.Add<TweenRotation>();
			// The flip tween runs 0.3 s from a 90-degree turn and is left disabled, so it waits
			// until something enables it.
			tw.from = new Vector3(0, 90, 0); tw.duration = 0.3f; tw.enabled = false;
			TaskMgr t = Obj("TaskMgr").Add<TaskMgr>();
			t.m_TaskPrefab = task;
			t.m_ParentTransform = list.transform;
			// Three card slots in the list: x -330, 0 and 330 at y -20.
			t.m_TaskPos = new[] { new Vector2(-330, -20), new Vector2(0, -20), new Vector2(330, -20) };
			t.RedPoint = t.gameObject.Child("RedPoint");
			Task_OK[] ok = new Task_OK[3];
			for (int i = 0; i < 3; i++) {
				GameObject item = p.Child("TaskItem" + (i + 1));
				// The fixed items sit below the cards: i = 0 gives x -330, i = 1 gives 0, i = 2
				// gives 330, all at y -300.
				item.transform.localPosition = new Vector3(-330 + 330 * i, -300, 0);
				ok[i] = item.Child("Button_OK").Add<Task_OK>();
			}
			// Each OK button is told the items after its own, found as its parent: item 1 knows
			// items 2 and 3, item 2 knows item 3, item 3 none.
			ok[0].taskItemA = ok[1].transform.parent.gameObject; ok[0].taskItemB = ok[2].transform.parent.gameObject;
			ok[1].taskItemA = ok[2].transform.parent.gameObject;
		}

		static void Achieve(GameObject uiRoot, GameObject p)
		{
			AchieMgr a = Obj("AchieMgr").Add<AchieMgr>();
			a.m_AchieTransform = p.transform;
			// RedPoint is a child of the AchieMgr object, the title label a direct child of the UI
			// root.
			a.RedPoint = a.gameObject.Child("RedPoint");
			a.m_TitleName = uiRoot.Label("Label_Title");
			foreach (string n in new[] { "Label_CurID", "Label_AchieveName", "Label_ConditionsName", "Label_Reward", "Label_Progress", "Button_UseTitle/Label" }) p.Label(n);
			p.Sprite("Label_Reward/Sprite"); p.Sprite("Sprite_Icon"); p.Sprite("Button_UseTitle/Background");
			p.Child("Button_UseTitle").Add<BoxCollider>();
			p.Child("Sprite_Lock"); p.Child("ButtonAL"); p.Child("ButtonAR");
			p.Child("Button_GetReward").SetActive(false);
			// The achievement panel and its reward button are built, then hidden; the progress bar
			// below is added while the panel is already inactive.
			p.SetActive(false);
			UI_ViewDur d = p.Child("Achieve_Progress").Add<UI_ViewDur>();
			d.NWL = d.gameObject.Sprite("NWL").gameObject;
			d.NWR = d.gameObject.Sprite("NWR").gameObject;
			d.N = d.gameObject.Sprite("N").gameObject;
		}

		/// <summary>Battle and golden-helmet tabs over ten score labels.</summary>
		static void Rank(GameObject p)
		{
			ScoreRankManager r = p.Add<ScoreRankManager>();
			r.BR = p.Sprite("Button_BattleRank"); r.battleRank = r.BR.gameObject;
			r.KR = p.Sprite("Button_KingRank"); r.kingRank = r.KR.gameObject;
			r.UIL_Score = new UILabel[10];
			// UIL_Score[i] is Scores/Score(i+1): index 0 gives Score1, index 9 Score10.
			for (int i = 0; i < 10; i++) r.UIL_Score[i] = p.Label("Scores/Score" + (i + 1));
		}

		static void Seting(GameObject p)
		{
			UI_ViewSeting s = p.Add<UI_ViewSeting>();
			s.musicBtnBackground = p.Sprite("Button_Music/Background");
			// Each button object is the parent of its Background sprite.
			s.musicBtn = s.musicBtnBackground.transform.parent.gameObject;
			s.soundBtnBackground = p.Sprite("Button_Sound/Background");
			s.soundBtn = s.soundBtnBackground.transform.parent.gameObject;
		}

		/// <summary>The gift-pack button and its panel (closed), with the TeHui, ShouZhan and HuangJin tabs.</summary>
		static void Package(GameObject uiRoot, GameObject mgr)
		{
			PackageMgr m = mgr.Add<PackageMgr>();
			GameObject p = m.m_PackagePanel = uiRoot.Child("Panel_Package");
			m.m_PackageBtn = uiRoot.Child("Button_Package");
			m.m_CloseBtn = p.Child("Button_Close");
			m.m_YiGouBuyBtn = p.Child("Button_YiGou");
			m.m_TeHuiBtn = p.Child("Button_TeHui"); m.m_TeHuiBuyBtn = p.Child("Button_TeHuiBuy");
			m.m_TeHuiPanle = p.Child("TeHui"); m.m_THFX = p.Child("FX_TeHui");
			m.m_ShouZhanBtn = p.Child("Button_ShouZhan"); m.m_ShouZhanBuyBtn = p.Child("Button_ShouZhanBuy");
			m.m_ShouZhanPanle = p.Child("ShouZhan"); m.m_SZFX = p.Child("FX_ShouZhan");
			m.m_HuangJinBtn = p.Child("Button_HuangJin"); m.m_HuangJinBuyBtn = p.Child("Button_HuangJinBuy");
			m.m_HuangJinPanle = p.Child("HuangJin"); m.m_HJFX = p.Child("FX_HuangJin");
			p.SetActive(false);
		}

		/// <summary>Air-force info (KJJJ's three tabs over texts that Label_Scroll drags) and the golden-helmet best.</summary>
		static void Info(GameObject cafi, GameObject helmet)
		{
			KJJJ k = cafi.Add<KJJJ>();
			k.spriteCB = cafi.Sprite("Button_CAF/Background"); k.spriteCF = cafi.Sprite("Button_CAF/Label");
			k.spriteJB = cafi.Sprite("Button_JJJ/Background"); k.spriteJF = cafi.Sprite("Button_JJJ/Label");
			k.spriteKB = cafi.Sprite("Button_King/Background"); k.spriteKF = cafi.Sprite("Button_King/Label");
			k.Btn_C = cafi.Child("Button_CAF"); k.Btn_J = cafi.Child("Button_JJJ"); k.Btn_K = cafi.Child("Button_King");
			LabelScorll s = cafi.Child("Label_Scroll").Add<LabelScorll>();
			s.m_CurProgress = cafi.Child("ScrollBar").Add<UIScrollBar>();
			// Each text object is stored twice: KJJJ gets the GameObject, Label_Scroll its
			// transform.
			s.m_OnDragZGKJ = (k.m_ZGKJLabel = cafi.Label("Text_ZGKJ", "中国空军").gameObject).transform;
			s.m_OnDragJTK = (k.m_JTKLabel = cafi.Label("Text_JTK", "金头盔").gameObject).transform;
			s.m_OnDragJTKFXY = (k.m_JTKFXYLabel = cafi.Label("Text_JTKFXY", "金头盔飞行员").gameObject).transform;
			// All three texts start at y 30, and only the ZGKJ text stays visible.
			foreach (Transform t in new[] { s.m_OnDragZGKJ, s.m_OnDragJTK, s.m_OnDragJTKFXY }) t.localPosition = new Vector3(0, 30, 0);
			k.m_JTKLabel.SetActive(false); k.m_JTKFXYLabel.SetActive(false);
			// 30 / 1000f gives a starting scroll value of 0.03; onChange then routes later changes
			// to the scroll's OnChangeValue.
			s.m_CurProgress.value = 30 / 1000f;
			s.m_CurProgress.onChange = s.OnChangeValue;
			JTKScoreMgr j = helmet.Add<JTKScoreMgr>();
			j.m_MaxShotDownCount = helmet.Label("Label_MaxShotDown");
		}
	}
}
