using System;
using Infragistics.Documents.Core.MsoCrypto;


namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// Provides support for the FILESHARING record which provides data for file sharing.
    /// </summary>
    /// <seealso cref="StreamAccessBase"/>
    /// <seealso cref="StreamAccessExcel"/>
    internal class FILESHARINGRecord : Biff8RecordBase
    {
        #region Constants

        /// <summary>
        /// On save, longer user names are cut to this many characters.
        /// </summary>
        private const int MaxUserNameLength = 54;

        #endregion //Constants

        #region Methods

        #region Load
        /// <summary>
        /// Loads data from the current record.
        /// </summary>
        /// <param name="loadManager">The manager that is performing the load.</param>
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // fReadOnly is read only to move the stream forward. It does not set any workbook
            // state.
            ushort fReadOnly = loadManager.CurrentRecordStream.ReadUInt16();
            ushort wResPass = loadManager.CurrentRecordStream.ReadUInt16();

            ushort _;
            // A zero verifier means there is no write-protection password. The trailing two bytes
            // are consumed, and no user name is read.
            if (wResPass == 0)
            {
                _ = loadManager.CurrentRecordStream.ReadUInt16();
                return;
            }

            string stUNUsername = loadManager.CurrentRecordStream.ReadXLUnicodeString();
            FILESHARINGRecordLoadHelper(loadManager, wResPass, stUNUsername);
        }
        #endregion //Load

        #region Save

        /// <summary>
        /// Saves the specified record to a stream.
        /// </summary>
        /// <param name="saveManager">The manager that is performing the saves.</param>
        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            FILESHARINGRecordSaveHelper(saveManager);
        }
        #endregion //Save

        #region SAX

        #region LoadHelper

        /// <summary>
        /// Helper method to load a record.
        /// </summary>
        /// <param name="loadManager">The manager that is performing the load.</param>
        /// <param name="wResPass">
        /// <p class="body">A <b>ResPass</b> structure containing the password verifier.</p>
        /// </param>
        /// <param name="stUNUsername">
        /// <p class="body">A <b><see cref="XLUnicodeString"/></b> containing the name of the user who last 
        /// modified the file.</p>
        /// </param>
        private static void FILESHARINGRecordLoadHelper(WorkbookLoadManagerExcel2003 loadManager, ushort wResPass, string stUNUsername)
        {
            // The verifier and user name are stored only when the load manager reports the file as
            // write protected. Otherwise they are discarded.
            if (loadManager.IsWriteProtected)
            {
                loadManager.Workbook.PendingFileWriteProtectionValidationInfo = ProtectionValidationInfo.Create(wResPass);
                loadManager.Workbook.FileWriteProtectedBy = stUNUsername;
            }
        } 
        #endregion //LoadHelper

        #region SaveHelper

        private static void FILESHARINGRecordSaveHelper(WorkbookSaveManagerExcel2003 saveManager)
        {
            // fReadOnly is always written as 0.
            saveManager.CurrentRecordStream.Write((ushort)0);

            if (saveManager.Workbook.HasFileWriteProtectionPassword)
            {
                // Only the 16-bit XOR verifier of the password is stored, never the password
                // itself.
                ushort wResPass = ProtectionValidationInfo.GetXorObfuscationVerifier(saveManager.Workbook.GetFileWriteProtectionPasswordUnicode());
                saveManager.CurrentRecordStream.Write(wResPass);

                string stUNUsername = saveManager.Workbook.FileWriteProtectedByResolved;
                // Example: a 60-character name is saved as its first 54 characters.
                if (FILESHARINGRecord.MaxUserNameLength < stUNUsername.Length)
                    stUNUsername = stUNUsername.Substring(0, FILESHARINGRecord.MaxUserNameLength);

                saveManager.CurrentRecordStream.WriteXLUnicodeString(stUNUsername);
            }
            else
            {
                // With no password, the verifier and a zero-length string header are written, so
                // the record has the 6-byte layout the loader's zero branch expects.
                saveManager.CurrentRecordStream.Write((ushort)0);
                saveManager.CurrentRecordStream.Write((ushort)0);
            }
        }

        #endregion //SaveHelper

        #endregion //SAX

        #endregion //Methods

        #region Properties

        #region Public Properties


		#region Type

		/// <summary>
		/// Returns the id of the current record.
		/// </summary>
		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.FILESHARING;
			}
		}

		#endregion //Type
        #endregion //Public Properties

        #endregion //Properties
    }
}
