namespace Infragistics.Documents.Excel
{
    using System;
    using Infragistics.Documents.Excel.Charts;
    using Infragistics.Documents.Core;

    /// <summary>
    /// An object used to represent a combination of a group of series that use a specific <see cref="ChartType"/> and <see cref="AxisGroup"/>.
    /// </summary>
    /// <remarks>
    /// <p class="body">A given chart can contain different series that use different chart types. This object represents a grouping of one or more 
    /// series that use the same <see cref="ChartType"/> and <see cref="AxisGroup"/>. When a chart contains series of different chart types you must add a 
    /// combination chart group for each combination of those properties. For example, a chart might contain two sets of series -- one set that use
    /// a chart type of <see cref="Documents.Excel.Charts.ChartType.ColumnClustered"/> and another set that use a chart type of <see cref="Documents.Excel.Charts.ChartType.Line"/>.
    /// Although they are different chart types, they can both use the primary axis so in this case there would only need to be two <see cref="ComboChartGroup"/>
    /// instances added to the chart -- one for the column series using the <see cref="AxisGroup.Primary"/> and another for the line series also using the 
    /// <see cref="AxisGroup.Primary"/>. However, if one of the sets of series was plotted on the secondary axis, you would need to add a combination 
    /// chart group instance for each axis group since they are different axis groups.</p>
    /// </remarks>
    /// <seealso cref="WorksheetChart.ComboChartGroups"/>
    public class ComboChartGroup : ChartObject
    {
        // DoughnutHoleSize	
        private const int DoughnutHoleSizeID = 0;
        // FirstSliceAngle	
        private const int FirstSliceAngleID			= DoughnutHoleSizeID   + 1;
        // GapWidth	
        private const int GapWidthID				= FirstSliceAngleID    + 1;
        // SeriesOverlap	
        private const int SeriesOverlapID			= GapWidthID           + 1;

        /// <summary>
        /// Count of property IDs, used to size the ChangeInfo array; a new property must take the
        /// next ID before NextID and have its entry populated in CreateChangeInfos.
        /// </summary>
        private const int NextID					= SeriesOverlapID      + 1;


        private System.Nullable<int> _doughnutHoleSize;
        private System.Nullable<int> _firstSliceAngle;
        private System.Nullable<int> _gapWidth;
        private System.Nullable<int> _seriesOverlap;

        #region Static Members

        // static array of ChangeInfo instances
        private static readonly ChangeInfo[] _ChangeInfos;

        /// <summary>
        /// Static constructor
        /// </summary>
        static ComboChartGroup()
        {
            // Built once per type; GetChangeInfo indexes this shared array by property ID, so
            // every ID below NextID needs an entry here.
            _ChangeInfos = CreateChangeInfos();
        }
        #endregion // Static Members

        #region Constructor

        // The validate parameter controls whether the chart type is verified.
        //
        internal ComboChartGroup(ComboChartGroupCollection collection, ChartType chartType, AxisGroup axisGroup, bool validate)
            : base(collection)
        {
            // Callers that already know the chart type is acceptable, such as
            // TryCreateComboChartGroup, pass false to skip the NotSupportedException.
            if (validate)
                VerifyChartType(chartType);

            this.ChartType = chartType;
            this.AxisGroup = axisGroup;
        }

        // This is used when we need to create the combo chart group when we can't throw an exception.
        //
        internal ComboChartGroup TryCreateComboChartGroup(ComboChartGroupCollection collection, ChartType chartType, AxisGroup axisGroup)
        {
            // Performs the same check as VerifyChartType but returns null instead of throwing, so
            // callers must handle a null result.
            if (!WorksheetChart.IsValidForComboChart(chartType))
                return null;

            // Validation is skipped because the check above already passed.
            return new ComboChartGroup(collection, chartType, axisGroup, false);
        }
        #endregion //Constructor

        #region Base Class Overrides

        /// <summary>
        /// The index is a property ID such as GapWidthID; values outside 0 to NextID - 1 throw
        /// IndexOutOfRangeException from the array access.
        /// </summary>
        internal override ChangeInfo GetChangeInfo(int index)
        {
            return _ChangeInfos[index];
        }
		#endregion // Base Class Overrides

