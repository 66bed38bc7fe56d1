using UnityEngine;

public class _InstanceForm {

	public string InstanceID;				//关卡ID
	public string InstanceName;				//关卡名
	public int SceneID;						//场景ID
	/// <summary>
	/// This is null when the level's reward cell is empty; otherwise each row is one pair.
	/// </summary>
	public int[,] VictoryReward;				//胜利奖励
	public int HowVictory;					//胜利方式
	public int HowFailed;					//失败方式
	public float CheckpointTime;				//关卡时间
	public int BloodScore;					//血量积分
	/// <summary>
	/// Its length equals the number of comma-separated entries in the row.
	/// </summary>
	public int[] EnemyWhere;					//敌机场次
	public int ScenceImageID ;					//地图ID
	public int UnLockPlane ;					//解锁飞机
	public int[] HowStars = new int[3];					//获得星星数的方式 
	public int getNumber;						//通关点数
}
