/*
 * Models a value that is either a number or the word auto, where auto is stored as a null Value.
 * ParseHelper turns attribute text into that form for the derived parse methods, and ToXLSX turns
 * it back into text. So Auto and a null Value always agree.
 */
using System;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    // <simpleType name="ST_DoubleOrAutomatic">
    // <union memberTypes="ST_Double xsd:string">
    internal class DoubleOrAutoBase
    {
        public const string AUTO = "auto";

        public bool Auto
        {
            get
            {
                return this.Value == null;
            }
        }

        public double? Value { get; set; }

        /// <summary>
        /// "AUTO" in any case gives null. "1,000.5" gives 1000.5 because thousands separators are
        /// allowed. Text that fails to parse, such as "abc", also gives null, so it is later
        /// treated as auto.
        /// </summary>
        internal static void ParseHelper(string attributeValue, out double? value)
        {
            value = null;
            double temp;
            if (!string.Equals(attributeValue, AUTO, StringComparison.InvariantCultureIgnoreCase)
                && double.TryParse(attributeValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out temp))
            {
                value = temp;
            }
        }

        /// <summary>
        /// A null Value is written as "auto", and 2.5 is written as "2.5" in invariant form, which
        /// ParseHelper reads back as the same value.
        /// </summary>
        internal string ToXLSX()
        {
            if (this.Value == null)
            {
                return AUTO;
            }
            else
            {
                return this.Value.Value.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
