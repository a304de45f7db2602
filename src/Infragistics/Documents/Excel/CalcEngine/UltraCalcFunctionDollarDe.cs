using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// DOLLARDE(fractional_dollar, fraction): a price written as integer part and numerator over the fraction, as a decimal number; a fraction below 0 gives #NUM!, from 0 up to 1 #DIV/0!.
	/// </summary>
	internal class UltraCalcFunctionDollarDe : BuiltInFunctionBase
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
				return new ExcelCalcValue(integer + (dollar - integer) * Math.Pow(10, digits) / fraction);
			});
		}

		public override string Name => "dollarde";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;
	}
}
