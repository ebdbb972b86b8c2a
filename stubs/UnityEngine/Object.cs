// Stand-in of the engine: objects, components and transforms. Unity 3's per-object `active`:
// a child keeps its own state whatever its parent's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Object identity, components and a transform tree, as the engine provides them. Objects are
	/// registered in Engine on creation and count as null once Destroy has acted. Instantiate
	/// copies a tree and remaps references into it. Activation and AddComponent hand behaviours to
	/// Engine unless Engine.loading is set.
	/// </summary>
	public class Object
	{
		public string name = "";
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aGone = !a, bGone = !b;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>Acts at the end of the frame.</summary>
		public static void Destroy(Object obj) { Engine.toDestroy.Add(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			Transform t = target is GameObject go ? go.transform : ((Component)target).transform;
			while (t.parent) t = t.parent;
			t.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type) { return Engine.Find(type).FirstOrDefault(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.Find(type).ToList();
			var array = (Object[])System.Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) array[i] = found[i];
			return array;
		}

		/// <summary>Copies the object, its components' fields and its children; references into the copied tree point at the copies.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original is GameObject g ? g : ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = source.Copy(map);
			foreach (var component in map.Values.OfType<Component>())
				foreach (var field in Engine.Fields(component.GetType()))
					if (field.GetValue(component) is Object value && map.TryGetValue(value, out var mapped))
						field.SetValue(component, mapped);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy, true);
			return original is GameObject ? copy : map[original];
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool keep;
		internal bool activeSelf = true;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>Activation sends Awake the first time and OnEnable each time.</summary>
		public bool active
		{
			get { return activeSelf; }
			set
			{
				if (activeSelf == value) return;
				activeSelf = value;
				if (!Engine.loading && value) Engine.Wake(this, false);
			}
		}

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (!Engine.loading && activeSelf && component is MonoBehaviour mb) Engine.Enable(mb);
			return component;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag simply matches nothing here, where Unity throws for a tag that is
			// not defined.
			return Engine.objects.Where(o => o.tag == tag && o.active && !o.destroyed).ToArray();
		}

		internal GameObject Copy(Dictionary<Object, Object> map)
		{
			bool wasLoading = Engine.loading;
			Engine.loading = true;
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (var component in components.Where(c => c != transform))
			{
				var clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in transform)
				child.gameObject.Copy(map).transform.parent = copy.transform;
			Engine.loading = wasLoading;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var found = new List<Component>();
			Collect(transform, type, includeInactive, found);
			return found.ToArray();
		}
		static void Collect(Transform t, Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !t.gameObject.active) return;
			found.AddRange(t.gameObject.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
			foreach (Transform child in t) Collect(child, type, includeInactive, found);
		}

		internal virtual Component Clone()
		{
			// MemberwiseClone copies every field, private and non-serialized ones included,
			// whereas Unity's Instantiate carries over only serialized fields.
			var clone = (Component)MemberwiseClone();
			if (clone is MonoBehaviour mb) mb.awoken = mb.started = false;
			return clone;
		}
		/// <summary>
		/// Gives only the object's name, where Unity appends the component type in parentheses.
		/// </summary>
		public override string ToString() { return gameObject ? gameObject.name : name; }
	}

	/// <summary>Positions add up along the parents; rotations and scales are each object's own.</summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale = Vector3.one;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			// Unlike Unity, a parent's rotation and scale never move a child's world position
			// here.
			get { return _parent ? _parent.position + localPosition : localPosition; }
			set { localPosition = _parent ? value - _parent.position : value; }
		}
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		/// <summary>Keeps the world position.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				var world = position;
				if (!ReferenceEquals(_parent, null)) _parent.children.Remove(this);
				_parent = value;
				if (value) value.children.Add(this);
				position = world;
			}
		}

		public IEnumerator GetEnumerator() { return children.Where(c => !c.destroyed).ToList().GetEnumerator(); }
		internal override Component Clone() { throw new InvalidOperationException(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }

		/// <summary>Runs the routine to its first yield at once; the rest runs after Update each frame.</summary>
		public Coroutine StartCoroutine_Auto(IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			Engine.Step(coroutine);
			if (!coroutine.done) Engine.routines.Add(coroutine);
			return coroutine;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeTime;
		internal bool done;
	}

	/// <summary>Counts scaled time.</summary>
	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class ExecuteInEditMode : Attribute { }
	public class HideInInspector : Attribute { }
}
