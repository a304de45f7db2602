namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{

	#region DrawingMLChartEx2015_10_21

	/// <summary>
	/// Provides information about the http://schemas.microsoft.com/office/drawing/2015/10/21/chartex namespace.
	/// </summary>
	/// <remarks>
	/// <p class="note"><b>Note:</b> The class provides information relating to the <b>XML namespace</b>, 
	/// and therefore in most cases need not be used directly unless 
	/// working with APIs designed for advanced scenarios (e.g. the <see cref="Worksheet.XmlMap"/> property).</p>
	/// <p class="body">The <b>http://schemas.microsoft.com/office/drawing/2015/10/21/chartex</b> namespace defines 
	/// markup for an charts added in Excel 2013 and later in chartex1.xml parts.</p>
	/// </remarks>
	/// <seealso cref="OfficeDocumentRelationships"/>
	internal sealed class DrawingMLChartEx2015_10_21 : XmlNamespaceDefinitionBase
	{
        #region Constants

        // The string form of the namespace.
        private const string NamespaceTransitional = "http://schemas.microsoft.com/office/drawing/2015/10/21/chartex";
        /// <summary>
        /// Strict documents use the same address, so this namespace has only one form.
        /// </summary>
        private const string NamespaceStrict = NamespaceTransitional;

		/// <summary>
		/// The prefix of the namespace, which can be used in formulas.
		/// </summary>
        internal const string _NamespacePrefix = "cx2";

		/// <summary>
		/// The string form of the namespace.
		/// </summary>
        internal const string Namespace = "http://schemas.microsoft.com/office/drawing/2015/10/21/chartex"; 
		#endregion Constants

		#region Constructor
		/// <summary>
		/// Private so that Instance is the only object of this type.
		/// </summary>
		private DrawingMLChartEx2015_10_21()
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
			// Any value other than transitional or strict falls back to the transitional address.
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

		#endregion Methods

		#region NamespacePrefix

		/// <summary>
		/// "cx2" is used for both conformance classes and must stay different from the other
		/// chartex prefixes ("cx", "cx1", "cx4").
		/// </summary>
		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}

		#endregion NamespacePrefix

		#region Instance

		/// <summary>
		/// The single shared definition, created once when the type is first used.
		/// </summary>
		public static readonly DrawingMLChartEx2015_10_21 Instance = new DrawingMLChartEx2015_10_21();

		#endregion Instance
	}
	#endregion DrawingMLChartEx2015_10_21
}
