using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// TRIMMEAN(array, percent): the mean of the numbers of the array without the fraction percent of them,
	/// half from the top and half from the bottom (the count left out rounded down to an even number); a
	/// percent below 0 or not below 1, or no number, gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionTrimMean : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue percentValue = numberStack.Pop();
			if (percentValue.IsError)
				return new ExcelCalcValue(percentValue.ToErrorValue());

			List<double> numbers = new List<double>();
			ExcelCalcValue error = UltraCalcFunctionMax.CollectNumbers(numberStack, 1, numbers);
			if (error != null)
				return error;

			double percent;
			if (percentValue.ToDouble(out percent) == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			if (percent < 0 || percent >= 1 || numbers.Count == 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			numbers.Sort();
			int excluded = (int)Math.Floor(numbers.Count * percent / 2);

			double sum = 0;
			for (int i = excluded; i < numbers.Count - excluded; i++)
				sum += numbers[i];

			return new ExcelCalcValue(sum / (numbers.Count - 2 * excluded));
		}

		public override string Name => "trimmean";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return parameterIndex == 0;
		}
	}
}
