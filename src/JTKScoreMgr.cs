/*
 * Shows the best score stored under MaxJTKScoreKey when the scene starts, or " 0" when nothing is
 * saved.
 */
using UnityEngine;

public class JTKScoreMgr : MonoBehaviour {

	public UILabel m_DekaronCount;
	public UILabel m_MaxShotDownCount;
	public GameObject m_War;

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt(Global.MaxJTKScoreKey) == 0)
		{
			m_MaxShotDownCount.text = " 0";
		}else{
			m_MaxShotDownCount.text ="击落"+PlayerPrefs.GetInt(Global.MaxJTKScoreKey)+"架敌机";
		}
	}
}
