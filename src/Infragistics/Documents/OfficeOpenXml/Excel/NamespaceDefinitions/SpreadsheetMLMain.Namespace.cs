/*
 * Holds the SpreadsheetML main namespace as one shared instance. It carries a prefix, a strict and
 * a transitional URI, element names built on the strict URI, and unqualified attribute names. It
 * also holds private helpers for element forms that several SpreadsheetML elements share. The
 * helpers work on the current element of the part manager's reader or writer. A Read helper starts
 * from the schema default, scans CurrentElementAttributes and keeps the value of any attribute
 * whose strict qualified name matches. A Write helper starts the element and adds an attribute
 * only when its value differs from that default, and GetNamespaceUri picks which URI a file of a
 * given conformance class uses.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	/// <summary>
	/// The SpreadsheetML main namespace (ECMA-376 Part 1, 18): its prefix and its URI in each
	/// conformance class.
	/// </summary>
	internal sealed partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
	{
		/// <summary>
		/// Every element-name constant is built on this URI, and names are compared in their strict
		/// form whatever conformance class a file uses. The transitional URI below is handed out
		/// only through GetNamespaceUri.
		/// </summary>
		public const string StrictNamespace = "http://purl.oclc.org/ooxml/spreadsheetml/main";
		public const string TransitionalNamespace = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
		/// <summary>
		/// Returned by NamespacePrefix; being a const, it can also be read by other code in the
		/// assembly without going through Instance.
		/// </summary>
		internal const string _NamespacePrefix = "x";

		/// <summary>
		/// The one shared instance, which code hands out wherever this namespace definition is
		/// needed; the private constructor below keeps any other instance from being made.
		/// </summary>
		public static readonly SpreadsheetMLMain Instance = new SpreadsheetMLMain();

		private SpreadsheetMLMain()
		{
		}

		#region Element names
		/// <summary>
		/// Each element name is the strict URI, a slash and the local name, joined at compile time
		/// because both parts are constants; for example fill is the strict URI followed by /fill.
		/// _is holds the local name is.
		/// </summary>
		public const string _is = StrictNamespace + "/is";
		public const string fileVersion = StrictNamespace + "/fileVersion";
		public const string fill = StrictNamespace + "/fill";
		public const string fills = StrictNamespace + "/fills";
		public const string filter = StrictNamespace + "/filter";
		public const string filterColumn = StrictNamespace + "/filterColumn";
		public const string filters = StrictNamespace + "/filters";
		public const string firstFooter = StrictNamespace + "/firstFooter";
		public const string firstHeader = StrictNamespace + "/firstHeader";
		public const string font = StrictNamespace + "/font";
		public const string fonts = StrictNamespace + "/fonts";
		public const string formula = StrictNamespace + "/formula";
		public const string formula1 = StrictNamespace + "/formula1";
		public const string formula2 = StrictNamespace + "/formula2";
		public const string gradientFill = StrictNamespace + "/gradientFill";
		public const string headerFooter = StrictNamespace + "/headerFooter";
		public const string horizontal = StrictNamespace + "/horizontal";
		public const string hyperlink = StrictNamespace + "/hyperlink";
		public const string hyperlinks = StrictNamespace + "/hyperlinks";
		public const string i = StrictNamespace + "/i";
		public const string iconFilter = StrictNamespace + "/iconFilter";
		public const string indexedColors = StrictNamespace + "/indexedColors";
		public const string left = StrictNamespace + "/left";
		public const string legacyDrawing = StrictNamespace + "/legacyDrawing";
		public const string legacyDrawingHF = StrictNamespace + "/legacyDrawingHF";
		public const string mergeCell = StrictNamespace + "/mergeCell";
		public const string mergeCells = StrictNamespace + "/mergeCells";
		public const string name = StrictNamespace + "/name";
		public const string numFmt = StrictNamespace + "/numFmt";
		public const string numFmts = StrictNamespace + "/numFmts";
		public const string oddFooter = StrictNamespace + "/oddFooter";
		public const string oddHeader = StrictNamespace + "/oddHeader";
		public const string oleItem = StrictNamespace + "/oleItem";
		public const string oleItems = StrictNamespace + "/oleItems";
		public const string oleLink = StrictNamespace + "/oleLink";
		public const string outline = StrictNamespace + "/outline";
		public const string outlinePr = StrictNamespace + "/outlinePr";
		public const string t = StrictNamespace + "/t";
		public const string tablePart = StrictNamespace + "/tablePart";
		public const string tableParts = StrictNamespace + "/tableParts";
		public const string tableStyle = StrictNamespace + "/tableStyle";
		public const string tableStyleElement = StrictNamespace + "/tableStyleElement";
		public const string tableStyleInfo = StrictNamespace + "/tableStyleInfo";
		public const string tableStyles = StrictNamespace + "/tableStyles";
		public const string text = StrictNamespace + "/text";
		public const string top = StrictNamespace + "/top";
		public const string top10 = StrictNamespace + "/top10";
		public const string totalsRowFormula = StrictNamespace + "/totalsRowFormula";
		public const string u = StrictNamespace + "/u";
		public const string v = StrictNamespace + "/v";
		public const string vertAlign = StrictNamespace + "/vertAlign";
		public const string vertical = StrictNamespace + "/vertical";
		public const string workbook = StrictNamespace + "/workbook";
		#endregion // Element names

		#region Attribute names
		/// <summary>
		/// Attribute names are bare local names with no namespace part. They are private, so only
		/// code of this partial class can use them, and the helpers below compare them against the
		/// strict qualified name of each attribute.
		/// </summary>
		private const string advise_Attribute = "advise";
		private const string alignWithMargins_Attribute = "alignWithMargins";
		private const string appName_Attribute = "appName";
		private const string applyStyles_Attribute = "applyStyles";
		private const string blank_Attribute = "blank";
		private const string bottom_Attribute = "bottom";
		private const string calendarType_Attribute = "calendarType";
		private const string codeName_Attribute = "codeName";
		private const string colId_Attribute = "colId";
		private const string conformance_Attribute = "conformance";
		private const string count_Attribute = "count";
		private const string custom_Attribute = "custom";
		private const string defaultPivotStyle_Attribute = "defaultPivotStyle";
		private const string defaultTableStyle_Attribute = "defaultTableStyle";
		private const string degree_Attribute = "degree";
		private const string differentFirst_Attribute = "differentFirst";
		private const string differentOddEven_Attribute = "differentOddEven";
		private const string display_Attribute = "display";
		private const string dxfId_Attribute = "dxfId";
		private const string filterVal_Attribute = "filterVal";
		private const string footer_Attribute = "footer";
		private const string formatCode_Attribute = "formatCode";
		private const string header_Attribute = "header";
		private const string hiddenButton_Attribute = "hiddenButton";
		private const string iconId_Attribute = "iconId";
		private const string iconSet_Attribute = "iconSet";
		private const string icon_Attribute = "icon";
		private const string lastEdited_Attribute = "lastEdited";
		private const string left_Attribute = "left";
		private const string location_Attribute = "location";
		private const string lowestEdited_Attribute = "lowestEdited";
		private const string name_Attribute = "name";
		private const string numFmtId_Attribute = "numFmtId";
		private const string percent_Attribute = "percent";
		private const string pivot_Attribute = "pivot";
		private const string preferPic_Attribute = "preferPic";
		private const string progId_Attribute = "progId";
		private const string ref_Attribute = "ref";
		private const string reverse_Attribute = "reverse";
		private const string right_Attribute = "right";
		private const string rupBuild_Attribute = "rupBuild";
		private const string scaleWithDoc_Attribute = "scaleWithDoc";
		private const string showButton_Attribute = "showButton";
		private const string showColumnStripes_Attribute = "showColumnStripes";
		private const string showFirstColumn_Attribute = "showFirstColumn";
		private const string showLastColumn_Attribute = "showLastColumn";
		private const string showOutlineSymbols_Attribute = "showOutlineSymbols";
		private const string showRowStripes_Attribute = "showRowStripes";
		private const string showValue_Attribute = "showValue";
		private const string size_Attribute = "size";
		private const string summaryBelow_Attribute = "summaryBelow";
		private const string summaryRight_Attribute = "summaryRight";
		private const string table_Attribute = "table";
		private const string tooltip_Attribute = "tooltip";
		private const string top_Attribute = "top";
		private const string type_Attribute = "type";
		private const string val_Attribute = "val";
		private const string style_Attribute = "style";
		private const string array_Attribute = "array";
		#endregion // Attribute names

		#region Shared element forms

		/// <summary>
		/// An element of type CT_BooleanProperty: its val attribute, true when absent.
		/// </summary>
		private static void ReadCT_BooleanPropertyElement(XmlPartManagerBase partManager, string strictElementName, out bool valValue)
		{
			// Starting at true means an element with no val attribute, such as a bare flag
			// element, reads as true; the writer below relies on that same default.
			valValue = true;
			// Every attribute of the current element is checked, and if more than one matches val,
			// the last one read wins.
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeName = attribute.AttributeName;
				if (attributeName.GetStrictQualifiedName(partManager.DocumentManager) == val_Attribute)
					valValue = ST_OnOff.ParseBool(attribute.Value);
			}
		}

		/// <summary>
		/// Starts an element of type CT_BooleanProperty; val is written only when false.
		/// </summary>
		private static void WriteCT_BooleanPropertyElement(XmlPartManagerBase partManager, string strictElementName, bool valValue)
		{
			// Only the start tag is written here; the element is left open for the caller to end.
			partManager.XmlWriteManager.WriteStartElement(strictElementName, null);
			// Only false needs writing: an omitted val reads back as true in the reader above, so
			// true round-trips with no attribute at all.
			if (valValue == false)
				partManager.XmlWriteManager.WriteAttribute(val_Attribute, ST_OnOff.ToString(false));
		}

		/// <summary>
		/// An element of type CT_BorderPr: its style attribute, none when absent.
		/// </summary>
		private static void ReadCT_BorderPrElement(XmlPartManagerBase partManager, string strictElementName, out ST_BorderStyle styleValue)
		{
			// none is both the value for an absent style and the fallback handed to
			// ParseAttributeEnumValue along with the attribute text.
			styleValue = ST_BorderStyle.none;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeName = attribute.AttributeName;
				if (attributeName.GetStrictQualifiedName(partManager.DocumentManager) == style_Attribute)
					styleValue = ParseAttributeEnumValue(attribute.Value, ST_BorderStyle.none);
			}
		}

		/// <summary>
		/// Starts an element of type CT_BorderPr; style is written only when it is not none.
		/// </summary>
		private static void WriteCT_BorderPrElement(XmlPartManagerBase partManager, string strictElementName, ST_BorderStyle styleValue)
		{
			partManager.XmlWriteManager.WriteStartElement(strictElementName, null);
			// Skipping none keeps the pair symmetric, since an omitted style reads back as none;
			// any other style is written under its enum attribute name.
			if (styleValue != ST_BorderStyle.none)
				partManager.XmlWriteManager.WriteAttribute(style_Attribute, GetEnumAttributeString(styleValue));
		}

		/// <summary>
		/// The formula text of an element of type ST_Formula.
		/// </summary>
		private static void ReadCT_FormulaElement(XmlPartManagerBase partManager, string strictElementName, out string value)
		{
			// Only the element text is taken as the formula; no attribute of this element is
			// looked at.
			ReadXmlStringElement(partManager, strictElementName, out value, PreserveSpaceMode.None);
		}

		private static void WriteCT_FormulaElement(XmlPartManagerBase partManager, string strictElementName, string value)
		{
			// The null passed before the value is the slot the table-formula writer uses for its
			// optional array attribute, so a plain formula goes out as text with no attributes.
			WriteXmlStringElement(partManager, strictElementName, null, value, null, PreserveSpaceMode.None);
		}

		/// <summary>
		/// An element of type CT_TableFormula: its formula text and its array attribute (false when absent).
		/// </summary>
		private static void ReadCT_TableFormulaElement(XmlPartManagerBase partManager, string strictElementName, out string value, out bool arrayValue)
		{
			// array starts false and only a matching attribute changes it. The attributes are read
			// from the current element first, and the formula text after them.
			arrayValue = false;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeName = attribute.AttributeName;
				if (attributeName.GetStrictQualifiedName(partManager.DocumentManager) == array_Attribute)
					arrayValue = ST_OnOff.ParseBool(attribute.Value);
			}

			ReadXmlStringElement(partManager, strictElementName, out value, PreserveSpaceMode.None);
		}

		private static void WriteCT_TableFormulaElement(XmlPartManagerBase partManager, string strictElementName, string value, bool arrayValue)
		{
			// A null AttributeValue means no attribute is written, so array appears only when
			// true, matching the false the reader assumes when it is absent. For example,
			// arrayValue true adds array set through ST_OnOff.ToString(true), while false adds
			// nothing.
			AttributeValue? array = null;
			if (arrayValue)
				array = new AttributeValue(null, null, array_Attribute, ST_OnOff.ToString(true));

			WriteXmlStringElement(partManager, strictElementName, null, value, array, PreserveSpaceMode.None);
		}

		/// <summary>
		/// The name an enumeration value is written with.
		/// </summary>
		private static string EnumValueString<T>(T value) where T : struct
		{
			// Passes straight through to GetEnumAttributeString; the where clause limits T to
			// value types such as the ST_ enums used here.
			return GetEnumAttributeString(value);
		}

		#endregion // Shared element forms

		/// <summary>
		/// Always the same prefix, whatever conformance class is being written.
		/// </summary>
		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}

		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			// Only the strict class gets the strict URI; any other value of ST_ConformanceClass
			// gets the transitional one.
			return conformance == ST_ConformanceClass.strict ? StrictNamespace : TransitionalNamespace;
		}
	}
}
