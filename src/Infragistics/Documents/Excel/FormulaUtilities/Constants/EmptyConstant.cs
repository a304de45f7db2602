/*
 * Represents an empty constant, which has no value: CalcValue is null, its text is empty, and its
 * eight payload bytes are skipped on load and written as zeros on save. Every instance is equal to
 * every other and shares one hash code.
 */
using System.Globalization;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Constants
{
    internal class EmptyConstant : Constant
    {
        public EmptyConstant()
        {
        }

        public override object CalcValue
        {
            get { return null; }
        }

        public override byte ConstantCode
        {
            get { return 0; }
        }

        public override bool Equals(object obj)
        {
            // Equality is by type alone because the class holds no state.
            return obj is EmptyConstant;
        }

        public override int GetHashCode()
        {
            return 0;
        }

        public override void Load(IBiffRecordStream stream, ref byte[] data, ref int dataIndex)
        {
            // Consumes the eight payload bytes so the buffer position matches the other
            // fixed-width constants that follow.
            stream.ReadBytesFromBuffer(8, ref data, ref dataIndex);
        }

        public override void Save(IBiffRecordStream stream)
        {
            stream.WriteByteArray(new byte[8]);
        }

        public override string ToString(CultureInfo culture)
        {
            return string.Empty;
        }
    }
}
