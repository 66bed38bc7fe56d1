/*
 * Plain data record holding a combo rank, a count and a required continue time.
 */
using UnityEngine;

public class CombosRank  {

	public int Rank;
	public int Count;
	public int NeedContinueTime;
}
