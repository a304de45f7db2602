namespace Infragistics.Documents.Excel
{
	// The style part of a table column: the formats of the column's header cell, data cells and total cell.
	public sealed partial class WorksheetTableColumn
	{
		private WorksheetTableAreaFormatsCollection<WorksheetTableColumnArea> areaFormats;

		/// <summary>
		/// The formats of the column's areas.
		/// </summary>
		public WorksheetTableAreaFormatsCollection<WorksheetTableColumnArea> AreaFormats
		{
			get
			{
				if ( this.areaFormats == null )
				{
					this.areaFormats = new WorksheetTableAreaFormatsCollection<WorksheetTableColumnArea>(
						() => this.table.Worksheet == null ? null : this.table.Worksheet.Workbook,
						() => this.table.Worksheet );
				}

				return this.areaFormats;
			}
		}

		/// <summary>
		/// Whether a column area can have the value (any value).
		/// </summary>
		internal static bool CanAreaFormatValueBeSet( WorksheetTableColumnArea area, CellFormatValue value )
		{
			return true;
		}
	}
}
