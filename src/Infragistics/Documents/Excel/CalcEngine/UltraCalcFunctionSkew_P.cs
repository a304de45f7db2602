/*
 * Evaluates SKEW.P by calling the shared Skew method in population mode. The three-value minimum
 * and the zero-deviation check still apply.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionSkew_P : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcFunctionSkew.Skew(numberStack, argumentCount, isSamplePopulation: false);
		}

		public override string Name => "skew.p";

		public override int MinArgs => 1;

		public override int MaxArgs => int.MaxValue;
	}
}
