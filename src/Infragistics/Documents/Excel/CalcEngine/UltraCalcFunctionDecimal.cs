/*
 * Parses text written in a radix from 2 to 36 into its numeric value. Text longer than 255
 * characters gives #VALUE. A bad radix, or any character that is not a digit below the radix,
 * gives #NUM. Accumulation uses long arithmetic while radix to the power of the length stays
 * within 2^63 and switches to double beyond that.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionDecimal : BuiltInFunctionBase
    {
        #region Constants

        private const long MaxNumber = 9007199254740990;

        #endregion //Constants

        #region Base class overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // Radix is the second argument, so it is popped before the text.
            ExcelCalcValue radix = numberStack.Pop();
            ExcelCalcValue text = numberStack.Pop();

            if (text.IsError)
                return new ExcelCalcValue(text.ToErrorValue());

            if (radix.IsError)
                return new ExcelCalcValue(radix.ToErrorValue());

            string numberText = text.ToString();
            long intRadix = radix.ToInt64();

            if (numberText.Length > 255)
                return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );

            if (intRadix < 2 || intRadix > 36)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            // Radix to the power of the length bounds what the digits can reach; above
            // 9223372036854775808 (2^63) the value may not fit in a long, so the double loop is
            // used.
            if (Math.Pow(intRadix, numberText.Length) > 9223372036854775808)
            {
                double d = 1;
                double result = 0;
                for (int i = numberText.Length - 1; i >= 0; i--)
                {
                    char c = numberText[i];
                    int digit;

                    // Letters of either case stand for 10 to 35. Any other character gets
                    // int.MaxValue, which is never below a radix, so the check after it gives
                    // #NUM.
                    if (c >= '0' && c <= '9')
                        digit = c - '0';
                    else if (c >= 'a' && c <= 'z')
                        digit = c - 'a' + 10;
                    else if (c >= 'A' && c <= 'Z')
                        digit = c - 'A' + 10;
                    else
                        digit = int.MaxValue;

                    if (digit >= intRadix)
                        return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

                    result += d * digit;
                    d = d * intRadix;
                }
                return new ExcelCalcValue(result);
            }
            else
            {
                long d = 1;
                long result = 0;
                // Digits are read right to left while d holds the place value. Example: "FF" in
                // radix 16 gives 15 × 1 + 15 × 16 = 255, and empty text skips the loop and yields
                // 0.
                for (int i = numberText.Length - 1; i >= 0; i--)
                {
                    char c = numberText[i];
                    int digit;

                    if (c >= '0' && c <= '9')
                        digit = c - '0';
                    else if (c >= 'a' && c <= 'z')
                        digit = c - 'a' + 10;
                    else if (c >= 'A' && c <= 'Z')
                        digit = c - 'A' + 10;
                    else
                        digit = int.MaxValue;

                    if (digit >= intRadix)
                        return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

                    result += d * digit;
                    d = d * intRadix;
                }
                return new ExcelCalcValue(result);
            }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override string Name
        {
            get { return "decimal"; }
        }

        #endregion //Base class overrides
    }
}
