using Infragistics.Imaging;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    /// <summary>
    /// Singleton part manager for GIF images; names and relationship type are resolved by the image
    /// base class.
    /// </summary>
    internal sealed class GifPartManager : ImagePartManagerBase
    {
        private GifPartManager() { }

        /// <summary>
        /// Shared prototype; per-part instances come from CloneForSerialization.
        /// </summary>
        public static readonly GifPartManager Instance = new GifPartManager();

        public const string ContentTypeValue = "image/gif";

        /// <summary>
        /// The base part name for Excel GIF parts.
        /// </summary>
        public const string BaseExcelPartNameValue = "/xl/media/image.gif";

        /// <summary>
        /// The base part name for PowerPoint GIF parts.
        /// </summary>
        public const string BasePowerPointPartNameValue = "/ppt/media/image.gif";

        /// <summary>
        /// The base part name for Word GIF parts.
        /// </summary>
        public const string BaseWordPartNameValue = "/word/media/image.gif";

        public override string BaseExcelPartName
        {
            get { return GifPartManager.BaseExcelPartNameValue; }
        }

        public override string BasePowerPointPartName
        {
            get { return GifPartManager.BasePowerPointPartNameValue; }
        }

        public override string BaseWordPartName
        {
            get { return GifPartManager.BaseWordPartNameValue; }
        }

        public sealed override string ContentType
        {
            get { return GifPartManager.ContentTypeValue; }
        }

        /// <summary>
        /// The part file name is ignored: a part routed here is always read as GIF.
        /// </summary>
        public override ImageFormat GetFormat(string partFileName)
        {
            return ImageFormat.Gif;
        }
    }
}
