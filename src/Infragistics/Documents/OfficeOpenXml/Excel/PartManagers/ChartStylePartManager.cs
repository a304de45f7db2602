using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
	/// <summary>
	/// Manages chart style parts for <see cref="ExcelDocumentManager"/>.
	/// </summary>
	/// <remarks>
	/// <para class="body">The chart style part defines the styles for the chart and its elements.</para>
	/// </remarks>
	internal abstract class ChartStylePartManager : XmlPartManagerBase
	{
		#region Private/Internal constants

		/// <summary>
		/// The default part name for the chart style part.
		/// </summary>
		public const string BasePartName = "/xl/charts/style.xml";

		/// <summary>
		/// The default content type value for a document containing the chart style part.
		/// </summary>
		public const string ContentTypeValue = "application/vnd.ms-office.chartstyle+xml";

		/// <summary>
		/// The default relationship type value for a relationship from the Excel 2007 document part to another part that contains this part.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The relationship type value must be the same as that used in Mirosoft Office 2007, otherwise Excel may not open the file.</para>
		/// </remarks>
		public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2011/relationships/chartStyle";

		/// <summary>
		/// The Strict OOXML relationship type value for a relationship from the Excel 2007 document part to another part that contains this part.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The relationship type value must be the same as that used in Mirosoft Office 2007, otherwise Excel may not open the file.</para>
		/// </remarks>
		public const string RelationshipTypeValueStrict = "http://schemas.microsoft.com/office/2011/relationships/chartStyle";
		#endregion //Private/Internal constants

		#region PartManagerBase Members

		/// <summary>
		/// Gets the content type of the part.
		/// </summary>
		/// <value>The proper content type for use of this part in a spreadsheet.</value>
		public sealed override string ContentType
		{
			get
			{
				// The same content type serves both conformance classes.
				return ChartStylePartManager.ContentTypeValue;
			}
		}

		/// <summary>
		/// Gets the format-specific name of the part within the document package.
		/// </summary>
		/// <param name="application">The specific type of Office document being managed by this <see cref="PartManagerBase"/>.</param>
		public override sealed string GetPartName( OfficeApplication application )
		{
			// If the application is not Excel
			if ( application != OfficeApplication.Excel )
			{
				// This part manager is not used by other applications
				return null;
			}

			// Base name that is numbered per chart.
			return ChartStylePartManager.BasePartName;
		}

		/// <summary>
		/// Gets the relationship type to use in the relationship of a document part to another part that contains this part manager's part.
		/// </summary>
		/// <param name="conformance">The conformance of the file being read or written.</param>
		public sealed override string GetRelationshipType( ST_ConformanceClass conformance )
		{
			// Both constants hold the same value, so the switch returns the same string either
			// way.
			switch ( conformance )
			{
				case ST_ConformanceClass.transitional:
					{
						return ChartStylePartManager.RelationshipTypeValueTransitional;
					}

				case ST_ConformanceClass.strict:
					{
						return ChartStylePartManager.RelationshipTypeValueStrict;
					}
			}

			// Default for unmatched conformance values.
			return ChartStylePartManager.RelationshipTypeValueTransitional;
		}

		/// <summary>
		/// Returns true if the part name of this part manager is numbered
		/// </summary>
		public sealed override bool IsNumbered
		{
			get
			{
				// Numbered, since each chart may carry its own style part.
				return true;
			}
		}

		#endregion  //PartManagerBase Members
	}
}
