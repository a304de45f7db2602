/*
 * Describes the main WordProcessingML schema namespace for the document package code. It supplies
 * the namespace URI for each conformance class, the short "w" prefix, and a long set of string
 * constants that name elements and attributes. GetNamespaceUri picks between a Transitional URI
 * and a Strict URI, and falls back to Transitional for any value that is not strict. Each element
 * and attribute constant is the Strict namespace URI, a slash and a local name, so these constants
 * stay the same under either conformance class. A few private static helpers turn ST_Jc and
 * ST_JcTable values into attribute text and back, spelling start and end as left and right when
 * the document manager reports Transitional conformance.
 */
#region Using directives

using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

#endregion // Using directives

namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
	/// <summary>
	/// XML namespace definition for the WordProcessingML (main) schema.
	/// </summary>
	internal sealed partial class WordProcessingMLMain : XmlNamespaceDefinitionBase
	{
		#region Namespace Fields

		/// <summary>
		/// Transitional namespace URI. GetNamespaceUri returns it for transitional and for every
		/// other value that is not strict, which makes it the fallback choice.
		/// </summary>
		private const string NamespaceTransitional = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
		/// <summary>
		/// Strict namespace URI. Besides being returned for the strict class, its exact text begins
		/// every element and attribute constant in this class. Those constants repeat the URI as
		/// literals, so editing it here does not update them.
		/// </summary>
		private const string NamespaceStrict = "http://purl.oclc.org/ooxml/wordprocessingml/main";

		#endregion // Namespace Fields

		#region Private Constructor

		/// <summary>
		/// Being private, this constructor can be called only from within the class itself. The
		/// class is also sealed, so no subclass can expose another constructor.
		/// </summary>
		private WordProcessingMLMain()
		{
		}

		#endregion // Private Constructor

		#region GetNamespaceUri

		/// <summary>
		/// Returns the namespace URI for the specified conformance class. 
		/// </summary>
		/// <param name="conformance">Conformance class to determine the namespace URI for.</param>
		/// <returns>The namespace URI.</returns>
		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			// The switch compares the enum value directly and only the strict member gets the
			// Strict URI. A value outside the two named members, such as one cast from an integer,
			// lands in the default branch.
			switch (conformance)
			{
				// Example: GetNamespaceUri(ST_ConformanceClass.strict) returns NamespaceStrict and
				// no other field.
				case ST_ConformanceClass.strict:
					return WordProcessingMLMain.NamespaceStrict;

				// The transitional label shares its body with default, so transitional and any
				// undefined value both return NamespaceTransitional. This agrees with
				// conformanceDefault further down, which is also transitional.
				case ST_ConformanceClass.transitional:
				default:
					return WordProcessingMLMain.NamespaceTransitional;
			}
		}

		#endregion // GetNamespaceUri

		#region NamespacePrefix

		/// <summary>
		/// One prefix serves both conformance classes. NamespacePrefix takes no conformance
		/// argument, so only the URI returned by GetNamespaceUri differs between Strict and
		/// Transitional.
		/// </summary>
		private const string _NamespacePrefix = "w";

		/// <summary>
		/// Returns the XML namespace prefix. 
		/// </summary>
		public override string NamespacePrefix
		{
			// The getter holds no state and returns the constant above, so every call yields the
			// same "w".
			get { return WordProcessingMLMain._NamespacePrefix; }
		}

		#endregion // NamespacePrefix

		#region WordProcessingMLMain Members

		#region abstractNum

		/// <summary>
		/// Element constants start here. Each is a qualified name string formed as the Strict URI,
		/// a slash and the local name; this one ends in "/abstractNum". The field name matches the
		/// local name letter for letter, case included, except where a C# keyword forces an
		/// underscore. As C# const fields, their values are copied into each compiled use site, so
		/// a change takes effect only where the using code is recompiled.
		/// </summary>
		public const string abstractNum = "http://purl.oclc.org/ooxml/wordprocessingml/main/abstractNum";

		#endregion // abstractNum

		#region adjustRightInd

		public const string adjustRightInd = "http://purl.oclc.org/ooxml/wordprocessingml/main/adjustRightInd";

		#endregion // adjustRightInd

		#region aliases

		public const string aliases = "http://purl.oclc.org/ooxml/wordprocessingml/main/aliases";

		#endregion // aliases

		#region autoRedefine

		public const string autoRedefine = "http://purl.oclc.org/ooxml/wordprocessingml/main/autoRedefine";

		#endregion // autoRedefine

		#region b

		/// <summary>
		/// Field names here are case-sensitive and some differ only by a suffix. b and bCs below
		/// are separate constants whose values end in "/b" and "/bCs".
		/// </summary>
		public const string b = "http://purl.oclc.org/ooxml/wordprocessingml/main/b";

		#endregion // b

		#region background

		public const string background = "http://purl.oclc.org/ooxml/wordprocessingml/main/background";

		#endregion // background

		#region basedOn

		public const string basedOn = "http://purl.oclc.org/ooxml/wordprocessingml/main/basedOn";

		#endregion // basedOn

		#region bdr

		public const string bdr = "http://purl.oclc.org/ooxml/wordprocessingml/main/bdr";

		#endregion // bdr

		#region bCs

		/// <summary>
		/// This follows the same pattern as i and iCs and as sz and szCs. The Cs form is its own
		/// constant with its own literal, not built from the shorter one.
		/// </summary>
		public const string bCs = "http://purl.oclc.org/ooxml/wordprocessingml/main/bCs";

		#endregion // bCs

		#region between

		public const string between = "http://purl.oclc.org/ooxml/wordprocessingml/main/between";

		#endregion // between

		#region bidiVisual

		public const string bidiVisual = "http://purl.oclc.org/ooxml/wordprocessingml/main/bidiVisual";

		#endregion // bidiVisual

		#region body

		public const string body = "http://purl.oclc.org/ooxml/wordprocessingml/main/body";

		#endregion // body

		#region bottom

		public const string bottom = "http://purl.oclc.org/ooxml/wordprocessingml/main/bottom";

		#endregion // bottom

		#region br

		public const string br = "http://purl.oclc.org/ooxml/wordprocessingml/main/br";

		#endregion // br

		#region cantSplit

		public const string cantSplit = "http://purl.oclc.org/ooxml/wordprocessingml/main/cantSplit";

		#endregion // cantSplit

		#region caps

		public const string caps = "http://purl.oclc.org/ooxml/wordprocessingml/main/caps";

		#endregion // caps

		#region commentRangeEnd

		/// <summary>
		/// commentRangeStart and commentRangeEnd, like customXmlInsRangeStart and
		/// customXmlInsRangeEnd below, differ only in the Start or End suffix. Picking the wrong
		/// one yields the other qualified name, with no compile error.
		/// </summary>
		public const string commentRangeEnd = "http://purl.oclc.org/ooxml/wordprocessingml/main/commentRangeEnd";

		#endregion // commentRangeEnd

		#region commentRangeStart

		public const string commentRangeStart = "http://purl.oclc.org/ooxml/wordprocessingml/main/commentRangeStart";

		#endregion // commentRangeStart

		#region contextualSpacing

		public const string contextualSpacing = "http://purl.oclc.org/ooxml/wordprocessingml/main/contextualSpacing";

		#endregion // contextualSpacing

		#region customXmlInsRangeEnd

		/// <summary>
		/// customXmlInsRangeEnd appears before its Start partner because the constants run
		/// alphabetically. Declaration order has no effect on either value.
		/// </summary>
		public const string customXmlInsRangeEnd = "http://purl.oclc.org/ooxml/wordprocessingml/main/customXmlInsRangeEnd";

		#endregion // customXmlInsRangeEnd

		#region customXmlInsRangeStart

		public const string customXmlInsRangeStart = "http://purl.oclc.org/ooxml/wordprocessingml/main/customXmlInsRangeStart";

		#endregion // customXmlInsRangeStart

		#region defaultTabStop

		public const string defaultTabStop = "http://purl.oclc.org/ooxml/wordprocessingml/main/defaultTabStop";

		#endregion // defaultTabStop

		#region docDefaults

		public const string docDefaults = "http://purl.oclc.org/ooxml/wordprocessingml/main/docDefaults";

		#endregion // docDefaults

		#region document

		public const string document = "http://purl.oclc.org/ooxml/wordprocessingml/main/document";

		#endregion // document

		#region drawing

		public const string drawing = "http://purl.oclc.org/ooxml/wordprocessingml/main/drawing";

		#endregion // drawing

		#region dstrike

		public const string dstrike = "http://purl.oclc.org/ooxml/wordprocessingml/main/dstrike";

		#endregion // dstrike

		#region em

		public const string em = "http://purl.oclc.org/ooxml/wordprocessingml/main/em";

		#endregion // em

		#region emboss

		public const string emboss = "http://purl.oclc.org/ooxml/wordprocessingml/main/emboss";

		#endregion // emboss

		#region fldChar

		public const string fldChar = "http://purl.oclc.org/ooxml/wordprocessingml/main/fldChar";

		#endregion // fldChar

		#region framePr

		public const string framePr = "http://purl.oclc.org/ooxml/wordprocessingml/main/framePr";

		#endregion // framePr

		#region gridAfter

		public const string gridAfter = "http://purl.oclc.org/ooxml/wordprocessingml/main/gridAfter";

		#endregion // gridAfter

		#region gridBefore

		public const string gridBefore = "http://purl.oclc.org/ooxml/wordprocessingml/main/gridBefore";

		#endregion // gridBefore

		#region gridCol

		public const string gridCol = "http://purl.oclc.org/ooxml/wordprocessingml/main/gridCol";

		#endregion // gridCol

		#region gridSpan

		public const string gridSpan = "http://purl.oclc.org/ooxml/wordprocessingml/main/gridSpan";

		#endregion // gridSpan

		#region header

		public const string header = "http://purl.oclc.org/ooxml/wordprocessingml/main/header";

		#endregion // header

		#region headers

		/// <summary>
		/// header and headers differ by one trailing letter, as do tab and tabs, and style and
		/// styles. Each plural form is a distinct constant with its own value.
		/// </summary>
		public const string headers = "http://purl.oclc.org/ooxml/wordprocessingml/main/headers";

		#endregion // headers

		#region hidden

		public const string hidden = "http://purl.oclc.org/ooxml/wordprocessingml/main/hidden";

		#endregion // hidden

		#region hideMark

		public const string hideMark = "http://purl.oclc.org/ooxml/wordprocessingml/main/hideMark";

		#endregion // hideMark

		#region highlight

		public const string highlight = "http://purl.oclc.org/ooxml/wordprocessingml/main/highlight";

		#endregion // highlight

		#region hyperlink

		public const string hyperlink = "http://purl.oclc.org/ooxml/wordprocessingml/main/hyperlink";

		#endregion // hyperlink

		#region i

		/// <summary>
		/// i and iCs, like b and bCs, keep the local names exactly as they appear after the final
		/// slash of their values.
		/// </summary>
		public const string i = "http://purl.oclc.org/ooxml/wordprocessingml/main/i";

		#endregion // i

		#region iCs

		public const string iCs = "http://purl.oclc.org/ooxml/wordprocessingml/main/iCs";

		#endregion // iCs

		#region imprint

		public const string imprint = "http://purl.oclc.org/ooxml/wordprocessingml/main/imprint";

		#endregion // imprint

		#region ind

		public const string ind = "http://purl.oclc.org/ooxml/wordprocessingml/main/ind";

		#endregion // ind

		#region ins

		public const string ins = "http://purl.oclc.org/ooxml/wordprocessingml/main/ins";

		#endregion // ins

		#region insideH

		public const string insideH = "http://purl.oclc.org/ooxml/wordprocessingml/main/insideH";

		#endregion // insideH

		#region insideV

		public const string insideV = "http://purl.oclc.org/ooxml/wordprocessingml/main/insideV";

		#endregion // insideV

		#region instrText

		public const string instrText = "http://purl.oclc.org/ooxml/wordprocessingml/main/instrText";

		#endregion // instrText

		#region isLgl

		public const string isLgl = "http://purl.oclc.org/ooxml/wordprocessingml/main/isLgl";

		#endregion // isLgl

		#region jc

		public const string jc = "http://purl.oclc.org/ooxml/wordprocessingml/main/jc";

		#endregion // jc

		#region keepLines

		public const string keepLines = "http://purl.oclc.org/ooxml/wordprocessingml/main/keepLines";

		#endregion // keepLines

		#region keepNext

		public const string keepNext = "http://purl.oclc.org/ooxml/wordprocessingml/main/keepNext";

		#endregion // keepNext

		#region kern

		public const string kern = "http://purl.oclc.org/ooxml/wordprocessingml/main/kern";

		#endregion // kern

		#region lang

		public const string lang = "http://purl.oclc.org/ooxml/wordprocessingml/main/lang";

		#endregion // lang

		#region link

		public const string link = "http://purl.oclc.org/ooxml/wordprocessingml/main/link";

		#endregion // link

		#region locked

		public const string locked = "http://purl.oclc.org/ooxml/wordprocessingml/main/locked";

		#endregion // locked

		#region lvl

		public const string lvl = "http://purl.oclc.org/ooxml/wordprocessingml/main/lvl";

		#endregion // lvl

		#region lvlJc

		public const string lvlJc = "http://purl.oclc.org/ooxml/wordprocessingml/main/lvlJc";

		#endregion // lvlJc

		#region lvlOverride

		public const string lvlOverride = "http://purl.oclc.org/ooxml/wordprocessingml/main/lvlOverride";

		#endregion // lvlOverride

		#region lvlRestart

		public const string lvlRestart = "http://purl.oclc.org/ooxml/wordprocessingml/main/lvlRestart";

		#endregion // lvlRestart

		#region lvlText

		public const string lvlText = "http://purl.oclc.org/ooxml/wordprocessingml/main/lvlText";

		#endregion // lvlText

		#region mirrorIndents

		public const string mirrorIndents = "http://purl.oclc.org/ooxml/wordprocessingml/main/mirrorIndents";

		#endregion // mirrorIndents

		#region multiLevelType

		public const string multiLevelType = "http://purl.oclc.org/ooxml/wordprocessingml/main/multiLevelType";

		#endregion // multiLevelType

		#region name

		public const string name = "http://purl.oclc.org/ooxml/wordprocessingml/main/name";

		#endregion // name

		#region next

		public const string next = "http://purl.oclc.org/ooxml/wordprocessingml/main/next";

		#endregion // next

		#region noProof

		public const string noProof = "http://purl.oclc.org/ooxml/wordprocessingml/main/noProof";

		#endregion // noProof

		#region noWrap

		public const string noWrap = "http://purl.oclc.org/ooxml/wordprocessingml/main/noWrap";

		#endregion // noWrap

		#region num

		/// <summary>
		/// num, numbering, numFmt, numPr and numStyleLink, and the attribute numId, all begin with
		/// num but are separate constants. Only the full local name after the slash tells them
		/// apart.
		/// </summary>
		public const string num = "http://purl.oclc.org/ooxml/wordprocessingml/main/num";

		#endregion // num

		#region numbering

		public const string numbering = "http://purl.oclc.org/ooxml/wordprocessingml/main/numbering";

		#endregion // numbering

		#region numFmt

		public const string numFmt = "http://purl.oclc.org/ooxml/wordprocessingml/main/numFmt";

		#endregion // numFmt

		#region numPr

		public const string numPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/numPr";

		#endregion // numPr

		#region numStyleLink

		public const string numStyleLink = "http://purl.oclc.org/ooxml/wordprocessingml/main/numStyleLink";

		#endregion // numStyleLink

		#region object

		/// <summary>
		/// object is a C# keyword, so this field is named _object while its value still ends in
		/// "/object". Code reading the name must use the underscore form. It is declared as String,
		/// the System type that string also names, so the type is the same as its neighbours.
		/// </summary>
		public const String _object = "http://purl.oclc.org/ooxml/wordprocessingml/main/object";

		#endregion // object

		#region oMath

		public const string oMath = "http://purl.oclc.org/ooxml/wordprocessingml/main/oMath";

		#endregion // oMath

		#region outline

		public const string outline = "http://purl.oclc.org/ooxml/wordprocessingml/main/outline";

		#endregion // outline

		#region overflowPunct

		public const string overflowPunct = "http://purl.oclc.org/ooxml/wordprocessingml/main/overflowPunct";

		#endregion // overflowPunct

		#region p

		public const string p = "http://purl.oclc.org/ooxml/wordprocessingml/main/p";

		#endregion // p

		#region pageBreakBefore

		public const string pageBreakBefore = "http://purl.oclc.org/ooxml/wordprocessingml/main/pageBreakBefore";

		#endregion // pageBreakBefore

		#region pBdr

		public const string pBdr = "http://purl.oclc.org/ooxml/wordprocessingml/main/pBdr";

		#endregion // pBdr

		#region pict

		public const string pict = "http://purl.oclc.org/ooxml/wordprocessingml/main/pict";

		#endregion // pict

		#region position

		public const string position = "http://purl.oclc.org/ooxml/wordprocessingml/main/position";

		#endregion // position

		#region pPr

		/// <summary>
		/// pPr, rPr, tblPr, trPr, tcPr and sectPr all end in Pr after a different stem. One wrong
		/// letter in the stem selects a different constant.
		/// </summary>
		public const string pPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/pPr";

		#endregion // pPr

		#region pPrDefault

		/// <summary>
		/// pPrDefault and rPrDefault are separate literals from pPr and rPr. They add "Default" to
		/// the local name in the text itself rather than being composed from the shorter constants.
		/// </summary>
		public const string pPrDefault = "http://purl.oclc.org/ooxml/wordprocessingml/main/pPrDefault";

		#endregion // pPrDefault

		#region pStyle

		public const string pStyle = "http://purl.oclc.org/ooxml/wordprocessingml/main/pStyle";

		#endregion // pStyle

		#region qFormat

		public const string qFormat = "http://purl.oclc.org/ooxml/wordprocessingml/main/qFormat";

		#endregion // qFormat

		#region r

		public const string r = "http://purl.oclc.org/ooxml/wordprocessingml/main/r";

		#endregion // r

		#region rFonts

		public const string rFonts = "http://purl.oclc.org/ooxml/wordprocessingml/main/rFonts";

		#endregion // rFonts

		#region rPr

		public const string rPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/rPr";

		#endregion // rPr

		#region rPrDefault

		public const string rPrDefault = "http://purl.oclc.org/ooxml/wordprocessingml/main/rPrDefault";

		#endregion // rPrDefault

		#region rStyle

		public const string rStyle = "http://purl.oclc.org/ooxml/wordprocessingml/main/rStyle";

		#endregion // rStyle

		#region rtl

		public const string rtl = "http://purl.oclc.org/ooxml/wordprocessingml/main/rtl";

		#endregion // rtl

		#region sdt

		public const string sdt = "http://purl.oclc.org/ooxml/wordprocessingml/main/sdt";

		#endregion // sdt

		#region sdtContent

		public const string sdtContent = "http://purl.oclc.org/ooxml/wordprocessingml/main/sdtContent";

		#endregion // sdtContent

		#region sectPr

		/// <summary>
		/// sectPr follows the same Pr pattern as pPr and rPr, with its own stem and its own literal
		/// value.
		/// </summary>
		public const string sectPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/sectPr";

		#endregion // sectPr

		#region semiHidden

		public const string semiHidden = "http://purl.oclc.org/ooxml/wordprocessingml/main/semiHidden";

		#endregion // semiHidden

		#region settings

		public const string settings = "http://purl.oclc.org/ooxml/wordprocessingml/main/settings";

		#endregion // settings

		#region shd

		public const string shd = "http://purl.oclc.org/ooxml/wordprocessingml/main/shd";

		#endregion // shd

		#region smallCaps

		public const string smallCaps = "http://purl.oclc.org/ooxml/wordprocessingml/main/smallCaps";

		#endregion // smallCaps

		#region snapToGrid

		public const string snapToGrid = "http://purl.oclc.org/ooxml/wordprocessingml/main/snapToGrid";

		#endregion // snapToGrid

		#region spacing

		public const string spacing = "http://purl.oclc.org/ooxml/wordprocessingml/main/spacing";

		#endregion // spacing

		#region specVanish

		public const string specVanish = "http://purl.oclc.org/ooxml/wordprocessingml/main/specVanish";

		#endregion // specVanish

		#region startOverride

		public const string startOverride = "http://purl.oclc.org/ooxml/wordprocessingml/main/startOverride";

		#endregion // startOverride

		#region strike

		public const string strike = "http://purl.oclc.org/ooxml/wordprocessingml/main/strike";

		#endregion // strike

		#region style

		public const string style = "http://purl.oclc.org/ooxml/wordprocessingml/main/style";

		#endregion // style

		#region styleLink

		public const string styleLink = "http://purl.oclc.org/ooxml/wordprocessingml/main/styleLink";

		#endregion // styleLink

		#region styles

		public const string styles = "http://purl.oclc.org/ooxml/wordprocessingml/main/styles";

		#endregion // styles

		#region suff

		public const string suff = "http://purl.oclc.org/ooxml/wordprocessingml/main/suff";

		#endregion // suff

		#region suppressAutoHyphens

		public const string suppressAutoHyphens = "http://purl.oclc.org/ooxml/wordprocessingml/main/suppressAutoHyphens";

		#endregion // suppressAutoHyphens

		#region suppressLineNumbers

		public const string suppressLineNumbers = "http://purl.oclc.org/ooxml/wordprocessingml/main/suppressLineNumbers";

		#endregion // suppressLineNumbers

		#region suppressOverlap

		public const string suppressOverlap = "http://purl.oclc.org/ooxml/wordprocessingml/main/suppressOverlap";

		#endregion // suppressOverlap

		#region szCs

		public const string szCs = "http://purl.oclc.org/ooxml/wordprocessingml/main/szCs";

		#endregion // szCs

		#region t

		public const string t = "http://purl.oclc.org/ooxml/wordprocessingml/main/t";

		#endregion // t

		#region tab

		public const string tab = "http://purl.oclc.org/ooxml/wordprocessingml/main/tab";

		#endregion // tab

		#region tabs

		public const string tabs = "http://purl.oclc.org/ooxml/wordprocessingml/main/tabs";

		#endregion // tabs

		#region tbl

		public const string tbl = "http://purl.oclc.org/ooxml/wordprocessingml/main/tbl";

		#endregion // tbl

		#region tblBorders

		public const string tblBorders = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblBorders";

		#endregion // tblBorders

		#region tblCellMar

		public const string tblCellMar = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblCellMar";

		#endregion // tblCellMar

		#region tblCellSpacing

		public const string tblCellSpacing = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblCellSpacing";

		#endregion // tblCellSpacing

		#region tblGrid

		public const string tblGrid = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblGrid";

		#endregion // tblGrid

		#region tblInd

		public const string tblInd = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblInd";

		#endregion // tblInd

		#region tblLayout

		public const string tblLayout = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblLayout";

		#endregion // tblLayout

		#region tblLook

		public const string tblLook = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblLook";

		#endregion // tblLook

		#region tblOverlap

		public const string tblOverlap = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblOverlap";

		#endregion // tblOverlap

		#region tblpPr

		/// <summary>
		/// tblpPr differs from tblPr only by the lowercase p after tbl. The two are distinct
		/// qualified names, and so are the tblpX family of attributes further down.
		/// </summary>
		public const string tblpPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblpPr";

		#endregion // tblpPr

		#region tblPr

		public const string tblPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblPr";

		#endregion // tblPr

		#region tblPrEx

		public const string tblPrEx = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblPrEx";

		#endregion // tblPrEx

		#region tblStyle

		public const string tblStyle = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblStyle";

		#endregion // tblStyle

		#region tblStyleColBandSize

		/// <summary>
		/// tblStyleColBandSize and tblStyleRowBandSize differ only by Col or Row. tblStylePr
		/// between them is a third, unrelated local name.
		/// </summary>
		public const string tblStyleColBandSize = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblStyleColBandSize";

		#endregion // tblStyleColBandSize
		
		#region tblStylePr

		public const string tblStylePr = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblStylePr";

		#endregion // tblStylePr

		#region tblStyleRowBandSize

		public const string tblStyleRowBandSize = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblStyleRowBandSize";

		#endregion // tblStyleRowBandSize

		#region tblW

		public const string tblW = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblW";

		#endregion // tblW

		#region tc

		public const string tc = "http://purl.oclc.org/ooxml/wordprocessingml/main/tc";

		#endregion // tc

		#region tcBorders

		public const string tcBorders = "http://purl.oclc.org/ooxml/wordprocessingml/main/tcBorders";

		#endregion // tcBorders

		#region tcFitText

		public const string tcFitText = "http://purl.oclc.org/ooxml/wordprocessingml/main/tcFitText";

		#endregion // tcFitText

		#region tcMar

		public const string tcMar = "http://purl.oclc.org/ooxml/wordprocessingml/main/tcMar";

		#endregion // tcMar

		#region tcPr

		public const string tcPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/tcPr";

		#endregion // tcPr

		#region tcW

		public const string tcW = "http://purl.oclc.org/ooxml/wordprocessingml/main/tcW";

		#endregion // tcW

		#region textAlignment

		public const string textAlignment = "http://purl.oclc.org/ooxml/wordprocessingml/main/textAlignment";

		#endregion // textAlignment

		#region textDirection

		public const string textDirection = "http://purl.oclc.org/ooxml/wordprocessingml/main/textDirection";

		#endregion // textDirection

		#region themeFontLang

		public const string themeFontLang = "http://purl.oclc.org/ooxml/wordprocessingml/main/themeFontLang";

		#endregion // themeFontLang

		#region tl2br

		/// <summary>
		/// tl2br and tr2bl contain digits in the local name. tr2bl is a separate constant from tr,
		/// even though the two share their first two letters.
		/// </summary>
		public const string tl2br = "http://purl.oclc.org/ooxml/wordprocessingml/main/tl2br";

		#endregion // tl2br

		#region top

		public const string top = "http://purl.oclc.org/ooxml/wordprocessingml/main/top";

		#endregion // top

		#region topLinePunct

		public const string topLinePunct = "http://purl.oclc.org/ooxml/wordprocessingml/main/topLinePunct";

		#endregion // topLinePunct

		#region tr

		public const string tr = "http://purl.oclc.org/ooxml/wordprocessingml/main/tr";

		#endregion // tr

		#region tr2bl

		public const string tr2bl = "http://purl.oclc.org/ooxml/wordprocessingml/main/tr2bl";

		#endregion // tr2bl

		#region trHeight

		public const string trHeight = "http://purl.oclc.org/ooxml/wordprocessingml/main/trHeight";

		#endregion // trHeight

		#region trPr

		public const string trPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/trPr";

		#endregion // trPr

		#region u

		public const string u = "http://purl.oclc.org/ooxml/wordprocessingml/main/u";

		#endregion // u

		#region uiPriority

		public const string uiPriority = "http://purl.oclc.org/ooxml/wordprocessingml/main/uiPriority";

		#endregion // uiPriority

		#region unhideWhenUsed

		public const string unhideWhenUsed = "http://purl.oclc.org/ooxml/wordprocessingml/main/unhideWhenUsed";

		#endregion // unhideWhenUsed

		#region vAlign

		/// <summary>
		/// vAlign and vertAlign are two distinct constants. So are vAnchor and vertAnchor, and
		/// hAnchor and horzAnchor, in the attribute section. Each abbreviated and spelled-out pair
		/// yields two different qualified names.
		/// </summary>
		public const string vAlign = "http://purl.oclc.org/ooxml/wordprocessingml/main/vAlign";

		#endregion // vAlign

		#region vanish

		public const string vanish = "http://purl.oclc.org/ooxml/wordprocessingml/main/vanish";

		#endregion // vanish

		#region vertAlign

		public const string vertAlign = "http://purl.oclc.org/ooxml/wordprocessingml/main/vertAlign";

		#endregion // vertAlign

		#region vMerge

		public const string vMerge = "http://purl.oclc.org/ooxml/wordprocessingml/main/vMerge";

		#endregion // vMerge

		#region wAfter

		/// <summary>
		/// wAfter and wBefore are separate from the after and before attribute constants below.
		/// Their values keep the leading w as part of the local name.
		/// </summary>
		public const string wAfter = "http://purl.oclc.org/ooxml/wordprocessingml/main/wAfter";

		#endregion // wAfter

		#region wBefore

		public const string wBefore = "http://purl.oclc.org/ooxml/wordprocessingml/main/wBefore";

		#endregion // wBefore

		#region webHidden

		public const string webHidden = "http://purl.oclc.org/ooxml/wordprocessingml/main/webHidden";

		#endregion // webHidden

		#region widowControl

		public const string widowControl = "http://purl.oclc.org/ooxml/wordprocessingml/main/widowControl";

		#endregion // widowControl

		#region wordWrap

		public const string wordWrap = "http://purl.oclc.org/ooxml/wordprocessingml/main/wordWrap";

		#endregion // wordWrap

		#region Attributes

		#region abstractNumId

		/// <summary>
		/// Attribute constants start here. They use the same Strict URI prefix as the element
		/// constants, so an element and an attribute with the same local name would get the same
		/// string. Several are declared as String rather than string; both name System.String, so
		/// the mix has no effect.
		/// </summary>
		public const String abstractNumId = "http://purl.oclc.org/ooxml/wordprocessingml/main/abstractNumId";

		#endregion // abstractNumId

		#region after

		public const String after = "http://purl.oclc.org/ooxml/wordprocessingml/main/after";

		#endregion // after

		#region afterAutospacing

		public const String afterAutospacing = "http://purl.oclc.org/ooxml/wordprocessingml/main/afterAutospacing";

		#endregion // afterAutospacing

		#region afterLines

		public const String afterLines = "http://purl.oclc.org/ooxml/wordprocessingml/main/afterLines";

		#endregion // afterLines

		#region anchor

		public const String anchor = "http://purl.oclc.org/ooxml/wordprocessingml/main/anchor";

		#endregion // anchor

		#region anchorLock

		public const String anchorLock = "http://purl.oclc.org/ooxml/wordprocessingml/main/anchorLock";

		#endregion // anchorLock

		#region ascii

		public const String ascii = "http://purl.oclc.org/ooxml/wordprocessingml/main/ascii";

		#endregion // ascii

		#region asciiTheme

		public const String asciiTheme = "http://purl.oclc.org/ooxml/wordprocessingml/main/asciiTheme";

		#endregion // asciiTheme

		#region author

		public const String author = "http://purl.oclc.org/ooxml/wordprocessingml/main/author";

		#endregion // author

		#region before

		public const String before = "http://purl.oclc.org/ooxml/wordprocessingml/main/before";

		#endregion // before

		#region beforeAutospacing

		public const String beforeAutospacing = "http://purl.oclc.org/ooxml/wordprocessingml/main/beforeAutospacing";

		#endregion // beforeAutospacing

		#region beforeLines

		public const String beforeLines = "http://purl.oclc.org/ooxml/wordprocessingml/main/beforeLines";

		#endregion // beforeLines

		#region bottomFromText

		/// <summary>
		/// bottomFromText, leftFromText, rightFromText and topFromText form a set of four constants
		/// spread alphabetically through this section, each ending in FromText.
		/// </summary>
		public const String bottomFromText = "http://purl.oclc.org/ooxml/wordprocessingml/main/bottomFromText";
		#endregion // bottomFromText

		#region clear

		public const String clear = "http://purl.oclc.org/ooxml/wordprocessingml/main/clear";

		#endregion // clear

		#region conformance

		/// <summary>
		/// conformance holds the qualified name. conformanceDefault, declared just after it, is
		/// transitional, the same value GetNamespaceUri falls back to. A caller that applies this
		/// default when the attribute is absent therefore lands on the Transitional namespace, just
		/// as an unrecognized conformance value does.
		/// </summary>
		public const string conformance = "http://purl.oclc.org/ooxml/wordprocessingml/main/conformance";

		/// <summary>
		/// Indicates the default value for the conformance attribute.
		/// </summary>
		public const ST_ConformanceClass conformanceDefault = ST_ConformanceClass.transitional;

		#endregion // conformance

		#region cstheme

		public const String cstheme = "http://purl.oclc.org/ooxml/wordprocessingml/main/cstheme";

		#endregion // cstheme

		#region customStyle

		public const String customStyle = "http://purl.oclc.org/ooxml/wordprocessingml/main/customStyle";

		#endregion // customStyle

		#region date

		public const String date = "http://purl.oclc.org/ooxml/wordprocessingml/main/date";

		#endregion // date

		#region default

		/// <summary>
		/// default is a C# keyword, so this field is _default while its value ends in "/default".
		/// </summary>
		public const String _default = "http://purl.oclc.org/ooxml/wordprocessingml/main/default";

		#endregion // default

		#region dirty

		public const String dirty = "http://purl.oclc.org/ooxml/wordprocessingml/main/dirty";

		#endregion // dirty

		#region docLocation

		public const String docLocation = "http://purl.oclc.org/ooxml/wordprocessingml/main/docLocation";

		#endregion // docLocation

		#region dropCap

		public const String dropCap = "http://purl.oclc.org/ooxml/wordprocessingml/main/dropCap";

		#endregion // dropCap

		#region dxaOrig

		public const String dxaOrig = "http://purl.oclc.org/ooxml/wordprocessingml/main/dxaOrig";

		#endregion // dxaOrig

		#region dyaOrig

		public const String dyaOrig = "http://purl.oclc.org/ooxml/wordprocessingml/main/dyaOrig";

		#endregion // dyaOrig

		#region eastAsia

		public const String eastAsia = "http://purl.oclc.org/ooxml/wordprocessingml/main/eastAsia";

		#endregion // eastAsia

		#region eastAsiaTheme

		public const String eastAsiaTheme = "http://purl.oclc.org/ooxml/wordprocessingml/main/eastAsiaTheme";

		#endregion // eastAsiaTheme

		#region endChars

		public const String endChars = "http://purl.oclc.org/ooxml/wordprocessingml/main/endChars";

		#endregion // endChars

		#region fill

		public const String fill = "http://purl.oclc.org/ooxml/wordprocessingml/main/fill";

		#endregion // fill

		#region firstColumn

		public const String firstColumn = "http://purl.oclc.org/ooxml/wordprocessingml/main/firstColumn";

		#endregion // firstColumn

		#region firstLine

		public const String firstLine = "http://purl.oclc.org/ooxml/wordprocessingml/main/firstLine";

		#endregion // firstLine

		#region firstLineChars

		public const String firstLineChars = "http://purl.oclc.org/ooxml/wordprocessingml/main/firstLineChars";

		#endregion // firstLineChars

		#region firstRow

		public const String firstRow = "http://purl.oclc.org/ooxml/wordprocessingml/main/firstRow";

		#endregion // firstRow

		#region fldCharType

		public const String fldCharType = "http://purl.oclc.org/ooxml/wordprocessingml/main/fldCharType";

		#endregion // fldCharType

		#region fldLock

		public const String fldLock = "http://purl.oclc.org/ooxml/wordprocessingml/main/fldLock";

		#endregion // fldLock

		#region format

		public const String format = "http://purl.oclc.org/ooxml/wordprocessingml/main/format";

		#endregion // format

		#region frame

		/// <summary>
		/// frame is declared with string while its neighbours use String. Both name the same type,
		/// so nothing differs at run time.
		/// </summary>
		public const string frame = "http://purl.oclc.org/ooxml/wordprocessingml/main/frame";

		#endregion // frame

		#region h

		public const String h = "http://purl.oclc.org/ooxml/wordprocessingml/main/h";

		#endregion // h

		#region hAnchor

		public const String hAnchor = "http://purl.oclc.org/ooxml/wordprocessingml/main/hAnchor";

		#endregion // hAnchor

		#region hanging

		public const String hanging = "http://purl.oclc.org/ooxml/wordprocessingml/main/hanging";

		#endregion // hanging

		#region hangingChars

		public const String hangingChars = "http://purl.oclc.org/ooxml/wordprocessingml/main/hangingChars";

		#endregion // hangingChars

		#region hAnsi

		public const String hAnsi = "http://purl.oclc.org/ooxml/wordprocessingml/main/hAnsi";

		#endregion // hAnsi

		#region hAnsiTheme

		public const String hAnsiTheme = "http://purl.oclc.org/ooxml/wordprocessingml/main/hAnsiTheme";

		#endregion // hAnsiTheme

		#region hint

		public const String hint = "http://purl.oclc.org/ooxml/wordprocessingml/main/hint";

		#endregion // hint

		#region history

		public const String history = "http://purl.oclc.org/ooxml/wordprocessingml/main/history";

		#endregion // history

		#region horzAnchor

		public const String horzAnchor = "http://purl.oclc.org/ooxml/wordprocessingml/main/horzAnchor";

		#endregion // horzAnchor

		#region hRule

		public const String hRule = "http://purl.oclc.org/ooxml/wordprocessingml/main/hRule";

		#endregion // hRule

		#region hSpace

		public const String hSpace = "http://purl.oclc.org/ooxml/wordprocessingml/main/hSpace";

		#endregion // hSpace

		#region id

		/// <summary>
		/// id is a separate constant from numId, abstractNumId and styleId. Its value ends in "/id"
		/// alone.
		/// </summary>
		public const String id = "http://purl.oclc.org/ooxml/wordprocessingml/main/id";

		#endregion // id

		#region lastColumn

		public const String lastColumn = "http://purl.oclc.org/ooxml/wordprocessingml/main/lastColumn";

		#endregion // lastColumn

		#region lastRow

		public const String lastRow = "http://purl.oclc.org/ooxml/wordprocessingml/main/lastRow";

		#endregion // lastRow

		#region leader

		public const String leader = "http://purl.oclc.org/ooxml/wordprocessingml/main/leader";

		#endregion // leader

		#region left

		public const String left = "http://purl.oclc.org/ooxml/wordprocessingml/main/left";

		#endregion // left

		#region leftChars

		public const String leftChars = "http://purl.oclc.org/ooxml/wordprocessingml/main/leftChars";

		#endregion // leftChars

		#region leftFromText

		public const String leftFromText = "http://purl.oclc.org/ooxml/wordprocessingml/main/leftFromText";

		#endregion // leftFromText

		#region line

		/// <summary>
		/// line, lineRule and lines are three constants. line and lines differ only by the trailing
		/// s in both field name and value.
		/// </summary>
		public const String line = "http://purl.oclc.org/ooxml/wordprocessingml/main/line";

		#endregion // line

		#region lineRule

		public const String lineRule = "http://purl.oclc.org/ooxml/wordprocessingml/main/lineRule";

		#endregion // lineRule

		#region lines

		public const String lines = "http://purl.oclc.org/ooxml/wordprocessingml/main/lines";

		#endregion // lines

		#region noHBand

		public const String noHBand = "http://purl.oclc.org/ooxml/wordprocessingml/main/noHBand";

		#endregion // noHBand

		#region noVBand

		public const String noVBand = "http://purl.oclc.org/ooxml/wordprocessingml/main/noVBand";

		#endregion // noVBand

		#region null

		/// <summary>
		/// null is a C# keyword, so this field is _null. Its value is an ordinary non-null string
		/// ending in "/null" and must not be confused with a null reference.
		/// </summary>
		public const String _null = "http://purl.oclc.org/ooxml/wordprocessingml/main/null";

		#endregion // null

		#region pos

		public const String pos = "http://purl.oclc.org/ooxml/wordprocessingml/main/pos";

		#endregion // pos

		#region right

		public const String right = "http://purl.oclc.org/ooxml/wordprocessingml/main/right";

		#endregion // right

		#region rightChars

		public const String rightChars = "http://purl.oclc.org/ooxml/wordprocessingml/main/rightChars";

		#endregion // rightChars

		#region rightFromText

		public const String rightFromText = "http://purl.oclc.org/ooxml/wordprocessingml/main/rightFromText";

		#endregion // rightFromText

		#region rsidDel

		/// <summary>
		/// The six rsid constants differ only in their suffix. rsidR, rsidRDefault and rsidRPr
		/// share the rsidR start, so the full field name must be chosen with care.
		/// </summary>
		public const String rsidDel = "http://purl.oclc.org/ooxml/wordprocessingml/main/rsidDel";

		#endregion // rsidDel

		#region rsidP

		public const String rsidP = "http://purl.oclc.org/ooxml/wordprocessingml/main/rsidP";

		#endregion // rsidP

		#region rsidR

		public const String rsidR = "http://purl.oclc.org/ooxml/wordprocessingml/main/rsidR";

		#endregion // rsidR

		#region rsidRDefault

		public const String rsidRDefault = "http://purl.oclc.org/ooxml/wordprocessingml/main/rsidRDefault";

		#endregion // rsidRDefault

		#region rsidRPr

		public const String rsidRPr = "http://purl.oclc.org/ooxml/wordprocessingml/main/rsidRPr";

		#endregion // rsidRPr

		#region rsidTr

		public const String rsidTr = "http://purl.oclc.org/ooxml/wordprocessingml/main/rsidTr";

		#endregion // rsidTr

		#region space

		public const String space = "http://purl.oclc.org/ooxml/wordprocessingml/main/space";

		#endregion // space

		#region startChars

		public const String startChars = "http://purl.oclc.org/ooxml/wordprocessingml/main/startChars";

		#endregion // startChars

		#region styleId

		public const String styleId = "http://purl.oclc.org/ooxml/wordprocessingml/main/styleId";

		#endregion // styleId

		#region tblpX

		/// <summary>
		/// tblpX, tblpXSpec, tblpY and tblpYSpec pair each coordinate with a Spec form. Each Spec
		/// constant is its own literal, not derived from its base name.
		/// </summary>
		public const String tblpX = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblpX";

		#endregion // tblpX

		#region tblpXSpec

		public const String tblpXSpec = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblpXSpec";

		#endregion // tblpXSpec

		#region tblpY

		public const String tblpY = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblpY";

		#endregion // tblpY

		#region tblpYSpec

		public const String tblpYSpec = "http://purl.oclc.org/ooxml/wordprocessingml/main/tblpYSpec";

		#endregion // tblpYSpec

		#region tentative

		public const String tentative = "http://purl.oclc.org/ooxml/wordprocessingml/main/tentative";

		#endregion // tentative

		#region tgtFrame

		public const String tgtFrame = "http://purl.oclc.org/ooxml/wordprocessingml/main/tgtFrame";

		#endregion // tgtFrame

		#region themeColor

		/// <summary>
		/// themeColor, themeFill, themeFillShade, themeFillTint, themeShade and themeTint are six
		/// separate constants. themeShade and themeFillShade differ only by Fill in the middle.
		/// </summary>
		public const String themeColor = "http://purl.oclc.org/ooxml/wordprocessingml/main/themeColor";

		#endregion // themeColor

		#region themeFill

		public const String themeFill = "http://purl.oclc.org/ooxml/wordprocessingml/main/themeFill";

		#endregion // themeFill

		#region themeFillShade

		public const String themeFillShade = "http://purl.oclc.org/ooxml/wordprocessingml/main/themeFillShade";

		#endregion // themeFillShade

		#region themeFillTint

		public const String themeFillTint = "http://purl.oclc.org/ooxml/wordprocessingml/main/themeFillTint";

		#endregion // themeFillTint

		#region themeShade

		public const String themeShade = "http://purl.oclc.org/ooxml/wordprocessingml/main/themeShade";

		#endregion // themeShade

		#region themeTint

		public const String themeTint = "http://purl.oclc.org/ooxml/wordprocessingml/main/themeTint";

		#endregion // themeTint

		#region tooltip

		public const String tooltip = "http://purl.oclc.org/ooxml/wordprocessingml/main/tooltip";

		#endregion // tooltip

		#region topFromText

		public const String topFromText = "http://purl.oclc.org/ooxml/wordprocessingml/main/topFromText";

		#endregion // topFromText

		#region tplc

		public const String tplc = "http://purl.oclc.org/ooxml/wordprocessingml/main/tplc";

		#endregion // tplc

		#region type

		/// <summary>
		/// type is not a C# keyword, so unlike _object, _default and _null it needs no underscore.
		/// </summary>
		public const String type = "http://purl.oclc.org/ooxml/wordprocessingml/main/type";

		#endregion // type

		#region val

		public const String val = "http://purl.oclc.org/ooxml/wordprocessingml/main/val";

		#endregion // val

		#region vAnchor

		public const String vAnchor = "http://purl.oclc.org/ooxml/wordprocessingml/main/vAnchor";

		#endregion // vAnchor

		#region vertAnchor

		public const string vertAnchor = "http://purl.oclc.org/ooxml/wordprocessingml/main/vertAnchor";

		#endregion // vertAnchor

		#region vSpace

		public const String vSpace = "http://purl.oclc.org/ooxml/wordprocessingml/main/vSpace";

		#endregion // vSpace

		#region w

		/// <summary>
		/// The field w holds a full qualified name ending in "/w". It is not the namespace prefix,
		/// which NamespacePrefix returns from the separate _NamespacePrefix constant that happens
		/// to use the same letter.
		/// </summary>
		public const string w = "http://purl.oclc.org/ooxml/wordprocessingml/main/w";

		#endregion // w

		#region wrap

		public const String wrap = "http://purl.oclc.org/ooxml/wordprocessingml/main/wrap";

		#endregion // wrap

		#region x

		/// <summary>
		/// x and y are separate from xAlign and yAlign, and from tblpX and tblpY. Each value ends
		/// in exactly its own field name.
		/// </summary>
		public const String x = "http://purl.oclc.org/ooxml/wordprocessingml/main/x";

		#endregion // x

		#region xAlign

		public const String xAlign = "http://purl.oclc.org/ooxml/wordprocessingml/main/xAlign";

		#endregion // xAlign

		#region y

		public const String y = "http://purl.oclc.org/ooxml/wordprocessingml/main/y";

		#endregion // y

		#region yAlign

		public const String yAlign = "http://purl.oclc.org/ooxml/wordprocessingml/main/yAlign";

		#endregion // yAlign

		#region bidi

		/// <summary>
		/// From here to the end of the Attributes region the constants leave alphabetical order.
		/// Declaration order of const fields has no effect on their values or how they are used.
		/// </summary>
		public const string bidi = "http://purl.oclc.org/ooxml/wordprocessingml/main/bidi";

		#endregion // bidi

		#region color

		public const string color = "http://purl.oclc.org/ooxml/wordprocessingml/main/color";

		#endregion // color

		#region cs

		public const string cs = "http://purl.oclc.org/ooxml/wordprocessingml/main/cs";

		#endregion // cs

		#region end

		/// <summary>
		/// start and end here are string constants whose values end in "/start" and "/end". They
		/// are unrelated in type to the start and end enum members of ST_Jc and ST_JcTable used by
		/// the helpers below.
		/// </summary>
		public const string end = "http://purl.oclc.org/ooxml/wordprocessingml/main/end";

		#endregion // end

		#region ilvl

		public const string ilvl = "http://purl.oclc.org/ooxml/wordprocessingml/main/ilvl";

		#endregion // ilvl

		#region numId

		public const string numId = "http://purl.oclc.org/ooxml/wordprocessingml/main/numId";

		#endregion // numId

		#region shadow

		public const string shadow = "http://purl.oclc.org/ooxml/wordprocessingml/main/shadow";

		#endregion // shadow

		#region start

		public const string start = "http://purl.oclc.org/ooxml/wordprocessingml/main/start";

		#endregion // start

		#region sz

		/// <summary>
		/// sz is declared among the attributes while szCs sits among the elements. The region a
		/// constant is placed in does not change its value.
		/// </summary>
		public const string sz = "http://purl.oclc.org/ooxml/wordprocessingml/main/sz";

		#endregion // sz

		#endregion // Attributes

		#endregion // WordProcessingMLMain Members

		#region Utilities

		#region GetST_JcTableText

		/// <summary>
		/// Turns an ST_JcTable value into attribute text for the document's conformance class. Only
		/// start and end depend on conformance: under Transitional they become "left" and "right",
		/// otherwise the enum member name. Example: start with Conformance transitional returns
		/// "left", and with strict returns "start". Those two branches read
		/// partManager.DocumentManager, so a null partManager throws there; other values never
		/// touch it.
		/// </summary>
		private static string GetST_JcTableText(XmlPartManagerBase partManager, ST_JcTable value)
		{
			switch (value)
			{
				case ST_JcTable.start:
					// Conformance is compared with transitional only, so strict and any other
					// value take the enum-name path.
					return partManager.DocumentManager.Conformance == ST_ConformanceClass.transitional ? "left" : value.ToString();
                case ST_JcTable.end:
                    // Mirrors the start branch: end becomes "right" under Transitional and "end"
                    // otherwise. ParseST_JcTableText maps either spelling back to end.
                    return partManager.DocumentManager.Conformance == ST_ConformanceClass.transitional ? "right" : value.ToString();
                default:

                    // Values other than start and end, such as center, are written as their enum
                    // member name. ToString gives the name for a defined value and the number for
                    // an undefined one.
                    return value.ToString();
			}
		}

		#endregion // GetST_JcTableText

        #region ParseST_JcTableText

        /// <summary>
        /// Reads ST_JcTable attribute text back into the enum. It accepts both spellings of start
        /// and end whatever the document's conformance, so text written by GetST_JcTableText under
        /// either class round-trips. partManager is not read in the body. A C# string switch
        /// matches exactly and is case-sensitive, so "Left" or " left" returns defaultValue.
        /// </summary>
        private static ST_JcTable ParseST_JcTableText(string value, ST_JcTable defaultValue, XmlPartManagerBase partManager)
        {
            // Null and empty text both yield defaultValue without reaching the switch. A string of
            // spaces is not empty, so it goes through the switch, matches nothing and reaches the
            // last return.
            if (String.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            // Example: "right" returns end, "start" returns start and "center" returns center. Any
            // other text, such as "both", matches no case.
            switch (value)
            {
                case "center":
                    return ST_JcTable.center;
                // The Transitional spelling "left" and the Strict spelling "start" share one
                // result, ST_JcTable.start.
                case "left":
                case "start":
                    return ST_JcTable.start;
                // The Transitional spelling "right" and the Strict spelling "end" share one
                // result, ST_JcTable.end.
                case "right":
                case "end":
                    return ST_JcTable.end;
            }

            // Unmatched text raises no error; it yields the caller's default instead.
            return defaultValue;
        }

        #endregion // ParseST_JcTableText

		#region GetST_JcText

		/// <summary>
		/// Applies the same mapping as GetST_JcTableText to the ST_Jc enum: start becomes "left"
		/// and end becomes "right" only when the document manager reports Transitional conformance.
		/// The switch has no default label, so every other value leaves it and reaches the shared
		/// return below.
		/// </summary>
		private static string GetST_JcText(XmlPartManagerBase partManager, ST_Jc value)
		{
			switch (value)
			{
				case ST_Jc.start:
					// Example: ST_Jc.start under Transitional returns "left", and under Strict
					// returns "start". A null partManager throws only in this case and the end
					// case.
					return partManager.DocumentManager.Conformance == ST_ConformanceClass.transitional ? "left" : value.ToString();
                case ST_Jc.end:
                    // end takes the same conformance test and is written as "right" under
                    // Transitional.
                    return partManager.DocumentManager.Conformance == ST_ConformanceClass.transitional ? "right" : value.ToString();
			}

			// Every ST_Jc value other than start and end ends here and is written as its enum
			// member name.
			return value.ToString();
		}

		#endregion // GetST_JcText

		#endregion // Utilities
	}
}
