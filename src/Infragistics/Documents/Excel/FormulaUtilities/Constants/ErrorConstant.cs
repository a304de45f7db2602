/*
 * Represents an error constant such as a #-style error value within a formula, stored as one error
 * byte plus seven padding bytes. Load maps the byte through ErrorValue.FromValue, Save writes that
 * value's byte back, and CalcValue converts the error into the form the calculation engine uses.
 */
using System.Globalization;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Constants
{
    internal class ErrorConstant : Constant
    {
        /// <summary>
        /// Null after the parameterless constructor until Load assigns it.
        /// </summary>
        private ErrorValue value;

        public ErrorConstant()
        {
        }

        public ErrorConstant(ErrorValue value)
        {
            this.value = value;
        }

        public override object CalcValue
        {
            get { return value.ToCalcErrorValue(); }
        }

        public override byte ConstantCode
        {
            get { return 16; }
        }

        public override bool Equals(object obj)
        {
            ErrorConstant other = obj as ErrorConstant;
            if (other != null)
                return object.ReferenceEquals(other.value, value);

            return false;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override void Load(IBiffRecordStream stream, ref byte[] data, ref int dataIndex)
        {
            // The byte read here is the one Save later writes back through value.Value, so a load
            // followed by a save keeps the same error byte.
            value = ErrorValue.FromValue(stream.ReadByteFromBuffer(ref data, ref dataIndex));
            // Skips the padding so the next constant's code byte is at dataIndex.
            stream.ReadBytesFromBuffer(7, ref data, ref dataIndex);
        }

        public override void Save(IBiffRecordStream stream)
        {
            stream.WriteByte(value.Value);
            stream.WriteByteArray(new byte[7]);
        }

        public override string ToString(CultureInfo culture)
        {
            return value.ToString();
        }
    }
}
