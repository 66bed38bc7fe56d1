/*
 * Plays the tagged audio object's button sound on each click, when an AudioBase was found at
 * start.
 */
using UnityEngine;

public class BtnAudio : MonoBehaviour {


    private AudioBase audioBase;
	void Start () {
        audioBase = GameObject.FindWithTag("audio").GetComponent<AudioBase>();

	}
    void OnClick()
    {
        if (audioBase)
        {
            audioBase.PlaysSound_AMB();
        }
    }
	
	
}
