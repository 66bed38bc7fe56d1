/*
 * Runs a timed reward screen. Start picks the panel and sounds from BaseState.curScence, where 99
 * selects MTTK, hides the four Mat objects, chooses a reward icon from the first achievement's
 * RewardType and writes the message with a reward count taken from m_AchievementList. Update
 * accumulates time from the start: after 5 s it shows MOHN and, unless curScence is 99,
 * Mat[BaseState.MatNum]. After 6 s it shows the buttons and plays the closing sound. ONLYOne keeps
 * each stage to a single run.
 */
using UnityEngine;


public class VedioM : MonoBehaviour {

    public GameObject MTT;
    public GameObject MTTK;
    public float inThisTime = 0;
    public GameObject MOHN;
    public GameObject btnYes;
    public GameObject btn_Share;
    public GameObject btnYesV;
    public GameObject btn_ShareV;
    public GameObject Label_Share;
    public GameObject[] Mat;
    public UILabel UIL;

    public GameObject jianli1;
    public GameObject jiangli2;
    AudioBase audioBase;

    // Use this for initialization
    void Start () {
        audioBase = GameObject.FindWithTag("audio").GetComponent<AudioBase>();
        if (BaseState.curScence == 99)
        {
            MTTK.SetActive(true);
            MTT.SetActive(false);
            audioBase.PlaysSound_AGGV_Over();
            audioBase.PlaysSound_AGGAK();
        }
        else
        {
            audioBase.PlaysSound_AGGV_Over();
            audioBase.PlaysSound_AGGA();
            MTTK.SetActive(false);
            MTT.SetActive(true);
        }
        // Mat must hold at least four entries, and the 5 s stage hides the same four.
        for (int i = 0; i < 4; i++)
        {
            Mat[i].SetActive(false);
        }


        // Only RewardType "1" or "2" switches the icons. Any other value leaves both as placed in
        // the scene.
        if (Global.s_Instance.m_AchievementList[0].RewardType.Equals("1"))
        {
            jianli1.SetActive(true);
            jiangli2.SetActive(false);
        }
        else if (Global.s_Instance.m_AchievementList[0].RewardType.Equals("2"))
        {
            jiangli2.SetActive(true);
            jianli1.SetActive(false); 
        }
        
        if (BaseState.curScence == 99)
        {
            UIL.text = "恭喜你获得金头盔称号，可领取奖励          " +Global.s_Instance.m_AchievementList[3].RewardCount+"";

       }
        else if (BaseState.MatNum == 3)
        {
            UIL.text = "恭喜你获得特级飞行员称号，可领取奖励           " + Global.s_Instance.m_AchievementList[3].RewardCount + "";
        }
        else
        {
            // The achievement index is 2 - MatNum: MatNum 0 reads entry 2 and MatNum 2 reads entry
            // 0. MatNum 3 and scene 99 both read entry 3.
            UIL.text = "恭喜你获得 " + (BaseState.MatNum + 1).ToString() + "级飞行员称号，可领取奖励    " + Global.s_Instance.m_AchievementList[2 - BaseState.MatNum].RewardCount;
        }
        btnYes.layer = 22;
        btn_Share.layer = 22;
    }
	/// <summary>
	/// Stage counter: 0 before the 5 s step, 1 until the 6 s step, then 2, after which Update only
	/// adds time.
	/// </summary>
	int ONLYOne = 0;
	// Update is called once per frame
	void Update () {
        inThisTime += Time.deltaTime;
        if (inThisTime > 5 && !MOHN.active && ONLYOne == 0)
        {
            ONLYOne = 1;
            MOHN.SetActive(true);
            for (int i = 0; i < 4; i++)
            {
                Mat[i].SetActive(false);
            }
            if (BaseState.curScence != 99)
            {
                // MatNum must lie between 0 and 3 to index Mat.
                Mat[BaseState.MatNum].SetActive(true);
                Debug.Log("　MN：AAAAAAAAAAAAAAAAAAAAAAAAa　" + BaseState.MatNum + "    BaseState.curScence:  " + BaseState.curScence);
            }
            else
            {
                Debug.Log("　MN：BBBBBBBBBBBBBBBBBBBb　");
            }
        }
        else if (inThisTime > 6 && ONLYOne == 1)
        {
            ONLYOne = 2;
            btnYes.SetActive(true);
            btn_Share.SetActive(true);
            Label_Share.SetActive(true);
            btn_ShareV.SetActive(true);
            btnYesV.SetActive(true);
            audioBase.PlaysSound_AGGA_Over();
        }
    }
}
