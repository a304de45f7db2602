/*
 * Saves a Workbook in the Office Open XML (xlsx) package format. The static constructor registers
 * SaveXLSXFile as the workbook's xlsx save function and supplies a default package factory.
 * SaveXLSXFile encrypts the output when the workbook has an open password, then creates a save
 * manager inside Async.Using so it is disposed once the save work completes. InitializeCellFormats
 * builds the shared style tables (fills, borders, style xfs, cell xfs, number formats) and the
 * index maps that GetCellFormatIndex and GetStyleFormatIndex read back. The document manager built
 * in the constructor does the writing through SaveCore, and it reads the tables through the
 * properties that forward to WorkbookSerializationDataExcel2007.
 */
using System;
using Infragistics.Documents.Core;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Workbook = Infragistics.Documents.Excel.Workbook;
using Worksheet = Infragistics.Documents.Excel.Worksheet;
using Infragistics.Documents.Excel;
using Drawing = System.Drawing;
using Drawing2D = System.Drawing.Drawing2D;
using Infragistics.Documents.Excel.FormulaUtilities;
using ST_CellType = Infragistics.Documents.OfficeOpenXml.Excel.ST_CellType;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Path = System.IO.Path;

namespace Infragistics.Documents.Excel.Serialization
{
    internal class WorkbookSaveManagerExcel2007 : WorkbookSaveManager
    {
        #region Static Constructor

        /// <summary>
        /// Runs before the type is first used. The save function is always overwritten, but the
        /// package factory is set only when none is registered yet, so a factory assigned earlier
        /// is kept.
        /// </summary>
        static WorkbookSaveManagerExcel2007()
        {
            Workbook._SaveXLSXFunc = WorkbookSaveManagerExcel2007.SaveXLSXFile;
            WorkbookOptionsBase._CreatePackageFactoryFunc = WorkbookOptionsBase._CreatePackageFactoryFunc ?? new Func<Infragistics.Documents.Core.Packaging.IPackageFactory>(WorkbookSaveManagerExcel2007.CreatePackageFactory);
        }
        #endregion // Static Constructor

        #region Constructor

        /// <summary>
        /// The conformance class is passed to the document manager; SaveXLSXFileHelper chooses
        /// strict or transitional from the workbook's current format.
        /// </summary>
        public WorkbookSaveManagerExcel2007(Workbook workbook, Stream stream, WorkbookSaveOptions saveOptions, Infragistics.Documents.OfficeOpenXml.Core.ST_ConformanceClass conformance)
            : base(workbook, Utilities.GetFileName(stream), saveOptions)
        {
            this._cellFormatXfIds = new Dictionary<WorksheetCellFormatData, ushort>();
            // Index 0 is taken by the workbook itself, so InitReferences numbers external
            // workbooks from 1.
            this._externalReferences = new Dictionary<WorkbookReferenceBase, int>() { { workbook.CurrentWorkbookReference, 0 } };
            this._imagesSavedInPackage = new Dictionary<System.Drawing.Image, Uri>();
            this._numberFormats = new List<SerializationNumberFormatInfo>();
            this._sharedGroupIndexes = new Dictionary<object, uint>();

            // The document manager is given this save manager and the target stream, and it owns
            // the zip package that is written.
            this._commonData = new WorkbookSerializationDataExcel2007(new Excel2007.XLSX.ObjectModelExcelDocumentManager(this, saveOptions.PackageFactoryResolved, stream, conformance));
        }
        #endregion // Constructor	

        #region Base class overrides

        #region Dispose
        /// <summary>
        /// The document manager is disposed only on an explicit Dispose, which Async.Using in
        /// SaveXLSXFileHelper triggers once the save work finishes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ((IDisposable)this.DocumentManager).Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion Dispose

        #region GetCellFormatIndex

