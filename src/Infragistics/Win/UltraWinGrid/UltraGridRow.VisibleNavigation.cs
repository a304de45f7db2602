using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridRow
	{
		#region Visible navigation

		/// <summary>
		/// The row shown after the row (special rows included), null after the last.
		/// </summary>
		internal UltraGridRow GetNextVisibleRow( )
		{
			return this.GetNextVisibleRow( true );
		}

		/// <summary>
		/// The row shown after the row: its first visible child when it is expanded, else the
		/// next visible sibling of the row or of the nearest row above it that has one.
		/// </summary>
		internal UltraGridRow GetNextVisibleRow( bool includeSpecialRows )
		{
			UltraGridRow child = this.GetFirstLastVisibleChild( true, includeSpecialRows );
			if ( null != child )
				return child;

			for ( UltraGridRow row = this; null != row; row = row.ParentRow )
			{
				UltraGridRow sibling = row.GetNextPrevVisibleSibling( true, includeSpecialRows );
				if ( null != sibling )
					return sibling;
			}

			return null;
		}

		/// <summary>
		/// The row shown before the row (special rows included), null before the first.
		/// </summary>
		internal UltraGridRow GetPrevVisibleRow( )
		{
			return this.GetPrevVisibleRow( true );
		}

		/// <summary>
		/// The row shown before the row: the last row shown under the previous visible sibling,
		/// or the parent row when the row is the first of its siblings.
		/// </summary>
		internal UltraGridRow GetPrevVisibleRow( bool includeSpecialRows )
		{
			UltraGridRow row = this.GetNextPrevVisibleSibling( false, includeSpecialRows );
			if ( null == row )
				return this.ParentRow;

			for ( UltraGridRow child = row.GetFirstLastVisibleChild( false, includeSpecialRows ); null != child;
				child = row.GetFirstLastVisibleChild( false, includeSpecialRows ) )
				row = child;

			return row;
		}

		/// <summary>
		/// The first or last visible row under the row when it is expanded: of its rows for a
		/// group-by row, of its child bands that are not hidden otherwise.
		/// </summary>
		private UltraGridRow GetFirstLastVisibleChild( bool first, bool includeSpecialRows )
		{
			if ( ! this.Expanded )
				return null;

			UltraGridGroupByRow groupByRow = this as UltraGridGroupByRow;
			if ( null != groupByRow )
			{
				RowsCollection rows = groupByRow.Rows;
				if ( null == rows )
					return null;

				return first ? rows.GetFirstVisibleRow( includeSpecialRows ) : rows.GetLastVisibleRow( includeSpecialRows );
			}

			ChildBandsCollection childBands = this.ChildBands;
			if ( null == childBands )
				return null;

			for ( int i = 0; i < childBands.Count; i++ )
			{
				UltraGridChildBand childBand = childBands[ first ? i : childBands.Count - 1 - i ];
				if ( childBand.Band.HiddenResolved )
					continue;

				UltraGridRow row = first ? childBand.Rows.GetFirstVisibleRow( includeSpecialRows ) : childBand.Rows.GetLastVisibleRow( includeSpecialRows );
				if ( null != row )
					return row;
			}

			return null;
		}

		/// <summary>
		/// The visible row next to (or before) the row among its siblings, those of the parent
		/// row's other child bands included.
		/// </summary>
		private UltraGridRow GetNextPrevVisibleSibling( bool next, bool includeSpecialRows )
		{
			RowsCollection rows = this.ParentCollection;
			if ( null == rows )
				return null;

			int visibleIndex = rows.GetVisibleIndex( this, includeSpecialRows );
			if ( visibleIndex >= 0 )
			{
				UltraGridRow sibling = rows.GetRowAtVisibleIndex( visibleIndex + ( next ? 1 : -1 ), includeSpecialRows );
				if ( null != sibling )
					return sibling;
			}

			UltraGridRow parentRow = this.ParentRow;
			if ( null == parentRow || parentRow is UltraGridGroupByRow || null == parentRow.ChildBands )
				return null;

			ChildBandsCollection childBands = parentRow.ChildBands;
			UltraGridChildBand childBand = this.ParentChildBand;
			while ( null != ( childBand = next ? childBands.GetNextChildBand( childBand, false ) : childBands.GetPreviousChildBand( childBand, false ) ) )
			{
				if ( childBand.Band.HiddenResolved )
					continue;

				UltraGridRow sibling = next ? childBand.Rows.GetFirstVisibleRow( includeSpecialRows ) : childBand.Rows.GetLastVisibleRow( includeSpecialRows );
				if ( null != sibling )
					return sibling;
			}

			return null;
		}

		/// <summary>
		/// The visible row after the row among its siblings (across the parent's child bands with
		/// spanBands); after the last, with spanParents, the first such row under a later parent.
		/// </summary>
		internal UltraGridRow GetNextVisibleRelative( bool spanBands, bool spanParents, bool excludeCardBands )
		{
			return this.GetNextPrevVisibleRelative( true, spanBands, spanParents, excludeCardBands );
		}

		/// <summary>
		/// The visible row before the row among its siblings (across the parent's child bands with
		/// spanBands); before the first, with spanParents, the last such row under an earlier parent.
		/// </summary>
		internal UltraGridRow GetPrevVisibleRelative( bool spanBands, bool spanParents, bool excludeCardBands )
		{
			return this.GetNextPrevVisibleRelative( false, spanBands, spanParents, excludeCardBands );
		}

		private UltraGridRow GetNextPrevVisibleRelative( bool next, bool spanBands, bool spanParents, bool excludeCardBands )
		{
			UltraGridRow row = spanBands
				? this.GetSibling( next ? SiblingRow.Next : SiblingRow.Previous, true, excludeCardBands, IncludeRowTypes.SpecialRows )
				: this.ParentCollection.GetRowAtVisibleIndexOffset( this, next ? 1 : -1 );

			if ( row == this )
				row = null;

			if ( null == row && spanParents )
				row = this.GetVisibleCrossParentSibling( ! next, spanBands );

			return row;
		}

		/// <summary>
		/// The nearest visible row before (or after) the row that sits under another parent row at
		/// the row's level: of the row's band, or of any child band of the same parent band with
		/// spanBands.
		/// </summary>
		internal UltraGridRow GetVisibleCrossParentSibling( bool previous, bool spanBands )
		{
			UltraGridBand band = this.BandInternal;

			for ( UltraGridRow row = previous ? this.GetPrevVisibleRow( ) : this.GetNextVisibleRow( ); null != row;
				row = previous ? row.GetPrevVisibleRow( ) : row.GetNextVisibleRow( ) )
			{
				if ( row.ParentCollection == this.ParentCollection || row.IsGroupByRow != this.IsGroupByRow )
					continue;

				UltraGridBand rowBand = row.BandInternal;
				if ( spanBands ? rowBand.ParentBand == band.ParentBand : rowBand == band )
				{
					if ( ! this.IsGroupByRow || row.ParentCollection.GroupByColumn == this.ParentCollection.GroupByColumn )
						return row;
				}
			}

			return null;
		}

		#endregion // Visible navigation
	}
}
