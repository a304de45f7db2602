namespace Infragistics.Documents.Core.MsoCrypto
{
    using System.Security.Cryptography;

    // [MS-OFFCRYPTO] - v20160211
    //
    // 2.3.6.1 RC4
    //
    // In RC4 encryption, the RC4Key function is used to initialize the internal State array according to the input key and use the RC4 to perform the encryption using the State array.
    //
    // define SIZE 256;
    // State is an unsigned char array of size SIZE, holding the run-time state information;
    //     0x00 <= State[i] <= 0xFF
    // Key is an array of unsigned chars for the encryption key;
    // PointerI and PointerJ are simple counters. PointerI and PointerJ are set to 0x00 on initiation.
    //Swap(A, B) is a subroutine, where 
    //{ 
    //    //The following four statements compute the exclusive or of A and B,
    //    //then place that value into the memory address of A
    //Temp <= (A + B) Mod SIZE;
    //A <= ( A XOR B ) + ( Temp AND (A OR B) );
    //A <= ( A XOR B ) + ( Temp AND (A OR B) );
    //A <= ( A XOR B ) + ( Temp AND (A OR B) );
    //}
    //
    // void RC4Key(unsigned char Key[ ], unsigned char State[ ])
    // {
    //     unsigned char Index1;
    //     unsigned char Index2;
    //     PointerI = 0;
    //     PointerJ = 0;
    //     // Initialize the contents of State to ascending sequence of values in the array
    //     for (Index1 = 0; Index1<SIZE; Index1++)
    //        State[Index1] = Index1;
    //
    //     // Perform bit-mixing between Key and State
    //     Index1 = 0x00
    //     for (Index2=0; Index2<SIZE; Index2++)
    //     {
    //         Index1 = (Index1 + State[Index2] + Key[Index2 Mod KeyLength]) Mod SIZE
    //         Swap( State[Index1], State[Index2]);
    //     }
    // }
    // 
    // In RC4 encryption and decryption, the following RC4() function is used.
    // 
    // void RC4(unsigned char *Data, unsigned long Length, unsigned char State[ ])
    // {
    //     unsigned char Pad;
    //     unsigned long Index;
    //
    //     For (Index=0; Index<Length; Index++)
    //     {
    //         PointerI = (PointerI + 1) Mod SIZE;
    //         PointerJ = (State[PointerI] + PointerJ) Mod SIZE;
    //         Swap(State[PointerI], State[PointerJ]);
    //         Pad = (State[PointerI] + State[PointerJ]) Mod SIZE;
    //         Data[Index] = Data[Index] XOR State[Pad];
    //     }
    // }
    internal class RC4
    {
        /// <summary>
        /// The state persists between calls, so consecutive ConvertData calls continue one key
        /// stream. Calls must run in the same order, over the same byte counts, for encryption and
        /// decryption.
        /// </summary>
        private const int StateSize = 256;

        private byte[] _state = new byte[StateSize];
        private int _pointerI;
        private int _pointerJ;

        /// <summary>
        /// Steps the generator without producing output, which lets a caller skip key-stream bytes.
        /// A stepCount of 0 or less does nothing.
        /// </summary>
        public void AdvanceState( int stepCount = 1 )
        {
            for (var i = 0; i < stepCount; i++)
            {
                _pointerI = (_pointerI + 1) % StateSize;
                _pointerJ = (_state[_pointerI] + _pointerJ) % StateSize;
                Utilities.Swap( ref _state[_pointerI], ref _state[_pointerJ] );
            }
        }

        public void ConvertData( byte[] buffer )
        {
            this.ConvertData( buffer, 0, buffer.Length );
        }

        /// <summary>
        /// Encryption and decryption are the same in-place XOR. Each byte uses exactly one
        /// generator step.
        /// </summary>
        public void ConvertData( byte[] buffer, int offset, int count )
        {
            int limit = offset + count;
            for ( int i = offset; i < limit; i++ )
            {
                AdvanceState();
                // Each state byte is at most 255, so the sum wraps. For example, 200 + 100 = 300
                // gives pad index 44.
                var pad = ( _state[_pointerI] + _state[_pointerJ] ) % StateSize;
                buffer[i] ^= _state[pad];
            }
        }

        /// <summary>
        /// Re-keys the instance completely. keyData must not be empty, because i % 0 throws.
        /// </summary>
        public void InitializeState( byte[] keyData )
        {
            for (int i = 0; i < StateSize; i++)
            {
                _state[i] = (byte)i;
            }

            _pointerI = 0;
            _pointerJ = 0;

            var encodingIndex = 0;

            for ( var i = 0; i < StateSize; i++ )
            {
                // The key repeats cyclically, so a 5-byte (40-bit) key uses byte i % 5.
                encodingIndex = ( encodingIndex + keyData[i%keyData.Length] + _state[i] ) % StateSize;
                Utilities.Swap( ref _state[i], ref _state[encodingIndex] );
            }
        }
    }

    internal class RC4Algorithm : SymmetricAlgorithm
    {
        // [DIC94]
        public RC4Algorithm() : base()
        {
            // Allows keys from 40 to 128 bits in steps of 8 bits.
            LegalKeySizesValue = new[] { new KeySizes( 40, 128, 8 ), };
        }

        /// <summary>
        /// rgbIV is ignored. RC4 has no IV, so the decryptor and encryptor are built the same way.
        /// </summary>
        public override ICryptoTransform CreateDecryptor( byte[] rgbKey, byte[] rgbIV )
        {
            var keyStream = new RC4Transform();
            keyStream.InitializeState( rgbKey );
            return keyStream;
        }

        public override ICryptoTransform CreateEncryptor( byte[] rgbKey, byte[] rgbIV )
        {
            var keyStream = new RC4Transform();
            keyStream.InitializeState( rgbKey );
            return keyStream;
        }

        public override void GenerateKey()
        {
            var key = new byte[KeySize / 8];
            new RNGCryptoServiceProvider().GetBytes( key );
            Key = key;
        }

        public override void GenerateIV()
        {
            var iv = new byte[BlockSize / 8];
            new RNGCryptoServiceProvider().GetBytes( iv );
            IV = iv;
        }
    }
}
