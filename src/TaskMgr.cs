/*
 * Keeps a daily set of up to three tasks, drawn from a whitespace-separated table loaded through
 * Resources, saved in PlayerPrefs and shown as prefab instances with NGUI-style labels and
 * buttons. Awake rebuilds the in-progress tasks from the comma-terminated InTaskIds key and the
 * per-task keys prefixed "Task_<id>_". On a new day with fewer than three tasks, it reads the
 * table and randomly fills the gaps so that no id or task type repeats. SpawnTasks saves each
 * task, instantiates its UI and registers it in several dictionaries keyed by task id or by UI
 * object, and the reward and replace click handlers remove it from all of them and from the saved
 * id list. Update polls saved progress every 50 frames to refresh the labels, the OK buttons and
 * the red dot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

//- 任务管理器
//1. 每天进行第一次登陆时,显示随机的任务进行
//2. 如果之前还有进行任务，就把没有完成的任务一起显示出来，和新的任务
//3. 当任务显示的数量小于3时，随机获取补足3个
//4. 完成后显示完成标记，返回领取奖励
public class TaskMgr : MonoBehaviour 
{
    /// <summary>
    /// 已完成并领取过奖励的任务
    /// </summary>
    const string CompleteTaskIds = "CompleteTaskIds";

    /// <summary>
    /// 正在进行中任务
    /// </summary>
    const string InTaskIds = "InTaskIds";
    /// <summary>
    /// 任务替换OK
    /// </summary>
    public const string IsReplaceOKKey = "IsReplaceOK";
	/// <summary>
	/// Resource name passed to Resources.Load in ReadTxt; the asset's rows are split on carriage
	/// returns.
	/// </summary>
	string m_FileName = "FromTask";
	TextAsset m_TextAsset;
	/// <summary>
	/// Table rows after whitespace is collapsed; m_CellArray holds each row split on single spaces,
	/// and row 0 is skipped as a header.
	/// </summary>
	string[] m_LineArray;
	string[][] m_CellArray;

    /// <summary>
    /// Shown when any in-progress task has reached its target; cleared at the start of every
    /// progress check and when no tasks remain.
    /// </summary>
    public GameObject RedPoint;

    #region 公告UI相关
    bool yesKO; 

    public GameObject jiangli1;
    public GameObject jiangli2;
    #endregion

    /// <summary>
    /// 任务预制件
    /// </summary>
    public GameObject m_TaskPrefab;


	///
	/// 一共3个位置
	/// 
	public Vector2[] m_TaskPos = new Vector2[3];
	/// <summary>
	/// Parent of every spawned task object; ShowNoTaskInfo also looks up its LabelMsg and LabelTips
	/// children.
	/// </summary>
	public Transform m_ParentTransform;
	/// <summary>
	/// Scratch reference reused by ReadTxt and Awake; each row or saved task gets a fresh _Task, so
	/// the lists hold distinct objects.
	/// </summary>
	private _Task m_Task;
	public bool m_IsDebug;
	/// <summary>
	/// 可以随机的任务(从表里读取的任务表)
	/// </summary>
	public List<_Task> m_CanRandomTaskList = new List<_Task>();
	/// <summary>
	/// 随机出来的任务
	/// </summary>
	public List<_Task> m_RandomTaskList = new List<_Task>();
	/// <summary>
	/// 正在进行中的任务列表(本地存储3个)
	/// </summary>
	public List<_Task> m_InTaskList = new List<_Task>();

	/// <summary>
	/// 当前正在进程中任务列表名字(根据任务ID号查找对应的任务对象)
	/// </summary>
	private Dictionary<string, Transform> m_DicCurTaskListObj = new Dictionary<string, Transform>();

	/// <summary>
	/// 当前正在进行中的任务和对应实例体
	/// </summary>
	private Dictionary<GameObject, _Task> m_DicCurTaskInstace = new Dictionary<GameObject, _Task>();

	/// <summary>
	/// 目标进度字典(目标进度, 任务ID)
	/// </summary>
	private Dictionary<string, int> m_DicTaskTarget = new Dictionary<string, int>();

	/// <summary>
	/// 奖励物品名字和类型
	/// </summary>
	private Dictionary<string, string> m_DicTaskReward = new Dictionary<string, string>();

	/// <summary>
	/// 大，中，小 三种类型的任务
	/// </summary>
	private Dictionary<string, int> m_DicTaskType = new Dictionary<string, int>();
	/// <summary>
	/// 任务获得时间
	/// </summary>
	private Dictionary<GameObject, DateTime> m_DicTaskTimeObj = new Dictionary<GameObject, DateTime>();

	#region 存储
	/// <summary>
	/// 本地数据的模型名称
	/// </summary>
	private string m_ModelName = "Task_";
	#endregion

	/// <summary>
	/// 外部输出当前的任务
	/// </summary>
	/// <returns></returns>
	public static string FindInTask()
	{
		// Returns the raw saved string, e.g. "3,7,12," with a trailing comma, or an empty string
		// when nothing is saved.
		string inTaskId = PlayerPrefs.GetString(InTaskIds);
		Debug.Log("正在进行的任务有:" + inTaskId);
		return inTaskId;
	}
    /// <summary>
    /// 判断是每天的第一次登陆,显示系统随机的任务
    /// 否则，显示之前所保留的任务
    /// </summary>
    /// <returns></returns>
    private bool IsFirstLogin()
    {
        // The answer comes from Global.IsNewDay. Awake uses it to choose between showing the saved
        // tasks as they are and refilling up to three.
        return Global.IsNewDay();
    }

    /// <summary>
    /// Ids of tasks whose reward has been claimed, reloaded from the CompleteTaskIds key by
    /// GetCompleteTaskIds.
    /// </summary>
    private List<string> m_CompleteTaskIds = new List<string>();
    /// <summary>
    /// Ids of in-progress tasks, used by ReadTxt and RandomGetTask to exclude candidates.
    /// GetLocalIDData appends to it without clearing it first.
    /// </summary>
    private List<string> m_InTaskIdList = new List<string>();
    /// <summary>
    /// 正在进行的任务类型
    /// </summary>
    private List<TaskType> m_InTaskTypeList = new List<TaskType>();

    /// <summary>
    /// 获得本地所有的ID数据
    /// </summary>
    private void GetLocalIDData()
    {
        string inTaskIDs = PlayerPrefs.GetString(InTaskIds);
        string[] inTaskIDList = null;
        if (!string.IsNullOrEmpty(inTaskIDs))
        {
            // RemoveEmptyEntries drops the empty piece left by the trailing comma, so "3,7," gives
            // ["3","7"].
            inTaskIDList = inTaskIDs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int k = 0; k < inTaskIDList.Length; k++)
            {
                m_InTaskIdList.Add(inTaskIDList[k]);
            }
        }

        //已完成的任务   
        GetCompleteTaskIds();
    }
	/// <summary>
	/// 读取任务表
	/// </summary>
    private void ReadTxt(bool isReplace)
	{
		// Loads the table again on every call, and the rows are appended to m_CanRandomTaskList,
		// which is not cleared here.
		m_TextAsset = Resources.Load(m_FileName, typeof(TextAsset)) as TextAsset;
		// Splits only on '\r'. With "\r\n" endings, each following row starts with '\n', and the
		// Trim below removes it.
		m_LineArray = m_TextAsset.text.Split("\r"[0]);
		// Trims each row and collapses every run of spaces or tabs into one space, so "5\tKill
		// 10" becomes "5 Kill 10" and the cells split cleanly.
		for (int i = 0; i < m_LineArray.Length; i++)
			m_LineArray[i] = System.Text.RegularExpressions.Regex.Replace(m_LineArray[i].Trim(), @"\s+", " ");

		m_CellArray = new string[m_LineArray.Length][];
		for (int i = 0; i < m_LineArray.Length; i++)
			m_CellArray[i] = m_LineArray[i].Split(' ');
		int length = m_CellArray.Length;

        Debug.Log("m_CompleteTaskIds:" + m_CompleteTaskIds.Count + "_m_InTaskTypeList:" + m_InTaskTypeList.Count + "m_InTaskIdList:" + m_InTaskIdList.Count);
		// Starts at 1 to skip the header row.
		for (int i = 1; i < length; i++)
		{
			// Blank rows split into a single empty cell and are skipped here.
			if (m_CellArray[i].Length > 1)
			{
                // Columns are: 0 id, 1 name, 2 numeric TaskType, 3 parameters, 4 reward.
                string taskId = m_CellArray[i][0].Trim();
                TaskType taskType = (TaskType)int.Parse(m_CellArray[i][2]);
                // In replace mode, only rows whose type is already in progress are dropped;
                // RandomGetTask checks ids later. In fill mode, both matching ids and matching
                // types are dropped.
                if (isReplace)
                {
                    if (m_InTaskTypeList.Contains(taskType))
                    {
                        Debug.Log(string.Format("该任务{0},任务类型:{1},被剔除,因为已经完成或有相同的任务类型", taskId, taskType));
                        continue;
                    }
                }
                else
                {
                    if (m_InTaskIdList.Contains(taskId) || m_InTaskTypeList.Contains(taskType))
                    {
                        Debug.Log(string.Format("该任务{0},任务类型:{1},被剔除,因为正在进行的任务已经存在或已经完成或有相同的任务类型", taskId, taskType));
                        continue;
                    }
                }

				m_Task = new _Task();
                m_Task.TaskID = taskId;
				m_Task.TaskName = m_CellArray[i][1];
                m_Task.TaskTypes = taskType;
                // Cell 3 is either "param1,param2" (e.g. "12,3" gives TaskParameter1 "12" and
                // TaskParameter2 3) or a bare number (e.g. "30" gives an empty TaskParameter1 and
                // 30). TaskParameter2 is the progress target.
                if (m_CellArray[i][3].Contains(","))
                {
                    m_Task.TaskParameter1 = m_CellArray[i][3].Split(',')[0];
                    m_Task.TaskParameter2 = int.Parse(m_CellArray[i][3].Split(',')[1]);
                }
                else
                {
                    m_Task.TaskParameter1 = string.Empty;
                    m_Task.TaskParameter2 = int.Parse(m_CellArray[i][3]);
                }
                // The reward cell is "type,count", e.g. "1,100" gives reward type "1" and count
                // 100. Without a comma, the reward fields are left unset.
                if (m_CellArray[i][4].Contains(","))
                {
                    m_Task.TaskRewardType = m_CellArray[i][4].Split(',')[0];
                    m_Task.TaskRewardCount = int.Parse(m_CellArray[i][4].Split(',')[1]);
                }
				// Tasks taken from the table always start with zero progress.
				m_Task.TaskProgress = 0;
				m_CanRandomTaskList.Add(m_Task);
			}
		}
	}

	/// <summary>
	/// 判断任务是否有3个了
	/// </summary>
	private bool TasksIsContainsThree()
	{
        return true;
	}

    /// <summary>
    /// 任务按时间排序
    /// </summary>
    private void TasksSortByTime()
    {
		// Sorts task objects by the time each task was acquired, earliest first, and moves them
		// into m_TaskPos slots in that order, so removing one shifts the later ones up.
		var ordered = from o in m_DicTaskTimeObj orderby o.Value select o;
		int index = 0;
		foreach (var item in ordered)
		{
			Debug.Log(item.Key.name + ":" + item.Value.ToString("yyyy-MM-dd hh:mm:ss.fff"));
			item.Key.transform.localPosition = m_TaskPos[index];
			index++;
		}
    }

    /// <summary>
    /// 传入每个任务,生成任务UI对象
    /// </summary>
    /// <param name="task"></param>
    private GameObject SpawnTasks(List<_Task> tasks, bool isReplace)
    {
        // Holds the last object spawned; it is returned only in replace mode, where the list has a
        // single task.
        GameObject go = null;
        Vector3 taskScale = new Vector3(3, 3, 3);

        // Maps each type to its description prefix. The "@" in the TaskType.One text is replaced
        // with TaskParameter1, the stage number.
        Dictionary<TaskType, string> dicContent = new Dictionary<TaskType, string>();
        dicContent.Add(TaskType.One, "通关第@关");
        dicContent.Add(TaskType.Two, "击落敌机");
        dicContent.Add(TaskType.Three, "连击等级达到");
        dicContent.Add(TaskType.Four, "使用技能");

        #region 任务说明内容
        string taskContent = string.Empty;
        string target = string.Empty;    
        #endregion

        int addedIdCount = 0;   //添加任务ID的计数
        for (int i = 0; i < tasks.Count; i++)
        {
            #region 添加当前进行的所有任务IDS到存档中
            // Builds the per-task key prefix, e.g. "Task_7_" for id "7".
            m_ModelName = "Task_" + tasks[i].TaskID + "_";
            string inTasks = PlayerPrefs.GetString(InTaskIds);
            // A comma is prepended so that only whole entries match: with "13,7," saved and id
            // "3", ",13,7," has no ",3," in it, so "3," is appended, giving "13,7,3,".
            if (!("," + inTasks).Contains("," + tasks[i].TaskID + ","))
            {
                addedIdCount++;
                string info = inTasks + tasks[i].TaskID + ",";
                Debug.Log(inTasks + "InTaskIds任务ID添加的数量:" + addedIdCount + "存储的数据:" + info);
                PlayerPrefs.SetString(InTaskIds, inTasks + tasks[i].TaskID + ",");
            }
            else
            { 
            }
            #endregion

            #region 如果有进行中的，那就读取并更新
            m_ModelName = "Task_" + tasks[i].TaskID + "_" ;

            // Writes every field on each spawn so that Awake can rebuild the task later. The
            // acquire time uses the sortable "s" format, which DateTime.Parse reads back in Awake.
            PlayerPrefs.SetString(m_ModelName + "TaskID", tasks[i].TaskID);
            PlayerPrefs.SetString(m_ModelName + "TaskName", tasks[i].TaskName);
            PlayerPrefs.SetInt(m_ModelName + "TaskTypes", (int)tasks[i].TaskTypes);
            PlayerPrefs.SetString(m_ModelName + "TaskParameter1", tasks[i].TaskParameter1);
            PlayerPrefs.SetInt(m_ModelName + "TaskParameter2", tasks[i].TaskParameter2);
            PlayerPrefs.SetString(m_ModelName + "TaskRewardType", tasks[i].TaskRewardType);
            PlayerPrefs.SetInt(m_ModelName + "TaskRewardCount", tasks[i].TaskRewardCount);
            PlayerPrefs.SetInt(m_ModelName + "TaskProgress", tasks[i].TaskProgress);
            PlayerPrefs.SetString(m_ModelName + "TaskGetTime", tasks[i].TaskGetTime.ToString("s"));
            #endregion

            #region 实例化对象

            // The loop index is appended to the instance name, so objects spawned in the same call
            // get different names.
            go = Instantiate(m_TaskPrefab) as GameObject;    
            go.name = go.name + "_" + i;
            go.transform.parent = m_ParentTransform;
            // After a replacement, m_CurReplacePos is non-zero and the new object goes where the
            // removed one stood; otherwise task i takes slot i.
            if (m_CurReplacePos != Vector3.zero)
            {
                go.transform.localPosition = m_CurReplacePos;
            }
            else
            {
                go.transform.localPosition = m_TaskPos[i];
            }
            go.transform.localScale = taskScale;
            // The prefab needs children with these exact names (0LabelTaskID, 1LabelTaskName,
            // 2LabelTaskContent, 3LabelTaskTarget, 4LabelTaskReward, OkButton, ReplaceButton).
            go.transform.FindChild("1LabelTaskName").GetComponent<UILabel>().text = tasks[i].TaskName;
			// Picks the unit suffix for the type. TaskType.None only logs an error and keeps the
			// suffix from the previous task.
			switch (tasks[i].TaskTypes)
			{
				case TaskType.None:
					Debug.LogError("任务类型为空................");
					break;
				case TaskType.One:
					taskContent = "次";
					break;
				case TaskType.Two:
					taskContent = "架";
					break;
				case TaskType.Three:
					taskContent = "级";
					break;
				case TaskType.Four:
					taskContent = "次";
					break;
			}
            // The content is prefix + target + unit. For example, TaskType.Two with target 20
            // gives "击落敌机20架", and TaskType.One with TaskParameter1 "5" and target 3 gives
            // "通关第5关3次".
            if (tasks[i].TaskTypes == TaskType.One)
            {
                dicContent[tasks[i].TaskTypes] = dicContent[tasks[i].TaskTypes].Replace("@", tasks[i].TaskParameter1);
                taskContent = dicContent[tasks[i].TaskTypes] + tasks[i].TaskParameter2 + taskContent;
            }
            else
            {
                taskContent = dicContent[tasks[i].TaskTypes] + tasks[i].TaskParameter2 + taskContent;
            }
			go.transform.FindChild("2LabelTaskContent").GetComponent<UILabel>().text = taskContent;
			// Shows "progress/target", e.g. "0/20" for a new task.
			go.transform.FindChild("3LabelTaskTarget").GetComponent<UILabel>().text = tasks[i].TaskProgress + "/" + tasks[i].TaskParameter2.ToString();
            // Reward type "1" shows the gold sprite and "2" the power sprite. TaskOKOnClick pays
            // gold for "1" and diamonds for any other type.
            if (tasks[i].TaskRewardType == "1")
            {
                go.transform.FindChild("4LabelTaskReward").FindChild("Spritejiangli1").GetComponent<UISprite>().spriteName = "Label_Gold";
            }
            else if (tasks[i].TaskRewardType == "2")
            {
                go.transform.FindChild("4LabelTaskReward").FindChild("Spritejiangli1").GetComponent<UISprite>().spriteName = "Label_Power";
            }
            go.transform.FindChild("4LabelTaskReward").GetComponent<UILabel>().text = "奖励       " + tasks[i].TaskRewardCount;

            go.transform.FindChild("0LabelTaskID").GetComponent<UILabel>().text = tasks[i].TaskID;
            Transform OKButton = go.transform.FindChild("OkButton");
            // The OK button is visible only when progress exactly equals the target. The click
            // handler is attached either way, so ListenerTaskProgress can show the button later
            // without wiring it again.
            if (tasks[i].TaskProgress == tasks[i].TaskParameter2)
            {
                OKButton.active = true;
                UIEventListener.Get(OKButton.gameObject).onClick = TaskOKOnClick;
            }
            else
            {
                OKButton.active = false;
                UIEventListener.Get(OKButton.gameObject).onClick = TaskOKOnClick;
            }
            // The replacement's own object never gets a replace button. For the others, the button
            // is wired here, and the IsReplaceOK check below hides it once a replacement has been
            // made.
            if (isReplace)
            {
                go.transform.FindChild("ReplaceButton").gameObject.SetActive(false);
            }
            else
            {
                UIEventListener.Get(go.transform.FindChild("ReplaceButton").gameObject).onClick = ReplaceTaskOnClick;
            }
            if (IsReplaceOK())
            {
                go.transform.FindChild("ReplaceButton").gameObject.SetActive(false);
            }
            else if (!isReplace)
            {
                go.transform.FindChild("ReplaceButton").gameObject.SetActive(true);
            }

            #endregion

            #region 进行中任务储备对象
            // Id-keyed entries are added only if the id is missing, so the first registration is
            // kept. The object-keyed dictionaries always get the new instance.
            if (!m_DicCurTaskListObj.ContainsKey(tasks[i].TaskID))
            {
                m_DicCurTaskListObj.Add(tasks[i].TaskID, go.transform);
            }
            if (!m_DicTaskReward.ContainsKey(tasks[i].TaskID))
            {
                m_DicTaskReward.Add(tasks[i].TaskID, tasks[i].TaskRewardType + "," + tasks[i].TaskRewardCount);
            }
            if (!m_DicTaskType.ContainsKey(tasks[i].TaskID))
            {
                m_DicTaskType.Add(tasks[i].TaskID, (int)tasks[i].TaskTypes);
            }
            if (!m_DicTaskTimeObj.ContainsKey(go))
            {
                m_DicTaskTimeObj.Add(go, tasks[i].TaskGetTime);
            }
            if (!m_DicTaskTarget.ContainsKey(tasks[i].TaskID))
            {
                m_DicTaskTarget.Add(tasks[i].TaskID, tasks[i].TaskParameter2);
            }
            if (!m_DicCurTaskInstace.ContainsKey(go))
            {
                m_DicCurTaskInstace.Add(go, tasks[i]); 
            }
            #endregion

        }

        if (isReplace)
        {
            return go;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Clears and reloads the list on every call, so the calls from Update every 50 frames do not
    /// pile up entries.
    /// </summary>
    private void GetCompleteTaskIds()
    {
        string comlteTaskIds = PlayerPrefs.GetString(CompleteTaskIds);//已完成的任务的取得
        m_CompleteTaskIds.Clear();
        if (!string.IsNullOrEmpty(comlteTaskIds))
        {
            string[] completeTaskIdList = comlteTaskIds.Split(new char[] { ','}, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < completeTaskIdList.Length; i++)
            {            
                m_CompleteTaskIds.Add(completeTaskIdList[i]);
            }           
        }
    }

	/// <summary>
	/// 添加任务进度
	/// </summary>
	/// <param name="taskId">任务ID</param>
	void AddTaskProgress(string taskId, int taskProgress)
	{
		// Stores taskProgress as the new saved value; it is not added to the old one. The loop
		// body does not use i, so each of the three passes writes the same value.
		if (taskId != string.Empty)
		{
			for (int i = 0; i < 3; i++)
			{
				m_ModelName = "Task_" + taskId + "_";
				string curTaskId = PlayerPrefs.GetString(m_ModelName + "TaskID");
				if (taskId == curTaskId)
				{
					PlayerPrefs.SetInt(m_ModelName + "TaskProgress", taskProgress);
				}
			}
			Debug.Log("添加任务进度");
		}
		else
		{
			Debug.LogError("任务ID:" + taskId + "为空或没有在进行中");
		}
	}

	/// <summary>
	/// 清除 正在进行中的任务的数据存档
	/// </summary>
	private void ClearInTask()
	{
        // Blanks every per-task key for each saved in-progress id, then empties InTaskIds itself.
        string inTaskIDs = PlayerPrefs.GetString(InTaskIds);
		string[] inTaskIDList = null;
        if (!string.IsNullOrEmpty(inTaskIDs))
        {
            Debug.Log("正在进行的任务有:" + inTaskIDs);
			inTaskIDList = inTaskIDs.Split( new char[]{','}, StringSplitOptions.RemoveEmptyEntries);
        }
		for (int i = 0; inTaskIDList != null && i < inTaskIDList.Length; i++)
		{
			m_ModelName = "Task_" + inTaskIDList[i] + "_";
			
			PlayerPrefs.SetString(m_ModelName + "TaskID", string.Empty);
			PlayerPrefs.SetString(m_ModelName + "TaskName", string.Empty);
			PlayerPrefs.SetInt(m_ModelName + "TaskTypes", 0);
			PlayerPrefs.SetString(m_ModelName + "TaskParameter1", string.Empty);
			PlayerPrefs.SetInt(m_ModelName + "TaskParameter2", 0);
			PlayerPrefs.SetString(m_ModelName + "TaskRewardType", string.Empty);
			PlayerPrefs.SetInt(m_ModelName + "TaskRewardCount", 0);
			PlayerPrefs.SetInt(m_ModelName + "TaskProgress", 0);
			PlayerPrefs.SetString(m_ModelName + "TaskGetTime", string.Empty);
		}
        // Emptied after the loop, because the loop needs the id list to find the per-task keys.
        PlayerPrefs.SetString(InTaskIds, string.Empty);
		Debug.Log("任务存档清零");
	}


	/// <summary>
	/// 清空完成的任务或替换任务数据
	/// </summary>
    private void ClearLocalDataByID(string taskId)
    {
        // Searches only the tasks still in m_InTaskList. For the one whose saved TaskID equals
        // taskId, it drops the id from InTaskIds and blanks its per-task keys.
        string inTaskIDs = PlayerPrefs.GetString(InTaskIds);
        for (int i = 0; i < m_InTaskList.Count; i++)
        {
            m_ModelName = "Task_" + m_InTaskList[i].TaskID + "_";
            string curTaskId = PlayerPrefs.GetString(m_ModelName + "TaskID", string.Empty);
            if (taskId == curTaskId)
            {
                //移除该正在进行中的任务
                string info = ("," + inTaskIDs).Replace("," + taskId + ",", ",").Substring(1);
                Debug.Log("前：" + inTaskIDs + "后存储的数据:" + info);
                // The comma-wrapped replace removes a whole entry only: "3,7,12," with id 7
                // becomes ",3,7,12,", then ",3,12,", and Substring(1) gives "3,12,".
                PlayerPrefs.SetString(InTaskIds, info);
                PlayerPrefs.SetString(m_ModelName + "TaskID", string.Empty);
                PlayerPrefs.SetString(m_ModelName + "TaskName", string.Empty);
                PlayerPrefs.SetInt(m_ModelName + "TaskTypes", 0);
                PlayerPrefs.SetString(m_ModelName + "TaskParameter1", string.Empty);
                PlayerPrefs.SetInt(m_ModelName + "TaskParameter2", 0);
                PlayerPrefs.SetString(m_ModelName + "TaskRewardType", string.Empty);
                PlayerPrefs.SetInt(m_ModelName + "TaskRewardCount", 0);
                PlayerPrefs.SetInt(m_ModelName + "TaskProgress", 0);
                PlayerPrefs.SetString(m_ModelName + "TaskGetTime", string.Empty);
                Debug.Log("任务+" + curTaskId + "存档清零");
            }
        }
    }

    /// <summary>
    /// 随机取得任务
    /// </summary>
    private void RandomGetTask(bool isReplace)
    {         
        Debug.Log("可随机的任务数量:" + m_CanRandomTaskList.Count);

		// In replace mode, the saved ids and the table are reloaded first, so the candidates
		// exclude types already in progress.
		if (isReplace)
		{
			GetLocalIDData();
			ReadTxt(isReplace);
		}           

        int useLoopCount = 0;
        // Cleared so the caller reads only this call's picks.
        m_RandomTaskList.Clear();
        for (int i = 0; i < m_InTaskTypeList.Count; i++)
		{
            Debug.Log("随机前输出的任务类型有:" + m_InTaskTypeList[i]);
		}
        for (int i = 0; i < m_InTaskIdList.Count; i++)
        {
            Debug.Log("随机前输出的任务ID有:" + m_InTaskIdList[i]);
        }

        // With two or more candidates, indexes are drawn at random for up to 100 tries. With
        // exactly one, it is taken with no id or type check. With none, the list stays empty.
        if (m_CanRandomTaskList.Count > 1)
        {
            while (true)
            {
                useLoopCount++;

                int index = UnityEngine.Random.Range(0, m_CanRandomTaskList.Count);
                if (isReplace)
                {
                    // Replace mode stops after one pick. A candidate is accepted only if neither
                    // its id nor its type is already in progress.
                    if (m_RandomTaskList.Count >= 1)
                    {
                        Debug.Log("替换任务满足1个数量结束循环,使用循环次数:" + useLoopCount + ",新随机出的任务ID:" + m_RandomTaskList[0].TaskID);
                        return;
                    }
                    else if (!(m_InTaskIdList.Contains(m_CanRandomTaskList[index].TaskID)) && !(m_InTaskTypeList.Contains(m_CanRandomTaskList[index].TaskTypes)))
                    {
                        Debug.Log("替换任务新随机的：" + m_CanRandomTaskList[index].TaskID);
                        m_RandomTaskList.Add(m_CanRandomTaskList[index]); 
                    }
                }
                else
                {
                    // Fill mode stops once m_InTaskList holds three tasks. Each accepted pick is
                    // added to m_InTaskList and to the type list right away, so later draws of the
                    // same type are rejected.
                    if (m_InTaskList.Count >= 3)
                    {
                        Debug.Log("任务满足3个数量结束循环,使用循环次数:" + useLoopCount + ",新随机出的任务ID:" + m_RandomTaskList[0].TaskID);
                        return;
                    }
                    else if (!(m_InTaskIdList.Contains(m_CanRandomTaskList[index].TaskID)) && !(m_InTaskTypeList.Contains(m_CanRandomTaskList[index].TaskTypes)))
                    {
                        if (!(m_InTaskList.Contains(m_CanRandomTaskList[index])))
                        {
                            m_InTaskList.Add(m_CanRandomTaskList[index]);
                        }
                        if (!(m_InTaskTypeList.Contains(m_CanRandomTaskList[index].TaskTypes)))
                        {
                            m_InTaskTypeList.Add(m_CanRandomTaskList[index].TaskTypes);
                        }
                        Debug.Log("新随机的：" + m_CanRandomTaskList[index].TaskID);
                        m_RandomTaskList.Add(m_CanRandomTaskList[index]);
                    }
                    else
                    {
                        Debug.Log("已存在对象或同类型：" + m_CanRandomTaskList[index].TaskID);
                    }
                }
                // The 100-try cap ends the loop when too few distinct types remain, which can
                // leave fewer than three tasks.
                if (useLoopCount >= 100)
                {
                    Debug.Log("循环了100次");
                    return;
                }
            }
        }
		else if (m_CanRandomTaskList.Count > 0)
		{
			m_RandomTaskList.Add(m_CanRandomTaskList[0]);
		}

        Debug.Log("已随机的任务数量:" + m_RandomTaskList.Count);   
    }

    /// <summary>
    /// 监听任务进度
    /// </summary>
    private void ListenerTaskProgress()
    {
        //RedPoint红点的显示
        RedPoint.SetActive(false);  

		// Tasks with zero saved progress are skipped. For the others, reaching the target shows
		// the red dot and the OK button.
		for (int i = 0; i < m_InTaskList.Count; i++)
		{
			m_ModelName = "Task_" + m_InTaskList[i].TaskID + "_";
            int progress =  PlayerPrefs.GetInt(m_ModelName + "TaskProgress");			
			if (progress == 0)
			{

			}
			else
			{
                string taskId = PlayerPrefs.GetString(m_ModelName + "TaskID");

                string taskName = PlayerPrefs.GetString(m_ModelName + "TaskName"); 
                  
				if (m_DicTaskTarget != null && m_DicTaskTarget.ContainsKey(taskId) && progress >= m_DicTaskTarget[taskId])
				{
                    RedPoint.SetActive(true);

					m_DicCurTaskListObj[taskId].FindChild("OkButton").active = true;
				}
				if (m_DicCurTaskListObj != null && m_DicCurTaskListObj.ContainsKey(taskId))
				{
                    // Clamps the label to the target, e.g. saved 25 with target 20 shows "20/20".
                    if (progress > m_DicTaskTarget[taskId])
                    {
                        progress = m_DicTaskTarget[taskId];
                    }
					m_DicCurTaskListObj[taskId].FindChild("3LabelTaskTarget").GetComponent<UILabel>().text = progress.ToString() + "/" + m_DicTaskTarget[taskId];
				}
			}
		}        
    }

    void TaskOKOnClick(GameObject go) 
    {
		// go is the OK button, so its parent is the task object, and the task id is read back from
		// that object's hidden id label.
		Transform taskTransform = go.transform.parent;
		string taskId = taskTransform.FindChild("0LabelTaskID").GetComponent<UILabel>().text;

		//领取奖励
		if (!string.IsNullOrEmpty(m_DicTaskReward[taskId]))
		{
			// The reward string is "type,count", e.g. "1,100" adds 100 gold through
			// Global.UpdateGoldCount; any other type adds diamonds.
			int count = int.Parse(m_DicTaskReward[taskId].Split(',')[1]);
			if (m_DicTaskReward[taskId].Split(',')[0] == "1")
			{				
				Debug.Log("奖励金币:" + m_DicTaskReward[taskId].Split(',')[1]);
				Global.UpdateGoldCount(count);
			}
			else
			{
				Global.UpdateDiamondsCount(count);
				Debug.Log("奖励钻石:" + m_DicTaskReward[taskId].Split(',')[1]);
			}
		}
		else
		{
			Debug.LogError("m_DicTaskReward 不存在该Key" + taskId);
		}

		Debug.Log("任务完成事件");
        // Removes the task from every list and dictionary that SpawnTasks filled. The removal from
        // m_DicTaskTimeObj comes before TasksSortByTime, so the remaining objects move up into the
        // free slot.
        m_InTaskIdList.Remove(taskId);	
        m_InTaskList.Remove(m_DicCurTaskInstace[taskTransform.gameObject]);
        m_InTaskTypeList.Remove(m_DicCurTaskInstace[taskTransform.gameObject].TaskTypes);
		//清除列表中任务
		m_DicTaskTarget.Remove(taskId);
		m_DicTaskReward.Remove(taskId);
		m_DicCurTaskListObj.Remove(taskId);	
		m_DicTaskTimeObj.Remove(taskTransform.gameObject);
		m_DicTaskType.Remove(taskId);
		//清除本地对应的完成的任务
		ClearLocalDataByID(taskId);
		//删除掉列表里的任务
		Destroy(taskTransform.gameObject);			

        //重新排列列表
        TasksSortByTime();
        //保存完成的任务
        string tasks = PlayerPrefs.GetString(CompleteTaskIds);
        // The new id is prepended, e.g. "9," + "4," gives "9,4,".
        tasks = taskId + "," + tasks;
        PlayerPrefs.SetString(CompleteTaskIds, tasks);
        Debug.Log("已完成并领取过奖励的任务：" + tasks);

        tasks = PlayerPrefs.GetString(InTaskIds);
        // Strips the id from InTaskIds with the same comma-wrapped replace as ClearLocalDataByID.
        string info = ("," + tasks).Replace("," + taskId + ",", ",").Substring(1);
        PlayerPrefs.SetString(InTaskIds, info);
        Debug.Log("前：" + tasks + "清楚进行中的任务后存储的数据:" + info);
		// When the last task is claimed, the empty-list message is shown.
		if (m_DicCurTaskListObj.Count == 0)
		{
            ShowNoTaskInfo();  
            Debug.Log("暂无任务");
        }

        // Runs at once so the red dot reflects the remaining tasks without waiting for the next
        // poll.
        ListenerTaskProgress();
    }

	/// <summary>
	/// go is the replace button, and its parent is the task object being swapped out.
	/// </summary>
	void ReplaceTaskOnClick(GameObject go) 
	{
        List<TaskType> taskTypes = new List<TaskType>();
		GameObject root = go.transform.parent.gameObject;

        // Records the removed object's slot so that SpawnTasks places the replacement there.
        m_CurReplacePos = root.transform.localPosition;		

		//进行从列表中清除操作
		//清除本地记录
		//清除列表中任务对象
        foreach (var item in m_DicTaskType)
        {
            taskTypes.Add((TaskType)item.Value);
        }

        string tasks = PlayerPrefs.GetString(InTaskIds);
        // root stays a key in m_DicCurTaskInstace, which lets every following line read its task
        // after the other collections have dropped it.
        string info = ("," + tasks).Replace("," + m_DicCurTaskInstace[root].TaskID + ",", ",").Substring(1);
        PlayerPrefs.SetString(InTaskIds, info);
        Debug.Log("前：" + tasks + "后存储的数据:" + info);

        m_InTaskIdList.Remove(m_DicCurTaskInstace[root].TaskID);
        m_InTaskList.Remove(m_DicCurTaskInstace[root]);
        m_InTaskTypeList.Remove(m_DicCurTaskInstace[root].TaskTypes);
		m_DicCurTaskListObj.Remove(m_DicCurTaskInstace[root].TaskID);
		m_DicTaskTarget.Remove(m_DicCurTaskInstace[root].TaskID);
		m_DicTaskReward.Remove(m_DicCurTaskInstace[root].TaskID);
		m_DicTaskTimeObj.Remove(root);
		m_DicTaskType.Remove(m_DicCurTaskInstace[root].TaskID);

        ClearLocalDataByID(m_DicCurTaskInstace[root].TaskID);
        Destroy(root);

        #region 删除掉的任务附上新的任务
        // Picks one new task whose id and type are not in progress. If none is found, the method
        // returns and the slot stays empty.
        RandomGetTask(true);
        if (m_RandomTaskList.Count == 0) return;
        List<_Task> replacementTasks = new List<_Task>();
        replacementTasks.Add(m_RandomTaskList[m_RandomTaskList.Count - 1]);

        // The pick is added to the in-progress id and type lists before spawning. SpawnTasks then
        // saves it and appends its id to InTaskIds.
        m_InTaskList.Add(m_RandomTaskList[m_RandomTaskList.Count-1]);
        m_InTaskIdList.Add(m_RandomTaskList[m_RandomTaskList.Count - 1].TaskID);
        m_InTaskTypeList.Add(m_RandomTaskList[m_RandomTaskList.Count - 1].TaskTypes);
        GameObject replacementObject = SpawnTasks(replacementTasks, true);
        #endregion

        // Hides every remaining replace button; the flag saved below keeps them hidden on later
        // spawns.
        foreach (var item in m_DicCurTaskListObj)
        {
            if (item.Value.FindChild("ReplaceButton").active)
            {
                item.Value.FindChild("ReplaceButton").active = false;
            }
        }
        Debug.Log("任务替换事件,随机出来的数量:" + m_RandomTaskList.Count);  

		// The prefab root must have a TweenRotation component.
		replacementObject.GetComponent<TweenRotation>().PlayForward();

		// Sorting runs half a second later, so the new object starts its rotation in the recorded
		// slot before objects move to time-sorted slots.
		Invoke("TasksSortByTime", 0.5f);

        PlayerPrefs.SetInt(IsReplaceOKKey, 1);
	} 
    /// <summary>
    /// A missing key reads as 0 (not done), and any non-zero value counts as done.
    /// </summary>
    bool IsReplaceOK()
    {
        int replaceMark = PlayerPrefs.GetInt(IsReplaceOKKey);
        if (replaceMark == 0)
        {
            return false;
        }
        return true;
    
    
    }
    /// <summary>
    /// Each label that is missing under m_ParentTransform only logs an error; the other label is
    /// still handled.
    /// </summary>
    void ShowNoTaskInfo()
    {
        if (m_ParentTransform.FindChild("LabelMsg"))
        {
            m_ParentTransform.FindChild("LabelMsg").gameObject.SetActive(true);
            RedPoint.SetActive(false);
        }
        else
        {
            Debug.LogError("未找到标签LabelMsg");
        }

        if (m_ParentTransform.FindChild("LabelTips"))
        {
            m_ParentTransform.FindChild("LabelTips").gameObject.SetActive(false);
        }
        else
        {
            Debug.LogError("未找到标签LabelTips");
        }   
        Debug.Log("暂无任务");
    }

	/// <summary>
	/// Restores saved tasks first, then either shows them as they are or, on a new day, tops them
	/// up to three from the table.
	/// </summary>
	void Awake()
	{		
		#region 有进行中的任务就显示出来,更新
        GetLocalIDData();

		if (m_InTaskIdList != null && m_InTaskIdList.Count > 0)
		{
			for (int i = 0; i < m_InTaskIdList.Count; i++)
			{
                m_ModelName = "Task_" + m_InTaskIdList[i] + "_";
				m_Task = new _Task();

				m_Task.TaskID = PlayerPrefs.GetString(m_ModelName + "TaskID");
                // Ids whose per-task TaskID key is blank are skipped, so they do not become tasks.
                if (string.IsNullOrEmpty(m_Task.TaskID))
                {
                    m_Task = null;
                    continue;
                }
				m_Task.TaskName = PlayerPrefs.GetString(m_ModelName + "TaskName");
				m_Task.TaskTypes = (TaskType)PlayerPrefs.GetInt(m_ModelName + "TaskTypes");
				m_Task.TaskParameter1 = PlayerPrefs.GetString(m_ModelName + "TaskParameter1");
				m_Task.TaskParameter2 = PlayerPrefs.GetInt(m_ModelName + "TaskParameter2");
                m_Task.TaskRewardType = PlayerPrefs.GetString(m_ModelName + "TaskRewardType");
				m_Task.TaskRewardCount = PlayerPrefs.GetInt(m_ModelName + "TaskRewardCount");
				m_Task.TaskProgress = PlayerPrefs.GetInt(m_ModelName + "TaskProgress");
				// If the saved time cannot be parsed, the error is logged and the task is still
				// added, without a parsed acquire time.
				try
				{
					m_Task.TaskGetTime = DateTime.Parse(PlayerPrefs.GetString(m_ModelName + "TaskGetTime"));
				}
				catch (Exception ex)
				{
					Debug.LogError("m_Task.GetTime 时间转换错误:" + ex.ToString());
				}

				m_InTaskList.Add(m_Task);
                m_InTaskTypeList.Add(m_Task.TaskTypes);
			}
		}
		#endregion

		#region || m_InTaskList.Count < 3 后续操作
        // On a day that is not new, the restored tasks are shown with no refill.
        if (!IsFirstLogin())
		{
			//不是第一次登陆，取得初次随机出来之前在进行中的任务有任务，直接显示该任务
			SpawnTasks(m_InTaskList, false);
		}
		else
		{
            Debug.Log("当天的第一次登陆");
            Debug.Log("正在进行的任务有" + m_InTaskList.Count + "个");

			// With three or more saved tasks, they are shown as they are and placed by acquire
			// time.
			if (m_InTaskList.Count >= 3)
			{
				SpawnTasks(m_InTaskList, false);
				TasksSortByTime();
			}
			else
			{
                // Reads the table without in-progress ids or types, then draws tasks to fill the
                // gaps.
                ReadTxt(false);
                RandomGetTask(false);

				//进行中的任务小于3个，就进行随机任务补充
				if (m_RandomTaskList.Count == 0)
				{
                    ShowNoTaskInfo();
				}
				else
				{
					// RandomGetTask already added its accepted picks to m_InTaskList, and the
					// Contains check keeps them from being added twice. The single-candidate case
					// is added only here.
					for (int i = 0; i < m_RandomTaskList.Count; i++)
					{
						if (!m_InTaskList.Contains(m_RandomTaskList[i]))
						{
							m_InTaskList.Add(m_RandomTaskList[i]);
						}
						else
						{
							Debug.Log("已存在对象：" + m_RandomTaskList[i].TaskID);
						}
					}
					// Spawning also saves every task and writes its id to InTaskIds.
					SpawnTasks(m_InTaskList, false);

				}
			}
		}
		#endregion
        // Checked after every branch, so a day with no saved or drawn tasks shows the empty
        // message.
        if (m_InTaskList.Count == 0)
        {
            ShowNoTaskInfo();   
            Debug.Log("暂无任务");
        }


    }
    
    /// <summary>
    /// 任务界面外门调用实现任务第一次随机出来
    /// </summary>
    public void FirstCall() 
    {
        // Follows Awake's new-day branch. In the fewer-than-three case it only merges the drawn
        // tasks into m_InTaskList; nothing here instantiates or saves them.
        Debug.Log("当天的第一次登陆");
        Debug.Log("正在进行的任务有" + m_InTaskList.Count + "个");

        if (m_InTaskList.Count >= 3)
        {
            Debug.Log("当前进行的任务数量>=3");
            SpawnTasks(m_InTaskList, false);
            TasksSortByTime();
        }
        else
        {
            Debug.Log("当前进行的任务数量小于3");
            ReadTxt(false);
            RandomGetTask(false);

            //进行中的任务小于3个，就进行随机任务补充
            if (m_RandomTaskList.Count == 0)
            {
                ShowNoTaskInfo();
            }
            else
            {
                for (int i = 0; i < m_RandomTaskList.Count; i++)
                {
                    Debug.Log("m_RandomTaskList ID：" + m_RandomTaskList[i].TaskID);
                    if (!m_InTaskList.Contains(m_RandomTaskList[i]))
                    {
                        m_InTaskList.Add(m_RandomTaskList[i]);
                    }
                    else
                    {
                        Debug.Log("已存在该任务:" + m_RandomTaskList[i].TaskID);
                    }
                }
                Debug.Log("m_InTaskList数量：" + m_InTaskList.Count);
            }
        }
    }

    /// <summary>
    /// Zero means spawned tasks use the m_TaskPos slots; ReplaceTaskOnClick sets it to the slot of
    /// the task being replaced.
    /// </summary>
    public Vector3 m_CurReplacePos = Vector3.zero;
	void Update()
	{
		// Polls every 50 frames instead of every frame, so PlayerPrefs progress written elsewhere
		// shows up within about 50 frames.
		if(Time.frameCount % 50 == 0)
		{
			ListenerTaskProgress();
			GetCompleteTaskIds();
		}
	}
}
