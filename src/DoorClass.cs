/*
 * Swings a door 90 degrees about Y on Deactivate and back to 0 on Activate, at 100 degrees per
 * second, playing its sound on each change. The position follows a 0.2 radius arc from the one
 * stored in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class DoorClass : ActiveObjectClass{
	public DOOR_SIDE side = DOOR_SIDE.right;
	private UnityEngine.Vector3 _startPosition;
	private static float _openSpeed = 100;
	private bool _mustRotate;
	/// <summary>
	/// Starts true with rotation 0, so only Deactivate starts the first swing.
	/// </summary>
	private bool _isOpening = true;
	private float _rotation;
	
	public override void Awake(){
		_startPosition = transform.position;
	}
	
	public override void 	Activate (){
		if (_isOpening) return;
		_mustRotate = true;
		_isOpening = true;	
		audio.volume = MusicSoundClass.GetSound();
		audio.Play();
	}
	
	public override void 	Deactivate (){
		if (!_isOpening) return;
		_mustRotate = true;
		_isOpening = false;
		audio.volume = MusicSoundClass.GetSound();
		audio.Play();
	}
	
	public override void	Update (){
		if (!_mustRotate) return;
		if ((!_isOpening && side == DOOR_SIDE.left) || (_isOpening && side == DOOR_SIDE.right)){
			_rotation += _openSpeed*Time.deltaTime;
		} else {
			_rotation -= _openSpeed*Time.deltaTime;
		}
		if (_rotation > 90){
			_rotation = 90;
			_mustRotate = false;
		}
		if (_rotation < -90){
			_rotation = -90;
			_mustRotate = false;
		}
		if (_isOpening){
			// Returning from ±90, passing 0 ends the swing at 0; a right door closes toward -90, a
			// left one toward +90.
			if ((side == DOOR_SIDE.left && _rotation < 0) || (side == DOOR_SIDE.right && _rotation > 0)){
				_rotation = 0;
				_mustRotate = false;
			}
		}
		var rotation = transform.rotation;
		var eulers = rotation.eulerAngles;
		eulers.y = _rotation;
		rotation.eulerAngles = eulers;
		transform.rotation = rotation;
		// At 90 degrees the offset is 0.2 × (-1, 0, 1), that is (-0.2, 0, 0.2).
		transform.position = _startPosition + 
			0.2f*new Vector3(-Mathf.Sin(_rotation*Mathf.Deg2Rad), 0, 1 - Mathf.Cos(_rotation*Mathf.Deg2Rad));
	}
	
	/// <summary>
	/// Resets state only; the transform keeps its last pose until the next swing.
	/// </summary>
	public override void	Reset (){
		_rotation = 0;
		_mustRotate = false;
		_isOpening = true;
	}
}
