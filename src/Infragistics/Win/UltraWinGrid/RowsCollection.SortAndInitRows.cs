/*
 * Keeps a grid rows collection's order in step with the band's sorting and grouping. It sorts data
 * rows by the band's sorted columns, builds nested group-by rows from one flat sorted array, and
 * adds or removes single rows without a full rebuild. It also moves individual rows and groups
 * back to their sorted places, and repairs scroll-region first rows and the selection afterwards.
 * When grouping is rebuilt, the top-level collection sorts every row once, then
 * CreateGroupByRowsHelper recurses through child collections, which all consume one shared
 * startIndex. Version fields record which sort and grouping state has been applied so later calls
 * can skip work, and the inEnsureSortOrder, inInitNonGroupByRows and inInitGroupByRows flags guard
 * against re-entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class RowsCollection : Infragistics.Shared.SubObjectsCollectionBase, IComparer, IEnumerable<UltraGridRow>, IEnumerable
    {
        /// <summary>
        /// Re-sorts the rows only when the layout's grand verify version and the sorted columns'
        /// sort version have both moved on since the last pass, and returns early in many cases.
        /// The flag is restored in the finally block, so a nested call puts back the outer value
        /// instead of clearing it.
        /// </summary>
        private void EnsureSortOrder()
        {
            bool wasInEnsureSortOrder = inEnsureSortOrder;
            inEnsureSortOrder = true;
            try
            {
                // Cheap first check: nothing in the layout has changed since the last
                // verification.
                if (Band.Layout.GrandVerifyVersion == verifiedGrandVersion_EnsureSortOrder)
                {
                    return;
                }

                SortedColumnsCollection sortedColumns = Band.InternalSortedColumns;
                // && binds tighter than ||, so this reads as (sorted columns exist and are
                // processing new sorted columns) or InSyncRows. It returns before the grand
                // version is recorded, so a later call tries again.
                if (sortedColumns != null && sortedColumns.inProcessingNewSortedColumns || InSyncRows)
                {
                    return;
                }

                // Recorded before the remaining early returns, so those outcomes are not
                // re-examined until the grand version changes again.
                verifiedGrandVersion_EnsureSortOrder = Band.Layout.GrandVerifyVersion;

                if (sortedColumns == null)
                {
                    return;
                }

                // Collections of group-by rows are not sorted here, and with zero sorted columns
                // there is nothing to sort.
                if (sortedColumns.SortVersion == sortVersion || sortedColumns.Count < 1 || GroupByColumn != null)
                {
                    return;
                }

                // Same precedence as above: it skips a disposed collection, or one whose first
                // stored row reports another collection as its parent.
                if (Disposed || SparseArray.Count > 0 && SparseArray[0] != null && this != ((UltraGridRow)SparseArray[0]).ParentCollection)
                {
                    return;
                }

                sortVersion = band.SortedColumns.SortVersion;
                ClearMergedCellCache();

                // Under external sorting the rows are not compared here; only a collection under a
                // group-by row is reordered, using ListIndexComparer.
                HeaderClickAction headerClickAction = band.GetHeaderClickActionResolved(false);
                if (HeaderClickAction.ExternalSortSingle == headerClickAction || HeaderClickAction.ExternalSortMulti == headerClickAction)
                {
                    if (parentRow != null && parentRow.IsGroupByRow)
                    {
                        SparseArray.Sort(new RowsCollection.ListIndexComparer());
                        MoveFixedRowsToProperLocation();
                        MaintainScrollPositionHelper();
                    }
                    return;
                }

                // A collection holding one row or none is already in order.
                if (SparseArray.Count > 1)
                {
                    UltraGridRow[] rows = SparseArray.ToArray(true);
                    // A group-by row in the first slot means this collection holds groups, which
                    // are ordered elsewhere.
                    if (rows[0] != null && rows[0].IsGroupByRow)
                    {
                        return;
                    }

                    // RowsSortComparer wraps this collection; the sorted array then replaces the
                    // sparse array's contents.
                    Utilities.SortMergeGeneric<UltraGridRow>(rows, new RowsCollection.RowsSortComparer(this));
                    SparseArray.Clear();
                    SparseArray.AddRange(rows);
                    // A full sort puts every row in place, which clears the flag that SyncRows_Add
                    // sets when it appends a row to a sorted band.
                    hasMovedRows = false;
                    MoveFixedRowsToProperLocation();
                    MaintainScrollPositionHelper();
                    NotifyCalcManager_RowsCollectionSorted();
                }
            }
            finally
            {
                inEnsureSortOrder = wasInEnsureSortOrder;
            }
        }

        /// <summary>
        /// Orders two rows for sorting. Nulls go first when the first sorted column is ascending
        /// and last when it is descending, and a pending add row is pinned to its template
        /// location. Otherwise each sorted column is compared in turn, and a tie on all of them is
        /// broken by ListIndex. Example: column A ties, column B (descending) compares as 1, so the
        /// result is -1.
        /// </summary>
        int IComparer.Compare(object x, object y)
        {
            int result = 0;

            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }

                // Only the first sorted column's direction decides where nulls go.
                if (band.HasSortedColumns && band.SortedColumns[0].SortIndicator == SortIndicator.Descending)
                {
                    return 1;
                }
                return -1;
            }

            if (y == null)
            {
                if (band.HasSortedColumns && band.SortedColumns[0].SortIndicator == SortIndicator.Descending)
                {
                    return -1;
                }
                return 1;
            }

            UltraGridRow row1 = x as UltraGridRow;
            UltraGridRow row2 = y as UltraGridRow;

            // Also covers two non-row objects, because both casts then give null.
            if (row1 == row2)
            {
                return 0;
            }

            // The pending add row stays at the top or bottom regardless of its values. For any
            // other location it falls through to the normal column comparison.
            if (CurrentAddRow != null && (row1 == CurrentAddRow || row2 == CurrentAddRow))
            {
                TemplateAddRowLocation location = TemplateRowLocationDefault;

                if (TemplateAddRowLocation.Top == location)
                {
                    return row1 == CurrentAddRow ? -1 : 1;
                }

                if (TemplateAddRowLocation.Bottom == location)
                {
                    return row1 == CurrentAddRow ? 1 : -1;
                }
            }

            for (int i = 0; i < band.SortedColumns.Count; i++)
            {
                UltraGridColumn column = band.SortedColumns[i];
                // Columns with a negative Index take no part in the comparison.
                if (column.Index < 0)
                {
                    continue;
                }

                // A custom SortComparer receives the two cells, not their values.
                IComparer sortComparer = column.SortComparer;
                if (sortComparer != null)
                {
                    result = sortComparer.Compare(row1.Cells[column], row2.Cells[column]);
                }
                else
                {
                    object value1;
                    object value2;

                    // Bound columns are read through GetCellValue, and unbound ones through the
                    // cell's Value.
                    if (column.IsBound)
                    {
                        value1 = row1.GetCellValue(column);
                        value2 = row2.GetCellValue(column);
                    }
                    else
                    {
                        value1 = row1.Cells[column].Value;
                        value2 = row2.Cells[column].Value;
                    }

                    EmbeddableEditorBase editor1 = column.GetEditor(row1);
                    EmbeddableEditorBase editor2 = column.GetEditor(row2);
                    // An editor can ask for comparison by display text. With one shared editor
                    // only that editor is asked; with two different editors, either one declining
                    // switches both rows to text.
                    bool compareByValue = true;

                    if (editor1 == editor2)
                    {
                        if (editor1 != null && !editor1.ComparesByValue(column.EditorOwnerInfo, row1))
                        {
                            compareByValue = false;
                        }
                    }
                    else if (editor1 != null && !editor1.ComparesByValue(column.EditorOwnerInfo, row1))
                    {
                        compareByValue = false;
                    }
                    else if (editor2 != null && !editor2.ComparesByValue(column.EditorOwnerInfo, row2))
                    {
                        compareByValue = false;
                    }

                    if (!compareByValue)
                    {
                        value1 = row1.GetCellText(column);
                        value2 = row2.GetCellText(column);
                    }

                    result = RowsCollection.RowsSortComparer.DefaultCompare(value1, value2, column);
                }

                // The first column with a non-zero result decides. Descending flips the sign, so 1
                // becomes -1.
                if (result != 0)
                {
                    if (band.SortedColumns[i].SortIndicator == SortIndicator.Descending)
                    {
                        result = result * -1;
                    }
                    return result;
                }
            }

            // When all columns tie, the lower ListIndex comes first. Equal ListIndex gives 1, not
            // 0.
            if (result == 0 && row1 != null && row2 != null && row1 != row2)
            {
                result = row1.ListIndex >= row2.ListIndex ? 1 : -1;
            }

            return result;
        }

        /// <summary>
        /// Fills a leaf collection under a group-by row with consecutive rows from the sorted
        /// array, advancing the caller's startIndex until a row no longer matches the parent group.
        /// The first row is always taken because of the Count &gt; 0 test, so at least one row is
        /// consumed when any remain. Each row's parent collection is set to this collection.
        /// </summary>
        private void CreateGroupByRowRows(UltraGridRow[] rows, ref int startIndex, bool rowsAlreadySorted)
        {
            SparseArray.Clear();
            UltraGridGroupByRow parentGroupByRow = ParentRow as UltraGridGroupByRow;

            while (startIndex < rows.Length)
            {
                UltraGridRow row = rows[startIndex];
                if (parentGroupByRow != null && SparseArray.Count > 0 && !parentGroupByRow.DoesRowMatchGroup(row, true))
                {
                    break;
                }

                SparseArray.Add(row);
                row.InitRowsCollection(this);
                startIndex++;
            }

            rowsDirty = false;

            // The sort version is recorded only when the array was sorted with the final ordering.
            // Otherwise it keeps its old value and a later version check still sees a mismatch.
            if (rowsAlreadySorted)
            {
                sortVersion = band.SortedColumns.SortVersion;
            }
        }

        /// <summary>
        /// Walks the sorted array and starts a new group-by row whenever the current row does not
        /// match the current group. It then recurses into the new group's child collection, which
        /// consumes the matching rows. Example: values A, A, B make group A at index 0, the child
        /// takes indexes 0 and 1 and leaves startIndex at 2, and B then opens a second group.
        /// </summary>
        private void CreateGroupByRowsHelper(UltraGridRow[] rows, ref int startIndex, bool rowsAlreadySorted)
        {
            UltraGridColumn groupByColumn = GroupByColumn;
            ScrollCountManagerSparseArray sparseArray = SparseArray;
            sparseArray.Clear();
            hasMovedRows = false;

            UltraGridGroupByRow parentGroupByRow = ParentRow as UltraGridGroupByRow;
            UltraGridGroupByRow currentGroupByRow = null;

            while (startIndex < rows.Length)
            {
                UltraGridRow row = rows[startIndex];
                // At a nested level, the loop stops as soon as a row leaves the parent's group,
                // handing startIndex back to the caller's loop.
                if (parentGroupByRow != null && sparseArray.Count > 0 && !parentGroupByRow.DoesRowMatchGroup(row, true))
                {
                    break;
                }

                if (currentGroupByRow == null || !currentGroupByRow.DoesRowMatchGroup(row, false))
                {
                    currentGroupByRow = new UltraGridGroupByRow(band, this, groupByColumn, row);
                    sparseArray.Add(currentGroupByRow);

                    IGroupByEvaluator evaluator = groupByColumn.GroupByEvaluatorResolved;
                    if (evaluator != null)
                    {
                        // The evaluator supplies the group's common value from its first row.
                        currentGroupByRow.InitializeCommonValue(evaluator.GetGroupByValue(currentGroupByRow, row));
                    }

                    int previousStartIndex = startIndex;
                    // The first child band either nests a further group-by level or holds the data
                    // rows.
                    UltraGridChildBand childBand = currentGroupByRow.ChildBands[0];
                    if (childBand.IsGroupByChildBand)
                    {
                        childBand.Rows.CreateGroupByRowsHelper(rows, ref startIndex, rowsAlreadySorted);
                    }
                    else
                    {
                        childBand.Rows.CreateGroupByRowRows(rows, ref startIndex, rowsAlreadySorted);
                    }

                    // Forces progress when the child consumed nothing. Example: previous index 5
                    // and startIndex still 5 gives 6, so the loop cannot spin on one row.
                    if (startIndex <= previousStartIndex)
                    {
                        startIndex = 1 + previousStartIndex;
                    }

                    currentGroupByRow.FireInitializeRow();
                }
            }

            // A custom GroupByComparer reorders the finished groups, and the order is reversed
            // unless the column is ascending.
            if (groupByColumn.GroupByComparer != null)
            {
                sparseArray.Sort(groupByColumn.GroupByComparer);
                if (SortIndicator.Ascending != groupByColumn.SortIndicator)
                {
                    sparseArray.Reverse();
                }
            }

            rowsDirty = false;
            // Records the direction and hierarchy versions this grouping was built for.
            verifiedGroupBySortDirectionAscending = SortIndicator.Ascending == groupByColumn.SortIndicator;
            verifiedGroupByHierarchyVersion = groupByColumn.GroupByHierarchyVersion;
            verifiedGroupByHierarchyBandsVersion = band.GroupByHierarchyVersion;
        }

        /// <summary>
        /// Moves the pending add row to index 0 for Top, or to the last index for any other
        /// non-default location. Example: 5 rows, add row at 2, Bottom gives target 4; it is
        /// removed and reinserted at 4, the end. An empty array gives target -1, which the guard
        /// below rejects.
        /// </summary>
        internal void EnsureAddRowPositionedCorrectly()
        {
            TemplateAddRowLocation location = TemplateRowLocationDefault;
            if (currentAddRow != null && location != default(TemplateAddRowLocation))
            {
                int targetIndex = TemplateAddRowLocation.Top != location ? SparseArray.Count - 1 : 0;
                int currentIndex = SparseArray.IndexOf(currentAddRow);

                if (currentIndex >= 0 && targetIndex >= 0 && currentIndex != targetIndex)
                {
                    SparseArray.RemoveAt(currentIndex);
                    SparseArray.Insert(targetIndex, currentAddRow);
                }
            }
        }

        private void InitNonGroupByRows()
        {
            InitNonGroupByRows(null);
        }

        /// <summary>
        /// Rebuilds a non-grouped collection from the unsorted actual rows, sorting them unless the
        /// band has no sorted columns or uses external sorting. It returns at once for collections
        /// under a group-by row, since CreateGroupByRowRows fills those. The finally block notifies
        /// the calc manager on every exit, early returns included.
        /// </summary>
        private void InitNonGroupByRows(IList fireInitializeRowOnTheseRows)
        {
            if (inInitNonGroupByRows)
            {
                return;
            }

            inInitNonGroupByRows = true;
            try
            {
                if (ParentRow is UltraGridGroupByRow)
                {
                    return;
                }

                ClearMergedCellCache();

                RowsCollection.RowsSparseArray actualRows = UnSortedActualRows;
                // Every row's parent collection is pointed here before the array is rebuilt.
                foreach (UltraGridRow row in actualRows.NonNullItems)
                {
                    row.InitRowsCollection(this);
                }

                SparseArray.Clear();

                bool sortRows = band.HasSortedColumns;
                if (sortRows)
                {
                    HeaderClickAction headerClickAction = band.GetHeaderClickActionResolved(false);
                    if (HeaderClickAction.ExternalSortSingle == headerClickAction || HeaderClickAction.ExternalSortMulti == headerClickAction)
                    {
                        sortRows = false;
                    }
                }

                if (!sortRows)
                {
                    SparseArray.AddRange(actualRows);
                    // Decremented so the special-rows cache no longer matches the version it was
                    // verified against.
                    verifiedSpecialRowsCacheVersion--;
                    EnsureAddRowPositionedCorrectly();

                    if (fireInitializeRowOnTheseRows != null)
                    {
                        FireInitializeRow(fireInitializeRowOnTheseRows);
                    }
                }
                else
                {
                    // The third argument is true only when the event list is the same object as
                    // the actual rows.
                    UltraGridRow[] rows = actualRows.ToArray(true, false, ReferenceEquals(actualRows, fireInitializeRowOnTheseRows));

                    // Rows are placed in the collection in unsorted order before the events fire,
                    // and the sorted array then replaces them.
                    if (fireInitializeRowOnTheseRows != null)
                    {
                        SparseArray.AddRange(rows);
                        FireInitializeRow(fireInitializeRowOnTheseRows);
                    }

                    Utilities.SortMerge(rows, new RowsCollection.RowsSortComparer(this, false, rows.Length));
                    SparseArray.Clear();
                    SparseArray.AddRange(rows);
                }

                MaintainScrollPositionHelper();
                // Stores the version just applied, so the version check in EnsureSortOrder will
                // match it.
                sortVersion = band.SortedColumns.SortVersion;
                verifiedGroupByHierarchyBandsVersion = band.GroupByHierarchyVersion;
            }
            finally
            {
                inInitNonGroupByRows = false;
                NotifyCalcManager_RowsCollectionResynced();
            }
        }

        /// <summary>
        /// Rebuilds the whole group-by hierarchy; any collection that is not top-level hands the
        /// work to the top-level one. All rows are sorted once, groups are built from that order,
        /// and then scroll regions, the active row and the selection are brought up to date.
        /// </summary>
        private void InitGroupByRows()
        {
            if (inInitGroupByRows)
            {
                return;
            }

            if (!IsTopLevel)
            {
                TopLevelRowsCollection.InitGroupByRows();
                return;
            }

            inInitGroupByRows = true;
            try
            {
                BumpVerifyVersion();
                rowsDirty = false;
                ClearMergedCellCache();

                UltraGridRow[] rows = UnSortedActualRows.ToArray(true, false);
                RowsCollection.RowsSortComparer sortComparer = new RowsCollection.RowsSortComparer(this, true, -1);
                Utilities.SortMerge(rows, sortComparer);

                UltraGridRow activeRow = this.Layout.ActiveRow;
                // An unmodified add row from the template is cancelled before regrouping, and
                // ActiveRow is read again afterwards.
                if (activeRow != null && activeRow.IsUnModifiedAddRowFromTemplate)
                {
                    activeRow.CancelEdit();
                    activeRow = this.Layout.ActiveRow;
                }

                int startIndex = 0;
                // Passes false for rowsAlreadySorted when the comparer reports
                // groupByEvaluatorExUsed, so leaf collections do not record the sort version.
                CreateGroupByRowsHelper(rows, ref startIndex, !sortComparer.groupByEvaluatorExUsed);

                // Scroll regions are reset only when this collection can show: at top level or
                // under an expanded parent.
                if (ParentRow == null || ParentRow.Expanded)
                {
                    this.Layout.RowScrollRegions.ResetFirstRowIfDescendantOf(this);
                    this.Layout.RowScrollRegions.DirtyAllVisibleRows(false);
                }

                UltraGridRow newActiveRow = null;
                // At top level the first row becomes active. Under a parent, this happens only if
                // the old active row was inside it, the parent and all its ancestors are expanded,
                // and data-source position changes are not ignored.
                if (Count > 0)
                {
                    if (parentRow == null)
                    {
                        newActiveRow = this[0];
                    }
                    else if (activeRow != null && activeRow.IsDescendantOf(parentRow))
                    {
                        if (parentRow.Expanded && parentRow.AllAncestorsExpanded && !this.Layout.IgnoreDataSourePositionChange)
                        {
                            newActiveRow = this[0];
                        }
                    }
                }

                UltraGrid grid = this.Layout.Grid as UltraGrid;

                // The active row is set only on the display layout. The row is then selected and
                // made the pivot only if group-by rows are selectable and it is not yet selected.
                if (newActiveRow != null && this.Layout.IsDisplayLayout)
                {
                    this.Layout.Grid.ActiveRow = newActiveRow;

                    if (grid != null && grid.ActiveRow != null && SelectType.None != Band.SelectTypeGroupByRowResolved && !grid.Selected.Rows.Contains(grid.ActiveRow))
                    {
                        bool dontUpdateWhenSelecting = this.Layout.DontUpdateWhenSelecting;
                        // DontUpdateWhenSelecting is raised during the selection and restored in
                        // finally, even if selecting throws.
                        this.Layout.DontUpdateWhenSelecting = true;
                        try
                        {
                            grid.InternalSelectItem(grid.ActiveRow, true, true);
                            grid.SetPivotItem(grid.ActiveRow, false);
                        }
                        finally
                        {
                            this.Layout.DontUpdateWhenSelecting = dontUpdateWhenSelecting;
                        }
                    }
                }
                else if (grid != null)
                {
                    // With no new active row, the grid checks that its current active row is still
                    // valid.
                    grid.VerifyActiveRowValid();
                }
            }
            finally
            {
                inInitGroupByRows = false;
                NotifyCalcManager_RowsCollectionResynced();
            }
        }

        internal void InitRows()
        {
            SyncRows();
        }

        internal void SyncRows_Add(UltraGridRow row)
        {
            SyncRows_Add(row, -1);
        }

        /// <summary>
        /// Adds one row without a full rebuild. A plain collection inserts at desiredIndex if it is
        /// in range, at the top for a Top template add row, or else at the end, marking
        /// hasMovedRows in a sorted band. A group-by collection sends the row into the first
        /// matching group, recursing down, or creates a new group at its sorted position.
        /// </summary>
        internal void SyncRows_Add(UltraGridRow row, int desiredIndex)
        {
            if (!IsGroupByRows)
            {
                // desiredIndex equal to Count is out of range here, so the row is appended through
                // the last branch. Example: Count 3 and desiredIndex 3 append the row.
                if (desiredIndex >= 0 && desiredIndex < SparseArray.Count)
                {
                    SparseArray.Insert(desiredIndex, row);
                }
                else if (row == CurrentAddRow && TemplateAddRowLocation.Top == TemplateRowLocationDefault)
                {
                    SparseArray.Insert(0, row);
                }
                else
                {
                    SparseArray.Add(row);
                    if (band != null && band.HasSortedColumns)
                    {
                        hasMovedRows = true;
                    }
                }

                if (row.ParentCollection != this)
                {
                    row.InitRowsCollection(this);
                }

                NotifyCalcManager_RowAdded(row);
                return;
            }

            UltraGridGroupByRow matchingGroupByRow = null;
            // The foreach casts each entry to UltraGridGroupByRow, so every entry here must be a
            // group-by row.
            foreach (UltraGridGroupByRow groupByRow in SparseArray)
            {
                if (groupByRow.DoesRowMatchGroup(row))
                {
                    matchingGroupByRow = groupByRow;
                    break;
                }
            }

            if (matchingGroupByRow != null)
            {
                matchingGroupByRow.Rows.SyncRows_Add(row);
                return;
            }

            UltraGridColumn groupByColumn = GroupByColumn;
            UltraGridGroupByRow newGroupByRow = new UltraGridGroupByRow(band, this, groupByColumn, row);

            IGroupByEvaluator evaluator = groupByColumn.GroupByEvaluatorResolved;
            if (evaluator != null)
            {
                newGroupByRow.InitializeCommonValue(evaluator.GetGroupByValue(newGroupByRow, row));
            }

            // A negative location appends the new group at the end.
            int insertLocation = GetGroupByRowInsertLocation(newGroupByRow);
            if (insertLocation >= 0)
            {
                SparseArray.Insert(insertLocation, newGroupByRow);
            }
            else
            {
                SparseArray.Add(newGroupByRow);
            }

            newGroupByRow.InitRowsCollection(this);
            newGroupByRow.Rows.SyncRows_Add(row);

            // The first group in the collection fixes the verified sort direction.
            if (SparseArray.Count == 1)
            {
                verifiedGroupBySortDirectionAscending = groupByColumn.SortIndicator == SortIndicator.Ascending;
            }

            verifiedGroupByHierarchyVersion = groupByColumn.GroupByHierarchyVersion;
            NotifyCalcManager_RowAdded(newGroupByRow);

            // Any exception from firing InitializeRow for the new group is caught and ignored, so
            // the add still completes.
            try
            {
                newGroupByRow.FireInitializeRow();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// After a removal, an empty collection under a group-by row removes that group from its
        /// own parent, marks it deleted, and repeats one level up. Example: removing the last row
        /// of group B, the only group under A, removes B and then A.
        /// </summary>
        private void SyncRows_RemoveHelper()
        {
            UltraGridGroupByRow parentGroupByRow = ParentRow as UltraGridGroupByRow;
            if (parentGroupByRow != null && parentGroupByRow.Rows.Count == 0)
            {
                if (parentGroupByRow.ParentCollection != null)
                {
                    parentGroupByRow.ParentCollection.NotifyCalcManager_RowDeleted(parentGroupByRow);
                }

                parentGroupByRow.ParentCollection.SparseArray.Remove(parentGroupByRow);
                parentGroupByRow.deleted = true;
                parentGroupByRow.ParentCollection.SyncRows_RemoveHelper();
            }
        }

        internal void SyncRows_Remove(UltraGridRow row)
        {
            SyncRows_Remove(row, true);
        }

        /// <summary>
        /// Lets each row scroll region move its first row off the row being deleted. dontSyncRows
        /// is raised around every call and restored in finally, even if AdjustFirstRow throws.
        /// </summary>
        internal void EnsureProperFirstRowInRowScrollRegions(UltraGridRow rowBeingDeleted)
        {
            RowScrollRegionsCollection regions = this.Layout == null ? null : this.Layout.RowScrollRegions;
            if (regions == null)
            {
                return;
            }

            for (int i = 0; i < regions.Count; i++)
            {
                RowScrollRegion region = regions[i];
                bool wasDontSyncRows = dontSyncRows;
                dontSyncRows = true;
                try
                {
                    region.AdjustFirstRow(rowBeingDeleted);
                }
                finally
                {
                    dontSyncRows = wasDontSyncRows;
                }
            }
        }

        /// <summary>
        /// Removes the row from its own parent collection, which need not be this one, after
        /// notifying the calc manager. It then prunes any emptied groups, clears the row's
        /// selection and maintains the scroll position.
        /// </summary>
        internal void SyncRows_Remove(UltraGridRow row, bool setDeletedFlag)
        {
            if (row.ParentCollection != null)
            {
                row.ParentCollection.NotifyCalcManager_RowDeleted(row);
            }

            row.ParentCollection.SparseArray.Remove(row);

            if (setDeletedFlag)
            {
                row.deleted = true;
            }

            row.ParentCollection.SyncRows_RemoveHelper();

            // When setDeletedFlag is false, the row keeps its selection state.
            if (setDeletedFlag)
            {
                EnsureNotInSelectedRowsCollection(row);
            }

            MaintainScrollPositionHelper();
        }

        /// <summary>
        /// Moves one data row to its sorted place. Null rows, group-by rows and rows not in this
        /// collection are ignored, and EnsureNotDirty runs before the sorted-column and array
        /// checks.
        /// </summary>
        internal void EnsureCorrectSortPosition(UltraGridRow row)
        {
            if (row == null)
            {
                return;
            }

            if (row is UltraGridGroupByRow)
            {
                return;
            }

            if (!Contains(row))
            {
                return;
            }

            EnsureNotDirty();

            if (!Band.HasSortedColumns)
            {
                return;
            }

            IList rows = SparseArray;
            if (rows.IndexOf(row) < 0)
            {
                return;
            }

            MoveRowToCorrectSortOrder(row);
        }

        /// <summary>
        /// Binary-searches the groups for where groupByRow belongs, skipping over the group itself.
        /// Groups are compared by GroupByComparer, else by SortComparer on the first child cells
        /// when both groups have rows, else by DefaultCompare of their values, negated when
        /// descending. Example: [A, C, E] with new group D (currentIndex -1): middle C gives low 2,
        /// middle E gives high 1, so it returns 2.
        /// </summary>
        private int GetGroupByRowInsertLocation(UltraGridGroupByRow groupByRow)
        {
            if (groupByRow.ParentCollection != this || GroupByColumn == null || !IsGroupByRows)
            {
                return -1;
            }

            Infragistics.Shared.SparseArray rows = SparseArray;
            UltraGridColumn groupByColumn = GroupByColumn;
            bool ascending = SortIndicator.Ascending == groupByColumn.SortIndicator;
            IComparer groupByComparer = groupByColumn.GroupByComparer;
            IComparer sortComparer = groupByColumn.SortComparer;

            int low = 0;
            int high = rows.Count - 1;
            int currentIndex = rows.IndexOf(groupByRow);

            while (low <= high)
            {
                int middle = (low + high) / 2;
                UltraGridGroupByRow middleRow = (UltraGridGroupByRow)rows[middle];

                // When the middle is the group itself, the next entry is compared instead.
                // middle+1 stays within range because low < high makes middle < high. With low ==
                // high, the search stops on the group's own index.
                if (middleRow == groupByRow)
                {
                    if (low == high)
                    {
                        break;
                    }

                    middle++;
                    middleRow = (UltraGridGroupByRow)rows[middle];
                }

                int comparison;
                if (groupByComparer != null)
                {
                    comparison = groupByComparer.Compare(groupByRow, middleRow);
                }
                else if (sortComparer != null && groupByRow.Rows.Count > 0 && middleRow.Rows.Count > 0)
                {
                    comparison = sortComparer.Compare(groupByRow.Rows[0].Cells[groupByColumn], middleRow.Rows[0].Cells[groupByColumn]);
                }
                else
                {
                    comparison = RowsCollection.RowsSortComparer.DefaultCompare(groupByRow.Value, middleRow.Value, groupByColumn);
                }

                if (!ascending)
                {
                    comparison = -comparison;
                }

                if (comparison < 0)
                {
                    high = middle - 1;
                }
                else if (comparison > 0)
                {
                    low = middle + 1;
                }
                else if (currentIndex >= 0 && currentIndex < middle)
                {
                    high = middle - 1;
                }
                else
                {
                    low = middle + 1;
                }
            }

            return low;
        }

        /// <summary>
        /// The location is computed with the group still in the array, so removing it first shifts
        /// later indexes down by one. Example: the group at 1 with location 4 is reinserted at 3.
        /// </summary>
        internal void EnsureCorrectSortPosition(UltraGridGroupByRow groupByRow)
        {
            int currentIndex = IndexOf(groupByRow);
            if (currentIndex < 0)
            {
                return;
            }

            int insertLocation = GetGroupByRowInsertLocation(groupByRow);
            if (insertLocation != currentIndex && insertLocation >= 0)
            {
                SparseArray.RemoveAt(currentIndex);

                if (currentIndex < insertLocation)
                {
                    insertLocation--;
                }

                SparseArray.Insert(insertLocation, groupByRow);
            }
        }

        /// <summary>
        /// Acts only when an UltraGrid has allocated its selection and its display layout is this
        /// band's layout; it then removes the row and its cells from the selection.
        /// </summary>
        private void EnsureNotInSelectedRowsCollection(UltraGridRow row)
        {
            if (row == null)
            {
                return;
            }

            UltraGrid grid = Band.Layout.Grid as UltraGrid;
            if (grid == null || !grid.HasSelectedBeenAllocated || grid.DisplayLayout != Band.Layout)
            {
                return;
            }

            if (row.Selected)
            {
                int index = grid.Selected.Rows.IndexOf(row);
                if (index >= 0)
                {
                    grid.Selected.Rows.RemoveAt(index);
                }
            }

            if (grid.Selected.HasCells && row.HasCells)
            {
                row.Cells.RemoveCellsFromSelected(grid.Selected.Cells);
            }
        }

        /// <summary>
        /// Drops selected rows, and selected cells of rows, that are no longer IsStillValid.
        /// Walking backwards keeps removals from shifting entries not yet visited.
        /// </summary>
        private void UnSelectRowsNotInCollection()
        {
            UltraGrid grid = Band.Layout.Grid as UltraGrid;
            if (grid == null || !grid.HasSelectedBeenAllocated || grid.DisplayLayout != Band.Layout)
            {
                return;
            }

            Selected selected = grid.Selected;

            if (selected.HasRows)
            {
                SelectedRowsCollection selectedRows = selected.Rows;
                for (int i = selectedRows.Count - 1; i >= 0; i--)
                {
                    UltraGridRow row = selectedRows[i];
                    if (row != null && !row.IsStillValid)
                    {
                        selectedRows.Remove(row);
                    }
                }
            }

            if (selected.HasCells)
            {
                SelectedCellsCollection selectedCells = selected.Cells;
                for (int i = selectedCells.Count - 1; i >= 0; i--)
                {
                    UltraGridCell cell = selectedCells[i];
                    UltraGridRow row = cell == null ? null : cell.Row;
                    if (row != null && !row.IsStillValid)
                    {
                        selectedCells.Remove(cell);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the row's cached comparison object when it has one, and otherwise derives it from
        /// the cached list object.
        /// </summary>
        internal static object GetObjectForRowComparisionFromRow(UltraGridRow row)
        {
            if (row.listObject_ForComparison != null)
            {
                return row.listObject_ForComparison;
            }

            return GetObjectForRowComparision(row.InternalCachedListObject);
        }

        internal static object GetObjectForRowComparision(object listObject)
        {
            // A DataRowView is unwrapped to its DataRow, so rows are matched by the underlying
            // DataRow rather than by the view wrapper.
            DataRowView dataRowView = listObject as DataRowView;
            if (dataRowView != null)
            {
                return dataRowView.Row;
            }

            return listObject;
        }

        /// <summary>
        /// After a rebuild, points each row scroll region's first row at the row of this collection
        /// that now holds the same list object. A hashtable lookup gives the new list index, and
        /// without a hashtable a linear search compares by reference. It falls back to the first
        /// unsorted row.
        /// </summary>
        internal void AdjustScrollRegionFirstRow(Hashtable hash)
        {
            RowScrollRegionsCollection regions = Band.Layout.RowScrollRegions;

            for (int i = 0; i < regions.Count; i++)
            {
                RowScrollRegion region = regions[i];
                UltraGridRow firstRow = region.InternalFirstRow;
                UltraGridRow newFirstRow = null;

                // Skips regions whose first row is neither in this band nor in a band below it.
                if (firstRow == null || Band != firstRow.Band && !firstRow.Band.IsDescendantOfBand(Band))
                {
                    continue;
                }

                // Climbs from a descendant-band row through parent rows until it reaches this band
                // or runs out of parents.
                while (firstRow != null && Band != firstRow.Band && firstRow.ParentCollection != null && firstRow.ParentCollection.parentRow != null)
                {
                    firstRow = firstRow.ParentCollection.parentRow;
                }

                // A first row under another parent row is not among these rows.
                if (firstRow != null && firstRow.ParentCollection != null && firstRow.ParentCollection.TopLevelRowsCollection != this)
                {
                    continue;
                }

                if (firstRow != null)
                {
                    object listObject = firstRow.InternalCachedListObject;
                    object comparisonObject = GetObjectForRowComparision(listObject);

                    if (comparisonObject != null)
                    {
                        if (hash != null)
                        {
                            RowsCollection.ListObjectHolder holder = null;
                            if (listObject != null && comparisonObject != null)
                            {
                                // A holder with list index -1 serves as the lookup key, and the
                                // stored holder supplies the real list index.
                                holder = (RowsCollection.ListObjectHolder)hash[new RowsCollection.ListObjectHolder(listObject, comparisonObject, -1)];
                            }

                            // The index is bounds-checked before use, since the hashtable may hold
                            // indexes that are out of date.
                            if (holder != null && holder.listIndex >= 0 && holder.listIndex < unsortedActualRows.Count)
                            {
                                newFirstRow = (UltraGridRow)unsortedActualRows[holder.listIndex];
                            }
                        }
                        else
                        {
                            foreach (UltraGridRow row in UnSortedActualRows)
                            {
                                if (GetObjectForRowComparision(row.InternalCachedListObject) == comparisonObject)
                                {
                                    newFirstRow = row;
                                    break;
                                }
                            }
                        }
                    }

                    if (newFirstRow == null && unsortedActualRows != null && unsortedActualRows.Count > 0)
                    {
                        newFirstRow = (UltraGridRow)unsortedActualRows[0];
                    }
                }

                if (newFirstRow != null)
                {
                    region.InternalFirstRow = newFirstRow;
                }
            }
        }

        /// <summary>
        /// Enumerates only non-null items for a sparse array; for any other list it walks the list
        /// itself and skips null entries.
        /// </summary>
        internal static void FireInitializeRow(IList rows)
        {
            Infragistics.Shared.SparseArray sparseArray = rows as Infragistics.Shared.SparseArray;
            IEnumerable items = sparseArray != null ? sparseArray.NonNullItems : rows;

            foreach (UltraGridRow row in items)
            {
                if (row != null)
                {
                    row.FireInitializeRow();
                }
            }
        }

        /// <summary>
        /// Records the added row on the band, where null clears it, and flags that row as an add
        /// row. At top level, or when every ancestor is a current row, it also becomes the grid's
        /// temporary active row.
        /// </summary>
        private void SyncRowsHelper_AddRowHelper(UltraGridRow addedRow)
        {
            Band.addedRow = addedRow;

            if (addedRow == null)
            {
                return;
            }

            Band.addedRow.InternalSetIsAddRow(true);

            if (parentRow == null || parentRow.AreAllAncestorsCurrentRows)
            {
                UltraGrid grid = this.Layout.Grid as UltraGrid;
                if (grid != null)
                {
                    grid.TempActiveRow = Band.addedRow;
                }
            }
        }
    }
}
