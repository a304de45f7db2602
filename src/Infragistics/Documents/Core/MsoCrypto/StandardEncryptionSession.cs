namespace Infragistics.Documents.Core.MsoCrypto
{
	using System;
    using System.IO;
    using System.Linq;
	using System.Security.Cryptography;

	// [MS-OFFCRYPTO] - v20160211
	// StandardEncryptionSession
	// StandardEncryptionSession structure contains the CryptoAPI session variables needed
	// by the encryption algorithm that will be used
    // with a specific password to derive the encryption key.
    // The CryptoAPI algorithm name is driven by EncryptionHeader.AlgID.
	//
	// Password verification algorithm
	// For standard encryption using a password, the following mechanism can be used to
	// verify that an entered password is correct.
	//
	// 1. Derive an encryption key from the password.
	// 2. Write-protect the document with a 128-bit randomly generated password
	//    verifier (EncryptedVerifier) that is encrypted using the derived key.
	// 3. Write-protect the password verifier hash with a 128-bit
	//    EncryptedVerifierHash.
	// 4. When a user enters a password, ECMA-376 Document Encryption Standard attempts
	//    to decrypt the values in the EncryptionVerifier of the EncryptionInfo stream
	//    according to the encryption mode.If the first 16 bytes of the values match , the
	//    user has entered the correct password.
	//
	// Password verifier generation process
	// EncryptionVerifier.EncryptedVerifier is randomly generated data.
	// EncryptionVerifier.EncryptedVerifierHash is the resulting hash object.
	// The following diagram illustrates the process of writing a password verifier.
	// Random binary data (EncryptionVerifier.Salt)
	//	|> Password--+-> Derive key
	//	|> Encrypt Encryption Verifier (EncryptionVerifier.EncryptedVerifier)
	//	|<--(Use same key)
	//	|> Hash of Random Data
	//	|> Encrypt Verifier (EncryptionVerifier.EncryptedVerifierHash)
	internal partial class StandardEncryptionSession
	{
		private const int StandardEncryptionSpinCount = 50000;

		private SymmetricAlgorithm     _encryptionAlgorithm;
        private readonly EncryptionHeader _encryptionHeader;
        private EncryptionVerifier        _encryptionVerifier;

        private StandardEncryptionSession( EncryptionHeader encryptionHeader, EncryptionVerifier encryptionVerifier )
        {
            _encryptionHeader = encryptionHeader;
            _encryptionVerifier = encryptionVerifier;
        }

        /// <summary>
        /// Builds an AES-128/SHA-1 header, a random salt and a random 16-byte verifier. It then
        /// encrypts the verifier and its hash with the key derived from the password.
        /// </summary>
        public static StandardEncryptionSession Create( byte[] passwordUnicode )
        {
            var defaultFlags = new EncryptionHeaderFlags
            {
                fCryptoAPI = true,
                fAES = true,
            };

            var encryptionHeader = new EncryptionHeader
            {
                Flags = defaultFlags,
                SizeExtra = 0,
                AlgId = 0x660E,         // CALG_AES_128
                AlgIdHash = 0x8004,     // CALG_SHA1
                KeySize = 128,
                ProviderType = 24,      // PROV_RSA_AES
                CSPName = "Microsoft Enhanced RSA and AES Cryptographic Provider",
            };

            var salt = new byte[ 16 ];
            new RNGCryptoServiceProvider().GetBytes( salt );

            var sha1 = CryptoUtilities.CreateSHA1();
            // The verifier hash size is 160 / 8 = 20 bytes, the SHA-1 output.
            var standardEncryptionSession = new StandardEncryptionSession( encryptionHeader, new EncryptionVerifier( salt, ( uint )( sha1.HashSize / 8 ) ) );

            var encVerifierBuffer = new byte[16];
            new RNGCryptoServiceProvider().GetBytes( encVerifierBuffer );

            var encVerifierHashBuffer = sha1.ComputeHash( encVerifierBuffer );

            // [ISO-29500] - v1 - Page 2558
            //
            // ... (which are stored as 32 bytes), the salt is appended with 12 bytes of zeros to
            // total 32 bytes.

            var encVerifierHash = new byte[32];

            // Copies the 20 hash bytes. The last 12 bytes stay zero, which gives 32 bytes, exactly
            // two AES blocks.
            Buffer.BlockCopy( encVerifierHashBuffer, 0, encVerifierHash, 0, encVerifierHashBuffer.Length );

            var keyDerived = standardEncryptionSession.GetDerivedKey( passwordUnicode, 0, null );
            standardEncryptionSession.InitializeEncryptionAlgorithm( keyDerived );

            var ctEnc = standardEncryptionSession.CreateEncryptor();
            // ECB carries no state between blocks, so one encryptor can serve both buffers. Both
            // buffers are whole 16-byte blocks, 16 and 32 bytes.
            CryptoUtilities.TransformInPlace( ctEnc, encVerifierBuffer, 0, encVerifierBuffer.Length );
            CryptoUtilities.TransformInPlace( ctEnc, encVerifierHash, 0, encVerifierHash.Length );

            standardEncryptionSession._encryptionVerifier.EncryptedVerifier = encVerifierBuffer;

            // [ISO-29500] - v1 - Pages 2559-2560
            //
            // Recalculate the hash. Append 12 bytes of 0x00 to
            // EncryptionVerifier.verifierHash
            standardEncryptionSession._encryptionVerifier.EncryptedVerifierHash = encVerifierHash;

            return standardEncryptionSession;
        }

        public static StandardEncryptionSession LoadFromStream( BinaryReader reader )
        {
            // The version and flags words are read and discarded. The header's own flags come from
            // EncryptionHeader.Read.
            reader.ReadUInt32(); // versionIgnored
            reader.ReadUInt32(); // encryptionFlagsIgnored
            var encryptionHeader = EncryptionHeader.Read( reader );
            // The verifier hash is read as 32 bytes, matching the zero-padded size written by
            // Create.
            var encryptionVerifier = EncryptionVerifier.Read( reader, 32 );
            return new StandardEncryptionSession( encryptionHeader, encryptionVerifier );
        }

        public void WriteToStream( BinaryWriter writer )
        {
            // EncryptionHeaderFlags
            writer.Write( _encryptionHeader.Flags.ValuesRaw ); 
            // EncryptionHeader size
            writer.Write( 140u );

            // [ISO-29500] - v1 - Section 2.3.4.10 - Page 28
            // EncryptionHeader structure
            _encryptionHeader.Write(writer);

            // EncryptionVerifier structure
            _encryptionVerifier.Write(writer);
        }

        /// <summary>
        /// Keys the session as a side effect. After a failed check the algorithm is still keyed
        /// with the wrong password, so callers should only decrypt after a true result.
        /// </summary>
        public bool UnlockWithPassword( byte[] passwordUnicode, Action throwEncryptionAlgorithmNotSupportedException )
        {
            var keyDerived = GetDerivedKey(passwordUnicode, 0, throwEncryptionAlgorithmNotSupportedException);
            InitializeEncryptionAlgorithm(keyDerived, throwEncryptionAlgorithmNotSupportedException);

            var ct = this.CreateDecryptor();

            // The encrypted verifier is one 16-byte block. With no padding, TransformBlock writes
            // output for whole blocks only.
            var plaintext = new byte[ 16 ];
            
            ct.TransformBlock( _encryptionVerifier.EncryptedVerifier, 0, _encryptionVerifier.EncryptedVerifier.Length, plaintext, 0 );

            var encryptedHash = new byte[ 32 ];

            ct.TransformBlock( _encryptionVerifier.EncryptedVerifierHash, 0, _encryptionVerifier.EncryptedVerifierHash.Length, encryptedHash, 0 );

            var hash = CryptoUtilities.CreateSHA1();

            var verifierHash = hash.ComputeHash( plaintext );

            // Only the first 20 bytes are compared, so the 12 zero padding bytes are ignored.
            var sameVerifierHash = verifierHash.SequenceEqual( encryptedHash.Take( verifierHash.Length ) );
            return sameVerifierHash;
        }

        /// <summary>
        /// Valid only after Create or UnlockWithPassword has set _encryptionAlgorithm.
        /// </summary>
        public ICryptoTransform CreateDecryptor()
        {
            return _encryptionAlgorithm.CreateDecryptor();
        }

        public ICryptoTransform CreateEncryptor()
        {
            return _encryptionAlgorithm.CreateEncryptor();
        }

        private void InitializeEncryptionAlgorithm(byte[] keyDerived, Action throwEncryptionAlgorithmNotSupportedException = null)
        {
            _encryptionAlgorithm = _encryptionHeader.CreateEncryptionAlgorithm(throwEncryptionAlgorithmNotSupportedException);

            _encryptionAlgorithm.Key = keyDerived;
            // ECB without padding means every buffer passed through must be a multiple of 16
            // bytes.
            _encryptionAlgorithm.Mode = CipherMode.ECB;
            _encryptionAlgorithm.Padding = PaddingMode.None;
        }
    }
}
