// Stand-in for the game engine's runtime (UnityEngine): the frame loop with the scripts' life cycle,
// invokes, coroutines, destruction, cloning and scene switches, plus Time, Input, Screen,
// Application, PlayerPrefs (kept in a file), Resources (text files) and Debug (standard error).
// The Host class at the end is the small host side that the start (example/) and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		static List<GameObject> objects = new List<GameObject>();
		internal static int building;
		class Timed { public MonoBehaviour owner; public string method; public float at, rate; }
		static List<Timed> invokes = new List<Timed>();
		static List<Coroutine> routines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static object pendingLevel;
		internal static AsyncOperation pendingAsync;

		internal static void Clear()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects = new List<GameObject>(); invokes.Clear(); routines.Clear(); doomed.Clear();
			pendingLevel = null; pendingAsync = null; building = 0;
		}
		internal static void Register(GameObject g) { objects.Add(g); }
		internal static List<GameObject> Objects() { return objects.Where(g => !g.destroyed).ToList(); }

		internal static MethodInfo FindMethod(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type b = t; b != null && m == null; b = b.BaseType)
				m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[key] = m;
		}

		// 按名字调用脚本的方法；没有参数的方法也接受带值的消息
		internal static bool Call(object target, string name, object value = null, bool message = false)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try {
				object r = m.Invoke(target, args);
				if (r is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)r, name);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		internal static void Activate(GameObject g)
		{
			if (building > 0) return;
			foreach (Transform t in g.transform.AllBelow())
				foreach (Component c in t.gameObject.components.ToArray()) Activate(c);
		}
		internal static void Activate(Component c)
		{
			Behaviour b = c as Behaviour;
			if (building > 0 || b == null || b.destroyed || !c.gameObject.activeInHierarchy) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.enableCalled && !b.destroyed && c.gameObject.activeInHierarchy) { b.enableCalled = true; Call(b, "OnEnable"); }
		}
		internal static void Deactivate(GameObject g)
		{
			foreach (Transform t in g.transform.AllBelow())
				foreach (Component c in t.gameObject.components.ToArray())
					if (c is Behaviour) { DisableOne((Behaviour)c); StopCoroutines(c as MonoBehaviour, null); }
		}
		internal static void DisableOne(Behaviour b)
		{
			if (!b.enableCalled) return;
			b.enableCalled = false;
			Call(b, "OnDisable");
		}

		internal static void QueueDestroy(Object o, float t) { doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g == null && o is Component) {
				Component c = (Component)o;
				// Destroying a Transform destroys its whole GameObject here, whereas Unity refuses
				// and logs an error, since a Transform cannot be removed.
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c is Behaviour) { DisableOne((Behaviour)c); if (((Behaviour)c).awoken) Call(c, "OnDestroy"); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (g == null) { o.destroyed = true; return; }
			List<Transform> all = g.transform.AllBelow().ToList();
			foreach (Transform t in all)
				foreach (Component c in t.gameObject.components.ToArray())
					if (c is Behaviour) DisableOne((Behaviour)c);
			foreach (Transform t in all)
				foreach (Component c in t.gameObject.components.ToArray())
					if (c is Behaviour && ((Behaviour)c).awoken) Call(c, "OnDestroy");
			foreach (Transform t in all) {
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components) c.destroyed = true;
			}
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			objects.RemoveAll(x => x.destroyed);
		}

		// 克隆整棵层级：每个组件新建一份，公有字段照抄，指向原层级内部的引用改指克隆体
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original is Component) {
				GameObject cg = (GameObject)Clone(((Component)original).gameObject, pos, rot);
				int i = ((Component)original).gameObject.components.IndexOf((Component)original);
				return cg.components[i];
			}
			GameObject src = original as GameObject;
			if (src == null) return original;
			var map = new Dictionary<Object, Object>();
			building++;
			GameObject root;
			try {
				root = CloneTree(src, null, map);
				root.name = src.name + "(Clone)";
				root.transform.position = pos ?? src.transform.position;
				root.transform.rotation = rot ?? src.transform.rotation;
				foreach (var pair in map.ToList())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			} finally { building--; }
			Activate(root);
			return root;
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag; g.layer = src.layer;
			if (!src.activeSelf) g.SetActive(false);
			if (parent != null) g.transform.SetParent(parent, false);
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			map[src] = g; map[src.transform] = g.transform;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed) {
					var n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.gameObject = g;
					g.components.Add(n);
					map[c] = n;
				}
			foreach (Transform t in src.transform.children) CloneTree(t.gameObject, g.transform, map);
			return g;
		}
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			bool game = from.GetType().Assembly != typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					// Scripts from the game's assembly get only their public fields copied,
					// whereas Unity's Instantiate also copies private fields marked
					// SerializeField.
					if (game && !f.IsPublic) continue;
					f.SetValue(to, MapValue(f.GetValue(from), map));
				}
		}
		static object MapValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : v; }
			Array a = v as Array;
			if (a != null) {
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
				return copy;
			}
			IList list = v as IList;
			if (list != null && v.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) copy.Add(MapValue(e, map));
				return copy;
			}
			return v;
		}

		internal static void AddInvoke(MonoBehaviour b, string method, float delay, float rate)
		{
			invokes.Add(new Timed { owner = b, method = method, at = Time.time + delay, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour b, string method) { invokes.RemoveAll(i => i.owner == b && (method == null || i.method == method)); }
		internal static bool IsInvoking(MonoBehaviour b, string method) { return invokes.Any(i => i.owner == b && i.method == method); }

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator e, string method)
		{
			var c = new Coroutine { owner = b, routine = e, method = method ?? NameOf(e) };
			if (Advance(c)) routines.Add(c);
			return c;
		}
		static string NameOf(IEnumerator e)
		{
			string n = e.GetType().Name;
			return n.StartsWith("<") ? n.Substring(1, n.IndexOf('>') - 1) : n;
		}
		internal static void StopCoroutines(MonoBehaviour b, object which)
		{
			if (b == null) return;
			foreach (Coroutine c in routines.Where(c => c.owner == b && (which == null || Equals(which, c.method) || which == c.routine)))
				c.done = true;
		}
		static bool Advance(Coroutine c)
		{
			try {
				c.done = !c.routine.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				c.done = true;
			}
			if (!c.done && c.routine.Current is WaitForSeconds) ((WaitForSeconds)c.routine.Current).seconds += Time.time;
			return !c.done;
		}
		static bool Ready(object wait)
		{
			if (wait is WaitForSeconds) return Time.time >= ((WaitForSeconds)wait).seconds;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			return true;
		}

		static bool IsLive(Behaviour b) { return !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

		internal static void Frame()
		{
			Time.frameCount++;
			// Every frame advances game time by exactly a thirtieth of a second times timeScale,
			// and realtimeSinceStartup by the same fixed step, unlike Unity, where both follow the
			// measured length of real frames.
			Time.deltaTime = Time.fixedStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Time.fixedStep;
			List<Behaviour> list = Objects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>().Cast<Behaviour>()).ToList();
			foreach (Behaviour b in list)
				if (!b.started && IsLive(b)) { b.started = true; Call(b, "Start"); }
			// Scripts are never sent FixedUpdate in this loop, unlike Unity, which calls it
			// alongside each physics step.
			Physics.Step(); // 物理在 Start 之后，触发回调时脚本已初始化
			foreach (Behaviour b in list)
				if (b.started && IsLive(b)) Call(b, "Update");
			foreach (Timed i in invokes.ToList()) {
				if (Time.time + 1e-4f < i.at || !invokes.Contains(i)) continue;
				if (i.rate < 0) invokes.Remove(i); else i.at += Math.Max(i.rate, Time.fixedStep);
				if (!i.owner.destroyed) Call(i.owner, i.method);
			}
			foreach (Coroutine c in routines.ToList())
				if (!c.done && !c.owner.destroyed && Ready(c.routine.Current)) Advance(c);
			routines.RemoveAll(c => c.done || c.owner.destroyed);
			foreach (Behaviour b in list)
				if (b.started && IsLive(b)) Call(b, "LateUpdate");
			invokes.RemoveAll(i => i.owner.destroyed);
			foreach (var d in doomed.ToList())
				if (Time.time + 1e-4f >= d.Value || d.Value <= 0) { doomed.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
			if (pendingAsync != null) {
				pendingAsync.progress = Math.Min(1f, pendingAsync.progress + 0.25f);
				if (pendingAsync.progress >= 1f) { pendingAsync.isDone = true; pendingLevel = pendingAsync.level; pendingAsync = null; }
			}
			if (pendingLevel != null) { object l = pendingLevel; pendingLevel = null; Load(l); }
		}

		internal static void Load(object level)
		{
			var scene = Host.Scene(level);
			if (scene == null) { Debug.LogError("Level '" + level + "' couldn't be loaded: it is not registered with the host"); return; }
			foreach (GameObject g in Objects())
				if (g.transform.parent == null && !g.keep) DestroyNow(g);
			doomed.RemoveAll(d => d.Key.destroyed);
			Application.loadedLevel = scene.Item1;
			Application.loadedLevelName = scene.Item2;
			building++;
			try { scene.Item3(); } finally { building--; }
			foreach (GameObject g in Objects())
				foreach (Component c in g.components.ToArray()) Activate(c);
		}
	}

	public static class Time
	{
		internal const float fixedStep = 1f / 30f;
		public static float deltaTime = fixedStep;
		public static float time;
		public static float timeScale = 1;
		public static int frameCount;
		public static float realtimeSinceStartup;
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Home, End,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0, Mouse1
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int tapCount;
		public float deltaTime;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
		internal static bool mouseHeld, mouseDown;
		internal static Vector3 mouse, mouseDelta;
		internal static List<Touch> touchList = new List<Touch>();
		public static bool multiTouchEnabled = true;

		public static bool GetKey(KeyCode k) { return held.Contains(k) || down.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		/// <summary>
		/// Only the left button (0) is ever reported, whereas Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int b) { return b == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && mouseDown; }
		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only Mouse X and Mouse Y are produced, each the frame's mouse motion in pixels times 0.1
		/// (a 40 pixel move gives 4). Any other name, such as Horizontal, returns 0, whereas Unity
		/// reads the axes set up in its input settings.
		/// </summary>
		public static float GetAxis(string axis)
		{
			if (axis == "Mouse X") return mouseDelta.x * 0.1f;
			if (axis == "Mouse Y") return mouseDelta.y * 0.1f;
			return 0;
		}
		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }

		// 每帧结束：按下、抬起只算一帧；松开的触点移除，其余变为静止
		internal static void EndFrame()
		{
			down.Clear(); mouseDown = false; mouseDelta = Vector3.zero;
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touchList.Count; i++) {
				Touch t = touchList[i];
				t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero;
				touchList[i] = t;
			}
		}
		internal static void Reset() { EndFrame(); touchList.Clear(); held.Clear(); mouseHeld = false; mouse = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public enum RuntimePlatform { WindowsEditor, OSXEditor, WindowsPlayer, LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static string dataPath { get { return Host.DataFolder; } }
		public static bool isPlaying { get { return true; } }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static AsyncOperation LoadLevelAsync(string name) { return Async(name); }
		public static AsyncOperation LoadLevelAsync(int index) { return Async(index); }
		static AsyncOperation Async(object level)
		{
			var op = new AsyncOperation { level = level };
			Engine.pendingAsync = op;
			return op;
		}
		public static void Quit() { Host.QuitRequested = true; Debug.Log("Application.Quit"); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string FilePath { get { return Path.Combine(Host.DataFolder, "playerprefs.txt"); } }
		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath)) {
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						string v = p[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
						values[p[0]] = p[1] == "i" ? int.Parse(v) : p[1] == "f" ? (object)float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : v;
					}
				return values;
			}
		}
		internal static void Reload() { values = null; }
		static void Set(string key, object v)
		{
			Values[key] = v;
			// Every Set rewrites the whole file on disk at once, while Unity keeps changes in
			// memory until PlayerPrefs.Save or quitting.
			Write();
		}
		static void Write()
		{
			Directory.CreateDirectory(Host.DataFolder);
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" +
				Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t")));
		}
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int def) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : def; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float def) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : def; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string def) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : def; }
		public static void SetInt(string key, int v) { Set(key, v); }
		public static void SetFloat(string key, float v) { Set(key, v); }
		public static void SetString(string key, string v) { Set(key, v ?? ""); }
		internal static IEnumerable<KeyValuePair<string, object>> All() { return Values; }
	}

	public class TextAsset : Object
	{
		public string text;
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(TextAsset)); }
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			// Only TextAsset (or plain Object) requests are served, from a .txt file under
			// Resources beside the program. Any other type returns null, whereas Unity loads
			// assets of any type.
			if (type != typeof(TextAsset) && type != typeof(Object) || !File.Exists(file)) return null;
			return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
	}

	public static class Debug
	{
		public static void Log(object m) { Console.Error.WriteLine(m); }
		public static void Log(object m, Object context) { Log(m); }
		public static void LogWarning(object m) { Console.Error.WriteLine("Warning: " + m); }
		public static void LogWarning(object m, Object context) { LogWarning(m); }
		public static void LogError(object m, Object context) { LogError(m); }
		public static void LogError(object m) { Host.Errors++; Console.Error.WriteLine("Error: " + m); }
		public static void LogException(Exception e) { Host.Errors++; Console.Error.WriteLine("Exception: " + e); }
	}

	/// <summary>
	/// The host's side of the engine: scene registry, frame stepping, input, screen, platform and
	/// a reset between runs. Used by the start (example/) and the tests.
	/// </summary>
	public static class Host
	{
		static readonly List<Tuple<int, string, Action>> scenes = new List<Tuple<int, string, Action>>();
		public static string DataFolder = Environment.GetEnvironmentVariable("GAME_DATA") ?? "gamedata";
		public static bool QuitRequested;
		public static int Errors;
		static float lastTapEnd = -10;
		static Vector2 lastTapPos;

		public static void RegisterScene(int index, string name, Action build)
		{
			scenes.RemoveAll(s => s.Item1 == index);
			scenes.Add(Tuple.Create(index, name, build));
		}
		internal static Tuple<int, string, Action> Scene(object level)
		{
			return scenes.FirstOrDefault(s => level is int ? s.Item1 == (int)level : s.Item2 == (string)level);
		}
		public static void LoadScene(object level) { Engine.Load(level); }

		/// <summary>Clears every object, timer, input and counter; reads the preferences anew from the folder.</summary>
		public static void Reset(string dataFolder)
		{
			Engine.Clear();
			DataFolder = dataFolder;
			PlayerPrefs.Reload();
			Input.Reset();
			Time.time = Time.realtimeSinceStartup = 0; Time.frameCount = 0; Time.timeScale = 1; Time.deltaTime = Time.fixedStep;
			Application.loadedLevelName = null; Application.loadedLevel = -1;
			Random.Seed(1);
			QuitRequested = false; Errors = 0;
			Physics.Clear();
		}
		public static void SetScreen(int w, int h) { Screen.width = w; Screen.height = h; }
		public static void SetPlatform(RuntimePlatform p) { Application.platform = p; }
		public static void Seed(int seed) { Random.Seed(seed); }

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames && !QuitRequested; i++) Engine.Frame();
		}
		public static void Seconds(float s) { Step((int)Math.Ceiling(s * 30 - 1e-3)); }

		public static void Key(KeyCode k) { Input.down.Add(k); }
		public static void Touch(float x, float y)
		{
			var p = new Vector2(x, y);
			int taps = Time.realtimeSinceStartup - lastTapEnd < 0.5f && Vector2.Distance(p, lastTapPos) < 50 ? 2 : 1;
			Input.touchList.Clear();
			Input.touchList.Add(new UnityEngine.Touch { position = p, phase = TouchPhase.Began, tapCount = taps });
			Input.mouseHeld = Input.mouseDown = true; Input.mouse = p;
		}
		public static void Move(float x, float y)
		{
			var p = new Vector2(x, y);
			Input.mouseDelta = (Vector3)p - Input.mouse; Input.mouse = p;
			if (Input.touchList.Count == 0) return;
			Touch t = Input.touchList[0];
			t.deltaPosition = p - t.position; t.position = p; t.phase = TouchPhase.Moved;
			Input.touchList[0] = t;
		}
		public static void Up()
		{
			Input.mouseHeld = false;
			if (Input.touchList.Count == 0) return;
			Touch t = Input.touchList[0];
			t.phase = TouchPhase.Ended; lastTapEnd = Time.realtimeSinceStartup; lastTapPos = t.position;
			Input.touchList[0] = t;
		}
		/// <summary>Every live object, active or not.</summary>
		public static List<GameObject> AllObjects() { return Engine.Objects(); }
		/// <summary>Prefs as stored, for the start's `prefs` command.</summary>
		public static IEnumerable<KeyValuePair<string, object>> Prefs() { return PlayerPrefs.All(); }
	}
}
