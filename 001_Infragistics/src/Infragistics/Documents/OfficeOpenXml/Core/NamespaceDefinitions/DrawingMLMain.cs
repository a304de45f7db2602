using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// The DrawingML main namespace (ECMA-376 Part 1, 20.1).
	/// </summary>
	internal sealed partial class DrawingMLMain : XmlNamespaceDefinitionBase
	{
		public const string StrictNamespace = "http://purl.oclc.org/ooxml/drawingml/main";
		public const string TransitionalNamespace = "http://schemas.openxmlformats.org/drawingml/2006/main";
		internal const string _NamespacePrefix = "a";

		public static readonly DrawingMLMain Instance = new DrawingMLMain();

		private DrawingMLMain()
		{
		}

		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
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
			return conformance == ST_ConformanceClass.strict ? StrictNamespace : TransitionalNamespace;
		}
	}
}
