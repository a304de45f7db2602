using System;

#region Infragistics Source Cleanup Region

using Infragistics.Documents.Excel;

#endregion // Infragistics Source Cleanup Region

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region Infragistics Source Cleanup Region


	#endregion // Infragistics Source Cleanup Region

	#region VERTICALPAGEBREAKSRecord

	internal class VERTICALPAGEBREAKSRecord : Biff8RecordBase
	{
		#region Load

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// An empty record is skipped without reading a break count.
			if ( loadManager.CurrentRecordStream.Length == 0 )
				return;

			// Get a reference to the current stream
			//
			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			PrintOptions po = loadManager.ContextStack.Get<PrintOptions>();

			if ( po == null ) { return; }
			
			//  the number of vertical page breaks
			ushort numBreaks = stream.ReadUInt16(); 
			for ( int i = 0; i < numBreaks; i++ ) 
			{
				// Column number of the page break following the row.
				ushort col = stream.ReadUInt16();

				// Rows minimum to which this page break applies
				ushort minRow = stream.ReadUInt16();

				// Rows maximum to which this page break applies; equal to 16383 or 65535 if the page break 
				// extends to the scope of the entire worksheet
				ushort maxCol = stream.ReadUInt16();

				// The third value is passed as the upper end of the range, together with col and
				// minRow. The final true argument goes to GetPrintArea.
				po.VerticalPageBreaks.Add( 
					new Infragistics.Documents.Excel.VerticalPageBreak( col,
							po.PrintAreas.GetPrintArea( col, minRow, maxCol, true ) ) );
			}
		}

		#endregion // Load

		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			PrintOptions po = saveManager.ContextStack.Get<PrintOptions>();

			if ( po == null ) 
				return;

			// The count is truncated to 16 bits.
			saveManager.CurrentRecordStream.Write( ( UInt16 )po.VerticalPageBreaks.Count );

			for ( int i = 0; i < po.VerticalPageBreaks.Count; i++ ) 
			{
				PageBreak pb = po.VerticalPageBreaks[ i ];

				// FirstColumnOutsideOfPageBreak
				saveManager.CurrentRecordStream.Write( ( UInt16 )pb.Id );

				// MinResolved
				saveManager.CurrentRecordStream.Write( ( UInt16 )pb.MinResolved );

				// MaxResolved
				int max = System.Math.Min( pb.MaxResolved, saveManager.Workbook.MaxRowCount - 1 );
				saveManager.CurrentRecordStream.Write( ( UInt16 )max );
			}
		}

		#endregion // Save

		#region Type

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.VERTICALPAGEBREAKS; }
		}

		#endregion // Type
	}

	#endregion // VERTICALPAGEBREAKSRecord
}
