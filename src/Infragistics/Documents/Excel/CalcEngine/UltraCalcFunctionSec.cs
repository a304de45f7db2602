/*
 * Evaluates SEC as one over the cosine of a number in radians, so d = 0 gives 1. Inputs at or
 * beyond plus or minus 134217728 (2 to the 27th) return #NUM! and are never passed to Math.Cos.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionSec : BuiltInFunctionBase
	{
		private const double MinValue = -134217728.0;

		private const double MaxValue = 134217728.0;

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => (d <= -134217728.0 || d >= 134217728.0) ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num)) : new ExcelCalcValue(1.0 / Math.Cos(d)));
		}

		public override string Name => "sec";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
