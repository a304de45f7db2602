/*
 * Reads and writes the table part of an xlsx package, turning table XML into a WorksheetTable with
 * its columns, area formats, filters, sort settings and style, and writing the same objects back
 * out. On load, the constructor maps element names to static handlers, and the handlers share
 * state only through the part manager's ContextStack. The table handler pushes a TableContext and
 * the WorksheetTable, a tableColumn pushes its column, a filterColumn pushes a
 * FilterColumnElementContext, and filters and customFilters push the objects their children fill.
 * Filters and sort conditions are collected in the TableContext and attached to columns only when
 * the table element ends. On save, SaveCore writes the table element and then the autoFilter,
 * sortState, tableColumns and tableStyleInfo children in that order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
    /// Part manager for table parts, used as a single shared Instance because its constructor is
    /// private; all load handlers are static and take their state from the part manager passed to
    /// them.
    /// </summary>
    internal sealed class ObjectModelTablePartManager : TablePartManager
    {
        #region Constructor

        /// <summary>
        /// Registers one handler per table-part element. Handlers registered with
        /// RegisterOnChildrenLoadedCallback (customFilters, filterColumn, table) run after their
        /// child elements have been handled, which is when the state those children built up is
        /// complete enough to hand to the enclosing element.
        /// </summary>
        private ObjectModelTablePartManager()
        {
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/autoFilter",
                LoadAutoFilterElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/calculatedColumnFormula",
                LoadCalculatedColumnFormulaElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/colorFilter",
                LoadColorFilterElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/customFilter",
                LoadCustomFilterElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/customFilters",
                LoadCustomFiltersElement, true);
            this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/customFilters",
                LoadCustomFiltersEndElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/dateGroupItem",
                LoadDateGroupItemElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/dynamicFilter",
                LoadDynamicFilterElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/filter",
                LoadFilterElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/filterColumn",
                LoadFilterColumnElement, true);
            this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/filterColumn",
                LoadFilterColumnEndElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/filters",
                LoadFiltersElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/iconFilter",
                LoadIconFilterElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sortCondition",
                LoadSortConditionElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sortState",
                LoadSortStateElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/table",
                LoadTableElement, true);
            this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/table",
                LoadTableEndElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/tableColumn",
                LoadTableColumnElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/tableColumns",
                LoadTableColumnsElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/tableStyleInfo",
                LoadTableStyleInfoElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/top10",
                LoadTop10Element, true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/totalsRowFormula",
                LoadTotalsRowFormulaElement, true);
            // iconFilter and sortCondition are registered a second time under the Office 2009
            // extension namespace, so either form of these elements reaches the same handlers.
            this.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/iconFilter",
                LoadIconFilterElement, true);
            this.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sortCondition",
                LoadSortConditionElement, true);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The one shared instance; since the manager keeps no per-table fields, every piece of
        /// loading state lives on the part manager's ContextStack instead.
        /// </summary>
        public static readonly ObjectModelTablePartManager Instance = new ObjectModelTablePartManager();

        #endregion

        #region Internal Properties

        #region ExcelDocumentManager

        /// <summary>
        /// Casts the base DocumentManager, so this manager only works inside an
        /// ObjectModelExcelDocumentManager; any other document manager type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get { return GetExcelDocumentManager(this); }
        }

        #endregion

        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Writes one table part. The context must be a WorksheetTable; for anything else nothing
        /// is written. Both paths return null, so the save leaves no follow-up work item behind.
        /// </summary>
        protected override WorkItem SaveCore(object context)
        {
            WorksheetTable table = context as WorksheetTable;
            if (table == null)
                return null;

            WorkbookSaveManagerExcel2007 manager = this.ExcelDocumentManager.SaveManager;

            // Get all of the formatting information.
            string dataAreaStyleName;
            uint? dataAreaDxfId;
            // The area formats are resolved before the table element is written because their
            // style names and dxf ids become attributes of that element; each SaveAreaFormat call
            // registers the dxfs it finds with the save manager and gets back their ids.
            SaveAreaFormat<WorksheetTableArea>(manager, table.AreaFormats, WorksheetTableArea.DataArea, out dataAreaStyleName, out dataAreaDxfId);
            string headerRowStyleName;
            uint? headerRowDxfId, headerRowBorderDxfId;
            // Only the header row's bottom border goes into a separate border dxf, the totals row
            // gets its top border, and the whole table gets all four sides. LoadTableElement reads
            // back exactly the same border value lists.
            SaveAreaFormat<WorksheetTableArea>(manager, table.AreaFormats, WorksheetTableArea.HeaderRow, out headerRowStyleName, out headerRowDxfId, out headerRowBorderDxfId, CellFormatValue.BottomBorderColorInfo, CellFormatValue.BottomBorderStyle);
            string wholeTableStyleName;
            uint? wholeTableDxfId, wholeTableBorderDxfId;
            SaveAreaFormat<WorksheetTableArea>(manager, table.AreaFormats, WorksheetTableArea.WholeTable, out wholeTableStyleName, out wholeTableDxfId, out wholeTableBorderDxfId, CellFormatValue.LeftBorderColorInfo, CellFormatValue.LeftBorderStyle,
                    CellFormatValue.TopBorderColorInfo, CellFormatValue.TopBorderStyle, CellFormatValue.RightBorderColorInfo, CellFormatValue.RightBorderStyle,
                    CellFormatValue.BottomBorderColorInfo, CellFormatValue.BottomBorderStyle);
            string totalsRowStyleName;
            uint? totalsRowDxfId, totalsRowBorderDxfId;
            SaveAreaFormat<WorksheetTableArea>(manager, table.AreaFormats, WorksheetTableArea.TotalsRow, out totalsRowStyleName, out totalsRowDxfId, out totalsRowBorderDxfId, CellFormatValue.TopBorderColorInfo, CellFormatValue.TopBorderStyle);

            // The table name is passed as both name and display name. Header and totals visibility
            // become row counts of 1 or 0, and the trailing null leaves out the connection id.
            SpreadsheetMLMain.WriteTableElement(this, table.Id, table.Name, table.Name, table.Comment, table.WholeTableRegion.ToString(CellReferenceMode.A1, false, true, true), ST_TableType.worksheet,
                table.IsHeaderRowVisible ? 1u : 0u, table.IsInsertRowVisible, table.WereCellsShiftedToShowInsertRow, table.IsTotalsRowVisible ? 1u : 0u, table.HasTotalsRowEverBeenVisible, table.Published,
                headerRowDxfId, dataAreaDxfId, totalsRowDxfId, headerRowBorderDxfId, wholeTableBorderDxfId, totalsRowBorderDxfId,
                headerRowStyleName, dataAreaStyleName, totalsRowStyleName, null);

            // Children follow the order the table schema requires: autoFilter only when the filter
            // UI is visible, sortState only when sort settings hold data, then tableColumns and
            // tableStyleInfo, which are always written.
            if (table.IsFilterUIVisible)
                SaveAutoFilterElement(manager, table);

            if (table.SortSettings.HasData)
                SaveSortStateElement(manager, table);

            SaveTableColumnsElement(manager, table);

            SaveTableStyleInfo(table);

            // Closes the table element that WriteTableElement opened; every Write...Element call
            // in this file opens an element that a matching WriteEndElement must close.
            this.XmlWriteManager.WriteEndElement(); // table

            return null;
        }

        /// <summary>
        /// Writes the filter element for one column into an already open filterColumn element. The
        /// type tests run in order and the first match wins; IColorFilter is an interface, so it is
        /// checked after the concrete classes. A filter of any other type writes nothing.
        /// </summary>
        internal static void SaveFilter(XmlPartManagerBase partManager, ObjectModelExcelDocumentManager excelDocManager, WorkbookSaveManagerExcel2007 saveManager, Filter filter)
        {
            var fixedValues = filter as FixedValuesFilter;
            if (fixedValues != null)
            {
                SaveFixedValuesFilter(partManager, fixedValues);
                return;
            }

            var topOrBottom = filter as TopOrBottomFilter;
            if (topOrBottom != null)
            {
                SaveTopOrBottomFilter(partManager, topOrBottom);
                return;
            }

            var custom = filter as CustomFilter;
            if (custom != null)
            {
                SaveCustomFilter(partManager, saveManager, custom);
                return;
            }

            var dynamic = filter as DynamicValuesFilter;
            if (dynamic != null)
            {
                SaveDynamicValuesFilter(partManager, excelDocManager, dynamic);
                return;
            }

            var colorFilter = filter as IColorFilter;
            if (colorFilter != null)
            {
                SaveColorFilter(partManager, saveManager, colorFilter);
                return;
            }

            var iconFilter = filter as IconFilter;
            if (iconFilter != null)
            {
                SaveIconFilter(partManager, iconFilter);
                return;
            }
        }

        #endregion // Public Methods

        #region Private Methods

        #region GetExcelDocumentManager

        /// <summary>
        /// Shared cast used by the static handlers, which have only the part manager and not this
        /// instance.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }

        #endregion

        #region Load Methods

        #region LoadAreaFormat

        /// <summary>
        /// Overload for areas without a separate border dxf; it forwards a null border id and no
        /// border values.
        /// </summary>
        private static void LoadAreaFormat<T>(ObjectModelExcelDocumentManager manager, WorksheetTableAreaFormatsCollection<T> areaFormats, T area, Func<T, CellFormatValue, bool> callback, string styleName, uint? dxfId)
        {
            LoadAreaFormat<T>(manager, areaFormats, area, callback, styleName, dxfId, null);
        }

        /// <summary>
        /// Rebuilds one area's format from the XML attributes. A null or empty style name leaves
        /// the style null, and a missing dxf id leaves that dxf null. The dxf ids index the load
        /// manager's Dxfs list and go through CloneInternal, and SetAreaFormatInfo then applies
        /// style, dxf and border dxf, limited to the given border values, through the callback.
        /// </summary>
        private static void LoadAreaFormat<T>(ObjectModelExcelDocumentManager manager, WorksheetTableAreaFormatsCollection<T> areaFormats, T area, Func<T, CellFormatValue, bool> callback, string styleName, uint? dxfId, uint? borderDxfId, params CellFormatValue[] borderValues)
        {
            Workbook workbook = manager.Workbook;

            // Find the named style, if any.
            WorkbookStyle style = null;
            if (!string.IsNullOrEmpty(styleName))
                style = workbook.Styles[styleName];

            // Copy the differential formats, if any.
            WorksheetCellFormatData dxf = null;
            if (dxfId.HasValue)
                dxf = manager.LoadManager.Dxfs[(int)dxfId.Value].CloneInternal();

            WorksheetCellFormatData borderDxf = null;
            if (borderDxfId.HasValue)
                borderDxf = manager.LoadManager.Dxfs[(int)borderDxfId.Value].CloneInternal();

            manager.LoadManager.SetAreaFormatInfo<T>(areaFormats, area, callback, style, dxf, borderDxf, borderValues);
        }

        #endregion

        #region LoadTableElement

        /// <summary>
        /// Handles the start of the table element: reads all attributes, builds the WorksheetTable
        /// from its range, applies flags and area formats, and pushes the contexts the child
        /// handlers look up.
        /// </summary>
        private static void LoadTableElement(XmlPartManagerBase partManager)
        {
            uint id;
            string name, displayName, comment, reference;
            ST_TableType tableType;
            uint headerRowCount;
            bool insertRow;
            bool insertRowShift;
            uint totalsRowCount;
            bool totalsRowShown;
            bool published;
            uint? headerRowDxfId, dataDxfId, totalsRowDxfId, headerRowBorderDxfId, tableBorderDxfId, totalsRowBorderDxfId;
            string headerRowCellStyle, dataCellStyle, totalsRowCellStyle;
            uint? connectionId;

            SpreadsheetMLMain.ReadTableElement(partManager, out id, out name, out displayName, out comment, out reference, out tableType, out headerRowCount, out insertRow, out insertRowShift, out totalsRowCount, out totalsRowShown, out published,
                out headerRowDxfId, out dataDxfId, out totalsRowDxfId, out headerRowBorderDxfId, out tableBorderDxfId, out totalsRowBorderDxfId,
                out headerRowCellStyle, out dataCellStyle, out totalsRowCellStyle, out connectionId);

            ObjectModelExcelDocumentManager parentDocManager = GetExcelDocumentManager(partManager);
            Workbook workbook = parentDocManager.Workbook;

            // If reference is null, then we just abort. This is required.
            if (string.IsNullOrEmpty(reference))
                return;
            // Only worksheet tables are loaded. For any other table type nothing is pushed, so the
            // child handlers find no WorksheetTable or TableContext and return early.
            if (tableType != ST_TableType.worksheet)
                return;

            // Create the table from the reference.
            int firstRowIndex;
            short firstColumnIndex;
            int lastRowIndex;
            short lastColumnIndex;
            // Turns the A1 range text into first and last row and column indexes, read with the
            // invariant culture; the table constructor below takes the rows first and then the
            // columns, which is a different order from these outputs.
            Utilities.ParseRegionAddress(reference, workbook.CurrentFormat, CellReferenceMode.A1, CultureInfo.InvariantCulture, null, -1, out firstRowIndex, out firstColumnIndex, out lastRowIndex, out lastColumnIndex);
            WorksheetTable worksheetTable = new WorksheetTable(name, id, firstRowIndex, lastRowIndex, firstColumnIndex, lastColumnIndex);

            // The table becomes the loaded result of this part.
            partManager.LoadedData = worksheetTable;

            // Return the value based upon the elements we found.
            worksheetTable.Comment = comment;
            // A header or totals row counts as visible only when its count is exactly 1; a count
            // of 0 or 2 both leave it hidden.
            worksheetTable.IsHeaderRowVisible = headerRowCount == 1;
            worksheetTable.IsInsertRowVisible = insertRow;
            worksheetTable.IsTotalsRowVisible = totalsRowCount == 1;
            worksheetTable.HasTotalsRowEverBeenVisible = totalsRowShown;
            worksheetTable.Name = name;
            worksheetTable.Published = published;
            worksheetTable.IsFilterUIVisible = false; // we will load this later. Default to false.
            worksheetTable.WereCellsShiftedToShowInsertRow = insertRowShift;

            // Load AreaFormat information.
            LoadAreaFormat(parentDocManager, worksheetTable.AreaFormats, WorksheetTableArea.DataArea, WorksheetTable.CanAreaFormatValueBeSet, dataCellStyle, dataDxfId);
            // The header row takes only the bottom border and the totals row only the top border
            // from their border dxfs, matching what SaveCore writes.
            LoadAreaFormat(parentDocManager, worksheetTable.AreaFormats, WorksheetTableArea.HeaderRow, WorksheetTable.CanAreaFormatValueBeSet, headerRowCellStyle, headerRowDxfId, headerRowBorderDxfId, CellFormatValue.BottomBorderColorInfo, CellFormatValue.BottomBorderStyle);
            LoadAreaFormat(parentDocManager, worksheetTable.AreaFormats, WorksheetTableArea.TotalsRow, WorksheetTable.CanAreaFormatValueBeSet, totalsRowCellStyle, totalsRowDxfId, totalsRowBorderDxfId, CellFormatValue.TopBorderColorInfo, CellFormatValue.TopBorderStyle);

            // The whole-table area has no style or plain dxf in the XML, only a border dxf that
            // covers all four sides.
            LoadAreaFormat(parentDocManager, worksheetTable.AreaFormats, WorksheetTableArea.WholeTable, WorksheetTable.CanAreaFormatValueBeSet, null, null, tableBorderDxfId, CellFormatValue.LeftBorderColorInfo, CellFormatValue.LeftBorderStyle,
                CellFormatValue.TopBorderColorInfo, CellFormatValue.TopBorderStyle, CellFormatValue.RightBorderColorInfo, CellFormatValue.RightBorderStyle,
                CellFormatValue.BottomBorderColorInfo, CellFormatValue.BottomBorderStyle);

            // Both objects are pushed: the TableContext gathers filters and sort conditions until
            // the table ends, while the WorksheetTable is what the column, sortState, autoFilter
            // and style handlers look up.
            partManager.ContextStack.Push(new TableContext(worksheetTable));
            partManager.ContextStack.Push(worksheetTable);
        }

        /// <summary>
        /// Runs after all of the table's children, so every tableColumn has been created by now,
        /// and the deferred filters and sort conditions can be matched to real columns.
        /// </summary>
        private static void LoadTableEndElement(XmlPartManagerBase partManager)
        {
            var tableContext = partManager.ContextStack.Get<TableContext>();
            if (tableContext == null)
                return;

            tableContext.OnLoaded();
        }

        #endregion

        #region LoadSortStateElement

        /// <summary>
        /// Applies the table-wide sort options. An empty ref means the sort state is ignored. Only
        /// case sensitivity and sort method are kept here; each sortCondition child is handled by
        /// LoadSortConditionElement, and the cast to SortMethod relies on both enums having
        /// matching values.
        /// </summary>
        private static void LoadSortStateElement(XmlPartManagerBase partManager)
        {
            WorksheetTable table = partManager.ContextStack.Get<WorksheetTable>();

            if (table == null)
                return;

            string sortRef;
            bool caseSensitive, columnSort;
            ST_SortMethod sortMethod;

            SpreadsheetMLMain.ReadSortStateElement(partManager, out sortRef, out columnSort,
                out caseSensitive, out sortMethod);

            if (string.IsNullOrEmpty(sortRef))
                return;

            table.SortSettings.CaseSensitive = caseSensitive;
            table.SortSettings.SortMethod = (SortMethod)sortMethod;
        }

        #endregion

        #region LoadTableColumnElement

        /// <summary>
        /// Creates one table column for each tableColumn element, in document order, and sets its
        /// name, totals label and totals formula.
        /// </summary>
        private static void LoadTableColumnElement(XmlPartManagerBase partManager)
        {
            WorksheetTable worksheetTable = partManager.ContextStack.Get<WorksheetTable>();
            if (worksheetTable == null)
                return;

            uint id;
            string uniqueName, name;
            ST_TotalsRowFunction totalsRowFunction;
            string totalsRowLabel;
            uint? queryTableFieldId, headerRowDxfId, dataDxfId, totalsRowDxfId;
            string headerRowCellStyle, dataCellStyle, totalsRowCellStyle;
            SpreadsheetMLMain.ReadTableColumnElement(partManager, out id, out uniqueName, out name,
                out totalsRowFunction, out totalsRowLabel, out queryTableFieldId, out headerRowDxfId, out dataDxfId,
                out totalsRowDxfId, out headerRowCellStyle, out dataCellStyle, out totalsRowCellStyle);

            if (partManager.XmlReadManager.CurrentElementIndex < 0)
                return;

            ObjectModelExcelDocumentManager parentDocManager = GetExcelDocumentManager(partManager);

            // The column keeps the id from the XML; SaveTableColumnsElement writes col.Id back
            // into the same attribute.
            WorksheetTableColumn column = worksheetTable.InsertColumn(id);
            column.Name = name;
            column.TotalLabel = totalsRowLabel;
            // The totals formula is first derived from the totals-row function; a custom function
            // is then replaced by the totalsRowFormula child, which runs after this.
            column.TotalFormula = parentDocManager.Workbook.GetTotalFormula(column, totalsRowFunction);

            // Obtain the formatting information for the column.
            LoadAreaFormat(parentDocManager, column.AreaFormats, WorksheetTableColumnArea.DataArea, WorksheetTableColumn.CanAreaFormatValueBeSet, dataCellStyle, dataDxfId);
            LoadAreaFormat(parentDocManager, column.AreaFormats, WorksheetTableColumnArea.HeaderCell, WorksheetTableColumn.CanAreaFormatValueBeSet, headerRowCellStyle, headerRowDxfId);
            LoadAreaFormat(parentDocManager, column.AreaFormats, WorksheetTableColumnArea.TotalCell, WorksheetTableColumn.CanAreaFormatValueBeSet, totalsRowCellStyle, totalsRowDxfId);

            // Pushed so that the totalsRowFormula and calculatedColumnFormula children can find
            // the column they belong to.
            partManager.ContextStack.Push(column);
        }

        #endregion

        #region LoadTableColumnsElement

        /// <summary>
        /// The column count is read, but columns are created one at a time by
        /// LoadTableColumnElement, so this value is not used.
        /// </summary>
        private static void LoadTableColumnsElement(XmlPartManagerBase partManager)
        {
            uint? columnCount;
            SpreadsheetMLMain.ReadTableColumnsElement(partManager, out columnCount);
        }

        #endregion

        #region LoadTableStyleInfoElement

        /// <summary>
        /// Applies the table style and its four display options. A missing attribute gives a null
        /// bool, and comparing it with true turns null into false.
        /// </summary>
        private static void LoadTableStyleInfoElement(XmlPartManagerBase partManager)
        {
            WorksheetTable table = partManager.ContextStack.Get<WorksheetTable>();
            if (table == null)
                return;

            string tableStyle;
            bool? showHorizontalStripes, showFirstColumn, showLastColumn, showVerticalStripes;
            SpreadsheetMLMain.ReadTableStyleInfoElement(partManager, out tableStyle, out showFirstColumn,
                out showLastColumn, out showHorizontalStripes, out showVerticalStripes);

            WorksheetTableStyle style = GetExcelDocumentManager(partManager).Workbook.GetTableStyle(tableStyle);
            table.Style = style;
            table.DisplayBandedColumns = showVerticalStripes == true;
            table.DisplayBandedRows = showHorizontalStripes == true;
            table.DisplayFirstColumnFormatting = showFirstColumn == true;
            table.DisplayLastColumnFormatting = showLastColumn == true;
        }

        #endregion

        #region LoadColorFilterElement

        /// <summary>
        /// Builds a fill filter when the dxf describes a cell color and a font color filter
        /// otherwise, looking up the dxf by its index. The owner is null at this point;
        /// TableContext.OnLoaded sets it once the column is known.
        /// </summary>
        internal static void LoadColorFilterElement(XmlPartManagerBase partManager)
        {
            var filterColumnContext = partManager.ContextStack.Get<FilterColumnElementContext>();
            if (filterColumnContext == null)
                return; // should never be null

            uint? dxfIndex;
            bool isCellColor;

            SpreadsheetMLMain.ReadColorFilterElement(partManager, out dxfIndex, out isCellColor);
            var dfxFilter = GetExcelDocumentManager(partManager).LoadManager.Dxfs[(int)dxfIndex.Value];
            if (isCellColor)
                filterColumnContext.Filter = FillFilter.CreateFillFilter(null, dfxFilter);
            else
                filterColumnContext.Filter = FontColorFilter.CreateFontColorFilter(null, dfxFilter);
        }

        #endregion

        #region LoadCustomFiltersElement

        /// <summary>
        /// Starts a custom filter group. The and flag selects And, and anything else selects Or;
        /// the pushed context gathers the customFilter children that follow.
        /// </summary>
        internal static void LoadCustomFiltersElement(XmlPartManagerBase partManager)
        {
            bool isAnd;
            SpreadsheetMLMain.ReadCustomFiltersElement(partManager, out isAnd);
            partManager.ContextStack.Push(new CustomFilterContext(isAnd ? ConditionalOperator.And : ConditionalOperator.Or));
        }

        /// <summary>
        /// Runs after all customFilter children. CreateFilter returns null when no condition was
        /// accepted, and AddFilter later drops a null filter, so an empty group leaves the column
        /// without a filter.
        /// </summary>
        internal static void LoadCustomFiltersEndElement(XmlPartManagerBase partManager)
        {
            var filterColumnContext = partManager.ContextStack.Get<FilterColumnElementContext>();
            var customFilterContext = partManager.ContextStack.Get<CustomFilterContext>();
            if (filterColumnContext == null || customFilterContext == null)
                return;

            filterColumnContext.Filter = customFilterContext.CreateFilter();
        }

        #endregion

        #region LoadCustomFilterElement

        /// <summary>
        /// Adds one condition to the enclosing custom filter group. The value becomes a double when
        /// it parses with the invariant culture, so "5" or "1.5E3" turn into numbers while "abc*"
        /// stays a string; the condition factory may return null, and such conditions are skipped.
        /// </summary>
        internal static void LoadCustomFilterElement(XmlPartManagerBase partManager)
        {
            var customFilterContext = partManager.ContextStack.Get<CustomFilterContext>();
            if (customFilterContext == null)
                return; // unexpected but will get called if in some unordinary part.

            string valueString;
            ST_FilterOperator filterOperator;
            SpreadsheetMLMain.ReadCustomFilterElement(partManager, out valueString, out filterOperator);

            double valueAsDouble;
            object valueObj;
            if (double.TryParse(valueString, NumberStyles.Float, CultureInfo.InvariantCulture, out valueAsDouble))
                valueObj = valueAsDouble;
            else
                valueObj = valueString;

            CustomFilterCondition condition = CustomFilterCondition.CreateCustomFilterCondition(filterOperator, valueObj);
            if (condition != null)
            {
                customFilterContext.AddCondition(condition);
            }
        }

        #endregion

        #region LoadDynamicFilterElement

        /// <summary>
        /// Reads a dynamic filter. Transitional files carry the values as plain doubles and the
        /// load manager is passed along to interpret them, while strict files carry date values
        /// directly, so each conformance class uses its own read and factory overloads.
        /// </summary>
        internal static void LoadDynamicFilterElement(XmlPartManagerBase partManager)
        {
            var filterColumnContext = partManager.ContextStack.Get<FilterColumnElementContext>();
            if (filterColumnContext == null)
                return; // should never be null

            ObjectModelExcelDocumentManager excelDocManager = GetExcelDocumentManager(partManager);
            WorkbookLoadManagerExcel2007 loadManager = excelDocManager.LoadManager;

            if (partManager.DocumentManager.Conformance == Infragistics.Documents.OfficeOpenXml.Core.ST_ConformanceClass.transitional)
            {
                ST_DynamicFilterType dynamicFilterType;
                double? val;
                double? maxVal;

                SpreadsheetMLMain.ReadDynamicFilterElement(partManager, out dynamicFilterType, out val, out maxVal);

                filterColumnContext.Filter = DynamicValuesFilter.CreateDynamicValuesFilter(loadManager, null, dynamicFilterType, val, maxVal);
            }
            else
            {
                ST_DynamicFilterType dynamicFilterType;
                double? val;
                DateTime? valDate;
                DateTime? maxValDate;

                SpreadsheetMLMain.ReadDynamicFilterElement(partManager, out dynamicFilterType, out val, out valDate, out maxValDate);

                filterColumnContext.Filter = DynamicValuesFilter.CreateDynamicValuesFilter(null, dynamicFilterType, val, valDate, maxValDate);
            }

        }

        #endregion

        #region LoadTop10Element

        /// <summary>
        /// The top or bottom count is truncated to an int, so 10.7 becomes 10, and a missing filter
        /// value becomes 0. Together isPercent and isTop choose one of the four filter types.
        /// </summary>
        internal static void LoadTop10Element(XmlPartManagerBase partManager)
        {
            var filterColumnContext = partManager.ContextStack.Get<FilterColumnElementContext>();
            if (filterColumnContext == null)
                return; // should never be null

            double val;
            bool isTop, isPercent;
            double? fltVal;
            SpreadsheetMLMain.ReadTop10Element(partManager, out val, out isTop, out isPercent, out fltVal);
            TopOrBottomFilterType filterType = TopOrBottomFilter.GetFilterType(isPercent, isTop);
            filterColumnContext.Filter = new TopOrBottomFilter(null, filterType, (int)val, fltVal.GetValueOrDefault());
        }

        #endregion

        #region LoadIconFilterElement

        /// <summary>
        /// Stores the icon set and optional icon index unchanged as the column's filter.
        /// </summary>
        internal static void LoadIconFilterElement(XmlPartManagerBase partManager)
        {
            var filterColumnContext = partManager.ContextStack.Get<FilterColumnElementContext>();
            if (filterColumnContext == null)
                return; // should never be null

            ST_IconSetType iconSet;
            uint? iconId;

            SpreadsheetMLMain.ReadIconFilterElement(partManager, out iconSet, out iconId);
            filterColumnContext.Filter = new IconFilter(null, iconSet, iconId);
        }

        #endregion

        #region LoadFiltersFilterElement

        /// <summary>
        /// The fixed values filter becomes the column's filter at once and is also pushed, so the
        /// filter and dateGroupItem children that follow add their values to it.
        /// </summary>
        internal static void LoadFiltersElement(XmlPartManagerBase partManager)
        {
            var filterColumnContext = partManager.ContextStack.Get<FilterColumnElementContext>();
            if (filterColumnContext == null)
                return; // should never be null

            bool blank;
            ST_CalendarType calendarType;
            SpreadsheetMLMain.ReadFiltersElement(partManager, out blank, out calendarType);
            var filter = new FixedValuesFilter(null) { CalendarType = XlsxUtilities.ToCalendarType(calendarType), IncludeBlanks = blank };
            filterColumnContext.Filter = filter;
            partManager.ContextStack.Push(filter);
        }

        #endregion

        #region LoadFilterElement

        /// <summary>
        /// Each filter child adds its text unchanged to the display values; nothing is parsed or
        /// checked for duplicates here.
        /// </summary>
        internal static void LoadFilterElement(XmlPartManagerBase partManager)
        {
            var fixedValuesFilter = partManager.ContextStack.Get<FixedValuesFilter>();
            if (fixedValuesFilter == null)
                return; // should never be null

            string val;
            SpreadsheetMLMain.ReadFilterElement(partManager, out val);
            fixedValuesFilter.DisplayValues.Add(val);
        }

        /// <summary>
        /// Only colId is kept from the filterColumn attributes. It is the column's position in the
        /// table, and OnLoaded later uses it as an index into the column list.
        /// </summary>
        internal static void LoadFilterColumnElement(XmlPartManagerBase partManager)
        {
            uint colId;
            bool hiddenAttr, showButtonAttr;
            SpreadsheetMLMain.ReadFilterColumnElement(partManager, out colId, out hiddenAttr, out showButtonAttr);

            partManager.ContextStack.Push(new FilterColumnElementContext((int)colId));
        }

        /// <summary>
        /// Hands the finished filter to the TableContext, keyed by colId. The filter is null when
        /// no child handler set one, and AddFilter ignores it then.
        /// </summary>
        internal static void LoadFilterColumnEndElement(XmlPartManagerBase partManager)
        {
            var filterColumnContext = partManager.ContextStack.Get<FilterColumnElementContext>();
            var tableContext = partManager.ContextStack.Get<TableContext>();
            if (filterColumnContext == null || tableContext == null)
                return;

            tableContext.AddFilter(filterColumnContext.ColumnIndex, filterColumnContext.Filter);
        }

        #endregion

        #region LoadDateGroupItemElement

        /// <summary>
        /// Adds one date group to the enclosing fixed values filter; when the factory returns null
        /// for the given grouping and parts, the item is dropped.
        /// </summary>
        internal static void LoadDateGroupItemElement(XmlPartManagerBase partManager)
        {
            var fixedValuesFilter = partManager.ContextStack.Get<FixedValuesFilter>();
            if (fixedValuesFilter == null)
                return; // should never be

            ST_DateTimeGrouping dtG;
            ushort year;
            ushort? month;
            ushort? day;
            ushort? hour;
            ushort? minute;
            ushort? second;
            SpreadsheetMLMain.ReadDateGroupItemElement(partManager, out dtG, out year, out month, out day, out hour, out minute, out second);
            var groupItem = FixedDateGroup.CreateFixedDateGroup(dtG, year, month, day, hour, minute, second);
            if (groupItem != null)
                fixedValuesFilter.DateGroups.Add(groupItem);
        }

        #endregion

        #region LoadSortConditionElement

        /// <summary>
        /// Collects one sort condition for the table. It uses the TableContext rather than the
        /// column list because the sortState comes before tableColumns, so the columns do not exist
        /// yet.
        /// </summary>
        private static void LoadSortConditionElement(XmlPartManagerBase partManager)
        {
            // Get the table context.
            var tableContext = partManager.ContextStack.Get<TableContext>();
            if (tableContext == null)
                return;

            string refAttr;
            bool desc;
            ST_SortBy sortBy;
            string customList;
            uint? dxfId;
            ST_IconSetType iconSet;
            uint? iconId;

            SpreadsheetMLMain.ReadSortConditionElement(partManager, out refAttr, out desc, out sortBy, out customList,
                out dxfId, out iconSet, out iconId);

            if (string.IsNullOrEmpty(refAttr))
                return;

            // Obtain the column index to store the sort condition.
            ObjectModelExcelDocumentManager excelDocManager = GetExcelDocumentManager(partManager);
            int tempRowIndex;
            short columnIndex;
            int tempLastRowIndex;
            short tempLastColumnIndex;
            // Only the first column index of the ref is used; it is a worksheet column that
            // OnLoaded later converts to a position in the table.
            Utilities.ParseRegionAddress(refAttr, excelDocManager.Workbook.CurrentFormat, CellReferenceMode.A1, CultureInfo.InvariantCulture, null, -1, out tempRowIndex, out columnIndex, out tempLastRowIndex, out tempLastColumnIndex);

            // A missing or false descending attribute gives ascending order.
            SortDirection sortDirection = (desc == true) ? SortDirection.Descending : SortDirection.Ascending;
            SortCondition sortCondition;
            switch (sortBy)
            {
                case ST_SortBy.value:
                    // A value sort with a custom list splits the list on commas, so
                    // "Low,Medium,High" gives three entries; without a list it becomes a plain
                    // ordered sort.
                    if (customList == null)
                        sortCondition = new OrderedSortCondition(sortDirection);
                    else
                        sortCondition = new CustomListSortCondition(sortDirection, customList.Split(','));
                    break;

                case ST_SortBy.cellColor:
                    // The color condition factories take the load manager and a possibly null dxf
                    // id, and may return null; the check below drops such conditions.
                    sortCondition = FillSortCondition.CreateFillSortCondition(excelDocManager.LoadManager, dxfId, sortDirection);
                    break;

                case ST_SortBy.fontColor:
                    sortCondition = FontColorSortCondition.CreateFontColorSortCondition(excelDocManager.LoadManager, dxfId, sortDirection);
                    break;

                case ST_SortBy.icon:
                    // The icon condition takes a bool that is true for ascending rather than the
                    // SortDirection value.
                    sortCondition = new IconSortCondition((sortDirection == SortDirection.Ascending), iconSet, iconId);
                    break;

                // Any other sort-by value drops the condition without recording anything.
                default:
                    return;
            }

            if (sortCondition == null)
                return;

            tableContext.AddSortCondition(columnIndex, sortCondition);
        }

        #endregion

        #region LoadAutoFilterElement

        /// <summary>
        /// The autoFilter element only switches the filter UI on, and only when the header row is
        /// visible. Its ref is read but not used; the filters themselves come from the filterColumn
        /// children.
        /// </summary>
        private static void LoadAutoFilterElement(XmlPartManagerBase partManager)
        {
            string refAttr;
            SpreadsheetMLMain.ReadAutoFilterElement(partManager, out refAttr);

            WorksheetTable worksheetTable = partManager.ContextStack.Get<WorksheetTable>();
            if (worksheetTable != null && worksheetTable.IsHeaderRowVisible)
                worksheetTable.IsFilterUIVisible = true;
        }

        #endregion

        #region LoadTotalsRowFormulaElement

        /// <summary>
        /// Replaces the totals formula that LoadTableColumnElement derived from the totals-row
        /// function with the parsed formula text.
        /// </summary>
        private static void LoadTotalsRowFormulaElement(XmlPartManagerBase partManager)
        {
            WorksheetTableColumn column = partManager.ContextStack.Get<WorksheetTableColumn>();

            if (column == null)
                return;

            string v;
            bool arrayState;

            SpreadsheetMLMain.ReadTotalsRowFormulaElement(partManager, out v, out arrayState);

            Workbook workbook = GetExcelDocumentManager(partManager).Workbook;

            column.TotalFormula = ParseCT_TableFormula(workbook, v, arrayState);
        }

        #endregion

        #region LoadCalculatedColumnFormulaElement

        /// <summary>
        /// Sets the column's calculated formula from the element text, parsed as an array or normal
        /// formula depending on the array flag.
        /// </summary>
        private static void LoadCalculatedColumnFormulaElement(XmlPartManagerBase partManager)
        {
            WorksheetTableColumn column = partManager.ContextStack.Get<WorksheetTableColumn>();

            if (column == null)
                return;

            string v;
            bool arrayState;
            SpreadsheetMLMain.ReadCalculatedColumnFormulaElement(partManager, out v, out arrayState);

            Workbook workbook = GetExcelDocumentManager(partManager).Workbook;

            column.SetColumnFormula(ParseCT_TableFormula(workbook, v, arrayState), false);
        }

        #endregion

        #region ParseCT_TableFormula

        /// <summary>
        /// Formula text in table parts has no leading equals sign, so one is added before parsing;
        /// "SUM(B2:B9)" is parsed as "=SUM(B2:B9)" using A1 references, the workbook's current
        /// format and the invariant culture.
        /// </summary>
        private static Formula ParseCT_TableFormula(Workbook workbook, string value, bool array)
        {
            if (array)
                return ArrayFormula.Parse("=" + value, CellReferenceMode.A1, workbook.CurrentFormat, CultureInfo.InvariantCulture);

            return Formula.Parse("=" + value, CellReferenceMode.A1, workbook.CurrentFormat, CultureInfo.InvariantCulture);
        }

        #endregion

        #endregion // Load Methods

        #region Save Methods

        #region SaveAutoFilterElement

        /// <summary>
        /// Writes the autoFilter element over the table's filter region, followed by one
        /// filterColumn for each column that has a filter. The colId written is col.Index, which
        /// LoadTableColumnElement's counterpart reads back as a position in the column list;
        /// columns without a filter are left out.
        /// </summary>
        private void SaveAutoFilterElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetTable table)
        {
            SpreadsheetMLMain.WriteAutoFilterElement(this, table.FilterRegion.ToString(CellReferenceMode.A1, false, true, true));

            foreach (var col in table.Columns)
            {
                if (col.Filter == null)
                    continue;

                SpreadsheetMLMain.WriteFilterColumnElement(this, (uint)col.Index, false, true);

                SaveFilter(this, ExcelDocumentManager, saveManager, col.Filter);

                this.XmlWriteManager.WriteEndElement();
            }

            this.XmlWriteManager.WriteEndElement();
        }

        #endregion

        #region SaveFilter

        /// <summary>
        /// Builds a dxf from the color filter and registers it with the save manager, whose
        /// returned id goes into the colorFilter element together with the cell color flag.
        /// </summary>
        private static void SaveColorFilter(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, IColorFilter colorFilter)
        {
            var dxfId = saveManager.AddDxf(saveManager.CreateDxf(colorFilter));
            SpreadsheetMLMain.WriteColorFilterElement(partManager, dxfId, colorFilter.IsCellColorFilter);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The first condition is always written and the second only when it exists; the and flag
        /// is true only for ConditionalOperator.And, so every other operator is saved as Or.
        /// </summary>
        private static void SaveCustomFilter(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, CustomFilter customFilter)
        {
            SpreadsheetMLMain.WriteCustomFiltersElement(partManager, (customFilter.ConditionalOperator == ConditionalOperator.And));
            SaveCustomFilterCondition(partManager, saveManager, customFilter.Condition1);
            if (customFilter.Condition2 != null)
            {
                SaveCustomFilterCondition(partManager, saveManager, customFilter.Condition2);
            }
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The condition supplies its own operator and value for saving, with the save manager
        /// passed in to help produce them.
        /// </summary>
        private static void SaveCustomFilterCondition(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, CustomFilterCondition customFilterCondition)
        {
            ST_FilterOperator filterOperator;
            object valueObj;
            customFilterCondition.GetSaveValues(saveManager, out filterOperator, out valueObj);
            // The value is written with the invariant culture, matching how load parses it.
            SpreadsheetMLMain.WriteCustomFilterElement(partManager, Convert.ToString(valueObj, CultureInfo.InvariantCulture), filterOperator);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Gathers the values a dynamic filter needs: a date range filter supplies start and end,
        /// an average filter supplies its average, and every other kind writes no values.
        /// </summary>
        private static void SaveDynamicValuesFilter(XmlPartManagerBase partManager, ObjectModelExcelDocumentManager excelDocManager, DynamicValuesFilter dynamicValuesFilter)
        {
            Workbook workbook = excelDocManager.Workbook;
            double? val = null;
            DateTime? valDate = null;
            DateTime? maxValDate = null;

            DateRangeFilter rangeFilter = dynamicValuesFilter as DateRangeFilter;
            AverageFilter avgFilter = dynamicValuesFilter as AverageFilter;
            if (rangeFilter != null)
            {
                valDate = rangeFilter.Start;
                maxValDate = rangeFilter.End;
            }
            else if (avgFilter != null)
            {
                val = avgFilter.Average;
            }

            // Transitional files store dates as Excel serial numbers: the average is written as it
            // is when set, and otherwise the range start is converted to a serial and the range
            // end becomes the max value. Strict files keep the number and both dates separate.
            if (excelDocManager.Conformance == Infragistics.Documents.OfficeOpenXml.Core.ST_ConformanceClass.transitional)
            {
                SpreadsheetMLMain.WriteDynamicFilterElement(partManager, dynamicValuesFilter.Type2007, val ?? (valDate != null ? ExcelCalcValue.DateTimeToExcelDate(workbook, valDate.Value) : null), maxValDate != null ? ExcelCalcValue.DateTimeToExcelDate(workbook, maxValDate.Value) : null);
            }
            else
            {
                SpreadsheetMLMain.WriteDynamicFilterElement(partManager, dynamicValuesFilter.Type2007, val, valDate, maxValDate);
            }

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the filters element with the blank and calendar settings, then one filter child
        /// per display value, then one dateGroupItem per date group, and closes filters last.
        /// </summary>
        private static void SaveFixedValuesFilter(XmlPartManagerBase partManager, FixedValuesFilter fixedValuesFilter)
        {
            SpreadsheetMLMain.WriteFiltersElement(partManager, fixedValuesFilter.IncludeBlanks, XlsxUtilities.ToST_CalendarType(fixedValuesFilter.CalendarType));
            foreach (string item in fixedValuesFilter.DisplayValues)
            {
                SpreadsheetMLMain.WriteFilterElement(partManager, item);
                partManager.XmlWriteManager.WriteEndElement();
            }

            foreach (FixedDateGroup dateFilter in fixedValuesFilter.DateGroups)
            {
                ST_DateTimeGrouping dateGrouping = dateFilter.DateTimeGrouping;
                ushort year = (ushort)dateFilter.Value.Year;
                ushort? month = null;
                ushort? day = null;
                ushort? hour = null;
                ushort? minute = null;
                ushort? second = null;

                // Each finer grouping also includes all of the coarser parts.
                FixedDateGroupType type = dateFilter.Type;
                // For a Day group this sets month and day and leaves hour, minute and second null;
                // for a Minute group everything up to the minute is set and the second stays null.
                if (type != FixedDateGroupType.Year)
                {
                    if (type != FixedDateGroupType.Month)
                    {
                        if (type != FixedDateGroupType.Day)
                        {
                            if (type != FixedDateGroupType.Hour)
                            {
                                if (type != FixedDateGroupType.Minute)
                                    second = (ushort)dateFilter.Value.Second;

                                minute = (ushort)dateFilter.Value.Minute;
                            }

                            hour = (ushort)dateFilter.Value.Hour;
                        }

                        day = (ushort)dateFilter.Value.Day;
                    }

                    month = (ushort)dateFilter.Value.Month;
                }

                SpreadsheetMLMain.WriteDateGroupItemElement(partManager, dateGrouping, year, month, day, hour, minute, second);
                partManager.XmlWriteManager.WriteEndElement();
            }

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the icon set and icon index kept inside the filter.
        /// </summary>
        private static void SaveIconFilter(XmlPartManagerBase partManager, IconFilter iconFilter)
        {
            SpreadsheetMLMain.WriteIconFilterElement(partManager, iconFilter.IconSetInternal, iconFilter.IconIndexInternal);
        }

        /// <summary>
        /// Writes the count, top or bottom, percent and reference value, which are the same four
        /// pieces LoadTop10Element reads back.
        /// </summary>
        private static void SaveTopOrBottomFilter(XmlPartManagerBase partManager, TopOrBottomFilter topOrBottomFilter)
        {
            SpreadsheetMLMain.WriteTop10Element(partManager, topOrBottomFilter.Value, topOrBottomFilter.IsTop, topOrBottomFilter.IsPercent, topOrBottomFilter.ReferenceValue);
            partManager.XmlWriteManager.WriteEndElement();
        }

        #endregion // SaveFilter

        #region SaveSortStateElement

        /// <summary>
        /// Writes the sortState over the sort-and-headers region with column sorting off. The sort
        /// method is written only when the settings use an alternate method and is none otherwise,
        /// followed by one sortCondition per column entry.
        /// </summary>
        private void SaveSortStateElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetTable table)
        {
            SpreadsheetMLMain.WriteSortStateElement(this, table.SortAndHeadersRegion.ToString(CellReferenceMode.A1, false, true, true), false, table.SortSettings.CaseSensitive, table.SortSettings.HasAlternateSortMethod ? XlsxUtilities.ToST_SortMethod(table.SortSettings.SortMethod) : ST_SortMethod.none);
            foreach (var kvp in table.SortSettings.SortConditions)
            {
                var column = kvp.Key;
                var sortCondition = kvp.Value;
                string listString = null;
                // Non-icon conditions still have to pass an icon set and id, so they use _3Arrows
                // and null; only icon conditions replace these values.
                ST_IconSetType iconSet = ST_IconSetType._3Arrows;
                uint? iconId = null;

                var sortCond = sortCondition as CustomListSortCondition;
                if (sortCond != null)
                    listString = sortCond.GetListString();

                var iconSortCond = sortCondition as IconSortCondition;
                if (iconSortCond != null)
                {
                    iconSet = iconSortCond.IconSetInternal;
                    iconId = iconSortCond.IconIndexInternal;
                }

                // Each condition's ref is its column's sort region, and the dxf ids come from the
                // save manager for that column, so color sorts refer to dxfs it has already
                // registered.
                SpreadsheetMLMain.WriteSortConditionElement(this, column.SortRegion.ToString(CellReferenceMode.A1, false, true, true), sortCondition.SortDirection == SortDirection.Descending, sortCondition.SortByValue, listString, saveManager.GetColumnSortConditionDxfIds(column), iconSet, iconId);
            }

            this.XmlWriteManager.WriteEndElement();
        }

        #endregion // SaveSortStateElement

        #region SaveTableColumnsElement

        /// <summary>
        /// Writes the tableColumns count and then one tableColumn per column, each with its
        /// area-format attributes and its optional calculated and totals formula children.
        /// </summary>
        private void SaveTableColumnsElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetTable table)
        {
            Workbook workbook = saveManager.Workbook;
            SpreadsheetMLMain.WriteTableColumnsElement(this, (uint)table.Columns.Count);
            foreach (var col in table.Columns)
            {
                string dataAreaStyleName;
                uint? dataAreaDxfId;
                SaveAreaFormat(saveManager, col.AreaFormats, WorksheetTableColumnArea.DataArea, out dataAreaStyleName, out dataAreaDxfId);
                string headerCellStyleName = null;
                uint? headerCellDxfId = null;

                // The header cell's style and dxf are written only when the table's header row is
                // hidden; otherwise both stay null.
                if (col.Table.IsHeaderRowVisible == false)
                    SaveAreaFormat(saveManager, col.AreaFormats, WorksheetTableColumnArea.HeaderCell, out headerCellStyleName, out headerCellDxfId);

                string totalCellStyleName;
                uint? totalCellDxfId;
                SaveAreaFormat(saveManager, col.AreaFormats, WorksheetTableColumnArea.TotalCell, out totalCellStyleName, out totalCellDxfId);

                // The totals-row function is worked out from the column, and a custom result also
                // makes the totalsRowFormula child get written below.
                var totRowFunc = workbook.GetTotalRowFunction(col);
                // Newlines in the name and totals label are written as _x000a_, so "Q1\nSales"
                // becomes "Q1_x000a_Sales"; the unique name and query table field id are written
                // as null.
                SpreadsheetMLMain.WriteTableColumnElement(this,
                    col.Id,
                    null,
                    ObjectModelCommonPartHelpers.EscapeNewLine(col.Name, "_x000a_"),
                    totRowFunc,
                    ObjectModelCommonPartHelpers.EscapeNewLine(col.TotalLabel, "_x000a_"),
                    null,
                    headerCellDxfId,
                    dataAreaDxfId,
                    totalCellDxfId,
                    headerCellStyleName,
                    dataAreaStyleName,
                    totalCellStyleName);

                if (col.ColumnFormula != null)
                {
                    // The formula is written in serializable form and flagged as an array formula
                    // when it is one, which is what ParseCT_TableFormula uses on load.
                    SpreadsheetMLMain.WriteCalculatedColumnFormulaElement(this, saveManager.GetSerializableFormula(col.ColumnFormula), col.ColumnFormula is ArrayFormula);
                    this.XmlWriteManager.WriteEndElement();
                }

                if (totRowFunc == ST_TotalsRowFunction.custom)
                {
                    SpreadsheetMLMain.WriteTotalsRowFormulaElement(this, saveManager.GetSerializableFormula(col.TotalFormula), col.TotalFormula is ArrayFormula);
                    this.XmlWriteManager.WriteEndElement();
                }

                this.XmlWriteManager.WriteEndElement(); // tableColumn
            }

            this.XmlWriteManager.WriteEndElement(); // tableColumns
        }

        #endregion // SaveTableColumnsElement

        #region SaveTableStyleInfoElement

        /// <summary>
        /// Writes the style by name together with the four display options that
        /// LoadTableStyleInfoElement reads back.
        /// </summary>
        private void SaveTableStyleInfo(WorksheetTable table)
        {
            string tableStyle;

            tableStyle = table.Style.Name;
            SpreadsheetMLMain.WriteTableStyleInfoElement(this, tableStyle, table.DisplayFirstColumnFormatting, table.DisplayLastColumnFormatting, table.DisplayBandedRows, table.DisplayBandedColumns);
            this.XmlWriteManager.WriteEndElement();
        }

        #endregion

        #region SaveAreaFormat

        /// <summary>
        /// Overload for areas without a separate border dxf; the border id is worked out but then
        /// discarded.
        /// </summary>
        private static void SaveAreaFormat<T>(WorkbookSaveManagerExcel2007 saveManager, WorksheetTableAreaFormatsCollection<T> areaFormats, T area, out string styleAttributeName, out uint? dxfIdAttributeName)
        {
            uint? borderDxfId; SaveAreaFormat<T>(saveManager, areaFormats, area, out styleAttributeName, out dxfIdAttributeName, out borderDxfId);
        }

        /// <summary>
        /// Turns an area's format into attributes: the style name when a style is found, and an id
        /// from AddDxf for each dxf found, with the border values choosing which border settings go
        /// into the border dxf. Anything not found is left null, so its attribute is left out.
        /// </summary>
        private static void SaveAreaFormat<T>(WorkbookSaveManagerExcel2007 saveManager, WorksheetTableAreaFormatsCollection<T> areaFormats, T area, out string styleAttributeName, out uint? dxfIdAttributeName, out uint? borderDxfIdAttributeName, params CellFormatValue[] borderValues)
        {
            // Set initial styleAttribute value.
            styleAttributeName = null;

            // Obtain the dxf id for the value.
            dxfIdAttributeName = null;
            borderDxfIdAttributeName = null;

            WorkbookStyle foundStyle;
            WorksheetCellFormatData foundDxf;
            WorksheetCellFormatData borderDxf;
            saveManager.GetAreaFormatInfo<T>(areaFormats, area, out foundStyle, out foundDxf, out borderDxf, borderValues);

            // Set the values if applicable.
            if (foundStyle != null)
            {
                styleAttributeName = foundStyle.Name;
            }
            if (foundDxf != null)
            {
                dxfIdAttributeName = saveManager.AddDxf(foundDxf);
            }
            if (borderDxf != null)
            {
                borderDxfIdAttributeName = saveManager.AddDxf(borderDxf);
            }
        }

        #endregion

        #endregion // Save Methods
        #endregion // Private Methods

        #endregion

        #region Tables

        /// <summary>
        /// Holds the filters and sort conditions read inside one table element until the table's
        /// columns exist, then attaches them in OnLoaded.
        /// </summary>
        private class TableContext
        {
            private readonly WorksheetTable _table;
            private Dictionary<int, Filter> _columnFilters;
            private List<KeyValuePair<short, SortCondition>> _columnSortConditions;

            public TableContext(WorksheetTable table)
            {
                _table = table;
            }

            /// <summary>
            /// Filters are keyed by column position; a second filterColumn with the same colId
            /// replaces the first, and a null filter is never stored.
            /// </summary>
            public void AddFilter(int columnIdex, Filter filter)
            {
                if (filter == null)
                    return;

                if (_columnFilters == null)
                    _columnFilters = new Dictionary<int, Filter>();

                _columnFilters[columnIdex] = filter;
            }

            /// <summary>
            /// Sort conditions are kept as a list in document order and keyed by worksheet column
            /// index, so duplicates are all kept and added in order.
            /// </summary>
            public void AddSortCondition(short columnIndex, SortCondition sortCondition)
            {
                if (_columnSortConditions == null)
                    _columnSortConditions = new List<KeyValuePair<short, SortCondition>>();

                _columnSortConditions.Add(new KeyValuePair<short, SortCondition>(columnIndex, sortCondition));
            }

            /// <summary>
            /// Filters whose position lies outside the column list are skipped; the others get
            /// their owner set before they are assigned. Each sort condition's worksheet column is
            /// made relative to the table's first column: a table starting at column index 2 with a
            /// condition on column index 4 gives position 2, the third column, while position -1 or
            /// one past the end is skipped.
            /// </summary>
            public void OnLoaded()
            {
                if (_columnFilters != null)
                {
                    foreach (var kvp in _columnFilters)
                    {
                        var index = kvp.Key;
                        if (index >= 0 && _table.Columns.Count > index)
                        {
                            var column = _table.Columns[index];

                            if (column != null)
                            {
                                var filter = kvp.Value;
                                filter.SetOwner(column);
                                column.Filter = filter;
                            }
                        } // else colId is outside of table columns range -- ignore
                    }
                }

                if (_columnSortConditions != null)
                {
                    foreach (var kvp in _columnSortConditions)
                    {
                        var columnIndex = kvp.Key;

                        var tableAddress = _table.WholeTableAddress;
                        var colIndex = columnIndex - tableAddress.FirstColumnIndex;
                        if (colIndex >= 0 && _table.Columns.Count > colIndex)
                        {
                            var col = _table.Columns[colIndex];
                            _table.SortSettings.SortConditions.Add(col, kvp.Value);
                        } // else columnIndex is outside of table columns range -- ignore
                    }
                }
            }
        }

        /// <summary>
        /// Gathers at most two conditions for one customFilters group, in the order they are read.
        /// </summary>
        internal class CustomFilterContext
        {
            private readonly ConditionalOperator conditionalOperator;
            private CustomFilterCondition condition1;
            private CustomFilterCondition condition2;

            public CustomFilterContext(ConditionalOperator conditionalOperator)
            {
                this.conditionalOperator = conditionalOperator;
            }

            /// <summary>
            /// The first condition fills the first slot and the second fills the next; any further
            /// conditions are dropped.
            /// </summary>
            public void AddCondition(CustomFilterCondition condition)
            {
                if (condition1 == null)
                    condition1 = condition;
                else if (condition2 == null)
                    condition2 = condition;
            }

            /// <summary>
            /// Returns null when no condition was added; otherwise the second condition may still
            /// be null. The owner is left null until OnLoaded sets it.
            /// </summary>
            public CustomFilter CreateFilter()
            {
                if (condition1 == null && condition2 == null)
                    return null;

                return new CustomFilter(null, condition1, condition2, conditionalOperator);
            }
        }

        /// <summary>
        /// Carries one filterColumn's position and the filter its child handler built. Each filter
        /// handler replaces Filter, so the last filter child read wins.
        /// </summary>
        internal class FilterColumnElementContext
        {
            public FilterColumnElementContext(int columnIndex)
            {
                this.ColumnIndex = columnIndex;
            }

            public int ColumnIndex { get; private set; }

            public Filter Filter { get; set; }
        }

        #endregion
    }
}
