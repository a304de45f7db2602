/*
 * Defines a namespace with the prefix "ig" whose URI is the same for every conformance class,
 * exposed through one static instance. The extension attribute names are built as single strings:
 * the namespace URI, a slash, then the local name. Names offers the isSupported attribute in a
 * second form, as an ElementName that keeps the namespace and the local name apart.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
    /// <seealso cref="XmlNamespaceDefinitionBase"/>
    internal sealed class IGOfficeExtensions : XmlNamespaceDefinitionBase
    {
        #region Constants
        /// <summary>
        /// GetNamespaceUri returns this URI, and it is the leading part of every combined name
        /// constant.
        /// </summary>
        private const string Namespace = "http://schemas.infragistics.com/officeExtensions";
        private const string _NamespacePrefix = "ig";

        /// <summary>
        /// For example, isSupported is this URI followed by "/isSupported", the same joined form
        /// that MarkupCompatibility2006 uses for its element names.
        /// </summary>
        public const string isSupported = Namespace + "/" + "isSupported";
        public const string listId = Namespace + "/" + "listId";
        public const string nodeId = Namespace + "/" + "nodeId";
        public const string unclosedParagraph = Namespace + "/" + "unclosedParagraph";
        #endregion // Constants

        #region Constructor (private)
        /// <summary>
        /// The constructor is private, so Instance is the only object of this type.
        /// </summary>
        private IGOfficeExtensions()
        {
        }
        #endregion // Constructor

        #region Base Class Overrides

        #region GetNamespaceUri
        /// <summary>
        /// The same URI is returned whatever the conformance class is.
        /// </summary>
        public override string GetNamespaceUri(ST_ConformanceClass conformance)
        {
            return Namespace;
        }
        #endregion // GetNamespaceUri

        #region NamespacePrefix
        public override string NamespacePrefix { get { return _NamespacePrefix; } }
        #endregion // NamespacePrefix

        #endregion // Base Class Overrides

        #region Names
        /// <summary>
        /// The names of the extension attributes, as the theme manager part compares them.
        /// </summary>
        public static class Names
        {
            /// <summary>
            /// This is the separated form of isSupported, with the namespace and "isSupported" held
            /// apart rather than joined by a slash.
            /// </summary>
            public static readonly ElementName IsSupported = new ElementName(Namespace, "isSupported");
        }
        #endregion // Names

        #region Static Instance
        /// <summary>
        /// Static "singleton" instance of the IGOfficeExtensions class.
        /// </summary>
        public static readonly IGOfficeExtensions Instance = new IGOfficeExtensions();
        #endregion // Static Instance
    }

}
