/*
 * Pairs a Read and a Write method for each element here, all driven through the part manager. A
 * Read method works on the reader's current element: it fills every out parameter with its
 * default, then walks CurrentElementAttributes and switches on GetStrictAttributeName, so an
 * attribute whose name no case lists is skipped. Numbers go through uint.Parse with the invariant
 * culture, so a malformed, negative or too large value throws rather than falling back to the
 * default. A Write method leaves out any value equal to the reader's default, so reading and then
 * writing gives back the same values. Attribute names here are inline strings rather than the
 * private constants of the namespace file.
 */
using System.Collections.Generic;
using System.Globalization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	/// <summary>
	/// The SpreadsheetML elements of defined names, cell formulas, page setup and print options, page
	/// breaks, drawings and extensions (ECMA-376 Part 1, 18.2 and 18.3). Read methods give the schema
	/// default for an absent attribute; Write methods start the element, write the attributes that
	/// differ from their defaults (and the element text where there is one), and leave the element open
	/// for the caller to end.
	/// </summary>
	internal sealed partial class SpreadsheetMLMain
	{
		/// <summary>
		/// These element names are built like the others, from the strict URI, a slash and the
		/// local name; the EName_ constants below follow the same form.
		/// </summary>
		public const string definedName = StrictNamespace + "/definedName";
		public const string definedNames = StrictNamespace + "/definedNames";
		public const string printOptions = StrictNamespace + "/printOptions";
		public const string pageSetup = StrictNamespace + "/pageSetup";
		public const string pageSetUpPr = StrictNamespace + "/pageSetUpPr";
		public const string f = StrictNamespace + "/f";
		public const string ext = StrictNamespace + "/ext";
		public const string extLst = StrictNamespace + "/extLst";
		public const string drawing = StrictNamespace + "/drawing";
		public const string sheetCalcPr = StrictNamespace + "/sheetCalcPr";
		public const string brk = StrictNamespace + "/brk";
		public const string rowBreaks = StrictNamespace + "/rowBreaks";
		public const string colBreaks = StrictNamespace + "/colBreaks";
		public const string EName_bookViews = StrictNamespace + "/bookViews";
		public const string EName_calcPr = StrictNamespace + "/calcPr";
		public const string EName_customWorkbookView = StrictNamespace + "/customWorkbookView";
		public const string EName_customWorkbookViews = StrictNamespace + "/customWorkbookViews";
		/// <summary>
		/// Holds the same string as ext, as EName_extLst does extLst and EName_workbook does
		/// workbook, so either constant names the same element.
		/// </summary>
		public const string EName_ext = StrictNamespace + "/ext";
		public const string EName_extLst = StrictNamespace + "/extLst";
		public const string EName_externalReference = StrictNamespace + "/externalReference";
		public const string EName_externalReferences = StrictNamespace + "/externalReferences";
		public const string EName_fileSharing = StrictNamespace + "/fileSharing";
		public const string EName_pivotCache = StrictNamespace + "/pivotCache";
		public const string EName_pivotCaches = StrictNamespace + "/pivotCaches";
		public const string EName_sheet = StrictNamespace + "/sheet";
		public const string EName_sheets = StrictNamespace + "/sheets";
		public const string EName_workbook = StrictNamespace + "/workbook";
		public const string EName_workbookPr = StrictNamespace + "/workbookPr";
		public const string EName_workbookProtection = StrictNamespace + "/workbookProtection";
		public const string EName_workbookView = StrictNamespace + "/workbookView";

		/// <summary>
		/// A defined name of the workbook (CT_DefinedName, ECMA-376 Part 1, 18.2.5): its formula (the element text) and attributes.
		/// </summary>
		public static void ReadDefinedNameElement(XmlPartManagerBase partManager, out string definitionValue, out string nameValue, out string commentValue, out string customMenuValue, out string descriptionValue, out string helpValue, out string statusBarValue, out uint? localSheetIdValue, out bool hiddenValue, out bool functionValue, out bool vbProcedureValue, out bool xlmValue, out uint? functionGroupIdValue, out string shortcutKeyValue, out bool publishToServerValue, out bool workbookParameterValue)
		{
			// Every out value is set before the loop, as C# requires, and so that an attribute
			// that never appears keeps its default: null for text and ids, false for the flags.
			nameValue = null;
			commentValue = null;
			customMenuValue = null;
			descriptionValue = null;
			helpValue = null;
			statusBarValue = null;
			localSheetIdValue = null;
			hiddenValue = false;
			functionValue = false;
			vbProcedureValue = false;
			xlmValue = false;
			functionGroupIdValue = null;
			shortcutKeyValue = null;
			publishToServerValue = false;
			workbookParameterValue = false;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// Each attribute is matched by its strict name. A later duplicate overwrites an
				// earlier value, and a name no case lists leaves every value as it was.
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "name":
						nameValue = attribute.Value;
						break;
					case "comment":
						commentValue = attribute.Value;
						break;
					case "customMenu":
						customMenuValue = attribute.Value;
						break;
					case "description":
						descriptionValue = attribute.Value;
						break;
					case "help":
						helpValue = attribute.Value;
						break;
					case "statusBar":
						statusBarValue = attribute.Value;
						break;
					case "localSheetId":
						// localSheetId is nullable so that an absent attribute (null) stays apart
						// from an explicit 0. Text such as "2" gives 2, while "-1" or text that is
						// not a number throws.
						localSheetIdValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "hidden":
						hiddenValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "function":
						functionValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "vbProcedure":
						vbProcedureValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "xlm":
						xlmValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "functionGroupId":
						functionGroupIdValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "shortcutKey":
						shortcutKeyValue = attribute.Value;
						break;
					case "publishToServer":
						publishToServerValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "workbookParameter":
						workbookParameterValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}

			// The definition formula is the element text. It is read last, after every attribute,
			// with no element name passed.
			ReadXmlStringElement(partManager, null, out definitionValue, PreserveSpaceMode.None);
		}

		public static void WriteDefinedNameElement(XmlPartManagerBase partManager, string definitionValue, string nameValue, string commentValue, string customMenuValue, string descriptionValue, string helpValue, string statusBarValue, uint? localSheetIdValue, bool hiddenValue, bool functionValue, bool vbProcedureValue, bool xlmValue, uint? functionGroupIdValue, string shortcutKeyValue, bool publishToServerValue, bool workbookParameterValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			// The start tag stays open after this method returns, and the caller ends the element.
			writeManager.WriteStartElement(definedName, null);
			// null means absent, so each string attribute is written only when set, matching the
			// null default of the reader.
			if (nameValue != null)
				writeManager.WriteAttribute("name", nameValue);
			if (commentValue != null)
				writeManager.WriteAttribute("comment", commentValue);
			if (customMenuValue != null)
				writeManager.WriteAttribute("customMenu", customMenuValue);
			if (descriptionValue != null)
				writeManager.WriteAttribute("description", descriptionValue);
			if (helpValue != null)
				writeManager.WriteAttribute("help", helpValue);
			if (statusBarValue != null)
				writeManager.WriteAttribute("statusBar", statusBarValue);
			// Because the id is nullable, 0 is written as "0" and only null is left out; sheet 0
			// and no sheet therefore stay distinct after a round trip.
			if (localSheetIdValue != null)
				writeManager.WriteAttribute("localSheetId", localSheetIdValue.Value.ToString(CultureInfo.InvariantCulture));
			// Each flag is written only when true, and a flag left out reads back as false.
			if (hiddenValue != false)
				writeManager.WriteAttribute("hidden", ST_OnOff.ToString(hiddenValue));
			if (functionValue != false)
				writeManager.WriteAttribute("function", ST_OnOff.ToString(functionValue));
			if (vbProcedureValue != false)
				writeManager.WriteAttribute("vbProcedure", ST_OnOff.ToString(vbProcedureValue));
			if (xlmValue != false)
				writeManager.WriteAttribute("xlm", ST_OnOff.ToString(xlmValue));
			if (functionGroupIdValue != null)
				writeManager.WriteAttribute("functionGroupId", functionGroupIdValue.Value.ToString(CultureInfo.InvariantCulture));
			if (shortcutKeyValue != null)
				writeManager.WriteAttribute("shortcutKey", shortcutKeyValue);
			if (publishToServerValue != false)
				writeManager.WriteAttribute("publishToServer", ST_OnOff.ToString(publishToServerValue));
			if (workbookParameterValue != false)
				writeManager.WriteAttribute("workbookParameter", ST_OnOff.ToString(workbookParameterValue));

			// The definition goes in as element text after all attributes, because attributes must
			// sit on the start tag before any content. A null definition leaves the element with
			// no text.
			if (definitionValue != null)
				writeManager.WriteValue(definitionValue);
		}

		/// <summary>
		/// A defined name of an external workbook (CT_ExternalDefinedName, ECMA-376 Part 1, 18.14.5).
		/// </summary>
		public static void ReadDefinedNameElement(XmlPartManagerBase partManager, out string nameValue, out string refersToValue, out uint? sheetIdValue)
		{
			// This overload reads only attributes and no element text, because the reference is
			// held in refersTo. Callers select it over the workbook overload by its shorter
			// argument list.
			nameValue = null;
			refersToValue = null;
			sheetIdValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "name":
						nameValue = attribute.Value;
						break;
					case "refersTo":
						refersToValue = attribute.Value;
						break;
					case "sheetId":
						// sheetId stays null when absent and parses with the same invariant rules
						// as the other ids.
						sheetIdValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		public static void WriteDefinedNameElement(XmlPartManagerBase partManager, string nameValue, string refersToValue, uint? sheetIdValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			// Uses the same definedName element name as the workbook overload; the two writers
			// differ only in which attributes they write.
			writeManager.WriteStartElement(definedName, null);
			if (nameValue != null)
				writeManager.WriteAttribute("name", nameValue);
			if (refersToValue != null)
				writeManager.WriteAttribute("refersTo", refersToValue);
			if (sheetIdValue != null)
				writeManager.WriteAttribute("sheetId", sheetIdValue.Value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The print options of a worksheet (CT_PrintOptions, ECMA-376 Part 1, 18.3.1.70).
		/// </summary>
		public static void ReadPrintOptionsElement(XmlPartManagerBase partManager, out bool horizontalCenteredValue, out bool verticalCenteredValue, out bool headingsValue, out bool gridLinesValue, out bool gridLinesSetValue)
		{
			horizontalCenteredValue = false;
			verticalCenteredValue = false;
			headingsValue = false;
			gridLinesValue = false;
			// gridLinesSet is the one flag here that starts true; the other four start false.
			gridLinesSetValue = true;

			// Each case replaces one default; an attribute with any other name leaves every value
			// as it was.
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "horizontalCentered":
						horizontalCenteredValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "verticalCentered":
						verticalCenteredValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "headings":
						headingsValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "gridLines":
						gridLinesValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "gridLinesSet":
						gridLinesSetValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WritePrintOptionsElement(XmlPartManagerBase partManager, bool horizontalCenteredValue, bool verticalCenteredValue, bool headingsValue, bool gridLinesValue, bool gridLinesSetValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(printOptions, null);
			if (horizontalCenteredValue != false)
				writeManager.WriteAttribute("horizontalCentered", ST_OnOff.ToString(horizontalCenteredValue));
			if (verticalCenteredValue != false)
				writeManager.WriteAttribute("verticalCentered", ST_OnOff.ToString(verticalCenteredValue));
			if (headingsValue != false)
				writeManager.WriteAttribute("headings", ST_OnOff.ToString(headingsValue));
			if (gridLinesValue != false)
				writeManager.WriteAttribute("gridLines", ST_OnOff.ToString(gridLinesValue));
			// Written only when false, the mirror of its true default: gridLinesSet false writes
			// the attribute, and true writes nothing.
			if (gridLinesSetValue != true)
				writeManager.WriteAttribute("gridLinesSet", ST_OnOff.ToString(gridLinesSetValue));
		}

		/// <summary>
		/// The page setup of a worksheet (CT_PageSetup, ECMA-376 Part 1, 18.3.1.63).
		/// </summary>
		public static void ReadPageSetupElement(XmlPartManagerBase partManager, out uint paperSizeValue, out string paperHeightValue, out string paperWidthValue, out uint scaleValue, out uint firstPageNumberValue, out uint fitToWidthValue, out uint fitToHeightValue, out ST_PageOrder pageOrderValue, out ST_Orientation orientationValue, out bool usePrinterDefaultsValue, out bool blackAndWhiteValue, out bool draftValue, out ST_CellComments cellCommentsValue, out bool useFirstPageNumberValue, out ST_PrintError errorsValue, out uint horizontalDpiValue, out uint verticalDpiValue, out uint copiesValue, out string idValue)
		{
			// These defaults stand when an attribute is missing: paper size code 1, scale 100,
			// first page number 1, fit to 1 by 1 pages, 600 by 600 dpi, 1 copy, and printer
			// defaults on.
			paperSizeValue = 1;
			// paperHeight and paperWidth are kept as the raw attribute text, not parsed into
			// numbers, and stay null when absent.
			paperHeightValue = null;
			paperWidthValue = null;
			scaleValue = 100;
			firstPageNumberValue = 1;
			fitToWidthValue = 1;
			fitToHeightValue = 1;
			pageOrderValue = ST_PageOrder.downThenOver;
			orientationValue = ST_Orientation._default;
			usePrinterDefaultsValue = true;
			blackAndWhiteValue = false;
			draftValue = false;
			cellCommentsValue = ST_CellComments.none;
			useFirstPageNumberValue = false;
			errorsValue = ST_PrintError.displayed;
			horizontalDpiValue = 600;
			verticalDpiValue = 600;
			copiesValue = 1;
			idValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "paperSize":
						paperSizeValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "paperHeight":
						paperHeightValue = attribute.Value;
						break;
					case "paperWidth":
						paperWidthValue = attribute.Value;
						break;
					case "scale":
						scaleValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "firstPageNumber":
						firstPageNumberValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "fitToWidth":
						fitToWidthValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "fitToHeight":
						fitToHeightValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "pageOrder":
						// Each enum attribute hands ParseAttributeEnumValue its own default along
						// with the text.
						pageOrderValue = ParseAttributeEnumValue(attribute.Value, ST_PageOrder.downThenOver);
						break;
					case "orientation":
						orientationValue = ParseAttributeEnumValue(attribute.Value, ST_Orientation._default);
						break;
					case "usePrinterDefaults":
						usePrinterDefaultsValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "blackAndWhite":
						blackAndWhiteValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "draft":
						draftValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "cellComments":
						cellCommentsValue = ParseAttributeEnumValue(attribute.Value, ST_CellComments.none);
						break;
					case "useFirstPageNumber":
						useFirstPageNumberValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "errors":
						errorsValue = ParseAttributeEnumValue(attribute.Value, ST_PrintError.displayed);
						break;
					case "horizontalDpi":
						horizontalDpiValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "verticalDpi":
						verticalDpiValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "copies":
						copiesValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					// The relationship id is a namespaced attribute. Its strict name is the
					// relationships namespace URI, a slash and id, so the case label spells it in
					// full.
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = attribute.Value;
						break;
				}
			}
		}

		public static void WritePageSetupElement(XmlPartManagerBase partManager, uint paperSizeValue, string paperHeightValue, string paperWidthValue, uint scaleValue, uint firstPageNumberValue, uint fitToWidthValue, uint fitToHeightValue, ST_PageOrder pageOrderValue, ST_Orientation orientationValue, bool usePrinterDefaultsValue, bool blackAndWhiteValue, bool draftValue, ST_CellComments cellCommentsValue, bool useFirstPageNumberValue, ST_PrintError errorsValue, uint horizontalDpiValue, uint verticalDpiValue, uint copiesValue, string idValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(pageSetup, null);
			// Each comparison here mirrors one default set in ReadPageSetupElement, so a default
			// changed in one method must change in the other to keep round trips exact. For
			// example, scale 75 writes scale="75", while scale 100 writes nothing and reads back
			// as 100.
			if (paperSizeValue != 1)
				writeManager.WriteAttribute("paperSize", paperSizeValue.ToString(CultureInfo.InvariantCulture));
			if (paperHeightValue != null)
				writeManager.WriteAttribute("paperHeight", paperHeightValue);
			if (paperWidthValue != null)
				writeManager.WriteAttribute("paperWidth", paperWidthValue);
			if (scaleValue != 100)
				writeManager.WriteAttribute("scale", scaleValue.ToString(CultureInfo.InvariantCulture));
			if (firstPageNumberValue != 1)
				writeManager.WriteAttribute("firstPageNumber", firstPageNumberValue.ToString(CultureInfo.InvariantCulture));
			if (fitToWidthValue != 1)
				writeManager.WriteAttribute("fitToWidth", fitToWidthValue.ToString(CultureInfo.InvariantCulture));
			if (fitToHeightValue != 1)
				writeManager.WriteAttribute("fitToHeight", fitToHeightValue.ToString(CultureInfo.InvariantCulture));
			if (pageOrderValue != ST_PageOrder.downThenOver)
				writeManager.WriteAttribute("pageOrder", GetEnumAttributeString(pageOrderValue));
			if (orientationValue != ST_Orientation._default)
				writeManager.WriteAttribute("orientation", GetEnumAttributeString(orientationValue));
			// usePrinterDefaults defaults to true, so it is written only when false.
			if (usePrinterDefaultsValue != true)
				writeManager.WriteAttribute("usePrinterDefaults", ST_OnOff.ToString(usePrinterDefaultsValue));
			if (blackAndWhiteValue != false)
				writeManager.WriteAttribute("blackAndWhite", ST_OnOff.ToString(blackAndWhiteValue));
			if (draftValue != false)
				writeManager.WriteAttribute("draft", ST_OnOff.ToString(draftValue));
			if (cellCommentsValue != ST_CellComments.none)
				writeManager.WriteAttribute("cellComments", GetEnumAttributeString(cellCommentsValue));
			if (useFirstPageNumberValue != false)
				writeManager.WriteAttribute("useFirstPageNumber", ST_OnOff.ToString(useFirstPageNumberValue));
			if (errorsValue != ST_PrintError.displayed)
				writeManager.WriteAttribute("errors", GetEnumAttributeString(errorsValue));
			if (horizontalDpiValue != 600)
				writeManager.WriteAttribute("horizontalDpi", horizontalDpiValue.ToString(CultureInfo.InvariantCulture));
			if (verticalDpiValue != 600)
				writeManager.WriteAttribute("verticalDpi", verticalDpiValue.ToString(CultureInfo.InvariantCulture));
			if (copiesValue != 1)
				writeManager.WriteAttribute("copies", copiesValue.ToString(CultureInfo.InvariantCulture));
			// The id is written under the same full strict name the reader matches.
			if (idValue != null)
				writeManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", idValue);
		}

		/// <summary>
		/// The page setup properties of a worksheet (CT_PageSetUpPr, ECMA-376 Part 1, 18.3.1.64).
		/// </summary>
		public static void ReadPageSetUpPrElement(XmlPartManagerBase partManager, out bool autoPageBreaksValue, out bool fitToPageValue)
		{
			// autoPageBreaks starts true and fitToPage starts false; the writer below skips
			// exactly these two values.
			autoPageBreaksValue = true;
			fitToPageValue = false;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "autoPageBreaks":
						autoPageBreaksValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "fitToPage":
						fitToPageValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WritePageSetUpPrElement(XmlPartManagerBase partManager, bool autoPageBreaksValue, bool fitToPageValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(pageSetUpPr, null);
			if (autoPageBreaksValue != true)
				writeManager.WriteAttribute("autoPageBreaks", ST_OnOff.ToString(autoPageBreaksValue));
			if (fitToPageValue != false)
				writeManager.WriteAttribute("fitToPage", ST_OnOff.ToString(fitToPageValue));
		}

		/// <summary>
		/// The formula of a cell (CT_CellFormula, ECMA-376 Part 1, 18.3.1.40): its attributes and its text.
		/// </summary>
		public static void ReadFElement(XmlPartManagerBase partManager, out ST_CellFormulaType tValue, out bool acaValue, out string refValue, out bool dt2DValue, out bool dtrValue, out bool del1Value, out bool del2Value, out string r1Value, out string r2Value, out bool caValue, out uint? siValue, out bool bxValue, out string contentValue)
		{
			// Defaults for a cell formula: type normal, every flag off, and the text references
			// and shared index absent.
			tValue = ST_CellFormulaType.normal;
			acaValue = false;
			refValue = null;
			dt2DValue = false;
			dtrValue = false;
			del1Value = false;
			del2Value = false;
			r1Value = null;
			r2Value = null;
			caValue = false;
			siValue = null;
			bxValue = false;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "t":
						tValue = ParseAttributeEnumValue(attribute.Value, ST_CellFormulaType.normal);
						break;
					case "aca":
						acaValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "ref":
						refValue = attribute.Value;
						break;
					case "dt2D":
						dt2DValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "dtr":
						dtrValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "del1":
						del1Value = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "del2":
						del2Value = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "r1":
						r1Value = attribute.Value;
						break;
					case "r2":
						r2Value = attribute.Value;
						break;
					case "ca":
						caValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "si":
						// si is nullable so that index 0 stays distinct from no index: si="0"
						// reads as 0 and is written back as "0".
						siValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "bx":
						bxValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}

			// The formula text is read last, after all attributes of the element.
			ReadXmlStringElement(partManager, null, out contentValue, PreserveSpaceMode.None);
		}

		/// <summary>
		/// This writer takes the formula text as its first value argument, while ReadFElement
		/// returns it as its last out parameter. The other values follow the same order in both
		/// methods.
		/// </summary>
		public static void WriteFElement(XmlPartManagerBase partManager, string contentValue, ST_CellFormulaType tValue, bool acaValue, string refValue, bool dt2DValue, bool dtrValue, bool del1Value, bool del2Value, string r1Value, string r2Value, bool caValue, uint? siValue, bool bxValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(f, null);
			if (tValue != ST_CellFormulaType.normal)
				writeManager.WriteAttribute("t", GetEnumAttributeString(tValue));
			if (acaValue != false)
				writeManager.WriteAttribute("aca", ST_OnOff.ToString(acaValue));
			if (refValue != null)
				writeManager.WriteAttribute("ref", refValue);
			if (dt2DValue != false)
				writeManager.WriteAttribute("dt2D", ST_OnOff.ToString(dt2DValue));
			if (dtrValue != false)
				writeManager.WriteAttribute("dtr", ST_OnOff.ToString(dtrValue));
			if (del1Value != false)
				writeManager.WriteAttribute("del1", ST_OnOff.ToString(del1Value));
			if (del2Value != false)
				writeManager.WriteAttribute("del2", ST_OnOff.ToString(del2Value));
			if (r1Value != null)
				writeManager.WriteAttribute("r1", r1Value);
			if (r2Value != null)
				writeManager.WriteAttribute("r2", r2Value);
			if (caValue != false)
				writeManager.WriteAttribute("ca", ST_OnOff.ToString(caValue));
			if (siValue != null)
				writeManager.WriteAttribute("si", siValue.Value.ToString(CultureInfo.InvariantCulture));
			if (bxValue != false)
				writeManager.WriteAttribute("bx", ST_OnOff.ToString(bxValue));

			// The formula text follows the attributes on the start tag; a null text writes an f
			// element with attributes only.
			if (contentValue != null)
				writeManager.WriteValue(contentValue);
		}

		/// <summary>
		/// The uri of an extension (CT_Extension).
		/// </summary>
		public static void ReadExtElement(XmlPartManagerBase partManager, out string uriValue)
		{
			// Only uri is looked at, and with no uri attribute the value stays null.
			uriValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (GetStrictAttributeName(partManager, attribute) == "uri")
					uriValue = attribute.Value;
			}
		}

		/// <summary>
		/// Starts an extension; the namespace its content uses is declared on it when given.
		/// </summary>
		public static void WriteExtElement(XmlPartManagerBase partManager, string uriValue, string namespaceUri)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(ext, null);

			if (namespaceUri != null)
			{
				// The namespace definition is looked up from the document manager by its URI. When
				// none is found, no declaration is written and the element still gets its uri.
				XmlNamespaceDefinitionBase namespaceDefinition = partManager.DocumentManager.GetNamespaceDefinition(namespaceUri);
				if (namespaceDefinition != null)
					writeManager.WriteNamespaceDeclaration(namespaceDefinition, false);
			}

			// uri follows any namespace declaration written just above.
			writeManager.WriteAttribute("uri", uriValue);
		}

		public static void WriteExtLstElement(XmlPartManagerBase partManager)
		{
			// Only the start tag is written; any content and the end come from the caller.
			partManager.XmlWriteManager.WriteStartElement(extLst, null);
		}

		/// <summary>
		/// The drawing of a worksheet (CT_Drawing): the id of the relationship to its part.
		/// </summary>
		public static void ReadDrawingElement(XmlPartManagerBase partManager, out string idValue)
		{
			// With no relationship id attribute the id stays null.
			idValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = attribute.Value;
						break;
				}
			}
		}

		public static void WriteDrawingElement(XmlPartManagerBase partManager, string idValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(drawing, null);
			// A null id leaves a drawing element with no attributes.
			if (idValue != null)
				writeManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", idValue);
		}

		/// <summary>
		/// The calculation properties of a worksheet (CT_SheetCalcPr, ECMA-376 Part 1, 18.3.1.79).
		/// </summary>
		public static void ReadSheetCalcPrElement(XmlPartManagerBase partManager, out bool fullCalcOnLoadValue)
		{
			// fullCalcOnLoad defaults to false, so the writer below writes it only when true.
			fullCalcOnLoadValue = false;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "fullCalcOnLoad":
						fullCalcOnLoadValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteSheetCalcPrElement(XmlPartManagerBase partManager, bool fullCalcOnLoadValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(sheetCalcPr, null);
			if (fullCalcOnLoadValue != false)
				writeManager.WriteAttribute("fullCalcOnLoad", ST_OnOff.ToString(fullCalcOnLoadValue));
		}

		/// <summary>
		/// A page break (CT_Break, ECMA-376 Part 1, 18.3.1.0); min and max are null when absent (0).
		/// </summary>
		public static void ReadBrkElement(XmlPartManagerBase partManager, out uint idValue, out uint? minValue, out uint? maxValue, out bool manValue, out bool ptValue)
		{
			// id is a plain uint with 0 as its default, while min and max are nullable. So id 0
			// and an absent id read alike, but min 0 and an absent min do not.
			idValue = 0;
			minValue = null;
			maxValue = null;
			manValue = false;
			ptValue = false;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "id":
						idValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "min":
						minValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "max":
						maxValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "man":
						manValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "pt":
						ptValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteBrkElement(XmlPartManagerBase partManager, uint idValue, uint? minValue, uint? maxValue, bool manValue, bool ptValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(brk, null);
			// id 0 is left out and reads back as 0, while min and max of 0 are written as "0"
			// because only null is skipped.
			if (idValue != 0)
				writeManager.WriteAttribute("id", idValue.ToString(CultureInfo.InvariantCulture));
			if (minValue != null)
				writeManager.WriteAttribute("min", minValue.Value.ToString(CultureInfo.InvariantCulture));
			if (maxValue != null)
				writeManager.WriteAttribute("max", maxValue.Value.ToString(CultureInfo.InvariantCulture));
			if (manValue != false)
				writeManager.WriteAttribute("man", ST_OnOff.ToString(manValue));
			if (ptValue != false)
				writeManager.WriteAttribute("pt", ST_OnOff.ToString(ptValue));
		}

		/// <summary>
		/// The page breaks of a worksheet (CT_PageBreak, ECMA-376 Part 1, 18.3.1.74).
		/// </summary>
		public static void ReadRowBreaksElement(XmlPartManagerBase partManager, out uint countValue, out uint manualBreakCountValue)
		{
			// Both counts default to 0; a negative or non-numeric count throws from uint.Parse.
			countValue = 0;
			manualBreakCountValue = 0;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "count":
						countValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "manualBreakCount":
						manualBreakCountValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		public static void WriteRowBreaksElement(XmlPartManagerBase partManager, uint countValue, uint manualBreakCountValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(rowBreaks, null);
			// Counts are written only when nonzero, so a count of 0 reads back as 0 from the
			// reader's default.
			if (countValue != 0)
				writeManager.WriteAttribute("count", countValue.ToString(CultureInfo.InvariantCulture));
			if (manualBreakCountValue != 0)
				writeManager.WriteAttribute("manualBreakCount", manualBreakCountValue.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The page breaks of a worksheet (CT_PageBreak, ECMA-376 Part 1, 18.3.1.14).
		/// </summary>
		public static void ReadColBreaksElement(XmlPartManagerBase partManager, out uint countValue, out uint manualBreakCountValue)
		{
			// Same attributes and defaults as the row breaks reader; only the element each one is
			// called on differs.
			countValue = 0;
			manualBreakCountValue = 0;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "count":
						countValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "manualBreakCount":
						manualBreakCountValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		public static void WriteColBreaksElement(XmlPartManagerBase partManager, uint countValue, uint manualBreakCountValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(colBreaks, null);
			// Same rule as the row breaks writer: a count is written only when nonzero.
			if (countValue != 0)
				writeManager.WriteAttribute("count", countValue.ToString(CultureInfo.InvariantCulture));
			if (manualBreakCountValue != 0)
				writeManager.WriteAttribute("manualBreakCount", manualBreakCountValue.ToString(CultureInfo.InvariantCulture));
		}

		public static void WriteDefinedNamesElement(XmlPartManagerBase partManager)
		{
			// Only the start tag is written; the caller supplies the content and the end.
			partManager.XmlWriteManager.WriteStartElement(definedNames, null);
		}

	}
}
