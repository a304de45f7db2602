/*
 * Base type for literal constants in a formula, each with a one-byte type code, an evaluation
 * value, a culture-aware text form and its own load/save of the payload. Reading is two-step:
 * GetNextConstant consumes the code byte and returns an empty instance of the matching type, and
 * the caller must then call Load on it to read the payload from the same buffer position.
 */
using System.Globalization;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Constants
{
    internal abstract class Constant
    {
        protected Constant()
        {
        }

        public abstract object CalcValue { get; }

        public abstract byte ConstantCode { get; }

        public abstract void Load(IBiffRecordStream stream, ref byte[] data, ref int dataIndex);

        public abstract void Save(IBiffRecordStream stream);

        public abstract string ToString(CultureInfo culture);

        /// <summary>
        /// Sealed so every subclass's parameterless ToString uses the current culture through the
        /// culture overload.
        /// </summary>
        public sealed override string ToString()
        {
            return ToString(Utilities.CurrentCulture);
        }

        /// <summary>
        /// Creates an unloaded constant from the code byte at dataIndex, advancing past that byte;
        /// the caller then calls Load to read the payload.
        /// </summary>
        public static Constant GetNextConstant(IBiffRecordStream stream, ref byte[] data, ref int dataIndex)
        {
            byte constantCode = stream.ReadByteFromBuffer(ref data, ref dataIndex);
            switch (constantCode)
            {
                case 0:
                    return new EmptyConstant();
                case 1:
                    return new NumberConstant();
                case 2:
                    return new StringConstant();
                case 4:
                    return new BooleanConstant();
                case 16:
                    return new ErrorConstant();
            }

            // An unknown code yields null, but its byte has still been consumed from the buffer.
            return null;
        }
    }
}
