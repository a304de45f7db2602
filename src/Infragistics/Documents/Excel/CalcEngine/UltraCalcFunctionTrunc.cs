/*
 * Truncates a number, choosing the helper from the argument count. One argument goes through
 * CalculateOneNumber to Math.Truncate, which cuts toward zero, so -2.7 gives -2.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// TRUNC(number, [num_digits]): drops the digits after num_digits (0 when left out).
	/// </summary>
	internal class UltraCalcFunctionTrunc : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			if (argumentCount == 1)
				return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double number) => new ExcelCalcValue(Math.Truncate(number)));

			// Two arguments are passed to UltraCalcFunctionRound.Round with -1 as its third
			// argument.
			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, true, (double number, double digits) => UltraCalcFunctionRound.Round(number, digits, -1));
		}

		public override string Name => "trunc";

		public override int MinArgs => 1;

		public override int MaxArgs => 2;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
