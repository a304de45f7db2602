/*
 * Collects everything the format-specific writers need before a workbook is written: fonts,
 * differential formats (dxfs), shared strings, shape and object ids, per-sheet and per-row
 * serialization caches, and the workbook and worksheet references that formulas use. Save first
 * verifies row thicknesses and tells the string table and cell formats that saving starts. It then
 * runs, inside Async.Try, optional recalculation, InitializeCellFormats, InitStrings, table
 * styles, each sheet, shapes and references in that order, and finally the abstract SaveCore; the
 * second delegate calls OnSaved on both. A save filter taken from the options decides which
 * sheets, rows and merged regions take part. Subclasses supply format indexes, the shape-id policy
 * and SaveCore, and they read the collected state through the public getters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;
using Infragistics.Documents.Excel.Sorting;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// Manages shared state between the different options available for saving a workbook.
	/// </summary>
	internal abstract class WorkbookSaveManager : 
		WorkbookSerializationManager,
		IColorFilterVisitor<bool, WorksheetCellFormatData>
	{
		#region Constants

		/// <summary>
		/// Prefix of the hidden names given to chartEx series formulas.
		/// GetHiddenNamedReferenceTable reads the number after it so that new names continue the
		/// sequence; for example, an existing "_xlchart.v1.4" makes the next new name
		/// "_xlchart.v1.5".
		/// </summary>
		private const string CHARTEX_NAMED_REF_PREFIX = "_xlchart.v1.";

		#endregion Constants

		#region Member Variables

		/// <summary>
		/// Column blocks that InitWorksheetColumnBlock found next to a hidden block with a deeper
		/// outline level; DoesColumnBlockHaveCollapseIndicator reads this set.
		/// </summary>
		private readonly HashSet<WorksheetColumnBlock> _columnBlocksWithCollapseIndicators;
		/// <summary>
		/// Dxf index for each table column whose sort condition is a color sort; only
		/// _tableColumnColorSortVisitor writes here.
		/// </summary>
		private readonly Dictionary<WorksheetTableColumn, uint> _columnSortConditionDxfIds;
		/// <summary>
		/// Maps resolved font data to its position in Fonts so that AddFont gives equal fonts one
		/// shared index.
		/// </summary>
		private readonly Dictionary<WorkbookFontData, UInt16> _fontIndexHash;
		/// <summary>
		/// Set once by InitShapes to the shape id counter's value after the last sheet.
		/// </summary>
		private uint _maxShapeId;
		/// <summary>
		/// Original shape to the shape actually written after PrepareShapeForSerialization; shapes
		/// that were dropped have no entry.
		/// </summary>
		private readonly Dictionary<WorksheetShape, WorksheetShape> _resolvedShapeMap;
		/// <summary>
		/// Only rows that have data get an entry, either from InitWorksheetRow or from the second
		/// row pass in InitWorksheet.
		/// </summary>
		private readonly Dictionary<WorksheetRow, WorksheetRowSerializationCache> _rowSerializationCaches;
		/// <summary>
		/// Keyed by StringBuilder, which does not override Equals, so each builder instance gets
		/// its own entry even when two builders hold the same text.
		/// </summary>
		private readonly Dictionary<StringBuilder, int> _stringBuilderToSharedStringIndexMap;
		/// <summary>
		/// Cache for GetSharedStringIndex, so that a repeated element is resolved against the
		/// tables only once.
		/// </summary>
		private readonly Dictionary<StringElement, int> _stringElementToSharedStringIndexMap;
		/// <summary>
		/// Exposed through StyleFormatXfIds; nothing in this class writes it.
		/// </summary>
		private readonly Dictionary<WorkbookStyle, UInt16> _styleFormatXfIds;
		/// <summary>
		/// Strings that cells need but the workbook's table lacks. GetSharedStrings yields them
		/// after the workbook's table, so an entry's index is the workbook count plus its position
		/// here.
		/// </summary>
		private readonly List<StringElement> _supplementalSharedStringTable;
		/// <summary>
		/// Per table style, the area-to-dxf index map. SortedList keeps the areas ordered by key.
		/// </summary>
		private readonly Dictionary<WorksheetTableStyle, SortedList<WorksheetTableStyleArea, uint>> _tableStyleAreaDxfIds;
		/// <summary>
		/// Counts every use of a string, not distinct strings; InitStrings adds reference counts
		/// and each string cell adds one.
		/// </summary>
		private uint _totalStringsUsedInDocument;
		/// <summary>
		/// Raised by InitShapesHelper when any shape or chart survives preparation; InitWorksheet
		/// also raises _workbookHasShapes for cell comments.
		/// </summary>
		private bool _workbookHasCharts,
		             _workbookHasShapes;

		/// <summary>
		/// Filled by InitWorksheet and InitChartsheet. GetSheetSerializationCache throws for a
		/// sheet that has no entry here.
		/// </summary>
		private readonly Dictionary<Sheet, SheetSerializationCache> _sheetSerializationCaches;
		/// <summary>
		/// Taken from the save filter once, in the constructor.
		/// </summary>
		private readonly IList<Sheet> _sheets;
		private readonly WorkbookSaveFilter _saveFilter;

		/// <summary>
		/// One visitor shared by every table column, with both flags true, writing into
		/// _columnSortConditionDxfIds.
		/// </summary>
		private readonly ColorSortConditionVisitorProxy<WorksheetTableColumn> _tableColumnColorSortVisitor;

		/// <summary>
		/// Formula of a chartEx series part mapped to the hidden name that stands for it; filled by
		/// InitChartExNamedReferences.
		/// </summary>
		internal readonly Dictionary<Formula, string> ChartExNamedReferenceMap;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// The filter is resolved from the options before _sheets is taken from it, and the shared
		/// table-column visitor needs the dictionary created above it.
		/// </summary>
		protected WorkbookSaveManager(Workbook workbook, string filePath, WorkbookSaveOptions saveOptions = null )
			: base(workbook, filePath)
		{
			_columnBlocksWithCollapseIndicators = new HashSet<WorksheetColumnBlock>();
			_columnSortConditionDxfIds = new Dictionary<WorksheetTableColumn, uint>();
			_fontIndexHash = new Dictionary<WorkbookFontData, UInt16>();
			_resolvedShapeMap = new Dictionary<WorksheetShape, WorksheetShape>();
			_rowSerializationCaches = new Dictionary<WorksheetRow, WorksheetRowSerializationCache>();
			_stringBuilderToSharedStringIndexMap = new Dictionary<StringBuilder, int>();
			_stringElementToSharedStringIndexMap = new Dictionary<StringElement, int>();
			_styleFormatXfIds = new Dictionary<WorkbookStyle, UInt16>();
			_supplementalSharedStringTable = new List<StringElement>();
			_tableStyleAreaDxfIds = new Dictionary<WorksheetTableStyle, SortedList<WorksheetTableStyleArea, uint>>();

			_sheetSerializationCaches = new Dictionary<Sheet, SheetSerializationCache>();
			_saveFilter = WorkbookSaveOptions.GetFilter(saveOptions);
			_sheets = _saveFilter.GetSheets(workbook);

			_tableColumnColorSortVisitor = new ColorSortConditionVisitorProxy<WorksheetTableColumn>(
				this, true, true, _columnSortConditionDxfIds);

			this.ChartExNamedReferenceMap = new Dictionary<Formula, string>();
		}

		#endregion Constructor

		#region Base Class Overrides

		#region IColorFilterVisitor<bool,WorksheetCellFormatData> Members
		/// <summary>
		/// Builds a new differential format whose fill is the filter's fill resolved against the
		/// workbook. The format is not added to Dxfs here, and the bool argument is ignored.
		/// </summary>
		WorksheetCellFormatData IColorFilterVisitor<bool, WorksheetCellFormatData>.VisitFillFilter(FillFilter value, bool argument)
		{
			WorksheetCellFormatData cellFormat = this.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);
			cellFormat.IsForFillOrSortCondition = true;
			cellFormat.Fill = value.Fill.ToResolvedColorFill(this.Workbook);

			return cellFormat;
		}

		/// <summary>
		/// A font color filter is stored as a solid fill: the pattern color is the resolved font
		/// color and the background is white.
		/// </summary>
		WorksheetCellFormatData IColorFilterVisitor<bool, WorksheetCellFormatData>.VisitFontColorFilter(FontColorFilter value, bool argument)
		{
			WorksheetCellFormatData cellFormat = this.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);
			cellFormat.IsForFillOrSortCondition = true;
			System.Drawing.Color fontColor = value.FontColorInfo.GetResolvedColorInternal(this.Workbook, true, false);



			cellFormat.Fill = new CellFillPattern(new WorkbookColorInfo(fontColor), new WorkbookColorInfo(ColorsInternal.White), FillPatternStyle.Solid, null, true);

			return cellFormat;
		}
		#endregion 
		#endregion Base Class Overrides

		#region Methods

		#region Public Methods

		#region AddDxf

		/// <summary>
		/// Appends the format with no deduplication, so adding the same format twice yields two
		/// indexes. The index is the count before the add; with 3 dxfs present, the next one gets
		/// 3.
		/// </summary>
		public uint AddDxf(WorksheetCellFormatData dxf)
		{
			var dxfs = this.Dxfs;
			uint index = (uint)dxfs.Count;
			dxfs.Add(dxf);
			return index;
		}
		#endregion 

		#region AddFont

		/// <summary>
		/// Resolves the proxy's font against the defaults resolver and reuses an existing index for
		/// equal font data; otherwise the font is appended. Either way the index is stored on the
		/// proxy's SaveIndex. If Fonts already holds 4 fonts, a new distinct font gets index 4.
		/// </summary>
		public void AddFont(WorkbookFontProxy fontProxy, IWorkbookFontDefaultsResolver defaultsResolver)
		{
			var font = fontProxy.Element.ResolvedFontData(defaultsResolver);
			UInt16 index;
			if (_fontIndexHash.TryGetValue(font, out index) == false)
			{
				index = (UInt16)Fonts.Count;
				Fonts.Add(font);
				_fontIndexHash.Add(font, index);
			}

			fontProxy.SaveIndex = index;
		}
		#endregion 

		#region CreateDxf
		/// <summary>
		/// Creates a dxf for the specified <see cref="IColorFilter"/> and returns it.
		/// </summary>
		/// <param name="colorFilter">The color filter.</param>
		/// <returns></returns>
		public WorksheetCellFormatData CreateDxf(IColorFilter colorFilter)
		{
			// Double dispatch: the filter calls back into VisitFillFilter or VisitFontColorFilter
			// on this class; the false argument is not used.
			return colorFilter.Accept(this, false);
		}
		#endregion 

		#region DoesColumnBlockHaveCollapseIndicator
		public bool DoesColumnBlockHaveCollapseIndicator(WorksheetColumnBlock columnBlock)
		{
			return _columnBlocksWithCollapseIndicators.Contains(columnBlock);
		}
		#endregion 

		#region GetAreaFormatInfo
		/// <summary>
		/// Convenience overload without border values, so borderDxf stays null and the stored
		/// format is not cloned.
		/// </summary>
		public void GetAreaFormatInfo<T>(WorksheetTableAreaFormatsCollection<T> areaFormats, T area,
			out WorkbookStyle style, out WorksheetCellFormatData dxf)
		{
			WorksheetCellFormatData borderDxf;
			this.GetAreaFormatInfo(areaFormats, area, out style, out dxf, out borderDxf);
		}

		/// <summary>
		/// Splits a table area's format into its style, a dxf for everything else, and optionally a
		/// separate dxf holding only the listed values. Any output stays null when the area has no
		/// format or when that part turns out empty.
		/// </summary>
		public void GetAreaFormatInfo<T>(WorksheetTableAreaFormatsCollection<T> areaFormats, T area,
			out WorkbookStyle style, out WorksheetCellFormatData dxf, out WorksheetCellFormatData borderDxf,
			params CellFormatValue[] borderValues)
		{
			style = null;
			dxf = null;
			borderDxf = null;

			var formatProxy = areaFormats.TryGetFormatProxy(area);
			if (formatProxy == null)
				return;

			var cellFormat = formatProxy.Element;

			style = cellFormat.Style;

			if (borderValues.Length != 0)
			{
				// The clone keeps ResetValue below from changing the format stored in areaFormats.
				cellFormat = cellFormat.CloneInternal();

				borderDxf = Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);

				// Each listed value is copied into borderDxf and then reset in the clone, so it
				// ends up in exactly one of the two dxfs.
				int count = borderValues.Length;
				for (int i = 0; i < count; i++)
				{
					CellFormatValue borderValue = borderValues[i];
					Utilities.CopyCellFormatValue(cellFormat, borderDxf, borderValue);
					cellFormat.ResetValue(borderValue);
				}

				if (borderDxf.IsEmpty)
					borderDxf = null;

				// Once no border property is left on the clone, the apply-border flag is cleared
				// so that dxf no longer claims border formatting.
				if (!cellFormat.IsAnyBorderPropertySet())
					cellFormat.FormatOptions &= ~WorksheetCellFormatOptions.ApplyBorderFormatting;
			}

			// Without border values, dxf is the stored element itself rather than a copy, so
			// callers must not change it.
			if (!cellFormat.IsEmpty)
				dxf = cellFormat;
		}
		#endregion 

		#region GetCellFormatIndex

		public abstract UInt16 GetCellFormatIndex(WorksheetCellFormatData cellFormat);

		#endregion 

		#region GetColumnSortConditionDxfIds

		/// <summary>
		/// Returns null for a column with no color sort condition, because only color sort
		/// conditions add entries.
		/// </summary>
		public uint? GetColumnSortConditionDxfIds(WorksheetTableColumn column)
		{
			uint value;
			if (_columnSortConditionDxfIds.TryGetValue(column, out value))
				return value;

			return null;
		}
		#endregion 

		#region GetMergedCellRegions

		public IEnumerable<WorksheetMergedCellsRegion> GetMergedCellRegions(Worksheet worksheet)
		{
			return _saveFilter.GetMergedCells( worksheet );
		}
		#endregion 

		#region GetResolvedShape

		/// <summary>
		/// Returns null for a shape that InitShapes never recorded, including a group that
		/// preparation dropped.
		/// </summary>
		public WorksheetShape GetResolvedShape(WorksheetShape shape)
		{
			_resolvedShapeMap.TryGetValue(shape, out WorksheetShape value);

			return value;
		}

		#endregion 

		#region GetRowsToSave

		/// <summary>
		/// forceRowAllocation is passed on to the filter; InitWorksheet sets it when the default
		/// hidden state of rows changes.
		/// </summary>
		internal IEnumerable<WorksheetRow> GetRowsToSave(Worksheet worksheet, bool forceRowAllocation = false)
		{
			return _saveFilter.GetRows( worksheet, forceRowAllocation );
		}
		#endregion 

		#region GetSerializationCache

		/// <summary>
		/// The cast holds for worksheets because InitWorksheet always stores a
		/// WorksheetSerializationCache for them.
		/// </summary>
		public WorksheetSerializationCache GetSerializationCache(Worksheet worksheet)
		{
			return (WorksheetSerializationCache)this.GetSheetSerializationCache(worksheet);
		}

		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException for a sheet that Save did not
		/// initialize, such as one outside Sheets.
		/// </summary>
		public SheetSerializationCache GetSheetSerializationCache(Sheet sheet)
		{
			return _sheetSerializationCaches[sheet];
		}

		/// <summary>
		/// Null means the row has no data and needs no row record.
		/// </summary>
		public WorksheetRowSerializationCache GetSerializationCache(WorksheetRow row)
		{
			WorksheetRowSerializationCache cache;
			_rowSerializationCaches.TryGetValue(row, out cache);

			return cache;
		}
		#endregion 

		#region GetSerializableCellValue
		/// <summary>
		/// Gives the value to write for one cell. A cell inside a merged region but not at its
		/// top-left gets null, so only the anchor carries a value: for region B2:C3, cell C2 yields
		/// null. With getCalculatedFormulaValues, cells that use calculation return the calculated
		/// value instead of the raw value.
		/// </summary>
		public object GetSerializableCellValue(WorksheetRow row, CellDataContext cellDataContext, bool getCalculatedFormulaValues = false)
		{
			var columnIndex = cellDataContext.ColumnIndex;

			WorksheetMergedCellsRegion mergedCellsRegion = row.GetCellAssociatedMergedCellsRegionInternal(columnIndex);
			if (mergedCellsRegion != null)
			{
				if (row.Index != mergedCellsRegion.FirstRow || columnIndex != mergedCellsRegion.FirstColumnInternal)
					return null;
			}

			var cellBlock = cellDataContext.CellBlock;
			if (cellBlock == null)
				return null;

			if (getCalculatedFormulaValues &&
				cellBlock.DoesCellUseCalculations(cellDataContext.DataType, cellDataContext.CellValue))
			{
				return GetSerializableCellValue(cellBlock.GetCalculatedValue(row, columnIndex, true));
			}

			return GetSerializableCellValue(cellBlock.GetCellValueRaw(row, columnIndex, this, cellDataContext.DataType, cellDataContext.CellValue));
		}

		/// <summary>
		/// A circularity error is written as 0.0; every other value passes through unchanged.
		/// </summary>
		static object GetSerializableCellValue(object cellValue)
		{
			if (cellValue == ErrorValue.Circularity) 
			{
				return 0.0d;
			}

			return cellValue;
		}
		#endregion 

		#region GetSharedStrings

		/// <summary>
		/// The order matches how indexes are handed out: first the workbook table, then the
		/// supplemental strings in the order they were added.
		/// </summary>
		public IEnumerable<StringElement> GetSharedStrings()
		{
			foreach (var stringElement in this.Workbook.SharedStringTable)
				yield return stringElement;

			// Save the strings that were added to the workbook's shared string table
			// on a per-cell basis.
			foreach (var stringElement in _supplementalSharedStringTable)
				yield return stringElement;
		}
		#endregion 

		#region GetStyleFormatIndex

		public abstract UInt16 GetStyleFormatIndex(WorkbookStyle style);

		#endregion 

		#region GetTableStyleDxfIds
		/// <summary>
		/// Creates and stores an empty list on first use, so the result is never null.
		/// </summary>
		public SortedList<WorksheetTableStyleArea, uint> GetTableStyleDxfIds(WorksheetTableStyle tableStyle)
		{
			SortedList<WorksheetTableStyleArea, uint> area;
			if (!_tableStyleAreaDxfIds.TryGetValue(tableStyle, out area))
			{
				area = new SortedList<WorksheetTableStyleArea, uint>();
				_tableStyleAreaDxfIds[tableStyle] = area;
			}

			return area;
		}
		#endregion 

		#region HasMergedCellRegions
		/// <summary>
		/// Checks the cheap worksheet flag first; the filter may still exclude every region, which
		/// makes the answer false.
		/// </summary>
		public bool HasMergedCellRegions(Worksheet worksheet)
		{
			if (!worksheet.HasMergedCellRegions)
				return false;

			return _saveFilter.GetMergedCells(worksheet).Any();
		}
		#endregion 

		#region InitializeCellFormats

		public abstract void InitializeCellFormats();

		#endregion 

		#region Save
		/// <summary>
		/// Runs the whole save. The preparation before Async.Try covers every worksheet of the
		/// workbook, not only those in Sheets.
		/// </summary>
		public WorkItem Save()
		{
			var workbook = this.Workbook;

			foreach (var worksheet in workbook.Worksheets)
			{
				foreach (var row in this.GetRowsToSave(worksheet))
				{
					// Verify the row thicknesses once so the rows to save report correct info.
					row.VerifyThicknesses();
				}
			}

			// Finalize the state of the shared string table.
			workbook.SharedStringTable.OnSaving(false);

			// Finalize the state of the cell formats.
			workbook.CellFormats.OnSaving(true);

			// The order inside the delegate matters: InitSheet creates the caches and comment
			// lists that InitShapes reads, InitReferences walks every formula once all names
			// exist, and SaveCore runs only after every table is complete.
			return Async.Try(() =>
			{
				// Recalculation happens only in manual mode, and only when RecalculateBeforeSave
				// is set.
				if (Workbook.CalculationMode == CalculationMode.Manual && Workbook.RecalculateBeforeSave)
					Workbook.Recalculate();

				this.InitializeCellFormats();
				this.InitStrings();

				// Cached colors for tablestyles must be initialized before sheets
				Utilities.ForEach(Workbook.CustomTableStyles, this.InitWorksheetTableStyle);

				Utilities.ForEach(this.Sheets, this.InitSheet);

				// Make sure a worksheet reference exists for each worksheet when the workbook has charts.
				if (_workbookHasCharts)
					foreach (var sheet in this.Sheets)
						if (sheet.Type == SheetType.Worksheet)
							Workbook.CurrentWorkbookReference.GetWorksheetReference(sheet.Name, null);

				this.InitShapes();
				this.InitReferences();

				return this.SaveCore();
			}, () =>
			{
				// Notify the workbook that we're done saving.
				Workbook.SharedStringTable.OnSaved();

				Workbook.CellFormats.OnSaved();
			});
		}
		#endregion 

		#region SeparateHyperlinkInfo
		/// <summary>
		/// Splits a hyperlink into target, location and display text. Missing display text falls
		/// back to the source cell's text, or to the text of a region's top-left cell.
		/// </summary>
		public static void SeparateHyperlinkInfo(WorksheetHyperlink hyperlink, out string targetAddress, out string location, out string displayValue)
		{
			displayValue = hyperlink.DisplayText;

			if (displayValue == null)
			{
				if (hyperlink.SourceCell != null)
					displayValue = hyperlink.SourceCell.GetText(TextFormatMode.IgnoreCellWidth);
				else
					displayValue = hyperlink.SourceRegion.TopRow.GetCellTextInternal(hyperlink.SourceRegion.FirstColumnInternal, TextFormatMode.IgnoreCellWidth);
			}

			var baseAddress = hyperlink.TargetAddress;

			// For a string target with a '#', the text before it is the target and the text after
			// it is the location. "report.xlsx#Sheet1!A1" gives "report.xlsx" and "Sheet1!A1".
			if (hyperlink.Target is string && !hyperlink.IsInvalidTargetLocation)
			{
				int index = baseAddress.IndexOf('#');

				if (0 <= index)
				{
					targetAddress = baseAddress.Substring(0, index);
					location = baseAddress.Substring(index + 1);

					var workbook = hyperlink.Worksheet == null ? null : hyperlink.Worksheet.Workbook;
					Formula formula;
					// The location is kept only if "=" plus the location parses as a formula. When
					// there is no workbook or the location is empty, the split is kept without
					// this check.
					if (workbook != null && !string.IsNullOrEmpty(location) &&
						!Formula.TryParse("=" + location, CellReferenceMode.A1,
							workbook.CurrentFormat,
							workbook.CultureResolved,
							out formula))
					{
						// If the string wasn't a valid formula, we need to use the entire address as is.
						targetAddress = baseAddress;
						location = null;
					}
				}
				else
				{
					targetAddress = baseAddress;
					location = null;
				}
			}
			else
			{
				// A non-string target, or one flagged as an invalid location, puts the whole
				// address into location and leaves the target null.
				targetAddress = null;
				location = baseAddress;
			}
		}
		#endregion 

		#endregion Public Methods

		#region Protected Methods

		#region GetFilterButtonShapes

		/// <summary>
		/// The shapes of the file that show the drop-down buttons of the worksheet's filter region (none unless the
		/// format keeps them as shapes).
		/// </summary>
		internal virtual IList<WorksheetShape> GetFilterButtonShapes(Worksheet worksheet)
		{
			// A new empty array on every call, so the filter-button pass in InitShapes assigns no
			// ids in this class.
			return new WorksheetShape[0];
		}
		#endregion // GetFilterButtonShapes

		#region InitImageShape

		/// <summary>
		/// Called for each image shape found by InitImagesFromShapes, including shapes inside
		/// groups; it does nothing here.
		/// </summary>
		protected virtual void InitImageShape(IWorksheetImage imageShape){}
		#endregion // InitImageShape

		#region PrepareShapeForSerialization
		/// <summary>
		/// Collapses groups before writing. Children are prepared recursively. A group with no
		/// surviving child becomes null and is dropped, a group with exactly one survivor is
		/// replaced by that child, and a group with two or more is kept as is. For example, a group
		/// of [an empty group, a picture] becomes the picture. Other shapes pass through unchanged.
		/// </summary>
		protected virtual void PrepareShapeForSerialization(ref WorksheetShape shape)
		{
			var group = shape as WorksheetShapeGroup;
			if (group == null)
				return;

			int shapesThatShouldBeSerialized = 0;
			WorksheetShape shapeToSerialize = null;

			int count = group.Shapes.Count;
			for (int i = 0; i < count; i++)
			{
				var subShape = group.Shapes[i];
				// subShape is a local copy, so a replacement is not written back into
				// group.Shapes.
				this.PrepareShapeForSerialization(ref subShape);

				if (subShape != null)
				{
					shapesThatShouldBeSerialized++;
					if (shapeToSerialize == null)
						shapeToSerialize = subShape;

					// Two survivors already decide that the group is kept, so the remaining
					// children are not prepared here.
					if (shapesThatShouldBeSerialized > 1)
						break;
				}
			}

			if (shapesThatShouldBeSerialized == 0)
			{
				shape = null;
				return;
			}

			if (shapesThatShouldBeSerialized == 1)
			{
				shape = shapeToSerialize;
				return;
			}
		}
		#endregion 
		
		#region InitializeConditionalFormatting
		/// <summary>
		/// Hook called near the end of InitWorksheet; it does nothing here.
		/// </summary>
		protected virtual void InitializeConditionalFormatting(Worksheet worksheet)
		{
		}
		#endregion 

		#region InitializeSparklineGroups
		/// <summary>
		/// Hook called right after InitializeConditionalFormatting; it does nothing here.
		/// </summary>
		protected virtual void InitializeSparklineGroups(Worksheet worksheet)
		{
		}
		#endregion 

		#region SaveCore
		/// <summary>
		/// Called last within Save's delegate, after every init step has filled the shared state.
		/// </summary>
		protected abstract WorkItem SaveCore();
		#endregion 

		#endregion Protected Methods

		#region Private Methods

		#region AssignObjId
		/// <summary>
		/// Populates the shape's object records, then gives it the current object id. Shapes
		/// without a Cmo, and OLE unknown shapes, get no id and do not consume one.
		/// </summary>
		private void AssignObjId(WorksheetShape shape, ref UInt16 nextObjId)
		{
			shape.PopulateObjRecords();

			if (shape.Obj.Cmo == null)
				return;

			var unknownShape = shape as UnknownShape;
			if (unknownShape != null && unknownShape.IsOleShape)
				return;

			shape.Obj.Cmo.Id = nextObjId;

			if (shape.DrawingProperties1 != null)
			{
				var count = shape.DrawingProperties1.Count;
				for (var i = 0; i < count; i++)
				{
					var property = shape.DrawingProperties1[i];
					// The BLIP picture id property receives the same number as the object id.
					if (property.PropertyType == PropertyType.BLIPPictureId)
					{
						property.Value = (uint)nextObjId;
						break;
					}
				}
			}

			// Workbook.GetNextObjId moves the shared counter on, ready for the next shape.
			this.Workbook.GetNextObjId(ref nextObjId);
		}
		#endregion 

		#region GetHiddenNamedReferenceTable
		/// <summary>
		/// Maps each hidden name's formula to that name. The first name seen for a formula wins,
		/// and empty names are skipped. Also returns the highest number N found in names of the
		/// form prefix+N, or -1 if there is none; "_xlchart.v1.7" gives 7, while "_xlchart.v1.x" is
		/// ignored.
		/// </summary>
		static private Dictionary<Formula, string> GetHiddenNamedReferenceTable(Workbook wb, out int lastNumberUsed)
		{
			lastNumberUsed = -1;
			var ch = new Dictionary<Formula, string>();

			foreach (var item in wb.HiddenNamedReferences)
			{
				string name = item.Name;

				if (false == string.IsNullOrEmpty(name))
				{
					string value = null;

					if (false == ch.TryGetValue(item.FormulaInternal, out value))
						ch.Add(item.FormulaInternal, name);

					int index;
					if (name.Length < CHARTEX_NAMED_REF_PREFIX.Length)
						index = -1;
					else
						index = name.IndexOf(CHARTEX_NAMED_REF_PREFIX);

					// Only names that start with the prefix count, not names that contain it
					// later.
					if (index == 0)
					{
						string substr = name.Substring(CHARTEX_NAMED_REF_PREFIX.Length);
						int num;
						if (Int32.TryParse(substr, out num))
							lastNumberUsed = Math.Max(lastNumberUsed, num);
					}
				}
			}

			return ch;
		}
		#endregion GetHiddenNamedReferenceTable

		#region InitFormattedText

		/// <summary>
		/// Registers the font of every formatting run in every paragraph, resolving defaults
		/// through the given resolver.
		/// </summary>
		private void InitFormattedText(FormattedText formattedText, IWorkbookFontDefaultsResolver fontDefaultsResolver)
		{
			var workbook = this.Workbook;

			foreach (var paragraph in formattedText.Paragraphs)
			{
				foreach (var formattingRun in paragraph.GetFormattingRuns(workbook))
					AddFont(formattingRun.GetFontInternal(workbook), fontDefaultsResolver);
			}
		}
		#endregion 

		#region InitImagesFromShapes

		/// <summary>
		/// Walks the shape tree; groups are only descended into and are never passed to
		/// InitImageShape themselves.
		/// </summary>
		private void InitImagesFromShapes(WorksheetShapeCollection shapes)
		{
			if (shapes == null)
				return;

			foreach (var shape in shapes)
			{
				var group = shape as WorksheetShapeGroupBase;
				if (group != null)
					InitImagesFromShapes(group.Shapes);
				else
				{
					IWorksheetImage wsImage = shape as IWorksheetImage;
					if (wsImage != null)
						InitImageShape(wsImage);
				}
			}
		}
		#endregion 

		#region InitNamedReferences
		/// <summary>
		/// Rebuilds the current workbook reference's named references from scratch. The order is
		/// macro names from shapes, new chartEx names, the workbook's names, its hidden names, then
		/// custom-view names.
		/// </summary>
		private void InitNamedReferences()
		{
			Workbook wb = this.Workbook;
			wb.CurrentWorkbookReference.ClearNamedReferences();

			foreach (var ws in this.Sheets)
			{
				this.InitShapeMacroNamedReferences(ws.ShapesInternal);
			}

			// Must run before the hidden-name loop below, because the names it creates are added
			// to HiddenNamedReferences and are picked up there.
			InitChartExNamedReferences();

			if (this.Workbook.HasNamedReferences)
				foreach (NamedReference namedRef in wb.NamedReferences)
					this.Workbook.CurrentWorkbookReference.AddNamedReference(namedRef);

			if (wb.HasHiddenNamedReferences)
				foreach (var r in wb.HiddenNamedReferences)
					this.Workbook.CurrentWorkbookReference.AddNamedReference(r);

			// We need to add references to the print titles that could exist on a worksheet  
			// with a custom view applied to it
			if (wb.HasCustomViews)
				Utilities.ForEach(wb.CustomViews, this.InitNamedReferencesFromCustomView);
		}
		#endregion // InitNamedReferences
		#region InitNamedReferencesFromCustomView
		/// <summary>
		/// For each worksheet, adds the names a custom view needs: hidden columns and rows when the
		/// view saves them, and print titles and print areas when it saves print options.
		/// </summary>
		private void InitNamedReferencesFromCustomView(CustomView customView)
		{
			if (!customView.SaveHiddenRowsAndColumns && !customView.SavePrintOptions)
				return;

            foreach (var sheet in Sheets)
			{
			    if (sheet.Type != SheetType.Worksheet)
			        continue;

			    var worksheet = (Worksheet)sheet;

			    if (customView.SaveHiddenRowsAndColumns)
			    {
			        HiddenColumnCollection hiddenCols;
			        NamedReference ref1;
			        hiddenCols = customView.GetHiddenColumns(worksheet, false);
			        if (hiddenCols != null)
			        {
			            ref1 = hiddenCols.CreateNamedReference();
			            if (ref1 != null)
			                this.Workbook.CurrentWorkbookReference.AddNamedReference(ref1);
			        }

			        HiddenRowCollection hiddenRows = customView.GetHiddenRows(worksheet, false);
			        if (hiddenRows != null)
			        {
			            NamedReference ref2 = hiddenRows.CreateNamedReference();
			            if (ref2 != null)
			                this.Workbook.CurrentWorkbookReference.AddNamedReference(ref2);
			        }
			    }

			    if (customView.SavePrintOptions)
			    {
			        var printOptions = customView.GetPrintOptions(worksheet, false);
			        if (printOptions != null)
			        {
			            if (printOptions.ColumnsToRepeatAtLeft != null || printOptions.RowsToRepeatAtTop != null)
			            {
			                // The view id is formatted with hyphens, then hyphens become
			                // underscores and letters are upper-cased, so an id part "ab-cd"
			                // becomes "AB_CD" inside "Z_..._.wvu.PrintTitles".
			                string name = string.Format(CultureInfo.InvariantCulture,
			                    "Z_{0}_.wvu.PrintTitles",
			                    customView.Id.ToString("D").Replace("-", "_").ToUpper(CultureInfo.InvariantCulture));
			                NamedReference printTitlesRef = null;
			                bool isNewRef;
			                // printTitlesRef is filled through the ref parameter; the next lines
			                // rely on it being set, mark it hidden and register it.
			                printOptions.UpdatePrintTitlesNamedReference(this.Workbook, name, false, ref printTitlesRef,
			                    out isNewRef);
			                printTitlesRef.Hidden = true;
			                this.Workbook.CurrentWorkbookReference.AddNamedReference(printTitlesRef);
			            }

			            if (printOptions.HasPrintAreas)
			            {
			                string name = string.Format(CultureInfo.InvariantCulture,
			                    "Z_{0}_.wvu.PrintArea",
			                    customView.Id.ToString("D").Replace("-", "_").ToUpper(CultureInfo.InvariantCulture));
			                NamedReference printAreasRef = null;
			                bool isNewRef;
			                printOptions.UpdatePrintAreasNamedReference(this.Workbook, name, false, ref printAreasRef,
			                    out isNewRef);
			                printAreasRef.Hidden = true;
			                this.Workbook.CurrentWorkbookReference.AddNamedReference(printAreasRef);
			            }
			        }
			    }
			}
		}
		#endregion // InitNamedReferencesFromCustomView
		#region InitReferences

		/// <summary>
		/// The current workbook reference is added first, so it always comes before any external
		/// reference in WorkbookReferences. Then every formula in the named references and sheets
		/// is visited to retain the references it uses.
		/// </summary>
		public virtual void InitReferences()
		{
			// We should always add a reference for the current workbook since we don't lazy init
			var currRef = Workbook.CurrentWorkbookReference;
            WorkbookReferences.Add(currRef);

			InitNamedReferences();

			Workbook.IterateFormulas(Init, currRef.NamedReferences.ToArray(), Sheets, true);
		}
		#endregion 

		#region Init
		/// <summary>
		/// Chartsheet formulas get a context built from the formula's owning cell address.
		/// Worksheets, or a null sheet, get a workbook-level context. The thread-static helper then
		/// visits every token.
		/// </summary>
		private void Init(Sheet sheet, Formula formula)
		{
			FormulaContext context;
			if (sheet != null && sheet.Type != SheetType.Worksheet)
			{
				context = new FormulaContext(sheet, formula.OwningCellAddress.RowIndex, formula.OwningCellAddress.ColumnIndex,
					formula.CurrentFormat, formula, null, CellReferenceMode.A1);
			}
			else
			{
				context = new FormulaContext(this.Workbook, (Worksheet)sheet, formula.OwningCellRow, formula.OwningCellColumnIndex, formula);
			}

			InitSerializationCacheFormulaHelper helper = InitSerializationCacheFormulaHelper.Initialize(context, this);
			helper.VisitAll();
		}
		#endregion // Init

		#region InitShapeMacroNamedReferences
		/// <summary>
		/// Adds every named reference that a NameX token in a shape's macro formula points to.
		/// Groups are searched both through their children and through their own macro.
		/// </summary>
		private void InitShapeMacroNamedReferences(WorksheetShapeCollection shapes)
		{
			foreach (WorksheetShape shape in shapes)
			{
				
				WorksheetShapeGroupBase group = shape as WorksheetShapeGroupBase;
				if (group != null)
					InitShapeMacroNamedReferences(group.Shapes);

				if (shape.Obj != null)
				{
					if (shape.Obj.Macro != null)
					{
						Formula f = shape.Obj.Macro.GetFormula();

						if (f != null)
						{
							for (int i = 0; i < f.PostfixTokenList.Length; i++)
							{
								FormulaToken t = f.PostfixTokenList[i];
                                NameXToken xToken = t as NameXToken;
								if (null != xToken)
								{
									NamedReference r = xToken.NamedReference as NamedReference;
									if (null != r)
									{
										this.Workbook.CurrentWorkbookReference.AddNamedReference(r);

									}
								}
							}
						}
					}
				}
			}
		}
		#endregion 

        #region InitChartExNamedReferences
        /// <summary>
        /// Gives every distinct formula of a chartEx series (explicit X values, explicit values and
        /// name) a hidden name. An existing hidden name is reused; otherwise a new one is created.
        /// If hidden names already go up to "_xlchart.v1.3", two new formulas become .4 and .5.
        /// </summary>
        private void InitChartExNamedReferences()
        {
            // First find all of the chartEx worksheet charts, then get their formulas and if they are
            // not already in a named reference, add them as hidden named references.

            HashSet<Formula> hs = new HashSet<Formula>();
            var formulas = new List<Formula>();

            int lastNumberUsed = -1;
            var commonNamedFormulaTable = GetHiddenNamedReferenceTable(Workbook, out lastNumberUsed);

            // Always start at +1.
            lastNumberUsed = lastNumberUsed + 1;

            Action<WorksheetShape> onShape = (shape) =>
            {
                var ch = shape as WorksheetChart;
                if (ch == null || !WorksheetChart.IsChartEx(ch.ChartType))
                    return;

                foreach (Series sx in ch.SeriesCollection)
                {
                    SeriesValuesBase x = sx.IsXValuesExplicitlySet ? sx.XValues : null;
                    SeriesValuesBase y = sx.IsValuesExplicitlySet ? sx.Values : null;
                    SeriesName n = sx.Name;

                    // The set keeps each formula once, and the list keeps first-seen order, so
                    // numbering follows sheet and series order.
                    if (x != null && x._formula != null && hs.Add(x._formula))
                        formulas.Add(x._formula);

                    if (y != null && y._formula != null && hs.Add(y._formula))
                        formulas.Add(y._formula);

                    if (n != null && n._formula != null && hs.Add(n._formula))
                        formulas.Add(n._formula);
                }
            };

            foreach (Sheet sheet in Sheets)
            {
                if (sheet.ShapesInternal != null)
                    sheet.ShapesInternal.EnumerateShapes(onShape);
            }

            Collections.NamedReferenceCollection nc = Workbook.NamedReferences;
            var wb = this.Workbook;

            foreach (Formula f in formulas)
            {
                string refName = null;

                if (commonNamedFormulaTable.TryGetValue(f, out refName))
                {

                    {
                        ChartExNamedReferenceMap[f] = refName;
                    }
                }
                else
                {
                    // Each formula that needs a new name must be a SingleTargetFormula; the cast
                    // throws otherwise.
                    NamedReferenceFormula nrf = new NamedReferenceFormula((SingleTargetFormula)f);
                    string nameSuggestion =
                        string.Format("{0}{1}", CHARTEX_NAMED_REF_PREFIX, lastNumberUsed);
                    // A named reference found under the suggested name is removed from the hidden
                    // names before the new one is added under that name.
                    NamedReference r = wb.GetNormalNamedItem(nameSuggestion, null) as NamedReference;
                    if (r != null)
                        wb.HiddenNamedReferences.Remove(r);

                    ChartExNamedReferenceMap[f] = nameSuggestion;

                    var nr = new NamedReference(nc, wb, true);
                    nr.Name = nameSuggestion;
                    nr.FormulaInternal = nrf;
                    wb.HiddenNamedReferences.Add(nr);

                    lastNumberUsed++;

                }
            }
        }
        #endregion // InitChartExNamedReferences

        #region InitShapes

        /// <summary>
        /// Shape ids start at 1024 and each sheet starts on a multiple of 1024. If one sheet leaves
        /// the counter at 1028, the next sheet's patriarch gets 2048.
        /// </summary>
        private void InitShapes()
		{
			UInt32 nextShapeId = 1024;
			// The object id counter starts at 0xFFFF and is advanced by Workbook.GetNextObjId
			// before any shape uses it.
			UInt16 nextObjId = 0xFFFF;
			this.Workbook.GetNextObjId(ref nextObjId);

			foreach(var sheet in Sheets)
			{
				// Round up to the next 1024 boundary
				nextShapeId = (UInt32)Utilities.RoundUpToMultiple((int)nextShapeId, 1024);

				InitShapes(sheet, ref nextShapeId, ref nextObjId);
			}

			_maxShapeId = nextShapeId;
		}

		/// <summary>
		/// NumberOfShapes counts the patriarch plus every surviving shape, including nested
		/// children, comments and filter buttons. MaxAssignedShapeId is the last id handed out, so
		/// a sheet with only its patriarch at 1024 records 1024.
		/// </summary>
		private void InitShapes(Sheet sheet, ref UInt32 nextShapeId, ref UInt16 nextObjId)
		{
			var cache = this.GetSheetSerializationCache(sheet);
			cache.NumberOfShapes = 1; // For the patriarch.
			cache.PatriarchShapeId = nextShapeId++;

			// Ordinary shapes get ids only when OnlyAssignShapeIdsToCommentShapes is false, but
			// they are still counted and mapped.
			this.InitShapesHelper(cache, sheet.ShapesInternal,
				!this.OnlyAssignShapeIdsToCommentShapes, ref nextShapeId, ref nextObjId);

			if (sheet.Type == SheetType.Worksheet)
			{
				// Comment shapes and filter buttons always get ids, after the sheet's ordinary
				// shapes.
				this.InitShapesHelper(cache, ((WorksheetSerializationCache)cache).CommentShapes,
					true, ref nextShapeId, ref nextObjId);

				this.InitShapesHelper(cache, this.GetFilterButtonShapes((Worksheet)sheet),
					true, ref nextShapeId, ref nextObjId);
			}

			cache.MaxAssignedShapeId = nextShapeId - 1;
		}

		/// <summary>
		/// Ids are assigned in preorder: a group gets its id before its children do. Recursion goes
		/// into the resolved group's children, which are prepared again one by one.
		/// </summary>
		private void InitShapesHelper(SheetSerializationCache cache, IEnumerable<WorksheetShape> shapes,
			bool shouldAssignIds, ref UInt32 nextShapeId, ref UInt16 nextObjId)
		{
			foreach (var shape in shapes)
			{
				var shapeToSerialize = shape;
				this.PrepareShapeForSerialization(ref shapeToSerialize);

				if (shapeToSerialize == null)
					continue;

				_resolvedShapeMap[shape] = shapeToSerialize;

				this._workbookHasShapes = true;
				if (shapeToSerialize is WorksheetChart)
					this._workbookHasCharts = true;

				cache.NumberOfShapes++;

				if (shouldAssignIds)
				{
					shapeToSerialize.ShapeId = nextShapeId++;
					this.AssignObjId(shapeToSerialize, ref nextObjId);
				}

				var group = shapeToSerialize as WorksheetShapeGroupBase;
				if (group != null)
					this.InitShapesHelper(cache, group.Shapes, shouldAssignIds, ref nextShapeId, ref nextObjId);
			}
		}
		#endregion 

		#region InitStrings
		/// <summary>
		/// Registers fonts of formatted strings in the workbook table with no defaults resolver,
		/// and adds each string's reference count to the total string uses.
		/// </summary>
		private void InitStrings()
		{
			var data = Tuple.Create<WorkbookSaveManager, IWorkbookFontDefaultsResolver>(this, null);
			foreach (var stringElement in this.Workbook.SharedStringTable)
			{
				stringElement.Accept<Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver>, bool>(InitSerializationCacheHelper.Instance, data);
				_totalStringsUsedInDocument += (uint)stringElement.ReferenceCount;
			}
		}

		#endregion 

		#region InitSheet

		/// <summary>
		/// Only worksheets and chartsheets get a cache; other sheet types are skipped.
		/// </summary>
		private void InitSheet(Sheet sheet)
		{
			if (sheet.Type == SheetType.Worksheet)
				InitWorksheet((Worksheet)sheet);
			else if (sheet.Type == SheetType.Chartsheet)
				InitChartsheet((Chartsheet)sheet);
		}
		#endregion 

		#region InitChartsheet

		/// <summary>
		/// A chartsheet gets a plain SheetSerializationCache, and its shapes are visited so that
		/// their fonts are registered.
		/// </summary>
		private void InitChartsheet(Chartsheet sheet)
		{
			this.InitImagesFromShapes(sheet.ShapesInternal);

			var data = new SheetSerializationCache();
			_sheetSerializationCaches[sheet] = data;

			foreach (var shape in sheet.ShapesInternal)
				shape.Accept(InitSerializationCacheHelper.Instance, this);
		}
		#endregion 

		#region InitWorksheet
		/// <summary>
		/// Computes a worksheet's dimensions, outline levels, row block count and default row
		/// hidden state, and registers the strings, fonts and dxfs its cells, comments, shapes,
		/// tables and sort settings need.
		/// </summary>
		private void InitWorksheet(Worksheet worksheet)
		{
			worksheet.CleanCachedRegions();

			this.InitImagesFromShapes(worksheet.Shapes);

			UInt16? firstColumn = null, lastColumn = null;
			UInt32? firstRow = null, lastRow = null;
			byte maxColumnOutlineLevel = 0;
			byte maxRowOutlineLevel = 0;

			WorksheetColumnBlock previousColumn = null;
			// Only blocks that InitWorksheetColumnBlock reports as needing output widen the column
			// range; lastColumn is one past the last column.
			foreach (var columnBlock in worksheet.ColumnBlocks)
			{
				if (InitWorksheetColumnBlock(worksheet, columnBlock, previousColumn))
				{
					maxColumnOutlineLevel = Math.Max(columnBlock.OutlineLevel, maxColumnOutlineLevel);

					if (firstColumn == null)
						firstColumn = (UInt16)columnBlock.FirstColumnIndex;

					lastColumn = (UInt16)(columnBlock.LastColumnIndex + 1);
				}

				previousColumn = columnBlock;
			}

			// Rows the filter never allocated take the worksheet's default hidden state, so they
			// count toward that state's empty total.
			int emptyHiddenRows = 0, emptyNotHiddenRows = 0;
			int maxRowCount = _saveFilter.GetMaxRowCount(worksheet),
				allocatedRows = _saveFilter.GetAllocatedRowCount(worksheet);

			if (worksheet.DefaultRowHidden)
			{
				emptyHiddenRows = maxRowCount - allocatedRows;
			}
			else
			{
				emptyNotHiddenRows = maxRowCount - allocatedRows;
			}

			// Rows with data are grouped into blocks spanning at most 32 row indexes from each
			// block's first row. Data in rows 0, 10 and 31 gives one block; row 32 opens a second,
			// since 32 - 0 > 31.
			int firstRowInCurrentBlock = -1;
			int totalBlocks = 0;

			WorksheetRow previousRow = null;
			foreach (var row in this.GetRowsToSave(worksheet))
			{
				var cache = InitWorksheetRow(row, previousRow, worksheet.DefaultRowHidden);
				if (cache.HasData)
				{
					// We need to write this block.
					if (firstRowInCurrentBlock < 0)
						firstRowInCurrentBlock = row.Index;

					if (row.Index - firstRowInCurrentBlock > 31)
					{
						// The next row is in a different DBCell block.
						++totalBlocks;
						firstRowInCurrentBlock = row.Index;
					}
				}
				else if (row.Hidden)
				{
					emptyHiddenRows++;
				}
				else
				{
					emptyNotHiddenRows++;
				}

				previousRow = row;
			}

			// Counts the block still open after the last row.
			if (firstRowInCurrentBlock >= 0)
				totalBlocks++;

			// With the default save filter, make rows hidden by default when that leaves
			// fewer empty rows to write; otherwise keep the worksheet's current setting.
			bool doubleSaveCondition = ( _saveFilter != DefaultWorkbookSaveFilter.Instance) 
				? worksheet.DefaultRowHidden 
				: ( emptyNotHiddenRows < emptyHiddenRows ) ;

			// With the default filter, rows become hidden by default when more empty rows are
			// hidden than visible; other filters keep the worksheet's setting.
			bool isDefaultRowHidden = doubleSaveCondition;
			// When the default flips, the filter is asked to allocate rows so that rows now
			// differing from the default are visited.
			bool forceRowAllocation = ( isDefaultRowHidden != worksheet.DefaultRowHidden );

			// Second pass: reuses the first pass's caches and computes the row range and outline
			// level from the final choice of default.
			foreach (var row in this.GetRowsToSave(worksheet, forceRowAllocation))
			{
				WorksheetRowSerializationCache cache;
				_rowSerializationCaches.TryGetValue(row, out cache);

				// A row whose hidden state differs from the default must be written,
				// so make sure it has a cache that reports data.
				if (row.Hidden != isDefaultRowHidden)
				{
					if ((cache == null) || (cache.HasData == false))
					{
						cache = new WorksheetRowSerializationCache(true, false, 0, 0);
						_rowSerializationCaches[row] = cache;
					}
				}

				if (cache != null && cache.HasData)
				{
					maxRowOutlineLevel = Math.Max(row.OutlineLevelInternal, maxRowOutlineLevel);

					if (firstRow == null)
						firstRow = (UInt32)row.Index;

					// lastRow is exclusive: data in rows 3 to 9 gives firstRow 3 and lastRow 10.
					lastRow = (UInt32)(row.Index + 1);

					if (firstColumn == null || cache.FirstCell < firstColumn)
						firstColumn = cache.FirstCell;

					if (lastColumn == null || cache.FirstCellInUndefinedTail > lastColumn)
						lastColumn = cache.FirstCellInUndefinedTail;
				}
			}

			// Saving changes the worksheet's DefaultRowHidden to the chosen value.
			worksheet.DefaultRowHidden = isDefaultRowHidden;

			var data = new WorksheetSerializationCache(
				firstColumn ?? 0,
				lastColumn ?? 0,
				firstRow ?? 0,
				lastRow ?? 0,
				maxColumnOutlineLevel,
				maxRowOutlineLevel,
				totalBlocks);
			_sheetSerializationCaches[worksheet] = data;

			// Comments are gathered into the cache's CommentShapes so that InitShapes can later
			// give them ids, and their text fonts are registered.
			if (worksheet.HasCellOwnedComments)
			{
				this._workbookHasShapes = true;

				data.CommentShapes.AddRange(worksheet.CellOwnedComments.Values);
				foreach (var comment in data.CommentShapes)
					comment.Accept<WorkbookSaveManager, bool>(InitSerializationCacheHelper.Instance, this);
			}

			foreach (var shape in worksheet.Shapes)
				shape.Accept<WorkbookSaveManager, bool>(InitSerializationCacheHelper.Instance, this);

			Utilities.ForEach(worksheet.Tables, this.InitWorksheetTable);

			// Filter sort conditions are keyed by column index as short and worksheet sort
			// conditions by int. Both visitors mark font dxfs but not fill dxfs as fill-or-sort
			// formats.
			if (worksheet.FilterSettings.Region != null)
			{
				var dxfColorSortVisitor = new ColorSortConditionVisitorProxy<short>(
					this, false, true, data.WorksheetFilterSortConditionDxfIds );

				foreach (var kvp in worksheet.FilterSettings.SortSettings.SortConditions)
				{
					var colorSortCondition = kvp.Value as IColorSortCondition;
					if (colorSortCondition != null)
						colorSortCondition.Accept(dxfColorSortVisitor, (short)kvp.Key.Index);
				}
			}

			if (worksheet.SortSettings.Region != null)
			{
				var dxfColorSortVisitor = new ColorSortConditionVisitorProxy<int>(
					this, false, true, data.WorksheetSortConditionDxfIds );

				foreach (var kvp in worksheet.SortSettings.SortConditions)
				{
					var colorSortCondition = kvp.Value as IColorSortCondition;
					if (colorSortCondition != null)
						colorSortCondition.Accept(dxfColorSortVisitor, kvp.Key.Index);
				}
			}

			this.InitializeConditionalFormatting(worksheet);
			this.InitializeSparklineGroups(worksheet);
		}
		#endregion 

		#region InitWorksheetCell
		/// <summary>
		/// Registers the shared string for one cell value and counts the use. A StringBuilder value
		/// gets one index per builder instance: the existing index when the workbook table holds
		/// the same text, otherwise a new supplemental entry.
		/// </summary>
		private void InitWorksheetCell(WorksheetRow row, CellDataContext cellDataContext)
		{
			var worksheet = row.Worksheet;
			var workbook = this.Workbook;

			if (cellDataContext.HasValue)
			{
				var cellBlock = cellDataContext.CellBlock;

				if (cellBlock != null)
				{
					StringBuilder stringBuilder = cellBlock.GetCellValueIfStringBuilder(row, cellDataContext.ColumnIndex, cellDataContext.DataType, cellDataContext.CellValue);

					if (stringBuilder != null)
					{
						// We only want to save this string one time to the shared strings, not once for each occurrence.
						if (!this._stringBuilderToSharedStringIndexMap.ContainsKey(stringBuilder))
						{
							var element = new StringElement(stringBuilder.ToString());
							var existingElement = workbook.SharedStringTable.Find(element);

							int index = 0;
							if (existingElement != null)
							{
								index = workbook.SharedStringTable.FindStringIndex(existingElement);
							}
							else
							{
								// The index is read before the Add, so it equals the position the
								// element takes. With 5 workbook strings and 2 supplemental
								// strings, the new one gets 7.
								index = this.TotalSharedStringCount;
								element.Accept<Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver>, bool>(InitSerializationCacheHelper.Instance, Tuple.Create<WorkbookSaveManager, IWorkbookFontDefaultsResolver>(this, cellDataContext.CellFormatData));

								_supplementalSharedStringTable.Add(element);
							}
							_stringBuilderToSharedStringIndexMap[stringBuilder] = index;
						}

						// Each use of the string counts towards the total strings used in the document.
						this._totalStringsUsedInDocument++;
					}
					else if (WorksheetCellBlock.GetStringElement(cellBlock.GetCellValueRaw(row, cellDataContext.ColumnIndex, cellDataContext.DataType, cellDataContext.CellValue)) is StringElement element)
					{
						// Called only to register the string; the index is found again later
						// through the element map.
						this.GetSharedStringIndex(element, cellDataContext.CellFormatData);
						this._totalStringsUsedInDocument++;
					}
				}
			}
		}
		#endregion 

		#region GetSharedStringIndex

		/// <summary>
		/// The index of the text of a cell (a string or a formatted string) in the shared strings the file gets; a text
		/// the workbook's table does not hold is added to the strings of this save.
		/// </summary>
		internal int GetSharedStringIndex(StringElement element, IWorkbookFontDefaultsResolver fontDefaultsResolver)
		{
			int index;
			if (_stringElementToSharedStringIndexMap.TryGetValue(element, out index))
				return index;

			StringElement existingElement = this.Workbook.SharedStringTable.Find(element);
			if (existingElement != null)
			{
				index = this.Workbook.SharedStringTable.FindStringIndex(existingElement);
			}
			else
			{
				index = this.TotalSharedStringCount;
				element.Accept<Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver>, bool>(InitSerializationCacheHelper.Instance, Tuple.Create<WorkbookSaveManager, IWorkbookFontDefaultsResolver>(this, fontDefaultsResolver));
				_supplementalSharedStringTable.Add(element);
			}

			_stringElementToSharedStringIndexMap[element] = index;
			return index;
		}

		#endregion // GetSharedStringIndex

		#region InitWorksheetColumnBlock
		/// <summary>
		/// Decides whether a column block must be written and records a collapse indicator. The
		/// neighbor checked is the previous block when indicators sit to the right of groups,
		/// otherwise the block after LastColumnIndex.
		/// </summary>
		private bool InitWorksheetColumnBlock(Worksheet worksheet, WorksheetColumnBlock columnBlock, WorksheetColumnBlock previousColumn)
		{
			int nextOutlineLevel = 0;
			bool nextHidden = false;

			if (worksheet.DisplayOptions.ShowExpansionIndicatorToRightOfGroupedColumnsResolved)
			{
				if (previousColumn != null)
				{
					nextOutlineLevel = previousColumn.OutlineLevel;
					nextHidden = previousColumn.Hidden;
				}
			}
			else
			{
				var nextColumnIndex = (short)(columnBlock.LastColumnIndex + 1);
				if (nextColumnIndex < worksheet.Columns.MaxCount)
				{
					var nextBlock = worksheet.GetColumnBlock(nextColumnIndex);
					if (nextBlock != null)
					{
						nextOutlineLevel = nextBlock.OutlineLevel;
						nextHidden = nextBlock.Hidden;
					}
				}
			}

			// A marker needs a hidden neighbor with a deeper outline level. A visible level-0
			// block next to hidden level-1 columns gets one.
			bool hasCollapsedMarker = nextHidden && columnBlock.OutlineLevel < nextOutlineLevel;
			if (hasCollapsedMarker)
				_columnBlocksWithCollapseIndicators.Add(columnBlock);

			// A block is written for a marker, any outline level, a Width that is not negative, or
			// a non-empty format.
			return hasCollapsedMarker ||
				columnBlock.OutlineLevel != 0 ||
				columnBlock.Width >= 0 ||
				!columnBlock.CellFormat.IsEmpty;
		}
		#endregion 

		#region InitWorksheetRow

		/// <summary>
		/// Builds the row's cache and registers its cells' strings. The neighbor used for the
		/// collapse marker is the adjacent previous row when indicators sit below groups, otherwise
		/// the next created row. A missing neighbor counts as level 0, so it never produces a
		/// marker.
		/// </summary>
		private WorksheetRowSerializationCache InitWorksheetRow(WorksheetRow row, WorksheetRow previousRow, bool defaultRowHidden)
		{
			bool hasData = false;

			UInt16? firstCell = null;
			UInt16? firstCellInUndefinedTail = null;

			int nextOutlineLevel = 0;
			bool nextHidden = defaultRowHidden;

			if (row.Worksheet.DisplayOptions.ShowExpansionIndicatorBelowGroupedRowsResolved)
			{
				// If the previous row exists, then it is the one with the expansion indicator
				if (previousRow != null && previousRow.Index + 1 == row.Index)
				{
					nextOutlineLevel = previousRow.OutlineLevel;
					nextHidden = previousRow.Hidden;
				}
			}
			else
			{
				// If the next row exists, then it is the one with the expansion indicator
				var nextRow = row.Worksheet.Rows.GetIfCreated(row.Index + 1);
				if (nextRow != null)
				{
					nextOutlineLevel = nextRow.OutlineLevel;
					nextHidden = nextRow.Hidden;
				}
			}

			bool hasCollapsedMarker = nextHidden && row.OutlineLevel < nextOutlineLevel;

			WorksheetCellFormatData rowFormatData = row.HasCellFormat
				? row.CellFormatInternal.Element : this.Workbook.CellFormats.DefaultElement;

			// Every cell with data is registered. firstCell is the first data column and the tail
			// is one past the last: data in columns 2 and 5 gives 2 and 6.
			foreach (var cell in row.GetCellsWithData(0, int.MaxValue, true))
			{
				this.InitWorksheetCell(row, cell);
				hasData = true;

				if (firstCell == null)
					firstCell = (UInt16)cell.ColumnIndex;

				firstCellInUndefinedTail = (UInt16)(cell.ColumnIndex + 1);
			}

			// A row without cells still needs output for a marker, other row data or a thick top
			// or bottom border.
			if (!hasData)
				hasData = hasCollapsedMarker || row.HasDataIgnoreHidden || row.HasThickBottom || row.HasThickTop;

			UInt16 first = firstCell == null ? (UInt16)0 : (UInt16)firstCell, firstInUndefinedTail = firstCellInUndefinedTail == null ? (UInt16)0 : (UInt16)firstCellInUndefinedTail;

			var cache = new WorksheetRowSerializationCache(hasData, hasCollapsedMarker,
				first, firstInUndefinedTail);

			// The cache is returned either way, but it is stored only when the row has data.
			if (hasData)
				_rowSerializationCaches[row] = cache;

			return cache;
		}
		#endregion 

		#region InitWorksheetTable
		void InitWorksheetTable(WorksheetTable table)
		{
			Utilities.ForEach(table.Columns, this.InitWorksheetTableColumn);
		}
		#endregion 

		#region InitWorksheetTableColumn
		/// <summary>
		/// Only color sort conditions produce a dxf for a table column.
		/// </summary>
		private void InitWorksheetTableColumn(WorksheetTableColumn column)
		{
			var sortCondition = column.SortCondition as IColorSortCondition;
			if (sortCondition != null)
				sortCondition.Accept(this._tableColumnColorSortVisitor, column);
		}
		#endregion 

		#region InitWorksheetTableStyle
		/// <summary>
		/// Adds a dxf for every area format of a custom table style. SortedList.Add throws on a
		/// duplicate key, so each area must appear at most once.
		/// </summary>
		private void InitWorksheetTableStyle(WorksheetTableStyle tableStyle)
		{
			SortedList<WorksheetTableStyleArea, uint> soergtedList = this.GetTableStyleDxfIds(tableStyle);

			foreach (var item in tableStyle.AreaFormats.GetFormatProxies())
				soergtedList.Add(item.Area, this.AddDxf(item.Element));

			// A stripe whose width or height is not 1 always gets an entry, using an empty dxf
			// when the style has no format for that area.
			this.InitWorksheetTableStyleHelper(tableStyle, tableStyle.ColumnStripeWidth != 1, WorksheetTableStyleArea.ColumnStripe);
			this.InitWorksheetTableStyleHelper(tableStyle, tableStyle.AlternateColumnStripeWidth != 1, WorksheetTableStyleArea.AlternateColumnStripe);
			this.InitWorksheetTableStyleHelper(tableStyle, tableStyle.RowStripeHeight != 1, WorksheetTableStyleArea.RowStripe);
			this.InitWorksheetTableStyleHelper(tableStyle, tableStyle.AlternateRowStripeHeight != 1, WorksheetTableStyleArea.AlternateRowStripe);
		}

		private void InitWorksheetTableStyleHelper(WorksheetTableStyle tableStyle, bool forceWrite, WorksheetTableStyleArea area)
		{
			SortedList<WorksheetTableStyleArea, uint> soergtedList = this.GetTableStyleDxfIds(tableStyle);
			if (forceWrite && soergtedList.ContainsKey(area) == false)
			{
				WorksheetCellFormatData cellData = this.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);
				uint dxf = this.AddDxf(cellData);
				soergtedList.Add(area, dxf);
			}
		}
		#endregion 

		#endregion Private Methods

		#endregion Methods

		#region Properties

		#region Protected Properties

		#region OnlyAssignShapeIdsToCommentShapes
		/// <summary>
		/// When true, shapes in a sheet's shape collection get no ids; comment and filter-button
		/// shapes always do.
		/// </summary>
		protected abstract bool OnlyAssignShapeIdsToCommentShapes { get; }
		#endregion 

		#region WorkbookHasShapes

		protected bool WorkbookHasShapes { get { return this._workbookHasShapes; } }

		#endregion 

		#endregion Protected Properties

		#region Public Properties

		#region MaxShapeId
		/// <summary>
		/// Gets the maximum assigned id of a shape in the document.
		/// </summary>
		public uint MaxShapeId { get { return _maxShapeId; } }
		#endregion 

		#region StringBuilderToSharedStringIndexMap
		public Dictionary<StringBuilder, int> StringBuilderToSharedStringIndexMap
		{
			get { return _stringBuilderToSharedStringIndexMap; }
		}
		#endregion 

		#region StyleFormatXfIds
		public Dictionary<WorkbookStyle, UInt16> StyleFormatXfIds
		{
			get { return _styleFormatXfIds; }
		}
		#endregion // StyleFormatXfIds

		#region TotalSharedStringCount
		/// <summary>
		/// Also the index the next supplemental string will receive.
		/// </summary>
		public int TotalSharedStringCount
		{
			get { return Workbook.SharedStringTable.Count + _supplementalSharedStringTable.Count; }
		}
		#endregion 

		#region TotalStringsUsedInDocument
		/// <summary>
		/// Gets the total number of strings that are used in the document.
		/// For each index in the shared string table that is used 3 times will increment this count by 3.
		/// </summary>
		public uint TotalStringsUsedInDocument
		{
			get { return _totalStringsUsedInDocument; }
		}
		#endregion 
	
		#region Sheets
		/// <summary>
		/// The filtered sheets, in the filter's order; every init pass and InitShapes walks this
		/// list.
		/// </summary>
		public IList<Sheet> Sheets { get { return this._sheets; } }
		#endregion 

		#endregion Public Properties

		#endregion Properties

		#region Nested type: InitSerializationCacheFormulaHelper

		/// <summary>
		/// Formula token visitor that records every workbook and worksheet reference a formula uses
		/// in the save manager's lists, skipping duplicates, and rebinds name tokens. One instance
		/// per thread is reused and reinitialized for each formula.
		/// </summary>
		private class InitSerializationCacheFormulaHelper : FormulaTokenVisitor
		{
			[ThreadStatic]
			private static InitSerializationCacheFormulaHelper _instance;

			private WorkbookSaveManager _saveManager;

			private InitSerializationCacheFormulaHelper()
			{
			}

			/// <summary>
			/// Drops the save manager reference so the reused instance does not hold on to it.
			/// </summary>
			public override void Reset()
			{
				this._saveManager = null;

				base.Reset();
			}

			/// <summary>
			/// Replaces the token's named reference with the one looked up by name and scope on its
			/// workbook reference.
			/// </summary>
			public override void VisitNameToken(NameToken token)
			{
				NamedReferenceBase nr = token.NamedReference;
				this.RetainNamedReference(ref nr);
				token.NamedReference = nr;

				// Retain the worksheet reference as well so its id is available when saving.
				VisitReferenceToken(token);
			}

			public override void VisitReferenceToken(ReferenceToken token)
			{
				this.RetainWorksheetReference(token.WorksheetReference);
			}

			public override void VisitStructuredTableReference(StructuredTableReference token)
			{
				this.RetainWorkbookReference(token.WorkbookReference);
				this.VisitReferenceToken(token);
			}

			/// <summary>
			/// Overwrites the previous formula's state; the returned instance is the same object on
			/// every call from one thread.
			/// </summary>
			public static InitSerializationCacheFormulaHelper Initialize(FormulaContext context, WorkbookSaveManager saveManager)
			{
				if (_instance == null)
					_instance = new InitSerializationCacheFormulaHelper();

				_instance._saveManager = saveManager;
				_instance.Context = context;

				return _instance;
			}

			/// <summary>
			/// A null workbook reference means the current workbook, and a null scope means that
			/// workbook's scope.
			/// </summary>
			private void RetainNamedReference(ref NamedReferenceBase namedReferenceBase)
			{
				this.RetainWorkbookReference(namedReferenceBase.WorkbookReference);
				var workbookReference = namedReferenceBase.WorkbookReference ?? _saveManager.Workbook.CurrentWorkbookReference;
				var scope = namedReferenceBase.Scope ?? workbookReference.WorkbookScope;

				namedReferenceBase = workbookReference.GetNamedReference(namedReferenceBase.Name, scope, true);
			}

			/// <summary>
			/// Contains is a linear scan over the list, which keeps each reference once and in
			/// first-seen order.
			/// </summary>
			private void RetainWorkbookReference(WorkbookReferenceBase workbookReference)
			{
				if (workbookReference == null)
					return;

				if (!_saveManager.WorkbookReferences.Contains(workbookReference))
					_saveManager.WorkbookReferences.Add(workbookReference);
			}

			/// <summary>
			/// The worksheet's workbook reference is retained first, so the owning workbook is
			/// always listed too.
			/// </summary>
			private void RetainWorksheetReference(WorksheetReference worksheetReference)
			{
				if (worksheetReference == null)
					return;

				this.RetainWorkbookReference(worksheetReference.WorkbookReference);

				if (!_saveManager.WorksheetReferences.Contains(worksheetReference))
					_saveManager.WorksheetReferences.Add(worksheetReference);
			}
		}
		#endregion //InitSerializationCacheFormulaHelper

		#region Nested type: InitSerializationCacheHelper

		/// <summary>
		/// Stateless visitor over shapes and string elements that registers the fonts they use with
		/// the save manager; Instance is shared.
		/// </summary>
		private class InitSerializationCacheHelper : WorksheetShapeVisitor<WorkbookSaveManager, bool>,
			IStringElementVisitor<Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver>, bool>
		{
			#region Constructor
			private InitSerializationCacheHelper()
			{
			}
			#endregion Constructor

			#region Methods

			#region IStringElementVisitor Members

			/// <summary>
			/// Plain strings need no fonts; formatted runs that carry a font are resolved with the
			/// tuple's resolver, which is null when called from InitStrings.
			/// </summary>
			bool IStringElementVisitor<Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver>, bool>.VisitFormattedStringElement(FormattedStringElement value, Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver> argument)
			{
				if (!value.HasFormatting)
					return true;

				var saveManager = argument.Item1;
				var fontDefaultsResolver = argument.Item2;

				foreach (var formattingRun in value.FormattingRuns)
					if (formattingRun.HasFont)
						saveManager.AddFont(formattingRun.GetFontInternal(saveManager.Workbook), fontDefaultsResolver);

				return true;
			}

			bool IStringElementVisitor<Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver>, bool>.VisitStringElement(StringElement value, Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver> argument)
			{
				return true;
			}

			#endregion

			#region InitSerializationCacheHelper Members

			/// <summary>
			/// The comment itself is passed as the defaults resolver for its text's fonts.
			/// </summary>
			public override bool VisitWorksheetCellComment(WorksheetCellComment value, WorkbookSaveManager saveManager)
			{
				if (value.Text != null)
					value.Text.Element.Accept<Tuple<WorkbookSaveManager, IWorkbookFontDefaultsResolver>, bool>(this, Tuple.Create<WorkbookSaveManager, IWorkbookFontDefaultsResolver>(saveManager, value));

				return true;
			}

			public override bool VisitWorksheetChart(WorksheetChart value, WorkbookSaveManager saveManager)
			{
				// Make sure all of the fonts associated with a xinfo gets added to the font list.
				if (value.FontXInfos != null)
				{
					foreach (var xinfo in value.FontXInfos)
					{
						// Chart fonts go straight into Fonts, skipping any font already contained,
						// without going through AddFont.
						if (xinfo.WorkbookFont != null && !saveManager.Fonts.Contains(xinfo.WorkbookFont))
						{
							saveManager.Fonts.Add(xinfo.WorkbookFont);
						}
					}
				}

				return true;
			}

			/// <summary>
			/// Visits children so that fonts inside groups are registered.
			/// </summary>
			public override bool VisitWorksheetShapeGroup(WorksheetShapeGroupBase value, WorkbookSaveManager saveManager)
			{
				foreach (var shape in value.Shapes)
					shape.Accept(this, saveManager);

				return true;
			}

			/// <summary>
			/// The shape is passed as the defaults resolver for its text's run fonts.
			/// </summary>
			public override bool VisitWorksheetShapeWithText(WorksheetShapeWithText value, WorkbookSaveManager saveManager)
			{
				if (value.Text != null)
					saveManager.InitFormattedText(value.Text, value);

				return true;
			}
			#endregion InitSerializationCacheHelper Members


			#endregion Methods

			#region Fields

			public static readonly InitSerializationCacheHelper Instance = new InitSerializationCacheHelper();

			#endregion Fields
		}

		#endregion // InitSerializationCacheHelper

		#region Nested type: ColorSortConditionVisitorProxy<TArg>

		/// <summary>
		/// Creates a dxf for each color sort condition and stores its index under the visitor's
		/// argument (a table column or a column index); a later condition with the same key
		/// overwrites the earlier one. The two flags set IsForFillOrSortCondition separately for
		/// fill and font sorts.
		/// </summary>
		private class ColorSortConditionVisitorProxy<TArg> :
			IColorSortConditionVisitor<TArg, bool>
		{
			private readonly WorkbookSaveManager _saveManager;
			private readonly bool _Fill_IsForFillOrSort;
			private readonly bool _Font_IsForFillOrSort;
			private readonly Dictionary<TArg, uint> _collection;

			internal ColorSortConditionVisitorProxy(
				WorkbookSaveManager saveManager,
				bool fill_IsForFillOrSort,
				bool font_IsForFillOrSort,
				Dictionary<TArg, uint> collection)
			{
				_saveManager = saveManager;
				_Fill_IsForFillOrSort = fill_IsForFillOrSort;
				_Font_IsForFillOrSort = font_IsForFillOrSort;
				_collection = collection;
			}

			/// <summary>
			/// The dxf is added before the caller sets its fill or font color.
			/// </summary>
			private WorksheetCellFormatData CreateDxf(bool isForFillOrSort, TArg arg)
			{
				var cf = this._saveManager.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);
				cf.IsForFillOrSortCondition = isForFillOrSort;

				this._collection[arg] = this._saveManager.AddDxf(cf);

				return cf;
			}

			public bool VisitFillSortCondition(FillSortCondition value, TArg arg)
			{
				this.CreateDxf(this._Fill_IsForFillOrSort, arg).Fill = value.Fill;
				return true;
			}

			public bool VisitFontColorSortCondition(FontColorSortCondition value, TArg arg)
			{
				// A font color sort is stored as the dxf's font color, unlike
				// VisitFontColorFilter, which uses a fill.
				this.CreateDxf(this._Font_IsForFillOrSort, arg).Font.ColorInfo = value.FontColorInfo;
				return true;
			}
		}
		#endregion //ColorSortConditionVisitorProxy
	}
}
