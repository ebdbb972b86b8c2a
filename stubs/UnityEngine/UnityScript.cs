// Stand-in of the UnityScript and Boo runtime pieces that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>A growing list of any values.</summary>
	public class Array
	{
		readonly List<object> items = new List<object>();
		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
		public void Add(object value) { items.Add(value); }
		/// <summary>A typed array of the items.</summary>
		public System.Array ToBuiltin(Type type)
		{
			var array = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
			return array;
		}
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object collection) { return ((IEnumerable)collection).GetEnumerator(); }
		/// <summary>Writes a changed value back into the collection; references need nothing.</summary>
		public static void Update(IEnumerator enumerator, object value) { }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return toType == typeof(string) ? value.ToString() : Convert.ChangeType(value, toType);
		}
	}
}
