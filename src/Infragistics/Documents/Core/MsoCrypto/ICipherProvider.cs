namespace Infragistics.Documents.Core.MsoCrypto
{
    using System;
    using System.Security.Cryptography;

    /// <summary>
    /// Makes the cipher transform for one block of an encrypted stream from the block's key.
    /// </summary>
    internal interface ICipherProvider
    {
        ICryptoTransform GetCryptoTransform(Byte[] blockKey, Boolean isEncryption);
    }
}
