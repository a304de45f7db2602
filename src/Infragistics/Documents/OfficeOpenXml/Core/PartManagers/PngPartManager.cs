using Infragistics.Imaging;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    /// <summary>
    /// Singleton part manager for PNG images; names and relationship type are resolved by the image
    /// base class.
    /// </summary>
    internal sealed class PngPartManager : ImagePartManagerBase
    {
        private PngPartManager() { }

        /// <summary>
        /// Shared prototype; per-part instances come from CloneForSerialization.
        /// </summary>
        public static readonly PngPartManager Instance = new PngPartManager();

        public const string ContentTypeValue = "image/png";

        /// <summary>
        /// The base part name for Excel PNG parts.
        /// </summary>
        public const string BaseExcelPartNameValue = "/xl/media/image.png";

        /// <summary>
        /// The base part name for PowerPoint PNG parts.
        /// </summary>
        public const string BasePowerPointPartNameValue = "/ppt/media/image.png";

        /// <summary>
        /// The base part name for Word PNG parts.
        /// </summary>
        public const string BaseWordPartNameValue = "/word/media/image.png";

        public override string BaseExcelPartName
        {
            get { return PngPartManager.BaseExcelPartNameValue; }
        }

        public override string BasePowerPointPartName
        {
            get { return PngPartManager.BasePowerPointPartNameValue; }
        }

        public override string BaseWordPartName
        {
            get { return PngPartManager.BaseWordPartNameValue; }
        }

        public sealed override string ContentType
        {
            get { return PngPartManager.ContentTypeValue; }
        }

        /// <summary>
        /// The part file name is ignored: a part routed here is always read as PNG.
        /// </summary>
        public override ImageFormat GetFormat(string partFileName)
        {
            return ImageFormat.Png;
        }
    }
}
