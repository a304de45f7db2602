/*
 * Turns the attributes of DrawingML shape, picture, line, fill, color and text elements into
 * values and back, for the part managers that read and write drawings. Every read form works on
 * the element the part manager's reader is on: it sets each output to null or the schema default,
 * walks the element's attributes, matches each strict attribute name against the constants here
 * and parses the value, so attributes it does not know are skipped. Every write form starts its
 * element through WriteStart under the strict name and adds its attributes at once, leaving out
 * those that are null or equal to the default, so the caller writes children and ends the element
 * afterwards. Elements of one schema type, such as srcRect and fillRect or rPr and defRPr, share
 * one private reader or writer and differ only in the name passed in. The document's conformance
 * class, taken from the document manager, sets the text form of percentages both ways.
 */
using Infragistics.Documents.Excel;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// The DrawingML main elements of shapes, pictures, lines, fills, colors and text (ECMA-376 Part 1,
	/// 20.1 and 21.1): each read form gives the element's attributes (absent optional attributes as
	/// null or as the schema's default), each write form starts the element and writes its attributes;
	/// the caller writes the children and ends the element.
	/// </summary>
	internal sealed partial class DrawingMLMain
	{
		#region Element names

		/// <summary>
		/// Element names are the strict DrawingML namespace, a slash and the local name: the form
		/// WriteStart hands to WriteStartElement with the class's prefix, and the form the element
		/// name properties further down return.
		/// </summary>
		private const string alpha_Element = StrictNamespace + "/alpha";
		private const string alphaMod_Element = StrictNamespace + "/alphaMod";
		private const string alphaOff_Element = StrictNamespace + "/alphaOff";
		private const string avLst_Element = StrictNamespace + "/avLst";
		private const string blip_Element = StrictNamespace + "/blip";
		private const string blipFill_Element = StrictNamespace + "/blipFill";
		private const string blue_Element = StrictNamespace + "/blue";
		private const string blueMod_Element = StrictNamespace + "/blueMod";
		private const string blueOff_Element = StrictNamespace + "/blueOff";
		private const string bodyPr_Element = StrictNamespace + "/bodyPr";
		private const string chExt_Element = StrictNamespace + "/chExt";
		private const string chOff_Element = StrictNamespace + "/chOff";
		private const string comp_Element = StrictNamespace + "/comp";
		private const string cs_Element = StrictNamespace + "/cs";
		private const string cxnSpLocks_Element = StrictNamespace + "/cxnSpLocks";
		private const string defRPr_Element = StrictNamespace + "/defRPr";
		private const string ea_Element = StrictNamespace + "/ea";
		private const string effectRef_Element = StrictNamespace + "/effectRef";
		private const string endCxn_Element = StrictNamespace + "/endCxn";
		private const string ext_Element = StrictNamespace + "/ext";
		private const string fillRect_Element = StrictNamespace + "/fillRect";
		private const string fillRef_Element = StrictNamespace + "/fillRef";
		private const string fontRef_Element = StrictNamespace + "/fontRef";
		private const string gd_Element = StrictNamespace + "/gd";
		private const string graphic_Element = StrictNamespace + "/graphic";
		private const string graphicData_Element = StrictNamespace + "/graphicData";
		private const string graphicFrameLocks_Element = StrictNamespace + "/graphicFrameLocks";
		private const string gray_Element = StrictNamespace + "/gray";
		private const string green_Element = StrictNamespace + "/green";
		private const string greenMod_Element = StrictNamespace + "/greenMod";
		private const string greenOff_Element = StrictNamespace + "/greenOff";
		private const string grpSpLocks_Element = StrictNamespace + "/grpSpLocks";
		private const string headEnd_Element = StrictNamespace + "/headEnd";
		private const string hue_Element = StrictNamespace + "/hue";
		private const string hueMod_Element = StrictNamespace + "/hueMod";
		private const string hueOff_Element = StrictNamespace + "/hueOff";
		private const string inv_Element = StrictNamespace + "/inv";
		private const string latin_Element = StrictNamespace + "/latin";
		private const string ln_Element = StrictNamespace + "/ln";
		private const string lnRef_Element = StrictNamespace + "/lnRef";
		private const string lstStyle_Element = StrictNamespace + "/lstStyle";
		private const string lum_Element = StrictNamespace + "/lum";
		private const string lumMod_Element = StrictNamespace + "/lumMod";
		private const string lumOff_Element = StrictNamespace + "/lumOff";
		private const string lvl1pPr_Element = StrictNamespace + "/lvl1pPr";
		private const string noFill_Element = StrictNamespace + "/noFill";
		private const string off_Element = StrictNamespace + "/off";
		private const string p_Element = StrictNamespace + "/p";
		private const string picLocks_Element = StrictNamespace + "/picLocks";
		private const string pPr_Element = StrictNamespace + "/pPr";
		private const string prstClr_Element = StrictNamespace + "/prstClr";
		private const string prstGeom_Element = StrictNamespace + "/prstGeom";
		private const string r_Element = StrictNamespace + "/r";
		private const string red_Element = StrictNamespace + "/red";
		private const string redMod_Element = StrictNamespace + "/redMod";
		private const string redOff_Element = StrictNamespace + "/redOff";
		private const string rPr_Element = StrictNamespace + "/rPr";
		private const string sat_Element = StrictNamespace + "/sat";
		private const string satMod_Element = StrictNamespace + "/satMod";
		private const string satOff_Element = StrictNamespace + "/satOff";
		private const string schemeClr_Element = StrictNamespace + "/schemeClr";
		private const string shade_Element = StrictNamespace + "/shade";
		private const string solidFill_Element = StrictNamespace + "/solidFill";
		private const string spLocks_Element = StrictNamespace + "/spLocks";
		private const string srcRect_Element = StrictNamespace + "/srcRect";
		private const string srgbClr_Element = StrictNamespace + "/srgbClr";
		private const string stCxn_Element = StrictNamespace + "/stCxn";
		private const string stretch_Element = StrictNamespace + "/stretch";
		private const string sysClr_Element = StrictNamespace + "/sysClr";
		private const string t_Element = StrictNamespace + "/t";
		private const string tailEnd_Element = StrictNamespace + "/tailEnd";
		private const string tint_Element = StrictNamespace + "/tint";
		private const string xfrm_Element = StrictNamespace + "/xfrm";

		#endregion // Element names

		#region Attribute names

		/// <summary>
		/// Attribute names are bare local names, because DrawingML attributes are unqualified; they
		/// are compared with what GetStrictAttributeName gives for each attribute of the current
		/// element.
		/// </summary>
		private const string algn_Attribute = "algn";
		private const string altLang_Attribute = "altLang";
		private const string anchor_Attribute = "anchor";
		private const string anchorCtr_Attribute = "anchorCtr";
		private const string b_Attribute = "b";
		private const string baseline_Attribute = "baseline";
		private const string bIns_Attribute = "bIns";
		private const string bmk_Attribute = "bmk";
		private const string cap_Attribute = "cap";
		private const string cmpd_Attribute = "cmpd";
		private const string compatLnSpc_Attribute = "compatLnSpc";
		private const string cstate_Attribute = "cstate";
		private const string defTabSz_Attribute = "defTabSz";
		private const string dirty_Attribute = "dirty";
		private const string dpi_Attribute = "dpi";
		private const string eaLnBrk_Attribute = "eaLnBrk";
		private const string err_Attribute = "err";
		private const string flipH_Attribute = "flipH";
		private const string flipV_Attribute = "flipV";
		private const string fmla_Attribute = "fmla";
		private const string fontAlgn_Attribute = "fontAlgn";
		private const string forceAA_Attribute = "forceAA";
		private const string fromWordArt_Attribute = "fromWordArt";
		private const string hangingPunct_Attribute = "hangingPunct";
		private const string horzOverflow_Attribute = "horzOverflow";
		private const string i_Attribute = "i";
		private const string id_Attribute = "id";
		private const string idx_Attribute = "idx";
		private const string indent_Attribute = "indent";
		private const string kern_Attribute = "kern";
		private const string kumimoji_Attribute = "kumimoji";
		private const string l_Attribute = "l";
		private const string lang_Attribute = "lang";
		private const string latinLnBrk_Attribute = "latinLnBrk";
		private const string len_Attribute = "len";
		private const string lIns_Attribute = "lIns";
		private const string lvl_Attribute = "lvl";
		private const string marL_Attribute = "marL";
		private const string marR_Attribute = "marR";
		private const string noAdjustHandles_Attribute = "noAdjustHandles";
		private const string noChangeArrowheads_Attribute = "noChangeArrowheads";
		private const string noChangeAspect_Attribute = "noChangeAspect";
		private const string noChangeShapeType_Attribute = "noChangeShapeType";
		private const string noCrop_Attribute = "noCrop";
		private const string noDrilldown_Attribute = "noDrilldown";
		private const string noEditPoints_Attribute = "noEditPoints";
		private const string noGrp_Attribute = "noGrp";
		private const string noMove_Attribute = "noMove";
		private const string noProof_Attribute = "noProof";
		private const string noResize_Attribute = "noResize";
		private const string noRot_Attribute = "noRot";
		private const string normalizeH_Attribute = "normalizeH";
		private const string noSelect_Attribute = "noSelect";
		private const string noTextEdit_Attribute = "noTextEdit";
		private const string noUngrp_Attribute = "noUngrp";
		private const string numCol_Attribute = "numCol";
		private const string prst_Attribute = "prst";
		private const string r_Attribute = "r";
		private const string rIns_Attribute = "rIns";
		private const string rot_Attribute = "rot";
		private const string rotWithShape_Attribute = "rotWithShape";
		private const string rtl_Attribute = "rtl";
		private const string rtlCol_Attribute = "rtlCol";
		private const string smtClean_Attribute = "smtClean";
		private const string smtId_Attribute = "smtId";
		private const string spc_Attribute = "spc";
		private const string spcCol_Attribute = "spcCol";
		private const string spcFirstLastPara_Attribute = "spcFirstLastPara";
		private const string strike_Attribute = "strike";
		private const string sz_Attribute = "sz";
		private const string t_Attribute = "t";
		private const string tIns_Attribute = "tIns";
		private const string type_Attribute = "type";
		private const string u_Attribute = "u";
		private const string upright_Attribute = "upright";
		private const string uri_Attribute = "uri";
		private const string vert_Attribute = "vert";
		private const string vertOverflow_Attribute = "vertOverflow";
		private const string w_Attribute = "w";
		private const string wrap_Attribute = "wrap";

		/// <summary>
		/// These two include the relationships namespace, so an attribute matches them only when
		/// its strict name includes that namespace too.
		/// </summary>
		private const string embed_Attribute = OfficeDocumentRelationships.StrictNamespace + "/embed";
		private const string link_Attribute = OfficeDocumentRelationships.StrictNamespace + "/link";

		#endregion // Attribute names

		#region Helpers

		/// <summary>
		/// The conformance class of the document being read or written; percentages are parsed and
		/// printed in its form.
		/// </summary>
		private static ST_ConformanceClass GetConformance(XmlPartManagerBase partManager)
		{
			return partManager.DocumentManager.Conformance;
		}

		/// <summary>
		/// The val attribute of the current element; null when it has none.
		/// </summary>
		private static string ReadValAttribute(XmlPartManagerBase partManager)
		{
			// Returns null rather than a default so each caller picks its own: 0 for percentages,
			// the type's default for angles, the enum fallback for preset and scheme colors.
			string value = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (GetStrictAttributeName(partManager, attribute) == val_Attribute)
					value = attribute.Value;
			}
			return value;
		}

		/// <summary>
		/// Only starts the element; it stays open, so the attribute writes that follow land on it,
		/// and the caller writes any children and ends it.
		/// </summary>
		private static void WriteStart(XmlPartManagerBase partManager, string strictElementName)
		{
			partManager.XmlWriteManager.WriteStartElement(strictElementName, _NamespacePrefix);
		}

		private static void WriteBooleanAttribute(XmlPartManagerBase partManager, string attributeName, bool? value)
		{
			// A null value writes nothing, so an attribute that was absent on read stays absent on
			// write; true and false go out in ST_OnOff's text form.
			if (value.HasValue)
				partManager.XmlWriteManager.WriteAttribute(attributeName, ST_OnOff.ToString(value.Value));
		}

		/// <summary>
		/// A boolean attribute with a schema default is written only when it differs from the default.
		/// </summary>
		private static void WriteBooleanAttribute(XmlPartManagerBase partManager, string attributeName, bool value, bool defaultValue)
		{
			// For example noMove false against a default of false is left out, while noMove true
			// is written; the lock and flip writers all rely on this with a default of false.
			if (value != defaultValue)
				partManager.XmlWriteManager.WriteAttribute(attributeName, ST_OnOff.ToString(value));
		}

		private static void WriteIntAttribute(XmlPartManagerBase partManager, string attributeName, int? value)
		{
			// Invariant culture keeps the digits and minus sign free of the current culture, so
			// -5400000 is written the same on every machine.
			if (value.HasValue)
				partManager.XmlWriteManager.WriteAttribute(attributeName, value.Value.ToString(CultureInfo.InvariantCulture));
		}

		private static void WriteUIntAttribute(XmlPartManagerBase partManager, string attributeName, uint? value)
		{
			if (value.HasValue)
				partManager.XmlWriteManager.WriteAttribute(attributeName, value.Value.ToString(CultureInfo.InvariantCulture));
		}

		private static void WriteEnumAttribute<T>(XmlPartManagerBase partManager, string attributeName, T? value) where T : struct
		{
			// The text comes from GetEnumAttributeString; a null value writes nothing.
			if (value.HasValue)
				partManager.XmlWriteManager.WriteAttribute(attributeName, GetEnumAttributeString(value.Value));
		}

		private static int ParseInt(string value)
		{
			// NumberStyles.Integer allows surrounding white space and a leading sign but no
			// decimal point or group separator, so "1.5" throws FormatException and text beyond
			// the Int32 range throws OverflowException.
			return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		private static uint ParseUInt(string value)
		{
			// As ParseInt, but for the range 0 to 4294967295, so text such as "-1" throws
			// OverflowException.
			return uint.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		private static T? ParseOptionalEnum<T>(string value) where T : struct
		{
			// Callers use it only for an attribute that is present, with default(T), the enum's
			// zero value, as the fallback handed to ParseAttributeEnumValue; an absent attribute
			// keeps the null the caller preset.
			return ParseAttributeEnumValue(value, default(T));
		}

		/// <summary>
		/// Starts an element that has no attributes.
		/// </summary>
		private static void WriteEmptyElement(XmlPartManagerBase partManager, string strictElementName)
		{
			// No attributes does not mean no children: solidFill gets its color, p its runs and
			// avLst its guides after this call, before the caller ends the element.
			WriteStart(partManager, strictElementName);
		}

		#endregion // Helpers

		#region Color transforms (20.1.2.3)

		private static ST_Percentage ReadPercentageVal(XmlPartManagerBase partManager)
		{
			// An absent val reads as 0. Present text is parsed in the document's conformance form:
			// in ECMA-376 strict percentages carry a percent sign, as in 50%, while transitional
			// ones are whole thousandths of a percent, as in 50000.
			string value = ReadValAttribute(partManager);
			return value == null ? new ST_Percentage(0) : ST_Percentage.Parse(value, GetConformance(partManager));
		}

		private static void WritePercentageValElement(XmlPartManagerBase partManager, string strictElementName, ST_Percentage value)
		{
			WriteStart(partManager, strictElementName);
			// Unlike the optional attributes elsewhere, val is always written, even when it is 0,
			// in the same conformance form the read side parses.
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, value.ToString(GetConformance(partManager)));
		}

		/// <summary>
		/// The opacity of a color (alpha, 20.1.2.3.1).
		/// </summary>
		public static void ReadAlphaElement(XmlPartManagerBase partManager, out ST_PositiveFixedPercentage valValue)
		{
			// Shares ReadPercentageVal with the other percentage transforms, so an alpha element
			// without val reads as 0.
			valValue = ReadPercentageVal(partManager);
		}

		public static void WriteAlphaElement(XmlPartManagerBase partManager, ST_PositiveFixedPercentage valValue)
		{
			WriteStart(partManager, alpha_Element);
			// val is always written, in the form of the document's conformance class, the same
			// form ReadPercentageVal parses.
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valValue.ToString(GetConformance(partManager)));
		}

		/// <summary>
		/// The alpha modulation (alphaMod, 20.1.2.3.2).
		/// </summary>
		public static void ReadAlphaModElement(XmlPartManagerBase partManager, out ST_PositivePercentage valValue)
		{
			// alphaMod scales the opacity rather than setting it: 50% on a color at 80% alpha
			// leaves 40%.
			valValue = ReadPercentageVal(partManager);
		}

		public static void WriteAlphaModElement(XmlPartManagerBase partManager, ST_PositivePercentage valValue)
		{
			WriteStart(partManager, alphaMod_Element);
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valValue.ToString(GetConformance(partManager)));
		}

		/// <summary>
		/// The alpha offset (alphaOff, 20.1.2.3.3).
		/// </summary>
		public static void ReadAlphaOffElement(XmlPartManagerBase partManager, out ST_FixedPercentage valValue)
		{
			// alphaOff may be negative, since it shifts the opacity down as well as up; the same 0
			// default applies when val is absent.
			valValue = ReadPercentageVal(partManager);
		}

		public static void WriteAlphaOffElement(XmlPartManagerBase partManager, ST_FixedPercentage valValue)
		{
			WriteStart(partManager, alphaOff_Element);
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valValue.ToString(GetConformance(partManager)));
		}

		/// <summary>
		/// Each read and write pair below differs only in the element name passed to
		/// WritePercentageValElement; the read forms all parse val of whatever element the reader
		/// is on, with 0 when it is absent.
		/// </summary>
		public static void ReadBlueElement(XmlPartManagerBase partManager, out ST_Percentage valValue) { valValue = ReadPercentageVal(partManager); }
		public static void WriteBlueElement(XmlPartManagerBase partManager, ST_Percentage valValue) { WritePercentageValElement(partManager, blue_Element, valValue); }
		public static void ReadBlueModElement(XmlPartManagerBase partManager, out ST_Percentage valValue) { valValue = ReadPercentageVal(partManager); }
		public static void WriteBlueModElement(XmlPartManagerBase partManager, ST_Percentage valValue) { WritePercentageValElement(partManager, blueMod_Element, valValue); }
		public static void ReadBlueOffElement(XmlPartManagerBase partManager, out ST_Percentage valValue) { valValue = ReadPercentageVal(partManager); }
		public static void WriteBlueOffElement(XmlPartManagerBase partManager, ST_Percentage valValue) { WritePercentageValElement(partManager, blueOff_Element, valValue); }
		public static void ReadGreenElement(XmlPartManagerBase partManager, out ST_Percentage valValue) { valValue = ReadPercentageVal(partManager); }
		public static void WriteGreenElement(XmlPartManagerBase partManager, ST_Percentage valValue) { WritePercentageValElement(partManager, green_Element, valValue); }
		public static void ReadGreenModElement(XmlPartManagerBase partManager, out ST_Percentage valValue) { valValue = ReadPercentageVal(partManager); }
		public static void WriteGreenModElement(XmlPartManagerBase partManager, ST_Percentage valValue) { WritePercentageValElement(partManager, greenMod_Element, valValue); }
		public static void ReadGreenOffElement(XmlPartManagerBase partManager, out ST_Percentage valValue) { valValue = ReadPercentageVal(partManager); }
		public static void WriteGreenOffElement(XmlPartManagerBase partManager, ST_Percentage valValue) { WritePercentageValElement(partManager, greenOff_Element, valValue); }
		public static void ReadRedElement(XmlPartManagerBase partManager, out ST_Percentage valValue) { valValue = ReadPercentageVal(partManager); }
		public static void WriteRedElement(XmlPartManagerBase partManager, ST_Percentage valValue) { WritePercentageValElement(partManager, red_Element, valValue); }
		public static void ReadRedModElement(XmlPartManagerBase partManager, out ST_Percentage valValue) { valValue = ReadPercentageVal(partManager); }
		public static void WriteRedModElement(XmlPartManagerBase partManager, ST_Percentage valValue) { WritePercentageValElement(partManager, redMod_Element, valValue); }
		public static void ReadRedOffElement(XmlPartManagerBase partManager, out ST_Percentage valValue) { valValue = ReadPercentageVal(partManager); }
		public static void WriteRedOffElement(XmlPartManagerBase partManager, ST_Percentage valValue) { WritePercentageValElement(partManager, redOff_Element, valValue); }
		public static void ReadLumElement(XmlPartManagerBase partManager, out ST_Percentage valValue) { valValue = ReadPercentageVal(partManager); }
		public static void WriteLumElement(XmlPartManagerBase partManager, ST_Percentage valValue) { WritePercentageValElement(partManager, lum_Element, valValue); }
		/// <summary>
		/// lumMod and lumOff are separate children of the color, so a color changed by both is read
		/// through two calls, in the order the elements appear.
		/// </summary>
		public static void ReadLumModElement(XmlPartManagerBase partManager, out ST_Percentage valValue) { valValue = ReadPercentageVal(partManager); }
		public static void WriteLumModElement(XmlPartManagerBase partManager, ST_Percentage valValue) { WritePercentageValElement(partManager, lumMod_Element, valValue); }
		public static void ReadLumOffElement(XmlPartManagerBase partManager, out ST_Percentage valValue) { valValue = ReadPercentageVal(partManager); }
		public static void WriteLumOffElement(XmlPartManagerBase partManager, ST_Percentage valValue) { WritePercentageValElement(partManager, lumOff_Element, valValue); }
		public static void ReadSatElement(XmlPartManagerBase partManager, out ST_Percentage valValue) { valValue = ReadPercentageVal(partManager); }
		public static void WriteSatElement(XmlPartManagerBase partManager, ST_Percentage valValue) { WritePercentageValElement(partManager, sat_Element, valValue); }
		public static void ReadSatModElement(XmlPartManagerBase partManager, out ST_Percentage valValue) { valValue = ReadPercentageVal(partManager); }
		public static void WriteSatModElement(XmlPartManagerBase partManager, ST_Percentage valValue) { WritePercentageValElement(partManager, satMod_Element, valValue); }
		public static void ReadSatOffElement(XmlPartManagerBase partManager, out ST_Percentage valValue) { valValue = ReadPercentageVal(partManager); }
		public static void WriteSatOffElement(XmlPartManagerBase partManager, ST_Percentage valValue) { WritePercentageValElement(partManager, satOff_Element, valValue); }

		/// <summary>
		/// The hue of a color (hue, 20.1.2.3.14): an angle in 60000ths of a degree.
		/// </summary>
		public static void ReadHueElement(XmlPartManagerBase partManager, out ST_PositiveFixedAngle valValue)
		{
			// An absent val gives default(ST_PositiveFixedAngle); present text is parsed by the
			// angle type itself, with no conformance class, unlike the percentages.
			string value = ReadValAttribute(partManager);
			valValue = value == null ? default(ST_PositiveFixedAngle) : ST_PositiveFixedAngle.Parse(value);
		}

		public static void WriteHueElement(XmlPartManagerBase partManager, ST_PositiveFixedAngle valValue)
		{
			WriteStart(partManager, hue_Element);
			// The angle is printed by its own ToString, again without the conformance class; a hue
			// of 120 degrees is held as 7200000 sixty-thousandths of a degree.
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valValue.ToString());
		}

		/// <summary>
		/// The hue modulation (hueMod, 20.1.2.3.15).
		/// </summary>
		public static void ReadHueModElement(XmlPartManagerBase partManager, out ST_PositivePercentage valValue)
		{
			// hueMod reads through ReadPercentageVal like the color channels, so it is a
			// percentage, while hue and hueOff are angles.
			valValue = ReadPercentageVal(partManager);
		}

		public static void WriteHueModElement(XmlPartManagerBase partManager, ST_PositivePercentage valValue)
		{
			WriteStart(partManager, hueMod_Element);
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valValue.ToString(GetConformance(partManager)));
		}

		/// <summary>
		/// The hue offset (hueOff, 20.1.2.3.16).
		/// </summary>
		public static void ReadHueOffElement(XmlPartManagerBase partManager, out ST_Angle valValue)
		{
			string value = ReadValAttribute(partManager);
			// hueOff uses ST_Angle, which unlike the hue itself may be negative, so a shift of -30
			// degrees is -1800000; an absent val gives default(ST_Angle).
			valValue = value == null ? default(ST_Angle) : ST_Angle.Parse(value);
		}

		public static void WriteHueOffElement(XmlPartManagerBase partManager, ST_Angle valValue)
		{
			WriteStart(partManager, hueOff_Element);
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valValue.ToString());
		}

		/// <summary>
		/// The shade of a color (shade, 20.1.2.3.31).
		/// </summary>
		public static void ReadShadeElement(XmlPartManagerBase partManager, out ST_PositiveFixedPercentage valValue)
		{
			// Shade and tint read like alpha: a positive fixed percentage, 0 when val is absent,
			// always written back in the conformance form.
			valValue = ReadPercentageVal(partManager);
		}

		public static void WriteShadeElement(XmlPartManagerBase partManager, ST_PositiveFixedPercentage valValue)
		{
			WriteStart(partManager, shade_Element);
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valValue.ToString(GetConformance(partManager)));
		}

		/// <summary>
		/// The tint of a color (tint, 20.1.2.3.34).
		/// </summary>
		public static void ReadTintElement(XmlPartManagerBase partManager, out ST_PositiveFixedPercentage valValue)
		{
			valValue = ReadPercentageVal(partManager);
		}

		public static void WriteTintElement(XmlPartManagerBase partManager, ST_PositiveFixedPercentage valValue)
		{
			WriteStart(partManager, tint_Element);
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valValue.ToString(GetConformance(partManager)));
		}

		/// <summary>
		/// The complement, gray and inverse transforms (comp, gray, inv) have no attributes.
		/// </summary>
		public static void WriteCompElement(XmlPartManagerBase partManager) { WriteEmptyElement(partManager, comp_Element); }
		/// <summary>
		/// gray and inv only start their element, as comp does; with no attributes there is nothing
		/// for a read form to return.
		/// </summary>
		public static void WriteGrayElement(XmlPartManagerBase partManager) { WriteEmptyElement(partManager, gray_Element); }
		public static void WriteInvElement(XmlPartManagerBase partManager) { WriteEmptyElement(partManager, inv_Element); }

		#endregion // Color transforms (20.1.2.3)

		#region Colors (20.1.2.3)

		/// <summary>
		/// A preset color (prstClr, 20.1.2.3.22): its val.
		/// </summary>
		public static void ReadPrstClrElement(XmlPartManagerBase partManager, out ST_PresetColorVal valValue)
		{
			// The enum value is parsed by ParseAttributeEnumValue with default(ST_PresetColorVal)
			// as its fallback; an element without val hands it null.
			valValue = ParseAttributeEnumValue(ReadValAttribute(partManager), default(ST_PresetColorVal));
		}

		public static void WritePrstClrElement(XmlPartManagerBase partManager, ST_PresetColorVal valValue)
		{
			WriteStart(partManager, prstClr_Element);
			// val is always written, in the text GetEnumAttributeString gives for the member.
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, GetEnumAttributeString(valValue));
		}

		/// <summary>
		/// A scheme color (schemeClr, 20.1.2.3.29): its val.
		/// </summary>
		public static void ReadSchemeClrElement(XmlPartManagerBase partManager, out ST_SchemeColorVal valValue)
		{
			// As for prstClr, with default(ST_SchemeColorVal) as the fallback, so an element
			// without val is given the enum's zero value.
			valValue = ParseAttributeEnumValue(ReadValAttribute(partManager), default(ST_SchemeColorVal));
		}

		public static void WriteSchemeClrElement(XmlPartManagerBase partManager, ST_SchemeColorVal valValue)
		{
			WriteStart(partManager, schemeClr_Element);
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, GetEnumAttributeString(valValue));
		}

		public static void WriteSrgbClrElement(XmlPartManagerBase partManager, ST_HexColorRGB valValue)
		{
			WriteStart(partManager, srgbClr_Element);
			// The RGB value is written as the hex text ST_HexColorRGB.ToString gives; val is
			// always present.
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, valValue.ToString());
		}

		public static void WriteSysClrElement(XmlPartManagerBase partManager, ST_SystemColorVal valValue, ST_HexColorRGB lastClrValue)
		{
			WriteStart(partManager, sysClr_Element);
			// Both val and lastClr are always written: lastClr holds the RGB the system color last
			// resolved to, which a reader that cannot resolve the system color can still show.
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, GetEnumAttributeString(valValue));
			partManager.XmlWriteManager.WriteAttribute(lastClr_Attribute, lastClrValue.ToString());
		}

		#endregion // Colors (20.1.2.3)

		#region Fills (20.1.8)

		/// <summary>
		/// A picture fill (blipFill, 20.1.8.14): its dpi and rotWithShape, null when absent.
		/// </summary>
		public static void ReadBlipFillElement(XmlPartManagerBase partManager, out uint? dpiValue, out bool? rotWithShapeValue)
		{
			// Delegates to ReadCT_BlipFillPropertiesAttributes, which reads any element of the
			// blip fill type whatever its name, so this is only the a:blipFill entry.
			ReadCT_BlipFillPropertiesAttributes(partManager, out dpiValue, out rotWithShapeValue);
		}

		internal static void ReadCT_BlipFillPropertiesAttributes(XmlPartManagerBase partManager, out uint? dpiValue, out bool? rotWithShapeValue)
		{
			// Both stay null when absent so the writer can leave them out again; other attributes
			// are ignored.
			dpiValue = null;
			rotWithShapeValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case dpi_Attribute:
						// dpi must be an unsigned integer: "96" gives 96, while a negative or
						// decimal value throws.
						dpiValue = ParseUInt(attribute.Value);
						break;
					case rotWithShape_Attribute:
						rotWithShapeValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteBlipFillElement(XmlPartManagerBase partManager, uint? dpiValue, bool? rotWithShapeValue)
		{
			WriteCT_BlipFillPropertiesElement(partManager, blipFill_Element, _NamespacePrefix, dpiValue, rotWithShapeValue);
		}

		internal static void WriteCT_BlipFillPropertiesElement(XmlPartManagerBase partManager, string strictElementName, string defaultPrefix, uint? dpiValue, bool? rotWithShapeValue)
		{
			// The element name and prefix are parameters so an element of the same type in another
			// namespace can be written under its own prefix; dpi and rotWithShape are added only
			// when set.
			partManager.XmlWriteManager.WriteStartElement(strictElementName, defaultPrefix);
			WriteUIntAttribute(partManager, dpi_Attribute, dpiValue);
			WriteBooleanAttribute(partManager, rotWithShape_Attribute, rotWithShapeValue);
		}

		/// <summary>
		/// The picture of a picture fill (blip, 20.1.8.13): the relationship ids of the embedded and the
		/// linked picture, and the compression state. In the picture fill's form an absent cstate is
		/// the schema's default, none; otherwise it is null.
		/// </summary>
		public static void ReadBlipElement(XmlPartManagerBase partManager, out string embedValue, out string linkValue, out ST_BlipCompression? cstateValue, bool isForCT_BlipFillProperties = false)
		{
			embedValue = null;
			linkValue = null;
			// For example a blip with r:embed="rId2" and no cstate gives embed rId2, link null and
			// cstate none in the picture fill's form, but cstate null otherwise.
			cstateValue = isForCT_BlipFillProperties ? ST_BlipCompression.none : null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case embed_Attribute:
						// Both ids are relationship ids of the part, kept as text; resolving them
						// to a picture is left to the caller.
						embedValue = attribute.Value;
						break;
					case link_Attribute:
						linkValue = attribute.Value;
						break;
					case cstate_Attribute:
						// A present cstate is parsed with none as the fallback handed to
						// ParseAttributeEnumValue.
						cstateValue = ParseAttributeEnumValue(attribute.Value, ST_BlipCompression.none);
						break;
				}
			}
		}

		public static void WriteBlipElement(XmlPartManagerBase partManager, string embedValue, string linkValue, ST_BlipCompression? cstateValue)
		{
			WriteStart(partManager, blip_Element);

			// The relationship ids are attributes of the relationships namespace.
			if ((embedValue != null || linkValue != null) && partManager.XmlWriteManager.LookupPrefix(OfficeDocumentRelationships.Instance) == null)
				partManager.XmlWriteManager.WriteNamespaceDeclaration(OfficeDocumentRelationships.Instance, false);

			// The declaration above must come before these two attributes, as they belong to the
			// relationships namespace; it is skipped when neither id is given or a prefix for that
			// namespace is already in scope, so it is not repeated on every nested blip.
			partManager.XmlWriteManager.WriteAttribute(embed_Attribute, embedValue);
			partManager.XmlWriteManager.WriteAttribute(link_Attribute, linkValue);
			// cstate is left out when null or none, the schema default: a blip read as none in the
			// picture fill's form goes back out without cstate, while any other value is written.
			if (cstateValue.HasValue && cstateValue.Value != ST_BlipCompression.none)
				partManager.XmlWriteManager.WriteAttribute(cstate_Attribute, GetEnumAttributeString(cstateValue.Value));
		}

		/// <summary>
		/// An element of type CT_RelativeRect (srcRect, fillRect): the l, t, r and b insets, 0 when absent.
		/// </summary>
		private static void ReadCT_RelativeRectElement(XmlPartManagerBase partManager, out ST_Percentage lValue, out ST_Percentage tValue, out ST_Percentage rValue, out ST_Percentage bValue)
		{
			// All four insets start at 0, the schema default, so an absent side reads the same as
			// one given as 0.
			lValue = 0;
			tValue = 0;
			rValue = 0;
			bValue = 0;
			// The conformance class is fetched once, before the loop, and used for every inset
			// parsed.
			ST_ConformanceClass conformance = GetConformance(partManager);
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case l_Attribute:
						lValue = ST_Percentage.Parse(attribute.Value, conformance);
						break;
					case t_Attribute:
						tValue = ST_Percentage.Parse(attribute.Value, conformance);
						break;
					case r_Attribute:
						rValue = ST_Percentage.Parse(attribute.Value, conformance);
						break;
					case b_Attribute:
						bValue = ST_Percentage.Parse(attribute.Value, conformance);
						break;
				}
			}
		}

		private static void WriteCT_RelativeRectElement(XmlPartManagerBase partManager, string strictElementName, ST_Percentage lValue, ST_Percentage tValue, ST_Percentage rValue, ST_Percentage bValue)
		{
			WriteStart(partManager, strictElementName);
			ST_ConformanceClass conformance = GetConformance(partManager);
			// Each inset is written only when it is not 0, compared as a double; a srcRect
			// cropping 25% from the left writes only l, and one with all four at 0 writes a bare
			// element.
			if ((double)lValue != 0)
				partManager.XmlWriteManager.WriteAttribute(l_Attribute, lValue.ToString(conformance));
			if ((double)tValue != 0)
				partManager.XmlWriteManager.WriteAttribute(t_Attribute, tValue.ToString(conformance));
			if ((double)rValue != 0)
				partManager.XmlWriteManager.WriteAttribute(r_Attribute, rValue.ToString(conformance));
			if ((double)bValue != 0)
				partManager.XmlWriteManager.WriteAttribute(b_Attribute, bValue.ToString(conformance));
		}

		/// <summary>
		/// The part of the picture a picture fill shows (srcRect, 20.1.8.55).
		/// </summary>
		public static void ReadSrcRectElement(XmlPartManagerBase partManager, out ST_Percentage lValue, out ST_Percentage tValue, out ST_Percentage rValue, out ST_Percentage bValue)
		{
			ReadCT_RelativeRectElement(partManager, out lValue, out tValue, out rValue, out bValue);
		}

		public static void WriteSrcRectElement(XmlPartManagerBase partManager, ST_Percentage lValue, ST_Percentage tValue, ST_Percentage rValue, ST_Percentage bValue)
		{
			// srcRect and fillRect share the CT_RelativeRect reader and writer; only the element
			// name passed to the writer differs.
			WriteCT_RelativeRectElement(partManager, srcRect_Element, lValue, tValue, rValue, bValue);
		}

		/// <summary>
		/// The rectangle a stretched picture fills (fillRect, 20.1.8.30).
		/// </summary>
		public static void ReadFillRectElement(XmlPartManagerBase partManager, out ST_Percentage lValue, out ST_Percentage tValue, out ST_Percentage rValue, out ST_Percentage bValue)
		{
			ReadCT_RelativeRectElement(partManager, out lValue, out tValue, out rValue, out bValue);
		}

		public static void WriteFillRectElement(XmlPartManagerBase partManager, ST_Percentage lValue, ST_Percentage tValue, ST_Percentage rValue, ST_Percentage bValue)
		{
			WriteCT_RelativeRectElement(partManager, fillRect_Element, lValue, tValue, rValue, bValue);
		}

		/// <summary>
		/// The fills and the stretch mode without attributes (noFill 20.1.8.44, solidFill 20.1.8.54,
		/// stretch 20.1.8.56).
		/// </summary>
		public static void WriteNoFillElement(XmlPartManagerBase partManager) { WriteEmptyElement(partManager, noFill_Element); }
		/// <summary>
		/// solidFill is started with no attributes; its color element and that color's transforms
		/// are written as children by the caller.
		/// </summary>
		public static void WriteSolidFillElement(XmlPartManagerBase partManager) { WriteEmptyElement(partManager, solidFill_Element); }
		public static void WriteStretchElement(XmlPartManagerBase partManager) { WriteEmptyElement(partManager, stretch_Element); }

		#endregion // Fills (20.1.8)

		#region Lines (20.1.2.2)

		/// <summary>
		/// The outline of a shape or of text (ln, 20.1.2.2.24): width, cap, compound type and pen
		/// alignment, null when absent.
		/// </summary>
		public static void ReadLnElement(XmlPartManagerBase partManager, out ST_LineWidth? wValue, out ST_LineCap? capValue, out ST_CompoundLine? cmpdValue, out ST_PenAlignment? algnValue)
		{
			// All four start null, so an ln without attributes gives no values and WriteLnElement
			// writes none of them back.
			wValue = null;
			capValue = null;
			cmpdValue = null;
			algnValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case w_Attribute:
						// w is parsed by ST_LineWidth, a width in EMU in DrawingML, so a 1 pt line
						// is 12700; the enums go through ParseOptionalEnum.
						wValue = ST_LineWidth.Parse(attribute.Value);
						break;
					case cap_Attribute:
						capValue = ParseOptionalEnum<ST_LineCap>(attribute.Value);
						break;
					case cmpd_Attribute:
						cmpdValue = ParseOptionalEnum<ST_CompoundLine>(attribute.Value);
						break;
					case algn_Attribute:
						algnValue = ParseOptionalEnum<ST_PenAlignment>(attribute.Value);
						break;
				}
			}
		}

		public static void WriteLnElement(XmlPartManagerBase partManager, ST_LineWidth? wValue, ST_LineCap? capValue, ST_CompoundLine? cmpdValue, ST_PenAlignment? algnValue)
		{
			WriteStart(partManager, ln_Element);
			// w is written by the width's own ToString and only when set, then cap, cmpd and algn
			// through WriteEnumAttribute, each left out when null.
			if (wValue.HasValue)
				partManager.XmlWriteManager.WriteAttribute(w_Attribute, wValue.Value.ToString());
			WriteEnumAttribute(partManager, cap_Attribute, capValue);
			WriteEnumAttribute(partManager, cmpd_Attribute, cmpdValue);
			WriteEnumAttribute(partManager, algn_Attribute, algnValue);
		}

		/// <summary>
		/// An element of type CT_LineEndProperties (headEnd 20.1.8.38, tailEnd 20.1.8.57).
		/// </summary>
		private static void ReadCT_LineEndPropertiesElement(XmlPartManagerBase partManager, out ST_LineEndType? typeValue, out ST_LineEndWidth? wValue, out ST_LineEndLength? lenValue)
		{
			// type, w and len start null, and each present one is parsed by ParseOptionalEnum into
			// its own enum type.
			typeValue = null;
			wValue = null;
			lenValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case type_Attribute:
						typeValue = ParseOptionalEnum<ST_LineEndType>(attribute.Value);
						break;
					case w_Attribute:
						wValue = ParseOptionalEnum<ST_LineEndWidth>(attribute.Value);
						break;
					case len_Attribute:
						lenValue = ParseOptionalEnum<ST_LineEndLength>(attribute.Value);
						break;
				}
			}
		}

		private static void WriteCT_LineEndPropertiesElement(XmlPartManagerBase partManager, string strictElementName, ST_LineEndType? typeValue, ST_LineEndWidth? wValue, ST_LineEndLength? lenValue)
		{
			WriteStart(partManager, strictElementName);
			// Each of type, w and len is written only when set, so a line end given no values
			// writes a bare element.
			WriteEnumAttribute(partManager, type_Attribute, typeValue);
			WriteEnumAttribute(partManager, w_Attribute, wValue);
			WriteEnumAttribute(partManager, len_Attribute, lenValue);
		}

		public static void ReadHeadEndElement(XmlPartManagerBase partManager, out ST_LineEndType? typeValue, out ST_LineEndWidth? wValue, out ST_LineEndLength? lenValue)
		{
			// headEnd and tailEnd have the same attributes, so both read forms call one reader and
			// the caller knows which end it has from the element it is on.
			ReadCT_LineEndPropertiesElement(partManager, out typeValue, out wValue, out lenValue);
		}

		public static void WriteHeadEndElement(XmlPartManagerBase partManager, ST_LineEndType? typeValue, ST_LineEndWidth? wValue, ST_LineEndLength? lenValue)
		{
			WriteCT_LineEndPropertiesElement(partManager, headEnd_Element, typeValue, wValue, lenValue);
		}

		public static void ReadTailEndElement(XmlPartManagerBase partManager, out ST_LineEndType? typeValue, out ST_LineEndWidth? wValue, out ST_LineEndLength? lenValue)
		{
			ReadCT_LineEndPropertiesElement(partManager, out typeValue, out wValue, out lenValue);
		}

		public static void WriteTailEndElement(XmlPartManagerBase partManager, ST_LineEndType? typeValue, ST_LineEndWidth? wValue, ST_LineEndLength? lenValue)
		{
			WriteCT_LineEndPropertiesElement(partManager, tailEnd_Element, typeValue, wValue, lenValue);
		}

		#endregion // Lines (20.1.2.2)

		#region Transforms and geometry (20.1.7, 20.1.9)

		/// <summary>
		/// The 2-D transform of a shape or group (xfrm, 20.1.7.6 and 20.1.7.5): rotation (0 when absent)
		/// and the flips (false when absent).
		/// </summary>
		public static void ReadXfrmElement(XmlPartManagerBase partManager, out ST_Angle rotValue, out bool flipHValue, out bool flipVValue)
		{
			// Delegates to ReadCT_Transform2DAttributes, which any element of the 2-D transform
			// type can share.
			ReadCT_Transform2DAttributes(partManager, out rotValue, out flipHValue, out flipVValue);
		}

		internal static void ReadCT_Transform2DAttributes(XmlPartManagerBase partManager, out ST_Angle rotValue, out bool flipHValue, out bool flipVValue)
		{
			// The outputs are not nullable: rot starts at default(ST_Angle) and the flips at
			// false, so an absent flip reads the same as one given as false.
			rotValue = default(ST_Angle);
			flipHValue = false;
			flipVValue = false;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case rot_Attribute:
						// rot is an angle in 60000ths of a degree in DrawingML, so a quarter turn
						// is 5400000; the flips go through ST_OnOff.ParseBool.
						rotValue = ST_Angle.Parse(attribute.Value);
						break;
					case flipH_Attribute:
						flipHValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case flipV_Attribute:
						flipVValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteXfrmElement(XmlPartManagerBase partManager, ST_Angle rotValue, bool flipHValue, bool flipVValue)
		{
			WriteCT_Transform2DElement(partManager, xfrm_Element, _NamespacePrefix, rotValue, flipHValue, flipVValue);
		}

		internal static void WriteCT_Transform2DElement(XmlPartManagerBase partManager, string strictElementName, string defaultPrefix, ST_Angle rotValue, bool flipHValue, bool flipVValue)
		{
			// Takes the element name and prefix from the caller so an element of the same type in
			// another namespace can be written.
			partManager.XmlWriteManager.WriteStartElement(strictElementName, defaultPrefix);
			// rot is written only when it differs from default(ST_Angle), and each flip only when
			// true, so an xfrm with no rotation and no flips is written as a bare element.
			if (!rotValue.Equals(default(ST_Angle)))
				partManager.XmlWriteManager.WriteAttribute(rot_Attribute, rotValue.ToString());
			WriteBooleanAttribute(partManager, flipH_Attribute, flipHValue, false);
			WriteBooleanAttribute(partManager, flipV_Attribute, flipVValue, false);
		}

		/// <summary>
		/// The offset of a transform (off, 20.1.7.4).
		/// </summary>
		public static void ReadOffElement(XmlPartManagerBase partManager, out ST_Coordinate xValue, out ST_Coordinate yValue)
		{
			// Hands the element name to ReadCT_Point2DElement, which fills x and y.
			ReadCT_Point2DElement(partManager, off_Element, out xValue, out yValue);
		}

		public static void WriteOffElement(XmlPartManagerBase partManager, ST_Coordinate xValue, ST_Coordinate yValue)
		{
			WriteStart(partManager, off_Element);
			// x and y are always written, by the coordinates' own ToString, as the schema requires
			// both.
			partManager.XmlWriteManager.WriteAttribute(x_Attribute, xValue.ToString());
			partManager.XmlWriteManager.WriteAttribute(y_Attribute, yValue.ToString());
		}

		/// <summary>
		/// The extents of a transform (ext, 20.1.7.3).
		/// </summary>
		public static void ReadExtElement(XmlPartManagerBase partManager, out ST_PositiveCoordinate cxValue, out ST_PositiveCoordinate cyValue)
		{
			ReadCT_PositiveSize2DElement(partManager, ext_Element, out cxValue, out cyValue);
		}

		public static void WriteExtElement(XmlPartManagerBase partManager, ST_PositiveCoordinate cxValue, ST_PositiveCoordinate cyValue)
		{
			WriteStart(partManager, ext_Element);
			// cx and cy are likewise always written; a shape one inch wide has a cx of 914400, as
			// an inch is 914400 EMU.
			partManager.XmlWriteManager.WriteAttribute(cx_Attribute, cxValue.ToString());
			partManager.XmlWriteManager.WriteAttribute(cy_Attribute, cyValue.ToString());
		}

		/// <summary>
		/// The child offset of a group transform (chOff, 20.1.7.2).
		/// </summary>
		public static void ReadChOffElement(XmlPartManagerBase partManager, out ST_Coordinate xValue, out ST_Coordinate yValue)
		{
			// The child offset and extents set the coordinate space of the group's children, read
			// through the same point and size readers as off and ext.
			ReadCT_Point2DElement(partManager, chOff_Element, out xValue, out yValue);
		}

		public static void WriteChOffElement(XmlPartManagerBase partManager, ST_Coordinate xValue, ST_Coordinate yValue)
		{
			WriteStart(partManager, chOff_Element);
			partManager.XmlWriteManager.WriteAttribute(x_Attribute, xValue.ToString());
			partManager.XmlWriteManager.WriteAttribute(y_Attribute, yValue.ToString());
		}

		/// <summary>
		/// The child extents of a group transform (chExt, 20.1.7.1).
		/// </summary>
		public static void ReadChExtElement(XmlPartManagerBase partManager, out ST_PositiveCoordinate cxValue, out ST_PositiveCoordinate cyValue)
		{
			ReadCT_PositiveSize2DElement(partManager, chExt_Element, out cxValue, out cyValue);
		}

		public static void WriteChExtElement(XmlPartManagerBase partManager, ST_PositiveCoordinate cxValue, ST_PositiveCoordinate cyValue)
		{
			WriteStart(partManager, chExt_Element);
			partManager.XmlWriteManager.WriteAttribute(cx_Attribute, cxValue.ToString());
			partManager.XmlWriteManager.WriteAttribute(cy_Attribute, cyValue.ToString());
		}

		/// <summary>
		/// A preset geometry (prstGeom, 20.1.9.18): its preset shape type.
		/// </summary>
		public static void ReadPrstGeomElement(XmlPartManagerBase partManager, out ST_ShapeType prstValue)
		{
			// An absent prst leaves default(ST_ShapeType); a present one is parsed with the same
			// default as the fallback.
			prstValue = default(ST_ShapeType);
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (GetStrictAttributeName(partManager, attribute) == prst_Attribute)
					prstValue = ParseAttributeEnumValue(attribute.Value, default(ST_ShapeType));
			}
		}

		public static void WritePrstGeomElement(XmlPartManagerBase partManager, ST_ShapeType prstValue)
		{
			WriteStart(partManager, prstGeom_Element);
			// prst is always written, as the required attribute of prstGeom.
			partManager.XmlWriteManager.WriteAttribute(prst_Attribute, GetEnumAttributeString(prstValue));
		}

		/// <summary>
		/// The list of shape adjust values (avLst, 20.1.9.5); no attributes.
		/// </summary>
		public static void WriteAvLstElement(XmlPartManagerBase partManager)
		{
			// avLst is started bare; any gd children follow from the caller.
			WriteEmptyElement(partManager, avLst_Element);
		}

		/// <summary>
		/// A shape guide (gd, 20.1.9.11): its name and formula.
		/// </summary>
		public static void ReadGdElement(XmlPartManagerBase partManager, out string nameValue, out string fmlaValue)
		{
			// Both start null; name and fmla are kept as text, the formula unparsed, as in "val
			// 50000".
			nameValue = null;
			fmlaValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case name_Attribute:
						nameValue = attribute.Value;
						break;
					case fmla_Attribute:
						fmlaValue = attribute.Value;
						break;
				}
			}
		}

		public static void WriteGdElement(XmlPartManagerBase partManager, string nameValue, string fmlaValue)
		{
			WriteStart(partManager, gd_Element);
			// A null name or formula is written as an empty string, so both required attributes
			// are always present.
			partManager.XmlWriteManager.WriteAttribute(name_Attribute, nameValue ?? string.Empty);
			partManager.XmlWriteManager.WriteAttribute(fmla_Attribute, fmlaValue ?? string.Empty);
		}

		#endregion // Transforms and geometry (20.1.7, 20.1.9)

		#region Graphic objects (20.1.2.2)

		/// <summary>
		/// A graphic object (graphic, 20.1.2.2.16); no attributes.
		/// </summary>
		public static void WriteGraphicElement(XmlPartManagerBase partManager)
		{
			// graphic takes no attributes; its graphicData child follows from the caller.
			WriteEmptyElement(partManager, graphic_Element);
		}

		/// <summary>
		/// The data of a graphic object (graphicData, 20.1.2.2.17): the uri of its kind.
		/// </summary>
		public static void ReadGraphicDataElement(XmlPartManagerBase partManager, out string uriValue)
		{
			// uri stays null when absent and is kept as text.
			uriValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (GetStrictAttributeName(partManager, attribute) == uri_Attribute)
					uriValue = attribute.Value;
			}
		}

		public static void WriteGraphicDataElement(XmlPartManagerBase partManager, string uriValue)
		{
			WriteStart(partManager, graphicData_Element);
			// A null uri is written as an empty string so the required attribute is always
			// present.
			partManager.XmlWriteManager.WriteAttribute(uri_Attribute, uriValue ?? string.Empty);
		}

		#endregion // Graphic objects (20.1.2.2)

		#region Locks (20.1.2.2)

		/// <summary>
		/// The lock attributes every locking type has (CT_ConnectorLocking, CT_PictureLocking,
		/// CT_ShapeLocking: AG_Locking); all false when absent. The element's own extra attribute
		/// (noCrop, noTextEdit) is given by <paramref name="extraAttributeName"/>.
		/// </summary>
		private static void ReadAG_LockingAttributes(XmlPartManagerBase partManager, string extraAttributeName, out bool noGrp, out bool noSelect, out bool noRot, out bool noChangeAspect, out bool noMove, out bool noResize, out bool noEditPoints, out bool noAdjustHandles, out bool noChangeArrowheads, out bool noChangeShapeType, out bool extra)
		{
			// Every flag starts false, the schema default, and the extra one too, so an element
			// that gives none of them reads as wholly unlocked.
			noGrp = noSelect = noRot = noChangeAspect = noMove = noResize = false;
			noEditPoints = noAdjustHandles = noChangeArrowheads = noChangeShapeType = extra = false;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// The strict name is fetched once per attribute, so the default branch can test it
				// against the extra name without a second lookup.
				string attributeName = GetStrictAttributeName(partManager, attribute);
				switch (attributeName)
				{
					case noGrp_Attribute: noGrp = ST_OnOff.ParseBool(attribute.Value); break;
					case noSelect_Attribute: noSelect = ST_OnOff.ParseBool(attribute.Value); break;
					case noRot_Attribute: noRot = ST_OnOff.ParseBool(attribute.Value); break;
					case noChangeAspect_Attribute: noChangeAspect = ST_OnOff.ParseBool(attribute.Value); break;
					case noMove_Attribute: noMove = ST_OnOff.ParseBool(attribute.Value); break;
					case noResize_Attribute: noResize = ST_OnOff.ParseBool(attribute.Value); break;
					case noEditPoints_Attribute: noEditPoints = ST_OnOff.ParseBool(attribute.Value); break;
					case noAdjustHandles_Attribute: noAdjustHandles = ST_OnOff.ParseBool(attribute.Value); break;
					case noChangeArrowheads_Attribute: noChangeArrowheads = ST_OnOff.ParseBool(attribute.Value); break;
					case noChangeShapeType_Attribute: noChangeShapeType = ST_OnOff.ParseBool(attribute.Value); break;
					default:
						// Reached only for a name that is not one of the ten shared flags;
						// picLocks passes noCrop here, spLocks noTextEdit and cxnSpLocks null, so
						// for a connector nothing extra is matched and extra stays false.
						if (extraAttributeName != null && attributeName == extraAttributeName)
							extra = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		private static void WriteAG_LockingAttributes(XmlPartManagerBase partManager, bool noGrp, bool noSelect, bool noRot, bool noChangeAspect, bool noMove, bool noResize, bool noEditPoints, bool noAdjustHandles, bool noChangeArrowheads, bool noChangeShapeType)
		{
			// The ten shared flags go out in a fixed order, each only when true, so with all false
			// the element keeps a bare start tag.
			WriteBooleanAttribute(partManager, noGrp_Attribute, noGrp, false);
			WriteBooleanAttribute(partManager, noSelect_Attribute, noSelect, false);
			WriteBooleanAttribute(partManager, noRot_Attribute, noRot, false);
			WriteBooleanAttribute(partManager, noChangeAspect_Attribute, noChangeAspect, false);
			WriteBooleanAttribute(partManager, noMove_Attribute, noMove, false);
			WriteBooleanAttribute(partManager, noResize_Attribute, noResize, false);
			WriteBooleanAttribute(partManager, noEditPoints_Attribute, noEditPoints, false);
			WriteBooleanAttribute(partManager, noAdjustHandles_Attribute, noAdjustHandles, false);
			WriteBooleanAttribute(partManager, noChangeArrowheads_Attribute, noChangeArrowheads, false);
			WriteBooleanAttribute(partManager, noChangeShapeType_Attribute, noChangeShapeType, false);
		}

		/// <summary>
		/// The locks of a picture (picLocks, 20.1.2.2.31).
		/// </summary>
		public static void ReadPicLocksElement(XmlPartManagerBase partManager, out bool noGrp, out bool noSelect, out bool noRot, out bool noChangeAspect, out bool noMove, out bool noResize, out bool noEditPoints, out bool noAdjustHandles, out bool noChangeArrowheads, out bool noChangeShapeType, out bool noCrop)
		{
			// Passes noCrop as the extra attribute, so noCrop="1" sets the last output while the
			// ten shared flags read as for any lock element.
			ReadAG_LockingAttributes(partManager, noCrop_Attribute, out noGrp, out noSelect, out noRot, out noChangeAspect, out noMove, out noResize, out noEditPoints, out noAdjustHandles, out noChangeArrowheads, out noChangeShapeType, out noCrop);
		}

		public static void WritePicLocksElement(XmlPartManagerBase partManager, bool noGrp, bool noSelect, bool noRot, bool noChangeAspect, bool noMove, bool noResize, bool noEditPoints, bool noAdjustHandles, bool noChangeArrowheads, bool noChangeShapeType, bool noCrop)
		{
			WriteStart(partManager, picLocks_Element);
			WriteAG_LockingAttributes(partManager, noGrp, noSelect, noRot, noChangeAspect, noMove, noResize, noEditPoints, noAdjustHandles, noChangeArrowheads, noChangeShapeType);
			// noCrop comes after the shared flags and, like them, only when true.
			WriteBooleanAttribute(partManager, noCrop_Attribute, noCrop, false);
		}

		/// <summary>
		/// The locks of a shape (spLocks, 20.1.2.2.34).
		/// </summary>
		public static void ReadSpLocksElement(XmlPartManagerBase partManager, out bool noGrp, out bool noSelect, out bool noRot, out bool noChangeAspect, out bool noMove, out bool noResize, out bool noEditPoints, out bool noAdjustHandles, out bool noChangeArrowheads, out bool noChangeShapeType, out bool noTextEdit)
		{
			// Passes noTextEdit as the extra name, the one flag spLocks adds to the shared set.
			ReadAG_LockingAttributes(partManager, noTextEdit_Attribute, out noGrp, out noSelect, out noRot, out noChangeAspect, out noMove, out noResize, out noEditPoints, out noAdjustHandles, out noChangeArrowheads, out noChangeShapeType, out noTextEdit);
		}

		public static void WriteSpLocksElement(XmlPartManagerBase partManager, bool noGrp, bool noSelect, bool noRot, bool noChangeAspect, bool noMove, bool noResize, bool noEditPoints, bool noAdjustHandles, bool noChangeArrowheads, bool noChangeShapeType, bool noTextEdit)
		{
			WriteStart(partManager, spLocks_Element);
			WriteAG_LockingAttributes(partManager, noGrp, noSelect, noRot, noChangeAspect, noMove, noResize, noEditPoints, noAdjustHandles, noChangeArrowheads, noChangeShapeType);
			WriteBooleanAttribute(partManager, noTextEdit_Attribute, noTextEdit, false);
		}

		/// <summary>
		/// The locks of a connector (cxnSpLocks, 20.1.2.2.11).
		/// </summary>
		internal static void ReadCxnSpLocksElement(XmlPartManagerBase partManager, out bool noGrp, out bool noSelect, out bool noRot, out bool noChangeAspect, out bool noMove, out bool noResize, out bool noEditPoints, out bool noAdjustHandles, out bool noChangeArrowheads, out bool noChangeShapeType)
		{
			bool unused;
			// Connector locks add no flag of their own, so null is passed as the extra name and
			// the extra output, always false, is discarded.
			ReadAG_LockingAttributes(partManager, null, out noGrp, out noSelect, out noRot, out noChangeAspect, out noMove, out noResize, out noEditPoints, out noAdjustHandles, out noChangeArrowheads, out noChangeShapeType, out unused);
		}

		internal static void WriteCxnSpLocksElement(XmlPartManagerBase partManager, bool noGrp, bool noSelect, bool noRot, bool noChangeAspect, bool noMove, bool noResize, bool noEditPoints, bool noAdjustHandles, bool noChangeArrowheads, bool noChangeShapeType)
		{
			WriteStart(partManager, cxnSpLocks_Element);
			// Only the shared flags are written; a connector has no extra one.
			WriteAG_LockingAttributes(partManager, noGrp, noSelect, noRot, noChangeAspect, noMove, noResize, noEditPoints, noAdjustHandles, noChangeArrowheads, noChangeShapeType);
		}

		/// <summary>
		/// The locks of a group (grpSpLocks, 20.1.2.2.21); all false when absent.
		/// </summary>
		internal static void ReadGrpSpLocksElement(XmlPartManagerBase partManager, out bool noGrp, out bool noUngrp, out bool noSelect, out bool noRot, out bool noChangeAspect, out bool noMove, out bool noResize)
		{
			// Group locks are not read through the shared helper: they add noUngrp and lack
			// noEditPoints, noAdjustHandles, noChangeArrowheads and noChangeShapeType, so they
			// keep their own switch; every flag starts false.
			noGrp = noUngrp = noSelect = noRot = noChangeAspect = noMove = noResize = false;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case noGrp_Attribute: noGrp = ST_OnOff.ParseBool(attribute.Value); break;
					case noUngrp_Attribute: noUngrp = ST_OnOff.ParseBool(attribute.Value); break;
					case noSelect_Attribute: noSelect = ST_OnOff.ParseBool(attribute.Value); break;
					case noRot_Attribute: noRot = ST_OnOff.ParseBool(attribute.Value); break;
					case noChangeAspect_Attribute: noChangeAspect = ST_OnOff.ParseBool(attribute.Value); break;
					case noMove_Attribute: noMove = ST_OnOff.ParseBool(attribute.Value); break;
					case noResize_Attribute: noResize = ST_OnOff.ParseBool(attribute.Value); break;
				}
			}
		}

		internal static void WriteGrpSpLocksElement(XmlPartManagerBase partManager, bool noGrp, bool noUngrp, bool noSelect, bool noRot, bool noChangeAspect, bool noMove, bool noResize)
		{
			WriteStart(partManager, grpSpLocks_Element);
			// Each flag is written only when true, in the same order as the outputs of the read
			// form.
			WriteBooleanAttribute(partManager, noGrp_Attribute, noGrp, false);
			WriteBooleanAttribute(partManager, noUngrp_Attribute, noUngrp, false);
			WriteBooleanAttribute(partManager, noSelect_Attribute, noSelect, false);
			WriteBooleanAttribute(partManager, noRot_Attribute, noRot, false);
			WriteBooleanAttribute(partManager, noChangeAspect_Attribute, noChangeAspect, false);
			WriteBooleanAttribute(partManager, noMove_Attribute, noMove, false);
			WriteBooleanAttribute(partManager, noResize_Attribute, noResize, false);
		}

		/// <summary>
		/// The locks of a graphic frame (graphicFrameLocks, 20.1.2.2.19).
		/// </summary>
		public static void WriteGraphicFrameLocksElement(XmlPartManagerBase partManager, bool noGrp, bool noDrilldown, bool noSelect, bool noChangeAspect, bool noMove, bool noResize)
		{
			// Graphic frame locks have their own set, with noDrilldown; each flag is written only
			// when true.
			WriteStart(partManager, graphicFrameLocks_Element);
			WriteBooleanAttribute(partManager, noGrp_Attribute, noGrp, false);
			WriteBooleanAttribute(partManager, noDrilldown_Attribute, noDrilldown, false);
			WriteBooleanAttribute(partManager, noSelect_Attribute, noSelect, false);
			WriteBooleanAttribute(partManager, noChangeAspect_Attribute, noChangeAspect, false);
			WriteBooleanAttribute(partManager, noMove_Attribute, noMove, false);
			WriteBooleanAttribute(partManager, noResize_Attribute, noResize, false);
		}

		/// <summary>
		/// An element of type CT_Connection (stCxn 20.1.2.2.36, endCxn 20.1.2.2.13): the id of the
		/// connected shape and the index of its connection site.
		/// </summary>
		internal static void ReadCT_ConnectionElement(XmlPartManagerBase partManager, out uint idValue, out uint idxValue)
		{
			// Both start at 0, so a connection without id or idx reads as shape 0, site 0; present
			// values go through ParseUInt.
			idValue = 0;
			idxValue = 0;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case id_Attribute:
						idValue = ParseUInt(attribute.Value);
						break;
					case idx_Attribute:
						idxValue = ParseUInt(attribute.Value);
						break;
				}
			}
		}

		internal static void WriteStCxnElement(XmlPartManagerBase partManager, uint idValue, uint idxValue)
		{
			WriteCT_ConnectionElement(partManager, stCxn_Element, idValue, idxValue);
		}

		internal static void WriteEndCxnElement(XmlPartManagerBase partManager, uint idValue, uint idxValue)
		{
			WriteCT_ConnectionElement(partManager, endCxn_Element, idValue, idxValue);
		}

		private static void WriteCT_ConnectionElement(XmlPartManagerBase partManager, string strictElementName, uint idValue, uint idxValue)
		{
			WriteStart(partManager, strictElementName);
			// The uint values convert to a uint? that has a value, so id and idx are always
			// written, even when 0; a connection to site 2 of shape 5 writes id 5 and idx 2.
			WriteUIntAttribute(partManager, id_Attribute, idValue);
			WriteUIntAttribute(partManager, idx_Attribute, idxValue);
		}

		/// <summary>
		/// These expose the private strict names to code outside the class, which can compare
		/// element names with them.
		/// </summary>
		internal static string CxnSpLocksElementName { get { return cxnSpLocks_Element; } }
		internal static string EndCxnElementName { get { return endCxn_Element; } }
		internal static string GrpSpLocksElementName { get { return grpSpLocks_Element; } }
		internal static string StCxnElementName { get { return stCxn_Element; } }

		#endregion // Locks (20.1.2.2)

		#region Style references (20.1.4.2)

		private static void ReadIdxAttribute(XmlPartManagerBase partManager, out string idxValue)
		{
			// Returns the idx text unparsed, null when absent, so each caller parses it as its own
			// type: a number for the style matrix references, an enum for fontRef.
			idxValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (GetStrictAttributeName(partManager, attribute) == idx_Attribute)
					idxValue = attribute.Value;
			}
		}

		private static void ReadCT_StyleMatrixReferenceElement(XmlPartManagerBase partManager, out uint idxValue)
		{
			string value;
			ReadIdxAttribute(partManager, out value);
			// For example idx="3" gives 3, and an element without idx gives 0.
			idxValue = value == null ? 0 : ParseUInt(value);
		}

		private static void WriteCT_StyleMatrixReferenceElement(XmlPartManagerBase partManager, string strictElementName, uint idxValue)
		{
			WriteStart(partManager, strictElementName);
			// idx is always written, even 0, since the uint converts to a uint? that has a value.
			WriteUIntAttribute(partManager, idx_Attribute, idxValue);
		}

		/// <summary>
		/// The effect, fill and line references of a shape style (effectRef 20.1.4.2.8, fillRef
		/// 20.1.4.2.10, lnRef 20.1.4.2.19): the index into the theme's style matrix.
		/// </summary>
		public static void ReadEffectRefElement(XmlPartManagerBase partManager, out uint idxValue) { ReadCT_StyleMatrixReferenceElement(partManager, out idxValue); }
		/// <summary>
		/// effectRef, fillRef and lnRef share the style matrix reader and writer; only the element
		/// name passed to the writer differs.
		/// </summary>
		public static void WriteEffectRefElement(XmlPartManagerBase partManager, uint idxValue) { WriteCT_StyleMatrixReferenceElement(partManager, effectRef_Element, idxValue); }
		public static void ReadFillRefElement(XmlPartManagerBase partManager, out uint idxValue) { ReadCT_StyleMatrixReferenceElement(partManager, out idxValue); }
		public static void WriteFillRefElement(XmlPartManagerBase partManager, uint idxValue) { WriteCT_StyleMatrixReferenceElement(partManager, fillRef_Element, idxValue); }
		public static void ReadLnRefElement(XmlPartManagerBase partManager, out uint idxValue) { ReadCT_StyleMatrixReferenceElement(partManager, out idxValue); }
		public static void WriteLnRefElement(XmlPartManagerBase partManager, uint idxValue) { WriteCT_StyleMatrixReferenceElement(partManager, lnRef_Element, idxValue); }

		/// <summary>
		/// The font reference of a shape style (fontRef, 20.1.4.1.17): the theme font collection.
		/// </summary>
		public static void ReadFontRefElement(XmlPartManagerBase partManager, out ST_FontCollectionIndex idxValue)
		{
			string value;
			ReadIdxAttribute(partManager, out value);
			// An absent idx hands null to ParseAttributeEnumValue with none as the fallback.
			idxValue = ParseAttributeEnumValue(value, ST_FontCollectionIndex.none);
		}

		public static void WriteFontRefElement(XmlPartManagerBase partManager, ST_FontCollectionIndex idxValue)
		{
			WriteStart(partManager, fontRef_Element);
			// idx is always written, in the text GetEnumAttributeString gives for the font
			// collection.
			partManager.XmlWriteManager.WriteAttribute(idx_Attribute, GetEnumAttributeString(idxValue));
		}

		#endregion // Style references (20.1.4.2)

		#region Text fonts (20.1.4.2, 21.1.2.3)

		/// <summary>
		/// The attributes of a CT_TextFont element; the pitch family is null when absent, the
		/// character set <paramref name="defaultCharset"/>.
		/// </summary>
		private static void ReadCT_TextFontAttributes(XmlPartManagerBase partManager, sbyte? defaultCharset, out string typefaceValue, out ST_Panose panoseValue, out sbyte? pitchFamilyValue, out sbyte? charsetValue)
		{
			// typeface, panose and pitchFamily start null and charset at the caller's default;
			// typeface is kept as text and panose parsed by ST_Panose.
			typefaceValue = null;
			panoseValue = null;
			pitchFamilyValue = null;
			charsetValue = defaultCharset;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case typeface_Attribute:
						typefaceValue = attribute.Value;
						break;
					case panose_Attribute:
						panoseValue = ST_Panose.Parse(attribute.Value);
						break;
					case pitchFamily_Attribute:
						// pitchFamily and charset are parsed as sbyte with the invariant culture,
						// so only -128 to 127 fit and text such as "200" throws OverflowException.
						pitchFamilyValue = sbyte.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case charset_Attribute:
						charsetValue = sbyte.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		private static void WriteCT_TextFontElement(XmlPartManagerBase partManager, string strictElementName, string typefaceValue, ST_Panose panoseValue, sbyte? pitchFamilyValue, sbyte charsetValue)
		{
			WriteStart(partManager, strictElementName);
			// typeface is always written, as an empty string when null; panose and pitchFamily
			// only when set.
			partManager.XmlWriteManager.WriteAttribute(typeface_Attribute, typefaceValue ?? string.Empty);
			if (panoseValue != null)
				partManager.XmlWriteManager.WriteAttribute(panose_Attribute, panoseValue.ToString());
			if (pitchFamilyValue.HasValue)
				partManager.XmlWriteManager.WriteAttribute(pitchFamily_Attribute, pitchFamilyValue.Value.ToString(CultureInfo.InvariantCulture));
			// charset has no HasValue test because the parameter is a plain sbyte; a caller
			// holding a nullable charset settles it before calling, as ReadEaElement does by
			// taking Value.
			partManager.XmlWriteManager.WriteAttribute(charset_Attribute, charsetValue.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The complex script font of a text run (cs, 21.1.2.3.1). In the text font's form an absent
		/// character set is null, so that the run keeps that it gave none; otherwise it is 1, the
		/// schema's default.
		/// </summary>
		public static void ReadCsElement(XmlPartManagerBase partManager, out string typefaceValue, out ST_Panose panoseValue, out sbyte? pitchFamilyValue, out sbyte? charsetValue, bool isForCT_TextFont = false)
		{
			// The default charset is chosen here: null in the text font's form, 1 otherwise, so a
			// cs element without charset reads as null or 1 depending on the flag.
			ReadCT_TextFontAttributes(partManager, isForCT_TextFont ? null : 1, out typefaceValue, out panoseValue, out pitchFamilyValue, out charsetValue);
		}

		/// <summary>
		/// Any element of the CT_TextFont type (latin, ea, cs, sym, font, buFont, ...; 20.1.4.2.24), the current
		/// one; in the text font's form an absent character set is null, otherwise 1, the schema's default.
		/// </summary>
		public static void ReadCT_TextFontElement(XmlPartManagerBase partManager, string strictElementName, out string typefaceValue, out ST_Panose panoseValue, out sbyte? pitchFamilyValue, out sbyte? charsetValue, bool isForCT_TextFont = false)
		{
			// Reads the attributes of the element the reader is on, with the same charset rule as
			// ReadCsElement.
			ReadCT_TextFontAttributes(partManager, isForCT_TextFont ? null : 1, out typefaceValue, out panoseValue, out pitchFamilyValue, out charsetValue);
		}

		public static void WriteCsElement(XmlPartManagerBase partManager, string typefaceValue, ST_Panose panoseValue, sbyte? pitchFamilyValue, sbyte charsetValue)
		{
			WriteCT_TextFontElement(partManager, cs_Element, typefaceValue, panoseValue, pitchFamilyValue, charsetValue);
		}

		/// <summary>
		/// The East Asian font of a text run (ea, 21.1.2.3.3); the character set is 1 when absent.
		/// </summary>
		public static void ReadEaElement(XmlPartManagerBase partManager, out string typefaceValue, out ST_Panose panoseValue, out sbyte? pitchFamilyValue, out sbyte charsetValue)
		{
			sbyte? charset;
			ReadCT_TextFontAttributes(partManager, 1, out typefaceValue, out panoseValue, out pitchFamilyValue, out charset);
			// charset.Value cannot fail here: charset starts at 1 and is only ever replaced by a
			// parsed sbyte, so it always has a value.
			charsetValue = charset.Value;
		}

		public static void WriteEaElement(XmlPartManagerBase partManager, string typefaceValue, ST_Panose panoseValue, sbyte? pitchFamilyValue, sbyte charsetValue)
		{
			WriteCT_TextFontElement(partManager, ea_Element, typefaceValue, panoseValue, pitchFamilyValue, charsetValue);
		}

		public static void WriteLatinElement(XmlPartManagerBase partManager, string typefaceValue, ST_Panose panoseValue, sbyte? pitchFamilyValue, sbyte charsetValue)
		{
			// latin, ea and cs are written by the same CT_TextFont writer; only the element name
			// differs.
			WriteCT_TextFontElement(partManager, latin_Element, typefaceValue, panoseValue, pitchFamilyValue, charsetValue);
		}

		#endregion // Text fonts (20.1.4.2, 21.1.2.3)

		#region Text (21.1.2)

		/// <summary>
		/// The properties of a text body (bodyPr, 21.1.2.1.1); all null when absent but upright, which
		/// is false when absent.
		/// </summary>
		public static void ReadBodyPrElement(XmlPartManagerBase partManager, out int? rotValue, out bool? spcFirstLastParaValue, out ST_TextVertOverflowType? vertOverflowValue, out ST_TextHorzOverflowType? horzOverflowValue, out ST_TextVerticalType? vertValue, out ST_TextWrappingType? wrapValue, out ST_Coordinate32? lInsValue, out ST_Coordinate32? tInsValue, out ST_Coordinate32? rInsValue, out ST_Coordinate32? bInsValue, out int? numColValue, out int? spcColValue, out bool? rtlColValue, out bool? fromWordArtValue, out ST_TextAnchoringType? anchorValue, out bool? anchorCtrValue, out bool? forceAAValue, out bool uprightValue, out bool? compatLnSpcValue)
		{
			// Every output starts null, so the writer can leave out whatever was absent; upright
			// alone is a plain bool and starts false.
			rotValue = null;
			spcFirstLastParaValue = null;
			vertOverflowValue = null;
			horzOverflowValue = null;
			vertValue = null;
			wrapValue = null;
			lInsValue = null;
			tInsValue = null;
			rInsValue = null;
			bInsValue = null;
			numColValue = null;
			spcColValue = null;
			rtlColValue = null;
			fromWordArtValue = null;
			anchorValue = null;
			anchorCtrValue = null;
			forceAAValue = null;
			uprightValue = false;
			compatLnSpcValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// The value is taken once per attribute and handed to the parser its name selects;
				// unknown attributes fall through the switch.
				string value = attribute.Value;
				switch (GetStrictAttributeName(partManager, attribute))
				{
					// rot, numCol and spcCol are parsed by ParseInt, the four insets by
					// ST_Coordinate32, the overflow, vertical, wrap and anchor types by
					// ParseOptionalEnum, and the flags by ST_OnOff.ParseBool.
					case rot_Attribute: rotValue = ParseInt(value); break;
					case spcFirstLastPara_Attribute: spcFirstLastParaValue = ST_OnOff.ParseBool(value); break;
					case vertOverflow_Attribute: vertOverflowValue = ParseOptionalEnum<ST_TextVertOverflowType>(value); break;
					case horzOverflow_Attribute: horzOverflowValue = ParseOptionalEnum<ST_TextHorzOverflowType>(value); break;
					case vert_Attribute: vertValue = ParseOptionalEnum<ST_TextVerticalType>(value); break;
					case wrap_Attribute: wrapValue = ParseOptionalEnum<ST_TextWrappingType>(value); break;
					case lIns_Attribute: lInsValue = ST_Coordinate32.Parse(value); break;
					case tIns_Attribute: tInsValue = ST_Coordinate32.Parse(value); break;
					case rIns_Attribute: rInsValue = ST_Coordinate32.Parse(value); break;
					case bIns_Attribute: bInsValue = ST_Coordinate32.Parse(value); break;
					case numCol_Attribute: numColValue = ParseInt(value); break;
					case spcCol_Attribute: spcColValue = ParseInt(value); break;
					case rtlCol_Attribute: rtlColValue = ST_OnOff.ParseBool(value); break;
					case fromWordArt_Attribute: fromWordArtValue = ST_OnOff.ParseBool(value); break;
					case anchor_Attribute: anchorValue = ParseOptionalEnum<ST_TextAnchoringType>(value); break;
					case anchorCtr_Attribute: anchorCtrValue = ST_OnOff.ParseBool(value); break;
					case forceAA_Attribute: forceAAValue = ST_OnOff.ParseBool(value); break;
					case upright_Attribute: uprightValue = ST_OnOff.ParseBool(value); break;
					case compatLnSpc_Attribute: compatLnSpcValue = ST_OnOff.ParseBool(value); break;
				}
			}
		}

		public static void WriteBodyPrElement(XmlPartManagerBase partManager, int? rotValue, bool? spcFirstLastParaValue, ST_TextVertOverflowType? vertOverflowValue, ST_TextHorzOverflowType? horzOverflowValue, ST_TextVerticalType? vertValue, ST_TextWrappingType? wrapValue, ST_Coordinate32? lInsValue, ST_Coordinate32? tInsValue, ST_Coordinate32? rInsValue, ST_Coordinate32? bInsValue, int? numColValue, int? spcColValue, bool? rtlColValue, bool? fromWordArtValue, ST_TextAnchoringType? anchorValue, bool? anchorCtrValue, bool? forceAAValue, bool? uprightValue, bool? compatLnSpcValue)
		{
			// The write manager is held in a local for the four insets, which are written by their
			// own ToString; every other attribute goes through the helpers, each left out when
			// null.
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			WriteStart(partManager, bodyPr_Element);
			// rot here is a plain int, not an ST_Angle as in xfrm, and is written only when set.
			WriteIntAttribute(partManager, rot_Attribute, rotValue);
			WriteBooleanAttribute(partManager, spcFirstLastPara_Attribute, spcFirstLastParaValue);
			WriteEnumAttribute(partManager, vertOverflow_Attribute, vertOverflowValue);
			WriteEnumAttribute(partManager, horzOverflow_Attribute, horzOverflowValue);
			WriteEnumAttribute(partManager, vert_Attribute, vertValue);
			WriteEnumAttribute(partManager, wrap_Attribute, wrapValue);
			if (lInsValue.HasValue)
				writeManager.WriteAttribute(lIns_Attribute, lInsValue.Value.ToString());
			if (tInsValue.HasValue)
				writeManager.WriteAttribute(tIns_Attribute, tInsValue.Value.ToString());
			if (rInsValue.HasValue)
				writeManager.WriteAttribute(rIns_Attribute, rInsValue.Value.ToString());
			if (bInsValue.HasValue)
				writeManager.WriteAttribute(bIns_Attribute, bInsValue.Value.ToString());
			WriteIntAttribute(partManager, numCol_Attribute, numColValue);
			WriteIntAttribute(partManager, spcCol_Attribute, spcColValue);
			WriteBooleanAttribute(partManager, rtlCol_Attribute, rtlColValue);
			WriteBooleanAttribute(partManager, fromWordArt_Attribute, fromWordArtValue);
			WriteEnumAttribute(partManager, anchor_Attribute, anchorValue);
			WriteBooleanAttribute(partManager, anchorCtr_Attribute, anchorCtrValue);
			WriteBooleanAttribute(partManager, forceAA_Attribute, forceAAValue);
			// upright is a bool? here though the read form gives a plain bool, so a false passed
			// as a value, not as null, is written as an explicit attribute.
			WriteBooleanAttribute(partManager, upright_Attribute, uprightValue);
			WriteBooleanAttribute(partManager, compatLnSpc_Attribute, compatLnSpcValue);
		}

		/// <summary>
		/// The list styles of a text body (lstStyle, 21.1.2.4.12); no attributes.
		/// </summary>
		public static void WriteLstStyleElement(XmlPartManagerBase partManager)
		{
			// lstStyle is started bare; its level properties, such as lvl1pPr, follow from the
			// caller.
			WriteEmptyElement(partManager, lstStyle_Element);
		}

		/// <summary>
		/// A paragraph and a text run (p 21.1.2.2.6, r 21.1.2.3.8); no attributes.
		/// </summary>
		public static void WritePElement(XmlPartManagerBase partManager) { WriteEmptyElement(partManager, p_Element); }
		public static void WriteRElement(XmlPartManagerBase partManager) { WriteEmptyElement(partManager, r_Element); }

		/// <summary>
		/// The text of a run (t, 21.1.2.3.11).
		/// </summary>
		public static void ReadTElement(XmlPartManagerBase partManager, out string value)
		{
			// Reads the text through ReadXmlStringElement with the t element name.
			ReadXmlStringElement(partManager, t_Element, out value);
		}

		public static void WriteTElement(XmlPartManagerBase partManager, string value)
		{
			// A null text is written as an empty string, so the run always gets a t element with a
			// value.
			WriteXmlStringElement(partManager, t_Element, _NamespacePrefix, value ?? string.Empty);
		}

		/// <summary>
		/// The properties of a paragraph (pPr, 21.1.2.2.7, and the list style levels lvl1pPr..., of
		/// the same type CT_TextParagraphProperties); all null when absent.
		/// </summary>
		public static void ReadPPrElement(XmlPartManagerBase partManager, out ST_TextMargin? marLValue, out ST_TextMargin? marRValue, out ST_TextIndentLevelType? lvlValue, out ST_TextIndent? indentValue, out ST_TextAlignType? algnValue, out ST_Coordinate32? defTabSzValue, out bool? rtlValue, out bool? eaLnBrkValue, out ST_TextFontAlignType? fontAlgnValue, out bool? latinLnBrkValue, out bool? hangingPunctValue)
		{
			// Every output starts null, so an attribute left out on read is left out again on
			// write.
			marLValue = null;
			marRValue = null;
			lvlValue = null;
			indentValue = null;
			algnValue = null;
			defTabSzValue = null;
			rtlValue = null;
			eaLnBrkValue = null;
			fontAlgnValue = null;
			latinLnBrkValue = null;
			hangingPunctValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string value = attribute.Value;
				switch (GetStrictAttributeName(partManager, attribute))
				{
					// The margins, level, indent and default tab size are parsed by their own
					// types, algn and fontAlgn by ParseOptionalEnum, and the four flags by
					// ST_OnOff.ParseBool.
					case marL_Attribute: marLValue = ST_TextMargin.Parse(value); break;
					case marR_Attribute: marRValue = ST_TextMargin.Parse(value); break;
					case lvl_Attribute: lvlValue = ST_TextIndentLevelType.Parse(value); break;
					case indent_Attribute: indentValue = ST_TextIndent.Parse(value); break;
					case algn_Attribute: algnValue = ParseOptionalEnum<ST_TextAlignType>(value); break;
					case defTabSz_Attribute: defTabSzValue = ST_Coordinate32.Parse(value); break;
					case rtl_Attribute: rtlValue = ST_OnOff.ParseBool(value); break;
					case eaLnBrk_Attribute: eaLnBrkValue = ST_OnOff.ParseBool(value); break;
					case fontAlgn_Attribute: fontAlgnValue = ParseOptionalEnum<ST_TextFontAlignType>(value); break;
					case latinLnBrk_Attribute: latinLnBrkValue = ST_OnOff.ParseBool(value); break;
					case hangingPunct_Attribute: hangingPunctValue = ST_OnOff.ParseBool(value); break;
				}
			}
		}

		public static void WritePPrElement(XmlPartManagerBase partManager, ST_TextMargin? marLValue, ST_TextMargin? marRValue, ST_TextIndentLevelType? lvlValue, ST_TextIndent? indentValue, ST_TextAlignType? algnValue, ST_Coordinate32? defTabSzValue, bool? rtlValue, bool? eaLnBrkValue, ST_TextFontAlignType? fontAlgnValue, bool? latinLnBrkValue, bool? hangingPunctValue)
		{
			// pPr and lvl1pPr share the CT_TextParagraphProperties writer; only the element name
			// differs.
			WriteCT_TextParagraphPropertiesElement(partManager, pPr_Element, marLValue, marRValue, lvlValue, indentValue, algnValue, defTabSzValue, rtlValue, eaLnBrkValue, fontAlgnValue, latinLnBrkValue, hangingPunctValue);
		}

		/// <summary>
		/// The first level of a list style (lvl1pPr, 21.1.2.4.13).
		/// </summary>
		public static void WriteLvl1pPrElement(XmlPartManagerBase partManager, ST_TextMargin? marLValue, ST_TextMargin? marRValue, ST_TextIndentLevelType? lvlValue, ST_TextIndent? indentValue, ST_TextAlignType? algnValue, ST_Coordinate32? defTabSzValue, bool? rtlValue, bool? eaLnBrkValue, ST_TextFontAlignType? fontAlgnValue, bool? latinLnBrkValue, bool? hangingPunctValue)
		{
			WriteCT_TextParagraphPropertiesElement(partManager, lvl1pPr_Element, marLValue, marRValue, lvlValue, indentValue, algnValue, defTabSzValue, rtlValue, eaLnBrkValue, fontAlgnValue, latinLnBrkValue, hangingPunctValue);
		}

		private static void WriteCT_TextParagraphPropertiesElement(XmlPartManagerBase partManager, string strictElementName, ST_TextMargin? marLValue, ST_TextMargin? marRValue, ST_TextIndentLevelType? lvlValue, ST_TextIndent? indentValue, ST_TextAlignType? algnValue, ST_Coordinate32? defTabSzValue, bool? rtlValue, bool? eaLnBrkValue, ST_TextFontAlignType? fontAlgnValue, bool? latinLnBrkValue, bool? hangingPunctValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			// Attributes go out in a fixed order, each only when set: the numeric ones by their
			// own ToString, the enums and flags through the helpers.
			WriteStart(partManager, strictElementName);
			if (marLValue.HasValue)
				writeManager.WriteAttribute(marL_Attribute, marLValue.Value.ToString());
			if (marRValue.HasValue)
				writeManager.WriteAttribute(marR_Attribute, marRValue.Value.ToString());
			if (lvlValue.HasValue)
				writeManager.WriteAttribute(lvl_Attribute, lvlValue.Value.ToString());
			if (indentValue.HasValue)
				writeManager.WriteAttribute(indent_Attribute, indentValue.Value.ToString());
			WriteEnumAttribute(partManager, algn_Attribute, algnValue);
			if (defTabSzValue.HasValue)
				writeManager.WriteAttribute(defTabSz_Attribute, defTabSzValue.Value.ToString());
			WriteBooleanAttribute(partManager, rtl_Attribute, rtlValue);
			WriteBooleanAttribute(partManager, eaLnBrk_Attribute, eaLnBrkValue);
			WriteEnumAttribute(partManager, fontAlgn_Attribute, fontAlgnValue);
			WriteBooleanAttribute(partManager, latinLnBrk_Attribute, latinLnBrkValue);
			WriteBooleanAttribute(partManager, hangingPunct_Attribute, hangingPunctValue);
		}

		/// <summary>
		/// The properties of a text run (rPr 21.1.2.3.9, and defRPr 21.1.2.3.2 of the same type
		/// CT_TextCharacterProperties, named by <paramref name="strictElementName"/>); all null when
		/// absent.
		/// </summary>
		public static void ReadRPrElement(XmlPartManagerBase partManager, out bool? kumimojiValue, out string langValue, out string altLangValue, out ST_TextFontSize? szValue, out bool? bValue, out bool? iValue, out ST_TextUnderlineType? uValue, out ST_TextStrikeType? strikeValue, out int? kernValue, out ST_TextCapsType? capValue, out ST_TextPoint? spcValue, out bool? normalizeHValue, out ST_Percentage? baselineValue, out bool? noProofValue, out bool? dirtyValue, out bool? errValue, out bool? smtCleanValue, out uint? smtIdValue, out string bmkValue, string strictElementName = rPr_Element, bool isForCT_TextCharacterProperties = false)
		{
			// All nineteen outputs start null, so whatever the element leaves out is left out
			// again when written.
			kumimojiValue = null;
			langValue = null;
			altLangValue = null;
			szValue = null;
			bValue = null;
			iValue = null;
			uValue = null;
			strikeValue = null;
			kernValue = null;
			capValue = null;
			spcValue = null;
			normalizeHValue = null;
			baselineValue = null;
			noProofValue = null;
			dirtyValue = null;
			errValue = null;
			smtCleanValue = null;
			smtIdValue = null;
			bmkValue = null;
			// The conformance class is fetched once, before the loop, for the baseline percentage.
			ST_ConformanceClass conformance = GetConformance(partManager);
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string value = attribute.Value;
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case kumimoji_Attribute: kumimojiValue = ST_OnOff.ParseBool(value); break;
					// lang and altLang are language tags kept as text, such as en-US.
					case lang_Attribute: langValue = value; break;
					case altLang_Attribute: altLangValue = value; break;
					// sz is parsed by ST_TextFontSize, in hundredths of a point in DrawingML, so
					// 11 pt text has sz 1100.
					case sz_Attribute: szValue = ST_TextFontSize.Parse(value); break;
					case b_Attribute: bValue = ST_OnOff.ParseBool(value); break;
					case i_Attribute: iValue = ST_OnOff.ParseBool(value); break;
					case u_Attribute: uValue = ParseOptionalEnum<ST_TextUnderlineType>(value); break;
					case strike_Attribute: strikeValue = ParseOptionalEnum<ST_TextStrikeType>(value); break;
					case kern_Attribute: kernValue = ParseInt(value); break;
					case cap_Attribute: capValue = ParseOptionalEnum<ST_TextCapsType>(value); break;
					// spc is parsed by ST_TextPoint, also in hundredths of a point; kern goes
					// through ParseInt.
					case spc_Attribute: spcValue = ST_TextPoint.Parse(value); break;
					case normalizeH_Attribute: normalizeHValue = ST_OnOff.ParseBool(value); break;
					// baseline is a percentage in the document's conformance form, positive to
					// raise the text as for superscript and negative to lower it, as in 30% and
					// -25%.
					case baseline_Attribute: baselineValue = ST_Percentage.Parse(value, conformance); break;
					case noProof_Attribute: noProofValue = ST_OnOff.ParseBool(value); break;
					case dirty_Attribute: dirtyValue = ST_OnOff.ParseBool(value); break;
					case err_Attribute: errValue = ST_OnOff.ParseBool(value); break;
					case smtClean_Attribute: smtCleanValue = ST_OnOff.ParseBool(value); break;
					// smtId goes through ParseUInt, so text such as "-1" throws OverflowException.
					case smtId_Attribute: smtIdValue = ParseUInt(value); break;
					case bmk_Attribute: bmkValue = value; break;
				}
			}
		}

		public static void WriteRPrElement(XmlPartManagerBase partManager, bool? kumimojiValue, string langValue, string altLangValue, ST_TextFontSize? szValue, bool? bValue, bool? iValue, ST_TextUnderlineType? uValue, ST_TextStrikeType? strikeValue, int? kernValue, ST_TextCapsType? capValue, ST_TextPoint? spcValue, bool? normalizeHValue, ST_Percentage? baselineValue, bool? noProofValue, bool? dirtyValue, bool? errValue, bool? smtCleanValue, uint? smtIdValue, string bmkValue)
		{
			// rPr and defRPr share the CT_TextCharacterProperties writer; only the element name
			// differs.
			WriteCT_TextCharacterPropertiesElement(partManager, rPr_Element, kumimojiValue, langValue, altLangValue, szValue, bValue, iValue, uValue, strikeValue, kernValue, capValue, spcValue, normalizeHValue, baselineValue, noProofValue, dirtyValue, errValue, smtCleanValue, smtIdValue, bmkValue);
		}

		/// <summary>
		/// The default run properties of a list style level (defRPr, 21.1.2.3.2).
		/// </summary>
		public static void WriteDefRPrElement(XmlPartManagerBase partManager, bool? kumimojiValue, string langValue, string altLangValue, ST_TextFontSize? szValue, bool? bValue, bool? iValue, ST_TextUnderlineType? uValue, ST_TextStrikeType? strikeValue, int? kernValue, ST_TextCapsType? capValue, ST_TextPoint? spcValue, bool? normalizeHValue, ST_Percentage? baselineValue, bool? noProofValue, bool? dirtyValue, bool? errValue, bool? smtCleanValue, uint? smtIdValue, string bmkValue)
		{
			WriteCT_TextCharacterPropertiesElement(partManager, defRPr_Element, kumimojiValue, langValue, altLangValue, szValue, bValue, iValue, uValue, strikeValue, kernValue, capValue, spcValue, normalizeHValue, baselineValue, noProofValue, dirtyValue, errValue, smtCleanValue, smtIdValue, bmkValue);
		}

		private static void WriteCT_TextCharacterPropertiesElement(XmlPartManagerBase partManager, string strictElementName, bool? kumimojiValue, string langValue, string altLangValue, ST_TextFontSize? szValue, bool? bValue, bool? iValue, ST_TextUnderlineType? uValue, ST_TextStrikeType? strikeValue, int? kernValue, ST_TextCapsType? capValue, ST_TextPoint? spcValue, bool? normalizeHValue, ST_Percentage? baselineValue, bool? noProofValue, bool? dirtyValue, bool? errValue, bool? smtCleanValue, uint? smtIdValue, string bmkValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			WriteStart(partManager, strictElementName);
			WriteBooleanAttribute(partManager, kumimoji_Attribute, kumimojiValue);
			// lang, altLang and bmk are strings and go to WriteAttribute directly, with no
			// HasValue test as the nullable values have.
			writeManager.WriteAttribute(lang_Attribute, langValue);
			writeManager.WriteAttribute(altLang_Attribute, altLangValue);
			if (szValue.HasValue)
				writeManager.WriteAttribute(sz_Attribute, szValue.Value.ToString());
			WriteBooleanAttribute(partManager, b_Attribute, bValue);
			WriteBooleanAttribute(partManager, i_Attribute, iValue);
			WriteEnumAttribute(partManager, u_Attribute, uValue);
			WriteEnumAttribute(partManager, strike_Attribute, strikeValue);
			WriteIntAttribute(partManager, kern_Attribute, kernValue);
			WriteEnumAttribute(partManager, cap_Attribute, capValue);
			if (spcValue.HasValue)
				writeManager.WriteAttribute(spc_Attribute, spcValue.Value.ToString());
			WriteBooleanAttribute(partManager, normalizeH_Attribute, normalizeHValue);
			if (baselineValue.HasValue)
				writeManager.WriteAttribute(baseline_Attribute, baselineValue.Value.ToString(GetConformance(partManager)));
			WriteBooleanAttribute(partManager, noProof_Attribute, noProofValue);
			WriteBooleanAttribute(partManager, dirty_Attribute, dirtyValue);
			WriteBooleanAttribute(partManager, err_Attribute, errValue);
			WriteBooleanAttribute(partManager, smtClean_Attribute, smtCleanValue);
			WriteUIntAttribute(partManager, smtId_Attribute, smtIdValue);
			writeManager.WriteAttribute(bmk_Attribute, bmkValue);
		}

		#endregion // Text (21.1.2)
	}
}
