/*
 * Rotates a view object from input. On Android, single-finger drags become yaw and pitch that
 * accumulate, are clamped to the minimum and maximum ranges, and are set as view_obj's absolute
 * local angles. On other platforms Update runs PC_input2, which logs A and D presses and sets
 * Pane's local rotation from the Turn fields every frame. PC_input holds a mouse-drag variant
 * selected by axes.
 */
using UnityEngine;

public class View_Ctrl : MonoBehaviour {
	
	public enum RotationAxes{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY=2,
		
	}
	/// <summary>
	/// Only PC_input reads this; the touch path always drives both axes.
	/// </summary>
	public RotationAxes axes = RotationAxes.MouseXAndY;
	
	public float sensitivityX = 5f;
	public float sensitivityY = 5f;
	
	/// <summary>
	/// Degrees. For touch input they bound the total yaw (X) and pitch (Y); in PC_input they bound
	/// a single frame's change.
	/// </summary>
	public float minimumX = -30f;
	public float maximumX = 30f;
	public float minimumY = -12f;
	public float maximumY = 20f;
	
	public GameObject view_obj;
	
	public GameObject Pane;
	float rotationY = 0f;
	float rotationX = 0f;
	
	string X_axis = "Mouse X";
	string Y_axis = "Mouse Y";
	float Turn_X = 0;
	float Turn_Y = 0;
	float Turn_Z = 0;
	
	//安卓输入方式
	bool is_Android = true;
	Vector2 begin_pos = new Vector2();
	Vector2 now_finger_pos = new Vector2();
	float coefficient = 0.01f;//触摸屏幕转动角度的系数
	
	
	void Start () {
	
	
		// Stops physics from rotating this object, so only rotations set by script apply.
		if (rigidbody)
		    rigidbody.freezeRotation = true;
		if(Application.platform == RuntimePlatform.Android)
		{
			Input.multiTouchEnabled= true; 
			is_Android = true;
		}else {
			is_Android = false;
		}
	}
	void Update(){
		
		//pc 版本
		if(is_Android != true)PC_input2();
		else
		//安卓版本
		if(is_Android == true)Android_input();
		
	}
	
	
	void PC_input2()
	{
		if(Input.GetKey(KeyCode.W)){
		}else if(Input.GetKey(KeyCode.S)){
			   
		}
		if(Input.GetKey(KeyCode.A)){
			Debug.Log("A");
			
		}else if(Input.GetKey(KeyCode.D)){
			Debug.Log("D");
		}else
		{
		}

		
		// Written every frame, so any other local rotation given to Pane is replaced by the Turn
		// angles.
		Pane.transform.localEulerAngles = new Vector3(Turn_X,Turn_Y,Turn_Z);
	}
	void PC_input()
	{
		
		//鼠标左键按住不放可以旋转
		if (Input.GetMouseButton(0))
		{
			
			// Zeroed every frame, so in PC_input both fields hold only this frame's clamped mouse
			// movement, which is added to view_obj's current angles.
			rotationX = rotationY = 0;
			
			if (axes == RotationAxes.MouseXAndY)
			{
				rotationX += Input.GetAxis(X_axis) * sensitivityX;
				rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);	
				rotationY += Input.GetAxis(Y_axis) * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				
				
				view_obj.transform.localEulerAngles = new Vector3(view_obj.transform.localEulerAngles.x - rotationY,
				                                                  view_obj.transform.localEulerAngles.y + rotationX, 0);
				
				
			} else if (axes == RotationAxes.MouseX)
			{
				transform.Rotate(0, Input.GetAxis(X_axis) * sensitivityX, 0);
			} 
			else 
			{
				rotationY += Input.GetAxis(Y_axis) * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				
				// Pitch is set absolutely from this frame's movement alone, since rotationY was
				// zeroed above; the yaw is kept.
				transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
			}
		}
		
	}
	
	void Android_input(){
		//单点触摸，水平方向为Ｘ轴，垂直方向为Ｙ轴
		
		
		if(Input.touchCount > 0)
		{
			// Two or more fingers are ignored.
			if(Input.touchCount == 1)
			{
				// Drag offsets are measured from begin_pos, which is reset whenever the finger
				// rests and after each move, so each frame adds only that frame's movement.
				if(Input.touches[0].phase == TouchPhase.Began)
				{
					begin_pos = Input.touches[0].position;
				}else if(Input.touches[0].phase == TouchPhase.Moved)
				{
					now_finger_pos = Input.touches[0].position;
					// Example: a 100-pixel move to the right in one frame gives 100 × 0.01 × 5 = 5
					// degrees of yaw, and the total is then clamped to −30..30.
					rotationX += Get_touch_Axis(begin_pos.x,
					                            now_finger_pos.x) * sensitivityX;
					
					rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);	
					rotationY += Get_touch_Axis(begin_pos.y,
					                            now_finger_pos.y) * sensitivityY;
					rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
					
					
					// Pitch is negated, so dragging up (positive y) gives a negative x angle.
					view_obj.transform.localEulerAngles = new Vector3(
					                                                  -rotationY,
					                                                   rotationX, 0);
					begin_pos = now_finger_pos;
					
				}else if(Input.touches[0].phase == TouchPhase.Stationary)
				{
					begin_pos = Input.touches[0].position;
					
				}else if(Input.touches[0].phase == TouchPhase.Ended)
				{
					
				}
			}
		}
	}
	
	/**
	 * @ 移动的偏移量，当前位置-原来的位置，只需要传入相应的x轴或y轴的值，根据需求来区别对待
	 * @param 
	 * raw_value 原来的值
	 * now_value 现在的值
	 * 
	 * */
	private float Get_touch_Axis(float raw_value, float now_value){
		// Positive when the finger moved right or up in screen coordinates.
		float moveR = now_value - raw_value;//移动的值
		return moveR * coefficient;
	}
}