        /// <summary>
        /// Reads the CellXfs position that AddFormat recorded. A format that was never registered,
        /// including any style format, is not an error: TryGetValue leaves result at 0, the first
        /// CellXfs entry.
        /// </summary>
        public override ushort GetCellFormatIndex(WorksheetCellFormatData cellFormat)
        {
            ushort result;

            this._cellFormatXfIds.TryGetValue(cellFormat, out result);

            return result;
        }
        #endregion GetCellFormatIndex

        #region GetStyleFormatIndex

        /// <summary>
        /// A style missing from StyleFormatXfIds returns 0. Because InitializeCellFormats adds the
        /// normal style before any other, position 0 in CellStyleXfs is the normal style's format.
        /// </summary>
        public override ushort GetStyleFormatIndex(WorkbookStyle style)
        {
            ushort result;

            this.StyleFormatXfIds.TryGetValue(style, out result);

            return result;
        }
        #endregion GetStyleFormatIndex

        #region InitializeCellFormats
        /// <summary>
        /// The order of steps fixes every index in the style tables. Fills 0 and 1 are reserved for
        /// the none and gray 12% patterns, and border 0 is the border of an empty style format.
        /// Styles must be added before cell formats: AddFormat looks up a cell format's style
        /// through GetStyleFormatIndex, and a style not yet added would resolve to 0.
        /// </summary>
        public override void InitializeCellFormats()
        {
            Dictionary<FillInfo, int> sharedFillInfos = new Dictionary<FillInfo, int>();
            Dictionary<BorderInfo, int> sharedBorderInfos = new Dictionary<BorderInfo, int>();

            // need to add an empty fill first, regardless of whether one is used, because excel
            // expects it to be at position 0.
            this.AddFill(new FillInfo()
            {
                PatternFill = new PatternFillInfo()
                {
                    PatternStyle = FillPatternStyle.None,
                },
            }, sharedFillInfos);

            // also need to add a gray fill for the same reason as above.

            this.AddFill(new FillInfo()
            {
                PatternFill = new PatternFillInfo()
                {
                    PatternStyle = FillPatternStyle.Gray12percent,
                },
            }, sharedFillInfos);


            // also need to add a border info 

            this.AddBorder(BorderInfo.CreateBorderInfo(this, new WorksheetCellFormatData(null, WorksheetCellFormatType.StyleFormat)), sharedBorderInfos);


            // here we must add normal style first, because excel
            // expects it to be at position 1 in CellStyles, and then 0 in CellStyleXfs.

            WorkbookStyle normalStyle = this.Workbook.Styles.NormalStyle;

            // Because CellStyleXfs is still empty here, AddStyle records 0 as the normal style's
            // xf index.
            this.AddStyle(normalStyle, sharedFillInfos, sharedBorderInfos);
            this.CellStyles.Add(new StyleInfo(this, normalStyle));

            // The normal style is skipped because it was already added, and styles whose
            // ShouldSaveIn2007 is false are left out of the file.
            foreach (WorkbookStyle style in this.Workbook.Styles)
            {
                if (style != normalStyle && style.ShouldSaveIn2007)
                {
                    this.AddStyle(style, sharedFillInfos, sharedBorderInfos);
                    this.CellStyles.Add(new StyleInfo(this, style));
                }
            }

            // we should also save the hidden built-in styles in the file, in case thay are required
            // at a later time by excel:
            foreach (WorkbookBuiltInStyle style in this.Workbook.Styles.GetHiddenBuiltInStyles())
            {
                // The normal style is skipped here too, so it does not get a second CellStyles
                // entry or a second xf.
                if (style != normalStyle)
                {
                    this.AddStyle(style, sharedFillInfos, sharedBorderInfos);
                    this.CellStyles.Add(new StyleInfo(this, style));
                }
            }


            WorksheetCellFormatCollection cellFormats = this.Workbook.CellFormats;

            // need to add the default format first.
            this.AddFormat(cellFormats.DefaultElement, sharedFillInfos, sharedBorderInfos);

            // The default element is skipped because it was added above. Adding it again would
            // throw, since _cellFormatXfIds.Add rejects a duplicate key.
            foreach (WorksheetCellFormatData cellFormat in cellFormats)
            {
                if ((cellFormat != cellFormats.DefaultElement))
                {
                    this.AddFormat(cellFormat, sharedFillInfos, sharedBorderInfos);
                }
            }

            // If we have Number Formats we need to add any that are not natively supported.
            if (this.Workbook.HasFormats)
                foreach (int formatKey in this.Workbook.Formats.GetCustomFormatIndices())
                    this.NumberFormats.Add(new SerializationNumberFormatInfo() { FormatId = (uint)formatKey, FormatCode = this.Workbook.Formats.GetFormatForSave(formatKey) });
        }
        #endregion InitializeCellFormats

