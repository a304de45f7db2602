/*
 * Drives the drop-down menu that lists a popup gallery's group filters. GetPopupControl builds a
 * GalleryToolFilterListMenuControl sized by CalculateRequiredDropDownSize. Appearance comes from
 * the toolbars manager's popup appearance under the filter-list menu role, and closing the popup
 * clears the gallery's FilterListDropedDown flag. The menu never resizes, shows no images but
 * always shows the check column, and will not drop down when no menu item is visible.
 */
using System;

namespace Infragistics.Win.UltraWinToolbars
{
    internal sealed class GalleryToolFilterListMenuAgent : MenuItemMenuAgentBase
    {
        // Construction
        #region Constructor

        public GalleryToolFilterListMenuAgent(PopupGalleryTool galleryTool, UltraToolbarsManager toolbarsManager) : base(toolbarsManager)
        {
            // PopupTool and GalleryTool both return this reference, and the filter menu items
            // reach the gallery through it.
            this.galleryTool = galleryTool;
        }

        #endregion // Constructor

        // Operations
        #region CanResize

        protected internal override bool CanResize
        {
            get { return false; }
        }

        protected internal override System.Windows.Forms.ImageList GetImageList(object context)
        {
            return this.ToolbarsManager.ImageListMenuResolved;
        }

        protected internal override PopupControlBase GetPopupControl()
        {
            GalleryToolFilterListMenuControl popupControl = new GalleryToolFilterListMenuControl(this);
            // Sized before it is returned, so the popup opens at the size its items need.
            popupControl.Size = this.CalculateRequiredDropDownSize();
            return popupControl;
        }

        protected internal override bool HideNonRecentlyUsedItems
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// When false, menus are not animated.
        /// </summary>
        protected internal override bool IsMenuAnimationActive
        {
            get
            {
                // Office2000 style animates even when MenuAnimationStyle is None; every other
                // style animates only when MenuAnimationStyle is not None.
                if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                    return true;

                return this.ToolbarsManager.MenuAnimationStyle != MenuAnimationStyle.None;
            }
        }

        protected internal override bool OkToDropDown
        {
            // With zero visible filter items no empty popup is opened.
            get { return this.VisibleMenuItemCount != 0; }
        }

        protected internal override void OnPopupClosed(object sender, EventArgs e)
        {
            // Reset on every close, however the popup was closed, before the base close handling
            // runs.
            this.GalleryTool.FilterListDropedDown = false;
            base.OnPopupClosed(sender, e);
        }

        protected internal override PopupToolBase PopupTool
        {
            get { return this.galleryTool; }
        }

        protected internal override bool ProcessNavigationKey(System.Windows.Forms.Keys keyCode)
        {
            // Space acts as a click on the active item and is reported as handled; with no active
            // item, or for any other key, base navigation handling applies.
            if (keyCode == System.Windows.Forms.Keys.Space && this.ActiveMenuItem != null)
            {
                this.ActiveMenuItem.OnClick();
                return true;
            }

            return base.ProcessNavigationKey(keyCode);
        }

        protected internal override void ResolveMenuAppearance(
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context)
        {
            // The context argument is not used; every item in this menu resolves from the same
            // popup appearance for this agent's UIRole.
            this.ToolbarsManager.ResolvePopupAppearance(null, this.UIRole,
                ref appearance, ref requestedProps);
        }

        // We'll always show the add/remove column. When there's a custom skin applied, we'll always
        // draw the column or not draw it. The same skinning data is used to show the images.
        //
        protected internal override bool ShouldShowAddRemoveCheckColumn(object context)
        {
            return true;
        }

        protected internal override bool ShouldShowImages(object context)
        {
            // Images are never drawn, even though GetImageList still returns the manager's
            // resolved menu image list.
            return false;
        }

        protected override bool ShowSupplementalDropShadows
        {
            get { return false; }
        }

        internal override Infragistics.Win.AppStyling.UIRole UIRole 
        {
            get 
            {
                UltraToolbarsManager tm = this.ToolbarsManager;

                // Without a toolbars manager there is no role, and null is returned.
                if (tm != null)
                    return StyleUtils.GetRole(tm, StyleUtils.Role.PopupGalleryFilterListMenu);

                return null;
            }
        }
        #endregion // ResolveMenuAppearance

        // Properties
        #region Properties

        #region GalleryTool

        internal PopupGalleryTool GalleryTool
        {
            get { return this.galleryTool; }
        }

        #endregion // GalleryTool

        #endregion // Properties

        // Member Vars
        #region Member Variables

        private PopupGalleryTool galleryTool;

        #endregion // Member Variables
    }
}
