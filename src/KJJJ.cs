/*
 * Switches among three tabs. Each button calls CJK, which resets all six sprites to their plain
 * names. Then, based on the clicked button's name, it sets LabelScorll.m_CurDragObj, activates one
 * of three label objects and highlights that tab. Start looks up "Label_Scroll" by name and
 * highlights the first tab without touching the labels.
 */
using UnityEngine;

public class KJJJ : MonoBehaviour {

	public GameObject Btn_C;
	public GameObject Btn_J;
	public GameObject Btn_K;
	
	public GameObject m_JTKLabel;
	public GameObject m_JTKFXYLabel;
	public GameObject m_ZGKJLabel;
	
	private string buttonName;
	private LabelScorll labelScroll;
	
	
	public UISprite spriteCB;
	public UISprite spriteCF;
	public UISprite spriteJB;
	public UISprite spriteJF;
	public UISprite spriteKB;
	public UISprite spriteKF;
	// Use this for initialization
	void Start () {
		labelScroll = GameObject.Find("Label_Scroll").GetComponent<LabelScorll>();
		UIEventListener.Get(Btn_C).onClick = CJK;
		UIEventListener.Get(Btn_J).onClick = CJK;
		UIEventListener.Get(Btn_K).onClick = CJK;
		spriteCB.spriteName="Btn_background_Down";
		spriteCF.spriteName="Btn_CAF_D";
		
	}
	/// <summary>
	/// The indices do not follow button order: CAF sets 0, JJJ sets 2 and King sets 1. Any other
	/// name leaves all tabs plain and the labels unchanged.
	/// </summary>
	void CJK(GameObject go){
		spriteCB.spriteName="Btn_Background";
		spriteCF.spriteName="BtnLable_CAF";
		spriteJB.spriteName="Btn_Background";
		spriteJF.spriteName="BtnLabel_JJJ";
		spriteKB.spriteName="Btn_Background";
		spriteKF.spriteName="BtnLable_King";
		buttonName = go.transform.name;
		if(buttonName.Equals("Button_CAF")){
			LabelScorll.m_CurDragObj = 0;
			m_JTKLabel.SetActive(false);m_JTKFXYLabel.SetActive(false);m_ZGKJLabel.SetActive(true);
			spriteCB.spriteName="Btn_background_Down";
			spriteCF.spriteName="Btn_CAF_D";
		}else if(buttonName.Equals("Button_JJJ")){
			LabelScorll.m_CurDragObj = 2;
			m_JTKLabel.SetActive(false);m_JTKFXYLabel.SetActive(true);m_ZGKJLabel.SetActive(false);
			spriteJB.spriteName="Btn_background_Down";
			spriteJF.spriteName="Btn_JJJ_D";
		}else if(buttonName.Equals("Button_King")){
			LabelScorll.m_CurDragObj = 1;
			m_JTKLabel.SetActive(true);m_JTKFXYLabel.SetActive(false);m_ZGKJLabel.SetActive(false);
			spriteKB.spriteName="Btn_background_Down";
			spriteKF.spriteName="Btn_King_D";
		}
		// Called after m_CurDragObj is set, so the drag handler sees the new index; the delta is
		// zero, so nothing scrolls before the bar goes back to the top.
		labelScroll.OnDragEvent(null,new Vector2(0,0));
		
	}
}
