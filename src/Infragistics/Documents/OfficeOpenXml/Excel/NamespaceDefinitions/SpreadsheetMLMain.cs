/*
 * Reads and writes the attributes of a run of SpreadsheetML elements, fileVersion through
 * iconFilter, as paired static Read and Write methods on a partial namespace-definition class.
 * Each reader takes the attribute list of the element the part manager's read manager is on. It
 * resolves every attribute name to its strict qualified form through the document manager and
 * copies matching values into out parameters that were first set to defaults. Each writer opens
 * the element on the write manager and emits attributes; many leave out any value equal to the
 * default the matching reader assumes, so a write-then-read round trip gives back the same values.
 * Several pairs only forward to shared helpers with a fixed element name, and the icon filter
 * writer wraps icon sets outside a fixed list in an alternate-content block.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	#region SpreadsheetMLMainNamespaceDefinition

	internal sealed partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
	{
        #region ReadFileVersionElement

        /// <summary>
        /// All five outputs start as null, so an attribute missing from the element stays null. The
        /// else-if chain lets each attribute fill at most one output. A repeated attribute
        /// overwrites the earlier value, and an attribute matching none of the five names is
        /// skipped.
        /// </summary>
        public static void ReadFileVersionElement(XmlPartManagerBase partManager, out string appNameValue, out string lastEditedValue, out string lowestEditedValue, out string rupBuildValue, out string codeNameValue)
        {
            appNameValue = null;
            lastEditedValue = null;
            lowestEditedValue = null;
            rupBuildValue = null;
            codeNameValue = null;
            // The list is the read manager's current element, so the result depends on where the
            // reader stands when this is called.
            List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
            foreach (AttributeValue attributeValue in attributes)
            {
                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                // Each name is compared in the strict qualified form the document manager
                // produces, which is the form the _Attribute fields are checked against below.
                string attributeValueString = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                // The values are copied as raw strings with no parsing, so no attribute text can
                // make this reader throw.
                if (appName_Attribute == attributeValueString)
                    appNameValue = attributeValue.Value;

                else if (lastEdited_Attribute == attributeValueString)
                    lastEditedValue = attributeValue.Value;

                else if (lowestEdited_Attribute == attributeValueString)
                    lowestEditedValue = attributeValue.Value;

                else if (rupBuild_Attribute == attributeValueString)
                    rupBuildValue = attributeValue.Value;

                else if (codeName_Attribute == attributeValueString)
                    codeNameValue = attributeValue.Value;
            }
        }

        #endregion ReadFileVersionElement

        #region WriteFileVersionElement
        /// <summary>
        /// Unlike most writers below, every attribute is handed to WriteAttribute with no default
        /// check, null ones included. The order of the calls fixes the order in which the five
        /// attributes reach the write manager.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteFileVersionElement( XmlPartManagerBase partManager, string appNameValue = null, string lastEditedValue = null, string lowestEditedValue = null, string rupBuildValue = null, string codeNameValue = null)
		{
            // Only the start of the element is written; this method writes no end tag.
            partManager.XmlWriteManager.WriteStartElement( fileVersion);
            string attributeValueString;
            attributeValueString = appNameValue;
            partManager.XmlWriteManager.WriteAttribute(appName_Attribute, attributeValueString);
            attributeValueString = lastEditedValue;
            partManager.XmlWriteManager.WriteAttribute(lastEdited_Attribute, attributeValueString);
            attributeValueString = lowestEditedValue;
            partManager.XmlWriteManager.WriteAttribute(lowestEdited_Attribute, attributeValueString);
            attributeValueString = rupBuildValue;
            partManager.XmlWriteManager.WriteAttribute(rupBuild_Attribute, attributeValueString);
            attributeValueString = codeNameValue;
            partManager.XmlWriteManager.WriteAttribute(codeName_Attribute, attributeValueString);
		}
		#endregion WriteFileVersionElement

        #region ReadFillElement
        /// <summary>
        /// Conditional("DEBUG") means calls to this method are compiled only in builds that define
        /// DEBUG. It resolves the qualified name of each attribute on the current element but keeps
        /// no result and returns nothing.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadFillElement(XmlPartManagerBase partManager)
        {
            List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
            foreach (AttributeValue attributeValue in attributes)
            {
                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                string attributeValueString = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
            }
        }

        #endregion ReadFillElement

        #region WriteFillElement
        /// <summary>
        /// No attributes are written for fill; the whole job is opening the element.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteFillElement( XmlPartManagerBase partManager)
		{
            partManager.XmlWriteManager.WriteStartElement( fill);
		}
		#endregion WriteFillElement

        #region ReadFillsElement

        /// <summary>
        /// countValue stays null when there is no count attribute, so a caller can tell an absent
        /// count from an explicit 0.
        /// </summary>
        public static void ReadFillsElement(XmlPartManagerBase partManager, out uint? countValue)
        {
            countValue = null;
            List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
            foreach (AttributeValue attributeValue in attributes)
            {
                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                string attributeValueString = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                // uint.Parse with the invariant culture throws on text that is not a non-negative
                // whole number: "-1" overflows and "3.0" is a format error.
                if (count_Attribute == attributeValueString)
                    countValue = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
            }
        }

        #endregion ReadFillsElement

        #region WriteFillsElement
        /// <summary>
        /// Pairs with ReadFillsElement. A null count writes no attribute, so reading the output
        /// back gives null again.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteFillsElement( XmlPartManagerBase partManager, uint? countValue = null)
		{
            partManager.XmlWriteManager.WriteStartElement( fills);
            if (countValue.HasValue)
            {
                uint attributeValueValue = countValue.Value;
                // The invariant culture keeps the text culture-independent; a count of 1200 is
                // written as "1200" with no group separator.
                string attributeValueString = attributeValueValue.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(count_Attribute, attributeValueString);
            }
		}
		#endregion WriteFillsElement

        #region ReadFilterColumnElement

        /// <summary>
        /// The defaults mirror the writer: colId 0, hiddenButton false and showButton true. An
        /// element missing the optional flags therefore reads back as the values the writer would
        /// have omitted. Flag text is converted by ST_OnOff.ParseBool.
        /// </summary>
        public static void ReadFilterColumnElement(XmlPartManagerBase partManager, out uint colIdValue, out bool hiddenButtonValue, out bool showButtonValue)
        {
            colIdValue = 0;
            hiddenButtonValue = false;
            showButtonValue = true;
            List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
            foreach (AttributeValue attributeValue in attributes)
            {
                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                string attributeValueString = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                if (colId_Attribute == attributeValueString)
                    colIdValue = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);

                else if (hiddenButton_Attribute == attributeValueString)
                    hiddenButtonValue = ST_OnOff.ParseBool(attributeValue.Value);

                else if (showButton_Attribute == attributeValueString)
                    showButtonValue = ST_OnOff.ParseBool(attributeValue.Value);
            }
        }

        #endregion ReadFilterColumnElement

        #region WriteFilterColumnElement
        /// <summary>
        /// colId is always written, even when it is 0. The two flags are written only when they
        /// differ from their defaults. For example, hiddenButton true with showButton true produces
        /// colId and hiddenButton only.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteFilterColumnElement( XmlPartManagerBase partManager, uint colIdValue, bool hiddenButtonValue = false, bool showButtonValue = true)
		{
            partManager.XmlWriteManager.WriteStartElement( filterColumn);
            string attributeValueString;
            attributeValueString = colIdValue.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(colId_Attribute, attributeValueString);
            if (hiddenButtonValue != false)
            {
                attributeValueString = ST_OnOff.ToString(hiddenButtonValue);
                partManager.XmlWriteManager.WriteAttribute(hiddenButton_Attribute, attributeValueString);
            }
            // showButton defaults to true, so it is written only when it is false.
            if (showButtonValue != true)
            {
                attributeValueString = ST_OnOff.ToString(showButtonValue);
                partManager.XmlWriteManager.WriteAttribute(showButton_Attribute, attributeValueString);
            }
		}
		#endregion WriteFilterColumnElement

        #region ReadFilterElement

        /// <summary>
        /// valValue stays null when the element carries no val attribute.
        /// </summary>
        public static void ReadFilterElement(XmlPartManagerBase partManager, out string valValue)
        {
            valValue = null;
            List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
            foreach (AttributeValue attributeValue in attributes)
            {
                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                string attributeValueString = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                if (val_Attribute == attributeValueString)
                    valValue = attributeValue.Value;
            }
        }

        #endregion ReadFilterElement

        #region WriteFilterElement
        /// <summary>
        /// val is passed to WriteAttribute unconditionally, with no default to compare against.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteFilterElement( XmlPartManagerBase partManager, string valValue)
		{
            partManager.XmlWriteManager.WriteStartElement( filter);
            string attributeValueString = valValue;
            partManager.XmlWriteManager.WriteAttribute(val_Attribute, attributeValueString);
		}
		#endregion WriteFilterElement

        #region ReadFiltersElement

        /// <summary>
        /// blank defaults to false and calendarType to none. The calendar text goes through
        /// ParseAttributeEnumValue, which receives the current calendarTypeValue as its second
        /// argument.
        /// </summary>
        public static void ReadFiltersElement(XmlPartManagerBase partManager, out bool blankValue, out ST_CalendarType calendarTypeValue)
        {
            blankValue = false;
            calendarTypeValue = ST_CalendarType.none;
            List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
            foreach (AttributeValue attributeValue in attributes)
            {
                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                string attributeValueString = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                if (blank_Attribute == attributeValueString)
                    blankValue = ST_OnOff.ParseBool(attributeValue.Value);

                else if (calendarType_Attribute == attributeValueString)
                    calendarTypeValue = ParseAttributeEnumValue<ST_CalendarType>(attributeValue.Value, calendarTypeValue);
            }
        }

        #endregion ReadFiltersElement

        #region WriteFiltersElement
        /// <summary>
        /// Both attributes are optional. A filters element with blank false and calendarType none
        /// is written as a bare start tag, which reads back as exactly those defaults.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteFiltersElement( XmlPartManagerBase partManager, bool blankValue = false, ST_CalendarType calendarTypeValue = ST_CalendarType.none)
		{
            partManager.XmlWriteManager.WriteStartElement( filters);
            string attributeValueString;
            if (blankValue != false)
            {
                attributeValueString = ST_OnOff.ToString(blankValue);
                partManager.XmlWriteManager.WriteAttribute(blank_Attribute, attributeValueString);
            }
            if (calendarTypeValue != ST_CalendarType.none)
            {
                // GetEnumAttributeString produces the attribute text here, where the reader uses
                // ParseAttributeEnumValue.
                attributeValueString = GetEnumAttributeString(calendarTypeValue);
                partManager.XmlWriteManager.WriteAttribute(calendarType_Attribute, attributeValueString);
            }
		}
		#endregion WriteFiltersElement

        #region ReadFirstFooterElement

        /// <summary>
        /// The whole read is delegated to ReadXmlStringElement, given the firstFooter element name,
        /// and that helper produces the value.
        /// </summary>
        public static void ReadFirstFooterElement(XmlPartManagerBase partManager, out string value)
        {
            ReadXmlStringElement(partManager, firstFooter, out value);
        }

        #endregion ReadFirstFooterElement

        #region WriteFirstFooterElement
        /// <summary>
        /// Writes through WriteXmlStringElement with firstFooter and a null third argument. The
        /// first-header writer below differs only in the element name it passes.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteFirstFooterElement( XmlPartManagerBase partManager, string value)
		{
            WriteXmlStringElement(partManager, firstFooter, null, value);
		}
		#endregion WriteFirstFooterElement

        #region ReadFirstHeaderElement

        /// <summary>
        /// Same delegation as the first-footer reader, with the firstHeader element name.
        /// </summary>
        public static void ReadFirstHeaderElement(XmlPartManagerBase partManager, out string value)
        {
            ReadXmlStringElement(partManager, firstHeader, out value);
        }

        #endregion ReadFirstHeaderElement

        #region WriteFirstHeaderElement
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteFirstHeaderElement( XmlPartManagerBase partManager, string value)
		{
            WriteXmlStringElement(partManager, firstHeader, null, value);
		}
		#endregion WriteFirstHeaderElement

        #region ReadFontElement
        /// <summary>
        /// Compiled into calls only when DEBUG is defined. Like the fill reader, it resolves each
        /// attribute name of the current element and keeps nothing.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadFontElement(XmlPartManagerBase partManager)
        {
            List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
            foreach (AttributeValue attributeValue in attributes)
            {
                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                string attributeValueString = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
            }
        }

        #endregion ReadFontElement

        #region WriteFontElement
        /// <summary>
        /// font is opened with no attributes.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteFontElement( XmlPartManagerBase partManager)
		{
            partManager.XmlWriteManager.WriteStartElement( font);
		}
		#endregion WriteFontElement

        #region ReadFontsElement

        /// <summary>
        /// Same pattern as the fills reader: a missing count leaves null, and count text that is
        /// not a non-negative whole number makes uint.Parse throw.
        /// </summary>
        public static void ReadFontsElement(XmlPartManagerBase partManager, out uint? countValue)
        {
            countValue = null;
            List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
            foreach (AttributeValue attributeValue in attributes)
            {
                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                string attributeValueString = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                if (count_Attribute == attributeValueString)
                    countValue = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
            }
        }

        #endregion ReadFontsElement

        #region WriteFontsElement
        /// <summary>
        /// A null count writes no count attribute. Otherwise the value is written with the
        /// invariant culture, matching what ReadFontsElement parses.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteFontsElement( XmlPartManagerBase partManager, uint? countValue = null)
		{
            partManager.XmlWriteManager.WriteStartElement( fonts);
            if (countValue.HasValue)
            {
                uint attributeValueValue = countValue.Value;
                string attributeValueString = attributeValueValue.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(count_Attribute, attributeValueString);
            }
		}
		#endregion WriteFontsElement

        #region ReadFormulaElement

        /// <summary>
        /// The three formula readers share ReadCT_FormulaElement. They differ only in the element
        /// name they pass: formula, formula1 or formula2.
        /// </summary>
        public static void ReadFormulaElement(XmlPartManagerBase partManager, out string value)
        {
            ReadCT_FormulaElement(partManager, formula, out value);
        }

        #endregion ReadFormulaElement

        #region WriteFormulaElement
        /// <summary>
        /// The three formula writers share WriteCT_FormulaElement and pass only their own element
        /// name with the value.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteFormulaElement( XmlPartManagerBase partManager, string value)
		{
            WriteCT_FormulaElement(partManager, formula, value);
		}
		#endregion WriteFormulaElement

        #region ReadFormula1Element

        public static void ReadFormula1Element(XmlPartManagerBase partManager, out string value)
        {
            ReadCT_FormulaElement(partManager, formula1, out value);
        }

        #endregion ReadFormula1Element

        #region WriteFormula1Element
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteFormula1Element( XmlPartManagerBase partManager, string value)
		{
            WriteCT_FormulaElement(partManager, formula1, value);
		}
		#endregion WriteFormula1Element

        #region ReadFormula2Element

        public static void ReadFormula2Element(XmlPartManagerBase partManager, out string value)
        {
            ReadCT_FormulaElement(partManager, formula2, out value);
        }

        #endregion ReadFormula2Element

        #region WriteFormula2Element
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteFormula2Element( XmlPartManagerBase partManager, string value)
		{
            WriteCT_FormulaElement(partManager, formula2, value);
		}
		#endregion WriteFormula2Element

        #region ReadGradientFillElement

        /// <summary>
        /// type defaults to linear and all five numbers default to 0, the same values the writer
        /// omits. double.Parse uses the invariant culture, so "0.5" reads as one half even where
        /// the current culture uses a comma. Text that is not a number throws.
        /// </summary>
        public static void ReadGradientFillElement(XmlPartManagerBase partManager, out ST_GradientType typeValue, out double degreeValue, out double leftValue, out double rightValue, out double topValue, out double bottomValue)
        {
            typeValue = ST_GradientType.linear;
            degreeValue = 0;
            leftValue = 0;
            rightValue = 0;
            topValue = 0;
            bottomValue = 0;
            List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
            foreach (AttributeValue attributeValue in attributes)
            {
                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                string attributeValueString = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                if (type_Attribute == attributeValueString)
                    typeValue = ParseAttributeEnumValue<ST_GradientType>(attributeValue.Value, typeValue);

                else if (degree_Attribute == attributeValueString)
                    degreeValue = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);

                else if (left_Attribute == attributeValueString)
                    leftValue = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);

                else if (right_Attribute == attributeValueString)
                    rightValue = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);

                else if (top_Attribute == attributeValueString)
                    topValue = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);

                else if (bottom_Attribute == attributeValueString)
                    bottomValue = double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
            }
        }

        #endregion ReadGradientFillElement

        #region WriteGradientFillElement
        /// <summary>
        /// Each attribute is written only when it differs from its default. A linear gradient with
        /// every number at 0 becomes a bare gradientFill start tag, and reading that back restores
        /// the same six values.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteGradientFillElement( XmlPartManagerBase partManager, ST_GradientType typeValue = ST_GradientType.linear, double degreeValue = 0, double leftValue = 0, double rightValue = 0, double topValue = 0, double bottomValue = 0)
		{
            partManager.XmlWriteManager.WriteStartElement( gradientFill);
            string attributeValueString;
            if (typeValue != ST_GradientType.linear)
            {
                attributeValueString = GetEnumAttributeString(typeValue);
                partManager.XmlWriteManager.WriteAttribute(type_Attribute, attributeValueString);
            }
            // The check is an exact comparison with 0, so a tiny nonzero degree such as 1e-300 is
            // still written.
            if (degreeValue != 0)
            {
                // The "R" format produces text that parses back to the same double. For example,
                // 0.1 is written as "0.1", and other values keep as many digits as that exact
                // round trip needs.
                attributeValueString = degreeValue.ToString("R", CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(degree_Attribute, attributeValueString);
            }
            if (leftValue != 0)
            {
                attributeValueString = leftValue.ToString("R", CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(left_Attribute, attributeValueString);
            }
            if (rightValue != 0)
            {
                attributeValueString = rightValue.ToString("R", CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(right_Attribute, attributeValueString);
            }
            if (topValue != 0)
            {
                attributeValueString = topValue.ToString("R", CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(top_Attribute, attributeValueString);
            }
            if (bottomValue != 0)
            {
                attributeValueString = bottomValue.ToString("R", CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(bottom_Attribute, attributeValueString);
            }
		}
		#endregion WriteGradientFillElement

        #region ReadHeaderFooterElement

        /// <summary>
        /// differentOddEven and differentFirst default to false, while scaleWithDoc and
        /// alignWithMargins default to true. These are exactly the values WriteHeaderFooterElement
        /// leaves out.
        /// </summary>
        public static void ReadHeaderFooterElement(XmlPartManagerBase partManager, out bool differentOddEvenValue, out bool differentFirstValue, out bool scaleWithDocValue, out bool alignWithMarginsValue)
        {
            differentOddEvenValue = false;
            differentFirstValue = false;
            scaleWithDocValue = true;
            alignWithMarginsValue = true;
            List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
            foreach (AttributeValue attributeValue in attributes)
            {
                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                string attributeValueString = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                if (differentOddEven_Attribute == attributeValueString)
                    differentOddEvenValue = ST_OnOff.ParseBool(attributeValue.Value);

                else if (differentFirst_Attribute == attributeValueString)
                    differentFirstValue = ST_OnOff.ParseBool(attributeValue.Value);

                else if (scaleWithDoc_Attribute == attributeValueString)
                    scaleWithDocValue = ST_OnOff.ParseBool(attributeValue.Value);

                else if (alignWithMargins_Attribute == attributeValueString)
                    alignWithMarginsValue = ST_OnOff.ParseBool(attributeValue.Value);
            }
        }

        #endregion ReadHeaderFooterElement

        #region WriteHeaderFooterElement
        /// <summary>
        /// Each flag is written only when it differs from its default, so all defaults produce just
        /// the start tag. Turning off scaleWithDoc alone adds only that attribute, with the text
        /// ST_OnOff.ToString gives for false.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteHeaderFooterElement( XmlPartManagerBase partManager, bool differentOddEvenValue = false, bool differentFirstValue = false, bool scaleWithDocValue = true, bool alignWithMarginsValue = true)
		{
            partManager.XmlWriteManager.WriteStartElement( headerFooter);
            string attributeValueString;
            if (differentOddEvenValue != false)
            {
                attributeValueString = ST_OnOff.ToString(differentOddEvenValue);
                partManager.XmlWriteManager.WriteAttribute(differentOddEven_Attribute, attributeValueString);
            }
            if (differentFirstValue != false)
            {
                attributeValueString = ST_OnOff.ToString(differentFirstValue);
                partManager.XmlWriteManager.WriteAttribute(differentFirst_Attribute, attributeValueString);
            }
            if (scaleWithDocValue != true)
            {
                attributeValueString = ST_OnOff.ToString(scaleWithDocValue);
                partManager.XmlWriteManager.WriteAttribute(scaleWithDoc_Attribute, attributeValueString);
            }
            if (alignWithMarginsValue != true)
            {
                attributeValueString = ST_OnOff.ToString(alignWithMarginsValue);
                partManager.XmlWriteManager.WriteAttribute(alignWithMargins_Attribute, attributeValueString);
            }
		}
		#endregion WriteHeaderFooterElement

        #region ReadHorizontalElement

        /// <summary>
        /// The read goes through the shared border-piece helper ReadCT_BorderPrElement with the
        /// horizontal element name. Only the style value comes back.
        /// </summary>
        public static void ReadHorizontalElement(XmlPartManagerBase partManager, out ST_BorderStyle styleValue)
        {
            ReadCT_BorderPrElement(partManager, horizontal, out styleValue);
        }

        #endregion ReadHorizontalElement

        #region WriteHorizontalElement
        /// <summary>
        /// The style, none unless given, is forwarded to WriteCT_BorderPrElement together with the
        /// horizontal element name.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteHorizontalElement( XmlPartManagerBase partManager, ST_BorderStyle styleValue = ST_BorderStyle.none)
		{
            WriteCT_BorderPrElement(partManager, horizontal, styleValue);
		}
		#endregion WriteHorizontalElement

        #region ReadHyperlinkElement

        /// <summary>
        /// All five outputs default to null. The relationship id attribute is matched against a
        /// namespace-qualified name written inline as a string literal, not an _Attribute field, so
        /// it counts only when the strict qualified name equals that literal exactly.
        /// </summary>
        public static void ReadHyperlinkElement(XmlPartManagerBase partManager, out string refValue, out string idValue, out string locationValue, out string tooltipValue, out string displayValue)
        {
            refValue = null;
            idValue = null;
            locationValue = null;
            tooltipValue = null;
            displayValue = null;
            List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
            foreach (AttributeValue attributeValue in attributes)
            {
                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                string attributeValueString = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                if (ref_Attribute == attributeValueString)
                    refValue = attributeValue.Value;

                else if ("http://purl.oclc.org/ooxml/officeDocument/relationships/id" == attributeValueString)
                    idValue = attributeValue.Value;

                else if (location_Attribute == attributeValueString)
                    locationValue = attributeValue.Value;

                else if (tooltip_Attribute == attributeValueString)
                    tooltipValue = attributeValue.Value;

                else if (display_Attribute == attributeValueString)
                    displayValue = attributeValue.Value;
            }
        }

        #endregion ReadHyperlinkElement

        #region WriteHyperlinkElement
        /// <summary>
        /// Like the fileVersion writer, every attribute, null or not, is handed to WriteAttribute
        /// in a fixed order. The relationship id uses the same inline qualified name the reader
        /// compares against.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteHyperlinkElement( XmlPartManagerBase partManager, string refValue = null, string idValue = null, string locationValue = null, string tooltipValue = null, string displayValue = null)
		{
            partManager.XmlWriteManager.WriteStartElement( hyperlink);
            string attributeValueString;
            attributeValueString = refValue;
            partManager.XmlWriteManager.WriteAttribute(ref_Attribute, attributeValueString);
            attributeValueString = idValue;
            partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", attributeValueString);
            attributeValueString = locationValue;
            partManager.XmlWriteManager.WriteAttribute(location_Attribute, attributeValueString);
            attributeValueString = tooltipValue;
            partManager.XmlWriteManager.WriteAttribute(tooltip_Attribute, attributeValueString);
            attributeValueString = displayValue;
            partManager.XmlWriteManager.WriteAttribute(display_Attribute, attributeValueString);
		}
		#endregion WriteHyperlinkElement

        #region ReadHyperlinksElement
        /// <summary>
        /// Compiled into calls only when DEBUG is defined. It resolves each attribute name of the
        /// current element and stores nothing.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadHyperlinksElement(XmlPartManagerBase partManager)
        {
            List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
            foreach (AttributeValue attributeValue in attributes)
            {
                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                string attributeValueString = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
            }
        }

        #endregion ReadHyperlinksElement

        #region WriteHyperlinksElement
        /// <summary>
        /// hyperlinks is opened with no attributes.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteHyperlinksElement( XmlPartManagerBase partManager)
		{
            partManager.XmlWriteManager.WriteStartElement( hyperlinks);
		}
		#endregion WriteHyperlinksElement

        #region ReadIconFilterElement

        /// <summary>
        /// iconSet defaults to _3Arrows, and iconId defaults to null, so a filter without iconId
        /// can be told apart from one with iconId 0. iconId text that is not a non-negative whole
        /// number makes uint.Parse throw.
        /// </summary>
        public static void ReadIconFilterElement(XmlPartManagerBase partManager, out ST_IconSetType iconSetValue, out uint? iconIdValue)
        {
            iconSetValue = ST_IconSetType._3Arrows;
            iconIdValue = null;
            List<AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;
            foreach (AttributeValue attributeValue in attributes)
            {
                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                string attributeValueString = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                if (iconSet_Attribute == attributeValueString)
                    iconSetValue = ParseAttributeEnumValue<ST_IconSetType>(attributeValue.Value, iconSetValue);

                else if (iconId_Attribute == attributeValueString)
                    iconIdValue = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
            }
        }

        #endregion ReadIconFilterElement

        #region WriteIconFilterElement
        /// <summary>
        /// Unlike the other writers, iconSet has no default here. Every path goes through the
        /// five-argument WriteIconFilterElement overload with iconFilter and null. The switch only
        /// decides whether that call runs directly or is handed to the write manager inside
        /// alternate content.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public static void WriteIconFilterElement( XmlPartManagerBase partManager, ST_IconSetType iconSetValue, uint? iconIdValue = null)
		{
			// The 17 icon sets listed below are written directly. Any other value falls to the
			// default branch.
			switch (iconSetValue)
			{
				case ST_IconSetType._3Arrows:
				case ST_IconSetType._3ArrowsGray:
				case ST_IconSetType._3Flags:
				case ST_IconSetType._3TrafficLights1:
				case ST_IconSetType._3TrafficLights2:
				case ST_IconSetType._3Signs:
				case ST_IconSetType._3Symbols:
				case ST_IconSetType._3Symbols2:
				case ST_IconSetType._4Arrows:
				case ST_IconSetType._4ArrowsGray:
				case ST_IconSetType._4RedToBlack:
				case ST_IconSetType._4Rating:
				case ST_IconSetType._4TrafficLights:
				case ST_IconSetType._5Arrows:
				case ST_IconSetType._5ArrowsGray:
				case ST_IconSetType._5Rating:
				case ST_IconSetType._5Quarters:
					WriteIconFilterElement(partManager, iconFilter, null, iconSetValue, iconIdValue);
					break;
				default:
					// For other sets, the same write is offered as an alternate-content choice
					// tied to SpreadsheetML2009Main.Instance. The second lambda is the fallback:
					// it records an unhandled record keyed "iconFilter_iconSet" with the set's
					// EnumValueString. Both lambdas capture partManager, iconSetValue and
					// iconIdValue, so they use this call's arguments whenever the write manager
					// invokes them.
					partManager.XmlWriteManager.WriteAlternateContentElement(
                        new[] { new AlternateContentChoice(SpreadsheetML2009Main.Instance,
						() => WriteIconFilterElement(partManager, iconFilter, null, iconSetValue, iconIdValue)) }, 
						() => partManager.AddUnhandledRecord("iconFilter_iconSet", EnumValueString(iconSetValue)), true);
					break;
			}
		}
		#endregion WriteIconFilterElement
	}
	#endregion SpreadsheetMLMainNamespaceDefinition
}
