/*
 * A namespace definition with an empty prefix and an empty URI, shared through one static
 * instance, plus two static helpers. WriteXmlElement opens an element named by the "xml" constant
 * and declares the VML and Office namespaces on it. It leaves that element open, so the caller
 * writes its content and its end. ReadXmlElement walks the current element's attributes and is
 * compiled only into DEBUG builds.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
#region EmptyNamespace Class

    /// <summary>
    /// EmptyNamespace (internal)
    /// </summary>
	internal sealed class EmptyNamespace : XmlNamespaceDefinitionBase
	{
		#region Constants
			
			/// <summary>
			/// Local element name that WriteXmlElement passes to WriteStartElement without a prefix
			/// argument.
			/// </summary>
			public const string xml = "xml";
			#endregion // Constants	
			
		#region Constructor
        /// <summary>
        /// The constructor is private, so Instance is the only object of this type.
        /// </summary>
        private EmptyNamespace()
        {
        }
        #endregion // Constructor

		#region Base Class Overrides
		
		#region NamespacePrefix
        public override string NamespacePrefix
        {
            // The prefix is empty whatever state the document is in.
            get { return string.Empty; }
        }
		#endregion // NamespacePrefix

		#region GetNamespaceUri
        /// <summary>
        /// Returns the empty URI for every conformance class, so Strict and Transitional documents
        /// get the same value.
        /// </summary>
        public override string GetNamespaceUri(ST_ConformanceClass conformance)
        {
            return string.Empty;
        }
		#endregion // GetNamespaceUri

		#endregion // Base Class Overrides
			
		#region Static Instance
        /// <summary>
        /// Static "singleton" instance of the EmptyNamespace class
        /// </summary>
        public static readonly EmptyNamespace Instance = new EmptyNamespace();
		#endregion // Static Instance
			
		#region Static Methods
			
			#region ReadXmlElement

		/// <summary>
		/// Conditional("DEBUG") drops calls to this method from builds compiled without DEBUG, so
		/// release code must not rely on anything it does.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		public static void ReadXmlElement(XmlPartManagerBase partManager)
		{
			// Resolves each attribute name of the element the read manager is positioned on
			// against the document manager.
			foreach (AttributeValue currentAttribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeName =
					currentAttribute.AttributeName;
				string attributeStrictName =
					attributeName.GetStrictQualifiedName(partManager.DocumentManager);
			} // end foreach

		}

    #endregion // ReadXmlElement

		#region WriteXmlElement
        public static void WriteXmlElement( XmlPartManagerBase partManager, decimal? startAngleValue = null, decimal? endAngleValue = null ) 
        {
			
			// Only the start tag is written here, and the caller must write the matching end
			// element.
			partManager.XmlWriteManager.WriteStartElement( EmptyNamespace.xml);
			
			// Get the conformance class for the document being serialized
			ST_ConformanceClass conformance = partManager.DocumentManager.Conformance;

			// Both declarations attach to the element just opened, so they must come after
			// WriteStartElement and before any child content.
			partManager.XmlWriteManager.WriteNamespaceDeclaration( VmlNamespace.Instance, false);
			partManager.XmlWriteManager.WriteNamespaceDeclaration( OfficeNamespace.Instance, false);

        }
		#endregion // WriteXmlElement

		#endregion // Static Methods			
	}

#endregion // EmptyNamespace Class 
}
