/*
 * Fixed-layout encryption header. In order it holds a flags word, an extra size, the cipher and
 * hash algorithm ids, the key size, the provider type, two reserved uints, and a null-terminated
 * UTF-16 provider name. Read and Write follow that same order. The Create methods turn the stored
 * ids into .NET algorithm objects; for an id they do not know, they call an optional callback and
 * otherwise return null.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Infragistics.Documents.Core.MsoCrypto
{
    internal struct EncryptionHeader
    {
        public const int AlgIdAES128 = 26126; // 0x660E
        public const int AlgIdAES192 = 26127; // 0x660F
        public const int AlgIdAES256 = 26128; // 0x6610
        public const int AlgIdRC4 = 26625; // 0x6801
        public const int AlgIdHashSHA1 = 32772; // 0x8004

        public EncryptionHeaderFlags Flags;
        public uint SizeExtra;
        public int AlgId;
        public int AlgIdHash;
        public uint KeySize;
        public uint ProviderType;
        public string CSPName;

        /// <summary>
        /// Only the SHA-1 id is handled. For any other id the callback runs if one was given; if it
        /// returns, or there is none, the result is null and callers must check it.
        /// </summary>
        public HashAlgorithm CreateHashAlgorithm(Action throwEncryptionAlgorithmNotSupportedException = null)
        {
            switch (this.AlgIdHash)
            {
                case AlgIdHashSHA1: // SHA-1
                    return CryptoUtilities.CreateSHA1();

                default:
                    if (throwEncryptionAlgorithmNotSupportedException != null)
                        throwEncryptionAlgorithmNotSupportedException();

                    return null;
            }
        }

        /// <summary>
        /// The AES key size comes from AlgId alone and ignores the KeySize field. Only the RC4 case
        /// reads KeySize.
        /// </summary>
        public SymmetricAlgorithm CreateEncryptionAlgorithm(Action throwEncryptionAlgorithmNotSupportedException = null)
        {
            switch (this.AlgId)
            {
                case AlgIdAES128:
                {
                    Aes algorithm = CryptoUtilities.CreateAes();
                    algorithm.KeySize = 128;

                    return algorithm;
                }

                case AlgIdAES192:
                {
                    Aes algorithm = CryptoUtilities.CreateAes();
                    algorithm.KeySize = 192;

                    return algorithm;
                }

                case AlgIdAES256:
                {
                    Aes algorithm = CryptoUtilities.CreateAes();
                    algorithm.KeySize = 256;

                    return algorithm;
                }

                case AlgIdRC4:
                {
                    RC4Algorithm rc4 = new RC4Algorithm();
                    // A KeySize of 40 becomes a 128-bit RC4 key; any other value is used as it
                    // stands. For example, 40 gives 128, and 56 stays 56.
                    rc4.KeySize = (int)(this.KeySize == 40 ? 128 : this.KeySize);

                    return rc4;
                }

                default:
                    if (throwEncryptionAlgorithmNotSupportedException != null)
                        throwEncryptionAlgorithmNotSupportedException();

                    return null;
            }
        }

        public static EncryptionHeader Read(BinaryReader reader)
        {
            EncryptionHeader structure;

            // The uint converts implicitly to EncryptionHeaderFlags, which keeps every bit,
            // including bits with no named flag.
            structure.Flags = reader.ReadUInt32();
            structure.SizeExtra = reader.ReadUInt32();
            structure.AlgId = reader.ReadInt32();
            structure.AlgIdHash = reader.ReadInt32();
            structure.KeySize = reader.ReadUInt32();
            structure.ProviderType = reader.ReadUInt32();

            // Reserved1
            reader.ReadUInt32();

            // Reserved2
            reader.ReadUInt32();

            structure.CSPName = Utilities.ReadNullTerminatedUnicodeString(reader);

            return structure;
        }

        public void Write(BinaryWriter writer)
        {
            // ValuesRaw returns all 32 bits, so any unnamed bits read by Read are written back
            // unchanged.
            writer.Write(Flags.ValuesRaw); // Flags
            writer.Write(this.SizeExtra); // SizeExtra
            writer.Write(this.AlgId);
            writer.Write(this.AlgIdHash);
            writer.Write(this.KeySize);
            writer.Write(this.ProviderType);

            writer.Write(0); // Reserved1
            writer.Write(0); // Reserved2

            Utilities.WriteNullTerminatedUnicodeString(writer, this.CSPName);
        }
    }
}
