using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// POWER(number, power): a number raised to a power; 0 to a negative power gives #DIV/0!, 0^0 and a negative number to a fractional power give #NUM!.
	/// </summary>
	internal class UltraCalcFunctionPower : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, true, (double number, double power) =>
			{
				if (number == 0 && power == 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

				if (number == 0 && power < 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

				double result = Math.Pow(number, power);
				if (double.IsNaN(result) || double.IsInfinity(result))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

				return new ExcelCalcValue(result);
			});
		}

		public override string Name => "power";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
