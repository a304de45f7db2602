using System;
using System.Text;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// ROMAN(number, [form]): the number (0 to 3999, integer part) as a Roman numeral text. Form 0 (or TRUE, or
	/// left out) is the classic form; forms 1 to 4 (FALSE is 4) allow ever wider subtractive pairs, so that
	/// 499 is CDXCIX, LDVLIV, XDIX, VDIV and ID. A number or form out of range gives #VALUE!.
	/// </summary>
	internal class UltraCalcFunctionRoman : BuiltInFunctionBase
	{
		private static readonly char[] Letters = { 'M', 'D', 'C', 'L', 'X', 'V', 'I' };
		private static readonly int[] Values = { 1000, 500, 100, 50, 10, 5, 1 };

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue formValue = argumentCount == 2 ? numberStack.Pop() : null;
			ExcelCalcValue numberValue = numberStack.Pop();
			if (numberValue.IsError)
				return new ExcelCalcValue(numberValue.ToErrorValue());

			double form = 0;
			if (formValue != null && formValue.IsNull == false)
			{
				if (formValue.IsError)
					return new ExcelCalcValue(formValue.ToErrorValue());

				if (formValue.IsBoolean)
					form = formValue.ToBoolean() ? 0 : 4;
				else if (formValue.ToDouble(out form) == false)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			double number;
			if (numberValue.ToDouble(out number) == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			number = Math.Truncate(number);
			form = Math.Truncate(form);
			if (number < 0 || number > 3999 || form < 0 || form > 4)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			return new ExcelCalcValue(UltraCalcFunctionRoman.ToRoman((int)number, (int)form));
		}

		// For each power of ten from the thousands down: a digit of 4 or 9 is written as a subtractive pair,
		// whose smaller letter may, in the wider forms, be a smaller letter still when what is left allows it;
		// any other digit is an optional five-letter followed by ones.
		internal static string ToRoman(int number, int form)
		{
			StringBuilder result = new StringBuilder();
			int rest = number;
			for (int index = 0; index < Values.Length; index += 2)
			{
				int digit = rest / Values[index];
				if (digit % 5 == 4)
				{
					int larger = digit == 4 ? index - 1 : index - 2;
					int smaller = index;
					for (int step = 0; step < form && smaller < Values.Length - 1; step++)
					{
						if (Values[larger] - Values[smaller + 1] <= rest)
							smaller++;
						else
							break;
					}

					result.Append(Letters[smaller]).Append(Letters[larger]);
					rest = rest + Values[smaller] - Values[larger];
				}
				else
				{
					if (digit > 4)
						result.Append(Letters[index - 1]);

					result.Append(Letters[index], digit % 5);
					rest %= Values[index];
				}
			}

			return result.ToString();
		}

		public override string Name => "roman";

		public override int MinArgs => 1;

		public override int MaxArgs => 2;
	}
}
