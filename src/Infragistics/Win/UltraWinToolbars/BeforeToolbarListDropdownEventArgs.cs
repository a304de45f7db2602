using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The event args for the BeforeToolbarListDropdown event.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="UltraToolbarsManager.BeforeToolbarListDropdown"/> event is generated when the built-in list of toolbars is about to be displayed from the context menu.</p>
	/// </remarks>
	public class BeforeToolbarListDropdownEventArgs : CancelEventArgs
	{
		/// <summary>
		/// Only the screen point and the tool are fixed at construction; every Show flag below can
		/// be changed by a handler before the list is built.
		/// </summary>
		private Point screenPoint;
		/// <summary>
		/// Set to true by the two-argument constructor, which the one-argument constructor also
		/// runs.
		/// </summary>
		private bool showLockToolbarsMenuItem;
		/// <summary>
		/// Set to true by the two-argument constructor, alongside the lock item.
		/// </summary>
		private bool showCustomizeMenuItem;
		private ToolBase tool;
		
		/// <summary>
		/// The ribbon-related flags below are set to true by the two-argument constructor, and a
		/// handler may clear them.
		/// </summary>
		private bool showQuickAccessToolbarAddRemoveMenuItem;
		private bool showQuickAccessToolbarPositionMenuItem;
		private bool showMinimizeRibbonMenuItem;
		/// <summary>
		/// Also set to true by the two-argument constructor, like the customize and lock items, as
		/// the remarks recommend.
		/// </summary>
		private bool showToolbarMenuItems;
		private bool showCustomizeRibbonMenuItem;
		private bool showCustomizeQuickAccessToolbarMenuItem;
 
		/// <summary>
		/// Initializes a new instance of the BeforeToolbarListDropdownEventArgs.
		/// </summary>
		/// <param name="screenPoint">The point on the screen where the user clicked to display the dropdown.</param> 
		public BeforeToolbarListDropdownEventArgs(Point screenPoint) : this(screenPoint, null)
		{
		}
        /// <summary>
        /// Initializes a new instance of the BeforeToolbarListDropdownEventArgs.
        /// </summary>
        /// <param name="screenPoint">The point on the screen where the user clicked to display the dropdown.</param> 
        /// <param name="tool">The tool that was right-clicked to display the list dropdown; can be null, for example if the user clicked on an empty area to display the dropdown.</param>
        public BeforeToolbarListDropdownEventArgs(Point screenPoint, ToolBase tool)
        {
			// The point is kept as given; nothing here converts it between client and screen
			// coordinates.
			this.screenPoint = screenPoint;
			// Every Show flag defaults to true; a handler may clear any of them.
			this.showCustomizeMenuItem = this.showLockToolbarsMenuItem = true;
			this.showToolbarMenuItems = this.showQuickAccessToolbarAddRemoveMenuItem = this.showQuickAccessToolbarPositionMenuItem = true;
			this.showMinimizeRibbonMenuItem = this.showCustomizeRibbonMenuItem = this.showCustomizeQuickAccessToolbarMenuItem = true;
			// May be null when the list was opened over an empty area; handlers must check before
			// use.
			this.tool = tool;
        }

		/// <summary>
		/// Gets the screen point where the dropdown is about to appear.
		/// </summary>
		/// <remarks>
		/// <p class="body">The Point object defines the display location of the upper left corner of the control's display area.</p>
		/// </remarks>
		/// <value>A point in screen coordinates representing the upper left corner of the List Toolbars dropdown.</value>
		public Point ScreenPoint
		{
			get { return this.screenPoint; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the context menu shown for Toolbars/Ribbon will include a 'Customize' option for display the customizations dialog.
		/// </summary>
		/// <remarks>
		/// <p class="body">By default this property is true.</p>
		/// </remarks>
		public bool ShowCustomizeMenuItem
		{
			get { return this.showCustomizeMenuItem; }
			set { this.showCustomizeMenuItem = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the context menu shown for Toolbars/Ribbon will include a 'Lock Toolbars|Ribbon' option for luacking the position of ultratoolbars and/or the AppearsOnRibbon property of tools.
		/// </summary>
		/// <remarks>
		/// <p class="body">By default this property is true.</p>
		/// </remarks>
		public bool ShowLockToolbarsMenuItem
		{
			get { return this.showLockToolbarsMenuItem; }
			set { this.showLockToolbarsMenuItem = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the toolbar menu items should be shown on the default toolbar list dropdown.
		/// </summary>
		/// <remarks>
		/// <p class="body">Although not applicable for ribbon toolbars, we recommend that you continue to leave this property set to true if you support both ribbon and non-ribbon toolbars. This will help to avoid confusing the user if they notice that some of the context menus that they are used to lose the toolbar menu items after switching to a ribbon.</p>
		/// </remarks>
		public bool ShowToolbarMenuItems
		{
			get { return this.showToolbarMenuItems; }
			set { this.showToolbarMenuItems = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the context menu shown for the ribbon toolbars will include 'Add Items to Quick Access Toolbar' and 'Remove Items from Quick Access Toolbar' options
		/// </summary>
		/// <remarks>
		/// <p class="body">These items are only applicable for ribbon toolbars and will be overriden if you set the <see cref="ShowToolbarMenuItems"/> property to true, so you should typically set both properties to true or false.</p>
		/// </remarks>
		public bool ShowQuickAccessToolbarAddRemoveMenuItem
		{
			get { return this.showQuickAccessToolbarAddRemoveMenuItem; }
			set { this.showQuickAccessToolbarAddRemoveMenuItem = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the context menu shown for the ribbon toolbars will include a menu item to toggle the quick access toolbar position between above and below the ribbon.
		/// </summary>
		/// <remarks>
		/// <p class="body">This menu item is only applicable when the 'Show Quick Access Toolbar Below the Ribbon' setting in the Ribbon customization dialog is checked so this option should typically be set to that as well.</p>
		/// </remarks>
		public bool ShowQuickAccessToolbarPositionMenuItem
		{
			get { return this.showQuickAccessToolbarPositionMenuItem; }
			set { this.showQuickAccessToolbarPositionMenuItem = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the context menu shown for the ribbon toolbars will include a menu item to toggle the ribbon minimized state between with Minimize Ribbon and Expand Ribbon options
		/// </summary>
		public bool ShowMinimizeRibbonMenuItem
		{
			get { return this.showMinimizeRibbonMenuItem; }
			set { this.showMinimizeRibbonMenuItem = value; }
		}

        /// <summary>
        /// Gets the tool that is associated with the item that was clicked, if any.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property will be null if no tool was clicked to produce the list dropdown, for example if the user right-clicked on an empty portion of the ribbon.</p>
        /// </remarks>
        /// <value>Returns the Tool that was right-clicked to produce the list dropdown; will be null if no specific tool was clicked to cause the dropdown to appear.</value>
        public ToolBase Tool
        {
            // Returned as stored, without resolving to the underlying tool, unlike the Tool
            // property of CancelableToolEventArgs.
            get { return this.tool; }
        }

		/// <summary>
		/// Gets or sets a value indicating whether the context menu shown for the ribbon toolbars will include a 'Customize Ribbon' option for displaying the customize ribbon dialog.
		/// </summary>
		public bool ShowCustomizeRibbonMenuItem
		{
			get { return this.showCustomizeRibbonMenuItem; }
			set { this.showCustomizeRibbonMenuItem = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the context menu shown for toolbars will include a 'Customize Quick Access Toolbar' option for displaying the customize ribbon dialog at the 'Quick Access Tools' tab.
		/// </summary>
		public bool ShowCustomizeQuickAccessToolbarMenuItem
		{
			get { return showCustomizeQuickAccessToolbarMenuItem; }
			set { showCustomizeQuickAccessToolbarMenuItem = value; }
		}
	}
}
