/*
 * Loads whitespace-separated text tables from Resources at Awake and stores the parsed records in
 * static collections on BaseState: planes, battle events, stages, shop goods and combo ranks. Each
 * loader sets TXT_Name and calls DuQu3 to fill the shared rows array. It then walks rows from
 * index 1, skips rows of one cell or fewer, parses cells by fixed column and adds one record per
 * row. Since every DuQu3 call overwrites TXT_Name and rows, a loader must finish with rows before
 * the next starts. A non-integer cell where int.Parse is used throws out of Awake, so the loads
 * after it never run.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class ReadDataInTxt : MonoBehaviour {
	public string TXT_Name;
	private TextAsset binAsset;
	
	private string[] lineArray;
	/// <summary>
	/// Cells of the last table read, indexed [line][column]; replaced on each DuQu3 call.
	/// </summary>
	private string[][] rows;
	
	
	
	
	private void Awake()
	{
		// The plane table loads first, so BaseState.OnlyOneInit at its end runs before the battle,
		// stage, shop and combo tables exist.
		GetInstancePlaneTest ();

		GetBattleDada ();
		GetInstance ();
		GetShopData ();
		
		GetCombosRank ();
	}

	private void GetCombosRank()
	{
		TXT_Name = "FormCombosRank";
		
		DuQu3 ();

		int rowCount = rows.Length ;
		for(int i = 1;i<rowCount;i++)
		{
			// Skips blank lines: an empty line splits to a single empty cell, so its Length is 1.
			if (rows[i].Length>1)
			{
				CombosRank combosRank = new CombosRank();
				
				combosRank.Rank = int.Parse (rows[i][0]);
				combosRank.Count = int.Parse (rows[i][1]);
				combosRank.NeedContinueTime = int.Parse (rows[i][2]);
				
				// On a duplicate rank the first row is kept and later ones are dropped without
				// notice.
				if(!BaseState.m_DicCRs.ContainsKey(combosRank.Rank))
				{
					BaseState.m_DicCRs.Add(combosRank.Rank,combosRank);
				}
			}
		}
		
	}
	/// <summary>
	/// 商店数据读入.
	/// </summary>
	private void GetShopData()
	{
		TXT_Name = "FormShop";
		DuQu3 ();//获取txt数据
		
		int rowCount = rows.Length ;
		for(int i = 1;i<rowCount;i++)
		{
			if (rows[i].Length>1)
			{
				_ShopGoods sg = new _ShopGoods();

				sg.GoodsID = rows[i][0].Trim();
				sg.GoodsType = rows[i][1];
				sg.GoodsNumber = int.Parse (rows[i][2]);
				sg.GoodsPrices = int.Parse (rows[i][3]);
				

				// Appended without a duplicate check, so each call of this method adds the whole
				// table to BaseState.SGs again.
				BaseState.SGs.Add(sg);
			}
		}
		

	}
	/// <summary>
	/// 读取TXT文件.
	/// </summary>
	private void DuQu3()
	{
		binAsset = Resources.Load(TXT_Name,typeof(TextAsset))as TextAsset;
		// Lines are split on carriage return only; the line feed after it stays at the start of
		// the next line and is removed by Trim below, so a CR LF file yields one entry per line,
		// while a file with bare LF endings yields a single line.
		lineArray = binAsset.text.Split("\r"[0]);
		

		for (int i = 0; i < lineArray.Length; i++)
		{
			
			// Runs of spaces or tabs collapse to one space so Split(' ') gives one cell per
			// column; an empty field therefore vanishes and later columns shift left, e.g. 5, two
			// tabs, 7 becomes "5 7".
			lineArray[i] = Regex.Replace(lineArray[i].Trim(), "\\s+", " ");
		}
		
		
		rows = new string[lineArray.Length][];
		for (int i = 0; i < lineArray.Length; i++)
		{
			rows[i] = lineArray[i].Split(' ');
		}
		
		// rows[0] is the header row, which every reader skips by starting at index 1.
		LogMgr.Log ("行数="+rows.Length+"___列数="+rows[0].Length);
	}
	
	
	public void GetInstancePlaneTest()
	{
		TXT_Name = "FormPlane";

		DuQu3 ();
		int rowCount = rows.Length ;
		for(int i = 1;i<rowCount;i++)
		{
			if (rows[i].Length>1)
			{
				_AircraftProperty air = new _AircraftProperty();
				
				air.PlaneID = rows[i][0].Trim();
				air.PlaneName = rows[i][1];
				// Column 2 is not read; CurLevel always starts at 1 whatever IniLevel holds.
				air.IniLevel = int.Parse (rows[i][3]);
				air.CurLevel = 1;
				air.MaxLevel = int.Parse (rows[i][4]);
				air.GunBaseDamage = int.Parse (rows[i][5]);
				air.GunGrowingDamage = int.Parse (rows[i][6]);
				air.DDBaseDamage = int.Parse (rows[i][7]);
				air.DDGrowingDamage = int.Parse (rows[i][8]);
				air.BaseTargeting = int.Parse (rows[i][9]);
				air.GrowingTargeting = int.Parse (rows[i][10]);
				air.BaseDurable = int.Parse (rows[i][11]);
				air.GrowingDurable = int.Parse (rows[i][12]);
				air.SelfScore = int.Parse (rows[i][13]);

				
				// Columns 14 to 16 are optional; a row ending at column 13 keeps the default
				// PurchasePrice, Upgrade and UpBombTime.
				if(rows[i].Length>14&&rows[i][14].Length>0)
				{
					string[] purchaseprice = rows[i][14].Split(","[0]);
				
					air.PurchasePrice[0] = int.Parse (purchaseprice[0]);
					air.PurchasePrice[1] = int.Parse (purchaseprice[1]);
				}
				
				if(rows[i].Length>15&&rows[i][15].Length>0)
				{
					// Pairs joined by '|', e.g. "10,500|20,900" fills Upgrade[0] with 10,500 and
					// Upgrade[1] with 20,900; Upgrade has four rows, so a fifth pair throws.
					string[] upgrade = rows[i][15].Split('|');
					
					for (int yg = 0;yg<upgrade.Length ;yg++ )
					{
						string[] step = upgrade[yg].Split (',');
						air.Upgrade[yg,0] = int.Parse (step[0]);
						air.Upgrade[yg,1] = int.Parse (step[1]);
						
					}
				}
				
				if(rows[i].Length>16&&rows[i][16].Length>0)
				{
					air.UpBombTime = int.Parse(rows[i][16]);
				}

				if(!BaseState.dicPlanes.ContainsKey(air.PlaneID))
				{
					BaseState.dicPlanes.Add(air.PlaneID,air);
				}
			}
		}
		// Runs once every plane row has been added to BaseState.dicPlanes.
		BaseState.OnlyOneInit ();
	}
	
	/// <summary>
	/// Same parse as GetInstancePlaneTest for columns 0 to 13 only, without the optional columns or
	/// the OnlyOneInit call; Awake does not call it.
	/// </summary>
	public void GetInstancePlane()
	{

		TXT_Name = "FormPlane";

		DuQu3 ();

		int rowCount = rows.Length ;
		for(int i = 1;i<rowCount;i++)
		{
			if (rows[i].Length>1)
			{
				_AircraftProperty air = new _AircraftProperty();
				
				air.PlaneID = rows[i][0].Trim();
				air.PlaneName = rows[i][1];
				air.IniLevel = int.Parse (rows[i][3]);
				air.CurLevel = 1;
				air.MaxLevel = int.Parse (rows[i][4]);
				air.GunBaseDamage = int.Parse (rows[i][5]);
				air.GunGrowingDamage = int.Parse (rows[i][6]);
				air.DDBaseDamage = int.Parse (rows[i][7]);
				air.DDGrowingDamage = int.Parse (rows[i][8]);
				air.BaseTargeting = int.Parse (rows[i][9]);
				air.GrowingTargeting = int.Parse (rows[i][10]);
				air.BaseDurable = int.Parse (rows[i][11]);
				air.GrowingDurable = int.Parse (rows[i][12]);
				air.SelfScore = int.Parse (rows[i][13]);

				if(!BaseState.dicPlanes.ContainsKey(air.PlaneID))
				{
					BaseState.dicPlanes.Add(air.PlaneID,air);
				}
			}
		}
	}
	
	/// <summary>
	/// 获取任务数据.
	/// </summary>
	public void GetTaskData()
	{

	}
	
	/// <summary>
	/// 读入战斗事件数据.
	/// </summary>
	public void GetBattleDada()
	{
		TXT_Name = "FormBattle";
		DuQu3 ();//获取txt数据
		
		int rowCount = rows.Length ;
		
		for(int i = 1;i<rowCount;i++)
		{
			if (rows[i].Length>1)
			{
				_BattleData battleData = new _BattleData();
				battleData.EnemyActionID = rows[i][0].Trim();
				battleData.EnemyInTime = int.Parse (rows[i][1]);
				
				// Spawn position as "x,y,z"; fewer than three values throws, extra values are
				// ignored.
				string[] coordinates = rows[i][2].Split(","[0]);//敌机出现坐标
				for (int y=0;y<3;y++)
				{
					battleData.EnemyVector3[y] = int.Parse (coordinates[y]);
				}
				
				// Only the value 1 means true; any other integer gives false.
				battleData.IsDDShoot = (int.Parse (rows[i][3])==1)?true:false;
				battleData.IsGunShoot = (int.Parse (rows[i][4])==1)?true:false;
				
				
				battleData.RouteNum = int.Parse (rows[i][5]);
				battleData.EndPoint = int.Parse (rows[i][6]);
				battleData.EnemyNum = int.Parse (rows[i][7]);
				battleData.PlaneID = int.Parse (rows[i][8]);
				
				if(!BaseState.dicBattle.ContainsKey(battleData.EnemyActionID))
				{
					BaseState.dicBattle.Add(battleData.EnemyActionID,battleData);
				}
			}
		}
	}
	
	/// <summary>
	/// 载入关卡数据.
	/// </summary>
	public void GetInstance()
	{
		TXT_Name = "FormInstance";
		DuQu3 ();//获取txt数据
		
		int rowCount = rows.Length ;
		
		for(int i = 1;i<rowCount;i++)
		{
			if (rows[i].Length>1)
			{
				_InstanceForm ins = new _InstanceForm();
				
				ins.InstanceID = rows[i][0].Trim();
				ins.InstanceName = rows[i][1].Trim();
				
				if(rows[i][2].Length>0)
				{
					ins.SceneID = int.Parse (rows[i][2]);
				}

				if(rows[i][3].Length>0)
				{
					
					string[] reward = rows[i][3].Split('|');
					List<int> Lreward = new List<int>();					
					for (int yg = 0;yg<reward.Length ;yg++ )
					{
						int reward1 = int.Parse (reward[yg].Split (',')[0]);
						int reward2 = int.Parse (reward[yg].Split (',')[1]);
						
						Lreward.Add(reward1);
						Lreward.Add(reward2);
					}
					int[] reward_temp = Lreward.ToArray();
					
					// The flat list built from "a,b|c,d" is copied row by row: index yg goes to
					// row yg/2, column yg%2, so "1,100|2,50" gives {{1,100},{2,50}}.
					ins.VictoryReward = new int[reward_temp.Length/2,2];
					for (int yg=0;yg<reward_temp.Length;yg++)
					{
						ins.VictoryReward[yg/2,yg%2] = reward_temp[yg];
					}
				}
				
				
				ins.HowVictory = int.Parse (rows[i][4]);
				ins.HowFailed = int.Parse (rows[i][5]);
				ins.CheckpointTime = int.Parse (rows[i][6]);
				ins.BloodScore = int.Parse (rows[i][7]);
				
				string[] listenemy = rows[i][8].Split(","[0]);
				ins.EnemyWhere = new int[listenemy.Length];
				for (int yg=0;yg<listenemy.Length;yg++)
				{
					ins.EnemyWhere[yg] = int.Parse (listenemy[yg]) ;
				}				
				ins.UnLockPlane = int.Parse (rows[i][9]);

				string[] star = rows[i][10].Split(","[0]);
				for (int yg=0;yg<3;yg++)
				{
					ins.HowStars[yg] = int.Parse (star[yg]) ;
				}

				ins.getNumber = int.Parse (rows[i][11]);
				
				if(!BaseState.dicInstance.ContainsKey(ins.InstanceID))
				{
					BaseState.dicInstance.Add(ins.InstanceID,ins);
				}
			}
		}
		
		// Global.s_Instance now refers to the same dictionary object as BaseState.dicInstance, not
		// a copy.
		Global.s_Instance.m_DicInstance = BaseState.dicInstance;
	}
}
