using UnityEngine;
using System;
public class _Task
{
	public string TaskID;                         //任务ID
    public string TaskName;					//任务名称
	public TaskType TaskTypes;					//任务类型
	public int TaskProgress;					//任务进度曾
    public string TaskParameter1;				//任务参数1
    public int TaskParameter2;					//任务参数2
    public string TaskRewardType ;				//奖励类型
    public int TaskRewardCount ;				//奖励数目
    /// <summary>
    /// This is readonly, so every task reports 5.
    /// </summary>
    public readonly int ColumCount = 5;			//记录的最大一个参数的值
	/// <summary>
	/// The default is set when the task object is created, not when the task is taken.
	/// </summary>
	public DateTime TaskGetTime = DateTime.Now;				//任务领取时间
   
}
