using System;
using System.Diagnostics;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	/// <summary>
	/// Defines the Spreadsheet Drawing namespace for Transitional and Strict DrawingML.
	/// </summary>
	internal sealed class DrawingMLSpreadsheetDrawing : DrawingNamespaceDefinitionBase
	{
		#region constants

		/// <summary>
		/// The Transitional namespace URI.
		/// </summary>
		private const string _NamespaceTransitional = "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing";

		/// <summary>
		/// The Strict namespace URI.
		/// </summary>
		private const string _NamespaceStrict = "http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing";

		/// <summary>
		/// The standard namespace prefix for this namespace.
		/// </summary>
		internal const string _NamespacePrefix = "xdr";

		// absoluteAnchor element
		/// <summary>
		/// <!-- This element specifies an absolute position and explicit extent for an object in a spreadsheet. This corresponds to a specific fixed point measurement for both the bounding extent for the object and its position on the canvas. -->
		/// </summary>
		public const string absoluteAnchor = _NamespaceStrict + "/absoluteAnchor";

		// clientData element
		/// <summary>
		/// <!-- Specifies a set of properties which shall determine how an object behaves within a spreadsheet. -->
		/// </summary>
		public const string clientData = _NamespaceStrict + "/clientData";

		// col element
		/// <summary>
		/// <!-- This element specifies the column at the specified position. -->
		/// </summary>
		public const string col = _NamespaceStrict + "/col";

		// colOff element
		/// <summary>
		/// <!-- This element specifies the horizontal offset within a cell. -->
		/// </summary>
		public const string colOff = _NamespaceStrict + "/colOff";

		// ext element
		/// <summary>
		/// <!-- This element specifies the size in English Metric Units (EMUs) of the object within the spreadsheet. -->
		/// </summary>
		public const string ext = _NamespaceStrict + "/ext";

		// from element
		/// <summary>
		/// <!-- This element specifies the position in the spreadsheet where one end of the anchor shall be aligned to. The from element represents one of two current methods for specifying an anchor position for this object. -->
		/// </summary>
		public const string from = _NamespaceStrict + "/from";

		// oneCellAnchor element
		/// <summary>
		/// <!-- This element specifies an absolute position and explicit extent for an object in a spreadsheet. This corresponds to a specific fixed point measurement for both the bounding extent for the object and its position on the canvas. -->
		/// </summary>
		public const string oneCellAnchor = _NamespaceStrict + "/oneCellAnchor";

		// pos element
		/// <summary>
		/// <!-- This element specifies the position of the absolute anchor. -->
		/// </summary>
		public const string pos = _NamespaceStrict + "/pos";

		// row element
		/// <summary>
		/// <!-- This element specifies the row at the specified position. -->
		/// </summary>
		public const string row = _NamespaceStrict + "/row";

		// rowOff element
		/// <summary>
		/// <!-- This element specifies the vertical offset within a cell. -->
		/// </summary>
		public const string rowOff = _NamespaceStrict + "/rowOff";

		// to element
		/// <summary>
		/// <!-- This element specifies the position in the spreadsheet to which one end of the anchor shall be aligned to. The to element represents one of two current methods for specifying an anchor position for this object. -->
		/// </summary>
		public const string to = _NamespaceStrict + "/to";

		// twoCellAnchor element
		/// <summary>
		/// <!-- This element specifies an anchor for an object located in the position between two cells. -->
		/// </summary>
		public const string twoCellAnchor = _NamespaceStrict + "/twoCellAnchor";

		// wsDr element
		/// <summary>
		/// <!-- This element represents the canvas upon which the Spreadsheet Drawing layer shall be placed. This layer is responsible for defining properties which determine how the drawing layer shall be displayed within a spreadsheet, as well as a set of anchor points where drawings shall be placed within the document. -->
		/// </summary>
		public const string wsDr = _NamespaceStrict + "/wsDr";

		// cxnSp element
		/// <summary>
		/// <!-- This element specifies the existence of a single connection which terminates on an object shape. -->
		/// </summary>
		public const string cxnSp = _NamespaceStrict + "/cxnSp";

		// graphicFrame element
		/// <summary>
		/// <!-- This element specifies the existence of a graphic frame containing a graphical object within the spreadsheet. -->
		/// </summary>
		public const string graphicFrame = _NamespaceStrict + "/graphicFrame";

		// grpSp element
		/// <summary>
		/// <!-- This element specifies the existence of multiple shapes contained within a group within the spreadsheet. -->
		/// </summary>
		public const string grpSp = _NamespaceStrict + "/grpSp";

		// pic element
		/// <summary>
		/// <!-- This element specifies the existence of a picture object within the workbook. -->
		/// </summary>
		public const string pic = _NamespaceStrict + "/pic";

		// sp element
		/// <summary>
		/// <!-- This element specifies the existence of a shape within the DrawingML document. The shape can include a text body and non-visual shape properties when the attribute useBgFill is true. -->
		/// </summary>
		public const string sp = _NamespaceStrict + "/sp";

		// nvSpPr element
		/// <summary>
		/// <!-- This element specifies all non-visual shape properties for the resulting shape when the document is displayed. -->
		/// </summary>
		public const string nvSpPr = _NamespaceStrict + "/nvSpPr";

		// cNvPr element
		/// <summary>
		/// <!-- This element specifies non-visual canvas properties. This allows for additional information that does not affect the appearance of the picture to be stored. -->
		/// </summary>
		public const string cNvPr = _NamespaceStrict + "/cNvPr";

		// cNvSpPr element
		/// <summary>
		/// <!-- This element specifies the set of shape non-visual properties. -->
		/// </summary>
		public const string cNvSpPr = _NamespaceStrict + "/cNvSpPr";

		// spPr element
		/// <summary>
		/// <!-- This element specifies the visual shape properties that can be applied to a picture child element within the picture element. -->
		/// </summary>
		public const string spPr = _NamespaceStrict + "/spPr";

		// txBody element
		/// <summary>
		/// <!-- This element specifies the text body that shall be associated with a shape. This includes possible paragraphs, bulleting and geometry shape on which the text may be laid out. -->
		/// </summary>
		public const string txBody = _NamespaceStrict + "/txBody";

		// editAs attribute
		/// <summary>
		/// <!-- This is an XSD Attribute -->
		/// </summary>
		private const string editAs_Attribute = "editAs";

		// fLocksWithSheet attribute
		/// <summary>
		/// <!-- This is an XSD Attribute -->
		/// </summary>
		private const string fLocksWithSheet_Attribute = "fLocksWithSheet";

		// fPrintsWithSheet attribute
		/// <summary>
		/// <!-- This is an XSD Attribute -->
		/// </summary>
		private const string fPrintsWithSheet_Attribute = "fPrintsWithSheet";

		// Macro attribute
		/// <summary>
		/// <!-- Macro -->
		/// </summary>
		public const string macro = "macro";

		// TextLink attribute
		/// <summary>
		/// <!-- TextLink -->
		/// </summary>
		public const string textlink = "textlink";

		// id attribute
		/// <summary>
		/// <!-- spid 1 -->
		/// </summary>
		public const string id = "id";

		// name attribute
		/// <summary>
		/// <!-- Spid 3 -->
		/// </summary>
		public const string name = "name";
		#endregion //constants

		#region constructors

		/// <summary>
		/// Initializes a new <see cref="DrawingMLSpreadsheetDrawing"/> definition.
		/// </summary>
		private DrawingMLSpreadsheetDrawing()
			: base(_NamespaceStrict, _NamespaceTransitional) { }

		#endregion //constructors

		#region properties

		#region NamespacePrefix

		/// <summary>
		/// Returns the standard namespace prefix for this namespace (overridden).
		/// </summary>
		public override string NamespacePrefix
		{
			// This prefix is also passed directly to every WriteStartElement call in this class,
			// so the two must remain the same value.
			get { return _NamespacePrefix; }
		}

		#endregion //NamespacePrefix

		#endregion //properties

		#region methods

		#region ReadCT_MarkerElement

		/// <summary>
		/// Reads a ST_TwoCellAnchor element that represents a CT_Marker complex type.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="elementName"></param>
		[Conditional("DEBUG")]
		private static void ReadCT_MarkerElement(XmlPartManagerBase partManager, string elementName)
		{
			// Attribute names are resolved to their Strict form and then dropped; this method is
			// compiled only in DEBUG builds, so calls to it vanish from release builds.
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeQName = attr.AttributeName;
				string attributeName = attributeQName.GetStrictQualifiedName(partManager.DocumentManager);
			}
		}

		#endregion //ReadCT_MarkerElement

		#region WriteCT_MarkerElement

		/// <summary>
		/// Writes a CT_Marker element.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="elementName"></param>
		private static void WriteCT_MarkerElement(XmlPartManagerBase partManager, string elementName)
		{
			// Only the start tag is emitted here; the caller writes the child col, colOff, row and
			// rowOff elements and closes the marker element.
			partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);
		}

		#endregion //WriteCT_MarkerElement

		#region ReadST_CoordinateElement

		/// <summary>
		/// Reads a ST_Coordinate element.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="elementName"></param>
		/// <param name="value"></param>
		private static void ReadST_CoordinateElement(XmlPartManagerBase partManager, string elementName, out ST_Coordinate value)
		{
			// The attribute loop resolves each name but acts on none of them, so attributes on a
			// coordinate element never change the parsed result.
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeQName = attr.AttributeName;
				string attributeName = attributeQName.GetStrictQualifiedName(partManager.DocumentManager);
			}

			// Only the element's text is parsed; any attributes read by the loop above are
			// ignored, so ST_Coordinate.Parse sees just the inner value.
			value = ST_Coordinate.Parse(partManager.XmlReadManager.CurrentElementValue);
		}

		#endregion //ReadST_CoordinateElement

		#region WriteST_CoordinateElement

		/// <summary>
		/// Writes a ST_Coordinate element.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="elementName"></param>
		/// <param name="value"></param>
		private static void WriteST_CoordinateElement(XmlPartManagerBase partManager, string elementName, ST_Coordinate value)
		{
			// The start tag is opened under the xdr prefix, and the coordinate's string form is
			// written as its text content.
			partManager.XmlWriteManager.WriteStartElement(elementName, _NamespacePrefix);

			partManager.XmlWriteManager.WriteValue(value.ToString());
		}

		#endregion //WriteST_CoordinateElement

		#region ReadAbsoluteAnchorElement

		/// <summary>
		/// Reads an absoluteAnchor element that represents a CT_AbsoluteAnchor complex type.
		/// </summary>
		/// <param name="partManager"></param>
		[Conditional("DEBUG")]
		public static void ReadAbsoluteAnchorElement(XmlPartManagerBase partManager)
		{
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeQName = attr.AttributeName;
				string attributeName = attributeQName.GetStrictQualifiedName(partManager.DocumentManager);
			}
		}

		#endregion //ReadAbsoluteAnchorElement

		#region WriteAbsoluteAnchorElement

		/// <summary>
		/// Writes an absoluteAnchor element of a CT_AbsoluteAnchor element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void WriteAbsoluteAnchorElement(XmlPartManagerBase partManager)
		{
			// Only the start tag is written; pos, ext, the shape and clientData children are added
			// by the caller.
			partManager.XmlWriteManager.WriteStartElement(DrawingMLSpreadsheetDrawing.absoluteAnchor, _NamespacePrefix);
		}

		#endregion //WriteAbsoluteAnchorElement

		#region ReadClientDataElement

		/// <summary>
		/// Reads a ST_TwoCellAnchorElement that represents a CT_ClientData element.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="fLocksWithSheetValue">fLocksWithSheet</param>
		/// <param name="fPrintsWithSheetValue">fPrintsWithSheet</param>
		public static void ReadClientDataElement(XmlPartManagerBase partManager, out bool fLocksWithSheetValue, out bool fPrintsWithSheetValue)
		{
			// Both flags default to true before the attributes are scanned, so a clientData
			// element with no fLocksWithSheet or fPrintsWithSheet attribute reads back as locked
			// and printed.
			fLocksWithSheetValue = true;
			fPrintsWithSheetValue = true;

			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeQName = attr.AttributeName;
				string attributeName = attributeQName.GetStrictQualifiedName(partManager.DocumentManager);
				// Names are compared after conversion to their Strict qualified form, so the same
				// switch handles Transitional and Strict documents; unknown attributes fall
				// through to the default case and are ignored.
				switch (attributeName)
				{
					case fLocksWithSheet_Attribute:
						fLocksWithSheetValue = ST_OnOff.ParseBool(attr.Value);
						break;

					case fPrintsWithSheet_Attribute:
						fPrintsWithSheetValue = ST_OnOff.ParseBool(attr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion //ReadClientDataElement

		#region WriteClientDataElement

		/// <summary>
		/// Writes a clientData element (v2-15) of a CT_ClientData element.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is writing the file.</param>
		/// <param name="fLocksWithSheetValue">fLocksWithSheet</param>
		/// <param name="fPrintsWithSheetValue">fPrintsWithSheet</param>
		public static void WriteClientDataElement(
			XmlPartManagerBase partManager,
			bool fLocksWithSheetValue= true,
			bool fPrintsWithSheetValue= true)
		{
			partManager.XmlWriteManager.WriteStartElement(DrawingMLSpreadsheetDrawing.clientData, _NamespacePrefix);

			string strValue;

			// An attribute is written only when its flag is false. Because the reader treats an
			// absent attribute as true, omitting it for true still round-trips. For example,
			// (true, false) writes only fPrintsWithSheet.
			if (fLocksWithSheetValue != true)
			{
				strValue = ST_OnOff.ToString(fLocksWithSheetValue);
				partManager.XmlWriteManager.WriteAttribute(DrawingMLSpreadsheetDrawing.fLocksWithSheet_Attribute, strValue);
			}

			// This follows the same omit-when-true rule as fLocksWithSheet, so it must stay in
			// step with the defaults set in ReadClientDataElement.
			if (fPrintsWithSheetValue != true)
			{
				strValue = ST_OnOff.ToString(fPrintsWithSheetValue);
				partManager.XmlWriteManager.WriteAttribute(DrawingMLSpreadsheetDrawing.fPrintsWithSheet_Attribute, strValue);
			}
		}

		#endregion //WriteClientDataElement

		#region ReadColElement

		/// <summary>
		/// Reads a col element (v2-29) that represents an <see cref="Int32"/>.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is reading the file.</param>
		/// <param name="value">The parsed value.</param>
		public static void ReadColElement(XmlPartManagerBase partManager, out int value)
		{
			// col is a plain integer cell index. The sub-cell offset is carried separately by
			// colOff as a coordinate.
			ReadXmlIntElement(partManager, col, out value);
		}

		#endregion //ReadColElement

		#region WriteColElement

		/// <summary>
		/// Writes a col element (v2-29) that represents an <see cref="Int32"/>.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is writing the file.</param>
		/// <param name="value">The value to write.</param>
		public static void WriteColElement(XmlPartManagerBase partManager, int value)
		{
			WriteXmlIntElement(partManager, col, _NamespacePrefix, value);
		}

		#endregion //WriteColElement

		#region ReadColOffElement

		/// <summary>
		/// Reads a colOff element (v2-30) that represents an ST_Coordinate.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is reading the file.</param>
		/// <param name="value">The parsed value.</param>
		public static void ReadColOffElement(XmlPartManagerBase partManager, out ST_Coordinate value)
		{
			ReadST_CoordinateElement(partManager, colOff, out value);
		}

		#endregion //ReadColOffElement

		#region WriteColOffElement

		/// <summary>
		/// Writes a colOff element (v2-30) that represents an ST_Coordinate.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is writing the file.</param>
		/// <param name="value">The value to write.</param>
		public static void WriteColOffElement(XmlPartManagerBase partManager, ST_Coordinate value)
		{
			WriteST_CoordinateElement(partManager, colOff, value);
		}

		#endregion //WriteColOffElement

		#region ReadExtElement

		/// <summary>
		/// Reads a ext element (v2-31) that represents a version of CT_PositiveSize2D.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is reading the file.</param>
		/// <param name="cxValue">cx</param>
		/// <param name="cyValue">cy</param>
		public static void ReadExtElement(XmlPartManagerBase partManager, out ST_PositiveCoordinate cxValue, out ST_PositiveCoordinate cyValue)
		{
			// ext reuses the shared CT_PositiveSize2D reader under this namespace's element name,
			// so cx and cy are parsed as positive coordinates.
			DrawingMLMain.ReadCT_PositiveSize2DElement(partManager, ext, out cxValue, out cyValue);
		}

		#endregion //ReadExtElement

		#region WriteExtElement

		/// <summary>
		/// Writes a ext element (v2-31) that represents a version of CT_PositiveSize2D.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is writing the file.</param>
		/// <param name="cxValue">cx</param>
		/// <param name="cyValue">cy</param>
		public static void WriteExtElement(XmlPartManagerBase partManager, ST_PositiveCoordinate cxValue, ST_PositiveCoordinate cyValue)
		{
			DrawingMLMain.WriteCT_PositiveSize2DElement(partManager, ext, cxValue, cyValue);
		}

		#endregion //WriteExtElement

		#region ReadFromElement

		/// <summary>
		/// Reads a from element (v2-33) that represents a CT_Marker complex type.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is reading the file.</param>
		[Conditional("DEBUG")]
		public static void ReadFromElement(XmlPartManagerBase partManager)
		{
			// This is compiled only in DEBUG builds; in release builds calls to it are removed,
			// and the marker children are read by their own methods.
			ReadCT_MarkerElement(partManager, from);
		}

		#endregion //ReadFromElement

		#region WriteFromElement

		/// <summary>
		/// Writes a from element (v2-28) that represents a CT_Marker complex type.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is writing the file.</param>
		public static void WriteFromElement(XmlPartManagerBase partManager)
		{
			WriteCT_MarkerElement(partManager, from);
		}

		#endregion //WriteFromElement

		#region ReadOneCellAnchorElement

		/// <summary>
		/// Reads an oneCellAnchor element that represents a CT_OneCellAnchor complex type.
		/// </summary>
		/// <param name="partManager"></param>
		[Conditional("DEBUG")]
		public static void ReadOneCellAnchorElement(XmlPartManagerBase partManager)
		{
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeQName = attr.AttributeName;
				string attributeName = attributeQName.GetStrictQualifiedName(partManager.DocumentManager);
			}
		}

		#endregion //ReadOneCellAnchorElement

		#region WriteOneCellAnchorElement

		/// <summary>
		/// Writes an oneCellAnchor element of a CT_OneCellAnchor element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void WriteOneCellAnchorElement(XmlPartManagerBase partManager)
		{
			// Only the start tag is written; the caller supplies the from marker, the ext element
			// and the anchored object.
			partManager.XmlWriteManager.WriteStartElement(DrawingMLSpreadsheetDrawing.oneCellAnchor, _NamespacePrefix);
		}

		#endregion //WriteOneCellAnchorElement

		#region ReadPosElement

		/// <summary>
		/// Reads a pos element (v2-34) that represents a version of CT_Point2D.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is reading the file.</param>
		/// <param name="xValue">x</param>
		/// <param name="yValue">y</param>
		public static void ReadPosElement(XmlPartManagerBase partManager, out ST_Coordinate xValue, out ST_Coordinate yValue)
		{
			// pos reuses the shared CT_Point2D reader, so x and y are signed coordinates, unlike
			// the positive ones read by ext.
			DrawingMLMain.ReadCT_Point2DElement(partManager, pos, out xValue, out yValue);
		}

		#endregion //ReadPosElement

		#region WritePosElement

		/// <summary>
		/// Writes a pos element (v2-34) that represents a version of CT_Point2D.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is writing the file.</param>
		/// <param name="xValue">x</param>
		/// <param name="yValue">y</param>
		public static void WritePosElement(XmlPartManagerBase partManager, ST_Coordinate xValue, ST_Coordinate yValue)
		{
			DrawingMLMain.WriteCT_Point2DElement(partManager, pos, xValue, yValue);
		}

		#endregion //WritePosElement

		#region ReadRowElement

		/// <summary>
		/// Reads a row element (v2-35) that represents an <see cref="Int32"/>.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is reading the file.</param>
		/// <param name="value">The parsed value.</param>
		public static void ReadRowElement(XmlPartManagerBase partManager, out int value)
		{
			// row is a plain integer cell index. The sub-cell offset is carried separately by
			// rowOff.
			ReadXmlIntElement(partManager, row, out value);
		}

		#endregion //ReadRowElement

		#region WriteRowElement

		/// <summary>
		/// Writes a row element (v2-35) that represents an <see cref="Int32"/>.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is writing the file.</param>
		/// <param name="value">The value to write.</param>
		public static void WriteRowElement(XmlPartManagerBase partManager, int value)
		{
			WriteXmlIntElement(partManager, row, _NamespacePrefix, value);
		}

		#endregion //WriteRowElement

		#region ReadRowOffElement

		/// <summary>
		/// Reads a rowOff element (v2-36) that represents an ST_Coordinate.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is reading the file.</param>
		/// <param name="value">The parsed value.</param>
		public static void ReadRowOffElement(XmlPartManagerBase partManager, out ST_Coordinate value)
		{
			ReadST_CoordinateElement(partManager, rowOff, out value);
		}

		#endregion //ReadRowOffElement

		#region WriteRowOffElement

		/// <summary>
		/// Writes a rowOff element (v2-36) that represents an ST_Coordinate.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is writing the file.</param>
		/// <param name="value">The value to write.</param>
		public static void WriteRowOffElement(XmlPartManagerBase partManager, ST_Coordinate value)
		{
			WriteST_CoordinateElement(partManager, rowOff, value);
		}

		#endregion //WriteRowOffElement

		#region ReadToElement

		/// <summary>
		/// Reads a to element (v2-27) that represents a CT_Marker complex type.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is reading the file.</param>
		[Conditional("DEBUG")]
		public static void ReadToElement(XmlPartManagerBase partManager)
		{
			ReadCT_MarkerElement(partManager, to);
		}

		#endregion //ReadToElement

		#region WriteToElement

		/// <summary>
		/// Writes a to element (v2-27) that represents a CT_Marker complex type.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is writing the file.</param>
		public static void WriteToElement(XmlPartManagerBase partManager)
		{
			WriteCT_MarkerElement(partManager, to);
		}

		#endregion //WriteToElement

		#region ReadTwoCellAnchorElement

		/// <summary>
		/// Reads a ST_TwoCellAnchor element that represents a CT_TwoCellAnchor complex type.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="editAsValue">editAs</param>
		public static void ReadTwoCellAnchorElement(XmlPartManagerBase partManager, out ST_EditAs editAsValue)
		{
			// twoCell is the default when editAs is absent. The writer omits the attribute for
			// exactly this value, so the two must change together.
			editAsValue = ST_EditAs.twoCell;

			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeQName = attr.AttributeName;
				string attributeName = attributeQName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case editAs_Attribute:
						// The current value is passed as the fallback, so an unrecognised editAs
						// string leaves the result at twoCell or at any value already set.
						editAsValue = ParseAttributeEnumValue<ST_EditAs>(attr.Value, editAsValue);
						break;

					default:
						break;
				}
			}
		}

		#endregion //ReadTwoCellAnchorElement

		#region WriteTwoCellAnchorElement

		/// <summary>
		/// Writes an twoCellAnchor element of a CT_TwoCellAnchor element.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="editAsValue">editAs</param>
		public static void WriteTwoCellAnchorElement(XmlPartManagerBase partManager, ST_EditAs editAsValue = ST_EditAs.twoCell)
		{
			partManager.XmlWriteManager.WriteStartElement(DrawingMLSpreadsheetDrawing.twoCellAnchor, _NamespacePrefix);

			// The default value twoCell is left unwritten, and ReadTwoCellAnchorElement restores
			// it when the attribute is missing.
			if (editAsValue != ST_EditAs.twoCell)
			{
				string strValue = GetEnumAttributeString<ST_EditAs>(editAsValue);
				partManager.XmlWriteManager.WriteAttribute(DrawingMLSpreadsheetDrawing.editAs_Attribute, strValue);
			}
		}

		#endregion //WriteTwoCellAnchorElement

		#region ReadWsDrElement

		/// <summary>
		/// Reads a wsDr element (v2-26) that represents a CT_Drawing complex type.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is reading the file.</param>
		[Conditional("DEBUG")]
		public static void ReadWsDrElement(XmlPartManagerBase partManager)
		{
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeQName = attr.AttributeName;
				string attributeName = attributeQName.GetStrictQualifiedName(partManager.DocumentManager);
			}
		}

		#endregion //ReadWsDrElement

		#region WriteWsDrElement

		/// <summary>
		/// Writes a wsDr element of a CT_Drawing element.
		/// </summary>
		/// <param name="partManager"></param>
		public static void WriteWsDrElement(XmlPartManagerBase partManager)
		{
			// wsDr is the root of the drawing part, so the namespaces declared on it are in scope
			// for every anchor and shape written beneath it.
			partManager.XmlWriteManager.WriteStartElement(DrawingMLSpreadsheetDrawing.wsDr, _NamespacePrefix);

			// Declare both the DrawingMLMain and SpreadsheetDrawing namespaces
			ST_ConformanceClass conformance = partManager.DocumentManager.Conformance;
			// Declaring the DrawingML main namespace on the root lets the a-prefixed shape
			// properties nested below use that prefix without redeclaring it on each element. The
			// conformance value read above is not passed to either declaration.
			partManager.XmlWriteManager.WriteNamespaceDeclaration(
				DrawingMLMain.Instance,
				false);
			partManager.XmlWriteManager.WriteNamespaceDeclaration(
				DrawingMLSpreadsheetDrawing.Instance,
				false);
		}

		#endregion //WriteWsDrElement

		#endregion //methods

		#region static members

		/// <summary>
		/// Gets the singleton instance of the <see cref="DrawingMLSpreadsheetDrawing"/> definition.
		/// </summary>
		public static readonly DrawingMLSpreadsheetDrawing Instance = new DrawingMLSpreadsheetDrawing();

		#endregion //static members
	}
}
