/*
 * Finds the least common multiple of the integer parts of all the arguments. It first checks and
 * truncates every number, then folds the numbers one by one into a running multiple with the
 * shared Gcd helper.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// LCM(number1, ...): the least common multiple of the integer parts; a negative number gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionLcm : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			List<ExcelCalcValue> arguments = new List<ExcelCalcValue>(argumentCount);
			// The arguments come off the stack last first; the order does not change the result.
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

				number = Math.Truncate(number);
				if (number < 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

				numbers.Add(number);
			}

			double result = 1;
			foreach (double number in numbers)
			{
				// Every number has already passed the sign check, so a 0 anywhere gives 0.
				if (number == 0)
					return new ExcelCalcValue(0d);

				// Dividing before multiplying keeps the running value no larger than the result:
				// for 4 and 6, 1/1*4 = 4, then 4/2*6 = 12.
				result = result / UltraCalcFunctionGcd.Gcd(result, number) * number;
			}

			return new ExcelCalcValue(result);
		}

		public override string Name => "lcm";

		public override int MinArgs => 1;

		public override int MaxArgs => 255;
	}
}
