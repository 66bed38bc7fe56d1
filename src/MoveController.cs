/*
 * While enabled, listens to EasyJoystick events, keeps the latest stick axes in joyPositionX and
 * joyPositionY, and cross-fades to an idle animation when movement ends.
 */
using UnityEngine;

public class MoveController : MonoBehaviour 
{
	public float joyPositionX;
	public float joyPositionY;

	void OnEnable()
    {
		//声明 监听joystick事件
		EasyJoystick.On_JoystickMove += OnJoystickMove;
		EasyJoystick.On_JoystickMoveEnd += OnJoystickMoveEnd;
    }
	void OnDisable()
	{
		EasyJoystick.On_JoystickMove -= OnJoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= OnJoystickMoveEnd;
	}
    //移动操作摇杆动作处理事件处理
	private void OnJoystickMoveEnd(MovingJoystick move)
	{
		//定向触发处理
		if (move.joystickName == "MoveJoystick")
		{
			//执行动作
			animation.CrossFade("idle");
		}
		
	}
    private void OnJoystickMove(MovingJoystick move)
    {
		// Only a joystick named MyJoyStick updates the axes, while the end handler reacts to one
		// named MoveJoystick.
		if(!move.joystickName.Equals("MyJoyStick"))
			return;

		joyPositionX = move.joystickAxis.x;
		joyPositionY = move.joystickAxis.y;
	}
	
}
