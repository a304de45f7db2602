namespace Infragistics.Documents.Excel
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	// The base of the collections of the rows and the columns of a worksheet. The items that exist are kept in a
	// load-on-demand tree made by the derived collection; an item is made when its index is first asked for
	// through the indexer.

	/// <summary>
	/// The base of a collection of the items (rows or columns) of a worksheet, made when first asked for.
	/// </summary>
	public abstract class WorksheetItemCollection<T> : IEnumerable<T>, ILoadOnDemandTreeOwner<T>
		where T : class
	{
		#region Member Variables

		private readonly Worksheet worksheet;
		private LoadOnDemandTree<T> items;
		private byte changeVersion;

		#endregion // Member Variables

		#region Constructor

		internal WorksheetItemCollection(Worksheet worksheet, int maxCount)
		{
			this.worksheet = worksheet;
			this.items = this.CreateLoadOnDemandTree();
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The number of items that exist in the collection.
		/// </summary>
		public int Count
		{
			get { return this.items.Count; }
		}

		/// <summary>
		/// A number that changes with every insert or remove of items, so items put back later can be stamped with
		/// the state they belong to.
		/// </summary>
		internal byte ChangeVersion
		{
			get { return this.changeVersion; }
		}

		internal LoadOnDemandTree<T> ItemsInternal
		{
			get { return this.items; }
		}

		/// <summary>
		/// The number of items the current format of the workbook allows.
		/// </summary>
		protected internal abstract int MaxCount { get; }

		/// <summary>
		/// The worksheet the items belong to.
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this.worksheet; }
		}

		#endregion // Properties

		#region Methods

		#region Abstract and virtual members

		/// <summary>
		/// The tree the items are kept in (a derived collection may make one that knows more about its items).
		/// </summary>
		internal virtual LoadOnDemandTree<T> CreateLoadOnDemandTree()
		{
			return new LoadOnDemandTree<T>(this, this.MaxCount);
		}

		/// <summary>
		/// Whether the items are columns (false: rows); a horizontal shift of whole columns moves columns, a vertical
		/// shift of whole rows moves rows.
		/// </summary>
		internal virtual bool AreItemsColumns
		{
			get { return false; }
		}

		internal abstract T CreateValue(int index);

		internal virtual IEnumerator<T> GetEnumeratorHelper()
		{
			return this.GetTreeItemsInRange(0, this.MaxCount - 1, true).GetEnumerator();
		}

		internal abstract int GetItemIndex(T item);

		/// <summary>
		/// The items that exist with indexes from startIndex to endIndex, forwards or backwards.
		/// </summary>
		internal virtual IEnumerable<T> GetItemsInRange(int startIndex, int endIndex, bool enumerateForwards = true)
		{
			return this.GetTreeItemsInRange(startIndex, endIndex, enumerateForwards);
		}

		internal abstract void InitializeItemIndex(T item, int index, bool applyingChangesToTree);

		internal abstract bool IsItemStillValid(T item);

		/// <summary>
		/// Called when the format of the workbook changed: a tree made for another number of items is made again.
		/// </summary>
		internal virtual void OnCurrentFormatChanged()
		{
			if (this.items.MaxItems == this.MaxCount)
				return;

			LoadOnDemandTree<T> oldItems = this.items;
			this.items = this.CreateLoadOnDemandTree();
			foreach (T item in oldItems.GetValuesInRange(0, oldItems.MaxItems - 1, true))
			{
				int index = this.GetItemIndex(item);
				if (index < this.items.MaxItems)
					this.items.SetValue(index, item);
			}
		}

		internal abstract void ThrowIndexOutOfRangeException(int index);

		internal abstract void VerifyFormatLimits(FormatLimitErrors limitErrors, WorkbookFormat testFormat);

		#endregion // Abstract and virtual members

		#region ApplyChangeHistoryIfNecessary

		/// <summary>
		/// Moves the items themselves when a shift moves whole rows (or whole columns): the items of the indexes
		/// shifted over are removed and the items after them move with the shift. A shift of only some cells of the
		/// items, or along the other direction, moves no item.
		/// </summary>
		internal void ApplyChangeHistoryIfNecessary(CellShiftOperation shiftOperation)
		{
			int shiftAmount = shiftOperation.ShiftAmount;
			if (shiftAmount == 0)
				return;

			WorksheetRegionAddress region = shiftOperation.RegionAddressBeforeShift;

			bool itemsAreColumns = this.AreItemsColumns;
			if (shiftOperation.IsVertical == itemsAreColumns)
				return;

			if (itemsAreColumns)
			{
				if (region.FirstRowIndex != 0 || region.LastRowIndex != Workbook.GetMaxRowCount(this.worksheet.CurrentFormat) - 1)
					return;
			}
			else
			{
				if (region.FirstColumnIndex != 0 || region.LastColumnIndex != Workbook.GetMaxColumnCount(this.worksheet.CurrentFormat) - 1)
					return;
			}
			int firstIndex = shiftOperation.IsVertical ? region.FirstRowIndex : region.FirstColumnIndex;

			this.changeVersion++;

			if (shiftAmount > 0)
				this.items.InsertRange(firstIndex, shiftAmount);
			else
				this.items.RemoveRange(firstIndex + shiftAmount, -shiftAmount);
		}

		#endregion // ApplyChangeHistoryIfNecessary

		#region ApplyChangeHistoryToTree

		internal void ApplyChangeHistoryToTree()
		{
			this.items.ApplyChangeHistoryToTree();
		}

		#endregion // ApplyChangeHistoryToTree

		#region GetAllItemsEnumerator

		/// <summary>
		/// Every item of the collection, made where it does not exist yet.
		/// </summary>
		internal IEnumerable<T> GetAllItemsEnumerator()
		{
			int maxCount = this.MaxCount;
			for (int i = 0; i < maxCount; i++)
				yield return this.InternalIndexer(i);
		}

		#endregion // GetAllItemsEnumerator

		#region GetEnumerator

		/// <summary>
		/// The items that exist, in index order.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			return this.GetEnumeratorHelper();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion // GetEnumerator

		#region GetItem

		/// <summary>
		/// The item at index; when it does not exist, made if createIfNull is true and null otherwise.
		/// </summary>
		internal T GetItem(int index, bool createIfNull)
		{
			if (createIfNull)
				return this.InternalIndexer(index);

			T item;
			this.items.TryGetValue(index, out item);
			return item;
		}

		#endregion // GetItem

		#region GetTreeItemsInRange

		/// <summary>
		/// The items in the tree with indexes from startIndex to endIndex (taken before the caller works on them, so
		/// the caller may make or remove items meanwhile).
		/// </summary>
		internal IEnumerable<T> GetTreeItemsInRange(int startIndex, int endIndex, bool enumerateForwards)
		{
			List<T> result = new List<T>();
			foreach (T item in this.items.GetValuesInRange(startIndex, endIndex, enumerateForwards))
			{
				if (this.IsItemStillValid(item))
					result.Add(item);
			}

			return result;
		}

		#endregion // GetTreeItemsInRange

		#region InternalIndexer

		/// <summary>
		/// The item at index, made when it does not exist yet.
		/// </summary>
		internal T InternalIndexer(int index)
		{
			if (index < 0 || this.MaxCount <= index)
				this.ThrowIndexOutOfRangeException(index);

			return this.items.GetOrCreateValue(index);
		}

		#endregion // InternalIndexer

		#region SetItemAtIndex

		/// <summary>
		/// Puts the item at the index and returns the item that was there, if any.
		/// </summary>
		internal T SetItemAtIndex(T item, int index)
		{
			return this.items.SetValue(index, item);
		}

		#endregion // SetItemAtIndex

		#region ILoadOnDemandTreeOwner<T> Members

		T ILoadOnDemandTreeOwner<T>.CreateValue(int index)
		{
			return this.CreateValue(index);
		}

		void ILoadOnDemandTreeOwner<T>.InitializeItemIndex(T item, int index, bool applyingChangesToTree)
		{
			this.InitializeItemIndex(item, index, applyingChangesToTree);
		}

		#endregion // ILoadOnDemandTreeOwner<T> Members

		#endregion // Methods
	}
}
