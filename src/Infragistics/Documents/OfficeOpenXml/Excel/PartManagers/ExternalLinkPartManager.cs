using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
	/// <summary>
	/// Manages external workbook references parts (ECMA-376 Part 1, 12.3.9) for <see cref="ExcelDocumentManager"/>.
	/// </summary>
	internal abstract class ExternalLinkPartManager : XmlPartManagerBase
	{
		#region Private/Internal constants

		/// <summary>
		/// The content type of the part.
		/// </summary>
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.externalLink+xml";

		/// <summary>
		/// The base part name of the part.
		/// </summary>
		public const string BasePartName = "/xl/externalLinks/externalLink.xml";

		/// <summary>
		/// The relationship type of a relationship to this part, in transitional and in strict documents.
		/// </summary>
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLink";
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/externalLink";

		#endregion //Private/Internal constants

		#region PartManagerBase Members

		public sealed override string ContentType
		{
			get { return ExternalLinkPartManager.ContentTypeValue; }
		}

		public override sealed string GetPartName( OfficeApplication application )
		{
			// This part manager is not used by other applications
			if ( application != OfficeApplication.Excel )
				return null;

			return ExternalLinkPartManager.BasePartName;
		}

		public sealed override string GetRelationshipType( ST_ConformanceClass conformance )
		{
			if ( conformance == ST_ConformanceClass.strict )
				return ExternalLinkPartManager.RelationshipTypeValueStrict;

			return ExternalLinkPartManager.RelationshipTypeValueTransitional;
		}

		public sealed override bool IsNumbered
		{
			get { return true; }
		}

		#endregion  //PartManagerBase Members
	}
}
