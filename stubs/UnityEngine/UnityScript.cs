// Stand-in of the UnityScript runtime piece that the scripts call: its Array.
using System;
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
}
