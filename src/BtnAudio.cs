using UnityEngine;

/// <summary>
/// Plays the shared button sound on an NGUI click through the AudioBase on the object tagged
/// "audio".
/// </summary>
public class BtnAudio : MonoBehaviour {


    private AudioBase AB;
	void Start () {
        AB = GameObject.FindWithTag("audio").GetComponent<AudioBase>();

	}
    void OnClick()
    {
        // Sound is skipped when no AudioBase was found.
        if (AB)
        {
            AB.PlaysSound_AMB();
        }
    }
	
	
}
