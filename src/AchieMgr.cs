/*
 * Loads achievement definitions and shows one achievement at a time in an NGUI panel. On first run
 * it reads a whitespace-separated text resource and writes each entry to PlayerPrefs; once a saved
 * id list exists, it rebuilds entries from PlayerPrefs instead. Each achievement's values sit
 * under keys made of "Achie_<id>_" and a field name. The displayed entry is identified by the text
 * of Label_CurID, which FillUIDataByModel writes and which ListenerAchieProgress,
 * HideGetRewardBtnByID and GetSomeMoney read back. Left and right clicks move the static index and
 * refill the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;

public class AchieMgr : MonoBehaviour {

    /// <summary>
    /// Key of the comma-separated id list. A non-empty value makes Start read from PlayerPrefs
    /// rather than the text resource.
    /// </summary>
    const string InAchieIds ="InAchieIds";
    string m_FileName="FromAchieve";
    /// <summary>
    /// Key of the claimed-reward ids, stored as a string where each id is preceded by a comma.
    /// </summary>
    public const string IsHaveReceivedKey ="IsHaveReceived";
    /// <summary>
    /// Ordered entries; m_CurAchieIndex points into this list.
    /// </summary>
    public List<Achievement> m_AchieList=new List<Achievement>();
    /// <summary>
    /// Holds the same Achievement objects keyed by ID, so a progress change made through either
    /// collection is seen by both. Add throws on a duplicate id.
    /// </summary>
    Dictionary<string,Achievement> m_DicAchie=new Dictionary<string,Achievement>();
    Dictionary<IconType,string> m_DicAchieIconType = new Dictionary<IconType, string>();
    /// <summary>
    /// Maps a condition type code to a text template whose underscore is replaced by the target
    /// count. Filled in Start.
    /// </summary>
    Dictionary<string, string> m_DicConditionsType = new Dictionary<string, string>();
    /// <summary>
    /// Scratch key prefix, rebuilt as "Achie_&lt;id&gt;_" before every per-achievement PlayerPrefs
    /// access.
    /// </summary>
    string m_ModelName="Achie_";
    /// <summary>
    /// Shown when any entry has reached its target without its reward being claimed.
    /// </summary>
    public GameObject RedPoint;
    List<string> m_InAchieIds=new List<string>();
    List<string> m_HaveReceivedIDList=new List<string>();
    TextAsset m_TextAsset;
    string[] m_LineArray;
    string[][] m_CellArray;

    public static int m_CurAchieIndex=0;//当前索引

    public Transform m_AchieTransform;
    public Transform m_Parent;
    Achievement m_Achie;
    public bool m_IsDebug;
    public UILabel m_TitleName;

    /// <summary>
    /// 查询当前的成就
    /// </summary>
    /// <returns></returns>
    public static string FindInAchie()
    {
        // Returns the raw stored string, for example "1,2,3,".
        string id= PlayerPrefs.GetString(InAchieIds);
        LogMgr.Log("正在进行的成就有:"+id);
        return id;
    }
    void GetLocalIDData()
    {
        string _ids = PlayerPrefs.GetString(InAchieIds);
        string[] _idsArr = null;
        if (!string.IsNullOrEmpty(_ids))
        {
            // RemoveEmptyEntries drops the empty piece after the trailing comma that ReadTxt
            // writes: "1,2," gives ["1","2"].
            _idsArr = _ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < _idsArr.Length; i++)
            {
                m_InAchieIds.Add(_idsArr[i]);
            }
        }
    }
    void ReadTxt()
    {
        m_TextAsset = Resources.Load(m_FileName, typeof(TextAsset)) as TextAsset;
        // Splitting on '\r' leaves a '\n' at the start of each following line. Trim removes it,
        // and the Regex collapses whitespace runs so the Split(' ') below yields one cell per
        // column.
        m_LineArray = m_TextAsset.text.Split('\r');
        for (int i = 0; i < m_LineArray.Length; i++)
        {
            m_LineArray[i] = Regex.Replace(m_LineArray[i].Trim(), "\\s+", " ");
        }
        m_CellArray = new string[m_LineArray.Length][];
        for (int i = 0; i < m_LineArray.Length; i++)
        {
            m_CellArray[i] = m_LineArray[i].Split(' ');
        }
        //得到行、列长度
        int _Linelength = m_CellArray.Length;
        Debug.Log("成就行数=" + m_CellArray.Length + "___列数=" + m_CellArray[0].Length);
        string _InAchieIds = string.Empty;
        // Row 0 is skipped as a header. Blank lines split into a single empty cell and fail the
        // length check.
        for (int i = 1; i < _Linelength; i++)
        {
            if (m_CellArray[i].Length > 1)
            {
                string _currID = m_CellArray[i][0].Trim();
                m_Achie = new Achievement();
                m_Achie.ID = _currID;//编号
                m_Achie.Name = m_CellArray[i][1];//名称
                m_Achie.IconType = (IconType)(int.Parse(m_CellArray[i][2]));//图标
                // Column 3 holds "type,count". For example, "2,100" gives ConditionsType "2" and
                // TargetCount 100. Without a comma, both fields keep their defaults.
                if (m_CellArray[i][3].Contains(","))
                {
                    m_Achie.ConditionsType = m_CellArray[i][3].Split(',')[0];//条件类型
                    m_Achie.TargetCount = int.Parse(m_CellArray[i][3].Split(',')[1]);//完成次数
                }
                // Column 4 uses the same "type,count" form for the reward.
                if (m_CellArray[i][4].Contains(","))
                {
                    m_Achie.RewardType = m_CellArray[i][4].Split(',')[0];//奖励类型
                    m_Achie.RewardCount = int.Parse(m_CellArray[i][4].Split(',')[1]);//奖励数量
                }
                m_Achie.Progress = 0;//进度
                m_ModelName = "Achie_" + _currID + "_";

                // The id list is rewritten after each row, so the stored value grows from "1," to
                // "1,2,". After this save, the next Start takes the ReadLocal path.
                _InAchieIds +=_currID + ",";
                PlayerPrefs.SetString(InAchieIds, _InAchieIds);
                PlayerPrefs.SetString(m_ModelName + "Name", m_Achie.Name);
                PlayerPrefs.SetInt(m_ModelName + "IconType", (int)m_Achie.IconType);
                PlayerPrefs.SetString(m_ModelName + "ConditionsType", m_Achie.ConditionsType);
                PlayerPrefs.SetInt(m_ModelName + "TargetCount", m_Achie.TargetCount);
                PlayerPrefs.SetString(m_ModelName + "RewardType", m_Achie.RewardType);
                PlayerPrefs.SetInt(m_ModelName + "RewardCount", m_Achie.RewardCount);
                PlayerPrefs.SetInt(m_ModelName + "Progress", m_Achie.Progress);
                m_AchieList.Add(m_Achie);
                m_DicAchie.Add(m_Achie.ID, m_Achie);
            }
        }
        
        LogMgr.Log("InAchieIds:" + _InAchieIds);
    }
    void ReadLocal()
    {
        LogMgr.Log("m_InAchieIdsCount:"+m_InAchieIds.Count);
        for (int i = 0; i < m_InAchieIds.Count; i++)
        {
            // Entries are rebuilt in the order of the saved id list. GetInt returns 0 for keys
            // that are missing.
            m_ModelName = "Achie_" + m_InAchieIds[i] + "_";
            m_Achie = new Achievement();
            m_Achie.ID = m_InAchieIds[i];
            m_Achie.Name = PlayerPrefs.GetString(m_ModelName + "Name");
            // If a stored name is empty, a fallback name is chosen by list position: positions 0
            // to 3 each get their own name, and the last position gets another.
            if (string.IsNullOrEmpty(m_Achie.Name)&&i==0)
            {
                m_Achie.Name = "三级飞行员";
            }
            else if(string.IsNullOrEmpty(m_Achie.Name)&&i==1)
            {
                m_Achie.Name = "二级飞行员";
            }
            else if (string.IsNullOrEmpty(m_Achie.Name) && i == 2)
            {
                m_Achie.Name = "一级飞行员";
            }
            else if (string.IsNullOrEmpty(m_Achie.Name) && i == 3)
            {
                m_Achie.Name = "特级飞行员";
            }
            else if (string.IsNullOrEmpty(m_Achie.Name) && i == m_InAchieIds.Count-1)
            {
                m_Achie.Name = "金头盔";
            }
            m_Achie.IconType = (IconType)PlayerPrefs.GetInt(m_ModelName + "IconType");
            m_Achie.ConditionsType = PlayerPrefs.GetString(m_ModelName + "ConditionsType");
            m_Achie.TargetCount = PlayerPrefs.GetInt(m_ModelName + "TargetCount");
            m_Achie.RewardType = PlayerPrefs.GetString(m_ModelName + "RewardType");
            m_Achie.RewardCount = PlayerPrefs.GetInt(m_ModelName + "RewardCount");
            m_Achie.Progress = PlayerPrefs.GetInt(m_ModelName + "Progress");
            m_AchieList.Add(m_Achie);
            m_DicAchie.Add(m_Achie.ID, m_Achie);
            
        }
    }
    /// <summary>
    /// 添加成就进度
    /// </summary>
    /// <param name="achieId"></param>
    /// <param name="achieProgress"></param>
    void AddAchieProgress(string achieId, int achieProgress)
    {
        // Stores the given value as the new progress rather than adding to it, both in PlayerPrefs
        // and in memory. The dictionary indexer throws for an id that was not loaded.
        if (achieId != string.Empty)
        {
            for (int i = 0; i < 3; i++)
            {
                m_ModelName = "Achie_" + achieId + "_";
                PlayerPrefs.SetInt(m_ModelName + "Progress", achieProgress);
                m_DicAchie[achieId].Progress = achieProgress;
            }
            LogMgr.Log("添加成就进度");
        }
        else
        {
            LogMgr.LogError("成就ID:" + achieId + "为空或没有在进行中");
        }
    }
    /// <summary>
    /// 存储领取完成成就奖励的ID
    /// </summary>
    /// <param name="id"></param>
    void SetIsHaveReceivedID(string id)
    {
        // Appends ",id" to the stored string, even when the id is already present. For example, ""
        // becomes ",3" and then ",3,5". The in-memory list only gains ids it lacks.
        PlayerPrefs.SetString(IsHaveReceivedKey, GetIsHaveReceivedID()+","+id);
        if (!m_HaveReceivedIDList.Contains(id))
        {
            m_HaveReceivedIDList.Add(id);
        }
        Debug.Log("存储已领取的ID有:"+PlayerPrefs.GetString(IsHaveReceivedKey)+","+id);
    }
     /// <summary>
     /// 获取领取成就奖励的ID
     /// </summary>
     /// <returns></returns>
    string GetIsHaveReceivedID()
    {
        return PlayerPrefs.GetString(IsHaveReceivedKey);
    }
    /// <summary>
    /// 监听成就进度
    /// </summary>
    void ListenerAchieProgress()
    {
        // Reads target, progress and condition type from PlayerPrefs rather than memory. It lights
        // RedPoint for unclaimed completed entries and updates the bar and label only for the
        // entry named in Label_CurID.
        int targetCount = 0;
        int progress = 0;
        string achieProgress = string.Empty;
        string conditionType = string.Empty;
        Transform _useTitleBtn = null;
        // RedPoint is cleared first, so it stays lit only if this pass finds an unclaimed
        // completed entry.
        RedPoint.SetActive(false);
        for (int i = 0; i < m_AchieList.Count; i++)
        {
            m_ModelName = "Achie_" + m_AchieList[i].ID + "_";
            targetCount = PlayerPrefs.GetInt(m_ModelName + "TargetCount");//目标次数
            progress = PlayerPrefs.GetInt(m_ModelName + "Progress");//成就完成进度
            conditionType = PlayerPrefs.GetString(m_ModelName + "ConditionsType");//条件类型
             _useTitleBtn = m_AchieTransform.FindChild("Button_UseTitle");
            float viewProgress = progress;
            // Condition type "1" is shown as all or nothing: any nonzero progress fills the bar.
            // Other types show a fraction; for example, 30 of 100 gives 0.3.
            if (conditionType == "1")
            {
                if (viewProgress != 0)
                {
                    viewProgress = 1;
                }
            }
            else
            {
                viewProgress /= targetCount;//进度计算
            }
            
            if (progress >=targetCount)
            {
                if (!m_HaveReceivedIDList.Contains(m_AchieList[i].ID))
                {
                    RedPoint.SetActive(true);
                }
                if (m_AchieTransform.FindChild("Label_CurID").GetComponent<UILabel>().text==m_AchieList[i].ID)//查找到当前ID
                {
                    // This branch runs only while Button_UseTitle is inactive. A claimed entry
                    // refreshes its bar and label, resets the claim button, then continue skips
                    // the rest of the loop body.
                    if (!_useTitleBtn.active)
                    {
                        if (m_HaveReceivedIDList.Count > 0)
                        {
                            if (m_HaveReceivedIDList.Contains(m_AchieList[i].ID))
                            {
                                if (m_AchieTransform.FindChild("Achieve_Progress"))
                                {
                                    m_AchieTransform.FindChild("Achieve_Progress").GetComponent<UI_ViewDur>().ViewBlood(viewProgress);
                                }
                                if (conditionType == "1")
                                {
                                    if (progress > 1)
                                    {
                                        progress = 1;
                                    }
                                    achieProgress = "(" + progress.ToString() + "/1" + ")";
                                }else
                                {
                                    achieProgress = "(" + progress.ToString() + "/" + targetCount.ToString() + ")";
                                }
                                m_AchieTransform.FindChild("Label_Progress").GetComponent<UILabel>().text = achieProgress;
                                HideGetRewardBtnByID(m_AchieList[i].ID);
                                continue;
                            }
                        }
                        _useTitleBtn.gameObject.SetActive(true);
                        // Ids above 4 hide the use-title button again right after it was shown.
                        if (int.Parse(m_AchieList[i].ID) > 4)//成就编号大于4不能用称号
                        {
                            _useTitleBtn.gameObject.SetActive(false);
                        }
                        m_AchieTransform.FindChild("Sprite_Lock").active = false; ;//隐藏锁
                        // Progress is clamped to the target and saved, so a stored 120 of 100
                        // becomes 100.
                        progress = targetCount;
                        PlayerPrefs.SetInt(m_ModelName + "Progress", progress);//存储成就完成进度
                        if (!m_HaveReceivedIDList.Contains(m_AchieList[i].ID))
                        {
                            m_AchieTransform.FindChild("Button_GetReward").gameObject.SetActive(true);
                        }
                    }
                }
                // Only the displayed entry gets its bar and label updated below.
                if (m_AchieTransform.FindChild("Label_CurID").GetComponent<UILabel>().text != m_AchieList[i].ID) continue;//只显示当前成就的进度
                if (m_AchieTransform.FindChild("Achieve_Progress"))
                {
                    m_AchieTransform.FindChild("Achieve_Progress").GetComponent<UI_ViewDur>().ViewBlood(viewProgress);
                }
                if (conditionType == "1")
                {
                    // For type "1", the label caps at "(1/1)".
                    if (progress > 1)
                    {
                        progress = 1;
                    }
                    achieProgress = "(" + progress.ToString() + "/1"+")";
                }
                else
                {
                    achieProgress = "(" + progress.ToString() + "/" + targetCount.ToString() + ")";
                }
                m_AchieTransform.FindChild("Label_Progress").GetComponent<UILabel>().text = achieProgress;
            }
        }

    }
    /// <summary>
    /// 填充Model类
    /// </summary>
    /// <param name="achie"></param>
    public void FillUIDataByModel(Achievement achie)
    {
        // A null argument falls back to the first entry, which throws if the list is empty.
        if (achie == null)
        {
            achie =m_AchieList[0];
        }
        // For example, type "2" with target 100 gives "总击落数达到100" followed by spaces. The lookup
        // throws for a condition type missing from the table, including the empty type left by a
        // row without a comma.
        string conditionsStr = m_DicConditionsType[achie.ConditionsType].Replace("_", achie.TargetCount.ToString() + "       ");
        string achieveProgressStr = "(" + achie.Progress.ToString() + "/" + achie.TargetCount.ToString() + ")";
        string rewardType = string.Empty;
        int SpriteWidth = 0;
        int SpriteHeight = 0;
        // For type "1", this changes the shared Achievement object itself: progress is capped at 1
        // and the target set to 1. The list, the dictionary and the later checks in this method
        // all see the new values.
        if (achie.ConditionsType == "1")
        {
            if (achie.Progress > 1)
            {
                achie.Progress = 1;
            }
            achie.TargetCount = 1;
            achieveProgressStr = "(" + achie.Progress.ToString() + "/" + "1" + ")";
        }
        // Reward types other than "1" and "2" leave the reward sprite as it was.
        switch (achie.RewardType)
        {
            case "1":
                rewardType = "金币";
               m_AchieTransform.FindChild("Label_Reward").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Label_Gold";
               m_AchieTransform.FindChild("Label_Reward").FindChild("Sprite").localScale = new Vector3(1,1,1);
                break;
            case "2":
                rewardType = "钻石";
                m_AchieTransform.FindChild("Label_Reward").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Label_Power";
                m_AchieTransform.FindChild("Label_Reward").FindChild("Sprite").localScale = new Vector3(0.8f,1.1f,1);
                break;
            case "3":
                rewardType = "经验";
                break;
        }
        // Writing Label_CurID marks this entry as displayed, and the other methods read that label
        // back.
        m_AchieTransform.FindChild("Label_CurID").GetComponent<UILabel>().text = achie.ID;
        m_AchieTransform.FindChild("Label_AchieveName").GetComponent<UILabel>().text = achie.Name;
        // For type "1", the condition text is fixed by id, with ids 2, 3 and 4 each given their
        // own text.
        if (achie.ConditionsType == "1")
        {
            m_AchieTransform.FindChild("Label_ConditionsName").GetComponent<UILabel>().text = "3星通关关卡1";
            if (achie.ID == "2")
            {
                m_AchieTransform.FindChild("Label_ConditionsName").GetComponent<UILabel>().text = "3星通关关卡5";
            }
            else if (achie.ID == "3")
            {
                m_AchieTransform.FindChild("Label_ConditionsName").GetComponent<UILabel>().text = "3星通关关卡10";
            }
            else if (achie.ID == "4")
            {
                m_AchieTransform.FindChild("Label_ConditionsName").GetComponent<UILabel>().text = "3星通关关卡15";
            }
        }else
        {
            m_AchieTransform.FindChild("Label_ConditionsName").GetComponent<UILabel>().text = conditionsStr;
        }

        m_AchieTransform.FindChild("Label_Reward").GetComponent<UILabel>().text = "奖励     " + achie.RewardCount;
        m_AchieTransform.FindChild("Sprite_Icon").GetComponent<UISprite>().spriteName = m_DicAchieIconType[achie.IconType];
        // Icon types above 4 get smaller sprite sizes, and Eleven gets its own size.
        if ((int)achie.IconType > 4)//切割成就icon图片大小
        {
            if (achie.IconType == IconType.Eleven)
            {
                SpriteWidth = 190;
                SpriteHeight = 177;
            }
            else
            {
                SpriteWidth = 459;
                SpriteHeight = 164;
            }
        }
        else
        {
            SpriteWidth = 478;
            SpriteHeight = 244;
        }
        m_AchieTransform.FindChild("Sprite_Icon").GetComponent<UISprite>().width = SpriteWidth;
        m_AchieTransform.FindChild("Sprite_Icon").GetComponent<UISprite>().height = SpriteHeight;
        float viewProgress = achie.Progress;

        if (achie.ConditionsType == "1")
        {
            if (viewProgress != 0)
            {
                viewProgress = 1;
            }
        }
        else
        {
            // Fraction of the target; for example, 30 of 100 gives 0.3.
            viewProgress /= achie.TargetCount;
        }
        if (m_AchieTransform.FindChild("Achieve_Progress"))
        {
            m_AchieTransform.FindChild("Achieve_Progress").GetComponent<UI_ViewDur>().ViewBlood(viewProgress);
        }

        GameObject _usedBtn = m_AchieTransform.FindChild("Button_UseTitle").gameObject;
        // A completed entry is clamped to its target in memory, and its icon is shown in color and
        // unlocked.
        if (achie.Progress >= achie.TargetCount)//彩色
        {
            achie.Progress = achie.TargetCount;
            _usedBtn.SetActive(true);
            // CurUseTitleID holds the title ID in use, after a comma. A title counts as in use
            // when that string contains this ID.
            if (PlayerPrefs.GetString("CurUseTitleID") != string.Empty)
            {
                string _useTitleId = PlayerPrefs.GetString("CurUseTitleID");
                if (_useTitleId.Contains(achie.ID))
                {                    
                    Debug.Log("12312");
                    _usedBtn.transform.FindChild("Label").GetComponent<UILabel>().color = Color.grey;
                    _usedBtn.transform.FindChild("Background").GetComponent<UISprite>().color = Color.grey;
                    _usedBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "Btn_Achieve_YY";
                    _usedBtn.transform.FindChild("Label").GetComponent<UILabel>().text = "已使用";
                    _usedBtn.collider.enabled = false;
                }
                else
                {
                    Debug.Log("12312。。。。。。。");
                    _usedBtn.transform.FindChild("Label").GetComponent<UILabel>().text = "使用称号";
                    _usedBtn.collider.enabled = true;             
                    _usedBtn.transform.FindChild("Label").GetComponent<UILabel>().color = Color.white;
                    _usedBtn.transform.FindChild("Background").GetComponent<UISprite>().color = Color.white;
                    _usedBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "Btn_Achieve_SY";

                }
            }
            m_AchieTransform.FindChild("Sprite_Icon").GetComponent<UISprite>().color = Color.white;
            m_AchieTransform.FindChild("Sprite_Lock").active = false;
        }
        else//灰色
        {
            // An incomplete entry hides the use-title button, greys the icon and shows the lock.
            Debug.Log("12312。。22222424。。。。。");
            _usedBtn.SetActive(false);
            _usedBtn.transform.FindChild("Background").GetComponent<UISprite>().color = Color.grey;
            _usedBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "Btn_Achieve_YY";
            m_AchieTransform.FindChild("Sprite_Icon").GetComponent<UISprite>().color = Color.grey;
            m_AchieTransform.FindChild("Button_UseTitle").parent.FindChild("Sprite_Lock").active = true;//锁
        }
        m_AchieTransform.FindChild("Label_Progress").GetComponent<UILabel>().text = achieveProgressStr;
        // int.Parse throws on a non-numeric id.
        if (int.Parse(achie.ID) > 4)//成就编号大于4不能用称号
        {
            m_AchieTransform.FindChild("Button_UseTitle").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 按钮点击还回调
    /// </summary>
    /// <param name="go"></param>
    void LeftOnClick(GameObject go)//切换成就
    {
        // Refreshes the progress display before moving. It then decrements the index, re-enables
        // the right button and hides the left button at index 0; below 0 it resets the index and
        // returns without refilling.
        ListenerAchieProgress();
        m_CurAchieIndex--;
        Transform _RightBtn =m_AchieTransform.FindChild("ButtonAR");
        if (!_RightBtn.gameObject.activeSelf)
            _RightBtn.gameObject.SetActive(true);
        if (m_CurAchieIndex == 0)
        {
            m_AchieTransform.FindChild("ButtonAL").gameObject.SetActive(false);
        }
        if (m_CurAchieIndex < 0)
        {
            m_CurAchieIndex = 0;
            return;
        }
        FillUIDataByModel(m_AchieList[m_CurAchieIndex]);
        // Slides the icon in from x = -860 to 0.
        IconAnimation(-860);
        string _achieId = m_AchieTransform.FindChild("Label_CurID").GetComponent<UILabel>().text;
        HideGetRewardBtnByID(_achieId);
    }
    /// <summary>
    /// icon动画
    /// </summary>
    /// <param name="x"></param>
    void IconAnimation(int x)
    {
        // Any existing tween is destroyed so that a new one with fresh from and to values drives
        // the slide.
        Transform icon = m_AchieTransform.FindChild("Sprite_Icon");
        if (icon.GetComponent<TweenPosition>())
        {
            Destroy(icon.GetComponent<TweenPosition>());
        }
        TweenPosition _twPos = icon.gameObject.AddComponent<TweenPosition>();
        // The curve eases over 0.5 seconds.
        _twPos.animationCurve = AnimationCurve.EaseInOut(0, 0, 0.5f, 1);
        _twPos.from = new Vector3(x, -137, 0);
        _twPos.to = new Vector3(0, -137, 0);
        icon.GetComponent<TweenPosition>().PlayForward();

    }
   /// <summary>
   /// 切换成就
   /// </summary>
   /// <param name="go"></param>
    void RightOnClick(GameObject go)//后一个
    {
        // Mirrors LeftOnClick: the index increases, the left button is re-enabled and the right
        // button is hidden at the last index. The icon slides in from x = 860.
        ListenerAchieProgress();
        m_CurAchieIndex++;
        Transform _LeftBtn = m_AchieTransform.FindChild("ButtonAL");
        if (!_LeftBtn.gameObject.activeSelf)
            _LeftBtn.gameObject.SetActive(true);
        if (m_CurAchieIndex == m_AchieList.Count - 1)
        {
            m_AchieTransform.FindChild("ButtonAR").gameObject.SetActive(false);
        }
        // Past the end, the index is set to Count and the method returns without refilling the
        // panel.
        if (m_CurAchieIndex >= m_AchieList.Count)
        {
            m_CurAchieIndex = m_AchieList.Count;
            return;
        }
        FillUIDataByModel(m_AchieList[m_CurAchieIndex]);
        IconAnimation(860);
        string _achieId = m_AchieTransform.FindChild("Label_CurID").GetComponent<UILabel>().text;
        HideGetRewardBtnByID(_achieId);
    }
   /// <summary>
   /// 使用称号
   /// </summary>
   /// <param name="go"></param>
    void UseTitleOnClick(GameObject go)
    {
        // Stores ",<id>" as CurUseTitleID, which FillUIDataByModel checks, and sets the title
        // label. Sibling widgets are found through the button's parent.
        ListenerAchieProgress();
        string _name= go.transform.parent.FindChild("Label_AchieveName").GetComponent<UILabel>().text;
        string _achieveID = go.transform.parent.FindChild("Label_CurID").GetComponent<UILabel>().text;
        _achieveID = "," + _achieveID;
        Debug.Log("achieveID:" + _achieveID);
        PlayerPrefs.SetString("CurUseTitleID", _achieveID);
        m_TitleName.text = _name;
        go.transform.parent.FindChild("Sprite_Icon").GetComponent<UISprite>().color = Color.white;
        go.transform.parent.FindChild("Sprite_Lock").active =false;;//锁
        go.transform.FindChild("Label").GetComponent<UILabel>().text = "已使用";
        go.collider.enabled = false;
        go.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "Btn_Achieve_YY";
        go.transform.FindChild("Label").GetComponent<UILabel>().color = Color.grey;
        Debug.Log("使用称号按钮点击事件:" + _name);
    }

    /// <summary>
    /// Grants the displayed entry's reward by RewardType; type "3" only logs. It then records the
    /// id as claimed, hides the button and reruns ListenerAchieProgress so RedPoint reflects the
    /// claim.
    /// </summary>
    void GetSomeMoney(GameObject go)
    {
       
        string _achieveID = m_AchieTransform.FindChild("Label_CurID").GetComponent<UILabel>().text;
        switch (m_DicAchie[_achieveID].RewardType)
        {
            case "1"://奖励金币
                Global.UpdateGoldCount(m_DicAchie[_achieveID].RewardCount);
                Debug.Log("奖励金币:"+m_DicAchie[_achieveID].RewardCount);
                break;
            case "2":
                Global.UpdateDiamondsCount(m_DicAchie[_achieveID].RewardCount);
                Debug.Log("奖励钻石:" + m_DicAchie[_achieveID].RewardCount);
                break;
            case "3":
                Debug.Log("奖励经验:" + m_DicAchie[_achieveID].RewardCount);
                break;
        }

        SetIsHaveReceivedID(m_DicAchie[_achieveID].ID);//存储领取完的成就ID
        go.SetActive(false);
        ListenerAchieProgress();
    }
	/// <summary>
	/// Both lookup tables must be filled before FillUIDataByModel runs, because it indexes them by
	/// condition type and icon type.
	/// </summary>
	void Start () {
       
       
        UIEventListener.Get(m_AchieTransform.FindChild("Button_GetReward").gameObject).onClick = GetSomeMoney;
        LogMgr.s_Debugstate = m_IsDebug;
        m_DicConditionsType.Add("1", "通关关卡_");
        m_DicConditionsType.Add("2", "总击落数达到_");
        m_DicConditionsType.Add("3", "连击等级达到_");
        m_DicConditionsType.Add("4", "金头盔击落数达到_");
        m_DicConditionsType.Add("5", "战役积分达到_");
        m_DicAchieIconType.Add(IconType.One,"AchieveIcon_1");
        m_DicAchieIconType.Add(IconType.Two, "AchieveIcon_2");
        m_DicAchieIconType.Add(IconType.Three, "AchieveIcon_3");
        m_DicAchieIconType.Add(IconType.Four, "AchieveIcon_4");
        m_DicAchieIconType.Add(IconType.Five, "AchieveIcon_5");
        m_DicAchieIconType.Add(IconType.Six, "AchieveIcon_6");
        m_DicAchieIconType.Add(IconType.Seven, "AchieveIcon_7");
        m_DicAchieIconType.Add(IconType.Eight, "AchieveIcon_8");
        m_DicAchieIconType.Add(IconType.Nine, "AchieveIcon_9");
        m_DicAchieIconType.Add(IconType.Ten, "AchieveIcon_10");
        m_DicAchieIconType.Add(IconType.Eleven, "AchieveIcon_11");
        UIEventListener.Get(m_AchieTransform.FindChild("ButtonAL").gameObject).onClick = LeftOnClick;
        UIEventListener.Get(m_AchieTransform.FindChild("ButtonAR").gameObject).onClick = RightOnClick;
        UIEventListener.Get(m_AchieTransform.FindChild("Button_UseTitle").gameObject).onClick = UseTitleOnClick;
        GetLocalIDData();
        if (m_InAchieIds.Count > 0)
        {
            LogMgr.Log("开始读取Local......................");
            ReadLocal();
        }
        else
        {
            LogMgr.Log("开始读取Txt......................");
            ReadTxt();
        }
        if (m_AchieList.Count > 0)
        {
            m_CurAchieIndex = 0;
            // The first entry is shown and the left button hidden because the index starts at 0.
            FillUIDataByModel(m_AchieList[0]);
            m_AchieTransform.FindChild("ButtonAL").gameObject.SetActive(false);
        }
        Global.s_Instance.GetAchieTaskList();
        m_TitleName.text = "三级飞行员";
       
        // Claimed ids are restored after the panel is filled, so HideGetRewardBtnByID compares
        // each one against the first entry's id.
        string _IsHaveReceivedID= GetIsHaveReceivedID();
        if (!string.IsNullOrEmpty(_IsHaveReceivedID))
        {
            string[] _idsArr = _IsHaveReceivedID.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < _idsArr.Length; i++)
            {
                if (!m_HaveReceivedIDList.Contains(_idsArr[i]))
                {
                    m_HaveReceivedIDList.Add(_idsArr[i]);
                    HideGetRewardBtnByID(_idsArr[i]);
                }
            }
        }
        // A final pass sets RedPoint and the displayed entry's progress from the stored values.
        ListenerAchieProgress();
	}
    /// <summary>
    /// Only the displayed entry sets the claim button. A claimed entry never shows it. Otherwise
    /// the button shows only when the in-memory progress has reached the target.
    /// </summary>
    void HideGetRewardBtnByID(string id)
    {
        string _currAchieID = m_AchieTransform.FindChild("Label_CurID").GetComponent<UILabel>().text;
        if (id != _currAchieID) return;
        if (m_HaveReceivedIDList.Contains(id))
        {
            m_AchieTransform.FindChild("Button_GetReward").gameObject.SetActive(false);
        }else if (m_DicAchie[id].Progress >= m_DicAchie[id].TargetCount)
        {
            m_AchieTransform.FindChild("Button_GetReward").gameObject.SetActive(true);
        }else 
        {
            m_AchieTransform.FindChild("Button_GetReward").gameObject.SetActive(false);
        }
        return;
    }
}
