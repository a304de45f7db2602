/*
 * Converts text from one base to another. It reads the text into a signed value with the
 * base-to-decimal reader and writes that value with the decimal-to-base writer. Subclasses give
 * both radixes, both ranges and the input length limit. The optional places argument is popped
 * before the number because it sits on top of the stack.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	abstract class UltraCalcFunctionXBase2XBase : BuiltInFunctionBase
	{
		protected internal abstract long OriginalMinNumber { get; }
		protected internal abstract long OriginalMaxNumber { get; }
		protected internal abstract long NewMinNumber { get; }
		protected internal abstract long NewMaxNumber { get; }
		protected internal abstract int OriginalNumberSystem { get; }
		protected internal abstract int NewNumberSystem { get; }
		protected internal abstract long MaxLength { get; }

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			int places = 0;

			if (argumentCount == 2)
			{
				int value = numberStack.Pop().ToInt32();
				if (value <= 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
				places = value;
			}

			ExcelCalcValue ecv = numberStack.Pop();
			if (ecv.IsError)
				return new ExcelCalcValue(ecv.ToErrorValue());

			String value2 = ecv.ToString();
			if (value2.Length > MaxLength)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			ExcelCalcErrorValue error;
			long result = UltraCalcFunctionXBase2Dec.ConvertFromNumberSystem(
				numberStack.Culture, value2, 
				OriginalNumberSystem, OriginalMinNumber, OriginalMaxNumber,
				out error);

			if (error != null)
				return new ExcelCalcValue(error);

			// The decoded value must also fit the target range. For example, hex "200" is 512,
			// which is above the binary limit of 511, so it gives Num.
			if (result < NewMinNumber ||
				NewMaxNumber < result)
			{
				return new ExcelCalcValue( new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			// Negative values come out full width in the target radix; for example, binary
			// "1111111111" (−1) becomes hex "FFFFFFFFFF".
			String result2 = UltraCalcFunctionDec2XBase.ConvertToNumberSystem(
				result, NewNumberSystem, NewMinNumber, NewMaxNumber);

			if (places > 0)
			{
				// Places only pads. A result shorter than ten characters but longer than places is
				// an error, and ten-character results ignore places.
				if (result2.Length < 10 && result2.Length > places)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}
			else
			{
				// Without places, the minimum width is 1, so no padding is added.
				places = 1;
			}

			while (result2.Length < places)
				result2 = String.Format("{0}{1}", "0", result2);

			// Add any leading zeroes.
			return new ExcelCalcValue(result2);
		}

		#region Properties

		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 2; } }
		#endregion
	}
}
