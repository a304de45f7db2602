using System;
using System.Collections.Generic;
using System.Globalization;

namespace Infragistics.Documents.Excel
{
	// The statistics the conditional formats work out over their regions: the values of the cells (a formula cell's
	// calculated value), their numbers, the average, the standard deviation and a percentile of the numbers.
	internal static partial class Utilities
	{
		/// <summary>
		/// The values of the cells of the regions that hold one (a formula cell gives its calculated value), region by
		/// region and row by row; an empty string only with includeEmptyStrings.
		/// </summary>
		internal static IEnumerable<object> GetCellValues( IEnumerable<WorksheetRegion> regions, bool includeEmptyStrings )
		{
			foreach ( WorksheetRegion region in regions )
			{
				foreach ( WorksheetRow row in region.Worksheet.Rows.GetItemsInRange( region.FirstRow, region.LastRow ) )
				{
					foreach ( CellDataContext context in row.GetCellsWithData( region.FirstColumn, region.LastColumn, false ) )
					{
						object value = context.GetCellValue( row );
						if ( value == null )
							continue;

						string text = value as string;
						if ( text != null && text.Length == 0 && includeEmptyStrings == false )
							continue;

						yield return value;
					}
				}
			}
		}

		/// <summary>
		/// The number a cell value stands for in a calculation: numbers and dates (as serial numbers of the workbook's
		/// date system); text only with parseStrings, when it reads as a number in the culture; false for any other
		/// value (booleans, errors).
		/// </summary>
		internal static bool TryConvertToCalcDouble( object value, Workbook workbook, CultureInfo culture, bool parseStrings, out double result )
		{
			string text = value as string;
			if ( text != null )
			{
				result = 0;
				return parseStrings && double.TryParse( text, NumberStyles.Float | NumberStyles.AllowThousands, culture ?? CultureInfo.CurrentCulture, out result );
			}

			return Utilities.TryGetNumericValue( workbook, value, out result );
		}

		/// <summary>
		/// The average of the numbers in the cells of the regions; NaN when they hold none.
		/// </summary>
		internal static double CalculateAverage( Workbook workbook, IEnumerable<WorksheetRegion> regions )
		{
			List<double> numbers = Utilities.GetNumbers( workbook, regions );
			if ( numbers.Count == 0 )
				return double.NaN;

			double sum = 0;
			foreach ( double number in numbers )
				sum += number;

			return sum / numbers.Count;
		}

		/// <summary>
		/// The standard deviation of the numbers in the cells of the regions, taken as the whole population (STDEV.P);
		/// NaN when they hold none.
		/// </summary>
		internal static double CalculateStandardDeviation( Workbook workbook, IEnumerable<WorksheetRegion> regions )
		{
			List<double> numbers = Utilities.GetNumbers( workbook, regions );
			if ( numbers.Count == 0 )
				return double.NaN;

			double average = 0;
			foreach ( double number in numbers )
				average += number;
			average /= numbers.Count;

			double sumOfSquares = 0;
			foreach ( double number in numbers )
				sumOfSquares += ( number - average ) * ( number - average );

			return Math.Sqrt( sumOfSquares / numbers.Count );
		}

		/// <summary>
		/// The percentile (0 to 1) of the numbers in the cells of the regions, interpolated between the two numbers
		/// around it as PERCENTILE.INC does; negative infinity when they hold none.
		/// </summary>
		internal static double CalculatePercentile( Workbook workbook, double percentile, IEnumerable<WorksheetRegion> regions )
		{
			List<double> numbers = Utilities.GetNumbers( workbook, regions );
			if ( numbers.Count == 0 )
				return double.NegativeInfinity;

			numbers.Sort();

			double rank = Math.Min( 1, Math.Max( 0, percentile ) ) * ( numbers.Count - 1 );
			int lower = (int)Math.Floor( rank );
			if ( lower >= numbers.Count - 1 )
				return numbers[ numbers.Count - 1 ];

			return numbers[ lower ] + ( rank - lower ) * ( numbers[ lower + 1 ] - numbers[ lower ] );
		}

		private static List<double> GetNumbers( Workbook workbook, IEnumerable<WorksheetRegion> regions )
		{
			List<double> numbers = new List<double>();
			foreach ( object value in Utilities.GetCellValues( regions, false ) )
			{
				double number;
				if ( Utilities.TryConvertToCalcDouble( value, workbook, null, false, out number ) )
					numbers.Add( number );
			}

			return numbers;
		}
	}
}
