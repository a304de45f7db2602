/*
 * Writes parts of a worksheet's SpreadsheetML XML: the sort state with its conditions, slicer and
 * table-part references, the tab color, and the top-level worksheet element whose children follow
 * the schema's fixed order. SaveWorksheetElement splits the data validation rules by whether their
 * formulas use 3D references, writes the leading elements directly, and then chains sheet data,
 * the remaining sheet elements, controls, table parts, the extension list and the closing tag as
 * work items, so each runs only after the one before has finished. Several Write*Element calls
 * leave their element open for children, and the caller must close it with a matching
 * WriteEndElement.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    using Infragistics.Documents.Core;
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.Excel.CalcEngine;
    using Infragistics.Documents.Excel.ConditionalFormatting;
    using Infragistics.Documents.Excel.Sorting;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;
    using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
    using System;
    using System.Collections.Generic;

    internal sealed partial class ObjectModelWorksheetPartManager : WorksheetPartManager
    {
        /// <summary>
        /// Writes a sortState element for the region with one sortCondition per entry in
        /// SortConditions. A null region writes nothing at all. isFilterSort selects the
        /// filter-sort DXF id lookup, which takes the key index cast to short.
        /// </summary>
        private void SaveSortStateElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetRegion region, SortSettings<RelativeIndex> sortSettings, bool isFilterSort, WorksheetSortType sortType = WorksheetSortType.Rows)
        {
            if (region != null)
            {
                // A column-oriented sort is written as a horizontal sort, and its condition keys
                // then index rows instead of columns.
                bool isHoriz = sortType == WorksheetSortType.Columns;
                // The sort method is written only when HasAlternateSortMethod is set; otherwise
                // the method is none. The region reference is formatted in A1 style.
                SpreadsheetMLMain.WriteSortStateElement(this, region.ToString(CellReferenceMode.A1, false, true, true), isHoriz, sortSettings.CaseSensitive, sortSettings.HasAlternateSortMethod ? XlsxUtilities.ToST_SortMethod(sortSettings.SortMethod) : ST_SortMethod.none);
                WorksheetSerializationCache serializationCache = saveManager.GetSerializationCache(region.Worksheet);
                foreach (KeyValuePair<RelativeIndex, SortCondition> pair in sortSettings.SortConditions)
                {
                    // These defaults are used for conditions that are neither custom-list nor icon
                    // conditions: no list string, _3Arrows and no icon index.
                    string str = null;
                    ST_IconSetType type = ST_IconSetType._3Arrows;
                    uint? nullable = null;
                    CustomListSortCondition condition = pair.Value as CustomListSortCondition;
                    if (condition != null)
                    {
                        str = condition.GetListString();
                    }
                    // The custom-list and icon checks are independent tests against the same
                    // condition, so a condition that is neither keeps all three defaults.
                    IconSortCondition condition2 = pair.Value as IconSortCondition;
                    if (condition2 != null)
                    {
                        type = condition2.IconSetInternal;
                        nullable = condition2.IconIndexInternal;
                    }
                    WorksheetRegionAddress address = region.Address;
                    RelativeIndex key = pair.Key;
                    WorksheetRegionAddress withFirstIndex;
                    if (sortType == WorksheetSortType.Columns)
                    {
                        // For column-oriented sorts the condition key selects a row, so the
                        // address is narrowed to the single row at FirstRowIndex + key.Index; e.g.
                        // region rows 4..20 with key 2 gives row 6 only.
                        withFirstIndex = address.WithFirstRowIndex(address.FirstRowIndex + key.Index);
                        address = withFirstIndex.WithLastRowIndex(address.FirstRowIndex + key.Index);
                    }
                    else
                    {
                        // For row sorts the key selects a column, so the address is narrowed to
                        // the single column FirstColumnIndex + key.Index. For example, region
                        // columns 2..8 with key 3 gives column 5 only.
                        withFirstIndex = address.WithFirstColumnIndex((short) (address.FirstColumnIndex + key.Index));
                        address = withFirstIndex.WithLastColumnIndex((short) (address.FirstColumnIndex + key.Index));
                    }
                    SortCondition condition3 = pair.Value;
                    // The descending flag and the sort-by-value option come from the condition.
                    // The DXF ids are looked up in the worksheet's serialization cache under the
                    // same key index.
                    SpreadsheetMLMain.WriteSortConditionElement(this, address.ToString(true, true, this._worksheet.CurrentFormat, CellReferenceMode.A1, null), condition3.SortDirection == Infragistics.Documents.Excel.Sorting.SortDirection.Descending, condition3.SortByValue, str, isFilterSort ? serializationCache.GetWorksheetFilterSortConditionDxfIds((short) key.Index) : serializationCache.GetWorksheetSortConditionDxfIds(key.Index), type, nullable);
                }
                // Closes the sortState element opened above. The sortCondition elements are not
                // closed here.
                base.XmlWriteManager.WriteEndElement();
            }
        }

        /// <summary>
        /// Creates the slicer part first. The slicer element, which takes the second item of that
        /// part's result, is written only once creation completes, so it must run inside the
        /// continuation.
        /// </summary>
        private WorkItem SaveSlicerElement(BinaryData slicer)
        {
            return this.ExcelDocumentManager.CreatePart(ObjectModelSlicerPartManager.Instance, slicer, null).Then<Tuple<Uri, string>>(delegate (WorkItem<Tuple<Uri, string>> t) {
                SpreadsheetML2009Main.WriteSlicerElement(this, t.GetResult().Item2);
                base.XmlWriteManager.WriteEndElement();
            });
        }

        private void SaveTabColorElement()
        {
            // The tabColor element is written only when the worksheet has tab color info.
            if (this._worksheet.DisplayOptions.TabColorInfo != null)
            {
                ObjectModelCommonPartHelpers.SaveColorInfo(this, this._worksheet.DisplayOptions.TabColorInfo, ColorableItem.WorksheetTab, new Action<XmlPartManagerBase, bool?, uint?, ST_UnsignedIntHex?, uint?, double>(SpreadsheetMLMain.WriteTabColorElement));
            }
        }

        private void SaveTablePartElement(WorksheetTable table)
        {
            // Looks up the relationship from the currently active part to this table, so the
            // table's relationship must already exist when this runs.
            string id = this.ExcelDocumentManager.GetRelationshipFromActivePart(table).Id;
            SpreadsheetMLMain.WriteTablePartElement(this, id);
            base.XmlWriteManager.WriteEndElement();
        }

        private void SaveTablePartsElement()
        {
            // An empty table collection writes no tableParts element. Otherwise the count
            // attribute equals the number of tablePart children written next.
            if (this._worksheet.Tables.Count != 0)
            {
                SpreadsheetMLMain.WriteTablePartsElement(this, new uint?((uint) this._worksheet.Tables.Count));
                Excel.Utilities.ForEach(this._worksheet.Tables, new Action<WorksheetTable>(this.SaveTablePartElement));
                base.XmlWriteManager.WriteEndElement();
            }
        }

        /// <summary>
        /// Returns true when the workbook is in manual calculation mode and is not recalculated
        /// before saving, or when any shape on the sheet is a chart.
        /// </summary>
        private static bool ShouldForceFullCalcOnLoad(Worksheet ws)
        {
            if ((ws.Workbook.CalculationMode == CalculationMode.Manual) && !ws.Workbook.RecalculateBeforeSave)
            {
                return true;
            }
            if (ws.Shapes.Count > 0)
            {
                WorksheetShapeCollection shapes = ws.Shapes;
                for (int i = 0; i < shapes.Count; i++)
                {
                    WorksheetChart chart = shapes[i] as WorksheetChart;
                    if (chart != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private WorkItem SaveWorksheetElement(WorkbookSaveManagerExcel2007 saveManager, SheetRelationships relationships)
        {
            Workbook workbook = saveManager.Workbook;
            List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>> dataValidationsNon3d = null;
            List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>> dataValidations3d = null;
            PrintOptions printOptions = this._worksheet.PrintOptions;
            WorksheetSerializationCache cache = saveManager.GetSerializationCache(this._worksheet);
            // The result is stored in a field before any element of the worksheet is written.
            this._needsFullRecalc = ShouldForceFullCalcOnLoad(this._worksheet);
            // Each rule goes into exactly one of two lists, based on whether Formula1 or Formula2
            // contains 3D references. A list stays null if no rule belongs to it. The 3D list is
            // passed to the extension-list writer, and the non-3D list is passed to the sheet
            // elements saver.
            foreach (KeyValuePair<DataValidationRule, WorksheetReferenceCollection> pair in this._worksheet.DataValidationRules)
            {
                DataValidationRule key = pair.Key;
                if (Has3dReferences(key.GetFormula1(null)) || Has3dReferences(key.GetFormula2(null)))
                {
                    if (dataValidations3d == null)
                    {
                        dataValidations3d = new List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>>();
                    }
                    dataValidations3d.Add(pair);
                }
                else
                {
                    if (dataValidationsNon3d == null)
                    {
                        dataValidationsNon3d = new List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>>();
                    }
                    dataValidationsNon3d.Add(pair);
                }
            }
            SpreadsheetMLMain.WriteWorksheetElement(this);

            // The VML namespace is declared on the worksheet element only when a legacy drawing or
            // header/footer legacy drawing relationship exists.
            if (relationships.LegacyDrawingRelationshipId != null || relationships.LegacyDrawingHFRelationshipId != null)
            {
                base.XmlWriteManager.WriteNamespaceDeclaration(VmlNamespace.Instance, false);
            }

            // These calls follow the order in which SpreadsheetML requires the worksheet's child
            // elements, so reordering them would produce an invalid file.
            this.SaveSheetPrElement();
            this.SaveDimensionElement(saveManager, cache);
            this.SaveSheetViewsElement();

            // sheetFormatPr, cols, sheetData
            this.SaveSheetFormatPrElement();
            this.SaveColsElement(saveManager);

            // Sheet data may complete asynchronously, so every later element is chained after it,
            // and the final call closes the worksheet element last.
            // The elements after sheetData, from sheetCalcPr to picture, are written by the sheet elements saver.
            SheetElementsSaver sheetElementsSaver = new SheetElementsSaver
            {
                saveManager = saveManager,
                dataValidationsNon3d = dataValidationsNon3d,
                dataValidations3d = dataValidations3d,
                printOptions = this._worksheet.PrintOptions,
                relationships = relationships,
                cache = cache,
                owner = this,
            };

            // The lambdas that return a WorkItem let controls and the extension list complete
            // asynchronously before the next step starts. The final step closes the worksheet
            // element opened by WriteWorksheetElement.
            return this.SaveSheetDataElement(saveManager)
                .Then(() => { sheetElementsSaver.SaveElements(); })
                .Then(() => this.SaveControlsElement())
                .Then(() => { this.SaveTablePartsElement(); })
                .Then(() => this.SaveExtLstElement(saveManager, dataValidations3d))
                .Then(() => { base.XmlWriteManager.WriteEndElement(); });
        }

        /// <summary>
        /// Returns the conditional format currently under construction on the given part manager
        /// and outputs its current rule. When either fails its Assert check, it returns null, and
        /// rule is null whenever the format info fails.
        /// </summary>
        private static ConditionalFormatInfo GetConditionalFormatInfo(XmlPartManagerBase partManager, out CfRuleInfo rule)
        {
            rule = null;
            // partManager must be an ObjectModelWorksheetPartManager, because the result of the
            // as-cast is dereferenced directly.
            ConditionalFormatInfo currentConditionalFormatInfoUnderConstruction = (partManager as ObjectModelWorksheetPartManager)._conditionalFormatInfo;
            if (!ConditionalFormatInfo.Assert(currentConditionalFormatInfoUnderConstruction))
            {
                return null;
            }
            rule = currentConditionalFormatInfoUnderConstruction.CurrentRule;
            if (!CfRuleInfo.Assert(rule))
            {
                return null;
            }
            return currentConditionalFormatInfoUnderConstruction;
        }

        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get { return GetExcelDocumentManager(this); }
        }

        /// <summary>
        /// The document manager is cast, not tested, so it must be an
        /// ObjectModelExcelDocumentManager.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager) partManager.DocumentManager;
        }

        internal Worksheet Worksheet
        {
            get
            {
                return this._worksheet;
            }
        }

        /// <summary>
        /// A single shared instance of this part manager.
        /// </summary>
        public static readonly ObjectModelWorksheetPartManager Instance = new ObjectModelWorksheetPartManager();




        /// <summary>
        /// Holds one data validation rule together with its formula strings and its sqref text.
        /// </summary>
        private class DVInfo
        {
            public DataValidationRule Rule;
            public string Formula1;
            public bool Formula1IsActive;
            public string Formula2;
            public string Sqref;
        }
    }
}
