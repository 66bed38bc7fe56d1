/*
 * Plays an intro movie with background music and loads the "Loading" scene when the movie stops or
 * is skipped. The skip button appears only when "onceIn" is nonzero. Awake finds the movie
 * texture, which Start, SkipThis and Update all rely on.
 */
using UnityEngine;

public class OnceIn : MonoBehaviour {

	/// <summary>
	/// 跳过按钮
	/// </summary>
	public GameObject skip;
	public AudioSource audio;

	/// <summary>
	/// 广告层
	/// </summary>
	public GameObject movePanel;
	MobileMovieTexture m_movieTexture;
	// Use this for initialization
	void Start () 
	{
		// The aspect ratio is computed once and cached. At 1920×1080 it is about 1.778, which
		// gives an x scale of 128.
		if(BaseState.WVH==0f)
		{
			BaseState.WVH=Screen.width/(float)Screen.height;
		}
		movePanel.transform.localScale = new Vector3 (72f*BaseState.WVH,1,72f);
		if (!this.audio.isPlaying && PurchaseProxy.CheckGameBackgroundMusic()) 
		{
			this.audio.Play();
			this.audio.volume = 1f;
		}
		if(PlayerPrefs.GetInt("onceIn")==0)
		{
			skip.SetActive (false);
		}
		else
		{
			skip.SetActive (true);
			UIEventListener.Get(skip).onClick=(SkipThis);
		}
	}
	
	void SkipThis(GameObject go){
		m_movieTexture.pause = true;
		if(audio.isPlaying)
		{
			audio.Stop();
		}
		Application.LoadLevel("Loading");
	}
	
	void Awake () {
		//播放视频
		m_movieTexture=GameObject.Find("GameObjectMustFirst").GetComponent<MobileMovieTexture>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!m_movieTexture.isPlaying)
		{
			Application.LoadLevel("Loading");
		}
	}
}
