/*
 * Base component with empty virtual Start, LateUpdate and collision-enter hooks to override.
 */
using UnityEngine;

[System.Serializable]
public class BaseClass : MonoBehaviour {
	public virtual void Start()
	{
	}

	public virtual void LateUpdate()
	{
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
	}
}
