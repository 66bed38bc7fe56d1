/*
 * Destroys its object on the 14th Update while isCountDown is set, counting frames rather than
 * time.
 */
using UnityEngine;

public class DestroyMySelf : MonoBehaviour {
	public bool isCountDown=true;
	// Use this for initialization
	int countDownNum = 12;
	void Start () {
	
	}
	
	void Update ()
    {
		if (isCountDown)
		{
				if (countDownNum-- < 0)
				{
					Destroy(gameObject);			
				}
		}	
	}
}
