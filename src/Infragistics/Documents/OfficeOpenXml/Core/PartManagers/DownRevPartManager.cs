/*
 * Abstract XML part manager for the downRev part. It returns one part name for every application
 * and one relationship type for every conformance class. Unlike the custom XML managers, it
 * reports the part as not numbered.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	

 

	internal abstract class DownRevPartManager : XmlPartManagerBase
	{
		public const string ContentTypeValue = "application/vnd.ms-office.DrsDownRev+xml";
		public const string DefaultPartName = "/drs/downrev.xml";
		private const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2006/relationships/downRev";

 

		public sealed override string ContentType
		{
			get { return ContentTypeValue; }
		}

		/// <summary>
		/// The application argument is ignored, so every application gets the same path.
		/// </summary>
		public sealed override string GetPartName(OfficeApplication application)
		{
			return DefaultPartName;
		}

		/// <summary>
		/// All three branches return the same transitional URI, so strict output also uses it.
		/// </summary>
		public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
				case ST_ConformanceClass.transitional:
					return RelationshipTypeValueTransitional;
				case ST_ConformanceClass.strict:
					return RelationshipTypeValueTransitional;
				default:
					return RelationshipTypeValueTransitional;
			}
		}

		/// <summary>
		/// This override is not sealed, so a subclass may still change the numbering.
		/// </summary>
		public override bool IsNumbered
		{
			get { return false; }
		}
	}
}
