using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class RowsCollection
	{
		#region Merged cells

		private MergedCellsCollection mergedCells;

		/// <summary>
		/// The merged cells found among the rows, kept until a change of the rows breaks them.
		/// </summary>
		internal MergedCellsCollection MergedCells
		{
			get
			{
				if ( null == this.mergedCells )
					this.mergedCells = new MergedCellsCollection( this );

				return this.mergedCells;
			}
		}

		/// <summary>
		/// Forgets the merged cells, so they are found again from the rows.
		/// </summary>
		internal void ClearMergedCellCache( )
		{
			if ( null != this.mergedCells )
				this.mergedCells.Clear( );
		}

		/// <summary>
		/// A change of the row (its value, expansion, visibility, selection, or its insertion or
		/// deletion) may break or join the merged cells over it: they are found again and drawn
		/// anew.
		/// </summary>
		internal void MergedCell_RowStateChanged( UltraGridRow row, MergedCell.State state )
		{
			this.OnMergedCellsChanged( );
		}

		/// <summary>
		/// A change of the row's cell of the column may break or join the merged cells over it.
		/// </summary>
		internal void MergedCell_CellStateChanged( UltraGridRow row, UltraGridColumn column, MergedCell.State state )
		{
			this.OnMergedCellsChanged( );
		}

		/// <summary>
		/// A change of the cell may break or join the merged cells over it.
		/// </summary>
		internal void MergedCell_CellStateChanged( UltraGridCell cell, MergedCell.State state )
		{
			if ( null != cell )
				this.MergedCell_CellStateChanged( cell.Row, cell.Column, state );
		}

		private void OnMergedCellsChanged( )
		{
			if ( null == this.mergedCells || 0 == this.mergedCells.Count )
				return;

			this.ClearMergedCellCache( );

			UltraGridBand band = this.Band;
			if ( null != band )
				band.BumpMergedCellVersion( );
		}

		#endregion // Merged cells
	}
}
