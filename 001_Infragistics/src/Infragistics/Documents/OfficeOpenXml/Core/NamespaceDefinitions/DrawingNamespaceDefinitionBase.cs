using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// Base of the namespaces whose elements hold a document's drawings (the spreadsheet drawing
	/// namespace in workbooks, the picture namespace in word processing documents). The shape elements
	/// have the same local names in each; their strict names are given here for the namespace at hand.
	/// </summary>
	internal abstract class DrawingNamespaceDefinitionBase : XmlNamespaceDefinitionBase
	{
		private readonly string _strictNamespaceUri;
		private readonly string _transitionalNamespaceUri;

		protected DrawingNamespaceDefinitionBase(string strictNamespaceUri, string transitionalNamespaceUri)
		{
			_strictNamespaceUri = strictNamespaceUri;
			_transitionalNamespaceUri = transitionalNamespaceUri;
		}

		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			return conformance == ST_ConformanceClass.strict ? _strictNamespaceUri : _transitionalNamespaceUri;
		}

		private string GetStrictElementName(string localName)
		{
			return this.StrictNamespaceUri + "/" + localName;
		}

		public string cxnSp { get { return this.GetStrictElementName("cxnSp"); } }
		public string graphicFrame { get { return this.GetStrictElementName("graphicFrame"); } }
		public string grpSp { get { return this.GetStrictElementName("grpSp"); } }
		public string pic { get { return this.GetStrictElementName("pic"); } }
		public string sp { get { return this.GetStrictElementName("sp"); } }
	}
}
