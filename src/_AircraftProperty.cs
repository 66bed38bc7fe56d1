/*
 * Plain data records: _AircraftProperty holds one parsed row of the plane table, and LocalAircraft
 * the current values of one upgraded aircraft.
 */
using UnityEngine;

public class _AircraftProperty 
{
	public string PlaneID;
	public string PlaneName;
	public int IniLevel ;
	public int CurLevel ;
	public int MaxLevel ;
	public float GunBaseDamage ;
	public float GunGrowingDamage ;
	public float DDBaseDamage ;
	public float DDGrowingDamage ;
	public float BaseTargeting ;
	public float GrowingTargeting ;
	public float BaseDurable ;
	public float GrowingDurable ;
	public float SelfScore ;
	public float UpBombTime;
	/// <summary>
	/// PurchasePrice and Upgrade are preallocated so the loader writes into them directly; Upgrade
	/// fits four pairs at most.
	/// </summary>
	public int[] PurchasePrice = new int[2];
	public int[,] Upgrade = new int[4,2];
}
/// <summary>
/// 存入本地经过升级的飞机数据
/// </summary>
public class LocalAircraft
{
	public string ID{get;set;}
	public int CurLevel{get;set;}
	public float CurDurable {get;set;}
	public float CurMachineGun {get;set;}
	public float CurMissile {get;set;}
	public float CurAim {get;set;}
}
