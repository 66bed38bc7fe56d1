/*
 * Runs the hangar and menu screens: it shows one plane prefab at a time, steps through them left
 * and right, draws four stat bars, upgrades the shown plane for gold or diamonds and starts a
 * stage by filling BaseState and loading the "Loading" scene. Panels are shown and hidden by
 * moving them between the origin and far-off x positions, not by toggling them. Start must run
 * first, because it builds the lookup tables, loads or seeds each plane's stats in PlayerPrefs
 * under "Plane_<id>_" keys and sets the bar maxima. Start, UpgradeOnClick and selectBattle all
 * share those keys and the static m_DicLocalAircrafts.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Linq;

public class Button_Function : MonoBehaviour
{
    #region   第一界面    
    /// <summary>
    /// 飞机ID存储
    /// </summary>
    public const string PlaneIDsKey = "PlaneIDs";
    public GameObject btnStart, btnBuy, unLock/*锁定飞机*/, btnUp, btnL, btnR, btnExit;
    public GameObject btnYes, btnNo;
    /// <summary>
    /// childP is the parent of the plane on show; childOldP receives a plane when the player steps
    /// away from it.
    /// </summary>
    public GameObject childP;
    public GameObject childOldP;

    /// <summary>
    /// Each prefab's name is its plane ID, the key used in BaseState.dicPlanes, m_DicLocalAircrafts
    /// and the PlayerPrefs keys; init skips null entries.
    /// </summary>
    public GameObject[] Planes;//飞机预设件数组
    /// <summary>
    /// Each bar's value is the current stat divided by the matching maximum that Start computes.
    /// </summary>
    public UIProgressBar JQ;//机枪进度
    public UIProgressBar DD;//导弹进度
    public UIProgressBar MZ;//瞄准进度    
    public UIProgressBar NJ;//耐久进度
    private AudioBase audioBase;
    
    public UI_ViewDur JQQ;//机枪（获得）文字信息描述
    public UI_ViewDur DDD;//导弹
    public UI_ViewDur MZZ;//瞄准
    public UI_ViewDur NJJ;//耐久

    public UILabel PlaneName;
    /// <summary>
    /// Index into Planes of the plane on show; VisitL and VisitR keep it within 0..maxPlaneNum.
    /// </summary>
    public int curXB = 0;

    private int maxPlaneNum;

    #endregion

    #region 第二界面
    /// <summary>
    /// 这些按钮都是在第二个界面
    /// </summary>
    public GameObject btnGold, btnPower, btnCZ;//上右下
    public GameObject btnShop, btnKJJJ, btnTask, btnRank;//左边
    public GameObject btnSelectStart, btnKing;//选择模式
    public GameObject btnSeting, btnAchieve;//设置\成就
    public GameObject btnSelectBattleK;//选关界面的黄金头盔
    /// <summary>
    /// selectBattle parses each button's name as its integer stage number.
    /// </summary>
    public GameObject[] btnSelectBattles;//选择模式中28张关卡按钮图
    /// <summary>
    /// All of these except btnBackG go to ShowPanelPos, which treats a button as a back button when
    /// its name from the eighth character on is "Back".
    /// </summary>
    public GameObject btnBack, btnBackS, btnBackA, btnBackR, btnBackT, btnBackSH, btnBackB, btnBackSM, btnBackG;//面板界面返回键
    public GameObject Null_Back;//背景


    //各个面板
    public GameObject Panel_CAFI, Panel_Shop, Panel_Task, Panel_Rank, Panel_SelectMode, Panel_SelectBattle, Panel_Seting, Panel_Achieve, Panel_GoldenHelmet, Panel_King_Tishi;
    public GameObject J7GHuiQu;
    public GameObject ExitPanel;

    /// <summary>
    /// Maps a panel key to its panel; ShowPanelPos finds the key inside the clicked button's name.
    /// </summary>
    public Dictionary<string, GameObject> m_dictionary;//面板名字索引列表


    #endregion

    #region 战机数据
    /// <summary>
    /// Maps a plane name to its index in Planes so Start can restore curXB from the saved plane ID.
    /// </summary>
    public Dictionary<string, int> m_CurUsePlaneDic = new Dictionary<string, int>();
    /// <summary>
    /// Static, so it keeps its entries across instances of this component within a run; it is keyed
    /// by plane ID.
    /// </summary>
    public static Dictionary<string, LocalAircraft> m_DicLocalAircrafts = new Dictionary<string, LocalAircraft>();
    #endregion

    /// <summary>
    /// Called once from Start before the saved plane is looked up. Dictionary.Add throws on a
    /// repeated key, so panel keys and plane names must be unique. Every plane is hidden first so
    /// that Start can show exactly one.
    /// </summary>
    private void init()
    {
        //建立索引对( 名称 - 预设件 )
        m_dictionary = new Dictionary<string, GameObject>();
        m_dictionary.Add("CAFI", Panel_CAFI);
        m_dictionary.Add("Shop", Panel_Shop);
        m_dictionary.Add("Task", Panel_Task);
        m_dictionary.Add("Rank", Panel_Rank);
        m_dictionary.Add("SelectMode", Panel_SelectMode);
        m_dictionary.Add("Seting", Panel_Seting);
        m_dictionary.Add("Achieve", Panel_Achieve);

        for (int i = 0; i < Planes.Length; i++)
        {
            if (Planes[i])
                Planes[i].SetActive(false);
        }


        //建立索引对( 飞机ID - 在数组中的索引 )
        for ( int i = 0 ; i < Planes.Length ; i++ )
        {
            if( Planes[i] != null )
            {
                m_CurUsePlaneDic.Add( Planes[i].name , i );               
            }
        }

    }

    void Start()
    {
        
        // FindWithTag returns null when no object has the "audio" tag, and GetComponent on that
        // null throws.
        audioBase = GameObject.FindWithTag("audio").GetComponent<AudioBase>();
        PlayerPrefs.SetString("status", "1234,5678,9");

        init();

        // Restores the last plane used; a saved ID that is not a prefab name makes the indexer
        // throw KeyNotFoundException.
        if (Global.s_Instance.GetCurUsePlaneID() != string.Empty)
        {
            curXB = m_CurUsePlaneDic[Global.s_Instance.GetCurUsePlaneID()];
        }

        //第一界面
        UIEventListener.Get(btnExit).onClick = GameExit;
        // Both buttons share IsExit, which tells them apart by the name "No Button".
        UIEventListener.Get(btnYes).onClick = UIEventListener.Get(btnNo).onClick = IsExit;
        // selectMode passes on the button's name, and selectModeNane picks the panel by "ButtonB"
        // or "ButtonK".
        UIEventListener.Get(btnKing).onClick = UIEventListener.Get(btnSelectStart).onClick = selectMode;
        UIEventListener.Get(J7GHuiQu).onClick = J7gyxhuiq;
        for (int i = 0; i < btnSelectBattles.Length; i++)
        UIEventListener.Get(btnSelectBattles[i]).onClick = selectBattle;//初始化选择模式28张图所代表的关卡按钮
        UIEventListener.Get(btnSelectBattleK).onClick = selectBattle;//黄金头盔
        UIEventListener.Get(btnUp).onClick = UpgradeOnClick;//事件回调方法                      
        UIEventListener.Get(btnL).onClick = VisitL;
        UIEventListener.Get(btnR).onClick = VisitR;
        UIEventListener.Get(unLock).onClick = UnLock;

        //第二界面
        UIEventListener.Get(btnBackS).onClick = UIEventListener.Get(btnBackA).onClick = UIEventListener.Get(btnBackR).onClick = UIEventListener.Get(btnBackT).onClick = UIEventListener.Get(btnBackSH).onClick = UIEventListener.Get(btnBackB).onClick = UIEventListener.Get(btnBackSM).onClick = UIEventListener.Get(btnBack).onClick = ShowPanelPos;//所有关闭按钮初始化                
        // Closing the golden helmet panel brings back the mode panel rather than the first screen.
        UIEventListener.Get(btnBackG).onClick = ShowPanelPos2;//（黄金头盔）关闭按钮，扩张另一个Panel—PanelGoldenHelmet
        
        // All opening buttons share ShowPanelPos, which picks the panel from the button's name.
        UIEventListener.Get(btnStart).onClick = ShowPanelPos;
        UIEventListener.Get(btnKJJJ).onClick = ShowPanelPos;
        UIEventListener.Get(btnShop).onClick = ShowPanelPos;          
        UIEventListener.Get(btnGold).onClick = ShowPanelPos;
        UIEventListener.Get(btnPower).onClick = ShowPanelPos;
        UIEventListener.Get(btnCZ).onClick = ShowPanelPos;
        UIEventListener.Get(btnRank).onClick = ShowPanelPos;
        UIEventListener.Get(btnTask).onClick = ShowPanelPos;          
        UIEventListener.Get(btnSeting).onClick = ShowPanelPos;//显示设置面板
        UIEventListener.Get(btnAchieve).onClick = ShowPanelPos;//显示成就面板

        // Last valid index; VisitR stops here and viewLR hides the right button here.
        maxPlaneNum = Planes.Length - 1;     
        // Puts the restored plane under childP at the local origin, the same steps VisitL and
        // VisitR use.
        Planes[curXB].transform.parent = childP.transform;
        Planes[curXB].transform.localPosition = new Vector3(0, 0, 0);
        Planes[curXB].SetActive(true);

        #region 存储飞机资料
        //如果没有存储数据则存储数据
        if (Global.s_Instance.GetCurUsePlaneID() == string.Empty)
        {
            // First run: nothing was saved, so curXB stayed 0 and the first prefab's name becomes
            // the current plane.
            Global.s_Instance.SetCurUsePlaneID(Planes[curXB].name);
        }

        int count = 0;
        string planeId = string.Empty;
        string planeIdList = PlayerPrefs.GetString(PlaneIDsKey);
        StringBuilder sb = new StringBuilder();
        // The entry at enumeration position 11 serves as the reference for every bar's maximum;
        // dicPlanes needs at least 12 entries, or ElementAt throws.
        _AircraftProperty LastPlan = BaseState.dicPlanes.Values.ElementAt(11);
        // Number of level steps, e.g. IniLevel 1 and MaxLevel 5 give 4.
        m_GrowUpCount = LastPlan.MaxLevel - LastPlan.IniLevel;


        //先设置为最后一五级的最大值
        //默认数据最后一架为 第五级                   
        m_MissileMaxValue = m_GrowUpCount * LastPlan.DDGrowingDamage + LastPlan.DDBaseDamage;
        // Max = steps × growth + base; e.g. 4 steps, GunGrowingDamage 10 and GunBaseDamage 50 give
        // 90, so a gun value of 72 fills the bar to 0.8.
        m_MachineGunMaxValue = m_GrowUpCount * LastPlan.GunGrowingDamage  + LastPlan.GunBaseDamage;
        m_DurableMaxValue = m_GrowUpCount * LastPlan.GrowingDurable + LastPlan.BaseDurable;
        m_AimMaxValue = m_GrowUpCount * LastPlan.GrowingTargeting + LastPlan.BaseTargeting;

        float durable = 0;
        float jiqiang = 0;
        float daodan = 0;
        float zhuangzhun = 0;

        // A saved ID list means stats are rebuilt from PlayerPrefs; an empty one means they are
        // seeded from BaseState.dicPlanes.
        if (!string.IsNullOrEmpty(planeIdList))
        {
            
            LocalAircraft localAirCraft = null;
            // RemoveEmptyEntries drops the empty piece after the trailing comma that the seeding
            // branch writes.
            string[] ids = planeIdList.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

            for ( int i = 0; i < ids.Length; i++ )
            {
                planeId = ids[i];
                localAirCraft = new LocalAircraft();
                localAirCraft.ID = planeId;

                m_ModelName = "Plane_" + localAirCraft.ID + "_";

                // PlayerPrefs getters return 0 for a key that was never written.
                localAirCraft.CurLevel = PlayerPrefs.GetInt(m_ModelName + "CurLevel");
                localAirCraft.CurDurable = PlayerPrefs.GetFloat(m_ModelName + "CurDurable");
                localAirCraft.CurMissile = PlayerPrefs.GetFloat(m_ModelName + "CurDDDamage");
                localAirCraft.CurAim = PlayerPrefs.GetFloat(m_ModelName + "CurTargeting");
                localAirCraft.CurMachineGun = PlayerPrefs.GetFloat(m_ModelName + "CurGunDamage");
                
                // The static dictionary can already hold this ID from an earlier Start in the same
                // run, and Add would throw on it.
                if(!m_DicLocalAircrafts.ContainsKey(localAirCraft.ID))
                {
                    m_DicLocalAircrafts.Add(localAirCraft.ID, localAirCraft);                    
                }
            }


            // Reads the stats of the first loaded plane into the locals.
            m_ModelName = "Plane_" + m_DicLocalAircrafts.Keys.First() + "_";

            durable = PlayerPrefs.GetFloat(m_ModelName + "CurDurable");
            daodan = PlayerPrefs.GetFloat(m_ModelName + "CurDDDamage");
            zhuangzhun = PlayerPrefs.GetFloat(m_ModelName + "CurTargeting");
            jiqiang = PlayerPrefs.GetFloat(m_ModelName + "CurGunDamage");

        }
        else if (planeIdList == string.Empty)
        {
            LocalAircraft localAirCraft = null;
            foreach (KeyValuePair<string, _AircraftProperty> item in BaseState.dicPlanes)
            {
                localAirCraft = new LocalAircraft();
                count++;
                // count rises before the test, so the 14th entry breaks the loop and at most 13
                // planes are seeded.
                if (count >= 14)
                    break;
                // Builds the list with a comma after each ID, e.g. two planes give "10001,10002,".
                planeIdList += item.Key + ",";
                m_ModelName = "Plane_" + item.Key + "_";
                // Seeds the level from the table's CurLevel and each stat at its base value;
                // UpgradeOnClick later raises these same keys.
                PlayerPrefs.SetInt(m_ModelName + "CurLevel", item.Value.CurLevel);
                PlayerPrefs.SetFloat(m_ModelName + "CurDurable", item.Value.BaseDurable);
                PlayerPrefs.SetFloat(m_ModelName + "CurDDDamage", item.Value.DDBaseDamage);
                PlayerPrefs.SetFloat(m_ModelName + "CurTargeting", item.Value.BaseTargeting);                                                      
                PlayerPrefs.SetFloat(m_ModelName + "CurGunDamage", item.Value.GunBaseDamage);
                localAirCraft.ID = item.Key;
                localAirCraft.CurLevel = item.Value.CurLevel;
                localAirCraft.CurDurable = item.Value.BaseDurable;
                localAirCraft.CurMissile = item.Value.DDBaseDamage;
                localAirCraft.CurAim = item.Value.BaseTargeting;
                localAirCraft.CurMachineGun = item.Value.GunBaseDamage;
              
                m_DicLocalAircrafts.Add(localAirCraft.ID, localAirCraft);
               
                
            }

            sb.Append(planeIdList);

            // Saving the list makes later Starts take the load branch instead of seeding again.
            PlayerPrefs.SetString(PlaneIDsKey, sb.ToString());
            //第一个飞机数据

            m_ModelName = "Plane_" + BaseState.dicPlanes.Keys.First() + "_";

            durable = PlayerPrefs.GetFloat(m_ModelName + "CurDurable");
            daodan = PlayerPrefs.GetFloat(m_ModelName + "CurDDDamage");
            zhuangzhun = PlayerPrefs.GetFloat(m_ModelName + "CurTargeting");
            jiqiang = PlayerPrefs.GetFloat(m_ModelName + "CurGunDamage");
              
        }
        #endregion
        
        // Runs after the maxima are set, because viewLR divides by them.
        viewLR();

        //--------各种流程跳转标志点-------
        if (BaseState.overSelectBattle)
        {
            // The flag is cleared so the jump happens once; "ButtonB" opens stage selection
            // directly.
            BaseState.overSelectBattle = false;//置为未完成
            selectModeNane("ButtonB");
        }
        else if (BaseState.OncePackage)
        {
            BaseState.OncePackage = false;//置为未完成
            // Opens the package dialog through the PackageMgr on the object named "Mgr".
            GameObject.Find("Mgr").GetComponent<PackageMgr>().PackageOnClick(null);
        }
    }

    private void IsExit(GameObject go)
    {
        // Any button not named "No Button" quits; Application.Quit has no effect in the editor,
        // which is why the log line follows.
        if (go.name == "No Button")
        {
            ExitPanel.SetActive(false);
        }
        else
        {
            Application.Quit();
            Debug.Log("游戏退出");
        }
    }

    //第一界面的
    /// <summary>
    /// 退出游戏时激发
    /// </summary>
    /// <param name="go"></param>
    private void GameExit(GameObject go)
    {

        // Hands exit off to the billing plugin's own exit dialog instead of quitting here.
        CmBillingAndroid.Instance.ExitWithUI();

    }

    /// <summary>
    /// Shows the level label and the cost of the next upgrade. The level comes from
    /// m_DicLocalAircrafts when it has entries, otherwise from the first table entry. Row
    /// curLevel-1 of Upgrade holds the currency type in column 0 (1 means gold, anything else
    /// diamonds) and the amount in column 1. At level 0 only the label changes.
    /// </summary>
    private void ShowUpgradeBtnByLevel(string id)
    {
        int curLevel = 0;
        if(m_DicLocalAircrafts != null && m_DicLocalAircrafts.Count > 0)
        {
            curLevel = m_DicLocalAircrafts[id].CurLevel;
        }
        else
        {
            id = BaseState.dicPlanes.Values.ElementAt(0).PlaneID;
            curLevel = BaseState.dicPlanes.Values.ElementAt(0).CurLevel;

            Debug.Log("ID:" + id + "BaseState.dicPlanes:curLevel==" + curLevel);
        }
        m_PlaneLevel.text = "Lv." + curLevel + "/5";

        if (curLevel > 0)
        {
            int type = 0, coin = 0;
            int[,] upgrade = BaseState.dicPlanes[id].Upgrade;

            // E.g. level 2 reads upgrade[1,0] and upgrade[1,1]; a level above 5 hits default and
            // shows a cost of 0.
            switch (curLevel)
            {
                case 1:
                    type = upgrade[0, 0];
                    coin = upgrade[0, 1];
                    break;
                case 2:
                    type = upgrade[1, 0];
                    coin = upgrade[1, 1];
                    break;
                case 3:
                    type = upgrade[2, 0];
                    coin = upgrade[2, 1];
                    break;
                case 4:
                    type = upgrade[3, 0];
                    coin = upgrade[3, 1];
                    break;
                case 5:
                    //显示满级
                    if (btnUp.active)
                    {
                        btnUp.SetActive(false);
                        m_Max.SetActive(true);
                    }
                    return;
                default:
                    break;
            }

            m_NeedCount.text = coin.ToString();
            if (type == 1)
            {
                m_NeedType.spriteName = "Label_Gold";
            }
            else
            {
                m_NeedType.spriteName = "Label_Power";
            }


        }
    }

    #region 升级战机
    /// <summary>
    /// 升级战机
    /// </summary>
    /// <param name="go"></param>
    /// 

    public UILabel m_NeedCount;
    /// <summary>
    /// Shows the gold or diamond sprite beside the cost.
    /// </summary>
    public UISprite m_NeedType;
    private int m_GrowUpCount;
    private float m_MissileGrowUpValue;
    private float m_MachineGunGrowUpValue;
    private float m_AimGrowUpValue;
    private float m_DurableGrowUpValue;
    /// <summary>
    /// Bar denominators, set once in Start from the reference plane and used by viewLR and
    /// UpgradeOnClick.
    /// </summary>
    private float m_MissileMaxValue;
    private float m_MachineGunMaxValue;
    private float m_AimMaxValue;
    private float m_DurableMaxValue;
    public UILabel m_PlaneLevel;
    public GameObject m_Max;
    public GameObject m_UpFXPrefab;
    /// <summary>
    /// Snapshot of the PlayerPrefs balance taken on each upgrade click.
    /// </summary>
    public int m_CurGlod;
    public int m_CurDiamonds;

    
    /// <summary>
    /// Key prefix "Plane_&lt;id&gt;_", reassigned before each use because several methods share it.
    /// </summary>
    private string m_ModelName = string.Empty;

    /// <summary>
    /// Reads the saved level from PlayerPrefs, chooses the cost the same way ShowUpgradeBtnByLevel
    /// does, and checks the balance. It then charges, adds one growth step to each of the four
    /// stats, saves them and mirrors them into m_DicLocalAircrafts. A short balance returns before
    /// anything is charged or saved.
    /// </summary>
    private void UpgradeOnClick(GameObject go)
    {
        string planeId = Planes[curXB].name;
        m_ModelName = "Plane_" + planeId + "_";
        LogMgr.Log("m_ModelName==" + m_ModelName);
        int[,] upgrade = BaseState.dicPlanes[planeId].Upgrade;
        //当前等级
        int curLevel = PlayerPrefs.GetInt(m_ModelName + "CurLevel");
      
        m_GrowUpCount = BaseState.dicPlanes[planeId].MaxLevel - BaseState.dicPlanes[planeId].IniLevel;
        m_MissileGrowUpValue = BaseState.dicPlanes[planeId].DDGrowingDamage;
        m_AimGrowUpValue = BaseState.dicPlanes[planeId].GrowingTargeting;
        m_DurableGrowUpValue = BaseState.dicPlanes[planeId].GrowingDurable;
        m_MachineGunGrowUpValue = BaseState.dicPlanes[planeId].GunGrowingDamage;

        

        #region 消费
        //消费
        int type = 0, coin = 0;
        // Level 5 returns without a charge; any level not matched leaves type 0 and coin 0, so the
        // diamond branch runs with a cost of 0.
        switch (curLevel)
        {
            case 1:
                type = upgrade[0, 0];
                coin = upgrade[0, 1];
                break;
            case 2:
                type = upgrade[1, 0];
                coin = upgrade[1, 1];
                break;
            case 3:
                type = upgrade[2, 0];
                coin = upgrade[2, 1];
                break;

            case 4:
                type = upgrade[3, 0];
                coin = upgrade[3, 1];
                break;
            case 5:
                Debug.Log("已经满级...............");
                return;
            default:
                break;
        }

        m_CurGlod = PlayerPrefs.GetInt("Gold");
        m_CurDiamonds = PlayerPrefs.GetInt("Diamonds");
        
        LogMgr.Log("当前有金币--数量：" + m_CurGlod + "____有钻石--数量：" + m_CurDiamonds);
        LogMgr.Log("需要类型" + type + "--数量：" + coin);
        //大于等于消费才允许升级
        if (type == 1)
        {
            // Shows the Underfunded dialog only when an UnLockMgr is in the scene; the return
            // happens either way.
            if (m_CurGlod < coin)
            {
                if (FindObjectOfType<UnLockMgr>())
                {
                    FindObjectOfType<UnLockMgr>().ShowMsg(DialogType.Underfunded);
                }
                Debug.Log("资金不足");
                return;
            }
            // A negative amount deducts from the balance.
            Global.UpdateGoldCount(-coin);
        }
        else
        {
            if (m_CurDiamonds < coin)
            {
                if (FindObjectOfType<UnLockMgr>())
                {
                    FindObjectOfType<UnLockMgr>().ShowMsg(DialogType.Underfunded);
                }
                Debug.Log("资金不足");
                return;
            }
            Global.UpdateDiamondsCount(-coin);
        }

        audioBase.PlayUP();

        LogMgr.Log(string.Format("--消费了{0},数量：{1}", type, coin));
        //分别升级,记录下
        //当前耐久，机枪，导弹，瞄准
        float durable = PlayerPrefs.GetFloat(m_ModelName + "CurDurable");
        float daodan = PlayerPrefs.GetFloat(m_ModelName + "CurDDDamage");
        float zhuangzhun = PlayerPrefs.GetFloat(m_ModelName + "CurTargeting");
        float jiqiang = PlayerPrefs.GetFloat(m_ModelName + "CurGunDamage");
        #endregion
        LogMgr.Log("当前耐久：" + durable + ",当前机枪：" + jiqiang + ",当前导弹：" + daodan + ",当前瞄准：" + zhuangzhun);
        // E.g. durable 120 with GrowingDurable 20 becomes 140, and with a maximum of 200 the bar
        // shows 0.7.
        durable += BaseState.dicPlanes[planeId].GrowingDurable;
        jiqiang += BaseState.dicPlanes[planeId].GunGrowingDamage;
        daodan += BaseState.dicPlanes[planeId].DDGrowingDamage;
        zhuangzhun += BaseState.dicPlanes[planeId].GrowingTargeting;
        LogMgr.Log("升级耐久：" + durable + ",升级机枪：" + jiqiang + ",升级导弹：" + daodan + ",升级瞄准：" + zhuangzhun);
        //进度条跟随                
        NJ.value = durable / m_DurableMaxValue;
        JQ.value = jiqiang / m_MachineGunMaxValue;
        DD.value = daodan / m_MissileMaxValue;
        MZ.value = zhuangzhun / m_AimMaxValue;
        LogMgr.Log("耐久进度：" + NJ.value + ",机枪进度：" + JQ.value + ",导弹进度：" + DD.value + ",瞄准进度：" + MZ.value);
        //数据参数更新，实时存储即时用
        m_PlaneLevel.text = "Lv." + (curLevel + 1) + "/5";
        PlayerPrefs.SetInt(m_ModelName + "CurLevel", curLevel + 1);
        PlayerPrefs.SetFloat(m_ModelName + "CurDurable", durable);
        PlayerPrefs.SetFloat(m_ModelName + "CurDDDamage", daodan);
        PlayerPrefs.SetFloat(m_ModelName + "CurTargeting", zhuangzhun);
        PlayerPrefs.SetFloat(m_ModelName + "CurGunDamage", jiqiang);

        // Keeps the dictionary equal to PlayerPrefs; selectBattle reads CurLevel from here to
        // compute player health.
        m_DicLocalAircrafts[planeId].CurLevel = PlayerPrefs.GetInt(m_ModelName + "CurLevel");
        m_DicLocalAircrafts[planeId].CurDurable = durable;
        m_DicLocalAircrafts[planeId].CurMachineGun = jiqiang;
        m_DicLocalAircrafts[planeId].CurMissile = daodan;
        m_DicLocalAircrafts[planeId].CurAim = zhuangzhun;

        //发生变化可能没有达到满级
        ShowUpgradeBtnByLevel(planeId);


        // Spawns the upgrade effect with no parent.
        Instantiate(m_UpFXPrefab);

    }

    #endregion

    /// <summary>
    /// 根据战机存在的对应状态可选、等级 特效来显示界面
    /// </summary>
    private void viewLR()
    {
        //使用当前切换后战机
        Global.s_Instance.SetCurUsePlaneID(Planes[curXB].name);

        //战机循环切换
        if (curXB <= 0)
        {
            // End buttons are hidden by moving them up 1000 units, not by deactivating them; at
            // index 0 only the right button shows, at maxPlaneNum only the left one.
            btnL.transform.localPosition = new Vector3(0, 1000, 0);
            btnR.transform.localPosition = new Vector3(-25, 0, 0);
        }
        else if (curXB >= maxPlaneNum)
        {
            btnL.transform.localPosition = new Vector3(75, 0, 0);
            btnR.transform.localPosition = new Vector3(-25, 1000, 0);
        }
        else
        {
            btnL.transform.localPosition = new Vector3(75, 0, 0);
            btnR.transform.localPosition = new Vector3(-25, 0, 0);
        }

        #region 显示战机底面板
        // The bars come from the saved stats when any exist, otherwise from the table's base
        // values.
        if (curXB <= maxPlaneNum && curXB >= 0)
        {
            //存在本地保存的飞机属性
            if (m_DicLocalAircrafts.Count > 0)
            {
                // The indexer throws if this plane's name was neither loaded nor seeded.
                int curLevel = m_DicLocalAircrafts[Planes[curXB].name].CurLevel;
                float durable = 0;
                float jiqiang = 0;
                float daodan = 0;
                float zhuangzhun = 0;
                durable = m_DicLocalAircrafts[Planes[curXB].name].CurDurable;
                jiqiang = m_DicLocalAircrafts[Planes[curXB].name].CurMachineGun;
                daodan = m_DicLocalAircrafts[Planes[curXB].name].CurMissile;
                zhuangzhun = m_DicLocalAircrafts[Planes[curXB].name].CurAim;

                NJ.value = durable / m_DurableMaxValue;
                JQ.value = jiqiang / m_MachineGunMaxValue;
                DD.value = daodan / m_MissileMaxValue;
                MZ.value = zhuangzhun / m_AimMaxValue;
            }
            //不存在本地保存的飞机信息
            else
            {
                //显示进度条
                Debug.Log("当前ID"+ Planes[curXB].name + "JQ:" + BaseState.dicPlanes[Planes[curXB].name].GunBaseDamage+"MAX:"+ m_MachineGunMaxValue);
                // Base value over the reference maximum, e.g. 50 / 90 ≈ 0.56.
                JQ.value = BaseState.dicPlanes[Planes[curXB].name].GunBaseDamage / m_MachineGunMaxValue;
                DD.value = BaseState.dicPlanes[Planes[curXB].name].DDBaseDamage / m_MissileMaxValue;
                MZ.value = BaseState.dicPlanes[Planes[curXB].name].BaseTargeting / m_AimMaxValue;
                NJ.value = BaseState.dicPlanes[Planes[curXB].name].BaseDurable / m_DurableMaxValue;
            }


            //显示名字
            PlaneName.text = BaseState.dicPlanes[Planes[curXB].name].PlaneName;
            //显示等级
            ShowUpgradeBtnByLevel(Planes[curXB].name);

        }
        #endregion             

        //每次滑动时都判断是否锁定相应战机
        FindObjectOfType<UnLockMgr>().ShowBuyBtnByID(Planes[curXB].name);
        // Both UnLockMgr calls run on every step, so an UnLockMgr must be in the scene.
        FindObjectOfType<UnLockMgr>().ShowLockIconByID(Planes[curXB].name);
    }

    private void startGame(GameObject GO)
    {
        //隐藏空面板
        Transform offright = Null_Back.transform;
        Vector3 vecOfpanel = new Vector3(0, 0, 0);
        Panel_SelectMode.transform.localPosition = vecOfpanel;
        offright.localPosition = vecOfpanel;

    }

    private void selectMode(GameObject GO)
    {
        selectModeNane(GO.name);
    }

    /// <summary>
    /// Brings the background on screen and moves this screen away by 3000 units. "ButtonB" shows
    /// stage selection and "ButtonK" the golden helmet panel; any other name only does the first
    /// two moves.
    /// </summary>
    private void selectModeNane(string btnName)
    {
        Null_Back.transform.localPosition = new Vector3(0, 0, 0);
        this.transform.localPosition = new Vector3(3000, 0, 0);

        if (btnName.Equals("ButtonB"))
        {
            Panel_SelectMode.transform.localPosition = new Vector3(3330, 0, 0);
            Panel_SelectBattle.transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (btnName.Equals("ButtonK"))
        {
            Panel_SelectMode.transform.localPosition = new Vector3(3330, 0, 0);
            Panel_GoldenHelmet.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Sets the battle state in BaseState and loads the "Loading" scene. The stage number is the
    /// button's name, so int.Parse throws on a non-numeric name. MatNum changes only for stages 0,
    /// 4, 9 and 14 and otherwise keeps its earlier value.
    /// </summary>
    private void selectBattle(GameObject GO)
    {
        BaseState.curPlane = Planes[curXB].name;
        int stage = int.Parse(GO.name);
		
        Global.s_Instance.CurBattleCopyID = stage.ToString();

        if (stage == 0) BaseState.MatNum = 2;
        if (stage == 4) BaseState.MatNum = 1;
        if (stage == 9) BaseState.MatNum = 0;
        if (stage == 14) BaseState.MatNum = 3;
        BaseState.isPause = false;
        BaseState.enemyBombAttack = BaseState.dicPlanes[Planes[curXB].name].GunBaseDamage;
        // Stage 99 runs only with a plane whose ID is at least 10003 as a number; otherwise it
        // shows the tip panel and returns without loading.
        if (stage == 99)
        {
            Debug.Log("A: " + int.Parse(Planes[curXB].name));
            if (int.Parse(Planes[curXB].name) >= 10003)
            {
                Debug.Log("A:KO ");
                BaseState.timeLeft = 999f;
                PlayerPrefs.SetInt("timeLeft", 999);
                BaseState.curScence = stage;
            }
            else
            {
                Panel_King_Tishi.transform.localPosition = new Vector3(-258, 0, 0);
                Panel_GoldenHelmet.transform.localPosition = new Vector3(3330, 0, 0);
                Debug.Log(" NOKO ");

                return;
            }
        }
        else
        {
            // E.g. stage 5: 5 % 3 = 2, so the value is the start value minus 16, raised to 50 if
            // lower.
            BaseState.bulletBombMZ = BaseState.bulletBombMZChu - 8 * (stage % 3);
            if (BaseState.bulletBombMZ < 50) BaseState.bulletBombMZ = 50;
            // Derived from the initial value 1 on every stage pick, with a floor of 0.3.
            BaseState.bulletBombQX = 1 - 0.4f * (stage % 5);
            // E.g. stage 2: 1 - 0.8 = 0.2, raised to 0.3; stage 1 gives 0.6 and keeps it.
            if (BaseState.bulletBombQX < 0.3f) BaseState.bulletBombQX = 0.3f;
            // Turns the stage into a dicInstance key, e.g. stage 4 gives "1005", or "3005" when
            // CurrentStateBattle is set.
            if (BaseState.CurrentStateBattle)
                stage = stage + 3001;
            else
                stage = stage + 1001;
            BaseState.curScence = BaseState.dicInstance["" + stage].SceneID;

            // stage is reused here to hold the stage time limit in whole seconds.
            stage = (int)BaseState.dicInstance["" + stage].CheckpointTime;
            PlayerPrefs.SetInt("timeLeft", stage);
            BaseState.timeLeft = stage;
        }
        // Example: BaseDurable 100, GrowingDurable 20 and CurLevel 3 give 160. The level is the
        // saved one that UpgradeOnClick raises.
        BaseState.playerBlood = BaseState.dicPlanes[Planes[curXB].name].BaseDurable + BaseState.dicPlanes[Planes[curXB].name].GrowingDurable * m_DicLocalAircrafts[Planes[curXB].name].CurLevel;
        PlayerPrefs.SetFloat("playerBlood", BaseState.playerBlood);
        Global.s_Instance.CurLoadSceneName = "moou";
        // CurLoadSceneName is set before the loading scene so that scene knows what to load next.
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// The index guard keeps curXB at 0 or more. The old plane is moved aside, put under childOldP
    /// and hidden; the new one is placed at the origin under childP. viewLR runs even when nothing
    /// moved.
    /// </summary>
    private void VisitL(GameObject GO)
    {
        if (curXB > 0)
        {
            Planes[curXB].transform.localPosition = new Vector3(1000, 0, 0);
            Planes[curXB].transform.parent = childOldP.transform;
            Planes[curXB].SetActive(false);

            curXB--;
            Planes[curXB].transform.localPosition = new Vector3(0, 0, 0);
            Planes[curXB].transform.parent = childP.transform;
            Planes[curXB].SetActive(true);
        }
        viewLR();
    }

    private void VisitR(GameObject GO)
    {
        // Mirror of VisitL, bounded by maxPlaneNum.
        if (curXB < maxPlaneNum)
        {
            Planes[curXB].transform.localPosition = new Vector3(1000, 0, 0);
            Planes[curXB].transform.parent = childOldP.transform;
            Planes[curXB].SetActive(false);

            curXB++;
            Planes[curXB].transform.localPosition = new Vector3(0, 0, 0);
            Planes[curXB].transform.parent = childP.transform;
            Planes[curXB].SetActive(true);
        }
        viewLR();
    }

    private void UnLock(GameObject GO)
    {
        // Only logs the button's name.
        Debug.Log("name : " + GO.name);
    }

    #region 第二界面

    //局部变量
    private string nameOfPanel;
    /// <summary>
    /// 第一界面的按钮点击监听,展示对应Panel和Null面板,面板下的关闭按钮
    /// </summary>
    /// <param name="go"></param>
    private void ShowPanelPos(GameObject go)
    {
        // This button also closes UnLockMgr's message dialog before the normal routing.
        if (go.name == "CZButton_Shop")//关闭重新显示的ReX对话框
        {
            UnLockMgr unLockMgr = FindObjectOfType<UnLockMgr>();
            unLockMgr.m_MsgDialog.SetActive(false);
        }



        // The panel key is the name from the eighth character on, e.g. "Button_Shop" gives "Shop";
        // a name shorter than 7 characters makes Substring throw.
        nameOfPanel = go.name.Substring(7, go.name.Length - 7);
        //回到第一界面
        if (nameOfPanel.Equals("Back"))
        {
           
            // 重新开启移动功能
            BaseState.canMoveC = true;

            // Sends the back button's parent panel and the background to x -3000, then brings this
            // screen back to the origin.
            Transform offright = Null_Back.transform;
            Vector3 vecOfpanel = new Vector3(-3000, 0, 0);
            go.transform.parent.localPosition = vecOfpanel;
            offright.localPosition = vecOfpanel;
            //处理翻页中间面板
            if (go.transform.parent.gameObject == Panel_Achieve)
            {
                // Achieve is also deactivated because opening it activates it.
                Panel_Achieve.SetActive(false);
            }

            this.transform.localPosition = new Vector3(0, 0, 0);

        }
        //第二界面展示某Panel拆开cheakName代表常量字符串===>展示哪个Panel
        else
        {
            // 暂停战机的移动和开火
            BaseState.canMoveC = false;

            // E.g. "CZButton_Shop" gives "n_Shop", which is not a key, so the part after the first
            // underscore, "Shop", is used.
            if (!m_dictionary.ContainsKey(nameOfPanel))
            {
                nameOfPanel = go.name.Split('_')[1];
            }

            Transform offright = Null_Back.transform;
            Vector3 vecOfpanel = new Vector3(0, 0, 0);
            // A key that is still not in m_dictionary makes the indexer throw.
            m_dictionary[nameOfPanel].transform.localPosition = vecOfpanel;
            offright.localPosition = vecOfpanel;

            //特殊处理成就面板
            if (nameOfPanel.Equals("Achieve"))
            {
                m_dictionary[nameOfPanel].SetActive(true);
                // The label holds a 1-based achievement ID, so entry curID-1 of m_AchieList is
                // shown; a non-numeric label makes int.Parse throw.
                int curID = int.Parse(m_dictionary[nameOfPanel].transform.FindChild("Label_CurID").GetComponent<UILabel>().text);

                AchieMgr achieMgr = FindObjectOfType<AchieMgr>();
                achieMgr.FillUIDataByModel(achieMgr.m_AchieList[curID - 1]);

            }

            // Moves this screen off by 3000 units while the panel is on show.
            this.transform.localPosition = new Vector3(3000, 0, 0);
        }
    }




    #endregion

    /// <summary>
    /// 从此面板弹出新的一个PanelGoldenHelmet
    /// </summary>
    /// <param name="GO"></param>
    private void ShowPanelPos2(GameObject GO)
    {
        // Brings the mode panel back and sends the closing button's parent to x 3330.
        Panel_SelectMode.transform.localPosition = new Vector3(0, 0, 0);
        GO.transform.parent.localPosition = new Vector3(3330, 0, 0);
    }

    private void J7gyxhuiq(GameObject go)
    {
        // Pushes the tip panel off to x -2258 and shows the golden helmet panel again.
        Panel_King_Tishi.transform.localPosition = new Vector3(-2258, 0, 0);
        Panel_GoldenHelmet.transform.localPosition = new Vector3(0, 0, 0);
    }
    private void OnDisable()
    {
        // Runs the back-button path when this object is disabled, so panels return off screen and
        // canMoveC is set back to true.
        ShowPanelPos(btnBack);
    }
}
