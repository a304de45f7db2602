/*
 * Describes where the extended document properties part lives, what content type it has and which
 * relationship type points to it. Reading and writing are left to the XML base class and its
 * concrete subclasses. Every application gets the same single part name, and the relationship type
 * is picked by conformance class.
 */
using System.Web;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class ExtendedPropertiesPartManager : XmlPartManagerBase
    {
        protected ExtendedPropertiesPartManager()
        {
        }

        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.extended-properties+xml";

        public const string DefaultPartName = "/docProps/app.xml";

        private const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties";

        private const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/extendedProperties";

        public sealed override string ContentType
        {
            get { return ExtendedPropertiesPartManager.ContentTypeValue; }
        }

        public sealed override string GetPartName(OfficeApplication application)
        {
            return ExtendedPropertiesPartManager.DefaultPartName;
        }

        /// <summary>
        /// Strict conformance gets the purl.oclc.org URI, while transitional and any other value
        /// fall back to the schemas.openxmlformats.org URI.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    return ExtendedPropertiesPartManager.RelationshipTypeValueTransitional;

                case ST_ConformanceClass.strict:
                    return ExtendedPropertiesPartManager.RelationshipTypeValueStrict;

                default:
                    return ExtendedPropertiesPartManager.RelationshipTypeValueTransitional;
            }
        }

        /// <summary>
        /// Reported as not numbered, and the name is always DefaultPartName whatever the
        /// application.
        /// </summary>
        public sealed override bool IsNumbered
        {
            get { return false; }
        }
    }
}
