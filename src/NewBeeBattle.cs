/*
 * Shows a one-time overlay before a battle. Awake sets the UI reference height from the screen
 * aspect ratio and shifts SpriteJoy on narrower screens. Start pauses the game and, if PlayerPrefs
 * OnceIn is 0, shows the four hint sprites; otherwise it hides them and destroys this object. A
 * click records OnceIn, spawns the Countdown prefab and removes the overlay.
 */
using UnityEngine;

public class NewBeeBattle : MonoBehaviour
{

    public GameObject SpriteMax;
    public GameObject SpriteDD;
    public GameObject SpriteGun;
    public GameObject SpriteJoy;
    public GameObject Countdown;

    void Awake() {
        if (BaseState.WVH == 0)
        {
            BaseState.WVH = (float)Screen.width / Screen.height;
        }
        if (BaseState.WVH < 1.5f)
        {
            GameObject.Find("UI Root").GetComponent<UIRoot>().manualHeight = 960;
            SpriteJoy.transform.localPosition += new Vector3(-30, -100, 0);
        }
        else
        {
            GameObject.Find("UI Root").GetComponent<UIRoot>().manualHeight = 720;
        }
    }
    void Start()
    {
        // isPause is set true in both branches, even when the overlay is skipped.
        BaseState.isPause = true;
        if (PlayerPrefs.GetInt("OnceIn") == 0)
        {
            BaseState.isPause = true;
            SpriteMax.SetActive(true);
            SpriteDD.SetActive(true);
            SpriteGun.SetActive(true);
            SpriteJoy.SetActive(true);
            Debug.Log("diyici第一次");
        }
        else
        {
            SpriteMax.SetActive(false);
            SpriteDD.SetActive(false);
            SpriteGun.SetActive(false);
            SpriteJoy.SetActive(false);
            Destroy(this.gameObject);
        }
    }
    void OnClick()
    {
        PlayerPrefs.SetInt("OnceIn",1);
        Instantiate(Countdown);
        SpriteMax.SetActive(false);
        SpriteDD.SetActive(false);
        SpriteGun.SetActive(false);
        SpriteJoy.SetActive(false);
        Destroy(this.gameObject);
    }
}
