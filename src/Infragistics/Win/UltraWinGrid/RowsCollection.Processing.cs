using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class RowsCollection
	{
		#region Processing

		private AccessibleObject rowsAccessibleObject;

		/// <summary>
		/// The accessible object of the rows.
		/// </summary>
		internal AccessibleObject RowsAccessibleObject
		{
			get
			{
				if ( null == this.rowsAccessibleObject )
				{
					UltraGridLayout layout = this.Layout;
					if ( null != layout && null != layout.Grid )
						this.rowsAccessibleObject = layout.Grid.CreateAccessibilityInstance( this );
				}

				return this.rowsAccessibleObject;
			}
		}

		/// <summary>
		/// Whether a row may still be added: the rows are fewer than the band's MaxRows.
		/// </summary>
		internal bool ContainsLessThanMaxRows
		{
			get { return null == this.band || this.Count < this.band.MaxRows; }
		}

		/// <summary>
		/// The row shown after the row among these rows (special rows only when includeRowTypes
		/// says so), null after the last.
		/// </summary>
		internal UltraGridRow GetNextVisibleRow( UltraGridRow row, IncludeRowTypes includeRowTypes )
		{
			bool includeSpecialRows = IncludeRowTypes.SpecialRows == includeRowTypes;
			int visibleIndex = this.GetVisibleIndex( row, includeSpecialRows );
			return visibleIndex < 0 ? null : this.GetRowAtVisibleIndex( visibleIndex + 1, includeSpecialRows );
		}

		/// <summary>
		/// Moves the row to the index among the rows in their shown order. A move that does not
		/// follow the sort order leaves the rows to be sorted again.
		/// </summary>
		internal void Move( UltraGridRow row, int newIndex, bool keepsSortOrder )
		{
			ScrollCountManagerSparseArray sparseArray = this.SparseArray;
			int oldIndex = sparseArray.IndexOf( row );
			if ( oldIndex < 0 || oldIndex == newIndex )
				return;

			sparseArray.RemoveAt( oldIndex );
			sparseArray.Insert( Math.Max( 0, Math.Min( newIndex, sparseArray.Count ) ), row );
			sparseArray.DirtyScrollCount( );

			if ( ! keepsSortOrder && null != this.band && this.band.HasSortedColumns )
				this.hasMovedRows = true;

			this.ClearMergedCellCache( );
		}

		/// <summary>
		/// Raises the grid's InitializeRowsCollection event for the rows.
		/// </summary>
		internal void FireInitializeRowsCollection( )
		{
			UltraGridLayout layout = this.Layout;
			UltraGridBase grid = null != layout ? layout.Grid : null;
			if ( null != grid )
				grid.FireCommonEvent( CommonEventIds.InitializeRowsCollection, new InitializeRowsCollectionEventArgs( this ) );
		}

		/// <summary>
		/// Sorts and filters the rows of the band (all bands for null) under these rows now, those
		/// under collapsed rows too for Synchronous, only the expanded ones for SynchronousExpanded;
		/// Lazy leaves them to be processed when next used.
		/// </summary>
		internal void EnsureSortedAndFilteredHelper( ProcessMode processMode, UltraGridBand band )
		{
			if ( ProcessMode.Lazy == processMode )
				return;

			if ( null == band || band == this.band )
			{
				this.EnsureNotDirty( );
				this.EnsureSortOrder( );
				this.EnsureFiltersEvaluated( );
			}

			foreach ( UltraGridRow row in this.NonNullItems )
			{
				if ( ProcessMode.SynchronousExpanded == processMode && ! row.Expanded )
					continue;

				UltraGridGroupByRow groupByRow = row as UltraGridGroupByRow;
				if ( null != groupByRow )
				{
					groupByRow.Rows.EnsureSortedAndFilteredHelper( processMode, band );
					continue;
				}

				ChildBandsCollection childBands = row.childBands;
				for ( int i = 0; null != childBands && i < childBands.Count; i++ )
				{
					UltraGridChildBand childBand = childBands[ i ];
					if ( childBand.HaveRowsBeenInitialized && ( null == band || band.IsTrivialDescendantOf( childBand.Band ) ) )
						childBand.Rows.EnsureSortedAndFilteredHelper( processMode, band );
				}
			}
		}

		/// <summary>
		/// Raises InitializeRow again for the rows made so far (and those under them with
		/// recursive), or redraws them, as the action says.
		/// </summary>
		public void Refresh( RefreshRow action, bool recursive )
		{
			foreach ( UltraGridRow row in this.NonNullItems )
			{
				if ( RefreshRow.FireInitializeRow == action )
					row.FireInitializeRow( );

				if ( ! recursive )
					continue;

				UltraGridGroupByRow groupByRow = row as UltraGridGroupByRow;
				if ( null != groupByRow )
				{
					groupByRow.Rows.Refresh( action, true );
					continue;
				}

				ChildBandsCollection childBands = row.childBands;
				for ( int i = 0; null != childBands && i < childBands.Count; i++ )
				{
					if ( childBands[ i ].HaveRowsBeenInitialized )
						childBands[ i ].Rows.Refresh( action, true );
				}
			}

			UltraGridLayout layout = this.Layout;
			if ( null != layout )
				layout.DirtyGridElement( );
		}

		#endregion // Processing
	}
}
