using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// GESTEP(number, [step]): 1 when the number is at least the step (0 when left out), else 0.
	/// </summary>
	internal class UltraCalcFunctionGeStep : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			if (argumentCount == 1)
				return CalcFunctionUtilities.CalculateOneNumber(numberStack, false, (double a) => new ExcelCalcValue(a >= 0 ? 1d : 0d));

			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, false, (double a, double step) => new ExcelCalcValue(a >= step ? 1d : 0d));
		}

		public override string Name => "gestep";

		public override int MinArgs => 1;

		public override int MaxArgs => 2;
	}
}
