using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Infragistics.Shared;


namespace Infragistics.Win.UltraWinExplorerBar
{
	#region ContextMenuManager

	/// <summary>
	/// Class that manages verb menus for the UltraExplorerBar.
	/// </summary>
	internal class ContextMenuManager
    {
        #region Private Members

        /// <summary>
        /// Reference the control.
        /// </summary>
		private UltraExplorerBar explorerBar;

        /// <summary>
        /// Flag to determine whether or not the verbs have been created.
        /// </summary>
		private bool verbsCreated;

        // Verbs for Add Group, Add Item, Remove Group, Remove Item, Load Layout, and Save Layout. 
        private DesignerVerb verbAddGroup;
        private DesignerVerb verbAddItem;
        private DesignerVerb verbRemoveGroup;
		private DesignerVerb verbRemoveItem;
		private DesignerVerb verbDisplayDesignerDialog;
        private DesignerVerb verbLoadLayout;
        private DesignerVerb verbSaveLayout;
        #endregion //Private Members

		#region Constructor

		internal ContextMenuManager(UltraExplorerBar explorerBar)
		{
			// Reference the control.
			this.explorerBar = explorerBar;
		}

		#endregion //Constructor

		#region Methods
		#region Private Methods
        /// <summary>
		/// Delegate for the verb.
		/// </summary>
		private void AddGroup(object sender, System.EventArgs e)
		{
			// Instance handler for the verb; it adds the group without activating it.
			AddGroup(this.explorerBar);
		}

		internal static void AddGroup(UltraExplorerBar explorerBar)
		{
            AddGroup(explorerBar, false);
        }

        internal static void AddGroup(UltraExplorerBar explorerBar, bool activate)
        {
			if (explorerBar != null)
			{
				// Add a new group.
				UltraExplorerBarGroup g = explorerBar.Groups.Add();
				if (g != null && activate)
				{
					// Expandable styles expand the new group and return before selecting it. The
					// other styles select it.
					g.Active = true;

					// Group should be set expanded not selected on the styles that allow expanding.
					if (explorerBar.Style == UltraExplorerBarStyle.ExplorerBar || explorerBar.Style == UltraExplorerBarStyle.VisualStudio2005Toolbox)
					{
						g.Expanded = true;
						return;
					}

					// Otherwise, select the group.
					g.Selected = true;
				}
			}
		}

        /// <summary>
		/// Delegate for the verb.
		/// </summary>
		private void AddItem(object sender, System.EventArgs e)
		{
			AddItem(this.explorerBar);
		}

		internal static void AddItem(UltraExplorerBar explorerBar)
		{
			// Nothing is added before the control has a window handle.
			if (explorerBar == null || !explorerBar.IsHandleCreated)
				return;

			if (explorerBar.IsExplorerBarStyle || explorerBar.IsVisualStudio2005ToolboxStyle)
			{
				// In expandable styles the active group wins. Otherwise the new item goes to the
				// active item's group, and nothing is added when neither is set.
				if (explorerBar.ActiveGroup != null)
				{
					// Add a new item to the active group
					explorerBar.ActiveGroup.Items.Add();
				}
				else if (explorerBar.ActiveItem != null)
				{
					// Add a new item to the active item's group
					explorerBar.ActiveItem.Group.Items.Add();
				}
			}
			else
			{
				// Only Add a new item to the selected group for non-explorer bar styles
				if (explorerBar.SelectedGroup != null)
					explorerBar.SelectedGroup.Items.Add();
			}
		}
        
        /// <summary>
		/// Adds the verbs to the given collection.
		/// </summary>
        internal void AddVerbsToVerbsCollection(DesignerVerbCollection verbs)
		{
			// Delegates are not created until needed
			this.CreateVerbs();

			// The order of these calls is the order the verbs appear in the menu.
			verbs.Add(this.verbDisplayDesignerDialog);
			verbs.Add(this.verbAddGroup);
			verbs.Add(this.verbAddItem);
			verbs.Add(this.verbRemoveGroup);
			verbs.Add(this.verbRemoveItem);
            verbs.Add(this.verbLoadLayout);
            verbs.Add(this.verbSaveLayout);
		}

        /// <summary>
        /// Creates the verbs based on a string reference if they haven't been previously created.
        /// </summary>
        internal void CreateVerbs()
		{
			// The verbs are created once and then reused, so the Enabled flags set on them persist
			// between calls.
			if (!this.verbsCreated)
			{
				const string CustomVerb_DisplayDesignerDialog = "CustomVerb_DisplayDesignerDialog";
				const string CustomVerb_AddGroup = "CustomVerb_AddGroup";
				const string CustomVerb_AddItem = "CustomVerb_AddItem";
				const string CustomVerb_RemoveGroup = "CustomVerb_RemoveGroup";
				const string CustomVerb_RemoveItem = "CustomVerb_RemoveItem";
				const string CustomVerb_LoadLayout = "CustomVerb_LoadLayout";
				const string CustomVerb_SaveLayout = "CustomVerb_SaveLayout";

				// Initialize the verbs.
				this.verbDisplayDesignerDialog = new DesignerVerb(SR.GetString(CustomVerb_DisplayDesignerDialog), new EventHandler(this.DisplayDesignerDialog));
				this.verbAddGroup = new DesignerVerb(SR.GetString(CustomVerb_AddGroup), new EventHandler(this.AddGroup));
				this.verbAddItem = new DesignerVerb(SR.GetString(CustomVerb_AddItem), new EventHandler(this.AddItem));
				this.verbRemoveGroup = new DesignerVerb(SR.GetString(CustomVerb_RemoveGroup), new EventHandler(this.RemoveGroup));
				this.verbRemoveItem = new DesignerVerb(SR.GetString(CustomVerb_RemoveItem), new EventHandler(this.RemoveItem));
				this.verbLoadLayout = new DesignerVerb(SR.GetString(CustomVerb_LoadLayout), new EventHandler(this.LoadLayout));
				this.verbSaveLayout = new DesignerVerb(SR.GetString(CustomVerb_SaveLayout), new EventHandler(this.SaveLayout));

				// Make sure we record we've creates the verbs.
				this.verbsCreated = true;
			}
		}

