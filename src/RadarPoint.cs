/*
 * Keeps one radar dot per name under this object, cloned from the point prefab, and plots it at
 * the given x and z scaled by 0.03.
 */
using UnityEngine;
using System.Collections.Generic;

public class RadarPoint : MonoBehaviour
{
	public Dictionary<string, GameObject> m_dictionary;

	public GameObject point;

	Transform dot;
	Vector2 newPos;
	Vector2 newPosOut;

	int FourToOne;

	void Start ()
	{
		m_dictionary = new Dictionary<string, GameObject> ();
		newPosOut = new Vector2 (9999f, 9999f);
	}

	/// <summary>
	/// Acts only on every fourth frame, for every name; the first call for a name only creates its
	/// dot, parked off-screen.
	/// </summary>
	public void makePoint (string goName, Vector3 vec)
	{
		if (BaseState.isPause) {
			return;
		}
		FourToOne = Time.frameCount % 4;
		try {
			if (FourToOne == 0) {
				if (m_dictionary != null && m_dictionary.ContainsKey (goName)) {
					dot = m_dictionary [goName].transform;
					// Beyond ±2000 in x the dot is parked at newPosOut (9999, 9999).
					if (vec.x > 2000 || vec.x < -2000) {
						dot.localPosition = newPosOut;
					} else {
						// z becomes the dot's vertical axis: x 1000, z 500 plots at (30, 15).
						newPos = new Vector2 (vec.x * 0.03f, vec.z * 0.03f);
						dot.localPosition = newPos;
					}
				} else {
					GameObject newDot = Instantiate (point) as GameObject;
					m_dictionary.Add (goName, newDot);
					newDot.transform.parent = this.transform;
					newDot.transform.localPosition = new Vector3 (9000f, 9000f, 0f);
					newDot.transform.localScale = new Vector3 (1f, 1f, 1f);
				}
			}
		} catch (System.Exception e) {
			Debug.LogError ("M_:  " + m_dictionary + "\n E: " + e);
		}
	}
}
