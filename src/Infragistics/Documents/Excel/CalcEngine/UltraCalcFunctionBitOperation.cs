/*
 * Holds the shared range check for the two-argument bit functions and the Shift helper that
 * BITLSHIFT and BITRSHIFT call. Derived classes supply only the long operation, which runs after
 * both inputs pass.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal abstract class UltraCalcFunctionBitOperation : BuiltInFunctionBase
	{
		private const double Max = 281474976710656.0;

		protected abstract long Evaluate(long value1, long value2);

		protected sealed override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, true, delegate(double d1, double d2)
			{
				// Both arguments must be non-negative whole numbers below 2 to the 48th, or the
				// result is #NUM!. The long casts below depend on this.
				if (d1 < 0.0 || d2 < 0.0 || d1 % 1.0 != 0.0 || d2 % 1.0 != 0.0 || d1 >= 281474976710656.0 || d2 >= 281474976710656.0)
				{
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
				}
				return new ExcelCalcValue(Evaluate((long)d1, (long)d2));
			});
		}

		public sealed override int MinArgs => 2;

		public sealed override int MaxArgs => 2;

		internal static ExcelCalcValue Shift(double value, double shiftAmount)
		{
			if (value < 0.0 || value % 1.0 != 0.0 || value >= 281474976710656.0)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}
			// The count is truncated toward zero, so 2.7 shifts by 2. A count above 53 in either
			// direction returns #NUM!.
			int num = (int)Math.Abs(shiftAmount);
			if (num > 53)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}
			long num2 = (long)value;
			// A right shift runs on the long, so 20 with -2 gives 5.
			if (shiftAmount < 0.0)
			{
				num2 >>= num;
			}
			else
			{
				// Shifted as a double, since the result can pass the range of a long.
				return new ExcelCalcValue(value * Math.Pow(2.0, num));
			}
			return new ExcelCalcValue(num2);
		}
	}
}
