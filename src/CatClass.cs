/*
 * Drives one player cat. MoveLeft, MoveRight and Jump only queue work: a horizontal push or a jump
 * press time, which FixedUpdate and Update later apply to the rigidbody. A push also applies an
 * equal and opposite force to the body the cat stands on, and the cat shoves a lighter neighbour
 * only when that neighbour is not itself blocked. Movement and collision callbacks set _pack, an
 * animation pack index that LateUpdate sends to the first child's UVAnimationClass whenever it
 * changes.
 */
using UnityEngine;

[System.Serializable]
public class CatClass : RigidbodyClass {
		public CAT_TYPE type;
		public float jumpHeight =0.0f;
		public AudioClip jumpClip;
		public AudioClip deadClip; 
		public AudioClip switchClip;
		bool _canPlayDead = true;
		/// <summary>
		/// A value of -10 means no jump is pending; Jump stores the press time, and Update honours
		/// it for jumpTimeDelta seconds.
		/// </summary>
		float startJumpTime = -10;
		const float jumpTimeDelta = 0.1f;
		bool _mustPush = false;
		Vector3 _pushValue;
		Rigidbody _down;
		/// <summary>
		/// A neighbour is pushable only if its mass is below this multiple of the cat's own mass,
		/// e.g. below 1.65 for a cat of mass 1.
		/// </summary>
		const float _mas_mul = 1.65f;
		bool _sideLeft = false;
		public bool isUnderControl = true;
		UVAnimationClass body;
		/// <summary>
		/// _pack is the wanted animation pack and _oldPack the last one sent; -1 makes the next
		/// LateUpdate send it.
		/// </summary>
		int _pack = -1;
		int _oldPack = -1;
		
	public override void  PlayCheck (){
        audio.volume = MusicSoundClass.GetSound();
        audio.clip = switchClip;
		audio.Play ();
	}
	public override void  PlayJump (){
        audio.volume = MusicSoundClass.GetSound();
        audio.clip = jumpClip;
		audio.Play ();
	}
	public override void  PlayDead (){
        if (!_canPlayDead)
            return;

        audio.volume = MusicSoundClass.GetSound();
        audio.clip = deadClip;
        audio.Play ();
        _canPlayDead = false;
	}
	public override void  Update (){
		
		// While the body is kinematic, jump and fall handling are skipped.
		if (rigidbody.isKinematic) return;


		// A buffered jump fires if, within 0.1 s of the press, the cat stands on something or is
		// wedged between left and right contacts with nothing above or below. Launch speed is
		// sqrt(2*g*h): with gravity.y -10 and jumpHeight 0.5 it is sqrt(10), about 3.16.
		if (Time.time <= startJumpTime + jumpTimeDelta)
		if (downCollider || (rightCollider && leftCollider && !downCollider && !upCollider))
		{	float jumpVelocity = Mathf.Sqrt (2*-Physics.gravity.y*jumpHeight);
			Vector3 v = rigidbody.velocity;
			v.y = jumpVelocity;
			rigidbody.velocity = v;
			// Clearing the press time makes the jump fire once.
			startJumpTime = -10;
			_pack = 5;
		}
		if( transform.position.y < -0.3f ){
			float dir = -0.5f; // any -ve velocity is fine, it'll either need to fall or not go up...
			Vector3 v = rigidbody.velocity;
			v.y = dir;
			rigidbody.velocity = v;
			// This runs every frame while the cat is low, but _canPlayDead limits it to one sound
			// until the cat rises again.
			PlayDead ();
		}else{
			_canPlayDead = true;
		}
	}

	public override void  Jump (){
		startJumpTime = Time.time;
		isUnderControl = true;
	}

	/// <summary>
	/// _down receives the opposite force in FixedUpdate, so it is refreshed on every push, or
	/// cleared when nothing with a body is below.
	/// </summary>
	public override void PushCat( float forceValue ){
		// assigning new _down with _pushValue is a must
		if (downCollider){
			// The body below is taken from the collider itself, or from its grandparent when the
			// collider sits on a nested child.
			if (downCollider.rigidbody)
				_down = downCollider.rigidbody;	
			else if (downCollider.transform.parent && downCollider.transform.parent.parent)
				_down = downCollider.transform.parent.parent.rigidbody;
			else
				_down = null;
		}else{
			_down = null;
		}
		// The push is only stored here; FixedUpdate applies it on the next physics step.
		_mustPush = true;
		_pushValue = new Vector3(forceValue, 0, 0);
	}
	public override void  FixedUpdate (){
		//physics limitation (in case the values are ~0, then a lot's happening)
		float x = Mathf.Max (-1.5f ,Mathf.Min(1.5f, rigidbody.velocity.x));
		Vector3 v = rigidbody.velocity;
		v.x = x;
		rigidbody.velocity = v;
		// The pending push is applied once with a 1.7*RigidbodyClass.MUL gain, and the opposite
		// force goes to the body below so both react.
		if (_mustPush){
			float coeff = 1.7f*RigidbodyClass.MUL;
			rigidbody.AddForce(_pushValue * coeff);
			if (_down)
                _down.AddForce(-_pushValue * coeff);
            _mustPush = false;
		}
		base.FixedUpdate ();
	}

