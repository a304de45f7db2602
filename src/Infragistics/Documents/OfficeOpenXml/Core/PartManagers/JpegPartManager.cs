using Infragistics.Imaging;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    /// <summary>
    /// Singleton part manager for JPEG images; names and relationship type are resolved by the
    /// image base class.
    /// </summary>
    internal sealed class JpegPartManager : ImagePartManagerBase
    {
        private JpegPartManager() { }

        /// <summary>
        /// Shared prototype; per-part instances come from CloneForSerialization.
        /// </summary>
        public static readonly JpegPartManager Instance = new JpegPartManager();

        public const string ContentTypeValue = "image/jpeg";

        /// <summary>
        /// The base part name for Excel JPEG parts.
        /// </summary>
        public const string BaseExcelPartNameValue = "/xl/media/image.jpeg";

        /// <summary>
        /// The base part name for PowerPoint JPEG parts.
        /// </summary>
        public const string BasePowerPointPartNameValue = "/ppt/media/image.jpeg";

        /// <summary>
        /// The base part name for Word JPEG parts.
        /// </summary>
        public const string BaseWordPartNameValue = "/word/media/image.jpeg";

        public override string BaseExcelPartName
        {
            get { return JpegPartManager.BaseExcelPartNameValue; }
        }

        public override string BasePowerPointPartName
        {
            get { return JpegPartManager.BasePowerPointPartNameValue; }
        }

        public override string BaseWordPartName
        {
            get { return JpegPartManager.BaseWordPartNameValue; }
        }

        public sealed override string ContentType
        {
            get { return JpegPartManager.ContentTypeValue; }
        }

        /// <summary>
        /// The part file name is ignored: a part routed here is always read as JPEG.
        /// </summary>
        public override ImageFormat GetFormat(string partFileName)
        {
            return ImageFormat.Jpeg;
        }
    }
}
