namespace Infragistics.Documents.Excel
{
	using System;
	using System.Collections.Generic;

	// The store of the rows or columns of a worksheet that exist. Items are kept in nodes of ValuesPerNode
	// consecutive indexes, and the nodes in a binary search tree ordered by their first index, so only the parts of
	// the sheet in use take memory. An insert or remove of indexes is recorded as a change history item (made by the
	// derived tree) and applied to the nodes at once, so no adjustment is ever pending: ConvertItemIndexToTreeIndex
	// gives the index itself and ChangeAdjustments stays empty.

	/// <summary>
	/// The owner of a node of a load-on-demand tree: the tree (for its head) or the parent node.
	/// </summary>
	internal interface IBinaryTreeNodeOwner<T> : IBinaryTreeNodeOwner
		where T : class
	{
	}

	/// <summary>
	/// The collection a load-on-demand tree creates its items for.
	/// </summary>
	internal interface ILoadOnDemandTreeOwner<T>
		where T : class
	{
		T CreateValue(int index);

		void InitializeItemIndex(T item, int index, bool applyingChangesToTree);
	}

	internal class LoadOnDemandTree<T> : IBinaryTreeNodeOwner<T>
		where T : class
	{
		#region Constants

		/// <summary>
		/// The number of consecutive item indexes one node holds.
		/// </summary>
		internal const int ValuesPerNode = 32;

		#endregion // Constants

		#region Member Variables

		protected BinaryTreeNode head;

		private readonly ILoadOnDemandTreeOwner<T> owner;
		private readonly int maxItems;
		private int nodeCount;
		private int valueCount;
		private List<ChangeHistoryItem> pendingChanges;

		#endregion // Member Variables

		#region Constructor

		public LoadOnDemandTree(ILoadOnDemandTreeOwner<T> owner, int maxItems)
		{
			this.owner = owner;
			this.maxItems = maxItems;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The adjustments of changes recorded but not yet applied to the nodes, in index order; null when none is
		/// pending (changes are applied as they are made).
		/// </summary>
		internal List<ChangeAdjustmentPoint> ChangeAdjustments
		{
			get { return null; }
		}

		/// <summary>
		/// The number of items that exist in the tree.
		/// </summary>
		internal int Count
		{
			get { return this.valueCount; }
		}

		internal int MaxItems
		{
			get { return this.maxItems; }
		}

		#endregion // Properties

		#region Methods

		#region ApplyChangeHistoryToTree

		/// <summary>
		/// Moves the items of the nodes as the recorded inserts and removes say, in the order they were made.
		/// </summary>
		internal void ApplyChangeHistoryToTree()
		{
			if (this.pendingChanges == null)
				return;

			List<ChangeHistoryItem> changes = this.pendingChanges;
			this.pendingChanges = null;

			foreach (ChangeHistoryItem change in changes)
			{
				ChangeHistoryItemAdd add = change as ChangeHistoryItemAdd;
				if (add != null)
					this.ShiftValues(add.Index, add.Count, add.HasInsertedItems ? add.InsertedItems : null);
				else
					this.ShiftValues(change.Index, -change.Count, null);
			}
		}

		#endregion // ApplyChangeHistoryToTree

		#region ConvertItemIndexToTreeIndex

		/// <summary>
		/// The index in the nodes of the item with the given index (the same, since no change is pending).
		/// </summary>
		internal int ConvertItemIndexToTreeIndex(int itemIndex)
		{
			return itemIndex;
		}

		#endregion // ConvertItemIndexToTreeIndex

		#region Create methods for derived trees

		internal virtual BinaryTreeNode CreateNode(int nodeStartIndex, IBinaryTreeNodeOwner<T> owner)
		{
			return new BinaryTreeNode(nodeStartIndex, owner, this);
		}

		protected virtual ChangeAdjustmentPoint CreateAdjustmentPoint(ChangeHistoryItem historyItem, int offset, int count)
		{
			return new ChangeAdjustmentPoint(this, historyItem, offset, count);
		}

		protected virtual ChangeHistoryItem CreateHistoryItemAdd(int index, int count)
		{
			return new ChangeHistoryItemAdd(index, count);
		}

		protected virtual ChangeHistoryItem CreateHistoryItemRemove(int index, int count)
		{
			return new ChangeHistoryItemRemove(index, count);
		}

		#endregion // Create methods for derived trees

		#region GetNodesEnumerator

		/// <summary>
		/// The nodes in the order of their first index.
		/// </summary>
		internal IEnumerable<BinaryTreeNode> GetNodesEnumerator()
		{
			return this.GetNodesEnumerator(true);
		}

		internal IEnumerable<BinaryTreeNode> GetNodesEnumerator(bool forwards)
		{
			Stack<BinaryTreeNode> stack = new Stack<BinaryTreeNode>();
			BinaryTreeNode node = this.head;
			while (node != null || stack.Count != 0)
			{
				while (node != null)
				{
					stack.Push(node);
					node = forwards ? node.Left : node.Right;
				}

				node = stack.Pop();
				yield return node;
				node = forwards ? node.Right : node.Left;
			}
		}

		#endregion // GetNodesEnumerator

		#region GetOrCreateValue

		/// <summary>
		/// The item with the given index, made by the owner when it does not exist yet.
		/// </summary>
		internal T GetOrCreateValue(int index)
		{
			this.VerifyIndex(index);

			FindState state;
			BinaryTreeNode node = this.FindOrAddNode(index, true, true, out state);
			return node.Values[index - node.FirstItemIndex];
		}

		#endregion // GetOrCreateValue

		#region GetValuesInRange

		/// <summary>
		/// The items that exist with indexes from startIndex to endIndex, forwards or backwards.
		/// </summary>
		internal IEnumerable<T> GetValuesInRange(int startIndex, int endIndex, bool forwards)
		{
			foreach (BinaryTreeNode node in this.GetNodesEnumerator(forwards))
			{
				if (node.FirstItemIndex + ValuesPerNode <= startIndex)
				{
					if (forwards)
						continue;
					yield break;
				}

				if (endIndex < node.FirstItemIndex)
				{
					if (forwards)
						yield break;
					continue;
				}

				for (int i = 0; i < ValuesPerNode; i++)
				{
					int relativeIndex = forwards ? i : ValuesPerNode - 1 - i;
					int index = node.FirstItemIndex + relativeIndex;
					if (index < startIndex || endIndex < index)
						continue;

					T value = node.Values[relativeIndex];
					if (value != null)
						yield return value;
				}
			}
		}

		#endregion // GetValuesInRange

		#region InsertRange / RemoveRange

		/// <summary>
		/// Makes room for count items at index: the items from there on move up by count, the ones moved past the
		/// last index leave the tree.
		/// </summary>
		internal void InsertRange(int index, int count)
		{
			this.AddChange(this.CreateHistoryItemAdd(index, count));
		}

		/// <summary>
		/// Removes the items from index to index + count - 1; the items after them move down by count.
		/// </summary>
		internal void RemoveRange(int index, int count)
		{
			this.AddChange(this.CreateHistoryItemRemove(index, count));
		}

		private void AddChange(ChangeHistoryItem change)
		{
			if (change.Count <= 0)
				return;

			if (this.pendingChanges == null)
				this.pendingChanges = new List<ChangeHistoryItem>();

			this.pendingChanges.Add(change);
			this.ApplyChangeHistoryToTree();
		}

		private void ShiftValues(int index, int shiftAmount, T[] insertedItems)
		{
			// The items at or after the first index that moves are taken out, then put back at their new index.
			int firstMovedIndex = shiftAmount > 0 ? index : index - shiftAmount;
			List<KeyValuePair<int, T>> moved = new List<KeyValuePair<int, T>>();
			foreach (BinaryTreeNode node in this.GetNodesEnumerator())
			{
				if (node.FirstItemIndex + ValuesPerNode <= index)
					continue;

				bool changed = false;
				for (int i = 0; i < ValuesPerNode; i++)
				{
					int itemIndex = node.FirstItemIndex + i;
					T value = node.Values[i];
					if (itemIndex < index || value == null)
						continue;

					node.Values[i] = null;
					this.valueCount--;
					changed = true;

					// Removed items are dropped.
					if (itemIndex >= firstMovedIndex)
						moved.Add(new KeyValuePair<int, T>(itemIndex + shiftAmount, value));
				}

				if (changed)
					node.OnValuesChanged();
			}

			if (insertedItems != null)
			{
				for (int i = 0; i < insertedItems.Length && i < shiftAmount; i++)
				{
					if (insertedItems[i] != null)
						moved.Add(new KeyValuePair<int, T>(index + i, insertedItems[i]));
				}
			}

			foreach (KeyValuePair<int, T> pair in moved)
			{
				if (pair.Key < 0 || this.maxItems <= pair.Key)
					continue;

				this.SetValue(pair.Key, pair.Value);
				if (this.owner != null)
					this.owner.InitializeItemIndex(pair.Value, pair.Key, true);
			}
		}

		#endregion // InsertRange / RemoveRange

		#region SetValue

		/// <summary>
		/// Puts the item at the index and returns the item that was there, if any.
		/// </summary>
		internal T SetValue(int index, T value)
		{
			this.VerifyIndex(index);

			FindState state;
			BinaryTreeNode node = this.FindOrAddNode(index, value != null, false, out state);
			if (node == null)
				return null;

			int relativeIndex = index - node.FirstItemIndex;
			T existing = node.Values[relativeIndex];
			node.Values[relativeIndex] = value;

			if (existing != null)
				this.valueCount--;
			if (value != null)
				this.valueCount++;

			node.OnValuesChanged();
			return existing;
		}

		#endregion // SetValue

		#region TryGetValue

		internal bool TryGetValue(int index, out T value)
		{
			value = null;
			if (this.head == null || index < 0 || this.maxItems <= index)
				return false;

			FindState state;
			BinaryTreeNode node = this.head.FindOrAdd(index, this.ConvertItemIndexToTreeIndex(index), false, false, this, out state);
			if (state != FindState.ValueFound)
				return false;

			value = node.Values[index - node.FirstItemIndex];
			return true;
		}

		#endregion // TryGetValue

		#region Private Methods

		private BinaryTreeNode FindOrAddNode(int index, bool addNode, bool addValue, out FindState state)
		{
			int treeIndex = this.ConvertItemIndexToTreeIndex(index);
			if (this.head == null)
			{
				if (!addNode)
				{
					state = FindState.NodeNotFound;
					return null;
				}

				this.head = this.CreateNode(NodeStartIndex(treeIndex), this);
				this.nodeCount = 1;
			}

			return this.head.FindOrAdd(index, treeIndex, addNode, addValue, this, out state);
		}

		private static int NodeStartIndex(int treeIndex)
		{
			return treeIndex - treeIndex % ValuesPerNode;
		}

		private void OnNodeAdded(int depth)
		{
			this.nodeCount++;

			// When a path grows much longer than a balanced tree would have, the tree is rebuilt balanced (nodes
			// are mostly added in index order, which would leave a list).
			int balancedDepth = 1;
			for (int n = this.nodeCount; n > 1; n >>= 1)
				balancedDepth++;

			if (depth > 2 * balancedDepth + 2)
				this.Rebalance();
		}

		private void Rebalance()
		{
			List<BinaryTreeNode> nodes = new List<BinaryTreeNode>(this.GetNodesEnumerator());
			this.head = this.Link(nodes, 0, nodes.Count - 1, this);
		}

		private BinaryTreeNode Link(List<BinaryTreeNode> nodes, int first, int last, IBinaryTreeNodeOwner<T> parent)
		{
			if (last < first)
				return null;

			int middle = (first + last) / 2;
			BinaryTreeNode node = nodes[middle];
			node.Parent = parent;
			node.Left = this.Link(nodes, first, middle - 1, node);
			node.Right = this.Link(nodes, middle + 1, last, node);
			return node;
		}

		private void VerifyIndex(int index)
		{
			if (index < 0 || this.maxItems <= index)
				throw new ArgumentOutOfRangeException("index");
		}

		#endregion // Private Methods

		#endregion // Methods

		#region FindState

		/// <summary>
		/// What a search of the tree for an index found.
		/// </summary>
		internal enum FindState
		{
			/// <summary>No node holds the index.</summary>
			NodeNotFound,

			/// <summary>A node holds the index, but no item exists there.</summary>
			ValueNotFound,

			/// <summary>The item exists.</summary>
			ValueFound,

			/// <summary>The item did not exist and was created.</summary>
			ValueCreated,
		}

		#endregion // FindState

		#region BinaryTreeNode

		/// <summary>
		/// A node of the tree: the items of ValuesPerNode consecutive indexes from FirstItemIndex.
		/// </summary>
		internal class BinaryTreeNode : IBinaryTreeNodeOwner<T>
		{
			private readonly int firstItemIndex;
			private readonly T[] values;

			internal BinaryTreeNode Left;
			internal BinaryTreeNode Right;
			internal IBinaryTreeNodeOwner<T> Parent;

			public BinaryTreeNode(int index, IBinaryTreeNodeOwner<T> parent, LoadOnDemandTree<T> tree)
			{
				this.firstItemIndex = index;
				this.Parent = parent;
				this.values = new T[ValuesPerNode];
			}

			internal int FirstItemIndex
			{
				get { return this.firstItemIndex; }
			}

			internal T[] Values
			{
				get { return this.values; }
			}

			/// <summary>
			/// Finds the node that holds treeIndex below this node, adding it when addNode is true and creating the
			/// item (through the tree's owner, with the item index) when addValue is true.
			/// </summary>
			internal BinaryTreeNode FindOrAdd(int itemIndex, int treeIndex, bool addNode, bool addValue, LoadOnDemandTree<T> tree, out FindState state)
			{
				BinaryTreeNode node = this;
				int depth = 1;
				while (true)
				{
					if (treeIndex < node.firstItemIndex)
					{
						if (node.Left == null)
						{
							if (!addNode)
							{
								state = FindState.NodeNotFound;
								return null;
							}

							node.Left = tree.CreateNode(NodeStartIndex(treeIndex), node);
							node = node.Left;
							tree.OnNodeAdded(depth + 1);
							break;
						}

						node = node.Left;
					}
					else if (node.firstItemIndex + ValuesPerNode <= treeIndex)
					{
						if (node.Right == null)
						{
							if (!addNode)
							{
								state = FindState.NodeNotFound;
								return null;
							}

							node.Right = tree.CreateNode(NodeStartIndex(treeIndex), node);
							node = node.Right;
							tree.OnNodeAdded(depth + 1);
							break;
						}

						node = node.Right;
					}
					else
					{
						break;
					}

					depth++;
				}

				int relativeIndex = treeIndex - node.firstItemIndex;
				if (node.values[relativeIndex] != null)
				{
					state = FindState.ValueFound;
				}
				else if (addValue && tree.owner != null)
				{
					node.values[relativeIndex] = tree.owner.CreateValue(itemIndex);
					tree.valueCount++;
					node.OnValuesChanged();
					state = FindState.ValueCreated;
				}
				else
				{
					state = FindState.ValueNotFound;
				}

				return node;
			}

			/// <summary>
			/// Called after an item of the node was set or cleared.
			/// </summary>
			internal virtual void OnValuesChanged()
			{
			}
		}

		#endregion // BinaryTreeNode

		#region ChangeHistoryItem

		/// <summary>
		/// An insert or remove of count item indexes at Index.
		/// </summary>
		internal abstract class ChangeHistoryItem
		{
			protected int _index;
			protected int _count;

			protected ChangeHistoryItem(int index, int count)
			{
				this._index = index;
				this._count = count;
			}

			internal int Count
			{
				get { return this._count; }
			}

			internal int Index
			{
				get { return this._index; }
			}

			/// <summary>
			/// The extent of the item at index (relative to the change).
			/// </summary>
			internal abstract int GetItemExtent(int index, int defaultItemExtent, int unallocatedItemExtent, bool treatAsVisible);

			/// <summary>
			/// The extent of all the items of the change.
			/// </summary>
			internal abstract int GetTotalExtent(int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible);
		}

		internal class ChangeHistoryItemAdd : ChangeHistoryItem
		{
			private T[] insertedItems;

			internal ChangeHistoryItemAdd(int index, int count)
				: base(index, count)
			{
			}

			/// <summary>
			/// Whether items are put in the new indexes (otherwise they stay empty).
			/// </summary>
			internal bool HasInsertedItems
			{
				get { return this.insertedItems != null; }
			}

			internal T[] InsertedItems
			{
				get { return this.insertedItems; }
				set { this.insertedItems = value; }
			}

			internal override int GetItemExtent(int index, int defaultItemExtent, int unallocatedItemExtent, bool treatAsVisible)
			{
				return unallocatedItemExtent;
			}

			internal override int GetTotalExtent(int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
			{
				return unallocatedItemExtent * this._count;
			}
		}

		internal class ChangeHistoryItemRemove : ChangeHistoryItem
		{
			internal ChangeHistoryItemRemove(int index, int count)
				: base(index, count)
			{
			}

			internal override int GetItemExtent(int index, int defaultItemExtent, int unallocatedItemExtent, bool treatAsVisible)
			{
				return unallocatedItemExtent;
			}

			internal override int GetTotalExtent(int defaultItemExtent, int unallocatedItemExtent, bool treatAllAsVisible)
			{
				return unallocatedItemExtent * this._count;
			}
		}

		#endregion // ChangeHistoryItem

		#region ChangeAdjustmentPoint

		/// <summary>
		/// The part of a recorded change that is not applied to the nodes yet: Offset items into the change, Count
		/// items from AdjustedStartIndex.
		/// </summary>
		internal class ChangeAdjustmentPoint
		{
			protected LoadOnDemandTree<T> _tree;
			private readonly ChangeHistoryItem historyItem;
			private readonly int offset;
			private int adjustedCount;

			internal ChangeAdjustmentPoint(LoadOnDemandTree<T> tree, ChangeHistoryItem historyItem, int offset, int count)
			{
				this._tree = tree;
				this.historyItem = historyItem;
				this.offset = offset;
				this.adjustedCount = count;
			}

			internal int AdjustedCount
			{
				get { return this.adjustedCount; }
				set
				{
					if (this.adjustedCount == value)
						return;

					this.adjustedCount = value;
					this.OnAdjustedCountChanged();
				}
			}

			internal int AdjustedEndIndex
			{
				get { return this.AdjustedStartIndex + this.adjustedCount - 1; }
			}

			internal int AdjustedStartIndex
			{
				get { return this.historyItem.Index + this.offset; }
			}

			internal int HistortyItemOffset
			{
				get { return this.offset; }
			}

			internal ChangeHistoryItem HistoryItem
			{
				get { return this.historyItem; }
			}

			internal bool IsAdd
			{
				get { return this.historyItem is ChangeHistoryItemAdd; }
			}

			protected virtual void OnAdjustedCountChanged()
			{
			}
		}

		#endregion // ChangeAdjustmentPoint
	}
}
