using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ISNONTEXT(value): TRUE for anything that is not text, an empty cell included.
	/// </summary>
	internal class UltraCalcFunctionIsNonText : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();
			return new ExcelCalcValue(!value.IsString);
		}

		public override string Name => "isnontext";

		public override int MinArgs => 1;

		public override int MaxArgs => 1;
	}
}
