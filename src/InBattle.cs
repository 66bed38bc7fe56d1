/*
 * Component that only holds an array of audio clips assigned in the editor.
 */
using UnityEngine;

public class InBattle : MonoBehaviour {

    public AudioClip[] AC;
}
