using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// A new table over the region, with an id and a name of its own in the workbook.
	public sealed partial class WorksheetTableCollection
	{
		/// <summary>
		/// Adds a table over the region (its first row the header row when tableHasHeaders). With a source table the
		/// new table takes its column names, totals row, display settings and area formats (keepSourceFormatting: the
		/// formats keep the source's look, their colors resolved); the style is the one given.
		/// </summary>
		internal WorksheetTable Add( WorksheetRegion region, bool tableHasHeaders, WorksheetTableStyle style, WorksheetTable source, bool keepSourceFormatting )
		{
			if ( region == null )
				throw new ArgumentNullException( "region" );

			Workbook workbook = this.worksheet.Workbook;
			List<WorksheetTable> workbookTables = this.GetWorkbookTables( workbook );

			uint id = 1;
			foreach ( WorksheetTable table in workbookTables )
				id = Math.Max( id, table.Id + 1 );

			WorksheetTable result = new WorksheetTable(
				WorksheetTableCollection.GetUniqueName( workbookTables, "Table", id ),
				id,
				region.FirstRow, region.LastRow,
				(short)region.FirstColumn, (short)region.LastColumn );

			result.IsHeaderRowVisible = tableHasHeaders;
			result.IsTotalsRowVisible = source != null && source.IsTotalsRowVisible && region.FirstRow < region.LastRow;
			result.Style = style;

			if ( source != null )
			{
				result.DisplayBandedColumns = source.DisplayBandedColumns;
				result.DisplayBandedRows = source.DisplayBandedRows;
				result.DisplayFirstColumnFormatting = source.DisplayFirstColumnFormatting;
				result.DisplayLastColumnFormatting = source.DisplayLastColumnFormatting;
			}

			this.InternalAdd( result );

			if ( source != null )
				result.AreaFormats.InitializeFrom( source.AreaFormats, workbook, keepSourceFormatting );

			int columnCount = region.LastColumn - region.FirstColumn + 1;
			List<string> names = new List<string>();
			for ( int i = 0; i < columnCount; i++ )
			{
				WorksheetTableColumn column = result.InsertColumn( (uint)( i + 1 ) );
				WorksheetTableColumn sourceColumn = source != null && i < source.Columns.Count ? source.Columns[ i ] : null;

				string name = null;
				if ( sourceColumn != null )
					name = sourceColumn.Name;
				else if ( tableHasHeaders )
					name = this.worksheet.Rows[ region.FirstRow ].GetCellText( (short)( region.FirstColumn + i ) );

				if ( string.IsNullOrEmpty( name ) )
					name = "Column" + ( i + 1 );

				string uniqueName = name;
				for ( int n = 2; names.Exists( x => string.Equals( x, uniqueName, StringComparison.CurrentCultureIgnoreCase ) ); n++ )
					uniqueName = name + n;

				names.Add( uniqueName );
				column.Name = uniqueName;

				if ( sourceColumn != null )
				{
					column.TotalLabel = sourceColumn.TotalLabel;
					column.AreaFormats.InitializeFrom( sourceColumn.AreaFormats, workbook, keepSourceFormatting );
				}
			}

			return result;
		}

		private List<WorksheetTable> GetWorkbookTables( Workbook workbook )
		{
			List<WorksheetTable> tables = new List<WorksheetTable>();
			if ( workbook == null )
			{
				tables.AddRange( this.tables );
				return tables;
			}

			foreach ( Worksheet worksheet in workbook.Worksheets )
				tables.AddRange( worksheet.Tables );

			return tables;
		}

		private static string GetUniqueName( List<WorksheetTable> tables, string baseName, uint number )
		{
			for ( ; ; number++ )
			{
				string name = baseName + number;
				if ( tables.Exists( t => string.Equals( t.Name, name, StringComparison.CurrentCultureIgnoreCase ) ) == false )
					return name;
			}
		}
	}
}
