/*
 * Pops one value and returns TRUE only when it reports IsBoolean; numbers and text that look
 * logical give FALSE.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ISLOGICAL(value): TRUE for a logical value.
	/// </summary>
	internal class UltraCalcFunctionIsLogical : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();
			return new ExcelCalcValue(value.IsBoolean);
		}

		public override string Name => "islogical";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
