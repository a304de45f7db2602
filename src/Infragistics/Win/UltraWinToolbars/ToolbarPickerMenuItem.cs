/*
 * Represents one toolbar as an entry in the quick-customize toolbar picker menu, and opens that
 * toolbar's add/remove-buttons submenu through the owning QuickCustomizeTool. The item keeps no
 * open state of its own: IsOpen compares the tool's AddRemoveButtonsToolbar with this item's
 * toolbar, so DrawAsActive and CloseDropDown follow whatever the tool currently shows. A toolbar
 * owned by a tearaway tool yields a disabled item. The displayed text is the toolbar's Text,
 * falling back to its Key.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared.Serialization;

using SerializationUtils = Infragistics.Shared.Serialization.Utils;







using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
    #region ToolbarPickerMenuItem Class


    internal class ToolbarPickerMenuItem : MenuItemBase
    {
        private QuickCustomizeTool tool;
        private UltraToolbar toolbar;
        /// <summary>
        /// Set by Activate only while the item is enabled and cleared by Deactivate; together with
        /// IsOpen it decides DrawAsActive.
        /// </summary>
        private bool activated;
        /// <summary>
        /// Fixed in the constructor and never changed afterwards.
        /// </summary>
        private bool enabled = true;

        internal ToolbarPickerMenuItem(QuickCustomizeTool tool, UltraToolbar toolbar)
        {
            this.tool = tool;
            this.toolbar = toolbar;

            // Disable selection of toolbars which are controlling
            // tearaway tools.
            if (this.toolbar.TearawayToolOwner != null)
                this.enabled = false;
        }

        protected internal override void Activate()
        {
            base.Activate();

            if (this.Enabled)
                this.activated = true;
        }

        protected internal override bool CanActivate
        {
            // True even for a disabled item; Activate still runs the base logic but leaves
            // activated false, so a disabled item is not highlighted unless its submenu is open.
            get { return true; }
        }

        protected internal override void CloseDropDown( bool delay )
        {
            // When the item sits under another kind of menu agent the cast yields null and nothing
            // is closed.
            ToolbarPickerMenuAgent menuAgent = this.MenuAgent as ToolbarPickerMenuAgent;
            if ( menuAgent != null )
            {
                // Closes only when this item's toolbar is the one whose submenu is showing, so a
                // call on one item never closes another item's submenu.
                if ( menuAgent.QuickCustomizeTool.AddRemoveButtonsToolbar == this.toolbar )
                {
                    menuAgent.QuickCustomizeTool.CloseAddRemoveButtonsMenu();

                    // After closing, IsOpen becomes false and DrawAsActive may change, so the
                    // child elements are dirtied to repaint the item.
                    UIElement element = this.UIElement;
                    if ( element != null )
                        element.DirtyChildElements();
                }
            }
        }

        protected internal override void Deactivate()
        {
            base.Deactivate();

            this.activated = false;
        }

        protected internal override bool DisplayImage
        {
            get { return false; }
        }

        protected internal override bool DrawAsActive
        {
            get
            {
                // E.g. not activated but the tool shows this toolbar's submenu: IsOpen is true and
                // the item still draws as active.
                if (this.activated == false && this.IsOpen == false)
                    return false;

                return true;
            }
        }

        protected internal override void DropDown(
            System.Windows.Forms.Control owningControl,
            Point point, System.Drawing.Rectangle exclusionRect,
            DropDownPosition dropDownPosition, bool delay,
            bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown)
        {
            // The caller's alignRight is not forwarded; false is always passed in its place.
            this.tool.DropDownAddRemoveButtonsMenu(this.Toolbar, owningControl,
                point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen, false, autocloseDropdown);
        }

        protected internal override bool Enabled
        {
            get { return this.enabled; }
        }

        protected override UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
        {
            // Reuses the previous element when it has the right type; InitializeElement runs on
            // both reused and new elements so they point at this item.
            PopupMenuItemUIElement element = previousElement as PopupMenuItemUIElement;
            if ( element == null )
                element = new PopupMenuItemUIElement( parentElement, this );

            element.InitializeElement( this, parentElement );

            return element;
        }

        protected internal override Type GetMenuUIElementType()
        {
            return typeof(PopupMenuItemUIElement);
        }

        protected internal override Size GetTextSize()
        {
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.FontData;

            // The font is resolved for the current active state, so the measured size matches the
            // font actually drawn.
            ResolveAppearance( ref appearance, ref requestedProps, this.DrawAsActive );

            return this.GetTextSize( ref appearance );
		}

        protected internal override Size GetTextSize( ref AppearanceData appearance )
        {
            String text = this.Text;
            return this.MeasureString( ref appearance, null, text);
        }

        protected internal override ImageList ImageList
        {
            get { return null; }
        }

        protected internal override bool IsFirstInGroup
        {
            get
            {
                return false;
            }
        }

        protected internal override bool IsOpen
        {
            get { return this.tool.AddRemoveButtonsToolbar == this.toolbar; }
        }

        protected internal override bool IsPopup
        {
            get { return true; }
        }

        internal override bool IsSameMenuItem(MenuItemBase menuItem)
        {
            ToolbarPickerMenuItem tpMenuItem = menuItem as ToolbarPickerMenuItem;
            if (tpMenuItem != null)
                return tpMenuItem.toolbar == this.toolbar;

            return false;
        }

        protected internal override bool RecentlyUsed
        {
            get { return true; }
        }

        /// <summary>
        /// Left empty, so a request to move an open submenu has no effect through this item.
        /// </summary>
        protected internal override void RepositionDropDown(Point newLocation, Rectangle newExclusionRect)
        {
        }

        protected internal override void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive)
        {
            ToolbarsManager.ResolvePopupItemAppearance( null, this.UIRole, ref appearance, ref requestedProps, drawAsActive, this );
        }

        protected internal override string ShortcutText
        {
            get { return string.Empty; }
        }

        protected internal override string Text
        {
            get
            {
                // E.g. Text null or "" with Key "Standard" gives "Standard"; a non-empty Text wins
                // over the key.
                string text = this.Toolbar.Text;
                if ( text != null && text.Length > 0 )
                    return text;

                return this.Toolbar.Key;
            }
        }

        protected internal override ToolBase Tool
        {
            get { return this.tool; }
        }

        internal UltraToolbar Toolbar
        {
            get { return this.toolbar; }
        }

        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                // Without a toolbars manager no style role can be looked up, so null is returned.
                UltraToolbarsManager mgr = this.ToolbarsManager;
                if (mgr != null)
                    return StyleUtils.GetRole(mgr, StyleUtils.Role.MenuItemToolbarPicker);

                return null;
            }
        }
    }

    #endregion // ToolbarPickerMenuItem Class
}
