/*
 * Turns the records read from a workbook file into workbook objects: shared strings, named
 * references, hyperlink targets, shape bounds inside groups and table area formats. Subclasses
 * supply the format-specific reading through LoadCore and GetLoadedDefaultCellFormat. Load runs
 * LoadCore and then drops every sheet whose BiffType is not a worksheet. Hidden names that follow
 * the custom view naming pattern are not kept as names; they are turned into hidden rows, hidden
 * columns, print areas and print titles on the matching CustomView. OnAfterLoadGlobalSettings
 * reads the loaded Fonts, custom views and sheets, so it can only run once those are in place.
 */
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.OfficeOpenXml.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using Infragistics.Documents.Core;
using CTGroupTransform2D = Infragistics.Documents.OfficeOpenXml.Core.CT_GroupTransform2D;
using STPositiveCoordinate = Infragistics.Documents.OfficeOpenXml.Core.ST_PositiveCoordinate;

namespace Infragistics.Documents.Excel.Serialization
{
    #region WorkbookLoadManager Class

	internal abstract class WorkbookLoadManager : WorkbookSerializationManager
	{
        # region Fields

		/// <summary>
		/// Filled by the subclass while reading. It is created empty in the constructor and never
		/// replaced, so callers may hold on to the list reference.
		/// </summary>
		private readonly List<StringElement> _sharedStringTable;
		/// <summary>
		/// Because of ThreadStatic, each thread gets its own instance. A field initializer would
		/// run on only one thread, so the getter creates the value lazily instead.
		/// </summary>
		[ThreadStatic] private static Regex _customViewInfoName;

        #endregion //Fields

        #region Constructor

		public WorkbookLoadManager(Workbook workbook, string filePath)
			: base(workbook, filePath)
		{
			_sharedStringTable = new List<StringElement>();
		} 

        #endregion // Constructor
		
        #region Properties

        #region Public

		#region SharedStringTable

		public List<StringElement> SharedStringTable
		{ 
			get { return _sharedStringTable; }
		}

		#endregion //SharedStringTable

        #endregion //Public

        #region Private

		#region CustomViewInfoName

		private static Regex CustomViewInfoName
		{
			get 
			{
				// The pattern is anchored with \G and needs "Z_", then groups of 8, 4, 4, 4 and 12
				// alphanumeric characters separated by underscores, then "_.wvu.". The text that
				// follows is the kind of custom view data.
				if (_customViewInfoName == null)
					_customViewInfoName = new Regex("\\GZ_[0-9A-Z]{8}_([0-9A-Z]{4}_){3}[0-9A-Z]{12}_\\.wvu\\.",
						RegexOptions.Compiled | RegexOptions.IgnoreCase);

				return _customViewInfoName;
			}
		}

		#endregion //CustomViewInfoName

        #endregion //Private

        #endregion //Properties
		
        #region Methods

        #region Public

		#region AddInternalNamedReference
		public void AddInternalNamedReference(NamedReference reference, bool isHidden)
		{
			// Macro names are dropped unless they are both hidden and functions. Every other kind
			// of name continues to the hidden or visible path.
			if (reference.IsMacroName && (!isHidden || !reference.IsFunction))
				return;

			if (isHidden)
			{
				// A name that holds custom view data is consumed here and never appears in
				// HiddenNamedReferences.
				if (TryExtractCustomViewInfo(reference))
					return;

				this.Workbook.HiddenNamedReferences.Add(reference);

				// Only built-in hidden names are told they were added to a collection. The visible
				// path relies on AddInternal.
				if (reference.IsBuiltIn)
					reference.OnAddedToCollection();
			}
			else
				this.Workbook.NamedReferences.AddInternal(reference);
		}
		#endregion //AddInternalNamedReference

        #region CombineHyperlinkTargetAndLocation

