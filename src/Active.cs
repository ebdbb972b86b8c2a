/*
 * Switches scene objects on and off, either singly or across a whole transform hierarchy. The
 * recursive overloads walk child transforms depth first. A call that is not forced is skipped when
 * the root already has the requested state. Once a root changes, every descendant is set with
 * force, so children are written even when their state already matches.
 */
using UnityEngine;


[System.Serializable]
public class Active
{
	public static void Set(GameObject @object, bool value)
	{
		@object.active = value;
	}
	public static void Set(Transform transform, bool value)
	{
		transform.gameObject.active = value;
	}
	public static void Set(Component component, bool value)
	{
		component.gameObject.active = value;
	}
	public static void SetRecursive(Component component, bool value)
	{
		SetRecursive(component, value, false);
	}
	public static void SetRecursive(Component component, bool value, bool force)
	{
		// The early return checks only this object, so a hierarchy whose root already matches but
		// whose children differ is left as it is unless force is passed.
		if (component.gameObject.active == value && !force) return;
		Set(component, value);
		foreach(Transform tr in component.transform) SetRecursive(tr, value, true);
	}
	public static void SetRecursive(GameObject @object, bool value)
	{
		SetRecursive(@object, value, false);
	}
	public static void SetRecursive(GameObject @object, bool value, bool force)
	{
		if (@object.active == value && !force) return;
		Set(@object, value);
		foreach(Transform tr in @object.transform) SetRecursive(tr, value, true);
	}
	public static void SetRecursive(Transform transform, bool value)
	{
		SetRecursive(transform, value, false);
	}
	public static void SetRecursive(Transform transform, bool value, bool force)
	{
		if (transform.gameObject.active == value && !force) return;
		Set(transform, value);
		foreach(Transform tr in transform) SetRecursive(tr, value, true);
	}
	public static void SetChildren(GameObject @object, bool value)
	{
		// Each child goes through the non-forced overload, so a child already at the requested
		// value keeps its subtree untouched, while the parent itself is never changed.
		foreach(Transform tr in @object.transform) SetRecursive(tr.transform, value);
	}
	public static void SetChildren(Transform transform, bool value)
	{
		foreach(Transform tr in transform) SetRecursive(tr, value);
	}
}
