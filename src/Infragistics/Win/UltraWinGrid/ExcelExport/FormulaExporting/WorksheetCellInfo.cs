/*
 * Records where an exported value sits, as a worksheet with a row and a column, in an immutable
 * struct that can key dictionaries and be sorted. A null worksheet marks Empty, and GetCell needs
 * a value that is not empty.
 */
using System;
using Infragistics.Documents.Excel;

namespace Infragistics.Win.UltraWinGrid.ExcelExport.FormulaExporting
{
	/// <summary>
	/// Where an exported cell landed: its worksheet, row and column.
	/// </summary>
	internal struct WorksheetCellInfo : IEquatable<WorksheetCellInfo>
	{
		/// <summary>
		/// No cell.
		/// </summary>
		public static readonly WorksheetCellInfo Empty = new WorksheetCellInfo( null, -1, -1 );

		readonly Worksheet worksheet;
		readonly int rowIndex;
		readonly short columnIndex;

		public WorksheetCellInfo( Worksheet worksheet, int rowIndex, short columnIndex )
		{
			this.worksheet = worksheet;
			this.rowIndex = rowIndex;
			this.columnIndex = columnIndex;
		}

		public Worksheet Worksheet
		{
			get { return this.worksheet; }
		}

		public int RowIndex
		{
			get { return this.rowIndex; }
		}

		public short ColumnIndex
		{
			get { return this.columnIndex; }
		}

		public bool IsEmpty
		{
			get { return null == this.worksheet; }
		}

		/// <summary>
		/// The worksheet's cell.
		/// </summary>
		public WorksheetCell GetCell()
		{
			return this.worksheet.Rows[ this.rowIndex ].Cells[ this.columnIndex ];
		}

		public bool Equals( WorksheetCellInfo other )
		{
			return this.worksheet == other.worksheet && this.rowIndex == other.rowIndex && this.columnIndex == other.columnIndex;
		}

		public override bool Equals( object obj )
		{
			return obj is WorksheetCellInfo && this.Equals( (WorksheetCellInfo)obj );
		}

		public override int GetHashCode()
		{
			// Row bits move eight places left so they mostly stay clear of small column numbers:
			// row 3, column 2 gives 768 ^ 2 = 770 before the sheet's hash is mixed in.
			return ( null == this.worksheet ? 0 : this.worksheet.GetHashCode() ) ^ ( this.rowIndex << 8 ) ^ this.columnIndex;
		}
	}
}