        #region InitReferences
        /// <summary>
        /// After the base initialization, external workbooks are numbered in the enumeration order
        /// of ExternalWorkbooks.Values: with two external workbooks, the first gets 1 and the
        /// second gets 2. Formulas refer to them by these numbers through GetSerializableFormula.
        /// </summary>
        public override void InitReferences()
        {
            base.InitReferences();

            if (this.Workbook.ExternalWorkbooks != null)
            {
                // external workbook series at 0 reserved for self reference
                int index = 1;
                foreach (WorkbookReferenceBase reference in this.Workbook.ExternalWorkbooks.Values)
                {
                    // Dictionary.Add throws if the same reference is already a key, for example
                    // the current workbook at index 0.
                    this.ExternalReferences.Add(reference, index++);
                }
            }
        }
        #endregion InitReferences

        #region OnlyAssignShapeIdsToCommentShapes
        protected override bool OnlyAssignShapeIdsToCommentShapes
        {
            get
            {
                return true;
            }
        }
        #endregion OnlyAssignShapeIdsToCommentShapes

        #region PrepareShapeForSerialization
        /// <summary>
        /// The shape is passed by ref, and this override may replace it with null. Charts are left
        /// as the base method prepared them. An unknown shape is nulled when it carries both 2007
        /// shape data and control data, or when it has no 2007 graphical object content. Every
        /// other shape is left unchanged.
        /// </summary>
        protected override void PrepareShapeForSerialization(ref WorksheetShape shape)
        {
            base.PrepareShapeForSerialization(ref shape);

            WorksheetChart chart = shape as WorksheetChart;
            if (null != chart)
            {
                return;
            }

            UnknownShape unknownShape = shape as UnknownShape;
            if (null != unknownShape)
            {
                if (unknownShape.ShapeData2007 != null && unknownShape.ControlData2007 != null)
                {
                    shape = null;
                    return;
                }

                if (unknownShape.Excel2007GraphicalObjectContent == null)
                {
                    shape = null;
                    return;
                }
            }
        }
        #endregion PrepareShapeForSerialization

        #region SaveCore
        /// <summary>
        /// The save runs asynchronously; the returned work item completes when the document manager
        /// has written the package.
        /// </summary>
        protected override WorkItem SaveCore()
        {
            return this.DocumentManager.Save();
        }
        #endregion SaveCore
        #endregion // Base class overrides

        #region Methods

        #region Private Methods

        #region AddBorder
        /// <summary>
        /// Removes duplicate borders by using the dictionary key comparison. The first border added
        /// gets 0, an equal border later returns 0 again, and the next distinct one gets 1. The
        /// returned index is the border's position in Borders.
        /// </summary>
        private int AddBorder(BorderInfo borderInfo, Dictionary<BorderInfo, int> sharedBorderInfos)
        {
            int result;
            if (sharedBorderInfos.TryGetValue(borderInfo, out result))
                return result;

            result = this.Borders.Count;

            sharedBorderInfos[borderInfo] = result;

            this.Borders.Add(borderInfo);
            return result;
        }
        #endregion // AddBorder

        #region AddFill

