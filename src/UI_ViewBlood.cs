/*
 * Drives the in-battle health bar and the end-of-battle flow. ViewBlood converts
 * BaseState.playerBlood to a 0–100 scale, then colours and lays out twenty bar segments. At zero
 * health it raises a flag, which Update turns into a paid continue prompt. GameYes spends diamonds
 * and resumes play, while GameNo starts a timed death sequence; a victory flag instead starts a
 * three-second result display. Both endings call initGameOver to copy battle results into Global,
 * then load BaseState.levelOver.
 */
using UnityEngine;

public class UI_ViewBlood : MonoBehaviour {
	public  UIAtlas                          mainAtlas; 
	public  UIAtlas                          battleAtlas; 
	public GameObject 	MeiQian;
	public GameObject   btn_MeiQian;

	public GameObject	PlaneCollision;
	public GameObject 	NWL;
	public GameObject  	NWR;
	public GameObject 	N;
	public GameObject 	btnPause;
	public float playerBlood = 100f;
	public float i=20f;
	public GameObject 	deadTu;
	public GameObject 	deadGO;
	public GameObject 	hurt1;
	public GameObject 	hurt2;
	public GameObject 	hurt3;
	public GameObject 	nowDied;
	public Color 	colorN;
	public float 	playerBloodM;
	
	public GameObject 	btnYes;
	public GameObject 	btnNo;

	/// <summary>
	/// Twenty bar pieces cloned from N in Start. ViewBlood's clamp to 20 keeps every index inside
	/// this array.
	/// </summary>
	private GameObject[] segments = new GameObject[20];
	private float firstSegmentX = -220;
	public UISprite colorDynamicL;  
	public UISprite colorDynamicR;  
	public UISprite colorDynamicM;  

	private Color    C_Dynamic;  
	
	private float overPlayTime = 0.6f;
	private float VictoryTime = 3f;
	/// <summary>
	/// Set in Start to 100 divided by the starting BaseState.playerBlood, so health reads as a
	/// percentage. For example, a start value of 200 gives 0.5, and 120 health then shows as 60.
	/// </summary>
	private float bloodScale = 1;
	private float goY = 0;
	private float goZ = 0;
	/// <summary>
	/// Raised by ViewBlood when scaled health reaches 0 and cleared by the next Update, so the
	/// continue prompt opens once per death.
	/// </summary>
	private bool isGameOverThis;

	/// <summary>
	/// 所有的战斗关卡胜利后都在此页面展示
	/// </summary>
	public GameObject                        SpriteBattleOk;   
	
	public UILabel PlayNumText;

	/// <summary>
	/// Once true it stays true, and Update runs the death sequence every frame until the result
	/// scene loads.
	/// </summary>
	private bool yesOver;
	
	public GameObject CountdownGO;
	public GameObject YesGame;
	private EasyJoystick joystick;
	private bool okBomb = true;
	
	public int m_TestEnemyKONum;

	public GameObject FireBomb;
	private int iB;
	/// <summary>
	/// Diamond price of the next continue. It doubles after each paid continue (1, 2, 4 … 64), and
	/// once it passes 64 no prompt is offered, so a battle allows at most seven continues.
	/// </summary>
	private int overNum = 1;
	private int rNum = 1;
	void GameNo(GameObject GO)
	{
		Time.timeScale = 1;
		YesGame.SetActive(false);
		yesOver = true;	
	}
	
	void NoMoney(GameObject go)
	{
		MeiQian.transform.localPosition = new Vector3(2222f, 0, 0);
		GameNo(go);
	}
	
