using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinExplorerBar
{
	#region GroupEventArgs

	/// <summary>
	/// The event argument classes for the Infragistics.Win.UltraExplorerBar control.
	/// </summary>
    /// <seealso cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar"/>
    public class GroupEventArgs : EventArgs
	{
		#region Private Vars

		private UltraExplorerBarGroup group;

		#endregion //Private Vars

		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="GroupEventArgs"/>.
		/// </summary>
		public GroupEventArgs(UltraExplorerBarGroup group)
		{
			this.group = group;
		}

		#endregion // Constructors

		#region Group

		/// <summary>
		/// Returns the <see cref="UltraExplorerBarGroup"/> affected by the event.
		/// </summary>
		public UltraExplorerBarGroup Group
		{
			get { return this.group; }
		}

		#endregion // Group
	}

	#endregion //GroupEventArgs

	#region CancelableGroupEventArgs

	/// <summary>
	/// The event argument class for the Infragistics.Win.UltraExplorerBarBar ItemExpanding and GroupExpanding events.
	/// </summary>
    /// <seealso cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar.ItemExpanding"/>
    /// <seealso cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar.GroupExpanding"/>
	public class CancelableGroupEventArgs : CancelEventArgs
	{
		#region Private Vars

		private UltraExplorerBarGroup group;

		#endregion //Private Vars

		#region Constructors

		/// <summary>
		/// CancelableGroupEventArgs constructor
		/// </summary>
		public CancelableGroupEventArgs( UltraExplorerBarGroup group )
		{
			this.group = group;
		}

		/// <summary>
		/// CancelableGroupEventArgs constructor
		/// </summary>
		public CancelableGroupEventArgs( UltraExplorerBarGroup group, bool cancel ) : base( cancel )
		{
			this.group = group;
		}

		#endregion // Constructors

		#region Group

		/// <summary>
		/// Returns the group for the event.
		/// </summary>
		public UltraExplorerBarGroup Group
		{
			get { return this.group; }
		}

		#endregion // Group
	}

	#endregion //CancelableGroupEventArgs

	#region CancelableGroupExitingEditModeEventArgs

	/// <summary>
	/// The event argument class for the Infragistics.Win.UltraExplorerBarBar GroupExitingEditMode event.
	/// </summary>
    /// <seealso cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar.GroupExitingEditMode"/>
	public class CancelableGroupExitingEditModeEventArgs : CancelEventArgs 
	{
		#region Private Vars
		
		private UltraExplorerBarGroup			group;
		/// <summary>
		/// The default is overwritten by the constructor, so null reaches the handler when null is
		/// passed in.
		/// </summary>
		private string							editedText = string.Empty;
		
		#endregion // Private Vars

		#region Constructors

		/// <summary>
		/// CancelableExitEditModeEventArgs constructor
		/// </summary>
		public CancelableGroupExitingEditModeEventArgs(
			UltraExplorerBarGroup group,
			bool cancel,
			string editedText ) 
		{
			
			this.group = group;
			// Cancel is set after construction rather than through the base constructor; either
			// way the handler sees the value passed in.
			this.Cancel = cancel;
			this.editedText	= editedText;
		}

		#endregion // Constructors

		#region EditedText

		/// <summary>
		/// Gets or sets the text used in the edit box. If value is null the ExitEditMode method will use the
		/// edit component's UI to obtain the editted text.
		/// </summary>
		public string EditedText
		{
			get { return this.editedText; }
            // Null is allowed; the summary above says ExitEditMode then reads the text from the
            // editor instead.
            set { this.editedText = value; }
		}

		#endregion // EditedText

		#region Group
		
		/// <summary>
		/// Returns the UltraExplorerBarGroup whose header text is being edited
		/// </summary>
		public UltraExplorerBarGroup Group
		{
			get { return this.group; }
		}
		
		#endregion // Group
	}

	#endregion //CancelableGroupExitingEditModeEventArgs

	#region GroupDragOverEventArgs

	/// <summary>
	/// The event argument class for the Infragistics.Win.UltraExplorerBarBar GroupDragOver event.
	/// </summary>
    /// <seealso cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar.GroupDragOver"/>
	public class GroupDragOverEventArgs : EventArgs
	{
		#region Private Vars

		private UltraExplorerBarGroup	group;
		private UltraExplorerBarGroup	targetGroup;
		private GroupDropPosition		targetGroupRelativePosition;
		/// <summary>
		/// Starts true, but the constructor always overwrites it with the value passed in.
		/// </summary>
		private bool					allowDrop = true;
		private Cursor					dragCursor = Cursors.Default;
		private Point					dragPoint = Point.Empty;
    
		#endregion // Private Vars

		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="GroupDragOverEventArgs"/>.
		/// </summary>
		public GroupDragOverEventArgs(
			UltraExplorerBarGroup group,
			bool allowDrop,
			Cursor dragCursor,

			UltraExplorerBarGroup	targetGroup,
			GroupDropPosition		targetGroupRelativePosition,
			Point					dragPoint
			)
		{
			this.group = group;
			this.allowDrop = allowDrop;
			this.dragCursor = dragCursor;

			this.targetGroup				= targetGroup;
			this.targetGroupRelativePosition = targetGroupRelativePosition;
			// X and Y below are read from this single point, so they always describe the same
			// position.
			this.dragPoint					= dragPoint;
		}

		#endregion // Constructors

		#region AllowDrop

		/// <summary>
		/// Gets/Sets whether or not the UltraExplorerBarGroup may be dropped here. 
		/// The default is true. Setting this to False disallows the drop.
		/// </summary>
		public bool AllowDrop
		{
			get { return this.allowDrop; }
			set { this.allowDrop = value; }
		}

		#endregion // AllowDrop

		#region DragCursor

		/// <summary>
		/// Gets/Sets whether the cursor set for this item. The default is that set in the control.
		/// </summary>
		public Cursor DragCursor
		{
			get { return this.dragCursor; }
			set { this.dragCursor = value; }
		}

		#endregion // DragCursor

		#region Group

		/// <summary>
		/// Returns the <see cref="UltraExplorerBarGroup"/> affected by the event.
		/// </summary>
		public UltraExplorerBarGroup Group
		{
			get { return this.group; }
		}

		#endregion // Group

		#region TargetGroup

		/// <summary>
		/// Returns the UltraExplorerBarGroup that the dragging UltraExplorerBarGroup is being dragged over. 
		/// If the drop position is Unknown, then this will return null.
		/// </summary>
		public UltraExplorerBarGroup TargetGroup
		{
			get { return this.targetGroup; }
		}

		#endregion // TargetGroup

		#region TargetGroupRelativePosition

		/// <summary>
		/// Gets the relative position of the dragged group in the target group.
		/// </summary>
		public GroupDropPosition TargetGroupRelativePosition
		{
			get { return this.targetGroupRelativePosition; }
		}

		#endregion // TargetGroupRelativePosition

		#region X

		/// <summary>
		/// Returns the X position of the drag
		/// </summary>
		public int X
		{
			get { return this.dragPoint.X; }
		}

		#endregion // X

		#region Y

		/// <summary>
		/// Returns the Y position of the drag
		/// </summary>
		public int Y
		{
			get { return this.dragPoint.Y; }
		}

		#endregion // Y
	}

	#endregion //GroupDragOverEventArgs

	#region GroupDroppedEventArgs

	/// <summary>
	/// The event argument class for the Infragistics.Win.UltraExplorerBarBar GroupDrop event.
	/// </summary>
    /// <seealso cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar.GroupDropped"/>
	public class GroupDroppedEventArgs : EventArgs
	{
		#region Private Vars

		private UltraExplorerBarGroup group;
		/// <summary>
		/// The group's index before the move, so handlers can compare it with the group's index
		/// now.
		/// </summary>
		private int					originalIndex;
    
		#endregion // Private Vars

		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="GroupDroppedEventArgs"/>.
		/// </summary>
		public GroupDroppedEventArgs(
			UltraExplorerBarGroup group,
			int originalIndex
			)
		{
			this.group = group;
			this.originalIndex = originalIndex;
		}

		#endregion // Constructors

		#region Group

		/// <summary>
		/// Returns the <see cref="UltraExplorerBarGroup"/> affected by the event.
		/// </summary>
		public UltraExplorerBarGroup Group
		{
			get { return this.group; }
		}

		#endregion // Group

		#region OriginalIndex

		/// <summary>
		/// Returns the window index of the UltraExplorerBarGroup before it was moved.
		/// </summary>
		public int OriginalIndex
		{
			get { return this.originalIndex; }
		}

		#endregion // OriginalIndex
	}

	#endregion //GroupDroppedEventArgs

	#region ItemEventArgs

	/// <summary>
	/// The event argument class for the Infragistics.Win.UltraExplorerBarBar Click event.
	/// </summary>
    /// <seealso cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar.ItemClick"/>
    public class ItemEventArgs : EventArgs
	{
		#region Private Vars

		private UltraExplorerBarItem item;

		#endregion //Private Vars

		#region Constructors

		/// <summary>
		/// ItemEventArgs constructor
		/// </summary>
		public ItemEventArgs( UltraExplorerBarItem item )
		{
			this.item = item;
		}

		#endregion // Constructors

		#region Item

		/// <summary>
		/// Returns the item for the event.
		/// </summary>
		public UltraExplorerBarItem Item
		{
			get { return this.item; }
		}

		#endregion // Item
	}

	#endregion //ItemEventArgs

	#region CancelableItemEventArgs

	/// <summary>
	/// The event argument class for the Infragistics.Win.UltraExplorerBarBar ItemExpanding and GroupExpanding events.
	/// </summary>
    /// <seealso cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar.ItemExpanding"/>
    /// <seealso cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar.GroupExpanding"/>
	public class CancelableItemEventArgs : CancelEventArgs
	{
		#region Private Vars

		private UltraExplorerBarItem item;

		#endregion //Private Vars

		#region Constructors

		/// <summary>
		/// CancelableItemEventArgs constructor
		/// </summary>
		public CancelableItemEventArgs( UltraExplorerBarItem item )
		{
			this.item = item;
		}

		/// <summary>
		/// CancelableItemEventArgs constructor
		/// </summary>
		public CancelableItemEventArgs( UltraExplorerBarItem item, bool cancel ) : base( cancel )
		{
			this.item = item;
		}

		#endregion // Constructors

		#region Item

		/// <summary>
		/// Returns the item for the event.
		/// </summary>
		public UltraExplorerBarItem Item
		{
			get { return this.item; }
		}

		#endregion // Item
	}

	#endregion //CancelableItemEventArgs

	#region CancelableItemExitingEditModeEventArgs

	/// <summary>
	/// The event argument class for the Infragistics.Win.UltraExplorerBarBar ItemExitingEditMode events.
	/// </summary>
    /// <seealso cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar.ItemExitingEditMode"/>
	public class CancelableItemExitingEditModeEventArgs : CancelEventArgs 
	{
		#region Private Vars
		
		private	UltraExplorerBarItem	item;
		/// <summary>
		/// The default is overwritten by the constructor; null passed in reaches handlers as null.
		/// </summary>
		private string					editedText = string.Empty;
		
		#endregion // Private Vars

		#region Constructors

		/// <summary>
		/// CancelableItemExitingEditModeEventArgs constructor
		/// </summary>
		public CancelableItemExitingEditModeEventArgs(
			UltraExplorerBarItem item,
			bool cancel,
			string editedText ) 
		{
			
			this.item = item;
			this.Cancel = cancel;
			this.editedText	= editedText;
		}

		#endregion // Constructors

		#region EditedText

		/// <summary>
		/// Gets or sets the text used in the edit box. If value is null the ExitEditMode method will use the
		/// edit component's UI to obtain the editted text.
		/// </summary>
		public string EditedText
		{
			get { return this.editedText; }
            // Null is allowed; the summary above says ExitEditMode then reads the text from the
            // editor instead.
            set { this.editedText = value; }
		}

		#endregion // EditedText

		#region Item
		
		/// <summary>
		/// Returns the UltraExplorerBarItem whose TextBox is being edited
		/// </summary>
		
		public UltraExplorerBarItem Item
		{
			get{ return this.item; }
		}
		
		#endregion // Item
	}

	#endregion //CancelableItemExitingEditModeEventArgs

	#region ItemDragOverEventArgs

	/// <summary>
	/// The event argument class for the Infragistics.Win.UltraExplorerBarBar ItemDragOver event.
	/// </summary>
    /// <seealso cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar.ItemDragOver"/>
    public class ItemDragOverEventArgs : EventArgs
	{
		#region Private Vars

		private UltraExplorerBarItem	item;
		private UltraExplorerBarGroup	targetGroup;
		private bool					allowDrop = true;
		/// <summary>
		/// Starts as Move, but the constructor always replaces it with the action passed in.
		/// </summary>
		private ItemDragAction			dragAction = ItemDragAction.Move;
		private Cursor					dragCursor = Cursors.Default;
		private Point					dragPoint = Point.Empty;
    
		#endregion // Private Vars

		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="ItemDragOverEventArgs"/>.
		/// </summary>
		public ItemDragOverEventArgs(
			UltraExplorerBarItem item,
			bool	allowDrop,
			ItemDragAction dragAction,
			Cursor	dragCursor,

			Point	dragPoint,
			
			UltraExplorerBarGroup targetGroup
			)
		{
			this.item = item;
			this.allowDrop = allowDrop;
			this.dragAction = dragAction;
			this.dragCursor = dragCursor;
			this.dragPoint = dragPoint;
			this.targetGroup = targetGroup;
		}

		#endregion // Constructors

		#region AllowDrop

		/// <summary>
		/// Gets/Sets whether or not the UltraExplorerBarItem may be dropped here. 
		/// The default is true. Setting this to False disallows the drop.
		/// </summary>
		public bool AllowDrop
		{
			get { return this.allowDrop; }
			set { this.allowDrop = value; }
		}

		#endregion // AllowDrop

		#region DragAction

		/// <summary>
		/// Gets/Sets how the item is to be dragged and dropped (item can be moved, copied, or not dragable)
		/// </summary>
		public ItemDragAction DragAction
		{
			get { return this.dragAction; }
			set { this.dragAction = value; }
		}

		#endregion // DragAction

		#region DragCursor

		/// <summary>
		/// Gets/Sets whether the cursor set for this item. The default is that set in the control.
		/// </summary>
		public Cursor DragCursor
		{
			get { return this.dragCursor; }
			set { this.dragCursor = value; }
		}

		#endregion // DragCursor

		#region Item

		/// <summary>
		/// Returns the ItemBar affected by the event.
		/// </summary>
		public UltraExplorerBarItem Item
		{
			get { return this.item; }
		}

		#endregion // Item

		#region TargetGroup

		/// <summary>
		/// Returns the UltraExplorerBarGroup that the dragging UltraExplorerBarItem is being dragged over.
		/// </summary>
		public UltraExplorerBarGroup TargetGroup
		{
			get { return this.targetGroup; }
		}

		#endregion // TargetGroup

		#region X

		/// <summary>
		/// Returns the X position of the drag.
		/// </summary>
		public int X
		{
			get { return this.dragPoint.X; }
		}

		#endregion // X

		#region Y

		/// <summary>
		/// Returns the Y position of the drag
		/// </summary>
		public int Y
		{
			get { return this.dragPoint.Y; }
		}

		#endregion // Y
	}

	#endregion //ItemDragOverEventArgs

	#region ItemDroppedEventArgs

	/// <summary>
	/// The event argument class for the Infragistics.Win.UltraExplorerBarBar ItemDrop event.
	/// </summary>
    /// <seealso cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar.ItemDropped"/>
	public class ItemDroppedEventArgs : EventArgs
	{
		#region Private Vars

		private UltraExplorerBarItem item;

		private UltraExplorerBarGroup originalGroup;
		/// <summary>
		/// Settable, so handlers may change the recorded action after the drop.
		/// </summary>
		private ItemDragAction			dragAction = ItemDragAction.Move;
    
		#endregion // Private Vars

		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="ItemDroppedEventArgs"/>.
		/// </summary>
		public ItemDroppedEventArgs(
			UltraExplorerBarItem item,
			ItemDragAction dragAction,

			UltraExplorerBarGroup originalGroup
				)
		{

			this.item = item;

			this.dragAction = dragAction;
			this.originalGroup = originalGroup;
		}

		#endregion // Constructors

		#region DragAction

		/// <summary>
		/// Returns how the item was to be dragged and dropped (item can be moved, copied, or not dragable)
		/// </summary>
		public ItemDragAction DragAction
		{
			get { return this.dragAction; }
			set { this.dragAction = value; }
		}

		#endregion // DragAction

		#region Item

		/// <summary>
		/// Returns the UltraExplorerBarItem affected by the event.
		/// </summary>
		public UltraExplorerBarItem Item
		{
			get { return this.item; }
		}

		#endregion // Item

		#region OriginalGroup

		/// <summary>
		/// Returns the UltraExplorerBarGroup that the dropped UltraExplorerBarItem was originally in.
		/// </summary>
		public UltraExplorerBarGroup OriginalGroup
		{
			get { return this.originalGroup; }
		}

		#endregion // OriginalGroup
	}

	#endregion //ItemDroppedEventArgs

	#region CancelableContextMenuInitializingEventArgs

	/// <summary>
	/// Event arguments for initializing the context menu of a group header, group item area, item or other area.
	/// </summary>
    /// <seealso cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar.BeforeInitializeContextMenu"/>
    public class CancelableContextMenuInitializingEventArgs : CancelEventArgs 
	{
		#region Private Vars

		private ContextMenu			contextMenu;
		private UltraExplorerBarGroup			group;
		private UltraExplorerBarItem			item;
		private UltraExplorerBar		explorerBar;
		/// <summary>
		/// Starts as Other; the constructor always sets it, and the setter lets handlers change
		/// which menu ResetMenu resets.
		/// </summary>
		private ClickArea		clickArea = ClickArea.Other;

		#endregion // Private Vars

		#region Constructors

		/// <summary>
		/// CancelableInitializeContextMenuEventArgs constructor
		/// </summary>
		public CancelableContextMenuInitializingEventArgs(
            UltraExplorerBar explorerBar, 
            ContextMenu contextMenu,
			ClickArea clickArea,
            bool cancel, 
			UltraExplorerBarGroup group,
			UltraExplorerBarItem item) : base( cancel ) 
		{
			this.explorerBar = explorerBar;
			this.contextMenu = contextMenu;
			this.clickArea = clickArea;
			this.group = group;
			this.item = item;
		}

		#endregion // Constructors

		#region ClickArea

		/// <summary>
		/// Returns the <see cref="ClickArea"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns 'Other' if the <see cref="M:ContextMenu"/> is null.</p>
		/// <seealso cref="Infragistics.Win.UltraWinExplorerBar.ClickArea"/>
		/// </remarks>
		public ClickArea ClickArea
		{
			get { return this.clickArea;  }
			set { this.clickArea = value; }
		}

		#endregion // ClickArea
    
		#region ContextMenu

		/// <summary>
		/// Returns or sets the context menu associated with the current areaContext.
		/// </summary>
		public ContextMenu ContextMenu
		{
			get { return this.contextMenu; }
			set { this.contextMenu = value; }
		}

		#endregion //ContextMenu

		#region Group

		/// <summary>
		/// Returns the UltraExplorerBarGroup that is currently being display. If there is no group associated with the click (ie clickArea = ClickArea.Other),
		/// then this will be null.
		/// </summary>
		public UltraExplorerBarGroup Group
		{
			get{ return this.group; }
		}

		#endregion //Group

		#region Item

		/// <summary>
		/// Gets the item from the Context property.
		/// If there is no current item returns a null reference (Nothing in Visual Basic)
		/// </summary>
		public UltraExplorerBarItem Item
		{
			get
			{ 
				return this.item;
			}
		}

		#endregion //Item

		#region GetMenuItemType

		/// <summary>
		/// Called to determine the ContextMenuItemType of the specified MenuItem.
		/// </summary>
		/// <param name="menuItem">MenuItem for which to get the context menu type.</param>
		/// <returns>The context menu type corresponding to the default menu type.</returns>
		public ContextMenuItemType GetMenuItemType( MenuItem menuItem )
		{
			// The menu item type comes only from the item's MergeOrder, so a menu item with a
			// changed MergeOrder maps to another type.
			return UltraExplorerBarUtility.MergeOrderToContextMenuItemType( menuItem.MergeOrder );
		}

		#endregion //GetMenuItemType	

		#region ResetMenu

		/// <summary>
		/// Resets the contextMenu property to it's default value and returns a reference to that menu.
		/// </summary>
		/// <returns>The reference to the explorerBar's default menu.</returns>
		public ContextMenu ResetMenu()
		{
			ContextMenu retVal = null;
			// Uses the current ClickArea, which a handler may have changed, to decide which
			// default menu to reset.
			ClickArea element = this.ClickArea;
			switch ( element )
			{
				case ClickArea.GroupHeader:
					if( this.explorerBar != null )
					{
						this.explorerBar.ResetGroupHeaderContextMenu();
						retVal = this.explorerBar.GroupHeaderContextMenu;
					}
					else
					{
						// Only asserts in debug builds; in release the method returns null without
						// an error.
						Debug.Fail("The explorerBar property on the args is null.");
					}
					break;

				case ClickArea.GroupItemArea:
					if( this.explorerBar != null )
					{
						this.explorerBar.ResetGroupItemAreaContextMenu();
						retVal = this.explorerBar.GroupItemAreaContextMenu;
					}
					else
					{
						Debug.Fail("The explorerBar property on the args is null.");
					}
					break;

				case ClickArea.Item:
					if( this.explorerBar != null )
					{
						this.explorerBar.ResetItemContextMenu();
						retVal = this.explorerBar.ItemContextMenu;
					}
					else
					{
						Debug.Fail("The explorerBar property on the args is null.");
					}
					break;
				case ClickArea.Other:
					if( this.explorerBar != null )
					{
						this.explorerBar.ResetOtherContextMenu();
						retVal = this.explorerBar.OtherContextMenu;
					}
					else
					{
						Debug.Fail("The explorerBar property on the args is null.");
					}
					break;
			}

			// Stays null when the bar is missing or the click area matches no case.
			return retVal;
		}
		#endregion //ResetMenu
	}

	#endregion CancelableContextMenuInitializingEventArgs 
	
    #region CancelableNavigationContextMenuInitializingEventArgs

    /// <summary>
    /// Event arguments for initializing the navigation context menu.
    /// </summary>
    /// <seealso cref="UltraExplorerBar.BeforeNavigationContextMenuInitialize"/>
    public class CancelableNavigationContextMenuInitializingEventArgs : CancelEventArgs
    {
        #region Private Vars

        private ContextMenu navigationContextMenu;
        private UltraExplorerBarGroup group;
        private UltraExplorerBar explorerBar;
        /// <summary>
        /// Defaults to GroupHeader; only SetClickArea inside the assembly can change it, so
        /// handlers can only read it.
        /// </summary>
        private NavigationPaneClickArea clickArea = NavigationPaneClickArea.GroupHeader;

        #endregion // Private Vars

        #region Constructors

        /// <summary>
        /// CancelableNavigationContextMenuInitializingEventArgs constructor
        /// </summary>
        public CancelableNavigationContextMenuInitializingEventArgs(
            UltraExplorerBar explorerBar,
            ContextMenu navigationContextMenu,
            bool cancel,
            UltraExplorerBarGroup group)
            : base(cancel)
        {
            this.explorerBar = explorerBar;
            this.navigationContextMenu = navigationContextMenu;
            this.group = group;
        }

        #endregion // Constructors

        #region NavigationContextMenu

        /// <summary>
        /// Returns or sets the context menu associated with the <see cref="UltraExplorerBar.NavigationPaneExpansionManager"/>.
        /// </summary>
        public ContextMenu NavigationContextMenu
        {
            get { return this.navigationContextMenu; }
            set { this.navigationContextMenu = value; }
        }

        #endregion // NavigationContextMenu

        #region Group

        /// <summary>
        /// Returns the UltraExplorerBarGroup that is currently being display. 
        /// If there is no group associated with the click (ie <see cref="ClickArea"/> = ClickArea.Other), then this will be null.
        /// </summary>
        public UltraExplorerBarGroup Group
        {
            get { return this.group; }
        }

        #endregion // Group

        #region ClickArea

        /// <summary>
        /// Gets the click area.
        /// </summary>
        public NavigationPaneClickArea ClickArea
        {
            get { return this.clickArea; }
        }
        
        internal void SetClickArea(NavigationPaneClickArea value)
        {
            this.clickArea = value;
        }

        #endregion // ClickArea

        #region GetMenuItemType

        /// <summary>
        /// Called to determine the ContextMenuItemType of the specified MenuItem.
        /// </summary>
        /// <param name="menuItem">MenuItem for which to get the context menu type.</param>
        /// <returns>The context menu type corresponding to the default menu type.</returns>
        public ContextMenuItemType GetMenuItemType(MenuItem menuItem)
        {
            return UltraExplorerBarUtility.MergeOrderToContextMenuItemType(menuItem.MergeOrder);
        }

        #endregion //GetMenuItemType	

        #region ResetMenu

        /// <summary>
        /// Resets the <see cref="ContextMenu"/> property to it's default value and returns a reference to that menu.
        /// </summary>
        /// <returns>The reference to the explorerBar's default menu.</returns>
        public ContextMenu ResetMenu()
        {
            if (this.explorerBar != null)
            {
                // The bar's default navigation menu is restored before it is read, so the
                // reference returned is the reset menu.
                this.explorerBar.ResetNavigationContextMenu();
                return this.explorerBar.NavigationContextMenu;
            }

            // With no bar there is nothing to reset, so the handler gets null.
            return null;
        }
        #endregion //ResetMenu
    }

    #endregion CancelableNavigationContextMenuInitializingEventArgs 
	
    #region CancelableNavigationOptionsDialogDisplayingEventArgs

    /// <summary>
    /// Event arguments for <see cref="UltraExplorerBar.BeforeNavigationPaneOptionsDialogDisplay"/>.
    /// </summary>
    /// <seealso cref="UltraExplorerBar.BeforeNavigationPaneOptionsDialogDisplay"/>
    public class CancelableNavigationOptionsDialogDisplayingEventArgs : CancelEventArgs
    {
        #region Private Vars

        private NavigationPaneOptionsDialog navigationPaneOptionsDialog;

        #endregion // Private Vars

        #region Constructors

        /// <summary>
        /// CancelableNavigationOptionsDialogDisplayingEventArgs constructor
        /// </summary>
        public CancelableNavigationOptionsDialogDisplayingEventArgs(NavigationPaneOptionsDialog navigationPaneOptionsDialog, bool cancel)
            : base(cancel)
        {
            this.navigationPaneOptionsDialog = navigationPaneOptionsDialog;
        }

        #endregion // Constructors

        #region Dialog

        /// <summary>
        /// Gets reference to the dialog that's going to be displayed.
        /// </summary>
        public NavigationPaneOptionsDialog Dialog
        {
            get { return this.navigationPaneOptionsDialog; }
            set { this.navigationPaneOptionsDialog = value; }
        }

        #endregion // Dialog
    }

    #endregion // CancelableNavigationOptionsDialogDisplayingEventArgs
    
    #region OpenInNewWindowEventArgs

    /// <summary>
    /// Event arguments for the <see cref="UltraExplorerBar.BeforeOpenInNewWindow"/> event.
    /// </summary>
    /// <seealso cref="UltraExplorerBar.BeforeOpenInNewWindow"/>
    public class OpenInNewWindowEventArgs : EventArgs
    {
        #region Private Vars

        private UltraExplorerBarGroup group;

        #endregion // Private Vars

        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="OpenInNewWindowEventArgs"/>.
        /// </summary>
        public OpenInNewWindowEventArgs(UltraExplorerBarGroup group)
		{
			this.group = group;
		}

		#endregion // Constructors

		#region Group

		/// <summary>
        /// Returns the <see cref="UltraExplorerBarGroup"/> that's being opened in a new tool window.
		/// </summary>
		public UltraExplorerBarGroup Group
		{
			get { return this.group; }
		}

		#endregion // Group
	}

	#endregion //OpenInNewWindowEventArgs

	#region NavigationPaneExpandedStateChangingEventArgsBase

	/// <summary>
    /// Provides data for the <see cref="UltraExplorerBar.NavigationPaneCollapsing"/> and <see cref="UltraExplorerBar.NavigationPaneExpanding"/> events.
	/// </summary>
	/// <seealso cref="UltraExplorerBar.NavigationPaneCollapsing"/>
	/// <seealso cref="UltraExplorerBar.NavigationPaneExpanding"/>
	public abstract class NavigationPaneExpandedStateChangingEventArgsBase : CancelEventArgs
	{
		#region Private Vars

        /// <summary>
        /// Handlers may change this; the remarks say a value below the minimum width keeps the pane
        /// minimized.
        /// </summary>
        private int preferredWidth;

		#endregion // Private Vars

		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="NavigationPaneExpandedStateChangingEventArgsBase"/>
		/// </summary>
		/// <param name="preferredWidth">The preferred width of the navigation pane.</param>
		public NavigationPaneExpandedStateChangingEventArgsBase(int preferredWidth)
		{
			this.preferredWidth = preferredWidth;
		}

        #endregion // Constructors

        #region PreferredWidth

        /// <summary>
        /// Gets/sets the preferred width of the navigation pane to switch to.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This setting is used when automatically switching back to the expanded mode when the mouse hovering over the client area of the
        /// navigation pane. Note that if this is less than the minimum acceptable width, the expanded mode will not be switched back to
        /// and the navigation pane will remain in minimized mode.
        /// </para>
        /// </remarks>
        /// <seealso cref="UltraExplorerBar.NavigationPaneExpansionSettingsResolved"/>
        public int PreferredWidth
        {
            get { return this.preferredWidth; }
            set { this.preferredWidth = value; }
        }

        #endregion // PreferredWidth
    }

	#endregion // NavigationPaneExpandedStateChangingEventArgsBase

	#region NavigationPaneCollapsingEventArgs

	/// <summary>
	/// Provides data for the <see cref="UltraExplorerBar.NavigationPaneCollapsing"/> event.
	/// </summary>
	/// <seealso cref="UltraExplorerBar.NavigationPaneCollapsing"/>
	public class NavigationPaneCollapsingEventArgs : NavigationPaneExpandedStateChangingEventArgsBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="NavigationPaneCollapsingEventArgs"/>
		/// </summary>
		/// <param name="preferredWidth">The preferred width of the navigation pane.</param>
        public NavigationPaneCollapsingEventArgs(int preferredWidth)
            : base(preferredWidth)
		{
		}

		#endregion // Constructors
	}

	#endregion // NavigationPaneCollapsingEventArgs

	#region NavigationPaneExpandingEventArgs

	/// <summary>
	/// Provides data for the <see cref="UltraExplorerBar.NavigationPaneExpanding"/> event.
	/// </summary>
	/// <seealso cref="UltraExplorerBar.NavigationPaneExpanding"/>
	public class NavigationPaneExpandingEventArgs : NavigationPaneExpandedStateChangingEventArgsBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="NavigationPaneExpandingEventArgs"/>
		/// </summary>
		/// <param name="preferredWidth">The preferred width of the navigation pane.</param>
        public NavigationPaneExpandingEventArgs(int preferredWidth)
            : base(preferredWidth)
		{
		}

		#endregion // Constructors
	}

	#endregion // NavigationPaneExpandingEventArgs
    
    #region NavigationPaneFlyoutDisplayingEventArgs

    /// <summary>
    /// Provides data for the <see cref="UltraExplorerBar.BeforeNavigationPaneFlyoutOpen"/> event.
	/// </summary>
    /// <seealso cref="UltraExplorerBar.BeforeNavigationPaneFlyoutOpen"/>
    public class NavigationPaneFlyoutDisplayingEventArgs : CancelEventArgs
    {
        #region Private Vars

        /// <summary>
        /// Empty size and location are used for whatever a constructor leaves unset; for example,
        /// the Size constructor leaves the location at 0,0.
        /// </summary>
        private Size preferredSize = Size.Empty;
        private Point preferredLocation = Point.Empty;

        #endregion // Private Vars

        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="NavigationPaneFlyoutDisplayingEventArgs"/>
        /// </summary>
        public NavigationPaneFlyoutDisplayingEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new <see cref="NavigationPaneFlyoutDisplayingEventArgs"/>
        /// </summary>
        /// <param name="bounds">The preferred bounds of the dropdown.</param>
        public NavigationPaneFlyoutDisplayingEventArgs(Rectangle bounds)
        {
            // The rectangle is split into location and size so each can be read or set on its own.
            this.preferredLocation = bounds.Location;
            this.preferredSize = bounds.Size;
        }

        /// <summary>
        /// Initializes a new <see cref="NavigationPaneFlyoutDisplayingEventArgs"/>
        /// </summary>
        /// <param name="size">The preferred size of the dropdown.</param>
        public NavigationPaneFlyoutDisplayingEventArgs(Size size)
        {
            this.preferredSize = size;
        }

        /// <summary>
        /// Initializes a new <see cref="NavigationPaneFlyoutDisplayingEventArgs"/>
        /// </summary>
        /// <param name="location">The preferred location of the dropdown.</param>
        public NavigationPaneFlyoutDisplayingEventArgs(Point location)
        {
            this.preferredLocation = location;
        }

        #endregion // Constructors

        #region Width

        /// <summary>
		/// Gets/sets value of the <see cref="Size.Width">Width</see> for the dropdown.
		/// </summary>
        /// <seealso cref="Size"/>
        /// <seealso cref="Size.Width"/>
        public int Width
        {
            get { return this.preferredSize.Width; }
            // Changes the field in place; this works because it assigns the field itself, not a
            // copy of the Size returned by a property.
            set { this.preferredSize.Width = value; }
        }

        #endregion // Width
        
        #region Height

        /// <summary>
		/// Gets/sets value of the <see cref="Size.Height">Height</see> for the dropdown.
		/// </summary>
		/// <seealso cref="Size"/>
		/// <seealso cref="Size.Height"/>
        public int Height
        {
            get { return this.preferredSize.Height; }
            set { this.preferredSize.Height = value; }
        }

        #endregion // Height

		#region PreferredSize

		/// <summary>
		/// Gets/sets value of the size for the dropdown as a <see cref="Size"/> object.
		/// </summary>
		/// <seealso cref="Size"/>
		/// <seealso cref="Width"/>
		/// <seealso cref="Height"/>
		public Size PreferredSize
		{
			get { return this.preferredSize; }
            set { this.preferredSize = value; }
		}

		#endregion // PreferredSize
    
        #region Left

        /// <summary>
		/// Returns or sets the coordinate of the left edge of the dropdown.
		/// </summary>
		/// <seealso cref="PreferredLocation"/>
		public int Left
        {
            get { return this.preferredLocation.X; }
            // Changes the location field in place, so Left and PreferredLocation stay in step.
            set { this.preferredLocation.X = value; }
        }

        #endregion // Left

        #region Top
        
        /// <summary>
		/// Returns or sets the coordinate of the top edge of the dropdown.
		/// </summary>
		/// <seealso cref="PreferredLocation"/>
		public int Top
        {
            get { return this.preferredLocation.Y; }
            set { this.preferredLocation.Y = value; }
        }

        #endregion // Top
        
        #region PreferredLocation
        
        /// <summary>
		/// Returns or sets the location of the dropdown as a <see cref="System.Drawing.Point"/>.
		/// </summary>
		/// <seealso cref="Left"/>
		/// <seealso cref="Top"/>
		public Point PreferredLocation
        {
            get { return this.preferredLocation; }
            set { this.preferredLocation = value; }
        }

		#endregion // PreferredLocation
	}

	#endregion // NavigationPaneFlyoutDisplayingEventArgs
    
    #region NavigationPaneFlyoutClosedEventArgs

    /// <summary>
    /// Provides data for the <see cref="UltraExplorerBar.AfterNavigationPaneFlyoutClosed"/> event.
	/// </summary>
    /// <seealso cref="UltraExplorerBar.AfterNavigationPaneFlyoutClosed"/>
    public class NavigationPaneFlyoutClosedEventArgs : EventArgs
    {
        #region Private Vars
        
        private UltraExplorerBarItem selectedItem;
        /// <summary>
        /// True only for an aborted close; SelectedItem is then likely null, as no choice was made.
        /// </summary>
        private bool canceled;
        
        #endregion // Private Vars
        
        #region Constructor
        
        /// <summary>
        /// Initializes a new <see cref="NavigationPaneFlyoutClosedEventArgs"/>
        /// </summary>
        /// <param name="canceled">Whether the navigation pane was closed without a selection.</param>
        /// <param name="selectedItem">The item that was selected.</param>
        public NavigationPaneFlyoutClosedEventArgs(bool canceled, UltraExplorerBarItem selectedItem)
        {
            this.canceled = canceled;
            this.selectedItem = selectedItem;
        }

        #endregion // Constructor
        
        #region SelectedItem
        
        /// <summary>
        /// Returns the item that was selected resulting in the navigation pane closing.
        /// </summary>
        public UltraExplorerBarItem SelectedItem
        {
            get { return this.selectedItem; }
        }

        #endregion // SelectedItem
        
        #region Canceled
        
        /// <summary>
        /// Returns true if the navigation pane was closed because the user
        /// pressed Esc to abort the selection process or the control lost focus.
        /// </summary>
        public bool Canceled
        {
            get { return this.canceled; }
        }

        #endregion // Canceled
    }

    #endregion // NavigationPaneFlyoutClosedEventArgs

}
