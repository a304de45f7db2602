namespace Infragistics.Documents.Excel.Filtering
{
    #region Imports directives
    using System;
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.OfficeOpenXml.Excel;
    #endregion Imports directives 

	/// <summary>
	/// Represents an AutoFilter on a year-to-date datetime value.
	/// </summary>
	/// <remarks>
	/// <p class="body">Starting with Excel 2007 a datetime filter may be applied
	/// using a set of values from the list of Relative Date Filters. If such
	/// filter is persisted in an Excel 2003 file or prior, it will become a 
	/// static filter that will match any datetime value which falls
	/// withing the range defined by the filter at the time of generation.</p>
	/// <p class="body">When this filter is implicitly persisted in Excel 2003
	/// templates the <see cref="Worksheet.AutoFilterChanged"/> event will be
	/// fired with <see cref="AutoFilterChangeAction.Reinitialize"/> action,
	/// when the filter is being regenerated for the first time. This will indicate
	/// the time boudaries that were used by this filter.</p>
	/// <p class="body">This filter requires
	/// that the datetime field on which it is applied does not exceeed the 
	/// current DateTime.Now.</p>
	/// </remarks>
	/// <seealso cref="AutoFilter"/>
	/// <seealso cref="CustomFilter"/>
	/// <seealso cref="TopValuesFilter"/>
	public class YearToDateFilter : DateRangeFilter
	{
		#region Constructors

		/// <summary>
		/// Creates the filter without explicit boundaries; the range is expected to come later from
		/// ReinitializeRangeHelper.
		/// </summary>
		internal YearToDateFilter( IFilterable owner )
			: base( owner )
		{
		}

		/// <summary>
		/// Creates the filter with fixed boundaries, for example ones read back from a saved file.
		/// </summary>
		internal YearToDateFilter( IFilterable owner, DateTime start, DateTime end )
			: base( owner, start, end )
		{
		}
		#endregion Constructors

		#region Methods

		#region Public Methods

		#region HasSameData
		/// <summary>
		/// Equal only to another YearToDateFilter whose base range data matches. Another date range
		/// filter type never matches, even if its boundaries are the same.
		/// </summary>
		internal override bool HasSameData( Filter filter )
		{
			if ( this == filter )
				return true;

			YearToDateFilter typedFilter = filter as YearToDateFilter;

			if ( null == typedFilter )
				return false;

			return base.HasSameData( typedFilter );
		}
		#endregion HasSameData
		
		#endregion Public Methods

		#region Internal Methods

		#region ReinitializeRangeHelper
		/// <summary>
		/// Produces the range starting January 1 and ending at midnight after today. For example,
		/// at 10:30 on March 15 the range runs from January 1 to March 16 at 00:00.
		/// </summary>
		internal override void ReinitializeRangeHelper( out DateTime start, out DateTime end )
		{
			DateTime now = DateTime.Now;

			// The time of day is dropped, so the end falls on a day boundary and does not depend
			// on the current hour.
			now = now.Date;
			end = now.AddDays( 1 );
			// The year is taken from today's date.
			start = new DateTime( now.Year, 1, 1 );
		}
		#endregion ReinitializeRangeHelper

		#endregion Internal Methods

		#endregion Methods

	#region Internal Properties

		#region Type2007

		internal override ST_DynamicFilterType Type2007
		{
			get { return ST_DynamicFilterType.yearToDate; }
		}

		#endregion Type2007

	#endregion Internal Properties
	}
}
