/*
 * Plays the win effects on the result screen. Awake, only after a win, passes the copy ID to
 * UnLockMgr.UpdateUnLockCopy and, outside scene 99, spawns the win prefab and schedules a camera
 * shake that enables clicks 0.46 s later. GameOver's StarRating sets m_CurLevel and repeatedly
 * invokes StarAnim, which swaps one placeholder star per call for a spawned one, stops at the
 * target count and, if Start_3 is set, calls GameOver.viewVedioIn.
 */
using UnityEngine;

public class GameOverAnim : MonoBehaviour
{
    public GameObject m_Star1;
    public GameObject m_Star2;
    public GameObject m_Star3;
    public Transform m_PrafabStarParent;
    public Transform m_PrafabWinParent;
    /// <summary>
    /// Starts at 1 and is incremented after each StarAnim call, so the three branches fill star
    /// slots 1 to 3 in order.
    /// </summary>
    public int m_CurCount = 1;              //当前产生星星个数
    public int m_CurLevel;        //当前星级等级
    public GameObject m_ShakeCam;
    public GameObject m_PrefabXing;
    public GameObject m_PrefabWin;
    public bool Start_3;

    private GameOver gameOver;

    void Awake()
    {
        Debug.Log("游戏胜利还是失败?:" + BaseState.V_F);
        if (BaseState.V_F)
        {
            Debug.Log("副本ID:" + Global.s_Instance.CurBattleCopyID);
            BaseState.CurrentBattleSet = true;

            //更新副本解锁
            UnLockMgr.UpdateUnLockCopy(int.Parse(Global.s_Instance.CurBattleCopyID));
            if (BaseState.curScence != 99)
            {
                GameObject go = Instantiate(m_PrefabWin) as GameObject;
                go.transform.parent = m_PrafabWinParent;
                go.transform.localPosition = new Vector3(42, 253, 0);
                go.transform.localScale = new Vector3(360, 360, 360);
                Invoke("ShakePosition", 0.36f);
            }
        }
    }

    void ShakePosition() {
        iTween.ShakePosition(m_ShakeCam, new Vector3(0.2f, 0.2f, 0), 0.2f);
        Invoke("YouCanClick",0.46f);
    }
    void YouCanClick() {
        BaseState.yesOnClick = true;
    }
    void StarAnim()
    {
        GameObject go = Instantiate(m_PrefabXing) as GameObject;
        go.transform.parent = m_PrafabWinParent;
        go.name = "Star";
        if (m_CurCount == 1)
        {
            m_Star1.SetActive(false);
            go.transform.localPosition = new Vector3(156.3f, 95.7f, 0);
        }
        if (m_CurCount == 2)
        {
            m_Star2.SetActive(false);
            go.transform.localPosition = new Vector3(226, 95.7f, 0);
        }
        if (m_CurCount == 3)
        {
            m_Star3.SetActive(false);
            go.transform.localPosition = new Vector3(295.3f, 95.7f, 0);
        }

        // With m_CurLevel 2, the second call cancels the repeat; the star placed on that call
        // stays.
        if (m_CurLevel == m_CurCount)
        {
            CancelInvoke("StarAnim");
            if (Start_3) {
                // Relies on the GameOver component sitting on an object named Panel_JIA.
                gameOver = GameObject.Find("Panel_JIA").GetComponent<GameOver>();
                Start_3 = false;
                gameOver.viewVedioIn();
            }
        }
        m_CurCount++;
    }
}
