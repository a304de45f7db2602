/*
 * Abstract part manager for the properties part that goes with a custom XML item. It pairs with
 * the item manager: it has the same Excel-only naming, the same transitional fallback and the same
 * numbering, but its own content type and relationship URIs. Every override is sealed.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{

 

	internal abstract class CustomXmlItemPropsPartManager : PartManagerBase
	{
		public const string BasePartNameInExcel = "/customXml/itemProps.xml";
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.customXmlProperties+xml";
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXmlProps";
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/customXmlProps";

 

		public sealed override string ContentType
		{
			get { return ContentTypeValue; }
		}

		/// <summary>
		/// Any application other than Excel yields null, just as the item manager does.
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
		/// A conformance value outside transitional and strict resolves to the transitional URI.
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

		public sealed override bool IsNumbered
		{
			get { return true; }
		}
	}
}