        /// <summary>
        /// Works the same way as AddBorder for fills. The two fills added first in
        /// InitializeCellFormats take positions 0 and 1, so later fills start at 2.
        /// </summary>
        private int AddFill(FillInfo fillInfo, Dictionary<FillInfo, int> sharedFillInfos)
        {
            int result;
            if (sharedFillInfos.TryGetValue(fillInfo, out result))
                return result;

            result = this.Fills.Count;

            sharedFillInfos[fillInfo] = result;

            this.Fills.Add(fillInfo);
            return result;
        }
        #endregion // AddFill

        #region AddFormat
        /// <summary>
        /// AddFont runs before the font's SaveIndex is read for FontId. Style formats go only to
        /// CellStyleXfs and get no entry in _cellFormatXfIds. Every other format goes to CellXfs,
        /// and its position is recorded for GetCellFormatIndex. A cell format with a style is
        /// linked to that style's xf; one without a style keeps FormatInfo's default CellStyleXfId.
        /// </summary>
        private void AddFormat(WorksheetCellFormatData format, Dictionary<FillInfo, int> sharedFillInfos, Dictionary<BorderInfo, int> sharedBorderInfos)
        {
            this.AddFont(format.FontInternal, format);

            FormatInfo formatInfo = new FormatInfo()
            {
                FillId = (uint)this.AddFill(FillInfo.CreateFillInfo(this, format), sharedFillInfos),
                BorderId = (uint)this.AddBorder(BorderInfo.CreateBorderInfo(this, format), sharedBorderInfos),
                FormatOptions = format.FormatOptions,
                Alignment = AlignmentInfo.CreateAlignmentInfo(format),
                FontId = format.FontInternal.SaveIndex.Value,
                Protection = ProtectionInfo.CreateProtectionInfo(format),
                NumFmtId = (uint)format.FormatStringIndexResolved
            };

            if (format.Type == WorksheetCellFormatType.StyleFormat)
            {
                this.CellStyleXfs.Add(formatInfo);
            }
            else
            {
                if (format.Style != null)
                {
                    formatInfo.CellStyleXfId = this.GetStyleFormatIndex(format.Style);
                }

                // The recorded index is Count taken before the Add, so it equals the position of
                // the entry appended next.
                this._cellFormatXfIds.Add(format, (ushort)this.CellXfs.Count);
                this.CellXfs.Add(formatInfo);
            }
        }
        #endregion AddFormat

        #region AddStyle
        /// <summary>
        /// The index is taken before AddFormat appends, so it matches the style's entry only when
        /// StyleFormatInternal has the StyleFormat type; any other type would be appended to
        /// CellXfs instead.
        /// </summary>
        private void AddStyle(WorkbookStyle style, Dictionary<FillInfo, int> sharedFillInfos, Dictionary<BorderInfo, int> sharedBorderInfos)
        {
            this.StyleFormatXfIds.Add(style, (ushort)this.CellStyleXfs.Count);
            this.AddFormat(style.StyleFormatInternal, sharedFillInfos, sharedBorderInfos);
        }
        #endregion AddStyle
        #endregion // Private Methods

        #region Internal Methods

        #region CreatePackageFactory
        /// <summary>
        /// This is the default factory used when no other factory was registered before the static
        /// constructor ran.
        /// </summary>
        static Documents.Core.Packaging.IPackageFactory CreatePackageFactory()
        {
            return new Infragistics.Documents.Core.Packaging.PackageFactory();
        }
        #endregion // CreatePackageFactory

        #region InitializeConditionalFormatting
        /// <summary>
        /// Create may return null, and then nothing is recorded for the worksheet. The dictionary
        /// is created only when some worksheet needs it, so it stays null when no worksheet has
        /// conditional formatting. Adding the same worksheet twice throws. InitializeDxfs registers
        /// the formats of the worksheet's conditional formats with this save manager.
        /// </summary>
        protected override void InitializeConditionalFormatting(Worksheet worksheet)
        {
            ConditionalFormattingSerializer cfSerializer = ConditionalFormattingSerializer.Create(worksheet);
            if (cfSerializer != null)
            {
                if (this._cfSerializers == null)
                    this._cfSerializers = new Dictionary<Worksheet, ConditionalFormattingSerializer>();

                this._cfSerializers.Add(worksheet, cfSerializer);
                cfSerializer.InitializeDxfs(this, worksheet.ConditionalFormats);
            }
        }
        #endregion InitializeConditionalFormatting

