using UnityEngine;

public class ShowSelected : MonoBehaviour {
	
	public Shader selectedShader;
	//the shader to use when this object is selected
	
	public Color outterColor;
	//the color to use
	
	private Color myColor;
	//the color the material had before
	
	private Shader myShader;
	
	private bool Selected;
	
	void Start()
	{	
		myColor = renderer.material.color;
		myShader = renderer.material.shader;		
		
		// Overwrites any Inspector-assigned shader; if the lookup fails, the component disables
		// itself before changing the layer.
		selectedShader = Shader.Find("Hidden/RimLightSpce");
		if(!selectedShader)
		{
			enabled = false;
			return;
		}
		Debug.Log("name : " + name);
		gameObject.layer = 28;
	}

}