	void GameYes(GameObject GO)
	{
		// With too few diamonds, the MeiQian panel is shown and the prompt hidden, while
		// Time.timeScale stays at 0 from the prompt.
		if (PlayerPrefs.GetInt("Diamonds") < overNum)
		{
			Debug.Log("对不起  请充值 " + PlayerPrefs.GetInt("Diamonds") + " overNum: " + overNum);
			MeiQian.transform.localPosition = new Vector3(0,0,0);
			YesGame.SetActive(false);
			
			return;	
		}
		
		// State is reset before the repaint, because ViewBlood below reads BaseState.playerBlood.
		// Doubling overNum after the charge makes the next continue cost twice this one.
		BaseState.init();
		Global.UpdateDiamondsCount(-overNum);
		overNum = overNum * 2;
		Time.timeScale = 1;
		ViewBlood();
		btnPause.SetActive(true);
		joystick.JoystickPositionOffset = new Vector2(0, 0);
		YesGame.SetActive(false);
		// The hurt overlays are hidden after ViewBlood, which may have just switched one on, so
		// all three end hidden when play resumes.
		hurt1.SetActive(false);
		hurt2.SetActive(false);
		hurt3.SetActive(false);
		BaseState.isGameCountST = false;
		BaseState.isPause = true;
		GameObject countdown = Instantiate(CountdownGO) as GameObject;
	}
	
	void Start () {
		joystick = GameObject.Find("MyJoyStick").GetComponent<EasyJoystick>();
		UIEventListener.Get(btnNo).onClick = GameNo;
		UIEventListener.Get(btnYes).onClick = GameYes;
		UIEventListener.Get(btn_MeiQian).onClick = NoMoney;
		MeiQian.transform.localPosition = new Vector3(2222f, 0, 0);
		YesGame.SetActive(false);
		
		
		
		C_Dynamic = new Color(0, 0, 0);	
		for (int i = 0;i < 20 ; i++)
		{		
			// Segment i starts at x = -220 + 23 × i and y 18, so segment 0 sits at -220 and
			// segment 19 at 217.
			segments[i] = Instantiate(N) as GameObject;
			segments[i].transform.parent = this.transform;
			segments[i].transform.localScale=new Vector3(1,1,1);
			segments[i].transform.localPosition = new Vector3(firstSegmentX +23 * i, 18, 0f);
		}
		
		colorDynamicL=NWL.GetComponent<UISprite>();		
		colorDynamicR=NWR.GetComponent<UISprite>();
		bloodScale = 100f/BaseState.playerBlood;
	}
	