		/// <summary>
		/// Merges the given location and target strings into a string that can be set to 
		/// a HyperlinkInfo's target property.
		/// </summary>
		/// <param name="workbook">Workbook in which the hyperlink exists.</param>
		/// <param name="target">
		/// The target string of a hyperlink (will be combined with the location parameter before being returned).
		/// </param>
		/// <param name="location">
		/// The location string of a hyperlink (will be combined with the target parameter before being returned).
		/// </param>
		/// <returns>A string that can be set to a HyperlinkInfo's target property.</returns>
		public static object CombineHyperlinkTargetAndLocation(Workbook workbook, string target, string location)
		{
			// With no location the target is returned unchanged, even when it is null. When both
			// are present they are joined with '#', so target "a.xlsx" and location "Sheet1!A1"
			// give "a.xlsx#Sheet1!A1".
			if (location == null) return target;
			if (target != null) return target + '#' + location;

			// The last '!' is used, so a sheet name that contains '!' stays whole. For "'My
			// Sheet'!B2:C3" the sheet is "My Sheet" and the range is "B2:C3".
			int index = location.LastIndexOf('!');
			if (index < 0)
			{
				// A location with no sheet part resolves to a workbook-level named reference if
				// one is found. Otherwise the raw string is returned.
				if (FormulaParser.IsValidNamedReference(location, workbook.CurrentFormat, Workbook.InvariantCultureForSerialization))
				{
					object target2 = workbook.NamedReferences.Find(location);
					if (target2 == null) target2 = location;

					return target2;
				}

				return location;
			}

			string sheetName = location.Substring(0, index).Trim();
			string range = location.Substring(index + 1).Trim();

			// The surrounding quotes are stripped only when both ends are quotes and at least two
			// characters are present.
			if (sheetName.Length >= 2 && sheetName[0] == '\'' && sheetName[sheetName.Length - 1] == '\'')
				sheetName = sheetName.Substring(1, sheetName.Length - 2);

			if (range.Length >= 2 && range[0] == '\'' && range[range.Length - 1] == '\'')
				range = range.Substring(1, range.Length - 2);

			// An unknown sheet returns the original location string rather than null.
			if (!workbook.Worksheets.Exists(sheetName))
				return location;

			Worksheet sheet = workbook.Worksheets[sheetName];
			if (FormulaParser.IsValidNamedReference(range, workbook.CurrentFormat, Workbook.InvariantCultureForSerialization))
			{
				// A sheet-scoped name lookup falls back to the full location string, not to the
				// range text.
				object target2 = workbook.NamedReferences.Find(range, sheet);
				if (target2 == null) target2 = location;

				return target2;
			}

			// Any ':' makes the result a region ("B2:C3"). Otherwise it is a single A1 cell. The
			// method's object result can therefore be a string, a named reference, a region or a
			// cell.
			if (range.Contains(":"))
				return sheet.GetRegion(range);

			return sheet.GetCell(range, CellReferenceMode.A1);
		}
		#endregion //CombineHyperlinkTargetAndLocation

        #region GetAbsoluteShapeBoundsInTwips

