/*
 * Reads and writes one pane's selection: the pane location, the active cell, the id of the range
 * holding the active cell, and a list of rectangular ranges. Each range has 16-bit row indexes and
 * 8-bit column indexes. Load adds the new pane selection to the DisplayOptions on the context
 * stack. Save writes the WorksheetPaneSelection from the context stack, or a default top-left
 * selection when there is none.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// <see cref="BIFF8RecordType.SELECTION"/>
	/// </summary>
	internal class SELECTIONRecord : Biff8RecordBase
	{
		#region TargetOffline.Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords.SELECTIONRecord

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			DisplayOptions displayOptions = loadManager.ContextStack.Get<DisplayOptions>();
			WorksheetPaneSelection paneSelection = new WorksheetPaneSelection();

			paneSelection.Location = ( PaneLocation )loadManager.CurrentRecordStream.ReadByte();
			int rowIndex = loadManager.CurrentRecordStream.ReadUInt16();
			// The active cell's column is read as 16 bits, while the columns of the ranges below
			// are single bytes.
			short columnIndex = ( short )loadManager.CurrentRecordStream.ReadUInt16();
			paneSelection.ActiveCell = new WorksheetCellAddress( rowIndex, columnIndex );
			paneSelection.ActiveCellRangesId = loadManager.CurrentRecordStream.ReadUInt16();
			ushort refsCount = loadManager.CurrentRecordStream.ReadUInt16();
			

			for (int i = 0; i < refsCount; i++) {
				int firstRow = loadManager.CurrentRecordStream.ReadUInt16();
				int lastRow = loadManager.CurrentRecordStream.ReadUInt16();
				short firstColumn = loadManager.CurrentRecordStream.ReadByte();
				short lastColumn = loadManager.CurrentRecordStream.ReadByte();

				// A range from row 0 to 16383 is stretched to end at 65535, the largest 16-bit row
				// index, so it covers every row. Save writes rows as they are and does not reverse
				// this.
				if ( firstRow == 0 && lastRow == 16383 )
					lastRow = 65535;
				
				paneSelection.Ranges.Add( new WorksheetRegionAddress( firstRow, lastRow, firstColumn, lastColumn ) );
			}

			displayOptions.Selection.PaneSelections.Add( paneSelection );
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			WorksheetPaneSelection paneSelection = saveManager.ContextStack.Get<WorksheetPaneSelection>();
			if ( paneSelection == null )
				paneSelection = WorksheetPaneSelection.CreateDefault( PaneLocation.TopLeft );

			saveManager.CurrentRecordStream.Write( ( byte )paneSelection.Location );
			saveManager.CurrentRecordStream.Write( ( ushort )paneSelection.ActiveCell.RowIndex );
			saveManager.CurrentRecordStream.Write( ( ushort )paneSelection.ActiveCell.ColumnIndex );
			saveManager.CurrentRecordStream.Write( ( ushort )paneSelection.ActiveCellRangesId );
			saveManager.CurrentRecordStream.Write( ( ushort )paneSelection.Ranges.Count );

			foreach ( WorksheetRegionAddress region in paneSelection.Ranges )
			{
				// Rows are cast to ushort and columns to byte, the widths Load reads, so larger
				// values are truncated.
				saveManager.CurrentRecordStream.Write( ( ushort )region.FirstRowIndex );
				saveManager.CurrentRecordStream.Write( ( ushort )region.LastRowIndex );
				saveManager.CurrentRecordStream.Write( ( byte )region.FirstColumnIndex );
				saveManager.CurrentRecordStream.Write( ( byte )region.LastColumnIndex );
			}
		}

		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.SELECTION;
			}
		}

		#endregion

	}
}