	void Update () {

		// Keyboard shortcuts: C removes 50 health and V adds 50, both with a bar repaint, while N
		// adds 40 kills and sets timeLeft to 1.
		if (Input.GetKeyDown(KeyCode.C))
		{
			BaseState.playerBlood -= 50;
			ViewBlood();
		}else if (Input.GetKeyDown(KeyCode.N))
		{	
			BaseState.enemyKONum += 40;
			BaseState.timeLeft = 1;
		}else if (Input.GetKeyDown(KeyCode.V))
		{
			BaseState.playerBlood += 50;
			ViewBlood();
		}

		if (isGameOverThis){
			isGameOverThis = false;
			if (overNum <= 64)
			{
				// overNum is both the price shown and the price charged. While the prompt is open
				// the game is frozen and the joystick is pushed off-screen.
				PlayNumText.text = overNum + " 继续游戏？";
				Time.timeScale = 0f;
				btnPause.SetActive(false);
				joystick.JoystickPositionOffset = new Vector2(-2220, 0);
				YesGame.SetActive(true);
			}else{
				yesOver = true;	
			}
		}
			
		if (yesOver)
		{			
			PlaneCollision.SetActive(false);
			deadTu.SetActive(true);
			deadGO.SetActive(false);
			this.gameObject.transform.parent.GetComponent<UIAnchor>().relativeOffset.y = -10;
			// overPlayTime starts at 2 here, set by ViewBlood on death. nowDied falls for about
			// 1.5 s, the explosion spawns once the timer drops below 0.5 s, and the scene loads
			// once it drops below 0.
			overPlayTime -= Time.deltaTime;
			
			if (overPlayTime < 0.5f && okBomb)
			{
				okBomb = false;				
				
				// The explosion is parented like nowDied so it shares nowDied's space, and okBomb
				// limits it to a single spawn.
				GameObject explosion = Instantiate(FireBomb, nowDied.transform.position, Quaternion.identity) as GameObject;
				explosion.transform.parent = nowDied.transform.parent;
				nowDied.SetActive(false);
				
			}else if (overPlayTime < 0)
			{
				initGameOver();
				BaseState.V_F = false;
				Global.IsWin = BaseState.V_F;
				Global.s_Instance.CurBattleStarRating = 0;
				Debug.Log("游戏失败结束............................给当前的Global.IsWin赋值为:"+Global.IsWin);
				// Loss path: before the load, IsWin is false and the star rating is 0.
				Application.LoadLevel(BaseState.levelOver);
				
			}else{
				hurt3.SetActive(true);
				// The steps grow by a fixed amount each frame rather than with Time.deltaTime. goZ
				// is used as the y step and goY as the z step.
				goY = goY + 0.03f;
				goZ = goZ + 0.005f;
				nowDied.transform.Translate(new Vector3(0,goZ,goY));
			}
			

		}
		if (BaseState.gameVictory)
		{
			PlaneCollision.SetActive(false);
			// The victory display runs for VictoryTime, 3 s of scaled time, before results are
			// scored.
			VictoryTime -= Time.deltaTime;
			
			if (VictoryTime < 0f)
			{	
				//通关条件判断
				if (BaseState.enemyKONumTarget <= BaseState.enemyKONum)
				{
					// Win only if the kill target is met. V_F is set before initGameOver in both
					// branches, but IsWin is set before it here and after it in the loss branch.
					BaseState.V_F = true;
					Global.IsWin = BaseState.V_F;
					initGameOver();
					Application.LoadLevel(BaseState.levelOver);
					
				}else{
					BaseState.V_F = false;
					initGameOver();
					BaseState.V_F = false;
					Global.IsWin = BaseState.V_F;
					Global.s_Instance.CurBattleStarRating = 0;
					Application.LoadLevel(BaseState.levelOver);
				}
				Debug.Log("Victory 游戏胜利,杀敌数量:" + BaseState.enemyKONum + "给当前的Global.IsWin赋值为:"+Global.IsWin);
				Debug.Log("FFFFUCK : " + BaseState.enemyKONumTarget + " ____  " + BaseState.enemyKONum);
				Debug.Log("游戏失败结束............................给当前的Global.IsWin赋值为:"+Global.IsWin);
			}else{
				// During the countdown the banner is re-set every frame: BattleKO from battleAtlas
				// when the target is met, GameOver_99 from mainAtlas otherwise.
				if (BaseState.enemyKONumTarget <= BaseState.enemyKONum)
				{
					SpriteBattleOk.GetComponent<UISprite>().atlas			 =	battleAtlas;
					SpriteBattleOk.GetComponent<UISprite>().spriteName 		 =	"BattleKO";
				}else{
					SpriteBattleOk.GetComponent<UISprite>().atlas			 =	mainAtlas;
					SpriteBattleOk.GetComponent<UISprite>().spriteName 		 =	"GameOver_99";
				}
				SpriteBattleOk.SetActive(true);
				goY = goY - 0.005f;
				goZ = goZ + 0.05f;
				nowDied.transform.Translate(new Vector3(0,goY,goZ));
			}
		}
	}