		/// <summary>
		/// Converts the bounds of a shape within a group to absolute coordinates in twips.
		/// </summary>
		/// <param name="shapeTransform">The transform2d element of the shape.</param>
		/// <param name="childRotation">The child rotation in degrees.</param>
		/// <param name="groupTransform">The group transform2d element containing the shape.</param>
		/// <param name="groupBoundsInTwips">The group bounds in absolute coordinates in twips.</param>
		/// <returns>The shape bounds in absolute coordinates in twips.</returns>
		public Rectangle GetAbsoluteShapeBoundsInTwips(
			CT_Transform2D shapeTransform, 
			float childRotation,
			CTGroupTransform2D groupTransform, 
			Rectangle groupBoundsInTwips)
		{
			if (shapeTransform == null)
			{
				// When the transform in a containing group has children
				// extents set to 0 then the offset of the child in the xml has no
				// transform so if we get a null we need to initialize the offset
				// and extents to 0 so that we can plug those into the formulas.
				//
				shapeTransform = new CT_Transform2D()
					{
						Extents = new CT_PositiveSize2D() { CX = 0L, CY = 0L },
						Offset = new CT_Point2D() { X = 0L, Y = 0L }												 
					};
			}

			// The scale maps child coordinate space to the group's twips. For example, a group
			// 2000 twips wide with child extents of 1000 twips gives groupXScale 2. A child offset
			// of 100 relative to ChildOffset 0 then becomes 200, added to the group's X.
			double groupXScale = groupBoundsInTwips.Width / groupTransform.ChildExtents.CX.GetTwips();
			double groupYScale = groupBoundsInTwips.Height / groupTransform.ChildExtents.CY.GetTwips();

			double groupImgChildOffX = 
				(shapeTransform.Offset.X.GetTwips() - groupTransform.ChildOffset.X.GetTwips()) * groupXScale;
			double groupImgChildOffY = 
				(shapeTransform.Offset.Y.GetTwips() - groupTransform.ChildOffset.Y.GetTwips()) * groupYScale;
			int groupImgOffsetX = (int)MathUtilities.MidpointRoundingAwayFromZero(groupBoundsInTwips.X + groupImgChildOffX);
			int groupImgOffsetY = (int)MathUtilities.MidpointRoundingAwayFromZero(groupBoundsInTwips.Y + groupImgChildOffY);

			int imgWidth = (int)MathUtilities.MidpointRoundingAwayFromZero(groupXScale * shapeTransform.Extents.CX.GetTwips());
			int imgHeight = (int)MathUtilities.MidpointRoundingAwayFromZero(groupYScale * shapeTransform.Extents.CY.GetTwips());

			// normalize angle
			childRotation = childRotation % 360.0f;
			// C# % keeps the sign, so -90 becomes -90 and is then shifted to 270.
			if (childRotation < 0f) childRotation += 360f;

			// handle overflow results (i.e., int.MinValue)
			if (groupImgOffsetX == int.MinValue) groupImgOffsetX = 0;
			if (groupImgOffsetY == int.MinValue) groupImgOffsetY = 0;
			// Legacy formats, and rotations near 0 or 180 degrees, keep the unrotated box.
			// Rotations near 90 or 270 degrees swap the dimensions.
			if (Utilities.Is2003Format(this.Workbook.CurrentFormat)
				|| childRotation < 45f
				|| (childRotation > 135f && childRotation < 225f)
				|| childRotation > 315f)
			{
				// handle overflow results (i.e., int.MinValue)
				if (imgWidth == int.MinValue) imgWidth = 0;
				if (imgHeight == int.MinValue) imgHeight = 0;

				return new Rectangle(groupImgOffsetX, groupImgOffsetY, imgWidth, imgHeight);
			}

			// For rotations outside of those ranges, the shape position must be recalculated required in
			// order for the center to appear correctly.
			int scaledHeight = (int)MathUtilities.MidpointRoundingAwayFromZero(groupYScale * shapeTransform.Extents.CX.GetTwips());
			int scaledWidth = (int)MathUtilities.MidpointRoundingAwayFromZero(groupXScale * shapeTransform.Extents.CY.GetTwips());

			// delta values in each dimension
			int diffWidth = (imgWidth - scaledHeight) / 2;
			int diffHeight = (imgHeight - scaledWidth) / 2;

			// correct origin
			int x = groupImgOffsetX + diffWidth;
			int y = groupImgOffsetY + diffHeight;

			// handle overflow results (i.e., int.MinValue)
			if (scaledHeight == int.MinValue) scaledHeight = 0;
			if (scaledWidth == int.MinValue) scaledWidth = 0;

			return new Rectangle(x, y, scaledHeight, scaledWidth);
		}
		#endregion //GetAbsoluteShapeBoundsInTwips

        #region GetLoadedDefaultCellFormat

		public abstract WorksheetCellFormatData GetLoadedDefaultCellFormat();

        #endregion //GetLoadedDefaultCellFormat

        #region GetWorksheetReference

		public WorksheetReference GetWorksheetReference(int externalSheetIndex)
		{
			// An index that is negative or past the end yields null instead of throwing.
			List<WorksheetReference> worksheetReferences = this.WorksheetReferences;

			if (externalSheetIndex < 0 ||
				worksheetReferences.Count <= externalSheetIndex)
				return null;

			return worksheetReferences[externalSheetIndex];
		}
        #endregion //GetWorksheetReference

