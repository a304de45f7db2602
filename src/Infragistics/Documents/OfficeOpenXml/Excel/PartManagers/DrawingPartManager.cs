using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
	/// <summary>
	/// Manages drawings parts of worksheets and chartsheets (ECMA-376 Part 1, 12.3.8) for <see cref="ExcelDocumentManager"/>.
	/// </summary>
	internal abstract class DrawingPartManager : XmlPartManagerBase
	{
		#region Private/Internal constants

		/// <summary>
		/// The content type of the part.
		/// </summary>
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.drawing+xml";

		/// <summary>
		/// The base part name of the part.
		/// </summary>
		public const string BasePartName = "/xl/drawings/drawing.xml";

		/// <summary>
		/// The relationship type of a relationship to this part, in transitional and in strict documents.
		/// </summary>
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing";
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/drawing";

		#endregion //Private/Internal constants

		#region PartManagerBase Members

		public sealed override string ContentType
		{
			get { return DrawingPartManager.ContentTypeValue; }
		}

		public override sealed string GetPartName( OfficeApplication application )
		{
			// This part manager is not used by other applications
			if ( application != OfficeApplication.Excel )
				return null;

			return DrawingPartManager.BasePartName;
		}

		public sealed override string GetRelationshipType( ST_ConformanceClass conformance )
		{
			if ( conformance == ST_ConformanceClass.strict )
				return DrawingPartManager.RelationshipTypeValueStrict;

			return DrawingPartManager.RelationshipTypeValueTransitional;
		}

		public sealed override bool IsNumbered
		{
			get { return true; }
		}

		#endregion  //PartManagerBase Members
	}
}
