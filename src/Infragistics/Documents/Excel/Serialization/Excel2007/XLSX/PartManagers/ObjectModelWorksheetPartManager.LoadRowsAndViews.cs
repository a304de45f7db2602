/*
 * Reads the sheet-level XML elements of a worksheet part into the worksheet object model. These
 * include rows, default sizes, sheet properties, protection, views, selections, sort and filter
 * state, conditional-format and validation ranges, slicers, tables and cell values. It also writes
 * the auto filter and page break elements back out. Each element has a static handler taking the
 * base part manager; most cast it to this type and forward to an instance method that reads
 * attributes through SpreadsheetMLMain and applies them to _worksheet. Handlers talk to each other
 * through the ContextStack: the worksheet element pushes PrintOptions, sheetView pushes
 * DisplayOptions and each row pushes itself, so child-element handlers find their parent object
 * there. Row heights rely on _firstCustomHeightRowIndex, which the row handler sets and the
 * sheetData end handler reads after every row has been loaded.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.MsoCrypto;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed partial class ObjectModelWorksheetPartManager : WorksheetPartManager
    {
        #region Constant


        #endregion // Constant

        #region Member Variables


        #endregion // Member Variables

        #region Load

        /// <summary>
        /// The protectedRanges element is accepted but nothing is loaded from it.
        /// </summary>
        private static void LoadProtectedRangesElement( XmlPartManagerBase partManager )
        {
        } 

        /// <summary>
        /// The cast throws InvalidCastException if the handler is called with any other part
        /// manager type; the same holds for the other forwarding handlers below.
        /// </summary>
        private static void LoadRowElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadRowElement();
        }

        /// <summary>
        /// Reads one row element, finds or creates the target row, and applies its format, height,
        /// borders, hidden state and outline level. It then pushes the row so that cell and value
        /// handlers for its children can find it.
        /// </summary>
        private void LoadRowElement()
        {
            uint? rowIndex;
            List<string> spans;
            uint style;
            bool customFormat;
            bool hidden, customHeight, collapsedRow, thickTop, thickBot, showPhonetic;
            byte outlineLevel;
            double? height;
            SpreadsheetMLMain.ReadRowElement(this, out rowIndex,
                out spans, out style, out customFormat,
                out height, out hidden, out customHeight,
                out outlineLevel, out collapsedRow, out thickTop, out thickBot, out showPhonetic, true);

            WorksheetRowCollection rows = this._worksheet.Rows;
            WorksheetRow currentRow;

            // The r attribute is 1-based, so r="5" selects row index 4.
            if (rowIndex.HasValue)
                currentRow = rows[(int)rowIndex.Value - 1];
            else
            {
                // A row without an index follows the last loaded row, skipping rows which already exist.
                int nextRowIndex;
                // Example: if LastLoadedIndex is 3 and row 4 was already created through an
                // explicit index, the loop advances to 4, finds it taken, advances to 5 and stops
                // there. LastLoadedIndex is left at 5 for the next unindexed row.
                do
                {
                    nextRowIndex = ++rows.LastLoadedIndex;
                }
                while (rows.GetIfCreated(nextRowIndex) != null);

                currentRow = rows[rows.LastLoadedIndex];
            }

            // The style is only applied when customFormat is set and the index is inside CellXfs.
            // An out-of-range index is ignored and the row keeps its existing format.
            if (customFormat && style < this.ExcelDocumentManager.LoadManager.CellXfs.Count)
                currentRow.CellFormat.SetFormatting(this.ExcelDocumentManager.LoadManager.CellXfs[(int)style].FormatDataObject);

            // Only the first row carrying customHeight is recorded, because the index is only
            // written while it is still negative.
            if (customHeight)
            {
                // We need to save the index of the first row which sets this flag, because we need to measure the 
                // rows preceeding it after loading the <sheetData> element.
                if (this._firstCustomHeightRowIndex < 0)
                    this._firstCustomHeightRowIndex = currentRow.Index;
            }

            if (height != null)
            {
                // Heights are read in points and stored in twentieths of a point with midpoint
                // rounding away from zero. For example, 15 → 300, 12.75 → 255, and 12.775 → 255.5
                // → 256.
                short height20th = (short)MathUtilities.MidpointRoundingAwayFromZero(height.Value * 20);

                // A custom height goes through the public Height setter; a height that is not
                // flagged custom is stored through HeightInternal.
                if (customHeight)
                    currentRow.Height = height20th;
                else
                    currentRow.HeightInternal = height20th;
            }
            else if (this._worksheet.HasCustomDefaultRowHeight)
            {
                // A row whose height is unspecified in the file is only measured when a row before it
                // had a custom height. Rows preceeding the first such row are measured once the
                // <sheetData> element has been loaded.
                currentRow.HasCustomHeight = customHeight;

                // Rows loaded before the first custom-height row skip this step;
                // LoadSheetDataEndElement measures them once sheetData ends.
                if (this._firstCustomHeightRowIndex >= 0)
                    currentRow.HeightInternal = (short)this._worksheet.MeasuredRowHeight;
            }

            // These flags are assigned on every row element, so a row that appears twice takes the
            // values of its last occurrence.
            currentRow.HasThickBottom = thickBot;
            currentRow.HasThickTop = thickTop;
            currentRow.HiddenInternal = hidden;
            currentRow.OutlineLevel = outlineLevel;
            // LoadVElement later fetches this row with ContextStack.Get<WorksheetRow>() to place
            // cell values.
            this.ContextStack.Push(currentRow);
        }

        /// <summary>
        /// Row breaks are only loaded while a PrintOptions object is on the context stack; the
        /// worksheet element pushes it.
        /// </summary>
        private static void LoadRowBreaksElement(XmlPartManagerBase partManager)
        {
            PrintOptions printOptions = partManager.ContextStack.Get<PrintOptions>();
            if (printOptions == null)
                return;

            uint count, manualBreakCount;
            // The count attributes are read so the element is consumed, but they are not used
            // here.
            SpreadsheetMLMain.ReadRowBreaksElement(partManager, out count, out manualBreakCount);

            // Breaks between rows are horizontal page breaks, so that collection becomes the
            // context for the child brk elements.
            partManager.ContextStack.Push(printOptions.HorizontalPageBreaks);
        }

        /// <summary>
        /// Builds one pane selection per selection element and adds it to the selection of the
        /// DisplayOptions pushed by the current sheetView. Without such a context the element is
        /// ignored.
        /// </summary>
        private static void LoadSelectionElement(XmlPartManagerBase partManager)
        {
            DisplayOptions displayOptions = partManager.ContextStack.Get<DisplayOptions>();
            if (displayOptions == null)
                return;

            ST_Pane activePane;
            string activeCellAddress;
            uint activeCellId;
            List<string> regionAddresses;
            SpreadsheetMLMain.ReadSelectionElement(partManager, out activePane,
                out activeCellAddress, out activeCellId, out regionAddresses);

            WorksheetSelection selection = displayOptions.Selection;
            Worksheet worksheet = displayOptions.Worksheet;
            Workbook workbook = worksheet.Workbook;

            WorksheetPaneSelection paneSelection = new WorksheetPaneSelection();
            paneSelection.Location = activePane.ToPaneLocation();
            // The activeCellId attribute is kept as the index of the active range within the
            // pane's ranges.
            paneSelection.ActiveCellRangesId = (int)activeCellId;

            // Addresses in the file are always parsed with the serialization culture, not the
            // current UI culture.
            CultureInfo cultureInfo = Workbook.InvariantCultureForSerialization;

            short activeCellColumnIndex;
            int activeCellRowIndex;
            if (activeCellAddress == null)
            {
                // A missing activeCell attribute means A1, which is row 0, column 0.
                activeCellColumnIndex = 0;
                activeCellRowIndex = 0;

                activeCellAddress = "A1";
            }
            else
                Utilities.ParseA1CellAddress(activeCellAddress, workbook.CurrentFormat, cultureInfo, out activeCellColumnIndex, out activeCellRowIndex);

            // The parser returns the column first, but WorksheetCellAddress takes the row first.
            paneSelection.ActiveCell = new WorksheetCellAddress(activeCellRowIndex, activeCellColumnIndex);

            // With no sqref ranges, the selection is just the active cell. For example, active
            // cell C5 becomes the single region row 4 to 4, column 2 to 2.
            if (regionAddresses != null && regionAddresses.Count != 0)
            {
                foreach (string regionAddress in regionAddresses)
                {
                    short regionFirstColumn, regionLastColumn;
                    int regionFirstRow, regionLastRow;

                    // ParseRegionAddress outputs first row, first column, last row, last column;
                    // the constructor below takes the rows first and then the columns.
                    Utilities.ParseRegionAddress(regionAddress, workbook.CurrentFormat, CellReferenceMode.A1,
                        cultureInfo, null, -1, out regionFirstRow, out regionFirstColumn, out regionLastRow, out regionLastColumn);

                    paneSelection.Ranges.Add(new WorksheetRegionAddress(regionFirstRow, regionLastRow, regionFirstColumn, regionLastColumn));
                }
            }
            else
                paneSelection.Ranges.Add(new WorksheetRegionAddress(activeCellRowIndex, activeCellRowIndex, activeCellColumnIndex, activeCellColumnIndex));

            // Each selection element appends a new pane selection, so a split view with several
            // selection elements yields several pane selections.
            selection.PaneSelections.Add(paneSelection);
        }

        /// <summary>
        /// The sheetCalcPr element is consumed, but its fullCalcOnLoad value is not applied to the
        /// model.
        /// </summary>
        private static void LoadSheetCalcPrElement(XmlPartManagerBase partManager)
        {
            bool fullCalculationOnLoad;
            SpreadsheetMLMain.ReadSheetCalcPrElement(partManager, out fullCalculationOnLoad);
        }

        /// <summary>
        /// Handle a Start Element node for the sheetData element.
        /// </summary>
        /// <remarks>
        /// This element defines the beginning of the Row and Cell 
        /// elements in the worksheets.  Once this node is
        /// reached we can start using optimized loading, since the 
        /// worksheet element contents have been loaded.
        /// </remarks>
        private static void LoadSheetDataElement(XmlPartManagerBase partManager)
        {
            partManager.XmlReadManager.UseFastLoadingForDescendants();
        }

        private static void LoadSheetDataEndElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadSheetDataEndElement();
        }

        /// <summary>
        /// Runs when sheetData closes, after every row has been read, so _firstCustomHeightRowIndex
        /// is final. Rows before that index were loaded before any custom height was seen and have
        /// not yet been measured.
        /// </summary>
        private void LoadSheetDataEndElement()
        {
            // If the default row height is specified, rows preceeding the first row with a custom height
            // and not having a custom height themselves must have the height explicitly measured.
            if (this._worksheet.HasCustomDefaultRowHeight && this._firstCustomHeightRowIndex >= 0)
            {
                foreach (WorksheetRow row in this._worksheet.Rows.GetItemsInRange(0, this._firstCustomHeightRowIndex))
                {
                    // Rows with their own custom height keep the height loaded from the file.
                    if (row.HasCustomHeight == false)
                        row.HeightInternal = (short)this._worksheet.MeasuredRowHeight;
                }
            }
        }

        private static void LoadSheetFormatPrElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadSheetFormatPrElement();
        }

        /// <summary>
        /// Applies the sheet's default column width, default row height and default row flags from
        /// the sheetFormatPr element.
        /// </summary>
        private void LoadSheetFormatPrElement()
        {
            double defaultRowHeight;
            uint defaultColumnWidth;
            double? explicitDefaultColumnWidth;
            bool customHeight, zeroHeight, thickTop, thickBottom;
            byte outlineLevelRow, outlineLevelCol;

            SpreadsheetMLMain.ReadSheetFormatPrElement(this,
                out defaultRowHeight, out defaultColumnWidth, out explicitDefaultColumnWidth,
                out customHeight, out zeroHeight, out thickTop, out thickBottom,
                out outlineLevelRow, out outlineLevelCol);

            // An explicit default width in characters takes priority, and the worksheet is flagged
            // so the width is written back the same way. The whole-number width is used only when
            // the explicit one is absent.
            if (explicitDefaultColumnWidth != null)
            {
                this._worksheet.hasExplicitlyLoadedDefaultColumnWidth = true;
                this._worksheet.ShouldSaveDefaultColumnWidths256th = true;
                this._worksheet.SetDefaultColumnWidth(explicitDefaultColumnWidth.Value, WorksheetColumnWidthUnit.Character);
            }
            else if (defaultColumnWidth > 0)
            {
                // specified with just int value which included the space for gridlines/cell packing space
                this._worksheet.SetDefaultColumnWidth(defaultColumnWidth, WorksheetColumnWidthUnit.CharacterPaddingExcluded, true, false);
            }

            // The default row height is only taken when customHeight is set, and it is truncated,
            // not rounded. For example, 15 pt → 300 and 12.775 → 255.
            if (customHeight && defaultRowHeight > 0.0)
                this._worksheet.DefaultRowHeight = (int)(defaultRowHeight * 20);

            this._worksheet.DefaultRowHasThickBottom = thickBottom;
            this._worksheet.DefaultRowHasThickTop = thickTop;
            // zeroHeight in the file means rows are hidden by default.
            this._worksheet.DefaultRowHidden = zeroHeight;
        }

        private static void LoadSheetPrElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadSheetPrElement();
        }

        /// <summary>
        /// Of all the sheetPr attributes read, only the VBA code name is applied to the worksheet.
        /// </summary>
        private void LoadSheetPrElement()
        {
            bool enableSyncVertically, enableSyncHorizontally;
            string relativeRefId;
            bool transitionFormulaEvaluation, transitionFormulaEntry;
            string vbaCodeName;
            bool shouldSaveRowColumnOutlineSummaryAboveOrLeft,
                shouldAutoFitRows, autoFilterJustAppliedOnThisWorksheet;

            SpreadsheetMLMain.ReadSheetPrElement(this, out enableSyncVertically, out enableSyncHorizontally,
                out relativeRefId, out transitionFormulaEvaluation, out transitionFormulaEntry,
                out shouldSaveRowColumnOutlineSummaryAboveOrLeft, out vbaCodeName,
                out shouldAutoFitRows, out autoFilterJustAppliedOnThisWorksheet);

            this._worksheet.VBAObjectName = vbaCodeName;
        }

        private static void LoadSheetProtectionElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadSheetProtectionElement();
        }

        /// <summary>
        /// Loads the sheet protection flags and an optional password verifier. The file may use the
        /// strict hashed form or the legacy 16-bit hex password form.
        /// </summary>
        private void LoadSheetProtectionElement()
        {
			ProtectionValidationInfo passwordValidationInfo = null;

			bool sheetProtected;
			bool objectProtected;
			bool scenarioProtected;
			bool formatCellsProtected;
			bool formatColumnsProtected;
			bool formatRowsProtected;
			bool insertColumnsProtected;
			bool insertRowsProtected;
			bool insertHyperlinksProtected;
			bool deleteColumnsProtected;
			bool deleteRowsProtected;
			bool selectLockedCellsProtected;
			bool sortProtected;
			bool autofilterProtected;
			bool pivotTablesProtected;
			bool selectUnlockedCellsProtected;

			// The strict form carries an algorithm name, a base64 salt, a base64 hash and a spin
			// count instead of a short password hash.
			if (SpreadsheetMLMain.ShouldReadStrictSheetProtectionElement(this) == true)
			{
				string sheetValue;
				string saltValue;
				string hashValue;
				uint? spinCount;
				SpreadsheetMLMain.ReadSheetProtectionElement(this,
					out sheetValue,
					out saltValue,
					out hashValue,
					out spinCount,
					out sheetProtected,
					out objectProtected,
					out scenarioProtected,
					out formatCellsProtected,
					out formatColumnsProtected,
					out formatRowsProtected,
					out insertColumnsProtected,
					out insertRowsProtected,
					out insertHyperlinksProtected,
					out deleteColumnsProtected,
					out deleteRowsProtected,
					out selectLockedCellsProtected,
					out sortProtected,
					out autofilterProtected,
					out pivotTablesProtected,
					out selectUnlockedCellsProtected);

				// A verifier is only created when the salt, hash and spin count are all present.
				// Otherwise the sheet can still be protected but without a password.
				// Convert.FromBase64String throws FormatException if either value is not valid
				// base64.
				if (saltValue != null && hashValue != null && spinCount != null)
				{
					passwordValidationInfo = ProtectionValidationInfo.Create(
						sheetValue,
						Convert.FromBase64String(saltValue),
						Convert.FromBase64String(hashValue),
						spinCount.Value);
				}
			}
			else
			{
				ST_UnsignedShortHex? password;
				SpreadsheetMLMain.ReadSheetProtectionElement(this, out password, out sheetProtected, out objectProtected, out scenarioProtected,
					out formatCellsProtected, out formatColumnsProtected, out formatRowsProtected, out insertColumnsProtected, out insertRowsProtected,
					out insertHyperlinksProtected, out deleteColumnsProtected, out deleteRowsProtected, out selectLockedCellsProtected,
					out sortProtected, out autofilterProtected, out pivotTablesProtected, out selectUnlockedCellsProtected);

				// An absent password attribute leaves passwordValidationInfo null, the same as in
				// the strict branch.
				if (password != null)
				{
					ST_UnsignedShortHex temp = password.Value;
					passwordValidationInfo = ProtectionValidationInfo.Create(temp.ToUnsignedShort());
				}
			}
            
            WorksheetProtection protection = this._worksheet.Protection;

            // The file stores "is protected" flags while the model stores "allow" flags, so each
            // value is negated. For example, formatCells="1" gives AllowFormattingCells false.
            protection.AllowEditObjects = !objectProtected;
            protection.AllowEditScenarios = !scenarioProtected;
            protection.AllowFormattingCells = !formatCellsProtected;
            protection.AllowFormattingColumns = !formatColumnsProtected;
            protection.AllowFormattingRows = !formatRowsProtected;
            protection.AllowInsertingColumns = !insertColumnsProtected;
            protection.AllowInsertingRows = !insertRowsProtected;
            protection.AllowInsertingHyperlinks = !insertHyperlinksProtected;
            protection.AllowDeletingColumns = !deleteColumnsProtected;
            protection.AllowDeletingRows = !deleteRowsProtected;
            protection.AllowSorting = !sortProtected;
            protection.AllowFiltering = !autofilterProtected;
            protection.AllowUsingPivotTables = !pivotTablesProtected;

            // The two select flags are combined into a single selection mode instead of being set
            // as separate allow flags.
            protection.InitializeSelectionMode(!selectLockedCellsProtected, !selectUnlockedCellsProtected);
            // The verifier is stored as pending; nothing here checks a password against it.
            protection.PasswordInfo.PendingValidationInfo = passwordValidationInfo;
            // Only the sheet flag protects the sheet; objects and scenarios say what is locked
            // while it is protected, and are written for an unprotected sheet too.
            protection.PasswordInfo.InitializeIsProtected(sheetProtected);
        }

        private static void LoadSheetViewElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadSheetViewElement();
        }

        /// <summary>
        /// Applies the first sheetView element's display settings to the worksheet; later views are
        /// read but their values are dropped.
        /// </summary>
        private void LoadSheetViewElement()
        {
            uint id;
            bool windowProtection, showFormulas, showGridlines, showRowColHeaders, showZeros, rightToLeft, selected, showRuler, showOutlineSymbols, defaultGridColor, showWhitespace;
            ST_SheetViewType viewType;
            string topLeftCellRef;
            uint colorID, zoom, zoomNormal, zoomSheetLayout, zoomPageLayout;

            SpreadsheetMLMain.ReadSheetViewElement(this, out id, out windowProtection, out showFormulas, out showGridlines, out showRowColHeaders,
                out showZeros, out rightToLeft, out selected, out showRuler, out showOutlineSymbols, out defaultGridColor, out showWhitespace,
                out viewType, out topLeftCellRef, out colorID, out zoom, out zoomNormal, out zoomSheetLayout, out zoomPageLayout);

            WorksheetDisplayOptions displayOptions = this._worksheet.DisplayOptions;

            // The display options are pushed before the early return, so selection elements under
            // later sheetViews still find them and add their pane selections to the same
            // Selection.
            this.ContextStack.Push(displayOptions);

            // We only need to process the first view of any worksheet
            if (this._worksheet.HasLoadedSheetView)
                return;

            this._worksheet.HasLoadedSheetView = true;

            // A color other than the automatic one means that a specific gridline color is used
            if (colorID != 64)
                displayOptions.UseAutomaticGridlineColor = false;

            // The raw color index is stored even when it is the automatic one.
            displayOptions.GridlineColorIndex = (int)colorID;
            displayOptions.OrderColumnsRightToLeft = rightToLeft;
            displayOptions.ShowFormulasInCells = showFormulas;
            displayOptions.ShowGridlines = showGridlines;

            displayOptions.ShowOutlineSymbols = showOutlineSymbols;
            displayOptions.ShowRowAndColumnHeaders = showRowColHeaders;
            displayOptions.ShowRulerInPageLayoutView = showRuler;
            displayOptions.ShowWhitespaceInPageLayoutView = showWhitespace;
            displayOptions.ShowZeroValues = showZeros;

            this._worksheet.IsTabSelected = selected;

            // topLeftCell sets the first visible row and column of the unfrozen pane. It is always
            // parsed with Excel2007 rules and the invariant culture, whatever the workbook's
            // current format.
            if (topLeftCellRef != null)
            {
                short firstColumnIndex;
                int firstRowIndex;
                Utilities.ParseA1CellAddress(topLeftCellRef, WorkbookFormat.Excel2007, CultureInfo.InvariantCulture, out firstColumnIndex, out firstRowIndex);

                displayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane = firstColumnIndex;
                displayOptions.UnfrozenPaneSettings.FirstRowInTopPane = firstRowIndex;
            }

            displayOptions.View = viewType.ToWorksheetView();

            // Each stored zoom passes through EnsureMagnificationIsValid, which may replace the
            // value through its ref parameter. zoomSheetLayout feeds the page break view, not the
            // page layout view.
            int magnificationInNormalView = (int)zoomNormal;
            Utilities.EnsureMagnificationIsValid(ref magnificationInNormalView);
            displayOptions.MagnificationInNormalView = magnificationInNormalView;

            int magnificationInPageLayoutView = (int)zoomPageLayout;
            Utilities.EnsureMagnificationIsValid(ref magnificationInPageLayoutView);
            displayOptions.MagnificationInPageLayoutView = magnificationInPageLayoutView;

            int magnificationInPageBreakView = (int)zoomSheetLayout;
            Utilities.EnsureMagnificationIsValid(ref magnificationInPageBreakView);
            displayOptions.MagnificationInPageBreakView = magnificationInPageBreakView;

            // The current zoom is assigned directly without the validity adjustment applied to the
            // three view-specific levels.
            displayOptions.CurrentMagnificationLevel = (int)zoom;
        }

        private static void LoadSheetViewsElement(XmlPartManagerBase partManager)
        {
        }

        private static void LoadSlicerElement( XmlPartManagerBase partManager )
        {
            var objPM = (ObjectModelWorksheetPartManager)partManager;
            objPM.LoadSlicerElement();
        }

        /// <summary>
        /// Resolves the slicer's relationship id against the part being loaded. Only BinaryData
        /// results are added as slicers; any other data type, or a null result, is skipped.
        /// </summary>
        private void LoadSlicerElement()
        {
            string relationshipId;
            SpreadsheetML2009Main.ReadSlicerElement(this, out relationshipId );

            IRelationshipData data = this.ExcelDocumentManager.GetRelationshipDataFromActivePart(relationshipId);
            BinaryData bd = data as BinaryData;
            if (bd != null)
            {
                this._worksheet.AddSlicer(bd);
            }
        }

        private static void LoadSlicerListElement( XmlPartManagerBase partManager )
        {
        }


        /// <summary>
        /// Turns one sortCondition element into a SortCondition keyed by its offset inside either
        /// the auto filter region or the worksheet sort region, depending on _loadingAutoFilter.
        /// </summary>
        private static void LoadSortConditionElement(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager exCellPartManager = partManager as ObjectModelWorksheetPartManager;
            Worksheet worksheet = exCellPartManager._worksheet;
            Workbook workbook = worksheet.Workbook;

            // isSortByRow is true only outside an auto filter when SortType is Columns. In that
            // case the condition index below comes from row offsets rather than column offsets.
            bool isSortByRow = exCellPartManager._loadingAutoFilter == false &&
                worksheet.SortSettings.SortType == WorksheetSortType.Columns;

            string sortRef;
            bool autoFilterSortDescending;
            ST_SortBy sortBy;
            string customList;
            uint? sortStyleId;
            ST_IconSetType iconSetType;
            uint? iconStyleIndex;
            SpreadsheetMLMain.ReadSortConditionElement(partManager,
                out sortRef,
                out autoFilterSortDescending,
                out sortBy,
                out customList,
                out sortStyleId,
                out iconSetType,
                out iconStyleIndex);

            // A condition without a ref cannot be placed relative to a region, so it is skipped.
            if (string.IsNullOrEmpty(sortRef))
                return;

            // The fill and font color sort conditions below load dxf's using dxf id's, 
            // so we need to pass along the current load manager.
            ObjectModelExcelDocumentManager exCellDOCManager = GetExcelDocumentManager(partManager);

            short firstColumn, lastColumn;
            int firstRow, lastRow;
            Utilities.ParseRegionAddress(sortRef, exCellDOCManager.Workbook.CurrentFormat, CellReferenceMode.A1,
                CultureInfo.InvariantCulture, null, -1, out firstRow, out firstColumn,
                out lastRow, out lastColumn );

            // The descending attribute applies to every kind of condition; the icon condition
            // takes it as an "ascending" boolean instead.
            SortDirection sortDirection = autoFilterSortDescending ? SortDirection.Descending : SortDirection.Ascending;
            SortCondition sortCondition;
            switch (sortBy)
            {
                case ST_SortBy.value:
                    // A custom list is split on commas. For example, "Low,Medium,High" becomes
                    // three list items sorted in that order.
                    if (customList != null)
                        sortCondition = new CustomListSortCondition(sortDirection, customList.Split(','));
                    else
                        sortCondition = new OrderedSortCondition(sortDirection);
                    break;

                case ST_SortBy.cellColor:
                    // Color conditions resolve sortStyleId through the load manager's differential
                    // formats and may return null; that case is dropped by the check below.
                    sortCondition = FillSortCondition.CreateFillSortCondition(exCellDOCManager.LoadManager, sortStyleId, sortDirection);
                    break;

                case ST_SortBy.fontColor:
                    sortCondition = FontColorSortCondition.CreateFontColorSortCondition(exCellDOCManager.LoadManager, sortStyleId, sortDirection);
                    break;

                case ST_SortBy.icon:
                    sortCondition = new IconSortCondition(sortDirection == SortDirection.Ascending, iconSetType, iconStyleIndex);
                    break;

                // Any other sortBy value produces no condition.
                default:
                    return;
            }
            
            if (sortCondition == null)
                return;

            // Auto filter conditions are keyed by column offset from the filter region. For
            // example, region C1:F20 with ref E1:E20 gives index 2. With no filter region the
            // condition is discarded.
            if ( exCellPartManager._loadingAutoFilter )
            {
                if ( worksheet.FilterSettings.Region != null )
                {
                    worksheet.FilterSettings.SortSettings.SortConditions.Add(
                        new RelativeIndex(firstColumn - worksheet.FilterSettings.Region.FirstColumnInternal),
                        sortCondition);
                }
            }
            else if ( worksheet.SortSettings.Region != null )
            {
                int conditionIndex;
                // For example, with sort region A1:D10, ref B1:B10 gives column index 1. A
                // row-based ref A3:D3 gives row index 2.
                if (isSortByRow == false)
                    conditionIndex = firstColumn - worksheet.SortSettings.Region.FirstColumnInternal;
                else
                    conditionIndex = firstRow - worksheet.SortSettings.Region.FirstRow;
                worksheet.SortSettings.SortConditions.Add(new RelativeIndex(conditionIndex), sortCondition);
            }
        }

        /// <summary>
        /// Loads sortState attributes either into the auto filter's sort settings or into the
        /// worksheet's own sort settings, depending on _loadingAutoFilter.
        /// </summary>
        private static void LoadSortStateElement(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager exCellPartManager = partManager as ObjectModelWorksheetPartManager;

            string sortRef;
            bool sortByColumn, caseSensitive;
            ST_SortMethod sortMethod;
            SpreadsheetMLMain.ReadSortStateElement(partManager,
                out sortRef,
                out sortByColumn,
                out caseSensitive,
                out sortMethod);

            if (string.IsNullOrEmpty(sortRef))
                return;

            Worksheet worksheet = exCellPartManager._worksheet;
            Workbook workbook = worksheet.Workbook;

            // Inside an auto filter only case sensitivity and method are taken; the region comes
            // from the filter itself and the sort type is not set.
            if (exCellPartManager._loadingAutoFilter)
            {
                worksheet.FilterSettings.SortSettings.CaseSensitive = caseSensitive;
                // The file's sort method enum is converted by numeric value.
                worksheet.FilterSettings.SortSettings.SortMethod = (SortMethod)sortMethod;
            }
            else
            {
                worksheet.SortSettings.SortType = sortByColumn ? WorksheetSortType.Columns : WorksheetSortType.Rows;
                worksheet.SortSettings.CaseSensitive = caseSensitive;
                worksheet.SortSettings.SortMethod = (SortMethod)sortMethod;

                // The region is parsed the same way regardless of whether columns or rows are sorted, 
                // since the <sortCondition> elements may or may not have been loaded before this.
                short firstColumn, lastColumn;
                int firstRow, lastRow;
                Utilities.ParseRegionAddress(sortRef, workbook.CurrentFormat, CellReferenceMode.A1,
                    CultureInfo.InvariantCulture, null, -1, out firstRow, out firstColumn,
                    out lastRow, out lastColumn);

                // The parsed bounds are turned back into an A1 string, because SetRegion takes an
                // address string and a reference mode.
                WorksheetRegionAddress regionAddress = new WorksheetRegionAddress(firstRow, lastRow, firstColumn, lastColumn);
                worksheet.SortSettings.SetRegion(
                    regionAddress.ToString(false, false, workbook.CurrentFormat, CellReferenceMode.A1, null),
                    CellReferenceMode.A1);
            }
        }

        /// <summary>
        /// An sqref element can belong to a sparkline group, a conditional format or a data
        /// validation. Each owner is tried in that order, and the first one that claims the element
        /// reads it.
        /// </summary>
        private static void LoadSqrefElement( XmlPartManagerBase partManager )
        {
            if (SparklinesDeserializer.LoadSqref(partManager))
                return;

            #region ConditionalFormat

            ObjectModelWorksheetPartManager objPM = partManager as ObjectModelWorksheetPartManager;
            // Only this part manager type is checked for conditional format context; the as-cast
            // yields null for others, so the conditional format branch is skipped for them.
            ConditionalFormatInfo cfInfo = objPM != null ? objPM.ContextStack.Get<ConditionalFormatInfo>() : null;

            if (cfInfo != null)
            {
                Worksheet sheet = cfInfo.Worksheet;
                string sqref;
                Excel2006Main.ReadSqrefElement(partManager, out sqref);

                // The sqref value is split into separate references, one list entry per range,
                // before being turned into conditional-format regions.
                List<string> rangeList = XmlNamespaceDefinitionBase.ParseList(sqref, s => s);
                ConditionalFormatInfo.PopulateRegions(cfInfo, rangeList);
                return;
            }

            #endregion // ConditionalFormat

            #region Data Validation
            var dvInfo = partManager.ContextStack.Get<DVInfo>();

            if (dvInfo == null)
                return;

            // The raw sqref string is stored directly on the validation info for later processing.
            Excel2006Main.ReadSqrefElement(partManager, out dvInfo.Sqref);
            #endregion // Data Validation
        }

        private static void LoadTabColorElement( XmlPartManagerBase partManager )
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadTabColorElement();
        }

        private static void LoadTablePartElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadTablePartElement();
        }

        /// <summary>
        /// Resolves a tablePart relationship to an already-loaded WorksheetTable and attaches it to
        /// the sheet. Non-table data is ignored.
        /// </summary>
        private void LoadTablePartElement()
        {
            string relId;
            SpreadsheetMLMain.ReadTablePartElement(this, out relId);

            ObjectModelExcelDocumentManager exDocManager = this.ExcelDocumentManager;
            IRelationshipData data = exDocManager.GetRelationshipDataFromActivePart(relId);

            WorksheetTable table = data as WorksheetTable;
            if (table == null)
                return;

            this._worksheet.Tables.InternalAdd(table);
        }

        private static void LoadTablePartsElement(XmlPartManagerBase partManager)
        {
            uint? count;
            // The count attribute is consumed but not used; each tablePart child is handled on its
            // own.
            SpreadsheetMLMain.ReadTablePartsElement(partManager, out count);
        }

        /// <summary>
        /// Stores the value text of the current cell. It needs both the current row and the cell
        /// type on the context stack, and uses the column index recorded for the current cell
        /// element.
        /// </summary>
        private static void LoadVElement( XmlPartManagerBase partManager )
        {
            WorksheetRow currentRow = partManager.ContextStack.Get<WorksheetRow>();
            ST_CellType? cellType = partManager.ContextStack.Get<ST_CellType?>();

            if (currentRow == null || cellType == null)
                return;

            ObjectModelWorksheetPartManager exCellPartManager = (ObjectModelWorksheetPartManager)partManager;
            object cellValue = ObjectModelCommonPartHelpers.LoadVElementHelper(partManager, exCellPartManager._currentColumnIndex);

            WorksheetCellBlock block = currentRow.GetCellBlock(exCellPartManager._currentColumnIndex);
            object rawValue = block.GetCellValueRaw(currentRow, exCellPartManager._currentColumnIndex, null);

            // When the cell already holds a formula or data table, the value is the cached result
            // of that formula. It is stored as the calculated value so the formula itself is not
            // overwritten.
            if ( rawValue is Formula || rawValue is WorksheetDataTable )
            {
                currentRow.SetCachedCalculatedValue(
                    exCellPartManager._currentColumnIndex,
                    CalcUtilities.CreateExcelCalcValue(cellValue),
                    false);
            }
            else
            {
                WorksheetCellBlock newBlock;
                // Setting the value can move the cell into a different block; newBlock reports
                // that block when it changes.
                block.SetCellValueRaw(currentRow, exCellPartManager._currentColumnIndex,
                    cellValue, out newBlock, false, false);

                block = newBlock ?? block;
            }
        }

        private static void LoadWorksheetElement( XmlPartManagerBase partManager )
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadWorksheetElement();
        }

        private void LoadWorksheetElement()
        {
            // This is what excel will always use regardless of whether the setting of the summaryBelow and
            // or summaryRight property are in the file.
            //
            this._worksheet.ShowExpansionIndicatorBelowGroup = true;
            // PrintOptions stays on the context stack for the whole worksheet, so child elements
            // such as rowBreaks can find it.
            this.ContextStack.Push(this._worksheet.PrintOptions);
        }

        /// <summary>
        /// Pending conditional formats are committed before the worksheet-level cleanup runs. The
        /// field is cleared so a repeated end element cannot commit the same formats twice.
        /// </summary>
        private static void LoadWorksheetEndElement(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager worksheetPartManager = partManager as ObjectModelWorksheetPartManager;

            #region ConditionalFormat

            if (worksheetPartManager._conditionalFormatInfo != null)
            {
                worksheetPartManager._conditionalFormatInfo.Commit();
                worksheetPartManager._conditionalFormatInfo = null;
            }

            #endregion // ConditionalFormat

            ((ObjectModelWorksheetPartManager)partManager).LoadWorksheetEndElement();
        }

        private void LoadWorksheetEndElement()
        {
            // Once every element has been loaded, shapes that the collection reports as invalid
            // are removed.
            this._worksheet.Shapes.RemoveInvalidShapes();
        }

        /// <summary>
        /// Returns the numeric part of an id that starts with CommentShapeIdPrefix. The number is
        /// taken from the characters after position 8. A null id, another prefix or a non-integer
        /// remainder gives null.
        /// </summary>
        private static uint? ParseShapeId( string id )
        {
            if (id == null)
                return null;

            if (!id.StartsWith(CommentShapeIdPrefix))
                return null;

            string remainder = id.Substring(8);
            int value;
            if (!int.TryParse(remainder, out value))
                return null;

            return (uint)value;
        }

        /// <summary>
        /// Rebuilds both lists from scratch on each call: comment shapes from the cache first, then
        /// legacy shapes and controls found by walking the worksheet's shape tree.
        /// </summary>
        public void PopulateLegacyShapeAndControlCollections(Worksheet worksheet, WorksheetSerializationCache cache)
        {
            this._controlShapesInCurrentWorksheet = new List<UnknownShape>();
            this._legacyShapesInCurrentWorksheet = new List<WorksheetShape>();

            foreach (WorksheetCellComment comment in cache.CommentShapes)
                this._legacyShapesInCurrentWorksheet.Add(comment);

            ObjectModelWorksheetPartManager.PopulateLegacyShapeAndControlCollections(
                worksheet.Shapes,
                this._controlShapesInCurrentWorksheet,
                this._legacyShapesInCurrentWorksheet);
        }

        /// <summary>
        /// Walks groups recursively without adding the groups themselves. Only UnknownShape
        /// instances with ShapeData2007 count as legacy shapes. Those whose control data has the
        /// ActiveX content type are also added to the control list, so a control appears in both
        /// lists.
        /// </summary>
        internal static void PopulateLegacyShapeAndControlCollections(WorksheetShapeCollection shapes, List<UnknownShape> controlShapesInCurrentWorksheet, List<WorksheetShape> legacyShapesInCurrentWorksheet)
        {
            foreach (WorksheetShape shape in shapes)
            {
                WorksheetShapeGroupBase group = shape as WorksheetShapeGroupBase;
                if (group != null)
                    PopulateLegacyShapeAndControlCollections(group.Shapes, controlShapesInCurrentWorksheet, legacyShapesInCurrentWorksheet);
                else
                {
                    UnknownShape unknownShape = shape as UnknownShape;
                    if (unknownShape != null && unknownShape.ShapeData2007 != null)
                    {
                        legacyShapesInCurrentWorksheet.Add(unknownShape);

                        RoundTripControlData controlData = unknownShape.ControlData2007;
                        if (controlData != null && controlData.ContentType == "application/vnd.ms-office.activeX+xml")
                            controlShapesInCurrentWorksheet.Add(unknownShape);
                    }
                }
            }
        } 

        #endregion // Load

        #region Save

        /// <summary>
        /// Writes the autoFilter element only when a filter region exists and it has at least one
        /// filter or sort condition.
        /// </summary>
        private void SaveAutoFilterElement(WorkbookSaveManagerExcel2007 saveManager)
        {
            WorksheetRegion region = this._worksheet.FilterSettings.Region; 
            if (region == null || 
                (this._worksheet.FilterSettings.SortSettings.SortConditions.Count == 0 && 
                  this._worksheet.FilterSettings.FiltersCount == 0))
            {
                return;
            }

            SpreadsheetMLMain.WriteAutoFilterElement( this, region.ToString( CellReferenceMode.A1, false, true, true ) );

            // filterColumn ids are offsets within the filter region; columns without a filter get
            // no element.
            for (int i = 0; i < region.Width; i++)
            {
                var filter = this._worksheet.FilterSettings.GetFilter(i);

                if (filter != null)
                {
                    SpreadsheetMLMain.WriteFilterColumnElement( this, (uint)i, false, true );
                    ObjectModelTablePartManager.SaveFilter(this, this.ExcelDocumentManager, saveManager, filter);
                    // Closes the filterColumn element opened above, after the filter content has
                    // been written inside it.
                    this.XmlWriteManager.WriteEndElement();
                }
            }

            // The sortState is written inside autoFilter, before it is closed. It is always
            // written as a row sort over the filter region.
            if (this._worksheet.FilterSettings.SortSettings.SortConditions.Count > 0)
                this.SaveSortStateElement(saveManager, region, this._worksheet.FilterSettings.SortSettings, true, WorksheetSortType.Rows);

            // Closes the autoFilter element opened by WriteAutoFilterElement.
            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes one brk element; the optional min and max bounds are only written when set.
        /// </summary>
        private void SaveBrkElement(PageBreak pageBreak)
        {
            int rowId = pageBreak.Id;
            int? min = pageBreak.Min;
            int? max = pageBreak.Max;
            bool isManualBreak = pageBreak.ManuallyCreated;
            bool isPivotBreak = pageBreak.CreatedByPivotTable;

            SpreadsheetMLMain.WriteBrkElement(this, (uint)rowId, (min != null ? (uint?)min.GetValueOrDefault() : null), (max != null? (uint?)max.GetValueOrDefault() : null), isManualBreak, isPivotBreak);

            // Closes the brk element opened by WriteBrkElement.
            this.XmlWriteManager.WriteEndElement();
        }

        #endregion // Save
    }
}
