using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// FACT(number): the factorial of the integer part of a number; a negative number, or one whose factorial is too large, gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionFact : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) =>
			{
				double n = Math.Truncate(d);
				if (n < 0 || n > 170)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

				double result = 1;
				for (int i = 2; i <= n; i++)
					result *= i;

				return new ExcelCalcValue(result);
			});
		}

		/// <summary>
		/// The product number * (number - step) * (number - 2 step) ... of the terms above 0: the factorial for
		/// a step of 1, the double factorial for 2; 1 for a number below 1.
		/// </summary>
		internal static double Factorial(int number, int step)
		{
			double result = 1;
			for (int i = number; i > 0; i -= step)
				result *= i;

			return result;
		}

		public override string Name => "fact";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