        #region Load

		public WorkItem Load()
		{
			// The cleanup runs only after the asynchronous LoadCore work completes. Protected
			// sheets get their range protection state initialised at that point.
			return this.LoadCore().Then(() =>
			{
				var wb = this.Workbook;

				// The loop walks backwards so that RemoveAt does not shift sheets that are still
				// to be visited. Only sheets of BiffSheetType.Sheet survive loading.
				for (int i = wb.Worksheets.Count - 1; i >= 0; --i)
				{
					if (wb.Worksheets[i].BiffType != BiffSheetType.Sheet)
						wb.Worksheets.RemoveAt(i);
					else if (wb.Worksheets[i].IsProtected)
						wb.Worksheets[i].Protection.InitializeIsProtectedOfRanges();
				}
			});
		}
		#endregion //Load

        #region OnAfterLoadGlobalSettings

		public virtual void OnAfterLoadGlobalSettings()
		{
			Workbook workbook = this.Workbook;
			WorkbookWindowOptions windowOptions = workbook.WindowOptions;

			// SelectedSheetIndex must be valid for the Sheets collection once loading is done.
			windowOptions.SelectedSheet = workbook.Sheets[windowOptions.SelectedSheetIndex];

			if (workbook.HasCustomViews)
			{
				foreach (CustomView customView in workbook.CustomViews)
				{
					int selectedTabId = customView.WindowOptions.SelectedWorksheetTabId;

					// A negative tab id means no selection and is skipped. An id with no matching
					// sheet leaves the view's selection untouched.
					if (selectedTabId >= 0)
					{
						Sheet sheet = workbook.GetSheetById((ushort)selectedTabId);

						if (sheet != null)
							customView.WindowOptions.SelectedSheet = sheet;
					}
				}
			}

			workbook.CellFormats.DefaultElement = this.GetLoadedDefaultCellFormat();
			// The first loaded font becomes the workbook default, so at least one font must have
			// been read.
			workbook.Fonts.DefaultElement = this.Fonts[0];
		}
		#endregion //OnAfterLoadGlobalSettings

        #region SetAreaFormatInfo<T>

		public void SetAreaFormatInfo<T>(
			WorksheetTableAreaFormatsCollection<T> areaFormats, 
			T area, 
			Func<T, CellFormatValue, bool> canAreaFormatValueBeSetCallback, 
			WorkbookStyle style, 
			WorksheetCellFormatData dxf)
		{
			this.SetAreaFormatInfo<T>(areaFormats, area, canAreaFormatValueBeSetCallback, style, dxf, null);
		}

		public void SetAreaFormatInfo<T>(
			WorksheetTableAreaFormatsCollection<T> areaFormats, 
			T area, 
			Func<T, CellFormatValue, bool> canAreaFormatValueBeSetCallback, 
			WorkbookStyle style, 
			WorksheetCellFormatData dxf,
			WorksheetCellFormatData dxfBorders,
			params CellFormatValue[] borderValues)
		{
			// With nothing to apply, the area format is left unchanged.
			if (style == null && dxf == null && dxfBorders == null)
				return;

			// A missing dxf is replaced by an empty differential format, and a missing style by
			// the Normal style. This way the style alone can still be pushed to the area.
			if (dxf == null)
				dxf = this.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);

			if (style == null)
				style = this.Workbook.Styles.NormalStyle;

			dxf.SetStyleInternal(style);

			// Border values are copied from the separate border format only when that format
			// actually flags border formatting.
			if (dxfBorders != null && borderValues.Length > 0 && 
				Utilities.TestFlag(dxfBorders.FormatOptions, WorksheetCellFormatOptions.ApplyBorderFormatting))
			{
				for (int i = 0; i < borderValues.Length; i++)
					Utilities.CopyCellFormatValue(dxfBorders, dxf, borderValues[i]);
			}

			WorksheetTableAreaFormatProxy<T> areaFormat = areaFormats.GetFormatProxy(this.Workbook, area);

