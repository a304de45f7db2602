/*
 * Rounds away from zero to the given digits by passing mode 1 to ROUND's shared Round helper.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ROUNDUP(number, num_digits): rounds away from zero to the digits.
	/// </summary>
	internal class UltraCalcFunctionRoundUp : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Mode 1 takes the ceiling of a positive scaled number and the floor of a negative
			// one, so 2.41 to 1 digit gives 2.5 and -2.41 gives -2.5.
			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, true, (double number, double digits) => UltraCalcFunctionRound.Round(number, digits, 1));
		}

		public override string Name => "roundup";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
