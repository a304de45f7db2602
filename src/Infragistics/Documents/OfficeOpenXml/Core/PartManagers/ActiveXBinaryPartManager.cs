/*
 * Supplies the fixed package metadata for the binary ActiveX control part: its content type, its
 * Excel part name and its relationship type. The members are sealed overrides, so derived managers
 * inherit these values unchanged.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal abstract class ActiveXBinaryPartManager : PartManagerBase
	{
		public const string BasePartNameInExcel = "/xl/activeX.bin";

		public const string ContentTypeValue = "application/vnd.ms-office.activeX";
		public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2006/relationships/activeXControlBinary";
		/// <summary>
		/// This is the same URI as the transitional value, so both conformance classes give the
		/// same relationship type.
		/// </summary>
		public const string RelationshipTypeValueStrict = "http://schemas.microsoft.com/office/2006/relationships/activeXControlBinary";

		public sealed override string ContentType
		{
			get { return ContentTypeValue; }
		}

		/// <summary>
		/// Only Excel has a part name here; any other application gets null.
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
		/// Returns true, unlike the core-properties manager, which returns false.
		/// </summary>
		public sealed override bool IsNumbered
		{
			get { return true; }
		}
	}
}
