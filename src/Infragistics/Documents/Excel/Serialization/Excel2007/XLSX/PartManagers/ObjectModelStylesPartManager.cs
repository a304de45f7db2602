/*
 * Reads and writes the stylesheet part of a SpreadsheetML workbook. When loading, static element
 * handlers read each element's attributes through SpreadsheetMLMain. They build intermediate
 * objects (FormatInfo, StyleInfo, FillInfo, BorderInfo, ColorInfo, DxfInfo) and push them on the
 * part manager's context stack, so nested elements attach to their parent. Part-level objects are
 * also appended to the load manager's lists, where a list position is the index the file uses.
 * LoadStyleSheetEndElement then resolves fonts, style formats, named styles and cell formats in
 * that order, because each step reads what the previous one built. Saving starts at SaveCore and
 * writes every child of the stylesheet in a fixed order from the save manager's collections; each
 * Save method opens an element, writes its children and closes it with WriteEndElement. The static
 * helpers that take a part manager can also write dxfs, borders, fills and number formats for
 * other parts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    #region ObjectModelStylesPartManager

    internal partial class ObjectModelStylesPartManager : StylesPartManager
    {
        #region PartManager Overrides


        /// <summary>
        /// Entry point for writing the part: the whole stylesheet is written from the collections
        /// the save manager already holds, and nothing here fills or reorders those collections.
        /// </summary>
        protected override WorkItem SaveCore(object context)
        {
            SaveStyleSheetElement(this.ExcelDocumentManager.SaveManager);
            
            // Saving finishes synchronously, so no follow-up work item is returned.
            return null;
        }

        #endregion
        
        #region CT_Stylesheet Elements

        /// <summary>
        /// Runs on the stylesheet start element and reads no attributes. Its only effect is to
        /// switch a transitional document to strict when this part's namespace URI is the strict
        /// one, so any code that reads DocumentManager.Conformance afterwards sees strict.
        /// </summary>
        private static void LoadStyleSheetElement(XmlPartManagerBase partManager)
        {            
            // Backwards compatibility for file incorrectly saved with strict even though there's no 
            // such thing as a strict conformance for styles part. 
            if (partManager.DocumentManager.Conformance == ST_ConformanceClass.transitional &&
                partManager.XmlReadManager.NamespaceUriRaw == SpreadsheetMLMain.Instance.GetNamespaceUri(ST_ConformanceClass.strict))            
                partManager.DocumentManager.UpdateConformance(ST_ConformanceClass.strict);            
        }

        /// <summary>
        /// Handler for the end of loading of a stylesheet part.
        /// </summary>
        private static void LoadStyleSheetEndElement(XmlPartManagerBase partManager)
        {
            // Runs once the whole part has been read, so every load manager list is complete. The
            // steps below run in dependency order: defaults first, then fonts, style formats,
            // named styles and cell formats last. Each step reads objects that an earlier step
            // created or filled.
            WorkbookLoadManagerExcel2007 loadManager = GetExcelDocumentManager(partManager).LoadManager;

            #region Create Defaults

            // If the collection are empty, create an default style
            if (loadManager.CellStyles.Count == 0)
            {
                // An empty cellStyles list gets one default StyleInfo. That entry still goes
                // through the range check in the loop below like any loaded entry. If cell formats
                // exist, the first one is replaced by a blank FormatInfo, which drops whatever the
                // file gave it.
                loadManager.CellStyles.Add(new StyleInfo());

                // If there are no style copies (CellXfs), we should not try to modify the list.
                if (loadManager.CellXfs.Count > 0)
                    loadManager.CellXfs[0] = new FormatInfo();
            }

            // At least one style format is guaranteed so that index 0 is valid for the default
            // style and for ParseFormatInfos.
            if (loadManager.CellStyleXfs.Count == 0)
                loadManager.CellStyleXfs.Add(new FormatInfo());

            #endregion // Create Defaults

            #region Update Fonts that have Theme colors and indexed colors

            // Fills loadManager.Fonts from FontColorInfos. It runs before both ParseFormatInfos
            // calls, so the font list is complete by the time format data is created from the xfs.
            ParseFontInfos(loadManager);

            #endregion // Update Fonts that have Theme colors

            #region Update CellXfs and CellStyleXfs to map FontColors and Fonts

            // Get the FontData and FontColorInfo based on indexes.
            ParseFormatInfos(loadManager, loadManager.CellStyleXfs);

            #endregion // Update CellXfs and CellStyleXfs to map FontColors and Fonts

            #region Update CellStyle names to NamedStyles and create StylesByCellXf

            // A cellStyle becomes a workbook style only when its CellStyleXfId indexes an existing
            // style format. Negative or too-large indexes are skipped without an error, and the
            // created style shares the format data built for that style format.
            foreach(StyleInfo styleInfo in loadManager.CellStyles)
            {
                // If the index is valid then use it
                if (styleInfo.CellStyleXfId > -1 &&
                    styleInfo.CellStyleXfId < loadManager.CellStyleXfs.Count)
                {
                    // FormatDataObject was stored on each style format by the ParseFormatInfos
                    // call on CellStyleXfs just above, so it is set for every index that passes
                    // the range check.
                    WorksheetCellFormatData cellFormatData = loadManager.CellStyleXfs[styleInfo.CellStyleXfId].FormatDataObject;

                    // Fall back to use the style name to find it in our builtin styles array
                    // in case the BuiltinId was not set
                    if (styleInfo.BuiltinId == null)
                    {
                        BuiltInStyleInfo builtinStyleInfo;
                        // The name lookup runs only when the file gave no builtinId. A matching
                        // name supplies both the built-in type and its outline level, so the style
                        // is then created as a built-in style rather than a user-defined one.
                        if (WorkbookStyleCollection.StyleTypesByName.TryGetValue(styleInfo.Name, out builtinStyleInfo))
                        {
                            styleInfo.BuiltinId = (uint)builtinStyleInfo.Type;
                            styleInfo.OutlineStyle = builtinStyleInfo.OutlineLevel;
                        }
                    }

                    WorkbookStyle style;

                    // There are four outcomes: built-in hidden, built-in visible, user-defined
                    // hidden and user-defined visible. Built-in styles are constructed here and
                    // passed to the collection; user-defined styles are created by the collection
                    // from the format data and the name.
                    if (styleInfo.BuiltinId != null)
                    {
                        // Convert.ToByte takes the nullable outline level as an object. A null
                        // level becomes 0, and a level above 255 throws OverflowException, which
                        // nothing here catches.
                        var builtinStyle = new WorkbookBuiltInStyle(loadManager.Workbook, 
                            cellFormatData, 
                            (BuiltInStyleType)styleInfo.BuiltinId.Value, 
                            Convert.ToByte(styleInfo.OutlineStyle));
                        
                        // The customBuiltin flag from the file is kept on the built-in style, and
                        // SaveCellStyleElement writes the StyleInfo flag back out.
                        builtinStyle.IsCustomized = styleInfo.CustomBuiltin;

                        // The hidden flag picks which collection method is called. Both the hidden
                        // and the visible path return the WorkbookStyle that is then recorded by
                        // index.
                        if (styleInfo.Hidden)
                            style = loadManager.Workbook.Styles.AddHiddenStyle(builtinStyle);
                        else
                            style = loadManager.Workbook.Styles.Add(builtinStyle);
                    }
                    else if (styleInfo.Hidden)
                    {
                        style = loadManager.Workbook.Styles.AddHiddenUserDefinedStyle(
                            cellFormatData, 
                            styleInfo.Name);
                    }
                    else
                    {
                        style = loadManager.Workbook.Styles.AddUserDefinedStyle(
                            cellFormatData,
                            styleInfo.Name); 
                    }

                    // Now add this style to the dictionary using the index as a key.
                    if (!loadManager.StylesByCellStyleXfId.ContainsKey(styleInfo.CellStyleXfId))
                        loadManager.StylesByCellStyleXfId.Add(styleInfo.CellStyleXfId, style);
                }
            }

            #endregion // Update CellStyle names to NamedStyles and create StylesByCellXf

            #region Update CellFormats and CellFormatOverrides

            // CellXfs are parsed only after the named styles are built, since cell formats refer
            // to styles through CellStyleXfId and StylesByCellStyleXfId must be filled first.
            ParseFormatInfos(loadManager, loadManager.CellXfs);

            #endregion // Update CellFormats and CellFormatOverrides
        }

        /// <summary>
        /// Walks FontColorInfos in file order, so a font's position in loadManager.Fonts equals its
        /// fontId in the file. Fonts read inside a dxf never enter FontColorInfos, so they cannot
        /// shift those positions.
        /// </summary>
        private static void ParseFontInfos(WorkbookLoadManagerExcel2007 loadManager)
        {
            foreach (ColorInfo colorInfo in loadManager.FontColorInfos)
            {
                WorkbookFontData fontData = colorInfo.FontDataObject;

                // Colors are resolved here and not in LoadFontElement, so the whole part has been
                // read by now. That includes the indexedColors palette near the end of the
                // stylesheet, which LoadIndexedColorsEndElement applies to the workbook.
                fontData.ColorInfo = colorInfo.ResolveColorInfo(loadManager);

                // If this is the first font element then we'll use is as the default one.
                if (loadManager.Fonts.Count == 0)
                    loadManager.Workbook.Fonts.DefaultElement = fontData;

                loadManager.Fonts.Add(fontData);
            }
        }

        /// <summary>
        /// Builds one WorksheetCellFormatData for every FormatInfo in list order and stores it back
        /// on that FormatInfo. Later lookups by index, such as the style loop over CellStyleXfs,
        /// then reach the same object. isStyleList compares references, so only the load manager's
        /// own CellStyleXfs list counts as the style list.
        /// </summary>
        private static void ParseFormatInfos(WorkbookLoadManagerExcel2007 loadManager, List<FormatInfo> formatInfos)
        {
            // Indexes come from CellXfs or CellStyleXfs so use the appropriate collections.
            bool isStyleList = formatInfos == loadManager.CellStyleXfs;

            // Example: a CellXfs list with three entries sets the workbook's default cell format
            // from entry 0 and only builds entries 1 and 2. In CellStyleXfs, only entry 0 is
            // created with isDefaultStandard true.
            for (int i = 0; i < formatInfos.Count; i++)
            {
                // Entry 0 of CellXfs becomes the workbook's default cell format, while entry 0 of
                // CellStyleXfs is passed on as the default style format instead.
                bool isLegacyDefaultStandard = isStyleList == false && i == 0;
                bool isDefaultStandard = isStyleList && i == 0;

                FormatInfo formatInfo = formatInfos[i];

                // The format data is built from the raw ids stored by LoadXfElement together with
                // the load manager's lists. The result replaces any FormatDataObject the
                // FormatInfo held before.
                formatInfo.FormatDataObject = formatInfo.CreateWorksheetCellFormatData(loadManager, isStyleList, isDefaultStandard);

                if (isLegacyDefaultStandard)
                    loadManager.Workbook.CellFormats.DefaultElement = formatInfo.FormatDataObject;
            }
        }

        /// <summary>
        /// Reads the tableStyles attributes and pushes the default table style name for
        /// LoadTableStylesEndElement. The name has to wait for the end element because the style it
        /// names may be one of the custom styles defined inside this element. The count and the
        /// default pivot style name are read but not used.
        /// </summary>
        private static void LoadTableStylesElement(XmlPartManagerBase partManager)
        {
            uint? count;
            string getDefaultTableStyleName;
            string getDefaultPivotStyleName;

            SpreadsheetMLMain.ReadTableStylesElement(partManager, out count, out getDefaultTableStyleName, out getDefaultPivotStyleName);

            partManager.ContextStack.Push(new TableStylesCollectionInfo(getDefaultTableStyleName));
        }

        /// <summary>
        /// Runs at the end of tableStyles, after every custom table style inside it has been added
        /// to the workbook. The default name is therefore looked up among those styles as well.
        /// </summary>
        private static void LoadTableStylesEndElement(XmlPartManagerBase partManager)
        {
            // Preset table styles never set the workbook's default table style.
            if (GetExcelDocumentManager(partManager).LoadManager.IsLoadingPresetTableStyles)
                return;

            // The info is missing from the stack only if the start handler did not push it, and
            // then the default table style stays as it was.
            TableStylesCollectionInfo tableStylesCollectionInfo = partManager.ContextStack.Get<TableStylesCollectionInfo>();

            if (tableStylesCollectionInfo == null)
                return;

            Workbook workbook = GetExcelDocumentManager(partManager).Workbook;
            WorksheetTableStyle defaultTableStyle = workbook.GetTableStyle(tableStylesCollectionInfo.DefaultTableStyle);

            // A default style name that matches no table style leaves the workbook default
            // unchanged.
            if (defaultTableStyle == null)
                return;

            workbook.DefaultTableStyle = defaultTableStyle;
        }

        /// <summary>
        /// Reads one tableStyle. Outside preset loading, it creates a WorksheetTableStyle and
        /// pushes it so the tableStyleElement children can fill its areas. Only styles marked
        /// custom are added to CustomTableStyles, so a style that is not custom is filled and then
        /// kept nowhere. isPivot and count are read but not used.
        /// </summary>
        private static void LoadTableStyleElement(XmlPartManagerBase partManager)
        {
            string name;
            bool isPivot;
            bool isCustom;
            uint? count;

            SpreadsheetMLMain.ReadTableStyleElement(partManager, out name, out isPivot, out isCustom, out count);

            ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(partManager);

            // Preset table styles are not added to the workbook.
            if (excelDocumentManager.LoadManager.IsLoadingPresetTableStyles)
                return;

            WorksheetTableStyle tableStyle = new WorksheetTableStyle(name, true);
            partManager.ContextStack.Push(tableStyle);

            // Add the style to the collection if it's custom
            if (isCustom == true)
                excelDocumentManager.Workbook.CustomTableStyles.Add(tableStyle);
        }

        /// <summary>
        /// Fills one area of the table style on the context stack from a tableStyleElement. A
        /// stripe size other than 1 is stored on the style, and the area's format values are copied
        /// from the dxf at dxfId in loadManager.Dxfs. Dxfs is indexed directly, so the dxfs must
        /// already have been read earlier in the part.
        /// </summary>
        private static void LoadTableStyleElementElement(XmlPartManagerBase partManager)
        {
            WorksheetTableStyle tableStyle = partManager.ContextStack.Get<WorksheetTableStyle>();

            if (tableStyle == null)
                return;

            ST_TableStyleType type;
            uint size;
            uint? dxfId;

            // type, size and dxfId are read before the area check, so an element with an unknown
            // area is still fully read and then ignored.
            SpreadsheetMLMain.ReadTableStyleElementElement(partManager, out type, out size, out dxfId);

            // Make sure the area is a valid one.
            WorksheetTableStyleArea styleArea = (WorksheetTableStyleArea)type;

            // Area types unknown to WorksheetTableStyleArea are ignored rather than cast into an
            // undefined value.
            if (Enum.IsDefined(typeof(WorksheetTableStyleArea), styleArea) == false)
                return;

            // Keep track of the style size
            if (size != 1)
            {
                // Sizes are kept only for the four stripe areas; any other area with a size other
                // than 1 is ignored. Example: a rowStripe element with size 2 sets RowStripeHeight
                // to 2, and size 1 leaves the height as it was.
                switch (styleArea)
                {
                    case WorksheetTableStyleArea.RowStripe:
                        tableStyle.RowStripeHeight = (int)size;
                        break;
                    case WorksheetTableStyleArea.AlternateRowStripe:
                        tableStyle.AlternateRowStripeHeight = (int)size;
                        break;
                    case WorksheetTableStyleArea.ColumnStripe:
                        tableStyle.ColumnStripeWidth = (int)size;
                        break;
                    case WorksheetTableStyleArea.AlternateColumnStripe:
                        tableStyle.AlternateColumnStripeWidth = (int)size;
                        break;
                }
            }

            // For presets the id is shifted down by one before the range check below. Example: a
            // preset dxfId of 3 reads Dxfs[2], while the same id outside preset loading reads
            // Dxfs[3].
            ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(partManager);

            // The preset dxfs are stored after an injected default dxf, so the dxfId is adjusted by -1.
            if (dxfId != null && excelDocumentManager.LoadManager.IsLoadingPresetTableStyles)
                dxfId = dxfId - 1;

            // Get the DXF.
            WorksheetCellFormatData dxf = null;

            // An out-of-range or missing dxfId leaves the area unformatted instead of throwing.
            if (dxfId != null && dxfId.Value < (uint)excelDocumentManager.LoadManager.Dxfs.Count)
                dxf = excelDocumentManager.LoadManager.Dxfs[(int)dxfId.Value];

            // A null dxf comes from a missing or out-of-range id, and in that case the area keeps
            // whatever format it already had.
            if (dxf != null)
            {
                // Empty dxfs are ignored for workbook styles but still applied for presets, so a
                // preset area keeps an explicit empty format.
                if (!dxf.IsEmpty || excelDocumentManager.LoadManager.IsLoadingPresetTableStyles)
                {
                    Workbook workbook = excelDocumentManager.Workbook;
                    // Preset styles take a proxy with no workbook, since they are not owned by any
                    // workbook.
                    if (excelDocumentManager.LoadManager.IsLoadingPresetTableStyles)
                        workbook = null;

                    // The proxy is the writable format of this single area. Values are copied into
                    // it one at a time, so any values the dxf does not set are left as the proxy
                    // already holds them.
                    WorksheetTableAreaFormatProxy<WorksheetTableStyleArea> proxy = tableStyle.AreaFormats.GetFormatProxy(workbook, styleArea);

                    // Copy each format value that can be set on a table style area.
                    for (CellFormatValue cfVal = CellFormatValue.Alignment; cfVal != CellFormatValue._EndValue; cfVal = (CellFormatValue)((int)cfVal << 1))
                    {
                        // cfVal doubles on each pass, starting at Alignment and going up to
                        // _EndValue. The walk therefore visits only single-bit CellFormatValue
                        // members in that range, and CanAreaFormatValueBeSet then filters out the
                        // values a table style area cannot hold.
                        if (WorksheetTableStyle.CanAreaFormatValueBeSet(cfVal))
                        {
                            Utilities.CopyCellFormatValue(dxf, proxy, cfVal);
                        }
                    }
                }
            }
        }

        #region Nested Class - TableStylesCollectionInfo

        /// <summary>
        /// Carries the default table style name from the tableStyles start handler to its end
        /// handler through the context stack. Having its own type lets
        /// Get&lt;TableStylesCollectionInfo&gt; find it by type alone.
        /// </summary>
        private class TableStylesCollectionInfo
        {
            public readonly string DefaultTableStyle;

            public TableStylesCollectionInfo(string defaultTableStyle)
            {
                this.DefaultTableStyle = defaultTableStyle;
            }
        }

        #endregion // Nested Class - TableStylesCollectionInfo

        #region LoadCellFormat

        /// <summary>
        /// Reads one xf and appends a FormatInfo to whichever list the enclosing cellStyleXfs or
        /// cellXfs handler pushed, so the new entry's list index is its xf index in the file. An xf
        /// with no such list on the context stack is ignored. The ids are stored raw and are turned
        /// into format data only when LoadStyleSheetEndElement calls ParseFormatInfos.
        /// </summary>
        private static void LoadXfElement(XmlPartManagerBase partManager)
        {
            List<FormatInfo> cellStyles = partManager.ContextStack.Get<List<FormatInfo>>();

            if (cellStyles == null)
                return;

            uint? numFmtId;
            uint? fontId;
            uint? fillId;
            uint? borderId;
            uint? cellStyleXfId;
            bool quotePrefix;
            bool pivotButton;
            bool? applyNumberFormatting;
            bool? applyFontFormatting;
            bool? applyFillFormatting;
            bool? applyBorderFormatting;
            bool? applyAlignmentFormatting;
            bool? applyProtectionFormatting;
            
            SpreadsheetMLMain.ReadXfElement(partManager,
                out numFmtId,
                out fontId,
                out fillId,
                out borderId,
                out cellStyleXfId,
                out quotePrefix,
                out pivotButton,
                out applyNumberFormatting,
                out applyFontFormatting,
                out applyFillFormatting,
                out applyBorderFormatting,
                out applyAlignmentFormatting,
                out applyProtectionFormatting);

            ObjectModelExcelDocumentManager excelManager = GetExcelDocumentManager(partManager);

            // Determine whether this is a style format.
            bool cellStyleMode = (cellStyles == excelManager.LoadManager.CellStyleXfs);

            // Missing apply* attributes default to true for cellStyleXfs and false for cellXfs;
            // SaveXfElement omits exactly these defaults, so both sides must change together.
            bool applyNumberFormattingValue = (cellStyleMode) ? true : false;
            bool applyFontFormattingValue = (cellStyleMode) ? true : false;
            bool applyFillFormattingValue = (cellStyleMode) ? true : false;
            bool applyBorderFormattingValue = (cellStyleMode) ? true : false;
            bool applyAlignmentFormattingValue = (cellStyleMode) ? true : false;
            bool applyProtectionFormattingValue = (cellStyleMode) ? true : false;

            // An apply* attribute present in the file overrides the default. Example: a cellXf
            // with applyFont set to true and no other apply* attributes ends with only the font
            // flag true.
            if (applyAlignmentFormatting != null) applyAlignmentFormattingValue = applyAlignmentFormatting.Value;
            if (applyBorderFormatting != null) applyBorderFormattingValue = applyBorderFormatting.Value;
            if (applyFontFormatting != null) applyFontFormattingValue = applyFontFormatting.Value;
            if (applyNumberFormatting != null) applyNumberFormattingValue = applyNumberFormatting.Value;
            if (applyFillFormatting != null) applyFillFormattingValue = applyFillFormatting.Value;
            if (applyProtectionFormatting != null) applyProtectionFormattingValue = applyProtectionFormatting.Value;

            // Get the apply values for the walk
            WorksheetCellFormatOptions formatOptions = WorksheetCellFormatOptions.None;

            // The six booleans become WorksheetCellFormatOptions flags. A cellStyleXf with no
            // apply* attributes therefore gets all six flags, and a cellXf with none gets only
            // None.
            if (applyAlignmentFormattingValue == true)
                formatOptions |= WorksheetCellFormatOptions.ApplyAlignmentFormatting;
            if (applyBorderFormattingValue == true)
                formatOptions |= WorksheetCellFormatOptions.ApplyBorderFormatting;
            if (applyFontFormattingValue == true)
                formatOptions |= WorksheetCellFormatOptions.ApplyFontFormatting;
            if (applyNumberFormattingValue == true)
                formatOptions |= WorksheetCellFormatOptions.ApplyNumberFormatting;
            if (applyFillFormattingValue == true)
                formatOptions |= WorksheetCellFormatOptions.ApplyFillFormatting;
            if (applyProtectionFormattingValue == true)
                formatOptions |= WorksheetCellFormatOptions.ApplyProtectionFormatting;

            FormatInfo formatInfo = new FormatInfo();
            formatInfo.FormatOptions = formatOptions;
                
            formatInfo.BorderId = borderId;
            formatInfo.FillId = fillId;
            formatInfo.FontId = fontId;
            formatInfo.NumFmtId = numFmtId;
            formatInfo.PivotButton = pivotButton;
            formatInfo.QuotePrefix = quotePrefix;
            // For a cellXf this holds the index into CellStyleXfs that the format inherits from.
            formatInfo.CellStyleXfId = cellStyleXfId;  // When reading a CellFormat (cellXf) this attr gives the CellStyleXf index for this format.

            cellStyles.Add(formatInfo);

            // Set up the current context so that any child element becomes a child of this element.
            partManager.ContextStack.Push(formatInfo);            
        }

        #endregion // LoadCellFormat

        #region LoadCellStyles

        /// <summary>
        /// Records one cellStyle as a StyleInfo in file order. The workbook style itself is created
        /// only at the end of the stylesheet, once the style format it points to has format data.
        /// All six attributes are kept so SaveCellStyleElement can write them back.
        /// </summary>
        private static void LoadCellStyleElement(XmlPartManagerBase partManager)
        {
            uint xfId;
            string name;
            uint? builtInId;
            uint? outlineStyle;
            bool hidden;
            bool customBuiltIn;

            SpreadsheetMLMain.ReadCellStyleElement(partManager,
                out xfId,
                out name,
                out builtInId,
                out outlineStyle,
                out hidden,
                out customBuiltIn);

            ObjectModelExcelDocumentManager excelManager = GetExcelDocumentManager(partManager);
            List<StyleInfo> cellStyles = excelManager.LoadManager.CellStyles;

            StyleInfo styleInfo = new StyleInfo();
            styleInfo.CellStyleXfId = (int)xfId;
            styleInfo.Name = name;
            styleInfo.BuiltinId = builtInId;
            styleInfo.OutlineStyle = outlineStyle;
            styleInfo.Hidden = hidden;
            styleInfo.CustomBuiltin = customBuiltIn;

            cellStyles.Add(styleInfo);
        }

        /// <summary>
        /// Handles the loading of the cellStyles element
        /// </summary>
        /// <remarks>
        /// This method does nothing but continue to load and processed the cellStyle elements.
        /// </remarks>
        private static void LoadCellStylesElement(XmlPartManagerBase partManager)
        {
            // Reads and discards the count attribute; each nested cellStyle is appended by its own
            // handler, so the number of entries loaded does not depend on this count.
            uint? count;

            SpreadsheetMLMain.ReadCellStylesElement(partManager, out count);
        }

        #endregion // LoadCellStyles

        #region LoadCellStyleXfs

        /// <summary>
        /// Pushes the load manager's CellStyleXfs list, so every nested xf handled by LoadXfElement
        /// is appended to it and is recognised as a style format by reference.
        /// </summary>
        private static void LoadCellStyleXfsElement(XmlPartManagerBase partManager)
        {
            uint? count;

            SpreadsheetMLMain.ReadCellStyleXfsElement(partManager, out count);

            ObjectModelExcelDocumentManager excelManager = GetExcelDocumentManager(partManager);            
            partManager.ContextStack.Push(excelManager.LoadManager.CellStyleXfs);
        }

        #endregion // LoadCellStyleXfs

        #region LoadCellXfs

        /// <summary>
        /// Pushes the load manager's CellXfs list, so nested xfs are appended to it and get the
        /// cell-format apply* defaults in LoadXfElement.
        /// </summary>
        private static void LoadCellXfsElement(XmlPartManagerBase partManager)
        {
            uint? count;

            SpreadsheetMLMain.ReadCellXfsElement(partManager, out count);

            ObjectModelExcelDocumentManager excelManager = GetExcelDocumentManager(partManager);
            partManager.ContextStack.Push(excelManager.LoadManager.CellXfs);
        }

        #endregion // LoadCellXfs

        #region LoadColors

        private static void LoadColorsElement(XmlPartManagerBase partManager)
        {
            // Don't need to do anything since IndexedColor and RgbColor are nested.
        }

        #endregion // LoadColors

        #region LoadDxf

        /// <summary>
        /// Pushes a fresh DxfInfo. The font, fill, border, numFmt, alignment and protection
        /// handlers look for it on the context stack and attach their objects to it instead of the
        /// part-level lists.
        /// </summary>
        private static void LoadDxfElement(XmlPartManagerBase partManager)
        {
            partManager.ContextStack.Push(new DxfInfo());
        }

        /// <summary>
        /// Converts the finished DxfInfo to cell format data at the end element, after all of its
        /// children have been read. Appending keeps a dxf's position in Dxfs equal to its dxfId,
        /// which is what LoadTableStyleElementElement indexes by.
        /// </summary>
        private static void LoadDxfEndElement(XmlPartManagerBase partManager)
        {
            DxfInfo dxfInfo = partManager.ContextStack.Get<DxfInfo>();

            if (dxfInfo == null)
                return;

            ObjectModelExcelDocumentManager excelManager = GetExcelDocumentManager(partManager);
            excelManager.LoadManager.Dxfs.Add(dxfInfo.ToCellFormat(excelManager.LoadManager));
        }

        #endregion // LoadDxf

        #region LoadDxfs

        /// <summary>
        /// Reads and discards the count attribute; Dxfs grows by one for each dxf end element,
        /// whatever the count says.
        /// </summary>
        private static void LoadDxfsElement(XmlPartManagerBase partManager)
        {
            uint? count;

            SpreadsheetMLMain.ReadDxfsElement(partManager, out count);
        }

        #endregion // LoadDxfs

        #region LoadFills

        /// <summary>
        /// Handles the loading of an Fill element.
        /// </summary>
        /// <remarks>
        /// This method adds the Fill to the Fills collection.
        /// </remarks>
        internal static void LoadFillElement(XmlPartManagerBase partManager)
        {
            // The FillInfo is pushed before deciding where it belongs, so patternFill and
            // gradientFill children attach to it whether it is part-level or inside a dxf.
            FillInfo fillInfo = new FillInfo();
            partManager.ContextStack.Push(fillInfo);

            // A fill inside a dxf belongs only to that dxf and is not added to the indexed Fills
            // list, so fillId indexes stay in file order.
            DxfInfo dxfInfo = partManager.ContextStack.Get<DxfInfo>();

            if (dxfInfo != null)
            {
                dxfInfo.Fill = fillInfo;
            }
            else
            {
                ObjectModelExcelDocumentManager excelManager = GetExcelDocumentManager(partManager);
                excelManager.LoadManager.Fills.Add(fillInfo);
            }
        }

        /// <summary>
        /// Reads and discards the count attribute; the Fills list grows by one for each part-level
        /// fill element.
        /// </summary>
        private static void LoadFillsElement(XmlPartManagerBase partManager)
        {
            uint? count;

            SpreadsheetMLMain.ReadFillsElement(partManager, out count);
        }

        #endregion // LoadFills

        #region LoadFont

        /// <summary>
        /// Creates the font data, bound to the workbook from the start, and a ColorInfo linked to
        /// it. Both are pushed so the nested font property and color elements can fill them.
        /// </summary>
        internal static void LoadFontElement(XmlPartManagerBase partManager)
        {
            ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(partManager);
            Workbook workbook = excelDocumentManager.Workbook;
            WorkbookFontData fontData = new WorkbookFontData(workbook);
            partManager.ContextStack.Push(fontData);

            // Create the FontColorInfo to hold the color settings for the font.
            ColorInfo colorInfo = new ColorInfo();
            colorInfo.FontDataObject = fontData;
            partManager.ContextStack.Push(colorInfo);

            // A font inside a dxf is not added to FontColorInfos, so it never shifts fontId
            // indexes.
            DxfInfo dxfInfo = partManager.ContextStack.Get<DxfInfo>();

            if (dxfInfo != null)
            {
                dxfInfo.FontColorInfo = colorInfo;
                dxfInfo.Font = fontData;
            }
            else
            {
                // The order of FontColorInfos is the fontId order, and ParseFontInfos later copies
                // it unchanged into loadManager.Fonts.
                excelDocumentManager.LoadManager.FontColorInfos.Add(colorInfo);
            }
        }

        #endregion // LoadFont

        #region LoadFonts

        /// <summary>
        /// Reads and discards the count attribute; fonts are counted only by the elements actually
        /// read.
        /// </summary>
        private static void LoadFontsElement(XmlPartManagerBase partManager)
        {
            uint? count;

            SpreadsheetMLMain.ReadFontsElement(partManager, out count);
        }

        #endregion // LoadFonts

        #region LoadIndexedColors

        /// <summary>
        /// Pushes the list that LoadRgbColorElement appends to; LoadIndexedColorsEndElement
        /// consumes the list at the end of the element.
        /// </summary>
        private static void LoadIndexedColorsElement(XmlPartManagerBase partManager)
        {
            partManager.ContextStack.Push(new List<Color>());
        }

        /// <summary>
        /// By this point the list holds one entry for every rgbColor child, in file order,
        /// including entries that fell back to a zero color.
        /// </summary>
        private static void LoadIndexedColorsEndElement(XmlPartManagerBase partManager)
        {
            // Get the parent context.
            List<Color> colors = partManager.ContextStack.Get<List<Color>>();

            if (colors == null)
                return;

            // Start at the default 8 element and walk the loaded colors.
            WorkbookColorPalette palette = GetExcelDocumentManager(partManager).Workbook.Palette;

            // The first 8 loaded colors are skipped and entry 8 lands in palette slot 0, so
            // palette[i - 8] = colors[i]; e.g. 64 loaded colors fill palette slots 0 to 55, and
            // fewer than 9 loaded colors leave the palette unchanged.
            for (int i = 8; i < colors.Count; i++)
                palette[i - 8] = colors[i];
        }

        #endregion // LoadIndexedColors

        #region LoadNumFmt

        /// <summary>
        /// Registers every numFmt, whether it sits inside numFmts or inside a dxf, with the
        /// workbook's format collection under its id, so format code lookups by that id succeed. A
        /// dxf also keeps the SerializationNumberFormatInfo for itself.
        /// </summary>
        internal static void LoadNumFmtElement(XmlPartManagerBase partManager)
        {
            uint numFmtId;
            string formatCode;

            SpreadsheetMLMain.ReadNumFmtElement(partManager, out numFmtId, out formatCode);

            SerializationNumberFormatInfo formatInfo = new SerializationNumberFormatInfo();

            DxfInfo currentObject = partManager.ContextStack.Get<DxfInfo>();

            if (currentObject != null)
            {
                currentObject.NumberFormat = formatInfo;
                
                // A number format inside a dxf uses its own id space, so the id is mapped with
                // FromDxfIndex; saving applies ToDxfIndex for the reverse.
                numFmtId = WorkbookFormatCollection.FromDxfIndex(numFmtId);
            }

            formatInfo.FormatCode = formatCode;
            formatInfo.FormatId = numFmtId;

            // Add the loaded format with its formatCode to the NumberFormats collection
            Workbook workbook = GetExcelDocumentManager(partManager).Workbook;
            // The id registered here is the id after any dxf mapping above, so a number format
            // read inside a dxf is registered under the mapped id and not under the raw file id.
            workbook.Formats.AddLoadedFormat((int)formatInfo.FormatId, formatInfo.FormatCode);
        }

        #endregion // LoadNumFmt

        #region LoadNumFmts

        /// <summary>
        /// Reads and discards the count attribute; each numFmt child registers itself.
        /// </summary>
        private static void LoadNumFmtsElement(XmlPartManagerBase partManager)
        {
            uint? count;

            SpreadsheetMLMain.ReadNumFmtsElement(partManager, out count);
        }

        #endregion // LoadNumFmts

        #region LoadPatternFill

        /// <summary>
        /// Handles the loading of pattern fill.
        /// </summary>
        /// <remarks>
        /// This method adds the PatternFill settings to the current Fill object that are being assembled.
        /// </remarks>
        internal static void LoadPatternFillElement(XmlPartManagerBase partManager)
        {
            FillInfo fillInfo = partManager.ContextStack.Get<FillInfo>();

            if (fillInfo == null)
                return;

            ST_PatternType? patternType;
            SpreadsheetMLMain.ReadPatternFillElement(partManager, out patternType);

            PatternFillInfo patternFillInfo = new PatternFillInfo();
            // An absent patternType attribute is passed on as null, and ToFillPatternStyle decides
            // the style in that case.
            patternFillInfo.PatternStyle = XlsxUtilities.ToFillPatternStyle(patternType);

            fillInfo.PatternFill = patternFillInfo;
            // Pushed so that nested color elements find this pattern fill on the context stack.
            partManager.ContextStack.Push(patternFillInfo);
        }

        #endregion // LoadPatternFill

        #region LoadGradientFill

        /// <summary>
        /// Handles the loading of a gradient fill.
        /// </summary>
        /// <remarks>
        /// This method will set the attributes for the gradient fill onto the current fill that is being assembled.
        /// </remarks>
        internal static void LoadGradientFillElement(XmlPartManagerBase partManager)
        {
            FillInfo fillInfo = partManager.ContextStack.Get<FillInfo>();

            if (fillInfo == null)
                return;

            ST_GradientType type;
            double degree;
            double left;
            double right;
            double top;
            double bottom;

            SpreadsheetMLMain.ReadGradientFillElement(partManager,
                out type, 
                out degree, 
                out left, 
                out right, 
                out top,
                out bottom);

            // All six attributes are copied as read; GradientFillInfo does not validate the degree
            // or the left, right, top and bottom values.
            GradientFillInfo gradientFillInfo = new GradientFillInfo();
            gradientFillInfo.FillType = type;
            gradientFillInfo.Degree = degree;
            gradientFillInfo.Left = left;
            gradientFillInfo.Right = right;
            gradientFillInfo.Top = top;
            gradientFillInfo.Bottom = bottom;

            fillInfo.GradientFill = gradientFillInfo;
            // Pushed so each nested stop element can add itself to this gradient's Stops.
            partManager.ContextStack.Push(gradientFillInfo);
        }

        #endregion // LoadGradientFill

        #region LoadStop

        /// <summary>
        /// Handles the loading of a stop element within a gradient fill.
        /// </summary>
        /// <remarks>
        /// This method will add a stop element to the parent GradientFillInfo.
        /// </remarks>
        private static void LoadStopElement(XmlPartManagerBase partManager)
        {
            GradientFillInfo gradientFillInfo = partManager.ContextStack.Get<GradientFillInfo>();

            if (gradientFillInfo == null)
                return;

            double position;
            SpreadsheetMLMain.ReadStopElement(partManager, out position);

            StopInfo stopInfo = new StopInfo();
            stopInfo.Position = position;
            // Each stop gets its own ColorInfo pushed on the context so the nested color element
            // is read into it.
            stopInfo.ColorInfo = new ColorInfo();
            partManager.ContextStack.Push(stopInfo.ColorInfo);

            // Stops are kept in file order, which is the order SaveGradientFillElementHelper
            // writes them back.
            gradientFillInfo.Stops.Add(stopInfo);
        }

        #endregion // LoadStop         

        #region LoadRgbColor

        private static void LoadRgbColorElement(XmlPartManagerBase partManager)
        {
            // Add the custom colors to the current array so that they can be written in with the IndexedColor elements.
            List<Color> colors = partManager.ContextStack.Get<List<Color>>();

            // An rgbColor with no List<Color> on the context stack, meaning one outside
            // indexedColors here, is skipped without reading its attributes.
            if (colors == null)
                return;

            ST_UnsignedIntHex? rgbColor;
            SpreadsheetMLMain.ReadRgbColorElement(partManager, out rgbColor);

            Color argbColor;
            try
            {
                // Example: a file value of 00FF0000 and one of FFFF0000 both load as the opaque
                // color 0xFFFF0000.
                uint colorARGB = (uint)rgbColor.GetValueOrDefault((ST_UnsignedIntHex)0u);
                // An absent rgb attribute reads as 0 and so becomes opaque 0xFF000000 rather than
                // fully transparent.
                colorARGB |= 0xFF000000;  // accept an RGB value without the alpha channel by making it opaque
                argbColor = Utilities.ColorFromArgb((int)colorARGB);
            }
            catch (System.Exception)
            {
                // The color could not be converted, so use an empty color instead.
                argbColor = Color.FromArgb(0);
            }

            // Every rgbColor adds exactly one entry, even when conversion fails, so the position
            // in the list stays aligned with the palette index that LoadIndexedColorsEndElement
            // maps it to.
            colors.Add(argbColor);
        }

        #endregion // LoadRgbColor

        #region Load Borders

        /// <summary>
        /// Reads and discards the count attribute; the Borders list grows through
        /// LoadBorderElement.
        /// </summary>
        private static void LoadBordersElement(XmlPartManagerBase partManager)
        {
            uint? count;

            SpreadsheetMLMain.ReadBordersElement(partManager, out count);
        }

        #endregion // Load Borders

        #region LoadBorder

        /// <summary>
        /// A border inside a dxf is attached to that dxf. Otherwise it goes into the Borders list,
        /// whose index is the borderId. For the first part-level border, a BorderInfo with every
        /// side set to None is added to the list in its place, and the parsed border still collects
        /// its sides through the context stack.
        /// </summary>
        internal static void LoadBorderElement(XmlPartManagerBase partManager)
        {
            bool diagonalUp;
            bool diagonalDown;
            bool outline;

            SpreadsheetMLMain.ReadBorderElement(partManager, out diagonalUp, out diagonalDown, out outline);

            BorderInfo borderInfo = new BorderInfo();
            borderInfo.DiagonalUp = diagonalUp;
            borderInfo.DiagonalDown = diagonalDown;
            borderInfo.Outline = outline;

            ObjectModelExcelDocumentManager excelManager = GetExcelDocumentManager(partManager);

            DxfInfo currentDxf = partManager.ContextStack.Get<DxfInfo>();
            if (currentDxf != null)
            {
                currentDxf.Border = borderInfo;
            }
            // The first border in the list is always a default border.
            else if (excelManager.LoadManager.Borders.Count == 0)
            {
                excelManager.LoadManager.Borders.Add(
                    new BorderInfo() { Bottom = { BorderStyle = CellBorderLineStyle.None },
                                        Diagonal = { BorderStyle = CellBorderLineStyle.None },
                                        Left = { BorderStyle = CellBorderLineStyle.None },
                                        Right = { BorderStyle = CellBorderLineStyle.None },
                                        Top = { BorderStyle = CellBorderLineStyle.None } });
            }
            else
            {
                excelManager.LoadManager.Borders.Add(borderInfo);
            }

            // Pushed in every case, so the side elements handled by LoadBorderSideElement find
            // this BorderInfo.
            partManager.ContextStack.Push(borderInfo);
        }


        /// <summary>
        /// Lets LoadBorderSideElement share one body for every side: each caller supplies the
        /// reader for its own side element, and the reader returns that side's style attribute.
        /// </summary>
        internal delegate void ReadCT_BorderElement(
            XmlPartManagerBase partManager,
            out ST_BorderStyle style);

        /// <summary>
        /// getBorderStyleInfo picks which side of the enclosing BorderInfo receives the style, for
        /// example a selector that returns the Top side. That side's ColorInfo is then pushed so
        /// the nested color element fills it. With no BorderInfo on the stack, the element is not
        /// read at all.
        /// </summary>
        internal static void LoadBorderSideElement(
            XmlPartManagerBase partManager,
            ReadCT_BorderElement readElement,
            Func<BorderInfo, BorderStyleInfo> getBorderStyleInfo,
            ST_ConformanceClass? expectedConformance = null)
        {
            BorderInfo borderInfo = partManager.ContextStack.Get<BorderInfo>();

            if (borderInfo == null)
                return;

            ST_BorderStyle style;

            readElement(
                partManager,
                out style
                );

            BorderStyleInfo borderStyleInfo = getBorderStyleInfo(borderInfo);

            borderStyleInfo.BorderStyle = XlsxUtilities.ToCellBorderLineStyle(style);

            partManager.ContextStack.Push(borderStyleInfo.ColorInfo);
        }

        #endregion // LoadBorder

        #region LoadAlignment

        /// <summary>
        /// Applies to an xf, a dxf, or both, whichever is on the context stack. With neither, the
        /// element is ignored without reading its attributes.
        /// </summary>
        internal static void LoadAlignmentElement(XmlPartManagerBase partManager)
        {
            FormatInfo cellFormat = partManager.ContextStack.Get<FormatInfo>();
            DxfInfo dxf = partManager.ContextStack.Get<DxfInfo>();

            if (cellFormat == null && dxf == null)
                return;

            ST_HorizontalAlignment? horizontalAlignment;
            ST_VerticalAlignment? verticalAlignment;
            uint? textRotation;
            bool wrapText;
            uint? indent;
            int? relativeIndent;
            bool justifyLastLine;
            bool shrinkToFit;
            uint? readingOrder;

            SpreadsheetMLMain.ReadAlignmentElement(
                partManager,
                out horizontalAlignment,
                out verticalAlignment,
                out textRotation,
                out wrapText,
                out indent,
                out relativeIndent,
                out justifyLastLine,
                out shrinkToFit,
                out readingOrder);

            // default the values if not set
            HorizontalCellAlignment horizCellAlignment = (horizontalAlignment != null) ? XlsxUtilities.ToHorizontalCellAlignment(horizontalAlignment.Value) : HorizontalCellAlignment.General;
            // A missing horizontal value becomes General and a missing vertical value becomes
            // Bottom. Rotation, indent, relative indent and reading order stay null and are passed
            // on as absent.
            VerticalCellAlignment vertiCellAlignment = (verticalAlignment != null) ? XlsxUtilities.ToVerticalCellAlignment(verticalAlignment.Value) : VerticalCellAlignment.Bottom;

            bool wrapTextValue = (wrapText == true) ? true : false;
            bool justifyLastLineValue = (justifyLastLine == true) ? true : false;
            bool shrinkToFitValue = (shrinkToFit == true) ? true : false;

            AlignmentInfo alignment = new AlignmentInfo();
            alignment.Horizontal = horizCellAlignment;
            alignment.Vertical = vertiCellAlignment;
            alignment.TextRotation = textRotation;
            alignment.WrapText = wrapTextValue;
            alignment.Indent = indent;
            alignment.RelativeIndent = relativeIndent;
            alignment.JustifyLastLine = justifyLastLineValue;
            alignment.ShrinkToFit = shrinkToFitValue;
            alignment.ReadingOrder = readingOrder;

            // When both a cell format and a dxf are on the context stack, the same alignment
            // object is given to both.
            if (cellFormat != null)
                cellFormat.Alignment = alignment;

            if (dxf != null)
                dxf.Alignment = alignment;
        }

        #endregion // LoadAlignment

        #region LoadProtection

        /// <summary>
        /// Targets the xf and/or dxf on the context stack, like alignment. Locked and Hidden stay
        /// nullable, so an attribute missing from the file is kept as absent rather than given a
        /// value.
        /// </summary>
        internal static void LoadProtectionElement(XmlPartManagerBase partManager)
        {
            FormatInfo cellFormat = partManager.ContextStack.Get<FormatInfo>();
            DxfInfo dxf = partManager.ContextStack.Get<DxfInfo>();

            if (cellFormat == null && dxf == null)
                return;

            bool? locked;
            bool? hidden;

            SpreadsheetMLMain.ReadProtectionElement(partManager, out locked, out hidden);

            ProtectionInfo protection = new ProtectionInfo();
            protection.Locked = locked;
            protection.Hidden = hidden;

            if (cellFormat != null)
                cellFormat.Protection = protection;

            if (dxf != null)
                dxf.Protection = protection;
        }

        #endregion // LoadProtection

        #endregion // CT_Stylesheet Elements

        #region Save Implementations

        /// <summary>
        /// Same cast as GetExcelDocumentManager, applied to this instance; the save methods reach
        /// the workbook and its palette through it.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get
            {
                return GetExcelDocumentManager(this);
            }
        }

        /// <summary>
        /// A direct cast: it throws InvalidCastException when the part manager runs under any other
        /// document manager type, and the load handlers share it to reach the load manager and the
        /// workbook.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }

        public static readonly ObjectModelStylesPartManager Instance = new ObjectModelStylesPartManager();

        #region style sheet

        /// <summary>
        /// SpreadsheetMLMain writes the stylesheet start element. Each Save call below writes one
        /// complete child element, and the final WriteEndElement closes the stylesheet, so every
        /// child method has to close exactly what it opens.
        /// </summary>
        private void SaveStyleSheetElement(WorkbookSaveManagerExcel2007 saveManager)
        {
            // Child elements are written in the order the stylesheet schema requires; reordering
            // these calls produces a file that strict readers may reject.
            SpreadsheetMLMain.WriteStyleSheetElement(this);

            SaveNumFmtsElement(saveManager);
            SaveFontsElement(saveManager);
            SaveFillsElement(saveManager);
            SaveBordersElement(saveManager);
            SaveCellStyleXfsElement(saveManager);
            SaveCellXfsElement(saveManager);
            SaveCellStylesElement(saveManager);
            SaveDxfsElement(saveManager);
            SaveTableStylesElement(saveManager);
            // Colors comes last and is left out entirely when the palette is not custom.
            SaveColorsElement();
            
            this.XmlWriteManager.WriteEndElement();
        }

        #endregion //style sheet

        #region save number formats

        private void SaveNumFmtsElement(WorkbookSaveManagerExcel2007 saveManager)
        {
            int count = saveManager.NumberFormats.Count;

            // numFmts is omitted when there are no custom number formats, while the other
            // collections are always written even if empty.
            if (count == 0)
                return;

            // The count attribute is the list size, and every entry is written, so the count
            // matches the number of numFmt children.
            SpreadsheetMLMain.WriteNumFmtsElement(this, (uint)count);

            // false marks these as part-level formats, so their ids are written as stored; dxfs
            // pass true so that ToDxfIndex is applied.
            saveManager.NumberFormats.ForEach(delegate(SerializationNumberFormatInfo n) { this.SaveNumFmtElement(n, false); });

            this.XmlWriteManager.WriteEndElement();
        }

        private void SaveNumFmtElement(SerializationNumberFormatInfo numberFormatInfo, bool isDxfInfo)
        {
            SaveNumFmtElementHelper(this, numberFormatInfo, isDxfInfo);
        }

        /// <summary>
        /// Static so that dxf writing, including from other parts, can reuse it. A null format
        /// writes nothing, which is how a dxf without a number format leaves out the element.
        /// </summary>
        internal static void SaveNumFmtElementHelper(XmlPartManagerBase partManager, SerializationNumberFormatInfo numberFormatInfo, bool isDxfInfo)
        {
            if (numberFormatInfo == null)
                return;

            uint formatId = numberFormatInfo.FormatId;

            if (isDxfInfo)
                formatId = WorkbookFormatCollection.ToDxfIndex(formatId);

            SpreadsheetMLMain.WriteNumFmtElement(partManager, formatId, numberFormatInfo.FormatCode);

            partManager.XmlWriteManager.WriteEndElement();
        }
        #endregion //save number formats

        #region save fills

        /// <summary>
        /// Fills are written in save-manager list order, and a fill's position is the fillId the
        /// xfs refer to, so the list must keep its order once FillId values point into it.
        /// </summary>
        private void SaveFillsElement(WorkbookSaveManagerExcel2007 saveManager)
        {
            SpreadsheetMLMain.WriteFillsElement(this, (uint)saveManager.Fills.Count);
            
            saveManager.Fills.ForEach(this.SaveFillElement);

            this.XmlWriteManager.WriteEndElement();
        }

        #endregion // save fills

        #region SaveBorders

        /// <summary>
        /// Same rule as fills: list position is the borderId that xfs write, and the count
        /// attribute is the list size.
        /// </summary>
        private void SaveBordersElement(WorkbookSaveManagerExcel2007 saveManager)
        {
            ObjectModelExcelDocumentManager ed = this.ExcelDocumentManager;

            SpreadsheetMLMain.WriteBordersElement(this, (uint)saveManager.Borders.Count);

            saveManager.Borders.ForEach(this.SaveBorderElement);
            
            this.XmlWriteManager.WriteEndElement();
        }

        #endregion // SaveBorders

        #region cell style xfs

        /// <summary>
        /// true tells SaveXfElement these are style xfs, whose apply* attributes default to true
        /// and are left out when true.
        /// </summary>
        private void SaveCellStyleXfsElement(WorkbookSaveManagerExcel2007 saveManager)
        {
            SpreadsheetMLMain.WriteCellStyleXfsElement(this, (uint)saveManager.CellStyleXfs.Count);
            saveManager.CellStyleXfs.ForEach(delegate(FormatInfo f) { this.SaveXfElement(f, true); });
            this.XmlWriteManager.WriteEndElement();
        }

        #endregion //cell style xfs

        #region cell xfs

        /// <summary>
        /// false selects the cell xf rule: apply* attributes are left out when false.
        /// </summary>
        private void SaveCellXfsElement(WorkbookSaveManagerExcel2007 saveManager)
        {
            SpreadsheetMLMain.WriteCellXfsElement(this, (uint)saveManager.CellXfs.Count);
            saveManager.CellXfs.ForEach(delegate(FormatInfo f) { this.SaveXfElement(f, false); });
            this.XmlWriteManager.WriteEndElement();
        }

        #endregion //cell xfs

        #region save xf

        /// <summary>
        /// Writes one xf with its ids and only the apply* attributes that differ from the loader's
        /// default, then its optional alignment and protection children, and closes it.
        /// </summary>
        private void SaveXfElement(FormatInfo formatInfo, bool isXf)
        {
            //------------------------------------------
            // Determine the apply* values for this Xf 
            //
            bool applyAlignmentFormatting = Utilities.TestFlag(formatInfo.FormatOptions, WorksheetCellFormatOptions.ApplyAlignmentFormatting);
            bool applyBorderFormatting = Utilities.TestFlag(formatInfo.FormatOptions, WorksheetCellFormatOptions.ApplyBorderFormatting);
            bool applyFillFormatting = Utilities.TestFlag(formatInfo.FormatOptions, WorksheetCellFormatOptions.ApplyFillFormatting);
            bool applyFontFormatting = Utilities.TestFlag(formatInfo.FormatOptions, WorksheetCellFormatOptions.ApplyFontFormatting);
            bool applyNumberFormatting = Utilities.TestFlag(formatInfo.FormatOptions, WorksheetCellFormatOptions.ApplyNumberFormatting);
            bool applyProtectionFormatting = Utilities.TestFlag(formatInfo.FormatOptions, WorksheetCellFormatOptions.ApplyProtectionFormatting);

            //---------------------------
            // Determine whether or not to serialize the apply* attribute for this Xf.
            // For StyleXfs we don't want to serialize the apply* attribute if it is 'true'.
            // For CellXfs we don't want to serialize the apply* attribute if it is 'false'.
            //
            bool? applyNf;
            bool? applyFont;
            bool? applyFill;
            bool? applyBorder;
            bool? applyAlignment;
            bool? applyProtection;

            // An apply* attribute is written only when it differs from the default the loader
            // assumes: true for style xfs (isXf true) and false for cell xfs, so null means "use
            // the default" and round-trips to the same flag.
            applyNf = applyNumberFormatting != isXf ? applyNumberFormatting : new bool?();
            // Example: a cell xf with only font applied writes applyFont true and leaves out the
            // other five. A style xf with every flag except protection writes only applyProtection
            // false.
            applyFont = applyFontFormatting != isXf ? applyFontFormatting : new bool?();
            applyFill = applyFillFormatting != isXf ? applyFillFormatting : new bool?();
            applyBorder = applyBorderFormatting != isXf ? applyBorderFormatting : new bool?();
            applyAlignment = applyAlignmentFormatting != isXf ? applyAlignmentFormatting : new bool?();
            applyProtection = applyProtectionFormatting != isXf ? applyProtectionFormatting : new bool?();
            //
            //---------------------------

            SpreadsheetMLMain.WriteXfElement(this,
                formatInfo.NumFmtId,
                formatInfo.FontId,
                formatInfo.FillId,
                formatInfo.BorderId,
                formatInfo.CellStyleXfId,
                formatInfo.QuotePrefix,
                formatInfo.PivotButton,
                applyNf,
                applyFont,
                applyFill,
                applyBorder,
                applyAlignment,
                applyProtection);
            
            // Write out the child elements.
            SaveAlignmentElement(formatInfo.Alignment);
            SaveProtectionElement(formatInfo.Protection);

            // Closes the xf opened by WriteXfElement, after its optional children.
            this.XmlWriteManager.WriteEndElement();
        }
        #endregion //save xf

        #region save cell styles

        /// <summary>
        /// Written after cellXfs; each entry's CellStyleXfId is an index into the cellStyleXfs
        /// written earlier.
        /// </summary>
        private void SaveCellStylesElement(WorkbookSaveManagerExcel2007 saveManager)
        {
            SpreadsheetMLMain.WriteCellStylesElement(this, (uint)saveManager.CellStyles.Count);
            saveManager.CellStyles.ForEach(this.SaveCellStyleElement);
            this.XmlWriteManager.WriteEndElement();
        }

        private void SaveCellStyleElement(StyleInfo styleInfo)
        {
            // Writes the same six values LoadCellStyleElement reads, so a style keeps its index,
            // name, built-in id, outline level and flags.
            SpreadsheetMLMain.WriteCellStyleElement(this,
               (uint)styleInfo.CellStyleXfId,
               styleInfo.Name,
               styleInfo.BuiltinId,
               styleInfo.OutlineStyle,
               styleInfo.Hidden,
               styleInfo.CustomBuiltin);
            this.XmlWriteManager.WriteEndElement();
        }
        #endregion //save cell styles

        #region save dxfs
        /// <summary>
        /// Written in list order; table style elements write dxf ids obtained from the same save
        /// manager.
        /// </summary>
        private void SaveDxfsElement(WorkbookSaveManagerExcel2007 saveManager)
        {
            SpreadsheetMLMain.WriteDxfsElement(this, (uint)saveManager.Dxfs.Count);
            saveManager.Dxfs.ForEach(delegate(WorksheetCellFormatData d) { this.SaveDxfElement(saveManager, d); });
            this.XmlWriteManager.WriteEndElement();
        }

        private void SaveDxfElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetCellFormatData dxf)
        {
            // Strict element name passed for the dxf element so strict output uses the strict
            // namespace.
            SaveDxfElementHelper(this, saveManager, dxf, "http://purl.oclc.org/ooxml/spreadsheetml/main/dxf");
        }

        /// <summary>
        /// Builds a DxfInfo from the format data at write time and writes the dxf element under the
        /// name the caller supplies. The children follow in a fixed order: font, numFmt, fill,
        /// alignment, border, protection. The helpers in this class write nothing for a null or
        /// default value, so only what the dxf sets appears.
        /// </summary>
        internal static void SaveDxfElementHelper(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, WorksheetCellFormatData dxf, string strictElementName)
        {
            DxfInfo dxfInfo = new DxfInfo(saveManager, dxf);

            SpreadsheetMLMain.WriteDxfElement(partManager, strictElementName);

            ObjectModelCommonPartHelpers.SaveFontElementHelper(partManager, dxfInfo.Font);
            ObjectModelStylesPartManager.SaveNumFmtElementHelper(partManager, dxfInfo.NumberFormat, true);
            ObjectModelStylesPartManager.SaveFillElementHelper(partManager, dxfInfo.Fill);
            ObjectModelStylesPartManager.SaveAlignmentElementHelper(partManager, dxfInfo.Alignment);
            ObjectModelStylesPartManager.SaveBorderElementHelper(partManager, dxfInfo.Border);
            ObjectModelStylesPartManager.SaveProtectionElementHelper(partManager, dxfInfo.Protection);

            partManager.XmlWriteManager.WriteEndElement();
        }

        #endregion //save dxfs

        #region save table styles
        /// <summary>
        /// Writes only the custom table styles. workbook.DefaultTableStyle is dereferenced with no
        /// null check, so a workbook being saved must have a default table style.
        /// </summary>
        private void SaveTableStylesElement(WorkbookSaveManagerExcel2007 saveManager)
        {
            Workbook workbook = this.ExcelDocumentManager.Workbook;
            CustomTableStyleCollection tableStyles = workbook.CustomTableStyles;

            // The default pivot style name is always written as the fixed value shown, regardless
            // of the workbook.
            SpreadsheetMLMain.WriteTableStylesElement(this, (uint)tableStyles.Count, workbook.DefaultTableStyle.Name, "PivotStyleLight16");

            Utilities.ForEach<WorksheetTableStyle>(tableStyles, delegate(WorksheetTableStyle s) { this.SaveTableStyleElement(saveManager, s); });

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Both flags after the name are written true for every style. The count is the number of
        /// areas that received a dxf id from the save manager.
        /// </summary>
        private void SaveTableStyleElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetTableStyle tableStyle)
        {
            // The SortedList yields areas in WorksheetTableStyleArea order, so the element order
            // is stable between saves.
            SortedList<WorksheetTableStyleArea, uint> areaDxfIds = saveManager.GetTableStyleDxfIds(tableStyle);

            SpreadsheetMLMain.WriteTableStyleElement(this, 
                tableStyle.Name, 
                true, 
                true, 
                (uint)areaDxfIds.Count);

            Utilities.ForEach<KeyValuePair<WorksheetTableStyleArea, uint>>(areaDxfIds, delegate(KeyValuePair<WorksheetTableStyleArea, uint> p) { this.SaveTableStyleElementElement(tableStyle, p); } );

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The size falls back to 1 when GetAreaSize returns null. This matches the loader, which
        /// stores a size only when it differs from 1.
        /// </summary>
        private void SaveTableStyleElementElement(WorksheetTableStyle tableStyle, KeyValuePair<WorksheetTableStyleArea, uint> areaDxfId)
        {
            SpreadsheetMLMain.WriteTableStyleElementElement(this, 
                XlsxUtilities.ToST_TableStyleType(areaDxfId.Key), 
                tableStyle.GetAreaSize(areaDxfId.Key).GetValueOrDefault(1u),
                areaDxfId.Value);

            this.XmlWriteManager.WriteEndElement();
        }

        #endregion //save table styles       
                
        /// <summary>
        /// Writes the colors element holding only indexedColors, and only for a customised palette.
        /// </summary>
        private void SaveColorsElement()
        {
            Workbook workbook = this.ExcelDocumentManager.Workbook;

            // If the no altered palette elements to save then we won't save a Colors element.
            if (workbook.Palette.IsCustom == false)
                return;

            SpreadsheetMLMain.WriteColorsElement(this);
            SaveIndexedColorsElement();
            this.XmlWriteManager.WriteEndElement();
        }

        private void SaveIndexedColorsElement()
        {
            // The loop below writes one rgbColor per absolute palette index; each color is
            // converted with ToNative first.
            SpreadsheetMLMain.WriteIndexedColorsElement(this);

            WorkbookColorPalette palette = this.ExcelDocumentManager.Workbook.Palette;
            // All 64 absolute palette entries are always written, so a saved indexedColors list
            // carries the leading entries that the loader skips before filling the palette.
            for (int i = 0; i < 64; i++)
                SaveRgbColorElement(Utilities.ToNative(palette.GetColorAtAbsoluteIndex(i)));

            this.XmlWriteManager.WriteEndElement();
        }
        #endregion // Save Implementations

        #region SaveBorder

        /// <summary>
        /// A null border writes nothing. The side order is start or left, end or right, top,
        /// bottom, diagonal; the first two go through helpers that choose the element name from the
        /// conformance class.
        /// </summary>
        internal static void SaveBorderElementHelper(XmlPartManagerBase partManager, BorderInfo borderInfo)
        {
            if (borderInfo == null)
                return;

            SpreadsheetMLMain.WriteBorderElement(partManager,
                borderInfo.DiagonalUp,
                borderInfo.DiagonalDown,
                borderInfo.Outline);
            ObjectModelStylesPartManager.SaveStartElementHelper(partManager, borderInfo.Left);
            ObjectModelStylesPartManager.SaveEndElementHelper(partManager, borderInfo.Right);
            ObjectModelStylesPartManager.SaveTopElementHelper(partManager, borderInfo.Top);
            ObjectModelStylesPartManager.SaveBottomElementHelper(partManager, borderInfo.Bottom);
            ObjectModelStylesPartManager.SaveDiagonalElementHelper(partManager, borderInfo.Diagonal);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// saveBorderElement opens the side element with its style. The side's color is then
        /// written as a child and the element is closed here, so the delegate must leave the
        /// element open.
        /// </summary>
        internal static void SaveBorderSideElementHelper(
            XmlPartManagerBase partManager,
            BorderStyleInfo borderStyleInfo,
            Action<XmlPartManagerBase, ST_BorderStyle> saveBorderElement
            )
        {
            saveBorderElement(
                partManager,
                XlsxUtilities.ToST_BorderStyle(borderStyleInfo.BorderStyle));

            ObjectModelCommonPartHelpers.SaveColorInfo(partManager, borderStyleInfo.ColorInfo, SpreadsheetMLMain.WriteColorElement);

            partManager.XmlWriteManager.WriteEndElement();
        }

        private void SaveBorderElement(BorderInfo borderInfo)
        {
            SaveBorderElementHelper(this, borderInfo);
        }

        private void SaveBorderSideElement(BorderStyleInfo borderStyleInfo, Action<XmlPartManagerBase, ST_BorderStyle> saveBorderElement)
        {
            SaveBorderSideElementHelper(this, borderStyleInfo, saveBorderElement);
        }


        private void SaveStartElement(BorderStyleInfo borderStyleInfo)
        {
            SaveStartElementHelper(this, borderStyleInfo);
        }

        internal static void SaveStartElementHelper(XmlPartManagerBase partManager, BorderStyleInfo borderStyleInfo)
        {
            ST_ConformanceClass conformance = partManager.DocumentManager.Conformance;

            // Strict output writes start/end for the left and right sides; transitional writes
            // left/right. Anything other than transitional is treated as strict.
            if (conformance != ST_ConformanceClass.transitional) // strict, or should never happen, none
            {
                SaveBorderSideElementHelper(
                    partManager,
                    borderStyleInfo,
                    SpreadsheetMLMain.WriteStartElement
                    );
            }
            else
            {
                SaveBorderSideElementHelper(
                    partManager,
                    borderStyleInfo,
                    SpreadsheetMLMain.WriteLeftElement
                    );
            }
        }


        private void SaveEndElement(BorderStyleInfo borderStyleInfo)
        {
            SaveEndElementHelper(this, borderStyleInfo);
        }

        /// <summary>
        /// The same conformance switch as the start side, applied to the right or end side.
        /// </summary>
        internal static void SaveEndElementHelper(XmlPartManagerBase partManager, BorderStyleInfo borderStyleInfo)
        {
            ST_ConformanceClass conformance = partManager.DocumentManager.Conformance;

            if (conformance != ST_ConformanceClass.transitional) // strict, or should never happen, none
            {
                SaveBorderSideElementHelper(
                    partManager,
                    borderStyleInfo,
                    SpreadsheetMLMain.WriteEndElement
                    );
            }
            else
            {
                SaveBorderSideElementHelper(
                    partManager,
                    borderStyleInfo,
                    SpreadsheetMLMain.WriteRightElement
                    );
            }
        }


        /// <summary>
        /// Writes a horizontal side with style none and no color child.
        /// </summary>
        private void SaveHorizontalElement()
        {
            SpreadsheetMLMain.WriteHorizontalElement(this, ST_BorderStyle.none);
            
            this.XmlWriteManager.WriteEndElement();
        }

        
        /// <summary>
        /// Writes a vertical side with style none and no color child.
        /// </summary>
        private void SaveVerticalElement()
        {
            SpreadsheetMLMain.WriteVerticalElement(this, ST_BorderStyle.none);
            
            this.XmlWriteManager.WriteEndElement();
        }


        private void SaveTopElement(BorderStyleInfo borderStyleInfo)
        {
            SaveTopElementHelper(this, borderStyleInfo);
        }

        /// <summary>
        /// Top, bottom and diagonal use one element name whatever the conformance, so they need no
        /// switch.
        /// </summary>
        internal static void SaveTopElementHelper(XmlPartManagerBase partManager, BorderStyleInfo borderStyleInfo)
        {
            SaveBorderSideElementHelper(partManager, borderStyleInfo, SpreadsheetMLMain.WriteTopElement);
        }


        private void SaveBottomElement(BorderStyleInfo borderStyleInfo)
        {
            SaveBottomElementHelper(this, borderStyleInfo);
        }

        internal static void SaveBottomElementHelper(XmlPartManagerBase partManager, BorderStyleInfo borderStyleInfo)
        {
            SaveBorderSideElementHelper(partManager, borderStyleInfo, SpreadsheetMLMain.WriteBottomElement);
        }


        private void SaveDiagonalElement(BorderStyleInfo borderStyleInfo)
        {
            SaveDiagonalElementHelper(this, borderStyleInfo);
        }

        internal static void SaveDiagonalElementHelper(XmlPartManagerBase partManager, BorderStyleInfo borderStyleInfo)
        {
            SaveBorderSideElementHelper(partManager, borderStyleInfo, SpreadsheetMLMain.WriteDiagonalElement);
        }
        #endregion SaveBorder

        #region SaveFill

        #region For fills element

        /// <summary>
        /// A null FillInfo writes no fill element. Each child helper returns without writing when
        /// its info is null, so only the pattern or gradient the fill holds is written.
        /// </summary>
        internal static void SaveFillElementHelper(XmlPartManagerBase partManager, FillInfo fillInfo)
        {
            if (fillInfo == null)
                return;

            SpreadsheetMLMain.WriteFillElement(partManager);

            // A fill has a single pattern or gradient fill
            ObjectModelStylesPartManager.SavePatternFillElementHelper(partManager, fillInfo.PatternFill);
            ObjectModelStylesPartManager.SaveGradientFillElementHelper(partManager, fillInfo.GradientFill);

            partManager.XmlWriteManager.WriteEndElement();
        }

        private void SaveFillElement(FillInfo fillInfo)
        {
            SaveFillElementHelper(this, fillInfo);
        }

        private void SaveBgColorElement(ColorInfo colorInfo)
        {
            SaveBgColorElementHelper(this, colorInfo);
        }

        /// <summary>
        /// Thin wrapper: passes the bgColor element writer to SaveColorInfo.
        /// </summary>
        internal static void SaveBgColorElementHelper(XmlPartManagerBase partManager, ColorInfo colorInfo)
        {
            ObjectModelCommonPartHelpers.SaveColorInfo(partManager, colorInfo, SpreadsheetMLMain.WriteBgColorElement);
        }

        private void SaveFgColorElement(ColorInfo colorInfo)
        {
            SaveFgColorElementHelper(this, colorInfo);
        }

        /// <summary>
        /// Thin wrapper: passes the fgColor element writer to SaveColorInfo.
        /// </summary>
        internal static void SaveFgColorElementHelper(XmlPartManagerBase partManager, ColorInfo colorInfo)
        {
            ObjectModelCommonPartHelpers.SaveColorInfo(partManager, colorInfo, SpreadsheetMLMain.WriteFgColorElement);
        }

        #endregion // For fills element

        #region Pattern Fill

        private void SavePatternFillElement(PatternFillInfo patternFillInfo)
        {
            SavePatternFillElementHelper(this, patternFillInfo);
        }

        /// <summary>
        /// The pattern style is mapped back with ToST_PatternType, the counterpart of
        /// ToFillPatternStyle used when loading.
        /// </summary>
        internal static void SavePatternFillElementHelper(XmlPartManagerBase partManager, PatternFillInfo patternFillInfo)
        {
            if (patternFillInfo == null)
                return;

            SpreadsheetMLMain.WritePatternFillElement(partManager,
                XlsxUtilities.ToST_PatternType(patternFillInfo.PatternStyle));

            // Patterns can have a fgColor as well as a bgColor.
            ObjectModelCommonPartHelpers.SaveColorInfo(partManager, patternFillInfo.ForegroundColor, SpreadsheetMLMain.WriteFgColorElement);
            ObjectModelCommonPartHelpers.SaveColorInfo(partManager, patternFillInfo.BackgroundColor, SpreadsheetMLMain.WriteBgColorElement);
            
            partManager.XmlWriteManager.WriteEndElement();
        }
        #endregion // Pattern Fill

        #region Gradient Fill

        private void SaveGradientFillElement(GradientFillInfo gradientFillInfo)
        {
            SaveGradientFillElementHelper(this, gradientFillInfo);
        }

        /// <summary>
        /// All six gradient attributes are passed on every time, whatever their values, followed by
        /// one stop element per stop.
        /// </summary>
        internal static void SaveGradientFillElementHelper(XmlPartManagerBase partManager, GradientFillInfo gradientFillInfo)
        {
            if (gradientFillInfo == null)
                return;

            SpreadsheetMLMain.WriteGradientFillElement(partManager,
                gradientFillInfo.FillType,
                gradientFillInfo.Degree,
                gradientFillInfo.Left,
                gradientFillInfo.Right,
                gradientFillInfo.Top,
                gradientFillInfo.Bottom);

            // The GradientFill has one or more stops defining the gradated colors
            foreach (StopInfo stopInfo in gradientFillInfo.Stops)
                SaveStopElementHelper(partManager, stopInfo);

            partManager.XmlWriteManager.WriteEndElement();
        }

        private void SaveStopElement(StopInfo stopInfo)
        {
            SaveStopElementHelper(this, stopInfo);
        }

        /// <summary>
        /// stopInfo is used with no null check, so a gradient's Stops list must not contain null.
        /// </summary>
        internal static void SaveStopElementHelper(XmlPartManagerBase partManager, StopInfo stopInfo)
        {
            SpreadsheetMLMain.WriteStopElement(partManager, stopInfo.Position);
                        
            ObjectModelCommonPartHelpers.SaveColorInfo(partManager, stopInfo.ColorInfo, SpreadsheetMLMain.WriteColorElement);

            partManager.XmlWriteManager.WriteEndElement();
        }

        #endregion // Gradient Fill

        #endregion // SaveFill

        #region for alignment

        private void SaveAlignmentElement(AlignmentInfo alignmentInfo)
        {
            SaveAlignmentElementHelper(this, alignmentInfo);
        }

        internal static void SaveAlignmentElementHelper(XmlPartManagerBase partManager, AlignmentInfo alignmentInfo)
        {
            // Default alignment and protection are not written, so a format with nothing set has
            // no child elements.
            if (alignmentInfo == null || alignmentInfo.IsDefault)
                return;

            // Horizontal and vertical alignment are mapped back with the ToST_ counterparts of the
            // converters used in LoadAlignmentElement; the nullable values are passed on as they
            // are.
            SpreadsheetMLMain.WriteAlignmentElement(partManager,
                XlsxUtilities.ToST_HorizontalAlignment(alignmentInfo.Horizontal),
                XlsxUtilities.ToST_VerticalAlignment(alignmentInfo.Vertical),
                alignmentInfo.TextRotation,
                alignmentInfo.WrapText,
                alignmentInfo.Indent,
                alignmentInfo.RelativeIndent,
                alignmentInfo.JustifyLastLine,
                alignmentInfo.ShrinkToFit,
                alignmentInfo.ReadingOrder);

            partManager.XmlWriteManager.WriteEndElement();
        }

        #endregion //for alignment

        #region for protection

        private void SaveProtectionElement(ProtectionInfo protectionInfo)
        {
            SaveProtectionElementHelper(this, protectionInfo);
        }

        internal static void SaveProtectionElementHelper(XmlPartManagerBase partManager, ProtectionInfo protectionInfo)
        {
            if (protectionInfo == null || protectionInfo.IsDefault)
                return;

            // Locked and Hidden are passed as nullable values, so an attribute that was absent
            // when loaded can stay absent.
            SpreadsheetMLMain.WriteProtectionElement(partManager, protectionInfo.Locked, protectionInfo.Hidden);

            partManager.XmlWriteManager.WriteEndElement();
        }

        #endregion //for protection
        
        #region known color save helpers

        private void SaveRgbColorElement(Color color)
        {
            // The alpha channel is dropped when the rgbColor is written.
            uint colorARGB = (uint)Utilities.ColorToArgb(color);
            // Only the low 24 bits are written; loading ORs 0xFF000000 back in, so a saved color
            // always reloads as opaque whatever its alpha was.
            colorARGB &= 0x00FFFFFF;

            // Example: a color with ARGB 0x80336699 is written with value 0x00336699 and reloads
            // as 0xFF336699.
            SpreadsheetMLMain.WriteRgbColorElement(this, new ST_UnsignedIntHex(colorARGB));
            
            this.XmlWriteManager.WriteEndElement();
        }
        #endregion known color save helpers
    }
    #endregion
}
