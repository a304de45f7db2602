/*
 * Converts SpreadsheetML view and property elements between XML attributes and plain values. Each
 * Read method works on the read manager's current element: it first sets every out value to the
 * default for that attribute. It then walks the attributes and matches each bare local name from
 * GetStrictAttributeName, parsing the ones it knows with the invariant culture. Each Write method
 * takes the same values in the same order and starts the element under its namespaced constant
 * name. It writes only the attributes whose value differs from the default its Read partner sets,
 * so a value read and written back adds no attributes. Container elements are started by
 * WriteBookViewsElement, WriteSheetViewsElement and WriteColsElement; the caller writes their
 * children and ends every element started here.
 */
using System.Collections.Generic;
using System.Globalization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	/// <summary>
	/// The SpreadsheetML elements of the workbook window, workbook and calculation properties, and of a
	/// worksheet's views, panes, default sizes, columns, properties and page margins. Read methods give
	/// the schema default for an absent attribute; Write methods start the element, write the attributes
	/// that differ from their defaults, and leave the element open for the caller to end.
	/// </summary>
	internal sealed partial class SpreadsheetMLMain
	{
		/// <summary>
		/// Each name is a compile-time constant formed by appending a local name to
		/// StrictNamespace. Only the Write methods use these names, as the element name passed to
		/// WriteStartElement. The Read methods instead compare attribute names against bare strings
		/// such as "visibility".
		/// </summary>
		public const string bookViews = StrictNamespace + "/bookViews";
		public const string calcPr = StrictNamespace + "/calcPr";
		public const string col = StrictNamespace + "/col";
		public const string cols = StrictNamespace + "/cols";
		public const string pageMargins = StrictNamespace + "/pageMargins";
		public const string pane = StrictNamespace + "/pane";
		public const string selection = StrictNamespace + "/selection";
		public const string sheetFormatPr = StrictNamespace + "/sheetFormatPr";
		public const string sheetPr = StrictNamespace + "/sheetPr";
		public const string sheetView = StrictNamespace + "/sheetView";
		public const string sheetViews = StrictNamespace + "/sheetViews";
		public const string workbookPr = StrictNamespace + "/workbookPr";
		public const string workbookView = StrictNamespace + "/workbookView";

		/// <summary>
		/// Starts the container element and writes no attributes of its own. The caller writes the
		/// workbookView children (for example through WriteWorkbookViewElement) and ends the
		/// container, which stays open after this returns.
		/// </summary>
		public static void WriteBookViewsElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(bookViews, null);
		}

		/// <summary>
		/// Writes no attributes; it only opens the container that WriteSheetViewElement children go
		/// into. The caller must end it after the last sheetView.
		/// </summary>
		public static void WriteSheetViewsElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(sheetViews, null);
		}

		/// <summary>
		/// Opens the container for WriteColElement children and writes no attributes. The caller
		/// must end it.
		/// </summary>
		public static void WriteColsElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(cols, null);
		}

		/// <summary>
		/// A window of the workbook (CT_BookView, ECMA-376 Part 1, 18.2.30).
		/// </summary>
		public static void ReadWorkbookViewElement(XmlPartManagerBase partManager, out ST_Visibility visibilityValue, out bool minimizedValue, out bool showHorizontalScrollValue, out bool showVerticalScrollValue, out bool showSheetTabsValue, out int? xWindowValue, out int? yWindowValue, out uint? windowWidthValue, out uint? windowHeightValue, out uint tabRatioValue, out uint firstSheetValue, out uint activeTabValue, out bool autoFilterDateGroupingValue)
		{
			// Every out value is set here, before the loop, for two reasons: C# requires it, and
			// an attribute missing from the element then keeps the schema default. The four window
			// position and size values start as null rather than a number, so the caller can tell
			// "not given" from an explicit 0.
			visibilityValue = ST_Visibility.visible;
			minimizedValue = false;
			showHorizontalScrollValue = true;
			showVerticalScrollValue = true;
			showSheetTabsValue = true;
			xWindowValue = null;
			yWindowValue = null;
			windowWidthValue = null;
			windowHeightValue = null;
			tabRatioValue = 600;
			firstSheetValue = 0;
			activeTabValue = 0;
			autoFilterDateGroupingValue = true;

			// The switch has no default case, so attributes with names not listed here are skipped
			// without error. If the same name appears twice, the later assignment wins.
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "visibility":
						// The fallback passed to the enum parser is the same value set above, so a
						// parse that falls back leaves the default unchanged.
						visibilityValue = ParseAttributeEnumValue(attribute.Value, ST_Visibility.visible);
						break;
					case "minimized":
						minimizedValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "showHorizontalScroll":
						showHorizontalScrollValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "showVerticalScroll":
						showVerticalScrollValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "showSheetTabs":
						showSheetTabsValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "xWindow":
						// The position is signed and parsed with NumberStyles.Integer, which
						// accepts surrounding white space and a leading sign; "-120" gives -120. A
						// value outside the int range makes int.Parse throw OverflowException, and
						// non-numeric text throws FormatException. Either exception leaves the
						// remaining attributes unread.
						xWindowValue = int.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "yWindow":
						yWindowValue = int.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "windowWidth":
						// The width is unsigned, so a negative value such as "-5" makes uint.Parse
						// throw OverflowException instead of being clamped.
						windowWidthValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "windowHeight":
						windowHeightValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "tabRatio":
						tabRatioValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "firstSheet":
						firstSheetValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "activeTab":
						activeTabValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "autoFilterDateGrouping":
						autoFilterDateGroupingValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteWorkbookViewElement(XmlPartManagerBase partManager, ST_Visibility visibilityValue, bool minimizedValue, bool showHorizontalScrollValue, bool showVerticalScrollValue, bool showSheetTabsValue, int? xWindowValue, int? yWindowValue, uint? windowWidthValue, uint? windowHeightValue, uint tabRatioValue, uint firstSheetValue, uint activeTabValue, bool autoFilterDateGroupingValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(workbookView, null);
			// Each test below compares against the same default the Read method assigns, so a
			// default-valued attribute is left out of the output. For example, tabRatio 600,
			// firstSheet 0 and visibility visible all produce no attribute.
			if (visibilityValue != ST_Visibility.visible)
				writeManager.WriteAttribute("visibility", GetEnumAttributeString(visibilityValue));
			if (minimizedValue != false)
				writeManager.WriteAttribute("minimized", ST_OnOff.ToString(minimizedValue));
			if (showHorizontalScrollValue != true)
				writeManager.WriteAttribute("showHorizontalScroll", ST_OnOff.ToString(showHorizontalScrollValue));
			if (showVerticalScrollValue != true)
				writeManager.WriteAttribute("showVerticalScroll", ST_OnOff.ToString(showVerticalScrollValue));
			if (showSheetTabsValue != true)
				writeManager.WriteAttribute("showSheetTabs", ST_OnOff.ToString(showSheetTabsValue));
			// The four nullable values are written whenever they are present, including an
			// explicit 0. Only null omits them, which keeps "absent" and "0" apart across a read
			// and write.
			if (xWindowValue != null)
				writeManager.WriteAttribute("xWindow", xWindowValue.Value.ToString(CultureInfo.InvariantCulture));
			if (yWindowValue != null)
				writeManager.WriteAttribute("yWindow", yWindowValue.Value.ToString(CultureInfo.InvariantCulture));
			if (windowWidthValue != null)
				writeManager.WriteAttribute("windowWidth", windowWidthValue.Value.ToString(CultureInfo.InvariantCulture));
			if (windowHeightValue != null)
				writeManager.WriteAttribute("windowHeight", windowHeightValue.Value.ToString(CultureInfo.InvariantCulture));
			// A tabRatio of 500 is written as "500"; a tabRatio of 600 equals the Read default and
			// is dropped.
			if (tabRatioValue != 600)
				writeManager.WriteAttribute("tabRatio", tabRatioValue.ToString(CultureInfo.InvariantCulture));
			if (firstSheetValue != 0)
				writeManager.WriteAttribute("firstSheet", firstSheetValue.ToString(CultureInfo.InvariantCulture));
			if (activeTabValue != 0)
				writeManager.WriteAttribute("activeTab", activeTabValue.ToString(CultureInfo.InvariantCulture));
			if (autoFilterDateGroupingValue != true)
				writeManager.WriteAttribute("autoFilterDateGrouping", ST_OnOff.ToString(autoFilterDateGroupingValue));
		}

		/// <summary>
		/// The workbook properties (CT_WorkbookPr, ECMA-376 Part 1, 18.2.28).
		/// </summary>
		public static void ReadWorkbookPrElement(XmlPartManagerBase partManager, out bool date1904Value, out ST_Objects showObjectsValue, out bool showBorderUnselectedTablesValue, out bool filterPrivacyValue, out bool promptedSolutionsValue, out bool showInkAnnotationValue, out bool backupFileValue, out bool saveExternalLinkValuesValue, out ST_UpdateLinks updateLinksValue, out string codeNameValue, out bool hidePivotFieldListValue, out bool showPivotChartFilterValue, out bool allowRefreshQueryValue, out bool publishItemsValue, out bool checkCompatibilityValue, out bool autoCompressPicturesValue, out bool refreshAllConnectionsValue, out uint? defaultThemeVersionValue, out bool dateCompatibilityValue)
		{
			// Defaults for every workbook property, set before the attribute loop. codeName and
			// defaultThemeVersion have no default value, so they start as null; a caller can then
			// tell that they were missing.
			date1904Value = false;
			showObjectsValue = ST_Objects.all;
			showBorderUnselectedTablesValue = true;
			filterPrivacyValue = false;
			promptedSolutionsValue = false;
			showInkAnnotationValue = true;
			backupFileValue = false;
			saveExternalLinkValuesValue = true;
			updateLinksValue = ST_UpdateLinks.userSet;
			codeNameValue = null;
			hidePivotFieldListValue = false;
			showPivotChartFilterValue = false;
			allowRefreshQueryValue = false;
			publishItemsValue = false;
			checkCompatibilityValue = false;
			autoCompressPicturesValue = true;
			refreshAllConnectionsValue = false;
			defaultThemeVersionValue = null;
			dateCompatibilityValue = true;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "date1904":
						date1904Value = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "showObjects":
						showObjectsValue = ParseAttributeEnumValue(attribute.Value, ST_Objects.all);
						break;
					case "showBorderUnselectedTables":
						showBorderUnselectedTablesValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "filterPrivacy":
						filterPrivacyValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "promptedSolutions":
						promptedSolutionsValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "showInkAnnotation":
						showInkAnnotationValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "backupFile":
						backupFileValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "saveExternalLinkValues":
						saveExternalLinkValuesValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "updateLinks":
						updateLinksValue = ParseAttributeEnumValue(attribute.Value, ST_UpdateLinks.userSet);
						break;
					case "codeName":
						// The code name is taken as the raw attribute text with no parsing or
						// checking.
						codeNameValue = attribute.Value;
						break;
					case "hidePivotFieldList":
						hidePivotFieldListValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "showPivotChartFilter":
						showPivotChartFilterValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "allowRefreshQuery":
						allowRefreshQueryValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "publishItems":
						publishItemsValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "checkCompatibility":
						checkCompatibilityValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "autoCompressPictures":
						autoCompressPicturesValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "refreshAllConnections":
						refreshAllConnectionsValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "defaultThemeVersion":
						// A value beyond the uint range or with a sign of minus makes uint.Parse
						// throw, which stops reading the remaining attributes.
						defaultThemeVersionValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "dateCompatibility":
						dateCompatibilityValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteWorkbookPrElement(XmlPartManagerBase partManager, bool date1904Value, ST_Objects showObjectsValue, bool showBorderUnselectedTablesValue, bool filterPrivacyValue, bool promptedSolutionsValue, bool showInkAnnotationValue, bool backupFileValue, bool saveExternalLinkValuesValue, ST_UpdateLinks updateLinksValue, string codeNameValue, bool hidePivotFieldListValue, bool showPivotChartFilterValue, bool allowRefreshQueryValue, bool publishItemsValue, bool checkCompatibilityValue, bool autoCompressPicturesValue, bool refreshAllConnectionsValue, uint? defaultThemeVersionValue, bool dateCompatibilityValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(workbookPr, null);
			// Omitting default-valued attributes mirrors the defaults in ReadWorkbookPrElement, so
			// reading and rewriting an element without changes produces the same attribute set.
			if (date1904Value != false)
				writeManager.WriteAttribute("date1904", ST_OnOff.ToString(date1904Value));
			if (showObjectsValue != ST_Objects.all)
				writeManager.WriteAttribute("showObjects", GetEnumAttributeString(showObjectsValue));
			if (showBorderUnselectedTablesValue != true)
				writeManager.WriteAttribute("showBorderUnselectedTables", ST_OnOff.ToString(showBorderUnselectedTablesValue));
			if (filterPrivacyValue != false)
				writeManager.WriteAttribute("filterPrivacy", ST_OnOff.ToString(filterPrivacyValue));
			if (promptedSolutionsValue != false)
				writeManager.WriteAttribute("promptedSolutions", ST_OnOff.ToString(promptedSolutionsValue));
			if (showInkAnnotationValue != true)
				writeManager.WriteAttribute("showInkAnnotation", ST_OnOff.ToString(showInkAnnotationValue));
			if (backupFileValue != false)
				writeManager.WriteAttribute("backupFile", ST_OnOff.ToString(backupFileValue));
			if (saveExternalLinkValuesValue != true)
				writeManager.WriteAttribute("saveExternalLinkValues", ST_OnOff.ToString(saveExternalLinkValuesValue));
			if (updateLinksValue != ST_UpdateLinks.userSet)
				writeManager.WriteAttribute("updateLinks", GetEnumAttributeString(updateLinksValue));
			// A null code name is omitted; any other string is written unchanged, with no check of
			// its content.
			if (codeNameValue != null)
				writeManager.WriteAttribute("codeName", codeNameValue);
			if (hidePivotFieldListValue != false)
				writeManager.WriteAttribute("hidePivotFieldList", ST_OnOff.ToString(hidePivotFieldListValue));
			if (showPivotChartFilterValue != false)
				writeManager.WriteAttribute("showPivotChartFilter", ST_OnOff.ToString(showPivotChartFilterValue));
			if (allowRefreshQueryValue != false)
				writeManager.WriteAttribute("allowRefreshQuery", ST_OnOff.ToString(allowRefreshQueryValue));
			if (publishItemsValue != false)
				writeManager.WriteAttribute("publishItems", ST_OnOff.ToString(publishItemsValue));
			if (checkCompatibilityValue != false)
				writeManager.WriteAttribute("checkCompatibility", ST_OnOff.ToString(checkCompatibilityValue));
			if (autoCompressPicturesValue != true)
				writeManager.WriteAttribute("autoCompressPictures", ST_OnOff.ToString(autoCompressPicturesValue));
			if (refreshAllConnectionsValue != false)
				writeManager.WriteAttribute("refreshAllConnections", ST_OnOff.ToString(refreshAllConnectionsValue));
			// The theme version is written only when present. A read element without the attribute
			// therefore stays without it on write.
			if (defaultThemeVersionValue != null)
				writeManager.WriteAttribute("defaultThemeVersion", defaultThemeVersionValue.Value.ToString(CultureInfo.InvariantCulture));
			if (dateCompatibilityValue != true)
				writeManager.WriteAttribute("dateCompatibility", ST_OnOff.ToString(dateCompatibilityValue));
		}

		/// <summary>
		/// The calculation properties of the workbook (CT_CalcPr, ECMA-376 Part 1, 18.2.2).
		/// </summary>
		public static void ReadCalcPrElement(XmlPartManagerBase partManager, out uint? calcIdValue, out ST_CalcMode calcModeValue, out bool fullCalcOnLoadValue, out ST_RefMode refModeValue, out bool iterateValue, out uint iterateCountValue, out double iterateDeltaValue, out bool fullPrecisionValue, out bool calcCompletedValue, out bool calcOnSaveValue, out bool concurrentCalcValue, out uint? concurrentManualCountValue, out bool? forceFullCalcValue)
		{
			// calcId, concurrentManualCount and forceFullCalc start as null, so absence is kept
			// apart from any value. iterateDelta starts at the double 0.001, which the writer
			// later compares exactly.
			calcIdValue = null;
			calcModeValue = ST_CalcMode.auto;
			fullCalcOnLoadValue = false;
			refModeValue = ST_RefMode.A1;
			iterateValue = false;
			iterateCountValue = 100;
			iterateDeltaValue = 0.001;
			fullPrecisionValue = true;
			calcCompletedValue = true;
			calcOnSaveValue = true;
			concurrentCalcValue = true;
			concurrentManualCountValue = null;
			forceFullCalcValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "calcId":
						calcIdValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "calcMode":
						calcModeValue = ParseAttributeEnumValue(attribute.Value, ST_CalcMode.auto);
						break;
					case "fullCalcOnLoad":
						fullCalcOnLoadValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "refMode":
						refModeValue = ParseAttributeEnumValue(attribute.Value, ST_RefMode.A1);
						break;
					case "iterate":
						iterateValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "iterateCount":
						iterateCountValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "iterateDelta":
						// NumberStyles.Float with the invariant culture accepts "0.001", "1E-3"
						// and a leading sign, but rejects a thousands separator such as "1,000".
						// Text that cannot be parsed makes double.Parse throw FormatException.
						iterateDeltaValue = double.Parse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;
					case "fullPrecision":
						fullPrecisionValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "calcCompleted":
						calcCompletedValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "calcOnSave":
						calcOnSaveValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "concurrentCalc":
						concurrentCalcValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "concurrentManualCount":
						concurrentManualCountValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "forceFullCalc":
						// Only this property is a nullable bool. A missing attribute stays null,
						// while an explicit "false" becomes false rather than collapsing into the
						// absent case.
						forceFullCalcValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteCalcPrElement(XmlPartManagerBase partManager, uint? calcIdValue, ST_CalcMode calcModeValue, bool fullCalcOnLoadValue, ST_RefMode refModeValue, bool iterateValue, uint iterateCountValue, double iterateDeltaValue, bool fullPrecisionValue, bool calcCompletedValue, bool calcOnSaveValue, bool concurrentCalcValue, uint? concurrentManualCountValue, bool? forceFullCalcValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(calcPr, null);
			// A calcId of 0 is still written, because only null counts as absent here.
			if (calcIdValue != null)
				writeManager.WriteAttribute("calcId", calcIdValue.Value.ToString(CultureInfo.InvariantCulture));
			if (calcModeValue != ST_CalcMode.auto)
				writeManager.WriteAttribute("calcMode", GetEnumAttributeString(calcModeValue));
			if (fullCalcOnLoadValue != false)
				writeManager.WriteAttribute("fullCalcOnLoad", ST_OnOff.ToString(fullCalcOnLoadValue));
			if (refModeValue != ST_RefMode.A1)
				writeManager.WriteAttribute("refMode", GetEnumAttributeString(refModeValue));
			if (iterateValue != false)
				writeManager.WriteAttribute("iterate", ST_OnOff.ToString(iterateValue));
			if (iterateCountValue != 100)
				writeManager.WriteAttribute("iterateCount", iterateCountValue.ToString(CultureInfo.InvariantCulture));
			// The comparison is an exact double equality. Text "0.001" read by ReadCalcPrElement
			// parses to the same double as the literal, so it is not written again. The "R"
			// round-trip format makes the written text parse back to the identical double; 0.0005
			// is written as "0.0005".
			if (iterateDeltaValue != 0.001)
				writeManager.WriteAttribute("iterateDelta", iterateDeltaValue.ToString("R", CultureInfo.InvariantCulture));
			if (fullPrecisionValue != true)
				writeManager.WriteAttribute("fullPrecision", ST_OnOff.ToString(fullPrecisionValue));
			if (calcCompletedValue != true)
				writeManager.WriteAttribute("calcCompleted", ST_OnOff.ToString(calcCompletedValue));
			if (calcOnSaveValue != true)
				writeManager.WriteAttribute("calcOnSave", ST_OnOff.ToString(calcOnSaveValue));
			if (concurrentCalcValue != true)
				writeManager.WriteAttribute("concurrentCalc", ST_OnOff.ToString(concurrentCalcValue));
			if (concurrentManualCountValue != null)
				writeManager.WriteAttribute("concurrentManualCount", concurrentManualCountValue.Value.ToString(CultureInfo.InvariantCulture));
			// Unlike the plain bools above, forceFullCalc is written for both true and false and
			// skipped only when null. This preserves an explicit "false" read from the source.
			if (forceFullCalcValue != null)
				writeManager.WriteAttribute("forceFullCalc", ST_OnOff.ToString(forceFullCalcValue.Value));
		}

		/// <summary>
		/// A view of the worksheet (CT_SheetView, ECMA-376 Part 1, 18.3.1.87).
		/// </summary>
		public static void ReadSheetViewElement(XmlPartManagerBase partManager, out uint workbookViewIdValue, out bool windowProtectionValue, out bool showFormulasValue, out bool showGridLinesValue, out bool showRowColHeadersValue, out bool showZerosValue, out bool rightToLeftValue, out bool tabSelectedValue, out bool showRulerValue, out bool showOutlineSymbolsValue, out bool defaultGridColorValue, out bool showWhiteSpaceValue, out ST_SheetViewType viewValue, out string topLeftCellValue, out uint colorIdValue, out uint zoomScaleValue, out uint zoomScaleNormalValue, out uint zoomScaleSheetLayoutViewValue, out uint zoomScalePageLayoutViewValue)
		{
			// workbookViewId has no default; default(uint) is only a placeholder. If the attribute
			// is missing, the caller gets 0, just as if "0" had been read.
			workbookViewIdValue = default(uint);
			windowProtectionValue = false;
			showFormulasValue = false;
			showGridLinesValue = true;
			showRowColHeadersValue = true;
			showZerosValue = true;
			rightToLeftValue = false;
			tabSelectedValue = false;
			showRulerValue = true;
			showOutlineSymbolsValue = true;
			defaultGridColorValue = true;
			showWhiteSpaceValue = true;
			viewValue = ST_SheetViewType.normal;
			topLeftCellValue = null;
			// colorId starts at 64, zoomScale at 100 and the three layout zoom values at 0.
			// WriteSheetViewElement compares against these same numbers to decide what to omit.
			colorIdValue = 64;
			zoomScaleValue = 100;
			zoomScaleNormalValue = 0;
			zoomScaleSheetLayoutViewValue = 0;
			zoomScalePageLayoutViewValue = 0;

			// Unknown attribute names fall through the switch and are ignored. For a repeated
			// name, the last occurrence determines the value.
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "workbookViewId":
						workbookViewIdValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "windowProtection":
						windowProtectionValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "showFormulas":
						showFormulasValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "showGridLines":
						showGridLinesValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "showRowColHeaders":
						showRowColHeadersValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "showZeros":
						showZerosValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "rightToLeft":
						rightToLeftValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "tabSelected":
						tabSelectedValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "showRuler":
						showRulerValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "showOutlineSymbols":
						showOutlineSymbolsValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "defaultGridColor":
						defaultGridColorValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "showWhiteSpace":
						showWhiteSpaceValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "view":
						viewValue = ParseAttributeEnumValue(attribute.Value, ST_SheetViewType.normal);
						break;
					case "topLeftCell":
						// The top-left cell is returned as the raw attribute text; it is not
						// parsed into a row and column here.
						topLeftCellValue = attribute.Value;
						break;
					case "colorId":
						colorIdValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "zoomScale":
						// The zoom values are unsigned, so "-10" throws OverflowException. No
						// range check is made here, so "1000" is accepted as 1000.
						zoomScaleValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "zoomScaleNormal":
						zoomScaleNormalValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "zoomScaleSheetLayoutView":
						zoomScaleSheetLayoutViewValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "zoomScalePageLayoutView":
						zoomScalePageLayoutViewValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		public static void WriteSheetViewElement(XmlPartManagerBase partManager, uint workbookViewIdValue, bool windowProtectionValue, bool showFormulasValue, bool showGridLinesValue, bool showRowColHeadersValue, bool showZerosValue, bool rightToLeftValue, bool tabSelectedValue, bool showRulerValue, bool showOutlineSymbolsValue, bool defaultGridColorValue, bool showWhiteSpaceValue, ST_SheetViewType viewValue, string topLeftCellValue, uint colorIdValue, uint zoomScaleValue, uint zoomScaleNormalValue, uint zoomScaleSheetLayoutViewValue, uint zoomScalePageLayoutViewValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(sheetView, null);
			// workbookViewId is written every time, even when 0, because the Read side treats it
			// as having no default. Omitting it would produce an element that reads back with the
			// placeholder 0.
			writeManager.WriteAttribute("workbookViewId", workbookViewIdValue.ToString(CultureInfo.InvariantCulture));
			if (windowProtectionValue != false)
				writeManager.WriteAttribute("windowProtection", ST_OnOff.ToString(windowProtectionValue));
			if (showFormulasValue != false)
				writeManager.WriteAttribute("showFormulas", ST_OnOff.ToString(showFormulasValue));
			if (showGridLinesValue != true)
				writeManager.WriteAttribute("showGridLines", ST_OnOff.ToString(showGridLinesValue));
			if (showRowColHeadersValue != true)
				writeManager.WriteAttribute("showRowColHeaders", ST_OnOff.ToString(showRowColHeadersValue));
			if (showZerosValue != true)
				writeManager.WriteAttribute("showZeros", ST_OnOff.ToString(showZerosValue));
			if (rightToLeftValue != false)
				writeManager.WriteAttribute("rightToLeft", ST_OnOff.ToString(rightToLeftValue));
			if (tabSelectedValue != false)
				writeManager.WriteAttribute("tabSelected", ST_OnOff.ToString(tabSelectedValue));
			if (showRulerValue != true)
				writeManager.WriteAttribute("showRuler", ST_OnOff.ToString(showRulerValue));
			if (showOutlineSymbolsValue != true)
				writeManager.WriteAttribute("showOutlineSymbols", ST_OnOff.ToString(showOutlineSymbolsValue));
			if (defaultGridColorValue != true)
				writeManager.WriteAttribute("defaultGridColor", ST_OnOff.ToString(defaultGridColorValue));
			if (showWhiteSpaceValue != true)
				writeManager.WriteAttribute("showWhiteSpace", ST_OnOff.ToString(showWhiteSpaceValue));
			if (viewValue != ST_SheetViewType.normal)
				writeManager.WriteAttribute("view", GetEnumAttributeString(viewValue));
			if (topLeftCellValue != null)
				writeManager.WriteAttribute("topLeftCell", topLeftCellValue);
			// colorId is written only when it is not 64. A colorId of 10 gives colorId="10", and a
			// colorId of 64 writes nothing.
			if (colorIdValue != 64)
				writeManager.WriteAttribute("colorId", colorIdValue.ToString(CultureInfo.InvariantCulture));
			if (zoomScaleValue != 100)
				writeManager.WriteAttribute("zoomScale", zoomScaleValue.ToString(CultureInfo.InvariantCulture));
			// A layout zoom of 0 matches the Read default and is omitted; any other number, such
			// as 85, is written as "85".
			if (zoomScaleNormalValue != 0)
				writeManager.WriteAttribute("zoomScaleNormal", zoomScaleNormalValue.ToString(CultureInfo.InvariantCulture));
			if (zoomScaleSheetLayoutViewValue != 0)
				writeManager.WriteAttribute("zoomScaleSheetLayoutView", zoomScaleSheetLayoutViewValue.ToString(CultureInfo.InvariantCulture));
			if (zoomScalePageLayoutViewValue != 0)
				writeManager.WriteAttribute("zoomScalePageLayoutView", zoomScalePageLayoutViewValue.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The selection of a pane (CT_Selection, ECMA-376 Part 1, 18.3.1.78); the ranges are null when sqref is absent (A1).
		/// </summary>
		public static void ReadSelectionElement(XmlPartManagerBase partManager, out ST_Pane paneValue, out string activeCellValue, out uint activeCellIdValue, out List<string> sqrefValue)
		{
			// The active cell starts as null and the range list as null, so a missing attribute is
			// kept apart from a present one. activeCellId starts at 0.
			paneValue = ST_Pane.topLeft;
			activeCellValue = null;
			activeCellIdValue = 0;
			sqrefValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "pane":
						paneValue = ParseAttributeEnumValue(attribute.Value, ST_Pane.topLeft);
						break;
					case "activeCell":
						activeCellValue = attribute.Value;
						break;
					case "activeCellId":
						activeCellIdValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "sqref":
						// The identity selector keeps each range text exactly as it appears.
						// WriteSelectionElement joins the list back with single spaces.
						sqrefValue = ParseList(attribute.Value, item => item);
						break;
				}
			}
		}

		public static void WriteSelectionElement(XmlPartManagerBase partManager, ST_Pane paneValue, string activeCellValue, uint activeCellIdValue, List<string> sqrefValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(selection, null);
			if (paneValue != ST_Pane.topLeft)
				writeManager.WriteAttribute("pane", GetEnumAttributeString(paneValue));
			if (activeCellValue != null)
				writeManager.WriteAttribute("activeCell", activeCellValue);
			if (activeCellIdValue != 0)
				writeManager.WriteAttribute("activeCellId", activeCellIdValue.ToString(CultureInfo.InvariantCulture));
			// A null list and an empty list both omit sqref, so an empty list read back comes out
			// as null. A list ["A1", "B2:C3"] is written as sqref="A1 B2:C3".
			if (sqrefValue != null && sqrefValue.Count != 0)
				writeManager.WriteAttribute("sqref", string.Join(" ", sqrefValue));
		}

		/// <summary>
		/// The split or frozen panes of a view (CT_Pane, ECMA-376 Part 1, 18.3.1.66).
		/// </summary>
		public static void ReadPaneElement(XmlPartManagerBase partManager, out double xSplitValue, out double ySplitValue, out string topLeftCellValue, out ST_Pane activePaneValue, out ST_PaneState stateValue)
		{
			// Both split positions start at 0, and the pane state starts at split.
			// WritePaneElement compares against exactly these values.
			xSplitValue = 0;
			ySplitValue = 0;
			topLeftCellValue = null;
			activePaneValue = ST_Pane.topLeft;
			stateValue = ST_PaneState.split;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "xSplit":
						// The split positions are doubles parsed with the invariant culture, so
						// "2.5" reads as 2.5 and "2,5" throws FormatException.
						xSplitValue = double.Parse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;
					case "ySplit":
						ySplitValue = double.Parse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;
					case "topLeftCell":
						topLeftCellValue = attribute.Value;
						break;
					case "activePane":
						activePaneValue = ParseAttributeEnumValue(attribute.Value, ST_Pane.topLeft);
						break;
					case "state":
						stateValue = ParseAttributeEnumValue(attribute.Value, ST_PaneState.split);
						break;
				}
			}
		}

		public static void WritePaneElement(XmlPartManagerBase partManager, double xSplitValue, double ySplitValue, string topLeftCellValue, ST_Pane activePaneValue, ST_PaneState stateValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(pane, null);
			// Because -0.0 equals 0, a negative zero is treated as the default and omitted.
			// Nonzero values use the round-trip format, so 2.5 is written as "2.5" and reads back
			// as the same double.
			if (xSplitValue != 0)
				writeManager.WriteAttribute("xSplit", xSplitValue.ToString("R", CultureInfo.InvariantCulture));
			if (ySplitValue != 0)
				writeManager.WriteAttribute("ySplit", ySplitValue.ToString("R", CultureInfo.InvariantCulture));
			if (topLeftCellValue != null)
				writeManager.WriteAttribute("topLeftCell", topLeftCellValue);
			if (activePaneValue != ST_Pane.topLeft)
				writeManager.WriteAttribute("activePane", GetEnumAttributeString(activePaneValue));
			// The active pane and the state are both omitted at their defaults (topLeft and
			// split), so a pane written with only a split position carries neither attribute.
			if (stateValue != ST_PaneState.split)
				writeManager.WriteAttribute("state", GetEnumAttributeString(stateValue));
		}

		/// <summary>
		/// The default row and column sizes of the worksheet (CT_SheetFormatPr, ECMA-376 Part 1, 18.3.1.81).
		/// </summary>
		public static void ReadSheetFormatPrElement(XmlPartManagerBase partManager, out double defaultRowHeightValue, out uint baseColWidthValue, out double? defaultColWidthValue, out bool customHeightValue, out bool zeroHeightValue, out bool thickTopValue, out bool thickBottomValue, out byte outlineLevelRowValue, out byte outlineLevelColValue)
		{
			// defaultRowHeight has no schema default; default(double) is a placeholder. A missing
			// attribute reads as 0. The column width starts as null and baseColWidth at 8.
			defaultRowHeightValue = default(double);
			baseColWidthValue = 8;
			defaultColWidthValue = null;
			customHeightValue = false;
			zeroHeightValue = false;
			thickTopValue = false;
			thickBottomValue = false;
			outlineLevelRowValue = 0;
			outlineLevelColValue = 0;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "defaultRowHeight":
						defaultRowHeightValue = double.Parse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;
					case "baseColWidth":
						baseColWidthValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "defaultColWidth":
						defaultColWidthValue = double.Parse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;
					case "customHeight":
						customHeightValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "zeroHeight":
						zeroHeightValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "thickTop":
						thickTopValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "thickBottom":
						thickBottomValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "outlineLevelRow":
						// The outline levels are bytes, so "8" parses but "256" and "-1" make
						// byte.Parse throw OverflowException. No smaller upper limit is enforced
						// here.
						outlineLevelRowValue = byte.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "outlineLevelCol":
						outlineLevelColValue = byte.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		public static void WriteSheetFormatPrElement(XmlPartManagerBase partManager, double defaultRowHeightValue, uint baseColWidthValue, double? defaultColWidthValue, bool customHeightValue, bool zeroHeightValue, bool thickTopValue, bool thickBottomValue, byte outlineLevelRowValue, byte outlineLevelColValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(sheetFormatPr, null);
			// defaultRowHeight is written every time, including 0, because the Read side has no
			// default to fall back on. The round-trip format keeps the exact value; 15 is written
			// as "15".
			writeManager.WriteAttribute("defaultRowHeight", defaultRowHeightValue.ToString("R", CultureInfo.InvariantCulture));
			if (baseColWidthValue != 8)
				writeManager.WriteAttribute("baseColWidth", baseColWidthValue.ToString(CultureInfo.InvariantCulture));
			// The default column width is written only when present, so a missing value on read
			// stays missing on write.
			if (defaultColWidthValue != null)
				writeManager.WriteAttribute("defaultColWidth", defaultColWidthValue.Value.ToString("R", CultureInfo.InvariantCulture));
			if (customHeightValue != false)
				writeManager.WriteAttribute("customHeight", ST_OnOff.ToString(customHeightValue));
			if (zeroHeightValue != false)
				writeManager.WriteAttribute("zeroHeight", ST_OnOff.ToString(zeroHeightValue));
			if (thickTopValue != false)
				writeManager.WriteAttribute("thickTop", ST_OnOff.ToString(thickTopValue));
			if (thickBottomValue != false)
				writeManager.WriteAttribute("thickBottom", ST_OnOff.ToString(thickBottomValue));
			if (outlineLevelRowValue != 0)
				writeManager.WriteAttribute("outlineLevelRow", outlineLevelRowValue.ToString(CultureInfo.InvariantCulture));
			if (outlineLevelColValue != 0)
				writeManager.WriteAttribute("outlineLevelCol", outlineLevelColValue.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// A block of columns with the same width and format (CT_Col, ECMA-376 Part 1, 18.3.1.13).
		/// </summary>
		public static void ReadColElement(XmlPartManagerBase partManager, out uint minValue, out uint maxValue, out double? widthValue, out uint styleValue, out bool hiddenValue, out bool bestFitValue, out bool customWidthValue, out bool phoneticValue, out byte outlineLevelValue, out bool collapsedValue)
		{
			// min and max have no defaults; default(uint) is a placeholder. An element missing
			// either one reads back as 0 for it, and no order between them is checked.
			minValue = default(uint);
			maxValue = default(uint);
			widthValue = null;
			styleValue = 0;
			hiddenValue = false;
			bestFitValue = false;
			customWidthValue = false;
			phoneticValue = false;
			outlineLevelValue = 0;
			collapsedValue = false;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "min":
						minValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "max":
						maxValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "width":
						// A missing width stays null. Any present width is kept, including 0, and
						// is written back unchanged.
						widthValue = double.Parse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;
					case "style":
						styleValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "hidden":
						hiddenValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "bestFit":
						bestFitValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "customWidth":
						customWidthValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "phonetic":
						phoneticValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "outlineLevel":
						outlineLevelValue = byte.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "collapsed":
						collapsedValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteColElement(XmlPartManagerBase partManager, uint minValue, uint maxValue, double? widthValue, uint styleValue, bool hiddenValue, bool bestFitValue, bool customWidthValue, bool phoneticValue, byte outlineLevelValue, bool collapsedValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(col, null);
			// min and max are always written without checking min <= max. A block for columns 2 to
			// 5 gives min="2" max="5".
			writeManager.WriteAttribute("min", minValue.ToString(CultureInfo.InvariantCulture));
			writeManager.WriteAttribute("max", maxValue.ToString(CultureInfo.InvariantCulture));
			// The width uses the round-trip format, so 9.140625 is written exactly as "9.140625".
			// A null width omits the attribute.
			if (widthValue != null)
				writeManager.WriteAttribute("width", widthValue.Value.ToString("R", CultureInfo.InvariantCulture));
			if (styleValue != 0)
				writeManager.WriteAttribute("style", styleValue.ToString(CultureInfo.InvariantCulture));
			if (hiddenValue != false)
				writeManager.WriteAttribute("hidden", ST_OnOff.ToString(hiddenValue));
			if (bestFitValue != false)
				writeManager.WriteAttribute("bestFit", ST_OnOff.ToString(bestFitValue));
			if (customWidthValue != false)
				writeManager.WriteAttribute("customWidth", ST_OnOff.ToString(customWidthValue));
			if (phoneticValue != false)
				writeManager.WriteAttribute("phonetic", ST_OnOff.ToString(phoneticValue));
			// An outline level of 0 is treated as the default and omitted; a level of 3 is written
			// as "3".
			if (outlineLevelValue != 0)
				writeManager.WriteAttribute("outlineLevel", outlineLevelValue.ToString(CultureInfo.InvariantCulture));
			if (collapsedValue != false)
				writeManager.WriteAttribute("collapsed", ST_OnOff.ToString(collapsedValue));
		}

		/// <summary>
		/// The properties of the worksheet (CT_SheetPr, ECMA-376 Part 1, 18.3.1.82).
		/// </summary>
		public static void ReadSheetPrElement(XmlPartManagerBase partManager, out bool syncVerticalValue, out bool syncHorizontalValue, out string syncRefValue, out bool transitionEvaluationValue, out bool transitionEntryValue, out bool publishedValue, out string codeNameValue, out bool filterModeValue, out bool enableFormatConditionsCalculationValue)
		{
			// published and enableFormatConditionsCalculation start as true and every other flag
			// as false. syncRef and codeName start as null, meaning absent.
			syncVerticalValue = false;
			syncHorizontalValue = false;
			syncRefValue = null;
			transitionEvaluationValue = false;
			transitionEntryValue = false;
			publishedValue = true;
			codeNameValue = null;
			filterModeValue = false;
			enableFormatConditionsCalculationValue = true;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "syncVertical":
						syncVerticalValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "syncHorizontal":
						syncHorizontalValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "syncRef":
						// The sync reference is kept as raw attribute text, with no parsing of the
						// cell reference.
						syncRefValue = attribute.Value;
						break;
					case "transitionEvaluation":
						transitionEvaluationValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "transitionEntry":
						transitionEntryValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "published":
						publishedValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "codeName":
						codeNameValue = attribute.Value;
						break;
					case "filterMode":
						filterModeValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "enableFormatConditionsCalculation":
						enableFormatConditionsCalculationValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteSheetPrElement(XmlPartManagerBase partManager, bool syncVerticalValue, bool syncHorizontalValue, string syncRefValue, bool transitionEvaluationValue, bool transitionEntryValue, bool publishedValue, string codeNameValue, bool filterModeValue, bool enableFormatConditionsCalculationValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(sheetPr, null);
			// Each test mirrors a default from ReadSheetPrElement. An element read with only
			// codeName present is written back with just codeName.
			if (syncVerticalValue != false)
				writeManager.WriteAttribute("syncVertical", ST_OnOff.ToString(syncVerticalValue));
			if (syncHorizontalValue != false)
				writeManager.WriteAttribute("syncHorizontal", ST_OnOff.ToString(syncHorizontalValue));
			if (syncRefValue != null)
				writeManager.WriteAttribute("syncRef", syncRefValue);
			if (transitionEvaluationValue != false)
				writeManager.WriteAttribute("transitionEvaluation", ST_OnOff.ToString(transitionEvaluationValue));
			if (transitionEntryValue != false)
				writeManager.WriteAttribute("transitionEntry", ST_OnOff.ToString(transitionEntryValue));
			// published is written only when false, since true is its default; published=false
			// survives a read and write.
			if (publishedValue != true)
				writeManager.WriteAttribute("published", ST_OnOff.ToString(publishedValue));
			if (codeNameValue != null)
				writeManager.WriteAttribute("codeName", codeNameValue);
			if (filterModeValue != false)
				writeManager.WriteAttribute("filterMode", ST_OnOff.ToString(filterModeValue));
			if (enableFormatConditionsCalculationValue != true)
				writeManager.WriteAttribute("enableFormatConditionsCalculation", ST_OnOff.ToString(enableFormatConditionsCalculationValue));
		}

		/// <summary>
		/// Writes all six margins every time, with no default values skipped. The round-trip format
		/// keeps each double exact; a left margin of 0.7 is written as "0.7".
		/// </summary>
		public static void WritePageMarginsElement(XmlPartManagerBase partManager, double leftValue, double rightValue, double topValue, double bottomValue, double headerValue, double footerValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			// The caller must end this element, like those started by the other Write methods.
			writeManager.WriteStartElement(pageMargins, null);
			writeManager.WriteAttribute("left", leftValue.ToString("R", CultureInfo.InvariantCulture));
			writeManager.WriteAttribute("right", rightValue.ToString("R", CultureInfo.InvariantCulture));
			writeManager.WriteAttribute("top", topValue.ToString("R", CultureInfo.InvariantCulture));
			writeManager.WriteAttribute("bottom", bottomValue.ToString("R", CultureInfo.InvariantCulture));
			writeManager.WriteAttribute("header", headerValue.ToString("R", CultureInfo.InvariantCulture));
			writeManager.WriteAttribute("footer", footerValue.ToString("R", CultureInfo.InvariantCulture));
		}

	}
}
