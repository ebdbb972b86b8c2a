/*
 * Base component with empty virtual Activate and Deactivate hooks for subclasses.
 */
using UnityEngine;

[System.Serializable]
public class ActiveObject : MonoBehaviour {
	public virtual void Activate()
	{
	}

	public virtual void Deactivate()
	{
	}
}
