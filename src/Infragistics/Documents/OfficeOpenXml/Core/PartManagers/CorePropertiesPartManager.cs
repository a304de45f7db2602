/*
 * Supplies the package metadata for the core document properties part, which has one fixed name
 * for every application and is not numbered.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal abstract class CorePropertiesPartManager : XmlPartManagerBase
	{
		private const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties";
		/// <summary>
		/// This is identical to the transitional value, so the conformance switch below yields the
		/// same URI either way.
		/// </summary>
		private const string RelationshipTypeValueStrict = "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties";

		public const string ContentTypeValue = "application/vnd.openxmlformats-package.core-properties+xml";
		public const string DefaultPartName = "/docProps/core.xml";

		public sealed override string ContentType
		{
			get { return ContentTypeValue; }
		}

		/// <summary>
		/// The application argument is ignored, so every application gets the same part name.
		/// </summary>
		public sealed override string GetPartName(OfficeApplication application)
		{
			return DefaultPartName;
		}

		/// <summary>
		/// Unknown conformance values take the transitional branch, which gives the same URI here.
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
			get { return false; }
		}
	}
}
