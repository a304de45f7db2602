/*
 * Shared behaviour for image parts. Subclasses supply only a base part name per application and an
 * image format. This class maps the application to that name, picks the image relationship type by
 * conformance, and moves image bytes between the part stream and ImageData objects. Load wraps the
 * stream in an ImageData tagged with the format from GetFormat, and Save writes an ImageData
 * context back. Both rely on DocumentManager and PartStream, which CloneForSerialization assigns
 * on the clone, so they are used on a cloned instance.
 */
using Infragistics.Imaging;
using System;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class ImagePartManagerBase : PartManagerBase
    {
        protected ImagePartManagerBase()
        {
        }

        private const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image";

        private const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/image";

        public abstract string BaseExcelPartName { get; }
        public abstract string BasePowerPointPartName { get; }
        public abstract string BaseWordPartName { get; }

        public abstract ImageFormat GetFormat(string partFileName);

        /// <summary>
        /// Excel, Word and PowerPoint map to the subclass's base names; any other application gets
        /// null.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application)
        {
            switch (application)
            {
                case OfficeApplication.Excel:
                    return this.BaseExcelPartName;

                case OfficeApplication.Word:
                    return this.BaseWordPartName;

                case OfficeApplication.PowerPoint:
                    return this.BasePowerPointPartName;

                default:
                    return null;
            }
        }

        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            return ImagePartManagerBase.GetImageRelationshipType(conformance);
        }

        public sealed override bool IsNumbered
        {
            get { return true; }
        }

        /// <summary>
        /// The active part's URI string is passed to GetFormat, though the EMF, GIF, JPEG, PNG,
        /// TIFF and WMF managers ignore it and return a fixed format.
        /// </summary>
        public sealed override WorkItem<object> Load()
        {
            var format = this.GetFormat(this.DocumentManager.ActivePart.Uri.ToString());
            return WorkItem.FromResult<object>(new ImageData(format, this.PartStream));
        }

        /// <summary>
        /// Overrides the base default of true.
        /// </summary>
        public sealed override bool NumberedPartsConsiderExtensionWhenDeterminingUniqueness
        {
            get { return false; }
        }

        /// <summary>
        /// A null context or one that is not ImageData writes nothing. Either way null is returned
        /// instead of a work item, because any write has already happened synchronously.
        /// </summary>
        public sealed override WorkItem Save(object context)
        {
            var data = context as ImageData;
            if (data != null)
            {
                data.Save(this.PartStream);
            }

            return null;
        }

        /// <summary>
        /// Static, so the image relationship URI can be had without an instance. Unknown
        /// conformance values fall back to the transitional URI.
        /// </summary>
        public static string GetImageRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    return ImagePartManagerBase.RelationshipTypeValueTransitional;

                case ST_ConformanceClass.strict:
                    return ImagePartManagerBase.RelationshipTypeValueStrict;

                default:
                    return ImagePartManagerBase.RelationshipTypeValueTransitional;
            }
        }
    }
}
