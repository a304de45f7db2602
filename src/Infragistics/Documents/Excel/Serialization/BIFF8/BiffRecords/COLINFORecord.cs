namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// The settings of a block of columns ([MS-XLS] ColInfo): the first and last column, the width in 256ths of the
	/// width of a digit, the cell format, whether the columns are hidden, whether the width was set, the outline level and
	/// whether the block shows the collapse indicator of a hidden group beside it.
	/// </summary>
	internal class COLINFORecord : Biff8RecordBase
	{
		#region Load

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if ( worksheet == null )
				return;

			Biff8RecordStream stream = loadManager.CurrentRecordStream;
			int firstColumn = stream.ReadUInt16();
			int lastColumn = stream.ReadUInt16();
			int width = stream.ReadUInt16();
			int formatIndex = stream.ReadUInt16();
			ushort flags = stream.ReadUInt16();

			// A block in the default cell format has no format of its own.
			WorksheetCellFormatData format = formatIndex < loadManager.Formats.Count ? loadManager.Formats[ formatIndex ] : null;
			if ( format != null && format.EqualsInternal( loadManager.Workbook.CellFormats.DefaultElement ) )
				format = null;

			worksheet.OnColumnBlockLoaded( (short)firstColumn, (short)lastColumn, width, ( flags & 0x0001 ) != 0,
				(byte)( ( flags >> 8 ) & 0x07 ), format, ( flags & 0x0002 ) != 0 );
		}

		#endregion // Load

		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			WorksheetColumnBlock columnBlock = saveManager.ContextStack.Get<WorksheetColumnBlock>();
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
			if ( columnBlock == null || worksheet == null )
				return;

			// A block without a width of its own has the default width.
			int width = columnBlock.Width >= 0 ? columnBlock.Width : worksheet.DefaultColumnWidth;

			ushort flags = (ushort)( columnBlock.OutlineLevel << 8 );
			if ( columnBlock.Hidden )
				flags |= 0x0001;
			if ( columnBlock.Width >= 0 && ( columnBlock.Width != worksheet.DefaultColumnWidth || columnBlock.IsCustomWidth ) )
				flags |= 0x0002;
			if ( saveManager.DoesColumnBlockHaveCollapseIndicator( columnBlock ) )
				flags |= 0x1000;

			Biff8RecordStream stream = saveManager.CurrentRecordStream;
			stream.Write( (ushort)columnBlock.FirstColumnIndex );
			stream.Write( (ushort)columnBlock.LastColumnIndex );
			stream.Write( (ushort)width );
			stream.Write( columnBlock.CellFormat.IsEmpty ? WorkbookSerializationDataExcel2003.DefaultCellFormatXfId : saveManager.GetCellFormatIndex( columnBlock.CellFormat ) );
			stream.Write( flags );
			stream.Write( (ushort)0 );
		}

		#endregion // Save

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.COLINFO; }
		}
	}
}
