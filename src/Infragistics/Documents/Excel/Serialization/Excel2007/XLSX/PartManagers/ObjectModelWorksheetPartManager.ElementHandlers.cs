/*
 * Builds the lookup that ties worksheet XML element names to the methods that read them when a
 * worksheet part is loaded. Each key joins a namespace prefix constant to a local element name.
 * Every name gets an element-loaded callback. Some names, such as autoFilter, cfRule, sheetData
 * and worksheet, also get a second callback through RegisterOnChildrenLoadedCallback. Handlers
 * come from this class, from static filter readers on ObjectModelTablePartManager, and from helper
 * classes whose registration methods add their own keys at the end of the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed partial class ObjectModelWorksheetPartManager : WorksheetPartManager
    {
        #region fields

        /// <summary>
        /// The Strict SpreadsheetML main namespace with a trailing slash. The trailing slash lets a
        /// key be built by plain concatenation: StrictMainNamespacePrefix + "c" gives .../main/c,
        /// while without the slash it would run together as .../mainc. All main-schema keys in the
        /// constructor use this prefix; no transitional-namespace prefix is declared in this file.
        /// </summary>
        private const string StrictMainNamespacePrefix = "http://purl.oclc.org/ooxml/spreadsheetml/main/";
        /// <summary>
        /// Prefix for the 2009 extension elements. Several local names (cfRule, iconSet, dataBar,
        /// cfvo, colorScale, color, conditionalFormatting, dataValidation, dataValidations,
        /// formula1, formula2, iconFilter, sortCondition) are registered under both this prefix and
        /// the Strict one. They are separate keys and may go to different handlers, so a change to
        /// one does not reach the other.
        /// </summary>
        private const string SpreadsheetML2009NamespacePrefix = "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/";
        /// <summary>
        /// Prefix for the only two keys built from it, sqref and f. The f key here is separate from
        /// the Strict f key and goes to LoadFElement_XM instead of LoadFElement.
        /// </summary>
        private const string Excel2006NamespacePrefix = "http://schemas.microsoft.com/office/excel/2006/main/";

        /// <summary>
        /// Starts at -1, which no non-negative row index can equal, so code reading it can tell
        /// whether a row index has been stored yet.
        /// </summary>
        private int _firstCustomHeightRowIndex = -1;

        #endregion  // fields

        #region ctor

        /// <summary>
        /// Private, so only members of this class can create an instance. All registration happens
        /// here, so every key a new instance answers to is in place once the constructor returns.
        /// </summary>
        private ObjectModelWorksheetPartManager()
        {
            #region autoFilter

            // autoFilter gets callbacks at both ends of the element: LoadAutoFilterElement when it
            // is met and LoadAutoFilterEndElement through the children-loaded registration. In a
            // worksheet, its children (filterColumn, filters, customFilters and the like,
            // registered further down) are nested between the two calls.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "autoFilter", LoadAutoFilterElement, true);
            this.RegisterOnChildrenLoadedCallback(StrictMainNamespacePrefix + "autoFilter", LoadAutoFilterEndElement, true);

            #endregion // autoFilter

            #region brk

            // brk is the one shared key for the entries of both rowBreaks and colBreaks. Those two
            // container elements have separate handlers, but each brk goes to LoadBrkElement
            // whichever list holds it.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "brk", LoadBrkElement, true);

            #endregion // brk

            #region c

            // Only the cell element itself is keyed here. Its value, formula and inline-string
            // children (v, f, is) are registered under their own keys further down, each with its
            // own handler.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "c", LoadCElement, true);

            #endregion // c

            #region colBreaks

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "colBreaks", LoadColBreaksElement, true);

            #endregion // colBreaks

            #region col

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "col", LoadColElement, true);

            #endregion  // col

            #region colorFilter

            // Filter-criterion elements such as colorFilter go to static readers on
            // ObjectModelTablePartManager rather than to methods of this class. A change to those
            // readers therefore also changes how a worksheet autoFilter is read.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "colorFilter", ObjectModelTablePartManager.LoadColorFilterElement, true);

            #endregion // colorFilter

            #region cols

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "cols", LoadColsElement, true);

            #endregion // cols

            #region conditionalFormatting

            // conditionalFormatting and its cfRule child each get an end callback. The rule parts
            // in between (formula, cfvo, color, colorScale, iconSet, dataBar) have only element
            // callbacks, so LoadCfRuleEndElement is called after all of them have been dispatched.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "conditionalFormatting", LoadConditionalFormattingElement, true);
            this.RegisterOnChildrenLoadedCallback(StrictMainNamespacePrefix + "conditionalFormatting", LoadConditionalFormattingEndElement, true);

            #endregion // conditionalFormatting

            #region cfRule

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "cfRule", LoadCfRuleElement, true);
            this.RegisterOnChildrenLoadedCallback(StrictMainNamespacePrefix + "cfRule", LoadCfRuleEndElement, true);

            #endregion // cfRule

            #region formula

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "formula", LoadFormulaElement, true);

            #endregion // formula

            #region cfvo

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "cfvo", LoadCfvoElement, true);

            #endregion // cfvo

            #region color

            // This Strict color key is one entry shared by every main-namespace color element. Its
            // 2009 counterpart is a separate key that goes to LoadColorElement2009.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "color", LoadColorElement, true);

            #endregion // color

            #region colorScale

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "colorScale", LoadColorScaleElement, true);

            #endregion // colorScale

            #region iconSet

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "iconSet", LoadIconSetElement, true);

            #endregion // iconSet

            #region dataBar

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "dataBar", LoadDatabarElement, true);

            #endregion // dataBar

            #region alignment

            // The formatting elements from alignment through fgColor are registered only under the
            // Strict prefix. The only dxf key in this constructor is under the 2009 prefix, with
            // LoadDxfElement2009 and LoadDxfEndElement2009 around it.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "alignment", LoadAlignmentElement, true);

            #endregion // alignment

            #region border

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "border", LoadBorderElement, true);

            #endregion // border

            #region fill

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "fill", LoadFillElement, true);

            #endregion // fill

            #region patternFill

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "patternFill", LoadPatternFillElement, true);

            #endregion // patternFill

            #region gradientFill

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "gradientFill", LoadGradientFillElement, true);

            #endregion // gradientFill

            #region numFmt

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "numFmt", LoadNumFmtElement, true);

            #endregion // numFmt

            #region protection

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "protection", LoadProtectionElement, true);

            #endregion // protection

            #region font

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "font", LoadFontElement, true);

            #endregion // font

            #region bgColor

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "bgColor", LoadBgColorElement, true);

            #endregion // bgColor

            #region fgColor

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "fgColor", LoadFgColorElement, true);

            #endregion // fgColor

            #region bottom

            // The border-side elements (bottom, diagonal, end, horizontal, left, right, start,
            // top, vertical) get no reading of their own. Each callback only calls LoadSubElements
            // on the object it receives, so their children, such as color, are dispatched to the
            // callbacks registered for those children.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "bottom", p => p.LoadSubElements(), true);

            #endregion // bottom

            #region diagonal

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "diagonal", p => p.LoadSubElements(), true);

            #endregion // diagonal

            #region end

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "end", p => p.LoadSubElements(), true);

            #endregion // end

            #region horizontal

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "horizontal", p => p.LoadSubElements(), true);

            #endregion // horizontal

            #region left

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "left", p => p.LoadSubElements(), true);

            #endregion // left

            #region right

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "right", p => p.LoadSubElements(), true);

            #endregion // right

            #region start

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "start", p => p.LoadSubElements(), true);

            #endregion // start

            #region top

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "top", p => p.LoadSubElements(), true);

            #endregion // top

            #region vertical

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "vertical", p => p.LoadSubElements(), true);

            #endregion // vertical

            #region id/2009

            // id under the 2009 prefix has its own handler. No Strict id key is registered here.
            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "id", LoadIdElement2009, true);

            #endregion // id/2009

            #region conditionalFormattings/2009

            // The 2009 conditionalFormattings container has an element callback only. Each 2009
            // conditionalFormatting inside it gets its own pair of callbacks.
            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "conditionalFormattings", LoadConditionalFormattingsElement2009, true);

            #endregion // conditionalFormattings/2009

            #region conditionalFormatting/2009

            // Only the element-loaded half of the 2009 conditionalFormatting pair is set here. Its
            // children-loaded half, LoadConditionalFormattingEndElement2009, is registered further
            // down under a region of the same name, so both places need changing together.
            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "conditionalFormatting", LoadConditionalFormattingElement2009, true);

            #endregion // conditionalFormatting/2009

            #region cfRule/2009 -- This is the one in the extLst

            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "cfRule", LoadCfRuleElement2009, true);
            this.RegisterOnChildrenLoadedCallback(SpreadsheetML2009NamespacePrefix + "cfRule", LoadCfRuleEndElement2009, true);

            #endregion // cfRule/2009 -- This is the one in the extLst

            #region iconSet/2009

            // The 2009 iconSet, dataBar and colorScale keys go to their own 2009 handlers, not to
            // the Strict ones of the same local name.
            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "iconSet", LoadIconSetElement2009, true);

            #endregion // iconSet/2009

            #region dataBar/2009

            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "dataBar", LoadDatabarElement2009, true);

            #endregion // dataBar/2009

            #region cfvo/2009

            // Unlike the Strict cfvo, which has only an element callback, the 2009 cfvo also gets
            // LoadCfvoEndElement2009. That call runs once the children of the 2009 cfvo element
            // have been loaded.
            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "cfvo", LoadCfvoElement2009, true);
            this.RegisterOnChildrenLoadedCallback(SpreadsheetML2009NamespacePrefix + "cfvo", LoadCfvoEndElement2009, true);

            #endregion // cfvo/2009

            #region axisColor/2009

            // Each of the five data-bar colour elements (axisColor, borderColor, fillColor,
            // negativeFillColor, negativeBorderColor) has its own handler. The local name alone
            // decides which method reads it.
            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "axisColor", LoadAxisColorElement2009, true);

            #endregion // axisColor

            #region borderColor/2009

            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "borderColor", LoadBorderColorElement2009, true);

            #endregion // borderColor

            #region fillColor/2009

            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "fillColor", LoadFillColorElement2009, true);

            #endregion // fillColor

            #region negativeFillColor/2009

            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "negativeFillColor", LoadNegativeFillColorElement2009, true);

            #endregion // negativeFillColor

            #region negativeBorderColor/2009

            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "negativeBorderColor", LoadNegativeBorderColorElement2009, true);

            #endregion // negativeBorderColor

            #region cfIcon/2009

            // cfIcon exists only under the 2009 prefix here. No Strict key of that name is
            // registered.
            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "cfIcon", LoadCfIconElement2009, true);

            #endregion // cfIcon/2009

            #region colorScale/2009

            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "colorScale", LoadColorScaleElement2009, true);

            #endregion // colorScale/2009

            #region color/2009

            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "color", LoadColorElement2009, true);

            #endregion // color/2009

            #region conditionalFormatting/2009

            // This is the children-loaded half for the 2009 conditionalFormatting, whose
            // element-loaded half is registered above.
            this.RegisterOnChildrenLoadedCallback(SpreadsheetML2009NamespacePrefix + "conditionalFormatting", LoadConditionalFormattingEndElement2009, true);

            #endregion // conditionalFormatting/2009

            #region dxf/2009

            // dxf is paired like cfRule. The main-namespace formatting keys registered above are
            // the ones its child elements would match.
            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "dxf", LoadDxfElement2009, true);
            this.RegisterOnChildrenLoadedCallback(SpreadsheetML2009NamespacePrefix + "dxf", LoadDxfEndElement2009, true);

            #endregion // dxf/2009

            #region control

            // control, controlPr and controls each have only an element callback. No end callback
            // is registered for any of them.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "control", LoadControlElement, true);

            #endregion // control

            #region controlPr

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "controlPr", LoadControlPrElement, true);

            #endregion // controlPr

            #region controls

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "controls", LoadControlsElement, true);

            #endregion // controls

            #region customFilter

            // customFilter and customFilters both go to ObjectModelTablePartManager. The container
            // also gets that class's end callback, LoadCustomFiltersEndElement.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "customFilter", ObjectModelTablePartManager.LoadCustomFilterElement, true);

            #endregion // customFilter

            #region customFilters

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "customFilters", ObjectModelTablePartManager.LoadCustomFiltersElement, true);
            this.RegisterOnChildrenLoadedCallback(StrictMainNamespacePrefix + "customFilters", ObjectModelTablePartManager.LoadCustomFiltersEndElement, true);

            #endregion // customFilters

            #region customSheetView

            // customSheetView and its container customSheetViews each get only an element callback
            // from this class.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "customSheetView", LoadCustomSheetViewElement, true);

            #endregion // customSheetView

            #region customSheetViews

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "customSheetViews", LoadCustomSheetViewsElement, true);

            #endregion // customSheetViews

            #region dateGroupItem

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "dateGroupItem", ObjectModelTablePartManager.LoadDateGroupItemElement, true);

            #endregion // dateGroupItem

            #region dataValidation

            // The same two methods handle dataValidation under the 2009 prefix, so a change here
            // affects both namespaces.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "dataValidation", LoadDataValidationElement, true);
            this.RegisterOnChildrenLoadedCallback(StrictMainNamespacePrefix + "dataValidation", LoadDataValidationEndElement, true);

            #endregion // dataValidation

            #region dataValidations

            // LoadDataValidationsElement is also the handler for dataValidations under the 2009
            // prefix.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "dataValidations", LoadDataValidationsElement, true);

            #endregion // dataValidations

            #region dimension

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "dimension", LoadDimensionElement, true);

            #endregion // dimension

            #region drawing

            // Qualified with the class name, so LoadDrawingElement is a static member. The other
            // class-qualified handlers here (legacyDrawing, legacyDrawingHF, mergeCell, sheetData
            // end, sheetPr, sheetView, tabColor, tablePart, worksheet, slicer, dataValidation) are
            // static for the same reason.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "drawing",
                ObjectModelWorksheetPartManager.LoadDrawingElement, true);

            #endregion // drawing

            #region dynamicFilter

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "dynamicFilter", ObjectModelTablePartManager.LoadDynamicFilterElement, true);

            #endregion // dynamicFilter

            #region ext

            // ext and extLst are Strict keys with handlers of their own. The 2009-prefixed keys in
            // this constructor are separate entries from these two.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "ext", LoadExtElement, true);

            #endregion // ext

            #region extLst

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "extLst", LoadExtLstElement, true);

            #endregion // extLst

            #region f

            // The Strict f key goes to LoadFElement. The f key under the 2006 Excel prefix is a
            // separate entry with its own handler.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "f", LoadFElement, true);

            #endregion // f

            #region filter

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "filter", ObjectModelTablePartManager.LoadFilterElement, true);

            #endregion // filter

            #region filterColumn

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "filterColumn", ObjectModelTablePartManager.LoadFilterColumnElement, true);
            // filterColumn is split across two classes. Its element callback is the table
            // manager's static reader, while its end callback, LoadFilterColumnEndElement, is this
            // class's own.
            this.RegisterOnChildrenLoadedCallback(StrictMainNamespacePrefix + "filterColumn", LoadFilterColumnEndElement, true);

            #endregion // filterColumn

            #region filters

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "filters", ObjectModelTablePartManager.LoadFiltersElement, true);

            #endregion // filters

            #region formula1

            // formula1 and formula2 in the Strict namespace go to LoadFormula1Element and
            // LoadFormula2Element. The 2009 keys of the same names go to the _Ext variants
            // instead.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "formula1", LoadFormula1Element, true);

            #endregion // formula1

            #region formula2

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "formula2", LoadFormula2Element, true);

            #endregion // formula2

            #region headerFooter

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "headerFooter", LoadHeaderFooterElement, true);

            #endregion // headerFooter

            #region hyperlink

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "hyperlink", LoadHyperlinkElement, true);

            #endregion // hyperlink

            #region hyperlinks

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "hyperlinks", LoadHyperlinksElement, true);

            #endregion // hyperlinks

            #region iconFilter

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "iconFilter", ObjectModelTablePartManager.LoadIconFilterElement, true);

            #endregion // iconFilter

            #region is

            // is gets an end callback as well. The formatted-string elements inside it are
            // registered by ObjectModelCommonPartHelpers.RegisterFormattedStringElementCallbacks
            // at the end of the constructor, not in this list.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "is", LoadIsElement, true);
            this.RegisterOnChildrenLoadedCallback(StrictMainNamespacePrefix + "is", LoadIsEndElement, true);

            #endregion // is

            #region legacyDrawing

            // legacyDrawing and legacyDrawingHF are two separate keys, each with its own static
            // handler.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "legacyDrawing", ObjectModelWorksheetPartManager.LoadLegacyDrawingElement, true);

            #endregion // legacyDrawing

            #region legacyDrawingHF

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "legacyDrawingHF", ObjectModelWorksheetPartManager.LoadLegacyDrawingHFElement, true);

            #endregion // legacyDrawingHF

            #region mergeCell

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "mergeCell",
                ObjectModelWorksheetPartManager.LoadMergeCellElement, true);

            #endregion // mergeCell

            #region mergeCells

            // mergeCells, the container, uses an unqualified handler, while each mergeCell entry
            // goes to a static one.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "mergeCells", LoadMergeCellsElement, true);

            #endregion // mergeCells

            #region oddFooter

            // oddFooter and oddHeader each have their own handler. No evenHeader, evenFooter,
            // firstHeader or firstFooter key is registered in this constructor.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "oddFooter", LoadOddFooterElement, true);

            #endregion // oddFooter

            #region oddHeader

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "oddHeader", LoadOddHeaderElement, true);

            #endregion // oddHeader

            #region outlinePr

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "outlinePr", LoadOutlinePrElement, true);

            #endregion // outlinePr

            #region pageMargins

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "pageMargins", LoadPageMarginsElement, true);

            #endregion // pageMargins

            #region pageSetup

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "pageSetup", LoadPageSetupElement, true);

            #endregion // pageSetup

            #region pageSetUpPr

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "pageSetUpPr", LoadPageSetUpPrElement, true);

            #endregion // pageSetUpPr

            #region pane

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "pane", LoadPaneElement, true);

            #endregion // pane

            #region picture

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "picture", LoadPictureElement, true);

            #endregion // picture

            #region printOptions

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "printOptions", LoadPrintOptionsElement, true);

            #endregion // printOptions

            #region protectedRange

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "protectedRange", LoadProtectedRangeElement, true);

            #endregion // protectedRange

            #region protectedRanges

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "protectedRanges", LoadProtectedRangesElement, true);

            #endregion // protectedRanges

            #region row

            // row has only an element callback. The cells inside it arrive through the separate c
            // key.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "row", LoadRowElement, true);

            #endregion // row

            #region rowBreaks

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "rowBreaks", LoadRowBreaksElement, true);

            #endregion // rowBreaks

            #region selection

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "selection", LoadSelectionElement, true);

            #endregion  // selection

            #region sheetCalcPr

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "sheetCalcPr", LoadSheetCalcPrElement, true);

            #endregion  // sheetCalcPr

            #region sheetData

            // sheetData is bracketed by a start and an end callback. Every row and c element
            // nested inside it is dispatched between the two calls.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "sheetData", LoadSheetDataElement, true);
            this.RegisterOnChildrenLoadedCallback(StrictMainNamespacePrefix + "sheetData", ObjectModelWorksheetPartManager.LoadSheetDataEndElement, true);

            #endregion // sheetData

            #region sheetFormatPr

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "sheetFormatPr", LoadSheetFormatPrElement, true);

            #endregion // sheetFormatPr

            #region sheetPr

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "sheetPr",
                ObjectModelWorksheetPartManager.LoadSheetPrElement, true);

            #endregion // sheetPr

            #region sheetProtection

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "sheetProtection",
                LoadSheetProtectionElement, true);

            #endregion // sheetProtection

            #region sheetView

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "sheetView",
                ObjectModelWorksheetPartManager.LoadSheetViewElement, true);

            #endregion // sheetView

            #region sheetViews

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "sheetViews", LoadSheetViewsElement, true);

            #endregion // sheetViews

            #region sortCondition

            // LoadSortConditionElement also handles sortCondition under the 2009 prefix. sortState
            // has only a Strict key.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "sortCondition", LoadSortConditionElement, true);

            #endregion // sortCondition

            #region sortState

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "sortState", LoadSortStateElement, true);

            #endregion // sortState

            #region tabColor

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "tabColor",
                ObjectModelWorksheetPartManager.LoadTabColorElement, true);

            #endregion  // tabColor

            #region tablePart

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "tablePart",
                ObjectModelWorksheetPartManager.LoadTablePartElement, true);

            #endregion // tablePart

            #region tableParts

            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "tableParts", LoadTablePartsElement, true);

            #endregion // tableParts

            #region top10

            // top10 is the last of the filter criteria read by ObjectModelTablePartManager's
            // static methods.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "top10", ObjectModelTablePartManager.LoadTop10Element, true);

            #endregion // top10

            #region v

            // v has only an element callback here, unlike is, which also gets an end callback.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "v", LoadVElement, true);

            #endregion  // v

            #region worksheet

            // worksheet is the root element, and its end callback is registered too.
            // LoadWorksheetEndElement is called after the children of the worksheet element have
            // been loaded.
            this.RegisterOnElementLoadedCallback(StrictMainNamespacePrefix + "worksheet",
                ObjectModelWorksheetPartManager.LoadWorksheetElement, true);
            this.RegisterOnChildrenLoadedCallback(StrictMainNamespacePrefix + "worksheet",
                ObjectModelWorksheetPartManager.LoadWorksheetEndElement, true);

            #endregion // worksheet

            #region dataValidation/2009

            // These are the same static methods registered for the Strict dataValidation key.
            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "dataValidation",
                ObjectModelWorksheetPartManager.LoadDataValidationElement, true);
            this.RegisterOnChildrenLoadedCallback(SpreadsheetML2009NamespacePrefix + "dataValidation",
                ObjectModelWorksheetPartManager.LoadDataValidationEndElement, true);

            #endregion // dataValidation

            #region dataValidations/2009

            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "dataValidations", LoadDataValidationsElement, true);

            #endregion // dataValidations

            #region formula1/2009

            // The 2009 formula1 and formula2 keys have _Ext handlers, separate from the Strict
            // formula1 and formula2 handlers.
            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "formula1", LoadFormula1_ExtElement, true);

            #endregion // formula1

            #region formula2/2009

            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "formula2", LoadFormula2_ExtElement, true);

            #endregion // formula2

            #region iconFilter/2009

            // The same table-manager reader is registered for iconFilter under both the 2009 and
            // Strict prefixes.
            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "iconFilter", ObjectModelTablePartManager.LoadIconFilterElement, true);

            #endregion // iconFilter

            #region slicer/2009

            // slicer goes to a static handler, while its slicerList container uses an unqualified
            // one. Both keys exist only under the 2009 prefix.
            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "slicer",
                ObjectModelWorksheetPartManager.LoadSlicerElement, true);

            #endregion // slicer/2009

            #region slicerList/2009

            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "slicerList", LoadSlicerListElement, true);

            #endregion // slicerList

            #region sortCondition/2009

            this.RegisterOnElementLoadedCallback(SpreadsheetML2009NamespacePrefix + "sortCondition", LoadSortConditionElement, true);

            #endregion // sortCondition

            #region sqref/2006/excel

            // sqref exists only under the 2006 Excel prefix in this constructor.
            this.RegisterOnElementLoadedCallback(Excel2006NamespacePrefix + "sqref", LoadSqrefElement, true);

            #endregion // sqref/2006/excel

            #region f/2006/excel

            // The 2006 f key is separate from the Strict f key.
            this.RegisterOnElementLoadedCallback(Excel2006NamespacePrefix + "f", LoadFElement_XM, true);

            #endregion // f/2006/excel

            // Passes this instance so the sparkline reader adds its element keys to the same
            // lookup as the entries above.
            SparklinesDeserializer.RegisterElementCallbacks(this);

            // The formatted-string keys added here are the ones whose elements sit inside is.
            ObjectModelCommonPartHelpers.RegisterFormattedStringElementCallbacks(this);

            // Adds the shape-anchor element keys to this instance, completing the lookup after all
            // the explicit registrations above.
            ObjectModelCommonPartHelpers.RegisterShapeAnchorElementCallbacks(this);
        }
        #endregion  // ctor
    }
}
