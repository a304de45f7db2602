/*
 * Keeps a ribbon's tabs, application menus, quick access toolbar, tab item toolbar and contextual
 * tab groups wired to this ribbon and its toolbars manager, and dirties cached metrics whenever
 * layout inputs change. Two entry points set that wiring up, Initialize and HookupAllSubObjects,
 * and both end by verifying contextual tabs and then the selected tab. The remaining methods react
 * to outside events: MDI merging, customize mode, container resizes, form caption and window-state
 * changes, and manager property changes. Keyboard navigation runs from ProcessNavigationKey, which
 * uses ProcessTabKey to walk a cycle of RibbonTabOperation steps until one yields the next
 * focusable RibbonItem. Caption-area appearance resolution passes through overloads that fill in
 * the active and glass state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class Ribbon : SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner, Infragistics.Win.UIAutomation.IProvideUIAutomation
    {
        #region HookupAllSubObjects
        /// <summary>
        /// Each tab, both application menus, the quick access toolbar and the tab item toolbar
        /// re-link their own children first. Next, popup group tools in the manager's Tools that
        /// have no underlying group are matched to ribbon groups by key. Last, caption button
        /// appearances get their owner, contextual tabs are verified, all metrics are dirtied and
        /// the selected tab is checked again.
        /// </summary>
        internal void HookupAllSubObjects()
        {
            // Tabs are hooked up before the popup matching below, which walks tab.Groups and calls
            // HookUpDeserializedPopupGroup on them.
            for (int i = 0; i < this.Tabs.Count; i++) { this.Tabs[i].HookupAllSubObjects(); }

            if (this.applicationMenu != null)
                this.applicationMenu.HookupAllSubObjects();

            if (this.applicationMenu2010 != null)
                this.applicationMenu2010.HookupAllSubObjects();

            if (this.quickAccessToolbar != null)
                this.quickAccessToolbar.HookupAllSubObjects();

            // The tab item toolbar only needs its tools hooked up, so it calls HookupTools rather
            // than a full sub-object hookup.
            if (this.tabItemToolbar != null)
                this.tabItemToolbar.HookupTools();

            // The popup matching needs the manager's Tools collection, so it is skipped entirely
            // when the ribbon has no manager.
            UltraToolbarsManager manager = this.ToolbarsManager;
            if (manager != null)
            {
                ToolsCollectionBase tools = manager.Tools;

                // process in reverse since the order of the tool is popup then child popup...
                for (int i = tools.Count - 1; i >= 0; i--)
                {
                    PopupRibbonGroupTool popup = tools[i] as PopupRibbonGroupTool;

                    // Popups whose UnderlyingGroup is already set are skipped. For an unlinked
                    // popup, every group of every tab is scanned, and each group whose
                    // GetPopupGroupKey equals the popup's Key is given that popup, so the scan
                    // does not stop at the first match.
                    if (popup != null && popup.UnderlyingGroup == null)
                    {
                        for (int j = 0, count = this.Tabs.Count; j < count; j++)
                        {
                            RibbonTab tab = this.Tabs[j];

                            for (int k = 0, groupsCount = tab.Groups.Count; k < groupsCount; k++)
                            {
                                RibbonGroup group = tab.Groups[k];

                                if (group.GetPopupGroupKey() == popup.Key)
                                {
                                    group.HookUpDeserializedPopupGroup(popup);
                                }
                            }
                        }
                    }
                }
            }

            // Each appearances object is given the manager as owner only when its matching Has...
            // property reports that it exists.
            if (this.HasCaptionButtonsAppearances)
                this.CaptionButtonsAppearances.InitializeOwner(this.ToolbarsManager);

            if (this.HasDefaultCaptionButtonsAppearances)
                this.DefaultCaptionButtonsAppearances.InitializeOwner(this.ToolbarsManager);

            if (this.HasMaximizedMdiChildFormCaptionButtonsAppearances)
                this.MaximizedMdiChildFormCaptionButtonsAppearances.InitializeOwner(this.ToolbarsManager);

            // The selected tab is verified last, after contextual tabs were checked and metrics
            // dirtied, so it is judged against the contextual tab state just computed.
            this.VerifyContextualTabs();

            this.DirtyAllMetrics();

            // re-verify
            this.VerifySelectedTab();
        }
        #endregion //HookupAllSubObjects

        #region Initialize
        /// <summary>
        /// Stores the manager first. When the manager is null, nothing else runs: sub-objects keep
        /// their previous owner state and no metrics are dirtied. Otherwise each existing
        /// sub-object collection is given this ribbon as its owner.
        /// </summary>
        internal void Initialize(UltraToolbarsManager toolbarsManager)
        {
            this.toolbarsManager = toolbarsManager;

            if (this.toolbarsManager != null)
            {
                if (this.quickAccessToolbar != null)
                    this.quickAccessToolbar.Initialize(this);

                if (this.contextualTabGroups != null)
                    this.contextualTabGroups.Initialize(this);

                if (this.applicationMenu != null)
                    this.applicationMenu.Initialize(this);

                if (this.applicationMenu2010 != null)
                    this.applicationMenu2010.Initialize(this);

                if (this.tabItemToolbar != null)
                    this.tabItemToolbar.Initialize(this);

                if (this.groupSettings != null)
                    this.groupSettings.Initialize(this);

                if (this.tabs != null)
                    this.tabs.Initialize(this);

                if (this.tabSettings != null)
                    this.tabSettings.Initialize(this);

                // The ribbon's appearances holder is pointed at the manager's own Appearances
                // collection rather than a separate one.
                if (this.appearances != null && this.toolbarsManager != null)
                    this.appearances.Appearances = this.toolbarsManager.Appearances;

                // The closing steps follow the same order as HookupAllSubObjects: contextual tabs
                // first, then the selected tab, then a full metrics dirty.
                this.VerifyContextualTabs();

                // re-verify
                this.VerifySelectedTab();

                // We need to do this so caption height, etc. is accurate.
                //
                this.Metrics.Dirty(Ribbon.RibbonMetricsFlags.AllMetrics);
            }
        }
        #endregion //Initialize

        #region IsSystemMenuVisibleInCaption
        /// <summary>
        /// Can return true only when the manager draws a rounded form on a Form container. The form
        /// must show its icon, must not be an inactive MDI child, and must have a control box. A
        /// hidden ribbon then always shows the menu. A visible one shows it only when the file menu
        /// button style is not Orb and the caption area is visible. For example, a visible ribbon
        /// using the Orb style returns false.
        /// </summary>
        internal bool IsSystemMenuVisibleInCaption(bool honorMdiChildActivation)
        {
            if (this.toolbarsManager != null && this.toolbarsManager.IsFormRounded)
            {
                // A container that is not a Form gives null here, and the next check then returns
                // false.
                System.Windows.Forms.Form form = this.toolbarsManager.DockWithinContainer as System.Windows.Forms.Form;

                // if there's no form or we haven't assigned an icon then don't show it
                if (form == null || !form.ShowIcon)
                    return false;

                if (this.IsOnInactiveMdiChild)
                    return false;

                // if there's no control box, don't show the system menu button
                if (!form.ControlBox)
                    return false;

                // When the ribbon is not visible, the system menu button | icon is shown as well
                //
                if (!this.visible)
                    return true;

                // With the ribbon visible, this is the only path that still returns true.
                if (this.FileMenuButtonStyleResolved != FileMenuButtonStyle.Orb && this.IsCaptionAreaVisible)
                    return true;
            }

            return false;
        }
        #endregion //IsSystemMenuVisibleInCaption

        #region InvalidateApplicationMenuButton
        /// <summary>
        /// Repaints the application menu button in the ribbon. While the application menu is open,
        /// it also repaints the copy of that button drawn inside the menu's popup control.
        /// </summary>
        internal void InvalidateApplicationMenuButton()
        {
            UIElement elem = this.GetRibbonElement(typeof(ApplicationMenuButtonUIElementBase));

            if (elem != null)
                elem.Invalidate();

            // Also invalidate the popup button element if applicable.
            //
            if (this.applicationMenu != null && this.applicationMenu.IsOpen)
            {
                // Finds the button element under the popup control's root UI element. A null
                // result is skipped.
                UIElement popupElem = this.applicationMenu.MenuAgent.PopupControl.GetControlUIElement().GetDescendant(
                    typeof(ApplicationMenuButtonUIElementBase));

                if (popupElem != null)
                    popupElem.Invalidate();
            }
        }
        #endregion //InvalidateApplicationMenuButton

        #region InvalidateGroupLayouts
        internal void InvalidateGroupLayouts(bool invalidateItems)
        {
            // Forwards invalidateItems to every tab. The bound comes from Tabs, while the element
            // is read through the tabs field.
            for (int i = 0, count = this.Tabs.Count; i < count; i++)
            {
                this.tabs[i].InvalidateGroupLayouts(invalidateItems);
            }
        }
        #endregion //InvalidateGroupLayouts

        #region MarkInheritedItems
        /// <summary>
        /// Marks existing tabs and contextual tab groups as Inherited and sets the matching
        /// hasInherited flags. An empty or null collection leaves its flag untouched. The quick
        /// access toolbar is marked only when ShouldSerialize reports it has content, and the
        /// application menu marks its own items.
        /// </summary>
        internal void MarkInheritedItems()
        {
            if (this.tabs != null && this.tabs.Count > 0)
            {
                this.hasInheritedTabs = true;

                for (int i = 0; i < this.tabs.Count; i++)
                    this.tabs[i].Inherited = true;
            }

            if (this.contextualTabGroups != null && this.contextualTabGroups.Count > 0)
            {
                this.hasInheritedContextualTabGroups = true;

                for (int i = 0; i < this.contextualTabGroups.Count; i++)
                    this.contextualTabGroups[i].Inherited = true;
            }

            if (this.quickAccessToolbar != null && this.quickAccessToolbar.ShouldSerialize())
                this.quickAccessToolbar.Inherited = true;

            if (this.applicationMenu != null)
                this.applicationMenu.MarkInheritedItems();
        }
        #endregion //MarkInheritedItems

        #region MergeMdiChild
        /// <summary>
        /// The dock area is read first so that, after the child's tabs are merged, contained
        /// controls can be re-parented to the now-selected tab. Each of the four mergeable parts
        /// merges when either the parent or the child reports having one, so a part present only on
        /// the child still reaches the parent. Metrics are fully dirtied at the end because every
        /// merged part can change ribbon sizes.
        /// </summary>
        internal void MergeMdiChild(Ribbon childRibbon)
        {
            // see if the mdi child needs to reposition the contained controls
            UltraToolbarsDockArea da = this.RibbonContainer;

            this.MergeMdiChildTabs(childRibbon);

            if (null != da)
                da.ReparentContainedControls(this.SelectedTab, true);

            if (this.HasApplicationMenu || childRibbon.HasApplicationMenu)
                this.ApplicationMenu.MergeMdiChild(childRibbon.ApplicationMenu);

            if (this.HasApplicationMenu2010 || childRibbon.HasApplicationMenu2010)
                this.ApplicationMenu2010.MergeMdiChild(childRibbon.ApplicationMenu2010);

            if (this.HasQuickAccessToolbar || childRibbon.HasQuickAccessToolbar)
                this.QuickAccessToolbar.MergeMdiChildToolbar(childRibbon.QuickAccessToolbar);

            if (this.HasTabItemToolbar || childRibbon.HasTabItemToolbar)
                this.TabItemToolbar.MergeMdiChildToolbar(childRibbon.TabItemToolbar);

            this.DirtyAllMetrics();
        }
        #endregion //MergeMdiChild

        #region OnAfterTabMenuCloseUp
        /// <summary>
        /// Only in legacy minimized mode, the tab manager's selected tab is cleared once the tab
        /// popup closes. Otherwise no tab stays highlighted as selected.
        /// </summary>
        internal void OnAfterTabMenuCloseUp()
        {
            if (this.IsMinimized_Legacy)
            {
                this.InitializeTabManagerSelectedTab(null, true);
            }
        }
        #endregion //OnAfterTabMenuCloseUp

        #region OnBeforeTabMenuDropDown
        /// <summary>
        /// Runs regardless of minimized state, so the tab manager shows the current selected tab
        /// while the menu is open.
        /// </summary>
        internal void OnBeforeTabMenuDropDown()
        {
            // When we are minimized we don't want to set the SelectedItem directly since
            // the selected item would be changed when the tab is "hot-tracked".
            //
            this.InitializeTabManagerSelectedTab(this.selectedTab, true);
        }
        #endregion //OnBeforeTabMenuDropDown

        #region OnCustomizeModeBegin
        /// <summary>
        /// Notifies the quick access toolbar, then the tab item toolbar, then each tab.
        /// OnCustomizeModeEnd notifies them in the reverse order.
        /// </summary>
        internal void OnCustomizeModeBegin()
        {
            if (this.quickAccessToolbar != null)
                this.quickAccessToolbar.OnCustomizeModeBegin();

            if (this.tabItemToolbar != null)
                this.tabItemToolbar.OnCustomizeModeBegin();

            for (int i = 0; i < this.Tabs.Count; i++)
            {
                this.Tabs[i].OnCustomizeModeBegin();
            }

            // At design time the QAT size, the tab item area height, the tab manager and the
            // visible tab list are all dirtied after the notifications. At run time nothing is
            // re-measured.
            if (this.IsDesignMode)
            {
                this.Metrics.Dirty(Ribbon.RibbonMetricsFlags.QatSizeChanged);
                this.Metrics.Dirty(Ribbon.RibbonMetricsFlags.TabItemAreaHeight);
                this.DirtyTabManager(
                    TabManagerChangeType.Collection | TabManagerChangeType.AllMetrics);

                this.Tabs.DirtyVisibleTabs();
            }
        }
        #endregion //OnCustomizeModeBegin

        #region OnCustomizeModeEnd
        /// <summary>
        /// Mirrors OnCustomizeModeBegin. The design-time dirtying happens before the notifications,
        /// and the notifications run tabs first and the quick access toolbar last.
        /// </summary>
        internal void OnCustomizeModeEnd()
        {
            // We shouldn't force the qat or tool bar height to be
            // updated at run-time when it's not required.
            //
            if (this.IsDesignMode)
            {
                this.Metrics.Dirty(Ribbon.RibbonMetricsFlags.QatSizeChanged);
                this.Tabs.DirtyVisibleTabs();
                this.Metrics.Dirty(Ribbon.RibbonMetricsFlags.TabItemAreaHeight);
                this.DirtyTabManager(
                    TabManagerChangeType.Collection | TabManagerChangeType.AllMetrics);
            }

            for (int i = 0; i < this.Tabs.Count; i++)
            {
                this.Tabs[i].OnCustomizeModeEnd();
            }

            if (this.tabItemToolbar != null)
                this.tabItemToolbar.OnCustomizeModeEnd();

            if (this.quickAccessToolbar != null)
                this.quickAccessToolbar.OnCustomizeModeEnd();
        }
        #endregion //OnCustomizeModeEnd

        #region OnDockWithinContainerResized
        /// <summary>
        /// Acts only when the result of ShouldHideRibbonArea for the new size differs from the
        /// state recorded at the last change. For example, if the form shrinks past the hide point,
        /// the result is true while the flag is false: open submenus and popups close, metrics are
        /// dirtied, the flag becomes true and the dock area is resized. Shrinking further then
        /// returns true again and matches, so nothing happens.
        /// </summary>
        internal void OnDockWithinContainerResized(System.Drawing.Size newSize)
        {
            if (this.wasHiddenOnLastContainerExtentChange != this.Metrics.ShouldHideRibbonArea(newSize))
            {
                this.CloseAllOpenSubmenus();

                if (this.IsTabPopupOpen)
                    this.TabMenuAgent.CloseDropDown(false);

                if (this.IsAutoHidePopupOpen)
                    this.AutoHideMenuAgent.CloseDropDown(false);

                this.Metrics.Dirty(Ribbon.RibbonMetricsFlags.RibbonContainerResized);
                // Because the flag just differed from the computed value, inverting it makes it
                // equal to that value.
                this.wasHiddenOnLastContainerExtentChange = !this.wasHiddenOnLastContainerExtentChange;

                this.RefreshDockAreaSize();
            }
        }
        #endregion //OnDockWithinContainerResized

        #region OnApplicationMenuButtonClick
        /// <summary>
        /// Finds the application menu button element through the manager and drops the menu down
        /// from its rectangle. Without a manager, or when no such element exists, nothing happens.
        /// </summary>
        internal void OnApplicationMenuButtonClick()
        {
            UIElement elem = this.ToolbarsManager == null ? null :
                this.ToolbarsManager.GetUIElement(typeof(ApplicationMenuButtonUIElementBase), null);

            if (elem == null)
                return;

            this.OnApplicationMenuButtonClick(elem.Rect);
        }        
        #endregion //OnApplicationMenuButtonClick

        #region OnApplicationMenuButtonClick
        internal void OnApplicationMenuButtonClick(System.Drawing.Rectangle fileMenuButtonRect)
        {
            // Anchors the drop-down at the given rectangle. File menu styles other than the two
            // application menu styles do nothing.
            switch (this.FileMenuStyleResolved)
            {
                case FileMenuStyle.ApplicationMenu:
                    this.ApplicationMenu.MenuAgent.DropDown(fileMenuButtonRect);
                    break;
                case FileMenuStyle.ApplicationMenu2010:
                    this.ApplicationMenu2010.MenuAgent.DropDown(fileMenuButtonRect);
                    break;
            }
        }
        #endregion //OnApplicationMenuButtonClick

        #region OnApplicationMenuButtonDoubleClick
        internal void OnApplicationMenuButtonDoubleClick()
        {
            // A double-click on the application menu button closes the form through the same path
            // as the caption Close button.
            this.OnFormCaptionButtonClicked(SystemButtonId.Close);
        }
        #endregion //OnApplicationMenuButtonDoubleClick

        #region OnFormCaptionButtonClicked
        /// <summary>
        /// The ribbon display options button opens its own menu. Every other id is posted to the
        /// form as WM_SYSCOMMAND, with the id's numeric value as the command, so the form handles
        /// it like a system menu command. The message is posted, not sent, so the action happens
        /// after this method returns.
        /// </summary>
        internal void OnFormCaptionButtonClicked(SystemButtonId id)
        {
            const int WM_SYSCOMMAND = 0x0112;

            if (id == SystemButtonId.RibbonDisplayOptions)
            {
                this.OnRibbonDisplayOptionsButtonClick();
                return;
            }

            System.Windows.Forms.Form form = this.ToolbarsManager.DockWithinContainer as System.Windows.Forms.Form;

            // Nothing is posted unless the container is a Form that is top-level or has an MDI
            // parent and already has a window handle.
            if (form == null || (!form.TopLevel && form.MdiParent == null) || !form.IsHandleCreated)
                return;

            // When the close button is pressed we want to ensure those popups are closed prior 
            // to sending the message. Otherwise we end up trying to close any popups twice 
            // when processing the close system menu command.
            //
            if (id == SystemButtonId.Close)
                this.ToolbarsManager.PopupManager.CloseAllPopups();

            // If posting throws, the catch block applies the matching window state or calls Close
            // directly. Any other id, such as ContextHelp, is silently ignored there.
            try
            {
                NativeWindowMethods.PostMessageApi(
                    new System.Runtime.InteropServices.HandleRef(form, form.Handle),
                    WM_SYSCOMMAND,
                    new System.IntPtr((int)id), System.IntPtr.Zero);
            }
            catch (System.Exception)
            {
                switch (id)
                {
                    case SystemButtonId.Maximize:
                        form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                        break;
                    case SystemButtonId.Minimize:
                        form.WindowState = System.Windows.Forms.FormWindowState.Minimized;
                        break;
                    case SystemButtonId.Close:
                        form.Close();
                        break;
                    case SystemButtonId.Restore:
                        form.WindowState = System.Windows.Forms.FormWindowState.Normal;
                        break;
                }
            }
        }
        #endregion //OnFormCaptionButtonClicked

        #region OnFormCaptionChanged
        internal void OnFormCaptionChanged()
        {
            // A caption text change can alter caption layout, so the caption metrics and the
            // caption element are both dirtied.
            this.Metrics.Dirty(Ribbon.RibbonMetricsFlags.RibbonCaptionChanged);
            this.DirtyRibbonCaptionElement();
        }
        #endregion //OnFormCaptionChanged

        #region OnFormWindowStateChanged
        internal void OnFormWindowStateChanged()
        {
            // Only the width available to the QAT in the top area is re-measured when the form's
            // window state changes.
            this.Metrics.Dirty(Ribbon.RibbonMetricsFlags.QatTopAreaWidthAvailable);
        }
        #endregion //OnFormWindowStateChanged

        #region OnMdiChildMaximizedStateChanged
        internal void OnMdiChildMaximizedStateChanged()
        {
            // Dirties caption metrics together with the MDI child maximized state, then the tab
            // area's child elements, then the caption element.
            this.Metrics.Dirty(Ribbon.RibbonMetricsFlags.RibbonCaptionChanged | Ribbon.RibbonMetricsFlags.MdiChildMaximizedState);

            // Make sure the ribbon area is dirtied so the button range updates.
            //
            UIElement ribbonTabArea = this.GetRibbonElement(typeof(RibbonTabAreaUIElement));
            if (ribbonTabArea != null)
                ribbonTabArea.DirtyChildElements(true);

            this.DirtyRibbonCaptionElement();

            System.Windows.Forms.Control dockArea = this.RibbonContainer;

            // When one child is maximized and another is restored, the new parent form is
            // not fully initialized during the mdichildactivate event so the
            // parent form's caption has not yet been updated. so defer 
            // processing long enough for the native windows message to be
            // processed and verify the view of the parent.
            //
            if (dockArea != null && dockArea.IsHandleCreated)
            {
                try
                {
                    // BeginInvoke queues VerifyFormCaption on the dock area's message loop, so it
                    // runs after the pending MDI messages are handled. Any exception from queuing
                    // is swallowed, and in that case the caption is simply not re-verified.
                    dockArea.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.VerifyFormCaption));
                }
                catch
                {
                }
            }
        }
        #endregion //OnMdiChildMaximizedStateChanged

        #region OnMdiParentManagerDetached
        internal void OnMdiParentManagerDetached()
        {
            // We need to cleanup each tab so that the Tab.Manager's Ribbon is set 
            // to null to remove the initial tab if it's still there as well.
            //
            foreach (RibbonTab tab in this.Tabs)
                tab.OnMdiParentManagerDetached();
        }
        #endregion //OnMdiParentManagerDetached

        #region IsFormCaptionButtonEnabled
        /// <summary>
        /// The result starts from the form's own properties and, except for ContextHelp, must also
        /// match the form's system menu. For Restore: a minimized form uses MinimizeBox, a
        /// maximized one uses MaximizeBox, and a normal form is always disabled. For example, a
        /// maximized form with MaximizeBox true starts enabled and is then checked against the
        /// system menu.
        /// </summary>
        internal bool IsFormCaptionButtonEnabled(SystemButtonId id)
        {
            bool enabled = false;
            // The form is read before the display-options shortcut below. That button returns true
            // even when there is no Form.
            System.Windows.Forms.Form form = this.ToolbarsManager.DockWithinContainer as System.Windows.Forms.Form;

            // The RibbonDisplayOptions button should always be enabled.
            if (id == SystemButtonId.RibbonDisplayOptions)
                return true;

            // When the container is not a Form, or the form is neither top-level nor an MDI child,
            // every button except display options stays disabled.
            if (form != null)
            {
                if (form.TopLevel || form.IsMdiChild)
                {
                    switch (id)
                    {
                        case SystemButtonId.Minimize:
                            enabled = form.MinimizeBox;
                            break;
                        case SystemButtonId.Maximize:
                            enabled = form.MaximizeBox;
                            break;
                        case SystemButtonId.Close:
                            enabled = form.ControlBox;
                            break;
                        case SystemButtonId.Restore:
                            if (form.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                                enabled = form.MinimizeBox;
                            else if (form.WindowState == System.Windows.Forms.FormWindowState.Maximized)
                                enabled = form.MaximizeBox;
                            break;
                        case SystemButtonId.ContextHelp:
                            enabled = form.HelpButton;
                            break;
                    }
                }
            }

            // The system menu check runs only for buttons already enabled, so it can disable a
            // button but never enable one. ContextHelp depends only on HelpButton.
            if (enabled && id != SystemButtonId.ContextHelp)
            {
                try
                {
                    System.IntPtr hMenu = NativeWindowMethods.GetSystemMenuApi(form.Handle, false);

                    // GetMenuStateApi returns 0xFFFFFFFF if an error occured.
                    //
                    uint menuState = NativeWindowMethods.GetMenuStateApi(hMenu, (uint)id, 0);
                    // The error value uint.MaxValue disables the button. Otherwise either of the
                    // two lowest state bits disables it: a state of 0x3 gives a non-zero mask and
                    // disables, while 0x0 leaves the button enabled.
                    if (menuState == uint.MaxValue)
                        enabled = false;
                    else if ((menuState & 0x00000003) != 0)
                        enabled = false;
                }
                catch (System.Security.SecurityException)
                {
                }
            }

            return enabled;
        }
        #endregion //IsFormCaptionButtonEnabled

        #region OnRibbonContainerResized
        /// <summary>
        /// Skips calls caused by this ribbon resizing its own dock area. Otherwise it re-measures
        /// only when the container extent differs from the last value seen, and updates that value
        /// first so repeated calls with the same extent do nothing.
        /// </summary>
        internal void OnRibbonContainerResized()
        {   
            // Ignore if we're in here as the result of our calling DockArea.SizeInParent.
            //
            if (this.refreshingDockAreaSize)
                return;

            int extent = this.RibbonContainerExtent;

            // re-measure
            if (extent != this.lastRibbonContainerExtent)
            {
                this.lastRibbonContainerExtent = extent;

                this.Metrics.Dirty(RibbonMetricsFlags.RibbonContainerResized);

                // Since the caption area element is a child of the tab area element
                // this needs to be dirtied too.
                this.Metrics.Dirty(RibbonMetricsFlags.CaptionAreaHeight);

                // If we're going to measure then the scroll position should be reset if
                // it's not for the selected tab.
                //
                for (int i = 0; i < this.Tabs.Count; i++)
                {
                    RibbonTab tab = this.Tabs[i];

                    if (tab != this.SelectedTab)
                        tab.ScrollPosition = 0;
                }
            }

            // An open backstage drop-down is resized to the container only at design time. At run
            // time this step is skipped.
            if (this.HasApplicationMenu2010 && this.ApplicationMenu2010.IsOpen)
            {
                BackStageMenuAgent backStageAgent = this.ApplicationMenu2010.MenuAgent as BackStageMenuAgent;

                if (backStageAgent != null && this.IsDesignMode)
                    backStageAgent.RecalculateDropdownSize();
            }
        }
        #endregion //OnRibbonContainerResized

        #region OnRibbonDisplayOptionsButtonClick
        internal void OnRibbonDisplayOptionsButtonClick()
        {
            this.RibbonDisplayOptionsMenuAgent.DropDown();
        }
        #endregion //OnRibbonDisplayOptionsButtonClick

        #region PreventMouseInputNotification
        /// <summary>
        /// Returns true, suppressing the notification, only for mouse enter/leave or move. It does
        /// so only at run time, when transitions are enabled, the manager is not resizing and hot
        /// tracking is not allowed. Every other input type returns false.
        /// </summary>
        internal bool PreventMouseInputNotification(UIElementInputType inputType)
        {
            switch (inputType)
            {
                case UIElementInputType.MouseEnterLeave:
                case UIElementInputType.MouseMove:
                    // a drag or resize operation can occur on the caption elements
                    // which must have our rendering turned off
                    if (this.IsDesignMode == false && 
                        this.AreTransitionsEnabled && 
                        this.ToolbarsManager.IsInResize == false &&
                        this.CanHotTrack(null) == false)
                    {
                        return true;
                    }
                    break;
            }

            return false;
        }
        #endregion //PreventMouseInputNotification

        #region ProcessManagerPropertyChange
        /// <summary>
        /// Filters out changes before acting: no manager, the Ribbon property itself, ids that are
        /// not PropertyIds, and changes made while the manager is updating. Ids not listed in the
        /// switch are ignored.
        /// </summary>
        internal void ProcessManagerPropertyChange(PropChangeInfo pci)
        {
            if (this.toolbarsManager == null)
                return;

            if (pci.PropId.Equals(PropertyIds.Ribbon))
                return;

            if (!(pci.PropId is PropertyIds))
                return;

            if (this.ToolbarsManager.IsUpdating)
                return;

            PropertyIds propId = (PropertyIds)pci.PropId;

            switch (propId)
            {
                case PropertyIds.Appearance:
                    {
                        // An appearance change re-measures everything only when no trigger is
                        // attached or when the trigger reports a font data change. Colour-only
                        // changes do no re-measure.
                        if (pci.Trigger == null || IsFontDataChange(pci.Trigger))
                            this.DirtyAllMetrics();
                    }
                    break;
                case PropertyIds.Style:
                    DirtyAllMetrics();
                    break;
                case PropertyIds.ImageSizeSmall:
                case PropertyIds.ImageSizeLarge:
                    DirtyAllMetrics();
                    break;
                case PropertyIds.Tools:
                    // Tool collection changes are handed to the metrics object with the full
                    // change info, rather than dirtying everything.
                    this.Metrics.OnToolsChanged(pci);
                    break;

                // The quick access toolbar needs to be dirtied
                // when this occurs.
                case PropertyIds.UseLargeImagesOnToolbar:
                    this.Metrics.Dirty(RibbonMetricsFlags.QatSizeChanged);
                    break;
            }
        }
        #endregion //ProcessManagerPropertyChange

        #region ProcessNavigationKey
        /// <summary>
        /// Returns false when no ribbon item has focus. Tab and arrow keys are always reported as
        /// handled, even when no new item is found, in which case focus stays put. Enter and Space
        /// act according to the focused item's type. Item types not handled below fall through to
        /// false.
        /// </summary>
        internal bool ProcessNavigationKey(System.Windows.Forms.Keys keyCode)
        {
            if (this.itemWithFocus == null)
                return false;

            switch (keyCode)
            {
                case System.Windows.Forms.Keys.Tab:
                case System.Windows.Forms.Keys.Left:
                case System.Windows.Forms.Keys.Up:
                case System.Windows.Forms.Keys.Right:
                case System.Windows.Forms.Keys.Down:
                    // The Tab key passes this ribbon as the navigation source, so ProcessTabKey
                    // treats the move as starting at ribbon level and may include the QAT, tab
                    // items and the file menu.
                    RibbonItem newItem = keyCode != System.Windows.Forms.Keys.Tab
                        ? this.ProcessArrowKey(keyCode, this.itemWithFocus)
                        : this.ProcessTabKey(this.itemWithFocus, this);

                    if (newItem != null)
                        this.SetItemWithFocus(newItem);

                    return true;
                case System.Windows.Forms.Keys.Enter:
                case System.Windows.Forms.Keys.Space:
                    if (this.itemWithFocus != null)
                    {
                        switch (this.itemWithFocus.ItemType)
                        {
                            case RibbonItemType.TabItem:
                                RibbonTab tab = this.itemWithFocus.Context as RibbonTab;

                                // If the ribbon is minimized then the tab should
                                // be selected and its popup displayed.
                                if (tab != null)
                                {
                                    // When the ribbon is not legacy-minimized, Enter on a tab item
                                    // only clears keyboard focus and consumes the key.
                                    if (false == this.IsMinimized_Legacy)
                                    {
                                        this.ClearItemWithFocus();
                                        return true;
                                    }

                                    this.SelectedTab = tab;

                                    // SelectedTab is read again after assignment, so the popup
                                    // opens only if the selection actually took effect.
                                    if (this.IsMinimized_Legacy && this.SelectedTab == tab)
                                    {
                                        this.DropDown();

                                        // Give the popup the focus.
                                        //
                                        if (this.IsTabPopupOpen && this.TabMenuAgent.ItemWithFocus == null)
                                            this.TabMenuAgent.ItemWithFocus = this.SelectedTab.GetFirstActivatableItem(true);
                                    }

                                    return true;
                                }
                                break;
                            case RibbonItemType.TabItemToolbarTool:
                            case RibbonItemType.QatTool:
                            case RibbonItemType.RibbonTool:
                            case RibbonItemType.RibbonGroupDialogBoxLauncher:
                                {
                                    ToolBase tool = this.itemWithFocus.Context as ToolBase;
                                    // Only enabled tools are activated, and the tool's own result
                                    // is returned. A disabled tool falls to the break and the
                                    // method returns false.
                                    if (tool != null && tool.EnabledResolved == true)
                                        return tool.OnEnterKeyPressed();
                                }
                                break;
                            case RibbonItemType.ApplicationMenu:
                                {
                                    this.OnApplicationMenuButtonClick();
                                    return true;
                                }
                            case RibbonItemType.SystemMenu:
                                {
                                    this.ToolbarsManager.ShowSystemMenu(false, null);
                                    return true;
                                }
                            case RibbonItemType.RibbonGroupDropDownButton:
                                {
                                    RibbonGroup group = this.itemWithFocus.Context as RibbonGroup;

                                    if (group != null)
                                    {
                                        group.DropDown();

                                        // Focus moves into the popup only if it really opened. The
                                        // group's drop-down button counts as handled either way.
                                        if (group.IsGroupPopupOpen)
                                        {
                                            group.GroupMenuAgent.ItemWithFocus = group.GroupMenuAgent.GroupLayout.GetFirstActivatableItem(true);
                                        }

                                        return true;
                                    }
                                }
                                break;
                        }
                    }
                    break;
            }

            return false;
        }
        #endregion //ProcessNavigationKey

        #region ProcessTabKey
        /// <summary>
        /// Builds the list of every RibbonTabOperation value in declared order, reversed when Shift
        /// is held. It then starts at the operation for the focused item's type and steps through
        /// the list cyclically. Each step either returns the item to focus, or updates nextTabItem
        /// so later steps continue from it. Returns null when no step produces an item.
        /// </summary>
        internal RibbonItem ProcessTabKey(RibbonItem itemWithFocus, object navigationSource)
        {
            if (itemWithFocus == null)
                return null;

            bool isShiftKeyDown = (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift;

            List<RibbonTabOperation> operations = new  List<RibbonTabOperation>(
                (RibbonTabOperation[])Enum.GetValues(typeof(RibbonTabOperation)));

            if (isShiftKeyDown)
            {
                // for shift tab, reverse the operations
                operations.Reverse();
            }

            RibbonTabOperation startingOperation = this.GetStartingTabOperation(itemWithFocus.ItemType);
            int count = operations.Count;
            // The cycle begins at the position of the starting operation within the
            // direction-adjusted list.
            int operationIndex = operations.IndexOf(startingOperation) % count;
            
            // get some common information
            TabItemAreaDisplayStyle tabItemSelectionStyle = this.TabItemAreaDisplayStyleResolved;
            object currentTabItem = itemWithFocus.Context;
            object nextTabItem = currentTabItem; // needs to start out from current context to support RibbonGroup | group dbl buttons, etc.

            // A RibbonTab source is used directly. A Ribbon source selects ribbon-level mode and
            // the current selected tab. Any other source clears the tab and notes whether
            // navigation is inside a RibbonGroup.
            RibbonTab currentTabOverride = navigationSource as RibbonTab;

            // some operations flow differently if the navigation source is the ribbon
            // itself or a ribbon group
            //
            bool inSystemMenuOrNavigationSource = false;
            bool inRibbonGroup = false;

            if (currentTabOverride == null)
            {
                if (navigationSource is Ribbon)
                {
                    inSystemMenuOrNavigationSource = true;

                    // need this before we move
                    currentTabOverride = this.SelectedTab;
                }
                else
                {
                    currentTabOverride = null;
                    inRibbonGroup = navigationSource is RibbonGroup;
                }
            }

            // Records the starting group so the group-hopping steps can stop when they come back
            // to it.
            RibbonGroup ribbonGroupContext = currentTabItem as RibbonGroup;

            // process each operation to determine what should have the focus
            int operationIndexBeginning = operationIndex;
            int endingIndex = operationIndex + count;

            // The index grows past the list length and the modulo wraps it. With a five-entry list
            // starting at 3, steps visit 3, 4, 0, 1, 2. The group jumps below set an absolute
            // position while endingIndex stays fixed, so some operations can be visited again.
            for (; operationIndex < endingIndex; operationIndex++)
            {
                RibbonTabOperation operation = operations[operationIndex % count];
                ToolBase tool;

                switch (operation)
                {
                    case RibbonTabOperation.FileOrSystemMenu:
                        // This should only be the last tab item in the ribbon area, not
                        // each time the TabNavigation operation passes through.
                        //
                        if (operationIndex == operationIndexBeginning || false == inSystemMenuOrNavigationSource)
                            continue;

                        // Only the ApplicationMenu style yields an application menu item here.
                        // Otherwise the system menu is used when it is visible in the caption.
                        if (this.FileMenuStyleResolved == FileMenuStyle.ApplicationMenu)
                            return new RibbonItem(RibbonItemType.ApplicationMenu, this);
                        else if (this.IsSystemMenuVisibleInCaption(true))
                            return new RibbonItem(RibbonItemType.SystemMenu, this);
                        continue;
                    case RibbonTabOperation.TopQatTool:
                    case RibbonTabOperation.BottomQatTool:
                        // qat tools only get tabbed in if we're coming from the ribbon,
                        // not a group | tool
                        if (false == inSystemMenuOrNavigationSource || 
                            operation == RibbonTabOperation.TopQatTool && this.IsQatAboveRibbon == false ||
                            operation == RibbonTabOperation.BottomQatTool && this.IsQatBelowRibbon == false)
                            continue;

                        // find the next focusable qat item
                        tool = null;

                        // The current QAT tool is passed so the search continues after it. Any
                        // other context starts the search from the QAT's first or last item,
                        // depending on direction.
                        if (nextTabItem is ToolBase && ((ToolBase)nextTabItem).Owner is QuickAccessToolbar)
                            tool = nextTabItem as ToolBase;

                        RibbonItem itemFromQat = this.CreateQatItem(isShiftKeyDown == false, tool, true, true);

                        if (itemFromQat != null)
                            return itemFromQat;

                        // if we are at the end of the QAT then start after it
                        nextTabItem = null;
                        continue;
                    case RibbonTabOperation.SelectedTab:
                        // Only do this when passing through from the ribbon.
                        //
                        if (operationIndex == operationIndexBeginning || 
                            false == inSystemMenuOrNavigationSource ||
                            tabItemSelectionStyle != default(TabItemAreaDisplayStyle) ||
                            currentTabOverride == null)
                            continue;

                        return new RibbonItem(RibbonItemType.TabItem, currentTabOverride);
                    case RibbonTabOperation.GroupOnSelectedTab:
                        RibbonGroup dialogLauncherRibbonGroup = nextTabItem as RibbonGroup;

                        // On any step other than the first, or after the context changed, a
                        // non-group context is replaced by the first group of the current tab. A
                        // collapsed group is then focused through its drop-down button, unless
                        // navigation is already inside that group.
                        if (operationIndex != operationIndexBeginning || false == object.ReferenceEquals(nextTabItem, currentTabItem))
                        {
                            if (dialogLauncherRibbonGroup == null && currentTabOverride != null)
                            {
                                dialogLauncherRibbonGroup = currentTabOverride.GetNextRibbonGroup(null, true);

                                nextTabItem = dialogLauncherRibbonGroup;

                                if (ribbonGroupContext == null)
                                    ribbonGroupContext = dialogLauncherRibbonGroup;
                            }

                            // If we've tabbed into the ribbon group but the
                            // group is collapsed then focus its drop down button
                            //
                            if (dialogLauncherRibbonGroup != null && 
                                dialogLauncherRibbonGroup.Layout.IsCollapsed &&
                                false == inRibbonGroup)
                            {
                                return new RibbonItem(RibbonItemType.RibbonGroupDropDownButton, dialogLauncherRibbonGroup);
                            }
                        }
                        else if (nextTabItem is ToolBase)
                        {
                            nextTabItem = null;
                        }

                        // Only Shift moves on to an earlier group here. The forward direction is
                        // handled by DialogBoxLauncherInGroup.
                        if (false == isShiftKeyDown || dialogLauncherRibbonGroup == null)
                            continue;

                        if (false == inRibbonGroup)
                            nextTabItem = dialogLauncherRibbonGroup.Tab.GetPreviousRibbonGroup(dialogLauncherRibbonGroup, true);

                        // When no earlier group is found and a tab is known,
                        // GetPreviousRibbonGroup is called again with null.
                        if (nextTabItem == null && currentTabOverride != null)
                            nextTabItem = dialogLauncherRibbonGroup.Tab.GetPreviousRibbonGroup(null, true);

                        // Stops hopping when there is no group or when it has come back to the
                        // group it started from.
                        if (nextTabItem == null || object.ReferenceEquals(nextTabItem, ribbonGroupContext))
                            continue;

                        // move back into the dialog box launcher of the previous group
                        operationIndex = operations.IndexOf(RibbonTabOperation.DialogBoxLauncherInGroup) - 1;
                        continue;
                    case RibbonTabOperation.RibbonGroupTool:
                        tool = null;
                        RibbonGroup ribbonGroup;

                        // A group tool as context continues the search after that tool. Otherwise
                        // the context must be a group, and it is skipped when null, or when it is
                        // collapsed and navigation is not already inside it.
                        if (nextTabItem is ToolBase && ((ToolBase)nextTabItem).Owner is RibbonGroup)
                        {
                            tool = nextTabItem as ToolBase;
                            ribbonGroup = tool.OwningRibbonGroup;
                        }
                        else
                        {
                            ribbonGroup = nextTabItem as RibbonGroup;

                            // Because && binds tighter than ||, this reads as: null group, or
                            // collapsed group while not inside it.
                            if (ribbonGroup == null || ribbonGroup.Layout.IsCollapsed && false == inRibbonGroup)
                                continue;
                        }

                        RibbonToolLayoutItem currentToolItem = tool != null
                            ? ribbonGroup.Layout.FindToolLayoutItem(tool)
                            : null;

                        // With a null current item the search starts at the group's first or last
                        // tool, depending on direction.
                        RibbonToolLayoutItem toolItem = isShiftKeyDown
                            ? ribbonGroup.Layout.GetPrevToolLayoutItem(currentToolItem, true, true)
                            : ribbonGroup.Layout.GetNextToolLayoutItem(currentToolItem, true, true);
                        
                        if (toolItem != null)
                        {
                            return new RibbonItem(RibbonItemType.RibbonTool, toolItem.Tool);
                        }
                        else
                        {
                            // if we didn't find a next tool then set the next item
                            // to be the ribbon group
                            nextTabItem = ribbonGroup;
                        }

                        continue;
                    case RibbonTabOperation.DialogBoxLauncherInGroup:
                        RibbonGroup dialogLauncherGroup = nextTabItem as RibbonGroup;

                        // Mirrors GroupOnSelectedTab, except the fallback group comes from
                        // GetPreviousRibbonGroup(null). The launcher is returned only for an
                        // expanded group whose launcher can be activated.
                        if (operationIndex != operationIndexBeginning || false == object.ReferenceEquals(nextTabItem, currentTabItem))
                        {
                            if (dialogLauncherGroup == null && currentTabOverride != null)
                            {
                                dialogLauncherGroup = currentTabOverride.GetPreviousRibbonGroup(null, true);

                                nextTabItem = dialogLauncherGroup;

                                if (ribbonGroupContext == null)
                                    ribbonGroupContext = dialogLauncherGroup;
                            }

                            // any time we tab into the group we dont want it to process 
                            // further operations as it's not going to have focus on a 
                            // tool so we return if we have focusable dialog box launcher
                            if (dialogLauncherGroup != null && 
                                false == dialogLauncherGroup.Layout.IsCollapsed && 
                                dialogLauncherGroup.IsDialogBoxLauncherActivatable)
                            {
                                return new RibbonItem(RibbonItemType.RibbonGroupDialogBoxLauncher, dialogLauncherGroup);
                            }
                        }
                        else if (nextTabItem is ToolBase)
                        {
                            nextTabItem = null;
                        }

                        // Only forward navigation hops to the next group here. Shift is handled by
                        // GroupOnSelectedTab.
                        if (isShiftKeyDown || dialogLauncherGroup == null)
                            continue;

                        if (false == inRibbonGroup)
                            nextTabItem = dialogLauncherGroup.Tab.GetNextRibbonGroup(dialogLauncherGroup, true);

                        if (nextTabItem == null && currentTabOverride != null)
                            nextTabItem = dialogLauncherGroup.Tab.GetNextRibbonGroup(null, true);

                        if (nextTabItem == null || object.ReferenceEquals(nextTabItem, ribbonGroupContext))
                            continue;

                        // move forward into the next group
                        operationIndex = operations.IndexOf(RibbonTabOperation.GroupOnSelectedTab) - 1;
                        continue;
                    case RibbonTabOperation.TabItemTool:
                        // Tab item toolbar tools are included only at ribbon level while that
                        // toolbar is visible. A tool context continues after that tool.
                        if (inSystemMenuOrNavigationSource && this.IsTabItemToolbarVisible)
                        {
                            // find the next focusable tab item tool
                            tool = null;

                            if (nextTabItem is ToolBase && ((ToolBase)nextTabItem).Owner is RibbonTabItemToolbar)
                                tool = nextTabItem as ToolBase;

                            RibbonItem itemFromTIT = this.CreateTabItemToolbarItem(isShiftKeyDown == false, tool);

                            if (itemFromTIT != null)
                                return itemFromTIT;

                            nextTabItem = null;
                        }
                        continue;
                } // switch
            } // for

            // No step produced an item. ProcessNavigationKey then leaves the current focus
            // unchanged.
            return null;
        }
        #endregion //ProcessTabKey

        #region RemoveTabFromContextualTabGroup
        /// <summary>
        /// Removes the tab from its contextual tab group's Tabs when it belongs to one. A tab
        /// without a group is left alone.
        /// </summary>
        internal static void RemoveTabFromContextualTabGroup(RibbonTab tab)
        {
            if (tab.ContextualTabGroup != null)
                tab.ContextualTabGroup.Tabs.Remove(tab);
        }
        #endregion //RemoveTabFromContextualTabGroup

        #region ResolveCaptionAreaAppearance
        internal void ResolveCaptionAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Uses DrawCaptionAsActive as the active state.
            this.ResolveCaptionAreaAppearance(this.DrawCaptionAsActive, ref appearance, ref requestedProps);
        }

        /// <summary>
        /// With a manager, the glass state comes from the manager's HasGlassArea, and the
        /// StandardWithRibbon display style removes ThemedElementAlpha from the requested flags.
        /// Because requestedProps is passed by ref, the caller also sees that flag removed. Without
        /// a manager, the ribbon's own IsOnGlassArea is used instead.
        /// </summary>
        internal void ResolveCaptionAreaAppearance(bool isActive, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (this.toolbarsManager != null)
            {
                if (this.toolbarsManager.CurrentFormDisplayStyle == FormDisplayStyle.StandardWithRibbon)
                    requestedProps = requestedProps & ~AppearancePropFlags.ThemedElementAlpha;

                this.ResolveCaptionAreaAppearance(isActive, this.toolbarsManager.HasGlassArea, ref appearance, ref requestedProps);
            }
            else
            {
                this.ResolveCaptionAreaAppearance(isActive, this.IsOnGlassArea, ref appearance, ref requestedProps);
            }
        }
        #endregion //ResolveCaptionAreaAppearance
    }
}
