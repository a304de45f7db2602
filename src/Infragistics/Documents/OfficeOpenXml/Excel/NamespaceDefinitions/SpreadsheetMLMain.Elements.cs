/*
 * Reads and writes individual SpreadsheetML elements as Read/Write pairs over a shared
 * XmlPartManagerBase. Readers work on the element the read manager is positioned on. They seed
 * their out parameters with defaults, then walk CurrentElementAttributes, map each name through
 * GetStrictQualifiedName, and overwrite the matching output. Writers open the element on the write
 * manager and emit attributes, often skipping a value equal to the reader's default so that
 * leaving it out reads back the same. Of the writers that call WriteStartElement directly, only
 * WriteIconFilterElement calls WriteEndElement; the others leave the element open for whatever the
 * caller writes next.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Diagnostics;


namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	internal partial class SpreadsheetMLMain
	{
		/// <summary>
		/// Writes a complete element: it opens it, writes the attributes and closes it. Unlike the
		/// other writers here, it passes the caller's default prefix instead of null.
		/// </summary>
		private static void WriteIconFilterElement(XmlPartManagerBase partManager, string strictElementName, string defaultPrefix, ST_IconSetType iconSetValue, uint? iconIdValue = null)
		{
			// Write the start element
			partManager.XmlWriteManager.WriteStartElement(strictElementName,  defaultPrefix);

			// Write the current element's attributes
			string strAttrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(iconSetValue);
			// Here iconSet is written every time, even for the value that WriteIconSetElement
			// would leave out as a default.
			partManager.XmlWriteManager.WriteAttribute(iconSet_Attribute, strAttrValue);
			// iconId is written only when the caller supplies one. The invariant culture keeps
			// digits culture-independent, so 3 becomes "3".
			if (iconIdValue.HasValue)
			{
				strAttrValue = iconIdValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(iconId_Attribute, strAttrValue);
			}

			// Write the end element
			partManager.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// The seeded defaults mirror what WriteIconSetElement leaves out: iconSet
		/// _3TrafficLights1, percent true, reverse false and custom false. showValue starts as
		/// null, so a caller can tell an absent attribute apart from an explicit value.
		/// </summary>
		public static void ReadIconSetElement(XmlPartManagerBase partManager, out ST_IconSetType iconSetValue, out bool percent, out bool reverse, out bool? showValue, out bool custom)
		{
			iconSetValue = ST_IconSetType._3TrafficLights1;
			percent = true;
			reverse = false;
			showValue = null;
			custom = false;

			// Read the current element's attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// Names are converted to strict form before the switch, so the case labels are
				// compared in that form. If two attributes map to the same label, the later one
				// wins.
				var qualifiedName = attribute.AttributeName;
				string strictAttributeName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictAttributeName)
				{
					case iconSet_Attribute:
						iconSetValue = ParseAttributeEnumValue<ST_IconSetType>(attribute.Value, iconSetValue);
						break;

					case percent_Attribute:
						percent = ST_OnOff.ParseBool(attribute.Value);
						break;

					case reverse_Attribute:
						reverse = ST_OnOff.ParseBool(attribute.Value);
						break;

					case showValue_Attribute:
						showValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					
					case custom_Attribute:
						custom = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		/// <summary>
		/// Writes each attribute only when it is non-null and differs from ReadIconSetElement's
		/// default. For example, percent false is written as an attribute, while percent true or
		/// null is omitted and reads back as true. The start element is left open for the caller to
		/// fill and close.
		/// </summary>
		public static void WriteIconSetElement(XmlPartManagerBase partManager, string strictElementName, ST_IconSetType? iconSetValue, bool? percent, bool? reverse, bool? showValue, bool? custom)
		{
			// Write the start element
			partManager.XmlWriteManager.WriteStartElement(strictElementName,  null);

			// Write the current element's attributes
			string strAttrValue;
			// The default icon set is omitted, and ReadIconSetElement restores it when the
			// attribute is missing.
			if (iconSetValue.HasValue && iconSetValue.Value != ST_IconSetType._3TrafficLights1)
			{
				strAttrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(iconSetValue.Value);
				partManager.XmlWriteManager.WriteAttribute(iconSet_Attribute, strAttrValue);
			}

			if (percent.HasValue && percent.Value == false)
			{
				strAttrValue = ST_OnOff.ToString(percent.Value);
				partManager.XmlWriteManager.WriteAttribute(percent_Attribute, strAttrValue);
			}

			if (reverse.HasValue && reverse.Value)
			{
				strAttrValue = ST_OnOff.ToString(reverse.Value);
				partManager.XmlWriteManager.WriteAttribute(reverse_Attribute, strAttrValue);
			}

			// Only false is written. True and null both leave the attribute out, and
			// ReadIconSetElement then reports null rather than true.
			if (showValue.HasValue && showValue.Value == false)
			{
				strAttrValue = ST_OnOff.ToString(showValue.Value);
				partManager.XmlWriteManager.WriteAttribute(showValue_Attribute, strAttrValue);
			}

			// custom is written only when true, matching the reader's false default.
			if (custom.HasValue && custom.Value)
			{
				strAttrValue = ST_OnOff.ToString(custom.Value);
				partManager.XmlWriteManager.WriteAttribute(custom_Attribute, strAttrValue);
			}
		}

		/// <summary>
		/// Delegates to the shared boolean-property reader, using the element name i.
		/// </summary>
		public static void ReadIElement(XmlPartManagerBase partManager, out  bool valValue)
		{
			ReadCT_BooleanPropertyElement(partManager, i, out valValue);
		}

		/// <summary>
		/// When called without a value, this writes true.
		/// </summary>
		public static void WriteIElement(XmlPartManagerBase partManager, bool valValue = true)
		{
			WriteCT_BooleanPropertyElement(partManager, i, valValue);
		}

		/// <summary>
		/// Because of the Conditional attribute, calls to this method are compiled only into builds
		/// that define DEBUG. It returns nothing; the loop only resolves each attribute's strict
		/// name.
		/// </summary>
		[Conditional("DEBUG")]
		public static void ReadIndexedColorsElement(XmlPartManagerBase partManager)
		{
			// Read the current element's attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var qualifiedName = attribute.AttributeName;
				string strictAttributeName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictAttributeName)
				{
				}
			}
		}

		/// <summary>
		/// Writes only the start tag, with no attributes, and leaves it open so that content
		/// written next is nested inside it.
		/// </summary>
		public static void WriteIndexedColorsElement(XmlPartManagerBase partManager)
		{
			// Write the start element
			partManager.XmlWriteManager.WriteStartElement(indexedColors,  null);
		}

		/// <summary>
		/// As with ReadIndexedColorsElement, calls to this method exist only in DEBUG builds and
		/// produce no output values.
		/// </summary>
		[Conditional("DEBUG")]
		public static void ReadIsElement(XmlPartManagerBase partManager)
		{
			// Read the current element's attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var qualifiedName = attribute.AttributeName;
				string strictAttributeName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictAttributeName)
				{
				}
			}
		}

		/// <summary>
		/// Opens the element named by _is and leaves it open for the caller's content.
		/// </summary>
		public static void WriteIsElement(XmlPartManagerBase partManager)
		{
			// Write the start element
			partManager.XmlWriteManager.WriteStartElement(_is,  null);
		}

		/// <summary>
		/// Delegates to the shared border-properties reader, using the element name left.
		/// </summary>
		public static void ReadLeftElement(XmlPartManagerBase partManager, out  ST_BorderStyle styleValue)
		{
			ReadCT_BorderPrElement(partManager, left, out styleValue);
		}

		/// <summary>
		/// The style defaults to ST_BorderStyle.none when the caller omits it.
		/// </summary>
		public static void WriteLeftElement(XmlPartManagerBase partManager,  ST_BorderStyle styleValue = ST_BorderStyle.none)
		{
			WriteCT_BorderPrElement(partManager, left, styleValue);
		}

		/// <summary>
		/// idValue stays null when the element carries no relationship id attribute.
		/// </summary>
		public static void ReadLegacyDrawingElement(XmlPartManagerBase partManager, out  string idValue)
		{
			// Initialize the out parameters to their default values.
			idValue = null;

			// Read the current element's attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var qualifiedName = attribute.AttributeName;
				string strictAttributeName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictAttributeName)
				{
					// This case label is the full strict-form name of the relationship id. It
					// matches only after GetStrictQualifiedName has produced that form for the
					// attribute.
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// The relationship id is written every time, under the same strict-form name that the
		/// reader matches. The element is left open.
		/// </summary>
		public static void WriteLegacyDrawingElement(XmlPartManagerBase partManager, string idValue)
		{
			// Write the start element
			partManager.XmlWriteManager.WriteStartElement(legacyDrawing,  null);

			// Write the current element's attributes
			string strAttrValue = idValue;
			partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", strAttrValue);
		}

		/// <summary>
		/// Works the same way as ReadLegacyDrawingElement, for a different element.
		/// </summary>
		public static void ReadLegacyDrawingHFElement(XmlPartManagerBase partManager, out  string idValue)
		{
			// Initialize the out parameters to their default values.
			idValue = null;

			// Read the current element's attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var qualifiedName = attribute.AttributeName;
				string strictAttributeName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictAttributeName)
				{
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// Works the same way as WriteLegacyDrawingElement: the id is written every time and the
		/// element is left open.
		/// </summary>
		public static void WriteLegacyDrawingHFElement(XmlPartManagerBase partManager, string idValue)
		{
			// Write the start element
			partManager.XmlWriteManager.WriteStartElement(legacyDrawingHF,  null);

			// Write the current element's attributes
			string strAttrValue = idValue;
			partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", strAttrValue);
		}

		/// <summary>
		/// The ref text is returned as it stands, without parsing, and is null when absent.
		/// </summary>
		public static void ReadMergeCellElement(XmlPartManagerBase partManager, out  string refValue)
		{
			// Initialize the out parameters to their default values.
			refValue = null;

			// Read the current element's attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var qualifiedName = attribute.AttributeName;
				string strictAttributeName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictAttributeName)
				{
					case ref_Attribute:
						refValue = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// The ref attribute is written every time, and the element is left open.
		/// </summary>
		public static void WriteMergeCellElement(XmlPartManagerBase partManager, string refValue)
		{
			// Write the start element
			partManager.XmlWriteManager.WriteStartElement(mergeCell,  null);

			// Write the current element's attributes
			string strAttrValue = refValue;
			partManager.XmlWriteManager.WriteAttribute(ref_Attribute, strAttrValue);
		}

		/// <summary>
		/// countValue stays null when the attribute is absent. uint.Parse throws on text that is
		/// not an unsigned integer in range: "-1" gives an OverflowException and "abc" a
		/// FormatException.
		/// </summary>
		public static void ReadMergeCellsElement(XmlPartManagerBase partManager, out  uint? countValue)
		{
			// Initialize the out parameters to their default values.
			countValue = null;

			// Read the current element's attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var qualifiedName = attribute.AttributeName;
				string strictAttributeName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictAttributeName)
				{
					case count_Attribute:
						countValue = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		/// <summary>
		/// count is written only when it has a value, in invariant culture, so 12 becomes "12". A
		/// null count leaves the attribute out, and ReadMergeCellsElement then returns null.
		/// </summary>
		public static void WriteMergeCellsElement(XmlPartManagerBase partManager, uint? countValue = null)
		{
			// Write the start element
			partManager.XmlWriteManager.WriteStartElement(mergeCells,  null);

			// Write the current element's attributes
			string strAttrValue;
			if (countValue.HasValue)
			{
				strAttrValue = countValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(count_Attribute, strAttrValue);
			}
		}

		/// <summary>
		/// valValue is null when the val attribute is missing.
		/// </summary>
		public static void ReadNameElement(XmlPartManagerBase partManager, out  string valValue)
		{
			// Initialize the out parameters to their default values.
			valValue = null;

			// Read the current element's attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var qualifiedName = attribute.AttributeName;
				string strictAttributeName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictAttributeName)
				{
					case val_Attribute:
						valValue = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// val is written every time, and the element is left open.
		/// </summary>
		public static void WriteNameElement(XmlPartManagerBase partManager, string valValue)
		{
			// Write the start element
			partManager.XmlWriteManager.WriteStartElement(name,  null);

			// Write the current element's attributes
			string strAttrValue = valValue;
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, strAttrValue);
		}

		/// <summary>
		/// numFmtIdValue falls back to 0 when the attribute is missing, so an absent id is
		/// indistinguishable from an explicit "0". formatCodeValue falls back to null.
		/// </summary>
		public static void ReadNumFmtElement(XmlPartManagerBase partManager, out uint numFmtIdValue, out string formatCodeValue)
		{
			// Initialize the out parameters to their default values.
			numFmtIdValue = 0;
			formatCodeValue = null;

			// Read the current element's attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var qualifiedName = attribute.AttributeName;
				string strictAttributeName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictAttributeName)
				{
					case numFmtId_Attribute:
						// Invalid or out-of-range id text makes uint.Parse throw out of this
						// method.
						numFmtIdValue = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;

					case formatCode_Attribute:
						formatCodeValue = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// Both attributes are written every time, numFmtId first, in invariant culture; the
		/// element is left open.
		/// </summary>
		public static void WriteNumFmtElement(XmlPartManagerBase partManager, uint numFmtIdValue, string formatCodeValue)
		{
			// Write the start element
			partManager.XmlWriteManager.WriteStartElement(numFmt,  null);

			// Write the current element's attributes
			string strAttrValue = numFmtIdValue.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(numFmtId_Attribute, strAttrValue);

			strAttrValue = formatCodeValue;
			partManager.XmlWriteManager.WriteAttribute(formatCode_Attribute, strAttrValue);
		}

		/// <summary>
		/// Reads count the same way as ReadMergeCellsElement: null when absent, and an exception
		/// from uint.Parse on bad text.
		/// </summary>
		public static void ReadNumFmtsElement(XmlPartManagerBase partManager, out  uint? countValue)
		{
			// Initialize the out parameters to their default values.
			countValue = null;

			// Read the current element's attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var qualifiedName = attribute.AttributeName;
				string strictAttributeName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictAttributeName)
				{
					case count_Attribute:
						countValue = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		/// <summary>
		/// count is written only when supplied, and the element is left open.
		/// </summary>
		public static void WriteNumFmtsElement(XmlPartManagerBase partManager, uint? countValue = null)
		{
			// Write the start element
			partManager.XmlWriteManager.WriteStartElement(numFmts,  null);

			// Write the current element's attributes
			string strAttrValue;
			if (countValue.HasValue)
			{
				strAttrValue = countValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(count_Attribute, strAttrValue);
			}
		}

		/// <summary>
		/// Delegates to the shared string-element reader, using the element name oddFooter.
		/// </summary>
		public static void ReadOddFooterElement(XmlPartManagerBase partManager, out  string value)
		{
			XmlNamespaceDefinitionBase.ReadXmlStringElement(partManager, oddFooter, out value);
		}

		/// <summary>
		/// Delegates to the shared string-element writer with a null prefix, like the writers in
		/// this file that open elements directly.
		/// </summary>
		public static void WriteOddFooterElement(XmlPartManagerBase partManager, string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement(partManager, oddFooter, null, value);
		}

		/// <summary>
		/// Delegates to the shared string-element reader, using the element name oddHeader.
		/// </summary>
		public static void ReadOddHeaderElement(XmlPartManagerBase partManager, out  string value)
		{
			XmlNamespaceDefinitionBase.ReadXmlStringElement(partManager, oddHeader, out value);
		}

		public static void WriteOddHeaderElement(XmlPartManagerBase partManager, string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement(partManager, oddHeader, null, value);
		}

		/// <summary>
		/// All three flags default to false and nameValue defaults to null; each attribute present
		/// overwrites its default.
		/// </summary>
		public static void ReadOleItemElement(XmlPartManagerBase partManager, out  string nameValue, out  bool iconValue, out  bool adviseValue, out  bool preferPicValue)
		{
			// Initialize the out parameters to their default values.
			nameValue = null;
			iconValue = false;
			adviseValue = false;
			preferPicValue = false;

			// Read the current element's attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var qualifiedName = attribute.AttributeName;
				string strictAttributeName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictAttributeName)
				{
					case name_Attribute:
						nameValue = attribute.Value;
						break;

					case icon_Attribute:
						iconValue = ST_OnOff.ParseBool(attribute.Value);
						break;

					case advise_Attribute:
						adviseValue = ST_OnOff.ParseBool(attribute.Value);
						break;

					case preferPic_Attribute:
						preferPicValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		/// <summary>
		/// name is written every time, even when left at its null default. The three flags are
		/// written only when true, so a false flag is omitted and ReadOleItemElement restores it as
		/// false.
		/// </summary>
		public static void WriteOleItemElement(XmlPartManagerBase partManager, string nameValue = null, bool iconValue = false, bool adviseValue = false, bool preferPicValue = false)
		{
			// Write the start element
			partManager.XmlWriteManager.WriteStartElement(oleItem,  null);

			// Write the current element's attributes
			string strAttrValue;
			strAttrValue = nameValue;
			partManager.XmlWriteManager.WriteAttribute(name_Attribute, strAttrValue);
			if (iconValue)
			{
				strAttrValue = ST_OnOff.ToString(iconValue);
				partManager.XmlWriteManager.WriteAttribute(icon_Attribute, strAttrValue);
			}
			if (adviseValue)
			{
				strAttrValue = ST_OnOff.ToString(adviseValue);
				partManager.XmlWriteManager.WriteAttribute(advise_Attribute, strAttrValue);
			}
			if (preferPicValue)
			{
				strAttrValue = ST_OnOff.ToString(preferPicValue);
				partManager.XmlWriteManager.WriteAttribute(preferPic_Attribute, strAttrValue);
			}
		}

		/// <summary>
		/// As with the other Conditional("DEBUG") readers, calls exist only in DEBUG builds and the
		/// method yields no values.
		/// </summary>
		[Conditional("DEBUG")]
		public static void ReadOleItemsElement(XmlPartManagerBase partManager)
		{
			// Read the current element's attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var qualifiedName = attribute.AttributeName;
				string strictAttributeName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictAttributeName)
				{
				}
			}
		}

		/// <summary>
		/// Opens the element with no attributes and leaves it open for the caller's content.
		/// </summary>
		public static void WriteOleItemsElement(XmlPartManagerBase partManager)
		{
			// Write the start element
			partManager.XmlWriteManager.WriteStartElement(oleItems,  null);
		}

		/// <summary>
		/// Both outputs stay null when their attributes are missing. The relationship id is matched
		/// by its full strict-form name.
		/// </summary>
		public static void ReadOleLinkElement(XmlPartManagerBase partManager, out  string idValue, out  string progIdValue)
		{
			// Initialize the out parameters to their default values.
			idValue = null;
			progIdValue = null;

			// Read the current element's attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var qualifiedName = attribute.AttributeName;
				string strictAttributeName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictAttributeName)
				{
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = attribute.Value;
						break;

					case progId_Attribute:
						progIdValue = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// Both attributes are written every time, including when the defaults leave them null; the
		/// element is left open.
		/// </summary>
		public static void WriteOleLinkElement(XmlPartManagerBase partManager, string idValue = null, string progIdValue = null)
		{
			// Write the start element
			partManager.XmlWriteManager.WriteStartElement(oleLink,  null);

			// Write the current element's attributes
			string strAttrValue;
			strAttrValue = idValue;
			partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", strAttrValue);
			strAttrValue = progIdValue;
			partManager.XmlWriteManager.WriteAttribute(progId_Attribute, strAttrValue);
		}

		/// <summary>
		/// Delegates to the shared boolean-property reader, using the element name outline.
		/// </summary>
		public static void ReadOutlineElement(XmlPartManagerBase partManager, out  bool valValue)
		{
			ReadCT_BooleanPropertyElement(partManager, outline, out valValue);
		}

		/// <summary>
		/// When called without a value, this writes true.
		/// </summary>
		public static void WriteOutlineElement(XmlPartManagerBase partManager, bool valValue = true)
		{
			WriteCT_BooleanPropertyElement(partManager, outline, valValue);
		}

		/// <summary>
		/// applyStyles defaults to false, and the three other flags default to true.
		/// WriteOutlinePrElement leaves out exactly these default values.
		/// </summary>
		public static void ReadOutlinePrElement(XmlPartManagerBase partManager, out  bool applyStylesValue, out  bool summaryBelowValue, out  bool summaryRightValue, out  bool showOutlineSymbolsValue)
		{
			// Initialize the out parameters to their default values.
			applyStylesValue = false;
			summaryBelowValue = true;
			summaryRightValue = true;
			showOutlineSymbolsValue = true;

			// Read the current element's attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var qualifiedName = attribute.AttributeName;
				string strictAttributeName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictAttributeName)
				{
					case applyStyles_Attribute:
						applyStylesValue = ST_OnOff.ParseBool(attribute.Value);
						break;

					case summaryBelow_Attribute:
						summaryBelowValue = ST_OnOff.ParseBool(attribute.Value);
						break;

					case summaryRight_Attribute:
						summaryRightValue = ST_OnOff.ParseBool(attribute.Value);
						break;

					case showOutlineSymbols_Attribute:
						showOutlineSymbolsValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		/// <summary>
		/// Each flag is written only when it departs from its default: applyStyles when true, the
		/// other three when false. For example, passing summaryBelowValue false writes only that
		/// attribute, and passing all defaults yields a bare element that reads back identically.
		/// The element is left open.
		/// </summary>
		public static void WriteOutlinePrElement(XmlPartManagerBase partManager, bool applyStylesValue = false, bool summaryBelowValue = true, bool summaryRightValue = true, bool showOutlineSymbolsValue = true)
		{
			// Write the start element
			partManager.XmlWriteManager.WriteStartElement(outlinePr,  null);

			// Write the current element's attributes
			string strAttrValue;
			if (applyStylesValue)
			{
				strAttrValue = ST_OnOff.ToString(applyStylesValue);
				partManager.XmlWriteManager.WriteAttribute(applyStyles_Attribute, strAttrValue);
			}
			if (!summaryBelowValue)
			{
				strAttrValue = ST_OnOff.ToString(summaryBelowValue);
				partManager.XmlWriteManager.WriteAttribute(summaryBelow_Attribute, strAttrValue);
			}
			if (!summaryRightValue)
			{
				strAttrValue = ST_OnOff.ToString(summaryRightValue);
				partManager.XmlWriteManager.WriteAttribute(summaryRight_Attribute, strAttrValue);
			}
			if (!showOutlineSymbolsValue)
			{
				strAttrValue = ST_OnOff.ToString(showOutlineSymbolsValue);
				partManager.XmlWriteManager.WriteAttribute(showOutlineSymbols_Attribute, strAttrValue);
			}
		}

		/// <summary>
		/// All six margins default to 0, so a missing attribute reads as 0. Each present value is
		/// parsed with the invariant culture, so "0.75" gives 0.75 under any thread culture.
		/// Malformed text makes double.Parse throw out of this method.
		/// </summary>
		public static void ReadPageMarginsElement(XmlPartManagerBase partManager, out  double leftValue, out  double rightValue, out  double topValue, out  double bottomValue, out  double headerValue, out  double footerValue)
		{
			// Initialize the out parameters to their default values.
			leftValue = 0;
			rightValue = 0;
			topValue = 0;
			bottomValue = 0;
			headerValue = 0;
			footerValue = 0;

			// Read the current element's attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var qualifiedName = attribute.AttributeName;
				string strictAttributeName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictAttributeName)
				{
					case left_Attribute:
						leftValue = double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;

					case right_Attribute:
						rightValue = double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;

					case top_Attribute:
						topValue = double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;

					case bottom_Attribute:
						bottomValue = double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;

					case header_Attribute:
						headerValue = double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;

					case footer_Attribute:
						footerValue = double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
				}
			}
		}
	}
}
