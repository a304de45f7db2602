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
		private WorksheetRegion cellsInTable;
		private WorksheetCell columnInputCell;
		private WorksheetCell rowInputCell;

		// The places of the table and its input cells before a shift of cells, which OnCellsShifted moves.
		private WorksheetRegionAddress cellsInTableAddressBeforeShift;
		private WorksheetCellAddress columnInputCellAddressBeforeShift;
		private WorksheetCellAddress rowInputCellAddressBeforeShift;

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

		/// <summary>
		/// Gets the address of the cells in the table (not valid when the table has none).
		/// </summary>
		internal WorksheetRegionAddress CellsInTableAddress
		{
			get { return this.cellsInTable != null ? this.cellsInTable.Address : WorksheetRegionAddress.InvalidReference; }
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
		/// <summary>
		/// Called before the cells of the worksheet are shifted (a shift that would split the table is refused before):
		/// a table whose cells the shift deletes leaves the worksheet's data tables (returns true); else the places of
		/// the table and its input cells are kept for <see cref="OnCellsShifted"/>.
		/// </summary>
		internal bool OnCellsShifting( CellShiftOperation shiftOperation, WorksheetRegionAddress? deletedRegionAddress )
		{
			WorksheetRegionAddress address = this.CellsInTableAddress;

			if ( address.IsValid && deletedRegionAddress.HasValue && deletedRegionAddress.Value.IntersectsWith( address ) )
			{
				this.worksheet.DataTables.Remove( this );

				Workbook workbook = this.worksheet.Workbook;
				if ( workbook != null )
					workbook.CalcEngine.NotifyDataTableRemoved( this );

				return true;
			}

			this.cellsInTableAddressBeforeShift = address;
			this.columnInputCellAddressBeforeShift = this.columnInputCell != null ? this.columnInputCell.Address : WorksheetCellAddress.InvalidReference;
			this.rowInputCellAddressBeforeShift = this.rowInputCell != null ? this.rowInputCell.Address : WorksheetCellAddress.InvalidReference;
			return false;
		}

		/// <summary>
		/// Called after the cells of the worksheet were shifted: the table and its input cells are where the shift took
		/// their cells (an input cell the shift deleted stays where it was), and the table is calculated again.
		/// </summary>
		internal void OnCellsShifted( CellShiftOperation shiftOperation )
		{
			WorksheetRegionAddress address = this.cellsInTableAddressBeforeShift;
			if ( address.IsValid && shiftOperation.ShiftRegionAddress( ref address, false ).IsDeleted == false )
				this.cellsInTable = this.worksheet.GetCachedRegion( address );

			this.columnInputCell = this.GetShiftedCell( shiftOperation, this.columnInputCell, this.columnInputCellAddressBeforeShift );
			this.rowInputCell = this.GetShiftedCell( shiftOperation, this.rowInputCell, this.rowInputCellAddressBeforeShift );

			Workbook workbook = this.worksheet.Workbook;
			if ( workbook != null )
				workbook.CalcEngine.NotifyDataTableModified( this );
		}

		private WorksheetCell GetShiftedCell( CellShiftOperation shiftOperation, WorksheetCell cell, WorksheetCellAddress addressBeforeShift )
		{
			// When whole rows move, the cell moves with its row.
			if ( cell == null || addressBeforeShift.IsValid == false || cell.Worksheet != shiftOperation.Worksheet || shiftOperation.RowInstancesShift )
				return cell;

			WorksheetCellAddress address = addressBeforeShift;
			ShiftAddressResult result = shiftOperation.ShiftCellAddress( ref address );
			if ( result.IsDeleted || address == addressBeforeShift )
				return cell;

			return cell.Worksheet.Rows[ address.RowIndex ].Cells[ address.ColumnIndex ];
		}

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
