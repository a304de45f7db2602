using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class RowsCollection
	{
		#region Enumeration

		/// <summary>
		/// Enumerates the rows in their shown order (made from the list first when they are dirty).
		/// </summary>
		public new RowEnumerator GetEnumerator( )
		{
			this.EnsureNotDirty( );
			return new RowEnumerator( this );
		}

		/// <summary>
		/// The rows that have been made, in their shown order.
		/// </summary>
		internal IEnumerable NonNullItems
		{
			get { return this.SparseArray.NonNullItems; }
		}

		/// <summary>
		/// The data rows of the collection, those under its group-by rows included, in their
		/// shown order.
		/// </summary>
		internal UltraGridRow[] GetAllNonGroupByRows( )
		{
			List<UltraGridRow> list = new List<UltraGridRow>( );

			foreach ( UltraGridRow row in this )
			{
				UltraGridGroupByRow groupByRow = row as UltraGridGroupByRow;
				if ( null != groupByRow )
					list.AddRange( groupByRow.Rows.GetAllNonGroupByRows( ) );
				else
					list.Add( row );
			}

			return list.ToArray( );
		}

		/// <summary>
		/// Enumerates the rows of the given types (data rows, group-by rows) of the bands from
		/// lowestBand to highestBand (its descendant) under these rows and their expanded or
		/// collapsed descendants, in their shown order; a null band leaves that end open.
		/// </summary>
		public IEnumerable GetRowEnumerator( GridRowType rowTypes, UltraGridBand lowestBand, UltraGridBand highestBand )
		{
			return this.GetRowsOfTypes( rowTypes, lowestBand, highestBand );
		}

		private IEnumerable<UltraGridRow> GetRowsOfTypes( GridRowType rowTypes, UltraGridBand lowestBand, UltraGridBand highestBand )
		{
			foreach ( UltraGridRow row in this )
			{
				UltraGridBand band = row.BandInternal;
				bool inBands = ( null == lowestBand || band.IsTrivialDescendantOf( lowestBand ) )
					&& ( null == highestBand || highestBand.IsTrivialDescendantOf( band ) );

				UltraGridGroupByRow groupByRow = row as UltraGridGroupByRow;
				if ( null != groupByRow )
				{
					if ( inBands && 0 != ( GridRowType.GroupByRow & rowTypes ) )
						yield return row;

					foreach ( UltraGridRow childRow in groupByRow.Rows.GetRowsOfTypes( rowTypes, lowestBand, highestBand ) )
						yield return childRow;

					continue;
				}

				if ( inBands && 0 != ( GridRowType.DataRow & rowTypes ) && row.IsDataRow )
					yield return row;

				ChildBandsCollection childBands = row.ChildBands;
				for ( int i = 0; null != childBands && i < childBands.Count; i++ )
				{
					UltraGridChildBand childBand = childBands[ i ];
					if ( null != highestBand && ! highestBand.IsTrivialDescendantOf( childBand.Band ) )
						continue;

					foreach ( UltraGridRow childRow in childBand.Rows.GetRowsOfTypes( rowTypes, lowestBand, highestBand ) )
						yield return childRow;
				}
			}
		}

		#endregion // Enumeration

		#region Expansion

		/// <summary>
		/// Expands the rows; with recursive, the rows under them too.
		/// </summary>
		public void ExpandAll( bool recursive )
		{
			foreach ( UltraGridRow row in this )
			{
				row.Expanded = true;

				if ( ! recursive )
					continue;

				UltraGridGroupByRow groupByRow = row as UltraGridGroupByRow;
				if ( null != groupByRow )
				{
					groupByRow.Rows.ExpandAll( true );
				}
				else if ( null != row.ChildBands )
				{
					for ( int i = 0; i < row.ChildBands.Count; i++ )
						row.ChildBands[ i ].Rows.ExpandAll( true );
				}
			}
		}

		#endregion // Expansion

		#region Visible rows

		/// <summary>
		/// The number of rows shown, the visible special rows counted only with includeSpecialRows.
		/// </summary>
		internal int GetVisibleRowCount( bool includeSpecialRows )
		{
			this.EnsureNotDirty( );
			return includeSpecialRows ? this.VisibleRowCount : this.SparseArray.VisibleCount;
		}

		/// <summary>
		/// The row shown at the visible index, the visible special rows counted only with
		/// includeSpecialRows.
		/// </summary>
		internal UltraGridRow GetRowAtVisibleIndex( int visibleIndex, bool includeSpecialRows )
		{
			if ( includeSpecialRows )
				return this.GetRowAtVisibleIndex( visibleIndex );

			return visibleIndex < 0 ? null : this.SparseArray.GetItemAtVisibleIndex( visibleIndex );
		}

		/// <summary>
		/// Whether the rows are shown as cards: the data rows of a band in card view.
		/// </summary>
		internal bool IsCardRows
		{
			get { return null != this.band && this.band.CardView && ! this.IsGroupByRows; }
		}

		/// <summary>
		/// Whether the rows can be on screen: every row they stand under is expanded.
		/// </summary>
		internal bool IsPotentiallyVisibleOnScreen
		{
			get { return null == this.parentRow || ( this.parentRow.Expanded && this.parentRow.AllAncestorsExpanded ); }
		}

		/// <summary>
		/// Whether the rows are these rows or rows that stand under them.
		/// </summary>
		internal bool IsTrivialDescendantOf( RowsCollection rows )
		{
			return this == rows || ( null != this.parentRow && this.parentRow.IsDescendantOf( rows ) );
		}

		#endregion // Visible rows
	}
}
