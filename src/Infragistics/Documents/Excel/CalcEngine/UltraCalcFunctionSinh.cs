using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// SINH(number): Returns the hyperbolic sine of a number; a result too large for a number gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionSinh : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => double.IsInfinity(Math.Sinh(d)) ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num)) : new ExcelCalcValue(Math.Sinh(d)));
		}

		public override string Name => "sinh";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
