using System;
using System.Globalization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A cell of a worksheet: a column of a <see cref="WorksheetRow"/>. The value itself is kept by the row.
	/// </summary>
	public partial class WorksheetCell
	{
		#region Member Variables

		private readonly WorksheetRow row;
		private readonly short columnIndex;

		#endregion // Member Variables

		#region Constructor

		internal WorksheetCell( WorksheetRow row, short columnIndex )
		{
			this.row = row;
			this.columnIndex = columnIndex;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets the 0-based index of the column of the cell.
		/// </summary>
		public int ColumnIndex
		{
			get { return this.columnIndex; }
		}

		internal short ColumnIndexInternal
		{
			get { return this.columnIndex; }
		}

		/// <summary>
		/// Gets the row of the cell.
		/// </summary>
		public WorksheetRow Row
		{
			get { return this.row; }
		}

		/// <summary>
		/// Gets the 0-based index of the row of the cell.
		/// </summary>
		public int RowIndex
		{
			get { return this.row.Index; }
		}

		/// <summary>
		/// Gets or sets the value of the cell: text, a number, a date or a boolean (null when the cell is empty).
		/// </summary>
		public object Value
		{
			get { return this.row.GetCellValueShown( this.columnIndex ); }
			set { this.row.SetCellValue( this.columnIndex, value ); }
		}

		/// <summary>
		/// Gets the worksheet of the cell.
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this.row.Worksheet; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Gets the text of the cell as it is displayed: the empty string for an empty cell, TRUE or FALSE for
		/// a boolean, the date for a date and the number in the general format for a number.
		/// </summary>
		public string GetText()
		{
			return this.row.GetCellText( this.columnIndex );
		}

		/// <summary>
		/// The A1 reference of the cell.
		/// </summary>
		public override string ToString()
		{
			return WorksheetCell.GetCellAddressString( this.RowIndex, this.columnIndex );
		}

		internal static string GetCellAddressString( int rowIndex, int columnIndex )
		{
			return WorksheetCell.GetColumnString( columnIndex ) + ( rowIndex + 1 ).ToString( CultureInfo.InvariantCulture );
		}

		internal static string GetColumnString( int columnIndex )
		{
			string columnString = string.Empty;

			// Column letters are a bijective base-26 number: A..Z, AA..ZZ, AAA...
			for ( int value = columnIndex + 1; value > 0; value = ( value - 1 ) / 26 )
				columnString = (char)( 'A' + ( value - 1 ) % 26 ) + columnString;

			return columnString;
		}

		/// <summary>
		/// Parses an A1 reference (no sheet name, no $) into 0-based row and column indexes.
		/// </summary>
		internal static bool TryParseCellAddress( string address, out int rowIndex, out int columnIndex )
		{
			rowIndex = -1;
			columnIndex = -1;

			if ( string.IsNullOrEmpty( address ) )
				return false;

			int position = 0;
			int column = 0;
			while ( position < address.Length && char.IsLetter( address[ position ] ) )
			{
				column = column * 26 + ( char.ToUpperInvariant( address[ position ] ) - 'A' + 1 );
				position++;
			}

			int row;
			if ( position == 0 || !int.TryParse( address.Substring( position ), NumberStyles.None, CultureInfo.InvariantCulture, out row ) || row < 1 )
				return false;

			rowIndex = row - 1;
			columnIndex = column - 1;
			return true;
		}

		#endregion // Methods
	}
}
