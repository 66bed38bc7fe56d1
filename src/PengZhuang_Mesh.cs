/*
 * While a collision persists during play, costs 10 player blood each physics step and vibrates.
 */
using UnityEngine;

public class PengZhuang_Mesh : MonoBehaviour {

	void OnCollisionStay(Collision collisionInfo) {
		if (!BaseState.isGameOver && !BaseState.isPause) {
			BaseState.playerBlood -= 10;
			GameObject.FindWithTag("bloodBody").GetComponent<UI_ViewBlood>().ViewBlood();
			Handheld.Vibrate();
		}
	}
}
