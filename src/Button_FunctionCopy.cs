/*
 * Runs a menu scene: it binds click handlers to NGUI buttons, switches screens by moving panel
 * transforms on or off screen, and steps through a carousel of planes. Start must call init before
 * any click, because ShowPanelPos finds panels through m_dictionary. The carousel index curXB is
 * shared by VisitL, VisitR, viewLR and selectBattle. selectBattle copies the chosen plane and
 * stage into BaseState statics and then loads the battle level.
 */
using UnityEngine;
using System.Collections.Generic;

public class Button_FunctionCopy : MonoBehaviour {

	/// <summary>
	/// Maps a button-name suffix such as "Shop" to the panel it opens; init fills it and
	/// ShowPanelPos reads it.
	/// </summary>
	public Dictionary<string,GameObject> m_dictionary;
	private string nameOfPanel;
	
	public GameObject btnStart;
	public GameObject btnBuy;
	public GameObject unLock;
	public GameObject btnUp;
	public GameObject btnL;
	public GameObject btnR;
	public GameObject childP;
	public GameObject childOldP;
	public GameObject[] Planes;
	public UIProgressBar JQ;
	public UIProgressBar DD;
	public UIProgressBar MZ;
	public UIProgressBar NJ;
	public UI_ViewDur JQQ;
	public UI_ViewDur DDD;
	public UI_ViewDur MZZ;
	public UI_ViewDur NJJ;

	public UILabel PlaneName;
	/// <summary>
	/// Divisors that turn a plane's raw stats into progress-bar fractions, e.g. a GunBaseDamage of
	/// 13 divided by 26 gives a bar value of 0.5.
	/// </summary>
	float SuperPlaneJ = 26;
	float SuperPlaneD = 70;
	float SuperPlaneM = 32;
	float SuperPlaneN = 190;

	/// <summary>
	/// Index into Planes of the plane parented under childP; it starts at 0, and VisitL and VisitR
	/// keep it within 0..maxPlaneNum.
	/// </summary>
	int curXB;
	int maxPlaneNum;

	public GameObject btnShop;
	public GameObject btnKJJJ;
	public GameObject btnTask;
	public GameObject btnRank;
	public GameObject btnSelectStart;
	public GameObject btnKing;
	public GameObject btnSeting;
	public GameObject btnAchieve;

	public GameObject btnSelectBattleK;
	public GameObject btnSelectBattle;
	public GameObject btnSelectBattle1;
	public GameObject btnSelectBattle2;


	public GameObject btnBack;
	public GameObject btnBackS;
	public GameObject btnBackA;
	public GameObject btnBackR;
	public GameObject btnBackT;
	public GameObject btnBackSH;
	public GameObject btnBackB;
	public GameObject btnBackSM;

	public GameObject btnBackG;


	public GameObject Null_Back;


	public GameObject Panel_CAFI;
	public GameObject Panel_Shop;
	public GameObject Panel_Task;
	public GameObject Panel_Rank;
	public GameObject Panel_SelectMode;
	public GameObject Panel_SelectBattle;
	public GameObject Panel_Seting;
	public GameObject Panel_Achieve;
	public GameObject Panel_GoldenHelmet;

	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so this must run once; Start is its only caller.
	/// The Achieve panel starts inactive, and ShowPanelPos activates it again when that panel is
	/// opened.
	/// </summary>
	void init(){
		m_dictionary=new Dictionary<string, GameObject>();
		m_dictionary.Add("CAFI",Panel_CAFI);
		m_dictionary.Add("Shop",Panel_Shop);
		m_dictionary.Add("Task",Panel_Task);
		m_dictionary.Add("Rank",Panel_Rank);
		m_dictionary.Add("SelectMode",Panel_SelectMode);
		m_dictionary.Add("Seting",Panel_Seting);
		m_dictionary.Add("Achieve",Panel_Achieve);
		Panel_Achieve.SetActive(false);
	}

