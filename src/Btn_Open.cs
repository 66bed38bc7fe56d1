/*
 * Toggles a panel on each click by sliding the child between two heights 240 units apart and
 * turning this button between 0 and 45 degrees.
 */
using UnityEngine;

public class Btn_Open : MonoBehaviour {
    bool btn_Open_State=true;//商店面板展开状态
    public GameObject child;
    Vector3 childPos;
    float upPos;//上方位置
    float downPos;//下方位置
    float lerpNum;//插值
    bool canGo;
	// Use this for initialization
	void Start () {
       // upPos is 240 above the parent's local y, and downPos equals that y.
       upPos= transform.parent.localPosition.y + 240;
       downPos = upPos - 240;
	}
	// Update is called once per frame
	void Update () {
        if (canGo)
        {
            // lerpNum grows each frame and is used as the Lerp factor from the current value.
            // Movement therefore speeds up, and reaches the target exactly once the factor reaches
            // 1, after about a second; the equality checks then stop the updates.
            lerpNum += Time.deltaTime;//两个方向的过渡过程类似
            childPos = child.transform.localPosition;
            if (btn_Open_State)//向上进行插值
            {
                transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(transform.localEulerAngles.z, 0, lerpNum));
                child.transform.localPosition = new Vector3(childPos.x, Mathf.Lerp(childPos.y, upPos, lerpNum), childPos.z);
                if (childPos.y == upPos)
                {
                    canGo = false;
                }
            }
            else//向下进行插值
            {
                transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(transform.localEulerAngles.z, 45, lerpNum));
                child.transform.localPosition = new Vector3(childPos.x, Mathf.Lerp(childPos.y, downPos, lerpNum), childPos.z);
                if (childPos.y == downPos)
                {
                    canGo = false;
                }
            }
        }
	}
    void OnClick()
    {
        // Each click reverses the direction and restarts the transition from the current position.
        btn_Open_State = !btn_Open_State;
        lerpNum = 0;
        canGo = true;
    }
}
