/*
 * Drives the end-of-battle screen. Awake picks the UI reference height from the screen aspect
 * ratio. Start sets up ShareSDK, wires the buttons, computes the score and shows the win or the
 * lose panel. On a win, StarRating grades stars and awards coins, then drives GameOverAnim, which
 * calls back viewVedioIn to decide whether to show MMO. Buttons other than Share stay inert until
 * BaseState.yesOnClick is set, and btnShare writes a screenshot before opening the share menu that
 * points at it.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using cn.sharesdk.unity3d;

public class GameOver : MonoBehaviour
{

    public UISprite Sprite_Score_Bg;
    public GameObject youWin;
    public GameObject youLose;
    public GameObject WinPanel;
    public GameObject LosePanel;

    public GameObject btnMain;
    public GameObject btnSelect;
    public GameObject btnRe;

    public UILabel endScoreUI;
    public UILabel endCoinUI;
    public UILabel endShotDownUI;
    public UISprite Win;
    public UISprite Lose;
    public UISprite King;
    public GameObject Yes;
    public GameObject Share;
    private AudioBase audioBase;
    private BaseState baseState;
    /// <summary>
    /// Coins granted by StarRating; left at 0 when the copy ID has no entry in
    /// BaseState.dicInstance.
    /// </summary>
    private int starCoin;
    /// <summary>
    /// Set once in Start; on a win it is clamped to zero before display, while a loss shows 0
    /// without using it.
    /// </summary>
    private float score;

    public Camera m_Camera;
    private GameObject goo;
    public GameObject MMO;
    public GameObject otherCamera;

    //视屏
    private bool canVedio;
    private float wy= 0.8888f;

    /// <summary>
    /// Base that viewVedioIn adds the checkpoint index to; checkpoint 4 outside battle mode gives
    /// 1001 + 4 = 1005, the VedioM2 case.
    /// </summary>
    private int curID = 1001;

    /// <summary>
    /// A ratio under 1.5, such as 4:3 at about 1.33, gets reference height 960 and an enlarged
    /// otherCamera; 16:9 at about 1.78 gets 720. WVH is computed only while it is still 0.
    /// </summary>
    private void Awake() {
        if (BaseState.WVH == 0) {
            BaseState.WVH = (float)Screen.width / Screen.height;
        }
        if (BaseState.WVH < 1.5f) {
            GameObject.Find("UI Root").GetComponent<UIRoot>().manualHeight = 960;
            otherCamera.transform.localScale = new Vector3(480, 480, 480);
           
        }
        else {
            GameObject.Find("UI Root").GetComponent<UIRoot>().manualHeight = 720;
        }
    }


    void Start() {
        //分享
        try
        {
            // Callbacks go to the object named Panel_JIA, the same name GameOverAnim looks up to
            // reach this component.
            ShareSDK.setCallbackObjectName("Panel_JIA");
            ShareSDK.open("YOUR_SHARESDK_APP_KEY");
            //设置新浪微博信息
            Hashtable SinaWeiboConf = new Hashtable();
            SinaWeiboConf.Add("app_key", "YOUR_SINA_APP_KEY");
            SinaWeiboConf.Add("app_secret",
            "YOUR_SINA_APP_SECRET");
            SinaWeiboConf.Add("redirect_uri", "http://www.sharesdk.cn");
            ShareSDK.setPlatformConfig(PlatformType.SinaWeibo, SinaWeiboConf);
            //设置微信信息
            Hashtable WxConf = new Hashtable();
            WxConf.Add("app_id", "YOUR_WECHAT_APP_ID");
            ShareSDK.setPlatformConfig(PlatformType.WeChat, WxConf);
            ShareSDK.setPlatformConfig(PlatformType.WeChatMoments, WxConf);
            ShareSDK.setPlatformConfig(PlatformType.WeChatFavorites, WxConf);
        }
        catch (System.Exception exception)
        {
            Debug.Log("eeeeeeeeeee: " + exception);
        }
        Debug.Log("哈哈…………分享4");

        MMO.SetActive(false);

        // Needs an object tagged audio carrying an AudioBase; the win flag V_F is passed along to
        // it.
        audioBase = GameObject.FindWithTag("audio").GetComponent<AudioBase>();
        audioBase.PlayOverAudios(BaseState.V_F);

        // Every handler here except btnShare returns early until BaseState.yesOnClick is true.
        UIEventListener.Get(btnMain).onClick = goMain;
        UIEventListener.Get(btnSelect).onClick = goSelect;
        UIEventListener.Get(btnRe).onClick = goRe;
        UIEventListener.Get(Yes).onClick = btnYes;
        UIEventListener.Get(Share).onClick = btnShare;

        // Enemy score plus remaining blood times playerScoreByBlood, all times Batter: 500 enemy
        // points with 3 blood at 100 and Batter 2 gives (500 + 300) * 2 = 1600.
        score = (BaseState.enemyScore + (BaseState.playerBlood) * BaseState.playerScoreByBlood) * BaseState.Batter;

        #region 结果 win or lose or kingBattle
        // Scene 99 counts as a win even when V_F is false. GameOverAnim spawns no win effect and
        // unlocks no clicks there, so OpenClick unlocks them after 0.2 s and the select button is
        // hidden.
        if (BaseState.V_F || BaseState.curScence == 99)
        {
            if (BaseState.curScence == 99)
            {
                Invoke("OpenClick", 0.2f);
                btnSelect.SetActive(false);
            }
            WinPanel.SetActive(true);
            LosePanel.SetActive(false);
            youWin.SetActive(true);
            youLose.SetActive(false);

            #region 处理关卡星级评定,更新玩家金币
            StarRating();

            #endregion

            score = score > 0 ? score : 0;
            endScoreUI.text = score.ToString();
            endCoinUI.text = starCoin.ToString();
            //由于策划的需求发生更改，击落数显示值是在此句临时更改，其源数据（Global.s_Instance.m_CurShotDownCount）并没有任何变化。     
            endShotDownUI.text = BaseState.enemyKONum.ToString();
            Debug.Log("Trace 4");
            // Stored as an int, so 1600.7 is saved as 1600.
            PlayerPrefs.SetInt("CurScoreLin", (int)score);
            Debug.Log("Trace 5");
            //更新玩家排位成绩表
            if (BaseState.curScence == 99)
            {
                // The king battle attaches ScoreRankManager with f_King set; every other win
                // attaches it with default fields.
                this.gameObject.AddComponent<ScoreRankManager>().f_King = true;
            }
            else
            {
                this.gameObject.AddComponent<ScoreRankManager>();
            }
        }
        else
        {
            // A loss unlocks clicks at once, and score and coins show 0 while the shot-down count
            // is still reported.
            Sprite_Score_Bg.spriteName = "Label_Bg_NewL2";
            LosePanel.SetActive(true);
            youWin.SetActive(false);
            youLose.SetActive(true);
            WinPanel.SetActive(false);
            BaseState.yesOnClick = true;
            Lose.gameObject.SetActive(true);
            endScoreUI.text = "0";
            endCoinUI.text = "0";
            endShotDownUI.text = BaseState.enemyKONum.ToString();
        }
        #endregion


    }
    private void OpenClick() {
        BaseState.yesOnClick = true;
    }

    private void goMain(GameObject Go)
    {
        Debug.Log("yesOnClick: " + BaseState.yesOnClick);

        if (!BaseState.yesOnClick)
        {
            return;
        }

        // The destination is left on Global.s_Instance.CurLoadSceneName and the Loading scene is
        // opened, so every navigation here passes through Loading.
        Global.s_Instance.CurLoadSceneName = "VisitPlane";
        Application.LoadLevel("Loading");

    }
    private void goSelect(GameObject Go)
    {
        if (!BaseState.yesOnClick)
        {
            return;
        }

        // Differs from goMain only by raising overSelectBattle before the same VisitPlane load.
        BaseState.overSelectBattle = true;
        Global.s_Instance.CurLoadSceneName = "VisitPlane";
        Application.LoadLevel("Loading");
    }
    private void goRe(GameObject Go)
    {
        if (!BaseState.yesOnClick)
        {
            return;
        }

        Global.s_Instance.CurLoadSceneName = "moou";
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Copies curScence into provisionalScence first, then calls initGameOver; this runs on every
    /// disable, including scene unload.
    /// </summary>
    private void OnDisable()
    {
        BaseState.provisionalScence = BaseState.curScence;
        BaseState.initGameOver();
        Debug.Log("哈哈…………分享去");
    }

    /// <summary>
    /// 星级评定
    /// </summary>
    void StarRating()
    {
        Debug.Log("调用了星级评定................................................................");
        // Stars are graded on this count, not on BaseState.enemyKONum.
        int shotDownNum = Global.s_Instance.m_CurShotDownCount;
        //当前关卡索引
        int CurCopyID = 0;
        // A null or empty checkpoint ID leaves the index at 0; non-numeric text makes int.Parse
        // throw.
        if (!string.IsNullOrEmpty(Global.s_Instance.m_CurCheckpointId))
        {
            CurCopyID = int.Parse(Global.s_Instance.m_CurCheckpointId);
        }

        // Maps the checkpoint index to a table key: 99 becomes 2001 and shows King, battle mode
        // adds 3001, otherwise 1001 is added, so checkpoint 4 becomes 1005.
        if (CurCopyID == 99)
        {
            CurCopyID += 1902;
            King.gameObject.SetActive(true);
        }
        else if (BaseState.CurrentStateBattle)
        {
            CurCopyID += 3001;
            Debug.Log(" BBBB curNum: " + CurCopyID);
        }
        else
        {
            CurCopyID += 1001;
            Debug.Log(" AAAAA curNum: " + CurCopyID);
        }



        // Keys missing from BaseState.dicInstance skip grading, so no stars animate and starCoin
        // stays 0.
        if (BaseState.dicInstance.ContainsKey(CurCopyID.ToString()))
        {
            // Expects a GameOverAnim in the scene; StarAnim is then invoked on it by name every
            // 0.5 s after a 0.3 s delay.
            GameOverAnim goa = FindObjectOfType<GameOverAnim>();
            // CurBattleCopyID 0 outside battle mode always gets three stars, with no threshold
            // check.
            if (Global.s_Instance.CurBattleCopyID == "0" && !BaseState.CurrentStateBattle)
            {
                goa.m_CurLevel = 3;
                goa.InvokeRepeating("StarAnim", 0.3f, 0.5f);
                goa.Start_3 = true;
                Debug.Log("3星级评定第一关....................:3");

                //根据玩家操作情况设置星级评定等级
                Global.s_Instance.CurBattleStarRating = goa.m_CurLevel;

                // The first index is stars minus one and column 1 is read as the coin amount, so
                // three stars read row 2.
                starCoin = BaseState.dicInstance[CurCopyID.ToString()].VictoryReward[goa.m_CurLevel - 1, 1];
                endCoinUI.text = starCoin.ToString();

                Debug.Log("Trace :" + starCoin + "  copyID.ToString: " + CurCopyID.ToString() + "  goa.m_CurLevel: " + goa.m_CurLevel);

                //更新玩家载入场景后的金币数量
                Global.UpdateGoldCount(starCoin);
            }
            else
            {
                // A negative count skips grading and records rating 0.
                if (shotDownNum >= 0)
                {
                    Debug.Log("星级评定条件：" + Global.s_Instance.m_DicInstance[CurCopyID.ToString()].HowStars[0] + "," + Global.s_Instance.m_DicInstance[CurCopyID.ToString()].HowStars[1] + "," + Global.s_Instance.m_DicInstance[CurCopyID.ToString()].HowStars[2]);

                    // Thresholds are tested from the top, so the first one met decides: with
                    // HowStars {10, 20, 30}, 25 kills give 2 stars and 5 give 0.
                    if (shotDownNum >= Global.s_Instance.m_DicInstance[CurCopyID.ToString()].HowStars[2])
                    {
                        goa.m_CurLevel = 3;
                        Global.s_Instance.CurBattleStarRating = 3;
                        goa.InvokeRepeating("StarAnim", 0.3f, 0.5f);
                        // Only the three-star paths set Start_3, which makes GameOverAnim call
                        // viewVedioIn when the last star lands.
                        goa.Start_3 = true;
                    }
                    else if (shotDownNum >= Global.s_Instance.m_DicInstance[CurCopyID.ToString()].HowStars[1])
                    {
                        goa.m_CurLevel = 2;
                        Global.s_Instance.CurBattleStarRating = 2;
                        goa.InvokeRepeating("StarAnim", 0.3f, 0.5f);
                    }
                    else if (shotDownNum >= Global.s_Instance.m_DicInstance[CurCopyID.ToString()].HowStars[0])
                    {
                        goa.m_CurLevel = 1;
                        Global.s_Instance.CurBattleStarRating = 1;
                        goa.InvokeRepeating("StarAnim", 0.3f, 0.5f);
                        Debug.Log("星级评定:1");
                    }
                    else
                    {
                        // Zero stars start no StarAnim, so there is no animation and no
                        // viewVedioIn call.
                        goa.m_CurLevel = 0;
                        Global.s_Instance.CurBattleStarRating = 0;
                    }

                }
                else
                {
                    //指挥官操作失误
                    Global.s_Instance.CurBattleStarRating = 0;
                }

                // One to three stars read VictoryReward; anything else pays 0.
                if (goa.m_CurLevel > 0)
                {
                    starCoin = BaseState.dicInstance[CurCopyID.ToString()].VictoryReward[goa.m_CurLevel - 1, 1];
                }
                else
                {
                    starCoin = 0;
                }

                // Copy 2001, reached from checkpoint 99, pays 100 when grading would pay 0.
                if (CurCopyID == 2001 && starCoin == 0)
                {
                    starCoin = 100;
                }
                endCoinUI.text = starCoin.ToString();

                Debug.Log("Trace :" + starCoin + "  copyID.ToString: " + CurCopyID.ToString() + "  goa.m_CurLevel: " + goa.m_CurLevel);

                //更新玩家载入场景后的金币数量
                Global.UpdateGoldCount(starCoin);
                Debug.Log("starCoin: " + starCoin);
            }
        }
    }

    /// <summary>
    /// GameOverAnim calls this after a three-star animation. The checkpoint index (plus 2000 in
    /// battle mode) is added to curID; IDs 1001, 1005, 1010 and 1015 show the panel the first time
    /// only, remembered in VedioM1 to VedioM4.
    /// </summary>
    public void viewVedioIn() {
        Debug.Log("哈哈…………分享33333: " + curID);
        if (BaseState.CurrentStateBattle)
        {
            curID += int.Parse(Global.s_Instance.m_CurCheckpointId) + 2000;
        }
        else
        {
            Debug.Log(" GGGGGGGG: " + Global.s_Instance.m_CurCheckpointId);
            curID += int.Parse(Global.s_Instance.m_CurCheckpointId);
        }
        if (curID == 1001)
        {
            if (PlayerPrefs.GetInt("VedioM1") == 0)
            {
                canVedio = true;
                BaseState.OncePackage = true;
                PlayerPrefs.SetInt("VedioM1", 1);
            }
        }
        else if (curID == 1005)
        {
            Debug.Log("V2: " + PlayerPrefs.GetInt("VedioM2"));
            if (PlayerPrefs.GetInt("VedioM2") == 0)
            {
                canVedio = true;
                PlayerPrefs.SetInt("VedioM2", 1);
            }
        }
        else if (curID == 1010)
        {
            if (PlayerPrefs.GetInt("VedioM3") == 0)
            {
                canVedio = true;
                PlayerPrefs.SetInt("VedioM3", 1);
            }
        }
        else if (curID == 1015)
        {
            if (PlayerPrefs.GetInt("VedioM4") == 0)
            {
                canVedio = true;
                PlayerPrefs.SetInt("VedioM4", 1);
                // The 1015 case also stores youCanInKingBattle as 1.
                PlayerPrefs.SetInt("youCanInKingBattle", 1);
            }
        }
        // In scene 99, 200 or more shot down schedules the panel regardless of the stored flags.
        if(BaseState.curScence == 99){
            if(Global.s_Instance.m_CurShotDownCount>=200){
                Invoke("viewVedio",0.5f);
            }
        }
        Debug.Log("哈哈…………分享you");
        if (canVedio)
        {
            Invoke("viewVedio", 0.5f);
            canVedio = false;
        }
    }

    void viewVedio2() {
        
    }

   /// <summary>
   /// Pushes the anchored UI off screen with a large relative offset, then shows MMO centred at
   /// normal scale; btnYes reverses both. Exceptions, such as no UIAnchor among the children, are
   /// only logged.
   /// </summary>
   public void viewVedio()
    {
        try
        {
            GetComponentInChildren<UIAnchor>().relativeOffset = new Vector3(20, +2000, 0);
            MMO.SetActive(true);
            MMO.transform.localPosition = new Vector3(-2, 0, 0);
            MMO.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        catch (System.Exception e) {
            Debug.Log("Exception ee: " + e);
        }

    }

    /// <summary>
    /// Closes what viewVedio opened: MMO is hidden and the anchor offset reset, while Share and Yes
    /// are parked at x 8220 rather than deactivated, and otherCamera is switched off.
    /// </summary>
    private void btnYes(GameObject GO) {
        if (!BaseState.yesOnClick) {
            return;
        }
        MMO.SetActive(false);
        Share.transform.localPosition = new Vector3(8220, 0, 0);
        Yes.transform.localPosition = new Vector3(8220, 0, 0);
        GetComponentInChildren<UIAnchor>().relativeOffset = new Vector3(0, 0, 0);
        otherCamera.SetActive(false);
    }

    private void btnShare(GameObject GO) {
        Debug.Log("哈哈");
        try {
            // The screenshot must be written before the menu opens, because content["image"]
            // points at the same file. If capture fails, the menu does not open.
            CaptureCamera(new Camera[] { m_Camera }, new Rect(0, 0, Screen.width, Screen.height));
        }
        catch (System.Exception exec) {
            Debug.Log("哈哈exc　：　" + exec);
            return;
        }
        Debug.Log("…… 分享 分享");
        try {
            Hashtable content = new Hashtable();
            content["content"] = "我的金头盔记录...";
            //图片的存储路径，可以采用绝对路径，也可以采用相对路径
            content["image"] = Application.dataPath + "/Screenshot.png";
            //标题，当且仅当分享到QQ空间时，需要此字段
            content["title"] = "金头盔";
            //描述，当且仅当分享到QQ空间时，需要此字段
            content["description"] = "我的金头盔记录";
            //分享URL，当且仅当分享到微信好友和微信朋友圈时，需要此字段
            content["url"] = "http://www.game.example/";
            //分享类型，当且仅当分享到微信好友和微信朋友圈时，需要此字段
            content["type"] = Convert.ToString(1);
            //站点URL，当且仅当分享到人人网时，需要此字段
            content["siteUrl"] = "http://www.game.example/";
            //站点名称，当且仅当分享到人人网时，需要此字段
            content["site"] = "gamesite";
            //音乐链接，当且仅当分享到网易微博时，需要此字段
            content["musicUrl"] = string.Empty;

            // The menu is placed at 100, 100 with an upward arrow, and the outcome is delivered to
            // ShareResultHandler.
            ShareSDK.showShareMenu(null, content, 100, 100, MenuArrowDirection.Up, ShareResultHandler);
        }
        catch (System.Exception ex) {
            Debug.Log("哈哈exc　：　" + ex);
        }
    }

    private void AuthResultHandler(ResponseState state, PlatformType type, Hashtable error) {

        Debug.Log("哈哈…………分享");
        if (state == ResponseState.Success)
        {
            print("success !");
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] +
                "; error msg = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    /// <summary>
    /// On success the returned shareInfo is logged as JSON via MiniJSON; on Fail the error table's
    /// code and message are printed.
    /// </summary>
    private void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end)
    {
        if (state == ResponseState.Success)
        {
            print("分享结果 :");
            print(MiniJSON.jsonEncode(shareInfo));
        }
        else if (state == ResponseState.Fail)
        {
            print("错误代码 = " + error["error_code"] + "; 错误消息 = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("取消分享!");
        }
    }

    /// <summary>
    /// Returns the texture; a failure is logged and thrown on to btnShare. btnShare ignores the
    /// return value.
    /// </summary>
    private Texture2D CaptureCamera(Camera[] cameras, Rect rect)
    {
        Texture2D screenShot = null;
        string filename = null;
        Debug.Log("哈哈你个哈哈");
        try
        {
            // Depth 0 gives the render texture no depth buffer; its size comes from rect, the full
            // screen when called from btnShare.
            RenderTexture renderTexture = new RenderTexture((int)rect.width, (int)rect.height, 0);
            // Only cameras[0] renders into renderTexture. targetTexture is cleared on every camera afterwards.
            for (int i = 0; i < 1; i++)
            {
                cameras[i].targetTexture = renderTexture;
                cameras[i].Render();
            }
            Debug.Log("哈哈3");
            // ReadPixels reads from the active render target, so renderTexture must be active here and reset
            // to null afterwards.
            RenderTexture.active = renderTexture;
            screenShot = new Texture2D((int)rect.width,(int)rect.height, TextureFormat.RGB24, false);
            Debug.Log("哈哈31");
            screenShot.ReadPixels(rect, 0, 0);
            screenShot.Apply();
            Debug.Log("哈哈32");
            for (int i = 0; i < cameras.Length; i++)
            {
                cameras[i].targetTexture = null;
            }
            Debug.Log("哈哈33");
            RenderTexture.active = null;
            Debug.Log("哈哈34");
            Destroy(renderTexture);
            byte[] bytes = screenShot.EncodeToPNG();
            Debug.Log("哈哈35");
            filename = "" + Application.dataPath + "/Screenshot.png";
            Debug.Log("哈哈36");
            // Overwrites any earlier Screenshot.png, the same path btnShare passes as the share
            // image.
            File.WriteAllBytes(filename, bytes);
            
        }
        catch (System.Exception exec) {
            Debug.Log("哈哈JIETUexc　：　" + exec);
            throw;
        }
        Debug.Log(string.Format("截屏了一张照片: {0}", filename));
        return screenShot;
    }
}