	// Use this for initialization
	void Start () {
		// Overwrites the "status" preference with the same fixed string on every Start.
		PlayerPrefs.SetString("status","1234,5678,9");
		init();
		#region 绑定按钮实践
		// A chained assignment yields the assigned value, so both buttons get selectMode; the same
		// pattern gives four buttons selectBattle below.
		UIEventListener.Get (btnKing).onClick = 
			UIEventListener.Get (btnSelectStart).onClick = selectMode;

		UIEventListener.Get (btnSelectBattleK).onClick =
			UIEventListener.Get (btnSelectBattle2).onClick =
			UIEventListener.Get (btnSelectBattle1).onClick =
				UIEventListener.Get (btnSelectBattle).onClick = selectBattle;

		UIEventListener.Get (btnL).onClick = VisitL;
		UIEventListener.Get (btnR).onClick = VisitR;
		
		UIEventListener.Get(unLock).onClick = UnLock;
		#endregion
		#region Back 按钮事件绑定
		// Every back button shares ShowPanelPos, which recognises them because the part of their
		// name after the first seven characters is "Back".
		UIEventListener.Get(btnBackS).onClick = 
			UIEventListener.Get(btnBackA).onClick = 
				UIEventListener.Get(btnBackR).onClick = 
					UIEventListener.Get(btnBackT).onClick =
						UIEventListener.Get(btnBackSH).onClick = 
							UIEventListener.Get(btnBackB).onClick =
								UIEventListener.Get(btnBackSM).onClick = 
									UIEventListener.Get(btnBack).onClick = ShowPanelPos;
		
		// This back button alone returns to the select-mode panel through ShowPanelPos2 instead.
		UIEventListener.Get(btnBackG).onClick =   ShowPanelPos2;
		#endregion
		#region 功能按钮事件绑定
		UIEventListener.Get (btnStart).onClick = ShowPanelPos;
		UIEventListener.Get (btnKJJJ).onClick = ShowPanelPos;
		UIEventListener.Get (btnShop).onClick = ShowPanelPos;
		UIEventListener.Get (btnRank).onClick = ShowPanelPos;
		UIEventListener.Get (btnTask).onClick = ShowPanelPos;
		
		UIEventListener.Get (btnSeting).onClick = ShowPanelPos;
		UIEventListener.Get (btnAchieve).onClick = ShowPanelPos;

		#endregion
		// With an empty Planes array, maxPlaneNum is -1 and the Planes[curXB] lookup on the next
		// line throws.
		maxPlaneNum = Planes.Length-1;
		Planes[curXB].transform.localPosition = new Vector3(0,0,0);
		Planes[curXB].transform.parent = childP.transform;
		viewLR();
	}
	/// <summary>
	/// Moves an arrow to y 1000 when it cannot step further, e.g. btnL at index 0 and btnR at the
	/// last index. It then fills the four bars and the name from BaseState.dicPlanes, keyed by the
	/// plane GameObject's name. CurLevel 0 brings unLock and btnBuy on screen and moves btnUp and
	/// btnStart away; any other level does the reverse.
	/// </summary>
	void viewLR(){
		if(curXB <= 0){
			btnL.transform.localPosition = new Vector3(0,1000,0);
			btnR.transform.localPosition = new Vector3(0,0,0);
		}else if(curXB >= maxPlaneNum){
			btnL.transform.localPosition = new Vector3(75,0,0);
			btnR.transform.localPosition = new Vector3(0,1000,0);
		}else{
			btnL.transform.localPosition = new Vector3(75,0,0);
			btnR.transform.localPosition = new Vector3(0,0,0);
		}
		if(curXB <= maxPlaneNum && curXB >=0){
			JQ.value = BaseState.dicPlanes[Planes[curXB].name].GunBaseDamage/SuperPlaneJ;
			DD.value = BaseState.dicPlanes[Planes[curXB].name].DDBaseDamage/SuperPlaneD;
			MZ.value = BaseState.dicPlanes[Planes[curXB].name].BaseTargeting/SuperPlaneM;
			NJ.value = BaseState.dicPlanes[Planes[curXB].name].BaseDurable/SuperPlaneN;
			PlaneName.text = BaseState.dicPlanes[Planes[curXB].name].PlaneName;
			if(BaseState.dicPlanes[Planes[curXB].name].CurLevel==0){
				btnUp.transform.localPosition = new Vector3(-460,-500,0);
				btnStart.transform.localPosition = new Vector3(0,-530,0);
				unLock.transform.localPosition = new Vector3(-460,100,0);
				btnBuy.transform.localPosition = new Vector3(0,30,0);
			}else{
				btnUp.transform.localPosition = new Vector3(-460,100,0);
				btnStart.transform.localPosition = new Vector3(0,30,0);
				unLock.transform.localPosition = new Vector3(-460,-500,0);
				btnBuy.transform.localPosition = new Vector3(0,-530,0);
			}
		}
	}

