/*
 * Reads and writes a cell's constant numeric value as an 8-byte double. CellValueRecordBase
 * handles the rest of the cell record and passes in the shared data buffer and index on load, and
 * the partly filled initialData stream on save.
 */
using System;

using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal sealed class NUMBERRecord : CellValueRecordBase
	{
		#region Protected Methods

		#region LoadCellValue
		
		protected override void LoadCellValue( WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue )
		{
			cellValue = loadManager.CurrentRecordStream.ReadDoubleFromBuffer( ref data, ref dataIndex );
			// A plain number has no separate calculated result, so both outputs receive the same
			// boxed double.
			lastCalculatedCellValue = cellValue;
		}
		
		#endregion

		#region SaveCellValue

		protected override void SaveCellValue( WorkbookSaveManagerExcel2003 saveManager, System.IO.MemoryStream initialData )
		{

			initialData.Write(BitConverter.GetBytes(Convert.ToDouble(saveManager.CurrentCellContext.Value, saveManager.Workbook.CultureResolved)),0,8);
			saveManager.CurrentRecordStream.Write(initialData);

		}

		#endregion // SaveCellValue

		#endregion // Protected Methods 

		#region Type

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.NUMBER; }
		}

		#endregion // Type
	}
}
