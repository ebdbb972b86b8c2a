/*
 * Bounces a body that lands on this object by setting its upward speed so it rises to jumpHeight,
 * then plays this object's sound at the game's sound volume.
 */
using System;
using UnityEngine;

[Serializable]
public class BatutClass : MonoBehaviour{
	public float jumpHeight = 1.55f;
	
	public virtual void OnCollisionEnter(Collision collision){
		var collider = collision.collider;
		if (collider){
			// Only the first contact counts, and its normal must point almost straight down (y
			// below -0.9, within about 26 degrees).
			if (collision.contacts[0].normal.y < -0.9f){
				var rigid = collider.rigidbody;
				//игнорим попытки столкновение со скажем другим колайдером Игрока, нам нужен рб
				if (!rigid && collider.transform.parent && collider.transform.parent.parent){
					rigid = collider.transform.parent.parent.rigidbody;
				}
				// Reaching height h needs launch speed sqrt(2gh); with gravity.y -9.81 and 1.55
				// this is about 5.5.
				var jumpVel = Mathf.Sqrt(2 * -Physics.gravity.y * jumpHeight);
				var velocity = rigid.velocity;
				velocity.y = jumpVel;
				rigid.velocity = velocity;
				audio.volume = MusicSoundClass.GetSound();
				audio.Play();
			}
		}
	}
}
