using System.IO;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// An empty cell with a format of its own ([MS-XLS] Blank): the cell data alone.
	/// </summary>
	internal sealed class BLANKRecord : CellValueRecordBase
	{
		protected override void LoadCellValue( WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue )
		{
			cellValue = null;
			lastCalculatedCellValue = null;
		}

		protected override void SaveCellValue( WorkbookSaveManagerExcel2003 saveManager, MemoryStream initialData )
		{
			saveManager.CurrentRecordStream.Write( initialData );
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.BLANK; }
		}
	}
}
