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
		// A missing key reads as 0, so music starts shown as Close until it is first set.
		int num = PlayerPrefs.GetInt("isMusic");

		if(num == 1){
			musicBtnBackground.spriteName = "Open";
		}else{
			musicBtnBackground.spriteName = "Close";
		}
		// AudioBase applies the saved volume itself, so this runs after the stored state is
		// settled.
		audioBase.setVolumeM();
	}
	private void InitSound(){ 
		int num = PlayerPrefs.GetInt("isSound");
		audioBase.setVolumeS();
		if(num == 1){
			soundBtnBackground.spriteName = "Open";
		}else{
			soundBtnBackground.spriteName = "Close";
		}
	}

	private void musicB(GameObject go){

		print("ssd");
		int num = PlayerPrefs.GetInt("isMusic");
		// 先拿到储存的音乐声音值
		print("  xvx按时打算打算vxv: " + num);

		// Flips between 0 and 1; any other stored value turns into 1.
		PlayerPrefs.SetInt("isMusic",num == 0 ? 1 : 0);
		num = PlayerPrefs.GetInt("isMusic");

		if(num == 1){
			musicBtnBackground.spriteName = "Open";
		}else{
			musicBtnBackground.spriteName = "Close";
		}
		audioBase.setVolumeM();
	}
	private void soundB(GameObject go){

		print("ssd2");

		int num = PlayerPrefs.GetInt("isSound");
		PlayerPrefs.SetInt("isSound",num == 0 ? 1 : 0);

		num = PlayerPrefs.GetInt("isSound");
		print("  三季度后分公司的回复即可按时打算打算vxv: " + num);

		audioBase.setVolumeS();
		if(num == 1){
			soundBtnBackground.spriteName = "Open";
		}else{
			soundBtnBackground.spriteName = "Close";
		}
	}

}
