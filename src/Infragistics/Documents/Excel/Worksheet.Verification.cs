/*
 * Decides whether a cell shift (an insert or delete of cells) may go ahead, and answers with a
 * CellShiftResult. VerifyCellShift runs a fixed series of checks and returns at the first one that
 * fails: data pushed off the sheet's edge, the AutoFilter, tables, merged regions, data tables,
 * array formulas and other blocking values, shapes and cell comments. Only when every check passes
 * does it apply row or column change history. The rest of this part of Worksheet supports editing:
 * format-limit and formula checks, a binary search over the ordered column blocks, region clearing
 * that takes its format from a given row or column, and factories for ChangeInfo descriptors of
 * undoable changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.Sorting;

namespace Infragistics.Documents.Excel
{
	#region Worksheet

	/// <summary>
	/// The Worksheet object represents a single worksheet in a <see cref="Workbook"/>. Every <see cref="Workbook"/> object contains a <see cref="Workbook.Worksheets">collection</see> of all of the Worksheet objects associated with the <see cref="Workbook"/>, each of which represents a specific worksheet.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// You can add values to the cells of your worksheet using the <see cref="Worksheet.Rows"/> or <see cref="Worksheet.Columns"/> properties of your Worksheet object.
	/// </p>
	/// </remarks>
	public partial class Worksheet : Sheet,
		ISortSettingsOwner,
		IWorksheetShapeOwner
	{
        /// <summary>
        /// The three lists and operationOverride are passed unchanged to
        /// VerifyShiftForNonSplittableItem alongside the matching items; the filter, data tables
        /// and non-array blocking values pass null for the list instead. Order matters: every check
        /// that can fail comes before the change-history step at the end, so a failed verification
        /// leaves the rows and columns untouched.
        /// </summary>
        private CellShiftResult VerifyCellShift(CellShiftOperation shiftOperation, List<ArrayFormula> arrayFormulasToShift, List<WorksheetTable> tablesToShift, List<WorksheetMergedCellsRegion> mergedRegionsToShift, ICellShiftOperationOverride operationOverride)
        {
            // The region before and after the shift are compared throughout; their bounding box
            // later limits the blocking-value scan.
            WorksheetRegionAddress oldAddress = shiftOperation.RegionAddressBeforeShift;
            WorksheetRegionAddress newAddress = shiftOperation.RegionAddressAfterShift;

            // verify that nothing used was shifted off the edge of the worksheet
            if (newAddress != oldAddress &&
                (
                    (shiftOperation.IsVertical && Rows.MaxCount - 1 <= newAddress.LastRowIndex && oldAddress.LastRowIndex < newAddress.LastRowIndex) ||
                    (!shiftOperation.IsVertical && Columns.MaxCount - 1 <= newAddress.LastColumnIndex && oldAddress.LastColumnIndex < newAddress.LastColumnIndex)
                ))
            {
                // This block is entered only when the shifted region's last row (or column) now
                // reaches the sheet's last index and has grown. For example, with MaxCount 1048576
                // the limit is 1048575, so moving a region ending at row 1048570 down by 10 gives
                // 1048580 and triggers the check. A delete is allowed only if the deleted cells
                // are trivial; without a deleted region, a negative first index counts as loss of
                // data.
                WorksheetRegionAddress? deletedRegionAddress = shiftOperation.DeletedRegionAddress;

                // if we shifted something off the edge of the worksheet because of a delete
                // then make sure the deleted cells held no data
                if (deletedRegionAddress != null)
                {
                    WorksheetRegionAddress address = deletedRegionAddress.Value;
                    if (this.AreCellsNonTrivial(address.FirstRowIndex, address.LastRowIndex, address.FirstColumnIndex, address.LastColumnIndex, true))
                        return CellShiftResult.ErrorLossOfData;
                }
                else if (newAddress.FirstRowIndex < 0 || newAddress.FirstColumnIndex < 0)
                    return CellShiftResult.ErrorLossOfData;
            }

            // Check the AutoFilter.
            if (null != this._filterSettings.Region)
            {
                // Stays true for any other shift type, so the filter is then always checked.
                bool shiftIntersects = true;

                switch (shiftOperation.ShiftType)
                {
                    case CellShiftType.HorizontalShift:
                        // A horizontal shift counts only if it does not span every row. Inserting
                        // whole columns (rows 0 through MaxCount - 1) gives false, so the filter
                        // check is skipped.
                        shiftIntersects = oldAddress.FirstRowIndex > 0 || oldAddress.LastRowIndex < Rows.MaxCount - 1;
                        break;

                    case CellShiftType.VerticalShift:
                        // Same rule for vertical shifts: a region spanning every column, such as a
                        // whole-row insert, skips the filter check.
                        shiftIntersects = oldAddress.FirstColumnIndex > 0 || oldAddress.LastColumnIndex < Columns.MaxCount - 1;
                        break;
                }

                // The filter is checked against its region's address with no list, so it is never
                // collected for shifting here.
                if (shiftIntersects && !shiftOperation.VerifyShiftForNonSplittableItem<WorksheetFilterSettings>(operationOverride, null, this._filterSettings, this._filterSettings.Region.Address))
                    return CellShiftResult.ErrorSplitFilterArea;
            }

            // Verify for tables-
            foreach (WorksheetTable table in this.Tables)
            {
                // Tables that are being resized are skipped and never block the shift.
                if (!table.IsResizing)
                {
                    if (!shiftOperation.VerifyShiftForNonSplittableItem<WorksheetTable>(operationOverride, tablesToShift, table, table.WholeTableAddress))
                        return CellShiftResult.ErrorSplitTable;
                }
            }

            // verify for merged regions
            foreach (WorksheetMergedCellsRegion mergedRegion in this.MergedCellsRegions)
            {
                if (!shiftOperation.VerifyShiftForNonSplittableItem<WorksheetMergedCellsRegion>(operationOverride, mergedRegionsToShift, mergedRegion, mergedRegion.Address))
                    return CellShiftResult.ErrorSplitMergedRegion;
            }

            foreach (WorksheetDataTable dataTable in this.DataTables)
            {
                // Data tables whose cell address is not valid are skipped.
                var cellsInTableAddress = dataTable.CellsInTableAddress;
                if (cellsInTableAddress.IsValid)
                {
                    if (!shiftOperation.VerifyShiftForNonSplittableItem<WorksheetDataTable>(operationOverride, null, dataTable, cellsInTableAddress))
                        return CellShiftResult.ErrorSplitBlockingValue;
                }
            }

            // verify for arrays and general blocking regions (i.e. datatables)
            int minFirstBlockerRow = Math.Min(oldAddress.FirstRowIndex, newAddress.FirstRowIndex);
            // The scan covers the union of the old and new regions, so every cell the shift moves
            // from or into is inspected.
            int maxLastBlockerRow = Math.Max(oldAddress.LastRowIndex, newAddress.LastRowIndex);
            short minFirstBlockerCol = Math.Min(oldAddress.FirstColumnIndex, newAddress.FirstColumnIndex);
            short maxLastBlockerCol = Math.Max(oldAddress.LastColumnIndex, newAddress.LastColumnIndex);
            // Many cells can belong to one blocking value, such as every cell of an array formula;
            // the set makes sure each owning value is verified only once.
            HashSet<IRegionBlockingValue> blockingValues = new HashSet<IRegionBlockingValue>();

            foreach (WorksheetRow row in this.Rows.GetItemsInRange(minFirstBlockerRow, maxLastBlockerRow))
            {
                // Only rows with cell calc references are scanned; other rows cannot hold blocking
                // components.
                if (row.HasCellCalcReferences)
                {
                    foreach (CellDataContext cellContext in row.GetCellsWithData(minFirstBlockerCol, maxLastBlockerCol, true))
                    {
                        IRegionBlockingSingleCellComponent singleCellComponent = row.GetCellValueRaw(cellContext.ColumnIndex) as IRegionBlockingSingleCellComponent;
                        // Add returns false for an owning value already seen, so later cells of
                        // the same array or block are skipped.
                        if (singleCellComponent != null && singleCellComponent.OwningValue.BlockedRegion != null && blockingValues.Add(singleCellComponent.OwningValue))
                        {
                            WorksheetRegion regionBlock = singleCellComponent.OwningValue.BlockedRegion;

                            ArrayInteriorFormula arrayFml = singleCellComponent as ArrayInteriorFormula;
                            if (arrayFml != null)
                            {
                                // Array formulas are verified by their owning ArrayFormula and
                                // collected into arrayFormulasToShift; any other blocking
                                // component is verified with no list.
                                if (shiftOperation.VerifyShiftForNonSplittableItem<ArrayFormula>(operationOverride, arrayFormulasToShift, arrayFml.ArrayFormula, regionBlock.Address))
                                    continue; // to the next blocking cell
                                else
                                    return CellShiftResult.ErrorSplitBlockingValue;
                            }
                            else
                            {
                                if (!shiftOperation.VerifyShiftForNonSplittableItem<IRegionBlockingSingleCellComponent>(operationOverride, null, singleCellComponent, regionBlock.Address))
                                    return CellShiftResult.ErrorSplitBlockingValue;
                            }

                        }
                    }
                }
            }

            // A shape fails the shift only when it would be deleted by being pushed off the bottom
            // of the sheet.
            foreach (WorksheetShape shape in this.Shapes)
            {
                if (!this.VerifyCellShiftForShape(shape, shiftOperation))
                    return CellShiftResult.ErrorLossOfObject;
            }

            // Cell-owned comments go through the same shape check, so a comment pushed off the
            // bottom also blocks the shift.
            foreach (var comment in this.CellOwnedComments.Values)
            {
                if (!this.VerifyCellShiftForShape(comment, shiftOperation))
                    return CellShiftResult.ErrorLossOfObject;
            }

            // note - because we need to know if anything is going to be lost we perform the
            // test above first - then we know that any initializations beyond this point will
            // succeed
            if (shiftOperation.ShiftAmount != 0)
            {
                // RowInstancesShift picks whether the row or the column collection records the
                // change; a zero shift amount records nothing.
                if (shiftOperation.RowInstancesShift)
                    this.Rows.ApplyChangeHistoryIfNecessary(shiftOperation);
                else
                    this.Columns.ApplyChangeHistoryIfNecessary(shiftOperation);
            }

            return CellShiftResult.Success;
        }

        /// <summary>
        /// Runs ShiftShapeHelper on the shape's current bounds in twips. Its third argument is true
        /// and the out positions are discarded; only the result is used. Returns false only when
        /// the shape shifted, was deleted, and the reason is ShiftedOffWorksheetBottom; any other
        /// deletion reason still counts as success.
        /// </summary>
        private bool VerifyCellShiftForShape(WorksheetShape shape, CellShiftOperation shiftOperation)
        {
            var originalBounds = shape.GetBoundsInTwips();

            WorksheetCellAddress topLeftCell;
            PointF topLeftPosition;
            WorksheetCellAddress bottomRightCell;
            PointF bottomRightPosition;
            ShiftAddressResult shiftResult = shape.ShiftShapeHelper(shiftOperation, originalBounds, true, out topLeftCell, out topLeftPosition, out bottomRightCell, out bottomRightPosition);

            if (shiftResult.DidShift && shiftResult.IsDeleted && shiftResult.DeleteReason == CellShiftDeleteReason.ShiftedOffWorksheetBottom)
                return false;

            return true;
        }

        /// <summary>
        /// All checks add to the same limitErrors for testFormat: columns, rows, merged regions
        /// only when any exist, print options, and finally the base Sheet checks.
        /// </summary>
        internal override void VerifyFormatLimits(FormatLimitErrors limitErrors, WorkbookFormat testFormat)
        {
            this.Columns.VerifyFormatLimits(limitErrors, testFormat);
            this.Rows.VerifyFormatLimits(limitErrors, testFormat);
            
            if (this.HasMergedCellRegions)
                this.MergedCellsRegions.VerifyFormatLimits(limitErrors, testFormat);

            // We need to verify the print options as well
            this.PrintOptions.VerifyFormatLimits(limitErrors, testFormat);

            base.VerifyFormatLimits(limitErrors, testFormat);
        }

        internal void VerifyFormula(Formula formula, WorksheetRow formulaOwnerRow, short formulaOwnerColumnIndex)
        {
            // When the bypass flag is set, no formula is checked at all.
            if (this._bypassFormulaVerification)
                return;

            Workbook workbook = this.Workbook;

            // A worksheet with no workbook skips verification without raising an error.
            if (workbook != null)
                workbook.VerifyFormula(formula, formulaOwnerRow, formulaOwnerColumnIndex);
        }

        #region AddDefaultColumnBlock

        /// <summary>
        /// Builds a block from startIndex through the workbook's last column, using the default
        /// cell format. The block then holds a counted reference to that format. It is appended at
        /// the end of columnBlocks, which BinarySearchForColumnBlock treats as ordered by
        /// FirstColumnIndex.
        /// </summary>
        private WorksheetColumnBlock AddDefaultColumnBlock(short startIndex = 0)
        {
            WorksheetColumnBlock block =
                new WorksheetColumnBlock(startIndex, (short)(this.Workbook.MaxColumnCountInternal - 1), this.Workbook.CellFormats.DefaultElement);
            block.CellFormat.IncrementReferenceCount();
            this.columnBlocks.Add(block);
            return block;
        }

        #endregion  // AddDefaultColumnBlock

        #region BinarySearchForColumnBlock

        /// <summary>
        /// Returns the index of the block that contains columnIndex, or the bitwise complement of
        /// the index where the search ended. A null list gives -1, the same as ~0. Example: blocks
        /// [0-4] and [10-20], column 7: mid 0 does not contain it and 0 - 7 &lt; 0, so low becomes
        /// 1; mid 1 gives 10 - 7 = 3, so high becomes 0; the loop ends and the result is ~1 = -2.
        /// </summary>
        private int BinarySearchForColumnBlock(short columnIndex)
        {
            if (this.columnBlocks == null)
                return -1;

            int low = 0;
            int high = this.columnBlocks.Count - 1;

            while (low <= high)
            {
                // Computing the midpoint from low keeps low + high from overflowing.
                int mid = low + ((high - low) / 2);

                WorksheetColumnBlock block = this.columnBlocks[mid];

                // A null entry moves the upper bound below it, so the search continues only in the
                // lower half.
                if (block == null)
                {
                    high = mid - 1;
                    continue;
                }

                if (block.ContainsColumn(columnIndex))
                    return mid;

                int difference = block.FirstColumnIndex - columnIndex;

                if (difference < 0)
                    low = mid + 1;
                else
                    high = mid - 1;
            }

            return ~low;
        }

        #endregion  // BinarySearchForColumnBlock

        #region ClearCells
        /// <summary>
        /// The initializing format index is read as a row only for vertical shifts; otherwise it is
        /// passed to each row as a column index. indexOfRowOrColumnForOldFormat and the flags are
        /// passed unchanged to WorksheetRow.ClearCells.
        /// </summary>
        private void ClearCells(WorksheetRegionAddress regionAddressToClear,
            bool isInsertingOrDeletingCells, bool isVerticalShift, bool shiftsRows,
            int? indexOfRowOrColumnForInitializingCellFormat, bool useRowFormatForReset, int? indexOfRowOrColumnForOldFormat = null)
        {
            WorksheetRow rowForFormat = null;

            if (indexOfRowOrColumnForInitializingCellFormat != null && isVerticalShift)
                rowForFormat = this.Rows.GetIfCreated((int)indexOfRowOrColumnForInitializingCellFormat);

            // if a row for initializing the cell formatting is specified, then all rows in the specified
            // region use it for the index-relative-format-less clearing behavior, so check for this case
            // first
            if (rowForFormat != null && rowForFormat.Cells.Count > 0)
            {
                // This branch runs when the format row exists and has cells. It walks every row
                // index in the region through the indexer, not just the rows GetItemsInRange
                // returns, so every cleared row takes its format from that row.
                for (int i = regionAddressToClear.FirstRowIndex; i <= regionAddressToClear.LastRowIndex; i++)
                {
                    WorksheetRow row = this.Rows[i];

                    row.ClearCells(regionAddressToClear.FirstColumnIndex,
                        regionAddressToClear.LastColumnIndex,
                        isInsertingOrDeletingCells, rowForFormat, null, useRowFormatForReset, shiftsRows, indexOfRowOrColumnForOldFormat);
                }
            }
            else
            {
                // Only rows returned by GetItemsInRange for the region's row span are cleared
                // here.
                foreach (WorksheetRow row in this.Rows.GetItemsInRange(regionAddressToClear.FirstRowIndex, regionAddressToClear.LastRowIndex))
                {
                    if (isVerticalShift)
                    {
                        // if the entire row instance is not shifting, we need to take
                        // into account any used formatting for reset, if it doesn't
                        // apply, we can apply the row formatting, and in the worst
                        // case, the formatting has already been cleared out
                        row.ClearCells(regionAddressToClear.FirstColumnIndex,
                            regionAddressToClear.LastColumnIndex,
                            isInsertingOrDeletingCells, rowForFormat, null, useRowFormatForReset, shiftsRows, indexOfRowOrColumnForOldFormat);
                    }
                    else
                    {
                        // otherwise, the use the formatting of the column instance specified
                        row.ClearCells(regionAddressToClear.FirstColumnIndex,
                            regionAddressToClear.LastColumnIndex,
                            isInsertingOrDeletingCells, null, indexOfRowOrColumnForInitializingCellFormat, useRowFormatForReset, shiftsRows, indexOfRowOrColumnForOldFormat);
                    }
                }
            }
        }
        #endregion	// ClearCells

        /// <summary>
        /// Passing null to IterateCachedRegions is what cleans the cached regions.
        /// </summary>
        internal void CleanCachedRegions()
        {
            this.IterateCachedRegions(null);
        }

		#region ChangeInfoIterator
		/// <summary>
		/// Wraps a ChangeInfo over CellCommentDeleteChangeContext. The last two constructor
		/// arguments are always null. The optional flags default to undoable, transactional and
		/// needing no permissions.
		/// </summary>
		private static ChangeInfo CreateCellCommentChangeInfo<TValue>(string name, ExcelChangeAction action, Func<CellCommentDeleteChangeContext, TValue> getter, Action<CellCommentDeleteChangeContext, TValue> setter, Action<CellCommentDeleteChangeContext, TValue> setterCore = null, bool isUndoable = true, bool isTransactional = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.None)
		{
			return new ChangeInfo<CellCommentDeleteChangeContext, TValue>(name, action, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional, null, null);
		}

		#region CreateCellChangeInfo
		/// <summary>
		/// Same shape as the comment factory, for CellInsertDeleteChangeContext.
		/// </summary>
		private static ChangeInfo CreateCellChangeInfo<TValue>(string name, ExcelChangeAction action, Func<CellInsertDeleteChangeContext, TValue> getter, Action<CellInsertDeleteChangeContext, TValue> setter, Action<CellInsertDeleteChangeContext, TValue> setterCore = null, bool isUndoable = true, bool isTransactional = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.None)
		{
			return new ChangeInfo<CellInsertDeleteChangeContext, TValue>(name, action, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional, null, null);
		}
		#endregion //CreateCellChangeInfo	
    
		/// <summary>
		/// Same defaults, for hiding and unhiding rows and columns through HideUnhideChangeContext.
		/// </summary>
		private static ChangeInfo CreateHideUnhideRowsAndColumnsChangeInfo<TValue>(string name, ExcelChangeAction action, Func<HideUnhideChangeContext, TValue> getter, Action<HideUnhideChangeContext, TValue> setter, Action<HideUnhideChangeContext, TValue> setterCore = null, bool isUndoable = true, bool isTransactional = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.None)
		{
			return new ChangeInfo<HideUnhideChangeContext, TValue>(name, action, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional, null, null);
		}

		#region CreateResizeItemsChangeInfo
		/// <summary>
		/// Unlike the other factories, this one fixes the action to Worksheet and always makes the
		/// change undoable and transactional; callers cannot override either.
		/// </summary>
		private static ChangeInfo CreateResizeItemsChangeInfo<TValue>(string name, Func<ResizeItemChangeContext, TValue> getter, Action<ResizeItemChangeContext, TValue> setter, Action<ResizeItemChangeContext, TValue> setterCore = null, WorksheetPermissions permissionsRequired = WorksheetPermissions.None)
		{
			return new ChangeInfo<ResizeItemChangeContext, TValue>(name, ExcelChangeAction.Worksheet, getter, setter, setterCore, true, permissionsRequired, true, null, null);
		}
		#endregion //CreateResizeItemsChangeInfo

		#region CreateSharedFormulaGroupChangeInfo
		/// <summary>
		/// Fixes the action to Worksheet, but lets callers override undoability and
		/// transactionality.
		/// </summary>
		private static ChangeInfo CreateSharedFormulaGroupChangeInfo<TValue>(string name, Func<SharedFormulaGroupChangeContext, TValue> getter, Action<SharedFormulaGroupChangeContext, TValue> setter, Action<SharedFormulaGroupChangeContext, TValue> setterCore = null, bool isUndoable = true, bool isTransactional = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.None)
		{
			return new ChangeInfo<SharedFormulaGroupChangeContext, TValue>(name, ExcelChangeAction.Worksheet, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional, null, null);
		}
		#endregion //CreateSharedFormulaGroupChangeInfo

		#region CreateSharedFormulasShiftChangeInfo
		/// <summary>
		/// This is the only factory whose isTransactional defaults to false; shared-formula shift
		/// changes are non-transactional unless the caller asks otherwise.
		/// </summary>
		private static ChangeInfo CreateSharedFormulasShiftChangeInfo<TValue>(string name, Func<SharedFormulasShiftChangeContext, TValue> getter, Action<SharedFormulasShiftChangeContext, TValue> setter, Action<SharedFormulasShiftChangeContext, TValue> setterCore = null, bool isUndoable = true, bool isTransactional = false, WorksheetPermissions permissionsRequired = WorksheetPermissions.None)
		{
			return new ChangeInfo<SharedFormulasShiftChangeContext, TValue>(name, ExcelChangeAction.Worksheet, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional, null, null);
		}
		#endregion //CreateSharedFormulasShiftChangeInfo
		#endregion // ChangeInfoIterator
	}

	#endregion // Worksheet
}
