using UnityEngine;

[System.Serializable]
public class ActiveObjectClass : MonoBehaviour {
	/// <summary>
	/// Overridden by subclasses; the base does nothing.
	/// </summary>
	public virtual void Activate()
	{
	}

	public virtual void Deactivate()
	{
	}
}
