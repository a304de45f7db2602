using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
	/// <summary>
	/// The WordprocessingML drawing namespace (ECMA-376 Part 1, 20.4): the anchors of drawings in a
	/// word processing document, with the prefix "wp".
	/// </summary>
	internal sealed class DrawingMLWordProcessingDrawing : XmlNamespaceDefinitionBase
	{
		public const string StrictNamespace = "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing";
		public const string TransitionalNamespace = "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing";

		public static readonly DrawingMLWordProcessingDrawing Instance = new DrawingMLWordProcessingDrawing();

		private DrawingMLWordProcessingDrawing()
		{
		}

		public override string NamespacePrefix
		{
			get { return "wp"; }
		}

		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			return conformance == ST_ConformanceClass.strict ? StrictNamespace : TransitionalNamespace;
		}
	}
}
