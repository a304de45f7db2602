/*
 * Reads and writes a worksheet row's record: row index, the span of cells in use, height, and a
 * 32-bit flags word. The flags hold outline level, hidden, custom height, explicit format, a
 * format index and thick borders. Load takes the worksheet from the load manager's context stack,
 * reads the fields through the record stream's buffered reader and applies the decoded flags to
 * the row. Save takes the row from the save context stack and gets its serialization cache for the
 * cell span and collapse flag. It then builds the 16-byte record in a memory stream and writes it
 * in one call.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// <see cref="BIFF8RecordType.ROW"/>
	/// </summary>
	internal class ROWRecord : Biff8RecordBase
	{
		#region TargetOfflineCharts.Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords.ROWRecord

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			// Without a worksheet in context nothing is read, so the record's bytes are left
			// unconsumed.
			if ( worksheet == null )
				return;



			// The buffer starts empty at position 0. Both are passed by ref to every
			// ReadXxxFromBuffer call, so the buffer and read position carry over from one read to
			// the next.
			byte[] buffer = new byte[] { };
			int index = 0;

			ushort rowIndex = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref buffer, ref index );
			WorksheetRow worksheetRow = worksheet.Rows[ rowIndex ];
			// The row is reported to the load manager before any of its properties are set below.
			loadManager.OnRowLoaded(worksheetRow);

			//skip first cell
			index += 2; 
			//skip last 
			index += 2; 

			// This raw height is used below only when the custom-height flag is set or the sheet
			// has a custom default row height.
			ushort height = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref buffer, ref index );

			//skip reserved and unused
			index += 2;
			index += 2;
			

			// The flags are decoded below as follows: bits 0–2 are the outline level, 0x20 is
			// hidden, 0x40 is custom height, 0x80 is custom format, bits 16–27 are the format
			// index, bit 28 is thick top and bit 29 is thick bottom. For example, 0x00150042 gives
			// outline level 2, custom height and format index 0x15 = 21.
			uint flags = loadManager.CurrentRecordStream.ReadUInt32FromBuffer( ref buffer, ref index );

			worksheetRow.OutlineLevel = ( ( byte )( flags & 0x0007 ) );
			bool hidden = ( flags & 0x0020 ) == 0x0020;
			bool customHeight = ( flags & 0x0040 ) == 0x0040;
			bool customFormat = ( flags & 0x0080 ) == 0x0080;
			int ixXF = ( ushort )( ( flags & 0x0FFF0000 ) >> 16 );
			worksheetRow.HasThickTop = ( flags & 0x10000000 ) == 0x10000000;
			worksheetRow.HasThickBottom = ( flags & 0x20000000 ) == 0x20000000;

			if ( customHeight )
				worksheetRow.Height = height;
            else if ( worksheet.HasCustomDefaultRowHeight )
                worksheetRow.HeightInternal = ( short )height;

			worksheetRow.Hidden = hidden;
			if ( customFormat )
			{
				// The index looks up the load manager's loaded formats. A format equal to the
				// workbook default is not copied, so the row keeps no format of its own.
				WorksheetCellFormatData rowFormat = loadManager.Formats[ ixXF ];
				if ( rowFormat.EqualsInternal( loadManager.Workbook.CellFormats.DefaultElement ) == false )
					worksheetRow.CellFormat.SetFormatting( rowFormat );
			}
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			WorksheetRow worksheetRow = saveManager.ContextStack.Get<WorksheetRow>();
			if ( worksheetRow == null )
				return;

			// A row with no serialization cache is not written at all.
			WorksheetRowSerializationCache rowCache = saveManager.GetSerializationCache(worksheetRow);

			if (rowCache == null)
				return;



			System.IO.MemoryStream record = new System.IO.MemoryStream(16);
			
			#region Conversion

			 
			// Fields are written in the order Load reads them: index, first cell, first cell of
			// the undefined tail, height, 4 reserved bytes, flags.
			record.Write(BitConverter.GetBytes((ushort)worksheetRow.Index),0,2);

			record.Write(BitConverter.GetBytes(rowCache.FirstCell ),0,2);
			record.Write(BitConverter.GetBytes(rowCache.FirstCellInUndefinedTail ),0,2);

			int height;
			// A negative HeightInternal means the row has no height of its own, so the sheet's
			// default height is written instead.
			if ( worksheetRow.HeightInternal >= 0 )
				height = worksheetRow.HeightInternal;
			else
				height = worksheetRow.Worksheet.DefaultRowHeight;

			record.Write(BitConverter.GetBytes((ushort)height),0,2);

			//Unused and reseved
			record.Write(BitConverter.GetBytes(0x00000000),0,4);

			// Bit 0x0100 is set in every record written here; Load never reads it.
			uint grBit = 0x0100;

			grBit |= (uint)worksheetRow.OutlineLevel;

			if (rowCache.HasCollapseIndicator== true)
				grBit |= 0x0010;

			if ( worksheetRow.Hidden )
				grBit |= 0x0020;
			
			WorksheetCellFormatData defaultCellFormatData = saveManager.Workbook.CellFormats.DefaultElement;

			WorksheetCellFormatData rowCellFormatData = worksheetRow.HasCellFormat ? worksheetRow.CellFormatInternal.Element : defaultCellFormatData;
			
			if ( worksheetRow.HasCustomHeight )
				grBit |= 0x0040;

			// A negative index from the save manager is written as format 0.
			int ixfe = saveManager.GetCellFormatIndex(rowCellFormatData);
			if (ixfe < 0)
				ixfe = 0;

			// The explicit-format bit is set only for a non-default format, but the index is
			// placed in bits 16 and up either way, e.g. ixfe 21 becomes 0x00150000.
			if (rowCellFormatData.EqualsInternal(defaultCellFormatData) == false)
				grBit |= 0x0080; //Explicit Format - A cell format has been applied to the entire worksheet row.
			
			grBit |= (uint)(ixfe << 16);

			if (worksheetRow.HasThickTop )
				grBit |= 0x10000000; //Thick top border (in conditional form, the thin top border)

			if (worksheetRow.HasThickBottom)
				grBit |= 0x20000000; //Thick bottom border (in conditional form, the thin bottom border

			record.Write(BitConverter.GetBytes(grBit), 0, 4);
			#endregion //Conversion

			saveManager.CurrentRecordStream.Write(record);
		}
		
		public override BIFF8RecordType Type {
			get {
				return BIFF8RecordType.ROW;
			}
		}

		#endregion
	}
}
