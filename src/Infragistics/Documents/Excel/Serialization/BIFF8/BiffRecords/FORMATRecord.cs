/*
 * Moves one number format between a FORMAT record and the workbook's format collection. Load reads
 * a 16-bit index and a string with a 16-bit length and registers them with AddLoadedFormat. Save
 * writes the index taken from the save manager's context stack, then the string GetFormatForSave
 * gives for that index.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// A number format of the workbook ([MS-XLS] Format): its index and its format code.
	/// </summary>
	internal class FORMATRecord : Biff8RecordBase
	{
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			ushort index = loadManager.CurrentRecordStream.ReadUInt16();
			string formatString = loadManager.CurrentRecordStream.ReadFormattedString( LengthType.SixteenBit ).UnformattedString;

			loadManager.Workbook.Formats.AddLoadedFormat( index, formatString );
		}

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			int index = saveManager.ContextStack.Get<int>();

			saveManager.CurrentRecordStream.Write( (ushort)index );
			// The index is written first and the string second, the order Load reads them.
			saveManager.CurrentRecordStream.Write( saveManager.Workbook.Formats.GetFormatForSave( index ), LengthType.SixteenBit );
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.FORMAT; }
		}
	}
}
