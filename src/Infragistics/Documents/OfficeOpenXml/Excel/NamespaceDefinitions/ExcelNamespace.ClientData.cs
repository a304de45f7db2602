/*
 * Reads and writes the x:ClientData element and its one-value children, reading through
 * partManager.XmlReadManager and writing through partManager.XmlWriteManager. Each Read method
 * works on whatever element the read manager currently holds, so it gives a meaningful result only
 * while the matching element's callback runs. It takes that element's trimmed text and handles it
 * in one of four ways: it keeps the text as a string, turns it into a flag, parses it as an Int32
 * with XmlConvert, or maps it to an enum value with a fallback. Each Write method opens its
 * element under _NamespacePrefix and puts at most its text inside it, or for ClientData its
 * ObjectType attribute, so the element is still open when the method returns.
 */
using System.Xml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	// The x:ClientData element of a legacy (VML) shape and its children (ECMA-376 Part 4, 2.4.1 to 2.4.65, the
	// spreadsheet data of a shape, a comment or a form control). Each child holds one value as its text; the Write
	// forms open the element and write the text, the caller ends the element. The flags are ST_TrueFalseBlank: an
	// empty element, "True" or "t" is true, "False" or "f" is false; Excel writes true as an empty element.
	internal sealed partial class ExcelNamespace
	{
		#region Element names

		/// <summary>
		/// Strict qualified names, made of the strict namespace followed by a slash and the local
		/// name, that the Write methods below pass to WriteStartElement as the element to open.
		/// </summary>
		public const string ClientData = StrictNamespace + "/ClientData";
		public const string Anchor_Element = StrictNamespace + "/Anchor";
		public const string AutoFill_Element = StrictNamespace + "/AutoFill";
		public const string AutoLine_Element = StrictNamespace + "/AutoLine";
		public const string AutoPict_Element = StrictNamespace + "/AutoPict";
		public const string CF_Element = StrictNamespace + "/CF";
		public const string Checked_Element = StrictNamespace + "/Checked";
		public const string ColHidden_Element = StrictNamespace + "/ColHidden";
		public const string Column_Element = StrictNamespace + "/Column";
		public const string DefaultSize_Element = StrictNamespace + "/DefaultSize";
		public const string DropLines_Element = StrictNamespace + "/DropLines";
		public const string DropStyle_Element = StrictNamespace + "/DropStyle";
		public const string Dx_Element = StrictNamespace + "/Dx";
		public const string FirstButton_Element = StrictNamespace + "/FirstButton";
		public const string FmlaLink_Element = StrictNamespace + "/FmlaLink";
		public const string FmlaMacro_Element = StrictNamespace + "/FmlaMacro";
		public const string FmlaRange_Element = StrictNamespace + "/FmlaRange";
		public const string Inc_Element = StrictNamespace + "/Inc";
		public const string LCT_Element = StrictNamespace + "/LCT";
		public const string MapOCX_Element = StrictNamespace + "/MapOCX";
		public const string Max_Element = StrictNamespace + "/Max";
		public const string Min_Element = StrictNamespace + "/Min";
		public const string MoveWithCells_Element = StrictNamespace + "/MoveWithCells";
		public const string NoThreeD_Element = StrictNamespace + "/NoThreeD";
		public const string Page_Element = StrictNamespace + "/Page";
		public const string PrintObject_Element = StrictNamespace + "/PrintObject";
		public const string Row_Element = StrictNamespace + "/Row";
		public const string RowHidden_Element = StrictNamespace + "/RowHidden";
		public const string Sel_Element = StrictNamespace + "/Sel";
		public const string SelType_Element = StrictNamespace + "/SelType";
		public const string SizeWithCells_Element = StrictNamespace + "/SizeWithCells";
		public const string TextHAlign_Element = StrictNamespace + "/TextHAlign";
		public const string TextVAlign_Element = StrictNamespace + "/TextVAlign";
		public const string Val_Element = StrictNamespace + "/Val";
		public const string Visible_Element = StrictNamespace + "/Visible";

		/// <summary>
		/// A plain attribute name with no namespace part. ReadClientDataElement compares it with
		/// each attribute's strict qualified name, and WriteClientDataElement writes it unchanged.
		/// </summary>
		private const string ObjectType_Attribute = "ObjectType";

		#endregion // Element names

		#region ClientData

		/// <summary>
		/// The kind of object the shape is (ObjectType, required); an unknown kind reads as a comment (Note).
		/// </summary>
		public static void ReadClientDataElement(XmlPartManagerBase partManager, out ST_ObjectType objectTypeValue)
		{
			// Note stays the result when no attribute matches ObjectType, for example on an
			// x:ClientData element that has no attributes at all.
			objectTypeValue = ST_ObjectType.Note;

			// CurrentElementAttributes returns an empty list when the read manager has no current
			// element, so the loop then does nothing and the result is Note.
			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case ObjectType_Attribute:
						// The value held so far is handed to ParseAttributeEnumValue as its
						// fallback.
						objectTypeValue = ParseAttributeEnumValue<ST_ObjectType>(xmlAttr.Value, objectTypeValue);
						break;

					// Any other attribute is passed over and leaves the result unchanged.
					default:
						break;
				}
			}
		}

		public static void WriteClientDataElement(XmlPartManagerBase partManager, ST_ObjectType objectTypeValue)
		{
			partManager.XmlWriteManager.WriteStartElement(ClientData, _NamespacePrefix);
			// The attribute has to follow the start tag directly, before any child element or text
			// is added, because XML attributes belong to the start tag.
			partManager.XmlWriteManager.WriteAttribute(ObjectType_Attribute, GetEnumAttributeString(objectTypeValue));
		}

		#endregion // ClientData

		#region Value helpers

		private static string ReadText(XmlPartManagerBase partManager)
		{
			// CurrentElementValue is null when the element has child elements and an empty string
			// when the element is empty; both become an empty string here. Trim then drops
			// surrounding whitespace such as line breaks, so "\n  3 \n" reads as "3".
			return (partManager.XmlReadManager.CurrentElementValue ?? string.Empty).Trim();
		}

		private static bool ReadTrueFalseBlank(XmlPartManagerBase partManager)
		{
			string text = ReadText(partManager);

			// Only False or f, in any letter case, gives false: FALSE and F read as false, while
			// an empty element, True, t and any other text such as yes read as true.
			return !(string.Equals(text, "False", System.StringComparison.OrdinalIgnoreCase) ||
				string.Equals(text, "f", System.StringComparison.OrdinalIgnoreCase));
		}

		private static void WriteText(XmlPartManagerBase partManager, string strictElementName, string value)
		{
			// The element is opened before its text is written, so the text lands inside this
			// element rather than its parent.
			partManager.XmlWriteManager.WriteStartElement(strictElementName, _NamespacePrefix);

			// A null value writes no text and leaves an empty element, which the flag writer
			// relies on to write true.
			if (value != null)
				partManager.XmlWriteManager.WriteValue(value);
		}

		private static void WriteTrueFalseBlank(XmlPartManagerBase partManager, string strictElementName, bool value)
		{
			// True passes null, so the element is written empty. False writes the text False,
			// which ReadTrueFalseBlank reads back as false.
			WriteText(partManager, strictElementName, value ? null : "False");
		}

		#endregion // Value helpers

		#region Anchor

		public static void ReadAnchorElement(XmlPartManagerBase partManager, out string value)
		{
			// The Anchor text is kept as the trimmed string and is neither split nor checked; an
			// Anchor element that has child elements yields an empty string.
			value = ReadText(partManager);
		}

		public static void WriteAnchorElement(XmlPartManagerBase partManager, string value)
		{
			// A null value writes Anchor as an empty element.
			WriteText(partManager, Anchor_Element, value);
		}

		#endregion // Anchor

		#region AutoFill

		public static void ReadAutoFillElement(XmlPartManagerBase partManager, out bool value)
		{
			// AutoFill reads as true unless its trimmed text is False or f.
			value = ReadTrueFalseBlank(partManager);
		}

		public static void WriteAutoFillElement(XmlPartManagerBase partManager, bool value)
		{
			WriteTrueFalseBlank(partManager, AutoFill_Element, value);
		}

		#endregion // AutoFill

		#region AutoLine

		public static void ReadAutoLineElement(XmlPartManagerBase partManager, out bool value)
		{
			value = ReadTrueFalseBlank(partManager);
		}

		public static void WriteAutoLineElement(XmlPartManagerBase partManager, bool value)
		{
			WriteTrueFalseBlank(partManager, AutoLine_Element, value);
		}

		#endregion // AutoLine

		#region AutoPict

		public static void ReadAutoPictElement(XmlPartManagerBase partManager, out bool value)
		{
			value = ReadTrueFalseBlank(partManager);
		}

		public static void WriteAutoPictElement(XmlPartManagerBase partManager, bool value)
		{
			WriteTrueFalseBlank(partManager, AutoPict_Element, value);
		}

		#endregion // AutoPict

		#region CF

		/// <summary>
		/// The text is trimmed before it is matched, so an element such as &lt;x:CF&gt; Pict
		/// &lt;/x:CF&gt; is matched as Pict.
		/// </summary>
		public static void ReadCFElement(XmlPartManagerBase partManager, out ST_CF value)
		{
			// Pict is the fallback handed to ParseAttributeEnumValue with the trimmed text, and
			// this includes the case of an empty element.
			value = ParseAttributeEnumValue<ST_CF>(ReadText(partManager), ST_CF.Pict);
		}

		public static void WriteCFElement(XmlPartManagerBase partManager, ST_CF value)
		{
			// The enum value is written as text through GetEnumAttributeString, the same
			// conversion that ClientData uses for its ObjectType attribute.
			WriteText(partManager, CF_Element, GetEnumAttributeString(value));
		}

		#endregion // CF

		#region Checked

		public static void ReadCheckedElement(XmlPartManagerBase partManager, out int value)
		{
			// XmlConvert.ToInt32 throws FormatException for an empty element or for text that is
			// not an integer, and OverflowException outside the Int32 range; no default is
			// applied.
			value = XmlConvert.ToInt32(ReadText(partManager));
		}

		public static void WriteCheckedElement(XmlPartManagerBase partManager, int value)
		{
			// XmlConvert.ToString writes culture-independent digits with no group separators, so
			// -5 is written as -5 and 1000 as 1000.
			WriteText(partManager, Checked_Element, XmlConvert.ToString(value));
		}

		#endregion // Checked

		#region ColHidden

		public static void ReadColHiddenElement(XmlPartManagerBase partManager, out bool value)
		{
			// An empty ColHidden element reads as true, the same as every other flag here.
			value = ReadTrueFalseBlank(partManager);
		}

		public static void WriteColHiddenElement(XmlPartManagerBase partManager, bool value)
		{
			WriteTrueFalseBlank(partManager, ColHidden_Element, value);
		}

		#endregion // ColHidden

		#region Column

		public static void ReadColumnElement(XmlPartManagerBase partManager, out int value)
		{
			// Column text such as " 3 " reads as 3, because the surrounding whitespace is trimmed
			// before ToInt32 sees it.
			value = XmlConvert.ToInt32(ReadText(partManager));
		}

		public static void WriteColumnElement(XmlPartManagerBase partManager, int value)
		{
			WriteText(partManager, Column_Element, XmlConvert.ToString(value));
		}

		#endregion // Column

		#region DefaultSize

		public static void ReadDefaultSizeElement(XmlPartManagerBase partManager, out bool value)
		{
			// DefaultSize follows the same flag rules, so the text f gives false.
			value = ReadTrueFalseBlank(partManager);
		}

		public static void WriteDefaultSizeElement(XmlPartManagerBase partManager, bool value)
		{
			WriteTrueFalseBlank(partManager, DefaultSize_Element, value);
		}

		#endregion // DefaultSize

		#region DropLines

		public static void ReadDropLinesElement(XmlPartManagerBase partManager, out int value)
		{
			// Like every integer child, an empty DropLines element throws instead of reading as
			// zero.
			value = XmlConvert.ToInt32(ReadText(partManager));
		}

		public static void WriteDropLinesElement(XmlPartManagerBase partManager, int value)
		{
			WriteText(partManager, DropLines_Element, XmlConvert.ToString(value));
		}

		#endregion // DropLines

		#region DropStyle

		public static void ReadDropStyleElement(XmlPartManagerBase partManager, out string value)
		{
			// The DropStyle text is returned trimmed and is not matched against any list of
			// allowed values.
			value = ReadText(partManager);
		}

		public static void WriteDropStyleElement(XmlPartManagerBase partManager, string value)
		{
			WriteText(partManager, DropStyle_Element, value);
		}

		#endregion // DropStyle

		#region Dx

		public static void ReadDxElement(XmlPartManagerBase partManager, out int value)
		{
			// A Dx value such as -12 is parsed with its sign; text with a decimal point, such as
			// 1.5, throws.
			value = XmlConvert.ToInt32(ReadText(partManager));
		}

		public static void WriteDxElement(XmlPartManagerBase partManager, int value)
		{
			WriteText(partManager, Dx_Element, XmlConvert.ToString(value));
		}

		#endregion // Dx

		#region FirstButton

		public static void ReadFirstButtonElement(XmlPartManagerBase partManager, out bool value)
		{
			// FirstButton reads as true unless its text is False or f.
			value = ReadTrueFalseBlank(partManager);
		}

		public static void WriteFirstButtonElement(XmlPartManagerBase partManager, bool value)
		{
			WriteTrueFalseBlank(partManager, FirstButton_Element, value);
		}

		#endregion // FirstButton

		#region FmlaLink

		public static void ReadFmlaLinkElement(XmlPartManagerBase partManager, out string value)
		{
			// The formula text is returned trimmed but is otherwise neither parsed nor checked.
			value = ReadText(partManager);
		}

		public static void WriteFmlaLinkElement(XmlPartManagerBase partManager, string value)
		{
			// A null value writes an empty FmlaLink element, while any other string is written as
			// the element's text.
			WriteText(partManager, FmlaLink_Element, value);
		}

		#endregion // FmlaLink

		#region FmlaMacro

		public static void ReadFmlaMacroElement(XmlPartManagerBase partManager, out string value)
		{
			// The FmlaMacro text is returned trimmed, exactly as it stands in the element.
			value = ReadText(partManager);
		}

		public static void WriteFmlaMacroElement(XmlPartManagerBase partManager, string value)
		{
			WriteText(partManager, FmlaMacro_Element, value);
		}

		#endregion // FmlaMacro

		#region FmlaRange

		public static void ReadFmlaRangeElement(XmlPartManagerBase partManager, out string value)
		{
			// The FmlaRange text is returned trimmed and is neither parsed nor checked.
			value = ReadText(partManager);
		}

		public static void WriteFmlaRangeElement(XmlPartManagerBase partManager, string value)
		{
			WriteText(partManager, FmlaRange_Element, value);
		}

		#endregion // FmlaRange

		#region Inc

		public static void ReadIncElement(XmlPartManagerBase partManager, out int value)
		{
			// The Inc text is parsed as an Int32; text that is not an integer throws.
			value = XmlConvert.ToInt32(ReadText(partManager));
		}

		public static void WriteIncElement(XmlPartManagerBase partManager, int value)
		{
			WriteText(partManager, Inc_Element, XmlConvert.ToString(value));
		}

		#endregion // Inc

		#region LCT

		public static void ReadLCTElement(XmlPartManagerBase partManager, out string value)
		{
			// The LCT text is kept as the trimmed string.
			value = ReadText(partManager);
		}

		public static void WriteLCTElement(XmlPartManagerBase partManager, string value)
		{
			WriteText(partManager, LCT_Element, value);
		}

		#endregion // LCT

		#region MapOCX

		public static void ReadMapOCXElement(XmlPartManagerBase partManager, out bool value)
		{
			// MapOCX reads as false only for the text False or f.
			value = ReadTrueFalseBlank(partManager);
		}

		public static void WriteMapOCXElement(XmlPartManagerBase partManager, bool value)
		{
			WriteTrueFalseBlank(partManager, MapOCX_Element, value);
		}

		#endregion // MapOCX

		#region Max

		public static void ReadMaxElement(XmlPartManagerBase partManager, out int value)
		{
			// Max is parsed with XmlConvert.ToInt32, so text above 2147483647 throws
			// OverflowException.
			value = XmlConvert.ToInt32(ReadText(partManager));
		}

		public static void WriteMaxElement(XmlPartManagerBase partManager, int value)
		{
			WriteText(partManager, Max_Element, XmlConvert.ToString(value));
		}

		#endregion // Max

		#region Min

		public static void ReadMinElement(XmlPartManagerBase partManager, out int value)
		{
			// Min is read independently of Max, with the same parsing rules.
			value = XmlConvert.ToInt32(ReadText(partManager));
		}

		public static void WriteMinElement(XmlPartManagerBase partManager, int value)
		{
			WriteText(partManager, Min_Element, XmlConvert.ToString(value));
		}

		#endregion // Min

		#region MoveWithCells

		public static void ReadMoveWithCellsElement(XmlPartManagerBase partManager, out bool value)
		{
			// An empty MoveWithCells element reads as true.
			value = ReadTrueFalseBlank(partManager);
		}

		public static void WriteMoveWithCellsElement(XmlPartManagerBase partManager, bool value)
		{
			WriteTrueFalseBlank(partManager, MoveWithCells_Element, value);
		}

		#endregion // MoveWithCells

		#region NoThreeD

		public static void ReadNoThreeDElement(XmlPartManagerBase partManager, out bool value)
		{
			// NoThreeD reads as true unless its text is False or f.
			value = ReadTrueFalseBlank(partManager);
		}

		public static void WriteNoThreeDElement(XmlPartManagerBase partManager, bool value)
		{
			WriteTrueFalseBlank(partManager, NoThreeD_Element, value);
		}

		#endregion // NoThreeD

		#region Page

		public static void ReadPageElement(XmlPartManagerBase partManager, out int value)
		{
			// The Page text is parsed as an Int32 after trimming.
			value = XmlConvert.ToInt32(ReadText(partManager));
		}

		public static void WritePageElement(XmlPartManagerBase partManager, int value)
		{
			WriteText(partManager, Page_Element, XmlConvert.ToString(value));
		}

		#endregion // Page

		#region PrintObject

		public static void ReadPrintObjectElement(XmlPartManagerBase partManager, out bool value)
		{
			// An empty PrintObject element reads as true; the text False reads as false.
			value = ReadTrueFalseBlank(partManager);
		}

		public static void WritePrintObjectElement(XmlPartManagerBase partManager, bool value)
		{
			WriteTrueFalseBlank(partManager, PrintObject_Element, value);
		}

		#endregion // PrintObject

		#region Row

		public static void ReadRowElement(XmlPartManagerBase partManager, out int value)
		{
			// The Row text is parsed as an Int32, and an empty Row element throws.
			value = XmlConvert.ToInt32(ReadText(partManager));
		}

		public static void WriteRowElement(XmlPartManagerBase partManager, int value)
		{
			WriteText(partManager, Row_Element, XmlConvert.ToString(value));
		}

		#endregion // Row

		#region RowHidden

		public static void ReadRowHiddenElement(XmlPartManagerBase partManager, out bool value)
		{
			// RowHidden follows the same flag rules as ColHidden.
			value = ReadTrueFalseBlank(partManager);
		}

		public static void WriteRowHiddenElement(XmlPartManagerBase partManager, bool value)
		{
			WriteTrueFalseBlank(partManager, RowHidden_Element, value);
		}

		#endregion // RowHidden

		#region Sel

		public static void ReadSelElement(XmlPartManagerBase partManager, out int value)
		{
			// The Sel text is parsed as an Int32 after trimming.
			value = XmlConvert.ToInt32(ReadText(partManager));
		}

		public static void WriteSelElement(XmlPartManagerBase partManager, int value)
		{
			WriteText(partManager, Sel_Element, XmlConvert.ToString(value));
		}

		#endregion // Sel

		#region SelType

		public static void ReadSelTypeElement(XmlPartManagerBase partManager, out string value)
		{
			// The SelType text is kept as the trimmed string and is not checked.
			value = ReadText(partManager);
		}

		public static void WriteSelTypeElement(XmlPartManagerBase partManager, string value)
		{
			WriteText(partManager, SelType_Element, value);
		}

		#endregion // SelType

		#region SizeWithCells

		public static void ReadSizeWithCellsElement(XmlPartManagerBase partManager, out bool value)
		{
			// An empty SizeWithCells element reads as true.
			value = ReadTrueFalseBlank(partManager);
		}

		public static void WriteSizeWithCellsElement(XmlPartManagerBase partManager, bool value)
		{
			WriteTrueFalseBlank(partManager, SizeWithCells_Element, value);
		}

		#endregion // SizeWithCells

		#region TextHAlign

		public static void ReadTextHAlignElement(XmlPartManagerBase partManager, out string value)
		{
			// The TextHAlign text is returned trimmed and is not converted to an enum value.
			value = ReadText(partManager);
		}

		public static void WriteTextHAlignElement(XmlPartManagerBase partManager, string value)
		{
			WriteText(partManager, TextHAlign_Element, value);
		}

		#endregion // TextHAlign

		#region TextVAlign

		public static void ReadTextVAlignElement(XmlPartManagerBase partManager, out string value)
		{
			// The TextVAlign text is returned trimmed, in the same way as TextHAlign.
			value = ReadText(partManager);
		}

		public static void WriteTextVAlignElement(XmlPartManagerBase partManager, string value)
		{
			WriteText(partManager, TextVAlign_Element, value);
		}

		#endregion // TextVAlign

		#region Val

		public static void ReadValElement(XmlPartManagerBase partManager, out int value)
		{
			// The Val text is parsed as an Int32; an empty Val element throws.
			value = XmlConvert.ToInt32(ReadText(partManager));
		}

		public static void WriteValElement(XmlPartManagerBase partManager, int value)
		{
			WriteText(partManager, Val_Element, XmlConvert.ToString(value));
		}

		#endregion // Val

		#region Visible

		public static void ReadVisibleElement(XmlPartManagerBase partManager, out bool value)
		{
			// Visible reads as true unless its text is False or f, in any letter case.
			value = ReadTrueFalseBlank(partManager);
		}

		public static void WriteVisibleElement(XmlPartManagerBase partManager, bool value)
		{
			// False writes <x:Visible>False</x:Visible>, and true writes an empty element.
			WriteTrueFalseBlank(partManager, Visible_Element, value);
		}

		#endregion // Visible
	}
}
