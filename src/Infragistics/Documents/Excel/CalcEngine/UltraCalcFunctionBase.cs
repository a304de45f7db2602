/*
 * Converts a non-negative whole number into text in a radix from 2 to 36, optionally left-padded
 * with zeros to a minimum length. Arguments come off the stack in reverse order and are first
 * checked for passed-in errors. They are then range-checked, and each range failure gives #NUM.
 * The digits are built from the least significant one upward.
 */
using System;
using System.Text;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionBase : BuiltInFunctionBase
    {
        #region Constants

        /// <summary>
        /// Exclusive upper bound for the number argument; values at or above it give #NUM.
        /// </summary>
        private const long MaxNumber = 9007199254740990;

        #endregion //Constants

        #region Base class overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue minLength = null;

            // The optional length is the last argument, so it sits on top of the stack and must be
            // popped before radix and number.
            if (argumentCount == 3)
                minLength = numberStack.Pop();

            ExcelCalcValue radix = numberStack.Pop();
            ExcelCalcValue number = numberStack.Pop();

            if (number.IsError)
                return new ExcelCalcValue(number.ToErrorValue());

            if (radix.IsError)
                return new ExcelCalcValue(radix.ToErrorValue());

            if (minLength != null && minLength.IsError)
                return new ExcelCalcValue(minLength.ToErrorValue());

            long value = number.ToInt64();
            long numberBase = radix.ToInt64();
            int valueMinLength;
            if (minLength != null)
                valueMinLength = minLength.ToInt();
            else
                valueMinLength = 1;

            if (value < 0 || value >= MaxNumber)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            if (numberBase < 2 || numberBase > 36)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            if (valueMinLength < 0 || valueMinLength > 255)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            StringBuilder result = new StringBuilder();
            long lngRadix = numberBase;

            // Each pass takes the lowest digit and prepends it. Example: 255 in radix 16 gives 15
            // ('F') and leaves 240 / 16 = 15, which gives another 'F', so the text is "FF". A
            // value of 0 skips the loop and leaves the builder empty.
            while (value > 0)
            {
                long digit = value % lngRadix;
                value -= digit;

                char c;
                if (digit < 10)
                    c = (char)('0' + digit);
                else
                    c = (char)('7' + digit);  // 7 = 'A' - 10

                result.Insert(0, c);
                value = (long)Math.Floor(value / (double)lngRadix);
            }

            // Padding also turns a zero value into "0" under the default length of 1, while an
            // explicit length of 0 yields empty text. Example: 5 in radix 2 with length 8 gives
            // "00000101".
            if (result.Length < valueMinLength)
                result.Insert(0, new String('0', valueMinLength - result.Length));

            return new ExcelCalcValue(result.ToString());
        }

        public override int MaxArgs
        {
            get { return 3; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override string Name
        {
            get { return "base"; }
        }

        #endregion //Base class overrides
    }
}
