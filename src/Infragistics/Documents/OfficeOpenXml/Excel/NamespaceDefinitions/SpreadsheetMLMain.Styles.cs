/*
 * Moves the attribute values of styles-part and rich-text elements between the XML and plain .NET
 * values, through the part manager's XmlReadManager and XmlWriteManager. Each Read method walks
 * the attributes of the element the reader is on, matches each by the name GetStrictAttributeName
 * returns, and parses it with the invariant culture. Names it does not know are skipped, and each
 * output starts at the value that stands for an absent attribute. Most Write methods start the
 * element by one of the name constants and emit only the attributes that differ from that absent
 * value. Nullable outputs keep an explicit false or 0 apart from an attribute that was never
 * there, and color, boolean-property and border-side elements each share one helper that takes the
 * element name.
 */
using System.Globalization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	/// <summary>
	/// The SpreadsheetML elements of the styles part and of rich text runs (ECMA-376 Part 1, 18.8 and
	/// 18.4): cell formats, alignment, protection, cell styles, borders, pattern fills, colors and the
	/// font properties. Read methods give the schema default for an absent attribute; Write methods
	/// start the element, write the attributes that differ from their defaults, and leave the element
	/// open for the caller to end.
	/// </summary>
	internal sealed partial class SpreadsheetMLMain
	{
		/// <summary>
		/// Each constant is the strict namespace, a slash and the local element name, the form
		/// WriteStartElement is given throughout this class; most Write methods below start their
		/// element by one of these.
		/// </summary>
		public const string xf = StrictNamespace + "/xf";
		public const string alignment = StrictNamespace + "/alignment";
		public const string protection = StrictNamespace + "/protection";
		public const string cellStyle = StrictNamespace + "/cellStyle";
		public const string cellStyles = StrictNamespace + "/cellStyles";
		public const string cellXfs = StrictNamespace + "/cellXfs";
		public const string cellStyleXfs = StrictNamespace + "/cellStyleXfs";
		public const string borders = StrictNamespace + "/borders";
		public const string dxfs = StrictNamespace + "/dxfs";
		public const string border = StrictNamespace + "/border";
		public const string patternFill = StrictNamespace + "/patternFill";
		public const string color = StrictNamespace + "/color";
		public const string fgColor = StrictNamespace + "/fgColor";
		public const string bgColor = StrictNamespace + "/bgColor";
		public const string tabColor = StrictNamespace + "/tabColor";
		public const string rgbColor = StrictNamespace + "/rgbColor";
		public const string b = StrictNamespace + "/b";
		public const string strike = StrictNamespace + "/strike";
		public const string sz = StrictNamespace + "/sz";
		public const string family = StrictNamespace + "/family";
		public const string scheme = StrictNamespace + "/scheme";
		public const string rFont = StrictNamespace + "/rFont";
		public const string bottom = StrictNamespace + "/bottom";
		public const string right = StrictNamespace + "/right";
		public const string diagonal = StrictNamespace + "/diagonal";
		public const string styleSheet = StrictNamespace + "/styleSheet";
		public const string colors = StrictNamespace + "/colors";
		public const string r = StrictNamespace + "/r";
		public const string rPr = StrictNamespace + "/rPr";
		public const string dxf = StrictNamespace + "/dxf";

		/// <summary>
		/// styleSheet goes through WriteRootElement instead of a plain WriteStartElement, so it has
		/// to be called before any other element of the part is written.
		/// </summary>
		public static void WriteStyleSheetElement(XmlPartManagerBase partManager)
		{
			WriteRootElement(partManager, styleSheet);
		}

		/// <summary>
		/// colors, r and rPr carry no attributes here, so these three methods only open the
		/// element; the caller writes the children and ends it.
		/// </summary>
		public static void WriteColorsElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(colors, null);
		}

		public static void WriteRElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(r, null);
		}

		public static void WriteRPrElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(rPr, null);
		}

		/// <summary>
		/// Starts a differential format element (dxf, or the x14 form) by its strict name.
		/// </summary>
		public static void WriteDxfElement(XmlPartManagerBase partManager, string strictElementName)
		{
			// The name is handed straight to WriteStartElement, so it must already be in the
			// strict form of the constants above, for example dxf.
			partManager.XmlWriteManager.WriteStartElement(strictElementName, null);
		}

		/// <summary>
		/// A cell format (CT_Xf, ECMA-376 Part 1, 18.8.45).
		/// </summary>
		public static void ReadXfElement(XmlPartManagerBase partManager, out uint? numFmtIdValue, out uint? fontIdValue, out uint? fillIdValue, out uint? borderIdValue, out uint? xfIdValue, out bool quotePrefixValue, out bool pivotButtonValue, out bool? applyNumberFormatValue, out bool? applyFontValue, out bool? applyFillValue, out bool? applyBorderValue, out bool? applyAlignmentValue, out bool? applyProtectionValue)
		{
			// Every output starts at its absent value: an xf with no attributes yields five null
			// ids, false for quotePrefix and pivotButton, and null for all six apply flags.
			numFmtIdValue = null;
			fontIdValue = null;
			fillIdValue = null;
			borderIdValue = null;
			xfIdValue = null;
			quotePrefixValue = false;
			pivotButtonValue = false;
			applyNumberFormatValue = null;
			applyFontValue = null;
			applyFillValue = null;
			applyBorderValue = null;
			applyAlignmentValue = null;
			applyProtectionValue = null;

			// Attributes matching no case are skipped without error; if two attributes map to the
			// same strict name, the later one overwrites the earlier.
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					// uint.Parse with NumberStyles.Integer allows surrounding white space and a
					// sign, so "+3" gives 3, while "-1" throws OverflowException and "1.0" throws
					// FormatException; nothing in this method catches them.
					case "numFmtId":
						numFmtIdValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "fontId":
						fontIdValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "fillId":
						fillIdValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "borderId":
						borderIdValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "xfId":
						xfIdValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "quotePrefix":
						// quotePrefix and pivotButton are plain bools because the writer emits
						// them only when true; a stored quotePrefix="0" reads as false and is
						// dropped on the next write with the same meaning.
						quotePrefixValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "pivotButton":
						pivotButtonValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					// The apply flags are nullable so that an explicit applyFont="0" reads as
					// false and is written back, while an absent one stays null and stays absent.
					case "applyNumberFormat":
						applyNumberFormatValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "applyFont":
						applyFontValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "applyFill":
						applyFillValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "applyBorder":
						applyBorderValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "applyAlignment":
						applyAlignmentValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "applyProtection":
						applyProtectionValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteXfElement(XmlPartManagerBase partManager, uint? numFmtIdValue, uint? fontIdValue, uint? fillIdValue, uint? borderIdValue, uint? xfIdValue, bool quotePrefixValue, bool pivotButtonValue, bool? applyNumberFormatValue, bool? applyFontValue, bool? applyFillValue, bool? applyBorderValue, bool? applyAlignmentValue, bool? applyProtectionValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			// Attributes go out in the same order as the read switch; each nullable is written
			// whenever it has a value, 0 and false included, and the two plain bools only when
			// true.
			writeManager.WriteStartElement(xf, null);
			if (numFmtIdValue != null)
				writeManager.WriteAttribute("numFmtId", numFmtIdValue.Value.ToString(CultureInfo.InvariantCulture));
			if (fontIdValue != null)
				writeManager.WriteAttribute("fontId", fontIdValue.Value.ToString(CultureInfo.InvariantCulture));
			if (fillIdValue != null)
				writeManager.WriteAttribute("fillId", fillIdValue.Value.ToString(CultureInfo.InvariantCulture));
			if (borderIdValue != null)
				writeManager.WriteAttribute("borderId", borderIdValue.Value.ToString(CultureInfo.InvariantCulture));
			if (xfIdValue != null)
				writeManager.WriteAttribute("xfId", xfIdValue.Value.ToString(CultureInfo.InvariantCulture));
			if (quotePrefixValue != false)
				writeManager.WriteAttribute("quotePrefix", ST_OnOff.ToString(quotePrefixValue));
			if (pivotButtonValue != false)
				writeManager.WriteAttribute("pivotButton", ST_OnOff.ToString(pivotButtonValue));
			if (applyNumberFormatValue != null)
				writeManager.WriteAttribute("applyNumberFormat", ST_OnOff.ToString(applyNumberFormatValue.Value));
			if (applyFontValue != null)
				writeManager.WriteAttribute("applyFont", ST_OnOff.ToString(applyFontValue.Value));
			if (applyFillValue != null)
				writeManager.WriteAttribute("applyFill", ST_OnOff.ToString(applyFillValue.Value));
			if (applyBorderValue != null)
				writeManager.WriteAttribute("applyBorder", ST_OnOff.ToString(applyBorderValue.Value));
			if (applyAlignmentValue != null)
				writeManager.WriteAttribute("applyAlignment", ST_OnOff.ToString(applyAlignmentValue.Value));
			if (applyProtectionValue != null)
				writeManager.WriteAttribute("applyProtection", ST_OnOff.ToString(applyProtectionValue.Value));
		}

		/// <summary>
		/// The alignment of a cell format (CT_CellAlignment, ECMA-376 Part 1, 18.8.1); absent values are null.
		/// </summary>
		public static void ReadAlignmentElement(XmlPartManagerBase partManager, out ST_HorizontalAlignment? horizontalValue, out ST_VerticalAlignment? verticalValue, out uint? textRotationValue, out bool wrapTextValue, out uint? indentValue, out int? relativeIndentValue, out bool justifyLastLineValue, out bool shrinkToFitValue, out uint? readingOrderValue)
		{
			// wrapText, justifyLastLine and shrinkToFit are plain bools that default to false; the
			// other six stay null until seen, so a bare alignment element reads as all null and
			// false.
			horizontalValue = null;
			verticalValue = null;
			textRotationValue = null;
			wrapTextValue = false;
			indentValue = null;
			relativeIndentValue = null;
			justifyLastLineValue = false;
			shrinkToFitValue = false;
			readingOrderValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "horizontal":
						// The enum text is turned into a member by ParseAttributeEnumValue and
						// back into text by GetEnumAttributeString in the writer, so the two have
						// to agree on the text of every member for a value to survive reading and
						// writing.
						horizontalValue = ParseAttributeEnumValue(attribute.Value, default(ST_HorizontalAlignment));
						break;
					case "vertical":
						verticalValue = ParseAttributeEnumValue(attribute.Value, default(ST_VerticalAlignment));
						break;
					case "textRotation":
						// textRotation, indent and readingOrder are parsed as uint, so negative
						// text throws OverflowException; relativeIndent is the one signed value
						// here and accepts "-2".
						textRotationValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "wrapText":
						wrapTextValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "indent":
						indentValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "relativeIndent":
						relativeIndentValue = int.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "justifyLastLine":
						justifyLastLineValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "shrinkToFit":
						shrinkToFitValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "readingOrder":
						readingOrderValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		public static void WriteAlignmentElement(XmlPartManagerBase partManager, ST_HorizontalAlignment? horizontalValue, ST_VerticalAlignment? verticalValue, uint? textRotationValue, bool wrapTextValue, uint? indentValue, int? relativeIndentValue, bool justifyLastLineValue, bool shrinkToFitValue, uint? readingOrderValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			// Only non-null and true values are emitted: a horizontal value with wrapText true and
			// everything else null or false gives just those two attributes.
			writeManager.WriteStartElement(alignment, null);
			if (horizontalValue != null)
				writeManager.WriteAttribute("horizontal", GetEnumAttributeString(horizontalValue.Value));
			if (verticalValue != null)
				writeManager.WriteAttribute("vertical", GetEnumAttributeString(verticalValue.Value));
			if (textRotationValue != null)
				writeManager.WriteAttribute("textRotation", textRotationValue.Value.ToString(CultureInfo.InvariantCulture));
			if (wrapTextValue != false)
				writeManager.WriteAttribute("wrapText", ST_OnOff.ToString(wrapTextValue));
			if (indentValue != null)
				writeManager.WriteAttribute("indent", indentValue.Value.ToString(CultureInfo.InvariantCulture));
			// relativeIndent is signed, so -1 is written as "-1"; the invariant culture keeps the
			// plain minus sign whatever the current culture.
			if (relativeIndentValue != null)
				writeManager.WriteAttribute("relativeIndent", relativeIndentValue.Value.ToString(CultureInfo.InvariantCulture));
			if (justifyLastLineValue != false)
				writeManager.WriteAttribute("justifyLastLine", ST_OnOff.ToString(justifyLastLineValue));
			if (shrinkToFitValue != false)
				writeManager.WriteAttribute("shrinkToFit", ST_OnOff.ToString(shrinkToFitValue));
			if (readingOrderValue != null)
				writeManager.WriteAttribute("readingOrder", readingOrderValue.Value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The protection of a cell format (CT_CellProtection, ECMA-376 Part 1, 18.8.33); absent values are null (locked and not hidden).
		/// </summary>
		public static void ReadProtectionElement(XmlPartManagerBase partManager, out bool? lockedValue, out bool? hiddenValue)
		{
			lockedValue = null;
			hiddenValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "locked":
						lockedValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "hidden":
						hiddenValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteProtectionElement(XmlPartManagerBase partManager, bool? lockedValue, bool? hiddenValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(protection, null);
			// Both values are written whenever set, so an explicit locked="1" is kept on output
			// even though it means the same as leaving the attribute out.
			if (lockedValue != null)
				writeManager.WriteAttribute("locked", ST_OnOff.ToString(lockedValue.Value));
			if (hiddenValue != null)
				writeManager.WriteAttribute("hidden", ST_OnOff.ToString(hiddenValue.Value));
		}

		/// <summary>
		/// A named cell style (CT_CellStyle, ECMA-376 Part 1, 18.8.7).
		/// </summary>
		public static void ReadCellStyleElement(XmlPartManagerBase partManager, out uint xfIdValue, out string nameValue, out uint? builtinIdValue, out uint? iLevelValue, out bool hiddenValue, out bool customBuiltinValue)
		{
			// xfId has no null state: it reads as 0 when missing and WriteCellStyleElement always
			// writes it, so a cellStyle without xfId comes back with xfId="0".
			xfIdValue = default(uint);
			nameValue = null;
			builtinIdValue = null;
			iLevelValue = null;
			hiddenValue = false;
			customBuiltinValue = false;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "xfId":
						xfIdValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "name":
						// The name text is kept exactly as read, with no parsing; when the
						// attribute is missing it stays null.
						nameValue = attribute.Value;
						break;
					case "builtinId":
						builtinIdValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "iLevel":
						iLevelValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "hidden":
						hiddenValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "customBuiltin":
						customBuiltinValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteCellStyleElement(XmlPartManagerBase partManager, uint xfIdValue, string nameValue, uint? builtinIdValue, uint? iLevelValue, bool hiddenValue, bool customBuiltinValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(cellStyle, null);
			// xfId is written unconditionally, before the optional attributes, since the parameter
			// cannot be null.
			writeManager.WriteAttribute("xfId", xfIdValue.ToString(CultureInfo.InvariantCulture));
			// A null name is left out rather than written as an empty attribute.
			if (nameValue != null)
				writeManager.WriteAttribute("name", nameValue);
			if (builtinIdValue != null)
				writeManager.WriteAttribute("builtinId", builtinIdValue.Value.ToString(CultureInfo.InvariantCulture));
			if (iLevelValue != null)
				writeManager.WriteAttribute("iLevel", iLevelValue.Value.ToString(CultureInfo.InvariantCulture));
			if (hiddenValue != false)
				writeManager.WriteAttribute("hidden", ST_OnOff.ToString(hiddenValue));
			if (customBuiltinValue != false)
				writeManager.WriteAttribute("customBuiltin", ST_OnOff.ToString(customBuiltinValue));
		}

		/// <summary>
		/// The cellStyles collection: its count, null when absent.
		/// </summary>
		public static void ReadCellStylesElement(XmlPartManagerBase partManager, out uint? countValue)
		{
			// The count is returned as stored; this method does not compare it with the number of
			// child elements, which are read separately.
			countValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "count":
						countValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		public static void WriteCellStylesElement(XmlPartManagerBase partManager, uint? countValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(cellStyles, null);
			// count is written only when given; passing the matching number, such as 2 for two
			// cellStyle children, is up to the caller.
			if (countValue != null)
				writeManager.WriteAttribute("count", countValue.Value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The cellXfs collection: its count, null when absent.
		/// </summary>
		public static void ReadCellXfsElement(XmlPartManagerBase partManager, out uint? countValue)
		{
			// Same pattern as cellStyles: one optional count, null when the attribute is missing,
			// and a non-numeric or negative value throws from uint.Parse.
			countValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "count":
						countValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		public static void WriteCellXfsElement(XmlPartManagerBase partManager, uint? countValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(cellXfs, null);
			// The writer does not count the xf children itself; the caller supplies the number
			// before those children are written, since this start tag comes first.
			if (countValue != null)
				writeManager.WriteAttribute("count", countValue.Value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The cellStyleXfs collection: its count, null when absent.
		/// </summary>
		public static void ReadCellStyleXfsElement(XmlPartManagerBase partManager, out uint? countValue)
		{
			// Reads the optional count of the cellStyleXfs collection the same way as the other
			// collection readers.
			countValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "count":
						countValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		public static void WriteCellStyleXfsElement(XmlPartManagerBase partManager, uint? countValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(cellStyleXfs, null);
			if (countValue != null)
				writeManager.WriteAttribute("count", countValue.Value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The borders collection: its count, null when absent.
		/// </summary>
		public static void ReadBordersElement(XmlPartManagerBase partManager, out uint? countValue)
		{
			// Reads the optional count of the borders collection; null means the attribute was
			// missing, not zero.
			countValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "count":
						countValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		public static void WriteBordersElement(XmlPartManagerBase partManager, uint? countValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(borders, null);
			// A count of 0 is still written as count="0", because only null suppresses the
			// attribute.
			if (countValue != null)
				writeManager.WriteAttribute("count", countValue.Value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The dxfs collection: its count, null when absent.
		/// </summary>
		public static void ReadDxfsElement(XmlPartManagerBase partManager, out uint? countValue)
		{
			// Reads the optional count of the dxfs collection the same way as the other collection
			// readers.
			countValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "count":
						countValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		public static void WriteDxfsElement(XmlPartManagerBase partManager, uint? countValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(dxfs, null);
			// The dxf children that follow are started by WriteDxfElement with the caller's strict
			// name.
			if (countValue != null)
				writeManager.WriteAttribute("count", countValue.Value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// A border (CT_Border, ECMA-376 Part 1, 18.8.4).
		/// </summary>
		public static void ReadBorderElement(XmlPartManagerBase partManager, out bool diagonalUpValue, out bool diagonalDownValue, out bool outlineValue)
		{
			// outline starts at true, unlike the two diagonal flags, and WriteBorderElement omits
			// it only when true; these two defaults have to stay equal, so that outline="0" reads
			// as false and is written back as outline="0".
			diagonalUpValue = false;
			diagonalDownValue = false;
			outlineValue = true;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "diagonalUp":
						diagonalUpValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "diagonalDown":
						diagonalDownValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "outline":
						outlineValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		/// <summary>
		/// The optional parameters equal the read defaults, so calling this with only the part
		/// manager writes a border start tag with no attributes.
		/// </summary>
		public static void WriteBorderElement(XmlPartManagerBase partManager, bool diagonalUpValue = false, bool diagonalDownValue = false, bool outlineValue = true)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(border, null);
			if (diagonalUpValue != false)
				writeManager.WriteAttribute("diagonalUp", ST_OnOff.ToString(diagonalUpValue));
			if (diagonalDownValue != false)
				writeManager.WriteAttribute("diagonalDown", ST_OnOff.ToString(diagonalDownValue));
			if (outlineValue != true)
				writeManager.WriteAttribute("outline", ST_OnOff.ToString(outlineValue));
		}

		/// <summary>
		/// A pattern fill (CT_PatternFill, ECMA-376 Part 1, 18.8.32); the pattern is null when absent.
		/// </summary>
		public static void ReadPatternFillElement(XmlPartManagerBase partManager, out ST_PatternType? patternTypeValue)
		{
			// patternType stays null when missing, which is kept apart from any enum member the
			// attribute could name.
			patternTypeValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "patternType":
						patternTypeValue = ParseAttributeEnumValue(attribute.Value, default(ST_PatternType));
						break;
				}
			}
		}

		/// <summary>
		/// With no pattern argument the element is written without patternType, and a later
		/// ReadPatternFillElement returns null for it.
		/// </summary>
		public static void WritePatternFillElement(XmlPartManagerBase partManager, ST_PatternType? patternTypeValue = null)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(patternFill, null);
			if (patternTypeValue != null)
				writeManager.WriteAttribute("patternType", GetEnumAttributeString(patternTypeValue.Value));
		}

		/// <summary>
		/// An element of type CT_Color (ECMA-376 Part 1, 18.8.19); the tint is 0 when absent.
		/// </summary>
		public static void ReadCT_ColorElement(XmlPartManagerBase partManager, string strictElementName, out bool? autoValue, out uint? indexedValue, out ST_UnsignedIntHex? rgbValue, out uint? themeValue, out double tintValue)
		{
			// auto, indexed, rgb and theme all start absent and tint at 0; the method returns each
			// one that is present as found and does not choose between them when more than one is
			// set.
			autoValue = null;
			indexedValue = null;
			rgbValue = null;
			themeValue = null;
			tintValue = 0;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "auto":
						autoValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "indexed":
						indexedValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "rgb":
						// The accepted rgb text is decided by ST_UnsignedIntHex.Parse; whatever it
						// throws on bad text is not caught here.
						rgbValue = ST_UnsignedIntHex.Parse(attribute.Value);
						break;
					case "theme":
						themeValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "tint":
						// NumberStyles.Float with the invariant culture accepts a sign, a decimal
						// point and an exponent, so "-0.25" and "-2.5E-1" both give -0.25, while a
						// thousands separator is rejected.
						tintValue = double.Parse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		public static void ReadColorElement(XmlPartManagerBase partManager, out bool? autoValue, out uint? indexedValue, out ST_UnsignedIntHex? rgbValue, out uint? themeValue, out double tintValue)
		{
			// Reads a color element through the shared helper, passing the color element name.
			ReadCT_ColorElement(partManager, color, out autoValue, out indexedValue, out rgbValue, out themeValue, out tintValue);
		}

		public static void WriteCT_ColorElement(XmlPartManagerBase partManager, string strictElementName, bool? autoValue, uint? indexedValue, ST_UnsignedIntHex? rgbValue, uint? themeValue, double tintValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			// The element name comes from the caller, which is how color, fgColor, bgColor and
			// tabColor share this single writer.
			writeManager.WriteStartElement(strictElementName, null);
			if (autoValue != null)
				writeManager.WriteAttribute("auto", ST_OnOff.ToString(autoValue.Value));
			if (indexedValue != null)
				writeManager.WriteAttribute("indexed", indexedValue.Value.ToString(CultureInfo.InvariantCulture));
			if (rgbValue != null)
				writeManager.WriteAttribute("rgb", rgbValue.Value.ToString());
			if (themeValue != null)
				writeManager.WriteAttribute("theme", themeValue.Value.ToString(CultureInfo.InvariantCulture));
			// tint is omitted only when it equals 0, and -0.0 counts as equal; any other value is
			// formatted with "R", which gives text that parses back to the identical double when
			// ReadCT_ColorElement reads it.
			if (tintValue != 0)
				writeManager.WriteAttribute("tint", tintValue.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void WriteColorElement(XmlPartManagerBase partManager, bool? autoValue, uint? indexedValue, ST_UnsignedIntHex? rgbValue, uint? themeValue, double tintValue)
		{
			WriteCT_ColorElement(partManager, color, autoValue, indexedValue, rgbValue, themeValue, tintValue);
		}

		/// <summary>
		/// fgColor, bgColor and tabColor differ from WriteColorElement only in the element name
		/// handed to WriteCT_ColorElement.
		/// </summary>
		public static void WriteFgColorElement(XmlPartManagerBase partManager, bool? autoValue, uint? indexedValue, ST_UnsignedIntHex? rgbValue, uint? themeValue, double tintValue)
		{
			WriteCT_ColorElement(partManager, fgColor, autoValue, indexedValue, rgbValue, themeValue, tintValue);
		}

		public static void WriteBgColorElement(XmlPartManagerBase partManager, bool? autoValue, uint? indexedValue, ST_UnsignedIntHex? rgbValue, uint? themeValue, double tintValue)
		{
			WriteCT_ColorElement(partManager, bgColor, autoValue, indexedValue, rgbValue, themeValue, tintValue);
		}

		public static void WriteTabColorElement(XmlPartManagerBase partManager, bool? autoValue, uint? indexedValue, ST_UnsignedIntHex? rgbValue, uint? themeValue, double tintValue)
		{
			WriteCT_ColorElement(partManager, tabColor, autoValue, indexedValue, rgbValue, themeValue, tintValue);
		}

		/// <summary>
		/// A color of the indexed palette (CT_RgbColor, ECMA-376 Part 1, 18.8.3).
		/// </summary>
		public static void ReadRgbColorElement(XmlPartManagerBase partManager, out ST_UnsignedIntHex? rgbValue)
		{
			// rgb is the only attribute read here and stays null when missing.
			rgbValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "rgb":
						rgbValue = ST_UnsignedIntHex.Parse(attribute.Value);
						break;
				}
			}
		}

		public static void WriteRgbColorElement(XmlPartManagerBase partManager, ST_UnsignedIntHex? rgbValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(rgbColor, null);
			// A null rgb leaves the element with no attributes at all.
			if (rgbValue != null)
				writeManager.WriteAttribute("rgb", rgbValue.Value.ToString());
		}

		/// <summary>
		/// b and strike read and write through the shared boolean-property helpers, differing only
		/// in the element name passed.
		/// </summary>
		public static void ReadBElement(XmlPartManagerBase partManager, out bool valValue)
		{
			ReadCT_BooleanPropertyElement(partManager, b, out valValue);
		}

		/// <summary>
		/// The default argument of true means a call with only the part manager still passes an
		/// explicit true to the helper.
		/// </summary>
		public static void WriteBElement(XmlPartManagerBase partManager, bool valValue = true)
		{
			WriteCT_BooleanPropertyElement(partManager, b, valValue);
		}

		public static void ReadStrikeElement(XmlPartManagerBase partManager, out bool valValue)
		{
			ReadCT_BooleanPropertyElement(partManager, strike, out valValue);
		}

		public static void WriteStrikeElement(XmlPartManagerBase partManager, bool valValue = true)
		{
			WriteCT_BooleanPropertyElement(partManager, strike, valValue);
		}

		/// <summary>
		/// The val attribute of the sz element.
		/// </summary>
		public static void ReadSzElement(XmlPartManagerBase partManager, out double valValue)
		{
			// val is the only attribute looked at; when it is missing the value stays 0, and
			// WriteSzElement always writes val, so such an element is written back as val="0".
			valValue = default(double);
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// val_Attribute is the one name compared against and written, shared by sz,
				// family, scheme and rFont.
				if (GetStrictAttributeName(partManager, attribute) == val_Attribute)
					valValue = double.Parse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
			}
		}

		public static void WriteSzElement(XmlPartManagerBase partManager, double valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(sz, null);
			// "R" keeps the exact double, so 11 is written "11" and 10.5 "10.5"; the invariant
			// culture keeps the point as the decimal separator where the current culture would use
			// a comma.
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valValue.ToString("R", CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The val attribute of the family element.
		/// </summary>
		public static void ReadFamilyElement(XmlPartManagerBase partManager, out int valValue)
		{
			// val is parsed as a signed int with a default of 0 when missing; non-numeric text
			// throws FormatException.
			valValue = default(int);
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (GetStrictAttributeName(partManager, attribute) == val_Attribute)
					valValue = int.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
			}
		}

		public static void WriteFamilyElement(XmlPartManagerBase partManager, int valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(family, null);
			// val is always written, so a family read with no val comes back as val="0".
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valValue.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The val attribute of the scheme element.
		/// </summary>
		public static void ReadSchemeElement(XmlPartManagerBase partManager, out ST_FontScheme valValue)
		{
			// When val is missing the output is default(ST_FontScheme), the enum's zero value, and
			// the writer then emits that member's text.
			valValue = default(ST_FontScheme);
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (GetStrictAttributeName(partManager, attribute) == val_Attribute)
					valValue = ParseAttributeEnumValue(attribute.Value, ST_FontScheme.none);
			}
		}

		public static void WriteSchemeElement(XmlPartManagerBase partManager, ST_FontScheme valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(scheme, null);
			// val is written unconditionally through GetEnumAttributeString, the counterpart of
			// the parse in ReadSchemeElement.
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, GetEnumAttributeString(valValue));
		}

		/// <summary>
		/// The val attribute of the rFont element.
		/// </summary>
		public static void ReadRFontElement(XmlPartManagerBase partManager, out string valValue)
		{
			// The text is taken as is, with no parsing; when val is missing the output stays null.
			valValue = default(string);
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (GetStrictAttributeName(partManager, attribute) == val_Attribute)
					valValue = attribute.Value;
			}
		}

		public static void WriteRFontElement(XmlPartManagerBase partManager, string valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(rFont, null);
			// The value is passed straight through, with no check for null or empty text.
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valValue);
		}

		public static void ReadBottomElement(XmlPartManagerBase partManager, out ST_BorderStyle styleValue)
		{
			// bottom, right and diagonal read and write through the shared border-side helpers,
			// differing only in the element name they pass.
			ReadCT_BorderPrElement(partManager, bottom, out styleValue);
		}

		/// <summary>
		/// The default of ST_BorderStyle.none lets a caller write the side with no style argument.
		/// </summary>
		public static void WriteBottomElement(XmlPartManagerBase partManager, ST_BorderStyle styleValue = ST_BorderStyle.none)
		{
			WriteCT_BorderPrElement(partManager, bottom, styleValue);
		}

		public static void ReadRightElement(XmlPartManagerBase partManager, out ST_BorderStyle styleValue)
		{
			ReadCT_BorderPrElement(partManager, right, out styleValue);
		}

		public static void WriteRightElement(XmlPartManagerBase partManager, ST_BorderStyle styleValue = ST_BorderStyle.none)
		{
			WriteCT_BorderPrElement(partManager, right, styleValue);
		}

		public static void ReadDiagonalElement(XmlPartManagerBase partManager, out ST_BorderStyle styleValue)
		{
			ReadCT_BorderPrElement(partManager, diagonal, out styleValue);
		}

		/// <summary>
		/// Same defaulted style as the other sides; the helper receives the diagonal element name.
		/// </summary>
		public static void WriteDiagonalElement(XmlPartManagerBase partManager, ST_BorderStyle styleValue = ST_BorderStyle.none)
		{
			WriteCT_BorderPrElement(partManager, diagonal, styleValue);
		}

	}
}
