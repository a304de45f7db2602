using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{

	#region DrawingMLChart2014

	/// <summary>
	/// Provides information about the http://schemas.microsoft.com/office/drawing/2014/chartex namespace.
	/// </summary>
	/// <remarks>
	/// <p class="note"><b>Note:</b> The class provides information relating to the <b>XML namespace</b>, 
	/// and therefore in most cases need not be used directly unless 
	/// working with APIs designed for advanced scenarios (e.g. the <see cref="Worksheet.XmlMap"/> property).</p>
	/// <p class="body">The <b>http://schemas.microsoft.com/office/drawing/2014/chartex</b> namespace defines 
	/// markup for an charts added in Excel 2013 and later in chartex1.xml parts.</p>
	/// </remarks>
	/// <seealso cref="OfficeDocumentRelationships"/>
	internal sealed class DrawingMLChart2014 : XmlNamespaceDefinitionBase
	{
        #region Constants

        // The string form of the namespace.
        private const string NamespaceTransitional = "http://schemas.microsoft.com/office/drawing/2014/chartex";
        /// <summary>
        /// As with the other chartex namespaces, strict documents reuse the transitional address
        /// here, so GetNamespaceUri yields the same string for both conformance classes.
        /// </summary>
        private const string NamespaceStrict = "http://schemas.microsoft.com/office/drawing/2014/chartex";

		/// <summary>
		/// The prefix of the namespace, which can be used in formulas.
		/// </summary>
        internal const string _NamespacePrefix = "cx";

		/// <summary>
		/// The string form of the namespace.
		/// </summary>
        internal const string Namespace = "http://schemas.microsoft.com/office/drawing/2014/chartex";

        /// <summary>
        /// The chart element.
        /// </summary>
        internal const string chart = "http://schemas.microsoft.com/office/drawing/2014/chartex/chart";
		
		#endregion Constants

		#region Constructor
		/// <summary>
		/// Private so that the shared Instance is the only object of this type; callers compare and
		/// declare the namespace through that instance.
		/// </summary>
		private DrawingMLChart2014()
		{
		}
		#endregion Constructor

		#region Methods

		#region GetNamespaceUri
		/// <summary>
		/// Returns the namespace uri for the specified conformance.
		/// </summary>
        /// <param name="conformance">The conformance.</param>
		/// <returns>The namespace for the specific confomance.</returns>
		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			// Any conformance value other than transitional or strict falls back to the
			// transitional address.
			switch (conformance)	
			{
				case ST_ConformanceClass.transitional:
					return NamespaceTransitional;
				case ST_ConformanceClass.strict:
					return NamespaceStrict;
				default:
					return NamespaceTransitional;
			}
		}
		#endregion GetNamespaceUri

        #region ReadChartElement
        /// <summary>
        /// Reads the chart element.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="idValue">The id value.</param>
        public static void ReadChartElement(XmlPartManagerBase partManager, out string idValue)
        {
            // Initialize the out parameters.
            idValue = null;

            // For each atribute...
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Get it's qualified name.
                QualifiedNameInfo qualifiedName = attribute.AttributeName;

                // Get the strict namespace from it.
                string strictNamespace = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);

                // If the attribute specifies the id attribute...
                if (strictNamespace == "http://purl.oclc.org/ooxml/officeDocument/relationships/id")
                {
                    // Get the id value.
                    idValue = attribute.Value;
                }
            }
        }
        #endregion ReadChartElement

        #region WriteChartElement
        /// <summary>
        /// Writes the chart element.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="idValue">The id value.</param>
        public static void WriteChartElement(XmlPartManagerBase partManager, string idValue = null)
        {
            // The element name is the full namespace address joined with "chart", and the writer
            // is given the "cx" prefix to qualify it.
            partManager.XmlWriteManager.WriteStartElement(chart, _NamespacePrefix);
            // Both namespaces are declared on this element because the element uses the chartex
            // namespace and its id attribute uses the relationships namespace.
            partManager.XmlWriteManager.WriteNamespaceDeclaration(Instance, false);
            // The id attribute lives in the relationships namespace, so that namespace has to be
            // declared before the attribute is written.
            partManager.XmlWriteManager.WriteNamespaceDeclaration(OfficeDocumentRelationships.Instance, false);

            // Write the id attribute.
            partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", idValue);
        }
        #endregion WriteChartElement

		#endregion Methods

		#region NamespacePrefix

		/// <summary>
		/// Always returns "cx", whatever the conformance, so the prefix stays the same in
		/// transitional and strict output.
		/// </summary>
		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}

		#endregion NamespacePrefix

		#region Instance

		/// <summary>
		/// Created once when the type is first used. The read and write helpers pass this object
		/// when declaring the namespace.
		/// </summary>
		public static readonly DrawingMLChart2014 Instance = new DrawingMLChart2014();

		#endregion Instance
	}
	#endregion DrawingMLChart2014
}
