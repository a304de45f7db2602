/*
 * Resizes column and row ranges, hides them when the requested size is zero, adjusts regions
 * around merged cells and keeps per-cell tracking sets in step with removed cells. A resize is
 * applied inside a fixed bracket: resize notifications are suspended, the change record is opened
 * with OnBeforeChange, the resize info is set and undo unit creation is blocked, each block or row
 * is updated, and then all of these are undone in reverse before OnChangeProcessed and
 * OnAfterChange run. Vertical cell rotation is likewise wrapped between the shift begin and end
 * calls and a final cleanup.
 */
namespace Infragistics.Documents.Excel
{
    using Infragistics.Documents.Excel.Sorting;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    /// <summary>
    ///   <para>Workbook object that represents a worksheet.</para>
    /// </summary>
    ///
    /// <remarks>
    ///   <para class="body">
    ///    The Worksheet class is used to define the properties and methods
    ///    of a worksheet.
    ///   </para>
    /// </remarks>
    ///
    /// <seealso cref="Worksheets"/>
    /// <seealso cref="Workbook"/>
    /// <seealso cref="Column"/>
    /// <seealso cref="Row"/>
    /// <seealso cref="IWorksheetCellRange"/>
    /// <seealso cref="IWorksheetRowRange"/>
    /// <seealso cref="IWorksheetColumnRange"/>
    public partial class Worksheet : Sheet, IWorksheetShapeOwner, ISheetProvider, ISortSettingsOwner, IWorkbookProvider, IWorksheetProvider
    {
        /// <summary>
        /// Shrinks the range so that no merged region straddles its edge. Each region that overlaps
        /// the range without lying fully inside it pushes the overlapped edge just past the region.
        /// Example: range rows 0-9, columns 0-4, with a merged region at rows 8-12, columns 1-2.
        /// The region's last row 12 is greater than 9, so the last row becomes 8-1=7, and the range
        /// ends as rows 0-7, columns 0-4.
        /// </summary>
        internal void ReduceRangeForIntersectingMergedCells(ref WorksheetRegionAddress range)
        {
            if (this.HasMergedCellRegions)
            {
                foreach (WorksheetMergedCellsRegion msc in this.MergedCellsRegions)
                {
                    WorksheetRegionAddress mergedCellRegion = msc.Address;

                    if (mergedCellRegion.IntersectsWith(range) && !range.Contains(mergedCellRegion))
                    {
                        short firstColIdx = range.FirstColumnIndex;
                        int firstRowIdx = range.FirstRowIndex;
                        short lastColIdx = range.LastColumnIndex;
                        int lastRowIdx = range.LastRowIndex;

                        // A region that starts left of the range moves the range's first column to
                        // one past the region's last column; the three checks below handle the
                        // other edges the same way.
                        if (mergedCellRegion.FirstColumnIndex < firstColIdx)
                        {
                            firstColIdx = (short)(mergedCellRegion.LastColumnIndex + 1);
                        }
                        if (mergedCellRegion.FirstRowIndex < firstRowIdx)
                        {
                            firstRowIdx = mergedCellRegion.LastRowIndex + 1;
                        }
                        if (mergedCellRegion.LastColumnIndex > lastColIdx)
                        {
                            lastColIdx = (short)(mergedCellRegion.FirstColumnIndex - 1);
                        }
                        if (mergedCellRegion.LastRowIndex > lastRowIdx)
                        {
                            lastRowIdx = mergedCellRegion.FirstRowIndex - 1;
                        }

                        // If the merged area is inside of the range then we have to default to an invalid range.
                        //
                        if (firstColIdx > lastColIdx || firstRowIdx > lastRowIdx)
                        {
                            // Example: range rows 0-9, columns 2-4, and a merged region at rows
                            // 5-12, columns 0-9. The first column becomes 10, the last column
                            // becomes -1 and the last row becomes 4, so the column bounds cross
                            // and the result is invalid.
                            range = WorksheetRegionAddress.InvalidReference;
                            return;
                        }

                        // The reduced range replaces the parameter at once, so later regions in
                        // the loop are tested against it. Regions already visited are not checked
                        // again.
                        range = new WorksheetRegionAddress(firstRowIdx, lastRowIdx, firstColIdx, lastColIdx);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false without a lookup when the set is null or empty. The row is fetched only if
        /// it was already created, so removing an entry never allocates a row.
        /// </summary>
        internal bool RemoveCellWithInvalidValueCircle(int rowIndex, short columnIndex)
        {
            if (_cellsWithInvalidValueCircles != null && _cellsWithInvalidValueCircles.Count > 0)
            {
                WorksheetRow row = this.Rows.GetIfCreated(rowIndex);
                return Utilities.RemoveCell(_cellsWithInvalidValueCircles, row, columnIndex);
            }

            return false;
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method, along with their argument
        /// evaluation, are compiled only where DATA_VALIDATION_UI is defined.
        /// </summary>
        [Conditional("DATA_VALIDATION_UI")]
        internal void RemoveDisconnectedCellsWithInvalidCircles()
        {
            Utilities.RemoveDisconnectedCells(_cellsWithInvalidValueCircles);
        }

        /// <summary>
        /// Drops entries in the visited hyperlink set whose cells are no longer connected to the
        /// sheet.
        /// </summary>
        internal void RemoveDisconnectedVisitedHyperlinks()
        {
            Utilities.RemoveDisconnectedCells(_visitedHyperlinkCells);
        }

        /// <summary>
        /// Deletes every merged region that touches the range, even one that only partly overlaps
        /// it, except regions in regionsToSkip. A null skip set means none are kept.
        /// </summary>
        internal void RemoveIntersectingMergedCellRegions(WorksheetRegionAddress range, HashSet<WorksheetMergedCellsRegion> regionsToSkip = null)
        {
            if (this.HasMergedCellRegions)
            {
                // The loop runs backwards so that RemoveAt(i) never shifts the index of a region
                // that has not been visited yet.
                for (int i = this.MergedCellsRegions.Count - 1; i >= 0; i--)
                {
                    WorksheetMergedCellsRegion region = this.mergedCells[i];

                    if (regionsToSkip != null && regionsToSkip.Contains(region))
                        continue;

                    if (range.IntersectsWith(region.Address))
                    {
                        this.mergedCells.RemoveAt(i);
                    }
                }
            }
        }

        internal void RemoveVisitedHyperlink(WorksheetRow row, short columnIndex)
        {
            Utilities.RemoveCell(_visitedHyperlinkCells, row, columnIndex);
        }

        /// <summary>
        /// A width of zero hides each range, with count = last - first + 1; for example, range 3-5
        /// hides 3 columns starting at 3. Any other width is turned into resize states and applied
        /// with no previous resize info, so a new WorksheetResizeInfo is created.
        /// </summary>
        internal void ResizeColumns(List<IndexRange> columnRanges, int newWidth)
        {
            if (newWidth == 0)
            {
                foreach (IndexRange range in columnRanges)
                    this.HideColumns(range.FirstIndex, range.LastIndex - range.FirstIndex + 1);
            }
            else
            {
                List<WorksheetElementResizeState> elementStates =
                    WorksheetElementResizeContext.CreateResizeChanges(columnRanges, newWidth, 65535);

                this.ResizeColumnsImpl(elementStates, null);
            }
        }

        /// <summary>
        /// With a non-null oldResizeInfo, that info is reused and notifications are only suspended.
        /// Otherwise, if resize notification is needed, a multi-item change context is built from
        /// the computed width changes before notifications are suspended, and it is closed after
        /// every state is applied so it sees the whole batch.
        /// </summary>
        private void ResizeColumnsImpl(List<WorksheetElementResizeState> newExtents, WorksheetResizeInfo oldResizeInfo)
        {
            bool newIndicesAdded = false;
            List<WorksheetElementResizeState> multiWidthChanges = null;

            WorksheetElementResizeContext multiWidthChangeContext = null;

            if (oldResizeInfo != null)
            {
                // disable any processing of notifications
                this.SetDisableColumnResizeNotifications(true, false);
            }
            else if (this.DoesNeedElementResizeNotification(false))
            {
                if (multiWidthChanges == null)
                    multiWidthChanges = WorksheetElementResizeContext.GetMultiColumnsWidthChanges(this, newExtents, out newIndicesAdded);

                multiWidthChangeContext = WorksheetElementResizeContext.CreateForMultiItemExtentChange(this, multiWidthChanges, false, this.DefaultColumnWidth);
                this.SetDisableColumnResizeNotifications(true, false);
            }

            // Computes the width changes here only when the notification branch above did not
            // compute them, so they are built once.
            if (multiWidthChanges == null)
                multiWidthChanges = WorksheetElementResizeContext.GetMultiColumnsWidthChanges(this, newExtents, out newIndicesAdded);

            // handle undo/redo and autofit initiators here
            ChangeInfo<ResizeItemChangeContext, object> ci = (ChangeInfo<ResizeItemChangeContext, object>)_ChangeInfos[ResizeColumnsID];
            WorksheetResizeInfo resizeInfo = oldResizeInfo ?? new WorksheetResizeInfo();

            ResizeItemChangeContext context = new ResizeItemChangeContext(
                this, multiWidthChanges, false, resizeInfo, newIndicesAdded);

            // The change data is taken before any block is modified. OnAfterChange runs only when
            // this returns non-null.
            object changeData = ci.OnBeforeChange(this.Workbook, this, null);

            // The resize info stays set while the blocks change and is cleared after the loop.
            this.SetResizeInfo(resizeInfo, false);

            // The previous PreventUndoUnitCreation value is saved, not assumed, so the restore
            // below returns the caller's own setting. Blocking it stops the individual block edits
            // from creating undo units of their own.
            bool oldPreventUndoUnitCreation = false;
            if (this.Workbook != null)
            {
                oldPreventUndoUnitCreation = this.Workbook.PreventUndoUnitCreation;
                this.Workbook.PreventUndoUnitCreation = true;
            }

            // split our block as needed so that the range changes
            for (int i = 0; i < newExtents.Count; i++)
            {
                WorksheetElementResizeState cr = newExtents[i];
                // Column indices are held as short in column blocks.
                short firstColIndex = (short)cr.FirstIndex;
                short lastColIndex = (short)cr.LastIndex;

                // get the column block for the first column in the range
                int cbIndex = this.GetColumnBlockIndex(firstColIndex);
                WorksheetColumnBlock columnBlock = this.ColumnBlocks[cbIndex];
                Debug.Assert(columnBlock != null, "No column block");

                // When the block starts before the range, it is split so the range begins a block
                // of its own, and cbIndex moves past the left remainder.
                if (columnBlock.FirstColumnIndex < firstColIndex)
                {
                    this.SplitColumnBlock(firstColIndex, Math.Min(columnBlock.LastColumnIndex, lastColIndex));
                    cbIndex++;
                }

                // The end block is looked up after the first split, because that split can change
                // block indices.
                int endCbIndex = this.GetColumnBlockIndex(lastColIndex);
                columnBlock = this.ColumnBlocks[endCbIndex];
                Debug.Assert(columnBlock != null, "No column block");

                if (columnBlock.LastColumnIndex > lastColIndex)
                {
                    this.SplitColumnBlock(Math.Max(columnBlock.FirstColumnIndex, firstColIndex), lastColIndex);
                }

                Debug.Assert(cbIndex <= endCbIndex, "Bad range");
                // Every block from the first through the last covering the range gets the state's
                // width, custom-width flag and hidden flag.
                for (int  j = cbIndex; j <= endCbIndex; j++)
                {
                    columnBlock = this.columnBlocks[j];
                    Debug.Assert(columnBlock != null, "No column block");
                    columnBlock.Width = cr.Extent;
                    columnBlock.IsCustomWidth = cr.IsCustomExtent;
                    columnBlock.Hidden = cr.IsHidden;
                }

                // After the update, neighbouring blocks at both edges may now match and can be
                // merged back.
                this.TryMergeColumnBlock(lastColIndex);
                this.TryMergeColumnBlock(firstColIndex);
            }

            // Notifications are re-enabled in the same branch that disabled them; the multi-item
            // context is closed only after that.
            if (oldResizeInfo != null)
            {
                this.SetDisableColumnResizeNotifications(false, false);
            }
            else if (multiWidthChangeContext != null)
            {
                this.SetDisableColumnResizeNotifications(false, false);
                multiWidthChangeContext.Close();
            }

            if (this.Workbook != null)
                this.Workbook.PreventUndoUnitCreation = oldPreventUndoUnitCreation;

            this.SetResizeInfo(null, false);

            // The context carrying the computed changes and the resize info is handed to the
            // change record after everything is restored.
            ci.OnChangeProcessed<ResizeItemChangeContext, object>(context, null, null);

            if (changeData != null)
                ci.OnAfterChange(this.Workbook, changeData);
        }

        /// <summary>
        /// Mirrors ResizeColumns for rows: a height of zero hides each range, and any other height
        /// is applied through resize states with a new resize info.
        /// </summary>
        internal void ResizeRows(List<IndexRange> rowRanges, int newHeight)
        {
            if (newHeight == 0)
            {
                foreach (IndexRange range in rowRanges)
                    this.HideRows(range.FirstIndex, range.LastIndex - range.FirstIndex + 1);
            }
            else
            {
                List<WorksheetElementResizeState> elementStates =
                    WorksheetElementResizeContext.CreateResizeChanges(rowRanges, newHeight, 8192);

                this.ResizeRowsImpl(elementStates, null);
            }
        }

        /// <summary>
        /// Uses the same bracket as ResizeColumnsImpl, but it writes height, custom-height and
        /// hidden directly on rows instead of splitting column blocks.
        /// </summary>
        private void ResizeRowsImpl(List<WorksheetElementResizeState> newExtents, WorksheetResizeInfo oldResizeInfo)
        {
            List<WorksheetElementResizeState> multiHeightChanges = null;

            bool newIndicesAdded = false;
            WorksheetElementResizeContext multiHeightChangeContext = null;

            if (oldResizeInfo != null)
            {
                // disable any processing of notifications
                this.SetDisableRowResizeNotifications(true, false);
            }
            else if (this.DoesNeedElementResizeNotification(true))
            {
                if (multiHeightChanges == null)
                    multiHeightChanges = WorksheetElementResizeContext.GetMultiRowsHeightChanges(this, newExtents, out newIndicesAdded);

                multiHeightChangeContext = WorksheetElementResizeContext.CreateForMultiItemExtentChange(this, multiHeightChanges, true, this.DefaultRowHeight);
                this.SetDisableRowResizeNotifications(true, false);
            }

            if (multiHeightChanges == null)
                multiHeightChanges = WorksheetElementResizeContext.GetMultiRowsHeightChanges(this, newExtents, out newIndicesAdded);

            // handle undo/redo and autofit initiators here
            ChangeInfo<ResizeItemChangeContext, object> ci = (ChangeInfo<ResizeItemChangeContext, object>)_ChangeInfos[ResizeRowsID];
            WorksheetResizeInfo resizeInfo = oldResizeInfo ?? new WorksheetResizeInfo();

            ResizeItemChangeContext context = new ResizeItemChangeContext(
                this, multiHeightChanges, true, resizeInfo, newIndicesAdded);

            object changeData = ci.OnBeforeChange(this.Workbook, this, null);

            this.SetResizeInfo(resizeInfo, false);

            bool oldPreventUndoUnitCreation = false;
            if (this.Workbook != null)
            {
                oldPreventUndoUnitCreation = this.Workbook.PreventUndoUnitCreation;
                this.Workbook.PreventUndoUnitCreation = true;
            }

            // apply all the changes
            for (int i = 0; i < newExtents.Count; i++)
            {
                WorksheetElementResizeState cr = newExtents[i];

                // if the first row doesn't exist and we're not specifying a custom
                // height then there's no need to create the range of rows since we'll
                // just end up defaulting those rows we would have created and that could
                // be a waste of memory especially if this is existing workbook
                if (cr.Extent == -1 && !cr.IsCustomExtent && cr.IsHidden == this.DefaultRowHidden)
                {
                    // Only rows that already exist in the range are reset. For example, with rows
                    // 100-200 and only row 150 created, row 150 alone is touched.
                    foreach (WorksheetRow row in this.Rows.GetItemsInRange(cr.FirstIndex, cr.LastIndex))
                    {
                        // An extent of -1 keeps the value -1 after the cast to short.
                        row.HeightInternal = (short)cr.Extent;
                        row.HasCustomHeight = cr.IsCustomExtent;
                        row.HiddenInternal = cr.IsHidden;
                    }
                }
                else
                {
                    // The indexer returns a row for every index, including ones not yet created,
                    // so every row in the range ends up with the new values.
                    for (int rowIndex = cr.FirstIndex; rowIndex <= cr.LastIndex; rowIndex++)
                    {
                        WorksheetRow row = this.Rows[rowIndex];

                        Debug.Assert(row != null, "Null row");

                        row.HeightInternal = (short)cr.Extent;
                        row.HasCustomHeight = cr.IsCustomExtent;
                        row.HiddenInternal = cr.IsHidden;
                    }
                }
            }

            if (oldResizeInfo != null)
            {
                this.SetDisableRowResizeNotifications(false, false);
            }
            else if (multiHeightChangeContext != null)
            {
                // Notifications resume before the context is closed, matching the column path.
                this.SetDisableRowResizeNotifications(false, false);
                multiHeightChangeContext.Close();
            }

            // Restores the caller's undo setting before the resize info is cleared and the change
            // is reported.
            if (this.Workbook != null)
                this.Workbook.PreventUndoUnitCreation = oldPreventUndoUnitCreation;

            this.SetResizeInfo(null, false);
            ci.OnChangeProcessed<ResizeItemChangeContext, object>(context, null, null);

            if (changeData != null)
                ci.OnAfterChange(this.Workbook, changeData);
        }

        /// <summary>
        /// Wraps a vertical rotation of the given rows and columns by shiftAmount as one shift
        /// operation, using the default format for any cells it initializes.
        /// </summary>
        internal WorksheetCellShiftResult RotateCellsVertically(int firstRowIndex, int lastRowIndex, short firstColumnIndex, short lastColumnIndex, int shiftAmount)
        {
            CellShiftOperation operation = new CellShiftOperation(this, CellShiftType.RotateCellsVertically,
                firstRowIndex, lastRowIndex,
                firstColumnIndex, lastColumnIndex, shiftAmount);

            // Shifting a set of "hot" cells (i.e. if the last row is used) invokes a lot of 
            // recalcs. We need to suspend these until the shift completes for perf reasons.
            this.OnOperationWithShiftBegin(true);

            WorksheetCellShiftResult result = this.ShiftCells(operation, CellShiftInitializeFormatType.UseDefaultFormat, null, false);

            // The shift is ended before the final cleanup runs, and the result from ShiftCells is
            // returned unchanged.
            this.OnOperationWithShiftEnd();
            this.ProcessShiftOperationFinalCleanup();

            return result;
        }
    }
}
