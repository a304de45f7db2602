/*
 * Reads and writes the core properties part of a package in the cp namespace: its root element and
 * the category, contentStatus, lastModifiedBy and keywords children. Each Write method only starts
 * its element, named by the namespace URI, a slash and the local name under the cp prefix, and
 * adds the text when it is not null; the caller ends the element. Each Read method takes the text
 * of the element the part manager's reader is on, so the caller must have moved the reader there
 * first.
 */
using System;
using System.Globalization;
using System.Xml;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// The core properties namespace of a package (cp, ECMA-376 Part 2, 11: the root and the OPC-defined properties).
	/// </summary>
	internal sealed class CoreProperties : XmlNamespaceDefinitionBase
	{
		public const string StrictNamespace = "http://schemas.openxmlformats.org/package/2006/metadata/core-properties";
		/// <summary>
		/// Both URIs are the same text, so GetNamespaceUri gives one answer for strict and
		/// transitional documents.
		/// </summary>
		public const string TransitionalNamespace = "http://schemas.openxmlformats.org/package/2006/metadata/core-properties";
		internal const string _NamespacePrefix = "cp";

		public static readonly CoreProperties Instance = new CoreProperties();

		private CoreProperties()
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

		#region Category

		/// <summary>
		/// The text is taken as the reader gives it, without trimming or conversion; contentStatus
		/// and lastModifiedBy read the same way.
		/// </summary>
		public static void ReadCategoryElement(XmlPartManagerBase partManager, out string value)
		{
			value = partManager.XmlReadManager.CurrentElementValue;
		}

		public static void WriteCategoryElement(XmlPartManagerBase partManager, string value)
		{
			// Only the start tag and the text are written, so the element stays open for the
			// caller to end; for example "Draft" gives a category with that text, and null leaves
			// it without text.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/category", _NamespacePrefix);

			if (value != null)
				partManager.XmlWriteManager.WriteValue(value);
		}

		#endregion // Category

		#region ContentStatus

		public static void ReadContentStatusElement(XmlPartManagerBase partManager, out string value)
		{
			value = partManager.XmlReadManager.CurrentElementValue;
		}

		public static void WriteContentStatusElement(XmlPartManagerBase partManager, string value)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/contentStatus", _NamespacePrefix);

			if (value != null)
				partManager.XmlWriteManager.WriteValue(value);
		}

		#endregion // ContentStatus

		#region LastModifiedBy

		public static void ReadLastModifiedByElement(XmlPartManagerBase partManager, out string value)
		{
			value = partManager.XmlReadManager.CurrentElementValue;
		}

		public static void WriteLastModifiedByElement(XmlPartManagerBase partManager, string value)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/lastModifiedBy", _NamespacePrefix);

			if (value != null)
				partManager.XmlWriteManager.WriteValue(value);
		}

		#endregion // LastModifiedBy

		#region CoreProperties

		/// <summary>
		/// Starts the root element of the part and declares the namespaces of its children: dc, dcterms, dcmitype and
		/// xsi (the type of the dates).
		/// </summary>
		public static void WriteCorePropertiesElement(XmlPartManagerBase partManager)
		{
			XmlWriteManager writer = partManager.XmlWriteManager;
			// The declarations below are attributes of this start tag, so they must follow it
			// before anything else is written.
			writer.WriteStartElement(StrictNamespace + "/coreProperties", _NamespacePrefix);
			writer.WriteNamespaceDeclaration(DcElements.Instance);
			writer.WriteNamespaceDeclaration(DcTerms.Instance);
			// dcmitype and xsi have no definition objects here, so their declarations are written
			// as plain attributes in the xmlns namespace; xsi serves xsi:type on the created and
			// modified dates.
			writer.WriteAttribute("xmlns", "dcmitype", "http://www.w3.org/2000/xmlns/", "http://purl.org/dc/dcmitype/");
			writer.WriteAttribute("xmlns", "xsi", "http://www.w3.org/2000/xmlns/", DcTerms.XmlSchemaInstanceNamespace);
		}

		#endregion // CoreProperties

		#region Keywords

		/// <summary>
		/// The keywords (the element text) and their language (xml:lang, null when absent).
		/// </summary>
		public static void ReadKeywordsElement(XmlPartManagerBase partManager, out string langValue, out string value)
		{
			// Without xml:lang this stays null. Attributes are matched by local name only, so one
			// named lang in any namespace counts.
			langValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (xmlAttr.AttributeName.LocalName == "lang")
					langValue = xmlAttr.Value;
			}

			value = partManager.XmlReadManager.CurrentElementValue;
		}

		public static void WriteKeywordsElement(XmlPartManagerBase partManager, string langValue, string value)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/keywords", _NamespacePrefix);

			// The language goes out as xml:lang in the XML namespace and only when set, so
			// keywords read without one are written back without one.
			if (langValue != null)
				partManager.XmlWriteManager.WriteAttribute("xml", "lang", "http://www.w3.org/XML/1998/namespace", langValue);

			if (value != null)
				partManager.XmlWriteManager.WriteValue(value);
		}

		#endregion // Keywords
	}
}
