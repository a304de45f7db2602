/*
 * Reads and writes a worksheet's tab color. Load reads a record header, a size and a color word.
 * When the size is below 40, it builds the color from an index taken out of that word. Otherwise
 * it reads a further word and takes the full color from ReadCFColor. Save writes the header, the
 * size 40, the tab color's index, then a word holding that index with bit 7 set and bit 8 clear,
 * then the full color.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// <see cref="BIFF8RecordType.SHEETEXT"/>
	/// </summary>
	internal class SHEETEXTRecord : Biff8RecordBase
	{
		#region TargetOffline.Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords.SHEETEXTRecord

		/// <summary>
		/// This is both the size Save writes and the threshold Load uses to tell the short form
		/// from the full one.
		/// </summary>
		private const uint SHEETEXTRecordSize = 40;

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if ( worksheet == null )
				return;

			loadManager.CurrentRecordStream.ReadFrtHeader( );
			uint cb = loadManager.CurrentRecordStream.ReadUInt32( );

			uint crtMlfe = loadManager.CurrentRecordStream.ReadUInt32( );
			int rt = Utilities.GetBits( crtMlfe, 0, 6 );

			// A record smaller than 40 bytes holds only the index, so the color is built from rt
			// and reading stops here.
			if ( cb < SHEETEXTRecordSize )
			{
				worksheet.DisplayOptions.TabColorInfo = new WorkbookColorInfo( loadManager.Workbook, rt );
				return;
			}

			uint reserved = loadManager.CurrentRecordStream.ReadUInt32( );
			int iTabPal = Utilities.GetBits( reserved, 0, 6 );
			bool tabTheme = Utilities.TestBit( reserved, 7 );
			bool tabTint = Utilities.TestBit( reserved, 8 );

			// For the full form the tab color comes from ReadCFColor rather than from the index.
			worksheet.DisplayOptions.TabColorInfo = loadManager.CurrentRecordStream.ReadCFColor( );
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
			if ( worksheet == null )
				return;

			saveManager.CurrentRecordStream.WriteFrtHeader();
			saveManager.CurrentRecordStream.Write(SHEETEXTRecordSize );

			WorkbookColorInfo colorInfo = worksheet.DisplayOptions.TabColorInfo;
			int rt = colorInfo.GetIndex( saveManager.Workbook, ColorableItem.WorksheetTab );
			saveManager.CurrentRecordStream.Write(rt);
			
			uint crtMlfe = 0;
			// The index goes into the low bits through Utilities.AddBits, the same position Load
			// reads with Utilities.GetBits(…, 0, 6).
			Utilities.AddBits( ref crtMlfe, rt, 0, 6 );
			Utilities.SetBit( ref crtMlfe, true, 7 );
			Utilities.SetBit( ref crtMlfe, false, 8 );
			saveManager.CurrentRecordStream.Write( crtMlfe );
			saveManager.CurrentRecordStream.WriteCFColor( colorInfo, ColorableItem.WorksheetTab );
		}

		public override BIFF8RecordType Type {
			get {
				return BIFF8RecordType.SHEETEXT;
			}
		}

		#endregion
	}
}
