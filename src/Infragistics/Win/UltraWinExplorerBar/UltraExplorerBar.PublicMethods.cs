/*
 * Public query and action methods of the explorer bar control, plus the internal and private
 * properties that back drag-and-drop, keyboard navigation and layout. GroupFromPoint and
 * ItemFromPoint hit-test a point against the flyout element when the navigation pane flyout is
 * open, otherwise against the control's element, then walk up the parent chain to the nearest
 * group or item element. EnsureActiveControlInView only queues EnsureActiveControlInViewAsync
 * through BeginInvoke; the queued call first scrolls the group holding the active control into
 * view, then nudges the scroll position for the control itself. The Next/Previous group properties
 * derive their answer from ActiveGroup or, failing that, from the active item's group. Timers and
 * application settings are created lazily on first access and then reused.
 */
namespace Infragistics.Win.UltraWinExplorerBar
{
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win;
    using Infragistics.Win.Notifications;
    using Infragistics.Win.Touch;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Configuration;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public partial class UltraExplorerBar : UltraControlBase, ISelectionManager, IItemContainer, ISupportInitialize, IUltraLicensedComponent, IPersistComponentSettings, IImageListProvider, IValidatorClient, ICodeDomSerializableEX, ICodeDomSerializable, IGestureConsumer, INotificationBadgeSettingsOwner
    {
        /// <summary>
        /// Does nothing unless the control is in Outlook navigation pane style; otherwise builds
        /// the dialog with the control's RightToLeft setting and lets event handlers cancel it.
        /// </summary>
        public void DisplayNavigationPaneOptionsDialog()
        {
            if (this.IsOutlookNavigationPaneStyle)
            {
                NavigationPaneOptionsDialog dialog = new NavigationPaneOptionsDialog(this);
                dialog.RightToLeft = this.RightToLeft;
                bool cancel = false;
                CancelableNavigationOptionsDialogDisplayingEventArgs e = new CancelableNavigationOptionsDialogDisplayingEventArgs(dialog, cancel);
                // Handlers receive the dialog inside the event args and can set Cancel, which is
                // checked afterwards to decide whether the dialog is shown modally.
                this.FireEvent(UltraExplorerBarEventIds.NavigationOptionsDialogDisplaying, e);
                if (!e.Cancel)
                {
                    dialog.ShowDialog(this);
                }
                // Reached whether the dialog was shown or cancelled, so the dialog is disposed on
                // both paths.
                dialog.Dispose();
            }
        }

        /// <summary>
        /// Target of the BeginInvoke in EnsureActiveControlInView, so it runs later on the UI
        /// thread and rechecks disposal, creation, design mode and the element tree. Only styles
        /// with scrollable groups are handled. Phase one scrolls an out-of-view containing group
        /// toward the view; phase two scrolls until the control itself meets the requested
        /// visibility.
        /// </summary>
        private void EnsureActiveControlInViewAsync(bool fullyInView)
        {
            if (this.ActiveControlInfo.ActiveControl != null)
            {
                if ((!this.IsDisposed && (this.Created && !this.IsDesignMode)) && (this.UIElement != null))
                {
                    if (this.CurrentStyleSupportsScrollableGroups)
                    {
                        UltraExplorerBarGroup groupContainingActiveControl = this.ActiveControlInfo.GroupContainingActiveControl;
                        if ((groupContainingActiveControl != null) && (groupContainingActiveControl.IsControlContainer && (groupContainingActiveControl.GetVisibleResolved(true) && (groupContainingActiveControl.EnabledResolved && groupContainingActiveControl.ExpandedResolved))))
                        {
                            // A hidden container would give the control no usable bounds in phase
                            // two, so it is made visible first.
                            if (!groupContainingActiveControl.Container.Visible)
                            {
                                groupContainingActiveControl.SetContainerControlVisibleStatus(true);
                            }
                            if (!groupContainingActiveControl.IsInView)
                            {
                                Rectangle controlRect = this.UIElement.RectInsideBorders;
                                // Shifting by ScrollPosition moves the visible rectangle into
                                // unscrolled coordinates, matching the group's VirtualRect; with
                                // ScrollPosition 100 a visible top of 0 becomes 100.
                                controlRect.Offset(0, this.ScrollPosition);
                                GroupAreaUIElement element = this.UIElement.GetDescendant(typeof(GroupAreaUIElement)) as GroupAreaUIElement;
                                if (element == null)
                                {
                                    // Without a group area there is no origin for the group's
                                    // virtual rectangle, so the whole method stops here.
                                    return;
                                }
                                Rectangle groupAreaRect = element.RectInsideBorders;
                                // The group's virtual rectangle is relative to the group area, so
                                // it is offset by the area's top plus the top margin.
                                groupAreaRect.Offset(0, this.MarginsResolved.Top);
                                Rectangle virtualRect = groupContainingActiveControl.VirtualRect;
                                virtualRect.Offset(0, groupAreaRect.Top);
                                int scrollOffset = 0;
                                if (virtualRect.Bottom < controlRect.Top)
                                {
                                    // Group lies above the view: with group bottom 50 and view top
                                    // 100 the offset is -51, which leaves the group's bottom pixel
                                    // just inside the view after scrolling.
                                    scrollOffset = (virtualRect.Bottom - controlRect.Top) - 1;
                                }
                                else if (virtualRect.Top > controlRect.Bottom)
                                {
                                    // Group lies below the view: with group top 300, view bottom
                                    // 250 and header height 20 the offset is 71, so the view's
                                    // bottom moves to 321 and the whole header shows.
                                    scrollOffset = ((virtualRect.Top - controlRect.Bottom) + groupContainingActiveControl.HeaderHeight) + 1;
                                }
                                if (scrollOffset != 0)
                                {
                                    // ResetScrollbarMetrics is called before every ScrollPosition
                                    // change in this method, here and in the loop below.
                                    this.ResetScrollbarMetrics();
                                    this.ScrollPosition += scrollOffset;
                                }
                            }
                            // Bounds are in control coordinates and compared with
                            // RectInsideBorders; Rectangle.Empty means no bounds could be found
                            // and phase two is skipped.
                            Rectangle controlBounds = UltraExplorerBarUtility.GetControlBounds(this, this.ActiveControlInfo.ActiveControl);
                            if (controlBounds != Rectangle.Empty)
                            {
                                Rectangle rectInsideBorders = this.UIElement.RectInsideBorders;
                                // fullyInView demands containment; otherwise any overlap with the
                                // visible area is enough and no scrolling occurs.
                                if (!(fullyInView ? rectInsideBorders.Contains(controlBounds) : rectInsideBorders.IntersectsWith(controlBounds)))
                                {
                                    // At most two passes, because the bounds are re-read after
                                    // each scroll and the first scroll may not land the control
                                    // where required.
                                    for (int i = 0; i < 2; i++)
                                    {
                                        int scrollDelta = 0;
                                        if (controlBounds.Top < rectInsideBorders.Top)
                                        {
                                            // Control starts above the view: the delta is negative
                                            // with a 4 pixel margin, e.g. control top 10 and view
                                            // top 20 give -14.
                                            scrollDelta = (controlBounds.Top - rectInsideBorders.Top) - 4;
                                        }
                                        else
                                        {
                                            // Control extends below the view: scroll so its bottom
                                            // sits 4 pixels above the view's bottom.
                                            scrollDelta = (controlBounds.Bottom - rectInsideBorders.Bottom) + 4;
                                            if (controlBounds.Height > rectInsideBorders.Height)
                                            {
                                                // For a control taller than the view the excess
                                                // height is removed, which reduces the delta to
                                                // controlTop - viewTop + 4; with control 250..500
                                                // and view 100..300 this gives 154 instead of 204.
                                                scrollDelta -= controlBounds.Height - rectInsideBorders.Height;
                                            }
                                        }
                                        if (scrollDelta != 0)
                                        {
                                            // Captured before scrolling, so the stop test below
                                            // compares against the position the control had before
                                            // this pass.
                                            bool wasOutOfView = !rectInsideBorders.IntersectsWith(controlBounds);
                                            this.ResetScrollbarMetrics();
                                            this.ScrollPosition += scrollDelta;
                                            controlBounds = UltraExplorerBarUtility.GetControlBounds(this, this.ActiveControlInfo.ActiveControl);
                                            // Stops when the control is now fully inside the view,
                                            // or when only partial visibility was asked for and
                                            // the control already overlapped the view before this
                                            // pass; otherwise the next pass uses the refreshed
                                            // bounds.
                                            if (!(fullyInView || wasOutOfView) || rectInsideBorders.Contains(controlBounds))
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks only for partial visibility.
        /// </summary>
        public void EnsureActiveControlInView()
        {
            this.EnsureActiveControlInView(false);
        }

        /// <summary>
        /// Does nothing until the window handle exists, because BeginInvoke needs a handle; the
        /// flag is passed in the boxed argument array.
        /// </summary>
        public void EnsureActiveControlInView(bool fullyInView)
        {
            if (this.IsHandleCreated)
            {
                EnsureActiveControlInViewHandler method = new EnsureActiveControlInViewHandler(this.EnsureActiveControlInViewAsync);
                object[] args = new object[] { fullyInView };
                base.BeginInvoke(method, args);
            }
        }

        /// <summary>
        /// Scans groups in collection order and their items in order, returning the first item
        /// whose Key matches with ordinal, case-sensitive string equality, or null when none match.
        /// </summary>
        public UltraExplorerBarItem GetItemByKey(string key)
        {
            foreach (UltraExplorerBarGroup group in this.Groups)
            {
                foreach (UltraExplorerBarItem item in group.Items)
                {
                    if (item.Key == key)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        public UltraExplorerBarItem[] GetItemsByKey(string key)
        {
            // The initial capacity assumes about five matches per group; the list grows past that
            // as needed.
            ArrayList list = new ArrayList(this.Groups.Count * 5);
            foreach (UltraExplorerBarGroup group in this.Groups)
            {
                foreach (UltraExplorerBarItem item in group.Items)
                {
                    if (item.Key == key)
                    {
                        list.Add(item);
                    }
                }
            }
            // Returns null rather than an empty array when nothing matches, so callers must check
            // for null.
            if (list.Count > 0)
            {
                list.TrimToSize();
                return (list.ToArray(typeof(UltraExplorerBarItem)) as UltraExplorerBarItem[]);
            }
            return null;
        }

        /// <summary>
        /// Height the control would need to show its content without scrolling. With expandable
        /// groups it is the groups' scroll height plus the top and bottom margins plus a
        /// per-view-style pad; otherwise the selected group's visible item area is swapped for its
        /// full scroll height.
        /// </summary>
        public int GetLogicalControlHeight()
        {
            int height = base.Height;
            if (this.CurrentStyleSupportsExpandableGroups)
            {
                if (this.HasPainted)
                {
                    height = this.VisibleGroupsManager.ScrollHeight + this.MarginsResolved.Top + this.MarginsResolved.Bottom;
                }
                else
                {
                    // hasPainted is set only around the ScrollHeight read and reset right after,
                    // so the flag stays false once the call returns.
                    this.hasPainted = true;
                    height = this.VisibleGroupsManager.ScrollHeight + this.MarginsResolved.Top + this.MarginsResolved.Bottom;
                    this.hasPainted = false;
                }
                if ((this.IsViewStyleVisualStudio2005 || this.IsViewStyleOffice2000) || this.IsViewStyleOffice2003)
                {
                    // Example: scroll height 300 with margins 5 and 5 in Office2003 view style
                    // gives 300 + 10 + 4 = 314.
                    height += 4;
                }
                else if (this.IsViewStyleXP)
                {
                    height += 2;
                }
            }
            else
            {
                // Requires SelectedGroup to be set. Example: Height 400, item area 250 and item
                // scroll height 600 give 750, and 751 for the SmallImages or LargeImages styles.
                height = (base.Height - this.SelectedGroup.ItemAreaHeight) + this.SelectedGroup.ItemAreaScrollHeight;
                if ((this.SelectedGroup.SettingsResolved.Style == GroupStyle.SmallImages) || (this.SelectedGroup.SettingsResolved.Style == GroupStyle.LargeImages))
                {
                    height++;
                }
            }
            return height;
        }

        public UltraExplorerBarGroup GroupFromPoint(int x, int y)
        {
            return this.GroupFromPoint(new Point(x, y));
        }

        /// <summary>
        /// Returns null when the point hits nothing or no ancestor of the hit element maps to a
        /// group.
        /// </summary>
        public UltraExplorerBarGroup GroupFromPoint(Point point)
        {
            UltraExplorerBarGroup group = null;
            UIElement uiElement = this.IsNavigationPaneFlyoutVisible ? this.NavigationPaneExpansionManager.FlyoutContainerControlElement : this.UIElement;
            UIElement element = (uiElement != null) ? uiElement.ElementFromPoint(point) : null;
            while (element != null)
            {
                GroupUIElement groupElement = element as GroupUIElement;
                NavigationOverflowButtonUIElement overflowButtonElement = element as NavigationOverflowButtonUIElement;
                if (groupElement != null)
                {
                    group = groupElement.Group;
                }
                else if (overflowButtonElement != null)
                {
                    group = overflowButtonElement.Group;
                }
                else
                {
                    // A drop highlight element has no group of its own, so the group comes from
                    // the current drag info's DropGroup, if a drag is under way.
                    GroupDragDropInfo groupDragDropInfo = ((element as GroupDropHighlightUIElement) == null) ? null : this.GroupDragDropInfo;
                    if (groupDragDropInfo != null)
                    {
                        group = groupDragDropInfo.DropGroup;
                    }
                }
                if (group != null)
                {
                    break;
                }
                element = element.Parent;
            }
            return group;
        }

        /// <summary>
        /// Virtual, so derived controls can reroute actions; the base passes the action to
        /// PerformKeyAction with both flags false.
        /// </summary>
        public virtual bool PerformAction(UltraExplorerBarAction actionCode)
        {
            return this.PerformKeyAction(actionCode, false, false);
        }

        public void LoadFromBinary(Stream stream)
        {
            this.LoadFromBinaryHelper(stream);
        }

        /// <summary>
        /// The file is opened read-only and closed in the finally block even when loading throws.
        /// </summary>
        public void LoadFromBinary(string filename)
        {
            FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
            try
            {
                this.LoadFromBinaryHelper(stream);
            }
            finally
            {
                stream.Close();
            }
        }

        public UltraExplorerBarItem ItemFromPoint(int x, int y)
        {
            return this.ItemFromPoint(new Point(x, y));
        }

        /// <summary>
        /// Returns null when the control element does not exist yet; otherwise the nearest item
        /// element at or above the hit element decides the item.
        /// </summary>
        public UltraExplorerBarItem ItemFromPoint(Point point)
        {
            if (this.UIElement == null)
            {
                return null;
            }
            UltraExplorerBarItem item = null;
            UIElement uiElement = this.IsNavigationPaneFlyoutVisible ? this.NavigationPaneExpansionManager.FlyoutContainerControlElement : this.UIElement;
            for (UIElement element = (uiElement != null) ? uiElement.ElementFromPoint(point) : null; element != null; element = element.Parent)
            {
                ItemUIElementBase itemElement = element as ItemUIElementBase;
                if (itemElement != null)
                {
                    item = itemElement.Item;
                    break;
                }
            }
            return item;
        }

        /// <summary>
        /// The Visual Studio 2005 toolbox style always uses 2. Outside explorer bar style with
        /// large header images the plain GroupSpacing is used. Otherwise spacing is widened so a
        /// large header image can extend past the shortest visible header.
        /// </summary>
        internal int GroupSpacingResolved
        {
            get
            {
                if (this.IsVisualStudio2005ToolboxStyle)
                {
                    return 2;
                }
                if ((!this.IsExplorerBarStyle || !this.IsViewStyleExplorerBar) || !this.UseLargeGroupHeaderImagesResolved)
                {
                    return this.GroupSpacing;
                }
                // Starts at int.MaxValue so the first visible header sets the minimum; with no
                // visible header, imageHeight is 0 and the result falls back to GroupSpacing.
                int upperBound = int.MaxValue;
                bool hasVisibleHeader = false;
                UltraExplorerBarGroup group = null;
                int index = 0;
                int lastIndex = this.VisibleGroupsManager.VisibleGroups.Count - 1;
                while (index <= lastIndex)
                {
                    group = this.VisibleGroupsManager.VisibleGroups[index] as UltraExplorerBarGroup;
                    if (group.SettingsResolved.HeaderVisible)
                    {
                        upperBound = Math.Min(upperBound, group.HeaderHeight);
                        hasVisibleHeader = true;
                    }
                    index++;
                }
                int imageHeight = hasVisibleHeader ? (this.UseLargeGroupHeaderImagesResolved ? this.ImageSizeLarge.Height : this.ImageSizeSmall.Height) : 0;
                // Example: image height 32, bottom image padding 2 and shortest header 25 give 9,
                // then 10 after the increment; with GroupSpacing 5 the result is 10.
                int spacing = (imageHeight + this.Metrics.Header.ImagePadding.Bottom) - upperBound;
                spacing++;
                return Math.Max(spacing, this.GroupSpacing);
            }
        }

        internal bool HasControlUIElementBeenCreated
        {
            get
            {
                return (this.controlUIElement != null);
            }
        }

        internal bool HasPainted
        {
            get
            {
                return this.hasPainted;
            }
        }

        internal UltraExplorerBarGroup GroupInEditMode
        {
            get
            {
                return (this.objectInEditMode as UltraExplorerBarGroup);
            }
        }

        internal bool IsDragging
        {
            get
            {
                return this.isInDragOperation;
            }
        }

        /// <summary>
        /// True only during a drag whose dragged object is a group; IsItemDragging below applies
        /// the same test to items.
        /// </summary>
        internal bool IsGroupDragging
        {
            get
            {
                if (this.isInDragOperation)
                {
                    return (this.objectBeingDragged is UltraExplorerBarGroup);
                }
                return false;
            }
        }

        internal bool IsItemDragging
        {
            get
            {
                if (this.isInDragOperation)
                {
                    return (this.objectBeingDragged is UltraExplorerBarItem);
                }
                return false;
            }
        }

        internal UltraExplorerBarItem ItemInEditMode
        {
            get
            {
                return (this.objectInEditMode as UltraExplorerBarItem);
            }
        }

        /// <summary>
        /// Created on first access, disabled, with Tick wired to OnDragHover; the same instance is
        /// reused afterwards.
        /// </summary>
        internal Timer DragHoverTimer
        {
            get
            {
                if (this.dragHoverTimer == null)
                {
                    this.dragHoverTimer = Utilities.CreateTimer();
                    this.dragHoverTimer.Interval = DRAG_HOVER_TIMER_INTERVAL;
                    this.dragHoverTimer.Enabled = false;
                    this.dragHoverTimer.Tick += new EventHandler(this.OnDragHover);
                }
                return this.dragHoverTimer;
            }
        }

        /// <summary>
        /// Same lazy pattern as DragHoverTimer, with its own interval and OnDragScroll as the Tick
        /// handler.
        /// </summary>
        internal Timer DragScrollTimer
        {
            get
            {
                if (this.dragScrollTimer == null)
                {
                    this.dragScrollTimer = Utilities.CreateTimer();
                    this.dragScrollTimer.Interval = DRAG_SCROLL_TIMER_INTERVAL;
                    this.dragScrollTimer.Enabled = false;
                    this.dragScrollTimer.Tick += new EventHandler(this.OnDragScroll);
                }
                return this.dragScrollTimer;
            }
        }

        /// <summary>
        /// A ContextMenu or ContextMenuStrip assigned by the user suppresses the default menu; a
        /// menu flagged by dummyContextMenuIsSet does not, and ShowDefaultContextMenu then decides.
        /// </summary>
        internal bool ShouldDisplayDefaultContextMenu
        {
            get
            {
                if ((this.ContextMenu != null) && !this.dummyContextMenuIsSet)
                {
                    return false;
                }
                if ((this.ContextMenuStrip != null) && !this.dummyContextMenuIsSet)
                {
                    return false;
                }
                return this.ShowDefaultContextMenu;
            }
        }

        private UltraExplorerBarGroup FirstActivateableGroup
        {
            get
            {
                if (this.ActivateableGroups.Count > 0)
                {
                    return this.ActivateableGroups[0];
                }
                return null;
            }
        }

        private object FirstCurrentlyVisibleActivateableGroupOrItem
        {
            get
            {
                return this.GetFirstOrLastCurrentlyVisibleGroupOrItem(true, false);
            }
        }

        private UltraExplorerBarGroup FirstVisibleGroup
        {
            get
            {
                if (this.VisibleGroups.Count > 0)
                {
                    return this.VisibleGroups[0];
                }
                return null;
            }
        }

        private UltraExplorerBarGroup LastActivateableGroup
        {
            get
            {
                if (this.ActivateableGroups.Count > 0)
                {
                    return this.ActivateableGroups[this.ActivateableGroups.Count - 1];
                }
                return null;
            }
        }

        private object LastCurrentlyVisibleActivateableGroupOrItem
        {
            get
            {
                return this.GetFirstOrLastCurrentlyVisibleGroupOrItem(false, false);
            }
        }

        /// <summary>
        /// Styles without scrollable groups just return the first or last visible group. Otherwise
        /// groups are scanned forward or backward, and each group's visible items in the same
        /// direction; the first item whose element starts at or below the group area's top (or,
        /// scanning backward, ends at or above its bottom) wins. If no item qualifies, a group with
        /// a visible header whose element meets the same edge test is returned instead. Returns
        /// null if nothing qualifies.
        /// </summary>
        private object GetFirstOrLastCurrentlyVisibleGroupOrItem(bool first, bool includeDisabled)
        {
            GroupArrayList visibleGroups = this.VisibleGroups;
            if (!this.CurrentStyleSupportsScrollableGroups)
            {
                return ((visibleGroups.Count <= 0) ? null : visibleGroups[first ? 0 : (visibleGroups.Count - 1)]);
            }
            object result = null;
            GroupAreaUIElement groupArea = this.ControlUIElement.GetDescendant(typeof(GroupAreaUIElement)) as GroupAreaUIElement;
            // step and the starting indexes let one loop body serve both scan directions.
            int step = first ? 1 : -1;
            int groupIndex = first ? 0 : (visibleGroups.Count - 1);
            while (first ? (groupIndex < visibleGroups.Count) : (groupIndex >= 0))
            {
                UltraExplorerBarGroup group = visibleGroups[groupIndex];
                // A disabled group is skipped unless includeDisabled is set, and so is a group
                // with no UI element.
                UIElement groupElement = (includeDisabled || group.Enabled) ? UltraExplorerBarUtility.GetGroupUIElement(group) : null;
                if (groupElement != null)
                {
                    ItemArrayList visibleItems = group.VisibleItems;
                    int itemIndex = first ? 0 : (visibleItems.Count - 1);
                    while (first ? (itemIndex < visibleItems.Count) : (itemIndex >= 0))
                    {
                        UltraExplorerBarItem item = visibleItems[itemIndex];
                        // Items that are not activateable are skipped unless includeDisabled is
                        // set.
                        if (includeDisabled || item.IsActivateable)
                        {
                            UIElement itemElement = item.UIElement;
                            if ((itemElement != null) && (first ? (itemElement.Rect.Top >= groupArea.Rect.Top) : (itemElement.Rect.Bottom <= groupArea.Rect.Bottom)))
                            {
                                result = item;
                                break;
                            }
                        }
                        itemIndex += step;
                    }
                    if ((result == null) && group.SettingsResolved.HeaderVisible)
                    {
                        UltraExplorerBarGroupHeaderUIElement headerElement = (groupArea != null) ? (groupElement.GetDescendant(typeof(UltraExplorerBarGroupHeaderUIElement)) as UltraExplorerBarGroupHeaderUIElement) : null;
                        if ((headerElement != null) && (first ? (groupElement.Rect.Top >= groupArea.Rect.Top) : (groupElement.Rect.Bottom <= groupArea.Rect.Bottom)))
                        {
                            result = group;
                        }
                    }
                    if (result != null)
                    {
                        break;
                    }
                }
                groupIndex += step;
            }
            return result;
        }

        private UltraExplorerBarGroup LastVisibleGroup
        {
            get
            {
                if (this.VisibleGroups.Count > 0)
                {
                    return this.VisibleGroups[this.VisibleGroups.Count - 1];
                }
                return null;
            }
        }

        /// <summary>
        /// From an active group, the next entry in ActivateableGroups. From an active item whose
        /// group is not activateable, the list has no position for that group, so VisibleGroups is
        /// scanned forward for the next activateable one. Returns null at the end.
        /// </summary>
        private UltraExplorerBarGroup NextActivateableGroup
        {
            get
            {
                if (this.ActiveGroup != null)
                {
                    if (this.ActiveGroup.ActivateableIndex >= (this.ActivateableGroups.Count - 1))
                    {
                        return null;
                    }
                    return this.ActivateableGroups[this.ActiveGroup.ActivateableIndex + 1];
                }
                if ((this.ActiveItem != null) && (this.ActiveItem.Group != null))
                {
                    if (!this.ActiveItem.Group.IsActivateable)
                    {
                        for (int i = this.ActiveItem.Group.VisibleIndex + 1; i < this.VisibleGroups.Count; i++)
                        {
                            if (this.VisibleGroups[i].IsActivateable)
                            {
                                return this.VisibleGroups[i];
                            }
                        }
                        return null;
                    }
                    if (this.ActiveItem.Group.ActivateableIndex < (this.ActivateableGroups.Count - 1))
                    {
                        return this.ActivateableGroups[this.ActiveItem.Group.ActivateableIndex + 1];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The active group is the starting point unless it is the last visible group, in which
        /// case the active item's group is tried; returns the group after that starting point, or
        /// null.
        /// </summary>
        private UltraExplorerBarGroup NextVisibleGroup
        {
            get
            {
                UltraExplorerBarGroup group = null;
                if ((this.ActiveGroup != null) && (this.ActiveGroup.VisibleIndex < (this.VisibleGroups.Count - 1)))
                {
                    group = this.ActiveGroup;
                }
                else if (((this.ActiveItem != null) && (this.ActiveItem.Group != null)) && (this.ActiveItem.Group.VisibleIndex < (this.VisibleGroups.Count - 1)))
                {
                    group = this.ActiveItem.Group;
                }
                if (group != null)
                {
                    return this.VisibleGroups[group.VisibleIndex + 1];
                }
                return null;
            }
        }

        /// <summary>
        /// Mirror of NextActivateableGroup, moving toward lower indexes and returning null at the
        /// start.
        /// </summary>
        private UltraExplorerBarGroup PreviousActivateableGroup
        {
            get
            {
                if (this.ActiveGroup != null)
                {
                    if (this.ActiveGroup.ActivateableIndex <= 0)
                    {
                        return null;
                    }
                    return this.ActivateableGroups[this.ActiveGroup.ActivateableIndex - 1];
                }
                if ((this.ActiveItem != null) && (this.ActiveItem.Group != null))
                {
                    if (!this.ActiveItem.Group.IsActivateable)
                    {
                        for (int i = this.ActiveItem.Group.VisibleIndex - 1; i > -1; i--)
                        {
                            if (this.VisibleGroups[i].IsActivateable)
                            {
                                return this.VisibleGroups[i];
                            }
                        }
                        return null;
                    }
                    if (this.ActiveItem.Group.ActivateableIndex > 0)
                    {
                        return this.ActivateableGroups[this.ActiveItem.Group.ActivateableIndex - 1];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Mirror of NextVisibleGroup; a starting group at visible index 0 has no predecessor.
        /// </summary>
        private UltraExplorerBarGroup PreviousVisibleGroup
        {
            get
            {
                UltraExplorerBarGroup group = null;
                if ((this.ActiveGroup != null) && (this.ActiveGroup.VisibleIndex > 0))
                {
                    group = this.ActiveGroup;
                }
                else if (((this.ActiveItem != null) && (this.ActiveItem.Group != null)) && (this.ActiveItem.Group.VisibleIndex > 0))
                {
                    group = this.ActiveItem.Group;
                }
                if (group != null)
                {
                    return this.VisibleGroups[group.VisibleIndex - 1];
                }
                return null;
            }
        }

        /// <summary>
        /// Created on first use with the control's settingsKey and then cached.
        /// </summary>
        private UltraExplorerBarApplicationSettings Settings
        {
            get
            {
                if (this.settings == null)
                {
                    this.settings = new UltraExplorerBarApplicationSettings(this, this.settingsKey);
                }
                return this.settings;
            }
        }

        /// <summary>
        /// Counts every group in Groups, visible or not, whose resolved settings have
        /// NavigationAllowHide set.
        /// </summary>
        private int TotalGroupsThatAllowHiding
        {
            get
            {
                int total = 0;
                int index = 0;
                int count = this.Groups.Count;
                while (index < count)
                {
                    if (this.Groups[index].SettingsResolved.NavigationAllowHide)
                    {
                        total++;
                    }
                    index++;
                }
                return total;
            }
        }
    }
}
