/*
 * Describes theme parts and where they are placed. A constructor flag chooses between the
 * document's own theme path and the path under the theme manager. Parts are numbered and the
 * relationship type follows the conformance class. Loading marks the document manager as having a
 * theme before handing off to the XML base class.
 */
using System.Web;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class ThemePartManager : XmlPartManagerBase
    {
        /// <summary>
        /// The flag is stored in a readonly field, so it is fixed for the instance's lifetime and
        /// only affects GetPartName.
        /// </summary>
        protected ThemePartManager(bool isForThemeManager)
        {
            this._isForThemeManager = isForThemeManager;
        }

        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.theme+xml";

        public const string BasePartNameInExcelDocument = "/xl/theme/theme.xml";

        public const string BasePartNameInWordDocument = "/word/theme/theme.xml";

        public const string BasePartNameInWordThemeManager = "/theme/theme/theme.xml";

        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme";

        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/theme";

        private readonly bool _isForThemeManager;

        public sealed override string ContentType
        {
            get { return ThemePartManager.ContentTypeValue; }
        }

        /// <summary>
        /// With the flag set, Excel and Word both get /theme/theme/theme.xml. Without it, Excel
        /// gets /xl/theme/theme.xml and Word gets /word/theme/theme.xml. PowerPoint and any other
        /// application get null in both modes.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application)
        {
            if (this._isForThemeManager == true)
            {
                switch (application)
                {
                    case OfficeApplication.Excel:
                        return ThemePartManager.BasePartNameInWordThemeManager;

                    case OfficeApplication.Word:
                        return ThemePartManager.BasePartNameInWordThemeManager;

                    default:
                        return null;
                }
            }

            switch (application)
            {
                case OfficeApplication.Excel:
                    return ThemePartManager.BasePartNameInExcelDocument;

                case OfficeApplication.Word:
                    return ThemePartManager.BasePartNameInWordDocument;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Unknown conformance values get the transitional URI, the same as transitional itself.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    return ThemePartManager.RelationshipTypeValueTransitional;

                case ST_ConformanceClass.strict:
                    return ThemePartManager.RelationshipTypeValueStrict;

                default:
                    return ThemePartManager.RelationshipTypeValueTransitional;
            }
        }

        public sealed override bool IsNumbered
        {
            get { return true; }
        }

        /// <summary>
        /// The flag is set before base.Load runs. It is therefore already true while the XML is
        /// read, and it stays true even if that load fails.
        /// </summary>
        public override WorkItem<object> Load()
        {
            this.DocumentManager.IsThemePartLoaded = true;
            return base.Load();
        }
    }
}
