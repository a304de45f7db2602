using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// MOD(number, divisor): the remainder after dividing, with the sign of the divisor (number - divisor * INT(number / divisor)); a divisor of 0 gives #DIV/0!.
	/// </summary>
	internal class UltraCalcFunctionMod : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, true, (double number, double divisor) =>
			{
				if (divisor == 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

				return new ExcelCalcValue(number - divisor * Math.Floor(number / divisor));
			});
		}

		public override string Name => "mod";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
