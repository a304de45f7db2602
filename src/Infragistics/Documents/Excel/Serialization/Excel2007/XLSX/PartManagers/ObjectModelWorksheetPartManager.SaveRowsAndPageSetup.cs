/*
 * Writes the worksheet XML for merged cells, rows and cells, sheet properties, views, panes,
 * selections, protection and page setup. Each Save method calls a SpreadsheetMLMain Write method
 * that opens an element. Any child elements are written next, and WriteEndElement then closes it,
 * so the call order sets both nesting and sibling order. The sheet data step runs rows in slices
 * and returns a work item, so later elements must wait for it to complete. The static methods take
 * any XmlPartManagerBase, so they can write into parts other than this worksheet.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers {
    internal sealed partial class ObjectModelWorksheetPartManager : Infragistics.Documents.OfficeOpenXml.Excel.PartManagers.WorksheetPartManager {
        internal static void SaveLegacyDrawingHFElement(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string relationshipIdLegacy) {
            // A null relationship id means there is no legacy header/footer drawing, so no element
            // is written.
            if (relationshipIdLegacy == null) {
                return;
            }
            // When conformance has the enum's default value, the element is written directly. Any
            // other conformance wraps it in an AlternateContent block whose single choice uses the
            // VML namespace and calls SaveLegacyDrawingHFChoice.
            if (partManager.DocumentManager.Conformance == default(Infragistics.Documents.OfficeOpenXml.Core.ST_ConformanceClass)) {
                Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteLegacyDrawingHFElement(partManager, relationshipIdLegacy);
                partManager.XmlWriteManager.WriteEndElement();
                return;
            }
            partManager.XmlWriteManager.WriteAlternateContentElement(new Infragistics.Documents.OfficeOpenXml.Core.AlternateContentChoice[] {
                new Infragistics.Documents.OfficeOpenXml.Core.AlternateContentChoice(Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.VmlNamespace.Instance, new System.Action(() => SaveLegacyDrawingHFChoice(partManager, relationshipIdLegacy)))
            }, null, true);
        }
        /// <summary>
        /// Writes one mergeCell element whose ref is the region's A1-style text. It is called once
        /// per region by SaveMergeCellsElement and must run while the parent mergeCells element is
        /// open.
        /// </summary>
        private void SaveMergeCellElement(WorksheetMergedCellsRegion region) {
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteMergeCellElement(this, region.ToString(CellReferenceMode.A1, false, true, true));
            XmlWriteManager.WriteEndElement();
        }
        private void SaveMergeCellsElement() {
            // The regions come from the save manager, not straight from the worksheet. The
            // sequence is enumerated twice: once to count it and once to write it.
            System.Collections.Generic.IEnumerable<WorksheetMergedCellsRegion> regions = GetExcelDocumentManager(this).SaveManager.GetMergedCellRegions(_worksheet);
            int count = System.Linq.Enumerable.Count(regions);
            // With no merged regions the whole mergeCells element is left out, not written empty.
            if (count == 0) {
                return;
            }
            // The count attribute must match the number of mergeCell children written below, so
            // the same regions sequence supplies both.
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteMergeCellsElement(this, (uint)count);
            Utilities.ForEach(regions, new System.Action<WorksheetMergedCellsRegion>(SaveMergeCellElement));
            XmlWriteManager.WriteEndElement();
        }
        private void SaveOutlinePrElement() {
            // The first flag is always false here, and the summary-position flags come from the
            // resolved display options. outlinePr has no children, so it is closed at once.
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteOutlinePrElement(this, false, _worksheet.DisplayOptions.ShowExpansionIndicatorBelowGroupedRowsResolved, _worksheet.DisplayOptions.ShowExpansionIndicatorToRightOfGroupedColumnsResolved, _worksheet.DisplayOptions.ShowOutlineSymbols);
            XmlWriteManager.WriteEndElement();
        }
        /// <summary>
        /// Writes the six margins of the shared print options in a fixed order: left, right, top,
        /// bottom, header, footer. Because it takes PrintOptionsBase, any part manager that has
        /// print options can reuse it.
        /// </summary>
        internal static void SavePageMarginsElement(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, PrintOptionsBase printOptions) {
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WritePageMarginsElement(partManager, printOptions.LeftMargin, printOptions.RightMargin, printOptions.TopMargin, printOptions.BottomMargin, printOptions.HeaderMargin, printOptions.FooterMargin);
            partManager.XmlWriteManager.WriteEndElement();
        }
        internal static void SavePageSetupElement(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, PrintOptionsBase printOptions) {
            // When the print options report nothing worth writing for page setup, no pageSetup
            // element is written and no printer settings part is created.
            if (!printOptions.ShouldSerializePageSetupInfo()) {
                return;
            }
            string printerSettingsId = null;
            if (printOptions.PrinterSettings != null) {
                // Creating the printer settings part is an asynchronous work item, but GetResult
                // blocks until it finishes. The second tuple item is written as the pageSetup id
                // attribute. A null tuple leaves the id out.
                System.Tuple<System.Uri, string> printerSettingsPart = Infragistics.Documents.Core.WorkItemExtensions.GetResult(partManager.DocumentManager.CreatePart(ObjectModelPrinterSettingsPartManager.Instance, printOptions.PrinterSettings, null));
                if (printerSettingsPart != null) {
                    printerSettingsId = printerSettingsPart.Item2;
                }
            }
            // These defaults apply when the options are not worksheet PrintOptions: 100 percent
            // scale, fit to 1 by 1 pages, and down-then-over page order.
            int scalingFactor = 100;
            int maxPagesHorizontally = 1;
            int maxPagesVertically = 1;
            Infragistics.Documents.OfficeOpenXml.Excel.ST_PageOrder pageOrder = Infragistics.Documents.OfficeOpenXml.Excel.ST_PageOrder.downThenOver;
            PrintOptions worksheetPrintOptions = printOptions as PrintOptions;
            if (worksheetPrintOptions != null) {
                scalingFactor = worksheetPrintOptions.ScalingFactor;
                maxPagesHorizontally = worksheetPrintOptions.MaxPagesHorizontally;
                maxPagesVertically = worksheetPrintOptions.MaxPagesVertically;
                pageOrder = XlsxUtilities.ToST_PageOrder(worksheetPrintOptions.PageOrder);
            }
            // useFirstPageNumber is true only when page numbering is set to UseStartPageNumber.
            // Several int and enum values are cast to uint because the writer takes unsigned
            // attributes.
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WritePageSetupElement(partManager, (uint)printOptions.PaperSize, null, null, (uint)scalingFactor, (uint)printOptions.StartPageNumber, (uint)maxPagesHorizontally, (uint)maxPagesVertically, pageOrder, XlsxUtilities.ToST_Orientation(printOptions.Orientation), true, printOptions.PrintInBlackAndWhite, printOptions.DraftQuality, XlsxUtilities.ToST_CellComments(printOptions.PrintNotes), printOptions.PageNumbering == PageNumbering.UseStartPageNumber, XlsxUtilities.ToST_PrintError(printOptions.PrintErrors), (uint)printOptions.Resolution, (uint)printOptions.VerticalResolution, (uint)printOptions.NumberOfCopies, printerSettingsId);
            partManager.XmlWriteManager.WriteEndElement();
        }
        private void SavePageSetUpPrElement() {
            // fitToPage is true only when the scaling type is FitToPages. The other page-setup
            // properties flag is always true.
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WritePageSetUpPrElement(this, true, _worksheet.PrintOptions.ScalingType == ScalingType.FitToPages);
            XmlWriteManager.WriteEndElement();
        }
        private void SavePaneElement(DisplayOptions displayOptions) {
            Workbook workbook = ExcelDocumentManager.Workbook;
            // Selection info is verified before the active pane is read, so the pane written here
            // agrees with the selections that SaveSelectionElements writes afterwards.
            displayOptions.VerifySelectionInfo();
            Infragistics.Documents.OfficeOpenXml.Excel.ST_Pane activePane = XlsxUtilities.ToST_Pane(displayOptions.ActivePane);
            if (displayOptions.PanesAreFrozen) {
                FrozenPaneSettings frozenSettings = displayOptions.FrozenPaneSettings;
                string topLeftCell = null;
                // The top-left cell of the scrolling pane is the later of the first unfrozen
                // column and the first column shown in the right pane. For example, 2 frozen
                // columns with FirstColumnInRightPane 0 gives column 2. The rows are worked out
                // the same way.
                int column = System.Math.Max(frozenSettings.FrozenColumns, frozenSettings.FirstColumnInRightPane);
                int row = System.Math.Max(frozenSettings.FrozenRows, frozenSettings.FirstRowInBottomPane);
                // When both values are 0, topLeftCell stays null and the attribute is omitted.
                if (column > 0 || row > 0) {
                    topLeftCell = Infragistics.Documents.Excel.FormulaUtilities.CellAddress.GetCellReferenceString(row, column, workbook.CurrentFormat, true, true, -1, -1, false, CellReferenceMode.A1);
                }
                // frozenSplit is used when the split should stay after the freeze is removed.
                // Otherwise the pane is plain frozen.
                Infragistics.Documents.OfficeOpenXml.Excel.ST_PaneState paneState = frozenSettings.KeepSplitIfRemoveFreeze
                    ? Infragistics.Documents.OfficeOpenXml.Excel.ST_PaneState.frozenSplit
                    : Infragistics.Documents.OfficeOpenXml.Excel.ST_PaneState.frozen;
                // For frozen panes, the split sizes written are the counts of frozen columns and
                // rows.
                Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WritePaneElement(this, frozenSettings.FrozenColumns, frozenSettings.FrozenRows, topLeftCell, activePane, paneState);
            } else {
                UnfrozenPaneSettings unfrozenSettings = displayOptions.UnfrozenPaneSettings;
                string topLeftCell = null;
                // For split panes a top-left cell is written when either the first row or the
                // first column is past zero, so a split in only one direction keeps it.
                if (unfrozenSettings.FirstColumnInRightPane > 0 || unfrozenSettings.FirstRowInBottomPane > 0) {
                    topLeftCell = Infragistics.Documents.Excel.FormulaUtilities.CellAddress.GetCellReferenceString(unfrozenSettings.FirstRowInBottomPane, unfrozenSettings.FirstColumnInRightPane, workbook.CurrentFormat, true, true, -1, -1, false, CellReferenceMode.A1);
                }
                // For unfrozen panes, the split sizes are the left pane width and the top pane
                // height, and the state is always split.
                Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WritePaneElement(this, unfrozenSettings.LeftPaneWidth, unfrozenSettings.TopPaneHeight, topLeftCell, activePane, Infragistics.Documents.OfficeOpenXml.Excel.ST_PaneState.split);
            }
            XmlWriteManager.WriteEndElement();
        }
        internal static void SavePictureElement(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, SheetSerializationCache cache) {
            // Without a background image id from the serialization cache, no picture element is
            // written.
            if (cache.ImageBackgroundId == null) {
                return;
            }
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WritePictureElement(partManager, cache.ImageBackgroundId);
            partManager.XmlWriteManager.WriteEndElement();
        }
        private void SavePrintOptionsElement(PrintOptions printOptions) {
            // Writes centering, heading and gridline print flags from the worksheet print options.
            // The last argument is always true.
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WritePrintOptionsElement(this, printOptions.CenterHorizontally, printOptions.CenterVertically, printOptions.PrintRowAndColumnHeaders, printOptions.PrintGridlines, true);
            XmlWriteManager.WriteEndElement();
        }
        private void SaveProtectedRangeElement(WorksheetProtectedRange range) {
            // The legacy XOR password form is considered only for transitional conformance. A
            // stored XOR value of 0 switches to the hash form instead.
            bool useXorPassword = DocumentManager.Conformance == Infragistics.Documents.OfficeOpenXml.Core.ST_ConformanceClass.transitional;
            if (useXorPassword && range.PasswordInfo.GetXorPasswordValue() == 0) {
                useXorPassword = false;
            }
            string sqref = null;
            // sqref is the range addresses joined by spaces in A1 style. With no ranges it stays
            // null and the attribute is omitted.
            if (range.Ranges.Count > 0) {
                System.Collections.Generic.IEnumerable<WorksheetRegionAddress> addresses = System.Linq.Enumerable.Select(range.Ranges, region => region.Address);
                sqref = WorksheetReferenceCollection.ToStringHelper(CellReferenceMode.A1, _worksheet, addresses, " ");
            }
            // The hash form writes the algorithm name, the Base64 hash and salt, and the spin
            // count. A null hash or salt array stays null, so that attribute is omitted.
            if (!useXorPassword) {
                string algorithmName;
                byte[] hashValue, saltValue;
                System.Nullable<uint> spinCount;
                range.PasswordInfo.GetStrictPasswordValue(out algorithmName, out hashValue, out saltValue, out spinCount);
                Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteProtectedRangeElement(this, range.GetSecurityDescriptorAsSddlForm(), sqref, range.Title, algorithmName,
                    hashValue == null ? null : System.Convert.ToBase64String(hashValue),
                    saltValue == null ? null : System.Convert.ToBase64String(saltValue),
                    spinCount);
            } else {
                // Here a missing XOR value keeps the XOR form but leaves the password attribute
                // null. In the sheet protection method, a missing value switches to the hash form
                // instead.
                System.Nullable<ushort> xorPassword = range.PasswordInfo.GetXorPasswordValue();
                System.Nullable<Infragistics.Documents.OfficeOpenXml.Core.ST_UnsignedShortHex> password = null;
                if (xorPassword.HasValue) {
                    password = new Infragistics.Documents.OfficeOpenXml.Core.ST_UnsignedShortHex(xorPassword.Value);
                }
                Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteProtectedRangeElement(this, range.GetSecurityDescriptorAsSddlForm(), sqref, range.Title, password);
            }
            XmlWriteManager.WriteEndElement();
        }
        private void SaveProtectedRangesElement() {
            // With no allowed edit ranges, the protectedRanges element is left out entirely.
            if (_worksheet.Protection.AllowedEditRanges.Count == 0) {
                return;
            }
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteProtectedRangesElement(this);
            Utilities.ForEach(_worksheet.Protection.AllowedEditRanges, new System.Action<WorksheetProtectedRange>(SaveProtectedRangeElement));
            XmlWriteManager.WriteEndElement();
        }
        /// <summary>
        /// Writes one row element with all of its cells and returns the number of cells written,
        /// which the sheet data step adds up.
        /// </summary>
        private int SaveRowElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetRow row, WorksheetRowSerializationCache rowCache) {
            uint formatIndex = 0u;
            bool customFormat = false;
            // A row format that exists but is empty counts as no format: the style index stays 0
            // and customFormat stays false.
            if (row.HasCellFormat && !row.CellFormatInternal.IsEmpty) {
                formatIndex = saveManager.GetCellFormatIndex(row.CellFormatInternal.Element);
                customFormat = true;
            }
            System.Nullable<double> height = null;
            // Row heights are stored in twentieths of a point. A stored height of 300 becomes
            // 15.0. When the row has no height (-1), a custom sheet default height is written
            // instead, or no height at all.
            int rowHeight = row.GetHeight(true);
            if (rowHeight > -1) {
                height = rowHeight / 20d;
            } else if (_worksheet.HasCustomDefaultRowHeight) {
                height = _worksheet.DefaultRowHeight / 20d;
            }
            // Row indexes are zero-based, but the r attribute is one-based, so row 0 is written as
            // 1. The collapse flag comes from the row serialization cache.
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteRowElement(this, (uint)(row.Index + 1), null, formatIndex, customFormat, height, row.Hidden, row.HasCustomHeight, (byte)row.OutlineLevel, rowCache.HasCollapseIndicator, row.HasThickTop, row.HasThickBottom, false);
            WorksheetCellFormatData rowFormat = row.HasCellFormat ? row.CellFormatInternal.Element : null;
            // The row reference text is built once per row and passed to each cell, so the cells
            // can form their own references without rebuilding it.
            string rowString = Infragistics.Documents.Excel.FormulaUtilities.CellAddress.GetRowString(row.Index, true, saveManager.Workbook.CurrentFormat, row.Index, false, CellReferenceMode.A1);
            int cellCount = 0;
            foreach (CellDataContext cellContext in row.GetCellsWithData(0, int.MaxValue, true)) {
                if (cellContext.CellFormatData == null) {
                    // A cell with no format of its own inherits the row format. If the row has
                    // none, it takes the format of the column block that holds the cell.
                    // SaveCElement then always gets a format.
                    cellContext.CellFormatData = rowFormat ?? _worksheet.GetColumnBlock(cellContext.ColumnIndex).CellFormat;
                }
                SaveCElement(saveManager, row, rowCache, rowString, cellContext);
                cellCount++;
            }
            XmlWriteManager.WriteEndElement();
            return cellCount;
        }
        private void SaveRowBreaksElement(PrintOptions printOptions) {
            // With no horizontal page breaks, the rowBreaks element is skipped.
            if (!printOptions.HasHorizontalPageBreaks) {
                return;
            }
            // count is the total number of breaks and manualBreakCount is the number marked
            // manual. One brk child is written for each break.
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteRowBreaksElement(this, (uint)printOptions.HorizontalPageBreaks.Count, (uint)printOptions.HorizontalPageBreaks.GetManualBreakCount());
            Utilities.ForEach(printOptions.HorizontalPageBreaks, new System.Action<HorizontalPageBreak>(SaveBrkElement));
            XmlWriteManager.WriteEndElement();
        }
        private void SaveSelectionElements(DisplayOptions displayOptions) {
            // With no selection, no selection elements are written. The sheetView element can
            // still contain a pane.
            if (!displayOptions.HasSelection) {
                return;
            }
            WorksheetSelection selection = displayOptions.Selection;
            WorkbookFormat format = displayOptions.Worksheet.Workbook.CurrentFormat;
            // Writes one selection element per pane selection, each naming its pane, active cell,
            // active range index and the A1 text of its ranges.
            foreach (WorksheetPaneSelection paneSelection in selection.PaneSelections) {
                Infragistics.Documents.OfficeOpenXml.Excel.ST_Pane pane = XlsxUtilities.ToST_Pane(paneSelection.Location);
                WorksheetCellAddress activeCellAddress = paneSelection.ActiveCell;
                string activeCell = activeCellAddress.ToString(false, false, format, CellReferenceMode.A1);
                uint activeCellId = (uint)paneSelection.ActiveCellRangesId;
                System.Collections.Generic.List<string> ranges = new System.Collections.Generic.List<string>();
                foreach (WorksheetRegionAddress address in paneSelection.Ranges) {
                    ranges.Add(address.ToString(false, false, format, CellReferenceMode.A1, null));
                }
                Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteSelectionElement(this, pane, activeCell, activeCellId, ranges);
                XmlWriteManager.WriteEndElement();
            }
        }
        private void SaveSheetCalcPrElement() {
            System.Collections.Generic.Dictionary<WorkbookReferenceBase, int> externalReferences = ExcelDocumentManager.SaveManager.ExternalReferences;
            // The calc property is skipped when any external reference prevents a full
            // recalculation, even if this sheet needs one. Otherwise it is written only when
            // _needsFullRecalc is set.
            if (System.Linq.Enumerable.Any(externalReferences, new System.Func<System.Collections.Generic.KeyValuePair<WorkbookReferenceBase, int>, bool>(ExternalReferencePreventsFullRecalc))) {
                return;
            }
            if (!_needsFullRecalc) {
                return;
            }
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteSheetCalcPrElement(this, true);
            XmlWriteManager.WriteEndElement();
        }
        private Infragistics.Documents.Core.WorkItem SaveSheetDataElement(WorkbookSaveManagerExcel2007 saveManager) {
            // Opens sheetData and returns a work item instead of finishing now. Callers must wait
            // for it before writing any element that follows sheetData.
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteSheetDataElement(this);
            int cellCount = 0;
            // Rows are processed in slices by ForEachSlice. cellCount is captured once and passed
            // by reference so each row adds to the same total. FinishSheetDataElement runs only
            // after every row slice is done.
            return Infragistics.Documents.Core.WorkItemExtensions.Then(
                Infragistics.Documents.Core.Async.ForEachSlice<WorksheetRow>(saveManager.GetRowsToSave(_worksheet, false), row => SaveSheetDataRow(saveManager, row, ref cellCount)),
                new System.Action(FinishSheetDataElement),
                default(Infragistics.Documents.Core.WorkItemContinuationType));
        }
        private void SaveSheetFormatPrElement() {
            System.Nullable<double> defaultColumnWidth = null;
            // defaultColWidth is written only when the worksheet asks for it. If every column
            // block passes IsEmptyColumnBlock, the value is replaced with 0.
            if (_worksheet.ShouldSaveDefaultColumnWidths256th) {
                defaultColumnWidth = _worksheet.GetDefaultColumnWidth(WorksheetColumnWidthUnit.Character);
            }
            if (defaultColumnWidth.HasValue && System.Linq.Enumerable.All(_worksheet.ColumnBlocks, new System.Func<WorksheetColumnBlock, bool>(IsEmptyColumnBlock))) {
                defaultColumnWidth = 0d;
            }
            // baseColWidth is the default width in characters, with padding excluded, truncated to
            // a whole number (8.43 becomes 8). The default row height is converted from twentieths
            // of a point.
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteSheetFormatPrElement(this, _worksheet.DefaultRowHeight / 20d, (uint)MathUtilities.Truncate(_worksheet.GetDefaultColumnWidth(WorksheetColumnWidthUnit.CharacterPaddingExcluded)), defaultColumnWidth, _worksheet.HasCustomDefaultRowHeight, _worksheet.DefaultRowHidden, _worksheet.DefaultRowHasThickTop, _worksheet.DefaultRowHasThickBottom, 0, 0);
            XmlWriteManager.WriteEndElement();
        }
        private void SaveSheetPrElement() {
            string vbaObjectName = null;
            // codeName is written only when the workbook has VBA data. Otherwise it stays null and
            // is omitted.
            if (_worksheet.Workbook.VBAData2007 != null) {
                vbaObjectName = _worksheet.VBAObjectName;
            }
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteSheetPrElement(this, false, false, null, false, false, true, vbaObjectName, false, true);
            // The child order tabColor, outlinePr, pageSetUpPr follows the sequence the
            // SpreadsheetML schema requires inside sheetPr, so these calls must stay in this
            // order.
            SaveTabColorElement();
            SaveOutlinePrElement();
            SavePageSetUpPrElement();
            XmlWriteManager.WriteEndElement();
        }
        private void SaveSheetProtectionElement() {
            WorksheetProtection protection = _worksheet.Protection;
            // XOR is chosen only for transitional conformance, and only when the XOR value is
            // present and not 0. In every other case the algorithm/hash/salt/spin-count form is
            // used.
            bool useXorPassword = DocumentManager.Conformance == Infragistics.Documents.OfficeOpenXml.Core.ST_ConformanceClass.transitional;
            if (useXorPassword && protection.PasswordInfo.GetXorPasswordValue() == 0) {
                useXorPassword = false;
            }
            if (useXorPassword && !protection.PasswordInfo.GetXorPasswordValue().HasValue) {
                useXorPassword = false;
            }
            if (!useXorPassword) {
                string algorithmName;
                byte[] hashValue, saltValue;
                System.Nullable<uint> spinCount;
                protection.PasswordInfo.GetStrictPasswordValue(out algorithmName, out hashValue, out saltValue, out spinCount);
                // The Allow flags are negated because the sheetProtection attributes say which
                // actions are blocked, so allowing an action writes false.
                Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteSheetProtectionElement(this, algorithmName,
                    hashValue == null ? null : System.Convert.ToBase64String(hashValue),
                    saltValue == null ? null : System.Convert.ToBase64String(saltValue),
                    spinCount, _worksheet.IsProtected, !protection.AllowEditObjects, !protection.AllowEditScenarios, !protection.AllowFormattingCells, !protection.AllowFormattingColumns, !protection.AllowFormattingRows, !protection.AllowInsertingColumns, !protection.AllowInsertingRows, !protection.AllowInsertingHyperlinks, !protection.AllowDeletingColumns, !protection.AllowDeletingRows, !protection.SelectLockedCells, !protection.AllowSorting, !protection.AllowFiltering, !protection.AllowUsingPivotTables, !protection.SelectUnlockedCells);
            } else {
                System.Nullable<ushort> xorPassword = protection.PasswordInfo.GetXorPasswordValue();
                System.Nullable<Infragistics.Documents.OfficeOpenXml.Core.ST_UnsignedShortHex> password = null;
                if (xorPassword.HasValue) {
                    password = new Infragistics.Documents.OfficeOpenXml.Core.ST_UnsignedShortHex(xorPassword.Value);
                }
                Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteSheetProtectionElement(this, password, _worksheet.IsProtected, !protection.AllowEditObjects, !protection.AllowEditScenarios, !protection.AllowFormattingCells, !protection.AllowFormattingColumns, !protection.AllowFormattingRows, !protection.AllowInsertingColumns, !protection.AllowInsertingRows, !protection.AllowInsertingHyperlinks, !protection.AllowDeletingColumns, !protection.AllowDeletingRows, !protection.SelectLockedCells, !protection.AllowSorting, !protection.AllowFiltering, !protection.AllowUsingPivotTables, !protection.SelectUnlockedCells);
            }
            XmlWriteManager.WriteEndElement();
        }
        private void SaveSheetViewElement() {
            Workbook workbook = ExcelDocumentManager.Workbook;
            WorksheetDisplayOptions displayOptions = _worksheet.DisplayOptions;
            string topLeftCell = null;
            // The sheet view's top-left cell is the first visible row and column of the unfrozen
            // top-left pane. It is omitted when both are 0.
            int firstColumn = displayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane;
            int firstRow = displayOptions.UnfrozenPaneSettings.FirstRowInTopPane;
            if (firstColumn > 0 || firstRow > 0) {
                topLeftCell = Infragistics.Documents.Excel.FormulaUtilities.CellAddress.GetCellReferenceString(firstRow, firstColumn, workbook.CurrentFormat, true, true, -1, -1, false, CellReferenceMode.A1);
            }
            // The tab is marked selected when this is the workbook's selected sheet or when the
            // sheet's own tab-selected flag is set.
            bool tabSelected = workbook.WindowOptions.SelectedSheet == _worksheet || _worksheet.IsTabSelected;
            // defaultGridColor is true only when the gridline color index is 64. The workbook view
            // id is always 0.
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteSheetViewElement(this, 0u, false, displayOptions.ShowFormulasInCells, displayOptions.ShowGridlines, displayOptions.ShowRowAndColumnHeaders, displayOptions.ShowZeroValues, displayOptions.OrderColumnsRightToLeft, tabSelected, displayOptions.ShowRulerInPageLayoutView, displayOptions.ShowOutlineSymbols, displayOptions.GridlineColorIndex == 64, displayOptions.ShowWhitespaceInPageLayoutView, XlsxUtilities.ToST_SheetViewType(displayOptions.View), topLeftCell, (uint)displayOptions.GridlineColorIndex, (uint)displayOptions.CurrentMagnificationLevel, (uint)displayOptions.MagnificationInNormalView, (uint)displayOptions.MagnificationInPageBreakView, (uint)displayOptions.MagnificationInPageLayoutView);
            FrozenPaneSettings frozenSettings = _worksheet.DisplayOptions.FrozenPaneSettings;
            UnfrozenPaneSettings unfrozenSettings = _worksheet.DisplayOptions.UnfrozenPaneSettings;
            // A pane element is written only when the active pane mode, frozen or unfrozen,
            // actually has a horizontal or vertical split. It must come before the selections
            // inside sheetView.
            if ((displayOptions.PanesAreFrozen && (frozenSettings.HasHorizontalSplit || frozenSettings.HasVerticalSplit)) || (!displayOptions.PanesAreFrozen && (unfrozenSettings.HasHorizontalSplit || unfrozenSettings.HasVerticalSplit))) {
                SavePaneElement(displayOptions);
            }
            SaveSelectionElements(displayOptions);
            XmlWriteManager.WriteEndElement();
        }
        private void SaveSheetViewsElement() {
            // sheetViews always holds exactly one sheetView for this worksheet.
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteSheetViewsElement(this);
            SaveSheetViewElement();
            XmlWriteManager.WriteEndElement();
        }
    }
}
