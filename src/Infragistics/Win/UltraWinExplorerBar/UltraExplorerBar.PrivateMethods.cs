namespace Infragistics.Win.UltraWinExplorerBar
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.ComponentModel.Design.Serialization;
    using System.Configuration;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.AppStyling.Runtime;
    using Infragistics.Win.Touch;
    using Infragistics.Win.UltraWinExplorerBar.Serialization;
    using Infragistics.Win.UltraWinScrollBar;

    /// <summary>
	/// UltraWinExplorerBar replicates the Outlook® 98 and Outlook® 2000 UI metaphors.
	/// </summary>
    public partial class UltraExplorerBar : UltraControlBase, IUltraLicensedComponent, 
        IImageListProvider, 
        ISupportInitialize, 
        ICodeDomSerializableEX,
        ICodeDomSerializable,
        ISelectionManager,
        IItemContainer,
        IPersistComponentSettings,
        IValidatorClient,
        IGestureConsumer
        , Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
        /// <summary>
        /// returns the timer interval for the timer used to perform scrolling while the user 
        /// is dragging a CLR2 item within the current group's scrollable item area.
        /// </summary>
        /// <param name="distanceFromEdge">Distance of mouse cursor from edge of item area, in pixels.</param>
        /// <returns>Number of milliseconds between each tick of the timer. Zero indicates that scrolling is not necessary and the timer can be stopped.</returns>
        private int GetVerticalDragScrollTimerInterval(int distanceFromEdge)
        {
            if (this.UIElement == null)
                return 0;

            int tickStart = 500;
            int tickMin = 5;

            Rectangle bounds = Infragistics.Win.Utilities.GetPrimaryScreen().Bounds;
            int scrollThreshold = bounds.Height;
            scrollThreshold = (int)(scrollThreshold * 0.4f);

            double divisor = Math.Log(tickStart / tickMin);

            double proportion = distanceFromEdge / (double)scrollThreshold;
            proportion = Math.Abs(proportion * divisor);            
            int tickInterval = (int)(tickStart / Math.Pow(Math.E, proportion));

            if (tickInterval < 1)
                tickInterval = 1;

            return tickInterval;
        }

        internal void VerifyDefaultContextMenusStyle()
        {
            ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this);
            Infragistics.Win.AppStyling.ViewStyle globalViewStyle = this.ComponentRole.ViewStyle;
            UltraExplorerBarViewStyle controlViewStyle = this.ViewStyleResolved;

            Infragistics.Win.IGControls.MenuStyle menuStyle;
            if (order.UseStyleBefore && globalViewStyle == Infragistics.Win.AppStyling.ViewStyle.Office2013 ||
                order.UseStyleAfter && globalViewStyle == Infragistics.Win.AppStyling.ViewStyle.Office2013 && controlViewStyle == UltraExplorerBarViewStyle.Standard)
            {
                menuStyle = Infragistics.Win.IGControls.MenuStyle.Office2013;
            }
            else
            {
                UltraExplorerBarViewStyle controlViewStyleFinal = this.ViewStyleResolved;
                switch (controlViewStyleFinal)
                {
                    case UltraExplorerBarViewStyle.Office2000:
                        menuStyle = Infragistics.Win.IGControls.MenuStyle.Office2000;
                        break;
                        
                    case UltraExplorerBarViewStyle.Office2003:
                        menuStyle = Infragistics.Win.IGControls.MenuStyle.Office2003;
                        break;

                    case UltraExplorerBarViewStyle.VisualStudio2005:
                        menuStyle = Infragistics.Win.IGControls.MenuStyle.VisualStudio2005;
                        break;
                    
                    case UltraExplorerBarViewStyle.Office2007:
                        menuStyle = Infragistics.Win.IGControls.MenuStyle.Office2007;
                        break;
                    
                    default:
                    case UltraExplorerBarViewStyle.Standard:
                    case UltraExplorerBarViewStyle.XP:
                        menuStyle = Infragistics.Win.IGControls.MenuStyle.OfficeXP;
                        break;
                }
            }

            this.OtherContextMenu.Style = menuStyle;
            this.GroupHeaderContextMenu.Style = menuStyle;
            this.GroupItemAreaContextMenu.Style = menuStyle;
            this.ItemContextMenu.Style = menuStyle;
            this.NavigationContextMenu.Style = menuStyle;
            this.NavigationOverflowAreaQuickCustomizeMenu.Style = menuStyle;
        }

        private bool RefreshDragDropInfo(Point curPos, ref Cursor displayCursor)
        {
            if (!this.isInDragOperation)
                return false;

            // Set DragAction first, because it influences everything else
            this.ItemDragDropInfo.DragAction = (Control.ModifierKeys & Keys.Control) == Keys.Control ? ItemDragAction.Copy : ItemDragAction.Move;

            UltraExplorerBarItem dragItem = this.objectBeingDragged as UltraExplorerBarItem;
            UltraExplorerBarGroup dragGroup = this.objectBeingDragged as UltraExplorerBarGroup;
            UltraExplorerBarGroup curPosGroup = this.GroupFromPoint(curPos);
            UltraExplorerBarItem curPosItem = this.ItemFromPoint(curPos);

            if (dragItem != null)
            {
                // Handle item cases first:

                bool dropPositionValid = true;

                if ((this.ItemDragDropInfo.DragAction == ItemDragAction.Move) &&
                    ( this.ItemDragDropInfo.DragItem.SettingsResolved.AllowDragMove != ItemDragStyle.WithinAndAcrossGroups ) )
                {
                    if ( curPosGroup != this.ItemDragDropInfo.DragItem.Group )
                        dropPositionValid = false;
                }

                if ((this.ItemDragDropInfo.DragAction == ItemDragAction.Copy) &&
                    ( this.ItemDragDropInfo.DragItem.SettingsResolved.AllowDragCopy != ItemDragStyle.WithinAndAcrossGroups ) )
                {
                    if ( curPosGroup != this.ItemDragDropInfo.DragItem.Group )
                        dropPositionValid = false;
                }

                if (curPosGroup == null || !curPosGroup.SettingsResolved.AllowItemDrop)
                {
                    dropPositionValid = false;
                }

                if (!dropPositionValid)
                {
                    displayCursor = Cursors.No;
                    this.ItemDragDropInfo.DropItem = null;
                    this.ItemDragDropInfo.DropGroup = null;
                    this.UIElement.DirtyChildElements(true);
                    return false;
                }

                // make sure we find a group element, because we don't want to drop in a collapsed state.
                GroupUIElement groupElement = UltraExplorerBarUtility.GetGroupUIElement(curPosGroup);
                if (groupElement == null)
                {
                    if (curPosGroup == null || curPosGroup.NavigationOverflowButtonUIElement == null)
                    {
                        Cursor.Current = Cursors.No;
                        this.ItemDragDropInfo.DropItem = null;
                        this.ItemDragDropInfo.DropGroup = null;
                        this.UIElement.DirtyChildElements(true);
                        return false;
                    }
                }

                // make sure point is within ItemAreaInnerUIElement area
                ItemAreaInnerUIElement itemAreaElement = this.GetInnerItemAreaElement(groupElement);

                this.ItemDragDropInfo.DropGroup = curPosGroup;
                this.ItemDragDropInfo.DropPosition = ItemPosition.Last;

                if (this.ItemDragDropInfo.DragItem.DragOperationType == ItemDragOperation.Move)
                    displayCursor = this.DragCursor;
                else
                    displayCursor = this.DragPlusCursor;
                    
                ItemUIElementBase curPosItemElem = null;
                if (itemAreaElement != null)
                {
                    curPosItemElem = itemAreaElement.GetItemUIElementAtPoint(curPos);

                    // perform some processing to figure out the item and item drop position
                    if (curPosItemElem != null)
                    {
                        if (curPosItemElem.IsPointInDropArea(true, curPos))
                        {
                            if (curPosItemElem.Item.VisibleIndex == 0)
                                this.ItemDragDropInfo.DropPosition = ItemPosition.First;
                            else
                                this.ItemDragDropInfo.DropPosition = ItemPosition.Previous;
                        }
                        else if (curPosItemElem.IsPointInDropArea(false, curPos))
                        {
                            // more processing - if dragging down we want it to go after
                            // the item rather than before, because it will take visibleIndex
                            // position, and so the item only needs to be moved down one for a
                            // drop
                            if (curPosItemElem.Item.VisibleIndex == curPosGroup.VisibleItems.Count - 1)
                                this.ItemDragDropInfo.DropPosition = ItemPosition.Last;
                            else
                                this.ItemDragDropInfo.DropPosition = ItemPosition.Next;
                        }
                    }
                }

                if (curPosItemElem != null)
                {
                    this.ItemDragDropInfo.DropItem = curPosItemElem.Item;

                    // Check if position will be valid before displaying cursor - if it's not
                    // valid, change the cursor to No
                    if (!this.ItemDragDropInfo.IsCurrentDropPositionValid)
                    {
                        this.ItemDragDropInfo.DropItem = null;
                        this.ItemDragDropInfo.DropGroup = null;
                        displayCursor = Cursors.No;
                        this.UIElement.DirtyChildElements(true);
                        return false;
                    }

                    ItemDragOperation dragType = this.ItemDragDropInfo.DragItem.DragOperationType;

                    // dropping an item over itself - do not allow
                    if (this.ItemDragDropInfo.DropItem == this.ItemDragDropInfo.DragItem &&
                        dragType == ItemDragOperation.Move)
                    {
                        this.ItemDragDropInfo.DropItem = null;
                        this.ItemDragDropInfo.DropGroup = null;
                        displayCursor = Cursors.No;
                        this.UIElement.DirtyChildElements(true);
                        return false;
                    }

                    // set the cursor to default drag cursor and plus cursor for copy
                    if (dragType == ItemDragOperation.Copy)
                        displayCursor = this.DragPlusCursor;
                    else if (dragType == ItemDragOperation.Move)
                        displayCursor = this.DragCursor;


                }
                else
                {
                    // prevent yourself from being dropped. This handles cases where dropped
                    // over last item in a group - it will return null since it returns the
                    // item at the drop position rather than the item below where we're going
                    // to drop it.
                    if (ItemDragDropInfo.DragItem.Group == curPosGroup)
                    {
                        this.ItemDragDropInfo.DropItem = null;
                        this.ItemDragDropInfo.DropGroup = null;
                        displayCursor = Cursors.No;
                        this.UIElement.DirtyChildElements(true);
                        return false;
                    }

                    this.ItemDragDropInfo.DropItem = null;
                }

                // Because we did't hit a drop case return true
                return true;
            }
            else if (dragGroup != null)
            {
                GroupUIElement groupElement = UltraExplorerBarUtility.GetGroupUIElement(curPosGroup);
                // Cancel dropping in a non group element (which is a collapsed group)
                if (curPosGroup == null || groupElement == null)
                {
                    this.GroupDragDropInfo.DropGroup = null;
                    displayCursor = Cursors.No;
                    this.UIElement.DirtyChildElements(true);
                    return false;
                }

                this.GroupDragDropInfo.DropGroup = curPosGroup;

                // Do not allow yourself to be dropped here
                if (this.GroupDragDropInfo.DropGroup == this.GroupDragDropInfo.DragGroup)
                {
                    this.GroupDragDropInfo.DropGroup = null;
                    displayCursor = Cursors.No;
                    this.UIElement.DirtyChildElements(true);
                    return false;
                }

                // group drop locator processing:
                if (this.GroupDragDropInfo.DropGroup.VisibleIndex == 0)
                {
                    if ( groupElement.IsPointInDropArea(true, curPos) == true )
                        this.GroupDragDropInfo.DropPosition = ItemPosition.First;
                    else
                        this.GroupDragDropInfo.DropPosition = ItemPosition.Next;
                }
                else if (this.GroupDragDropInfo.DropGroup.VisibleIndex == this.VisibleGroups.Count - 1)
                {
                    this.GroupDragDropInfo.DropPosition = ItemPosition.Last;
                }
                // the last two are in their else cases because there are situations where
                // we could be both at the End and at the Beginning of the list.
                else if ( groupElement.IsPointInDropArea(true, curPos) == true )
                    this.GroupDragDropInfo.DropPosition = ItemPosition.Previous;
                else
                    this.GroupDragDropInfo.DropPosition = ItemPosition.Next;

                // Check if position will be valid before displaying cursor - if it's not
                // valid, change the cursor to No
                if (!this.GroupDragDropInfo.IsCurrentDropPositionValid)
                {
                    this.GroupDragDropInfo.DropGroup = null;
                    displayCursor = Cursors.No;
                    this.UIElement.DirtyChildElements(true);
                    return false;
                }
                return true;
            }
            return false;
        }
        
        internal Image GetDefaultItemImage(UltraExplorerBarItem item)
        {
            bool large = item.IsDisplayingLargeImages;

            if (large)
            {
                if (this.defaultItemImageLarge == null)
                {
                    Type t = typeof(UltraExplorerBar);

                    this.defaultItemImageStreamLarge = t.Module.Assembly.GetManifestResourceStream(t, "DefaultLarge.ico");
                    this.defaultItemImageLarge = Image.FromStream(this.defaultItemImageStreamLarge);
                }
                return this.defaultItemImageLarge;
            }
            else
            {
                if (this.defaultItemImageSmall == null)
                {
                    Type t = typeof(UltraExplorerBar);

                    this.defaultItemImageStreamSmall = t.Module.Assembly.GetManifestResourceStream(t, "DefaultSmall.ico");
                    this.defaultItemImageSmall = Image.FromStream(this.defaultItemImageStreamSmall);
                }
                return this.defaultItemImageSmall;
            }
        }
        internal void SetContainerVisibility(UltraExplorerBarContainerControl control, bool visible)
        {
            if (this.IsNavigationPaneFlyoutVisible &&
                visible == false)
            {
                return;
            }


            if (IsClr1)
            {
                control.Visible = visible;
                return;
            }

            if (visible)
            {
                if (this.AnimationEnabled == false &&
                    this.isPainting == true)
                {
                    if (this.pendingVisibleControls == null)
                        this.pendingVisibleControls = new ArrayList(2);

                    if (!pendingVisibleControls.Contains(control))
                        pendingVisibleControls.Add(control);

                    return;
                }

                control.Visible = visible;
            }
            else
            {
                if (pendingVisibleControls != null && pendingVisibleControls.Contains(control))
                    pendingVisibleControls.Remove(control);

                control.Visible = visible;
            }
        }

        private void VerifyConditionsForNavigationPaneFlyoutMethods()
        {
            if (!this.Created || !this.Visible)
            {
                throw new Exception(SR.GetString("UltraExplorerBar_Exception_ShowNavigationPaneFlyout_1"));
            }

            if (!this.IsOutlookNavigationPaneStyle)
            {
                throw new Exception(SR.GetString("UltraExplorerBar_Exception_ShowNavigationPaneFlyout_2"));
            }
            
            if (!this.IsNavigationPaneCollapsed)
            {
                throw new Exception(SR.GetString("UltraExplorerBar_Exception_ShowNavigationPaneFlyout_3"));
            }
        }

        internal ScrollBarLook GetScrollBarLookIfAllocated()
        {
            return this.scrollBarLook;
        }
        /// <summary>
		/// Called before component is initialized.
		/// </summary>
		protected virtual void OnBeginInit()
		{
		}

		/// <summary>
		/// Called after component is initialized.
		/// </summary>
		protected virtual void OnEndInit()
		{
		}

        /// <summary>
        /// Raises the <see cref="Control.DragEnter"/> event.
        /// </summary>
        /// <param name="e">A <see cref="DragEventArgs"/> that contains the event data.</param>
        protected override void OnDragEnter(System.Windows.Forms.DragEventArgs e)
        {
            if (this.IsDragging)
                this.TerminateDragDropOperation();

            base.OnDragEnter(e);
        }
        /// <summary>
        /// Performs the work of setting the specified bounds of this control.
        /// </summary>
        /// <param name="x">The new <see cref="Control.Left"/> property value of the control.</param>
        /// <param name="y">The new <see cref="Control.Top"/> property of the control.</param>
        /// <param name="width">The new <see cref="Control.Width"/> property of the control.</param>
        /// <param name="height">The new <see cref="Control.Height"/> property of the control.</param>
        /// <param name="specifiedBounds">A bitwise combination of the <see cref="T:System.Windows.Forms.BoundsSpecified"></see> values.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specifiedBounds)
        {
            bool usesFlyout = this.NavigationPaneExpansionMode != NavigationPaneExpansionMode.DisplayOnCollapse;

            // Only need to adjust for overflow size change when control has been created and
            // flyout capabilities are in use.
            bool widthChanged = width != this.Width;

            if (this.Created && usesFlyout && widthChanged)
            {
                Size size = new Size(width, height);
                bool shouldModifySize = this.NavigationPaneExpansionManager.OnExplorerBarSizeChanged(ref size);
               
                if (shouldModifySize)
                {
                    width = size.Width;
                    height = size.Height;
                }
            }

            base.SetBoundsCore(x, y, width, height, specifiedBounds);
        }

        private UltraExplorerBarViewStyle ControlViewStyleFromAppViewStyle(Infragistics.Win.AppStyling.ViewStyle appViewStyle)
        {
            switch (appViewStyle)
            {
                case Infragistics.Win.AppStyling.ViewStyle.Office2000:
                    return UltraExplorerBarViewStyle.Office2000;
                case Infragistics.Win.AppStyling.ViewStyle.OfficeXp:
                    return UltraExplorerBarViewStyle.XP;
                case Infragistics.Win.AppStyling.ViewStyle.Office2003:
                    return UltraExplorerBarViewStyle.Office2003;
                case Infragistics.Win.AppStyling.ViewStyle.VisualStudio2005:
                    return UltraExplorerBarViewStyle.VisualStudio2005;
                case Infragistics.Win.AppStyling.ViewStyle.Office2007:
                    return UltraExplorerBarViewStyle.Office2007;
                default:
                    return ViewStyle;   // default to control's view style as control (setting)
            }
        }

        /// <summary>
        /// Gets the item or group that occurs in the previous ActiveGroup as we move forward in the list of all focusable items/groups.
        /// </summary>
        /// <returns>Group or item to be made active/focused. May be null (AccessibilityDemo specifically), in which case the original target item remains as the target item.</returns>
        private object GetTargetForTabNextFromActiveGroupOrItem()
        {
            if (this.ActiveItem == null && this.ActiveGroup == null)
                return null;

            UltraExplorerBarGroup currentTargetGroup = null;
            if (this.ActiveItem != null)
                currentTargetGroup = this.ActiveItem.Group;
            else
                currentTargetGroup = this.ActiveGroup;

            UltraExplorerBarGroup beginTargetGroup = null;

            if (ActiveGroup != null)
                beginTargetGroup = this.ActiveGroup;
            else
                beginTargetGroup = this.ActiveItem.Group;
            
            while (currentTargetGroup != null)
            {
                if (currentTargetGroup != beginTargetGroup && currentTargetGroup.IsActivateable)                        
                {
                    return currentTargetGroup;
                }

                // if ActiveGroup is not null or ActiveItem is not null and ActiveItem.Group != currentTargetGroup
                if (this.ActiveGroup != null || (this.ActiveItem != null && this.ActiveItem.Group != currentTargetGroup))
                {
                    if (currentTargetGroup.ActivateableItems.Count > 0)
                    {
                        return currentTargetGroup.ActivateableItems[0];
                    }
                }

                if (currentTargetGroup.VisibleIndex < this.VisibleGroups.Count - 1)
                {
                    currentTargetGroup = this.VisibleGroups[currentTargetGroup.VisibleIndex + 1];
                }

                else
                    currentTargetGroup = null;
            }

            return null;
        }

        /// <summary>
        /// Gets the item or group that occurs in the previous ActiveGroup as we move backward in the list of all focusable items/groups.
        /// </summary>
        /// <returns>Group or item to be made active/focused. May be null (AccessibilityDemo specifically), in which case the original target item remains as the target item.</returns>
        private object GetTargetForTabPreviousFromActiveGroupOrItem()
        {
            if (this.ActiveItem == null && this.ActiveGroup == null)
                return null;

            UltraExplorerBarGroup currentTargetGroup = null;
            if (this.ActiveItem != null)
                currentTargetGroup = this.ActiveItem.Group;
            else
                currentTargetGroup = this.ActiveGroup;

            UltraExplorerBarGroup beginTargetGroup = null;

            if (ActiveGroup != null)
                beginTargetGroup = this.ActiveGroup;
            else
                beginTargetGroup = this.ActiveItem.Group;
            
            while (currentTargetGroup != null)
            {
                if ((this.ActiveGroup != null && this.ActiveGroup != currentTargetGroup) || 
                    (this.ActiveItem != null && this.ActiveItem.Group != currentTargetGroup))
                {
                    if (currentTargetGroup.ActivateableItems.Count > 0)
                    {
                        return currentTargetGroup.ActivateableItems[currentTargetGroup.ActivateableItems.Count - 1];
                    }
                }

                if ((currentTargetGroup == beginTargetGroup && this.ActiveGroup == null)
                    || currentTargetGroup != beginTargetGroup)
                {
                    if (currentTargetGroup.IsActivateable)
                    {
                        return currentTargetGroup;
                    }
                }


                if (currentTargetGroup.VisibleIndex > 0)
                {
                    currentTargetGroup = this.VisibleGroups[currentTargetGroup.VisibleIndex - 1];
                }

                else
                    currentTargetGroup = null;
            }

            return null;
        }

		/// <summary>
		/// Connects the deserialized sub-objects to this control.
		/// </summary>
		private void HookupDeserializedObjects( )
		{
            if (this.appearanceHolder != null)
                this.appearanceHolder.Collection = this.Appearances;

            if (this.groups != null)
                this.groups.Initialize(this); 
            
            if (this.groupSettings != null)
                this.groupSettings.Initialize(this);
            
            if (this.itemSettings != null)
                this.itemSettings.Initialize(this);
            
            ProcessOrphanedContainerControls();
		}
        
        /// <summary>
		/// Initializes Explorer Bar from the streamer object.
		/// </summary>
		/// <param name="streamer">Streamer object containing Explorer Bar's state info.</param>
		private void InitializeFrom( UltraExplorerBarStreamer streamer )
		{
            this.acceptsFocus = streamer.acceptsFocus;
            this.animationEnabled = streamer.animationEnabled;
            this.animationSpeed = streamer.animationSpeed;

			// Appearances
            if (this.appearances != null)
				this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
            this.appearances = streamer.appearances;
            if (streamer.appearances != null)
            {
                this.appearances.Initialize(this);

                // hook up events to subobject for propchange notification.
                this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            if (this.appearanceHolder != null)
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
            this.appearanceHolder = streamer.appearanceHolder;
            if (streamer.appearanceHolder != null)
                this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            this.autoScrollStyle = streamer.autoScrollStyle;

            this.borderStyle = streamer.borderStyle;
            this.columnCount = streamer.columnCount;
            this.columnSpacing = streamer.columnSpacing;

            if (this.groups != null)
				this.groups.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
            this.groups = streamer.groups;
            if (streamer.groups != null)
                this.groups.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            if (this.groupSettings != null)
				this.groupSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
            this.groupSettings = streamer.groupSettings;
            if (streamer.groupSettings != null)
                this.groupSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            this.groupSpacing = streamer.groupSpacing;
            this.imageSizeLarge = streamer.imageSizeLarge;
            this.imageSizeSmall = streamer.imageSizeSmall;
            this.imageTransparentColor = streamer.imageTransparentColor;

            // ItemSettings
            if (this.itemSettings != null)
				this.itemSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
            this.itemSettings = streamer.itemSettings;
            if (streamer.itemSettings != null)
                this.itemSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            // Margins
            if (this.margins != null)
				this.margins.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.margins = streamer.margins;
            if (streamer.margins != null)
                this.margins.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            // Navigation Splitter AppearanceHolder
            if (this.navigationSplitterAppearanceHolder != null)
				this.navigationSplitterAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.navigationSplitterAppearanceHolder = streamer.navigationSplitterAppearanceHolder;
            if (streamer.navigationSplitterAppearanceHolder != null)
                this.navigationSplitterAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            // Navigation Overflow Button AppearanceHolder
            if (this.navigationOverflowButtonAreaAppearanceHolder != null)
				this.navigationOverflowButtonAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.navigationOverflowButtonAreaAppearanceHolder = streamer.navigationOverflowButtonAreaAppearanceHolder;
            if (streamer.navigationOverflowButtonAreaAppearanceHolder != null)
                this.navigationOverflowButtonAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.navigationMaxGroupHeaders = streamer.maxNavigationGroupHeaders;

			this.navigationAllowGroupReorder = streamer.navigationAllowGroupReorder;
			this.navigationCurrentGroupAreaHeaderVisible = streamer.navigationCurrentGroupAreaHeaderVisible;
			this.navigationCurrentGroupAreaMinHeight = streamer.navigationCurrentGroupAreaMinHeight;
			this.NotificationBadgeSettings = streamer.notificationBadgeSettings;

			this.scrollbars = streamer.scrollbars;
			this.ScrollBarLook = streamer.scrollBarLook;
            this.showDefaultContextMenu = streamer.showDefaultContextMenu;
            this.stateButtonCheckStyle = streamer.stateButtonCheckStyle;
            this.style = streamer.style;
            this.useLargeGroupHeaderImages = streamer.useLargeGroupHeaderImages;
            this.UseLargeNavigationOverflowButtonImages = streamer.useLargeNavigationOverflowButtonImages;
            this.viewStyle = streamer.viewStyle;

            VerifySelectableControlStyleSetting();
			InitializeNavigationPaneSettings(streamer);

            if (null != streamer.selectedGroup && null != this.groups)
            {
                this.selectedGroup = 
					!string.IsNullOrEmpty(streamer.selectedGroup.key) && this.groups.Exists(streamer.selectedGroup.key)
					? this.groups[streamer.selectedGroup.key] 
					: (0 < streamer.selectedGroup.index && streamer.selectedGroup.index < this.groups.Count 
						? this.groups[streamer.selectedGroup.index] 
						: null);
            }
		}

		/// <summary>
		/// Initializes Navigation Pane Settings from the streamer object.
		/// </summary>
		/// <param name="streamer">Streamer object containing Explorer Bar's state info.</param>
		private void InitializeNavigationPaneSettings( UltraExplorerBarStreamer streamer )
		{
			this.navigationPaneExpansionMode = streamer.navigationPaneExpansionMode;
			this.navigationPaneExpansionThreshold = streamer.navigationPaneExpansionThreshold;
			this.navigationPaneFlyoutMaximumSize = streamer.navigationPaneFlyoutMaximumSize;
			this.navigationPaneFlyoutMinimumSize = streamer.navigationPaneFlyoutMinimumSize;

			bool pendingStateChange = (this.navigationPaneExpandedState != streamer.navigationPaneExpandedState);

			if (pendingStateChange == true )
			{
				this.NavigationPaneExpansionManager.ExpandedStateChangePending = true;
			}

			this.navigationPaneExpandedState = streamer.navigationPaneExpandedState;
			this.navigationOverflowButtonAreaVisible = streamer.navigationOverflowButtonAreaVisible;
			this.navigationPaneFlyoutSize = streamer.navigationPaneFlyoutSize;
		}

		/// <summary>
		/// Inits the explorer bar from a low level stream.
		/// </summary>
		/// <param name="stream">The stream used to initialize</param>
		private void LoadFromBinaryHelper(Stream stream)
		{
			IFormatter formatter = null;

            BinaryFormatter formatterLocal = new BinaryFormatter();
            formatterLocal.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            formatter = formatterLocal;

			this.LoadHelper( stream, formatter );
		}

		/// <summary>
		/// Initializes the explorer bar from a low level stream.
		/// </summary>
		/// <param name="stream">The stream used to initialize the explorer bar.</param>
		/// <param name="formatter">The formatter to use when initializing from the stream.</param>
		private void LoadHelper( Stream stream, IFormatter formatter )
		{
			try
			{
				this.isDeserializing = true;

                formatter.Binder = new Infragistics.Win.UltraWinExplorerBar.Serialization.Binder();

				UltraExplorerBarStreamer explorerbar;
				try
				{
					explorerbar = formatter.Deserialize(stream) as UltraExplorerBarStreamer;
				}
				catch(Exception ex)
				{
					throw new ApplicationException( SR.GetString("LE_V2_Exception_42"), ex );
				}

				if ( null != explorerbar )
				{
					// Must do a reset before we do a initialize.
					this.Reset( false );
					this.InitializeFrom( explorerbar );
				}

				this.HookupDeserializedObjects();
				this.marginsResolvedDirty = true;

                // Need to dirty things every time we load, since the constructor
                // can dirty Groups.VisibleItems.
                this.VisibleGroupsManager.VisibleGroupsDirty = true;
                this.marginsResolvedDirty = true;
                this.AllContainerControlsNeedRefresh = true;

				// Invalidate everything since container controls may be set.
				if (this.NavigationPaneExpansionManager.ExpandedStateChangePending)
				{
					this.NavigationPaneExpansionManager.VerifyPendingExpandedStateChange();
				}

                this.DirtyChildElements(true);
			}
			finally
			{
				this.isDeserializing = false;
			}
		}

        /// <summary>
        /// If any control containers are selected, removes them from the selected components.
        /// </summary>
        private void RemoveContainerControlsFromSelection()
        {
            if (!this.DesignMode)
                return;

            ISelectionService selectionService = this.GetService(typeof(ISelectionService)) as ISelectionService;
            if (null == selectionService)
                return;

            ICollection commponents = selectionService.GetSelectedComponents();
            if (null == commponents)
                return;

            bool hasControlContainer = false;
            foreach (object obj in commponents)
            {
                UltraExplorerBarContainerControl container = obj as UltraExplorerBarContainerControl;
                if (null != container)
                {
                    hasControlContainer = true;
                    break;
                }
            }

            if (!hasControlContainer)
                return;

            ArrayList list = new ArrayList(commponents);
            for (int i = list.Count - 1; 0 <= i; --i)
            {
                UltraExplorerBarContainerControl container = list[i] as UltraExplorerBarContainerControl;
                if (null != container)
                    list.RemoveAt(i);
            }

            if (list.Count == 0)
            {
                list.Add(this);
            }

            selectionService.SetSelectedComponents(list, SelectionTypes.Replace);
        }

		// Saves the control into the binary format.
		// The saving logic can throw an exception which will be cached by the 
		// calling method.
		private void SaveAsBinaryHelper(Stream stream)
		{
			if (this.IsNavigationPaneFlyoutVisible)
			{
				this.CloseNavigationPaneFlyout(true);
			}
			
			// Ensure our child containers are under the Explorerbar because the serializer will only serialize direct children.
            this.ParentAllContainerControls();

			UltraExplorerBarStreamer explorerbarStreamer = new UltraExplorerBarStreamer( this );

            BinaryFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Persistence));
            formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

            try
            {
                formatter.Serialize(stream, explorerbarStreamer);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(SR.GetString("LE_V2_Exception_43"), ex);
            }
		}
        
        /// <summary>
        /// Verify if AllowAcceptsFocus is true then set the style
        /// of the control to ControlStyles.Selectable.
        /// </summary>
        private void VerifySelectableControlStyleSetting()
        {
            this.SetStyle(ControlStyles.Selectable, this.AcceptsFocusResolved);
        }

        /// <summary>
        /// Makes sure all our child containers are under the Explorerbar because the serializer will only serialize
        /// direct children of Designable parents.
        /// </summary>
        private void ParentAllContainerControls()
        {
            UltraExplorerBarGroupsCollection groups = this.Groups;

            int count = groups.Count;

            for (int i = 0; i < count; i++)
            {
                UltraExplorerBarGroup group = groups[i];

                if (group.IsControlContainer && group.ShouldSerializeContainer())
                    group.Container.Parent = this;
            }
        }

        /// <summary>
        /// Handle situation when, in otlook style mode, there are items that are anchored to the
        /// bottom and none of the flat items can have focus (because they're hidden); check those 
        /// conditions, if so activate first item that can be activated.
        /// </summary>
        private void ActivateAndCheckFirstCurrentlyVisibleGroupOrItem()
        {
            object thisGroupOrItem = this.FirstCurrentlyVisibleActivateableGroupOrItem;

            if (null != thisGroupOrItem)
            {
                if (thisGroupOrItem is UltraExplorerBarGroup)
                {
                    UltraExplorerBarGroup group = thisGroupOrItem as UltraExplorerBarGroup;

                    if (null != group && group.EnabledResolved)
                    {
                        this.ActiveGroup = group;
                        this.ActiveItem = null;

                        if (null != this.CheckedItem)
                            this.CheckedItem.Checked = false;
                    }
                }
                else
                {
                    UltraExplorerBarItem item = thisGroupOrItem as UltraExplorerBarItem;
                    if (null != item && item.SettingsResolved.Enabled)
                    {
                        this.ActiveItem = item;

                        if (this.ActiveItem.Settings.Style == ItemStyle.Standard ||
                            this.ActiveItem.Settings.Style == ItemStyle.StateButton)
                        {
                            this.ActiveItem.Checked = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handle situation when, in otlook style mode, there are items that are anchored to the
        /// bottom and none of the flat items can have focus (because they're hidden); check those 
        /// conditions, if so activate last item that can be activated.
        /// </summary>
        private void ActivateAndCheckLastCurrentlyVisibleGroupOrItem()
        {
            object thisGroupOrItem = this.LastCurrentlyVisibleActivateableGroupOrItem;

            if (null != thisGroupOrItem)
            {
                if (thisGroupOrItem is UltraExplorerBarGroup)
                {
                    UltraExplorerBarGroup group = thisGroupOrItem as UltraExplorerBarGroup;
                    if (null != group && group.EnabledResolved)
                    {
                        this.ActiveGroup = group;
                        this.ActiveItem = null;

                        if (null != this.CheckedItem)
                            this.CheckedItem.Checked = false;
                    }
                }
                else
                {
                    UltraExplorerBarItem item = thisGroupOrItem as UltraExplorerBarItem;
                    if (null != item && item.SettingsResolved.Enabled)
                    {
                        this.ActiveItem = thisGroupOrItem as UltraExplorerBarItem;

                        if (null != this.ActiveItem &&
                            (this.ActiveItem.Settings.Style == ItemStyle.Standard ||
                             this.ActiveItem.Settings.Style == ItemStyle.StateButton))
                        {
                            this.ActiveItem.Checked = true;
                        }
                    }
                }
            }
        }

        private void ProcessPendingControlVisibleChanges()
        {
            if (this.pendingVisibleControls != null && this.isPainting == false)
            {
                Control[] controls = (Control[])this.pendingVisibleControls.ToArray(typeof(Control));

                this.pendingVisibleControls = null;

                foreach (Control control in controls)
                {
                    control.Visible = true;
                }
            }
        }
        /// <summary>
        /// Returns the ItemAreaInnerUIElement that is a child of the passed in GroupUIElement.
        /// Normally, this can be fetched by calling Group.UIElement.GetDescendant(), but this does not work from the
        /// FlyoutContainerControl. This method handles such layout conditions and returns the appropriate item area
        /// element in such cases.
        /// </summary>
        private ItemAreaInnerUIElement GetInnerItemAreaElement(GroupUIElement groupElement)
        {
            ItemAreaInnerUIElement inner = null;

            if (this.IsNavigationPaneFlyoutVisible)
            {
                UIElement containerElement = this.NavigationPaneExpansionManager.FlyoutContainerControlElement;

                inner = containerElement == null ? null : containerElement.GetDescendant(typeof(ItemAreaInnerUIElement)) as ItemAreaInnerUIElement;
            }
            else
            {
                inner = groupElement == null ? null : groupElement.GetDescendant(typeof(ItemAreaInnerUIElement)) as ItemAreaInnerUIElement;
            }
            
            return inner;
        }

        internal int AnimatedExplorerBarStyleGroupHeight
        {
            get
            {
                int height = 0;

                if (this.animationStepCurrent == this.animationStepsTotal)
                {
                    height = this.animationRect.Height;
                }
                else
                {
                    // Prevent rounding error which results in animation moving
                    // too slowly and causes an infinite loop.
                    int div = Math.Max(this.animationRect.Height / this.animationStepsTotal, 1);

                    height = Math.Min(this.animationStepCurrent * div, this.animationRect.Height);
                }

                if (this.AnimationType == AnimationTypes.ExplorerBarCollapse)
                {
                    return this.animationRect.Height - height;
                }
                // This is an expand
                else
                {
                    return height;
                }
            }
        }
    }
}
