/*
 * Stores whether workbook windows are locked against editing as one 16-bit value, kept consistent
 * with the workbook's protection state in both directions.
 */
using System;

#region Infragistics Source Cleanup Region

using Infragistics.Documents.Excel;

#endregion // Infragistics Source Cleanup Region

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region Infragistics Source Cleanup Region


	#endregion // Infragistics Source Cleanup Region

	#region WINDOWPROTECTRecord

	internal class WINDOWPROTECTRecord : Biff8RecordBase
	{
		#region Load

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// Get a reference to the current stream
			//
			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			// protect windows and document data
			//
		    bool editWindowsProtected = stream.ReadUInt16() == 1;

			// Only a stored 1 counts as protected, so AllowEditWindows is false just for that
			// value and any other number leaves windows editable.
			loadManager.Workbook.Protection.AllowEditWindows = !editWindowsProtected;

			// [ AllowEditWindows will force document protection ]
			//
            loadManager.Workbook.Protection.PasswordInfo.InitializeIsProtected( editWindowsProtected ? true : loadManager.Workbook.IsProtected );

		}

		#endregion // Load

		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			// Writes 1 only when the workbook is protected and window editing is disallowed. An
			// unprotected workbook writes 0 even if AllowEditWindows is false, because on load a 1
			// would mark the workbook as protected.
			int value = ( saveManager.Workbook.IsProtected && !saveManager.Workbook.Protection.AllowEditWindows ) ? 1 : 0;
			saveManager.CurrentRecordStream.Write( ( UInt16 )value );
		}

		#endregion // Save

		#region Type

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.WINDOWPROTECT; }
		}

		#endregion // Type
	}

	#endregion // WINDOWPROTECTRecord
}
