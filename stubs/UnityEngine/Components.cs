// Stand-in for the game engine's built-in components and assets (UnityEngine): sphere colliders and
// rigidbodies with trigger/collision messages, a pin-hole camera that draws nothing, renderers and
// materials that keep their values, textures that encode blank PNGs, silent audio, animation state.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 1;
		public Rigidbody attachedRigidbody {
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
	}
	public class SphereCollider : Collider { }
	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity, isKinematic, freezeRotation;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	// 物理：刚体按速度移动；两球相交（至少一方带刚体）时双方收到触发或碰撞消息
	public static class Physics
	{
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		internal static void Clear() { touching.Clear(); }
		/// <summary>
		/// Unlike Unity, this step adds no gravity whatever useGravity says, tests every collider,
		/// boxes included, as a sphere of its radius, and sends OnTriggerEnter and OnTriggerExit
		/// but never OnTriggerStay.
		/// </summary>
		internal static void Step()
		{
			List<GameObject> live = Engine.Objects().Where(g => g.activeInHierarchy).ToList();
			foreach (Rigidbody r in live.SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
				if (!r.isKinematic && r.velocity != Vector3.zero) r.transform.position += r.velocity * Time.deltaTime;
			List<Collider> cs = live.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++) {
					Collider a = cs[i], b = cs[j];
					if (a.attachedRigidbody == b.attachedRigidbody) continue; // 同一刚体（或都无刚体）的碰撞体互不相碰
					if (Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius) now.Add(Tuple.Create(a, b));
				}
			foreach (var p in now) {
				bool trigger = p.Item1.isTrigger || p.Item2.isTrigger;
				if (trigger && touching.Contains(p)) continue;
				Send(p.Item1, p.Item2, trigger ? "OnTriggerEnter" : "OnCollisionStay", trigger);
				if (!touching.Contains(p) && !trigger) Send(p.Item1, p.Item2, "OnCollisionEnter", false);
			}
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList())
				if (!p.Item1.destroyed && !p.Item2.destroyed && (p.Item1.isTrigger || p.Item2.isTrigger)) Send(p.Item1, p.Item2, "OnTriggerExit", true);
			touching = now;
		}
		static void Send(Collider a, Collider b, string message, bool trigger)
		{
			Deliver(a, b, message, trigger);
			Deliver(b, a, message, trigger);
		}
		static void Deliver(Collider to, Collider other, string message, bool trigger)
		{
			if (to.destroyed || !to.gameObject.activeInHierarchy) return;
			object arg = trigger ? (object)other : new Collision { collider = other };
			foreach (MonoBehaviour m in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (!m.destroyed && m.enabled) Engine.Call(m, message, arg);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5, depth, nearClipPlane = 0.3f, farClipPlane = 1000;
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;
		public static Camera main {
			get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); }
		}
		// 针孔投影到屏幕像素；z 为到相机的深度
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = Screen.height * rect.height, w = Screen.width * rect.width;
			if (Math.Abs(v.z) < 1e-5f) v.z = 1e-5f;
			float f = h / 2 / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(Screen.width * rect.x + w / 2 + v.x / v.z * f, Screen.height * rect.y + h / 2 + v.y / v.z * f, v.z);
		}
		/// <summary>
		/// Draws nothing here; in Unity, Render draws the camera's view into its target.
		/// </summary>
		public void Render() { }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always null here, unlike Unity, which returns the shader when one of that name exists.
		/// </summary>
		public static Shader Find(string name) { return null; }
	}
	public class Texture : Object { public int width, height; }
	public enum TextureFormat { RGB24, ARGB32, RGBA32 }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// Copies nothing here; Unity's ReadPixels copies screen or render-target pixels into the
		/// texture.
		/// </summary>
		public void ReadPixels(Rect source, int x, int y) { }
		public void Apply() { }
		// 空白 PNG（全黑、不透明）
		public byte[] EncodeToPNG()
		{
			// Ignores pixels, since ReadPixels stores none: the image has this texture's size and
			// fixed blank content, whereas Unity encodes the texture's actual pixels.
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var head = new MemoryStream();
			foreach (int v in new[] { width, height }) head.Write(BigEndian((uint)v), 0, 4);
			head.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
			Chunk(png, "IHDR", head.ToArray());
			var raw = new byte[(width * 3 + 1) * height];
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static byte[] BigEndian(uint v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			s.Write(BigEndian((uint)data.Length), 0, 4);
			byte[] td = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(td, 0, td.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in td) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			s.Write(BigEndian(~crc), 0, 4);
		}
	}
	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public int depth;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Color color = Color.white;
		public Shader shader;
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public void SetTextureOffset(string name, Vector2 v) { offsets[name] = v; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; return offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
	}
	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
	}
	public class LineRenderer : Renderer { }
	public static class RenderSettings
	{
		public static bool fog;
		public static Material skybox;
	}

	public class AudioClip : Object { public float length = 1; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) { return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1)) { ease = true }; }
		bool ease;
		public float Evaluate(float t)
		{
			if (keys == null || keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time) {
					float u = (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
					if (ease) u = u * u * (3 - 2 * u);
					return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * u;
				}
			return keys[keys.Length - 1].value;
		}
	}
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class Animation : Behaviour
	{
		public string playing;
		public bool isPlaying { get { return playing != null; } }
		public void Play() { playing = "default"; }
		public bool Play(string clip) { playing = clip; return true; }
		public void CrossFade(string clip) { playing = clip; }
		public void CrossFade(string clip, float fade) { playing = clip; }
		public void Stop() { playing = null; }
	}

	public static class LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
	}
	/// <summary>
	/// Does nothing here, whereas Unity vibrates the device.
	/// </summary>
	public static class Handheld { public static void Vibrate() { } }

	// 安卓 Java 类：这里没有 Java 虚拟机，只记下类名
	public class AndroidJavaObject : IDisposable
	{
		public string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		/// <summary>
		/// No Java call happens here and the generic forms return default values; Unity's calls
		/// reach the Java object.
		/// </summary>
		public void Call(string method, params object[] args) { }
		public T Call<T>(string method, params object[] args) { return default(T); }
		public T GetStatic<T>(string field) { return default(T); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
