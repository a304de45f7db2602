/*
 * Copies the workbook's RefreshAll flag to and from a single 16-bit value.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class REFRESHALLRecord : Biff8RecordBase
	{
		#region Methods
		#region Public Methods

		#region Load
		
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			ushort rfiAll = loadManager.CurrentRecordStream.ReadUInt16( );
			// Any nonzero value sets RefreshAll to true; only 0 sets it to false.
			loadManager.Workbook.RefreshAll = Convert.ToBoolean( rfiAll );
		}
		
		#endregion // Load

		#region Save
		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			// true is written as 1 and false as 0.
			saveManager.CurrentRecordStream.Write( Convert.ToUInt16( saveManager.Workbook.RefreshAll ) );
		}
		#endregion // Save
		#endregion // Public Methods
		#endregion // Methods

		#region Properties
		#region Public Properties

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.REFRESHALL; }
		}

		#endregion // Public Properties
		#endregion // Properties
	}
}
