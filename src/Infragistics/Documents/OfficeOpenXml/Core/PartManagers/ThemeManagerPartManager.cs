/*
 * Describes the theme manager part: one unnumbered part at /theme/theme/themeManager.xml for Excel
 * and Word, whose XML content the base class handles. Its relationship type is the officeDocument
 * URI rather than a theme URI, chosen by conformance class.
 */
using System.Web;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class ThemeManagerPartManager : XmlPartManagerBase
    {
        protected ThemeManagerPartManager()
        {
        }

        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.themeManager+xml";

        /// <summary>
        /// The default part path.
        /// </summary>
        public const string DefaultPartName = "/theme/theme/themeManager.xml";

        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";

        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument";

        public sealed override string ContentType
        {
            get { return ThemeManagerPartManager.ContentTypeValue; }
        }

        /// <summary>
        /// Excel and Word share one path. PowerPoint and any other application get null.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application)
        {
            switch (application)
            {
                case OfficeApplication.Excel:
                case OfficeApplication.Word:
                    return ThemeManagerPartManager.DefaultPartName;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Strict gets the purl.oclc.org form, while transitional and unknown values get the
        /// schemas.openxmlformats.org form.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    return ThemeManagerPartManager.RelationshipTypeValueTransitional;

                case ST_ConformanceClass.strict:
                    return ThemeManagerPartManager.RelationshipTypeValueStrict;

                default:
                    return ThemeManagerPartManager.RelationshipTypeValueTransitional;
            }
        }

        /// <summary>
        /// Not sealed, unlike the other members here, so a subclass may override whether the part
        /// is numbered.
        /// </summary>
        public override bool IsNumbered
        {
            get { return false; }
        }
    }
}
