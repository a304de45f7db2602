using Infragistics.Documents.Excel.Sorting;
using System.Globalization;
using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Documents.Excel;
namespace Infragistics.Documents.Excel.Filtering
{
	/// <summary>
	/// Represents settings and autofilters set on a worksheet.
	/// </summary>
	public class WorksheetFilterSettings : ISortSettingsOwner, IWorkbookProvider, IWorksheetProvider, IChangeInfoContext, ISheetProvider
	{
		#region Nested Data Structures

		internal struct AddFilterChangeInfo : IChangeInfoContext, IWorkbookProvider, ISheetProvider
		{
			private Worksheet _worksheet;

			internal readonly int _relativeColumnIndex;

			internal readonly WorksheetRegionAddress _filterAreaRegionAddress;

			internal AddFilterChangeInfo(WorksheetColumnFilter columnFilter)
			{
				this._worksheet = columnFilter.Worksheet;
				this._relativeColumnIndex = columnFilter.RelativeColumnIndex;
				this._filterAreaRegionAddress = this._worksheet.FilterSettings.RegionAddress;
			}

			public Workbook Workbook
			{
				get
				{
					return this._worksheet.Workbook;
				}
			}
			public Sheet Sheet
			{
				get
				{
					return this._worksheet;
				}
			}
			public object Source
			{
				get
				{
					return this._worksheet.FilterSettings;
				}
			}
		}

		internal struct RemoveFilterChangeInfo : IChangeInfoContext, IWorkbookProvider, ISheetProvider
		{
			private Worksheet _worksheet;

			internal Filter _filter;

			internal readonly short _overallColumnIndex;

			internal readonly WorksheetRegionAddress _filterAreaRegionAddress;

			internal RemoveFilterChangeInfo(WorksheetColumnFilter columnFilter)
			{
				this._worksheet = columnFilter.Worksheet;
				this._filter = columnFilter.Filter;
				this._overallColumnIndex = columnFilter.ColumnIndex;
				this._filterAreaRegionAddress = this._worksheet.FilterSettings.RegionAddress;
			}

			public Workbook Workbook
			{
				get
				{
					return this._worksheet.Workbook;
				}
			}
			public Sheet Sheet
			{
				get
				{
					return this._worksheet;
				}
			}
			public object Source
			{
				get
				{
					return this._worksheet.FilterSettings;
				}
			}
		}

		private enum WorksheetFilterFlags : byte
		{
			RefilterRequired = 1,
		}

		#endregion  // Nested Data Structures

		#region Constants

		private const int AddFilterID = 0x00;
		private const int RegionID = 1;
		private const int RegionSnapshotID = 2;
		private const int RemoveFilterID = 3;
		private const int NextID = 4;

		private static readonly ChangeInfo[] _ChangeInfos = WorksheetFilterSettings.CreateChangeInfos();

		#endregion  // Constants

		#region Member Variables

		private List<WorksheetFilterSettings.AddFilterChangeInfo> _pendingUndoFilterAdds;
		private List<WorksheetFilterSettings.RemoveFilterChangeInfo> _pendingUndoFilterRemoves;
		private WorksheetRegionAddress? _regionAddressSnaphot;
		private WorksheetRegionAddress? _regionAddressSnaphotBegin;
		private bool _isSnapshottingRegion;
		private Worksheet _owner;
		private WorksheetRegionAddress? _regionAddress;
		private SortedList<WorksheetColumnFilter, WorksheetColumnFilter> _filters;
		private int _suspendFilteringCount;
		private WorksheetFilterSettings.WorksheetFilterFlags _flags;

		private RelativeIndexSortSettings _sortSettings;

		private bool _isUpdatingNamedReference;
		private bool _isSynchronizingFromNamedReference;

		#endregion  // Member Variables

		#region Constructor

		internal WorksheetFilterSettings(Worksheet owner)
		{
			this._owner = owner;
		}

		#endregion  // Constructor

		#region Properties

		#region Region

		/// <summary>
		/// Gets a value indicating the worksheet region currently used to filter data.
		/// </summary>
		/// <value>Worksheet region for field headers and fields.</value>
		public WorksheetRegion Region
		{
			get
			{
				if (false == this._regionAddress.HasValue)
					return null;

				return this._owner.GetCachedRegion(this._regionAddress.Value);
			}
		}

		#endregion  // Region

		#region SortAndFilterAreaRegion

        /// <summary>
		/// Returns a <see cref="WorksheetRegion"/> that identifies comprised of all cells in a worksheet to which sorting and filtering is currently applied.
		/// </summary>
		/// <remarks><para class="body">
		/// The <see cref="SortAndFilterAreaRegion"/> property returns a <see cref="WorksheetRegion"/>&#160;that identifies
		/// the area of the worksheet to which sorting and filtering is currently applied, excluding the header row.
		/// </para></remarks>
		public WorksheetRegion SortAndFilterAreaRegion
		{
			get
			{
                // The header row is excluded, so a region of height 1 has no sort or filter area.
                if (this._regionAddress.HasValue == false || this._regionAddress.Value.Height < 2)
                    return null;

                return this._owner.GetCachedRegion(this._regionAddress.Value.WithFirstRowIndex(this._regionAddress.Value.FirstRowIndex + 1));
			}
		}

		#endregion  // SortAndFilterAreaRegion

		#region SortSettings

		/// <summary>
		/// Returns an object that represents settings related to sorting data based on a range of cells on a worksheet.
		/// </summary>
        /// <returns>
        /// A <see cref="Infragistics.Documents.Excel.Sorting.RelativeIndexSortSettings"/>&#160;object that represents
        /// the settings related to sorting data within the sort and filter area of the worksheet.
        /// </returns>
		public Infragistics.Documents.Excel.Sorting.RelativeIndexSortSettings SortSettings
		{
			get
			{
                // Sort conditions are checked to lie within the current region, not just the data
                // rows.
                if (this._sortSettings == null)
                    this._sortSettings = new Infragistics.Documents.Excel.Sorting.RelativeIndexSortSettings(this, (item) =>
                        {
                            item.ValidateInRegion(this.Region, WorksheetSortType.Rows);
                        });

                return this._sortSettings;
			}
		}

		#endregion  // SortSettings

		#region FiltersCount

		internal int FiltersCount
		{
			get
			{
				if (this._filters != null)
					return this._filters.Count;

				return 0;
			}
		}

		#endregion  // FiltersCount

		#region Filters

		private SortedList<WorksheetColumnFilter, WorksheetColumnFilter> Filters
		{
			get
			{
				if (this._filters == null)
					this._filters = new SortedList<WorksheetColumnFilter, WorksheetColumnFilter>();
				return this._filters;
			}
		}
		#endregion  // Filters

		#region RegionAddress

		private WorksheetRegionAddress RegionAddress
		{
			get
			{
				if (!this._regionAddress.HasValue)
					return WorksheetRegionAddress.InvalidReference;

				return this._regionAddress.Value;
			}
			set
			{
				// Clearing a region that is already unset is a no-op, as is setting the same
				// address again. Neither records an undo unit.
				if (!value.IsValid && !this._regionAddress.HasValue)
					return;

				if (this._regionAddress.HasValue && this._regionAddress.Value == value)
					return;

                // reset this to false in case this is called when this is set, even if the snapshot code path wasn't invoked
                this._isSnapshottingRegion = false;
                this._regionAddressSnaphot = null;

                // Going through the change info makes the region change undoable. The change info
                // calls SetRegionAddressCore to store the value.
                _ChangeInfos[WorksheetFilterSettings.RegionID].UpdateProperty(this, value);
			}
		}

