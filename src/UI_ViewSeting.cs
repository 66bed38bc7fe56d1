/*
 * Drives two on/off toggles, music and sound, whose state is kept in PlayerPrefs under isMusic and
 * isSound. Start finds the AudioBase on the object tagged audio, wires each button's click to its
 * handler and sets both button sprites from the stored values. Each handler flips the stored
 * value, reads it back, shows Open or Close, and calls the matching AudioBase volume method.
 */
using UnityEngine;

public class UI_ViewSeting : MonoBehaviour {
	public UIButton[] Bbs;
	// 声音按钮对象
	public GameObject musicBtn;
	public UISprite musicBtnBackground;
	public GameObject soundBtn;
	public UISprite soundBtnBackground;

	private bool isPause;

	// 声音操作句柄
	private AudioBase audioBase;

	// 摇杆对象
	private EasyJoystick joystick;

	// Use this for initialization
	void Start () {
		audioBase = GameObject.FindWithTag("audio").GetComponent<AudioBase>();

		UIEventListener.Get(musicBtn).onClick = musicB;
		UIEventListener.Get(soundBtn).onClick = soundB;
		
		InitMusic();
		InitSound();
	}

	// 音乐

	private void InitMusic(){ 
		// A missing key reads as 0, so on a first run the button shows Close.
		int musicState = PlayerPrefs.GetInt("isMusic");

		if(musicState == 1){
			musicBtnBackground.spriteName = "Open";
		}else{
			musicBtnBackground.spriteName = "Close";
		}
		audioBase.setVolumeM();
	}
	private void InitSound(){ 
		int soundState = PlayerPrefs.GetInt("isSound");
		audioBase.setVolumeS();
		if(soundState == 1){
			soundBtnBackground.spriteName = "Open";
		}else{
			soundBtnBackground.spriteName = "Close";
		}
	}

	private void musicB(GameObject go){

		print("ssd");
		int musicState = PlayerPrefs.GetInt("isMusic");
		// 先拿到储存的音乐声音值
		print("  xvx按时打算打算vxv: " + musicState);

		// Any stored value other than 0 becomes 0, so after one click the key holds only 0 or 1.
		PlayerPrefs.SetInt("isMusic",musicState == 0 ? 1 : 0);
		musicState = PlayerPrefs.GetInt("isMusic");

		if(musicState == 1){
			musicBtnBackground.spriteName = "Open";
		}else{
			musicBtnBackground.spriteName = "Close";
		}
		audioBase.setVolumeM();
	}
	private void soundB(GameObject go){

		print("ssd2");

		int soundState = PlayerPrefs.GetInt("isSound");
		PlayerPrefs.SetInt("isSound",soundState == 0 ? 1 : 0);

		soundState = PlayerPrefs.GetInt("isSound");
		print("  三季度后分公司的回复即可按时打算打算vxv: " + soundState);

		audioBase.setVolumeS();
		if(soundState == 1){
			soundBtnBackground.spriteName = "Open";
		}else{
			soundBtnBackground.spriteName = "Close";
		}
	}

}