        #region InitializeSparklineGroups
        /// <summary>
        /// A serializer is created only for worksheets with at least one sparkline group. The
        /// dictionary stays null when no worksheet has one.
        /// </summary>
        protected override void InitializeSparklineGroups(Worksheet worksheet)
        {
            if (worksheet.SparklineGroups.Count > 0)
            {
                if (this._sparklineSerializers == null)
                    this._sparklineSerializers = new Dictionary<Worksheet, SparklinesSerializer>();

                this._sparklineSerializers.Add(worksheet, new SparklinesSerializer(worksheet));
            }
        }
        #endregion //InitializeSparklineGroups

        #region GetCellValueInfo
        /// <summary>
        /// Maps a cell value to its xlsx cell type and text, checking in this order: null-resolved,
        /// shared string index, numeric, bool, error, anything else. Examples: null-resolved gives
        /// n with null text; a StringElementIndex whose table index is 5 gives s and "5"; 3.5 gives
        /// n and "3.5"; true gives b and "1"; an ErrorValue gives e and its ToString; any other
        /// value gives str and its ToString.
        /// </summary>
        public static void GetCellValueInfo(object cellValue, out ST_CellType cellType, out string valueToWrite)
        {
            if (Utilities.IsNullResolved(cellValue))
            {
                cellType = ST_CellType.n;
                valueToWrite = null;
                return;
            }

            StringElementIndex index = cellValue as StringElementIndex;

            if (null != index)
            {
                cellType = ST_CellType.s;
                valueToWrite = index.IndexInSharedStringTable.ToString();
            }
            else if (Utilities.IsNumericType(cellValue))
            {
                cellType = ST_CellType.n;
                // If the numeric value cannot be converted to double, the text falls back to the
                // value's ToString.
                try
                {
                    double value = System.Convert.ToDouble(cellValue);

                    valueToWrite = value.ToString(Workbook.InvariantFormatProvider);
                }
                catch (InvalidCastException)
                {
                    valueToWrite = cellValue.ToString();
                }
            }
            else if (cellValue is bool)
            {
                cellType = ST_CellType.b;

                // Convert.ToInt32 on a bool gives 1 for true and 0 for false.
                int value = System.Convert.ToInt32(cellValue);
                valueToWrite = value.ToString();
            }
            else
            {
                if (cellValue is ErrorValue)
                    cellType = ST_CellType.e;
                else
                    cellType = ST_CellType.str;

                valueToWrite = cellValue.ToString();
            }
        }
        #endregion GetCellValueInfo

        #region GetLocalizedDisplayUnitDisplayString
        /// <summary>
        /// On the first call, the localized resource string is parsed into a cache as
        /// comma-separated name:display pairs. Names are matched to DisplayUnit case-insensitively
        /// and both halves are trimmed, so " x : y " maps x to "y". A pair that splits into a
        /// number of parts other than two is skipped, which includes a display text containing a
        /// colon. Unparseable names are also skipped. When a name repeats, the first entry wins. A
        /// unit with no entry returns null.
        /// </summary>
        public string GetLocalizedDisplayUnitDisplayString(Infragistics.Documents.Excel.Charts.DisplayUnit value)
        {
            string result = null;

            if (_localizedDisplayUnits == null)
            {
                _localizedDisplayUnits = new Dictionary<Infragistics.Documents.Excel.Charts.DisplayUnit, string>();
                string locStr = Utilities.GetString("LD_Chart_AxisDisplayUnits");

                string[] pairs = locStr.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string currentPairStr in pairs)
                {
                    string[] pair = currentPairStr.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                    if (pair.Length == 2)
                    {
                        string name = pair[0].Trim();
                        string displayStr = pair[1].Trim();

                        Infragistics.Documents.Excel.Charts.DisplayUnit parsedValue;
                        if (Enum.TryParse(name, true, out parsedValue))
                        {
                            string existingValue;
                            if (!_localizedDisplayUnits.TryGetValue(parsedValue, out existingValue))
                                _localizedDisplayUnits.Add(parsedValue, displayStr);
                        }
                    }
                }
            }

