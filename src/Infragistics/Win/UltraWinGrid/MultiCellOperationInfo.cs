/*
 * Implements multi-cell copy, cut, delete, paste, undo and redo for the grid that a layout belongs
 * to. The cells to act on come from the selected cells, else the selected rows, else the active
 * cell or row. They are sorted by row and then by visible column position, and laid into a
 * row-major table held by CellsCollection. CellValuesCollection pairs each cell with a
 * CellValueHolder that records the value to write. Copy and cut put the table on the clipboard as
 * a serializable ClipboardData object, as separated text and as HTML. Paste reads that object, or
 * parses clipboard text with ParserTSV, and maps it onto a rectangle that starts at the first
 * selected cell. Value changes are handed to the layout's ActionHistory, which also serves the
 * undo and redo operations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Contains helper methods for dealing with the current multi-cell selection.
    /// </summary>
    public class MultiCellOperationInfo
    {
        /// <summary>
        /// Layout set once in the constructor. Every operation reads its grid, active row and cell,
        /// clipboard separators and action history through it.
        /// </summary>
        private UltraGridLayout layout;

        internal MultiCellOperationInfo(UltraGridLayout layout)
        {
            this.layout = layout;
        }

        internal UltraGridLayout Layout
        {
            get
            {
                return this.layout;
            }
        }

        /// <summary>
        /// A cell takes part in an operation only when neither its row's nor its column's
        /// HiddenResolved is true. Every path that gathers cells from the selection filters through
        /// here.
        /// </summary>
        private static bool CellQualifies(UltraGridCell cell)
        {
            if (cell.Row.HiddenResolved)
                return false;

            if (cell.Column.HiddenResolved)
                return false;

            return true;
        }
        /// <summary>
        /// Lays cells, already sorted by row and then by column position, into a row-major table of
        /// rowCount by columnCount. Row indices count the distinct rows in the order they appear.
        /// Column indices are the visible column positions that actually occur, renumbered from
        /// zero. Slots with no cell stay null. Example: cells at (row A, position 0), (A, 2) and
        /// (B, 2) give rowCount 2, columnCount 2 and the table [A0, A2, null, B2].
        /// </summary>
        private static UltraGridCell[] ConvertToSparseTable(UltraGridCell[] sortedCells, out int rowCount, out int columnCount, out Exception error)
        {
            rowCount = 0;
            columnCount = 0;
            error = null;

            // Keys are Point(column position, row index). Point compares by value, so a second
            // cell at the same location replaces the first one.
            Hashtable table = new Hashtable(sortedCells.Length);
            CellComparer cellComparer = new CellComparer();

            UltraGridRow lastRow = null;
            for (int i = 0; i < sortedCells.Length; ++i)
            {
                UltraGridCell cell = sortedCells[i];

                // A new row is counted only when the row changes from the previous cell. The input
                // must therefore keep all cells of one row next to each other, which the sort in
                // GetCellsCollection provides.
                if (cell.Row != lastRow)
                {
                    ++rowCount;
                    lastRow = cell.Row;
                }

                int row = rowCount - 1;

                // Position of the column in the band's ordered visible columns, or -1 if it is not
                // among them.
                int column = cellComparer.GetAbsoluteLocation(cell.Column);
                table[new Point(column, row)] = cell;
            }

            // Both bounds start at 0, so the range always includes position 0. With only
            // non-negative positions, minX stays 0 and the array below spans positions 0 through
            // maxX.
            int minX = 0;
            int maxX = 0;
            foreach (Point loc in table.Keys)
            {
                minX = Math.Min(minX, loc.X);
                maxX = Math.Max(maxX, loc.X);
            }

            // One slot per position in the range. A slot still holding -1 marks a position that no
            // selected cell uses.
            int[] columns = new int[1 + maxX - minX];
            GridUtils.InitializeArray(columns, -1);

            foreach (Point loc in table.Keys)
            {
                // Marks each position that at least one cell occupies.
                columns[loc.X - minX] = 1;
            }

            columnCount = 0;
            // Renumbers the used positions in ascending order. Example: if only positions 1 and 4
            // are used, they become table columns 0 and 1, and columnCount ends as 2, the number
            // of distinct positions.
            for (int i = 0; i < columns.Length; ++i)
            {
                if (columns[i] > 0)
                {
                    columns[i] = columnCount++;
                }
            }

            // When every slot would be filled, the sorted array already is the row-major table,
            // because cells within each row are ordered by position. It is returned without
            // building a new array.
            if (columnCount * rowCount == sortedCells.Length)
                return sortedCells;

            // Guards the allocation below against a zero dimension; the failure is reported
            // through error and the method returns null.
            if (columnCount <= 0 || rowCount <= 0)
            {
                error = new Exception("Invalid selection.");
                return null;
            }

            UltraGridCell[] gridTable = new UltraGridCell[columnCount * rowCount];
            foreach (DictionaryEntry entry in table)
            {
                Point p = (Point)entry.Key;
                // The slot index is row times columnCount plus the compacted column. This is the
                // same row-major layout that the CellsCollection indexer and ClipboardData read.
                gridTable[p.Y * columnCount + columns[p.X - minX]] = (UltraGridCell)entry.Value;
            }

            return gridTable;
        }


		/// <summary>
		/// Adds a single cell only if it passes CellQualifies.
		/// </summary>
		private static void AddCellsHelper(List<UltraGridCell> list, UltraGridCell cell)
		{
			if (CellQualifies(cell))
				list.Add(cell);
		}
		/// <summary>
		/// Adds every qualifying cell of the row. A row whose SupportsCells is false contributes
		/// nothing.
		/// </summary>
		private static void AddCellsHelper(List<UltraGridCell> list, UltraGridRow row)
		{
			if (row.SupportsCells)
			{
				foreach (UltraGridCell cell in row.Cells)
				{
					AddCellsHelper(list, cell);
				}
			}
		}
        /// <summary>
        /// Collects the cells an operation applies to, by priority. First the selected cells. If
        /// there are none, all qualifying cells of the selected rows. If nothing is selected, the
        /// active cell, or the whole active row when there is no qualifying active cell. The result
        /// is unsorted and may be empty.
        /// </summary>
        private UltraGridCell[] GetCellsForMultiCellOperation(MultiCellOperationContext context, Selected selection)
        {
            List<UltraGridCell> list = new List<UltraGridCell>();

            if (selection.Cells.Count > 0)
            {
                foreach (UltraGridCell cell in selection.Cells)
                {
                    AddCellsHelper(list, cell);
                }
            }
            else
            if (selection.Rows.Count > 0)
            {
                foreach (UltraGridRow row in selection.Rows)
                {
                    AddCellsHelper(list, row);
                }
            }
            else
            {
                UltraGridRow activeRow = this.Layout.ActiveRow;
                UltraGridCell activeCell = this.Layout.ActiveCell;

                // A hidden active cell fails CellQualifies, so the whole active row is used
                // instead, provided there is one.
                if (activeCell != null && CellQualifies(activeCell))
                    AddCellsHelper(list, activeCell);
                else
                if (activeRow != null)
                    AddCellsHelper(list, activeRow);
            }

            return list.ToArray();
        }
        /// <summary>
        /// Returns the band an operation would act on, using the same priority as
        /// GetCellsForMultiCellOperation: first selected cell, first selected row, active cell,
        /// active row. Only the first item's band is read. The result is null when the Selected
        /// object is unavailable, even if an active cell exists.
        /// </summary>
        internal UltraGridBand HasSelectionHelper()
        {
            Selected selected = GetSelectedHelper();
            if (null != selected)
            {
                if (selected.HasCells)
                    return selected.Cells[0].Band;

                if (selected.HasRows)
                    return selected.Rows[0].Band;

                if (null != this.Layout.ActiveCell)
                    return this.Layout.ActiveCell.Band;

                if (null != this.Layout.ActiveRow)
                    return this.Layout.ActiveRow.Band;
            }

            return null;
        }
        /// <summary>
        /// True when any group-by row is selected, even alongside selected cells or rows. With
        /// nothing selected and no active cell, it reflects whether the active row is a group-by
        /// row. Copy, cut and paste are refused while this is true.
        /// </summary>
        internal bool HasGroupByRowSelection
        {
            get
            {
                Selected selected = GetSelectedHelper();

                if (null != selected)
                {
                    if (selected.HasGroupByRows)
                        return true;

                    if (selected.HasCells || selected.HasRows)
                        return false;

                    if (null != this.Layout.ActiveCell)
                        return false;

                    if (null != this.Layout.ActiveRow)
                        return this.Layout.ActiveRow.IsGroupByRow;
                }

                return false;
            }
        }
        /// <summary>
        /// Null when the layout's grid is not an UltraGrid, or when its Selected object has not
        /// been allocated. Callers treat null as having no selection to work with.
        /// </summary>
        internal Selected GetSelectedHelper()
        {
            UltraGrid grid = this.Layout.Grid as UltraGrid;
            if (grid == null || !grid.HasSelectedBeenAllocated)
                return null;

            return grid.Selected;
        }
        /// <summary>
        /// Drops disposed cells from the list and asks the grid to select the rest. When that is
        /// taken as applied, it can activate the first remaining cell and scroll the active item
        /// into view.
        /// </summary>
        internal void ScrollAndSelect(IList<UltraGridCell> cells, bool scrollIntoView, bool activateFirstCell)
        {
            UltraGrid grid = this.Layout.Grid as UltraGrid;
            if (null != grid)
            {
                List<UltraGridCell> validCells = new List<UltraGridCell>();
                foreach (UltraGridCell cell in cells)
                {
                    if (!cell.Disposed)
                        validCells.Add(cell);
                }
                cells = validCells;

                // A false return from SelectNewSelection is treated as the selection having been
                // applied. A true return skips activation and scrolling.
                bool selectionApplied = !grid.SelectNewSelection(cells);

                // Activation and scrolling need at least one cell left after disposed cells are
                // removed.
                if (selectionApplied && cells.Count > 0)
                {
                    UltraGridCell cell = cells[0];
                    if (activateFirstCell)
                        if (cell != null)
                            cell.Activate();

                    if (scrollIntoView)
                        grid.ScrollActiveItemIntoView();
                }
            }
        }
        /// <summary>
        /// Returns null with no error when the Selected object is not available. Otherwise it
        /// validates and shapes the selection through GetCellsCollection.
        /// </summary>
        internal MultiCellOperationInfo.CellsCollection GetCurrentSelection(MultiCellOperationContext context, out Exception error)
        {
            error = null;

            Selected selected = GetSelectedHelper();
            if (null == selected)
                return null;

            return this.GetCellsCollection(context, selected, out error);
        }
        internal MultiCellOperationInfo.CellsCollection GetCellsCollection(MultiCellOperationContext context, Selected selection, out Exception error)
        {
            // The cells are gathered here first, then validated and arranged into a table by the
            // overload that takes an array.
            UltraGridCell[] cells = this.GetCellsForMultiCellOperation(context, selection);
            return this.GetCellsCollection(context, cells, out error);
        }
        /// <summary>
        /// Turns loose cells into a CellsCollection, or returns null with error set. It rejects an
        /// empty input and cells from more than one rows collection. It then sorts the cells by row
        /// and visible column, and builds the table. For every operation except Delete, the table
        /// must have no gaps.
        /// </summary>
        internal MultiCellOperationInfo.CellsCollection GetCellsCollection(MultiCellOperationContext context, UltraGridCell[] cells, out Exception error)
        {
            if (cells == null || cells.Length == 0)
            {
                error = new InvalidOperationException(SR.GetString("MultiCellOperation_Error_NoCellsSelected"));
                return null;
            }

            if (!GridUtils.IsFromSameRowsCollection(cells))
            {
                error = new InvalidOperationException(SR.GetString("MultiCellOperation_Error_CrossParentSelection"));
                return null;
            }

            // Sorting must come first: ConvertToSparseTable counts a new row each time the row
            // changes between neighbouring cells, so unsorted input would count too many rows.
            Utilities.SortMerge(cells, new CellComparer());

            int rowCount;
            int columnCount;
            cells = MultiCellOperationInfo.ConvertToSparseTable(cells, out rowCount, out columnCount, out error);
            if (null != error)
                return null;

            // To delete cells, the selection doesn't have to be rectangular.
            // However, if it's not rectangular, the table will contain nulls.
            //

            if (MultiCellOperation.Delete != context.operationBeingPerformed)
            {
                // A null slot means the selection is not a full rectangle, for example an L shape.
                // Copy, cut and paste need every slot filled.
                bool allSameSize = -1 == Array.IndexOf<UltraGridCell>(cells, null);
                if (!allSameSize)
                {
                    error = new InvalidOperationException(SR.GetString("MultiCellOperation_Error_NonRectangularSelection"));
                    return null;
                }
            }

            return new CellsCollection(this.Layout, cells, rowCount, columnCount);
        }
        /// <summary>
        /// Builds the paste target, a rectangle of rowCount rows by columnCount visible columns of
        /// the anchor's band, starting at anchorCell. Columns are the visible positions to the
        /// right of the anchor. Rows are the anchor row and the visible data rows after it in the
        /// same parent collection. Rows are added to the data source when the anchor is the
        /// template add-row. If the grid runs short, dataRowCount and dataColumnCount, the
        /// clipboard's own size, are the minimum accepted.
        /// </summary>
        internal MultiCellOperationInfo.CellsCollection GetRectangularSelection(UltraGridCell anchorCell, int rowCount, int columnCount, int dataRowCount, int dataColumnCount, out Exception error)
        {
            error = null;
            UltraGridBand band = anchorCell.Band;

            CellComparer cellComparer = new CellComparer();
            int firstColumnAbsoluteLocation = cellComparer.GetAbsoluteLocation(anchorCell.Column);
            // -1 means the anchor's column is not among the band's ordered visible columns, so no
            // rectangle can be placed.
            if (firstColumnAbsoluteLocation < 0)
            {
                error = new Exception("Invalid current selection.");
                return null;
            }

            List<UltraGridColumn> columns = new List<UltraGridColumn>();
            // Stops at the last visible column. The list may then hold fewer than columnCount
            // columns, which is checked further down.
            for (int i = 0; i < columnCount; ++i)
            {
                UltraGridColumn column = cellComparer.GetColumnAt(band, firstColumnAbsoluteLocation + i);
                if (null == column)
                    break;

                columns.Add(column);
            }

            UltraGridRow row0 = anchorCell.Row;
            RowsCollection parent = row0.ParentCollection;

            List<UltraGridRow> rows = new List<UltraGridRow>(rowCount);
            // Pasting more than one row onto the template add-row creates real data rows to
            // receive the values. This happens when the user has not yet modified the current
            // add-row, or when the add-row is fixed at the top or bottom. Otherwise the anchor row
            // alone is used, as for a normal row.
            if (row0.IsAddRowFromTemplate && rowCount > 1)
            {
                if (!parent.CurrentAddRowModifiedByUser || row0.IsFixedTop || row0.IsFixedBottom)
                {
                    bool topOfTable;
                    // Only the template-on-top variants count as top of table. Every other value,
                    // including unknown ones, is treated as bottom.
                    switch (band.AllowAddNewResolved)
                    {
                        case AllowAddNew.Default:
                        case AllowAddNew.Yes:
                        case AllowAddNew.No:
                        case AllowAddNew.TabRepeat:
                            topOfTable = false;
                            break;
                        case AllowAddNew.TemplateOnTop:
                        case AllowAddNew.TemplateOnTopWithTabRepeat:
                        case AllowAddNew.FixedAddRowOnTop:
                            topOfTable = true;
                            break;
                        case AllowAddNew.TemplateOnBottom:
                        case AllowAddNew.FixedAddRowOnBottom:
                            topOfTable = false;
                            break;
                        default:
                            topOfTable = false;
                            break;
                    }

                    UltraGrid grid = this.Layout.Grid as UltraGrid;
                    bool toggledUpdating = false;
                    try
                    {
                        row0.Activated = false; // prevent update ui, etc

                        // Updating is suspended only if the grid is not already updating. The flag
                        // ensures the finally block calls EndUpdate only for a BeginUpdate made
                        // here.
                        if (grid != null && false == grid.IsUpdating)
                        {
                            grid.BeginUpdate();
                            toggledUpdating = true;
                        }

                        // On top, exactly rowCount rows are added, and each one is inserted at the
                        // front of the list, so the last row added comes first. At the bottom, one
                        // extra row is added and the last one is left out of the list. Example:
                        // rowCount 3 at the bottom means 4 adds, with the first 3 kept.
                        int rowsToAdd = (topOfTable ? rowCount : 1 + rowCount);
                    
                        for (int i = 0; i < rowsToAdd; ++i)
                        {
                            UltraGridRow newRow;
                            // If a row cannot be added, the loop stops early. The loop below then
                            // tries to make up the shortfall from existing rows that follow the
                            // anchor.
                            if (!parent.AddTemplateAddRowToDataListHelper(false, out newRow))
                                break;

                            if (topOfTable)
                                rows.Insert(0, newRow);
                            else
                            {
                                if (i < rowsToAdd - 1)
                                    rows.Add(newRow);
                                
                                // Skip last add row that's inserted at the bottom of the collection.
                            }
                        }
                    }
                    finally
                    {
                        if (toggledUpdating)
                            grid.EndUpdate();
                    }
                }
                else
                    rows.Add(row0);
            }
            else
                rows.Add(row0);


            // Fills the remaining slots with the next visible data rows after row0, which still
            // refers to the anchor row. It stops at the end of the parent collection.
            while (rows.Count < rowCount)
            {
                row0 = parent.GetNextVisibleRow(row0, IncludeRowTypes.DataRowsOnly);
                if (null == row0)
                    break;

                rows.Add(row0);
            }

            // Allow extra rows.
            //

            int actualRowCount = rows.Count;

            // Too few rows is accepted as long as at least the clipboard's own row count is
            // available; the list is then trimmed to exactly dataRowCount. Example: a target tiled
            // to 6 rows from 2 clipboard rows, with only 4 rows available, keeps 2 rows.
            if (actualRowCount < rowCount)
            {
                if (actualRowCount >= dataRowCount)
                {
                    rows.RemoveRange(dataRowCount, actualRowCount - dataRowCount);
                }
                else
                {
                    // Fewer rows than the clipboard holds is a failure. The message gets the
                    // requested count and the count found.
                    error = new InvalidOperationException(SR.GetString("MultiCell_Paste_Error_TooManyRows", rowCount, actualRowCount));
                    return null;
                }
            }

            // Allow extra columns.
            //
            int actualColumnCount = columns.Count;

            // Same rule for columns: the target may shrink down to the clipboard's column count,
            // but no further.
            if (actualColumnCount < columnCount)
            {
                if (actualColumnCount >= dataColumnCount)
                {
                    columns.RemoveRange(dataColumnCount, actualColumnCount - dataColumnCount);
                }
                else
                {
                    error = new InvalidOperationException(SR.GetString("MultiCell_Paste_Error_TooManyColumns", columnCount, columns.Count));
                    return null;
                }
            }

            // Row-major table of the final rectangle, with each cell looked up from its row by
            // column. Every slot is filled, so it meets the rectangular rule applied to non-Delete
            // operations.
            UltraGridCell[] cells = new UltraGridCell[rows.Count * columns.Count];
            int count = 0;
            foreach (UltraGridRow row in rows)
            {
                foreach (UltraGridColumn column in columns)
                {
                    cells[count++] = row.Cells[column];
                }
            }

            return new MultiCellOperationInfo.CellsCollection(this.Layout, cells, rows.Count, columns.Count);
        }


        /// <summary>
        /// Checks only whether a ClipboardData object or a string is present, without parsing it.
        /// Text that later yields no cells still counts as suitable here.
        /// </summary>
        internal bool ClipboardHasSuitableData
        {
            get
            {
                MultiCellOperationInfo.ClipboardData data;
                Exception error;
                return GetDataFromClipboardHelper(true, out data, out error);
            }
        }
        /// <summary>
        /// Reads the clipboard and prefers the grid's own ClipboardData object. It falls back to
        /// string text parsed by ParserTSV. With justCheckForExistence it returns true as soon as
        /// either format is present, without reading it. An ExternalException raised while the
        /// clipboard is read ends in false. error is never set here, so failure shows only as false
        /// or null data.
        /// </summary>
        private bool GetDataFromClipboardHelper(bool justCheckForExistence, out MultiCellOperationInfo.ClipboardData data, out Exception error)
        {
            data = null;
            error = null;

            IDataObject dataObject;
            try
            {
                dataObject = Clipboard.GetDataObject();
                if (dataObject == null)
                    return false;

                if (dataObject.GetDataPresent(typeof(ClipboardData)))
                {
                    if (justCheckForExistence)
                        return true;

                    // If the object cannot be read as ClipboardData, the as-cast gives null and
                    // the string format is tried next.
                    data = dataObject.GetData(typeof(ClipboardData)) as ClipboardData;
                    if (null != data)
                        return true;
                }

                if (dataObject.GetDataPresent(typeof(string)))
                {
                    if (justCheckForExistence)
                        return true;

                    string text = dataObject.GetData(typeof(string)) as string;
                    // Empty text is not parsed and ends in false. ParserTSV.Parse may still return
                    // null for text that yields no cells, and true is returned in that case with
                    // null data.
                    if (null != text && text.Length > 0)
                    {
                        data = ParserTSV.Parse(text, this.layout);
                        return true;
                    }
                }
            }
            catch (System.Runtime.InteropServices.ExternalException) { }
            
            return false;
        }
        /// <summary>
        /// Returns null when the clipboard holds nothing usable. Callers must check the result as
        /// well as error.
        /// </summary>
        internal MultiCellOperationInfo.ClipboardData GetDataFromClipboard(out Exception error)
        {
            MultiCellOperationInfo.ClipboardData data;
            this.GetDataFromClipboardHelper(false, out data, out error);
            return data;
        }


        /// <summary>
        /// Builds the clipboard object for copy and cut in three formats: ClipboardData, separated
        /// text and HTML. When asked, it first fires BeforeMultiCellOperation with the Copy
        /// operation; if a handler cancels, it returns null and nothing is placed. The event sees
        /// the holders' data values, because conversion to display text happens afterwards.
        /// </summary>
        private IDataObject GetClipboardDataObject(MultiCellOperationInfo.CellValuesCollection cellValues, bool fireBeforeMultiCellOperationEvent)
        {
            DataObject dataObject = new DataObject();

            MultiCellOperationContext context = new MultiCellOperationInfo.MultiCellOperationContext(MultiCellOperation.Copy);

            UltraGrid grid = this.Layout.Grid as UltraGrid;
            if (fireBeforeMultiCellOperationEvent && null != grid)
            {
                BeforeMultiCellOperationEventArgs args = new BeforeMultiCellOperationEventArgs(context.operationBeingPerformed, cellValues);

                grid.FireEvent(GridEventIds.BeforeMultiCellOperation, args);

                if (args.Cancel)
                    return null;
            }

            // Changes the holders in place to display text. All three formats below then read
            // text, and the ClipboardData object keeps the raw values separately by reading the
            // cells themselves.
            cellValues.ConvertToDisplayText(context);


            dataObject.SetData(typeof(ClipboardData), CreateUltraGridClipboardData(cellValues));
            // SetData with only an object stores it under the object's own type, string.
            // GetDataFromClipboardHelper reads that format back through typeof(string).
            dataObject.SetData(GetTabSeparatedText(cellValues));
            // The HTML is passed as a UTF-8 stream with the header that GetHtmlText writes.
            dataObject.SetData(DataFormats.Html, GetHtmlText(cellValues));

            return dataObject;
        }


        /// <summary>
        /// Returns a value indicating whether column headers will be copied along with
        /// the selected cell text when a multi-cell copy or cut operation is performed.
        /// </summary>
        internal static bool IncludeColumnHeaders(UltraGridBand band)
        {
            // Tests the CopyWithHeaders bit of the band's resolved flags. Headers are written as
            // an extra first line in the text and HTML formats, but not in ClipboardData.
            return 0 != (AllowMultiCellOperation.CopyWithHeaders & band.AllowMultiCellOperationsResolved);
        }


        /// <summary>
        /// Flattens the cells into row-major arrays: column keys taken from the first row, each
        /// cell's own current value, and each holder's value, which is display text after
        /// ConvertToDisplayText. Enumeration skips null slots. The running index matches the
        /// row-major position only because copy and cut tables have no gaps.
        /// </summary>
        internal static ClipboardData CreateUltraGridClipboardData(MultiCellOperationInfo.CellValuesCollection cellValues)
        {
            CellsCollection cells = cellValues.Cells;
            string[] columnKeys = new string[cells.ColumnCount];
            object[] filteredValues = new object[cells.RowCount * cells.ColumnCount];
            object[] texts = new object[cells.RowCount * cells.ColumnCount];


            for (int column = 0; column < cells.ColumnCount; ++column)
            {
                columnKeys[column] = cells[0, column].Column.Key;
            }

            int count = 0;
            foreach (UltraGridCell cell in cells)
            {
                filteredValues[count] = cell.Value;
                texts[count] = cellValues[cell].Value;

                ++count;
            }

            return new ClipboardData(columnKeys, filteredValues, texts, cells.RowCount, cells.ColumnCount);
        }
        /// <summary>
        /// Seeds every holder with its cell's current data value, flagged as not display text.
        /// Paste then overwrites only the cells it maps to, so the others keep their current
        /// values.
        /// </summary>
        internal static MultiCellOperationInfo.CellValuesCollection GetCellValues(MultiCellOperationInfo.CellsCollection cells)
        {
            MultiCellOperationInfo.CellValuesCollection cellValues = new MultiCellOperationInfo.CellValuesCollection(cells);
            foreach (UltraGridCell cell in cells)
            {
                cellValues[cell].Initialize(cell.Value, false);
            }

            return cellValues;
        }
        /// <summary>
        /// Holder value as text, with null turned into an empty string, then wrapped by
        /// ApplyDelimiters. A null delim is passed for HTML.
        /// </summary>
        internal static string GetCellTextHelper(MultiCellOperationInfo.CellValueHolder cvh, string delim)
        {
            string text = cvh.Value != null ? cvh.Value.ToString() : null;

            if (null == text)
                text = string.Empty;

            text = GridUtils.ApplyDelimiters(text, delim);

            return text;
        }
        /// <summary>
        /// Caption of the cell's column header, turned into a single line so it cannot break the
        /// row structure. A null cell gives an empty string.
        /// </summary>
        internal static string GetColumnHeaderText(UltraGridCell cell, string delim)
        {
            string text = null == cell ? string.Empty : GridUtils.ToSingleLine(cell.Column.Header.Caption);

            text = GridUtils.ApplyDelimiters(text, delim);

            return text;
        }
        /// <summary>
        /// Builds the separated text from the layout's resolved separators. It writes an optional
        /// header line, then one line per row with cells joined by the cell separator. Rows are
        /// joined by the row separator, with none after the last row, while the header line is
        /// always followed by one. Example for two rows with headers: H1 S H2 R a S b R c S d,
        /// where S and R stand for the cell and row separators.
        /// </summary>
        internal object GetTabSeparatedText(MultiCellOperationInfo.CellValuesCollection cellValues)
        {
            StringBuilder sb = new StringBuilder();
            MultiCellOperationInfo.CellsCollection cells = cellValues.Cells;

            string rowSeparator = this.Layout.ClipboardRowSeparatorResolved;
            string cellSeparator = this.Layout.ClipboardCellSeparatorResolved;
            string delim = this.Layout.ClipboardCellDelimiterResolved;

            // Whether headers are written depends on the band of the first cell, so the whole
            // table follows that band's setting.
            if (MultiCellOperationInfo.IncludeColumnHeaders(cells[0, 0].Band))
            {
                for (int column = 0; column < cells.ColumnCount; ++column)
                {
                    string cellText = MultiCellOperationInfo.GetColumnHeaderText(cells[0, column], delim);

                    sb.Append(cellText);

                    if (1 + column < cells.ColumnCount)
                        sb.Append(cellSeparator);
                }

                sb.Append(rowSeparator);
            }

            for (int row = 0; row < cells.RowCount; ++row)
            {
                for (int column = 0; column < cells.ColumnCount; ++column)
                {
                    string cellText = MultiCellOperationInfo.GetCellTextHelper(cellValues[cells[row, column]], delim);

                    sb.Append(cellText);

                    if (1 + column < cells.ColumnCount)
                        sb.Append(this.layout.ClipboardCellSeparatorResolved);
                }

                if (1 + row < cells.RowCount)
                    sb.Append(this.layout.ClipboardRowSeparatorResolved);
            }

            return sb.ToString();
        }
        /// <summary>
        /// Produces the clipboard HTML format. A text header gives byte offsets of the HTML and of
        /// the fragment, followed by a document holding one table. Offsets are UTF-8 byte counts
        /// taken while the string is built. A header filled with zeros is written first so its
        /// length is known, and it is replaced by the real numbers at the end.
        /// </summary>
        internal static object GetHtmlText(MultiCellOperationInfo.CellValuesCollection cellValues)
        {
            Encoding encoding = Encoding.UTF8;
            MultiCellOperationInfo.CellsCollection cells = cellValues.Cells;
            StringBuilder sb = new StringBuilder();
            
            string header = "Version:1.0\r\nStartHTML:{0:0000000000}\r\nEndHTML:{1:0000000000}\r\nStartFragment:{2:0000000000}\r\nEndFragment:{3:0000000000}\r\n";
            // Each offset is padded to ten digits. The blank header and the final one therefore
            // have the same length, and the measured offsets stay correct after the replacement.
            string headerBlank = string.Format(header, 0, 0, 0, 0);
            sb.Append(headerBlank);

            // The HTML starts right after the header, so its offset is the header's byte length.
            int startHTML = encoding.GetByteCount(sb.ToString());
            sb.AppendFormat("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html;charset={0}\" ></head>\r\n", encoding.WebName);

            sb.Append("<body>\r\n");
            // The fragment offset is taken after the body tag and before the StartFragment
            // comment.
            int startFragment = encoding.GetByteCount(sb.ToString());

            sb.Append("<!--StartFragment-->\r\n");

            sb.Append(@"<table>");

            if (MultiCellOperationInfo.IncludeColumnHeaders(cells[0, 0].Band))
            {
                sb.Append("<tr>");

                for (int column = 0; column < cells.ColumnCount; ++column)
                {
                    // No delimiter is applied in HTML; the text is HTML-encoded instead, so markup
                    // characters in captions or values cannot break the table.
                    string cellText = MultiCellOperationInfo.GetColumnHeaderText(cells[0, column], null);
                    cellText = GridUtils.HtmlEncode(cellText);

                    sb.Append("<th>").Append(cellText).Append("</th>");
                }

                sb.Append("</tr>");
            }

            for (int row = 0; row < cells.RowCount; ++row)
            {
                sb.Append("<tr>");
                
                for (int column = 0; column < cells.ColumnCount; ++column)
                {
                    string cellText = MultiCellOperationInfo.GetCellTextHelper(cellValues[cells[row, column]], null);
                    cellText = GridUtils.HtmlEncode(cellText);
                    
                    sb.Append("<td>").Append(cellText).Append("</td>");
                }

                sb.Append("</tr>");
            }

            sb.Append(@"</table>");
            
            sb.Append("\r\n<!--EndFragment-->");
            // The fragment ends after the EndFragment comment; the closing body and html tags
            // follow it.
            int endFragment = encoding.GetByteCount(sb.ToString());

            sb.Append("\r\n</body></html>");
            int endHTML = encoding.GetByteCount(sb.ToString());

            string header2 = string.Format(header, startHTML, endHTML, startFragment, endFragment);
            // The replacement is limited to the header's span at the start, so identical text
            // elsewhere in the content is left alone.
            sb.Replace(headerBlank, header2, 0, headerBlank.Length);

            return new MemoryStream(encoding.GetBytes(sb.ToString()));
        }


        /// <summary>
        /// Combines one state flag per operation that CanPerformMultiCellOperation currently
        /// allows. Each check runs independently and repeats its own selection and clipboard
        /// lookups.
        /// </summary>
        internal UltraGridState GetMultiCellOperationRelatedState()
        {
            UltraGridState state = 0;

            if (this.CanPerformMultiCellOperation(MultiCellOperation.Copy))
                state |= UltraGridState.CanCopy;

            if (this.CanPerformMultiCellOperation(MultiCellOperation.Cut))
                state |= UltraGridState.CanCut;

            if (this.CanPerformMultiCellOperation(MultiCellOperation.Delete))
                state |= UltraGridState.CanDeleteCells;

            if (this.CanPerformMultiCellOperation(MultiCellOperation.Paste))
                state |= UltraGridState.CanPaste;

            if (this.CanPerformMultiCellOperation(MultiCellOperation.Redo))
                state |= UltraGridState.CanRedo;

            if (this.CanPerformMultiCellOperation(MultiCellOperation.Undo))
                state |= UltraGridState.CanUndo;

            return state;
        }
        /// <summary>
        /// The first switch requires Copy, Cut, Delete and Paste to have a band from the current
        /// selection whose settings allow that operation. The second switch adds checks for each
        /// operation. Any operation other than the six handled returns false.
        /// </summary>
        internal bool CanPerformMultiCellOperation(MultiCellOperation operation)
        {
            switch (operation)
            {
                case MultiCellOperation.Copy:
                case MultiCellOperation.Cut:
                case MultiCellOperation.Delete:
                case MultiCellOperation.Paste:
                    {
                        UltraGridBand band = HasSelectionHelper();

                        if (null == band || !band.IsMultiCellOperationAllowed(operation))
                            return false;
                    }
                    break;
            }

            switch (operation)
            {
                case MultiCellOperation.Copy:
                case MultiCellOperation.Cut:
                    {
                        if (HasGroupByRowSelection)
                            return false;
                    }
                    break;
                case MultiCellOperation.Delete:
                    {
                        Selected selected = GetSelectedHelper();
                        // Delete needs selected cells and no selected rows; an active cell alone
                        // is not enough. This is stricter than the band lookup above.
                        if (selected == null || selected.HasRows || selected.HasCells == false)
                            return false;
                    }
                    break;
                case MultiCellOperation.Paste:
                    {
                        if (HasGroupByRowSelection)
                            return false;

                        // For paste the answer also depends on the clipboard holding a
                        // ClipboardData object or a string, though not on whether it parses.
                        return ClipboardHasSuitableData;
                    }
                case MultiCellOperation.Undo:
                    {
                        if (!this.Layout.ActionHistory.CanUndo())
                            return false;
                    }
                    break;
                case MultiCellOperation.Redo:
                    {
                        if (!this.Layout.ActionHistory.CanRedo())
                            return false;
                    }
                    break;
                default:
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Runs an operation and returns whether it succeeded. Any error collected along the way is
        /// reported once at the end through the grid's error handler. It returns false without
        /// acting when the grid is not an UltraGrid. Unlike GetSelectedHelper, it reads
        /// grid.Selected directly.
        /// </summary>
        internal bool PerformMultiCellOperation(MultiCellOperation operation)
        {
            UltraGrid grid = this.Layout.Grid as UltraGrid;
            Selected selected = null == grid ? null : grid.Selected;
            if (null == selected)
                return false;

            MultiCellOperationInfo.MultiCellOperationContext context = new MultiCellOperationInfo.MultiCellOperationContext(operation);
            Exception error = null;
            bool success = false;

            switch (operation)
            {
                case MultiCellOperation.Copy:
                case MultiCellOperation.Cut:
                case MultiCellOperation.Delete:
                    {
                        // cells is null when there is nothing to act on, or when the selection
                        // failed validation; error tells these apart.
                        MultiCellOperationInfo.CellsCollection cells = this.GetCurrentSelection(context, out error);
                        MultiCellOperationInfo.CellValuesCollection cellValues = null == cells ? null : GetCellValues(cells);

                        if (null == error)
                        {
                            // Delete writes nothing to the clipboard. Copy and cut may get null
                            // back if a BeforeMultiCellOperation handler cancels.
                            IDataObject dataObject = MultiCellOperation.Delete == operation ? null : GetClipboardDataObject(cellValues, true);

                            if (null != dataObject)
                            {
                                try
                                {
                                    // If putting the data on the clipboard throws, the exception
                                    // becomes the reported error and the case ends. Cut then
                                    // clears nothing.
                                    Utilities.CopyToClipboard(dataObject, true);

                                    success = true;
                                }
                                catch (Exception e)
                                {
                                    error = e;
                                    break;
                                }
                            }

                            // Since && binds tighter than ||, this reads as (success, a data
                            // object and Cut) or Delete. Cut clears values only after the
                            // clipboard was written, while Delete always clears.
                            if (success && null != dataObject && MultiCellOperation.Cut == operation || MultiCellOperation.Delete == operation)
                            {
                                // Every holder is set to its column's default value, or to the
                                // cell's null value. The change is then applied through the action
                                // history like any other value change.
                                if (cellValues.ResetCellValues(new MultiCellOperationInfo.MultiCellOperationContext(MultiCellOperation.Delete)))
                                {
                                    success = this.PerformMultiCellValueActionHelper(context, cellValues);
                                }
                            }
                        }
                    }
                    break;

                case MultiCellOperation.Paste:
                    {
                        MultiCellOperationInfo.ClipboardData clipboardData = this.GetDataFromClipboard(out error);

                        if (null != clipboardData && null == error)
                        {
                            MultiCellOperationInfo.CellsCollection selectedCells = this.GetCurrentSelection(context, out error);

                            if (null == error)
                            {
                                if (null != selectedCells)
                                {
                                    if (selectedCells.RowCount > 0 && selectedCells.ColumnCount > 0)
                                    {
                                        // The paste anchor is the top-left cell of the current
                                        // selection, which is always filled because paste requires
                                        // a rectangular selection.
                                        UltraGridCell firstCell = selectedCells[0, 0];

                                        int rowCount = clipboardData.RowCount;
                                        int columnCount = clipboardData.ColumnCount;

                                        int selRowCount = selectedCells.RowCount;
                                        int selColumnCount = selectedCells.ColumnCount;

                                        // If a single cell is selected, don't expand range.
                                        // Otherwise, if the selected cells are at least as
                                        // big as what was pasted and they are an exact multiple of it,
                                        // allow them to effectively tile the overall selection area.
                                        //
                                        if (selRowCount >= rowCount && selRowCount % rowCount == 0 &&
                                            selColumnCount >= columnCount && selColumnCount % columnCount == 0)
                                        {
                                            // Example: 2 by 1 on the clipboard and a 6 by 3
                                            // selection. 6 % 2 and 3 % 1 are both 0, so the target
                                            // becomes 6 by 3 and the block repeats three times
                                            // down and three times across.
                                            rowCount = selRowCount;
                                            columnCount = selColumnCount;
                                        }
                                        else
                                        if (1 == selRowCount && selColumnCount >= columnCount && selColumnCount % columnCount == 0)
                                            columnCount = selColumnCount;
                                        else
                                        if (1 == selColumnCount && selRowCount >= rowCount && selRowCount % rowCount == 0)
                                            rowCount = selRowCount;

                                        // When no tiling rule applies, the target keeps the
                                        // clipboard's size from the anchor. Example: one selected
                                        // cell and 3 by 2 on the clipboard give a 3 by 2 target.
                                        // The clipboard size is also passed as the smallest target
                                        // that will be accepted.
                                        selectedCells = this.GetRectangularSelection(firstCell, rowCount, columnCount, clipboardData.RowCount, clipboardData.ColumnCount, out error);
                                        if (null != selectedCells && null == error)
                                        {
                                            MultiCellOperationInfo.CellValuesCollection cellValues = MultiCellOperationInfo.GetCellValues(selectedCells);

                                            if (null != cellValues)
                                            {
                                                // The static ValueList.ItemMatchingModeOverride is
                                                // switched for as long as the values are set and
                                                // applied. The finally block restores the previous
                                                // value even if either step throws.
                                                ValueListItemMatchingMode? prevMatchingMode = ValueList.ItemMatchingModeOverride;
                                                ValueList.ItemMatchingModeOverride = ValueListItemMatchingMode.DoNotConvertDataValueToString;
                                                try
                                                {
                                                    cellValues.SetValues(clipboardData);
                                                    success = this.PerformMultiCellValueActionHelper(context, cellValues);
                                                }
                                                finally
                                                {
                                                    ValueList.ItemMatchingModeOverride = prevMatchingMode;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;

                case MultiCellOperation.Undo:
                    {
                        success = this.Layout.ActionHistory.Undo();
                    }
                    break;
                case MultiCellOperation.Redo:
                    {
                        success = this.Layout.ActionHistory.Redo();
                    }
                    break;
                default:
                    return false;
            }

            // grid is not null here, because a null grid already returned early.
            if (null != error)
            {
                MultiCellOperationErrorInfo errorInfo = new MultiCellOperationErrorInfo(operation, null, error, null, false);
                grid.InternalHandleMultiCellOperationError(errorInfo, false);
            }

            return success;
        }
        /// <summary>
        /// Wraps the holders in one MultiCellValuesAction and runs it through the layout's action
        /// history, so the whole change is one history entry; the history's result is returned.
        /// </summary>
        private bool PerformMultiCellValueActionHelper(MultiCellOperationInfo.MultiCellOperationContext context, MultiCellOperationInfo.CellValuesCollection newCellValues)
        {
            ActionHistory history = this.Layout.ActionHistory;
            ActionFactory.MultiCellValuesAction action = new Infragistics.Win.UltraWinGrid.ActionFactory.MultiCellValuesAction(history, newCellValues);
            return history.PerformAction(context, action);
        }

        /// <summary>
        /// Grid-specific clipboard payload in row-major arrays. It is serializable so it can be
        /// stored on the clipboard under its own type and read back through GetData. Copy fills
        /// keys, values and texts; ParserTSV fills only texts, leaving keys and values null.
        /// </summary>
        [Serializable]
        internal class ClipboardData
        {
            private string[] columnKeys;
            private object[] cellValues;
            private object[] cellTexts;
            private int rowCount;
            private int columnCount;

            internal ClipboardData(string[] columnKeys, object[] cellValues, object[] cellTexts, int rowCount, int columnCount)
            {
                this.columnKeys = columnKeys;
                this.cellValues = cellValues;
                this.cellTexts = cellTexts;
                this.rowCount = rowCount;
                this.columnCount = columnCount;
            }

            /// <summary>
            /// Row-major index, for example row 1, column 2 of a 3-column table reads slot 5. Fails
            /// if CellValues is null, so callers check HasCellValues first.
            /// </summary>
            public object GetCellValue(int row, int column)
            {
                return this.CellValues[row * columnCount + column];
            }
            public object GetCellText(int row, int column)
            {
                return this.CellTexts[row * columnCount + column];
            }

            public string[] ColumnKeys { get { return this.columnKeys; } set { this.columnKeys = value; } }
            public object[] CellValues { get { return this.cellValues; } set { this.cellValues = value; } }
            public object[] CellTexts { get { return this.cellTexts; } set { this.cellTexts = value; } }

            /// <summary>
            /// False for data parsed from plain text. SetValues then takes every cell's value as
            /// display text.
            /// </summary>
            internal bool HasCellValues { get { return null != this.cellValues; } }
            internal bool HasCellTexts { get { return null != this.cellTexts; } }

            public int RowCount { get { return this.rowCount; } set { this.rowCount = value; } }
            public int ColumnCount { get { return this.columnCount; } set { this.columnCount = value; } }
        }


        /// <summary>
        /// Orders cells by row using the selection comparer's row order, then by position in the
        /// band's visible column order. Ordered columns are cached for the last band asked, and
        /// positions are cached per column for the comparer's lifetime. Each caller here creates a
        /// new comparer, so the caches reflect the layout at the start of the operation.
        /// </summary>
        internal class CellComparer : IComparer
        {
            private Hashtable columnAbsoluteLocations;

            private UltraGridBand lastBand;
            private UltraGridColumn[] lastOrderedColumns;

            /// <summary>
            /// Walks from the band's first visible column in the layout's active column scroll
            /// region, following the next related visible column until none is left. Only one band
            /// is cached; asking for another band rebuilds the list and replaces the cache.
            /// </summary>
            private UltraGridColumn[] GetOrderedVisibleColumns(UltraGridBand band)
            {
                if (band == this.lastBand && null != this.lastOrderedColumns)
                    return this.lastOrderedColumns;

                List<UltraGridColumn> columns = new List<UltraGridColumn>();

                UltraGridColumn col = band.GetFirstVisibleCol(band.Layout.ActiveColScrollRegion, true, true);
                while (null != col)
                {
                    columns.Add(col);
                    col = band.GetRelatedVisibleCol(col, NavigateType.Next, true, true);
                }

                this.lastOrderedColumns = columns.ToArray();
                this.lastBand = band;

                return this.lastOrderedColumns;
            }
            /// <summary>
            /// Returns null past the last visible column. Negative locations are not checked here;
            /// GetRectangularSelection rejects a negative anchor position before calling.
            /// </summary>
            internal UltraGridColumn GetColumnAt(UltraGridBand band, int location)
            {
                UltraGridColumn[] columns = this.GetOrderedVisibleColumns(band);
                if (location >= columns.Length)
                    return null;

                return columns[location];
            }
            /// <summary>
            /// Index of the column in its band's ordered visible columns, or -1 if absent. Results,
            /// -1 included, are cached by column, so a later layout change is not seen by the same
            /// comparer.
            /// </summary>
            internal int GetAbsoluteLocation(UltraGridColumn column)
            {
                if (null != this.columnAbsoluteLocations)
                {
                    object value = this.columnAbsoluteLocations[column];
                    if (null != value)
                        return (int)value;
                }

                UltraGridColumn[] columns = this.GetOrderedVisibleColumns(column.Band);

                int index = Array.IndexOf<UltraGridColumn>(columns, column);

                // Store results to hash in case caller needs same info again later.
                //
                if (null == this.columnAbsoluteLocations)
                    this.columnAbsoluteLocations = new Hashtable();

                this.columnAbsoluteLocations[column] = index;

                return index;
            }

            internal int CompareHorizLocation(UltraGridCell x, UltraGridCell y)
            {
                int xLocation = this.GetAbsoluteLocation(x.Column);
                int yLocation = this.GetAbsoluteLocation(y.Column);

                return xLocation.CompareTo(yLocation);
            }

            /// <summary>
            /// Row order is taken from Selected.SelectionPositionSortComparer.CompareRow, the same
            /// comparer used elsewhere to order rows by position.
            /// </summary>
            internal static int CompareVertLocation(UltraGridCell x, UltraGridCell y)
            {
                // Just re-use the existing comparer.
                return Selected.SelectionPositionSortComparer.CompareRow(x.Row, y.Row);
            }

            /// <summary>
            /// Row order decides first, and the column position only breaks ties between cells of
            /// the same row. This is the order ConvertToSparseTable relies on.
            /// </summary>
            internal int Compare(UltraGridCell xx, UltraGridCell yy)
            {
                int i = CompareVertLocation(xx, yy);
                if (0 != i)
                    return i;

                return CompareHorizLocation(xx, yy);
            }

            /// <summary>
            /// Non-generic entry point for the sort; an argument that is not an UltraGridCell fails
            /// the cast with InvalidCastException.
            /// </summary>
            int IComparer.Compare(object xObj, object yObj)
            {
                UltraGridCell x = (UltraGridCell)xObj;
                UltraGridCell y = (UltraGridCell)yObj;

                return this.Compare(x, y);
            }
        }

        /// <summary>
        /// Provides access to the valid cells from a current multi-cell selection.
        /// </summary>
        /// <remarks>
        /// <para>The cells are organized as a virtual two-dimensional grid (regardless of whether they are contiguous).</para>
        /// <para>Use the <see cref="MultiCellOperationInfo.GetCurrentSelection"/> method to obtain an instance of this class that represents the current multi-cell selection.</para>
        /// </remarks>
        /// <seealso cref="MultiCellOperationInfo.GetCurrentSelection"/>
        /// <seealso cref="MultiCellOperationInfo.CellValuesCollection"/>
        public class CellsCollection : ICollection, IEnumerable
        {
            private UltraGridLayout layout;

            /// <summary>
            /// Row-major table of rowCount times columnCount slots. Gaps are null, which only
            /// Delete selections keep.
            /// </summary>
            private UltraGridCell[] table;
            private int rowCount;
            private int columnCount;

            /// <summary>
            /// Counted once in the constructor. ICollection.Count reports this value, not RowCount
            /// times ColumnCount.
            /// </summary>
            private int nonNullCount;

            /// <summary>
            /// Initializes a new <see cref="CellsCollection"/>
            /// </summary>
            internal CellsCollection(UltraGridLayout layout, UltraGridCell[] table, int rowCount, int columnCount)
            {
                this.layout = layout;
                this.table = table;
                this.rowCount = rowCount;
                this.columnCount = columnCount;

                this.nonNullCount = this.table.Length - GridUtils.GetElemCount(this.table, null);
            }

            internal UltraGridLayout Layout
            {
                get
                {
                    return this.layout;
                }
            }



            /// <summary>
            /// Returns the <see cref="UltraGridCell"/> at the specified row and column.
            /// </summary>
            public UltraGridCell this[int row, int column]
            {
                get
                {
                    // Row-major lookup: with 3 columns, [1, 2] reads slot 5. A gap returns null.
                    return this.table[row * this.ColumnCount + column];
                }
            }

            /// <summary>
            /// Returns the number of rows represented by the collection.
            /// </summary>
            /// <remarks>
            /// <para>Cells are considered to form a virtual two-dimensional array that can be referenced by a row and column index.</para>
            /// </remarks>
			public int RowCount
            {
                get
                {
                    return this.rowCount;
                }
            }

            /// <summary>
            /// Returns the number of columns represented by the collection.
            /// </summary>
            /// <remarks>
            /// <para>Cells are considered to form a virtual two-dimensional array that can be referenced by a row and column index.</para>
            /// </remarks>
			public int ColumnCount
            {
                get
                {
                    return this.columnCount;
                }
            }

            #region ICollection and IEnumerable members
            /// <summary>
            /// Copies every slot, nulls included. Count and enumeration skip the nulls, so the
            /// target must allow for the full table length.
            /// </summary>
            void ICollection.CopyTo(Array array, int index)
            {
                this.table.CopyTo(array, index);
            }

            int ICollection.Count
            {
                get
                {
                    return this.nonNullCount;
                }
            }

            bool ICollection.IsSynchronized
            {
                get
                {
                    return this.table.IsSynchronized;
                }
            }

            object ICollection.SyncRoot
            {
                get
                {
                    return this.table;
                }
            }

            /// <summary>
            /// Enumerates the cells in row-major order and skips null slots. Every foreach over
            /// this collection in this class sees only real cells.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                return new GridUtils.MeetsCriteriaEnumerator(this.table.GetEnumerator(), new GridUtils.NonNullCriteria());
            }
            #endregion //ICollection and IEnumerable members

			/// <summary>
			/// Last non-null cell in row-major order, or null when no slot holds a cell.
			/// ConvertToDataValue uses it to tell when the final cell is reached.
			/// </summary>
			internal UltraGridCell LastCell
            {
                get
                {
                    UltraGridCell cell = null;

                    for (int i = table.Length - 1; cell == null && i >= 0; --i)
                    {
                        cell = this.table[i];
                    }

                    return cell;
                }
            }
        }

        /// <summary>
        /// Provides access to the values of the specified <see cref="CellsCollection"/>.
        /// </summary>
        /// <remarks>
        /// <para>You can use this class to obtain information about the existing values of cells in a <see cref="CellsCollection"/> and to change the existing values.</para>
        /// <para>This class does not actually update the cells themselves.
        /// Instead, it records values for each cell in the collection independently that are compared against the values of each cell in order to determine:</para>
        /// <list type="bullet">
        ///		<item>
        ///			<description>whether a given cell will be ignored during an update</description>
        ///		</item>
        ///		<item>
        ///			<description>whether the value for the cell has a conversion error</description>
        ///		</item>
        ///		<item>
        ///			<description>whether a cell's value should be changed.</description>
        ///		</item>
        /// </list>
        /// <para>Use the <see cref="CellValuesCollection.Cells"/> property to obtain the related <see cref="CellsCollection"/>, and use the <see cref="CellValuesCollection.this"/> property to obtain for a given <see cref="UltraGridCell"/> the <see cref="CellValueHolder"/> with its recorded values.</para>
        /// </remarks>
        /// <seealso cref="MultiCellOperationInfo.CellsCollection"/>
        public class CellValuesCollection
        {
            /// <summary>
            /// Maps each non-null cell of the collection to its CellValueHolder. A cell not in the
            /// table has no holder, and the indexer throws for it.
            /// </summary>
            private Hashtable table;
            private CellsCollection cells;

            internal CellValuesCollection(CellsCollection cells)
            {
                this.cells = cells;

                this.table = MultiCellOperationInfo.CellValuesCollection.CreateTable(cells);
            }

            /// <summary>
            /// Fills holders from clipboard data. The target is tiled when its size is an exact
            /// multiple of the data, otherwise only the overlapping area is filled. Each cell reads
            /// the data at its row modulo the data rows and its column modulo the data columns. The
            /// raw copied value is kept when its display text in this cell equals the copied text;
            /// otherwise the copied text is stored as display text. Cells outside the filled area
            /// keep their holders as they were.
            /// </summary>
            internal void SetValues(ClipboardData values)
            {
                int valueRowCount = values.RowCount;
                int valueColumnCount = values.ColumnCount;

                int cellsRowCount = this.cells.RowCount;
                int cellsColumnCount = this.cells.ColumnCount;

                // Take the best pairwise values.
                int gridRowCount = Math.Min(cellsRowCount, valueRowCount);
                // Example: target 4 by 2 and data 2 by 1. Both rules in the tiling check hold, so
                // all 8 cells are filled, and cell (3, 1) reads data (1, 0).
                int gridColumnCount = Math.Min(cellsColumnCount, valueColumnCount);

                // With a zero dimension on either side the loops below do nothing, and the modulo
                // arithmetic below never runs with a zero divisor.
                if (gridRowCount > 0 && gridColumnCount > 0)
                {
                    if (cellsRowCount >= valueRowCount && cellsRowCount % valueRowCount == 0 &&
                        cellsColumnCount >= valueColumnCount && cellsColumnCount % valueColumnCount == 0)
                    {
                        gridRowCount = cellsRowCount;
                        gridColumnCount = cellsColumnCount;
                    }
                    else
                    if (1 == cellsRowCount && cellsColumnCount >= valueColumnCount && cellsColumnCount % valueColumnCount == 0)
                        gridColumnCount = cellsColumnCount;
                    else
                    if (1 == cellsColumnCount && cellsRowCount >= valueRowCount && cellsRowCount % valueRowCount == 0)
                        gridRowCount = cellsRowCount;
                }

                for (int row = 0; row < gridRowCount; ++row)
                {
                    for (int column = 0; column < gridColumnCount; ++column)
                    {
                        UltraGridCell cell = this.cells[row, column];
                        if (null != cell)
                        {
                            object filterValue = null;
                            bool isValueDisplayText = false;

                            int valueRow = row % valueRowCount;
                            int valueColumn = column % valueColumnCount;

                            bool handled = false;
                            // Both arrays exist only in the grid's own ClipboardData, not in data
                            // parsed from text.
                            if (values.HasCellValues && values.HasCellTexts)
                            {
                                filterValue = values.GetCellValue(valueRow, valueColumn);

                                object text = values.GetCellText(valueRow, valueColumn);
                                if (text is string)
                                {
                                    string filterText = (string)text;
                                    
                                    // What this column would display for the copied raw value in
                                    // this row; this is compared with the copied text.
                                    string cellText = cell.Column.GetCellText(cell.Row, filterValue);

                                    // For drop-down list cells with a value list, cellText becomes
                                    // null. Comparing a non-null string with null is never 0, so
                                    // these cells always take the text path.
                                    if (cell.StyleResolved == ColumnStyle.DropDownList)
                                    {
                                        IValueList dropDown = cell.ValueListResolved;
                                        if (null != dropDown)
                                            cellText = null;
                                    }

                                    // Equal texts mean the raw value still displays as the copied
                                    // text in this cell. The raw value is stored and needs no text
                                    // conversion later.
                                    if (0 == String.Compare(filterText, cellText, false))
                                    {
                                        handled = true;
                                        isValueDisplayText = false;
                                    }
                                }
                            }

                            if (!handled)
                            {
                                // Falls back to text whenever texts exist, which covers all parsed
                                // data. Raw values are used only when the data has no texts.
                                if (values.HasCellTexts)
                                {
                                    filterValue = values.GetCellText(valueRow, valueColumn);
                                    isValueDisplayText = true;
                                }
                                else
                                if (values.HasCellValues)
                                {
                                    filterValue = values.GetCellValue(valueRow, valueColumn);
                                    isValueDisplayText = false;
                                }
                            }

                            // Initialize sets only the value and the display-text flag. Ignore,
                            // ConversionError and HasSameValue keep what they held.
                            this[cell].Initialize(filterValue, isValueDisplayText);
                        }
                    }
                }
            }
            /// <summary>
            /// Creates one empty holder per non-null cell. Cells must be distinct, because
            /// Hashtable.Add throws ArgumentException for a repeated key.
            /// </summary>
            private static Hashtable CreateTable(CellsCollection cells)
            {
                Hashtable table = new Hashtable();

                foreach (UltraGridCell cell in cells)
                {
                    table.Add(cell, new CellValueHolder(null, false));
                }

                return table;
            }


            /// <summary>
            /// Returns whether the specified cell exists in the collection.
            /// </summary>
            public bool Exists(UltraGridCell cell)
            {
                return this.table.ContainsKey(cell);
            }




            /// <summary>
            /// Throws for a cell outside the collection, so the indexer never returns null.
            /// </summary>
            private void ValidateCell(UltraGridCell cell)
            {
                if (!this.Exists(cell))
                {
                    throw new ArgumentException("Invalid cell. Cell does not exist in the collection.", "cell");
                }
            }


            /// <summary>
            /// Returns the <see cref="CellValueHolder"/> that represents the recorded value of the specified <see cref="UltraGridCell"/>.
            /// </summary>
            public CellValueHolder this[UltraGridCell cell]
            {
                get
                {
                    this.ValidateCell(cell);

                    return (CellValueHolder)this.table[cell];
                }
            }





            /// <summary>
            /// Returns the collection of <see cref="UltraGridCell"/>s represented by the current instance.
            /// </summary>
            /// <remarks>
            /// <para>Use the <see cref="MultiCellOperationInfo.GetCurrentSelection"/> method to obtain a new instance of this class that represents the current multi-cell selection.</para>
            /// </remarks>
            /// <seealso cref="MultiCellOperationInfo.GetCurrentSelection"/>
            internal CellsCollection Cells
            {
                get
                {
                    return this.cells;
                }
            }




            /// <summary>
            /// The column's DefaultCellValue when set; otherwise the cell's null value for
            /// multi-cell operations. Delete, cut and ClearCellAndContinue all write this value.
            /// </summary>
            internal static object GetColumnDefaultValue(UltraGridCell cell)
            {
                object defaultValue = cell.Column.DefaultCellValue;
                if (null == defaultValue)
                    defaultValue = cell.GetNullValueForMultiCellOperation();

                return defaultValue;
            }




            /// <summary>
            /// Walks the cells in row-major order, skips holders marked Ignore, and converts
            /// display text to data values. It also flags read-only cells and drop-down values not
            /// in the list. Each problem becomes a MultiCellOperationErrorInfo passed to the grid,
            /// whose Action then decides. Continue skips the cell and it keeps its error.
            /// ClearCellAndContinue writes the default. Stop returns true and sets
            /// stopCellExclusive. Revert returns false. It returns true when every cell was
            /// handled.
            /// </summary>
            internal bool ConvertToDataValue(MultiCellOperationInfo.MultiCellOperationContext context, out UltraGridCell stopCellExclusive, bool checkForReadOnlyCells)
            {
                stopCellExclusive = null;

                UltraGrid grid = this.Cells.Layout.Grid as UltraGrid;

                // A set of columns that have already been verified as read-only.
                //
                Hashtable virginReadOnlyColumns = new Hashtable();

                // On the final cell there is nothing left to continue to, so the continue question
                // is turned off.
                UltraGridCell lastCell = this.Cells.LastCell;

                foreach (UltraGridCell cell in this.Cells)
                {
                    MultiCellOperationInfo.CellValueHolder cvh = this[cell];
                    if (cvh.Ignore)
                        continue;

                    MultiCellOperationErrorInfo errorInfo = null;
                    bool firstErrorOfColumn = true;
                    bool displayContinueQuestion = !(cell == lastCell);

                    if (checkForReadOnlyCells)
                    {
                        // A cell that cannot be modified, or whose editor is an image renderer, is
                        // reported as read-only. Its default action is Continue, so the cell is
                        // left as it is.
                        if (!cell.CanBeModified || cell.EditorResolved is EmbeddableImageRenderer)
                        {
                            // Otherwise, produce an error with current cell value.
                            //
                            string error = SR.GetString("Error_Cell_ReadOnly", GridUtils.ToSingleLine(cell.Column.Header.Caption));
                            cvh.ConversionError = error;

                            // Within a read-only column only the first error counts as first.
                            // Later cells in the same column are passed to the grid's handler
                            // flagged as repeats. The continue question is kept only when there
                            // are at least two columns.
                            if (cell.Column.IsReadOnly)
                            {
                                if (virginReadOnlyColumns.ContainsKey(cell.Column))
                                    firstErrorOfColumn = false;
                                else
                                    virginReadOnlyColumns[cell.Column] = null;

                                displayContinueQuestion = displayContinueQuestion && (this.Cells.ColumnCount >= 2);
                            }

                            errorInfo = new MultiCellOperationErrorInfo(context.operationBeingPerformed, cell, new InvalidOperationException(error), null, displayContinueQuestion);

                            // By default each cell will be skipped, not modified.
                            errorInfo.Action = MultiCellOperationErrorInfo.ErrorAction.Continue;
                        }
                    }

                    // Convert from display text to data value.
                    if (null == errorInfo)
                    if (cvh.IsValueDisplayText && cvh.Value is string)
                    {
                        string text = (string)cvh.Value;
                        string error = null;

                        object result;
                        // Empty text in a nullable column becomes the cell's null value without a
                        // conversion attempt.
                        if (0 == text.Length && cell.Column.IsNullable)
                            result = cell.GetNullValueForMultiCellOperation();
                        else
                        {
                            result = cell.Column.ConvertDisplayTextToDataValue(cell.Row, text, out error);

                            // Be very tolerant of errors when converting from empty string
                            // to whatever cell happens to be on.
                            if (null == result && null == error && 0 < text.Length)
                                error = SR.GetString("DataErrorCellUpdateInvalidDataValue");
                        }

                        if (null != error)
                        {
                            // Look to see if the value as a display text can alternatively
                            // be interpreted as if it were a data value.
                            //
                            object currentValue = cell.Value;
                            // string.Equals(object) is true only when the current value is a
                            // string with the same characters. Empty text also matches a null or
                            // DBNull value. Either way the cell is treated as unchanged and
                            // HasSameValue is set.
                            if (text.Equals(currentValue) || 
                                (0 == text.Length && (DBNull.Value == currentValue || null == currentValue))
                                )
                            {
                                // The user entered what's already in the cell.
                                //
                                error = null;
                                cvh.HasSameValue = true;
                                result = currentValue;
                            }
                            else
                            {
                                // Create new conversion error message.
                                //
                                error = SR.GetString("MultiCellOperation_Error_ConversionError", text, error);
                                cvh.ConversionError = error;

                                errorInfo = new MultiCellOperationErrorInfo(context.operationBeingPerformed, cell, new InvalidOperationException(error), null, displayContinueQuestion);
                            }
                        }

                        // Only a successful conversion replaces the holder's text; on error the
                        // holder keeps the text together with its ConversionError.
                        if (null == error)
                            cvh.Value = result;
                    }

                    // The conversion above does not clear IsValueDisplayText. Only values that
                    // arrived as data values are checked against the drop-down list here.
                    if (null == errorInfo)
                    if (!cvh.IsValueDisplayText && ColumnStyle.DropDownList == cell.StyleResolved)
                    {
                        string errorDatavalue;
                        VerifyDataValueInList(context.operationBeingPerformed, cell, cvh, cvh.Value, displayContinueQuestion, ref errorInfo, out errorDatavalue);
                    }

                    if (null != errorInfo)
                    {
                        // Non-nullable columns cannot be cleared, so skip the cell instead.
                        //
                        if (!cell.Column.IsNullable && MultiCellOperationErrorInfo.ErrorAction.ClearCellAndContinue == errorInfo.Action)
                            errorInfo.Action = MultiCellOperationErrorInfo.ErrorAction.Continue;

                        // The second argument is true for repeat errors in a read-only column. The
                        // handler may change errorInfo.Action. Without a grid, the action stays as
                        // it was set.
                        if (null != grid)
                            grid.InternalHandleMultiCellOperationError(errorInfo, !firstErrorOfColumn);

                        switch (errorInfo.Action)
                        {
                            case MultiCellOperationErrorInfo.ErrorAction.Continue:
                                // Nothing to clear so this effectively just skips the rest of this iteration.
                                //
                                break;
                            case MultiCellOperationErrorInfo.ErrorAction.ClearCellAndContinue:
                                // The error is cleared so the cell is written with the default
                                // value.
                                cvh.ConversionError = null;
                                cvh.Value = MultiCellOperationInfo.CellValuesCollection.GetColumnDefaultValue(cell);
                                break;
                            case MultiCellOperationErrorInfo.ErrorAction.Stop:
                                // The cell that caused the stop is returned. Cells before it in
                                // row-major order have already been handled; it and the cells
                                // after it have not.
                                stopCellExclusive = cell;
                                return true;
                            case MultiCellOperationErrorInfo.ErrorAction.Revert:
                                return false;
                        }
                    }
                }

                return true;
            }

			/// <summary>
			/// Relies on GetValue setting the ref index to the matching item; the index stays at -1
			/// when no item matches.
			/// </summary>
			private static bool IsDisplayTextInList(IValueList valueList, string text)
            {
                int indexOfMatchingItem = -1;
                valueList.GetValue(text, ref indexOfMatchingItem);

                return -1 != indexOfMatchingItem;
            }
            /// <summary>
            /// Same test as IsDisplayTextInList, but it looks up by data value through GetText.
            /// </summary>
            internal static bool IsDataValueInList(IValueList valueList, object value)
            {
                int indexOfMatchingItem = -1;
                valueList.GetText(value, ref indexOfMatchingItem);

                return -1 != indexOfMatchingItem;
            }
            /// <summary>
            /// Records a conversion error and creates errorInfo when the text matches no item of
            /// the cell's value list. A cell without a value list passes.
            /// </summary>
            private static void VerifyDisplayTextInList(MultiCellOperation operation, UltraGridCell cell, CellValueHolder cvh, string text, bool displayContinueQuestion, ref MultiCellOperationErrorInfo errorInfo, out string error)
            {
                error = null;

                IValueList valueList = cell.ValueListResolved;

                if (null != valueList)
                {
                    if (!CellValuesCollection.IsDisplayTextInList(valueList, text))
                    {
                        // produce an error
                        error = SR.GetString("DataErrorCellUpdateInvalidDataValue");

                        cvh.ConversionError = error;

                        errorInfo = new MultiCellOperationErrorInfo(operation, cell, new InvalidOperationException(error), null, displayContinueQuestion);
                    }
                }
            }
            /// <summary>
            /// Same as VerifyDisplayTextInList, but it checks a data value. ConvertToDataValue
            /// calls it for drop-down list cells whose value is not display text.
            /// </summary>
            private static void VerifyDataValueInList(MultiCellOperation operation, UltraGridCell cell, CellValueHolder cvh, object value, bool displayContinueQuestion, ref MultiCellOperationErrorInfo errorInfo, out string error)
            {
                error = null;

                IValueList valueList = cell.ValueListResolved;

                if (null != valueList)
                {
                    if (!CellValuesCollection.IsDataValueInList(valueList, value))
                    {
                        // produce an error
                        error = SR.GetString("DataErrorCellUpdateInvalidDataValue");

                        cvh.ConversionError = error;

                        errorInfo = new MultiCellOperationErrorInfo(operation, cell, new InvalidOperationException(error), null, displayContinueQuestion);
                    }
                }
            }

            /// <summary>
            /// Replaces each data value with the text the column displays for it in that row, and
            /// marks the holder as display text. Holders already holding text are left unchanged,
            /// so running this twice changes nothing.
            /// </summary>
            internal void ConvertToDisplayText(MultiCellOperationInfo.MultiCellOperationContext context)
            {
                foreach (UltraGridCell cell in this.Cells)
                {
                    MultiCellOperationInfo.CellValueHolder cvh = this[cell];

                    if (null != cvh)
                    {
                        if (!cvh.IsValueDisplayText)
                        {
                            string text = cell.Column.GetCellText(cell.Row, cvh.Value);
                            cvh.Value = text;
                            cvh.IsValueDisplayText = true;
                        }
                    }
                }
            }

            /// <summary>
            /// Sets every holder to its column default value as a data value. Ignore flags and
            /// errors are untouched, and the result is always true.
            /// </summary>
            internal bool ResetCellValues(MultiCellOperationInfo.MultiCellOperationContext context)
            {
                foreach (UltraGridCell cell in this.Cells)
                {
                    this[cell].Initialize(CellValuesCollection.GetColumnDefaultValue(cell), false);
                }

                return true;
            }
        }

        /// <summary>
        /// Represents the value of an <see cref="UltraGridCell"/>.
        /// </summary>
        /// <remarks>
        /// <para>The value may be represented with its data type, such as an integer value of '10', or as display text, such as the characters '10' which represents the integer.</para>
        /// <para>In addition, this class contains properties that return related conversion and data error information.</para>
        /// <para>Typically, you use this class with the <see cref="CellValuesCollection"/> class.</para>
        /// </remarks>
        /// <seealso cref="MultiCellOperationInfo.CellValuesCollection"/>
        /// <seealso cref="MultiCellOperationInfo.CellsCollection"/>
        public class CellValueHolder
        {
            private object value;
            private bool isValueDisplayText;

            /// <summary>
            /// Set outside this class; ConvertToDataValue skips any holder with this flag.
            /// </summary>
            private bool ignore;
            /// <summary>
            /// Message of the last read-only, conversion or list error for this cell. It is null
            /// when there is none, and ClearCellAndContinue resets it.
            /// </summary>
            private string conversionError;

            /// <summary>
            /// Set when the pasted text turned out to match the cell's current value.
            /// </summary>
            private bool hasSameValue;

            /// <summary>
            /// Initializes a new <see cref="CellValueHolder"/>.
            /// </summary>
            /// <param name="value">The cell value.</param>
            /// <param name="isValueDisplayText">Indicates whether the specified <paramref name="value"/> is formatted display text or the actual value of the cell.</param>
            public CellValueHolder(object value, bool isValueDisplayText)
            {
                this.value = value;
                this.isValueDisplayText = isValueDisplayText;
            }

            /// <summary>
            /// Returns or sets the value of the cell.
            /// </summary>
            /// <remarks>
            /// <para>Use the <see cref="IsValueDisplayText"/> property to determine whether the value is formatted for display or it is the actual value of the cell.</para>
            /// </remarks>
            /// <seealso cref="IsValueDisplayText"/>
            public object Value
            {
                get
                {
                    return this.value;
                }
                set
                {
                    this.value = value;
                }
            }

            /// <summary>
            /// Returns or sets a value indicating whether the <see cref="Value"/> is formatted display text.
            /// </summary>
            /// <remarks>
            /// <para>If True, then the <see cref="Value"/> is formatted display text, such as a <see cref="string"/>. Otherwise, it is the actual value of the cell.</para>
            /// <para>For example, given an <see cref="UltraGridCell"/> a this may contain a <see cref="string"/> representing a row number.</para>
            /// </remarks>
            /// <seealso cref="Value"/>
            /// <seealso cref="CellValuesCollection"/>
            public bool IsValueDisplayText
            {
                get
                {
                    return this.isValueDisplayText;
                }
                set
                {
                    this.isValueDisplayText = value;
                }
            }

            internal string ConversionError
            {
                get
                {
                    return this.conversionError;
                }
                set
                {
                    this.conversionError = value;
                }
            }

            internal bool HasConversionError
            {
                get
                {
                    return null != this.ConversionError;
                }
            }



            internal bool Ignore
            {
                get
                {
                    return this.ignore;
                }
                set
                {
                    this.ignore = value;
                }
            }

            internal bool HasSameValue
            {
                get
                {
                    return this.hasSameValue;
                }
                set
                {
                    this.hasSameValue = value;
                }
            }

            /// <summary>
            /// Sets only the value and its display-text flag, leaving the Ignore flag, the
            /// conversion error and HasSameValue as they were.
            /// </summary>
            internal void Initialize(object val, bool isDisplayText)
            {
                this.value = val;
                this.isValueDisplayText = isDisplayText;
            }
        }

        /// <summary>
        /// Indicates the multi-cell operation that is being performed.
        /// </summary>
        internal class MultiCellOperationContext
        {
            /// <summary>
            /// The operation being performed. Paste, delete and reset logic read it to pick their
            /// behaviour and to label errors.
            /// </summary>
            internal MultiCellOperation operationBeingPerformed;

            internal MultiCellOperationContext(MultiCellOperation operationBeingPerformed)
            {
                this.operationBeingPerformed = operationBeingPerformed;
            }
        }


        /// <summary>
        /// Parses clipboard text into a ClipboardData object that holds only texts. The text is
        /// split into rows by the row separator and each row into cells by the cell separator. One
        /// pair of cell delimiters is removed from around each cell. Short rows are padded with
        /// null up to the widest row. The separators and delimiter come from the layout's resolved
        /// clipboard settings.
        /// </summary>
        internal class ParserTSV
        {
            private ParserTSV(string text, string cellSeparator, string rowSeparator, string cellDelimiter)
            {
                this.text = text;
                this.cellSeparator = cellSeparator;
                this.rowSeparator = rowSeparator;
                this.cellDelimiter = cellDelimiter;
            }

            private ClipboardData data;
            private string text;

            private string cellSeparator;
            private string rowSeparator;
            private string cellDelimiter;


            /// <summary>
            /// Removes one leading and one trailing delimiter only when both are present. Example
            /// with a one-character quote delimiter: a quoted abc becomes abc. A lone delimiter is
            /// too short and stays as it is.
            /// </summary>
            internal string RemoveDelimiters(string text)
            {
                if (null != text)
                {
                    string delimiter = this.cellDelimiter;
                    
                    if (text.Length >= 2 * delimiter.Length &&
                        text.StartsWith(delimiter) && text.EndsWith(delimiter))
                    {
                        text = text.Substring(delimiter.Length, text.Length - 2 * delimiter.Length);
                    }
                }

                return text;
            }

            /// <summary>
            /// Assumes that if a separator needs multiple characters then it is the same one that
            /// may appear as part of the text to split on. If it appears in the text, we don't want it
            /// to break into another split independently.
            /// </summary>
            private static string[] Split(string text, string separator)
            {
                // With no usable separator, the whole text becomes one element, or null when the
                // text is null or empty.
                if (null == text || null == separator || 0 == separator.Length)
                {
                    if (null == text || 0 >= text.Length)
                        return null;
                    return new string[] { text };
                }
                
                // A one-character separator uses String.Split, which keeps trailing empty entries.
                // Only the multi-character path below trims them.
                if (1 == separator.Length)
                    return text.Split(separator[0]);
                
                // The separator is escaped so that it is matched literally rather than as a regex
                // pattern.
                separator = System.Text.RegularExpressions.Regex.Escape(separator);

                string[] results = System.Text.RegularExpressions.Regex.Split(
                    text,
                    separator,
                    System.Text.RegularExpressions.RegexOptions.ExplicitCapture | System.Text.RegularExpressions.RegexOptions.Singleline);

                int last;

                // Trailing empty entries are dropped, and an all-empty result becomes null.
                // Example: splitting a, separator, b, separator with a two-character separator
                // gives a, b and an empty string; the result is then trimmed to a and b.
                for (last = results.Length - 1; 0 <= last; )
                {
                    string res = results[last];
                    if (null == res || 0 == res.Length)
                        --last;
                    else
                        break;
                }

                if (last < 0)
                    results = null;
                else
                if (last != results.Length - 1)
                {
                    string[] shrink = new string[1 + last];
                    System.Array.Copy(results, 0, shrink, 0, shrink.Length);
                    results = shrink;
                }

                return results;
            }

            /// <summary>
            /// Every element of rows counts toward rowCount, including empty ones in the middle. A
            /// row that yields no tokens adds a row of nulls. Example: a S b R c gives 2 rows and 2
            /// columns and the table [a, b, c, null], where S and R stand for the cell and row
            /// separators.
            /// </summary>
            private void Parse()
            {
                this.data = null;

                Hashtable gridTable = new Hashtable();

                string[] rows = ParserTSV.Split(this.text, this.rowSeparator);

                int rowCount = 0;
                int columnCount = 0;

                if (null != rows)
                {
                    rowCount = rows.Length; 

                    for (int rowIndex = 0; rowIndex < rows.Length; ++rowIndex)
                    {
                        string[] tokens = null == rows[rowIndex] ? null : ParserTSV.Split(rows[rowIndex], this.cellSeparator);

                        if (null != tokens)
                        {
                            columnCount = Math.Max(columnCount, tokens.Length);

                            for (int columnIndex = 0; columnIndex < tokens.Length; ++columnIndex)
                            {
                                // Keys are Point(column, row). Missing positions read back from
                                // the Hashtable as null, which pads short rows.
                                gridTable[new Point(columnIndex, rowIndex)] = this.RemoveDelimiters(tokens[columnIndex]);
                            }
                        }
                    }
                }

                // When no cells are found, data stays null, and GetDataFromClipboardHelper passes
                // that null on.
                if (rowCount * columnCount > 0)
                {
                    object[] table = new object[rowCount * columnCount];

                    for (int rowIndex = 0; rowIndex < rowCount; ++rowIndex)
                    {
                        for (int columnIndex = 0; columnIndex < columnCount; ++columnIndex)
                        {
                            table[rowIndex * columnCount + columnIndex] = gridTable[new Point(columnIndex, rowIndex)];
                        }
                    }

                    // Column keys and raw values are null. SetValues therefore treats every pasted
                    // cell as display text, and ConvertToDataValue converts it later.
                    this.data = new ClipboardData(null, null, table, rowCount, columnCount);
                }
            }

            /// <summary>
            /// Reads the separators and delimiter from the layout at call time, parses the text,
            /// and returns null when it yields no cells.
            /// </summary>
            internal static ClipboardData Parse(string text, UltraGridLayout layout)
            {
                ParserTSV parserTSV = new ParserTSV(text, layout.ClipboardCellSeparatorResolved, layout.ClipboardRowSeparatorResolved, layout.ClipboardCellDelimiterResolved);
                parserTSV.Parse();
                return parserTSV.data;
            }
        }
    }
}
