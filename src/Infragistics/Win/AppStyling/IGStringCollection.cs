/*
 * Keeps strings in one private list in the order they were added, with duplicates allowed. Code in
 * the assembly adds, removes, looks up and indexes, while enumeration and cloning are public
 * through the interfaces.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// A list of strings (the colour categories of a style library): add, remove, find, count,
	/// copy to an array, and clone.
	/// </summary>
	internal sealed class IGStringCollection : IEnumerable<string>, ICloneable
	{
		private readonly List<string> items;

		internal IGStringCollection(int capacity)
		{
			this.items = new List<string>(capacity);
		}

		internal int Count
		{
			get { return this.items.Count; }
		}

		internal string this[int index]
		{
			get { return this.items[index]; }
		}

		internal void Add(string value)
		{
			this.items.Add(value);
		}

		/// <summary>
		/// Removes only the first equal string and returns false when there is none.
		/// </summary>
		internal bool Remove(string value)
		{
			return this.items.Remove(value);
		}

		internal bool Contains(string value)
		{
			return this.items.Contains(value);
		}

		internal string[] ToArray()
		{
			return this.items.ToArray();
		}

		public object Clone()
		{
			// The clone starts with capacity for the current count, so AddRange fills its own
			// separate list without growing.
			IGStringCollection clone = new IGStringCollection(this.items.Count);
			clone.items.AddRange(this.items);
			return clone;
		}

		/// <summary>
		/// This enumerates the live list, so calling Add or Remove during a foreach makes the next
		/// step throw InvalidOperationException.
		/// </summary>
		public IEnumerator<string> GetEnumerator()
		{
			return this.items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.items.GetEnumerator();
		}
	}
}
