/*
 * Handles the ribbon's side of tab selection, tab dragging and tab scrolling, moves keyboard focus
 * between ribbon items for arrow keys, turns property-change notifications into targeted metric
 * invalidation, and resolves group and default tool appearances. ProcessArrowKey dispatches on the
 * focused item's type and the key. It then tries candidate targets in a fixed order, moving to the
 * next only while the result is still null. GetItemAboveQatTool and GetItemBelowQatTool map a
 * quick access toolbar tool's horizontal centre onto the rows above or below it. ProcessPropChange
 * walks nested PropChangeInfo triggers recursively, and ProcessTabItemPropChange handles changes
 * raised by individual tabs. The refreshingDockAreaSize field guards RefreshDockAreaSize against
 * re-entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class Ribbon
    {
        /// <summary>
        /// Decides whether the tab manager may switch tabs, vetoing by setting e.Cancel. The checks
        /// run in order: open 2010 application menu, suppressed events, the designer placeholder
        /// tab, edit-mode exit, and the BeforeRibbonTabSelected event. Cleanup of the outgoing tab
        /// runs only when none of them returns early.
        /// </summary>
        private void OnSelectedTabItemChanging(object sender, Infragistics.Win.UltraWinTabs.TabManager.SelectedTabItemChangingEventArgs e)
        {
            // Closing the menu can leave it open when the close does not take effect. In that case
            // the tab change is cancelled so the menu and a new tab page are not shown together.
            if (HasApplicationMenu2010 && ApplicationMenu2010.IsOpen)
            {
                ApplicationMenu2010.CloseDropDown();
                if (ApplicationMenu2010.IsOpen)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // While selection events are suppressed, open submenus are closed and the change
            // proceeds without exiting edit mode, firing BeforeRibbonTabSelected or hiding the old
            // tab's controls.
            if (suppressTabManagerSelectEvents)
            {
                CloseAllOpenSubmenus();
                return;
            }

            // Selecting the designer's add placeholder is cancelled. A real tab is created
            // instead, keyed by GetUniqueKey with the "ribbon" base, and that tab is selected.
            if (e.TabItem != null && ReferenceEquals(e.TabItem, DesignerAddTab))
            {
                e.Cancel = true;
                RibbonTab newTab = Tabs.Add(GetUniqueKey(Tabs, "ribbon"));
                SetSelectedTab(newTab, false);
                return;
            }

            UltraToolbarsManager manager = ToolbarsManager;
            // The tab stays selected when there is no manager or when the current edit cannot be
            // ended, so a pending edit is not abandoned by a tab switch.
            if (manager == null || !manager.ExitEditMode())
            {
                e.Cancel = true;
                return;
            }

            bool cancelled = false;
            // The Before event is raised only when the target differs from the selectedTab field,
            // so reselecting the current tab raises nothing.
            if (!ReferenceEquals(e.TabItem, selectedTab))
            {
                BeforeRibbonTabSelectedEventArgs args = new BeforeRibbonTabSelectedEventArgs(e.TabItem as RibbonTab);
                manager.FireEvent(ToolbarEventIds.BeforeRibbonTabSelected, args);
                // With EnforceOffice2007Resolution set, a handler's Cancel is ignored and the
                // switch goes ahead. cancelled then mirrors whatever e.Cancel holds.
                if (!manager.EnforceOffice2007Resolution)
                {
                    e.Cancel = args.Cancel;
                }
                cancelled = e.Cancel;
            }

            // Under an MDI parent manager, or after a cancel, the method returns before closing
            // submenus, clearing the active tool or hiding the previous tab's controls.
            if (ToolbarsManager.MdiParentManagerInternal != null || cancelled)
            {
                return;
            }

            CloseAllOpenSubmenus();
            // When another owner holds capture, the active tool is cleared and capture is
            // released. When the ribbon itself holds capture, the four-argument overload is used
            // and ToolOwnerWithCapture is left unchanged.
            if (!ReferenceEquals(ToolbarsManager.ToolOwnerWithCapture, this))
            {
                ToolbarsManager.InternalSetActiveTool(null, false, true);
                ToolbarsManager.ToolOwnerWithCapture = null;
            }
            else
            {
                ToolbarsManager.InternalSetActiveTool(null, false, true, false);
            }

            // The change has not happened yet, so SelectedTabItem still returns the outgoing tab.
            // Its hosted controls are hidden, and with transitions enabled a fade starts on its
            // tab element.
            RibbonTab previousTab = TabManager.SelectedTabItem as RibbonTab;
            if (previousTab != null)
            {
                previousTab.HideContainedControls();
                if (AreTransitionsEnabled)
                {
                    UIElement tabElement = TabManager.GetUIElement(previousTab);
                    if (tabElement != null)
                    {
                        tabElement.InitiateTransition(UltraToolbarsManager.DefaultTransitionSettings, UIElementTransitionType.Fade);
                    }
                }
            }
        }

        private void OnTabItemAreaScrollPositionChanged(int newScrollPosition)
        {
            tabItemAreaScrollPos = newScrollPosition;
        }

        /// <summary>
        /// The tab manager's own move is always cancelled and the ribbon reorders its Tabs
        /// collection itself. The moved tab then takes the contextual group of the tab it was
        /// dropped beside, which is null when that tab is ungrouped.
        /// </summary>
        private void OnTabItemMoving(object sender, Infragistics.Win.UltraWinTabs.TabManager.TabItemMovingEventArgs e)
        {
            e.Cancel = true;
            if (e.TabItem != null && e.RelativeTab != null)
            {
                RibbonTab movingTab = e.TabItem as RibbonTab;
                RibbonTab relativeTab = e.RelativeTab as RibbonTab;
                Tabs.RepositionTab(movingTab, relativeTab, e.RelativePosition);
                movingTab.ContextualTabGroup = relativeTab.ContextualTabGroup;
            }
        }

        private void OnTabScrolled(object sender, Infragistics.Win.UltraWinTabs.TabScrolledEventArgs e)
        {
        }

        /// <summary>
        /// Only the first displayed item's index is checked. Scrolling is vetoed whenever the item
        /// at index 0 is the first one shown, whatever the event arguments contain.
        /// </summary>
        private void OnTabScrolling(object sender, Infragistics.Win.UltraWinTabs.TabScrollingEventArgs e)
        {
            if (TabManager.FirstDisplayedTabItem != null && TabManager.FirstDisplayedTabItem.Index == 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// True for Scenic, Office2010 and Office2013. False for Office2007 and any other style
        /// value.
        /// </summary>
        private bool IsScenicOrLaterRibbonStyle
        {
            get { return Style == RibbonStyle.Scenic || Style == RibbonStyle.Office2013 || Style == RibbonStyle.Office2010; }
        }

        /// <summary>
        /// Returns the item that should take focus after an arrow key, or null for no move. A null
        /// focused item yields null. Within each case, fallbacks are tried only while result is
        /// still null, and several chains end by wrapping to the opposite end of the same row.
        /// </summary>
        private RibbonItem ProcessArrowKey(Keys keyCode, RibbonItem itemWithFocus)
        {
            if (itemWithFocus == null)
            {
                return null;
            }

            RibbonItem result = null;
            FileMenuStyle fileMenuStyle = FileMenuStyleResolved;
            // Both the 2007-style and 2010-style application menus count here. Some branches below
            // instead test only FileMenuStyle.ApplicationMenu.
            bool hasApplicationMenu = fileMenuStyle == FileMenuStyle.ApplicationMenu || fileMenuStyle == FileMenuStyle.ApplicationMenu2010;
            // Tab items are valid targets only with the Normal display style and at least one
            // visible tab. With any other setting, navigation skips the tab row.
            bool showsTabItems = TabItemAreaDisplayStyleResolved == TabItemAreaDisplayStyle.Normal && Tabs.VisibleTabs.Count > 0;

            switch (itemWithFocus.ItemType)
            {
                case RibbonItemType.TabItem:
                    {
                        RibbonTab tab = itemWithFocus.Context as RibbonTab;
                        switch (keyCode)
                        {
                            case Keys.Left:
                                {
                                    // Left from a tab goes to the previous selectable tab. If
                                    // there is none, it goes to the application menu when that
                                    // menu overlaps the tab item area, and otherwise to the last
                                    // tab item toolbar tool. For example, the first tab with an
                                    // overlapping menu moves to the menu.
                                    RibbonTab previousTab = TabManager.GetPreviousSelectableTabItem(tab, false) as RibbonTab;
                                    if (previousTab != null && showsTabItems)
                                    {
                                        result = new RibbonItem(RibbonItemType.TabItem, previousTab);
                                    }
                                    else if (hasApplicationMenu && Metrics.DoesApplicationMenuIntersectTabItemArea())
                                    {
                                        result = new RibbonItem(RibbonItemType.ApplicationMenu, this);
                                    }
                                    else
                                    {
                                        result = CreateTabItemToolbarItem(false, null);
                                    }

                                    // When no target exists to the left, focus wraps to the last
                                    // selectable tab. When tab items are hidden, it wraps to the
                                    // selected tab's last activatable item.
                                    if (result == null)
                                    {
                                        if (showsTabItems)
                                        {
                                            result = new RibbonItem(RibbonItemType.TabItem, TabManager.LastSelectableTabItem);
                                        }
                                        else if (selectedTab != null)
                                        {
                                            result = selectedTab.GetLastActivatableItem(true);
                                        }
                                    }
                                    break;
                                }
                            case Keys.Up:
                                // Up from a tab moves only when the quick access toolbar sits
                                // above the ribbon. The target is the QAT tool that intersects the
                                // tab's rectangle.
                                if (IsQatAboveRibbon)
                                {
                                    Rectangle tabRect = Metrics.CalculateTabItemRect(tab);
                                    ToolBase qatTool = GetIntersectingQatTool(tabRect, false);
                                    if (qatTool != null)
                                    {
                                        result = new RibbonItem(RibbonItemType.QatTool, qatTool);
                                    }
                                }
                                break;
                            case Keys.Right:
                                {
                                    // Right mirrors Left but in another order: next tab, then the
                                    // first tab item toolbar tool, then the application menu, then
                                    // a wrap to the first tab or first activatable item.
                                    RibbonTab nextTab = TabManager.GetNextSelectableTabItem(tab, false) as RibbonTab;
                                    if (nextTab != null && showsTabItems)
                                    {
                                        result = new RibbonItem(RibbonItemType.TabItem, nextTab);
                                    }
                                    else
                                    {
                                        result = CreateTabItemToolbarItem(true, null);
                                    }

                                    if (result == null && hasApplicationMenu && Metrics.DoesApplicationMenuIntersectTabItemArea())
                                    {
                                        result = new RibbonItem(RibbonItemType.ApplicationMenu, this);
                                    }

                                    if (result == null)
                                    {
                                        if (showsTabItems)
                                        {
                                            result = new RibbonItem(RibbonItemType.TabItem, TabManager.FirstSelectableTabItem);
                                        }
                                        else if (selectedTab != null)
                                        {
                                            result = selectedTab.GetFirstActivatableItem(true);
                                        }
                                    }
                                    break;
                                }
                            case Keys.Down:
                                // Down enters the page of the focused tab, not of selectedTab,
                                // when the page is in view. When nothing there is activatable,
                                // focus goes to a QAT item.
                                if (IsTabPageInView)
                                {
                                    result = tab.GetFirstActivatableItem(true);
                                }
                                if (result == null)
                                {
                                    result = CreateQatItem(true, null, false, true);
                                }
                                break;
                        }
                        break;
                    }

                case RibbonItemType.TabItemToolbarTool:
                    {
                        ToolBase toolbarTool = itemWithFocus.Context as ToolBase;
                        switch (keyCode)
                        {
                            // Left tries the previous toolbar tool, then the last tab. Only the
                            // 2007-style ApplicationMenu is offered next, and the final step wraps
                            // to the last toolbar tool.
                            case Keys.Left:
                                result = CreateTabItemToolbarItem(false, toolbarTool);
                                if (result != null)
                                {
                                    break;
                                }
                                if (showsTabItems)
                                {
                                    result = new RibbonItem(RibbonItemType.TabItem, (RibbonTab)TabManager.LastSelectableTabItem);
                                }
                                else if (FileMenuStyleResolved == FileMenuStyle.ApplicationMenu && Metrics.DoesApplicationMenuIntersectTabItemArea())
                                {
                                    result = new RibbonItem(RibbonItemType.ApplicationMenu, this);
                                }
                                else
                                {
                                    result = CreateTabItemToolbarItem(false, null);
                                }
                                break;
                            case Keys.Right:
                                {
                                    // Right tries the next toolbar tool first. An overlapping
                                    // application menu takes precedence over the first tab, and
                                    // the final step wraps to the first toolbar tool.
                                    result = CreateTabItemToolbarItem(true, toolbarTool);
                                    if (result != null)
                                    {
                                        break;
                                    }
                                    bool menuIntersectsTabArea = hasApplicationMenu && Metrics.DoesApplicationMenuIntersectTabItemArea();
                                    if (!menuIntersectsTabArea && showsTabItems)
                                    {
                                        result = new RibbonItem(RibbonItemType.TabItem, (RibbonTab)TabManager.FirstSelectableTabItem);
                                    }
                                    if (menuIntersectsTabArea && result == null)
                                    {
                                        result = new RibbonItem(RibbonItemType.ApplicationMenu, this);
                                    }
                                    else if (result == null)
                                    {
                                        result = CreateTabItemToolbarItem(true, null);
                                    }
                                    break;
                                }
                            case Keys.Down:
                                {
                                    // Unlike Down from a tab item, the QAT fallback sits inside
                                    // the in-view check, so a hidden tab page leaves the result
                                    // null.
                                    RibbonTab currentTab = SelectedTab;
                                    if (IsTabPageInView && currentTab != null)
                                    {
                                        result = currentTab.GetFirstActivatableItem(true);
                                        if (result == null)
                                        {
                                            result = CreateQatItem(true, null, false, true);
                                        }
                                    }
                                    break;
                                }
                        }
                        break;
                    }

                case RibbonItemType.QatTool:
                    {
                        ToolBase qatTool = itemWithFocus.Context as ToolBase;
                        switch (keyCode)
                        {
                            case Keys.Left:
                            case Keys.Right:
                                {
                                    bool isLeft = keyCode == Keys.Left;
                                    // Moves along the QAT; the first argument is true for Right.
                                    // At either end, Office2007 style goes to the application menu
                                    // or a visible caption system menu. Otherwise, or when neither
                                    // applies, focus wraps to the opposite end of the QAT.
                                    result = CreateQatItem(!isLeft, qatTool, true, true);
                                    if (result == null)
                                    {
                                        if (Style == RibbonStyle.Office2007)
                                        {
                                            if (FileMenuStyleResolved == FileMenuStyle.ApplicationMenu)
                                            {
                                                result = new RibbonItem(RibbonItemType.ApplicationMenu, this);
                                            }
                                            else if (IsSystemMenuVisibleInCaption(true))
                                            {
                                                result = new RibbonItem(RibbonItemType.SystemMenu, this);
                                            }
                                        }
                                        if (result == null)
                                        {
                                            result = CreateQatItem(!isLeft, null, true, true);
                                        }
                                    }
                                    break;
                                }
                            case Keys.Up:
                                // Vertical moves from the QAT happen only toward the ribbon: Up
                                // when the QAT is below it, Down when it is above.
                                if (IsQatBelowRibbon)
                                {
                                    result = GetItemAboveQatTool(qatTool);
                                }
                                break;
                            case Keys.Down:
                                if (IsQatAboveRibbon)
                                {
                                    result = GetItemBelowQatTool(qatTool);
                                }
                                break;
                        }
                        break;
                    }

                case RibbonItemType.ApplicationMenu:
                case RibbonItemType.SystemMenu:
                    switch (keyCode)
                    {
                        case Keys.Left:
                            // Left from either menu reaches the tab row only when the application
                            // menu overlaps the tab item area. The last toolbar tool is preferred
                            // over the last tab, and the QAT is the remaining choice.
                            if (Metrics.DoesApplicationMenuIntersectTabItemArea())
                            {
                                result = CreateTabItemToolbarItem(false, null);
                                if (result == null && Tabs.VisibleTabsCount > 0)
                                {
                                    result = new RibbonItem(RibbonItemType.TabItem, tabManager.LastSelectableTabItem);
                                }
                            }
                            if (result == null)
                            {
                                result = CreateQatItem(false, null, true, false);
                            }
                            break;
                        case Keys.Right:
                            // In Scenic and later styles, Right leads only to the first tab, and
                            // only when tab items are shown. Office2007 tries the QAT first and
                            // reaches the tab row only through an overlapping application menu.
                            if (IsScenicOrLaterRibbonStyle)
                            {
                                if (Tabs.VisibleTabs.Count > 0 && TabItemAreaDisplayStyleResolved == TabItemAreaDisplayStyle.Normal)
                                {
                                    result = new RibbonItem(RibbonItemType.TabItem, tabManager.FirstSelectableTabItem);
                                }
                            }
                            else
                            {
                                result = CreateQatItem(true, null, true, false);
                                if (result == null && Metrics.DoesApplicationMenuIntersectTabItemArea())
                                {
                                    if (Tabs.VisibleTabsCount > 0)
                                    {
                                        result = new RibbonItem(RibbonItemType.TabItem, TabManager.FirstSelectableTabItem);
                                    }
                                    if (result == null)
                                    {
                                        result = CreateTabItemToolbarItem(true, null);
                                    }
                                }
                            }
                            break;
                        case Keys.Down:
                            {
                                // With the Office2010 or Office2013 toolbar style, Down opens the
                                // application menu through its button handler. It returns null so
                                // focus stays where it is.
                                if (toolbarsManager != null)
                                {
                                    ToolbarStyle toolbarStyle = toolbarsManager.StyleResolved;
                                    if (toolbarStyle == ToolbarStyle.Office2010 || toolbarStyle == ToolbarStyle.Office2013)
                                    {
                                        OnApplicationMenuButtonClick();
                                        return null;
                                    }
                                }
                                RibbonTab currentTab = SelectedTab;
                                if (IsTabPageInView && currentTab != null)
                                {
                                    result = currentTab.GetFirstActivatableItem(true);
                                }
                                if (result == null)
                                {
                                    result = CreateQatItem(true, null, false, true);
                                }
                                break;
                            }
                    }
                    break;

                case RibbonItemType.RibbonTool:
                case RibbonItemType.RibbonGroupDropDownButton:
                    {
                        // Context holds a tool, or for a collapsed group's drop-down button the
                        // group itself. The owning group is taken from the tool when there is one.
                        // Without a group, no move happens.
                        ToolBase tool = itemWithFocus.Context as ToolBase;
                        RibbonGroup group = tool != null ? tool.OwningRibbonGroup : itemWithFocus.Context as RibbonGroup;
                        if (group == null)
                        {
                            break;
                        }

                        // The layout item is looked up before delegating so its last position can
                        // serve the vertical fallbacks below.
                        RibbonToolLayoutItem layoutItem = tool == null ? null : group.Layout.FindToolLayoutItem(tool);
                        // Movement inside the tab page is handled by RibbonTab.ProcessArrowKey.
                        // The fallbacks below run only when it finds no target, for example Up
                        // from a tool already in the group's top row.
                        result = RibbonTab.ProcessArrowKey(keyCode, itemWithFocus);
                        if (result != null)
                        {
                            break;
                        }

                        // Uses the tool's last laid-out rectangle, or the whole group's rectangle
                        // when the focus is on the drop-down button.
                        Rectangle itemRect = layoutItem == null ? group.Layout.LastPosition : layoutItem.LastPosition;
                        // Leaving the page upward prefers the group's own tab item. Only when tab
                        // items are hidden does it look for a QAT tool above the item. Left and
                        // Right get no fallback here.
                        if (keyCode == Keys.Up)
                        {
                            if (showsTabItems)
                            {
                                result = new RibbonItem(RibbonItemType.TabItem, group.Tab);
                            }
                            else if (IsQatAboveRibbon)
                            {
                                ToolBase qatTool = GetIntersectingQatTool(itemRect, true);
                                if (qatTool != null)
                                {
                                    result = new RibbonItem(RibbonItemType.QatTool, qatTool);
                                }
                            }
                        }
                        else if (keyCode == Keys.Down && IsQatBelowRibbon)
                        {
                            ToolBase qatTool = GetIntersectingQatTool(itemRect, true);
                            if (qatTool != null)
                            {
                                result = new RibbonItem(RibbonItemType.QatTool, qatTool);
                            }
                        }
                        break;
                    }

                case RibbonItemType.RibbonGroupDialogBoxLauncher:
                    {
                        // Same fallbacks as for tools, but the group's whole last rectangle stands
                        // in for the launcher's position when matching a QAT tool.
                        RibbonGroup group = itemWithFocus.Context as RibbonGroup;
                        result = RibbonTab.ProcessArrowKey(keyCode, itemWithFocus);
                        if (keyCode == Keys.Up)
                        {
                            if (result == null)
                            {
                                if (showsTabItems)
                                {
                                    result = new RibbonItem(RibbonItemType.TabItem, group.Tab);
                                }
                                else if (IsQatAboveRibbon)
                                {
                                    ToolBase qatTool = GetIntersectingQatTool(group.Layout.LastPosition, true);
                                    if (qatTool != null)
                                    {
                                        result = new RibbonItem(RibbonItemType.QatTool, qatTool);
                                    }
                                }
                            }
                        }
                        else if (keyCode == Keys.Down && result == null && IsQatBelowRibbon)
                        {
                            ToolBase qatTool = GetIntersectingQatTool(group.Layout.LastPosition, true);
                            if (qatTool != null)
                            {
                                result = new RibbonItem(RibbonItemType.QatTool, qatTool);
                            }
                        }
                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// Maps a QAT tool below the ribbon to the item above its horizontal centre. It tries, in
        /// order, a group in the selected tab's visible page, then a tab item toolbar tool, then a
        /// tab item. It returns null when the QAT has no rows.
        /// </summary>
        private RibbonItem GetItemAboveQatTool(ToolBase qatTool)
        {
            Rectangle qatRect;
            UltraToolbarBase.ToolbarToolRow[] qatRows = GetQatRows(out qatRect);
            if (qatRows == null || qatRows.Length == 0)
            {
                return null;
            }

            RibbonItem result = null;
            // Only the first QAT row is used, and tool offsets are relative to the QAT's left
            // edge. For example, Left 10, offset 40 and width 22 give a tool spanning 50 to 72
            // with its centre at 61.
            int toolOffset = qatRows[0].GetToolOffset(qatTool);
            Rectangle toolRect = new Rectangle(qatRect.Left + toolOffset, qatRect.Top, qatTool.WidthResolved, qatRect.Height);
            int toolCenter = toolRect.Left + toolRect.Width / 2;

            if (SelectedTab != null && IsTabPageInView)
            {
                RibbonGroup group = Metrics.GetGroupFromOffset(SelectedTab, toolCenter);
                if (group != null)
                {
                    // A collapsed group offers only its drop-down button. An activatable launcher
                    // is preferred over the group's tools, and the tools are searched only when
                    // neither applies.
                    if (group.Layout.IsCollapsed)
                    {
                        result = new RibbonItem(RibbonItemType.RibbonGroupDropDownButton, group);
                    }
                    else if (group.IsDialogBoxLauncherActivatable)
                    {
                        result = new RibbonItem(RibbonItemType.RibbonGroupDialogBoxLauncher, group);
                    }
                    else
                    {
                        Rectangle groupRect = group.Layout.LastPosition;
                        // The search uses a one-pixel strip on the group's bottom edge, spanning
                        // the QAT tool's width. Searching Above from it finds the nearest tool
                        // over that span.
                        Rectangle searchRect = new Rectangle(toolRect.Left, groupRect.Bottom, toolRect.Width, 1);
                        // Item positions are recomputed first so the closest-item search runs on
                        // current layout rather than stale positions.
                        group.Layout.CalculateItemPositions();
                        RibbonToolLayoutItem closestItem = group.Layout.FindClosestToolLayoutItem(null, searchRect, RibbonLayoutItemDirection.Above, true);
                        if (closestItem != null)
                        {
                            result = new RibbonItem(RibbonItemType.RibbonTool, closestItem.Tool);
                        }
                    }
                }
            }

            // Toolbar offsets are relative to the toolbar's left edge, so the QAT centre is
            // shifted by toolbarRect.Left before the hit test on the first row.
            if (result == null && IsTabItemToolbarVisible)
            {
                Rectangle toolbarRect = Metrics.GetTabItemToolbarRect();
                UltraToolbarBase.ToolAreaInformation toolArea = UltraToolbarBase.ToolAreaInformation.FromToolbar(TabItemToolbar, toolbarRect);
                UltraToolbarBase.ToolbarToolRow[] toolbarRows = toolArea.ToolbarMetrics.GetToolRows();
                if (toolbarRows != null && toolbarRows.Length != 0)
                {
                    ToolBase toolbarTool = toolbarRows[0].GetToolAtOffset(toolCenter - toolbarRect.Left, true);
                    if (toolbarTool != null)
                    {
                        result = new RibbonItem(RibbonItemType.TabItemToolbarTool, toolbarTool);
                    }
                }
            }

            // The final fallback is the tab item under the centre, and it too applies only while
            // the tab page is in view.
            if (result == null && IsTabPageInView)
            {
                RibbonTab tab = Metrics.GetTabItemFromOffset(toolCenter);
                if (tab != null)
                {
                    result = new RibbonItem(RibbonItemType.TabItem, tab);
                }
            }

            return result;
        }

        /// <summary>
        /// Maps a QAT tool above the ribbon to the item below it. In Scenic and later styles, a
        /// centre left of the first tab goes to the application menu. Otherwise the tab under the
        /// centre is tried, then the selected tab's first activatable item when its page is in
        /// view.
        /// </summary>
        private RibbonItem GetItemBelowQatTool(ToolBase qatTool)
        {
            RibbonTab tab = null;
            Rectangle qatRect;
            UltraToolbarBase.ToolbarToolRow[] qatRows = GetQatRows(out qatRect);
            int startingTabOffset = Metrics.GetStartingTabOffset();

            // The customize button lies outside qatRect, so its centre is measured from the QAT's
            // right edge instead of from a row offset.
            if (qatTool is QatQuickCustomizeTool)
            {
                if (Style == RibbonStyle.Office2007)
                {
                    // Office2007 widens the rectangle by 10 in total. For example, Right 200
                    // becomes 210, and a button width of 16 puts the centre at 218.
                    qatRect.Width = qatRect.Width + 9;
                    qatRect.Width = qatRect.Width + 1;
                }
                int buttonCenter = qatRect.Right + Metrics.QatCustomizeButtonWidth / 2;
                if (IsScenicOrLaterRibbonStyle && buttonCenter < startingTabOffset)
                {
                    return new RibbonItem(RibbonItemType.ApplicationMenu, this);
                }
                tab = Metrics.GetTabItemFromOffset(buttonCenter);
            }
            else if (qatRows != null && qatRows.Length != 0)
            {
                // Centre of the tool in ribbon coordinates, taken from its offset in the first QAT
                // row. When there are no rows, tab stays null and the selected-tab fallback
                // applies.
                int toolCenter = qatRows[0].GetToolOffset(qatTool) + qatRect.Left + qatTool.WidthResolved / 2;
                if (IsScenicOrLaterRibbonStyle && toolCenter < startingTabOffset)
                {
                    return new RibbonItem(RibbonItemType.ApplicationMenu, this);
                }
                tab = Metrics.GetTabItemFromOffset(toolCenter);
            }

            if (tab != null)
            {
                return new RibbonItem(RibbonItemType.TabItem, tab);
            }
            if (SelectedTab != null && IsTabPageInView)
            {
                return SelectedTab.GetFirstActivatableItem(true);
            }
            return null;
        }

        /// <summary>
        /// Routes a property change to the narrowest metric invalidation. Only changes whose id is
        /// a PropertyIds value are considered. The Source picks the branch, and unrecognised
        /// sources recurse into the Trigger, so nested changes are examined layer by layer until a
        /// null trigger ends the recursion.
        /// </summary>
        private void ProcessPropChange(Infragistics.Shared.PropChangeInfo propChange)
        {
            if (propChange == null || !(propChange.PropId is PropertyIds))
            {
                return;
            }

            PropertyIds propId = (PropertyIds)propChange.PropId;
            object source = propChange.Source;
            Infragistics.Shared.PropChangeInfo trigger = propChange.Trigger;

            // A change from the tabs collection is first offered to the per-tab handler. When that
            // handler reports it handled, nothing else is dirtied.
            if (ReferenceEquals(source, tabs) && trigger != null && ProcessTabItemPropChange(trigger))
            {
                return;
            }

            // With no trigger the collection itself changed, such as by an add or remove, so the
            // visible tab list is rebuilt.
            if (source is RibbonTabCollection && trigger == null)
            {
                DirtyVisibleTabs();
            }
            else if (source is ApplicationMenu && trigger == null)
            {
                if (propId == PropertyIds.Visible)
                {
                    Metrics.Dirty(RibbonMetricsFlags.ApplicationMenuVisibility);
                }
            }
            else if (source is ContextualTabGroupCollection && trigger == null)
            {
                DirtyVisibleTabs();
            }
            else if (source is ContextualTabGroup)
            {
                // Showing or hiding a contextual group changes both which tabs are visible and
                // which groups are visible, so both caches are dirtied.
                if (propId == PropertyIds.Visible)
                {
                    DirtyVisibleTabs();
                    ContextualTabGroups.DirtyVisibleTabGroups();
                }
            }
            else if (source is QuickAccessToolbar)
            {
                if (propId == PropertyIds.Location || propId == PropertyIds.Visible)
                {
                    Metrics.Dirty(RibbonMetricsFlags.QatLocationChanged);
                }
                else if (propId == PropertyIds.Settings)
                {
                    // Settings changes arrive wrapped. Recursing on the trigger lets the
                    // QuickAccessToolbarSettings branch below see the inner property.
                    ProcessPropChange(trigger);
                }
            }
            else if (source is QuickAccessToolbarSettings)
            {
                // Only settings that affect the QAT's size dirty its metrics. Any other settings
                // property is ignored.
                switch (propId)
                {
                    case PropertyIds.QatToolAppearance:
                    case PropertyIds.QatAppearance:
                    case PropertyIds.QatToolSpacing:
                    case PropertyIds.QatToolPadding:
                    case PropertyIds.QatBorderPadding:
                    case PropertyIds.UseLargeImages:
                        Metrics.Dirty(RibbonMetricsFlags.QatSizeChanged);
                        break;
                }
            }
            else if (ReferenceEquals(source, groupSettings))
            {
                // A change with no trigger, meaning the whole appearance changed, counts as
                // font-affecting. Tool or group appearance changes then dirty all metrics, caption
                // changes dirty only group caption metrics, and CanCollapse invalidates group
                // layouts.
                bool affectsFont = trigger == null || IsFontDataChange(trigger);
                if ((propId == PropertyIds.ToolAppearance || propId == PropertyIds.Appearance) && affectsFont)
                {
                    DirtyAllMetrics();
                }
                else if (propId == PropertyIds.CaptionAppearance && affectsFont)
                {
                    Metrics.Dirty(RibbonMetricsFlags.GroupCaptionAppearance);
                }
                else if (propId == PropertyIds.CanCollapse)
                {
                    InvalidateGroupLayouts(true);
                }
            }
            else if (ReferenceEquals(source, tabSettings))
            {
                // Only font-affecting tab appearance changes matter, and the tab manager font is
                // dirtied only when the tabManager field is set.
                if ((propId == PropertyIds.TabItemAppearance || propId == PropertyIds.Appearance)
                    && (trigger == null || IsFontDataChange(trigger))
                    && tabManager != null)
                {
                    tabManager.DirtyFont();
                }
            }
            else if (ReferenceEquals(source, appearances))
            {
                // Caption area appearances matter only for font changes, which dirty the caption
                // metrics.
                if ((propId == PropertyIds.CaptionAreaAppearance || propId == PropertyIds.CaptionAreaActiveAppearance)
                    && IsFontDataChange(trigger))
                {
                    Metrics.Dirty(RibbonMetricsFlags.RibbonCaptionChanged);
                }
            }
            else if (ReferenceEquals(source, tabItemToolbar))
            {
                // Any change on the tab item toolbar dirties the available tab area size, since
                // that toolbar shares space with the tab items.
                Metrics.Dirty(RibbonMetricsFlags.MaxAvailableTabAreaSize);
            }
            else
            {
                ProcessPropChange(trigger);
            }
        }

        /// <summary>
        /// Returns true when a tab's change has been handled, which stops ProcessPropChange from
        /// processing it further. The trigger returned by FindTrigger(null) decides the handling.
        /// Other PropertyIds values and non-tab sources return false.
        /// </summary>
        private bool ProcessTabItemPropChange(Infragistics.Shared.PropChangeInfo propChange)
        {
            RibbonTab tab = propChange.Source as RibbonTab;
            if (tab == null)
            {
                return false;
            }

            Infragistics.Shared.PropChangeInfo trigger = propChange.FindTrigger(null);

            if (trigger.PropId is PropertyIds)
            {
                switch ((PropertyIds)trigger.PropId)
                {
                    // Visibility affects only which tabs are listed. A contextual group change
                    // also dirties the tab item itself, except while the manager is loading.
                    case PropertyIds.Visible:
                        DirtyVisibleTabs();
                        return true;
                    case PropertyIds.ContextualTabGroup:
                        DirtyVisibleTabs();
                        if (ToolbarsManager == null || !ToolbarsManager.Loading)
                        {
                            DirtyTabItem(tab, true, false, true);
                        }
                        return true;
                    default:
                        return false;
                }
            }

            // Every appearance change counts as handled. FontData and TextHAlign pass true, true,
            // false; the image properties pass true, false, true; a whole Appearance passes true
            // for all three; anything else passes only the first flag.
            if (trigger.PropId is AppearancePropIds)
            {
                switch ((AppearancePropIds)trigger.PropId)
                {
                    case AppearancePropIds.FontData:
                    case AppearancePropIds.TextHAlign:
                        DirtyTabItem(tab, true, true, false);
                        break;
                    case AppearancePropIds.Image:
                    case AppearancePropIds.ImageHAlign:
                    case AppearancePropIds.ImageVAlign:
                        DirtyTabItem(tab, true, false, true);
                        break;
                    case AppearancePropIds.Appearance:
                        DirtyTabItem(tab, true, true, true);
                        break;
                    default:
                        DirtyTabItem(tab, true, false, false);
                        break;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Guards against re-entry: a call made while the dock area is already refreshing returns
        /// at once. The finally block restores the flag even when the refresh throws.
        /// </summary>
        internal void RefreshDockAreaSize()
        {
            if (refreshingDockAreaSize)
            {
                return;
            }

            // Because of the early return, wasRefreshing is false here, so the flag always ends up
            // cleared.
            bool wasRefreshing = refreshingDockAreaSize;
            refreshingDockAreaSize = true;
            try
            {
                UltraToolbarsDockArea dockArea = RibbonContainer;
                if (dockArea != null)
                {
                    dockArea.RefreshDockAreaSize();
                }
            }
            finally
            {
                refreshingDockAreaSize = wasRefreshing;
            }
        }

        /// <summary>
        /// Merges appearances in this order: the group settings' ToolAppearance, then their
        /// Appearance, then the manager's Appearance. Earlier sources come first for the properties
        /// still requested.
        /// </summary>
        private void ResolveDefaultToolAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (HasGroupSettings)
            {
                if (GroupSettings.HasToolAppearance)
                {
                    GroupSettings.ToolAppearance.MergeData(ref appearance, ref requestedProps);
                }
                if (GroupSettings.HasAppearance)
                {
                    GroupSettings.Appearance.MergeData(ref appearance, ref requestedProps);
                }
            }
            if (ToolbarsManager.HasAppearance)
            {
                ToolbarsManager.Appearance.MergeData(ref appearance, ref requestedProps);
            }
        }

        /// <summary>
        /// Resolves a group's appearance: a null group uses the default RibbonGroup role and is
        /// never hot-tracked. The helper applies the explicit and role appearances, then
        /// style-specific defaults fill properties that are still requested. Each default is
        /// applied only when requested and unset, and its flag is then cleared so later steps
        /// cannot override it.
        /// </summary>
        internal void ResolveGroupAppearance(RibbonGroup group, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            Infragistics.Win.AppStyling.UIRole role = group == null
                ? StyleUtils.GetRole(ToolbarsManager, StyleUtils.Role.RibbonGroup)
                : group.UIRole;
            bool isHotTracked = group != null && group.IsHotTrackResolved;

            RibbonGroupSettings.AppearanceIds[] appearanceIds;
            Infragistics.Win.AppStyling.RoleState[] roleStates;
            if (isHotTracked)
            {
                appearanceIds = new RibbonGroupSettings.AppearanceIds[] { RibbonGroupSettings.AppearanceIds.HotTrackGroup };
                roleStates = new Infragistics.Win.AppStyling.RoleState[] { Infragistics.Win.AppStyling.RoleState.HotTracked };
            }
            else
            {
                // A group that is not hot-tracked passes empty lists, so only the base appearance
                // and role apply.
                appearanceIds = new RibbonGroupSettings.AppearanceIds[0];
                roleStates = new Infragistics.Win.AppStyling.RoleState[0];
            }

            this.ResolveGroupAppearanceHelper(group, appearanceIds, roleStates, role, ref appearance, ref requestedProps, true);

            ToolbarStyle toolbarStyle = ToolbarsManager.StyleResolved;
            if (toolbarStyle == ToolbarStyle.Office2007)
            {
                // Hot-track background colours are skipped for groups on contextual tabs, while
                // the border colours below still follow isHotTracked. For example, a hot-tracked
                // contextual group gets a transparent background, no BackColor2 or gradient, and
                // hot-tracked borders.
                bool usesHotTrackColors = isHotTracked && (group == null || group.Tab.ContextualTabGroup == null);

                if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = usesHotTrackColors
                        ? Office2007ColorTable.Colors.RibbonGroupHotTrackedContentAreaGradientDark
                        : Color.Transparent;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }

                if ((requestedProps & AppearancePropFlags.BackColor2) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && usesHotTrackColors)
                {
                    appearance.BackColor2 = Office2007ColorTable.Colors.RibbonGroupHotTrackedContentAreaGradientLight;
                    requestedProps &= ~AppearancePropFlags.BackColor2;
                }

                if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && usesHotTrackColors)
                {
                    appearance.BackGradientStyle = GradientStyle.GlassTop20;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }

                if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                {
                    appearance.BorderColor = isHotTracked
                        ? Office2007ColorTable.Colors.RibbonGroupHotTrackedBorderColor
                        : Office2007ColorTable.Colors.RibbonGroupBorderColor;
                    requestedProps &= ~AppearancePropFlags.BorderColor;
                }

                if ((requestedProps & AppearancePropFlags.BorderColor2) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                {
                    appearance.BorderColor2 = isHotTracked
                        ? Office2007ColorTable.Colors.RibbonGroupHotTrackedBorderColor2
                        : Office2007ColorTable.Colors.RibbonGroupBorderColor2;
                    requestedProps &= ~AppearancePropFlags.BorderColor2;
                }
            }
            else if (toolbarStyle == ToolbarStyle.ScenicRibbon || toolbarStyle == ToolbarStyle.Office2010 || toolbarStyle == ToolbarStyle.Office2013)
            {
                // In high-contrast mode, Scenic, Office2010 and Office2013 groups get a
                // ControlDark border unless one is already set.
                if (Utilities.IsHighContrast && (requestedProps & AppearancePropFlags.BorderColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                {
                    appearance.BorderColor = SystemColors.ControlDark;
                    requestedProps &= ~AppearancePropFlags.BorderColor;
                }
            }

            // The last default for every style is a transparent background. Office2007 has already
            // filled BackColor above, so this mainly affects the other styles.
            if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }
        }
    }
}
