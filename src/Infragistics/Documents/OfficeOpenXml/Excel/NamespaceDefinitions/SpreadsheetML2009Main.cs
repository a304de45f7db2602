/*
 * Defines the x14 extension namespace as one shared instance with a fixed prefix and a single
 * namespace URI. The element name constants are that URI plus a slash and a local name.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	/// <summary>
	/// The SpreadsheetML 2009 extension namespace (MS-XLSX).
	/// </summary>
	internal sealed partial class SpreadsheetML2009Main : XmlNamespaceDefinitionBase
	{
		public const string StrictNamespace = "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main";
		/// <summary>
		/// Holds the same text as StrictNamespace, so both conformance classes name the same URI.
		/// </summary>
		public const string TransitionalNamespace = "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main";
		internal const string _NamespacePrefix = "x14";

		public const string EName_pivotCaches = StrictNamespace + "/pivotCaches";
		public const string EName_slicerCaches = StrictNamespace + "/slicerCaches";
		public const string EName_slicerCache = StrictNamespace + "/slicerCache";

		/// <summary>
		/// The private constructor leaves this static field as the only instance, and callers reach
		/// the definition through it.
		/// </summary>
		public static readonly SpreadsheetML2009Main Instance = new SpreadsheetML2009Main();

		private SpreadsheetML2009Main()
		{
		}

		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}

		/// <summary>
		/// Returns StrictNamespace whatever conformance class is passed.
		/// </summary>
		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			return StrictNamespace;
		}
	}
}
