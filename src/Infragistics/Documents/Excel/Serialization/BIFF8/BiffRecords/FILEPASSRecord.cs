/*
 * Handles the record that carries a workbook's encryption parameters. On load it reads the
 * encryption type and, for the XOR mode, for RC4 or for RC4 CryptoAPI, checks the open password
 * against the stored verifier and stores the resulting transform on the load manager. A null
 * transform is reported as an invalid password, and any other type is reported as unsupported. On
 * save it writes the XOR mode when that is the preferred mode and RC4 in every other case, then
 * gives the new transform to the save manager.
 */
using System;
using Infragistics.Documents.Core.MsoCrypto;


namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// Provides support for the FILEPASS record which specifies whether the file is encrypted and has password encription information.
    /// </summary>
    /// <seealso cref="StreamAccessBase"/>
    /// <seealso cref="StreamAccessExcel"/>
    internal class FILEPASSRecord : Biff8RecordBase
    {
        #region Constants


        /// <summary>
        /// These values are written first in the record body and choose which branch the loader
        /// takes.
        /// </summary>
        private const ushort WEncryptionTypeXORObfuscation = 0;

        private const ushort WEncryptionTypeRC4Encryption = 1;

        #endregion //Constants

        #region Methods

        #region Load
        /// <summary>
        /// Loads data from the current record.
        /// </summary>
        /// <param name="loadManager">The manager that is performing the load.</param>
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // The helper either sets ReadRecordTransform, returns with it left null, or throws for
            // an unsupported type.
            FILEPASSRecordLoadHelper(loadManager);

            // A null transform here means the password verifier did not match, so the load stops
            // with an invalid password error.
            if (loadManager.ReadRecordTransform == null)
            {
                loadManager.Workbook.ThrowInvalidPasswordException();
            }
        } 
        #endregion //Load

        #region Save

        /// <summary>
        /// Saves the specified record to a stream.
        /// </summary>
        /// <param name="saveManager">The manager that is performing the saves.</param>
        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            FILEPASSRecordSaveHelper(saveManager);
        }
        #endregion //Save

        #region SAX

        #region LoadHelper

        /// <summary>
        /// Helper method to load a record.
        /// </summary>
        /// <param name="loadManager">The manager that is performing the load.</param>
        private static void FILEPASSRecordLoadHelper(WorkbookLoadManagerExcel2003 loadManager)
        {
            byte[] openPasswordUnicode = loadManager.GetOpenPasswordUnicode();
            // The workbook is marked as opened with a password before the type is checked, so the
            // mark is set even if the load later throws.
            loadManager.Workbook.WasOpenPasswordUsedOnLoad = true;

            ushort encryptionType = loadManager.CurrentRecordStream.ReadUInt16();

            switch (encryptionType)
            {
                case FILEPASSRecord.WEncryptionTypeXORObfuscation:
                    // The XOR mode stores a 16-bit key and 16-bit verification bytes, which are
                    // checked against the password.
                    ushort key = loadManager.CurrentRecordStream.ReadUInt16();
                    ushort verificationBytes = loadManager.CurrentRecordStream.ReadUInt16();
                    loadManager.ReadRecordTransform = InPlaceXorObfuscationTransform.VerifyPassword(openPasswordUnicode, key, verificationBytes);
                    return;

                case FILEPASSRecord.WEncryptionTypeRC4Encryption:
                    // The version decides between RC4 and RC4 CryptoAPI; any other version falls
                    // through to the unsupported error.
                    CryptoVersion cryptoVersion = loadManager.CurrentRecordStream.ReadVersion();
                    if (cryptoVersion.IsRC4)
                    {
                        // Salt, encrypted verifier and verifier hash are read as three fixed
                        // 16-byte blocks, in this order.
                        byte[] salt = loadManager.CurrentRecordStream.ReadBytes(16);
                        byte[] encryptedVerifier = loadManager.CurrentRecordStream.ReadBytes(16);
                        byte[] encryptedVerifierHash = loadManager.CurrentRecordStream.ReadBytes(16);

                        loadManager.ReadRecordTransform = InPlaceRC4EncryptionTransform.VerifyPassword(openPasswordUnicode, salt, encryptedVerifier, encryptedVerifierHash);
                        return;
                    }
                    else if (cryptoVersion.IsRC4CryptoAPI)
                    {
                        // The flags and header size are read only to move the stream to the
                        // encryption header.
                        EncryptionHeaderFlags flags = new EncryptionHeaderFlags(loadManager.CurrentRecordStream.ReadUInt32());
                        uint cbSize = loadManager.CurrentRecordStream.ReadUInt32();

                        EncryptionHeader encryptionHeader = loadManager.CurrentRecordStream.ReadEncryptionHeader();
                        // The verifier is read with a 20-byte size for its hash field.
                        EncryptionVerifier encryptionVerifier = loadManager.CurrentRecordStream.ReadEncryptionVerifier(20);

                        // A key size of 0 means 40 bits.
                        if (encryptionHeader.KeySize == 0)
                        {
                            // For example, a stored key size of 0 becomes 40 before the transform
                            // is built.
                            encryptionHeader.KeySize = 40;
                        }

                        loadManager.ReadRecordTransform = InPlaceRC4CryptoAPIEncryptionTransform.VerifyPassword(openPasswordUnicode, encryptionVerifier.Salt, encryptionHeader.CreateEncryptionAlgorithm(null), encryptionHeader.CreateHashAlgorithm(null), encryptionHeader.KeySize, encryptionVerifier.EncryptedVerifier, encryptionVerifier.EncryptedVerifierHash);
                        return;
                    }
                    break;
            }

            // Reached for any encryption type other than the two constants, and for RC4 records
            // whose version is neither variant.
            Workbook.ThrowEncryptionAlgorithmNotSupportedException();
        } 
        #endregion //LoadHelper

        #region SaveHelper

        private static void FILEPASSRecordSaveHelper(WorkbookSaveManagerExcel2003 saveManager)
        {
            byte[] openPasswordUnicode = saveManager.Workbook.GetOpenPasswordUnicode();
            InPlaceTransformEncryptionMode mode = saveManager.Workbook.Preferred2003EncryptionMode;

            switch (mode)
            {
                case InPlaceTransformEncryptionMode.XorObfuscation:

                    saveManager.CurrentRecordStream.Write(FILEPASSRecord.WEncryptionTypeXORObfuscation);
                    ushort keyGenerated;
                    ushort verificationBytesGenerated;
                    // Create returns the key and verification bytes it generated, and these are
                    // written in the same order Load reads them.
                    InPlaceXorObfuscationTransform xor = InPlaceXorObfuscationTransform.Create(openPasswordUnicode, out keyGenerated, out verificationBytesGenerated);
                    saveManager.CurrentRecordStream.Write(keyGenerated);
                    saveManager.CurrentRecordStream.Write(verificationBytesGenerated);

                    // The transform is handed to the save manager only after this record's own
                    // fields have been written.
                    saveManager.WriteRecordTransform = xor;
                    return;

                default:
                    break;
            }

            saveManager.CurrentRecordStream.Write(FILEPASSRecord.WEncryptionTypeRC4Encryption);
            // The fields follow the same sequence the RC4 branch of Load reads: type, version,
            // salt, verifier and verifier hash.
            saveManager.CurrentRecordStream.Write(CryptoVersion.RC4);

            byte[] generatedSalt;
            byte[] generatedEncryptedVerifier;
            byte[] generatedEncryptedVerifierHash;
            InPlaceRC4EncryptionTransform rc4Encryption = InPlaceRC4EncryptionTransform.Create(openPasswordUnicode, out generatedSalt, out generatedEncryptedVerifier, out generatedEncryptedVerifierHash);
            saveManager.CurrentRecordStream.Write(generatedSalt);
            saveManager.CurrentRecordStream.Write(generatedEncryptedVerifier);
            saveManager.CurrentRecordStream.Write(generatedEncryptedVerifierHash);

            saveManager.WriteRecordTransform = rc4Encryption;
        }

        #endregion //SaveHelper

        #endregion //SAX

        #endregion //Methods

        #region Properties

        #region Public Properties

        /// <summary>
        /// Specifies whether a stream with this id would be encrypted in a password protected file.
        /// </summary>
        public override bool CanBeEncrypted
        {
            // This record stays unencrypted because its fields are what Load uses to build the
            // read transform.
            get { return false; }
        }


		#region Type

		/// <summary>
		/// Returns the id of the current record.
		/// </summary>
		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.FILEPASS;
			}
		}

		#endregion //Type
        #endregion //Public Properties

        #endregion //Properties
    }
}
