/*
 * Describes the VBA project part: one unnumbered binary part per document, at a fixed path for
 * Excel or Word. Reading and writing are left to subclasses, since Load and Save stay abstract
 * here. It derives directly from PartManagerBase rather than from XmlPartManagerBase.
 */
using System.Web;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class VbaProjectPartManager : PartManagerBase
    {
        protected VbaProjectPartManager()
        {
        }

        public const string ContentTypeValue = "application/vnd.ms-office.vbaProject";

        public const string DefaultPartNameInExcel = "/xl/vbaProject.bin";

        public const string DefaultPartNameInWord = "/word/vbaProject.bin";

        public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2006/relationships/vbaProject";

        public sealed override string ContentType
        {
            get { return VbaProjectPartManager.ContentTypeValue; }
        }

        /// <summary>
        /// Excel maps to /xl/vbaProject.bin and Word to /word/vbaProject.bin. PowerPoint and any
        /// other application get null.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application)
        {
            switch (application)
            {
                case OfficeApplication.Excel:
                    return VbaProjectPartManager.DefaultPartNameInExcel;

                case OfficeApplication.Word:
                    return VbaProjectPartManager.DefaultPartNameInWord;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Only one relationship URI is defined, so strict, transitional and unknown conformance
        /// values all return the same value.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    return VbaProjectPartManager.RelationshipTypeValueTransitional;

                case ST_ConformanceClass.strict:
                    return VbaProjectPartManager.RelationshipTypeValueTransitional;

                default:
                    return VbaProjectPartManager.RelationshipTypeValueTransitional;
            }
        }

        /// <summary>
        /// Reported as not numbered, so the name is always one of the two fixed paths.
        /// </summary>
        public sealed override bool IsNumbered
        {
            get { return false; }
        }
    }
}
