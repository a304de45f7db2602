/*
 * Pops one value and returns TRUE whenever it reports IsError, whatever the error code, and FALSE
 * otherwise.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ISERROR(value): TRUE for any error value.
	/// </summary>
	internal class UltraCalcFunctionIsError : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();
			return new ExcelCalcValue(value.IsError);
		}

		public override string Name => "iserror";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
