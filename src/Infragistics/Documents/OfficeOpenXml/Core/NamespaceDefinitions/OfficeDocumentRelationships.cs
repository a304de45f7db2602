/*
 * Describes the relationships namespace used by r:-prefixed attributes. It has one shared
 * Instance, the prefix "r", and a URI chosen by conformance class.
 */
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// The relationships namespace of the office document (r:id attributes).
	/// </summary>
	internal sealed class OfficeDocumentRelationships : XmlNamespaceDefinitionBase
	{
		public const string StrictNamespace = "http://purl.oclc.org/ooxml/officeDocument/relationships";
		public const string TransitionalNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

		public static readonly OfficeDocumentRelationships Instance = new OfficeDocumentRelationships();

		private OfficeDocumentRelationships()
		{
		}

		public override string NamespacePrefix
		{
			get { return "r"; }
		}

		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			// Strict conformance gets the purl.oclc.org URI; every other class gets the 2006
			// transitional one.
			return conformance == ST_ConformanceClass.strict ? StrictNamespace : TransitionalNamespace;
		}
	}
}
