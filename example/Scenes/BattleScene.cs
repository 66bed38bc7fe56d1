/*
 * Builds the whole battle scene in one pass: each component's fields are assigned directly from
 * objects just created, then Fill is applied to it, and Fill hands back the same component, so
 * calls such as Fill(ai).gameObject chain on it. The order follows the references: prefabs first,
 * then the player with camera and controls, the enemy pool, map and islands, and the HUD last,
 * since it points at the player's collision object, plane model and countdown. Collider radii set
 * here decide contacts, because Physics.Step compares centre distance with the sum of radii.
 */
using UnityEngine;
using static Example.Kit;

namespace Example
{
	/// <summary>
	/// The battle (moou): the player's plane, the enemy pool, HUD, blood and continue offer, pause
	/// panel, tutorial tips, scenery, and the prefabs (shells, bullets, bombs, sights, explosion,
	/// countdown) under an inactive holder. Clickable: Cannon, MyBullet (press/release), SkillMax,
	/// btnPause, pausePanel/goOnGame|backMain|musicBtn|soundBtn, btnYes, btnNo, btn_MeiQian, NewBeeBattle.
	/// </summary>
	public static class BattleScene
	{
		public static void Build()
		{
			GameObject prefabs = Holder();
			GameObject ui = Obj("UI Root", null, "UIROOT");
			ui.Add<UIRoot>();
			Fill(ui.Add<BaseAndroid>());
			Obj("BASE", null, "BASE");
			Fill(Obj("AudioBase", null, "audio").Add<AudioBase>());
			GameObject stick = Obj("MyJoyStick", ui);
			stick.Add<EasyJoystick>();

			// 预制体
			GameObject fireBomb = Obj("FireBomb", prefabs);
			fireBomb.Add<DestroyMySelf4>();
			GameObject countdown = Obj("CountdownControl", prefabs);
			Fill(countdown.Add<CountdownControl>());
			// The eight label paths all sit under CaZhuang on the countdown prefab.
			foreach (string l in new[] { "LabelTarget/LabelNumber1", "LabelTarget/LabelNumber2", "LabelTarget/LabelTargetaA", "LabelTarget/LabelTargetaB",
				"LabelTarget/LabelTargetaC", "SpriteStart1/Label1", "SpriteStart2/Label2", "SpriteStart3/Label3" })
				countdown.Label("CaZhuang/" + l);
			// The player's shell is a trigger of radius 10 with its own Rigidbody, so physics
			// treats it apart from any parent's Rigidbody.
			GameObject shell = Trigger(Obj("Bullet_Bomb", prefabs), 10);
			shell.Add<Rigidbody>();
			shell.Add<Bezier>();
			Bullet_Bomb bb = shell.Add<Bullet_Bomb>();
			bb.FireBomb = fireBomb;
			Fill(bb);
			Trigger(Obj("PlayerBooletAI", prefabs), 3).Add<PlayerBooletAI>();
			GameObject enemyBullet = Trigger(Obj("EnemyBooletAI", prefabs), 3);
			enemyBullet.Add<EnemyBooletAI>();
			GameObject enemyBomb = Trigger(Obj("Bullet_BombEnemy", prefabs), 5);
			enemyBomb.Add<Bezier>();
			Bullet_BombEnemy be = enemyBomb.Add<Bullet_BombEnemy>();
			be.FireBomb = fireBomb;
			// Fill returns the Bullet_BombEnemy, whose WeiYan object then gets a DestroyMySelf
			// with isCountDown off.
			Fill(be).WeiYan.Add<DestroyMySelf>().isCountDown = false;
			GameObject sight = Obj("FrontSightSport", prefabs);
			Fill(sight.Add<FrontSightSport>());

			// 玩家飞机、相机
			GameObject player = Obj("FlyControl", null, "Player");
			// The player starts 150 up, the same height as the IslandCBig valley trigger placed
			// later.
			player.transform.position = new Vector3(0, 150, 0);
			player.Add<Rigidbody>();
			FlyControl fc = player.Add<FlyControl>();
			fc.speed = 100;
			fc.bullet = shell;
			fc.bulletGun = prefabs.Child("PlayerBooletAI");
			fc.Countdown = countdown;
			fc.plane = player.Child("plane").transform;
			fc.planeT = fc.plane.gameObject.Child("planeT").transform;
			fc.Planes = new GameObject[13];
			// Planes are named by id: i = 0 gives 10001, i = 12 gives 10013.
			for (int i = 0; i < 13; i++) fc.Planes[i] = Obj((10001 + i).ToString(), fc.planeT.gameObject);
			player.Child("target").transform.localPosition = new Vector3(0, 0, 400);
			player.Child("targetStar").transform.localPosition = new Vector3(0, 0, 300);
			player.Child("cameraEye").transform.localPosition = new Vector3(0, 0, 100);
			// Offsets in the plane's local space: aim points 400 and 300 ahead, camera eye 100
			// ahead, camera target 10 up and 40 behind.
			player.Child("cameraT").transform.localPosition = new Vector3(0, 10, -40);
			// PlaneBody (trigger, radius 10) and PlaneCollision (solid, radius 3) share the
			// player's Rigidbody through their parent, so Physics.Step never pairs them with each
			// other.
			Trigger(Obj("PlaneBody", player, "PlaneBody"), 10);
			GameObject collision = Obj("PlaneCollision", player);
			collision.Add<SphereCollider>().radius = 3;
			collision.Add<PengZhuang_Mesh>();
			GameObject rig = Obj("CameraRig");
			fc.camera = rig.transform;
			// The MainCamera tag is what Camera.main looks up.
			GameObject cam = Obj("Main Camera", rig, "MainCamera");
			fc.cameraSelf = cam.Add<Camera>();
			cam.Add<MotionBlur>();
			Fill(cam.Add<CameraShake>());
			GameObject scenes = Obj("Scences");
			fc.Scences = new[] { Obj("Scence0", scenes), Obj("Scence1", scenes), Obj("Scence2", scenes) };
			GameObject island = Obj("Island");
			island.transform.position = new Vector3(0, 0, -2500);
			fc.Island = island;

			// 操作按钮
			fc.Cannon = Obj("Cannon", ui);
			fc.ZD_zi = fc.Cannon.Label("ZD_zi");
			fc.ZD_dong = fc.Cannon.Sprite("ZD_dong");
			fc.ZD_zhu = fc.Cannon.Child("ZD_zhu");
			fc.MyBullet = Obj("MyBullet", ui);
			fc.SkillMax = Obj("SkillMax", ui);
			fc.SkillMax.Add<BoxCollider>();
			fc.SkillMax.Add<UIButton>();
			fc.RodP = stick.Child("RodP").transform;
			fc.Rod = stick.Child("RodP/Rod").transform;
			Fill(fc);

			// 敌机池：14 架（UI_View 的准星名单只有 14 个位置）；出动的敌机挂在随玩家移动的 NewEnemy 下，落后 80 即回收
			GameObject enemies = Obj("NewEnemy", player);
			NewEnemy ne = enemies.Add<NewEnemy>();
			ne.player = player.transform;
			ne.enemyPlane = new GameObject[14];
			for (int i = 0; i < 14; i++) {
				// Every pool plane shares the one enemy bullet and bomb prefab but gets its own
				// Bezier and four PlaneDi children.
				GameObject e = Obj("EnemyPlane" + i, enemies, "enemyPlane");
				e.Add<SphereCollider>().radius = 5;
				EnemyAI ai = e.Add<EnemyAI>();
				ai.bullet = enemyBullet;
				ai.DD = enemyBomb;
				ai.PlaneDi = new[] { Obj("PlaneDi0", e), Obj("PlaneDi1", e), Obj("PlaneDi2", e), Obj("PlaneDi3", e) };
				ai.myBezier = e.Add<Bezier>();
				ne.enemyPlane[i] = Fill(ai).gameObject;
			}
			Fill(ne);

			// 地图与岛屿
			GameObject map = Obj("MapControl", null, "map");
			MapControl mc = map.Add<MapControl>();
			mc.Terrain = Obj("Terrain");
			mc.Terrains = new[] { Obj("Terrain0", mc.Terrain).transform, Obj("Terrain1", mc.Terrain).transform, Obj("Terrain2", mc.Terrain).transform };
			Fill(mc);
			// IslandC is a trigger of radius 1200 with its own Rigidbody; its child Mountion is a
			// solid sphere of 150 using that Rigidbody, so it meets PlaneCollision (radius 3) once
			// their centres come within 153.
			GameObject islandC = Trigger(Obj("IslandC"), 1200);
			islandC.transform.position = new Vector3(700, 0, 3000);
			islandC.Add<Rigidbody>();
			islandC.Add<IslandC>();
			Obj("Mountion", islandC, "Mountion").Add<SphereCollider>().radius = 150;
			GameObject valley = Trigger(Obj("IslandCBig", island), 200);
			valley.transform.localPosition = new Vector3(0, 150, 0);
			valley.Add<IslandCBig>().zijiG = islandC;

			// 界面：HUD、雷达、血条、暂停、新手提示
			UI_View view = Obj("UI_View", ui, "Camera").Add<UI_View>();
			view.me = ui.GetComponent<UIRoot>();
			view.FrontSight = sight;
			view.timeUI = view.gameObject.Label("timeUI");
			// TweenScale is added to the time label itself, so the tween acts on that label.
			view.TS = view.timeUI.gameObject.Add<TweenScale>();
			view.lianjiUI = view.gameObject.Label("lianjiUI");
			view.lianjiT = view.lianjiUI.transform;
			Fill(view);
			RadarPoint radar = Obj("RadarPoint", ui, "RadarPoint").Add<RadarPoint>();
			radar.point = Obj("RadarDot", prefabs);
			radar.point.Add<UISprite>();

			GameObject anchor = Obj("BloodAnchor", ui);
			anchor.Add<UIAnchor>();
			GameObject bloodGo = Obj("UI_ViewBlood", anchor, "bloodBody");
			UI_ViewBlood blood = bloodGo.Add<UI_ViewBlood>();
			blood.N = Obj("N", prefabs);
			blood.N.Add<UISprite>();
			blood.NWL = bloodGo.Sprite("NWL").gameObject;
			blood.NWR = bloodGo.Sprite("NWR").gameObject;
			blood.PlaneCollision = collision;
			// The blood view gets the plane model as nowDied and the shared FireBomb and
			// countdown, the same objects the shells and player use.
			blood.nowDied = fc.plane.gameObject;
			blood.FireBomb = fireBomb;
			blood.CountdownGO = countdown;
			blood.YesGame = bloodGo.Child("YesGame");
			blood.btnYes = blood.YesGame.Child("btnYes");
			blood.btnNo = blood.YesGame.Child("btnNo");
			blood.PlayNumText = blood.YesGame.Label("PlayNumText");
			blood.MeiQian = bloodGo.Child("MeiQian");
			blood.btn_MeiQian = blood.MeiQian.Child("btn_MeiQian");
			blood.SpriteBattleOk = bloodGo.Sprite("SpriteBattleOk").gameObject;
			blood.SpriteBattleOk.SetActive(false);

			GameObject pauseBtn = Obj("btnPause", ui);
			// The pause button is created before Fill(blood) so blood holds it; the pause panel
			// itself is a separate child of the UI root.
			blood.btnPause = pauseBtn;
			Fill(blood);
			UI_ViewPause pause = pauseBtn.Add<UI_ViewPause>();
			pause.pausePanel = Obj("pausePanel", ui);
			pause.goOnGame = pause.pausePanel.Child("goOnGame");
			pause.backMain = pause.pausePanel.Child("backMain");
			pause.musicBtnBackground = pause.pausePanel.Sprite("musicBtn");
			pause.musicBtn = pause.musicBtnBackground.gameObject;
			pause.soundBtnBackground = pause.pausePanel.Sprite("soundBtn");
			pause.soundBtn = pause.soundBtnBackground.gameObject;
			pause.Countdown = countdown;

			NewBeeBattle tips = Obj("NewBeeBattle", ui).Add<NewBeeBattle>();
			tips.Countdown = countdown;
			Fill(tips);
		}

		static GameObject Trigger(GameObject go, float radius)
		{
			SphereCollider c = go.Add<SphereCollider>();
			// Makes go a trigger sphere of the given radius and returns it for chaining.
			c.radius = radius;
			c.isTrigger = true;
			return go;
		}
	}
}
