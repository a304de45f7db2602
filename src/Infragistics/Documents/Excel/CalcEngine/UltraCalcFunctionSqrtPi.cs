using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// SQRTPI(number): Returns the square root of a number multiplied by pi; a negative number gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionSqrtPi : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => d < 0 ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num)) : new ExcelCalcValue(Math.Sqrt(d * Math.PI)));
		}

		public override string Name => "sqrtpi";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
