using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	// The style part of a table: the table style with the table's choice of its banded rows and columns and first and
	// last column, the formats of the table's own areas, and what a cell of the table shows of them. A value the cell's
	// own format sets stays; the others come from the column's area format, then the table's, then the table style's
	// areas, where the later of the areas applied in the order whole table, column stripes, row stripes, last column,
	// first column, header row, totals row, first and last header cell, first and last total cell wins.
	public sealed partial class WorksheetTable
	{
		#region Member Variables

		private WorksheetTableAreaFormatsCollection<WorksheetTableArea> areaFormats;
		private WorksheetTableStyle style;
		private bool displayBandedRows = true;
		private bool displayBandedColumns;
		private bool displayFirstColumnFormatting;
		private bool displayLastColumnFormatting;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The formats of the table's areas.
		/// </summary>
		public WorksheetTableAreaFormatsCollection<WorksheetTableArea> AreaFormats
		{
			get
			{
				if ( this.areaFormats == null )
				{
					this.areaFormats = new WorksheetTableAreaFormatsCollection<WorksheetTableArea>(
						() => this.worksheet == null ? null : this.worksheet.Workbook,
						() => this.worksheet );
				}

				return this.areaFormats;
			}
		}

		/// <summary>
		/// Whether the style's column stripes show (showColumnStripes).
		/// </summary>
		public bool DisplayBandedColumns
		{
			get { return this.displayBandedColumns; }
			set { this.displayBandedColumns = value; }
		}

		/// <summary>
		/// Whether the style's row stripes show (showRowStripes).
		/// </summary>
		public bool DisplayBandedRows
		{
			get { return this.displayBandedRows; }
			set { this.displayBandedRows = value; }
		}

		/// <summary>
		/// Whether the style's first column format shows (showFirstColumn).
		/// </summary>
		public bool DisplayFirstColumnFormatting
		{
			get { return this.displayFirstColumnFormatting; }
			set { this.displayFirstColumnFormatting = value; }
		}

		/// <summary>
		/// Whether the style's last column format shows (showLastColumn).
		/// </summary>
		public bool DisplayLastColumnFormatting
		{
			get { return this.displayLastColumnFormatting; }
			set { this.displayLastColumnFormatting = value; }
		}

		/// <summary>
		/// The table style (null: none).
		/// </summary>
		public WorksheetTableStyle Style
		{
			get { return this.style; }
			set { this.style = value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Gives the cell's format the values of the table's area formats and style that the format does not set.
		/// </summary>
		internal void ApplyStyleAreaFormatsToCell( int rowIndex, short columnIndex, WorksheetCellFormatProxy cellFormat )
		{
			if ( this.Contains( rowIndex, columnIndex ) == false )
				return;

			bool isHeaderRow = this.isHeaderRowVisible && rowIndex == this.firstRowIndex;
			bool isTotalsRow = this.isTotalsRowVisible && rowIndex == this.lastRowIndex;

			// The sources from the highest precedence down.
			List<WorksheetCellFormatData> sources = new List<WorksheetCellFormatData>();

			WorksheetTableColumn column = this.Columns[ columnIndex - this.firstColumnIndex ];
			WorksheetTableColumnArea columnArea = isHeaderRow ? WorksheetTableColumnArea.HeaderCell : ( isTotalsRow ? WorksheetTableColumnArea.TotalCell : WorksheetTableColumnArea.DataArea );
			WorksheetTable.AddSource( sources, column.AreaFormats, columnArea );

			WorksheetTableArea tableArea = isHeaderRow ? WorksheetTableArea.HeaderRow : ( isTotalsRow ? WorksheetTableArea.TotalsRow : WorksheetTableArea.DataArea );
			WorksheetTable.AddSource( sources, this.AreaFormats, tableArea );

			List<WorksheetTableStyleArea> styleAreas = this.GetStyleAreas( rowIndex, columnIndex, isHeaderRow, isTotalsRow );
			if ( this.style != null )
			{
				for ( int i = styleAreas.Count - 1; i >= 0; i-- )
					WorksheetTable.AddSource( sources, this.style.AreaFormats, styleAreas[ i ] );
			}

			for ( CellFormatValue value = CellFormatValue.Alignment; value != CellFormatValue._EndValue; value = (CellFormatValue)( (int)value << 1 ) )
			{
				if ( !WorksheetCellFormatData.IsValueDefault( value, cellFormat.GetValue( value ) ) )
					continue;

				foreach ( WorksheetCellFormatData source in sources )
				{
					object sourceValue = source.GetValue( value );
					if ( WorksheetCellFormatData.IsValueDefault( value, sourceValue ) )
						continue;

					cellFormat.SetValue( value, sourceValue );
					break;
				}
			}

			// The borders of the whole table's area (tableBorderDxfId) lie on its outer edges.
			WorksheetTableAreaFormatProxy<WorksheetTableArea> wholeTable = this.AreaFormats.TryGetFormatProxy( WorksheetTableArea.WholeTable );
			if ( wholeTable != null )
			{
				if ( rowIndex == this.firstRowIndex )
					WorksheetTable.ApplyEdge( cellFormat, wholeTable.Element, CellFormatValue.TopBorderStyle, CellFormatValue.TopBorderColorInfo );
				if ( rowIndex == this.lastRowIndex )
					WorksheetTable.ApplyEdge( cellFormat, wholeTable.Element, CellFormatValue.BottomBorderStyle, CellFormatValue.BottomBorderColorInfo );
				if ( columnIndex == this.firstColumnIndex )
					WorksheetTable.ApplyEdge( cellFormat, wholeTable.Element, CellFormatValue.LeftBorderStyle, CellFormatValue.LeftBorderColorInfo );
				if ( columnIndex == this.lastColumnIndex )
					WorksheetTable.ApplyEdge( cellFormat, wholeTable.Element, CellFormatValue.RightBorderStyle, CellFormatValue.RightBorderColorInfo );
			}
		}

		/// <summary>
		/// Whether a table area can have the value: the whole table only its borders, the other areas any value.
		/// </summary>
		internal static bool CanAreaFormatValueBeSet( WorksheetTableArea area, CellFormatValue value )
		{
			if ( area == WorksheetTableArea.WholeTable )
				return WorksheetCellFormatData.GetFormatOption( value ) == WorksheetCellFormatOptions.ApplyBorderFormatting;

			return true;
		}

		private static void AddSource<TArea>( List<WorksheetCellFormatData> sources, WorksheetTableAreaFormatsCollection<TArea> areaFormats, TArea area )
		{
			WorksheetTableAreaFormatProxy<TArea> proxy = areaFormats.TryGetFormatProxy( area );
			if ( proxy != null && proxy.Element.IsEmpty == false )
				sources.Add( proxy.Element );
		}

		private static void ApplyEdge( WorksheetCellFormatProxy cellFormat, WorksheetCellFormatData source, CellFormatValue styleValue, CellFormatValue colorValue )
		{
			if ( WorksheetCellFormatData.IsValueDefault( styleValue, cellFormat.GetValue( styleValue ) ) &&
				!WorksheetCellFormatData.IsValueDefault( styleValue, source.GetValue( styleValue ) ) )
			{
				cellFormat.SetValue( styleValue, source.GetValue( styleValue ) );

				if ( WorksheetCellFormatData.IsValueDefault( colorValue, cellFormat.GetValue( colorValue ) ) )
					cellFormat.SetValue( colorValue, source.GetValue( colorValue ) );
			}
		}

		// The style areas the cell lies in, in the order they are applied.
		private List<WorksheetTableStyleArea> GetStyleAreas( int rowIndex, short columnIndex, bool isHeaderRow, bool isTotalsRow )
		{
			List<WorksheetTableStyleArea> areas = new List<WorksheetTableStyleArea>();
			areas.Add( WorksheetTableStyleArea.WholeTable );

			bool isDataRow = !isHeaderRow && !isTotalsRow;
			bool isFirstColumn = columnIndex == this.firstColumnIndex;
			bool isLastColumn = columnIndex == this.lastColumnIndex;

			if ( this.style != null && this.displayBandedColumns && isDataRow )
			{
				int width = this.style.ColumnStripeWidth + this.style.AlternateColumnStripeWidth;
				areas.Add( ( columnIndex - this.firstColumnIndex ) % width < this.style.ColumnStripeWidth
					? WorksheetTableStyleArea.ColumnStripe
					: WorksheetTableStyleArea.AlternateColumnStripe );
			}

			if ( this.style != null && this.displayBandedRows && isDataRow )
			{
				int firstDataRow = this.isHeaderRowVisible ? this.firstRowIndex + 1 : this.firstRowIndex;
				int height = this.style.RowStripeHeight + this.style.AlternateRowStripeHeight;
				areas.Add( ( rowIndex - firstDataRow ) % height < this.style.RowStripeHeight
					? WorksheetTableStyleArea.RowStripe
					: WorksheetTableStyleArea.AlternateRowStripe );
			}

			if ( this.displayLastColumnFormatting && isLastColumn )
				areas.Add( WorksheetTableStyleArea.LastColumn );

			if ( this.displayFirstColumnFormatting && isFirstColumn )
				areas.Add( WorksheetTableStyleArea.FirstColumn );

			if ( isHeaderRow )
				areas.Add( WorksheetTableStyleArea.HeaderRow );

			if ( isTotalsRow )
				areas.Add( WorksheetTableStyleArea.TotalRow );

			if ( isHeaderRow && this.displayFirstColumnFormatting && isFirstColumn )
				areas.Add( WorksheetTableStyleArea.FirstHeaderCell );

			if ( isHeaderRow && this.displayLastColumnFormatting && isLastColumn )
				areas.Add( WorksheetTableStyleArea.LastHeaderCell );

			if ( isTotalsRow && this.displayFirstColumnFormatting && isFirstColumn )
				areas.Add( WorksheetTableStyleArea.FirstTotalCell );

			if ( isTotalsRow && this.displayLastColumnFormatting && isLastColumn )
				areas.Add( WorksheetTableStyleArea.LastTotalCell );

			return areas;
		}

		#endregion // Methods
	}
}
