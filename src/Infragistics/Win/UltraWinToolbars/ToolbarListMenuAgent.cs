/*
 * Drives the drop-down listing the manager's toolbars. It builds a ToolbarListMenuControl sized to
 * fit its items, shows an add/remove check column without images, never hides items as not
 * recently used, and refuses to drop down when there are no visible items. Appearance and role
 * come from the manager's toolbar-list menu role. When the popup closes, it releases root popup
 * group tools held by add/remove items for ribbon groups before the base class finishes closing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UIAutomation;

namespace Infragistics.Win.UltraWinToolbars
{
    internal class ToolbarListMenuAgent : MenuItemMenuAgentBase
	{
		/// <summary>
		/// Initializes a new <see cref="ToolbarListMenuAgent"/>
		/// </summary>
		public ToolbarListMenuAgent(UltraToolbarsManager toolbarsManager)
			: base(toolbarsManager)
		{
		}

        #region Base class overrides

        #region CanResize
        protected internal override bool CanResize
        {
            get
            {
                // The list can't be resized by the user.
                return false;
            }
        }
        #endregion CanResize

        #region GetImageList
        protected internal override ImageList GetImageList(object context)
        {
            return this.ToolbarsManager.ImageListMenuResolved;
        }
        #endregion //GetImageList

        #region GetPopupControl
        protected internal override PopupControlBase GetPopupControl()
        {
            ToolbarListMenuControl control = new ToolbarListMenuControl(this);
			// The control is sized from the agent's current items before it is returned, so the
			// size matches the menu content when it opens.
			control.Size = this.CalculateRequiredDropDownSize();
            return control;
        }
        #endregion GetPopupControl

        #region HideNonRecentlyUsedItems
        protected internal override bool HideNonRecentlyUsedItems
        {
            get
            {
                return false;
            }
        }
        #endregion //HideNonRecentlyUsedItems

        #region IsMenuAnimationActive
        protected internal override bool IsMenuAnimationActive
        {
            get
            {
                // Office2000 style always animates; other styles animate unless MenuAnimationStyle
                // is None.
                if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                    return true;

                return this.ToolbarsManager.MenuAnimationStyle != MenuAnimationStyle.None;
            }
        }
        #endregion //IsMenuAnimationActive

        #region OkToDropDown
        protected internal override bool OkToDropDown
        {
            get
            {
                // With no visible items the menu doesn't open at all.
                return this.VisibleMenuItemCount > 0;
            }
        }
        #endregion //OkToDropDown

        #region OnPendingDropDownCancelled
        /// <summary>
        /// Nothing needs undoing when a pending drop-down is cancelled.
        /// </summary>
        protected internal override void OnPendingDropDownCancelled()
        {
        }
        #endregion //OnPendingDropDownCancelled

        #region OnPopupClosed

        /// <summary>
        /// Called when our popup is closed. Releases the root popup group tools of the menu items, then calls the base class.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected internal override void OnPopupClosed(object sender, System.EventArgs e)
        {
            // Only QuickAccessToolbarAddRemoveMenuItem entries whose tool is a
            // PopupRibbonGroupTool still attached to a manager are touched; other items are left
            // alone.
            foreach (MenuItemBase menuItemBase in this.MenuItems)
            {
                QuickAccessToolbarAddRemoveMenuItem menuItem = menuItemBase as QuickAccessToolbarAddRemoveMenuItem;

                if (menuItem != null && menuItem.Tool is PopupRibbonGroupTool && menuItem.Tool.ToolbarsManager != null)
                {
                    PopupRibbonGroupTool popupRibbonGroupTool = menuItem.Tool as PopupRibbonGroupTool;

                    //remove the group tool as the rootPopupGroupTool
                    if (popupRibbonGroupTool.Group.UnderlyingGroup != null)
                        popupRibbonGroupTool.Group.UnderlyingGroup.RemoveRootPopupGroupTool(true);

				}
			}

            // The release happens before the base class runs, while the menu items are still
            // available.
            base.OnPopupClosed(sender, e);
        }
        #endregion //OnPopupClosed

        #region ResolveMenuAppearance
        protected internal override void ResolveMenuAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context)
        {
            // Passing null as the tool resolves the popup appearance from the role alone.
            this.ToolbarsManager.ResolvePopupAppearance(null, this.UIRole, ref appearance, ref requestedProps);
        }
        #endregion //ResolveMenuAppearance

        #region ShouldShowAddRemoveCheckColumn
        protected internal override bool ShouldShowAddRemoveCheckColumn(object context)
        {
            // Always reserves the check column used to show which toolbars are visible.
            return true;
        }
        #endregion //ShouldShowAddRemoveCheckColumn

        #region ShouldShowImages
        protected internal override bool ShouldShowImages(object context)
        {
            return false;
        }
        #endregion //ShouldShowImages

        #region ShowSupplementalDropShadows
        protected override bool ShowSupplementalDropShadows
        {
            get { return false; }
        }
        #endregion //ShowSupmplementalDropShadows

        #region UIRole
        internal override UIRole UIRole
        {
            get
            {
                UltraToolbarsManager tbManager = this.ToolbarsManager;

                // Null when the agent has no manager.
                return tbManager != null
                    ? StyleUtils.GetRole(tbManager, StyleUtils.Role.ToolbarListMenu)
                    : null;
            }
        }
        #endregion //UIRole
        #endregion //Base class overrides
	}
}
