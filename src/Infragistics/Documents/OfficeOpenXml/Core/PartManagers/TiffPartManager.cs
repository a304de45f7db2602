using Infragistics.Imaging;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    /// <summary>
    /// Singleton part manager for TIFF images; names and relationship type are resolved by the
    /// image base class.
    /// </summary>
    internal sealed class TiffPartManager : ImagePartManagerBase
    {
        private TiffPartManager() { }

        /// <summary>
        /// Shared prototype; per-part instances come from CloneForSerialization.
        /// </summary>
        public static readonly TiffPartManager Instance = new TiffPartManager();

        public const string ContentTypeValue = "image/tiff";

        /// <summary>
        /// The base part name for Excel TIFF parts.
        /// </summary>
        public const string BaseExcelPartNameValue = "/xl/media/image.tiff";

        /// <summary>
        /// The base part name for PowerPoint TIFF parts.
        /// </summary>
        public const string BasePowerPointPartNameValue = "/ppt/media/image.tiff";

        /// <summary>
        /// The base part name for Word TIFF parts.
        /// </summary>
        public const string BaseWordPartNameValue = "/word/media/image.tiff";

        public override string BaseExcelPartName
        {
            get { return TiffPartManager.BaseExcelPartNameValue; }
        }

        public override string BasePowerPointPartName
        {
            get { return TiffPartManager.BasePowerPointPartNameValue; }
        }

        public override string BaseWordPartName
        {
            get { return TiffPartManager.BaseWordPartNameValue; }
        }

        public sealed override string ContentType
        {
            get { return TiffPartManager.ContentTypeValue; }
        }

        /// <summary>
        /// The part file name is ignored: a part routed here is always read as TIFF.
        /// </summary>
        public override ImageFormat GetFormat(string partFileName)
        {
            return ImageFormat.Tiff;
        }
    }
}
