/*
 * Implements FALSE, which takes no arguments; Evaluate pops nothing from the number stack and
 * returns the logical value false as an ExcelCalcValue.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// FALSE(): the logical value FALSE.
	/// </summary>
	internal class UltraCalcFunctionFalse : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return new ExcelCalcValue(false);
		}

		public override string Name => "false";

		public override int MinArgs => 0;

		public override int MaxArgs => 0;
	}
}
