/*
 * Abstract part manager that fixes the content type, the Excel part name and the relationship
 * types for custom XML item parts. It leaves the remaining PartManagerBase behaviour to
 * subclasses. Every override here is sealed, so derived managers cannot change these values.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{

 

	internal abstract class CustomXmlItemPartManager : PartManagerBase
	{
		public const string BasePartNameInExcel = "/customXml/item.xml";
		public const string ContentTypeValue = "application/xml";
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXml";
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/customXml";

 

		public sealed override string ContentType
		{
			get { return ContentTypeValue; }
		}

		/// <summary>
		/// Only Excel has a part name here; every other application gets null, so callers must
		/// handle a missing name.
		/// </summary>
		public sealed override string GetPartName(OfficeApplication application)
		{
			switch (application)
			{
				case OfficeApplication.Excel:
					return BasePartNameInExcel;
				default:
					return null;
			}
		}

		/// <summary>
		/// An unrecognised conformance value falls back to the transitional relationship type
		/// instead of failing, so strict output is produced only when strict is asked for.
		/// </summary>
		public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
				case ST_ConformanceClass.transitional:
					return RelationshipTypeValueTransitional;
				case ST_ConformanceClass.strict:
					return RelationshipTypeValueStrict;
				default:
					return RelationshipTypeValueTransitional;
			}
		}

		/// <summary>
		/// The part is reported as numbered, unlike the downRev part, whose name is fixed.
		/// </summary>
		public sealed override bool IsNumbered
		{
			get { return true; }
		}
	}
}
