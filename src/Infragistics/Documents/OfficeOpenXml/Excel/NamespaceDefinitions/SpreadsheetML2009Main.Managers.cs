/*
 * Pairs of static Read and Write methods move the attributes of x14 elements between the XML
 * reader or writer of an XmlPartManagerBase and plain .NET values passed as out parameters or
 * arguments. Each reader first gives every out value a default, then walks the current element's
 * attributes once, matching each by its strict qualified name and skipping any name it does not
 * know. Each writer opens the element under the StrictNamespace form of its name with the x
 * prefix, then writes attributes. Where a writer leaves out a value, the matching reader either
 * sets that same value as its default or leaves null for the caller to resolve, so an element that
 * is written and then read gives back the same values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	// The element forms of the SpreadsheetML 2009 extensions (x14, MS-XLSX 2.6) that the .xlsx load and save managers
	// and the ObjectModel part managers call: conditional formats and data validations whose formulas refer to other
	// sheets, data bars and icon sets of Excel 2010, pivot and slicer caches, slicers. Read forms read the attributes
	// of the current element, Write forms start the element and write its attributes; the caller ends the element.
	internal sealed partial class SpreadsheetML2009Main
	{
		#region WriteCfRuleElement

		/// <summary>
		/// An x14 conditional formatting rule (MS-XLSX CT_CfRule): its id (the GUID the main part's rule refers to),
		/// type, priority, stopIfTrue and operator. Its formulas are the xm:f children the caller writes after it;
		/// <paramref name="hasFormula"/> only says whether there are any, and is no attribute of the element.
		/// </summary>
		public static void WriteCfRuleElement(XmlPartManagerBase partManager, string idValue, ST_CfType typeValue, int priorityValue, bool stopIfTrueValue, ST_ConditionalFormattingOperator? operatorValue, bool? hasFormula)
		{
			// The element name is the namespace URI, a slash and the local name, the same form the
			// readers' case labels use for namespaced attributes. The element must be started
			// before any WriteAttribute call, because each attribute goes onto the element most
			// recently started.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/cfRule", _NamespacePrefix);

			// type and priority are written for every rule. Priority is formatted with the
			// invariant culture so the text does not depend on the machine's culture settings.
			partManager.XmlWriteManager.WriteAttribute("type", GetEnumAttributeString(typeValue));
			partManager.XmlWriteManager.WriteAttribute("priority", priorityValue.ToString(CultureInfo.InvariantCulture));

			// stopIfTrue is written only when true; false is left as the absent value.
			if (stopIfTrueValue)
				partManager.XmlWriteManager.WriteAttribute("stopIfTrue", ST_OnOff.ToString(stopIfTrueValue));

			// A null operator leaves the attribute out entirely.
			if (operatorValue != null)
				partManager.XmlWriteManager.WriteAttribute("operator", GetEnumAttributeString(operatorValue.Value));

			// A null id writes no id attribute, so the rule has nothing for the main part to refer
			// to.
			if (idValue != null)
				partManager.XmlWriteManager.WriteAttribute("id", idValue);
		}

		#endregion // WriteCfRuleElement

		#region WriteConditionalFormattingElement

		/// <summary>
		/// An x14 conditional format (MS-XLSX CT_ConditionalFormatting), which declares the namespace of its xm:f and
		/// xm:sqref children.
		/// </summary>
		public static void WriteConditionalFormattingElement(XmlPartManagerBase partManager, string xmNamespaceUri, bool pivotValue = false)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/conditionalFormatting", _NamespacePrefix);
			// Binds the Excel2006Main prefix to xmNamespaceUri through an xmlns attribute in the
			// reserved XML Namespaces URI. The prefixed formula and sqref children the caller
			// writes inside this element can then use that prefix.
			partManager.XmlWriteManager.WriteAttribute("xmlns", Excel2006Main._NamespacePrefix, "http://www.w3.org/2000/xmlns/", xmNamespaceUri);

			// pivot is written only when true, matching a false default.
			if (pivotValue)
				partManager.XmlWriteManager.WriteAttribute("pivot", ST_OnOff.ToString(pivotValue));
		}

		#endregion // WriteConditionalFormattingElement

		#region ReadCfIconElement

		/// <summary>
		/// The icon of a custom icon set criterion (MS-XLSX 2.6.3 CT_CfIcon).
		/// </summary>
		public static void ReadCfIconElement(XmlPartManagerBase partManager, out ST_IconSetType iconSetValue, out uint iconIdValue)
		{
			// These are the values used when an attribute is missing: a cfIcon without iconSet
			// reads as _3TrafficLights1, and one without iconId reads as icon 0.
			iconSetValue = ST_IconSetType._3TrafficLights1;
			iconIdValue = 0;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "iconSet":
						// The current default is passed as the fallback argument of the enum
						// parse.
						iconSetValue = ParseAttributeEnumValue<ST_IconSetType>(xmlAttr.Value, iconSetValue);
						break;

					case "iconId":
						// uint.Parse throws FormatException on non-numeric text and
						// OverflowException on a value outside 0 to 4294967295. A malformed iconId
						// therefore ends the read with an exception rather than keeping 0.
						iconIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					// Attributes with other names are ignored, so extra markup does not stop the
					// read.
					default:
						break;
				}
			}
		}

		#endregion // ReadCfIconElement

		#region WriteCfIconElement

		/// <summary>
		/// Both attributes are always written, one for each value the reader returns. iconId 2, for
		/// example, is written as the text "2" whatever the thread culture.
		/// </summary>
		public static void WriteCfIconElement(XmlPartManagerBase partManager, ST_IconSetType iconSetValue, uint iconIdValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/cfIcon", _NamespacePrefix);

			partManager.XmlWriteManager.WriteAttribute("iconSet", GetEnumAttributeString(iconSetValue));

			partManager.XmlWriteManager.WriteAttribute("iconId", iconIdValue.ToString(CultureInfo.InvariantCulture));
		}

		#endregion // WriteCfIconElement

		#region ReadCfvoElement

		/// <summary>
		/// A value of an x14 colour scale, data bar or icon set (MS-XLSX CT_Cfvo); its formula is the xm:f child, so val stays null in files Excel writes.
		/// </summary>
		public static void ReadCfvoElement(XmlPartManagerBase partManager, out ST_CfvoType typeValue, out string valValue, out bool gteValue)
		{
			// A missing type reads as num and a missing gte as true. WriteCfvoElement relies on
			// the gte default when it leaves that attribute out.
			typeValue = ST_CfvoType.num;
			valValue = null;
			gteValue = true;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "type":
						typeValue = ParseAttributeEnumValue<ST_CfvoType>(xmlAttr.Value, typeValue);
						break;

					case "val":
						valValue = xmlAttr.Value;
						break;

					case "gte":
						gteValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadCfvoElement

		#region WriteCfvoElement

		/// <summary>
		/// Takes no val, so only type is written and, when false, gte. Any value this cfvo has must
		/// come from a child the caller writes.
		/// </summary>
		public static void WriteCfvoElement(XmlPartManagerBase partManager, ST_CfvoType typeValue, bool gteValue = true)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/cfvo", _NamespacePrefix);

			partManager.XmlWriteManager.WriteAttribute("type", GetEnumAttributeString(typeValue));

			// true is the reader's default, so only gte false is written. false comes back as
			// false, and true comes back as true through the missing attribute.
			if (gteValue != true)
				partManager.XmlWriteManager.WriteAttribute("gte", ST_OnOff.ToString(gteValue));
		}

		#endregion // WriteCfvoElement

		#region ReadDataValidationElement

		/// <summary>
		/// A data validation rule whose formulas refer to other sheets (MS-XLSX CT_DataValidation); its cells are the xm:sqref child.
		/// </summary>
		public static void ReadDataValidationElement(XmlPartManagerBase partManager, out ST_DataValidationType typeValue, out ST_DataValidationErrorStyle errorStyleValue, out ST_DataValidationImeMode imeModeValue, out ST_DataValidationOperator operatorValue, out bool allowBlankValue, out bool showDropDownValue, out bool showInputMessageValue, out bool showErrorMessageValue, out string errorTitleValue, out string errorValue, out string promptTitleValue, out string promptValue)
		{
			// Each default here is the value WriteDataValidationElement leaves out. A rule of type
			// none with stop style, noControl, between and all four flags false is written with no
			// attributes, and reading it gives these same values back.
			typeValue = ST_DataValidationType.none;
			errorStyleValue = ST_DataValidationErrorStyle.stop;
			imeModeValue = ST_DataValidationImeMode.noControl;
			operatorValue = ST_DataValidationOperator.between;
			allowBlankValue = false;
			showDropDownValue = false;
			showInputMessageValue = false;
			showErrorMessageValue = false;
			errorTitleValue = null;
			errorValue = null;
			promptTitleValue = null;
			promptValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "type":
						typeValue = ParseAttributeEnumValue<ST_DataValidationType>(xmlAttr.Value, typeValue);
						break;

					case "errorStyle":
						errorStyleValue = ParseAttributeEnumValue<ST_DataValidationErrorStyle>(xmlAttr.Value, errorStyleValue);
						break;

					case "imeMode":
						imeModeValue = ParseAttributeEnumValue<ST_DataValidationImeMode>(xmlAttr.Value, imeModeValue);
						break;

					case "operator":
						operatorValue = ParseAttributeEnumValue<ST_DataValidationOperator>(xmlAttr.Value, operatorValue);
						break;

					case "allowBlank":
						allowBlankValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "showDropDown":
						showDropDownValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "showInputMessage":
						showInputMessageValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "showErrorMessage":
						showErrorMessageValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					// Strings keep the raw attribute text and stay null when the attribute is
					// missing, so a caller can tell a missing title from an empty one.
					case "errorTitle":
						errorTitleValue = xmlAttr.Value;
						break;

					case "error":
						errorValue = xmlAttr.Value;
						break;

					case "promptTitle":
						promptTitleValue = xmlAttr.Value;
						break;

					case "prompt":
						promptValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadDataValidationElement

		#region WriteDataValidationElement

		/// <summary>
		/// Each value is compared with the default ReadDataValidationElement assumes and is skipped
		/// when equal. For example, a list rule with allowBlank true and everything else at its
		/// default writes only type and allowBlank.
		/// </summary>
		public static void WriteDataValidationElement(XmlPartManagerBase partManager, ST_DataValidationType typeValue, ST_DataValidationErrorStyle errorStyleValue, ST_DataValidationImeMode imeModeValue, ST_DataValidationOperator operatorValue, bool allowBlankValue, bool showDropDownValue, bool showInputMessageValue, bool showErrorMessageValue, string errorTitleValue, string errorValue, string promptTitleValue, string promptValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/dataValidation", _NamespacePrefix);

			if (typeValue != ST_DataValidationType.none)
				partManager.XmlWriteManager.WriteAttribute("type", GetEnumAttributeString(typeValue));

			if (errorStyleValue != ST_DataValidationErrorStyle.stop)
				partManager.XmlWriteManager.WriteAttribute("errorStyle", GetEnumAttributeString(errorStyleValue));

			if (imeModeValue != ST_DataValidationImeMode.noControl)
				partManager.XmlWriteManager.WriteAttribute("imeMode", GetEnumAttributeString(imeModeValue));

			if (operatorValue != ST_DataValidationOperator.between)
				partManager.XmlWriteManager.WriteAttribute("operator", GetEnumAttributeString(operatorValue));

			if (allowBlankValue != false)
				partManager.XmlWriteManager.WriteAttribute("allowBlank", ST_OnOff.ToString(allowBlankValue));

			if (showDropDownValue != false)
				partManager.XmlWriteManager.WriteAttribute("showDropDown", ST_OnOff.ToString(showDropDownValue));

			if (showInputMessageValue != false)
				partManager.XmlWriteManager.WriteAttribute("showInputMessage", ST_OnOff.ToString(showInputMessageValue));

			if (showErrorMessageValue != false)
				partManager.XmlWriteManager.WriteAttribute("showErrorMessage", ST_OnOff.ToString(showErrorMessageValue));

			// Null strings are left out, but an empty string is still written as an empty
			// attribute, so the two stay distinct when the element is read back.
			if (errorTitleValue != null)
				partManager.XmlWriteManager.WriteAttribute("errorTitle", errorTitleValue);

			if (errorValue != null)
				partManager.XmlWriteManager.WriteAttribute("error", errorValue);

			if (promptTitleValue != null)
				partManager.XmlWriteManager.WriteAttribute("promptTitle", promptTitleValue);

			if (promptValue != null)
				partManager.XmlWriteManager.WriteAttribute("prompt", promptValue);
		}

		#endregion // WriteDataValidationElement

		#region ReadDataValidationsElement

		/// <summary>
		/// The window positions and count are nullable, so a missing attribute stays null instead
		/// of reading as 0. Nothing here compares count with the number of children.
		/// </summary>
		public static void ReadDataValidationsElement(XmlPartManagerBase partManager, out bool disablePromptsValue, out uint? xWindowValue, out uint? yWindowValue, out uint? countValue)
		{
			disablePromptsValue = false;
			xWindowValue = null;
			yWindowValue = null;
			countValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "disablePrompts":
						disablePromptsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "xWindow":
						// A malformed or out-of-range number makes uint.Parse throw instead of
						// leaving null.
						xWindowValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "yWindow":
						yWindowValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "count":
						countValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadDataValidationsElement

		#region WriteDataValidationsElement

		/// <summary>
		/// Mirrors the reader: disablePrompts false and null window positions or count write
		/// nothing.
		/// </summary>
		public static void WriteDataValidationsElement(XmlPartManagerBase partManager, bool disablePromptsValue, uint? xWindowValue, uint? yWindowValue, uint? countValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/dataValidations", _NamespacePrefix);

			if (disablePromptsValue != false)
				partManager.XmlWriteManager.WriteAttribute("disablePrompts", ST_OnOff.ToString(disablePromptsValue));

			if (xWindowValue != null)
				partManager.XmlWriteManager.WriteAttribute("xWindow", xWindowValue.Value.ToString(CultureInfo.InvariantCulture));

			if (yWindowValue != null)
				partManager.XmlWriteManager.WriteAttribute("yWindow", yWindowValue.Value.ToString(CultureInfo.InvariantCulture));

			if (countValue != null)
				partManager.XmlWriteManager.WriteAttribute("count", countValue.Value.ToString(CultureInfo.InvariantCulture));
		}

		#endregion // WriteDataValidationsElement

		#region ReadDatabarElement

		/// <summary>
		/// An x14 data bar (MS-XLSX CT_DataBar; absent: minLength 10, maxLength 90, border false, gradient true, direction context, negativeBarColorSameAsPositive false, negativeBarBorderColorSameAsPositive true, axisPosition automatic).
		/// </summary>
		public static void ReadDatabarElement(XmlPartManagerBase partManager, out uint? maxLengthValue, out uint? minLengthValue, out bool? showValueValue, out bool? borderValue, out bool? gradientValue, out ST_DataBarDirection? directionValue, out bool? negativeBarColorSameAsPositiveValue, out bool? negativeBarBorderColorSameAsPositiveValue, out ST_DataBarAxisPosition? axisPositionValue)
		{
			// Every out value starts null, so the caller can tell a missing attribute from one
			// written at its default and can apply the default from the summary itself.
			maxLengthValue = null;
			minLengthValue = null;
			showValueValue = null;
			borderValue = null;
			gradientValue = null;
			directionValue = null;
			negativeBarColorSameAsPositiveValue = null;
			negativeBarBorderColorSameAsPositiveValue = null;
			axisPositionValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "maxLength":
						maxLengthValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "minLength":
						minLengthValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "showValue":
						showValueValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "border":
						borderValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "gradient":
						gradientValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "direction":
						// default(ST_DataBarDirection) is the parse fallback, so the assigned
						// value is non-null once the attribute appears, whatever its text.
						directionValue = ParseAttributeEnumValue<ST_DataBarDirection>(xmlAttr.Value, default(ST_DataBarDirection));
						break;

					case "negativeBarColorSameAsPositive":
						negativeBarColorSameAsPositiveValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "negativeBarBorderColorSameAsPositive":
						negativeBarBorderColorSameAsPositiveValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "axisPosition":
						// As with direction, any axisPosition attribute yields a non-null value,
						// with default(ST_DataBarAxisPosition) as the fallback.
						axisPositionValue = ParseAttributeEnumValue<ST_DataBarAxisPosition>(xmlAttr.Value, default(ST_DataBarAxisPosition));
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadDatabarElement

		#region WriteDatabarElement

		/// <summary>
		/// An x14 data bar; showValue belongs to the data bar of the main part, which the caller writes too, and is not
		/// written here.
		/// </summary>
		public static void WriteDatabarElement(XmlPartManagerBase partManager, uint minLengthValue, uint maxLengthValue, bool showValueValue, bool borderValue, bool gradientValue, ST_DataBarDirection directionValue, bool negativeBarColorSameAsPositiveValue, bool negativeBarBorderColorSameAsPositiveValue, ST_DataBarAxisPosition axisPositionValue)
		{
			// minLength and maxLength are written for every data bar, even when they equal 10 and
			// 90.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/dataBar", _NamespacePrefix);

			partManager.XmlWriteManager.WriteAttribute("minLength", minLengthValue.ToString(CultureInfo.InvariantCulture));

			partManager.XmlWriteManager.WriteAttribute("maxLength", maxLengthValue.ToString(CultureInfo.InvariantCulture));

			// The remaining attributes are skipped when they equal the absent values in
			// ReadDatabarElement's summary. A bar with border on and gradient off writes border
			// and gradient and nothing more after the two lengths.
			if (borderValue != false)
				partManager.XmlWriteManager.WriteAttribute("border", ST_OnOff.ToString(borderValue));

			if (gradientValue != true)
				partManager.XmlWriteManager.WriteAttribute("gradient", ST_OnOff.ToString(gradientValue));

			if (directionValue != ST_DataBarDirection.context)
				partManager.XmlWriteManager.WriteAttribute("direction", GetEnumAttributeString(directionValue));

			if (negativeBarColorSameAsPositiveValue != false)
				partManager.XmlWriteManager.WriteAttribute("negativeBarColorSameAsPositive", ST_OnOff.ToString(negativeBarColorSameAsPositiveValue));

			if (negativeBarBorderColorSameAsPositiveValue != true)
				partManager.XmlWriteManager.WriteAttribute("negativeBarBorderColorSameAsPositive", ST_OnOff.ToString(negativeBarBorderColorSameAsPositiveValue));

			if (axisPositionValue != ST_DataBarAxisPosition.automatic)
				partManager.XmlWriteManager.WriteAttribute("axisPosition", GetEnumAttributeString(axisPositionValue));
		}

		#endregion // WriteDatabarElement

		#region ReadIdElement

		/// <summary>
		/// The id that ties a conditional format of the main part to its x14 extension (the element text).
		/// </summary>
		public static void ReadIdElement(XmlPartManagerBase partManager, out string textValue)
		{
			textValue = null;

			// The id is the element's text exactly as the read manager returns it; no trimming or
			// checking is done here.
			textValue = partManager.XmlReadManager.CurrentElementValue;
		}

		#endregion // ReadIdElement

		#region WriteIdElement

		public static void WriteIdElement(XmlPartManagerBase partManager, string textValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/id", _NamespacePrefix);

			// The start tag is already written, so a null id yields an empty id element rather
			// than no element.
			if (textValue != null)
				partManager.XmlWriteManager.WriteValue(textValue);
		}

		#endregion // WriteIdElement

		#region ReadOleItemElement

		/// <summary>
		/// An item of an OLE link (ECMA-376 Part 1, 18.14.9).
		/// </summary>
		public static void ReadOleItemElement(XmlPartManagerBase partManager, out string nameValue, out bool iconValue, out bool adviseValue, out bool preferPicValue)
		{
			// A missing name stays null and a missing flag reads as false; name is kept as raw
			// text.
			nameValue = null;
			iconValue = false;
			adviseValue = false;
			preferPicValue = false;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "name":
						nameValue = xmlAttr.Value;
						break;

					case "icon":
						iconValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "advise":
						adviseValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "preferPic":
						preferPicValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadOleItemElement

		#region ReadSlicerCacheElement

		public static void ReadSlicerCacheElement(XmlPartManagerBase partManager, out string idValue)
		{
			idValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					// The relationship id is the only attribute read. Its case label is the strict
					// relationships namespace URI joined to the local name id, the same form
					// WriteSlicerCacheElement uses to write it.
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadSlicerCacheElement

		#region WriteSlicerCacheElement

		public static void WriteSlicerCacheElement(XmlPartManagerBase partManager, string idValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/slicerCache", _NamespacePrefix);

			// A null id writes the element with no relationship id.
			if (idValue != null)
				partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", idValue);
		}

		#endregion // WriteSlicerCacheElement

		#region ReadSlicerElement

		public static void ReadSlicerElement(XmlPartManagerBase partManager, out string idValue)
		{
			idValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					// The same strict relationships namespace form as the slicer cache reader,
					// matched only for the id attribute.
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadSlicerElement

		#region WriteSlicerElement

		public static void WriteSlicerElement(XmlPartManagerBase partManager, string idValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/slicer", _NamespacePrefix);

			// A null id writes the slicer element with no relationship id.
			if (idValue != null)
				partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", idValue);
		}

		#endregion // WriteSlicerElement

		#region WriteColorScaleElement

		/// <summary>
		/// Opens the colour scale with no attributes. cfvo elements like those from
		/// WriteCfvoElement belong inside it, written by the caller before the element is ended.
		/// </summary>
		public static void WriteColorScaleElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/colorScale", _NamespacePrefix);
		}

		#endregion // WriteColorScaleElement

		#region WriteConditionalFormattingsElement

		public static void WriteConditionalFormattingsElement(XmlPartManagerBase partManager)
		{
			// The wrapper that the WriteConditionalFormattingElement calls go inside. It declares
			// no namespace of its own, so each child carries its own xmlns declaration.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/conditionalFormattings", _NamespacePrefix);
		}

		#endregion // WriteConditionalFormattingsElement

		#region WriteFormula1Element

		public static void WriteFormula1Element(XmlPartManagerBase partManager)
		{
			// Opened inside an x14 dataValidation for its first formula; the formula text is
			// written by the caller.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/formula1", _NamespacePrefix);
		}

		#endregion // WriteFormula1Element

		#region WriteFormula2Element

		public static void WriteFormula2Element(XmlPartManagerBase partManager)
		{
			// The second formula of an x14 dataValidation, opened the same way as formula1 and
			// written after it.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/formula2", _NamespacePrefix);
		}

		#endregion // WriteFormula2Element

		#region WritePivotCachesElement

		public static void WritePivotCachesElement(XmlPartManagerBase partManager)
		{
			// The list wrapper whose entries the caller writes; it has no attributes.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/pivotCaches", _NamespacePrefix);
		}

		#endregion // WritePivotCachesElement

		#region WriteSlicerCachesElement

		public static void WriteSlicerCachesElement(XmlPartManagerBase partManager)
		{
			// The list wrapper of slicer cache references, each written by WriteSlicerCacheElement
			// with its relationship id.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/slicerCaches", _NamespacePrefix);
		}

		#endregion // WriteSlicerCachesElement

		#region WriteSlicerListElement

		public static void WriteSlicerListElement(XmlPartManagerBase partManager)
		{
			// The list wrapper of slicer references, each written by WriteSlicerElement with its
			// relationship id.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/slicerList", _NamespacePrefix);
		}

		#endregion // WriteSlicerListElement
	}
}
