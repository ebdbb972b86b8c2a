/*
 * Drives a heavy jointed board back and forth along X or Y around its start position in a sine
 * wave, setting the velocity toward the current target point every physics step.
 */
using System;
using UnityEngine;

[Serializable]
public class HangingBoardClass : MonoBehaviour{
	public float k = 20;
	public float r = 0.25f;
	public float amplitude = 0.5f, speed = 1f;
	public HANGING_BOARD_TYPE type = HANGING_BOARD_TYPE.HORISONTAL;
	private UnityEngine.Vector3 _startPosition;
	private float _time;
	
	public virtual void Start () {
		rigidbody.mass = 500;
		_startPosition = transform.position;
	}
	
	public virtual void FixedUpdate () {
		// The phase grows by speed/10 per second and wraps at 1, so with speed 1 one full cycle
		// takes 10 seconds.
		_time += Time.deltaTime * speed / 10;
		if (_time > 1) _time--;
		var matJoint = GetComponent(typeof(ConfigurableJoint)) as ConfigurableJoint;
		if (type == HANGING_BOARD_TYPE.HORISONTAL){
			var distance = transform.position.x - (_startPosition.x + Mathf.Sin(2*Mathf.PI*_time) * amplitude);
			var velocity = rigidbody.velocity;
			// Velocity is 50 times the offset from the target, so being 0.1 away gives 5 units per
			// second back toward it.
			velocity.x = -distance * 50;
			rigidbody.velocity = velocity;
			matJoint.xMotion = ConfigurableJointMotion.Free;
			matJoint.yMotion = ConfigurableJointMotion.Locked;
		} else {
			var distance = transform.position.y - (_startPosition.y + Mathf.Sin(2*Mathf.PI*_time) * amplitude);
			var velocity = rigidbody.velocity;
			velocity.y = -distance * 50;
			rigidbody.velocity = velocity;
			matJoint.yMotion = ConfigurableJointMotion.Free;
			matJoint.xMotion = ConfigurableJointMotion.Locked;
		}
	}
}
