using System;
using System.Collections.Generic;
using System.Text;

namespace Infragistics.Documents.Excel.Sparklines
{
	/// <summary>
	/// Defines the settings for a group of <see cref="Sparkline"/> objects.
	/// </summary>
    /// <remarks>
    /// <para class="body">
    /// SparklineGroups define the style for all the Sparklines contained within it.
    /// </para>
    /// </remarks>
	public class SparklineGroup :
        IChangeInfoContext,
        IWorkbookProvider,
        ISheetProvider,
        System.ComponentModel.INotifyPropertyChanged,
        IRaisePropChangeEvent
	{
        #region members

        /// <summary>
        /// All the boolean settings, plus the initialized and removed states, are packed into this
        /// short. Twelve bits are used, so up to four more flags fit before the underlying type
        /// must widen.
        /// </summary>
        [System.Flags]
        private enum BitValues : short
        {
            DateAxis = 0x1,
            Markers = 0x2,
            HighPoint = 0x4,
            LowPoint = 0x8,
            FirstPoint = 0x10,
            LastPoint = 0x20,
            NegativePoints = 0x40,
            DisplayXAxis = 0x80,
            DisplayHidden = 0x100,
            RightToLeft = 0x200,
            Isinitialized = 0x400,
            IsRemovedFromColection = 0x800
        }

        /// <summary>
        /// Snapshot passed to the undo machinery for a date range change. It captures the group's
        /// current formula as A1 text at the moment it is built. It must therefore be created
        /// before the fields are overwritten, or undo would restore the new range.
        /// </summary>
        private struct RegionChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
        {
            internal readonly SparklineGroup _group;
            internal readonly string _oldDateRange;
            internal readonly bool _supportsRedo;

            #region Constructor

            internal RegionChangeContext(SparklineGroup group, bool supportsRedo)
            {
                _group = group;

                // Undo needs to be able to evaluate the old formula as A1 style no matter what the user is currently using.
                _oldDateRange = group.DateRangeFormula != null
                    ? group.DateRangeFormula.ToString(CellReferenceMode.A1)
                    : null;
                // The leading '=' is removed so the stored text can be handed back to
                // SetDateRangeHelper as a plain region reference. For example, "=Sheet1!A1:A5" is
                // kept as "Sheet1!A1:A5".
                if (_oldDateRange != null)
                {
                    if (_oldDateRange.Length > 0 &&
                        _oldDateRange[0] == '=')
                    {
                        _oldDateRange = _oldDateRange.Substring(1);
                    }
                }

                // When true, replaying this undo goes through the undo-recording path again. That
                // second record is what makes redo possible.
                _supportsRedo = supportsRedo;
            }

            #endregion // Constructor

            #region Workbook

            public Workbook Workbook
            {
                get { return _group.Workbook; }
            }

            #endregion // Workbook

            #region Sheet

            public Sheet Sheet
            {
                get { return _group.Worksheet; }
            }
            #endregion // Sheet

            #region Source

            public object Source
            {
                get { return _group; }
            }

            #endregion // Source
        }

        #region Nested Class:ChangeInfos


        /// <summary>
        /// These IDs index into _ChangeInfos and must stay contiguous from 0. NextID is the array
        /// length, so a new property needs its own ID inserted before NextID and an entry in
        /// CreateChangeInfos.
        /// </summary>
        private const int ColorAxisID = 0;
        private const int ColorFirstID = ColorAxisID + 1;
        private const int ColorHighID = ColorFirstID + 1;
        private const int ColorLastID = ColorHighID + 1;
        private const int ColorLowID = ColorLastID + 1;
        private const int ColorMarkersID = ColorLowID + 1;
        private const int ColorNegativeID = ColorMarkersID + 1;
        private const int ColorSeriesID = ColorNegativeID + 1;
        private const int DateAxisID = ColorSeriesID + 1;
        private const int DateRangeID = DateAxisID + 1;
		private const int DisplayBlanksAsID = DateRangeID + 1;
		private const int DisplayHiddenID = DisplayBlanksAsID +1;
		private const int DisplayXAxisID = DisplayHiddenID +1;
		private const int FirstID = DisplayXAxisID +1;
		private const int HighID = FirstID +1;
		private const int LastID = HighID +1;
		private const int LineWeightID = LastID +1;
		private const int LowID = LineWeightID +1;
		private const int MarkersID = LowID +1;
		private const int NegativeID = MarkersID +1;
		private const int RightToLeftID = NegativeID +1;
		private const int TypeID = RightToLeftID +1;
		private const int VerticalAxisMaxID = TypeID +1;
		private const int VerticalAxisMaxTypeID = VerticalAxisMaxID +1;
		private const int VerticalAxisMinID = VerticalAxisMaxTypeID +1;
		private const int VerticalAxisMinTypeID = VerticalAxisMinID +1;
		/// <summary>
		/// This is the number of ChangeInfo slots, not a property.
		/// </summary>
		private const int NextID = VerticalAxisMinTypeID +1;

        /// <summary>
        /// The table is built once and shared by all groups. The delegates receive the target group
        /// as an argument.
        /// </summary>
        private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

        private static ChangeInfo CreateChangeInfo<TValue>(string name, ExcelChangeAction changeType,
            Func<SparklineGroup, TValue> getter,
            Action<SparklineGroup, TValue> setter,
            Action<SparklineGroup, TValue> setterCore = null,
			bool isUndoable = true,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
        {
			return new ChangeInfo<SparklineGroup, TValue>(name,
		        changeType, getter, setter, setterCore,
		        isUndoable,	permissionsRequired, false);
	    }

        private static ChangeInfo CreateRegionChangeInfo<TValue>(string name, ExcelChangeAction changeType,
            Func<RegionChangeContext, TValue> getter,
            Action<RegionChangeContext, TValue> setter,
            Action<RegionChangeContext, TValue> setterCore = null,
			bool isUndoable = true,
			bool isTransactional = true,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<RegionChangeContext, TValue>(name,
		        changeType, getter, setter, setterCore,
		        isUndoable, permissionsRequired, isTransactional);
	    }

		/// <summary>
		/// Each entry ties a property name to its getter and setter, which undo and redo call to
		/// reapply a value. The name is also the text raised in PropertyChanged.
		/// </summary>
		private static ChangeInfo[] CreateChangeInfos()
        {
            ChangeInfo[] infos = new ChangeInfo[NextID];
			
			ChangeInfo.PopulateArray(infos, ColorAxisID, CreateChangeInfo<WorkbookColorInfo>("ColorAxis",
                ExcelChangeAction.Modified,
                delegate(SparklineGroup d) { return d.ColorAxis; },
                delegate(SparklineGroup d, WorkbookColorInfo v) { d.ColorAxis = v; }, 
				null, true, WorksheetPermissions.FormatCells));

            ChangeInfo.PopulateArray(infos, ColorFirstID, CreateChangeInfo<WorkbookColorInfo>("ColorFirstPoint",
                ExcelChangeAction.Modified,
                delegate(SparklineGroup d) { return d.ColorFirstPoint; },
                delegate(SparklineGroup d, WorkbookColorInfo v) { d.ColorFirstPoint = v; },
                null, true, WorksheetPermissions.FormatCells));

            ChangeInfo.PopulateArray(infos, ColorHighID, CreateChangeInfo<WorkbookColorInfo>("ColorHighPoint",
                ExcelChangeAction.Modified,
                delegate(SparklineGroup d) { return d.ColorHighPoint; },
                delegate(SparklineGroup d, WorkbookColorInfo v) { d.ColorHighPoint = v; },
                null, true, WorksheetPermissions.FormatCells));

            ChangeInfo.PopulateArray(infos, ColorLastID, CreateChangeInfo<WorkbookColorInfo>("ColorLastPoint",
                ExcelChangeAction.Modified,
                delegate(SparklineGroup d) { return d.ColorLastPoint; },
                delegate(SparklineGroup d, WorkbookColorInfo v) { d.ColorLastPoint = v; },
                null, true, WorksheetPermissions.FormatCells));

            ChangeInfo.PopulateArray(infos, ColorLowID, CreateChangeInfo<WorkbookColorInfo>("ColorLowPoint",
                ExcelChangeAction.Modified,
                delegate(SparklineGroup d) { return d.ColorLowPoint; },
                delegate(SparklineGroup d, WorkbookColorInfo v) { d.ColorLowPoint = v; },
                null, true, WorksheetPermissions.FormatCells));

            ChangeInfo.PopulateArray(infos, ColorMarkersID, CreateChangeInfo<WorkbookColorInfo>("ColorMarkers",
                ExcelChangeAction.Modified,
                delegate(SparklineGroup d) { return d.ColorMarkers; },
                delegate(SparklineGroup d, WorkbookColorInfo v) { d.ColorMarkers = v; },
                null, true, WorksheetPermissions.FormatCells));

            ChangeInfo.PopulateArray(infos, ColorNegativeID, CreateChangeInfo<WorkbookColorInfo>("ColorNegativePoints",
                ExcelChangeAction.Modified,
                delegate(SparklineGroup d) { return d.ColorNegativePoints; },
                delegate(SparklineGroup d, WorkbookColorInfo v) { d.ColorNegativePoints = v; },
                null, true, WorksheetPermissions.FormatCells));

            ChangeInfo.PopulateArray(infos, ColorSeriesID, CreateChangeInfo<WorkbookColorInfo>("ColorSeries",
                ExcelChangeAction.Modified,
                delegate(SparklineGroup d) { return d.ColorSeries; },
                delegate(SparklineGroup d, WorkbookColorInfo v) { d.ColorSeries = v; }, 
				null, true, WorksheetPermissions.FormatCells));

            ChangeInfo.PopulateArray(infos, DateAxisID, CreateChangeInfo<bool>("DateAxis",
                ExcelChangeAction.SparklineModified,
                delegate(SparklineGroup d) { return d.DateAxis; },
                delegate(SparklineGroup d, bool v) { d.DateAxis = v; },
                null, true, WorksheetPermissions.FormatCells));

            // The getter returns the group itself and the setter ignores its value argument. All
            // the state needed to undo lives in the RegionChangeContext.
            ChangeInfo.PopulateArray(infos, DateRangeID, CreateRegionChangeInfo<SparklineGroup>("DateRange",
                ExcelChangeAction.SparklineDateRangeModified,
                delegate(RegionChangeContext d) { return d._group; },
                delegate(RegionChangeContext d, SparklineGroup v) { SparklineGroup.UndoDateRange(d, v);},
				null, true, true, WorksheetPermissions.FormatCells));

			ChangeInfo.PopulateArray(infos, DisplayBlanksAsID, CreateChangeInfo<SparklineDisplayBlanksAs>("DisplayBlanksAs",
				ExcelChangeAction.SparklineModified,
				delegate(SparklineGroup d) { return d.DisplayBlanksAs; },
				delegate(SparklineGroup d, SparklineDisplayBlanksAs v) { d.DisplayBlanksAs = v; },
				null, true, WorksheetPermissions.FormatCells));

			ChangeInfo.PopulateArray(infos, DisplayHiddenID, CreateChangeInfo<bool>("DisplayHidden",
				ExcelChangeAction.SparklineModified,
				delegate(SparklineGroup d) { return d.DisplayHidden; },
				delegate(SparklineGroup d, bool v) { d.DisplayHidden = v; },
				null, true, WorksheetPermissions.FormatCells));

			ChangeInfo.PopulateArray(infos, DisplayXAxisID, CreateChangeInfo<bool>("DisplayXAxis",
				ExcelChangeAction.SparklineModified,
				delegate(SparklineGroup d) { return d.DisplayXAxis; },
				delegate(SparklineGroup d, bool v) { d.DisplayXAxis = v; },
				null, true, WorksheetPermissions.FormatCells));

			ChangeInfo.PopulateArray(infos, FirstID, CreateChangeInfo<bool>("FirstPoint",
				ExcelChangeAction.SparklineModified,
				delegate(SparklineGroup d) { return d.FirstPoint; },
				delegate(SparklineGroup d, bool v) { d.FirstPoint = v; },
				null, true, WorksheetPermissions.FormatCells));

			ChangeInfo.PopulateArray(infos, HighID, CreateChangeInfo<bool>("HighPoint",
				ExcelChangeAction.SparklineModified,
				delegate(SparklineGroup d) { return d.HighPoint; },
				delegate(SparklineGroup d, bool v) { d.HighPoint = v; },
				null, true, WorksheetPermissions.FormatCells));

			ChangeInfo.PopulateArray(infos, LastID, CreateChangeInfo<bool>("LastPoint",
				ExcelChangeAction.SparklineModified,
				delegate(SparklineGroup d) { return d.LastPoint; },
				delegate(SparklineGroup d, bool v) { d.LastPoint = v; },
				null, true, WorksheetPermissions.FormatCells));

			ChangeInfo.PopulateArray(infos, LineWeightID, CreateChangeInfo<double>("LineWeight",
				ExcelChangeAction.SparklineModified,
				delegate(SparklineGroup d) { return d.LineWeight; },
				delegate(SparklineGroup d, double v) { d.LineWeight = v; },
				null, true, WorksheetPermissions.FormatCells));

			ChangeInfo.PopulateArray(infos, LowID, CreateChangeInfo<bool>("LowPoint",
				ExcelChangeAction.SparklineModified,
				delegate(SparklineGroup d) { return d.LowPoint; },
				delegate(SparklineGroup d, bool v) { d.LowPoint = v; },
				null, true, WorksheetPermissions.FormatCells));

			ChangeInfo.PopulateArray(infos, MarkersID, CreateChangeInfo<bool>("Markers",
				ExcelChangeAction.SparklineModified,
				delegate(SparklineGroup d) { return d.Markers; },
				delegate(SparklineGroup d, bool v) { d.Markers = v; },
				null, true, WorksheetPermissions.FormatCells));

			ChangeInfo.PopulateArray(infos, NegativeID, CreateChangeInfo<bool>("NegativePoints",
				ExcelChangeAction.SparklineModified,
				delegate(SparklineGroup d) { return d.NegativePoints; },
				delegate(SparklineGroup d, bool v) { d.NegativePoints = v; },
				null, true, WorksheetPermissions.FormatCells));

			ChangeInfo.PopulateArray(infos, RightToLeftID, CreateChangeInfo<bool>("RightToLeft",
				ExcelChangeAction.SparklineModified,
				delegate(SparklineGroup d) { return d.RightToLeft; },
				delegate(SparklineGroup d, bool v) { d.RightToLeft = v; },
				null, true, WorksheetPermissions.FormatCells));

			// A change of Type is reported with its own change action rather than the general
			// sparkline change.
			ChangeInfo.PopulateArray(infos, TypeID, CreateChangeInfo<SparklineType>("Type",
				ExcelChangeAction.SparklineTypeModified,
				delegate(SparklineGroup d) { return d.Type; },
				delegate(SparklineGroup d, SparklineType v) { d.Type = v; },
				null, true, WorksheetPermissions.FormatCells));

			ChangeInfo.PopulateArray(infos, VerticalAxisMaxID, CreateChangeInfo<double>("VerticalAxisMax",
				ExcelChangeAction.SparklineModified,
				delegate(SparklineGroup d) { return d.VerticalAxisMax; },
				delegate(SparklineGroup d, double v) { d.VerticalAxisMax = v; },
				null, true, WorksheetPermissions.FormatCells));

			ChangeInfo.PopulateArray(infos, VerticalAxisMaxTypeID, CreateChangeInfo<SparklineAxisMinMax>("VerticalAxisMaxType",
				ExcelChangeAction.SparklineModified,
				delegate(SparklineGroup d) { return d.VerticalAxisMaxType; },
				delegate(SparklineGroup d, SparklineAxisMinMax v) { d.VerticalAxisMaxType = v; },
				null, true, WorksheetPermissions.FormatCells));

			ChangeInfo.PopulateArray(infos, VerticalAxisMinID, CreateChangeInfo<double>("VerticalAxisMin",
				ExcelChangeAction.SparklineModified,
				delegate(SparklineGroup d) { return d.VerticalAxisMin; },
				delegate(SparklineGroup d, double v) { d.VerticalAxisMin = v; },
				null, true, WorksheetPermissions.FormatCells));

			ChangeInfo.PopulateArray(infos, VerticalAxisMinTypeID, CreateChangeInfo<SparklineAxisMinMax>("VerticalAxisMinType",
				ExcelChangeAction.SparklineModified,
				delegate(SparklineGroup d) { return d.VerticalAxisMinType; },
				delegate(SparklineGroup d, SparklineAxisMinMax v) { d.VerticalAxisMinType = v; },
				null, true, WorksheetPermissions.FormatCells));

            return infos;
        }

        #endregion //Nested Class:ChangeInfos

        private Worksheet _worksheet;

		private SparklineCollection _sparklines;

        private WorkbookColorInfo _colorSeries;
        private WorkbookColorInfo _colorNegativePoints;
        private WorkbookColorInfo _colorAxis;
        private WorkbookColorInfo _colorMarkers;
        private WorkbookColorInfo _colorFirstPoint;
        private WorkbookColorInfo _colorLastPoint;
        private WorkbookColorInfo _colorHighPoint;
        private WorkbookColorInfo _colorLowPoint;

        /// <summary>
        /// InvalidReference marks "no date range". DateRange returns null while the address is
        /// invalid or no worksheet is set.
        /// </summary>
        private WorksheetRegionAddress _dateRangeAddress = WorksheetRegionAddress.InvalidReference;
        private Worksheet _dateRangeWS;

        private Formula _dateRangeFormula;

		private double _verticalAxisMax;
		private double _verticalAxisMin;
		private double _lineWeight;
        private SparklineType _type;
		private SparklineDisplayBlanksAs _displayBlanksAs;
        private SparklineAxisMinMax _verticalAxisMaxType;
        private SparklineAxisMinMax _verticalAxisMinType;
		private Guid? _guid;

        private BitValues _bits;

        #endregion //members

        #region Constructor

		/// <summary>
		/// Initializes a newinstance of the <see cref="SparklineGroup"/> class.
		/// </summary>
        /// <param name="worksheet">The containing worksheet.</param>
		internal SparklineGroup(Worksheet worksheet)
		{
			_worksheet = worksheet;

            // Default series and axis colors, given as opaque ARGB values.
            _colorSeries = new WorkbookColorInfo(System.Drawing.Color.FromArgb(255, 55, 96, 146));
            _colorAxis = new WorkbookColorInfo(System.Drawing.Color.FromArgb(255, 0, 0, 0));
            // The six point and marker colors start out sharing one WorkbookColorInfo instance.
            // Each setter replaces only its own field, so changing one color leaves the others on
            // the default.
            _colorNegativePoints = _colorMarkers = _colorLowPoint = _colorLastPoint = _colorHighPoint = _colorFirstPoint = new WorkbookColorInfo(System.Drawing.Color.FromArgb(255, 208, 0, 0));
		}

		internal SparklineGroup(Worksheet worksheet, SparklineType type)
			:this(worksheet)
		{
			_type = type;
		}

		#endregion //Constructor

        #region Properties

        #region Public

        #region Color Properties

        /// <summary>
        /// Indicates the color of the axis of the sparklines in the group.
        /// </summary>
        public WorkbookColorInfo ColorAxis
        {
            get { return _colorAxis; }
            set
            {
                this.SetColorProperty(ColorAxisID, value, ref _colorAxis);
            }
        }

        /// <summary>
        /// Indicates the color of the first data point on the sparklines in the group.
        /// </summary>
        public WorkbookColorInfo ColorFirstPoint
        {
            get { return _colorFirstPoint; }
            set
            {
                this.SetColorProperty(ColorFirstID, value, ref _colorFirstPoint);
            }
        }

        /// <summary>
        /// Indicates the color applied to the max data point on the sparklines in the group.
        /// </summary>
        public WorkbookColorInfo ColorHighPoint
        {
            get { return _colorHighPoint; }
            set
            {
                this.SetColorProperty(ColorHighID, value, ref _colorHighPoint);
            }
        }

        /// <summary>
        /// Indicates the color applied to the last data point on the sparklines in the group.
        /// </summary>
        public WorkbookColorInfo ColorLastPoint
        {
            get { return _colorLastPoint; }
            set
            {
                this.SetColorProperty(ColorLastID, value, ref _colorLastPoint);
            }
        }

        /// <summary>
        /// Indicates the color applied to the min data point on the sparklines in the group.
        /// </summary>
        public WorkbookColorInfo ColorLowPoint
        {
            get { return _colorLowPoint; }
            set
            {
                this.SetColorProperty(ColorLowID, value, ref _colorLowPoint);
            }
        }

        /// <summary>
        /// Indicates the color to apply to the data point markers on the sparklines contained by the group.
        /// </summary>
        public WorkbookColorInfo ColorMarkers
        {
            get { return _colorMarkers; }
            set
            {
                this.SetColorProperty(ColorMarkersID, value, ref _colorMarkers);
            }
        }

        /// <summary>
        /// Indicates the color of the negative points of all sparklines in the group.
        /// </summary>
        public WorkbookColorInfo ColorNegativePoints
        {
            get { return _colorNegativePoints; }
            set
            {
                this.SetColorProperty(ColorNegativeID, value, ref _colorNegativePoints);
            }
        }

		/// <summary>
		/// Indicates the color applied to all the data points of all sparklines in the group.
		/// </summary>
		public WorkbookColorInfo ColorSeries
        {
			get { return _colorSeries; }
			set
            {
                this.SetColorProperty(ColorSeriesID, value, ref _colorSeries);
            }
        }

        #endregion //Color Properties

		/// <summary>
		/// Gets/sets if the sparklines in the group contain a date axis.
		/// </summary>
		public bool DateAxis
		{
			get { return this.GetBit(BitValues.DateAxis); }
			set { this.SetBooleanProperty(DateAxisID, BitValues.DateAxis, value); }
		}

		#region DateRange

		/// <summary>
		/// Gets the range of cells which represent the horizontal axis.
		/// </summary>
		public WorksheetRegion DateRange
		{
			get
			{
				// The region is fetched from the worksheet's cache on each read, rather than being
				// stored. Only the worksheet and the address are kept.
				return _dateRangeWS != null && _dateRangeAddress.IsValid
					? _dateRangeWS.GetCachedRegion(_dateRangeAddress)
					: null;
			}
		}

		/// <summary>
		/// Gets the range of cells which represent the horizontal axis.
		/// </summary>
		public Formula DateRangeFormula
		{
			// This is read-only. Changes go through SetDateRange, ResetDateRange or
			// InitializeDateRegion, so that the formula, worksheet and address are updated
			// together.
			get { return _dateRangeFormula; }
		}

		/// <summary>
		/// Sets the range of cells which represent the horizontal axis.
		/// </summary>
		/// <param name="dateRange">The value to set as the horizontal axis.</param>
		/// <param name="cellReferenceMode">The cell reference mode used by the dateRange string.</param>
		public void SetDateRange(string dateRange, CellReferenceMode? cellReferenceMode = null)
		{
			// Without an explicit mode, the workbook's current reference mode is used. An undo
			// entry is recorded only after OnInitialized has run.
			this.SetDateRangeHelper(dateRange, cellReferenceMode ?? this.Workbook.CellReferenceMode, this.IsInitialized);
		}

		private void SetDateRangeHelper(string dateRange, CellReferenceMode cellReferenceMode, bool createUndoUnit)
		{
			// Relative references in the text are resolved against the top-left cell of the first
			// sparkline. With an empty collection the anchor is row 0, column 0, so the same text
			// can resolve to different cells before and after sparklines are added.
			int anchorRowIndex      = 0;
			short anchorColumnIndex = 0;
			if (this.Sparklines.Count > 0)
			{
				anchorRowIndex    = this.Sparklines[0].Location.FirstRow;
				anchorColumnIndex = this.Sparklines[0].Location.FirstColumnInternal;
			}

			Formula newDateRangeFormula    = null;
			WorksheetRegion newDateRange   = null;
			Worksheet newDateRangeWorksheet = null;

			// A null or empty string leaves all three values null. The range is then cleared,
			// unless it is already cleared, in which case the reference check below returns early.
			if (!string.IsNullOrEmpty(dateRange))
			{
				List<Tuple<Worksheet, WorksheetRegionAddress, string>> referencedRegions =
					new List<Tuple<Worksheet, WorksheetRegionAddress, string>>();

				Formula tempDateRange = Utilities.ParseRegionAddressAsFormula(dateRange,
					this.Worksheet,
					anchorRowIndex, anchorColumnIndex,
					cellReferenceMode,
					"dateRange", "LE_InvalidRegion", referencedRegions, null, FormulaType.Formula);

				// The date range must name at most one region. Text that fails to parse, or that
				// refers to two or more areas, is rejected.
				if (tempDateRange == null || referencedRegions.Count > 1)
				{
					throw new ArgumentException(Utilities.GetString("LE_InvalidRegion"), "dateRange");
				}

				// Text that parses but names no region leaves the current date range unchanged,
				// and no undo entry is recorded.
				if (referencedRegions.Count == 0)
					return;

				newDateRangeFormula   = tempDateRange;
				newDateRangeWorksheet = referencedRegions[0].Item1;
				// A reference whose worksheet could not be resolved still keeps the formula, but
				// DateRange then reads as null.
				newDateRange = newDateRangeWorksheet != null
					? newDateRangeWorksheet.GetCachedRegion(referencedRegions[0].Item2)
					: null;
			}

			// If the formula is the same as what we have, there is no need for new undo actions.
			if (object.ReferenceEquals(newDateRangeFormula, _dateRangeFormula))
				return;

			// This path changes the fields without recording undo. It is used while loading or
			// resetting, and by undo when redo is not supported. It still raises DateRange so
			// listeners see the new range.
			if (createUndoUnit == false)
			{
				_dateRangeWS = newDateRange != null ? newDateRange.Worksheet : null;
				_dateRangeAddress = newDateRange != null ? newDateRange.Address : WorksheetRegionAddress.InvalidReference;

				_dateRangeFormula = newDateRangeFormula;
				RaisePropertyChangedNotification("DateRange");
				return;
			}

			// The context must be built here, before the fields below are overwritten, so that it
			// holds the old formula text.
			ChangeInfo changeInfo = _ChangeInfos[DateRangeID];
			RegionChangeContext context = new RegionChangeContext(this, true);
			// A null undo state means there is nothing to close with OnAfterChange. The change
			// itself is still applied.
			object changeUndoState = changeInfo.OnBeforeChange(_worksheet.Workbook, _worksheet, changeInfo.Name);

			_dateRangeWS = newDateRange != null ? newDateRange.Worksheet : null;
			_dateRangeAddress = newDateRange != null ? newDateRange.Address : WorksheetRegionAddress.InvalidReference;

			_dateRangeFormula = newDateRangeFormula;

			changeInfo.OnChangeProcessed<RegionChangeContext, SparklineGroup>(context, this, null);

			if (changeUndoState != null)
				changeInfo.OnAfterChange(_worksheet.Workbook, changeUndoState);
		}

		#endregion //DateRange

		/// <summary>
		/// Indicates how null values are treated by sparklines {DateAxis}.
		/// </summary>
		public SparklineDisplayBlanksAs DisplayBlanksAs
        { 
	        get { return _displayBlanksAs; }
	        set
			{
                // The enum is validated only when the value differs. Setting the current value is
                // a no-op even during loading.
                if (value != _displayBlanksAs)
				{
                    Utilities.VerifyEnumValue(value);
                    
                    if (IsInitialized)
					{
	                    _ChangeInfos[DisplayBlanksAsID].UpdateField<SparklineGroup, SparklineDisplayBlanksAs>(this, ref _displayBlanksAs, value, false);
				    }
				    else
					{
						_displayBlanksAs = value;
				        
                        if (IsInitialized)
				        {
					        RaisePropertyChangedNotification("DisplayBlanksAs");
                        }
				    }
			    }
		    }
        }

		/// <summary>
		/// Gets/sets if the hidden cells are to be included in the sparkline
		/// </summary>
		public bool DisplayHidden
		{
			get { return this.GetBit(BitValues.DisplayHidden); }
			set { this.SetBooleanProperty(DisplayHiddenID, BitValues.DisplayHidden, value); }
		}

		/// <summary>
		/// Gets/sets if the x axis should be bisplayed for the sparklines in the group.
		/// </summary>
		public bool DisplayXAxis
		{
			get { return this.GetBit(BitValues.DisplayXAxis); }
			set { this.SetBooleanProperty(DisplayXAxisID, BitValues.DisplayXAxis, value); }
		}

		/// <summary>
		/// Gets/sets if the first data point of the sparklines in the group should be rendered differently than the others.
		/// </summary>
		public bool FirstPoint
		{
			get { return this.GetBit(BitValues.FirstPoint); }
			set { this.SetBooleanProperty(FirstID, BitValues.FirstPoint, value); }
		}

		/// <summary>
		/// Gets the <see cref="Guid"/> which uniquely identifies this sparklinegroup
		/// </summary>
		public Guid? Guid
		{
			// This identifier is null until something internal assigns it. Nothing in this class
			// generates one.
			get { return _guid; }
			internal set { _guid = value; }
		}

		/// <summary>
		/// Gets/sets if the markers are to be displayed for the data points of the sparklines in the group.
		/// </summary>
		public bool Markers
		{
			get { return this.GetBit(BitValues.Markers); }
			set { this.SetBooleanProperty(MarkersID, BitValues.Markers, value); }
		}

		/// <summary>
		/// Gets/sets if the maximum data point of the sparklines in the group should be rendered differently than the others.
		/// </summary>
		public bool HighPoint
		{
			get { return this.GetBit(BitValues.HighPoint); }
			set { this.SetBooleanProperty(HighID, BitValues.HighPoint, value); }
		}

		/// <summary>
		/// Gets/sets if the last data point of the sparklines in the group should be rendered differently than the others.
		/// </summary>
		public bool LastPoint
		{
			get { return this.GetBit(BitValues.LastPoint); }
			set { this.SetBooleanProperty(LastID, BitValues.LastPoint, value); }
		}

		/// <summary>
		/// Gets/sets the width of the lines of the sparklines in the group in points.
		/// </summary>
		public double LineWeight
		{
			get { return _lineWeight; }
	        set
			{
                if (value != _lineWeight)
				{
                    // Line weight must lie between 0 and 1584 inclusive. For example, 0 and 1584
                    // are accepted, while -0.5 and 1584.25 throw. NaN compares unequal to
                    // everything, so it passes both checks and the inequality test above.
                    if (value < 0 || value > 1584)
					{
                        throw new ArgumentOutOfRangeException("LineWeight", Utilities.GetString("LE_InvalidLineWeight"));
				    }
				    
                    if (IsInitialized)
					{
	                    _ChangeInfos[LineWeightID].UpdateField<SparklineGroup, double>(this, ref _lineWeight, value, false);
				    }
				    else
					{
						_lineWeight = value;
				        
                        if (IsInitialized)
				        {
					        RaisePropertyChangedNotification("LineWeight");
                        }
				    }
			    }
		    }
        }
		/// <summary>
		/// Gets/sets if the minimum data point of the sparklines in the group should be rendered differently than the others.
		/// </summary>
		public bool LowPoint
		{
			get { return this.GetBit(BitValues.LowPoint); }
			set { this.SetBooleanProperty(LowID, BitValues.LowPoint, value); }
		}

		/// <summary>
		/// Gets/sets if the any negative data point points of the sparklines in the group should be rendered differently than the others.
		/// </summary>
		public bool NegativePoints
		{
			get { return this.GetBit(BitValues.NegativePoints); }
			set { this.SetBooleanProperty(NegativeID, BitValues.NegativePoints, value); }
		}

		/// <summary>
		/// Gets/sets if the sparklines in the group should be displayed right to left.
		/// </summary>
		public bool RightToLeft
		{
			get { return this.GetBit(BitValues.RightToLeft); }
			set { this.SetBooleanProperty(RightToLeftID, BitValues.RightToLeft, value); }
		}

		/// <summary>
		/// Returns the <see cref="SparklineCollection"/> associated with this group.
		/// </summary>
		public SparklineCollection Sparklines
		{
			get
			{
				// The collection is created lazily on first access. Reading Count, as
				// SetDateRangeHelper does, is enough to create it.
				if (_sparklines == null)
				{
					_sparklines = new SparklineCollection(this);
				}

				return _sparklines;
			}
		}

		/// <summary>
		/// Gets/sets the type of sparklines contained by the group instance;
		/// </summary>
        /// <remarks>
        /// <para class="body">
        /// Every SparklineGroup has a type defined by the SparklineType enumeration. This indicates
        /// how the Sparkline should should be displayed
        /// </para>
        /// </remarks>
		public SparklineType Type
        {
            get { return _type; }
            set
            {
                if (value != _type)
                {
                    // Undefined SparklineType values are rejected before any state changes.
                    Utilities.VerifyEnumValue(value);

                    if (IsInitialized)
                    {
                        _ChangeInfos[TypeID].UpdateField<SparklineGroup, SparklineType>(this, ref _type, value, false);
                    }
                    else
                    {
                        _type = value;

                        if (IsInitialized)
                        {
                            RaisePropertyChangedNotification("Type");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the end value of the vertical axis of the Sparklines contained by the group instance;
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// If The VerticalAxisMaxType is fixed, then this property will indicate the fixed end value
        /// of the vertical axis.
        /// </para>
        /// </remarks>
        public double VerticalAxisMax
		{
			get { return _verticalAxisMax; }
	        set
			{
                // No range check is made here, unlike LineWeight. Nothing in this setter enforces
                // that the minimum stays below the maximum.
                if (value != _verticalAxisMax)
				{
                    if (IsInitialized)
					{
	                    _ChangeInfos[VerticalAxisMaxID].UpdateField<SparklineGroup, double>(this, ref _verticalAxisMax, value, false);
				    }
				    else
					{
						_verticalAxisMax = value;
				        
	                    if (IsInitialized)
				        {
					        RaisePropertyChangedNotification("VerticalAxisMax");
                        }
				    }
			    }
		    }
        }

        /// <summary>
        /// Gets/sets if fixed, an indication of how to the max value of the vertical axis of the Sparklines contained by the
        /// group instance is determined.;
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This property looks at the data points of the sparklines contained by the group instance and
        /// indicates how to determine the end value of the vertical axis. When set
        /// to a fixed start value, the <see cref="VerticalAxisMax"/> property will indicate how the max value is
        /// determined.
        /// </para>
        /// </remarks>
        public SparklineAxisMinMax VerticalAxisMaxType
		{
			get { return _verticalAxisMaxType; }
	        set
			{
                if (value != _verticalAxisMaxType)
				{
                    // Validated as a defined SparklineAxisMinMax before it is stored or recorded.
                    Utilities.VerifyEnumValue(value);
                    
                    if (IsInitialized)
					{
	                    _ChangeInfos[VerticalAxisMaxTypeID].UpdateField<SparklineGroup, SparklineAxisMinMax>(this, ref _verticalAxisMaxType, value, false);
				    }
				    else
					{
						_verticalAxisMaxType = value;
				        
	                    if (IsInitialized)
				        {
					        RaisePropertyChangedNotification("VerticalAxisMaxType");
                        }
				    }
			    }
		    }
        }
		/// <summary>
		/// Gets/sets the start value of the vertical axis of the Sparklines contained by the group instance;
		/// </summary>
        /// <remarks>
        /// <para class="body">
        /// If the <see cref="VerticalAxisMinType"/> is fixed, then this property will indicate the fixed start value
        /// of the vertical axis.
        /// </para>
        /// </remarks>
        public double VerticalAxisMin
        {
            get { return _verticalAxisMin; }
            set
            {
                // Like VerticalAxisMax, this does not check the value against the current maximum.
                if (value != _verticalAxisMin)
                {
                    if (IsInitialized)
                    {
                        _ChangeInfos[VerticalAxisMinID].UpdateField<SparklineGroup, double>(this, ref _verticalAxisMin, value, false);
                    }
                    else
                    {
                        _verticalAxisMin = value;
                        
                        if (IsInitialized)
                        {
                            RaisePropertyChangedNotification("VerticalAxisMin");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets if fixed, an indication of how to determine the start value of the vertical axis of the Sparklines contained by the
        /// group instance;
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This property looks at the data points of the Sparklines contained by the group instance and
        /// indicates how to determine the start value of the vertical axis. When set
        /// to a fixed start value, the VerticalAxisMin property will indicate how the start value is
        /// determined.
        /// </para>
        /// </remarks>
        public SparklineAxisMinMax VerticalAxisMinType
		{
			get { return _verticalAxisMinType; }
	        set
			{
                if (value != _verticalAxisMinType)
				{
                    // Same validation as VerticalAxisMaxType. Only the start-value field is
                    // changed.
                    Utilities.VerifyEnumValue(value);
                    
                    if (IsInitialized)
					{
	                    _ChangeInfos[VerticalAxisMinTypeID].UpdateField<SparklineGroup, SparklineAxisMinMax>(this, ref _verticalAxisMinType, value, false);
				    }
				    else
					{
						_verticalAxisMinType = value;
				        
	                    if (IsInitialized)
				        {
					        RaisePropertyChangedNotification("VerticalAxisMinType");
                        }
				    }
			    }
		    }
        }

        /// <summary>
		/// Gets the <see cref="Worksheet"/> associated with this group.
		/// </summary>
		public Worksheet Worksheet
		{
			get { return _worksheet; }
		}

		/// <summary>
		/// Gets the <see cref="Workbook"/> associated with this group.
		/// </summary>
		public Workbook Workbook
		{
			get
			{
				// A group with no worksheet has no workbook. Callers such as SetDateRange
				// dereference the result without checking it.
				if (_worksheet == null)
					return null;

				return _worksheet.Workbook;
			}
		}

        #endregion //Public

        #region Internal

		internal WorksheetRegionAddress DateRangeAddress
		{
			get { return _dateRangeAddress; }
		}

		internal Worksheet DateRangeWorksheet
		{
			get { return _dateRangeWS; }
		}

		internal bool IsInitialized
		{
			get { return this.GetBit(BitValues.Isinitialized); }
		}

		internal bool IsRemovedFromColection
		{
			get { return this.GetBit(BitValues.IsRemovedFromColection); }
        }
        #endregion //Internal
        #endregion //Properties

        #region Methods

        #region Internal

		/// <summary>
		/// A non-null region updates the worksheet and address but keeps any existing formula. Only
		/// a null region clears the formula as well.
		/// </summary>
		internal void InitializeDateRegion(WorksheetRegion region)
		{
			_dateRangeWS = region != null ? region.Worksheet : null;
			_dateRangeAddress = region != null ? region.Address : WorksheetRegionAddress.InvalidReference;

			if (region == null)
				_dateRangeFormula = null;
		}

		/// <summary>
		/// Until this runs, every setter writes its field directly, with no undo entry and no
		/// PropertyChanged event. After it runs, changes go through the ChangeInfo table.
		/// </summary>
		internal void OnInitialized()
		{
			this.SetBit(BitValues.Isinitialized, true);
		}

		internal void NotifyWorkbookOnSparklineChanged()
		{
		}

		/// <summary>
		/// Replaces the address first. An empty formula then clears only the formula, and the
		/// already assigned address is left in place. A non-empty formula is re-parsed as A1
		/// without recording undo, and the worksheet, address and formula are rebuilt from it.
		/// </summary>
		internal void ResetDateRange(string formula, WorksheetRegionAddress newAddress)
		{
			_dateRangeAddress = newAddress;

			if (string.IsNullOrEmpty(formula))
			{
				_dateRangeFormula = null;
				return;
			}

			this.SetDateRangeHelper(formula, CellReferenceMode.A1, false);
		}

        #region RaisePropertyChangedNotification

	    internal void RaisePropertyChangedNotification(string propname)
	    {
		    // The event is raised only when there are subscribers. The property name passed in is
		    // forwarded unchanged.
		    if (this.PropertyChanged != null)
			    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propname));
	    }

	    #endregion //RaisePropertyChangedNotification

		#endregion //Internal

        #region Private

        #region GetBit
        private bool GetBit(BitValues val)
        {
            // This is true only when every bit in val is set. Passing a combination of flags tests
            // for all of them together.
            return ((short)_bits & (short)val) == (short)val;
        }
        #endregion //GetBit

        #region SetBit
        private void SetBit(BitValues bit, bool val)
        {
            // Bits are cleared by masking in short arithmetic, because ~ on the enum's underlying
            // value yields an int.
            if (val)
                _bits |= bit;
            else
                _bits = (BitValues)(short)((short)_bits & ~(short)bit);
        }
        #endregion //SetBit

		#region SetBooleanProperty
		
		/// <summary>
		/// An equal value returns before anything is recorded. Before initialization, the bit is
		/// set with no undo entry and no event.
		/// </summary>
		private void SetBooleanProperty(int propId, BitValues propBit, bool value) 
		{
			bool oldValue = this.GetBit(propBit);
			if (oldValue == value) 
            {
                return;
			}

			if (!this.IsInitialized)
			{
				this.SetBit(propBit, value);
				return;
			}

			// UpdateField is given a local copy because a flag inside the bit field cannot be
			// passed by ref. It records the old and new value for undo and for listeners, but the
			// flag itself only changes on the next line. Removing SetBit would leave the property
			// unchanged even though an undo entry exists.
			_ChangeInfos[propId].UpdateField<SparklineGroup, bool>(this, ref oldValue, value, false);
			this.SetBit(propBit, value);
		}
		#endregion //SetBooleanProperty
		
        #region SetColorProperty

        /// <summary>
        /// The color setters share this helper. Equality is checked first, so assigning an equal
        /// color, even null when the current color is null, returns before the validation below.
        /// </summary>
        private void SetColorProperty(int propId, WorkbookColorInfo newColor, ref WorkbookColorInfo existingColor)
        {
            if (existingColor == newColor)
                return; // no change

            // Null is rejected, and automatic colors are rejected as well. Every sparkline color
            // must be an explicit color.
            Infragistics.Documents.Core.Utilities.VerifyNotNull(newColor, "color");
            if (newColor.IsAutomatic)
            {
                throw new ArgumentException(Utilities.GetString("LE_AutoColorNotAllowed"));
            }

            // Before initialization the field is assigned directly with no notification.
            // Afterwards UpdateField writes the field through the ref and records the change.
            if (!IsInitialized)
                existingColor = newColor;
            else
                _ChangeInfos[propId].UpdateField<SparklineGroup, WorkbookColorInfo>(this, ref existingColor, newColor, false);
        }

        #endregion //SetColorProperty

		#region UndoDateRange

		/// <summary>
		/// Undo re-parses the saved A1 text rather than restoring the old fields directly. This
		/// rebuilds the formula, worksheet and address together. A null saved text clears the date
		/// range.
		/// </summary>
		private static void UndoDateRange(RegionChangeContext context, SparklineGroup oldgroup)
		{
			context._group.SetDateRangeHelper(context._oldDateRange, CellReferenceMode.A1, context._supportsRedo);
		}

		#endregion // UndoDateRange
		#endregion //Private

        #endregion //Methods

        #region IChangeInfoContext Members

	    object IChangeInfoContext.Source
	    {
		    get { return this; }
	    }

	    #endregion

        #region ISheetProvider Members

	    /// <summary>
	    /// Explicit implementation returning the owning worksheet, typed as Sheet.
	    /// </summary>
	    Sheet ISheetProvider.Sheet
	    {
		    get { return this.Worksheet; }
	    }

	    #endregion

        #region INotifyPropertyChanged Members

		/// <summary>
		/// Occurs after a property value is changed.
		/// </summary>
	public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


	#endregion

        #region IRaisePropChangeEvent Members

	    /// <summary>
	    /// Lets the change infrastructure raise PropertyChanged on this group by name after it
	    /// applies a value.
	    /// </summary>
	    void IRaisePropChangeEvent.RaisePropertyChanged(string property)
	    {
		    this.RaisePropertyChangedNotification(property);
	    }

	    #endregion
	}
		
}
