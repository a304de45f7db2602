using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ROUND(number, num_digits): rounds half away from zero to the digits.
	/// </summary>
	internal class UltraCalcFunctionRound : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, true, (double number, double digits) => UltraCalcFunctionRound.Round(number, digits, 0));
		}

		public override string Name => "round";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}

		// Rounds the number to the digits (negative digits round to the left of the decimal point), in
		// decimal arithmetic where the number fits so that e.g. 2.675 rounds as written; mode 0 rounds half
		// away from zero, 1 away from zero, -1 toward zero.
		internal static ExcelCalcValue Round(double number, double digits, int mode)
		{
			return new ExcelCalcValue(UltraCalcFunctionRound.RoundNumber(number, digits, mode));
		}

		/// <summary>
		/// Rounds the number half away from zero to the digits (FIXED rounds its number so).
		/// </summary>
		internal static double Round(double number, int digits)
		{
			return UltraCalcFunctionRound.RoundNumber(number, digits, 0);
		}

		private static double RoundNumber(double number, double digits, int mode)
		{
			int places = (int)Math.Truncate(digits);
			if (places > 15)
				places = 15;

			double scale = Math.Pow(10, Math.Abs(places));
			if (Math.Abs(number) < 7.9e27 && places >= 0)
			{
				decimal value = (decimal)number;
				decimal factor = (decimal)scale;
				decimal scaled = value * factor;
				decimal rounded = mode == 0 ? Math.Round(scaled, MidpointRounding.AwayFromZero)
					: mode > 0 ? (scaled < 0 ? Math.Floor(scaled) : Math.Ceiling(scaled))
					: Math.Truncate(scaled);
				return (double)(rounded / factor);
			}

			double s = places >= 0 ? number * scale : number / scale;
			double r = mode == 0 ? Math.Round(s, MidpointRounding.AwayFromZero)
				: mode > 0 ? (s < 0 ? Math.Floor(s) : Math.Ceiling(s))
				: Math.Truncate(s);
			return places >= 0 ? r / scale : r * scale;
		}
	}
}
