/*
 * Holds a worksheet's rows and converts between row indexes and vertical distances from the top of
 * the sheet. Rows are created lazily in a load-on-demand tree whose nodes each cover 32
 * consecutive indexes. Absent or removed rows count at the default height, or at zero when rows
 * are hidden by default. Inserts and removes not yet applied to the tree are kept as change
 * adjustment points, and every distance or index lookup corrects the tree's answer by them. Cached
 * heights on those points are dropped lazily whenever OnRowHeightsChanged bumps the tree's
 * position version.
 */
namespace Infragistics.Documents.Excel
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;


	/// <summary>
	/// Represents a collection of <see cref="WorksheetRow"/> objects.
	/// </summary>
	/// <remarks>
	/// <para class="body">Use the <b>WorksheetRowCollection</b> class to access or change the properties for a specific row or set of rows in a worksheet. The indexer for the <b>WorksheetRowCollection</b> collection uses a zero-based index. For example, for worksheet ws, ws.Rows[0] is the first row in the worksheet.</para>
	/// </remarks>
	public partial class WorksheetRowCollection : RowColumnCollectionBase<WorksheetRow>
	{
		#region Constants

		/// <summary>
		/// Slots in _ChangeInfos: CreateChangeInfos fills only the AddID and RemoveID entries of a
		/// two-element array.
		/// </summary>
		private const int AddID = 0;
		private const int RemoveID = 1;
		private const int NextID = 2;

		#endregion // Constants

		#region Static Members

		/// <summary>
		/// Built once by the static constructor and shared by every row collection; its setters run
		/// UndoAdd and UndoRemove.
		/// </summary>
		private static readonly ChangeInfo[] _ChangeInfos;
		#endregion // Static Members

		#region Member Variables

		/// <summary>
		/// Set by CreateLoadOnDemandTree; the height, index and cache methods below dereference it,
		/// so they rely on that call having run first.
		/// </summary>
		private RowsLoadOnDemandTree tree;

		#endregion // Member Variables

		#region Constructor

		static WorksheetRowCollection()
		{
			_ChangeInfos = CreateChangeInfos();
		}

		/// <summary>
		/// The base gets the row limit of the worksheet's format at construction, but MaxCount
		/// re-reads it on each access, so it follows later format changes.
		/// </summary>
		internal WorksheetRowCollection(Worksheet parentWorksheet)
			: base(parentWorksheet, Workbook.GetMaxRowCount(parentWorksheet.CurrentFormat))
		{
		}

		#endregion //Constructor

		#region Methods

		#region Public

		#region Index

		/// <summary>
		/// Returns a row object with the specified index.
		/// </summary>
#pragma warning disable 1591 // Missing XML comment
		public WorksheetRow this[int index]
#pragma warning restore 1591
		{
			get { return this.InternalIndexer(index); }
		}

		#endregion //Index		
		#endregion // Public

		#region Internal

		/// <summary>
		/// Keeps a typed reference so the row-specific tree methods can be called without casting.
		/// </summary>
		internal override LoadOnDemandTree<WorksheetRow> CreateLoadOnDemandTree()
		{
			this.tree = new RowsLoadOnDemandTree(this);
			return this.tree;
		}

		internal override WorksheetRow CreateValue(int index)
		{
			return new WorksheetRow(this.Worksheet, index);
		}

		/// <summary>
		/// Distances are cumulative row heights from the top of the sheet to the start of each row.
		/// treatAllAsVisible counts hidden rows at their heights.
		/// </summary>
		internal void GetDistanceToTopOfRows(int topRowIndex, int bottomRowIndex, out long distanceToTopRow, out long distanceToBottomRow, bool treatAllAsVisible = false)
		{
			this.tree.GetDistanceToTopOfRows(topRowIndex, bottomRowIndex, out distanceToTopRow, out distanceToBottomRow, treatAllAsVisible);
		}

		/// <summary>
		/// Only looks up rows already in ItemsInternal and never creates one; null means the row
		/// has no object yet.
		/// </summary>
		internal WorksheetRow GetIfCreated(int index)
		{
			WorksheetRow row;
			if (this.ItemsInternal.TryGetValue(index, out row))
				return row;
			else
				return null;
		}

		internal override int GetItemIndex(WorksheetRow row)
		{
			return row.Index;
		}

		/// <summary>
		/// Inverse of GetDistanceToTopOfRows. The tree lookup runs inside the workbook's
		/// metrics-provider scope, which is disposed once the indexes are found. On return the
		/// distances hold how far into each found row the given positions fall.
		/// </summary>
		internal void GetIndexesOfRows(ref long distanceToTopRow, ref long distanceToBottomRow, out int topRowIndex, out int bottomRowIndex, bool treatAllAsVisible = false)
		{
			using (Workbook.CacheMetricsProvider(this.Worksheet.Workbook))
			{
				this.tree.GetIndexesOfRows(ref distanceToTopRow, ref distanceToBottomRow, out topRowIndex, out bottomRowIndex, treatAllAsVisible);
			}
		}

		/// <summary>
		/// Searches only created rows, excluding rowIndex itself. Looking back from row 5 scans
		/// rows 0 to 4; looking forward scans rowIndex + 1 up to the last allowed row. The boolean
		/// passed to GetItemsInRange differs with the direction, and the first row whose cell block
		/// has a value in the column is returned. Returns null when no row matches.
		/// </summary>
		internal int? GetNextOrPreviousCellWithValue(int rowIndex, short columnIndex, bool next)
		{
			IEnumerable<WorksheetRow> rows;
			if (!next)
				rows = this.GetItemsInRange(0, rowIndex - 1, false);
			else
				rows = this.GetItemsInRange(rowIndex + 1, this.MaxCount - 1, true);

			foreach (var row in rows)
			{
				var cellBlock = row.TryGetCellBlock(columnIndex);

				if (cellBlock != null && cellBlock.DoesCellHaveValue(columnIndex))
					return row.Index;
			}

			return null;
		}

		internal override void InitializeItemIndex(WorksheetRow row, int index, bool applyingChangesToTree)
		{
			row.InitializeIndex(index, applyingChangesToTree);
		}

		/// <summary>
		/// Only rows that already exist are visited; each one's Hidden flag is set from membership
		/// in hiddenRows.
		/// </summary>
		internal void InitializeFrom(HiddenRowCollection hiddenRows)
		{
			foreach (WorksheetRow row in this)
			{
				row.Hidden = hiddenRows.Contains(row);
			}		
		}

		/// <summary>
		/// Rows marked removed are treated as stale.
		/// </summary>
		internal override bool IsItemStillValid(WorksheetRow row)
		{
			return !row.WasRemoved;
		}

		protected internal override int MaxCount
		{
			get { return Workbook.GetMaxRowCount(this.Worksheet.CurrentFormat); }
		}

		/// <summary>
		/// The base runs first, then each existing row gets the notification.
		/// </summary>
		internal override void OnCurrentFormatChanged()
		{
			base.OnCurrentFormatChanged();
			foreach (WorksheetRow row in this)
				row.OnCurrentFormatChanged();
		}

		/// <summary>
		/// Only bumps the position version; adjustment points then drop their cached heights on
		/// their next use.
		/// </summary>
		internal void OnDefaultRowHeightChanged()
		{
			this.tree.OnRowHeightsChanged();
		}

		/// <summary>
		/// The index is not used; the message gets the workbook's maximum row count.
		/// </summary>
		internal override void ThrowIndexOutOfRangeException(int index)
		{
			throw new System.InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_MaxRows", this.Worksheet.Workbook.MaxRowCount));
		}

		internal override void VerifyFormatLimits(FormatLimitErrors limitErrors, WorkbookFormat testFormat)
		{
			foreach (WorksheetRow row in this)
				row.VerifyFormatLimits(limitErrors, testFormat);
		}
		#endregion // Internal

		#region Private

		#region CreateChangeInfo<TValue>

		/// <summary>
		/// Both callers pass null for setterCore, so only the setter acts when a change is undone.
		/// </summary>
		private static ChangeInfo CreateChangeInfo<TValue>(string name, ExcelChangeAction changeType,
			Func<CollectionChangeContext, TValue> getter,
			Action<CollectionChangeContext, TValue> setter, Action<CollectionChangeContext, TValue> setterCore,
			WorksheetPermissions permissionsRequired, bool isUndoable = true, bool isTransactional = true)
		{
			return new ChangeInfo<CollectionChangeContext, TValue>(name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional);
		}

		#endregion // CreateChangeInfo<TValue>

		#region CreateChangeInfos

		/// <summary>
		/// Undoing an Add removes the rows and undoing a Remove inserts them again. The getter
		/// hands back the context's start index, and the permissions differ: InsertRows for Add,
		/// DeleteRows for Remove.
		/// </summary>
		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] infos = new ChangeInfo[2];
			infos.PopulateArray(AddID, CreateChangeInfo("Add", ExcelChangeAction.WorksheetRowCollection_Add, (d) => d._index, (d, v) => UndoAdd(d, v), null, WorksheetPermissions.InsertRows));
			infos.PopulateArray(RemoveID, CreateChangeInfo("Remove", ExcelChangeAction.WorksheetRowCollection_Remove, (d) => d._index, (d, v) => UndoRemove(d, v), null, WorksheetPermissions.DeleteRows));

			return infos;
		}

		#endregion // CreateChangeInfos

		#region ResetHeightCache
		/// <summary>
		/// The version bump must come first so adjustment points discard cached positions before
		/// the extent cache is reset. The overload below resets only around one row.
		/// </summary>
		internal void ResetHeightCache(bool onlyVisibilityChanged)
		{
			this.tree.OnRowHeightsChanged();
			this.tree.ResetExtentCache(onlyVisibilityChanged);
		}

		internal void ResetHeightCache(int rowIndex, bool onlyVisibilityChanged)
		{
			this.tree.OnRowHeightsChanged();
			this.tree.ResetExtentCache(rowIndex, onlyVisibilityChanged);
		}

		#endregion // ResetHeightCache

		#region VerifyWorkbook

		private void VerifyWorkbook()
		{
			if (this.Worksheet.Workbook == null)
				throw new InvalidOperationException("The worksheet has been deleted");
		}

		#endregion // VerifyWorkbook

		#region RowBinaryTreeNode

		/// <summary>
		/// Node extent for a row is its resolved height, always taken with the argument true.
		/// </summary>
		private class RowBinaryTreeNode : RowColumnBinaryTreeNode<WorksheetRow>
		{
			public RowBinaryTreeNode(int index, IBinaryTreeNodeOwner<WorksheetRow> parent, LoadOnDemandTree<WorksheetRow> tree)
				: base(index, parent, tree)
			{
			}

			internal override int GetItemExtent(WorksheetRow item, int relativeIndex)
			{
				return item.GetResolvedHeight(true);
			}
		}

		#endregion //RowBinaryTreeNode

		#region RowsLoadOnDemandTree
		private class RowsLoadOnDemandTree : RowColumnLoadOnDemandTree<WorksheetRow>
		{
			/// <summary>
			/// Nodes cover aligned blocks of 32 indexes: row 70 lives in the node starting at 64.
			/// </summary>
			private const int ItemsPerNode = 32;

			/// <summary>
			/// Raised by OnRowHeightsChanged. Each adjustment point compares its own copy with it
			/// in VerifyVersion.
			/// </summary>
			private int _positionVersion = 0;

			public RowsLoadOnDemandTree(WorksheetRowCollection owner)
				: base(owner)
			{ }

			internal override LoadOnDemandTree<WorksheetRow>.BinaryTreeNode CreateNode(int nodeStartIndex, IBinaryTreeNodeOwner<WorksheetRow> owner)
			{
				return new RowBinaryTreeNode(nodeStartIndex, owner, this);
			}

			protected override LoadOnDemandTree<WorksheetRow>.ChangeAdjustmentPoint CreateAdjustmentPoint(LoadOnDemandTree<WorksheetRow>.ChangeHistoryItem historyItem, int offset, int count)
			{
				return new RowChangeAdjustmentPoint(this, historyItem, offset, count);
			}

			protected override LoadOnDemandTree<WorksheetRow>.ChangeHistoryItem CreateHistoryItemAdd(int index, int count)
			{
				return new RowChangeHistoryItemAdd(index, count);
			}

			protected override LoadOnDemandTree<WorksheetRow>.ChangeHistoryItem CreateHistoryItemRemove(int index, int count)
			{
				return new RowChangeHistoryItemRemove(index, count);
			}

			/// <summary>
			/// Advances past whole unallocated rows. With distance 50, extent 20 and index 10, two
			/// rows are added, giving index 12 and distance 10. The index is capped at MaxItems -
			/// 1, and a zero extent returns early because it cannot be divided by.
			/// </summary>
			private void AdjustIndexForItemInUnallocatedNode(ref int itemIndex, ref long distanceToItem, int unallocatedItemExtent)
			{
				if (unallocatedItemExtent == 0)
					return;

				int itemsToAdd = (int)(distanceToItem / unallocatedItemExtent);
				itemsToAdd = Math.Min(itemsToAdd, this.MaxItems - itemIndex - 1);
				itemIndex += itemsToAdd;
				distanceToItem -= (long)itemsToAdd * unallocatedItemExtent;
			}

			/// <summary>
			/// Sums how pending changes that start at or before itemIndex shift its distance:
			/// inserted height is added and removed height subtracted. The loop stops at the first
			/// point starting after itemIndex, so the list must be in start-index order.
			/// </summary>
			internal long CalculateExtentAdjustment(int itemIndex, int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
			{
				long totalAdjustment = 0;

				List<ChangeAdjustmentPoint> changeAdjustments = this.ChangeAdjustments;
				int count = changeAdjustments != null ? changeAdjustments.Count : 0;
				for (int i = 0; i < count; i++)
				{
					RowChangeAdjustmentPoint adjustment = changeAdjustments[i] as RowChangeAdjustmentPoint;
					if (adjustment.AdjustedStartIndex > itemIndex)
						break;
					int height = 0;
					// An insert that covers itemIndex counts only its rows above the item. For 3
					// inserted rows of height 20 at index 10, item 11 adds 20.
					if (!adjustment.IsAdd || adjustment.AdjustedEndIndex < itemIndex)
						height = adjustment.GetTotalAdjustmentHeight(defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
					else
					{
						int relativeItemIndex = itemIndex - adjustment.AdjustedStartIndex;
						for (int j = 0; j < relativeItemIndex; j++)
						{
							height += adjustment.GetRowHeight(j, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
						}
					}
					if (adjustment.IsAdd)
						totalAdjustment += height;
					else
						totalAdjustment -= height;
				}
				return totalAdjustment;
			}

			public int PositionVersion
			{
				get
				{
					return this._positionVersion;
				}
			}

			/// <summary>
			/// Rows without objects count as zero height when rows are hidden by default, unless
			/// treatAllAsVisible is set. The default height is still passed for rows whose resolved
			/// height is negative.
			/// </summary>
			public void GetDistanceToTopOfRows(int topRowIndex, int bottomRowIndex, out long distanceToTopRow, out long distanceToBottomRow, bool treatAllAsVisible)
			{
				int defaultRowHieght = this.worksheet.DefaultRowHeight;
				int unallocatedHeight = defaultRowHieght;
				if (!treatAllAsVisible && this.worksheet.DefaultRowHidden)
					unallocatedHeight = 0;
				this.GetDistanceToBeginningOfItems(topRowIndex, bottomRowIndex, out distanceToTopRow, out distanceToBottomRow, defaultRowHieght, unallocatedHeight, treatAllAsVisible);
			}

			#region GetDistanceToBeginningOfItems

			/// <summary>
			/// The tree is measured at tree indexes, which are clamped to 0, and the pending change
			/// adjustments are then added for the item indexes. When both indexes are 0 both
			/// distances stay 0, and when they are equal the last distance is copied from the
			/// first.
			/// </summary>
			protected void GetDistanceToBeginningOfItems(int firstItemIndex, int lastItemIndex, out long distanceToFirstItem, out long distanceToLastItem,
				int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
			{
				distanceToFirstItem = 0;
				distanceToLastItem = 0;

				if (firstItemIndex == 0 && lastItemIndex == 0)
					return;

				int index = Math.Max(this.ConvertItemIndexToTreeIndex(firstItemIndex), 0);
				int secondIndex = lastItemIndex != firstItemIndex ? Math.Max(this.ConvertItemIndexToTreeIndex(lastItemIndex), 0) : index;
				this.GetDistanceToBeginningOfItemsInTree(index, secondIndex, ref distanceToFirstItem, ref distanceToLastItem, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);

				distanceToFirstItem += this.CalculateExtentAdjustment(firstItemIndex, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
				if (firstItemIndex == lastItemIndex)
					distanceToLastItem = distanceToFirstItem;
				else
					distanceToLastItem += this.CalculateExtentAdjustment(lastItemIndex, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
			}

			#endregion // GetDistanceToBeginningOfItems

			#region GetDistanceToBeginningOfItemsInTree

			/// <summary>
			/// Walks allocated nodes in index order. Each gap between them is a run of empty nodes
			/// worth unallocatedItemExtent * 32 each. With extent 20, item 70 and only node 128
			/// allocated, the gap adds 2 nodes (1280) and the 6 rows into node 64 add 120, giving
			/// 1400.
			/// </summary>
			private void GetDistanceToBeginningOfItemsInTree(int firstItemIndex, int lastItemIndex, ref long distanceToFirstItem, ref long distanceToLastItem,
				int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
			{
				long cumulativeExtentOfEmptyNode = unallocatedItemExtent * ItemsPerNode;
				int firstNodeIndex = firstItemIndex - firstItemIndex % ItemsPerNode;
				int lastNodeIndex = lastItemIndex - lastItemIndex % ItemsPerNode;
				long unallocatedExtent = unallocatedItemExtent;
				int nodeIndexToFind = firstNodeIndex;
				bool foundFirstItem = false;

				int treeIndex = 0;
				foreach (BinaryTreeNode node in GetNodesEnumerator())
				{
					RowBinaryTreeNode currentNode = (RowBinaryTreeNode)node;

					// add the extent of the unallocated nodes before the current node
					int emptyNodeCount;
					// The gap before this node counts for the first item only up to the first
					// item's own node.
					if (!foundFirstItem)
					{
						emptyNodeCount = (Math.Min(firstNodeIndex, currentNode.FirstItemIndex) - treeIndex) / ItemsPerNode;
						distanceToFirstItem += emptyNodeCount * cumulativeExtentOfEmptyNode;
					}
					emptyNodeCount = (Math.Min(lastNodeIndex, currentNode.FirstItemIndex) - treeIndex) / ItemsPerNode;
					distanceToLastItem += emptyNodeCount * cumulativeExtentOfEmptyNode;

					// the item is in an unallocated node before the current node
					if (nodeIndexToFind < currentNode.FirstItemIndex)
					{
						if (!foundFirstItem)
						{
							distanceToFirstItem += unallocatedExtent * (firstItemIndex - nodeIndexToFind);
							foundFirstItem = true;
							nodeIndexToFind = lastNodeIndex;
						}

						// The last item also falls in a gap before this node, so nothing more
						// needs to be walked.
						if (nodeIndexToFind < currentNode.FirstItemIndex)
						{
							distanceToLastItem += unallocatedExtent * (lastItemIndex - nodeIndexToFind);
							return;
						}
					}

					// The target's node is allocated, so the distance inside it comes from its own
					// rows.
					if (currentNode.FirstItemIndex == nodeIndexToFind)
					{
						if (!foundFirstItem)
						{
							distanceToFirstItem += GetDistanceToItemInNode(firstItemIndex, currentNode, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
							foundFirstItem = true;
							nodeIndexToFind = lastNodeIndex;
						}

						if (currentNode.FirstItemIndex == nodeIndexToFind)
						{
							distanceToLastItem += GetDistanceToItemInNode(lastItemIndex, currentNode, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
							return;
						}

						// After the switch, a node that lies before the last item's node counts in
						// full toward the last distance only.
						if (currentNode.FirstItemIndex < nodeIndexToFind)
							distanceToLastItem += currentNode.GetTotalExtent(defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
					}
					else if (currentNode.FirstItemIndex < nodeIndexToFind)
					{
						int nodeExtent = currentNode.GetTotalExtent(defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
						distanceToFirstItem += foundFirstItem ? 0 : nodeExtent;
						distanceToLastItem += nodeExtent;
					}

					// Gaps are measured from the first index after the previous node.
					treeIndex = currentNode.FirstItemIndex + ItemsPerNode;
				}

				// Targets beyond every allocated node are reached through unallocated rows only.
				if (!foundFirstItem)
					distanceToFirstItem += (firstItemIndex - treeIndex) * unallocatedExtent;
				distanceToLastItem += (lastItemIndex - treeIndex) * unallocatedExtent;
			}

			#endregion // GetDistanceToBeginningOfItemsInTree

			/// <summary>
			/// An offset of 0 costs nothing, an offset of 32 (the next node's start) costs the
			/// whole node, and anything else sums the first offset rows.
			/// </summary>
			private static int GetDistanceToItemInNode(int itemIndex, RowBinaryTreeNode currentNode, int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
			{
				int addition = itemIndex - currentNode.FirstItemIndex;
				if (addition == 0)
					return 0;

				if (addition == ItemsPerNode)
					return currentNode.GetTotalExtent(defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);

				return currentNode.CalculateCumulativeHeight(addition, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
			}

			#region GetItemsInRange
			/// <summary>
			/// Turns distances into indexes. Inserts lying wholly above a distance remove their
			/// height and add their row count to the index offset. Removes add their height back
			/// and subtract their count. An insert containing the distance is remembered together
			/// with the offset into it.
			/// </summary>
			protected void GetItemsInRange(ref long distanceToFirstItem, ref long distanceToLastItem, out int firstItemIndex, out int lastItemIndex, int maxItemIndex,
				int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
			{
				firstItemIndex = 0;
				lastItemIndex = 0;

				long adjustedFirstItemDistance = distanceToFirstItem;
				long adjustedLastItemDistance = distanceToLastItem;

				RowChangeAdjustmentPoint firstItemAdjustment = null;
				RowChangeAdjustmentPoint lastItemAdjustment = null;
				int distanceFirstRow = 0;
				int distanceLastRow = 0;
				int firstItemIndexAdjustmentOffset = 0;
				int lastItemIndexAdjustmentOffset = 0;

				List<ChangeAdjustmentPoint> changeAdjustments = this.ChangeAdjustments;
				int count = changeAdjustments != null ? changeAdjustments.Count : 0;
				for (int i = 0; i < count; i++)
				{
					RowChangeAdjustmentPoint adjustment = changeAdjustments[i] as RowChangeAdjustmentPoint;
					long adjustmentStartRowPosition = adjustment.GetFirstRowPosition(defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
					// Points are in position order, so once one starts below both distances none
					// later can matter.
					if (adjustmentStartRowPosition > distanceToFirstItem && adjustmentStartRowPosition > distanceToLastItem)
						break;

					int extent = adjustment.GetTotalAdjustmentHeight(defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
					if (firstItemAdjustment == null && adjustmentStartRowPosition <= distanceToFirstItem)
					{
						if (adjustment.IsAdd)
						{
							if (adjustmentStartRowPosition + extent > distanceToFirstItem)
							{
								firstItemAdjustment = adjustment;
								distanceFirstRow = (int)(distanceToFirstItem - adjustmentStartRowPosition);
							}
							else
							{
								adjustedFirstItemDistance = Math.Max(adjustedFirstItemDistance - extent, 0);
								firstItemIndexAdjustmentOffset += adjustment.AdjustedCount;
							}
						}
						else
						{
							adjustedFirstItemDistance += extent;
							firstItemIndexAdjustmentOffset -= adjustment.AdjustedCount;
						}
					}
					if (lastItemAdjustment == null && adjustmentStartRowPosition <= distanceToLastItem)
					{
						if (adjustment.IsAdd)
						{
							if (adjustmentStartRowPosition + extent > distanceToLastItem)
							{
								lastItemAdjustment = adjustment;
								distanceLastRow = (int)(distanceToLastItem - adjustmentStartRowPosition);
							}
							else
							{
								adjustedLastItemDistance = Math.Max(adjustedLastItemDistance - extent, 0);
								lastItemIndexAdjustmentOffset += adjustment.AdjustedCount;
							}
						}
						else
						{
							adjustedLastItemDistance += extent;
							lastItemIndexAdjustmentOffset -= adjustment.AdjustedCount;
						}
					}
				}

				// When both distances land inside inserted rows the tree is skipped. When only one
				// does, the tree is queried with the other distance for both, and only that result
				// is kept.
				bool getInfoFromTree = true;
				if (firstItemAdjustment != null)
				{
					if (lastItemAdjustment != null)
					{
						getInfoFromTree = false;
					}
					else
					{
						adjustedFirstItemDistance = adjustedLastItemDistance;
					}
				}
				else if (lastItemAdjustment != null)
				{
					adjustedLastItemDistance = adjustedFirstItemDistance;
				}
				if (getInfoFromTree)
				{
					this.GetItemsInRangeInTree(ref adjustedFirstItemDistance, ref adjustedLastItemDistance, ref firstItemIndex, ref lastItemIndex, maxItemIndex, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
					distanceToFirstItem = adjustedFirstItemDistance;
					distanceToLastItem = adjustedLastItemDistance;
				}

				// Inside an inserted range the index is the range start plus the row reached
				// there, and the distance becomes the offset into that row.
				if (firstItemAdjustment != null)
				{
					int itemIndex = firstItemAdjustment.GetIndexAtRelativePosition(ref distanceFirstRow, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
					firstItemIndex = firstItemAdjustment.AdjustedStartIndex + itemIndex;
					distanceToFirstItem = distanceFirstRow;
				}
				else
					firstItemIndex += firstItemIndexAdjustmentOffset;
				if (lastItemAdjustment != null)
				{
					int itemIndex = lastItemAdjustment.GetIndexAtRelativePosition(ref distanceLastRow, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
					lastItemIndex = lastItemAdjustment.AdjustedStartIndex + itemIndex;
					distanceToLastItem = distanceLastRow;
				}
				else
					lastItemIndex += lastItemIndexAdjustmentOffset;
			}

			#endregion // GetItemsInRange

			/// <summary>
			/// For each allocated node, the empty gap before it (a null node) is checked first and
			/// then the node itself. Distances still left after the last node run through
			/// unallocated rows. If those rows have zero height they can never be reached, so the
			/// indexes go to maxItemIndex.
			/// </summary>
			private void GetItemsInRangeInTree(ref long distanceToFirstItem, ref long distanceToLastItem, ref int firstItemIndex, ref int lastItemIndex, int maxItemIndex, int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
			{
				long cumulativeExtentOfEmptyNode = unallocatedItemExtent * ItemsPerNode;
				bool foundFirstItem = false;

				int treeIndex = 0;
				foreach (BinaryTreeNode node in GetNodesEnumerator())
				{
					RowBinaryTreeNode currentNode = (RowBinaryTreeNode)node;

					int totalNodeCount = (currentNode.FirstItemIndex - treeIndex) / ItemsPerNode;
					long nodeExtent = totalNodeCount * cumulativeExtentOfEmptyNode;
					if (this.TryFindEndOfBothItems(null, nodeExtent, totalNodeCount, ref distanceToFirstItem, ref distanceToLastItem, ref firstItemIndex, ref lastItemIndex, ref foundFirstItem,
						defaultItemExtent, unallocatedItemExtent, treatAllAsVisible))
						break;


					nodeExtent = currentNode.GetTotalExtent(defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
					if (this.TryFindEndOfBothItems(currentNode, nodeExtent, 1, ref distanceToFirstItem, ref distanceToLastItem, ref firstItemIndex, ref lastItemIndex, ref foundFirstItem,
						defaultItemExtent, unallocatedItemExtent, treatAllAsVisible))
						return;

					treeIndex = currentNode.FirstItemIndex + ItemsPerNode;
				}

				if (unallocatedItemExtent == 0)
				{
					if (!foundFirstItem)
						firstItemIndex = maxItemIndex;
					lastItemIndex = maxItemIndex;
				}
				else
				{
					if (!foundFirstItem)
						this.AdjustIndexForItemInUnallocatedNode(ref firstItemIndex, ref distanceToFirstItem, unallocatedItemExtent);
					this.AdjustIndexForItemInUnallocatedNode(ref lastItemIndex, ref distanceToLastItem, unallocatedItemExtent);
				}
			}

			/// <summary>
			/// If a result falls outside 0 to MaxItems - 1, the pending history is applied to the
			/// tree and the lookup is redone once from the original distances.
			/// </summary>
			public void GetIndexesOfRows(ref long distanceToTopRow, ref long distanceToBottomRow, out int topRowIndex, out int bottomRowIndex, bool treatAllAsVisible)
			{
				int defaultHeight = this.worksheet.DefaultRowHeight;
				int unallocatedHeight = defaultHeight;
				if (!treatAllAsVisible && this.worksheet.DefaultRowHidden)
					unallocatedHeight = 0;

				long originalTopDistance = distanceToTopRow;
				long originalBottomDistance = distanceToBottomRow;
				this.GetItemsInRange(ref distanceToTopRow, ref distanceToBottomRow, out topRowIndex, out bottomRowIndex, Workbook.GetMaxRowCount(this.worksheet.CurrentFormat) - 1, defaultHeight, unallocatedHeight, treatAllAsVisible);

				// If the indexes are out of range, apply the pending changes to the tree and recalculate once.
				if (topRowIndex < 0 || topRowIndex >= this.MaxItems || bottomRowIndex < 0 || bottomRowIndex >= this.MaxItems)
				{
					this.ApplyChangeHistoryToTree();
					distanceToTopRow = originalTopDistance;
					distanceToBottomRow = originalBottomDistance;
					this.GetItemsInRange(ref distanceToTopRow, ref distanceToBottomRow, out topRowIndex, out bottomRowIndex, Workbook.GetMaxRowCount(this.worksheet.CurrentFormat) - 1, defaultHeight, unallocatedHeight, treatAllAsVisible);
				}
			}

			#region GetRelativeIndex
			/// <summary>
			/// Walks the node's 32 slots. Absent or removed rows use the unallocated extent, hidden
			/// rows are skipped unless treatAllAsVisible, and negative extents become the default.
			/// With heights 20, 20, 20 and distance 45, it returns slot 2 and leaves 5. If the
			/// distance is never used up, it returns 31.
			/// </summary>
			private static int GetRelativeItemIndex(RowBinaryTreeNode node, ref long distanceToItem, int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
			{
				WorksheetRow[] values = node.Values;
				for (int i = 0; i < ItemsPerNode; i++)
				{
					WorksheetRow row = values[i];
					int extent;
					if (row == null || row.WasRemoved)
						extent = unallocatedItemExtent;
					else
					{
						if (!treatAllAsVisible && row.Hidden)
							continue;
						extent = node.GetItemExtent(row, i);
					}
					if (extent < 0)
						extent = defaultItemExtent;
					if (distanceToItem < extent)
						return i;
					distanceToItem = distanceToItem - extent;
				}

				return ItemsPerNode - 1;
			}

			#endregion //GetRelativeIndex

			public void OnRowHeightsChanged()
			{
				this._positionVersion++;
			}

			/// <summary>
			/// The first item is searched for only until it is found. The result is true only once
			/// the last item is found too.
			/// </summary>
			private bool TryFindEndOfBothItems(RowBinaryTreeNode currentNode, long nodeExtent, int nodeCount, ref long distanceToFirstItem, ref long distanceToLastItem, ref int firstItemIndex, ref int lastItemIndex, ref bool foundFirstItem,
				int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
			{
				if (!foundFirstItem && this.TryFindEndOfItem(currentNode, nodeExtent, nodeCount, ref distanceToFirstItem, ref firstItemIndex, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible))
				{
					foundFirstItem = true;
				}
				if (this.TryFindEndOfItem(currentNode, nodeExtent, nodeCount, ref distanceToLastItem, ref lastItemIndex, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible))
					return true;
				return false;
			}

			/// <summary>
			/// When the distance lies inside the block, the item's index inside it is resolved.
			/// Otherwise the block is skipped by subtracting its extent and adding its item count.
			/// </summary>
			private bool TryFindEndOfItem(RowBinaryTreeNode currentNode, long nodeExtent, int nodeCount, ref long distanceToItem, ref int itemIndex, int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
			{
				if (distanceToItem < nodeExtent)
				{
					if (currentNode == null)
						this.AdjustIndexForItemInUnallocatedNode(ref itemIndex, ref distanceToItem, unallocatedItemExtent);
					else
						itemIndex += GetRelativeItemIndex(currentNode, ref distanceToItem, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);

					return true;
				}

				// if last item put the item on the next item, so that it can create lazily
				int cumulativeItemCount = nodeCount * ItemsPerNode;
				if (itemIndex + cumulativeItemCount == this.MaxItems)
				{
					// With nodeExtent 640 and distance 700, the overflow of 61 is set aside and
					// the index is resolved at distance 639. The 61 is then added back, so the
					// result stays on the block's last reachable row with the distance past its
					// start.
					long currentDistance = distanceToItem - (nodeExtent - 1);
					distanceToItem = nodeExtent - 1;
					if (currentNode == null)
						this.AdjustIndexForItemInUnallocatedNode(ref itemIndex, ref distanceToItem, unallocatedItemExtent);
					else
						itemIndex += GetRelativeItemIndex(currentNode, ref distanceToItem, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
					distanceToItem += currentDistance;
				}
				else
				{
					distanceToItem -= nodeExtent;
					itemIndex += cumulativeItemCount;
				}

				return false;
			}

			[DebuggerDisplay("RowChangeAdjustment: AdjustedIdx:{AdjustedStartIndex}-{AdjustedEndIndex}, IsAdd:{IsAdd}, OriginalCount:{OriginalCount}")]
			private class RowChangeAdjustmentPoint : LoadOnDemandTree<WorksheetRow>.ChangeAdjustmentPoint
			{
				private int _positionVersion = 0;
				private long _firstRowPosition = -1;
				private long _firstRowPositionTreatAsVisible = -1;
				private int _totalExtent = -1;
				private int _totalExtentTreatAsVisible = -1;

				internal RowChangeAdjustmentPoint(RowsLoadOnDemandTree tree, LoadOnDemandTree<WorksheetRow>.ChangeHistoryItem historyItem, int offset, int count)
					: base(tree, historyItem, offset, count)
				{ }

				/// <summary>
				/// The tree's version only rises, so dropping below it forces the next
				/// VerifyVersion to clear the caches.
				/// </summary>
				protected override void OnAdjustedCountChanged()
				{
					this._positionVersion--;
				}

				internal long GetFirstRowPosition(int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
				{
					this.VerifyVersion();

					long position = treatAllAsVisible ? this._firstRowPositionTreatAsVisible : this._firstRowPosition;
					if (position < 0)
					{
						position = this.GetFirstRowPositionHelper(defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
						if (treatAllAsVisible)
							this._firstRowPositionTreatAsVisible = position;
						else
							this._firstRowPosition = position;
					}
					return position;
				}

				/// <summary>
				/// A change at index 0 starts at distance 0. Otherwise the result is the second
				/// output of GetDistanceToBeginningOfItems, the distance to AdjustedStartIndex
				/// itself.
				/// </summary>
				private long GetFirstRowPositionHelper(int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
				{
					int startIndex = this.AdjustedStartIndex;

					if (startIndex == 0)
						return 0;

					// if this is an insert we need to look at the first index, otherwise the previous index
					int startIndexToLookFor = startIndex;
					int endIndexToLookFor = startIndex;
					if (!this.IsAdd)
						startIndexToLookFor--;

					long unused;
					long retval;
					((RowsLoadOnDemandTree)this._tree).GetDistanceToBeginningOfItems(startIndexToLookFor, endIndexToLookFor, out unused, out retval, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);

					return retval;
				}

				/// <summary>
				/// Returns the row containing relativePosition and leaves the offset into that row
				/// in it. A position past every row returns the last row.
				/// </summary>
				internal int GetIndexAtRelativePosition(ref int relativePosition, int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
				{
					for (int i = 0; i < this.AdjustedCount; i++)
					{
						int height = this.GetRowHeight(i, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
						if (height > relativePosition)
							return i;
						relativePosition -= height;
					}
					return this.AdjustedCount - 1;
				}

				/// <summary>
				/// Row indexes within this point are offset into the history item by
				/// HistortyItemOffset.
				/// </summary>
				internal int GetRowHeight(int index, int defaultItemExtent, int unallocatedItemExtent, bool treatAsVisible)
				{
					return this.HistoryItem.GetItemExtent(index + this.HistortyItemOffset, defaultItemExtent, unallocatedItemExtent, treatAsVisible);
				}

				internal int GetTotalAdjustmentHeight(int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
				{
					this.VerifyVersion();

					int height = treatAllAsVisible ? this._totalExtentTreatAsVisible : this._totalExtent;
					if (height < 0)
					{
						height = GetTotalExtentHelper(defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
						if (treatAllAsVisible)
							this._totalExtentTreatAsVisible = height;
						else
							this._totalExtent = height;
					}

					return height;
				}

				/// <summary>
				/// A remove is measured at unallocated height per row. An insert covering the whole
				/// history item reuses that item's cached total, and a partial one sums its own
				/// rows.
				/// </summary>
				private int GetTotalExtentHelper(int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
				{
					if (!this.IsAdd)
					{
						// Removed items are filled in with unallocated heights.
						return unallocatedItemExtent * this.AdjustedCount;
					}

					LoadOnDemandTree<WorksheetRow>.ChangeHistoryItem historyItem = this.HistoryItem;
					if (this.AdjustedCount == historyItem.Count)
						return historyItem.GetTotalExtent(defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);

					int adjustment = 0;
					for (int i = 0; i < this.AdjustedCount; i++)
						adjustment += this.GetRowHeight(i, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
					return adjustment;
				}

				private void VerifyVersion()
				{
					if (this._positionVersion != ((RowsLoadOnDemandTree)this._tree).PositionVersion)
					{
						this._positionVersion = ((RowsLoadOnDemandTree)this._tree).PositionVersion;
						this._firstRowPosition = -1;
						this._firstRowPositionTreatAsVisible = -1;
						this._totalExtent = -1;
						this._totalExtentTreatAsVisible = -1;
						RowChangeHistoryItemAdd historyItem = this.HistoryItem as RowChangeHistoryItemAdd;
						if (historyItem != null)
							historyItem.DirtyCachedHeights();
					}
				}
			}

			/// <summary>
			/// Until inserted row objects exist, every row counts at unallocated height. Totals are
			/// cached per visibility mode, and DirtyCachedHeights clears them from VerifyVersion.
			/// </summary>
			private class RowChangeHistoryItemAdd : LoadOnDemandTree<WorksheetRow>.ChangeHistoryItemAdd
			{
				private int _totalHeight = -1;
				private int _totalHeightTreatAllAsVisible = -1;

				internal RowChangeHistoryItemAdd(int index, int count)
					: base(index, count)
				{ }

				/// <summary>
				/// Hidden rows count as 0 unless treatAsVisible is set, and a negative resolved
				/// height falls back to the default.
				/// </summary>
				internal override int GetItemExtent(int index, int defaultItemExtent, int unallocatedItemExtent, bool treatAsVisible)
				{
					if (!this.HasInsertedItems)
						return unallocatedItemExtent;

					WorksheetRow row = this.InsertedItems[index];
					if (row == null || row.WasRemoved)
						return unallocatedItemExtent;

					if (!treatAsVisible && row.HiddenInternal)
						return 0;

					int height = row.GetResolvedHeight(treatAsVisible);
					if (height < 0)
						return defaultItemExtent;
					return height;
				}

				/// <summary>
				/// Computes the total for all _count rows on first use and caches it per mode.
				/// </summary>
				internal override int GetTotalExtent(int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
				{
					int result;
					if (treatAllAsVisible)
					{
						if (this._totalHeightTreatAllAsVisible < 0)
							this._totalHeightTreatAllAsVisible = CalculateCumulativeHeight(this._count, defaultItemExtent, unallocatedItemExtent, true);

						result =  this._totalHeightTreatAllAsVisible;
					}
					else
					{
						if (this._totalHeight < 0)
							this._totalHeight = CalculateCumulativeHeight(this._count, defaultItemExtent, unallocatedItemExtent, false);
						result =  this._totalHeight;
					}

					return result;
				}

				/// <summary>
				/// Null rows count at unallocated height. Hidden rows add nothing unless
				/// treatAllAsVisible is set.
				/// </summary>
				private int CalculateCumulativeHeight(int numberOfItems, int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
				{
					if (!this.HasInsertedItems)
						return unallocatedItemExtent * numberOfItems;

					int cumulativeValue = 0;
					for (int i = 0; i < numberOfItems; i++)
					{
						WorksheetRow row = this.InsertedItems[i];
						if (row == null)
						{
							cumulativeValue += unallocatedItemExtent;
						}
						else if (treatAllAsVisible || !row.Hidden)
						{
							int height = this.GetItemExtent(i, defaultItemExtent, unallocatedItemExtent, treatAllAsVisible);
							if (height < 0)
								cumulativeValue += defaultItemExtent;
							else
								cumulativeValue += height;
						}
					}

					return cumulativeValue;
				}

				internal void DirtyCachedHeights()
				{
					this._totalHeight = -1;
					this._totalHeightTreatAllAsVisible = -1;
				}
			}

			/// <summary>
			/// Removed ranges no longer have row objects, so every row is measured at unallocated
			/// height.
			/// </summary>
			private class RowChangeHistoryItemRemove : LoadOnDemandTree<WorksheetRow>.ChangeHistoryItemRemove
			{
				internal RowChangeHistoryItemRemove(int index, int count)
					: base(index, count)
				{ }

				internal override int GetItemExtent(int index, int defaultItemExtent, int unallocatedItemExtent, bool treatAsVisible)
				{
					return unallocatedItemExtent;
				}

				internal override int GetTotalExtent(int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
				{
					return unallocatedItemExtent * this.Count;
				}
			}
		}
		#endregion // RowsLoadOnDemandTree
		#endregion // Private

		#endregion // Methods
	}
}