	/// <summary>
	/// Moves both Null_Back and the select-mode panel to the origin in a single chained assignment.
	/// </summary>
	void startGame(GameObject GO){
		//过场界面
		Null_Back.transform.localPosition = Panel_SelectMode.transform.localPosition=new Vector3(0,0,0);
	}
	/// <summary>
	/// Only the names "ButtonB" and "ButtonK" are handled: each moves the mode panel to x 3330 and
	/// brings in its own panel, and any other name does nothing.
	/// </summary>
	void selectMode(GameObject GO){
		if(GO.name.Equals("ButtonB")){
			Panel_SelectMode.transform.localPosition = new Vector3(3330,0,0);
			Panel_SelectBattle.transform.localPosition=new Vector3(0,0,0);
		}
		else if(GO.name.Equals("ButtonK")){
			Panel_SelectMode.transform.localPosition = new Vector3(3330,0,0);
			Panel_GoldenHelmet.transform.localPosition=new Vector3(0,0,0);
		}
	}
	/// <summary>
	/// The button's name must parse as an int, or int.Parse throws. 99 gets a fixed time of 999.
	/// Any other n reads CheckpointTime from dicInstance under n+1001, e.g. "2" becomes "1003".
	/// Health is BaseDurable + GrowingDurable × CurLevel, e.g. 100 + 10 × 3 = 130.
	/// </summary>
	void selectBattle(GameObject GO){
		BaseState.curPlane = Planes[curXB].name;
	   int indexCopy= int.Parse(GO.name);
		BaseState.curScence = indexCopy;
		if(indexCopy == 99){
			BaseState.timeLeft = 999;
			PlayerPrefs.SetInt("timeLeft", 999);	
		}else{
			indexCopy+=1001;
			indexCopy=(int)BaseState.dicInstance[indexCopy.ToString()].CheckpointTime;
			PlayerPrefs.SetInt("timeLeft", indexCopy);
			BaseState.timeLeft = indexCopy;
		}
		BaseState.playerBlood = BaseState.dicPlanes[Planes[curXB].name].BaseDurable+BaseState.dicPlanes[Planes[curXB].name].GrowingDurable*BaseState.dicPlanes[Planes[curXB].name].CurLevel;
		Application.LoadLevel(BaseState.levelBattle);
	}
	/// <summary>
	/// Parks the current plane at x 1000 under childOldP and shows the previous one. At index 0
	/// nothing moves, but viewLR still refreshes the UI.
	/// </summary>
	void VisitL(GameObject GO){
		if(curXB > 0){
			Planes[curXB].transform.localPosition = new Vector3(1000,0,0);
			Planes[curXB].transform.parent = childOldP.transform;
			curXB--;
			Planes[curXB].transform.localPosition = new Vector3(0,0,0);
			Planes[curXB].transform.parent = childP.transform;
		}
		viewLR();
	}
	/// <summary>
	/// Mirror of VisitL: at maxPlaneNum nothing moves, and viewLR still runs.
	/// </summary>
	void VisitR(GameObject GO){
		if(curXB < maxPlaneNum){
			Planes[curXB].transform.localPosition = new Vector3(1000,0,0);
			Planes[curXB].transform.parent = childOldP.transform;
			curXB++;
			Planes[curXB].transform.localPosition = new Vector3(0,0,0);
			Planes[curXB].transform.parent = childP.transform;
		}
		viewLR();
	}
	/// <summary>
	/// Only logs the clicked object's name.
	/// </summary>
	void UnLock(GameObject GO){
		Debug.Log("name : "+GO.name);
	}
	/// <summary>
	/// Drops the first seven characters of the name, e.g. "Button_Shop" becomes "Shop". A name
	/// shorter than seven characters throws, and a suffix missing from m_dictionary throws
	/// KeyNotFoundException.
	/// </summary>
	void ShowPanelPos(GameObject go){
		nameOfPanel=go.name.Substring(7,go.name.Length-7);
		
		if(nameOfPanel.Equals("Back")){
			// For "Back", the button's parent panel and Null_Back go to x -3000 and this object
			// returns to the origin; any other suffix does the opposite, moving this object to x
			// 3000.
			Null_Back.transform.localPosition =go.transform.parent.localPosition=new Vector3(-3000f, 0f, 0f);
			if(go.transform.parent.gameObject == Panel_Achieve){
				Panel_Achieve.SetActive(false);
			}
			
			this.transform.localPosition =new Vector3(0f, 0f, 0f);
		}else{
			Null_Back.transform.localPosition =m_dictionary[nameOfPanel].transform.localPosition= new Vector3(0f, 0f, 0f);
			if (nameOfPanel.Equals("Achieve")) {
				m_dictionary[nameOfPanel].SetActive(true);
			}

			this.transform.localPosition =new Vector3(3000f, 0f, 0f);
			
		}
	}
	/// <summary>
	/// Brings the select-mode panel back and moves the clicked button's parent panel to x 3330.
	/// </summary>
	void ShowPanelPos2(GameObject GO){
		Panel_SelectMode.transform.localPosition=new Vector3(0,0,0);
		GO.transform.parent.localPosition = new Vector3(3330,0,0);		
	}
}
