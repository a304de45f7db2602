/*
 * Pops one value and returns TRUE exactly when it reports IsNull, which is how an empty cell shows
 * up here.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ISBLANK(value): TRUE for an empty cell.
	/// </summary>
	internal class UltraCalcFunctionIsBlank : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();
			return new ExcelCalcValue(value.IsNull);
		}

		public override string Name => "isblank";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
