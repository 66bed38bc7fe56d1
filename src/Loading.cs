/*
 * Rotates which of three background objects the loading screen shows on each visit, then loads the
 * next scene asynchronously and shows its progress on this object's sprite. Start reads and
 * advances the "CurLoadingBg" preference and starts LoadLevel, which stores the AsyncOperation
 * that Update reads every frame.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	/// <summary>
	/// 是否初始化设置
	/// </summary>
	public bool m_IsReset;
	public GameObject[] m_CurBgs;
	UISprite m_Progress;
	public Transform m_ProgressFX;
	public AsyncOperation async;
	public int progress;
	
	public float m_Var;
	
	void Start () 
	{
		// When set, the stored position is cleared, so the background that is active in the scene
		// becomes the starting one.
		if(m_IsReset)
		{
			PlayerPrefs.SetInt("CurLoadingBg",0);
		}
		m_Progress=GetComponent<UISprite>();

		if(PlayerPrefs.GetInt("CurLoadingBg")!=0)
		{
			int curLoadingBg=PlayerPrefs.GetInt("CurLoadingBg");
			int indexA=curLoadingBg,indexB=curLoadingBg,indexC=curLoadingBg;
			bool activeA=false,activeB=false,activeC=false;
			// The stored value is the 1-based position of the background to show. 1 shows element
			// 1, 2 shows element 2 and 3 shows element 0, and each case stores the next value,
			// giving 1→2→3→1. Elements 0 to 2 are always touched, so m_CurBgs needs at least
			// three.
			switch(curLoadingBg)
			{
			   //当前显示下一张
			   case 1:
				activeA=false;
				activeB=true;
				activeC=false;
				indexA=indexA-1;
				indexB=indexB;
				indexC=indexC+1;
				PlayerPrefs.SetInt("CurLoadingBg",indexB+1);
			    break;
			  //当前显示下两张
			  case 2:
				activeA=false;
				activeB=false;
				activeC=true;
				indexA=indexA-2;
				indexB=indexB+-1;
				indexC=indexC;
				PlayerPrefs.SetInt("CurLoadingBg",indexC+1);
			  break;
			  //当前显示第一张
			  case 3:
				activeA=true;
				activeB=false;
				activeC=false;
				indexA=indexA-3;
				indexB=indexB+-2;
				indexC=indexC+-1;
				PlayerPrefs.SetInt("CurLoadingBg",indexA+1);
			  break;
			}
			m_CurBgs[indexA].SetActive(activeA);
			m_CurBgs[indexB].SetActive(activeB);
			m_CurBgs[indexC].SetActive(activeC);
		}
		else
		{
			// Records the 1-based position of the active background. If several are active, the
			// last one wins.
			for(int i=1;i<m_CurBgs.Length+1;i++)
			{
				if(m_CurBgs[i-1].activeSelf)
				{
					Debug.Log("当前CurLoadingBg="+i);
					PlayerPrefs.SetInt("CurLoadingBg",i);
				}
			}
		}
		StartCoroutine (LoadLevel());
	}
	
	IEnumerator LoadLevel() 
	{
		// Falls back to "VisitPlane" when there is no Global instance or no scene name.
		if(Global.s_Instance && Global.s_Instance.CurLoadSceneName!=null)
		{
			async = Application.LoadLevelAsync (Global.s_Instance.CurLoadSceneName);
		}
		else
		{
			async = Application.LoadLevelAsync ("VisitPlane");
		}
		yield return async;
	}
	
	void Update () {
		// Both follow the same 0..1 value, so 0.9 gives a progress of 90.
		m_Progress.fillAmount=async.progress;
		progress = (int) (async.progress* 100f);
	}
}
