/*
 * Evaluates CHOOSE. It pops the values, then the index, truncates the index and returns the value
 * it picks, counting from 1.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// CHOOSE(index_num, value1, ...): the value the index picks; an index below 1 or above the number of values gives #VALUE!.
	/// </summary>
	internal class UltraCalcFunctionChoose : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue[] values = new ExcelCalcValue[argumentCount - 1];
			// The stack gives the last argument first, so filling the array from its end keeps
			// values[0] as the first value after the index.
			for (int i = values.Length - 1; i >= 0; i--)
				values[i] = numberStack.Pop();

			ExcelCalcValue index = numberStack.Pop();
			if (index.IsError)
				return new ExcelCalcValue(index.ToErrorValue());

			double number;
			if (index.ToDouble(out number) == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// Truncating lets 2.9 pick the second value. A value such as 0.5 becomes 0 and fails
			// the check below.
			number = Math.Truncate(number);
			if (number < 1 || number > values.Length)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// The value is returned exactly as it was popped, so an error value among the choices
			// is passed through unchanged when picked.
			return values[(int)number - 1];
		}

		public override string Name => "choose";

		public override int MinArgs => 2;

		public override int MaxArgs => 255;
	}
}
