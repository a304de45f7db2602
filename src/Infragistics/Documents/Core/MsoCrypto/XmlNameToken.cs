namespace Infragistics.Documents.Core.MsoCrypto
{
    /// <summary>
    /// The attribute names of the agile encryption descriptor's XML (MS-OFFCRYPTO 2.3.4.10);
    /// each member is named exactly as its attribute.
    /// </summary>
    internal enum XmlNameToken
    {
        saltSize,
        blockSize,
        keyBits,
        hashSize,
        cipherAlgorithm,
        cipherChaining,
        hashAlgorithm,
        saltValue,
        spinCount,
        encryptedVerifierHashInput,
        encryptedVerifierHashValue,
        encryptedKeyValue,
        encryptedHmacKey,
        encryptedHmacValue,
        uri,
    }
}
