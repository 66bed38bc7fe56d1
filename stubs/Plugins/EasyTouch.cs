// Stand-in for the EasyTouch joystick and touch plug-in: only the members the game's scripts call.
// There is no screen to touch, so the host holds the stick (EasyJoystick.HoldStick) and reports
// touch starts (EasyTouch.RaiseTouchStart).
using UnityEngine;

/// <summary>
/// What a joystick event carries.
/// </summary>
public class MovingJoystick {
	public string joystickName;
	public Vector2 joystickAxis;
}

/// <summary>
/// What a touch event carries.
/// </summary>
public class Gesture {
	public int fingerIndex;
	public Vector2 position;
}

/// <summary>
/// While the host holds the stick, each active joystick raises On_JoystickMove every frame with
/// its object's name and the held axis; when the host lets go it raises On_JoystickMoveEnd once
/// with a zero axis.
/// </summary>
public class EasyJoystick : MonoBehaviour {
	public delegate void JoystickMoveHandler(MovingJoystick move);
	public delegate void JoystickMoveEndHandler(MovingJoystick move);

	public static event JoystickMoveHandler On_JoystickMove;
	public static event JoystickMoveEndHandler On_JoystickMoveEnd;

	/// <summary>
	/// Screen offset of the stick; kept only (nothing is drawn).
	/// </summary>
	public Vector2 JoystickPositionOffset = Vector2.zero;

	static Vector2 s_HeldAxis = Vector2.zero;
	bool m_Moving;

	/// <summary>
	/// Host side: holds the stick at axis (each part -1..1) until called again; Vector2.zero lets go.
	/// </summary>
	public static void HoldStick(Vector2 axis) {
		s_HeldAxis = new Vector2(Mathf.Clamp(axis.x, -1f, 1f), Mathf.Clamp(axis.y, -1f, 1f));
	}

	void Update() {
		if (s_HeldAxis.x != 0f || s_HeldAxis.y != 0f) {
			m_Moving = true;
			if (On_JoystickMove != null) On_JoystickMove(Moving(s_HeldAxis));
		} else if (m_Moving) {
			m_Moving = false;
			if (On_JoystickMoveEnd != null) On_JoystickMoveEnd(Moving(Vector2.zero));
		}
	}

	MovingJoystick Moving(Vector2 axis) {
		MovingJoystick move = new MovingJoystick();
		move.joystickName = gameObject.name;
		move.joystickAxis = axis;
		return move;
	}
}

/// <summary>
/// Raises On_TouchStart when the host reports that a touch began.
/// </summary>
public class EasyTouch : MonoBehaviour {
	public delegate void TouchStartHandler(Gesture gesture);

	public static event TouchStartHandler On_TouchStart;

	/// <summary>
	/// Host side: a finger went down at position (screen pixels).
	/// </summary>
	public static void RaiseTouchStart(Vector2 position) { RaiseTouchStart(position, 0); }

	public static void RaiseTouchStart(Vector2 position, int fingerIndex) {
		if (On_TouchStart == null) return;
		Gesture gesture = new Gesture();
		gesture.fingerIndex = fingerIndex;
		gesture.position = position;
		On_TouchStart(gesture);
	}
}
