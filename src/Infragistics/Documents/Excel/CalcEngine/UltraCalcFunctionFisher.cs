/*
 * Evaluates FISHER as half the natural log of (1+d)/(1-d), and returns #NUM! unless d lies
 * strictly between -1 and 1. For example, d = 0.5 gives ln 3 / 2 ≈ 0.5493.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionFisher : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, delegate(double d)
			{
				if (d <= -1.0 || d >= 1.0)
				{
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
				}
				double value2 = Math.Log((1.0 + d) / (1.0 - d)) / 2.0;
				return new ExcelCalcValue(value2);
			});
		}

		public override string Name => "fisher";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
