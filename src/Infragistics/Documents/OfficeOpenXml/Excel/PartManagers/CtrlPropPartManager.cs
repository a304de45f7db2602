using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
	/// <summary>
	/// Manages the control properties parts of form controls (MS-XLSX 2.1.7) for <see cref="ExcelDocumentManager"/>.
	/// </summary>
	internal abstract class CtrlPropPartManager : PartManagerBase
	{
		#region Private/Internal constants

		/// <summary>
		/// The content type of the part.
		/// </summary>
		public const string ContentTypeValue = "application/vnd.ms-excel.controlproperties+xml";

		/// <summary>
		/// The base part name of the part.
		/// </summary>
		public const string BasePartName = "/xl/ctrlProps/ctrlProp.xml";

		/// <summary>
		/// The relationship type of a relationship to this part, in transitional and in strict documents.
		/// </summary>
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/ctrlProp";
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/ctrlProp";

		#endregion //Private/Internal constants

		#region PartManagerBase Members

		public sealed override string ContentType
		{
			get { return CtrlPropPartManager.ContentTypeValue; }
		}

		public override sealed string GetPartName( OfficeApplication application )
		{
			// This part manager is not used by other applications
			if ( application != OfficeApplication.Excel )
				return null;

			return CtrlPropPartManager.BasePartName;
		}

		public sealed override string GetRelationshipType( ST_ConformanceClass conformance )
		{
			if ( conformance == ST_ConformanceClass.strict )
				return CtrlPropPartManager.RelationshipTypeValueStrict;

			return CtrlPropPartManager.RelationshipTypeValueTransitional;
		}

		public sealed override bool IsNumbered
		{
			get { return true; }
		}

		#endregion  //PartManagerBase Members
	}
}
