/*
 * Loses the level when a cat is hit while the wheel falls faster than 0.5 units per second, and
 * loops a rolling sound while the wheel spins about Z, pausing it while the time scale is below
 * 0.5.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelClass : BaseClass{
	private LevelLogicClass levelLogic;
	
	private bool _isMove;
	private bool _isPause;
	
	public override void Start () {
		levelLogic = FindObjectOfType(typeof(LevelLogicClass)) as LevelLogicClass;
	}
	
	public override void OnCollisionEnter(Collision collision){
		if (!collision.rigidbody) return;
		var cat = collision.gameObject.GetComponent(typeof(CatClass)) as CatClass;
		if (cat){
			//с какой-то скоростью полетает
			if (rigidbody.velocity.y < -0.5f) AllLevelsClass.LoseLevel();	
		}
	}
	
	public override void LateUpdate () {
		// Woken every frame so the body does not fall asleep between spin checks.
		rigidbody.WakeUp();
		if (Mathf.Abs(rigidbody.angularVelocity.z) > 0.15f && !_isMove){
			_isMove = true;
			audio.volume = MusicSoundClass.GetSound();
			audio.Play();
		}
		// The same 0.15 threshold starts and stops the sound.
		if (Mathf.Abs(rigidbody.angularVelocity.z) < 0.15f && _isMove){
			_isMove = false;
			audio.Stop();
		}
		if (_isPause && Time.timeScale > 0.5){
			_isPause = false;
			if (_isMove) audio.Play();
		}		
		if (!_isPause && Time.timeScale < 0.5f){
			_isPause = true;
			audio.Pause();
		}
	}
}
