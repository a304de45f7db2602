/*
 * Decides whether chart types can share a chart's axes and builds the validation results the chart
 * code acts on. Analyze packs a sequence of chart types into axis groups through
 * SeriesAxisGroup.TryAdd, and when more than MAX_AXES groups are needed it retries once with every
 * stackable type forced to a single stacking. ValidateChartType and ValidateAxisGroup test a
 * series' proposed chart type or axis group against the other series of a SeriesCollection, using
 * the CanExistOnSameAxis extensions, which compare GroupSeriesType categories first and stacking
 * second. GetStackedType and ChangeStackedType read and rewrite the stacking of line, line-marker,
 * bar, column and area types. The class holds no state, so its methods may be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// A class capable of validating chart types to determine if they can co-exist in a <see cref="Charts.SeriesCollection"/>.
    /// </summary>
    internal static class ComboChartGroupValidator
    {
        #region Constants

        /// <summary>
        /// Largest number of axis groups a ComboChartGroupValidationResult may hold and still
        /// report IsValid; GetAxisGroups maps the first group to Primary and every later one to
        /// Secondary, so two groups cover both axes.
        /// </summary>
        internal const int MAX_AXES = 2; 

        #endregion //Constants

        #region Methods

        #region Public Methods

        #region Analyze
        /// <summary>
        /// Returns the grouping of seriesChartTypes, trying a normalized copy only when the plain
        /// grouping is invalid and tryNormalized is true. Normalized is set only on a result built
        /// from the normalized array, so a non-null Normalized tells the caller that the chart
        /// types must be rewritten to match the groups.
        /// </summary>
        public static ComboChartGroupValidationResult Analyze(Infragistics.Documents.Excel.Charts.ChartType[] seriesChartTypes, bool tryNormalized = true)
        {
            ComboChartGroupValidationResult result = ComboChartGroupValidator.AnalyzeHelper(seriesChartTypes); ;

            // A plain grouping of one or two axis groups is returned as is; with tryNormalized
            // false an invalid result, including the zero-group result for empty input, is also
            // returned here.
            if (result.IsValid || tryNormalized == false)
                return result;


            Charts.ChartType[] normalized = null;
            // Normalize returns false when no entry has an applicable stacking, in which case
            // there is nothing to retry and the first result is returned.
            if (Normalize(seriesChartTypes, out normalized))
            {

                // The retry runs the same grouping on the rewritten types; whether the group count
                // drops depends only on how SeriesAxisGroup.TryAdd treats the changed types.
                ComboChartGroupValidationResult t2Combo = ComboChartGroupValidator.AnalyzeHelper(normalized);
                if (t2Combo.IsValid)
                {
                    t2Combo.Normalized = normalized;
                    return t2Combo;
                }
            }
            // When the normalized grouping is still invalid, the original result is returned with
            // Normalized left null, so its groups match the caller's own array.
            return result;
        }
        #endregion Analyze

        #region AnalyzeHelper
        /// <summary>
        /// Greedy first-fit packing: each chart type goes into the first existing SeriesAxisGroup
        /// whose TryAdd accepts it, otherwise into a new group appended at the end. Groups are
        /// never merged or reordered, so the outcome depends on input order, and the count may
        /// exceed MAX_AXES; IsValid on the result reports that.
        /// </summary>
        private static ComboChartGroupValidationResult AnalyzeHelper(Infragistics.Documents.Excel.Charts.ChartType[] seriesChartTypes)
        {
            ComboChartGroupValidationResult returnValue = new ComboChartGroupValidationResult();
            // Null or empty input yields a result with no groups, which IsValid reports as
            // invalid.
            if (seriesChartTypes == null || seriesChartTypes.Length == 0)
                return returnValue;


            // The first chart type always opens the first group, which GetAxisGroups later maps to
            // the primary axis; TryAdd's return value is not checked for it.
            SeriesAxisGroup currentSeriesAxisGroup = new SeriesAxisGroup();
            currentSeriesAxisGroup.TryAdd(seriesChartTypes[0]);
            returnValue.SeriesAxisGroups.Add(currentSeriesAxisGroup);


            for (int i = 1; i < seriesChartTypes.Length; i++)
            {
                Charts.ChartType currentChartType = seriesChartTypes[i];
                bool shouldAddAsNewGroup = false;
                // Existing groups are tried oldest first, so a type that several groups would
                // accept lands in the earliest one. The flag becomes true as soon as some group
                // accepts the type, and then no new group is made.
                foreach (SeriesAxisGroup axisGroup in returnValue.SeriesAxisGroups)
                {
                    if (axisGroup.TryAdd(currentChartType))
                    {
                        shouldAddAsNewGroup = true;
                        break;
                    }
                }

                // No existing group accepted the type, so it opens a new group, again without
                // checking TryAdd's return. Example: three types A, B and C of which no two are
                // accepted together produce three groups, and IsValid is false.
                if (!shouldAddAsNewGroup)
                {
                    currentSeriesAxisGroup = new SeriesAxisGroup();
                    currentSeriesAxisGroup.TryAdd(currentChartType);
                    returnValue.SeriesAxisGroups.Add(currentSeriesAxisGroup);
                }
            }

            return returnValue;
        }
        #endregion AnalyzeHelper

        #region CorrectArrays
        /// <summary>
        /// Adjusts the arrays if there are more series from collection than the arrays.
        /// </summary>
        /// <param name="collection">the collection of series.</param>
        /// <param name="chartTypes">the collection of charttypes.</param>
        /// <param name="axisGroups">the collection of axis groups.</param>
        public static void CorrectArrays(Charts.SeriesCollection collection, ref Charts.ChartType[] chartTypes, ref Charts.AxisGroup[] axisGroups)
        {
            // Nothing to do when the two arrays have equal length and are at least as long as the
            // collection; longer arrays are never trimmed.
            if (chartTypes.Length == axisGroups.Length && chartTypes.Length >= collection.Count)
                return;

            // Example: a collection of 5 series with chartTypes [Line, Column] gives a difference
            // of 3. The count comes from chartTypes only, so axisGroups receives the same number
            // of added entries whatever its own length.
            int difference = collection.Count - chartTypes.Length;

            List<Charts.ChartType> charttypeList = new List<Charts.ChartType>();
            charttypeList.AddRange(chartTypes);

            List<Charts.AxisGroup> axisGroupList = new List<Charts.AxisGroup>();
            axisGroupList.AddRange(axisGroups);


            // Both arrays must be non-empty here, because padding repeats their last entries.
            var lastChartType = chartTypes[chartTypes.Length - 1];
            var lastAxisGroup = axisGroups[axisGroups.Length - 1];
            // Continuing the example, chartTypes becomes [Line, Column, Column, Column, Column]
            // and the last axis group, say Secondary, is appended three times. When chartTypes is
            // already as long as the collection the difference is zero or negative and the loop
            // adds nothing.
            for (int i = 0; i < difference; i++)
            {
                charttypeList.Add(lastChartType);
                axisGroupList.Add(lastAxisGroup);
            }

            // New arrays are assigned through the ref parameters, so the caller's variables refer
            // to the padded arrays while the arrays passed in are left as they were.
            chartTypes = charttypeList.ToArray();
            axisGroups = axisGroupList.ToArray();
        }
        #endregion CorrectArrays

        #region ChangeStackedType
        /// <summary>
        /// Changes one chart type to another based on a new StackedType.
        /// </summary>
        /// <remarks>
        /// If the specified ChartType has no stacked type or is not handled, the original value passed in will be returned.
        /// </remarks>
        internal static Charts.ChartType ChangeStackedType(Charts.ChartType chartType, StackedType stackedType)
        {
            // Types that are not stackable or not handled by the switch fall back to the input
            // value.
            Charts.ChartType result = chartType;
            StackedType currentStackedType = GetStackedType(chartType);

            // GetStackedType reports NotApplicable for every type whose SeriesChartTypeGroup is
            // not a regular, stacked or 100% stacked area, bar, column or line group, so pie,
            // radar and scatter types pass through unchanged.
            if (currentStackedType == StackedType.NotApplicable)
                return result;

            // Each case keeps the family and swaps only the stacking: Normal selects the clustered
            // or plain member, Stacked the stacked member and Stacked100 the 100% member. Example:
            // ColumnClustered with Stacked100 gives ColumnStacked100, and BarStacked100 with
            // Normal gives BarClustered. A target of NotApplicable leaves the type unchanged,
            // since each ternary ends with the current type.
            switch (chartType)
            {
                case Infragistics.Documents.Excel.Charts.ChartType.Line:
                    result = stackedType == StackedType.Stacked ? Infragistics.Documents.Excel.Charts.ChartType.LineStacked : stackedType == StackedType.Stacked100 ? Infragistics.Documents.Excel.Charts.ChartType.LineStacked100 : Infragistics.Documents.Excel.Charts.ChartType.Line;
                    break;
                case Infragistics.Documents.Excel.Charts.ChartType.LineStacked:
                    result = stackedType == StackedType.Stacked100 ? Infragistics.Documents.Excel.Charts.ChartType.LineStacked100 : stackedType == StackedType.Normal ? Infragistics.Documents.Excel.Charts.ChartType.Line : Infragistics.Documents.Excel.Charts.ChartType.LineStacked;
                    break;
                case Infragistics.Documents.Excel.Charts.ChartType.LineStacked100:
                    result = stackedType == StackedType.Stacked ? Infragistics.Documents.Excel.Charts.ChartType.LineStacked : stackedType == StackedType.Normal ? Infragistics.Documents.Excel.Charts.ChartType.Line : Infragistics.Documents.Excel.Charts.ChartType.LineStacked100;
                    break;
                // Line-marker types stay within the marker family, so LineMarkers never turns into
                // a plain line type.
                case Infragistics.Documents.Excel.Charts.ChartType.LineMarkers:
                    result = stackedType == StackedType.Stacked ? Infragistics.Documents.Excel.Charts.ChartType.LineMarkersStacked : stackedType == StackedType.Stacked100 ? Infragistics.Documents.Excel.Charts.ChartType.LineMarkersStacked100 : Infragistics.Documents.Excel.Charts.ChartType.LineMarkers;
                    break;
                case Infragistics.Documents.Excel.Charts.ChartType.LineMarkersStacked:
                    result = stackedType == StackedType.Stacked100 ? Infragistics.Documents.Excel.Charts.ChartType.LineMarkersStacked100 : stackedType == StackedType.Normal ? Infragistics.Documents.Excel.Charts.ChartType.LineMarkers : Infragistics.Documents.Excel.Charts.ChartType.LineMarkersStacked;
                    break;
                case Infragistics.Documents.Excel.Charts.ChartType.LineMarkersStacked100:
                    result = stackedType == StackedType.Stacked ? Infragistics.Documents.Excel.Charts.ChartType.LineMarkersStacked : stackedType == StackedType.Normal ? Infragistics.Documents.Excel.Charts.ChartType.LineMarkers : Infragistics.Documents.Excel.Charts.ChartType.LineMarkersStacked100;
                    break;
                case Infragistics.Documents.Excel.Charts.ChartType.BarClustered:
                    result = stackedType == StackedType.Stacked ? Infragistics.Documents.Excel.Charts.ChartType.BarStacked : stackedType == StackedType.Stacked100 ? Infragistics.Documents.Excel.Charts.ChartType.BarStacked100 : Infragistics.Documents.Excel.Charts.ChartType.BarClustered;
                    break;
                case Infragistics.Documents.Excel.Charts.ChartType.BarStacked:
                    result = stackedType == StackedType.Stacked100 ? Infragistics.Documents.Excel.Charts.ChartType.BarStacked100 : stackedType == StackedType.Normal ? Infragistics.Documents.Excel.Charts.ChartType.BarClustered : Infragistics.Documents.Excel.Charts.ChartType.BarStacked;
                    break;
                case Infragistics.Documents.Excel.Charts.ChartType.BarStacked100:
                    result = stackedType == StackedType.Stacked ? Infragistics.Documents.Excel.Charts.ChartType.BarStacked : stackedType == StackedType.Normal ? Infragistics.Documents.Excel.Charts.ChartType.BarClustered : Infragistics.Documents.Excel.Charts.ChartType.BarStacked100;
                    break;
                case Infragistics.Documents.Excel.Charts.ChartType.ColumnClustered:
                    result = stackedType == StackedType.Stacked ? Infragistics.Documents.Excel.Charts.ChartType.ColumnStacked : stackedType == StackedType.Stacked100 ? Infragistics.Documents.Excel.Charts.ChartType.ColumnStacked100 : Infragistics.Documents.Excel.Charts.ChartType.ColumnClustered;
                    break;
                case Infragistics.Documents.Excel.Charts.ChartType.ColumnStacked:
                    result = stackedType == StackedType.Stacked100 ? Infragistics.Documents.Excel.Charts.ChartType.ColumnStacked100 : stackedType == StackedType.Normal ? Infragistics.Documents.Excel.Charts.ChartType.ColumnClustered : Infragistics.Documents.Excel.Charts.ChartType.ColumnStacked;
                    break;
                case Infragistics.Documents.Excel.Charts.ChartType.ColumnStacked100:
                    result = stackedType == StackedType.Stacked ? Infragistics.Documents.Excel.Charts.ChartType.ColumnStacked : stackedType == StackedType.Normal ? Infragistics.Documents.Excel.Charts.ChartType.ColumnClustered : Infragistics.Documents.Excel.Charts.ChartType.ColumnStacked100;
                    break;
                case Infragistics.Documents.Excel.Charts.ChartType.Area:
                    result = stackedType == StackedType.Stacked ? Infragistics.Documents.Excel.Charts.ChartType.AreaStacked : stackedType == StackedType.Stacked100 ? Infragistics.Documents.Excel.Charts.ChartType.AreaStacked100 : Infragistics.Documents.Excel.Charts.ChartType.Area;
                    break;
                case Infragistics.Documents.Excel.Charts.ChartType.AreaStacked:
                    result = stackedType == StackedType.Stacked100 ? Infragistics.Documents.Excel.Charts.ChartType.AreaStacked100 : stackedType == StackedType.Normal ? Infragistics.Documents.Excel.Charts.ChartType.Area : Infragistics.Documents.Excel.Charts.ChartType.AreaStacked;
                    break;
                case Infragistics.Documents.Excel.Charts.ChartType.AreaStacked100:
                    result = stackedType == StackedType.Stacked ? Infragistics.Documents.Excel.Charts.ChartType.AreaStacked : stackedType == StackedType.Normal ? Infragistics.Documents.Excel.Charts.ChartType.Area : Infragistics.Documents.Excel.Charts.ChartType.AreaStacked100;
                    break;
            }
            return result;
        }
        #endregion//ChangeStackedType

        #endregion//Public Methods

        #region Private Methods

        #region GetGroupSeriesType
        /// <summary>
        /// Collapses SeriesChartTypeGroup into GroupSeriesType for the axis checks: the stacking
        /// variants of area, bar, column and line each keep a distinct value, while the pie,
        /// doughnut, radar and scatter variants fold into one value per family.
        /// </summary>
        private static GroupSeriesType ToGroupSeriesType(SeriesChartTypeGroup chartTypeGroup)
        {
            switch (chartTypeGroup)
            {
                case SeriesChartTypeGroup.AreaRegular:
                    return GroupSeriesType.Area;
                case SeriesChartTypeGroup.AreaStacked:
                    return GroupSeriesType.AreaStacked;
                case SeriesChartTypeGroup.AreaStacked100:
                    return GroupSeriesType.AreaStacked100;
                case SeriesChartTypeGroup.BarRegular:
                    return GroupSeriesType.Bar;
                case SeriesChartTypeGroup.BarStacked:
                    return GroupSeriesType.BarStacked;
                case SeriesChartTypeGroup.BarStacked100:
                    return GroupSeriesType.BarStacked100;
                case SeriesChartTypeGroup.ColumnRegular:
                    return GroupSeriesType.Column;
                case SeriesChartTypeGroup.ColumnStacked:
                    return GroupSeriesType.ColumnStacked;
                case SeriesChartTypeGroup.ColumnStacked100:
                    return GroupSeriesType.ColumnStacked100;
                case SeriesChartTypeGroup.LineRegular:
                    return GroupSeriesType.Line;
                case SeriesChartTypeGroup.LineStacked:
                    return GroupSeriesType.LineStacked;
                case SeriesChartTypeGroup.LineStacked100:
                    return GroupSeriesType.LineStacked100;
                // Pie, Doughnut and their custom variants all become Pie, so any two of them count
                // as the same type for axis sharing.
                case SeriesChartTypeGroup.Pie:
                case SeriesChartTypeGroup.Doughnut:
                case SeriesChartTypeGroup.CustomPie:
                case SeriesChartTypeGroup.CustomDoughnut:
                    return GroupSeriesType.Pie;
                case SeriesChartTypeGroup.Radar:
                case SeriesChartTypeGroup.RadarFilled:
                    return GroupSeriesType.Radar;
                case SeriesChartTypeGroup.ScatterStraight:
                case SeriesChartTypeGroup.ScatterSmooth:
                    return GroupSeriesType.Scatter;
            }

            // Any group not listed becomes Undefined, which CanExistOnSameAxis accepts against
            // every value when it is the instance.
            return GroupSeriesType.Undefined;
        }

        /// <summary>
        /// Further collapses a GroupSeriesType to its family, so stacked and 100% stacked variants
        /// share the major type of the plain one; Undefined and any unlisted value yield
        /// GroupSeriesMajorType.Undefined.
        /// </summary>
        private static GroupSeriesMajorType ToGroupSeriesMajorType(GroupSeriesType value)
        {
            switch (value)
            {
                case GroupSeriesType.Undefined:
                    break;
                case GroupSeriesType.Area:
                case GroupSeriesType.AreaStacked:
                case GroupSeriesType.AreaStacked100:
                    return GroupSeriesMajorType.Area;
                case GroupSeriesType.Bar:
                case GroupSeriesType.BarStacked:
                case GroupSeriesType.BarStacked100:
                    return GroupSeriesMajorType.Bar;
                case GroupSeriesType.Column:
                case GroupSeriesType.ColumnStacked:
                case GroupSeriesType.ColumnStacked100:
                    return GroupSeriesMajorType.Column;
                case GroupSeriesType.Line:
                case GroupSeriesType.LineStacked:
                case GroupSeriesType.LineStacked100:
                    return GroupSeriesMajorType.Line;
                case GroupSeriesType.Pie:
                    return GroupSeriesMajorType.Pie;
                case GroupSeriesType.Radar:
                    return GroupSeriesMajorType.Radar;
                case GroupSeriesType.Scatter:
                    return GroupSeriesMajorType.Scatter;
            }
            return GroupSeriesMajorType.Undefined;
        } 
        #endregion GetGroupSeriesType

        #endregion//Private Methods

        #region Public Methods

        #region CanExistOnSameAxis

        #region Type extension methods

        /// <summary>
        /// Determines whether a value <see cref="Charts.ChartType"/> of the instance <see cref="Charts.ChartType"/> can exist on the same axis.
        /// </summary>
        /// <param name="instance">The instance <see cref="Charts.ChartType"/>.</param>
        /// <param name="value">The value <see cref="Charts.ChartType"/>.</param>
        /// <returns>
        ///   <c>true</c> if [can co exist] [the specified instance]; otherwise, <c>false</c>.
        /// </returns>
        public static bool CanExistOnSameAxis(this Infragistics.Documents.Excel.Charts.ChartType instance, Infragistics.Documents.Excel.Charts.ChartType value, bool evaluateStackedness = false)
        {
            // The check runs in two stages: first on the SeriesChartTypeGroup categories, then on
            // stacking for pairs that pass.
            var instanceGroup = Infragistics.Documents.Excel.ComboChartGroup.ToSeriesChartTypeGroup(instance);
            var valueGroup = Infragistics.Documents.Excel.ComboChartGroup.ToSeriesChartTypeGroup(value);

            // Group stage: for example a column type and a line type pass here, since neither maps
            // to a bar, pie or radar category.
            bool result = instanceGroup.CanExistOnSameAxis(valueGroup);

            // Stacking stage: two types with the same series type whose stackings are both
            // applicable but different cannot share an axis. Example: if ColumnClustered (Normal)
            // and ColumnStacked (Stacked) report the same series type, the group stage allows them
            // but this stage returns false; types are only compared here when
            // Utilities.ToSeriesType gives them the same value.
            if (result)
            {
                Charts.SeriesType instanceSeriesType = Utilities.ToSeriesType(instance);
                Charts.SeriesType valueSeriesType = Utilities.ToSeriesType(value);
                if (instanceSeriesType == valueSeriesType)
                {
                    StackedType instanceStackedType = GetStackedType(instance);
                    StackedType valueStackedType = GetStackedType(value);
                    if (instanceStackedType != StackedType.NotApplicable
                        && valueStackedType != StackedType.NotApplicable)
                    {
                        if (instanceStackedType != valueStackedType)
                        {
                            result = false;
                        }

                    }
                }
            }


            return result;
        }

        #endregion//Type extension methods

        #region SeriesChartTypeGroup extension methods

        /// <summary>
        /// Determines whether a value <see cref="SeriesChartTypeGroup"/> of the instance <see cref="SeriesChartTypeGroup"/> can exist on the same axis.
        /// </summary>
        /// <param name="instance">The instance <see cref="SeriesChartTypeGroup"/>.</param>
        /// <param name="value">The value <see cref="SeriesChartTypeGroup"/>.</param>
        /// <returns><c>true</c> if [can co exist] [the specified instance] and [the specified value] can co exist on same axis; otherwise, <c>false</c>.</returns>
        public static bool CanExistOnSameAxis(this SeriesChartTypeGroup instance, SeriesChartTypeGroup value)
        {
            // Symmetric for most pairs but not all: an Undefined instance passes every value,
            // while a bar, pie or radar instance rejects an Undefined value.
            GroupSeriesType instanceGroupSeriesType = ToGroupSeriesType(instance);
            GroupSeriesType valueGroupSeriesType = ToGroupSeriesType(value);

            // equal series types are always ok.
            if (instanceGroupSeriesType == valueGroupSeriesType)
                return true;

            // By now the two GroupSeriesType values differ. Area, column, line and scatter
            // instances accept each other, different stackings within one family and Undefined,
            // but reject any bar, pie or radar value.
            switch (instanceGroupSeriesType)
            {
                case GroupSeriesType.Area:
                case GroupSeriesType.AreaStacked:
                case GroupSeriesType.AreaStacked100:
                case GroupSeriesType.Column:
                case GroupSeriesType.ColumnStacked:
                case GroupSeriesType.ColumnStacked100:
                case GroupSeriesType.Line:
                case GroupSeriesType.LineStacked:
                case GroupSeriesType.LineStacked100:
                case GroupSeriesType.Scatter:
                    switch (valueGroupSeriesType)
                    {
                        case GroupSeriesType.Bar:
                        case GroupSeriesType.BarStacked:
                        case GroupSeriesType.BarStacked100:
                        case GroupSeriesType.Pie:
                        case GroupSeriesType.Radar:
                            return false;
                    }
                    break;
                // Bar types, pie and radar share an axis only with their own exact
                // GroupSeriesType, so even the BarRegular and BarStacked groups are rejected
                // together at this stage; the inequality test is always true here because equal
                // values returned earlier.
                case GroupSeriesType.Bar:
                case GroupSeriesType.BarStacked:
                case GroupSeriesType.BarStacked100:
                case GroupSeriesType.Pie:
                case GroupSeriesType.Radar:
                    if (valueGroupSeriesType != instanceGroupSeriesType)
                        return false;
                    break;
            } 

            // Reached for area, column, line and scatter instances whose value passed the inner
            // check, and for an Undefined instance.
            return true;
        }

        #region VerifyStacked
        /// <summary>
        /// Lists the series other than current that collection.Filter returns for the series type
        /// of chartType on axisGroup and whose applicable stacking differs from that of chartType.
        /// Returns null rather than an empty list, both when Filter finds nothing and when every
        /// series already matches, and ValidateChartType turns that null into its
        /// NotSupportedException.
        /// </summary>
        public static List<Charts.Series> VerifyStacked(Charts.Series current, Charts.ChartType chartType, Charts.AxisGroup axisGroup, Charts.SeriesCollection collection)
        {
            var type = Utilities.ToSeriesType(chartType);

            var list = collection.Filter(type, axisGroup, current);

            // A null or empty filter result ends early with the same null used for no conflicts.
            if (list == null || list.Count == 0)
                return null;

            // The target stacking; when chartType has none, stackedType is NotApplicable and every
            // series with an applicable stacking is listed.
            StackedType stackedType = GetStackedType(chartType);

            List<Infragistics.Documents.Excel.Charts.Series> result = new List<Infragistics.Documents.Excel.Charts.Series>();

            foreach (Infragistics.Documents.Excel.Charts.Series s in list)
            {
                // The series being changed is skipped by reference, so it never appears in the
                // result.
                if (ReferenceEquals(s, current) == false)
                {
                    StackedType st = GetStackedType(s.ChartType);
                    // Series without stacking, such as pie or scatter types, never count as
                    // conflicting. Example: with a chartType of stacking Stacked, neighbours of
                    // stackings Normal and Stacked100 are listed while a Stacked neighbour is not.
                    if (st != StackedType.NotApplicable && st != stackedType)
                    {
                        Infragistics.Documents.Excel.Charts.ChartType newType = ChangeStackedType(s.ChartType, stackedType);

                        result.Add(s);
                    }
                }
            }

            // An empty list is returned as null so callers test only for null.
            if (result.Count > 0)
                return result;

            return null;
        } 
        #endregion VerifyStacked

        #endregion//SeriesChartTypeGroup extension methods

        #endregion CanExistOnSameAxis

        #region ChartType Helper Methods
        /// <summary>
        /// Returns a value indicating if the supplied ChartType is a Line type ChartType.
        /// </summary>
        public static bool IsLine(Charts.ChartType chartType)
        {
            // Each Is* helper maps the chart type to its SeriesChartTypeGroup and tests group
            // membership, so the answer follows ComboChartGroup.ToSeriesChartTypeGroup.
            SeriesChartTypeGroup group = Infragistics.Documents.Excel.ComboChartGroup.ToSeriesChartTypeGroup(chartType);

            return IsLine(group);
        }

        public static bool IsLine(SeriesChartTypeGroup group)
        {
            // Covers the regular, stacked and 100% stacked line groups.
            return (group == SeriesChartTypeGroup.LineRegular || group == SeriesChartTypeGroup.LineStacked || group == SeriesChartTypeGroup.LineStacked100);
        }

        /// <summary>
        /// Returns a value indicating if the supplied ChartType is a Column type ChartType.
        /// </summary>
        public static bool IsColumn(Charts.ChartType chartType)
        {
            SeriesChartTypeGroup group = Infragistics.Documents.Excel.ComboChartGroup.ToSeriesChartTypeGroup(chartType);

            return IsColumn(group);
        }
        public static bool IsColumn(SeriesChartTypeGroup group)
        {
            return (group == SeriesChartTypeGroup.ColumnRegular || group == SeriesChartTypeGroup.ColumnStacked || group == SeriesChartTypeGroup.ColumnStacked100);
        }
        /// <summary>
        /// Returns a value indicating if the supplied ChartType is a Bar type ChartType.
        /// </summary>
        public static bool IsBar(Charts.ChartType chartType)
        {
            SeriesChartTypeGroup group = Infragistics.Documents.Excel.ComboChartGroup.ToSeriesChartTypeGroup(chartType);

            return IsBar(group);
        }
        public static bool IsBar(SeriesChartTypeGroup group)
        {
            return (group == SeriesChartTypeGroup.BarRegular || group == SeriesChartTypeGroup.BarStacked || group == SeriesChartTypeGroup.BarStacked100);
        }

        /// <summary>
        /// Returns a value indicating if the supplied ChartType is a Area type ChartType.
        /// </summary>
        public static bool IsArea(Charts.ChartType chartType)
        {
            SeriesChartTypeGroup group = Infragistics.Documents.Excel.ComboChartGroup.ToSeriesChartTypeGroup(chartType);

            return IsArea(group);
        }
        public static bool IsArea(SeriesChartTypeGroup group)
        {
            return (group == SeriesChartTypeGroup.AreaRegular || group == SeriesChartTypeGroup.AreaStacked || group == SeriesChartTypeGroup.AreaStacked100);
        }
        /// <summary>
        /// Returns a value indicating if the supplied ChartType is a Scatter type ChartType.
        /// </summary>
        public static bool IsScatter(Charts.ChartType chartType)
        {
            SeriesChartTypeGroup group = Infragistics.Documents.Excel.ComboChartGroup.ToSeriesChartTypeGroup(chartType);

            return IsScatter(group);
        }
        public static bool IsScatter(SeriesChartTypeGroup group)
        {
            // Both scatter groups count; scatter has no stacking variants in these groups.
            return (group == SeriesChartTypeGroup.ScatterStraight || group == SeriesChartTypeGroup.ScatterSmooth);
        }

        /// <summary>
        /// Returns a value indicating if the supplied ChartType is a Radar type ChartType.
        /// </summary>
        public static bool IsRadar(Charts.ChartType chartType)
        {
            SeriesChartTypeGroup group = Infragistics.Documents.Excel.ComboChartGroup.ToSeriesChartTypeGroup(chartType);

            return IsRadar(group);
        }
        public static bool IsRadar(SeriesChartTypeGroup group)
        {
            return (group == SeriesChartTypeGroup.Radar || group == SeriesChartTypeGroup.RadarFilled);
        }
        /// <summary>
        /// Returns a value indicating if the supplied ChartType is a Pie\Doughnut type ChartType.
        /// </summary>
        public static bool IsPieOrDoughnut(Charts.ChartType chartType)
        {
            SeriesChartTypeGroup group = Infragistics.Documents.Excel.ComboChartGroup.ToSeriesChartTypeGroup(chartType);

            return IsPieOrDoughnut(group);
        }
        /// <summary>
        /// Returns a value indicating if the supplied ChartType is a Pie\Doughnut Group type ChartType.
        /// </summary>
        public static bool IsPieOrDoughnut(SeriesChartTypeGroup group)
        {
            // Only the Pie and Doughnut groups count here, whereas ToGroupSeriesType also folds
            // CustomPie and CustomDoughnut into Pie.
            return group == SeriesChartTypeGroup.Pie || group == SeriesChartTypeGroup.Doughnut;
        }

        #region GetStackedType
        /// <summary>
        /// Gets the stackedtype from a ChartType .
        /// </summary>
        /// <param name="chartType">The ChartType representing a ChartType </param>
        /// <returns>a StackedType instance.
        /// </returns>
        internal static StackedType GetStackedType(Charts.ChartType chartType)
        {

            SeriesChartTypeGroup group = Infragistics.Documents.Excel.ComboChartGroup.ToSeriesChartTypeGroup(chartType);
            return GetStackedType(group);
        }
        /// <summary>
        /// Gets the stackedtype from a SeriesChartTypeGroup
        /// </summary>
        /// <param name="group">The SeriesChartTypeGroup to get the stacked type for </param>
        /// <returns>a StackedType instance.
        /// </returns>
        internal static StackedType GetStackedType(SeriesChartTypeGroup group)
        {
            // Defaults to NotApplicable, which covers pie, doughnut, radar, scatter and any other
            // unlisted group; ChangeStackedType, Normalize, VerifyStacked and the stacking stage
            // of CanExistOnSameAxis all treat NotApplicable as having no stacking to compare or
            // change.
            StackedType result = StackedType.NotApplicable;
            // Each of the four families maps its regular group to Normal, its stacked group to
            // Stacked and its 100% group to Stacked100.
            switch (group)
            {
                case SeriesChartTypeGroup.AreaRegular:
                case SeriesChartTypeGroup.BarRegular:
                case SeriesChartTypeGroup.ColumnRegular:
                case SeriesChartTypeGroup.LineRegular:
                    result = StackedType.Normal;
                    break;
                case SeriesChartTypeGroup.AreaStacked:
                case SeriesChartTypeGroup.BarStacked:
                case SeriesChartTypeGroup.ColumnStacked:
                case SeriesChartTypeGroup.LineStacked:
                    result = StackedType.Stacked;
                    break;
                case SeriesChartTypeGroup.AreaStacked100:
                case SeriesChartTypeGroup.BarStacked100:
                case SeriesChartTypeGroup.ColumnStacked100:
                case SeriesChartTypeGroup.LineStacked100:
                    result = StackedType.Stacked100;
                    break;
            }
            return result;


        }
        #endregion GetStackedType

        #endregion//ChartType Helper Methods
        
        #region Normalize
        public static bool Normalize(Charts.ChartType[] seriesChartTypes, out Charts.ChartType[] normalized)
        {
            // normalized starts as the input array itself, so on a false return the caller gets
            // seriesChartTypes back rather than a copy.
            normalized = seriesChartTypes;
            StackedType stackedType = StackedType.NotApplicable;
            // The first entry with an applicable stacking sets the target for the whole array;
            // later entries do not influence it.
            foreach (Charts.ChartType chartType in seriesChartTypes)
            {
                stackedType = GetStackedType(chartType);
                if (stackedType != StackedType.NotApplicable)
                    break;
            }

            // No entry can be stacked, so no rewrite could change the grouping.
            if (stackedType == StackedType.NotApplicable)
                return false;

            List<Charts.ChartType> result = new List<Charts.ChartType>();


            // Every entry goes through ChangeStackedType and non-stackable ones come back
            // unchanged. Example: with target Stacked, a ColumnClustered entry whose stacking is
            // applicable becomes ColumnStacked, a LineMarkers one becomes LineMarkersStacked, and
            // a pie type stays as it is. The output keeps the length and order of the input.
            foreach (Charts.ChartType chartType in seriesChartTypes)
            {
                Charts.ChartType newChartType = ChangeStackedType(chartType, stackedType);
                result.Add(newChartType);
            }

            // A new array is returned, leaving the input untouched, and true reports that a target
            // stacking was found even if no entry actually changed.
            normalized = result.ToArray();
            return true;
        }
        #endregion Normalize

        #region ValidateChartType 
        /// <summary>
        /// Decides whether chartType may be used for series on axisGroup. The result is valid with
        /// no adjustment when the requested axis accepts the type, valid with AdjustedAxisGroup
        /// when only the other axis does, and otherwise valid with an Affected list or invalid with
        /// an exception, depending on VerifyStacked.
        /// </summary>
        public static ChartTypeValidationResult ValidateChartType(Infragistics.Documents.Excel.Charts.Series series, Infragistics.Documents.Excel.Charts.SeriesCollection collection, Infragistics.Documents.Excel.Charts.ChartType chartType, Infragistics.Documents.Excel.Charts.AxisGroup axisGroup)
        {
            // Both axes are checked up front with no series-type filter, so the fallback to the
            // other axis is already known when the requested one fails.
            List<Infragistics.Documents.Excel.Charts.Series> seriesOnPrimaryAxis = collection.Filter(null, Infragistics.Documents.Excel.Charts.AxisGroup.Primary, series);
            List<Infragistics.Documents.Excel.Charts.Series> seriesOnSecondaryAxis = collection.Filter(null, Infragistics.Documents.Excel.Charts.AxisGroup.Secondary, series);

            bool primaryOk = true;
            bool secondaryOk = true;
            // The existing series' type is the instance and chartType the value, so an existing
            // bar, pie or radar series rejects every different GroupSeriesType. An axis with no
            // series stays acceptable.
            foreach (Infragistics.Documents.Excel.Charts.Series s in seriesOnPrimaryAxis)
            {
                if (!s.ChartType.CanExistOnSameAxis(chartType, false))
                {
                    primaryOk = false;
                    break;
                }
            }
            foreach (Infragistics.Documents.Excel.Charts.Series s in seriesOnSecondaryAxis)
            {
                if (!s.ChartType.CanExistOnSameAxis(chartType, false))
                {
                    secondaryOk = false;
                    break;
                }
            }
            ChartTypeValidationResult result = null;
            // The requested axis accepts the type: an empty result, valid because Exception is
            // null.
            if ((primaryOk && axisGroup == Infragistics.Documents.Excel.Charts.AxisGroup.Primary) || (secondaryOk && axisGroup == Infragistics.Documents.Excel.Charts.AxisGroup.Secondary))
            {
                result = new ChartTypeValidationResult();
                return result;
            }
            // Only the other axis accepts the type. For a Secondary request this branch needs
            // primaryOk, so Primary is suggested; for a Primary request primaryOk is already
            // false, so Secondary is suggested.
            if ((primaryOk && axisGroup == Infragistics.Documents.Excel.Charts.AxisGroup.Secondary) || (secondaryOk && axisGroup == Infragistics.Documents.Excel.Charts.AxisGroup.Primary))
            {
                result = new ChartTypeValidationResult { AdjustedAxisGroup = primaryOk ? Infragistics.Documents.Excel.Charts.AxisGroup.Primary : Infragistics.Documents.Excel.Charts.AxisGroup.Secondary };
                return result;
            }
            // Neither axis accepts the type, or axisGroup was neither Primary nor Secondary; the
            // last check looks for series on the requested axis whose stacking differs from
            // chartType.
            result = new ChartTypeValidationResult();

            List<Charts.Series> affected = VerifyStacked(series, chartType, axisGroup, collection);

           
            result.Affected = affected;

            // Affected is null when VerifyStacked found nothing, and the result then carries a
            // NotSupportedException; a non-null list leaves the result valid and names the series
            // whose stacking differs.
            if (affected == null)
            {
                Exception e = new NotSupportedException(Utilities.GetString("LE_WorksheetChart_SetSourceData_TooManyAxes"));
                result.Exception = e;

            }

            return result;
        }
        #endregion//ValidateChartType

        #region ValidateAxisGroup 
        /// <summary>
        /// Verifies if an AxisGroup can be assigned to a Series with a ChartType.
        /// </summary>
        public static AxisGroupValidationResult ValidateAxisGroup(Infragistics.Documents.Excel.Charts.Series series, Infragistics.Documents.Excel.Charts.SeriesCollection collection, Infragistics.Documents.Excel.Charts.AxisGroup axisGroup)
        {
            // Only the target axis is examined, and the series' current ChartType is tested
            // against each series Filter returns for it.
            List<Infragistics.Documents.Excel.Charts.Series> axisGroupSeries = collection.Filter(null, axisGroup, series);

            bool isOk = true;
            Infragistics.Documents.Excel.Charts.ChartType seriesChartType = series.ChartType;
            Infragistics.Documents.Excel.Charts.ChartType? conflict = null;
            foreach (Infragistics.Documents.Excel.Charts.Series s in axisGroupSeries)
            {
                // Here the moving series is the instance and each neighbour the value, the reverse
                // of ValidateChartType, which matters when one side maps to Undefined. The first
                // conflicting type stops the scan and is the one reported.
                if (!seriesChartType.CanExistOnSameAxis(s.ChartType, true))
                {
                    conflict = s.ChartType;
                    isOk = false;
                    break;
                }
            }

            // No conflict, including an axis with no series: an empty result, which is valid.
            if (isOk)
            {
                return new AxisGroupValidationResult();
            }

            // conflict always has a value here because it is set together with isOk = false. The
            // message is formatted with the axis group, the conflicting type and the series' own
            // type, in that order.
            string message = Utilities.GetString("LE_Series_InvalidAxisGroup", new object[] { axisGroup, conflict.Value, seriesChartType });

            Exception exception = new NotSupportedException(message);
            // ExistingChartType exposes the type that blocked the assignment, and IsValid is false
            // because Exception is set.
            AxisGroupValidationResult result = new AxisGroupValidationResult { ExistingChartType = conflict.Value, Exception = exception };

            return result;
        } 
        #endregion//ValidateAxisGroup 

        #endregion//Public Methods


        #endregion Methods
    }
}
