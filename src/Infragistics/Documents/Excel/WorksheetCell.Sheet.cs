namespace Infragistics.Documents.Excel
{
	// The part of WorksheetCell that uses the sheet side (cell addresses, merged regions).
	public partial class WorksheetCell
	{
		/// <summary>
		/// The address of the cell.
		/// </summary>
		internal WorksheetCellAddress Address
		{
			get { return new WorksheetCellAddress( this.RowIndex, this.ColumnIndexInternal ); }
		}

		/// <summary>
		/// The merged region the cell belongs to, or null.
		/// </summary>
		public WorksheetMergedCellsRegion AssociatedMergedCellsRegion
		{
			get
			{
				Worksheet worksheet = this.Row.Worksheet;
				if ( worksheet == null )
					return null;

				foreach ( WorksheetMergedCellsRegion region in worksheet.MergedCellsRegions )
				{
					if ( region.Contains( this.RowIndex, this.ColumnIndexInternal ) )
						return region;
				}

				return null;
			}
		}
	}
}
