/*
 * Scrolls this object's material textures: the main offset advances 1 unit per second in x (10 ×
 * 0.1), and _NoiseTex tracks −Time.time in x.
 */
using UnityEngine;

public class WaterLiuDong : MonoBehaviour {


	private float scrollSpeed = 0.1f;
	private float aniDir = 10;
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
		


			// The main offset accumulates from its current value, while the noise offset is
			// recomputed from elapsed time.
			transform.renderer.material.mainTextureOffset = new Vector2(renderer.material.mainTextureOffset.x + Time.deltaTime * aniDir * scrollSpeed,transform.renderer.material.mainTextureOffset.y);
			transform.renderer.material.SetTextureOffset ("_NoiseTex", new Vector2(-Time.time * aniDir * scrollSpeed, 0));
		   
		Debug.Log(" Offset : " + transform.renderer.material.mainTextureOffset);	
	}
}
