/*
 * Plays an impact sound when the body hits something other than a cat fast enough, and a rubbing
 * sound when a large rocking piece changes spin sharply while touching something. Each physics
 * step it also pins the body to the XY plane, turning about Z only.
 */
using System;
using UnityEngine;


[Serializable]
public class BoxSound : RigidbodyClass{
	private float _oldAngVel;
	
	
	public override void OnCollisionEnter 	(Collision collision){
		base.OnCollisionEnter(collision);
		foreach (ContactPoint contact in collision.contacts){
			var contactPoint = contact.point;
			// Speed is taken at the contact point; against another rigidbody the difference of
			// both point velocities is used, so bodies moving together make no sound.
			var speed = rigidbody.GetPointVelocity(contactPoint);
			//добавляем скорость другого объекта, если он есть
			if (collision.rigidbody) speed = rigidbody.GetPointVelocity(contactPoint) - collision.rigidbody.GetPointVelocity(contactPoint);
			var cat = collision.gameObject.GetComponent(typeof(CatClass)) as CatClass;
			// Checked once per contact point, so a hit with several contacts restarts the clip
			// several times.
			if (!cat && speed.magnitude > 0.2f){
				//звук удара
				audio.volume = MusicSoundClass.GetSound();
				audio.Play();
			}
		}
	}
	
	public override void OnCollisionStay(Collision collision){
		base.OnCollisionStay(collision);
		var angVel = rigidbody.angularVelocity.z;
		foreach (ContactPoint contact in collision.contacts){
			var contactPoint = contact.point;
			var speed = rigidbody.GetPointVelocity(contactPoint);
			//добавляем скорость другого объекта, если он есть
			if (collision.rigidbody) speed = rigidbody.GetPointVelocity(contactPoint) - collision.rigidbody.GetPointVelocity(contactPoint);
			var cat = collision.gameObject.GetComponent(typeof(CatClass)) as CatClass;
			// Compares Z spin with the value from the previous stay callback; a change above 0.7
			// plays the sound, but only for pieces wider than 0.5 in local X scale.
			if (!cat && Mathf.Abs(angVel - _oldAngVel) > 0.7f){
				if (transform.localScale.x > 0.5f){
					//звук трения качающегося камня
					audio.volume = MusicSoundClass.GetSound();
					audio.Play();
				}
			}
		}
		_oldAngVel = angVel;
	}
	
	/// <summary>
	/// Clears Z position, Z velocity, X and Y spin and X and Y Euler angles left by the solver.
	/// </summary>
	public override void FixedUpdate(){
		var position = transform.position;
		position.z = 0;
		transform.position = position;
		var velocity = rigidbody.velocity;
		velocity.z = 0;
		rigidbody.velocity = velocity;
		var angularVelocity = rigidbody.angularVelocity;
		angularVelocity.y = 0;
		rigidbody.angularVelocity = angularVelocity;
		angularVelocity = rigidbody.angularVelocity;
		angularVelocity.x = 0;
		rigidbody.angularVelocity = angularVelocity;
		var rotation = rigidbody.rotation;
		var eulers = rotation.eulerAngles;
		eulers.y = 0;
		rotation.eulerAngles = eulers;
		rigidbody.rotation = rotation;
		rotation = rigidbody.rotation;
		eulers = rotation.eulerAngles;
		eulers.x = 0;
		rotation.eulerAngles = eulers;
		rigidbody.rotation = rotation;
	}
}
