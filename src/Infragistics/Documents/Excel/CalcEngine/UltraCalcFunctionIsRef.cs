/*
 * Pops one value and returns TRUE only when it reports IsReference; plain numbers, text and errors
 * give FALSE.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ISREF(value): TRUE for a reference.
	/// </summary>
	internal class UltraCalcFunctionIsRef : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();
			return new ExcelCalcValue(value.IsReference);
		}

		public override string Name => "isref";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
