namespace Infragistics.Documents.Core.MsoCrypto
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.IO;
	using Infragistics.Documents.Core.MsoCrypto;

	internal abstract class InPlaceXorObfuscationTransform : InPlaceTransform
	{
		#region Static Data
		private static readonly byte[] PadArray = new byte[15] {
          0xBB, 0xFF, 0xFF, 0xBA, 0xFF, 0xFF, 0xB9, 0x80, 0x00, 0xBE, 0x0F, 0x00, 0xBF, 0x0F, 0x00};

		private static readonly ushort[] InitialCode = new ushort[15] {
          0xE1F0, 0x1D0F, 0xCC9C, 0x84C0, 0x110C, 0x0E10, 0xF1CE, 0x313E, 0x1872, 0xE139, 0xD40F,
          0x84F9, 0x280C, 0xA96A, 0x4EC3};

		private static readonly ushort[] XorMatrix = new ushort[105] {
          0xAEFC, 0x4DD9, 0x9BB2, 0x2745, 0x4E8A, 0x9D14, 0x2A09, 0x7B61, 0xF6C2, 0xFDA5, 0xEB6B,
          0xC6F7, 0x9DCF, 0x2BBF, 0x4563, 0x8AC6, 0x05AD, 0x0B5A, 0x16B4, 0x2D68, 0x5AD0, 0x0375,
          0x06EA, 0x0DD4, 0x1BA8, 0x3750, 0x6EA0, 0xDD40, 0xD849, 0xA0B3, 0x5147, 0xA28E, 0x553D,
          0xAA7A, 0x44D5, 0x6F45, 0xDE8A, 0xAD35, 0x4A4B, 0x9496, 0x390D, 0x721A, 0xEB23, 0xC667,
          0x9CEF, 0x29FF, 0x53FE, 0xA7FC, 0x5FD9, 0x47D3, 0x8FA6, 0x0F6D, 0x1EDA, 0x3DB4, 0x7B68,
          0xF6D0, 0xB861, 0x60E3, 0xC1C6, 0x93AD, 0x377B, 0x6EF6, 0xDDEC, 0x45A0, 0x8B40, 0x06A1,
          0x0D42, 0x1A84, 0x3508, 0x6A10, 0xAA51, 0x4483, 0x8906, 0x022D, 0x045A, 0x08B4, 0x1168,
          0x76B4, 0xED68, 0xCAF1, 0x85C3, 0x1BA7, 0x374E, 0x6E9C, 0x3730, 0x6E60, 0xDCC0, 0xA9A1,
          0x4363, 0x86C6, 0x1DAD, 0x3331, 0x6662, 0xCCC4, 0x89A9, 0x0373, 0x06E6, 0x0DCC, 0x1021,
          0x2042, 0x4084, 0x8108, 0x1231, 0x2462, 0x48C4};

		#endregion Static Data

		#region Data members
		private byte[] _xorArray;
		#endregion Data members

		#region Methods
		#region Constructor
		public InPlaceXorObfuscationTransform(byte[] passwordAnsi)
		{
			this._xorArray = InPlaceXorObfuscationTransform.CreateXorArray(passwordAnsi);
		}
		#endregion Constructor
		#region Methods to override
		public static InPlaceXorObfuscationTransform Create(byte[] passwordUnicode,
			out ushort key, out ushort verificationBytes)
		{
			byte[] passwordAnsi = GetPasswordAnsi(passwordUnicode);
			key = CreateXorKey(passwordAnsi);
			verificationBytes = CreateXorPasswordHash(passwordAnsi);
			return new WriteTransform(passwordAnsi);
		}

		public static ushort CreateXorPasswordHashUnciode(byte[] passwordUnicode)
		{
			return CreateXorPasswordHash(GetPasswordAnsi(passwordUnicode));
		}

		public static InPlaceXorObfuscationTransform VerifyPassword(byte[] passwordUnicode,
			ushort key, ushort verificationBytes)
		{
			byte[] passwordAnsi = GetPasswordAnsi(passwordUnicode);
			if (CreateXorPasswordHash(passwordAnsi) != verificationBytes)
				return null;

			return new ReadTransform(passwordAnsi);
		}
		// return byte array of 16 bytes
		private static byte[] CreateXorArray(byte[] passwordAnsi)
		{
			ushort key = CreateXorKey(passwordAnsi);
			byte[] array = new byte[16];
			int passwordLength = passwordAnsi.Length;
			// In the password pass each byte is XORed with a key byte at its own index and rotated
			// right by one bit: even indexes use the low key byte, odd ones the high byte; e.g. a
			// 3-byte password writes index 3 from PadArray[0] with the high byte, then indexes 2,
			// 1 and 0 from the password.
			if (passwordLength % 2 == 1)
			{
				byte temp = (byte)(key >> 8);
				array[passwordLength] = XorRor(PadArray[0], temp);
				passwordLength -= 1;

				temp = (byte)(key & 0xFF);
				byte tempKey = passwordAnsi[(passwordAnsi.Length - 1)];
				array[passwordLength] = XorRor(tempKey, temp);
			}
			while (passwordLength > 0)
			{
				passwordLength -= 1;
				byte temp = (byte)(key >> 8);
				array[passwordLength] = XorRor(passwordAnsi[passwordLength], temp);
				passwordLength -= 1;
				temp = (byte)(key & 0xFF);
				array[passwordLength] = XorRor(passwordAnsi[passwordLength], temp);
			}

			passwordLength = 15;

			int padIndex = 15 - passwordAnsi.Length;
			while (padIndex > 0)
			{
				byte temp = (byte)(key >> 8);
				array[passwordLength] = XorRor(PadArray[padIndex], temp);
				passwordLength -= 1;
				padIndex -= 1;
				temp = (byte)(key & 0xFF);
				array[passwordLength] = XorRor(PadArray[padIndex], temp);
				passwordLength -= 1;
			}
			return array;
		}

		private static ushort CreateXorKey(byte[] passwordAnsi)
		{
			// Starts from the InitialCode entry for the password length, so the password must be 1
			// to 15 bytes long.
			ushort key = InitialCode[passwordAnsi.Length - 1];
			int current_element = 0x68;
			int passwordLength = passwordAnsi.Length - 1;

			// Walks the password from its last byte, testing bits 6 down to 0 of each; every
			// tested bit moves the XorMatrix index down by one from 0x68, and set bits XOR that
			// entry into the key, so the last byte uses entries 104 to 98 and the one before it 97
			// to 91.
			while (passwordLength >= 0)
			{
				byte ch = passwordAnsi[passwordLength];
				for (int i = 0; i < 7; i++)
				{
					if ((ch & 0x40) != 0)
					{
						key ^= XorMatrix[current_element];
					}
					ch <<= 1;
					current_element--;
				}
				passwordLength -= 1;
			}
			return key;
		}

		/// <summary>
		/// Before each byte, taken from last to first, the value is rotated left by one within 15
		/// bits; after a final rotation it is XORed with the length and 0xCE4B. Example: the single
		/// byte 0x41 gives 0x41, rotated to 0x82, XOR 1 gives 0x83, XOR 0xCE4B gives 0xCEC8.
		/// </summary>
		private static ushort CreateXorPasswordHash(byte[] passwordAnsi)
		{
			ushort hash_value = 0;
			ushort passwordLength = (ushort)passwordAnsi.Length;
			int count = passwordLength - 1;
			while (count >= 0)
			{
				hash_value = (ushort)(((hash_value >> 14) & 0x01) | ((hash_value << 1) & 0x7fff));
				hash_value ^= passwordAnsi[count];
				count -= 1;
			}
			hash_value = (ushort)(((hash_value >> 14) & 0x01) | ((hash_value << 1) & 0x7fff));
			hash_value ^= passwordLength;
			hash_value ^= 0xCE4B;
			return hash_value;
		}
		private static byte[] GetPasswordAnsi(byte[] passwordUnicode)
		{
			// Decodes the UTF-16LE password bytes and re-encodes them with
			// Utilities.EncodingDefault; every key and hash here is computed from that result.
			string tempPassword = Encoding.Unicode.GetString(passwordUnicode);
			return Utilities.EncodingDefault.GetBytes(tempPassword);
		}

		/// <summary>
		/// Rotates left by 5, while RotateRight5Bits rotates right by 5, so ReadTransform's
		/// XOR-then-rotate undoes WriteTransform's rotate-then-XOR at the same array entry.
		/// </summary>
		private static byte RotateLeft5Bits(byte b)
		{
			return (byte)((((b << 5) | (b >> 3)) & 0xFF));
		}
		private static byte RotateRight(int b)
		{
			return (byte)((((b >> 1) | (b << 7)) & 0xFF));
		}
		private static byte RotateRight5Bits(byte b)
		{
			return (byte)((((b << 3) | (b >> 5)) & 0xFF));
		}
		private static byte XorRor(byte b1, byte b2)
		{
			return InPlaceXorObfuscationTransform.RotateRight(b1 ^ b2);
		}
		#endregion Methods to override
		#endregion Methods

		#region Nested Classes

		private sealed class WriteTransform : InPlaceXorObfuscationTransform
		{
			#region Constructor
			public WriteTransform(byte[] passwordAnsi)
			: base(passwordAnsi)
			{

			}
			#endregion Constructor
			#region Fields
			/// <summary>
			/// Disjoint ranges of written stream offsets, kept sorted by Start and merged on
			/// insert, so IsInRange can stop at the first range that starts past the position.
			/// </summary>
			private List<Range> _encryptionRangesSorted = new List<Range>();
			#endregion Fields
			#region Methods
			#region Public Override

			/// <summary>
			/// Clears the recorded ranges once post-processing ends, so a later pass starts with
			/// none.
			/// </summary>
			public override void OnPostProcessComplete()
			{
				this._encryptionRangesSorted.Clear();
			}
			#endregion Public Override
			#region Protected Override

			protected override void PostProcessBlockCore(System.IO.Stream stream, int blockLength)
			{
				// Reads the block, then restores Position so the Write below overwrites the same
				// bytes.
				long streamPosition = stream.Position;
				byte[] buffer = new byte[blockLength];
				stream.Read(buffer, 0, blockLength);
				// The index starts at the position after the read mod 16, which for a full read is
				// (block start + block length) mod 16, matching ReadTransform's offset; e.g. start
				// 100 and length 20 give index 8.
				uint current_element = (uint)(stream.Position % 16);
				stream.Position = streamPosition;
				// Scramble the part that was previously encrypted.
				for (int i = 0; i < blockLength; i++)
				{
					// Only offsets recorded by TransformCore are scrambled, but the index advances
					// for every byte so the pattern stays tied to position.
					if (this.IsInRange(streamPosition))
						buffer[i] = (byte)(InPlaceXorObfuscationTransform.RotateLeft5Bits(buffer[i]) ^ base._xorArray[current_element]);
					current_element += 1;
					current_element = current_element % 16;
					streamPosition++;
				}

				stream.Write(buffer, 0, blockLength);
			}
			public override bool SupportsPostProcessingBlocks
			{
				get { return true; }
			}
			/// <summary>
			/// Leaves buffer unchanged and only records [streamPosition, streamPosition + count);
			/// ranges that overlap or touch are merged, and the scrambling waits for
			/// PostProcessBlock.
			/// </summary>
			protected override void TransformCore(long streamPosition, byte[] buffer, int offset, int count)
			{
				long end = streamPosition + count;
				int insertAt = this._encryptionRangesSorted.Count;
				// Scans from the highest range down; e.g. with [0,10) and [20,30), adding [5,25)
				// grows [20,30) to [5,30) and then absorbs [0,10), leaving [0,30).
				for (int i = this._encryptionRangesSorted.Count - 1; i >= 0; --i)
				{
					Range rangeAtI = this._encryptionRangesSorted[i];
					if (streamPosition <= rangeAtI.EndExclusive && rangeAtI.Start <= end)
					{
						// Combine before and/or after.
						rangeAtI.Start = Math.Min(streamPosition, rangeAtI.Start);
						rangeAtI.EndExclusive = Math.Max(end, rangeAtI.EndExclusive);

						for (int i2 = i - 1; i2 >= 0; --i2)
						{
							if (this._encryptionRangesSorted[i2].EndExclusive < streamPosition)
								break;

							// Combine before
							rangeAtI.Start = this._encryptionRangesSorted[i2].Start;
							this._encryptionRangesSorted.RemoveAt(i2);
							--i;
						}

						// Range is a struct, so the changed copy must be written back into the
						// list.
						this._encryptionRangesSorted[i] = rangeAtI;
						return;
					}
					// Every earlier range ends even sooner, so the new range goes after this one.
					if (rangeAtI.EndExclusive < streamPosition)
						break;

					// This range lies wholly after the new one, so the insertion point moves in
					// front of it; e.g. adding [12,15) between [0,10) and [20,30) inserts at index
					// 1.
					insertAt = i;
				}

				this._encryptionRangesSorted.Insert(insertAt, new Range(streamPosition, end));
			}

			private bool IsInRange(long currentStreamPosition)
			{
				for (int i = 0; i < this._encryptionRangesSorted.Count; ++i)
				{
					Range range = this._encryptionRangesSorted[i];
					if (currentStreamPosition < range.Start)
						return false;
					if (currentStreamPosition < range.EndExclusive)
						return true;
				}

				return false;
			}
			#endregion Protected Override
			#endregion Methods
			#region Nested Struct
			private struct Range
			{
				#region Constructor
				public Range(long start, long endExclusive)
				{
					this.Start = start;
					this.EndExclusive = endExclusive;
				}
				#endregion Constructor
				#region Properties
				public long Start;
				public long EndExclusive;
				#endregion Properties
				public override string ToString()
				{
					return "[" + this.Start + ", " + this.EndExclusive + ")";
				}
			}
			#endregion Nested Struct
		}
		private sealed class ReadTransform : InPlaceXorObfuscationTransform
		{
			#region Constructor
			public ReadTransform(byte[] passwordAnsi)
				: base(passwordAnsi)
			{

			}
			#endregion Constructor
			#region Fields
			public int _xorArrayIndexOffset;
			#endregion Fields
			#region Methods
			#region Public Override
			public override void SetCurrentBlockLength(int blockLength)
			{
				base.SetCurrentBlockLength(blockLength);

				// This variable is used to figure out the correct spot in the xor array for the
				// first tansform call in a given block. This is because the block is actually
				// processed from the file starting at the end of the block and wrapping around
				// to the beginning of the block, while all the transform calls are provided
				// in order from the start of the block to the end.
				this._xorArrayIndexOffset = blockLength;
			}
			#endregion Public Override
			#region Protected Override

			protected override void TransformCore(long streamPosition, byte[] buffer, int offset, int count)
			{
				// Example: with block length 20, stream position 100 starts at entry (100 + 20)
				// mod 16 = 8.
				uint current_element = (uint)((streamPosition + this._xorArrayIndexOffset) % 16);
				int end = offset + count;
				for (int i = offset; i < end; i++)
				{
					buffer[i] = RotateRight5Bits((byte)(buffer[i] ^ this._xorArray[current_element]));
					current_element = (current_element + 1) % 16;
				}
			}
			#endregion Protected Override
			#endregion Methods
		}
		#endregion Nested Classes
	}
}
