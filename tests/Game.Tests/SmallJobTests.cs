/*
 * Unit-level checks on small components. Each fact builds bare GameObjects carrying the component
 * under test, steps Host frames or seconds, and asserts on transforms, material offsets, lifetimes
 * and log text. MenuCopy uses reflection to assemble a second main menu whose fields point at
 * objects named the way that menu's code parses them. The last facts cover the GameObject lookup
 * extensions and LogMgr's debug switch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Example.Kit;

namespace Game.Tests
{
	public class SmallJobTests : Play
	{

		[Fact]
		public void EffectsRemoveSpinAndScrollByTheFrame()
		{
			// The trail object survives 13 frames and is gone after the 14th. The copy with
			// isCountDown false stays alive.
			var trail = new GameObject("WeiYan").AddComponent<DestroyMySelf>();
			var held = new GameObject("WeiYan").AddComponent<DestroyMySelf>();
			held.isCountDown = false;
			var boom = new GameObject("FireBomb").AddComponent<DestroyMySelf4>();
			var spin = new GameObject("Propeller").AddComponent<TurnSelf>();
			GameObject sea = new GameObject("Water");
			sea.AddComponent<Renderer>();
			sea.AddComponent<WaterLiuDong>();
			Host.Step(13);
			Assert.True(trail);
			Host.Step(1);
			Assert.False(trail);
			Assert.True(held);
			// After 14 frames the propeller is at 14 degrees, one degree per frame. The water's
			// main texture scrolls 1/30 per frame, and _NoiseTex scrolls the same amount the other
			// way.
			Assert.Equal(14f, spin.transform.eulerAngles.z, 3);
			Assert.Equal(14 / 30f, sea.renderer.material.mainTextureOffset.x, 4);
			Assert.Equal(-14 / 30f, sea.renderer.material.GetTextureOffset("_NoiseTex").x, 4);
			// FireBomb is still alive at 3.3 s and destroyed by 3.6 s.
			Host.Seconds(3.3f);
			Assert.True(boom);
			Host.Seconds(0.3f);
			Assert.False(boom);
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void ClicksTriggersAndChecksActOnTheirObject()
		{
			var charge = new GameObject("Z").AddComponent<Z_ChongS>();
			var hud = new GameObject("UI_Battle_Pos").AddComponent<UI_Battle_Pos>();
			hud.Rocker = new GameObject("Rocker").transform;
			GameObject look = new GameObject("teagetlook");
			look.AddComponent<teagetlook>();
			look.AddComponent<SphereCollider>().isTrigger = true;
			GameObject rock = new GameObject("Rock");
			rock.AddComponent<SphereCollider>();
			rock.AddComponent<Rigidbody>();
			rock.transform.position = new Vector3(0, 0, 10);
			GameObject sel = new GameObject("Sel");
			sel.AddComponent<Renderer>();
			var show = sel.AddComponent<ShowSelected>();
			new GameObject("Pay").AddComponent<MobilePay>();
			new GameObject("Total").AddComponent<TotalControl>();
			new GameObject("InBattle").AddComponent<InBattle>().AC = new AudioClip[1];
			// Touches at (100,200) and (5,5) are logged with their position and with a 1280 by 720
			// scale.
			string log = Logged(() => { Host.Touch(100, 200); Host.Step(); Host.Up(); Host.Step(); Host.Touch(5, 5); Host.Step(); });
			Assert.Contains("M: (100", log);
			Assert.Contains("scalePosX: 1280 scalePosY: 720", log);
			// After the touches the charge object sits at (0,60,1000), and ShowSelected is
			// disabled with Sel on layer 0.
			Assert.Equal(new Vector3(0, 60, 1000), charge.transform.position);
			Assert.False(show.enabled);
			Assert.Equal(0, sel.layer);
			Assert.True(rock);
			// At z velocity -300 the rock is destroyed within two frames, while the trigger object
			// itself survives.
			rock.rigidbody.velocity = new Vector3(0, 0, -300);
			Host.Step(2);
			Assert.False(rock);
			Assert.True(look);
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void JoystickTouchAndViewportFollowTheirSources()
		{
			GameObject stick = new GameObject("MyJoyStick");
			stick.AddComponent<EasyJoystick>();
			GameObject pilot = new GameObject("Pilot");
			pilot.AddComponent<Animation>();
			var move = pilot.AddComponent<MoveController>();
			// The controller copies the held stick only from the stick named "MyJoyStick".
			// Renaming the stick and holding zero leaves the pilot playing "idle".
			EasyJoystick.HoldStick(new Vector2(0.5f, -1));
			Host.Step();
			Assert.Equal(0.5f, move.joyPositionX);
			Assert.Equal(-1f, move.joyPositionY);
			stick.name = "MoveJoystick";
			EasyJoystick.HoldStick(Vector2.zero);
			Host.Step();
			Assert.Equal("idle", pilot.animation.playing);
			stick.name = "MyJoyStick";
			// While the pilot is inactive it keeps the last value 0.5, and it takes up 1 one frame
			// after reactivation.
			pilot.SetActive(false);
			EasyJoystick.HoldStick(Vector2.one);
			Host.Step();
			Assert.Equal(0.5f, move.joyPositionX);
			pilot.SetActive(true);
			Host.Step();
			Assert.Equal(1f, move.joyPositionX);
			EasyJoystick.HoldStick(Vector2.zero);
			Host.Step();

			var touch = new GameObject("Touch").AddComponent<MyFristTouch>();
			// Reads EasyTouch's private static On_TouchStart delegate by reflection and checks for
			// a handler whose target is this MyFristTouch; deactivating the object removes it.
			Func<bool> subscribed = () => ((Delegate)typeof(EasyTouch).GetField("On_TouchStart", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))
				?.GetInvocationList().Any(d => d.Target == touch) == true;
			Assert.True(subscribed());
			touch.gameObject.SetActive(false);
			Assert.False(subscribed());

			GameObject main = new GameObject("Main Camera");
			main.tag = "MainCamera";
			main.AddComponent<Camera>().fieldOfView = 90;
			GameObject view = new GameObject("ViewCamera");
			Camera cam = view.AddComponent<Camera>();
			var port = view.AddComponent<UIViewport>();
			port.topLeft = new GameObject("TopLeft").transform;
			port.topLeft.position = new Vector3(-1, 1, 1);
			port.bottomRight = new GameObject("BottomRight").transform;
			port.bottomRight.position = new Vector3(1, 0, 1);
			Host.Step();
			// With fov 90 at distance 1 on 1280 by 720, the view spans y ±1 and x ±16/9. The
			// corners (-1,1) and (1,0) therefore map to x 0.5-9/32 = 0.21875, width 0.5625, y 0.5
			// to 1, and an orthographic size of half the height 1, i.e. 0.5.
			Assert.Equal(new Rect(0.21875f, 0.5f, 0.5625f, 0.5f), cam.rect);
			Assert.Equal(0.5f, cam.orthographicSize, 4);
			Assert.Equal(0, Host.Errors);
		}

		/// <summary>
		/// One step after the OnClick lets the menu's reaction settle before the position checks.
		/// </summary>
		static void Click(GameObject go) { go.SendMessage("OnClick"); Host.Step(); }

		/// <summary>The second main menu as a scene would hold it: buttons named as ShowPanelPos and selectBattle parse them.</summary>
		static Button_FunctionCopy MenuCopy()
		{
			// Panel fields get root's Panel_X children, own buttons get Panel_Main's Button_X
			// children, and back buttons get Panel_X/Button_Back.
			GameObject root = Obj("MenuCopy"), main = Obj("Panel_Main", root);
			var m = main.AddComponent<Button_FunctionCopy>();
			Type t = typeof(Button_FunctionCopy);
			foreach (string p in new[] { "CAFI", "Shop", "Task", "Rank", "SelectMode", "SelectBattle", "Seting", "Achieve", "GoldenHelmet" })
				t.GetField("Panel_" + p).SetValue(m, root.Child("Panel_" + p));
			string[] own = { "btnStart", "SelectMode", "btnKJJJ", "CAFI", "btnShop", "Shop", "btnTask", "Task", "btnRank", "Rank", "btnSeting", "Seting", "btnAchieve", "Achieve" };
			for (int i = 0; i < own.Length; i += 2) t.GetField(own[i]).SetValue(m, main.Child("Button_" + own[i + 1]));
			string[] back = { "btnBack", "CAFI", "btnBackSH", "Shop", "btnBackT", "Task", "btnBackR", "Rank", "btnBackSM", "SelectMode", "btnBackB", "SelectBattle", "btnBackS", "Seting", "btnBackA", "Achieve" };
			for (int i = 0; i < back.Length; i += 2) t.GetField(back[i]).SetValue(m, root.Child("Panel_" + back[i + 1] + "/Button_Back"));
			m.btnBackG = m.Panel_GoldenHelmet.Child("Button_Close");
			m.btnSelectBattleK = m.Panel_GoldenHelmet.Child("99");
			m.btnSelectStart = m.Panel_SelectMode.Child("ButtonB");
			m.btnKing = m.Panel_SelectMode.Child("ButtonK");
			m.btnSelectBattle = m.Panel_SelectBattle.Child("0");
			m.btnSelectBattle1 = m.Panel_SelectBattle.Child("1");
			m.btnSelectBattle2 = m.Panel_SelectBattle.Child("2");
			m.PlaneName = main.Label("PlaneName");
			foreach (string b in new[] { "JQ", "DD", "MZ", "NJ" }) t.GetField(b).SetValue(m, main.Child(b).Add<UIProgressBar>());
			// Any GameObject field still unset gets a child of Panel_Main with the field's own
			// name.
			foreach (FieldInfo f in t.GetFields())
				if (f.FieldType == typeof(GameObject) && f.GetValue(m) == null) f.SetValue(m, main.Child(f.Name));
			// The three planes start under childOldP; on startup the current one is moved under
			// childP.
			m.Planes = new[] { "10001", "10002", "10003" }.Select(id => Obj(id, m.childOldP)).ToArray();
			return m;
		}

		[Fact]
		public void SecondMenuStepsPlanesMovesPanelsAndLoadsTheBattle()
		{
			Start();
			Host.LoadScene("VisitPlane");
			Host.Step();
			Button_FunctionCopy m = MenuCopy();
			Host.Step();
			Assert.Same(m.childP.transform, m.Planes[0].transform.parent);
			Assert.Equal("歼五", m.PlaneName.text);
			Assert.Equal(10 / 26f, m.JQ.value, 4);
			Assert.Equal(5 / 70f, m.DD.value, 4);
			Assert.Equal(1f, m.MZ.value);
			Assert.Equal(new Vector3(0, 1000, 0), m.btnL.transform.localPosition);
			// With three planes, three right clicks stop on the third: its JQ moves from 10/26 to
			// 14/26 and btnR parks at y 1000.
			Click(m.btnR);
			Click(m.btnR);
			Click(m.btnR);
			Assert.Same(m.childP.transform, m.Planes[2].transform.parent);
			Assert.Equal(new Vector3(1000, 0, 0), m.Planes[1].transform.localPosition);
			Assert.Equal(14 / 26f, m.JQ.value, 4);
			Assert.Equal(new Vector3(0, 1000, 0), m.btnR.transform.localPosition);
			Click(m.btnL);
			Assert.Equal("歼六", m.PlaneName.text);
			// Going back to plane 2 sets the name and places btnL at x 75.
			Assert.Equal(new Vector3(75, 0, 0), m.btnL.transform.localPosition);

			Click(m.btnShop);
			Assert.Equal(Vector3.zero, m.Panel_Shop.transform.localPosition);
			Assert.Equal(new Vector3(3000, 0, 0), m.transform.localPosition);
			Click(m.btnBackSH);
			Assert.Equal(new Vector3(-3000, 0, 0), m.Panel_Shop.transform.localPosition);
			Assert.Equal(Vector3.zero, m.transform.localPosition);
			Assert.False(m.Panel_Achieve.activeSelf);
			Click(m.btnAchieve);
			Assert.True(m.Panel_Achieve.activeSelf);
			Click(m.btnSelectStart);
			Assert.Equal(new Vector3(3330, 0, 0), m.Panel_SelectMode.transform.localPosition);
			Assert.Equal(Vector3.zero, m.Panel_SelectBattle.transform.localPosition);
			Click(m.btnKing);
			Assert.Equal(Vector3.zero, m.Panel_GoldenHelmet.transform.localPosition);
			Click(m.btnBackG);
			Assert.Equal(Vector3.zero, m.Panel_SelectMode.transform.localPosition);
			Assert.Equal(new Vector3(3330, 0, 0), m.Panel_GoldenHelmet.transform.localPosition);
			Assert.Equal(0, Host.Errors);

			// The golden helmet button sets timeLeft 999 before any step. Battle 1 then sets plane
			// 10002, scene 1, time 64 (also stored as a pref) and blood 220 plus 20 per plane
			// level, and loads moou.
			m.btnSelectBattleK.SendMessage("OnClick");
			Assert.Equal(999f, BaseState.timeLeft);
			Click(m.btnSelectBattle1);
			Assert.Equal("10002", BaseState.curPlane);
			Assert.Equal(1, BaseState.curScence);
			Assert.Equal(64f, BaseState.timeLeft);
			Assert.Equal(64, PlayerPrefs.GetInt("timeLeft"));
			Assert.Equal(220f + 20 * BaseState.dicPlanes["10002"].CurLevel, BaseState.playerBlood);
			Assert.Equal("moou", Application.loadedLevelName);
		}

		[Fact]
		public void LookupsAnswerForTheirOwnCallOnly()
		{
			// Layer 4 is Unity's built-in "Water" layer, so the layer-name lookups find c.
			GameObject a = new GameObject("Enemy"), b = new GameObject("Enemy"), c = new GameObject("Sea");
			a.tag = b.tag = "enemy";
			c.layer = 4;
			GameObject[] gos = { a, b, c };
			List<GameObject> list = gos.ToList();
			// The single-object lookups return the first match or null; the plural ones return
			// every match in order or an empty result.
			Assert.Same(a, gos.GetGameObjectByTag("enemy"));
			Assert.Null(gos.GetGameObjectByTag("Player"));
			Assert.Same(c, list.GetGameObjectByLayerName("Water"));
			Assert.Null(list.GetGameObjectByLayer(5));
			Assert.Same(a, list.GetGameObjectByName("Enemy"));
			Assert.Equal(new[] { a, b }, gos.GetGameObjectsByName("Enemy"));
			Assert.Empty(gos.GetGameObjectsByLayer(5));
			Assert.Equal(new[] { c }, list.GetGameObjectsByLayerName("Water"));
			Assert.Empty(list.GetGameObjectsByTag("Player"));
		}

		[Fact]
		public void LoggingFollowsTheSwitch()
		{
			bool was = LogMgr.s_Debugstate;
			LogMgr.s_Debugstate = true;
			try {
				// With the switch on, Log with or without a context writes the bare text, and
				// warnings and errors get "Warning: " and "Error: " prefixes.
				string on = Logged(() => { LogMgr.Log("a"); LogMgr.Log("b", null); LogMgr.LogWarning("c"); LogMgr.LogError("d"); });
				Assert.Equal("a\nb\nWarning: c\nError: d\n", on.Replace("\r", ""));
				LogMgr.s_Debugstate = false;
				// With the switch off nothing is written, including warnings and errors.
				Assert.Equal("", Logged(() => { LogMgr.Log("a"); LogMgr.LogWarning("c", null); LogMgr.LogError("d", null); }));
			} finally { LogMgr.s_Debugstate = was; }
		}
	}
}
