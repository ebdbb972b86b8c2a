/*
 * Pause stores the body's velocity and makes it kinematic; Resume restores that velocity and wakes
 * the body, so calls must pair.
 */
using UnityEngine;

[System.Serializable]
public class BasePhysicsClass : MonoBehaviour {
	private Vector3 velocity;

	public virtual void Pause()
	{
		velocity = rigidbody.velocity;
		rigidbody.isKinematic = true;
	}

	public virtual void Resume()
	{
		rigidbody.velocity = velocity;
		rigidbody.isKinematic = false;
		rigidbody.WakeUp();
	}
}