		/// <summary>
		/// Undo/redo setter for the region. An invalid address clears the region. It also replays
		/// filter undos that were deferred because the region differed when they were recorded.
		/// </summary>
		private void SetRegionAddressCore(WorksheetRegionAddress value)
		{
			if (!value.IsValid)
				this._regionAddress = null;
			else
				this._regionAddress = value; 

			// With no queued undos, only the hidden filter named reference needs refreshing. Its
			// notifications are suppressed while the region is being set from that same reference.
			if (this._pendingUndoFilterAdds == null &&
				this._pendingUndoFilterRemoves == null)
			{
				this.UpdateFilterAreaNamedReference(this._isSynchronizingFromNamedReference);
				return;
			}

			// We need to defer applying the undos until after the add/remove is actually
			// processed and the region/regionaddresssnapshot are set.
			this.SuspendFiltering();
			try
			{
				if (null != this._pendingUndoFilterRemoves)
				{
					// clear it out just in case ClearFilter calls back
					var list = this._pendingUndoFilterRemoves; this._pendingUndoFilterRemoves = null;
					foreach (var context in list)
					{
						// A queued undo is replayed only when the region it recorded matches the
						// new region. Contexts for other regions are dropped.
						if (context._filterAreaRegionAddress == value)
							WorksheetFilterSettings.UndoRemoveFilter(context, context._overallColumnIndex);
					}

					// and also clear it out now to avoid unexpected issues
					this._pendingUndoFilterRemoves = null;
					this._pendingUndoFilterAdds = null;
				}
				
				if (null != this._pendingUndoFilterAdds)
				{
					// clear it out just in case ClearFilter calls back
					var list = this._pendingUndoFilterAdds; this._pendingUndoFilterAdds = null;
					foreach (var context in list)
					{
						if (context._filterAreaRegionAddress == value)
							WorksheetFilterSettings.UndoAddFilter(context, context._relativeColumnIndex);

						this._pendingUndoFilterAdds = null;
					}
				}
			}
			finally
			{
				this.ResumeFiltering();
				this.UpdateFilterAreaNamedReference(this._isSynchronizingFromNamedReference);
			}
		}

		#endregion  // RegionAddress

		#region RegionAddressSnapshot

		private WorksheetRegionAddress RegionAddressSnapshot
		{
			get
			{
				if (!this._regionAddressSnaphot.HasValue)
					return WorksheetRegionAddress.InvalidReference;

				return this._regionAddressSnaphot.Value;
			}
			set
			{
				_ChangeInfos[WorksheetFilterSettings.RegionSnapshotID].UpdateProperty(this, value);
			}
		}

		private void SetRegionAddressSnapshotCore(WorksheetRegionAddress value)
		{
			if (!value.IsValid)
				this._regionAddressSnaphot = null;
			else
				this._regionAddressSnaphot = value;
		}

		#endregion  // RegionAddressSnapshot

		#endregion  // Properties

		#region Methods

        #region Public Methods

        #region ApplyAverageFilter

        #region Int32, AverageFilterType

        /// <summary>
        /// Exceeds/Is Less Than between average
        /// </summary>
        public AverageFilter ApplyAverageFilter(int relativeColumnIndex, AverageFilterType type)
        {
            this.ValidateRelativeColumnIndex(relativeColumnIndex);

            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter(this._owner, relativeColumnIndex);

            AverageFilter avgFilter = new AverageFilter(columnFilter, type);

            this.ApplyColumnFilter(columnFilter, avgFilter);
            return avgFilter;
        }

        #endregion // Int32, AverageFilterType

        #endregion // ApplyAverageFilter

        #region ApplyCustomFilter
        /// <summary>
        /// Filters data based on custom filter conditions.
        /// </summary>
        /// <param name="relativeColumnIndex">Index of the column to which to apply the custom filter.</param>
        /// <param name="condition">CustomFilterCondition object specifying the condition to use to filter the data</param>
        /// <returns>A <see cref="CustomFilter"/> object.</returns>
		public CustomFilter ApplyCustomFilter(int relativeColumnIndex, CustomFilterCondition condition)
		{
			return this.ApplyCustomFilter(relativeColumnIndex, condition, null, ConditionalOperator.And);
		}

        /// <summary>
        /// Filters data based on custom filter conditions.
        /// </summary>
        /// <param name="relativeColumnIndex">Index of the column to which to apply the custom filter.</param>
        /// <param name="condition1">First condition to use to filter the data.</param>
        /// <param name="condition2">Second condition to use to filter the data.</param>
        /// <param name="conditionalOperator"><see cref="ConditionalOperator"/>&#160;indicating which logical operator (And/Or) to use to combine the two filters.</param>
        /// <returns>A <see cref="CustomFilter"/> object.</returns>
        public CustomFilter ApplyCustomFilter(int relativeColumnIndex, CustomFilterCondition condition1, CustomFilterCondition condition2, ConditionalOperator conditionalOperator)
        {
            this.ValidateRelativeColumnIndex(relativeColumnIndex);

            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter(this._owner, relativeColumnIndex);

            CustomFilter customFilter = new CustomFilter(columnFilter, condition1, condition2, conditionalOperator); ;

            this.ApplyColumnFilter(columnFilter, customFilter);
            return customFilter;
        }

        #endregion // ApplyCustomFilter

        #region ApplyDatePeriodFilter

        #region Int32, DatePeriodFilterType, System.Int32

        /// <summary>
        /// Date Equals
        /// </summary>
        public DatePeriodFilter ApplyDatePeriodFilter(int relativeColumnIndex, DatePeriodFilterType type, int value)
        {
            this.ValidateRelativeColumnIndex(relativeColumnIndex);
            
            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter(this._owner, relativeColumnIndex);            

            DatePeriodFilter datePerFilter = new DatePeriodFilter(columnFilter, type, value);

            this.ApplyColumnFilter(columnFilter, datePerFilter);
            return datePerFilter;
        }

        #endregion // Int32, DatePeriodFilterType, System.Int32

        #endregion // ApplyDatePeriodFilter

        #region ApplyFillFilter

        #region Int32, Infragistics.Documents.Excel.CellFill

        /// <summary>
        /// Cell Fill
        /// </summary>
        public FillFilter ApplyFillFilter(int relativeColumnIndex, Infragistics.Documents.Excel.CellFill fill)
        {
            this.ValidateRelativeColumnIndex(relativeColumnIndex);

            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter(this._owner, relativeColumnIndex);

            FillFilter fillFilter = new FillFilter(columnFilter, fill);
            
            this.ApplyColumnFilter(columnFilter, fillFilter);
            return fillFilter;
        }

        #endregion // Int32, Infragistics.Documents.Excel.CellFill

        #endregion // ApplyFillFilter

        #region ApplyFixedValuesFilter

        #region Int32, Boolean, params System.String[]
        /// <summary>
        /// Filters data based on a collection of string display values.
        /// </summary>
        /// <param name="relativeColumnIndex">Index of the column to which to apply the custom filter.</param>
        /// <param name="includeBlanks">Indicates whether blank values will be included or not.</param>
        /// <param name="displayValues">A collection of <see cref="string"/>&#160;values based on which data in the current column will be filtered.</param>
        /// <returns>An instance of <see cref="FixedValuesFilter"/>.</returns>
        public FixedValuesFilter ApplyFixedValuesFilter(int relativeColumnIndex, bool includeBlanks, params string[] displayValues)
        {
            return this.ApplyFixedValuesFilter(relativeColumnIndex, includeBlanks, (IEnumerable<string>)displayValues);
        }
        #endregion // Int32, Boolean, params System.String[]

        #region Int32, Boolean, IEnumerable<string>
        /// <summary>
        /// Filters data based on a collection of string display values.
        /// </summary>
        /// <param name="relativeColumnIndex">Index of the column to which to apply the custom filter.</param>
        /// <param name="includeBlanks">Indicates whether blank values will be included or not.</param>
        /// <param name="displayValues">A collection of <see cref="string"/>&#160;values based on which data in the current column will be filtered.</param>
        /// <returns>An instance of <see cref="FixedValuesFilter"/>.</returns>        
        public FixedValuesFilter ApplyFixedValuesFilter(int relativeColumnIndex, bool includeBlanks, IEnumerable<string> displayValues)
        {
            // Null is rejected before the column check. A filter that accepts no values, having no
            // display values and excluding blanks, is rejected.
            if (displayValues == null)
                throw new ArgumentNullException("displayValues");

            this.ValidateRelativeColumnIndex(relativeColumnIndex);

            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter(this._owner, relativeColumnIndex);

            FixedValuesFilter valuesFilter = new FixedValuesFilter(columnFilter);
            valuesFilter.IncludeBlanks = includeBlanks;

            foreach (string displayValue in displayValues)
                valuesFilter.DisplayValues.Add(displayValue);

            if (valuesFilter.IsEmpty)
                throw new System.InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_FixedValuesFilterMustAcceptAValue"));

            ApplyColumnFilter(columnFilter, valuesFilter);
            return valuesFilter;
        }
        #endregion // Int32, Boolean, IEnumerable<string>

