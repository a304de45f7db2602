namespace Infragistics.Documents.Excel.Filtering
{
	using System;
	using Infragistics.Documents.Excel;
	using Infragistics.Documents.Excel.CalcEngine;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Excel;

	// The filters a dynamicFilter element (ECMA-376 Part 1, 18.3.2.5) stands for - above or below the
	// average, a date range relative to today, the year to date, a quarter or a month of any year.

	/// <summary>
	/// The base of the filters whose criteria depend on the data or the current date.
	/// </summary>
	public abstract partial class DynamicValuesFilter : Filter
	{
		#region Constructor

		internal DynamicValuesFilter(IFilterable owner)
			: base(owner)
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The type of the dynamicFilter element of the filter.
		/// </summary>
		internal abstract ST_DynamicFilterType Type2007 { get; }

		/// <summary>
		/// The filter type (cft) of the AUTOFILTER12 record of the filter in an .xls file: the number of its
		/// dynamicFilter type.
		/// </summary>
		internal int Type2003
		{
			get { return (int)this.Type2007; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The filter of a dynamicFilter element: val is the average an average filter was last applied with,
		/// valDate and maxValDate the range a date range filter was last applied with.
		/// </summary>
		internal static DynamicValuesFilter CreateDynamicValuesFilter(IFilterable owner, ST_DynamicFilterType type, double? val, DateTime? valDate, DateTime? maxValDate)
		{
			switch (type)
			{
				case ST_DynamicFilterType.aboveAverage:
					return new AverageFilter(owner, AverageFilterType.AboveAverage, val.GetValueOrDefault());

				case ST_DynamicFilterType.belowAverage:
					return new AverageFilter(owner, AverageFilterType.BelowAverage, val.GetValueOrDefault());

				case ST_DynamicFilterType.yearToDate:
					if (valDate.HasValue && maxValDate.HasValue)
						return new YearToDateFilter(owner, valDate.Value, maxValDate.Value);
					return new YearToDateFilter(owner);

				case ST_DynamicFilterType._null:
					return null;
			}

			if (ST_DynamicFilterType.Q1 <= type && type <= ST_DynamicFilterType.Q4)
				return new DatePeriodFilter(owner, DatePeriodFilterType.Quarter, type - ST_DynamicFilterType.Q1 + 1);

			if (ST_DynamicFilterType.M1 <= type && type <= ST_DynamicFilterType.M12)
				return new DatePeriodFilter(owner, DatePeriodFilterType.Month, type - ST_DynamicFilterType.M1 + 1);

			RelativeDateRangeOffset offset;
			RelativeDateRangeDuration duration;
			if (!RelativeDateRangeFilter.TryGetOffsetAndDuration(type, out offset, out duration))
				return null;

			if (valDate.HasValue && maxValDate.HasValue)
				return new RelativeDateRangeFilter(owner, offset, duration, valDate.Value, maxValDate.Value);

			return new RelativeDateRangeFilter(owner, offset, duration);
		}

		#endregion // Methods
	}
}
