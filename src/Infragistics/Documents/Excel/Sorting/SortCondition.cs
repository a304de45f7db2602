using System;
using System.Globalization;

using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Sorting
{
	// The sort settings compare the cells by their conditions in the order of their priority.

	/// <summary>
	/// The base of the sort conditions: how the cells of one column (or row) of a sort region are ordered.
	/// </summary>
	public abstract class SortCondition
	{
		#region Member Variables

		private readonly SortDirection sortDirection;

		#endregion // Member Variables

		#region Constructor

		internal SortCondition( SortDirection sortDirection )
		{
			Utilities.VerifyEnumValue( sortDirection );
			this.sortDirection = sortDirection;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Compares two cells of the column (or row) the condition is on: less than 0 when the first comes first. Blank
		/// cells come last in either direction, as in Excel. The icon and colour conditions compare the cells by their
		/// icon or colour instead.
		/// </summary>
		internal virtual int CompareCells( WorksheetRow rowX, short columnX, WorksheetRow rowY, short columnY, CultureInfo culture, bool caseSensitive )
		{
			object x = SortCondition.GetCellValue( rowX, columnX );
			object y = SortCondition.GetCellValue( rowY, columnY );

			bool isBlankX = SortCondition.IsBlank( x );
			bool isBlankY = SortCondition.IsBlank( y );
			if ( isBlankX || isBlankY )
				return isBlankX == isBlankY ? 0 : ( isBlankX ? 1 : -1 );

			int result = this.CompareValues( x, y, culture, caseSensitive );
			return this.sortDirection == SortDirection.Descending ? -result : result;
		}

		/// <summary>
		/// Compares two (non blank) cell values in ascending order.
		/// </summary>
		internal abstract int CompareValues( object x, object y, CultureInfo culture, bool caseSensitive );

		/// <summary>
		/// Compares two cell values in Excel's ascending order: numbers (and dates), text, FALSE before TRUE, errors.
		/// </summary>
		internal static int CompareValuesDefault( object x, object y, CultureInfo culture, bool caseSensitive )
		{
			int rankX = SortCondition.GetRank( x );
			int rankY = SortCondition.GetRank( y );
			if ( rankX != rankY )
				return rankX < rankY ? -1 : 1;

			switch ( rankX )
			{
				case 0:
					return SortCondition.ToDouble( x ).CompareTo( SortCondition.ToDouble( y ) );

				case 1:
					return SortCondition.CompareText( x.ToString(), y.ToString(), culture, caseSensitive );

				case 2:
					return ( (bool)x ).CompareTo( (bool)y );

				default:
					return 0;
			}
		}

		/// <summary>
		/// Compares text the way the sort does: in the culture, with or without regard to case.
		/// </summary>
		internal static int CompareText( string x, string y, CultureInfo culture, bool caseSensitive )
		{
			CompareInfo compareInfo = ( culture ?? CultureInfo.CurrentCulture ).CompareInfo;
			return compareInfo.Compare( x, y, caseSensitive ? CompareOptions.None : CompareOptions.IgnoreCase );
		}

		// The value a cell shows: a formula cell gives its calculated value.
		private static object GetCellValue( WorksheetRow row, short columnIndex )
		{
			object value = row.GetCellValueInternal( columnIndex );

			if ( value is Formula )
			{
				ExcelCalcValue calcValue = row.GetCellCalcReference( columnIndex ).Value;
				value = calcValue != null ? calcValue.Value : null;
			}

			return value;
		}

		/// <summary>
		/// Compares two cells by whether they match a colour or icon condition: the matching cell comes first
		/// (Ascending) or last (Descending); two cells that both match or both do not keep their order.
		/// </summary>
		internal static int CompareByMatch( bool matchesX, bool matchesY, SortDirection sortDirection )
		{
			if ( matchesX == matchesY )
				return 0;

			int result = matchesX ? -1 : 1;
			return sortDirection == SortDirection.Descending ? -result : result;
		}

		private static int GetRank( object value )
		{
			if ( value is bool )
				return 2;

			if ( value is ErrorValue || value is ExcelCalcErrorValue )
				return 3;

			if ( value is string || value is char )
				return 1;

			if ( value is DateTime || value is TimeSpan || value is IConvertible )
				return 0;

			return 1;
		}

		private static bool IsBlank( object value )
		{
			return value == null || value is DBNull || ( value is string && ( (string)value ).Length == 0 );
		}

		private static double ToDouble( object value )
		{
			if ( value is DateTime )
				return ExcelCalcValue.DateTimeToExcelDate( null, (DateTime)value ) ?? 0;

			if ( value is TimeSpan )
				return ( (TimeSpan)value ).TotalDays;

			return Convert.ToDouble( value, CultureInfo.InvariantCulture );
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// What the condition sorts by, as the sortCondition element names it (ECMA-376 Part 1, 18.3.1.92).
		/// </summary>
		internal virtual ST_SortBy SortByValue
		{
			get { return ST_SortBy.value; }
		}

		/// <summary>
		/// Gets the order the condition puts the cells in.
		/// </summary>
		public SortDirection SortDirection
		{
			get { return this.sortDirection; }
		}

		#endregion // Properties
	}
}
