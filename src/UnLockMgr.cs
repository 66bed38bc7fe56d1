/*
 * Drives the level-select and plane-purchase screen from comma-separated ID lists kept in
 * PlayerPrefs. Awake wires the normal and king mode buttons and calls TurnButtonBattle, which sets
 * BaseState.CurrentStateBattle and then rebuilds every level button in initZijiLock from that
 * mode's unlocked-level list. SelectBattleOnClick later runs UnLockFX to play an effect once per
 * newly unlocked level and hide its lock through HideLock, recording shown effects under
 * IsUseUnLockFXKey. ShowLockIconByID and ShowBuyBtnByID set up the plane buttons, BuyOnClick
 * charges gold or diamonds and appends to BuyOKPlane, and the static UpdateUnLockCopy appends the
 * next level ID and any plane a level unlocks.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class UnLockMgr : MonoBehaviour
{
    /// <summary>
    /// initZijiLock parks this label off screen; BuyOnClick brings it to the origin for the plane
    /// named 10003, and xiayige moves it away again five seconds later.
    /// </summary>
    public UILabel TestShi;
    public GameObject m_PlaneLockSprite;
    /// <summary>
    /// Lock objects for the level buttons. Each one's parent also holds the level button as a child
    /// named with a level number, which initZijiLock finds with FindChild.
    /// </summary>
    public GameObject[] m_Copy;
    public GameObject m_BuyBtn;
    public GameObject m_UpBtn;
    public GameObject m_PlayFlyBtn;
    public GameObject m_UnLockFXPrefab;
    string m_CurPlaneId; //要购买的飞机ID
    public GameObject m_MsgDialog;
    public GameObject m_MsgDiaogOKBtn;

    public UIProgressBar m_UnLockCopyProgress;
    public GameObject m_UnLockCopyFXPrefab;

    /// <summary>
    /// PlayerPrefs key of a comma-separated list of levels whose unlock effect has already played.
    /// Normal levels are stored as their offset (1003 becomes 2) and king levels as the full ID
    /// (3003 stays 3003).
    /// </summary>
    const string IsUseUnLockFXKey = "IsUseUnLockFX";
    /// <summary>
    /// In-memory copy of that list. initZijiLock fills it from PlayerPrefs and SetIsUseUnLockFX
    /// adds to it, and neither adds an entry twice.
    /// </summary>
    List<string> IsUseUnLockFXList = new List<string>();
    public GameObject m_MeiQian;
    public GameObject btn_MeiQian;

    public Transform m_SelectBattlePanel;
    /// <summary>
    /// Progress bar value. initZijiLock overwrites it from the list length on every rebuild, and
    /// UpdateUnLockCopy adds 0.09 for each new level from index 3 on.
    /// </summary>
    public const string UnLockCopyProgressKey = "UnLockCopyProgress";

    private Button_Function m_ButtonFunction;


    public GameObject btn_BattleSelectN;
    public GameObject btn_BattleSelectJ;

    public UISprite BBSN;
    public UISprite BBSJ;

    /// <summary>
    /// Confirm dialog for buying king mode. Like the other panels here, it is shown by moving it to
    /// the origin and hidden by moving it far off screen, not by deactivating it.
    /// </summary>
    public GameObject canYouWantKing;
    public GameObject PanelSeceltBattle;
    public GameObject btn_YouKingYes;
    public GameObject btn_YouKingNo;

    public GameObject m_Max;

    StarRatingSync m_StarRating;
    SelectBattle m_SelectBattle;

    /// <summary>
    /// Buys king mode access. With more than 60 diamonds (exactly 60 is not enough) it takes 60,
    /// stores youCanInKingBattle = 1 and calls TurnButtonBattle, whose flag check now passes.
    /// Otherwise it swaps the dialog for the m_MeiQian panel.
    /// </summary>
    void YouKingYes(GameObject button)
    {
        if (PlayerPrefs.GetInt("Diamonds") > 60)
        {
            Global.UpdateDiamondsCount(-60);
            canYouWantKing.transform.localPosition = new Vector3(3333, 3333, 0);
            PanelSeceltBattle.transform.localPosition = new Vector3(0, 0, 0);
            PlayerPrefs.SetInt("youCanInKingBattle", 1);
            TurnButtonBattle(btn_BattleSelectJ);
        }
        else
        {
            canYouWantKing.transform.localPosition = new Vector3(3333, 3333, 0);
            m_MeiQian.transform.localPosition = new Vector3(0, 0, 0);
            Debug.Log("你钱不够");
        }
    }
    
    /// <summary>
    /// Closes the m_MeiQian panel and the confirm dialog and brings the level selection back. The
    /// mode stays unchanged.
    /// </summary>
    void YesMeiQian(GameObject go)
    {
        m_MeiQian.transform.localPosition = new Vector3(4560, 0, 0);
        canYouWantKing.transform.localPosition = new Vector3(3333, 3333, 0);
        PanelSeceltBattle.transform.localPosition = new Vector3(0, 0, 0);
    }
    void YouKingNo(GameObject button)
    {
        canYouWantKing.transform.localPosition =new Vector3(3333, 3333, 0);
        PanelSeceltBattle.transform.localPosition = new Vector3(0, 0, 0);
    }
    /// <summary>
    /// Tells the two mode buttons apart by GameObject name. Button_King enters king mode only when
    /// youCanInKingBattle is 1; otherwise it opens the purchase dialog and leaves the mode as it
    /// was. Button_Normal always enters normal mode. The mode flag is set before initZijiLock runs,
    /// because the rebuild and GetUnLockCopy read it.
    /// </summary>
    void TurnButtonBattle(GameObject button)
    {
        if (button.name.Equals("Button_King"))
        {
            if (PlayerPrefs.GetInt("youCanInKingBattle") == 1)
            {
                BBSN.spriteName = "Btn_N_Normal";
                BBSJ.spriteName = "Btn_J_Down";
                BaseState.CurrentStateBattle = true;
                m_SelectBattle.bianJorP(1);
            }
            else
            {
                canYouWantKing.transform.localPosition = new Vector3(0, 0, 0);
                PanelSeceltBattle.transform.localPosition = new Vector3(3333, 0, 0);
            }
        }
        else if (button.name.Equals("Button_Normal"))
        {
            BaseState.CurrentStateBattle = false;
            m_SelectBattle.bianJorP(0);
            BBSN.spriteName = "Btn_N_Down";
            BBSJ.spriteName = "Btn_J_Normal";
        }
        m_StarRating.MakeReadStart();
        initZijiLock();

    }

    /// <summary>
    /// The managers are looked up by GameObject name before the first TurnButtonBattle call, which
    /// uses both of them. The saved BaseState.CurrentStateBattle picks which button click to
    /// replay, so the screen opens in the last mode used.
    /// </summary>
    void Awake()
    {
        UIEventListener.Get(btn_BattleSelectN).onClick = UIEventListener.Get(btn_BattleSelectJ).onClick = TurnButtonBattle;
        UIEventListener.Get(btn_YouKingYes).onClick = YouKingYes;
        UIEventListener.Get(btn_YouKingNo).onClick = YouKingNo;

        
        m_SelectBattle = GameObject.Find("NO_Panel_SeceltBattle").GetComponent<SelectBattle>();
        m_StarRating = GameObject.Find("Mgr").GetComponent<StarRatingSync>();
        
        if (BaseState.CurrentStateBattle)
        {
            TurnButtonBattle(btn_BattleSelectJ);
        }
        else 
        {
            TurnButtonBattle(btn_BattleSelectN);
        }

    }
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_BuyBtn).onClick += BuyOnClick;
        UIEventListener.Get(m_MsgDiaogOKBtn).onClick += OKBtnOnClick;
        UIEventListener.Get(btn_MeiQian).onClick = YesMeiQian;
    }
    AudioBase audioBase;
    /// <summary>
    /// Rebuilds the level buttons for the current mode. It merges the stored shown-effect list into
    /// IsUseUnLockFXList, then walks m_Copy by index. Index i counts as unlocked when the unlocked
    /// list has an i-th entry, and that entry's ID, not i, picks the button to enable and whiten.
    /// Indices past the end of the list get their lock shown and their button disabled and greyed.
    /// It also sets audioBase and m_ButtonFunction, and BuyOnClick relies on both.
    /// </summary>
    public void initZijiLock() {
        TestShi.transform.localPosition = new Vector3(2222,2222,0);
        audioBase = GameObject.FindWithTag("audio").GetComponent<AudioBase>();
        m_ButtonFunction = GameObject.Find("Panel_Main").GetComponent<Button_Function>();
        string usedUnLockFX = GetIsUseUnLockFX();
        if (!string.IsNullOrEmpty(usedUnLockFX))
        {
            string[] usedUnLockFXIds = usedUnLockFX.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < usedUnLockFXIds.Length; i++)
            {
                if (!IsUseUnLockFXList.Contains(usedUnLockFXIds[i]))
                {
                    IsUseUnLockFXList.Add(usedUnLockFXIds[i]);
                }
            }
        }

        string unLockCopys = GetUnLockCopy();
        int copyIDTemp = 0;

        string[] unLockCopyIds = unLockCopys.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        // Example: 4 stored IDs give (4 - 1) * 0.09 = 0.27, so a single unlocked level gives 0.
        PlayerPrefs.SetFloat(UnLockCopyProgressKey, (unLockCopyIds.Length - 1) * 0.09f);

        m_UnLockCopyProgress.value = PlayerPrefs.GetFloat(UnLockCopyProgressKey);
        for (int i = 0; i < m_Copy.Length; i++)
        {
            if (i < unLockCopyIds.Length && !string.IsNullOrEmpty(unLockCopyIds[i]) )
            {
                Debug.Log(" 进行循环" + "  " + unLockCopyIds.Length + "  " + "编号：　" + unLockCopyIds[i]);
                 // int.Parse throws FormatException on a non-numeric entry, which stops the
                 // rebuild partway through.
                 copyIDTemp = int.Parse(unLockCopyIds[i]);
                 Debug.Log("  copyIDTemp: " + copyIDTemp + "  copyID: " + unLockCopys);

                 // IDs above 3000 are king levels and the rest are normal. Both become a
                 // zero-based offset n, so 1003 and 3003 each give n = 2.
                 if (copyIDTemp > 3000)
                 {
                     copyIDTemp -= 3001;
                 }
                 else
                 {
                     copyIDTemp -= 1001;
                 }
                // Normal mode uses lock m_Copy[n-1] and the button named n, so 1003 maps to
                // m_Copy[1] and button "2". A lock whose effect was already recorded is hidden,
                // and for n = 2 the first lock is hidden too.
                if (!BaseState.CurrentStateBattle)
                {
                    Debug.Log(" copyIDTemp: " + copyIDTemp + "  I : " + i);
                    if (IsUseUnLockFXList.Contains(copyIDTemp.ToString()))
                    {
                        Debug.Log("值：。。。。。。。。" + (copyIDTemp - 1));
                        m_Copy[copyIDTemp - 1].SetActive(false);
                        if (copyIDTemp == 2)
                            m_Copy[0].SetActive(false);

                    }
                    else if (IsUseUnLockFXList.Contains((copyIDTemp - 1).ToString()))
                    {
                    }
                    else
                    {
                        Debug.Log("AAAAAAAAAAAAa已经被解锁过了" + IsUseUnLockFXList.Contains(copyIDTemp.ToString()));
                    }
                    m_Copy[copyIDTemp - 1].transform.parent.FindChild(copyIDTemp.ToString()).collider.enabled = true;

                    Transform btn = m_Copy[copyIDTemp - 1].transform.parent.FindChild(copyIDTemp.ToString());
                    // Whitening goes through TweenColor.value when the button's tween target has a
                    // TweenColor, and through its UISprite colour otherwise. The disabled case
                    // further down follows the same rule with grey.
                    GameObject go = btn.GetComponent<UIButton>().tweenTarget;
                    if (go.GetComponent<TweenColor>())
                    {
                        go.GetComponent<TweenColor>().value = Color.white;
                    }
                    else
                    {
                        go.GetComponent<UISprite>().color = Color.white;
                    }
                    
                    btn.FindChild("Sprite_CanZhan").GetComponent<UISprite>().color = Color.white;

                }
                else
                {
                    Debug.Log("考皮第二个我copyIDTemp : " + copyIDTemp);
                    if (copyIDTemp > 0)
                    {
                        Transform btn = m_Copy[copyIDTemp].transform.parent.FindChild((copyIDTemp + 1).ToString());
                        btn.collider.enabled = true;
                         GameObject go = btn.GetComponent<UIButton>().tweenTarget;
                        if (go.GetComponent<TweenColor>())
                        {
                            go.GetComponent<TweenColor>().value = Color.white;
                        }
                        else
                        {
                            go.GetComponent<UISprite>().color = Color.white;
                        }
                        if (IsUseUnLockFXList.Contains((copyIDTemp + 3001).ToString()))
                        {
                            Debug.Log("值：。。。。。。。。" + (copyIDTemp - 1));
                            m_Copy[copyIDTemp - 1].SetActive(false);
                            if (copyIDTemp == 2)
                                m_Copy[0].SetActive(false);
                        }
                        btn.FindChild("Background").GetComponent<UISprite>().color = Color.white;
                        btn.FindChild("Sprite_CanZhan").GetComponent<UISprite>().color = Color.white;
                        
                        // Offset 1 (ID 3002) also enables and whitens the first button (m_Copy[0],
                        // child "1"), because offset 0 never reaches the block above.
                        if (copyIDTemp == 1)
                        {
                            copyIDTemp = 0;
                            btn =  m_Copy[copyIDTemp].transform.parent.FindChild((copyIDTemp + 1).ToString());
                            btn.collider.enabled = true;
                            go = btn.GetComponent<UIButton>().tweenTarget;
                            if (go.GetComponent<TweenColor>())
                            {
                                go.GetComponent<TweenColor>().value = Color.white;
                            }
                            else
                            {
                                go.GetComponent<UISprite>().color = Color.white;
                            }
                            btn.FindChild("Background").GetComponent<UISprite>().color = Color.white;
                            btn.FindChild("Sprite_CanZhan").GetComponent<UISprite>().color = Color.white;

                        }

                    }
                }
                
            }//if循环
            else 
            {
                 copyIDTemp = i;
                 m_Copy[copyIDTemp].SetActive(true);
                if (!BaseState.CurrentStateBattle)
                {
                    if (copyIDTemp >= 0)
                    {
                        
                        Transform btn = m_Copy[copyIDTemp].transform.parent.FindChild((copyIDTemp + 1).ToString());
                        btn.collider.enabled = false;
                        GameObject go = btn.GetComponent<UIButton>().tweenTarget;
                        if (go.GetComponent<TweenColor>())
                        {
                            go.GetComponent<TweenColor>().value = Color.gray;
                        }
                        else
                        {
                            go.GetComponent<UISprite>().color = Color.gray;
                        }
                        btn.FindChild("Sprite_CanZhan").GetComponent<UISprite>().color = Color.gray;
                            
                        
                    }
                }
                else
                {
                   
                    if (copyIDTemp >= 0)
                    {
                        
                        Transform btn = m_Copy[copyIDTemp].transform.parent.FindChild((copyIDTemp + 1).ToString());
                        btn.collider.enabled = false;
                        GameObject go = btn.GetComponent<UIButton>().tweenTarget;
                        btn.FindChild("Sprite_CanZhan").GetComponent<UISprite>().color = Color.gray;
                        if (go.GetComponent<TweenColor>())
                        {
                            go.GetComponent<TweenColor>().value = Color.gray;
                        }
                        else
                        {
                            go.GetComponent<UISprite>().color = Color.gray;
                        }
                        
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sets isBo so UnLockFX may play effects, then starts it 0.5 s later. Invoke calls the method
    /// by its string name, so renaming UnLockFX would stop this call without a compile error.
    /// </summary>
    public void SelectBattleOnClick()
    {
        Debug.Log("触发了点击事件吗");
        isBo = true;
        Invoke("UnLockFX", 0.5f);
    }

    /// <summary>
    /// The id goes into the list only once, but ",id" is appended to the stored string on every
    /// call. For an empty store this gives ",2", which initZijiLock reads back as [2] because it
    /// drops empty entries and duplicates when loading.
    /// </summary>
    void SetIsUseUnLockFX(string id)
    {
        if (!IsUseUnLockFXList.Contains(id))
        {
            IsUseUnLockFXList.Add(id);
            Debug.Log(" IFIDIDIDID: " + id);
        }
        PlayerPrefs.SetString(IsUseUnLockFXKey, GetIsUseUnLockFX() + "," + id);
        Debug.Log("GetIsUseUnLockFXIDS............." + GetIsUseUnLockFX());
    }

    string GetIsUseUnLockFX()
    {
        return PlayerPrefs.GetString(IsUseUnLockFXKey);
    }
    /// <summary>
    /// Set by SelectBattleOnClick and checked by UnLockFX before it plays an effect.
    /// </summary>
    bool isBo;
    /// <summary>
    /// For each ID in the current mode's unlocked list: if its effect is already recorded, the lock
    /// is hidden at once. Otherwise, when isBo is set, the ID is recorded and an effect is spawned
    /// at the lock's local position under the same parent, then destroyed after 0.7 s. King IDs are
    /// recorded in full and normal IDs as their offset, which matches the lookups in initZijiLock.
    /// </summary>
    void UnLockFX()
    {
        string unLockCopys = GetUnLockCopy();
        int copyIDTemp = 0;
        if (!string.IsNullOrEmpty(unLockCopys))
        {
            string[] unLockCopyIds = unLockCopys.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            Debug.Log(" copyID; copyID: copyID: " + unLockCopys);
            for (int i = 0; i < unLockCopyIds.Length; i++)
            {
                // int.Parse throws on a non-numeric entry, which ends the loop early.
                copyIDTemp = int.Parse(unLockCopyIds[i]);
                if (copyIDTemp > 3000)
                {
                    copyIDTemp -= 3001;
                    if (IsUseUnLockFXList.Contains((copyIDTemp + 3001).ToString()))
                    {
                        Debug.Log("值：。。。。。。。。" + (copyIDTemp - 1));
                        // Here king offsets use lock m_Copy[n-1], so 3003 gives n = 2 and lock
                        // m_Copy[1].
                        m_Copy[copyIDTemp - 1].SetActive(false);
                        if (copyIDTemp == 2)
                            m_Copy[0].SetActive(false);
                    }
                    else
                    {
                        if (isBo)
                        {
                            Debug.Log("播放特效");
                            SetIsUseUnLockFX((copyIDTemp+3001).ToString());
                            GameObject fx = Instantiate(m_UnLockCopyFXPrefab) as GameObject;
                            fx.transform.parent = m_Copy[copyIDTemp - 1].transform.parent;
                            fx.transform.localPosition = m_Copy[copyIDTemp - 1].transform.localPosition;
                            m_TempFX = fx;
                            Destroy(fx, 0.7f);
                        }

                    }
                    // Every unlocked level reschedules HideLock and overwrites m_LockToHide. Only the
                    // last level in the list gets its lock hidden by that call; each effect goes
                    // by itself after 0.7 s.
                    Invoke("HideLock", 0.7f);
                    m_LockToHide = m_Copy[copyIDTemp - 1];
                }
                else
                {
                    // Normal IDs use the same lock index: 1003 gives offset 2 and lock m_Copy[1].
                    copyIDTemp -=  1001;
                    Debug.Log("值：copyIDTemp。: " + (copyIDTemp-1));

                    if (IsUseUnLockFXList.Contains(copyIDTemp.ToString()))
                    {
                        Debug.Log("值：。。。。。。。。" + (copyIDTemp - 1));
                        m_Copy[copyIDTemp - 1].SetActive(false);
                        if (copyIDTemp == 2)
                            m_Copy[0].SetActive(false);
                    }
                    else
                    {
                        if (isBo)
                        {
                            Debug.Log("播放特效");
                            SetIsUseUnLockFX((copyIDTemp).ToString());
                            GameObject fx = Instantiate(m_UnLockCopyFXPrefab) as GameObject;
                            fx.transform.parent = m_Copy[copyIDTemp - 1].transform.parent;
                            fx.transform.localPosition = m_Copy[copyIDTemp - 1].transform.localPosition;
                            
                            m_TempFX = fx;
                            Destroy(fx, 0.7f);
                        }
                    }
                    Invoke("HideLock", 0.7f);
                    m_LockToHide = m_Copy[copyIDTemp - 1];
                }
            }
        }
    }
    /// <summary>
    /// Target of the pending HideLock call. UnLockFX sets it straight after scheduling the call,
    /// well before the 0.7 s delay ends.
    /// </summary>
    GameObject m_LockToHide;
    /// <summary>
    /// Holds only the latest spawned effect. Earlier effects are removed by their own timed
    /// Destroy.
    /// </summary>
    GameObject m_TempFX;
    /// <summary>
    /// Hides the last recorded lock and destroys the latest effect. Both fields must already be set
    /// by UnLockFX when this runs.
    /// </summary>
    void HideLock()
    {
        Debug.Log("  解锁  把锁打开");
        m_LockToHide.SetActive(false);
        Destroy(m_TempFX);
    }

    void OKBtnOnClick(GameObject go)
    {
        m_MsgDialog.SetActive(false);
    }

    /// <summary>
    /// Plane 10001 needs no purchase: the buy button is hidden and upgrade and fly are shown. For
    /// any other plane the id is stored as the purchase target. If the id is in a non-empty
    /// unlocked-plane list, the buy button is shown and the method returns before the bought check.
    /// An empty list hides upgrade and fly and shows buy. In every case that reaches the end, a
    /// plane found in BuyOKPlane has its buy button hidden.
    /// </summary>
    public void ShowBuyBtnByID(string id)
    {
        if (id == "10001")
        {
            m_BuyBtn.SetActive(false);
            m_UpBtn.SetActive(true);
            m_PlayFlyBtn.SetActive(true);
        }
        else
        {
            m_CurPlaneId = id;
            string unLockPlane = GetUnLockPlane();
            if (!string.IsNullOrEmpty(unLockPlane))
            {
                GameObject[] planes = FindObjectOfType<Button_Function>().Planes;
                string[] unLockPlanes_Temp = unLockPlane.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < unLockPlanes_Temp.Length; i++)
                {
                    if (unLockPlanes_Temp[i] == id)
                    {
                        m_BuyBtn.SetActive(true);
                        return;
                    }
                }
            }
            else
            {
                m_PlayFlyBtn.SetActive(false);
                m_UpBtn.SetActive(false);
                m_BuyBtn.SetActive(true);
            }
            string buyOKPlane = GetBuyOKPlane();
            string[] buyOKPlanes = buyOKPlane.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < buyOKPlanes.Length; i++)
            {
                if (id == buyOKPlanes[i])
                {
                    Debug.Log("飞机已购买则不显示购买按钮");
                    m_BuyBtn.SetActive(false);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Buys m_CurPlaneId. The id must be set, normally by ShowBuyBtnByID, and must appear in the
    /// unlocked-plane list; otherwise the purchase-rights dialog opens. When funds are short it
    /// shows the underfunded dialog and spends nothing. Otherwise it deducts the price, plays the
    /// sound and effect, hides the lock, records the plane in BuyOKPlane and swaps the buy button
    /// for upgrade and fly.
    /// </summary>
    public void BuyOnClick(GameObject go)
    {

        Debug.Log("购买飞机事件");

        if (string.IsNullOrEmpty(m_CurPlaneId))
        {
            Debug.LogError("飞机ID为空");
            return;
        }

        string unLockPlane_Temp = GetUnLockPlane();
        Debug.Log("  planeID: " + unLockPlane_Temp);

        if (!string.IsNullOrEmpty(unLockPlane_Temp))
        {
            string[] unLockPlanes = unLockPlane_Temp.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            Debug.Log(" m_CurPlaneId: " + m_CurPlaneId);

            if (unLockPlanes.Contains(m_CurPlaneId))
            {

            }
            else
            {
                ShowMsg(DialogType.PurchaseRights);
                return;
            }
        }
        else
        {
            ShowMsg(DialogType.PurchaseRights);
            return;
        }


        // PurchasePrice is {currency type, amount}: type 1 is gold and any other type is diamonds.
        // For example {1, 500} charges 500 gold.
        int[] array_Price = BaseState.dicPlanes[m_CurPlaneId].PurchasePrice;

        int type = array_Price[0];
        int count = array_Price[1];

        if (type == 1)
        {
            Debug.Log("  GGGGGG: " + Global.GetGlodCount() + "  Count : " + count);
            if (Global.GetGlodCount() < count)
            {
                ShowMsg(DialogType.Underfunded);
                Debug.Log("资金不足");
                return;
            }
            Global.UpdateGoldCount(-count);
        }
        else
        {
            Debug.Log("  GGGGGG2: " + Global.GetGlodCount() + "  Count : " + count);
            if (Global.GetDiamondsCount() < count)
            {
                ShowMsg(DialogType.Underfunded);
                Debug.Log("资金不足");
                return;
            }
            Global.UpdateDiamondsCount(-count);
        }

        Debug.Log("ad sd : " + m_ButtonFunction.Planes[m_ButtonFunction.curXB].name);
        // Tests the plane at Button_Function's index curXB. When it is named 10003, TestShi is
        // brought on screen and xiayige moves it away after 5 s.
        if (m_ButtonFunction.Planes[m_ButtonFunction.curXB].name.Equals("10003"))
        {
            Debug.Log("买");
            TestShi.transform.localPosition = new Vector3(0, 0, 0);
            Invoke("xiayige", 5);
            
        }
        else
        {
            Debug.Log("bu买");
        }


         

        audioBase.PlayAMBuy();
        Instantiate(m_UnLockFXPrefab);
        // The lock sprite is hidden right away and hidden again by HiddenLockIcon after 1.45 s.
        Invoke("HiddenLockIcon", 1.45f);
        m_PlaneLockSprite.SetActive(false);
        // The id is appended with a leading comma. An empty store becomes ",id", which splitting
        // with RemoveEmptyEntries reads back as [id].
        PlayerPrefs.SetString("BuyOKPlane", GetBuyOKPlane() + "," + m_CurPlaneId);
        Debug.Log("已购买的飞机有:" + GetBuyOKPlane());
        go.SetActive(false);
        m_UpBtn.SetActive(true);
        m_PlayFlyBtn.SetActive(true);
    }



    


    

    void xiayige()
    {
        TestShi.transform.localPosition = new Vector3(0, 2226, 0);
    }
    /// <summary>
    /// Fills and opens the shared message dialog. For PurchaseRights it finds the level whose
    /// UnLockPlane equals the current plane, where the last match wins, and puts two characters of
    /// its InstanceID from index 2 into the text, so "1003" gives "03". It also hides the shop
    /// button and moves OK. Planes above 10010 get different wording. Underfunded shows the shop
    /// button and moves OK left. Both cases refresh the price on the buy button.
    /// </summary>
    public void ShowMsg(DialogType dialogType)
    {
        if (dialogType == DialogType.PurchaseRights)
        {
            string instanceID = string.Empty;
            foreach (var kv in Global.s_Instance.m_DicInstance)
            {
                if (kv.Value.UnLockPlane.ToString() == m_CurPlaneId)
                {
                    instanceID = kv.Value.InstanceID;
                }
            }
            if (instanceID != string.Empty)
            {
                instanceID = instanceID.Substring(2, 2);
            }
            Debug.Log("  curCopyID ; " + instanceID + "  m_CurPlaneId: " + m_CurPlaneId);
            m_MsgDialog.transform.FindChild("OKButton").localPosition = new Vector3(85, -23);
            m_MsgDialog.transform.FindChild("CZButton_Shop").active = false;
            if (int.Parse(m_CurPlaneId) > 10010)
            {
                m_MsgDialog.transform.FindChild("MsgLabel").GetComponent<UILabel>().text = "您还未获得该机型的购买权限,\n通关精英关卡" + instanceID + "可以获得购买权限.";
            }
            else
            {
                m_MsgDialog.transform.FindChild("MsgLabel").GetComponent<UILabel>().text = "您还未获得该机型的购买权限,\n通关关卡" + instanceID + "可以获得购买权限.";
            }
        }
        else if (dialogType == DialogType.Underfunded)
        {
            m_MsgDialog.transform.FindChild("OKButton").localPosition = new Vector3(44, -23);
            m_MsgDialog.transform.FindChild("CZButton_Shop").active = true;
            m_MsgDialog.transform.FindChild("MsgLabel").GetComponent<UILabel>().text = "资金不足.";
        }

        m_MsgDialog.SetActive(true);
        UpdatePurchasePriceByID(m_CurPlaneId);
    }

    void HiddenLockIcon()
    {
        m_PlaneLockSprite.SetActive(false);
    }

    /// <summary>
    /// Level 5 or higher counts as maxed: m_Max is shown and upgrade is hidden. Below 5 only m_Max
    /// is hidden, and upgrade stays as the caller left it.
    /// </summary>
    void IsShowUpBtnByLevel(string id)
    {
        if (Button_Function.m_DicLocalAircrafts[id].CurLevel >= 5)
        {
            m_Max.SetActive(true);
            m_UpBtn.SetActive(false);
        }
        else
        {
            m_Max.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the lock, buy, upgrade and fly buttons for the selected plane. The loop does not stop
    /// at a match unless the plane is bought. Every later entry that differs shows lock and buy
    /// again and hides upgrade and fly, so with the list [10002, 10003], a maxed but unbought 10002
    /// first gets fly shown and then has it hidden by the 10003 entry. The bought return skips the
    /// price refresh at the end. An empty list only shows the lock.
    /// </summary>
    public void ShowLockIconByID(string id)
    {
        if (id == "10001")
        {
            IsShowUpBtnByLevel(id);
            m_PlaneLockSprite.SetActive(false);
        }
        else
        {
            string unLockPlane = GetUnLockPlane();
            if (!string.IsNullOrEmpty(unLockPlane))
            {
                string[] unLockPlanes_Temp = unLockPlane.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                
                for (int i = 0; i < unLockPlanes_Temp.Length; i++)
                {
                    if (unLockPlanes_Temp[i] == id)
                    {
                        if (IsBuyByID(id))
                        {
                            m_PlaneLockSprite.SetActive(false);
                            m_BuyBtn.SetActive(false);
                            m_UpBtn.SetActive(true);
                            m_PlayFlyBtn.SetActive(true);
                            IsShowUpBtnByLevel(id);
                            return;
                        }
                        else
                        {
                            m_PlayFlyBtn.SetActive(true);
                            if (Button_Function.m_DicLocalAircrafts[id].CurLevel >= 5)
                            {
                                m_UpBtn.SetActive(false);
                            }
                            else
                            {
                                m_UpBtn.SetActive(false);
                                m_PlayFlyBtn.SetActive(false);
                                m_PlaneLockSprite.SetActive(true);
                                m_BuyBtn.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        m_PlaneLockSprite.SetActive(true);
                        m_UpBtn.SetActive(false);
                        m_PlayFlyBtn.SetActive(false);
                        m_BuyBtn.SetActive(true);
                    }
                }
            }
            else
            {
                m_PlaneLockSprite.SetActive(true);


            }
        }
        UpdatePurchasePriceByID(id);
    }

    /// <summary>
    /// Writes the price amount into the buy button's Label and picks its icon: type 1 uses the gold
    /// sprite and any other type uses Label_Power, the same split BuyOnClick uses to charge. An
    /// empty id returns before the dictionary lookup.
    /// </summary>
    private void UpdatePurchasePriceByID(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return;
        }
        int[] array_Price = BaseState.dicPlanes[id].PurchasePrice;

        int type = array_Price[0];
        int count = array_Price[1];

        m_BuyBtn.transform.FindChild("Label").GetComponent<UILabel>().text = count.ToString();
        if (type == 1)
        {
            m_BuyBtn.transform.FindChild("BackgroundL").GetComponent<UISprite>().spriteName = "Label_Gold";
        }
        else
        {
            m_BuyBtn.transform.FindChild("BackgroundL").GetComponent<UISprite>().spriteName = "Label_Power";
        }

        IsShowUpBtnByLevel(id);
    }

    /// <summary>
    /// Compares whole comma-separated entries, so "1001" does not match a stored "10010".
    /// </summary>
    bool IsBuyByID(string id)
    {
        string buyOKPlane = GetBuyOKPlane();
        string[] buyOKPlanes = buyOKPlane.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < buyOKPlanes.Length; i++)
        {
            if (id == buyOKPlanes[i])
            {
                Debug.Log("飞机已购买则不显示购买按钮");
                return true;
            }
        }

        return false;
    }

    public static string GetBuyOKPlane()
    {
        return PlayerPrefs.GetString("BuyOKPlane");
    }

    /// <summary>
    /// The mode picks the key, UnLockCopyKing or UnLockCopy, so BaseState.CurrentStateBattle must
    /// be set before calling. A missing key yields PlayerPrefs' default empty string.
    /// </summary>
    public static string GetUnLockCopy()
    {
        if (BaseState.CurrentStateBattle)
        {
            return PlayerPrefs.GetString("UnLockCopyKing");
        }
        else
        {
            return PlayerPrefs.GetString("UnLockCopy");
        }
 
    }

    public static string GetUnLockPlane()
    {
        return PlayerPrefs.GetString("UnLockPlane");
    }

    /// <summary>
    /// Takes a zero-based level index. Index 99 becomes 2001 and nothing more happens. Any other
    /// index i becomes ID i+3001 in king mode or i+1001 in normal mode, so 2 becomes 1003. That
    /// level's UnLockPlane, if nonzero, is added to UnLockPlane. ID+1 is added to the mode's
    /// unlocked list only when BaseState.CurrentBattleSet is true.
    /// </summary>
    public static void UpdateUnLockCopy(int copyID)
    {
        Debug.Log("当前胜利的副本ID:" + copyID);
        
        if (copyID == 99)
        {
            copyID += 1902;
        }
        else
        {
            // copyIndex keeps the raw index for the progress threshold before the ID is offset.
            int copyIndex = copyID;
        if (BaseState.CurrentStateBattle)
        {
            copyID += 3001;
        }
        else
        {
            copyID += 1001;
        }
            int unLockPlane = Global.s_Instance.m_DicInstance[copyID.ToString()].UnLockPlane;
            Debug.Log(" unLockPlane: " + unLockPlane + "  copyID: " + copyID);
            if (unLockPlane != 0)
            {
                string planeID = GetUnLockPlane();
                // This is a substring test on the whole stored string, not a comparison of each
                // entry.
                if (!planeID.Contains(unLockPlane.ToString()))
                {
                    PlayerPrefs.SetString("UnLockPlane", planeID + "," + unLockPlane);
                }

                Debug.Log("解锁的飞机有:" + planeID);
            }

            //解锁下一个副本
            copyID += 1;
            string unLockCopys = GetUnLockCopy();
            // Also a substring test on the raw list. A new ID is only written when this test
            // fails.
            if (!unLockCopys.Contains(copyID.ToString()))
            {
                // Progress grows by 0.09 only for index 3 and up. initZijiLock later replaces it
                // with the value computed from the list length.
                if (copyIndex >= 3)
                {
                    Debug.Log("副本解锁进度增加..............");
                    PlayerPrefs.SetFloat(UnLockCopyProgressKey, PlayerPrefs.GetFloat(UnLockCopyProgressKey) + 0.09f);
                }
                // CurrentBattleSet is cleared once used, so later calls add nothing until it is
                // set again.
                if (BaseState.CurrentBattleSet)
                {
                    BaseState.CurrentBattleSet = false;
                    Debug.Log("副本解锁进度增加..............");
                    if (BaseState.CurrentStateBattle)
                    {
                        PlayerPrefs.SetString("UnLockCopyKing", unLockCopys + "," + copyID);
                    }
                    else
                    {
                        PlayerPrefs.SetString("UnLockCopy", unLockCopys + "," + copyID);
                    }
                    
                }
            }

            Debug.Log("解锁的副本有:" + unLockCopys);
        }
    }
}
