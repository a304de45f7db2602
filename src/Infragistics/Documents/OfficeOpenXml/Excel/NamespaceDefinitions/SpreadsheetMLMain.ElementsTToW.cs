/*
 * Reads and writes a run of SpreadsheetML elements as static helpers: table parts, table styles
 * and their style info, t and v text, borders, top-ten filters, underline, vertical alignment and
 * the workbook root. Each Read method first sets its out values to the element's defaults. It then
 * walks the current element's attributes, resolves each name to its strict qualified form, and
 * overwrites only the values it recognises, ignoring the rest. Each Write method opens its element
 * through the part manager's write manager and emits attributes, mostly leaving out values equal
 * to the defaults the matching reader assumes, so absent and default values read back alike.
 * Several pairs only forward to shared helpers keyed by the element name, and the methods that
 * call WriteStartElement directly do not close the element here.
 */
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	#region SpreadsheetMLMain

	internal sealed partial class SpreadsheetMLMain :
		Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase

	{
		#region WriteTablePartElement

		/// <summary>
		/// Opens a tablePart element and writes its id attribute. The attribute is named by the
		/// full relationships namespace URI string rather than a local constant, and idValue is
		/// passed through unchanged, so the caller supplies the relationship id.
		/// </summary>
		public static void WriteTablePartElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string idValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(tablePart, null);

			string value;

			value = idValue;
			partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", value);
		}

		#endregion // WriteTablePartElement


		#region ReadTablePartsElement

		/// <summary>
		/// countValue stays null when the attribute is absent, so callers can tell a missing count
		/// from zero. uint.Parse with invariant culture throws on text that is not a non-negative
		/// integer or exceeds uint.MaxValue, e.g. "-1" or "4294967296".
		/// </summary>
		public static void ReadTablePartsElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out uint? countValue)
		{
			countValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = xmlAttr.AttributeName;

				// The attribute name is resolved through the document manager into strict
				// qualified form before it is matched against the constants; a name that matches
				// none falls to the default branch and is ignored.
				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case count_Attribute:
						countValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadTablePartsElement


		#region WriteTablePartsElement

		public static void WriteTablePartsElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			uint? countValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(tableParts, null);

			// count is optional: null writes nothing, so a tableParts written without a count
			// reads back as null through ReadTablePartsElement rather than 0.
			if (countValue != null)
			{
				string strValue;

				strValue = ((uint)countValue).ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(count_Attribute, strValue);
			}
		}

		#endregion // WriteTablePartsElement


		#region ReadTableStyleElement

		/// <summary>
		/// pivot and table start true because the writer leaves them out when true; an element
		/// carrying only a name reads back as pivot=true, table=true and count=null.
		/// </summary>
		public static void ReadTableStyleElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out string nameValue,
			out bool pivotValue,
			out bool tableValue,
			out uint? countValue)
		{
			nameValue = null;
			pivotValue = true;
			tableValue = true;
			countValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = xmlAttr.AttributeName;

				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case name_Attribute:
						nameValue = xmlAttr.Value;
						break;

					case pivot_Attribute:
						pivotValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case table_Attribute:
						tableValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case count_Attribute:
						countValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadTableStyleElement


		#region WriteTableStyleElement

		/// <summary>
		/// name is always written, pivot and table only when false, and count only when it has a
		/// value, mirroring the defaults in ReadTableStyleElement so an omitted attribute
		/// round-trips unchanged. For example, pivotValue=false, tableValue=true and countValue=3
		/// emit name, pivot and count, but no table attribute.
		/// </summary>
		public static void WriteTableStyleElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string nameValue,
			bool pivotValue = true,
			bool tableValue = true,
			uint? countValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(tableStyle, null);

			string value;

			value = nameValue;
			partManager.XmlWriteManager.WriteAttribute(name_Attribute, value);

			if (pivotValue == false)
			{
				value = ST_OnOff.ToString(pivotValue);
				partManager.XmlWriteManager.WriteAttribute(pivot_Attribute, value);
			}

			if (tableValue == false)
			{
				value = ST_OnOff.ToString(tableValue);
				partManager.XmlWriteManager.WriteAttribute(table_Attribute, value);
			}

			if (countValue != null)
			{
				value = ((uint)countValue).ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(count_Attribute, value);
			}
		}

		#endregion // WriteTableStyleElement


		#region ReadTableStyleElementElement

		/// <summary>
		/// type starts as wholeTable and size as 1 before the attributes are scanned. dxfId stays
		/// null unless present, so an element with no differential format reference is
		/// distinguishable from one with dxfId 0.
		/// </summary>
		public static void ReadTableStyleElementElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out ST_TableStyleType typeValue,
			out uint sizeValue,
			out uint? dxfIdValue)
		{
			typeValue = ST_TableStyleType.wholeTable;
			sizeValue = 1;
			dxfIdValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = xmlAttr.AttributeName;

				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case type_Attribute:
						// ParseAttributeEnumValue receives the raw text together with the preset
						// wholeTable value.
						typeValue = ParseAttributeEnumValue<ST_TableStyleType>(xmlAttr.Value, typeValue);
						break;

					case size_Attribute:
						sizeValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case dxfId_Attribute:
						dxfIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadTableStyleElementElement

		#region WriteTableStyleElementElement

		/// <summary>
		/// type is always written, size is left out when it equals 1 (the reader's default), and
		/// dxfId is written only when non-null. A call with sizeValue=1 and dxfIdValue=null
		/// therefore emits only the type attribute.
		/// </summary>
		public static void WriteTableStyleElementElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			ST_TableStyleType typeValue,
			uint sizeValue = 1,
			uint? dxfIdValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(tableStyleElement, null);

			var strOfEnum = GetEnumAttributeString(typeValue);
			partManager.XmlWriteManager.WriteAttribute(type_Attribute, strOfEnum);

			if (sizeValue != 1)
			{
				string value = sizeValue.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(size_Attribute, value);
			}

			if (dxfIdValue != null)
			{
				string value = ((uint)dxfIdValue).ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(dxfId_Attribute, value);
			}
		}

		#endregion // WriteTableStyleElementElement


		#region ReadTableStyleInfoElement

		/// <summary>
		/// Every show flag is nullable and starts null, so the caller learns which flags the file
		/// actually set. Unlike ReadTableStyleElement, no true or false default is assumed here.
		/// </summary>
		public static void ReadTableStyleInfoElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out string nameValue,
			out bool? showFirstColumnValue,
			out bool? showLastColumnValue,
			out bool? showRowStripesValue,
			out bool? showColumnStripesValue)
		{
			nameValue = null;
			showFirstColumnValue = null;
			showLastColumnValue = null;
			showRowStripesValue = null;
			showColumnStripesValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = xmlAttr.AttributeName;

				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case name_Attribute:
						nameValue = xmlAttr.Value;
						break;

					case showFirstColumn_Attribute:
						showFirstColumnValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case showLastColumn_Attribute:
						showLastColumnValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case showRowStripes_Attribute:
						showRowStripesValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case showColumnStripes_Attribute:
						showColumnStripesValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadTableStyleInfoElement


		#region WriteTableStyleInfoElement

		/// <summary>
		/// Each show flag is written only when it has a value, so a null input leaves the attribute
		/// out and reads back as null through ReadTableStyleInfoElement; name is always handed to
		/// WriteAttribute.
		/// </summary>
		public static void WriteTableStyleInfoElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string nameValue,
			bool? showFirstColumnValue,
			bool? showLastColumnValue,
			bool? showRowStripesValue,
			bool? showColumnStripesValue)
		{
			partManager.XmlWriteManager.WriteStartElement(tableStyleInfo, null);

			string value;

			value = nameValue;
			partManager.XmlWriteManager.WriteAttribute(name_Attribute, value);

			if (showFirstColumnValue != null)
			{
				value = ST_OnOff.ToString((bool)showFirstColumnValue);
				partManager.XmlWriteManager.WriteAttribute(showFirstColumn_Attribute, value);
			}

			if (showLastColumnValue != null)
			{
				value = ST_OnOff.ToString((bool)showLastColumnValue);
				partManager.XmlWriteManager.WriteAttribute(showLastColumn_Attribute, value);
			}

			if (showRowStripesValue != null)
			{
				value = ST_OnOff.ToString((bool)showRowStripesValue);
				partManager.XmlWriteManager.WriteAttribute(showRowStripes_Attribute, value);
			}

			if (showColumnStripesValue != null)
			{
				value = ST_OnOff.ToString((bool)showColumnStripesValue);
				partManager.XmlWriteManager.WriteAttribute(showColumnStripes_Attribute, value);
			}
		}

		#endregion // WriteTableStyleInfoElement


		#region ReadTableStylesElement

		/// <summary>
		/// count and both default style names start null and are set only from attributes that are
		/// present; the names are kept as the raw attribute strings.
		/// </summary>
		public static void ReadTableStylesElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out uint? countValue,
			out string defaultTableStyleValue,
			out string defaultPivotStyleValue)
		{
			countValue = null;
			defaultTableStyleValue = null;
			defaultPivotStyleValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = xmlAttr.AttributeName;

				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case count_Attribute:
						countValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case defaultTableStyle_Attribute:
						defaultTableStyleValue = xmlAttr.Value;
						break;

					case defaultPivotStyle_Attribute:
						defaultPivotStyleValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadTableStylesElement


		#region WriteTableStylesElement

		/// <summary>
		/// count is written only when non-null. defaultTableStyle and defaultPivotStyle are handed
		/// to WriteAttribute whatever their value, so how a null name is emitted depends on that
		/// method.
		/// </summary>
		public static void WriteTableStylesElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			uint? countValue = null,
			string defaultTableStyleValue = null,
			string defaultPivotStyleValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(tableStyles, null);

			if (countValue != null)
			{
				string strValue;

				strValue = ((uint)countValue).ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(count_Attribute, strValue);
			}

			string value;

			value = defaultTableStyleValue;
			partManager.XmlWriteManager.WriteAttribute(defaultTableStyle_Attribute, value);

			value = defaultPivotStyleValue;
			partManager.XmlWriteManager.WriteAttribute(defaultPivotStyle_Attribute, value);
		}

		#endregion // WriteTableStylesElement


		#region ReadTElement

		/// <summary>
		/// Reads the t element's text without space preservation, then unescapes it. This pairs
		/// with WriteTElement, which escapes before writing, so a string passed through both calls
		/// comes back as the caller gave it.
		/// </summary>
		public static void ReadTElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out string value)
		{
			ReadXmlStringElement(partManager, t, out value, PreserveSpaceMode.None);
			// The unescape step runs after the read because the element text holds the escaped
			// form produced by EscapeVString.
			value = UnescapeVString(value, false);
		}

		#endregion // ReadTElement


		#region WriteTElement

		public static void WriteTElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string value)
		{
			// Escaping happens before the string reaches WriteXmlStringElement, so that the
			// unescape step in ReadTElement restores the caller's original text.
			value = EscapeVString(value);

			WriteXmlStringElement(partManager, t, null, value);
		}

		#endregion // WriteTElement


		#region ReadTextElement

		/// <summary>
		/// Because of the Conditional attribute, calls to this method are compiled only in builds
		/// that define DEBUG; elsewhere the calls and the evaluation of their arguments disappear.
		/// The switch has only a default branch, so the loop walks the attributes without acting on
		/// any of them.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		public static void ReadTextElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
		{
			
			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = xmlAttr.AttributeName;

				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					default:
						break;
				}
			}
		}

		#endregion // ReadTextElement

		#region WriteTextElement

		/// <summary>
		/// Opens the text element and writes no attributes.
		/// </summary>
		public static void WriteTextElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(text, null);
		}

		#endregion // WriteTextElement


		#region ReadTopElement

		/// <summary>
		/// Forwards to the shared CT_BorderPr reader with the top element name, which fills
		/// styleValue; ReadVerticalElement does the same for vertical.
		/// </summary>
		public static void ReadTopElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out ST_BorderStyle styleValue)
		{
			ReadCT_BorderPrElement(partManager, top, out styleValue);
		}

		#endregion // ReadTopElement


		#region WriteTopElement

		/// <summary>
		/// styleValue defaults to none, and WriteCT_BorderPrElement receives it together with the
		/// top element name.
		/// </summary>
		public static void WriteTopElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			ST_BorderStyle styleValue = ST_BorderStyle.none)
		{
			WriteCT_BorderPrElement(partManager, top, styleValue);
		}

		#endregion // WriteTopElement

		#region ReadTop10Element

		/// <summary>
		/// top starts true, percent false and val 0, and filterVal stays null unless present. Both
		/// doubles are parsed with invariant culture, so "12.5" gives 12.5 whatever the thread
		/// culture, and malformed or empty text throws.
		/// </summary>
		public static void ReadTop10Element(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out double valValue,
			out bool topValue,
			out bool percentValue,
			out double? filterValValue)
		{
			topValue = true;
			percentValue = false;
			valValue = 0;
			filterValValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = xmlAttr.AttributeName;

				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case top_Attribute:
						topValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case percent_Attribute:
						percentValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case val_Attribute:
						valValue = double.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case filterVal_Attribute:
						filterValValue = double.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadTop10Element

		#region WriteTop10Element

		/// <summary>
		/// top is written only when false and percent only when true, the opposite checks because
		/// their reader defaults are true and false respectively; val is always written. For
		/// example, valValue=10, topValue=false and percentValue=true emit top, percent and
		/// val="10".
		/// </summary>
		public static void WriteTop10Element(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			double valValue,
			bool topValue = true,
			bool percentValue = false,
			double? filterValValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(top10, null);

			string strValue;

			if (topValue == false)
			{
				strValue = ST_OnOff.ToString(topValue);
				partManager.XmlWriteManager.WriteAttribute(top_Attribute, strValue);
			}

			if (percentValue)
			{
				strValue = ST_OnOff.ToString(percentValue);
				partManager.XmlWriteManager.WriteAttribute(percent_Attribute, strValue);
			}

			// The "R" round-trip format keeps enough digits for double.Parse in ReadTop10Element
			// to recover the identical value: 0.1 stays "0.1", while a value like 1/3 keeps all
			// its significant digits. filterVal uses the same format below.
			strValue = valValue.ToString("R", CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, strValue);

			if (filterValValue != null)
			{
				strValue = ((double)filterValValue).ToString("R", CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(filterVal_Attribute, strValue);
			}
		}

		#endregion // WriteTop10Element


		#region ReadTotalsRowFormulaElement

		/// <summary>
		/// Delegates to the shared CT_TableFormula reader with the totalsRowFormula name, which
		/// yields both the formula text and the array flag.
		/// </summary>
		public static void ReadTotalsRowFormulaElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out string value,
			out bool arrayValue)
		{
			ReadCT_TableFormulaElement(partManager, totalsRowFormula, out value, out arrayValue);
		}

		#endregion // ReadTotalsRowFormulaElement


		#region WriteTotalsRowFormulaElement

		/// <summary>
		/// arrayValue defaults to false and is passed to WriteCT_TableFormulaElement together with
		/// the element name and the formula text.
		/// </summary>
		public static void WriteTotalsRowFormulaElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string value,
			bool arrayValue = false)
		{
			WriteCT_TableFormulaElement(partManager, totalsRowFormula, value, arrayValue);
		}

		#endregion // WriteTotalsRowFormulaElement


		#region ReadUElement

		/// <summary>
		/// val starts as _single, so a u element without val reads as single underline;
		/// ParseAttributeEnumValue receives that preset together with the text.
		/// </summary>
		public static void ReadUElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out ST_UnderlineValues valValue)
		{
			valValue = ST_UnderlineValues._single;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = xmlAttr.AttributeName;

				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case val_Attribute:
						valValue = ParseAttributeEnumValue<ST_UnderlineValues>(xmlAttr.Value, valValue);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadUElement


		#region WriteUElement

		/// <summary>
		/// val is left out when it equals _single, the value ReadUElement assumes when the
		/// attribute is absent, so the default round-trips with no attribute.
		/// </summary>
		public static void WriteUElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			ST_UnderlineValues valValue = ST_UnderlineValues._single)
		{
			partManager.XmlWriteManager.WriteStartElement(u, null);

			if (valValue != ST_UnderlineValues._single)
			{
				string strOfEnum = GetEnumAttributeString(valValue);
				partManager.XmlWriteManager.WriteAttribute(val_Attribute, strOfEnum);
			}
		}

		#endregion // WriteUElement


		#region ReadVElement

		/// <summary>
		/// Reads the v text without space preservation and without the unescape step that
		/// ReadTElement applies, so the value comes back as stored.
		/// </summary>
		public static void ReadVElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out string value)
		{
			ReadXmlStringElement(partManager, v, out value, PreserveSpaceMode.None);
		}

		#endregion // ReadVElement


		#region WriteVElement

		public static void WriteVElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string value)
		{
			WriteXmlStringElement(partManager, v, null, value);
		}

		/// <summary>
		/// Writes v by its local name instead of going through WriteXmlStringElement, and adds the
		/// space-preserve attribute only when asked. No escaping is applied, unlike WriteTElement.
		/// The attribute is written before WriteValue because XML attributes must precede element
		/// content.
		/// </summary>
		public static void WriteVElementFast(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			string value,
			bool preserveWhitespace)
        {
            partManager.XmlWriteManager.WriteStartElementLocal("v");
            if (preserveWhitespace)
                XmlNamespace.WriteSpacePreserveAttribute(partManager.XmlWriteManager);

            partManager.XmlWriteManager.WriteValue(value);
        }
		#endregion // WriteVElement


		#region ReadVertAlignElement

		/// <summary>
		/// val starts at baseline and changes only if the element carries a val attribute.
		/// </summary>
		public static void ReadVertAlignElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out ST_VerticalAlignRun valValue)
		{
			valValue = ST_VerticalAlignRun.baseline;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = xmlAttr.AttributeName;

				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case val_Attribute:
						valValue = ParseAttributeEnumValue<ST_VerticalAlignRun>(xmlAttr.Value, valValue);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadVertAlignElement


		#region WriteVertAlignElement

		/// <summary>
		/// Unlike WriteUElement, val is written even when it equals baseline, the reader's default,
		/// so every vertAlign element written here carries the attribute.
		/// </summary>
		public static void WriteVertAlignElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			ST_VerticalAlignRun valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(vertAlign, null);

			string strOfEnum;

			strOfEnum = GetEnumAttributeString(valValue);
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, strOfEnum);
		}

		#endregion // WriteVertAlignElement


		#region ReadVerticalElement

		/// <summary>
		/// Uses the same shared border reader as ReadTopElement, keyed by the vertical element
		/// name.
		/// </summary>
		public static void ReadVerticalElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out ST_BorderStyle styleValue)
		{
			ReadCT_BorderPrElement(partManager, vertical, out styleValue);
		}

		#endregion // ReadVerticalElement


		#region WriteVerticalElement

		public static void WriteVerticalElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			ST_BorderStyle styleValue = ST_BorderStyle.none)
		{
			WriteCT_BorderPrElement(partManager, vertical, styleValue);
		}

		#endregion // WriteVerticalElement


		#region ReadWorkbookElement

		/// <summary>
		/// conformance starts as transitional and changes only when the workbook element states
		/// one.
		/// </summary>
		public static void ReadWorkbookElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out ST_ConformanceClass conformanceValue)
		{
			conformanceValue = ST_ConformanceClass.transitional;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = xmlAttr.AttributeName;

				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case conformance_Attribute:
						conformanceValue = ParseAttributeEnumValue<ST_ConformanceClass>(xmlAttr.Value, conformanceValue);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadWorkbookElement


		#region WriteWorkbookElement

		/// <summary>
		/// Opens the workbook root and declares the office relationships and SpreadsheetML
		/// namespaces; the false flag marks each declaration as not the default namespace.
		/// </summary>
		public static void WriteWorkbookElement(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			ST_ConformanceClass conformanceValue = ST_ConformanceClass.transitional)
		{
			partManager.XmlWriteManager.WriteStartElement(workbook, null);
			partManager.XmlWriteManager.WriteNamespaceDeclaration(
				OfficeDocumentRelationships.Instance,
				false); // isDefaultNamespace
			partManager.XmlWriteManager.WriteNamespaceDeclaration(
				SpreadsheetMLMain.Instance,
				false); // isDefaultNamespace

			string strOfEnum;

			// This call to GetEnumAttributeString also passes transitional, and its result goes
			// straight to WriteAttribute.
			strOfEnum = GetEnumAttributeString(conformanceValue, ST_ConformanceClass.transitional);
			partManager.XmlWriteManager.WriteAttribute(conformance_Attribute, strOfEnum);
		}

		#endregion // WriteWorkbookElement
	}

	#endregion // SpreadsheetMLMain
}
