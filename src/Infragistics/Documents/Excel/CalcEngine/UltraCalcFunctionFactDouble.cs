using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// FACTDOUBLE(number): the double factorial (n * (n - 2) * ...) of the integer part of a number; a negative number below -1 gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionFactDouble : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) =>
			{
				double n = Math.Truncate(d);
				if (n < -1 || n > 300)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

				double result = 1;
				for (double i = n; i > 1; i -= 2)
					result *= i;

				return new ExcelCalcValue(result);
			});
		}

		public override string Name => "factdouble";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
