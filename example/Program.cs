/*
 * Runs the game from a text console: Main takes the screen size and data folder, Start resets the
 * engine and loads scene 0, and each input line goes through Run, whose non-null answer is
 * printed. Object commands go through Send, which advances one frame after each message. Show
 * reads any object, active or not, through Find.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The start: does the engine's part. Registers the five scenes, loads the first, runs frames and
	/// reads typed commands from standard input; answers on standard output, the game's log on
	/// standard error. Optional argument: the screen size, e.g. 1024x768 (default 1280x720).
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			int w = 1280, h = 720;
			// Only a first argument containing x sets the size, from the pieces before and after
			// the first x: 1024x768 gives 1024 by 768.
			if (args.Length > 0 && args[0].Contains('x')) {
				string[] p = args[0].Split('x');
				w = int.Parse(p[0]); h = int.Parse(p[1]);
			}
			// The data folder comes from the GAME_DATA environment variable, else the relative
			// folder gamedata.
			Start(Environment.GetEnvironmentVariable("GAME_DATA") ?? "gamedata", w, h);
			string line;
			// QuitRequested is checked before each read, so no line is read after quit; end of
			// input also stops the loop.
			while (!Host.QuitRequested && (line = Console.ReadLine()) != null) {
				string answer = Run(line);
				if (answer != null) Console.WriteLine(answer);
			}
		}

		/// <summary>Resets the engine on DATA, sets the screen and platform, registers the scenes and loads scene 0.</summary>
		public static void Start(string data, int w = 1280, int h = 720)
		{
			Host.Reset(data);
			// Puts the joystick, billing and share settings back to their starting values, since
			// they are static and would otherwise carry over from an earlier Start.
			EasyJoystick.HoldStick(Vector2.zero);
			CmBillingAndroid.NextPaid = false;
			cn.sharesdk.unity3d.ShareSDK.NextAnswer = cn.sharesdk.unity3d.ResponseState.Fail;
			Host.SetScreen(w, h);
			Host.SetPlatform(RuntimePlatform.Android);
			Scenes.Register();
			Host.LoadScene(0);
		}

		/// <summary>Runs one typed command; returns what it answers.</summary>
		public static string Run(string line)
		{
			string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # return null, which Main prints as nothing.
			if (a.Length == 0 || a[0].StartsWith("#")) return null;
			try {
				switch (a[0]) {
				case "frames": Host.Step(int.Parse(a[1])); return "frame " + Time.frameCount;
				case "seconds": Host.Seconds(F(a[1])); return "frame " + Time.frameCount;
				// click rejoins all words after the command, so object names with spaces work; the
				// other object commands use only the second word.
				case "click": a[1] = string.Join(" ", a.Skip(1)); return Send(a, "OnClick", null);
				case "press": return Send(a, "OnPress", true);
				// Each Send steps one frame, so release takes two frames, and only the OnRelease
				// answer is returned.
				case "release": Send(a, "OnPress", false); return Send(a, "OnRelease", null);
				case "drag": return Send(a, "OnDrag", new Vector2(F(a[2]), F(a[3])));
				case "send": return Send(a, a[2], null);
				case "stick": EasyJoystick.HoldStick(new Vector2(F(a[1]), F(a[2]))); Host.Step(); return "stick " + a[1] + " " + a[2];
				case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); Host.Step(); return "key " + a[1];
				case "touch":
					Host.Touch(F(a[1]), F(a[2]));
					EasyTouch.RaiseTouchStart(new Vector2(F(a[1]), F(a[2])));
					Host.Step(); return "touch";
				case "move": Host.Move(F(a[1]), F(a[2])); Host.Step(); return "move";
				case "up": Host.Up(); Host.Step(); return "up";
				case "show": a[1] = string.Join(" ", a.Skip(1)); return Show(a[1]);
				case "prefs":
					return string.Join("\n", Host.Prefs().Where(p => a.Length < 2 || p.Key == a[1]).OrderBy(p => p.Key, StringComparer.Ordinal)
						.Select(p => p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
				case "scene": return "scene " + Application.loadedLevelName;
				case "quit": Host.QuitRequested = true; return "bye";
				default: return "unknown command: " + a[0];
				}
			} catch (IndexOutOfRangeException) {
				return "missing argument for " + a[0];
			} catch (FormatException) {
				return "bad number in: " + line;
			} catch (ArgumentException) {
				return "unknown value in: " + line;
			}
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>An active object by name or Parent/Child path; else any object of that name.</summary>
		public static GameObject Find(string name)
		{
			return GameObject.Find(name) ?? Host.AllObjects().FirstOrDefault(g => g.name == name);
		}

		static string Send(string[] a, string message, object value)
		{
			// Uses GameObject.Find alone, so unlike Show, inactive objects cannot receive
			// commands.
			GameObject go = GameObject.Find(a[1]);
			if (go == null) return "no active object named " + a[1];
			if (go.collider != null && !go.collider.enabled) return a[1] + " is not clickable now";
			go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
			Host.Step();
			return message + " " + a[1];
		}

		static string Show(string name)
		{
			GameObject go = Find(name);
			if (go == null) return "no object named " + name;
			string s = go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.localPosition;
			UILabel l = go.GetComponent<UILabel>();
			if (l != null) s += " text \"" + l.text + "\" colour " + l.color;
			UISprite sp = go.GetComponent<UISprite>();
			if (sp != null) s += " sprite " + sp.spriteName + " colour " + sp.color + " fill " + sp.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
			UIProgressBar bar = go.GetComponent<UIProgressBar>();
			if (bar != null) s += " value " + bar.value.ToString("0.00", CultureInfo.InvariantCulture);
			return s;
		}
	}
}
