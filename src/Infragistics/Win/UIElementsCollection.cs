using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win
{
	/// <summary>
	/// The child elements of an element, in the order they are drawn.
	/// </summary>
	public class UIElementsCollection : IList<UIElement>, IList
	{
		private readonly List<UIElement> list;

		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public UIElementsCollection() : this(0)
		{
		}

		/// <summary>
		/// Creates an empty collection with room for <paramref name="initialCapacity"/> elements.
		/// </summary>
		public UIElementsCollection(int initialCapacity)
		{
			this.list = new List<UIElement>(Math.Max(0, initialCapacity));
		}

		/// <summary>
		/// The collection as an ArrayList over it (elements extracted from the ArrayList leave the collection).
		/// </summary>
		public static explicit operator ArrayList(UIElementsCollection elements)
		{
			return elements == null ? null : ArrayList.Adapter(elements);
		}

		/// <summary>
		/// The number of elements in the collection.
		/// </summary>
		public int Count
		{
			get { return this.list.Count; }
		}

		/// <summary>
		/// The element at <paramref name="index"/>.
		/// </summary>
		public UIElement this[int index]
		{
			get { return this.list[index]; }
			set { this.list[index] = value; }
		}

		/// <summary>
		/// Adds an element at the end of the collection and returns its index.
		/// </summary>
		public int Add(UIElement element)
		{
			this.list.Add(element);
			return this.list.Count - 1;
		}

		/// <summary>
		/// Adds the elements at the end of the collection.
		/// </summary>
		public void AddRange(IEnumerable<UIElement> elements)
		{
			if (elements != null)
				this.list.AddRange(elements);
		}

		/// <summary>
		/// Inserts an element at <paramref name="index"/>.
		/// </summary>
		public void Insert(int index, UIElement element)
		{
			this.list.Insert(index, element);
		}

		/// <summary>
		/// Removes an element; returns false when it was not in the collection.
		/// </summary>
		public bool Remove(UIElement element)
		{
			return this.list.Remove(element);
		}

		/// <summary>
		/// Removes the element at <paramref name="index"/>.
		/// </summary>
		public void RemoveAt(int index)
		{
			this.list.RemoveAt(index);
		}

		/// <summary>
		/// Removes all elements without disposing them.
		/// </summary>
		public void Clear()
		{
			this.list.Clear();
		}

		/// <summary>
		/// Whether the collection holds <paramref name="element"/>.
		/// </summary>
		public bool Contains(UIElement element)
		{
			return this.list.Contains(element);
		}

		/// <summary>
		/// The index of <paramref name="element"/>, or -1.
		/// </summary>
		public int IndexOf(UIElement element)
		{
			return this.list.IndexOf(element);
		}

		/// <summary>
		/// The elements as an array.
		/// </summary>
		public UIElement[] ToArray()
		{
			return this.list.ToArray();
		}

		/// <summary>
		/// The elements in an array of the given element type.
		/// </summary>
		public Array ToArray(Type type)
		{
			Array array = Array.CreateInstance(type, this.list.Count);
			((ICollection)this.list).CopyTo(array, 0);
			return array;
		}

		/// <summary>
		/// Copies the elements into <paramref name="array"/> from <paramref name="arrayIndex"/> on.
		/// </summary>
		public void CopyTo(UIElement[] array, int arrayIndex)
		{
			this.list.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Disposes the elements still in the collection and empties it. Elements that were
		/// moved into another collection before are not touched.
		/// </summary>
		public void DisposeElements()
		{
			UIElement[] elements = this.list.ToArray();
			this.list.Clear();

			for (int i = 0; i < elements.Length; i++)
			{
				if (elements[i] != null)
					elements[i].Dispose();
			}
		}

		/// <summary>
		/// An enumerator over the elements.
		/// </summary>
		public UIElementEnumerator GetEnumerator()
		{
			return new UIElementEnumerator(this);
		}

		IEnumerator<UIElement> IEnumerable<UIElement>.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		void ICollection<UIElement>.Add(UIElement item)
		{
			this.Add(item);
		}

		bool ICollection<UIElement>.IsReadOnly
		{
			get { return false; }
		}

		#region IList

		int IList.Add(object value)
		{
			return this.Add((UIElement)value);
		}

		bool IList.Contains(object value)
		{
			return this.Contains(value as UIElement);
		}

		int IList.IndexOf(object value)
		{
			return this.IndexOf(value as UIElement);
		}

		void IList.Insert(int index, object value)
		{
			this.Insert(index, (UIElement)value);
		}

		void IList.Remove(object value)
		{
			this.Remove(value as UIElement);
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (UIElement)value; }
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		bool IList.IsReadOnly
		{
			get { return false; }
		}

		void ICollection.CopyTo(Array array, int index)
		{
			((ICollection)this.list).CopyTo(array, index);
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return ((ICollection)this.list).SyncRoot; }
		}

		#endregion //IList

		/// <summary>
		/// Enumerates the elements of a collection.
		/// </summary>
		public class UIElementEnumerator : IEnumerator<UIElement>
		{
			private UIElementsCollection collection;
			private int index = -1;

			internal UIElementEnumerator(UIElementsCollection collection)
			{
				this.collection = collection;
			}

			/// <summary>
			/// The element at the enumerator's position.
			/// </summary>
			public UIElement Current
			{
				get { return this.collection[this.index]; }
			}

			object IEnumerator.Current
			{
				get { return this.Current; }
			}

			/// <summary>
			/// Moves to the next element.
			/// </summary>
			public bool MoveNext()
			{
				if (this.collection == null || this.index + 1 >= this.collection.Count)
					return false;

				this.index++;
				return true;
			}

			/// <summary>
			/// Moves before the first element.
			/// </summary>
			public void Reset()
			{
				this.index = -1;
			}

			/// <summary>
			/// Releases the collection.
			/// </summary>
			public void Dispose()
			{
				this.collection = null;
			}
		}
	}
}
