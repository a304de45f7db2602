/*
 * Loads and saves the SpreadsheetML pieces that several workbook parts share: defined names, font
 * properties, colors, rich-text runs, cell values and drawing anchors. On load, the Register
 * methods attach element handlers to a part manager, and those handlers talk to each other only
 * through its context stack. An element handler pushes a new object such as an anchor, marker, run
 * font or ColorInfo, and the handlers for its child elements find that object with Get and fill it
 * in. On save, the Save methods write an element's start through a SpreadsheetMLMain writer, write
 * each child the same way, and then close it with WriteEndElement. Cell values are parsed from
 * their text according to the cell type on the stack, and numeric text is parsed through a small
 * per-thread cache.
 */
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	/// <summary>
	/// Static helpers, mostly extension methods on XmlPartManagerBase, that the XLSX part managers
	/// share for both reading and writing.
	/// </summary>
	internal static class ObjectModelCommonPartHelpers
	{
		#region Inner Classes

		/// <summary>
		/// Per-thread cache that maps numeric cell text to a boxed double, so repeated values such
		/// as "2.5" are parsed and boxed only once. It holds at most MaxCount entries, and the
		/// oldest entry is evicted first.
		/// </summary>
		private class DoubleValueCache
		{
			#region Constants

			/// <summary>
			/// Size of the ring of remembered source strings, which is also the largest number of
			/// entries the dictionary can hold.
			/// </summary>
			private const int MaxCount = 512;

			#endregion // Constants

			#region Member Variables

			/// <summary>
			/// Each thread gets its own instance, created on first use in Get, so the dictionary
			/// and ring index are never shared between threads and need no lock.
			/// </summary>
			[ThreadStatic]
			private static DoubleValueCache	_instance;

			/// <summary>
			/// Ring buffer of the strings added to _cache, in insertion order; the slot at
			/// _nextSourceIndex holds the oldest one once the ring has filled.
			/// </summary>
			private readonly string[]		_cachedSources = new string[MaxCount];
			/// <summary>
			/// Maps the source text to the boxed double parsed from it; the value is typed object
			/// so callers get the same box back on every hit.
			/// </summary>
			private readonly Dictionary<string, object> _cache = new Dictionary<string, object>();

			/// <summary>
			/// Next ring slot to write, kept in 0..MaxCount-1.
			/// </summary>
			private int _nextSourceIndex;

			#endregion // Member Variables

			#region Methods

			/// <summary>
			/// Returns the cached box on a hit. On a miss it evicts the string in the current ring
			/// slot, if any, records the new string there, advances the slot and parses. For
			/// example, after 512 distinct strings the index has wrapped to 0, so the 513th string
			/// removes the first one from the dictionary.
			/// </summary>
			public static object Get(string value)
			{
				var instance = _instance;
				if (instance == null)
					_instance = instance = new DoubleValueCache();

				object result;
				if (instance._cache.TryGetValue(value, out result))
					return result;

				// A non-null slot means the ring has wrapped, and its string is the oldest entry,
				// so it is removed to keep the dictionary within MaxCount entries.
				if (instance._cachedSources[instance._nextSourceIndex] != null)
					instance._cache.Remove(instance._cachedSources[instance._nextSourceIndex]);

				instance._cachedSources[instance._nextSourceIndex] = value;
				// Wraps the slot index: 511 becomes 512 % 512 = 0.
				instance._nextSourceIndex = ++instance._nextSourceIndex % MaxCount;

				// Parses with the invariant culture, because XLSX stores numbers with '.' as the
				// decimal separator whatever the machine's locale. If parsing throws, the string
				// still takes a ring slot but gets no dictionary entry, and when that slot is
				// later evicted, Remove simply finds nothing.
				return instance._cache[value] = double.Parse(value, CultureInfo.InvariantCulture);
			}
			#endregion // Methods
		}

		#endregion Inner Classes

		#region Delegates

		/// <summary>
		/// Signature shared by the color-element readers, so LoadColorInfo and
		/// LoadColorInfoInternal can read color elements that have the same attributes but
		/// different element names.
		/// </summary>
		public delegate void ReadCT_ColorElementCallback(XmlPartManagerBase partManager, out bool? autoValue, out uint? indexedValue, out ST_UnsignedIntHex? rgbValue, out uint? themeValue, out double tintValue);

		#endregion // Delegates

		#region Methods

		#region ReadXml

		private static void LoadAbsoluteAnchorElement(XmlPartManagerBase partManager)
		{
			partManager.ContextStack.Push(new CT_AbsoluteAnchor());
		}

		/// <summary>
		/// Handles the spreadsheetml anchor element, which is only read while a WorksheetShape is
		/// on the context stack. It turns its two flags into a two-cell anchor's EditAs and pushes
		/// that anchor, so that the from, to and clientData handlers find it.
		/// </summary>
		private static void LoadAnchorElement(XmlPartManagerBase partManager)
		{
			WorksheetShape shape = partManager.ContextStack.Get<WorksheetShape>();
			if (shape == null)
				return;

			bool moveWithCells;
			bool sizeWithCells;
			SpreadsheetMLMain.ReadAnchorElement(partManager,
				out moveWithCells,
				out sizeWithCells);

			// Mapping: move and size gives twoCell, move without size gives oneCell, and no move
			// gives absolute whatever sizeWithCells says.
			ST_EditAs editAs;
			if (moveWithCells)
			{
				if (sizeWithCells)
					editAs = ST_EditAs.twoCell;
				else
					editAs = ST_EditAs.oneCell;
			}
			else
			{
				editAs = ST_EditAs.absolute;
			}

			CT_TwoCellAnchor anchor = new CT_TwoCellAnchor();
			anchor.EditAs = editAs;
			partManager.ContextStack.Push(anchor);
		}

		private static void LoadBElement(XmlPartManagerBase partManager)
		{
			IWorkbookFont font = partManager.ContextStack.Get<IWorkbookFont>();
			if (font == null)
				return;

			bool val;
			SpreadsheetMLMain.ReadBElement(partManager,
				out val);

			font.Bold = XlsxUtilities.ToExcelDefaultableBoolean(val);
		}

		/// <summary>
		/// Attaches the lock and print flags to whichever anchor type (EG_Anchor) the context stack
		/// holds; without one the element is ignored.
		/// </summary>
		private static void LoadClientDataElement(XmlPartManagerBase partManager)
		{
			EG_Anchor anchor = partManager.ContextStack.Get<EG_Anchor>();
			if (anchor == null)
				return;

			bool locksWithSheet;
			bool printsWithSheet;
			DrawingMLSpreadsheetDrawing.ReadClientDataElement(partManager,
				out locksWithSheet,
				out printsWithSheet);

			CT_AnchorClientData clientData = new CT_AnchorClientData();
			clientData.FLocksWithSheet = locksWithSheet;
			clientData.FPrintsWithSheet = printsWithSheet;
			anchor.ClientData = clientData;
		}

		/// <summary>
		/// Sets the column on the CT_Marker that the from or to handler pushed; a col element with
		/// no marker on the stack is ignored. The colOff, row and rowOff handlers below work the
		/// same way.
		/// </summary>
		private static void LoadColElement(XmlPartManagerBase partManager)
		{
			CT_Marker from = partManager.ContextStack.Get<CT_Marker>();
			if (from == null)
				return;

			int val;
			DrawingMLSpreadsheetDrawing.ReadColElement(partManager,
				out val);

			from.Col = val;
		}

		private static void LoadColOffElement(XmlPartManagerBase partManager)
		{
			CT_Marker from = partManager.ContextStack.Get<CT_Marker>();
			if (from == null)
				return;

			ST_Coordinate val;
			DrawingMLSpreadsheetDrawing.ReadColOffElement(partManager,
				out val);

			from.ColOff = val;
		}

		/// <summary>
		/// A color element means different things depending on context. Inside a conditional format
		/// on a worksheet part it is delegated to the worksheet part manager; otherwise its raw
		/// attributes are copied onto the ColorInfo on the stack, such as the placeholder that
		/// LoadRPrElement pushes for a run font.
		/// </summary>
		private static void LoadColorElement(XmlPartManagerBase partManager)
		{
			ObjectModelWorksheetPartManager worksheetPartManager = partManager as ObjectModelWorksheetPartManager;
			ConditionalFormatInfo conditionalFormatInfo = worksheetPartManager != null
				? worksheetPartManager.ContextStack.Get<ConditionalFormatInfo>()
				: null;

			// Only a worksheet part manager can supply a ConditionalFormatInfo, so for every other
			// part this check is always false and the generic path runs.
			if (conditionalFormatInfo != null)
			{
				ObjectModelWorksheetPartManager.LoadColorElement(partManager);
				return;
			}

			ColorInfo color = partManager.ContextStack.Get<ColorInfo>();
			if (color == null)
				return;

			bool? autoValue;
			uint? indexedValue;
			ST_UnsignedIntHex? rgbValue;
			uint? themeValue;
			double tintValue;
			SpreadsheetMLMain.ReadColorElement(partManager,
				out autoValue,
				out indexedValue,
				out rgbValue,
				out themeValue,
				out tintValue);

			color.Auto = autoValue;
			color.Indexed = indexedValue;
			color.RGB = rgbValue;
			color.Theme = themeValue;
			color.Tint = tintValue;
		}

		#region LoadColorInfo

		/// <summary>
		/// Builds the public color model from a color element, choosing one source in priority
		/// order: auto, then rgb, then theme, then indexed. If none is present the result is
		/// Automatic.
		/// </summary>
		public static WorkbookColorInfo LoadColorInfo(XmlPartManagerBase partManager, ReadCT_ColorElementCallback callback)
		{
			bool? autoValue;
			uint? indexedValue;
			ST_UnsignedIntHex? rgbValue;
			uint? themeValue;
			double tintValue;
			callback(partManager, out autoValue, out indexedValue, out rgbValue, out themeValue, out tintValue);

			// auto="1" wins over any other attribute on the same element, and any tint is dropped.
			if (autoValue == true)
				return WorkbookColorInfo.Automatic;

			// A tint of 0 means no tint and is stored as null, so a later save writes 0 back; tint
			// -0.25 stays -0.25.
			double? tint = tintValue != 0 ? tintValue : null;

			// rgb takes precedence over theme; the 32-bit hex value is read as ARGB, so FF0000FF
			// is opaque blue.
			if (rgbValue != null)
				return new WorkbookColorInfo(Utilities.ColorFromArgb((int)(uint)rgbValue.Value), null, tint, true, false);

			if (themeValue != null)
				return new WorkbookColorInfo(null, (WorkbookThemeColorType)themeValue, tint, true, false);

			// Indexed colors are resolved against the workbook's palette, so the part manager's
			// document manager must already have its Workbook.
			if (indexedValue != null)
				return new WorkbookColorInfo(GetExcelDocumentManager(partManager).Workbook, (int)indexedValue);

			return WorkbookColorInfo.Automatic;
		}

		/// <summary>
		/// Unlike LoadColorInfo, this keeps every attribute as read, with no precedence and with a
		/// tint of 0 left as 0. ColorInfo.ResolveColorInfo decides later which one is used.
		/// </summary>
		public static ColorInfo LoadColorInfoInternal(XmlPartManagerBase partManager, ReadCT_ColorElementCallback callback)
		{
			bool? autoValue;
			uint? indexedValue;
			ST_UnsignedIntHex? rgbValue;
			uint? themeValue;
			double tintValue;
			callback(partManager, out autoValue, out indexedValue, out rgbValue, out themeValue, out tintValue);

			ColorInfo info = new ColorInfo();

			info.Auto = autoValue;
			info.Indexed = indexedValue;
			info.RGB = rgbValue;
			info.Theme = themeValue;
			info.Tint = tintValue;

			return info;
		}

		#endregion LoadColorInfo

		#region LoadDefinedNames

		/// <summary>
		/// Creates a NamedReference for a defined name in the workbook part, or, while an
		/// ExternalWorkbookReference is on the stack, hands the element to the external-name path.
		/// The formula is parsed right away, but the hidden flag is also queued in
		/// NamedReferenceInfos so that the load manager can apply it after every name exists.
		/// </summary>
		private static void LoadDefinedNameElement(XmlPartManagerBase partManager)
		{
			ObjectModelExcelDocumentManager manager = GetExcelDocumentManager(partManager);
			Workbook workbook = manager.Workbook;
			ExternalWorkbookReference externalWorkbook = partManager.ContextStack.Get<ExternalWorkbookReference>();
			if (externalWorkbook != null)
			{
				LoadDefinedNameElement_External(partManager, manager, workbook, externalWorkbook);
				return;
			}

			string definition;
			string name;
			string comment;
			string customMenu;
			string description;
			string help;
			string statusBar;
			uint? localSheetId;
			bool hidden;
			bool function;
			bool vbProcedure;
			bool xlm;
			uint? functionGroupId;
			string shortcutKey;
			bool publishToServer;
			bool workbookParameter;
			Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.ReadDefinedNameElement(partManager,
				out definition,
				out name,
				out comment,
				out customMenu,
				out description,
				out help,
				out statusBar,
				out localSheetId,
				out hidden,
				out function,
				out vbProcedure,
				out xlm,
				out functionGroupId,
				out shortcutKey,
				out publishToServer,
				out workbookParameter);

			bool isBuiltIn = false;

			// Built-in names such as print areas carry the six-character _xlnm. prefix in the
			// file; it is cut off here, so _xlnm.Print_Area becomes Print_Area.
			// SaveDefinedNameElement adds it back for names whose IsBuiltIn is true.
			if (name.StartsWith("_xlnm."))
			{
				name = name.Substring(6);
				isBuiltIn = true;
			}

			object scope;
			// localSheetId is a zero-based index into the loaded worksheets; an index at or beyond
			// the sheet count falls back to workbook scope. For example, id 5 in a workbook with 3
			// sheets gives a workbook-scoped name.
			if (localSheetId != null && localSheetId < workbook.Worksheets.Count)
			{
				scope = workbook.Worksheets[(int)localSheetId];
			}
			else
			{
				scope = workbook;
			}

			// The NamedReference is built against the collection and scope but is not added to it
			// here.
			NamedReference nameReference = new NamedReference(workbook.NamedReferences, scope, hidden == true);
			nameReference.Name = name;
			nameReference.IsFunction = function == true;
			nameReference.Comment = comment;

			// The definition is normalized in place before parsing, so the text that reaches
			// Formula.Parse can differ from the attribute.
			WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref definition);

			SingleTargetFormula formulaInternal = (SingleTargetFormula)Formula.Parse(definition,
														workbook.CellReferenceMode,
														FormulaType.NamedReference,
														workbook.CurrentFormat,
														CultureInfo.InvariantCulture,
														manager.LoadManager.OrderedExternalReferences);

			// The parse uses the invariant culture and the ordered external references, so
			// external workbook indexes in the definition such as [1] map to the references loaded
			// so far.
			nameReference.SetFormulaInternal(formulaInternal, false);

			WorkbookLoadManagerExcel2007.NamedReferenceInfo nameReferenceInfo = new WorkbookLoadManagerExcel2007.NamedReferenceInfo();
			nameReferenceInfo.Hidden = hidden == true;
			nameReferenceInfo.Reference = nameReference;

			// Keep track of the unique state of this name reference so it can be set later after they've all been loaded.
			manager.LoadManager.NamedReferenceInfos.Add(nameReferenceInfo);
		}

		/// <summary>
		/// Reads a name defined inside an external link part. The name belongs to the most recently
		/// added workbook reference, so the external workbook's reference must be in
		/// WorkbookReferences before its definedName elements are read.
		/// </summary>
		private static void LoadDefinedNameElement_External(XmlPartManagerBase partManager, ObjectModelExcelDocumentManager manager, Workbook workbook, ExternalWorkbookReference externalWorkbook)
		{
			string name;
			string refersTo;
			uint? sheetId;

			Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.ReadDefinedNameElement(partManager,
				out name,
				out refersTo,
				out sheetId);

			// Takes the last entry; an empty list would make this index -1.
			List<WorkbookReferenceBase> workbookReferences = manager.LoadManager.WorkbookReferences;
			WorkbookReferenceBase workbookReference = workbookReferences[workbookReferences.Count - 1];
			object scope = workbookReference;
			if (sheetId != null)
			{
				// A sheetId scopes the name to that sheet of the external workbook; without one it
				// is scoped to the external workbook itself.
				scope = workbookReference.GetWorksheetReference((int)sheetId);
			}

			// Gets the named reference, or creates it; it is created even when refersTo is
			// missing, so a name with no refersTo is still registered, just without a formula.
			NamedReferenceBase nameReference = workbookReference.GetNamedReference(name, scope, true);
			if (refersTo == null)
			{
				return;
			}

			// External refersTo values may omit the leading equals sign that Formula.Parse
			// expects, so "Sheet1!$A$1" becomes "=Sheet1!$A$1".
			if (refersTo.StartsWith("=") == false)
			{
				refersTo = "=" + refersTo;
			}

			Formula formula;
			FormulaParseException parseException;
			// A definition that doesn't parse is replaced by a #REF! error formula instead of
			// failing the whole load.
			if (Formula.TryParse(refersTo, CellReferenceMode.A1, FormulaType.ExternalNamedReference, workbook.CurrentFormat, CultureInfo.InvariantCulture, manager.LoadManager.OrderedExternalReferences, out formula, out parseException) == false)
			{
				formula = Formula.Parse("=#REF!", CellReferenceMode.A1, FormulaType.ExternalNamedReference, workbook.CurrentFormat, CultureInfo.InvariantCulture, manager.LoadManager.OrderedExternalReferences);
			}

			// 3D references in the formula point at sheets of the external workbook, so each one
			// is retargeted to that workbook reference; references without a sheet are left as
			// parsed.
			for (int i = 0; i < formula.PostfixTokenList.Length; i++)
			{
				ReferenceToken referenceToken = formula.PostfixTokenList[i] as ReferenceToken;
				if (referenceToken != null && referenceToken.Is3DReference)
				{
					referenceToken.SetWorkbookReference(externalWorkbook);
				}
			}

			nameReference.FormulaInternal = (SingleTargetFormula)formula;
		}

		private static void LoadDefinedNamesElement(XmlPartManagerBase partManager)
		{
		}
		#endregion LoadDefinedNames

		/// <summary>
		/// Sets the size on a one-cell anchor if there is one, and otherwise on an absolute anchor.
		/// Two-cell anchors have no ext, so for them the element changes nothing.
		/// </summary>
		private static void LoadExtElement(XmlPartManagerBase partManager)
		{
			ST_PositiveCoordinate cx;
			ST_PositiveCoordinate cy;
			Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.DrawingMLSpreadsheetDrawing.ReadExtElement(partManager,
				out cx,
				out cy);

			CT_PositiveSize2D size = new CT_PositiveSize2D();
			size.CX = cx;
			size.CY = cy;

			// The one-cell anchor is checked first; when one is on the stack, an absolute anchor
			// also on the stack is not touched.
			CT_OneCellAnchor oneCellAnchor = partManager.ContextStack.Get<CT_OneCellAnchor>();
			if (oneCellAnchor != null)
			{
				oneCellAnchor.Ext = size;
				return;
			}

			CT_AbsoluteAnchor absoluteAnchor = partManager.ContextStack.Get<CT_AbsoluteAnchor>();
			if (absoluteAnchor != null)
			{
				absoluteAnchor.Ext = size;
				return;
			}
		}

		private static void LoadFamilyElement(XmlPartManagerBase partManager)
		{
			int val;
			Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.ReadFamilyElement(partManager,
				out val);
		}

		/// <summary>
		/// Pushes the new marker before linking it to an anchor, so the col, colOff, row and rowOff
		/// handlers find it even when no anchor takes it.
		/// </summary>
		private static void LoadFromElement(XmlPartManagerBase partManager)
		{
			CT_Marker from = new CT_Marker();
			partManager.ContextStack.Push(from);

			CT_TwoCellAnchor twoCellAnchor = partManager.ContextStack.Get<CT_TwoCellAnchor>();
			if (twoCellAnchor != null)
			{
				twoCellAnchor.From = from;
				return;
			}

			CT_OneCellAnchor oneCellAnchor = partManager.ContextStack.Get<CT_OneCellAnchor>();
			if (oneCellAnchor != null)
			{
				oneCellAnchor.From = from;
				return;
			}
		}

		/// <summary>
		/// Sets the italic flag on the font on the stack; the b and strike handlers do the same for
		/// bold and strikeout.
		/// </summary>
		private static void LoadIElement(XmlPartManagerBase partManager)
		{
			IWorkbookFont font = partManager.ContextStack.Get<IWorkbookFont>();
			if (font == null)
				return;

			bool val;
			SpreadsheetMLMain.ReadIElement(partManager,
				out val);

			font.Italic = XlsxUtilities.ToExcelDefaultableBoolean(val);
		}

		/// <summary>
		/// Shared by the font-level name element and the run-level rFont element; readElement is
		/// the reader for whichever element was registered.
		/// </summary>
		private static void LoadNameElement(XmlPartManagerBase partManager, ReadFontNameElementCallback readElement)
		{
			IWorkbookFont font = partManager.ContextStack.Get<IWorkbookFont>();
			if (font == null)
				return;

			string val;
			readElement(partManager, out val);

			font.Name = val;
		}

		private static void LoadOneCellAnchorElement(XmlPartManagerBase partManager)
		{
			partManager.ContextStack.Push(new CT_OneCellAnchor());
		}

		/// <summary>
		/// Only absolute anchors have a pos; the offset is read as EMU coordinates into a
		/// CT_Point2D.
		/// </summary>
		private static void LoadPosElement(XmlPartManagerBase partManager)
		{
			CT_AbsoluteAnchor absoluteAnchor = partManager.ContextStack.Get<CT_AbsoluteAnchor>();
			if (absoluteAnchor == null)
				return;

			ST_Coordinate x;
			ST_Coordinate y;
			DrawingMLSpreadsheetDrawing.ReadPosElement(partManager,
				out x,
				out y);

			CT_Point2D pos = new CT_Point2D();
			pos.X = x;
			pos.Y = y;
			absoluteAnchor.Pos = pos;
		}

		private static void LoadRowElement(XmlPartManagerBase partManager)
		{
			CT_Marker from = partManager.ContextStack.Get<CT_Marker>();
			if (from == null)
				return;

			int val;
			Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.DrawingMLSpreadsheetDrawing.ReadRowElement(partManager,
				out val);

			from.Row = val;
		}

		private static void LoadRowOffElement(XmlPartManagerBase partManager)
		{
			CT_Marker from = partManager.ContextStack.Get<CT_Marker>();
			if (from == null)
				return;

			ST_Coordinate val;
			Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.DrawingMLSpreadsheetDrawing.ReadRowOffElement(partManager,
				out val);

			from.RowOff = val;
		}

		private static void LoadRElement(XmlPartManagerBase partManager)
		{
		}

		/// <summary>
		/// Starts a formatting run at the current end of the string's text, because t elements
		/// append text as they are read. If "Hello " (6 characters) has been read, the new run
		/// starts at index 6. The run's font and a placeholder ColorInfo are pushed for the font
		/// property handlers.
		/// </summary>
		private static void LoadRPrElement(XmlPartManagerBase partManager)
		{
			FormattedStringElement element = partManager.ContextStack.Get<FormattedStringElement>();
			if (element == null)
				return;

			// A string with no text yet gives length 0, so a run before any t element starts at
			// the beginning.
			int length = 0;
			string unformattedString = element.UnformattedString;
			if (unformattedString != null)
				length = element.UnformattedString.Length;

			FormattedStringRun run = new FormattedStringRun(element, length);
			element.FormattingRuns.Add(run);

			// The run's font proxy is pushed first, so the b, i, sz and similar handlers that ask
			// for IWorkbookFont set properties on this run.
			partManager.ContextStack.Push(run.GetFontInternal(GetExcelDocumentManager(partManager).Workbook));

			// Since there is no Auto property for fonts, but it uses ColorInfo to set automatic colors, push a temporary color info so
			// the code generator won't try to save an automatic color value.
			ColorInfo color = new ColorInfo();
			partManager.ContextStack.Push(color);
		}

		/// <summary>
		/// Runs after all rPr children are loaded, so the font proxy and the color placeholder
		/// pushed by LoadRPrElement are already filled in. If either is missing, nothing is
		/// applied.
		/// </summary>
		private static void LoadRPrEndElement(XmlPartManagerBase partManager)
		{
			// Create the run font from the data we loaded in the context stack.
			ColorInfo color = partManager.ContextStack.Get<ColorInfo>();
			WorkbookFontProxy font = partManager.ContextStack.Get<WorkbookFontProxy>();
			if (color == null || font == null)
				return;

			ObjectModelExcelDocumentManager manager = GetExcelDocumentManager(partManager);

			// Only set the color info property on the font if there was actually a color element present.
			if (color.IsDefault == false)
				font.ColorInfo = color.ResolveColorInfo(manager.LoadManager);

			// Add the font style to the workbook.
			font.SetFontFormatting(font.Element.ResolvedFontData(partManager.ContextStack.Get<IWorkbookFontDefaultsResolver>()));
		}

		private static void LoadStrikeElement(XmlPartManagerBase partManager)
		{
			IWorkbookFont font = partManager.ContextStack.Get<IWorkbookFont>();
			if (font == null)
				return;

			bool val;
			SpreadsheetMLMain.ReadStrikeElement(partManager,
				out val);

			font.Strikeout = XlsxUtilities.ToExcelDefaultableBoolean(val);
		}

		/// <summary>
		/// The font size is read in points and stored as twentieths of a point.
		/// </summary>
		private static void LoadSzElement(XmlPartManagerBase partManager)
		{
			IWorkbookFont font = partManager.ContextStack.Get<IWorkbookFont>();
			if (font == null)
				return;

			double val;
			SpreadsheetMLMain.ReadSzElement(partManager,
				out val);

			// Points times 20, rounded to the nearest integer, with halves going to the even
			// neighbor: sz 11 gives 220, and sz 10.5 gives 210.
			font.Height = Convert.ToInt32(val * 20.0);
		}

		/// <summary>
		/// Appends the text to the string on the stack, so a string made of several runs builds up
		/// its full text in document order; a t element with no text leaves the string unchanged.
		/// </summary>
		private static void LoadTElement(XmlPartManagerBase partManager)
		{
			StringElement element = partManager.ContextStack.Get<StringElement>();
			if (element == null)
				return;

			string text;
			Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.ReadTElement(partManager,
				out text);

			element.UnformattedString = text != null ? element.UnformattedString + text : element.UnformattedString;
		}

		/// <summary>
		/// Creates the end marker of a two-cell anchor and pushes it, so the col and row handlers
		/// that follow fill it in; without a two-cell anchor the element is ignored.
		/// </summary>
		private static void LoadToElement(XmlPartManagerBase partManager)
		{
			CT_TwoCellAnchor twoCellAnchor = partManager.ContextStack.Get<CT_TwoCellAnchor>();
			if (twoCellAnchor == null)
				return;

			CT_Marker to = new CT_Marker();
			twoCellAnchor.To = to;
			partManager.ContextStack.Push(to);
		}

		/// <summary>
		/// Takes EditAs straight from the element and pushes the anchor for its from, to and
		/// clientData children.
		/// </summary>
		private static void LoadTwoCellAnchorElement(XmlPartManagerBase partManager)
		{
			ST_EditAs editAs;
			DrawingMLSpreadsheetDrawing.ReadTwoCellAnchorElement(partManager,
				out editAs);

			CT_TwoCellAnchor anchor = new CT_TwoCellAnchor();
			anchor.EditAs = editAs;
			partManager.ContextStack.Push(anchor);
		}

		private static void LoadUElement(XmlPartManagerBase partManager)
		{
			IWorkbookFont font = partManager.ContextStack.Get<IWorkbookFont>();
			if (font == null)
				return;

			ST_UnderlineValues val;
			SpreadsheetMLMain.ReadUElement(partManager,
				out val);

			font.UnderlineStyle = XlsxUtilities.ToFontUnderlineStyle(val);
		}

		/// <summary>
		/// Turns the text of a v element into a cell value, using the ST_CellType that the cell
		/// handler put on the context stack.
		/// </summary>
		public static object LoadVElementHelper(this XmlPartManagerBase partManager, short columnIndex)
		{
			string val;
			Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.ReadVElement(partManager,
				out val);

			ObjectModelExcelDocumentManager manager = GetExcelDocumentManager(partManager);
			// b gives a boolean, d a DateTime, e an error value and s an entry of the shared
			// string table. n gives a boxed double, and str, inlineStr and anything else give the
			// text itself.
			switch (partManager.ContextStack.Get<ST_CellType>())
			{
				case ST_CellType.b:
					return ST_OnOff.ParseBool(val);
				case ST_CellType.d:
					return DateTime.Parse(val);
				case ST_CellType.n:
					if (val == null)
						return null;

					// "0" and "1" are very common, so they reuse shared boxes and never reach the
					// cache.
					switch (val)
					{
						case "0":
							return KnownBoxes.Double_Zero;
						case "1":
							return KnownBoxes.Double_One;
					}
					// Any other number goes through the per-thread DoubleValueCache, so repeated
					// values share one boxed double.
					return ObjectModelCommonPartHelpers.DoubleValueCache.Get(val);
				case ST_CellType.e:
					return FormulaParser.ParseError(val, CultureInfo.InvariantCulture);
				case ST_CellType.s:
					if (val == null)
						return null;

					// A missing or non-numeric index gives null instead of an exception.
					int sstIndex;
					if (!int.TryParse(val, out sstIndex))
						return null;

					// An index past the end of the loaded shared string table, such as 10 in a
					// table of 10 entries, gives null.
					if (sstIndex >= manager.LoadManager.SharedStringTable.Count)
						return null;

					var element = manager.LoadManager.SharedStringTable[sstIndex];

					// Only an element that actually has runs is wrapped in a new FormattedString;
					// a plain entry is returned as the stored element itself.
					var formattedStringElement = element as FormattedStringElement;
					if (formattedStringElement != null && formattedStringElement.HasFormatting)
						return new FormattedString(manager.Workbook, formattedStringElement);

					return element;
				case ST_CellType.inlineStr:
				case ST_CellType.str:
				default:
					// Text cells never produce null: a missing v gives an empty string.
					return val ?? string.Empty;
			}
		}

		/// <summary>
		/// Maps the vertAlign value (baseline, superscript, subscript) onto the font's
		/// superscript/subscript style.
		/// </summary>
		private static void LoadVertAlignElement(XmlPartManagerBase partManager)
		{
			IWorkbookFont font = partManager.ContextStack.Get<IWorkbookFont>();
			if (font == null)
				return;

			ST_VerticalAlignRun val;
			SpreadsheetMLMain.ReadVertAlignElement(partManager,	out val);

			font.SuperscriptSubscriptStyle = XlsxUtilities.ToFontSuperscriptSubscriptStyle(val);
		}

		/// <summary>
		/// A scheme element links the font to the theme's major or minor font, so the name already
		/// loaded is replaced with the font that the load manager's collection gives for it.
		/// </summary>
		private static void LoadSchemeElement(XmlPartManagerBase partManager)
		{
			IWorkbookFont font = partManager.ContextStack.Get<IWorkbookFont>();
			if (font == null)
				return;

			ST_FontScheme val;
			SpreadsheetMLMain.ReadSchemeElement(
				partManager,
				out val);

			WorkbookLoadManagerExcel2007 loadManager = GetExcelDocumentManager(partManager).LoadManager;

			WorkbookLoadManagerExcel2007.FontCollection fonts = null;
			// none, and any value not listed here, leaves fonts null and keeps the name.
			switch (val)
			{
				case ST_FontScheme.major:
					fonts = loadManager.MajorFonts;
					break;
				case ST_FontScheme.minor:
					fonts = loadManager.MinorFonts;
					break;
				case ST_FontScheme.none:
					break;
			}

			// If the collection has no current font, GetCurrentFont returns null and the name read
			// earlier is kept.
			if (fonts != null)
			{
				string newName = fonts.GetCurrentFont();
				if (newName != null)
					font.Name = newName;
			}
		}
		#endregion ReadXml

		#region RegisterCallbacks

		/// <summary>
		/// Registers the definedName handler that creates each name.
		/// </summary>
		public static void RegisterDefinedNamesElementCallbacks(XmlPartManagerBase partManager)
		{
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/definedName",   LoadDefinedNameElement, true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/definedNames",  LoadDefinedNamesElement, true);
		}
		public delegate void ReadFontNameElementCallback(XmlPartManagerBase partManager, out string valValue);
		/// <summary>
		/// Registers one handler for each font property element. The name element differs between
		/// contexts, so its element name and reader are passed in, and the same handlers can serve
		/// both fonts and run properties.
		/// </summary>
		public static void RegisterFontPropertyElementCallbacks(XmlPartManagerBase partManager, string fontNameStrictElementName, ReadFontNameElementCallback readFontNameElement)
		{
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/b",          p => LoadBElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/color",      p => LoadColorElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/family",     p => LoadFamilyElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/i",          p => LoadIElement(p), true);
			partManager.RegisterOnElementLoadedCallback(fontNameStrictElementName,                                   p => LoadNameElement(p, readFontNameElement), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/strike",     p => LoadStrikeElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sz",         p => LoadSzElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/u",          p => LoadUElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/vertAlign",  p => LoadVertAlignElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/scheme",     p => LoadSchemeElement(p), true);
		}

		/// <summary>
		/// The callbacks of the rich text of a string (CT_Rst: shared strings, inline strings, comments): the runs (r),
		/// their properties (rPr, whose font name is rFont) with the font elements, and the text (t).
		/// </summary>
		public static void RegisterFormattedStringElementCallbacks(XmlPartManagerBase partManager)
		{
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/r",          p => LoadRElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/rPr",        p => LoadRPrElement(p), true);
			partManager.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/rPr",       p => LoadRPrEndElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/t",          p => LoadTElement(p), true);
			RegisterFontPropertyElementCallbacks(partManager, "http://purl.oclc.org/ooxml/spreadsheetml/main/rFont", SpreadsheetMLMain.ReadRFontElement);
		}

		/// <summary>
		/// Registers the handlers for both the spreadsheetml anchor and the drawing anchors.
		/// Together they build the anchor object and its markers on the context stack, and these
		/// handlers rely on it.
		/// </summary>
		public static void RegisterShapeAnchorElementCallbacks(XmlPartManagerBase partManager)
		{	
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/anchor",                        p => LoadAnchorElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/absoluteAnchor",      p => LoadAbsoluteAnchorElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/clientData",          p => LoadClientDataElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/col",                 p => LoadColElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/colOff",              p => LoadColOffElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/ext",                 p => LoadExtElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/from",                p => LoadFromElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/oneCellAnchor",       p => LoadOneCellAnchorElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/pos",                 p => LoadPosElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/row",                 p => LoadRowElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/rowOff",              p => LoadRowOffElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/to",                  p => LoadToElement(p), true);
			partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/twoCellAnchor",       p => LoadTwoCellAnchorElement(p), true);
		}
			#endregion RegisterCallbacks
		#endregion Methods

		#region Helpers

		#region ReadXml Helpers

		/// <summary>
		/// Replaces each line break, whether CRLF or a lone LF, with replacement; null is returned
		/// as it is.
		/// </summary>
		internal static string EscapeNewLine(string text, string replacement)
		{
			if (text == null)
				return text;

			// CRLF is replaced first, so that it becomes one replacement instead of a CR followed
			// by one: with "|", "a\r\nb" becomes "a|b". A lone CR is left untouched.
			text = text.Replace("\r\n", replacement);
			text = text.Replace("\n", replacement);
			return text;
		}

		/// <summary>
		/// The cast assumes that every part manager using these helpers belongs to an
		/// ObjectModelExcelDocumentManager; any other document manager throws InvalidCastException.
		/// </summary>
		private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}
		#endregion ReadXml Helpers
		#region WriteXml Helpers

		/// <summary>
		/// Writes a color element through saveMethod, which writes the start tag and attributes,
		/// and then closes it.
		/// </summary>
		public static void SaveColorInfo(XmlPartManagerBase partManager, ColorInfo colorInfo, Action<XmlPartManagerBase, bool?, uint?, ST_UnsignedIntHex?, uint?, double> saveMethod)
		{
			// A null or default ColorInfo means no color element was loaded, so nothing is
			// written.
			if (colorInfo != null && colorInfo.IsDefault == false)
			{
				saveMethod(partManager,
					colorInfo.Auto,
					colorInfo.Indexed,
					colorInfo.RGB,
					colorInfo.Theme,
					colorInfo.Tint);
				partManager.XmlWriteManager.WriteEndElement();
			}
		}

		/// <summary>
		/// Writes exactly one color attribute for the color source, plus tint. The order mirrors
		/// LoadColorInfo: automatic, then a concrete color, then a theme color. The element is
		/// always written, even when none of these is set.
		/// </summary>
		public static void SaveColorInfo(XmlPartManagerBase partManager, WorkbookColorInfo colorInfo, ColorableItem item, Action<XmlPartManagerBase, bool?, uint?, ST_UnsignedIntHex?, uint?, double> saveMethod)
		{
			Workbook workbook = GetExcelDocumentManager(partManager).Workbook;
			
			bool? isAutomatic = null;
			uint? indexed = null;
			ST_UnsignedIntHex? rgb = null;
			uint? themeColorType = null;
			double tint = 0;

			if (colorInfo.IsAutomatic)
				isAutomatic = true;
			else if (colorInfo.Color != null)
			{
				var color = colorInfo.Color.Value;
				// System colors have no fixed ARGB value, so they are saved as a palette index
				// chosen for this kind of item; any other color is saved as its ARGB value.
				if (Utilities.ColorIsSystem(color))
					indexed = (uint)colorInfo.GetIndex(workbook, item);
				else
					rgb = new ST_UnsignedIntHex((uint)Utilities.ColorToArgb(color));
			}
			else if (colorInfo.ThemeColorType != null)
				themeColorType = (uint)colorInfo.ThemeColorType.Value;

			// A missing tint is written as 0, which LoadColorInfo reads back as no tint.
			if (colorInfo.Tint != null)
				tint = colorInfo.Tint.Value;

			saveMethod(partManager,
				isAutomatic,
				indexed,
				rgb,
				themeColorType,
				tint);
			partManager.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Writes the definedNames element for a workbook or external workbook reference; with no
		/// names at all the element is left out.
		/// </summary>
		public static void SaveDefinedNamesElement(this XmlPartManagerBase partManager, WorkbookReferenceBase workbookReference)
		{
			if (workbookReference.NamedReferences.Count == 0)
				return;

			SpreadsheetMLMain.WriteDefinedNamesElement(partManager);
			foreach (NamedReferenceBase namedReferenceBase in workbookReference.NamedReferences)
			{
				// A name without a formula, or whose formula has no tokens, is skipped, because a
				// definedName needs something to refer to.
				if (namedReferenceBase.FormulaInternal == null || namedReferenceBase.FormulaInternal.PostfixTokenList.Length == 0)
					continue;

				partManager.SaveDefinedNameElement(namedReferenceBase);
			}
			partManager.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Local names (NamedReference) are written with all their attributes. Any other name, such
		/// as an external workbook's, is written with only its name, with no refersTo or sheet id.
		/// </summary>
		private static void SaveDefinedNameElement(this XmlPartManagerBase partManager, NamedReferenceBase namedReferenceBase)
		{
			string name = namedReferenceBase.Name;
			NamedReference namedReference = namedReferenceBase as NamedReference;
			if (namedReference != null)
			{
				// Adds back the built-in prefix that LoadDefinedNameElement removes.
				if (namedReference.IsBuiltIn)
					name = "_xlnm." + name;

				uint? localSheetId = null;
				Worksheet worksheet = namedReference.Scope as Worksheet;
				if (worksheet != null)
				{
					// The sheet id is the worksheet's position in the save manager's sheet list,
					// that is, its index in the saved file, which LoadDefinedNameElement uses to
					// find the scope again.
					localSheetId = (uint)GetExcelDocumentManager(partManager).SaveManager.Sheets.IndexOf(worksheet);
				}

				string refersTo = null;
				if (namedReference.FormulaInternal != null)
				{
					refersTo = GetExcelDocumentManager(partManager).SaveManager.GetSerializableFormula(namedReference.FormulaInternal);
				}

				// There are properties for attributes on this element that are not used within this 
				// library but are included in the schema.

				SpreadsheetMLMain.WriteDefinedNameElement(partManager,
					refersTo,			// definition
					name,				// name
					namedReference.Comment,				// comment
					null,				// customMenu
					null,				// description
					null,				// help
					null,				// statusBar
					localSheetId,		// localSheedId
					namedReference.Hidden,				// hidden
					namedReference.IsFunction,				// function
					false,				// vbProcedure
					false,				// xlm
					null,				// functionGroupId
					null,				// shortcutKey
					false,				// publishToServer
					false				// workbookParameter
					);

				partManager.XmlWriteManager.WriteEndElement();
				return;
			}

			SpreadsheetMLMain.WriteDefinedNameElement(partManager,
				namedReferenceBase.Name,
				null,
				null);

			partManager.XmlWriteManager.WriteEndElement();
		}
		#endregion // WriteXml Helpers

		#region WriteXml

		/// <summary>
		/// Public entry point that writes a font element with a name child.
		/// </summary>
		public static void SaveFontElementHelper(XmlPartManagerBase partManager, IWorkbookFont font)
		{
			SaveFontElement(partManager, font);
		}

		public static void SaveFontElement(this XmlPartManagerBase partManager, IWorkbookFont font)
		{
			SaveFontElementHelper(partManager, font, SpreadsheetMLMain.WriteFontElement, SpreadsheetMLMain.WriteNameElement);
		}

		/// <summary>
		/// Writes a font container with the given root element and name writer, skipping every
		/// property that has its default value; a null font writes nothing. The children are
		/// written in a fixed order: name, family, b, i, strike, color, sz, u, vertAlign, scheme.
		/// </summary>
		private static void SaveFontElementHelper(this XmlPartManagerBase partManager, IWorkbookFont font, Action<XmlPartManagerBase> writeRootElement, Action<XmlPartManagerBase, string> writeFontNameElement)
		{
			if (font == null)
				return;

			writeRootElement(partManager);

			// Swiss is the family when the font has no name; with a name, the family is looked up
			// from that name.
			FontFamilyInternal family = FontFamilyInternal.Swiss;
			if (!String.IsNullOrEmpty(font.Name))
			{
				writeFontNameElement(partManager, font.Name);
				partManager.XmlWriteManager.WriteEndElement();

				family = font.Name.GetFontFamilyInternal();
			}

			// A family value of 0 is not written.
			if (family != 0)
			{
				SpreadsheetMLMain.WriteFamilyElement(partManager, (byte)family);
				partManager.XmlWriteManager.WriteEndElement();
			}

			// Only true is written; False and Default both leave the element out, the same way as
			// for italic and strikeout below.
			if (font.Bold == ExcelDefaultableBoolean.True)
			{
				SpreadsheetMLMain.WriteBElement(partManager, true);
				partManager.XmlWriteManager.WriteEndElement();
			}

			if (font.Italic == ExcelDefaultableBoolean.True)
			{
				SpreadsheetMLMain.WriteIElement(partManager, true);
				partManager.XmlWriteManager.WriteEndElement();
			}

			if (font.Strikeout == ExcelDefaultableBoolean.True)
			{
				SpreadsheetMLMain.WriteStrikeElement(partManager, true);
				partManager.XmlWriteManager.WriteEndElement();
			}

			if (font.ColorInfo != null)
			{
				SaveColorInfo(partManager, font.ColorInfo, ColorableItem.CellFont, SpreadsheetMLMain.WriteColorElement);
			}

			// Converts twentieths of a point back to points, e.g. 220 becomes 11; a font without a height of its own
			// (a differential format's) has no sz.
			if (font.Height >= 0)
			{
				SpreadsheetMLMain.WriteSzElement(partManager, font.Height / 20.0);
				partManager.XmlWriteManager.WriteEndElement();
			}

			// Underline is written only for a style that is neither the zero value nor Default.
			if ((byte)font.UnderlineStyle != 0 && font.UnderlineStyle != FontUnderlineStyle.Default)
			{
				SpreadsheetMLMain.WriteUElement(partManager, XlsxUtilities.ToST_UnderlineValues(font.UnderlineStyle));
				partManager.XmlWriteManager.WriteEndElement();
			}

			if ((byte)font.SuperscriptSubscriptStyle != 0 && font.SuperscriptSubscriptStyle != FontSuperscriptSubscriptStyle.Default)
			{
				SpreadsheetMLMain.WriteVertAlignElement(partManager, XlsxUtilities.ToST_VerticalAlignRun(font.SuperscriptSubscriptStyle));
				partManager.XmlWriteManager.WriteEndElement();
			}

			// The scheme is chosen by font name alone: one font name is saved as the minor scheme
			// font, another as the major one, and every other name gets none, which is not
			// written.
			ST_FontScheme scheme;
			if (font.Name == "Calibri")
				scheme = ST_FontScheme.minor;
			else if (font.Name == "Cambria")
				scheme = ST_FontScheme.major;
			else
				scheme = ST_FontScheme.none;


			if ((byte)scheme != 0)
			{
				SpreadsheetMLMain.WriteSchemeElement(partManager, scheme);
				partManager.XmlWriteManager.WriteEndElement();
			}

			// Closes the root element opened by writeRootElement.
			partManager.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Writes a run's properties, with rPr as the root and rFont for the name, using the same
		/// property rules as a font.
		/// </summary>
		public static void SaveRPrElement(this XmlPartManagerBase partManager, IWorkbookFont font)
		{
			SaveFontElementHelper(partManager, font, SpreadsheetMLMain.WriteRPrElement, SpreadsheetMLMain.WriteRFontElement);
		}

		/// <summary>
		/// Writes a string's content inside the element opened by writeStartElement: a single t for
		/// plain text, or r runs for formatted text. The element is closed at the end.
		/// </summary>
		public static void SaveFormattedStringElement(this XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, StringElement element, Action<XmlPartManagerBase> writeStartElement)
		{
			writeStartElement(partManager);

			string unformattedString = element.UnformattedString;
			FormattedStringElement formattedStringElement = element as FormattedStringElement;
			if (formattedStringElement != null && formattedStringElement.HasFormatting)
			{
				List<FormattingRunBase> formattingRuns = formattedStringElement.FormattingRuns;

				// If the first formatting run doesn't start at the beginning of it's own accord, write an explicit text element to
				// handle this.
				int firstFormattedChar = formattingRuns[0].FirstFormattedCharAbsolute;
				// Text before the first run has no formatting of its own, so it is written as a
				// bare t. If "Hello World" has its first run at 6, "Hello " is written this way.
				if (0 < firstFormattedChar)
				{
					SpreadsheetMLMain.WriteTElement(partManager, unformattedString.Substring(0, firstFormattedChar));
					partManager.XmlWriteManager.WriteEndElement();
				}

				// Each run writes its own text, so the runs together must cover the rest of the
				// string after any leading bare text.
				for (int i = 0; i < formattingRuns.Count; i++)
				{
					partManager.SaveRElement(saveManager, (FormattedStringRun)formattingRuns[i]);
				}
			}
			else
			{
				// Write out a single text element containing the string.
				SpreadsheetMLMain.WriteTElement(partManager, unformattedString);
				partManager.XmlWriteManager.WriteEndElement();
			}

			partManager.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Writes one r element: an rPr made from the run's saved font when the condition below
		/// holds, followed by the run's text.
		/// </summary>
		private static void SaveRElement(this XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, FormattedStringRun run)
		{
			SpreadsheetMLMain.WriteRElement(partManager);

			WorkbookFontProxy addedFont = run.GetFontInternal(saveManager.Workbook);

			// rPr is written when the run does not start at 0 or its font is not save index 0, and
			// the index is within the save manager's font list. A run at 0 with font 0 gets no
			// rPr, and a null SaveIndex fails the range test, so no rPr is written either.
			if ((run.FirstFormattedCharAbsolute != 0 || addedFont.SaveIndex != 0) &&
				addedFont.SaveIndex < saveManager.Fonts.Count)
			{
				WorkbookFontData font = saveManager.Fonts[addedFont.SaveIndex.Value];
				partManager.SaveRPrElement(font);
			}

			// The text is written last, after the properties, inside the r element; the two
			// WriteEndElement calls close t and then r.
			SpreadsheetMLMain.WriteTElement(partManager, run.UnformattedString);
			partManager.XmlWriteManager.WriteEndElement();

			partManager.XmlWriteManager.WriteEndElement();
		}

		#endregion // WriteXml

		#endregion // Helpers
	}
}
