/*
 * Derives cipher transforms from a password for password-based encryption. The first constructor
 * makes a new key with a random salt, and the second rebuilds one from a salt that was stored
 * earlier. SetPassword must run before GetCryptoTransform, because it is the only place that sets
 * passwordHash. GetCryptoTransform hashes that stored password hash together with a
 * caller-supplied block key, so each block key gets its own cipher key, while every block uses an
 * IV taken from the salt. Save writes the settings and salt back so the same key can be rebuilt
 * later.
 */
namespace Infragistics.Documents.Core.MsoCrypto
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    internal class PasswordBasedKey : ICipherProvider
    {
        private HashConfig    hashInfo;
        private CipherConfig  cipherInfo;

        private Int32         spinCount;
        private Byte[]        saltValue;
        private Byte[]        passwordHash;

        public Byte[] SaltValue
        {
            get
            {
                // A copy is returned so callers cannot alter the stored salt, which feeds the IV
                // and is written out by Save.
                return (Byte[])this.saltValue.Clone();
            }
        }

        public Int32 BlockBytes
        {
            get
            {
                // For example, a 128-bit block gives 16 bytes.
                return this.cipherInfo.BlockBits / 8;
            }
        }

        public Int32 SpinCount
        {
            get
            {
                return this.spinCount;
            }
        }

        public PasswordBasedKey(PasswordKeyEncryptorConfig config)
        {
            this.cipherInfo = config.CipherConfig.Copy();
            this.hashInfo   = config.HashConfig.Copy();
            this.spinCount  = config.SpinCount;
            this.saltValue  = new Byte[config.SaltSize];

            // A fresh random salt is made here, so this constructor suits writing new content.
            new RNGCryptoServiceProvider().GetBytes(this.saltValue);
        }

        public PasswordBasedKey(PasswordKeyEncryptorConfig config, PasswordKeyEncryptorData data)
        {
            this.cipherInfo = config.CipherConfig.Copy();
            this.hashInfo   = config.HashConfig.Copy();
            this.spinCount  = config.SpinCount;
            // The salt is cloned so that later changes to data do not reach this key.
            this.saltValue  = (Byte[])data.SaltValue.Clone();
        }

        public HashAlgorithm GetHashAlg()
        {
            return this.hashInfo.GetAlg();
        }

        public void SetPassword(Byte[] passwordUnicode)
        {
            using (HashAlgorithm hashAlg = this.hashInfo.GetAlg())
            {
                // The starting hash is H0 = hash(salt || password).
                hashAlg.TransformBlock(this.saltValue, 0, this.saltValue.Length, null, 0);
                hashAlg.TransformFinalBlock(passwordUnicode, 0, passwordUnicode.Length);

                Byte[] hash = hashAlg.Hash;

                // Each round computes hash(counter bytes || previous hash), with the counter from
                // 0 to spinCount-1. A spinCount of 0 leaves H0 as the result.
                for (Int32 i = 0; i < this.spinCount; ++i)
                {
                    var iterator = BitConverter.GetBytes(i);

                    // This resets the algorithm before it is reused for the next round.
                    hashAlg.Initialize();
                    hashAlg.TransformBlock(iterator, 0, iterator.Length, null, 0);
                    hashAlg.TransformFinalBlock(hash, 0, hash.Length);

                    hash = hashAlg.Hash;
                }

                this.passwordHash = hash;
            }
        }

        public ICryptoTransform GetCryptoTransform(Byte[] blockKey, Boolean isEncryption)
        {
            using (HashAlgorithm hashAlg = this.hashInfo.GetAlg())
            {
                // The per-block key material is hash(passwordHash || blockKey), fitted to
                // KeyBits/8 bytes.
                hashAlg.TransformBlock(this.passwordHash, 0, this.passwordHash.Length, null, 0);
                hashAlg.TransformFinalBlock(blockKey, 0, blockKey.Length);

                var key = CryptoUtilities.CloneToFit(hashAlg.Hash, this.cipherInfo.KeyBits / 8);
                // The IV depends only on the salt and does not change with blockKey.
                var iv  = CryptoUtilities.CloneToFit(this.SaltValue, this.cipherInfo.BlockBits / 8);

                using (var crypt = this.cipherInfo.GetAlg())
                {
                    return isEncryption
                        ? crypt.CreateEncryptor(key, iv)
                        : crypt.CreateDecryptor(key, iv);
                }
            }
        }

        internal void Save(PasswordKeyEncryptorConfig config, PasswordKeyEncryptorData data)
        {
            // Copies are stored so that later changes to the config objects do not affect this
            // key.
            config.CipherConfig = this.cipherInfo.Copy();
            config.HashConfig   = this.hashInfo.Copy();
            config.SaltSize     = this.saltValue.Length;
            config.SpinCount    = this.spinCount;

            data.SaltValue = (Byte[])this.SaltValue.Clone();
        }
    }
}