	public override float GetForceValue( float velocityValue ){
		// Force is proportional to the gap between the target and the current horizontal speed.
		float dVelocity = velocityValue - rigidbody.velocity.x;
		// On a moving body that is not a cat, that body's speed is added, so the target is
		// relative to it; standing on another cat adds nothing.
		if (downCollider && downCollider.rigidbody){
			CatClass downCat = (CatClass)downCollider.gameObject.GetComponent(typeof(CatClass));
			if (!downCat)
				dVelocity += downCollider.rigidbody.velocity.x;
		}
		// In the air with no side contact, the correction is capped at 0.2 either way.
		if (!downCollider){
			if (dVelocity > 0 && !rightCollider)
				dVelocity = Mathf.Min (dVelocity, 0.2f);
			if (dVelocity < 0 && !leftCollider)
				dVelocity = Mathf.Max (dVelocity, -0.2f);
		}
		// Animation 2 runs at 14 frames per second per unit of input; the new rate applies when
		// that animation next starts.
		body.SetAnimationFPS (2,14*Mathf.Abs(velocityValue));
		// Example: mass 1, target -1, current 0 on a static floor, deltaTime 0.02 gives -16.
		return rigidbody.mass * dVelocity * 800 * Time.deltaTime;
	}

	/// <summary>
	/// The move returns without a push if the neighbour has no body, is at least _mas_mul times
	/// heavier, or is lighter but its own left side touches a static or heavy object. A pushable
	/// neighbour gets 1.5 times the force.
	/// </summary>
	public override void  MoveLeft ( float value  ){
		float force = GetForceValue(-value);
		if (leftCollider)
		{
			Rigidbody r = leftCollider.rigidbody;
			if (!r && leftCollider.transform.parent && leftCollider.transform.parent.parent)
				r = leftCollider.transform.parent.parent.rigidbody;
			if (r && r.mass < _mas_mul*rigidbody.mass){
				RigidbodyClass bc = (RigidbodyClass)r.gameObject.GetComponent(typeof(RigidbodyClass));
				if (bc && bc.leftCollider && (!bc.leftCollider.rigidbody || bc.leftCollider.rigidbody.mass >= _mas_mul*rigidbody.mass))
					return;
			}else return;
			PushCat(force*1.5f);
		}else PushCat(force);
		isUnderControl = true;
		// The sprite is mirrored once per turn: its local x is negated and it is rotated to 180
		// degrees about y, with _sideLeft tracking the facing.
		if (body && !_sideLeft) { Vector3 p = body.transform.localPosition; p.x = -body.transform.localPosition.x; body.transform.localPosition = p; Quaternion r = body.transform.localRotation; Vector3 v = r.eulerAngles; v.y = 180; r.eulerAngles = v; body.transform.localRotation = r; _sideLeft = true; };
		// Moving on the ground selects pack 1.
		if (downCollider)
			_pack = 1;
	}
	/// <summary>
	/// Mirrors MoveLeft, using the right contact and turning the sprite back to 0 degrees.
	/// </summary>
	public override void  MoveRight ( float value  ){
		float force = GetForceValue(value);
		if (rightCollider){
			Rigidbody r = rightCollider.rigidbody;
			if (!r && rightCollider.transform.parent && rightCollider.transform.parent.parent)
				r = rightCollider.transform.parent.parent.rigidbody;
			if (r && r.mass < _mas_mul*rigidbody.mass){
				RigidbodyClass bc = (RigidbodyClass)r.gameObject.GetComponent(typeof(RigidbodyClass));
				if (bc && bc.rightCollider && (!bc.rightCollider.rigidbody || bc.rightCollider.rigidbody.mass >= _mas_mul*rigidbody.mass))
					return;
			}else return;
			PushCat(force*1.5f);
		}else PushCat(force);
		isUnderControl = true;
		if (body && _sideLeft) { Vector3 p = body.transform.localPosition; p.x = -body.transform.localPosition.x; body.transform.localPosition = p; Quaternion r = body.transform.localRotation; Vector3 v = r.eulerAngles; v.y = 0; r.eulerAngles = v; body.transform.localRotation = r; _sideLeft = false; };
		if (downCollider)
			_pack = 1;
	}
	public override void  Reset (){
		startJumpTime = -10;
		base.Reset ();
	}
	/// <summary>
	/// Clearing _oldPack makes LateUpdate resend the current pack; landing after a jump (pack 5)
	/// switches to pack 2.
	/// </summary>
	public override void Collide(){
		_oldPack = -1;
		if(downCollider && _pack == 5)
			_pack = 2;
	}
	public override void CollideUp()
	{
		_pack = 4;
	}
	public override void CollideDown()
	{
		_pack = 6;
	}
	public override void  LateUpdate (){
		if (body){
			if (_oldPack != _pack){
				body.PlayPack(_pack);
				_oldPack = _pack;
			}
		}else return;
		// Packs 4, 6 and 5 play until the body reports its pack finished; otherwise the cat falls
		// back to pack 2 on the ground or 3 in the air.
		if (_pack == 4 || _pack == 6 || _pack == 5)if (!body.IsEnd()) return;
		if (downCollider)
			_pack = 2;
		else
			_pack = 3;
	}
	/// <summary>
	/// Only the first child is checked; body stays null if that child has no UVAnimationClass, and
	/// LateUpdate then does nothing.
	/// </summary>
	public override void  Awake (){
		foreach (Transform child in transform ){
			body = (UVAnimationClass)child.gameObject.GetComponent (typeof(UVAnimationClass));
			break;
		}
	}
}
