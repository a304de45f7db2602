namespace Infragistics.Documents.Core.MsoCrypto
{
    using System;
    using System.Security.Cryptography;

    /// <summary>
    /// The cipher of agile encryption ([MS-OFFCRYPTO] 2.3.4.10, the cipherAlgorithm, cipherChaining,
    /// keyBits and blockSize attributes).
    /// </summary>
    internal class CipherConfig
    {
        public Int32 BlockBits { get; set; }
        public Int32 KeyBits { get; set; }

        /// <summary>
        /// ChainingModeCBC or ChainingModeCFB.
        /// </summary>
        public String Mode { get; set; }

        /// <summary>
        /// AES, RC2, DES, DESX, 3DES or 3DES_112.
        /// </summary>
        public String Name { get; set; }

        public CipherConfig Copy()
        {
            return (CipherConfig)this.MemberwiseClone();
        }

        /// <summary>
        /// The algorithm, keyed and blocked as configured, without padding: the callers give whole
        /// blocks.
        /// </summary>
        public SymmetricAlgorithm GetAlg()
        {
            SymmetricAlgorithm alg;
            switch (this.Name)
            {
                case "AES":
                    alg = CryptoUtilities.CreateAes();
                    break;
                case "RC2":
                    alg = RC2.Create();
                    break;
                case "DES":
                    alg = DES.Create();
                    break;
                case "3DES":
                case "3DES_112":
                    alg = TripleDES.Create();
                    break;
                default:
                    throw new NotSupportedException(this.Name);
            }

            alg.KeySize = this.KeyBits;
            alg.BlockSize = this.BlockBits;
            alg.Padding = PaddingMode.None;

            switch (this.Mode)
            {
                case "ChainingModeCBC":
                    alg.Mode = CipherMode.CBC;
                    break;
                case "ChainingModeCFB":
                    alg.Mode = CipherMode.CFB;
                    alg.FeedbackSize = 8;
                    break;
                default:
                    throw new NotSupportedException(this.Mode);
            }

            return alg;
        }
    }

    /// <summary>
    /// The hash of agile encryption ([MS-OFFCRYPTO] 2.3.4.10, the hashAlgorithm and hashSize attributes).
    /// </summary>
    internal class HashConfig
    {
        public Int32 HashBits { get; set; }

        /// <summary>
        /// SHA1, SHA256, SHA384, SHA512, MD5, MD4, MD2, RIPEMD-128, RIPEMD-160 or WHIRLPOOL.
        /// </summary>
        public String Name { get; set; }

        public HashConfig Copy()
        {
            return (HashConfig)this.MemberwiseClone();
        }

        public HashAlgorithm GetAlg()
        {
            HashAlgorithm alg = CryptoUtilities.CreateHashAlgorithm(this.Name);
            if (alg == null)
                throw new NotSupportedException(this.Name);

            return alg;
        }
    }

    /// <summary>
    /// How the password key encryptor derives its key ([MS-OFFCRYPTO] 2.3.4.10, CT_PasswordKeyEncryptor).
    /// </summary>
    internal class PasswordKeyEncryptorConfig
    {
        public CipherConfig CipherConfig { get; set; }
        public HashConfig HashConfig { get; set; }
        public Int32 SaltSize { get; set; }
        public Int32 SpinCount { get; set; }
    }

    /// <summary>
    /// The stored data of the password key encryptor: its salt.
    /// </summary>
    internal class PasswordKeyEncryptorData
    {
        public Byte[] SaltValue { get; set; }
    }
}
