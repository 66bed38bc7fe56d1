using UnityEngine;

public class MaskOnClick : MonoBehaviour {

	/// <summary>
	/// 按下
	/// </summary>
	void AnXia () 
	{
		// Blocks movement while the mask is pressed. TanQi clears the block.
		BaseState.canMoveC=false;
	
	}
	/// <summary>
	/// 弹起
	/// </summary>
	void TanQi()
	{
		BaseState.canMoveC=true;
	}
}
