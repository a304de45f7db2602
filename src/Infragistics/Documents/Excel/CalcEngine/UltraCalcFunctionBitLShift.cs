/*
 * Evaluates BITLSHIFT by passing the value and the count to the shared Shift helper. A positive
 * count shifts left and a negative count shifts right, so 5 with 2 gives 20.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionBitLShift : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, true, (double v, double s) => UltraCalcFunctionBitOperation.Shift(v, s));
		}

		public override string Name => "bitlshift";

		public sealed override int MinArgs => 2;

		public sealed override int MaxArgs => 2;
	}
}
