/*
 * Converts a decimal argument to text in another base; the binary, octal and hexadecimal
 * subclasses supply the allowed range and the radix. Evaluate pops the optional places argument
 * first, because it sits on top of the stack, and then pops the number. It rejects values outside
 * the range and calls ConvertToNumberSystem, which the base-to-base functions also reuse. Negative
 * numbers come out as two's-complement text filling the full ten-digit width, and places only pads
 * shorter results with leading zeros.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	abstract class UltraCalcFunctionDec2XBase : BuiltInFunctionBase
	{
		/// <summary>
		/// Each pair is the signed range of a ten-digit two's-complement value in that radix: 2^9
		/// for binary, 8^10 / 2 = 2^29 for octal and 16^10 / 2 = 2^39 for hexadecimal.
		/// </summary>
		internal const long MinNumberBin = -512;
		internal const long MaxNumberBin = 511;
		internal const long MinNumberOct = -536870912;
		internal const long MaxNumberOct = 536870911;
		internal const long MinNumberHex = -549755813888;
		internal const long MaxNumberHex = 549755813887;

		protected internal abstract long MinNumber { get; }
		protected internal abstract long MaxNumber { get; }
		protected internal abstract int NumberSystem { get; }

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

			long value2 = ecv.ToInt64();

			if (value2 < MinNumber || value2 > MaxNumber)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			String result = ConvertToNumberSystem(value2, NumberSystem, MinNumber, MaxNumber);

			if (places > 0)
			{
				// Places never rejects a ten-character result; a shorter result longer than places
				// does give Num. For example, 5 in binary is "101": places 2 gives Num, while
				// places 5 pads it to "00101".
				if (result.Length < 10 && result.Length > places)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}
			else
			{
				places = 1;
			}

			while (result.Length < places)
				result = String.Format("{0}{1}", "0", result);

			return new ExcelCalcValue(result);
		}

		#region Properties

		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 2; } }
		#endregion

		#region internal static methods

		/// <summary>
		/// Builds the digits by repeated division. minNumber and maxNumber define the width, so
		/// negatives can be written as two's complement.
		/// </summary>
		internal static String ConvertToNumberSystem(long number, int numberSystem,
			long minNumber, long maxNumber)
		{
			bool isNegative = false;

			// A negative number is shifted by −minNumber, and the sign bit −minNumber is then ORed
			// back in. For binary, −1 becomes −1 + 512 = 511, then 511 | 512 = 1023, which is
			// written 1111111111.
			if (number < 0)
			{
				number = number - minNumber;
				isNegative = true;
			}

			number &= maxNumber;
			if (isNegative)
			{
				number = number | -minNumber;
			}

			String result = String.Empty;

			// Zero needs an explicit digit because the loop below emits nothing when number is 0.
			if (number == 0)
				result = "0";

			while (number > 0)
			{
				// The formula starts to give the least significant digit first.
				// Later the digits for the number are appended to the left 
				long remainder = number % numberSystem;
				String remainderString;

				// Remainders 10 to 15 become the letters A to F, through ASCII code 65.
				if (remainder < 10)
					remainderString = remainder.ToString();
				else
				{
					remainder -= 10;
					char letter = (char)(remainder + 65);
					remainderString = letter.ToString();
				}

				result = String.Format("{0}{1}", remainderString, result);
				number = number / numberSystem;
			}

			return result;
		}
		#endregion
	}
}
