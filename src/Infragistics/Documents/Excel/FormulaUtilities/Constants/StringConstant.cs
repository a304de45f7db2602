/*
 * Holds a string literal from a formula. It reads and writes the literal as a string with a 16-bit
 * length in the binary record stream, and prints it in formula syntax.
 */
using System;
using System.Globalization;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Constants
{
    /// <summary>
    /// Represents a <see cref="String"/> value
    /// </summary>
    internal class StringConstant : Constant
    {
        string value;

        public StringConstant() : base()
        {
        }

        public StringConstant(string value) : base()
        {
            this.value = value;
        }

        public override bool Equals(object obj)
        {
            // Equal only to another StringConstant holding the same text, compared
            // case-sensitively.
            StringConstant str = obj as StringConstant;
            if (null != str)
                return str.value == this.value;
            return false;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override void Load(IBiffRecordStream stream, ref byte[] data, ref int dataIndex)
        {
            // Only the unformatted text of the read string is kept.
            this.value = stream.ReadFormattedStringFromBuffer(LengthType.SixteenBit, ref data, ref dataIndex).UnformattedString;
        }

        public override void Save(IBiffRecordStream stream)
        {
            stream.WriteString(this.value, LengthType.SixteenBit);
        }

        /// <summary>
        /// Wraps the text in double quotes and doubles any quote inside it, so He said "hi" prints
        /// as "He said ""hi""".
        /// </summary>
        public override string ToString(CultureInfo culture)
        {
            //escape any existing double quotes
            return "\"" + this.value.Replace("\"","\"\"") + "\"";
        }

        public override byte ConstantCode
        {
            get { return 2; }
        }

        public override object CalcValue
        {
            get { return this.value; }
        }
    }
}
