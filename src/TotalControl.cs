using UnityEngine;

/// <summary>
/// Holds no behaviour; Start and Update are empty.
/// </summary>
public class TotalControl : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