        #region Int32, Boolean, IEnumerable<FixedDateGroup>
        /// <summary>
        /// Filters data based on a collection of dates. Date components that are not specified in the <see cref="FixedDateGroup"/>&#160;are matched to any value.
        /// </summary>
        /// <param name="relativeColumnIndex">Index of the column to which to apply the custom filter.</param>
        /// <param name="includeBlanks">Indicates whether blank values will be included or not.</param>
        /// <param name="dateGroups">A collection of <see cref="FixedDateGroup"/>&#160;values.</param>
        /// <returns>An instance of <see cref="FixedValuesFilter"/>.</returns>
        public FixedValuesFilter ApplyFixedValuesFilter(int relativeColumnIndex, bool includeBlanks, IEnumerable<FixedDateGroup> dateGroups)
        {
            return this.ApplyFixedValuesFilter(relativeColumnIndex, includeBlanks, CalendarType.Gregorian, dateGroups);
        }
        #endregion // Int32, Boolean, IEnumerable<FixedDateGroup>

        #region Int32, Boolean, CalendarType, params FixedDateGroup[]
        /// <summary>
        /// Filters data based on a collection of dates based on a specified calendar type. Date components that are not specified in the <see cref="FixedDateGroup"/>&#160;are matched to any value.
        /// </summary>
        /// <param name="relativeColumnIndex">Index of the column to which to apply the custom filter.</param>
        /// <param name="includeBlanks">Indicates whether blank values will be included or not.</param>
        /// <param name="calendarType">A <see cref="CalendarType"/>&#160;value indicating the calendar type.</param>
        /// <param name="dateGroups">A collection of <see cref="FixedDateGroup"/>&#160;values.</param>
        /// <returns>An instance of <see cref="FixedValuesFilter"/>.</returns>
        public FixedValuesFilter ApplyFixedValuesFilter(int relativeColumnIndex, bool includeBlanks, CalendarType calendarType, params FixedDateGroup[] dateGroups)
        {
            return this.ApplyFixedValuesFilter(relativeColumnIndex, includeBlanks, calendarType, (IEnumerable<FixedDateGroup>)dateGroups);
        }
        #endregion // Int32, Boolean, CalendarType, params FixedDateGroup[] 

        #region Int32, Boolean, CalendarType, IEnumerable<FixedDateGroup>
        /// <summary>
        /// Filters data based on a collection of dates based on a specified calendar type. Date components that are not specified in the <see cref="FixedDateGroup"/>&#160;are matched to any value.
        /// </summary>
        /// <param name="relativeColumnIndex">Index of the column to which to apply the custom filter.</param>
        /// <param name="includeBlanks">Indicates whether blank values will be included or not.</param>
        /// <param name="calendarType">A <see cref="CalendarType"/>&#160;value indicating the calendar type.</param>
        /// <param name="dateGroups">A collection of <see cref="FixedDateGroup"/>&#160;values.</param>
        /// <returns>An instance of <see cref="FixedValuesFilter"/>.</returns>
        public FixedValuesFilter ApplyFixedValuesFilter(int relativeColumnIndex, bool includeBlanks, CalendarType calendarType, IEnumerable<FixedDateGroup> dateGroups)
        {
            if (dateGroups == null)
                throw new ArgumentNullException("dateGroups");

            this.ValidateRelativeColumnIndex(relativeColumnIndex);
            
            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter(this._owner, relativeColumnIndex);

            FixedValuesFilter valuesFilter = new FixedValuesFilter(columnFilter);
            valuesFilter.CalendarType = calendarType;
            valuesFilter.IncludeBlanks = includeBlanks;

            foreach (FixedDateGroup dateGroup in dateGroups)            
                valuesFilter.DateGroups.Add(dateGroup);

            if (valuesFilter.IsEmpty)
                throw new System.InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_FixedValuesFilterMustAcceptAValue"));

            ApplyColumnFilter(columnFilter, valuesFilter);
            return valuesFilter;
        }
        #endregion // Int32, Boolean, CalendarType, IEnumerable<FixedDateGroup>

        #endregion // ApplyFixedValuesFilter

        #region ApplyFontColorFilter
        
        #region Int32, System.Drawing.Color
        /// <summary>
        /// Filters data based a specific color.
        /// </summary>
        /// <param name="relativeColumnIndex">Index of the column to which to apply the custom filter.</param>
        /// <param name="fontColor">The <see cref="System.Drawing.Color"/>.</param>
        /// <returns>A <see cref="FontColorFilter"/>.</returns>
        public FontColorFilter ApplyFontColorFilter(int relativeColumnIndex, System.Drawing.Color fontColor)
        {
            return this.ApplyFontColorFilter(relativeColumnIndex, Utilities.ToColorInfo(fontColor));
        }
        #endregion // Int32, System.Drawing.Color

        #region Int32, Infragistics.Documents.Excel.WorkbookColorInfo
        /// <summary>
        /// Filters data based a specific color.
        /// </summary>
        /// <param name="relativeColumnIndex">Index of the column to which to apply the custom filter.</param>
        /// <param name="fontColorInfo">The <see cref="WorkbookColorInfo"/>.</param>
        /// <returns>A <see cref="FontColorFilter"/>.</returns>
        public FontColorFilter ApplyFontColorFilter(int relativeColumnIndex, WorkbookColorInfo fontColorInfo)
        {
            this.ValidateRelativeColumnIndex(relativeColumnIndex);

            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter(this._owner, relativeColumnIndex);

            FontColorFilter fontFilter = new FontColorFilter(columnFilter, fontColorInfo);

            this.ApplyColumnFilter(columnFilter, fontFilter);
            return fontFilter;
        }
        #endregion // Int32, Infragistics.Documents.Excel.WorkbookColorInfo

        #endregion // ApplyFontColorFilter

        #region ApplyIconFilter

        #region Int32, FormatConditionIconSet, Nullable<int>
        /// <summary>
        /// Filters data based on a specific icons in the format conditions applied to the cells.
        /// </summary>
        /// <param name="relativeColumnIndex">Index of the column to which to apply the icon filter.</param>
        /// <param name="iconSet">An <see cref="FormatConditionIconSet"/>&#160;value indicating the type of icon set.</param>
        /// <param name="iconIndex">An integer that indicates the Icon Index. If this parameter is set to null, all icons in the set are used to filter the data.</param>
        /// <returns>An instance of <see cref="IconFilter"/>.</returns>
        public IconFilter ApplyIconFilter(int relativeColumnIndex, FormatConditionIconSet iconSet, Nullable<int> iconIndex)
        {
            Utilities.VerifyEnumValue(iconSet);

            if (iconIndex.HasValue)
            {
                FormatConditionIcon[] icons = Infragistics.Documents.Excel.ConditionalFormatting.IconSetConditionalFormat.GetIcons(iconSet, false);

                // The icon index is checked against the size of the chosen icon set. Null means
                // every icon in the set.
                if (iconIndex.Value < 0 || iconIndex.Value >= icons.Length)
                    throw new ArgumentOutOfRangeException("iconIndex");
            }

            return this.ApplyIconFilter(relativeColumnIndex, Utilities.FromFormatConditionIconSet(iconSet), iconIndex.HasValue == false ? null : new Nullable<uint>((uint)iconIndex.Value));
        }
        #endregion // Int32, FormatConditionIconSet, Nullable<int>

        #region Int32, ST_IconSetType, Nullable<UInt32>
        // <summary>
        // Filters data based on a specific icons in the format conditions applied to the cells.
        // </summary>
        // <param name="relativeColumnIndex">Index of the column to which to apply the custom filter</param>
        // <param name="iconSet">An <see cref="ST_IconSetType"/>&#160;value indicating the type of iconSet.</param>
        // <param name="iconIndex">An unsigned integer that indicates the Icon Index.</param>
        // <returns>An instance of <see cref="IconFilter"/>.</returns>
        internal IconFilter ApplyIconFilter(int relativeColumnIndex, Infragistics.Documents.OfficeOpenXml.Excel.ST_IconSetType iconSet, Nullable<UInt32> iconIndex)
        {
            this.ValidateRelativeColumnIndex(relativeColumnIndex);

            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter(this._owner, relativeColumnIndex);

            IconFilter customFilter = new IconFilter(columnFilter, iconSet, iconIndex);

            this.ApplyColumnFilter(columnFilter, customFilter);
            return customFilter;
        }
        #endregion  // Int32, ST_IconSetType, Nullable<UInt32>

