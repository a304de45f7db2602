/*
 * Holds the three parts of an agile EncryptionInfo (the keyData cipher, hash and salt; the
 * optional dataIntegrity HMAC; the password key encryptor) and uses them on the EncryptedPackage
 * stream. To open a file, LoadFromStream fills the fields, UnlockWithPassword recovers the secret
 * key, and then DoIntegrityCheck and GetEncryptedStream can use it. To save a file, the public
 * constructor makes a random secret key, SetPassword stores it encrypted, the stream from
 * GetEncryptedStream encrypts the package when disposed, AddIntegrityCheck hashes that output, and
 * WriteToStream writes the descriptor last so that dataIntegrity is included. _isLoaded records
 * which of the two paths a session is on.
 */
namespace Infragistics.Documents.Core.MsoCrypto
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml;

    // [MS-OFFCRYPTO] 2.3.4.10 - 2.3.4.15 Agile Encryption
    //
    // The package is encrypted with a random secret key in segments of 4096 bytes; segment i uses the IV
    // H(keyData.saltValue + i). The secret key is stored encrypted with a key derived from the password
    // (the password key encryptor), next to a verifier that tells whether a password is right. An HMAC
    // over the encrypted package, keyed with a random salt, guards against changes.

    /// <summary>
    /// The configuration of a new agile encryption: the cipher and hash of the package (keyData) and the
    /// password key encryptor.
    /// </summary>
    internal class AgileEncryptionConfig
    {
        public CipherConfig CipherConfig { get; set; }
        public HashConfig HashConfig { get; set; }
        public PasswordKeyEncryptorConfig PasswordKeyEncryptorConfig { get; set; }
        /// <summary>
        /// Byte length of the random keyData salt that the public constructor creates.
        /// </summary>
        public Int32 SaltSize { get; set; }
    }

    /// <summary>
    /// Reads or creates the EncryptionInfo of an agile encrypted package and encrypts or decrypts the
    /// EncryptedPackage stream with it.
    /// </summary>
    internal class AgileEncryptionSession
    {
        #region Constants

        /// <summary>
        /// The password key encryptor namespace is also the value the keyEncryptor uri attribute
        /// must have.
        /// </summary>
        private const String EncryptionNamespace = "http://schemas.microsoft.com/office/2006/encryption";
        private const String PasswordKeyEncryptorNamespace = "http://schemas.microsoft.com/office/2006/keyEncryptor/password";
        private const Int32 SegmentLength = 4096;
        /// <summary>
        /// First UInt32 of the EncryptionInfo after its version, both read and written;
        /// LoadFromStream rejects any other value.
        /// </summary>
        private const UInt32 Reserved = 0x40;

        /// <summary>
        /// Each stored value is encrypted with its own block key, through the password key or
        /// through GetKeyDataIV, so loading and saving must use the same table.
        /// </summary>
        private static readonly Byte[] VerifierHashInputBlockKey = { 0xfe, 0xa7, 0xd2, 0x76, 0x3b, 0x4b, 0x9e, 0x79 };
        private static readonly Byte[] VerifierHashValueBlockKey = { 0xd7, 0xaa, 0x0f, 0x6d, 0x30, 0x61, 0x34, 0x4e };
        private static readonly Byte[] EncryptedKeyValueBlockKey = { 0x14, 0x6e, 0x0b, 0xe7, 0xab, 0xac, 0xd0, 0xd6 };
        private static readonly Byte[] IntegrityKeyBlockKey = { 0x5f, 0xb2, 0xad, 0x01, 0x0c, 0xb9, 0xe1, 0xf6 };
        private static readonly Byte[] IntegrityValueBlockKey = { 0xa0, 0x67, 0x7f, 0x02, 0xb2, 0x2c, 0x84, 0x33 };

        #endregion // Constants

        #region Member Variables

        // keyData
        private CipherConfig _cipherConfig;
        private HashConfig _hashConfig;
        /// <summary>
        /// Prefix of every hash that makes an IV for the package segments and the integrity values.
        /// </summary>
        private Byte[] _keyDataSalt;

        // dataIntegrity
        private Byte[] _encryptedHmacKey;
        /// <summary>
        /// Both stay null when the descriptor has no dataIntegrity element or AddIntegrityCheck has
        /// not run; DoIntegrityCheck then passes, and WriteToStream leaves the element out.
        /// </summary>
        private Byte[] _encryptedHmacValue;

        // the password key encryptor
        private PasswordKeyEncryptorConfig _passwordKeyConfig;
        /// <summary>
        /// Key derived from the password by the encryptor's config and salt; it supplies the
        /// encryptors, decryptors and hash for the verifier and key values.
        /// </summary>
        private PasswordBasedKey _passwordKey;
        private Byte[] _encryptedVerifierHashInput;
        private Byte[] _encryptedVerifierHashValue;
        private Byte[] _encryptedKeyValue;

        /// <summary>
        /// Random in a new session; in a loaded session it is set only after UnlockWithPassword
        /// succeeds, so decryption and the integrity check must come after the unlock.
        /// </summary>
        private Byte[] _secretKey;
        /// <summary>
        /// Set only by the private constructor; GetEncryptedStream uses it to choose between
        /// decrypting and encrypting.
        /// </summary>
        private readonly Boolean _isLoaded;

        #endregion // Member Variables

        #region Constructors

        /// <summary>
        /// A new session with a random secret key and random salts.
        /// </summary>
        public AgileEncryptionSession(AgileEncryptionConfig config)
        {
            // Copied so that later edits to the caller's config objects do not change this
            // session.
            _cipherConfig = config.CipherConfig.Copy();
            _hashConfig = config.HashConfig.Copy();
            _passwordKeyConfig = config.PasswordKeyEncryptorConfig;
            _keyDataSalt = RandomBytes(config.SaltSize);
            // Key length in bytes, e.g. 256 key bits give 32 random bytes.
            _secretKey = RandomBytes(_cipherConfig.KeyBits / 8);
            _passwordKey = new PasswordBasedKey(_passwordKeyConfig);
        }

        /// <summary>
        /// Used only by LoadFromStream, which fills every field from the descriptor.
        /// </summary>
        private AgileEncryptionSession()
        {
            _isLoaded = true;
        }

        #endregion // Constructors

        #region Load

        /// <summary>
        /// Reads the EncryptionInfo stream after its version: the reserved value and the XML descriptor.
        /// </summary>
        public static AgileEncryptionSession LoadFromStream(Stream encryptionInfoStream)
        {
            AgileEncryptionSession session = new AgileEncryptionSession();

            // Not disposed, so the caller's stream stays open for the XML reader that follows.
            BinaryReader binaryReader = new BinaryReader(encryptionInfoStream);
            if (binaryReader.ReadUInt32() != Reserved)
                throw new InvalidOperationException();

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;
            // Any DTD in the descriptor is refused.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.CloseInput = false;

            using (XmlReader reader = XmlReader.Create(encryptionInfoStream, settings))
            {
                // Elements are read in the schema's order: encryption, keyData, an optional
                // dataIntegrity, then keyEncryptors.
                reader.MoveToStartElement(EncryptionNamespace, "encryption");

                reader.MoveToStartElement(EncryptionNamespace, "keyData");
                session._cipherConfig = new CipherConfig();
                session._hashConfig = new HashConfig();
                // ParseCipherAttribute takes the same eight attributes WriteCipherAttributes
                // writes.
                reader.ParseAttributes(8, (name, value) => ParseCipherAttribute(name, value, session._cipherConfig, session._hashConfig, ref session._keyDataSalt));
                reader.MoveToEndElement();

                // After keyData comes either dataIntegrity or keyEncryptors, so the next element
                // is checked before it is consumed.
                reader.MoveToStartElement();
                if (reader.LocalName == "dataIntegrity")
                {
                    reader.CheckNode(EncryptionNamespace, "dataIntegrity");
                    reader.ParseAttributes(2, (name, value) =>
                    {
                        switch (name)
                        {
                            case XmlNameToken.encryptedHmacKey:
                                // A value that is not valid base64 makes Convert.FromBase64String
                                // throw FormatException.
                                session._encryptedHmacKey = Convert.FromBase64String(value);
                                return true;
                            case XmlNameToken.encryptedHmacValue:
                                session._encryptedHmacValue = Convert.FromBase64String(value);
                                return true;
                        }

                        return false;
                    });
                    reader.MoveToEndElement();
                    reader.MoveToStartElement();
                }

                reader.CheckNode(EncryptionNamespace, "keyEncryptors");
                reader.MoveToStartElement(EncryptionNamespace, "keyEncryptor");
                // Only a uri attribute that names the password key encryptor is accepted.
                reader.ParseAttributes(1, (name, value) => name == XmlNameToken.uri && value == PasswordKeyEncryptorNamespace);

                reader.MoveToStartElement(PasswordKeyEncryptorNamespace, "encryptedKey");
                CipherConfig keyCipher = new CipherConfig();
                HashConfig keyHash = new HashConfig();
                // The encryptedKey element has its own cipher, hash and salt, separate from
                // keyData's.
                Byte[] keySalt = null;
                Int32 spinCount = 0;
                reader.ParseAttributes(12, (name, value) =>
                {
                    switch (name)
                    {
                        case XmlNameToken.spinCount:
                            // Invariant culture, so parsing does not depend on the machine's
                            // number format.
                            spinCount = Int32.Parse(value, CultureInfo.InvariantCulture);
                            return true;
                        case XmlNameToken.encryptedVerifierHashInput:
                            session._encryptedVerifierHashInput = Convert.FromBase64String(value);
                            return true;
                        case XmlNameToken.encryptedVerifierHashValue:
                            session._encryptedVerifierHashValue = Convert.FromBase64String(value);
                            return true;
                        case XmlNameToken.encryptedKeyValue:
                            session._encryptedKeyValue = Convert.FromBase64String(value);
                            return true;
                    }

                    // Every attribute not handled above sets the cipher, hash or salt of the
                    // password key encryptor.
                    return ParseCipherAttribute(name, value, keyCipher, keyHash, ref keySalt);
                });

                session._passwordKeyConfig = new PasswordKeyEncryptorConfig
                {
                    CipherConfig = keyCipher,
                    HashConfig = keyHash,
                    SaltSize = keySalt.Length,
                    SpinCount = spinCount,
                };
                // Given the stored salt, the same password derives the same key that encrypted the
                // stored values.
                session._passwordKey = new PasswordBasedKey(session._passwordKeyConfig, new PasswordKeyEncryptorData { SaltValue = keySalt });
            }

            return session;
        }

        private static Boolean ParseCipherAttribute(XmlNameToken name, String value, CipherConfig cipher, HashConfig hash, ref Byte[] salt)
        {
            switch (name)
            {
                // Accepted but not stored: the salt's length and the hash algorithm already give
                // these sizes.
                case XmlNameToken.saltSize:
                case XmlNameToken.hashSize:
                    return true;
                case XmlNameToken.blockSize:
                    // The attribute counts bytes and BlockBits counts bits, so a blockSize of 16
                    // becomes 128.
                    cipher.BlockBits = Int32.Parse(value, CultureInfo.InvariantCulture) * 8;
                    return true;
                case XmlNameToken.keyBits:
                    cipher.KeyBits = Int32.Parse(value, CultureInfo.InvariantCulture);
                    return true;
                case XmlNameToken.cipherAlgorithm:
                    cipher.Name = value;
                    return true;
                case XmlNameToken.cipherChaining:
                    cipher.Mode = value;
                    return true;
                case XmlNameToken.hashAlgorithm:
                    hash.Name = value;
                    return true;
                case XmlNameToken.saltValue:
                    salt = Convert.FromBase64String(value);
                    return true;
            }

            return false;
        }

        #endregion // Load

        #region Password

        /// <summary>
        /// True when the password is right; the secret key is then known.
        /// </summary>
        public Boolean UnlockWithPassword(Byte[] passwordUnicode)
        {
            // Derives the key from the password; all three decryptors below depend on it.
            _passwordKey.SetPassword(passwordUnicode);

            Byte[] verifierInput = Transform(_passwordKey.GetDecryptor(VerifierHashInputBlockKey), _encryptedVerifierHashInput);
            Byte[] verifierHash = Transform(_passwordKey.GetDecryptor(VerifierHashValueBlockKey), _encryptedVerifierHashValue);

            Byte[] expectedHash;
            using (HashAlgorithm hash = _passwordKey.GetHashAlg())
                expectedHash = hash.ComputeHash(verifierInput, 0, _passwordKeyConfig.SaltSize);

            // Only as many bytes as the hash has are compared; the decrypted value may be longer,
            // e.g. a 20-byte SHA-1 hash padded to 32 bytes with 16-byte blocks.
            for (Int32 i = 0; i < expectedHash.Length; i++)
            {
                if (verifierHash[i] != expectedHash[i])
                    return false;
            }

            Byte[] keyValue = Transform(_passwordKey.GetDecryptor(EncryptedKeyValueBlockKey), _encryptedKeyValue);
            // The decrypted key value is fitted to KeyBits / 8 bytes, which drops the block
            // padding SetPassword added.
            _secretKey = CryptoUtilities.CloneToFit(keyValue, _cipherConfig.KeyBits / 8);
            return true;
        }

        /// <summary>
        /// Derives the password key of a new session and stores the verifier and the encrypted secret key.
        /// </summary>
        public void SetPassword(Byte[] passwordUnicode)
        {
            _passwordKey.SetPassword(passwordUnicode);
            Int32 blockBytes = _passwordKey.BlockBytes;

            // A random verifier the size of the salt, hashed in full; UnlockWithPassword later
            // rehashes it to test a password.
            Byte[] verifierInput = RandomBytes(_passwordKeyConfig.SaltSize);
            Byte[] verifierHash;
            using (HashAlgorithm hash = _passwordKey.GetHashAlg())
                verifierHash = hash.ComputeHash(verifierInput);

            // GetAlg turns off padding, so each value is zero-padded to whole blocks first, e.g. a
            // 20-byte hash becomes 32 bytes with 16-byte blocks.
            _encryptedVerifierHashInput = Transform(_passwordKey.GetEncryptor(VerifierHashInputBlockKey), PadToBlock(verifierInput, blockBytes));
            _encryptedVerifierHashValue = Transform(_passwordKey.GetEncryptor(VerifierHashValueBlockKey), PadToBlock(verifierHash, blockBytes));
            // Stores the secret key the public constructor made, encrypted under the password key.
            _encryptedKeyValue = Transform(_passwordKey.GetEncryptor(EncryptedKeyValueBlockKey), PadToBlock(_secretKey, blockBytes));
        }

        #endregion // Password

        #region Package

        /// <summary>
        /// For a loaded session, the decrypted package read from the EncryptedPackage stream; for a new
        /// session, a stream whose content is encrypted into <paramref name="stream"/> when it is disposed.
        /// </summary>
        public Stream GetEncryptedStream(Stream stream)
        {
            // The whole package is decrypted into memory and handed back as a read-only stream.
            if (_isLoaded)
                return new MemoryStream(this.Decrypt(stream), false);

            // Nothing reaches the target until the returned stream is disposed; only then can
            // AddIntegrityCheck hash the output.
            return new EncryptingStream(this, stream);
        }

        private Byte[] Decrypt(Stream encryptedPackage)
        {
            // The stream must be seekable. Its first 8 bytes hold the plaintext size, and the
            // segments follow.
            encryptedPackage.Position = 0;
            BinaryReader reader = new BinaryReader(encryptedPackage);
            Int64 size = (Int64)reader.ReadUInt64();

            Byte[] plain = new Byte[size];
            Byte[] segment = new Byte[SegmentLength];
            Int64 offset = 0;

            using (SymmetricAlgorithm cipher = _cipherConfig.GetAlg())
            {
                // Stops once size bytes are out, so the padding of the last segment is never
                // copied.
                for (UInt32 index = 0; offset < size; index++)
                {
                    // A zero read before size bytes are out means the stream is shorter than its
                    // header claims.
                    Int32 read = ReadFull(encryptedPackage, segment, SegmentLength);
                    if (read == 0)
                        throw new InvalidOperationException();

                    // Rounded down to whole blocks, because the cipher has no padding and cannot
                    // take a partial block.
                    Int32 length = read - read % (_cipherConfig.BlockBits / 8);
                    // A new decryptor for each segment, since each segment has its own IV.
                    using (ICryptoTransform decryptor = cipher.CreateDecryptor(_secretKey, this.GetSegmentIV(index)))
                    {
                        Byte[] output = new Byte[length];
                        decryptor.TransformBlock(segment, 0, length, output, 0);
                        // Example: a size of 5000 gives segment 0 of 4096 bytes, then segment 1
                        // read as 912 bytes, of which min(912, 904) = 904 are kept.
                        Int32 count = (Int32)Math.Min(length, size - offset);
                        Buffer.BlockCopy(output, 0, plain, (Int32)offset, count);
                        offset += count;
                    }
                }
            }

            return plain;
        }

        private void Encrypt(Byte[] plain, Stream encryptedPackage)
        {
            // The size header Decrypt reads first; an empty plaintext writes only this header.
            encryptedPackage.Write(BitConverter.GetBytes((UInt64)plain.Length), 0, 8);
            Int32 blockBytes = _cipherConfig.BlockBits / 8;

            using (SymmetricAlgorithm cipher = _cipherConfig.GetAlg())
            {
                UInt32 index = 0;
                for (Int32 offset = 0; offset < plain.Length; offset += SegmentLength, index++)
                {
                    Int32 count = Math.Min(SegmentLength, plain.Length - offset);
                    // The segment is rounded up to whole blocks and its tail left as zeros, e.g.
                    // 904 bytes with 16-byte blocks become 912.
                    Byte[] segment = new Byte[(count + blockBytes - 1) / blockBytes * blockBytes];
                    Buffer.BlockCopy(plain, offset, segment, 0, count);

                    using (ICryptoTransform encryptor = cipher.CreateEncryptor(_secretKey, this.GetSegmentIV(index)))
                    {
                        Byte[] output = new Byte[segment.Length];
                        encryptor.TransformBlock(segment, 0, segment.Length, output, 0);
                        encryptedPackage.Write(output, 0, output.Length);
                    }
                }
            }
        }

        private Byte[] GetSegmentIV(UInt32 index)
        {
            // The segment index, as the 4 bytes BitConverter gives, serves as the block key of the
            // IV.
            return this.GetKeyDataIV(BitConverter.GetBytes(index));
        }

        /// <summary>
        /// IV = hash(keyDataSalt + blockKey), fitted to the block size; e.g. a 64-byte SHA-512 hash
        /// becomes a 16-byte IV for 16-byte blocks.
        /// </summary>
        private Byte[] GetKeyDataIV(Byte[] blockKey)
        {
            using (HashAlgorithm hash = _hashConfig.GetAlg())
            {
                hash.TransformBlock(_keyDataSalt, 0, _keyDataSalt.Length, null, 0);
                hash.TransformFinalBlock(blockKey, 0, blockKey.Length);
                return CryptoUtilities.CloneToFit(hash.Hash, _cipherConfig.BlockBits / 8);
            }
        }

        /// <summary>
        /// Buffers every byte written in memory and encrypts the whole buffer once, on dispose.
        /// </summary>
        private sealed class EncryptingStream : MemoryStream
        {
            private readonly AgileEncryptionSession _session;
            private readonly Stream _target;
            private Boolean _isWritten;

            public EncryptingStream(AgileEncryptionSession session, Stream target)
            {
                _session = session;
                _target = target;
            }

            protected override void Dispose(Boolean disposing)
            {
                // The flag keeps a second Dispose from writing the package to the target again.
                if (disposing && _isWritten == false)
                {
                    _isWritten = true;
                    _session.Encrypt(this.ToArray(), _target);
                }

                base.Dispose(disposing);
            }
        }

        #endregion // Package

        #region Data integrity

        /// <summary>
        /// Checks the HMAC over the encrypted package; a package without data integrity passes.
        /// </summary>
        public Boolean DoIntegrityCheck(Stream encryptedPackage)
        {
            // Integrity passes when either value is missing.
            if (_encryptedHmacKey == null || _encryptedHmacValue == null)
                return true;

            Int32 hashBytes = this.GetHashSize();
            // Decrypted with the secret key and its own IV, then fitted to the hash size to drop
            // block padding; this needs a successful unlock first.
            Byte[] hmacKey = CryptoUtilities.CloneToFit(this.TransformWithSecretKey(_encryptedHmacKey, IntegrityKeyBlockKey, false), hashBytes);
            Byte[] expected = CryptoUtilities.CloneToFit(this.TransformWithSecretKey(_encryptedHmacValue, IntegrityValueBlockKey, false), hashBytes);
            // The HMAC runs over the whole encrypted stream, size header included, since
            // ComputeHmac starts at position 0.
            Byte[] actual = this.ComputeHmac(hmacKey, encryptedPackage);

            return CryptoUtilities.EqualBytes(expected, actual);
        }

        /// <summary>
        /// Computes the HMAC over the encrypted package just written and stores it, encrypted, for the
        /// EncryptionInfo.
        /// </summary>
        public void AddIntegrityCheck(Stream encryptedPackage)
        {
            // Must run after the encrypting stream has been disposed, so the package is complete,
            // and before WriteToStream, so dataIntegrity is written.
            Int32 blockBytes = _cipherConfig.BlockBits / 8;
            // The HMAC key is random and as long as the hash, e.g. 64 bytes for SHA512.
            Byte[] hmacKey = RandomBytes(this.GetHashSize());
            Byte[] hmacValue = this.ComputeHmac(hmacKey, encryptedPackage);

            _encryptedHmacKey = this.TransformWithSecretKey(PadToBlock(hmacKey, blockBytes), IntegrityKeyBlockKey, true);
            _encryptedHmacValue = this.TransformWithSecretKey(PadToBlock(hmacValue, blockBytes), IntegrityValueBlockKey, true);
        }

        private Int32 GetHashSize()
        {
            using (HashAlgorithm hash = _hashConfig.GetAlg())
                return hash.HashSize / 8;
        }

        private Byte[] ComputeHmac(Byte[] key, Stream stream)
        {
            // The caller's position is put back in the finally block, even when hashing fails.
            Int64 position = stream.Position;
            stream.Position = 0;
            try
            {
                // The name is built from the hash name, e.g. SHA256 gives HMACSHA256; when no HMAC
                // matches it, hmac is null and an exception is thrown.
                using (HMAC hmac = HMAC.Create("HMAC" + _hashConfig.Name))
                {
                    if (hmac == null)
                        throw new InvalidOperationException();

                    hmac.Key = key;
                    return hmac.ComputeHash(stream);
                }
            }
            finally
            {
                stream.Position = position;
            }
        }

        private Byte[] TransformWithSecretKey(Byte[] data, Byte[] blockKey, Boolean isEncryption)
        {
            using (SymmetricAlgorithm cipher = _cipherConfig.GetAlg())
            using (ICryptoTransform transform = isEncryption
                ? cipher.CreateEncryptor(_secretKey, this.GetKeyDataIV(blockKey))
                : cipher.CreateDecryptor(_secretKey, this.GetKeyDataIV(blockKey)))
            {
                return Transform(transform, data);
            }
        }

        #endregion // Data integrity

        #region Write

        /// <summary>
        /// Writes the EncryptionInfo after its version: the reserved value and the XML descriptor.
        /// </summary>
        public void WriteToStream(Stream stream)
        {
            stream.WriteUInt32(Reserved);

            XmlWriterSettings settings = new XmlWriterSettings();
            // UTF-8 without a byte order mark.
            settings.Encoding = new UTF8Encoding(false);
            settings.CloseOutput = false;

            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartDocument(true);
                writer.WriteStartElement("encryption", EncryptionNamespace);
                // Declares the p prefix on the root element, so encryptedKey below is written with
                // it.
                writer.WriteAttributeString("xmlns", "p", null, PasswordKeyEncryptorNamespace);

                writer.WriteStartElement("keyData", EncryptionNamespace);
                WriteCipherAttributes(writer, _cipherConfig, _hashConfig, _keyDataSalt);
                writer.WriteEndElement();

                // Written only after AddIntegrityCheck has set the values.
                if (_encryptedHmacKey != null)
                {
                    writer.WriteStartElement("dataIntegrity", EncryptionNamespace);
                    writer.WriteAttributeString("encryptedHmacKey", Convert.ToBase64String(_encryptedHmacKey));
                    writer.WriteAttributeString("encryptedHmacValue", Convert.ToBase64String(_encryptedHmacValue));
                    writer.WriteEndElement();
                }

                writer.WriteStartElement("keyEncryptors", EncryptionNamespace);
                writer.WriteStartElement("keyEncryptor", EncryptionNamespace);
                writer.WriteAttributeString("uri", PasswordKeyEncryptorNamespace);

                writer.WriteStartElement("p", "encryptedKey", PasswordKeyEncryptorNamespace);
                writer.WriteAttributeString("spinCount", _passwordKey.SpinCount.ToString(CultureInfo.InvariantCulture));
                WriteCipherAttributes(writer, _passwordKeyConfig.CipherConfig, _passwordKeyConfig.HashConfig, _passwordKey.SaltValue);
                writer.WriteAttributeString("encryptedVerifierHashInput", Convert.ToBase64String(_encryptedVerifierHashInput));
                writer.WriteAttributeString("encryptedVerifierHashValue", Convert.ToBase64String(_encryptedVerifierHashValue));
                writer.WriteAttributeString("encryptedKeyValue", Convert.ToBase64String(_encryptedKeyValue));
                writer.WriteEndElement();

                // Closes keyEncryptor, keyEncryptors and encryption, in that order.
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        private static void WriteCipherAttributes(XmlWriter writer, CipherConfig cipher, HashConfig hash, Byte[] salt)
        {
            Int32 hashSize;
            // hashSize is taken from the algorithm itself, not from any stored value.
            using (HashAlgorithm alg = hash.GetAlg())
                hashSize = alg.HashSize / 8;

            writer.WriteAttributeString("saltSize", salt.Length.ToString(CultureInfo.InvariantCulture));
            // Turned back into bytes, the inverse of ParseCipherAttribute's conversion, so 128
            // bits are written as 16.
            writer.WriteAttributeString("blockSize", (cipher.BlockBits / 8).ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("keyBits", cipher.KeyBits.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("hashSize", hashSize.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("cipherAlgorithm", cipher.Name);
            writer.WriteAttributeString("cipherChaining", cipher.Mode);
            writer.WriteAttributeString("hashAlgorithm", hash.Name);
            writer.WriteAttributeString("saltValue", Convert.ToBase64String(salt));
        }

        #endregion // Write

        #region Helpers

        private static Byte[] RandomBytes(Int32 count)
        {
            Byte[] bytes = new Byte[count];
            // Random bytes from the cryptographic generator, for keys, salts and the verifier.
            new RNGCryptoServiceProvider().GetBytes(bytes);
            return bytes;
        }

        private static Byte[] PadToBlock(Byte[] data, Int32 blockBytes)
        {
            // Rounds the length up to whole blocks: 20 bytes with 16-byte blocks become 32, 32
            // stay 32, and 0 stays 0.
            Int32 length = (data.Length + blockBytes - 1) / blockBytes * blockBytes;
            return CryptoUtilities.CloneToFit(data, length, 0);
        }

        /// <summary>
        /// Disposes the transform it is given. The output is as long as the input, so the input
        /// must be whole blocks.
        /// </summary>
        private static Byte[] Transform(ICryptoTransform transform, Byte[] data)
        {
            using (transform)
            {
                Byte[] output = new Byte[data.Length];
                transform.TransformBlock(data, 0, data.Length, output, 0);
                return output;
            }
        }

        /// <summary>
        /// Returns fewer than count bytes only when the stream ends first.
        /// </summary>
        private static Int32 ReadFull(Stream stream, Byte[] buffer, Int32 count)
        {
            Int32 offset = 0;
            while (offset < count)
            {
                Int32 read = stream.Read(buffer, offset, count - offset);
                if (read == 0)
                    break;

                offset += read;
            }

            return offset;
        }

        #endregion // Helpers
    }
}
