namespace Infragistics.Win.UltraWinExplorerBar
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Shared;
    using System.Collections.Generic;

    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters;
    using System.Security.Permissions;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.AppStyling.Runtime;

    /// <summary>
    /// 	<p>
    /// 		<b>UltraExplorerBarGroup</b> is a member of the <see cref="UltraExplorerBarGroupsCollection"/> which is a member of
    /// 		<see cref="UltraExplorerBar.Groups"/>.
    /// 	</p>
    /// 	<p class="body">
    /// 		The <b>UltraExplorerBarGroup</b> handles the storage, positioning
    /// 		and display of all the non-property data that belongs to a group. Each of the group's properties are exposed as
    /// 		properties of the <b>UltraExplorerBarGroup</b> object.
    /// 	</p>
    /// </summary>
    public partial class UltraExplorerBarGroup : KeyedSubObjectBase, ISerializable, ISelectableItem, Infragistics.Win.Notifications.INotificationBadgeProvider
    {
        #region Properties

        #region Internal

        internal bool IsDisplayingLargeImages
        {
            get
            {
                GroupStyle style = this.SettingsResolved.Style;

                if (style == GroupStyle.LargeImages ||
                    style == GroupStyle.LargeImagesWithText ||
                    style == GroupStyle.LargeImagesWithTextBelow)
                    return true;

                return false;
            }
        }

        internal bool IsDisplayingLargeHeaderImages
        {
            get
            {
                if (this.ExplorerBar == null)
                    return false;

                return this.ExplorerBar.UseLargeGroupHeaderImagesResolved;
            }
        }

        internal bool IsItemAreaHotTracking
        {
            get
            {
                // Outside the explorer bar style, hot tracking shows only while the bar's form is
                // active, so inactive windows show no hover highlight.
                if (!this.ExplorerBar.IsExplorerBarStyle && !Infragistics.Win.Utilities.IsControlOnActiveForm(this.ExplorerBar))
                    return false;

                GroupUIElement groupElement =
                    Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarUtility.GetGroupUIElement(this);

                if (groupElement != null)
                {
                    ItemAreaOuterUIElement itemAreaElement =
                        groupElement.GetDescendant(typeof(ItemAreaOuterUIElement)) as ItemAreaOuterUIElement;

                    if (itemAreaElement == null)
                        return false;

                    // The mouse must be over the element, and hot tracking must be enabled in the
                    // resolved settings.
                    if (itemAreaElement.IsMouseOver)
                        return this.SettingsResolved.HotTracking;

                    return false;
                }
                else
                    return false;
            }
        }

        internal bool IsHeaderHotTracking
        {
            get
            {
                if (this.ExplorerBar == null)
                    return false;

                // Hover highlighting is suppressed while editing, dragging or designing, so it
                // does not compete with those visuals.
                if (this.ExplorerBar.IsInEditMode ||
                    this.ExplorerBar.isInDragOperation ||
                    this.ExplorerBar.IsDesignMode)
                    return false;

                if (!this.ExplorerBar.IsExplorerBarStyle && !Infragistics.Win.Utilities.IsControlOnActiveForm(this.ExplorerBar))
                    return false;

                GroupUIElement groupElement = this.UIElement;

                if (groupElement != null)
                {
                    UltraExplorerBarGroupHeaderUIElement headerUIElement =
                        groupElement.GetDescendant(typeof(UltraExplorerBarGroupHeaderUIElement)) as
                        UltraExplorerBarGroupHeaderUIElement;

                    if (headerUIElement == null)
                        return false;

                    if (headerUIElement.IsMouseOver)
                        return this.SettingsResolved.HotTracking;

                    return false;
                }
                else
                    return false;
            }
        }

        internal bool IsNavigationOverflowButtonHotTracking
        {
            get
            {
                if (this.ExplorerBar == null)
                    return false;

                if (this.ExplorerBar.IsInEditMode ||
                    this.ExplorerBar.isInDragOperation ||
                    this.ExplorerBar.IsDesignMode)
                    return false;

                NavigationOverflowButtonUIElement overflowUIElement = this.NavigationOverflowButtonUIElement;

                if (overflowUIElement != null)
                {
                    if (overflowUIElement.IsMouseOver)
                        return this.SettingsResolved.HotTracking;

                    return false;
                }
                else
                    return false;
            }
        }

        internal bool IsScrollButtonHotTracking
        {
            get
            {
                GroupUIElement groupElement =
                    Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarUtility.GetGroupUIElement(this);

                if (groupElement != null)
                {
                    ListbarScrollButtonUIElement buttonElement =
                        groupElement.GetDescendant(typeof(ListbarScrollButtonUIElement)) as
                        ListbarScrollButtonUIElement;

                    if (buttonElement == null)
                        return false;

                    if (buttonElement.IsMouseOver)
                        return this.SettingsResolved.HotTracking;

                    return false;
                }
                else
                    return false;
            }
        }

        internal bool IsInEditMode
        {
            get
            {
                if (this.ExplorerBar == null)
                    return false;

                UltraExplorerBarGroup group = this.ExplorerBar.GroupInEditMode;

                // Compares with the single group the bar holds in edit mode. At most one group can
                // report true.
                return group != null && group == this;
            }
        }

        internal int ItemAreaHeight
        {
            get
            {
                UltraExplorerBar eb = this.ExplorerBar;
                // While a flyout is showing, the flyout's item area size wins over every other
                // rule for the height.
                if (eb != null && eb.NavigationPaneExpansionManager.IsFlyoutVisible)
                {
                    Size size = eb.NavigationPaneExpansionManager.FlyoutItemAreaSize;
                    return size.Height;
                }

                // If the group mode is explorer bar and the group is not
                // selected then nothing should be displayed in the group.
                // 
                // For outlook nav pane style we need to show the items regardless. This 
                // is because even though an outlook group appears like an explorer bar
                // group, its outlook group that it visually mimmicks. When an outlook 
                // group is not selected, only its icon is shown in the naviagation bar 
                // area and it's never stacked at the top of the container area.
                // For such outlook groups we need to show the items.
                // 
                if ((this.ExplorerBar != null && this.ExplorerBar.IsExplorerBarStyle) || this.ExplorerBar.IsVisualStudio2005ToolboxStyle)
                {
                    // In explorer bar and toolbox styles a collapsed group contributes no item
                    // area at all.
                    if (!this.Expanded)
                        return 0;
                }

                if (this.IsControlContainer)
                {
                    int ret = this.SettingsResolved.ContainerHeight;

                    // A container height of zero or less is returned as is, without margins. That
                    // keeps an unsized container from reserving space taken up only by margins.
                    // For example, a height of 100 with inner margins of 2 + 2 and outer margins
                    // of 3 + 3 gives 110.
                    if (ret > 0)
                        ret +=
                            this.SettingsResolved.ItemAreaInnerMargins.Top +
                            this.SettingsResolved.ItemAreaInnerMargins.Bottom +
                            this.SettingsResolved.ItemAreaOuterMargins.Top +
                            this.SettingsResolved.ItemAreaOuterMargins.Bottom;

                    return ret;
                }
                else
                    return this.VisibleItemsManager.ItemAreaHeight;
            }
        }

        internal int ItemPositionsVersion
        {
            get
            {
                return this.itemPositionsVersion;
            }
            set
            {
                this.itemPositionsVersion = value;
            }
        }

        internal int ItemSortVersion
        {
            get
            {
                return this.itemSortVersion;
            }
        }

        internal ImageList NavigationOverflowButtonImageList
        {
            get
            {
                if (this.ExplorerBar == null)
                    return null;

                // The image list follows the overflow button image size, not the item image size.
                return this.ExplorerBar.UseLargeNavigationOverflowButtonImages
                    ? this.ExplorerBar.ImageListLarge
                    : this.ExplorerBar.ImageListSmall;
            }
        }

        internal int OverallHeightExplorerBarStyle
        {
            get
            {
                // Only the explorer bar and toolbox styles stack header and item area vertically.
                // Other styles report zero.
                if (!this.ExplorerBar.IsExplorerBarStyle && !this.ExplorerBar.IsVisualStudio2005ToolboxStyle)
                    return 0;

                return this.HeaderHeight +  this.ItemAreaHeight;
            }
        }

        internal Rectangle VirtualRect
        {
            get
            {
                // Reading a position first makes the bar recompute stale layout, so callers always
                // see current metrics. The setter stores the value without that check and is meant
                // for the layout pass.
                if (this.ExplorerBar != null)
                    this.ExplorerBar.VisibleGroupsManager.VerifyVisibleGroups();

                return this.virtualRect;
            }
            set
            {
                this.virtualRect = value;
            }
        }

        internal Rectangle VirtualRectNavigationGroupHeaderArea
        {
            get
            {
                if (!this.ExplorerBar.IsOutlookNavigationPaneStyle)
                    return Rectangle.Empty;

                // Outside the Outlook NavigationPane style these areas do not exist and are
                // reported as empty, without triggering a layout pass.
                this.ExplorerBar.VisibleGroupsManager.VerifyVisibleGroups();

                return this.virtualRectNavigationGroupHeaderArea;
            }
            set
            {
                this.virtualRectNavigationGroupHeaderArea = value;
            }
        }

        internal Rectangle VirtualRectNavigationOverflowButtonArea
        {
            get
            {
                if (!this.ExplorerBar.IsOutlookNavigationPaneStyle)
                    return Rectangle.Empty;

                this.ExplorerBar.VisibleGroupsManager.VerifyVisibleGroups();

                return this.virtualRectNavigationOverflowButtonArea;
            }
            set
            {
                this.virtualRectNavigationOverflowButtonArea = value;
            }
        }

        internal int VisibleIndex
        {
            get
            {
                // -1 means the group is not hosted in a bar. Otherwise the layout is verified
                // before the index is read.
                if (this.ExplorerBar == null)
                    return -1;

                this.ExplorerBar.VisibleGroupsManager.VerifyVisibleGroups();

                return this.visibleIndex;
            }
            set
            {
                this.visibleIndex = value;
            }
        }

        internal ItemArrayList VisibleItems
        {
            get
            {
                return this.VisibleItemsManager.VisibleItemsArray;
            }

        }

        internal VisibleItemsManager VisibleItemsManager
        {
            get
            {
                if (this.visibleItemsManager == null)
                    this.visibleItemsManager = new VisibleItemsManager(this);

                return this.visibleItemsManager;
            }
        }

        internal int VisibleItemsVersion
        {
            get
            {
                return this.visibleItemsVersion;
            }
            set
            {
                this.visibleItemsVersion = value;
            }
        }

        internal int Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }

        internal bool IsLastVisibleGroup
        {
            get
            {
                if (this.ExplorerBar == null)
                    return false;

                // Compares positions among visible groups only, so hidden groups after this one do
                // not stop it from being the last.
                return this.VisibleIndex == this.ExplorerBar.VisibleGroupsManager.VisibleGroups.Count - 1;
            }
        }

        /// <summary>
        /// Design mode shows every group as enabled. Otherwise a group counts as enabled only when
        /// both it and the bar are enabled. Without a bar, the group's own flag is used.
        /// </summary>
        internal bool EnabledResolved
        {
            get
            {
                // if there is no manager, return the raw setting
                //
                if (this.ExplorerBar == null)
                    return this.Enabled;

                // when in design mode all Groups are shown as enabled
                // regardless of their actual state
                //
                if (this.ExplorerBar.IsDesignMode)
                    return true;

                // return true only if the group and parent control are both enabled
                //
                if (!this.Enabled)
                    return false;
                else
                    return this.ExplorerBar.Enabled;
            }
        }

        internal bool IsDisplayingItemText
        {
            get
            {
                // Text is drawn in every style except container and the two image-only styles.
                return this.SettingsResolved.Style != GroupStyle.ControlContainer &&
                       this.SettingsResolved.Style != GroupStyle.LargeImages &&
                       this.SettingsResolved.Style != GroupStyle.SmallImages
                ;
            }
        }

        internal int ItemScrollPosition
        {
            get
            {
                // The stored position is corrected lazily on every read. It is forced to zero when
                // everything fits, and pulled back to the last visible item when items were
                // removed after scrolling.
                if (!this.IsItemScrollingRequired)
                    itemScrollPosition = 0;
                else if (this.itemScrollPosition >= this.VisibleItems.Count)
                    this.itemScrollPosition = this.VisibleItems.Count - 1;

                return this.itemScrollPosition;
            }
            set
            {
                if (itemScrollPosition != value)
                {
                    if (value < 0) itemScrollPosition = 0;
                    else
                    {
                        // Values past the last row are ignored entirely, so the position keeps its
                        // old value instead of being clamped. Negative values, by contrast, are
                        // clamped to zero just above.
                        if (value >= this.VisibleItemsManager.RowHeights.Count) return;

                        itemScrollPosition = value;
                    }

                    // When the nav pane area is collapsed in the Outlook NavigationPane style, 
                    // we need to dirty the flyout's ui element.
                    // 
                    UltraExplorerBar eb = this.ExplorerBar;
                    // While the navigation pane is collapsed, the items are drawn in the flyout,
                    // so only the flyout's element is dirtied, and the group's own element is left
                    // untouched.
                    if (eb != null && eb.IsNavigationPaneCollapsed)
                    {
                        eb.NavigationPaneExpansionManager.DirtyFlyoutUIElement();
                        return;
                    }

                    // Get the ui element for the group for specific drawing only (we want only the 
                    // specific drawing otherwise event scrolling the items will cause re-drawing of 
                    // the group header and other chrome).
                    // 
                    UIElement groupElement = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarUtility.GetGroupUIElement(this);
                    if (groupElement != null)
                        groupElement.DirtyChildElements(true);
                }
            }
        }

        internal bool UpItemScrollButtonEnabledState
        {
            get
            {
                return this.ItemScrollPosition > 0;
            }
        }

        internal bool DownItemScrollButtonEnabledState
        {
            get
            {
                // The down button turns off as soon as the last item is fully shown, even when
                // rows remain above the current position. Otherwise it stays enabled until the
                // position reaches the last row.
                if (this.IsLastItemFullyVisible)
                    return false;
                return this.ItemScrollPosition < this.VisibleItemsManager.RowHeights.Count - 1;
            }
        }

        internal bool IsLastItemFullyVisible
        {
            get
            {
                if (this.ExplorerBar == null || 
                    Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarUtility.GetGroupUIElement(this) == null)
                    return false;

                // In explorer bar and toolbox styles the items are not scrolled within the group,
                // so this always reports false there. That leaves the down button governed only by
                // the row count.
                if (this.ExplorerBar.IsExplorerBarStyle || this.ExplorerBar.IsVisualStudio2005ToolboxStyle)
                    return false;

                if (this.VisibleItemsManager.VisibleItems.Count == 0)
                    return false;

                UltraExplorerBarItem item =
                    this.VisibleItemsManager.VisibleItems[this.VisibleItemsManager.VisibleItems.Count - 1] as UltraExplorerBarItem;

                // Visibility is judged relative to the current item scroll position, so the answer
                // changes as the group is scrolled.
                return item.IsFullyVisible(this.ItemScrollPosition);
            }
        }

        internal UltraExplorerBarGroupHeaderUIElement UltraExplorerBarGroupHeaderUIElement
        {
            get
            {
                if (this.ExplorerBar == null || this.UIElement == null)
                    return null;

                UltraExplorerBarGroupHeaderUIElement groupHeader = this.UIElement.GetDescendant(typeof(UltraExplorerBarGroupHeaderUIElement)) as UltraExplorerBarGroupHeaderUIElement;

                return groupHeader;
            }
        }

        internal bool IsDropHighlightGroup
        {
            get
            {
                // Only a drag that allows dropping highlights a target group.
                if (this.ExplorerBar != null && this.ExplorerBar.isInDragOperation && this.ExplorerBar.GroupDragDropInfo.AllowDrop)
                    return this.ExplorerBar.GroupDragDropInfo.DropGroup == this;
                return false;
            }
        }

        internal string ToolTipTextResolved
        {
            get
            {
                // No tooltip is shown for disabled groups. A null or empty tooltip text falls back
                // to the group's text.
                if (!this.SettingsResolved.ShowToolTips || !this.EnabledResolved)
                    return string.Empty;

                if (this.ToolTipText != null && this.ToolTipText != string.Empty)
                    return this.ToolTipText;

                return this.Text;
            }
        }

        internal ItemStyle DefaultItemStyle
        {
            get
            {
                // The item style resolves from the group's item settings, then the bar's, then the
                // bar's default for its style. Without a bar the style is Button.
                if (this.ExplorerBar == null)
                    return ItemStyle.Button;

                if (this.ItemSettings.Style != ItemStyle.Default)
                    return this.ItemSettings.Style;

                if (this.ExplorerBar.ItemSettings.Style != ItemStyle.Default)
                    return this.ExplorerBar.ItemSettings.Style;

                return UltraExplorerBarUtility.GetDefaultItemStyle(this.ExplorerBar);
            }
        }

        internal bool VisibleResolved
        {
            get
            {
                return this.GetVisibleResolved(false);
            }
        }

        internal bool GetVisibleResolved(bool considerControlVisibility)
        {
            if (this.ExplorerBar == null)
                return false;

            // when in design mode, hidden groups should show
            //
            if (this.ExplorerBar.IsDesignMode)
                return true;

            // if we were asked to consider whether the control is visible, check that early
            // and return false if the control isn't visible
            // 
            if (considerControlVisibility && !this.ExplorerBar.Visible)
                return false;

            return this.Visible;
        }

        internal int ItemAreaWidth
        {
            get
            {
                UltraExplorerBar eb = this.ExplorerBar;
                // The flyout's size overrides the layout width, matching the height rule above.
                if (eb != null && eb.NavigationPaneExpansionManager.IsFlyoutVisible)
                {
                    Size size = eb.NavigationPaneExpansionManager.FlyoutItemAreaSize;
                    return size.Width;
                }

                Margins outerMargins = this.SettingsResolved.ItemAreaOuterMargins;

                Margins innerMargins = this.SettingsResolved.ItemAreaInnerMargins;

                // Horizontal space taken by the inner and outer margins on both sides. It is
                // removed from the group's width along with the item area border widths. For
                // example, a width of 200 with margins of 2, 3, 2 and 3 and single pixel borders
                // leaves 200 - 10 - 2 = 188.
                int width = innerMargins.Left + outerMargins.Left + innerMargins.Right + outerMargins.Right;

                // When the navigation pane is collapsed, the group's own width is the narrow
                // collapsed width. The items are laid out at the width the pane has when expanded.
                int groupWidth = null != eb && eb.IsNavigationPaneCollapsed
                    ? eb.NavigationPaneExpansionManager.ExpandedWidth : this.Width;

                int effectiveWidth = groupWidth - (width);

                UIElementBorderStyle borderStyle = this.SettingsResolved.BorderStyleItemArea;

                UIElementBorderWidths borderWidths =
                    Infragistics.Win.DrawUtility.CalculateBorderWidths(borderStyle);

                effectiveWidth -= borderWidths.Left + borderWidths.Right;

                return effectiveWidth;
            }
        }

        internal bool IsBeingRepositioned
        {
            get
            {
                return this.isBeingRepositioned;
            }
            set
            {
                this.isBeingRepositioned = value;
            }
        }

        internal GroupUIElement UIElementForEditing
        {
            get
            {
                if (this.ExplorerBar == null)
                    return null;

                if (!this.ExplorerBar.IsOutlookNavigationPaneStyle)
                    return this.UIElement;

                // In the Outlook NavigationPane style, text is edited in the current group area,
                // which shows only the selected group. Unselected groups have no element for
                // editing.
                if (!this.Selected)
                    return null;

                return this.ExplorerBar.NavigationCurrentGroupAreaUIElement;
            }
        }

        internal bool IsItemScrollingRequired
        {
            get
            {
                if (this.VisibleItems.Count == 0)
                    return false;
                Rectangle rect = this.VisibleItems[this.VisibleItems.Count - 1].VirtualRect;
                int bottom = rect.Bottom;
                // Scrolling is needed when the bottom of the last visible item, measured in
                // item-area coordinates, passes the item area's height. For example, a last item
                // ending at 180 in a 150 pixel area needs scrolling.
                return bottom > this.ItemAreaHeight;
            }
        }

        internal int ItemAreaScrollHeight
        {
            get
            {
                // With no items, the scrollable height falls back to the visible item area height,
                // so it is never reported as zero for a non-empty area.
                if (this.VisibleItems.Count == 0)
                    return this.ItemAreaHeight;
                Rectangle rect = this.VisibleItems[this.VisibleItems.Count - 1].VirtualRect;
                return rect.Bottom;
            }
        }

        internal bool ExpandedResolved
        {
            get
            {
                // in the outlook style and in toolbox style with header images, if the pane is docked, we always show only one group expanded - the selected one
                if (this.ExplorerBar != null && !this.ExplorerBar.CurrentStyleSupportsExpandableGroups)
                    return this.Selected;

                return this.expanded;
            }
        }

        /// <summary>
        /// Returns true if the height of the group's header hieght changes depending on whether the header is in the specified state.
        /// </summary>
        /// <param name="state">State of the group header.</param>
        internal bool DoesHeaderHeightChangeWithState(GroupHeaderState state)
        {
            // Only the font and image properties can change the text or image size, and so the
            // header height. Colour-like properties are not checked.
            AppearancePropFlags flags = AppearancePropFlags.FontName | AppearancePropFlags.Image |
                              AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic |
                              AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout |
                              AppearancePropFlags.FontSize;

            var groupAppearances = null as UltraExplorerBarGroupAppearances;

            var explorerBar = this.ExplorerBar;

            // Note, this method is just used to determine the affect of a property which may be set in group
            // or explorer bar settings. In many cases the group header state should be from visible group, however
            // we are treating the property as if you only reference the actual settings.
            // 
            for (int i = 1; i <= 4; i++)
            {
                if (null == explorerBar &&
                    (i == 1 || i == 2))
                    continue;

                if (i == 1)
                    groupAppearances = explorerBar.GroupSettings.AppearancesSmall;
                else if (i == 2)
                    groupAppearances = explorerBar.GroupSettings.AppearancesLarge;
                else if (i == 3)
                    groupAppearances = this.Settings.AppearancesSmall;
                else
                    groupAppearances = this.Settings.AppearancesLarge;

                // Header states other than these three never change the height.
                switch (state)
                {
                    case GroupHeaderState.HotTracking:
                        if (groupAppearances.HasHeaderHotTrackAppearance && groupAppearances.HeaderHotTrackAppearance.HavePropertiesBeenSet(flags))
                            return true;
                        break;
                    case GroupHeaderState.Active:
                        if (groupAppearances.HasActiveHeaderAppearance && groupAppearances.ActiveHeaderAppearance.HavePropertiesBeenSet(flags))
                            return true;
                        break;
                    case GroupHeaderState.Selected:
                        if (groupAppearances.HasSelectedHeaderAppearance && groupAppearances.SelectedHeaderAppearance.HavePropertiesBeenSet(flags))
                            return true;
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true if the container control should be visible. If we are in single expanded mode and a group is not the selected group, 
        /// but its child control is a designer that's showing the container control will cause the control to get displayed also in the above stated scenario
        /// </summary>
        internal bool ShouldContainerControlBeVisible
        {
            get
            {
                // if our group is not a container control group, this property has no meaning
                //
                if (!this.IsControlContainer)
                    return false;

                // if the group is not visible, the container control should not be visible either
                //
                if (!this.Visible)
                    return false;

                // if we don't have an explorerbar (this group is in the middle of being deserialized for instance),
                // then the container control should not be visible either
                //
                if (this.ExplorerBar == null)
                    return false;

                // In styles with expandable groups, the container follows the expanded state.
                // Otherwise only the selected group's container is shown, so a container in an
                // unselected group stays hidden.
                if (this.ExplorerBar.CurrentStyleSupportsExpandableGroups)
                    return this.ExpandedResolved;

                // otherwise show the container control only for the selected group
                //
                return this.Selected;
            }
        }

        private System.EventHandler ContainerControlResizedEventHandler
        {
            get
            {
                // The handler is created once and cached, so that the same delegate instance is
                // used for both += and -=. A new delegate each time would never unhook.
                if (this.containerControlResizeEventHandler == null)
                    containerControlResizeEventHandler = new System.EventHandler(this.OnContainerControlResized);

                return this.containerControlResizeEventHandler;
            }
        }

        #endregion Internal

        #endregion Properties

        #region Methods

        #region Public

        /// <summary>
        /// 	<p>Clones the <see cref="UltraExplorerBarGroup"/> object.</p>
        /// </summary>
        public UltraExplorerBarGroup Clone()
        {
            // Only the key, flags, text, tag, tooltip, items and settings objects are carried
            // over. Layout state, scroll position, versions and the container control are not
            // copied, so the clone starts unplaced and without a hosted control.
            UltraExplorerBarGroup group = new UltraExplorerBarGroup(this.Key);

            group.columnsSpanned = this.columnsSpanned;
            group.enabled = this.enabled;
            group.expanded = this.expanded;

            if (this.items != null)
            {
                foreach (UltraExplorerBarItem item in this.items)
                    group.Items.Add(item.Clone());
            }

            if (this.itemSettings != null)
                group.itemSettings = this.itemSettings.Clone();

            if (this.settings != null)
                group.settings = this.settings.Clone();

            group.tagValue = this.tagValue;
            group.text = this.text;
            group.toolTipText = this.toolTipText;
            group.visible = this.visible;

            return group;
        }

        /// <summary>
        /// 	<p>Attempts to make visible the entire <see cref="UltraExplorerBarGroup"/> in the UI.</p>
        /// </summary>
        public void EnsureGroupInView()
        {
            this.InternalEnsureGroupInView(false);
        }

        /// <summary>
        /// Attempts to make visible header of the specified group in the UI.
        /// </summary>
        /// <remarks>
        /// <p class="note"><b>Note</b> This method will have no effect if the style is <see cref="UltraExplorerBarSettings.Style"/> is set to Listbar</p>
        /// </remarks>
        public void EnsureGroupHeaderInView()
        {
            this.InternalEnsureGroupHeaderInView(false);
        }

        /// <summary>
        /// Returns the items of the group that contain the specified key
        /// </summary>
        /// <param name="key">The string to searched for in the item's <see cref="UltraExplorerBarItem.Key"/> property</param>
        public UltraExplorerBarItem[] GetItemsByKey(string key)
        {
            // Matching is by exact, case-sensitive key, and duplicates are all returned. When
            // nothing matches the result is null, not an empty array.
            System.Collections.ArrayList list = new ArrayList(this.Items.Count);

            foreach (UltraExplorerBarItem item in this.Items)
            {
                if (item.Key == key)
                    list.Add(item);
            }

            if (list.Count > 0)
            {
                list.TrimToSize();
                return list.ToArray(typeof(UltraExplorerBarItem)) as UltraExplorerBarItem[];
            }

            return null;
        }

        /// <summary>
        /// 	<p>Initiates an "Edit" operation of the <see cref="Text"/> property of the <see cref="UltraExplorerBarGroup"/> item.</p>
        /// </summary>
        public void Rename()
        {
            if (this.ExplorerBar == null)
                return;

            // We need to do this even when the group is not activateable because
            // the item or the group's text could be changed at runtime.
            // 
            this.ExplorerBar.VisibleGroupsManager.VisibleGroupsDirty = true;
            this.ExplorerBar.VisibleGroupsManager.VerifyVisibleGroups();
            this.ExplorerBar.Refresh();

            if (!this.IsActivateable)
                return;

            // if a group is currently in edit mode, end its edit operation first
            //
            if (ExplorerBar.IsInEditMode)
                ExplorerBar.ExitEditMode();

            // if we are in the Outlook NavigationPane style, we want to make this group 
            // the current group as well.
            // 
            if (this.ExplorerBar.IsOutlookNavigationPaneStyle)
                this.Selected = true;

            EmbeddableEditorBase editor = SettingsResolved.Editor;

            // make sure the item is visible
            EnsureGroupInView();

            // Scrolling or selecting above may leave the element tree stale. It is rebuilt once so
            // that the edit element can be found.
            if (UIElementForEditing == null && ExplorerBar != null && ExplorerBar.UIElement != null)
            {
                ExplorerBar.UIElement.DirtyChildElements(false);
                ExplorerBar.UIElement.VerifyChildElements();
            }

            if (UIElementForEditing == null)
                return;

            EmbeddableUIElementBase textUIElement = UIElementForEditing.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
            if (textUIElement == null)
                return;

            // save the current object in edit mode
            ExplorerBar.ActiveGroup = this;
            // hook into editor events
            ExplorerBar.HookIntoEditorEvents(editor);
            // initiate edit operation.
            editor.EnterEditMode(textUIElement);
        }

        /// <summary>
        /// Resolves the item area appearance based on the specified settings and state of the group.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to populate.</param>
        /// <param name="requestedProps">Appearance properties to resolve.</param>
        /// <param name="isHotTracking">Whether or not to retrieve resolved appearance data for this group in hot-tracking.</param>
        /// <param name="isActive">Whether or not to retrieve resolved appearance data for this group in an active state.</param>
        /// <param name="isSelected">Whether or not to retrieve resolved appearance data for this group in a selected state.</param>
        /// <param name="largeImages">Whether or not to retrieve resolved appearance data for this group header using large images.</param>
        /// <param name="innerArea">Whether or not to retrieve resolved appearance data information for the inner area of the group.</param>
        public void ResolveItemAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isHotTracking, bool isActive, bool isSelected, bool largeImages, bool innerArea)
        {
            this.ResolveItemAreaAppearanceHelper(ref appearance, ref requestedProps, isHotTracking, isActive, isSelected, largeImages, innerArea);
        }

        /// <summary>
        /// Resolves the item area appearance based on the specified settings and state of the group.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to populate.</param>
        /// <param name="requestedProps">Appearance properties to resolve.</param>
        /// <param name="isHotTracking">Whether or not to retrieve resolved appearance data for this group in hot-tracking.</param>
        /// <param name="isActive">Whether or not to retrieve resolved appearance data for this group in an active state.</param>
        /// <param name="isSelected">Whether or not to retrieve resolved appearance data for this group in a selected state.</param>
        /// <param name="largeImages">Whether or not to retrieve resolved appearance data for this group header using large images.</param>
        public void ResolveItemAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isHotTracking, bool isActive, bool isSelected, bool largeImages)
        {
            this.ResolveItemAreaAppearanceHelper(ref appearance, ref requestedProps, isHotTracking, isActive, isSelected, largeImages, true);
        }

        /// <summary>
        /// Resolves the item area appearance based on the specified settings and state of the group.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to populate.</param>
        /// <param name="requestedProps">Appearance properties to resolve.</param>
        /// <param name="isHotTracking">Whether or not to retrieve resolved appearance data for this group in hot-tracking.</param>
        /// <param name="isActive">Whether or not to retrieve resolved appearance data for this group in an active state.</param>
        /// <param name="isSelected">Whether or not to retrieve resolved appearance data for this group in a selected state.</param>
        public void ResolveItemAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isHotTracking, bool isActive, bool isSelected)
        {
            this.ResolveItemAreaAppearanceHelper(ref appearance, ref requestedProps, isHotTracking, isActive, isSelected, this.IsDisplayingLargeImages, true);
        }

        /// <summary>
        /// Resolves the item area appearance based on the specified settings and state of the group.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to populate.</param>
        /// <param name="requestedProps">Appearance properties to resolve.</param>
        /// <param name="isHotTracking">Whether or not to retrieve resolved appearance data for this group in hot-tracking.</param>
        /// <param name="isActive">Whether or not to retrieve resolved appearance data for this group in an active state.</param>
        public void ResolveItemAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isHotTracking, bool isActive)
        {
            this.ResolveItemAreaAppearanceHelper(ref appearance, ref requestedProps, isHotTracking, isActive, this.Selected, this.IsDisplayingLargeImages, true);
        }

        /// <summary>
        /// Resolves the item area appearance based on the specified settings and state of the group.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to populate.</param>
        /// <param name="requestedProps">Appearance properties to resolve.</param>
        /// <param name="isHotTracking">Whether or not to retrieve resolved appearance data for this group in hot-tracking.</param>
        public void ResolveItemAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isHotTracking)
        {
            this.ResolveItemAreaAppearanceHelper(ref appearance, ref requestedProps, isHotTracking, this.Active, this.Selected, this.IsDisplayingLargeImages, true);
        }

        /// <summary>
        /// Resolves the item area appearance based on the specified settings and state of the group.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to populate.</param>
        /// <param name="requestedProps">Appearance properties to resolve.</param>
        public void ResolveItemAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ResolveItemAreaAppearanceHelper(ref appearance, ref requestedProps, this.IsItemAreaHotTracking, this.Active, this.Selected, this.IsDisplayingLargeImages, true);
        }

        /// <summary>
        /// Resolves the group header appearance based on the specified settings and state of the group.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to populate.</param>
        /// <param name="requestedProps">Appearance properties to resolve.</param>
        /// <param name="isEditing">Whether or not to retrieve resolved appearance data for this group header being edited.</param>
        /// <param name="isHotTracking">Whether or not to retrieve resolved appearance data for this group in hot-tracking.</param>
        /// <param name="isActive">Whether or not to retrieve resolved appearance data for this group in an active state.</param>
        /// <param name="isSelected">Whether or not to retrieve resolved appearance data for this group in a selected state.</param>
        /// <param name="largeImages">Whether or not to retrieve resolved appearance data for this group header using large images.</param>
        /// <param name="isNavigationPaneHeader">Whether or not to retrieve resolved appearance data information for a navigation pane as opposed to a header.</param>
        public void ResolveHeaderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isEditing, bool isHotTracking, bool isActive, bool isSelected, bool largeImages, bool isNavigationPaneHeader)
        {
            this.ResolveHeaderAppearanceHelper(ref appearance, ref requestedProps, isEditing, isHotTracking, isActive, isSelected, largeImages, isNavigationPaneHeader);
        }

        /// <summary>
        /// Resolves the group header appearance based on the specified settings and state of the group.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to populate.</param>
        /// <param name="requestedProps">Appearance properties to resolve.</param>
        /// <param name="isEditing">Whether or not to retrieve resolved appearance data for this group header being edited.</param>
        /// <param name="isHotTracking">Whether or not to retrieve resolved appearance data for this group in hot-tracking.</param>
        /// <param name="isActive">Whether or not to retrieve resolved appearance data for this group in an active state.</param>
        /// <param name="isSelected">Whether or not to retrieve resolved appearance data for this group in a selected state.</param>
        /// <param name="largeImages">Whether or not to retrieve resolved appearance data for this group header using large images.</param>
        public void ResolveHeaderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isEditing, bool isHotTracking, bool isActive, bool isSelected, bool largeImages)
        {
            this.ResolveHeaderAppearanceHelper(ref appearance, ref requestedProps, isEditing, isHotTracking, isActive, isSelected, largeImages);
        }

        /// <summary>
        /// Resolves the group header appearance based on the specified settings and state of the group.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to populate.</param>
        /// <param name="requestedProps">Appearance properties to resolve.</param>
        /// <param name="isEditing">Whether or not to retrieve resolved appearance data for this group header being edited.</param>
        /// <param name="isHotTracking">Whether or not to retrieve resolved appearance data for this group in hot-tracking.</param>
        /// <param name="isActive">Whether or not to retrieve resolved appearance data for this group in an active state.</param>
        /// <param name="isSelected">Whether or not to retrieve resolved appearance data for this group in a selected state.</param>
        public void ResolveHeaderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isEditing, bool isHotTracking, bool isActive, bool isSelected)
        {
            this.ResolveHeaderAppearanceHelper(ref appearance, ref requestedProps, isEditing, isHotTracking, isActive, isSelected, this.IsDisplayingLargeHeaderImages);
        }

        /// <summary>
        /// Resolves the group header appearance based on the specified settings and state of the group.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to populate.</param>
        /// <param name="requestedProps">Appearance properties to resolve.</param>
        /// <param name="isEditing">Whether or not to retrieve resolved appearance data for this group header being edited.</param>
        /// <param name="isHotTracking">Whether or not to retrieve resolved appearance data for this group in hot-tracking.</param>
        /// <param name="isActive">Whether or not to retrieve resolved appearance data for this group in an active state.</param>
        public void ResolveHeaderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isEditing, bool isHotTracking, bool isActive)
        {
            this.ResolveHeaderAppearanceHelper(ref appearance, ref requestedProps, isEditing, isHotTracking, isActive, this.Selected, this.IsDisplayingLargeHeaderImages);
        }

        /// <summary>
        /// Resolves the group header appearance based on the specified settings and state of the group.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to populate.</param>
        /// <param name="requestedProps">Appearance properties to resolve.</param>
        /// <param name="isEditing">Whether or not to retrieve resolved appearance data for this group header being edited.</param>
        /// <param name="isHotTracking">Whether or not to retrieve resolved appearance data for this group in hot-tracking.</param>
        public void ResolveHeaderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isEditing, bool isHotTracking)
        {
            this.ResolveHeaderAppearanceHelper(ref appearance, ref requestedProps, isEditing, isHotTracking, this.Active, this.Selected, this.IsDisplayingLargeHeaderImages);
        }

        /// <summary>
        /// Resolves the group header appearance based on the specified settings and state of the group.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to populate.</param>
        /// <param name="requestedProps">Appearance properties to resolve.</param>
        /// <param name="isEditing">Whether or not to retrieve resolved appearance data for this group header being edited.</param>
        public void ResolveHeaderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isEditing)
        {
            this.ResolveHeaderAppearanceHelper(ref appearance, ref requestedProps, isEditing, this.IsHeaderHotTracking, this.Active, this.Selected, this.IsDisplayingLargeHeaderImages);
        }

        /// <summary>
        /// Resolves the group header appearance based on the specified settings and state of the group.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to populate.</param>
        /// <param name="requestedProps">Appearance properties to resolve.</param>
        public void ResolveHeaderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ResolveHeaderAppearanceHelper(ref appearance, ref requestedProps, this.IsInEditMode, this.IsHeaderHotTracking, this.Active, this.Selected, this.IsDisplayingLargeHeaderImages);
        }

        /// <summary>
        /// Resolves the appearances for the navigation overflow button in the Outlook NavigationPane style.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> instance to populate.</param>
        /// <param name="requestedProps">The actual requested appearance properties to resolve.</param>
        public void ResolveNavigationOverflowButtonAppearance(
                ref AppearanceData appearance,
                ref AppearancePropFlags requestedProps)
        {
            // The pressed flag is always false here, and the last argument is false as the
            // NavigationPane style does not read it.
            ResolveNavigationOverflowButtonAppearanceHelper(
                                ref appearance,
                                ref requestedProps,
                                this.Settings,
                                this.IsNavigationOverflowButtonHotTracking,
                                false,      // arrow is never pressed for outlook nav pane for now
                                this.Selected,
                                this.ExplorerBar.UseLargeNavigationOverflowButtonImages,
                                this.ExplorerBar, this,
                                false       // not used by the navpane style
                        );
        }

        /// <summary>
        /// Resolves appearance for scroll button associated with the group including pressed, hot-tracking and scroll buttons at the top and bottom of group.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to populate.</param>
        /// <param name="requestedProps">Appearance propertes to populate</param>
        /// <param name="isHotTracking">Specifies if the appearance should resolved is in hot tracking i.e., the mouse is above it.</param>
        /// <param name="largeImages">Specifies whether the appearance for items using large images should be retrieved.</param>
        public void ResolveScrollButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isHotTracking, bool largeImages)
        {
            this.ResolveScrollButtonAppearanceHelper(ref appearance, ref requestedProps, isHotTracking, largeImages);
        }

        /// <summary>
        /// Resolves appearance for scroll button associated with the group including pressed, hot-tracking and scroll buttons at the top and bottom of group.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to populate.</param>
        /// <param name="requestedProps">Appearance propertes to populate</param>
        /// <param name="isHotTracking">Specifies if the appearance should resolved is in hot tracking i.e., the mouse is above it.</param>
        public void ResolveScrollButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isHotTracking)
        {
            // Which image size sets the scroll button appearance depends on the style. Toolbox
            // uses the header image size, because large header images move the buttons next to the
            // text. Listbar uses the item image size. Every other style uses the small appearance.
            bool largeImages = false;

            // When large header images are used, the size of the header area is increased
            // and the scroll buttons are moved down next to the group's text. So use 
            // IsDisplayingLargeHeaderImages instead of IsDisplayingLargeImages for
            // toolbox style.
            // 
            if (null != this.ExplorerBar && this.ExplorerBar.IsToolboxStyle && this.IsDisplayingLargeHeaderImages)
                largeImages = true;

            if (null != this.ExplorerBar && this.ExplorerBar.IsListbarStyle && this.IsDisplayingLargeImages)
                largeImages = true;

            this.ResolveScrollButtonAppearanceHelper(ref appearance, ref requestedProps, isHotTracking, largeImages);
        }

        /// <summary>
        /// Resolves appearance for scroll button associated with the group including pressed, hot-tracking and scroll buttons at the top and bottom of group.
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> structure to populate.</param>
        /// <param name="requestedProps">Appearance propertes to populate</param>
        public void ResolveScrollButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            bool largeImages = false;

            // For toolbox style, test whether large header images are displayed as opposed
            // to calling IsDisplayingLargeImages. Read the comment in the previous overload.
            // 
            if (null != this.ExplorerBar && this.ExplorerBar.IsToolboxStyle && this.IsDisplayingLargeHeaderImages)
                largeImages = true;

            if (null != this.ExplorerBar && this.ExplorerBar.IsListbarStyle && this.IsDisplayingLargeImages)
                largeImages = true;

            this.ResolveScrollButtonAppearanceHelper(ref appearance, ref requestedProps, this.IsScrollButtonHotTracking, largeImages);
        }

        #endregion Public

        #region Internal

        /// <summary>
        /// Hooks the enter, leave and resize events before handing the bar and group to the
        /// control.
        /// </summary>
        internal void AttachContainerControl()
        {
            if (null != this.containerControl)
            {
                this.HookContainerControlEnterAndLeaveEvents();
                this.containerControl.Resize += this.ContainerControlResizedEventHandler;

                this.containerControl.Initialize(this.ExplorerBar, this);
            }
        }
        /// <summary>
        /// Unhooks, removes, destroys and disposes the hosted container control, then clears the
        /// reference. It does nothing when there is no container.
        /// </summary>
        internal void DestroyContainerControl()
        {
            if (this.containerControl != null)
            {
                try
                {
                    this.containerControl.Resize -= this.ContainerControlResizedEventHandler;

                    this.UnhookContainerControlEnterAndLeaveEvents();

                    // This flag is set so that the bar does not react to the removal below as an
                    // ordinary removal of a child control. The finally block always resets it.
                    this.ExplorerBar.IgnoreContainerControlRemoval = true;

                    IDesignerHost host = null;
                    if (this.ExplorerBar != null)
                        host = this.ExplorerBar.DesignerHost;

                    // Remove the container control from the ExplorerBar's collection
                    this.ExplorerBar.Controls.Remove(this.containerControl);

                    // destroy the container control
                    if (host != null)
                        host.DestroyComponent(this.containerControl);

                }
                catch (Exception)
                {
                    // just swallow the exception since for this case
                    // we don't want to interfere with the normal
                    // processing.
                    //
                }
                finally
                {
                    this.ExplorerBar.IgnoreContainerControlRemoval = false;
                }

                // Dispose the container control
                this.containerControl.Dispose();

                this.containerControl = null;
            }
        }

        /// <summary>
        /// Releases the container without disposing it. The control's back-references to the bar
        /// and group are cleared, and the control itself stays alive for reuse.
        /// </summary>
        internal void DetachContainerControl()
        {
            if (this.containerControl != null)
            {
                this.containerControl.Resize -= this.ContainerControlResizedEventHandler;

                this.containerControl.Initialize(null, null);

                this.containerControl = null;
            }
        }

        internal void Initialize(UltraExplorerBarGroupsCollection groups)
        {
            this.PrimaryCollection = groups;

            if (this.items != null)
            {
                this.items.Initialize(this);
                this.items.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            if (this.settings != null)
            {
                this.settings.Initialize(this);
                this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            // A stored control name means the container control was deserialized by name. It is
            // resolved here, once the bar's Controls collection exists, and then cleared so the
            // lookup runs only once.
            if (this.containerControlName.Length > 0)
            {
                // Without a host bar the name is kept, so a later Initialize call can still
                // resolve it.
                if (this.ExplorerBar == null)
                    return;

                // search for the control with the specified name on 
                // the host explorer bar's controls collection. This
                // can't be done inside the deserialization constructor
                // since the host explorer bar and the controls
                // collection are not deserialized until after the 
                // groups constructor assigns the values contained in
                // the passed in serialization data. If the control
                // is found then set the containerControl member and
                // initialize it.
                //
                foreach (System.Windows.Forms.Control control in this.ExplorerBar.Controls)
                {
                    // Both the name and the type must match. A control with the same name but
                    // another type is passed over.
                    if (control.Name == this.containerControlName &&
                        control is UltraExplorerBarContainerControl)
                    {
                        if (this.containerControl != null)
                            this.containerControl.Resize -= this.ContainerControlResizedEventHandler;

                        this.containerControl = control as UltraExplorerBarContainerControl;
                        this.containerControl.Initialize(this.ExplorerBar, this);
                        this.containerControl.Resize += this.ContainerControlResizedEventHandler;
                        break;
                    }
                }

                // clear the member variable for reuse
                //
                this.containerControlName = string.Empty;
            }

        }

        /// <summary>
        /// Initializes the container control with the explorer bar and this group.
        /// </summary>
        internal void InitializeContainerControl()
        {
            if (this.containerControl != null)
                this.containerControl.Initialize(this.ExplorerBar, this);
        }

        #endregion Internal

        #endregion Methods

        /// <summary>
        /// Brings the group's header into view by changing the bar's scroll position. It returns
        /// after the first adjustment, and it does nothing when the layout or the group area
        /// element is not available.
        /// </summary>
        internal void InternalEnsureGroupHeaderInView(bool explorerBarStyleOnly)
        {
            if (this.ExplorerBar == null)
                return;

            // if we're not in explorerbar mode, exit early
            //
            if (!this.ExplorerBar.CurrentStyleSupportsScrollableGroups)
            {
                if (explorerBarStyleOnly == true)
                    return;

                this.ExplorerBar.SelectedGroup = this;
                return;
            }

            if (this.ExplorerBar.UIElement == null)
                return;

            // Use virtual rect instead of UIElement.BeingDisplayed since UIElement is updated
            // asynconously and so it might be dirty not reflect whether the group is visible.
            // Use the metrics system instead.
            // 
            if (this.virtualRect == Rectangle.Empty)
                return;

            Rectangle barRect = this.ExplorerBar.UIElement.RectInsideBorders;
            GroupAreaUIElement groupAreaRect = this.ExplorerBar.UIElement.GetDescendant(typeof(GroupAreaUIElement)) as GroupAreaUIElement;
            if (groupAreaRect == null)
                return;

            Rectangle currentRect = groupAreaRect.RectInsideBorders;
            // Shifts the visible group area down by the bar's top margin so that it is compared in
            // the same frame as newRect below.
            currentRect.Offset(0, this.ExplorerBar.MarginsResolved.Top);

            Rectangle newRect = this.virtualRect;
            // Turns the group's virtual rectangle, which is relative to the scrollable content,
            // into control coordinates. It adds the visible area's top, which already includes one
            // margin, plus the margin again.
            newRect.Offset(0, currentRect.Top + this.ExplorerBar.MarginsResolved.Top);

            // if the top of the group is not visible,
            // scroll the entire object into view
            //
            if ((newRect.Top - this.ExplorerBar.ScrollPosition - this.ExplorerBar.MarginsResolved.Top) < currentRect.Top)
            {
                // force a reset of the scrollbar metrics
                // because we've bypassed it setting the ScrollPosition property
                // explicitly.
                this.ExplorerBar.ResetScrollbarMetrics();

                // Scrolls so the group's top edge lines up with the top of the group area. The bar
                // margin is taken off once here because it was added to both rectangles above. For
                // example, with newRect.Top at 412, currentRect.Top at 30 and a top margin of 6,
                // the scroll position becomes 412 - 30 - 6 = 376.
                this.ExplorerBar.ScrollPosition = newRect.Top - currentRect.Top - this.ExplorerBar.MarginsResolved.Top;

                return;
            }
            else if (newRect.Top + this.HeaderHeight - this.ExplorerBar.ScrollPosition > barRect.Bottom)
            {
                // force a reset of the scrollbar metrics
                // because we've bypassed it setting the ScrollPosition property
                // explicitly.
                this.ExplorerBar.ResetScrollbarMetrics();

                // Scrolls just far enough that the bottom of the header meets the bottom of the
                // group area. The rest of the group's items may stay below the visible area. For
                // example, with newRect.Top at 500, HeaderHeight at 24 and currentRect.Bottom at
                // 400, the scroll position becomes 124.
                this.ExplorerBar.ScrollPosition = newRect.Top + this.HeaderHeight - currentRect.Bottom;

                return;
            }
        }
    }
}