        #endregion // ApplyIconFilter

        #region ApplyRelativeDateRangeFilter

        #region Int32, RelativeDateRangeOffset, RelativeDateRangeDuration
        
        /// <summary>
        /// Relative Date Range Filter
        /// </summary>
        public RelativeDateRangeFilter ApplyRelativeDateRangeFilter( int relativeColumnIndex, RelativeDateRangeOffset offset, RelativeDateRangeDuration duration)
        {
            this.ValidateRelativeColumnIndex(relativeColumnIndex);

            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter(this._owner, relativeColumnIndex);
            
            RelativeDateRangeFilter customFilter = new RelativeDateRangeFilter(columnFilter , offset, duration);
            
            this.ApplyColumnFilter(columnFilter, customFilter);
            return customFilter;
        }

        #endregion // Int32, RelativeDateRangeOffset, RelativeDateRangeDuration
        
        #endregion // ApplyRelativeDateRangeFilter
        
        #region ApplyTopOrBottomFilter
        /// <summary>
        /// Applies a top 10 filter starting at the top.
        /// </summary>
        /// <param name="relativeColumnIndex">Index of the column to which to apply the custom filter.</param>
        /// <returns>An instance of <see cref="TopOrBottomFilter"/>.</returns>
        public TopOrBottomFilter ApplyTopOrBottomFilter(int relativeColumnIndex)
        {
            return this.ApplyTopOrBottomFilter(relativeColumnIndex, TopOrBottomFilterType.TopValues, 10);
        }
        #region Int32, TopOrBottomFilterType, Int32

        /// <summary>
        /// Top 10 filter
        /// </summary>
        public TopOrBottomFilter ApplyTopOrBottomFilter(int relativeColumnIndex, TopOrBottomFilterType type, int value)
        {
            this.ValidateRelativeColumnIndex(relativeColumnIndex);

            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter(this._owner, relativeColumnIndex);

            TopOrBottomFilter customFilter = new TopOrBottomFilter(columnFilter, type, value);

            this.ApplyColumnFilter(columnFilter, customFilter);
            return customFilter;
        }

        #endregion // Int32, TopOrBottomFilterType, Int32
        #endregion // ApplyTopOrBottomFilter

        #region ApplyYearToDateFilter

        #region Int32

        /// <summary>
        /// Year to Date Filter
        /// </summary>
        public YearToDateFilter ApplyYearToDateFilter(int relativeColumnIndex)
        {
            this.ValidateRelativeColumnIndex(relativeColumnIndex);

            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter(this._owner, relativeColumnIndex);

            YearToDateFilter dispositionFilter = new YearToDateFilter(columnFilter);

            this.ApplyColumnFilter(columnFilter, dispositionFilter);
            return dispositionFilter;
        }

        #endregion // Int32

        #endregion // ApplyYearToDateFilter

        #region ClearFilters
        /// <summary>
        /// Clears all filters currently applied to the filter region.
        /// </summary>
        public void ClearFilters()
        {
            // Nothing is done when there are no filters, so no empty transaction is recorded.
            if (_filters == null || _filters.Count == 0)
                return;

			object trans = this.OnTransactionalChangeBegin(ExcelChangeAction.ClearTableFilters);

			try
			{
				this.SuspendFiltering();

				// snapshot the filters before enumerating
				var list = new List<WorksheetColumnFilter>(this._filters.Values);
				foreach (var filter in list)
					this.ClearColumnFilterHelper(filter, true);
			}
			finally
			{
				this.ResumeFiltering();

				this.OnTransactionalChangeEnd(trans);
			}
        }

		#endregion ClearFilters

		#region ClearFilter

        /// <summary>
        /// Removes any filter currently assigned to the specified field.
        /// </summary>
        /// <param name="relativeColumnIndex">Index of the column to which to clear the filter.</param>
		public void ClearFilter(int relativeColumnIndex)
		{
			WorksheetColumnFilter filter = this.GetColumnFilter(relativeColumnIndex);

			if (filter == null)
				return;

			this.ClearColumnFilterHelper(filter, false);
		}

		#endregion ClearFilter

		#region ClearRegion
        /// <summary>
        /// Clears the region containing the field headers and fields.
        /// </summary>
        public void ClearRegion()
        {
            this.SetRegionInternal(null);
        }

		#endregion ClearRegion

		#region GetFilter
        /// <summary>
        /// Returns the filter currently assigned to the specified field.
        /// </summary>
        /// <param name="relativeColumnIndex">Index of the column to which to retrieve the filter.</param>
        /// <returns>The <see cref="Filter"/>&#160;settings for the specified field.</returns>
		public Filter GetFilter(int relativeColumnIndex)
		{
			if (false == this._regionAddress.HasValue)
				return null;

			WorksheetColumnFilter workbookCF = this.GetColumnFilter(relativeColumnIndex);

			if (workbookCF == null)
				return null;

			return workbookCF.Filter;
		}

		#endregion GetFilter

		#region ReapplyFilters

        /// <summary>
        /// Re-applies all filters.
        /// </summary>
		public void ReapplyFilters()
		{
			// Reapplying is skipped while snapshotting, with no region, or with only a header row.
			// It is also skipped while the workbook is loading.
			if (this._isSnapshottingRegion)
				return;

			if (false == this._regionAddress.HasValue || this._filters == null || this._regionAddress.Value.Height < 2)
				return;

			Workbook workbook = this._owner.Workbook;

			if (workbook == null || workbook.IsLoading)
				return;

			// While filtering is suspended, defer the reapply until it is resumed.
            if (_suspendFilteringCount > 0)
			{
				this.RefilterRequired = true;
			}
			else
			{
				this.ReapplyFiltersHelper();
			}
		}

        private void ReapplyFiltersHelper()
        {
            this.RefilterRequired = false;
            if (_filters == null)
                return;

            object trans = this.OnTransactionalChangeBegin(ExcelChangeAction.ApplyTableFilters);

            List<IFilterable> filters = new List<IFilterable>(this._filters.Values);
			// Only data rows are filtered. The first row of the region is the header.
			int startRowIndex = this._regionAddress.Value.FirstRowIndex + 1;
			int endRowIndex = this._regionAddress.Value.LastRowIndex;

			this._owner.ReapplyFilters(startRowIndex, endRowIndex, filters);

            this.OnTransactionalChangeEnd(trans);
        }

		#endregion ReapplyFilters
		
		#region ReapplySortConditions

        /// <summary>
        /// Reapplies sort conditions that were previously applied to the collection of rows in the region specified on the worksheet.
        /// </summary>
        public void ReapplySortConditions()
        {
            if (this._isSnapshottingRegion)
                return;

            if (false == this._regionAddress.HasValue || this._regionAddress.Value.Height < 2 || this._sortSettings == null || this._sortSettings.SortConditions.Count == 0)
                return;

            this.SortSettings.ReapplySortConditionsToCells();
        }

		#endregion ReapplySortConditions

		#region SetRegion
        /// <summary>
        /// Specifies the region containing field headers and fields using the A1 reference style.
        /// </summary>
        /// <param name="address">A string indicating the region on the worksheet that contains the filter area.</param>
        public void SetRegion(string address)
        {
            this.SetRegion(address, this._owner.CellReferenceMode);
        }

        /// <summary>
        /// Specifies the region containing field headers and fields using the specified reference style.
        /// </summary>
        /// <param name="address">A string indicating the region on the worksheet that contains the filter area.</param>
        /// <param name="cellReferenceMode">A <see cref="CellReferenceMode"/>&#160;value indicating the reference syntax used.</param>
        public void SetRegion(string address, CellReferenceMode cellReferenceMode)
        {
            this.SetRegionInternal(this._owner.GetRegion(address, cellReferenceMode, null));
        }

