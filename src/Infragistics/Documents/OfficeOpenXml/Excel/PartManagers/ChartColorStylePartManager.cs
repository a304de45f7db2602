using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
	/// <summary>
	/// Manages chart color style parts for <see cref="ExcelDocumentManager"/>.
	/// </summary>
	/// <remarks>
	/// <para class="body">The chart color style part defines the color styles for the chart and its elements.</para>
	/// </remarks>
	internal abstract class ChartColorStylePartManager : XmlPartManagerBase
	{
		#region Private/Internal constants

		/// <summary>
		/// The default base part name for the chart color style part.
		/// </summary>
		public const string BasePartName = "/xl/charts/colors.xml";

		/// <summary>
		/// The default content type value for a document containing the chart color style part.
		/// </summary>
		public const string ContentTypeValue = "application/vnd.ms-office.chartcolorstyle+xml";

		/// <summary>
		/// The default relationship type value for a relationship from the Excel 2007 document part to another part that contains this part.
		/// </summary>
		public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2011/relationships/chartColorStyle";

		/// <summary>
		/// The Strict OOXML relationship type value for a relationship from the Excel 2007 document part to another part that contains this part.
		/// </summary>
		public const string RelationshipTypeValueStrict = "http://schemas.microsoft.com/office/2011/relationships/chartColorStyle";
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
				return ChartColorStylePartManager.ContentTypeValue;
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

			// Base name to which a number is added, since IsNumbered is true.
			return ChartColorStylePartManager.BasePartName;
		}

		/// <summary>
		/// Gets the relationship type to use in the relationship of a document part to another part that contains this part manager's part.
		/// </summary>
		/// <param name="conformance">The conformance of the file being read or written.</param>
		public sealed override string GetRelationshipType( ST_ConformanceClass conformance )
		{
			// The strict and transitional constants are equal, so conformance does not change the
			// result.
			return ChartColorStylePartManager.RelationshipTypeValueTransitional;
		}

		/// <summary>
		/// Returns true if the part name of this part manager is numbered.
		/// </summary>
		public sealed override bool IsNumbered
		{
			get
			{
				// Each chart may own its own colour style part, hence numbered names.
				return true;
			}
		}

		#endregion  //PartManagerBase Members
	}
}
