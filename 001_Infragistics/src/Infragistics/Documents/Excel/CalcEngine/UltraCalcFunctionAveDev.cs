using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// AVEDEV(number1, ...): the average of the absolute deviations of the numbers from their mean. Numbers,
	/// logical values and text that reads as a number count when given directly; in references and arrays
	/// only numbers count. No number at all gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionAveDev : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			List<double> values = new List<double>();
			ExcelCalcValue error = UltraCalcFunctionMax.CollectNumbers(numberStack, argumentCount, values);
			if (error != null)
				return error;

			if (values.Count == 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			double mean = CalcFunctionUtilities.Average(values);

			// {4, 5, 6, 7, 5, 4, 3}: mean 34/7, absolute deviations add up to 8, so 8/7.
			double sum = 0;
			for (int i = 0; i < values.Count; i++)
				sum += Math.Abs(values[i] - mean);

			return new ExcelCalcValue(sum / values.Count);
		}

		#endregion //Evaluate

		#region CanParameterBeEnumerable

		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return true;
		}

		#endregion //CanParameterBeEnumerable

		#region Name

		public override string Name { get { return "avedev"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 1; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 255; } }

		#endregion //MaxArgs

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}

		#endregion //DoesParameterAllowIntermediateResultArray
	}
}
