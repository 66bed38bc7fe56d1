// Stand-in for the motion-blur camera image effect: only the members the game's scripts call.
// Nothing is drawn; the blur amount is kept.
using UnityEngine;

public class MotionBlur : MonoBehaviour {
	public float blurAmount = 0.8f;
}
