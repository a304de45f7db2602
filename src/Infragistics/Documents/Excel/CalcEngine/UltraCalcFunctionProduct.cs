/*
 * Multiplies the numbers among the arguments as collected by MAX's CollectNumbers, so PRODUCT(2,
 * "3") gives 6 while text inside a referenced range is skipped. An error from collecting becomes
 * the result.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// PRODUCT(number1, ...): the product of the numbers; 0 when there is none.
	/// </summary>
	internal class UltraCalcFunctionProduct : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			List<double> numbers = new List<double>();
			ExcelCalcValue error = UltraCalcFunctionMax.CollectNumbers(numberStack, argumentCount, numbers);
			if (error != null)
				return error;

			// An empty collection gives 0, not the 1 that the product loop starts from.
			if (numbers.Count == 0)
				return new ExcelCalcValue(0d);

			double result = 1;
			foreach (double number in numbers)
				result *= number;

			return new ExcelCalcValue(result);
		}

		public override string Name => "product";

		public override int MinArgs => 1;

		public override int MaxArgs => 255;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
