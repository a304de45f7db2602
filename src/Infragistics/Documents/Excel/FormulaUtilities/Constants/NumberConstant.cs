/*
 * Represents a numeric formula constant holding a double, whose eight-byte payload is read and
 * written directly as a double with no padding. CalcValue boxes the double, equality compares with
 * the double == operator, and the text form follows the given culture's number format.
 */
using System;
using System.Globalization;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Constants
{
    internal class NumberConstant : Constant
    {
        /// <summary>
        /// Zero after the parameterless constructor until Load fills it.
        /// </summary>
        private double value;

        public NumberConstant()
        {
        }

        public NumberConstant(double value)
        {
            this.value = value;
        }

        public override object CalcValue
        {
            get { return value; }
        }

        public override byte ConstantCode
        {
            get { return 1; }
        }

        public override bool Equals(object obj)
        {
            NumberConstant other = obj as NumberConstant;
            if (other != null)
                return other.value == value;

            return false;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override void Load(IBiffRecordStream stream, ref byte[] data, ref int dataIndex)
        {
            // Reads the whole payload at once, leaving dataIndex at the next constant's code byte.
            value = stream.ReadDoubleFromBuffer(ref data, ref dataIndex);
        }

        public override void Save(IBiffRecordStream stream)
        {
            stream.WriteDouble(value);
        }

        public override string ToString(CultureInfo culture)
        {
            // Formatting depends on the culture passed in, so 1.5 becomes "1,5" in a culture whose
            // decimal separator is a comma.
            return value.ToString(culture);
        }
    }
}
