/*
 * Empty virtual activation hooks, Unity messages and collision callbacks that subclasses override;
 * the base versions do nothing.
 */
using UnityEngine;

[System.Serializable]
public class ActiveObjectClass : MonoBehaviour {
	public virtual void Activate()
	{
	}

	public virtual void Deactivate()
	{
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Reset()
	{
	}

	public virtual void OnCollisionStay(Collision collision)
	{
	}

	public virtual void OnCollisionExit(Collision collision)
	{
	}
}