        #region Methods

        #region Private Methods
        // Creates a ChangeInfo instance
        private static ChangeInfo CreateChangeInfo<TValue>(string name, ExcelChangeAction changeType, Func<ComboChartGroup, TValue> getter, Action<ComboChartGroup, TValue> setter, Action<ComboChartGroup, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
        {
            // Defaults make each property undoable and require FormatCells permission unless a
            // caller overrides them.
            return new ChangeInfo<ComboChartGroup, TValue>(name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired);
        }

        // Creates an array of ChangeInfo instances
        private static ChangeInfo[] CreateChangeInfos()
        {
            // Array length equals NextID, so each ID constant maps directly to one slot.
            ChangeInfo[] changeInfos = new ChangeInfo[NextID];

            // Each setter lambda routes through the public property, so undo and redo reapply the
            // same range validation and change notification as a normal set.
            ChangeInfo.PopulateArray(
                changeInfos, 
                DoughnutHoleSizeID, 
                CreateChangeInfo(
                "DoughnutHoleSize", 
                ExcelChangeAction.ComboChartGroupChanged, 
                d => d.DoughnutHoleSize,
                (d, v) => d.DoughnutHoleSize = v
                ));

            ChangeInfo.PopulateArray(
                changeInfos, 
                FirstSliceAngleID, 
                CreateChangeInfo(
                "FirstSliceAngle", 
                ExcelChangeAction.ComboChartGroupChanged, 
                d => d.FirstSliceAngle,
                (d, v) => d.FirstSliceAngle = v
                ));

            ChangeInfo.PopulateArray(
                changeInfos, 
                GapWidthID, 
                CreateChangeInfo(
                "GapWidth", 
                ExcelChangeAction.ComboChartGroupChanged, 
                d => d.GapWidth,
                (d, v) => d.GapWidth = v
                ));

            ChangeInfo.PopulateArray(
                changeInfos, 
                SeriesOverlapID, 
                CreateChangeInfo(
                "SeriesOverlap", 
                ExcelChangeAction.ComboChartGroupChanged, 
                d => d.SeriesOverlap,
                (d, v) => d.SeriesOverlap = v
                ));

            return changeInfos;
        }
        #endregion //Private Methods

        #region Internal Methods

        /// <summary>
        /// Discards the group value; use the overload with the out parameter when the file-format
        /// group is needed too.
        /// </summary>
        internal static string BuildKey(ChartType chartType, AxisGroup axisGroup)
        {
            SeriesChartTypeGroup seriesChartType;
            return BuildKey(chartType, axisGroup, out seriesChartType);
        }

        internal static string BuildKey(ChartType chartType, AxisGroup axisGroup, out SeriesChartTypeGroup chartTypeGroup)
        {
            // Chart types that share a group map to the same key, e.g. Line and LineMarkers on the
            // primary axis give the same key, so they fall into one combo group.
            chartTypeGroup = ToSeriesChartTypeGroup(chartType);

            return BuildKey(chartTypeGroup, axisGroup);
        }

        internal static string BuildKey(SeriesChartTypeGroup chartTypeGroup, AxisGroup axisGroup)
        {
            // Unsupported types yield no key at all rather than a string, so callers must treat
            // null as "cannot be grouped".
            if (chartTypeGroup == SeriesChartTypeGroup.Unsupported)
                return null;

            // The key is "<group>.<axis>", e.g. "ColClustered.Primary" from the enum names; groups
            // with the same type family and axis therefore collide by design.
            return string.Format("{0}.{1}", chartTypeGroup, axisGroup);
        }

        // converts from the chart value in this object model to the value in the file format
        internal static SeriesChartTypeGroup ToSeriesChartTypeGroup(ChartType chartType)
        {
            // make sure it supports a combo chart
            if (!WorksheetChart.IsValidForComboChart(chartType))
                return SeriesChartTypeGroup.Unsupported;

            // Several chart types collapse to one group, e.g. Pie and PieExploded both become Pie,
            // so the mapping is not reversible to a single chart type.
            switch (chartType)
            {
                case ChartType.Area: return SeriesChartTypeGroup.Area;
                case ChartType.AreaStacked: return SeriesChartTypeGroup.AreaStacked;
                case ChartType.AreaStacked100: return SeriesChartTypeGroup.AreaStacked100;
                case ChartType.BarClustered: return SeriesChartTypeGroup.BarClustered;
                case ChartType.BarOfPie: return SeriesChartTypeGroup.BarOfPie;
                case ChartType.BarStacked: return SeriesChartTypeGroup.BarStacked;
                case ChartType.BarStacked100: return SeriesChartTypeGroup.BarStacked100;
                case ChartType.ColumnClustered: return SeriesChartTypeGroup.ColClustered;
                case ChartType.ColumnStacked: return SeriesChartTypeGroup.ColStacked;
                case ChartType.ColumnStacked100: return SeriesChartTypeGroup.ColStacked100;
                case ChartType.Doughnut:
                case ChartType.DoughnutExploded: return SeriesChartTypeGroup.Doughnut;
                case ChartType.Line:
                case ChartType.LineMarkers: return SeriesChartTypeGroup.Line;
                case ChartType.LineMarkersStacked:
                case ChartType.LineStacked: return SeriesChartTypeGroup.LineStacked;
                case ChartType.LineMarkersStacked100:
                case ChartType.LineStacked100: return SeriesChartTypeGroup.LineStacked100;
                case ChartType.Pie:
                case ChartType.PieExploded: return SeriesChartTypeGroup.Pie;
                case ChartType.PieOfPie: return SeriesChartTypeGroup.PieOfPie;
                case ChartType.Radar:
                case ChartType.RadarMarkers: return SeriesChartTypeGroup.Radar;
                case ChartType.RadarFilled: return SeriesChartTypeGroup.RadarFilled;
                case ChartType.XYScatter:
                case ChartType.XYScatterLines:
                case ChartType.XYScatterLinesNoMarkers: return SeriesChartTypeGroup.ScatterStraight;
                case ChartType.XYScatterSmooth:
                case ChartType.XYScatterSmoothNoMarkers: return SeriesChartTypeGroup.ScatterSmooth;
                // Reached by any type that passed IsValidForComboChart but has no case here, so
                // such a type is still reported as Unsupported.
                default: return SeriesChartTypeGroup.Unsupported;
            }
        }

        // This will convert the chart type groups to one or more chart types that it can represent. This
        // will not handle the SeriesChartTypeGroup.Combination type.
        internal static ChartType[] ToChartTypes(SeriesChartTypeGroup group)
        {
            // This is the reverse of ToSeriesChartTypeGroup; within each array the first entry is
            // the plain variant, e.g. Line before LineMarkers.
            switch (group)
            {
                // Unsupported gives null, while an unlisted group such as Combination gives an
                // empty array, so callers must test for both.
                case SeriesChartTypeGroup.Unsupported:
                    return null;

                case SeriesChartTypeGroup.Area:
                    return new[] { ChartType.Area };

                case SeriesChartTypeGroup.AreaStacked:
                    return new[] { ChartType.AreaStacked };

                case SeriesChartTypeGroup.AreaStacked100:
                    return new[] { ChartType.AreaStacked100 };

                case SeriesChartTypeGroup.BarClustered:
                    return new[] { ChartType.BarClustered };

                case SeriesChartTypeGroup.BarStacked:
                    return new[] { ChartType.BarStacked };

                case SeriesChartTypeGroup.BarStacked100:
                    return new[] { ChartType.BarStacked100 };

                case SeriesChartTypeGroup.ColClustered:
                    return new[] { ChartType.ColumnClustered };

                case SeriesChartTypeGroup.ColStacked:
                    return new[] { ChartType.ColumnStacked };

                case SeriesChartTypeGroup.ColStacked100:
                    return new[] { ChartType.ColumnStacked100 };

                case SeriesChartTypeGroup.Line:
                    return new[] { ChartType.Line, ChartType.LineMarkers };

                case SeriesChartTypeGroup.LineStacked:
                    return new[] { ChartType.LineStacked, ChartType.LineMarkersStacked };

                case SeriesChartTypeGroup.LineStacked100:
                    return new[] { ChartType.LineStacked100, ChartType.LineMarkersStacked100 };

                case SeriesChartTypeGroup.Pie:
                    return new[] { ChartType.Pie, ChartType.PieExploded };

                case SeriesChartTypeGroup.PieOfPie:
                    return new[] { ChartType.PieOfPie };

                case SeriesChartTypeGroup.BarOfPie:
                    return new[] { ChartType.BarOfPie };

                case SeriesChartTypeGroup.Doughnut:
                    return new[] { ChartType.Doughnut, ChartType.DoughnutExploded };

                case SeriesChartTypeGroup.Radar:
                    return new[] { ChartType.Radar, ChartType.RadarMarkers };

                case SeriesChartTypeGroup.RadarFilled:
                    return new[] { ChartType.RadarFilled };

                case SeriesChartTypeGroup.ScatterStraight:
                    return new[] { ChartType.XYScatter, ChartType.XYScatterLines, ChartType.XYScatterLinesNoMarkers };

                case SeriesChartTypeGroup.ScatterSmooth:
                    return new[] { ChartType.XYScatterSmooth, ChartType.XYScatterSmoothNoMarkers };

                default:
                    // An empty array rather than null, which keeps unlisted groups distinguishable
                    // from Unsupported.
                    return new ChartType[0];
            }
        }

        /// <summary>
        /// Throws NotSupportedException with a localized message naming the chart type when it
        /// cannot take part in a combo chart.
        /// </summary>
        internal static void VerifyChartType(ChartType chartType)
        {
            if (!WorksheetChart.IsValidForComboChart(chartType))
                throw new NotSupportedException(Utilities.GetString("LE_Series_ChartType_InvalidForComboChart", chartType));
        }
        #endregion //Internal Methods
        #endregion //Methods

        #region Properties

        #region Public Properties



        /// <summary>
        /// Specifies the <see cref="AxisGroup"/> used by the series in this class
        /// </summary>
        public AxisGroup AxisGroup { get; private set; }

        /// <summary>
        /// Specifies the <see cref="ChartType"/> used by all series in this combination group
        /// </summary>
        public ChartType ChartType { get; private set; }

        /// <summary>
        /// <p class="body">Specifies the relative size of the hole in a Doughnut chart as a percentage of the chart size.</p>
        /// <p class="note">This returns an Nullable{Int32} (Nullable(Of Int32) in VB) since there is no way to mark a value 
        /// as unset in a simple int property of a class. For doughnut charts, this value can only be set for one group -- the 
        /// first group added to the chart (i.e. the group in the WorksheetChart.ComboChartGroups collection added first).</p>
        /// </summary>
        /// <remarks>
        /// <para class="body">Valid values are integers ranging from 0 to 90. Setting it to null will mark it as unset.</para>
        /// </remarks>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <p class="body">Thrown on a set if the value is not null or in the range from 0 to 90.</p>
        /// </exception>
        public System.Nullable<int> DoughnutHoleSize
        {
            get { return _doughnutHoleSize; }
            set
            {
                // Setting an equal value, including null over null, does nothing, so no change is
                // recorded and nothing is validated.
                if (value != this._doughnutHoleSize)
                {
                    // The lambda validates the incoming value; null skips the range check and
                    // marks the property as unset.
                    SetProperty(this, DoughnutHoleSizeID, ref this._doughnutHoleSize, value, v =>
                        {
		                    if (v.HasValue)
			                    Infragistics.Documents.Core.Utilities.VerifyValueInRange(v.Value, "DoughnutHoleSize", 0, 90);
                        } );
                }
            }
        }

        /// <summary>
        /// <p class="body">Specifies the starting angle for the first slice in the chart object.</p>
        /// <p class="note">This returns an Nullable{Int32} (Nullable(Of Int32) in VB) since there is no way to mark a value 
        /// as unset in a simple int property of a class. For pie, doughnut and radar charts, this value can only be set for one group -- the 
        /// first group added to the chart (i.e. the group in the WorksheetChart.ComboChartGroups collection added first).</p>
        /// </summary>
        /// <remarks>
        /// <para class="body">Valid values are integers ranging from 0 to 360. Setting it to null will mark it as unset.</para>
        /// <para class="body">This value should be left as null for any chart except Pie, Pie Exploded and Pie of Pie. 
        /// For Pie, Pie Exploded and Pie of Pie, this value will specify the starting angle for the first slices in those charts.</para>
        /// </remarks>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <p class="body">Thrown on a set if the value is not null or in the range from 0 to 360.</p>
        /// </exception>
        public System.Nullable<int> FirstSliceAngle
        {
            get { return _firstSliceAngle; }
            set
            {
                // Equal values are ignored, so reassigning the current angle records no undoable
                // change.
                if (value != this._firstSliceAngle)
                {
                    // Null clears the angle; any value outside 0 to 360 throws
                    // ArgumentOutOfRangeException.
                    SetProperty(this, FirstSliceAngleID, ref this._firstSliceAngle, value, v =>
                        {
		                    if (v.HasValue)
			                    Infragistics.Documents.Core.Utilities.VerifyValueInRange(v.Value, "FirstSliceAngle", 0, 360);
                        } );
                }
            }
        }

        /// <summary>
        /// <p class="body">Specifies the amount of space between two adjacent categories in a bar/column chart, expressed as a 
        /// percentage of the width of the bars in the chart.</p>
        /// <p class="note">This returns an Nullable{Int32} (Nullable(Of Int32) in VB) since there is no way to mark a value 
        /// as unset in a simple int property of a class. For doughnut charts, this value can only be set for one group -- the 
        /// first group added to the chart (i.e. the group in the WorksheetChart.ComboChartGroups collection added first).</p>
        /// </summary>
        /// <remarks>
        /// <para class="body">This value is a percentage of the width of a single bar and valid values are integers in the range of 0 to 500. 
        /// Setting it to null will mark it as unset.</para>
        /// </remarks>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <p class="body">Thrown on a set if the value is not null or in the range from 0 to 500.</p>
        /// </exception>
        public System.Nullable<int> GapWidth
        {
            get { return _gapWidth; }
            set
            {
                // Ignored when unchanged, so no redundant change entry is created.
                if (value != this._gapWidth)
                {
                    // Null clears the gap width; values outside 0 to 500 throw
                    // ArgumentOutOfRangeException.
                    SetProperty(this, GapWidthID, ref this._gapWidth, value, v =>
                        {
		                if (v.HasValue)
			                Infragistics.Documents.Core.Utilities.VerifyValueInRange(v.Value, "GapWidth", 0, 500);
                        } );
                }
            }
        }

        /// <summary>
        /// <p class="body">Specifies the amount of overlap between two adjacent categories in a bar/column chart, expressed as a 
        /// percentage of the width of the bars in the chart.</p>
        /// <p class="note">This returns an Nullable{Int32} (Nullable(Of Int32) in VB) since there is no way to mark a value 
        /// as unset in a simple int property of a class. For doughnut charts, this value can only be set for one group -- the 
        /// first group added to the chart (i.e. the group in the WorksheetChart.ComboChartGroups collection added first).</p>
        /// </summary>
        /// <remarks>
        /// <para class="body">This value is a percentage of the width of a single bar and valid values are integers in the range of -100 to 100. 
        /// Setting it to null will mark it as unset.</para>
        /// </remarks>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <p class="body">Thrown on a set if the value is not null or in the range from -100 to 100.</p>
        /// </exception>
        public System.Nullable<int> SeriesOverlap
        {
            get { return _seriesOverlap; }
            set
            {
                // Ignored when unchanged, so no redundant change entry is created.
                if (value != this._seriesOverlap)
                {
                    // Unlike the other settings this range allows negatives: -100 to 100 is
                    // accepted, and null clears the overlap.
                    SetProperty(this, SeriesOverlapID, ref this._seriesOverlap, value, v =>
                        {
		                if (v.HasValue)
			                Infragistics.Documents.Core.Utilities.VerifyValueInRange(v.Value, "SeriesOverlap", -100, 100);
                        } );
                }
            }
        }
        #endregion //Public Properties

        #endregion //Properties
    }
}
