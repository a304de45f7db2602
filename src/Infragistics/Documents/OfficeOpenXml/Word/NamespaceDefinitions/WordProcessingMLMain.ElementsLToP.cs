/*
 * Reads and writes WordprocessingML elements as pairs of static methods on the shared namespace
 * definition. Each reader walks the attributes of the element the XmlReadManager is positioned on,
 * reduces each attribute name to its strict qualified name, and switches on that name to fill out
 * parameters that were given defaults first. Each writer either opens its element with
 * WriteStartElement and writes its attributes, or hands off to a shared CT_* helper (OnOff,
 * String, DecimalNumber, Border) with the element's name. The writers shown here never end the
 * element they open, so the caller writes any child content and then closes it. Readers marked
 * Conditional("DEBUG") only resolve attribute names and return nothing.
 */
using System;
using System.CodeDom;
using System.Diagnostics;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

#pragma warning disable SA1121 // UseBuiltInTypeAlias

namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
	internal sealed partial class WordProcessingMLMain : XmlNamespaceDefinitionBase
	{
		#region GENERATED

        /// <summary>
        /// Passes the left element name and every border attribute to WriteCT_BorderElement. Only
        /// valValue is required. The nullable parameters let callers leave an attribute unset, and
        /// WriteCT_BorderElement decides what a null produces in the output.
        /// </summary>
        public static void WriteLeftElement(
            XmlPartManagerBase partManager,
            ST_Border valValue, 
			System.Nullable<ST_HexColor> colorValue, 
			System.Nullable<ST_ThemeColor> themeColorValue, 
			System.Nullable<ST_UcharHexNumber> themeTintValue, 
			System.Nullable<ST_UcharHexNumber> themeShadeValue, 
			System.Nullable<ST_EighthPointMeasure> szValue, 
			System.Nullable<ST_PointMeasure> spaceValue, 
			System.Nullable<bool> shadowValue, 
			System.Nullable<bool> frameValue)
		{
			WriteCT_BorderElement(partManager, left, valValue, colorValue, themeColorValue, themeTintValue, themeShadeValue, szValue, spaceValue, shadowValue, frameValue);
		} // WriteLeftElement
        
        /// <summary>
        /// Reads the link element's string val through the shared CT_String reader.
        /// WriteLinkElement below is its counterpart.
        /// </summary>
        public static void ReadLinkElement(
            XmlPartManagerBase partManager, 
            out string valValue)
		{
			ReadCT_StringElement(partManager, link, out valValue);
		} // ReadLinkElement
        
        public static void WriteLinkElement(
            XmlPartManagerBase partManager,
            string valValue)
		{
			WriteCT_StringElement(partManager, link, valValue);
		} // WriteLinkElement
        
        /// <summary>
        /// Reads locked as an on/off element. The bool comes from ReadCT_OnOffElement, which
        /// decides what a missing val means.
        /// </summary>
        public static void ReadLockedElement(
            XmlPartManagerBase partManager, 
            out bool valValue)
		{
			ReadCT_OnOffElement(partManager, locked, out valValue);
		} // ReadLockedElement
        
        public static void WriteLockedElement(
            XmlPartManagerBase partManager,
            bool valValue)
		{
			WriteCT_OnOffElement(partManager, locked, valValue);
		} // WriteLockedElement
        
        /// <summary>
        /// Sets every out parameter before the loop, so any attribute that is absent keeps its
        /// default: ilvl becomes ST_DecimalNumber.Empty and the two optional values stay null.
        /// Attributes not named in the switch are ignored. If a name appears twice, the later value
        /// overwrites the earlier one.
        /// </summary>
        public static void ReadLvlElement(
            XmlPartManagerBase partManager, 
            out ST_DecimalNumber ilvlValue, 
			out System.Nullable<ST_LongHexNumber> tplcValue, 
			out System.Nullable<bool> tentativeValue)
		{
			ilvlValue = ST_DecimalNumber.Empty;
			tplcValue = default(System.Nullable<ST_LongHexNumber>);
			tentativeValue = default(System.Nullable<bool>);

			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
                QualifiedNameInfo attrName = attrValue.AttributeName;
				// The switch compares this normalized name with the ilvl, tplc and tentative
				// constants, not the raw attribute name as it appears in the file.
				string strictNS = attrName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( strictNS )
				{
					case ilvl:
						ilvlValue = ST_DecimalNumber.Parse( attrValue.Value );
						break;
					case tplc:
						tplcValue = ST_LongHexNumber.Parse( attrValue.Value );
						break;
					case tentative:
						// tentative is an on/off value, so it is parsed with ST_OnOff.ParseBool
						// and not as a plain bool.
						tentativeValue = ST_OnOff.ParseBool( attrValue.Value );
						break;
				} // switch ( strictNS )
			}
		} // ReadLvlElement
        
        /// <summary>
        /// ilvl is always written. tplc and tentative are written only when they have a value, so
        /// calling with just ilvlValue produces an element with a single attribute.
        /// </summary>
        public static void WriteLvlElement(
            XmlPartManagerBase partManager,
            ST_DecimalNumber ilvlValue,
        	System.Nullable<ST_LongHexNumber> tplcValue = null, 
			System.Nullable<bool> tentativeValue = null)
		{
			// Opens lvl with the "w" prefix and leaves it open so the caller can write the level's
			// child elements inside it.
			partManager.XmlWriteManager.WriteStartElement(lvl, "w");
            string newValue;

            // Handle required attributes.
            //
            newValue = ilvlValue.ToString();
            partManager.XmlWriteManager.WriteAttribute(ilvl, newValue);

			// Handle optional attributes.
            //
			if (tplcValue.HasValue)
			{
				// tplcValue is known to have a value here, and Nullable<T>.ToString then returns
				// the ToString of the underlying ST_LongHexNumber.
				newValue = tplcValue.ToString();
				partManager.XmlWriteManager.WriteAttribute(tplc, newValue);
			}

			// Handle optional attributes.
            //
			if (tentativeValue.HasValue)
			{
				// Writes the bool with ST_OnOff.ToString so the text matches what
				// ST_OnOff.ParseBool accepts when the element is read back.
				newValue = ST_OnOff.ToString(tentativeValue.Value);
				partManager.XmlWriteManager.WriteAttribute(tentative, newValue);
			}
		} // WriteLvlElement
        
        public static void ReadLvlJcElement(
            XmlPartManagerBase partManager, 
            out ST_Jc valValue)
		{
			// start is the fallback when there is no val attribute. It is also the current value
			// handed to ParseST_JcText, which can return it for text it does not recognize.
			valValue = ST_Jc.start;

			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
                QualifiedNameInfo attrName = attrValue.AttributeName;
				string strictNS = attrName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( strictNS )
				{
					case val:
						// The part manager is passed to the parser, so how the text maps to an
						// ST_Jc may depend on the document being read.
						valValue = ParseST_JcText(attrValue.Value, valValue, partManager);
						break;
				} // switch ( strictNS )
			}
		} // ReadLvlJcElement
        
        public static void WriteLvlJcElement(
            XmlPartManagerBase partManager,
            ST_Jc valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(lvlJc, "w");
            string newValue;

            // Handle required attributes.
            //
            newValue = GetST_JcText(partManager, valValue);
            partManager.XmlWriteManager.WriteAttribute(val, newValue);
		} // WriteLvlJcElement
        
        public static void ReadLvlOverrideElement(
            XmlPartManagerBase partManager, 
            out ST_DecimalNumber ilvlValue)
		{
			// ilvl remains ST_DecimalNumber.Empty if the override element has no ilvl attribute.
			ilvlValue = ST_DecimalNumber.Empty;

			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
                QualifiedNameInfo attrName = attrValue.AttributeName;
				string strictNS = attrName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( strictNS )
				{
					case ilvl:
						ilvlValue = ST_DecimalNumber.Parse( attrValue.Value );
						break;
				} // switch ( strictNS )
			}
		} // ReadLvlOverrideElement
        
        public static void WriteLvlOverrideElement(
            XmlPartManagerBase partManager,
            ST_DecimalNumber ilvlValue)
		{
			partManager.XmlWriteManager.WriteStartElement(lvlOverride, "w");
            string newValue;

            // Handle required attributes.
            //
            newValue = ilvlValue.ToString();
            // The level index is the only attribute written. Overrides nested inside are the
            // caller's job, after this call.
            partManager.XmlWriteManager.WriteAttribute(ilvl, newValue);
		} // WriteLvlOverrideElement
        
        public static void ReadLvlRestartElement(
            XmlPartManagerBase partManager, 
            out ST_DecimalNumber valValue)
		{
			// lvlRestart holds a single decimal val and uses the shared CT_DecimalNumber reader.
			ReadCT_DecimalNumberElement(partManager, lvlRestart, out valValue);
		} // ReadLvlRestartElement
        
        public static void WriteLvlRestartElement(
            XmlPartManagerBase partManager,
            ST_DecimalNumber valValue)
		{
			WriteCT_DecimalNumberElement(partManager, lvlRestart, valValue);
		} // WriteLvlRestartElement
        
        public static void ReadLvlTextElement(
            XmlPartManagerBase partManager, 
            out string valValue)
		{
			// Keeps the null flag apart from val so it can be applied after every attribute has
			// been seen.
			bool nullIsTrue = false;

			valValue = null;

			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
                QualifiedNameInfo attrName = attrValue.AttributeName;
				string strictNS = attrName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( strictNS )
				{
					case val:
						valValue = attrValue.Value;
						break;
					case _null:
						nullIsTrue = ST_OnOff.ParseBool( attrValue.Value );
						break;
				} // switch ( strictNS )
			}

			// Because this runs after the loop, null="true" clears val whatever order the two
			// attributes appear in. A null flag that parses as false leaves val as read.
			if ( nullIsTrue )
				valValue = null;
		} // ReadLvlTextElement
        
        public static void WriteLvlTextElement(
            XmlPartManagerBase partManager,
            string valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(lvlText, "w");

			// Encodes a null string with the null attribute and writes no val. For example,
			// writing null emits null set to ST_OnOff.True, and ReadLvlTextElement turns that back
			// into null. An empty string is a real value and goes out as an empty val.
			if (valValue == null)
			{
				// null === true
				ST_OnOff nullIsTrue = ST_OnOff.True;
				string nullIsTrueValue = nullIsTrue.ToString() ;
				partManager.XmlWriteManager.WriteAttribute(_null, nullIsTrueValue);
			}
			else
			{
				partManager.XmlWriteManager.WriteAttribute(val, valValue);
			}
		} // WriteLvlTextElement
        
        public static void ReadMirrorIndentsElement(
            XmlPartManagerBase partManager, 
            out bool valValue)
		{
			ReadCT_OnOffElement(partManager, mirrorIndents, out valValue);
		} // ReadMirrorIndentsElement
        
        public static void WriteMirrorIndentsElement(
            XmlPartManagerBase partManager,
            bool valValue)
		{
			WriteCT_OnOffElement(partManager, mirrorIndents, valValue);
		} // WriteMirrorIndentsElement
        
        public static void ReadMultiLevelTypeElement(
            XmlPartManagerBase partManager, 
            out ST_MultiLevelType multiLevelTypeValue)
		{
			// multilevel is the result when val is missing. It is also the fallback given to
			// ParseAttributeEnumValue for text that does not match an ST_MultiLevelType member.
			multiLevelTypeValue = ST_MultiLevelType.multilevel;

			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
                QualifiedNameInfo attrName = attrValue.AttributeName;
				string strictNS = attrName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( strictNS )
				{
					case val:
						multiLevelTypeValue = ParseAttributeEnumValue<ST_MultiLevelType>(attrValue.Value, multiLevelTypeValue);
						break;
				} // switch ( strictNS )
			}
		} // ReadMultiLevelTypeElement
        
        public static void WriteMultiLevelTypeElement(
            XmlPartManagerBase partManager,
            ST_MultiLevelType multiLevelTypeValue)
		{
			// Unlike most writers here, this one passes no "w" prefix, so the prefix is whatever
			// the overload without one chooses.
			partManager.XmlWriteManager.WriteStartElement(multiLevelType);
            string newValue;

            // Handle required attributes.
            //
            newValue = GetEnumAttributeString<ST_MultiLevelType>(multiLevelTypeValue);
            partManager.XmlWriteManager.WriteAttribute(val, newValue);
		} // WriteMultiLevelTypeElement
        
        public static void ReadNameElement(
            XmlPartManagerBase partManager, 
            out string valValue)
		{
			// name, next and numStyleLink all use the shared CT_String reader and writer; only the
			// element name passed differs.
			ReadCT_StringElement(partManager, name, out valValue);
		} // ReadNameElement
        
        public static void WriteNameElement(
            XmlPartManagerBase partManager,
            string valValue)
		{
			WriteCT_StringElement(partManager, name, valValue);
		} // WriteNameElement
        
        public static void ReadNextElement(
            XmlPartManagerBase partManager, 
            out string valValue)
		{
			ReadCT_StringElement(partManager, next, out valValue);
		} // ReadNextElement
        
        public static void WriteNextElement(
            XmlPartManagerBase partManager,
            string valValue)
		{
			WriteCT_StringElement(partManager, next, valValue);
		} // WriteNextElement
        
        public static void ReadNoProofElement(
            XmlPartManagerBase partManager, 
            out bool valValue)
		{
			// noProof and noWrap, like the other on/off elements in this group, only forward their
			// element name to the CT_OnOff helpers.
			ReadCT_OnOffElement(partManager, noProof, out valValue);
		} // ReadNoProofElement
        
        public static void WriteNoProofElement(
            XmlPartManagerBase partManager,
            bool valValue)
		{
			WriteCT_OnOffElement(partManager, noProof, valValue);
		} // WriteNoProofElement
        
        public static void ReadNoWrapElement(
            XmlPartManagerBase partManager, 
            out bool valValue)
		{
			ReadCT_OnOffElement(partManager, noWrap, out valValue);
		} // ReadNoWrapElement
        
        public static void WriteNoWrapElement(
            XmlPartManagerBase partManager,
            bool valValue)
		{
			WriteCT_OnOffElement(partManager, noWrap, valValue);
		} // WriteNoWrapElement

		/// <summary>
		/// Because of Conditional("DEBUG"), the compiler drops calls to this method from builds
		/// without DEBUG defined. The body resolves each attribute name and discards the result, so
		/// it reads no values.
		/// </summary>
		[Conditional("DEBUG")]
        public static void ReadNumberingElement(
            XmlPartManagerBase partManager)
		{
			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
                QualifiedNameInfo attrName = attrValue.AttributeName;
				attrName.GetStrictQualifiedName( partManager.DocumentManager );
			}
		} // ReadNumberingElement
        
        public static void WriteNumberingElement(
            XmlPartManagerBase partManager)
		{
			// Opens numbering, the container for abstract and concrete numbering definitions, and
			// then declares namespaces on it. These declarations must come right after the start
			// tag, before any child is written.
			partManager.XmlWriteManager.WriteStartElement(numbering, "w");

			// Handle optional attributes
            //
			partManager.XmlWriteManager.WriteNamespaceDeclaration(Instance, false);
			// Declares both this WordprocessingML namespace and the IGOfficeExtensions namespace,
			// with different boolean arguments to WriteNamespaceDeclaration.
			partManager.XmlWriteManager.WriteNamespaceDeclaration(IGOfficeExtensions.Instance, true);
		} // WriteNumberingElement
        
        public static void ReadNumElement(
            XmlPartManagerBase partManager, 
            out ST_DecimalNumber numIdValue)
		{
			// numId stays ST_DecimalNumber.Empty when the num element has no numId attribute.
			numIdValue = ST_DecimalNumber.Empty;

			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
                QualifiedNameInfo attrName = attrValue.AttributeName;
				string strictNS = attrName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( strictNS )
				{
					case numId:
						numIdValue = ST_DecimalNumber.Parse( attrValue.Value );
						break;
				} // switch ( strictNS )
			}
		} // ReadNumElement
        
        public static void WriteNumElement(
            XmlPartManagerBase partManager,
            ST_DecimalNumber numIdValue)
		{
			partManager.XmlWriteManager.WriteStartElement(num, "w");
            string newValue;

            // Handle required attributes.
            //
            newValue = numIdValue.ToString();
            // Only numId is written. Child elements such as the abstract numbering reference
            // follow from the caller.
            partManager.XmlWriteManager.WriteAttribute(numId, newValue);
		} // WriteNumElement
        
        public static void ReadNumFmtElement(
            XmlPartManagerBase partManager, 
            out ST_NumberFormat valValue,
			out string formatValue)
		{
			// bullet is the default format when val is missing and the fallback for unrecognized
			// val text. format stays null unless the attribute is present.
			valValue = ST_NumberFormat.bullet;
			formatValue = null;

			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
                QualifiedNameInfo attrName = attrValue.AttributeName;
				string strictNS = attrName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( strictNS )
				{
					case val:
						valValue = ParseAttributeEnumValue<ST_NumberFormat>(attrValue.Value, valValue);
						break;
					case format:
						// The format text is kept exactly as it appears, without parsing or
						// validation.
						formatValue = attrValue.Value;
						break;
				} // switch ( strictNS )
			}
		} // ReadNumFmtElement
        
        public static void WriteNumFmtElement(
            XmlPartManagerBase partManager,
            ST_NumberFormat valValue, 
			string formatValue)
		{
			partManager.XmlWriteManager.WriteStartElement(numFmt, "w");
            string newValue;

            // Handle required attributes.
            //
            newValue = GetEnumAttributeString<ST_NumberFormat>(valValue);
            partManager.XmlWriteManager.WriteAttribute(val, newValue);

            // Handle optional attributes.
            //
            newValue = formatValue;
            partManager.XmlWriteManager.WriteAttribute(format, newValue);
		} // WriteNumFmtElement
        
        public static void ReadNumIdElement(
            XmlPartManagerBase partManager, 
            out ST_DecimalNumber valValue)
		{
			// numId is also the attribute name used by ReadNumElement. Here it names the child
			// element, and its decimal val is read through the CT_DecimalNumber helper.
			ReadCT_DecimalNumberElement(partManager, numId, out valValue);
		} // ReadNumIdElement
        
        public static void WriteNumIdElement(
            XmlPartManagerBase partManager,
            ST_DecimalNumber valValue)
		{
			WriteCT_DecimalNumberElement(partManager, numId, valValue);
		} // WriteNumIdElement
        
		/// <summary>
		/// Like the other Conditional("DEBUG") readers, it resolves attribute names only, and calls
		/// to it are not compiled in non-DEBUG builds.
		/// </summary>
		[Conditional("DEBUG")]
        public static void ReadNumPrElement(
            XmlPartManagerBase partManager)
		{
			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
                QualifiedNameInfo attrName = attrValue.AttributeName;
				attrName.GetStrictQualifiedName( partManager.DocumentManager );
			}
		} // ReadNumPrElement
        
        public static void WriteNumPrElement(
            XmlPartManagerBase partManager)
		{
			// Opens numPr with no attributes. Its numbering reference children are written by the
			// caller before the element is closed.
			partManager.XmlWriteManager.WriteStartElement(numPr, "w");
		} // WriteNumPrElement
        
        public static void ReadNumStyleLinkElement(
            XmlPartManagerBase partManager, 
            out string valValue)
		{
			ReadCT_StringElement(partManager, numStyleLink, out valValue);
		} // ReadNumStyleLinkElement
        
        public static void WriteNumStyleLinkElement(
            XmlPartManagerBase partManager,
            string valValue)
		{
			WriteCT_StringElement(partManager, numStyleLink, valValue);
		} // WriteNumStyleLinkElement
        
        public static void ReadObjectElement(
            XmlPartManagerBase partManager,
			out string dxaOrigValue,
			out string dyaOrigValue)
		{
			// Both values stay null when absent and are returned as raw strings, so any conversion
			// to a measurement happens in the caller.
			dxaOrigValue = null;
			dyaOrigValue = null;

			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
                QualifiedNameInfo attrName = attrValue.AttributeName;
				string strictNS = attrName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( strictNS )
				{
					case dxaOrig:
						dxaOrigValue = attrValue.Value;
						break;
					case dyaOrig:
						dyaOrigValue = attrValue.Value;
						break;
				} // switch ( strictNS )
			}
		} // ReadObjectElement
        
        public static void WriteObjectElement(
            XmlPartManagerBase partManager,
        	string dxaOrigValue = null, 
        	string dyaOrigValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(_object, "w");
            string newValue;

            // Handle optional attributes.
            //
            newValue = dxaOrigValue;
            partManager.XmlWriteManager.WriteAttribute(dxaOrig, newValue);

            // Handle optional attributes.
            //
            newValue = dyaOrigValue;
            partManager.XmlWriteManager.WriteAttribute(dyaOrig, newValue);
		} // WriteObjectElement
        
        public static void ReadOMathElement(
            XmlPartManagerBase partManager, 
            out bool valValue)
		{
			// oMath is read as an on/off element, the same as outline, overflowPunct and
			// pageBreakBefore below.
			ReadCT_OnOffElement(partManager, oMath, out valValue);
		} // ReadOMathElement
        
        public static void WriteOMathElement(
            XmlPartManagerBase partManager,
            bool valValue)
		{
			WriteCT_OnOffElement(partManager, oMath, valValue);
		} // WriteOMathElement
        
        public static void ReadOutlineElement(
            XmlPartManagerBase partManager, 
            out bool valValue)
		{
			ReadCT_OnOffElement(partManager, outline, out valValue);
		} // ReadOutlineElement
        
        public static void WriteOutlineElement(
            XmlPartManagerBase partManager,
            bool valValue)
		{
			WriteCT_OnOffElement(partManager, outline, valValue);
		} // WriteOutlineElement
        
        public static void ReadOverflowPunctElement(
            XmlPartManagerBase partManager, 
            out bool valValue)
		{
			ReadCT_OnOffElement(partManager, overflowPunct, out valValue);
		} // ReadOverflowPunctElement
        
        public static void WriteOverflowPunctElement(
            XmlPartManagerBase partManager,
            bool valValue)
		{
			WriteCT_OnOffElement(partManager, overflowPunct, valValue);
		} // WriteOverflowPunctElement
        
        public static void ReadPageBreakBeforeElement(
            XmlPartManagerBase partManager, 
            out bool valValue)
		{
			// pageBreakBefore goes through the same CT_OnOff pair as the other boolean paragraph
			// properties in this file.
			ReadCT_OnOffElement(partManager, pageBreakBefore, out valValue);
		} // ReadPageBreakBeforeElement
        
        public static void WritePageBreakBeforeElement(
            XmlPartManagerBase partManager,
            bool valValue)
		{
			WriteCT_OnOffElement(partManager, pageBreakBefore, valValue);
		} // WritePageBreakBeforeElement

		/// <summary>
		/// Reads nothing for pBdr itself. Its border sides are child elements, and ones such as
		/// left are written by methods like WriteLeftElement.
		/// </summary>
		[Conditional("DEBUG")]
        public static void ReadPBdrElement(
            XmlPartManagerBase partManager)
		{
			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
                QualifiedNameInfo attrName = attrValue.AttributeName;
				attrName.GetStrictQualifiedName( partManager.DocumentManager );
			}
		} // ReadPBdrElement
        
        public static void WritePBdrElement(
            XmlPartManagerBase partManager)
		{
			// Opens the paragraph border container. The side elements are written inside it before
			// it is closed.
			partManager.XmlWriteManager.WriteStartElement(pBdr, "w");
		} // WritePBdrElement
        
        public static void ReadPElement(
            XmlPartManagerBase partManager, 
			out System.Nullable<ST_LongHexNumber> rsidRPrValue, 
			out System.Nullable<ST_LongHexNumber> rsidRValue, 
			out System.Nullable<ST_LongHexNumber> rsidDelValue, 
			out System.Nullable<ST_LongHexNumber> rsidPValue, 
			out System.Nullable<ST_LongHexNumber> rsidRDefaultValue)
		{
			// All five revision identifiers default to null, so a paragraph with no rsid
			// attributes comes back with every out value unset.
			rsidRPrValue = default(System.Nullable<ST_LongHexNumber>);
			rsidRValue = default(System.Nullable<ST_LongHexNumber>);
			rsidDelValue = default(System.Nullable<ST_LongHexNumber>);
			rsidPValue = default(System.Nullable<ST_LongHexNumber>);
			rsidRDefaultValue = default(System.Nullable<ST_LongHexNumber>);

			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
                QualifiedNameInfo attrName = attrValue.AttributeName;
				string strictNS = attrName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( strictNS )
				{

					case rsidRPr:
						// Each rsid attribute is parsed into an ST_LongHexNumber. A repeated name
						// keeps the last value.
						rsidRPrValue = ST_LongHexNumber.Parse( attrValue.Value );
						break;
					case rsidR:
						rsidRValue = ST_LongHexNumber.Parse( attrValue.Value );
						break;
					case rsidDel:
						rsidDelValue = ST_LongHexNumber.Parse( attrValue.Value );
						break;
					case rsidP:
						rsidPValue = ST_LongHexNumber.Parse( attrValue.Value );
						break;
					case rsidRDefault:
						rsidRDefaultValue = ST_LongHexNumber.Parse( attrValue.Value );
						break;
				} // switch ( strictNS )
			}
		} // ReadPElement
        
        /// <summary>
        /// Each rsid attribute is written only when its parameter has a value, always in this
        /// order: rsidRPr, rsidR, rsidDel, rsidP, rsidRDefault. The input order does not affect the
        /// output.
        /// </summary>
        public static void WritePElement(
            XmlPartManagerBase partManager,
			System.Nullable<ST_LongHexNumber> rsidRPrValue = null, 
			System.Nullable<ST_LongHexNumber> rsidRValue = null, 
			System.Nullable<ST_LongHexNumber> rsidDelValue = null, 
			System.Nullable<ST_LongHexNumber> rsidPValue = null, 
			System.Nullable<ST_LongHexNumber> rsidRDefaultValue = null)
		{
			// Note: Alias this Write Manager variable for performance/memory savings.  The JIT will see the local variable
            // instead of an object property in Release mode without optimization where this is placed.
            // The variance is about 5% in performance and a lot in space reduction if run in a loop
            XmlWriteManager xwm = partManager.XmlWriteManager;

			// Opens p with no prefix argument, as WriteMultiLevelTypeElement does. The paragraph's
			// runs and properties are written by the caller afterwards.
			xwm.WriteStartElement(p);

			ST_LongHexNumber newValueEnum;
			string newValueString;

			// Handle optional attributes.
            // 
			if (rsidRPrValue.HasValue)
			{
				// Copies the value into a local ST_LongHexNumber before ToString, so the text
				// comes from the struct's own formatting.
				newValueEnum = rsidRPrValue.Value;
				newValueString = newValueEnum.ToString();
				xwm.WriteAttribute(rsidRPr, newValueString);
			}

			// Handle optional attributes.
            //
			if (rsidRValue.HasValue)
			{
				newValueEnum = rsidRValue.Value;
				newValueString = newValueEnum.ToString();
				xwm.WriteAttribute(rsidR, newValueString);
			}

			// Handle optional attributes.
            //
			if (rsidDelValue.HasValue)
			{
				newValueEnum = rsidDelValue.Value;
				newValueString = newValueEnum.ToString();
				xwm.WriteAttribute(rsidDel, newValueString);
			}

			// Handle optional attributes.
            //
			if (rsidPValue.HasValue)
			{
				newValueEnum = rsidPValue.Value;
				newValueString = newValueEnum.ToString();
				xwm.WriteAttribute(rsidP, newValueString);
			}

			// Handle optional attributes.
            //
			if (rsidRDefaultValue.HasValue)
			{
				newValueEnum = rsidRDefaultValue.Value;
				newValueString = newValueEnum.ToString();
				// The last optional attribute. After this the start tag is complete and the caller
				// can write the paragraph's child content.
				xwm.WriteAttribute(rsidRDefault, newValueString);
			}
		} // WritePElement

		/// <summary>
		/// In DEBUG builds this walks pict's attribute names and resolves each one without keeping
		/// it. Calls to it are compiled out elsewhere.
		/// </summary>
		[Conditional("DEBUG")]
        public static void ReadPictElement(
            XmlPartManagerBase partManager)
		{
			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
                QualifiedNameInfo attrName = attrValue.AttributeName;
				attrName.GetStrictQualifiedName( partManager.DocumentManager );
			}
		} // ReadPictElement

		#endregion GENERATED
	} // WordProcessingMLMain
} // Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