		/// <summary>
		/// Validates and sets the region, or clears it when region is null. Existing filters and
		/// sort conditions are cleared first, in the same transaction, so that the region change
		/// and the clearing undo together.
		/// </summary>
		internal void SetRegionInternal(WorksheetRegion region)
		{
			if (this._isSnapshottingRegion)
				return;

			WorksheetRegionAddress raddr;

			if (region != null)
			{
				raddr = region.Address;

				// if the new value is the same as the old one return
				if (this._regionAddress.HasValue && this._regionAddress.Value == raddr)
					return;
			}
			else
			{
				if (false == this._regionAddress.HasValue)
					return;

				raddr = WorksheetRegionAddress.InvalidReference;
			}

			if (region != null)
			{
				// A region must lie on this worksheet, must not intersect any table, and no cell
				// in it may belong to a table or hold a region-blocking value.
				if (region.Worksheet != this._owner)
					throw new System.InvalidOperationException(Utilities.GetString("LE_ArgumentException_RegionMustBeOnSameWorksheet"));

				// make sure it does not overlap any tables
				foreach (WorksheetTable table in this._owner.Tables)
				{
					if (region.IntersectsWith(table.WholeTableRegion))
						throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_OverlappingTable"));
				}

				// and there are no cells associated with tables or blocking values
				foreach (WorksheetRow row in this._owner.Rows.GetItemsInRange(region.FirstRow, region.LastRow))
				{
					for (int columnIndex = region.FirstColumnInternal; columnIndex <= region.LastColumnInternal; columnIndex++)
					{
						if (null != row.GetCellAssociatedTableInternal((short)columnIndex))
							throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_OverlappingTable"));

						var blocking = row.GetCellValueInternal((short)columnIndex) as IRegionBlockingSingleCellComponent;

						if (blocking != null)
							blocking.OwningValue.ThrowBlockingException();
					}
				}
			}

			object trans = this.OnTransactionalChangeBegin(ExcelChangeAction.ClearTableFilters);
			try
			{
				// Filtering is suspended so that clearing several filters causes at most one
				// reapply.
				this.SuspendFiltering();

				this.ClearFilters();
				this.ClearSortCriteria();
			}
			finally
			{
				this.ResumeFiltering();
			}

			this.RegionAddress = raddr;

			this.OnTransactionalChangeEnd(trans);
		}

		#endregion // SetRegion

		#endregion // Public Methods

		#region Internal Methods
		
        internal void AddFilter(WorksheetColumnFilter colFilter)
        {
            Filters.Add(colFilter, colFilter);
        }

		#region GetSortRegion
		/// <summary>
		/// Returns the data rows of one region column for sorting, or null without a data row. The
		/// column index is cast to short.
		/// </summary>
		internal WorksheetRegion GetSortRegion(RelativeIndex index)
		{
			if (false == this._regionAddress.HasValue || this._regionAddress.Value.Height < 2)
				return null;

			short columnIndex = (short)(this._regionAddress.Value.FirstColumnIndex + index.Index);
			int startRow = this._regionAddress.Value.FirstRowIndex + 1;

			Worksheet worksheet = this._owner;
			return worksheet.GetCachedRegion(new WorksheetRegionAddress(startRow, this._regionAddress.Value.LastRowIndex, columnIndex, columnIndex));
		}

		#endregion // GetSortRegion

		#region OnCurrentFormatChanged
		/// <summary>
		/// Trims the region when the workbook switches to the Excel 97-2003 format, whose row and
		/// column limits are smaller. Leaving an old format that is unset or the 97-2003 template
		/// needs no trimming.
		/// </summary>
		internal void OnCurrentFormatChanged( WorkbookFormat oldFormat )
		{
			if ( this._regionAddress == null )
				return;

			// Leaving an unset format or the 97-2003 template needs no trimming.
			if (oldFormat == default(WorkbookFormat) ||
				oldFormat == WorkbookFormat.Excel97To2003Template
				)
                return;

			switch (this._owner.CurrentFormat)
			{
				case WorkbookFormat.Excel97To2003:
				case WorkbookFormat.Excel97To2003Template:
					int maxRowCount = this._owner.Rows.MaxCount;
					int maxColCount = this._owner.Columns.MaxCount;

					WorksheetRegionAddress newAddress = this._regionAddress.Value;

					// The region needs at least a header row plus one data row within the limits.
					// If the first row is within one row of the limit, or the first column is past
					// it, all settings are dropped.
					if (newAddress.FirstRowIndex >= maxRowCount - 1 ||
						newAddress.FirstColumnIndex >= maxColCount)
					{
						this._regionAddress = null;
						this._sortSettings = null;
						this._filters = null;
						this._pendingUndoFilterAdds = null;
						this._pendingUndoFilterRemoves = null;
						this._regionAddressSnaphot = null;
					}
					else if (newAddress.LastRowIndex >= maxRowCount ||
						newAddress.LastColumnIndex >= maxColCount)
					{
						// For example, with a 65536-row limit, a last row index of 70000 becomes
						// 65535.
						if (newAddress.LastRowIndex >= maxRowCount)
							newAddress = newAddress.WithLastRowIndex(maxRowCount - 1);

						if (newAddress.LastColumnIndex >= maxColCount)
							newAddress = newAddress.WithLastColumnIndex((short)(maxColCount - 1));

						this._regionAddress = newAddress;
						if (null != this._sortSettings)
							this._sortSettings.OnWidthChanged(newAddress.Width);

						if (null != this._filters && this._filters.Count > 0)
						{
							var list = new List<WorksheetColumnFilter>();
							foreach (var columnFilter in this._filters.Keys)
							{
								// Filters whose column index is past the new width are dropped.
								// ColumnIndex is an overall worksheet column, so it is made
								// relative to the region before the comparison.
								if (columnFilter.ColumnIndex - newAddress.FirstColumnIndex >= newAddress.Width)
									list.Add(columnFilter);
							}

							foreach (var columnFilter in list)
								this._filters.Remove(columnFilter);
						}
					}

					break;
			}
		}

		#endregion // OnCurrentFormatChanged

		#region OnWorkbookLoaded

		/// <summary>
		/// Called when the workbook has been loaded - allows the object to perform any verification needed.
		/// </summary>
		internal void OnWorkbookLoaded()
		{
			if (this._sortSettings != null)
				this._sortSettings.OnWorkbookLoaded();

			// see if a table intersects the region
			if (this._regionAddress.HasValue)
			{
				bool clearRegion = false;
				foreach (var wt in this._owner.Tables)
				{
					if (this._regionAddress.Value.IntersectsWith(wt.WholeTableRegion.Address))
					{
						clearRegion = true;
						break;
					}
				}

				if (clearRegion)
				{
					this._regionAddress = null;
					this._filters = null;
				}
			}
		}
		#endregion // OnWorkbookLoaded

		#region ResumeFiltering
		internal void ResumeFiltering()
		{
			// Nested suspensions are counted. Only the outermost resume runs a reapply, and only
			// if one was requested while suspended.
			if (--this._suspendFilteringCount <= 0 &&
				this.RefilterRequired == true)
			{
				this.RefilterRequired = false;
				this.ReapplyFilters();
			}
		}
		#endregion ResumeFiltering

