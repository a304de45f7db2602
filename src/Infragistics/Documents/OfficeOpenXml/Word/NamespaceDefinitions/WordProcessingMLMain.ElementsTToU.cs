/*
 * Reads and writes WordprocessingML elements from tblW through uiPriority for table cells, table
 * rows, text runs and related settings. Each reader walks
 * partManager.XmlReadManager.CurrentElementAttributes, resolves each attribute name with
 * GetStrictQualifiedName against the DocumentManager, and switches on that name to fill out
 * parameters that start from a fixed default. Each writer that calls WriteStartElement directly
 * opens the element with the "w" prefix, then writes attributes only for the values supplied. None
 * of these writers ends the element, so child elements and the end tag are left to later calls.
 * Many methods only pass their element name to a shared CT_ helper (TblWidth, OnOff, Border,
 * Language, Text, DecimalNumber), so one helper serves several element names.
 */
using System.Diagnostics;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
    /// <summary>
    /// Provides definitions for the XML elements in the WordProcessingML.Main namespace.
    /// </summary>
    internal sealed partial class WordProcessingMLMain: XmlNamespaceDefinitionBase
    {
        #region WordProcessingML.Main

        #region Elements

        #region 'tblW'

        /// <summary>
        /// Writes out the tblW element
        /// </summary>
        public static void WriteTblWElement(XmlPartManagerBase partManager, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue)
        {
            // tblW has the same CT_TblWidth shape as tcW, top, left and right. Only the element
            // name passed to the shared writer differs, and that name becomes the tag that is
            // emitted.
            WriteCT_TblWidthElement(partManager, WordProcessingMLMain.tblW, wValue, typeValue);
        }
        #endregion // 'tblW'

        #region 'tcBorders'

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are compiled only where DEBUG
        /// is defined at the call site. That is allowed because the method returns void and fills
        /// no out parameters.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadTcBordersElement(XmlPartManagerBase partManager)
        {
            // Each attribute name is resolved in the same way as in the readers below, but the
            // result is not kept and no output is produced.
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo localName = attribute.AttributeName;
                string attributeName = localName.GetStrictQualifiedName(partManager.DocumentManager);
            }
        }

        /// <summary>
        /// Writes only the opening tcBorders tag. Any border children must be written after this
        /// call and before the element is ended, because nothing here closes it.
        /// </summary>
        public static void WriteTcBordersElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(WordProcessingMLMain.tcBorders, "w");
        }
        #endregion // 'tcBorders'

        #region 'tc'

        /// <summary>
        /// idValue is set to null first, so a tc with no id attribute returns null. If an id
        /// attribute appears more than once, the last one read wins.
        /// </summary>
        public static void ReadTcElement(XmlPartManagerBase partManager, out string idValue)
        {
            idValue = null;

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo localName = attribute.AttributeName;
                string attributeName = localName.GetStrictQualifiedName(partManager.DocumentManager);
                // The switch has no default branch, so attributes other than id are skipped
                // without error.
                switch (attributeName)
                {
                    case WordProcessingMLMain.id:
                        idValue = attribute.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// The id attribute is optional. The default of null lets callers write a bare tc start
        /// tag.
        /// </summary>
        public static void WriteTcElement(XmlPartManagerBase partManager, string idValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(WordProcessingMLMain.tc, "w");
            // Only null omits the attribute. An empty string still passes this check and is
            // written as an empty id attribute.
            if (idValue != null)
                partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.id, idValue);
        }
        #endregion // 'tc'

        #region 'tcFitText'

        /// <summary>
        /// Reads the content of the CT_OnOffElement.
        /// </summary>
        public static void ReadTcFitTextElement(XmlPartManagerBase partManager, out bool valValue)
        {
            // The on/off parsing lives in ReadCT_OnOffElement. This method only supplies the
            // tcFitText name, the same way topLinePunct does below.
            ReadCT_OnOffElement(partManager, WordProcessingMLMain.tcFitText, out valValue);
        }

        /// <summary>
        /// Writes out the CT_OnOff element.
        /// </summary>
        public static void WriteTcFitTextElement(XmlPartManagerBase partManager, bool valValue)
        {
            WriteCT_OnOffElement(partManager, WordProcessingMLMain.tcFitText, valValue);
        }
        #endregion // 'tcFitText'

        #region 'tcMar'

        /// <summary>
        /// Compiled only where DEBUG is defined at the call site, like the tcBorders reader. It
        /// resolves the name of each attribute but reports nothing back.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadTcMarElement(XmlPartManagerBase partManager)
        {
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo localName = attribute.AttributeName;
                string attributeName = localName.GetStrictQualifiedName(partManager.DocumentManager);
            }
        }

        /// <summary>
        /// Opens tcMar only. The margin children must follow before the caller ends the element.
        /// </summary>
        public static void WriteTcMarElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(WordProcessingMLMain.tcMar, "w");
        }
        #endregion // 'tcMar'

        #region 'tcPr'

        /// <summary>
        /// Calls disappear in builds without DEBUG, so no non-debug logic may depend on this method
        /// running.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadTcPrElement(XmlPartManagerBase partManager)
        {
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo localName = attribute.AttributeName;
                string attributeName = localName.GetStrictQualifiedName(partManager.DocumentManager);
            }
        }

        /// <summary>
        /// Opens the tcPr start tag, leaving it open so that cell property children can be written
        /// inside it.
        /// </summary>
        public static void WriteTcPrElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(WordProcessingMLMain.tcPr, "w");
        }
        #endregion // 'tcPr'

        #region 'tcW'

        /// <summary>
        /// Reads the CT_TblWidth element.
        /// </summary>
        public static void ReadTcWElement(XmlPartManagerBase partManager, out ST_MeasurementOrPercent wValue, out ST_TblWidth typeValue)
        {
            // Passes true as the final argument to the shared CT_TblWidth reader. The top reader
            // below passes the same value.
            ReadCT_TblWidthElement(partManager, WordProcessingMLMain.tcW, out wValue, out typeValue, true);
        }

        /// <summary>
        /// Writes out the CT_TblWidth element
        /// </summary>
        public static void WriteTcWElement(XmlPartManagerBase partManager, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue)
        {
            WriteCT_TblWidthElement(partManager, WordProcessingMLMain.tcW, wValue, typeValue);
        }
        #endregion // 'tcW'

        #region 'tElement'

        /// <summary>
        /// Reads the content of the CT_Text element.
        /// </summary>
        public static void ReadTElement(XmlPartManagerBase partManager, out string value)
        {
            // Text-element reading is fully delegated. The content ends up in value through
            // ReadCT_TextElement.
            ReadCT_TextElement(partManager, WordProcessingMLMain.t, out value);
        }

        /// <summary>
        /// Writes out the CT_text element.
        /// </summary>
        public static void WriteTElement(XmlPartManagerBase partManager, string value, System.Action beforeWriteValueCallback = null)
        {
            // beforeWriteValueCallback is passed through unchanged, including its default of null.
            // What happens with it is decided by WriteCT_TextElement.
            WriteCT_TextElement(partManager, WordProcessingMLMain.t, value, beforeWriteValueCallback);
        }
        #endregion // 'tElement'

        #region 'textAlignment'

        /// <summary>
        /// Reads the CT_TextAlignment element.
        /// </summary>
        public static void ReadTextAlignmentElement(XmlPartManagerBase partManager, out ST_TextAlignment valValue)
        {
            // If no val attribute is present, the result is ST_TextAlignment.auto.
            valValue = ST_TextAlignment.auto;

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo localName = attribute.AttributeName;
                string attributeName = localName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    case WordProcessingMLMain.val:
                        // The current valValue is passed as the second argument. For the first val
                        // attribute that value is auto, and for any repeated val it is the result
                        // parsed just before.
                        valValue = ParseAttributeEnumValue<ST_TextAlignment>(attribute.Value, valValue);
                        break;
                }
            }
        }

        /// <summary>
        /// val is always written here, even for auto, because the parameter is a non-nullable enum
        /// and has no "absent" case.
        /// </summary>
        public static void WriteTextAlignmentElement(XmlPartManagerBase partManager, ST_TextAlignment valValue)
        {
            partManager.XmlWriteManager.WriteStartElement(WordProcessingMLMain.textAlignment, "w");

            // The enum is converted to attribute text by the shared GetEnumAttributeString, so the
            // spelling on write is set in one place in the base class.
            string valValueString = XmlNamespaceDefinitionBase.GetEnumAttributeString(valValue);
            partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.val, valValueString);
        }
        #endregion // 'textAlignment'

        #region 'textDirection'

        /// <summary>
        /// Reads the CT_TextDirection element.
        /// </summary>
        public static void ReadTextDirectionElement(XmlPartManagerBase partManager, out ST_TextDirection valValue)
        {
            // ST_TextDirection.tb is the result when no val attribute is present.
            valValue = ST_TextDirection.tb;

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo localName = attribute.AttributeName;
                string attributeName = localName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    case WordProcessingMLMain.val:
                        // Unlike the generic enum parser, ParseST_TextDirectionText also receives
                        // partManager. Turning text into a text direction can therefore depend on
                        // the part manager's context, and it gets the current value as its second
                        // argument.
                        valValue = ParseST_TextDirectionText(attribute.Value, valValue, partManager);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes out the CT_TextDirection element.
        /// </summary>
        public static void WriteTextDirectionElement(XmlPartManagerBase partManager, ST_TextDirection valValue)
        {
            partManager.XmlWriteManager.WriteStartElement(WordProcessingMLMain.textDirection, "w");

            // Mirrors the reader: GetST_TextDirectionText also takes partManager, so written text
            // can depend on the same context used when reading.
            string valValueString = GetST_TextDirectionText(partManager, valValue);
            partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.val, valValueString);
        }
        #endregion // 'textDirection'

        #region 'themeFontLang'

        public static void ReadThemeFontLangElement(XmlPartManagerBase partManager,
            out string valValue, out string eastAsiaValue, out string bidiValue)
        {
            // themeFontLang has the CT_Language shape. All three outputs are filled by the shared
            // reader.
            ReadCT_LanguageElement(partManager, WordProcessingMLMain.themeFontLang, out valValue, out eastAsiaValue, out bidiValue);
        }

        public static void WriteThemeFontLangElement(XmlPartManagerBase partManager,
            string valValue, string eastAsiaValue, string bidiValue)
        {
            // The three language strings are passed to WriteCT_LanguageElement as given. Whether
            // null values are written or omitted is decided there.
            WriteCT_LanguageElement(partManager,
                WordProcessingMLMain.themeFontLang, valValue, eastAsiaValue, bidiValue);
        }
        #endregion // 'themeFontLang'

        #region 'tl2br'

        public static void ReadTl2brElement(XmlPartManagerBase partManager,
            out ST_Border valValue, out ST_HexColor? colorValue, out ST_ThemeColor? themeColorValue,
            out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue,
            out ST_EighthPointMeasure? szValue, out ST_PointMeasure? spaceValue, out bool? shadowValue,
            out bool? frameValue)
        {
            // tl2br has the full CT_Border shape. All nine outputs come from ReadCT_BorderElement,
            // with true as the final argument, the same value used by tr2bl and the border
            // overload of top.
            ReadCT_BorderElement(partManager, WordProcessingMLMain.tl2br, out valValue, out colorValue,
                out themeColorValue, out themeTintValue, out themeShadeValue, out szValue,
                out spaceValue, out shadowValue, out frameValue, true);

        }

        public static void WriteTl2brElement(XmlPartManagerBase partManager, ST_Border valValue,
            ST_HexColor? colorValue, ST_ThemeColor? themeColorValue, ST_UcharHexNumber? themeTintValue,
            ST_UcharHexNumber? themeShadeValue, ST_EighthPointMeasure? szValue, ST_PointMeasure? spaceValue,
            bool? shadowValue, bool? frameValue)
        {
            // The arguments are forwarded in the same order as the reader's outputs: style, color,
            // theme color, tint, shade, size, space, shadow, frame.
            WriteCT_BorderElement(partManager, WordProcessingMLMain.tl2br,
                valValue, colorValue, themeColorValue, themeTintValue, themeShadeValue,
                szValue, spaceValue, shadowValue, frameValue);
        }
        #endregion // 'tl2br'

        #region 'top'

        /// <summary>
        /// Reads the CT_TblWidth element.
        /// </summary>
        public static void ReadTopElement(XmlPartManagerBase partManager, out ST_MeasurementOrPercent wValue, out ST_TblWidth typeValue)
        {
            // top has two overload pairs that write the same element name. This pair handles the
            // width/type form, and the pair below handles the border form. The caller picks by
            // which parameters it supplies, so it must match the form used by the parent element.
            ReadCT_TblWidthElement(partManager, WordProcessingMLMain.top, out wValue, out typeValue, true);
        }

        /// <summary>
        /// Writes out the CT_TblWidth element
        /// </summary>
        public static void WriteTopElement(XmlPartManagerBase partManager, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue)
        {
            WriteCT_TblWidthElement(partManager, WordProcessingMLMain.top, wValue, typeValue);
        }

        /// <summary>
        /// Reads the content of the CT_Border element.
        /// </summary>
        public static void ReadTopElement(XmlPartManagerBase partManager,
            out ST_Border valValue, out ST_HexColor? colorValue, out ST_ThemeColor? themeColorValue,
            out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue,
            out ST_EighthPointMeasure? szValue, out ST_PointMeasure? spaceValue, out bool? shadowValue,
            out bool? frameValue)
        {
            // Border form of top. The argument list is identical to tl2br except for the element
            // name.
            ReadCT_BorderElement(partManager, WordProcessingMLMain.top, out valValue, out colorValue,
                out themeColorValue, out themeTintValue, out themeShadeValue, out szValue,
                out spaceValue, out shadowValue, out frameValue, true);
        }

        /// <summary>
        /// Writes out the CT_Border element
        /// </summary>
        public static void WriteTopElement(XmlPartManagerBase partManager, ST_Border valValue,
            ST_HexColor? colorValue, ST_ThemeColor? themeColorValue, ST_UcharHexNumber? themeTintValue,
            ST_UcharHexNumber? themeShadeValue, ST_EighthPointMeasure? szValue, ST_PointMeasure? spaceValue,
            bool? shadowValue, bool? frameValue)
        {
            // Writes top with border attributes. Calling the width overload instead would produce
            // a top element with w/type attributes.
            WriteCT_BorderElement(partManager, WordProcessingMLMain.top, valValue, colorValue,
                themeColorValue,
                themeTintValue, themeShadeValue, szValue, spaceValue, shadowValue, frameValue);
        }
        #endregion // 'top'

        #region 'left'

        /// <summary>
        /// Writes out the CT_TblWidth element
        /// </summary>
        public static void WriteLeftElement(XmlPartManagerBase partManager, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue)
        {
            // Only a writer exists for left in this file, and it uses the width form.
            WriteCT_TblWidthElement(partManager, WordProcessingMLMain.left, wValue, typeValue);
        }
        #endregion // 'left'

        #region 'right'

        /// <summary>
        /// Writes out the CT_TblWidth element
        /// </summary>
        public static void WriteRightElement(XmlPartManagerBase partManager, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue)
        {
            // Same width form as left, writing the right element name.
            WriteCT_TblWidthElement(partManager, WordProcessingMLMain.right, wValue, typeValue);
        }
        #endregion // 'right'

        #region 'topLinePunct'

        /// <summary>
        /// Reads the content of the CT_OnOffElement.
        /// </summary>
        public static void ReadTopLinePunctElement(XmlPartManagerBase partManager, out bool valValue)
        {
            // The topLinePunct name is passed to the shared on/off reader, which supplies the
            // value.
            ReadCT_OnOffElement(partManager, WordProcessingMLMain.topLinePunct, out valValue);
        }

        /// <summary>
        /// Writes out the CT_OnOff element.
        /// </summary>
        public static void WriteTopLinePunctElement(XmlPartManagerBase partManager, bool valValue)
        {
            // Like tcFitText, this writes the element through the shared CT_OnOff writer.
            WriteCT_OnOffElement(partManager, WordProcessingMLMain.topLinePunct, valValue);
        }
        #endregion // 'topLinePunct'

        #region 'tr2bl'

        public static void ReadTr2blElement(XmlPartManagerBase partManager,
            out ST_Border valValue, out ST_HexColor? colorValue, out ST_ThemeColor? themeColorValue,
            out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue,
            out ST_EighthPointMeasure? szValue, out ST_PointMeasure? spaceValue, out bool? shadowValue,
            out bool? frameValue)
        {
            // tr2bl is read exactly like tl2br. Only the element name differs.
            ReadCT_BorderElement(partManager, WordProcessingMLMain.tr2bl,
                out valValue, out colorValue, out themeColorValue, out themeTintValue, out themeShadeValue,
                out szValue, out spaceValue, out shadowValue, out frameValue, true);
        }

        public static void WriteTr2blElement(XmlPartManagerBase partManager, ST_Border valValue,
            ST_HexColor? colorValue, ST_ThemeColor? themeColorValue, ST_UcharHexNumber? themeTintValue,
            ST_UcharHexNumber? themeShadeValue, ST_EighthPointMeasure? szValue, ST_PointMeasure? spaceValue,
            bool? shadowValue, bool? frameValue)
        {
            // The argument order matches WriteTl2brElement, so the two diagonals can be written by
            // the same caller code.
            WriteCT_BorderElement(partManager, WordProcessingMLMain.tr2bl, valValue,
                colorValue, themeColorValue, themeTintValue, themeShadeValue, szValue,
                spaceValue, shadowValue, frameValue);

        }
        #endregion // 'tr2bl'

        #region 'tr'

        public static void ReadTrElement(XmlPartManagerBase partManager,
            out ST_LongHexNumber? rsidRPrValue, out ST_LongHexNumber? rsidRValue, out ST_LongHexNumber? rsidDelValue, out ST_LongHexNumber? rsidTrValue)
        {
            // All four outputs start as null, so any rsid attribute that is missing stays null
            // rather than getting a default number.
            rsidRPrValue = null;
            rsidRValue = null;
            rsidDelValue = null;
            rsidTrValue = null;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo localName = attribute.AttributeName;
                string attributeName = localName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    case WordProcessingMLMain.rsidRPr:
                        // Each rsid is parsed with ST_LongHexNumber.Parse. Any exception Parse
                        // throws for malformed text is not caught here and ends the whole read.
                        rsidRPrValue = ST_LongHexNumber.Parse(attribute.Value);
                        break;
                    case WordProcessingMLMain.rsidR:
                        rsidRValue = ST_LongHexNumber.Parse(attribute.Value);
                        break;
                    case WordProcessingMLMain.rsidDel:
                        rsidDelValue = ST_LongHexNumber.Parse(attribute.Value);
                        break;
                    case WordProcessingMLMain.rsidTr:
                        rsidTrValue = ST_LongHexNumber.Parse(attribute.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Every rsid is optional. WriteTrElement(partManager) alone writes a bare tr start tag.
        /// </summary>
        public static void WriteTrElement(XmlPartManagerBase partManager, ST_LongHexNumber? rsidRPrValue = null, ST_LongHexNumber? rsidRValue = null, ST_LongHexNumber? rsidDelValue = null, ST_LongHexNumber? rsidTrValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(WordProcessingMLMain.tr, "w");

            // Attributes are written in the fixed order rsidRPr, rsidR, rsidDel, rsidTr, whatever
            // order they were read in.
            if (rsidRPrValue.HasValue)
            {
                // Nullable ToString on a value that has one returns the underlying value's
                // ToString. This gives the same text as rsidRPrValue.Value.ToString().
                string rsidRPrValueString = rsidRPrValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.rsidRPr, rsidRPrValueString);
            }
            if (rsidRValue.HasValue)
            {
                string rsidRValueString = rsidRValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.rsidR, rsidRValueString);
            }
            if (rsidDelValue.HasValue)
            {
                string rsidDelValueString = rsidDelValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.rsidDel, rsidDelValueString);
            }
            if (rsidTrValue.HasValue)
            {
                string rsidTrValueString = rsidTrValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.rsidTr, rsidTrValueString);
            }
        }
        #endregion // 'tr'

        #region 'trHeight'

        /// <summary>
        /// Reads the content of the CT_TrHeight element.
        /// </summary>
        public static void ReadTrHeightElement(XmlPartManagerBase partManager,
            out ST_TwipsMeasure? valValue, out ST_HeightRule? hRuleValue)
        {
            // Both outputs start as null, so the caller can tell a missing val or hRule apart from
            // any parsed value.
            valValue = null;
            hRuleValue = null;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo localName = attribute.AttributeName;
                string attributeName = localName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    case WordProcessingMLMain.val:
                        // The height text is parsed with ST_TwipsMeasure.Parse. As with the rsids,
                        // any exception it throws is not caught here.
                        valValue = ST_TwipsMeasure.Parse(attribute.Value);
                        break;
                    case WordProcessingMLMain.hRule:
                        // Here ST_HeightRule.auto is passed as the fixed second argument, and it
                        // also sets the enum type argument. This differs from the text alignment
                        // reader, which passes the running value.
                        hRuleValue = ParseAttributeEnumValue(attribute.Value, ST_HeightRule.auto);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes out the CT_TrHeight element.
        /// </summary>
        public static void WriteTrHeightElement(XmlPartManagerBase partManager,
            ST_TwipsMeasure? valValue, ST_HeightRule? hRuleValue)
        {
            // If both values are null, only the bare trHeight start tag is written.
            partManager.XmlWriteManager.WriteStartElement(WordProcessingMLMain.trHeight, "w");

            if (valValue.HasValue)
            {
                string valValueString = valValue.Value.ToString();
                partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.val, valValueString);
            }

            if (hRuleValue.HasValue)
            {
                // hRuleValue.Value is unwrapped before conversion, so the non-nullable enum goes
                // to GetEnumAttributeString.
                string hRuleValueString = GetEnumAttributeString(hRuleValue.Value);
                partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.hRule, hRuleValueString);
            }
        }
        #endregion // 'trHeight'

        #region 'trPr'

        /// <summary>
        /// Compiled only where DEBUG is defined. It reads no attribute into any output.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadTrPrElement(XmlPartManagerBase partManager)
        {
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo localName = attribute.AttributeName;
                string attributeName = localName.GetStrictQualifiedName(partManager.DocumentManager);
            }
        }

        /// <summary>
        /// Opens trPr only. Row property children such as trHeight are written by later calls
        /// inside it.
        /// </summary>
        public static void WriteTrPrElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(WordProcessingMLMain.trPr, "w");
        }
        #endregion // 'trPr'

        #region 'u'

        public static void ReadUElement(XmlPartManagerBase partManager,
            out ST_Underline? valValue, out ST_HexColor? colorValue, out ST_ThemeColor? themeColorValue,
            out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue)
        {
            // All five underline outputs start as null. A u element with no attributes therefore
            // leaves every output null, not ST_Underline.none.
            valValue = null;
            colorValue = null;
            themeColorValue = null;
            themeTintValue = null;
            themeShadeValue = null;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo localName = attribute.AttributeName;
                string attributeName = localName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    case WordProcessingMLMain.val:
                        // ST_Underline.none is passed as the second argument and also sets the
                        // enum type for the generic parser. themeColor below follows the same
                        // pattern with ST_ThemeColor.none.
                        valValue = ParseAttributeEnumValue(attribute.Value, ST_Underline.none);
                        break;
                    case WordProcessingMLMain.color:
                        // Color text is parsed by ST_HexColor.Parse, and tint and shade by
                        // ST_UcharHexNumber.Parse. None of these parse calls is guarded here.
                        colorValue = ST_HexColor.Parse(attribute.Value);
                        break;
                    case WordProcessingMLMain.themeColor:
                        themeColorValue = ParseAttributeEnumValue(attribute.Value, ST_ThemeColor.none);
                        break;
                    case WordProcessingMLMain.themeTint:
                        themeTintValue = ST_UcharHexNumber.Parse(attribute.Value);
                        break;
                    case WordProcessingMLMain.themeShade:
                        themeShadeValue = ST_UcharHexNumber.Parse(attribute.Value);
                        break;
                }
            }
        }

        public static void WriteUElement(XmlPartManagerBase partManager,
            ST_Underline? valValue, ST_HexColor? colorValue, ST_ThemeColor? themeColorValue,
            ST_UcharHexNumber? themeTintValue, ST_UcharHexNumber? themeShadeValue)
        {
            // Each of the five attributes is written only when it has a value. The order is fixed:
            // val, color, themeColor, themeTint, themeShade.
            partManager.XmlWriteManager.WriteStartElement(WordProcessingMLMain.u, "w");

            if (valValue.HasValue)
            {
                string valValueString = GetEnumAttributeString(valValue.Value);
                partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.val, valValueString);
            }

            if (colorValue.HasValue)
            {
                // Nullable ToString forwards to ST_HexColor's own ToString because HasValue was
                // checked just before.
                string colorString = colorValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.color, colorString);
            }

            if (themeColorValue.HasValue)
            {
                // The nullable themeColorValue is passed to GetEnumAttributeString without being
                // unwrapped, unlike val above.
                string themeColorValueString = GetEnumAttributeString(themeColorValue);
                partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.themeColor, themeColorValueString);
            }

            if (themeTintValue.HasValue)
            {
                // Tint and shade are written through Nullable ToString, which forwards to
                // ST_UcharHexNumber's ToString.
                string themeTintValueString = themeTintValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.themeTint, themeTintValueString);
            }

            if (themeShadeValue.HasValue)
            {
                string themeShadeValueString = themeShadeValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(WordProcessingMLMain.themeShade, themeShadeValueString);
            }
        }
        #endregion // 'u'

        #region 'uiPriority'

        /// <summary>
        /// Reads the content of the CT_DecimalNumber element.
        /// </summary>
        public static void ReadUIPriorityElement(XmlPartManagerBase partManager, out ST_DecimalNumber valValue)
        {
            // uiPriority has the CT_DecimalNumber shape. Only a reader is provided in this file,
            // and it passes the uiPriority element name to the shared reader.
            ReadCT_DecimalNumberElement(partManager, WordProcessingMLMain.uiPriority, out valValue);
        }
        #endregion // 'uiPriority'

        #endregion // Elements
        #endregion // WordProcessingML.Main

    }
}
