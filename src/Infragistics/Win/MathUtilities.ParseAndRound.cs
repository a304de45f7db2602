using System;
using System.Globalization;

namespace Infragistics.Win
{
    public partial class MathUtilities
    {
        /// <summary>
        /// Rounds a number to the 15 significant digits a worksheet shows, so that values that
        /// differ only beyond them (0.1 + 0.2 and 0.3) compare equal.
        /// </summary>
        public static double RoundToExcelDisplayValue(double value)
        {
            if (value == 0 || double.IsNaN(value) || double.IsInfinity(value))
                return value;

            return double.Parse(value.ToString("G15", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses a number written with the provider's decimal and group separators.
        /// </summary>
        public static bool DoubleTryParse(string s, IFormatProvider provider, out double result)
        {
            return double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, provider, out result);
        }

        /// <summary>
        /// Parses a decimal number written with the provider's decimal and group separators.
        /// </summary>
        public static bool DecimalTryParse(string s, IFormatProvider provider, out decimal result)
        {
            return decimal.TryParse(s, NumberStyles.Number, provider, out result);
        }
    }
}
