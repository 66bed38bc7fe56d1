/*
 * Picks the NGUI reference height and the background scale from the screen's width-to-height ratio
 * when the scene starts.
 */
using UnityEngine;

public class BaseAndroid : MonoBehaviour {

	public GameObject RedC;//血红背景
	public GameObject BlackC;//黑背景


	// Use this for initialization
	void Start () {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
        }

        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Home))
        {
        }



		// The ratio is measured once and cached in BaseState.WVH, where 0 means it has not been
		// measured yet.
		if (BaseState.WVH== 0) {
						//WVH为宽/高
						BaseState.WVH = (float)Screen.width / Screen.height;
		}
		// For example, 1024x768 gives 1.33, so the height is 960 and both backgrounds are
		// stretched 1.35 times vertically, while 1280x720 gives 1.78, so the height is 720.
		if (BaseState.WVH < 1.5f) {
						GameObject.Find ("UI Root").GetComponent<UIRoot> ().manualHeight = 960;
						BlackC.transform.localScale = new Vector3 (1, 1.35f, 1);
						RedC.transform.localScale = new Vector3 (1, 1.35f, 1);
				} else {
						RedC.transform.localScale = new Vector3 (1, 1, 1);
						BlackC.transform.localScale = new Vector3 (1, 1, 1);
						GameObject.Find ("UI Root").GetComponent<UIRoot> ().manualHeight = 720;
				}

	}



}
