using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// MAX(number1, ...): the largest number; 0 when there is none.
	/// </summary>
	internal class UltraCalcFunctionMax : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			List<double> numbers = new List<double>();
			ExcelCalcValue error = UltraCalcFunctionMax.CollectNumbers(numberStack, argumentCount, numbers);
			if (error != null)
				return error;

			if (numbers.Count == 0)
				return new ExcelCalcValue(0d);

			double result = numbers[0];
			foreach (double number in numbers)
				result = Math.Max(result, number);

			return new ExcelCalcValue(result);
		}

		public override string Name => "max";

		public override int MinArgs => 1;

		public override int MaxArgs => 255;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}

		// Collects the numbers of the arguments by Excel's rules for SUM, MAX, MIN and PRODUCT: an argument
		// given directly counts when it is a number, a date, a logical value or text that reads as a number
		// (other text gives #VALUE!, an empty argument is skipped); in references and arrays only numbers and
		// dates count. An error anywhere is the result. Gives null when the numbers were collected.
		internal static ExcelCalcValue CollectNumbers(ExcelCalcNumberStack numberStack, int argumentCount, List<double> numbers)
		{
			ExcelCalcValue[] arguments = new ExcelCalcValue[argumentCount];
			for (int i = argumentCount - 1; i >= 0; i--)
				arguments[i] = numberStack.Pop();

			foreach (ExcelCalcValue argument in arguments)
			{
				if (argument.IsReference || argument.IsArray || argument.IsArrayGroup)
				{
					List<ExcelCalcValue> items = new List<ExcelCalcValue>();
					ExcelCalcFunction.GetArguments(items, argument, true, false);
					foreach (ExcelCalcValue item in items)
					{
						if (item.IsError)
							return new ExcelCalcValue(item.ToErrorValue());

						if (item.IsString || item.IsBoolean || item.IsNull)
							continue;

						double itemNumber;
						if (item.ToDouble(out itemNumber))
							numbers.Add(itemNumber);
					}

					continue;
				}

				if (argument.IsError)
					return new ExcelCalcValue(argument.ToErrorValue());

				if (argument.IsNull)
					continue;

				double number;
				if (argument.ToDouble(out number) == false)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

				numbers.Add(number);
			}

			return null;
		}
	}
}