            if (!_localizedDisplayUnits.TryGetValue(value, out result))
                return null;

            return result;
        }
        #endregion // GetLocalizedDisplayUnitDisplayString

        #region GetSerializableFormula
        /// <summary>
        /// Returns null for a null formula. References to other workbooks are written using the
        /// indices in ExternalReferences. A generator run that does not complete yields an empty
        /// string rather than null.
        /// </summary>
        public string GetSerializableFormula(Formula formula)
        {
            if (formula == null)
                return null;

            GetFormulaStringInfo getFormulaStringInfo = new GetFormulaStringInfo(this.ExternalReferences, true);

            XLSXFormulaStringGenerator generator = XLSXFormulaStringGenerator.Initialize(formula, getFormulaStringInfo);
            EvaluationResult<string> result = generator.Evaluate();

            if (!result.Completed)
                return string.Empty;

            return result.Result;
        }
        #endregion GetSerializableFormula

        #region GetSharedGroupIndex
        /// <summary>
        /// The first time a SharedGroupKey is seen, wasFirst is true, the shared region is
        /// computed, and the next sequential index is assigned. Later calls with the same key
        /// return that index, with wasFirst false and a null region. Keys A, B, A give 0 (first), 1
        /// (first), 0 (not first).
        /// </summary>
        public uint GetSharedGroupIndex(Worksheet worksheet, Formula formula, out bool wasFirst, out WorksheetRegion sharedGroupRegion)
        {
            sharedGroupRegion = null;

            wasFirst = false;
            object key = formula.SharedGroupKey;
            uint result;

            if (!this._sharedGroupIndexes.TryGetValue(key, out result))
            {
                wasFirst = true;
                sharedGroupRegion = worksheet.GetSharedFormulaRegion(formula);
                this._sharedGroupIndexes[key] = result = this._nextSharedGroupIndex++;
            }

            return result;
        }
        #endregion GetSharedGroupIndex

        #region SaveAllImages
        /// <summary>
        /// Walks the shapes and recurses into groups. Each Image is written to the package at most
        /// once per save: a repeat reuses the recorded part and only creates a relationship when
        /// imageRelationshipIds has no id for the image yet. Shapes that are not images, or that
        /// have no image, are skipped. Each image processed ends up in imageRelationshipIds.
        /// </summary>
        public Documents.Core.WorkItem SaveAllImages(WorksheetShapeCollection shapes, Dictionary<System.Drawing.Image, string> imageRelationshipIds)
        {
            return Documents.Core.Async.ForEach(shapes, shape =>
            {
                WorksheetShapeGroupBase group = shape as WorksheetShapeGroupBase;

                return Documents.Core.Async.If(group != null,
                        () => this.SaveAllImages(group.Shapes, imageRelationshipIds),
                        () =>
                        {
                            IWorksheetImage imageShape = shape as IWorksheetImage;

                            if (null == imageShape)
                                return null;

                            Drawing.Image image  = imageShape.Image;
                            if (null == image)
                                return null;

                            string rId = null;
                            Uri imagePartPath;

                            // The TryGetValue condition is evaluated while the arguments are
                            // built, before either branch runs, so imagePartPath is already filled
                            // when the first branch reads it.
                            return Documents.Core.Async.If(this._imagesSavedInPackage.TryGetValue(image, out imagePartPath),
                                            () =>
                                            {
                                                if (!imageRelationshipIds.TryGetValue(image, out rId))
                                                {
                                                    rId = this.DocumentManager.CreateInternalRelationship(
                                                            imagePartPath,
                                                            this.DocumentManager.GetImageRelationshipType());
                                                }

                                                return null;
                                            },
                                            () =>
                                            {
                                                // A new part yields both its Uri and its
                                                // relationship id. The Uri is stored so later shapes
                                                // with the same image reuse the part.
                                                Documents.Core.WorkItem<Tuple<Uri, string>> imagePartItem = this.DocumentManager.CreateImagePart(image, imageShape.PreferredFormat, null);

                                                return imagePartItem.Then(t =>
                                                {
                                                    var result = t.GetResult();
                                                    imagePartPath = result.Item1;
                                                    rId = result.Item2;
                                                    this._imagesSavedInPackage.Add(image, imagePartPath);
                                                });
                                            })
                                            .Then(() => imageRelationshipIds[image] = rId);
                        });
            });
        }
        #endregion SaveAllImages

