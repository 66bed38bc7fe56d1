/*
 * Pause button and pause panel for a battle. A click on the button freezes Time.timeScale, shows
 * the panel, and moves the button and the joystick off-screen; GoOnGame reverses each of these
 * steps. BackMain clears the Global battle results and loads the Loading scene. The music and
 * sound toggles store 1 or 0 in PlayerPrefs under isMusic and isSound, set the button sprite to
 * Open or Close, and have AudioBase apply the volume.
 */
using UnityEngine;

public class UI_ViewPause : MonoBehaviour {


	public GameObject pausePanel;
	public GameObject goOnGame;
	public GameObject backMain;
	public GameObject Countdown;
	
	public  GameObject                       musicBtn;
	public  UISprite                         musicBtnBackground;   
	public  GameObject                       soundBtn;
	public  UISprite                         soundBtnBackground;         
	private Vector3 selfPos;
	private bool isPause;
	
	/// <summary>
	/// 摇杆的引用
	/// </summary>
	EasyJoystick joystick;
	
	AudioBase audioBase;
	
	void Start () {
		joystick = GameObject.Find("MyJoyStick").GetComponent<EasyJoystick>();
		audioBase = GameObject.FindWithTag("audio").GetComponent<AudioBase>();
		// Hidden by moving it to world x 8000; OnClick later shows it by setting its local
		// position.
		pausePanel.transform.position =	new Vector3(8000f, 0f, 0f);
		
		UIEventListener.Get(goOnGame).onClick = GoOnGame;
		UIEventListener.Get(backMain).onClick = BackMain;
		
		// Remembered so GoOnGame can return the pause button after OnClick moves it away.
		selfPos = this.transform.position;
		UIEventListener.Get(musicBtn).onClick = musicB;
		UIEventListener.Get(soundBtn).onClick = soundB;
		InitMusic();
		InitSound();
	}
	
	//暂停按钮
	void OnClick () {
		// A second click while paused does nothing; only GoOnGame clears isPause.
		if (isPause)
		{
			
		}else{
			isPause = true;
			pausePanel.transform.localPosition = new Vector3(0f, -20f, 0f);
			this.transform.position = new Vector3(0f, 2000f, 0f);
			Time.timeScale = 0;
			joystick.JoystickPositionOffset = new Vector2(-2000, 0);
		}
	}
	
	// 按下暂停按钮后继续游戏
	private void GoOnGame(GameObject go){
		isPause = false;
		pausePanel.transform.position =	new Vector3(8000f, 0f, 0f);
		this.transform.position = selfPos;
		joystick.JoystickPositionOffset = new Vector2(0, 0);
		Time.timeScale = 1;
	}
	// 按下暂停按钮后返回主界面
	private void BackMain(GameObject go){
		// Exceptions from the Global resets are swallowed, so the scene change below still
		// happens.
		try{
			Global.s_Instance.CurLoadSceneName = "VisitPlane";
			Global.IsWin = false;
			
			Global.s_Instance.m_CurShotDownCount = 0;
			Global.s_Instance.m_CurComboRank = 0;
			Global.s_Instance.m_CurUseSKillCount = 0;
			Global.s_Instance.m_CurCheckpointCount = 0;
			Global.s_Instance.m_CurCheckpointId = string.Empty;
			Global.s_Instance.m_CurJTKScoreCount = 0;
			Global.s_Instance.m_CurZYScoreCount = 0;
			Global.s_Instance.CurBattleStarRating = 0;
		}catch(System.Exception){}
		BaseState.initGameOver();
		Application.LoadLevel("Loading");
		// Time.timeScale is global and outlasts the scene load, so it must be put back from the
		// pause value of 0.
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// 初始化军歌的显示
	/// </summary>
	void InitMusic()
	{
		int musicState 	= PlayerPrefs.GetInt("isMusic");
		Debug.Log("jinlaile:"+musicState);
		// A missing key reads as 0, so Close shows until the player turns music on.
		if (musicState == 1)
		{
			musicBtnBackground.spriteName = "Open";
		}else{
			musicBtnBackground.spriteName = "Close";
		}
		audioBase.setVolumeM();
	}
	
	void InitSound()
   {
		int soundState 	= PlayerPrefs.GetInt("isSound");
		Debug.Log("jinlaile:"+soundState);
		audioBase.setVolumeS();
		if (soundState == 1)
		{
			soundBtnBackground.spriteName = "Open";
		}else{
			soundBtnBackground.spriteName = "Close";
		}
	}
	
	private void musicB(GameObject go){

		int musicState 	= PlayerPrefs.GetInt("isMusic");
		Debug.Log("jinlaile:"+musicState);
		// Only 0 becomes 1, and any other stored value becomes 0. The value is read back so the
		// sprite matches what was saved.
		PlayerPrefs.SetInt("isMusic",(musicState == 0)?1:0);
		 musicState 	= PlayerPrefs.GetInt("isMusic");
		if (musicState == 1)
		{
			musicBtnBackground.spriteName = "Open";
		}else{
			musicBtnBackground.spriteName = "Close";
		}
		audioBase.setVolumeM();		
	}

	private void soundB(GameObject go){
		int soundState 	= PlayerPrefs.GetInt("isSound");
		Debug.Log("jinlaile:"+soundState);
		PlayerPrefs.SetInt("isSound",(soundState == 0)?1:0);
		soundState 	= PlayerPrefs.GetInt("isSound");
		audioBase.setVolumeS();
		if (soundState == 1)
		{
			soundBtnBackground.spriteName = "Open";
		}else{
			soundBtnBackground.spriteName = "Close";
		}
	}
}
