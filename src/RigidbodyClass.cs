/*
 * Tracks which collider touches this body on each side, using contact normals, and gives
 * subclasses empty hooks for landing, ceiling hits and any collision. Enter and stay events both
 * run OnCollision. Enter also compares the up and down colliders before and after, to fire
 * CollideUp and CollideDown, and exit clears whatever side the leaving collider held. Landing on a
 * body with a rigidbody copies its velocity.
 */
using UnityEngine;
[System.Serializable]
public class RigidbodyClass : MonoBehaviour  {
	
	public Collider leftCollider;
	public Collider rightCollider;
	public Collider upCollider;
	public Collider downCollider;

	public static float MUL = 1.0F;

	virtual public  void CollideUp (){}
	virtual public  void CollideDown (){}
	virtual public  void Collide (){}

	virtual public  void Awake (){}
	virtual public  void Update (){}
	virtual public  void LateUpdate (){}
	virtual public  void Jump (){}
	virtual public  void MoveLeft (float value){}
	virtual public  void MoveRight (float value){}
	virtual public  void PushCat (float forceValue){}
	virtual public  float GetForceValue (float velocityValue){return 0;}
	virtual public  void PlayCheck (){}
	virtual public  void PlayJump (){}
	virtual public  void PlayDead (){}


	private bool _getUnderMove;
	private Vector3 _addPosition;

	virtual public void OnCollision (Collision collision, bool isStart)
	{
		// MUL is static, so this resets it for every instance on every contact event.
		MUL = 1;

		Collider col = collision.collider;

		Collider _down = null;

		if (col)
		{

			foreach(ContactPoint contact in collision.contacts)
			{
				Vector3 normal = contact.normal;
				
				// 0.866 is the cosine of 30 degrees, so a normal counts as a side hit only when it
				// is within 30 degrees of horizontal.
				float side = 0.866F;
				if (normal.x >  side)
				if (contact.thisCollider.transform.position.x>contact.otherCollider.transform.position.x)
				{

					// A collider holds one side at a time, so taking it as left clears it from the
					// others.
					leftCollider = col;
					if (rightCollider == col) 	rightCollider = null;
					if (downCollider ==  col) 	downCollider = null;
					if (upCollider == col) 		upCollider = null;
					
				}
				
				if (normal.x < -side)
				if (contact.thisCollider.transform.position.x<contact.otherCollider.transform.position.x)
				{
					rightCollider = col;
					if (leftCollider == col) leftCollider = null;
					if (downCollider == col) downCollider = null;
					if (upCollider == col) upCollider = null;
				}
				
				
				// 0.5 is the cosine of 60 degrees, so any normal within 60 degrees of straight up
				// counts as ground, with no position check.
				if (normal.y > 0.5F) 
				{
					{
						_down = col;
						if (isStart){
						
							Rigidbody colRigit = _down.rigidbody;
							
							// This returns from the whole method, skipping the remaining contacts
							// and the ground bookkeeping after the loop.
							if ( _down.GetComponent(typeof(BatutClass))) return;
							
							// Falls back to the grandparent's rigidbody, so a collider two levels
							// under a moving body counts as part of that body.
							if (!colRigit)
								if (_down.transform.parent)
									if (_down.transform.parent.parent)
										colRigit = _down.transform.parent.parent.rigidbody;
							if ( colRigit ) 
								rigidbody.velocity = colRigit.velocity;													
							else  
							{
								if(!_down.GetComponent(typeof(SwingClass)))
									rigidbody.velocity = Vector3.zero;
							}
						}	
						
						
					}
				}
			
				
				if (normal.y < -0.5F) 
					if (contact.thisCollider.transform.position.y<contact.otherCollider.transform.position.y){
						
					upCollider = col;
					
					if (leftCollider == col) leftCollider = null;
					if (rightCollider == col) rightCollider = null;
					if (downCollider == col) downCollider = null;
					
					if (isStart)					
						rigidbody.velocity = Vector3.zero;
					
				}
			}
		}
		
		// Ground wins: the left or right slot is cleared when it holds the ground collider or a
		// collider under the same grandparent rigidbody, so parts of one platform are not also
		// treated as walls.
		if (_down)
		{
			Rigidbody leftPlatform = null;
			if (leftCollider)
				if (leftCollider.transform.parent)
					if (leftCollider.transform.parent.parent)
						leftPlatform = leftCollider.transform.parent.parent.rigidbody;
						
			Rigidbody rightPlatform = null;
			if (rightCollider)
				if (rightCollider.transform.parent)
					if (rightCollider.transform.parent.parent)
						rightPlatform = rightCollider.transform.parent.parent.rigidbody;
					
			Rigidbody downPlatform = null;
			if (_down)
				if (_down.transform.parent)
					if (_down.transform.parent.parent)
						 downPlatform = _down.transform.parent.parent.rigidbody;
				
			
			
			
			downCollider = _down;
			
			if (leftCollider == downCollider)
				leftCollider = null;
			else if (leftPlatform && leftPlatform == downPlatform)
				leftCollider = null;
			
			
			if (rightCollider == downCollider)
				rightCollider = null;
			else if (rightPlatform && rightPlatform == downPlatform)
				rightCollider = null;
			
			if (upCollider == downCollider)
				upCollider = null;
			
			
		}
	}
	int GetColliderCount()
	{
		int count = 0;
		if (downCollider) count++;
		if (rightCollider) count++;
		if (upCollider) count++;
		if(leftCollider) count++;
		return count;
	}
	virtual public  void OnCollisionEnter (Collision collision)
	{		
		
		// Cached before OnCollision so that only newly gained up or down contacts fire the hooks.
		Collider cacheUpCollider = upCollider;
		Collider cacheDownCollider = downCollider;
		Vector3 cacheVelocity = rigidbody.velocity;

		OnCollision (collision, true);
 
		Collide ();
		
		if (!cacheUpCollider && upCollider)
			CollideUp();
		
		if (!cacheDownCollider && downCollider)
		{
			if (downCollider.rigidbody)
			{
				// Example: falling at -3 onto a still platform gives 0 - (-3) = 3, which is above
				// 0.1, so CollideDown fires; matching speeds give 0 and it does not.
				if (downCollider.rigidbody.velocity.y - cacheVelocity.y > 0.1f)
				{
					CollideDown();
				}
			}
			else
			{
				// Static ground needs a downward speed over 0.1 before impact.
				if (cacheVelocity.y < -0.1f)
				{	
					CollideDown();
				}
			}
		}
	}
	
	virtual public  void OnCollisionStay (Collision collision)
	{					
		OnCollision (collision, false);
	}
	
	virtual public void  OnCollisionExit (Collision collision)
	{
		Collider col = collision.collider;
		if (col)
		{
			if (col == leftCollider) leftCollider = null;
			if (col == rightCollider) rightCollider = null;
			if (col == downCollider) downCollider = null;
			if (col == upCollider) upCollider = null;
		}
	}
	
	virtual public void FixedUpdate()
	{
	}
	
	virtual public void Start()
	{
	
	}
	
	virtual public void Reset()
	{	
		leftCollider = null;
		rightCollider=null;
		upCollider =null;
		downCollider=null;	
	}
}
