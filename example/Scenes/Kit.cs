using System;
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// What the builders use to lay out a scene in code: named objects, components, prefab holders,
	/// and Fill, which gives each still-empty public GameObject/Transform/component field of a
	/// script a new child named after the field.
	/// </summary>
	public static class Kit
	{
		public static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			if (tag != null) go.tag = tag;
			if (!active) go.SetActive(false);
			return go;
		}

		public static T Add<T>(this GameObject go) where T : Component { return go.GetComponent<T>() ?? go.AddComponent<T>(); }

		/// <summary>Finds or creates the child at PATH ("A/B/C") below GO.</summary>
		public static GameObject Child(this GameObject go, string path)
		{
			Transform t = go.transform;
			foreach (string part in path.Split('/'))
				t = t.Find(part) ?? Obj(part, t.gameObject).transform;
			return t.gameObject;
		}

		public static UILabel Label(this GameObject parent, string path, string text = "")
		{
			UILabel l = parent.Child(path).Add<UILabel>();
			l.text = text;
			return l;
		}
		public static UISprite Sprite(this GameObject parent, string path, string spriteName = "")
		{
			UISprite s = parent.Child(path).Add<UISprite>();
			s.spriteName = spriteName;
			return s;
		}

		/// <summary>A handler joined in the editor: GO sends FUNCTION to TARGET on TRIGGER (NGUI's UIButtonMessage).</summary>
		public static void Message(this GameObject go, GameObject target, string function, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick)
		{
			UIButtonMessage m = go.AddComponent<UIButtonMessage>();
			m.target = target;
			m.functionName = function;
			m.trigger = trigger;
		}

		/// <summary>An inactive holder: prefabs placed under it never run themselves.</summary>
		public static GameObject Holder(string name = "Prefabs") { return Obj(name, null, null, false); }

		/// <summary>Gives every still-empty public GameObject, Transform or component field a new child named after the field.</summary>
		public static T Fill<T>(T script) where T : Component
		{
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				Type t = f.FieldType;
				if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject) || f.GetValue(script) as UnityEngine.Object) continue;
				GameObject child = script.gameObject.Child(f.Name);
				if (t == typeof(GameObject)) f.SetValue(script, child);
				else if (t == typeof(Transform)) f.SetValue(script, child.transform);
				else if (!t.IsAbstract) f.SetValue(script, child.GetComponent(t) ?? child.AddComponent(t));
			}
			return script;
		}
	}
}
