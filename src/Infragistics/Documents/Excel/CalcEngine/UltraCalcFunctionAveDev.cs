using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// AVEDEV(number1, ...): the average of the absolute deviations of the numbers from their mean, the numbers
	/// taken as MAX takes them; no number gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionAveDev : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			List<double> numbers = new List<double>();
			ExcelCalcValue error = UltraCalcFunctionMax.CollectNumbers(numberStack, argumentCount, numbers);
			if (error != null)
				return error;

			if (numbers.Count == 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			double mean = CalcFunctionUtilities.Average(numbers);
			double sum = 0;
			foreach (double number in numbers)
				sum += Math.Abs(number - mean);

			return new ExcelCalcValue(sum / numbers.Count);
		}

		public override string Name => "avedev";

		public override int MinArgs => 1;

		public override int MaxArgs => 255;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
