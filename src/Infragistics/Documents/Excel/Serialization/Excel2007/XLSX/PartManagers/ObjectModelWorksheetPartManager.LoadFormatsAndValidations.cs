/*
 * Turns worksheet XML elements into object-model state while a worksheet part is loaded:
 * conditional-format icon sets, data bars, colors and differential formats; data validation rules;
 * custom sheet views; ActiveX-style controls; and drawing shapes. Each static handler receives the
 * shared part manager, reads attributes through the NamespaceDefinitions readers, and writes into
 * the current rule of _conditionalFormatInfo, the workbook load manager, or the part manager's
 * context stack. Start handlers push context objects (DxfInfo, DVInfo, print and display options,
 * shapes) that matching end handlers or nested element handlers later fetch with ContextStack.Get.
 * So a start handler must run before its end handler for the same element.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.Excel;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed partial class ObjectModelWorksheetPartManager : WorksheetPartManager
    {

        #region LoadIconSetElementHelper

        /// <summary>
        /// Copies the iconSet attributes onto the current rule's IconSet, and returns without
        /// changes when either the conditional format or its current rule fails its Assert check.
        /// The Custom flag is kept only when isX14 is true. A main-namespace iconSet always ends
        /// with Custom set to false, even if the reader reports true.
        /// </summary>
        private static void LoadIconSetElementHelper(XmlPartManagerBase partManager, bool isX14)
        {
            ObjectModelWorksheetPartManager objectModelWorksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            ConditionalFormatInfo conditionalFormatInfo = objectModelWorksheetPartManager._conditionalFormatInfo;
            if (!ConditionalFormatInfo.Assert(conditionalFormatInfo))
                return;
            CfRuleInfo currentRule = conditionalFormatInfo.CurrentRule;
            if (!CfRuleInfo.Assert(currentRule))
                return;

            ST_IconSetType iconSetType;
            bool percent;
            bool reverse;
            bool? showValue;
            bool custom;
            NamespaceDefinitions.SpreadsheetMLMain.ReadIconSetElement(partManager, out iconSetType, out percent, out reverse, out showValue, out custom);
            currentRule.IconSet.Type = iconSetType;
            currentRule.IconSet.Percentile = percent;
            currentRule.IconSet.Reverse = reverse;
            currentRule.IconSet.ShowValue = showValue;
            // Example: the reader returns custom = true; with isX14 false the IconSet still gets
            // Custom = false.
            currentRule.IconSet.Custom = isX14 ? custom : false;
        }

        #endregion LoadIconSetElementHelper

        #region LoadCfIconElement2009

        /// <summary>
        /// Each cfIcon element appends one criterion to the current rule's IconSet, so the criteria
        /// list follows document order. Three cfIcon elements give three criteria, in the order
        /// they were read.
        /// </summary>
        private static void LoadCfIconElement2009(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager objectModelWorksheetPartManager = partManager as ObjectModelWorksheetPartManager;

            CfRuleInfo currentRule;
            ConditionalFormatInfo conditionalFormatInfo = GetConditionalFormatInfo(partManager, out currentRule);
            // Stops before currentRule is used when no conditional format info is available.
            if (conditionalFormatInfo == null)
                return;

            ST_IconSetType iconSetType; uint id;
            NamespaceDefinitions.SpreadsheetML2009Main.ReadCfIconElement(partManager, out iconSetType, out id);
            // The uint id from the reader is cast to int for the wrapper's Id.
            IconCriterionWrapper iconCriterion = new IconCriterionWrapper()
            {
                IconSet = iconSetType,
                Id = (int)id
            };

            currentRule.IconSet.Criteria.Add(iconCriterion);
        }

        #endregion LoadCfIconElement2009

        #region LoadColorScaleElement2009

        /// <summary>
        /// Reads nothing and changes no state.
        /// </summary>
        private static void LoadColorScaleElement2009(XmlPartManagerBase partManager)
        {
        }

        #endregion LoadColorScaleElement2009

        /// <summary>
        /// Copies the main-namespace dataBar length limits and ShowValue onto the current rule. The
        /// values are nullable, so whatever null the reader returns is stored as it is rather than
        /// replaced with a default.
        /// </summary>
        internal static void LoadDatabarElement(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager objectModelWorksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            ConditionalFormatInfo conditionalFormatInfo = objectModelWorksheetPartManager._conditionalFormatInfo;
            if (!ConditionalFormatInfo.Assert(conditionalFormatInfo))
                return;
            CfRuleInfo rule = conditionalFormatInfo.CurrentRule;
            if (!CfRuleInfo.Assert(rule))
                return;

            uint? maxLength, minLength;
            bool? showValue;
            NamespaceDefinitions.SpreadsheetMLMain.ReadDatabarElement(partManager, out maxLength, out minLength, out showValue);
            rule.DataBar.MinLength = minLength;
            rule.DataBar.MaxLength = maxLength;
            rule.DataBar.ShowValue = showValue;
        }

        /// <summary>
        /// Reads the 2009 dataBar element, which has border, gradient, direction, negative-bar and
        /// axis settings as well as the length limits. It assigns all nine DataBar properties,
        /// including MinLength, MaxLength and ShowValue. If a main-namespace dataBar was loaded for
        /// the same rule earlier, the values read here replace those three.
        /// </summary>
        internal static void LoadDatabarElement2009(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager objectModelWorksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            ConditionalFormatInfo conditionalFormatInfo = objectModelWorksheetPartManager._conditionalFormatInfo;
            if (!ConditionalFormatInfo.Assert(conditionalFormatInfo))
                return;
            CfRuleInfo rule = conditionalFormatInfo.CurrentRule;
            if (!CfRuleInfo.Assert(rule))
                return;
            uint? maxLength, minLength;
            bool? showValue, hasBorder, hasGradient;
            ST_DataBarDirection? direction;
            bool? negativeBarColorSameAsPositive, negativeBarBorderColorSameAsPositive;
            ST_DataBarAxisPosition? axisPosition;
            NamespaceDefinitions.SpreadsheetML2009Main.ReadDatabarElement(partManager,
                out maxLength, out minLength, out showValue, out hasBorder, out hasGradient, out direction, out negativeBarColorSameAsPositive, out negativeBarBorderColorSameAsPositive, out axisPosition);
            rule.DataBar.MaxLength = maxLength;
            rule.DataBar.MinLength = minLength;
            rule.DataBar.ShowValue = showValue;
            rule.DataBar.HasBorder = hasBorder;
            rule.DataBar.HasGradient = hasGradient;
            rule.DataBar.Direction = direction;
            rule.DataBar.NegativeBarColorSameAsPositive = negativeBarColorSameAsPositive;
            rule.DataBar.NegativeBarBorderColorSameAsPositive = negativeBarBorderColorSameAsPositive;
            rule.DataBar.AxisPosition = axisPosition;
        }

        /// <summary>
        /// Reads the 2009 fillColor element into the current rule's DataBar.FillColor. Only the out
        /// rule from GetConditionalFormatInfo is used; it is dereferenced without a null check.
        /// </summary>
        internal static void LoadFillColorElement2009(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager objectModelWorksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            CfRuleInfo cfRuleInfo;
            ConditionalFormatInfo conditionalFormatInfo = GetConditionalFormatInfo(partManager, out cfRuleInfo);
            ColorInfo color = LoadConditionalFormattingColorElementHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/fillColor");
            cfRuleInfo.DataBar.FillColor = color;
        }

        /// <summary>
        /// Same pattern as the fill color handler, but the borderColor element goes into
        /// DataBar.BorderColor.
        /// </summary>
        internal static void LoadBorderColorElement2009(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager objectModelWorksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            CfRuleInfo cfRuleInfo;
            ConditionalFormatInfo conditionalFormatInfo = GetConditionalFormatInfo(partManager, out cfRuleInfo);
            ColorInfo color = LoadConditionalFormattingColorElementHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/borderColor");
            cfRuleInfo.DataBar.BorderColor = color;
        }

        /// <summary>
        /// Same pattern, but the axisColor element goes into DataBar.AxisColor.
        /// </summary>
        internal static void LoadAxisColorElement2009(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager objectModelWorksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            CfRuleInfo cfRuleInfo;
            ConditionalFormatInfo conditionalFormatInfo = GetConditionalFormatInfo(partManager, out cfRuleInfo);
            ColorInfo color = LoadConditionalFormattingColorElementHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/axisColor");
            cfRuleInfo.DataBar.AxisColor = color;
        }

        /// <summary>
        /// Same pattern, but the negativeFillColor element goes into DataBar.NegativeFillColor.
        /// </summary>
        internal static void LoadNegativeFillColorElement2009(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager objectModelWorksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            CfRuleInfo cfRuleInfo;
            ConditionalFormatInfo conditionalFormatInfo = GetConditionalFormatInfo(partManager, out cfRuleInfo);
            ColorInfo color = LoadConditionalFormattingColorElementHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/negativeFillColor");
            cfRuleInfo.DataBar.NegativeFillColor = color;
        }

        /// <summary>
        /// Same pattern, but the negativeBorderColor element goes into DataBar.NegativeBorderColor.
        /// </summary>
        internal static void LoadNegativeBorderColorElement2009(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager objectModelWorksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            CfRuleInfo cfRuleInfo;
            ConditionalFormatInfo conditionalFormatInfo = GetConditionalFormatInfo(partManager, out cfRuleInfo);
            ColorInfo color = LoadConditionalFormattingColorElementHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/negativeBorderColor");
            cfRuleInfo.DataBar.NegativeBorderColor = color;
        }

        /// <summary>
        /// Unlike the single-slot data bar colors, each 2009 color element is appended to the
        /// rule's Colors list. Three color elements therefore leave three entries, in document
        /// order.
        /// </summary>
        internal static void LoadColorElement2009(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager objectModelWorksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            CfRuleInfo cfRuleInfo;
            ConditionalFormatInfo conditionalFormatInfo = GetConditionalFormatInfo(partManager, out cfRuleInfo);
            ColorInfo color = LoadConditionalFormattingColorElementHelper(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/color");
            cfRuleInfo.Colors.Add(color);
        }

        /// <summary>
        /// Stores the 2009 id element's text as the rule's ExtLstId. When there is no conditional
        /// format or no current rule, it skips the element silently and does not call the Assert
        /// checks used elsewhere.
        /// </summary>
        internal static void LoadIdElement2009(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager objectModelWorksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            ConditionalFormatInfo conditionalFormatInfo = objectModelWorksheetPartManager._conditionalFormatInfo;
            if (conditionalFormatInfo != null)
            {
                CfRuleInfo currentRule = conditionalFormatInfo.CurrentRule;
                if (currentRule != null)
                {
                    string text;
                    NamespaceDefinitions.SpreadsheetML2009Main.ReadIdElement(partManager, out text);
                    currentRule.ExtLstId = text;
                }
            }
        }

        #region LoadDxfElement2009

        /// <summary>
        /// Creates a new DxfInfo and pushes it onto the context stack before looking up the rule.
        /// The DxfInfo is therefore on the stack even when there is no current rule.
        /// LoadDxfEndElement2009 later reads it back with ContextStack.Get.
        /// </summary>
        private static void LoadDxfElement2009(XmlPartManagerBase partManager)
        {
            DxfInfo context = new DxfInfo();
            partManager.ContextStack.Push(context);

            CfRuleInfo currentRule;
            ConditionalFormatInfo conditionalFormatInfo = GetConditionalFormatInfo(partManager, out currentRule);
            // Links the rule to the DxfInfo being filled, but only when a current rule exists.
            if (currentRule != null)
                currentRule.CurrentDxf = context;
        }

        /// <summary>
        /// Converts the finished DxfInfo into a cell format, appends it to the load manager's Dxfs
        /// list, and records its index on the current rule. The format is appended before the
        /// conditional format is checked, so Dxfs grows even when that check fails.
        /// </summary>
        private static void LoadDxfEndElement2009(XmlPartManagerBase partManager)
        {
            DxfInfo context = partManager.ContextStack.Get<DxfInfo>();
            if (context == null)
                return;

            ObjectModelExcelDocumentManager excelPackageManager = GetExcelDocumentManager(partManager);
            // The count is taken before Add, so dxfId equals the index of the new entry. With four
            // existing dxfs, the new format lands at index 4 and dxfId is 4.
            uint dxfId = (uint)excelPackageManager.LoadManager.Dxfs.Count;
            excelPackageManager.LoadManager.Dxfs.Add(context.ToCellFormat(excelPackageManager.LoadManager));

            CfRuleInfo currentRule;
            ConditionalFormatInfo conditionalFormatInfo = GetConditionalFormatInfo(partManager, out currentRule);
            if (!ConditionalFormatInfo.Assert(conditionalFormatInfo))
                return;

            currentRule.DxfId = dxfId;
            // Clears the link, so the rule no longer points at the DxfInfo once its index is
            // recorded.
            currentRule.CurrentDxf = null;
        }

        #endregion LoadDxfElement2009

        /// <summary>
        /// Forwards unchanged to the styles part manager's alignment handler and passes this part
        /// manager along. The same pattern covers the border, fill, color, number format,
        /// protection and font handlers below.
        /// </summary>
        private static void LoadAlignmentElement(XmlPartManagerBase partManager)
        {
            ObjectModelStylesPartManager.LoadAlignmentElement(partManager);
        }

        private static void LoadBorderElement(XmlPartManagerBase partManager)
        {
            ObjectModelStylesPartManager.LoadBorderElement(partManager);
        }

        /// <summary>
        /// Passes the border reader, the accessor that picks the side's BorderStyleInfo, and the
        /// optional conformance (null by default) straight through.
        /// </summary>
        private static void LoadBorderSideElement(XmlPartManagerBase partManager,
            ObjectModelStylesPartManager.ReadCT_BorderElement readElement, Func<BorderInfo, BorderStyleInfo> getBorderStyleInfo,
                ST_ConformanceClass? expectedConformance = null)
        {
            ObjectModelStylesPartManager.LoadBorderSideElement(partManager, readElement, getBorderStyleInfo, expectedConformance);
        }

        private static void LoadFillElement(XmlPartManagerBase partManager)
        {
            ObjectModelStylesPartManager.LoadFillElement(partManager);
        }

        private static void LoadPatternFillElement(XmlPartManagerBase partManager)
        {
            ObjectModelStylesPartManager.LoadPatternFillElement(partManager);
        }

        private static void LoadGradientFillElement(XmlPartManagerBase partManager)
        {
            ObjectModelStylesPartManager.LoadGradientFillElement(partManager);
        }

        private static void LoadBgColorElement(XmlPartManagerBase partManager)
        {
            ObjectModelStylesPartManager.LoadBgColorElement(partManager);
        }

        private static void LoadFgColorElement(XmlPartManagerBase partManager)
        {
            ObjectModelStylesPartManager.LoadFgColorElement(partManager);
        }

        private static void LoadNumFmtElement(XmlPartManagerBase partManager)
        {
            ObjectModelStylesPartManager.LoadNumFmtElement(partManager);
        }

        private static void LoadProtectionElement(XmlPartManagerBase partManager)
        {
            ObjectModelStylesPartManager.LoadProtectionElement(partManager);
        }

        private static void LoadFontElement(XmlPartManagerBase partManager)
        {
            ObjectModelStylesPartManager.LoadFontElement(partManager);
        }

        /// <summary>
        /// Appends each formula element's text to the current rule's Formulas list in document
        /// order. The first formula read becomes index 0 and the second becomes index 1. Nothing is
        /// added when the format or the rule fails its Assert.
        /// </summary>
        private static void LoadFormulaElement(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager objectModelWorksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            ConditionalFormatInfo conditionalFormatInfo = objectModelWorksheetPartManager._conditionalFormatInfo;
            if (!ConditionalFormatInfo.Assert(conditionalFormatInfo))
                return;
            CfRuleInfo currentRule = conditionalFormatInfo.CurrentRule;
            if (!CfRuleInfo.Assert(currentRule))
                return;

            string formula = null;
            NamespaceDefinitions.SpreadsheetMLMain.ReadFormulaElement(partManager, out formula);
            currentRule.Formulas.Add(formula);
        }

        /// <summary>
        /// Joins a control element with the legacy shape that has the same shape id. It creates
        /// that shape if none has been loaded yet and attaches the control's relationship data and
        /// class id (the name attribute). The shape is pushed onto the context stack for the
        /// elements that follow.
        /// </summary>
        private static void LoadControlElement(XmlPartManagerBase partManager)
        {
            uint shapeId;
            string relId;
            string name;
            NamespaceDefinitions.SpreadsheetMLMain.ReadControlElement(partManager, out shapeId, out relId, out name);

            ObjectModelExcelDocumentManager excelPackageManager = GetExcelDocumentManager(partManager);
            // Relationship data that is not a RoundTripControlData becomes null here. The shape
            // then gets a null ControlData2007.
            RoundTripControlData controlData = excelPackageManager.GetRelationshipDataFromActivePart(relId) as RoundTripControlData;
            if (controlData != null)
            {
                if (controlData.HasBeenConsumed) // only really possible if the file was not correct, data incorrectly being referenced from 2 places
                    return;
                // Marking the data consumed makes a second control that points at the same
                // relationship return early. It does not overwrite another shape's data.
                controlData.HasBeenConsumed = true;
            }

            UnknownShape shape;
            // Get-or-create keyed by shape id. A shape already loaded under this id is updated in
            // place, not duplicated.
            if (!excelPackageManager.LoadManager.LoadedLegacyShapesByShapeId.TryGetValue(shapeId, out shape))
            {
                shape = new UnknownShape();
                shape.ShapeId = shapeId;
                excelPackageManager.LoadManager.LoadedLegacyShapesByShapeId.Add(shapeId, shape);
            }
            shape.ControlData2007 = controlData;
            shape.ClassId = name;

            // Pushed last, so the shape is pushed only when the control data was not already
            // consumed.
            partManager.ContextStack.Push(shape);
        }

        private static void LoadControlPrElement(XmlPartManagerBase partManager)
        {
            bool locked;
            bool defaultSize;
            bool print;
            bool disabled;
            bool recalcAlways;
            bool uiObject;
            bool autoFill;
            bool autoLine;
            bool autoPict;
            string macro;
            string altText;
            string linkedCell;
            string listFillRange;
            string cf;
            string id;
            NamespaceDefinitions.SpreadsheetMLMain.ReadControlPrElement(partManager,
                out locked, out defaultSize, out print, out disabled, out recalcAlways, out uiObject, out autoFill, out autoLine, out autoPict,
                    out macro, out altText, out linkedCell, out listFillRange, out cf, out id);
        }

        private static void LoadControlsElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Parses a validation formula string and hands it to setFormula together with the origin
        /// cell's address. The value is first run through PreprocessLoadedFormula, which may
        /// rewrite it by ref. It is then parsed in A1 mode with the invariant culture, the
        /// workbook's current format and the load manager's ordered external references.
        /// </summary>
        private static void LoadCT_FormulaElement(XmlPartManagerBase partManager, WorksheetCell originCell, string value, FormulaType formulaType, Action<SingleTargetFormula, string> setFormula)
        {
            ObjectModelExcelDocumentManager excelPackageManager = GetExcelDocumentManager(partManager);
            Workbook workbook = excelPackageManager.Workbook;

            WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref value);

            // The formula text is always parsed as A1, but the origin address passed beside it is
            // rendered in the worksheet's own CellReferenceMode.
            setFormula.Invoke(
                (SingleTargetFormula)Infragistics.Documents.Excel.Formula.Parse(value, CellReferenceMode.A1, formulaType, workbook.CurrentFormat,
                    CultureInfo.InvariantCulture, excelPackageManager.LoadManager.OrderedExternalReferences),
                        originCell.ToString(originCell.Worksheet.CellReferenceMode, false)
            );
        }

        /// <summary>
        /// Instance forwarder. The cast requires partManager to be an
        /// ObjectModelWorksheetPartManager and throws otherwise.
        /// </summary>
        private static void LoadCustomSheetViewElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadCustomSheetViewElement();
        }

        /// <summary>
        /// Applies one customSheetView element to this worksheet's settings within a workbook-level
        /// custom view, which is found by its guid. When no view has that guid, the method returns
        /// before anything is pushed. Print options, when present, are pushed first and display
        /// options second, so the display options sit on top of the stack for later handlers. Only
        /// part of the attributes read are applied.
        /// </summary>
        private void LoadCustomSheetViewElement()
        {
            ST_Guid guid;
            uint sheetMagnification;
            uint sheetGridlineColor;
            bool sheetManualGridlineColor;
            bool showFormulas;
            bool showGridLines;
            bool showHeadings;
            bool showOutlineSymbols;
            bool showZeros;
            bool fitToPage;
            bool printArea;
            bool filter;
            bool showAutoFilter;
            bool hiddenRows;
            bool hiddenColumns;
            ST_SheetState state;
            bool filterUnique;
            ST_SheetViewType sheetViewType;
            bool showRuler;
            string topLeftCell;
            NamespaceDefinitions.SpreadsheetMLMain.ReadCustomSheetViewElement(this, out guid, out sheetMagnification, out sheetGridlineColor,
                out sheetManualGridlineColor, out showFormulas, out showGridLines, out showHeadings, out showOutlineSymbols, out showZeros,
                out fitToPage, out printArea, out filter, out showAutoFilter, out hiddenRows, out hiddenColumns,
                out state, out filterUnique, out sheetViewType, out showRuler, out topLeftCell);

            ObjectModelExcelDocumentManager excelPackageManager = this.ExcelDocumentManager;
            Workbook workbook = excelPackageManager.Workbook;
            CustomViewCollection customViews = workbook.CustomViews;
            CustomView customView = customViews[(Guid)guid];
            if (customView == null)
                return;

            PrintOptions printOptions = customView.GetPrintOptions(this._worksheet, true);
            if (printOptions != null)
                this.ContextStack.Push(printOptions);
            CustomViewDisplayOptions displayOptions = customView.GetDisplayOptions(this._worksheet, true);
            // Without display options the method stops here; any print options pushed above stay
            // on the stack.
            if (displayOptions == null)
                return;
            this.ContextStack.Push(displayOptions);

            displayOptions.MagnificationInCurrentView = (int)sheetMagnification;
            // Any gridline color other than 64 turns off automatic gridline color, and 64 leaves
            // that flag as it was. The index is stored in both cases: 10 gives automatic off and
            // index 10, while 64 gives index 64 with the flag untouched.
            if (sheetGridlineColor != 64u)
                displayOptions.UseAutomaticGridlineColor = false;
            displayOptions.GridlineColorIndex = (int)sheetGridlineColor;
            displayOptions.ShowFormulasInCells = showFormulas;
            displayOptions.ShowGridlines = showGridLines;
            displayOptions.ShowRowAndColumnHeaders = showHeadings;
            displayOptions.ShowOutlineSymbols = showOutlineSymbols;
            displayOptions.ShowZeroValues = showZeros;
            displayOptions.Visibility = XlsxUtilities.ToWorksheetVisibility(state);
            displayOptions.View = XlsxUtilities.ToWorksheetView(sheetViewType);
            displayOptions.ShowRulerInPageLayoutView = showRuler;

            // When topLeftCell is absent, the unfrozen pane settings keep their current values.
            if (topLeftCell != null)
            {
                short firstColumn;
                int firstRow;
                // A cell address that does not parse ends the method quietly. The display settings
                // above are already applied, and only the pane origin is skipped.
                if (!Utilities.ParseA1CellAddress(topLeftCell, WorkbookFormat.Excel2007, CultureInfo.InvariantCulture,
                        out firstColumn, out firstRow))
                    return;

                UnfrozenPaneSettings unfrozenPaneSettings = displayOptions.UnfrozenPaneSettings;
                unfrozenPaneSettings.FirstRowInTopPane = firstRow;
                unfrozenPaneSettings.FirstColumnInLeftPane = firstColumn;
            }
        }

        private static void LoadCustomSheetViewsElement(XmlPartManagerBase partManager)
        {
        }

        #region LoadDataValidationElement

        /// <summary>
        /// Instance forwarder; the cast requires the worksheet part manager type.
        /// </summary>
        private static void LoadDataValidationElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadDataValidationElement();
        }

        /// <summary>
        /// Builds a DataValidationRule from a dataValidation element and pushes a DVInfo that holds
        /// it, for LoadDataValidationEndElement. The reader is chosen by the element's strict
        /// qualified name. The 2009 reader gives no sqref, so on that path dvInfo.Sqref is left as
        /// DVInfo created it. The end handler ignores a DVInfo whose Sqref is null.
        /// </summary>
        private void LoadDataValidationElement()
        {
            DVInfo dvInfo = new DVInfo();

            ST_DataValidationType type;
            ST_DataValidationErrorStyle errorStyle;
            ST_DataValidationImeMode imeMode;
            ST_DataValidationOperator apparentOperator;
            bool allowBlank;
            bool hideDropDown;
            bool showInputMessage;
            bool showErrorMessage;
            string errorTitle;
            string error;
            string promptTitle;
            string prompt;

            if (XmlReadManager.CurrentElementName.GetStrictQualifiedName(this.DocumentManager) == "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/dataValidation")
            {
                NamespaceDefinitions.SpreadsheetML2009Main.ReadDataValidationElement(this, out type, out errorStyle, out imeMode,
                    out apparentOperator, out allowBlank, out hideDropDown, out showInputMessage, out showErrorMessage, out errorTitle, out error, out promptTitle, out prompt);
            }
            else
            {
                NamespaceDefinitions.SpreadsheetMLMain.ReadDataValidationElement(this, out dvInfo.Sqref, out type, out errorStyle, out imeMode,
                    out apparentOperator, out allowBlank, out hideDropDown, out showInputMessage, out showErrorMessage, out errorTitle, out error, out promptTitle, out prompt);
            }

            // Maps the validation type to a rule class. Types that are not recognized return
            // before anything is pushed, so the element produces no rule.
            DataValidationRule rule;
            switch (type)
            {
                case ST_DataValidationType.none:
                    rule = new AnyValueDataValidationRule();
                    break;
                case ST_DataValidationType.whole:
                case ST_DataValidationType._decimal:
                case ST_DataValidationType.date:
                case ST_DataValidationType.time:
                case ST_DataValidationType.textLength:
                    // Value-comparison types also need an operator. between and notBetween need
                    // two constraints; the six single comparisons need one.
                    switch (apparentOperator)
                    {
                        // Any other operator drops the element: no rule is created and no DVInfo
                        // is pushed.
                        default:
                            return;

                        case ST_DataValidationOperator.between:
                        case ST_DataValidationOperator.notBetween:
                            rule = new TwoConstraintDataValidationRule((TwoConstraintDataValidationOperator)XlsxUtilities.ToDataValidationOperatorType(apparentOperator), (DataValidationCriteria)XlsxUtilities.ToDataValidationType(type));
                            break;

                        case ST_DataValidationOperator.equal:
                        case ST_DataValidationOperator.notEqual:
                        case ST_DataValidationOperator.lessThan:
                        case ST_DataValidationOperator.lessThanOrEqual:
                        case ST_DataValidationOperator.greaterThan:
                        case ST_DataValidationOperator.greaterThanOrEqual:
                            rule = new OneConstraintDataValidationRule((OneConstraintDataValidationOperator)XlsxUtilities.ToDataValidationOperatorType(apparentOperator), (DataValidationCriteria)XlsxUtilities.ToDataValidationType(type));
                            break;
                    }
                    break;
                case ST_DataValidationType.list:
                    // The flag is inverted: hideDropDown = true gives ShowDropdown = false.
                    rule = new ListDataValidationRule()
                    {
                        ShowDropdown = !hideDropDown
                    };
                    break;
                case ST_DataValidationType.custom:
                    rule = new CustomDataValidationRule();
                    break;
                default:
                    return;
            }

            // Only the error and prompt descriptions are unescaped; the two titles are stored as
            // they were read.
            error = DataValidationUnescapeDescription(error);
            prompt = DataValidationUnescapeDescription(prompt);
            rule.AllowNullInternal = allowBlank;
            rule.ErrorStyle = XlsxUtilities.ToDataValidationErrorStyle(errorStyle);
            rule.ShowInputMessage = showInputMessage;
            rule.ShowErrorMessageForInvalidValue = showErrorMessage;
            rule.InputMessageTitle = promptTitle;
            rule.InputMessageDescription = prompt;
            rule.ErrorMessageTitle = errorTitle;
            rule.ErrorMessageDescription = error;

            dvInfo.Rule = rule;
            // Pushed only after a rule has been built, so every DVInfo pushed here has a non-null
            // Rule.
            ContextStack.Push(dvInfo);
        }

        private static void LoadDataValidationEndElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadDataValidationEndElement();
        }

        /// <summary>
        /// Registers the pushed rule for the cells named by Sqref and then sets its formulas
        /// relative to an origin cell. It returns without effect when there is no DVInfo, no Sqref,
        /// or no Rule.
        /// </summary>
        private void LoadDataValidationEndElement()
        {
            DVInfo dvInfo = this.ContextStack.Get<DVInfo>();
            if (dvInfo == null ||
                dvInfo.Sqref == null ||
                dvInfo.Rule == null)
            {
                return;
            }

            // find out as specifically as practical what region is being covered for this rule. It may not be a simple rectangle and we must 
            // accommodate this
            WorksheetReferenceCollection references = new WorksheetReferenceCollection(this._worksheet);
            references.Add(dvInfo.Sqref, CellReferenceMode.A1);

            // The rule is registered for its regions before its formulas are parsed and set.
            this._worksheet.DataValidationRules.AddInternal(dvInfo.Rule, references);

            WorksheetCell originCell;
            // One region with no space in the text uses that region's top-left cell; anything else
            // falls back to A1. For example, "B2:D5" gives origin B2, while "B2:B4 D2:D4" gives
            // origin A1.
            if (references.Regions.Count == 1 && dvInfo.Sqref.IndexOf(' ') < 0)
                originCell = references.TopLeftCell;
            else
                originCell = this._worksheet.GetCell("A1", CellReferenceMode.A1);

            // Formula1 is set before Formula2, and each is set only when present. Both are parsed
            // relative to the same origin cell.
            if (dvInfo.Formula1 != null)
                LoadCT_FormulaElement(this, originCell, dvInfo.Formula1, dvInfo.Rule.FormulaType, dvInfo.Rule.SetFormula1);
            if (dvInfo.Formula2 != null)
                LoadCT_FormulaElement(this, originCell, dvInfo.Formula2, dvInfo.Rule.FormulaType, dvInfo.Rule.SetFormula2);
        }

        #endregion LoadDataValidationElement

        private static void LoadDataValidationsElement(XmlPartManagerBase partManager)
        {
            bool disablePrompts;
            uint? xWindow;
            uint? yWindow;
            uint? count;
            if (partManager.XmlReadManager.CurrentElementName.GetStrictQualifiedName(partManager.DocumentManager) == "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/dataValidations")
            {
                // uses a different namespace for CT_DataValidations, but otherwise the schema is the same
                NamespaceDefinitions.SpreadsheetML2009Main.ReadDataValidationsElement(partManager,
                    out disablePrompts, out xWindow, out yWindow, out count);
            }
            else
            {
                NamespaceDefinitions.SpreadsheetMLMain.ReadDataValidationsElement(partManager,
                    out disablePrompts, out xWindow, out yWindow, out count);
            }
        }

        private static void LoadDimensionElement(XmlPartManagerBase partManager)
        {
            string dataRange;
            NamespaceDefinitions.SpreadsheetMLMain.ReadDimensionElement(partManager, out dataRange);
        }

        private static void LoadDrawingElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadDrawingElement();
        }

        /// <summary>
        /// Attaches to this worksheet the root-level shapes that were loaded earlier for the
        /// drawing part this element's relationship points to. The relationship target is turned
        /// into a path string, and that string is the lookup key, so it must match exactly the key
        /// those shapes were stored under.
        /// </summary>
        private void LoadDrawingElement()
        {
            string relId;
            NamespaceDefinitions.SpreadsheetMLMain.ReadDrawingElement(this, out relId);

            ObjectModelExcelDocumentManager excelPackageManager = ExcelDocumentManager;
            WorkbookLoadManagerExcel2007 loadManager = excelPackageManager.LoadManager;
            string path = PackageUtilities.GetTargetPartPath(excelPackageManager.GetRelationshipFromActivePart(relId)).OriginalString;

            List<WorksheetShape> list;
            // When no shapes were stored for this drawing path, nothing is attached.
            if (loadManager.RootLevelShapesByDrawingPartName.TryGetValue(path, out list))
            {
                // Shapes are attached one by one, in the order their list holds them.
                foreach (WorksheetShape shape in list)
                    loadManager.AttachRootLevelShapeToWorksheet(this._worksheet, shape);
            }
        }

        private static void LoadExtElement(XmlPartManagerBase partManager)
        {
            string extUri;
            NamespaceDefinitions.SpreadsheetMLMain.ReadExtElement(partManager, out extUri);
        }

        private static void LoadExtLstElement(XmlPartManagerBase partManager)
        {
        }
    }
}
