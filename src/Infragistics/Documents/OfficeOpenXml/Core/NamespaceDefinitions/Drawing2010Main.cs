namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// The Office 2010 DrawingML namespace ([MS-ODRAWXML] 2.3.1, prefix a14). A drawing part names it in the
	/// Requires attribute of the mc:Choice that holds a graphic frame showing a slicer; readers that do not know
	/// it take the Fallback. The namespace has one URI for both conformance classes.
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
