using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
	/// <summary>
	/// Manages chartsheet parts for <see cref="ExcelDocumentManager"/>.
	/// </summary>
	/// <remarks>
	/// <para class="body">The Chartsheet part contains information about an individual chartsheet.</para>
	/// </remarks>
	internal abstract class ChartsheetPartManager : XmlPartManagerBase
	{
		#region Private/Internal constants

		/// <summary>
		/// The default base part name for the Chartsheet part.
		/// </summary>
		public const string BasePartName = "/xl/chartsheets/sheet.xml";

		/// <summary>
		/// The default content type value for a document containing the Chartsheet part.
		/// </summary>
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.chartsheet+xml";

		/// <summary>
		/// The default relationship type value for a relationship from the Excel 2007 document part to another part that contains this part.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The relationship type value must be the same as that used in Mirosoft Office 2007, otherwise Excel may not open the file.</para>
		/// </remarks>
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartsheet";

		/// <summary>
		/// The Strict OOXML relationship type value for a relationship from the Excel 2007 document part to another part that contains this part.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The relationship type value must be the same as that used in Mirosoft Office 2007, otherwise Excel may not open the file.</para>
		/// </remarks>
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/chartsheet";
		#endregion //Private/Internal constants

		#region PartManagerBase Members

		/// <summary>
		/// Gets the content type of the part within a document package.
		/// </summary>
		public sealed override string ContentType
		{
			// The same content type serves both conformance classes.
			get
			{
				return ChartsheetPartManager.ContentTypeValue;
			}
		}

		/// <summary>
		/// Gets the name of the part within the document package.
		/// </summary>
		public override sealed string GetPartName( OfficeApplication application )
		{
			// If the application is not Excel
			if ( application != OfficeApplication.Excel )
			{
				// This part manager is not used by other applications
				return null;
			}

			// Return the spec-defined name of this part within an Excel package
			return ChartsheetPartManager.BasePartName;
		}

		/// <summary>
		/// Gets the relationship type to use in the relationship of a document part to another part that contains this part manager's part.
		/// </summary>
		public sealed override string GetRelationshipType( ST_ConformanceClass conformance )
		{
			// Unmatched conformance values use the transitional type.
			switch ( conformance )
			{
				case ST_ConformanceClass.transitional:
					{
						return ChartsheetPartManager.RelationshipTypeValueTransitional;
					}

				case ST_ConformanceClass.strict:
					{
						return ChartsheetPartManager.RelationshipTypeValueStrict;
					}
			}

			// Default for unmatched conformance values.
			return ChartsheetPartManager.RelationshipTypeValueTransitional;
		}

		/// <summary>
		/// Returns true if the part name of this part manager is numbered
		/// </summary>
		public sealed override bool IsNumbered
		{
			get
			{
				// Each chartsheet gets its own numbered part name.
				return true;
			}
		}

		#endregion  //PartManagerBase Members
	}
}
