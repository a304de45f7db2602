/*
 * Represents each group filter of a popup gallery as a menu item in the filter-list drop-down, and
 * provides the UI element that draws it. Clicking the item, or pressing Enter on it, closes the
 * drop-down and makes its filter the gallery's SelectedGroupFilter. The item is always enabled,
 * opens no submenu or editor, and shows its check mark from the filter's IsSelected. Hot state
 * lives in the private activated flag, which Activate sets, Deactivate clears and DrawAsActive
 * reports. While the toolbars manager is customizing, the item forwards selection to the customize
 * dialog, and its element draws a focus rectangle when the dialog has selected its filter.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
    #region GalleryToolFilterMenuItem

    internal sealed class GalleryToolFilterMenuItem : MenuItemBase
    {
        // Construction
        #region Constructor

        internal GalleryToolFilterMenuItem(GalleryToolItemGroupFilter filter)
        {
            // The filter supplies the item's text and check state, decides identity in
            // IsSameMenuItem, and is the value assigned to the gallery on click.
            this.filter = filter;
        }

        #endregion // Constructor

        // Operations
        #region Activate

        protected internal override void Activate()
        {
            // Base activation runs first. Enabled and CanActivate both always return true, so
            // every call sets the flag.
            base.Activate();

            if (this.Enabled == true && this.CanActivate == true)
                this.activated = true;
        }

        #endregion // Activate

        #region CanActivate

        protected internal override bool CanActivate
        {
            get { return true; }
        }

        #endregion // CanActivate

        #region CloseAllMenusWhenClicked

        internal override bool CloseAllMenusWhenClicked
        {
            // OnClick closes the drop-down through the agent instead of relying on this setting.
            get { return false; }
        }

        #endregion // CloseAllMenusWhenClicked

        #region Deactivate

        protected internal override void Deactivate()
        {
            base.Deactivate();
            // Cleared unconditionally, so DrawAsActive reports false after any deactivation.
            this.activated = false;
        }

        #endregion Deactivate

        #region DisplayImage

        protected internal override bool DisplayImage
        {
            get
            {
                return false;
            }
        }

        #endregion DisplayImage

        #region DrawAsActive

        protected internal override bool DrawAsActive
        {
            get
            {
                return this.activated;
            }
        }

        #endregion // DrawAsActive

        #region DropDown

        protected internal override void DropDown(Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown)
        {
            // no dropdowns
        }

        #endregion // DropDown

        #region Editor

        protected internal override EmbeddableEditorBase Editor
        {
            get
            {
                // no editors...
                return null;
            }
        }

        #endregion // Editor

        #region Enabled

        protected internal override bool Enabled
        {
            get
            {
                return true;
            }
        }

        #endregion // Enabled

        #region OnClick

        protected internal override void OnClick()
        {
            // The drop-down is closed before the gallery's selected filter changes. The cast on
            // the next line assumes this item's agent is a GalleryToolFilterListMenuAgent.
            this.MenuAgent.CloseDropDown(false);
            ((GalleryToolFilterListMenuAgent)this.MenuAgent).GalleryTool.SelectedGroupFilter = this.Filter;
        }

        #endregion // OnClick

        #region GetMenuUIElement

        // This is a protected override - not public.  It is called by MenuItemBase.GetUIElement.
        //
        protected override UIElement GetMenuUIElement(UIElement parentElement, UIElement previousElement)
        {
            // With no previous element a new one is built. Otherwise the previous element is
            // re-initialized and reused; the cast assumes it has the type returned by
            // GetMenuUIElementType.
            if (previousElement == null)
                return new GalleryToolFilterMenuItemUIElement(parentElement, this);

            GalleryToolFilterMenuItemUIElement currentElement = (GalleryToolFilterMenuItemUIElement)previousElement;

            // Initialize the existing element to the current values
            // 
            currentElement.InitializeElement(this, parentElement);

            return previousElement;
        }

        #endregion // GetMenuUIElement

        #region GetMenuUIElementType

        protected internal override Type GetMenuUIElementType()
        {
            return typeof(GalleryToolFilterMenuItemUIElement);
        }

        #endregion // GetMenuUIElementType

        #region GetTextSize

        protected internal override Size GetTextSize()
        {
            // Only FontData is requested, so the text is measured in the popup font resolved for
            // this item's UIRole.
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.FontData;
            this.ToolbarsManager.ResolvePopupAppearance(null, this.UIRole,
                        ref appearance, ref flags);

            return this.GetTextSize(ref appearance);
        }

        #endregion // GetTextSize

        #region GetTextSize

        protected internal override Size GetTextSize(ref AppearanceData appearance)
        {
            // Measures the filter's text; no shortcut text is involved, because ShortcutText is
            // always empty.
            return this.MeasureString(ref appearance, null, this.Text);
        }

        #endregion // GetTextSize

        #region IncrementClickCount

        protected internal override int IncrementClickCount()
        {
            // not used
            return 0;
        }
        #endregion IncrementClickCount

        #region IsBeingCustomized

        protected internal override bool IsBeingCustomized
        {
            get
            {
                // Outside customize mode, or with no dialog, the item is never treated as
                // customized. Otherwise it counts as customized only when the dialog's selected
                // object is this menu item itself.
                if (this.ToolbarsManager == null ||
                    this.ToolbarsManager.Customizing == false ||
                    this.ToolbarsManager.CustomizeDialog == null)
                    return false;

                return this.ToolbarsManager.CustomizeDialog.SelectedObject == this;
            }
            // The assigned value is ignored. Any assignment during customizing hands this filter
            // to the dialog, then invalidates this item's control element and, when the
            // drop-down's owning control is a PopupGalleryControl, that control as well so both
            // repaint.
            set
            {
                if (this.ToolbarsManager == null ||
                    this.ToolbarsManager.Customizing == false ||
                    this.ToolbarsManager.CustomizeDialog == null)
                    return;

                this.ToolbarsManager.CustomizeDialog.OnGalleryFilterClicked(this.Filter);

                this.UIElement.ControlElement.Invalidate();

                PopupGalleryControl parentControl = this.MenuAgent.OwningControlForDropDown as PopupGalleryControl;
                
                if (parentControl != null)
                    parentControl.ControlElement.Invalidate();
            }
        }
        #endregion // IsBeingCustomized

        #region IsCheckedAsVisible

        protected internal override bool IsCheckedAsVisible
        {
            // The check column follows the filter's IsSelected flag, not any state of the menu
            // item.
            get { return this.Filter.IsSelected; }
        }

        #endregion // IsCheckedAsVisible

        #region IsFirstInGroup

        protected internal override bool IsFirstInGroup
        {
            get { return false; }
        }

        #endregion // IsFirstInGroup

        #region IsOpen

        protected internal override bool IsOpen
        {
            get { return false; }
        }

        #endregion // IsOpen

        #region IsPopup

        protected internal override bool IsPopup
        {
            get { return false; }
        }

        #endregion // IsPopup

        #region IsSameMenuItem

        internal override bool IsSameMenuItem(MenuItemBase menuItem)
        {
            GalleryToolFilterMenuItem test = menuItem as GalleryToolFilterMenuItem;

            // Identity is by filter reference, so two item instances built for the same filter
            // count as the same menu item.
            return test != null && test.filter == this.filter;
        }

        #endregion // IsSameMenuItem

        #region ProcessEnterKey

        protected internal override bool ProcessEnterKey()
        {
            // Enter first clears the hot flag, then performs the same click as the mouse, and
            // always reports the key as handled.
            this.Deactivate();
            this.OnClick();
            return true;
        }

        #endregion // ProcessEnterKey

        #region RecentlyUsed

        protected internal override bool RecentlyUsed
        {
            get { return true; }
        }

        #endregion // RecentlyUsed

        #region ResolveAppearance

        protected internal override void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive)
        {
            // left align
            if ((requestedProps & AppearancePropFlags.TextHAlign) != 0)
            {
                // Each alignment is set only when it is requested, and its flag is then cleared so
                // the manager's item resolution below cannot override it; all other properties
                // come from ResolvePopupItemAppearance.
                appearance.TextHAlign = HAlign.Left;
                requestedProps &= ~AppearancePropFlags.TextHAlign;
            }

            // center align
            if ((requestedProps & AppearancePropFlags.TextVAlign) != 0)
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }

            this.ToolbarsManager.ResolvePopupItemAppearance(null, this.UIRole, ref appearance,
                            ref requestedProps, drawAsActive, this);
        }

        #endregion // ResolveAppearance

        #region ShortcutText

        protected internal override string ShortcutText
        {
            get { return string.Empty; }
        }

        #endregion // ShortcutText

        #region Text

        protected internal override string Text
        {
            get { return this.Filter.Text; }
        }

        #endregion // Text

        #region UIRole

        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraToolbarsManager tm = this.ToolbarsManager;
                // Without a toolbars manager there is no role, and null is returned.
                if (tm != null)
                    return StyleUtils.GetRole(tm, StyleUtils.Role.MenuItemPopupGalleryFilterList);

                return null;
            }
        } 

        #endregion // UIRole

        // Properties
        #region Properties

        #region Filter

        internal GalleryToolItemGroupFilter Filter
        {
            get { return this.filter; }
        }
        #endregion // Filter

        #endregion // Properties

        // Member Variables
        #region Member Variables

        private bool activated;
        private GalleryToolItemGroupFilter filter;

        #endregion // Member Variables

    }

    #endregion // GalleryToolFilterMenuItem

    #region GalleryToolFilterMenuItemUIElement

    // This class inherits from the popup menu item element since the menu item for
    // this filter is really just a menu item
    /// <summary>
    /// Used to display a <see cref="PopupGalleryTool"/> filter ui element, which is added as a child of the filter list dropdown.
    /// </summary>
    public class GalleryToolFilterMenuItemUIElement : PopupMenuItemUIElement
    {
        #region Constructor

        internal GalleryToolFilterMenuItemUIElement(UIElement parent, GalleryToolFilterMenuItem menuItem)
            : base(parent, menuItem)
        {
            // The menu item is the element's primary context; the Filter property reads the filter
            // back through it.
            this.PrimaryContext = menuItem;
        }

        #endregion Constructor

        #region GetContext

        /// <summary>
        /// Returns the requested context object or null if not available.
        /// </summary>
        /// <remarks>
        /// <p class="body">Searches in this element's hierarchy for an element whose PrimaryContext is of the specified type.</p>
        /// </remarks>
        /// <param name="type">Type of context being requested.</param>
        /// <param name="checkParentElementContexts">Indicates if the parent element contexts should be searched</param>
        /// <returns>The requested context object, or null.</returns>
        public override object GetContext(Type type, bool checkParentElementContexts)
        {
            if (type != null)
            {
                // Requests for GalleryToolItemGroupFilter, or any subclass of it, return this
                // element's filter; every other type goes to the base search.
                if (type == typeof(GalleryToolItemGroupFilter) ||
                                   type.IsSubclassOf(typeof(GalleryToolItemGroupFilter)))
                    return this.Filter;
            }

            return base.GetContext(type, checkParentElementContexts);
        }

        #endregion GetContext

        #region OnAfterDraw

        /// <summary>
        /// Called immediately after item has been drawn.
        /// </summary>
        protected override void OnAfterDraw(ref UIElementDrawParams drawParams)
        {
            UltraToolbarsManager tm = this.ToolbarsManager;

            // During customizing, when the dialog has selected this element's filter, a 2-pixel
            // rectangle is drawn. It is inset by 1 pixel on each side so it stays inside the
            // element's rect.
            if (tm != null &&
                tm.Customizing == true &&
                tm.CustomizeDialog != null &&
                tm.CustomizeDialog.SelectedObject == this.Filter)
            {
                Pen focusRectPen = Utilities.CreatePen(SystemColors.ControlText, 2);

                try
                {
                    drawParams.Graphics.DrawRectangle(focusRectPen,
                        Rectangle.Inflate(this.Rect, -1, -1));
                }
                finally
                {
                    if (focusRectPen != null)
                        focusRectPen.Dispose();
                }
            }

            // Base after-draw runs last, whether or not the focus rectangle was drawn.
            base.OnAfterDraw(ref drawParams);
        }
        #endregion OnAfterDraw

        // Properties
        #region Properties

        #region Filter

        /// <summary>
        /// Returns the associated <see cref="GalleryToolItemGroupFilter"/>
        /// </summary>
        public GalleryToolItemGroupFilter Filter
        {
            get
            {
                // Null when the primary context is not a GalleryToolFilterMenuItem.
                if (this.PrimaryContext is GalleryToolFilterMenuItem)
                    return ((GalleryToolFilterMenuItem)this.PrimaryContext).Filter;

                return null;
            }
        }

        #endregion // Filter

        #endregion // Properties
    }

    #endregion // GalleryToolFilterMenuItemUIElement
}
