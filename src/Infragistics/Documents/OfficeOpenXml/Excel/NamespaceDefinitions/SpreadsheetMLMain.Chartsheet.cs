/*
 * Reads and writes the attributes of the chartsheet elements: the root, its properties, its view,
 * a custom view and its protection. Each Read method first sets every out value to the default the
 * schema gives, then walks the current element's attributes and overwrites only those present, so
 * an absent attribute keeps its default and an unlisted one is ignored. The view, custom view and
 * protection writers start the element and write an attribute only when it differs from that
 * default or is non-null, leaving children and the end tag to the caller. Both protection reads
 * share one private attribute loop, and both protection writes share one lock writer.
 */
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	// The element forms of a chartsheet part (ECMA-376 Part 1, 18.3.1: chartsheet, chartsheetPr, sheetView of a
	// chartsheet, customSheetView of a chartsheet, sheetProtection of a chartsheet) the chartsheet part manager calls,
	// with the attribute defaults of the schema.
	internal sealed partial class SpreadsheetMLMain
	{
		/// <summary>
		/// The full element name is the strict namespace URI, a slash and the local name, the same
		/// form the write manager gets for every other element in this class.
		/// </summary>
		public const string chartsheet = StrictNamespace + "/chartsheet";

		public static void WriteChartsheetElement(XmlPartManagerBase partManager)
		{
			// The root goes through the shared WriteRootElement helper, while the child elements
			// below call WriteStartElement directly.
			WriteRootElement(partManager, chartsheet);
		}

		/// <summary>
		/// The properties of a chartsheet (CT_ChartsheetPr, 18.3.1.13): published (default true) and the code name.
		/// </summary>
		public static void ReadChartsheetPrElement(XmlPartManagerBase partManager, out bool publishedValue, out string codeNameValue)
		{
			// published starts true, so a chartsheet without the attribute reads as published, and
			// codeName stays null when it is absent.
			publishedValue = true;
			codeNameValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// Each attribute name is passed through GetStrictAttributeName and compared with
				// bare local names. A name that matches no case falls through the switch and is
				// skipped without error.
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "published":
						publishedValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "codeName":
						codeNameValue = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// The view of a chartsheet (CT_ChartsheetView, 18.3.1.14): tabSelected (false), zoomScale (100), workbookViewId,
		/// zoomToFit (false).
		/// </summary>
		public static void ReadChartsheetViewElement(XmlPartManagerBase partManager, out uint workbookViewIdValue, out bool tabSelectedValue, out uint zoomScaleValue, out bool zoomToFitValue)
		{
			// workbookViewId starts at 0, and the view writer always emits it. A view read without
			// the attribute is therefore written back with workbookViewId="0".
			workbookViewIdValue = 0;
			tabSelectedValue = false;
			zoomScaleValue = 100;
			zoomToFitValue = false;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "workbookViewId":
						// NumberStyles.Integer with the invariant culture accepts surrounding
						// whitespace and a sign. Text such as "-1" or a value above uint.MaxValue
						// throws OverflowException, and non-numeric text throws FormatException.
						workbookViewIdValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "tabSelected":
						tabSelectedValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "zoomScale":
						// zoomScale gets no range check here, so "250" gives 250. The writer then
						// omits it only when it equals 100.
						zoomScaleValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "zoomToFit":
						zoomToFitValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteChartsheetViewElement(XmlPartManagerBase partManager, uint workbookViewIdValue, bool tabSelectedValue, uint zoomScaleValue, bool zoomToFitValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			// Uses the sheetView element name constant declared elsewhere in this class, so a
			// chartsheet view carries the same element name as a worksheet view.
			writeManager.WriteStartElement(sheetView, null);
			// Each optional attribute is written only away from its read default: tabSelected when
			// true, zoomScale when not 100, zoomToFit when true. For example, (0, false, 100,
			// false) writes an element whose only attribute is workbookViewId="0".
			if (tabSelectedValue != false)
				writeManager.WriteAttribute("tabSelected", ST_OnOff.ToString(tabSelectedValue));
			if (zoomScaleValue != 100)
				writeManager.WriteAttribute("zoomScale", zoomScaleValue.ToString(CultureInfo.InvariantCulture));
			writeManager.WriteAttribute("workbookViewId", workbookViewIdValue.ToString(CultureInfo.InvariantCulture));
			if (zoomToFitValue != false)
				writeManager.WriteAttribute("zoomToFit", ST_OnOff.ToString(zoomToFitValue));
		}

		/// <summary>
		/// A custom view of a chartsheet (CT_CustomChartsheetView, 18.3.1.26): guid, scale (100), state (visible),
		/// zoomToFit (false).
		/// </summary>
		public static void ReadCustomChartSheetViewElement(XmlPartManagerBase partManager, out ST_Guid guidValue, out uint scaleValue, out ST_SheetState stateValue, out bool zoomToFitValue)
		{
			// An absent guid leaves default(ST_Guid), and the writer still emits guid because that
			// attribute is unconditional.
			guidValue = default(ST_Guid);
			scaleValue = 100;
			stateValue = ST_SheetState.visible;
			zoomToFitValue = false;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "guid":
						guidValue = ST_Guid.Parse(attribute.Value);
						break;
					case "scale":
						scaleValue = uint.Parse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
						break;
					case "state":
						// The state text goes to ParseAttributeEnumValue with visible as the
						// second argument, the same member the writer treats as the default.
						stateValue = ParseAttributeEnumValue(attribute.Value, ST_SheetState.visible);
						break;
					case "zoomToFit":
						zoomToFitValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteCustomChartSheetViewElement(XmlPartManagerBase partManager, ST_Guid guidValue, uint scaleValue, ST_SheetState stateValue, bool zoomToFitValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			// The element name is built inline from StrictNamespace. It shares the customSheetView
			// local name with the worksheet form that WriteCustomSheetViewElement writes.
			writeManager.WriteStartElement(StrictNamespace + "/customSheetView", null);
			writeManager.WriteAttribute("guid", guidValue.ToString());
			if (scaleValue != 100)
				writeManager.WriteAttribute("scale", scaleValue.ToString(CultureInfo.InvariantCulture));
			if (stateValue != ST_SheetState.visible)
				writeManager.WriteAttribute("state", GetEnumAttributeString(stateValue));
			if (zoomToFitValue != false)
				writeManager.WriteAttribute("zoomToFit", ST_OnOff.ToString(zoomToFitValue));
		}

		/// <summary>
		/// The protection of a chartsheet in the strict form (CT_ChartsheetProtection, 18.3.1.12): the hashed password and
		/// the locks of the content and the objects (a lock that is true forbids the edit).
		/// </summary>
		public static void ReadChartSheetProtectionElement(XmlPartManagerBase partManager, out string algorithmNameValue, out string hashValueValue, out string saltValueValue, out uint? spinCountValue, out bool objectsValue, out bool contentValue)
		{
			// The four hash fields start null here and are passed by ref, so the shared loop
			// overwrites only those the element actually carries.
			algorithmNameValue = null;
			hashValueValue = null;
			saltValueValue = null;
			spinCountValue = null;
			ST_UnsignedShortHex? passwordValue;
			ReadChartSheetProtectionAttributes(partManager, out passwordValue, ref algorithmNameValue, ref hashValueValue, ref saltValueValue, ref spinCountValue, out objectsValue, out contentValue);
		}

		/// <summary>
		/// The protection of a chartsheet in the transitional form: the legacy password hash and the locks.
		/// </summary>
		public static void ReadChartSheetProtectionElement(XmlPartManagerBase partManager, out ST_UnsignedShortHex? passwordValue, out bool objectsValue, out bool contentValue)
		{
			// These locals exist only so the shared loop has somewhere to store the hash
			// attributes. This overload hands back just the legacy password and the two locks.
			string algorithmName = null, hashValue = null, saltValue = null;
			uint? spinCount = null;
			ReadChartSheetProtectionAttributes(partManager, out passwordValue, ref algorithmName, ref hashValue, ref saltValue, ref spinCount, out objectsValue, out contentValue);
		}

		/// <summary>
		/// Shared by both protection reads. The out parameters are reset here, while the ref
		/// parameters keep what the caller set until a matching attribute replaces them. Both locks
		/// start false, so an element with no attributes reads as unlocked with no password.
		/// </summary>
		private static void ReadChartSheetProtectionAttributes(XmlPartManagerBase partManager, out ST_UnsignedShortHex? passwordValue, ref string algorithmNameValue, ref string hashValueValue, ref string saltValueValue, ref uint? spinCountValue, out bool objectsValue, out bool contentValue)
		{
			passwordValue = null;
			objectsValue = false;
			contentValue = false;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case "password":
						// The nullable result keeps absence as null, so a missing password and a
						// parsed zero hash stay distinct.
						passwordValue = ST_UnsignedShortHex.Parse(attribute.Value);
						break;
					case "algorithmName":
						algorithmNameValue = attribute.Value;
						break;
					case "hashValue":
						hashValueValue = attribute.Value;
						break;
					case "saltValue":
						saltValueValue = attribute.Value;
						break;
					case "spinCount":
						// uint.Parse with only a format provider uses NumberStyles.Integer, so
						// this accepts the same text as the explicit-style parses in the view
						// reads.
						spinCountValue = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case "content":
						contentValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "objects":
						objectsValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		public static void WriteChartSheetProtectionElement(XmlPartManagerBase partManager, string algorithmNameValue, string hashValueValue, string saltValueValue, uint? spinCountValue, bool objectsValue, bool contentValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			// Both protection writes use the strict sheetProtection element name and leave the
			// locks to WriteChartSheetLocks. The attributes therefore come out as the hash fields
			// (or the password) first, then content, then objects.
			writeManager.WriteStartElement(StrictNamespace + "/sheetProtection", null);
			// Each hash field is written only when non-null. This matches the read, which leaves
			// absent fields null, so reading and writing keeps the same set of attributes.
			if (algorithmNameValue != null)
				writeManager.WriteAttribute("algorithmName", algorithmNameValue);
			if (hashValueValue != null)
				writeManager.WriteAttribute("hashValue", hashValueValue);
			if (saltValueValue != null)
				writeManager.WriteAttribute("saltValue", saltValueValue);
			if (spinCountValue != null)
				writeManager.WriteAttribute("spinCount", spinCountValue.Value.ToString(CultureInfo.InvariantCulture));
			WriteChartSheetLocks(writeManager, objectsValue, contentValue);
		}

		public static void WriteChartSheetProtectionElement(XmlPartManagerBase partManager, ST_UnsignedShortHex? passwordValue, bool objectsValue, bool contentValue)
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement(StrictNamespace + "/sheetProtection", null);
			// A null password writes no password attribute, so reading the element back yields
			// null again.
			if (passwordValue != null)
				writeManager.WriteAttribute("password", passwordValue.Value.ToString());
			WriteChartSheetLocks(writeManager, objectsValue, contentValue);
		}

		/// <summary>
		/// Writes content before objects, and each only when true, since false is what the read
		/// assumes when they are missing. With both locks false the element carries no lock
		/// attributes at all.
		/// </summary>
		private static void WriteChartSheetLocks(XmlWriteManager writeManager, bool objectsValue, bool contentValue)
		{
			if (contentValue != false)
				writeManager.WriteAttribute("content", ST_OnOff.ToString(contentValue));
			if (objectsValue != false)
				writeManager.WriteAttribute("objects", ST_OnOff.ToString(objectsValue));
		}
	}
}
