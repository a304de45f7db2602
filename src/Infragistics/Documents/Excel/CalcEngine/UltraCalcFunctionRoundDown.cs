/*
 * Rounds toward zero to the given digits by passing mode -1 to ROUND's shared Round helper.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ROUNDDOWN(number, num_digits): rounds toward zero to the digits.
	/// </summary>
	internal class UltraCalcFunctionRoundDown : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Mode -1 truncates the scaled number: ROUNDDOWN(-2.57, 1) scales to -25.7, truncates
			// to -25 and gives -2.5.
			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, true, (double number, double digits) => UltraCalcFunctionRound.Round(number, digits, -1));
		}

		public override string Name => "rounddown";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
