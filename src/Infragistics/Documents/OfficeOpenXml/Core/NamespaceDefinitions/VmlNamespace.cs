/*
 * Describes the VML namespace of legacy drawings as one shared instance, written with the prefix
 * "v", whose URI is the same in both conformance classes.
 */
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// The Vector Markup Language namespace of legacy drawings (ECMA-376 Part 4, VML).
	/// </summary>
	internal sealed partial class VmlNamespace : XmlNamespaceDefinitionBase
	{
		public const string StrictNamespace = "urn:schemas-microsoft-com:vml";
		public const string TransitionalNamespace = "urn:schemas-microsoft-com:vml";

		public static readonly VmlNamespace Instance = new VmlNamespace();

		private VmlNamespace()
		{
		}

		public override string NamespacePrefix
		{
			get { return "v"; }
		}

		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			// The conformance argument is ignored because the strict and transitional constants
			// hold the same URI.
			return StrictNamespace;
		}
	}
}
