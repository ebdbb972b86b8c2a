/*
 * Moves a button cap down while something with a rigidbody rests on it and back up after it
 * leaves, and drives a linked active object from the cap's height. Trigger contacts set the press
 * state, Update animates the cap, and LateUpdate counts frames without a press to start the
 * release.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonClass : MonoBehaviour{
	public ActiveObjectClass activeObject;
	public bool trigger = true, canPushCat = true;
	private static float pressSpeed = 0.1f;
	private static float pressDeepth = 0.04f;
	private UnityEngine.Vector3 _startPosition;
	private ButtonState state = ButtonState.up;
	private Transform ch_tr;
	private int _releaseCounter;
	
	public virtual void Start () {
		// The last child visited becomes the moving cap.
		foreach (Transform ch_tr in transform){
			this.ch_tr = ch_tr;
		}
		_startPosition = ch_tr.position;
	}
	
	//обновляет состояние кнопки
	public virtual void Update () {
		if (state == ButtonState.press){
			_releaseCounter = 0;
			var position = ch_tr.position;
			// At 0.1 units per second the full 0.04 depth takes 0.4 seconds.
			position.y = ch_tr.position.y - Time.deltaTime * pressSpeed;
			ch_tr.position = position;
			if (ch_tr.position.y < _startPosition.y - pressDeepth){
				position = ch_tr.position;
				position.y = _startPosition.y - pressDeepth;
				ch_tr.position = position;
				state = ButtonState.down;
			}
		}
		if (state == ButtonState.release){
			var position = ch_tr.position;
			position.y = ch_tr.position.y + Time.deltaTime * pressSpeed;
			ch_tr.position = position;
			if (ch_tr.position.y > _startPosition.y){
				position = ch_tr.position;
				position.y = _startPosition.y;
				ch_tr.position = position;
				state = ButtonState.up;
			}
		}
		if (activeObject){
			// The object is activated while the cap sits above two thirds of the depth, about
			// 0.027 below start, and deactivated once pressed past it.
			if (ch_tr.position.y > _startPosition.y - (pressDeepth*2)/3){
				activeObject.Activate();
			} else {
				activeObject.Deactivate();
			}
		}
	}
	
	public virtual void LateUpdate () {
		if (!trigger) return;
		if (state != ButtonState.up){
			// Post-increment compares the old count, so release starts on the fifth LateUpdate
			// without a new press; a press resets the count in Update.
			if (_releaseCounter++ > 3) state = ButtonState.release;
		}
	}
	
	public virtual void 	OnTriggerStay 	(Collider other)	{
		Rigidbody other_rb = other.rigidbody;
		// A collider without its own rigidbody uses its grandparent's; contacts below the button's
		// pivot are ignored.
		if (!other_rb && other.transform.parent && other.transform.parent.parent){
			other_rb = other.transform.parent.parent.rigidbody;
		}
		if (!other_rb || other.transform.position.y < transform.position.y) return;		
		CatClass cat = other_rb.gameObject.GetComponent(typeof(CatClass)) as CatClass;
		if (cat && !canPushCat) return;
		state = ButtonState.press;
	}
}
