/*
 * Mutable wrapper over the header's 32-bit flags word, showing four named bits as bool properties.
 * Because it is a struct, setting a property on a copy, such as one returned from a property
 * getter, changes only that copy. Two instances are equal when their whole words match, including
 * any unnamed bits.
 */
using System;
using System.Security.Cryptography;

namespace Infragistics.Documents.Core.MsoCrypto
{
    internal struct EncryptionHeaderFlags
    {
        private Values _values;

        public EncryptionHeaderFlags(uint values)
        {
            // The cast keeps bits outside the four named flags as they are.
            this._values = (Values)values;
        }

        public bool fCryptoAPI
        {
            get { return this._values.HasFlag(Values.fCryptoAPI); }
            set { this.SetFlags(Values.fCryptoAPI, value); }
        }

        public bool fDocProps
        {
            get { return this._values.HasFlag(Values.fDocProps); }
            set { this.SetFlags(Values.fDocProps, value); }
        }

        public bool fExternal
        {
            get { return this._values.HasFlag(Values.fExternal); }
            set { this.SetFlags(Values.fExternal, value); }
        }

        public bool fAES
        {
            get { return this._values.HasFlag(Values.fAES); }
            set { this.SetFlags(Values.fAES, value); }
        }

        public uint ValuesRaw
        {
            get { return (uint)this._values; }
        }

        public override bool Equals(object obj)
        {
            EncryptionHeaderFlags? other = obj as EncryptionHeaderFlags?;

            if (other != null)
                return this._values == other.Value._values;

            return false;
        }

        /// <summary>
        /// Setting ORs the bit in, and clearing ANDs with its complement; other bits stay
        /// untouched. For example, 0x24 with fCryptoAPI cleared becomes 0x20.
        /// </summary>
        private void SetFlags(Values value, bool set)
        {
            if (set)
            {
                this._values |= value;
            }
            else
            {
                this._values = (Values)((uint)this._values & ~(uint)value);
            }
        }

        public override int GetHashCode()
        {
            return this._values.GetHashCode();
        }

        public static bool operator ==(EncryptionHeaderFlags a, EncryptionHeaderFlags b)
        {
            return a._values == b._values;
        }

        public static bool operator !=(EncryptionHeaderFlags a, EncryptionHeaderFlags b)
        {
            return a._values != b._values;
        }

        /// <summary>
        /// Lets EncryptionHeader.Read assign a raw uint straight to its Flags field.
        /// </summary>
        public static implicit operator EncryptionHeaderFlags(uint values)
        {
            return new EncryptionHeaderFlags(values);
        }

        [Flags]
        private enum Values : uint
        {
            fCryptoAPI = 0x00000004, // Must be set if CryptoAPI is used.
            fDocProps = 0x00000008, // MUST be set if document properties are encrypted.
            fExternal = 0x00000010, // Must be set if external (i.e. not RC4 or XOR) encryption used.
            fAES = 0x00000020, // Must be set if Advanced Encryption Standard is used.
        }
    }
}
