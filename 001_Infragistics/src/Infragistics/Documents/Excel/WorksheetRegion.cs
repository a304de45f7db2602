using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A rectangular range of cells of a worksheet, from its first to its last row and column (0-based, inclusive).
	/// </summary>
	public partial class WorksheetRegion
	{
		#region Member Variables

		private readonly Worksheet _worksheet;
		private readonly int _firstRow;
		private readonly int _firstColumn;
		private readonly int _lastRow;
		private readonly int _lastColumn;

		#endregion // Member Variables

		#region Constructor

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

		public int FirstRow
		{
			get { return _firstRow; }
		}

		public int LastColumn
		{
			get { return _lastColumn; }
		}

		public int LastRow
		{
			get { return _lastRow; }
		}

		public Worksheet Worksheet
		{
			get { return _worksheet; }
		}

		#endregion // Properties

		#region Methods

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
	}
}
