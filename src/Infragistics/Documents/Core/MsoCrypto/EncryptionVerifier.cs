/*
 * Password verifier record: a salt, a 16-byte encrypted verifier, a hash size, and the encrypted
 * verifier hash. Read takes the length of the encrypted hash from its caller rather than from the
 * stored VerifierHashSize field, so the two can differ.
 */
using System.IO;

namespace Infragistics.Documents.Core.MsoCrypto
{
    internal struct EncryptionVerifier
    {
        public byte[] Salt;
        public byte[] EncryptedVerifier;
        public uint VerifierHashSize;
        public byte[] EncryptedVerifierHash;

        /// <summary>
        /// Leaves both encrypted arrays null. They must be filled before Write, because
        /// BinaryWriter.Write throws on a null array.
        /// </summary>
        public EncryptionVerifier(byte[] salt, uint verifierHashSize)
        {
            this.Salt = salt;
            this.VerifierHashSize = verifierHashSize;
            
            this.EncryptedVerifier = null;
            this.EncryptedVerifierHash = null;
        }

        public static EncryptionVerifier Read(BinaryReader reader, int encryptedVerifierHashSize)
        {
            uint saltSize = reader.ReadUInt32();

            EncryptionVerifier structure;

            structure.Salt = reader.ReadBytes((int)saltSize);
            // Reading always takes 16 bytes here, but Write emits EncryptedVerifier at whatever
            // length it has, with no check.
            structure.EncryptedVerifier = reader.ReadBytes(16);
            structure.VerifierHashSize = reader.ReadUInt32();
            structure.EncryptedVerifierHash = reader.ReadBytes(encryptedVerifierHashSize);

            return structure;
        }

        public void Write(BinaryWriter writer)
        {
            // The salt's length prefix is taken from the array itself, which is how Read knows how
            // many salt bytes follow.
            writer.Write((uint)this.Salt.Length);
            writer.Write(this.Salt);
            writer.Write(this.EncryptedVerifier);
            writer.Write(this.VerifierHashSize);
            writer.Write(this.EncryptedVerifierHash);
        }
    }
}
