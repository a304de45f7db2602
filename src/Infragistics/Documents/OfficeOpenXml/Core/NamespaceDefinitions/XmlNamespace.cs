using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// The namespace bound to the xml prefix (xml:space and the other xml attributes).
	/// </summary>
	internal sealed class XmlNamespace : XmlNamespaceDefinitionBase
	{
		public const string Namespace = "http://www.w3.org/XML/1998/namespace";

		public static readonly XmlNamespace Instance = new XmlNamespace();

		private XmlNamespace()
		{
		}

		public override string NamespacePrefix
		{
			get { return "xml"; }
		}

		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			return Namespace;
		}

		/// <summary>
		/// Writes xml:space="preserve" on the element being started.
		/// </summary>
		public static void WriteSpacePreserveAttribute(XmlWriteManager writeManager)
		{
			writeManager.WriteAttribute("xml", "space", Namespace, "preserve");
		}
	}
}
