/*
 * Loads one worksheet part of an XLSX package into the Worksheet object model and starts the save
 * of a worksheet into such a part. On load, LoadCore finds the target worksheet by the active
 * part's URI. The static Load*Element handlers then run per XML element, read its attributes
 * through the SpreadsheetML readers, and push or pop context objects on ContextStack so that
 * child-element handlers can find their parent. Examples are PrintOptions, the page break
 * collections, a cell's type and ConditionalFormatInfo. Conditional formatting rules from the main
 * schema and their 2009 x14 extensions are paired through ExtLstPending, or held in TempRules
 * until their enclosing element ends. SaveCore records the worksheet and its format, then chains
 * the save steps as work items that share one SheetRelationships instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.OfficeOpenXml.Excel;
using System.Xml.Linq;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed partial class ObjectModelWorksheetPartManager : WorksheetPartManager
    {
        #region Member Variables

        // PERFORMANCE: We can reuse this dictionary during load for as long as the ObjectModelWorksheetPartManager lives.
        //The manager is initialized and discarded for each part.







        #endregion // Member Variables

        #region Methods

        #region Load Related

        public override UnknownElementAction GetUnknownElementAction(string strictElementName)
        {
            // Strict conditionalFormatting elements are cached as whole structures so their XML
            // can be preserved; every other element name gets the base class's decision.
            switch (strictElementName)
            {
                case "http://purl.oclc.org/ooxml/spreadsheetml/main/conditionalFormatting":
                    return UnknownElementAction.CacheStructure;
            }

            return base.GetUnknownElementAction(strictElementName);
        }

        /// <summary>
        /// Each part starts with empty formula caches, so nothing parsed from another sheet is
        /// reused. When LoadManager has no worksheet for this part, it returns null before
        /// base.LoadCore runs, so no element handler in this class runs against a null _worksheet.
        /// </summary>
        protected override WorkItem<object> LoadCore()
        {
            // Shared formulas are keyed by an int and normal formulas by their string form; both
            // caches live only as long as this part's load.
            _sharedFormulas = new Dictionary<int, Formula>();
            _parsedNormalFormulas = new Dictionary<string, Formula>();            

            ObjectModelExcelDocumentManager documentManager = this.ExcelDocumentManager;            
            // The part URI string is the key under which the load manager registered the
            // worksheet.
            string activePartUri = documentManager.ActivePart.Uri.ToString();
            _worksheet = documentManager.LoadManager.GetWorksheet(activePartUri);
            if (_worksheet == null)
                return null;

            return base.LoadCore();
        }

        /// <summary>
        /// This pairs with GetUnknownElementAction: the conditionalFormatting structure cached
        /// there is compared by its strict name here and withheld from the base handling.
        /// </summary>
        public override void OnUnknownStructureLoaded(UnknownStructure unknownStructure)
        {
            // We don't care about CFs since we are preserving the XML
            QualifiedNameInfo rootName = unknownStructure.RootElement.ElementName;
            string rootNameString = rootName.GetStrictQualifiedName(this.DocumentManager);
            if (rootNameString != "http://purl.oclc.org/ooxml/spreadsheetml/main/conditionalFormatting")
                base.OnUnknownStructureLoaded(unknownStructure);
        }

        #endregion // Load Related

        #region Save Related

        /// <summary>
        /// The context must be a Worksheet, otherwise nothing is saved and null is returned.
        /// _worksheet and _currentFormatDuringSave are set here, before the chain starts, because
        /// later steps and GetColumnString read them.
        /// </summary>
        protected override WorkItem SaveCore(object context)
        {
            Worksheet worksheet = context as Worksheet;
            if (worksheet == null)
                return null;

            this._worksheet = worksheet;
            this._currentFormatDuringSave = _worksheet.Workbook.CurrentFormat;

            ObjectModelExcelDocumentManager documentManager = this.ExcelDocumentManager;
            WorkbookSaveManagerExcel2007 dsManager = documentManager.SaveManager;            
            WorksheetSerializationCache cache = dsManager.GetSerializationCache(worksheet);

            // Legacy shape and control collections are filled from the serialization cache before
            // any step of the chain runs.
            this.PopulateLegacyShapeAndControlCollections(worksheet, cache);

            // Only one resolvable shape is needed: the loop stops at the first shape the save
            // manager resolves to non-null, and PrepareDrawing receives this flag.
            bool currentWorksheetHasShapes = false;
            for (int i = 0; i < worksheet.Shapes.Count; i++)
            {
                WorksheetShape shape = dsManager.GetResolvedShape(worksheet.Shapes[i]);
                if (shape != null)
                {
                    currentWorksheetHasShapes = true;
                    break;
                }
            }            
           
            // One relationships object collects the background image, page property, autofilter
            // and hyperlink relationships, so every step below adds to the same set.
            SheetRelationships relationships = new SheetRelationships();

            // The background is converted to an Image in the worksheet's preferred format; with no
            // background the image is null and no image relationship is requested.
            Image image = worksheet.ImageBackground != null ?
                Utilities.ToImage(worksheet.ImageBackground, worksheet.PreferredImageBackgroundFormat) : null;

            // The steps run in this fixed order. Because each continuation uses
            // ExecuteRegardlessOfParentCancellation, later steps still run when an earlier one is
            // cancelled. The image relationship, when there is one, is created before
            // PopulateSheetRelationships runs.
            return Async.If(image != null, () => documentManager.GetImageRelationshipForFormat(image, null, relationships, worksheet), null)
                .Then(() => PopulateSheetRelationships(documentManager, relationships), WorkItemContinuationType.ExecuteRegardlessOfParentCancellation)
                .Then(() => PrepareColBreaks(documentManager), WorkItemContinuationType.ExecuteRegardlessOfParentCancellation)
                .Then(() => PrepareRowBreaks(documentManager), WorkItemContinuationType.ExecuteRegardlessOfParentCancellation)

            .Then(() => SavePageProperties(documentManager, relationships), WorkItemContinuationType.ExecuteRegardlessOfParentCancellation)
                .Then(() => PreparePrintOptions(documentManager), WorkItemContinuationType.ExecuteRegardlessOfParentCancellation)

                .Then(() => ProcessAutoFilterStructures(documentManager, cache, worksheet, relationships), WorkItemContinuationType.ExecuteRegardlessOfParentCancellation)

                .Then(() => PrepareDrawing(documentManager, currentWorksheetHasShapes), WorkItemContinuationType.ExecuteRegardlessOfParentCancellation)

                .Then(() => PrepareDataValidationStructure(documentManager), WorkItemContinuationType.ExecuteRegardlessOfParentCancellation)

                .Then(() => PrepareHyperlinkRelationships(documentManager, cache, worksheet, relationships), WorkItemContinuationType.ExecuteRegardlessOfParentCancellation);
        }

        #endregion // Save Related

        /// <summary>
        /// Only ext elements get special handling. Their uri attribute is read first, and their
        /// children are loaded only for the five listed URIs; other extensions are skipped. Every
        /// other element defers to the base class.
        /// </summary>
        public override bool ShouldLoadChildren(string strictElementName)
        {
            switch (strictElementName)
            {
                case "http://purl.oclc.org/ooxml/spreadsheetml/main/ext":
                    {
                        string uri;
                        SpreadsheetMLMain.ReadExtElement(this, /* out */ out uri);

                        switch (uri)
                        {                            
                            case "{CCE6A557-97BC-4b89-ADB6-D9C93CAAB3DF}":  // data validation
                            case "{A8765BA9-456A-4dab-B4F3-ACF838C121DE}":
                            case "{78C0D931-6437-407d-A8EE-F0AAD7539E65}":
                            case "{B025F937-C7B1-47D3-B67F-A62EFF666E3E}":
                            case "{05C60535-1F16-4fd2-B633-F4F36F0B64E0}":
                                return true;                                
                        }

                        return false;
                    }                    
            }

            return base.ShouldLoadChildren(strictElementName);
        }

        #region Private Methods

        #region ApplyLegacyShapeData

        /// <summary>
        /// Copies legacy shape data onto a loaded shape in five steps: visibility from the style
        /// string, the positioning mode, the anchor cells with their offsets, the shape id, and the
        /// formula link cell.
        /// </summary>
        private void ApplyLegacyShapeData(WorksheetShape shape, LegacyShapeData shapeData)
        {
            // Visible
            string shapeStyle = shapeData.Style;
            if (shapeStyle != null)
            {
                bool hidden = false;
                // Visibility is found by text search in the style string. Only the exact,
                // case-sensitive text "hidden" right after "visibility:" hides the shape. For
                // example, "position:absolute;visibility:hidden" hides it, while "visibility:
                // hidden" (with a space) leaves it visible. A null style leaves Visible as it was.
                int index = shapeStyle.IndexOf("visibility:");

                if (index >= 0)
                {
                    int substringAfter = index + "visibility:".Length;

                    if (string.Compare(shapeStyle, substringAfter, "hidden", 0, "hidden".Length) == 0)
                        hidden = true;
                }

                shape.Visible = !hidden;
            }

            // PositioningMode
            bool dontSizeWithCells = !shapeData.SizeWithCells.GetValueOrDefault();
            bool dontMoveWithCells = !shapeData.MoveWithCells.GetValueOrDefault();

            if (dontSizeWithCells)
                shape.PositioningMode = ShapePositioningMode.MoveAndSizeWithCells;
            else if (dontMoveWithCells)
                shape.PositioningMode = ShapePositioningMode.MoveWithCells;
            else
                shape.PositioningMode = ShapePositioningMode.DontMoveOrSizeWithCells;

            // Location and Size

            int leftColumn = shapeData.AnchorData[0];
            int leftXOffset = shapeData.AnchorData[1];
            int topRow = shapeData.AnchorData[2];
            int topYOffset = shapeData.AnchorData[3];

            int rightColumn = shapeData.AnchorData[4];
            int rightXOffset = shapeData.AnchorData[5];
            int bottomRow = shapeData.AnchorData[6];
            int bottomYOffset = shapeData.AnchorData[7];

            shape.TopLeftCornerCell = _worksheet.Rows[topRow].Cells[leftColumn];
            shape.BottomRightCornerCell = _worksheet.Rows[bottomRow].Cells[rightColumn];

            // The pixel offsets become percentages of the anchor cell's size. For example, a
            // 32-pixel offset in a 64-pixel column gives 50. A column or row with zero size yields
            // 0 rather than a division by zero.
            double leftColWidth = this._worksheet.GetColumnWidthInPixels(leftColumn, true);
            double topRowHeight = this._worksheet.GetRowHeightInPixels(topRow, true);

            shape.TopLeftCornerPosition = Utilities.CreatePointF(
                (float)(leftColWidth == 0 ? 0 : (100 * leftXOffset) / leftColWidth),
                (float)(topRowHeight == 0 ? 0 : (100 * topYOffset) /  topRowHeight));

            double rightColWidth = this._worksheet.GetColumnWidthInPixels(rightColumn, true);
            double bottomRowHeight = this._worksheet.GetRowHeightInPixels(bottomRow, true);

            shape.BottomRightCornerPosition = Utilities.CreatePointF(
                (float)(rightColWidth == 0 ? 0 : (100 * rightXOffset) / rightColWidth),
                (float)(bottomRowHeight == 0 ? 0 : (100 * bottomYOffset) / bottomRowHeight));

            // shape id
            uint? spId = GetShapeId(shapeData);

            if (spId.HasValue)
                shape.ShapeId = spId.Value;

            // FmlaLink
            if ( null != shapeData.FmlaLink && shapeData.FmlaLink.Length > 0 )
            {
                // Any exception while resolving the link is swallowed, so a link that can't be
                // resolved leaves FormulaLinkCell unset and the load goes on.
                try
                {
                    shape.FormulaLinkCell = _worksheet.GetCell( shapeData.FmlaLink );
                }
                catch ( Exception )
                {
                }
            }
        }

        #endregion // ApplyLegacyShapeData

        #region DataValidationEscapeDescription

        /// <summary>
        /// Newlines are turned into the DescriptionNewline marker. "\r\n" is replaced first so that
        /// it yields one marker rather than a stray "\r" before a marker. For example, "a\r\nb\nc"
        /// becomes a, marker, b, marker, c.
        /// </summary>
        private static string DataValidationEscapeDescription(string description)
        {
            if (description == null)
                return null;

            string escaped = description.Replace("\r\n", DescriptionNewline);
            escaped = escaped.Replace("\n", DescriptionNewline);
            return escaped;
        }
        #endregion // DataValidationEscapeDescription

        #region DataValidationUnescapeDescription

        /// <summary>
        /// This reverses the escaping: DescriptionNewline is used as a case-insensitive regular
        /// expression, and each match becomes "\n". A description saved with "\r\n" therefore loads
        /// back with "\n".
        /// </summary>
        private static string DataValidationUnescapeDescription(string description)
        {
            if (description == null)
                return null;

            return Regex.Replace(description, DescriptionNewline, "\n", RegexOptions.IgnoreCase);
        }

        #endregion // DataValidationUnescapeDescription

        #region GetColumnString

        /// <summary>
        /// Builds a column's A1 text in the format that SaveCore captured, so it depends on
        /// SaveCore having run first for this worksheet.
        /// </summary>
        private string GetColumnString(short columnIndex)
        {
            return CellAddress.GetColumnString(columnIndex, true, this._currentFormatDuringSave, columnIndex, false, CellReferenceMode.A1);
        }

        #endregion // GetColumnString

        #region GetShapeId

        /// <summary>
        /// Each id string is parsed in turn; the first one that parses wins, and null means neither
        /// did.
        /// </summary>
        private static uint? GetShapeId(LegacyShapeData shapeData)
        {
            uint? shapeId = ParseShapeId(shapeData.SpId);

            if (shapeId.HasValue)
                return shapeId;

            shapeId = ParseShapeId(shapeData.ShapeId);

            if (shapeId.HasValue)
                return shapeId;

            return null;
        }

        #endregion // GetShapeId

        #region Has3dReferences

        /// <summary>
        /// Scans the postfix tokens and stops at the first external-name, 3D reference, 3D area or
        /// 3D error token, in any of the reference, value or array token classes. A null formula,
        /// or one without these fifteen tokens, gives false.
        /// </summary>
        private bool Has3dReferences(Formula formula)
        {
            if (formula == null)
                return false;

            FormulaToken[] tokens = formula.PostfixTokenList;

            for (int i = 0; i < tokens.Length; ++i)
            {
                switch (tokens[i].Token)
                {
                    case Token.NameXR:                                                  // 0x39   57
                    case Token.Ref3DR:                                                  // 0x3a   58
                    case Token.Area3DR:                                                 // 0x3b   59
                    case Token.RefErr3dR:                                               // 0x3c   60
                    case Token.AreaErr3dR:                                              // 0x3d   61
                    case Token.NameXV:                                                  // 0x59   89
                    case Token.Ref3DV:                                                  // 0x5a   90
                    case Token.Area3DV:                                                 // 0x5b   91
                    case Token.RefErr3dV:                                               // 0x5c   92
                    case Token.AreaErr3dV:                                              // 0x5d   93
                    case Token.NameXA:                                                  // 0x79   121
                    case Token.Ref3DA:                                                  // 0x7a   122
                    case Token.Area3DA:                                                 // 0x7b   123
                    case Token.RefErr3dA:                                               // 0x7c   124
                    case Token.AreaErr3dA:                                              // 0x7d   125
                        return true;
                }
            }

            return false;
        }

        #endregion // Has3dReferences  

        #endregion // Private Methods

        #region Static Methods

        #region Load Methods

        /// <summary>
        /// The ref attribute gives the filter range. It is parsed as an A1 region, rebuilt as text
        /// in the worksheet's current format and set on FilterSettings. _loadingAutoFilter stays
        /// true until the end element. An empty or missing ref changes nothing, not even the flag.
        /// </summary>
        private static void LoadAutoFilterElement(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager manager = partManager as ObjectModelWorksheetPartManager;

            string @ref;
            SpreadsheetMLMain.ReadAutoFilterElement(partManager, /* out */ out @ref);

            if (!string.IsNullOrEmpty(@ref))
            {
                Worksheet worksheet = manager._worksheet;
                Workbook workbook = worksheet.Workbook;
                int startRow, endRow;
                short startColumn, endColumn;

                Utilities.ParseRegionAddress(@ref, workbook.CurrentFormat, CellReferenceMode.A1,
                                             CultureInfo.InvariantCulture, null, -1, 
                                             out startRow, out startColumn, out endRow, out endColumn);

                WorksheetRegionAddress region = new WorksheetRegionAddress(startRow, endRow, startColumn, endColumn);
                manager._worksheet.FilterSettings.SetRegion(region.ToString(false, false,
                    worksheet.CurrentFormat, CellReferenceMode.A1, null), CellReferenceMode.A1);
                manager._loadingAutoFilter = true;
            }
        }

        /// <summary>
        /// Clearing the flag here ends the autofilter scope opened by LoadAutoFilterElement.
        /// </summary>
        private static void LoadAutoFilterEndElement(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager manager = partManager as ObjectModelWorksheetPartManager;

            manager._loadingAutoFilter = false;
        }

        /// <summary>
        /// A brk element is read only inside a PrintOptions context that also holds a page break
        /// collection; a colBreaks element pushes the vertical collection. When a vertical
        /// collection is found, the break is treated as vertical.
        /// </summary>
        private static void LoadBrkElement(XmlPartManagerBase partManager)
        {
            PrintOptions printOptions = partManager.ContextStack.Get<PrintOptions>();
            if (printOptions == null)
                return;

            HorizontalPageBreakCollection hbreaks = partManager.ContextStack.Get<HorizontalPageBreakCollection>();
            VerticalPageBreakCollection vbreaks = partManager.ContextStack.Get<VerticalPageBreakCollection>();
            if (hbreaks == null && vbreaks == null)
                return;

            uint id;
            uint? min, max;
            bool manualCreated, pivotTable;
            SpreadsheetMLMain.ReadBrkElement(partManager, /* out */ out id, /* out */ out min, /* out */ out max, /* out */ out manualCreated, /* out */ out pivotTable);

            Workbook workbook = GetExcelDocumentManager(partManager).Workbook;

            bool vertical = vbreaks != null;
            // Null min or max values stay null, so the page break gets no bound on that side.
            int? intMin = min == null ? null : (int?)min.Value,
                intMax = max == null ? null : (int?)max.Value;

            PageBreak pageBreak = !vertical 
                 ? new HorizontalPageBreak((int)id, intMin, intMax)
                 : new VerticalPageBreak((int)id, intMin, intMax );
            pageBreak.ManuallyCreated = manualCreated;
            pageBreak.CreatedByPivotTable = pivotTable;
            // The print area for the break is looked up by its id and range among the existing
            // print areas, and the vertical flag is passed to that lookup.
            pageBreak.PrintArea = printOptions.PrintAreas.GetPrintArea(pageBreak.Id, pageBreak.Min, pageBreak.Max, vertical);

            if (vertical)
                vbreaks.Add( ( VerticalPageBreak )pageBreak );
            else
                hbreaks.Add( ( HorizontalPageBreak )pageBreak );
        }

        /// <summary>
        /// Cells load only inside a WorksheetRow context. Without an r attribute, the column is one
        /// past the row's LastLoadedIndex, and that index is advanced too: after column 3, the next
        /// cell goes to column 4. With r, the column comes from the A1 address and its row part is
        /// ignored.
        /// </summary>
        private static void LoadCElement(XmlPartManagerBase partManager)
        {
            WorksheetRow row = partManager.ContextStack.Get<WorksheetRow>();
            if (row == null)
                return;

            string r;
            uint s;
            ST_CellType t;
            uint cm, vm;
            bool showPhonetic;
            SpreadsheetMLMain.ReadCElement(partManager, /* out */ out r, /* out */ out s, /* out */ out t, /* out */ out cm, /* out */ out vm, /* out */ out showPhonetic);

            int rowIndex;

            ObjectModelWorksheetPartManager manager = (ObjectModelWorksheetPartManager)partManager;
            ObjectModelExcelDocumentManager documentManager = GetExcelDocumentManager(partManager);

            if (r == null)
            {
                manager._currentColumnIndex = (short)++row.Cells.LastLoadedIndex;
            }
            else
            {
                // The address is always parsed with Excel2007 rules, whatever format the workbook
                // uses.
                Utilities.ParseA1CellAddress(r, WorkbookFormat.Excel2007, CultureInfo.InvariantCulture, out manager._currentColumnIndex, out rowIndex);
            }

            WorksheetCellFormatData xf;
            // A style index beyond the loaded cell formats falls back to the workbook's default
            // format instead of failing.
            if (s < documentManager.LoadManager.CellXfs.Count)
            {
                xf = documentManager.LoadManager.CellXfs[(int)s].FormatDataObject;
            }
            else
            {
                xf = documentManager.Workbook.CellFormats.DefaultElement;
            }

            row.SetCellFormatWhileLoading(manager._currentColumnIndex, xf);

            // The boxed cell type is pushed so that handlers of the cell's child elements can read
            // it from ContextStack.
            partManager.ContextStack.Push(KnownBoxes.Get(t));
        }

        /// <summary>
        /// Pushing VerticalPageBreaks is what makes the brk children of this element load as
        /// vertical breaks; the count attributes are read but not applied.
        /// </summary>
        private static void LoadColBreaksElement(XmlPartManagerBase partManager)
        {
            PrintOptions printOptions = partManager.ContextStack.Get<PrintOptions>();
            if (printOptions == null)
                return;

            uint count, manualBreakCount;

            SpreadsheetMLMain.ReadColBreaksElement(partManager, /* out */ out count, /* out */ out manualBreakCount);
            partManager.ContextStack.Push(printOptions.VerticalPageBreaks);
        }

        /// <summary>
        /// Static handler signature for the element table; the work is done by the instance
        /// overload.
        /// </summary>
        private static void LoadColElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadColElement();
        }

        /// <summary>
        /// Widths are stored in 1/256 character units, rounded away from zero: a width of 8.43
        /// gives 2158.08, stored as 2158. A column block is applied only when it has a custom
        /// width, a width other than the default, is hidden, has an outline level, or uses a format
        /// other than the default.
        /// </summary>
        private void LoadColElement()
        {
            uint min, max;
            double? width;
            uint xfId;
            bool hidden, bestFit, customWidth, phonetic;
            byte outlineLevel;
            bool collapsed;
            SpreadsheetMLMain.ReadColElement(this, out min, out max, out width, out xfId, out hidden, out bestFit, out customWidth, out phonetic, out outlineLevel, out collapsed);

            ObjectModelExcelDocumentManager manager = GetExcelDocumentManager(this);
            Workbook workbook = manager.Workbook;

            int width256 = this._worksheet.DefaultColumnWidth;
            if (width != null)
            {
                width256 = (int)MathUtilities.MidpointRoundingAwayFromZero(width.Value * 256);

                // If the element spanning to the last column specified the width
                // then initialize the default column width
                if (max == 16384 && _worksheet.DefaultColumnWidth == 0)
                    _worksheet.DefaultColumnWidth = width256;
            }

            bool applyColumnData = false;

            if (customWidth)
                applyColumnData = true;
            else if (width256 != _worksheet.DefaultColumnWidth)
                applyColumnData = true;

            if (hidden)
                applyColumnData = true;

            if (outlineLevel != 0)
                applyColumnData = true;

            WorksheetCellFormatData columnFormatData = null;

            // A format index beyond the loaded cell formats counts as no format and does not by
            // itself cause the block to be applied.
            if (xfId < manager.LoadManager.CellXfs.Count)
            {
                WorksheetCellFormatData xf = manager.LoadManager.CellXfs[(int)xfId].FormatDataObject;

                if (xf.EqualsInternal(workbook.CellFormats.DefaultElement))
                {
                    columnFormatData = null;
                }
                else
                {
                    columnFormatData = xf;
                    applyColumnData = true;
                }
            }

            if (applyColumnData == false)
                return;

            // The col element's min and max are 1-based and inclusive; they are shifted to the
            // 0-based indexes the worksheet uses.
            this._worksheet.OnColumnBlockLoaded((short)(min - 1), (short)(max - 1), width256, hidden, outlineLevel, columnFormatData, customWidth);
        }

        /// <summary>
        /// The cols container needs no work; each col child is handled by LoadColElement.
        /// </summary>
        private static void LoadColsElement(XmlPartManagerBase partManager)
        {
        }

        private static void LoadConditionalFormattingsElement2009(XmlPartManagerBase partManager)
        {           
        }

        /// <summary>
        /// Unlike the main-schema handler, this one keeps the info object without calling Reset,
        /// and the regions are set later from the info when the element ends.
        /// </summary>
        private static void LoadConditionalFormattingElement2009(XmlPartManagerBase partManager)
        {           
            ObjectModelWorksheetPartManager manager = partManager as ObjectModelWorksheetPartManager;

            // Don't read sqref here
            if (manager._conditionalFormatInfo == null)
                manager._conditionalFormatInfo = new ConditionalFormatInfo(manager._worksheet, manager.ExcelDocumentManager.LoadManager);            

            manager.ContextStack.Push(manager._conditionalFormatInfo);
        }

        /// <summary>
        /// Reads the target ranges and the pivot flag, reuses a single info object after Reset,
        /// fills its regions and pushes it for the cfRule children. Main-schema rules are added to
        /// Rules as soon as each one starts.
        /// </summary>
        private static void LoadConditionalFormattingElement(XmlPartManagerBase partManager)
        {           
            ObjectModelWorksheetPartManager manager = partManager as ObjectModelWorksheetPartManager;
            
            List<string> sqrefs;
            bool isPivotTable;
            SpreadsheetMLMain.ReadConditionalFormattingElement(partManager, out sqrefs, out isPivotTable);

            Worksheet worksheet = manager._worksheet;
            if (manager._conditionalFormatInfo == null)
                manager._conditionalFormatInfo = new ConditionalFormatInfo(worksheet, manager.ExcelDocumentManager.LoadManager);
            else 
                manager._conditionalFormatInfo.Reset();

            ConditionalFormatInfo info = manager._conditionalFormatInfo;
            info.IsPivotTable = isPivotTable;

            ConditionalFormatInfo.PopulateRegions(info, sqrefs);

            manager.ContextStack.Push(manager._conditionalFormatInfo);
        }

        private static void LoadConditionalFormattingEndElement(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager manager = partManager as ObjectModelWorksheetPartManager;            

            // This pop pairs with the push in LoadConditionalFormattingElement.
            manager.ContextStack.Pop();
        }

        /// <summary>
        /// Rules held in TempRules, meaning x14 rules not merged into a main-schema rule, get this
        /// element's regions and pivot flag and then move into Rules. The info is then reset for
        /// the next element.
        /// </summary>
        private static void LoadConditionalFormattingEndElement2009(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager manager = partManager as ObjectModelWorksheetPartManager;

            // These are the conditional format rules that apply to this element.  Add these as the new
            // ones for this worksheet
            ConditionalFormatInfo info = manager._conditionalFormatInfo;
            if (!ConditionalFormatInfo.Assert(info))
                return;
            
            foreach (CfRuleInfo rule in info.TempRules)
            {
                rule.SetRegions(info);
                // Set is pivot table so we can clean up dxfs
                rule.IsPivotTable = info.IsPivotTable;

                info.Rules.Add(rule);
            }

            info.TempRules.Clear();
            info.Reset();
            manager.ContextStack.Pop();
        }

        private static void LoadCfRuleElement2009(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager manager = partManager as ObjectModelWorksheetPartManager;

            ConditionalFormatInfo info = manager._conditionalFormatInfo;
            if (!ConditionalFormatInfo.Assert(info))
                return;            

            // The x14 rule becomes current so its cfvo, color and f children attach to it; it is
            // not added to Rules here.
            CfRuleInfo cfRuleInfo = CfRuleInfo.FromElement2009(info, partManager);

            // Set the current rule
            info.CurrentRule = cfRuleInfo;
        }

        /// <summary>
        /// When a main-schema rule has already registered this rule's Id in ExtLstPending, the x14
        /// data is merged into that rule and the entry is removed; the x14 rule itself never enters
        /// Rules. A match happens only if that main rule's end element ran first.
        /// </summary>
        private static void LoadCfRuleEndElement2009(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager manager = partManager as ObjectModelWorksheetPartManager;

            ConditionalFormatInfo info = manager._conditionalFormatInfo;
            if (!ConditionalFormatInfo.Assert(info))
                return;            
            
            CfRuleInfo rule = info.CurrentRule;
            if (!CfRuleInfo.Assert(rule))
                return;

            // Associate with any X14 rules that might already be loaded     
            CfRuleInfo x14Rule = null;
            if (!String.IsNullOrEmpty(rule.Id) &&
                info.ExtLstPending.TryGetValue(rule.Id, out x14Rule))
            {
                x14Rule.SetX14Rule(rule);
                info.ExtLstPending.Remove(rule.Id);
            }
            else
            {
                // Mark this rule as pending for an X14 association at the end of the element. We need this because some rules
                // do not have an Id
                info.TempRules.Add(rule);
            }
        }

        private static void LoadCfRuleElement(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager manager = partManager as ObjectModelWorksheetPartManager;

            ConditionalFormatInfo info = manager._conditionalFormatInfo;
            if (!ConditionalFormatInfo.Assert(info))
                return;

            // A main-schema rule is added to Rules right away, before any of its children are
            // read.
            CfRuleInfo cfRuleInfo = CfRuleInfo.FromElement(partManager, info, false, "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule");
            info.Rules.Add(cfRuleInfo);

            // Mark the element as current
            info.CurrentRule = cfRuleInfo;
        }

        private static void LoadCfRuleEndElement(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager manager = partManager as ObjectModelWorksheetPartManager;

            ConditionalFormatInfo info = manager._conditionalFormatInfo;
            if (!ConditionalFormatInfo.Assert(info))
                return;

            // Rules that carry an ExtLstId are registered so a later x14 rule with that Id can be
            // merged into them; a duplicate ExtLstId makes Dictionary.Add throw.
            if (!String.IsNullOrEmpty(info.CurrentRule.ExtLstId))
                info.ExtLstPending.Add(info.CurrentRule.ExtLstId, info.CurrentRule);

            // Clear the current rule
            info.CurrentRule = null;
        }

        /// <summary>
        /// The flag set here makes LoadFElement2006 route f text into this cfvo's value until the
        /// end element clears it.
        /// </summary>
        private static void LoadCfvoElement2009(XmlPartManagerBase partManager)
        {
            CfRuleInfo rule = null;
            GetConditionalFormatInfo(partManager, out rule);
            if(rule != null)
                rule.IsParsingCfvoX14 = true;

            LoadCfvoElementHelper(partManager, true);
        }

        private static void LoadCfvoEndElement2009(XmlPartManagerBase partManager)
        {
            CfRuleInfo rule = null;
            GetConditionalFormatInfo(partManager, out rule);

            if (rule != null)
                rule.IsParsingCfvoX14 = false;
        }

        private static void LoadCfvoElement(XmlPartManagerBase partManager)
        {
            LoadCfvoElementHelper(partManager, false);
        }

        /// <summary>
        /// Each cfvo's type, value and gte flag, read by the schema-specific reader, is appended to
        /// the current rule's Values in document order. For x14, the value may be replaced later by
        /// the f child.
        /// </summary>
        private static void LoadCfvoElementHelper(XmlPartManagerBase partManager, bool isX14)
        {
            ObjectModelWorksheetPartManager manager = partManager as ObjectModelWorksheetPartManager;

            ConditionalFormatInfo info = manager._conditionalFormatInfo;
            if (!ConditionalFormatInfo.Assert(info))
                return;

            CfRuleInfo rule = info.CurrentRule;
            if (!CfRuleInfo.Assert(rule))
                return;            

            ST_CfvoType type;
            string val;
            bool gte;
            if (isX14)
                SpreadsheetML2009Main.ReadCfvoElement(partManager, out type, out val, out gte);
            else
                SpreadsheetMLMain.ReadCfvoElement(partManager, out type, out val, out gte);

            CfvoWrapper cfvo = new CfvoWrapper { 
                Type = type, 
                Value = val,
                GreaterOrEqual = gte 
            };

            rule.Values.Add(cfvo);
        }

        /// <summary>
        /// The color scale element itself carries nothing to load; its cfvo and color children are
        /// handled separately.
        /// </summary>
        private static void LoadColorScaleElement(XmlPartManagerBase partManager)
        {            
        }

        /// <summary>
        /// A color goes to one of three places. If a ColorInfo is on ContextStack, that object is
        /// initialized from it. Otherwise, if the current rule has a dxf open, it becomes that
        /// dxf's font color. Otherwise it is appended to the rule's Colors in document order.
        /// Without a current rule, the color is dropped.
        /// </summary>
        internal static void LoadColorElement( XmlPartManagerBase partManager )
        {
            ObjectModelWorksheetPartManager manager = partManager as ObjectModelWorksheetPartManager;

            ColorInfo colorInfo = LoadConditionalFormattingColorElementHelper(partManager, "http://purl.oclc.org/ooxml/spreadsheetml/main/color");
            ColorInfo currentColor = partManager.ContextStack.Get<ColorInfo>( );

            if ( null != currentColor )
            {
                currentColor.InitializeFrom( colorInfo, manager._worksheet.Workbook );
                return;
            }

            ConditionalFormatInfo info = manager._conditionalFormatInfo;
            if (info == null)
                return;
            
            CfRuleInfo rule = info.CurrentRule;
            if (rule == null)
                return;

            if (rule.CurrentDxf != null)
            {
                DxfInfo dxfInfo = partManager.ContextStack.Get<DxfInfo>( );
                dxfInfo.FontColorInfo = colorInfo;
            }
            else
                rule.Colors.Add(colorInfo);
        }

        /// <summary>
        /// Only the listed main and 2009 color element names are read; any other name yields null.
        /// Tint is 0 unless the element sets it.
        /// </summary>
        private static ColorInfo LoadConditionalFormattingColorElementHelper(XmlPartManagerBase partManager, string elementName)
        {
            bool? Auto = null;
            uint? Indexed = null;
            ST_UnsignedIntHex? RGB = null;
            uint? Theme = null;
            double Tint = 0.0;

            bool loadConditionalFormattingColorChild = false;

            switch (elementName)
            {
                case "http://purl.oclc.org/ooxml/spreadsheetml/main/color":
                case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/axisColor":
                case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/borderColor":
                case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/fillColor":
                case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/negativeBorderColor":
                case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/negativeFillColor":
                case "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/color":
                    loadConditionalFormattingColorChild = true;
                    break;
            }

            if ( loadConditionalFormattingColorChild )
            {
                SpreadsheetMLMain.ReadCT_ColorElement(partManager, elementName, out Auto, out Indexed, out RGB, out Theme, out Tint);
                return new ColorInfo { Auto = Auto, Indexed = Indexed, RGB = RGB, Theme = Theme, Tint = Tint };
            }

            return null;
        }

        /// <summary>
        /// Without a current rule the f text is ignored. Inside an x14 cfvo it replaces the value
        /// of the most recently added cfvo, or is dropped when no cfvo exists yet. Otherwise it is
        /// appended to the rule's Formulas.
        /// </summary>
        private static void LoadFElement2006(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager manager = partManager as ObjectModelWorksheetPartManager;

            ConditionalFormatInfo info = manager._conditionalFormatInfo;
            if (info == null)
                return;

            CfRuleInfo rule = info.CurrentRule;
            if (rule == null)
                return;

            string f;
            Excel2006Main.ReadFElement(partManager, out f);

            if (f != null)
            {
                // If we are currently parsing a cfvo x14 element, the value is part of that element
                // and not the multiple f elements within the cfRule
                var parsingCfvoEdit = rule.IsParsingCfvoX14;

                if (!parsingCfvoEdit)
                    rule.Formulas.Add(f);
                else
                {
                    if (rule.Values.Count >= 1)
                    {
                        var cfvo = rule.Values[rule.Values.Count - 1];
                        cfvo.Value = f;
                    }
                }                
            } 
        }

        /// <summary>
        /// Method which deserializes a version 2009 serialization of iconSet element.
        /// It expects that the given element handler looks as:
        /// <code>
        /// &lt;x14:iconSet iconSet="3Flags" showValue="0" percent="0" reverse="0"&gt;
        /// &lt;x14:cfvo type="Percent"&gt;
        ///  &lt;xm:f&gt;0&lt;/xm:f&gt;
        /// &lt;/x14:cfvo&gt;
        /// &lt;x14:cfvo type="Percent"&gt;
        ///  &lt;xm:f&gt;33&lt;/xm:f&gt;
        /// &lt;/x14:cfvo&gt;
        /// &lt;x14:cfvo type="Percent"&gt;
        ///  &lt;xm:f&gt;67&lt;/xm:f&gt;
        /// &lt;/x14:cfvo&gt;
        /// &lt;/x14:iconSet&gt;
        /// </code>
        /// </summary>       
        internal static void LoadIconSetElement2009(XmlPartManagerBase partManager)
        {
            // Both icon set handlers share one helper, and the flag selects the 2009 reading.
            LoadIconSetElementHelper(partManager, true);
        }
        
        internal static void LoadIconSetElement(XmlPartManagerBase partManager)
        {
            LoadIconSetElementHelper(partManager, false);
        }        
        #endregion // Load Methods   
            
        #endregion // Static Methods

        #endregion // Methods
    }
}
