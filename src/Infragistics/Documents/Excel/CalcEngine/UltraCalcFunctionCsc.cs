/*
 * Computes the cosecant of one argument. CalculateOneNumber passes the number to a lambda that
 * checks the range, then zero, and only then returns 1 / Math.Sin; for example, π/2 gives 1 / 1 =
 * 1.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Returns 1/sin(x); inputs at or beyond ±2^27 give #NUM!.
	/// </summary>
	internal class UltraCalcFunctionCsc : BuiltInFunctionBase
	{
		private const double MinValue = -134217728.0;

		private const double MaxValue = 134217728.0;

		/// <summary>
		/// Only an exact zero is caught: at Math.PI, Math.Sin returns about 1.22e-16, so the result
		/// is about 8.2e15 rather than #DIV/0!.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// At x = 0, Math.Sin is 0, so the result is #DIV/0!.
			return CalcFunctionUtilities.CalculateOneNumber(numberStack, true, (double d) => (d <= -134217728.0 || d >= 134217728.0) ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num)) : (d == 0.0) ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div)) : new ExcelCalcValue(1.0 / Math.Sin(d)));
		}

		public override string Name => "csc";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;

		/// <summary>
		/// Array intermediates are accepted for the single parameter, whether or not it came from a
		/// region reference.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
}
