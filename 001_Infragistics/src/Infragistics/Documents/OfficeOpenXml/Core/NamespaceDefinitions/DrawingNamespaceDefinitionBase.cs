namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// Base of the namespaces whose elements hold a document's drawings (the spreadsheet drawing
	/// namespace in workbooks, the picture namespace in word processing documents). The shape elements
	/// have the same local names in each; their strict names are given here for the namespace at hand.
	/// </summary>
	internal abstract class DrawingNamespaceDefinitionBase : XmlNamespaceDefinitionBase
	{
		protected DrawingNamespaceDefinitionBase()
		{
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
