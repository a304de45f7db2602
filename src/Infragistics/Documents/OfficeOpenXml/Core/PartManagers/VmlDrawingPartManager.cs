/*
 * Describes VML drawing parts. These are numbered XML parts whose location depends on the
 * application and on whether they belong to the theme manager. Reading goes through an SgmlReader
 * over the part stream instead of a standard XML reader. The relationship URI is the same for
 * every conformance class.
 */
using System.IO;
using System.Web;
using System.Xml;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Sgml;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class VmlDrawingPartManager : XmlPartManagerBase
    {
        protected VmlDrawingPartManager(bool isForThemeManager)
        {
            this._isForThemeManager = isForThemeManager;
        }

        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.vmlDrawing";

        public const string BasePartNameInExcelDocument = "/xl/drawings/vmlDrawing.vml";

        public const string BasePartNameInWordDocument = "/word/drawings/vmlDrawing.vml";

        public const string BasePartNameInWordThemeManager = "/theme/drawings/vmlDrawing.vml";

        public const string RelationshipTypeValue = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/vmlDrawing";

        private readonly bool _isForThemeManager;

        public sealed override string ContentType
        {
            get { return VmlDrawingPartManager.ContentTypeValue; }
        }

        /// <summary>
        /// The returned SgmlReader reads PartStream through a StreamReader, so PartStream must
        /// already be set, as it is on an instance from CloneForSerialization.
        /// </summary>
        protected sealed override XmlReader CreateXmlReader()
        {
            var sgmlReader = new SgmlReader();
            sgmlReader.InputStream = new StreamReader(this.PartStream);
            return sgmlReader;
        }

        /// <summary>
        /// With the flag set, only Word gets /theme/drawings/vmlDrawing.vml, and Excel, PowerPoint
        /// and others get null. Without it, Excel and Word get their own drawings paths and any
        /// other application gets null.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application)
        {
            if (this._isForThemeManager == true)
            {
                switch (application)
                {
                    case OfficeApplication.Word:
                        return VmlDrawingPartManager.BasePartNameInWordThemeManager;

                    default:
                        return null;
                }
            }

            switch (application)
            {
                case OfficeApplication.Excel:
                    return VmlDrawingPartManager.BasePartNameInExcelDocument;

                case OfficeApplication.Word:
                    return VmlDrawingPartManager.BasePartNameInWordDocument;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Every conformance value, strict included, returns the single transitional URI.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    break;
            }

            return VmlDrawingPartManager.RelationshipTypeValue;
        }

        public sealed override bool IsNumbered
        {
            get { return true; }
        }
    }
}
