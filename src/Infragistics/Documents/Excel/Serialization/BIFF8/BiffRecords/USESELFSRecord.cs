/*
 * Reads and writes a record holding one 16-bit value. Load consumes the value without storing it
 * and Save always writes zero, so a loaded value does not survive a round trip.
 */
using System;


using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{

	#region USESELFSRecord

	internal class USESELFSRecord : Biff8RecordBase
	{
		#region Load

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// Get a reference to the current stream
			//
			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			// The value is read but not used
			//
			stream.ReadUInt16();
		}

		#endregion // Load

		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			saveManager.CurrentRecordStream.Write( ( UInt16 )0 );
		}

		#endregion // Save

		#region Type

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.USESELFS; }
		}

		#endregion // Type
	}

	#endregion // USESELFSRecord
}
