using UnityEngine;

public class TurnSelf : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Turns one degree about z every frame, so the spin speed follows the frame rate.
		transform.Rotate(new Vector3(0,0,1));
	}
}
