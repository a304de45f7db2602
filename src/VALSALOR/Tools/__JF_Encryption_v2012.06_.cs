/*
 * Encrypts and decrypts UTF-8 strings with Rijndael, wrapping each ciphertext as Base64 inside a
 * token of the form "JFCRYPT:v01:<hex length>:<Base64>". When no KeyAndIV is passed, Encrypt and
 * Decrypt use a default key and IV built from environment variables. The token parsers all check
 * IsEncrypted first and throw ArgumentException on a mismatch. MultiPartialDecrypt scans mixed
 * text, decrypting each token in place and copying everything else through, so plain and encrypted
 * pieces can share one string.
 */
using System ;
using System.IO ;
using System.Text ;
using System.Security.Cryptography ;
using System.Linq ;
using System.Text.RegularExpressions ;


namespace VALSALOR.Tools
{
  public class JF_Encryption
  {
    /// <summary>
    /// Every token starts with this marker; IsEncrypted anchors on it and MultiPartialDecrypt
    /// searches for it ordinally.
    /// </summary>
    private const string JfCryptHeader = @"JFCRYPT" ;


    //============================================================================

    public class KeyAndIV
    {
      /// <summary>
      /// Raw key and IV bytes. The setters and From(byte[], byte[]) keep the caller's arrays
      /// themselves, so later changes to those arrays show up here.
      /// </summary>
      private byte[] _Key ;
      private byte[] _IV ;


      //.....====================================

      public KeyAndIV()
      {
      }

      public byte[] Key { get { return this._Key ; } set { this._Key = value ; } }
      public byte[] IV { get { return this._IV ; } set { this._IV = value ; } }

      /// <summary>
      /// Base64 forms for storing a key, which From(string, string) turns back into bytes; an unset
      /// Key or IV makes these throw.
      /// </summary>
      public string KeyString { get { return Convert.ToBase64String(this.Key) ; } }
      public string IVString { get { return Convert.ToBase64String(this.IV) ; } }


      public static KeyAndIV From(string key_p , string iv_p)
      {
        var keyAndIV = new KeyAndIV() ;
        keyAndIV.Key = Convert.FromBase64String(key_p) ;
        keyAndIV.IV = Convert.FromBase64String(iv_p) ;
        return keyAndIV ;
      }

      public static KeyAndIV From(byte[] keyBytes_p , byte[] ivBytes_p)
      {
        var keyAndIV = new KeyAndIV() ;
        keyAndIV.Key = keyBytes_p ;
        keyAndIV.IV = ivBytes_p ;
        return keyAndIV ;
      }
    }




    //============================================================================

    public static KeyAndIV GenerateKeyAndIV()
    {
      // GenerateKey makes a fresh random key, and reading algo.IV yields an IV generated by the
      // algorithm, so the returned pair is ready for Encrypt and can be saved through KeyString
      // and IVString.
      using ( var algo = GetAlgorithm() )
      {
        algo.GenerateKey() ;
        var keyAndIv = KeyAndIV.From(algo.Key , algo.IV) ;
        return keyAndIv ;
      }
    }




    //============================================================================

    public static string Encrypt(
        string plaintextData_p ,
        KeyAndIV keyAndIv_p = null )
    {
      // A null argument selects the default pair, which is read anew from the environment on each
      // call.
      keyAndIv_p = keyAndIv_p ?? DefaultKeyAndIV ;

      using ( var inmemoryData = new MemoryStream() )
      using ( var encryptor = GetEncryptor(keyAndIv_p) )
      using ( //  dispose is Flush(), but (1) invalid padding and (2) throws CryptographicException
      var encryptedData = new CryptoStream(inmemoryData ,
          encryptor ,
          CryptoStreamMode.Write) )
      {
        var dataAsBytes = new UTF8Encoding().GetBytes(plaintextData_p) ;
        encryptedData.Write(dataAsBytes , 0 , dataAsBytes.Length) ;
        // Pads and writes the last block; without this, ToArray would lack the final block and
        // Decrypt would fail on the padding.
        encryptedData.FlushFinalBlock() ;
        // Example: 5 bytes of text pad to one 16-byte block, whose Base64 is 24 characters, so the
        // token is "JFCRYPT:v01:18:" followed by those 24 characters.
        var ciphertext = BuildJfCryptCiphertext(Convert.ToBase64String(inmemoryData.ToArray())) ;
        return ciphertext ;
      }
    }




    //============================================================================

    public static string EncryptAuto(
        ref string  maybeEncryptedData_p ,
        KeyAndIV   keyAndIv_p            = null )
    {
      // Input already shaped like a token is returned unchanged, so running this twice does not
      // encrypt twice.
      if ( IsEncrypted(maybeEncryptedData_p) )
        return maybeEncryptedData_p ;
      else
        return Encrypt(maybeEncryptedData_p , keyAndIv_p) ;
    }

