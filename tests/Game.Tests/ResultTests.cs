/*
 * Checks the battle result screen and what it records, without playing a battle. EndBattle loads
 * the hangar and writes a battle's outcome (level, kills, score, blood, combo, win) into BaseState
 * statics. It then calls UI_ViewBlood.initGameOver, loads the result level and steps two frames.
 * Facts read the result labels and PlayerPrefs, and chain several EndBattle calls with again set
 * so that progress accumulates in one save.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>J14 result screen, J15 progress recording, J18 rankings (result side), J23 sharing.</summary>
	public class ResultTests : Play
	{
		/// <summary>Hangar from the start, level COPY picked as selectBattle does, then the battle's end as UI_ViewBlood does it.</summary>
		void EndBattle(string copy, bool win, int kills, int enemyScore = 0, float blood = 0, int combo = 1, bool again = false)
		{
			// Passing again skips Start, so the save and statics from earlier battles carry over.
			if (!again) Start();
			Host.LoadScene("VisitPlane");
			Run("frames 1");
			Global.s_Instance.CurBattleCopyID = copy;
			// "99" is the golden helmet level with curScence 99; every other copy uses 1001.
			BaseState.curScence = copy == "99" ? 99 : 1001;
			BaseState.MatNum = 2;
			BaseState.enemyKONum = kills;
			BaseState.enemyScore = enemyScore;
			BaseState.playerBlood = blood;
			BaseState.Batter = combo;
			BaseState.V_F = win;
			// initGameOver runs before the level load so the result scene starts from the values
			// it prepared.
			UI_ViewBlood.initGameOver();
			Application.LoadLevel(BaseState.levelOver);
			Run("frames 2");
		}

		static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
		static int Pref(string key) { return PlayerPrefs.GetInt(key); }

		[Fact]
		public void WinShowsScoreStarsCoinsAndRevealThenMainGoesToTheHangar()
		{
			// The win pays 200 coins into Gold and unlocks copy 1002 and plane 10002.
			EndBattle("0", true, 2, 420, 10, 2);
			Assert.Equal("1440", Text("endScoreUI"));
			Assert.Equal("200", Text("endCoinUI"));
			Assert.Equal("2", Text("endShotDownUI"));
			Assert.Equal(200, PlayerPrefs.GetInt("Gold"));
			Assert.Contains("1002", PlayerPrefs.GetString("UnLockCopy"));
			Assert.Contains("10002", PlayerPrefs.GetString("UnLockPlane"));
			Run("click btnMain");
			Assert.Equal("scene GameOver", Run("scene"));
			// Three stars show by 1.5 s, MMO appears by 2 s, and Mat2 with the title message after
			// six more seconds.
			Run("seconds 1.5");
			Assert.Equal(3, Host.AllObjects().Count(g => g.name == "Star"));
			Assert.Null(GameObject.Find("MMO"));
			Run("seconds 0.5");
			Assert.NotNull(GameObject.Find("MMO"));
			Run("seconds 6");
			Assert.NotNull(GameObject.Find("Mat2"));
			Assert.StartsWith("恭喜你获得 3级飞行员称号", Text("UIL"));
			// Yes closes the reveal and sets OncePackage; going to the main menu then clears
			// OncePackage and the kill count.
			Run("click Yes");
			Assert.Null(GameObject.Find("MMO"));
			Assert.True(BaseState.OncePackage);
			Run("click btnMain");
			Run("frames 5");
			Assert.Equal("scene VisitPlane", Run("scene"));
			Assert.False(BaseState.OncePackage);
			Assert.Equal(0, BaseState.enemyKONum);
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void LossShowsZerosAndAllowsClicksAtOnce_SelectOpensTheLevelList_RetryReloadsTheBattle()
		{
			// A loss shows 0 score and 0 coins but still the kill count.
			EndBattle("0", false, 2, 420, 10, 2);
			Assert.Equal("0", Text("endScoreUI"));
			Assert.Equal("0", Text("endCoinUI"));
			Assert.Equal("2", Text("endShotDownUI"));
			Assert.NotNull(GameObject.Find("Lose"));
			Assert.Equal(0, Pref("Gold"));
			Run("click btnSelect");
			Run("frames 5");
			Assert.Equal("scene VisitPlane", Run("scene"));
			Assert.Equal(Vector3.zero, GameObject.Find("Panel_SelectBattle").transform.localPosition);
			// The retry takes its blood from the playerBlood pref, so BaseState.playerBlood comes
			// back as 220.
			PlayerPrefs.SetFloat("playerBlood", 220);
			EndBattle("0", false, 0, again: true);
			Run("click btnRe");
			Assert.Equal("scene Loading", Run("scene"));
			Assert.Equal("moou", Global.s_Instance.CurLoadSceneName);
			Run("frames 5");
			Assert.Equal("scene moou", Run("scene"));
			Assert.Equal(220, BaseState.playerBlood);
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void StarsFromTheHighestThresholdDown_CoinsFromTheirRow_GoldenHelmetAtLeast100()
		{
			// level 2 (copy 1): HowStars 5,6,8, rewards 120,180,240; golden helmet (99): 10,20,40
			var cases = new[] { ("1", 8, 3, 240), ("1", 7, 2, 180), ("1", 5, 1, 120), ("1", 4, 0, 0), ("99", 5, 0, 100) };
			foreach (var (copy, kills, stars, coins) in cases) {
				// Only the first case starts fresh; the rest reuse its save.
				EndBattle(copy, true, kills, again: copy != "1" || kills != 8);
				Assert.Equal(stars, Global.s_Instance.CurBattleStarRating);
				Assert.Equal(coins.ToString(), Text("endCoinUI"));
			}
			Assert.Equal(640, Pref("Gold"));
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void ProgressKeysGrowAsEachConditionTypeSays_ALossStoresNothingForType1()
		{
			// One win and one loss give Achie_1 a count of 1. Kills add up to 4+2 = 6 for Achie_5,
			// ShotDownTotalCount and kill tasks, and Achie_7 keeps the higher combo, 3.
			EndBattle("0", true, 4, 100, 10, 3);
			EndBattle("0", false, 2, 100, 10, 2, true);
			Assert.Equal(1, Pref("Achie_1_Progress"));
			Assert.Equal(0, Pref("Achie_2_Progress"));
			Assert.Equal(6, Pref("Achie_5_Progress"));
			Assert.Equal(3, Pref("Achie_7_Progress"));
			Assert.Equal(1200, Pref("Achie_10_Progress"));
			Assert.Equal(6, Pref("ShotDownTotalCount"));
			foreach (_Task t in Global.s_Instance.m_TaskList.Where(t => t.TaskTypes == TaskType.Two))
				Assert.Equal(6, Pref("Task_" + t.TaskID + "_TaskProgress"));
			// Each golden helmet run uses one of the Global.JTKDekaronCount tries.
			int tries = Global.JTKDekaronCount;
			EndBattle("99", true, 30, again: true);
			Assert.Equal(30, Pref("MaxJTKScore"));
			Assert.Equal(30, Pref("Achie_9_Progress"));
			Assert.Equal(tries - 1, Global.JTKDekaronCount);
			Assert.Equal(0, Host.Errors);

			// 存档里的连击任务（进度 2）：更高的连击取代进度，不是累加
			string comboTask = "Task_" + PlayerPrefs.GetString("InTaskIds").Split(',')[0] + "_";
			// The first stored task is forced to type 3 with progress 2, and FreshStatics makes
			// the next battle read it from prefs; combo 4 then replaces the 2.
			PlayerPrefs.SetInt(comboTask + "TaskTypes", 3);
			PlayerPrefs.SetInt(comboTask + "TaskProgress", 2);
			FreshStatics();
			EndBattle("0", false, 0, combo: 4);
			Assert.Equal(4, Pref(comboTask + "TaskProgress"));
		}

		[Fact]
		public void ResultScoreEntersItsOwnTopTenOnce_GoldenHelmetRevealAt200Kills()
		{
			EndBattle("0", true, 2, 420, 10, 2);
			Run("frames 1");
			// The extra frame does not enter the score twice, and the king score goes only to
			// scoreMangerKing.
			Assert.Equal("1440,--,--,--,--,--,--,--,--,--,", PlayerPrefs.GetString("scoreManger"));
			Assert.Equal(0, Pref("CurScoreLin"));
			EndBattle("99", true, 200, 2100, 0, 1, true);
			Run("frames 1");
			Assert.Equal("2100,--,--,--,--,--,--,--,--,--,", PlayerPrefs.GetString("scoreMangerKing"));
			Assert.Equal("1440,--,--,--,--,--,--,--,--,--,", PlayerPrefs.GetString("scoreManger"));
			Run("seconds 3");
			Assert.NotNull(GameObject.Find("MTTK"));
			Assert.StartsWith("恭喜你获得金头盔称号", Text("UIL"));
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void RankingKeepsTenPlacesHighestFirst()
		{
			// Twelve scores leave the ten highest in descending order, dropping 0 and 50; passing
			// true writes the separate king list.
			var rank = new GameObject("Rank").AddComponent<ScoreRankManager>();
			foreach (int s in new[] { 500, 900, 0, 700, 100, 200, 300, 400, 600, 800, 1000, 50 }) rank.ScoreStorage(s, false);
			Assert.Equal("1000,900,800,700,600,500,400,300,200,100,", PlayerPrefs.GetString("scoreManger"));
			rank.ScoreStorage(300, true);
			Assert.Equal("300,--,--,--,--,--,--,--,--,--,", PlayerPrefs.GetString("scoreMangerKing"));
		}

		[Fact]
		public void ShareWritesAScreenSizedPngAndReportsTheFailure()
		{
			EndBattle("0", true, 2, 420, 10, 2);
			Run("seconds 8");
			string log = Logged(() => Run("click Share"));
			byte[] png = File.ReadAllBytes(Path.Combine(Data, "Screenshot.png"));
			// Bytes 16-23 of a PNG are the IHDR width and height, here 0x500 = 1280 and 0x2D0 =
			// 720.
			Assert.Equal(new byte[] { 0, 0, 5, 0, 0, 0, 2, 208 }, png.Skip(16).Take(8));
			// The failed share is logged with code -1.
			Assert.Contains("错误代码 = -1; 错误消息 = no share service", log);
			Assert.Equal(0, Host.Errors);
		}
	}
}
