using Infragistics.Imaging;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    /// <summary>
    /// Singleton part manager for WMF images; names and relationship type are resolved by the image
    /// base class.
    /// </summary>
    internal sealed class WmfPartManager : ImagePartManagerBase
    {
        private WmfPartManager() { }

        /// <summary>
        /// Shared prototype; per-part instances come from CloneForSerialization.
        /// </summary>
        public static readonly WmfPartManager Instance = new WmfPartManager();

        public const string ContentTypeValue = "image/x-wmf";

        /// <summary>
        /// The base part name for Excel WMF parts.
        /// </summary>
        public const string BaseExcelPartNameValue = "/xl/media/image.wmf";

        /// <summary>
        /// The base part name for PowerPoint WMF parts.
        /// </summary>
        public const string BasePowerPointPartNameValue = "/ppt/media/image.wmf";

        /// <summary>
        /// The base part name for Word WMF parts.
        /// </summary>
        public const string BaseWordPartNameValue = "/word/media/image.wmf";

        public override string BaseExcelPartName
        {
            get { return WmfPartManager.BaseExcelPartNameValue; }
        }

        public override string BasePowerPointPartName
        {
            get { return WmfPartManager.BasePowerPointPartNameValue; }
        }

        public override string BaseWordPartName
        {
            get { return WmfPartManager.BaseWordPartNameValue; }
        }

        public sealed override string ContentType
        {
            get { return WmfPartManager.ContentTypeValue; }
        }

        /// <summary>
        /// The part file name is ignored: a part routed here is always read as WMF.
        /// </summary>
        public override ImageFormat GetFormat(string partFileName)
        {
            return ImageFormat.Wmf;
        }
    }
}
