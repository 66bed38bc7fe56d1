/*
 * Subscribes an empty touch-start handler to EasyTouch while enabled and unsubscribes it on
 * disable and on destroy.
 */
using UnityEngine;

public class MyFristTouch: MonoBehaviour
{
	void OnEnable() {
		EasyTouch.On_TouchStart+=On_TouchStart;
	}
	void OnDisable() {
		EasyTouch.On_TouchStart-=On_TouchStart;
	}
	void OnDestroy() {
		EasyTouch.On_TouchStart-=On_TouchStart;
	}
	
	public void On_TouchStart(Gesture gesture)
	{
	}
}
