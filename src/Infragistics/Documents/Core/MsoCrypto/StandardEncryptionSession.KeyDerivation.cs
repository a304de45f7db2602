namespace Infragistics.Documents.Core.MsoCrypto
{
	using System;
	using System.Security.Cryptography;

	// [MS-OFFCRYPTO] 2.3.4.7 ECMA-376 Document Encryption Key Generation (Standard Encryption)
	//
	// H0 = H(salt + password); Hn = H(iterator + Hn-1) for iterator = 0 .. spin count - 1;
	// Hfinal = H(Hn + block). X1 = H(64 bytes of 0x36 XOR Hfinal), X2 = H(64 bytes of 0x5C XOR Hfinal);
	// the key is the first KeySize / 8 bytes of X1 + X2. Integers are 32-bit little-endian.
	internal partial class StandardEncryptionSession
	{
		private byte[] GetDerivedKey(byte[] passwordUnicode, int block, Action throwEncryptionAlgorithmNotSupportedException)
		{
			using (HashAlgorithm hash = _encryptionHeader.CreateHashAlgorithm(throwEncryptionAlgorithmNotSupportedException))
			{
				byte[] salt = _encryptionVerifier.Salt;
				byte[] h = hash.ComputeHash(Concat(salt, passwordUnicode));

				for (int iterator = 0; iterator < StandardEncryptionSpinCount; iterator++)
					h = hash.ComputeHash(Concat(BitConverter.GetBytes(iterator), h));

				byte[] hFinal = hash.ComputeHash(Concat(h, BitConverter.GetBytes(block)));

				byte[] x1 = hash.ComputeHash(XorBlock(hFinal, 0x36));
				byte[] x2 = hash.ComputeHash(XorBlock(hFinal, 0x5C));
				byte[] x3 = Concat(x1, x2);

				byte[] key = new byte[_encryptionHeader.KeySize / 8];
				Buffer.BlockCopy(x3, 0, key, 0, key.Length);
				return key;
			}
		}

		private static byte[] XorBlock(byte[] hash, byte pad)
		{
			byte[] buffer = new byte[64];
			for (int i = 0; i < buffer.Length; i++)
				buffer[i] = (byte)(pad ^ (i < hash.Length ? hash[i] : 0));

			return buffer;
		}

		private static byte[] Concat(byte[] first, byte[] second)
		{
			byte[] result = new byte[first.Length + second.Length];
			Buffer.BlockCopy(first, 0, result, 0, first.Length);
			Buffer.BlockCopy(second, 0, result, first.Length, second.Length);
			return result;
		}
	}
}
