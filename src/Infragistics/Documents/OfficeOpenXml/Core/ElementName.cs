namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The name of an element or attribute of a namespace definition, in the strict form the code uses
	/// for callback registration and comparisons ("namespace/localName").
	/// </summary>
	internal sealed class ElementName
	{
		private readonly string _strictQualifiedName;
		private readonly string _localName;

		public ElementName(string strictNamespaceUri, string localName)
		{
			_localName = localName;
			_strictQualifiedName = string.IsNullOrEmpty(strictNamespaceUri) ? localName : strictNamespaceUri + "/" + localName;
		}

		public string LocalName
		{
			get { return _localName; }
		}

		/// <summary>
		/// The strict qualified name, as callbacks are registered with.
		/// </summary>
		public string QualifiedNameStrings
		{
			get { return _strictQualifiedName; }
		}

		public string StrictQualifiedName
		{
			get { return _strictQualifiedName; }
		}

		public override string ToString()
		{
			return _strictQualifiedName;
		}
	}
}
