namespace Infragistics.Documents.Excel
{
	// A node of the row or column tree that knows the extents (heights or widths) of its items and caches their
	// sums.

	/// <summary>
	/// A node of a row or column tree with the extents of its items.
	/// </summary>
	internal abstract class RowColumnBinaryTreeNode<T> : LoadOnDemandTree<T>.BinaryTreeNode
		where T : RowColumnBase
	{
		#region Member Variables

		// The cached total extents (hidden items counted as 0, and all items as visible), with the default and
		// unallocated extents they were made with.
		private ExtentCache visibleCache;
		private ExtentCache allVisibleCache;

		#endregion // Member Variables

		#region Constructor

		protected RowColumnBinaryTreeNode(int index, IBinaryTreeNodeOwner<T> parent, LoadOnDemandTree<T> tree)
			: base(index, parent, tree)
		{
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// The sum of the extents of the first numberOfItems items of the node: an index with no item takes the
		/// unallocated extent, a hidden item none (unless all are treated as visible), an item without an extent of
		/// its own (a negative one) the default extent.
		/// </summary>
		internal int CalculateCumulativeHeight(int numberOfItems, int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
		{
			T[] values = this.Values;
			int cumulativeValue = 0;
			for (int i = 0; i < numberOfItems; i++)
			{
				T item = values[i];
				if (item == null)
				{
					cumulativeValue += unallocatedItemExtent;
					continue;
				}

				if (!treatAllAsVisible && item.Hidden)
					continue;

				int extent = this.GetItemExtent(item, i);
				cumulativeValue += extent < 0 ? defaultItemExtent : extent;
			}

			return cumulativeValue;
		}

		/// <summary>
		/// The extent of the item at relativeIndex in the node; negative when the item takes the default extent.
		/// </summary>
		internal abstract int GetItemExtent(T item, int relativeIndex);

		/// <summary>
		/// The sum of the extents of all the items of the node (cached until ResetExtentCache).
		/// </summary>
		internal int GetTotalExtent(int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
		{
			ExtentCache cache = treatAllAsVisible ? this.allVisibleCache : this.visibleCache;
			if (cache == null || cache.DefaultItemExtent != defaultItemExtent || cache.UnallocatedItemExtent != unallocatedItemExtent)
			{
				cache = new ExtentCache(defaultItemExtent, unallocatedItemExtent,
					this.CalculateCumulativeHeight(LoadOnDemandTree<T>.ValuesPerNode, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible));

				if (treatAllAsVisible)
					this.allVisibleCache = cache;
				else
					this.visibleCache = cache;
			}

			return cache.TotalExtent;
		}

		internal override void OnValuesChanged()
		{
			this.ResetExtentCache(false);
		}

		/// <summary>
		/// Drops the cached extents; when only the visibility of an item changed, the extents that treat all items as
		/// visible stay.
		/// </summary>
		internal void ResetExtentCache(bool onlyVisibilityChanged)
		{
			this.visibleCache = null;
			if (!onlyVisibilityChanged)
				this.allVisibleCache = null;
		}

		#endregion // Methods

		#region ExtentCache

		private class ExtentCache
		{
			internal readonly int DefaultItemExtent;
			internal readonly int UnallocatedItemExtent;
			internal readonly int TotalExtent;

			internal ExtentCache(int defaultItemExtent, int unallocatedItemExtent, int totalExtent)
			{
				this.DefaultItemExtent = defaultItemExtent;
				this.UnallocatedItemExtent = unallocatedItemExtent;
				this.TotalExtent = totalExtent;
			}
		}

		#endregion // ExtentCache
	}
}
