using UnityEngine;

public class _BattleData
{
	public string EnemyActionID ;			//敌机ID
	public float EnemyInTime;				//出现时间
	/// <summary>
	/// The position is stored as x, y and z integers rather than as a Vector3.
	/// </summary>
	public int[] EnemyVector3 = new int[3];			//敌机出现位置

	public bool IsDDShoot;					//是否可以被攻击
	public bool IsGunShoot;					//是否可以被击毁
	public int RouteNum;					//路线
	public int EndPoint;					//终止点
	public int EnemyNum;					//敌机数量
	public int PlaneID;						//飞机类型
}
