using System;
using System.Linq;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Represents a rectangular reference within a worksheet defined by first row, first column, last row, and last column.
	/// </summary>
	/// <seealso cref="IRegionAddress"/>
	internal struct WorksheetRegionAddress : IComparable<WorksheetRegionAddress>, IRegionAddress
	{
		#region Fields

		private readonly int _firstRowIndex;
		private readonly int _lastRowIndex;

		private readonly short _firstColumnIndex;
		private readonly short _lastColumnIndex;

		/// <summary>
		/// Computed once in the constructor. The fields are readonly, so it can't go stale.
		/// </summary>
		private readonly int _hashCode;

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// Constructor for the <see cref="WorksheetRegionAddress"/>.
		/// </summary>
		/// <param name="firstRowIndex">The first row index.</param>
		/// <param name="firstColumnIndex">The first column index.</param>
		/// <param name="lastRowIndex">The last row index.</param>
		/// <param name="lastColumnIndex">The last column index.</param>
		public WorksheetRegionAddress(int firstRowIndex, int lastRowIndex, short firstColumnIndex, short lastColumnIndex)
		{
			// Indices are stored as given and never reordered here, so callers must pass first <=
			// last. Height, Width and the containment tests assume that order.
			this._firstColumnIndex = firstColumnIndex;
			this._firstRowIndex = firstRowIndex;
			this._lastColumnIndex = lastColumnIndex;
			this._lastRowIndex = lastRowIndex;

			this._hashCode = CalculateHashCode(this._firstRowIndex, this._lastRowIndex, this._firstColumnIndex, this._lastColumnIndex);
		}
		
		/// <summary>
		/// Constructor for the <see cref="WorksheetRegionAddress"/>.
		/// </summary>
		/// <param name="cell1">Cell reference   1</param>
		/// <param name="cell2">Cell reference   2</param>
		public WorksheetRegionAddress(WorksheetCellAddress cell1, WorksheetCellAddress cell2)
		{
			// Takes the min and max on each axis, so the two cells may be any opposite corners:
			// (row 5, column 2) and (row 1, column 7) give rows 1 to 5 and columns 2 to 7.
			this._firstColumnIndex = Math.Min(cell1.ColumnIndex, cell2.ColumnIndex);
			this._firstRowIndex = Math.Min(cell1.RowIndex, cell2.RowIndex);

			this._lastColumnIndex = Math.Max(cell1.ColumnIndex, cell2.ColumnIndex);
			this._lastRowIndex = Math.Max(cell1.RowIndex, cell2.RowIndex);

			this._hashCode = CalculateHashCode(this._firstRowIndex, this._lastRowIndex, this._firstColumnIndex, this._lastColumnIndex);
		}

		#endregion // Constructor

		#region CompareTo (IComparable<RegionAddress> Members)

		/// <summary>
		/// Sorts by first column, then first row, then last column, then last row. Column shorts
		/// are promoted to int before subtracting, so their difference can't overflow. Being
		/// explicit, this is reached only through IComparable&lt;WorksheetRegionAddress&gt;.
		/// </summary>
		int IComparable<WorksheetRegionAddress>.CompareTo(WorksheetRegionAddress other)
		{
			int c = this._firstColumnIndex - other._firstColumnIndex;
			if (c != 0)
				return c;

			c = this._firstRowIndex - other._firstRowIndex;
			if (c != 0)
				return c;

			c = this._lastColumnIndex - other._lastColumnIndex;
			if (c != 0)
				return c;

			c = this._lastRowIndex - other._lastRowIndex;
			if (c != 0)
				return c;

			return 0;
		}

		#endregion // CompareTo (IComparable<RegionAddress> Members)

		#region Equals

		/// <summary>
		/// Overridden. Returns a value indication whether the specified value is equal to this instance.
		/// </summary>
		/// <param name="obj">Object to compare</param>
		/// <returns>True if the object is equal, false if not</returns>
		public override bool Equals(object obj)
		{
			// A null or any other type gives false.
			if (!(obj is WorksheetRegionAddress))
				return false;

			WorksheetRegionAddress refKey = (WorksheetRegionAddress)obj;

			return this == refKey;
		}

		#endregion Equals	

		#region GetHashCode

		/// <summary>
		/// Overridden. Serves as a hash function for a particular type, suitable for use in hashing 
		/// algorithms and data structures like a hash table.
		/// </summary>
		/// <returns>A hash code for the current object.</returns>
		public override int GetHashCode()
		{
			return this._hashCode;
		}

		#endregion // GetHashCode
		
		#region ToString
		
		/// <summary>
		/// Overridden. Creates a string representation, usually used for testing purposes.
		/// </summary>
		/// <returns>String representation of the address using A1 cell references.</returns>
		public override string ToString()
		{
			// Uses the Excel2007 format and A1 mode with both relative flags off.
			return this.ToString(false, false, WorkbookFormat.Excel2007, CellReferenceMode.A1);
		}

		#endregion ToString	

		#region == Operator

		/// <summary>
		/// Overloaded. Determines whether two specified instances of RegionAddress are equal.
		/// </summary>
		/// <param name="a">The first RegionAddress to compare.</param>
		/// <param name="b">The second RegionAddress to compare.</param>
		/// <returns>True, if the value of a is the same as the value of b; otherwise, false.</returns>
		public static bool operator ==(WorksheetRegionAddress a, WorksheetRegionAddress b)
		{
			// The cached hash is left out. It is derived from these four fields, so equal
			// addresses always hash alike.
			return a._firstColumnIndex == b._firstColumnIndex &&
				a._firstRowIndex == b._firstRowIndex &&
				a._lastColumnIndex == b._lastColumnIndex &&
				a._lastRowIndex == b._lastRowIndex;
		}
		#endregion // == Operator

		#region != Operator

		/// <summary>
		/// Overloaded. Determines whether two specified instances of RegionAddress are not equal.
		/// </summary>
		/// <param name="a">The first RegionAddress to compare.</param>
		/// <param name="b">The second RegionAddress to compare.</param>
		/// <returns>True, if the value of a is different from the value of b; otherwise, false.</returns>
		public static bool operator !=(WorksheetRegionAddress a, WorksheetRegionAddress b)
		{
			return !(a == b);
		}
		#endregion // != Operator	
	
		#region CalculateHashCode
	
        private static int CalculateHashCode(int firstRowIndex, int lastRowIndex, short firstColumnIndex, short lastColumnIndex)
        {
            // Fields are XORed at shifts of 0, 5, 10 and 15, so larger values overlap and
            // different regions can share a hash. Rows 1 to 2 and columns 3 to 4 give 1 ^ 64 ^
            // 3072 ^ 131072 = 134209.
            return (
				firstRowIndex ^ 
                (lastRowIndex << 5 ) ^ 
                (firstColumnIndex << 10 ) ^ 
				(lastColumnIndex << 15)
                );
        }

		#endregion // CalculateHashCode

		#region Clone

		/// <summary>
		/// Returns a clone of the address
		/// </summary>
		/// <returns></returns>
		public WorksheetRegionAddress Clone()
		{
			return new WorksheetRegionAddress(
				this._firstRowIndex, this._lastRowIndex, this._firstColumnIndex, this._lastColumnIndex );
		}

		#endregion // Clone

		#region Contains

		/// <summary>
		/// Returns whether this <see cref="WorksheetRegionAddress"/> contains the specified address
		/// </summary>
		/// <param name="address">The address to check</param>
		public bool Contains(WorksheetCellAddress address)
		{
			return this.Contains(address.RowIndex, address.ColumnIndex);
		}

		/// <summary>
		/// Returns whether this <see cref="WorksheetRegionAddress"/> contains the specified cell location
		/// </summary>
		/// <param name="rowIndex">The row index to check</param>
		/// <param name="columnIndex">The column index to check</param>
		/// <returns></returns>
		public bool Contains(int rowIndex, short columnIndex)
		{
			// An invalid region contains no cell, whatever the arguments.
			if (!this.IsValid)
				return false;

			return this._firstRowIndex <= rowIndex && rowIndex <= this._lastRowIndex
					&& this._firstColumnIndex <= columnIndex && columnIndex <= this._lastColumnIndex;
		}

		/// <summary>
		/// Returns whether this address contains another address.
		/// </summary>
		/// <param name="other">The <see cref="WorksheetRegionAddress"/> to check.</param>
		/// <returns></returns>
		public bool Contains(WorksheetRegionAddress other)
		{
			if (!this.IsValid)
				return false;

			// Inclusive on every edge, so a region contains itself. Only this region's validity is
			// checked, not the other's.
			return other._firstRowIndex >= this._firstRowIndex && other._firstColumnIndex >= this._firstColumnIndex
					&& this._lastRowIndex >= other._lastRowIndex && this._lastColumnIndex >= other._lastColumnIndex;
		}

		#endregion // Contains

		#region Intersection

		/// <summary>
		/// Returns an intersection between two <see cref="WorksheetRegionAddress"/> instances
		/// </summary>
		/// <param name="region1">The first address</param>
		/// <param name="region2">The second address</param>
		/// <returns>An intersection address, or null if the arguments do not intersect.</returns>
		internal static WorksheetRegionAddress? Intersection(WorksheetRegionAddress region1, WorksheetRegionAddress region2)
		{
			// Takes the larger first and the smaller last on each axis, so rows 2 to 8 and rows 5
			// to 10 give rows 5 to 8. Null comes back only when IntersectsWith is false.
			return region1.IntersectsWith(region2)
				? new WorksheetRegionAddress(Math.Max(region1.FirstRowIndex, region2.FirstRowIndex),
					Math.Min(region1.LastRowIndex, region2.LastRowIndex),
					Math.Max(region1.FirstColumnIndex, region2.FirstColumnIndex),
					Math.Min(region1.LastColumnIndex, region2.LastColumnIndex))
				: null;
		}

		#endregion // Intersection

		#region IntersectsWith

		/// <summary>
		/// Returns whether the address intersects with another address.
		/// </summary>
		/// <param name="other">The address to check.</param>
		/// <returns></returns>
		public bool IntersectsWith(WorksheetRegionAddress other)
		{
			// Edges are inclusive, so regions sharing only a boundary row or column intersect.
			// Validity is not checked.
			if (other._lastRowIndex < this._firstRowIndex
				|| other._lastColumnIndex < this._firstColumnIndex
				|| this._lastRowIndex < other._firstRowIndex
				|| this._lastColumnIndex < other._firstColumnIndex)
				return false;

			return true;
		}

		#endregion // IntersectsWith

		#region IsFullColumnAddress

		internal bool IsFullColumnAddress( Workbook workbook )
		{
			// Depends on the given workbook's row limit, so the same address can span full columns
			// in one workbook and not in another.
			return this._firstRowIndex == 0 && this._lastRowIndex == workbook.MaxRowCount - 1;
		}

		#endregion // IsFullColumnAddress

		#region IsFullRowAddress

		internal bool IsFullRowAddress( Workbook workbook )
		{
			return this._firstColumnIndex == 0 && this._lastColumnIndex == workbook.MaxColumnCount - 1;
		}

		#endregion // IsFullRowAddress

		#region ToString

		/// <summary>
		/// Translates this reference to a string
		/// </summary>
		/// <param name="useRelativeRow">Whether row should be relative</param>
		/// <param name="useRelativeColumn">Whether column should be relative</param>
		/// <param name="format">The workbook format</param>
		/// <param name="cellReferenceMode">Cell reference mode to use</param>
        /// <param name="sheetName">Name of the sheet</param>
		/// <returns>The string representation of the reference address</returns>
		public string ToString(
			bool useRelativeRow,
			bool useRelativeColumn,
			WorkbookFormat format,
			CellReferenceMode cellReferenceMode,
			string sheetName = null)
		{
			// Returned in place of a reference, matching Excel's error text for a broken
			// reference.
			if (!this.IsValid)
				return "#REF!";

			// Both corners use the first cell as anchor, so relative parts of either end are
			// measured from the same origin.
			int anchor = this._firstRowIndex;
			short anchorColumn = this._firstColumnIndex;

            // The name goes directly before the reference with nothing added between them, so any
            // separator such as '!' must already be part of it.
            if ( sheetName == null )
                sheetName = string.Empty;

			// Always two references joined by ':', even when IsSingleCell is true.
			return string.Format("{0}{1}{2}{3}", sheetName,
				CellAddress.GetCellReferenceString(this._firstRowIndex, this._firstColumnIndex, format, useRelativeRow, useRelativeColumn, anchor, anchorColumn, false, cellReferenceMode),
				':',
				CellAddress.GetCellReferenceString(this._lastRowIndex, this._lastColumnIndex, format, useRelativeRow, useRelativeColumn, anchor, anchorColumn, false, cellReferenceMode));
		}

		#endregion // ToString

		#region WithFirstColumnIndex

		/// <summary>
		/// Makes it easy to create a new address from the current address, changing the value
		/// of a single part of the address.
		/// </summary>
		/// <param name="firstColumnIndex">First column to use</param>
		/// <returns>The new address, or this address if the value didn't change</returns>
		public WorksheetRegionAddress WithFirstColumnIndex(short firstColumnIndex)
		{
			// Returns this unchanged when the value matches. The new index is not checked against
			// the others, so the result can have first above last.
			if (firstColumnIndex == this._firstColumnIndex)
				return this;

			return new WorksheetRegionAddress(
				this._firstRowIndex, this._lastRowIndex, firstColumnIndex, this._lastColumnIndex);
		}

		#endregion // WithFirstColumnIndex

		#region WithFirstRowIndex

		/// <summary>
		/// Makes it easy to create a new address from the current address, changing the value
		/// of a single part of the address.
		/// </summary>
		/// <param name="firstRowIndex">First row to use</param>
		/// <returns>The new address, or this address if the value didn't change</returns>
		public WorksheetRegionAddress WithFirstRowIndex(int firstRowIndex)
		{
			if (firstRowIndex == this._firstRowIndex)
				return this;

			return new WorksheetRegionAddress(
				firstRowIndex, this._lastRowIndex, this._firstColumnIndex, this._lastColumnIndex);
		}

		#endregion // WithFirstRowIndex
		
		#region WithLastColumnIndex

		/// <summary>
		/// Makes it easy to create a new address from the current address, changing the value
		/// of a single part of the address.
		/// </summary>
		/// <param name="lastColumnIndex">Last column to use</param>
		/// <returns>The new address, or this address if the value didn't change</returns>
		public WorksheetRegionAddress WithLastColumnIndex(short lastColumnIndex)
		{
			if (lastColumnIndex == this._lastColumnIndex)
				return this;

			return new WorksheetRegionAddress(
				this._firstRowIndex, this._lastRowIndex, this._firstColumnIndex, lastColumnIndex);
		}

		#endregion // WithLastColumnIndex
		
		#region WithLastRowIndex

		/// <summary>
		/// Makes it easy to create a new address from the current address, changing the value
		/// of a single part of the address.
		/// </summary>
		/// <param name="lastRowIndex">Last row to use</param>
		/// <returns>The new address, or this address if the value didn't change</returns>
		public WorksheetRegionAddress WithLastRowIndex(int lastRowIndex)
		{
			if (lastRowIndex == this._lastRowIndex)
				return this;

			return new WorksheetRegionAddress(
				this._firstRowIndex, lastRowIndex, this._firstColumnIndex, this._lastColumnIndex);
		}

		#endregion // WithLastRowIndex
		
		#region Properties

		#region FirstColumnIndex

		/// <summary>
		/// Gets the index of the first column in the reference.
		/// </summary>
		public short FirstColumnIndex { get { return this._firstColumnIndex; } }

		#endregion // FirstColumnIndex

		#region FirstRowIndex

		/// <summary>
		/// Returns the index of the first row in the reference
		/// </summary>
		public int FirstRowIndex { get { return this._firstRowIndex; } }

		#endregion // FirstRowIndex

		#region Height

		/// <summary>
		/// Gets the height of the smallest rectangle that contains the specified
		/// <see cref="WorksheetRegionAddress"/>. The height is measured in number of rows.
		/// </summary>
		public int Height
		{
			// Indices are inclusive, so rows 3 to 7 give 5.
			get { return this._lastRowIndex - this._firstRowIndex + 1; }
		}

		#endregion // Height

		#region IsSingleCell

		/// <summary>
		/// Returns whether the reference is to a single cell.
		/// </summary>
		public bool IsSingleCell
		{
			get
			{
				return this._firstRowIndex == this._lastRowIndex && this._firstColumnIndex == this._lastColumnIndex;
			}
		}

		#endregion // IsSingleCell

		#region IsValid

		/// <summary>
		/// Returns whether or not the reference address is valid.
		/// </summary>
		public bool IsValid
		{
			get
			{
				// Only the first indices are checked, and InvalidReference has -1 there. A region
				// whose last index is below its first still counts as valid.
				return 0 <= this._firstRowIndex && 0 <= this._firstColumnIndex;
			}
		}

		#endregion // IsValid
		
		#region LastColumnIndex

		/// <summary>
		/// Gets the column index of the last column in the reference
		/// </summary>
		public short LastColumnIndex { get { return this._lastColumnIndex; } }

		#endregion // LastColumnIndex
		
		#region LastRowIndex

		/// <summary>
		/// Gets the row index of the last row of the reference.
		/// </summary>
		public int LastRowIndex { get { return this._lastRowIndex; } }

		#endregion // LastRowIndex
		
		#region Width

		/// <summary>
		/// Gets the width of the smallest rectangle that contains the specified <see cref="WorksheetRegionAddress"/>.
		/// </summary>
		public int Width
		{
			// Inclusive like Height. The shorts are promoted to int, so columns 0 to 4 give 5.
			get { return this._lastColumnIndex - this._firstColumnIndex + 1; }
		}

		#endregion // Width

		#endregion // Properties

        #region ContainsColumns
        public bool ContainsColumns( short firstColumn, short lastColumn )
        {
            // Unlike Contains, this ignores IsValid and compares only columns.
            return firstColumn >= this.FirstColumnIndex && lastColumn <= this.LastColumnIndex;
        }
        #endregion //ContainsColumns

        #region IntersectsWithColumns
        public bool IntersectsWithColumns( short firstColumn, short lastColumn )
        {
            // Inclusive at both ends, so columns 2 to 4 and columns 4 to 6 intersect.
            return !( lastColumn < this.FirstColumnIndex || this.LastColumnIndex < firstColumn );
        }
        #endregion //IntersectsWithColumns

        #region InvalidReference

        /// <summary>
        /// All four indices are -1, so IsValid is false and ToString yields "#REF!".
        /// </summary>
        internal static readonly WorksheetRegionAddress InvalidReference = new WorksheetRegionAddress(-1, -1, -1, -1);

        #endregion InvalidReference
    }
}
