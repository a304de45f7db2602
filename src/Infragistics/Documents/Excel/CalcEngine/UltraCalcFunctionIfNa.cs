/*
 * Evaluates IFNA from two popped values. The first popped value is returned unchanged when the
 * second resolves to an #N/A error. Otherwise the second value's resolved form is returned, even
 * when it is some other error.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionIfNa : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue excelCalcValue = numberStack.Pop();
			ExcelCalcValue excelCalcValue2 = numberStack.Pop();
			object resolvedValue = excelCalcValue2.GetResolvedValue();
			if (resolvedValue is ExcelCalcErrorValue && ((ExcelCalcErrorValue)resolvedValue).Code == ExcelCalcErrorCode.NA)
			{
				return excelCalcValue;
			}
			return new ExcelCalcValue(resolvedValue);
		}

		public override int MaxArgs => 2;

		public override int MinArgs => 2;

		public override string Name => "ifna";
	}
}
