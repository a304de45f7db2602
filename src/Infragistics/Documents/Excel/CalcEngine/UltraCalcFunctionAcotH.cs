/*
 * Evaluates ACOTH for one number as half the natural log of (d+1)/(d-1), and returns #NUM! when
 * the magnitude is 1 or less.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionAcotH : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, delegate(double d)
			{
				// Inside [-1, 1] the ratio is zero, negative or divides by zero. For example, d =
				// 3 gives ln(4/2)/2 ≈ 0.3466, and d = -3 gives -0.3466.
				if (Math.Abs(d) <= 1.0)
				{
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
				}
				double value2 = Math.Log((d + 1.0) / (d - 1.0)) / 2.0;
				return new ExcelCalcValue(value2);
			});
		}

		public override string Name => "acoth";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
