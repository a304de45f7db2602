/*
 * Reads and writes the protection flag for the worksheet on the context stack, or for the workbook
 * when no worksheet is there. For a workbook, the flag also drives AllowEditStructure.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class PROTECTRecord : Biff8RecordBase
	{
		#region Methods
		#region Public Methods

		#region Load
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// Only the value 1 means protected; 0 or any other value means unprotected.
			bool status = loadManager.CurrentRecordStream.ReadUInt16( ) == 1;

			Worksheet sheet = loadManager.ContextStack.Get<Worksheet>( );
			if ( null != sheet )
			{
				sheet.Protection.PasswordInfo.InitializeIsProtected( status );
				// A worksheet record stops here, so the workbook settings below are not touched.
				return; 
			}

			loadManager.Workbook.Protection.AllowEditStructure = status == false;
			// The workbook is marked protected if this record says so or if the workbook is
			// already protected. A 0 here therefore does not clear existing protection.
			loadManager.Workbook.Protection.PasswordInfo.InitializeIsProtected( status == true || loadManager.Workbook.IsProtected == true );
		}
		#endregion // Load

		#region Save
		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			Worksheet sheet = saveManager.ContextStack.Get<Worksheet>( );
			bool isProtected;
			// A sheet writes its IsProtected value. A workbook writes 1 only when it is protected
			// and structure editing is disallowed; for example, a protected workbook with
			// AllowEditStructure true writes 0.
			if ( sheet != null )
				isProtected = sheet.IsProtected;
			else
			{
				// Honor the Protection.AllowEditStructure property for a protected workbook.
				isProtected = saveManager.Workbook.IsProtected ? saveManager.Workbook.Protection.AllowEditStructure == false : false;
			}

			saveManager.CurrentRecordStream.Write( Convert.ToUInt16( isProtected ) );
		}
		#endregion // Save

		#endregion // Public Methods
		#endregion // Methods

		#region Properties
		#region Public Properties

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.PROTECT; }
		}

		#endregion // Public Properties
		#endregion // Properties
	}
}
