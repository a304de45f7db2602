using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
	/// <summary>
	/// Manages chart extensibility parts for <see cref="ExcelDocumentManager"/>.
	/// </summary>
	/// <remarks>
	/// <para class="body">The Chart Extensibility part contains information about charts from the 2013 or later version of the Excel application.</para>
	/// </remarks>
	internal abstract class ChartExPartManager : XmlPartManagerBase
	{
		#region Private/Internal constants

		/// <summary>
		///The base part name for the Chart Extensibility part.
		/// /xl/charts/
		/// </summary>
		public const string BasePartRoot = "/xl/charts/";

		/// <summary>
		/// The default part name for the Chart Extensibility part.
		///  /xl/charts/chartEx.xml
		/// </summary>
		public const string BasePartName = "/xl/charts/chartEx.xml";

		/// <summary>
		/// The default content type value for a document containing the Chart Extensibility part.
		/// </summary>
		public const string ContentTypeValue = "application/vnd.ms-office.chartex+xml";

		/// <summary>
		/// The default relationship type value for a relationship from the Excel 2007 document part to another part that contains this part.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The relationship type value must be the same as that used in Mirosoft Office 2007, otherwise Excel may not open the file.</para>
		/// </remarks>
		public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2014/relationships/chartEx";

		/// <summary>
		/// The Strict OOXML relationship type value for a relationship from the Excel 2007 document part to another part that contains this part.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The relationship type value must be the same as that used in Mirosoft Office 2007, otherwise Excel may not open the file.</para>
		/// </remarks>
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/office/2014/relationships/chartEx";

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
				return ChartExPartManager.ContentTypeValue;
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
			return ChartExPartManager.BasePartName;
		}

		/// <summary>
		/// Gets the relationship type to use in the relationship of a document part to another part that contains this part manager's part.
		/// </summary>
		public sealed override string GetRelationshipType( ST_ConformanceClass conformance )
		{
			// Only transitional and strict are matched; anything else uses the transitional type.
			switch ( conformance )
			{
				case ST_ConformanceClass.transitional:
					{
						return ChartExPartManager.RelationshipTypeValueTransitional;
					}

				case ST_ConformanceClass.strict:
					{
						return ChartExPartManager.RelationshipTypeValueStrict;
					}
			}

			// Default for unmatched conformance values.
			return ChartExPartManager.RelationshipTypeValueTransitional;
		}

		/// <summary>
		/// Returns true if the part name of this part manager is numbered
		/// </summary>
		public sealed override bool IsNumbered
		{
			get
			{
				// Several chartEx parts can exist, so names are numbered from the base name.
				return true;
			}
		}

		#endregion  //PartManagerBase Members
	}
}
