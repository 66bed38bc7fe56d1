/*
 * Drives the battle scene end to end through the Play harness's text commands (frames, seconds,
 * stick, click, press, key, scene) and checks the results in BaseState, PlayerPrefs, Global and
 * the scene's UI labels. Every test starts with ToBattle. It calls BaseState.initGameOver, zeroes
 * the kill target, starts the game, sets OnceIn and walks from the hangar into moou, so the tests
 * don't depend on the order they run in. The helpers count clones by prefab name, read a UILabel's
 * text and pick the EnemyAI planes on one route.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BattleTests : Play
	{
		/// <summary>
		/// Steps one frame at a time until the named scene is loaded, and gives up after 200 frames
		/// without failing. A load that never finishes therefore shows up in the caller's next
		/// assertion or click, not here.
		/// </summary>
		static void FramesUntil(string scene) { for (int i = 0; i < 200 && Application.loadedLevelName != scene; i++) Run("frames 1"); }

		/// <summary>The start, the intro into the hangar, level 0's button, Loading, moou; OnceIn 1 skips the tips (and waits out the briefing countdown).</summary>
		void ToBattle(int onceIn = 1, bool wait = true)
		{
			// The kill target is zeroed before Start, so the later checks that it equals 3 prove
			// that entering the battle set it.
			BaseState.initGameOver();
			BaseState.enemyKONumTarget = 0;
			Start();
			PlayerPrefs.SetInt("OnceIn", onceIn);
			FramesUntil("VisitPlane");
			Run("frames 1");
			Run("click Level0/0");
			FramesUntil("moou");
			Assert.Equal("scene moou", Run("scene"));
			// The 4.2 seconds outlast the countdown; J13 finds isPause false after 4.1 seconds.
			if (onceIn == 1 && wait) Run("seconds 4.2");
		}

		static int Count(string prefab) { return Host.AllObjects().Count(g => g.name == prefab + "(Clone)"); }
		static string Text(string name) { return Program.Find(name).GetComponent<UILabel>().text; }
		/// <summary>
		/// Keeps only EnemyAI objects on the given route whose x is below 9000; the tests count
		/// these as flying.
		/// </summary>
		static EnemyAI[] Flying(int route) { return Host.AllObjects().Select(g => g.GetComponent<EnemyAI>()).Where(a => a != null && a.routeNum == route && a.transform.position.x < 9000).ToArray(); }

		[Fact]
		public void J10_StickSteersCannonGunAndSkillFireShellsKillAndScore()
		{
			ToBattle();
			Assert.False(BaseState.isPause);
			Assert.Equal(2500, GameObject.Find("Island").transform.position.z);
			FlyControl fc = Object.FindObjectOfType<FlyControl>();
			Run("stick 1 0");
			Run("frames 30");
			Assert.True(fc.targetStar.localPosition.x > 1 && fc.plane.localPosition.x > 1);
			Run("stick 0 1");
			Run("seconds 10");
			Run("stick 0 0");
			Assert.InRange(fc.transform.position.y, 100, 200.5f);

			Run("click Cannon");
			// One click takes the ammo from the starting 6 to 5, the count
			// CannonAmmoRunsOutThenReloadRefillsIt starts from.
			Assert.Equal("X 5", Text("ZD_zi"));
			Run("press MyBullet");
			Run("frames 10");
			int gun = Count("PlayerBooletAI");
			Assert.True(gun >= 3);
			Run("release MyBullet");
			Run("frames 10");
			// The count must not grow once the button is up, so the gun stops firing on release.
			Assert.Equal(gun, Count("PlayerBooletAI"));

			Run("click SkillMax");
			Assert.Equal("SkillMax is not clickable now", Run("click SkillMax"));
			Run("seconds 2.2");
			// SkillMax leaves the cannon ammo at 5.
			Assert.Equal("X 5", Text("ZD_zi"));
			Assert.Equal(9990, Program.Find("TxMaxJN").transform.localPosition.x);
			for (int i = 0; i < 30 && BaseState.enemyKONum == 0; i++) { Run("key F"); Run("frames 7"); }
			Assert.True(BaseState.enemyKONum > 0);
			// Each kill scores 210, so 2 kills give 420, the pair J12 sets by hand.
			Assert.Equal(210 * BaseState.enemyKONum, BaseState.enemyScore);
			Run("frames 1");
			Assert.Equal("" + BaseState.enemyKONum, Text("killUI").Trim());
			Assert.Equal(14, Count("FrontSightSport"));
			Assert.Equal(14, GameObject.Find("RadarPoint").transform.childCount);
			Assert.True(BaseState.playerBlood < 220);
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void CannonAmmoRunsOutThenReloadRefillsIt()
		{
			ToBattle();
			// Six clicks walk the label from X 6 down to X 1; the 6 frames after each click let
			// the shot register.
			for (int i = 6; i > 0; i--) {
				Assert.Equal("X " + i, Text("ZD_zi"));
				Run("click Cannon");
				Run("frames 6");
			}
			Assert.Equal("X 0", Text("ZD_zi"));
			Assert.True(Program.Find("ZD_zhu").activeSelf);
			// With no ammo left, a click changes nothing.
			Run("click Cannon");
			Assert.Equal("X 0", Text("ZD_zi"));
			Run("seconds 4");
			// Four seconds into the reload the ZD_dong fill sits near half. After 4.2 more seconds
			// the ammo is back at 6 and ZD_zhu is hidden, so the reload takes about eight seconds.
			Assert.InRange(Program.Find("ZD_dong").GetComponent<UISprite>().fillAmount, 0.4f, 0.6f);
			Run("seconds 4.2");
			Assert.Equal("X 6", Text("ZD_zi"));
			Assert.False(Program.Find("ZD_zhu").activeSelf);
		}

		[Fact]
		public void EachWaveFliesItsOwnRowAndTheWavesStartOver()
		{
			ToBattle();
			// A huge health value keeps the player alive for the whole long run.
			BaseState.playerBlood = 1e6f;
			// After 27.5 s route 2 carries three planes with DDBaseDamage 15, and 13 s later route
			// 3 carries three with 10. About 3.5 s after that, route 0 flies again far ahead of
			// the player, which shows the waves start over.
			Run("seconds 27.5");
			EnemyAI[] wave3 = Flying(2);
			Assert.Equal(3, wave3.Length);
			Assert.All(wave3, a => Assert.Equal(15, a.DDBaseDamage));
			Run("seconds 13");
			EnemyAI[] wave4 = Flying(3);
			Assert.Equal(3, wave4.Length);
			Assert.All(wave4, a => Assert.Equal(10, a.DDBaseDamage));
			Run("seconds 3.5");
			Assert.True(Flying(0).Count(a => a.transform.position.z > Object.FindObjectOfType<FlyControl>().transform.position.z + 500) >= 2);
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void AWaveWithoutFreePlanesFliesWhatItCanAndTheNextWaveStillComes()
		{
			ToBattle();
			BaseState.playerBlood = 1e6f;
			Transform player = GameObject.FindWithTag("Player").transform;
			GameObject[] pool = Object.FindObjectOfType<NewEnemy>().enemyPlane;
			Vector3 busy = player.position + new Vector3(0, 0, 8000);
			// Every pooled plane except index 0 is moved 8000 ahead of the player. The next
			// assertion checks that the spawner left them there.
			for (int k = 1; k < pool.Length; k++) pool[k].transform.position = busy;
			Run("seconds 3");
			Assert.All(pool.Skip(1), p => Assert.Equal(busy, p.transform.position));
			Run("seconds 12.5");
			// With one free plane, the route-1 wave flies that one plane instead of stopping.
			Assert.Single(Flying(1));
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void J11_HudCountsDownAndTheResultLoads()
		{
			ToBattle();
			Run("seconds 1");
			// Substring(3) drops the label's first three characters so the rest parses as a speed
			// between 399 and 401.
			Assert.InRange(float.Parse(Text("speedUI").Substring(3)), 399, 401);
			Assert.StartsWith("高度:    1", Text("highUI"));
			// One second into the 60-second battle, the clock reads 59.
			Assert.Equal("59", Text("timeUI"));
			Run("key N");
			Run("frames 2");
			Assert.True(BaseState.gameVictory);
			Run("seconds 3.1");
			Assert.Equal("scene GameOver", Run("scene"));
			Assert.True(Global.IsWin);
			Assert.Equal(40, PlayerPrefs.GetInt("ShotDownTotalCount"));
		}

		[Theory]
		[InlineData(3, true)]
		[InlineData(2, false)]
		public void TimeOutWinsOnlyAtTheKillTarget(int kills, bool win)
		{
			ToBattle();
			Assert.Equal(3, BaseState.enemyKONumTarget);
			BaseState.enemyKONum = kills;
			// With two seconds left, five seconds run past the timeout and load GameOver. Three
			// kills meet the target of 3 and win; two fall short and lose.
			BaseState.timeLeft = 2;
			Run("seconds 5");
			Assert.Equal("scene GameOver", Run("scene"));
			Assert.Equal(win, Global.IsWin);
		}

		[Fact]
		public void ContinuePriceDoublesUpTo64ThenTheBattleIsLost()
		{
			ToBattle();
			Run("seconds 4");
			PlayerPrefs.SetInt("Diamonds", 200);
			// The price runs 1, 2, 4 … 64, seven continues, and their total of 127 is taken from
			// the 200 diamonds, which leaves 73.
			for (int price = 1; price <= 64; price *= 2) {
				// Five C key presses bring up the continue dialog in each round.
				for (int i = 0; i < 5; i++) Run("key C");
				Run("frames 1");
				Assert.Equal(price + " 继续游戏？", Text("PlayNumText"));
				Assert.Equal(0, Time.timeScale);
				Run("click btnYes");
				Assert.Equal(1, Time.timeScale);
				Assert.Null(GameObject.Find("YesGame"));
				Assert.True(BaseState.isPause);
				// After a continue the game stays paused, so the summed ZhiXingJianGe counters of
				// all EnemyAI must not change over 3 frames.
				int ticks = Host.AllObjects().Select(g => g.GetComponent<EnemyAI>()).Where(a => a != null).Sum(a => a.ZhiXingJianGe);
				Run("frames 3");
				Assert.Equal(ticks, Host.AllObjects().Select(g => g.GetComponent<EnemyAI>()).Where(a => a != null).Sum(a => a.ZhiXingJianGe));
			}
			Assert.Equal(200 - 127, PlayerPrefs.GetInt("Diamonds"));
			// After the 64 price, the next request shows no dialog, and the battle is lost 2.1 s
			// later.
			for (int i = 0; i < 5; i++) Run("key C");
			Run("frames 1");
			Assert.Null(GameObject.Find("YesGame"));
			Run("seconds 2.1");
			Assert.Equal("scene GameOver", Run("scene"));
			Assert.False(Global.IsWin);
		}

		[Theory]
		[InlineData("btnYes")]
		[InlineData("btnNo")]
		public void ContinueRefusedOrUnaffordableLosesTheBattle(string answer)
		{
			ToBattle();
			PlayerPrefs.SetInt("Diamonds", 0);
			for (int i = 0; i < 5; i++) Run("key C");
			Run("frames 1");
			Run("click " + answer);
			if (answer == "btnYes") {
				// With no diamonds, Yes moves the MeiQian panel to the origin instead of
				// continuing.
				Assert.Equal(Vector3.zero, Program.Find("MeiQian").transform.localPosition);
				Run("click btn_MeiQian");
			}
			Assert.Equal(1, Time.timeScale);
			// An enemy bullet is spawned on the plane body. For 63 frames the continue dialog must
			// not reappear, and then GameOver loads as a loss.
			Object.Instantiate(Program.Find("EnemyBooletAI"), GameObject.FindWithTag("PlaneBody").transform.position, Quaternion.identity);
			for (int i = 0; i < 63; i++) {
				Run("frames 1");
				Assert.Null(GameObject.Find("YesGame"));
			}
			Assert.Equal("scene GameOver", Run("scene"));
			Assert.False(Global.IsWin);
		}

		[Fact]
		public void J12_PauseStopsTimeTogglesSoundAndReturnsToTheHangar()
		{
			ToBattle();
			Run("click btnPause");
			Assert.Equal(0, Time.timeScale);
			// While paused, the joystick is pushed to an offset of -2000.
			Assert.Equal(new Vector2(-2000, 0), Object.FindObjectOfType<EasyJoystick>().JoystickPositionOffset);
			Run("click goOnGame");
			Assert.Equal(1, Time.timeScale);
			int music = PlayerPrefs.GetInt("isMusic");
			Run("click musicBtn");
			Assert.Equal(1 - music, PlayerPrefs.GetInt("isMusic"));
			Assert.Equal(music == 1 ? "Close" : "Open", Program.Find("musicBtn").GetComponent<UISprite>().spriteName);
			Run("click soundBtn");
			Assert.Equal(1 - music, PlayerPrefs.GetInt("isSound"));
			BaseState.enemyKONum = 2; BaseState.enemyScore = 420; BaseState.Batter = 2;
			Run("click btnPause");
			Run("click backMain");
			// Going back to the hangar resets kills and score to 0 and Batter to 1.
			Assert.Equal((0, 0, 1), (BaseState.enemyKONum, BaseState.enemyScore, BaseState.Batter));
			Assert.Equal(1, Time.timeScale);
			Assert.Equal("VisitPlane", Global.s_Instance.CurLoadSceneName);
			Assert.Equal(string.Empty, Global.s_Instance.m_CurCheckpointId);
			FramesUntil("VisitPlane");
			Assert.Equal("scene VisitPlane", Run("scene"));
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void J13_FirstBattleTipsThenCountdownLaterBattlesTheBriefing()
		{
			// OnceIn 0 makes the battle open on the tips; clicking them sets OnceIn to 1 and
			// starts the countdown at 3.
			ToBattle(0);
			Run("frames 1");
			Assert.True(BaseState.isPause);
			Assert.True(Program.Find("SpriteJoy").activeSelf);
			Run("click NewBeeBattle");
			Assert.Equal(1, PlayerPrefs.GetInt("OnceIn"));
			Assert.Null(GameObject.Find("NewBeeBattle"));
			Assert.Equal("Label_Countdown_3", GameObject.Find("CountdownControl(Clone)/timeC").GetComponent<UISprite>().spriteName);
			Run("seconds 4.1");
			Assert.False(BaseState.isPause);
			Assert.Equal(0, Count("CountdownControl"));

			// With wait false, the briefing's labels are read before the countdown runs: 60 and a
			// kill target of 3.
			ToBattle(1, false);
			Run("frames 1");
			Assert.Null(GameObject.Find("NewBeeBattle"));
			Assert.Equal("60", Text("LabelNumber1"));
			Assert.Equal("3", Text("LabelNumber2"));
			Assert.Equal(3, BaseState.enemyKONumTarget);
			Assert.Equal(0, Host.Errors);
		}
	}
}
