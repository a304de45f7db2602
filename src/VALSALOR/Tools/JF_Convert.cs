using System;
using System.Globalization;
using System.Text;

namespace VALSALOR.Tools
{
    /// <summary>
    /// Conversions of text to numbers.
    /// </summary>
    public static class JF_Convert
    {
        /// <summary>
        /// The number at the start of a text, read like VB's Val: group characters (GroupChar_p) are
        /// dropped, DecimalChar_p is the decimal separator, reading stops at the first character that
        /// cannot belong to the number. Default_p when the text holds no leading number.
        /// Example: JF_Val("12,5 mm", ' ', ',', 0) = 12.5.
        /// </summary>
        public static double JF_Val(string Value_p, char GroupChar_p, char DecimalChar_p, double Default_p)
        {
            if (string.IsNullOrEmpty(Value_p))
            {
                return Default_p;
            }
            var number_l = new StringBuilder();
            bool decimalSeen_l = false;
            foreach (char c_l in Value_p.Trim())
            {
                if (c_l == GroupChar_p)
                {
                    continue;
                }
                if (char.IsDigit(c_l))
                {
                    number_l.Append(c_l);
                }
                else if (c_l == DecimalChar_p && !decimalSeen_l)
                {
                    decimalSeen_l = true;
                    number_l.Append('.');
                }
                else if ((c_l == '-' || c_l == '+') && number_l.Length == 0)
                {
                    number_l.Append(c_l);
                }
                else
                {
                    break;
                }
            }
            double result_l;
            if (double.TryParse(number_l.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out result_l))
            {
                return result_l;
            }
            return Default_p;
        }
    }
}
