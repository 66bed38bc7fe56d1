/*
 * Each test drives the game through the Play base: it calls Start, advances time with Run commands
 * such as "seconds" and "frames", then checks the scene, PlayerPrefs, the static BaseState tables
 * and UI labels. FreshStatics is called between two starts, so the second start begins from what
 * the first run left in PlayerPrefs. Every test ends by requiring Host.Errors to be zero.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>J1 start-up and first run, J2 intro and skip, J3 loading screen, J24 screen fitting.</summary>
	public class StartTests : Play
	{
		/// <summary>
		/// Gathers the UILabel text of every object with the tag, so each balance is expected on
		/// two labels; an object with the tag but no UILabel makes this throw.
		/// </summary>
		static string[] Labels(string tag) { return GameObject.FindGameObjectsWithTag(tag).Select(g => g.GetComponent<UILabel>().text).ToArray(); }

		[Fact]
		public void FirstRunLoadsTablesStoresBalancesAndShowsThem_GlobalSurvivesAndASecondDestroysItself()
		{
			Start();
			Run("seconds 3.4");
			Assert.Equal("scene VisitPlane", Run("scene"));
			Assert.Equal(13, BaseState.dicPlanes.Keys.Count(k => k.StartsWith("100")));
			Assert.True(BaseState.dicPlanes.Count > 13 && BaseState.dicBattle.Count > 0 && BaseState.dicInstance.Count == 31);
			Assert.True(BaseState.SGs.Count > 0 && BaseState.m_DicCRs.Count > 0);
			Assert.Equal(1, PlayerPrefs.GetInt("One"));
			Assert.Equal("--,--,--,--,--,--,--,--,--,--", PlayerPrefs.GetString("scoreMangerKing"));
			Assert.Equal(new[] { "0", "0" }, Labels("Gold"));
			Assert.Equal(new[] { "10", "10" }, Labels("Diamonds"));
			Assert.Equal(1, PlayerPrefs.GetInt("CurDayLogin"));
			Assert.Equal(System.DateTime.Now.ToString("yyyy-MM-dd"), PlayerPrefs.GetString("CurDate"));
			Assert.Equal(3, PlayerPrefs.GetString("InTaskIds").Split(',').Count(t => t != ""));

			// Reloading Loading and then VisitPlane must keep the same Global and leave exactly
			// one object carrying it, so any copy a scene brings in has to be gone.
			Global first = Global.s_Instance;
			Host.LoadScene("Loading");
			Host.LoadScene("VisitPlane");
			Run("frames 1");
			Assert.Same(first, Global.s_Instance);
			Assert.True(first);
			Assert.Single(Host.AllObjects(), g => g.GetComponent<Global>() != null);
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void SecondRunKeepsTheStoredBalances()
		{
			Start();
			Run("seconds 3.4");
			// The first run starts at 0 gold and 10 diamonds, so after a restart the labels show
			// 0+500=500 and 10+5=15.
			Global.UpdateGlodDiamondsCount(500, 5);
			FreshStatics();
			Start();
			Run("seconds 3.4");
			Assert.Equal(new[] { "500", "500" }, Labels("Gold"));
			Assert.Equal(new[] { "15", "15" }, Labels("Diamonds"));
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void IntroPlaysItsLengthThenLoading_SkipOnlyOnceOnceInIsSet()
		{
			Start();
			Run("frames 1");
			// Without onceIn there is no skip button, and Start only gives way to Loading between
			// 2.9 and 3.1 seconds.
			Assert.Null(GameObject.Find("skip"));
			Run("seconds 2.9");
			Assert.Equal("scene Start", Run("scene"));
			Run("seconds 0.2");
			Assert.Equal("scene Loading", Run("scene"));

			// With onceIn set, a click on skip pauses the movie, stops the music and opens Loading
			// at once.
			PlayerPrefs.SetInt("onceIn", 1);
			Start();
			Run("frames 1");
			var movie = GameObject.Find("GameObjectMustFirst").GetComponent<MobileMovieTexture>();
			AudioSource music = GameObject.Find("OnceIn").GetComponent<OnceIn>().audio;
			Assert.True(music.isPlaying);
			Assert.Equal("OnClick skip", Run("click skip"));
			Assert.True(movie.pause);
			Assert.False(music.isPlaying);
			Assert.Equal("scene Loading", Run("scene"));
			Assert.Equal(0, Host.Errors);
		}

		[Fact]
		public void LoadingFillFollowsProgressToItsTarget_BackgroundsTakeTurns()
		{
			PlayerPrefs.SetInt("onceIn", 1);
			Start();
			Run("frames 1");
			Run("click skip");
			UISprite fill = GameObject.Find("Loading").GetComponent<UISprite>();
			// The fill steps by a quarter per frame (0, 0.25, 0.5, 0.75) before VisitPlane loads.
			for (int i = 0; i < 4; i++) {
				Run("frames 1");
				Assert.Equal(i * 0.25f, fill.fillAmount);
			}
			Assert.Equal("scene VisitPlane", Run("scene"));

			string shown = "";
			// Each load of Loading shows exactly one background, and the next load moves on to the
			// next one in the order 2, 3, 1, 2.
			for (int visit = 0; visit < 4; visit++) {
				Host.LoadScene("Loading");
				Run("frames 1");
				shown += string.Concat(new[] { "Bg1", "Bg2", "Bg3" }.Where(b => GameObject.Find(b) != null)) + " ";
			}
			Assert.Equal("Bg2 Bg3 Bg1 Bg2 ", shown);
			Run("frames 3");
			Assert.Equal("scene " + Global.s_Instance.CurLoadSceneName, Run("scene"));
			Assert.Equal(0, Host.Errors);
		}

		static int UiHeight() { return GameObject.Find("UI Root").GetComponent<UIRoot>().manualHeight; }
		static Vector3 At(string name) { return Program.Find(name).transform.localPosition; }

		[Fact]
		public void NarrowScreenGetsUiHeight960InEveryScene_Wide720_RatioMeasuredOnce()
		{
			// Each tuple holds width, height and expected UI height; movePanel's x scale is
			// 72·w/h, e.g. 72·1024/768 = 96.
			foreach (var (w, h, ui) in new[] { (1024, 768, 960), (1280, 720, 720) }) {
				FreshStatics();
				Start(w, h);
				Run("frames 1");
				Assert.Equal(72f * w / h, Program.Find("movePanel").transform.localScale.x, 3);
				Run("seconds 3.4");
				Assert.Equal(ui, UiHeight());
				Assert.Equal(ui == 960 ? -160 : 0, At("m_Mask2").y);
				Run("click Level0/0");
				Run("frames 5");
				Assert.Equal("scene moou", Run("scene"));
				Assert.Equal(ui, UiHeight());
				Assert.Equal(ui == 960 ? -100 : 0, At("SpriteJoy").y);
				Assert.Equal(ui == 960 ? 1.35f : 1, Program.Find("RedC").transform.localScale.y);
				BaseState.V_F = false;
				Application.LoadLevel(BaseState.levelOver);
				Run("frames 2");
				Assert.Equal(ui, UiHeight());
				Assert.Equal(ui == 960 ? 480 : 1, Program.Find("otherCamera").transform.localScale.x);
			}
			// Changing the screen to 1024x768 without a new start keeps 720, because the ratio
			// from the 1280x720 start is still used.
			Host.SetScreen(1024, 768);
			Host.LoadScene("VisitPlane");
			Assert.Equal(720, UiHeight());
			Assert.Equal(0, Host.Errors);
		}
	}
}
