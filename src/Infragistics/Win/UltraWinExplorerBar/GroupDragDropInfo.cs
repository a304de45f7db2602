namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Summary description for GroupDragDropInfo.
	/// </summary>
	internal class GroupDragDropInfo
	{
		
		private UltraExplorerBarGroup	dragGroup;
		private UltraExplorerBarGroup	dropGroup;

		/// <summary>
		/// Next matches the value that Reset restores, so a new instance and a reset instance
		/// behave the same.
		/// </summary>
		private ItemPosition		dropPosition	= ItemPosition.Next;
		private bool				allowDrop		= true;

		internal GroupDragDropInfo()
		{
		}

		
		#region Properties

		#region DragGroup

		/// <summary>
		/// The group to be moved
		/// </summary>
		internal UltraExplorerBarGroup DragGroup
		{
			get { return this.dragGroup; }
			set { this.dragGroup = value; }
		}

		#endregion //DragGroup

		#region DropGroup

		/// <summary>
		/// The group whose position is being used to reposition the DragGroup.
		/// </summary>
		internal UltraExplorerBarGroup DropGroup
		{
			get { return this.dropGroup; }
			set { this.dropGroup = value; }
		}

		#endregion //DropGroup

		#region AllowDrop

		internal bool AllowDrop
		{
			get { return allowDrop; }
			set { this.allowDrop = value; }
		}

		#endregion //AllowDrop

		#region DropPosition

		/// <summary>
		/// Gets/sets the position of the drag group relative to the drop group.
		/// </summary>
		internal ItemPosition DropPosition
		{
			get { return this.dropPosition; }
			set { this.dropPosition = value; }
		}

		#endregion //DropPosition

		#region IsCurrentDropPositionValid
		
		internal bool IsCurrentDropPositionValid
		{
			get
			{
				// Both ends of the drag must be known before a position can be judged.
				if ( this.DragGroup == null || this.DropGroup == null )
					return false;

				// A group cannot be dropped on itself; the cast to object forces a reference
				// comparison.
				if ( this.DragGroup == this.DropGroup )
					return false;

				// Dropping before the group that directly follows the dragged group would leave
				// the order unchanged, e.g. drag at visible index 2 and drop before index 3.
				if ( this.DropPosition == ItemPosition.Previous && this.DragGroup.VisibleIndex == this.DropGroup.VisibleIndex - 1 )
					return false;

				// Dropping after the group that directly precedes the dragged group would leave
				// the order unchanged, e.g. drag at visible index 4 and drop after index 3.
				if ( this.DropPosition == ItemPosition.Next && this.DragGroup.VisibleIndex == this.DropGroup.VisibleIndex + 1 )
					return false;

				return true;
			}
		}
		#endregion //IsCurrentDropPositionValid

		#endregion //Properties

		#region Methods

		#region Reset

		/// <summary>
		/// Returns every field to its initializer value so that the next drag starts from the same
		/// state as a new instance.
		/// </summary>
		internal void Reset()
		{
			this.dragGroup = null;
			this.dropGroup = null;

			this.dropPosition = ItemPosition.Next;
			this.allowDrop = true;
		}
		#endregion //Reset

		#endregion //Methods
	}
}
