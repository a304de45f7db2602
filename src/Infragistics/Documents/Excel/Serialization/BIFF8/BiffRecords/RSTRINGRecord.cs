/*
 * Loads a cell string that carries rich-text formatting runs into a FormattedString. The string
 * and its runs are read from the record buffer. Saving writes the given initial bytes unchanged
 * and adds nothing of its own.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// <see cref="BIFF8RecordType.RSTRING"/>
	/// </summary>
	internal class RSTRINGRecord : CellValueRecordBase
	{
		#region TargetOfflineCharts.Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords.RSTRINGRecord

		protected override void LoadCellValue( WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue )
		{
			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			StringElement stringElement = stream.ReadFormattedStringFromBuffer( LengthType.SixteenBit, ref data, ref dataIndex );
			FormattedStringElement formattedStringElement = stringElement as FormattedStringElement;
			// When the string reader did not return formatting runs, a 16-bit run count follows
			// the text. The runs are then read onto a new formatted element built from the plain
			// one.
			if ( formattedStringElement == null )
			{
				ushort runsCount = stream.ReadUInt16FromBuffer( ref data, ref dataIndex );
				formattedStringElement = FormattedStringElement.Create( stringElement );
				stream.ReadFormattingRunsFromBuffer( formattedStringElement, runsCount, ref data, ref dataIndex );
			}

			cellValue = new FormattedString( loadManager.Workbook, formattedStringElement );
			// A plain string cell has no separate computed result, so the same object serves as
			// the last calculated value.
			lastCalculatedCellValue = cellValue;
		}

		protected override void SaveCellValue( WorkbookSaveManagerExcel2003 saveManager, System.IO.MemoryStream initialData )
		{
			saveManager.CurrentRecordStream.Write( initialData );
		}

		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.RSTRING;
			}
		}

		#endregion
	}
}
