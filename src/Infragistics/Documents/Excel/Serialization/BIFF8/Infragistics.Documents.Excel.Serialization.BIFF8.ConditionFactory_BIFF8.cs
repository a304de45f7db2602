/*
 * Turns conditional-format records read from a BIFF8 stream into the object model's condition
 * types. GetFormatConditionType picks a FormatConditionType from the record's template, falls back
 * to its CF type, and finally to CellValue. Create then dispatches on that type to one builder per
 * kind. Each builder constructs the condition over the CONDFMT's regions with a starting setting
 * and copies priority and stop-if-true through SetBaseProps. Where the record holds matching
 * parameters, the builder then overwrites the starting setting. Highlighting kinds also attach a
 * cell format through SetCellFormat, while color scales, data bars and icon sets do not.
 */
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	internal static class ConditionFactory_BIFF8
    {
        /// <summary>
        /// The template takes precedence over the type. For example, a record with template Today
        /// maps to TimePeriod whatever cfType holds, and only unmatched templates consult cfType.
        /// The result is never null, because CellValue is the last fallback.
        /// </summary>
        public static FormatConditionType GetFormatConditionType(CfType cfType, CfTemplate? cfTemplate)
        {
            // Nullable, so that "no template matched" can be told apart from a real mapping.
            FormatConditionType? formatConditionType = null;

            switch (cfTemplate)
            {
                case CfTemplate.CellValue:
                    formatConditionType = FormatConditionType.CellValue;
                    break;
                case CfTemplate.Formula:
                    formatConditionType = FormatConditionType.Expression;
                    break;

                case CfTemplate.ColorScale:
                    formatConditionType = FormatConditionType.ColorScale;
                    break;

                case CfTemplate.DataBar:
                    formatConditionType = FormatConditionType.DataBar;
                    break;

                case CfTemplate.Blanks:
                    formatConditionType = FormatConditionType.Blanks;
                    break;

                case CfTemplate.NoBlanks:
                    formatConditionType = FormatConditionType.NoBlanks;
                    break;

                case CfTemplate.Errors:
                    formatConditionType = FormatConditionType.Errors;
                    break;

                case CfTemplate.NoErrors:
                    formatConditionType = FormatConditionType.NoErrors;
                    break;

                case CfTemplate.Unique:
                    formatConditionType = FormatConditionType.UniqueValues;
                    break;

                case CfTemplate.Duplicate:
                    formatConditionType = FormatConditionType.DuplicateValues;
                    break;

                case CfTemplate.ContainsText:
                    formatConditionType = FormatConditionType.TextString;
                    break;

                case CfTemplate.IconSet:
                    formatConditionType = FormatConditionType.IconSets;
                    break;

                // Every relative-date template collapses to the single TimePeriod type. The
                // specific period is recovered later from the record in
                // CreateDateTimeOperatorConditionalFormat.
                case CfTemplate.Today:
                case CfTemplate.Tomorrow:
                case CfTemplate.Yesterday:
                case CfTemplate.Last7Days:
                case CfTemplate.LastMonth:
                case CfTemplate.NextMonth:
                case CfTemplate.ThisWeek:
                case CfTemplate.NextWeek:
                case CfTemplate.LastWeek:
                case CfTemplate.ThisMonth:
                    formatConditionType = FormatConditionType.TimePeriod;
                    break;

                case CfTemplate.FilterAKATopTen:
                    formatConditionType = FormatConditionType.Rank;
                    break;

                // All four average templates share one type. Which side of the average applies is
                // worked out in CreateAverageConditionalFormat from the template itself.
                case CfTemplate.AboveAverage:
                case CfTemplate.BelowAverage:
                case CfTemplate.AboveOrEqualToAverage:
                case CfTemplate.BelowOrEqualToAverage:
                    formatConditionType = FormatConditionType.Average;
                    break;

                // A null template, or one not listed, leaves the value null, so the CF type
                // decides.
                default:
                    break;
            }

            if (formatConditionType == null)
            {
                formatConditionType = cfType.ToFormatConditionType();
            }

            // Reached only when neither the template nor the CF type gives a mapping.
            if (formatConditionType == null)
                return FormatConditionType.CellValue;

            return formatConditionType.Value;
        }

        /// <summary>
        /// Returns null for any FormatConditionType without a case here. Callers receive no
        /// condition for such types.
        /// </summary>
        public static ConditionBase Create(FormatConditionType conditionType, CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            ConditionBase condition = null;

            switch (conditionType)
            {
                case FormatConditionType.CellValue:
                    condition = ConditionFactory_BIFF8.CreateOperatorConditionalFormat(condFmt, cf, ws);
                    break;

                case FormatConditionType.Expression:
                    condition = ConditionFactory_BIFF8.CreateFormulaConditionalFormat(condFmt, cf, ws);
                    break;

                case FormatConditionType.ColorScale:
                    condition = ConditionFactory_BIFF8.CreateColorScaleConditionalFormat(condFmt, cf, ws);
                    break;

                case FormatConditionType.DataBar:
                    condition = ConditionFactory_BIFF8.CreateDataBarConditionalFormat(condFmt, cf, ws);
                    break;

                case FormatConditionType.Rank:
                    condition = ConditionFactory_BIFF8.CreateRankConditionalFormat(condFmt, cf, ws);
                    break;

                case FormatConditionType.IconSets:
                    condition = ConditionFactory_BIFF8.CreateIconSetConditionalFormat(condFmt, cf, ws);
                    break;

                case FormatConditionType.UniqueValues:
                    condition = ConditionFactory_BIFF8.CreateUniqueConditionalFormat(condFmt, cf, ws);
                    break;

                case FormatConditionType.DuplicateValues:
                    condition = ConditionFactory_BIFF8.CreateDuplicateConditionalFormat(condFmt, cf, ws);
                    break;

                case FormatConditionType.TextString:
                    condition = ConditionFactory_BIFF8.CreateTextOperatorConditionalFormat(condFmt, cf, ws);
                    break;

                case FormatConditionType.Blanks:
                    condition = ConditionFactory_BIFF8.CreateBlanksConditionalFormat(condFmt, cf, ws);
                    break;

                case FormatConditionType.TimePeriod:
                    condition = ConditionFactory_BIFF8.CreateDateTimeOperatorConditionalFormat(condFmt, cf, ws);
                    break;

                case FormatConditionType.Average:
                    condition = ConditionFactory_BIFF8.CreateAverageConditionalFormat(condFmt, cf, ws);
                    break;

                case FormatConditionType.NoBlanks:
                    condition = ConditionFactory_BIFF8.CreateNoBlanksConditionalFormat(condFmt, cf, ws);
                    break;

                case FormatConditionType.Errors:
                    condition = ConditionFactory_BIFF8.CreateErrorsConditionalFormat(condFmt, cf, ws);
                    break;

                case FormatConditionType.NoErrors:
                    condition = ConditionFactory_BIFF8.CreateNoErrorsConditionalFormat(condFmt, cf, ws);
                    break;
            }

            return condition;
        }

        private static AverageConditionalFormat CreateAverageConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // AboveAverage is only a starting value. It is replaced below when the record carries
            // average parameters.
            AverageConditionalFormat averageFormat = new AverageConditionalFormat(condFmt.Regions, ConditionalFormatting.FormatConditionAboveBelow.AboveAverage);

            SetBaseProps(averageFormat, cf);
            SetCellFormat(averageFormat, cf);

            CFExAveragesTemplateParams averagesInfo = cf.TemplateParams != null ? cf.TemplateParams.AverageParams : null;
            if (averagesInfo != null)
            {
                // A positive deviation selects the standard-deviation form of the above/below
                // setting, while zero or a negative value does not. For example, 1 with template
                // AboveAverage gives the deviation-based above setting.
                bool stdDevInt = averagesInfo.NumericStandardDeviation > 0;
                // A record without a template is read as AboveAverage.
                CfTemplate cfTemplate = cf.CommonProps.Template ?? CfTemplate.AboveAverage;

                // The NumericStandardDeviation property must be set when loading, 
                // since its default value is negative.
                averageFormat.AboveBelow = cfTemplate.ToFormatConditionAboveBelow(stdDevInt);
                averageFormat.NumericStandardDeviation = averagesInfo != null ? averagesInfo.NumericStandardDeviation : 0;
            }

            return averageFormat;
        }

        private static RankConditionalFormat CreateRankConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // Starts as top 10 items, not percent. These values survive only when no rank
            // parameters are found.
            RankConditionalFormat rankFormat = new RankConditionalFormat(condFmt.Regions, FormatConditionTopBottom.Top, 10);
            SetBaseProps(rankFormat, cf);
            SetCellFormat(rankFormat, cf);

            // Template parameters are preferred. When TemplateParams exists, cf.Rank is not
            // consulted, so a missing RankParams leaves the defaults in place.
            CFExFilterParams rankInfo = cf.TemplateParams != null ? cf.TemplateParams.RankParams : cf.Rank;
            if (rankInfo != null)
            {
                rankFormat.TopBottom = rankInfo.Top ? FormatConditionTopBottom.Top : FormatConditionTopBottom.Bottom;
                rankFormat.IsPercent = rankInfo.Percent;
                rankFormat.Rank = rankInfo.Rank;
            }

            return rankFormat;
        }

        private static OperatorConditionalFormat CreateOperatorConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // Equal is a placeholder that the next line replaces with the operator read from the
            // record.
            OperatorConditionalFormat operatorFormat = new OperatorConditionalFormat(condFmt.Regions, FormatConditionOperator.Equal);
            SetBaseProps(operatorFormat, cf);
            SetCellFormat(operatorFormat, cf);

            operatorFormat.Operator = cf.Operator.ToFormatConditionOperator();

            Formula f1 = cf.Formula1;
            Formula f2 = cf.Formula2;

            SingleTargetFormula singleTarget1 = null;
            SingleTargetFormula singleTarget2 = null;

            // Each operand is taken only when its formula is a SingleTargetFormula. A null or
            // other formula leaves that operand at the value the constructor gave it.
            ConditionFactory_BIFF8.GetSingleTargetFormula(f1, out singleTarget1);
            ConditionFactory_BIFF8.GetSingleTargetFormula(f2, out singleTarget2);

            if (singleTarget1 != null)
                operatorFormat.Operand1Internal = singleTarget1;

            if (singleTarget2 != null)
                operatorFormat.Operand2Internal = singleTarget2;

            return operatorFormat;
        }

        private static FormulaConditionalFormat CreateFormulaConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            FormulaConditionalFormat formulaFormat = new FormulaConditionalFormat(condFmt.Regions);
            SetBaseProps(formulaFormat, cf);
            SetCellFormat(formulaFormat, cf);

            SingleTargetFormula singleTarget = null;
            // Only a SingleTargetFormula becomes the rule's formula. For any other formula, or
            // none, FormulaInternal is left unset.
            ConditionFactory_BIFF8.GetSingleTargetFormula(cf.Formula1, out singleTarget);

            if (singleTarget != null)
                formulaFormat.FormulaInternal = singleTarget;

            return formulaFormat;
        }

        private static TextOperatorConditionalFormat CreateTextOperatorConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            TextOperatorConditionalFormat textFormat = new TextOperatorConditionalFormat(condFmt.Regions);
            SetBaseProps(textFormat, cf);
            SetCellFormat(textFormat, cf);

            CFExTextTemplateParams templateParams = cf.TemplateParams != null ? cf.TemplateParams.TextParams : null;
            {
                // The text comparison kind, such as contains or begins with, comes from the
                // template's text parameters.
                textFormat.TextOperator = templateParams.TextOperator.ToFormatConditionTextOperator();

                string text = null;

                // The compared text is the first string token in Formula1's postfix list. If
                // Formula1 is not a NamedReferenceFormula, or holds no string token, Text is set
                // to null.
                NamedReferenceFormula nameFormula = cf.Formula1 as NamedReferenceFormula;
                if (nameFormula != null)
                    foreach (FormulaToken token in nameFormula.PostfixTokenList)
                    {
                        StrToken strToken = token as StrToken;
                        if (strToken != null)
                        {
                            text = strToken.Value;
                            break;
                        }
                    }
                textFormat.Text = text;
            }

            return textFormat;
        }

        private static DateTimeConditionalFormat CreateDateTimeOperatorConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // Today is a placeholder, overwritten on the next lines by the period decoded from the
            // record.
            DateTimeConditionalFormat dateFormat = new DateTimeConditionalFormat(condFmt.Regions, FormatConditionTimePeriod.Today);
            SetBaseProps(dateFormat, cf);
            SetCellFormat(dateFormat, cf);

            dateFormat.DateOperator = cf.ToFormatConditionTimePeriod();

            return dateFormat;
        }

        private static DataBarConditionalFormat CreateDataBarConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // No SetCellFormat call here, so no cell format is attached to a data bar.
            DataBarConditionalFormat dataBar = new DataBarConditionalFormat(condFmt.Regions);
            SetBaseProps(dataBar, cf);

            // Gradient fill and left-to-right are defaults. Direction is overwritten below when
            // CfDataBar is present, but the fill type is never changed in this method.
            dataBar.BarFillType = DataBarFillType.Gradient;
            dataBar.Direction = DataBarDirection.LeftToRight;    

			dataBar.SetFormula(cf);
            CfDataBar cfdb = cf.DataBar;
            if (cfdb != null)
            {
                dataBar.BarColor = cfdb.FillColor;
                // The minimum and maximum points are copied from the record's own points.
                dataBar.MinPoint.InitializeFrom(cfdb.MinPoint);
                dataBar.MaxPoint.InitializeFrom(cfdb.MaxPoint);
                dataBar.Direction = (cfdb.RightToLeft) ? DataBarDirection.RightToLeft : DataBarDirection.LeftToRight;
                dataBar.FillPercentMin = cfdb.PercentMin;
                dataBar.FillPercentMax = cfdb.PercentMax;
                // The record stores the inverse flag: ShowBarOnly true means the cell value is
                // hidden.
                dataBar.ShowValue = (cfdb.ShowBarOnly == false);
            }
            return dataBar;
        }

        private static ColorScaleConditionalFormat CreateColorScaleConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            CfColorScale cfcs = cf.ColorScale;
            // The color count decides the scale type. Three colors give ThreeColor, and any other
            // count gives TwoColor, including the default of 2 when the record has no colors.
            int count = (cfcs != null && cfcs.Colors != null) ?
                cfcs.Colors.Length :
                2;

            ColorScaleType type = (count == 3) ?
                ColorScaleType.ThreeColor :
                ColorScaleType.TwoColor;

            // Type is fixed at construction, which is why the count must be known before the
            // object is created.
            ColorScaleConditionalFormat colorScale = new ColorScaleConditionalFormat(condFmt.Regions, type);
            SetBaseProps(colorScale, cf);

			colorScale.SetFormula(cf);

            if (cfcs != null && cfcs.Colors != null)
            {
                // Values is read at the same indexes as Colors, so it must hold at least as many
                // entries. Index 0 is the minimum in both scale types.
                colorScale.MinimumThreshold.InitializeFrom(cfcs.Values[0], cfcs.Colors[0]);

                switch (type)
                {
                    // Index 1 means the maximum in a two-color scale. In a three-color scale it is
                    // the midpoint and index 2 the maximum: with colors [red, yellow, green],
                    // yellow becomes the midpoint.
                    case ColorScaleType.TwoColor:
                        colorScale.MaximumThreshold.InitializeFrom(cfcs.Values[1], cfcs.Colors[1]);
                        break;
                    case ColorScaleType.ThreeColor:
                        colorScale.MidpointThreshold.InitializeFrom(cfcs.Values[1], cfcs.Colors[1]);
                        colorScale.MaximumThreshold.InitializeFrom(cfcs.Values[2], cfcs.Colors[2]);
                        break;
                }
            }

            return colorScale;
        }

        private static IconSetConditionalFormat CreateIconSetConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // IconSet3TrafficLights1 is only the starting set. It is replaced from the record,
            // together with the criteria, when CfIconSet exists.
            IconSetConditionalFormat iconSet = new IconSetConditionalFormat(condFmt.Regions, FormatConditionIconSet.IconSet3TrafficLights1);
            SetBaseProps(iconSet, cf);
			iconSet.SetFormula(cf);

            CfIconSet cfis = cf.IconSet;
            if (cfis != null)
            {
                iconSet.IconSet = cfis.ToFormatConditionIconSet();
                iconSet.IconCriteria.InitializeFrom(cfis.Criteria);

                iconSet.IsReverseOrder = cfis.Reverse;
                // ShowIconOnly inverts to ShowValue: an icon-only record hides the cell value.
                iconSet.ShowValue = !cfis.ShowIconOnly;
            }

            return iconSet;
        }

        /// <summary>
        /// Blanks, no-blanks, errors and no-errors rules carry nothing beyond the shared properties
        /// and the cell format.
        /// </summary>
        private static BlanksConditionalFormat CreateBlanksConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            BlanksConditionalFormat blanksFormat = new BlanksConditionalFormat(condFmt.Regions);
            SetBaseProps(blanksFormat, cf);
            SetCellFormat(blanksFormat, cf);
            return blanksFormat;
        }

        private static NoBlanksConditionalFormat CreateNoBlanksConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            NoBlanksConditionalFormat nonBlankFormat = new NoBlanksConditionalFormat(condFmt.Regions);
            SetBaseProps(nonBlankFormat, cf);
            SetCellFormat(nonBlankFormat, cf);
            return nonBlankFormat;
        }

        private static ErrorsConditionalFormat CreateErrorsConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            ErrorsConditionalFormat errorsFormat = new ErrorsConditionalFormat(condFmt.Regions);
            SetBaseProps(errorsFormat, cf);
            SetCellFormat(errorsFormat, cf);
            return errorsFormat;
        }

        private static NoErrorsConditionalFormat CreateNoErrorsConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            NoErrorsConditionalFormat noErrorsFormat = new NoErrorsConditionalFormat(condFmt.Regions);
            SetBaseProps(noErrorsFormat, cf);
            SetCellFormat(noErrorsFormat, cf);
            return noErrorsFormat;
        }

        /// <summary>
        /// Unique and duplicate rules likewise need only the shared properties and the cell format.
        /// </summary>
        private static UniqueConditionalFormat CreateUniqueConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            UniqueConditionalFormat uniqueFormat = new UniqueConditionalFormat(condFmt.Regions);
            SetBaseProps(uniqueFormat, cf);
            SetCellFormat(uniqueFormat, cf);
            return uniqueFormat;
        }

        private static DuplicateConditionalFormat CreateDuplicateConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            DuplicateConditionalFormat duplicateFormat = new DuplicateConditionalFormat(condFmt.Regions);
            SetBaseProps(duplicateFormat, cf);
            SetCellFormat(duplicateFormat, cf);
            return duplicateFormat;
        }

        /// <summary>
        /// Called by every builder in this class, so priority and stop-if-true are copied for each
        /// condition kind.
        /// </summary>
        private static void SetBaseProps(ConditionBase condition, CfWrapper cf)
        {
            condition.Priority = cf.CommonProps.Priority;
            condition.StopIfTrue = cf.CommonProps.StopIfTrue;
        }

        private static void SetCellFormat(ConditionalFormatBase condition, CfWrapper cf)
        {
            // The format from the NonCf12 part wins when it is present. Otherwise the record's Dxf
            // is used.
            condition.CellFormatData = (cf.NonCf12 != null && cf.NonCf12.Format != null) ?
                cf.NonCf12.Format :
                cf.Dxf;
        }

        /// <summary>
        /// Sets the out value to the formula cast to SingleTargetFormula. It is null when the
        /// formula is null or of another type, which builders treat as "leave the default".
        /// </summary>
        internal static void GetSingleTargetFormula(Formula formula, out SingleTargetFormula singleTargetFormula, bool assert = true)
        {
            singleTargetFormula = null;

            if (formula == null)
                return;

            singleTargetFormula = formula as SingleTargetFormula;
        }
    }
}
