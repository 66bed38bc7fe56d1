/*
 * Destroys its object once four seconds of scaled frame time have elapsed.
 */
using UnityEngine;

public class DestroyMySelf4 : MonoBehaviour {

	void Start () {
	
	}
    float timeKill = 4f;
	void Update ()
    {
        timeKill -= Time.deltaTime;
	    if (timeKill<0)
        {
            Destroy(gameObject);
        }
	}
}
