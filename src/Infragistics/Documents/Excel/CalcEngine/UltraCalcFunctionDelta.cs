using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// DELTA(number1, [number2]): 1 when the numbers are equal (number2 is 0 when left out), else 0.
	/// </summary>
	internal class UltraCalcFunctionDelta : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			if (argumentCount == 1)
				return CalcFunctionUtilities.CalculateOneNumber(numberStack, false, (double a) => new ExcelCalcValue(a == 0 ? 1d : 0d));

			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, false, (double a, double b) => new ExcelCalcValue(a == b ? 1d : 0d));
		}

		public override string Name => "delta";

		public override int MinArgs => 1;

		public override int MaxArgs => 2;
	}
}
