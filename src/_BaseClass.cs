/*
 * Empty virtual Pause and Resume hooks for subclasses to override.
 */
using UnityEngine;

[System.Serializable]
public class _BaseClass : MonoBehaviour {
	public virtual void Pause()
	{
	}

	public virtual void Resume()
	{
	}
}
