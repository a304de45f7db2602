namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// The Office 2010 drawing main namespace ([MS-ODRAWXML] 2.3.1, prefix a14), written from its caller: the .xlsx
	/// drawing part manager names it as the namespace an mc:Choice requires (the slicer frame of a drawing). The
	/// namespace has one URI for both conformance classes.
	/// </summary>
	internal sealed class Drawing2010Main : XmlNamespaceDefinitionBase
	{
		public const string Namespace = "http://schemas.microsoft.com/office/drawing/2010/main";
		internal const string _NamespacePrefix = "a14";

		public static readonly Drawing2010Main Instance = new Drawing2010Main();

		private Drawing2010Main()
		{
		}

		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}

		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			return Namespace;
		}
	}
}