    /// <summary>
    /// Anything not shaped like a token, including null or empty, is returned as given.
    /// </summary>
    public static string DecryptIfEncrypted(
        string maybeEncryptedData_p ,
        KeyAndIV keyAndIv_p = null )
    {
      if ( IsEncrypted(maybeEncryptedData_p) )
        return Decrypt(maybeEncryptedData_p , keyAndIv_p) ;
      else
        return maybeEncryptedData_p ;
    }

    public static string Decrypt(
        string encryptedData_p ,
        KeyAndIV keyAndIv_p = null )
    {
      // Only the token shape is checked here. Bad padding from a wrong key or damaged data raises
      // CryptographicException at FlushFinalBlock, and a field that is not valid Base64 raises
      // FormatException.
      if ( !IsEncrypted(encryptedData_p) )
        throw new ArgumentException("Encrypted input text is not valid." , encryptedData_p) ;

      keyAndIv_p = keyAndIv_p ?? DefaultKeyAndIV ;

      using ( var inmemoryCiphertext = new MemoryStream() )
      using ( var decryptor = GetDecryptor(keyAndIv_p) )
      using ( var encryptedStream = new CryptoStream(inmemoryCiphertext ,
          decryptor ,
          CryptoStreamMode.Write) )
      {
        var ciphertextAsBytes = Convert.FromBase64String(GetCiphertext(encryptedData_p)) ;
        encryptedStream.Write(ciphertextAsBytes , 0 , ciphertextAsBytes.Length) ;
        encryptedStream.FlushFinalBlock() ;
        // The memory stream holds the decrypted bytes, because the decrypting CryptoStream writes
        // into it.
        var plaintextAsBytes = inmemoryCiphertext.ToArray() ;
        var plaintext = new UTF8Encoding().GetString(plaintextAsBytes) ;
        return plaintext ;
      }
    }

    /// <summary>
    /// A null argument throws at the first Length check.
    /// </summary>
    public static string MultiPartialDecrypt(
        string partiallyEncryptedData_p ,
        KeyAndIV keyAndIv_p = null )
    {
      var wholeDecryption = new StringBuilder() ;
      while ( partiallyEncryptedData_p.Length > 0 )
      {
        // Example: "ab JFCRYPT:v01:18:<24 chars>!" first copies "ab ", then decrypts the token and
        // drops 15 + 24 = 39 characters, then copies "!". Decrypt ignores text after the stated
        // length, so the trailing text does not disturb it.
        var headerIndex = partiallyEncryptedData_p.IndexOf(JfCryptHeader , StringComparison.Ordinal) ;
        if ( headerIndex == -1 )
        {
          wholeDecryption.Append(partiallyEncryptedData_p) ;
          partiallyEncryptedData_p = string.Empty ;
        }
        else if ( IsEncrypted(partiallyEncryptedData_p) )
        {
          wholeDecryption.Append(Decrypt(partiallyEncryptedData_p , keyAndIv_p)) ;
          var jfCryptHeaderLength = GetJfCryptHeaderLength(partiallyEncryptedData_p) ;
          var cipherLength = GetCiphertextLength(partiallyEncryptedData_p) ;
          var encryptedEntityLength = jfCryptHeaderLength + cipherLength ;
          partiallyEncryptedData_p = partiallyEncryptedData_p.Substring(encryptedEntityLength) ;
        }
        else
        {
          // A header at position 0 that fails IsEncrypted is copied as its 7 characters, and the
          // scan resumes after them, so each pass shortens the input.
          var skipLength = headerIndex > 0 ? headerIndex : JfCryptHeader.Length ;
          wholeDecryption.Append(partiallyEncryptedData_p.Substring(0 , skipLength)) ;
          partiallyEncryptedData_p = partiallyEncryptedData_p.Substring(skipLength) ;
        }
      }
      return wholeDecryption.ToString() ;
    }




    //============================================================================

    public static bool IsEncrypted(string dataToTest_p)
    {
      if ( !string.IsNullOrEmpty(dataToTest_p) )
      {
        // Checks shape only: an uppercase hex length as written by BuildJfCryptCiphertext, and at
        // least one character after the third colon. The length and the Base64 are not verified
        // here.
        var isMatch = Regex.IsMatch(dataToTest_p , @"^" + JfCryptHeader + @":v[0-9]+:[0-9A-F]+:.+") ;
        return isMatch ;
      }
      else
      {
        return false ;
      }
    }

