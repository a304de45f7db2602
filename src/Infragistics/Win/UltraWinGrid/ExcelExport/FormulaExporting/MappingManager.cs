/*
 * Links each cell and summary value of the grid's export layout to the worksheet cell it was
 * written to, and translates between export-layout rows, columns and summary values and those of
 * the live grid. MapWorksheetCell calls record the mappings, mark rows as exported and queue cells
 * and summaries whose formulas still need exporting. Lookups and range building made after that
 * read those records. Cells that have no mapping fall back to HiddenWorksheetManager when their
 * column is hidden. Every collection is created lazily on first use, and the row, column, summary
 * value, formula token and named reference translations are cached so each one is resolved only
 * once per manager.
 */
using System;
using Infragistics.Documents.Excel;
using System.Collections.Generic;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid.ExcelExport.FormulaExporting
{
    /// <summary>
    /// Carries an error category and the formula text that failed next to the message.
    /// InvalidFormula is writable, so the formula text can be replaced after the exception is
    /// built.
    /// </summary>
    internal class FormulaExportException : System.Exception
    {
        private FormulaExportErrorType error;
        private string invalidFormula;

        public FormulaExportException(FormulaExportErrorType error, string errorText, string invalidFormula)
            : base(errorText)
        {
            this.error = error;
            this.invalidFormula = invalidFormula;
        }

        public FormulaExportErrorType Error
        {
            get { return this.error; }
        }

        public string InvalidFormula
        {
            get { return this.invalidFormula; }
            set { this.invalidFormula = value; }
        }
    }

    /// <summary>
    /// Holds all per-export mapping state. Each dictionary is null until its property first touches
    /// it, so an export that never maps summaries or formulas allocates none of those collections.
    /// </summary>
    internal class MappingManager
    {
        /// <summary>
        /// Layout the worksheet was built from. GetExportRow passes it to the grid to find print
        /// rows, and GetWorksheetCells accepts only cells whose layout is this one or its grid's
        /// DisplayLayout.
        /// </summary>
        UltraGridLayout exportLayout;

        CellMappingsManager cellMappingsManager;
        
        public const string HIDDEN_WORKSHEET_BASE_NAME = "Calc_Helper";
        Workbook workbook;
        HiddenWorksheetManager hiddenWorksheetManager;

        /// <summary>
        /// Keyed by the summary value and summary row pair given to MapWorksheetCell, so the same
        /// summary value shown in several summary rows can map to several worksheet cells.
        /// </summary>
        Dictionary<SummaryInfo, WorksheetCellInfo> summaryMappings;

        List<CellInfo> formulaTargetCells;
        List<SummaryInfo> formulaTargetSummaryCells;
        /// <summary>
        /// Only true is ever stored here. A target with no entry counts as not cancelled.
        /// </summary>
        Dictionary<IFormulaTargetInfo, bool> cancelledFormulas;

        /// <summary>
        /// Token arrays cached per formula object, so GetTokens runs once for each formula.
        /// </summary>
        Dictionary<IUltraCalcFormula, IUltraCalcFormulaToken[]> formulaTokens;

        /// <summary>
        /// Rows passed to MapWorksheetCell. WasRowExported translates real rows to export rows
        /// before it looks a row up here.
        /// </summary>
        Dictionary<UltraGridRow, bool> exportedRows;

        Dictionary<NamedReferenceConstant, NamedReference> namedReferences;

        /// <summary>
        /// Kept in step with exportRowToRealRows: GetExportRow and GetRealGridRow each write both
        /// directions, so after one translation the reverse lookup also hits the cache.
        /// </summary>
        Dictionary<UltraGridRow, UltraGridRow> realRowsToExportRows;
        Dictionary<UltraGridRow, UltraGridRow> exportRowToRealRows;

        Dictionary<UltraGridColumn, UltraGridColumn> exportColumnsToRealColumns;

        Dictionary<SummaryValue, SummaryValue> exportSummaryValueToRealSummaryValue;

        /// <summary>
        /// Keyed by the live grid's summary value rather than the export one.
        /// MapWorksheetCell(SummaryInfo, ...) fills it only when a matching live value is found.
        /// </summary>
        Dictionary<SummaryValue, WorksheetCellInfo> summaryValueMappings;

        /// <summary>
        /// One comparer shared by every instance. GetWorksheetCells and WorksheetCellRangeInfo sort
        /// with it before they check for consecutive row indices.
        /// </summary>
        static WorksheetCellComparer worksheetCellComparer;

        public MappingManager(UltraGridLayout exportLayout, Workbook workbook)
        {
            this.exportLayout = exportLayout;
            this.workbook = workbook;
        }
        Dictionary<IFormulaTargetInfo, bool> CancelledFormulas
        {
            get
            {
                if (this.cancelledFormulas == null)
                    this.cancelledFormulas = new Dictionary<IFormulaTargetInfo, bool>();
                return this.cancelledFormulas;
            }
        }
        CellMappingsManager CellMappingsManager
        {
            get
            {
                if (this.cellMappingsManager == null)
                    this.cellMappingsManager = new CellMappingsManager();
                return this.cellMappingsManager;
            }
        }

        Dictionary<UltraGridRow, bool> ExportedRows
        {
            get
            {
                if (this.exportedRows == null)
                    this.exportedRows = new Dictionary<UltraGridRow, bool>();
                return this.exportedRows;
            }
        }

        Dictionary<UltraGridRow, UltraGridRow> ExportRowToRealRows
        {
            get
            {
                if (this.exportRowToRealRows == null)
                    this.exportRowToRealRows = new Dictionary<UltraGridRow, UltraGridRow>();
                return this.exportRowToRealRows;
            }
        }

        Dictionary<UltraGridColumn, UltraGridColumn> ExportColumnsToRealColumns
        {
            get
            {
                if (this.exportColumnsToRealColumns == null)
                    this.exportColumnsToRealColumns = new Dictionary<UltraGridColumn, UltraGridColumn>();
                return this.exportColumnsToRealColumns;
            }
        }

        Dictionary<SummaryValue, SummaryValue> ExportSummaryValueToRealSummaryValue
        {
            get
            {
                if (this.exportSummaryValueToRealSummaryValue == null)
                    this.exportSummaryValueToRealSummaryValue = new Dictionary<SummaryValue, SummaryValue>();
                return this.exportSummaryValueToRealSummaryValue;
            }
        }

        internal List<CellInfo> FormulaTargetCells
        {
            get
            {
                if (this.formulaTargetCells == null)
                    this.formulaTargetCells = new List<CellInfo>();
                return this.formulaTargetCells;
            }
        }

        List<SummaryInfo> FormulaTargetSummaryCells
        {
            get
            {
                if (this.formulaTargetSummaryCells == null)
                    this.formulaTargetSummaryCells = new List<SummaryInfo>();
                return this.formulaTargetSummaryCells;
            }
        }

        Dictionary<IUltraCalcFormula, IUltraCalcFormulaToken[]> FormulaTokens
        {
            get
            {
                if (this.formulaTokens == null)
                    this.formulaTokens = new Dictionary<IUltraCalcFormula, IUltraCalcFormulaToken[]>();
                return this.formulaTokens;
            }
        }

        /// <summary>
        /// Reads the field directly so a check on an unused manager does not allocate the list.
        /// </summary>
        public bool HasFormulaTargetCells
        {
            get
            {
                return formulaTargetCells != null && formulaTargetCells.Count > 0;
            }
        }

        public bool HasFormulaTargetSummaryCells
        {
            get
            {
                return formulaTargetSummaryCells != null && formulaTargetSummaryCells.Count > 0;
            }
        }

        HiddenWorksheetManager HiddenWorksheetManager
        {
            get
            {
                if (hiddenWorksheetManager == null)
                    this.hiddenWorksheetManager = new HiddenWorksheetManager(this, this.workbook);
                return this.hiddenWorksheetManager;
            }
        }

        Dictionary<NamedReferenceConstant, NamedReference> NamedReferences
        {
            get
            {
                if (namedReferences == null)
                    this.namedReferences = new Dictionary<NamedReferenceConstant, NamedReference>();
                return namedReferences;
            }
        }
        Dictionary<UltraGridRow, UltraGridRow> RealRowsToExportRows
        {
            get
            {
                if (this.realRowsToExportRows == null)
                    this.realRowsToExportRows = new Dictionary<UltraGridRow, UltraGridRow>();
                return this.realRowsToExportRows;
            }
        }

        Dictionary<SummaryInfo, WorksheetCellInfo> SummaryMappings
        {
            get
            {
                if (this.summaryMappings == null)
                    this.summaryMappings = new Dictionary<SummaryInfo, WorksheetCellInfo>();
                return this.summaryMappings;
            }
        }

        Dictionary<SummaryValue, WorksheetCellInfo> SummaryValueMappings
        {
            get
            {
                if (this.summaryValueMappings == null)
                    this.summaryValueMappings = new Dictionary<SummaryValue, WorksheetCellInfo>();
                return this.summaryValueMappings;
            }
        }

        internal static WorksheetCellComparer WorksheetCellComparer
        {
            get
            {
                if (worksheetCellComparer == null)
                    worksheetCellComparer = new WorksheetCellComparer();
                return worksheetCellComparer;
            }
        }

        /// <summary>
        /// The GetGrid overloads walk cell to column to layout to grid. The cell, column, row and
        /// layout steps return null on a null input, while the band, RowsCollection and
        /// SummaryValue steps dereference their argument directly.
        /// </summary>
        public static UltraGrid GetGrid(UltraGridCell cell)
        {
			if (cell == null)
				return null;

			return GetGrid(cell.Column);
        }

        public static UltraGrid GetGrid(UltraGridColumn column)
        {
			if (column == null)
				return null;

			return GetGrid(column.Layout);
        }

        public static UltraGrid GetGrid(UltraGridRow row)
        {
			if (row == null)
				return null;

			return GetGrid(row.Band);
        }

        UltraGrid GetGrid(SummaryValue exportSummaryValue)
        {
            return this.GetGrid(exportSummaryValue.ParentRows);
        }

        UltraGrid GetGrid(RowsCollection rowsCollection)
        {
            return GetGrid(rowsCollection.Band);
        }

        public static UltraGrid GetGrid(UltraGridBand band)
        {
            return GetGrid(band.Layout);
        }

        public static UltraGrid GetGrid(UltraGridLayout ultraGridLayout)
        {
			if (ultraGridLayout == null)
				return null;

			return GetGrid(ultraGridLayout.Grid);
        }

        /// <summary>
        /// Returns null when the control is an UltraGridBase that is not an UltraGrid, and every
        /// caller above passes that null on.
        /// </summary>
        public static UltraGrid GetGrid(UltraGridBase ultraGridBase)
        {
            return ultraGridBase as UltraGrid;
        }

        /// <summary>
        /// Finds the live summary value by settings rather than by position: it resolves the live
        /// SummarySettings and live rows collection, then returns the first live summary value
        /// whose settings match. It returns null when none matches. The cast on the next line
        /// assumes the layout belongs to an UltraGrid.
        /// </summary>
        static SummaryValue GetSummaryValueFromExportSummaryValue(SummaryValue exportSummaryValue)
        {
            SummarySettings exportSS = exportSummaryValue.SummarySettings;
            UltraGrid grid = (UltraGrid)exportSS.Band.Layout.Grid;
            SummarySettings realSS = grid.GetSummarySettingsFromPrintSummarySettings(exportSS);
            RowsCollection exportRows = exportSummaryValue.ParentRows;
            RowsCollection rows = grid.GetRowsFromPrintRows(exportRows, true);

            SummaryValue foundValue = null;
            foreach (SummaryValue realSummaryValue in rows.SummaryValues)
            {
                if (realSummaryValue.SummarySettings == realSS)
                {
                    foundValue = realSummaryValue;
                    break;
                }
            }

            return foundValue;
        }

        public void ClearFormulaTargetCells()
        {
            FormulaTargetCells.Clear();
        }

        public void ClearFormulaTargetSummaryCells()
        {
            FormulaTargetSummaryCells.Clear();
        }

        /// <summary>
        /// Translates the row through GetExportRow, then picks the cell by the live column's Key.
        /// </summary>
        public UltraGridCell GetExportCell(UltraGridCell realGridCell)
        {

            UltraGridRow exportRow = GetExportRow(realGridCell.Row);

            return exportRow.Cells[realGridCell.Column.Key];
        }

        /// <summary>
        /// Cached. On a miss the grid builds or finds the print row for exportLayout, and both
        /// direction maps are filled. Returns null without caching when the row has no UltraGrid.
        /// </summary>
        public UltraGridRow GetExportRow(UltraGridRow realGridRow)
        {
            UltraGridRow row;

            bool foundIt = this.RealRowsToExportRows.TryGetValue(realGridRow, out row);

            if (foundIt)
                return row;

            UltraGrid grid = GetGrid(realGridRow);

			if (grid == null)
				return null;

			row = grid.GetPrintRowFromRow(realGridRow, this.exportLayout, true);

            this.ExportRowToRealRows[row] = realGridRow;
            this.RealRowsToExportRows[realGridRow] = row;
            return row;
        }

        /// <summary>
        /// TryGetValue leaves isCancelled false on a miss, so targets never passed to
        /// SetIsFormulaCancelled report false.
        /// </summary>
        public bool GetIsFormulaCancelled(IFormulaTargetInfo formulaTargetInfo)
        {
            bool isCancelled = false;

            bool hasValue = this.CancelledFormulas.TryGetValue(formulaTargetInfo, out isCancelled);

            return isCancelled;
        }

        /// <summary>
        /// Returns a copy, so a caller may loop over it while the list is cleared or extended.
        /// </summary>
        public CellInfo[] GetFormulaTargetCells()
        {
            return this.FormulaTargetCells.ToArray();
        }


        public SummaryInfo[] GetFormulaTargetSummaryCells()
        {
            return this.FormulaTargetSummaryCells.ToArray();
        }


        /// <summary>
        /// The cached array is handed out as is, so every caller for the same formula shares one
        /// array instance.
        /// </summary>
        public IUltraCalcFormulaToken[] GetFormulaTokens(IUltraCalcFormula ultraCalcFormula)
        {
            IUltraCalcFormulaToken[] pre;

            bool foundIt = this.FormulaTokens.TryGetValue(ultraCalcFormula, out pre);

            if (foundIt)
                return pre;

            pre = ultraCalcFormula.GetTokens();

            this.FormulaTokens[ultraCalcFormula] = pre;

            return pre;
        }

        /// <summary>
        /// Creates one workbook-level name per constant and reuses it afterwards. The name is the
        /// constant's ToString(). If that name is taken, a space and a counter starting at 0 are
        /// appended: "X" taken leads to "X 0", then "X 1", until Find returns null.
        /// </summary>
        public NamedReference GetNamedReference(NamedReferenceConstant namedReferenceConstant)
        {
            NamedReference namedReference;

            bool foundIt = this.NamedReferences.TryGetValue(namedReferenceConstant, out namedReference);

            if (foundIt)
                return namedReference;

            string name = namedReferenceConstant.ToString();

            int i = 0;
            while (this.workbook.NamedReferences.Find(name) != null)
            {
                name = string.Format("{0} {1}", namedReferenceConstant.ToString(), i.ToString());
                i++;
            }

            
            // The name's formula is the constant's integer value, so a constant whose value is 3
            // gets the formula "=3".
            int referencedValue = (int) namedReferenceConstant;

            string formula = string.Format("={0}", referencedValue.ToString());

            namedReference = workbook.NamedReferences.Add(name, formula);

            this.NamedReferences[namedReferenceConstant] = namedReference;

            return namedReference;
        }

        /// <summary>
        /// The row goes through the cached GetRealGridRow, but the column is asked of the grid
        /// directly rather than through GetRealGridColumn's cache.
        /// </summary>
        public UltraGridCell GetRealGridCell(UltraGridCell exportGridCell)
        {
            UltraGridRow realRow = GetRealGridRow(exportGridCell.Row);
            UltraGrid grid = (UltraGrid)realRow.Band.Layout.Grid;
            UltraGridColumn realColumn = grid.GetColumnFromPrintColumn(exportGridCell.Column);

            return realRow.Cells[realColumn];
        }

        /// <summary>
        /// Cached per export column. A miss with no UltraGrid returns null and caches nothing.
        /// </summary>
        public UltraGridColumn GetRealGridColumn(UltraGridColumn exportLayoutColumn)
        {
            UltraGridColumn realColumn;

            bool foundIt = this.ExportColumnsToRealColumns.TryGetValue(exportLayoutColumn, out realColumn);

            if (foundIt)
                return realColumn;

            UltraGrid grid = GetGrid(exportLayoutColumn);

			if (grid == null)
				return null;

			realColumn = grid.GetColumnFromPrintColumn(exportLayoutColumn);
            this.ExportColumnsToRealColumns[exportLayoutColumn] = realColumn;
            return realColumn;
        }

        /// <summary>
        /// Mirror of GetExportRow. It fills both maps, so a later GetExportRow on the returned live
        /// row is answered from the cache.
        /// </summary>
        public UltraGridRow GetRealGridRow(UltraGridRow exportGridRow)
        {
            UltraGridRow realRow;

            bool foundIt = this.ExportRowToRealRows.TryGetValue(exportGridRow, out realRow);

            if (foundIt)
                return realRow;

            UltraGrid grid = GetGrid(exportGridRow);

			if (grid == null)
				return null;

			realRow = grid.GetRowFromPrintRow(exportGridRow);

            this.ExportRowToRealRows[exportGridRow] = realRow;
            this.RealRowsToExportRows[realRow] = exportGridRow;
            return realRow;
        }

        /// <summary>
        /// Matches by position: if the export summary value sits at index 2 in its parent rows'
        /// SummaryValues, the live value is SummaryValues[2] of the corresponding live rows. This
        /// relies on both collections listing summaries in the same order.
        /// </summary>
        public SummaryValue GetRealGridSummaryValue(SummaryValue exportSummaryValue)
        {
            SummaryValue realSummaryValue;

            bool foundIt = this.ExportSummaryValueToRealSummaryValue.TryGetValue(exportSummaryValue, out realSummaryValue);

            if (foundIt)
                return realSummaryValue;

            UltraGrid grid = this.GetGrid(exportSummaryValue);
            if (grid == null)
                return null;

            RowsCollection exportRows = exportSummaryValue.ParentRows;
            RowsCollection realRows = grid.GetRowsFromPrintRows(exportRows, true);

            int index = exportRows.SummaryValues.IndexOf(exportSummaryValue);
            realSummaryValue = realRows.SummaryValues[index];

            this.ExportSummaryValueToRealSummaryValue[exportSummaryValue] = realSummaryValue;
            return realSummaryValue;
        }

        /// <summary>
        /// Mappings are stored under export-layout columns and rows, so a cell from the live layout
        /// is translated to its export cell first.
        /// </summary>
        public WorksheetCellInfo GetWorksheetCellInfo(UltraGridCell cell)
        {
			if (!cell.Band.Layout.IsExportLayout)
				cell = this.GetExportCell(cell);

			return this.GetWorksheetCellInfo(cell.Column, cell.Row);
        }

        public WorksheetCellInfo GetWorksheetCellInfo(UltraGridColumn gridColumn, UltraGridRow gridRow)
        {
            return this.GetWorksheetCellInfo(new CellInfo(gridColumn, gridRow));
        }

        /// <summary>
        /// A mapped cell returns its recorded position. An unmapped cell in a hidden column gets a
        /// cell from the hidden worksheet manager, and any other unmapped cell gets
        /// WorksheetCellInfo.Empty.
        /// </summary>
        public WorksheetCellInfo GetWorksheetCellInfo(CellInfo cellInfo)
        {
            WorksheetCellInfo worksheetCellInfo;
            bool foundIt = this.CellMappingsManager.TryGetWorksheetCellInfo(cellInfo, out worksheetCellInfo);

            if (foundIt)
                return worksheetCellInfo;

            if (cellInfo.GridColumn.Hidden)
                worksheetCellInfo = this.HiddenWorksheetManager.GetHiddenWorksheetCellInfo(cellInfo);

            else
                worksheetCellInfo = WorksheetCellInfo.Empty;

            return worksheetCellInfo;
        }

        /// <summary>
        /// Returns null for a reference that is not enumerable. Sub-references whose context is not
        /// a grid cell, that belong to another layout, or whose row was never exported are dropped
        /// before the range is built.
        /// </summary>
        public WorksheetCellRangeInfo GetWorksheetCells(IUltraCalcReference reference)
        {
            if (reference.IsEnumerable == false)
                return null;

            List<UltraGridCell> cells = new List<UltraGridCell>();

            foreach (IUltraCalcReference subReference in reference.References)
            {
                UltraGridCell cell = subReference.Context as UltraGridCell;
                if (cell != null)
                {
                    if ((cell.Band.Layout == this.exportLayout) ||
                        (cell.Band.Layout == this.exportLayout.Grid.DisplayLayout))
                    {
                        if (WasRowExported(cell.Row))
                            cells.Add(cell);
                    }
                }
            }

            return GetWorksheetCells(cells);
        }

        /// <summary>
        /// Builds a direct range only when all cells share one grid column and their mapped row
        /// indices run consecutively. Otherwise the hidden worksheet manager builds the range from
        /// the cells' positions. An empty list stays contiguous and returns an empty range.
        /// </summary>
        public WorksheetCellRangeInfo GetWorksheetCells(List<UltraGridCell> cells)
        {
            bool contiguous = true;
            UltraGridColumn columnCandidate = null;

            List<WorksheetCellInfo> worksheetCellInfos = new List<WorksheetCellInfo>();

            foreach (UltraGridCell cell in cells)
            {
                WorksheetCellInfo worksheetCellInfo = this.GetWorksheetCellInfo(cell);

                worksheetCellInfos.Add(worksheetCellInfo);

                // Once a second column is seen the check stops, so columnCandidate always stays
                // the first cell's column.
                if (contiguous)
                {
                    if (columnCandidate == null)
                        columnCandidate = cell.Column;
                    else
                    {
                        if (columnCandidate != cell.Column)
                            contiguous = false;
                    }
                }
            }

            if (contiguous && worksheetCellInfos.Count > 0)
            {
                // Sorts the infos in place. The range below is filled in this sorted order, not
                // the order of cells.
                worksheetCellInfos.Sort(WorksheetCellComparer);

                WorksheetCellInfo prev = worksheetCellInfos[0];

                int currentRowIndex = prev.RowIndex;

                for (int i = 1; i < worksheetCellInfos.Count; i++)
                {
                    WorksheetCellInfo worksheetCellInfo = worksheetCellInfos[i];

                    // Each sorted row index must be exactly one more than the previous one. Rows
                    // 4, 5, 6 pass, while 4, 6 or a repeated 5, 5 make the range non-contiguous.
                    if (worksheetCellInfo.RowIndex != currentRowIndex + 1)
                    {
                        contiguous = false;
                        break;
                    }

                    currentRowIndex = worksheetCellInfo.RowIndex;
                }
            }

            WorksheetCellRangeInfo worksheetCells;

            if (contiguous)
            {
                // The contiguity test above uses the grid column and row index only. The range
                // itself records whether the infos span several worksheets or worksheet columns.
                worksheetCells = new WorksheetCellRangeInfo(cells.Count);
                foreach (WorksheetCellInfo worksheetCellInfo in worksheetCellInfos)
                    worksheetCells.AddWorksheetCellInfo(worksheetCellInfo);
            }
            else
                worksheetCells = this.HiddenWorksheetManager.GetHiddenWorksheetCells(columnCandidate, worksheetCellInfos);
            return worksheetCells;
        }

        /// <summary>
        /// Unlike the cell overloads, summary lookups have no hidden-worksheet fallback and return
        /// Empty when unmapped.
        /// </summary>
        internal WorksheetCellInfo GetWorksheetCellInfo(SummaryInfo summaryInfo)
        {
            WorksheetCellInfo worksheetCellInfo;
            bool foundIt = this.SummaryMappings.TryGetValue(summaryInfo, out worksheetCellInfo);

            if (!foundIt)
                return WorksheetCellInfo.Empty;

            return worksheetCellInfo;
        }

        internal WorksheetCellInfo GetWorksheetCellInfo(SummaryValue summaryValue)
        {
            WorksheetCellInfo worksheetCellInfo;
            bool foundIt = this.SummaryValueMappings.TryGetValue(summaryValue, out worksheetCellInfo);

            if (!foundIt)
                return WorksheetCellInfo.Empty;

            return worksheetCellInfo;
        }

        /// <summary>
        /// Records the cell's worksheet position, queues the cell as a formula target when its
        /// column has a non-empty formula, and marks the row as exported. FormulaTargetCells is a
        /// list, so mapping the same cell twice queues it twice.
        /// </summary>
        public void MapWorksheetCell(UltraGridColumn gridColumn, UltraGridRow gridRow, WorksheetCellInfo workSheetCellInfo)
        {
            bool isExportLayout = gridColumn.Band.Layout.IsExportLayout;

            CellInfo cellInfo = new CellInfo(gridColumn, gridRow);
            this.CellMappingsManager.MapWorksheetCell(cellInfo, workSheetCellInfo);

            if ((gridColumn.Formula != null) &&
                (gridColumn.Formula.Length > 0))
            {
                this.FormulaTargetCells.Add(cellInfo);
            }

            this.ExportedRows[gridRow] = true;
        }

        /// <summary>
        /// Stores the mapping under the export SummaryInfo and also under the live summary value
        /// when GetSummaryValueFromExportSummaryValue finds one. That lets
        /// GetWorksheetCellInfo(SummaryValue) answer for live grid summaries.
        /// </summary>
        public void MapWorksheetCell(SummaryInfo summaryInfo, WorksheetCellInfo worksheetCellInfo)
        {
            bool isExportLayout = summaryInfo.SummaryValue.SummarySettings.Band.Layout.IsExportLayout;

            this.SummaryMappings[summaryInfo] = worksheetCellInfo;

            SummaryValue sv = summaryInfo.SummaryValue;
            SummaryValue realSummaryValue = GetSummaryValueFromExportSummaryValue(sv);

            if (realSummaryValue != null)
            	this.SummaryValueMappings[realSummaryValue] = worksheetCellInfo;

            SummarySettings ss = summaryInfo.SummaryValue.SummarySettings;

            // Only summaries whose settings carry a non-empty formula are queued for formula
            // export.
            if (ss.Formula != null && ss.Formula.Length > 0)
            {
                this.FormulaTargetSummaryCells.Add(summaryInfo);
            }
        }

        /// <summary>
        /// Only ever sets true. No call shown here clears a cancellation.
        /// </summary>
        public void SetIsFormulaCancelled(IFormulaTargetInfo formulaTargetInfo)
        {
            this.CancelledFormulas[formulaTargetInfo] = true;
        }

        public bool WasRowExported(UltraGridRow row)
        {
            // Live rows are translated first because ExportedRows is filled with the rows given to
            // MapWorksheetCell.
            if (!row.Band.Layout.IsExportLayout)
                row = this.GetExportRow(row);

            bool wasExported;
            // TryGetValue leaves wasExported false on a miss, so the result is false for unknown
            // rows even though & evaluates both sides.
            return ExportedRows.TryGetValue(row, out wasExported) & wasExported;
        }
    }

    /// <summary>
    /// Two-level store: grid column, then CellInfo, then worksheet cell.
    /// </summary>
    internal class CellMappingsManager
    {
        Dictionary<UltraGridColumn, Dictionary<CellInfo, WorksheetCellInfo>> columnMappings;

        Dictionary<UltraGridColumn, Dictionary<CellInfo, WorksheetCellInfo>> ColumnMappings
        {
            get
            {
                if (this.columnMappings == null)
                    this.columnMappings = new Dictionary<UltraGridColumn, Dictionary<CellInfo, WorksheetCellInfo>>();
                return this.columnMappings;
            }
        }

        /// <summary>
        /// Creates and stores an empty inner dictionary on a miss. Even a failed lookup for a new
        /// column leaves an entry in ColumnMappings.
        /// </summary>
        private Dictionary<CellInfo, WorksheetCellInfo> GetCellMappings(UltraGridColumn column)
        {
            Dictionary<CellInfo, WorksheetCellInfo> cellMappings;

            bool foundIt = this.ColumnMappings.TryGetValue(column, out cellMappings);

            if (foundIt)
                return cellMappings;

            cellMappings = new Dictionary<CellInfo, WorksheetCellInfo>();

            this.ColumnMappings[column] = cellMappings;

            return cellMappings;
        }

        public bool TryGetWorksheetCellInfo(CellInfo cellInfo, out WorksheetCellInfo worksheetCellInfo)
        {
            Dictionary<CellInfo, WorksheetCellInfo> columnMapping = this.GetCellMappings(cellInfo.GridColumn);

            return columnMapping.TryGetValue(cellInfo, out worksheetCellInfo);
        }

        public void MapWorksheetCell(CellInfo cellInfo, WorksheetCellInfo workSheetCellInfo)
        {
            Dictionary<CellInfo, WorksheetCellInfo> columnMapping = this.GetCellMappings(cellInfo.GridColumn);

            columnMapping[cellInfo] = workSheetCellInfo;
        }
    }

    /// <summary>
    /// Value-type key for one grid cell. Two CellInfos are equal when both hold the same column and
    /// row objects, compared with ==.
    /// </summary>
    internal struct CellInfo : IFormulaTargetInfo
    {
        readonly UltraGridColumn gridColumn;
        readonly UltraGridRow gridRow;

        public CellInfo(UltraGridColumn gridColumn, UltraGridRow gridRow)
        {
            this.gridColumn = gridColumn;
            this.gridRow = gridRow;
        }

        public UltraGridColumn GridColumn
        {
            get { return gridColumn; }
        }

        public UltraGridRow GridRow
        {
            get { return gridRow; }
        }

        public UltraGridCell GetCell()
        {
            return this.gridRow.Cells[this.gridColumn];
        }

        public string FormulaString
        {
            get { return this.gridColumn.Formula; }
        }

        public override bool Equals(object obj)
        {
            if (!(obj is CellInfo))
                return false;

            CellInfo other = (CellInfo)obj;
            if (this.gridColumn == other.gridColumn)
                return this.gridRow == other.gridRow;

            return false;
        }

        /// <summary>
        /// Combines the column hash with the row hash shifted left 16 bits using bitwise OR. Equal
        /// CellInfos always hash alike, and Equals settles any collisions. Both fields must be
        /// non-null here.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GridColumn.GetHashCode() | (this.gridRow.GetHashCode() << 16);
        }
    }

    /// <summary>
    /// Key for one summary value displayed in one summary row. The summary row may be null, while
    /// the summary value may not.
    /// </summary>
    internal struct SummaryInfo : IFormulaTargetInfo
    {
        readonly SummaryValue summaryValue;
        readonly UltraGridSummaryRow summaryRow;

        public SummaryInfo(SummaryValue summaryValue, UltraGridSummaryRow summaryRow)
        {
            this.summaryValue = summaryValue;
            this.summaryRow = summaryRow;
        }

        public SummaryValue SummaryValue
        {
            get { return this.summaryValue; }
        }

        public UltraGridSummaryRow SummaryRow
        {
            get { return this.summaryRow; }
        }

        public string FormulaString
        {
            get { return this.summaryValue.SummarySettings.Formula; }
        }

        public override bool Equals(object obj)
        {
            if (!(obj is SummaryInfo))
                return false;

            SummaryInfo other = (SummaryInfo)obj;
            if (this.summaryValue == other.summaryValue)
                return this.summaryRow == other.summaryRow;

            return false;
        }

        /// <summary>
        /// A null summary row hashes as the summary value's hash alone.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.summaryRow != null)
                return this.summaryValue.GetHashCode() | (this.summaryRow.GetHashCode() << 16);
            else
                return this.summaryValue.GetHashCode();
        }

    }

    /// <summary>
    /// Gathers worksheet cells for one formula reference, tracking whether they stay on one
    /// worksheet and in one worksheet column.
    /// </summary>
    internal class WorksheetCellRangeInfo
    {
        List<WorksheetCellInfo> worksheetCellInfos;
        /// <summary>
        /// -1 means no cell has been added yet. The first AddWorksheetCellInfo call replaces it
        /// with that cell's column index.
        /// </summary>
        int columnIndex = -1;
        bool hasCellsInMultipleWorksheets;
        bool hasCellsInMultipleColumns;
        Worksheet worksheet;

        public WorksheetCellRangeInfo()
            : this(0)
        {
        }

        /// <summary>
        /// A capacity of 0 leaves the list null until the first add creates it through
        /// WorksheetCellInfos.
        /// </summary>
        public WorksheetCellRangeInfo(int initialCapacity)
        {
            if (initialCapacity != 0)
                this.worksheetCellInfos = new List<WorksheetCellInfo>(initialCapacity);
        }

        List<WorksheetCellInfo> WorksheetCellInfos
        {
            get
            {
                if (this.worksheetCellInfos == null)
                    this.worksheetCellInfos = new List<WorksheetCellInfo>();
                return this.worksheetCellInfos;
            }
        }

        public bool HasCellsInMultipleColumns
        {
            get { return this.hasCellsInMultipleColumns; }
        }
        public bool HasCellsInMultipleWorksheets
        {
            get { return this.hasCellsInMultipleWorksheets; }
        }

        /// <summary>
        /// False as soon as cells span several columns or worksheets. Otherwise it sorts the stored
        /// list in place and requires consecutive row indices, which reorders what
        /// GetWorksheetCellInfos returns. An empty range counts as contiguous.
        /// </summary>
        public bool IsContiguous
        {
            get
            {
                if (this.hasCellsInMultipleColumns)
                    return false;

                if (this.worksheetCellInfos != null && this.worksheetCellInfos.Count > 0)
                {
                    this.worksheetCellInfos.Sort(MappingManager.WorksheetCellComparer);

                    WorksheetCellInfo prev = this.worksheetCellInfos[0];

                    int currentRowIndex = prev.RowIndex;

                    for (int i = 1; i < this.worksheetCellInfos.Count; i++)
                    {
                        WorksheetCellInfo worksheetCellInfo = this.worksheetCellInfos[i];

                        if (worksheetCellInfo.RowIndex != currentRowIndex + 1)
                            return false;

                        currentRowIndex = worksheetCellInfo.RowIndex;
                    }
                }

                return true;
            }
        }

        public Worksheet Worksheet
        {
            get { return this.worksheet; }
        }

        /// <summary>
        /// Tracking stops once a difference is found. A cell on a second worksheet sets both flags,
        /// and cells in column 2 and then column 3 of one sheet set only hasCellsInMultipleColumns.
        /// </summary>
        public void AddWorksheetCellInfo(WorksheetCellInfo worksheetCellInfo)
        {
            if (!this.hasCellsInMultipleWorksheets)
            {
                if (this.worksheet == null)
                    this.worksheet = worksheetCellInfo.Worksheet;
                else
                {
                    if (worksheetCellInfo.Worksheet != this.Worksheet)
                    {
                        this.hasCellsInMultipleWorksheets = true;
                        this.hasCellsInMultipleColumns = true;
                    }
                }
            }
            if (!this.hasCellsInMultipleColumns)
            {
                if (this.columnIndex == -1)
                    this.columnIndex = worksheetCellInfo.ColumnIndex;
                else
                {
                    if (worksheetCellInfo.ColumnIndex != this.columnIndex)
                        this.hasCellsInMultipleColumns = true;
                }
            }

            this.WorksheetCellInfos.Add(worksheetCellInfo);
        }

        public WorksheetCellInfo[] GetWorksheetCellInfos()
        {
            return this.WorksheetCellInfos.ToArray();
        }

        /// <summary>
        /// Throws for non-contiguous cells and returns null for an empty range. Otherwise it spans
        /// the first to the last sorted cell on the first cell's worksheet, so cells in rows 4 to 6
        /// of column 2 give a region from (4, 2) to (6, 2).
        /// </summary>
        public WorksheetRegion GetWorksheetRegion()
        {
            if (this.IsContiguous == false)
                throw new InvalidOperationException("Cannot create a WorksheetRegion for non-contiguous cells");

            if (this.WorksheetCellInfos.Count == 0)
                return null;

            this.WorksheetCellInfos.Sort(MappingManager.WorksheetCellComparer);

            WorksheetCellInfo firstCell = this.WorksheetCellInfos[0];
            WorksheetCellInfo lastCell = this.WorksheetCellInfos[this.WorksheetCellInfos.Count - 1];

            WorksheetRegion region = new WorksheetRegion(this.Worksheet, firstCell.RowIndex, firstCell.ColumnIndex, lastCell.RowIndex, lastCell.ColumnIndex);

            return region;
        }
    }
}
