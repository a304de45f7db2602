using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The merged cells of a rows collection.
	/// </summary>
	internal class MergedCellsCollection
	{
		private RowsCollection rows;
		private List<MergedCell> mergedCells = new List<MergedCell>( );

		// Where the last merged cell drawn found its first cell element among the row's cell elements, to start the
		// next search there.
		internal int likelyCellElementIndex;

		internal MergedCellsCollection( RowsCollection rows )
		{
			this.rows = rows;
		}

		/// <summary>
		/// The rows collection the merged cells are of.
		/// </summary>
		internal RowsCollection Rows
		{
			get { return this.rows; }
		}

		/// <summary>
		/// The number of merged cells.
		/// </summary>
		internal int Count
		{
			get { return this.mergedCells.Count; }
		}

		/// <summary>
		/// Adds the merged cell of the column from the first row to the last.
		/// </summary>
		internal MergedCell Add( UltraGridColumn column, UltraGridRow startRow, UltraGridRow endRow )
		{
			MergedCell mergedCell = new MergedCell( this, column, startRow, endRow );
			this.mergedCells.Add( mergedCell );
			return mergedCell;
		}

		/// <summary>
		/// The merged cell of the column that holds the row, null when the row's cell is not merged.
		/// </summary>
		internal MergedCell GetMergedCell( UltraGridColumn column, UltraGridRow row )
		{
			int rowIndex = this.rows.IndexOf( row );

			foreach ( MergedCell mergedCell in this.mergedCells )
			{
				if ( column != mergedCell.Column )
					continue;

				int start = this.rows.IndexOf( mergedCell.StartRow );
				int end = this.rows.IndexOf( mergedCell.EndRow );
				if ( rowIndex >= start && rowIndex <= end )
					return mergedCell;
			}

			return null;
		}

		/// <summary>
		/// Forgets all merged cells, so they are found again.
		/// </summary>
		internal void Clear( )
		{
			this.mergedCells.Clear( );
			this.likelyCellElementIndex = 0;
		}
	}
}
