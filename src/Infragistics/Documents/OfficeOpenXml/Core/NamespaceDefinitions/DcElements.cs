/*
 * Reads and writes the title, subject, description and creator elements of the core properties in
 * the dc namespace. Each Read takes the current element's text unchanged; each Write starts the
 * element under the dc prefix and adds the text when it is not null, leaving the caller to end it.
 */
using System;
using System.Globalization;
using System.Xml;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// The Dublin Core elements of the core properties (dc, ECMA-376 Part 2, 11).
	/// </summary>
	internal sealed class DcElements : XmlNamespaceDefinitionBase
	{
		public const string StrictNamespace = "http://purl.org/dc/elements/1.1/";
		/// <summary>
		/// Strict and transitional share one URI, so GetNamespaceUri returns the same text for
		/// both.
		/// </summary>
		public const string TransitionalNamespace = "http://purl.org/dc/elements/1.1/";
		internal const string _NamespacePrefix = "dc";

		public static readonly DcElements Instance = new DcElements();

		private DcElements()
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

		#region Creator

		public static void ReadCreatorElement(XmlPartManagerBase partManager, out string value)
		{
			value = partManager.XmlReadManager.CurrentElementValue;
		}

		public static void WriteCreatorElement(XmlPartManagerBase partManager, string value)
		{
			// The URI already ends with a slash, so element names here join it to the local name
			// directly, unlike the cp names, which add one.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "creator", _NamespacePrefix);

			// A null value writes no text, so the element is left empty; the other three writers
			// do the same.
			if (value != null)
				partManager.XmlWriteManager.WriteValue(value);
		}

		#endregion // Creator

		#region Description

		public static void ReadDescriptionElement(XmlPartManagerBase partManager, out string value)
		{
			value = partManager.XmlReadManager.CurrentElementValue;
		}

		public static void WriteDescriptionElement(XmlPartManagerBase partManager, string value)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "description", _NamespacePrefix);

			if (value != null)
				partManager.XmlWriteManager.WriteValue(value);
		}

		#endregion // Description

		#region Subject

		public static void ReadSubjectElement(XmlPartManagerBase partManager, out string value)
		{
			value = partManager.XmlReadManager.CurrentElementValue;
		}

		public static void WriteSubjectElement(XmlPartManagerBase partManager, string value)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "subject", _NamespacePrefix);

			if (value != null)
				partManager.XmlWriteManager.WriteValue(value);
		}

		#endregion // Subject

		#region Title

		public static void ReadTitleElement(XmlPartManagerBase partManager, out string value)
		{
			value = partManager.XmlReadManager.CurrentElementValue;
		}

		public static void WriteTitleElement(XmlPartManagerBase partManager, string value)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "title", _NamespacePrefix);

			if (value != null)
				partManager.XmlWriteManager.WriteValue(value);
		}

		#endregion // Title
	}
}
