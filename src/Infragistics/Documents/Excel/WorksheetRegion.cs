using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A rectangular range of cells of a worksheet, from its first to its last row and column (0-based, inclusive).
	/// </summary>
	public partial class WorksheetRegion
	{
		#region Member Variables

		// Not readonly: a shift of the worksheet's cells moves the region with them (WorksheetRegion.Shift.cs).
		private Worksheet _worksheet;
		private int _firstRow;
		private int _firstColumn;
		private int _lastRow;
		private int _lastColumn;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Makes the region of the worksheet's cells from the first to the last row and column, checked against the
		/// workbook's format.
		/// </summary>
		public WorksheetRegion( Worksheet worksheet, int firstRow, int firstColumn, int lastRow, int lastColumn )
			: this( worksheet, firstRow, firstColumn, lastRow, lastColumn, true )
		{
		}

		/// <summary>
		/// Makes the region; with <paramref name="verify"/> the indexes are checked against the rows and columns of
		/// the workbook's format and put in order.
		/// </summary>
		internal WorksheetRegion( Worksheet worksheet, int firstRow, int firstColumn, int lastRow, int lastColumn, bool verify )
		{
			if ( verify )
			{
				if ( worksheet == null )
					throw new ArgumentNullException( "worksheet" );

				WorkbookFormat format = worksheet.Workbook == null ? WorkbookFormat.Excel2007 : worksheet.Workbook.CurrentFormat;
				int maxRowCount = Workbook.GetMaxRowCount( format );
				int maxColumnCount = Workbook.GetMaxColumnCount( format );

				WorksheetRegion.VerifyIndex( firstRow, maxRowCount, "firstRow" );
				WorksheetRegion.VerifyIndex( lastRow, maxRowCount, "lastRow" );
				WorksheetRegion.VerifyIndex( firstColumn, maxColumnCount, "firstColumn" );
				WorksheetRegion.VerifyIndex( lastColumn, maxColumnCount, "lastColumn" );

				if ( lastRow < firstRow )
				{
					int row = firstRow;
					firstRow = lastRow;
					lastRow = row;
				}

				if ( lastColumn < firstColumn )
				{
					int column = firstColumn;
					firstColumn = lastColumn;
					lastColumn = column;
				}
			}

			_worksheet = worksheet;
			_firstRow = firstRow;
			_firstColumn = firstColumn;
			_lastRow = lastRow;
			_lastColumn = lastColumn;
		}

		#endregion // Constructor

		#region Properties

		public int FirstColumn
		{
			get { return _firstColumn; }
		}

		internal short FirstColumnInternal
		{
			get { return (short)_firstColumn; }
		}

		public int FirstRow
		{
			get { return _firstRow; }
		}

		/// <summary>
		/// The number of rows of the region.
		/// </summary>
		internal int Height
		{
			get { return _lastRow - _firstRow + 1; }
		}

		/// <summary>
		/// Whether the region is one cell.
		/// </summary>
		internal bool IsSingleCell
		{
			get { return _firstRow == _lastRow && _firstColumn == _lastColumn; }
		}

		public int LastColumn
		{
			get { return _lastColumn; }
		}

		internal short LastColumnInternal
		{
			get { return (short)_lastColumn; }
		}

		public int LastRow
		{
			get { return _lastRow; }
		}

		/// <summary>
		/// The first row of the region (made when it does not exist yet).
		/// </summary>
		internal WorksheetRow TopRow
		{
			get { return _worksheet.Rows[ _firstRow ]; }
		}

		/// <summary>
		/// The number of columns of the region.
		/// </summary>
		internal int Width
		{
			get { return _lastColumn - _firstColumn + 1; }
		}

		public Worksheet Worksheet
		{
			get { return _worksheet; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Whether the cell is in the region.
		/// </summary>
		internal bool Contains( int rowIndex, int columnIndex )
		{
			return _firstRow <= rowIndex && rowIndex <= _lastRow && _firstColumn <= columnIndex && columnIndex <= _lastColumn;
		}

		/// <summary>
		/// Whether the region and the other region (of any worksheet) have a cell in common.
		/// </summary>
		internal bool IntersectsWith( WorksheetRegion region )
		{
			return region != null && this.IntersectsWith( region._firstRow, region._firstColumn, region._lastRow, region._lastColumn );
		}

		/// <summary>
		/// Whether the region and the rows and columns given have a cell in common.
		/// </summary>
		internal bool IntersectsWith( int firstRow, int firstColumn, int lastRow, int lastColumn )
		{
			return firstRow <= _lastRow && _firstRow <= lastRow && firstColumn <= _lastColumn && _firstColumn <= lastColumn;
		}

		/// <summary>
		/// The A1 reference of the region (one cell: "B2", otherwise "B2:D5").
		/// </summary>
		public override string ToString()
		{
			string first = WorksheetCell.GetCellAddressString( _firstRow, _firstColumn );

			if ( _firstRow == _lastRow && _firstColumn == _lastColumn )
				return first;

			return first + ":" + WorksheetCell.GetCellAddressString( _lastRow, _lastColumn );
		}

		private static void VerifyIndex( int index, int count, string paramName )
		{
			if ( index < 0 || count <= index )
				throw new ArgumentOutOfRangeException( paramName, index, "The index lies outside the worksheet." );
		}

		#endregion // Methods

		#region HorizontalSorter

		/// <summary>
		/// Orders regions by first row, then first column, then last row, then last column (the order the worksheet
		/// keeps its cached regions in).
		/// </summary>
		internal class HorizontalSorter : System.Collections.Generic.IComparer<WorksheetRegion>
		{
			internal static readonly HorizontalSorter Instance = new HorizontalSorter();

			private HorizontalSorter()
			{
			}

			public int Compare( WorksheetRegion x, WorksheetRegion y )
			{
				if ( x == y )
					return 0;
				if ( x == null )
					return -1;
				if ( y == null )
					return 1;

				int result = x._firstRow.CompareTo( y._firstRow );
				if ( result == 0 )
					result = x._firstColumn.CompareTo( y._firstColumn );
				if ( result == 0 )
					result = x._lastRow.CompareTo( y._lastRow );
				if ( result == 0 )
					result = x._lastColumn.CompareTo( y._lastColumn );

				return result;
			}
		}

		#endregion // HorizontalSorter
	}
}
