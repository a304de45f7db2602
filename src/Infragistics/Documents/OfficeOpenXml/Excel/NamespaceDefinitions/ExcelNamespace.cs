using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	/// <summary>
	/// The Excel namespace of legacy drawings (ECMA-376 Part 4, VML Excel extensions: the x:ClientData of comments and controls).
	/// </summary>
	internal sealed partial class ExcelNamespace : XmlNamespaceDefinitionBase
	{
		public const string StrictNamespace = "urn:schemas-microsoft-com:office:excel";
		public const string TransitionalNamespace = "urn:schemas-microsoft-com:office:excel";
		internal const string _NamespacePrefix = "x";

		public static readonly ExcelNamespace Instance = new ExcelNamespace();

		private ExcelNamespace()
		{
		}

		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}

		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			return StrictNamespace;
		}
	}
}
