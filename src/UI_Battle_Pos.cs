/*
 * On each primary mouse button press, logs the pointer position, the Rocker transform's world
 * position and the screen width and height.
 */
using UnityEngine;

public class UI_Battle_Pos : MonoBehaviour
{
	public Transform Durablility;
	public Transform Pause;
	public Transform Radar;
	public Transform Skills;
	public Transform Rocker;
	public Transform TS;

	float scalePosX = 1.0f;
	float scalePosY = 1.0f;

	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			Debug.Log ("M: " + Input.mousePosition + " Rocker: " + Rocker.position+"scalePosX: "+Screen.width+" scalePosY: "+Screen.height);
		}
	}
}
