/*
 * Always gives the error value #N/A; it takes no arguments and reads nothing from the stack.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// NA(): the error value #N/A.
	/// </summary>
	internal class UltraCalcFunctionNa : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
		}

		public override string Name => "na";

		/// <summary>
		/// Both bounds are 0, so only an empty argument list, as in NA(), is accepted.
		/// </summary>
		public override int MinArgs => 0;

		public override int MaxArgs => 0;
	}
}
