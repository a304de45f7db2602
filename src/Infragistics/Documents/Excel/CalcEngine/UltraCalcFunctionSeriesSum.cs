/*
 * Computes a power series from four arguments. They come off the number stack last first. x, n and
 * m must be numbers, and the fourth argument is flattened into coefficients, each multiplied by x
 * to the power n, n+m, n+2m and so on.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// SERIESSUM(x, n, m, coefficients): the power series a1*x^n + a2*x^(n+m) + a3*x^(n+2m) + ... over the
	/// coefficients; a coefficient that is no number gives #VALUE!.
	/// </summary>
	internal class UltraCalcFunctionSeriesSum : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The stack holds the arguments in order, so the last one, the coefficients, is popped
			// first.
			ExcelCalcValue coefficientsValue = numberStack.Pop();
			ExcelCalcValue mValue = numberStack.Pop();
			ExcelCalcValue nValue = numberStack.Pop();
			ExcelCalcValue xValue = numberStack.Pop();
			if (xValue.IsError)
				return new ExcelCalcValue(xValue.ToErrorValue());
			if (nValue.IsError)
				return new ExcelCalcValue(nValue.ToErrorValue());
			if (mValue.IsError)
				return new ExcelCalcValue(mValue.ToErrorValue());

			double x, n, m;
			if (xValue.ToDouble(out x) == false || nValue.ToDouble(out n) == false || mValue.ToDouble(out m) == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			List<ExcelCalcValue> coefficients = new List<ExcelCalcValue>();
			// With no coefficients the loop never runs and the result is 0.
			ExcelCalcFunction.GetArguments(coefficients, coefficientsValue, false, false);

			double sum = 0;
			double power = n;
			foreach (ExcelCalcValue coefficient in coefficients)
			{
				if (coefficient.IsError)
					return new ExcelCalcValue(coefficient.ToErrorValue());

				double a;
				// Text is rejected even when it reads as a number.
				if (coefficient.IsString || coefficient.ToDouble(out a) == false)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

				// x=2, n=1, m=2 with coefficients 1 and 3 gives 1*2^1 + 3*2^3 = 2 + 24 = 26.
				sum += a * Math.Pow(x, power);
				power += m;
			}

			// An overflowing power, or a negative x to a fractional power, yields infinity or NaN,
			// which becomes #NUM!.
			if (double.IsNaN(sum) || double.IsInfinity(sum))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			return new ExcelCalcValue(sum);
		}

		public override string Name => "seriessum";

		public override int MinArgs => 4;

		public override int MaxArgs => 4;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return parameterIndex == 3;
		}
	}
}
