using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// COSH(number): Returns the hyperbolic cosine of a number; a result too large for a number gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionCosh : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => double.IsInfinity(Math.Cosh(d)) ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num)) : new ExcelCalcValue(Math.Cosh(d)));
		}

		public override string Name => "cosh";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
