/*
 * Reads and writes the elements of the extended (application) properties part. Each Read method
 * takes the text of the element the read manager is on and converts it to a string, an int or a
 * bool. Each Write method starts an element named by the strict namespace URI, a slash and a local
 * name, with a null prefix, then writes its text if there is any. No method here ends an element,
 * so the caller closes each one. Properties must be started first, because it declares the vt
 * namespace that the vector children rely on.
 */
using System;
using System.Globalization;
using System.Xml;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	/// <summary>
	/// The extended (application) properties of an Office document (ECMA-376 Part 1, 22.2); the elements are written in the
	/// default namespace of the part.
	/// </summary>
	internal sealed class OfficeDocumentExtendedProperties : XmlNamespaceDefinitionBase
	{
		/// <summary>
		/// The two URIs name the same namespace in the two conformance classes. GetNamespaceUri
		/// picks one of them, while every element name below is built on StrictNamespace.
		/// </summary>
		public const string StrictNamespace = "http://purl.oclc.org/ooxml/officeDocument/extendedProperties";
		public const string TransitionalNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties";
		/// <summary>
		/// This is the prefix NamespacePrefix returns. The Write methods pass a null prefix
		/// instead.
		/// </summary>
		internal const string _NamespacePrefix = "ap";

		/// <summary>
		/// This is the single shared instance; the private constructor keeps any other from being
		/// made.
		/// </summary>
		public static readonly OfficeDocumentExtendedProperties Instance = new OfficeDocumentExtendedProperties();

		private OfficeDocumentExtendedProperties()
		{
		}

		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}

		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			// Any class other than strict, such as transitional, yields the 2006 transitional URI.
			return conformance == ST_ConformanceClass.strict ? StrictNamespace : TransitionalNamespace;
		}

		#region Application

		public static void ReadApplicationElement(XmlPartManagerBase partManager, out string value)
		{
			// The text is taken exactly as the read manager gives it, with no trimming and no
			// conversion.
			value = partManager.XmlReadManager.CurrentElementValue;
		}

		public static void WriteApplicationElement(XmlPartManagerBase partManager, string value)
		{
			// The name is keyed by the strict URI whatever the document's conformance class is,
			// and the element stays open after this method.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/Application", null);

			// A null value leaves the element without text rather than leaving the element out.
			if (value != null)
				partManager.XmlWriteManager.WriteValue(value);
		}

		#endregion // Application

		#region AppVersion

		public static void ReadAppVersionElement(XmlPartManagerBase partManager, out string value)
		{
			value = partManager.XmlReadManager.CurrentElementValue;
		}

		public static void WriteAppVersionElement(XmlPartManagerBase partManager, string value)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/AppVersion", null);

			if (value != null)
				partManager.XmlWriteManager.WriteValue(value);
		}

		#endregion // AppVersion

		#region Company

		public static void ReadCompanyElement(XmlPartManagerBase partManager, out string value)
		{
			value = partManager.XmlReadManager.CurrentElementValue;
		}

		public static void WriteCompanyElement(XmlPartManagerBase partManager, string value)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/Company", null);

			if (value != null)
				partManager.XmlWriteManager.WriteValue(value);
		}

		#endregion // Company

		#region Manager

		public static void ReadManagerElement(XmlPartManagerBase partManager, out string value)
		{
			value = partManager.XmlReadManager.CurrentElementValue;
		}

		public static void WriteManagerElement(XmlPartManagerBase partManager, string value)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/Manager", null);

			if (value != null)
				partManager.XmlWriteManager.WriteValue(value);
		}

		#endregion // Manager

		#region DocSecurity

		public static void ReadDocSecurityElement(XmlPartManagerBase partManager, out int value)
		{
			// Null text becomes empty and surrounding whitespace is dropped, so an absent or blank
			// value reads as 0. For example, " 8 " reads as 8, while "8.5" or "abc" makes
			// XmlConvert.ToInt32 throw FormatException, and that exception is not caught here.
			string text = (partManager.XmlReadManager.CurrentElementValue ?? string.Empty).Trim();
			value = text.Length == 0 ? default(int) : XmlConvert.ToInt32(text);
		}

		public static void WriteDocSecurityElement(XmlPartManagerBase partManager, int value)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/DocSecurity", null);
			// XmlConvert.ToString writes the integer in invariant form with no grouping, so -1
			// becomes "-1". The value is always written, even when it is 0.
			partManager.XmlWriteManager.WriteValue(XmlConvert.ToString(value));
		}

		#endregion // DocSecurity

		#region HyperlinksChanged

		public static void ReadHyperlinksChangedElement(XmlPartManagerBase partManager, out bool value)
		{
			string text = (partManager.XmlReadManager.CurrentElementValue ?? string.Empty).Trim();
			// After the trim, XmlConvert.ToBoolean accepts only "true", "false", "1" or "0". So
			// "1" reads as true and a blank value as false, while "True", "t" or "yes" throws
			// FormatException.
			value = text.Length == 0 ? default(bool) : XmlConvert.ToBoolean(text);
		}

		public static void WriteHyperlinksChangedElement(XmlPartManagerBase partManager, bool value)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/HyperlinksChanged", null);
			// XmlConvert.ToString writes "true" or "false", so a flag read from "1" is written
			// back as "true".
			partManager.XmlWriteManager.WriteValue(XmlConvert.ToString(value));
		}

		#endregion // HyperlinksChanged

		#region LinksUpToDate

		public static void ReadLinksUpToDateElement(XmlPartManagerBase partManager, out bool value)
		{
			string text = (partManager.XmlReadManager.CurrentElementValue ?? string.Empty).Trim();
			// This uses the same trim, blank-as-false rule and XmlConvert.ToBoolean parsing as
			// HyperlinksChanged.
			value = text.Length == 0 ? default(bool) : XmlConvert.ToBoolean(text);
		}

		public static void WriteLinksUpToDateElement(XmlPartManagerBase partManager, bool value)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/LinksUpToDate", null);
			partManager.XmlWriteManager.WriteValue(XmlConvert.ToString(value));
		}

		#endregion // LinksUpToDate

		#region ScaleCrop

		public static void ReadScaleCropElement(XmlPartManagerBase partManager, out bool value)
		{
			string text = (partManager.XmlReadManager.CurrentElementValue ?? string.Empty).Trim();
			// This is the same parsing as the other flags; text such as "no" throws rather than
			// reading as false.
			value = text.Length == 0 ? default(bool) : XmlConvert.ToBoolean(text);
		}

		public static void WriteScaleCropElement(XmlPartManagerBase partManager, bool value)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/ScaleCrop", null);
			partManager.XmlWriteManager.WriteValue(XmlConvert.ToString(value));
		}

		#endregion // ScaleCrop

		#region SharedDoc

		public static void ReadSharedDocElement(XmlPartManagerBase partManager, out bool value)
		{
			string text = (partManager.XmlReadManager.CurrentElementValue ?? string.Empty).Trim();
			// This is the same flag parsing as the other flags, with the same FormatException on
			// unknown text.
			value = text.Length == 0 ? default(bool) : XmlConvert.ToBoolean(text);
		}

		public static void WriteSharedDocElement(XmlPartManagerBase partManager, bool value)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/SharedDoc", null);
			// The flag is always written, so a false value appears as "false" rather than being
			// omitted.
			partManager.XmlWriteManager.WriteValue(XmlConvert.ToString(value));
		}

		#endregion // SharedDoc

		#region HeadingPairs

		/// <summary>
		/// Starts the element; its vt:vector child is written by the caller.
		/// </summary>
		public static void WriteHeadingPairsElement(XmlPartManagerBase partManager)
		{
			// Nothing follows the start tag here, so the element stays open until the caller has
			// written its contents and ended it.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/HeadingPairs", null);
		}

		#endregion // HeadingPairs

		#region TitlesOfParts

		/// <summary>
		/// Starts the element; its vt:vector child is written by the caller.
		/// </summary>
		public static void WriteTitlesOfPartsElement(XmlPartManagerBase partManager)
		{
			// This is like HeadingPairs: only the start tag is written.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/TitlesOfParts", null);
		}

		#endregion // TitlesOfParts

		#region Properties

		/// <summary>
		/// Starts the root element of the part in the default namespace and declares the vt namespace of the vectors.
		/// </summary>
		public static void WritePropertiesElement(XmlPartManagerBase partManager)
		{
			// The root has to be started before any other Write method in this class, since their
			// elements nest inside it.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/Properties", null);
			// Declaring vt on the root puts the prefix in scope for every descendant, so the
			// vectors under HeadingPairs and TitlesOfParts can use it without declaring it again.
			// The call comes after WriteStartElement so that the declaration belongs to this start
			// tag.
			partManager.XmlWriteManager.WriteNamespaceDeclaration(OfficeDocumentDocPropsVTypes.Instance);
		}

		#endregion // Properties
	}
}
