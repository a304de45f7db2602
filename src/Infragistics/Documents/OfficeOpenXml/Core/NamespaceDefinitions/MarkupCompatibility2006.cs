/*
 * A namespace definition for markup compatibility with the prefix "mc", plus static helpers for
 * the AlternateContent, Choice and Fallback elements. Each write helper only opens its element
 * with the "mc" prefix, so the caller writes the children and closes every element.
 * WriteChoiceElement also writes a Requires attribute that holds the required namespace prefixes
 * separated by spaces. ReadChoiceElement gives back that raw Requires string. The read helpers for
 * AlternateContent and Fallback are compiled only into DEBUG builds.
 */
using System.Collections.Generic;
using System.Linq;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
    /// <summary>
    /// MarkupCompatibility class
    /// </summary>
    /// <seealso cref="XmlNamespaceDefinitionBase"/>
    internal sealed class MarkupCompatibility2006 : XmlNamespaceDefinitionBase
    {
        #region Constants
        /// <summary>
        /// This namespace constant is public, while the prefix below stays private to this class.
        /// </summary>
        public const string Namespace = "http://schemas.openxmlformats.org/markup-compatibility/2006";
        private const string _NamespacePrefix = "mc";

        /// <summary>
        /// Element names join the URI and the local name with a slash, and the write helpers pass
        /// them to WriteStartElement together with the "mc" prefix.
        /// </summary>
        public const string AlternateContent = Namespace + "/AlternateContent";
        public const string Choice = Namespace + "/Choice";
        public const string Fallback = Namespace + "/Fallback";
        public const string Ignorable = Namespace + "/Ignorable";

        /// <summary>
        /// This is a bare local name: ReadChoiceElement compares each attribute's strict qualified
        /// name against it, and WriteChoiceElement writes it without a prefix.
        /// </summary>
        private const string Requires_Attribute = "Requires";
        #endregion // Constants

        #region Constructor
        /// <summary>
        /// The constructor is private, so Instance is the only object of this type.
        /// </summary>
        private MarkupCompatibility2006()
        {
        }
        #endregion // Constructor

        #region Base Class Overrides

        #region GetNamespaceUri
        /// <summary>
        /// The same URI is returned for every conformance class.
        /// </summary>
        public override string GetNamespaceUri(ST_ConformanceClass conformance)
        {
            return MarkupCompatibility2006.Namespace;
        }
        #endregion // GetNamespaceUri

        #region NamespacePrefix
        public override string NamespacePrefix { get { return _NamespacePrefix; } }
        #endregion // NamespacePrefix

        #endregion // Base Class Overrides

        #region Static Instance
        /// <summary>
        /// Static "singleton" instance of the MarkupCompatibility class
        /// </summary>
        public static readonly MarkupCompatibility2006 Instance = new MarkupCompatibility2006();
        #endregion // Static Instance

        #region Static Methods

        #region ReadAlternateContentElement

        /// <summary>
        /// Conditional("DEBUG") removes calls to this method from builds compiled without DEBUG.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void ReadAlternateContentElement(XmlPartManagerBase partManager)
        {
            foreach (AttributeValue currentAttribute in
						partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName = currentAttribute.AttributeName;
                string attributeStrictName =
                attributeName.GetStrictQualifiedName(
                            partManager.DocumentManager);
            }
        }
        #endregion // ReadAlternateContentElement

        #region WriteAlternateContentElement

        public static void WriteAlternateContentElement(XmlPartManagerBase partManager)
        {
            // Only the start tag is written, and the caller must write the Choice and Fallback
            // children and then the end element.
            partManager.XmlWriteManager.WriteStartElement(
                MarkupCompatibility2006.AlternateContent,
                        MarkupCompatibility2006._NamespacePrefix);
        }
        #endregion // WriteAlternateContentElement

        #region ReadChoiceElement

        public static void ReadChoiceElement(
            XmlPartManagerBase partManager,
                 out string requiresValue)
        {
            // The value stays null when no attribute matches, which lets a caller tell a missing
            // Requires from an empty one.
            requiresValue = null;

            foreach (AttributeValue currentAttribute in
				partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName = currentAttribute.AttributeName;
                string attributeStrictName =
                attributeName.GetStrictQualifiedName(
                                partManager.DocumentManager);

                // Only an exact match on the strict name counts, and if several attributes match,
                // the last one wins.
                if (attributeStrictName == MarkupCompatibility2006.Requires_Attribute)
                    requiresValue = currentAttribute.Value;
            }
        }
        #endregion // ReadChoiceElement
        #region WriteChoiceElement

        public static void WriteChoiceElement(
            XmlPartManagerBase partManager,
            IEnumerable<XmlNamespaceDefinitionBase> requiredNamespaces)
        {
            // The prefixes are joined with single spaces, so namespaces with the prefixes "ig" and
            // "mc" give "ig mc". An empty sequence gives an empty string, and Requires is then
            // written empty.
            WriteChoiceElement(partManager,
                        string.Join(" ",
                                requiredNamespaces.Select(n => n.NamespacePrefix)));
        }

        public static void WriteChoiceElement(
                XmlPartManagerBase partManager,
                string requiresValue)
        {
            // Requires must be written right after the start tag, before any child content, so
            // that it lands on the Choice element.
            partManager.XmlWriteManager.WriteStartElement(
                MarkupCompatibility2006.Choice,
                MarkupCompatibility2006._NamespacePrefix);

            string requires = requiresValue;
            // The value is written exactly as passed in, with no check that it is empty or
            // non-empty.
            partManager.XmlWriteManager.WriteAttribute(
                MarkupCompatibility2006.Requires_Attribute, requires);
        }
        #endregion // WriteChoiceElement

        #region ReadFallbackElement

        /// <summary>
        /// Conditional("DEBUG") removes calls to this method from builds compiled without DEBUG.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void ReadFallbackElement(XmlPartManagerBase partManager)
        {
            foreach (AttributeValue currentAttribute in
						partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName = currentAttribute.AttributeName;
                string attributeStrictName =
                    attributeName.GetStrictQualifiedName(
									partManager.DocumentManager);
            }
        }
        #endregion // ReadFallbackElement

        #region WriteFallbackElement

        public static void WriteFallbackElement(XmlPartManagerBase partManager)
        {
            // Only the start tag is written, and the caller writes the fallback content and closes
            // the element.
            partManager.XmlWriteManager.WriteStartElement(
				MarkupCompatibility2006.Fallback,
						MarkupCompatibility2006._NamespacePrefix);
        }
        #endregion // WriteFallbackElement
        #endregion // Static Methods			
    }
}
