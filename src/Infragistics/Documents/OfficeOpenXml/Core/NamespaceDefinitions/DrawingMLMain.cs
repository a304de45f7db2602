/*
 * Reads and writes the DrawingML main namespace elements that a theme uses (the theme itself, its
 * color and font schemes, fonts and colors), plus the size and point elements used elsewhere. Each
 * Read method walks the attributes of the element the part manager's reader is currently on. It
 * compares each attribute's strict qualified name against a fixed set of local names, keeps the
 * values it knows and ignores the rest. Each output starts at a default, so an absent attribute
 * leaves that default in place. The Write methods start an element and write its attributes
 * through the part manager's write manager.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// The DrawingML main namespace (ECMA-376 Part 1, 20.1).
	/// </summary>
	internal sealed partial class DrawingMLMain : XmlNamespaceDefinitionBase
	{
		/// <summary>
		/// The strict and transitional URIs name the same namespace; GetNamespaceUri picks one by
		/// the conformance class, while element names are always built on the strict one.
		/// </summary>
		public const string StrictNamespace = "http://purl.oclc.org/ooxml/drawingml/main";
		public const string TransitionalNamespace = "http://schemas.openxmlformats.org/drawingml/2006/main";
		internal const string _NamespacePrefix = "a";

		/// <summary>
		/// The only instance, since the constructor is private; callers share it as the namespace's
		/// definition.
		/// </summary>
		public static readonly DrawingMLMain Instance = new DrawingMLMain();

		private DrawingMLMain()
		{
		}

		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}

		/// <summary>
		/// The names of the DrawingML main elements the theme is read with.
		/// </summary>
		public static class Names
		{
			/// <summary>
			/// Each name is keyed by the strict URI, so names read from a transitional file only
			/// match these if the reader turns them into their strict form first.
			/// </summary>
			public static readonly ElementName Accent1 = new ElementName(StrictNamespace, "accent1");
			public static readonly ElementName Accent2 = new ElementName(StrictNamespace, "accent2");
			public static readonly ElementName Accent3 = new ElementName(StrictNamespace, "accent3");
			public static readonly ElementName Accent4 = new ElementName(StrictNamespace, "accent4");
			public static readonly ElementName Accent5 = new ElementName(StrictNamespace, "accent5");
			public static readonly ElementName Accent6 = new ElementName(StrictNamespace, "accent6");
			public static readonly ElementName ClrScheme = new ElementName(StrictNamespace, "clrScheme");
			public static readonly ElementName Dk1 = new ElementName(StrictNamespace, "dk1");
			public static readonly ElementName Dk2 = new ElementName(StrictNamespace, "dk2");
			public static readonly ElementName FolHlink = new ElementName(StrictNamespace, "folHlink");
			public static readonly ElementName Font = new ElementName(StrictNamespace, "font");
			public static readonly ElementName FontScheme = new ElementName(StrictNamespace, "fontScheme");
			public static readonly ElementName Hlink = new ElementName(StrictNamespace, "hlink");
			public static readonly ElementName Latin = new ElementName(StrictNamespace, "latin");
			public static readonly ElementName Lt1 = new ElementName(StrictNamespace, "lt1");
			public static readonly ElementName Lt2 = new ElementName(StrictNamespace, "lt2");
			public static readonly ElementName MajorFont = new ElementName(StrictNamespace, "majorFont");
			public static readonly ElementName MinorFont = new ElementName(StrictNamespace, "minorFont");
			public static readonly ElementName SrgbClr = new ElementName(StrictNamespace, "srgbClr");
			public static readonly ElementName SysClr = new ElementName(StrictNamespace, "sysClr");
			public static readonly ElementName Theme = new ElementName(StrictNamespace, "theme");
			public static readonly ElementName ThemeElements = new ElementName(StrictNamespace, "themeElements");
			public static readonly ElementName ThemeManager = new ElementName(StrictNamespace, "themeManager");
		}

		/// <summary>
		/// Local attribute names, compared against the strict qualified name that
		/// GetStrictAttributeName returns for each attribute.
		/// </summary>
		private const string lastClr_Attribute = "lastClr";
		private const string name_Attribute = "name";
		private const string panose_Attribute = "panose";
		private const string pitchFamily_Attribute = "pitchFamily";
		private const string charset_Attribute = "charset";
		private const string script_Attribute = "script";
		private const string typeface_Attribute = "typeface";
		private const string val_Attribute = "val";

		/// <summary>
		/// Turns an attribute's name into its strict qualified form through the part's document
		/// manager, so every Read method compares names the same way whatever conformance the file
		/// has.
		/// </summary>
		private static string GetStrictAttributeName(XmlPartManagerBase partManager, AttributeValue attribute)
		{
			QualifiedNameInfo attributeName = attribute.AttributeName;
			return attributeName.GetStrictQualifiedName(partManager.DocumentManager);
		}

		/// <summary>
		/// The name attribute of the current element (theme, clrScheme, fontScheme).
		/// </summary>
		private static void ReadNameAttribute(XmlPartManagerBase partManager, out string nameValue)
		{
			// Stays null when the element has no name attribute; if several attributes match, the
			// last one read wins.
			nameValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (GetStrictAttributeName(partManager, attribute) == name_Attribute)
					nameValue = attribute.Value;
			}
		}

		/// <summary>
		/// A theme (CT_OfficeStyleSheet, ECMA-376 Part 1, 20.1.6.9): its name.
		/// </summary>
		public static void ReadThemeElement(XmlPartManagerBase partManager, out string nameValue)
		{
			// Uses the same name lookup as the color and font schemes; only the element the reader
			// is on differs.
			ReadNameAttribute(partManager, out nameValue);
		}

		/// <summary>
		/// The color scheme of a theme (CT_ColorScheme, 20.1.6.2): its name.
		/// </summary>
		public static void ReadClrSchemeElement(XmlPartManagerBase partManager, out string nameValue)
		{
			ReadNameAttribute(partManager, out nameValue);
		}

		/// <summary>
		/// The font scheme of a theme (CT_FontScheme, 20.1.4.1.18): its name.
		/// </summary>
		public static void ReadFontSchemeElement(XmlPartManagerBase partManager, out string nameValue)
		{
			ReadNameAttribute(partManager, out nameValue);
		}

		/// <summary>
		/// A font of a script in a font collection (CT_SupplementalFont, 20.1.4.1.16).
		/// </summary>
		public static void ReadFontElement(XmlPartManagerBase partManager, out string scriptValue, out string typefaceValue)
		{
			// Both stay null when absent; attributes other than script and typeface are skipped by
			// the switch having no default case.
			scriptValue = null;
			typefaceValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case script_Attribute:
						scriptValue = attribute.Value;
						break;
					case typeface_Attribute:
						typefaceValue = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// The Latin font of a font collection or a text run (CT_TextFont, 20.1.4.2.24); the pitch family
		/// is null and the character set 1 (default) when absent.
		/// </summary>
		public static void ReadLatinElement(XmlPartManagerBase partManager, out string typefaceValue, out ST_Panose panoseValue, out sbyte? pitchFamilyValue, out sbyte charsetValue)
		{
			typefaceValue = null;
			panoseValue = null;
			pitchFamilyValue = null;
			// A charset of 1 is kept when the attribute is absent, while pitchFamily stays null so
			// a missing value can be told apart from 0.
			charsetValue = 1;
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
						// Parsed with the invariant culture so the current locale cannot change
						// the result: pitchFamily="34" gives 34, while "200" is out of the sbyte
						// range of -128 to 127 and makes sbyte.Parse throw.
						pitchFamilyValue = sbyte.Parse(attribute.Value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case charset_Attribute:
						charsetValue = sbyte.Parse(attribute.Value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		/// <summary>
		/// An RGB color (CT_SRgbColor, 20.1.2.3.32): its val.
		/// </summary>
		public static void ReadSrgbClrElement(XmlPartManagerBase partManager, out ST_HexColorRGB valValue)
		{
			// The default struct value is what the caller gets when val is absent.
			valValue = default(ST_HexColorRGB);
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (GetStrictAttributeName(partManager, attribute) == val_Attribute)
					valValue = ST_HexColorRGB.Parse(attribute.Value);
			}
		}

		/// <summary>
		/// A system color (CT_SystemColor, 20.1.2.3.33): its val and the RGB it last had.
		/// </summary>
		public static void ReadSysClrElement(XmlPartManagerBase partManager, out ST_SystemColorVal valValue, out ST_HexColorRGB lastClrValue)
		{
			// window is both the value kept when val is absent and the fallback passed to
			// ParseAttributeEnumValue for a val it cannot map.
			valValue = ST_SystemColorVal.window;
			lastClrValue = default(ST_HexColorRGB);
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (GetStrictAttributeName(partManager, attribute))
				{
					case val_Attribute:
						valValue = ParseAttributeEnumValue(attribute.Value, ST_SystemColorVal.window);
						break;
					case lastClr_Attribute:
						lastClrValue = ST_HexColorRGB.Parse(attribute.Value);
						break;
				}
			}
		}

		private const string cx_Attribute = "cx";
		private const string cy_Attribute = "cy";
		private const string x_Attribute = "x";
		private const string y_Attribute = "y";

		/// <summary>
		/// An element of type CT_PositiveSize2D: its cx and cy attributes (both required).
		/// </summary>
		public static void ReadCT_PositiveSize2DElement(XmlPartManagerBase partManager, string strictElementName, out ST_PositiveCoordinate cxValue, out ST_PositiveCoordinate cyValue)
		{
			// Both start at 0 and stay there if cx or cy is missing, even though the schema
			// requires them.
			cxValue = 0;
			cyValue = 0;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeName = attribute.AttributeName;
				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case cx_Attribute:
						cxValue = ST_PositiveCoordinate.Parse(attribute.Value);
						break;
					case cy_Attribute:
						cyValue = ST_PositiveCoordinate.Parse(attribute.Value);
						break;
				}
			}
		}

		public static void WriteCT_PositiveSize2DElement(XmlPartManagerBase partManager, string strictElementName, ST_PositiveCoordinate cxValue, ST_PositiveCoordinate cyValue)
		{
			// The element gets no prefix here, and no end element is written, so ending it is left
			// to the caller after any children.
			partManager.XmlWriteManager.WriteStartElement(strictElementName, null);
			partManager.XmlWriteManager.WriteAttribute(cx_Attribute, cxValue.ToString());
			partManager.XmlWriteManager.WriteAttribute(cy_Attribute, cyValue.ToString());
		}

		/// <summary>
		/// An element of type CT_Point2D: its x and y attributes (both required).
		/// </summary>
		public static void ReadCT_Point2DElement(XmlPartManagerBase partManager, string strictElementName, out ST_Coordinate xValue, out ST_Coordinate yValue)
		{
			xValue = 0;
			yValue = 0;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeName = attribute.AttributeName;
				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case x_Attribute:
						xValue = ST_Coordinate.Parse(attribute.Value);
						break;
					case y_Attribute:
						yValue = ST_Coordinate.Parse(attribute.Value);
						break;
				}
			}
		}

		public static void WriteCT_Point2DElement(XmlPartManagerBase partManager, string strictElementName, ST_Coordinate xValue, ST_Coordinate yValue)
		{
			partManager.XmlWriteManager.WriteStartElement(strictElementName, null);
			partManager.XmlWriteManager.WriteAttribute(x_Attribute, xValue.ToString());
			partManager.XmlWriteManager.WriteAttribute(y_Attribute, yValue.ToString());
		}

		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			// Only strict conformance yields the strict URI; every other conformance value falls
			// to the transitional one.
			return conformance == ST_ConformanceClass.strict ? StrictNamespace : TransitionalNamespace;
		}
	}
}
