using UnityEngine;

public class teagetlook : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Destroys any object that enters this trigger.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		Debug.Log(" col: " + col.name);
		Destroy(col.gameObject);
	}
}
