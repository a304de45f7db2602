using Infragistics.Documents.Core.MsoCrypto;

namespace Infragistics.Documents.Excel
{
	// The file write protection a loaded file declares (fileSharing, ECMA-376 Part 1, 18.2.12; FILESHARING, MS-XLS
	// 2.4.118) and whether the strings lose their carriage returns when saved.
	public partial class Workbook
	{
		#region Member Variables

		// The password of the file write protection: the verifier a loaded file holds (pending, as the password
		// infos of the sheets and the workbook structure keep theirs) or a password the workbook knows.
		private WorkbookPasswordInfo fileWriteProtectionPasswordInfo;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The chart parts, chart styles and colour styles the .xlsx reader has read, by part name, until the drawings
		/// that use them are read.
		/// </summary>
		internal ChartDeserializationCache ChartDeserializationCache { get; set; }

		/// <summary>
		/// The user who protected the file from writes, as the loaded file says.
		/// </summary>
		internal string FileWriteProtectedBy { get; set; }

		/// <summary>
		/// The user name a save writes with the file write protection (empty when none is known).
		/// </summary>
		internal string FileWriteProtectedByResolved
		{
			get { return this.FileWriteProtectedBy ?? string.Empty; }
		}

		/// <summary>
		/// Whether the workbook knows the password of the file write protection; only then can a save make the
		/// verifier it writes (the verifier a loaded file holds is kept, but is no password).
		/// </summary>
		internal bool HasFileWriteProtectionPassword
		{
			get { return this.GetFileWriteProtectionPasswordUnicode() != null; }
		}

		/// <summary>
		/// The verifier of the file write protection password the loaded file holds (the xor verifier of an .xls or
		/// transitional file, the salted hash of a strict one); null when the file had none.
		/// </summary>
		internal ProtectionValidationInfo PendingFileWriteProtectionValidationInfo
		{
			get { return this.fileWriteProtectionPasswordInfo != null ? this.fileWriteProtectionPasswordInfo.PendingValidationInfo : null; }
			set
			{
				if ( this.fileWriteProtectionPasswordInfo == null )
				{
					if ( value == null )
						return;

					this.fileWriteProtectionPasswordInfo = new WorkbookPasswordInfo();
				}

				this.fileWriteProtectionPasswordInfo.PendingValidationInfo = value;
			}
		}

		/// <summary>
		/// Whether the strings a save writes have their carriage returns taken out (StringElement.RemoveCarriageReturns).
		/// Nothing sets it: strings are saved as they are.
		/// </summary>
		internal bool ShouldRemoveCarriageReturnsOnSave { get; set; }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The file write protection password as UTF-16 bytes; null when the workbook does not know it.
		/// </summary>
		internal byte[] GetFileWriteProtectionPasswordUnicode()
		{
			return this.fileWriteProtectionPasswordInfo != null ? this.fileWriteProtectionPasswordInfo.GetPasswordUnicode() : null;
		}

		#endregion // Methods
	}
}