			// CellFormatValue is walked as single-bit flags by shifting left from Alignment until
			// _EndValue. The callback decides, for each value, whether the area accepts it.
			for (var value = CellFormatValue.Alignment; value != CellFormatValue._EndValue; value = (CellFormatValue)((int)value << 1))
			{
				if (canAreaFormatValueBeSetCallback(area, value))
					Utilities.CopyCellFormatValue(dxf, areaFormat, value);
			}
		}
		#endregion //SetAreaFormatInfo<T>

        #endregion //Public

        #region Private

		#region ParseHiddenColumnsFromFormula

		private static void ParseHiddenColumnsFromFormula(Worksheet worksheet, CustomView customView, Formula formula)
		{
			// The true argument is passed when asking the view for its hidden column set. A null
			// result ends the method without change.
			var columns = customView.GetHiddenColumns(worksheet, true);
			if (columns == null) return;

			List<CellAddressRange> ranges = Utilities.GetRangesFromFormula(formula);

			for (int i = 0; i < ranges.Count; i++)
			{
				var range = ranges[i];
				// Each range in the formula adds its full column span, from the top-left column to
				// the bottom-right column.
				columns.AddRange(range.TopLeftCellAddress.Column, range.BottomRightCellAddress.Column);
			}
		} 
		#endregion //ParseHiddenColumnsFromFormula

		#region ParseHiddenRowsFromFormula

		private static void ParseHiddenRowsFromFormula(Worksheet worksheet, CustomView customView, Formula formula)
		{
			var rows = customView.GetHiddenRows(worksheet, true);
			if (rows == null) return;

			List<CellAddressRange> ranges = Utilities.GetRangesFromFormula(formula);

			for (int i = 0; i < ranges.Count; i++)
			{
				var range = ranges[i];
				// Each range in the formula adds its full row span, from the top-left row to the
				// bottom-right row.
				rows.AddRange(range.TopLeftCellAddress.Row, range.BottomRightCellAddress.Row);
			}
		} 
		#endregion //ParseHiddenRowsFromFormula

		#region TryExtractCustomViewInfo

		private bool TryExtractCustomViewInfo(NamedReference reference)
		{
			// Only sheet-scoped names can carry custom view data.
			if (!(reference.Scope is Worksheet))
				return false;

			Worksheet scope = (Worksheet)reference.Scope;

			Match match = CustomViewInfoName.Match(reference.Name);
			if (!match.Success)
				return false;

			// Find Custom View Info
			string localSheetId = match.Value.Substring(2, 36).Replace("_", "");
			Guid localSheetGuid = new Guid(localSheetId);

			CustomView customView = this.Workbook.CustomViews[localSheetGuid];
			if (customView == null)
				return false;

			// The suffix after ".wvu." selects the kind of data. It is lower-cased with the
			// invariant culture, so "Print_Titles" would not match, but "PrintTitles" would.
			int match1Length = match.Length;
			int match2Length = reference.Name.Length - match1Length;
			string name = reference.Name.Substring(match1Length, match2Length).ToLower(CultureInfo.InvariantCulture);

			switch (name)
			{
				case "cols":
					ParseHiddenColumnsFromFormula(scope, customView, reference.FormulaInternal);
					break;
				case "rows":
					ParseHiddenRowsFromFormula(scope, customView, reference.FormulaInternal);
					break;
				case "printarea":
					var printOptions = customView.GetPrintOptions(scope, true);
					NamedReferenceBase.LoadPrintAreas(reference, printOptions);
					break;
				case "printtitles":
					var printOptions2 = customView.GetPrintOptions(scope, true);
					NamedReferenceBase.LoadPrintTitles(reference, printOptions2);
					break;
			}

			// Once a matching custom view is found, true is returned even for an unrecognised
			// suffix. That suffix is then discarded rather than kept as a hidden name.
			return true;
		} 
		#endregion //TryExtractCustomViewInfo

        #endregion //Private

        #region Abstract

		/// <summary>
		/// Implemented per file format to read the workbook contents. Load chains its sheet cleanup
		/// after the returned work item.
		/// </summary>
		protected abstract WorkItem LoadCore();

        #endregion // Abstract

        #endregion //Methods
	}

	#endregion //WorkbookLoadManager Class
}
