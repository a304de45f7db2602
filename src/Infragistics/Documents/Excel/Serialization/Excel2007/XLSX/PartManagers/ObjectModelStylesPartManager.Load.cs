/*
 * Builds, in the constructor, the table of load handlers for the styles part. Each handler is
 * keyed by StrictMainNamespacePrefix followed by an element's local name. Most elements get one
 * handler, and four also get a second handler for when their children are loaded. The colour
 * handlers are internal static so that the worksheet part manager can call them for differential
 * formats. They find their target PatternFillInfo on the part manager's context stack, do nothing
 * when none is there, and otherwise replace the fill's background or foreground colour with a
 * ColorInfo built from the CT_Color attributes.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    // The load handlers of ObjectModelStylesPartManager.cs, also called by the worksheet part manager, whose
    // differential formats call LoadBgColorElement/LoadFgColorElement: the table of the elements
    // of the styles part (CT_Stylesheet, ECMA-376 Part 1, 18.8.39) and their handlers.
    internal partial class ObjectModelStylesPartManager
    {
        #region Constants

        /// <summary>
        /// The handler keys are the strict namespace followed by the element's local name.
        /// </summary>
        private const string StrictMainNamespacePrefix = "http://purl.oclc.org/ooxml/spreadsheetml/main/";

        #endregion // Constants

        #region Constructor

        /// <summary>
        /// Every key is the prefix plus a local name, so "fill" registers under
        /// StrictMainNamespacePrefix + "fill". A key registered twice by the same Register method
        /// would give two entries for one element, so each local name appears once per method here.
        /// </summary>
        internal ObjectModelStylesPartManager()
        {
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "styleSheet", LoadStyleSheetElement, true);
            // styleSheet, dxf, tableStyles and indexedColors are the only elements that also get
            // an OnChildrenLoaded handler (their *EndElement methods), beside the one for the
            // element itself.
            this.RegisterOnChildrenLoadedCallback(StrictMainNamespacePrefix + "styleSheet", LoadStyleSheetEndElement, true);

            // Number formats.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "numFmts", LoadNumFmtsElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "numFmt", LoadNumFmtElement, true);

            // Fonts; the properties of a font (b, i, sz, color, name, ...) are the ones of the rich text runs.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "fonts", LoadFontsElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "font", LoadFontElement, true);
            // The helper is handed the key and reader of the name element, and it registers the
            // font property handlers itself.
            ObjectModelCommonPartHelpers.RegisterFontPropertyElementCallbacks(this, StrictMainNamespacePrefix + "name", SpreadsheetMLMain.ReadNameElement);

            // Fills.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "fills", LoadFillsElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "fill", LoadFillElement, true);
            // patternFill, bgColor and fgColor have separate handlers; the two colour handlers
            // below do nothing unless a PatternFillInfo is on the context stack when their element
            // is read.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "patternFill", LoadPatternFillElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "bgColor", LoadBgColorElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "fgColor", LoadFgColorElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "gradientFill", LoadGradientFillElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "stop", LoadStopElement, true);

            // Borders; start and end are the strict names of left and right.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "borders", LoadBordersElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "border", LoadBorderElement, true);
            // Each side handler gets the reader for its element and a selector for the side of the
            // border it fills, so b => b.Left makes the left element set the border's Left side.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "left", p => LoadBorderSideElement(p, SpreadsheetMLMain.ReadLeftElement, b => b.Left), true);
            // start reuses the left reader and selector, adding ST_ConformanceClass.strict, so a
            // start element also fills Left; end does the same for Right.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "start", p => LoadBorderSideElement(p, SpreadsheetMLMain.ReadLeftElement, b => b.Left, ST_ConformanceClass.strict), true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "right", p => LoadBorderSideElement(p, SpreadsheetMLMain.ReadRightElement, b => b.Right), true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "end", p => LoadBorderSideElement(p, SpreadsheetMLMain.ReadRightElement, b => b.Right, ST_ConformanceClass.strict), true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "top", p => LoadBorderSideElement(p, SpreadsheetMLMain.ReadTopElement, b => b.Top), true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "bottom", p => LoadBorderSideElement(p, SpreadsheetMLMain.ReadBottomElement, b => b.Bottom), true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "diagonal", p => LoadBorderSideElement(p, SpreadsheetMLMain.ReadDiagonalElement, b => b.Diagonal), true);

            // Cell formats of the styles (cellStyleXfs) and of the cells (cellXfs), with their alignment and
            // protection.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "cellStyleXfs", LoadCellStyleXfsElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "cellXfs", LoadCellXfsElement, true);
            // One xf handler is registered for the entries of both cellStyleXfs and cellXfs.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "xf", LoadXfElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "alignment", LoadAlignmentElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "protection", LoadProtectionElement, true);

            // Cell styles.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "cellStyles", LoadCellStylesElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "cellStyle", LoadCellStyleElement, true);

            // Differential formats.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "dxfs", LoadDxfsElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "dxf", LoadDxfElement, true);
            this.RegisterOnChildrenLoadedCallback(StrictMainNamespacePrefix + "dxf", LoadDxfEndElement, true);

            // Table styles.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "tableStyles", LoadTableStylesElement, true);
            this.RegisterOnChildrenLoadedCallback(StrictMainNamespacePrefix + "tableStyles", LoadTableStylesEndElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "tableStyle", LoadTableStyleElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "tableStyleElement", LoadTableStyleElementElement, true);

            // The palette (colors/indexedColors/rgbColor).
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "colors", LoadColorsElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "indexedColors", LoadIndexedColorsElement, true);
            this.RegisterOnChildrenLoadedCallback(StrictMainNamespacePrefix + "indexedColors", LoadIndexedColorsEndElement, true);
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "rgbColor", LoadRgbColorElement, true);
        }

        #endregion // Constructor

        #region LoadBgColor/LoadFgColor

        /// <summary>
        /// The background colour of a pattern fill (CT_Color).
        /// </summary>
        internal static void LoadBgColorElement(XmlPartManagerBase partManager)
        {
            // The fill is taken from the context stack and not passed in, which lets the worksheet
            // part manager call this handler too.
            PatternFillInfo patternFillInfo = partManager.ContextStack.Get<PatternFillInfo>();
            // A bgColor with no PatternFillInfo on the stack is skipped: nothing is read and no
            // colour is set.
            if (patternFillInfo == null)
                return;

            // Assignment replaces any earlier value, so if two bgColor elements fall in one fill,
            // the second one wins.
            patternFillInfo.BackgroundColor = LoadPatternColor(partManager, SpreadsheetMLMain.bgColor);
        }

        /// <summary>
        /// The foreground colour of a pattern fill (CT_Color); the colour of a solid fill.
        /// </summary>
        internal static void LoadFgColorElement(XmlPartManagerBase partManager)
        {
            PatternFillInfo patternFillInfo = partManager.ContextStack.Get<PatternFillInfo>();
            if (patternFillInfo == null)
                return;

            // The same steps as LoadBgColorElement, but the colour goes to ForegroundColor, which
            // is the colour of a solid fill.
            patternFillInfo.ForegroundColor = LoadPatternColor(partManager, SpreadsheetMLMain.fgColor);
        }

        /// <summary>
        /// Reads the five CT_Color attributes of the element named by strictElementName and copies
        /// them, unchanged, into a new ColorInfo.
        /// </summary>
        private static ColorInfo LoadPatternColor(XmlPartManagerBase partManager, string strictElementName)
        {
            bool? autoValue;
            uint? indexedValue;
            ST_UnsignedIntHex? rgbValue;
            uint? themeValue;
            // Unlike the other four attribute values, tint is a plain double, so it always carries
            // a value.
            double tintValue;
            // The element name picks which element's attributes are read:
            // SpreadsheetMLMain.bgColor for the background, SpreadsheetMLMain.fgColor for the
            // foreground.
            SpreadsheetMLMain.ReadCT_ColorElement(partManager, strictElementName,
                out autoValue,
                out indexedValue,
                out rgbValue,
                out themeValue,
                out tintValue);

            // A new ColorInfo is created on each call, so a fill's background and foreground never
            // share one instance.
            ColorInfo colorInfo = new ColorInfo();
            colorInfo.Auto = autoValue;
            colorInfo.Indexed = indexedValue;
            colorInfo.RGB = rgbValue;
            colorInfo.Theme = themeValue;
            colorInfo.Tint = tintValue;
            return colorInfo;
        }

        #endregion // LoadBgColor/LoadFgColor
    }
}
