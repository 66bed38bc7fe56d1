/*
 * Shows a 3-2-1 countdown with the game paused, then unpauses and removes itself. timeJC starts at
 * 4, so 2.5 seconds in it is 1.5 and sprite 1 shows. During the final second, if
 * BaseState.isGameCountST is set, the digit moves to x = 2220 and timeD shows at its local origin
 * until time runs out.
 */
using UnityEngine;

public class CountdownControl : MonoBehaviour {

    public UISprite timeC;
    public UISprite timeD;
    private float timeJC = 4f;
	void Start () {
        if (timeD!=null)
        {
            timeD.transform.position = new Vector3(2220, 0, 0);
        }
        BaseState.isPause=true;
	}

    void Update()
    {
        timeJC -= Time.deltaTime;
        if (timeJC>=3)
        {
            timeC.spriteName = "Label_Countdown_3";
        }
        else
            if (timeJC >= 2)
        {
            timeC.spriteName = "Label_Countdown_2";
        }
        else
            if (timeJC >= 1)
        {
            timeC.spriteName = "Label_Countdown_1";
        }
        else
            if (timeJC >=0 && BaseState.isGameCountST)
        {
            timeC.transform.position = new Vector3(2220, 0, 0);
            if (timeD!=null)
            {
                timeD.transform.localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                BaseState.isPauseInGame = true;
                
                Destroy(gameObject);
                BaseState.isPause = false;
            }
        }else{
            BaseState.isPauseInGame = true;

            Destroy(gameObject);
            BaseState.isPause = false;

        }
    }

}
