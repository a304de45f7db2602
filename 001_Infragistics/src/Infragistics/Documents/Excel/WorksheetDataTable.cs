using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A data table of a worksheet (a what-if table, ECMA-376 Part 1, f t="dataTable"): a region
	/// whose first row and first column hold the values put in turn into the row input cell and the column
	/// input cell, and whose other (interior) cells take the results of the formulas the table is built on.
	/// </summary>
	public class WorksheetDataTable : IRegionBlockingValue
	{
		#region Member Variables

		private readonly Worksheet worksheet;
		private readonly WorksheetRegion cellsInTable;
		private readonly WorksheetCell columnInputCell;
		private readonly WorksheetCell rowInputCell;

		#endregion // Member Variables

		#region Constructor

		internal WorksheetDataTable( Worksheet worksheet, WorksheetRegion cellsInTable, WorksheetCell columnInputCell, WorksheetCell rowInputCell )
		{
			this.worksheet = worksheet;
			this.cellsInTable = cellsInTable;
			this.columnInputCell = columnInputCell;
			this.rowInputCell = rowInputCell;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets the worksheet of the data table.
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this.worksheet; }
		}

		/// <summary>
		/// Gets all cells of the table: the input values in the first row and column, the results inside.
		/// </summary>
		public WorksheetRegion CellsInTable
		{
			get { return this.cellsInTable; }
		}

		/// <summary>
		/// Gets the cells that take the results: the table without its first row and first column.
		/// </summary>
		public WorksheetRegion InteriorCells
		{
			get
			{
				return new WorksheetRegion( this.worksheet,
					this.cellsInTable.FirstRow + 1, this.cellsInTable.FirstColumn + 1,
					this.cellsInTable.LastRow, this.cellsInTable.LastColumn, false );
			}
		}

		/// <summary>
		/// Gets the cell that takes in turn the values of the first column of the table; null when there is none.
		/// </summary>
		public WorksheetCell ColumnInputCell
		{
			get { return this.columnInputCell; }
		}

		/// <summary>
		/// Gets the cell that takes in turn the values of the first row of the table; null when there is none.
		/// </summary>
		public WorksheetCell RowInputCell
		{
			get { return this.rowInputCell; }
		}

		internal bool HasColumnInputCell
		{
			get { return this.columnInputCell != null; }
		}

		internal bool HasRowInputCell
		{
			get { return this.rowInputCell != null; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Gets the formula the interior cells show: =TABLE(row input cell, column input cell), a cell left
		/// out when the table has none (=TABLE(,A1)).
		/// </summary>
		internal string GetDisplayFormula()
		{
			return "=TABLE(" +
				( this.rowInputCell != null ? WorksheetCell.GetCellAddressString( this.rowInputCell.RowIndex, this.rowInputCell.ColumnIndex ) : string.Empty ) + "," +
				( this.columnInputCell != null ? WorksheetCell.GetCellAddressString( this.columnInputCell.RowIndex, this.columnInputCell.ColumnIndex ) : string.Empty ) + ")";
		}

		internal CellCalcReference GetColumnInputCellReference()
		{
			return WorksheetDataTable.GetCellReference( this.columnInputCell );
		}

		internal CellCalcReference GetRowInputCellReference()
		{
			return WorksheetDataTable.GetCellReference( this.rowInputCell );
		}

		private static CellCalcReference GetCellReference( WorksheetCell cell )
		{
			if ( cell == null )
				return null;

			return cell.Row.GetCellCalcReference( (short)cell.ColumnIndex );
		}

		#endregion // Methods

		#region IRegionBlockingValue Members

		// The results of a data table (its interior cells) change only together.
		WorksheetRegion IRegionBlockingValue.BlockedRegion
		{
			get { return this.InteriorCells; }
		}

		void IRegionBlockingValue.ThrowBlockingException()
		{
			throw new System.InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_ChangePartOfDataTable" ) );
		}

		#endregion // IRegionBlockingValue Members
	}
}
