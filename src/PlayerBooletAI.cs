/*
 * Flies a bullet along its local z axis at 400 to 599 units per second. It is destroyed 4000 units
 * ahead of the player or on entering a Mountion collider, and entering an enemyPlane collider
 * takes 13 from the blood display's value.
 */
using UnityEngine;

public class PlayerBooletAI : MonoBehaviour
{
		Vector3 playerPos;
		Transform me;
		UI_ViewBlood bloodView;
		float speed = 300;
		// Use this for initialization
		void Start ()
		{
				// Read once, so the 4000 limit is measured from where the player was at spawn.
				playerPos = GameObject.FindWithTag ("PlaneBody").transform.position;
				speed = speed + Random.Range (100, 300);
		}

		// Update is called once per frame
		void Update ()
		{
				if (BaseState.isPause) {
						return;
				}
				me = this.transform;
				me.Translate (new Vector3 (0, 0, speed * Time.deltaTime));
				if (me.position.z - playerPos.z > 4000) {
						Destroy (this.gameObject);
				}
		}

		void OnTriggerEnter (Collider col)
		{

				if (col.tag.Equals ("enemyPlane")) {
						bloodView = GameObject.FindWithTag ("bloodBody").GetComponent<UI_ViewBlood> ();
						bloodView.playerBlood -= 13;
						bloodView.ViewBlood ();
				}
				if (col.tag.Equals ("Mountion")) {
						Destroy (this.gameObject);
				}
		}
}
