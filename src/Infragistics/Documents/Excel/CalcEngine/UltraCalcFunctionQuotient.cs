/*
 * Divides the first number by the second and drops the fraction; CalculateTwoNumbers reads the two
 * numbers.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// QUOTIENT(numerator, denominator): the integer part of a division; a denominator of 0 gives #DIV/0!.
	/// </summary>
	internal class UltraCalcFunctionQuotient : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, true, (double numerator, double denominator) =>
			{
				// This check comes first because dividing by 0 would give an infinity instead of
				// an error.
				if (denominator == 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

				// Truncation goes toward zero, so -7 / 2 = -3.5 gives -3, not -4.
				return new ExcelCalcValue(Math.Truncate(numerator / denominator));
			});
		}

		public override string Name => "quotient";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
