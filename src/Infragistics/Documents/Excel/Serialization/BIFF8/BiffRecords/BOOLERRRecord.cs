/*
 * Reads and writes a cell holding a boolean or an error code, as two bytes after the cell data:
 * the load turns them into a bool or an ErrorValue, and the save writes them from the current
 * cell's value.
 */
using System.IO;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// A cell holding a boolean or an error ([MS-XLS] BoolErr): the value byte, then 0 for a boolean or 1 for an error
	/// code.
	/// </summary>
	internal sealed class BOOLERRRecord : CellValueRecordBase
	{
		protected override void LoadCellValue( WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue )
		{
			byte value = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref data, ref dataIndex );
			// Any nonzero second byte marks the first byte as an error code; only zero reads it as
			// a boolean.
			bool isError = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref data, ref dataIndex ) != 0;

			if ( isError )
				cellValue = ErrorValue.FromValue( value );
			else
				cellValue = value != 0;

			// The cell holds no formula, so its last calculated value is the stored value itself.
			lastCalculatedCellValue = cellValue;
		}

		protected override void SaveCellValue( WorkbookSaveManagerExcel2003 saveManager, MemoryStream initialData )
		{
			object value = saveManager.CurrentCellContext.Value;
			ErrorValue errorValue = value as ErrorValue;

			if ( errorValue != null )
			{
				initialData.WriteByte( errorValue.Value );
				initialData.WriteByte( 1 );
			}
			else
			{
				initialData.WriteByte( (bool)value ? (byte)1 : (byte)0 );
				initialData.WriteByte( 0 );
			}

			// The two bytes follow what initialData already held, and the whole buffer goes out at
			// once.
			saveManager.CurrentRecordStream.Write( initialData );
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.BOOLERR; }
		}
	}
}
