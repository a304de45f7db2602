namespace Infragistics.Documents.Excel
{
	// The part of the table the worksheet's shift of cells calls that needs the worksheet's table collection
	// (Worksheet.Tables, Worksheet.Properties.cs).
	public sealed partial class WorksheetTable
	{
		/// <summary>
		/// Before a shift of cells: a table all in the cells the shift moves over (deletedAddress) is lost and leaves
		/// the worksheet's tables; true then, so the table is not shifted.
		/// </summary>
		internal bool OnBeforeShift( CellShiftOperation shiftOperation, WorksheetRegionAddress deletedAddress )
		{
			if ( deletedAddress.Contains( this.WholeTableAddress ) == false )
				return false;

			if ( this.worksheet != null )
			{
				Workbook workbook = this.worksheet.Workbook;
				this.worksheet.Tables.InternalRemove( this );

				if ( workbook != null )
					workbook.CalcEngine.NotifyTableRemoved( this );
			}

			return true;
		}
	}
}
