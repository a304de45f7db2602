/*
 * Evaluates COMBINA through CalculateTwoNumbers. Both numbers are truncated, and the count of
 * combinations with repetition comes from COMBIN's Combinations helper.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// COMBINA(number, number_chosen): the number of combinations with repetitions, COMBIN(number + number_chosen - 1, number_chosen); negative numbers give #NUM!.
	/// </summary>
	internal class UltraCalcFunctionCombina : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, true, (double n, double k) =>
			{
				n = Math.Truncate(n);
				k = Math.Truncate(k);
				// With n of 0 and k above 0 there is nothing to choose from, so the result is
				// #NUM!; COMBINA(0, 0) goes on to the k == 0 case.
				if (n < 0 || k < 0 || (n == 0 && k > 0))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

				// This case is handled here because otherwise n + k - 1 would be -1 when n is 0,
				// and Combinations would return null.
				if (k == 0)
					return new ExcelCalcValue(1d);

				// Example: COMBINA(4, 3) calls Combinations(6, 3), which gives 20.
				double? result = UltraCalcFunctionCombin.Combinations(n + k - 1, k);
				return result.HasValue ? new ExcelCalcValue(result.Value) : new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			});
		}

		public override string Name => "combina";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;
	}
}
