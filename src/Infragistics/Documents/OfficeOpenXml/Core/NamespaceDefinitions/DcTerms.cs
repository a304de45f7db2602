using System;
using System.Globalization;
using System.Xml;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// The Dublin Core terms of the core properties (dcterms, ECMA-376 Part 2, 11: the created and modified dates).
	/// </summary>
	internal sealed class DcTerms : XmlNamespaceDefinitionBase
	{
		public const string StrictNamespace = "http://purl.org/dc/terms/";
		public const string TransitionalNamespace = "http://purl.org/dc/terms/";
		internal const string _NamespacePrefix = "dcterms";

		public static readonly DcTerms Instance = new DcTerms();

		private DcTerms()
		{
		}

		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}

		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			return conformance == ST_ConformanceClass.strict ? StrictNamespace : TransitionalNamespace;
		}

		/// <summary>
		/// The namespace of xsi:type, which names the date format of the created and modified elements.
		/// </summary>
		internal const string XmlSchemaInstanceNamespace = "http://www.w3.org/2001/XMLSchema-instance";

		#region Created

		public static void ReadCreatedElement(XmlPartManagerBase partManager, out DateTime value)
		{
			string text = (partManager.XmlReadManager.CurrentElementValue ?? string.Empty).Trim();
			value = text.Length == 0 ? DateTime.MinValue : XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
		}

		/// <summary>
		/// The date in the W3CDTF form (xsi:type="dcterms:W3CDTF"), in UTC.
		/// </summary>
		public static void WriteCreatedElement(XmlPartManagerBase partManager, DateTime value)
		{
			XmlWriteManager writer = partManager.XmlWriteManager;
			writer.WriteStartElement(StrictNamespace + "created", _NamespacePrefix);
			writer.WriteAttribute("xsi", "type", XmlSchemaInstanceNamespace, _NamespacePrefix + ":W3CDTF");
			writer.WriteValue(value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "Z");
		}

		#endregion // Created

		#region Modified

		public static void ReadModifiedElement(XmlPartManagerBase partManager, out DateTime value)
		{
			string text = (partManager.XmlReadManager.CurrentElementValue ?? string.Empty).Trim();
			value = text.Length == 0 ? DateTime.MinValue : XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
		}

		/// <summary>
		/// The date in the W3CDTF form (xsi:type="dcterms:W3CDTF"), in UTC.
		/// </summary>
		public static void WriteModifiedElement(XmlPartManagerBase partManager, DateTime value)
		{
			XmlWriteManager writer = partManager.XmlWriteManager;
			writer.WriteStartElement(StrictNamespace + "modified", _NamespacePrefix);
			writer.WriteAttribute("xsi", "type", XmlSchemaInstanceNamespace, _NamespacePrefix + ":W3CDTF");
			writer.WriteValue(value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "Z");
		}

		#endregion // Modified
	}
}
