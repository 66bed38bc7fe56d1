/*
 * Runs a plane showcase: dragging turns the plane, and the J key on PC or a double tap on Android
 * toggles the camera between a near and a far depth, easing toward it each frame. Awake sizes the
 * UI root by screen aspect, and Start caches the touch region and platform. Update then routes
 * each frame to PC_input or Android_input, and both do nothing while BaseState.canMoveC is false.
 */
using UnityEngine;

public class VisitPlane : MonoBehaviour
{

	public GameObject plane;//飞机
	public GameObject camera;//相机
	public GameObject cameraPoint;
	private Transform cameraTransform;
	public GameObject newbee2;

	public RotationAxes axes = RotationAxes.MouseXAndY;
	private float sensitivityX = 3F;//x轴的灵敏度
	public float sensitivityY = 12F;//y轴的灵敏度
    //单击的间隔
    private float doubleClick = 0.2f;
	//x和y的最小值与最大值
	public float minimumX = -30F;
	public float maximumX = 30F;
	public float minimumY = -20F;
	public float maximumY = 20F;
	
	
	string X_axis = "Mouse X";//Input.GetAxis(X_axis)
	string Y_axis = "Mouse Y";
	
	//检测使用平台为pc还是移动端
	bool is_Android =true;
	
	Vector3 Far = new Vector3(-7.5f, 8f, -16.3f);//标记远相机点
	Vector3 Near = new Vector3(-7.5f, 8f, -11f);//标记近相机点
	
	//在触屏设备上实现
	Vector2 begin_pos = new Vector2();//首触点
	Vector2 now_finger_pos = new Vector2();//当前触点
	float coefficient = 0.01f;// Android 轴系数
	
	//根据触点坐标实现平台转向
	private float xb, yb;
	private float touchMinY;
	private float touchMinX;
	private float touchMaxY;
	private float touchMaxX;
	
	GameObject view_obj;
	
	
	float rotationY = 0f;
	float rotationX = 0f;
	private bool isNear = false;
	void Awake()
	{
		// The aspect ratio is computed once and cached in BaseState.WVH. Below 1.5 the UI height
		// is 960 and newbee2 moves down 160 units, as at 1024 by 768 (about 1.33). At 1280 by 720
		// (about 1.78) the height is 720.
		if (BaseState.WVH == 0f) {
			BaseState.WVH=(float)Screen.width/Screen.height;
		}
		if (BaseState.WVH < 1.5f) {
			GameObject.Find ("UI Root").GetComponent<UIRoot> ().manualHeight = 960;
			newbee2.transform.localPosition += new Vector3 (0, -160, 0);
		} else {
			GameObject.Find ("UI Root").GetComponent<UIRoot> ().manualHeight = 720;
		}
	}
	void Start ()
	{
		Far = new Vector3 (-7.5f, 8f, -16.3f);//标记远相机点
		Near = new Vector3 (-7.5f, 8f, -11f);//标记近相机点
		camera.transform.LookAt (cameraPoint.transform);

		//定义触点判断区域
		touchMinX =Screen.width*0.1f;
		// Taps count toward a double tap only inside the middle 80 percent of the width and the
		// middle 50 percent of the height. On 1280 by 720 that is x strictly between 128 and 1152
		// and y between 180 and 540.
		touchMaxX =Screen.width*0.9f;
		touchMinY =Screen.height*0.25f;
		touchMaxY =Screen.height*0.75f;

		if (rigidbody)
			rigidbody.freezeRotation = true;

		//判断平台
		if (Application.platform == RuntimePlatform.Android)
		{
			Input.multiTouchEnabled = true;//对android平台多点触控设置为有效
			is_Android = true;
		}
		else
		{
			is_Android = false;
		}
	}
	void Update ()
	{
		if (is_Android)
		{
			Android_input();
		}
		else
		{
			PC_input();
		}
	}
	void PC_input()
	{
		if(!BaseState.canMoveC)
			return;
		
		if(Input.GetMouseButton(0))
		{
			// Each frame the button is held, horizontal mouse movement times 3 is subtracted from
			// rotationX, so a Mouse X reading of 2 turns the plane 6 degrees. The x angle stays
			// fixed at -90.
			rotationX-= Input.GetAxis(X_axis) * sensitivityX;
			rotationY =Input.GetAxis(Y_axis) * sensitivityY;
			
			plane.transform.localEulerAngles=new Vector3(-90, rotationX,0);
		}
		
		
		//改变相机位置
		if(Input.GetKeyDown(KeyCode.J))
		{
			isNear =!isNear;
		}
		cameraTransform = camera.transform;	
		if (isNear)
		{
			// While the camera is away from its target z, lerpNum grows by the frame time and
			// serves as the Lerp fraction from the current z. Each frame therefore closes a
			// growing share of the gap, for example half of a 5.3 gap at lerpNum 0.5. lerpNum
			// resets only when z matches the target exactly, and toggling mid-move keeps it.
			if(cameraTransform.localPosition.z == Near.z)
			{
				lerpNum =  0;
			}
			else
			{
				lerpNum += Time.deltaTime;
			}
			cameraTransform.localPosition = new Vector3(cameraTransform.localPosition.x , cameraTransform.localPosition.y , 
			                                            Mathf.Lerp(cameraTransform.localPosition.z, Near.z ,lerpNum));
		}
		else
		{
			if(cameraTransform.localPosition.z == Far.z)
			{
				lerpNum =  0;
			}
			else
			{
				lerpNum += Time.deltaTime;
			}
			cameraTransform.localPosition = new Vector3(cameraTransform.localPosition.x , cameraTransform.localPosition.y , 
			                                            Mathf.Lerp(cameraTransform.localPosition.z , Far.z , lerpNum));
		}
	}
	
