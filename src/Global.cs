/*
 * Keeps a persistent singleton that holds the counters from the last battle and the task and
 * achievement lists, and it wraps PlayerPrefs for currency, daily-login flags and progress. Awake
 * sets the audio flags, handles a first login and keeps the first instance across scene loads.
 * SetProgress turns the battle counters into keys named "Achie_<ID>_Progress" and
 * "Task_<TaskID>_TaskProgress". It reads lists that GetAchieTaskList fills and the table that
 * GetCopyData fills, all through s_Instance. Update keeps a running FPS average.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Global : MonoBehaviour {

	/// <summary>
	/// 得到本地数据表里的信息
	/// </summary>
	public void GetAchieTaskList()
	{
		// Refills a list only when it is null or empty, copying the reference held by the first
		// TaskMgr or AchieMgr found in the scene; with no manager present, the list stays as it
		// was.
		if ((m_TaskList == null) || (m_TaskList.Count == 0)) {
			if(GameObject.FindObjectOfType<TaskMgr>() != null)
			{
				m_TaskList = GameObject.FindObjectOfType<TaskMgr>().m_InTaskList;
			}
		}

		if ((m_AchievementList == null) || (m_AchievementList.Count == 0))
		{
			if(GameObject.FindObjectOfType<AchieMgr>() != null)
			{
				m_AchievementList = GameObject.FindObjectOfType<AchieMgr>().m_AchieList;
			}
		}
		LogMgr.Log("成就数量："+m_AchievementList.Count.ToString()+"任务数量："+m_TaskList.Count.ToString());
	}
	public void GetCopyData()
	{
		// Shares the BaseState.dicInstance reference instead of copying it, and only while the
		// local table is null or empty.
		if((m_DicInstance == null) || (m_DicInstance.Count == 0))
		{
			m_DicInstance = BaseState.dicInstance;
		}
	}

	/// <summary>
	/// PlayerPrefs keys used by this class and by other scripts, e.g. JTKScoreMgr reads
	/// MaxJTKScoreKey.
	/// </summary>
	public const string ShotDownTotalCountKey= "ShotDownTotalCount";
	public const string GoldKey= "Gold";
	public const string DiamondsKey = "Diamonds";
	public const string UnLockCopyKey = "UnLockCopy";
	public const string UnLockCopyKeyKing = "UnLockCopyKing";
	public const string UnLockPlaneKey = "UnLockPlane";
	public const string CurUseTitleIDKey = "CurUseTitleID";
	public const string BuyOKPlaneKey = "BuyOKPlane";
	public const string CurUsePlaneIDKey = "CurUsePlaneID";
	public const string CurDayLoginKey = "CurDayLogin";
	public const string MaxJTKScoreKey = "MaxJTKScore";
	
	#region 关卡ID

	/// <summary>
	/// 当前使用的成就和任务根据关卡ID 去减1
	/// </summary>
	public string m_CurCheckpointId = string.Empty;
	#endregion
	
	#region 关卡记录
	//改动地方
	//1玩法，--------------------------------
	/// <summary>
	/// 当前关卡完成时，击落飞机的数量
	/// </summary>
	public int m_CurShotDownCount = 0;
	/// <summary>
	/// 当前关卡一次完成时，最高连击的记录
	/// </summary>
	public int m_CurComboRank = 0;
	/// <summary>
	/// 当前关卡使用大招的次数
	/// </summary>
	public int m_CurUseSKillCount = 0;
	/// <summary>
	/// 当前通关的关卡数值
	/// </summary>
	public int m_CurCheckpointCount = 0;
	/// <summary>
	/// 积分空间
	/// </summary>
	public int m_CurJTKScoreCount = 0;
	/// <summary>
	/// 飞船比赛
	/// </summary>
	public int m_CurZYScoreCount = 0;
	public static bool IsWin = false;
	public int CurBattleStarRating = 0;
	//---------------------------------------

	public static int JTKDekaronCount = 0;
	#endregion

	public string CurLoadSceneName = "moou";
	public string CurBattleCopyID = string.Empty;
	public List<Achievement> m_AchievementList = new List<Achievement>();
	public List<_Task> m_TaskList = new List<_Task>();
	
	public Dictionary<string,_InstanceForm> m_DicInstance = new Dictionary<string, _InstanceForm>();

	/// <summary>
	/// Set by the first Awake; later Globals destroy themselves, so statics and SetProgress see
	/// this one instance.
	/// </summary>
	public static Global s_Instance = null;

	public string CurDateKey = "CurDate";
	
	#region FPS显示
	/// <summary>
	/// Counts down from FPS_UPDATE_INTERVAL; Update averages the frame samples each time it reaches
	/// zero.
	/// </summary>
	private float fpsTimeLeft = FPS_UPDATE_INTERVAL;
	private const float FPS_UPDATE_INTERVAL = 0.5f;
	private float fpsAccum;
	private int fpsFrames;
	private float fps;
	#endregion

	/// <summary>
	/// The audio and login steps run before the singleton check, so a duplicate Global that is
	/// about to be destroyed still runs them.
	/// </summary>
	void Awake () {
		//游戏背景音乐
		if (PurchaseProxy.CheckGameBackgroundMusic()) {
			//设置是否开启音乐与音效选项 
			PlayerPrefs.SetInt ("isMusic", 1);  
			PlayerPrefs.SetInt ("isSound", 1);  
		} else {
			PlayerPrefs.SetInt ("isMusic", 0);  
			PlayerPrefs.SetInt ("isSound", 0);  
		}
		
		
		//判断是否为新的一天登陆
		if(GetCurLoginValue() == 0){
			// A CurDayLoginKey value of 0 (unset) marks a first login; this path sets the flag to
			// 1, resets JTKDekaronCount to 3, saves the date and calls TaskMgr.FirstCall.
			JTKDekaronCount = 3;
			//当前日期登陆标示
			PlayerPrefs.SetInt(CurDayLoginKey, 1);
			SetCurDate();
			if((FindObjectOfType<TaskMgr>())){
				FindObjectOfType<TaskMgr>().FirstCall();
			}else{
				Debug.LogError("未找到脚本TaskMgr");
			}
			Debug.Log("是当天的第一次登陆。。");
		}		
		
		// Keeps the first instance; a Global arriving with a later scene load destroys its own
		// GameObject.
		if(s_Instance){
			Destroy(gameObject);		//当已经存在单例的话，就不再生成新的。
		}else{
			DontDestroyOnLoad(gameObject);
			s_Instance = this;
		}
	}



	/// <summary>
	/// 大厅中实现
	/// </summary>
	/// <returns><c>true</c>, if new day was ised, <c>false</c> otherwise.</returns>
	public static bool IsNewDay(){
		// The stored date parses to midnight, so any time on the next calendar day already gives
		// Days ≥ 1. On that path it saves the new date, restores JTKDekaronCount to 3, clears
		// "IsReplaceOK" and returns true; with no stored date it only logs.
		DateTime? curDate = GetCurDate();
		if(curDate == null){
			Debug.Log("本地时间为空..........");
		}else if((DateTime.Now - curDate.Value).Days >= 1){
			//超过1天
			SetCurDate();
			JTKDekaronCount = 3;
			PlayerPrefs.SetInt("IsReplaceOK", 0);
			Debug.Log("新的第一天");
			return true ;
		}
		return false ;
	}
	
	int GetCurLoginValue(){
		return PlayerPrefs.GetInt(CurDayLoginKey);
	}
	/// <summary>
	/// Stores the date alone in yyyy-MM-dd form under "CurDate", the same string held in
	/// CurDateKey.
	/// </summary>
	static void SetCurDate(){
		PlayerPrefs.SetString("CurDate",DateTime.Now.ToString("yyyy-MM-dd"));
		Debug.Log("当前存档的时间:"+DateTime.Now.ToString("yyyy-MM-dd"));
	}
	/// <summary>
	/// Returns null when nothing is stored, because GetString gives an empty string for a missing
	/// key.
	/// </summary>
	static DateTime? GetCurDate(){
		string strSaveDate = PlayerPrefs.GetString("CurDate");
		if(strSaveDate != string.Empty)
		{
			return DateTime.Parse(strSaveDate);
		}
		return null ;
	}


	/// <summary>
	/// Each achievement's ConditionsType, and each task's TaskTypes, chooses which counter updates
	/// its stored progress: some add to it, and others keep the larger value.
	/// </summary>
	public void SetProgress()
	{
		#region 设置任务、成就进度
		 string targetCheckpoint = string.Empty;
		string progressKeyPrefix = string.Empty;
		int idNumber;
		/*成就进度*/  
		for (int i = 0; i < Global.s_Instance.m_AchievementList.Count; i++) {
			progressKeyPrefix="Achie_";
			targetCheckpoint = Global.s_Instance.m_AchievementList[i].TargetCount.ToString();
			progressKeyPrefix =progressKeyPrefix+ Global.s_Instance.m_AchievementList[i].ID + "_";
				int Progress = PlayerPrefs.GetInt(progressKeyPrefix+"Progress");
		
		switch (Global.s_Instance.m_AchievementList[i].ConditionsType) {
			case "1":
				// Types "1", "4" and "5" only record when BaseState.V_F is true; the else branches
				// only log.
				if(BaseState.V_F){
					// Copy ID "0" gives three stars directly. Otherwise the table key is id+1001,
					// or 99+1902 = "2001". HowStars thresholds are checked from [2] down, e.g.
					// {10,20,30} with 25 kills gives 2. Below [0], or with no kills, the previous
					// rating is kept.
					if( s_Instance.CurBattleCopyID == "0"){
						this.CurBattleStarRating = 3;
					}else if(m_CurShotDownCount > 0){
						idNumber=int.Parse(Global.s_Instance.CurBattleCopyID);
						if(idNumber != 99){
							idNumber+=1001;
						}else{
							idNumber+=1902;
						}
						if(m_CurShotDownCount >=Global.s_Instance.m_DicInstance[idNumber.ToString()].HowStars[2]){
							Debug.Log("Global 3级评定");
							this.CurBattleStarRating = 3;
						}else if(m_CurShotDownCount >=Global.s_Instance.m_DicInstance[idNumber.ToString()].HowStars[1]){
							Debug.Log("Global 2级评定");
							this.CurBattleStarRating = 2;
						}else if(m_CurShotDownCount >=Global.s_Instance.m_DicInstance[idNumber.ToString()].HowStars[0]){
							Debug.Log("Global 1级评定");
							this.CurBattleStarRating = 1;
						}
					}
					// Only a three-star rating counts. The target is TargetCount−1 compared as a
					// string, e.g. TargetCount 5 matches m_CurCheckpointId "4", and then
					// m_CurCheckpointCount is added.
					if(this.CurBattleStarRating == 3){
						targetCheckpoint=(int.Parse(targetCheckpoint)-1).ToString();
						if(m_CurCheckpointId == targetCheckpoint){
							PlayerPrefs.SetInt(progressKeyPrefix+"Progress",Progress+m_CurCheckpointCount);
						} 
					}
				}else{
					Debug.Log("游戏失败不做通关关卡纪录........");
				}
					break;
				
			case "2":
					PlayerPrefs.SetInt(progressKeyPrefix+"Progress",Progress+m_CurShotDownCount);
					break;
				
			case "3":
					// Combo progress holds the best single value rather than a sum.
					if(m_CurComboRank > Progress){
						PlayerPrefs.SetInt(progressKeyPrefix+"Progress",m_CurComboRank);
					}
				Debug.Log("  m_CurComboRank :  "+m_CurComboRank+"  progress :  "+Progress);
					break;
			case "4":
					if(BaseState.V_F){
						Debug.Log(" 滴滴滴progress: "+Progress+"  m_CurJTKScoreCount: "+m_CurJTKScoreCount);
					// Type "4" keeps the larger of the stored value and this battle's score; type
					// "5" below adds this battle's score to the stored value.
					Progress=Progress>m_CurJTKScoreCount?Progress:m_CurJTKScoreCount;

						PlayerPrefs.SetInt(progressKeyPrefix+"Progress",Progress);
					}else{
						Debug.Log("游戏失败不做积分纪录........");
					}
					break;
			case "5":
					if(BaseState.V_F){
						PlayerPrefs.SetInt(progressKeyPrefix+"Progress",Progress+m_CurZYScoreCount);
					}else{
						Debug.Log("游戏失败不做积分纪录........");
					}
				
					break;
			
			}

		}

			// Task progress uses its own "Task_" prefix and "TaskProgress" suffix, so the keys
			// never clash with achievement keys.
			for (int i = 0; i < Global.s_Instance.m_TaskList.Count; i++) {
				progressKeyPrefix="Task_";
				targetCheckpoint = Global.s_Instance.m_TaskList[i].TaskParameter1;
				progressKeyPrefix =progressKeyPrefix+ Global.s_Instance.m_TaskList[i].TaskID + "_";
			int ProgressTask = PlayerPrefs.GetInt(progressKeyPrefix+"TaskProgress");
			
			switch (Global.s_Instance.m_TaskList[i].TaskTypes) {
				case TaskType.One:
				if(BaseState.V_F){
					// TaskParameter1 must parse as an int; minus one it is matched against
					// m_CurCheckpointId, as in achievement type "1".
					idNumber= int.Parse(targetCheckpoint)-1;
					targetCheckpoint=idNumber.ToString();
					if(m_CurCheckpointId == targetCheckpoint){
						PlayerPrefs.SetInt(progressKeyPrefix+"TaskProgress",ProgressTask+m_CurCheckpointCount);
					} 
				}else{
					Debug.Log("游戏失败不做通关关卡纪录........");
				}
					break;
					
				case TaskType.Two:
					PlayerPrefs.SetInt(progressKeyPrefix+"TaskProgress",ProgressTask+m_CurShotDownCount);
					Debug.Log("TaskType.Two 记录任务进度.....................敌机数量："+m_CurShotDownCount+" TTTTTTTTTTTTTTTTTT:   "+PlayerPrefs.GetInt(progressKeyPrefix+"TaskProgress"));
					break;
					
				case TaskType.Three:
					if(m_CurComboRank > ProgressTask){
						PlayerPrefs.SetInt(progressKeyPrefix+"TaskProgress",m_CurComboRank);
					}
					break;
					
				case TaskType.Four:
					PlayerPrefs.SetInt(progressKeyPrefix+"TaskProgress",ProgressTask+m_CurUseSKillCount);
					break;
				
				}				
			}
		// The lifetime shot-down total grows by this battle's count on every call, win or lose.
		PlayerPrefs.SetInt(ShotDownTotalCountKey, PlayerPrefs.GetInt(ShotDownTotalCountKey)+m_CurShotDownCount);
		#endregion
	}
	
	/// <summary>
	/// Applies the delta and floors the result at 0, e.g. 30 + (−50) stores 0. It then sets the
	/// first two objects tagged "Gold"; with only one tagged object, the [1] index throws.
	/// </summary>
	public static void UpdateGoldCount(int gold)
	{
		gold=PlayerPrefs.GetInt(GoldKey)+gold;
		if(gold<0) gold=0;
		PlayerPrefs.SetInt(GoldKey,gold);
		string goldText = PlayerPrefs.GetInt(GoldKey).ToString();
		
		if(GameObject.FindGameObjectWithTag(GoldKey)){
			GameObject.FindGameObjectsWithTag(Global.GoldKey)[0].GetComponent<UILabel>().text = goldText;
			GameObject.FindGameObjectsWithTag(Global.GoldKey)[1].GetComponent<UILabel>().text = goldText;
		}
	}
	
	/// <summary>
	/// Same as UpdateGoldCount, but for the Diamonds key and tag.
	/// </summary>
	public static void UpdateDiamondsCount(int diamond){
		diamond=PlayerPrefs.GetInt(DiamondsKey)+diamond;
		if(diamond<0) diamond=0;
		PlayerPrefs.SetInt(DiamondsKey,diamond);
		string diamondsText = PlayerPrefs.GetInt(DiamondsKey).ToString();

		if(GameObject.FindGameObjectWithTag(DiamondsKey)){
			GameObject.FindGameObjectsWithTag(Global.DiamondsKey)[0].GetComponent<UILabel>().text = diamondsText;
			GameObject.FindGameObjectsWithTag(Global.DiamondsKey)[1].GetComponent<UILabel>().text = diamondsText;
		}
	}

	/// <summary>
	/// Unlike the single-currency methods, this applies both deltas with no floor at zero and
	/// updates only the one tagged label found for each.
	/// </summary>
	public static void UpdateGlodDiamondsCount(int gold,int diamond)
	{
		PlayerPrefs.SetInt(GoldKey,PlayerPrefs.GetInt(GoldKey)+gold);
		string goldText = PlayerPrefs.GetInt(GoldKey).ToString();
		if(GameObject.FindGameObjectWithTag(GoldKey)){
			GameObject.FindGameObjectWithTag(GoldKey).GetComponent<UILabel>().text = goldText;
		}
		PlayerPrefs.SetInt(DiamondsKey,PlayerPrefs.GetInt(DiamondsKey)+diamond);
		string diamondsText = PlayerPrefs.GetInt(DiamondsKey).ToString();
		if(GameObject.FindGameObjectWithTag(DiamondsKey)){
			GameObject.FindGameObjectWithTag(DiamondsKey).GetComponent<UILabel>().text = diamondsText;
		}
	}
	public static int GetGlodCount(){
		return PlayerPrefs.GetInt(GoldKey);
	}
	public static int GetDiamondsCount(){
		return PlayerPrefs.GetInt(DiamondsKey);
	}
	public string GetCurUsePlaneID( ){
		return PlayerPrefs.GetString(CurUsePlaneIDKey);
	}
	public void SetCurUsePlaneID(string id){
		PlayerPrefs.SetString(CurUsePlaneIDKey, id);
	}
	/// <summary>
	/// 更新FPS值
	/// </summary>
	void Update(){
		fpsTimeLeft -= Time.deltaTime;
		fpsAccum += Time.timeScale/Time.deltaTime;
		++fpsFrames;
		
		if( fpsTimeLeft <= 0.0 ){
			fps = fpsAccum/fpsFrames;
			fpsTimeLeft = FPS_UPDATE_INTERVAL;
			fpsAccum = 0.0f;
			fpsFrames = 0;
		}
	}
}
