using System;

using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel
{
	// Behaves pretty much like a WorksheetRegionAddress except it's mutable.
	internal class MutableWorksheetRegionAddress
	{
		#region Private Variables

		private short _firstColumnIndex;
		private int _firstRowIndex;
		private short _lastColumnIndex;
		private int _lastRowIndex;

		#endregion // Private Variables


		#region Constructor

		internal MutableWorksheetRegionAddress( )
		{
			// Starting cleared makes the first Union take its bounds as given instead of growing
			// from cell A1.
			this.Clear( );
		}

		#endregion // Constructor


		#region Properties

		internal short FirstColumnIndex
		{
			get
			{
				return _firstColumnIndex;
			}
		}

		internal int FirstRowIndex
		{
			get
			{
				return _firstRowIndex;
			}
		}

		internal bool IsEmpty
		{
			get
			{
				// Emptiness is judged by the first column alone, because Clear sets all four
				// bounds to -1 together and every Union sets them together, so a negative first
				// column means nothing has been added yet.
				return _firstColumnIndex < 0;
			}
		}

		/// <summary>
		/// Indicates whether this is a single cell.
		/// </summary>
		public bool IsSingleCell
		{
			get
			{
				// An empty region also counts as a single cell, since all four bounds are -1.
				return _firstColumnIndex == _lastColumnIndex 
					&& _firstRowIndex == _lastRowIndex;
			}
		}

		internal short LastColumnIndex
		{
			get
			{
				return _lastColumnIndex;
			}
		}

		internal int LastRowIndex
		{
			get
			{
				return _lastRowIndex;
			}
		}

		#endregion // Properties


		#region Methods

		internal void Clear( )
		{
			// All bounds go to -1 together, which is the empty state that IsEmpty checks.
			_firstColumnIndex =
				_lastColumnIndex = -1;
			_firstRowIndex =
				_lastRowIndex = -1;
		}

		internal WorksheetRegionAddress ToRegionAddress( )
		{
			// An empty region has no bounds to convert, so the invalid reference stands in for it.
			if ( this.IsEmpty )
				return WorksheetRegionAddress.InvalidReference;

			return new WorksheetRegionAddress( 
				_firstRowIndex, _lastRowIndex,
				_firstColumnIndex, _lastColumnIndex );
		}

		#region ToString

		/// <summary>
		/// Returns the string representation of this region reference.
		/// </summary>
		/// <returns>A string that represents this region reference.</returns>
		public override string ToString( )
		{
			// A1 with relative references gives plain text like "A1:C5" with no dollar signs.
			return ToString( CellReferenceMode.A1, true );
		}

		#region ToString( mode, isRelative )
		
		internal string ToString( CellReferenceMode mode, bool isRelative )
		{
			string firstCellString = CellAddress.GetCellReferenceString( 
				this.FirstRowIndex, 
				this.FirstColumnIndex, 
				WorkbookFormat.Excel2007, 
				isRelative, isRelative, -1, -1, false, mode );

			// A single cell prints as one reference, e.g. "B3" rather than "B3:B3".
			if ( this.IsSingleCell )
				return firstCellString;

			return string.Format(
				"{0}{1}{2}",
				firstCellString,
				':',
				CellAddress.GetCellReferenceString(
				this.LastRowIndex,
				this.LastColumnIndex,
				WorkbookFormat.Excel2007,
				isRelative, isRelative, -1, -1, false, mode ) );
		}

		#endregion // ToString( mode, isRelative )

		#endregion // ToString

		#region Union

		internal void Union( int row, short column )
		{
			if ( this.IsEmpty )
			{
				this._firstRowIndex = this._lastRowIndex = row;
				this._firstColumnIndex = this._lastColumnIndex = column;
				return;
			}

			// The else-if is sound because first never exceeds last once set: a row below the
			// first cannot also lie past the last.
			if ( row < this._firstRowIndex )
				this._firstRowIndex = row;
			else if ( row > this._lastRowIndex  )
				this._lastRowIndex = row;

			if ( column < this._firstColumnIndex )
				this._firstColumnIndex = column;
			else if ( column > this._lastColumnIndex  )
				this._lastColumnIndex = column;
		}

		/// <summary>
		/// Expands the bounds of the current address to include the specified address. This has no effect if the specified reference is inside the current region.
		/// </summary>
		/// <param name="cellAddress">The cell address to include.</param>
		internal void Union( WorksheetCellAddress cellAddress )
		{
			this.Union( cellAddress.RowIndex, cellAddress.ColumnIndex );
		}

		/// <summary>
		/// Expands the bounds of the current address to include the bounds of the specified region. This has no effect if the specified reference is inside the current region.
		/// </summary>
		/// <param name="regionAddress">The region address to include.</param>
		internal void Union( WorksheetRegionAddress regionAddress )
		{
			// The empty case copies the region outright; taking Min with the -1 sentinels would
			// keep -1 as the first row and column.
			if ( this.IsEmpty )
			{
				_firstColumnIndex = regionAddress.FirstColumnIndex;
				_firstRowIndex = regionAddress.FirstRowIndex;

				_lastColumnIndex = regionAddress.LastColumnIndex;
				_lastRowIndex = regionAddress.LastRowIndex;
			}
			else
			{
				_firstColumnIndex = Math.Min( _firstColumnIndex, regionAddress.FirstColumnIndex );
				_firstRowIndex = Math.Min( _firstRowIndex, regionAddress.FirstRowIndex );

				_lastColumnIndex = Math.Max( _lastColumnIndex, regionAddress.LastColumnIndex );
				_lastRowIndex = Math.Max( _lastRowIndex, regionAddress.LastRowIndex );
			}
		}
		#endregion // Union
	
		#endregion // Methods
	}
}
