/*
 * Evaluates BITRSHIFT by negating the count before calling the shared Shift helper. So 13 with 2
 * gives 3, and a negative count shifts left instead.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionBitRShift : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, true, (double v, double s) => UltraCalcFunctionBitOperation.Shift(v, 0.0 - s));
		}

		public override string Name => "bitrshift";

		public sealed override int MinArgs => 2;

		public sealed override int MaxArgs => 2;
	}
}
