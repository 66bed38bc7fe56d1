/*
 * Plain data record for one achievement: its condition, target count, reward and current progress.
 */
using UnityEngine;
public class Achievement  {

	public string ID;
	public string Name;
	public IconType IconType;
	public string ConditionsType;
	public int TargetCount;
	public string RewardType;
	public int RewardCount;
	public int Progress;
	
}
