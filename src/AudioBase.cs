/*
 * Holds the game's audio sources and gives each sound its own play or stop method for UI and game
 * events to call. Start begins the looping menu track and picks one of two battle tracks at
 * random. setVolumeM and setVolumeS copy the stored music and sound settings from PlayerPrefs onto
 * the matching sources.
 */
using UnityEngine;
public class AudioBase : MonoBehaviour
{
    //点击时候发出的声音
    public AudioSource AMBtn;
    //背景声音
    public AudioSource AMBG;
    //点击特殊按钮发出的声音
    public AudioSource AMBUP;
    //购买界面声音
    public AudioSource AMBuy;
    //点击的界面弹出
    public AudioSource ADH;
    //点击界面芬芳
    public AudioSource ADS;
    public AudioSource AGB;
    public AudioSource AGS;
    //点击界面的声音
    public AudioSource APE;
    public AudioSource APM;
    public AudioSource ABG;
    public AudioSource ABG2;
    public AudioSource ABMiao;
    public AudioSource ABTime;
    //战车开启声音
    public AudioSource AGGV;
    public AudioSource AGGF;
    public AudioSource AGGA;
    public AudioSource AGGAK;

    void Start()
    {
        PlaysSound_AMBG();
        // Both battle tracks are stopped first so that only the one picked below is heard.
        if (ABG)
            ABG.Stop();
        if (ABG2)
            ABG2.Stop();
        // Integer Random.Range excludes its upper bound, so it returns -10 to 9. Only 1 to 9 pass,
        // which gives ABG nine chances in twenty and ABG2 the other eleven.
        if (Random.Range(-10, 10) > 0)
        {
            if (ABG)
                ABG.Play();
        }
        else if (ABG2)
            ABG2.Play();
    }
    public void PlaysSound_ADH()
    {
        ADH.Play();
    }
    public void PlaysSound_ADS()
    {
        ADS.Play();
    }
    public void PlaysSound_AGB()
    {
        AGB.Play();
    }
    public void PlaysSound_AGS()
    {
        AGS.Play();
    }
    public void PlaysSound_APE()
    {
        APE.Play();
    }
    public void PlaysSound_APM()
    {
        APM.Play();
    }
    public void PlayOverAudios(bool ko)
    {
        print("胜利");
        if(ko)
        {
            AGGV.Play();
        }
        else
        {
            AGGF.Play();
        }
    }
    public void PlaysSound_AGGV_Over()
    {
        print("AGGV");
        if (AGGV)
            AGGV.Stop();
    }
    //音量处理
    //获取音乐音量
    public void setVolumeM()
    {
        // The stored integer becomes the volume directly, so 0 silences ABG, AMBG and ABG2 and 1
        // plays them at full level. Unassigned sources are skipped.
        int i_Music = PlayerPrefs.GetInt("isMusic");
        if (ABG)
            ABG.volume = i_Music;
        if (AMBG)
            AMBG.volume = i_Music;
        if (ABG2)
            ABG2.volume = i_Music;
    }
    //获取音效音量
    public void setVolumeS()
    {
        // Uses the same scheme as setVolumeM for the effect sources. AMBUP, AMBuy, ABMiao, ABTime
        // and the AGG sources are not changed here.
        int i_sound = PlayerPrefs.GetInt("isSound");
        if (AMBtn)
            AMBtn.volume = i_sound;
        if (ADH)
            ADH.volume = i_sound;
        if (ADS)
            ADS.volume = i_sound;
        if (AGB)
            AGB.volume = i_sound;
        if (AGS)
            AGS.volume = i_sound;
        if (APE)
            APE.volume = i_sound;
        if (APM)
            APM.volume = i_sound;
    }
    /////////////////////////////////////////////
    public void PlaysSound_AMB()
    {
        AMBtn.Play();
    }
    public void PlaysSound_AMBG()
    {
        if (AMBG)
        {
            // Looping is set on every call, including the one from Start, so the menu track keeps
            // repeating once started.
            AMBG.loop = true;
            AMBG.Play();
        }
    }
    public void PlaysSound_AGGA()
    {
        print("AGGA");
        if (AGGA)
            AGGA.Play();
    }
    public void PlaysSound_AGGAK()
    {
        print("AGGAK");
        if (AGGAK)
            AGGAK.Play();
    }
    public void PlaysSound_AGGA_Over()
    {
        print("AGGAOver");
        if (AGGA)
            AGGA.Stop();
    }

    /// <summary>
    /// 音效开启
    /// </summary>
    public void PlayUP()
    {
        if (AMBUP)
            AMBUP.Play();
    }
    public void PlayAMBuy()
    {
        if (AMBuy)
            AMBuy.Play();
    }
    public void PlayABMiao()
    {
        if (ABMiao)
        {
            // ABMiao takes its volume at play time as twice the stored sound setting, not through
            // setVolumeS.
            ABMiao.volume = 2 * PlayerPrefs.GetInt("isSound");
            ABMiao.Play();
        }
    }
    public void PlayABTime()
    {
        if (ABTime)
        {
            ABTime.volume = 2 * PlayerPrefs.GetInt("isSound");
            ABTime.Play();
        }
    }
}
