namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// A sheet of the workbook ([MS-XLS] BoundSheet8): the position of its BOF record in the workbook stream, its
	/// visibility, its type (0 a worksheet or dialog sheet, 1 a macro sheet, 2 a chart sheet, 6 a VBA module) and its
	/// name. The worksheets are made in the order of the records; their substreams follow the workbook globals in
	/// that order.
	/// </summary>
	internal class BOUNDSHEETRecord : Biff8RecordBase
	{
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Biff8RecordStream stream = loadManager.CurrentRecordStream;
			stream.ReadUInt32(); // lbPlyPos
			byte visibility = stream.ReadByte();
			byte sheetType = stream.ReadByte();
			string name = stream.ReadFormattedString( LengthType.EightBit ).UnformattedString;

			if ( sheetType != 0 )
				return;

			Worksheet worksheet = loadManager.Workbook.Worksheets.Add( name );
			switch ( visibility & 0x03 )
			{
				case 1: worksheet.DisplayOptions.Visibility = WorksheetVisibility.Hidden; break;
				case 2: worksheet.DisplayOptions.Visibility = WorksheetVisibility.StrongHidden; break;
			}
		}

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
			if ( worksheet == null )
				return;

			Biff8RecordStream stream = saveManager.CurrentRecordStream;

			// The position of the worksheet's BOF record is written when its substream is saved.
			saveManager.AddBoundSheetPosition( worksheet, stream.GetWorkbookStreamPosition( stream.Position ) );
			stream.Write( 0u );

			byte visibility = 0;
			switch ( worksheet.DisplayOptions.Visibility )
			{
				case WorksheetVisibility.Hidden: visibility = 1; break;
				case WorksheetVisibility.StrongHidden: visibility = 2; break;
			}

			stream.Write( visibility );
			stream.Write( (byte)0 );
			stream.Write( worksheet.Name, LengthType.EightBit );
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.BOUNDSHEET; }
		}
	}
}
