/*
 * Resolves the ribbon's effective display state from its own settings and the owning
 * UltraToolbarsManager, and supplies the helpers that layout, painting, keyboard and popup code
 * call on the ribbon. The tab manager and the tab, auto-hide and display-options menu agents are
 * created on first access and then cached in fields, so later reads reuse the same instance. Hit
 * testing and element lookups walk the UIElement tree under the ribbon container's main element,
 * and screen points are converted to client coordinates first. The customization dialog edits a
 * throwaway copy of the manager built by a binary save and load round trip, and the result is
 * copied back only when the dialog returns OK. ShouldSerialize and Reset cover the same
 * attributes, and the literal defaults that one tests are the values the other assigns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.Permissions;
using System.Text;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Layout;
using Infragistics.Win.Notifications;
using Infragistics.Win.Serialization;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Represents the Ribbon user interface
    /// </summary>
    public partial class Ribbon : Infragistics.Shared.SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer, INotificationBadgeSettingsOwner, IProvideUIAutomation
    {
        #region Internal Properties

        /// <summary>
        /// Created on first access. The currently selected tab is pushed into the new manager
        /// unless the legacy minimized flag is set. Event handlers are attached only inside the
        /// creation branch, so each handler is hooked once per manager instance no matter how often
        /// the property is read.
        /// </summary>
        internal TabManager TabManager
        {
            get
            {
                if (this.tabManager == null)
                {
                    this.tabManager = new Ribbon.RibbonTabManager(this);

                    // set the selected tab
                    if (this.selectedTab != null && (!this.IsMinimized_Legacy))
                        this.tabManager.SelectedTabItem = this.selectedTab;

                    this.tabManager.SelectedTabItemChanging += OnSelectedTabItemChanging;
                    this.tabManager.SelectedTabItemChanged += OnSelectedTabItemChanged;
                    this.tabManager.TabScrolling += OnTabScrolling;
                    this.tabManager.TabScrolled += OnTabScrolled;
                    this.tabManager.TabItemMoving += OnTabItemMoving;
                }
                return this.tabManager;
            }
        }
        /// <summary>
        /// Creates the tab drop-down agent bound to this ribbon on first read and caches it in the
        /// field for reuse.
        /// </summary>
        internal Infragistics.Win.UltraWinToolbars.RibbonTabMenuAgent TabMenuAgent
        {
            get 
            {
                if (tabMenuAgent == null)
                    tabMenuAgent = new RibbonTabMenuAgent(this);

                return tabMenuAgent;
            }
        }

        /// <summary>
        /// Lazy caching with a null-coalescing assignment: the first read stores a new
        /// RibbonTabProvider, and every later read returns that stored instance.
        /// </summary>
        internal Infragistics.Win.UltraWinTabs.ITabProvider TabProvider
        {
            get { return tabProvider ?? (tabProvider = new RibbonTabProvider(this)); }
        }
        
        /// <summary>
        /// Looks up the RibbonAreaUIElement under the container's main element on every read. It is
        /// null when there is no container or no such element.
        /// </summary>
        internal UIElement UIElement
        {
            get { return this.GetRibbonElement(typeof(RibbonAreaUIElement)); }
        }

        /// <summary>
        /// Resolves the application style role for the ribbon through the owning manager.
        /// </summary>
        internal UIRole UIRole
        {
            get 
            {
                return StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.Ribbon);
            }
        }

		/// <summary>
		/// Yields None whenever the ribbon is hidden, the metrics hide the ribbon area, or the tab
		/// item area is hidden. With Office2007UICompatibility on, an explicit non-None style is
		/// kept only for the Office2007, Office2010 and Office2013 toolbar styles, and every other
		/// case falls back to ApplicationMenu. Example: with compatibility on, StyleResolved
		/// Office2010 and FileMenuStyle None resolve to ApplicationMenu, while FileMenuStyle
		/// ApplicationMenu2010 is kept. Without compatibility or without a manager, the stored
		/// style is returned unchanged.
		/// </summary>
		internal FileMenuStyle FileMenuStyleResolved
		{
			get
			{
                if (!VisibleResolved)
                    return FileMenuStyle.None;

                if (Metrics.HideRibbonArea)
                    return FileMenuStyle.None;

                if (TabItemAreaDisplayStyleResolved == TabItemAreaDisplayStyle.Hidden)
                    return FileMenuStyle.None;

                UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
                if (toolbarsManager != null && toolbarsManager.Office2007UICompatibility)
                {
                    switch (toolbarsManager.StyleResolved)
                    {
                        case ToolbarStyle.Office2007:
                        case ToolbarStyle.Office2010:
                        case ToolbarStyle.Office2013:
                            if (this.FileMenuStyle != FileMenuStyle.None)
                                return this.FileMenuStyle;
                            break;
                    }

                    // Reached for toolbar styles outside the three listed, and for those three
                    // styles when FileMenuStyle is None.
                    return FileMenuStyle.ApplicationMenu;
                }

				return this.FileMenuStyle;
			}
		}

        /// <summary>
        /// Auto-hide is possible only for a visible ribbon whose ribbon area is shown, and only
        /// when the manager reports glass as not supported. In that case an explicit True or False
        /// wins, and Default resolves to true only for the Office2013 toolbar style. With no
        /// manager the result is false.
        /// </summary>
        internal bool AllowAutoHideResolved
        {            
            get
            {
                if (!VisibleResolved)
                    return false;

                if (Metrics.HideRibbonArea)
                    return false;

                UltraToolbarsManager manager = this.ToolbarsManager;
                if (manager != null && !manager.IsGlassSupportedResolved)
                {
                    if (this.allowAutoHide != DefaultableBoolean.Default)
                        return this.allowAutoHide == DefaultableBoolean.True;

                    ToolbarStyle style = manager.StyleResolved;

                    if (style == ToolbarStyle.Office2013)
                        return true;
                }                

                return false;
            }
        }

        /// <summary>
        /// Order matters: design mode always forces Full, then AutoHide is downgraded to Full when
        /// AllowAutoHideResolved is false. The ribbon is also shown Full while an Office2013-style
        /// 2010 application menu is open, opening, or measuring its drop-down size. Otherwise the
        /// stored mode is returned as is.
        /// </summary>
        internal RibbonDisplayMode DisplayModeResolved
        {
            get
            {
                if (this.IsDesignMode)
                    return RibbonDisplayMode.Full;

                if (this.displayMode == RibbonDisplayMode.AutoHide && !AllowAutoHideResolved)
                    return RibbonDisplayMode.Full;

                if (FileMenuStyleResolved == FileMenuStyle.ApplicationMenu2010 && this.HasApplicationMenu2010
                    && ApplicationMenu2010.DisplayStyleResolved == ApplicationMenu2010DisplayStyle.Office2013
                    && (this.ApplicationMenu2010.IsOpen || this.ApplicationMenu2010.IsOpening || this.ApplicationMenu2010.BackStageMenuAgent.IsCalculatingDropDownSize))
                    return RibbonDisplayMode.Full;

                return this.displayMode;
            }
        }
        /// <summary>
        /// Creates the ribbon display options menu agent on first read and caches it.
        /// </summary>
        internal Infragistics.Win.UltraWinToolbars.RibbonDisplayOptionsMenuAgent RibbonDisplayOptionsMenuAgent
        {
            get
            {
                if (this.ribbonDisplayOptionsMenuAgent == null)
                    this.ribbonDisplayOptionsMenuAgent = new RibbonDisplayOptionsMenuAgent(this);

                return this.ribbonDisplayOptionsMenuAgent;
            }
        }
        /// <summary>
        /// Gets the menu agent used when Ribbon is in autohide mode.
        /// </summary>
        internal Infragistics.Win.UltraWinToolbars.RibbonAutoHideMenuAgent AutoHideMenuAgent
        {
            // Created on first read and cached. IsAutoHidePopupOpen and CloseAllPopups read the
            // field directly, so they never create the agent.
            get
            {
                if (this.autoHideMenuAgent == null)
                    this.autoHideMenuAgent = new RibbonAutoHideMenuAgent(this);

                return this.autoHideMenuAgent;
            }
        }

        internal bool HasAutoHideMenuAgent
        {
            get { return this.AutoHideMenuAgent != null; }
        }

        /// <summary>
        /// Reads the field rather than the property, so checking the popup state never creates an
        /// agent. No agent means no open popup.
        /// </summary>
        internal bool IsAutoHidePopupOpen
        {
            get
            {
                if (this.autoHideMenuAgent != null)
                    return this.autoHideMenuAgent.IsOpen;

                return false;
            }
        }

        /// <summary>
        /// Same backstage test as in DisplayModeResolved, but limited to IsOpen, without the
        /// opening and size-measuring states.
        /// </summary>
        internal bool IsOffice2013StyleBackStageOpen
        {
            get
            {
                return FileMenuStyleResolved == FileMenuStyle.ApplicationMenu2010 && HasApplicationMenu2010
                    && ApplicationMenu2010.DisplayStyleResolved == ApplicationMenu2010DisplayStyle.Office2013
                    && (this.ApplicationMenu2010.IsOpen);
            }
        }

        #endregion //Internal Properties

        #region DropDown

        /// <summary>
        /// Invokes the Tab dropdown when in <see cref="RibbonDisplayMode.TabsOnly"/> and <see cref="Visible"/> is true.
        /// </summary>
        public void DropDown()
        {
            // A ribbon whose resolved mode is Full, or a hidden ribbon, throws
            // InvalidOperationException with a localized message. Any other resolved mode can
            // proceed.
            if (this.DisplayModeResolved == RibbonDisplayMode.Full || !this.VisibleResolved)
                throw new InvalidOperationException(SR.GetString("InvalidRibbonDropdownState"));

            Control ribbonContainer = this.RibbonContainer;
            // Branches on the stored mode, not the resolved one. Any mode other than TabsOnly that
            // got past the check above takes the auto-hide path.
            if (this.displayMode == RibbonDisplayMode.TabsOnly)
            {
                // Child elements are verified first, so the descendant search below sees a current
                // layout.
                UIElement mainElement = ((IUltraControlElement)ribbonContainer).MainUIElement;
                mainElement.VerifyChildElements();
                UIElement tabToolFilterElement = mainElement.GetDescendant(typeof(RibbonTabAreaUIElement));
                UIElement tabHistoryButtonsUIElement = tabToolFilterElement == null ? null : tabToolFilterElement.GetDescendant(typeof(RibbonPagerContentAreaUIElement));
                // Without the tab area or its pager content element there is nothing to anchor the
                // drop-down to, so the call returns quietly.
                if (tabHistoryButtonsUIElement == null)
                    return;

                // The pager content area, converted to screen coordinates, becomes the exclusion
                // rectangle that the popup opens below.
                Rectangle exclusionRect = ribbonContainer.RectangleToScreen(tabHistoryButtonsUIElement.Rect);
                Infragistics.Win.UltraWinTabs.TabManager tabManager = this.TabManager;
                // For the Office2010 and Office2013 ribbon styles, the exclusion width is trimmed
                // to the summed widths of the visible tabs. Example: three visible tabs 60, 55 and
                // 70 pixels wide give 185, so a 600-pixel content area is narrowed to 185. A
                // content area already narrower than the tabs is left as is.
                if (this.Style == RibbonStyle.Office2010 || this.Style == RibbonStyle.Office2013)
                {
                    int xApprox = 0;
                    IList visibleTabs = this.Tabs.VisibleTabs;
                    int i = 0, count = visibleTabs.Count;
                    for (; i < count; i++)
                    {
                        RibbonTab tab = (RibbonTab)visibleTabs[i];
                        if (tab.VisibleResolved)
                            xApprox += tabManager.GetTabItemSize(tab).Width;
                    }

                    if (xApprox < exclusionRect.Width)
                        exclusionRect.Width = xApprox;
                }

                // The drop-down is placed at the tab area's left edge, moved in by the horizontal
                // tab inset. Its top is one pixel above the tab area's bottom, so the popup
                // overlaps the tab area's last row of pixels.
                Rectangle rectangle = ribbonContainer.RectangleToScreen(tabToolFilterElement.Rect);
                rectangle.X += this.Metrics.TabAreaInsetHorizontal;
                Point dropDownLocation = new Point(rectangle.X, rectangle.Bottom - 1);

                // Dirties the tab area's child elements before the popup opens, so they are
                // rebuilt on the next layout pass.
                tabToolFilterElement.DirtyChildElements(true);
                // The split-monitor action combines the resolved multi-monitor behavior with any
                // pending action stored on the ribbon.
                this.TabMenuAgent.DropDown(ribbonContainer, dropDownLocation, exclusionRect, DropDownPosition.BelowExclusionRect, false, /*selectionAllowed*/true, false, true, ToolbarsManagerUtilities.ResolveSplitMonitorAction(this.MultiMonitorDropDownBehaviorResolved, this.pendingDropDownSplitMonitorAction));
            }
            else
            {
                // Auto-hide path: the popup is anchored at the container's location converted to
                // screen coordinates, with no exclusion rectangle and no split-monitor handling.
                Rectangle rect = ribbonContainer.Bounds;
                Point dropDownLocation = rect.Location;
                this.AutoHideMenuAgent.DropDown(ribbonContainer, ribbonContainer.PointToScreen(dropDownLocation), Rectangle.Empty, DropDownPosition.BelowExclusionRect, false, /*selectionAllowed*/true, false, true, SplitMonitorAction.None);
            }
        }

        #endregion //DropDown

        #region TabFromPoint

        /// <summary>
        /// Returns the Tab at the specified point.
        /// </summary>
        /// <param name="point">The point to check.</param>
        /// <returns>A reference to the <see cref="RibbonTab"/> if found; otherwise null.</returns>
        public RibbonTab TabFromPoint(Point point)
        {
            // Expects a point in screen coordinates and converts it to the container's client
            // coordinates before hit testing. Returns null when the container is missing, has no
            // handle yet, or has no main element.
            RibbonTab resolvedTab = null;

            Control rc = this.RibbonContainer;
            IUltraControlElement uice = rc as IUltraControlElement;
            if (rc != null && rc.IsHandleCreated && uice.MainUIElement != null)
            {
                Point ptClient = rc.PointToClient(point);

                UIElement element = uice.MainUIElement.ElementFromPoint(ptClient);
                if (element != null)
                {
                    // The hit element's ITabItem context is cast with as, so a context that is not
                    // a RibbonTab yields null.
                    resolvedTab = element.GetContext(typeof(ITabItem), true) as RibbonTab;
                }
            }
            return resolvedTab;
        }

        #endregion // TabFromPoint						

        #region GroupFromPoint

        /// <summary>
        /// Returns group from point. Can return null if hit element is not part of the ribbon's UIElement hierarchy
        /// </summary>
        /// <param name="point">Point in screen coords</param>
        /// <returns></returns>
        public RibbonGroup GroupFromPoint(Point point)
        {
            // Hit testing goes through the manager rather than the ribbon container. Only hits
            // that have a RibbonGroupUIElement ancestor produce a group; every other hit yields
            // null.
            RibbonGroup groupFromPoint = null;

            if (this.ToolbarsManager != null)
            {
                UIElement elem = this.ToolbarsManager.UIElementFromPoint(point);
                if (elem != null)
                {
                    RibbonGroupUIElement groupElem = elem.GetAncestor(typeof(RibbonGroupUIElement)) as RibbonGroupUIElement;
                    if (groupElem != null)
                    {
                        groupFromPoint = groupElem.Group;
                    }
                }
            }

            return groupFromPoint;
        }

        #endregion          // GroupFromPoint

        #region ShowRibbonCustomizationDialog
        /// <summary>
        /// Creates the ribbon customization dialog and display dependent on customizationType
        /// </summary>
        /// <param name="customizationType"></param>
        public void ShowRibbonCustomizationDialog(RibbonCustomizationType customizationType)
        {
            // Returns without showing anything when no customization provider is set, when there
            // is no manager, or when the provider disallows the requested kind of customization.
            if (this.ribbonCustomizationProvider == null ||
                this.ToolbarsManager == null ||
                (customizationType == RibbonCustomizationType.QuickAccessToolbar && ribbonCustomizationProvider.AllowQATCustomizationResolved == false) ||
                (customizationType == RibbonCustomizationType.Ribbon && ribbonCustomizationProvider.AllowRibbonCustomizationResolved == false))
                return;

            BeforeRibbonCustomizationDialogDisplayedEventArgs e = new BeforeRibbonCustomizationDialogDisplayedEventArgs(customizationType);
            // BeforeRibbonCustomizationDialogDisplayed fires first. A handler that sets Cancel
            // stops the dialog before any copy is made.
            this.ToolbarsManager.FireEvent(ToolbarEventIds.BeforeRibbonCustomizationDialogDisplayed, e);
            if (e.Cancel)
                return;

            UltraToolbarsManager ultraToolbarsManagerMain = null;

            try
            {
                // The dialog is handed a separate manager, not the live one. Its settings come
                // from a binary round trip, and the image lists, image sizes and customization
                // flag are then assigned one by one.
                ultraToolbarsManagerMain = new UltraToolbarsManager();
                ultraToolbarsManagerMain.ForceControlNameToExtraSharedProps = true;
                CopyToolbarsManager(this.ToolbarsManager, ultraToolbarsManagerMain);
                ultraToolbarsManagerMain.Office2007UICompatibility = this.ToolbarsManager.Office2007UICompatibility;
                ultraToolbarsManagerMain.ImageListLarge = this.ToolbarsManager.ImageListLarge;
                ultraToolbarsManagerMain.ImageListSmall = this.ToolbarsManager.ImageListSmall;
                ultraToolbarsManagerMain.ImageSizeLarge = this.ToolbarsManager.ImageSizeLarge;
                ultraToolbarsManagerMain.ImageSizeSmall = this.ToolbarsManager.ImageSizeSmall;
                ultraToolbarsManagerMain.ImageListTouchLarge = this.ToolbarsManager.ImageListTouchLarge;
                ultraToolbarsManagerMain.ImageListTouchSmall = this.ToolbarsManager.ImageListTouchSmall;
                ultraToolbarsManagerMain.ImageSizeTouchLarge = this.ToolbarsManager.ImageSizeTouchLarge;
                ultraToolbarsManagerMain.ImageSizeTouchSmall = this.ToolbarsManager.ImageSizeTouchSmall;
                // The customized flag is carried over, so the copy reports whether the live ribbon
                // had already been customized.
                ultraToolbarsManagerMain.HasBeenRibbonCustomized = this.ToolbarsManager.HasBeenRibbonCustomized;

                // copy restore point
                ultraToolbarsManagerMain.restorePointStream = new MemoryStream();
                // Copies the live manager's restore point into the copy, creating it first on the
                // live manager if needed, the same way the MDI child's is.
                if ( this.ToolbarsManager.HasRestorePoint == false )
                    this.ToolbarsManager.CreateRestorePoint();
                // A restore point is created on the live manager if it has none. Its stream is
                // then written into the copy's new stream, so the copy carries the same restore
                // point.
                this.ToolbarsManager.restorePointStream.WriteTo( ultraToolbarsManagerMain.restorePointStream );

                UltraToolbarsManager ultraToolbarsManagerMdiChild = null;
                // When an MDI child manager is active, it gets its own copy built the same way.
                // That copy is attached to the main copy through InternalSetActiveMdiChildManager
                // rather than the public setter.
                if (this.ToolbarsManager.ActiveMdiChildManager != null)
                {
                    UltraToolbarsManager mdiChildManager = this.ToolbarsManager.ActiveMdiChildManager;
                    ultraToolbarsManagerMdiChild = new UltraToolbarsManager();
                    ultraToolbarsManagerMdiChild.ForceControlNameToExtraSharedProps = true;
                    CopyToolbarsManager(mdiChildManager, ultraToolbarsManagerMdiChild);
                    ultraToolbarsManagerMdiChild.Office2007UICompatibility = mdiChildManager.Office2007UICompatibility;
                    ultraToolbarsManagerMdiChild.ImageListLarge = mdiChildManager.ImageListLarge;
                    ultraToolbarsManagerMdiChild.ImageListSmall = mdiChildManager.ImageListSmall;
                    ultraToolbarsManagerMdiChild.ImageSizeLarge = mdiChildManager.ImageSizeLarge;
                    ultraToolbarsManagerMdiChild.ImageSizeSmall = mdiChildManager.ImageSizeSmall;
                    ultraToolbarsManagerMdiChild.ImageListTouchLarge = mdiChildManager.ImageListTouchLarge;
                    ultraToolbarsManagerMdiChild.ImageListTouchSmall = mdiChildManager.ImageListTouchSmall;
                    ultraToolbarsManagerMdiChild.ImageSizeTouchLarge = mdiChildManager.ImageSizeTouchLarge;
                    ultraToolbarsManagerMdiChild.ImageSizeTouchSmall = mdiChildManager.ImageSizeTouchSmall;

                    // The MDI child copy is flagged as being customized, as the main copy is
                    // below.
                    ultraToolbarsManagerMdiChild.RibbonCustomizationInProgress = true;

                    // copy restore point
                    if ( mdiChildManager.HasRestorePoint == false )
                        mdiChildManager.CreateRestorePoint();
                    
                    ultraToolbarsManagerMdiChild.restorePointStream = new MemoryStream();
                    mdiChildManager.restorePointStream.WriteTo( ultraToolbarsManagerMdiChild.restorePointStream );

                    // call internal method to set mdi values directly, without affecting the intialize state
                    ultraToolbarsManagerMain.InternalSetActiveMdiChildManager( ultraToolbarsManagerMdiChild, false );
                }
                ultraToolbarsManagerMain.RibbonCustomizationInProgress = true;
                // Holds the live manager for the steps that run after the dialog closes.
                UltraToolbarsManager saveTBsForCopiedManager = this.ToolbarsManager;

                // The provider shows its dialog against the copied manager and returns the user's
                // result.
                DialogResult result = ribbonCustomizationProvider.ShowCustomizationDialog(ultraToolbarsManagerMain, customizationType);
                if (result == DialogResult.OK)
                {
                    // Only an OK result marks the live manager as customized and copies the edited
                    // state back into it through another binary round trip.
                    saveTBsForCopiedManager.HasBeenRibbonCustomized = true;
                    CopyToolbarsManager(ultraToolbarsManagerMain, saveTBsForCopiedManager);
                }
                // Metrics are dirtied and AfterRibbonCustomizationDialogClosed fires whatever the
                // result, and handlers receive the DialogResult.
                saveTBsForCopiedManager.Ribbon.DirtyAllMetrics();
                AfterRibbonCustomizationDialogClosedEventArgs e1 = new AfterRibbonCustomizationDialogClosedEventArgs(result);
                saveTBsForCopiedManager.FireEvent(ToolbarEventIds.AfterRibbonCustomizationDialogClosed, e1);
            }                    
            finally
            {
                // The main copy is disposed even when the dialog or a copy step throws.
                if (ultraToolbarsManagerMain != null)
                    ultraToolbarsManagerMain.Dispose();
            }
        }

        /// <summary>
        /// Saves the source to an in-memory binary stream and loads the destination from it. Saving
        /// leaves the stream position at the end, so the Seek back to the start makes
        /// LoadFromBinary read from the first byte written.
        /// </summary>
        private void CopyToolbarsManager(UltraToolbarsManager srcToolbarsManager, UltraToolbarsManager destToolbarsManager)
        {
            MemoryStream ms = new MemoryStream();
            try
            {
                srcToolbarsManager.SaveAsBinary(ms, true);
                ms.Seek(0, SeekOrigin.Begin);

                destToolbarsManager.LoadFromBinary(ms);
            }
            finally
            {
                if (ms != null)
                    ms.Dispose();
            }
        }
        #endregion //ShowRibbonCustomizationDialog

        #region ShouldSerialize, Reset

        /// <summary>
        /// Returns true if any of the ribbon's attributes differ from the default.
        /// </summary>
        /// <returns>true if any of the ribbon's attributes differ from the default.</returns>
        public bool ShouldSerialize( )
        {
            // True as soon as any attribute differs from its default. The literal defaults tested
            // here are: caption null, group border style Default, visible false, both
            // auto-collapse thresholds -1, menu bar key tips reserved, and the image, key tip
            // tooltip and inactive caption fields null. Appearances count only when the collection
            // exists and itself reports something to serialize.
            return 
                ( this.caption != null ) ||
                ( this.groupBorderStyle != UIElementBorderStyle.Default ) ||
                ShouldSerializeContextualTabGroups( ) ||
                ShouldSerializeTag( ) ||
                ShouldSerializeApplicationMenu( ) ||
                ShouldSerializeGroupSettings( ) ||
                ShouldSerializeIsMinimized( ) ||
                ShouldSerializeQuickAccessToolbar( ) ||
                ShouldSerializeTabs( ) ||
                this.visible ||
                ShouldSerializeTabSettings() ||
                AutoCollapseThresholdHorizontal != -1 ||
                AutoCollapseThresholdVertical != -1 ||
                (this.appearances != null && this.appearances.ShouldSerialize()) ||
                this.applicationMenuButtonImage != null ||
                this.reservedKeyTipToolTipText != null ||
                this.reservedKeyTipToolTipTitle != null ||
                this.reserveMenuBarKeyTips == false ||
                ShouldSerializeTabItemToolbar() ||
                this.captionInactive != null ||
                this.ShouldSerializeAccessibleDescription() ||
                this.ShouldSerializeFileMenuButtonCaption() ||
                this.ShouldSerializeFileMenuButtonCaptionVisible() ||
                this.ShouldSerializeFileMenuStyle() ||
                this.ShouldSerializeApplicationMenu2010() ||                
                this.ShouldSerializeRibbonCustomizationProvider() ||
                this.ShouldSerializeAllowAutoHide() ||
                this.ShouldSerializeTabItemAreaDisplayStyle() ||
                this.ShouldSerializeNotificationBadgeSettings() ||
                this.ShouldSerializeCaptionButtonsAppearances() ||
                this.ShouldSerializeDefaultCaptionButtonsAppearances() ||
                this.ShouldSerializeMaximizedMdiChildFormCaptionButtonsAppearances() ||
                this.ShouldSerializeMultiMonitorDropDownBehavior();
        }

        /// <summary>
        /// Resets each attribute of the ribbon to its default value.
        /// </summary>
        public void Reset()
        {
            // Assigns the same literal defaults that ShouldSerialize tests, through the public
            // properties. The appearances collection is reset only if it has been created.
            this.Caption = null;
            this.ResetContextualTabGroups(  );
            this.ResetTag( );
            this.ResetApplicationMenu( );
            this.ResetGroupSettings( );
            this.ResetIsMinimized( );
            this.ResetQuickAccessToolbar( );
            this.ResetTabs( );
            this.Visible = false;
            this.ResetTabSettings( );
            this.GroupBorderStyle = UIElementBorderStyle.Default;
            this.AutoCollapseThresholdHorizontal = - 1;
            this.AutoCollapseThresholdVertical = -1;
            this.ApplicationMenuButtonImage = null;
            if (this.appearances != null)
                this.appearances.Reset();
            this.ReservedKeyTipToolTipText = null;
            this.ReservedKeyTipToolTipTitle = null;
            this.ReserveMenuBarKeyTips = true;
            this.ResetTabItemToolbar();
            this.CaptionInactive = null;
            this.ResetAccessibleDescription();
            this.ResetFileMenuButtonCaption();
            this.ResetFileMenuStyle();
            this.ResetFileMenuButtonCaptionVisible();
            this.ResetApplicationMenu2010();
            this.ResetRibbonCustomizationProvider();
            this.ResetAllowAutoHide();
            this.ResetTabItemAreaDisplayStyle();
            this.ResetNotificationBadgeSettings();
            this.ResetCaptionButtonsAppearances();
            this.ResetDefaultCaptionButtonsAppearances();
            this.ResetMaximizedMdiChildFormCaptionButtonsAppearances();
            this.ResetMultiMonitorDropDownBehavior();
        }

        #endregion // ShouldSerialize, Reset

        #region Internal Methods

        /// <summary>
        /// Returns the ui element border widths.
        /// </summary>
        /// <param name="style">Border style</param>
        /// <returns>UIElementBorderWidths.</returns>
        internal UIElementBorderWidths CalculateBorderWidths(UIElementBorderStyle style)
        {
            // Convenience overload that measures all four sides.
            return this.CalculateBorderWidths(style, Border3DSide.All);
        }

        /// <summary>
        /// Prefers the manager's calculation so the manager's settings apply. Without a manager it
        /// falls back to the shared DrawUtility calculation.
        /// </summary>
        internal UIElementBorderWidths CalculateBorderWidths(UIElementBorderStyle style, Border3DSide sides)
        {
            if (this.ToolbarsManager != null)
                return this.ToolbarsManager.CalculateBorderWidths(style, sides);

            return DrawUtility.CalculateBorderWidths(style, sides);
        }

        /// <summary>
        /// Measures a group caption as image plus text, using the resolved caption appearance and
        /// its image alignment. A null group is measured with a sample string and treated as having
        /// a dialog box launcher, which gives a generic caption size. Text is measured only when a
        /// container exists; otherwise the text size is empty.
        /// </summary>
        internal Size CalculateGroupCaptionSize(RibbonGroup group)
        {
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.AllRender;
            this.ResolveGroupCaptionAppearance(group, ref appearance, ref flags);

            ContentAlignment contentAlignment = AppearanceData.ContentAlignmentFromHVAlign(appearance.ImageHAlign, appearance.ImageVAlign);

            string captionText = (group == null) ? "Wj" : group.Caption;
            Size captionSize = (this.RibbonContainer != null)
                ? ImageAndTextUIElement.CalculateTextSize(captionText, System.Drawing.Text.HotkeyPrefix.None, false, this.RibbonContainer, ref appearance, false, Size.Empty)
                : Size.Empty;

            Size imageSize = this.ImageSize;
            Size groupCaptionSize = ImageAndTextUIElement.CalculateImageAndTextSize(imageSize, captionSize, Size.Empty, Size.Empty, Size.Empty, false, UIElementBorderStyle.None, 0, contentAlignment);

            Size dlbSize = this.Metrics.DialogBoxLauncherSize;
            // Example: a 60 by 16 caption with a 15 by 14 launcher becomes 77 wide (60 + 15 + a
            // 2-pixel gap) and stays 16 high. A 20-pixel-high launcher would raise the height to
            // 20.
            if (group == null || group.IsDialogBoxLauncherVisible)
            {
                groupCaptionSize.Width += dlbSize.Width + 2;
                groupCaptionSize.Height = Math.Max(groupCaptionSize.Height, dlbSize.Height);
            }

            return groupCaptionSize;
        }

        /// <summary>
        /// No hot tracking without a manager or in design mode. While a popup is open, tracking is
        /// allowed only for tab, auto-hide and backstage popups, or for a group popup belonging to
        /// this same group; any other popup blocks it. With no popup open, tracking follows whether
        /// the form is active.
        /// </summary>
        internal bool CanHotTrack(RibbonGroup group)
        {
            UltraToolbarsManager manager = this.ToolbarsManager;
            if (manager == null || manager.IsDesignMode == true)
                return false;

            if (manager.CurrentPopupControl != null)
            {
                MenuAgentBase menuAgent = manager.CurrentPopupControl.MenuAgent;
                if (menuAgent is RibbonTabMenuAgent)
                    return true;

                if (menuAgent is RibbonGroupMenuAgent && ((RibbonGroupMenuAgent)menuAgent).Group == group)
                    return true;

                if (menuAgent is BackStageMenuAgent)
                    return true;

                if (menuAgent is RibbonAutoHideMenuAgent)
                    return true;

                return false;
            }
            else if (manager.IsFormActiveInternal == false)
                return false;

            return true;
        }

        /// <summary>
        /// Clears the focused item and, when key tips are showing, hides them too.
        /// </summary>
        internal void ClearItemWithFocus()
        {
            this.SetItemWithFocus(null);
            
            if (this.HasKeyTipManager && this. KeyTipManager.IsActive)
                this. KeyTipManager.HideKeyTips();
        }

        /// <summary>
        /// Forwards to every tab in the collection, visible or not.
        /// </summary>
        internal void CloseAllOpenSubmenus()
        {
            for (int i = 0; i < this.Tabs.Count; i++)
                this.Tabs[i].CloseAllOpenSubmenus();
        }

        /// <summary>
        /// Closes each popup the ribbon may own, in this order: the tab drop-down, the application
        /// menu, submenus of the quick access toolbar and the tab item toolbar, the auto-hide
        /// popup, and finally open submenus in all tabs. The field null checks skip parts that were
        /// never created, so closing them never creates them.
        /// </summary>
        internal void CloseAllPopups()
        {
            if (this.IsTabPopupOpen)
                this.TabMenuAgent.CloseDropDown(false);

            if (this.applicationMenu != null)
                this.applicationMenu.CloseDropDown();

            if (this.quickAccessToolbar != null)
                this.quickAccessToolbar.CloseOpenSubmenuTools(null);

            if (this.tabItemToolbar != null)
                this.tabItemToolbar.CloseOpenSubmenuTools(null);

            if (this.autoHideMenuAgent != null)
                this.autoHideMenuAgent.CloseDropDown(false);

            this.CloseAllOpenSubmenus();
        }

        /// <summary>
        /// Invalidates cached layout at three levels: the tab manager's metrics and font, the
        /// ribbon's own metrics, and each tab's metrics.
        /// </summary>
        internal void DirtyAllMetrics()
        {
            this.DirtyTabManager(TabManagerChangeType.AllMetrics | TabManagerChangeType.Font);
            this.Metrics.Dirty(RibbonMetricsFlags.AllMetrics);

            for (int i = 0; i < this.Tabs.Count; i++)
                this.Tabs[i].DirtyAllMetrics( );
        }

        /// <summary>
        /// Marks only the width available to the quick access toolbar in the top area as stale.
        /// </summary>
        internal void DirtyCaptionArea()
        {
            this.Metrics.Dirty(RibbonMetricsFlags.QatTopAreaWidthAvailable);
        }
                       
        /// <summary>
        /// Dirties the caption area's child elements, if that element exists, so they are rebuilt
        /// on the next layout.
        /// </summary>
        internal void DirtyRibbonCaptionElement( )
        {
            UIElement ce = this.GetRibbonElement(typeof(RibbonCaptionAreaUIElement));
            if (ce != null)
                ce.DirtyChildElements(true);
        }

        /// <summary>
        /// Diconnects merged items
        /// </summary>
        internal void DisconnectMergedItems()
        {
            // Each merged part is disconnected in turn. Optional parts are checked through the Has
            // properties, so they are not created just to be disconnected. Metrics are dirtied
            // afterwards because the set of tabs and tools may have changed.
            this.DisconnectMergedContextualTabGroups();
            this.DisconnectMergedTabs();
            if (this.HasApplicationMenu)
                this.ApplicationMenu.DisconnectMergedItems();

            if (this.HasApplicationMenu2010)
                this.ApplicationMenu2010.DisconnectMergedItems();

            if (this.HasQuickAccessToolbar)
                this.QuickAccessToolbar.DisconnectMergedItems();

            if (this.HasTabItemToolbar)
                this.TabItemToolbar.DisconnectMergedItems();

            this.DirtyAllMetrics();
        }
        

        /// <summary>
        /// Shows a tooltip for a caption button. The display options button uses a localized
        /// string. Every other id is used as a command value to look up the item in the form's
        /// Windows system menu.
        /// </summary>
        internal void DisplayFormCaptionToolTip(SystemButtonId id)
        {
            if ( this.ToolbarsManager == null ||
                this.ToolbarsManager.ToolTipDisplayStyle == ToolTipDisplayStyle.None )
                return;

            // Needs a form that hosts the manager and already has a handle, because the system
            // menu is read through that handle.
            Form mainForm = this.ToolbarsManager == null ? null : this.ToolbarsManager.DockWithinContainer as Form;
            if (mainForm == null ||
                !mainForm.IsHandleCreated)
                return;

            string menuItemText = null;
            if ( id == SystemButtonId.RibbonDisplayOptions )
            {
                menuItemText = SR.GetString("RibbonDisplayOptions");
            }
            else
            {
                try
                {
                    IntPtr ptrSysMenu = NativeWindowMethods.GetSystemMenuApi(mainForm.Handle, false);
                    if (!ptrSysMenu.Equals(System.IntPtr.Zero))
                    {
                        // get the menu string buffer
                        StringBuilder sb = new StringBuilder(100);
                        // for some reason the return isn't a bool
                        int iRetVal = NativeWindowMethods.GetMenuStringApi(ptrSysMenu, (uint)id, ref sb, sb.Capacity, 0);
                        // The last argument, 0, makes GetMenuString find the item by command id. A
                        // positive return is the number of characters copied into the
                        // 100-character buffer.
                        if (iRetVal > 0)
                        {
                            menuItemText = sb.ToString();

                            // strip off any ALT+F4/CTRL+F4 accelleration key reference
                            int acceleratorKeyIndex = menuItemText.IndexOf('\t');
                            // Example: an item text of Close, then a tab, then Alt+F4 keeps only
                            // Close.
                            if (acceleratorKeyIndex >= 0)
                                menuItemText = menuItemText.Substring(0, acceleratorKeyIndex);

                            // strip off mnemonics
                            menuItemText = Infragistics.Win.Utilities.StripMnemonics(menuItemText);
                        }
                    }
                }
                catch { }
            }

            // Any exception from the native calls is swallowed and leaves the text null, so no
            // tooltip appears. The same happens when the menu has no such item.
            if (menuItemText != null)
                this.toolbarsManager.DisplayToolTip(menuItemText);
        }

        /// <summary>
        /// Maps the four arrow keys to layout directions. Any other key returns the enum value cast
        /// from -1.
        /// </summary>
        internal static RibbonLayoutItemDirection GetDirection(Keys keyCode)
        {
            RibbonLayoutItemDirection direction = (RibbonLayoutItemDirection)(-1);

            switch (keyCode)
            {
                case Keys.Left:
                    direction = RibbonLayoutItemDirection.Left;
                    break;

                case Keys.Up:
                    direction = RibbonLayoutItemDirection.Above;
                    break;

                case Keys.Right:
                    direction = RibbonLayoutItemDirection.Right;
                    break;

                case Keys.Down:
                    direction = RibbonLayoutItemDirection.Below;
                    break;
            }

            return direction;
        }

        /// <summary>
        /// Searches the ribbon container's whole element tree for the first descendant of the given
        /// type.
        /// </summary>
        internal UIElement GetRibbonElement(Type elementType)
        {
            return this.GetRibbonElement(elementType, null);
        }

        /// <summary>
        /// Returns null when there is no container or the container has no main element. A non-null
        /// context narrows the search to a descendant of that type with that context.
        /// </summary>
        internal UIElement GetRibbonElement(Type elementType, object context)
        {
            ControlUIElementBase parentUIElement = this.RibbonContainer == null
                                                       ? null
                                                       : ((IUltraControlElement)this.RibbonContainer).MainUIElement;

            if (parentUIElement == null)
                return null;

            return context != null
                       ? parentUIElement.GetDescendant(elementType, context)
                       : parentUIElement.GetDescendant(elementType);
        }        

        /// <summary>
        /// Starts from the border widths of the resolved group border style and adds the space each
        /// ribbon style needs. Example: Office2007 with Rounded1Etched and flat mode off adds 1 on
        /// the left, 2 and then 4 on the right, and 4 on top, so a 1,1,1,1 border becomes 2 left, 7
        /// right, 5 top and 1 bottom. Office2010 instead adds the separator width reported by
        /// RibbonMetrics to the right side.
        /// </summary>
        internal UIElementBorderWidths GetGroupBorderWidths()
        {
            UIElementBorderStyle style = this.GroupBorderStyleResolved;

            UIElementBorderWidths widths = this.CalculateBorderWidths(style);

            if (style == UIElementBorderStyle.Rounded1Etched && this.ToolbarsManager != null && this.ToolbarsManager.UseFlatModeResolved == false)
            {
                widths.Left += 1;
                widths.Right += 2;
            }
            else
            {
                widths.Left += 1;
                widths.Right += 1;
            }

            switch (this.Style)
            {
                case RibbonStyle.Office2007:
                    widths.Right += 4;
                    widths.Top += 4;
                    break;

                case RibbonStyle.Office2010:
                    int arrowWidth; UIElementBorderStyle arrowBorderStyle;
                    int line1width = RibbonMetrics.GetGroupSeparatorWidthOffice2010(out arrowWidth, out arrowBorderStyle);
                    widths.Right += line1width;
                    widths.Top += 1;
                    break;

                case RibbonStyle.Office2013:
                    widths.Right += 4;
                    widths.Top += 1;
                    break;
            }

            return widths;
        }

        /// <summary>
        /// Returns the menu object that matches the resolved file menu style, or null for None or
        /// any other style.
        /// </summary>
        internal ApplicationMenuBase GetResolvedFileMenu()
        {
            if (this.FileMenuStyleResolved == FileMenuStyle.ApplicationMenu)
                return this.ApplicationMenu;

            if (this.FileMenuStyleResolved == FileMenuStyle.ApplicationMenu2010)
                return this.ApplicationMenu2010;

            return null;
        }

        /// <summary>
        /// Only a RibbonTabManager draws this tab style; with any other tab manager type the call
        /// does nothing.
        /// </summary>
        internal void DrawVS2005Tab(ref UIElementDrawParams drawParams, Color baseColor, ITabItem tab)
        {
            RibbonTabManager ribbonTabManager = this.TabManager as RibbonTabManager;
            if (ribbonTabManager != null)
                ribbonTabManager.DrawVS2005Tab(ref drawParams, baseColor, tab);
        }

        /// <summary>
        /// Each single-argument overload passes true as the second argument to the matching
        /// two-argument overload.
        /// </summary>
        internal void BringIntoView(RibbonGroup group)
        {
            this.BringIntoView(group, true);
        }

        internal void BringIntoView(ToolBase tool)
        {
            this.BringIntoView(tool, true);
        }

        internal void BringIntoView(RibbonTab tab)
        {
            this.BringIntoView(tab, true);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This is normal code complexity, not too complex")]
        internal FormCaptionButtons GetCaptionAreaButtons(bool honorMdiChildActivation, bool isAutoHideState)
        {
            // Builds a flag set by OR-ing bits into an int. The display options button is added
            // first when auto-hide is allowed and no Office2013-style backstage is open.
            // ToolbarsManager is dereferenced without a check, so a manager must exist.
            Form mainForm = this.ToolbarsManager.DockWithinContainer as Form;

            var buttonsToDraw = 0;
            if (this.AllowAutoHideResolved)
            {
                if (!this.IsOffice2013StyleBackStageOpen)
                    buttonsToDraw |= (int) FormCaptionButtons.RibbonDisplayOptions;
            }

            if ( mainForm != null )
            {
                // Caption buttons are added only for a form that is not a maximized MDI child, and
                // only when the manager draws a rounded form with no glass area.
                Form mdiParentForm = mainForm == null ? null : ToolbarsManagerUtilities.GetMdiParent(mainForm);

                // when running within an MDI child, don't show 
                // buttons for a maximize form
                if (mainForm != null &&
                    (mdiParentForm == null ||
                    mainForm.WindowState != FormWindowState.Maximized))
                {
                    // add buttons only when we're not drawing a typical windows forms caption
                    if (this.ToolbarsManager.IsFormRounded == true &&
                        this.ToolbarsManager.HasGlassArea == false)
                    {
                        // don't draw caption buttons if we're NOT drawing a gripper
                        if (mainForm.ControlBox == false)
                            return (FormCaptionButtons) buttonsToDraw;

                        // don't draw a maximized MDI child's buttons when the MDI child form's 
                        // is not active, as is the MDI style, unless the MDI child form is minimized
                        if (honorMdiChildActivation == true &&
                            mainForm.IsMdiChild == true &&
                            mdiParentForm != null &&
                            mdiParentForm.ActiveMdiChild != mainForm &&
                            (this.ToolbarsManager.CurrentToolbarFormBorderStyle == ToolbarFormBorderStyle.Office2007 ||
                            this.ToolbarsManager.CurrentToolbarFormBorderStyle == ToolbarFormBorderStyle.Office2010))
                            return 0;

                        // Once past those checks, Close is always added. In the auto-hide state
                        // only Close and the display options bit are returned.
                        buttonsToDraw |= (int)FormCaptionButtons.Close;

                        if (isAutoHideState)
                            return (FormCaptionButtons)buttonsToDraw;

                        // With a maximize or minimize box, two window-size buttons are added
                        // according to the window state. Maximized gives Restore and Minimize;
                        // Minimized gives Maximize and Restore; Normal gives Maximize and
                        // Minimize. Alongside them, the help button appears only for the
                        // Office2013 form border style, but it appears on its own whenever neither
                        // box is present.
                        if (mainForm.MaximizeBox ||
                            mainForm.MinimizeBox)
                        {
                            if (mainForm.WindowState == FormWindowState.Maximized)
                                buttonsToDraw |= (int)FormCaptionButtons.Restore;
                            else
                                buttonsToDraw |= (int)FormCaptionButtons.Maximize;

                            if (mainForm.WindowState == FormWindowState.Minimized)
                                buttonsToDraw |= (int)FormCaptionButtons.Restore;
                            else
                                buttonsToDraw |= (int)FormCaptionButtons.Minimize;

                            if (mainForm.HelpButton &&
                                this.ToolbarsManager.CurrentToolbarFormBorderStyle == ToolbarFormBorderStyle.Office2013)
                                buttonsToDraw |= (int)FormCaptionButtons.ContextHelp;
                        }
                        else if (mainForm.HelpButton)
                            buttonsToDraw |= (int)FormCaptionButtons.ContextHelp;
                    }
                }
            }

            return (FormCaptionButtons)buttonsToDraw;
        }

        /// <summary>
        /// Appends to the caller's list rather than replacing it. Nothing is added unless the
        /// ribbon is visible, its tab page is in view and a tab is selected, and only the selected
        /// tab's groups are searched.
        /// </summary>
        internal void GetGroupsThatMatchMnemonic(char charCode, List<RibbonGroup> groupsForThisMnemonic)
        {
            if ((VisibleResolved) &&
                 (this.IsTabPageInView) &&
                 (this.SelectedTab != null))
            {
                this.SelectedTab.GetGroupsThatMatchMnemonic(charCode, groupsForThisMnemonic);
            }
        }

        /// <summary>
        /// Adds each visible tab whose mnemonic matches, so several tabs can match the same
        /// character. Nothing is added when the ribbon is hidden or its tab collection was never
        /// created.
        /// </summary>
        internal void GetTabsThatMatchMnemonic(char charCode, List<RibbonTab> tabsForThisMnemonic)
        {
            if (VisibleResolved && tabs != null)
            {
                foreach (RibbonTab tab in this.tabs.VisibleTabs)
                {
                    if (tab.IsMnemonic(charCode))
                        tabsForThisMnemonic.Add(tab);
                }
            }
        }

        /// <summary>
        /// As with the group search, only the selected tab's tools are examined, and only while its
        /// page is in view; matches are appended to the caller's list.
        /// </summary>
        internal void GetToolsThatMatchMnemonic( char charCode, List<IProcessMnemonic> toolsForThisMnemonic)
        {
            if ((VisibleResolved) &&
                 (this.IsTabPageInView) &&
                 (this.SelectedTab != null))
            {
                this.SelectedTab.GetToolsThatMatchMnemonic(charCode, toolsForThisMnemonic);
            }
        }

        /// <summary>
        /// Appends an increasing counter, starting at 1, to the default key until the collection
        /// reports the key as unused. Example: with Tab1 and Tab2 already present and defaultKey
        /// Tab, it tests Tab1 and Tab2, then returns Tab3. The collection is not changed, so the
        /// caller adds the item itself.
        /// </summary>
        static internal string GetUniqueKey(KeyedSubObjectsCollectionBase keyedCollection, string defaultKey)
        {
            int count = 1;
            string key;
            do
            {
                key = defaultKey + count.ToString();
                count++;
            }
            while (keyedCollection.Exists(key));

            return key;
        }
        #endregion //Internal Methods
    }
}