    private static int GetJfCryptHeaderLength(string encryptedText_p)
    {
      if ( !IsEncrypted(encryptedText_p) )
        throw new ArgumentException("Encrypted text is not valid." , encryptedText_p) ;
      
      var firstPartitionOfCiphertext = encryptedText_p.Split(':') ;
      // Example: "JFCRYPT:v01:18:..." gives 7 + 1 + 3 + 1 + 2 + 1 = 15, the offset where the
      // Base64 starts.
      var jfCryptLength = firstPartitionOfCiphertext[0].Length + 1 // + 1 is due to ":"
          + firstPartitionOfCiphertext[1].Length + 1               //     ""
          + firstPartitionOfCiphertext[2].Length + 1 ;             //     ""
      return jfCryptLength ;
    }

    private static int GetJfCryptVersion(string encryptedText_p)
    {
      if ( !IsEncrypted(encryptedText_p) )
        throw new ArgumentException("Encrypted text is not valid." , encryptedText_p) ;
      
      var versionString = encryptedText_p.Split(':')[1].Substring(1) ;
      var version = int.Parse(versionString) ;
      return version ;
    }

    private static int GetCiphertextLength(string encryptedText_p)
    {
      if ( !IsEncrypted(encryptedText_p) )
        throw new ArgumentException("Encrypted text is not valid." , encryptedText_p) ;

      var lengthOfCipherAsHex = encryptedText_p.Split(':')[2] ;
      // The length field is hex, so "18" means 24 characters.
      var lengthOfCiphertext = Convert.ToInt32(lengthOfCipherAsHex , 16) ;
      return lengthOfCiphertext ;
    }

    private static string GetCiphertext(string encryptedText_p)
    {
      if ( !IsEncrypted(encryptedText_p) )
        throw new ArgumentException("Encrypted text is not valid." , encryptedText_p) ;

      var cipherLength = GetCiphertextLength(encryptedText_p) ;
      // Base64 holds no colon, so the fourth field is the ciphertext plus whatever follows it up
      // to the next colon, such as the "JFCRYPT" of a following token. Substring trims the field
      // to the stated length, and throws ArgumentOutOfRangeException if that length exceeds the
      // field.
      var ciphertext = encryptedText_p.Split(':')[3].Substring(0 , cipherLength) ;
      return ciphertext ;
    }

    private static string BuildJfCryptCiphertext(string encryptedData_p)
    {
      const string currentVersion = "01" ;
      // The length is written as uppercase hex ("X"), which matches the [0-9A-F] class that
      // IsEncrypted requires.
      var result = string.Format(@"{0}:v{1}:{2}:{3}" ,
          JfCryptHeader ,
          currentVersion ,
          encryptedData_p.Length.ToString("X") ,
          encryptedData_p) ;
      return result ;
    }




    //============================================================================

    private static SymmetricAlgorithm GetAlgorithm()
    {
      // Uses the algorithm's defaults: a 128-bit block, CBC mode and PKCS7 padding. Encryptor and
      // decryptor both come from here, so changing the settings makes existing tokens unreadable.
      return Rijndael.Create() ;
    }

    /// <summary>
    /// The key must be 16, 24 or 32 bytes and the IV 16 bytes, or CreateEncryptor throws.
    /// </summary>
    private static ICryptoTransform GetEncryptor(KeyAndIV keyAndIV)
    {
      return GetAlgorithm().CreateEncryptor(keyAndIV.Key , keyAndIV.IV) ;
    }

    private static ICryptoTransform GetDecryptor(KeyAndIV keyAndIV)
    {
      return GetAlgorithm().CreateDecryptor(keyAndIV.Key , keyAndIV.IV) ;
    }

    private static KeyAndIV DefaultKeyAndIV
    {
      get
      {
        // Built on each access; values that are not Base64 make Convert.FromBase64String throw
        // FormatException.
        return KeyAndIV.From(Key , IV) ;
      }
    }

    //
    // one default key and IV for every installation.
    // Requirement driver: encrypted entities in settingsFile.xml
    // cannot encrypt w/ cert (PKI) because that introduces dependency on
    // details of installation (i.e. certs hosted in OS, where...)
    //
    // The key and IV are not in the source: they are read (Base64) from the environment variables
    // JobMgr_EncryptionKey and JobMgr_EncryptionIV; while those are unset the placeholders stay.
    //
    private static string Key { get { return Environment.GetEnvironmentVariable("JobMgr_EncryptionKey") ?? @"REPLACE_WITH_BASE64_KEY" ; } }
    private static string IV { get { return Environment.GetEnvironmentVariable("JobMgr_EncryptionIV") ?? @"REPLACE_WITH_BASE64_IV" ; } }
  }
}
