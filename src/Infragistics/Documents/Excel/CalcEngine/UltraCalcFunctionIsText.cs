/*
 * Gives TRUE only when its one argument is a string value and FALSE for every other kind of value.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ISTEXT(value): TRUE for text.
	/// </summary>
	internal class UltraCalcFunctionIsText : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();
			// IsString is the only test made, so an error argument gives FALSE instead of being
			// passed on.
			return new ExcelCalcValue(value.IsString);
		}

		public override string Name => "istext";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
