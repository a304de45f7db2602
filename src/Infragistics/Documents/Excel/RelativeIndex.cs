using System;
using Infragistics.Documents.Excel.Sorting;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Describes a relative index into a container that is defined as a one-based index.
	/// </summary>
	public class RelativeIndex : ISortable, System.IEquatable<RelativeIndex>, IComparable<RelativeIndex>
	{
		#region Member Variables

		private readonly int _index;
		/// <summary>
		/// Computed once in the constructor. Because _index is readonly, it stays consistent with
		/// Equals.
		/// </summary>
		private int _hashCode;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates a new instance of the <see cref="RelativeIndex"/> class relative index against the zero-based offset from the left/top of the specified containing context.
		/// </summary>
		/// <param name="index">The zero-based offset from the left/top of the specified containing context.</param>
		public RelativeIndex( int index )
		{
			// Zero is accepted and only negative values throw. The exception carries no message or
			// parameter name.
			if ( index < 0 )
				throw new ArgumentOutOfRangeException();

			this._index = index;
			this._hashCode = index.GetHashCode();
		}

		#endregion // Constructor

		#region Methods

		#region Public Methods

		#region Equals

		public override bool Equals( object obj )
		{
			// Also matches a boxed int with the same value. new RelativeIndex(3).Equals(3) is
			// true, while 3.Equals(new RelativeIndex(3)) is false.
			if ( obj is RelativeIndex )
				return ( obj as RelativeIndex )._index == this._index;

			if ( obj is int )
				return ( int )( obj ) == this._index;

			// Any other object, including null, is not this instance, so this falls through to
			// reference equality and returns false.
			return base.Equals( obj );
		}

		#endregion // Equals

		#region GetHashCode

		/// <summary>
		/// Serves as a hash function for a particular type. <see cref="GetHashCode()"/> is suitable for use in hashing algorithms and data structures like a hash table.
		/// </summary>
		/// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
		public override int GetHashCode()
		{
			return this._hashCode;
		}

		#endregion // GetHashCode

		#region ToString

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents this instance.
		/// </summary>
		/// <returns>Returns a formatted <see cref="T:System.String"/> that represents this instance.</returns>
		public override string ToString()
		{
			return this._index.ToString();
		}

		#endregion // ToString

		#endregion // Public Methods

		#region Internal Methods

		/// <summary>
		/// A row sort indexes a column, so the index is checked against Width, and a column sort
		/// checks Height. Example: a region 5 wide accepts 0 to 4 and throws for 5.
		/// </summary>
		internal void ValidateInRegion( WorksheetRegion region, WorksheetSortType sortType = WorksheetSortType.Rows )
		{
			if ( region == null )
				throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_NoRegionHasBeenSpecified" ) );

			if ( sortType == WorksheetSortType.Rows )
			{
				if ( this._index >= region.Width )
					throw new IndexOutOfRangeException( Utilities.GetString( "LE_ArgumentOutOfRange_RelativeColumnIndex" ) );
			}
			else if ( this._index >= region.Height )
				throw new IndexOutOfRangeException( Utilities.GetString( "LE_ArgumentOutOfRange_RelativeRowIndex" ) );
		}

		#endregion // Internal Methods

		#endregion // Methods

		#region Properties

		#region Index

		/// <summary>
		/// Gets the relative index.
		/// </summary>
		public int Index { get { return this._index; } }

		#endregion // Index
		#endregion // Properties

		#region Base class overrides
		#region Equality

		bool IEquatable<RelativeIndex>.Equals( RelativeIndex other )
		{
			// other must not be null; a null argument throws NullReferenceException.
			return this._index == other._index;
		}


		/// <summary>
		/// Compares the current relative index with another.
		/// </summary>
		public int CompareTo( RelativeIndex obj ) 
		{
			// Null compares as greater than any instance, so non-null indexes sort before null.
			if ( obj == null )
				return -1;
            
			return _index.CompareTo( obj._index );
		}

	    #endregion
		#endregion
	}
}
