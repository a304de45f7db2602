/*
 * Derives per-block RC4 keys from a salted password hash and applies the keystream to stream data
 * in place. Stream offsets are split into 1024-byte blocks, and each block is keyed by hashing the
 * password hash with the block number. VerifyPosition rekeys the shared RC4 instance when the
 * block changes or the position moves back, and skips keystream forward otherwise. VerifyPassword
 * checks a password against the encrypted verifier and builds a transform only on a match.
 */
namespace Infragistics.Documents.Core.MsoCrypto
{
	using System;
	using System.Linq;
	using System.Text;
	using System.Security.Cryptography;
	using Infragistics.Documents.Core.MsoCrypto;
	internal sealed class InPlaceRC4CryptoAPIEncryptionTransform : InPlaceTransform
	{
		#region Constants
		/// <summary>
		/// Each run of this many stream bytes has its own key, so keystream never carries across a
		/// boundary.
		/// </summary>
		private const int RC4Alignment = 1024;
		#endregion Constants
		#region Constructors
		public InPlaceRC4CryptoAPIEncryptionTransform(
			HashAlgorithm hashAlgorithm,
			byte[] passwordUnicode,
			byte[] salt,
			uint keyLength)
		{
			this._hashAlgorithm = hashAlgorithm;
			this._passwordUnicode = passwordUnicode;
			this._salt = salt;
			this._keyLength = keyLength;
			this._rc4 = new RC4();
		}
		#endregion Constructors
		#region Fields
		private readonly uint _keyLength;
		private readonly HashAlgorithm _hashAlgorithm;
		private readonly byte[] _passwordUnicode;
		private readonly byte[] _salt;
		private readonly RC4 _rc4;
		/// <summary>
		/// Both start at -1 so the first call to VerifyPosition finds no matching block and keys
		/// the cipher.
		/// </summary>
		private int _currentRC4Block = -1;
		private int _currentPositionInRC4Block = -1;
		#endregion Fields
		#region Methods
		#region Public Methods
		protected override void TransformCore(long streamPosition, byte[] buffer, int offset, int count)
		{
			while (count > 0)
			{
				// Example: streamPosition 2500 gives block 2 and offset 452, so at most 572 bytes
				// are converted before the loop moves on to block 3.
				int rc4Block = (int)(streamPosition / RC4Alignment);
				int positionInRC4Block = (int)(streamPosition % RC4Alignment);
				this.VerifyPosition(rc4Block, positionInRC4Block);
				int convertLength = Math.Min(count, RC4Alignment - positionInRC4Block);
				this._rc4.ConvertData(buffer, offset, convertLength);

				// Keeps the tracked offset equal to the keystream consumed, so contiguous calls
				// need no skip in VerifyPosition.
				this._currentPositionInRC4Block += convertLength;
				streamPosition += convertLength;
				offset += convertLength;
				count -= convertLength;
			}
		}
		public void Transform(byte[] data, uint block)
		{
			// A separate RC4 keyed for this block, so this whole-block path leaves _rc4 and the
			// tracked position alone.
			RC4 rc4 = new RC4();

			InitializeRC4(rc4, this._passwordUnicode, this._salt, block, this._hashAlgorithm, this._keyLength);
			rc4.ConvertData(data);
		}
		#endregion Public Methods
		#region Private Methods
		private void VerifyPosition(int rc4Block, int positionInRC4Block)
		{
			if (this._currentRC4Block == rc4Block && this._currentPositionInRC4Block == positionInRC4Block)
				return;

			// RC4 keystream only moves forward, so a new block or a target behind the current
			// offset forces a rekey; e.g. at offset 300 a request for offset 100 rekeys and then
			// skips 100 bytes.
			if (rc4Block != this._currentRC4Block || this._currentPositionInRC4Block > positionInRC4Block)
			{
				InPlaceRC4CryptoAPIEncryptionTransform.InitializeRC4(this._rc4, this._passwordUnicode, this._salt, (uint)rc4Block, this._hashAlgorithm, this._keyLength);
				this._currentRC4Block = rc4Block;
				this._currentPositionInRC4Block = 0;
			}

			if (this._currentPositionInRC4Block == positionInRC4Block)
				return;

			this._rc4.AdvanceState(positionInRC4Block - this._currentPositionInRC4Block);
			this._currentPositionInRC4Block = positionInRC4Block;
		}
		#endregion Private Methods
		#region Private Static Methods
		private static void InitializeRC4(
			RC4 rc4, byte[] passwordUnicode, byte[] salt, uint block, HashAlgorithm hashAlgorithm, uint keyLength)
		{
			rc4.InitializeState(
				HashPassword(passwordUnicode, salt, block, hashAlgorithm, keyLength));
		}
		/// <summary>
		/// Key = hash(hash(salt + password) + the 4 BitConverter bytes of block), cut to keyLength
		/// / 8 bytes, which needs a hash output at least that long; e.g. keyLength 128 takes the
		/// first 16 bytes.
		/// </summary>
		private static byte[] HashPassword(byte[] passwordUnicode, byte[] salt, uint block,
			HashAlgorithm hashAlgorithm, uint keyLength)
		{
			hashAlgorithm.Initialize();
			hashAlgorithm.TransformBlock(salt, 0, salt.Length, null, 0);
			hashAlgorithm.TransformFinalBlock(passwordUnicode, 0, passwordUnicode.Length);
			byte[] passwordHash = hashAlgorithm.Hash;
			hashAlgorithm.Initialize();
			hashAlgorithm.TransformBlock(passwordHash, 0, passwordHash.Length, null, 0);
			byte[] blockBytes = BitConverter.GetBytes(
				block);
			hashAlgorithm.TransformFinalBlock(blockBytes, 0, 4);
			byte[] iKeysHash = hashAlgorithm.Hash;

			// A 40-bit key is returned as 5 hash bytes followed by 11 zero bytes in a 16-byte
			// array.
			if (keyLength == 40)
			{
				byte[] key = new byte[16];
				System.Buffer.BlockCopy(iKeysHash, 0, key, 0, 5);
				return key;
			}
			byte[] key2 = new byte[keyLength / 8];
			System.Buffer.BlockCopy(iKeysHash, 0, key2, 0, key2.Length);
			return key2;
		}
		public static InPlaceRC4CryptoAPIEncryptionTransform VerifyPassword(byte[] passwordUnicode,
			byte[] salt, SymmetricAlgorithm encryptionAlgorithm,
			HashAlgorithm hashAlgorithm, uint keyLength,
			byte[] encryptedVerifier, byte[] encryptedVerifierHash)
		{
			// Uses the block-0 key; the same decryptor then handles the verifier and its hash, in
			// that order.
			encryptionAlgorithm.Key = InPlaceRC4CryptoAPIEncryptionTransform.HashPassword(passwordUnicode, salt, 0, hashAlgorithm, keyLength);
			ICryptoTransform decryptor = encryptionAlgorithm.CreateDecryptor();

			byte[] decryptedVerifier = new byte[16];
			decryptor.TransformBlock(encryptedVerifier, 0, encryptedVerifier.Length, decryptedVerifier, 0);

			byte[] decryptedVerifierHash = new byte[32];
			decryptor.TransformBlock(encryptedVerifierHash, 0, encryptedVerifierHash.Length, decryptedVerifierHash, 0);
			byte[] generatedDecryptedVerifierHash = CryptoUtilities.CreateSHA1().ComputeHash(decryptedVerifier);

			// Compares the 20-byte SHA-1 of the decrypted verifier with only the first 20 bytes of
			// the 32-byte decrypted hash buffer; a mismatch returns null.
			if (!generatedDecryptedVerifierHash.SequenceEqual<byte>(decryptedVerifierHash.Take<byte>(generatedDecryptedVerifierHash.Length)))
				return null;

			return new InPlaceRC4CryptoAPIEncryptionTransform(hashAlgorithm, passwordUnicode, salt, keyLength);
		}
		#endregion Private Static Methods
		#endregion Methods
	}
}
