using UnityEngine;

public class PlayerBooletAI : MonoBehaviour
{
		Vector3 player;
		Transform me;
		UI_ViewBlood UI_VB;
		float speed = 300;
		// Use this for initialization
		void Start ()
		{
				// Captures the player position once; the range check below measures from that
				// spawn-time point.
				player = GameObject.FindWithTag ("PlaneBody").transform.position;
				// Speed lands in 400..599 units per second.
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
				// Destroyed after travelling 4000 units past the captured player z.
				if (me.position.z - player.z > 4000) {
						Destroy (this.gameObject);
				}
		}

		void OnTriggerEnter (Collider col)
		{

				if (col.tag.Equals ("enemyPlane")) {
						UI_VB = GameObject.FindWithTag ("bloodBody").GetComponent<UI_ViewBlood> ();
						UI_VB.playerBlood -= 13;
						UI_VB.ViewBlood ();
				}
				if (col.tag.Equals ("Mountion")) {
						Destroy (this.gameObject);
				}
		}
}
