using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
	/// <summary>
	/// Manages chart user shape parts for <see cref="ExcelDocumentManager"/>.
	/// </summary>
	/// <remarks>
	/// <para class="body">The chart user shape part defines a overrides of user shapes in the chart part.</para>
	/// </remarks>
	internal abstract class ChartUserShapePartManager : PartManagerBase
	{
		#region Private/Internal constants

		/// <summary>
		/// The default base part name for the chart user shape part.
		/// </summary>
		public const string BasePartName = "/xl/drawings/drawing.xml";

		/// <summary>
		/// The default content type value for a document containing the chart user shape part.
		/// </summary>
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.drawingml.chartshapes+xml";

		/// <summary>
		/// The default relationship type value for a relationship from the Excel 2007 document part to another part that contains this part.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The relationship type value must be the same as that used in Mirosoft Office 2007, otherwise Excel may not open the file.</para>
		/// </remarks>
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartUserShapes";

		/// <summary>
		/// The Strict OOXML relationship type value for a relationship from the Excel 2007 document part to another part that contains this part.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The relationship type value must be the same as that used in Mirosoft Office 2007, otherwise Excel may not open the file.</para>
		/// </remarks>
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/chartUserShapes";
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
				return ChartUserShapePartManager.ContentTypeValue;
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

			// Shares the drawings base name with sheet drawings; numbering keeps the names apart.
			return ChartUserShapePartManager.BasePartName;
		}

		/// <summary>
		/// Gets the relationship type to use in the relationship of a document part to another part that contains this part manager's part.
		/// </summary>
		/// <param name="conformance">The conformance of the file being read or written.</param>
		public sealed override string GetRelationshipType( ST_ConformanceClass conformance )
		{
			// The strict value here is the chartUserShapes relationship type.
			switch ( conformance )
			{
				case ST_ConformanceClass.transitional:
					{
						return ChartUserShapePartManager.RelationshipTypeValueTransitional;
					}

				case ST_ConformanceClass.strict:
					{
						return ChartUserShapePartManager.RelationshipTypeValueStrict;
					}
			}

			// Default for unmatched conformance values.
			return ChartUserShapePartManager.RelationshipTypeValueTransitional;
		}

		/// <summary>
		/// Returns true if the part name of this part manager is numbered
		/// </summary>
		public sealed override bool IsNumbered
		{
			get
			{
				// One user shapes part can exist per chart, so names are numbered.
				return true;
			}
		}

		#endregion  //PartManagerBase Members
	}
}
