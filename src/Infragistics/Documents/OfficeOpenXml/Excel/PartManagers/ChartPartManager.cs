using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
	/// <summary>
	/// Manages chart parts for <see cref="ExcelDocumentManager"/>.
	/// </summary>
	/// <remarks>
	/// <para class="body">The Chart part contains information about a given chart.</para>
	/// </remarks>
	internal abstract class ChartPartManager : XmlPartManagerBase
	{
		#region Private/Internal constants

		/// <summary>
		///The base part name for the Chart part.
		/// /xl/charts/
		/// </summary>
		public const string BasePartRoot = "/xl/charts/";

		/// <summary>
		/// The default base part name for the Chart part.
		///  /xl/charts/chart.xml
		/// </summary>
		public const string BasePartName = "/xl/charts/chart.xml";

		/// <summary>
		/// The default content type value for a document containing the Chart part.
		/// </summary>
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.drawingml.chart+xml";

		/// <summary>
		/// The default relationship type value for a relationship from the Excel 2007 document part to another part that contains this part.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The relationship type value must be the same as that used in Mirosoft Office 2007, otherwise Excel may not open the file.</para>
		/// </remarks>
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart";

		/// <summary>
		/// The Strict OOXML relationship type value for a relationship from the Excel 2007 document part to another part that contains this part.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The relationship type value must be the same as that used in Mirosoft Office 2007, otherwise Excel may not open the file.</para>
		/// </remarks>
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/chart";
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
				return ChartPartManager.ContentTypeValue;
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

			// Numbered base name, giving names like chart1.xml when numbering applies.
			return ChartPartManager.BasePartName;
		}

		/// <summary>
		/// Gets the relationship type to use in the relationship of a document part to another part that contains this part manager's part.
		/// </summary>
		public sealed override string GetRelationshipType( ST_ConformanceClass conformance )
		{
			// Anything other than transitional or strict uses the transitional type.
			switch ( conformance )
			{
				case ST_ConformanceClass.transitional:
					{
						return ChartPartManager.RelationshipTypeValueTransitional;
					}

				case ST_ConformanceClass.strict:
					{
						return ChartPartManager.RelationshipTypeValueStrict;
					}
			}

			// Default for unmatched conformance values.
			return ChartPartManager.RelationshipTypeValueTransitional;
		}

		/// <summary>
		/// Returns true if the part name of this part manager is numbered.
		/// </summary>
		public sealed override bool IsNumbered
		{
			get
			{
				// A workbook may hold many charts, so each gets a numbered name.
				return true;
			}
		}

		#endregion  //PartManagerBase Members
	}
}
