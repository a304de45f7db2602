using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// SQRT(number): Returns the positive square root of a number; a negative number gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionSqrt : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => d < 0 ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num)) : new ExcelCalcValue(Math.Sqrt(d)));
		}

		public override string Name => "sqrt";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
