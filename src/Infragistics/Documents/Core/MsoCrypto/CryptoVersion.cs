/*
 * Major and minor version pair stored as two 16-bit values, major first. It compares by both
 * fields, and its Is* properties classify the pair into encryption families. The static fields
 * hold the pairs that writers use.
 */
using System;
using System.IO;

namespace Infragistics.Documents.Core.MsoCrypto
{
    internal struct CryptoVersion
    {
        private const UInt16 AgileEncryptionMajor = 4;
        private const UInt16 AgileEncryptionMinor = 4;
        private const UInt16 ExtensibleEncryptionMajorA = 3;
        private const UInt16 ExtensibleEncryptionMajorB = 4;
        private const UInt16 ExtensibleEncryptionMinor = 3;
        private const UInt16 RC4CryptoAPIEncryptionMajorA = 2;
        private const UInt16 RC4CryptoAPIEncryptionMajorB = 3;
        private const UInt16 RC4CryptoAPIEncryptionMajorC = 4;
        private const UInt16 RC4CryptoAPIEncryptionMinor = 2;
        private const UInt16 RC4EncryptionMajor = 1;
        private const UInt16 RC4EncryptionMinor = 1;
        private const UInt16 StandardEncryptionMajorA = 3;
        private const UInt16 StandardEncryptionMajorB = 4;
        private const UInt16 StandardEncryptionMinor = 2;

        public readonly UInt16 VMajor;
        public readonly UInt16 VMinor;

        public CryptoVersion(UInt16 vMajor, UInt16 vMinor)
        {
            VMajor = vMajor;
            VMinor = vMinor;
        }

        /// <summary>
        /// A boxed CryptoVersion unboxes through the nullable cast. Null or any other type gives
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            CryptoVersion? other = obj as CryptoVersion?;

            if (other != null)
                return this == other.Value;

            return false;
        }

        public override int GetHashCode()
        {
            // Puts the major version in the upper 16 bits and the minor in the lower, so each pair
            // gets a distinct hash; for example, (4, 4) gives 0x00040004.
            return (VMajor << 16) | VMinor;
        }

        public static bool operator ==(CryptoVersion a, CryptoVersion b)
        {
            return a.VMajor == b.VMajor && a.VMinor == b.VMinor;
        }

        public static bool operator !=(CryptoVersion a, CryptoVersion b)
        {
            return a.VMajor != b.VMajor || a.VMinor != b.VMinor;
        }

        /// <summary>
        /// C# evaluates arguments left to right, so the first value read becomes VMajor.
        /// </summary>
        public static CryptoVersion Read(BinaryReader reader)
        {
            return new CryptoVersion(reader.ReadUInt16(), reader.ReadUInt16());
        }

        /// <summary>
        /// Goes through the Stream extension and so uses BitConverter's machine order, whereas the
        /// BinaryWriter overload below always writes little-endian.
        /// </summary>
        public void Write(Stream stream)
        {
            stream.WriteUInt16(VMajor);
            stream.WriteUInt16(VMinor);
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write(VMajor);
            writer.Write(VMinor);
        }

        public bool IsAgile
        {
            get { return VMajor == CryptoVersion.Agile.VMajor && VMinor == CryptoVersion.Agile.VMinor; }
        }

        public bool IsExtensible
        {
            get { return (VMajor == 3 || VMajor == 4) && VMinor == 3; }
        }

        public bool IsRC4
        {
            get { return VMajor == 1 && VMinor == 1; }
        }

        public bool IsRC4CryptoAPI
        {
            // IsRC4CryptoAPI and IsStandard are both true for 3.2 and 4.2, so the version alone
            // does not tell those two apart.
            get { return (VMajor == 2 || VMajor == 3 || VMajor == 4) && VMinor == 2; }
        }

        public bool IsStandard
        {
            get { return (VMajor == 3 || VMajor == 4) && VMinor == 2; }
        }

        public readonly static CryptoVersion Agile = new CryptoVersion(4, 4);
        // Extensible encryption
        public readonly static CryptoVersion Extensible = new CryptoVersion(4, 3);
        // RC4 encryption
        public readonly static CryptoVersion RC4 = new CryptoVersion(1, 1);
        /// <summary>
        /// RC4CryptoAPI and Standard hold the same pair and compare equal.
        /// </summary>
        public readonly static CryptoVersion RC4CryptoAPI = new CryptoVersion(4, 2);
        public readonly static CryptoVersion Standard = new CryptoVersion(4, 2);

        /// <summary>
        /// (1, 0) matches none of the Is* properties.
        /// </summary>
        public readonly static CryptoVersion Version1_0 = new CryptoVersion(1, 0);
    }
}
