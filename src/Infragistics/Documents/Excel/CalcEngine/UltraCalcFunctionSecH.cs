/*
 * Evaluates SECH as one over the hyperbolic cosine, within the same plus or minus 134217728 bounds
 * as SEC. Because cosh is at least 1, results lie in (0, 1], and an input whose cosh overflows to
 * infinity, such as 1000, gives 0.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionSecH : BuiltInFunctionBase
	{
		private const double MinValue = -134217728.0;

		private const double MaxValue = 134217728.0;

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => (d <= -134217728.0 || d >= 134217728.0) ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num)) : new ExcelCalcValue(1.0 / Math.Cosh(d)));
		}

		public override string Name => "sech";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
