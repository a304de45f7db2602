/*
 * Reads or writes an Excel workbook package through the workbook object model. Each instance is
 * built around either a load manager, which loads and passes the loader's theme fonts, or a save
 * manager, which saves with no fonts. Initialize registers the part manager prototypes and picks
 * up the workbook's extensibility caches. LoadCore adjusts the workbook format for strict
 * conformance before base loading. SaveCore chains the property parts, custom XML parts and the
 * workbook part as sequential work items. The image helpers map an image format to an image part
 * manager and create the part, yielding a Tuple of Uri and string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX
{
    /// <summary>
    /// Workbook document manager that registers the object model part managers and drives saving
    /// from the workbook down through its parts.
    /// </summary>
    internal class ObjectModelExcelDocumentManager : ExcelWorkbookDocumentManager
    {
        /// <summary>
        /// Maximum number of cells to process in one work item slice.
        /// </summary>
        public const int MaxCellCountPerSlice = 1000;

        /// <summary>
        /// Maximum number of strings to process in one work item slice.
        /// </summary>
        public const int MaxStringCountPerSlice = 1000;

        /// <summary>
        /// Only one of these two fields is assigned per instance, by whichever constructor ran; the
        /// other stays null.
        /// </summary>
        private readonly WorkbookLoadManagerExcel2007 _loadManager;
        private readonly WorkbookSaveManagerExcel2007 _saveManager;

        /// <summary>
        /// Loading constructor: passes isLoading as true along with the loader's major and minor
        /// theme fonts, and conformance defaults to null.
        /// </summary>
        public ObjectModelExcelDocumentManager(WorkbookLoadManagerExcel2007 loadManager, IPackageFactory packageFactory, Stream stream, ST_ConformanceClass? conformance = null)
            : base(loadManager.Workbook, loadManager.MajorFonts, loadManager.MinorFonts, packageFactory, stream, true, conformance)
        {
            _loadManager = loadManager;
        }

        /// <summary>
        /// Saving constructor: passes null for both font collections and isLoading as false;
        /// conformance must be supplied.
        /// </summary>
        public ObjectModelExcelDocumentManager(WorkbookSaveManagerExcel2007 saveManager, IPackageFactory packageFactory, Stream stream, ST_ConformanceClass? conformance)
            : base(saveManager.Workbook, null, null, packageFactory, stream, false, conformance)
        {
            _saveManager = saveManager;
        }

        /// <summary>
        /// Null on an instance built with the saving constructor.
        /// </summary>
        public WorkbookLoadManagerExcel2007 LoadManager
        {
            get
            {
                return _loadManager;
            }
        }

        /// <summary>
        /// Null on an instance built with the loading constructor, so members that call it, such as
        /// GetImageRelationshipForFormat, need an instance built for saving.
        /// </summary>
        public WorkbookSaveManagerExcel2007 SaveManager
        {
            get
            {
                return _saveManager;
            }
        }

        /// <summary>
        /// Not assigned anywhere in this class; it stays null until a caller sets it.
        /// </summary>
        public Excel2007ChartData Excel2007ChartData { get; set; }

        /// <summary>
        /// Not assigned anywhere in this class; it stays null until a caller sets it.
        /// </summary>
        public HashSet<string> ProcessedChartPartRelIds { get; set; }

        #region Overrides

        public override void Initialize()
        {
            // The base registrations run first, then this class adds its own prototypes.
            base.Initialize();

            // The two extensibility part managers are the only ones registered with false; every
            // other prototype here is registered with true.
            RegisterPartManagerPrototype(Office2007ExtensibilityPartManager.Instance, false);
            RegisterPartManagerPrototype(Office2010ExtensibilityPartManager.Instance, false);
            RegisterPartManagerPrototype(ObjectModelActiveXBinaryPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelActiveXPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelCalcChainPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelChartPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelChartExPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelChartColorStylePartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelChartsheetPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelChartStylePartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelChartUserShapePartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelCommentsPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelConnectionsPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelCorePropertiesPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelCtrlPropPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelCustomXmlItemPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelCustomXmlItemPropsPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelDrawingPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelExtendedPropertiesPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelExternalLinkPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelMacroEnabledTemplatePartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelMacroEnabledWorkbookPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelPivotCacheDefinitionPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelPivotCacheRecordsPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelPivotTablePartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelPrinterSettingsPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelSharedStringsPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelSlicerCachePartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelSlicerPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelStylesPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelTablePartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelTemplatePartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelThemePartManager.DocumentInstance, true);
            RegisterPartManagerPrototype(ObjectModelVmlDrawingPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelWorkbookPartManager.Instance, true);
            RegisterPartManagerPrototype(ObjectModelWorksheetPartManager.Instance, true);

            // The VBA project part manager is registered only when conformance is not strict.
            if (this.Conformance != ST_ConformanceClass.strict)
                RegisterPartManagerPrototype(ObjectModelVbaProjectPartManager.Instance, true);

            // Copied after registration so the extensibility caches held by the workbook back this
            // manager's extensibility properties.
            this.Office2007Extensibility = this.Workbook.Office2007ExtensibilityCache;
            this.Office2010Extensibility = this.Workbook.Office2010ExtensibilityCache;
        }

        protected override WorkItem LoadCore()
        {
            var workbook = this.Workbook;
            // Only an Excel2007 workbook read under strict conformance is switched, to
            // StrictOpenXml; every other format is left unchanged. This happens before
            // base.LoadCore so the format is already set when loading begins.
            if (workbook.CurrentFormat == WorkbookFormat.Excel2007 && this.Conformance == ST_ConformanceClass.strict)
                workbook.SetCurrentFormatInternal(WorkbookFormat.StrictOpenXml);

            return base.LoadCore();
        }

        protected override WorkItem SaveCore()
        {
            // Each Then step starts only after the previous work item completes, so the order is
            // extended properties, core properties, custom XML parts, then the workbook part.
            return CreatePart(ObjectModelExtendedPropertiesPartManager.Instance, null, null)
                .Then(() => CreatePart(ObjectModelCorePropertiesPartManager.Instance, null, null))
                .Then(() => SaveCustomXmlParts())
                .Then(() => CreateWorkbookPart());
        }

        public WorkItem<Tuple<Uri, string>> CreateImagePart(Image image, ImageFormat preferredFormat, string preferredRelationshipId = null)
        {
            Guid formatGuid;
            // Any exception raised while reading RawFormat or the format Guid is rethrown as an
            // InvalidOperationException carrying the disposed-image message, with the original as
            // its inner exception.
            try
            {
                if (preferredFormat == null)
                    preferredFormat = image.RawFormat;

                formatGuid = preferredFormat.Guid;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_ImageDisposed"), ex);
            }

            // Bmp and MemoryBmp both set isBitmap, and isPng includes isBitmap, so bitmaps take
            // the PNG branch. Example: a MemoryBmp image with a null preferredFormat gives
            // isBitmap true, then isPng true, so PngPartManager is chosen.
            bool isBitmap = formatGuid == System.Drawing.Imaging.ImageFormat.Bmp.Guid || formatGuid == System.Drawing.Imaging.ImageFormat.MemoryBmp.Guid;
            bool isPng = isBitmap || formatGuid == System.Drawing.Imaging.ImageFormat.Png.Guid;

            ImagePartManagerBase partManager;
            if (isPng)
            {
                partManager = PngPartManager.Instance;
                // The format is replaced so that SaveImage below encodes the bitmap as PNG,
                // matching the chosen part manager.
                preferredFormat = System.Drawing.Imaging.ImageFormat.Png;
                formatGuid = preferredFormat.Guid;
            }
            else if (formatGuid == System.Drawing.Imaging.ImageFormat.Jpeg.Guid)
            {
                partManager = JpegPartManager.Instance;
            }
            else if (formatGuid == System.Drawing.Imaging.ImageFormat.Gif.Guid)
            {
                partManager = GifPartManager.Instance;
            }
            else if (formatGuid == System.Drawing.Imaging.ImageFormat.Tiff.Guid)
            {
                partManager = TiffPartManager.Instance;
            }
            else if (formatGuid == System.Drawing.Imaging.ImageFormat.Emf.Guid)
            {
                partManager = EmfPartManager.Instance;
            }
            else if (formatGuid == System.Drawing.Imaging.ImageFormat.Wmf.Guid)
            {
                partManager = WmfPartManager.Instance;
            }
            else if (isBitmap)
            {
                partManager = BmpPartManager.BmpInstance;
            }
            else
            {
                // Any other format falls back to the PNG part manager.
                partManager = PngPartManager.Instance;
            }

            ImageData imageData;
            using (var stream = new MemoryStream())
            {
                // The image is encoded in memory in preferredFormat. The ImageData takes its
                // format from the part manager's base part name, and its bytes from the stream.
                Utilities.SaveImage(image, preferredFormat, stream);

                imageData = new ImageData(partManager.GetFormat(partManager.BaseExcelPartName), stream.ToArray());
            }

            // preferredRelationshipId may be null.
            return CreatePart(partManager, imageData, preferredRelationshipId);
        }

        /// <summary>
        /// Writes the background picture of a worksheet as an image part of the worksheet part (in the preferred
        /// format, else the worksheet's) and keeps the relationship id in the worksheet's serialization cache, where
        /// the picture element reads it.
        /// </summary>
        public WorkItem GetImageRelationshipForFormat(Image image, ImageFormat preferredFormat, SheetRelationships relationships, Worksheet worksheet)
        {
            WorksheetSerializationCache cache = this.SaveManager.GetSerializationCache(worksheet);

            // A null preferredFormat falls back to the worksheet's PreferredImageBackgroundFormat.
            // If that is null as well, CreateImagePart uses the image's RawFormat. Item2 of the
            // resulting tuple is stored once the part is created.
            return this.CreateImagePart(image, preferredFormat ?? worksheet.PreferredImageBackgroundFormat)
                .Then(t => { cache.ImageBackgroundId = t.GetResult().Item2; });
        }

        /// <summary>
        /// The relationship type of an external hyperlink target (ECMA-376 Part 1, 15.3), in the conformance of the
        /// document.
        /// </summary>
        public string GetHyperlinkRelationshipType()
        {
            return this.Conformance == ST_ConformanceClass.strict
                ? "http://purl.oclc.org/ooxml/officeDocument/relationships/hyperlink"
                : "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink";
        }

        public WorkItem<Tuple<Uri, string>> CreateImagePart(ImageData imageData, string preferredRelationshipId = null)
        {
            // Matches the Guids from Infragistics.Imaging rather than System.Drawing and does no
            // re-encoding: the bytes in imageData go to the part as given. Dib gets its own part
            // manager instance, separate from Bmp, and an unknown Guid falls back to the PNG part
            // manager.
            var formatGuid = imageData.Format.Guid;
            ImagePartManagerBase partManager;
            if (formatGuid == Infragistics.Imaging.ImageFormat.PngGuid)
            {
                partManager = PngPartManager.Instance;
            }
            else if (formatGuid == Infragistics.Imaging.ImageFormat.BmpGuid)
            {
                partManager = BmpPartManager.BmpInstance;
            }
            else if (formatGuid == Infragistics.Imaging.ImageFormat.DibGuid)
            {
                partManager = BmpPartManager.DibInstance;
            }
            else if (formatGuid == Infragistics.Imaging.ImageFormat.JpegGuid)
            {
                partManager = JpegPartManager.Instance;
            }
            else if (formatGuid == Infragistics.Imaging.ImageFormat.GifGuid)
            {
                partManager = GifPartManager.Instance;
            }
            else if (formatGuid == Infragistics.Imaging.ImageFormat.TiffGuid)
            {
                partManager = TiffPartManager.Instance;
            }
            else if (formatGuid == Infragistics.Imaging.ImageFormat.EmfGuid)
            {
                partManager = EmfPartManager.Instance;
            }
            else if (formatGuid == Infragistics.Imaging.ImageFormat.WmfGuid)
            {
                partManager = WmfPartManager.Instance;
            }
            else
            {
                partManager = PngPartManager.Instance;
            }

            return CreatePart(partManager, imageData, preferredRelationshipId);
        }

        public string GetImageRelationshipType()
        {
            // The relationship type depends on the document's conformance.
            return ImagePartManagerBase.GetImageRelationshipType(this.Conformance);
        }

        internal DeserializedChartInfo GetDeserializedChartInfo()
        {
            // Built from the chart deserialization cache held on the workbook.
            return DeserializedChartInfo.FromChartStylePartCache(this.Workbook.ChartDeserializationCache);
        }
        #endregion // Overrides

        #region Methods

        private WorkItem CreateWorkbookPart()
        {
            // The manager is null for any format GetWorkbookPartManager does not list, and in that
            // case no workbook part is created.
            var partManager = this.GetWorkbookPartManager();
            return Async.If(partManager != null, () => this.CreatePart(partManager, null, null), null);
        }

        private ObjectModelWorkbookPartManagerBase GetWorkbookPartManager()
        {
            var format = this.Workbook.CurrentFormat;
            switch (format)
            {
                // Excel2007 and StrictOpenXml share the same workbook part manager; any format not
                // listed falls to default and returns null.
                case WorkbookFormat.Excel2007:
                case WorkbookFormat.StrictOpenXml:
                    return ObjectModelWorkbookPartManager.Instance;
                case WorkbookFormat.Excel2007MacroEnabled:
                    return ObjectModelMacroEnabledWorkbookPartManager.Instance;
                case WorkbookFormat.Excel2007MacroEnabledTemplate:
                    return ObjectModelMacroEnabledTemplatePartManager.Instance;
                case WorkbookFormat.Excel2007Template:
                    return ObjectModelTemplatePartManager.Instance;
                default:
                    break;
            }

            return null;
        }

        private WorkItem SaveCustomXmlParts()
        {
            var customXmlPropertiesParts = this.Workbook.CustomXmlPropertiesParts;
            // If either collection is null, no custom XML parts are written and null is returned
            // in place of a work item.
            if (customXmlPropertiesParts == null)
                return null;

            var customXmlParts = this.Workbook.CustomXmlParts;
            if (customXmlParts == null)
                return null;

            // The parts and their property parts are paired by index, so entries beyond the
            // shorter list are skipped. Example: 3 custom XML parts and 2 property parts give a
            // count of 2, so only indices 0 and 1 are written.
            int count = Math.Min(customXmlPropertiesParts.Count, customXmlParts.Count);

            // Indices run from 0 up to but not including count, one step at a time. Each index
            // creates one custom XML item part whose data is the pair of that part and its
            // property part.
            return Async.For(0, count, 1, (i) => this.CreatePart(ObjectModelCustomXmlItemPartManager.Instance, Tuple.Create(customXmlParts[i], customXmlPropertiesParts[i]), null));
        }
        #endregion // Methods
    }
}
