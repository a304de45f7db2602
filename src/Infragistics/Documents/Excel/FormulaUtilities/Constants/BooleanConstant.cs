/*
 * Represents a TRUE/FALSE constant inside a formula, read from and written to a record stream as
 * one value byte followed by seven padding bytes. Its CalcValue is the boxed bool, and ToString
 * gives the uppercase spreadsheet spelling whatever the culture.
 */
using System.Globalization;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Constants
{
    internal class BooleanConstant : Constant
    {
        /// <summary>
        /// Stays false when built with the parameterless constructor, until Load sets it.
        /// </summary>
        private bool value;

        public BooleanConstant()
        {
        }

        public BooleanConstant(bool value)
        {
            this.value = value;
        }

        public override object CalcValue
        {
            get { return value; }
        }

        public override byte ConstantCode
        {
            get { return 4; }
        }

        public override bool Equals(object obj)
        {
            BooleanConstant other = obj as BooleanConstant;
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
            // Any nonzero byte counts as true, so a stored 2 loads as true and is written back by
            // Save as 1.
            value = stream.ReadByteFromBuffer(ref data, ref dataIndex) != 0;
            // Skips the seven padding bytes so dataIndex lands on the next constant's code byte.
            stream.ReadBytesFromBuffer(7, ref data, ref dataIndex);
        }

        public override void Save(IBiffRecordStream stream)
        {
            // Writes only the payload; no code byte is written here.
            stream.WriteByte((byte)(value ? 1 : 0));
            stream.WriteByteArray(new byte[7]);
        }

        public override string ToString(CultureInfo culture)
        {
            return value ? "TRUE" : "FALSE";
        }
    }
}
