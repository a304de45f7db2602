using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// MULTINOMIAL(number1, ...): the factorial of the sum divided by the product of the factorials; a negative number gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionMultinomial : BuiltInFunctionBase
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

				number = Math.Truncate(number);
				if (number < 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

				numbers.Add(number);
			}

			// Built as a product of combinations so that the intermediate factorials do not overflow.
			double result = 1;
			double sum = 0;
			foreach (double number in numbers)
			{
				sum += number;
				double? combinations = UltraCalcFunctionCombin.Combinations(sum, number);
				if (combinations.HasValue == false)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

				result *= combinations.Value;
			}

			if (double.IsInfinity(result))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			return new ExcelCalcValue(result);
		}

		public override string Name => "multinomial";

		public override int MinArgs => 1;

		public override int MaxArgs => 255;
	}
}