	/// <summary>
	/// 游戏结束记录战斗的相关信息
	/// </summary>
	public static void initGameOver()
	{
		// "99".Equals gives false for a null CurBattleCopyID instead of throwing. In this mode the
		// best kill count is kept in PlayerPrefs under MaxJTKScore, and JTKDekaronCount drops by
		// one per finished battle.
		if ("99".Equals(Global.s_Instance.CurBattleCopyID))
		{
			if (BaseState.enemyKONum > PlayerPrefs.GetInt("MaxJTKScore"))
			{
				PlayerPrefs.SetInt("MaxJTKScore", BaseState.enemyKONum);
			}
			Global.JTKDekaronCount -=1;
			Debug.Log("金头盔大赛存储当前的杀敌数量");
		}
		
		Global.s_Instance.m_CurCheckpointCount = 1;
		Debug.Log("调了吗initGameOver:"+ BaseState.enemyKONum);	
		Global.s_Instance.m_CurShotDownCount = BaseState.enemyKONum;
		Global.s_Instance.m_CurComboRank = BaseState.Batter;
		Global.s_Instance.m_CurUseSKillCount = BaseState.curUseSKillCount;
		Global.s_Instance.m_CurCheckpointId = Global.s_Instance.CurBattleCopyID;
		// Example: enemyScore 1000, playerBlood 50, playerScoreByBlood 10 and Batter 2 give (1000
		// + 500) × 2 = 3000, and a Batter of 0 zeroes the score. This uses the raw
		// BaseState.playerBlood, not the 0–100 scaled value.
		BaseState.curScore = (BaseState.enemyScore + BaseState.playerBlood *BaseState.playerScoreByBlood) * BaseState.Batter;

		// This test uses curScence, not CurBattleCopyID. In mode 99 the kill count is the score;
		// otherwise curScore is truncated to an int.
		if (99 == BaseState.curScence)
		{
			Global.s_Instance.m_CurJTKScoreCount = BaseState.enemyKONum;
			Debug.Log("BaseState.curScore;::   " + BaseState.curScore + "  BaseState.enemyKONum : " + BaseState.enemyKONum);
		}else{
			
			Global.s_Instance.m_CurZYScoreCount = (int)BaseState.curScore;
		}
		Global.s_Instance.SetProgress();
	}
	
	public void ViewBlood(){
		// Needs Start to have run first, because it uses bloodScale and the segments created
		// there.
		playerBlood = BaseState.playerBlood * bloodScale;
		// Colour bands: below 31 red with hurt2, below 61 yellow-orange with hurt1, otherwise
		// yellow. Channels above 1 saturate in a Unity Color, so the middle band is in 0..1.
		if (playerBlood < 31)
		{
			C_Dynamic = new Color(200, 0, 0);
			hurt2.SetActive(true);
		}else if(playerBlood < 61){
			C_Dynamic = new Color(1f, 225 / 255f, 0);
			hurt1.SetActive(true);
		}else{
			C_Dynamic = new Color(255, 255, 0);
		}
		colorDynamicL.color = colorDynamicR.color = C_Dynamic;
		// End caps: above 95 both are shown, from 5 to 95 only the left one, and below 5 both are
		// moved off-view.
		if (playerBlood > 95)
		{
			NWL.transform.localPosition = new Vector3(-250f, 18f, 0);
			NWR.transform.localPosition = new Vector3(248f, 17f, 0);
		}else if(playerBlood < 5){
			NWL.transform.localPosition = new Vector3(1000f, 1700f, 0);
			NWR.transform.localPosition = new Vector3(1000f, 1700f, 0);
			if (playerBlood <= 0f)
			{
				// Death: restart the fall timer at 2 s and flag the prompt for the next Update.
				overPlayTime = 2f;
				isGameOverThis = true;
				BaseState.isGameOver = true;
			}
		}else{
			NWR.transform.localPosition = new Vector3(1000f, 10000f, 0);
			NWL.transform.localPosition = new Vector3(-250f, 18f, 0);
			
		}
		
		// Lit segment count is (int)((p − 5) × 2 / 9), clamped to 0–20. p = 100 gives 21, clamped
		// to 20; p = 50 gives 10; p = 0 gives −1, clamped to 0.
		playerBloodM = (int)((playerBlood - 5) * 2 / 9);
		playerBloodM=Mathf.Clamp(playerBloodM,0,20);
		for (iB = 0;iB < playerBloodM ; iB++)
		{
			segments[iB].transform.localPosition = new Vector3(firstSegmentX +23 * iB, 18, 0f);
			segments[iB].GetComponent<UISprite>().color	=	C_Dynamic;
		}
		
		for (iB = (int)playerBloodM;iB < 20 ; iB++)
		{
			// Unlit segments are moved to y −1800 rather than disabled.
			segments[iB].transform.localPosition = new Vector3(firstSegmentX +23 * iB, -1800, 0f);
		}
	}
	
	void KoMe(){
		nowDied.SetActive(false);
	}
}