	void Android_input()
	{
		if(!BaseState.canMoveC)
			return;
		
		//android相机位置改变
		cameraTransform = camera.transform;
		if (isNear)
		{
			if(cameraTransform.localPosition.z == Near.z)
			{
				lerpNum =  0;
			}
			else
			{
				lerpNum += Time.deltaTime;
			}
			cameraTransform.localPosition = new Vector3(cameraTransform.localPosition.x , cameraTransform.localPosition.y , 
			                                            Mathf.Lerp(cameraTransform.localPosition.z, Near.z ,lerpNum));
		}
		else
		{
			if(cameraTransform.localPosition.z == Far.z)
			{
				lerpNum =  0;
			}
			else
			{
				lerpNum += Time.deltaTime;
			}
			cameraTransform.localPosition = new Vector3(cameraTransform.localPosition.x , cameraTransform.localPosition.y , 
			                                            Mathf.Lerp(cameraTransform.localPosition.z , Far.z , lerpNum));
		}
		
		
		//手指转动平台
		if(timeA <10f)
		{
			timeA +=Time.deltaTime;
		}
		// With no touch this frame, touchX and touchY keep the last touch position, so the region
		// test below still uses where the finger last was.
		if (Input.touches.Length > 0)
		{
			touchX = Input.touches[0].position.x;
			touchY = Input.touches[0].position.y;

		}
		if( touchX > touchMinX && touchX < touchMaxX && touchY > touchMinY && touchY < touchMaxY)
		{
			// A began touch with timeCount 0 sets it to 1 and timeA to 0; that step comes after
			// this check, so the same touch is not counted twice. A second began touch within 0.2
			// seconds sets timeCount to 2. The next frame inside the region then flips isNear, and
			// timeA held at 10 stops the timing. If 0.2 seconds pass first, timeCount returns to
			// 0.
			if(timeCount == 1)//第一次点击
			{
				if(timeA < doubleClick)
				{
					if(Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began && timeA != 0)//第二次点击
					{
						timeCount = 2;
						timeA = 10;
					}
				}
				else//超时不再判定为第二次点击
				{
                    timeCount = 0;
				}
			}
			else if(timeCount == 2)//第二次点击
			{
				timeA =10;
				timeCount = 0;
				isNear =! isNear;
			}
		}
		if(Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began)//识别到首触点
		{
			if(timeCount == 0)//第一次识别到首触点点击
			{
				timeCount = 1;
				timeA =0;
			}
		}
		
		
		
		if (Input.touchCount == 1)
		{			
			if (Input.touches[0].phase == TouchPhase.Began)//首触点
			{
				begin_pos = Input.touches[0].position;
			}
			else if(Input.touches[0].phase == TouchPhase.Moved)//当前触点
			{
				now_finger_pos = Input.touches[0].position;
				// rotationY changes only after the finger moves more than 30 pixels horizontally
				// from begin_pos, which resets whenever the touch is stationary. rotationX follows
				// every move.
				if(Mathf.Abs(begin_pos.x-now_finger_pos.x)>30)
				{
					rotationY+=Input.GetAxis(Y_axis) * sensitivityY;
				}
				rotationX-= Input.GetAxis(X_axis) * sensitivityX;
			}
            else if (Input.touches[0].phase == TouchPhase.Stationary)
            {
                begin_pos = Input.touches[0].position;
            }
			else if (Input.touches[0].phase == TouchPhase.Ended)
			{
			}
            plane.transform.localEulerAngles=new Vector3(-90, rotationX, 0);
		}
	}

	private float Get_touch_Axis(float raw_value, float now_value)
	{

		sub_value = now_value - raw_value;
		axis_rate = sub_value * coefficient;

		return axis_rate;
	}
	
	
	//轴参数
	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}

	float lerpNum = 0f;
	//转动角度
	private float planePosZ = 0f;
	private float sub_value;// Original to finger pos
	private float axis_rate;

	private float fingersPosCur = 0;
	private float fingersPosLast = 0;

	//记录触点坐标，检验单击双击时候进入远近点
	private float touchX=0;
	private float touchY=0;
	
	private float timeA;//用来检验是否第二次点击延时
    private int timeCount = 0;//用来记录第几次点击
	}
