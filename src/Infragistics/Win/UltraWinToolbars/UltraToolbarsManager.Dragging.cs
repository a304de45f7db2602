/*
 * Runs mouse-driven dragging of tools and of toolbars for the toolbars manager. A tool drag starts
 * in a pending state. OnDragToolMove leaves that state once the pointer moves beyond a small
 * tolerance, fires BeforeToolDragBegin, and on later moves opens menus under the pointer and
 * updates the cursor. OnDragToolEnd then moves, copies or removes the tool according to
 * ToolDragPointInfo and fires AfterToolDragEnd. A toolbar drag runs OnDragToolbarBegin, then
 * OnDragToolbarMove on each mouse move, then OnDragToolbarEnd; each move picks a dock area, row
 * and column or floating, and calls RepositionToolbar. The methods share the fields that hold the
 * dragged item, the pending flags and the capture points.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class UltraToolbarsManager
    {
        #region Tool Dragging

        internal void OnDragToolMove()
        {
            // With no tool being dragged there is nothing to track.
            if (this.toolBeingDragged == null)
                return;

            Point dragPoint = System.Windows.Forms.Control.MousePosition;
            // An unmoved pointer changes nothing, so the point info is not recomputed.
            if (dragPoint == this.toolCapturePoint)
                return;

            // The point info is refreshed before any decision, because the menu handling below
            // reads VToolUnderDragPoint from it.
            this.UpdateToolDragPointInfo(dragPoint);

            if (this.toolDragIsPending)
            {
                // The start square is 4 pixels wide. For a capture point of (100,100) it holds X
                // and Y from 98 to 101, so a pointer at (102,100) starts the real drag.
                int dragTolerance = 2;
                Rectangle dragStartRect = new Rectangle(
                    this.toolbarCapturePoint.X - dragTolerance,
                    this.toolbarCapturePoint.Y - dragTolerance,
                    dragTolerance * 2,
                    dragTolerance * 2);

                if (!dragStartRect.Contains(dragPoint))
                {
                    // Once cleared, later moves skip this block and go straight to the menu and
                    // cursor handling below.
                    this.toolDragIsPending = false;
                    this.SetToolDragCursor(dragPoint);

                    // The dragged tool's own dropdown is closed so it does not stay open while the
                    // tool is moved.
                    PopupToolBase popupTool = this.toolBeingDragged.PopupTool;
                    if (popupTool != null && popupTool.IsOpen)
                        popupTool.CloseDropDown(false);

                    // An exception from the dialog or from an event handler cancels the drag
                    // through OnDragToolEnd, so no half-started drag is left behind.
                    try
                    {
                        if (this.Customizing && this.CustomizeDialog != null)
                            this.CustomizeDialog.DragItemStart(DragItemType.Tool);

                        CancelableToolEventArgs beforeDragArgs = new CancelableToolEventArgs(this.toolBeingDragged);
                        this.FireEvent(ToolbarEventIds.BeforeToolDragBegin, beforeDragArgs);
                        // DragCancelled makes OnDragToolEnd skip every collection change and do
                        // only its cleanup.
                        if (beforeDragArgs.Cancel)
                        {
                            this.ToolDragPointInfo.DragCancelled = true;
                            this.OnDragToolEnd();
                            return;
                        }

                        this.HideToolTip(false);
                    }
                    catch
                    {
                        this.ToolDragPointInfo.DragCancelled = true;
                        this.OnDragToolEnd();
                    }
                }
                // The move that starts the drag ends here, so menu opening waits for the next
                // move.
                return;
            }

            // Only tools that can appear on menus open a closed popup menu under the pointer, so
            // they can be dropped into it.
            if (this.toolBeingDragged != null && this.toolBeingDragged.IsVisibleOnMenus)
            {
                PopupMenuTool menuToolUnderDragPoint = this.ToolDragPointInfo.VToolUnderDragPoint != null
                    ? this.ToolDragPointInfo.VToolUnderDragPoint.Tool as PopupMenuTool
                    : null;

                UltraTaskPaneToolbar taskPaneToolbar = null;
                // A menu tool on a toolbar owned by a task pane toolbar opens even when the
                // pointer is outside the shrunk rectangle used below.
                if (this.ToolDragPointInfo.VToolUnderDragPoint != null && this.ToolDragPointInfo.VToolUnderDragPoint.OwnerIsToolbar)
                    taskPaneToolbar = this.ToolDragPointInfo.VToolUnderDragPoint.OwningToolbar.OwningTaskPaneToolbar;

                if (menuToolUnderDragPoint != null
                    && this.toolBeingDragged.IsVisibleOnMenu(menuToolUnderDragPoint)
                    && !menuToolUnderDragPoint.IsOpen)
                {
                    // Other open submenus of the same owner are closed first, so only the branch
                    // under the pointer stays open.
                    this.CloseAllSubmenus(menuToolUnderDragPoint.OwnerInternal);
                    IPopupElement popupElement = menuToolUnderDragPoint.UIElement as IPopupElement;

                    if (menuToolUnderDragPoint.OwnerIsToolbarInternal
                        && menuToolUnderDragPoint.OwningToolbarInternal != null
                        && menuToolUnderDragPoint.OwningToolbarInternal.AllowCustomizeResolved)
                    {
                        if (popupElement != null && menuToolUnderDragPoint.OwnerIsToolbarInternal)
                        {
                            // The tool's rectangle is taken in screen coordinates, because
                            // dragPoint comes from Control.MousePosition.
                            Rectangle menuToolRect = menuToolUnderDragPoint.UIElement.Control.RectangleToScreen(menuToolUnderDragPoint.UIElement.Rect);
                            // The rectangle shrinks on each side along the menu's axis by the
                            // smaller of 5 and a third of its extent. A width of 30 leaves 20
                            // pixels; a width of 12 shrinks by 4 (12/3) on each side and leaves 4.
                            if (menuToolUnderDragPoint.IsArrangedVertically)
                                menuToolRect.Inflate(0, -Math.Min(5, menuToolRect.Height / 3));
                            else
                                menuToolRect.Inflate(-Math.Min(5, menuToolRect.Width / 3), 0);

                            if (menuToolRect.Contains(dragPoint) || taskPaneToolbar != null)
                                popupElement.ShowDropdown(false);
                        }
                    }
                    else if (menuToolUnderDragPoint.OwnerIsMenuInternal && popupElement != null)
                    {
                        // A submenu inside another menu opens as soon as the pointer is over it,
                        // with no shrunk-rectangle test.
                        popupElement.ShowDropdown(false);
                    }
                    else if (menuToolUnderDragPoint.OwnerIsApplicationMenuArea && this.CanCustomizerAffectRibbon && popupElement != null)
                    {
                        // Application menu and ribbon group menus open only when the customizer
                        // may change the ribbon.
                        popupElement.ShowDropdown(false);
                    }
                    else if (menuToolUnderDragPoint.OwnerIsRibbonGroup && this.CanCustomizerAffectRibbon && popupElement != null)
                    {
                        // Ribbon group menus use the horizontal shrink only, whatever their
                        // arrangement.
                        Rectangle menuToolRect = menuToolUnderDragPoint.UIElement.Control.RectangleToScreen(menuToolUnderDragPoint.UIElement.Rect);
                        menuToolRect.Inflate(-Math.Min(5, menuToolRect.Width / 3), 0);
                        if (menuToolRect.Contains(dragPoint))
                            popupElement.ShowDropdown(false);
                    }
                }

                // Over a tool that is not a popup menu, the submenus of that tool's owner are
                // closed.
                if (menuToolUnderDragPoint == null && this.ToolDragPointInfo.VToolUnderDragPoint != null)
                    this.CloseAllSubmenus(this.ToolDragPointInfo.VToolUnderDragPoint.Owner);
            }

            // After the drag has started, each move updates the cursor for the current point.
            this.SetToolDragCursor(dragPoint);
        }

        /// <summary>
        /// Ends a tool drag. It applies the drop, clears the drag state and raises AfterToolDragEnd
        /// only when a move, copy or removal happened. It is also called from OnDragToolMove when
        /// the drag is cancelled or throws.
        /// </summary>
        internal void OnDragToolEnd()
        {
            // The cursor is reset first, whatever the outcome.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            bool dragCompleted = false;
            // These defaults are reported only if dragCompleted becomes true.
            ToolDragAction dragAction = ToolDragAction.Copy;
            ToolBase resultTool = null;

            // A drop onto the dragged tool itself, or a cancelled drag, changes no collection;
            // only the cleanup below runs.
            if (!this.ToolDragPointInfo.IsOverToolBeingDragged && !this.ToolDragPointInfo.DragCancelled)
            {
                // Holding Control copies the tool; otherwise it is moved.
                bool isMove = (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != System.Windows.Forms.Keys.Control;

                // A root tool has no source collection, so the group hand-off and the source
                // removal below are skipped for it.
                ToolsCollectionBase sourceCollection = !this.toolBeingDragged.IsRootTool
                    ? this.toolBeingDragged.ParentCollection
                    : null;

                // A moved tool that starts a group passes the group start on to its successor.
                if (sourceCollection != null)
                {
                    // At design time the group start lives in InstanceProps; at run time it is
                    // kept as a customization, which the two branches below mirror.
                    bool isFirstInGroupAtDesignTime = this.DesignMode
                        && this.toolBeingDragged.InstanceProps != null
                        && this.toolBeingDragged.InstanceProps.IsFirstInGroup;
                    bool isFirstInGroupAtRunTime = !this.DesignMode && this.toolBeingDragged.IsFirstInGroupResolved;

                    if ((isFirstInGroupAtDesignTime || isFirstInGroupAtRunTime) && isMove)
                    {
                        if (this.DesignMode)
                            this.toolBeingDragged.InstanceProps.IsFirstInGroup = false;
                        else
                            this.toolBeingDragged.CustomizedIsFirstInGroup = DefaultableBoolean.False;

                        int draggedIndex = sourceCollection.IndexOf(this.toolBeingDragged);
                        // When the moved tool is last in its collection, no successor takes the
                        // group start.
                        if (draggedIndex + 1 < sourceCollection.Count)
                        {
                            if (this.DesignMode)
                                sourceCollection[draggedIndex + 1].InstanceProps.IsFirstInGroup = true;
                            else
                                sourceCollection[draggedIndex + 1].CustomizedIsFirstInGroup = DefaultableBoolean.True;
                        }
                    }
                }

                // A drop onto a valid insertion point outside a no-drop zone inserts or reorders;
                // otherwise the tool may be removed below.
                if (this.ToolDragPointInfo.VToolContainingInsertionPoint != null && !this.ToolDragPointInfo.IsOverNoDropZone)
                {
                    bool insertAtFarEnd = this.ToolDragPointInfo.DrawInsertionPointAtFarEnd;
                    ToolsCollectionBase targetCollection = this.ToolDragPointInfo.VToolContainingInsertionPoint.ParentCollection;

                    int insertIndex;
                    // An insertion point that is not a real tool, or is the new-tool placeholder,
                    // appends to the end of the collection.
                    if (!this.ToolDragPointInfo.VToolContainingInsertionPoint.IsTool
                        || this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool is NewToolPlaceHolderTool)
                        insertIndex = targetCollection.Count;
                    else
                        insertIndex = targetCollection.IndexOf(this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool);

                    // Drawing the insertion mark at the far end means after the target. A target
                    // at index 3 gives 4.
                    if (insertAtFarEnd)
                        insertIndex++;

                    PopupMenuTool draggedMenuTool = this.ToolBeingDragged as PopupMenuTool;
                    // Dropping a popup menu tool into its own Tools collection is ignored.
                    bool droppedIntoOwnMenu = draggedMenuTool != null && object.ReferenceEquals(draggedMenuTool.Tools, targetCollection);

                    if (!droppedIntoOwnMenu && targetCollection != null)
                    {
                        // A drop back into the source collection is handled as a reorder.
                        if (object.ReferenceEquals(sourceCollection, targetCollection))
                        {
                            int currentIndex = sourceCollection.IndexOf(this.toolBeingDragged);
                            // Moving forward counts the gap the tool leaves behind. A tool at 1
                            // with insertIndex 4 lands at 3; a tool at 5 with insertIndex 2 lands
                            // at 2.
                            int newIndex = currentIndex >= insertIndex ? insertIndex : insertIndex - 1;

                            // Within its own collection, a tool that does not allow multiple
                            // instances is always moved, even with Control held.
                            if (!this.toolBeingDragged.AllowMultipleInstancesResolved)
                                isMove = true;

                            ToolBase insertionTool = this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool;
                            if (insertionTool != null)
                            {
                                // The dragged tool takes the target's ButtonGroup, compared
                                // without regard to case.
                                string targetButtonGroup = insertionTool.InstanceProps.ButtonGroup;
                                string sourceButtonGroup = this.toolBeingDragged.InstanceProps.ButtonGroup;
                                if (string.Compare(targetButtonGroup, sourceButtonGroup, true) != 0)
                                    this.toolBeingDragged.InstanceProps.ButtonGroup = targetButtonGroup;
                            }

                            // A move only changes the index; a copy inserts another instance at
                            // insertIndex.
                            if (isMove)
                                sourceCollection.ChangeIndexOf(this.toolBeingDragged, newIndex);
                            else
                                targetCollection.InternalInsertAt(this.toolBeingDragged, insertIndex, false);

                            dragCompleted = true;
                            dragAction = isMove ? ToolDragAction.Move : ToolDragAction.Copy;
                            // For a copy, the reported tool is the new instance at insertIndex
                            // rather than the dragged one.
                            resultTool = isMove ? this.toolBeingDragged : targetCollection[insertIndex];

                            // Dropping in front of a tool that starts a group moves the group
                            // start onto the dropped tool, so the group keeps starting at its
                            // first item.
                            if (this.ToolDragPointInfo.VToolContainingInsertionPoint.IsTool
                                && !this.ToolDragPointInfo.DrawInsertionPointAtFarEnd
                                && this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool.IsFirstInGroupResolved)
                            {
                                if (this.DesignMode)
                                {
                                    targetCollection[newIndex].InstanceProps.IsFirstInGroup = true;
                                    this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool.InstanceProps.IsFirstInGroup = false;
                                }
                                else
                                {
                                    targetCollection[newIndex].CustomizedIsFirstInGroup = DefaultableBoolean.True;
                                    this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool.CustomizedIsFirstInGroup = DefaultableBoolean.False;
                                }
                            }

                            // The dropdown contents of the collection are rebuilt so the new order
                            // shows.
                            RefreshToolCollectionDropDownContents(sourceCollection);
                            this.ToolBeingCustomized = targetCollection[isMove ? newIndex : insertIndex];
                        }
                        else
                        {
                            // Dropping into a different collection always inserts; for a move, the
                            // source instance is removed only afterwards.
                            bool insertSucceeded = true;
                            try
                            {
                                // InternalInsertAt returns the index actually used, which replaces
                                // insertIndex for the lookups below.
                                insertIndex = targetCollection.InternalInsertAt(this.toolBeingDragged, insertIndex, false);
                            }
                            catch (Exception ex)
                            {
                                insertSucceeded = false;
                                // A failed insert shows its message, sets no result, fires no
                                // event and leaves the source collection untouched.
                                UltraMessageBoxManager.Show(
                                    ex.Message,
                                    SR.GetString("DragToolErrorTitle"),
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Exclamation);
                            }

                            if (insertSucceeded)
                            {
                                dragCompleted = true;
                                dragAction = isMove ? ToolDragAction.Move : ToolDragAction.Copy;
                                resultTool = targetCollection[insertIndex];

                                // The same group-start hand-off as in the reorder case, applied at
                                // the index where the tool was inserted.
                                if (this.ToolDragPointInfo.VToolContainingInsertionPoint.IsTool
                                    && !this.ToolDragPointInfo.DrawInsertionPointAtFarEnd
                                    && this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool.IsFirstInGroupResolved)
                                {
                                    if (this.DesignMode)
                                    {
                                        targetCollection[insertIndex].InstanceProps.IsFirstInGroup = true;
                                        this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool.InstanceProps.IsFirstInGroup = false;
                                    }
                                    else
                                    {
                                        targetCollection[insertIndex].CustomizedIsFirstInGroup = DefaultableBoolean.True;
                                        this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool.CustomizedIsFirstInGroup = DefaultableBoolean.False;
                                    }
                                }

                                RefreshToolCollectionDropDownContents(targetCollection);
                                this.ToolBeingCustomized = targetCollection[insertIndex];

                                // The button group is set on the inserted instance, not on the
                                // dragged source tool.
                                ToolBase insertionTool = this.ToolDragPointInfo.VToolContainingInsertionPoint.Tool;
                                if (insertionTool != null)
                                {
                                    string targetButtonGroup = insertionTool.InstanceProps.ButtonGroup;
                                    string insertedButtonGroup = this.ToolBeingCustomized.InstanceProps.ButtonGroup;
                                    if (string.Compare(targetButtonGroup, insertedButtonGroup, true) != 0)
                                        this.ToolBeingCustomized.InstanceProps.ButtonGroup = targetButtonGroup;
                                }

                                // For a move, the source instance is removed only when the tool
                                // allows multiple instances.
                                if (isMove && sourceCollection != null && this.toolBeingDragged.AllowMultipleInstancesResolved)
                                {
                                    sourceCollection.RemoveHelper(this.toolBeingDragged, false, true);
                                    RefreshToolCollectionDropDownContents(sourceCollection);
                                }
                            }
                        }
                    }
                }
                else if (!this.toolDragIsPending && isMove && sourceCollection != null)
                {
                    dragCompleted = true;
                    dragAction = ToolDragAction.Remove;
                    resultTool = this.toolBeingDragged;
                    sourceCollection.RemoveHelper(this.toolBeingDragged, false, true);
                    RefreshToolCollectionDropDownContents(sourceCollection);
                }
            }

            // When the dragged tool belongs to no collection after the drop, the customize dialog
            // is told that no tool is selected.
            if (this.toolBeingDragged.ParentCollection == null && this.Customizing && this.CustomizeDialog != null)
                this.CustomizeDialog.OnNewCustomizeToolSelected(null, System.Windows.Forms.Control.MousePosition);

            // The drag fields are cleared before the event, so AfterToolDragEnd handlers find no
            // tool drag in progress.
            this.toolBeingDragged = null;
            this.toolDragPointInfo = null;

            // A still-pending drag means the mouse was released inside the start tolerance. That
            // counts as a click, which exits customize mode when the dialog is a
            // QuickToolCustomizer.
            bool wasDragging = !this.toolDragIsPending;
            this.toolDragIsPending = false;
            this.SetCustomizeDialogCapture(false);

            if (wasDragging)
            {
                if (this.Customizing && this.CustomizeDialog != null)
                    this.CustomizeDialog.DragItemEnd(DragItemType.Tool);
            }
            else if (this.Customizing && this.CustomizeDialog is QuickToolCustomizer)
            {
                this.ExitCustomizeMode(this.CustomizeDialog);
            }

            if (dragCompleted)
            {
                AfterToolDragEventArgs afterDragArgs = new AfterToolDragEventArgs(resultTool, dragAction);
                this.FireEvent(ToolbarEventIds.AfterToolDragEnd, afterDragArgs);
            }

            // Child elements are marked dirty so the toolbars redraw with the new layout.
            this.DirtyChildElements();
        }

        #endregion Tool Dragging

        #region Toolbar Dragging

        /// <summary>
        /// Records the state for a toolbar drag. It returns early when the manager is disabled
        /// outside design mode, when the toolbar cannot be dragged, or when a tool stays in edit
        /// mode.
        /// </summary>
        internal void OnDragToolbarBegin(UltraToolbar toolbar, Point toolbarDragOffset)
        {
            if (!this.Enabled && !this.DesignMode)
                return;

            if (toolbar != null && !toolbar.CanBeDragged)
                return;

            // Cached location snapshots of every dock area are discarded before the drag begins.
            if (this.dockAreas != null)
            {
                for (int i = 0; i < this.dockAreas.Length; i++)
                {
                    if (this.dockAreas[i] != null)
                        this.dockAreas[i].ClearLocationSnaphot();
                }
            }

            toolbar.ClearRelativeHiddenToolbars();

            // The form is activated and the active tool cleared first. If a tool is still in edit
            // mode after that, no drag field is set and no drag begins.
            if (!this.IsFormActiveInternal)
                this.ActivateFormInternal();

            this.InternalSetActiveTool(null, true, true, true);

            if (this.IsInEditMode)
                return;

            // The three capture points start equal. toolbarCapturePoint later follows the floating
            // window, toolbarLastDragPoint filters repeated points, and originalCapturePoint
            // anchors the start thresholds.
            this.toolbarDragOffset = toolbarDragOffset;
            this.toolbarBeingDragged = toolbar;
            this.toolbarCapturePoint = System.Windows.Forms.Control.MousePosition;
            this.toolbarLastDragPoint = this.toolbarCapturePoint;
            this.originalCapturePoint = this.toolbarCapturePoint;
            this.toolbarDragTypeFourWay = true;
            // A docked toolbar starts pending until the pointer moves far enough; a floating one
            // drags at once, so drag start is notified at the end of this method.
            this.toolbarDragTypePending = toolbar.DockedPosition != DockedPosition.Floating;
            this.toolbarDragStartDragEventFired = false;
            this.floatingWindowBeingDragged = this.GetFloatingWindow(toolbar);

            if (this.Customizing && this.customizeDialog != null)
                this.SetCustomizeDialogCapture(true);

            if (this.floatingWindowBeingDragged != null)
                this.floatingWindowBeingDragged.OnFloatingToolbarFadeTimer();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeAll;

            UltraToolbarsDockArea dockArea = this.GetToolbarDockArea(toolbar);
            if (dockArea != null)
                dockArea.ReparentContainedControls(toolbar, true);

            // The docked target position is kept so OnDragToolbarEnd can restore it if the toolbar
            // ends up floating; -1 marks a toolbar that began floating.
            if (toolbar.DockedPosition != DockedPosition.Floating)
                this.holdToolbarTargetPositionInDockRow = toolbar.TargetPositionInDockedRow;
            else
                this.holdToolbarTargetPositionInDockRow = -1;

            if (!this.toolbarDragTypePending)
                this.NotifyToolbarDragStart();
        }

        /// <summary>
        /// Wraps each move in graphics caching. The reentrancy flag is restored to its previous
        /// value rather than to false, so nested calls keep the outer state, and caching ends in
        /// finally even if the helper throws.
        /// </summary>
        internal void OnDragToolbarMove()
        {
            bool wasInOnDragToolbarMove = this.isInOnDragToolbarMove;
            this.isInOnDragToolbarMove = true;
            try
            {
                DrawUtility.BeginGraphicsCaching();
                this.OnDragToolbarMoveHelper();
            }
            finally
            {
                this.isInOnDragToolbarMove = wasInOnDragToolbarMove;
                DrawUtility.EndGraphicsCaching();
            }
        }

        /// <summary>
        /// Calls to this method are compiled only into DEBUG builds. For each dock area it counts
        /// the visible toolbars at that position and the toolbars held in its rows.
        /// </summary>
        [Conditional("DEBUG")]
        private void VerifyDockedRows()
        {
            if (this.dockAreas == null)
                return;

            foreach (UltraToolbarsDockArea dockArea in this.dockAreas)
            {
                if (dockArea == null)
                    continue;

                int visibleToolbarCount = 0;
                foreach (UltraToolbar toolbar in this.Toolbars)
                {
                    if (toolbar.VisibleResolved && toolbar.DockedPosition == dockArea.DockedPosition)
                        visibleToolbarCount++;
                }

                int toolbarsInRowsCount = 0;
                foreach (DockRow dockRow in dockArea.DockRows)
                    toolbarsInRowsCount += dockRow.Toolbars.Count;
            }
        }

        /// <summary>
        /// Compiled only into DEBUG builds. It walks each dock area's toolbars and the cached
        /// toolbar positions of its rows.
        /// </summary>
        [Conditional("DEBUG")]
        private void OutputDockedRowState(string message)
        {
            if (this.dockAreas == null)
                return;

            foreach (UltraToolbarsDockArea dockArea in this.dockAreas)
            {
                int toolbarCount = 0;
                foreach (UltraToolbar toolbar in this.Toolbars)
                {
                    if (toolbar.DockedPosition == dockArea.DockedPosition)
                        toolbarCount++;
                }

                for (int rowIndex = 0; rowIndex < dockArea.DockRows.Count; rowIndex++)
                {
                    DockRow dockRow = dockArea.DockRows[rowIndex];
                    Rectangle[] toolbarPositions = dockRow.CachedToolbarPositions;
                }
            }
        }

        /// <summary>
        /// Moves the dragged toolbar for the current pointer position. It settles pending and
        /// resize-only modes, picks a dock area, row and column or floating, repositions the
        /// toolbar and raises Docked or Undocked when its position changes.
        /// </summary>
        private void OnDragToolbarMoveHelper()
        {
            if (this.toolbarBeingDragged == null)
                return;

            Point dragPoint = System.Windows.Forms.Control.MousePosition;

            // Keep the drag point within the working area of the screen.
            System.Windows.Forms.Screen screen = Utilities.ScreenFromPoint(dragPoint);
            if (screen != null)
            {
                Rectangle workingArea = screen.WorkingArea;
                workingArea.Inflate(-5, -5);
                if (!workingArea.Contains(dragPoint))
                {
                    dragPoint.X = Math.Min(Math.Max(workingArea.Left, dragPoint.X), workingArea.Right);
                    dragPoint.Y = Math.Min(Math.Max(workingArea.Top, dragPoint.Y), workingArea.Bottom);
                }
            }

            // Control inverts the state: a docked toolbar dragged with Control held is treated as
            // floating, and a floating one as docked.
            bool floatsWhileDragging;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0)
                floatsWhileDragging = this.toolbarBeingDragged.DockedPosition != DockedPosition.Floating;
            else
                floatsWhileDragging = this.toolbarBeingDragged.DockedPosition == DockedPosition.Floating;

            // Repeated points are ignored only for toolbars that stay docked; floating ones are
            // processed on every call.
            if (!floatsWhileDragging)
            {
                if (dragPoint == this.toolbarCapturePoint)
                    return;
                if (dragPoint == this.toolbarLastDragPoint)
                    return;
            }

            this.toolbarLastDragPoint = dragPoint;

            // The pending square is 8 double-click sizes wide and centered on the original point.
            // A double-click size of 4x4 gives a 32x32 square, so the pointer must move about 16
            // pixels.
            if (this.toolbarDragTypePending)
            {
                Size doubleClickSize = ScaledSystemInformation.GetDoubleClickSize(this.DockWithinContainer);
                Rectangle pendingRect = new Rectangle(
                    this.originalCapturePoint.X - 4 * doubleClickSize.Width,
                    this.originalCapturePoint.Y - 4 * doubleClickSize.Height,
                    8 * doubleClickSize.Width,
                    8 * doubleClickSize.Height);

                if (!pendingRect.Contains(dragPoint))
                {
                    this.toolbarDragTypePending = false;
                    this.NotifyToolbarDragStart();

                    // The drag checks whether any toolbar in the dragged toolbar's row has bumped
                    // tools, which means the row is crowded.
                    bool toolsHaveBeenBumped = false;
                    UltraToolbarsDockArea currentDockArea = this.toolbarBeingDragged.UIElement.Control as UltraToolbarsDockArea;
                    if (currentDockArea != null && this.toolbarBeingDragged.DockedRow < currentDockArea.DockRows.Count)
                    {
                        DockRow dockRow = currentDockArea.DockRows[this.toolbarBeingDragged.DockedRow];
                        if (dockRow.Toolbars.Count > 1)
                        {
                            for (int i = 0; i < dockRow.Toolbars.Count; i++)
                            {
                                UltraToolbarBase rowToolbar = dockRow.Toolbars[i];
                                if (rowToolbar != null && rowToolbar.ToolsHaveBeenBumped)
                                {
                                    toolsHaveBeenBumped = true;
                                    break;
                                }
                            }
                        }
                    }

                    // Within a crowded row a drag along the row only resizes the row's toolbars.
                    if (toolsHaveBeenBumped)
                    {
                        // In a crowded row, a drag that stays within one double-click size plus 1
                        // across the row turns off four-way mode. The toolbar then stays in its
                        // current dock area and only moves along its row, with a size cursor.
                        if (this.toolbarBeingDragged.IsVertical)
                        {
                            if (Math.Abs(this.originalCapturePoint.X - dragPoint.X) <= doubleClickSize.Width + 1)
                            {
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeNS;
                                this.toolbarDragTypeFourWay = false;
                            }
                        }
                        else if (Math.Abs(this.originalCapturePoint.Y - dragPoint.Y) <= doubleClickSize.Height + 1)
                        {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeWE;
                            this.toolbarDragTypeFourWay = false;
                        }
                    }
                }
            }

            // StartDrag fires once the pointer leaves the 2x2 square around the original point.
            // For (50,50) the square holds 49 and 50, so (51,50) fires it; the flag keeps it to
            // one event per drag.
            if (!this.toolbarDragStartDragEventFired)
            {
                Size startDragSize = new Size(1, 1);
                Rectangle startDragRect = new Rectangle(
                    this.originalCapturePoint.X - startDragSize.Width,
                    this.originalCapturePoint.Y - startDragSize.Height,
                    2 * startDragSize.Width,
                    2 * startDragSize.Height);

                if (!startDragRect.Contains(dragPoint))
                {
                    this.FireEvent(ToolbarEventIds.ToolbarModified, new ToolbarModifiedEventArgs(this.toolbarBeingDragged, ToolbarChangeType.StartDrag));
                    this.toolbarDragStartDragEventFired = true;
                }
            }

            // With Control held there is no target and the toolbar floats. In four-way mode the
            // target is the dock area under the pointer; otherwise it is the toolbar's current
            // area.
            UltraToolbarsDockArea targetDockArea;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0)
                targetDockArea = null;
            else if (this.toolbarDragTypeFourWay)
                targetDockArea = this.DockAreaFromDragPoint(dragPoint);
            else
                targetDockArea = this.GetToolbarDockArea(this.toolbarBeingDragged);

            int dockRowIndex = 0;
            int dockColumnIndex = 0;
            bool canDock = false;

            if (targetDockArea != null)
            {
                // Staying in the same dock position is always allowed. Another position ends the
                // pending state and depends on that side's AllowDock setting; a position outside
                // the four sides leaves canDock false.
                if (targetDockArea.DockedPosition == this.toolbarBeingDragged.DockedPosition)
                {
                    canDock = true;
                }
                else
                {
                    if (this.toolbarDragTypePending)
                        this.NotifyToolbarDragStart();
                    this.toolbarDragTypePending = false;

                    if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0)
                    {
                        canDock = false;
                    }
                    else
                    {
                        switch (targetDockArea.DockedPosition)
                        {
                            case DockedPosition.Top:
                                canDock = this.toolbarBeingDragged.SettingsResolved.AllowDockTopResolved;
                                break;
                            case DockedPosition.Bottom:
                                canDock = this.toolbarBeingDragged.SettingsResolved.AllowDockBottomResolved;
                                break;
                            case DockedPosition.Left:
                                canDock = this.toolbarBeingDragged.SettingsResolved.AllowDockLeftResolved;
                                break;
                            case DockedPosition.Right:
                                canDock = this.toolbarBeingDragged.SettingsResolved.AllowDockRightResolved;
                                break;
                        }
                    }
                }
            }

            DockedPosition originalDockedPosition = this.toolbarBeingDragged.DockedPosition;
            bool insertNewRow = false;
            DockedPosition targetDockedPosition;

            if (targetDockArea != null && canDock)
            {
                // Both the client point and the screen point are shifted back by the offset given
                // when the drag began.
                Point clientDragPoint = targetDockArea.PointToClient(dragPoint);
                Point screenDragPoint = dragPoint;
                clientDragPoint.Offset(-this.toolbarDragOffset.X, -this.toolbarDragOffset.Y);
                screenDragPoint.Offset(-this.toolbarDragOffset.X, -this.toolbarDragOffset.Y);

                if (this.toolbarDragTypeFourWay)
                {
                    // A row index of -1 or a new row puts the toolbar in column 0; otherwise the
                    // column comes from the screen point within that row.
                    dockRowIndex = targetDockArea.DockRowIndexFromDragPoint(dragPoint, this.toolbarBeingDragged, this.toolbarBeingDragged.DockedRow, out insertNewRow);

                    if (dockRowIndex == -1 || insertNewRow)
                        dockColumnIndex = 0;
                    else
                        dockColumnIndex = targetDockArea.DockColumnIndexFromDragPoint(
                            this.toolbarBeingDragged,
                            screenDragPoint,
                            dockRowIndex,
                            this.toolbarBeingDragged.DockedRow,
                            this.toolbarBeingDragged.DockedColumn);

                    // Any change of row or column ends the pending state and drops the dock area's
                    // cached location snapshot.
                    bool positionChanged = dockRowIndex != this.toolbarBeingDragged.DockedRow
                        || dockColumnIndex != this.toolbarBeingDragged.DockedColumn;

                    if (positionChanged || insertNewRow)
                    {
                        if (this.toolbarDragTypePending)
                            this.NotifyToolbarDragStart();
                        this.toolbarDragTypePending = false;
                        targetDockArea.ClearLocationSnaphot();
                    }
                }
                else
                {
                    dockRowIndex = this.toolbarBeingDragged.DockedRow;
                    dockColumnIndex = this.toolbarBeingDragged.DockedColumn;
                }

                targetDockedPosition = targetDockArea.DockedPosition;

                // The target position runs along the row's axis, in dock area client coordinates:
                // Y for vertical toolbars, X for horizontal ones.
                if (this.toolbarBeingDragged.IsVertical)
                    this.toolbarBeingDragged.TargetPositionInDockedRow = clientDragPoint.Y;
                else
                    this.toolbarBeingDragged.TargetPositionInDockedRow = clientDragPoint.X;

                // Row metrics are recalculated only when the row index falls within the dock
                // area's rows.
                DockRow targetDockRow = dockRowIndex < 0 || dockRowIndex >= targetDockArea.DockRows.Count
                    ? null
                    : targetDockArea.DockRows[dockRowIndex];
                if (targetDockRow != null)
                    targetDockRow.CalculateMetrics();
            }
            else
            {
                // Leaving a docked position ends the pending state. If floating is not allowed,
                // the method returns and the toolbar stays where it is.
                if (this.toolbarBeingDragged.DockedPosition != DockedPosition.Floating)
                {
                    if (this.toolbarDragTypePending)
                        this.NotifyToolbarDragStart();
                    this.toolbarDragTypePending = false;

                    if (!this.toolbarBeingDragged.SettingsResolved.AllowFloatingResolved)
                        return;
                }

                targetDockedPosition = DockedPosition.Floating;
            }

            // Once the toolbar is docked, InitialDockPending is cleared.
            if (this.toolbarBeingDragged != null
                && this.toolbarBeingDragged.DockedPosition != DockedPosition.Floating
                && this.toolbarBeingDragged.InitialDockPending)
            {
                this.toolbarBeingDragged.InitialDockPending = false;
            }

            // The toolbar is repositioned on every processed move, not only at the end of the
            // drag.
            this.RepositionToolbar(this.toolbarBeingDragged, targetDockedPosition, dockRowIndex, dockColumnIndex, insertNewRow, false);

            // Update forces the dock area to repaint at once, so the drag shows without waiting
            // for the message queue.
            if (targetDockArea != null)
                targetDockArea.Update();

            if (this.toolbarBeingDragged != null)
            {
                // When the resulting position differs from the requested one, the design
                // environment is notified in design mode.
                if (this.toolbarBeingDragged.DockedPosition != targetDockedPosition
                    || this.toolbarBeingDragged.DockedRow != dockRowIndex
                    || this.toolbarBeingDragged.DockedColumn != dockColumnIndex)
                {
                    if (this.IsDesignMode)
                        this.NotifyDesignEnvironmentOfChange();
                }
            }

            // The floating window moves by the pointer's change since toolbarCapturePoint, which
            // then advances. From a capture point of (100,100), a pointer at (110,95) moves the
            // window by (+10,-5) and the capture point becomes (110,95).
            if (this.toolbarBeingDragged != null
                && this.toolbarBeingDragged.DockedPosition == DockedPosition.Floating
                && this.floatingWindowBeingDragged != null)
            {
                this.floatingWindowBeingDragged.OnFloatingToolbarFadeTimer();

                Point floatingLocation = this.floatingWindowBeingDragged.Location;
                floatingLocation.Offset(dragPoint.X - this.toolbarCapturePoint.X, dragPoint.Y - this.toolbarCapturePoint.Y);
                this.toolbarCapturePoint.Offset(dragPoint.X - this.toolbarCapturePoint.X, dragPoint.Y - this.toolbarCapturePoint.Y);
                this.floatingWindowBeingDragged.Location = floatingLocation;
            }

            if (this.toolbarBeingDragged != null)
            {
                // Mouse capture moves to the target dock area, so later moves are delivered there.
                if (targetDockArea != null)
                    this.TransferToolbarDragMouseCapture(targetDockArea);

                // Compared with the position at the start of this call, a change raises Undocked
                // or Docked.
                if (originalDockedPosition != this.toolbarBeingDragged.DockedPosition)
                {
                    ToolbarModifiedEventArgs modifiedArgs;
                    if (this.toolbarBeingDragged.DockedPosition == DockedPosition.Floating)
                        modifiedArgs = new ToolbarModifiedEventArgs(this.toolbarBeingDragged, ToolbarChangeType.Undocked);
                    else
                        modifiedArgs = new ToolbarModifiedEventArgs(this.toolbarBeingDragged, ToolbarChangeType.Docked);

                    this.FireEvent(ToolbarEventIds.ToolbarModified, modifiedArgs);
                }
            }
        }

        /// <summary>
        /// Ends a toolbar drag. Dock area snapshots are cleared even when no toolbar is being
        /// dragged.
        /// </summary>
        internal void OnDragToolbarEnd()
        {
            if (this.dockAreas != null)
            {
                for (int i = 0; i < this.dockAreas.Length; i++)
                {
                    if (this.dockAreas[i] != null)
                        this.dockAreas[i].ClearLocationSnaphot();
                }
            }

            if (this.toolbarBeingDragged == null)
                return;

            FloatingToolbarWindowBase floatingWindow = this.floatingWindowBeingDragged;
            // If the toolbar began floating but ended docked, it is removed from its floating
            // window, which is closed and disposed. floatingWindow is set to null so the steps
            // below skip it.
            if (this.floatingWindowBeingDragged != null)
            {
                if (this.toolbarBeingDragged.DockedPosition != DockedPosition.Floating)
                {
                    this.floatingWindowBeingDragged.DockArea.RemoveToolbar(this.toolbarBeingDragged);
                    this.floatingWindowBeingDragged.Close();
                    this.floatingWindowBeingDragged.Dispose();
                    floatingWindow = null;
                }
                this.floatingWindowBeingDragged = null;
            }

            // A drag that never left the pending state ends here, with no EndDrag event, no saved
            // position and no drag-end notification.
            if (this.toolbarDragTypePending)
            {
                this.toolbarBeingDragged = null;
                if (floatingWindow != null)
                    floatingWindow.OnFloatingToolbarFadeTimer();
                return;
            }

            UltraToolbar toolbar = this.toolbarBeingDragged;
            // A toolbar left floating gets back the docked target position recorded at drag start,
            // unless that value is -1.
            if (toolbar.DockedPosition == DockedPosition.Floating && this.holdToolbarTargetPositionInDockRow > -1)
                toolbar.TargetPositionInDockedRow = this.holdToolbarTargetPositionInDockRow;

            this.toolbarBeingDragged = null;

            UltraToolbarsDockArea dockArea = this.GetToolbarDockArea(toolbar);
            if (dockArea != null)
                dockArea.ReparentContainedControls(toolbar, true);

            // EndDrag is raised only when StartDrag was raised, so the two events come in pairs.
            if (this.toolbarDragStartDragEventFired)
                this.FireEvent(ToolbarEventIds.ToolbarModified, new ToolbarModifiedEventArgs(toolbar, ToolbarChangeType.EndDrag));

            // The final docked position is saved.
            toolbar.SaveDockedPosition();

            if (floatingWindow != null)
            {
                floatingWindow.OnFloatingToolbarFadeTimer();
                // For a toolbar left floating, the window's final location is stored as its
                // floating location.
                toolbar.InternalSetFloatingLocation(floatingWindow.Location);
            }

            this.NotifyToolbarDragEnd();
        }

        #endregion Toolbar Dragging
    }
}
