/*
 * Drives the drop-down popup of a gallery tool: its sizing, keyboard navigation, creation and
 * element layout. PopupGalleryAgent works out the popup's size and creates the control through
 * PopupGalleryControl.Create. It also turns navigation keys into a NavigationAction, which
 * TryNavigate applies to the gallery's active item; when the gallery cannot move, ordinary menu
 * navigation takes over. Inside the popup, PopupGalleryMenuItemUIElement registers itself as the
 * tool's drop-down item area and lays out an optional filter bar above a group area. Group item
 * areas then place item elements in wrapped rows, and each item has an image element. Header,
 * item-area and image elements reach the gallery tool and group by casting their parent element,
 * so each only works when created under the expected parent type.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Menu agent for a popup gallery; ProcessNavigationKey and TryNavigate share the
    /// isInNavigation flag and currentNavigationAction, so TryNavigate only acts while a key press
    /// is being processed.
    /// </summary>
    internal class PopupGalleryAgent : PopupMenuAgent
    {
        /// <summary>
        /// The same tool instance handed to the base constructor; every gallery-specific property
        /// and method in this class reads it.
        /// </summary>
        private PopupGalleryTool popupGalleryTool;
        /// <summary>
        /// True only for the duration of ProcessNavigationKey; TryNavigate returns false whenever
        /// it is off, and the finally block resets it even when navigation throws.
        /// </summary>
        private bool isInNavigation;
        /// <summary>
        /// Written by ProcessNavigationKey before TryNavigate reads it; it is never reset, so it
        /// keeps the last stored action between key presses.
        /// </summary>
        private NavigationAction currentNavigationAction;

        public PopupGalleryAgent(PopupGalleryTool popupGalleryTool)
            : base(popupGalleryTool)
        {
            this.popupGalleryTool = popupGalleryTool;
        }

        internal override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
				// The tool's own menu role wins; without a tool the manager's popup gallery role
				// is used, and with neither the result is null.
				if ( this.popupGalleryTool != null )
					return this.popupGalleryTool.MenuUIRole;

				UltraToolbarsManager manager = this.ToolbarsManager;

				if ( manager != null )
					return StyleUtils.GetRole( manager, StyleUtils.Role.PopupGallery );

				return null;
            }
        }

        protected internal override bool AllowResize
        {
            get
            {
                // Resizing the popup follows the tool's AllowResizeDropDown setting.
                return this.popupGalleryTool.AllowResizeDropDown;
            }
        }

        protected internal override bool AllowTearaway
        {
            // A gallery popup can never be torn away, whatever the base agent allows.
            get { return false; }
        }

        /// <summary>
        /// Starts from the base menu sizes and changes only the heights. First, each of the four is
        /// raised to at least the preview element's height. Then, unless the gallery sits in the
        /// left part of an application menu or on the backstage, each is capped at two thirds of
        /// the screen working area. Both steps require EnforceOffice2007Resolution. Because the cap
        /// runs second, it wins over the preview minimum when the two conflict.
        /// </summary>
        internal override void CalculateRequiredDropDownSize(out Size minSize, out Size preferredMinSize, out Size preferredSize, out Size maxSize)
        {
            base.CalculateRequiredDropDownSize(out minSize, out preferredMinSize, out preferredSize, out maxSize);

            // The drop down should be at least as tall as the gallery preview.
            if (ToolbarsManager.EnforceOffice2007Resolution && this.PopupGalleryTool.IsPreviewVisible)
            {
                UIElement previewElement = this.PopupGalleryTool.PreviewUIElement;

                if (previewElement != null)
                {
                    Rectangle previewRect = previewElement.Rect;
                    int previewHeight = previewRect.Height;

                    // Math.Max only ever raises a height: a preferred height of 120 with a preview
                    // of 180 becomes 180, while 250 stays 250.
                    minSize.Height = Math.Max(minSize.Height, previewHeight);
                    preferredMinSize.Height = Math.Max(preferredMinSize.Height, previewHeight);
                    preferredSize.Height = Math.Max(preferredSize.Height, previewHeight);
                    maxSize.Height = Math.Max(maxSize.Height, previewHeight);
                }
            }

            // Galleries on the application menus or on the backstage should be able to get really tall if needed.
            if (ToolbarsManager.EnforceOffice2007Resolution && !this.IsParentLeftApplicationMenu && !this.IsOnBackStage)
            {
                Rectangle workingArea = SystemInformation.WorkingArea;
                // Multiplying before dividing keeps integer precision: a working area of 1040
                // pixels gives 2080 / 3 = 693.
                int maximumHeight = workingArea.Height * 2 / 3;

                minSize.Height = Math.Min(minSize.Height, maximumHeight);
                preferredMinSize.Height = Math.Min(preferredMinSize.Height, maximumHeight);
                preferredSize.Height = Math.Min(preferredSize.Height, maximumHeight);
                maxSize.Height = Math.Min(maxSize.Height, maximumHeight);
            }
        }
        
        protected internal override PopupControlBase GetPopupControl()
        {
            // Create returns either the plain or the trusted control, depending on the permission
            // check.
            PopupMenuControl popupControl = PopupGalleryControl.Create(this);

            Size minSize;
            Size preferredMinSize;
            Size preferredSize;
            Size maxSize;

            // The sizes are computed after the control exists: the preferred size becomes the
            // initial size, and the minimum and maximum bound later resizing.
            this.CalculateRequiredDropDownSize(out minSize, out preferredMinSize, out preferredSize, out maxSize);

            popupControl.Size = preferredSize;
            popupControl.MinimumDropDownSize = minSize;
            popupControl.MaximumDropDownSize = maxSize;

            return popupControl;
        }

        protected internal override void OnPopupClosed(object sender, EventArgs e)
        {
            // The active drop-down item is cleared before the base close handling runs, so the
            // next opening starts with no active item.
            this.PopupGalleryTool.ClearActiveItem(true, GalleryArea.DropDown);

            // On the backstage the item area menu item is kept; everywhere else it is reset on
            // close.
            if (!this.PopupGalleryTool.IsOnBackStage)
            {
                // We need to reset the item area gallery item so the real gallery item knows the gallery closed on it.
                this.PopupGalleryTool.ItemAreaMenuItem = null;
            }

            base.OnPopupClosed(sender, e);
        }

        /// <summary>
        /// Enter and Space act on the filter bar or the active item. The arrow and paging keys
        /// store a NavigationAction, and any other key goes straight to the base agent. After the
        /// switch, when the active menu item is a gallery menu item, TryNavigate tries to move
        /// inside the gallery. On success the item element is invalidated and the key is consumed.
        /// Otherwise Up or Down with no neighbouring menu item deactivates the gallery item, and
        /// the base agent handles the key.
        /// </summary>
        protected internal override bool ProcessNavigationKey(Keys keyCode)
        {
            // in this method, we initiate a navigation action. the TryNavigate method will check, if the 
            // action should be executed
            try
            {
                this.isInNavigation = true;

                switch (keyCode)
                {
                    case Keys.Enter:
                    case Keys.Space:
                        {
                            // An active filter bar takes precedence over the active item; the
                            // filter list popup is anchored to the filter bar element's rectangle.
                            if (this.PopupGalleryTool.IsFilterBarActive)
                            {
                                this.PopupGalleryTool.ShowFilterListPopup(this.PopupControl, this.PopupGalleryTool.FilterBarUIElement.Rect, true);
                                return true;
                            }

                            if (this.PopupGalleryTool.ActiveItem != null)
                            {
                                this.PopupGalleryTool.ClickItem(this.PopupGalleryTool.ActiveItem, this.PopupGalleryTool.GroupWithActiveItem, GalleryArea.DropDown);
                                return true;
                            }

                            // With neither a filter bar nor an active item to act on, the key
                            // continues into the shared navigation code below.
                            break;
                        }
                    case Keys.Up:
                        {
                            this.currentNavigationAction = NavigationAction.Up;
                            break;
                        }
                    case Keys.Down:
                        {
                            this.currentNavigationAction = NavigationAction.Down;
                            break;
                        }
                    case Keys.Left:
                        {
                            // When the gallery is owned by a menu and the active item is in the first column, 
                            // the key is passed to the base menu agent so it can move back up the submenus.
                            if (this.PopupGalleryTool.OwnerIsMenuInternal ||
                                this.PopupGalleryTool.OwnerIsApplicationMenuArea)
                            {
                                // GetVirtualLocation gives the item's position in the group's
                                // grid, and X == 0 means the first column. Only then does the base
                                // agent get the key. If the base agent declines it, Left falls
                                // back to moving inside the gallery.
                                GalleryToolItemGroup groupWithActiveItem = this.PopupGalleryTool.GroupWithActiveItem;

                                if (groupWithActiveItem != null)
                                {
                                    Point itemPosition = groupWithActiveItem.GetVirtualLocation(this.PopupGalleryTool.ActiveItem);

                                    // If the active item is in the first column, try passing the keystrokes to the base
                                    // menu agent to move back up the submenus.
                                    if (itemPosition.X == 0 && base.ProcessNavigationKey(keyCode))
                                        return true;
                                }
                            }

                            this.currentNavigationAction = NavigationAction.Left;
                            break;
                        }
                    case Keys.Right:
                        {
                            this.currentNavigationAction = NavigationAction.Right;
                            break;
                        }
                    case Keys.Home:
                        {
                            // When the first menu item was not active, ActivateGallery activates
                            // it and the key is consumed without moving; the next press of the key
                            // then navigates. The same pattern is repeated for End, PageUp and
                            // PageDown.
                            this.currentNavigationAction = NavigationAction.Home;

                            // we have to force the activation of a gallery item when no item was active
                            if (this.ActivateGallery())
                                return true;

                            break;
                        }
                    case Keys.End:
                        {
                            this.currentNavigationAction = NavigationAction.End;

                            // we have to force the activation of a gallery item when no item was active
                            if (this.ActivateGallery())
                                return true;

                            break;
                        }
                    case Keys.PageUp:
                        {
                            this.currentNavigationAction = NavigationAction.PageUp;

                            // we have to force the activation of a gallery item when no item was active
                            if (this.ActivateGallery())
                                return true;

                            break;
                        }
                    case Keys.PageDown:
                        {
                            this.currentNavigationAction = NavigationAction.PageDown;

                            // we have to force the activation of a gallery item when no item was active
                            if (this.ActivateGallery())
                                return true;

                            break;
                        }
                    default:
                        {
                            // Keys the gallery does not handle bypass it entirely; the finally
                            // block still clears the navigation flag.
                            return base.ProcessNavigationKey(keyCode);
                        }
                }

                // The cast succeeds only when focus is on the gallery's menu item rather than on
                // an ordinary menu item.
                GalleryToolMenuItem menu_item = this.ActiveMenuItem as GalleryToolMenuItem;

                // we have an active gallery item, let's try to navigate in the gallery
                if (menu_item != null)
                {
                    // try to navigate in the gallery, exit if that succeeded
                    if (this.TryNavigate())
                    {
                        // The gallery items are a custom element, as opposed to regular menu items, so we 
                        // have to handle the active appearance of the item.
                        menu_item.UIElement.Invalidate();

                        return true;
                    }
                    
                    // When the gallery could not be navigated any further and there is no other menu item
                    // in that direction, deactivate the gallery menu item.
                    if ((this.currentNavigationAction == NavigationAction.Down &&
                        MenuItems.GetNextMenuItem(menu_item, true, this.HideNonRecentlyUsedItems, false) == null) ||
                        (this.currentNavigationAction == NavigationAction.Up &&
                        MenuItems.GetPreviousMenuItem(menu_item, true, this.HideNonRecentlyUsedItems, false) == null))
                    {
                        // Only Down with no next item, or Up with no previous item, deactivates
                        // the gallery item. Left, Right and the paging keys reach the base agent
                        // with the gallery item still active.
                        menu_item.Deactivate();
                    }
                }

                // Reached when focus is not on the gallery or when gallery navigation failed; the
                // base agent then moves among the regular menu items.
                return base.ProcessNavigationKey(keyCode);
            }
            finally
            {
                this.isInNavigation = false;
            }
        }

        // takes the active gallery item and tries to navigate it in any direction, depending on 
        // the current navigation action. if the action did work out well, a value of "true" is returned.
        internal bool TryNavigate()
        {
            // Navigation happens only when the active menu item hosts the gallery's item area and
            // the call comes from inside ProcessNavigationKey.
            if (this.ActiveMenuItem != this.popupGalleryTool.ItemAreaMenuItem)
                return false;

            // A call made outside key processing, for example from another caller of this internal
            // method, returns false here.
            if (this.isInNavigation == false)
                return false;

            // try to navigate in the drop down
            object navigationResult = this.PopupGalleryTool.TryNavigateInDropDown(
                new GalleryToolItem.ItemLocationInfo(
                    this.PopupGalleryTool.ActiveItem,
                    this.PopupGalleryTool,
                    this.PopupGalleryTool.GroupWithActiveItem,
                    GalleryArea.DropDown),
                this.currentNavigationAction,
                true);

            // return false, if the gallery tool couldn't be navigated
            if (navigationResult == null)
                return false;

            // the navigation reached the filter bar
            if (navigationResult is GalleryToolItemGroupFilter)
            {
                // Reaching the filter bar marks it active, so the next Enter or Space opens the
                // filter list instead of clicking an item.
                this.PopupGalleryTool.IsFilterBarActive = true;
                return true;
            }

            // the navigation reached another gallery item
            GalleryToolItem.ItemLocationInfo itemInfo = navigationResult as GalleryToolItem.ItemLocationInfo;
            // A null result or a result of any other type leads to false, letting the caller fall
            // back to menu navigation.
            if (itemInfo != null)
            {
                // set the active item in the group and make sure the item is visible
                itemInfo.Group.SetActiveItem(itemInfo.Item, itemInfo.GalleryInstance, itemInfo.ItemLocation);
                // The new item becomes the group's active item first and is then scrolled into
                // view in the drop-down.
                itemInfo.Item.BringIntoView(itemInfo.GalleryInstance, itemInfo.Group, itemInfo.ItemLocation);

                // Update the group area element of the drop down.
                PopupGalleryGroupAreaUIElement groupAreaElement =
                    (PopupGalleryGroupAreaUIElement)this.PopupGalleryTool.DropDownItemAreaUIElement.GetDescendant(typeof(PopupGalleryGroupAreaUIElement));
                // The group area element is looked up under the registered drop-down item area,
                // and the update is skipped when none exists.
                if (groupAreaElement != null)
                    groupAreaElement.Update();

                return true;
            }

            return false;
        }

        // activates the first menu item if it isn't active yet. if that happened, a value of "true" is returned.
        private bool ActivateGallery()
        {
            // Returns true only when activation actually changed. When there is no menu item, or
            // it is already active, it returns false so the caller goes on to navigate.
            MenuItemBase menu_item = MenuItems.GetFirstMenuItem(false, false);

            if (menu_item != null && this.ActiveMenuItem != menu_item)
            {
                this.ActivateMenuItem(menu_item);
                return true;
            }

            return false;
        }

        internal PopupGalleryTool PopupGalleryTool
        {
            get { return this.popupGalleryTool; }
        }
    }

    /// <summary>
    /// Popup control hosting a gallery drop-down; its main element is created on first request and
    /// kept for the life of the control.
    /// </summary>
    [ToolboxItem(false)]
    public class PopupGalleryControl : PopupMenuControl
    {
        /// <summary>
        /// Created lazily by GetControlUIElement and reused on every later call.
        /// </summary>
        private PopupGalleryControlUIElement mainElement;

        /// <summary>
        /// Creates a new instance of <see cref="PopupGalleryControl"/>.
        /// </summary>
        /// <param name="galleryAgent">The gallery associated with this control</param>
        internal PopupGalleryControl(MenuAgentBase galleryAgent)
            : base(galleryAgent)
        {
        }

        /// <summary>
        /// Overload without a dock area; it forwards null.
        /// </summary>
        internal static PopupGalleryControl Create(MenuAgentBase menuAgent)
        {
            return Create(menuAgent, null);
        }

        /// <summary>
        /// Creates <see cref="PopupGalleryControl"/>
        /// </summary>
        /// <param name="menuAgent">The gallery associated with this control</param>
        internal static PopupGalleryControl Create(MenuAgentBase menuAgent, UltraToolbarsDockArea dockArea)
        {
            // Verifies UI permission for all windows before trying the trusted subclass, which
            // handles dialog keys itself. An exception from the check or from the trusted
            // constructor is caught and answered with the plain PopupGalleryControl.
            try
            {
                // Don't go any further down the stack without all windows permission
                System.Security.Permissions.UIPermission perm = new System.Security.Permissions.UIPermission(
                    System.Security.Permissions.UIPermissionWindow.AllWindows);

                ToolbarsManagerUtilities.VerifyPermission(perm);

                return CreatePopupGalleryControlFull(menuAgent);
            }
            catch (Exception)
            {
                // have to use the wrapped control, since we don't trust our caller
                return new PopupGalleryControl(menuAgent);
            }
        }

        /// <summary>
        /// Builds the trusted control and returns the plain control if that constructor throws.
        /// </summary>
        private static PopupGalleryControl CreatePopupGalleryControlFull(MenuAgentBase menuAgent)
        {
            try
            {
                // try to create the gallery control
                return new PopupGalleryControlTrusted(menuAgent);
            }
            catch (Exception)
            {
                // fall back to the wrapped control
                return new PopupGalleryControl(menuAgent);
            }
        }

        // Retrieves or creates the main control UI element
        //
        protected internal override ControlUIElementBase GetControlUIElement()
        {
            // Only the first call allocates the element; later calls return the same instance.
            if (null == this.mainElement)
                this.mainElement = new PopupGalleryControlUIElement(this);

            return this.mainElement;
        }
    }

    /// <summary>
    /// Full trusted version of <see cref="PopupGalleryControl"/>.
    /// </summary>
    [ToolboxItem(false)]
    public class PopupGalleryControlTrusted : PopupGalleryControl
    {
        /// <summary>
        /// Creates a new instance of <see cref="PopupGalleryControlTrusted"/>.
        /// </summary>
        /// <param name="menuAgent">The gallery associated with this control</param>
        internal PopupGalleryControlTrusted(MenuAgentBase menuAgent)
            : base(menuAgent)
        {
        }

        #region ProcessDialogKey

        /// <summary>
        /// The LinkDemand requires the immediate caller to hold all-windows UI permission. Modifier
        /// bits are stripped first, so Shift+Down is handled like Down. Escape goes to the
        /// manager's escape handling only while the menu is open, otherwise it reaches the base
        /// method. Enter and the four arrows always return the manager's navigation result and
        /// never reach base dialog handling; Space, Home, End and the paging keys are not routed
        /// here.
        /// </summary>
        [System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.LinkDemand, Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Clearing the Control, Alt and Shift bits leaves the bare key code that the switch
            // compares against.
            Keys modKeyCode = keyData & ~(Keys.Control | Keys.Alt | Keys.Shift);
            switch (modKeyCode)
            {
                case Keys.Escape:
                    {
                        if (MenuAgent.IsOpen)
                            return MenuAgent.ToolbarsManager.ProcessEscapeKey(false);

                        break;
                    }

                // Handle the navigation keys at the control level.
                case Keys.Enter:
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    {
                        return this.MenuAgent.ToolbarsManager.ProcessNavigationKey(modKeyCode, false);
                    }

                default:
                    {
                        break;
                    }
            }

            return base.ProcessDialogKey(keyData);
        }

        #endregion ProcessDialogKey
    }

    /// <summary>
    /// Main element of <see cref="PopupGalleryControl"/>.
    /// </summary>
    public class PopupGalleryControlUIElement : PopupMenuControlUIElement
    {
        /// <summary>
        /// Creates a new instance of <see cref="PopupGalleryControlUIElement"/>.
        /// </summary>
        /// <param name="popupControl"></param>
        internal PopupGalleryControlUIElement(PopupControlBase popupControl)
            : base(popupControl)
        { 
        }

        #region DrawChildElements

        /// <summary>
        /// After the children are drawn, a rounded border with a near-white color is drawn one
        /// pixel inside the element's rectangle, but only when the border style is Rounded1.
        /// Inflate(-1, -1) turns a 200 by 300 rectangle at (0, 0) into 198 by 298 at (1, 1).
        /// </summary>
        protected override void DrawChildElements(ref UIElementDrawParams drawParams)
        {
            base.DrawChildElements(ref drawParams);

            if (this.BorderStyle == UIElementBorderStyle.Rounded1)
            {
                AppearanceData appData = new AppearanceData();
                appData.BorderColor = Color.FromArgb(245, 245, 245);
                DrawUtility.DrawBorders(drawParams.Graphics, UIElementBorderStyle.Rounded1, Border3DSide.All, ref appData,
                    drawParams.AlphaBlendMode, Rectangle.Inflate(this.Rect, -1, -1), drawParams.InvalidRect, ColorRenderMode.Color);
            }
        }

        #endregion DrawChildElements
        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Acts only when the border color is requested. It picks the color from the resolved
            // toolbar style's color table and clears the flag so the base class does not overwrite
            // it. Without a manager, or for an unlisted style, the Office2007 table is used.
            if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
            {
                ToolbarStyle resolvedStyle = ToolbarStyle.Office2007;

                if (this.ToolbarsManager != null)
                    resolvedStyle = this.ToolbarsManager.StyleResolved;

                switch (resolvedStyle)
                {
                    default:
                        // The default label is listed first but still covers every style that has
                        // no case of its own.
                        appearance.BorderColor = Office2007ColorTable.Colors.PopupGalleryControlBorderColor;
                        break;
                    case ToolbarStyle.Office2007ScenicRibbon:
                        appearance.BorderColor = ScenicRibbonColorTable.Colors.PopupGalleryControlBorderColor;
                        break;
                    case ToolbarStyle.Office2010:
                        appearance.BorderColor = Office2010ColorTable.Colors.PopupGalleryControlBorderColor;
                        break;
                    case ToolbarStyle.Office2013:
                        appearance.BorderColor = Office2013ColorTable.Colors.PopupGalleryControlBorderColor;
                        break;
                }

                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion //InitAppearance
    }

    /// <summary>
    /// Group's header
    /// </summary>
    public class PopupGalleryGroupHeaderUIElement : UIElement
    {
        /// <summary>
        /// Header element for a group: a bottom-only two-color border around a single text child
        /// that shows the group's text.
        /// </summary>
        public PopupGalleryGroupHeaderUIElement(UIElement parent)
            : base(parent)
        {
        }

        public override Border3DSide BorderSides
        {
            get { return Border3DSide.Bottom; }
        }

        public override UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.TwoColor; }
        }

        #region PositionChildElements

        protected override void PositionChildElements()
        {
            // Rebuild pattern: the old children are kept aside and the collection is nulled so
            // ChildElements starts empty. A matching TextUIElement is then taken from the old list
            // and reused instead of allocated. The text is reassigned on every layout, so a
            // renamed group shows its new text.
            UIElementsCollection oldChildElements = this.ChildElements;
            this.childElementsCollection = null;

            Rectangle rcAvailable = this.RectInsideBorders;

            TextUIElement textElement = (TextUIElement)UIElement.ExtractExistingElement(oldChildElements, typeof(TextUIElement), true);

            if (textElement == null)
                textElement = new TextUIElement(this, this.Group.Text);
            else
                textElement.Text = this.Group.Text;

            textElement.Rect = rcAvailable;

            this.ChildElements.Add(textElement);
        }

        #endregion
        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Appearance resolution is handed entirely to the group, using this element's role.
            this.Group.ResolveHeaderAppearance(ref appearance, ref requestedProps, this.UIRole);
        }

        #endregion //InitAppearance
        #region UIRole

        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get { return this.Group.HeaderUIRole; }
        }

        #endregion //UIRole
        #region Private Properties
        private PopupGalleryAgent GalleryAgent
        {
            get { return this.GalleryTool.MenuAgent; }
        }

        private PopupGalleryTool GalleryTool
        {
            // GalleryTool and Group cast the parent to PopupGalleryGroupUIElement, so the element
            // must be created under such a parent.
            get { return ((PopupGalleryGroupUIElement)this.Parent).GalleryTool; }
        }

        private GalleryToolItemGroup Group
        {
            get { return ((PopupGalleryGroupUIElement)this.Parent).Group; }
        }
        #endregion //Private Properties
    }

    /// <summary>
    /// A UIElement representing the group area.
    /// </summary>
    public class PopupGalleryGroupItemAreaUIElement : UIElement
    {
        public PopupGalleryGroupItemAreaUIElement(UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Clipping both itself and its children keeps items that straddle the area's edge from
        /// drawing outside it.
        /// </summary>
        protected override bool ClipChildren { get { return true; } }
        protected override bool ClipSelf { get { return true; } }

        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.Group.ResolveItemAreaAppearance(ref appearance, ref requestedProps, this.UIRole);
        }

        #endregion //InitAppearance
        #region PositionChildElements

        /// <summary>
        /// Flow layout: items are placed left to right, starting inset by the group area padding
        /// and the item padding. An item spanning several columns is widened. When an item would
        /// overflow the right edge and the row already holds something, layout moves to a new row
        /// and retries the same item. Only items that intersect the clip rectangle get an element,
        /// reused from the old children by matching item context.
        /// </summary>
        protected override void PositionChildElements()
        {
            UIElementsCollection oldChildElements = this.ChildElements;
            this.childElementsCollection = null;

            Rectangle rcAvailable = this.RectInsideBorders;
            Rectangle rcClipRect = this.ClipRect;

            Margins groupItemAreaPadding = this.GalleryTool.GroupItemAreaPadding;
            Margins itemPadding = this.GalleryTool.ItemPadding;
            Size itemSize = this.GalleryTool.ItemSizeInDropDownResolved;

            Point nextLocation = rcAvailable.Location;
            nextLocation.Offset(groupItemAreaPadding.Left, groupItemAreaPadding.Top);
            nextLocation.Offset(itemPadding.Left, itemPadding.Top);

            int itemsInRow = 0;

            for (int i = 0; i < this.Group.Items.Count; i++)
            {
                GalleryToolItem galleryItem = this.Group.Items[i];

                Rectangle rect = new Rectangle(nextLocation, itemSize);

                if (galleryItem.ColumnSpan > 1)
                {
                    // add the width and separating margin for each item
                    rect.Width = itemSize.Width * galleryItem.ColumnSpan;
                    // Widths for a span: an item width of 40, padding of 2 on each side and
                    // ColumnSpan 3 give 120 + 4 * 2 = 128, which covers three cells plus the two
                    // gaps between them.
                    rect.Width += (itemPadding.Left + itemPadding.Right) * (galleryItem.ColumnSpan - 1);
                }

                // perform line breaking
                if (itemsInRow > 0 && rect.Right + itemPadding.Right + groupItemAreaPadding.Right > rcAvailable.Right)
                {
                    // The new row starts at the left edge inset by both paddings, below the
                    // current item by the item padding's Height. The i-- and continue process the
                    // same item again on that row. The itemsInRow > 0 test places an item wider
                    // than the area alone on its row instead of wrapping it forever.
                    nextLocation = new Point(rcAvailable.X + itemPadding.Left + groupItemAreaPadding.Left, rect.Bottom + itemPadding.Height);
                    i--;
                    itemsInRow = 0;
                    continue;
                }
                    
                // Counts the columns occupied in the current row; only whether it is above zero is
                // tested.
                itemsInRow += galleryItem.ColumnSpan;

                // Items outside the clip rectangle get no element, so items scrolled out of view
                // have no UI element until layout runs again.
                if (rcClipRect.IntersectsWith(rect))
                {
                    PopupGalleryItemUIElement itemElement = (PopupGalleryItemUIElement)UIElement.ExtractExistingElement(oldChildElements, typeof(PopupGalleryItemUIElement), true, galleryItem);

                    if (itemElement == null)
                        itemElement = new PopupGalleryItemUIElement(this, galleryItem);

                    itemElement.Rect = rect;
                    this.ChildElements.Add(itemElement);
                }

                // The next item starts after this item's right padding and the next item's left
                // padding: a right edge of 50 with padding of 2 and 2 gives 54.
                nextLocation = new Point(rect.Right + itemPadding.Left + itemPadding.Right, nextLocation.Y);
            }
        }

        #endregion //PositionChildElements
        #region GalleryTool

        internal PopupGalleryTool GalleryTool
        {
            get { return ((PopupGalleryGroupUIElement)this.Parent).GalleryTool; }
        }

        #endregion //GalleryTool
        #region Group

        internal GalleryToolItemGroup Group
        {
            get { return ((PopupGalleryGroupUIElement)this.Parent).Group; }
        }

        #endregion //Group
        #region UIRole

        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get { return this.Group.ItemAreaUIRole; }
        }

        #endregion //UIRole 
    }

    /// <summary>
    /// Formatted text element for an item's description; it takes its appearance from the parent
    /// item element.
    /// </summary>
    public class PopupGalleryItemDescriptionUIElement : Infragistics.Win.FormattedLinkLabel.FormattedTextUIElement
    {
        private GalleryItemUIElementBase parent;

        public PopupGalleryItemDescriptionUIElement(GalleryItemUIElementBase parent)
            : base(parent)
        {
            this.parent = parent;
        }

        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Bold is forced off and the flag is cleared before the parent resolves, so the
            // description never picks up a bold font from the item.
            if ((requestedProps & AppearancePropFlags.FontBold) != 0)
            {
                appearance.FontData.Bold = DefaultableBoolean.False;
                requestedProps &= ~AppearancePropFlags.FontBold;
            }

            // The parent item element fills the remaining properties before the base
            // formatted-text defaults are applied.
            this.parent.InitAppearanceInternal(ref appearance, ref requestedProps);

            base.InitAppearance(ref appearance, ref requestedProps);
            
            // Cache the appearance props so we don't have to calculate them again.
            requestedProps &= ~(AppearancePropFlags)0x3E00008L;
        }

        #endregion //InitAppearance
    }

    /// <summary>
    /// A UIElement representing the image inside the item.
    /// </summary>
    public class PopupGalleryItemImageUIElement : UIElement
    {
        /// <summary>
        /// The item is stored as the primary context; the Item property reads it back.
        /// </summary>
        internal PopupGalleryItemImageUIElement(UIElement parent, GalleryToolItem item)
            : base(parent)
        {
            this.PrimaryContext = item;
        }

        public override UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.Rounded1; }
        }

        protected override bool ClipSelf { get { return true; } }

        #region InitAppearance

        /// <summary>
        /// Resolves the image, its horizontal alignment and its vertical alignment from the item,
        /// using the parent's active, selected and hover state. Whichever of the three the item
        /// resolved is cleared from requestedProps. Everything still requested goes to the image
        /// highlight resolution, which sees the hover state only when the selection display style
        /// is HighlightImageOnly.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // we get the full set of available settings
            AppearancePropFlags requestedItemProps = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image;

            AppearancePropFlags availableProps = requestedItemProps;

            bool isActive;
            bool isSelected;
            bool isCursorOverImageUIElement;
            ((GalleryItemUIElementBase)this.Parent).GetStateFlags(out isActive, out isSelected, out isCursorOverImageUIElement);

            // get item settings first
            this.Item.ResolveAppearance(ref appearance, ref requestedItemProps, this.UIRole, this.Group, isCursorOverImageUIElement, isSelected, isActive);

            // keep only the properties which have been initialized by the item
            availableProps &= ~requestedItemProps;

            // these properties are no longer requested
            requestedProps &= ~availableProps;

            // The hover argument is true only when the cursor is over the image and the item
            // highlights just its image.
            this.Item.ResolveImageHighlightAppearance(ref appearance, ref requestedProps, this.UIRole, this.Group, isCursorOverImageUIElement && this.DisplayImageSelected);
        }

        #endregion //InitAppearance

        public override Region Region
        {
            get
            {
                // The region is built from Rect in the rounded border shape, so the element's area
                // follows its border.
                return DrawUtility.CreateBorderRegion(Rect, BorderStyle);
            }
        }

        #region UIRole

        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                // The role comes from the manager's image highlight role, or is null without a
                // manager.
                UltraToolbarsManager manager = this.GalleryTool.ToolbarsManager;

                if ( manager != null )
                    return StyleUtils.GetRole( manager, StyleUtils.Role.PopupGalleryItemImageHighlight );

                return null;
            }
        }

        #endregion //UIRole

        #region PositionChildElements

        // position the image inside of the available client area of the item element
        protected override void PositionChildElements()
        {
            // Resolves the image through this element's own InitAppearance and takes it from the
            // large or small image list, depending on UseLargeImagesInItems. When an image is
            // found, a single ImageUIElement is reused or created, given the tool's color maps,
            // and placed inside the resolved image padding. With no image the element has no
            // children.
            UIElementsCollection oldChildElements = this.ChildElements;
            this.childElementsCollection = null;

            Rectangle rcAvailable = this.RectInsideBorders;

            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags propFlags = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image;

            Image image = null;

            this.InitAppearance(ref appearance, ref propFlags);

            if (appearance.Image != null)
            {
                if (this.GalleryTool.UseLargeImagesInItems)
                    image = appearance.GetImage(this.GalleryTool.ToolbarsManager.ImageListLargeResolved);
                else
                    image = appearance.GetImage(this.GalleryTool.ToolbarsManager.ImageListSmallResolved);
            }

            if (image != null)
            {
                ImageUIElement imageElement = (ImageUIElement)UIElement.ExtractExistingElement(oldChildElements,
                    typeof(ImageUIElement), true);

                if (imageElement == null)
                    imageElement = new ImageUIElement(this, image);
                else
                    imageElement.Image = image;

                // Only use colormaps in the gallery items when anything but the colors are modified (since we handle color remaps manually elsewhere)
                imageElement.ColorMaps = this.GalleryTool.GetColorRemapTable(appearance.Image, true, false);

                // apply padding
                Rectangle padRect = rcAvailable;
                Margins padding = GalleryToolItemSettings.ResolveImagePadding(this.GalleryTool, this.Group, this.Item);

                // The image rectangle is moved by the left and top padding and shrunk by the
                // padding's Width and Height.
                padRect.X += padding.Left;
                padRect.Y += padding.Top;
                padRect.Width -= padding.Width;
                padRect.Height -= padding.Height;

                imageElement.Rect = padRect;

                this.ChildElements.Add(imageElement);
            }
        }

        #endregion //PositionChildElements

        #region Private Properties

        private bool DisplayImageSelected
        {
            get
            {
                // True only when the resolved selection display style is HighlightImageOnly.
                return GalleryToolItemSettings.ResolveSelectionDisplayStyle(GalleryTool, Group, Item) == SelectionDisplayStyle.HighlightImageOnly;
            }
        }
        #endregion //Private Properties

        #region Private Internal helper properties

        /// <summary>
        /// Null when the primary context is not a GalleryToolItem.
        /// </summary>
        public GalleryToolItem Item
        {
            get { return this.PrimaryContext as GalleryToolItem; }
        }

        private PopupGalleryTool GalleryTool
        {
            get { return ((GalleryItemUIElementBase)this.Parent).GalleryTool; }
        }

        private GalleryToolItemGroup Group
        {
            get { return ((GalleryItemUIElementBase)this.Parent).Group; }
        }

        #endregion //Private Internal helper properties
    }

    /// <summary>
    /// A UIElement for the GalleryToolItem in the top dropdown.
    /// </summary>
    public class PopupGalleryItemUIElement : GalleryItemUIElementBase
    {
        /// <summary>
        /// Cached nearest PopupGalleryGroupAreaUIElement ancestor, looked up on the first use of
        /// GroupAreaElement.
        /// </summary>
        private PopupGalleryGroupAreaUIElement groupAreaElement;

        internal PopupGalleryItemUIElement(UIElement parent, GalleryToolItem item)
            : base(parent, item)
        {
        }

        /// <summary>
        /// Does nothing unless the item can be activated. It then marks the drop-down item area's
        /// children dirty, so every item element is repositioned on the next layout pass.
        /// </summary>
        protected override void ActivateItem()
        {
            if (this.CanActivate)
            {
                this.Group.SetActiveItem(this.Item, this.GalleryTool, this.ItemLocation);

                // make sure the descendents of the item area element are recalculated
                this.GalleryTool.DropDownItemAreaUIElement.DirtyChildElements();
            }
        }

        protected internal override PopupGalleryTool GalleryTool 
        { 
            get { return ((PopupGalleryGroupItemAreaUIElement)this.Parent).GalleryTool; } 
        }

        protected internal override GalleryToolItemGroup Group 
        { 
            get { return ((PopupGalleryGroupItemAreaUIElement)this.Parent).Group; } 
        }

        protected internal override bool IgnoreMouseEvents
        {
            // Mouse handling follows the ancestor group area's IgnoreMouseEvents setting.
            get { return this.GroupAreaElement.IgnoreMouseEvents; }
        }

        public override GalleryArea ItemLocation
        {
            get { return GalleryArea.DropDown; }
        }

        /// <summary>
        /// The position is stored on the shared group area element, so all items in the drop-down
        /// share one remembered mouse position. When no such ancestor exists, the base storage is
        /// used.
        /// </summary>
        protected internal override Point LastMousePosition
        {
            get 
            {
                if (null == this.GroupAreaElement)
                    return base.LastMousePosition;

                return this.GroupAreaElement.LastMousePosition; 
            }
            set 
            {
                if (null == this.GroupAreaElement)
                    base.LastMousePosition = value;
                else
                    this.GroupAreaElement.LastMousePosition = value; 
            }
        }

        internal override bool ShowText
        {
            get
            {
                return this.GalleryTool.ShowItemTextInDropDown;
            }
        }

        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get { return this.Item.DropDownUIRole; }
        }

        /// <summary>
        /// Returns the element of the next or previous item, or null when the popup is closed or no
        /// item exists in that direction. Inside the group it steps by index. At a group edge it
        /// searches the visible groups in that direction, skipping empty ones, and takes the first
        /// item (forward) or the last item (backward). For groups A [a0, a1], B [] and C [c0],
        /// forward from a1 gives index 2, out of range; B is skipped and c0 is returned.
        /// </summary>
        private GalleryItemUIElementBase GetRelativeItem(bool forward)
        {
            if (false == this.GalleryTool.IsOpen)
                return null;

            GalleryToolItemGroup currentGroup = this.Group;
            int offset = forward ? 1 : -1;

            int index = currentGroup.Items.IndexOf(this.Item) + offset;
            GalleryToolItem relItem;

            if (0 <= index && index < currentGroup.Items.Count)
            {
                relItem = currentGroup.Items[index];
            }
            else
            {
                // get all groups
                List<GalleryToolItemGroup> allGroups = this.GalleryTool.GetAllVisibleGroups();

                //find the next visible, non-empty group
                index = allGroups.IndexOf(currentGroup) + offset;
                while (
                    0 <= index &&
                    index < allGroups.Count &&
                    allGroups[index].Items.Count == 0)
                    index += offset;

                if (0 > index || index >= allGroups.Count)
                    return null;

                currentGroup = allGroups[index];

                relItem = currentGroup.Items[forward ? 0 : (currentGroup.Items.Count - 1)];
            }

            // The item is scrolled into view first, because layout only creates elements for items
            // inside the clip rectangle.
            relItem.BringIntoView(
                this.GalleryTool,
                currentGroup,
                GalleryArea.DropDown);

            // Ensure that all descendants are valid before we go looking for the UIElement
            this.GalleryTool.DropDownItemAreaUIElement.VerifyChildElements();

            // The element lookup runs only after VerifyChildElements has rebuilt the layout for
            // the new scroll position.
            return (GalleryItemUIElementBase)relItem.GetUIElement(this.GalleryTool, currentGroup, GalleryArea.DropDown);
        }

        internal PopupGalleryGroupAreaUIElement GroupAreaElement
        {
            get
            {
                if (null == this.groupAreaElement)
                    this.groupAreaElement = (PopupGalleryGroupAreaUIElement)this.GetAncestor(typeof(PopupGalleryGroupAreaUIElement));

                return this.groupAreaElement; 
            }
        }
    }

    /// <summary>
    /// Menu item element that hosts the gallery inside the popup. The constructor registers it as
    /// the tool's drop-down item area, and its layout puts an optional filter bar at the top and
    /// the group area below. It resolves no appearance of its own and swallows mouse-up.
    /// </summary>
    public class PopupGalleryMenuItemUIElement : PopupMenuItemUIElement
    {
        /// <summary>
        /// These constants hold the same values that the BorderSides and BorderStyle overrides
        /// return.
        /// </summary>
        internal const Border3DSide ElementBorderSides = Border3DSide.All;
        internal const UIElementBorderStyle ElementBorderStyle = UIElementBorderStyle.None;

        internal PopupGalleryMenuItemUIElement(UIElement parent, GalleryToolMenuItem galleryToolMenuItem)
            : base(parent, galleryToolMenuItem)
        {
            // Register this element as the drop down item area of the gallery tool as soon as it is created.
            this.PrimaryContext = galleryToolMenuItem;
            // GalleryTool is reached through PrimaryContext, so the context has to be set on the
            // line above before this registration can read the tool.
            this.GalleryTool.DropDownItemAreaUIElement = this;
        }

        public override Border3DSide BorderSides
        {
            get { return Border3DSide.All; }
        }

        public override UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.None; }
        }

        protected override bool ClipChildren { get { return true; } }

        protected override bool ClipSelf { get { return false; } }

        #region DrawBackColor

        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // Only the invalid rectangle is filled with the back color, not the whole element.
            drawParams.DrawBackColor(drawParams.InvalidRect);
        }

        #endregion //DrawBackColor
        #region DrawBorders
        
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            drawParams.DrawBorders();
        }

        #endregion //DrawBorders
        #region DrawImageBackground

        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            drawParams.DrawImageBackground();
        }

        #endregion //DrawImageBackground     

        #region InitAppearance

        /// <summary>
        /// Resolves nothing and clears no flags, so every requested property is left for other
        /// resolution.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
        }

        #endregion //InitAppearance 

        #region OnMouseUp

        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
            // Reports every mouse-up as handled without calling the base, so the base menu item's
            // mouse-up handling never runs.
            return true;
        }

        #endregion OnMouseUp
        #region OnMouseLeave

        /// <summary>
        /// When the pointer leaves, the active drop-down item is cleared before the base handling
        /// runs.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            // Deactivate the current item.
            this.GalleryTool.ClearActiveItem(true, GalleryArea.DropDown);

            base.OnMouseLeave();
        }

        #endregion OnMouseLeave

        #region PositionChildElements
        /// <summary>
        /// When ShowFilterBarResolved is true, the filter bar takes the top FilterBarHeight pixels
        /// and is stored on the tool; the group area gets the rest. For 300 available pixels and a
        /// filter bar of 24, the group area starts 24 lower and is 276 tall. With no filter bar,
        /// filterBarRect stays empty with height 0, and the group area fills everything. The filter
        /// bar is added to the children after the group area.
        /// </summary>
        protected override void PositionChildElements()
        {
            UIElementsCollection oldChildElements = this.ChildElements;
            this.childElementsCollection = null;

            Rectangle rcAvailable = this.RectInsideBorders;

            PopupGalleryFilterBarUIElement filterBarElement = null;
            Rectangle filterBarRect = Rectangle.Empty;

            PopupGalleryTool galleryTool = this.GalleryTool;

            if (galleryTool.ShowFilterBarResolved)
            {
                filterBarElement = (PopupGalleryFilterBarUIElement)UIElement.ExtractExistingElement(oldChildElements, typeof(PopupGalleryFilterBarUIElement), true);

                if (filterBarElement == null)
                    filterBarElement = new PopupGalleryFilterBarUIElement(this);

                // The tool is handed the filter bar element again on every layout.
                galleryTool.FilterBarUIElementInternal = filterBarElement;

                filterBarRect = rcAvailable;
                filterBarRect.Height = galleryTool.FilterBarHeight;

                filterBarElement.Rect = filterBarRect;
            }

            PopupGalleryGroupAreaUIElement groupAreaElement = (PopupGalleryGroupAreaUIElement)UIElement.ExtractExistingElement(
                oldChildElements, typeof(PopupGalleryGroupAreaUIElement), true);

            // The group area is reused from the old children, or created once with this element's
            // tool and gallery menu item.
            if (null == groupAreaElement)
                groupAreaElement = new PopupGalleryGroupAreaUIElement(this, galleryTool, (GalleryToolMenuItem)this.MenuItem);

            Rectangle rectGrpArea = rcAvailable;
            rectGrpArea.Y += filterBarRect.Height;
            rectGrpArea.Height -= filterBarRect.Height;

            groupAreaElement.Rect = rectGrpArea;
            this.ChildElements.Add(groupAreaElement);


            // position filterbar element
            if (filterBarElement != null)
                this.ChildElements.Add(filterBarElement);
        }

        /// <summary>
        /// Reparents the element and rebinds its context, so an existing element can serve another
        /// gallery menu item. Unlike the constructor, it does not register the element as the
        /// drop-down item area.
        /// </summary>
        internal void InitializeElement(GalleryToolMenuItem galleryTool, UIElement parentElement)
        {
            this.SetParent(parentElement);
            this.PrimaryContext = galleryTool;
        }

        #endregion

        #region GalleryToolMenuItem

        /// <summary>
        /// The new modifier hides the base member of the same name; the value is null when the
        /// context is not a GalleryToolMenuItem.
        /// </summary>
        internal new GalleryToolMenuItem GalleryToolMenuItem
        {
            get { return this.PrimaryContext as GalleryToolMenuItem; }
        }

        #endregion //GalleryToolMenuItem
        #region GalleryTool

        internal PopupGalleryTool GalleryTool
        {
            // The gallery tool is reached through the bound menu item, so it changes whenever
            // InitializeElement rebinds the context.
            get { return this.GalleryToolMenuItem.GalleryTool; }
        }

        #endregion //GalleryTool
    }
}
