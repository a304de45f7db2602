using Infragistics.Imaging;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    /// <summary>
    /// Singleton part manager for EMF images; every part-name choice and the relationship type come
    /// from the image base class, so this type only fixes paths, content type and format.
    /// </summary>
    internal sealed class EmfPartManager : ImagePartManagerBase
    {
        private EmfPartManager() { }

        /// <summary>
        /// Shared prototype; per-part instances come from CloneForSerialization, so this instance
        /// itself holds no document manager or stream.
        /// </summary>
        public static readonly EmfPartManager Instance = new EmfPartManager();

        public const string ContentTypeValue = "image/x-emf";

        /// <summary>
        /// The base part name for Excel EMF parts.
        /// </summary>
        public const string BaseExcelPartNameValue = "/xl/media/image.emf";

        /// <summary>
        /// The base part name for PowerPoint EMF parts.
        /// </summary>
        public const string BasePowerPointPartNameValue = "/ppt/media/image.emf";

        /// <summary>
        /// The base part name for Word EMF parts.
        /// </summary>
        public const string BaseWordPartNameValue = "/word/media/image.emf";

        public override string BaseExcelPartName
        {
            get { return EmfPartManager.BaseExcelPartNameValue; }
        }

        public override string BasePowerPointPartName
        {
            get { return EmfPartManager.BasePowerPointPartNameValue; }
        }

        public override string BaseWordPartName
        {
            get { return EmfPartManager.BaseWordPartNameValue; }
        }

        public sealed override string ContentType
        {
            get { return EmfPartManager.ContentTypeValue; }
        }

        /// <summary>
        /// The part file name is ignored: a part routed here is always read as EMF whatever its
        /// extension.
        /// </summary>
        public override ImageFormat GetFormat(string partFileName)
        {
            return ImageFormat.Emf;
        }
    }
}
