using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ATAN2(x_num, y_num): the angle in radians of the point (x, y) from the x-axis; both 0 give #DIV/0!.
	/// </summary>
	internal class UltraCalcFunctionATan2 : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, true, (double x, double y) =>
				(x == 0 && y == 0) ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div)) : new ExcelCalcValue(Math.Atan2(y, x)));
		}

		public override string Name => "atan2";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
