/*
 * Reads and writes a 16-bit XOR password hash for the worksheet on the context stack, or for the
 * workbook when no worksheet is there. On load, the hash becomes a pending validation info rather
 * than a password.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class PASSWORDRecord : Biff8RecordBase
	{
		#region Methods
		#region Public Methods

		#region Load
		
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			ushort passwordXorHash = loadManager.CurrentRecordStream.ReadUInt16( );

            // A hash of 0 is treated as no password, and nothing is set.
            if (passwordXorHash == 0)
                return;

            Infragistics.Documents.Core.MsoCrypto.ProtectionValidationInfo validationInfo = Infragistics.Documents.Core.MsoCrypto.ProtectionValidationInfo.Create(passwordXorHash);

            // With no worksheet on the context stack, the hash applies to the workbook.
            Worksheet sheet = loadManager.ContextStack.Get<Worksheet>();
            if (sheet == null)
            {
                loadManager.Workbook.Protection.PasswordInfo.PendingValidationInfo = validationInfo;
                return;
            }


            sheet.Protection.PasswordInfo.PendingValidationInfo = validationInfo;
		}
		
		#endregion // Load
		
		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			Worksheet sheet = saveManager.ContextStack.Get<Worksheet>( );

            ushort passwordXorHash;

			if ( null == sheet )
			{
                // At workbook level a value is always written; a missing hash becomes 0.
                passwordXorHash = saveManager.Workbook.Protection.PasswordInfo.GetXorPasswordValue() ?? 0;
			}
			else
			{
                passwordXorHash = sheet.Protection.PasswordInfo.GetXorPasswordValue() ?? 0;

                // At sheet level, a hash that is null or 0 writes nothing at all.
                if (passwordXorHash == 0)
                    return;
            }

            saveManager.CurrentRecordStream.Write(passwordXorHash);
		}

		#endregion // Save

		#endregion // Public Methods
		#endregion // Methods

		#region Properties
		#region Public Properties

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.PASSWORD; }
		}

		#endregion // Public Properties
		#endregion // Properties
	}
}
