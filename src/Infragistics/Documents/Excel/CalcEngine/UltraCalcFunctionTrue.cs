/*
 * Takes no arguments (MinArgs and MaxArgs are both 0) and returns the logical value true on every
 * evaluation.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// TRUE(): the logical value TRUE.
	/// </summary>
	internal class UltraCalcFunctionTrue : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return new ExcelCalcValue(true);
		}

		public override string Name => "true";

		public override int MinArgs => 0;

		public override int MaxArgs => 0;
	}
}
