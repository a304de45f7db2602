using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// EXP(number): Returns e raised to the power of a number; a result too large for a number gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionExp : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => double.IsInfinity(Math.Exp(d)) ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num)) : new ExcelCalcValue(Math.Exp(d)));
		}

		public override string Name => "exp";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
