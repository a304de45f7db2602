using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
	/// <summary>
	/// Manages the connections part of a workbook (ECMA-376 Part 1, 12.3.2) for <see cref="ExcelDocumentManager"/>.
	/// </summary>
	internal abstract class ConnectionsPartManager : PartManagerBase
	{
		#region Private/Internal constants

		/// <summary>
		/// The content type of the part.
		/// </summary>
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.connections+xml";

		/// <summary>
		/// The default part name of the part.
		/// </summary>
		public const string DefaultPartName = "/xl/connections.xml";

		/// <summary>
		/// The relationship type of a relationship to this part, in transitional and in strict documents.
		/// </summary>
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/connections";
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/connections";

		#endregion //Private/Internal constants

		#region PartManagerBase Members

		public sealed override string ContentType
		{
			get { return ConnectionsPartManager.ContentTypeValue; }
		}

		public override sealed string GetPartName( OfficeApplication application )
		{
			// This part manager is not used by other applications
			if ( application != OfficeApplication.Excel )
				return null;

			return ConnectionsPartManager.DefaultPartName;
		}

		public sealed override string GetRelationshipType( ST_ConformanceClass conformance )
		{
			if ( conformance == ST_ConformanceClass.strict )
				return ConnectionsPartManager.RelationshipTypeValueStrict;

			return ConnectionsPartManager.RelationshipTypeValueTransitional;
		}

		public sealed override bool IsNumbered
		{
			get { return false; }
		}

		#endregion  //PartManagerBase Members
	}
}
