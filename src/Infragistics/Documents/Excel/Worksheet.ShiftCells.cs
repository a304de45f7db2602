namespace Infragistics.Documents.Excel
{
    using System;
    using System.Collections.Generic;
    using Infragistics.Documents.Excel.ConditionalFormatting;
    using Infragistics.Documents.Excel.Filtering;
    using Infragistics.Documents.Excel.Sorting;
    using Infragistics.Documents.Excel.Sparklines;

    public partial class Worksheet : Sheet, IWorksheetShapeOwner, ISheetProvider, ISortSettingsOwner, IWorkbookProvider, IWorksheetProvider
    {
        /// <summary>
        /// Called to shift cells in a particular direction within an area.
        /// </summary>
        /// <param name="shiftOperation">The cell shift operation.</param>
        /// <param name="initializeFormatType">The cell initialize format type.</param>
        /// <param name="operationOverride">The operation override.</param>
        /// <param name="isInsertingOrDeletingCells">True if has inserting or deleting cells.</param>
        /// <returns><see cref="WorksheetCellShiftResult"/></returns> 
        internal WorksheetCellShiftResult ShiftCells(CellShiftOperation shiftOperation, CellShiftInitializeFormatType initializeFormatType, ICellShiftOperationOverride operationOverride = null, bool isInsertingOrDeletingCells = false)
        {
            // Arrayed formulas that intersect the region being shifted.
            var arrayedFormulasInRegion = new System.Collections.Generic.List<ArrayFormula>();
            // Filled by OnBeforeShift for each array formula and read back by OnAfterShift.
            // Entries are kept even for formulas that OnBeforeShift dropped from the list.
            var mostRecentShiftingArrayedFormulaInfos = new System.Collections.Generic.Dictionary<ArrayFormula, ShiftingArrayFormulaInfo>();

            // Tables impacted by this shift operation, so they can be notified afterwards.
            System.Collections.Generic.List<WorksheetTable> overwrittenTablesInRegion = new System.Collections.Generic.List<WorksheetTable>();

            // Merged cell regions that will be shifted.
            System.Collections.Generic.List<WorksheetMergedCellsRegion> shiftedRegions = new System.Collections.Generic.List<WorksheetMergedCellsRegion>();

            // VerifyCellShift fills the three lists above. Any result other than Success returns
            // before the worksheet is touched, and the returned result carries no tables.
            CellShiftResult shiftResult = VerifyCellShift(shiftOperation, arrayedFormulasInRegion,
                overwrittenTablesInRegion, shiftedRegions, operationOverride);

            if (shiftResult != CellShiftResult.Success)
                return new WorksheetCellShiftResult(shiftResult, null);

            WorksheetCellShiftResult returnValue = new WorksheetCellShiftResult();

            // Saved here and restored in the finally block, so a failure part way through still
            // re-enables implicit cell value changes.
            bool oldPreventImplicitSetCellValueChanges = this.PreventImplicitSetCellValueChanges;

            // During undo the stored shape anchors have already been moved back, so shape bounds
            // are neither recorded nor reapplied below.
            bool isUndo = operationOverride != null && operationOverride.IsUndoOperation;

            // Both flags are restored in the finally block to whatever the caller had, not simply
            // to false. This keeps nested shift operations correct.
            var oldDisableRowResizeNotifications = this.DisableRowResizeNotifications;
            var oldDisableColumnResizeNotifications = this.DisableColumnResizeNotifications;
            try
            {
                this.PreventImplicitSetCellValueChanges = true;

                if (operationOverride != null)
                    operationOverride.OnBeforeShift(shiftOperation);

                // The flag changes go through the undo system, so undo and redo see matching
                // resize-notification states.
                this.Workbook.PerformActionWithUndo(() =>
                {
                    this.DisableRowResizeNotifications = true;
                    this.DisableColumnResizeNotifications = true;
                });

                System.Nullable<WorksheetRegionAddress> deletedRegionAddress = shiftOperation.DeletedRegionAddress;

                bool isRemovingRows = false;
                // A row removal driven by an override leaves the cells themselves to the row
                // removal. That is why both ClearCells calls below are skipped when this is true.
                if (operationOverride != null && operationOverride.ShiftsRows)
                    isRemovingRows = operationOverride.IsRemoveOperation;

                // Undo units stay suppressed for most of the shift. They are re-enabled only
                // around steps that must record their own undo, and switched back right after.
                this.Workbook.PreventUndoUnitCreation = true;

                // Take a snapshot of the shared formula regions before the shift occurs.
                List<System.Collections.Generic.KeyValuePair<object, WorksheetRegionAddress>> initialSharedFormulas = null;
                // The snapshot is taken before anything moves. It is compared with the live map
                // afterwards to find which shared formula groups were shifted and which were
                // deleted. Undo skips this step.
                if (operationOverride == null || operationOverride.IsUndoOperation == false)
                {
                    if (_sharedFormulaRegionsBySharedGroupKey.Count > 0)
                    {
                        initialSharedFormulas
                            = new List<System.Collections.Generic.KeyValuePair<object, WorksheetRegionAddress>>(_sharedFormulaRegionsBySharedGroupKey.Count);

                        foreach (KeyValuePair<object, WorksheetRegionAddress> entry in _sharedFormulaRegionsBySharedGroupKey)
                            initialSharedFormulas.Add(entry);
                    }
                }

                #region Record Comments and Shapes
                // Shape and comment bounds are recorded in twips before any cell, row or column
                // moves. ShiftShape later rebuilds anchors from these absolute positions.
                var boundsInTwipsByShape = new System.Collections.Generic.Dictionary<WorksheetShape, System.Drawing.Rectangle>();

                // If we are undoing, the anchors have already been shifted.
                if (isUndo == false)
                {
                    System.Action<WorksheetShape> enumerationAction = shape =>
                    {
                        // Nested shapes are keyed by their own instance, so each child's bounds
                        // are stored separately from its parent's.
                        boundsInTwipsByShape.Add(shape, shape.GetBoundsInTwips());
                    };

                    foreach (WorksheetShape shape in this.Shapes)
                    {
                        boundsInTwipsByShape.Add(shape, shape.GetBoundsInTwips());

                        // Record the bounds of any shapes contained in this shape.
                        if (shape.ShapesInternal != null)
                        {
                            shape.ShapesInternal.EnumerateShapes(enumerationAction);
                        }
                    }

                    // Comments need their sizing and position information recorded before anything is moved.
                    foreach (WorksheetCellComment c in this.CellOwnedComments.Values)
                    {
                        // The indexer is used here instead of Add, so a comment that is already
                        // present does not throw.
                        boundsInTwipsByShape[c] = c.GetBoundsInTwips();
                        // Comment positions are snapshotted even during undo, as in the else
                        // branch below. Only the bounds capture depends on isUndo.
                        c.SnapshotPosition();
                    }
                }
                else
                {
                    foreach (WorksheetCellComment c in this.CellOwnedComments.Values)
                    {
                        c.SnapshotPosition();
                    }
                }
                #endregion // Record Comments and Shapes

                if (this.HasDataTables)
                {
                    var dataTables = this.DataTables;
                    for (int i = 0; i < dataTables.Count; i++)
                    {
                        var dataTable = dataTables[i];

                        // A true result means the data table removed itself from the collection.
                        // Stepping i back keeps the next table from being skipped.
                        if (dataTable.OnCellsShifting(shiftOperation, deletedRegionAddress))
                        {
                            // The table has been removed, so account for the removal of the item.
                            i--;
                        }
                    }
                }

                // Array formulas whose deletion OnBeforeShift reports are dropped here, so
                // OnAfterShift runs only on the ones that survive.
                for (int i = 0; i < arrayedFormulasInRegion.Count; i++)
                {
                    ArrayFormula af = arrayedFormulasInRegion[i];

                    ShiftingArrayFormulaInfo mostRecentShiftInfo;

                    // A return value of true means the shift would cause the array formula to be deleted
                    if (af.OnBeforeShift(shiftOperation, deletedRegionAddress, out mostRecentShiftInfo))
                    {
                        // The post-decrement keeps the index on the element that moves into this
                        // slot.
                        arrayedFormulasInRegion.RemoveAt(i--);
                    }

                    mostRecentShiftingArrayedFormulaInfos[af] = mostRecentShiftInfo;
                }

                if (deletedRegionAddress.HasValue)
                {
                    WorksheetRegionAddress addr = deletedRegionAddress.Value;

                    // A table that reports true from OnBeforeShift is removed from the list, so it
                    // is not shifted or returned as overwritten.
                    for (int i = 0; i < overwrittenTablesInRegion.Count; i++)
                    {
                        WorksheetTable table = overwrittenTablesInRegion[i];

                        if (table.OnBeforeShift(shiftOperation, addr))
                            overwrittenTablesInRegion.RemoveAt(i--);
                    }

                    // The shape loop is skipped during undo. A shape that removes itself shrinks
                    // the collection, which is why the index is stepped back.
                    if (operationOverride == null || operationOverride.IsUndoOperation == false)
                    {
                        for (int index = 0; index < this.Shapes.Count; index++)
                        {
                            WorksheetShape shape = this.Shapes[index];

                            // The shape has removed itself from the collection.
                            if (shape.OnBeforeShift(shiftOperation, addr))
                                index--;
                        }
                    }

                    if (this.HasDataValidationRules)
                    {
                        // Rules are collected first because DataValidationRules cannot be changed
                        // while it is being enumerated.
                        List<DataValidationRule> removedRules = new List<DataValidationRule>();
                        foreach (KeyValuePair<DataValidationRule, WorksheetReferenceCollection> pair in this.DataValidationRules)
                        {
                            if (pair.Value.OnBeforeShift(shiftOperation, addr))
                                removedRules.Add(pair.Key);
                        }

                        if (removedRules.Count > 0)
                        {
                            // Undo units are allowed only while the rules are removed, so the
                            // removal itself can be undone.
                            this.Workbook.PreventUndoUnitCreation = false;
                            for (int i = 0; i < removedRules.Count; i++)
                                this.DataValidationRules.Remove(removedRules[i]);

                            this.Workbook.PreventUndoUnitCreation = true;
                        }
                    }
                }

                #region Shared Formula Cleanup

                // Formulas cannot be edited while enumerating the worksheets, so they are collected and converted after the loop.
                List<Formula> formulasToConvert = null;

                // Iterate over all the worksheets because a shared formula might be referencing any worksheet
                if (this.Workbook != null)
                {
                    // The converted-formula list is cleared after each worksheet, so a formula is
                    // never converted twice across sheets.
                    foreach (Worksheet worksheet in this.Workbook.Worksheets)
                    {
                        foreach (var entry in worksheet._sharedFormulaRegionsBySharedGroupKey)
                        {
                            WorksheetRegionAddress sharedFormulaAddress = entry.Value;

                            foreach (WorksheetRow row in worksheet.Rows.GetItemsInRange(sharedFormulaAddress.FirstRowIndex, sharedFormulaAddress.LastRowIndex))
                            {
                                for (int columnIndex = sharedFormulaAddress.FirstColumnIndex; columnIndex <= sharedFormulaAddress.LastColumnIndex; columnIndex++)
                                {
                                    // The cast to short assumes column indexes fit in a short, as
                                    // they do everywhere else in this file.
                                    Formula formula = row.GetCellFormula((short)columnIndex);

                                    if (formula != null && formula.IsSharedFormula &&
                                        ReferenceEquals(formula.SharedGroupKey, entry.Key))
                                    {
                                        // The formula is converted if it lies in the shifted region while its group
                                        // does not, or if it references the shifted region.
                                        if ((shiftOperation.RegionAddressBeforeShift.Contains(row.Index, (short)columnIndex) &&
                                            shiftOperation.RegionAddressBeforeShift.Contains(sharedFormulaAddress) == false) ||
                                            formula.IsReferencingAnythingInRegion(this.Workbook, this, shiftOperation.RegionAddressBeforeShift))
                                        {
                                            if (formulasToConvert == null)
                                                formulasToConvert = new List<Formula>();

                                            formulasToConvert.Add(formula);
                                        }
                                    }
                                }
                            }
                        }

                        if (formulasToConvert != null)
                        {
                            foreach (Formula formula in formulasToConvert)
                            {
                                // The formula is removed from its shared group before it is
                                // converted. The group map then no longer lists a cell that has
                                // stopped being shared.
                                worksheet.OnSharedFormulaRemoved(formula, false);
                                formula.ConvertToNonShared(this.Workbook);
                            }

                            formulasToConvert.Clear();
                        }
                    }
                }

                #endregion // Shared Formula Cleanup

                // Delete the cells in the deleted region.
                if (deletedRegionAddress.HasValue && isRemovingRows == false)
                {
                    // Clearing the deleted cells records undo only when the shift itself is not an
                    // undo, because an undo already restores those cells another way.
                    this.Workbook.PreventUndoUnitCreation = operationOverride != null && operationOverride.IsUndoOperation;

                    this.ClearCells(deletedRegionAddress.Value,
                                    isInsertingOrDeletingCells,
                                    shiftOperation.IsVertical,
                                    operationOverride != null && operationOverride.ShiftsRows,
                                    null,
                                    operationOverride != null && operationOverride.ShiftsColumns && operationOverride.ShiftsRows == false,
                                    null);

                    this.Workbook.PreventUndoUnitCreation = true;
                }

                // Hyperlinks need to be processed before the actual cell shifting begins.
                if (_hyperlinks != null)
                    _hyperlinks.PerformShift(shiftOperation, operationOverride);

                // This is where the cell data actually moves. Everything above works on positions
                // from before the shift, and everything below on positions after it.
                shiftOperation.ProcessCellShift(operationOverride);

                // Merged regions must be shifted in a specific order so they do not overlap while shifting.
                if (shiftedRegions.Count > 1)
                    shiftedRegions.Sort(
                        new RegionShiftComparer<WorksheetMergedCellsRegion>(shiftOperation));

                // This relies on shiftedRegions having been sorted just above. Out of order, one
                // shifted merged region could land on another that has not moved yet.
                this.MergedCellsRegions.OnShiftRegion(shiftOperation, operationOverride, shiftedRegions);
                Worksheet.ShiftRegionHelper shiftHelper = new ShiftRegionHelper(shiftOperation);
                // Cached regions are moved in place through the helper's callback.
                this.IterateCachedRegions(shiftHelper.RegionCallback);

                // If the operation can cause a page break to be moved, handle that.
                if (shiftOperation.IsVertical)
                {
                    // Only a vertical shift moves horizontal page breaks. Custom views keep their
                    // own print options and are shifted too.
                    this.PrintOptions.HorizontalPageBreaks.ShiftPageBreaksVertically(shiftOperation);

                    // Go through each custom view and shift their page breaks.
                    if (this.Workbook != null)
                    {
                        foreach (var customView in this.Workbook.CustomViews)
                        {
                            // The false argument means a view with no print options for this sheet
                            // returns null instead of having some created. Such views are skipped.
                            var options = customView.GetPrintOptions(this, false);
                            if (options != null)
                            {
                                options.HorizontalPageBreaks.ShiftPageBreaksVertically(shiftOperation);
                            }
                        }
                    }
                }

                // Now the cells are moved, so the shapes and comments that remain are shifted.
                if (isUndo == false)
                {
                    // Shapes are walked from the end because ShiftShape can remove a shape, and
                    // iterating backwards keeps the remaining indexes valid.
                    for (int index = this.Shapes.Count - 1; index >= 0; index--)
                    {
                        WorksheetShape shape = this.Shapes[index];

                        ShiftAddressResult result = shape.ShiftShape(shiftOperation, operationOverride, boundsInTwipsByShape);
                    }

                    foreach (WorksheetCellComment comment in this.CellOwnedComments.Values)
                    {
                        ShiftAddressResult result = comment.ShiftShape(shiftOperation, operationOverride, boundsInTwipsByShape);
                    }
                }

                if (this.HasDataValidationRules)
                {
                    foreach (KeyValuePair<DataValidationRule, WorksheetReferenceCollection> pair in this.DataValidationRules)
                    {
                        bool unused;
                        // The flag saying whether anything shifted is not needed here.
                        pair.Value.OnCellsShifted(shiftOperation, out unused);
                    }
                }

                System.Nullable<WorksheetRegionAddress> inserted = shiftOperation.InsertedRegionAddress;
                // The inserted area is cleared and given a format taken from next to it. Row
                // removals driven by an override skip this step.
                if (inserted.HasValue && isRemovingRows == false)
                {
                    WorksheetRegionAddress insertRegion = inserted.Value;
                    WorksheetRegionAddress shiftedRegion = shiftOperation.RegionAddressAfterShift;
                    // If these stay null, ClearCells copies no neighbouring format into the
                    // inserted cells.
                    System.Nullable<int> fillUnderlyingCellFormatRangeLastIndex = null;
                    System.Nullable<int> fillUnderlyingCellFormatRangeFirstIndex = null;

                    #region Find fillUnderlyingCellFormatRangeFirstIndex & fillUnderlyingCellFormatRangeLastIndex

                    switch (initializeFormatType)
                    {
                        // The format index is the shifted edge that borders the insertion. For an
                        // insert above rows that move from 5 to 8, the edge is row 8, the first
                        // row of the shifted region.
                        case CellShiftInitializeFormatType.FromShiftedCellsAdjacentToInsertRegion:
                            if (shiftOperation.IsVertical)
                            {
                                if (insertRegion.FirstRowIndex < shiftedRegion.FirstRowIndex)
                                {
                                    fillUnderlyingCellFormatRangeLastIndex = shiftedRegion.FirstRowIndex;
                                }
                                else
                                {
                                    fillUnderlyingCellFormatRangeLastIndex = shiftedRegion.LastRowIndex;
                                }
                            }
                            else
                            {
                                if (insertRegion.FirstColumnIndex < shiftedRegion.FirstColumnIndex)
                                {
                                    fillUnderlyingCellFormatRangeLastIndex = shiftedRegion.FirstColumnIndex;
                                }
                                else
                                {
                                    fillUnderlyingCellFormatRangeLastIndex = shiftedRegion.LastColumnIndex;
                                }
                            }
                            break;
                        case CellShiftInitializeFormatType.FromStationaryCellsAdjacentToInsertRegion:
                            if (shiftOperation.IsVertical)
                            {
                                if (insertRegion.FirstRowIndex < shiftedRegion.FirstRowIndex)
                                {
                                    // Should the format come from the row right before the insert region?
                                    if (0 < insertRegion.FirstRowIndex)
                                    {
                                        // Example: rows inserted at 3 with the shifted block now
                                        // starting at row 6. The format comes from row 2, and the
                                        // first index passed is 6.
                                        fillUnderlyingCellFormatRangeLastIndex = insertRegion.FirstRowIndex - 1;
                                        fillUnderlyingCellFormatRangeFirstIndex = shiftedRegion.FirstRowIndex;
                                    }
                                    else
                                    {
                                        fillUnderlyingCellFormatRangeLastIndex = null;
                                    }
                                }
                                else
                                {
                                    // Should the format come from the row right after the insert region?
                                    if (insertRegion.LastRowIndex < this.Rows.MaxCount - 1)
                                    {
                                        fillUnderlyingCellFormatRangeLastIndex = insertRegion.LastRowIndex + 1;
                                    }
                                    else
                                    {
                                        fillUnderlyingCellFormatRangeLastIndex = null;
                                    }
                                }
                            }
                            else
                            {
                                if (insertRegion.FirstColumnIndex < shiftedRegion.FirstColumnIndex)
                                {
                                    // Should the format come from the column right before the insert region?
                                    if (0 < insertRegion.FirstColumnIndex)
                                    {
                                        fillUnderlyingCellFormatRangeLastIndex = insertRegion.FirstColumnIndex - 1;
                                        fillUnderlyingCellFormatRangeFirstIndex = shiftedRegion.FirstColumnIndex;
                                    }
                                    else
                                    {
                                        fillUnderlyingCellFormatRangeLastIndex = null;
                                    }
                                }
                                else
                                {
                                    // Should the format come from the column right after the insert region?
                                    if (insertRegion.LastColumnIndex < this.Columns.MaxCount - 1)
                                    {
                                        fillUnderlyingCellFormatRangeLastIndex = insertRegion.LastColumnIndex + 1;
                                    }
                                    else
                                    {
                                        fillUnderlyingCellFormatRangeLastIndex = null;
                                    }
                                }
                            }
                            break;
                    }
                    #endregion // Find fillUnderlyingCellFormatRangeFirstIndex & fillUnderlyingCellFormatRangeLastIndex

                    // Unlike the deleted-region call above, this call leaves
                    // PreventUndoUnitCreation set to true.
                    ClearCells(insertRegion,
                               isInsertingOrDeletingCells,
                               shiftOperation.IsVertical,
                               operationOverride != null && operationOverride.ShiftsRows,
                               fillUnderlyingCellFormatRangeLastIndex,
                               operationOverride != null && operationOverride.ShiftsColumns && operationOverride.ShiftsRows == false,
                               fillUnderlyingCellFormatRangeFirstIndex);
                }

                #region Shift Tables
                foreach (WorksheetTable table in overwrittenTablesInRegion)
                {
                    // The third argument is false only for an override that shifts columns and is
                    // not an undo.
                    ShiftAddressResult addressResult = table.ShiftTable(shiftOperation, operationOverride, operationOverride == null || operationOverride.ShiftsColumns == false || operationOverride.IsUndoOperation == false);
                }
                #endregion // Shift Tables

                #region Update Shifting Array Formulas
                foreach (ArrayFormula af in arrayedFormulasInRegion)
                {
                    // The info stored earlier is always present, because every formula in this
                    // list went through the loop before it.
                    af.OnAfterShift(shiftOperation, operationOverride, mostRecentShiftingArrayedFormulaInfos[af]);
                }
                #endregion // Update Shifting Array Formulas

                // The list of tables returned has already had the removed tables taken out.
                returnValue = new WorksheetCellShiftResult(CellShiftResult.Success, overwrittenTablesInRegion);

                if (this.Workbook != null)
                {
                    // Used so that each shared formula group is shifted only once.
                    HashSet<object> shiftedSharedFormulaKeys = new HashSet<object>();

                    // Filters, sorts, conditional formats, sparklines and formulas record their
                    // own undo. Undo units are switched back off afterwards.
                    this.Workbook.PreventUndoUnitCreation = false;

                    _filterSettings.ShiftRegion(shiftOperation, operationOverride);
                    _sortSettings.ShiftRegion(shiftOperation, operationOverride);

                    if (_conditionalFormats != null)
                        _conditionalFormats.OnShiftRegion(shiftOperation, operationOverride);

                    if (operationOverride == null || operationOverride.IsUndoOperation == false)
                    {
                        #region Shift Shapes and Sparklines

                        // Every sheet is visited, because shapes and sparklines on other sheets
                        // can refer to the cells of this sheet.
                        foreach (Sheet sheet in this.Workbook.Sheets)
                        {
                            Worksheet worksheet = sheet as Worksheet;
                            if (worksheet != null)
                            {
                                worksheet._sparklineGroups.OnShiftRegion(shiftOperation, operationOverride);
                            }

                            if (sheet.ShapesInternal != null)
                            {
                                sheet.ShapesInternal.OnShiftRegion(shiftOperation, operationOverride);
                            }
                        }
                        #endregion // Shift Shapes and Sparklines
                    }

                    this.Workbook.IterateFormulas((sheet, formula) =>
                    {
                        // HashSet.Add returns false for a key that is already present, so only the
                        // first formula of each group is shifted.
                        if (formula.IsSharedFormula && shiftedSharedFormulaKeys.Add(formula.SharedGroupKey) == false)
                            return;

                        formula.OnShiftRegion(shiftOperation, sheet);
                    }, false);

                    this.Workbook.PreventUndoUnitCreation = true;
                }

                if (this.HasDataTables)
                {
                    foreach (WorksheetDataTable table in this.DataTables)
                    {
                        table.OnCellsShifted(shiftOperation);
                    }
                }

                if (initialSharedFormulas != null)
                {
                    // Track the deleted shared formulas separately from the
                    // ones whose ranges were shifted.
                    List<System.Collections.Generic.KeyValuePair<object, WorksheetRegionAddress>> deletedSharedFormulas = null;
                    List<System.Collections.Generic.KeyValuePair<object, WorksheetRegionAddress>> shiftedSharedFormulas = null;

                    for (int i = 0; i < initialSharedFormulas.Count; i++)
                    {
                        System.Collections.Generic.KeyValuePair<object, WorksheetRegionAddress> entry = initialSharedFormulas[i];
                        WorksheetRegionAddress regionAddress;

                        // A group that is missing from the live map after the shift was removed
                        // while cells were cleared or converted, so it is treated as deleted.
                        if (_sharedFormulaRegionsBySharedGroupKey.TryGetValue(entry.Key, out regionAddress))
                        {
                            // The snapshotted region is shifted through the same operation, so it
                            // matches the new location of the group's cells.
                            ShiftAddressResult result = shiftOperation.ShiftRegionAddress(ref regionAddress, false);
                            if (result.DidShift)
                            {
                                if (result.IsDeleted)
                                {
                                    if (null == deletedSharedFormulas)
                                        deletedSharedFormulas = new System.Collections.Generic.List<KeyValuePair<object, WorksheetRegionAddress>>();

                                    deletedSharedFormulas.Add(entry);
                                }
                                else
                                {
                                    if (null == shiftedSharedFormulas)
                                        shiftedSharedFormulas = new System.Collections.Generic.List<KeyValuePair<object, WorksheetRegionAddress>>();

                                    shiftedSharedFormulas.Add(entry);

                                    _sharedFormulaRegionsBySharedGroupKey[entry.Key] = regionAddress;
                                }
                            }
                        }
                        else
                        {
                            if (null == deletedSharedFormulas)
                                deletedSharedFormulas = new System.Collections.Generic.List<KeyValuePair<object, WorksheetRegionAddress>>();

                            deletedSharedFormulas.Add(entry);
                        }
                    }

                    if (null != deletedSharedFormulas)
                        foreach (System.Collections.Generic.KeyValuePair<object, WorksheetRegionAddress> entry in deletedSharedFormulas)
                            // remove the regions for those groups that are deleted
                            _sharedFormulaRegionsBySharedGroupKey.Remove(entry.Key);

                    // Let the change propagate through all of the grouped formulas at once.
                    if (deletedSharedFormulas != null || shiftedSharedFormulas != null)
                    {
                        // The current undo state is saved and restored around the change
                        // notification, which has to create an undo unit.
                        bool preventUndo = this.Workbook.PreventUndoUnitCreation;

                        this.Workbook.PreventUndoUnitCreation = false;
                        // The double cast through object is needed to get the typed ChangeInfo out
                        // of the shared _ChangeInfos table.
                        ChangeInfo<Worksheet.SharedFormulasShiftChangeContext, object> changeInfo = (ChangeInfo<Worksheet.SharedFormulasShiftChangeContext, object>)
                            (object)_ChangeInfos[SharedFormulasShiftID];
                        Worksheet.SharedFormulasShiftChangeContext context = new
                            Worksheet.SharedFormulasShiftChangeContext(this, deletedSharedFormulas, shiftedSharedFormulas, null);
                        changeInfo.OnChange(context, null, null);
                        this.Workbook.PreventUndoUnitCreation = preventUndo;
                    }
                }
            }
            finally
            {
                // The restore goes through the undo system, in the same way the flags were set.
                this.Workbook.PerformActionWithUndo(() =>
                {
                    this.DisableRowResizeNotifications = oldDisableRowResizeNotifications;
                    this.DisableColumnResizeNotifications = oldDisableColumnResizeNotifications;
                });

                this.PreventImplicitSetCellValueChanges = oldPreventImplicitSetCellValueChanges;
            }

            // Add the shift operation to the CellShiftHistory
            CellShiftHistory.Add(shiftOperation);

            // This runs outside the finally block. If an exception is thrown, undo units stay
            // suppressed and the operation is not added to the history.
            this.Workbook.PreventUndoUnitCreation = false;

            return returnValue;
        }

        /// <summary>
        /// Performs a cell shift operation on the worksheet.
        /// </summary>
        /// <param name="firstRowIndex">Index of the first row in the region that will be moved. </param>
        /// <param name="lastRowIndex">Index of the last row in the region that will be moved. </param>
        /// <param name="firstColumnIndex">Index of the first column in the region that will be moved. </param>
        /// <param name="lastColumnIndex">Index of the last column in the region that will be moved. </param>
        /// <param name="shiftAmount">Amount to shift.</param>
        /// <param name="initializeFormatType">Cell format settings.</param>
        /// <returns>WorksheetCellShiftResult</returns>
        internal WorksheetCellShiftResult ShiftCellsVertically(int firstRowIndex, int lastRowIndex, short firstColumnIndex, short lastColumnIndex, int shiftAmount, CellShiftInitializeFormatType initializeFormatType)
        {
            CellShiftOperation shiftOperation = new CellShiftOperation(this, CellShiftType.VerticalMove,
                firstRowIndex, lastRowIndex, firstColumnIndex, lastColumnIndex, shiftAmount);

            // Begin and end calls bracket the shift. The end call and the cleanup do not run if
            // ShiftCells throws.
            this.OnOperationWithShiftBegin(true);

            // Perform the shift
            WorksheetCellShiftResult result = this.ShiftCells(shiftOperation, initializeFormatType);

            this.OnOperationWithShiftEnd();

            this.ProcessShiftOperationFinalCleanup();

            return result;
        }

        /// <summary>
        /// Determines whether a whole column block should be split into
        /// two column blocks to accommodate the imminent cell format action.
        /// </summary>
        /// <param name="firstColumnIndex">The start of the region.</param>
        /// <param name="lastColumnIndex">The end of the region.</param>
        /// <returns>The column block for the region.</returns>
        internal WorksheetColumnBlock SplitColumnBlock(short firstColumnIndex, short lastColumnIndex)
        {
            // This assumes the block containing firstColumnIndex also contains lastColumnIndex.
            // The second split reuses savedLastIndex from this block.
            int index = this.GetColumnBlockIndex(firstColumnIndex);
            WorksheetColumnBlock columnBlock = this.columnBlocks[index];

            short savedLastIndex = columnBlock.LastColumnIndex;

            // Split the block at the first column index.
            if (columnBlock.FirstColumnIndex != firstColumnIndex)
            {
                // Example: block 2..10 split for 4..6. This block becomes 2..3, a new block 4..10
                // is inserted, and the second step splits that into 4..6 and 7..10.
                columnBlock.LastColumnIndex = (short)(firstColumnIndex - 1);
                WorksheetColumnBlock split = new WorksheetColumnBlock(
                    firstColumnIndex,
                    savedLastIndex,
                    columnBlock);

                index = index + 1;
                this.columnBlocks.Insert(index, split);

                // From here on, columnBlock and index refer to the block that begins at
                // firstColumnIndex.
                columnBlock = split;
            }

            // Split the block at the first column after the end of the region.
            if (columnBlock.LastColumnIndex != lastColumnIndex)
            {
                columnBlock.LastColumnIndex = lastColumnIndex;
                WorksheetColumnBlock split = new WorksheetColumnBlock(
                    (short)(lastColumnIndex + 1),
                    savedLastIndex,
                    columnBlock);

                this.columnBlocks.Insert(index + 1, split);
            }

            return columnBlock;
        }

        /// <summary>
        /// Converts the value of a cell to a <see cref="DateTime"/> value.
        /// </summary>
        /// <param name="row">The row of the cell.</param>
        /// <param name="columnIndex">The column index of the cell.</param>
        /// <param name="value">The output date time value.</param>
        /// <param name="requireDateNumberFormat">If true, the cell's number format must be a date format or false is returned.</param>
        /// <returns>True if the cell is a date time value.</returns>
        internal bool TryGetDateTimeFromCell(WorksheetRow row, short columnIndex, out DateTime value, bool requireDateNumberFormat = true)
        {
            value = DateTime.MinValue;

            Workbook workbook = this.Workbook;

            double serialDateTime;
            // Only numeric cell values count, and a null row returns false with value left at
            // MinValue.
            if (row == null || false == Utilities.TryGetNumericValue(workbook, row.GetCellValueInternal(columnIndex), out serialDateTime))
                return false;

            // The workbook's date system decides how the serial number is converted. Numbers
            // outside the date range give null.
            DateTime? dt = Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue.ExcelDateToDateTime(workbook, serialDateTime);
            if (dt == null)
                return false;

            if (requireDateNumberFormat)
            {
                WorksheetCellFormatData format = this.GetCellFormatElementReadOnly(row, columnIndex);

                // With no workbook, the format string is resolved directly against the worksheet
                // culture.
                Infragistics.Documents.Excel.CalcEngine.ValueFormatter formatter = workbook == null
                    ? new Infragistics.Documents.Excel.CalcEngine.ValueFormatter(null, format.FormatStringResolved, this.Culture)
                    : workbook.Formats.GetValueFormatter(format.FormatStringIndexResolved);

                // The number must fall in a date section of the format. A numeric format whose
                // section for this value is not a date returns false.
                if (false == formatter.IsValid || formatter.GetSectionType(serialDateTime) != Infragistics.Documents.Excel.CalcEngine.ValueFormatter.SectionType.Date)
                    return false;
            }

            value = dt.Value;
            return true;
        }

        /// <summary>
        /// Tries to merge a single column block with its neighboring blocks.
        /// </summary>
        /// <param name="columnIndex">The ColumnIndex around which to merge (contained within the column block).</param>
        /// <returns>The column block in use, which may be different from the input column block.</returns>
        internal WorksheetColumnBlock TryMergeColumnBlock(short columnIndex)
        {
            int index = this.GetColumnBlockIndex(columnIndex);
            WorksheetColumnBlock columnBlock = this.columnBlocks[index];
            WorksheetColumnBlock border;

            // Column 0 has no block to its left, so there is nothing to merge on that side.
            if (columnBlock.FirstColumnIndex != 0)
            {
                border = this.GetColumnBlock((short)(columnBlock.FirstColumnIndex - 1));
                if (columnBlock.Equals(border))
                {
                    // Remove the block marker and increase the size
                    // of the border to include the block.
                    this.ColumnBlocks.RemoveAt(index);

                    // Remove the cached cell format from the block being removed.
                    GenericCacheElementEx.ReleaseEx(columnBlock.CellFormat);

                    // The left neighbour takes over this block's range. The upper-bound check
                    // below then runs on the merged block.
                    border.LastColumnIndex = columnBlock.LastColumnIndex;
                    columnBlock = border;
                }
            }

            // The last block ends at the final column, so there is no block to its right.
            int workesheetMaxColumn = this.Columns.MaxCount - 1;
            if (columnBlock.LastColumnIndex != workesheetMaxColumn)
            {
                // Check the upper bound.
                index = this.GetColumnBlockIndex((short)(columnBlock.LastColumnIndex + 1));
                border = this.columnBlocks[index];
                if (columnBlock.Equals(border))
                {
                    // Remove the block marker and increase the size
                    // of the block to include the border.
                    this.ColumnBlocks.RemoveAt(index);

                    // Remove the cached cell format from the block being removed.
                    GenericCacheElementEx.ReleaseEx(border.CellFormat);

                    // The right neighbour's index is found after any removal on the left, so
                    // removing it here does not shift the wrong entry.
                    columnBlock.LastColumnIndex = border.LastColumnIndex;
                }
            }

            return columnBlock;
        }

        /// <summary>
        /// Performs data validation on the cell value.
        /// </summary>
        /// <param name="rowIndex">Row index of cell being validated.</param>
        /// <param name="columnIndex">Column index of cell being validated.</param>
        /// <returns>The rule that failed validation, or null if validation succeeds.</returns>
        internal DataValidationRule ValidateCellValue(int rowIndex, int columnIndex)
        {
            if (HasDataValidationRules)
            {
                // The lookup is for a single cell. Having no rule, or passing validation, returns
                // null.
                var rule = this.DataValidationRules.FindRule(new WorksheetRegionAddress(rowIndex, rowIndex, (short)columnIndex, (short)columnIndex));

                if (rule != null && !rule.Validate(new WorksheetCellAddress(rowIndex,(short)columnIndex)))
                    return rule;
            }

            return null;
        }

        #region Row and Column Shifting
        /// <summary>
        /// The version is the number of history entries already applied to the address. Each newer
        /// operation is replayed in order to bring the row and column up to date.
        /// </summary>
        internal bool VerifyCellAddress(ref WorksheetRow row, ref short columnIndex, ref int cellShiftHistoryVersion)
        {
            // If the version hasn't changed, then we do not need to verify this address.
            if (this.CellShiftHistoryVersion == cellShiftHistoryVersion)
                return true;

            int currentCheckVersion = this.CellShiftHistoryVersion;

            int rowIndex = row.Index;
            bool hasDidShiftAtLeastOnce = false;

            // Apply every shift operation that happened since the given version.
            for (int i = cellShiftHistoryVersion; i < currentCheckVersion; i++)
            {
                CellShiftOperation cellShift = this.CellShiftHistory[i];

                // Shifts that move whole row instances are skipped, because the row object has
                // moved with them already.
                if (cellShift.RowInstancesShift == false)
                {
                    ShiftAddressResult result = cellShift.ShiftCellAddress(ref rowIndex, ref columnIndex);
                    hasDidShiftAtLeastOnce |= result.DidShift;

                    // If the shift result was a deletion, return false
                    if (result.IsDeleted)
                        return false;
                }
            }

            // The row is looked up again only when its index actually changed, which avoids
            // creating a row that is not needed.
            if (hasDidShiftAtLeastOnce && rowIndex != row.Index)
                row = this.Rows[rowIndex];

            cellShiftHistoryVersion = currentCheckVersion;
            return true;
        }
        #endregion // Row and Column Shifting

        #region VerifyCellShift

        internal CellShiftResult VerifyCellShift(int firstRowIndex, int lastRowIndex, short firstColumnIndex, short lastColumnIndex, int shiftAmount, CellShiftType shiftType)
        {
            // The operation is only checked here. The lists and the override passed are all null,
            // so nothing is collected or changed.
            CellShiftOperation shiftOperation = new CellShiftOperation(this, shiftType, firstRowIndex, lastRowIndex, firstColumnIndex, lastColumnIndex, shiftAmount);

            return this.VerifyCellShift(shiftOperation, null, null, null, null);
        }

        #endregion // VerifyCellShift
    }
}
