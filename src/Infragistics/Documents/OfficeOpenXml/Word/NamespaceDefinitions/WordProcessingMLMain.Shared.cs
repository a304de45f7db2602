using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
	/// <summary>
	/// The WordprocessingML element types that many elements share (ECMA-376 Part 1, 17): on/off
	/// properties, strings, decimal numbers, table widths, borders, languages and text. Read methods
	/// give the schema default for an absent attribute; Write methods start the element, write the
	/// attributes that are given, and leave the element open for the caller to end.
	/// </summary>
	internal sealed partial class WordProcessingMLMain
	{
		#region Helpers

		private static string GetStrictAttributeName(XmlPartManagerBase partManager, AttributeValue attribute)
		{
			QualifiedNameInfo attributeName = attribute.AttributeName;
			return attributeName.GetStrictQualifiedName(partManager.DocumentManager);
		}

		private static string GetVal(XmlPartManagerBase partManager)
		{
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (GetStrictAttributeName(partManager, attribute) == val)
					return attribute.Value;
			}

			return null;
		}

		#endregion // Helpers

		#region CT_OnOff

		/// <summary>
		/// An on/off property (CT_OnOff, 17.17.4): true when val is absent.
		/// </summary>
		private static void ReadCT_OnOffElement(XmlPartManagerBase partManager, string strictElementName, out bool valValue)
		{
			string value = GetVal(partManager);
			valValue = value == null || ST_OnOff.ParseBool(value);
		}

		private static void WriteCT_OnOffElement(XmlPartManagerBase partManager, string strictElementName, bool valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(strictElementName, _NamespacePrefix);
			if (valValue == false)
				partManager.XmlWriteManager.WriteAttribute(val, ST_OnOff.ToString(false));
		}

		#endregion // CT_OnOff

		#region CT_String, CT_DecimalNumber

		private static void ReadCT_StringElement(XmlPartManagerBase partManager, string strictElementName, out string valValue)
		{
			valValue = GetVal(partManager);
		}

		private static void WriteCT_StringElement(XmlPartManagerBase partManager, string strictElementName, string valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(strictElementName, _NamespacePrefix);
			partManager.XmlWriteManager.WriteAttribute(val, valValue);
		}

		private static void ReadCT_DecimalNumberElement(XmlPartManagerBase partManager, string strictElementName, out ST_DecimalNumber valValue)
		{
			string value = GetVal(partManager);
			valValue = value != null ? ST_DecimalNumber.Parse(value) : default(ST_DecimalNumber);
		}

		private static void WriteCT_DecimalNumberElement(XmlPartManagerBase partManager, string strictElementName, ST_DecimalNumber valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(strictElementName, _NamespacePrefix);
			partManager.XmlWriteManager.WriteAttribute(val, valValue.ToString());
		}

		#endregion // CT_String, CT_DecimalNumber

		#region CT_TblWidth

		/// <summary>
		/// A table measurement (CT_TblWidth, 17.4.88): its width (0 when absent) and its type (dxa when
		/// absent). With <paramref name="allowPercentWithoutSign"/> a percentage may be given without the
		/// percent sign, in fiftieths of a percent, as transitional documents write it.
		/// </summary>
		private static void ReadCT_TblWidthElement(XmlPartManagerBase partManager, string strictElementName, out ST_MeasurementOrPercent wValue, out ST_TblWidth typeValue, bool allowPercentWithoutSign)
		{
			string width = null;
			typeValue = ST_TblWidth.dxa;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string name = GetStrictAttributeName(partManager, attribute);
				if (name == w)
					width = attribute.Value;
				else if (name == type)
					typeValue = ParseAttributeEnumValue(attribute.Value, ST_TblWidth.dxa);
			}

			ST_ConformanceClass conformance = partManager.DocumentManager.Conformance;
			if (width == null)
				wValue = ST_MeasurementOrPercent.Parse("0", conformance);
			else if (allowPercentWithoutSign && typeValue == ST_TblWidth.pct && width.EndsWith("%", StringComparison.Ordinal) == false)
				wValue = ST_MeasurementOrPercent.Parse(width, ST_ConformanceClass.transitional);
			else
				wValue = ST_MeasurementOrPercent.Parse(width, conformance);
		}

		private static void WriteCT_TblWidthElement(XmlPartManagerBase partManager, string strictElementName, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue)
		{
			partManager.XmlWriteManager.WriteStartElement(strictElementName, _NamespacePrefix);
			partManager.XmlWriteManager.WriteAttribute(w, wValue.ToString(partManager.DocumentManager.Conformance));
			partManager.XmlWriteManager.WriteAttribute(type, GetEnumAttributeString(typeValue));
		}

		#endregion // CT_TblWidth

		#region CT_Border

		/// <summary>
		/// A border (CT_Border, 17.18.2): its style (none when absent) and the optional color, theme
		/// color, width, spacing, shadow and frame. With <paramref name="ignoreInvalidValues"/> an
		/// attribute value that cannot be parsed is left absent instead of failing.
		/// </summary>
		private static void ReadCT_BorderElement(XmlPartManagerBase partManager, string strictElementName, out ST_Border valValue, out ST_HexColor? colorValue, out ST_ThemeColor? themeColorValue, out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue, out ST_EighthPointMeasure? szValue, out ST_PointMeasure? spaceValue, out bool? shadowValue, out bool? frameValue, bool ignoreInvalidValues)
		{
			valValue = ST_Border.none;
			colorValue = null;
			themeColorValue = null;
			themeTintValue = null;
			themeShadeValue = null;
			szValue = null;
			spaceValue = null;
			shadowValue = null;
			frameValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string value = attribute.Value;
				try
				{
					switch (GetStrictAttributeName(partManager, attribute))
					{
						case val:
							valValue = ParseAttributeEnumValue(value, ST_Border.none);
							break;
						case color:
							colorValue = ST_HexColor.Parse(value);
							break;
						case themeColor:
							themeColorValue = ParseAttributeEnumValue(value, ST_ThemeColor.none);
							break;
						case themeTint:
							themeTintValue = ST_UcharHexNumber.Parse(value);
							break;
						case themeShade:
							themeShadeValue = ST_UcharHexNumber.Parse(value);
							break;
						case sz:
							szValue = ST_EighthPointMeasure.Parse(value);
							break;
						case space:
							spaceValue = ST_PointMeasure.Parse(value);
							break;
						case shadow:
							shadowValue = ST_OnOff.ParseBool(value);
							break;
						case frame:
							frameValue = ST_OnOff.ParseBool(value);
							break;
					}
				}
				catch (FormatException)
				{
					if (ignoreInvalidValues == false)
						throw;
				}
			}
		}

		private static void WriteCT_BorderElement(XmlPartManagerBase partManager, string strictElementName, ST_Border valValue, ST_HexColor? colorValue, ST_ThemeColor? themeColorValue, ST_UcharHexNumber? themeTintValue, ST_UcharHexNumber? themeShadeValue, ST_EighthPointMeasure? szValue, ST_PointMeasure? spaceValue, bool? shadowValue, bool? frameValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(strictElementName, _NamespacePrefix);
			writeManager.WriteAttribute(val, GetEnumAttributeString(valValue));

			if (colorValue.HasValue)
				writeManager.WriteAttribute(color, colorValue.Value.ToString());
			if (themeColorValue.HasValue)
				writeManager.WriteAttribute(themeColor, GetEnumAttributeString(themeColorValue.Value));
			if (themeTintValue.HasValue)
				writeManager.WriteAttribute(themeTint, themeTintValue.Value.ToString());
			if (themeShadeValue.HasValue)
				writeManager.WriteAttribute(themeShade, themeShadeValue.Value.ToString());
			if (szValue.HasValue)
				writeManager.WriteAttribute(sz, szValue.Value.ToString());
			if (spaceValue.HasValue)
				writeManager.WriteAttribute(space, spaceValue.Value.ToString());
			if (shadowValue.HasValue)
				writeManager.WriteAttribute(shadow, ST_OnOff.ToString(shadowValue.Value));
			if (frameValue.HasValue)
				writeManager.WriteAttribute(frame, ST_OnOff.ToString(frameValue.Value));
		}

		#endregion // CT_Border

		#region CT_Language, CT_Text

		/// <summary>
		/// The languages of a run (CT_Language, 17.3.2.20); each is null when absent.
		/// </summary>
		private static void ReadCT_LanguageElement(XmlPartManagerBase partManager, string strictElementName, out string valValue, out string eastAsiaValue, out string bidiValue)
		{
			valValue = null;
			eastAsiaValue = null;
			bidiValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string name = GetStrictAttributeName(partManager, attribute);
				if (name == val)
					valValue = attribute.Value;
				else if (name == eastAsia)
					eastAsiaValue = attribute.Value;
				else if (name == bidi)
					bidiValue = attribute.Value;
			}
		}

		private static void WriteCT_LanguageElement(XmlPartManagerBase partManager, string strictElementName, string valValue, string eastAsiaValue, string bidiValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(strictElementName, _NamespacePrefix);
			writeManager.WriteAttribute(val, valValue);
			writeManager.WriteAttribute(eastAsia, eastAsiaValue);
			writeManager.WriteAttribute(bidi, bidiValue);
		}

		/// <summary>
		/// The text of a run (CT_Text, 17.3.3.31).
		/// </summary>
		private static void ReadCT_TextElement(XmlPartManagerBase partManager, string strictElementName, out string value)
		{
			ReadXmlStringElement(partManager, strictElementName, out value, PreserveSpaceMode.None);
		}

		/// <summary>
		/// Starts the text element, lets <paramref name="beforeWriteValueCallback"/> add attributes, and
		/// writes the text, with xml:space="preserve" when it starts or ends with white space.
		/// </summary>
		private static void WriteCT_TextElement(XmlPartManagerBase partManager, string strictElementName, string value, Action beforeWriteValueCallback)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(strictElementName, _NamespacePrefix);

			if (beforeWriteValueCallback != null)
				beforeWriteValueCallback();

			if (string.IsNullOrEmpty(value))
				return;

			if (char.IsWhiteSpace(value[0]) || char.IsWhiteSpace(value[value.Length - 1]))
				XmlNamespace.WriteSpacePreserveAttribute(writeManager);

			writeManager.WriteValue(value);
		}

		#endregion // CT_Language, CT_Text

		#region Values that differ between the conformance classes

		/// <summary>
		/// Justification (ST_Jc, 17.18.44): transitional documents write left and right where strict
		/// ones write start and end; both read as start and end.
		/// </summary>
		private static ST_Jc ParseST_JcText(string value, ST_Jc defaultValue, XmlPartManagerBase partManager)
		{
			switch (value)
			{
				case "left":
					return ST_Jc.start;
				case "right":
					return ST_Jc.end;
				default:
					return ParseAttributeEnumValue(value, defaultValue);
			}
		}

		/// <summary>
		/// Text flow direction (ST_TextDirection, 17.18.93): transitional documents use lrTb, tbRl,
		/// btLr, lrTbV, tbRlV and tbLrV for the strict tb, rl, lr, tbV, rlV and lrV.
		/// </summary>
		private static ST_TextDirection ParseST_TextDirectionText(string value, ST_TextDirection defaultValue, XmlPartManagerBase partManager)
		{
			switch (value)
			{
				case "lrTb":
					return ST_TextDirection.tb;
				case "tbRl":
					return ST_TextDirection.rl;
				case "btLr":
					return ST_TextDirection.lr;
				case "lrTbV":
					return ST_TextDirection.tbV;
				case "tbRlV":
					return ST_TextDirection.rlV;
				case "tbLrV":
					return ST_TextDirection.lrV;
				default:
					return ParseAttributeEnumValue(value, defaultValue);
			}
		}

		/// <summary>
		/// The text of a text flow direction in the conformance class of the document.
		/// </summary>
		private static string GetST_TextDirectionText(XmlPartManagerBase partManager, ST_TextDirection value)
		{
			if (partManager.DocumentManager.Conformance != ST_ConformanceClass.strict)
			{
				switch (value)
				{
					case ST_TextDirection.tb:
						return "lrTb";
					case ST_TextDirection.rl:
						return "tbRl";
					case ST_TextDirection.lr:
						return "btLr";
					case ST_TextDirection.tbV:
						return "lrTbV";
					case ST_TextDirection.rlV:
						return "tbRlV";
					case ST_TextDirection.lrV:
						return "tbLrV";
				}
			}

			return GetEnumAttributeString(value);
		}

		#endregion // Values that differ between the conformance classes
	}
}
