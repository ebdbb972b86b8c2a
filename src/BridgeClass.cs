/*
 * Slides a jointed body along X or Y between its start position and a point maxSlideDistance away,
 * moving outward while deactivated and back while activated, and freezes it as kinematic at either
 * end. Activate and Deactivate only unfreeze it on a state change, after which Update drives the
 * velocity until an end is reached. In vertical mode, contacts recorded by the collision callbacks
 * can block downward movement.
 */
using System;
using UnityEngine;


[Serializable]
public class BridgeClass : ActiveObjectClass{
	private Vector3 startPosition = Vector3.zero;
	/// <summary>
	/// Starts as activated, so the first Activate call returns at once and the bridge only moves
	/// after a Deactivate.
	/// </summary>
	private bool activation = true;
	
	public float maxSlideDistance = 2;
	public float slideSpeed= 1;
	
	//оси стороны движения. -1 влево\назад, 1 вправо\вперёд
	public int side = 1;
	
	public BRIDGE_TYPE type = BRIDGE_TYPE.HORISONTAL;
	
	/// <summary>
	/// Cleared while a contact normal points mostly up (y above 0.5), which blocks downward slides
	/// in vertical mode.
	/// </summary>
	private bool _canMoveDown = true;
	private Collider _otherCollider;
	
	public override 	void Start(){
		startPosition = transform.position;
	}
	
	public override void Activate(){
		if (activation) return;
		activation = true;
		rigidbody.isKinematic = false;
	}
	
	public override void Deactivate(){
		if (!activation) return;
		activation = false;
		rigidbody.isKinematic = false;
	}
	
	public override void OnCollisionStay(Collision collision){
		// Recomputed from this collision's contacts only, so with several touching colliders the
		// last one reported decides.
		_otherCollider = collision.collider;
		_canMoveDown = true;
		foreach (ContactPoint contact in collision.contacts){
			var normal = contact.normal;
			if (normal.y > 0.5f){
				//ударился сверху, не вращать
				_canMoveDown = false;
				break;
			}
		}
	}
	
	public override void OnCollisionExit(Collision collision){
		// Only the collider last seen in a stay callback resets the flag when it leaves.
		if (_otherCollider == collision.collider){
			_otherCollider = null;
			_canMoveDown = true;
		}
	}
	
	public override void 	Update () {
		// A kinematic bridge waits here until Activate or Deactivate clears the flag.
		if (rigidbody.isKinematic) return;
		var matJoint = GetComponent(typeof(ConfigurableJoint)) as ConfigurableJoint;
		if (type == BRIDGE_TYPE.HORISONTAL){
			matJoint.xMotion = ConfigurableJointMotion.Free;
			matJoint.yMotion = ConfigurableJointMotion.Locked;
			if (!activation){
				// Multiplying by side flips the comparison for negative directions: with side -1,
				// start x 5 and distance 2 the test becomes x > 3, so the bridge slides left at
				// slideSpeed until x reaches 3, then snaps there.
				if (transform.position.x*side < (startPosition.x + maxSlideDistance*side)*side){
					var velocity = rigidbody.velocity;
					velocity.x = slideSpeed * side;
					rigidbody.velocity = velocity;
				} else {
					if (!rigidbody.isKinematic){
						var velocity = rigidbody.velocity;
						velocity.x = 0;
						rigidbody.velocity = velocity;
						var position = transform.position;
						position.x = startPosition.x + maxSlideDistance*side;
						transform.position = position;
						rigidbody.isKinematic = true;
					}
				}
			} else {
				if (transform.position.x*side > startPosition.x*side){
					var velocity = rigidbody.velocity;
					velocity.x = -slideSpeed * side;
					rigidbody.velocity = velocity;
				} else {
					if (!rigidbody.isKinematic){
						var velocity = rigidbody.velocity;
						velocity.x = 0;
						rigidbody.velocity = velocity;
						var position = transform.position;
						position.x = startPosition.x;
						transform.position = position;
						rigidbody.isKinematic = true;
					}
				}
			}
		} else {
			print(_canMoveDown);
			matJoint.yMotion = ConfigurableJointMotion.Free;
			matJoint.xMotion = ConfigurableJointMotion.Locked;
			rigidbody.useGravity = true;
			if (!activation){
				if (transform.position.y*side < (startPosition.y + maxSlideDistance*side)*side){
					// Reads as (_canMoveDown && side < 0) || side > 0: upward slides always run,
					// downward ones only when nothing presses from above.
					if (_canMoveDown && side < 0 || side > 0){
						var velocity = rigidbody.velocity;
						velocity.y = slideSpeed * side;
						rigidbody.velocity = velocity;
					}
				} else {
					if (!rigidbody.isKinematic){
						var velocity = rigidbody.velocity;
						velocity.y = 0;
						rigidbody.velocity = velocity;
						var position = transform.position;
						position.y = startPosition.y + maxSlideDistance*side;
						transform.position = position;
						rigidbody.isKinematic = true;
					}
				}
			} else {
				if (transform.position.y*side > startPosition.y*side){
					// Same rule on the way back: with side 1 the return is downward and needs
					// _canMoveDown.
					if (_canMoveDown && side > 0 || side < 0){
						var velocity = rigidbody.velocity;
						velocity.y = -slideSpeed * side;
						rigidbody.velocity = velocity;
					}
				} else {
				if (!rigidbody.isKinematic){
					var velocity = rigidbody.velocity;
					velocity.y = 0;
					rigidbody.velocity = velocity;
					var position = transform.position;
					position.y = startPosition.y;
					transform.position = position;
					rigidbody.isKinematic = true;
					}
				}
			}
		}
	}
}
