/*
 * Evaluates BITAND as the bitwise AND of two range-checked integers, so 12 and 10 give 8.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionBitAnd : UltraCalcFunctionBitOperation
	{
		protected override long Evaluate(long value1, long value2)
		{
			return value1 & value2;
		}

		public override string Name => "bitand";
	}
}