		#region ShiftRegion
		/// <summary>
		/// Moves the filter region, and the filters inside it, when cells are inserted or deleted.
		/// Shifts outside the region are ignored unless they span whole rows or columns. Returns
		/// NoShiftResult when the region is not affected.
		/// </summary>
		internal Infragistics.Documents.Excel.ShiftAddressResult ShiftRegion(CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			Workbook workbook = this._owner.Workbook;
			// Shifts outside the region are ignored unless they span whole rows or columns, or
			// contain the region.
			WorksheetRegionAddress oldregionAddress = shiftOperation.RegionAddressBeforeShift;
			WorksheetRegionAddress regionAddress = this.RegionAddress;

			if (oldregionAddress.IsFullColumnAddress(workbook) == false && 
				oldregionAddress.IsFullRowAddress(workbook) == false && 
				oldregionAddress.Contains(regionAddress) == false)
			{
				return Infragistics.Documents.Excel.ShiftAddressResult.NoShiftResult;
			}

			WorksheetRegionAddress newRegionAddress = regionAddress;

			bool changedFilters = false;
			bool wasSnaphottingRegion = this._isSnapshottingRegion;

			// when snapshotting, continue from the snapshot address if one was taken
			if (wasSnaphottingRegion)
			{
				if (false == this._regionAddressSnaphot.HasValue && false == this._regionAddress.HasValue)
					return ShiftAddressResult.NoShiftResult;

				if (this._regionAddressSnaphot.HasValue)
				{
					newRegionAddress = this._regionAddressSnaphot.Value;
				}

			}
			else if (false == this._regionAddress.HasValue)
			{
				return ShiftAddressResult.NoShiftResult;
			}

			shiftOperation.ShiftRegionAddress(ref newRegionAddress, false);

			// Unchanged after the shift means nothing moved. The named reference and filters are
			// left untouched.
			if (regionAddress == newRegionAddress)
				return ShiftAddressResult.NoShiftResult;

			// if the header row or sort range is deleted the filter settings will be completely cleared
            bool shouldClear = newRegionAddress.Width < 1 || newRegionAddress.Height < 1;

			bool preventUndoUnitCreation = this._owner.Workbook.PreventUndoUnitCreation;

			if (shouldClear)
			{
				this.ClearFilters();
				this.ClearSortCriteria();

				// Call the helper directly to avoid the refilter delay
				this.ReapplyFiltersHelper();
			}
			// if the width changed, let the sort settings shift 
			// state affected by the width change.
			else if (newRegionAddress.Width != regionAddress.Width)
			{
				if ( null != this._sortSettings)
					this._sortSettings.OnShiftRegion(newRegionAddress, regionAddress, shiftOperation);

				// create a list of affected column filters
				List<WorksheetColumnFilter> newFilters = new List<WorksheetColumnFilter>();

				WorksheetRegionAddress? inserted = shiftOperation.InsertedRegionAddress;

				// if columns have been inserted
				if ( null != inserted && this._filters != null)
				{
					// add any filter after the inserted col to the list of filters to shift
					foreach (var kvp in this._filters)
					{
						if (kvp.Key.Region.FirstColumnIndex >= inserted.Value.FirstColumnIndex)
							newFilters.Add(kvp.Key);
					}

				} // if ( null != inserted )

				// if columns have been deleted
				WorksheetRegionAddress? deleted = shiftOperation.DeletedRegionAddress;
				if (deleted != null)
				{
					// remove any filters on deleted columns and shift those after the deleted columns
					List<WorksheetColumnFilter> deletedFilters = new List<WorksheetColumnFilter>();
					if (this._filters != null)
					{
						foreach (var kvp in this._filters)
						{
							int colIndex = kvp.Key.Region.FirstColumnIndex;
							if (colIndex >= deleted.Value.FirstColumnIndex)
							{
								if (colIndex <= deleted.Value.LastColumnIndex)
								{
									// make sure to remove it from the list of shifted ones in case both 
									// delete and insert was called
									if (newFilters.Count > 0)
										newFilters.Remove(kvp.Value);

									deletedFilters.Add(kvp.Value);
								}
								else
									newFilters.Add(kvp.Value);
							}
						}
					}

					if (deletedFilters.Count > 0)
					{
						// the remaining filters must be reapplied once the region is updated
						changedFilters = true;
						foreach (WorksheetColumnFilter column in deletedFilters)
							_filters.Remove(column);
					}
				}

				if (newFilters.Count > 0)
				{
					// avoid an undo unit being created while the filters are shifted
					this._owner.Workbook.PreventUndoUnitCreation = true;
					foreach (WorksheetColumnFilter filter in newFilters)
					{
						this._filters.Remove(filter);
						filter.ShiftRegion(shiftOperation, operationOverride);
						this._filters.Add(filter, filter);
					}

					// re-enable it
					this._owner.Workbook.PreventUndoUnitCreation = preventUndoUnitCreation;
				}
			}

			// During a snapshot, the field is written directly so that no undo unit is recorded
			// for the interim address. Otherwise the undoable RegionAddress setter is used.
			if (wasSnaphottingRegion)
				this._regionAddress = shouldClear == false ? newRegionAddress : default(WorksheetRegionAddress?);
			else
				this.RegionAddress = shouldClear == false ? newRegionAddress : WorksheetRegionAddress.InvalidReference;

			// Reapplying after the region update means the remaining filters are evaluated against
			// the final row range.
			if (changedFilters)
				ReapplyFiltersHelper();

			// avoid creating an undo unit while the named reference is updated
			this._owner.Workbook.PreventUndoUnitCreation = true;
			this.UpdateFilterAreaNamedReference(false);

			this._owner.Workbook.PreventUndoUnitCreation = preventUndoUnitCreation;

			return ShiftAddressResult.DidShiftResult;
		}

		#endregion // ShiftRegion

		#region SnaphotRegionBegin
		/// <summary>
		/// Remembers the region as it was when the snapshot began. Until SnapshotRegionEnd,
		/// SetRegionInternal, ReapplyFilters and ReapplySortConditions do nothing.
		/// </summary>
		internal void SnapshotRegionBegin()
		{
			this._isSnapshottingRegion = true;
			this._regionAddressSnaphotBegin = this._regionAddress;
		}
		#endregion // SnaphotRegionBegin

		#region SnaphotRegionEnd
		internal void SnapshotRegionEnd()
		{
			if (false == this._isSnapshottingRegion)
				return;

			this._isSnapshottingRegion = false;
			// The begin value is restored into the field first, so the undoable snapshot setter
			// records the change from the begin address to the current one.
			this._regionAddressSnaphot = this._regionAddressSnaphotBegin;

			this.RegionAddressSnapshot = this.RegionAddress;

			this._regionAddressSnaphotBegin = null;
		}
		#endregion // SnaphotRegionEnd

		#region SuspendFiltering
        /// <summary>
        /// Suspend autofiltering.
        /// </summary>
        internal void SuspendFiltering()
        {
            System.Diagnostics.Debug.Assert(this._suspendFilteringCount >= 0, "Negative Suspension count!");

            this._suspendFilteringCount++;
        }

		#endregion // SuspendFiltering

		#region SynchronizeWithNamedReference
		internal void SynchronizeWithNamedReference(NamedReference reference, bool clearExisting)
		{
			// Guards against re-entry when the named reference this class is writing raises a
			// change that calls back here.
			if (this._isUpdatingNamedReference)
				return;

			// while loading, ignore references to regions on other worksheets
			if (this._owner != null && this._owner.Workbook != null && this._owner.Workbook.IsLoading)
			{
				var regionConsideredForSync = reference.ReferencedRegion;
				if (regionConsideredForSync != null && regionConsideredForSync.Worksheet != this._owner)
					return;
			}

			this._isSynchronizingFromNamedReference = true;
			try
			{
				// When clearing first, existing filters and sort criteria are removed even if the
				// reference points to the same region.
				if (clearExisting && !this._isSnapshottingRegion)
					this.SetRegionInternal(null);
				
				this.SetRegionInternal(reference.ReferencedRegion);
			}
			finally
			{
				this._isSynchronizingFromNamedReference = false;
			}
		}
		#endregion // SynchronizeWithNamedReference

		#region UpdateFilterDataBaseNamedReference
		/// <summary>
		/// Builds the formula for the hidden filter-database name. With no region it is just "=".
		/// If namedRef is null, a new reference is created, and shouldAdd tells the caller to add
		/// it to the hidden collection.
		/// </summary>
		internal void UpdateFilterDataBaseNamedReference(bool suppressNotifications, ref NamedReference namedRef, out bool shouldAdd)
		{
			shouldAdd = namedRef == null;

			string formula = "=";

			if (this._regionAddress.HasValue)
			{
				WorksheetRegion region = this.Region;

				// the file format should always be A1
				formula += region.ToString(CellReferenceMode.A1, true, false, false);
			}

			this.UpdateSyncedNamedReference(formula, suppressNotifications, ref namedRef);
		}
		#endregion // UpdateFilterDataBaseNamedReference

		#endregion // Internal Methods

		#region Private Methods

