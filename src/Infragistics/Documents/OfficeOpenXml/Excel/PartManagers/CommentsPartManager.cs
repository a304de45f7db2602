using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
	/// <summary>
	/// Manages comments parts (the cell comments of a worksheet; ECMA-376 Part 1, 12.3.3) for <see cref="ExcelDocumentManager"/>.
	/// </summary>
	internal abstract class CommentsPartManager : XmlPartManagerBase
	{
		#region Private/Internal constants

		/// <summary>
		/// The content type of the part.
		/// </summary>
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.comments+xml";

		/// <summary>
		/// The base part name of the part.
		/// </summary>
		public const string BasePartName = "/xl/comments.xml";

		/// <summary>
		/// The relationship type of a relationship to this part, in transitional and in strict documents.
		/// </summary>
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments";
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/comments";

		#endregion //Private/Internal constants

		#region PartManagerBase Members

		public sealed override string ContentType
		{
			get { return CommentsPartManager.ContentTypeValue; }
		}

		public override sealed string GetPartName( OfficeApplication application )
		{
			// This part manager is not used by other applications
			if ( application != OfficeApplication.Excel )
				return null;

			return CommentsPartManager.BasePartName;
		}

		public sealed override string GetRelationshipType( ST_ConformanceClass conformance )
		{
			if ( conformance == ST_ConformanceClass.strict )
				return CommentsPartManager.RelationshipTypeValueStrict;

			return CommentsPartManager.RelationshipTypeValueTransitional;
		}

		public sealed override bool IsNumbered
		{
			get { return true; }
		}

		#endregion  //PartManagerBase Members
	}
}
