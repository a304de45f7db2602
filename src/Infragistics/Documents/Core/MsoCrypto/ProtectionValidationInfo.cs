namespace Infragistics.Documents.Core.MsoCrypto
{
    using System;
    using System.Linq;
    using System.Security.Cryptography;

    // [MS-OFFCRYPTO] - v20160211
    // ProtectionValidationInfo 
    // Transient class used to avoid passing lots of optional parameters to methods.
    internal abstract class ProtectionValidationInfo
    {
        /// <summary>
        /// Returns true with all outputs filled for the strict variant, and false with all outputs
        /// null for the XOR variant.
        /// </summary>
        public abstract bool GetStrictVerifier( out string algorithmName, out byte[] hashValue, out byte[] saltValue, out uint? spinCount );

        /// <summary>
        /// The XOR variant returns its value, which may be 0, and the strict variant returns null.
        /// </summary>
        public abstract ushort? GetXorObfuscationVerifier();

        public abstract bool ValidatePassword( byte[] passwordUnicode );

        public static ProtectionValidationInfo Create(ushort xorObfuscationVerifier)
        {
            return new XorObfuscation( xorObfuscationVerifier );
        }

        public static ProtectionValidationInfo Create( string algorithmName, byte[] hashValue, byte[] saltValue, uint spinCount )
        {
            return new Strict( algorithmName, hashValue, saltValue, spinCount );
        }

        /// <summary>
        /// Makes a new strict verifier using the defaults in Strict: SHA-512, a random 16-byte salt
        /// and 100000 spins. The out values must be stored with the returned hash so
        /// ValidatePassword can repeat the same computation.
        /// </summary>
        public static byte[] GetStrictVerifier( byte[] passwordUnicode, out string algorithmName, out byte[] saltValue, out uint spinCount )
        {
            return Strict.GetVerifier( passwordUnicode, out algorithmName, out saltValue, out spinCount );
        }

        public static ushort GetXorObfuscationVerifier( byte[] passwordUnicode )
        {
            return XorObfuscation.GetVerifier( passwordUnicode );
        }

        internal bool HasVerifier()
        {
            var xor = this.GetXorObfuscationVerifier();
            // An XOR verifier of 0 counts as having no verifier.
            if (xor.HasValue && xor.Value != 0 )
            {
                return true;
            }

            string algName;
            byte[] hashValue, saltValue;
            uint? spinCount;

            // A strict instance always reports a verifier, whatever its hash holds.
            if ( this.GetStrictVerifier( out algName, out hashValue, out saltValue, out spinCount ) )
            {
                return true;
            }

            return false;
        }

        private sealed class XorObfuscation : ProtectionValidationInfo
        {
            private readonly ushort _verifier;

            public XorObfuscation( ushort verifier )
            {
                _verifier = verifier;
            }

            public override bool GetStrictVerifier( out string algorithmName, out byte[] hashValue, out byte[] saltValue, out uint? spinCount )
            {
                algorithmName = null;
                hashValue = null;
                saltValue = null;
                spinCount = null;
                return false;
            }

            public override ushort? GetXorObfuscationVerifier()
            {
                return _verifier;
            }

            public override bool ValidatePassword( byte[] passwordUnicode )
            {
                // The password matches when it produces the same 16-bit value.
                return _verifier == GetVerifier( passwordUnicode );
            }

            public static ushort GetVerifier( byte[] passwordUnicode )
            {
                return InPlaceXorObfuscationTransform.CreateXorPasswordHashUnciode( passwordUnicode );
            }
        }

        private sealed class Strict : ProtectionValidationInfo
        {
            /// <summary>
            /// These defaults are used only when a new verifier is generated, while validation uses
            /// the values stored in the instance.
            /// </summary>
            private const string DefaultAlgorithmName = "SHA-512";
            private const int DefaultSpinCount = 100000;
            private const int SaltSize = 16;

            private readonly string _algorithmName;
            private readonly byte[] _hashValue;
            private readonly byte[] _saltValue;
            private readonly uint _spinCount;

            public Strict(string algorithmName, byte[] hashValue, byte[] saltValue, uint spinCount)
            {
                _algorithmName = algorithmName;
                _hashValue = hashValue;
                _saltValue = saltValue;
                _spinCount = spinCount;
            }

            public override bool GetStrictVerifier(out string algorithmName, out byte[] hashValue, out byte[] saltValue, out uint? spinCount)
            {
                algorithmName = _algorithmName;
                hashValue = _hashValue;
                saltValue = _saltValue;
                spinCount = _spinCount;
                return true;
            }

            public override ushort? GetXorObfuscationVerifier()
            {
                return null;
            }

            public override bool ValidatePassword(byte[] passwordUnicode)
            {
                // The stored salt, algorithm and spin count are fed back through the same hash
                // chain, and the result is compared byte by byte.
                return _hashValue.SequenceEqual(GetVerifier(passwordUnicode, _algorithmName, _saltValue, _spinCount));
            }

            public static byte[] GetVerifier(byte[] passwordUnicode, out string algorithmName, out byte[] saltValue, out uint spinCount)
            {
                algorithmName = DefaultAlgorithmName;
                saltValue = new byte[SaltSize];
                new RNGCryptoServiceProvider().GetBytes( saltValue );
                spinCount = DefaultSpinCount;

                return GetVerifier( passwordUnicode, algorithmName, saltValue, spinCount );
            }

            /// <summary>
            /// The starting hash is H0 = hash(salt || password), and a null salt leaves the salt
            /// out. Each round then computes hash(previous hash || 4-byte counter). The counter
            /// comes after the hash here, which is the reverse of PasswordBasedKey.SetPassword. A
            /// spinCount of 0 returns H0.
            /// </summary>
            private static byte[] GetVerifier(byte[] passwordUnicode, string algorithmName, byte[] saltValue, uint spinCount)
            {
                HashAlgorithm hashAlg = CryptoUtilities.CreateHashAlgorithm( algorithmName );
                if ( saltValue != null )
                {
                    hashAlg.TransformBlock( saltValue, 0, saltValue.Length, null, 0 );    
                }

                hashAlg.TransformFinalBlock( passwordUnicode, 0, passwordUnicode.Length );

                var hash = hashAlg.Hash;

                for ( var i = 0; i < spinCount; ++i )
                {
                    // This resets the algorithm so each round hashes only its own input.
                    hashAlg.Initialize();
                    hashAlg.TransformBlock( hash, 0, hash.Length, null, 0 );
                    hashAlg.TransformFinalBlock( BitConverter.GetBytes( i ), 0, 4 ); // LittleEndian
                    hash = hashAlg.Hash;
                }

                return hash;
            }
        }
    }
}
