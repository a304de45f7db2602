namespace Infragistics.Documents.Excel
{
	public sealed partial class WorksheetTableCollection
	{
		/// <summary>
		/// The table with the identifier (the idList of the .xls table records), or null.
		/// </summary>
		internal WorksheetTable GetTableById( uint id )
		{
			foreach ( WorksheetTable table in this )
			{
				if ( table.Id == id )
					return table;
			}

			return null;
		}
	}
}
