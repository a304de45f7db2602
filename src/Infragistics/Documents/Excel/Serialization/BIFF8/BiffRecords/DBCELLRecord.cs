namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// The end of a block of at most 32 rows ([MS-XLS] DBCell): the offset back to the block's first ROW record and the
	/// offsets between the first cell records of its rows. A loaded block of rows ends with it.
	/// </summary>
	internal class DBCELLRecord : Biff8RecordBase
	{
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			loadManager.OnDBCellRecordLoaded();
		}

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			WorkbookSaveManagerExcel2003.RowBlockInfo block = saveManager.ContextStack.Get<WorkbookSaveManagerExcel2003.RowBlockInfo>();
			if ( block == null )
				return;

			Biff8RecordStream stream = saveManager.CurrentRecordStream;
			long position = stream.GetStartOfRecord();

			stream.Write( (uint)( position - block.FirstRowPosition ) );
			foreach ( ushort offset in block.CellOffsets )
				stream.Write( offset );
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.DBCELL; }
		}
	}
}
