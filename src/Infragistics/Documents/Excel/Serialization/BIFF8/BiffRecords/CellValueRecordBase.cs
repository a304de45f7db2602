using System;
using System.IO;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// A record of one cell: its row, column and index of its extended format ([MS-XLS] Cell), then the value the
	/// record type gives.
	/// </summary>
	internal abstract class CellValueRecordBase : Biff8RecordBase
	{
		#region Abstract Methods

		/// <summary>Reads the value after the cell; a formula gives its last result too.</summary>
		protected abstract void LoadCellValue( WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue );

		/// <summary>Writes the value of the save manager's current cell after the cell data, then the whole record.</summary>
		protected abstract void SaveCellValue( WorkbookSaveManagerExcel2003 saveManager, MemoryStream initialData );

		#endregion // Abstract Methods

		#region Load

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if ( worksheet == null )
				return;

			byte[] data = new byte[ 0 ];
			int dataIndex = 0;
			ushort rowIndex = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref data, ref dataIndex );
			ushort columnIndex = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref data, ref dataIndex );
			ushort formatIndex = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref data, ref dataIndex );

			object cellValue;
			object lastCalculatedCellValue;
			this.LoadCellValue( loadManager, ref data, ref dataIndex, out cellValue, out lastCalculatedCellValue );

			if ( columnIndex >= loadManager.Workbook.MaxColumnCountInternal )
				return;

			WorksheetRow row = loadManager.GetRow( worksheet, rowIndex );
			if ( formatIndex < loadManager.Formats.Count )
				row.SetCellFormatWhileLoading( (short)columnIndex, loadManager.Formats[ formatIndex ] );

			this.OnCellValueLoaded( loadManager, row, (short)columnIndex, cellValue, lastCalculatedCellValue );
		}

		/// <summary>
		/// Puts the loaded value into the cell.
		/// </summary>
		protected virtual void OnCellValueLoaded( WorkbookLoadManagerExcel2003 loadManager, WorksheetRow row, short columnIndex, object cellValue, object lastCalculatedCellValue )
		{
			row.SetCellValueRaw( columnIndex, cellValue, true );
		}

		#endregion // Load

		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			CellContext cellContext = saveManager.CurrentCellContext;
			if ( cellContext == null )
				return;

			MemoryStream initialData = new MemoryStream();
			initialData.Write( BitConverter.GetBytes( (ushort)cellContext.Row.Index ), 0, 2 );
			initialData.Write( BitConverter.GetBytes( (ushort)cellContext.ColumnIndex ), 0, 2 );
			initialData.Write( BitConverter.GetBytes( cellContext.FormatIndex ), 0, 2 );

			this.SaveCellValue( saveManager, initialData );
		}

		#endregion // Save
	}
}
