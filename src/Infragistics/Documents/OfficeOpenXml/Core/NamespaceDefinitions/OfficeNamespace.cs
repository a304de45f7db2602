/*
 * Describes the Office VML extension namespace with a shared Instance and the prefix "o". Both
 * conformance classes use the same URN.
 */
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// The Office namespace of legacy drawings (ECMA-376 Part 4, VML Office extensions).
	/// </summary>
	internal sealed partial class OfficeNamespace : XmlNamespaceDefinitionBase
	{
		public const string StrictNamespace = "urn:schemas-microsoft-com:office:office";
		public const string TransitionalNamespace = "urn:schemas-microsoft-com:office:office";

		public static readonly OfficeNamespace Instance = new OfficeNamespace();

		private OfficeNamespace()
		{
		}

		public override string NamespacePrefix
		{
			get { return "o"; }
		}

		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			// The conformance argument is not used, since the strict and transitional constants
			// hold the same URN.
			return StrictNamespace;
		}
	}
}
