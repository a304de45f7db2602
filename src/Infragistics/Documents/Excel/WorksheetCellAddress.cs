using System;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Represents the address of a cell on a specific worksheet.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// This is an immutable structure.
	/// </p>
	/// </remarks>
	/// <seealso cref="IWorksheetCell"/>
	/// <seealso cref="WorksheetCellAddress"/>
	internal struct WorksheetCellAddress
	{
		#region Static Members

		#region InvalidCellReference

		/// <summary>
		/// Gets a value representing an invalid reference to a cell address.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// You can check for validity with the <see cref="WorksheetCellAddress.IsValid"/> property.
		/// </p>
		/// </remarks>
		/// <seealso cref="WorksheetCellAddress.IsValid"/>
		public static readonly WorksheetCellAddress InvalidReference = new WorksheetCellAddress( -1, -1 );

		#endregion // InvalidCellReference

		#endregion // Static Members
	#region Member Variables

		private readonly int		rowIndex;
		/// <summary>
		/// Columns are held as a short and rows as an int; the constructor checks neither, so any
		/// negative index yields an invalid address rather than an exception.
		/// </summary>
		private readonly short		columnIndex;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="WorksheetCellAddress"/>
		/// </summary>
		/// <param name="rowIndex">The zero-based row index on the owning worksheet</param>
		/// <param name="columnIndex">The zero-based column index on the owning worksheet</param>
		/// <seealso cref="WorksheetCellAddress.RowIndex"/>
		/// <seealso cref="WorksheetCellAddress.ColumnIndex"/>
		public WorksheetCellAddress( int rowIndex, short columnIndex )
		{
			this.rowIndex = rowIndex;
			this.columnIndex = columnIndex;
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region Equals

		/// <summary>
		/// Checks to see whether the object is equal to this <see cref="WorksheetCellAddress"/>
		/// </summary>
		/// <param name="obj">The object to check.</param>
		/// <returns>True if the item equals this instance.</returns>
		public override bool Equals( object obj )
		{
			// A null or non-address object is never equal, and the method returns before the cast
			// can throw.
			if ( false == obj is WorksheetCellAddress )
				return false;			

			WorksheetCellAddress cellRef = (WorksheetCellAddress)obj;
			

			if ( this.rowIndex != cellRef.rowIndex )
				return false;

			if ( this.columnIndex != cellRef.columnIndex )
				return false;

			return true;
		}

		#endregion // Equals

		#region GetHashCode

		/// <summary>
		/// Returns the hash code of the object.
		/// </summary>
		/// <returns>The hashcode of the object.</returns>
		public override int GetHashCode()
		{
			// Row bits are mixed with the column shifted into the upper half, e.g. row 5, column 3
			// gives 5 ^ 196608 = 196613. Rows above 65535 overlap the column bits, so distinct
			// addresses can share a hash; equality still tells them apart. InvalidReference hashes
			// to 65535.
			return this.rowIndex ^ ( this.columnIndex << 16 );
		}

		#endregion // GetHashCode

		#region ToString

		/// <summary>
		/// Returns a this structure's string representation.
		/// </summary>
		/// <returns>String representation of the cell reference.</returns>
		public override string ToString()
		{
			// The parameterless form uses absolute row and column, the Excel2007 format and A1
			// mode.
			return ToString( false, false, WorkbookFormat.Excel2007, CellReferenceMode.A1 );
		}
		#endregion // ToString

		#endregion // Base Class Overrides

		#region Operators

		/// <summary>
		/// Returns true if both structures are the same
		/// </summary>
		/// <param name="a">The first WorksheetCellAddress.</param>
		/// <param name="b">The second WorksheetCellAddress.</param>
		/// <returns>True if both are the same.</returns>
		public static bool operator ==( WorksheetCellAddress a, WorksheetCellAddress b )
		{
			// Compares the same two fields as Equals, so == and Equals always agree; keep both in
			// step with GetHashCode.
			if ( a.columnIndex != b.columnIndex )
				return false;

			if ( a.rowIndex != b.rowIndex )
				return false;

			return true;
		}

		/// <summary>
		/// Returns true if both structures are not the same.
		/// </summary>
		/// <param name="a">The first WorksheetCellAddress.</param>
		/// <param name="b">The second WorksheetCellAddress</param>
		/// <returns>True if not the same.</returns>
		public static bool operator !=( WorksheetCellAddress a, WorksheetCellAddress b )
		{
			return !( a == b );
		}


		#endregion // Operators

		#region Methods

		#region ToString

		/// <summary>
		/// Converts the <see cref="WorksheetCellAddress"/> to its equivalent string representation.
		/// </summary>
		/// <param name="useRelativeRow">
		/// Indicates whether to use relative row coordinates in the generated string reference.
		/// </param>
		/// <param name="useRelativeColumn">
		/// Indicates whether to use relative column coordinates in the generated string reference.
		/// </param>
		/// <param name="format">The file format of the workbook that will be using this string reference.</param>
		/// <param name="cellReferenceMode">The reference mode that will be used in the string reference.</param>
		/// <returns>
		/// Returns a string representation of <see cref="WorksheetCellAddress"/>
		/// </returns>
		public string ToString( 
			bool useRelativeRow, 
			bool useRelativeColumn, 
			WorkbookFormat format,
			CellReferenceMode cellReferenceMode
			)
		{
			// Any address with a negative row or column prints as "#REF!" and never reaches the
			// formatter.
			if ( false == this.IsValid )
				return "#REF!";

			return CellAddress.GetCellReferenceString( this.rowIndex, this.columnIndex,
				format, useRelativeRow, useRelativeColumn, this.rowIndex, this.columnIndex, false, cellReferenceMode );
		}

		#endregion // ToString

		#region WithColumnIndex

		/// <summary>
		/// Returns a <see cref="WorksheetCellAddress"/> with the same row index, and new column index
		/// </summary>
		/// <param name="columnIndex">The new column index</param>
		/// <returns>An <see cref="WorksheetCellAddress"/> that has been adjusted to use the given column.</returns>
		public WorksheetCellAddress WithColumnIndex( short columnIndex )
		{
			// An unchanged column returns this value as is; a negative column gives an invalid
			// address, not an error.
			if ( columnIndex == this.columnIndex ) return this;

			return new WorksheetCellAddress( this.rowIndex, columnIndex );
		}

		#endregion // WithColumnIndex

		#region WithRowIndex

		/// <summary>
		/// Returns a <see cref="WorksheetCellAddress"/> with the same column index, and new row index.
		/// </summary>
		/// <param name="rowIndex">The new row index.</param>
		/// <returns>An <see cref="WorksheetCellAddress"/> that has been adjusted to use the given row.</returns>
		public WorksheetCellAddress WithRowIndex( int rowIndex )
		{
			// An unchanged row returns this value as is; a negative row gives an invalid address,
			// not an error.
			if ( rowIndex == this.rowIndex ) return this;

			return new WorksheetCellAddress( rowIndex, this.columnIndex );
		}

		#endregion // WithRowIndex
	
		#endregion // Methods

		#region Properties

		#region IsValid Property

		/// <summary>
		/// Returns true if the cell reference is valid
		/// </summary>
		/// <seealso cref="WorksheetCellAddress.InvalidReference"/>
		public bool IsValid
		{
			get
			{
				// Only the sign is checked. Row 3 with column -1 is invalid, while an index past
				// the sheet's limits still counts as valid.
				return this.rowIndex >= 0 && this.columnIndex >= 0;
			}
		}

		#endregion // IsValid Property

		#region ColumnIndex Property

		/// <summary>
		/// Gets the zero based column index.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Returns negative one if <see cref="WorksheetCellAddress.IsValid"/> is false.
		/// </p>
		/// </remarks>
		/// <seealso cref="WorksheetCellAddress.IsValid"/>
		public short ColumnIndex
		{
			get 
			{
				return this.columnIndex;
			}
		}

		#endregion // ColumnIndex Property

		#region RowIndex Property

		/// <summary>
		/// Gets the zero based row index.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Returns negative one if <see cref="WorksheetCellAddress.IsValid"/> is false.
		/// </p>
		/// </remarks>
		/// <seealso cref="WorksheetCellAddress.IsValid"/>
		public int RowIndex
		{
			get 
			{
				return this.rowIndex;
			}
		}
		#endregion RowIndex Property

		#endregion // Properties
	}
}
