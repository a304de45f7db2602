/*
 * Implements part of the explorer bar control. It writes non-default properties into a
 * serialization info and matches the scrollbar look to the view style. It keeps a sensible
 * selection when a group is hidden, clamps the scroll offset and enforces exclusive checking of
 * items. It also routes in-place editor events into the control's own edit-mode events, and
 * scrolls, expands or selects groups while something is dragged. The editor handlers share
 * objectInEditMode and lastEditorKeyDownKeyData: entry records the group or item being edited, the
 * exiting handler reads both to decide whether to commit text, and the exited handler clears the
 * object and unhooks the editor. Drag handling shares isInDragOperation, objectBeingDragged and
 * two timers, and each scroll tick replays a mouse move through the selection manager so drop
 * feedback follows the scrolled content.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using SerializationUtils = Infragistics.Shared.Serialization.Utils;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public partial class UltraExplorerBar : UltraControlBase, Infragistics.Shared.IUltraLicensedComponent, IImageListProvider, ISupportInitialize, Infragistics.Shared.Serialization.ICodeDomSerializableEX, Infragistics.Shared.Serialization.ICodeDomSerializable, ISelectionManager, IItemContainer, System.Configuration.IPersistComponentSettings, IValidatorClient, Infragistics.Win.Touch.IGestureConsumer, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
        /// <summary>
        /// Writes each property under its name only when its ShouldSerialize check passes, so
        /// values left at their defaults add nothing to the stream. The key strings are the names
        /// the values are stored under, so changing one changes what gets written.
        /// </summary>
        protected internal virtual void SerializationHelper(SerializationInfo info, StreamingContext context)
        {
            if (ShouldSerializeAcceptsFocus())
                SerializationUtils.SerializeProperty(info, "AcceptsFocus", acceptsFocus);
            if (ShouldSerializeAnimationEnabled())
                SerializationUtils.SerializeProperty(info, "AnimationEnabled", animationEnabled);
            if (ShouldSerializeAnimationSpeed())
                SerializationUtils.SerializeProperty(info, "AnimationSpeed", animationSpeed);
            if (ShouldSerializeAppearance())
                SerializationUtils.SerializeProperty(info, "Appearance", appearanceHolder);
            if (ShouldSerializeAppearances())
                SerializationUtils.SerializeProperty(info, "Appearances", appearances);
            if (ShouldSerializeAutoScrollStyle())
                SerializationUtils.SerializeProperty(info, "AutoScrollStyle", autoScrollStyle);
            if (ShouldSerializeBorderStyle())
                SerializationUtils.SerializeProperty(info, "BorderStyle", borderStyle);
            if (ShouldSerializeColumnCount())
                SerializationUtils.SerializeProperty(info, "ColumnCount", columnCount);
            if (ShouldSerializeColumnSpacing())
                SerializationUtils.SerializeProperty(info, "ColumnSpacing", columnSpacing);
            if (ShouldSerializeGroups())
                SerializationUtils.SerializeProperty(info, "Groups", groups);
            if (ShouldSerializeGroupSettings())
                SerializationUtils.SerializeProperty(info, "GroupSettings", groupSettings);
            if (ShouldSerializeGroupSpacing())
                SerializationUtils.SerializeProperty(info, "GroupSpacing", groupSpacing);
            if (ShouldSerializeImageSizeLarge())
                SerializationUtils.SerializeProperty(info, "ImageSizeLarge", imageSizeLarge);
            if (ShouldSerializeImageSizeSmall())
                SerializationUtils.SerializeProperty(info, "ImageSizeSmall", imageSizeSmall);
            if (ShouldSerializeImageTransparentColor())
                SerializationUtils.SerializeProperty(info, "ImageTransparentColor", imageTransparentColor);
            if (ShouldSerializeItemSettings())
                SerializationUtils.SerializeProperty(info, "ItemSettings", itemSettings);
            if (ShouldSerializeMargins())
                SerializationUtils.SerializeProperty(info, "Margins", margins);
            if (ShouldSerializeNavigationAllowGroupReorder())
                SerializationUtils.SerializeProperty(info, "NavigationAllowGroupReorder", navigationAllowGroupReorder);
            if (ShouldSerializeNavigationMaxGroupHeaders())
                SerializationUtils.SerializeProperty(info, "NavigationMaxGroupHeaders", navigationMaxGroupHeaders);
            if (ShouldSerializeNavigationCurrentGroupAreaMinHeight())
                SerializationUtils.SerializeProperty(info, "NavigationCurrentGroupAreaMinHeight", navigationCurrentGroupAreaMinHeight);
            if (ShouldSerializeNavigationCurrentGroupAreaHeaderVisible())
                SerializationUtils.SerializeProperty(info, "NavigationCurrentGroupAreaHeaderVisible", navigationCurrentGroupAreaHeaderVisible);
            if (ShouldSerializeNotificationBadgeSettings())
                SerializationUtils.SerializeProperty(info, "NotificationBadgeSettings", notificationBadgeSettings);
            if (ShouldSerializeScrollBarLook())
                SerializationUtils.SerializeProperty(info, "ScrollBarLook", scrollBarLook);
            if (ShouldSerializeScrollbars())
                SerializationUtils.SerializeProperty(info, "Scrollbars", scrollbars);
            if (ShouldSerializeShowDefaultContextMenu())
                SerializationUtils.SerializeProperty(info, "ShowDefaultContextMenu", showDefaultContextMenu);
            if (ShouldSerializeStateButtonCheckStyle())
                SerializationUtils.SerializeProperty(info, "StateButtonCheckStyle", stateButtonCheckStyle);
            if (ShouldSerializeStyle())
                SerializationUtils.SerializeProperty(info, "Style", style);
            if (ShouldSerializeUseLargeGroupHeaderImages())
                SerializationUtils.SerializeProperty(info, "UseLargeGroupHeaderImages", useLargeGroupHeaderImages);
            if (ShouldSerializeUseLargeNavigationOverflowButtonImages())
                SerializationUtils.SerializeProperty(info, "UseLargeNavigationOverflowButtonImages", useLargeNavigationOverflowButtonImages);
            if (ShouldSerializeViewStyle())
                SerializationUtils.SerializeProperty(info, "ViewStyle", viewStyle);
            if (ShouldSerializeNavigationSplitterAppearance())
                SerializationUtils.SerializeProperty(info, "NavigationSplitterAppearance", navigationSplitterAppearanceHolder);
            if (ShouldSerializeNavigationOverflowButtonAreaAppearance())
                SerializationUtils.SerializeProperty(info, "NavigationOverflowButtonAreaAppearance", navigationOverflowButtonAreaAppearanceHolder);
            if (ShouldSerializeNavigationPaneExpandedState())
                SerializationUtils.SerializeProperty(info, "NavigationPaneExpandedState", navigationPaneExpandedState);
            if (ShouldSerializeNavigationPaneExpansionMode())
                SerializationUtils.SerializeProperty(info, "NavigationPaneExpansionMode", navigationPaneExpansionMode);
            if (ShouldSerializeNavigationPaneExpansionThreshold())
                SerializationUtils.SerializeProperty(info, "NavigationPaneExpansionThreshold", navigationPaneExpansionThreshold);
            if (ShouldSerializeNavigationPaneFlyoutMaximumSize())
                SerializationUtils.SerializeProperty(info, "NavigationPaneFlyoutMaximumSize", navigationPaneFlyoutMaximumSize);
            if (ShouldSerializeNavigationPaneFlyoutMinimumSize())
                SerializationUtils.SerializeProperty(info, "NavigationPaneFlyoutMinimumSize", navigationPaneFlyoutMinimumSize);
            if (ShouldSerializeNavigationOverflowButtonAreaVisible())
                SerializationUtils.SerializeProperty(info, "NavigationOverflowButtonAreaVisible", navigationOverflowButtonAreaVisible);
            if (ShouldSerializeNavigationPaneFlyoutSize())
                SerializationUtils.SerializeProperty(info, "NavigationPaneFlyoutSize", navigationPaneFlyoutSize);

            // The selected group is written through a wrapper built from the group rather than as
            // the group itself. It is omitted entirely when nothing is selected.
            if (selectedGroup != null)
            {
                UltraExplorerBarStreamer.SelectedGroupSerializer selectedGroupSerializer = new UltraExplorerBarStreamer.SelectedGroupSerializer(selectedGroup);
                SerializationUtils.SerializeProperty(info, "SelectedGroup", selectedGroupSerializer);
            }
        }

        /// <summary>
        /// Applies view-style-specific settings to the group scrollbar, and does nothing while no
        /// scrollbar has been created.
        /// </summary>
        internal void SetScrollBarStyle()
        {
            if (scrollBar == null)
                return;

            // The Office 2000 branch only makes the themed element transparent and leaves
            // ViewStyle untouched, while the Office 2007 branch only changes ViewStyle and leaves
            // the alpha. Each returns early, so neither reaches the reset at the end.
            if (IsViewStyleOffice2000)
            {
                scrollBar.ScrollBarLook.Appearance.ThemedElementAlpha = Alpha.Transparent;
                return;
            }

            if (IsViewStyleOffice2007)
            {
                scrollBar.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Outlook2007;
                return;
            }

            // Any other view style gets both settings back at their defaults, which undoes
            // whatever either branch above may have set earlier.
            scrollBar.ScrollBarLook.Appearance.ThemedElementAlpha = Alpha.Default;
            scrollBar.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Default;
        }

        /// <summary>
        /// Flips a group's visibility. In listbar, toolbox and navigation pane styles it then moves
        /// the selection so that, where possible, a visible group stays selected.
        /// </summary>
        internal void ToggleGroupVisibility(UltraExplorerBarGroup group)
        {
            group.Visible = !group.Visible;

            // Other styles need no selection repair, so for them only the visibility changes.
            if (!(IsListbarStyle || IsToolboxStyle || IsOutlookNavigationPaneStyle))
                return;

            // Hiding the selected group hands selection to the nearest visible group, searching
            // the groups after it first and then backwards. Example: with groups 0 to 4 and group
            // 2 selected and hidden, group 3 is picked if visible, else 4, else 1, else 0. If no
            // other group is visible, SelectedGroup is left unchanged.
            if (!group.Visible && group.Selected)
            {
                for (int index = group.Index + 1; index < Groups.Count; index++)
                {
                    if (Groups[index].VisibleResolved)
                    {
                        SelectedGroup = Groups[index];
                        return;
                    }
                }

                for (int index = group.Index - 1; index > -1; index--)
                {
                    if (Groups[index].VisibleResolved)
                    {
                        SelectedGroup = Groups[index];
                        return;
                    }
                }
                return;
            }

            // Showing a group selects it only when there is no selected group or the selected one
            // is not visible, so an existing visible selection is kept.
            if (group.Visible && (SelectedGroup == null || !SelectedGroup.VisibleResolved))
                SelectedGroup = group;
        }

        /// <summary>
        /// Clamps the stored scrollPosition field itself, assigning it only when the clamped value
        /// differs. It writes the field, not the ScrollPosition property.
        /// </summary>
        internal void VerifyScrollPosition()
        {
            int verifiedPosition = VerifyScrollPosition(scrollPosition);
            if (scrollPosition != verifiedPosition)
                scrollPosition = verifiedPosition;
        }

        /// <summary>
        /// Returns the offset clamped so the content's bottom is not scrolled above the bottom of
        /// the area inside the borders and margins, and never below zero. The parameter hides the
        /// field of the same name. Example: with ScrollHeight 500, available height 200 and a
        /// request of 400, 500-400=100 is less than 200, so the result is 300. With ScrollHeight
        /// 150, 150-200=-50 is raised to 0.
        /// </summary>
        internal int VerifyScrollPosition(int scrollPosition)
        {
            // A zero offset is already valid, so the layout lookups are skipped.
            if (scrollPosition == 0)
                return scrollPosition;

            int verifiedPosition = scrollPosition;
            Rectangle availableRect = UltraExplorerBarUtility.RectMinusMargins(ControlUIElement.RectInsideBorders, MarginsResolved);

            if (this.VisibleGroupsManager.ScrollHeight - verifiedPosition < availableRect.Height)
                verifiedPosition = this.VisibleGroupsManager.ScrollHeight - availableRect.Height;

            if (verifiedPosition < 0)
                verifiedPosition = 0;

            return verifiedPosition;
        }

        /// <summary>
        /// Sets an item's checked state and, when checking, clears other checked items. Depending
        /// on StateButtonCheckStyleResolved it clears them in the item's group or across the whole
        /// control. Items without both a control and a group are ignored.
        /// </summary>
        internal void CheckItem(UltraExplorerBarItem item, bool newValue, bool allowCancel)
        {
            if (item.ExplorerBar == null || item.Group == null)
                return;

            // With allowCancel, the changing event can veto the change before anything is
            // modified. Callers passing false, such as UncheckAllItems, skip that event.
            if (allowCancel)
            {
                CancelableItemEventArgs cancelArgs = new CancelableItemEventArgs(item);
                FireEvent(UltraExplorerBarEventIds.ItemCheckStateChanging, cancelArgs);
                if (cancelArgs.Cancel)
                    return;
            }

            // The new state is stored and the other items are cleared before any Changed event
            // fires, so handlers see the final set of check states.
            item.InternalSetChecked(newValue);

            // Only one cleared item is remembered. If several other items were checked, each is
            // cleared, but only the last one found gets its own Changed event and property
            // notification.
            UltraExplorerBarItem uncheckedItem = null;

            if (newValue)
            {
                // Exclusive within the control means every group's items are scanned, not just the
                // item's own group.
                if (StateButtonCheckStyleResolved == Infragistics.Win.UltraWinExplorerBar.StateButtonCheckStyle.ExclusiveWithinControl)
                {
                    foreach (UltraExplorerBarGroup group in item.ExplorerBar.Groups)
                    {
                        foreach (UltraExplorerBarItem otherItem in group.Items)
                        {
                            if (otherItem != item && otherItem.Checked)
                            {
                                uncheckedItem = otherItem;
                                otherItem.InternalSetChecked(false);
                            }
                        }
                    }
                }
                else
                {
                    // Any other resolved style clears the other checked items of the item's own
                    // group only.
                    foreach (UltraExplorerBarItem otherItem in item.Group.Items)
                    {
                        if (otherItem != item && otherItem.Checked)
                        {
                            uncheckedItem = otherItem;
                            otherItem.InternalSetChecked(false);
                        }
                    }
                }
            }

            // The Changed event fires for the item when unchecking too, and always before its
            // property change notification.
            ItemEventArgs itemArgs = new ItemEventArgs(item);
            FireEvent(UltraExplorerBarEventIds.ItemCheckStateChanged, itemArgs);
            item.NotifyPropChange(PropertyIds.Checked);

            if (uncheckedItem != null)
            {
                ItemEventArgs uncheckedArgs = new ItemEventArgs(uncheckedItem);
                FireEvent(UltraExplorerBarEventIds.ItemCheckStateChanged, uncheckedArgs);
                uncheckedItem.NotifyPropChange(PropertyIds.Checked);
            }
        }

        /// <summary>
        /// Returns the first checked item found, or null when none is checked. When checking is
        /// exclusive within the control it scans all groups in order and ignores the group
        /// argument; otherwise it scans only that group.
        /// </summary>
        internal UltraExplorerBarItem GetItemToUncheck(UltraExplorerBarGroup group)
        {
            if (StateButtonCheckStyleResolved == Infragistics.Win.UltraWinExplorerBar.StateButtonCheckStyle.ExclusiveWithinControl)
            {
                foreach (UltraExplorerBarGroup currentGroup in Groups)
                {
                    foreach (UltraExplorerBarItem item in currentGroup.Items)
                    {
                        if (item.Checked)
                            return item;
                    }
                }
                return null;
            }

            foreach (UltraExplorerBarItem item in group.Items)
            {
                if (item.Checked)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Unchecks every checked item with no chance of cancellation, though each still raises
        /// ItemCheckStateChanged. Because newValue is false, CheckItem clears no other items, so
        /// each call only changes the current item while the loops run.
        /// </summary>
        internal void UncheckAllItems()
        {
            foreach (UltraExplorerBarGroup group in Groups)
            {
                foreach (UltraExplorerBarItem item in group.Items)
                {
                    if (item.Checked)
                        CheckItem(item, false, false);
                }
            }
        }

        /// <summary>
        /// Scrolls every group's item list back to the top.
        /// </summary>
        internal void ResetAllGroupItemScrollPositions()
        {
            foreach (UltraExplorerBarGroup group in Groups)
                group.ItemScrollPosition = 0;
        }

        internal void ResetAllGroupImagePaddingSmall()
        {
            foreach (UltraExplorerBarGroup group in Groups)
                group.ResetImagePaddingSmall();
        }

        /// <summary>
        /// Subscribes the control to the editor's edit-mode and key events. UnHookFromEditorEvents
        /// detaches the same seven handlers. A null editor is ignored.
        /// </summary>
        internal void HookIntoEditorEvents(EmbeddableEditorBase editor)
        {
            if (editor == null)
                return;

            editor.BeforeEnterEditMode += new CancelEventHandler(OnEditor_BeforeEnterEditMode);
            editor.AfterEnterEditMode += new EventHandler(OnEditor_AfterEnterEditMode);
            editor.BeforeExitEditMode += new BeforeExitEditModeEventHandler(OnEditor_BeforeExitEditMode);
            editor.AfterExitEditMode += new EventHandler(OnEditor_AfterExitEditMode);
            editor.KeyDown += new KeyEventHandler(OnEditor_KeyDown);
            editor.KeyPress += new KeyPressEventHandler(OnEditor_KeyPress);
            editor.KeyUp += new KeyEventHandler(OnEditor_KeyUp);
        }

        internal void UnHookFromEditorEvents(EmbeddableEditorBase editor)
        {
            if (editor == null)
                return;

            // Removal builds new delegates from the same methods, and delegate equality matches
            // them to the ones added in HookIntoEditorEvents.
            editor.BeforeEnterEditMode -= new CancelEventHandler(OnEditor_BeforeEnterEditMode);
            editor.AfterEnterEditMode -= new EventHandler(OnEditor_AfterEnterEditMode);
            editor.BeforeExitEditMode -= new BeforeExitEditModeEventHandler(OnEditor_BeforeExitEditMode);
            editor.AfterExitEditMode -= new EventHandler(OnEditor_AfterExitEditMode);
            editor.KeyDown -= new KeyEventHandler(OnEditor_KeyDown);
            editor.KeyPress -= new KeyPressEventHandler(OnEditor_KeyPress);
            editor.KeyUp -= new KeyEventHandler(OnEditor_KeyUp);
        }

        internal void OnEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // The last key pressed in the editor is remembered so BeforeExitEditMode can tell an
            // Escape exit from a commit. Each key event is then raised as the control's own key
            // event.
            lastEditorKeyDownKeyData = e.KeyData;
            base.OnKeyDown(e);
        }

        internal void OnEditor_KeyPress(object sender, KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
        }

        internal void OnEditor_KeyUp(object sender, KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Raises the entering-edit-mode event for the active group or, if there is none, the
        /// active item. Cancelling detaches the editor handlers and cancels the editor's entry.
        /// Otherwise the object is recorded in objectInEditMode for the exit handlers.
        /// </summary>
        internal void OnEditor_BeforeEnterEditMode(object sender, CancelEventArgs e)
        {
            if (ActiveGroup != null)
            {
                CancelableGroupEventArgs groupArgs = new CancelableGroupEventArgs(ActiveGroup);
                FireEvent(UltraExplorerBarEventIds.GroupEnteringEditMode, groupArgs);
                if (groupArgs.Cancel)
                {
                    // On cancel the handlers are detached, so this editor no longer reports to the
                    // control until it is hooked again.
                    UnHookFromEditorEvents(ActiveGroup.SettingsResolved.Editor);
                    e.Cancel = true;
                    return;
                }
                objectInEditMode = ActiveGroup;
                return;
            }

            if (ActiveItem != null)
            {
                CancelableItemEventArgs itemArgs = new CancelableItemEventArgs(ActiveItem);
                FireEvent(UltraExplorerBarEventIds.ItemEnteringEditMode, itemArgs);
                if (itemArgs.Cancel)
                {
                    UnHookFromEditorEvents(ActiveItem.SettingsResolved.Editor);
                    e.Cancel = true;
                    return;
                }
                objectInEditMode = ActiveItem;
            }
        }

        internal void OnEditor_AfterEnterEditMode(object sender, EventArgs e)
        {
            // Resetting the remembered key here keeps an Escape pressed during an earlier edit
            // from discarding this edit's text.
            lastEditorKeyDownKeyData = Keys.None;

            // As on entry, the active group takes priority over the active item.
            if (ActiveGroup != null)
            {
                GroupEventArgs groupArgs = new GroupEventArgs(ActiveGroup);
                FireEvent(UltraExplorerBarEventIds.GroupEnteredEditMode, groupArgs);
                return;
            }

            if (ActiveItem != null)
            {
                ItemEventArgs itemArgs = new ItemEventArgs(ActiveItem);
                FireEvent(UltraExplorerBarEventIds.ItemEnteredEditMode, itemArgs);
            }
        }

        /// <summary>
        /// Raises the exiting event with the editor's current text, then applies the handler's
        /// EditedText to the edited object's Text. If nothing was recorded on entry, the exit is
        /// not reported.
        /// </summary>
        internal void OnEditor_BeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e)
        {
            if (objectInEditMode == null)
                return;

            UltraExplorerBarGroup group = objectInEditMode as UltraExplorerBarGroup;
            UltraExplorerBarItem item = objectInEditMode as UltraExplorerBarItem;

            if (group != null)
            {
                CancelableGroupExitingEditModeEventArgs groupArgs = new CancelableGroupExitingEditModeEventArgs(group, false, group.SettingsResolved.Editor.CurrentEditText);
                FireEvent(UltraExplorerBarEventIds.GroupExitingEditMode, groupArgs);

                if (groupArgs.Cancel)
                {
                    e.Cancel = true;
                    // A cancelled exit also cancels the editor's exit and makes the group carried
                    // in the args the active group.
                    ActiveGroup = groupArgs.Group;
                    return;
                }

                // Text is only touched when it differs from EditedText. If the last editor key was
                // Escape, the old text is kept, but the child elements are dirtied in either case.
                if (groupArgs.Group.Text != groupArgs.EditedText)
                {
                    if (lastEditorKeyDownKeyData != Keys.Escape)
                        groupArgs.Group.Text = groupArgs.EditedText;

                    if (this.UIElement != null)
                        this.UIElement.DirtyChildElements(true);
                }
                return;
            }

            if (item != null)
            {
                CancelableItemExitingEditModeEventArgs itemArgs = new CancelableItemExitingEditModeEventArgs(item, false, item.SettingsResolved.Editor.CurrentEditText);
                FireEvent(UltraExplorerBarEventIds.ItemExitingEditMode, itemArgs);

                if (itemArgs.Cancel)
                {
                    e.Cancel = true;
                    // The item case mirrors the group case: cancelling keeps the item active, and
                    // an Escape exit keeps its old text.
                    ActiveItem = itemArgs.Item;
                    return;
                }

                if (itemArgs.Item.Text != itemArgs.EditedText)
                {
                    if (lastEditorKeyDownKeyData != Keys.Escape)
                        itemArgs.Item.Text = itemArgs.EditedText;

                    if (this.UIElement != null)
                        this.UIElement.DirtyChildElements(true);
                }
            }
        }

        /// <summary>
        /// Fires the exited event for the recorded object. The finally block unhooks the sending
        /// editor even if a handler throws. objectInEditMode is cleared before the event, so
        /// handlers already see nothing in edit mode.
        /// </summary>
        internal void OnEditor_AfterExitEditMode(object sender, EventArgs e)
        {
            EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
            // With no editor as sender there is nothing to unhook, and objectInEditMode is left as
            // it is.
            if (editor == null)
                return;

            UltraExplorerBarGroup group = objectInEditMode as UltraExplorerBarGroup;
            UltraExplorerBarItem item = objectInEditMode as UltraExplorerBarItem;

            try
            {
                objectInEditMode = null;

                if (group != null)
                {
                    GroupEventArgs groupArgs = new GroupEventArgs(group);
                    FireEvent(UltraExplorerBarEventIds.GroupExitedEditMode, groupArgs);
                }
                else if (item != null)
                {
                    ItemEventArgs itemArgs = new ItemEventArgs(item);
                    FireEvent(UltraExplorerBarEventIds.ItemExitedEditMode, itemArgs);
                }
            }
            finally
            {
                UnHookFromEditorEvents(editor);
            }
        }

        /// <summary>
        /// Ends editing of an item that is in edit mode by calling its editor's ExitEditMode with
        /// (false, true). dontProcessOnLeaveEditor stays set for the duration and is reset in
        /// finally, so it is cleared even if exiting throws.
        /// </summary>
        internal void ExitEditMode(UltraExplorerBarItem item)
        {
            dontProcessOnLeaveEditor = true;
            try
            {
                if (item != null && item.IsInEditMode)
                {
                    item.SettingsResolved.Editor.ExitEditMode(false, true);
                    if (this.UIElement != null)
                        this.UIElement.DirtyChildElements(true);
                }
            }
            finally
            {
                dontProcessOnLeaveEditor = false;
            }
        }

        /// <summary>
        /// Same as the item overload, applied to a group's editor.
        /// </summary>
        internal void ExitEditMode(UltraExplorerBarGroup group)
        {
            dontProcessOnLeaveEditor = true;
            try
            {
                if (group != null && group.IsInEditMode)
                {
                    group.SettingsResolved.Editor.ExitEditMode(false, true);
                    if (this.UIElement != null)
                        this.UIElement.DirtyChildElements(true);
                }
            }
            finally
            {
                dontProcessOnLeaveEditor = false;
            }
        }

        /// <summary>
        /// Tells whether a screen point lies in a band where hovering during a drag should scroll,
        /// and reports which edge it is near and how far into the band it is. For scrollable-group
        /// styles the bands are the top and bottom strips of the control's element, each
        /// DRAG_SCROLL_AREA_HEIGHT tall. Otherwise the test goes to the inner item area of the
        /// selected group.
        /// </summary>
        internal bool IsPointInDragScrollArea(Point point, out bool top, out int distance)
        {
            top = false;
            distance = 0;

            if (Groups.Count == 0)
                return false;

            if (CurrentStyleSupportsScrollableGroups)
            {
                if (this.UIElement == null)
                    return false;

                // The point is in screen coordinates, so it is converted to client coordinates
                // before it is compared with the element rectangle.
                Point clientPoint = PointToClient(point);
                Rectangle elementRect = this.UIElement.Rect;

                // Points left or right of the element never scroll, even when they are level with
                // a band.
                if (clientPoint.X < elementRect.Left || clientPoint.X > elementRect.Right)
                    return false;

                // The top distance grows toward the edge. With the element top at 0 and a band
                // height of 20, a point at Y=5 gives a distance of 15.
                if (clientPoint.Y < elementRect.Top + DRAG_SCROLL_AREA_HEIGHT)
                {
                    distance = elementRect.Top + DRAG_SCROLL_AREA_HEIGHT - clientPoint.Y;
                    top = true;
                    return true;
                }

                if (clientPoint.Y > elementRect.Bottom - DRAG_SCROLL_AREA_HEIGHT)
                {
                    distance = clientPoint.Y - elementRect.Bottom - DRAG_SCROLL_AREA_HEIGHT;
                    top = false;
                    return true;
                }

                return false;
            }

            // Other styles scroll inside the selected group's item area, so a missing selected
            // group or missing elements means there is no scroll band.
            if (SelectedGroup == null)
                return false;

            UIElement groupElement = UltraExplorerBarUtility.GetGroupUIElement(SelectedGroup);
            if (groupElement == null)
                return false;

            ItemAreaInnerUIElement innerItemArea = GetInnerItemAreaElement(groupElement as GroupUIElement);
            if (innerItemArea == null)
                return false;

            // The top band is tested first. The second call overwrites distance only when the
            // first one fails.
            if (innerItemArea.IsPointInDragScrollArea(true, point, out distance))
            {
                top = true;
                return true;
            }

            if (innerItemArea.IsPointInDragScrollArea(false, point, out distance))
            {
                top = false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears the backing field directly instead of going through the SelectedGroup property.
        /// </summary>
        internal void InternalClearSelectedGroup()
        {
            selectedGroup = null;
        }

        /// <summary>
        /// Resets all drag state. OnDragHover checks isInDragOperation and objectBeingDragged, so
        /// clearing them also stops any later hover tick from acting.
        /// </summary>
        internal void TerminateDragDropOperation()
        {
            KillDragHoverTimer();
            KillDragScrollTimer();
            objectBeingDragged = null;
            this.ItemDragDropInfo.Reset();
            this.GroupDragDropInfo.Reset();
            isInDragOperation = false;
            Cursor.Current = Cursors.Default;
            this.UIElement.DirtyChildElements(true);
        }

        internal void StartDragHoverTimer()
        {
            DragHoverTimer.Enabled = true;
        }

        internal void KillDragHoverTimer()
        {
            // Returns early when the timer field is null, so stopping never goes through the
            // DragHoverTimer property for a timer that was never set up.
            if (dragHoverTimer == null)
                return;

            DragHoverTimer.Enabled = false;
        }

        internal void StartDragScrollTimer()
        {
            // The interval is set again each time the timer starts.
            DragScrollTimer.Interval = DRAG_SCROLL_TIMER_INTERVAL;
            DragScrollTimer.Enabled = true;
        }

        internal void KillDragScrollTimer()
        {
            if (dragScrollTimer == null)
                return;

            // As with the hover timer, nothing is done when the timer field is null.
            DragScrollTimer.Enabled = false;
        }

        /// <summary>
        /// Opens a group while an item is dragged over it: if the cursor rests on a group header or
        /// the group's navigation overflow button, the group is expanded in expandable styles and
        /// selected in the others. Dragging a group never triggers this.
        /// </summary>
        internal void OnDragHover(object sender, EventArgs e)
        {
            if (!isInDragOperation || objectBeingDragged is UltraExplorerBarGroup || dragHoverTimer == null || this.UIElement == null || Groups.Count == 0)
                return;

            Point clientPoint = PointToClient(Cursor.Position);
            UltraExplorerBarGroup group = GroupFromPoint(clientPoint);
            if (group == null)
                return;

            UltraExplorerBarGroupHeaderUIElement headerElement = group.UltraExplorerBarGroupHeaderUIElement;
            // A group counts as hovered only over its header or its overflow button, not over its
            // items.
            bool overHeader = headerElement != null && headerElement.Rect.Contains(clientPoint);

            if (!overHeader)
            {
                NavigationOverflowButtonUIElement overflowButtonElement = group.NavigationOverflowButtonUIElement;
                if (overflowButtonElement == null || !overflowButtonElement.Contains(clientPoint))
                    return;
            }

            // Groups that are already expanded or selected are left alone, so repeated ticks cause
            // no further changes.
            if (CurrentStyleSupportsExpandableGroups)
            {
                if (!group.Expanded)
                    group.Expanded = true;
                return;
            }

            if (!group.Selected)
                group.Selected = true;
        }

        /// <summary>
        /// Runs on each drag scroll tick. It scrolls one step if the cursor is in a scroll band,
        /// then replays a mouse move at the cursor through ISelectionManager.OnDragMove so drag
        /// feedback follows the moved content, and calls Update. While the navigation pane flyout
        /// is showing, the point is made relative to its container control instead of this control.
        /// </summary>
        internal void OnDragScroll(object sender, EventArgs e)
        {
            Point cursorPosition = Cursor.Position;
            DoDragScroll(cursorPosition);

            Point clientPoint;
            if (!IsNavigationPaneFlyoutVisible)
                clientPoint = PointToClient(cursorPosition);
            else
                clientPoint = this.NavigationPaneExpansionManager.FlyoutContainerControl.PointToClient(cursorPosition);

            MouseMessageInfo messageInfo = new MouseMessageInfo(Control.MouseButtons, MouseMessageType.Move, clientPoint.X, clientPoint.Y);
            ISelectionManager selectionManager = this;
            selectionManager.OnDragMove(ref messageInfo);
            Update();
        }

        internal void DoDragScroll()
        {
            DoDragScroll(Cursor.Position);
        }

        /// <summary>
        /// Performs one scroll step toward the band the point is in. Scrollable-group styles stop
        /// at once when no group scrolling is required; otherwise they move ScrollPosition by
        /// SCROLLBAR_SMALL_CHANGE. Other styles ask the selected group to scroll its item list by a
        /// small step.
        /// </summary>
        internal void DoDragScroll(Point curPos)
        {
            if (CurrentStyleSupportsScrollableGroups && !IsGroupScrollingRequired)
                return;

            bool top;
            int distance;
            if (!IsPointInDragScrollArea(curPos, out top, out distance))
                return;

            if (CurrentStyleSupportsScrollableGroups)
            {
                // The top band lowers the offset and the bottom band raises it, both through the
                // ScrollPosition property.
                if (top)
                    ScrollPosition = ScrollPosition - SCROLLBAR_SMALL_CHANGE;
                else
                    ScrollPosition = ScrollPosition + SCROLLBAR_SMALL_CHANGE;
                return;
            }

            if (SelectedGroup != null)
            {
                // The top band maps to SmallDecrement and the bottom band to SmallIncrement of the
                // selected group's item list.
                if (top)
                    SelectedGroup.DoVerticalScroll_Listbar(ScrollEventType.SmallDecrement);
                else
                    SelectedGroup.DoVerticalScroll_Listbar(ScrollEventType.SmallIncrement);
            }
        }
    }
}
