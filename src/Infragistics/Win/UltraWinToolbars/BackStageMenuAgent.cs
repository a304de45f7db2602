/*
 * Shows an Office-style backstage view for a ribbon's application menu. Outside design mode,
 * DropDown sizes a new BackStageViewControl to fill the dock container below the ribbon tab row
 * and adds it to that container's controls. It also clears the selected ribbon tab, and
 * PerformUpdatesAfterDropDownClose later puts back that tab and the container's sizes. Events go
 * in order: a cancelable BeforeApplicationMenu2010Displayed, the backstage before and after
 * drop-down events, then AfterApplicationMenu2010Displayed; closing fires a cancelable
 * BeforeApplicationMenu2010Closed and then AfterApplicationMenu2010Closed. Arrow, Tab, Enter and
 * Space go to a lazily created nested KeyboardNavigationManager, which remembers a focused item
 * per menu level and turns each key into an ordered list of KeyAction steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// BackStageMenuAgent child class to handle UI operations related to changes in Backstage menu implementation
    /// </summary>
    internal class BackStageMenuAgent : ApplicationMenuAgentBase 
	{
        /// <summary>
        /// Supplies the nested automation stub, which reports this agent as a Menu named after the
        /// file menu button caption.
        /// </summary>
        protected override MenuAgentBase.MenuAgentBaseUiaProviderStub CreateUIAutomationStub()
        {
            return new BackStageMenuAgentUiaProviderStub(this);
        }

        /// <summary>
        /// Receives the size worked out by CalculateRequiredDropDownSize when GetPopupControl
        /// builds a view; that view's Size is set from it.
        /// </summary>
        private Size preferredSize;
        /// <summary>
        /// Button rectangle from the latest DropDown call, in ribbon container coordinates. Outside
        /// design mode its Bottom is only the fallback top of the popup, used when no ribbon tab
        /// area element is found.
        /// </summary>
        private Rectangle fileMenuButtonRect = Rectangle.Empty;
        /// <summary>
        /// Container size captured when the backstage opens. After close it is put back only if the
        /// container still has the size held in autoSizedContainerSize.
        /// </summary>
        private Size originalSizeOfContainer = Size.Empty;

        /// <summary>
        /// Container size right after the application menu's MinimumFormSize was applied. If the
        /// user resizes while the backstage is open, the sizes no longer match and the new size is
        /// kept after close.
        /// </summary>
        private Size autoSizedContainerSize = Size.Empty;
        /// <summary>
        /// Container MinimumSize from before opening. It is put back after every non-design-mode
        /// close.
        /// </summary>
        private Size originalMinSizeOfContainer = Size.Empty; 
        /// <summary>
        /// Ribbon tab that was selected when the backstage opened. Selection is cleared while open
        /// and given back to this tab only if no other tab was selected in the meantime.
        /// </summary>
        private Infragistics.Win.UltraWinTabs.ITabItem lastSelectedTab;

        /// <summary>
        /// Fallback preferred size (500 x 400) when there is no dock container or toolbars manager.
        /// </summary>
        private Size MIN_BACKSTAGE_CONTAINER_SIZE = new Size(500, 400);
        /// <summary>
        /// Created on first use of KeyNavigationManager and disposed in OnDispose, which also
        /// unhooks its event handlers.
        /// </summary>
        private BackStageMenuAgent.KeyboardNavigationManager keyNavigationManager;
        /// <summary>
        /// True only while CalculateRequiredDropDownSize re-lays out the ribbon; read through
        /// IsCalculatingDropDownSize.
        /// </summary>
        private bool isCalculatingDropDownSize = false;

        internal BackStageMenuAgent(ApplicationMenu2010 fileMenu) : base(fileMenu) { }

        /// <summary>
        /// Only preferredSize carries a result: the container's client area minus the rounded
        /// border on both sides, and from the bottom of the ribbon tab row down to the client
        /// bottom minus one border. Example: client 1000 x 700, tab row bottom 120, border 4 gives
        /// 992 x 576. The other three outputs are always zero.
        /// </summary>
        internal override void CalculateRequiredDropDownSize(out Size minSize, out Size preferredMinSize, out Size preferredSize, out Size maxSize)
        {
            Control container = this.ContainerControl;
            preferredSize = MIN_BACKSTAGE_CONTAINER_SIZE;
            // Zero is written before the early returns, so callers get defined outputs even with
            // no container or toolbars manager.
            maxSize = minSize = preferredMinSize = new Size(0, 0);
            if (container == null)
                return;

            UltraToolbarsManager tbManager = this.ToolbarsManager;
            if (tbManager == null)
                return;

            Size preferredMinFormSize = MIN_BACKSTAGE_CONTAINER_SIZE;

            bool maximized = false;
            if (container is Form && !tbManager.IsDesignMode)
            {
                ApplicationMenu2010 applicationMenu = this.ApplicationMenu2010;
                if (applicationMenu != null)
                    preferredMinFormSize = applicationMenu.MinimumFormSize;

                maximized = (((Form)container).WindowState == FormWindowState.Maximized);
            }

            Ribbon ribbon = this.FileMenu.Ribbon;

            // The earlier value is saved and put back in finally, so nested calls keep the flag
            // right and an exception during layout cannot leave it set.
            bool saveValue = isCalculatingDropDownSize;
            try
            {
                isCalculatingDropDownSize = true;

                // Dirtying and then verifying forces the ribbon to lay out now, so the element
                // rectangles measured below are current.
                ribbon.UIElement.DirtyChildElements();
                ribbon.UIElement.VerifyChildElements();

                // The tab item area rectangle is taken from the ribbon element's own control and
                // mapped into the container's client coordinates through screen coordinates.
                UIElement tabAreaElement = ribbon.GetRibbonElement(typeof(RibbonTabItemAreaUIElement)) as RibbonTabItemAreaUIElement;
                
                Rectangle ribbonRect = Rectangle.Empty;

                if (tabAreaElement != null)
                    ribbonRect = GetElementRectRelativeToContainer(tabAreaElement, container);
                else
                {
                    // Fallback when no tab item area element exists: the whole ribbon area
                    // rectangle is used as is, its height is set to one tab row and it is moved
                    // down by the caption height, so its Bottom lands at the bottom of the tab
                    // row.
                    UIElement ribbonUIElement = ribbon.GetRibbonElement(typeof(RibbonAreaUIElement));
                    if (ribbonUIElement != null)
                    {
                        ribbonRect = ribbonUIElement.Rect;
                        ribbonRect.Height = ribbon.Metrics.TabItemAreaElementHeight;
                        ribbonRect.Y += ribbon.Metrics.CaptionAreaHeight;
                    }
                }

                // The Office2013 style replaces the manager's rounded border width with 1 pixel,
                // both here and when the popup is placed in DropDown, so size and location stay
                // consistent.
                int roundedFormBorder = tbManager.RoundedFormBorderWidth;
                if (tbManager.StyleResolved == ToolbarStyle.Office2013)
                    roundedFormBorder = 1;
                Size containerClientAreaSize = container.ClientSize;


                // note - we use ribbonRect.Bottom instead of fileMenuButtonRect.Bottom because the file menu button may be located above the backstage's 
                // popup placement point such that it would be clipped off. We can't use Anchor = AnchorStyles.None because that will discard any offset 
                // the drop down had at the time in cases where the drop down size gets recalculated.
                int preferredMinHeight = ((containerClientAreaSize.Height - ribbonRect.Bottom) - roundedFormBorder);

                // Width takes the border off both sides, which matches the popup's X of one border
                // width set in DropDown.
                preferredSize = new Size(containerClientAreaSize.Width - (2 * roundedFormBorder), preferredMinHeight);
            }
            finally
            {
                isCalculatingDropDownSize = saveValue;
            }
        }

        /// <summary>
        /// Cancels any delayed submenu drop-downs that are pending on the navigation menu's items.
        /// </summary>
        internal override void CancelPendingSubmenuDropDowns()
        {
            MenuAgentBase.CancelPendingDropDowns(this.ApplicationMenu2010.NavigationMenu.MenuItems);
        }

        /// <summary>
        /// A tool counts as part of this menu only when it is owned directly by the application
        /// menu's navigation menu; null is never contained.
        /// </summary>
        internal override bool ContainsTool(ToolBase tool)
        {
            if (tool == null)
                return false;

            return tool.OwnerIsApplicationMenu2010NavigationMenu;
        }

        /// <summary>
        /// The plain overload always resets the active content tool to the backstage default before
        /// showing.
        /// </summary>
        internal override void DropDown(Rectangle fileMenuButtonRect) {  this.DropDown(fileMenuButtonRect, true); }
        /// <summary>
        /// Acts as a toggle: a call while open or opening closes the backstage instead. Outside
        /// design mode the popup is placed into the dock container; in design mode the base
        /// screen-positioned drop down is used below the file menu button.
        /// </summary>
        internal void DropDown(Rectangle fileMenuButtonRect, bool resetActiveContentTool)
        {
            this.fileMenuButtonRect = fileMenuButtonRect;
            // Only the button rectangle is updated on this path; nothing is shown, and no
            // displayed events fire.
            if (this.IsOpen || this.IsOpening)
            {
                this.CloseDropDown(false);

                return;
            }

            // Get the container of the ApplicationMenuDropDown
            Control container = this.ContainerControl;
            if (container == null)
                return;

            Ribbon ribbon = this.FileMenu.Ribbon;
            Control ribbonContainer = ribbon.RibbonContainer;
            if (ribbonContainer == null)
                return;

            // The active content tool is passed to the Before event so handlers can see it or swap
            // it for another one.
            PopupToolBase activeContentTool = null;

            NavigationMenu nm = this.ApplicationMenu2010.NavigationMenu;
            if (nm != null)
            {
                if (resetActiveContentTool)
                   this.ApplicationMenu2010.BackStageManager.AssignDefaultContentTool();

                activeContentTool = nm.ActiveContentTool;
            }

            BeforeApplicationMenu2010DisplayedEventArgs displayedArgs = new BeforeApplicationMenu2010DisplayedEventArgs(activeContentTool);

            if (this.ToolbarsManager != null)
                this.ToolbarsManager.FireEvent(ToolbarEventIds.BeforeApplicationMenu2010Displayed, displayedArgs);

            // A cancel stops here, before the tab selection, container sizes or popup are touched;
            // the default content tool may already have been reassigned.
            if (displayedArgs.Cancel)
                return;

            // Applies a replacement content tool chosen by an event handler, but only when a
            // navigation menu exists.
            if (displayedArgs.ActiveContentTool != activeContentTool && nm != null)
                nm.ActiveContentTool = displayedArgs.ActiveContentTool;

            // Contents are refreshed after the event, so a content tool switched by a handler is
            // shown.
            this.ApplicationMenu2010.RefreshDropDownContents();
            
            // The selected tab is saved and cleared so no tab shows as selected while the
            // backstage covers the ribbon body; PerformUpdatesAfterDropDownClose restores it.
            lastSelectedTab = ribbon.TabManager.SelectedTabItem;
            ribbon.TabManager.SelectedTabItem = null;

            // An open auto-hide ribbon popup is closed so it does not stay on top of the
            // backstage.
            if (ribbon.IsAutoHidePopupOpen)
                ribbon.AutoHideMenuAgent.CloseDropDown(false);

            if (!this.ToolbarsManager.IsDesignMode)
            {
                // Sizes are captured before MinimumSize is raised, because raising it can grow the
                // container; autoSizedContainerSize then records the size after that growth.
                originalSizeOfContainer = container.Size;
                originalMinSizeOfContainer = container.MinimumSize;

                if (container is Form && this.ApplicationMenu2010 != null)
                {
                    container.MinimumSize = this.ApplicationMenu2010.MinimumFormSize;
                }


                autoSizedContainerSize = container.Size;

                BackStageManager manager = this.ApplicationMenu2010.BackStageManager;
                manager.FireBeforeDropDownEvents(nm.ActiveContentTool); 

                // Popup top falls back to the file menu button's bottom. It moves to the bottom of
                // the tab item area if that element exists, or else to the tab area top plus one
                // tab row height.
                int bottom = fileMenuButtonRect.Bottom;

                UIElement tabAreaElement = ribbon.GetRibbonElement(typeof(RibbonTabItemAreaUIElement));
                if (tabAreaElement != null)
                {
                    Rectangle tabAreaRectInClientCoordinates = GetElementRectRelativeToContainer(tabAreaElement, container);
                    bottom = tabAreaRectInClientCoordinates.Bottom;
                }
                else
                {

                    tabAreaElement = ribbon.GetRibbonElement(typeof(RibbonTabAreaUIElement));
                    if (tabAreaElement != null)
                    {
                        Rectangle tabAreaRectInClientCoordinates = GetElementRectRelativeToContainer(tabAreaElement, container);
                        bottom = tabAreaRectInClientCoordinates.Top + ribbon.Metrics.TabItemAreaElementHeight;
                    }
                }

                int roundedFormBorder = this.ToolbarsManager.RoundedFormBorderWidth;
                if (ribbon.ToolbarsManager.StyleResolved == ToolbarStyle.Office2013)
                    roundedFormBorder = 1;
                // Example: border width 4 and a tab row ending at y = 120 place the popup at (4,
                // 120) in the container's client coordinates.
                Point location = new Point(roundedFormBorder, bottom);

                // Each open builds a new view control, sized by CalculateRequiredDropDownSize.
                PopupControlBase popupControl = this.GetPopupControl();
                popupControl.Location = location;
                // Anchoring on all four sides makes the backstage grow and shrink with the
                // container while it is open, keeping its location offset.
                popupControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;

                // PopupControl must be assigned before the control is added, because IsOpen
                // reports open only when this control is among the container's children.
                this.PopupControl = popupControl;

                // Notify the manager that a popup has been opened.
                this.ToolbarsManager.PopupManager.PopupOpened(this, null);

                // Add the popup to the Z-Order
                container.Controls.Add(popupControl);
                // Brought to the front so it covers the container's other children, including
                // docked areas below the ribbon.
                popupControl.BringToFront();

                manager.FireAfterDropDownEvents(nm.ActiveContentTool); 
                // The ribbon's elements are dirtied again so it repaints in its open state, with
                // no tab selected.
                ribbon.UIElement.DirtyChildElements(true);
            }
            else
            {
                // if we are in the designer, position the drop down below the Application Menu Button.
                Rectangle popupOrigin = ribbonContainer.RectangleToScreen(fileMenuButtonRect);

                Point screenLocation = new Point(popupOrigin.Left, popupOrigin.Bottom);

                ToolbarStyle resolvedStyle = ToolbarsManager.StyleResolved;

                // For ScenicRibbon, Office2010 and Office2013 the exclusion rectangle is the
                // button itself with its height clamped at zero or more; Office2010 also shifts
                // the popup left by the button's offset from the border. Other styles move the
                // popup by OffsetFromButton and make the exclusion rectangle taller.
                switch (resolvedStyle)
                {
                    case (ToolbarStyle.ScenicRibbon):
                    case (ToolbarStyle.Office2010):
                    case (ToolbarStyle.Office2013):
                        popupOrigin.Size = new Size(popupOrigin.Width, Math.Max(0, popupOrigin.Height));
                        if (resolvedStyle == ToolbarStyle.Office2010)
                            screenLocation.X -= ApplicationMenu2010.FileMenuButtonOffsetFromLeftBorder;
                        break;

                    default:
                        Point appMenuButtonOffsetFromButton = this.ApplicationMenu2010.OffsetFromButton;
                        screenLocation.Offset(appMenuButtonOffsetFromButton.X, appMenuButtonOffsetFromButton.Y);
                        // Example: button height 22, offset Y 3 and a tab row of 25 give an
                        // exclusion height of 50; a negative sum is clamped to 0.
                        popupOrigin.Size = new Size(popupOrigin.Width, Math.Max(0, popupOrigin.Height + appMenuButtonOffsetFromButton.Y + ribbon.Metrics.TabItemAreaElementHeight));
                        break;
                }

                // Base drop down in screen coordinates, placed below the exclusion rectangle; the
                // last argument is false while the toolbars manager is customizing.
                this.DropDown(container, screenLocation, popupOrigin, DropDownPosition.BelowExclusionRect, false, true, false, !this.ToolbarsManager.Customizing);
                
                // With the Office2013 display style the ribbon is laid out again right away after
                // the design-time drop down.
                if (this.ApplicationMenu2010.DisplayStyleResolved == ApplicationMenu2010DisplayStyle.Office2013)
                {
                    UIElement ribbonElement = ribbon.UIElement;

                    if (null != ribbonElement)
                    {
                        ribbonElement.DirtyChildElements();

                        ribbonElement.VerifyChildElements();
                    }
                }
            }

            // We should always fire the after event even if we're in design mode.
            //
            if (this.ToolbarsManager != null)
                this.ToolbarsManager.FireEvent(ToolbarEventIds.AfterApplicationMenu2010Displayed, EventArgs.Empty);
        }

        /// <summary>
        /// Goes through screen coordinates, so it works when the element is hosted by a control
        /// other than the container, such as a ribbon drawn in a form caption.
        /// </summary>
        private static Rectangle GetElementRectRelativeToContainer(UIElement element, Control container)
        {
            Rectangle screenRect = element.Control.RectangleToScreen(element.Rect);
            return container.RectangleToClient(screenRect);
        }

        /// <summary>
        /// The backstage is drawn with no border around the drop down.
        /// </summary>
        internal override UIElementBorderStyle DropDownBorderStyle
        {
            get { return UIElementBorderStyle.None; }
        }

        /// <summary>
        /// Image size follows the navigation menu's large-images setting, choosing between the
        /// manager's large and small resolved image sizes.
        /// </summary>
        protected internal override Size GetImageBaseSize(object context)
        {
            bool useLarge = this.ApplicationMenu2010.NavigationMenu.SettingsResolved.UseLargeImagesResolved;

            if (false == useLarge)
                return this.ApplicationMenu2010.Ribbon.ToolbarsManager.ImageSizeSmallResolved;

            return this.ApplicationMenu2010.Ribbon.ToolbarsManager.ImageSizeLargeResolved;
        }

        internal override MenuItemsCollection GetMenuItems(object context) { return this.MenuItems; }

        /// <summary>
        /// Returns a new BackStageViewControl on every call and also stores the computed size in
        /// the preferredSize field; callers own the returned control.
        /// </summary>
        protected internal override PopupControlBase GetPopupControl()
        {
            BackStageViewControl backStageView = BackStageViewControl.Create(this);
            
            // set the preferred size of the BackStageView...
            Size minSize;
            Size preferredMinSize;
            Size maxSize;
            CalculateRequiredDropDownSize(out minSize, out preferredMinSize, out this.preferredSize, out maxSize);
            backStageView.Size = preferredSize;

            return backStageView;
        }

        /// <summary>
        /// Menu item width is limited by the navigation menu's resolved maximum width.
        /// </summary>
        internal override int GetWidthConstraint(object context) { return this.ApplicationMenu2010.NavigationMenu.MaxWidthResolved; }

        internal override bool HasMenuItems(object context) { return this.MenuItems.Count > 0; }

        internal override bool IncludePaddingAroundMenuItems { get { return true; } }

        /// <summary>
        /// Outside design mode, open means the popup control is currently a child of the dock
        /// container. It turns false as soon as the control is removed, or when no container or
        /// popup exists.
        /// </summary>
        internal override bool IsOpen
        {
            get
            {
                if (this.ToolbarsManager.IsDesignMode)
                    return base.IsOpen;

                Control container = this.ContainerControl;
                if (container != null && this.PopupControl != null)
                    return container.Controls.Contains(PopupControl);

                return false;
            }
        }

        /// <summary>
        /// The backstage may drop down only when the menu has at least one item.
        /// </summary>
        protected internal override bool OkToDropDown
        {
            get
            {

                return this.MenuItems.Count > 0;
            }
        }

        /// <summary>
        /// The navigation manager is disposed first so its handlers are unhooked from the toolbars
        /// manager and backstage manager before the base cleanup runs.
        /// </summary>
        protected override void OnDispose()
        {
            if (this.keyNavigationManager != null)
                this.keyNavigationManager.Dispose();

            lastSelectedTab = null;
            base.OnDispose();
        }


        protected internal override void OnMenuItemActivated(MenuItemBase item)
        {
            base.OnMenuItemActivated(item);
        }

        /// <summary>
        /// Returns true to keep the backstage open. With CausesValidationOnClose set, a live popup
        /// whose container control fails ValidateChildren stays open. Otherwise
        /// BeforeApplicationMenu2010Closed handlers decide through Cancel.
        /// </summary>
        protected internal override bool OnPopupClosing()
        {
            // We only cancel the popup if the user forced a cancelation of the validation.
            //
            if (this.ApplicationMenu2010.CausesValidationOnClose)
            {
                Control control = this.PopupControl;
                if (control.IsHandleCreated && false == control.IsDisposed)
                {
                    // Use the container control so the controls themselves can call the ValidateChildren.
                    //
                    try
                    {
                        // Validation runs through the popup's container control so the hosted
                        // controls validate as a group; a SecurityException skips validation and
                        // lets the close go on to the event.
                        ContainerControl containerControl = this.PopupControl.GetContainerControl() as ContainerControl;
                        if (null != containerControl && false == containerControl.ValidateChildren())
                            return true;
                    }
                    catch (System.Security.SecurityException)
                    {
                        // ignore - this doesn't happen on full trust
                    }
                }
            }

            BeforeApplicationMenu2010ClosedEventArgs closedArgs = new BeforeApplicationMenu2010ClosedEventArgs();

            if (this.ToolbarsManager != null)
                this.ToolbarsManager.FireEvent(ToolbarEventIds.BeforeApplicationMenu2010Closed, closedArgs);

            return closedArgs.Cancel;
        }

        /// <summary>
        /// After close, ribbon keyboard focus moves from the application menu button to the first
        /// visible tab, or to no item when no tab is visible. Then close-up events fire, the ribbon
        /// and dock container repaint, recorded control sizes are put back and
        /// AfterApplicationMenu2010Closed fires before the base handler.
        /// </summary>
        protected internal override void OnPopupClosed(object sender, System.EventArgs e)
        {
            Ribbon ribbon = this.ApplicationMenu2010 == null ? null : this.ApplicationMenu2010.Ribbon;
            RibbonItem itemWithFocus = ribbon == null ? null : ribbon.ItemWithFocus;
            if (itemWithFocus != null && itemWithFocus.ItemType == RibbonItemType.ApplicationMenu)
            {
                System.Collections.IList visibleTabs = ribbon.Tabs.VisibleTabs;
                RibbonItem itemToFocus = null;
                if (visibleTabs.Count > 0)
                    itemToFocus = new RibbonItem(RibbonItemType.TabItem, visibleTabs[0]);
                
                ribbon.SetItemWithFocus(itemToFocus);
            }

            this.ApplicationMenu2010.BackStageManager.FireCloseUpEvents(this.ApplicationMenu2010.NavigationMenu.ActiveContentTool);
            
            if (FileMenu.Ribbon != null  &&  FileMenu.Ribbon.UIElement != null)
                FileMenu.Ribbon.UIElement.DirtyChildElements(true);

            if (ToolbarsManager != null && ToolbarsManager.DockWithinContainer != null)
                ToolbarsManager.DockWithinContainer.Update();

            // reset any controls sizes changed during the display of the dropdown
            if (initialControlsSize != null && initialControlsSize.Count > 0)
            {
                // The keys are copied first, so the loop does not enumerate the dictionary's live
                // key collection while each control's Size setter runs.
                foreach (var kvp in initialControlsSize.Keys.ToList())
                    kvp.Size = initialControlsSize[kvp];

                // Cleared so the next opening starts with no recorded sizes.
                initialControlsSize.Clear();
            }

            if (this.ToolbarsManager != null)
                this.ToolbarsManager.FireEvent(ToolbarEventIds.AfterApplicationMenu2010Closed, System.EventArgs.Empty);

            base.OnPopupClosed(sender, e);
        }

        /// <summary>
        /// Puts the dock container's MinimumSize back, and its Size only when it still matches the
        /// size set on opening. Example: 400 x 300 grown to a 600 x 500 minimum goes back to 400 x
        /// 300, but if the user resized it to 800 x 600 it stays. Then the saved tab is reselected
        /// if none is selected.
        /// </summary>
        internal override void PerformUpdatesAfterDropDownClose()
        {
            UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
            Control container = null;
            if (toolbarsManager != null)
                container = toolbarsManager.DockWithinContainer;
            
            if (!(container == null || toolbarsManager.IsDesignMode))
            {
                container.MinimumSize = originalMinSizeOfContainer;
                if (container.Size == autoSizedContainerSize)
                    container.Size = originalSizeOfContainer;
            }

            Ribbon ribbon = this.FileMenu.Ribbon;

            if (ribbon.TabManager.SelectedTabItem == null)
                ribbon.TabManager.SelectedTabItem = lastSelectedTab;        
        }

        protected internal override bool ProcessMnemonic(char charCode)
        {
            return base.ProcessMnemonic(charCode);
        }

        /// <summary>
        /// The navigation manager gets the key first. A key it leaves unhandled while a popup
        /// control container tool holds focus returns false, so the base does not cycle tools on
        /// the primary menu under the hosted control.
        /// </summary>
        protected internal override bool ProcessNavigationKey(Keys keyCode)
        {
            bool processed = this.KeyNavigationManager.ProcessNavigationKey(keyCode);

            if (!processed)
            {
                // If a PopupControlContainerTool has focus, we should not let the base
                // cycle through the tools on the primary menu.
                //
                if (this.PopupControlContainerToolHasFocus)
                    return false;
                else
                    return base.ProcessNavigationKey(keyCode);
            }

            return processed;
        }

        /// <summary>
        /// Only separator items are themed here. Each default is applied only when it was requested
        /// and not already set, and its bit is then cleared from requestedProps so later resolution
        /// treats it as done. Other display styles leave the appearance untouched.
        /// </summary>
        protected internal override void ResolveMenuAppearance(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps, object context)
        {
            if (context is PopupMenuSeparatorItemUIElement)
            {
                AppearancePropFlags propFlag;

                ApplicationMenu2010DisplayStyle displayStyle = ApplicationMenu2010.DisplayStyleResolved;

                switch (displayStyle)
                {
                    case ApplicationMenu2010DisplayStyle.Office2010:
                        propFlag = AppearancePropFlags.BackColor;
                        if ((requestedProps & propFlag) == propFlag && false == appearance.HasPropertyBeenSet(propFlag))
                        {
                            appearance.BackColor = Office2010ColorTable.Colors.ApplicationMenu2010MenuSeparatorBackColor;

                            // Example: requestedProps of BackColor and ForeColor becomes ForeColor
                            // alone once BackColor has been supplied here.
                            requestedProps = requestedProps & ~propFlag;
                        }

                        propFlag = AppearancePropFlags.ForeColor;
                        if ((requestedProps & propFlag) == propFlag && false == appearance.HasPropertyBeenSet(propFlag))
                        {
                            appearance.ForeColor = Office2010ColorTable.Colors.ApplicationMenu2010MenuSeparatorForeColor;

                            requestedProps = requestedProps & ~propFlag;
                        }

                        propFlag = AppearancePropFlags.BackColor2;
                        if ((requestedProps & propFlag) == propFlag && false == appearance.HasPropertyBeenSet(propFlag))
                        {
                            // A transparent second color makes the Office2010 separator fade out
                            // at its ends when DrawSeparator draws the gradient halves.
                            appearance.BackColor2 = Color.Transparent;

                            requestedProps = requestedProps & ~propFlag;
                        }

                        propFlag = AppearancePropFlags.BackGradientStyle;
                        if ((requestedProps & propFlag) == propFlag && false == appearance.HasPropertyBeenSet(propFlag))
                        {
                            appearance.BackGradientStyle = GradientStyle.HorizontalBump;

                            requestedProps = requestedProps & ~propFlag;
                        }
                        break;
                    case ApplicationMenu2010DisplayStyle.Office2013:

                        propFlag = AppearancePropFlags.BackColor;
                        if ((requestedProps & propFlag) == propFlag && false == appearance.HasPropertyBeenSet(propFlag))
                        {
                            appearance.BackColor = Office2013ColorTable.Colors.ApplicationMenu2010MenuSeparatorBackColor;

                            requestedProps = requestedProps & ~propFlag;
                        }

                        propFlag = AppearancePropFlags.ForeColor;
                        if ((requestedProps & propFlag) == propFlag && false == appearance.HasPropertyBeenSet(propFlag))
                        {
                            appearance.ForeColor = Office2013ColorTable.Colors.ApplicationMenu2010MenuSeparatorForeColor;

                            requestedProps = requestedProps & ~propFlag;
                        }

                        propFlag = AppearancePropFlags.BackGradientStyle;
                        if ((requestedProps & propFlag) == propFlag && false == appearance.HasPropertyBeenSet(propFlag))
                        {
                            // Office2013 separators are flat, so any gradient is turned off.
                            appearance.BackGradientStyle = GradientStyle.None;

                            requestedProps = requestedProps & ~propFlag;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The backstage fills the container, so no drop shadow is drawn.
        /// </summary>
        protected override bool ShowDropShadows { get { return false;  } }

        /// <summary>
        /// Separators never get an image area; other items follow the navigation menu's
        /// ShowIconArea setting.
        /// </summary>
        protected internal override bool ShouldShowImages(object context)
        {
            if (context is PopupMenuSeparatorItemUIElement)
                return false;

            return this.ApplicationMenu2010.NavigationMenu.SettingsResolved.ShowIconAreaResolved;
        }

        internal override bool ShouldHandleNavigationKey(System.Windows.Forms.Keys keyCode)
        {
            // Keys are not handled while a PopupControlContainerTool contains focus.
            if (this.PopupControlContainerToolHasFocus)
                return false;

            return base.ShouldHandleNavigationKey(keyCode);
        }

        /// <summary>
        /// The toolbars manager's DockWithinContainer is the control the backstage is added to and
        /// sized against; null when there is no manager.
        /// </summary>
        private Control ContainerControl
        {
            get
            {
                UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
                Control control = null;
                if (toolbarsManager != null)
                    control = toolbarsManager.DockWithinContainer;
                return control;
            }
        }

        /// <summary>
        /// Null when the file menu is not an ApplicationMenu2010.
        /// </summary>
        internal ApplicationMenu2010 ApplicationMenu2010 { get { return this.FileMenu as ApplicationMenu2010; } }

        internal bool IsCalculatingDropDownSize { get { return this.isCalculatingDropDownSize; } }

        /// <summary>
        /// Creating the manager hooks its events and sets initial focus, so just reading this
        /// property has side effects; use HasKeyNavigationManager to check without creating one.
        /// </summary>
        internal KeyboardNavigationManager KeyNavigationManager
        {
            get
            {
                if (this.keyNavigationManager == null)
                    this.keyNavigationManager = new KeyboardNavigationManager(this );

                return this.keyNavigationManager;
            }
        }

        internal bool HasKeyNavigationManager { get { return this.keyNavigationManager != null; } }

        // We need to determine if there is a focused Tool in the BackStage, and return
        // whether the focused tool is a PopupControlContainerTool or not.  If the
        // active tool is a popup, there may be nested popups, in which case we should
        // check the last one.  If the active tool is a popup control container tool, then
        // we just want to check the control for focus.
        internal bool PopupControlContainerToolHasFocus
        {
            get
            {
                PopupControlContainerTool popupControlContainerTool = null;

                BackStageManager manager = this.ApplicationMenu2010?.BackStageManager;
                // first check the currently active tool - if it is a PopupControlContainerTool
                // then we will verify if it has focus.
                if (manager != null)
                {
                    popupControlContainerTool = manager.ActiveContentTool as PopupControlContainerTool;
                    // if our active content tool is a popup, then the PopupControlContainerTool
                    // may be nested inside of that one.  We will grab the last menu info in
                    // the list, which indicates whether we are in a popup control container tool.
                    if (popupControlContainerTool == null && manager.HasMenuInfoList)
                    {
                        var infoList = manager.MenuInfoList;
                        if (infoList.Count > 0)
                            popupControlContainerTool = infoList[infoList.Count - 1].Tool as PopupControlContainerTool;
                    }
                }

                // No PopupControlContainerTool, or one with no control, counts as not focused.
                Control activeControl = popupControlContainerTool?.Control;

                if (activeControl == null)
                    return false;
                else
                    return activeControl.ContainsFocus;
            }
        }

		/// <summary>
		/// Maps controls to the sizes they get back in OnPopupClosed. The dictionary is created on
		/// first access and cleared after each close.
		/// </summary>
		internal IDictionary<Control, Size> InitialControlsSize
		{
			get
			{
				if (initialControlsSize == null)
					initialControlsSize = new Dictionary<Control, Size>();

				return initialControlsSize;
			}
		}

		private IDictionary<Control, Size> initialControlsSize;

        /// <summary>
        /// Returns true when it painted the given phase itself. Office2010 draws a line that fades
        /// in and out, in the back color phases and again in the foreground phases. Office2013
        /// draws a solid ForeColor bar only in BeforeDrawForeground. Other styles draw nothing and
        /// return false.
        /// </summary>
        internal bool DrawSeparator(ref UIElementDrawParams drawParams, Rectangle rect, DrawPhase phase)
        {
            bool result = false;

            switch (ApplicationMenu2010.DisplayStyleResolved)
            {
                case ApplicationMenu2010DisplayStyle.Office2010:
                    if (phase == DrawPhase.BeforeDrawBackColor || phase == DrawPhase.AfterDrawBackColor)
                    {
                        result = true;

                        // The back color band starts two pixels down and is two pixels shorter,
                        // while the foreground band below starts one pixel down.
                        rect.Y += 2;
                        rect.Height -= 2;

                        Rectangle rectTopHalf = rect;
                        rectTopHalf.Width /= 2;

                        Rectangle rectBottomHalf = rect;
                        // The right half starts one pixel before the left half ends, so the two
                        // gradients overlap. Example: X = 0, width 101 gives a left half 0-50 and
                        // a right half from 49 with width 51.
                        rectBottomHalf.X = rectTopHalf.Right - 1;
                        rectBottomHalf.Width = rect.Width - rectTopHalf.Width;

                        // Left half runs from BackColor2 to BackColor and the right half back
                        // again, so the band peaks in the middle.
                        using (LinearGradientBrush brush = new LinearGradientBrush(
                            rectTopHalf, drawParams.AppearanceData.BackColor2,
                            drawParams.AppearanceData.BackColor, LinearGradientMode.Horizontal))
                        {
                            drawParams.Graphics.FillRectangle(brush, rectTopHalf);
                        }

                        using (LinearGradientBrush brush = new LinearGradientBrush(
                            rectBottomHalf, drawParams.AppearanceData.BackColor,
                            drawParams.AppearanceData.BackColor2, LinearGradientMode.Horizontal))
                        {
                            drawParams.Graphics.FillRectangle(brush, rectBottomHalf);
                        }
                    }
                    else if (phase == DrawPhase.BeforeDrawForeground || phase == DrawPhase.AfterDrawForeground)
                    {
                        result = true;

                        rect.Y += 1;
                        rect.Height -= 2;

                        Rectangle rectTopHalf = rect;
                        rectTopHalf.Width /= 2;

                        Rectangle rectBottomHalf = rect;
                        rectBottomHalf.X = rectTopHalf.Right - 1;
                        rectBottomHalf.Width = rect.Width - rectTopHalf.Width;

                        // Foreground line fades from transparent into ForeColor at the centre and
                        // out again.
                        using (LinearGradientBrush brush = new LinearGradientBrush(
                            rectTopHalf, Color.Transparent,
                            drawParams.AppearanceData.ForeColor, LinearGradientMode.Horizontal))
                        {
                            drawParams.Graphics.FillRectangle(brush, rectTopHalf);
                        }

                        using (LinearGradientBrush brush = new LinearGradientBrush(
                            rectBottomHalf, drawParams.AppearanceData.ForeColor,
                            Color.Transparent, LinearGradientMode.Horizontal))
                        {
                            drawParams.Graphics.FillRectangle(brush, rectBottomHalf);
                        }
                    }
                    break;
                // Office2013 paints once, in the BeforeDrawForeground phase, as a solid bar one
                // pixel in from top and bottom.
                case ApplicationMenu2010DisplayStyle.Office2013:
                    if (phase == DrawPhase.BeforeDrawForeground)
                    {
                        result = true;

                        rect.Y += 1;
                        rect.Height -= 2;

                        using (SolidBrush br = new SolidBrush(drawParams.AppearanceData.ForeColor))
                        {
                            drawParams.Graphics.FillRectangle(br, rect);
                        }
                    }
                    break;
            }

            return result;
        } 


        /// <summary>
        /// Automation provider for the backstage: it reports a Menu control type, uses the ribbon's
        /// file menu button caption as its name, takes the navigation menu area element as its UI
        /// element and hit-tests through GetProviderFromPoint.
        /// </summary>
        internal class BackStageMenuAgentUiaProviderStub : MenuAgentBaseUiaProviderStub, Infragistics.Win.UIAutomation.IAutomationProviderFromPoint
        {
            internal BackStageMenuAgentUiaProviderStub(MenuAgentBase menuAgent) : base(menuAgent) { }

            /// <summary>
            /// CreateAutomationId
            /// </summary>
            protected override string CreateAutomationId()
            {
                // Fixed automation id for the navigation menu.
                return $"Navigation Menu";
            }

            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.Menu;
            }


            /// <summary>
            /// Returns the default name or caption for this element.
            /// </summary>
            /// <returns>String that represents the default name or caption for the element.</returns>
            protected internal override string GetDefaultName()
            {
                // The resolved file menu button caption is the name; an empty or null caption
                // falls back to the base default name.
                string name = this.MenuAgent.ToolbarsManager.Ribbon.FileMenuButtonCaptionResolved;

                if (!string.IsNullOrEmpty(name))
                    return name; 

                return base.GetDefaultName();
            }

            internal override Infragistics.Win.UIElement UIElement
            {
                get 
                { 
                    // Looks up the navigation menu area element through the toolbars manager.
                    return this.MenuAgent.ToolbarsManager.GetUIElement( typeof(NavigationMenuAreaUIElement), null );
                }
            }

            internal BackStageMenuAgent BackStageMenuAgent { get { return this.Context as BackStageMenuAgent; } }

            #region Infragistics.Win.UIAutomation.IAutomationProviderFromPoint Members

            /// <summary>
            /// Hit testing by a point in client coordinates goes to the base provider lookup.
            /// </summary>
            System.Windows.Automation.Provider.IRawElementProviderFragment Infragistics.Win.UIAutomation.IAutomationProviderFromPoint.AutomationProviderFromPoint(System.Drawing.Point clientPoint)
            {
                return this.GetProviderFromPoint(clientPoint);
            }

            #endregion

        }

        /// <summary>
        /// Tracks keyboard focus inside the backstage. collectionWithFocus is the menu level that
        /// has focus, and toolWithFocus remembers the last focused item of each level, so moving
        /// back to a level restores it. Keys become a list of KeyAction values in GetActions and
        /// are run in order by PerformAction. Tools opened by the mouse are pulled into this focus
        /// state through backstage manager events.
        /// </summary>
        internal class KeyboardNavigationManager
        {

            #region Constants

            /// <summary>
            /// Key aliases used as case labels in GetActions.
            /// </summary>
            private const Keys ARROW_LEFT = Keys.Left;
            private const Keys ARROW_RIGHT = Keys.Right;
            private const Keys ARROW_UP = Keys.Up;
            private const Keys ARROW_DOWN = Keys.Down;
            private const Keys TAB = Keys.Tab;
            private const Keys ENTER = Keys.Return;
            private const Keys SPACE = Keys.Space;

            #endregion		//Constants

            #region KeyAction related

            /// <summary>
            /// Steps that PerformAction runs in list order. A list starting with None means the key
            /// was not handled; a list starting with NoOp counts as handled with nothing done.
            /// </summary>
            internal enum KeyAction
            {
                None = 0,
                NoOp,
                FocusCollection,
                FocusControl,
                FocusLeafContentArea,
                ActivateTool,
                NextTool,
                PreviousTool,
                FirstTool,
                LastTool,
                OpenActiveContentTool,
                ToolClick,
            }

            #endregion		//KeyAction related	

            #region Member variables

            /// <summary>
            /// Owning agent, used for its application menu, toolbars manager and popup control.
            /// </summary>
            private BackStageMenuAgent menuAgent;

            // this is the collection of MenuItemBase that need to be checked for keyboard navigation...
            private List<MenuItemBase> listWithFocus;

            // this holds the current collection for which the focus is set..
            private MenuItemsCollection collectionWithFocus;

            // the key of this dictionary is the MenuItemsCollection for which the focus may be set..
            private Dictionary<MenuItemsCollection, MenuItemBase> toolWithFocus;

            // this bool confirms that the keyboard action with focus is opened by keyboard.
            private bool isOpeningPopupByKeyboard = false;

            // the last kind of action that changed the focus.
            private Infragistics.Win.UIActionNotification.UIAction lastUIAction;

            #endregion		//Member variables

            /// <summary>
            /// A null agent throws ArgumentNullException; construction then hooks events and sets
            /// initial focus.
            /// </summary>
            internal KeyboardNavigationManager(BackStageMenuAgent menuAgent)
            {
                if (menuAgent == null)
                    throw new ArgumentNullException("menuAgent");

                this.menuAgent = menuAgent;
                this.Initialize();
            }

            /// <summary>
            /// Each handler is removed before it is added, so calling Initialize again leaves one
            /// subscription; delegates to the same method on the same target compare equal, so a
            /// new delegate instance removes the old one.
            /// </summary>
            internal void Initialize()
            {
                UltraToolbarsManager tbManager = this.menuAgent.ToolbarsManager;

                #region Attach to backstage events

                ApplicationMenu2010 applicationMenu = this.menuAgent.ApplicationMenu2010;
                BackStageManager manager = applicationMenu != null && applicationMenu.HasBackStageManager
                    ? applicationMenu.BackStageManager : null;

                if (manager != null)
                {
                    BackStageManager.PopupToolHandler popupHandler = new BackStageManager.PopupToolHandler(this.OnActiveContentToolOpened);
                    manager.ActiveContentToolOpened -= popupHandler;
                    manager.ActiveContentToolOpened += popupHandler;

                    popupHandler = new BackStageManager.PopupToolHandler(this.OnActiveContentToolClickedWhileOpen);
                    manager.ActiveContentToolClickedWhileOpen -= popupHandler;
                    manager.ActiveContentToolClickedWhileOpen += popupHandler;
                }



                #endregion //Attach to backstage events

                #region Attach to toolbars manager events
                if (tbManager != null)
                {
                    EventHandler handler = new EventHandler(OnAfterApplicationMenu2010Displayed);

                    tbManager.AfterApplicationMenu2010Displayed -= handler;
                    tbManager.AfterApplicationMenu2010Displayed += handler;
                }

                #endregion // Attach to toolbars manager events

                this.SetInitialFocus(tbManager);
            }

            /// <summary>
            /// Points focus at the top-level navigation items and marks the active content tool's
            /// item as focused when it can be activated; otherwise the remembered item for that
            /// level is kept.
            /// </summary>
            private void SetInitialFocus(UltraToolbarsManager tbManager)
            {
                NavigationMenu navigationMenu = this.NavigationMenu;

                this.collectionWithFocus = navigationMenu.MenuItems;
                PopupToolBase activeContentTool = navigationMenu.ActiveContentTool;
                MenuItemBase menuItemToFocus = ToMenuItem(activeContentTool);
                if (menuItemToFocus != null && CanActivate(menuItemToFocus))
                {
                    SetToolWithFocus(menuItemToFocus, collectionWithFocus);
                }
            }

            #region NavigationMenu

            /// <summary>
            /// Null when the application menu has not created a navigation menu.
            /// </summary>
            internal NavigationMenu NavigationMenu
            {
                get
                {
                    ApplicationMenu2010 item = this.menuAgent.ApplicationMenu2010;
                    return item.HasNavigationMenu ? item.NavigationMenu : null;
                }
            }

            #endregion		// NavigationMenu

            /// <summary>
            /// Returns null for a null, disposed or empty collection. Otherwise it refills the
            /// shared listWithFocus buffer with only the activatable items, so the returned list
            /// changes on the next call.
            /// </summary>
            private List<MenuItemBase> GetListWithFocus(MenuItemsCollection menuItems)
            {
                if (menuItems == null || menuItems.Disposed)
                    return null;

                if (menuItems.Count == 0)
                    return null;

                PopulateMenuItemList(ref this.listWithFocus, menuItems);

                return this.listWithFocus;
            }

            #region FocusedTool

            internal MenuItemBase FocusedTool
            {
                get { return this.GetToolWithFocus(this.collectionWithFocus); }
            }

            /// <summary>
            /// Gives the remembered item for one collection, or null when none was recorded or no
            /// map exists yet.
            /// </summary>
            private MenuItemBase GetToolWithFocus(MenuItemsCollection collection)
            {
                if (collection == null || this.toolWithFocus == null)
                    return null;

                return this.toolWithFocus.ContainsKey(collection) ? this.toolWithFocus[collection] : null;
            }

            /// <summary>
            /// Records menuItem as the focused item of collection. It refuses and returns false,
            /// leaving the map unchanged, for a null collection, an item without a tool or an item
            /// that cannot be activated.
            /// </summary>
            private bool SetToolWithFocus(MenuItemBase menuItem, MenuItemsCollection collection)
            {
                if (collection == null)
                    return false;

                var tool = menuItem?.Tool;

                if (tool == null || !CanActivate(menuItem))
                    return false;

                if (this.toolWithFocus == null)
                    this.toolWithFocus = new Dictionary<MenuItemsCollection, MenuItemBase>();

                if (this.toolWithFocus.ContainsKey(collection) == false)
                    this.toolWithFocus.Add(collection, null);

                this.toolWithFocus[collection] = menuItem;

                return true;
            }
            #endregion		//FocusedTool

            #region Populate the List of Items

            private static void PopulateMenuItemList(ref List<MenuItemBase> list, MenuItemsCollection menuItems)
            {

                // The list is reused between calls to avoid a new allocation for every key press.
                if (list == null)
                    list = new List<MenuItemBase>(menuItems.Count);
                else
                    list.Clear();

                // loop to add all the items to the list..
                for (int i = 0, count = menuItems.Count; i < count; i++)
                {
                    MenuItemBase item = menuItems[i];

                    if (CanActivate(item))
                        list.Add(item);
                }
            }

            #endregion		//Populate the List of Items

            /// <summary>
            /// Finds the agent that owns the tool, which is its owning popup menu's agent or, at
            /// top level, the ribbon's active application menu agent. That agent maps the tool to
            /// its menu item.
            /// </summary>
            private static MenuItemBase ToMenuItem(PopupToolBase tool)
            {
                if (tool == null)
                    return null;

                UltraToolbarsManager tbManager = tool.ToolbarsManager;
                Ribbon ribbon = tbManager == null
                    ? null : tbManager.Ribbon;
                ApplicationMenuBase appMenu = ribbon == null ? null
                    : ribbon.ActiveApplicationMenu;

                PopupMenuTool tool1 = tool.OwningMenu;
                MenuAgentBase agent = tool1 == null ? appMenu.MenuAgent : tool1.MenuAgent;

                return agent == null ? null : agent.GetMenuItemFromTool(tool);
            }

            #region ProcessNavigationKey
            /// <summary>
            /// Modifier state is read from the live keyboard at the time of the call.
            /// </summary>
            internal bool ProcessNavigationKey(Keys keyCode)
            {
                bool controlKey = (Control.ModifierKeys & Keys.Control) == Keys.Control;
                bool shiftKey = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;

                return this.ProcessNavigationKey(keyCode, controlKey, shiftKey, false);
            }

            /// <summary>
            /// isSimulation makes activation steps pump pending messages with Application.DoEvents
            /// first. The last action is recorded as Keyboard even when the key was not handled,
            /// which turns the focus cue on for ShouldDrawFocused.
            /// </summary>
            internal bool ProcessNavigationKey(Keys keyCode, bool controlKey, bool shiftKey, bool isSimulation)
            {
                bool processed = false;

                MenuItemsCollection collectionToFocus = null;

                List<KeyboardNavigationManager.KeyAction> action = GetActions(keyCode, controlKey, shiftKey, out collectionToFocus);

                processed = this.PerformAction(action, collectionToFocus, isSimulation);

                if (processed)
                    this.RefreshDisplay();

                this.lastUIAction = Infragistics.Win.UIActionNotification.UIAction.Keyboard;

                return processed;
            }

            /// <summary>
            /// Picks the actions and target collection for one key. Tab and Enter cases can call
            /// back into this method as Right, Up or Down so those moves share one code path. While
            /// a hosted control in a PopupControlContainerTool has focus, every key maps to None.
            /// </summary>
            private List<KeyboardNavigationManager.KeyAction> GetActions(Keys keyCode, bool controlKey, bool shiftKey, out MenuItemsCollection collectionToFocus)
            {
                List<KeyboardNavigationManager.KeyAction> keyActions = new List<KeyAction>(1);

                PopupToolBase popup = this.NavigationMenu.ActiveContentTool;
                MenuItemsCollection menuItems = this.NavigationMenu.MenuItems;

                // With no focused level yet, the top-level navigation items are used to find the
                // focused item.
                MenuItemBase menuItemWithFocus = this.GetToolWithFocus(this.collectionWithFocus == null ? menuItems : this.collectionWithFocus);
                ToolBase toolWithFocus = menuItemWithFocus == null ? null : menuItemWithFocus.Tool;

                PopupToolBase popupWithFocus = toolWithFocus as PopupToolBase;
                PopupMenuTool menuWithFocus = toolWithFocus as PopupMenuTool;
                PopupControlContainerToolBase popupControlWithFocus = toolWithFocus as PopupControlContainerToolBase;

                // if the menuagent has a PopupControlContainerTool that has focus, then we don't 
                // want to request processing at all, so return an action denoting this.
                //
                if (this.menuAgent.PopupControlContainerToolHasFocus)
                {
                    collectionToFocus = null;
                    keyActions.Clear();
                    keyActions.Add(KeyboardNavigationManager.KeyAction.None);
                    return keyActions;
                }

                if (this.collectionWithFocus == null)
                    this.collectionWithFocus = menuItems;

                collectionToFocus = this.collectionWithFocus;

                switch (keyCode)
                {
                    // Ctrl+Tab returns to the top-level items and moves next or, with Shift,
                    // previous. Shift+Tab at top level enters the deepest open content: the last
                    // MenuInfo's popup menu items, or its hosted control with a null collection.
                    // Otherwise it wraps to the last top-level item.
                    case KeyboardNavigationManager.TAB:
                        if (controlKey)
                        {
                            collectionToFocus = menuItems;
                            keyActions.Add(KeyboardNavigationManager.KeyAction.FocusCollection);
                            keyActions.Add(shiftKey ? KeyboardNavigationManager.KeyAction.PreviousTool : KeyboardNavigationManager.KeyAction.NextTool);
                        }
                        else if (shiftKey && this.collectionWithFocus == menuItems)
                        {
                            bool found = false;

                            BackStageManager backStageManager = this.menuAgent.ApplicationMenu2010.BackStageManager;
                            List<BackStageManager.MenuInfo> infoList = backStageManager == null ? null : backStageManager.MenuInfoList;

                            if (infoList != null && infoList.Count > 0)
                            {
                                BackStageManager.MenuInfo info = infoList[infoList.Count - 1];
                                PopupControlContainerToolBase control = info.Tool as PopupControlContainerToolBase;
                                PopupMenuTool menuTool = info.Tool as PopupMenuTool;

                                if (control != null || menuTool != null)
                                {
                                    collectionToFocus = menuTool == null ? null : menuTool.MenuAgent.MenuItems;
                                    found = true;
                                }
                            }

                            keyActions.Add(found ? KeyboardNavigationManager.KeyAction.FocusLeafContentArea : KeyboardNavigationManager.KeyAction.LastTool);
                        }
                        else if (this.collectionWithFocus != null)
                        {
                            // Tab on a popup acts like Right and goes into it; Shift+Tab on a
                            // popup leaves to the parent level.
                            if (popupWithFocus != null)
                            {

                                if (shiftKey)
                                {
                                    collectionToFocus = this.GetParentCollection(this.collectionWithFocus);
                                    keyActions.Add(KeyboardNavigationManager.KeyAction.FocusCollection);
                                }
                                else
                                    keyActions = this.GetActions(KeyboardNavigationManager.ARROW_RIGHT, false, false, out collectionToFocus);
                            }
                            else if (shiftKey && this.collectionWithFocus.IndexOf(menuItemWithFocus) == 0)
                            {
                                collectionToFocus = this.GetParentCollection(this.collectionWithFocus);
                                keyActions.Add(KeyboardNavigationManager.KeyAction.FocusCollection);

                                MenuItemBase menuItem = this.GetToolWithFocus(collectionToFocus);
                                keyActions.Add(menuItem != null ? KeyboardNavigationManager.KeyAction.ActivateTool : KeyboardNavigationManager.KeyAction.LastTool);
                            }
                            else
                                keyActions = this.GetActions(shiftKey ? KeyboardNavigationManager.ARROW_UP : KeyboardNavigationManager.ARROW_DOWN, false, false, out this.collectionWithFocus);

                        }
                        break;
                    case KeyboardNavigationManager.ENTER:
                    case KeyboardNavigationManager.SPACE:

                        // Enter or Space on a popup opens it as Right does; on any other tool it
                        // becomes a click.
                        if (popupWithFocus != null)
                            return this.GetActions(KeyboardNavigationManager.ARROW_RIGHT, false, false, out collectionToFocus);

                        keyActions.Add(KeyboardNavigationManager.KeyAction.ToolClick);
                        break;
                    case KeyboardNavigationManager.ARROW_UP:
                    case KeyboardNavigationManager.ARROW_DOWN:
                        // Ctrl+Up and Ctrl+Down produce no action and end as None, so they are
                        // left unhandled.
                        if (!controlKey)
                        {
                            bool isPrevious = keyCode == KeyboardNavigationManager.ARROW_UP;
                            keyActions.Add(isPrevious ? KeyboardNavigationManager.KeyAction.PreviousTool : KeyboardNavigationManager.KeyAction.NextTool);
                        }
                        break;
                    case KeyboardNavigationManager.ARROW_RIGHT:
                        // Right on a popup menu that has tools goes down into its items,
                        // re-activating the remembered item there or else the first one. Right on
                        // a popup control container tool moves focus into its hosted control and
                        // leaves no collection focused.
                        if (menuWithFocus != null && menuWithFocus.HasToolsCollectionBeenCreated && menuWithFocus.Tools.Count > 0)
                        {
                            collectionToFocus = menuWithFocus.MenuAgent.MenuItems;
                            keyActions.Add(KeyboardNavigationManager.KeyAction.FocusCollection);

                            MenuItemBase menuItem = this.GetToolWithFocus(collectionToFocus);
                            keyActions.Add(menuItem != null ? KeyboardNavigationManager.KeyAction.ActivateTool : KeyboardNavigationManager.KeyAction.FirstTool);

                        }
                        else if (popupControlWithFocus != null)
                        {
                            collectionToFocus = null;
                            keyActions.Add(KeyboardNavigationManager.KeyAction.FocusControl);
                        }
                        break;
                }

                // Keys with no mapping, such as Left, end as None, which PerformAction reports as
                // not handled.
                if (keyActions.Count == 0)
                    keyActions.Add(KeyboardNavigationManager.KeyAction.None);

                return keyActions;
            }

            #endregion

            #region PerformAction
            /// <summary>
            /// Runs every action in order and reports handled whatever the single steps return,
            /// except that a leading None gives false and a leading NoOp gives true without running
            /// anything.
            /// </summary>
            private bool PerformAction(List<KeyboardNavigationManager.KeyAction> actions, MenuItemsCollection collectionToFocus, bool isSimulation)
            {
                // Don't do even no operation if the action is none.
                if (null == actions || actions.Count == 0 || actions[0] == KeyAction.None)
                    return false;

                // Just don't do anything.
                //
                if (actions[0] == KeyAction.NoOp)
                    return true;
                
                foreach (KeyboardNavigationManager.KeyAction action in actions)
                    this.PerformAction(action, collectionToFocus, isSimulation);

                return true;
            }

            /// <summary>
            /// Runs one step against the current focus state and repaints the application menu if
            /// the step reports it was handled.
            /// </summary>
            private bool PerformAction(KeyboardNavigationManager.KeyAction action, MenuItemsCollection collectionToFocus, bool isSimulation)
            {
                bool processed = false;

                NavigationMenu navMenu = this.NavigationMenu;

                MenuItemBase menuItemWithFocus = null;
                PopupControlContainerToolBase popupControlContainerTool = null;
                Control control = null;
                List<MenuItemBase> list = null;

                switch (action)
                {
                    case KeyboardNavigationManager.KeyAction.None:
                        processed = true;
                        break;

                    case KeyboardNavigationManager.KeyAction.NoOp:
                        break;

                    case KeyboardNavigationManager.KeyAction.FocusCollection:
                        this.collectionWithFocus = collectionToFocus;
                        processed = true;
                        break;

                    // Finds the control of the focused PopupControlContainerTool before the
                    // focused level changes, then moves keyboard focus into that control.
                    case KeyboardNavigationManager.KeyAction.FocusControl:
                        menuItemWithFocus = this.GetToolWithFocus(this.collectionWithFocus);
                        popupControlContainerTool = menuItemWithFocus == null ? null : menuItemWithFocus.Tool as PopupControlContainerToolBase;
                        this.collectionWithFocus = collectionToFocus;

                        control = popupControlContainerTool == null ? null : popupControlContainerTool.Control;
                        FocusControl(control);
                        processed = true;
                        break;

                    // With a target collection, focus moves there and to its last item. With none,
                    // the last open content's hosted control gets focus, but only when that tool
                    // is owned by a popup menu.
                    case KeyboardNavigationManager.KeyAction.FocusLeafContentArea:
                        if (collectionToFocus != null)
                        {
                            this.collectionWithFocus = collectionToFocus;
                            this.PerformAction(KeyboardNavigationManager.KeyAction.LastTool, this.collectionWithFocus, isSimulation);
                        }
                        else
                        {
                            BackStageManager backStageManager = this.menuAgent.ApplicationMenu2010.BackStageManager;
                            List<BackStageManager.MenuInfo> infoList = backStageManager == null ? null : backStageManager.MenuInfoList;

                            if (infoList != null && infoList.Count > 0)
                            {
                                BackStageManager.MenuInfo info = infoList[infoList.Count - 1];
                                PopupControlContainerToolBase control1 = info.Tool as PopupControlContainerToolBase;

                                if (control1 != null && control1.OwningMenu != null)
                                    FocusControl(control1.Control);
                            }
                        }
                        processed = true;
                        break;

                    // Makes the focused tool the manager's ActiveTool and scrolls it into view. A
                    // popup is opened only if it really became active, since activation can be
                    // refused. A non-popup tool that can be edited enters edit mode.
                    case KeyboardNavigationManager.KeyAction.ActivateTool:

                        if (isSimulation)
                            Application.DoEvents();

                        MenuItemBase menuItem = this.GetToolWithFocus(this.collectionWithFocus);
                        ToolBase toolWithFocus = menuItem == null ? null : menuItem.Tool;
                        PopupToolBase popupTool = toolWithFocus as PopupToolBase;
                        UltraToolbarsManager toolbarsManager = this.NavigationMenu.ToolbarsManager;

                        if (toolbarsManager != null)
                            toolbarsManager.ActiveTool = toolWithFocus;

                        BackStageViewControl backstageView = this.menuAgent.PopupControl as BackStageViewControl;
                        backstageView.BringIntoView(toolWithFocus);

                        if (popupTool != null && toolbarsManager.ActiveTool == popupTool)
                            this.PerformAction(KeyboardNavigationManager.KeyAction.OpenActiveContentTool, this.collectionWithFocus, isSimulation);
                        else if (popupTool == null && toolWithFocus != null && toolWithFocus.CanEnterEditMode)
                            toolWithFocus.EnterEditMode(false);
                        processed = true;
                        break;

                    // Moves by one within the activatable items. Only the top-level navigation
                    // list wraps; nested lists stop at their ends. Example with 4 items: Next from
                    // index 3 wraps to 0 at top level but changes nothing in a submenu. With no
                    // focused item Next picks 0 and Previous picks 3. A remembered item not in the
                    // list has index -1.
                    case KeyboardNavigationManager.KeyAction.NextTool:
                    case KeyboardNavigationManager.KeyAction.PreviousTool:
                        List<MenuItemBase> listWithFocus = this.GetListWithFocus(this.collectionWithFocus);
                        int itemCount = listWithFocus == null ? 0 : listWithFocus.Count;
                        if (itemCount == 0)
                            break;

                        menuItemWithFocus = this.GetToolWithFocus(this.collectionWithFocus);

                        bool isPreviousTool = (action == KeyboardNavigationManager.KeyAction.PreviousTool);

                        int currentIndex = (menuItemWithFocus == null) ?
                            (isPreviousTool ? itemCount : -1) : listWithFocus.IndexOf(menuItemWithFocus);

                        int indexToSet = (isPreviousTool ? currentIndex - 1 : currentIndex + 1);

                        if (this.collectionWithFocus == navMenu.MenuItems)
                        {
                            if (indexToSet >= itemCount)
                                indexToSet = 0;
                            else if (indexToSet < 0)
                                indexToSet = itemCount - 1;
                        }

                        if (indexToSet >= 0 && indexToSet < itemCount)
                        {
                            this.SetToolWithFocus(listWithFocus[indexToSet], this.collectionWithFocus);
                            this.PerformAction(KeyboardNavigationManager.KeyAction.ActivateTool, this.collectionWithFocus, isSimulation);
                        }
                        processed = true;
                        break;

                    // Focuses the first or last activatable item and activates it. This case
                    // leaves processed false; the nested ActivateTool does its own repaint.
                    case KeyboardNavigationManager.KeyAction.FirstTool:
                    case KeyboardNavigationManager.KeyAction.LastTool:
                        if (this.collectionWithFocus == null)
                            break;

                        list = this.GetListWithFocus(this.collectionWithFocus);
                        if (list == null || list.Count == 0)
                            break;

                        bool toFocusFirst = (action == KeyboardNavigationManager.KeyAction.FirstTool);

                        MenuItemBase itemToFocus = toFocusFirst ? list[0] : list[list.Count - 1];
                        this.SetToolWithFocus(itemToFocus, this.collectionWithFocus);
                        this.PerformAction(KeyboardNavigationManager.KeyAction.ActivateTool, this.collectionWithFocus, isSimulation);
                        break;

                    // Opens the focused popup only when CanOpen allows it: enabled and not already
                    // open or opening.
                    case KeyboardNavigationManager.KeyAction.OpenActiveContentTool:
                        if (this.collectionWithFocus == null)
                            break;

                        if (isSimulation)
                            Application.DoEvents();

                        MenuItemBase menuItemToOpen = this.GetToolWithFocus(this.collectionWithFocus);
                        PopupToolBase popupToOpen = menuItemToOpen == null ? null : menuItemToOpen.Tool as PopupToolBase;

                        if (popupToOpen == null || !CanOpen(popupToOpen))
                            break;

                        this.OpenPopup(popupToOpen, true);

                        processed = true;
                        break;

                    // Clicks the focused tool when it is not a popup menu. If activation does not
                    // take or the tool is hidden, nothing happens. Tools that close the
                    // application menu close it before their click runs.
                    case KeyboardNavigationManager.KeyAction.ToolClick:
                        MenuItemBase menuItemToClick = this.GetToolWithFocus(this.collectionWithFocus);
                        ToolBase toolToClick = menuItemToClick == null ? null : menuItemToClick.Tool;
                        if (!GeneratesToolClick(toolToClick))
                            break;

                        UltraToolbarsManager tbManager = this.NavigationMenu.ToolbarsManager;
                        if (tbManager == null)
                            break;

                        tbManager.ActiveTool = toolToClick;

                        if (toolToClick != tbManager.ActiveTool || !toolToClick.VisibleResolved)
                            break;

                        if (CloseOnToolClick(toolToClick))
                            this.menuAgent.ApplicationMenu2010.CloseDropDown();

                        menuItemToClick.OnClick();
                        processed = true;
                        break;
                }
                if (processed)
                    this.RefreshDisplay();

                return processed;
            }
            #endregion		//PerformAction

            /// <summary>
            /// Finds the level above a collection through its agent's popup tool: the top-level
            /// items for a tool owned by the navigation menu, else the owning popup menu's items.
            /// Null when the collection has no owning popup tool.
            /// </summary>
            private MenuItemsCollection GetParentCollection(MenuItemsCollection collectionWithFocus)
            {
                if (collectionWithFocus == null)
                    return null;

                MenuItemsCollection parentCollection = null;

                PopupToolBase owningTool = collectionWithFocus.MenuAgent.PopupTool;

                if (owningTool != null)
                {
                    if (owningTool.OwnerIsApplicationMenu2010NavigationMenu)
                        parentCollection = NavigationMenu.MenuItems;
                    else
                    {
                        PopupMenuTool menu = owningTool.OwningMenu;
                        MenuAgentBase agent = menu == null ? null : menu.MenuAgent;
                        parentCollection = agent == null ? null : agent.MenuItems;
                    }
                }

                return parentCollection;
            }

            /// <summary>
            /// Owning popup menu comes first, then the owning navigation menu; a tool with neither
            /// gives null.
            /// </summary>
            private MenuItemsCollection GetParentCollection(ToolBase tool)
            {
                if (tool == null)
                    return null;

                PopupMenuTool menu = tool.OwningMenu;
                if (menu != null)
                    return menu.MenuAgent.MenuItems;

                NavigationMenu owner = tool.OwningApplicationMenu2010NavigationMenu;
                if (owner != null)
                    return owner.MenuItems;

                return null;
            }

            /// <summary>
            /// The flag is raised around DropDown so the opened handlers do not re-sync focus or
            /// hide the focus cue for a keyboard open; finally clears it even if DropDown throws.
            /// Returns whether the popup is open afterwards.
            /// </summary>
            private bool OpenPopup(PopupToolBase popup, bool byKeyboard)
            {
                if (popup == null)
                    return false;

                bool result;

                try
                {
                    if (byKeyboard)
                        this.isOpeningPopupByKeyboard = true;

                    popup.DropDown();
                    result = popup.IsOpen;
                }
                finally
                {
                    if (byKeyboard)
                        this.isOpeningPopupByKeyboard = false;
                }

                return result;
            }

            /// <summary>
            /// Dirties the application menu's UI element so focus changes repaint.
            /// </summary>
            private void RefreshDisplay()
            {
                ApplicationMenu2010 appMenu = this.menuAgent.ApplicationMenu2010;
                appMenu.DirtyUIElement();
            }

            #region IsFocused
            /// <summary>
            /// Compares only against the focused item of the current level, so remembered items of
            /// other levels do not count as focused.
            /// </summary>
            internal bool IsFocused(ToolBase tool)
            {
                if (tool == null || this.collectionWithFocus == null || this.toolWithFocus == null)
                    return false;

                MenuItemBase oneMenu = null;

                this.toolWithFocus.TryGetValue(this.collectionWithFocus, out oneMenu);

                if (oneMenu != null)
                    return (oneMenu.Tool == tool);

                return false;
            }

            internal bool IsFocused(MenuItemBase tool)
            {
                if (tool == null || this.collectionWithFocus == null || this.toolWithFocus == null)
                    return false;

                MenuItemBase oneMenu = null;

                this.toolWithFocus.TryGetValue(this.collectionWithFocus, out oneMenu);

                return (tool == oneMenu);
            }
            #endregion		//IsFocused

            /// <summary>
            /// The focus cue is drawn only when the last focus change came from the keyboard.
            /// </summary>
            internal bool ShouldDrawFocused(ToolBase tool)
            {
                if (!this.IsFocused(tool))
                    return false;

                return (this.lastUIAction == Infragistics.Win.UIActionNotification.UIAction.Keyboard);
            }
            internal bool ShouldDrawFocused(MenuItemBase tool)
            {
                if (!this.IsFocused(tool))
                    return false;

                return (this.lastUIAction == Infragistics.Win.UIActionNotification.UIAction.Keyboard);
            }

            #region EventHooking related
            /// <summary>
            /// Each time the application menu is shown, focus goes back to the top level and the
            /// active content tool.
            /// </summary>
            private void OnAfterApplicationMenu2010Displayed(object sender, EventArgs e) { this.SetInitialFocus(sender as UltraToolbarsManager); }

            /// <summary>
            /// Opens that OpenPopup did not start make the opened tool the focused item and hide
            /// the focus cue.
            /// </summary>
            private void OnPopupDropDown(UltraToolbarsManager sender, PopupToolBase popupTool)
            {
                if (this.isOpeningPopupByKeyboard == false)
                    SyncFocus(popupTool, true, true);
            }

            private void OnActiveContentToolOpened(BackStageManager sender, PopupToolBase popupTool)
            {
                if (null != popupTool && false == this.isOpeningPopupByKeyboard)
                    this.SyncFocus(popupTool, true, true);
            }

            /// <summary>
            /// Clicking the content tool that is already open re-syncs focus to it but keeps the
            /// focus cue as it was.
            /// </summary>
            private void OnActiveContentToolClickedWhileOpen(BackStageManager sender, PopupToolBase popupTool)
            {
                if (null != popupTool)
                    this.SyncFocus(popupTool, false, false);
            }

            /// <summary>
            /// Does nothing while the application menu is closed. Otherwise it switches to the
            /// tool's parent level, marks the tool's item as focused and activates it;
            /// removeFocusRect clears the last action so ShouldDrawFocused turns false.
            /// </summary>
            private void SyncFocus(ToolBase tool, bool isOpening, bool removeFocusRect)
            {
                ApplicationMenu2010 appMenu = this.menuAgent.ApplicationMenu2010;
                if (!appMenu.IsOpen)
                    return;

                PopupToolBase popup = tool as PopupToolBase;

                MenuItemsCollection parentCollection = this.GetParentCollection(tool);

                if (this.collectionWithFocus != parentCollection)
                    this.PerformAction(KeyboardNavigationManager.KeyAction.FocusCollection, parentCollection, false);


                MenuAgentBase agentWithFocus = this.collectionWithFocus == null ? null : collectionWithFocus.MenuAgent;
                MenuItemBase itemToSync = agentWithFocus == null ? null : agentWithFocus.GetMenuItemFromTool(tool);
                MenuItemBase itemWithFocus = this.GetToolWithFocus(this.collectionWithFocus);

                if (itemWithFocus != itemToSync)
                {
                    this.SetToolWithFocus(itemToSync, this.collectionWithFocus);
                }

                this.PerformAction(KeyboardNavigationManager.KeyAction.ActivateTool, this.collectionWithFocus, false);
                if (removeFocusRect)
                    this.lastUIAction = Infragistics.Win.UIActionNotification.UIAction.None;
            }
            #endregion //EventHooking related

            /// <summary>
            /// Drops the focus state and unhooks every handler that Initialize attached; removal
            /// with new delegate instances works because they compare equal to the ones added.
            /// </summary>
            internal void Dispose()
            {
                this.collectionWithFocus = null;
                this.toolWithFocus = null;
                this.listWithFocus = null;

                UltraToolbarsManager tbManager = this.menuAgent.ToolbarsManager;

                ApplicationMenu2010 applicationMenu = this.menuAgent.ApplicationMenu2010;
                BackStageManager manager = applicationMenu != null && applicationMenu.HasBackStageManager
                    ? applicationMenu.BackStageManager : null;

                if (manager != null)
                {
                    manager.ActiveContentToolOpened -= new BackStageManager.PopupToolHandler(OnActiveContentToolOpened);
                    manager.ActiveContentToolClickedWhileOpen -= new BackStageManager.PopupToolHandler(OnActiveContentToolClickedWhileOpen);
                }

                if (tbManager != null)
                    tbManager.AfterApplicationMenu2010Displayed -= new EventHandler(OnAfterApplicationMenu2010Displayed);
            }

            #region Static Activation Conditions

            /// <summary>
            /// Accepts only popups that are enabled and neither open nor opening.
            /// </summary>
            internal static bool CanOpen(ToolBase tool) { return CanOpen(tool as PopupToolBase); }
            internal static bool CanOpen(PopupToolBase popupTool)
            {
                return popupTool != null && popupTool.EnabledResolved && !popupTool.IsOpen && !popupTool.IsOpening;
            }

            /// <summary>
            /// Tool form also requires the tool to be visible; the menu item form checks only
            /// Enabled and CanActivate.
            /// </summary>
            internal static bool CanActivate(ToolBase tool) { return tool != null && tool.EnabledResolved && tool.VisibleResolved && tool.CanActivate; }
            internal static bool CanActivate(MenuItemBase menuItem) { return menuItem != null && menuItem.Enabled && menuItem.CanActivate; }

            /// <summary>
            /// Popup menus open instead of clicking, so they never produce a tool click.
            /// </summary>
            internal static bool GeneratesToolClick(ToolBase tool) { return tool != null && !(tool is PopupMenuTool); }
            internal static bool CloseOnToolClick(ToolBase tool) { return tool != null && tool.ClosesApplicationMenuOnToolClick && !(tool is PopupToolBase); }
            #endregion		//Static Activation Conditions

            #region Utility methods

            /// <summary>
            /// Returns whether the control really holds focus after the attempt; null or
            /// unfocusable controls return false without trying.
            /// </summary>
            private static bool FocusControl(Control control)
            {
                if (control == null || control.CanFocus == false)
                    return false;

                Infragistics.Win.UltraWinToolbars.ToolbarsManagerUtilities.FocusControl(control);
                return control.Focused;
            }


            #endregion		//Utility methods
        }
    }
}
