using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// Contains functionality that is common among specific customizer classes used at design-time.
	/// </summary>
	internal abstract class DesignTimeToolbarCustomizerBase : ToolbarCustomizerBase
	{
		#region Private Members

		/// <summary>
		/// Holds the tool whose edit menu is showing. Set through ToolBeingEdited, which also
		/// clears placeHolderTool, so at most one of the two is non-null.
		/// </summary>
		private ToolBase						toolBeingEdited;
        /// <summary>
        /// Holds the placeholder the new-tool menu was opened from. Set through PlaceHolderTool,
        /// which also clears toolBeingEdited.
        /// </summary>
        private NewToolPlaceHolderTool          placeHolderTool;
		/// <summary>
		/// True only while a new-tool menu click is being processed. ShouldDisplayInsertionPoint
		/// reads it to show the indicator during that click.
		/// </summary>
		private bool							isProcessingNewToolMenuClick;
		private ToolbarListMenuAgent			toolbarListAgent;
		private object							lastSelectedObject;
		/// <summary>
		/// Created lazily by InternalManager and disposed in Dispose. It hosts the customizer's own
		/// popup menus, not the designed manager's tools.
		/// </summary>
		private UltraToolbarsManager			internalToolbarsManager;

		#endregion Private Members

		#region Overrides

		#region DisplayNewToolContextMenu

		/// <summary>
		/// Shows the menu for adding a tool at a placeholder. It does nothing while the internal
		/// manager is unavailable, for example after disposal.
		/// </summary>
		public override void DisplayNewToolContextMenu(NewToolPlaceHolderTool placeHolder, Point screenPt)
		{
			#region Pre-Checks

			if (this.InternalManager == null)
				return;

			#endregion Pre-Checks

			// Existing menus are closed first, so only one customizer popup is open at a time.
			this.CloseToolContextMenus();

			// We need to make sure the tool being edited is still clear.
			//
			this.ManagerBeingDesigned.ToolBeingCustomized = null;

			// Setting the placeholder clears ToolBeingEdited. ToolBeingCustomized then resolves to
			// the placeholder, and OnNewToolAdded inserts relative to it.
			this.PlaceHolderTool = placeHolder;
			
			// initialize the new tool context menu using the tools off the toolbars manager being designed
			DesignerUtilities.InitializeNewToolPopupMenu(this.InternalManager, this.ManagerBeingDesigned, true);
			
			// The key must match the popup that DesignerUtilities.InitializeNewToolPopupMenu built
			// and that OnToolContextMenuDropDown checks for.
			this.InternalManager.ShowPopup("new_tool_menu", screenPt,
				null, Rectangle.Empty, DropDownPosition.RightOfExclusionRect, null);
		}

		#endregion DisplayNewToolContextMenu

		#region DisplayToolContextMenu

		public override void DisplayToolContextMenu(ToolBase tool, Point pt, Rectangle exclusionRect, DropDownPosition dropdownPosition)
		{
			// Make the call on the base interface (to close exisiting menus and check for the 
			// UseRightMouseButton condition). This will make a callback to CloseToolContextMenus
			// so nothing needs to be done here.
			//
			((IToolbarCustomizer)this).CloseToolContextMenus();

			if (tool == null)
				return;

			#region Pre-Checks

			// if the internal toolbars manager is null, return
			if (this.InternalManager == null)
				return;

			// Tools that cannot be modified get no edit menu, and ToolBeingEdited is left
			// unchanged.
			if (tool.CanBeModified == false)
				return;

			#endregion Pre-Checks

			// This clears the placeholder, so later clicks treat the menu as an edit of this tool
			// rather than an insertion.
			this.ToolBeingEdited = tool;

			// initialize the new tool context menu using the tools off the toolbars manager 
			// being designed
			DesignerUtilities.InitializeEditToolPopupMenu(
				this.InternalManager, this.ToolBeingEdited, 
				true, this.IsDesignMode);

			// show the existing tools context menu
			this.InternalManager.ShowPopup("context_menu",
				pt, null, exclusionRect, dropdownPosition, null);
		}

		#endregion DisplayToolContextMenu

		#region DisplayToolbarList

		/// <summary>
		/// Displays a UI which allows you to select a toolbar upon which to operate or otherwise make visible.
		/// </summary>
		/// <param name="screenPt">The screen point at which the UI is to be displayed.</param>
		public override void DisplayToolbarList(Point screenPt)
		{
			// Make the call on the base interface (to close exisiting menus and check for the 
			// UseRightMouseButton condition). This will make a callback to CloseToolContextMenus
			// so nothing needs to be done here.
			//
			((IToolbarCustomizer)this).CloseToolContextMenus();

			// When the list is not shown, ToolbarListAgent would be null, so the method returns
			// before touching it.
			if (!this.ShouldDisplayToolbarList)
				return;

			// (re)populate the menu items list
			this.ToolbarListAgent.MenuItems.Clear();

            // The main menu bar is left out of the list, so it cannot be picked from here.
            foreach (UltraToolbar toolbar in this.ManagerBeingDesigned.Toolbars)
                if (false == toolbar.IsMainMenuBar)
                    this.ToolbarListAgent.MenuItems.Add(new ToolbarListMenuItem(toolbar));

			this.ToolbarListAgent.DropDown(this.DockWithinContainer,
				screenPt, Rectangle.Empty, DropDownPosition.RightOfExclusionRect,
				false, true, false, true);
		}

		#endregion DisplayToolbarList

		#region ExpandToolbarsToDisplayAllTools

		/// <summary>
		/// At design time every tool is shown, so each one can be selected.
		/// </summary>
		public override bool ExpandToolbarsToDisplayAllTools { get { return true; } }

		#endregion ExpandToolbarsToDisplayAllTools

		#region OnEnterCustomizeMode

		public override void OnEnterCustomizeMode(UltraToolbarsManager managerBeingDesigned)
		{
			// The base call runs first. Entering customize mode can set the selection, and
			// clearing it afterwards keeps the selection empty.
			base.OnEnterCustomizeMode(managerBeingDesigned);

			// The OnEnter call can result in the selected object being set so we need 
			// to clear it after fully initializing the manager and dockarea. This applies
			// to anything other than the main dockarea, not just tools.
			//
			this.LastSelectedObject = null;
		}

		#endregion OnEnterCustomizeMode

		#region OnExitCustomizeMode

		public override void OnExitCustomizeMode()
		{
			base.OnExitCustomizeMode();

			// The selection is dropped on exit. The setter invalidates the old object so its
			// highlight is erased.
			this.LastSelectedObject = null;
		}

		#endregion OnExitCustomizeMode

		#region OnExistingToolsInserted

		/// <summary>
		/// Refreshes whatever drop-down shows the destination collection, so newly inserted tools
		/// appear without reopening it. A null destination does nothing.
		/// </summary>
		public override void OnExistingToolsInserted(ToolsCollectionBase destination)
		{
			if (destination != null)
			{
				// The destination may be a sub-menu of a ToolbarBase, 
				// so check for that
				if (destination.OwnerIsPopupMenu)
				{
					// OwnerIsPopupMenu guarantees the owner is a PopupMenuTool, so the direct cast
					// cannot fail here.
					PopupMenuTool owner = (PopupMenuTool)destination.Owner;
					owner.RefreshDropDownContents();
				}
                else if (destination.Owner is UltraTaskPaneToolbar)
                {
                    UltraTaskPaneToolbar toolbar = (UltraTaskPaneToolbar)destination.Owner;
                    toolbar.NavigationMenuTool.RefreshDropDownContents();
                }
                else if (destination.Owner is ApplicationMenuAreaBase)
                {
                    ApplicationMenuAreaBase toolbar = (ApplicationMenuAreaBase)destination.Owner;
                    toolbar.FileMenu.RefreshDropDownContents();
				}
				else if (destination.Owner is UltraToolbarBase)
				{
					UltraToolbarBase owner = destination.Owner as UltraToolbarBase;

                    // The quick customize menu is refreshed only when it is actually open, because
                    // its item list does not update itself.
                    if (owner.IsAnyToolOpen && owner.ToolbarsManager != null && 
						owner.QuickCustomizeTool != null && owner.QuickCustomizeTool.IsOpen)
                    {
						#region Quick Access Toolbar

						if (owner is QuickAccessToolbar)
						{
							// The Quick Access Toolbar's dock area re-verifies its elements so the
							// added tool is laid out before the menu refreshes.
							UltraToolbarsDockArea quickAccessToolbarDockArea = ((QuickAccessToolbar)owner).Ribbon.RibbonContainer;

							if (null != quickAccessToolbarDockArea)
								((IUltraControlElement)quickAccessToolbarDockArea).MainUIElement.VerifyChildElements(); 
						}

						#endregion // Quick Access Toolbar

						// Force the quick customize agents drop down contents to be refreshed since it is open.
						// We do this because the items collection for the quick customize agent is a static
						// list, so the context menu won't know to zap is list if an item is added from the
						// context menu
						owner.QuickCustomizeTool.RefreshDropDownContents();
					
						// If the selected tool is part of the bumped items toolbar then
						// get the equivelant tool from the quick customize agents internal
						// bumped tools toolbar and sets its ToolBeingEdited and
						// ToolBeingCustomized properties 
                        if (this.SelectedObject is ToolBase)
                        {
                            // The selected tool may live on the bumped tools toolbar. The agent's
                            // copy of that toolbar is rebuilt on refresh, so the selection has to
                            // be moved to the new clone.
                            ToolBase selectedTool = this.SelectedObject as ToolBase;
                            if (selectedTool.OwnerIsToolbarInternal && 
                                selectedTool.OwningToolbarInternal.IsBumpedToolsToolbar &&
                                selectedTool.OwningToolbarInternal.MainRootToolbar == owner)
                            {
                                QuickCustomizeAgentBase customizeAgent = 
                                    owner.QuickCustomizeTool.MenuAgent as QuickCustomizeAgentBase;

                                if (customizeAgent != null && customizeAgent.BumpedToolsToolbar != null)
                                {
                                    foreach (ToolBase tool in customizeAgent.BumpedToolsToolbar.Tools)
                                    {
                                        // Clones are matched by the tool they were cloned from,
                                        // since the clone instances change on each refresh.
                                        if (tool.ClonedFromTool == selectedTool.ClonedFromTool)
                                        {
                                            this.ToolBeingEdited = tool;
                                            tool.ToolbarsManager.ToolBeingCustomized = tool;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
				} 		
			}
		}

		#endregion OnExistingToolsInserted

		#region OnNewToolAdded

		/// <summary>
		/// Inserts a newly created tool just before the tool being customized, in the same
		/// collection. It does nothing when no tool or placeholder is recorded.
		/// </summary>
		public override void OnNewToolAdded(ToolBase tool)
		{
			ToolBase destinationTool = this.ToolBeingCustomized;

			if (destinationTool != null && 
				destinationTool.OwnerIsToolbarInternal && 
				destinationTool.OwningToolbarInternal.IsBumpedToolsToolbar)
			{
				// A bumped-toolbar clone is swapped for its source tool, so the insert lands in
				// the real collection and not the temporary one.
				destinationTool = destinationTool.ClonedFromTool;
			}

			// When using the context menu the tool being edited is cleared
			// before the menu is displayed (since we don't want the old 
			// property box to get updated during the drag).
			// If this is from the new tool, then the tool being customized
			// would have been set.
			//
			if (destinationTool == null)
				return;

			// IndexOf returns -1 when the tool is not in its collection. In that case the index is
			// replaced with Count, which appends the new tool.
			int index = destinationTool.ParentCollection.IndexOf(destinationTool);

			// InternalInsertAt throws for -1. Set the index to the Count of the 
			// collection in that case.
			//
			if (index < 0)
				index = destinationTool.ParentCollection.Count;

			destinationTool.ParentCollection.InternalInsertAt(tool, index, false);

			// The new tool now sits at the old position. It takes over the group-start flag so the
			// separator stays in front of the group. Example: with the destination at index 2
			// flagged, after the insert index 2 holds the new tool and gets the flag, and the
			// destination at index 3 loses it.
			if (destinationTool.InstanceProps.IsFirstInGroup == true)
			{
				destinationTool.InstanceProps.IsFirstInGroup = false;
				destinationTool.ParentCollection[index].InstanceProps.IsFirstInGroup = true;
			}
			// Refreshes any open drop-down so it shows the inserted tool.
			this.OnExistingToolsInserted(destinationTool.ParentCollection);
		}

		#endregion OnNewToolAdded

		#region OnToolbarsManagerInitialized

		public override void OnToolbarsManagerInitialized(UltraToolbarsManager manager)
		{
			// The selection is cleared before base initialization, so a stale object from the
			// previous manager is not invalidated against the new one.
			this.LastSelectedObject = null;

			base.OnToolbarsManagerInitialized(manager);
		}

		#endregion OnToolbarsManagerInitialized

		#region SelectedObject

		public override object SelectedObject
		{
			get { return this.LastSelectedObject; }
		}

		#endregion SelectedObject

        #region ShouldDisplayInsertionPoint

        // Show the indicator when we hover over a bumped tool so you can tell
        // if we'll drop prior or after the real bumped tool instance.
        //
        public override bool ShouldDisplayInsertionPoint(ToolBase tool, UIElement toolElement)
        {
            // Shown only during a new-tool menu click, and only for the tool being customized.
            if (this.isProcessingNewToolMenuClick)
            {
                if (tool != null && tool == this.ToolBeingCustomized)
                {
                    int startIndex = tool.ParentCollection.GetOccurrenceNumber(tool);
                    // Both calls read the same tool, so the result is always true when this point
                    // is reached.
                    int endIndex = this.ToolBeingCustomized.ParentCollection.GetOccurrenceNumber( this.ToolBeingCustomized);
                    return startIndex == endIndex;
                }
            }

            return false; 
        }

        #endregion // ShouldDisplayInsertionPoint

		#region Dispose

		public override void Dispose()
		{
			if (this.internalToolbarsManager != null)
			{
				// Disposing the internal manager also releases the menu event handlers attached
				// when it was created.
				this.internalToolbarsManager.Dispose();
				this.internalToolbarsManager = null;
			}

			base.Dispose();
		}

		#endregion Dispose
        #endregion Overrides

        #region Properties

        /// <summary>
        /// Returns the control which the toolbars will be docked within if the popups are visible at that same time
        /// </summary>
        protected abstract Control			DockWithinContainer					{ get; }

		/// <summary>
		/// Returns a boolean indicating if this customizer is being used at design-time.
		/// </summary>
		protected abstract bool				IsDesignMode						{ get; }

		/// <summary>
		/// Returns the internal toolbars manager.
		/// </summary>
		protected override UltraToolbarsManager InternalManager
		{
			get
			{
				// Nothing is created after disposal, so callers get null then. The null checks in
				// the Display methods depend on this.
				if (this.internalToolbarsManager == null && !this.IsDisposed)
				{
					this.internalToolbarsManager = new UltraToolbarsManager();

					// set internal settings
					this.internalToolbarsManager.IsCustomizerToolbarManager = true;
                    // The customizer menus dock in the same container as the designer's popups.
                    this.internalToolbarsManager.DockWithinContainer = this.DockWithinContainer;
                    this.internalToolbarsManager.AfterToolCloseup += new ToolDropdownEventHandler(this.OnToolContextMenuCloseup);
					this.internalToolbarsManager.ToolClick += new ToolClickEventHandler(this.OnToolContextMenuClick);
					this.internalToolbarsManager.AfterToolDropdown += new ToolDropdownEventHandler(this.OnToolContextMenuDropDown);
				}

				// make sure appearance reflects the ToolbarsManager being designed
				if (this.ManagerBeingDesigned != null && this.internalToolbarsManager != null)
				{
					// The styling is copied on every access, so menu appearance keeps up with
					// style changes on the designed manager.
					this.internalToolbarsManager.Style = this.ManagerBeingDesigned.StyleResolved;
					this.internalToolbarsManager.UseAppStyling = this.ManagerBeingDesigned.ComponentRole.Enabled;
					this.internalToolbarsManager.StyleSetName = this.ManagerBeingDesigned.ComponentRole.StyleSetNameResolved;
				}

				return this.internalToolbarsManager;
			}
		}

        /// <summary>
        /// Gets/sets the placeholder tool for the tool currently being customized
        /// </summary>
        protected NewToolPlaceHolderTool PlaceHolderTool
        {
            get { return this.placeHolderTool; }
            set
            {
                this.placeHolderTool = value;
                // The placeholder and the edited tool are mutually exclusive. ToolBeingCustomized
                // prefers toolBeingEdited, so it has to be cleared here.
                this.toolBeingEdited = null;
            }
        }
		
		/// <summary>
		/// Gets/sets the tool that is currently being edited
		/// </summary>
		/// <remarks>Used by the property grid to test for ownership of the tool. Also used for internal testing.</remarks>
		protected ToolBase ToolBeingEdited
		{
			get { return this.toolBeingEdited; }
			set 
			{ 
				this.toolBeingEdited = value;

				this.placeHolderTool = null;
			}
		}

		/// <summary>
		/// Gets/sets the last selected object. When this property is set, it calls the Invalidate method on the 
		/// last selected object so that it's visual state occurs.
		/// </summary>
		/// <remarks>The implication is that we are tracking the object being selected in the customizer via mouse click. 
		/// This object has a visual state for it which requires invalidation to show/hide this state.</remarks>
		protected internal object LastSelectedObject
		{
			get { return this.lastSelectedObject; }
			set
			{ 
				// Setting the same object again is ignored. This avoids needless invalidation and
				// a TypeDescriptor refresh.
				if (value == this.lastSelectedObject)
					return;

				// invalidate the old object
				UltraToolbarBase lastSelectedToolbar = this.lastSelectedObject as UltraToolbarBase;

				// Disposed toolbars are skipped, so painting is not requested on torn-down
				// elements.
				if (lastSelectedToolbar != null && !lastSelectedToolbar.Disposed && lastSelectedToolbar.UIElement != null)
					// If it isn't visible, we really don't need to invalidate and forcing 
					// it causes the rest of the ribbon to reverify its structure.
					//
					lastSelectedToolbar.UIElement.Invalidate(false);
				
				if (this.lastSelectedObject is RibbonTab)
					((RibbonTab)this.lastSelectedObject).InvalidateTabItem();

				if (this.lastSelectedObject is RibbonGroup)
					((RibbonGroup)this.lastSelectedObject).InvalidateElements();

				if (this.lastSelectedObject is ApplicationMenu)
					((ApplicationMenu)this.lastSelectedObject).Ribbon.InvalidateApplicationMenuButton();

				if (this.lastSelectedObject is ContextualTabGroup)
					((ContextualTabGroup)this.lastSelectedObject).InvalidateCaption();

				// Since we're nullifying the LastSelectedObject for certain cases this
				// is done before the new value is stored.
				//
				if (null != value && !(value is ToolBase))
					this.ManagerBeingDesigned.ToolBeingCustomized = null;

				// The new value is stored before it is checked for inherited or locked objects.
				// Those are then reset to null after being invalidated.
				this.lastSelectedObject = value;

				// invalidate the new object
				UltraToolbarBase toolbar = this.lastSelectedObject as UltraToolbarBase;

				if (toolbar != null)
					if (toolbar.UIElement != null)
						// If it isn't visible, we really don't need to invalidate and forcing 
						// it causes the rest of the ribbon to reverify its structure.
						//
						toolbar.UIElement.Invalidate(false);

				if (this.lastSelectedObject is RibbonTab)
					((RibbonTab)this.lastSelectedObject).InvalidateTabItem();

				if (this.lastSelectedObject is RibbonGroup)
					((RibbonGroup)this.lastSelectedObject).InvalidateElements();

				if (this.lastSelectedObject is ApplicationMenu)
					((ApplicationMenu)this.lastSelectedObject).Ribbon.InvalidateApplicationMenuButton();

				if (this.lastSelectedObject is ContextualTabGroup)
					((ContextualTabGroup)this.lastSelectedObject).InvalidateCaption();

				// if this is an inheirtied toolbar(s), tool(s), or group(s), clear the last selected object
				if ((value is UltraToolbarBase && ((UltraToolbarBase)value).Inherited == true) ||
					(value is ToolBase && ((ToolBase)value).Inherited == true))
				{
					// Inherited toolbars and tools cannot be edited here, so they stay unselected.
					this.lastSelectedObject = null;
				}
				// Prevent us from selecting tabs and groups that cannot be modified
				//
				else if (value is RibbonGroup && false == ((RibbonGroup)value).CanBeModified)
					this.lastSelectedObject = null;
				else if (value is RibbonTab && false == ((RibbonTab)value).CanBeModified)
					this.lastSelectedObject = null;

				if (value is ToolBase)
				{
					// Focusing on the minitoolbar designer would otherwise cause
					// the minitoolbar to deactivate.
					//
                    MiniToolbarDesigner designer = this.ManagerBeingDesigned.MiniToolbarDesigner;
        
                    if (designer != null)
                        designer.ActiveControl = designer.MiniToolbarWindow;
				}

				// Makes the property grid re-query the designed manager, since its shown state
				// depends on the selection.
				System.ComponentModel.TypeDescriptor.Refresh(this.ManagerBeingDesigned);
			}
		}

		/// <summary>
		/// Returns a reference to the toolbar list agent.
		/// </summary>
		private ToolbarListMenuAgent ToolbarListAgent
		{
			get
			{
				// No agent is built when the list should not show, or after disposal. In those
				// cases this returns null.
				if (this.toolbarListAgent == null && !this.IsDisposed && this.ShouldDisplayToolbarList)
					this.toolbarListAgent = new ToolbarListMenuAgent(this.InternalManager);

				return this.toolbarListAgent;
			}
		}

		/// <summary>
		/// Returns the tool that is being added / edited.
		/// </summary>
		protected ToolBase ToolBeingCustomized
		{ 
			// The edited tool takes priority over the placeholder. The result is null when neither
			// is set.
			get { return this.toolBeingEdited != null ? this.toolBeingEdited : this.placeHolderTool; } 
		}

		#endregion Properties

		#region Event Handlers

        /// <summary>
        /// Invoked when the internal toolbars manager's AfterToolDropdown event has fired.
        /// </summary>
        /// <param name="sender">The internal toolbars manager in this case.</param>
        /// <param name="e">The parameters associated with the event.</param>
        protected virtual void OnToolContextMenuDropDown(object sender, ToolDropdownEventArgs e)
        {
            // initialize the new button popup menu if that drop-down is being opened.
            if (e.Tool.Key == "new_tool_menu")
                DesignerUtilities.InitializeNewToolPopupMenu(this.InternalManager, this.ManagerBeingDesigned, false);
        }

        /// <summary>
        /// Invoked when the internal toolbars manager's AfterToolCloseup event has fired.
        /// </summary>
        /// <param name="sender">The internal toolbars manager in this case.</param>
        /// <param name="e">The parameters associated with the event.</param>
        protected virtual void OnToolContextMenuCloseup(object sender, ToolDropdownEventArgs e)
        {
            // Passes the tool being edited so the close-up handling can act on it.
            DesignerUtilities.ProcessEditToolPopupMenuCloseUp(this.ToolBeingEdited, this.IsDesignMode, e);
        }

        /// <summary>
        /// Invoked when the internal toolbars manager's ToolClick event has fired.
        /// </summary>
        /// <param name="sender">The internal toolbars manager in this case.</param>
        /// <param name="e">The parameters associated with the event.</param>
        protected virtual void OnToolContextMenuClick(object sender, ToolClickEventArgs e)
        {
            // process control list tool clicks
            if (DesignerUtilities.ProcessControlListPopupMenuClick(this.toolBeingEdited, this.IsDesignMode, e))
                return;

            // process ribbon size tool clicks
            if (DesignerUtilities.ProcessRibbonSizeMenuClick(this.toolBeingEdited, this.IsDesignMode, e))
                return;

            // This will handle the styles popup as well (which is a non-role related popup).
            //
            if (DesignerUtilities.ProcessToolImagesMenuClick(this.toolBeingEdited, this.IsDesignMode, e))
                return;

			// Each processor returns true once it handles the click. Anything left over is a
			// new-tool menu click.
			if (DesignerUtilities.ProcessEditToolPopupMenuClick(this.toolBeingEdited, this.IsDesignMode, e))
            return;

			// store the new toolbar that is being added so that when any editUIElements attributed to this toolbar
			// get verified, we can have these elements process the event to show any such insert location point.
			// The tool may actually be a bumped tools toolbar clone so we need to get the right thing.
			//
			ToolBase tool = this.ToolBeingCustomized;

			// The previous value is saved and restored instead of simply reset, so nested clicks
			// keep the outer state.
			bool previousProcessingValue = this.isProcessingNewToolMenuClick;

			this.isProcessingNewToolMenuClick = true;

			// The finally block restores the flag and repaints even if processing throws, so no
			// insertion indicator is left on screen.
			try
			{
				// We're going to move/add an element so let's invalidate the parent
				// rect so the indicator that was displayed is invalidated.
				//
				UIElement toolElement = tool.UIElement;
				// The parent is invalidated because the indicator is drawn between sibling tools.
				UIElement parentElement = toolElement != null ? toolElement.Parent : null;

				if (parentElement != null)
					parentElement.Invalidate(false);

                DesignerUtilities.ProcessNewToolPopupMenuClick(this.ManagerBeingDesigned, this, tool, e);
            }
			finally
			{
				this.isProcessingNewToolMenuClick = previousProcessingValue;

				// Now just invalidate the element again.
				// 
				UIElement toolElement = tool.UIElement;
				// The tool's element is read again, since processing may have moved or rebuilt it.
				UIElement parentElement = toolElement != null ? toolElement.Parent : null;

				if (parentElement != null)
					parentElement.Invalidate(false);
			}
		}

		#endregion Event Handlers

		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="DesignTimeToolbarCustomizerBase"/> instance.
		/// </summary>
		protected DesignTimeToolbarCustomizerBase() : base()
		{
		}
		#endregion Constructor
	}
}
