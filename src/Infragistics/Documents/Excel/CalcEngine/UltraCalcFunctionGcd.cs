/*
 * Computes the greatest common divisor of all the arguments. Each argument is flattened into
 * single values and truncated; errors, non-numbers and negatives are rejected. The remaining
 * numbers are then folded pairwise with Euclid's algorithm.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// GCD(number1, ...): the greatest common divisor of the integer parts; a negative number gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionGcd : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			List<ExcelCalcValue> arguments = new List<ExcelCalcValue>(argumentCount);
			for (int i = 0; i < argumentCount; i++)
				ExcelCalcFunction.GetArguments(arguments, numberStack.Pop(), true, false);

			List<double> numbers = new List<double>(arguments.Count);
			foreach (ExcelCalcValue argument in arguments)
			{
				if (argument.IsError)
					return new ExcelCalcValue(argument.ToErrorValue());

				double number;
				if (argument.ToDouble(out number) == false)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

				// Truncating toward zero turns -0.5 into -0, which is not below 0, so it counts as
				// 0 rather than giving #NUM!.
				number = Math.Truncate(number);
				if (number < 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

				numbers.Add(number);
			}

			// Starting from 0 works because Gcd(0, n) is n; if every argument is 0, the result
			// stays 0.
			double result = 0;
			foreach (double number in numbers)
				result = UltraCalcFunctionGcd.Gcd(result, number);

			return new ExcelCalcValue(result);
		}

		public override string Name => "gcd";

		public override int MinArgs => 1;

		public override int MaxArgs => 255;

		/// <summary>
		/// Euclid's algorithm: Gcd(12, 18) steps through (18, 12), (12, 6) and (6, 0), and gives 6.
		/// </summary>
		internal static double Gcd(double a, double b)
		{
			while (b != 0)
			{
				double remainder = a % b;
				a = b;
				b = remainder;
			}

			return a;
		}
	}
}