		#region ApplyColumnFilter
		/// <summary>
		/// Replaces any existing filter on the same column, within one transaction, so that undo
		/// restores the old filter and removes the new one.
		/// </summary>
		private void ApplyColumnFilter(WorksheetColumnFilter columnFilter, Filter filter)
		{
			columnFilter.InitializeFilter(filter);

			object trans = this.OnTransactionalChangeBegin(ExcelChangeAction.Filter);

			if (this._filters == null)
			{
                this._filters = new SortedList<WorksheetColumnFilter, WorksheetColumnFilter>();
			}
            else
            {
                short overallColumnIndex = columnFilter.ColumnIndex;
                int stopCount = this._filters.Count;
                int loopIndex;
                // The filters are sorted by column, so the scan stops at the first filter at or
                // past the target column.
                for (loopIndex = 0; loopIndex < stopCount; ++loopIndex)
                {
                    WorksheetColumnFilter key0 = this._filters.Keys[loopIndex];
                    short currentOverallColumnIndex = key0.ColumnIndex;
                    if (currentOverallColumnIndex >= overallColumnIndex)
                    {
                        if (currentOverallColumnIndex != overallColumnIndex)
                            break;

                        this.ClearColumnFilterHelper(key0, true);
                        break;
                    }
                }
            }
		
			this.AddColumnFilterHelper(columnFilter, true);

			this.OnTransactionalChangeEnd(trans);
		}
		#endregion // ApplyColumnFilter

		#region AddColumnFilterHelper
		private void AddColumnFilterHelper(WorksheetColumnFilter columnFilter, bool wasTransactionStarted)
		{
			object trans = wasTransactionStarted ? 
				null : this.OnTransactionalChangeBegin(ExcelChangeAction.Filter);

			Workbook workBook = this._owner.Workbook;

			ChangeInfo ci = WorksheetFilterSettings._ChangeInfos[WorksheetFilterSettings.AddFilterID];
			WorksheetFilterSettings.AddFilterChangeInfo context = new WorksheetFilterSettings.AddFilterChangeInfo(columnFilter);            
            
			// The indexer assigns rather than adds, so a filter equal to an existing key does not
			// throw.
			this._filters[columnFilter] = columnFilter;

			// While filtering is suspended this only marks a refilter as needed.
			this.ReapplyFilters();

			// notify that the column value has changed
			ci.OnChangeProcessed(context, -1, context._relativeColumnIndex);

			// OnAfterChange runs only when this method opened its own transaction. Callers that
			// pass true handle that themselves.
			if (trans != null)
				ci.OnAfterChange(workBook, trans);
			
			this.OnTransactionalChangeEnd(trans);
		}
		#endregion // AddColumnFilterHelper

		#region ClearColumnFilterHelper
		/// <summary>
		/// Removes one filter as an undoable change, recording the filter and its overall column
		/// index so that undo can rebuild it.
		/// </summary>
		private void ClearColumnFilterHelper(WorksheetColumnFilter columnFilter, bool wasTransactionStarted)
		{
			object trans = wasTransactionStarted ? 
				null : this.OnTransactionalChangeBegin(ExcelChangeAction.ClearTableFilters);

			Workbook workBook = this._owner.Workbook;

			ChangeInfo ci = WorksheetFilterSettings._ChangeInfos[WorksheetFilterSettings.RemoveFilterID];
			WorksheetFilterSettings.RemoveFilterChangeInfo context = new WorksheetFilterSettings.RemoveFilterChangeInfo(columnFilter);

			// Callers must ensure _filters is not null; this method does not create it.
			this._filters.Remove(columnFilter);
            this.ReapplyFilters();

			// notify that the column value has changed
			ci.OnChangeProcessed(context, -1, context._overallColumnIndex);

			if (trans != null)
				ci.OnAfterChange(workBook, trans);

			this.OnTransactionalChangeEnd(trans);
		}
		#endregion // ClearColumnFilterHelper

		#region ClearSortCriteria
		private void ClearSortCriteria()
		{
			if (this._sortSettings != null)
			{
				this._sortSettings.SortConditions.Clear();
			}
		}

		#endregion ClearSortCriteria

		#region GetColumnFilter
        /// <summary>
        /// Throws if there is no region or the index is outside it. Otherwise returns null when no
        /// filter exists for the column. Because the list is sorted, the scan stops early.
        /// </summary>
        private WorksheetColumnFilter GetColumnFilter(int relativeColumnIndex)
        {
            this.ValidateRelativeColumnIndex(relativeColumnIndex);

            if (this._filters == null || this._filters.Count == 0 || false == this._regionAddress.HasValue)
                return null;

			// For example, relative index 2 in a region starting at column 5 gives overall column
			// 7.
			int overallColumnIndex = relativeColumnIndex + this._regionAddress.Value.FirstColumnIndex;
			
            int stopCount = this._filters.Count;
            int loopIndex;
            for (loopIndex = 0; loopIndex < stopCount; ++loopIndex)
            {
				WorksheetColumnFilter filter = this._filters.Keys[loopIndex];

                short currentOverallColumnIndex = filter.ColumnIndex;
                if (currentOverallColumnIndex >= overallColumnIndex)
                {
                    if (currentOverallColumnIndex != overallColumnIndex)
                        break;

                    return filter;
                }
            }

            return null;
        }

		#endregion GetColumnFilter

		#region GetFlag
		private bool GetFlag(WorksheetFilterSettings.WorksheetFilterFlags flag)
		{
			return ((byte)this._flags & (byte)flag) == (byte)flag;
		}
		#endregion // GetFlag

		#region RefilterRequired
		private bool RefilterRequired
		{
			get { return this.GetFlag(WorksheetFilterSettings.WorksheetFilterFlags.RefilterRequired); }
			set { this.SetFlag(WorksheetFilterSettings.WorksheetFilterFlags.RefilterRequired, value); }
		}
		#endregion // RefilterRequired

		#region SetFlag
		private void SetFlag(WorksheetFilterSettings.WorksheetFilterFlags flag, bool value)
		{
			// The flag is cleared with a byte-wide complement, so other flag bits keep their
			// values.
			if (value)
				this._flags |= flag;
			else
				this._flags = (WorksheetFilterSettings.WorksheetFilterFlags)((byte)this._flags & (byte)~flag);
		}
		#endregion // SetFlag

		#region UpdateSyncedNamedReference
		private void UpdateSyncedNamedReference(string formula, bool suppressNotifications, ref NamedReference namedRef)
		{
			string name = NamedReferenceBase.NameFromBuiltInName(BuiltInName.FilterDatabase);

			if (namedRef == null)
			{
				Collections.NamedReferenceCollection nrList = null;

				if (this._owner.Workbook != null) 
					nrList = this._owner.Workbook.NamedReferences;

				// don't call the ctor that adds it to the collection
				namedRef = new NamedReference(nrList, this._owner);
				// IsInitializing is set while the name, formula and hidden flag are filled in, so
				// that no change notifications fire for the reference.
				namedRef.IsInitializing = true;
				namedRef.SetFormula(formula, CellReferenceMode.A1);
				namedRef.Name = name;
				namedRef.Hidden = true;
				namedRef.IsInitializing = false;

				return;
			} 
				
			if (suppressNotifications)
				namedRef.IsInitializing = true;

			namedRef.SetFormula(formula, CellReferenceMode.A1);

			if (suppressNotifications)
				namedRef.IsInitializing = false;
		}
		#endregion // UpdateSyncedNamedReference

		#region UpdateFilterAreaNamedReference
		/// <summary>
		/// Keeps the hidden filter-database name in step with the region. The name is removed when
		/// there is no region and created or updated otherwise. _isUpdatingNamedReference blocks
		/// the sync back from the reference.
		/// </summary>
		private void UpdateFilterAreaNamedReference(bool suppressNotifications)
		{
			this._isUpdatingNamedReference = true;
			try
			{
				Workbook workbook = this._owner.Workbook;

				if (null != workbook)
				{
					string name = NamedReferenceBase.NameFromBuiltInName(BuiltInName.FilterDatabase);

					NamedReference namedRef = workbook.GetNormalNamedItem(name, this._owner) as NamedReference;

					if (false == this._regionAddress.HasValue)
					{
						if (namedRef != null)
							workbook.HiddenNamedReferences.Remove(namedRef);

						return;
					}

					bool shouldAdd;
					this.UpdateFilterDataBaseNamedReference(false, ref namedRef, out shouldAdd);

					if (shouldAdd)
					    workbook.HiddenNamedReferences.Add(namedRef);
				}
			}
			finally
			{
				this._isUpdatingNamedReference = false;
			}
		}

		#endregion UpdateFilterAreaNamedReference

