/*
 * Gives an uncontrolled little cat a push along X and doubles its speed as it leaves the swing,
 * but only in a frame where a cat of another type was also touching it.
 */
using System;
using UnityEngine;

[Serializable]
public class SwingClass : MonoBehaviour{
	private bool _canAddForce;
	
	public virtual void OnCollisionStay(Collision collision){
		CatClass cat = null;
		if (collision.collider.transform.parent && collision.collider.transform.parent.parent)
			cat = collision.collider.transform.parent.parent.GetComponent(typeof(CatClass)) as CatClass;
		// Accumulated over the frame's stay callbacks and cleared in LateUpdate, so it never
		// carries into the next frame.
		_canAddForce |= cat != null && cat.type != CAT_TYPE.LITTLE;
	}
	
	public virtual void	OnCollisionExit	(Collision collision){
		print(_canAddForce);
		if (!_canAddForce) return;
		CatClass cat = null;
		if (collision.collider.transform.parent && collision.collider.transform.parent.parent)
			cat = collision.collider.transform.parent.parent.GetComponent(typeof(CatClass)) as CatClass;
		if (cat && cat.type == CAT_TYPE.LITTLE && !cat.isUnderControl){
			cat.rigidbody.AddForce(new UnityEngine.Vector3(20, 0, 0));
			cat.rigidbody.velocity = cat.rigidbody.velocity * 2;
		}
	}
	
	public virtual void	LateUpdate	(){
		_canAddForce = false;
	}
}
