/*
 * Drives the battle HUD. Each unpaused frame it writes speed, altitude, kill, combo, score and
 * countdown labels, pulses the kill and combo labels, and sets BaseState.V_F and gameVictory when
 * the countdown runs out. Start derives pixel-to-UI factors that ViewXing uses to place one sight
 * marker per target name. Markers sit in three linked collections: name to marker, marker to
 * target, and an insertion-ordered name array that getBombTarget walks in rotation to pick the
 * next on-screen target.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_View : MonoBehaviour
{
	public UILabel speedUI;
	public UILabel lianjiUI;
	public UILabel lianjiUIW;

	public UILabel highUI;
	public UILabel killUI;
	public UILabel killUICopy;
	public UILabel scoreUI;
	public UILabel timeUI;
	public bool KOTureBig;

	private Transform killTransform;
	private float koNumScale = 1f;

	public Transform lianjiT;
	public GameObject Altimeter;

	int randomRoll;
	float speed;

	public float gameTime=0;

	float tickTimer;

	public TweenScale TS;

	FlyControl flyControl;
	public GameObject FrontSight;

	public Dictionary<string,GameObject> m_dictionary;
	public Dictionary<GameObject,GameObject> m_dictionaryBomb;
	public string[] m_dictionaryString;
	Transform markerTransform;
	float overTime;
	Vector2 mePixel;

	AudioBase audioBase;

	float lianjiScale=1;

	float UIROOTMANUALHEIGHT;
	float UIROOTMANUALWIDTH;
	float SW;
	float SH;

	public int killEnemyNum;
	FrontSightSport frontSightSport;

	public UIRoot me;

	Color m_Red = new Color (255f, 0, 0);

	string goName;
	int iCount;
	int iCountMaxNum;
	int iBombNum;

	GameObject BombTick;
	EnemyAI enemyAI;
	Vector3 vTick;
	int checkedCount;
	void Start ()
	{
		audioBase = GameObject.FindWithTag ("audio").GetComponent<AudioBase> ();
		TS.enabled = false;
		timeUI.transform.localScale = new Vector3 (1,1,1);


		// SW and SH become pixel-to-UI factors: a 1920x1080 screen with manualHeight 720 gives UI
		// width 1280, both factors 2/3, and mePixel (640, 360).
		SW = Screen.width;
		SH = Screen.height;
		UIROOTMANUALHEIGHT = GameObject.FindWithTag ("UIROOT").GetComponent<UIRoot> ().manualHeight;
		if (Screen.height != 0) {
			UIROOTMANUALWIDTH = UIROOTMANUALHEIGHT * (SW / SH);
		} else {
			UIROOTMANUALWIDTH = 0;
		}
		mePixel = new Vector2 (UIROOTMANUALWIDTH * 0.5f, UIROOTMANUALHEIGHT * 0.5f);
		SW = UIROOTMANUALWIDTH / SW;
		SH = UIROOTMANUALHEIGHT / SH;

		m_dictionaryString = new string[14];
		m_dictionary = new Dictionary<string, GameObject> ();
		m_dictionaryBomb = new Dictionary<GameObject, GameObject> ();
		flyControl = GameObject.FindWithTag ("Player").GetComponent<FlyControl> ();

		lianjiUIW.transform.localPosition = new Vector2 (-500f, 60f);
		speedUI.transform.localPosition = new Vector2 (-530f, -30f);
		highUI.transform.localPosition = new Vector2 (-520f, 20f);
		killUI.transform.localPosition = new Vector2 (-500f, -80f);
		killUICopy.transform.localPosition = new Vector2 (-500f, -80f);

		killTransform = killUI.transform;

    	speed = flyControl.speed + 300;

  		
	}

	void Update ()
	{
		if (BaseState.isPause) {
			return;
		}
		// Rolls span -100 to 99, so 99 in 200 raise speed and FlyControl's zijiPos.y by 0.014 and
		// the rest lower them. Speed otherwise keeps its Start value.
		randomRoll = Random.Range (-100, 100);
		if (randomRoll > 0) {
			speed = speed + 0.014f;
			flyControl.zijiPos.y = flyControl.zijiPos.y + 0.014f;
		} else {
			speed = speed - 0.014f;
			flyControl.zijiPos.y = flyControl.zijiPos.y - 0.014f;
		}
		speedUI.text = "速度:    " + speed.ToString ("0.0");
		highUI.text = "高度:    " + flyControl.zijiPos.y.ToString ("0.0");
		killUI.text = "                " + BaseState.enemyKONum;
		// KOTureBig snaps the kill label to scale 3 and is cleared. The label then shrinks 0.25
		// per frame, back to 1 after 8 frames.
		if (KOTureBig) {
			koNumScale = 3.0f;
			KOTureBig = false;
			killTransform.localScale=new Vector3(koNumScale,koNumScale,koNumScale);

		} else if (killTransform.localScale.x > 1) {
			koNumScale -= 0.25f;
			if (koNumScale < 1) {
				koNumScale = 1f;
			}
			killTransform.localScale=new Vector3(koNumScale,koNumScale,koNumScale);
		}
		// Pulses only on a new combo high, which Batter then stores: scale 6 loses 0.5 per frame,
		// reaching 1 after 10 frames.
		if (BaseState.CurBatter > BaseState.Batter) {
			lianjiT.localScale = new Vector3 (6,6,6);
			BaseState.Batter = BaseState.CurBatter;
		}
		if (lianjiT.localScale.x > 1) {
			lianjiScale = lianjiT.localScale.x;
			lianjiScale-=0.5f;
			lianjiT.localScale = new Vector3 (lianjiScale,lianjiScale,lianjiScale);
		}
		lianjiUI.text =""+BaseState.Batter;
		gameTime += Time.deltaTime;
		// A timeLeft above 900 skips all timing. Example: timeLeft 60 after 50.3 unpaused seconds
		// leaves 9.7, shown as 10 in red. tickTimer starts at 0, so the tick sounds at once and
		// then each second.
		if (BaseState.timeLeft > 900) {
			timeUI.text = "--";
		} else {
			overTime = BaseState.timeLeft - gameTime;
			if (overTime > 0) {

				timeUI.text = Mathf.Round (overTime).ToString ();
				if (overTime < 10) {
					tickTimer -= Time.deltaTime;
					TS.enabled = true;
					timeUI.color = m_Red;
					if (tickTimer <= 0) {
						tickTimer = 1.0f;
						audioBase.PlayABTime ();
					}
				}
			} else { 
				// gameVictory guards this block, so V_F and gameVictory are set and the tween
				// stopped only once.
				if (!BaseState.gameVictory) {
					if (TS.enabled) {
						if (overTime <= 0) {
							TS.transform.localScale = new Vector3 (1, 1, 1);
							Debug.Log ("喵了个咪的");
							TS.enabled = false;
							TS.StopCoroutine ("LabelTime");
						}
					}
					BaseState.V_F = true;
					BaseState.gameVictory = true;
					Debug.Log ("xuyao 过");
				}
			}
		}

		scoreUI.text = BaseState.enemyScore + "";

		if (Input.touchCount >= 3) {
			killUI.text = "点数： " + Input.touchCount;
		}
	}

	/// <summary>
	/// Markers are keyed by object name, so same-named objects share one. pos is scaled into UI
	/// units by SW and SH.
	/// </summary>
	public void ViewXing (GameObject Go, Vector2 pos, int indexM, int indexC)
	{
	
		goName = Go.name;

		if (m_dictionary.ContainsKey (goName)) {
			markerTransform = m_dictionary [goName].transform;
			markerTransform.localPosition = new Vector2 (pos.x * SW, pos.y * SH);
			if (markerTransform.localScale.x != 0.2f) {
				markerTransform.localScale = new Vector3(0.2f,0.2f,0);
			}
			frontSightSport = markerTransform.GetComponent<FrontSightSport> ();

			if (indexM == 1) {//瞄准
				frontSightSport.MiaoY = 0;
			} else {
				frontSightSport.MiaoY = 9990;
			}

			if (indexC == 1) {//是逼近敌人
				frontSightSport.ComeY=150;
				frontSightSport.BombY = 9990;
			} else if (indexC == 2) {//退出监控
				frontSightSport.ComeY = 9150;
				frontSightSport.BombY=0;
			} else {//其他
				frontSightSport.BombY = 9990;
				frontSightSport.ComeY = 9150;
			}

			frontSightSport.ViewXing ();
		} else {//添加
			// A first sighting only creates and records the marker, parked at local x 9999.
			// getBombTarget skips it until a later call places it.
			GameObject newMarker = Instantiate (FrontSight,new Vector3(9000f,9990f,0f),Quaternion.identity) as GameObject;
			m_dictionary.Add (goName, newMarker);
			// The name array starts with 14 entries and grows by 14 when full.
			if (iBombNum == m_dictionaryString.Length) System.Array.Resize (ref m_dictionaryString, iBombNum + 14);
			m_dictionaryString [iBombNum++] = goName;
			m_dictionaryBomb.Add (newMarker, Go);
			iCountMaxNum = m_dictionary.Count;
			m_dictionary [goName].transform.localPosition = new Vector3 (9999f, 8888f, 0f);
		}
	}

	/// <summary>
	/// Walks markers in name-array order from iCount, checking each at most once per call. Returns
	/// the target of the first marker with local x inside ±1700 and EnemyAI XiangDuiJuLi above -20,
	/// else null.
	/// </summary>
	public  Transform getBombTarget(){
		if (m_dictionary != null) {
			if (iCountMaxNum == 0) {
				return null;
			} else {
				iCount = iCount % iCountMaxNum;
				while(checkedCount<iCountMaxNum){
					// Index is capped at the name array's length to stay inside it.
					if (iCount >= m_dictionaryString.Length || iCount >= iCountMaxNum) {
						iCount = 0;
					}
					BombTick=m_dictionary [m_dictionaryString [iCount]];
					vTick=BombTick.transform.localPosition;
					if (vTick.x < 1700 && vTick.x > -1700) {//在画面内
	
						BombTick=m_dictionaryBomb [BombTick];
	
						enemyAI=BombTick.GetComponent<EnemyAI>();

						// With 3 markers and iCount 1, if marker 1 is parked and marker 2
						// qualifies, marker 2's target returns and iCount becomes 3, so the next
						// call starts at 0.
						if(enemyAI.XiangDuiJuLi>-20f){
							iCount++;
							checkedCount=0;
							return BombTick.transform;
						}

					}
					checkedCount++;
					iCount++;
				}
			}
		}
		// Zeroed on both exits so each call starts a full pass.
		checkedCount=0;
		return null;
	}
}
