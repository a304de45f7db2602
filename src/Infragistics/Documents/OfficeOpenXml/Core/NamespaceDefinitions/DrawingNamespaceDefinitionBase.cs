/*
 * Shared base for drawing namespaces whose shape elements use the same local names under different
 * namespace URIs. A subclass passes its strict and transitional URIs to the constructor, and
 * GetNamespaceUri picks one of them by conformance. Element names are built by joining
 * StrictNamespaceUri and a local name, and every Write method starts its element under this
 * namespace's prefix. Read methods walk the current element's attributes through the part
 * manager's reader and compare strict attribute names. An attribute that is absent keeps a
 * default, and each Write method skips an optional attribute whose value equals the default the
 * matching Read method assumes. Lock, connection, blip fill and transform elements are passed to
 * DrawingMLMain, which reads and writes their DrawingML main types.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// Base of the namespaces whose elements hold a document's drawings (the spreadsheet drawing
	/// namespace in workbooks, the picture namespace in word processing documents). The shape elements
	/// have the same local names in each; their strict names are given here for the namespace at hand.
	/// </summary>
	internal abstract class DrawingNamespaceDefinitionBase : XmlNamespaceDefinitionBase
	{
		/// <summary>
		/// Set once by the subclass constructor and read only by GetNamespaceUri.
		/// </summary>
		private readonly string _strictNamespaceUri;
		private readonly string _transitionalNamespaceUri;

		protected DrawingNamespaceDefinitionBase(string strictNamespaceUri, string transitionalNamespaceUri)
		{
			_strictNamespaceUri = strictNamespaceUri;
			_transitionalNamespaceUri = transitionalNamespaceUri;
		}

		/// <summary>
		/// Strict conformance gives the strict URI; any other value gives the transitional one.
		/// </summary>
		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			return conformance == ST_ConformanceClass.strict ? _strictNamespaceUri : _transitionalNamespaceUri;
		}

		/// <summary>
		/// Joins StrictNamespaceUri and the local name with a slash, so for a namespace URI u, "sp"
		/// becomes u + "/sp"; the result matches the keys the rest of the code uses for strict
		/// element names.
		/// </summary>
		private string GetStrictElementName(string localName)
		{
			return this.StrictNamespaceUri + "/" + localName;
		}

		/// <summary>
		/// Each getter builds a new string on every call rather than caching it, so two calls
		/// return equal strings but not necessarily the same instance.
		/// </summary>
		public string cxnSp { get { return this.GetStrictElementName("cxnSp"); } }
		public string graphicFrame { get { return this.GetStrictElementName("graphicFrame"); } }
		public string grpSp { get { return this.GetStrictElementName("grpSp"); } }
		public string pic { get { return this.GetStrictElementName("pic"); } }
		public string sp { get { return this.GetStrictElementName("sp"); } }

		public string blipFill { get { return this.GetStrictElementName("blipFill"); } }
		public string cNvCxnSpPr { get { return this.GetStrictElementName("cNvCxnSpPr"); } }
		public string cNvGraphicFramePr { get { return this.GetStrictElementName("cNvGraphicFramePr"); } }
		public string cNvGrpSpPr { get { return this.GetStrictElementName("cNvGrpSpPr"); } }
		public string cNvPicPr { get { return this.GetStrictElementName("cNvPicPr"); } }
		public string cNvPr { get { return this.GetStrictElementName("cNvPr"); } }
		public string cNvSpPr { get { return this.GetStrictElementName("cNvSpPr"); } }
		public string grpSpPr { get { return this.GetStrictElementName("grpSpPr"); } }
		public string nvCxnSpPr { get { return this.GetStrictElementName("nvCxnSpPr"); } }
		public string nvGraphicFramePr { get { return this.GetStrictElementName("nvGraphicFramePr"); } }
		public string nvGrpSpPr { get { return this.GetStrictElementName("nvGrpSpPr"); } }
		public string nvPicPr { get { return this.GetStrictElementName("nvPicPr"); } }
		public string nvSpPr { get { return this.GetStrictElementName("nvSpPr"); } }
		public string spPr { get { return this.GetStrictElementName("spPr"); } }
		public string style { get { return this.GetStrictElementName("style"); } }
		public string txBody { get { return this.GetStrictElementName("txBody"); } }
		public string xfrm { get { return this.GetStrictElementName("xfrm"); } }

		// The locks and the connection ends inside the non-visual properties are DrawingML main
		// elements in every drawing namespace (ECMA-376 Part 1, 20.1.2.2.11, .13, .21, .36).
		public string cxnSpLocks { get { return DrawingMLMain.CxnSpLocksElementName; } }
		public string endCxn { get { return DrawingMLMain.EndCxnElementName; } }
		public string grpSpLocks { get { return DrawingMLMain.GrpSpLocksElementName; } }
		public string stCxn { get { return DrawingMLMain.StCxnElementName; } }

		#region Attribute names

		/// <summary>
		/// Local attribute names without a namespace, matched against the strict qualified names
		/// the helper below returns.
		/// </summary>
		private const string descr_Attribute = "descr";
		private const string fLocksText_Attribute = "fLocksText";
		private const string fPublished_Attribute = "fPublished";
		private const string hidden_Attribute = "hidden";
		private const string id_Attribute = "id";
		private const string macro_Attribute = "macro";
		private const string name_Attribute = "name";
		private const string preferRelativeResize_Attribute = "preferRelativeResize";
		private const string textlink_Attribute = "textlink";
		private const string title_Attribute = "title";
		private const string txBox_Attribute = "txBox";
		private const string bwMode_Attribute = "bwMode";

		#endregion // Attribute names

		#region Helpers

		/// <summary>
		/// Turns an attribute's name into its strict qualified form through the document manager,
		/// so every Read method compares names the same way in strict and transitional files.
		/// </summary>
		private static string GetStrictAttributeName(XmlPartManagerBase partManager, AttributeValue attribute)
		{
			QualifiedNameInfo attributeName = attribute.AttributeName;
			return attributeName.GetStrictQualifiedName(partManager.DocumentManager);
		}

		/// <summary>
		/// Starts an element of this namespace by its local name.
		/// </summary>
		private void WriteStart(XmlPartManagerBase partManager, string localName)
		{
			// Unlike the DrawingMLMain writers, this passes this namespace's prefix, so the
			// element is written in the subclass's namespace.
			partManager.XmlWriteManager.WriteStartElement(this.GetStrictElementName(localName), this.NamespacePrefix);
		}

		/// <summary>
		/// The macro and fPublished attributes of a graphic frame, connector or picture (fPublished is
		/// false when absent).
		/// </summary>
		private static void ReadMacroAndPublished(XmlPartManagerBase partManager, out string macroValue, out bool fPublishedValue)
		{
			// macro stays null and fPublished false when absent; with duplicates, the last
			// matching attribute wins.
			macroValue = null;
			fPublishedValue = false;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case macro_Attribute:
						macroValue = attribute.Value;
						break;
					case fPublished_Attribute:
						fPublishedValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		private void WriteMacroAndPublished(XmlPartManagerBase partManager, string localName, string macroValue, bool fPublishedValue)
		{
			this.WriteStart(partManager, localName);
			// macro is always handed to the writer, while fPublished is written only when true, so
			// a false value is left to the reader's default.
			partManager.XmlWriteManager.WriteAttribute(macro_Attribute, macroValue);
			if (fPublishedValue)
				partManager.XmlWriteManager.WriteAttribute(fPublished_Attribute, ST_OnOff.ToString(true));
		}

		internal static void ReadBwModeAttribute(XmlPartManagerBase partManager, out ST_BlackWhiteMode? bwModeValue)
		{
			// Stays null when bwMode is absent; a value the parser cannot map gets the enum's
			// default value rather than null.
			bwModeValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (GetStrictAttributeName(partManager, attribute) == bwMode_Attribute)
					bwModeValue = ParseAttributeEnumValue(attribute.Value, default(ST_BlackWhiteMode));
			}
		}

		private void WriteBwModeElement(XmlPartManagerBase partManager, string localName, ST_BlackWhiteMode? bwModeValue)
		{
			this.WriteStart(partManager, localName);
			// bwMode is written only when the caller supplies one, which mirrors the null that
			// ReadBwModeAttribute returns when it is absent.
			if (bwModeValue.HasValue)
				partManager.XmlWriteManager.WriteAttribute(bwMode_Attribute, GetEnumAttributeString(bwModeValue.Value));
		}

		#endregion // Helpers

		#region Shapes

		/// <summary>
		/// A shape (sp, 20.5.2.29 in spreadsheet drawings): its macro, text link, whether its text is
		/// locked with the sheet (true when absent) and whether it is published (false when absent).
		/// </summary>
		public void ReadSpElement(XmlPartManagerBase partManager, out string macroValue, out string textlinkValue, out bool fLocksTextValue, out bool fPublishedValue)
		{
			macroValue = null;
			textlinkValue = null;
			// fLocksText defaults to true and fPublished to false, the same defaults
			// WriteSpElement relies on when it omits them.
			fLocksTextValue = true;
			fPublishedValue = false;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case macro_Attribute:
						macroValue = attribute.Value;
						break;
					case textlink_Attribute:
						textlinkValue = attribute.Value;
						break;
					case fLocksText_Attribute:
						fLocksTextValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case fPublished_Attribute:
						fPublishedValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public void WriteSpElement(XmlPartManagerBase partManager, string macro, string textlink, bool fLocksText, bool fPublished)
		{
			this.WriteStart(partManager, "sp");
			partManager.XmlWriteManager.WriteAttribute(macro_Attribute, macro);
			partManager.XmlWriteManager.WriteAttribute(textlink_Attribute, textlink);
			// Only values that differ from the read defaults are written: fLocksText when false,
			// fPublished when true. Reading the written element back yields the same four values.
			if (fLocksText == false)
				partManager.XmlWriteManager.WriteAttribute(fLocksText_Attribute, ST_OnOff.ToString(false));
			if (fPublished)
				partManager.XmlWriteManager.WriteAttribute(fPublished_Attribute, ST_OnOff.ToString(true));
		}

		/// <summary>
		/// A connection shape (cxnSp, 20.5.2.13).
		/// </summary>
		public void ReadCxnSpElement(XmlPartManagerBase partManager, out string macroValue, out bool fPublishedValue)
		{
			// A connector, graphic frame and picture all carry just macro and fPublished, so they
			// share one reader and one writer that differ only in the element's local name.
			ReadMacroAndPublished(partManager, out macroValue, out fPublishedValue);
		}

		public void WriteCxnSpElement(XmlPartManagerBase partManager, string macroValue, bool fPublishedValue)
		{
			this.WriteMacroAndPublished(partManager, "cxnSp", macroValue, fPublishedValue);
		}

		/// <summary>
		/// A graphic frame (graphicFrame, 20.5.2.16).
		/// </summary>
		public void ReadGraphicFrameElement(XmlPartManagerBase partManager, out string macroValue, out bool fPublishedValue)
		{
			ReadMacroAndPublished(partManager, out macroValue, out fPublishedValue);
		}

		public void WriteGraphicFrameElement(XmlPartManagerBase partManager, string macroValue, bool fPublishedValue)
		{
			this.WriteMacroAndPublished(partManager, "graphicFrame", macroValue, fPublishedValue);
		}

		/// <summary>
		/// A picture (pic, 20.5.2.25).
		/// </summary>
		public void ReadPicElement(XmlPartManagerBase partManager, out string macroValue, out bool fPublishedValue)
		{
			ReadMacroAndPublished(partManager, out macroValue, out fPublishedValue);
		}

		public void WritePicElement(XmlPartManagerBase partManager, string macroValue, bool fPublishedValue)
		{
			this.WriteMacroAndPublished(partManager, "pic", macroValue, fPublishedValue);
		}

		/// <summary>
		/// A group shape (grpSp, 20.5.2.17); no attributes.
		/// </summary>
		public void WriteGrpSpElement(XmlPartManagerBase partManager)
		{
			// Starts the group element without attributes; its children are written by later
			// calls.
			this.WriteStart(partManager, "grpSp");
		}

		#endregion // Shapes

		#region Non-visual properties

		/// <summary>
		/// The non-visual drawing properties (cNvPr, 20.5.2.8; CT_NonVisualDrawingProps 20.1.2.2.8):
		/// id and name (required), description and title (null when absent), hidden (false when absent).
		/// </summary>
		public void ReadCNvPrElement(XmlPartManagerBase partManager, out ST_DrawingElementId idValue, out string nameValue, out string descrValue, out bool hiddenValue, out string titleValue)
		{
			// id stays 0 and name null when absent, even though both are required; hidden defaults
			// to false.
			idValue = 0;
			nameValue = null;
			descrValue = null;
			hiddenValue = false;
			titleValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case id_Attribute:
						idValue = ST_DrawingElementId.Parse(attribute.Value);
						break;
					case name_Attribute:
						nameValue = attribute.Value;
						break;
					case descr_Attribute:
						descrValue = attribute.Value;
						break;
					case hidden_Attribute:
						hiddenValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case title_Attribute:
						titleValue = attribute.Value;
						break;
				}
			}
		}

		public void WriteCNvPrElement(XmlPartManagerBase partManager, ST_DrawingElementId idValue, string nameValue, string descrValue, bool hiddenValue, string titleValue)
		{
			this.WriteStart(partManager, "cNvPr");
			partManager.XmlWriteManager.WriteAttribute(id_Attribute, idValue.ToString());
			// name is required, so a null name is written as an empty string instead of being left
			// out.
			partManager.XmlWriteManager.WriteAttribute(name_Attribute, nameValue ?? string.Empty);
			// descr and title are left out when null or empty, so an empty description is read
			// back as null, not as an empty string.
			if (string.IsNullOrEmpty(descrValue) == false)
				partManager.XmlWriteManager.WriteAttribute(descr_Attribute, descrValue);
			if (hiddenValue)
				partManager.XmlWriteManager.WriteAttribute(hidden_Attribute, ST_OnOff.ToString(true));
			if (string.IsNullOrEmpty(titleValue) == false)
				partManager.XmlWriteManager.WriteAttribute(title_Attribute, titleValue);
		}

		/// <summary>
		/// The non-visual shape properties (cNvSpPr, 20.5.2.9): whether the shape is a text box (false
		/// when absent).
		/// </summary>
		public void ReadCNvSpPrElement(XmlPartManagerBase partManager, out bool txBoxValue)
		{
			// Stays false when txBox is absent, matching WriteCNvSpPrElement, which writes it only
			// when true.
			txBoxValue = false;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (GetStrictAttributeName(partManager, attribute) == txBox_Attribute)
					txBoxValue = ST_OnOff.ParseBool(attribute.Value);
			}
		}

		public void WriteCNvSpPrElement(XmlPartManagerBase partManager, bool txBoxValue)
		{
			this.WriteStart(partManager, "cNvSpPr");
			if (txBoxValue)
				partManager.XmlWriteManager.WriteAttribute(txBox_Attribute, ST_OnOff.ToString(true));
		}

		/// <summary>
		/// The non-visual picture properties (cNvPicPr, 20.5.2.7): whether resizing keeps to the
		/// picture's original size (true when absent).
		/// </summary>
		public void ReadCNvPicPrElement(XmlPartManagerBase partManager, out bool preferRelativeResizeValue)
		{
			// Defaults to true, so WriteCNvPicPrElement writes the attribute only when the value
			// is false.
			preferRelativeResizeValue = true;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (GetStrictAttributeName(partManager, attribute) == preferRelativeResize_Attribute)
					preferRelativeResizeValue = ST_OnOff.ParseBool(attribute.Value);
			}
		}

		public void WriteCNvPicPrElement(XmlPartManagerBase partManager, bool preferRelativeResizeValue)
		{
			this.WriteStart(partManager, "cNvPicPr");
			if (preferRelativeResizeValue == false)
				partManager.XmlWriteManager.WriteAttribute(preferRelativeResize_Attribute, ST_OnOff.ToString(false));
		}

		/// <summary>
		/// The non-visual properties without attributes (cNvCxnSpPr, cNvGraphicFramePr, cNvGrpSpPr and
		/// the nv...Pr containers).
		/// </summary>
		public void WriteCNvCxnSpPrElement(XmlPartManagerBase partManager) { this.WriteStart(partManager, "cNvCxnSpPr"); }
		public void WriteCNvGraphicFramePrElement(XmlPartManagerBase partManager) { this.WriteStart(partManager, "cNvGraphicFramePr"); }
		public void WriteCNvGrpSpPrElement(XmlPartManagerBase partManager) { this.WriteStart(partManager, "cNvGrpSpPr"); }
		public void WriteNvCxnSpPrElement(XmlPartManagerBase partManager) { this.WriteStart(partManager, "nvCxnSpPr"); }
		public void WriteNvGraphicFramePrElement(XmlPartManagerBase partManager) { this.WriteStart(partManager, "nvGraphicFramePr"); }
		public void WriteNvGrpSpPrElement(XmlPartManagerBase partManager) { this.WriteStart(partManager, "nvGrpSpPr"); }
		public void WriteNvPicPrElement(XmlPartManagerBase partManager) { this.WriteStart(partManager, "nvPicPr"); }
		public void WriteNvSpPrElement(XmlPartManagerBase partManager) { this.WriteStart(partManager, "nvSpPr"); }

		/// <summary>
		/// The locks of a connector (a:cxnSpLocks) inside cNvCxnSpPr.
		/// </summary>
		public void ReadCxnSpLocksElement(XmlPartManagerBase partManager, out bool noGrp, out bool noSelect, out bool noRot, out bool noChangeAspect, out bool noMove, out bool noResize, out bool noEditPoints, out bool noAdjustHandles, out bool noChangeArrowheads, out bool noChangeShapeType)
		{
			// The lock elements belong to DrawingML main in every drawing namespace, so both
			// directions are handed to DrawingMLMain unchanged.
			DrawingMLMain.ReadCxnSpLocksElement(partManager, out noGrp, out noSelect, out noRot, out noChangeAspect, out noMove, out noResize, out noEditPoints, out noAdjustHandles, out noChangeArrowheads, out noChangeShapeType);
		}

		public void WriteCxnSpLocksElement(XmlPartManagerBase partManager, bool noGrp, bool noSelect, bool noRot, bool noChangeAspect, bool noMove, bool noResize, bool noEditPoints, bool noAdjustHandles, bool noChangeArrowheads, bool noChangeShapeType)
		{
			DrawingMLMain.WriteCxnSpLocksElement(partManager, noGrp, noSelect, noRot, noChangeAspect, noMove, noResize, noEditPoints, noAdjustHandles, noChangeArrowheads, noChangeShapeType);
		}

		/// <summary>
		/// The locks of a group (a:grpSpLocks) inside cNvGrpSpPr.
		/// </summary>
		public void ReadGrpSpLocksElement(XmlPartManagerBase partManager, out bool noGrp, out bool noUngrp, out bool noSelect, out bool noRot, out bool noChangeAspect, out bool noMove, out bool noResize)
		{
			DrawingMLMain.ReadGrpSpLocksElement(partManager, out noGrp, out noUngrp, out noSelect, out noRot, out noChangeAspect, out noMove, out noResize);
		}

		public void WriteGrpSpLocksElement(XmlPartManagerBase partManager, bool noGrp, bool noUngrp, bool noSelect, bool noRot, bool noChangeAspect, bool noMove, bool noResize)
		{
			DrawingMLMain.WriteGrpSpLocksElement(partManager, noGrp, noUngrp, noSelect, noRot, noChangeAspect, noMove, noResize);
		}

		/// <summary>
		/// The shape a connector starts and ends at (a:stCxn, a:endCxn).
		/// </summary>
		public void ReadStCxnElement(XmlPartManagerBase partManager, out uint idValue, out uint idxValue)
		{
			// stCxn and endCxn share one connection type, so one reader serves both; only the
			// writers differ, each writing its own element name.
			DrawingMLMain.ReadCT_ConnectionElement(partManager, out idValue, out idxValue);
		}

		public void WriteStCxnElement(XmlPartManagerBase partManager, uint idValue, uint idxValue)
		{
			DrawingMLMain.WriteStCxnElement(partManager, idValue, idxValue);
		}

		public void ReadEndCxnElement(XmlPartManagerBase partManager, out uint idValue, out uint idxValue)
		{
			DrawingMLMain.ReadCT_ConnectionElement(partManager, out idValue, out idxValue);
		}

		public void WriteEndCxnElement(XmlPartManagerBase partManager, uint idValue, uint idxValue)
		{
			DrawingMLMain.WriteEndCxnElement(partManager, idValue, idxValue);
		}

		#endregion // Non-visual properties

		#region Visual properties

		/// <summary>
		/// The visual properties of a shape, connector or picture (spPr, 20.5.2.30): the black and
		/// white mode, null when absent.
		/// </summary>
		public void ReadSpPrElement(XmlPartManagerBase partManager, out ST_BlackWhiteMode? bwModeValue)
		{
			// spPr and grpSpPr both carry only bwMode and share ReadBwModeAttribute; they differ
			// only in which element the writer starts.
			ReadBwModeAttribute(partManager, out bwModeValue);
		}

		public void WriteSpPrElement(XmlPartManagerBase partManager, ST_BlackWhiteMode? bwModeValue)
		{
			this.WriteBwModeElement(partManager, "spPr", bwModeValue);
		}

		/// <summary>
		/// The visual properties of a group (grpSpPr, 20.5.2.18).
		/// </summary>
		public void ReadGrpSpPrElement(XmlPartManagerBase partManager, out ST_BlackWhiteMode? bwModeValue)
		{
			ReadBwModeAttribute(partManager, out bwModeValue);
		}

		public void WriteGrpSpPrElement(XmlPartManagerBase partManager, ST_BlackWhiteMode? bwModeValue)
		{
			this.WriteBwModeElement(partManager, "grpSpPr", bwModeValue);
		}

		/// <summary>
		/// The picture fill of a picture (blipFill, 20.5.2.2): dpi and rotWithShape, null when absent.
		/// </summary>
		public void ReadBlipFillElement(XmlPartManagerBase partManager, out uint? dpiValue, out bool? rotWithShapeValue)
		{
			// Only the attributes are read here, through DrawingMLMain's reader for the blip fill
			// type; dpi and rotWithShape stay null when absent.
			DrawingMLMain.ReadCT_BlipFillPropertiesAttributes(partManager, out dpiValue, out rotWithShapeValue);
		}

		public void WriteBlipFillElement(XmlPartManagerBase partManager, uint? dpiValue, bool? rotWithShapeValue)
		{
			// The element name and prefix come from this namespace while DrawingMLMain writes the
			// attributes, so the blipFill element carries this namespace's prefix.
			DrawingMLMain.WriteCT_BlipFillPropertiesElement(partManager, this.blipFill, this.NamespacePrefix, dpiValue, rotWithShapeValue);
		}

		/// <summary>
		/// The transform of a graphic frame (xfrm, 20.5.2.36): rotation (0 when absent) and flips
		/// (false when absent).
		/// </summary>
		public void ReadXfrmElement(XmlPartManagerBase partManager, out ST_Angle rotValue, out bool flipHValue, out bool flipVValue)
		{
			// Rotation and flips come from DrawingMLMain's transform reader; the element itself
			// belongs to this namespace.
			DrawingMLMain.ReadCT_Transform2DAttributes(partManager, out rotValue, out flipHValue, out flipVValue);
		}

		public void WriteXfrmElement(XmlPartManagerBase partManager, ST_Angle rotValue, bool flipHValue, bool flipVValue)
		{
			// As with blipFill, the xfrm name and prefix come from this namespace and the
			// attribute writing from DrawingMLMain.
			DrawingMLMain.WriteCT_Transform2DElement(partManager, this.xfrm, this.NamespacePrefix, rotValue, flipHValue, flipVValue);
		}

		/// <summary>
		/// The style and the text body of a shape (style 20.5.2.31, txBody 20.5.2.33); no attributes.
		/// </summary>
		public void WriteStyleElement(XmlPartManagerBase partManager)
		{
			// style and txBody have no attributes, so only the start element is written and their
			// children come from later calls.
			this.WriteStart(partManager, "style");
		}

		public void WriteTxBodyElement(XmlPartManagerBase partManager)
		{
			this.WriteStart(partManager, "txBody");
		}

		#endregion // Visual properties
	}
}
