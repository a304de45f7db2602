/*
 * Holds the settings of a chart series' error bars and the fill types that can colour them. Each
 * ErrorBars setter returns early when the value is unchanged and otherwise passes an integer ID to
 * SetEnumProperty or SetProperty. That ID indexes a static ChangeInfo table, built once, that
 * pairs each property's name with a getter and a setter. FillResolved supplies a dark theme solid
 * fill whenever no fill has been set. A gradient fill copies its stops and sorts them by position,
 * and each stop's position must lie in 0 to 1.
 */
namespace Infragistics.Documents.Excel.Charts
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Error bars shown on a chart series.
    /// </summary>
    public class ErrorBars : ChartObject
    {
        /// <summary>
        /// Each ID is the slot of its property in _ChangeInfos, and NextID is the array length (6),
        /// so a new property needs the next free ID and NextID raised by one.
        /// </summary>
        private const int DirectionID = 0;
        private const int EndStyleID = 1;
        private const int ErrorValueTypeID = 2;
        private const int FillID = 3;
        private const int ValueID = 4;
        private const int WidthInPointsID = 5;
        private const int NextID = 6;

        private ErrorBarDirection _direction;
        private ChartFillBase _fill;
        private double _value;
        /// <summary>
        /// The defaults are no end cap, standard error and a 0.75-point line, while direction and
        /// value start at their zero defaults.
        /// </summary>
        private EndStyleCap _endStyle = EndStyleCap.NoCap;
        private ErrorValueType _errorValueType = ErrorValueType.StandardError;
        private double _widthInPoints = 0.75;

        public ErrorBars() : base(null)
        {
        }

        /// <summary>
        /// The index must be one of the ID constants; any other value throws
        /// IndexOutOfRangeException from the array access.
        /// </summary>
        internal override ChangeInfo GetChangeInfo(int index)
        {
            return _ChangeInfos[index];
        }

        public ErrorBarDirection Direction
        {
            get { return _direction; }
            set
            {
                // The equality check means SetEnumProperty runs only for a real change, and the
                // same guard appears in every setter here.
                if (value != _direction)
                {
                    this.SetEnumProperty<ErrorBars, ErrorBarDirection>(this, DirectionID, ref _direction, value);
                }
            }
        }

        public EndStyleCap EndStyle
        {
            get { return _endStyle; }
            set
            {
                if (value != _endStyle)
                {
                    this.SetEnumProperty<ErrorBars, EndStyleCap>(this, EndStyleID, ref _endStyle, value);
                }
            }
        }

        public ErrorValueType ErrorValueType
        {
            get { return _errorValueType; }
            set
            {
                if (value != _errorValueType)
                {
                    this.SetEnumProperty<ErrorBars, ErrorValueType>(this, ErrorValueTypeID, ref _errorValueType, value);
                }
            }
        }

        public ChartFillBase Fill
        {
            get { return _fill; }
            set
            {
                // The comparison is by reference, so assigning a different but equal fill instance
                // still goes through the whole swap.
                if (!ReferenceEquals(value, _fill))
                {
                    if (value != null)
                    {
                        // VerifyOwner runs before any state changes, so if it throws, neither the
                        // old nor the new fill has been touched.
                        ChartObject.VerifyOwner(value.Owner, Owner);
                        value.Initialize(this);
                    }

                    // The new fill is initialized with this object first, then the old one is
                    // initialized with null, and only then is the field replaced.
                    if (_fill != null)
                    {
                        _fill.Initialize(null);
                    }

                    this.SetProperty<ErrorBars, ChartFillBase>(this, FillID, ref _fill, value, null);
                }
            }
        }

        /// <summary>
        /// Resolution order is the explicit fill, then the chart's shared Dark1 solid fill, then a
        /// newly built Dark1 fill when there is no chart. That last case creates a new instance on
        /// every call.
        /// </summary>
        internal ChartFillBase FillResolved
        {
            get
            {
                if (_fill != null)
                {
                    return _fill;
                }

                WorksheetChart chart = Chart;
                if (chart == null)
                {
                    return ChartSolidFill.Create(WorkbookThemeColorType.Dark1, null, null, null);
                }

                return chart.SolidFill_Dark1;
            }
        }

        public double WidthInPoints
        {
            get { return _widthInPoints; }
            set
            {
                // The check uses double !=, so NaN never equals the stored value and assigning NaN
                // calls SetProperty every time.
                if (value != _widthInPoints)
                {
                    this.SetProperty<ErrorBars, double>(this, WidthInPointsID, ref _widthInPoints, value, null);
                }
            }
        }

        public double Value
        {
            get { return _value; }
            set
            {
                if (value != _value)
                {
                    this.SetProperty<ErrorBars, double>(this, ValueID, ref _value, value, null);
                }
            }
        }

        /// <summary>
        /// By default each entry is undoable and needs the FormatCells worksheet permission, and no
        /// separate core setter is given.
        /// </summary>
        private static ChangeInfo CreateChangeInfo<TValue>(string name, ExcelChangeAction changeType, Func<ErrorBars, TValue> getter, Action<ErrorBars, TValue> setter, Action<ErrorBars, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
        {
            return new ChangeInfo<ErrorBars, TValue>(name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired, false, null, null);
        }

        private static ChangeInfo[] CreateChangeInfos()
        {
            // The array is sized by NextID, and each PopulateArray call fills the slot named by
            // its ID constant.
            ChangeInfo[] changeInfos = new ChangeInfo[NextID];

            // The setters go through the public properties, so a change applied through a
            // ChangeInfo gets the same equality guard and fill handling as direct assignment.
            ChangeInfo.PopulateArray(changeInfos, DirectionID,
                CreateChangeInfo<ErrorBarDirection>("Direction", ExcelChangeAction.ChartPropertyChanged,
                    bars => bars.Direction, (bars, value) => bars.Direction = value));

            ChangeInfo.PopulateArray(changeInfos, EndStyleID,
                CreateChangeInfo<EndStyleCap>("EndStyle", ExcelChangeAction.ChartPropertyChanged,
                    bars => bars.EndStyle, (bars, value) => bars.EndStyle = value));

            ChangeInfo.PopulateArray(changeInfos, ErrorValueTypeID,
                CreateChangeInfo<ErrorValueType>("ErrorValueType", ExcelChangeAction.ChartPropertyChanged,
                    bars => bars.ErrorValueType, (bars, value) => bars.ErrorValueType = value));

            ChangeInfo.PopulateArray(changeInfos, FillID,
                CreateChangeInfo<ChartFillBase>("Fill", ExcelChangeAction.ChartPropertyChanged,
                    bars => bars.Fill, (bars, value) => bars.Fill = value));

            ChangeInfo.PopulateArray(changeInfos, ValueID,
                CreateChangeInfo<double>("Value", ExcelChangeAction.ChartPropertyChanged,
                    bars => bars.Value, (bars, value) => bars.Value = value));

            ChangeInfo.PopulateArray(changeInfos, WidthInPointsID,
                CreateChangeInfo<double>("WidthInPoints", ExcelChangeAction.ChartPropertyChanged,
                    bars => bars.WidthInPoints, (bars, value) => bars.WidthInPoints = value));

            return changeInfos;
        }

        /// <summary>
        /// This table is built once when the type is initialized and is shared by every ErrorBars
        /// instance through GetChangeInfo.
        /// </summary>
        private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();
    }

    /// <summary>
    /// Base type of all chart fills.
    /// </summary>
    public abstract class ChartFillBase : ChartObject
    {
        /// <summary>
        /// Only code in this assembly can call this constructor.
        /// </summary>
        internal ChartFillBase(IChartObject owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// A fill with a single colour.
    /// </summary>
    public class ChartSolidFill : ChartFillBase
    {
        private WorkbookColorInfo _color;

        public ChartSolidFill(WorkbookColorInfo color) : base(null)
        {
            _color = color;
        }

        /// <summary>
        /// A transform is built only when a luminance modifier or offset is given; FillResolved
        /// passes neither, so its fallback is a plain Dark1 theme colour.
        /// </summary>
        internal static ChartSolidFill Create(WorkbookThemeColorType themeColorType, double? alpha = null, double? lumMod = null, double? lumOff = null)
        {
            WorkbookColorTransform transform = null;
            if (lumMod.HasValue || lumOff.HasValue)
            {
                transform = new WorkbookColorTransform(alpha, lumMod, lumOff, null);
            }

            WorkbookColorInfo colorInfo = new WorkbookColorInfo(themeColorType, transform);
            return new ChartSolidFill(colorInfo);
        }

        public WorkbookColorInfo Color
        {
            get { return _color; }
        }
    }

    /// <summary>
    /// A fill blending between ordered colour stops.
    /// </summary>
    public class ChartGradientFill : ChartFillBase
    {
        private List<GradientStop> _stops;
        private GradientType _gradientType;
        private double _angle;

        /// <summary>
        /// A null sequence is rejected before any field is set, and an empty one is rejected inside
        /// InitializeStops.
        /// </summary>
        public ChartGradientFill(GradientType gradientType, IEnumerable<GradientStop> stops, double angle = 0d) : base(null)
        {
            if (stops == null)
            {
                throw new ArgumentNullException("stops");
            }

            _gradientType = gradientType;
            _angle = angle;
            InitializeStops(stops);
        }

        public double Angle
        {
            get { return _angle; }
        }

        public GradientType GradientType
        {
            get { return _gradientType; }
        }

        /// <summary>
        /// Returns a copy of the stop list, so callers can't reorder or change the sorted internal
        /// list.
        /// </summary>
        public IEnumerable<GradientStop> GetStops()
        {
            return _stops.ToArray();
        }

        /// <summary>
        /// Copies the stops into a new list, throws if there is not at least one, then sorts them
        /// by ascending position; for example, positions 0.8, 0.2 and 0.5 are stored as 0.2, 0.5
        /// and 0.8.
        /// </summary>
        private void InitializeStops(IEnumerable<GradientStop> stops)
        {
            _stops = stops != null ? new List<GradientStop>(stops) : null;

            if (_stops == null || _stops.Count < 1)
            {
                throw new Exception(Utilities.GetString("LE_ChartGradientFill_EmptyStops"));
            }

            Infragistics.Documents.Core.Utilities.SortMergeGeneric<GradientStop>(_stops, new GradientStop.SortComparer());
        }
    }

    /// <summary>
    /// A fill that draws nothing.
    /// </summary>
    public class ChartEmptyFill : ChartFillBase
    {
        public ChartEmptyFill() : base(null)
        {
        }
    }

    /// <summary>
    /// A colour at a relative position within a gradient.
    /// </summary>
    public class GradientStop
    {
        private WorkbookColorInfo _color;
        private float _position;

        public GradientStop(WorkbookColorInfo color, float position)
        {
            // Validation runs before assignment, so a stop with an out-of-range position is never
            // created.
            ValidatePosition(position, null);
            _color = color;
            _position = position;
        }

        public WorkbookColorInfo Color
        {
            get { return _color; }
        }

        public float Position
        {
            get { return _position; }
        }

        /// <summary>
        /// The range is inclusive at both ends. For example, 0 and 1 pass but -0.1 or 1.01 throw,
        /// and the exception carries no parameter name when none is given.
        /// </summary>
        internal static void ValidatePosition(float value, string paramName = null)
        {
            if (value < 0f || value > 1d)
            {
                string message = Utilities.GetString("LE_GradientStop_InvalidPosition");
                throw new ArgumentOutOfRangeException(paramName, message);
            }
        }

        internal class SortComparer : IComparer<GradientStop>
        {
            /// <summary>
            /// Orders stops by ascending Position, and a null on either side compares as equal to
            /// anything.
            /// </summary>
            int IComparer<GradientStop>.Compare(GradientStop x, GradientStop y)
            {
                if (x == null || y == null)
                {
                    return 0;
                }

                return x.Position.CompareTo(y.Position);
            }
        }
    }
}
