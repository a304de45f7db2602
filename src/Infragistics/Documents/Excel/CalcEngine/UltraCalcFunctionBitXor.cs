/*
 * Evaluates BITXOR as the bitwise XOR of two range-checked integers, so 12 and 10 give 6.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionBitXor : UltraCalcFunctionBitOperation
	{
		protected override long Evaluate(long value1, long value2)
		{
			return value1 ^ value2;
		}

		public override string Name => "bitxor";
	}
}
