namespace Infragistics.Documents.Core.MsoCrypto
{
    using System;
    using System.Security.Cryptography;

    /// <summary>
    /// The RC4 key stream as a crypto transform: each byte given is XORed with the next key-stream
    /// byte, so encryption and decryption are the same transform.
    /// </summary>
    internal class RC4Transform : RC4, ICryptoTransform
    {
        public bool CanReuseTransform { get { return false; } }
        public bool CanTransformMultipleBlocks { get { return true; } }
        public int InputBlockSize { get { return 1; } }
        public int OutputBlockSize { get { return 1; } }

        public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
        {
            if (inputBuffer != outputBuffer || inputOffset != outputOffset)
                Buffer.BlockCopy(inputBuffer, inputOffset, outputBuffer, outputOffset, inputCount);

            this.ConvertData(outputBuffer, outputOffset, inputCount);
            return inputCount;
        }

        public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
        {
            byte[] output = new byte[inputCount];
            this.TransformBlock(inputBuffer, inputOffset, inputCount, output, 0);
            return output;
        }

        public void Dispose()
        {
        }
    }
}
