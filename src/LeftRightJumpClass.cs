/*
 * Turns touch and tilt input into MoveLeft, MoveRight and Jump calls that subclasses override. In
 * touch mode a press in the vertical band picks a direction from the screen zone, and a repeated
 * tap in the same direction within tapTimeDelta jumps. In acceleration mode tilt drives movement
 * and an upward swipe jumps. The mode is a static value cached from PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class LeftRightJumpClass : MonoBehaviour {
	public float deadJoystickMaxY = 0.7f;
	public float deadJoystickMinY;
	public float leftZoneMinX;
	public float leftZoneMaxX = 0.4f;
	public float rightZoneMinX = 0.6f;
	public float rightZoneMaxX = 1.0f;
	/// <summary>
	/// DEFAULT means not yet loaded; Update reads this field directly, so the saved mode applies
	/// once GetInputType or SetInputType has run.
	/// </summary>
	static INPUT_TYPE inputType = INPUT_TYPE.DEFAULT;
	float tapTimeWindow;
	public float tapTimeDelta = 0.3f;
	bool pressed = false;
	DIRECTION lastDirection = DIRECTION.DEFAULT;
	bool canJump = false;
	int tapCount = 0;
	
	public static INPUT_TYPE  GetInputType (){
		if (inputType == INPUT_TYPE.DEFAULT)
			inputType = (INPUT_TYPE)PlayerPrefs.GetInt ("input_type",0);
		return inputType;
	}
	public static void  SetInputType ( INPUT_TYPE value  ){
		inputType = value;
		PlayerPrefs.SetInt ("input_type", (int)inputType);
	}
	
	public virtual void  MoveLeft (){
		MoveLeft (1.0f);
	}
	
	public virtual void  MoveRight (){
		MoveRight (1.0f);
	}
	
	public virtual void  MoveLeft ( float value  ){
	}
	
	public virtual void  MoveRight ( float value  ){
	}
	
	public virtual void  Jump (){
	}
	
	public virtual void  ResetJoystick (){
		pressed = false;
		canJump = true;
		tapCount = 0;
	}
	
	public virtual void  Update (){
		if (Time.timeScale == 0)
			return;
		
		int count = iPhoneInput.touchCount;
		
		if (tapTimeWindow > 0)
			tapTimeWindow -= Time.deltaTime;
		else
			tapCount = 0;
		
		// No touch, or more than one, releases the press; touch mode then stops for this frame.
		if (count == 0 || count > 1){
			ResetJoystick ();
			if (inputType == INPUT_TYPE.TOUCH)
				return;
		}
		for( int i = 0 ; i < count ; i++ ){
			iPhoneTouch touch = iPhoneInput.GetTouch (i);
			Vector2 pos = touch.position;
			// Positions are normalised to 0..1 of the screen.
			pos.x = pos.x / Screen.width;
			pos.y = pos.y / Screen.height;
			bool deadJoyUp = pos.y > deadJoystickMinY && pos.y < deadJoystickMaxY;
			if (deadJoyUp && !pressed){
				if (inputType == INPUT_TYPE.TOUCH){
					DIRECTION dir = DIRECTION.DEFAULT;
					if (pos.x > rightZoneMinX && pos.x < rightZoneMaxX)
						dir = DIRECTION.RIGHT;
					else if (pos.x > leftZoneMinX && pos.x < leftZoneMaxX)
						dir = DIRECTION.LEFT;
					// Example: a right tap opens a 0.3 s window; a second right tap inside it
					// raises tapCount to 1, which jumps if canJump. Taps outside both zones keep
					// DEFAULT and still count.
					if (dir == lastDirection && tapTimeWindow > 0)
						tapCount ++;
					else{
						tapCount = 0;
						tapTimeWindow = tapTimeDelta;
					}
					lastDirection = dir;
				}
				pressed = true;
			}
			if (pressed){
				if (touch.phase == iPhoneTouchPhase.Ended || touch.phase == iPhoneTouchPhase.Canceled){
					ResetJoystick ();
					if (inputType == INPUT_TYPE.TOUCH)
						return;
				}
				if ((inputType == INPUT_TYPE.TOUCH && tapCount >= 1 && canJump)
				||(inputType == INPUT_TYPE.ACCELERATION && touch.phase == iPhoneTouchPhase.Moved && touch.deltaPosition.y > 5)){
					Jump ();
					canJump = false;
					tapCount = 0;
				}
				// While held, the last direction is applied every frame.
				switch (lastDirection){
					case DIRECTION.LEFT: MoveLeft(); break;
					case DIRECTION.RIGHT: MoveRight (); break;
				};
			}
		}
		if (inputType == INPUT_TYPE.ACCELERATION){
			// Tilt within ±0.2 is ignored and 0.5 gives full speed, e.g. 0.3 moves right at 0.6.
			float dir = - iPhoneInput.acceleration.y;
			if (dir < 0.2f && dir > -0.2f)
				dir = 0;
			if (dir > 0)
				MoveRight (Mathf.Min (1.0f, dir/0.5f));
			if (dir < 0)
				MoveLeft (Mathf.Min (1.0f, -dir/0.5f));
			pressed = true;
		}
	}
}
