/*
 * Stores a cell's numeric value in the 4-byte RK encoding. CellValueRecordBase supplies the shared
 * buffer on load and the partly filled initialData stream on save. Utilities.DecodeRKValue and
 * TryEncodeRKValue do the conversion in each direction.
 */
using System;


namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal sealed class RKRecord : CellValueRecordBase
	{
		#region Protected Methods

		#region LoadCellValue
		
		/// <summary>
		/// Reads a 32-bit RK value from the shared buffer and decodes it into a double with
		/// Utilities.DecodeRKValue.
		/// </summary>
		protected override void LoadCellValue( WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue )
		{
			// Extract the Double value out of the underlying MSO-type RKNum value.
			cellValue = Utilities.DecodeRKValue( loadManager.CurrentRecordStream.ReadUInt32FromBuffer( ref data, ref dataIndex ) );
			// A constant number has no separate calculated result, so both outputs hold the
			// decoded value.
			lastCalculatedCellValue = cellValue;
		}
		
		#endregion

		#region SaveCellValue

		protected override void SaveCellValue( WorkbookSaveManagerExcel2003 saveManager, System.IO.MemoryStream initialData )
		{
			uint rk;
			// The cell value is converted with the workbook's resolved culture before it is
			// encoded, and whatever rk holds after the call is used.
			Utilities.TryEncodeRKValue(Convert.ToDouble(saveManager.CurrentCellContext.Value, saveManager.Workbook.CultureResolved), out rk);
			// The four RK bytes are appended after the bytes already in initialData, and the whole
			// stream is then written to the record.
			initialData.Write(BitConverter.GetBytes(rk), 0, 4);
			saveManager.CurrentRecordStream.Write(initialData);
		}

		#endregion // SaveCellValue

		#endregion // Protected Methods 

		#region Type

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.RK; }
		}

		#endregion // Type
	}
}
