// Stand-in of the engine's physics: no collision detection, gravity or solver. Each physics step
// moves a non-kinematic body by its velocity; contacts come from the example (Engine.Hold).
namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool isKinematic, useGravity = true;
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		/// <summary>Changes velocity by force / mass times the physics step.</summary>
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime; }
		public void WakeUp() { }
		public Vector3 GetPointVelocity(Vector3 worldPoint) { return velocity + Vector3.Cross(angularVelocity, worldPoint - transform.position); }
	}

	public class Collider : Component { }

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public GameObject gameObject;
		public ContactPoint[] contacts;

		/// <summary>The rigidbody on the object or on its nearest parent that has one.</summary>
		internal static Rigidbody Body(GameObject go)
		{
			for (var t = go.transform; t; t = t.parent)
				if (t.rigidbody) return t.rigidbody;
			return null;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public enum ConfigurableJointMotion { Locked, Limited, Free }

	public class ConfigurableJoint : Component
	{
		public ConfigurableJointMotion xMotion, yMotion;
	}
}
