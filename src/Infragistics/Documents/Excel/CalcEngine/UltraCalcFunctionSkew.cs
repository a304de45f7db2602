/*
 * Computes skewness for SKEW, and SKEW.P reuses the same static Skew method. The
 * isSamplePopulation flag is passed on to StDev and also picks the final scaling factor.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionSkew : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return Skew(numberStack, argumentCount, true);
		}

		internal static ExcelCalcValue Skew(ExcelCalcNumberStack numberStack, int argumentCount, bool isSamplePopulation)
		{
			return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.Normal, delegate(List<double> values)
			{
				// Fewer than three values return #DIV/0!, and so does a zero standard deviation,
				// such as when all values are equal. Both checks apply to SKEW.P as well.
				if (values.Count < 3)
				{
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));
				}
				double num = CalcFunctionUtilities.Sum(values);
				double mean = CalcFunctionUtilities.Mean(values.Count, num);
				double num2 = CalcFunctionUtilities.DevSq(values, mean);
				double num3 = CalcFunctionUtilities.StDev(num2, values.Count, isSamplePopulation);
				if (num3 == 0.0)
				{
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));
				}
				double num4 = 0.0;
				// Adds up the cube of each value's deviation from the mean divided by the standard
				// deviation. Symmetric data such as 1, 2, 3 cancels to 0.
				for (int i = 0; i < values.Count; i++)
				{
					double num5 = (values[i] - mean) / num3;
					num4 += num5 * num5 * num5;
				}
				double num6;
				if (!isSamplePopulation)
				{
					// In population mode the sum is scaled by 1/n.
					double num7 = 1.0;
					double count = values.Count;
					num6 = num7 / count;
				}
				else
				{
					// In sample mode the factor is n/((n-1)(n-2)), and the double cast makes the
					// product avoid int overflow. For n = 4 this is 4/6.
					num6 = values.Count / ((values.Count - 1) * (double)(values.Count - 2));
				}
				double num8 = num6;
				return new ExcelCalcValue(num8 * num4);
			});
		}

		public override string Name => "skew";

		public override int MinArgs => 1;

		public override int MaxArgs => int.MaxValue;
	}
}