		/// <summary>
		/// Delegate for the verb.
		/// </summary>
		private void DisplayDesignerDialog(object sender, System.EventArgs e)
		{
			this.explorerBar.DisplayDesignerDialog(DesignerDialogTab.Default);
		}

		/// <summary>
		/// Delegate for the verb.
		/// </summary>
		private void LoadLayout(object sender, System.EventArgs e)
		{
			this.explorerBar.LoadLayout();
		}

		/// <summary>
		/// Delegate for the verb.
		/// </summary>
		private void RemoveGroup(object sender, System.EventArgs e)
		{
			// Remove the selected group.
			UltraExplorerBarGroup group = null;

			// Based on the explorer bar style, determine the group that
			// we want to remove.
			if ( this.explorerBar.IsListbarStyle 
				|| this.explorerBar.IsToolboxStyle
				|| this.explorerBar.IsOutlookNavigationPaneStyle)
			{
				if (this.explorerBar.SelectedGroup != null)
					group = this.explorerBar.SelectedGroup;
			}

			if ( this.explorerBar.IsExplorerBarStyle
				||this.explorerBar.IsVisualStudio2005ToolboxStyle )
			{				
				if (this.explorerBar.ActiveGroup != null)
					group = this.explorerBar.ActiveGroup;
				else if (this.explorerBar.ActiveItem != null)
					group = this.explorerBar.ActiveItem.Group;
			}

			// Remove it.
			if (group != null)
				this.explorerBar.Groups.Remove(group);
		}

		/// <summary>
		/// Delegate for the verb.
		/// </summary>
		private void RemoveItem(object sender, System.EventArgs e)
		{
			// Remove the active item.
			UltraExplorerBarItem item = this.explorerBar.ActiveItem;
			// An item that no longer has a group cannot be removed through it.
			if (item != null && item.Group != null)
				item.Group.Items.Remove(item);
		}

		/// <summary>
		/// Delegate for the the verb.
		/// </summary>
		private void SaveLayout(object sender, System.EventArgs e)
		{
			this.explorerBar.SaveLayout();
		}


        #endregion //Private Methods

        #region Internal Methods
        /// <summary>
		/// Sets which verbs are enabled for this class based on different property states.
		/// </summary>
        internal void SetVerbsEnabledStatus()
		{
			// Delegates are not created until needed
			this.CreateVerbs();

			// Add group is always available.
			this.verbAddGroup.Enabled = true;

			// Add Item is available for explorer bar style if
			// either the group or item is available to be modified.
			if (this.explorerBar.IsExplorerBarStyle)
			{
				// For enabling purposes the active group is checked, and if that is not modifiable
				// the active item's group is tried. Only the explorer bar style checks here, while
				// AddItem also covers the VS2005 toolbox style.
				this.verbAddItem.Enabled = (this.explorerBar.ActiveGroup != null && this.explorerBar.ActiveGroup.CanBeModified) ||
					(this.explorerBar.ActiveItem != null && this.explorerBar.ActiveItem.Group.CanBeModified);
			}
			else
			{
				this.verbAddItem.Enabled = this.explorerBar.SelectedGroup != null && this.explorerBar.SelectedGroup.CanBeModified;
			}

			// Remove group is available if either the active group or active item's group is available.
			// on the explorer bar style, whereas the remove group is only available if the current
			// group is availble to be modified.
			if (this.explorerBar.IsExplorerBarStyle)
			{
				this.verbRemoveGroup.Enabled = (this.explorerBar.ActiveGroup != null && this.explorerBar.ActiveGroup.CanBeModified) ||
					(this.explorerBar.ActiveItem != null && this.explorerBar.ActiveItem.Group.CanBeModified);
			}
			else
			{
				this.verbRemoveGroup.Enabled = this.explorerBar.SelectedGroup != null && this.explorerBar.SelectedGroup.CanBeModified;
			}

			// Remove item is available if the active item's group is availble to be modified.
			this.verbRemoveItem.Enabled = this.explorerBar.ActiveItem != null && this.explorerBar.ActiveItem.Group.CanBeModified;
			this.verbDisplayDesignerDialog.Enabled = true;
		}

        #endregion //Internal Methods
        #endregion //Methods
    }
    #endregion //ContextMenuManager
}