        #region SaveXLSXFile
        /// <summary>
        /// With an open password, Encrypt receives a callback that writes the package to the stream
        /// it provides, using the workbook's preferred encryption mode. Without one, the package is
        /// written straight to the given stream.
        /// </summary>
        internal static Infragistics.Documents.Core.WorkItem SaveXLSXFile(Workbook workbook, Stream stream, WorkbookSaveOptions saveOptions)
        {
            if (workbook.HasOpenPassword)
                return Infragistics.Documents.Core.MsoCrypto.OleDataSpaces.Encrypt(
                    stream,
                    workbook.Preferred2007EncryptionMode,
                    workbook.GetOpenPasswordUnicode(),
                    s => WorkbookSaveManagerExcel2007.SaveXLSXFileHelper(workbook, s, saveOptions));

            return WorkbookSaveManagerExcel2007.SaveXLSXFileHelper(workbook, stream, saveOptions);
        }
        /// <summary>
        /// The conformance class is strict only for the StrictOpenXml format and transitional for
        /// every other format. Async.Using disposes the save manager after the save work item
        /// completes, and the resulting work item yields null.
        /// </summary>
        private static Infragistics.Documents.Core.WorkItem SaveXLSXFileHelper(Workbook workbook, Stream stream, WorkbookSaveOptions saveOptions)
        {
            Infragistics.Documents.Core.Packaging.IPackage zipPackage = null;

            return Infragistics.Documents.Core.Async.Using(
                        new WorkbookSaveManagerExcel2007(workbook, stream, saveOptions, workbook.CurrentFormat != WorkbookFormat.StrictOpenXml ? OfficeOpenXml.Core.ST_ConformanceClass.transitional : OfficeOpenXml.Core.ST_ConformanceClass.strict),
                        saveManager =>
                        {
                            return saveManager.Save().Then(() => zipPackage = saveManager.DocumentManager.ZipPackage);
                        })
                        .Then(() => null);
        }
        #endregion // SaveXLSXFile

        #endregion // Internal Methods

        #endregion // Methods

        #region Properties

        #region Public Properties

        #region Borders
        /// <summary>
        /// Borders, CellStyles, CellStyleXfs, CellXfs, DocumentManager and Fills all forward to the
        /// matching fields of _commonData, so each read returns the same list or manager.
        /// </summary>
        public List<BorderInfo> Borders
        {
            get { return this._commonData.Borders; }
        }
        #endregion // Borders

        #region CellStyles
        public List<StyleInfo> CellStyles
        {
            get { return this._commonData.CellStyles; }
        }
        #endregion // CellStyles

        #region CellStyleXfs
        public List<FormatInfo> CellStyleXfs
        {
            get { return this._commonData.CellStyleXfs; }
        }
        #endregion // CellStyleXfs

        #region CellXfs
        public List<FormatInfo> CellXfs
        {
            get { return this._commonData.CellXfs; }
        }
        #endregion // CellXfs

