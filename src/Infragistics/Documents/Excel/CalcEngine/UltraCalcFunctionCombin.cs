using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// COMBIN(number, number_chosen): the number of combinations; negative numbers, or more chosen than there are, give #NUM!.
	/// </summary>
	internal class UltraCalcFunctionCombin : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, true, (double n, double k) =>
			{
				double? result = UltraCalcFunctionCombin.Combinations(n, k);
				return result.HasValue ? new ExcelCalcValue(result.Value) : new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			});
		}

		public override string Name => "combin";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;

		// The number of ways to choose k of n (the integer parts); null when n or k is negative or k > n.
		internal static double? Combinations(double n, double k)
		{
			n = Math.Truncate(n);
			k = Math.Truncate(k);
			if (n < 0 || k < 0 || k > n)
				return null;

			if (k > n - k)
				k = n - k;

			double result = 1;
			for (int i = 1; i <= k; i++)
				result = result * (n - k + i) / i;

			return Math.Round(result);
		}
	}
}
