/*
 * Converts Roman-numeral text to an integer by reading the letters right to left, ignoring their
 * case. Empty or whitespace-only text returns 0.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionArabic : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue argumentExcelValue = numberStack.Pop();
			string text = argumentExcelValue.ToString();
			int num = 0;
			if (!string.IsNullOrWhiteSpace(text))
			{
				text = text.Trim();
				// A leading minus sign is left out of the loop and negates the total at the end. A
				// lone '-' returns #NUM!.
				bool flag = text[0] == '-';
				if (flag && text.Length == 1)
				{
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
				}
				int num2 = flag ? 1 : 0;
				int num3 = 0;
				for (int num4 = text.Length - 1; num4 >= num2; num4--)
				{
					char c = text[num4];
					int num5 = -1;
					switch (c)
					{
					case 'M':
					case 'm':
						num5 = 1000;
						break;
					case 'D':
					case 'd':
						num5 = 500;
						break;
					case 'C':
					case 'c':
						num5 = 100;
						break;
					case 'L':
					case 'l':
						num5 = 50;
						break;
					case 'X':
					case 'x':
						num5 = 10;
						break;
					case 'V':
					case 'v':
						num5 = 5;
						break;
					case 'I':
					case 'i':
						num5 = 1;
						break;
					// Any other character returns #VALUE!, including a space between letters,
					// since Trim removes only outer spaces.
					default:
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
					}
					int num6 = num;
					int num7;
					if (num3 > num5)
					{
						num7 = -num5;
					}
					else
					{
						int num8 = num5;
						num7 = num8;
					}
					num = num6 + num7;
					if (num5 > num3)
					{
						num3 = num5;
					}
				}
				if (flag)
				{
					num = -num;
				}
			}
			return new ExcelCalcValue(num);
		}

		public override int MaxArgs => 1;

		public override int MinArgs => 1;

		public override string Name => "arabic";
	}
}
