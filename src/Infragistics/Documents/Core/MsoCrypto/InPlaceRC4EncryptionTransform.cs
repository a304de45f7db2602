/*
 * Encrypts and decrypts stream data in place with RC4 keyed from an MD5-based salted password
 * hash. Create draws a random salt and verifier and encrypts the verifier with its MD5;
 * VerifyPassword repeats the derivation and checks that pair, returning null on a mismatch. Both
 * pass the hashed password to a new transform, whose TransformCore walks 1024-byte blocks and
 * keeps the RC4 keystream aligned with the stream position through VerifyPosition.
 */
namespace Infragistics.Documents.Core.MsoCrypto
{
	using System;
	using System.Linq;
	using System.Text;
	using System.Security.Cryptography;

	internal sealed class InPlaceRC4EncryptionTransform : InPlaceTransform
	{
		#region Constants
		private const int RC4Alignment = 1024;
		#endregion Constants

		#region Constructors
		private InPlaceRC4EncryptionTransform(byte[] hashedPassword)
		{
			this._hashedPassword = hashedPassword;
			this._rc4 = new RC4();
		}
		#endregion Constructors

		#region Fields
		private readonly byte[] _hashedPassword;
		private readonly RC4 _rc4;
		private int _currentRC4Block = -1;
		private int _currentPositionInRC4Block = -1;
		#endregion Fields

		#region Methods
		#region Public Methods
		protected override void TransformCore(long streamPosition, byte[] buffer, int offset, int count)
		{
			while (count > 0)
			{
				// Each 1024-byte block has its own key, so a chunk stops at the block end; e.g.
				// position 1000 with count 100 converts 24 bytes, then 76 in block 1.
				int rc4Block = (int)(streamPosition / RC4Alignment);
				int positionInRC4Block = (int)(streamPosition % RC4Alignment);
				this.VerifyPosition(rc4Block, positionInRC4Block);
				int convertLength = Math.Min(count, RC4Alignment - positionInRC4Block);
				this._rc4.ConvertData(buffer, offset, convertLength);

				this._currentPositionInRC4Block += convertLength;
				streamPosition += convertLength;
				offset += convertLength;
				count -= convertLength;
			}
		}

		public static InPlaceRC4EncryptionTransform Create(byte[] passwordUnicode, out byte[] salt, out byte[] encryptedVerifier, out byte[] encryptedVerifierHash)
		{
			salt = new byte[16];
			new RNGCryptoServiceProvider().GetBytes(salt);
			byte[] iVerifier = new byte[16];
			new RNGCryptoServiceProvider().GetBytes(iVerifier);
			byte[] hashedPassword = HashPassword(passwordUnicode, salt);
			RC4 rc4 = new RC4();
			InPlaceRC4EncryptionTransform.InitializeRC4(rc4, hashedPassword, 0);

			// The MD5 is taken from the plain verifier before either array goes through the one
			// RC4 instance, verifier first.
			byte[] iVerifierHash = MD5.Create().ComputeHash(iVerifier);
			rc4.ConvertData(iVerifier);
			rc4.ConvertData(iVerifierHash);

			encryptedVerifier = iVerifier;
			encryptedVerifierHash = iVerifierHash;

			return new InPlaceRC4EncryptionTransform(hashedPassword);
		}

		public static InPlaceRC4EncryptionTransform VerifyPassword(byte[] passwordUnicode, byte[] salt, byte[] encryptedVerifier, byte[] encryptedVerifierHash)
		{
			byte[] hashedPassword = HashPassword(passwordUnicode, salt);
			RC4 rc4 = new RC4();
			InPlaceRC4EncryptionTransform.InitializeRC4(rc4, hashedPassword, 0);
			rc4.ConvertData(encryptedVerifier);
			rc4.ConvertData(encryptedVerifierHash);
			// Hashes the verifier array after both ConvertData calls and requires it to equal the
			// hash array byte for byte.
			byte[] generatedVerifierHash = Utilities.ComputeMD5Hash(encryptedVerifier);
			if (!encryptedVerifierHash.SequenceEqual<byte>(generatedVerifierHash))
				return null;

			return new InPlaceRC4EncryptionTransform(hashedPassword);
		}
		#endregion Public Methods

		#region Private Methods
		/// <summary>
		/// Hashes 16 repetitions of (first 5 bytes of MD5(password) + salt); the 336-byte buffer is
		/// 16 × 21, so its size assumes a 16-byte salt.
		/// </summary>
		private static byte[] HashPassword(byte[] passwordUnicode, byte[] salt)
		{
			byte[] passwordHash = Utilities.ComputeMD5Hash(passwordUnicode);
			byte[] passwordHashFirst5Bytes = new byte[5];
			System.Buffer.BlockCopy(passwordHash, 0, passwordHashFirst5Bytes, 0, 5);

			byte[] array = new byte[336];
			int num = 0;
			for (int index = 0; index < 16; index++)
			{
				System.Buffer.BlockCopy(passwordHashFirst5Bytes, 0, array, num, passwordHashFirst5Bytes.Length);
				num += passwordHashFirst5Bytes.Length;
				System.Buffer.BlockCopy(salt, 0, array, num, salt.Length);
				num += salt.Length;
			}

			return Utilities.ComputeMD5Hash(array);
		}

		private void VerifyPosition(int rc4Block, int positionInRC4Block)
		{
			if (this._currentRC4Block == rc4Block && this._currentPositionInRC4Block == positionInRC4Block)
				return;

			// Rekeys on a new block or a backward move, then skips forward; e.g. at offset 10 a
			// request for offset 40 in the same block only advances 30 bytes.
			if (rc4Block != this._currentRC4Block || this._currentPositionInRC4Block > positionInRC4Block)
			{
				InPlaceRC4EncryptionTransform.InitializeRC4(this._rc4, this._hashedPassword, rc4Block);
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
		private static void InitializeRC4(RC4 rc4, byte[] hashedPassword, int rc4Block)
		{
			// The per-block key is the MD5 of the first 5 bytes of the hashed password followed by
			// the 4 BitConverter bytes of the block number, giving a 16-byte RC4 key.
			MD5 hash = MD5.Create();
            
            hash.Initialize();
			hash.TransformBlock(hashedPassword, 0, 5, null, 0);
			byte[] rc4BlockBytes = BitConverter.GetBytes(rc4Block);
			hash.TransformFinalBlock(rc4BlockBytes, 0, 4);
			byte[] iRc4Key = hash.Hash;
			rc4.InitializeState(iRc4Key);
		}
		#endregion Private Static Methods
		#endregion Methods
	}
}
