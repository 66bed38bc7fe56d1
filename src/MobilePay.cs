/*
 * Creates a handle to the UnityPlayer Java class on Start; Update does nothing.
 */
using UnityEngine;

public class MobilePay : MonoBehaviour {

	// Use this for initialization
	void Start () {
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	}
	
	// 每帧更新
	void Update () {
	
	}
	
}
