/*
 * Holds the undo state for several kinds of worksheet change: inserting or deleting cells, hiding
 * or unhiding rows or columns, resizing rows or columns, and edits to the worksheet's map from
 * shared formula group keys to their regions. Each struct reports the worksheet, its workbook and
 * a source object through IChangeInfoContext. The hide/unhide, resize and shared formula structs
 * also have an Undo method that puts the stored state back on the worksheet. The hide/unhide and
 * shared-formula-shift Undo methods save Workbook.PreventUndoUnitCreation, change it while they
 * run, and restore it afterwards.
 */
using Infragistics.Documents.Excel.Serialization;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Sorting;

namespace Infragistics.Documents.Excel
{
    #region Worksheet Class

    public partial class Worksheet :
        Sheet,
        Infragistics.Documents.Excel.IWorksheetShapeOwner,
        Infragistics.Documents.Excel.ISheetProvider,
        Infragistics.Documents.Excel.Sorting.ISortSettingsOwner,
        Infragistics.Documents.Excel.IWorkbookProvider,
        Infragistics.Documents.Excel.IWorksheetProvider
    {
        #region CellInsertDeleteChangeContext Struct

        /// <summary>
        /// Records a cell insert or delete: the worksheet, the region affected and whether cells
        /// shift horizontally. The worksheet itself is the reported source.
        /// </summary>
        private struct CellInsertDeleteChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
        {
            internal readonly Worksheet _worksheet;
            internal readonly WorksheetRegionAddress Address;
            internal readonly bool ShiftCellsHorizontally;

            internal CellInsertDeleteChangeContext(Worksheet worksheet, WorksheetRegionAddress address, bool shiftCellsHorizontally)
            {
                this._worksheet = worksheet;
                this.Address = address;
                this.ShiftCellsHorizontally = shiftCellsHorizontally;
            }

            #region IChangeInfoContext Members

            public Workbook Workbook
            {
                get { return this._worksheet.Workbook; }
            }

            public Sheet Sheet
            {
                get { return this._worksheet; }
            }

            public object Source
            {
                get { return this._worksheet; }
            }

            #endregion
        }

        #endregion CellInsertDeleteChangeContext Struct

        #region HideUnhideChangeContext Struct

        /// <summary>
        /// Undo state for hiding or unhiding the rows or columns from _firstIndex to _lastIndex.
        /// Undo flips each affected item's hidden flag instead of writing a stored value, so it
        /// restores the old state only while every item still holds the state the original change
        /// left.
        /// </summary>
        private struct HideUnhideChangeContext :
            IChangeInfoContext,
            IWorkbookProvider,
            ISheetProvider,
            IWorksheetRegionAddressContext,
            IWorksheetElementResizeContext
        {
            private readonly Worksheet _worksheet;
            /// <summary>
            /// The ranges whose items Undo toggles. The address reported after Undo always covers
            /// the whole span from _firstIndex to _lastIndex, even if these ranges cover less.
            /// </summary>
            private readonly List<IndexRange> _changedRanges;
            private readonly int _firstIndex;
            /// <summary>
            /// True when the original change flipped the worksheet's default row hidden setting.
            /// Undo then negates the current value to flip it back.
            /// </summary>
            private readonly bool _flippedDefaultRowHidden;
            private readonly int _lastIndex;
            /// <summary>
            /// Installed on the worksheet while Undo runs and cleared with null when it ends.
            /// </summary>
            private WorksheetResizeInfo _resizeInfo;
            private readonly bool _isRows;

            public HideUnhideChangeContext(Worksheet worksheet, int firstIndex, int lastIndex, bool flippedDefaultRowHidden, bool isRows, List<IndexRange> changedRanges, WorksheetResizeInfo resizeInfo)
            {
                this._worksheet = worksheet;
                this._firstIndex = firstIndex;
                this._lastIndex = lastIndex;
                this._flippedDefaultRowHidden = flippedDefaultRowHidden;
                this._changedRanges = changedRanges;
                this._resizeInfo = resizeInfo;
                this._isRows = isRows;
            }

            /// <summary>
            /// Text form of the full-width or full-height region built by GetAddressImpl.
            /// </summary>
            public string GetAddress()
            {
                WorksheetRegionAddress regionAddress = this.GetAddressImpl();
                return regionAddress.ToString();
            }

            /// <summary>
            /// For rows, spans every column. For columns, spans every row. For example, rows 4 to 9
            /// with a hypothetical Columns.MaxCount of 256 give rows 4..9 and columns 0..255.
            /// </summary>
            private WorksheetRegionAddress GetAddressImpl()
            {
                if (this._isRows)
                {
                    return new WorksheetRegionAddress(this._firstIndex, this._lastIndex,
                        0, (short)(this._worksheet.Columns.MaxCount - 1));
                }

                return new WorksheetRegionAddress(0, this._worksheet.rows.MaxCount - 1,
                    (short)this._firstIndex, (short)this._lastIndex);
            }

            /// <summary>
            /// The order of steps matters. OnBeforeChange runs first, then undo-unit creation is
            /// suppressed, resize info is installed and resize notifications are disabled. Only
            /// then is the hidden state toggled. The steps are then reversed. OnChangeProcessed
            /// receives this context and the span address, and OnAfterChange runs only if
            /// OnBeforeChange returned non-null data.
            /// </summary>
            public void Undo(ChangeInfo oppositeChangeInfo, bool newHiddenState)
            {
                bool isRows = this._isRows;
                object globalData = oppositeChangeInfo.OnBeforeChange(this._worksheet.Workbook, this._worksheet, null);

                // With no workbook this stays false, and the restore near the end is skipped for
                // the same reason.
                bool oldPreventUndoUnitCreation = false;
                if (this._worksheet.Workbook != null)
                {
                    oldPreventUndoUnitCreation = this.Workbook.PreventUndoUnitCreation;
                    this._worksheet.Workbook.PreventUndoUnitCreation = true;
                }

                // Must be set before any item is toggled and is removed after notifications are
                // re-enabled, so the toggles below see this resize info.
                this._worksheet.SetResizeInfo(this._resizeInfo, false);

                // Notifications stay off for the rows or columns until every toggle is done. They
                // are switched back on at the matching branch below.
                if (isRows)
                    this._worksheet.SetDisableRowResizeNotifications(true, false);
                else
                    this._worksheet.SetDisableColumnResizeNotifications(true, false);

                if (isRows)
                {
                    // The default flag is flipped before individual rows, so each row is then
                    // toggled against the restored default.
                    if (this._flippedDefaultRowHidden)
                        this._worksheet.SetDefaultRowHidden(this._worksheet.DefaultRowHidden == false, false);

                    foreach (IndexRange indexRange in this._changedRanges)
                    {
                        // Each row returned for the range has its own hidden flag negated.
                        foreach (WorksheetRow row in this._worksheet.Rows.GetItemsInRange(indexRange.FirstIndex, indexRange.LastIndex))
                            row.SetHidden(!row.Hidden, false);
                    }
                }
                else
                {
                    // Splitting at both ends of the full span keeps whole-block toggling below
                    // from reaching columns outside it.
                    this._worksheet.SplitColumnBlock((short)this._firstIndex, (short)this._firstIndex);
                    this._worksheet.SplitColumnBlock((short)this._lastIndex, (short)this._lastIndex);

                    // Each changed range is split at its own ends too, so columns in gaps between
                    // ranges never share a block with a changed column.
                    foreach (IndexRange splitRange in this._changedRanges)
                    {
                        this._worksheet.SplitColumnBlock((short)splitRange.FirstIndex, (short)splitRange.FirstIndex);
                        this._worksheet.SplitColumnBlock((short)splitRange.LastIndex, (short)splitRange.LastIndex);
                    }

                    // A block that overlaps any changed range has its hidden flag negated. The
                    // break ensures a block that overlaps two ranges is flipped once, not twice,
                    // which would leave it unchanged.
                    foreach (WorksheetColumnBlock columnBlock in this._worksheet.ColumnBlocks)
                    {
                        bool columnRangeOverlaps = false;

                        foreach (IndexRange indexRange in this._changedRanges)
                        {
                            // Inclusive interval overlap. For example, block 3..5 and range 2..4
                            // overlap because 2 <= 5 and 3 <= 4. Block 6..8 and range 2..4 do not
                            // overlap because 6 > 4.
                            if (indexRange.FirstIndex <= columnBlock.LastColumnIndex &&
                                columnBlock.FirstColumnIndex <= indexRange.LastIndex)
                            {
                                columnRangeOverlaps = true;
                                break;
                            }
                        }

                        if (columnRangeOverlaps)
                            columnBlock.Hidden = columnBlock.Hidden == false;
                    }
                }

                if (isRows)
                    this._worksheet.SetDisableRowResizeNotifications(false, false);
                else
                    this._worksheet.SetDisableColumnResizeNotifications(false, false);

                // Clears the resize info installed at the start, so later operations do not see
                // it.
                this._worksheet.SetResizeInfo(null, false);

                if (this._worksheet.Workbook != null)
                    this._worksheet.Workbook.PreventUndoUnitCreation = oldPreventUndoUnitCreation;

                // Reported after the worksheet state is fully restored and the undo flag is reset.
                oppositeChangeInfo.OnChangeProcessed(this, null, this.GetAddress());

                if (globalData != null)
                    oppositeChangeInfo.OnAfterChange(this._worksheet.Workbook, globalData);
            }

            #region IChangeInfoContext Members

            public Workbook Workbook
            {
                get { return this._worksheet.Workbook; }
            }

            public Sheet Sheet
            {
                get { return this._worksheet; }
            }

            public object Source
            {
                get { return this._worksheet; }
            }

            #endregion

            #region IWorksheetRegionAddressContext Members

            WorksheetRegionAddress IWorksheetRegionAddressContext.GetRegionAddress()
            {
                return this.GetAddressImpl();
            }

            #endregion

            #region IWorksheetElementResizeContext Memebrs

            /// <summary>
            /// Always true, because this context exists only for changes in hidden state.
            /// </summary>
            bool IWorksheetElementResizeContext.HasHiddenChanges
            {
                get { return true; }
            }

            #endregion
        }

        #endregion HideUnhideChangeContext Struct

        #region ResizeItemChangeContext Struct

        /// <summary>
        /// Undo state for a row or column resize. Undo passes the stored element states and resize
        /// info back through the row or column resize routine, chosen by _isVertical.
        /// </summary>
        private struct ResizeItemChangeContext :
            IChangeInfoContext,
            IWorkbookProvider,
            ISheetProvider,
            IWorksheetRegionAddressContext,
            IWorksheetElementResizeContext
        {
            private readonly Worksheet _worksheet;
            /// <summary>
            /// GetRegionAddress reads the first entry's FirstIndex and the last entry's LastIndex.
            /// The list must be non-empty, and must be in ascending index order for the region to
            /// cover every change.
            /// </summary>
            private readonly List<WorksheetElementResizeState> _changes;
            private readonly bool _isVertical;
            private readonly WorksheetResizeInfo _resizeInfo;
            /// <summary>
            /// Surfaced as HasHiddenChanges, so resizes that also change visibility can be told
            /// apart from pure size changes.
            /// </summary>
            private readonly bool _hasVisibilityChanges;

            public ResizeItemChangeContext(Worksheet worksheet, List<WorksheetElementResizeState> changes, bool isVertical, WorksheetResizeInfo resizeInfo, bool hasVisibilityChanges)
            {
                this._worksheet = worksheet;
                this._changes = changes;
                this._isVertical = isVertical;
                this._resizeInfo = resizeInfo;
                this._hasVisibilityChanges = hasVisibilityChanges;
            }

            public void Undo()
            {
                if (this._isVertical)
                    this._worksheet.ResizeRowsImpl(this._changes, this._resizeInfo);
                else
                    this._worksheet.ResizeColumnsImpl(this._changes, this._resizeInfo);
            }

            #region IChangeInfoContext Members

            public Workbook Workbook
            {
                get { return this._worksheet.Workbook; }
            }

            public Sheet Sheet
            {
                get { return this._worksheet; }
            }

            public object Source
            {
                get { return this._worksheet; }
            }

            #endregion

            #region IWorksheetRegionAddressContext Members

            /// <summary>
            /// Returns one region from the first change to the last. For example, row changes 2..3
            /// and 7..8 give rows 2..8 across all columns, including the unchanged rows 4..6.
            /// </summary>
            WorksheetRegionAddress IWorksheetRegionAddressContext.GetRegionAddress()
            {
                if (this._isVertical)
                {
                    return new WorksheetRegionAddress(this._changes[0].FirstIndex, this._changes[this._changes.Count - 1].LastIndex,
                        0, (short)(this._worksheet.Columns.MaxCount - 1));
                }
                else
                {
                    return new WorksheetRegionAddress(0, this._worksheet.rows.MaxCount - 1,
                        (short)this._changes[0].FirstIndex, (short)this._changes[this._changes.Count - 1].LastIndex);
                }
            }

            #endregion

            #region IWorksheetElementResizeContext Members

            bool IWorksheetElementResizeContext.HasHiddenChanges
            {
                get { return this._hasVisibilityChanges; }
            }

            #endregion
        }

        #endregion ResizeItemChangeContext Struct

        #region SharedFormulaGroupChangeContext Struct

        /// <summary>
        /// Stores one shared formula group's region under its key. Undo writes that region back
        /// into the worksheet's key-to-region map. Unlike the other contexts, the reported source
        /// is the region address, not the worksheet.
        /// </summary>
        private struct SharedFormulaGroupChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
        {
            private readonly object _sharedGroupKey;
            private readonly WorksheetRegionAddress _sharedGroupRegionAddress;
            private readonly Worksheet _worksheet;

            public SharedFormulaGroupChangeContext(WorksheetRegionAddress sharedGroupRegion, object sharedGroupKey, Worksheet worksheet)
            {
                this._worksheet = worksheet;
                this._sharedGroupKey = sharedGroupKey;
                this._sharedGroupRegionAddress = sharedGroupRegion;
            }

            public void Undo()
            {
                // Sheet returns _worksheet, so this is null only when the context was built
                // without a worksheet.
                Worksheet worksheet = this.Sheet as Worksheet;
                if (worksheet == null)
                    return;

                // The indexer adds the key if it is missing and replaces its region otherwise.
                worksheet._sharedFormulaRegionsBySharedGroupKey[this._sharedGroupKey] = this._sharedGroupRegionAddress;
            }

            #region IChangeInfoContext Members

            public Workbook Workbook
            {
                get { return this._worksheet.Workbook; }
            }

            public Sheet Sheet
            {
                get { return this._worksheet; }
            }

            public object Source
            {
                get { return this._sharedGroupRegionAddress; }
            }

            #endregion
        }

        #endregion SharedFormulaGroupChangeContext Struct

        #region SharedFormulasShiftChangeContext Struct

        /// <summary>
        /// Undo state for a shift of shared formula regions. It holds entries removed from the
        /// key-to-region map with their regions, entries changed with their earlier regions, and
        /// keys added. A null field means that kind of edit did not happen.
        /// </summary>
        private struct SharedFormulasShiftChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
        {
            private readonly Worksheet _worksheet;
            private readonly KeyValuePair<object, WorksheetRegionAddress>[] _deleted;
            private readonly KeyValuePair<object, WorksheetRegionAddress>[] _modified;
            private readonly object[] _added;

            public SharedFormulasShiftChangeContext(Worksheet worksheet, List<KeyValuePair<object, WorksheetRegionAddress>> deleted, List<KeyValuePair<object, WorksheetRegionAddress>> modified, List<object> added)
            {
                this._worksheet = worksheet;
                // ToArray copies each list, so later edits to the caller's lists do not change
                // this record.
                this._deleted = deleted == null ? null : deleted.ToArray();
                this._modified = modified == null ? null : modified.ToArray();
                this._added = added == null ? null : added.ToArray();
            }

            /// <summary>
            /// Reverses each kind of edit and records the inverse of each. Added keys are removed
            /// and recorded as deleted. Deleted entries are restored and recorded as added.
            /// Modified entries take back their old region, and the current region is recorded. The
            /// inverse is then reported as a new shift change, so this undo can itself be reversed.
            /// </summary>
            public void Undo()
            {
                Worksheet worksheet = this.Sheet as Worksheet;
                if (worksheet == null)
                    return;

                bool oldPreventUndoUnitCreation = this.Workbook.PreventUndoUnitCreation;
                // Undo creation is enabled while the inverse change is reported below. The
                // previous setting is restored at the end.
                this.Workbook.PreventUndoUnitCreation = false;

                // Each inverse list exists only when its source array does, so a kind of edit
                // absent here is also null in the inverse context.
                List<object> addedKeysForUndoData = this._deleted == null ? null : new List<object>(this._deleted.Length);
                List<KeyValuePair<object, WorksheetRegionAddress>> deletedSharedFormulasForUndoData = this._added == null ? null : new List<KeyValuePair<object, WorksheetRegionAddress>>(this._added.Length);
                List<KeyValuePair<object, WorksheetRegionAddress>> modifiedSharedFormulasForUndoData = this._modified == null ? null : new List<KeyValuePair<object, WorksheetRegionAddress>>(this._modified.Length);

                if (this._added != null)
                {
                    foreach (object key in this._added)
                    {
                        WorksheetRegionAddress address;
                        // Keys no longer in the map are skipped and left out of the inverse.
                        if (worksheet._sharedFormulaRegionsBySharedGroupKey.TryGetValue(key, out address))
                        {
                            worksheet._sharedFormulaRegionsBySharedGroupKey.Remove(key);
                            deletedSharedFormulasForUndoData.Add(new KeyValuePair<object, WorksheetRegionAddress>(key, address));
                        }
                    }
                }

                if (this._deleted != null)
                {
                    foreach (KeyValuePair<object, WorksheetRegionAddress> pair in this._deleted)
                    {
                        // The indexer restores the entry even if the key has since been added
                        // again, replacing whatever region it has now.
                        worksheet._sharedFormulaRegionsBySharedGroupKey[pair.Key] = pair.Value;
                        addedKeysForUndoData.Add(pair.Key);
                    }
                }

                if (this._modified != null)
                {
                    foreach (KeyValuePair<object, WorksheetRegionAddress> pair in this._modified)
                    {
                        WorksheetRegionAddress oldAddress;
                        // Only keys still present are restored. For example, if key K now maps to
                        // A1:A5 and the record holds A1:A3, K gets A1:A3 and the inverse records
                        // (K, A1:A5).
                        if (worksheet._sharedFormulaRegionsBySharedGroupKey.TryGetValue(pair.Key, out oldAddress))
                        {
                            worksheet._sharedFormulaRegionsBySharedGroupKey[pair.Key] = pair.Value;
                            modifiedSharedFormulasForUndoData.Add(new KeyValuePair<object, WorksheetRegionAddress>(pair.Key, oldAddress));
                        }
                    }
                }

                // Fetches the change info registered under SharedFormulasShiftID. The cast
                // requires that entry to use this context type with an object value.
                ChangeInfo<SharedFormulasShiftChangeContext, object> changeInfo = (ChangeInfo<SharedFormulasShiftChangeContext, object>)Worksheet._ChangeInfos[Worksheet.SharedFormulasShiftID];
                SharedFormulasShiftChangeContext undoContext = new SharedFormulasShiftChangeContext(worksheet, deletedSharedFormulasForUndoData, modifiedSharedFormulasForUndoData, addedKeysForUndoData);
                // The inverse lists are passed in the constructor's deleted, modified, added
                // order, so each kind maps to its opposite.
                changeInfo.OnChange(undoContext, null, null);

                this.Workbook.PreventUndoUnitCreation = oldPreventUndoUnitCreation;
            }

            #region IChangeInfoContext Members

            public Workbook Workbook
            {
                get { return this._worksheet.Workbook; }
            }

            public Sheet Sheet
            {
                get { return this._worksheet; }
            }

            public object Source
            {
                get { return this._worksheet; }
            }

            #endregion
        }

        #endregion SharedFormulasShiftChangeContext Struct

        #region IterateCachedRegionCallback type

        /// <summary>
        /// Callback invoked with a cached region. The out parameter reports whether the callback
        /// modified that region.
        /// </summary>
        private delegate void IterateCachedRegionCallback(WorksheetRegion region, out bool modified);

        #endregion IterateCachedRegionCallback type
    }
    #endregion Worksheet Class
}
