using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// RANDBETWEEN(bottom, top): a random integer from bottom to top; bottom above top gives #NUM!. It is calculated again on every calculation.
	/// </summary>
	internal class UltraCalcFunctionRandBetween : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, false, (double bottom, double top) =>
			{
				double low = Math.Ceiling(bottom);
				double high = Math.Floor(top);
				if (low > high)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

				lock (UltraCalcFunctionRandBetween.random)
					return new ExcelCalcValue(low + Math.Floor(UltraCalcFunctionRandBetween.random.NextDouble() * (high - low + 1)));
			});
		}

		public override string Name => "randbetween";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;

		private static readonly Random random = new Random();
	}
}
