namespace Infragistics.Documents.Excel.FormulaUtilities
{
	// The members of CellAddress that read the address in the context of a formula (its owning cell, format
	// and reference mode).
	internal sealed partial class CellAddress
	{
		#region ToAbsolute, ToOffset, ToAbsoluteAddress

		/// <summary>
		/// Gets the address with its relative parts as positions: offsets (areRelativeAddressesOffsets) are added
		/// to the owning cell of the context, wrapping around the edges of the sheet.
		/// </summary>
		public CellAddress ToAbsolute( FormulaContext context, bool areRelativeAddressesOffsets )
		{
			if ( areRelativeAddressesOffsets == false || this.HasRelativeAddresses == false )
				return this;

			WorksheetCellAddress origin = context.OwningCellAddress;
			int rowCount = Workbook.GetMaxRowCount( context.CurrentFormat );
			int columnCount = Workbook.GetMaxColumnCount( context.CurrentFormat );

			int newRow = this.rowAddressIsRelative ? CellAddress.Wrap( origin.RowIndex + this.row, rowCount ) : this.row;
			int newColumn = this.columnAddressIsRelative ? CellAddress.Wrap( origin.ColumnIndex + this.column, columnCount ) : this.column;
			return new CellAddress( newRow, this.rowAddressIsRelative, newColumn, this.columnAddressIsRelative );
		}

		/// <summary>
		/// Gets the address with its relative parts as offsets from the owning cell of the context.
		/// </summary>
		public CellAddress ToOffset( FormulaContext context )
		{
			if ( this.HasRelativeAddresses == false )
				return this;

			WorksheetCellAddress origin = context.OwningCellAddress;
			int newRow = this.rowAddressIsRelative ? this.row - origin.RowIndex : this.row;
			int newColumn = this.columnAddressIsRelative ? this.column - origin.ColumnIndex : this.column;
			return new CellAddress( newRow, this.rowAddressIsRelative, newColumn, this.columnAddressIsRelative );
		}

		/// <summary>
		/// Gets the cell the address stands for in the context. Offsets are added to the owning cell; a position
		/// past an edge of the sheet gives <see cref="WorksheetCellAddress.InvalidReference"/> when
		/// invalidOutsideSheet is set (as does an offset without an owning cell), else it comes in from the
		/// other edge.
		/// </summary>
		public WorksheetCellAddress ToAbsoluteAddress( FormulaContext context, bool areRelativeAddressesOffsets, bool invalidOutsideSheet )
		{
			int newRow = this.row;
			int newColumn = this.column;

			if ( areRelativeAddressesOffsets && this.HasRelativeAddresses )
			{
				WorksheetCellAddress origin = context.OwningCellAddress;
				if ( origin.IsValid == false )
					return WorksheetCellAddress.InvalidReference;

				if ( this.rowAddressIsRelative )
					newRow += origin.RowIndex;

				if ( this.columnAddressIsRelative )
					newColumn += origin.ColumnIndex;
			}

			int rowCount = Workbook.GetMaxRowCount( context.CurrentFormat );
			int columnCount = Workbook.GetMaxColumnCount( context.CurrentFormat );
			if ( newRow < 0 || newRow >= rowCount || newColumn < 0 || newColumn >= columnCount )
			{
				if ( invalidOutsideSheet )
					return WorksheetCellAddress.InvalidReference;

				newRow = CellAddress.Wrap( newRow, rowCount );
				newColumn = CellAddress.Wrap( newColumn, columnCount );
			}

			return new WorksheetCellAddress( newRow, (short)newColumn );
		}

		#endregion // ToAbsolute, ToOffset, ToAbsoluteAddress

		#region ToString

		/// <summary>
		/// Gets the text of the address in the formula of the context (its format and reference mode).
		/// </summary>
		public string ToString( FormulaContext context, bool areRelativeAddressesOffsets )
		{
			WorksheetCellAddress origin = context.OwningCellAddress;
			return CellAddress.GetCellReferenceString( this.row, this.column, context.CurrentFormat,
				this.rowAddressIsRelative, this.columnAddressIsRelative,
				origin.IsValid ? origin.RowIndex : -1, origin.IsValid ? origin.ColumnIndex : -1,
				areRelativeAddressesOffsets, context.CellReferenceMode );
		}

		#endregion // ToString
	}
}
