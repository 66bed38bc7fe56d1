// Stand-in for the NGUI interface library: only the members the game's scripts call.
// Widgets keep their state (text, sprite, colour, size, fill, bar value); nothing is drawn.
// The tweens animate their transform (or colour) from `from` to `to` over `duration`.
using UnityEngine;

/// <summary>
/// Calls its delegates when the object gets the OnClick, OnPress and OnDrag messages.
/// </summary>
public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	/// <summary>
	/// The listener on go, added if it has none.
	/// </summary>
	public static UIEventListener Get(GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

/// <summary>
/// Sends functionName to target, with its own object as the argument, on the trigger that the
/// scene chose: OnClick, OnPress, or OnRelease (OnPress(false)).
/// </summary>
public class UIButtonMessage : MonoBehaviour {
	public enum Trigger { OnClick, OnPress, OnRelease }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick() { if (trigger == Trigger.OnClick) Send(); }
	void OnPress(bool isPressed) { if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send(); }
	void Send() { target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver); }
}

/// <summary>
/// Common part of labels and sprites.
/// </summary>
public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
}

public class UILabel : UIWidget {
	public string text = string.Empty;
}

public class UISprite : UIWidget {
	public UIAtlas atlas;
	public string spriteName = string.Empty;
	public float fillAmount = 1f;
}

public class UIAtlas : MonoBehaviour {
}

public class UIButton : MonoBehaviour {
	/// <summary>
	/// The object whose sprite shows the button's state; the button's own object if not set.
	/// </summary>
	public GameObject tweenTarget;
	string mNormalSprite;
	bool mEnabled = true;

	void Awake() { if (tweenTarget == null) tweenTarget = gameObject; }

	/// <summary>
	/// Setting it also shows that sprite on the target.
	/// </summary>
	public string normalSprite {
		get { return mNormalSprite; }
		set {
			mNormalSprite = value;
			UISprite sprite = (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}

	/// <summary>
	/// A disabled button's collider is off, so it takes no more clicks.
	/// </summary>
	public bool isEnabled {
		get { Collider c = collider; return enabled && (c != null ? c.enabled : mEnabled); }
		set { mEnabled = value; if (collider != null) collider.enabled = value; }
	}
}

public class UIProgressBar : MonoBehaviour {
	float mValue = 1f;

	/// <summary>
	/// Called when the value changes (NGUI keeps a list joined in the scene; here one).
	/// </summary>
	public System.Action onChange;

	/// <summary>
	/// 0 to 1.
	/// </summary>
	public float value {
		get { return mValue; }
		set {
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			if (onChange != null) onChange();
		}
	}
}

/// <summary>
/// A vertical bar 100 pixels long: a drag moves the value by its share of that, downward raising it.
/// </summary>
public class UIScrollBar : UIProgressBar {
	void OnDrag(Vector2 delta) { value -= delta.y / 100f; }
}

public class UIRoot : MonoBehaviour {
	public int manualHeight = 720;
}

public class UIAnchor : MonoBehaviour {
	public Vector2 relativeOffset = Vector2.zero;
}

/// <summary>
/// Base of the tweens: while enabled it moves its factor from 0 to 1 over duration, on real time as
/// in NGUI (so it goes on while the game is paused), samples animationCurve (linear when null) and
/// disables itself at the end.
/// </summary>
public abstract class UITweener : MonoBehaviour {
	public AnimationCurve animationCurve;
	public float duration = 1f;

	float mFactor = 0f;
	float mLastReal = -1f;

	void OnEnable() { mLastReal = Time.realtimeSinceStartup; }

	void Update() {
		float now = Time.realtimeSinceStartup;
		mFactor = Mathf.Clamp01(mFactor + (duration > 0f ? Mathf.Max(0f, now - mLastReal) / duration : 1f));
		mLastReal = now;
		Sample(mFactor);
		if (mFactor >= 1f) enabled = false;
	}

	public void PlayForward() {
		enabled = true;
		Sample(mFactor);
	}

	public void Sample(float factor) {
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(factor) : factor);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenRotation : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) { transform.localEulerAngles = Vector3.Lerp(from, to, factor); }
}

public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;
	Color mValue = Color.white;

	/// <summary>
	/// The current colour; also the colour of a label or sprite on the same object.
	/// </summary>
	public Color value {
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : mValue; }
		set { mValue = value; UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
	}

	protected override void OnUpdate(float factor) { value = Color.Lerp(from, to, factor); }
}
