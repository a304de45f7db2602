using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// The items a layout manager lays out, each with the constraint it is laid out by.
	/// Adding, inserting or removing an item changes the layout of the manager.
	/// </summary>
	public class LayoutItemsCollection : ICollection
	{
		private readonly LayoutManagerBase manager;
		private readonly List<ILayoutItem> items = new List<ILayoutItem>();
		private readonly List<object> constraints = new List<object>();

		/// <summary>
		/// Creates the collection of <paramref name="manager"/>.
		/// </summary>
		public LayoutItemsCollection(LayoutManagerBase manager)
		{
			this.manager = manager;
		}

		/// <summary>
		/// The manager whose items these are.
		/// </summary>
		public LayoutManagerBase LayoutManager
		{
			get { return this.manager; }
		}

		/// <summary>
		/// The number of items.
		/// </summary>
		public int Count
		{
			get { return this.items.Count; }
		}

		/// <summary>
		/// The item at <paramref name="index"/>.
		/// </summary>
		public ILayoutItem this[int index]
		{
			get { return this.items[index]; }
		}

		/// <summary>
		/// The item at <paramref name="index"/>.
		/// </summary>
		public object GetItem(int index)
		{
			return this.items[index];
		}

		/// <summary>
		/// Adds an item laid out by <paramref name="constraint"/>, which the manager must accept.
		/// </summary>
		public int Add(ILayoutItem item, object constraint)
		{
			this.Insert(this.items.Count, item, constraint);
			return this.items.Count - 1;
		}

		/// <summary>
		/// Inserts an item laid out by <paramref name="constraint"/> at <paramref name="index"/>.
		/// </summary>
		public void Insert(int index, ILayoutItem item, object constraint)
		{
			if (item == null)
				throw new ArgumentNullException("item");

			if (this.manager != null)
				this.manager.InternalValidateConstraints(constraint);

			this.items.Insert(index, item);
			this.constraints.Insert(index, constraint);
			this.OnLayoutChanged();
		}

		/// <summary>
		/// The constraint <paramref name="item"/> was added with, or null when it is not in the collection.
		/// </summary>
		public object GetConstraint(ILayoutItem item)
		{
			int index = this.IndexOf(item);
			return index < 0 ? null : this.constraints[index];
		}

		/// <summary>
		/// Replaces the constraint of <paramref name="item"/>.
		/// </summary>
		public void SetConstraint(ILayoutItem item, object constraint)
		{
			int index = this.IndexOf(item);
			if (index < 0)
				throw new ArgumentException("item");

			if (this.manager != null)
				this.manager.InternalValidateConstraints(constraint);

			this.constraints[index] = constraint;
			this.OnLayoutChanged();
		}

		/// <summary>
		/// The index of <paramref name="item"/>, or -1.
		/// </summary>
		public int IndexOf(ILayoutItem item)
		{
			return this.items.IndexOf(item);
		}

		/// <summary>
		/// Whether <paramref name="item"/> is in the collection.
		/// </summary>
		public bool Contains(ILayoutItem item)
		{
			return this.items.Contains(item);
		}

		/// <summary>
		/// Removes <paramref name="item"/> and its constraint.
		/// </summary>
		public void Remove(ILayoutItem item)
		{
			int index = this.IndexOf(item);
			if (index >= 0)
				this.RemoveAt(index);
		}

		/// <summary>
		/// Removes the item at <paramref name="index"/> and its constraint.
		/// </summary>
		public void RemoveAt(int index)
		{
			this.items.RemoveAt(index);
			this.constraints.RemoveAt(index);
			this.OnLayoutChanged();
		}

		/// <summary>
		/// Removes all items.
		/// </summary>
		public void Clear()
		{
			if (this.items.Count == 0)
				return;

			this.items.Clear();
			this.constraints.Clear();
			this.OnLayoutChanged();
		}

		/// <summary>
		/// Enumerates the items.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return new LayoutItemsEnumerator(this);
		}

		private void OnLayoutChanged()
		{
			if (this.manager != null)
				this.manager.InternalOnLayoutChanged();
		}

		void ICollection.CopyTo(Array array, int index)
		{
			((ICollection)this.items).CopyTo(array, index);
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return this; }
		}
	}
}
