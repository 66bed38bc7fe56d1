/*
 * Shows the new-player masks and hand icons only while the "OnceIn" preference is 0. Otherwise it
 * writes "onceIn" as 1 and hides all of them.
 */
using UnityEngine;

public class NewBeeGuide : MonoBehaviour {
	
	public GameObject m_Mask1;
	public GameObject m_Mask2;
	public GameObject m_Mask3;
	public GameObject[] m_HandIcon;
	
	void Awake () 
	{
		if(PlayerPrefs.GetInt("OnceIn")==0)
		{
			Debug.Log("开始新手引导............................");
		}
		else
		{
			PlayerPrefs.SetInt("onceIn",1);
			m_Mask1.SetActive(false);
			m_Mask2.SetActive(false);
			m_Mask3.SetActive(false);
			for(int i=0;i<m_HandIcon.Length;i++)
			{
				m_HandIcon[i].SetActive(false);
			}
		}
	}
	

}
