/*
 * Moves one of three transforms up or down in fixed steps while this object is dragged, and keeps
 * a UIScrollBar at that transform's Y divided by m_MaxY. OnChangeValue maps the bar value back to
 * a Y. On each drag, the static m_CurDragObj picks the target and its range.
 */
using UnityEngine;

public class LabelScorll : MonoBehaviour {

	public float m_MaxY;

	public float m_MinY;

	public float m_Speed = 3;

	public Transform m_OnDragZGKJ;

	public Transform m_OnDragJTK;

	public Transform m_OnDragJTKFXY;

	public UIScrollBar m_CurProgress;
	
	private Transform m_CurDragTran;
	
	/// <summary>
	/// Values 0 to 2 pick a target; any other value keeps the last target and range.
	/// </summary>
	public static int m_CurDragObj = 0;

	void Start()
	{
		UIEventListener.Get(gameObject).onDrag = OnDragEvent;
		
		m_CurDragTran = m_OnDragZGKJ;
		m_CurDragObj = 0;
		
		m_MaxY = 1000;

		m_MinY = 30;
			
		
	}

	public void OnChangeValue()
	{
		
		// A bar value of 0.5 with m_MaxY 1000 gives Y 500.
		m_CurDragTran.localPosition = new Vector3(m_CurDragTran.localPosition.x,m_CurProgress.value * m_MaxY,0);
	}

	public void OnDragEvent(GameObject go, Vector2 delta)
	{
			
		switch(m_CurDragObj)
		{
		case 0:
			m_MaxY = 1000;

			m_MinY = 30;
			
			m_CurDragTran = m_OnDragZGKJ;
			break;
		case 1:
			m_MaxY = 1280;

			m_MinY = 30;
			
			m_CurDragTran = m_OnDragJTK;
			break;
		case 2:
			m_MaxY = 2100;

			m_MinY = -20;
			
			m_CurDragTran = m_OnDragJTKFXY;
			break;
		
		}
		
		
			// Only the sign of delta.y counts, and the bound is checked before stepping, so Y can
			// overshoot by one step: 999 + 3 gives 1002.
			if(delta.y < 0)
			{
				if(m_CurDragTran.localPosition.y >= m_MinY)
				{
					m_CurDragTran.localPosition += new Vector3(0,-m_Speed,0);
					
					m_CurProgress.value = m_CurDragTran.localPosition.y / m_MaxY;
					
					Debug.Log("进度1："+m_CurProgress.value);
				}
			}else if(delta.y > 0){
					if(m_CurDragTran.localPosition.y <= m_MaxY)
				{
					
					m_CurDragTran.localPosition += new Vector3(0,m_Speed,0);
					
					m_CurProgress.value = m_CurDragTran.localPosition.y / m_MaxY;
					
					Debug.Log("进度2："+m_CurProgress.value);
				}
			}
		
		if(go == null)
		{
			
			m_CurProgress.value = 0;
			
			
			m_CurProgress.value = m_CurDragTran.localPosition.y / m_MaxY;
		}	
		
		Debug.Log("当前拖拽的对象: "+ m_CurDragObj + " VALUE: " + m_CurProgress.value + "  YYY: " +m_CurDragTran.localPosition.y);
	}	
}
