using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// MROUND(number, multiple): the number rounded half away from zero to a multiple; a number and multiple of different signs give #NUM!.
	/// </summary>
	internal class UltraCalcFunctionMRound : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateTwoNumbers(numberStack, false, (double number, double multiple) =>
			{
				if (multiple == 0)
					return new ExcelCalcValue(0d);

				if ((number < 0 && multiple > 0) || (number > 0 && multiple < 0))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

				return new ExcelCalcValue(Math.Round(number / multiple, MidpointRounding.AwayFromZero) * multiple);
			});
		}

		public override string Name => "mround";

		public override int MinArgs => 2;

		public override int MaxArgs => 2;
	}
}
