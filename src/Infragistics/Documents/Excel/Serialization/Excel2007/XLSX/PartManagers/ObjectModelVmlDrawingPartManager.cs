/*
 * Reads and writes the legacy VML drawing part of a workbook package, turning its shapes into
 * LegacyShapeData objects on load and writing them back as VML on save. On load, the constructor
 * maps element names to static loaders. LoadXmlElement puts a list on the context stack,
 * LoadShapeElement adds a LegacyShapeData to that list and pushes it, and each child loader fills
 * fields on the nearest LegacyShapeData or LegacyShapeTypeData it finds with ContextStack.Get.
 * Load also keeps the part's raw bytes in the load manager, keyed by part URI. On save, SaveCore
 * either writes cached raw VML bytes plus image parts (for a LegacyDrawingHFInfo context) or
 * pushes the context so SaveXmlElement can build shape data with the UpdateLegacyShapeData visitor
 * and write shapetypes, then shapes. Each writer method pairs its namespace Write call with an
 * XmlWriteManager.WriteEndElement, so the order of calls fixes how elements nest.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    // <summary>
    // Implements manager class for the legacy VML drawing part type.
    // </summary>
    internal sealed class ObjectModelVmlDrawingPartManager : VmlDrawingPartManager
    {
        // <summary>
        // A reusable static instance of this manager
        // </summary>
        public static readonly ObjectModelVmlDrawingPartManager Instance = new ObjectModelVmlDrawingPartManager();

        // <summary>
        // Creates a new instance of the manager
        // </summary>
        private ObjectModelVmlDrawingPartManager()
            : base(false)
        {
            // Each registration maps a strict qualified name (namespace URI, a slash and the local
            // name, or the bare "xml" root) to a static loader. The loaders keep no fields of
            // their own and take everything from the part manager they are given, so the single
            // shared Instance can serve every VML part.
            this.RegisterOnElementLoadedCallback("xml", LoadXmlElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:vml/imagedata", LoadImageDataElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:vml/path", LoadPathElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:vml/shadow", LoadShadowElement, true);
            // LoadShapeElement only works after the "xml" root loader has pushed its list; it
            // pushes a LegacyShapeData that every other loader in this list looks up, except the
            // shapetype loader and the root loader.
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:vml/shape", LoadShapeElement, true);
            // LoadShapetypeElement pushes a LegacyShapeTypeData, which the path and lock loaders
            // prefer over shape data and which the stroke loader requires.
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:vml/shapetype", LoadShapetypeElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:vml/stroke", LoadStrokeElement, true);
            // The o:lock loader can attach its data either to a shapetype or to a shape, depending
            // on what is on the context stack.
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:office/lock", LoadLockElement, true);

            // The x: elements are the children of x:ClientData; each loader sets one field on the
            // nearest LegacyShapeData and returns without doing anything when no shape is on the
            // stack.
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/Anchor", LoadAnchorElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/AutoFill", LoadAutoFillElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/AutoLine", LoadAutoLineElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/AutoPict", LoadAutoPictElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/CF", LoadCFElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/Checked", LoadCheckedElement, true);
            // ClientData's own loader only records the ObjectType attribute; its child elements
            // are handled by the separate registrations around it.
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/ClientData", LoadClientDataElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/ColHidden", LoadColHiddenElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/Column", LoadColumnElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/DefaultSize", LoadDefaultSizeElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/DropLines", LoadDropLinesElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/DropStyle", LoadDropStyleElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/Dx", LoadDxElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/FirstButton", LoadFirstButtonElement, true);
            // FmlaLink, FmlaMacro and FmlaRange are the formula-bearing children; only FmlaMacro
            // is parsed into a Formula, the other two are kept as text.
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/FmlaLink", LoadFmlaLinkElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/FmlaMacro", LoadFmlaMacroElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/FmlaRange", LoadFmlaRangeElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/Inc", LoadIncElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/LCT", LoadLCTElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/MapOCX", LoadMapOCXElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/Max", LoadMaxElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/Min", LoadMinElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/MoveWithCells", LoadMoveWithCellsElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/NoThreeD", LoadNoThreeDElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/Page", LoadPageElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/PrintObject", LoadPrintObjectElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/RowHidden", LoadRowHiddenElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/Row", LoadRowElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/Sel", LoadSelElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/SelType", LoadSelTypeElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/SizeWithCells", LoadSizeWithCellsElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/TextHAlign", LoadTextHAlignElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/TextVAlign", LoadTextVAlignElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/Val", LoadValElement, true);
            this.RegisterOnElementLoadedCallback("urn:schemas-microsoft-com:office:excel/Visible", LoadVisibleElement, true);
        }

        // <summary>
        // Gets the unknown element action for the element without preloading the element.
        // </summary>
        // <param name="strictElementName">Strict qualified name of element</param>
        // <returns>The unknown element action that should be taken when the element is being loaded.</returns>
        public override UnknownElementAction GetUnknownElementAction(string strictElementName)
        {
            // v:textbox has no registered loader, so this action decides its fate.
            // OnUnknownStructureLoaded then receives the cached subtree and hangs it on the
            // enclosing shape's TextBoxCache, which SaveClientDataElement replays.
            if ( strictElementName == "urn:schemas-microsoft-com:vml/textbox" )
            {
                // Cache the entire unknown structure so that in the hybrid save, the old txbx content can be served from the cached data
                return UnknownElementAction.CacheStructure;
            }

            // Every other unregistered element gets whatever action the base class chooses.
            return base.GetUnknownElementAction(strictElementName);
        }

        // <summary>
        // Method to load this part
        // </summary>
        public override WorkItem<Object> Load()
        {
            // In addition to loading the part content into memory and retaining for saving unknown content,
            // we also need to retain a cache of the legacy drawing content in its raw binary form so that
            // if the workbook is saved after another app like Excel, we can still output the image shapes
            //
            ObjectModelExcelDocumentManager excelManager = this.ExcelDocumentManager;
            // The whole part stream is read into memory first; this moves the stream position,
            // which is why the position is checked and restored below before base.Load runs.
            byte[] contents = Infragistics.Documents.Core.Utilities.StreamToArray(this.PartStream);
            // The raw bytes are stored under the active part's URI string, so a later save with a
            // LegacyDrawingHFInfo context can write the same VML bytes back unchanged.
            excelManager.LoadManager.LegacyDrawingDocuments.Add(excelManager.ActivePart.Uri.ToString(), contents);

            // Make sure we retain the stream position otherwise the base load won't work
            System.IO.Stream ps = this.PartStream;
            // The rewind is best effort: any exception from Position is swallowed, and the check
            // below replaces the stream if the rewind did not take effect.
            try
            {
                // Position is only set on a seekable stream; setting it on a non-seekable stream
                // would throw.
                if ( ps.CanSeek )
                    ps.Position = 0;
            }
            catch ( Exception )
            {
            }

            // When the stream cannot seek, or the rewind did not land on 0, the part is re-read
            // from the byte copy. In both branches base.Load then starts at the first byte of the
            // content.
            if ( ps.CanSeek == false || ps.Position != 0 )
                this.PartStream = new System.IO.MemoryStream(contents);

            // Now call the base method which actually loads the part into the object model
            return base.Load();
        }

        // <summary>
        // Called after loading a known or unknown structure.
        // </summary>
        // <param name="unknownStructure">The structure that was loaded.</param>
        public override void OnUnknownStructureLoaded(UnknownStructure unknownStructure)
        {
            // The root element name is resolved through the document manager into the same strict
            // string form that GetUnknownElementAction compares against.
            QualifiedNameInfo qni = unknownStructure.RootElement.ElementName;
            string name = qni.GetStrictQualifiedName(this.DocumentManager);

            // Only the textbox cached by GetUnknownElementAction gets special handling here.
            if ( name == "urn:schemas-microsoft-com:vml/textbox" )
            {
                // The textbox belongs to the shape most recently pushed by LoadShapeElement.
                // Outside any shape there is nowhere to keep it, and the method returns without
                // the base handling.
                LegacyShapeData shapeData = this.ContextStack.Get<LegacyShapeData>();
                if ( shapeData == null )
                    return;

                // Storing the structure here is what lets SaveClientDataElement write the original
                // textbox content back inside the shape's x:ClientData.
                shapeData.TextBoxCache = unknownStructure;
                // Returning here keeps the base class from also handling the same structure as
                // ordinary unknown content.
                return;
            }

            // Any other cached or unknown structure goes through the base class.
            base.OnUnknownStructureLoaded(unknownStructure);
        }

        // <summary>
        // Internal method to save this part manager's object model nodes to the current part stream
        // </summary>
        // <param name="context">Context object</param>
        // <returns><see cref="Infragistics.Documents.Core.WorkItem"/> instance if more work needs to be done, or <c>null</c> if all work</returns>
        protected override WorkItem SaveCore(Object context)
        {
            // Taken once before the branch because the image-part lambda below captures it.
            ObjectModelExcelDocumentManager excelManager = this.ExcelDocumentManager;

            // The type of context picks between two save modes: LegacyDrawingHFInfo means the VML
            // is reused byte for byte, and anything else means the VML is generated from worksheet
            // shapes.
            LegacyDrawingHFInfo hfInfo = context as LegacyDrawingHFInfo;
            // Raw mode: the cached VML content is written unchanged, then images are recreated for
            // the shapes it references.
            if ( hfInfo != null )
            {
                // Write out the binary raw data for the vml
                this.PartStream.Write(hfInfo.VmlDocumentContent, 0, hfInfo.VmlDocumentContent.Length);
                // Async.ForEach produces one step per shape data. Each step creates the image part
                // from the shape's ImageHolder, using the preferred format and the ImageId that
                // LoadImageDataElement recorded from the shape's embedded relationship id.
                return Async.ForEach(hfInfo.ShapeData, (shapeData) =>
                {
                    ImageHolder image = shapeData.ImageHolder;
                    // A shape without an image contributes a null step, so text-only shapes
                    // produce no image part.
                    if ( null == image )
                        return null;

                    // The returned work item is handed back to the caller as more work to do for
                    // the part.
                    return excelManager.CreateImagePart(image.Image, image.PreferredFormat, shapeData.ImageId);
                });
            }

            // Normal save: the shapes to write are the list the sheet's part manager passed (SaveXmlElement takes
            // them from the context stack).
            if ( context != null )
                this.ContextStack.Push( context );

            // SaveXmlElement finds the List<WorksheetShape> with ContextStack.Get, so the context
            // has to be pushed first. If no such list is on the stack, nothing is written and the
            // part has no content.
            this.SaveXmlElement(excelManager.SaveManager);

            // Null tells the caller that the generated-VML path needs no further asynchronous
            // work.
            return null;
        }

        /// <summary>
        /// Gets a value indicating if the Xml declaration should be written at the top of the file or not
        /// </summary>
        protected override bool ShouldWriteXmlDeclaration
        {
          // With no declaration, the part's text starts directly at the xml root element written
          // by SaveXmlElement.
          get { return false; }
        }

        /// <summary>
        /// Parses x:Anchor, a list of eight comma-separated integers, into AnchorData index by
        /// index. The shape data is only touched when the text splits into exactly eight parts, and
        /// parsing stops at the first value that is not an integer.
        /// </summary>
        private static void LoadAnchorElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            string anchor;
            ExcelNamespace.ReadAnchorElement(partManager, out anchor);
            // Outer whitespace is trimmed before splitting; spaces around each value are trimmed
            // inside the loop.
            anchor = anchor.Trim();

            // For example "3, 16, 24, 9, 29, 1, 14, 21" splits into eight strings, most with a
            // leading space, such as " 16".
            string[] values = anchor.Split(new char[] { ',' });
            // A wrong count, such as seven parts when a value is missing, returns before
            // AnchorData is changed at all.
            if (values.Length != 8)
                return;

            for ( int i = 0; i < 8; ++i )
            {
                string strValue = values[i];
                strValue = strValue.Trim();

                int value;
                // An unparsable value ends the loop, and indices already written stay. For "3, 16,
                // x, 9, 29, 1, 14, 21", indices 0 and 1 become 3 and 16 and the other six keep
                // their earlier values.
                if ( !int.TryParse(strValue, out value) )
                    return;

                // AnchorData is written in place, so it must already hold at least eight entries.
                shapeData.AnchorData[i] = value;
            }
        }

        /// <summary>
        /// Loads x:AutoFill as a boolean. Giving the nullable AutoFill a value is what makes
        /// SaveAutoFillElement write the element back; a shape with no x:AutoFill leaves it null
        /// and nothing is written.
        /// </summary>
        private static void LoadAutoFillElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            bool value;
            ExcelNamespace.ReadAutoFillElement(partManager, out value);
            shapeData.AutoFill = value;
        }

        /// <summary>
        /// Loads x:AutoLine with the same pattern: find the shape on the stack, read the flag,
        /// store it so SaveAutoLineElement writes it again.
        /// </summary>
        private static void LoadAutoLineElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            bool value;
            ExcelNamespace.ReadAutoLineElement(partManager, out value);
            shapeData.AutoLine = value;
        }

        /// <summary>
        /// Loads x:AutoPict as a boolean into the shape data, following the same null-means-absent
        /// rule on save.
        /// </summary>
        private static void LoadAutoPictElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            bool value;
            ExcelNamespace.ReadAutoPictElement(partManager, out value);
            shapeData.AutoPict = value;
        }

        /// <summary>
        /// Loads x:CF as an ST_CF enumeration value; SaveCFElement writes it only when it has been
        /// set.
        /// </summary>
        private static void LoadCFElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            ST_CF value;
            ExcelNamespace.ReadCFElement(partManager, out value);
            shapeData.CF = value;
        }

        /// <summary>
        /// Loads x:Checked as an integer state, not a boolean; SaveCheckedElement writes that
        /// integer back unchanged.
        /// </summary>
        private static void LoadCheckedElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            int value;
            ExcelNamespace.ReadCheckedElement(partManager, out value);
            shapeData.Checked = value;
        }

        /// <summary>
        /// Records the ObjectType attribute of x:ClientData. SaveClientDataElement writes it as the
        /// attribute of the element that encloses all the other x: children.
        /// </summary>
        private static void LoadClientDataElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            // The out variable's type comes from the reader's signature; here it is whatever
            // ObjectType accepts.
            ExcelNamespace.ReadClientDataElement(partManager, out var value);
            shapeData.ObjectType = value;
        }

        /// <summary>
        /// Loads x:ColHidden into the shape data; for cell comments the visitor replaces this with
        /// the worksheet's actual column state on save.
        /// </summary>
        private static void LoadColHiddenElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            bool value;
            ExcelNamespace.ReadColHiddenElement(partManager, out value);
            shapeData.ColHidden = value;
        }

        /// <summary>
        /// Loads x:Column as an integer; for comments it is later overwritten from the comment's
        /// cell.
        /// </summary>
        private static void LoadColumnElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            int value;
            ExcelNamespace.ReadColumnElement(partManager, out value);
            shapeData.Column = value;
        }

        /// <summary>
        /// Loads x:DefaultSize as a boolean flag for the shape.
        /// </summary>
        private static void LoadDefaultSizeElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            bool value;
            ExcelNamespace.ReadDefaultSizeElement(partManager, out value);
            shapeData.DefaultSize = value;
        }

        /// <summary>
        /// Loads x:DropLines as an integer into the shape data.
        /// </summary>
        private static void LoadDropLinesElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            int value;
            ExcelNamespace.ReadDropLinesElement(partManager, out value);
            shapeData.DropLines = value;
        }

        /// <summary>
        /// Loads x:DropStyle as text. A null or empty value is skipped on save, so an empty element
        /// is not written back.
        /// </summary>
        private static void LoadDropStyleElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            string value;
            ExcelNamespace.ReadDropStyleElement(partManager, out value);
            shapeData.DropStyle = value;
        }

        /// <summary>
        /// Loads x:Dx as an integer into the shape data.
        /// </summary>
        private static void LoadDxElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            int value;
            ExcelNamespace.ReadDxElement(partManager, out value);
            shapeData.Dx = value;
        }

        /// <summary>
        /// Loads x:FirstButton as a boolean flag into the shape data.
        /// </summary>
        private static void LoadFirstButtonElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            bool value;
            ExcelNamespace.ReadFirstButtonElement(partManager, out value);
            shapeData.FirstButton = value;
        }

        /// <summary>
        /// Loads x:FmlaLink as plain formula text; it is not parsed.
        /// </summary>
        private static void LoadFmlaLinkElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            string value;
            ExcelNamespace.ReadFmlaLinkElement(partManager, out value);
            // Null becomes the empty string. SaveFmlaLinkElement skips empty values, so an
            // x:FmlaLink with no text is dropped on save.
            shapeData.FmlaLink = value ?? string.Empty;
        }

        /// <summary>
        /// Loads x:FmlaMacro and parses it into a Formula object. SaveFmlaMacroElement turns it
        /// back into text through the save manager.
        /// </summary>
        private static void LoadFmlaMacroElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            string value;
            // The raw formula text is read first; it only reaches the shape data if parsing below
            // succeeds.
            ExcelNamespace.ReadFmlaMacroElement(partManager, out value);

            // Need to convert this formula to our formula object graph. 
            // We wrap this in a try-catch since maybe it has an unknown function, 
            // or something else
            //  
            try
            {
                // Parsing needs the workbook from the document manager and the worksheet currently
                // on the context stack.
                ObjectModelExcelDocumentManager excelManager = GetExcelDocumentManager(partManager);
                Workbook wb = excelManager.Workbook;
                // The context fixes invariant culture, A1 references and the Macro formula type,
                // so parsing does not depend on the machine's locale.
                Infragistics.Documents.Excel.FormulaUtilities.FormulaContext context = Infragistics.Documents.Excel.FormulaUtilities.FormulaParser.CreateFormulaContext(wb, partManager.ContextStack.Get<Worksheet>(), null, -1, System.Globalization.CultureInfo.InvariantCulture, CellReferenceMode.A1, FormulaType.Macro);
                // The raw text is adjusted in place by reference before Formula.Parse sees it.
                WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref value);
                // External references are resolved against the load manager's ordered list. Any
                // exception leaves FmlaMacro unchanged, and if it is still null
                // SaveFmlaMacroElement writes no x:FmlaMacro.
                shapeData.FmlaMacro = Formula.Parse(value, FormulaType.Macro, context, excelManager.LoadManager.OrderedExternalReferences);
            }
            catch ( Exception )
            {
            }
        }

        /// <summary>
        /// Loads x:FmlaRange as plain text; as with FmlaLink, null becomes empty and empty is
        /// skipped on save.
        /// </summary>
        private static void LoadFmlaRangeElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            string value;
            ExcelNamespace.ReadFmlaRangeElement(partManager, out value);
            shapeData.FmlaRange = value ?? string.Empty;
        }

        /// <summary>
        /// Links a shape to an embedded picture from v:imagedata. Of the many attributes read, only
        /// the embedded relationship id is used; it leads to the relationship's ImageData on the
        /// active part.
        /// </summary>
        private static void LoadImageDataElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            string id, src, cropLeft, cropTop, cropRight, cropBottom, gain, blackLevel, gamma;
            bool? grayscale, bilevel;
            string chromaKey, embossColor, recolorTarget, href, altHref, title;
            float? oleId;
            bool? detectMouseClick;
            float? movie;
            string embeddedRelationshipId, linkRelationshipId, pictRelationshipId, hrefRelationshipId;
            VmlNamespace.ReadImagedataElement(partManager, out id, out src, out cropLeft, out cropTop, out cropRight, out cropBottom, out gain, out blackLevel, out gamma, out grayscale, out bilevel, out chromaKey, out embossColor, out recolorTarget, out href, out altHref, out title, out oleId, out detectMouseClick, out movie, out embeddedRelationshipId, out linkRelationshipId, out pictRelationshipId, out hrefRelationshipId);

            // Images without an embedded relationship id, for example linked-only pictures, leave
            // the shape with no image.
            if ( embeddedRelationshipId == null )
                return;

            ObjectModelExcelDocumentManager manager = GetExcelDocumentManager(partManager);
            // The as-cast yields null when the relationship's data is not ImageData, and the shape
            // is then left untouched.
            ImageData imageData = manager.GetRelationshipDataFromActivePart(embeddedRelationshipId) as ImageData;
            if ( imageData == null )
                return;

            // ImageId and ImageHolder are set together, so after this method either both are set
            // or neither was changed.
            shapeData.ImageId = embeddedRelationshipId;
            shapeData.ImageHolder = XlsxUtilities.GetImageHolder(imageData);
        }

        /// <summary>
        /// Loads x:Inc as an integer into the shape data.
        /// </summary>
        private static void LoadIncElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            int value;
            ExcelNamespace.ReadIncElement(partManager, out value);
            shapeData.Inc = value;
        }

        /// <summary>
        /// Loads x:LCT as text; null or empty is skipped when saving.
        /// </summary>
        private static void LoadLCTElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            string value;
            ExcelNamespace.ReadLCTElement(partManager, out value);
            shapeData.LCT = value;
        }

        /// <summary>
        /// Loads a <c>v:control/o:lock</c> element.
        /// </summary>
        private static void LoadLockElement(XmlPartManagerBase partManager)
        {
            // Both kinds of owner are looked up because o:lock can sit under v:shapetype as well
            // as under v:shape.
            LegacyShapeData shapeData       = partManager.ContextStack.Get<LegacyShapeData>();
            LegacyShapeTypeData shapeType   = partManager.ContextStack.Get<LegacyShapeTypeData>();

            // With neither a shape nor a shapetype on the stack, the element is ignored.
            if (shapeData == null && shapeType == null)
                return;

            ST_Ext? ext;
            bool? aspectRatio, selection, grouping, ungrouping, rotation, rotationLimit, cropping, verticies, adjustHandles, text, shapeTypeOnly;
            OfficeNamespace.ReadLockElement(partManager, out ext, out aspectRatio, out selection, out grouping, out ungrouping, out rotation, out rotationLimit, out cropping, out verticies, out adjustHandles, out text, out shapeTypeOnly);

            // The lock object is attached before its fields are filled. It is a reference, so the
            // owner sees the values set afterwards.
            LegacyShapeLockData lockData = new LegacyShapeLockData();

            // When both are on the stack, the shapetype takes the lock data and the shape gets
            // none.
            if (shapeType != null)
            {
                shapeType.LockElement = lockData;
            }
            else if (shapeData != null)
            {
                shapeData.LockElement = lockData;
            }

            // Only ext, shapetype and rotation are kept; the other attributes are read and
            // dropped, and SaveLockElement passes null for them.
            lockData.Ext        = ext;
            lockData.ShapeType  = shapeTypeOnly;
            lockData.Rotation   = rotation;
        }

        /// <summary>
        /// Loads x:MapOCX as a boolean flag into the shape data.
        /// </summary>
        private static void LoadMapOCXElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            bool value;
            ExcelNamespace.ReadMapOCXElement(partManager, out value);
            shapeData.MapOCX = value;
        }

        /// <summary>
        /// Loads x:Max as an integer into the shape data.
        /// </summary>
        private static void LoadMaxElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            int value;
            ExcelNamespace.ReadMaxElement(partManager, out value);
            shapeData.Max = value;
        }

        /// <summary>
        /// Loads x:Min as an integer into the shape data.
        /// </summary>
        private static void LoadMinElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            int value;
            ExcelNamespace.ReadMinElement(partManager, out value);
            shapeData.Min = value;
        }

        /// <summary>
        /// Loads x:MoveWithCells. For shapes the visitor recomputes it from PositioningMode on
        /// save, so the loaded value only survives on objects the visitor does not touch.
        /// </summary>
        private static void LoadMoveWithCellsElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            bool value;
            ExcelNamespace.ReadMoveWithCellsElement(partManager, out value);
            shapeData.MoveWithCells = value;
        }

        /// <summary>
        /// Loads x:NoThreeD as a boolean flag into the shape data.
        /// </summary>
        private static void LoadNoThreeDElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            bool value;
            ExcelNamespace.ReadNoThreeDElement(partManager, out value);
            shapeData.NoThreeD = value;
        }

        /// <summary>
        /// Loads x:Page as an integer into the shape data.
        /// </summary>
        private static void LoadPageElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            int value;
            ExcelNamespace.ReadPageElement(partManager, out value);
            shapeData.Page = value;
        }

        /// <summary>
        /// Loads a <c>v:path</c> element.
        /// </summary>
        private static void LoadPathElement(XmlPartManagerBase partManager)
        {
            // Like the lock loader, v:path can belong to a shapetype or a shape, so both are
            // looked up.
            LegacyShapeData shapeData       = partManager.ContextStack.Get<LegacyShapeData>();
            LegacyShapeTypeData shapeType   = partManager.ContextStack.Get<LegacyShapeTypeData>();

            if (shapeData == null && shapeType == null)
                return;

            string gradientAngle, id, extrusionColor, textBoxRectangle;
            bool? fillOk, strokeOk, shadowOk, arrowsOk, gradientShapeOk, textPathOk, insetPenOk;
            ST_ConnectType? connectType;
            string textAlignPath, detectMouseClickVertices;
            bool? extrusionOk;
            VmlNamespace.ReadPathElement(partManager, out gradientAngle, out id, out extrusionColor, out textBoxRectangle, out fillOk, out strokeOk, out shadowOk, out arrowsOk, out gradientShapeOk, out textPathOk, out insetPenOk, out connectType, out textAlignPath, out detectMouseClickVertices, out extrusionOk);

            // A new path object replaces any earlier one on the chosen owner; a shapetype takes
            // precedence over a shape.
            LegacyShapePathData pathData = new LegacyShapePathData();

            if (shapeType != null)
            {
                shapeType.PathElement = pathData;
            }
            else if (shapeData != null)
            {
                shapeData.PathElement = pathData;
            }

            // Six attributes are kept; SavePathElement writes exactly these six and null for the
            // rest.
            pathData.ShadowOk       = shadowOk;
            pathData.ExtrusionOk    = extrusionOk;
            pathData.StrokeOk       = strokeOk;
            pathData.FillOk         = fillOk;
            pathData.GradientShapeOk = gradientShapeOk;
            pathData.ConnectType    = connectType;
        }

        /// <summary>
        /// Loads x:PrintObject as a boolean flag into the shape data.
        /// </summary>
        private static void LoadPrintObjectElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            bool value;
            ExcelNamespace.ReadPrintObjectElement(partManager, out value);
            shapeData.PrintObject = value;
        }

        /// <summary>
        /// Loads x:Row as an integer; for comments the visitor overwrites it from the comment's
        /// cell on save.
        /// </summary>
        private static void LoadRowElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            int value;
            ExcelNamespace.ReadRowElement(partManager, out value);
            shapeData.Row = value;
        }

        /// <summary>
        /// Loads x:RowHidden into the shape data; comments get the worksheet's row state instead on
        /// save.
        /// </summary>
        private static void LoadRowHiddenElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            bool value;
            ExcelNamespace.ReadRowHiddenElement(partManager, out value);
            shapeData.RowHidden = value;
        }

        /// <summary>
        /// Loads x:Sel as an integer. SaveSelElement only writes it when SelType is non-empty.
        /// </summary>
        private static void LoadSelElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            int value;
            ExcelNamespace.ReadSelElement(partManager, out value);
            shapeData.Sel = value;
        }

        /// <summary>
        /// Loads x:SelType as text; it also decides whether x:Sel is written.
        /// </summary>
        private static void LoadSelTypeElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            string value;
            ExcelNamespace.ReadSelTypeElement(partManager, out value);
            shapeData.SelType = value;
        }

        /// <summary>
        /// Loads a <c>v:shadow</c> element.
        /// </summary>
        private static void LoadShadowElement(XmlPartManagerBase partManager)
        {
            // Only the presence of v:shadow is recorded. Its attributes are read and dropped, and
            // SaveShadowElement writes a fixed shadow whenever HasShadow is true.
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            string id;
            bool? on;
            ST_ShadowType? type;
            bool? obscured;
            string color, opacity, offset, color2, offset2, origin, matrix;
            VmlNamespace.ReadShadowElement(partManager, out id, out on, out type, out obscured, out color, out opacity, out offset, out color2, out offset2, out origin, out matrix);

            shapeData.HasShadow = true;
        }
        
        /// <summary>
        /// Loads a <c>v:shape</c> element.
        /// </summary>
        private static void LoadShapeElement(XmlPartManagerBase partManager)
        {
            // A shape is only loaded inside the xml root, whose loader pushed this list; a shape
            // found anywhere else is ignored.
            List<LegacyShapeData> parentNode = partManager.ContextStack.Get<List<LegacyShapeData>>();
            if ( parentNode == null )
                return;

            string id, style, href, target, cssClass, title, alt, coordSize, coordOrigin, wrapCoords;
            bool? print;
            string spid;
            bool? oned;
            string regroupId;
            bool? doubleClickNotify, button, userHidden, bullet, hr, hrStd, hrNoShade;
            float? hrPct;
            ST_HrAlign? hrAlign;
            bool? allowInCell, allowOverlap, userDrawn;
            string borderTopColor, borderLeftColor, borderBottomColor, borderRightColor, dgmLayout, dgmNodeKind, dgmLayoutMru;
            ST_InsetMode? insetMode;
            string chromaKey;
            bool? filled;
            string fillColor, opacity;
            bool? stroked;
            string strokeColor, strokeWeight;
            bool? insetPen;
            float? spt;
            ST_ConnectorType? connectorType;
            ST_BWMode? bwMode, bwPure, bwNormal;
            bool? forceDash, oleIcon, ole, preferRelative, clipToWrap, clip;
            string type, adj, path, gfxData, equationXml;
            // All v:shape attributes are read; only seven are copied into the new shape data
            // below.
            VmlNamespace.ReadShapeElement(partManager, out id, out style, out href, out target, out cssClass, out title, out alt, out coordSize, out coordOrigin, out wrapCoords, out print, out spid, out oned, out regroupId, out doubleClickNotify, out button, out userHidden, out bullet, out hr, out hrStd, out hrNoShade, out hrPct, out hrAlign, out allowInCell, out allowOverlap, out userDrawn, out borderTopColor, out borderLeftColor, out borderBottomColor, out borderRightColor, out dgmLayout, out dgmNodeKind, out dgmLayoutMru, out insetMode, out chromaKey, out filled, out fillColor, out opacity, out stroked, out strokeColor, out strokeWeight, out insetPen, out spt, out connectorType, out bwMode, out bwPure, out bwNormal, out forceDash, out oleIcon, out ole, out preferRelative, out clipToWrap, out clip, out type, out adj, out path, out gfxData, out equationXml);
            // The shape data keeps the id, spid, type reference, style, stroked flag, stroke color
            // and inset mode, which is what SaveShapeElement writes back.
            LegacyShapeData shapeData = new LegacyShapeData();

            shapeData.ShapeId = id;
            shapeData.SpId = spid;
            shapeData.Type = type;
            shapeData.Style = style;
            shapeData.Stroked = stroked;
            shapeData.StrokeColor = strokeColor;
            shapeData.InsetMode = insetMode;

            // Adding to the list makes the shape part of LoadedData; pushing it lets the x: and v:
            // child loaders find it with ContextStack.Get.
            parentNode.Add(shapeData);
            partManager.ContextStack.Push(shapeData);
        }
        
        /// <summary>
        /// Loads a <c>v:shapetype</c> element.
        /// </summary>
        private static void LoadShapetypeElement(XmlPartManagerBase partManager)
        {
            // Shapetypes also require the root list, but nothing from them is added to it.
            List<LegacyShapeData> parentNode = partManager.ContextStack.Get<List<LegacyShapeData>>();
            if ( parentNode == null )
                return;

            string id, style, href, target, cssClass, title, alt, coordSize, coordOrigin, wrapCoords;
            bool? print;
            string spid;
            bool? oned;
            string regroupId;
            bool? doubleClickNotify, button, userHidden, bullet, hr, hrStd, hrNoShade;
            float? hrPct;
            ST_HrAlign? hrAlign;
            bool? allowInCell, allowOverlap, userDrawn;
            string borderTopColor, borderLeftColor, borderBottomColor, borderRightColor, dgmLayout, dgmNodeKind, dgmLayoutMru;
            ST_InsetMode? insetMode;
            string chromaKey;
            bool? filled;
            string fillColor, opacity;
            bool? stroked;
            string strokeColor, strokeWeight;
            bool? insetPen;
            float? spt;
            ST_ConnectorType? connectorType;
            ST_BWMode? bwMode, bwPure, bwNormal;
            bool? forceDash, oleIcon, ole, preferRelative, clipToWrap, clip;
            string adj, path, master;
            // Every attribute is read and discarded; SaveXmlElement writes its own shapetype
            // definitions rather than the loaded ones.
            VmlNamespace.ReadShapetypeElement(partManager, out id, out style, out href, out target, out cssClass, out title, out alt, out coordSize, out coordOrigin, out wrapCoords, out print, out spid, out oned, out regroupId, out doubleClickNotify, out button, out userHidden, out bullet, out hr, out hrStd, out hrNoShade, out hrPct, out hrAlign, out allowInCell, out allowOverlap, out userDrawn, out borderTopColor, out borderLeftColor, out borderBottomColor, out borderRightColor, out dgmLayout, out dgmNodeKind, out dgmLayoutMru, out insetMode, out chromaKey, out filled, out fillColor, out opacity, out stroked, out strokeColor, out strokeWeight, out insetPen, out spt, out connectorType, out bwMode, out bwPure, out bwNormal, out forceDash, out oleIcon, out ole, out preferRelative, out clipToWrap, out clip, out adj, out path, out master);
            // The empty object only serves as the owner for child path, lock and stroke data while
            // the shapetype is being read; it is never added to LoadedData.
            partManager.ContextStack.Push(new LegacyShapeTypeData());
        }

        /// <summary>
        /// Loads x:SizeWithCells; like MoveWithCells, the visitor recomputes it for shapes on save.
        /// </summary>
        private static void LoadSizeWithCellsElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            bool value;
            ExcelNamespace.ReadSizeWithCellsElement(partManager, out value);
            shapeData.SizeWithCells = value;
        }

        /// <summary>
        /// Loads a <c>v:stroke</c> element.
        /// </summary>
        private static void LoadStrokeElement(XmlPartManagerBase partManager)
        {
            // v:stroke is only kept under a shapetype; without a LegacyShapeTypeData on the stack,
            // the element is ignored even when a shape is present.
            LegacyShapeTypeData shapeData = partManager.ContextStack.Get<LegacyShapeTypeData>();
            if ( shapeData == null )
                return;

            string id;
            bool? on;
            string weight, color, opacity;
            ST_StrokeLineStyle? lineStyle;
            decimal? miterLimit;
            ST_StrokeJoinStyle? joinStyle;
            ST_StrokeEndCap? endCap;
            string dashStyle;
            ST_FillType? fillType;
            string src;
            ST_ImageAspect? imageAspect;
            string imageSize;
            bool? imageAlignShape;
            string color2;
            ST_StrokeArrowType? startArrow;
            ST_StrokeArrowWidth? startArrowWidth;
            ST_StrokeArrowLength? startArrowLength;
            ST_StrokeArrowType? endArrow;
            ST_StrokeArrowWidth? endArrowWidth;
            ST_StrokeArrowLength? endArrowLength;
            string href, altHref, title;
            bool? forceDash;
            string relationshipId;
            bool? insetPen;
            string relId;
            VmlNamespace.ReadStrokeElement(partManager, out id, out on, out weight, out color, out opacity, out lineStyle, out miterLimit, out joinStyle, out endCap, out dashStyle, out fillType, out src, out imageAspect, out imageSize, out imageAlignShape, out color2, out startArrow, out startArrowWidth, out startArrowLength, out endArrow, out endArrowWidth, out endArrowLength, out href, out altHref, out title, out forceDash, out relationshipId, out insetPen, out relId);
            // Only the join style is kept, in a new object that replaces any stroke data the
            // shapetype already had.
            shapeData.StrokeElement = new LegacyShapeStrokeData()
            {
                JoinStyle = joinStyle,
            };
        }

        /// <summary>
        /// Loads x:TextHAlign as text. Null becomes empty, and because the save side only skips
        /// null, an empty value is written back as an empty element.
        /// </summary>
        private static void LoadTextHAlignElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            string value;
            ExcelNamespace.ReadTextHAlignElement(partManager, out value);
            shapeData.TextHAlign = value ?? string.Empty;
        }

        /// <summary>
        /// Loads x:TextVAlign with the same null-to-empty rule as TextHAlign.
        /// </summary>
        private static void LoadTextVAlignElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            string value;
            ExcelNamespace.ReadTextVAlignElement(partManager, out value);
            shapeData.TextVAlign = value ?? string.Empty;
        }

        /// <summary>
        /// Loads x:Val as an integer into the shape data.
        /// </summary>
        private static void LoadValElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            int value;
            ExcelNamespace.ReadValElement(partManager, out value);
            shapeData.Val = value;
        }

        /// <summary>
        /// Loads x:Visible. For comments the visitor replaces it with the comment's Visible value,
        /// and for other shapes it is cleared on save.
        /// </summary>
        private static void LoadVisibleElement(XmlPartManagerBase partManager)
        {
            LegacyShapeData shapeData = partManager.ContextStack.Get<LegacyShapeData>();
            if ( shapeData == null )
                return;

            bool value;
            ExcelNamespace.ReadVisibleElement(partManager, out value);
            shapeData.Visible = value;
        }

        /// <summary>
        /// Loads a <c>xml</c> element.
        /// </summary>
        private static void LoadXmlElement(XmlPartManagerBase partManager)
        {
            // Each xml root gets a new list. LoadedData exposes it as the part's result, and the
            // stack entry makes it the parent for the shape and shapetype loaders.
            List<LegacyShapeData> loadedShapeData = new List<LegacyShapeData>();
            partManager.LoadedData = loadedShapeData;
            partManager.ContextStack.Push(loadedShapeData);
        }

        // <summary>
        // Internal method for updating the legacy shape data for an anchor element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveAnchorElement(LegacyShapeData shapeData)
        {
            // Example: <x:Anchor>                 3,         16,         24,          9,        29,          1,         14,         21</x:Anchor>
            ExcelNamespace.WriteAnchorElement(this, string.Join(", ", shapeData.AnchorData));
            // x:Anchor is written with no null check. The values are joined with ", ", which the
            // anchor loader trims again on the next load.
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for an AutoFill element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveAutoFillElement(LegacyShapeData shapeData)
        {
            // A null flag means the element was missing on load and nothing set it since, so the
            // element is left out.
            if ( shapeData.AutoFill == null )
                return;

            ExcelNamespace.WriteAutoFillElement(this, shapeData.AutoFill.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for an AutoLine element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveAutoLineElement(LegacyShapeData shapeData)
        {
            // Same rule as AutoFill: x:AutoLine is written only when a value is present.
            if ( shapeData.AutoLine == null )
                return;

            ExcelNamespace.WriteAutoLineElement(this, shapeData.AutoLine.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for an AutoPict element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveAutoPictElement(LegacyShapeData shapeData)
        {
            // x:AutoPict is written only when the loader or visitor gave it a value.
            if ( shapeData.AutoPict == null )
                return;

            ExcelNamespace.WriteAutoPictElement(this, shapeData.AutoPict.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a CF element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveCFElement(LegacyShapeData shapeData)
        {
            // The nullable CF decides whether x:CF appears at all.
            if ( shapeData.CF == null )
                return;

            ExcelNamespace.WriteCFElement(this, shapeData.CF.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a Checked element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveCheckedElement(LegacyShapeData shapeData)
        {
            // x:Checked is written only when the integer state is present.
            if ( shapeData.Checked == null )
                return;

            ExcelNamespace.WriteCheckedElement(this, shapeData.Checked.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for the ClientData element.
        // </summary>
        // <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance being used to save the workbook content.</param>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveClientDataElement(WorkbookSaveManagerExcel2007 saveManager, LegacyShapeData shapeData)
        {
            // x:ClientData is opened with the ObjectType attribute and stays open until the
            // WriteEndElement at the end, so every call in between writes a child. The call order
            // is the order of the children in the output.
            ExcelNamespace.WriteClientDataElement(this, shapeData.ObjectType);
            // The shape's path and lock data are written first, inside ClientData; each writer
            // returns at once when its data is null.
            this.SavePathElement(shapeData.PathElement);
            this.SaveLockElement(shapeData.LockElement);

            // The textbox subtree cached at load is replayed as it was read.
            if (shapeData.TextBoxCache != null)
            {
                this.XmlWriteManager.WriteUnknownStructure(shapeData.TextBoxCache);
            }

            this.SaveMoveWithCellsElement(shapeData);
            this.SaveSizeWithCellsElement(shapeData);
            // Anchor is the one x: child written without a presence check; the calls around it
            // each skip a value that is missing.
            this.SaveAnchorElement(shapeData);
            this.SaveRowElement(shapeData);
            this.SaveColumnElement(shapeData);
            this.SaveVisibleElement(shapeData);
            this.SaveRowHiddenElement(shapeData);
            this.SaveColHiddenElement(shapeData);
            this.SaveDefaultSizeElement(shapeData);
            this.SavePrintObjectElement(shapeData);
            this.SaveAutoFillElement(shapeData);
            this.SaveAutoLineElement(shapeData);
            this.SaveValElement(shapeData);
            this.SaveMinElement(shapeData);
            this.SaveMaxElement(shapeData);
            this.SaveIncElement(shapeData);
            this.SavePageElement(shapeData);
            this.SaveDxElement(shapeData);
            this.SaveCFElement(shapeData);
            this.SaveAutoPictElement(shapeData);
            this.SaveMapOCXElement(shapeData);
            this.SaveFmlaLinkElement(shapeData);
            // FmlaMacro needs the save manager to turn the parsed Formula back into text.
            this.SaveFmlaMacroElement(saveManager, shapeData);
            this.SaveFmlaRangeElement(shapeData);
            this.SaveSelElement(shapeData);
            this.SaveSelTypeElement(shapeData);
            this.SaveLCTElement(shapeData);
            this.SaveDropStyleElement(shapeData);
            this.SaveDropLinesElement(shapeData);
            this.SaveTextHAlignElement(shapeData);
            this.SaveTextVAlignElement(shapeData);
            this.SaveCheckedElement(shapeData);
            this.SaveNoThreeDElement(shapeData);
            this.SaveFirstButtonElement(shapeData);    
            // Closes x:ClientData; SaveShapeElement then closes the enclosing v:shape.
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a ColHidden element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveColHiddenElement(LegacyShapeData shapeData)
        {
            // x:ColHidden is written only when set; for comments the visitor always sets it from
            // the worksheet.
            if ( shapeData.ColHidden == null )
                return;

            ExcelNamespace.WriteColHiddenElement(this, shapeData.ColHidden.Value);
            this.XmlWriteManager.WriteEndElement();
        }

         // <summary>
        // Internal method for updating the legacy shape data for a Column element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveColumnElement(LegacyShapeData shapeData)
        {
            // x:Column is written only when set; comments get it from their cell.
            if ( shapeData.Column == null )
                return;

            ExcelNamespace.WriteColumnElement(this, shapeData.Column.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a DefaultSize element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveDefaultSizeElement(LegacyShapeData shapeData)
        {
            // x:DefaultSize is written only when a value is present.
            if ( shapeData.DefaultSize == null )
                return;

            ExcelNamespace.WriteDefaultSizeElement(this, shapeData.DefaultSize.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a DropLines element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveDropLinesElement(LegacyShapeData shapeData)
        {
            // x:DropLines is written only when a value is present.
            if ( shapeData.DropLines == null )
                return;

            ExcelNamespace.WriteDropLinesElement(this, shapeData.DropLines.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a DropStyle element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveDropStyleElement(LegacyShapeData shapeData)
        {
            // DropStyle is text, so both null and empty count as absent.
            if ( string.IsNullOrEmpty(shapeData.DropStyle) )
                return;

            ExcelNamespace.WriteDropStyleElement(this, shapeData.DropStyle);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a Dx element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveDxElement(LegacyShapeData shapeData)
        {
            // x:Dx is written only when a value is present.
            if ( shapeData.Dx == null )
                return;

            ExcelNamespace.WriteDxElement(this, shapeData.Dx.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a FirstButton element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveFirstButtonElement(LegacyShapeData shapeData)
        {
            // x:FirstButton is written only when a value is present.
            if ( shapeData.FirstButton == null )
                return;

            ExcelNamespace.WriteFirstButtonElement(this, shapeData.FirstButton.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a FmlaLink element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveFmlaLinkElement(LegacyShapeData shapeData)
        {
            // Empty counts as absent, which matches the loader turning a missing value into an
            // empty string.
            if ( string.IsNullOrEmpty(shapeData.FmlaLink) )
                return;

            ExcelNamespace.WriteFmlaLinkElement(this, shapeData.FmlaLink);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a FmlaMacro element.
        // </summary>
        // <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance being used to save the workbook content.</param>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveFmlaMacroElement(WorkbookSaveManagerExcel2007 saveManager, LegacyShapeData shapeData)
        {
            // A macro that failed to parse on load stays null here and no x:FmlaMacro is written.
            if ( shapeData.FmlaMacro == null )
                return;

            // GetSerializableFormula converts the Formula object back into the text stored in the
            // element.
            ExcelNamespace.WriteFmlaMacroElement(this, saveManager.GetSerializableFormula(shapeData.FmlaMacro));
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a FmlaRange element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveFmlaRangeElement(LegacyShapeData shapeData)
        {
            // Null or empty FmlaRange means the element is left out.
            if ( string.IsNullOrEmpty(shapeData.FmlaRange) )
                return;

            ExcelNamespace.WriteFmlaRangeElement(this, shapeData.FmlaRange);
            this.XmlWriteManager.WriteEndElement();
        }

           // <summary>
        // Internal method for updating the legacy shape data for a IncElement element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveIncElement(LegacyShapeData shapeData)
        {
            // x:Inc is written only when a value is present.
            if ( shapeData.Inc == null )
                return;

            ExcelNamespace.WriteIncElement(this, shapeData.Inc.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a LCT element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveLCTElement(LegacyShapeData shapeData)
        {
            // Null or empty LCT means the element is left out.
            if ( string.IsNullOrEmpty(shapeData.LCT) )
                return;

            ExcelNamespace.WriteLCTElement(this, shapeData.LCT);
            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Internal method for updating the legacy shape data for a <c>v:control/o:lock</c> element.
        /// </summary>
        /// <param name="lockData">A <see cref="LegacyShapeLockData"/> instance.</param>
        private void SaveLockElement(LegacyShapeLockData lockData)
        {
            // Shapes and shapetypes without lock data get no o:lock element.
            if (lockData == null)
                return;

            // Only the ext, rotation and shapetype arguments carry values; the positions for all
            // other lock attributes are passed as null.
            OfficeNamespace.WriteLockElement(this, lockData.Ext, null, null, null, null, lockData.Rotation, null, null, null, null, null, lockData.ShapeType);
            this.XmlWriteManager.WriteEndElement();
        }

          // <summary>
        // Internal method for updating the legacy shape data for a Maximum element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveMaxElement(LegacyShapeData shapeData)
        {
            // x:Max is written only when a value is present.
            if ( shapeData.Max == null )
                return;

            ExcelNamespace.WriteMaxElement(this, shapeData.Max.Value);
            this.XmlWriteManager.WriteEndElement();
        }

           // <summary>
        // Internal method for updating the legacy shape data for a Minimum element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveMinElement(LegacyShapeData shapeData)
        {
            // x:Min is written only when a value is present.
            if ( shapeData.Min == null )
                return;

            ExcelNamespace.WriteMinElement(this, shapeData.Min.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a MapOCX element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveMapOCXElement(LegacyShapeData shapeData)
        {
            // x:MapOCX is written only when a value is present.
            if ( shapeData.MapOCX == null )
                return;

            ExcelNamespace.WriteMapOCXElement(this, shapeData.MapOCX.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a MoveWithCells element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveMoveWithCellsElement(LegacyShapeData shapeData)
        {
            // x:MoveWithCells is written only when set; for shapes, the PositioningMode switch in
            // the visitor decides this.
            if ( shapeData.MoveWithCells == null )
                return;

            ExcelNamespace.WriteMoveWithCellsElement(this, shapeData.MoveWithCells.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a NoThreeD element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveNoThreeDElement(LegacyShapeData shapeData)
        {
            // x:NoThreeD is written only when a value is present.
            if ( shapeData.NoThreeD == null )
                return;

            ExcelNamespace.WriteNoThreeDElement(this, shapeData.NoThreeD.Value);
            this.XmlWriteManager.WriteEndElement();
        }

         // <summary>
        // Internal method for updating the legacy shape data for a Page element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SavePageElement(LegacyShapeData shapeData)
        {
            // x:Page is written only when a value is present.
            if ( shapeData.Page == null )
                return;

            ExcelNamespace.WritePageElement(this, shapeData.Page.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Saves a <c>v:path</c> element.
        /// </summary>
        private void SavePathElement(LegacyShapePathData pathData)
        {
            // No path data means no v:path element.
            if ( pathData == null )
                return;

            // The six values the path loader keeps, or that SaveXmlElement sets on its shapetypes,
            // are written; every other path attribute is passed as null.
            VmlNamespace.WritePathElement(this, null, null, null, null, pathData.FillOk, pathData.StrokeOk, pathData.ShadowOk, null, pathData.GradientShapeOk, null, null, pathData.ConnectType, null, null, pathData.ExtrusionOk);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a PrintObject element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SavePrintObjectElement(LegacyShapeData shapeData)
        {
            // x:PrintObject is written only when a value is present.
            if ( shapeData.PrintObject == null )
                return;

            ExcelNamespace.WritePrintObjectElement(this, shapeData.PrintObject.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a Row element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveRowElement(LegacyShapeData shapeData)
        {
            // x:Row is written only when set; comments take it from their cell.
            if ( shapeData.Row == null )
                return;

            ExcelNamespace.WriteRowElement(this, shapeData.Row.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a RowHidden element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveRowHiddenElement(LegacyShapeData shapeData)
        {
            // x:RowHidden is written only when a value is present.
            if ( shapeData.RowHidden == null )
                return;

            ExcelNamespace.WriteRowHiddenElement(this, shapeData.RowHidden.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a Selection element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveSelElement(LegacyShapeData shapeData)
        {
            // x:Sel depends on SelType rather than on Sel itself, so a Sel value without a SelType
            // is not written, and Sel is passed to the writer as it is.
            if ( string.IsNullOrEmpty(shapeData.SelType) )
                return;

            ExcelNamespace.WriteSelElement(this, shapeData.Sel);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a SelType element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveSelTypeElement(LegacyShapeData shapeData)
        {
            // x:SelType is written only when it is a non-empty string.
            if ( string.IsNullOrEmpty(shapeData.SelType) )
                return;

            ExcelNamespace.WriteSelTypeElement(this, shapeData.SelType);
            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Saves a <c>v:shadow</c> element.
        /// </summary>
        private void SaveShadowElement()
        {
            // The shadow is always written the same way: on, single, obscured and black. Whatever
            // shadow attributes were loaded are not reproduced.
            VmlNamespace.WriteShadowElement(this, null, true, ST_ShadowType.Single, true, "black", null, null, null, null, null, null);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a Shape element.
        // </summary>
        // <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance being used to save the workbook content.</param>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveShapeElement(WorkbookSaveManagerExcel2007 saveManager, LegacyShapeData shapeData)
        {
            string fillColor = null;
            // Only a solid resolved fill gives a fill color; its color is resolved against the
            // workbook and written as an HTML color string.
            ShapeFillSolid solidFill = shapeData.Shape.FillResolved as ShapeFillSolid;
            if ( solidFill != null )
                fillColor = Utilities.ColorToHtml(Utilities.ToNative(solidFill.ColorInfo.GetResolvedColorInternal(saveManager.Workbook, false, false)));

            // An explicit no-fill becomes filled="false". Any other fill type leaves both filled
            // and fillColor as null.
            bool? filled = null;
            if ( shapeData.Shape.FillResolved is ShapeFillNoFill )
                filled = false;

            // The non-null arguments are id, style, spid, inset mode, filled, fill color, stroked,
            // stroke color and the shapetype reference; every other v:shape attribute is passed as
            // null.
            VmlNamespace.WriteShapeElement(this, shapeData.ShapeId, shapeData.Style, null, null, null, null, null, null, null, null, null, shapeData.SpId, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, shapeData.InsetMode, null, filled, fillColor, null, shapeData.Stroked, shapeData.StrokeColor, null, null, null, null, null, null, null, null, null, null, null, null, null, shapeData.Type, null, null, null, null);

            // The shadow has to be written before ClientData so it ends up inside v:shape ahead of
            // x:ClientData.
            if ( shapeData.HasShadow )
            {
                this.SaveShadowElement();
            }

            this.SaveClientDataElement(saveManager, shapeData);
            // Closes the v:shape opened above, after all of its children.
            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Saves a <c>v:shapetype</c> element.
        /// </summary>
        private void SaveShapetypeElement(LegacyShapeTypeData shapeTypeData)
        {
            // Only id, coordsize, spt and path are written on the shapetype; these are the values
            // set in SaveXmlElement.
            VmlNamespace.WriteShapetypeElement(this, shapeTypeData.Id, null, null, null, null, null, null, shapeTypeData.Coordsize, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, shapeTypeData.Spt, null, null, null, null, null, null, null, null, null, null, null, shapeTypeData.Path, null);
            
            // Children are written in the order stroke, path, lock; each is skipped when its data
            // is null.
            this.SaveStrokeElement(shapeTypeData.StrokeElement);
            this.SavePathElement(shapeTypeData.PathElement);
            this.SaveLockElement(shapeTypeData.LockElement);

            // Closes the v:shapetype element.
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a SizeWithCells element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveSizeWithCellsElement(LegacyShapeData shapeData)
        {
            // x:SizeWithCells is written only when set; for shapes, the PositioningMode switch
            // decides this.
            if ( shapeData.SizeWithCells == null )
                return;

            ExcelNamespace.WriteSizeWithCellsElement(this, shapeData.SizeWithCells.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Saves a <c>v:stroke</c> element.
        /// </summary>
        private void SaveStrokeElement(LegacyShapeStrokeData strokeData)
        {
            // No stroke data means no v:stroke element.
            if ( strokeData == null )
                return;

            // Only the join style is passed; every other stroke attribute is null.
            VmlNamespace.WriteStrokeElement(this, null, null, null, null, null, null, null, strokeData.JoinStyle, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a TextHAlign element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveTextHAlignElement(LegacyShapeData shapeData)
        {
            // Only null is skipped here, so the empty string the loader stores for a missing value
            // still produces an empty x:TextHAlign.
            if ( shapeData.TextHAlign == null )
                return;

            ExcelNamespace.WriteTextHAlignElement(this, shapeData.TextHAlign);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a TextVAlign element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveTextVAlignElement(LegacyShapeData shapeData)
        {
            // Same rule as TextHAlign: an empty string is still written, only null is skipped.
            if ( shapeData.TextVAlign == null )
                return;

            ExcelNamespace.WriteTextVAlignElement(this, shapeData.TextVAlign);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a Val element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveValElement(LegacyShapeData shapeData)
        {
            // x:Val is written only when a value is present.
            if ( shapeData.Val == null )
                return;

            ExcelNamespace.WriteValElement(this, shapeData.Val.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for updating the legacy shape data for a Visible element.
        // </summary>
        // <param name="shapeData">A <see cref="LegacyShapeData"/> instance.</param>
        private void SaveVisibleElement(LegacyShapeData shapeData)
        {
            // x:Visible is written only when set; comments always have it set by the visitor, and
            // it is cleared for other shapes.
            if ( shapeData.Visible == null )
                return;

            ExcelNamespace.WriteVisibleElement(this, shapeData.Visible.Value);
            this.XmlWriteManager.WriteEndElement();
        }

        // <summary>
        // Internal method for saving the xml element for this part manager's drawing VML nodes
        // </summary>
        // <param name="saveManager">The <see cref="WorkbookSaveManagerExcel2007"/> instance being used to save the workbook.</param>
        private void SaveXmlElement(WorkbookSaveManagerExcel2007 saveManager)
        {
            // This is the list SaveCore pushed from its context; without it the part gets no
            // content at all.
            List<WorksheetShape> shapes = this.ContextStack.Get<List<WorksheetShape>>();
            if ( shapes == null )
                return;

            List<LegacyShapeData> shapeDatas = new List<LegacyShapeData>();

            bool cellCommentsPresent = false;
            bool shapesPresent = false;
            foreach ( WorksheetShape shape in shapes )
            {
                // An UnknownShape reuses the shape data stored on it at load; cell comments get a
                // new object. Any other shape type, and an UnknownShape whose data is null, is
                // skipped.
                UnknownShape unknownShape = shape as UnknownShape;
                LegacyShapeData shapeData = null;
                if ( unknownShape != null )
                {
                    shapeData = (LegacyShapeData) unknownShape.ShapeData2007;
                }
                else if ( shape is WorksheetCellComment )
                {
                    // Create a new holder object to fill with resolved values
                    shapeData = new LegacyShapeData();
                }

                if ( shapeData == null )
                    continue;

                // These flags decide which of the two standard shapetype definitions are written
                // before the shapes.
                if ( shape is WorksheetCellComment )
                    cellCommentsPresent = true;
                else
                    shapesPresent = true;

                // The visitor fills the shape data from the worksheet shape. For an UnknownShape
                // this changes its stored load-time data in place.
                shape.Accept(UpdateLegacyShapeData.Instance, shapeData);
                shapeDatas.Add(shapeData);
            }

            List<LegacyShapeTypeData> rootShapeTypes = new List<LegacyShapeTypeData>();
            if ( cellCommentsPresent ) // The shape objects for Comments need to include these legacy shape type nodes
            {
                // The id "_x0000_t202" is the target of the "#_x0000_t202" Type that
                // VisitWorksheetCellComment gives every comment.
                LegacyShapeTypeData t202 = new LegacyShapeTypeData();
                t202.Id = "_x0000_t202";
                t202.Coordsize = "21600,21600";
                // Spt 202 matches the number in the id; the coordsize and path strings are written
                // exactly as given.
                t202.Spt = 202f;
                t202.Path = "m,l,21600r21600,l21600,xe";
                t202.StrokeElement = new LegacyShapeStrokeData();
                t202.StrokeElement.JoinStyle = ST_StrokeJoinStyle.Miter;
                t202.PathElement = new LegacyShapePathData();
                // Comments' shapetype turns on GradientShapeOk with a Rect connect type and has no
                // lock element.
                t202.PathElement.GradientShapeOk = true;
                t202.PathElement.ConnectType = ST_ConnectType.Rect;

                rootShapeTypes.Add(t202);
            }

            if ( shapesPresent ) // The shape objects for Shapes need to include these legacy shape type nodes
            {
                // A second definition is added only when at least one non-comment shape is
                // written.
                LegacyShapeTypeData t201 = new LegacyShapeTypeData();
                t201.Id = "_x0000_t201";
                t201.Coordsize = "21600,21600";
                t201.Spt = 201f;
                t201.Path = "m,l,21600r21600,l21600,xe";
                t201.StrokeElement = new LegacyShapeStrokeData();
                t201.StrokeElement.JoinStyle = ST_StrokeJoinStyle.Miter;
                t201.PathElement = new LegacyShapePathData();
                // Unlike t202, this shapetype turns off the shadow, extrusion, stroke and fill
                // flags and carries a lock with Ext Edit and ShapeType true.
                t201.PathElement.ShadowOk = false;
                t201.PathElement.ExtrusionOk = false;
                t201.PathElement.StrokeOk = false;
                t201.PathElement.FillOk = false;
                t201.PathElement.ConnectType = ST_ConnectType.Rect;
                t201.LockElement = new LegacyShapeLockData();
                t201.LockElement.Ext = ST_Ext.Edit;
                t201.LockElement.ShapeType = true;

                rootShapeTypes.Add(t201);
            }
            
            // The root xml element is written with no attributes of its own.
            EmptyNamespace.WriteXmlElement(this, null, null);
            
            // The Excel namespace is declared once on the root, which covers every x: child
            // written below.
            this.XmlWriteManager.WriteNamespaceDeclaration(ExcelNamespace.Instance, false);
            // All shapetypes come before all shapes, with t202 first and t201 second when both are
            // present.
            rootShapeTypes.ForEach(this.SaveShapetypeElement);
            // The shapes are written in the same order as the worksheet shape list they came from.
            shapeDatas.ForEach(s => this.SaveShapeElement(saveManager, s));

            // Closes the xml root after the last shape.
            this.XmlWriteManager.WriteEndElement();
        }
     
        /// <summary>
        /// Shortcut to accessing the excel document manager
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            // Every access casts the base DocumentManager again; nothing is stored in a field.
            get { return GetExcelDocumentManager(this); }
        }

        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
        {
            // The direct cast throws InvalidCastException if the part manager belongs to any other
            // kind of document manager.
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }

        // <summary>
        // Visitor class for updating legacy shape data components based on the worksheet shape.
        // </summary>
        public class UpdateLegacyShapeData : WorksheetShapeVisitor<LegacyShapeData, bool>
        {
            // <summary>
            // The singleton instance
            // </summary>
            public static readonly UpdateLegacyShapeData Instance = new UpdateLegacyShapeData();

            // <summary>
            // Private Ctor for singleton pattern
            // </summary>
            private UpdateLegacyShapeData()
            {
            }

            // <summary>
            // Updates the resolved value of the object with the format class.
            // </summary>
            // <param name="value">The cell to visit.</param>
            // <param name="shapeData">The LegacyShapeData to update.</param>
            // <returns>Always returns <c>true</c>.</returns>
            public override bool VisitWorksheetCellComment(WorksheetCellComment value, LegacyShapeData shapeData)
            {
                // A null target leaves nothing to fill and the visit still reports true.
                if ( shapeData == null )
                    return true;

                // A comment whose cell has no worksheet keeps the blank shape data it was given.
                Worksheet worksheet = value.Cell.Worksheet;
                if ( worksheet == null )
                    return true;

                // The hidden flags come from the worksheet's current column and row state, so
                // hiding the comment's column or row changes what is saved.
                shapeData.ColHidden = worksheet.IsColumnHidden(value.Cell.ColumnIndexInternal);
                shapeData.Column = value.Cell.ColumnIndexInternal;
                shapeData.RowHidden = worksheet.IsRowHidden(value.Cell.RowIndex);
                shapeData.Row = value.Cell.RowIndex;
                // Comments always get a shadow, which SaveShapeElement writes as the fixed
                // v:shadow.
                shapeData.HasShadow = true;
                shapeData.InsetMode = ST_InsetMode.Auto; // Needed by Excel 2007
                shapeData.ObjectType = Infragistics.Documents.OfficeOpenXml.Excel.ST_ObjectType.Note;
                // This reference only resolves because SaveXmlElement writes the t202 shapetype
                // whenever a comment is present.
                shapeData.Type = "#_x0000_t202"; // Standard

                // The base handling runs after the comment-specific fields are set; Visible is
                // assigned afterwards, so it ends up as the comment's own value.
                base.VisitWorksheetCellComment(value, shapeData);
                shapeData.Visible = value.Visible;

                return true;
            }
            // <summary>
            // Updates the resolved value of the object with the format class.
            // </summary>
            // <param name="value">The cell to visit.</param>
            // <param name="shapeData">The LegacyShapeData to update.</param>
            // <returns>Always returns <c>true</c>.</returns>
            public override bool VisitWorksheetShape(WorksheetShape value, LegacyShapeData shapeData)
            {
                if ( shapeData == null )
                    return true;

                // Fills AnchorData from the shape, which SaveAnchorElement then writes with no
                // presence check.
                shapeData.InitializeAnchorData(value);

                // The spid is built from the numeric shape id, for example ShapeId 1025 gives
                // "_x0000_s1025".
                shapeData.SpId = "_x0000_s" + (int)value.ShapeId;
                // Clearing Visible means non-comment shapes never get an x:Visible element; hidden
                // shapes are marked in the style string instead.
                shapeData.Visible = null;
                // Runs when either the shape itself or the resolved visibility of the shape data
                // is hidden.
                if ( !value.Visible || !shapeData.VisibleResolved )
                {
                    string style = shapeData.Style ?? "";
                    // Make sure we remove those values if they exists first
                    string newStyle = style;
                    // Any existing visibility entry is removed first so the style ends up with
                    // exactly one.
                    int index = newStyle.IndexOf("visibility:");
                    if ( 0 <= index )
                    {
                        // With a following semicolon the entry and that semicolon are removed;
                        // without one, everything from the entry to the end is cut off.
                        int endIndex = newStyle.IndexOf(";", index);
                        if ( endIndex < 0 )
                            newStyle = newStyle.Remove(index);
                        else
                            newStyle = newStyle.Remove(index, endIndex - index + 1);
                    }

                    // A non-empty remainder gets a separator before the new entry.
                    if ( 0 < newStyle.Length )
                        newStyle += ";";

                    // For example "position:absolute;visibility:visible;width:10pt" becomes
                    // "position:absolute;width:10pt;visibility:hidden", and an empty style becomes
                    // "visibility:hidden".
                    newStyle += "visibility:hidden";

                    shapeData.Style = newStyle;
                }

                // A link to a cell with no row object is removed from the shape itself, so this
                // visitor changes the worksheet shape as well as the shape data.
                if ( value.FormulaLinkCell != null )
                {
                    // Double check that the referenced cell is row level
                    //
                    if ( value.FormulaLinkCell.Row != null )
                        shapeData.FmlaLink = value.FormulaLinkCell.ToString(CellReferenceMode.A1, false, false, false);
                    else
                        value.FormulaLinkCell = null;
                }

                // Default and MoveAndSizeWithCells clear both flags, so neither element is
                // written. MoveWithCells writes only SizeWithCells=true, and
                // DontMoveOrSizeWithCells writes both as true. A mode not listed leaves the flags
                // as they were.
                switch ( value.PositioningMode )
                {
                    case ShapePositioningMode.Default:
                        shapeData.MoveWithCells = null;
                        shapeData.SizeWithCells = null;
                        break;
                    case ShapePositioningMode.MoveAndSizeWithCells:
                        shapeData.MoveWithCells = null;
                        shapeData.SizeWithCells = null;
                        break;
                    case ShapePositioningMode.MoveWithCells:
                        shapeData.MoveWithCells = null;
                        shapeData.SizeWithCells = true;
                        break;
                    case ShapePositioningMode.DontMoveOrSizeWithCells:
                        shapeData.MoveWithCells = true;
                        shapeData.SizeWithCells = true;
                        break;
                }
                // The result is always true; callers get nothing from it.
                return true;
            }
        }
    }
}
