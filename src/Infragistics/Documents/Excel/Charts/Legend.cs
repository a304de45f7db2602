/*
 * Holds a chart legend's formatting, placement and stored entry list, and records each property
 * change through a static table of change descriptors indexed by the ID constants. Every setter
 * compares the new value with the stored one and calls SetProperty or SetEnumProperty with the
 * field, its ID and an optional validator only when they differ. Setters for border and fill
 * objects first run the ownership check on the new value, attach it to this legend and detach the
 * old one. The default fonts and the entry collection are created lazily. The resolved members
 * fill gaps from the workbook or owning chart, and GetResolvedLegendEntries picks between the
 * stored per-series entries and one entry per data point of a single series.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Represents the legend on a <see cref="T:Infragistics.Documents.Excel.Charts.WorksheetChart" />.
    /// </summary>
    public class Legend : ChartObject
    {
        #region Constructor

        /// <summary>
        /// Creates a new <see cref="Legend"/> object.
        /// </summary>
        public Legend()
            : base(null)
        {
        }

        #endregion

        #region Constants

        /// <summary>
        /// Each ID is both the slot in _ChangeInfos and the identifier handed to SetProperty, so
        /// the values have to stay distinct and run contiguously from zero.
        /// </summary>
        private const int BorderID = 0;
        private const int DefaultFontFillID = 1;
        private const int FillID = 2;
        private const int HeightID = 3;
        private const int LeftID = 4;
        private const int OverlayID = 5;
        private const int PositionID = 6;
        private const int RotationID = 7;
        private const int TextDirectionID = 8;
        private const int TopID = 9;
        private const int WidthID = 10;
        /// <summary>
        /// NextID is one past the last ID and sizes the change-info array; adding a property means
        /// giving it the current NextID and raising NextID by one.
        /// </summary>
        private const int NextID = 11;

        #endregion

        #region Fields

        private ChartBorder _border;
        private WorkbookFontProxy _defaultFont;
        private ChartFillBase _defaultFontFill;
        /// <summary>
        /// Fallback font built on the first read of DefaultFontResolved while a workbook is
        /// available, then reused on later reads.
        /// </summary>
        private WorkbookFontProxy _defaultFontUltimateDefaults;
        private ChartFillBase _fill;
        private double _height;
        private double _left;
        private LegendEntries _legendEntries;
        private bool _overlay;
        private LegendPosition _position = LegendPosition.Default;
        private double _rotation;
        private TextDirection _textDirection;
        private double _top;
        private double _width;

        #endregion

        #region Methods

        #region Internal Methods

        #region GetChangeInfo
        /// <summary>
        /// Looks up the descriptor for a property ID; an index outside 0 to NextID-1 makes the
        /// array access throw IndexOutOfRangeException.
        /// </summary>
        internal override ChangeInfo GetChangeInfo(int index)
        {
            return _ChangeInfos[index];
        }
        #endregion //GetChangeInfo

        #endregion

        #endregion

        #region Properties

        #region Border

        /// <summary>
        /// Gets/sets the <see cref="ChartBorder"/> used when drawing the object or null.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// When setting this property the value should not have been assigned to any other object that is already owned.
        /// </p>
        /// </remarks>
        public ChartBorder Border
        {
            get
            {
                return _border;
            }
            set
            {
                // Assigning the border that is already set does nothing, so no change is recorded
                // and the current border stays attached.
                if (value != _border)
                {
                    if (value != null)
                    {
                        // The incoming border must pass the ownership check against this legend's
                        // owner before it is initialized with this legend as its parent.
                        VerifyOwner(value.Owner, this.Owner);
                        value.Initialize(this);
                    }

                    // The outgoing border is initialized with null before SetProperty runs, so at
                    // that point only the new value is tied to this legend.
                    if (_border != null)
                        _border.Initialize(null);

                    this.SetProperty(this, BorderID, ref _border, value);
                }
            }
        }
        #endregion //Border

        #region DefaultFont
        /// <summary>
        /// Gets the default <see cref="IWorkbookFont"/> used to format text/labels in the chart or null.
        /// </summary>
        public IWorkbookFont DefaultFont
        {
            get
            {
                // Builds the font on first read; if no workbook can be found the getter returns
                // null and nothing is cached.
                CreateFont(Workbook);
                return _defaultFont;
            }
        }

        /// <summary>
        /// Returns the cached font when present; otherwise it uses this legend's workbook and falls
        /// back to wb, so a font can be built before the legend reaches a workbook. With neither
        /// workbook it returns null without caching, and a later call tries again.
        /// </summary>
        internal override WorkbookFontProxy CreateFont(Workbook wb)
        {
            if (_defaultFont != null)
                return _defaultFont;

            var workbook = this.Workbook ?? wb;
            if (workbook == null)
                return null;

            _defaultFont = GetWorkbookFont(workbook, true);

            return _defaultFont;
        } 

        internal IWorkbookFont DefaultFontResolved
        {
            get
            {
                var wb = this.Workbook;

                // The fallback is built once per legend and only when a workbook is reachable;
                // without one, the array below holds the explicit font and a null.
                if (wb != null && _defaultFontUltimateDefaults == null)
                {
                    _defaultFontUltimateDefaults = GetWorkbookFont(wb, false);
                    // The fallback's height is fixed at 180; its other settings come from
                    // GetWorkbookFont.
                    _defaultFontUltimateDefaults.Height = 180;
                }

                // The explicit default font comes first and the fallback second; either can be
                // null, for example before DefaultFont has been read or while no workbook is
                // attached.
                var fonts = new IWorkbookFont[] { _defaultFont, _defaultFontUltimateDefaults };
                return Utilities.MergeWorkbookFont(fonts, wb);
            }
        }
        #endregion //DefaultFont

        #region DefaultFontFill
        /// <summary>
        /// Gets/sets the <see cref="ChartFillBase"/> of the font.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// When setting this property the value should not have been assigned to any other object that is already owned.
        /// </p>
        /// </remarks>
        public ChartFillBase DefaultFontFill
        {
            get
            {
                return _defaultFontFill;
            }
            set
            {
                if (value != _defaultFontFill)
                {
                    if (value != null)
                    {
                        VerifyOwner(value.Owner, Owner);
                        value.Initialize(this);
                    }

                    if (_defaultFontFill != null)
                        _defaultFontFill.Initialize(null);

                    this.SetProperty(this, DefaultFontFillID, ref _defaultFontFill, value);
                }
            }
        }
        #endregion //DefaultFontFill

        #region Fill

        /// <summary>
        /// Gets/sets the <see cref="ChartFillBase"/> used when drawing the object or null.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// When setting this property the value should not have been assigned to any other object that is already owned.
        /// </p>
        /// </remarks>
        public ChartFillBase Fill
        {
            get
            {
                return _fill;
            }
            set
            {
                if (value != _fill)
                {
                    if (value != null)
                    {
                        VerifyOwner(value.Owner, Owner);
                        value.Initialize(this);
                    }

                    if (_fill != null)
                        _fill.Initialize(null);

                    this.SetProperty(this, FillID, ref _fill, value);
                }
            }
        }

        /// <summary>
        /// If Fill is null then this will be the empty fill of the owning chart.
        /// </summary>
        internal ChartFillBase FillResolved
        {
            get
            {
                // An explicit fill wins; otherwise the chart's shared empty fill is used, and a
                // fresh ChartEmptyFill is built each time when the legend has no chart.
                if (_fill != null)
                    return _fill;

                var chart = Chart;

                if (chart == null)
                    return new ChartEmptyFill();

                return chart.EmptyFill;
            }
        }

        #endregion //Fill

        #region Height
        /// <summary>
        /// Gets/sets the height in point unit.
        /// </summary>
        public double Height
        {
            get
            {
                return _height;
            }
            set
            {
                if (value != _height)
                {
                    // The lambda given to SetProperty throws ArgumentOutOfRangeException for a
                    // negative value such as -1.0, while 0.0 passes.
                    this.SetProperty(this, HeightID, ref _height, value, v =>
                        {
                            if (v < 0.0)
                                throw new ArgumentOutOfRangeException();
                        });
                }
            }
        }
        #endregion //Height

        #region Left
        /// <summary>
        /// Gets/sets the left offset in point unit.
        /// </summary>
        public double Left
        {
            get
            {
                return _left;
            }
            set
            {
                if (value != _left)
                {
                    // Left carries no validator, so negative offsets are stored as given.
                    this.SetProperty(this, LeftID, ref _left, value);
                }
            }
        }
        #endregion //Left

        #region LegendEntries

        /// <summary>
        /// Gets the <see cref="T:Infragistics.Documents.Excel.Charts.LegendEntries" />.
        /// </summary>
        public LegendEntries LegendEntries
        {
            get
            {
                // Created on first access with this legend as owner, which lets LegendEntry.Legend
                // walk back from an entry through the collection to this legend.
                if (_legendEntries == null)
                    _legendEntries = new LegendEntries(this);

                return _legendEntries;
            }
        }

        #endregion //LegendEntries

        #region Overlay
        /// <summary>
        /// Gets/sets a value indicating if the legend should overlay the chart rather than resize the chart.
        /// </summary>
        public bool Overlay
        {
            get
            {
                return _overlay;
            }
            set
            {
                if (value != _overlay)
                {
                    this.SetProperty(this, OverlayID, ref _overlay, value);
                }
            }
        }
        #endregion //Overlay

        #region Position
        /// <summary>
        /// Gets/sets a <see cref="LegendPosition"/> value indicating where the legend is positioned within the <see cref="WorksheetChart"/>.
        /// </summary>
        public LegendPosition Position
        {
            get
            {
                return _position;
            }
            set
            {
                if (value != _position)
                {
                    this.SetEnumProperty(this, PositionID, ref _position, value);
                }
            }
        }
        #endregion //Position

        #region Rotation
        /// <summary>
        /// Gets/sets an angle in degrees that the text should be rotated clockwise up to 360 degrees.
        /// </summary>
        public double Rotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                if (value != _rotation)
                {
                    // No range check is applied here, so values outside 0 to 360 are stored
                    // unchanged.
                    this.SetProperty(this, RotationID, ref _rotation, value);
                }
            }
        }
        #endregion //Rotation

        #region TextDirection
        /// <summary>
        /// Gets/sets a value indicating how the text should be layed out.
        /// </summary>
        public TextDirection TextDirection
        {
            get
            {
                return _textDirection;
            }
            set
            {
                if (value != _textDirection)
                {
                    this.SetEnumProperty(this, TextDirectionID, ref _textDirection, value);
                }
            }
        }
        #endregion //TextDirection

        #region Top
        /// <summary>
        /// Gets/sets the top offset in point unit.
        /// </summary>
        public double Top
        {
            get
            {
                return _top;
            }
            set
            {
                if (value != _top)
                {
                    this.SetProperty(this, TopID, ref _top, value);
                }
            }
        }
        #endregion //Top

        #region Width

        /// <summary>
        /// Gets/sets the width in point unit.
        /// </summary>
        public double Width
        {
            get
            {
                return _width;
            }
            set
            {
                if (value != _width)
                {
                    // Same check as Height: negative widths throw ArgumentOutOfRangeException and
                    // zero is allowed.
                    this.SetProperty(this, WidthID, ref _width, value, v =>
                        {
                            if (v < 0.0)
                                throw new ArgumentOutOfRangeException();
                        });
                }
            }
        }

        #endregion //Width

        #region GetResolvedLegendEntries
        /// <summary>
        /// Builds the list of items to show in the legend, choosing between the stored entries and
        /// per-point entries based on the chart's series.
        /// </summary>
        internal IList<ILegendEntry> GetResolvedLegendEntries()
        {
            WorksheetChart chart = this.Chart;
            Series series = null;
            bool domLegendBehavior = true;
            // Only a chart with exactly one series can switch to per-point entries; with no chart,
            // no series or several series the stored LegendEntries are used.
            if (chart != null && chart.SeriesCollection.Count == 1)
            {
                bool usesPointFormatting = false;
                series = chart.SeriesCollection[0];
                // A single point with its own fill or border is enough: in a one-series chart
                // whose third point has a Fill, the legend gets one entry per data point.
                foreach(DataPoint dp in series.DataPointCollection)
                {
                    if (dp.Fill != null || dp.Border != null)
                    {
                        usesPointFormatting = true;
                        break;
                    }
                }
                if (usesPointFormatting)
                    domLegendBehavior = false;
            }
            
            List<ILegendEntry> entries = new List<ILegendEntry>();
            // Stored entries marked deleted are skipped, so later entries move up in the result
            // while still mapping to their own series index.
            if (domLegendBehavior)
            {
                LegendEntries list = this.LegendEntries;
                for (int i = 0; i < list.Count; i++)
                {
                    LegendEntry item = list[i];
                    if (item.IsDeleted)
                        continue;

                    // Each entry is matched to the series at its own position, so an entry beyond
                    // the series count yields null from Create, and that null is added to the
                    // list.
                    ILegendEntry entry = LegendEntryProxy.Create(item);
                    entries.Add(entry);
                }  
            }
            else
            {
                // series was set by the single-series check before this branch can run; each
                // point's position is passed on to pick its label and fill.
                for (int i = 0; i < series.DataPointCollection.Count; i++)
                {
                    DataPoint item = series.DataPointCollection[i];
                    ILegendEntry entry = LegendEntryProxy.Create(item, i);
                    entries.Add(entry);
                }
            }

            return entries;
        }
        #endregion //GetResolvedLegendEntries

        #region ShouldSerializeFont
        /// <summary>
        /// Font data is written when a font fill is set or the default font, once created, reports
        /// settings of its own; merely reading DefaultFont creates the font without making this
        /// true by itself.
        /// </summary>
        internal bool ShouldSerializeFont()
        {
            if (_defaultFontFill != null)
                return true;

            if (_defaultFont != null && _defaultFont.ShouldSerialize())
                return true;

            return false;
        }
        #endregion //ShouldSerializeFont

        #endregion

        #region ChangeInfo

        /// <summary>
        /// Built once by the static initializer and shared by every Legend instance.
        /// </summary>
        private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

        private static ChangeInfo CreateChangeInfo<TValue>(string name, ExcelChangeAction changeType, Func<Legend, TValue> getter, Action<Legend, TValue> setter, Action<Legend, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
        {
            // Unless the caller overrides them, each descriptor is undoable and requires
            // FormatCells permission.
            return new ChangeInfo<Legend, TValue>(name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired);
        }

        private static ChangeInfo[] CreateChangeInfos()
        {
            // Sized by NextID, and each of the eleven slots from 0 to 10 is filled below, so
            // GetChangeInfo finds a descriptor for every defined ID.
            ChangeInfo[] arr = new ChangeInfo[NextID];

            // Each setter lambda goes through the public property, so applying a recorded change
            // repeats the same equality test, ownership handling and validation.
            arr[BorderID] = CreateChangeInfo(nameof(Border), ExcelChangeAction.ChangingOtherProperty, o => o.Border, (o, v) => o.Border = v);
            arr[DefaultFontFillID] = CreateChangeInfo(nameof(DefaultFontFill), ExcelChangeAction.ChangingOtherProperty, o => o.DefaultFontFill, (o, v) => o.DefaultFontFill = v);
            arr[FillID] = CreateChangeInfo(nameof(Fill), ExcelChangeAction.ChangingOtherProperty, o => o.Fill, (o, v) => o.Fill = v);
            arr[HeightID] = CreateChangeInfo(nameof(Height), ExcelChangeAction.ChangingOtherProperty, o => o.Height, (o, v) => o.Height = v);
            arr[LeftID] = CreateChangeInfo(nameof(Left), ExcelChangeAction.ChangingOtherProperty, o => o.Left, (o, v) => o.Left = v);
            arr[OverlayID] = CreateChangeInfo(nameof(Overlay), ExcelChangeAction.ChangingOtherProperty, o => o.Overlay, (o, v) => o.Overlay = v);
            arr[PositionID] = CreateChangeInfo(nameof(Position), ExcelChangeAction.ChangingOtherProperty, o => o.Position, (o, v) => o.Position = v);
            arr[RotationID] = CreateChangeInfo(nameof(Rotation), ExcelChangeAction.ChangingOtherProperty, o => o.Rotation, (o, v) => o.Rotation = v);
            arr[TextDirectionID] = CreateChangeInfo(nameof(TextDirection), ExcelChangeAction.ChangingOtherProperty, o => o.TextDirection, (o, v) => o.TextDirection = v);
            arr[TopID] = CreateChangeInfo(nameof(Top), ExcelChangeAction.ChangingOtherProperty, o => o.Top, (o, v) => o.Top = v);
            arr[WidthID] = CreateChangeInfo(nameof(Width), ExcelChangeAction.ChangingOtherProperty, o => o.Width, (o, v) => o.Width = v);

            return arr;
        }

        #endregion //ChangeInfo
    }
}
