using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The items of a <see cref="ListTool"/>, by key.
	/// </summary>
	[ListBindable(false)]
	public class ListToolItemsCollection : KeyedSubObjectsCollectionBase
	{
		private ListTool listTool;

		internal ListToolItemsCollection(ListTool listTool)
		{
			this.listTool = listTool;
		}

		/// <summary>The list tool whose items these are.</summary>
		public ListTool ListTool
		{
			get { return this.listTool; }
		}

		public override bool AllowDuplicateKeys
		{
			get { return false; }
		}

		public override bool AllowEmptyKeys
		{
			get { return false; }
		}

		protected override int InitialCapacity
		{
			get { return 5; }
		}

		public override bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>The item at the index.</summary>
		public ListToolItem this[int index]
		{
			get { return (ListToolItem)this.GetItem(index); }
		}

		/// <summary>The item with the key.</summary>
		public ListToolItem this[string key]
		{
			get { return (ListToolItem)this.GetItem(key); }
		}

		/// <summary>
		/// Adds the item; its key must not be in the collection yet.
		/// </summary>
		public int Add(ListToolItem item)
		{
			if (item == null)
				throw new ArgumentNullException("item");

			this.ValidateKeyDoesNotExist(item.Key);
			item.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			item.ParentCollection = this;

			int index = this.InternalAdd(item);
			this.NotifyPropChange(PropertyIds.Items);
			return index;
		}

		/// <summary>
		/// Adds an item with the key and the text.
		/// </summary>
		public ListToolItem Add(string key, string text)
		{
			ListToolItem item = new ListToolItem(key, text);
			this.Add(item);
			return item;
		}

		/// <summary>Removes the item.</summary>
		public void Remove(ListToolItem item)
		{
			if (item == null)
				return;

			item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			item.ParentCollection = null;
			this.InternalRemove(item);
			this.NotifyPropChange(PropertyIds.Items);
		}

		/// <summary>Removes every item.</summary>
		public void Clear()
		{
			this.ClearHelper(true);
		}

		/// <summary>
		/// Removes every item, with or without raising the change.
		/// </summary>
		internal void ClearHelper(bool notify)
		{
			foreach (ListToolItem item in this)
			{
				item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				item.ParentCollection = null;
			}

			this.InternalClear();

			if (notify)
				this.NotifyPropChange(PropertyIds.Items);
		}

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange(PropertyIds.Items, propChange);
		}
	}
}
