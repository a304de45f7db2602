using System;
using System.Globalization;
using System.Text;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// The address of a cell in a formula: its row and column, each absolute ($A$1) or relative (A1) to the cell
	/// that owns the formula. In the tokens of shared formulas (RefN, AreaN) the relative parts are offsets from
	/// that cell instead of positions.
	/// </summary>
	internal sealed partial class CellAddress
	{
		#region Member Variables

		private readonly int row;
		private readonly bool rowAddressIsRelative;
		private readonly short column;
		private readonly bool columnAddressIsRelative;

		#endregion // Member Variables

		#region Constructor

		public CellAddress( int row, bool rowAddressIsRelative, int column, bool columnAddressIsRelative )
		{
			this.row = row;
			this.rowAddressIsRelative = rowAddressIsRelative;
			this.column = (short)column;
			this.columnAddressIsRelative = columnAddressIsRelative;
		}

		#endregion // Constructor

		#region Properties

		public int Row
		{
			get { return this.row; }
		}

		public short Column
		{
			get { return this.column; }
		}

		public bool RowAddressIsRelative
		{
			get { return this.rowAddressIsRelative; }
		}

		public bool ColumnAddressIsRelative
		{
			get { return this.columnAddressIsRelative; }
		}

		public bool HasRelativeAddresses
		{
			get { return this.rowAddressIsRelative || this.columnAddressIsRelative; }
		}

		#endregion // Properties

		#region Methods

		#region Equals, GetHashCode

		public override bool Equals( object obj )
		{
			CellAddress other = obj as CellAddress;
			return other != null &&
				this.row == other.row && this.column == other.column &&
				this.rowAddressIsRelative == other.rowAddressIsRelative &&
				this.columnAddressIsRelative == other.columnAddressIsRelative;
		}

		public override int GetHashCode()
		{
			return this.row ^ ( this.column << 20 ) ^ ( this.rowAddressIsRelative ? 0x40000000 : 0 ) ^ ( this.columnAddressIsRelative ? 0x20000000 : 0 );
		}

		#endregion // Equals, GetHashCode

		#region GetCellReferenceString

		/// <summary>
		/// Gets the A1 text of the cell, without $ signs (e.g. B3).
		/// </summary>
		public static string GetCellReferenceString( int row, int column )
		{
			return CellAddress.GetCellReferenceString( row, column, WorkbookFormat.Excel2007, true, true, -1, -1, false, CellReferenceMode.A1 );
		}

		/// <summary>
		/// Gets the text of a cell reference (ECMA-376 Part 1): in the A1 mode the column letters and
		/// the row number, each with $ when absolute; in the R1C1 mode R and C with the absolute number, or with
		/// the offset in brackets from the origin cell when relative (nothing for an offset of 0). With
		/// areRelativeAddressesOffsets the relative parts are offsets from the origin rather than positions.
		/// </summary>
		public static string GetCellReferenceString( int row, int column, WorkbookFormat format, bool useRelativeRow, bool useRelativeColumn,
			int originRow, int originColumn, bool areRelativeAddressesOffsets, CellReferenceMode cellReferenceMode )
		{
			string rowString = CellAddress.GetRowString( row, useRelativeRow, format, originRow, areRelativeAddressesOffsets, cellReferenceMode );
			string columnString = CellAddress.GetColumnString( column, useRelativeColumn, format, originColumn, areRelativeAddressesOffsets, cellReferenceMode );

			if ( cellReferenceMode == CellReferenceMode.R1C1 )
				return rowString + columnString;

			return columnString + rowString;
		}

		/// <summary>
		/// Gets the text of the column of a cell reference (see <see cref="GetCellReferenceString(int, int, WorkbookFormat, bool, bool, int, int, bool, CellReferenceMode)"/>).
		/// </summary>
		public static string GetColumnString( int column, bool useRelative, WorkbookFormat format, int originColumn, bool areRelativeAddressesOffsets, CellReferenceMode cellReferenceMode )
		{
			int count = Workbook.GetMaxColumnCount( format );

			if ( cellReferenceMode == CellReferenceMode.R1C1 )
				return "C" + CellAddress.GetR1C1Part( column, useRelative, originColumn, areRelativeAddressesOffsets, count );

			int position = CellAddress.GetA1Position( column, useRelative, originColumn, areRelativeAddressesOffsets, count );

			// The column letters: A to Z, then AA to ZZ, then AAA to XFD.
			StringBuilder letters = new StringBuilder();
			for ( int value = position + 1; value > 0; value = ( value - 1 ) / 26 )
				letters.Insert( 0, (char)( 'A' + ( value - 1 ) % 26 ) );

			return useRelative ? letters.ToString() : "$" + letters.ToString();
		}

		/// <summary>
		/// Gets the text of the row of a cell reference (see <see cref="GetCellReferenceString(int, int, WorkbookFormat, bool, bool, int, int, bool, CellReferenceMode)"/>).
		/// </summary>
		public static string GetRowString( int row, bool useRelative, WorkbookFormat format, int originRow, bool areRelativeAddressesOffsets, CellReferenceMode cellReferenceMode )
		{
			int count = Workbook.GetMaxRowCount( format );

			if ( cellReferenceMode == CellReferenceMode.R1C1 )
				return "R" + CellAddress.GetR1C1Part( row, useRelative, originRow, areRelativeAddressesOffsets, count );

			string number = ( CellAddress.GetA1Position( row, useRelative, originRow, areRelativeAddressesOffsets, count ) + 1 ).ToString( CultureInfo.InvariantCulture );
			return useRelative ? number : "$" + number;
		}

		private static int Wrap( int value, int count )
		{
			value %= count;
			return value < 0 ? value + count : value;
		}

		// The position an A1 part stands for: an offset is added to the origin, wrapping around the sheet.
		private static int GetA1Position( int value, bool useRelative, int origin, bool areRelativeAddressesOffsets, int count )
		{
			if ( useRelative && areRelativeAddressesOffsets )
				return CellAddress.Wrap( Math.Max( origin, 0 ) + value, count );

			return value;
		}

		// The number of an R1C1 part: the 1-based position when absolute, else the offset from the origin in
		// brackets, taken the short way round the sheet (nothing for 0).
		private static string GetR1C1Part( int value, bool useRelative, int origin, bool areRelativeAddressesOffsets, int count )
		{
			if ( useRelative == false )
				return ( value + 1 ).ToString( CultureInfo.InvariantCulture );

			int offset = areRelativeAddressesOffsets ? value : value - Math.Max( origin, 0 );
			offset = CellAddress.Wrap( offset, count );
			if ( offset > count / 2 )
				offset -= count;

			if ( offset == 0 )
				return string.Empty;

			return "[" + offset.ToString( CultureInfo.InvariantCulture ) + "]";
		}

		#endregion // GetCellReferenceString

		#endregion // Methods
	}
}
