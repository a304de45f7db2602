/*
 * Writes the worksheet-level pieces of a SpreadsheetML worksheet part: cell c elements with their
 * f and v children, column definitions, page breaks, custom sheet views, data validations,
 * dimension, hyperlinks, controls, drawings and the extLst block. Each Save method opens an
 * element through a SpreadsheetMLMain writer, writes its children and closes it with
 * XmlWriteManager.WriteEndElement, so calls must nest in schema order and each open needs one
 * matching close. Methods that return a WorkItem (controls, slicers, extLst) close their elements
 * in a continuation, after the asynchronous child work has run. Cell saving sets the shared
 * _needsFullRecalc flag. Data validations arrive as two lists: one for the main dataValidations
 * element and one for extLst.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
    /// Manages the serialization of an <see cref="Worksheet"/> manipulated by XLSX using the object model.
    /// </summary>
    /// <seealso cref="ObjectModelExcelDocumentManager"/>
    internal sealed partial class ObjectModelWorksheetPartManager : Infragistics.Documents.OfficeOpenXml.Excel.PartManagers.WorksheetPartManager
    {
        #region Private Fields

        /// <summary>
        /// Shapes corresponding to item controls in the current worksheet.
        /// </summary>

        /// <summary>
        /// Instance of the <see cref="Worksheet"/> to be serialized.
        /// </summary>

        /// <summary>
        /// Indicates whether we encountered a cell whose serialized value is null
        /// or an error value, so we must later mark the workbook as needing a full recalc.
        /// </summary>
        #endregion

        #region Methods

        #region Private Methods

        private void SaveCElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetRow row, WorksheetRowSerializationCache rowCache, string rowReferenceString, CellDataContext cellDataContext)
        {
            // Writes one c element for a cell. It computes two values. The first is the value as
            // stored, which SaveFElement uses to find the formula. The second is the calculated
            // result, which is computed only when the cell uses calculations and drives the t
            // attribute and the v text. Without calculations, both are the same object.
            WorksheetCellBlock cellBlock = cellDataContext.CellBlock;
            object valueSerializedToExisting;
            bool usesCalculations;
            object valueSerializedWithCalcs;

            // Passing false asks for the stored value rather than the calculated one.
            valueSerializedToExisting = saveManager.GetSerializableCellValue(row, cellDataContext, false);
            if (cellBlock != null && cellBlock.DoesCellUseCalculations(cellDataContext.DataType, cellDataContext.CellValue))
            {
                usesCalculations = true;
                valueSerializedWithCalcs = saveManager.GetSerializableCellValue(row, cellDataContext, true);
                // A null or ErrorValue result flags the workbook for a full recalc. This method
                // only sets the flag and never clears it.
                if (!_needsFullRecalc && (valueSerializedWithCalcs == null || valueSerializedWithCalcs.GetType() == typeof(ErrorValue)))
                    _needsFullRecalc = true;
            }
            else
            {
                usesCalculations = false;
                valueSerializedWithCalcs = valueSerializedToExisting;
            }

            ST_CellType cellType;
            string cellValueElement;
            // The calculated value decides the t attribute and the v text. A null cellValueElement
            // means no v element is written, which leaves an empty c element.
            WorkbookSaveManagerExcel2007.GetCellValueInfo(valueSerializedWithCalcs, out cellType, out cellValueElement);

            // The cell reference is the column string followed by the row reference string passed
            // in by the caller. The element stays open so that f and v can nest inside it, and it
            // is closed at the end of the method.
            NamespaceDefinitions.SpreadsheetMLMain.WriteCElement(this, GetColumnString(cellDataContext.ColumnIndex) + rowReferenceString,
                saveManager.GetCellFormatIndex(cellDataContext.CellFormatData),
                cellType, 0, 0, false /* _hasAtLeastOneCmElement */);

            // Inside c, the f element must come before v, so it is written first. It receives the
            // stored value, not the calculated one.
            if (usesCalculations)
                SaveFElement(saveManager, row, cellDataContext.ColumnIndex, valueSerializedToExisting);

            if (cellValueElement != null)
            {
                bool isStringWhiteSpacePreserved = false;
                // Only formula-string values (t="str") are checked. Leading or trailing
                // whitespace, for example " total", needs whitespace preserved so that readers do
                // not trim it.
                if (cellType == ST_CellType.str && cellValueElement.Length > 0)
                {
                    if (char.IsWhiteSpace(cellValueElement[0]) || char.IsWhiteSpace(cellValueElement[cellValueElement.Length - 1]))
                        isStringWhiteSpacePreserved = true;
                }

                NamespaceDefinitions.SpreadsheetMLMain.WriteVElementFast(this, cellValueElement, isStringWhiteSpacePreserved);
                // Closes v; the c element is still open.
                XmlWriteManager.WriteEndElement();

                // For shared-string cells, the calculated value is a StringElementIndex, which is
                // released once its index has been written.
                if (cellType == ST_CellType.s)
                {
                    StringElementIndex stringElementIndex = valueSerializedWithCalcs as StringElementIndex;
                    if (stringElementIndex != null)
                        stringElementIndex.Free();
                }
            }

            // Closes the c element opened above.
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes colBreaks with the total and manual break counts and one brk element per vertical
        /// page break. It writes nothing when there are no breaks.
        /// </summary>
        private void SaveColBreaksElement(PrintOptions printOptions)
        {
            if (!printOptions.HasVerticalPageBreaks)
                return;

            NamespaceDefinitions.SpreadsheetMLMain.WriteColBreaksElement(this, (uint)printOptions.VerticalPageBreaks.Count, (uint)printOptions.VerticalPageBreaks.GetManualBreakCount());
            Utilities.ForEach(printOptions.VerticalPageBreaks, this.SaveBrkElement);
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes one col element spanning a column block. Width is stored in 1/256 character
        /// units, so 2560 is written as 10. A negative width means the block has no width of its
        /// own, and the worksheet default is used.
        /// </summary>
        private void SaveColElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetColumnBlock columnBlock)
        {
            double width = 0;
            if (columnBlock.Width >= 0)
                width = columnBlock.Width / 256.0;
            else
                width = _worksheet.DefaultColumnWidth / 256.0;

            // Indices are converted from zero-based to one-based, so columns 0 to 2 become min 1
            // and max 3. The style index is 0 for an unformatted block. customWidth is true only
            // when the block has its own width that differs from the default or is marked custom.
            NamespaceDefinitions.SpreadsheetMLMain.WriteColElement(this, (uint)(columnBlock.FirstColumnIndex + 1), (uint)(columnBlock.LastColumnIndex + 1), width,
                !columnBlock.CellFormat.IsEmpty ? saveManager.GetCellFormatIndex(columnBlock.CellFormat) : 0u,
                columnBlock.Hidden, false, columnBlock.Width >= 0 ? columnBlock.Width != _worksheet.DefaultColumnWidth || columnBlock.IsCustomWidth : false,
                false, columnBlock.OutlineLevel, saveManager.DoesColumnBlockHaveCollapseIndicator(columnBlock));
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// When the only column block is empty, the cols element is omitted entirely. Otherwise
        /// every block, including empty ones, gets a col element.
        /// </summary>
        private void SaveColsElement(WorkbookSaveManagerExcel2007 saveManager)
        {
            List<WorksheetColumnBlock> columnBlocks = _worksheet.ColumnBlocks;
            if (columnBlocks.Count == 1 && columnBlocks[0].IsEmpty)
                return;

            NamespaceDefinitions.SpreadsheetMLMain.WriteColsElement(this);
            columnBlocks.ForEach(column => SaveColElement(saveManager, column));
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Delegates to the conditional formatting serializer the save manager prepared for this
        /// worksheet. Worksheets without a serializer write nothing here. The same serializer's x14
        /// content is written later by SaveExtLstElement.
        /// </summary>
        private void SaveConditionalFormatting(WorkbookSaveManagerExcel2007 saveManager)
        {
            if (saveManager._cfSerializers == null)
                return;

            ConditionalFormattingSerializer cfSerializer = null;
            if (saveManager._cfSerializers.TryGetValue(_worksheet, out cfSerializer))
            {
                cfSerializer.SaveConditionalFormatting(this, saveManager, this.XmlWriteManager);
            }
        }

        /// <summary>
        /// Creates the control's part asynchronously and, once the part exists, writes the control
        /// element that references it.
        /// </summary>
        private Infragistics.Documents.Core.WorkItem SaveControlElement(UnknownShape control)
        {
            // The content type, path and payload of the part all come from the control's
            // ControlData2007.
            Infragistics.Documents.Core.WorkItem createAndSavePartTask = ExcelDocumentManager.CreatePart(control.ControlData2007.ContentType,
                control.ControlData2007.PartPath,
                control.ControlData2007)
                .Then(createPartItem =>
                {
                    // The second item of the result is used as the relationship id. When there is
                    // no result, the id is null, but the element is still written.
                    string relId = createPartItem.GetResult() == null ? null : createPartItem.GetResult().Item2;
                    NamespaceDefinitions.SpreadsheetMLMain.WriteControlElement(this, control.DrawingObjectId, control.ClassId, relId);
                    Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.ActiveXCommon.ControlCommonSerializerBase.SaveControlAttributes(control, this);
                    XmlWriteManager.WriteEndElement();
                });
            return createAndSavePartTask;
        }

        /// <summary>
        /// Returns null when the worksheet has no control shapes, so callers must accept a null
        /// work item. Async.ForEach processes the controls in order, and the controls element is
        /// closed only after the last control has been handled.
        /// </summary>
        private Infragistics.Documents.Core.WorkItem SaveControlsElement()
        {
            if (_controlShapesInCurrentWorksheet.Count == 0)
                return null;

            NamespaceDefinitions.SpreadsheetMLMain.WriteControlsElement(this);
            var workItemResult = Async.ForEach(_controlShapesInCurrentWorksheet, SaveControlElement)
                .Then(delegate
                {
                    XmlWriteManager.WriteEndElement();
                });
            return workItemResult;
        }

        /// <summary>
        /// Writes one validation formula element, or nothing when the rule has no formula. The
        /// formula is requested for an origin reference. With a single region, that is the region's
        /// top-left cell in its worksheet's reference mode; otherwise it is a fixed address chosen
        /// from the workbook's reference mode. The writer delegate opens the element with the
        /// serialized formula text, and this method closes it.
        /// </summary>
        private void SaveCT_Formula1Element(WorkbookSaveManagerExcel2007 saveManager, Func<string, Formula> getFormula, WorksheetReferenceCollection references,
            Action<XmlPartManagerBase, string> writeFormulaElement)
        {
            string referenceNameToSerializeWith;
            if (references.Regions.Count == 1)
            {
                WorksheetCell topLeftCell = references.TopLeftCell;
                if (topLeftCell == null || topLeftCell.Worksheet == null)
                {
                    referenceNameToSerializeWith = saveManager.Workbook.CellReferenceMode != default(CellReferenceMode) ? "A1" : "R1C1";
                }
                else
                {
                    referenceNameToSerializeWith = topLeftCell.ToString(topLeftCell.Worksheet.CellReferenceMode, false);
                }
            }
            else
            {
                referenceNameToSerializeWith = saveManager.Workbook.CellReferenceMode != default(CellReferenceMode) ? "A1" : "R1C1";
            }

            Formula formula = getFormula(referenceNameToSerializeWith);
            // Returning before writeFormulaElement keeps open and close tags paired, because no
            // element is opened for a missing formula.
            if (formula == null)
                return;

            writeFormulaElement(this, saveManager.GetSerializableFormula(formula));
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes one customSheetView for this worksheet, or nothing when the view holds no display
        /// options for it. The id, zoom, gridline colour and display flags come from those options.
        /// The hidden-row and hidden-column flags are true only when the collections exist and are
        /// non-empty.
        /// </summary>
        private void SaveCustomSheetViewElement(CustomView customView)
        {
            CustomViewDisplayOptions displayOptions = customView.GetDisplayOptions(_worksheet, false);
            if (displayOptions == null)
                return;

            HiddenRowCollection unmodifiedRows = customView.GetHiddenRows(_worksheet, false);
            HiddenColumnCollection unmodifiedColumns = customView.GetHiddenColumns(_worksheet, false);

            // The topLeftCell attribute comes from the unfrozen pane's first visible row and
            // column.
            string activeCellValue = FormulaUtilities.CellAddress.GetCellReferenceString(
               displayOptions.UnfrozenPaneSettings.FirstRowInTopPane,
               displayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane);
            NamespaceDefinitions.SpreadsheetMLMain.WriteCustomSheetViewElement(this,
                (ST_Guid)customView.Id,                                                             // Id
                (uint)ZoomValueUtils.GetZoomPercent(displayOptions.MagnificationInCurrentView),     // Magnification in current view
                (uint)displayOptions.GridlineColorIndex,                                            // GridlineColorIndex
                false,                                                                              // Don't save WindowProtection element
                displayOptions.ShowFormulasInCells,                                                 // ShowFormulasInCells
                displayOptions.ShowGridlines,                                                       // ShowGridlines
                displayOptions.ShowRowAndColumnHeaders,                                             // ShowRowAndColumnHeaders
                displayOptions.ShowOutlineSymbols,                                                  // ShowOutlineSymbols
                displayOptions.ShowZeroValues,                                                      // ShowZeroValues
                false,                                                                              // FilterOn
                false,
                false,
                false,
                unmodifiedRows != null && unmodifiedRows.Count > 0,                                 // HasHiddenRows
                unmodifiedColumns != null && unmodifiedColumns.Count > 0,                           // HasHiddenColumns
                XlsxUtilities.ToST_SheetState(displayOptions.Visibility),                           // Visible
                false,                                                                              // Selected
                XlsxUtilities.ToST_SheetViewType(displayOptions.View),                              // ViewName
                displayOptions.ShowRulerInPageLayoutView,                                           // ShowRuler
                activeCellValue);                                                                   // TopLeftCell

            // Children follow schema order: the pane element (only when some pane settings need
            // saving), then selection, then the print-related elements.
            if (displayOptions.ShouldSerializeFrozenPaneSettings() || displayOptions.ShouldSerializeUnfrozenPaneSettings())
                SavePaneElement(displayOptions);
            this.SaveSelectionElements(displayOptions);
            // Print-related children are written only when the view saves print options and has
            // print options for this worksheet. Their order is row breaks, column breaks, margins,
            // print options, page setup, then header/footer.
            if (customView.SavePrintOptions)
            {
                PrintOptions printOptions = customView.GetPrintOptions(_worksheet, false);
                if (printOptions != null)
                {
                    this.SaveRowBreaksElement(printOptions);
                    this.SaveColBreaksElement(printOptions);
                    ObjectModelWorksheetPartManager.SavePageMarginsElement(this, printOptions);
                    this.SavePrintOptionsElement(printOptions);
                    ObjectModelWorksheetPartManager.SavePageSetupElement(this, printOptions);
                    ObjectModelWorksheetPartManager.SaveHeaderFooterElement(this, printOptions);
                }
            }

            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// customSheetViews is written only when at least one workbook view saves print options or
        /// hidden rows and columns. Each view is then passed on, and a view without display options
        /// for this worksheet produces no child.
        /// </summary>
        private void SaveCustomSheetViewsElement()
        {
            Workbook workbook = this.ExcelDocumentManager.Workbook;
            if (!workbook.HasCustomViews)
                return;

            if (!workbook.CustomViews.Any(cv => cv.SavePrintOptions || cv.SaveHiddenRowsAndColumns))
                return;

            NamespaceDefinitions.SpreadsheetMLMain.WriteCustomSheetViewsElement(this);
            Utilities.ForEach(workbook.CustomViews, this.SaveCustomSheetViewElement);
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes one dataValidation element for a rule and the cells it covers. The same attribute
        /// values feed two layouts. In extLst, the ranges and formulas are child elements. In the
        /// main list, sqref is an attribute and the formulas are direct children.
        /// </summary>
        private void SaveDataValidationElement(WorkbookSaveManagerExcel2007 saveManager, KeyValuePair<DataValidationRule, WorksheetReferenceCollection> dvRuleAndReferences, bool isInExtLst)
        {
            DataValidationRule rule = dvRuleAndReferences.Key;
            WorksheetReferenceCollection references = dvRuleAndReferences.Value;

            bool noDropdown = false;
            ListDataValidationRule listRule = rule as ListDataValidationRule;
            // For list rules, noDropdown is the inverse of ShowDropdown; every other rule type
            // writes false.
            if (listRule != null)
                noDropdown = !listRule.ShowDropdown;

            // sqref is always written in A1 form, whatever the workbook's reference mode.
            string sqrefValue = references.ToString(CellReferenceMode.A1);

            if (isInExtLst)
            {
                NamespaceDefinitions.SpreadsheetML2009Main.WriteDataValidationElement(this,
                    XlsxUtilities.ToST_DataValidationType(rule.ValidationType),
                    XlsxUtilities.ToST_DataValidationErrorStyle(rule.ErrorStyle),
                    ST_DataValidationImeMode.noControl,                                 // ImeMode - Not yet supported in our object model
                    XlsxUtilities.ToST_DataValidationOperator(rule.OperatorType),
                    rule.AllowNullInternal,
                    noDropdown,
                    rule.ShowInputMessage,
                    rule.ShowErrorMessageForInvalidValue,
                    rule.ErrorMessageTitle,
                    DataValidationEscapeDescription(rule.ErrorMessageDescription),
                    rule.InputMessageTitle,
                    DataValidationEscapeDescription(rule.InputMessageDescription));

                // Passing null only tests whether a formula exists. The formula1 wrapper is opened
                // only in that case, because SaveCT_Formula1Element writes nothing for a missing
                // formula, and an empty wrapper would be left otherwise.
                if (rule.GetFormula1(null) != null)
                {
                    NamespaceDefinitions.SpreadsheetML2009Main.WriteFormula1Element(this);    
                    // Inside the wrapper, the formula goes into an f element of the 2006 main
                    // namespace.
                    this.SaveCT_Formula1Element(saveManager, rule.GetFormula1, references, Excel2006Main.WriteFElement);
                    XmlWriteManager.WriteEndElement();
                }

                if (rule.GetFormula2(null) != null)
                {
                    NamespaceDefinitions.SpreadsheetML2009Main.WriteFormula2Element(this);    
                    this.SaveCT_Formula1Element(saveManager, rule.GetFormula2, references, Excel2006Main.WriteFElement);
                    XmlWriteManager.WriteEndElement();
                }

                // Write the sqref element.
                NamespaceDefinitions.Excel2006Main.WriteSqrefElement(this, sqrefValue);
                // Closes sqref; the next call closes the dataValidation element.
                XmlWriteManager.WriteEndElement();
                XmlWriteManager.WriteEndElement();
                // Returns so that the main-list layout below is not also written.
                return;
            }

            NamespaceDefinitions.SpreadsheetMLMain.WriteDataValidationElement(this, sqrefValue,
                XlsxUtilities.ToST_DataValidationType(rule.ValidationType),
                XlsxUtilities.ToST_DataValidationErrorStyle(rule.ErrorStyle),
                ST_DataValidationImeMode.noControl,                                 // ImeMode
                XlsxUtilities.ToST_DataValidationOperator(rule.OperatorType),
                rule.AllowNullInternal,
                noDropdown,
                rule.ShowInputMessage,
                rule.ShowErrorMessageForInvalidValue,
                rule.ErrorMessageTitle,
                DataValidationEscapeDescription(rule.ErrorMessageDescription),
                rule.InputMessageTitle,
                DataValidationEscapeDescription(rule.InputMessageDescription));

            // These calls open formula1 and formula2 directly, and each is skipped when the rule
            // lacks that formula.
            this.SaveCT_Formula1Element(saveManager, rule.GetFormula1, references, SpreadsheetMLMain.WriteFormula1Element);
            this.SaveCT_Formula1Element(saveManager, rule.GetFormula2, references, SpreadsheetMLMain.WriteFormula2Element);

            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes dataValidations with a count equal to the number of rules, then one child per
        /// rule. It writes nothing for a null or empty list.
        /// </summary>
        private void SaveDataValidationsElement(WorkbookSaveManagerExcel2007 saveManager, List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>> dataValidationsNon3d)
        {
            if (dataValidationsNon3d == null || dataValidationsNon3d.Count == 0)
                return;

            NamespaceDefinitions.SpreadsheetMLMain.WriteDataValidationsElement(this, false /* disablePrompts */,
                null /* xWindow */, null /* yWindow */, (uint)dataValidationsNon3d.Count);

            dataValidationsNon3d.ForEach(dvRule => SaveDataValidationElement(saveManager, dvRule, false /* isInExtLst */));
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the dimension element. It covers the used area from the cache's first row and
        /// column up to the cell before the undefined tail. For example, FirstRowInUndefinedTail 10
        /// and FirstColumnInUndefinedTail 4 give last row 9 and last column 3. Math.Max keeps a
        /// tail of 0 from producing -1.
        /// </summary>
        private void SaveDimensionElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetSerializationCache cache)
        {
            WorksheetRegion worksheetRegion = _worksheet.GetCachedRegion(
                cache.FirstRow,
                cache.FirstColumn,
                Math.Max(0, cache.FirstRowInUndefinedTail - 1),
                Math.Max(0, cache.FirstColumnInUndefinedTail - 1));

            if (worksheetRegion == null)
                return;

            // A one-cell area is written as a single address instead of a range.
            string dimensionReference = worksheetRegion.IsSingleCell ?
                worksheetRegion.TopRow.GetCellAddressString(worksheetRegion.FirstColumnInternal, CellReferenceMode.A1, false, true, true) :
                worksheetRegion.ToString(CellReferenceMode.A1, false, true, true);
            NamespaceDefinitions.SpreadsheetMLMain.WriteDimensionElement(this, dimensionReference);
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Shared with other part managers. A null relationship id writes nothing.
        /// </summary>
        internal static void SaveDrawingElement(XmlPartManagerBase partManager, string relationshipId)
        {
            if (relationshipId == null)
                return;

            NamespaceDefinitions.SpreadsheetMLMain.WriteDrawingElement(partManager, relationshipId);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the extLst entry for the second data validation list. The 2009 main namespace is
        /// declared on the ext element, and the 2006 main namespace on dataValidations, whose sqref
        /// and f children use it. The two closing calls end dataValidations and then ext.
        /// </summary>
        private void SaveExtElement_DataValidations(WorkbookSaveManagerExcel2007 saveManager, List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>> dataValidations3d)
        {
            if (dataValidations3d == null || dataValidations3d.Count == 0)
                return;

            NamespaceDefinitions.SpreadsheetMLMain.WriteExtElement(this, "{CCE6A557-97BC-4b89-ADB6-D9C93CAAB3DF}", null);
            XmlWriteManager.WriteNamespaceDeclaration(SpreadsheetML2009Main.Instance, false);
            NamespaceDefinitions.SpreadsheetML2009Main.WriteDataValidationsElement(this, false /* disablePrompts */,
                null /* xWindow */, null /* yWindow */, (uint)dataValidations3d.Count);

            XmlWriteManager.WriteNamespaceDeclaration(Excel2006Main.Instance, false);
            dataValidations3d.ForEach(dvRule => SaveDataValidationElement(saveManager, dvRule, true /* isInExtLst */));
            XmlWriteManager.WriteEndElement();
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Returns null when the worksheet has no slicers. Otherwise it opens ext and slicerList,
        /// writes each slicer through an asynchronous loop, and closes both elements in a
        /// continuation after the last slicer.
        /// </summary>
        private Infragistics.Documents.Core.WorkItem SaveExtElement_SlicerList()
        {
            if (!this._worksheet.HasSlicers)
                return null;

            NamespaceDefinitions.SpreadsheetMLMain.WriteExtElement(this, "{A8765BA9-456A-4dab-B4F3-ACF838C121DE}", null);
            XmlWriteManager.WriteNamespaceDeclaration(SpreadsheetML2009Main.Instance, false);
            NamespaceDefinitions.SpreadsheetML2009Main.WriteSlicerListElement(this);
            var saveSlicersTask = Async.ForEach(_worksheet.GetSlicers(), this.SaveSlicerElement)
                .Then(delegate
                {
                    XmlWriteManager.WriteEndElement();
                    XmlWriteManager.WriteEndElement();
                });
            return saveSlicersTask;
        }

        /// <summary>
        /// Writes extLst when there is any extension content: slicers, x14 conditional formatting,
        /// sparklines or the extLst data validations. Otherwise it returns null. Children are
        /// written in the order conditional formatting, sparklines, data validations, slicers. The
        /// extLst closing tag is written in a continuation of the slicer work item, so it follows
        /// the slicers.
        /// </summary>
        private Infragistics.Documents.Core.WorkItem SaveExtLstElement(WorkbookSaveManagerExcel2007 saveManager, List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>> dataValidations3d)
        {
            ConditionalFormattingSerializer cfSerializer = null;
            SparklinesSerializer sparklineSerializer = null;
            if (saveManager._cfSerializers != null)
            {
                saveManager._cfSerializers.TryGetValue(_worksheet, out cfSerializer);
            }
            if (saveManager._sparklineSerializers != null)
            {
                saveManager._sparklineSerializers.TryGetValue(_worksheet, out sparklineSerializer);
            }

            // Finding a sparkline serializer for this worksheet is enough to need extLst. A
            // conditional formatting serializer counts only when it has x14 content.
            bool shouldSave  =
                _worksheet.HasSlicers || 
                (cfSerializer != null && cfSerializer.HasX14Content) ||
                sparklineSerializer != null;


            bool shouldSaveDataValidation = dataValidations3d != null && dataValidations3d.Count > 0;

            if (!shouldSave && !shouldSaveDataValidation)
                return null;

            NamespaceDefinitions.SpreadsheetMLMain.WriteExtLstElement(this);

            if (cfSerializer != null)
                cfSerializer.SaveConditionalFormattingX14(this, saveManager, this.XmlWriteManager, false);

            if (sparklineSerializer != null)
            {
                sparklineSerializer.Save(this, saveManager, this.XmlWriteManager);
            }

            SaveExtElement_DataValidations(saveManager, dataValidations3d);
            // The <extLst> element opened above is closed once the slicers have been written.
            return SaveExtElement_SlicerList().Then(delegate
            {
                XmlWriteManager.WriteEndElement();
            });
        }

        /// <summary>
        /// Writes the f element for a formula cell. Only a SingleTargetFormula whose target is the
        /// primary owner of the value writes anything; any other value returns without output. The
        /// attribute variables start at the values used for a plain formula.
        /// </summary>
        private void SaveFElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetRow row, short columnIndex, object cellValue)
        {
            SingleTargetFormula singleTargetFormula = cellValue as SingleTargetFormula;
            if (singleTargetFormula == null || !singleTargetFormula.IsTargetThePrimaryOwnerOfValue)
                return;

            string formulaValue = null;
            string sqrefRangeString = null;
            ST_CellFormulaType formulaType = ST_CellFormulaType.normal;
            bool dt2D = false;
            bool dtr = false;
            string row1OrRef = null;
            string col1Ref = null;
            uint? formulaSharedIndex = null;

            // For a data table interior, ref covers the interior cells. dt2D is set when both
            // input cells exist, and dtr when a row input cell exists. r1 is the row input cell,
            // or else the column input cell, and r2 is the column input cell only when both exist.
            // For example, a table with only a column input cell writes dt2D false, dtr false and
            // r1 set to that cell.
            if (singleTargetFormula.IsDataTableInteriorFormula)
            {
                WorksheetDataTable dataTable = ((DataTableInteriorFormula)singleTargetFormula).DataTable;
                formulaType = ST_CellFormulaType.dataTable;
                sqrefRangeString = dataTable.InteriorCells.ToString(CellReferenceMode.A1, false, true, true);

                WorksheetCell col1Cell = dataTable.ColumnInputCell;
                WorksheetCell row1Cell = dataTable.RowInputCell;

                bool hasCol1 = col1Cell != null && row1Cell != null;
                dt2D = hasCol1;
                dtr = row1Cell != null;

                WorksheetCell row1OrRefCell = row1Cell ?? col1Cell;

                row1OrRef = row1OrRefCell.ToString(CellReferenceMode.A1, false, true, true);
                if (hasCol1)
                    col1Ref = col1Cell.ToString(CellReferenceMode.A1, false, true, true);
            }
            else if (singleTargetFormula.IsArrayInteriorFormula)
            {
                // For an array interior, ref is the array's whole range and the text is the array
                // formula's.
                formulaType = ST_CellFormulaType.array;
                var arrayFormula = ((ArrayInteriorFormula)singleTargetFormula).ArrayFormula;
                sqrefRangeString = arrayFormula.CellRange.ToString(CellReferenceMode.A1, false, true, true);
                formulaValue = saveManager.GetSerializableFormula(arrayFormula);
            }
            else
            {
                // Other formulas write their own text. The Formula, ArrayFormula,
                // NamedReferenceFormula and ExternalNamedReferenceFormula types map to a normal
                // formula.
                formulaValue = saveManager.GetSerializableFormula(singleTargetFormula);

                switch (singleTargetFormula.Type)
                {
                    case FormulaType.Formula:
                    case FormulaType.ArrayFormula:
                    case FormulaType.NamedReferenceFormula:
                    case FormulaType.ExternalNamedReferenceFormula:
                        formulaType = ST_CellFormulaType.normal;
                        break;
                    case FormulaType.SharedFormula:
                        formulaType = ST_CellFormulaType.shared;
                        bool serializeRange;
                        WorksheetRegion worksheetRegionWithFormula;
                        // The save manager supplies the shared group index, the region to write as
                        // ref, and whether this cell should carry the formula text.
                        formulaSharedIndex = saveManager.GetSharedGroupIndex(row.Worksheet, singleTargetFormula, out serializeRange, out worksheetRegionWithFormula);
                        if (worksheetRegionWithFormula != null)
                            sqrefRangeString = worksheetRegionWithFormula.ToString(CellReferenceMode.A1, false, true, true);

                        if (!serializeRange)
                        {
                            // If we don't need to serialize the formula, then null it out here so we at least 
                            // serialize the index, otherwise the sharing will be broken.
                            formulaValue = null;
                        }
                        break;
                }
            }

            // recalcOnLoad is taken from the cell's calculation reference.
            bool recalcOnLoad = row.GetCellCalcReference(columnIndex).ShouldBeRecalculatedOnNextLoad();

            NamespaceDefinitions.SpreadsheetMLMain.WriteFElement(this, formulaValue, formulaType,
                false /* alwaysCalculate */, sqrefRangeString, dt2D, dtr, false /* del1 */,
                false /* del2 */, row1OrRef, col1Ref, recalcOnLoad, formulaSharedIndex,
                false /* _calculateCell */);

            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Shared with other part managers. Writes headerFooter with only odd-page header and
        /// footer children. It is skipped when there is no header or footer text and both alignment
        /// and scaling are on. With an empty header and footer, turning off scaling alone writes a
        /// headerFooter with no children that carries that flag.
        /// </summary>
        internal static void SaveHeaderFooterElement(XmlPartManagerBase partManager, PrintOptionsBase printOptions)
        {
            bool hasOddHeader = !string.IsNullOrEmpty(printOptions.Header);
            bool hasOddFooter = !string.IsNullOrEmpty(printOptions.Footer);
            if (!hasOddHeader && !hasOddFooter &&
                printOptions.AlignHeadersAndFootersWithMargins && printOptions.ScaleHeadersAndFootersWithDocument)
                return;

            NamespaceDefinitions.SpreadsheetMLMain.WriteHeaderFooterElement(partManager, false /* differentOddAndEvenPages */,
                false /* differentFirstPage */, printOptions.ScaleHeadersAndFootersWithDocument, printOptions.AlignHeadersAndFootersWithMargins);

            if (hasOddHeader)
            {
                NamespaceDefinitions.SpreadsheetMLMain.WriteOddHeaderElement(partManager, printOptions.Header);
                partManager.XmlWriteManager.WriteEndElement();
            }

            if (hasOddFooter)
            {
                NamespaceDefinitions.SpreadsheetMLMain.WriteOddFooterElement(partManager, printOptions.Footer);
                partManager.XmlWriteManager.WriteEndElement();
            }

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes one hyperlink element. SeparateHyperlinkInfo splits the link into an external
        /// target, a location and a sub-address. Only an external target creates an external
        /// relationship, and the string returned for it is passed to WriteHyperlinkElement along
        /// with the location.
        /// </summary>
        private void SaveHyperlinkElement(WorksheetHyperlink hyperlink)
        {
            string referenceName, location, subAddress;
            WorkbookSaveManager.SeparateHyperlinkInfo(hyperlink, out referenceName, out location, out subAddress);

            string url = null;
            if (referenceName != null)
            {
                url = DocumentManager.CreateExternalRelationship(referenceName, ExcelDocumentManager.GetHyperlinkRelationshipType());
            }

            // The ref attribute is the source cell when there is one, otherwise the source region.
            string reference = hyperlink.SourceCell != null ?
                hyperlink.SourceCell.ToString(CellReferenceMode.A1, false, true, true) :
                hyperlink.SourceRegion.ToString(CellReferenceMode.A1, false, true, true);

            string displayValue = hyperlink.DisplayText ?? hyperlink.TargetAddress;
            if (object.Equals(displayValue, hyperlink.SourceRegion.TopRow.GetCellValueRaw(hyperlink.SourceRegion.FirstColumnInternal)))
                displayValue = null;

            NamespaceDefinitions.SpreadsheetMLMain.WriteHyperlinkElement(this, reference, url, location, hyperlink.ToolTip, hyperlink.DisplayText);
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes nothing for a worksheet without hyperlinks; otherwise one hyperlink per entry
        /// inside a hyperlinks element.
        /// </summary>
        private void SaveHyperlinksElement()
        {
            if (!_worksheet.HasHyperlinks)
                return;

            NamespaceDefinitions.SpreadsheetMLMain.WriteHyperlinksElement(this);
            Utilities.ForEach(_worksheet.Hyperlinks, this.SaveHyperlinkElement);
            XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Shared with other part managers; writes nothing for a null relationship id. Under
        /// transitional conformance, legacyDrawing is written directly. Under any other
        /// conformance, it is wrapped in an AlternateContent element whose single choice requires
        /// the VML namespace, so only readers that understand VML take it.
        /// </summary>
        internal static void SaveLegacyDrawingElement(XmlPartManagerBase partManager, string relationshipId)
        {
            if (relationshipId == null)
                return;

            if (partManager.DocumentManager.Conformance == Infragistics.Documents.OfficeOpenXml.Core.ST_ConformanceClass.transitional)
            {
                NamespaceDefinitions.SpreadsheetMLMain.WriteLegacyDrawingElement(partManager, relationshipId);
                partManager.XmlWriteManager.WriteEndElement();
            }
            else
            {
                partManager.XmlWriteManager.WriteAlternateContentElement(new[] {
					new AlternateContentChoice(VmlNamespace.Instance, delegate {
                        NamespaceDefinitions.SpreadsheetMLMain.WriteLegacyDrawingElement(partManager, relationshipId);
                        partManager.XmlWriteManager.WriteEndElement();
                    })
                }, null, true);
            }
        }
        #endregion
        #endregion
    }
}
