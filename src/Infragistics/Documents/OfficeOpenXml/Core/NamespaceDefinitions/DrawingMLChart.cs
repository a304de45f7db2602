using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// The DrawingML chart namespace (ECMA-376 Part 1, 21.2); here the chart element a graphic frame
	/// refers to its chart part with (21.2.2.27).
	/// </summary>
	internal sealed class DrawingMLChart : XmlNamespaceDefinitionBase
	{
		public const string StrictNamespace = "http://purl.oclc.org/ooxml/drawingml/chart";
		public const string TransitionalNamespace = "http://schemas.openxmlformats.org/drawingml/2006/chart";
		internal const string _NamespacePrefix = "c";

		/// <summary>
		/// The chart element.
		/// </summary>
		internal const string chart = StrictNamespace + "/chart";

		private const string id_Attribute = OfficeDocumentRelationships.StrictNamespace + "/id";

		public static readonly DrawingMLChart Instance = new DrawingMLChart();

		private DrawingMLChart()
		{
		}

		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}

		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			return conformance == ST_ConformanceClass.strict ? StrictNamespace : TransitionalNamespace;
		}

		/// <summary>
		/// The chart element: the relationship id of the chart part.
		/// </summary>
		public static void ReadChartElement(XmlPartManagerBase partManager, out string idValue)
		{
			idValue = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeName = attribute.AttributeName;
				if (attributeName.GetStrictQualifiedName(partManager.DocumentManager) == id_Attribute)
					idValue = attribute.Value;
			}
		}

		public static void WriteChartElement(XmlPartManagerBase partManager, string idValue)
		{
			partManager.XmlWriteManager.WriteStartElement(chart, _NamespacePrefix);
			// The chart and relationships namespaces are declared on the element itself, as the
			// drawing part's root declares neither.
			partManager.XmlWriteManager.WriteNamespaceDeclaration(Instance, false);
			partManager.XmlWriteManager.WriteNamespaceDeclaration(OfficeDocumentRelationships.Instance, false);
			partManager.XmlWriteManager.WriteAttribute(id_Attribute, idValue);
		}
	}
}
