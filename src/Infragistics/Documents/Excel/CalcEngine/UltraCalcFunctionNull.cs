/*
 * Gives an ExcelCalcValue holding null; it takes no arguments and reads nothing from the stack.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// NULL(): the null value.
	/// </summary>
	internal class UltraCalcFunctionNull : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return new ExcelCalcValue(null);
		}

		public override string Name => "null";

		/// <summary>
		/// Both bounds are 0, so only an empty argument list, as in NULL(), is accepted.
		/// </summary>
		public override int MinArgs => 0;

		public override int MaxArgs => 0;
	}
}
