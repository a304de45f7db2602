/*
 * Reads and writes the attributes of the SpreadsheetML elements that hold a workbook's sheet list,
 * a worksheet's rows and cells, an external workbook's cached sheet data and the shared string
 * table. Every Read method sets each out value to its schema default, then walks the current
 * element's attributes, matching each by its strict qualified name; attributes it does not know
 * are skipped, and a repeated attribute keeps its last value. Each Write method opens its element
 * and writes only the attributes that differ from those same defaults, so a value read and written
 * back adds no attributes. No Write method closes its element, so the caller must end it after
 * writing any children.
 */
using System.Collections.Generic;
using System.Globalization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	/// <summary>
	/// The SpreadsheetML elements that carry the sheets of a workbook and the cells of a worksheet
	/// (ECMA-376 Part 1, 18.2 and 18.3): sheets, sheet, worksheet, dimension, sheetData, row,
	/// c, sst and si. Each Read method gives the attributes of the current element, with the schema's
	/// default for an attribute that is absent; each Write method starts the element and writes the
	/// attributes that differ from their defaults, and the caller ends the element.
	/// </summary>
	internal sealed partial class SpreadsheetMLMain
	{
		#region Names

		/// <summary>
		/// Element names carry the strict namespace, so readers compare names in their strict form
		/// whatever conformance class the document uses.
		/// </summary>
		public const string c = StrictNamespace + "/c";
		public const string dimension = StrictNamespace + "/dimension";
		public const string row = StrictNamespace + "/row";
		public const string sheet = StrictNamespace + "/sheet";
		public const string sheetData = StrictNamespace + "/sheetData";
		public const string sheets = StrictNamespace + "/sheets";
		public const string si = StrictNamespace + "/si";
		public const string sst = StrictNamespace + "/sst";
		public const string worksheet = StrictNamespace + "/worksheet";

		private const string cm_Attribute = "cm";
		private const string collapsed_Attribute = "collapsed";
		private const string customFormat_Attribute = "customFormat";
		private const string customHeight_Attribute = "customHeight";
		private const string hidden_Attribute = "hidden";
		private const string ht_Attribute = "ht";
		private const string outlineLevel_Attribute = "outlineLevel";
		private const string ph_Attribute = "ph";
		private const string r_Attribute = "r";
		private const string refreshError_Attribute = "refreshError";
		private const string s_Attribute = "s";
		private const string sheetId_Attribute = "sheetId";
		private const string spans_Attribute = "spans";
		private const string state_Attribute = "state";
		private const string t_Attribute = "t";
		private const string thickBot_Attribute = "thickBot";
		private const string thickTop_Attribute = "thickTop";
		private const string uniqueCount_Attribute = "uniqueCount";
		private const string vm_Attribute = "vm";
		/// <summary>
		/// Unlike the plain attribute names, the relationship id is namespace-qualified. It is
		/// given in its strict form so that it can match the output of GetStrictAttributeName.
		/// </summary>
		private const string RelationshipId_Attribute = "http://purl.oclc.org/ooxml/officeDocument/relationships/id";

		#endregion // Names

		#region Helpers

		/// <summary>
		/// Normalizes an attribute's qualified name to its strict form through the document
		/// manager. One switch over strict names can then match attributes written in either
		/// conformance class.
		/// </summary>
		private static string GetStrictAttributeName(XmlPartManagerBase partManager, AttributeValue attribute)
		{
			QualifiedNameInfo attributeName = attribute.AttributeName;
			return attributeName.GetStrictQualifiedName(partManager.DocumentManager);
		}

		/// <summary>
		/// Parses with the invariant culture, so a sheet id or style index reads the same on any
		/// machine. A negative value or one above 4294967295 throws OverflowException rather than
		/// wrapping, and non-digit text throws FormatException.
		/// </summary>
		private static uint ParseUInt(string value)
		{
			return uint.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Formats with the invariant culture so the digits ParseUInt reads back are the ones
		/// written here.
		/// </summary>
		private static string ToString(uint value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Starts the root element of a part and declares the namespaces its content uses.
		/// </summary>
		private static void WriteRootElement(XmlPartManagerBase partManager, string strictElementName)
		{
			// The namespace declarations must follow the start tag because they attach to the
			// element that is still open. Declaring the relationships namespace here lets child
			// attributes such as r:id use its prefix without declaring it again.
			partManager.XmlWriteManager.WriteStartElement(strictElementName, null);
			partManager.XmlWriteManager.WriteNamespaceDeclaration(OfficeDocumentRelationships.Instance, false);
			partManager.XmlWriteManager.WriteNamespaceDeclaration(SpreadsheetMLMain.Instance, false);
		}

		#endregion // Helpers

		#region sheets, sheet

		public static void WriteSheetsElement(XmlPartManagerBase partManager)
		{
			// Opens the container for the sheet elements. Each sheet is then written with
			// WriteSheetElement, and the caller closes this element.
			partManager.XmlWriteManager.WriteStartElement(sheets, null);
		}

		/// <summary>
		/// A sheet of the workbook: its name, its id, its visibility (visible when absent) and the id of
		/// the relationship to its part.
		/// </summary>
		public static void ReadSheetElement(XmlPartManagerBase partManager, out string nameValue, out uint sheetIdValue, out ST_SheetState stateValue, out string idValue)
		{
			// These defaults are what an absent attribute yields. A missing sheetId gives 0, and a
			// missing state gives visible.
			nameValue = null;
			sheetIdValue = 0;
			stateValue = ST_SheetState.visible;
			idValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// The relationship id arrives under the namespace of the document's conformance
				// class. Comparing strict names lets it match RelationshipId_Attribute in either
				// case.
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case name_Attribute:
						nameValue = attribute.Value;
						break;
					case sheetId_Attribute:
						sheetIdValue = ParseUInt(attribute.Value);
						break;
					case state_Attribute:
						stateValue = ParseAttributeEnumValue(attribute.Value, ST_SheetState.visible);
						break;
					case RelationshipId_Attribute:
						idValue = attribute.Value;
						break;
				}
			}
		}

		public static void WriteSheetElement(XmlPartManagerBase partManager, string nameValue, uint sheetIdValue, ST_SheetState stateValue, string idValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			// The name, the sheet id and the relationship id are always written. Only the state is
			// left out, and only when it equals the visible default that ReadSheetElement assumes.
			writeManager.WriteStartElement(sheet, null);
			writeManager.WriteAttribute(name_Attribute, nameValue);
			writeManager.WriteAttribute(sheetId_Attribute, ToString(sheetIdValue));

			if (stateValue != ST_SheetState.visible)
				writeManager.WriteAttribute(state_Attribute, GetEnumAttributeString(stateValue));

			writeManager.WriteAttribute(RelationshipId_Attribute, idValue);
		}

		#endregion // sheets, sheet

		#region worksheet, dimension, sheetData

		public static void WriteWorksheetElement(XmlPartManagerBase partManager)
		{
			// A worksheet is the root of its part, so it also declares the namespaces that its
			// rows and cells use.
			WriteRootElement(partManager, worksheet);
		}

		/// <summary>
		/// The range the worksheet uses, as a reference such as A1:C10.
		/// </summary>
		public static void ReadDimensionElement(XmlPartManagerBase partManager, out string refValue)
		{
			// Stays null when the element has no ref attribute. For example, a sheet whose cells
			// span A1 to C10 reads back as "A1:C10".
			refValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (GetStrictAttributeName(partManager, attribute) == ref_Attribute)
					refValue = attribute.Value;
			}
		}

		public static void WriteDimensionElement(XmlPartManagerBase partManager, string refValue)
		{
			partManager.XmlWriteManager.WriteStartElement(dimension, null);
			partManager.XmlWriteManager.WriteAttribute(ref_Attribute, refValue);
		}

		/// <summary>
		/// The sheetData of a worksheet, which has no attributes.
		/// </summary>
		public static void WriteSheetDataElement(XmlPartManagerBase partManager)
		{
			// This overload writes the worksheet's sheetData with no attributes. The two-argument
			// overload writes the sheetData of an external link.
			partManager.XmlWriteManager.WriteStartElement(sheetData, null);
		}

		/// <summary>
		/// The sheetData of an external workbook's cached sheet (CT_ExternalSheetData): the sheet's index
		/// and whether the last refresh failed (false when absent).
		/// </summary>
		public static void ReadSheetDataElement(XmlPartManagerBase partManager, out uint sheetIdValue, out bool refreshErrorValue)
		{
			// Here a missing sheetId gives 0, not null, so a caller cannot tell an absent index
			// from a real index 0.
			sheetIdValue = 0;
			refreshErrorValue = false;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case sheetId_Attribute:
						sheetIdValue = ParseUInt(attribute.Value);
						break;
					case refreshError_Attribute:
						refreshErrorValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteSheetDataElement(XmlPartManagerBase partManager, uint sheetIdValue, bool refreshErrorValue)
		{
			partManager.XmlWriteManager.WriteStartElement(sheetData, null);
			partManager.XmlWriteManager.WriteAttribute(sheetId_Attribute, ToString(sheetIdValue));

			// The refreshError flag is written only when true, which matches the false default
			// that ReadSheetDataElement assumes.
			if (refreshErrorValue)
				partManager.XmlWriteManager.WriteAttribute(refreshError_Attribute, ST_OnOff.ToString(true));
		}

		#endregion // worksheet, dimension, sheetData

		#region row

		/// <summary>
		/// A row of a worksheet (CT_Row). The index, the spans and the height are null when absent; the
		/// style is 0, the outline level 0 and every flag false when absent. The spans are parsed only when
		/// <paramref name="readSpans"/> is true.
		/// </summary>
		public static void ReadRowElement(XmlPartManagerBase partManager, out uint? rValue, out List<string> spansValue, out uint sValue, out bool customFormatValue, out double? htValue, out bool hiddenValue, out bool customHeightValue, out byte outlineLevelValue, out bool collapsedValue, out bool thickTopValue, out bool thickBotValue, out bool phValue, bool readSpans)
		{
			// The index and the height are nullable, so a caller can tell an absent attribute
			// apart from 0. Every flag starts false and every count starts at 0, as in the schema.
			rValue = null;
			spansValue = null;
			sValue = 0;
			customFormatValue = false;
			htValue = null;
			hiddenValue = false;
			customHeightValue = false;
			outlineLevelValue = 0;
			collapsedValue = false;
			thickTopValue = false;
			thickBotValue = false;
			phValue = false;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case r_Attribute:
						rValue = ParseUInt(attribute.Value);
						break;
					case spans_Attribute:
						// When readSpans is false, spansValue stays null even if the attribute is
						// present. The space-separated items are kept as strings, for example "1:3
						// 5:7" gives ["1:3", "5:7"].
						if (readSpans)
							spansValue = ParseList(attribute.Value, item => item);
						break;
					case s_Attribute:
						sValue = ParseUInt(attribute.Value);
						break;
					case customFormat_Attribute:
						customFormatValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case ht_Attribute:
						// NumberStyles.Float accepts a decimal point and an exponent. The
						// invariant culture keeps "15.75" from being misread where a comma is the
						// decimal separator.
						htValue = double.Parse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;
					case hidden_Attribute:
						hiddenValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case customHeight_Attribute:
						customHeightValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case outlineLevel_Attribute:
						// The outline level is parsed into a byte, so a value above 255 or below 0
						// throws OverflowException.
						outlineLevelValue = byte.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case collapsed_Attribute:
						collapsedValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case thickTop_Attribute:
						thickTopValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case thickBot_Attribute:
						thickBotValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case ph_Attribute:
						phValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		/// <summary>
		/// The row of an external workbook's cached sheet (CT_ExternalRow): its index.
		/// </summary>
		public static void ReadRowElement(XmlPartManagerBase partManager, out uint rValue)
		{
			// This overload is for the row of an external link's cached sheet. A missing r gives 0
			// here, not null as in the full overload.
			rValue = 0;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (GetStrictAttributeName(partManager, attribute) == r_Attribute)
					rValue = ParseUInt(attribute.Value);
			}
		}

		public static void WriteRowElement(XmlPartManagerBase partManager, uint rValue, List<string> spansValue = null, uint sValue = 0, bool customFormatValue = false, double? htValue = null, bool hiddenValue = false, bool customHeightValue = false, byte outlineLevelValue = 0, bool collapsedValue = false, bool thickTopValue = false, bool thickBotValue = false, bool phValue = false)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(row, null);
			writeManager.WriteAttribute(r_Attribute, ToString(rValue));

			// A null list and an empty list both leave spans out, so either one reads back as
			// null. The items are joined with single spaces, for example ["1:3","5:7"] gives "1:3
			// 5:7".
			if (spansValue != null && spansValue.Count != 0)
				writeManager.WriteAttribute(spans_Attribute, string.Join(" ", spansValue));
			if (sValue != 0)
				writeManager.WriteAttribute(s_Attribute, ToString(sValue));
			if (customFormatValue)
				writeManager.WriteAttribute(customFormat_Attribute, ST_OnOff.ToString(true));
			// The "R" round-trip format keeps every significant digit, so the height parses back
			// to the same double. For example, 15.75 is written as "15.75".
			if (htValue.HasValue)
				writeManager.WriteAttribute(ht_Attribute, htValue.Value.ToString("R", CultureInfo.InvariantCulture));
			if (hiddenValue)
				writeManager.WriteAttribute(hidden_Attribute, ST_OnOff.ToString(true));
			if (customHeightValue)
				writeManager.WriteAttribute(customHeight_Attribute, ST_OnOff.ToString(true));
			// The invariant culture keeps the level a plain integer, which byte.Parse in
			// ReadRowElement reads back.
			if (outlineLevelValue != 0)
				writeManager.WriteAttribute(outlineLevel_Attribute, outlineLevelValue.ToString(CultureInfo.InvariantCulture));
			if (collapsedValue)
				writeManager.WriteAttribute(collapsed_Attribute, ST_OnOff.ToString(true));
			if (thickTopValue)
				writeManager.WriteAttribute(thickTop_Attribute, ST_OnOff.ToString(true));
			if (thickBotValue)
				writeManager.WriteAttribute(thickBot_Attribute, ST_OnOff.ToString(true));
			if (phValue)
				writeManager.WriteAttribute(ph_Attribute, ST_OnOff.ToString(true));
		}

		#endregion // row

		#region c

		/// <summary>
		/// A cell (CT_Cell): its reference (null when absent), its style index, its type (n, a number,
		/// when absent), its cell and value metadata indexes and whether its phonetic text is shown.
		/// </summary>
		public static void ReadCElement(XmlPartManagerBase partManager, out string rValue, out uint sValue, out ST_CellType tValue, out uint cmValue, out uint vmValue, out bool phValue)
		{
			// A missing reference gives null, and a missing type gives n, a number. Style and
			// metadata indexes default to 0, which the writer also leaves out.
			rValue = null;
			sValue = 0;
			tValue = ST_CellType.n;
			cmValue = 0;
			vmValue = 0;
			phValue = false;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case r_Attribute:
						rValue = attribute.Value;
						break;
					case s_Attribute:
						sValue = ParseUInt(attribute.Value);
						break;
					case t_Attribute:
						// The n passed here is the same default used when t is absent.
						tValue = ParseAttributeEnumValue(attribute.Value, ST_CellType.n);
						break;
					case cm_Attribute:
						cmValue = ParseUInt(attribute.Value);
						break;
					case vm_Attribute:
						vmValue = ParseUInt(attribute.Value);
						break;
					case ph_Attribute:
						phValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteCElement(XmlPartManagerBase partManager, string rValue, uint sValue = 0, ST_CellType tValue = ST_CellType.n, uint cmValue = 0, uint vmValue = 0, bool phValue = false)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(c, null);
			// The reference is always written. Each of the other attributes is written only when
			// it differs from the ReadCElement default.
			writeManager.WriteAttribute(r_Attribute, rValue);

			if (sValue != 0)
				writeManager.WriteAttribute(s_Attribute, ToString(sValue));
			// Leaving out the number type keeps numeric cells short and reads back as n.
			if (tValue != ST_CellType.n)
				writeManager.WriteAttribute(t_Attribute, GetEnumAttributeString(tValue));
			if (cmValue != 0)
				writeManager.WriteAttribute(cm_Attribute, ToString(cmValue));
			if (vmValue != 0)
				writeManager.WriteAttribute(vm_Attribute, ToString(vmValue));
			if (phValue)
				writeManager.WriteAttribute(ph_Attribute, ST_OnOff.ToString(true));
		}

		#endregion // c

		#region sst, si

		/// <summary>
		/// The shared string table: the number of string uses in the workbook and the number of
		/// distinct strings, each null when absent.
		/// </summary>
		public static void ReadSstElement(XmlPartManagerBase partManager, out uint? countValue, out uint? uniqueCountValue)
		{
			// Both counts are nullable, so a caller can tell an sst without counts apart from one
			// with a count of 0.
			countValue = null;
			uniqueCountValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					// For example, if "A" is used in three cells and "B" in one, count is 4 and
					// uniqueCount is 2.
					case count_Attribute:
						countValue = ParseUInt(attribute.Value);
						break;
					case uniqueCount_Attribute:
						uniqueCountValue = ParseUInt(attribute.Value);
						break;
				}
			}
		}

		public static void WriteSstElement(XmlPartManagerBase partManager, uint countValue, uint uniqueCountValue)
		{
			// The shared string table is the root of its own part, so it declares the namespaces
			// before its counts. Both counts are always written, even when they are 0.
			WriteRootElement(partManager, sst);
			partManager.XmlWriteManager.WriteAttribute(count_Attribute, ToString(countValue));
			partManager.XmlWriteManager.WriteAttribute(uniqueCount_Attribute, ToString(uniqueCountValue));
		}

		public static void WriteSiElement(XmlPartManagerBase partManager)
		{
			// Opens one shared string item. Its text children are written separately, and the
			// caller ends the element.
			partManager.XmlWriteManager.WriteStartElement(si, null);
		}

		#endregion // sst, si
	}
}
