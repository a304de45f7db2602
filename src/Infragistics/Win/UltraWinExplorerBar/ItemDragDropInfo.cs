namespace Infragistics.Win.UltraWinExplorerBar
{
    #region Class ItemDragDropInfo

	/// <summary>
	/// Internal class used for passing information about an item that
	/// is being dragged from one place to another.
	/// </summary>
	internal class ItemDragDropInfo
	{
		#region Private members

		private UltraExplorerBarItem dragItem		= null;
		private UltraExplorerBarItem dropItem		= null;
		private UltraExplorerBarGroup dropGroup		= null;
		/// <summary>
		/// These are the same defaults that Reset restores.
		/// </summary>
		private ItemPosition dropPosition			= ItemPosition.Next;
		private ItemDragAction dragAction			= ItemDragAction.Move;

		private bool allowDrop		= true;
		#endregion // Private members
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		internal ItemDragDropInfo()
		{
		}
		#endregion // Constructor

		#region Internal Properties

		#region DragItem

		/// <summary>
		/// Returns or sets the item being dragrgged.
		/// </summary>
		internal UltraExplorerBarItem DragItem
		{
			get{ return this.dragItem; }
			set{ this.dragItem = value; }
		}
		#endregion // DragItem

		#region DropItem

		/// <summary>
		/// Returns or sets the item being dropped on or before/after
		/// based on the <see cref="DropPosition"/>.
		/// </summary>
		internal UltraExplorerBarItem DropItem
		{
			get{ return this.dropItem; }
			set{ this.dropItem = value; }
		}

		#endregion // DropItem

		#region AllowDrop

		/// <summary>
		/// Returns or sets whether to allow the drop.
		/// </summary>
		internal bool AllowDrop
		{
			get{ return this.allowDrop; }
			set{ this.allowDrop = value; }
		}

		#endregion // AllowDrop

		#region DropGroup

		/// <summary>
		/// Returns or sets the group whose <see cref="UltraExplorerBarItemCollection"/>
		/// is being modified based on the <see cref="DropPosition"/> as long as the
		/// <see cref="DropItem"/> is null.
		/// </summary>
		internal UltraExplorerBarGroup DropGroup
		{
			get
			{ 
				// The group is only relevant when no drop item is set.
				if ( null != this.dropItem )
					return null;

				return this.dropGroup;
			}
			set{ this.dropGroup = value; }
		}

		#endregion // DropGroup

		#region DropPosition

		/// <summary>
		/// Returns or sets whether the item being dragged will be dropped
		/// on, before or after the associated <see cref="DropItem"/>.
		/// </summary>
		/// <remarks>
		/// <p class="note">Note: if <see cref="DropItem"/> is null, this
		/// will be the only indication as to where the item will be dropped.</p>
		/// </remarks>
		internal ItemPosition DropPosition
		{
			get{ return this.dropPosition; }
			set{ this.dropPosition = value; }
		}

		#endregion // DropPosition

		#region DragAction

		/// <summary>
		/// Returns or sets the action to take (e.g. copy)
		/// </summary>
		internal ItemDragAction DragAction
		{
			get{ return this.dragAction; }
			set{ this.dragAction = value; }
		}
		#endregion // DragAction

		#region IsCurrentDropPositionValid

		/// <summary>
		/// Returns true if the drop position will visibly change the location
		/// of the drag item.
		/// </summary>
		internal bool IsCurrentDropPositionValid
		{
			// Returns false when there is no drag item or no drop item, even if DropGroup is set.
			get
			{
				// if the drag and drop items are null then the drop is invalid
				// if the item isn't being dropped on the same group
				if ( this.DragItem == null || 
					this.DropItem == null)
					return false;

				// Within the same group, a drop right beside the item's current neighbour is
				// reported as no change. For example, dragging the item at VisibleIndex 2 to
				// Previous of index 3 returns false.
				if (this.DragItem.Group == this.DropItem.Group )
				{
					if ( this.DropPosition == ItemPosition.Previous )
					{
						if ( this.DragItem.VisibleIndex == this.DropItem.VisibleIndex - 1 )
							return false;
					}
					else if ( this.DropPosition == ItemPosition.Next )
					{
						if ( this.DragItem.VisibleIndex == this.DropItem.VisibleIndex + 1 )
							return false;
					}
				}

				// Drops into a different group, and drops On an item, always count as valid.
				return true;
			}
		}

		#endregion // IsCurrentDropPositionValid

		#region Reset
        /// <summary>
        /// Restores every field to the values it has after construction.
        /// </summary>
        internal void Reset()
        {
            dragItem = null;
            dropItem = null;
            dropGroup = null;
            dropPosition = ItemPosition.Next;
            dragAction = ItemDragAction.Move;
            AllowDrop = true;
        }
		#endregion // Reset

		#endregion // Internal Properties
	}
	#endregion // ItemDragDropInfo
}