		#region ValidateRelativeColumnIndex
		private void ValidateRelativeColumnIndex(int relativeColumnIndex)
		{
			// Every column-based call requires a region. The relative index must be from 0 to
			// width minus 1.
			if (!this._regionAddress.HasValue)
				throw new InvalidOperationException("No region specified.");

			if (relativeColumnIndex < 0 || relativeColumnIndex >= this._regionAddress.Value.Width)
				throw new ArgumentOutOfRangeException("relativeColumnIndex");
		}

		#endregion // ValidateRelativeColumnIndex

		#region CreateChangeInfos

		private static ChangeInfo CreateChangeInfo<TValue>(string name, ExcelChangeAction action, Func<WorksheetFilterSettings, TValue> getter, Action<WorksheetFilterSettings, TValue> setter, Action<WorksheetFilterSettings, TValue> setterCore = null, bool isUndoable = true, bool isTransactional = false, WorksheetPermissions permissionsRequired = WorksheetPermissions.None)
		{
			return new ChangeInfo<WorksheetFilterSettings, TValue>(name, action, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional, null, null);
		}

		private static ChangeInfo CreateChangeInfo<TContext, TValue>(string name, ExcelChangeAction action, Func<TContext, TValue> getter, Action<TContext, TValue> setter, Action<TContext, TValue> setterCore = null, bool isUndoable = true, bool isTransactional = false, WorksheetPermissions permissionsRequired = WorksheetPermissions.EditObjects | WorksheetPermissions.EditScenarios)
			where TContext : IChangeInfoContext
		{
			return new ChangeInfo<TContext, TValue>(name, action, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional, null, null);
		}

		/// <summary>
		/// Builds the change infos, one per ID constant. NextID is the array size, so a new change
		/// info needs a new ID below it and NextID raised.
		/// </summary>
		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] changeInfos = new ChangeInfo[WorksheetFilterSettings.NextID];

			ChangeInfo.PopulateArray(changeInfos, WorksheetFilterSettings.AddFilterID, WorksheetFilterSettings.CreateChangeInfo<WorksheetFilterSettings.AddFilterChangeInfo, int>(
				"AddFilter", ExcelChangeAction.Filter,
				context => context._relativeColumnIndex,
				(context, value) => WorksheetFilterSettings.UndoAddFilter(context, value),
				null, true, true, WorksheetPermissions.EditObjects | WorksheetPermissions.EditScenarios));

			// The region change is undoable and transactional. It needs no worksheet permission.
			ChangeInfo.PopulateArray(changeInfos, WorksheetFilterSettings.RegionID, WorksheetFilterSettings.CreateChangeInfo<WorksheetRegionAddress>(
				"RegionAddress", ExcelChangeAction.Filter,
				settings => settings.RegionAddress,
				(settings, value) => settings.RegionAddress = value,
				(settings, value) => settings.SetRegionAddressCore(value),
				true, true, WorksheetPermissions.None));

			// The snapshot change is undoable but not transactional.
			ChangeInfo.PopulateArray(changeInfos, WorksheetFilterSettings.RegionSnapshotID, WorksheetFilterSettings.CreateChangeInfo<WorksheetRegionAddress>(
				"RegionAddress", ExcelChangeAction.Filter,
				settings => settings.RegionAddressSnapshot,
				(settings, value) => settings.RegionAddressSnapshot = value,
				(settings, value) => settings.SetRegionAddressSnapshotCore(value),
				true, false, WorksheetPermissions.None));

			ChangeInfo.PopulateArray(changeInfos, WorksheetFilterSettings.RemoveFilterID, WorksheetFilterSettings.CreateChangeInfo<WorksheetFilterSettings.RemoveFilterChangeInfo, int>(
				"RemoveFilter", ExcelChangeAction.ClearTableFilters,
				context => context._overallColumnIndex,
				(context, value) => WorksheetFilterSettings.UndoRemoveFilter(context, value),
				null, true, true, WorksheetPermissions.EditObjects | WorksheetPermissions.EditScenarios));

			return changeInfos;
		}

		#endregion // CreateChangeInfos

		#region Transactions

		#region OnTransactionalChangeBegin

		/// <summary>
		/// Returns null when the workbook has no owner. OnTransactionalChangeEnd then does nothing.
		/// </summary>
		private object OnTransactionalChangeBegin(ExcelChangeAction changeType) 
		{
			Workbook workbook = this._owner.Workbook;
			if (null == workbook || false == workbook.HasOwner)
				return null;

			return workbook.OnTransactionalChangeBegin(this._owner, changeType, null);
		}
		#endregion // OnTransactionalChangeBegin

		#region OnTransactionalChangeEnd

		private void OnTransactionalChangeEnd(object beginReturnValue)
		{
			if (beginReturnValue != null)
			{
				Workbook workbook = this._owner.Workbook;
				if (workbook != null)
					workbook.OnTransactionalChangeEnd(beginReturnValue);
			}
		}
		#endregion // OnTransactionalChangeEnd

		#endregion Transactions

		#region UndoAddFilter
		/// <summary>
		/// Undo for an added filter. If the region still matches the one captured when the filter
		/// was added, the filter is cleared at once. Otherwise the undo is queued until
		/// SetRegionAddressCore restores that region, because undo may replay the filter before the
		/// region.
		/// </summary>
		private static void UndoAddFilter(WorksheetFilterSettings.AddFilterChangeInfo context, int index)
		{
			WorksheetFilterSettings fs = ((Worksheet)context.Sheet).FilterSettings;

			if (fs.RegionAddress == context._filterAreaRegionAddress)
				fs.ClearFilter(context._relativeColumnIndex);
			else
			{
				if (fs._pendingUndoFilterAdds == null)
					fs._pendingUndoFilterAdds = new List<WorksheetFilterSettings.AddFilterChangeInfo>();

				fs._pendingUndoFilterAdds.Add(context);
			}
		}
		#endregion // UndoAddFilter

		#region UndoRemoveFilter
		/// <summary>
		/// Undo for a removed filter. The stored overall column index is turned back into a
		/// relative one using the current region. For example, overall column 7 with a region
		/// starting at column 5 rebuilds the filter at relative index 2. A region mismatch defers
		/// the undo, as in UndoAddFilter.
		/// </summary>
		private static void UndoRemoveFilter(WorksheetFilterSettings.RemoveFilterChangeInfo context, int index)
		{
			Worksheet worksheet = (Worksheet)context.Sheet;

			WorksheetFilterSettings fs = worksheet.FilterSettings;

			if (fs.RegionAddress == context._filterAreaRegionAddress)
			{
				WorksheetColumnFilter columnFilter = new WorksheetColumnFilter(worksheet, context._overallColumnIndex - fs.RegionAddress.FirstColumnIndex);
				columnFilter.InitializeFilter(context._filter);
				fs.AddColumnFilterHelper(columnFilter, false);
			}
			else
			{
				if (fs._pendingUndoFilterRemoves == null)
					fs._pendingUndoFilterRemoves = new List<WorksheetFilterSettings.RemoveFilterChangeInfo>();

				fs._pendingUndoFilterRemoves.Add(context);
			}
		}
		#endregion // UndoRemoveFilter

        #endregion // Private Methods

		#endregion // Methods

		#region ISortSettingsOwner Members

		void Infragistics.Documents.Excel.Sorting.ISortSettingsOwner.OnSortSettingsModified()
		{
			this.ReapplySortConditions();
		}

		CultureInfo Infragistics.Documents.Excel.Sorting.ISortSettingsOwner.Culture
		{
			get { return this._owner.Culture; }
		}

		WorksheetRegion Infragistics.Documents.Excel.Sorting.ISortSettingsOwner.SortRegion
		{
			get { return this.SortAndFilterAreaRegion; }
		}

		#endregion

		#region IWorkbookProvider Members

		Workbook IWorkbookProvider.Workbook
		{
			get { return this._owner.Workbook; }
		}

		#endregion

		#region IWorksheetProvider Members

		Worksheet IWorksheetProvider.Worksheet
		{
			get { return this._owner; }
		}

		#endregion

		#region IChangeInfoContext Members

		object IChangeInfoContext.Source
		{
			get { return this; }
		}

		#endregion

		#region ISheetProvider Members

		Sheet ISheetProvider.Sheet
		{
			get { return this._owner; }
		}

		#endregion
	}
}
