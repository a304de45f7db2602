using System;
using System.Globalization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Rounding and number text helpers of the library.
	/// </summary>
	internal static class MathUtilities
	{
		/// <summary>
		/// Rounds to the nearest whole number, a half away from zero (2.5 is 3, -2.5 is -3).
		/// </summary>
		public static double MidpointRoundingAwayFromZero( double value )
		{
			return Math.Round( value, MidpointRounding.AwayFromZero );
		}

		/// <summary>
		/// Rounds to the digits after the decimal point, a half away from zero.
		/// </summary>
		public static double MidpointRoundingAwayFromZero( double value, int digits )
		{
			if ( digits < 0 )
			{
				double factor = Math.Pow( 10, -digits );
				return Math.Round( value / factor, MidpointRounding.AwayFromZero ) * factor;
			}

			return Math.Round( value, Math.Min( digits, 15 ), MidpointRounding.AwayFromZero );
		}

		/// <summary>
		/// Rounds a number to the 15 significant digits Excel shows and compares numbers by, so that e.g.
		/// 0.1 + 0.2 is 0.3.
		/// </summary>
		public static double RoundToExcelDisplayValue( double value )
		{
			if ( value == 0 || double.IsNaN( value ) || double.IsInfinity( value ) )
				return value;

			return double.Parse( value.ToString( "G15", CultureInfo.InvariantCulture ), CultureInfo.InvariantCulture );
		}

		/// <summary>
		/// Drops the fraction, toward zero.
		/// </summary>
		public static double Truncate( double value )
		{
			return Math.Truncate( value );
		}

		/// <summary>
		/// Drops the digits after the given number of digits after the decimal point, toward zero.
		/// </summary>
		public static double Truncate( double value, int digits )
		{
			double factor = Math.Pow( 10, digits );
			return Math.Truncate( MathUtilities.RoundToExcelDisplayValue( value * factor ) ) / factor;
		}

		/// <summary>
		/// Reads a number written in the culture: with thousands separators, a decimal point, an exponent, a
		/// sign, a currency symbol or a trailing percent sign (which divides by 100), as Excel reads typed numbers.
		/// </summary>
		public static bool DoubleTryParse( string text, IFormatProvider provider, out double result )
		{
			if ( text == null )
			{
				result = 0;
				return false;
			}

			string trimmed = text.Trim();
			bool isPercent = trimmed.EndsWith( "%", StringComparison.Ordinal );
			if ( isPercent )
				trimmed = trimmed.Substring( 0, trimmed.Length - 1 ).TrimEnd();

			const NumberStyles Styles = NumberStyles.Float | NumberStyles.AllowThousands | NumberStyles.AllowCurrencySymbol | NumberStyles.AllowParentheses;
			if ( double.TryParse( trimmed, Styles, provider, out result ) == false )
				return false;

			if ( isPercent )
				result /= 100;

			return true;
		}

		/// <summary>
		/// Writes a decimal with all its digits and no exponent.
		/// </summary>
		public static string DecimalToStringNonScientific( decimal value, IFormatProvider provider )
		{
			// A decimal has at most 28 digits after the point, so the pattern never needs an exponent.
			return value.ToString( "0.############################", provider );
		}
	}
}
