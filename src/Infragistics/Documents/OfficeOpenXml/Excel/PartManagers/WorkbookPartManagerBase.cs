using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
	/// <summary>
	/// Manages workbook (the main document part) parts for <see cref="ExcelDocumentManager"/> (ECMA-376 Part 1, 18.2).
	/// </summary>
	internal abstract class WorkbookPartManagerBase : XmlPartManagerBase
	{
		#region Private/Internal constants

		/// <summary>
		/// The content types of the workbook part of the package kinds: workbook, template, macro-enabled
		/// workbook and macro-enabled template. The derived part managers give the one they write.
		/// </summary>
		public const string WorkbookContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml";
		public const string TemplateContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.template.main+xml";
		public const string MacroEnabledWorkbookContentTypeValue = "application/vnd.ms-excel.sheet.macroEnabled.main+xml";
		public const string MacroEnabledTemplateContentTypeValue = "application/vnd.ms-excel.template.macroEnabled.main+xml";

		/// <summary>
		/// The default part name of the part.
		/// </summary>
		public const string DefaultPartName = "/xl/workbook.xml";

		/// <summary>
		/// The relationship type of a relationship to this part, in transitional and in strict documents.
		/// </summary>
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument";

		#endregion //Private/Internal constants

		#region PartManagerBase Members

		public override sealed string GetPartName( OfficeApplication application )
		{
			// This part manager is not used by other applications
			if ( application != OfficeApplication.Excel )
				return null;

			return WorkbookPartManagerBase.DefaultPartName;
		}

		public sealed override string GetRelationshipType( ST_ConformanceClass conformance )
		{
			if ( conformance == ST_ConformanceClass.strict )
				return WorkbookPartManagerBase.RelationshipTypeValueStrict;

			return WorkbookPartManagerBase.RelationshipTypeValueTransitional;
		}

		public sealed override bool IsNumbered
		{
			get { return false; }
		}

		#endregion  //PartManagerBase Members
	}
}