        #region DocumentManager
        public Excel2007.XLSX.ObjectModelExcelDocumentManager DocumentManager
        {
            get { return this._commonData.DocumentManager; }
        }
        #endregion // DocumentManager

        #region ExternalReferences
        /// <summary>
        /// Index 0 is the current workbook, and external workbooks follow from 1 as assigned by
        /// InitReferences.
        /// </summary>
        public Dictionary<WorkbookReferenceBase, int> ExternalReferences
        {
            get { return this._externalReferences; }
        }
        #endregion // ExternalReferences

        #region Fills
        public List<FillInfo> Fills
        {
            get { return this._commonData.Fills; }
        }
        #endregion // Fills

        #region NumberFormats
        /// <summary>
        /// Holds only the custom number formats, appended at the end of InitializeCellFormats when
        /// the workbook has formats.
        /// </summary>
        public List<SerializationNumberFormatInfo> NumberFormats
        {
            get { return this._numberFormats; }
        }
        #endregion NumberFormats
        #endregion // Public Properties

        #endregion // Properties

        #region Members

        #region Private Members

        /// <summary>
        /// The struct's readonly fields hold list references, so the lists themselves are shared
        /// and filled in place during initialization.
        /// </summary>
        private WorkbookSerializationDataExcel2007 _commonData;
        /// <summary>
        /// Maps each non-style cell format to its CellXfs position. Style formats are never keys in
        /// it.
        /// </summary>
        private readonly Dictionary<WorksheetCellFormatData, ushort> _cellFormatXfIds;
        private readonly Dictionary<WorkbookReferenceBase, int> _externalReferences;
        private readonly Dictionary<Drawing.Image, Uri> _imagesSavedInPackage;
        /// <summary>
        /// Starts at 0 and increases once for each new shared formula group key.
        /// </summary>
        private uint _nextSharedGroupIndex;
        private readonly List<SerializationNumberFormatInfo> _numberFormats;
        /// <summary>
        /// Keyed by Formula.SharedGroupKey; the value is the index returned by GetSharedGroupIndex.
        /// </summary>
        private readonly Dictionary<object, uint> _sharedGroupIndexes;

        #endregion // Private Members

        #region Internal Members
        /// <summary>
        /// Both dictionaries are created on first use and remain null when no worksheet needed a
        /// serializer, so readers must allow for null.
        /// </summary>
        internal Dictionary<Worksheet, ConditionalFormattingSerializer> _cfSerializers;
        internal Dictionary<Worksheet, SparklinesSerializer> _sparklineSerializers;

        /// <summary>
        /// Filled once, on the first call to GetLocalizedDisplayUnitDisplayString, and reused by
        /// later calls.
        /// </summary>
        private Dictionary<Infragistics.Documents.Excel.Charts.DisplayUnit, string> _localizedDisplayUnits;
        #endregion // Internal Members

        #endregion // Members
    }

    /// <summary>
    /// Groups the style tables and the document manager under one field of the save manager. The
    /// fields are readonly, but the lists they reference are changed in place.
    /// </summary>
    internal struct WorkbookSerializationDataExcel2007
    {
        public readonly List<BorderInfo> Borders;
        public readonly List<StyleInfo> CellStyles;
        public readonly List<FormatInfo> CellStyleXfs;
        public readonly List<FormatInfo> CellXfs;
        public readonly Excel2007.XLSX.ObjectModelExcelDocumentManager DocumentManager;
        public readonly List<FillInfo> Fills;

        #region Constructor
        public WorkbookSerializationDataExcel2007(Serialization.Excel2007.XLSX.ObjectModelExcelDocumentManager documentManager)
        {
            this.Borders = new List<BorderInfo>();
            this.CellStyles = new List<StyleInfo>();
            this.CellStyleXfs = new List<FormatInfo>();
            this.CellXfs = new List<FormatInfo>();
            this.DocumentManager = documentManager;
            this.Fills = new List<FillInfo>();
        }
        #endregion // Constructor
    }
}
