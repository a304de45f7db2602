using System;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	// The members of CellAddressRange that read the range in the context of a formula or on a worksheet.
	internal sealed partial class CellAddressRange
	{
		/// <summary>
		/// Gets the range with its relative parts as positions (see <see cref="CellAddress.ToAbsolute"/>).
		/// </summary>
		public CellAddressRange ToAbsolute( FormulaContext context, bool areRelativeAddressesOffsets )
		{
			return new CellAddressRange(
				this.TopLeftCellAddress.ToAbsolute( context, areRelativeAddressesOffsets ),
				this.BottomRightCellAddress.ToAbsolute( context, areRelativeAddressesOffsets ) );
		}

		/// <summary>
		/// Gets the range with its relative parts as offsets from the owning cell of the context.
		/// </summary>
		public CellAddressRange ToOffset( FormulaContext context )
		{
			return new CellAddressRange(
				this.TopLeftCellAddress.ToOffset( context ),
				this.BottomRightCellAddress.ToOffset( context ) );
		}

		/// <summary>
		/// Gets the cells the range stands for in the context (see <see cref="CellAddress.ToAbsoluteAddress"/>);
		/// the address is not valid when either corner is not.
		/// </summary>
		public WorksheetRegionAddress ToAbsoluteAddress( FormulaContext context, bool areRelativeAddressesOffsets, bool invalidOutsideSheet )
		{
			WorksheetCellAddress topLeft = this.TopLeftCellAddress.ToAbsoluteAddress( context, areRelativeAddressesOffsets, invalidOutsideSheet );
			WorksheetCellAddress bottomRight = this.BottomRightCellAddress.ToAbsoluteAddress( context, areRelativeAddressesOffsets, invalidOutsideSheet );
			if ( topLeft.IsValid == false || bottomRight.IsValid == false )
				return WorksheetRegionAddress.InvalidReference;

			return new WorksheetRegionAddress( topLeft, bottomRight );
		}

		/// <summary>
		/// Gets the region of the worksheet the range stands for, its relative parts counted from the origin
		/// cell (offsets from it with areRelativeAddressesOffsets; an origin of -1 is the first row or column);
		/// null when the range leaves the sheet.
		/// </summary>
		public WorksheetRegion GetTargetRegion( Worksheet worksheet, int originRow, int originColumn, bool areRelativeAddressesOffsets )
		{
			int rowCount = Workbook.GetMaxRowCount( worksheet.Workbook.CurrentFormat );
			int columnCount = Workbook.GetMaxColumnCount( worksheet.Workbook.CurrentFormat );

			int firstRow = CellAddressRange.GetPosition( this.TopLeftCellAddress.Row, this.TopLeftCellAddress.RowAddressIsRelative, originRow, areRelativeAddressesOffsets );
			int firstColumn = CellAddressRange.GetPosition( this.TopLeftCellAddress.Column, this.TopLeftCellAddress.ColumnAddressIsRelative, originColumn, areRelativeAddressesOffsets );
			int lastRow = CellAddressRange.GetPosition( this.BottomRightCellAddress.Row, this.BottomRightCellAddress.RowAddressIsRelative, originRow, areRelativeAddressesOffsets );
			int lastColumn = CellAddressRange.GetPosition( this.BottomRightCellAddress.Column, this.BottomRightCellAddress.ColumnAddressIsRelative, originColumn, areRelativeAddressesOffsets );

			if ( firstRow < 0 || lastRow >= rowCount || firstColumn < 0 || lastColumn >= columnCount )
				return null;

			return new WorksheetRegion( worksheet, Math.Min( firstRow, lastRow ), Math.Min( firstColumn, lastColumn ),
				Math.Max( firstRow, lastRow ), Math.Max( firstColumn, lastColumn ), false );
		}

		private static int GetPosition( int value, bool isRelative, int origin, bool areRelativeAddressesOffsets )
		{
			if ( isRelative && areRelativeAddressesOffsets )
				return Math.Max( origin, 0 ) + value;

			return value;
		}
	}
}
