using System;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
	// The part of Utilities that uses the worksheet and the calc engine: the number a cell value stands
	// for (a date as its serial number in the workbook's date system, ExcelCalcValue.DateTimeToExcelDate).
	internal static partial class Utilities
	{
		/// <summary>
		/// The number a cell value stands for: a number, or a date as its serial number in the workbook's date
		/// system; false for any other value.
		/// </summary>
		internal static bool TryGetNumericValue( Workbook workbook, object value, out double number )
		{
			if ( value is DateTime )
			{
				double? serial = ExcelCalcValue.DateTimeToExcelDate( workbook, (DateTime)value );
				number = serial.GetValueOrDefault();
				return serial.HasValue;
			}

			if ( value is double || value is float || value is int || value is long || value is short || value is byte ||
				value is decimal || value is uint || value is ulong || value is ushort || value is sbyte )
			{
				number = Convert.ToDouble( value, System.Globalization.CultureInfo.InvariantCulture );
				return true;
			}

			number = 0;
			return false;
		}
	}
}
