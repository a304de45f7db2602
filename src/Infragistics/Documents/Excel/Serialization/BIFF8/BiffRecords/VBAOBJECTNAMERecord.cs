/*
 * Transfers a VBA object name, stored as a string with a 16-bit length prefix, to or from
 * whichever owner is current on the context stack.
 */
using System;

#region Infragistics Source Cleanup Region

using Infragistics.Documents.Excel;

#endregion // Infragistics Source Cleanup Region

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region Infragistics Source Cleanup Region


	#endregion // Infragistics Source Cleanup Region

	#region VBAOBJECTNAMERecord

	internal class VBAOBJECTNAMERecord : Biff8RecordBase
	{
		#region Load

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// Get a reference to the current stream
			//
			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			string vbaObjectName = stream.ReadFormattedString( LengthType.SixteenBit ).UnformattedString;

			// A worksheet on the context stack means this record is being read as part of that
			// sheet; with none, the name belongs to the workbook itself.
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();

			if ( worksheet != null )
				worksheet.VBAObjectName = vbaObjectName;
			else
				loadManager.Workbook.VBAObjectName = vbaObjectName;
		}

		#endregion // Load

		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			string vbaObjectName = null;

			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();

			// Uses the same worksheet-or-workbook choice as Load, so the name is written back to
			// the owner it was read from.
			if ( worksheet != null )
				vbaObjectName = worksheet.VBAObjectName;
			else
				vbaObjectName = saveManager.Workbook.VBAObjectName;

			saveManager.CurrentRecordStream.Write( vbaObjectName, LengthType.SixteenBit );
		}

		#endregion // Save

		#region Type

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.VBAOBJECTNAME; }
		}

		#endregion // Type
	}

	#endregion // VBAOBJECTNAMERecord
}
