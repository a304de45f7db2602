using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// DOLLARFR(decimal_dollar, fraction): a decimal price written as integer part and numerator over the fraction; a fraction below 0 gives #NUM!, from 0 up to 1 #DIV/0!.
	/// </summary>
	internal class UltraCalcFunctionDollarFr : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, false, (double dollar, double fraction) =>
			{
				fraction = Math.Truncate(fraction);
				if (fraction < 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
				if (fraction == 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

				double integer = Math.Truncate(dollar);
				double digits = Math.Ceiling(Math.Log10(fraction));
				return new ExcelCalcValue(integer + (dollar - integer) * fraction / Math.Pow(10, digits));
			});
		}

		public override string Name => "dollarfr";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;
	}
}
