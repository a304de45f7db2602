using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// TRIMMEAN(array, percent): the mean of the numbers of array after the given fraction of them is left out,
	/// half from the top and half from the bottom. The number left out is rounded down to a multiple of 2.
	/// A percent below 0 or above 1, or nothing left to average, gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionTrimMean : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue percentArgument = numberStack.Pop();

			List<double> values = new List<double>();
			ExcelCalcValue error = UltraCalcFunctionMax.CollectNumbers(numberStack, 1, values);
			if (error != null)
				return error;

			if (percentArgument.IsError)
				return new ExcelCalcValue(percentArgument.ToErrorValue());

			double percent;
			if (percentArgument.ToDouble(out percent) == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			if (percent < 0 || percent > 1)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// 20 values with 0.2: 4 are left out, the 2 smallest and the 2 largest.
			int trimEachSide = (int)Math.Floor(values.Count * percent / 2);
			int remaining = values.Count - (2 * trimEachSide);
			if (remaining <= 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			values.Sort();

			double sum = 0;
			for (int i = trimEachSide; i < values.Count - trimEachSide; i++)
				sum += values[i];

			return new ExcelCalcValue(sum / remaining);
		}

		#endregion //Evaluate

		#region CanParameterBeEnumerable

		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return parameterIndex == 0;
		}

		#endregion //CanParameterBeEnumerable

		#region Name

		public override string Name { get { return "trimmean"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 2; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 2; } }

		#endregion //MaxArgs

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return parameterIndex == 0;
		}

		#endregion //DoesParameterAllowIntermediateResultArray
	}
}
