/*
 * Converts text in base 2, 8 or 16 to a signed decimal value; the subclasses supply the radix, the
 * range and the maximum length. Evaluate passes an error argument through and enforces the length
 * limit, then calls ConvertFromNumberSystem. The base-to-base functions also call that method to
 * read their input. Digits are added up from the rightmost character, and results above the
 * positive limit wrap into the negative half as ten-digit two's complement.
 */
using System;
using System.Text;
using System.Globalization;

namespace Infragistics.Documents.Excel.CalcEngine
{
	abstract class UltraCalcFunctionXBase2Dec : BuiltInFunctionBase
	{
		protected internal abstract long MinNumber { get; }
		protected internal abstract long MaxNumber { get; }
		protected internal abstract int NumberSystem { get; }
		protected internal abstract long MaxLength { get; }

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue ecv = numberStack.Pop();
			if ( ecv.IsError )
				return new ExcelCalcValue(ecv.ToErrorValue());

			String value = ecv.ToString();
			// The length check uses the untrimmed text, so surrounding spaces count toward
			// MaxLength.
			if ( value.Length > MaxLength )
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			ExcelCalcErrorValue error;
			long result = ConvertFromNumberSystem(numberStack.Culture, value, NumberSystem, MinNumber, MaxNumber, out error);

			if (error != null)
				return new ExcelCalcValue(error);

			return new ExcelCalcValue(result);
		}

		#region Properties

		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 1; } }
		#endregion

		#region internal static methods

		internal static long ConvertFromNumberSystem(
			CultureInfo culture,
			String number, int numberSystem,
			long minNumber, long maxNumber,
			out ExcelCalcErrorValue error)
		{
			error = null;

			number = number.Trim();
			long result = 0;

			int length = number.Length;
			char[] array = number.ToCharArray();
			long constant = 1;
			char invalid = '\0';
			// Walking right to left lets constant hold each digit's place value. For binary "101",
			// the sum is 1·1 + 0·2 + 1·4 = 5.
			for (int i = length - 1; i >= 0; i--)
			{
				char thisChar = array[i];

				if(thisChar == '-')
					continue;

				long value;
				// Each character is first parsed as a single decimal digit. Letters fail the parse
				// and are mapped through their code, so 'A' (65) gives 10 and 'F' gives 15.
				bool success = long.TryParse(thisChar.ToString(),
					NumberStyles.Float | NumberStyles.AllowThousands,
					culture,
					out value);

				if (success == false)
				{
					value = (long)thisChar - 65;
					value = value + 10;
				}


				// A digit at or above the radix, such as '2' in binary, is recorded and does not
				// advance the place value. Because the scan runs right to left, the leftmost bad
				// character is the one named in the error.
				if (value >= numberSystem)
				{
					invalid = thisChar;
				}
				else
				{
					result = result + (value * constant);
					constant = constant * numberSystem;
				}
			}

			if (invalid != '\0')
			{
				error = new ExcelCalcErrorValue(
					ExcelCalcErrorCode.Num,
					Utilities.GetString("Error_InvalidNumberSystemDigit", invalid, number, numberSystem));
				return 0;
			}

			// Values above maxNumber are the negative half of the full width, so the size of the
			// range is subtracted. For binary, "1111111111" is 1023, and 1023 − 1024 = −1.
			if (maxNumber < result)
			{
				result = result - (maxNumber - minNumber + 1);
			}

			return result;
		}

		/// <summary>
		/// Array intermediate results are allowed only when the argument does not come from a
		/// region reference.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return isCreatedFromRegionReference == false;
		}
		#endregion
	}
}
