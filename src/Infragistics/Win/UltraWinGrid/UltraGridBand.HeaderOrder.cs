using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		#region Fields

		// The header that took the last single pixel when FitColumnsToWidth spread the remainder
		// of a width change; the next fit starts after it, so the same headers do not always grow.
		private int autoFit_ColumnLastAdjustmentFullyAppliedToIndex = -1;

		#endregion // Fields

		#region Sync positions

		/// <summary>
		/// The column's sync position: the sync positions the headers before it take in its
		/// scroll region, plus its own place within its header. -1 when the column is not shown.
		/// </summary>
		internal int GetSyncPosition( UltraGridColumn column )
		{
			if ( null == column )
				return -1;

			ColScrollRegion exclusiveRegion = column.Header.ExclusiveColScrollRegion;
			HeadersCollection headers = this.OrderedHeaders;
			int position = 0;

			for ( int i = 0; i < headers.Count; i++ )
			{
				HeaderBase header = headers[i];

				int relativePosition = header.GetRelativeColSyncPosition( column );
				if ( relativePosition >= 0 )
					return position + relativePosition;

				position += header.GetTotalColSyncPositions( exclusiveRegion );
			}

			return -1;
		}

		/// <summary>
		/// The column of the level that sits at the sync position in the scroll region, null for none.
		/// </summary>
		internal UltraGridColumn GetColAtSyncPosition( int syncPosition, int level, ColScrollRegion exclusiveRegion )
		{
			if ( syncPosition < 0 )
				return null;

			HeadersCollection headers = this.OrderedHeaders;
			int position = 0;

			for ( int i = 0; i < headers.Count; i++ )
			{
				HeaderBase header = headers[i];
				int totalPositions = header.GetTotalColSyncPositions( exclusiveRegion );

				if ( syncPosition < position + totalPositions )
					return header.GetColAtRelativeSyncPosition( syncPosition - position, level, totalPositions, exclusiveRegion );

				position += totalPositions;
			}

			return null;
		}

		#endregion // Sync positions

		#region GetColumnAtOverallPosition

		/// <summary>
		/// The column whose header stands at the position among all the band's column headers;
		/// null for none.
		/// </summary>
		internal UltraGridColumn GetColumnAtOverallPosition( int position )
		{
			if ( null == this.columns )
				return null;

			for ( int i = 0; i < this.columns.Count; i++ )
			{
				UltraGridColumn column = this.columns[i];
				if ( column.Header.VisiblePositionWithinBand == position )
					return column;
			}

			return null;
		}

		#endregion // GetColumnAtOverallPosition

		#region SetOrderedCols / SetOrderedGroups

		/// <summary>
		/// Takes the order of the dropped column headers: each header's visible position becomes
		/// its index in the list, the levels of the moved columns and the fixed states of the moved
		/// headers come from their clones, and the metrics are calculated again.
		/// </summary>
		internal void SetOrderedCols( List<HeaderBase> orderedCols, HeaderBase[] movedHeaders )
		{
			if ( null == orderedCols )
				return;

			for ( int i = 0; i < orderedCols.Count; i++ )
				orderedCols[i].InternalSetVisiblePosValue( i );

			if ( null != movedHeaders )
			{
				for ( int i = 0; i < movedHeaders.Length; i++ )
				{
					UltraGridColumn clone = movedHeaders[i].Column;
					UltraGridColumn column = null != clone ? clone.ClonedFromColumn : null;

					if ( null != column && column.Level != clone.Level )
						column.InternalSetLevel( clone.Level, false );
				}
			}

			this.orderedColumnsDirty = true;

			if ( !this.GroupsDisplayed && null != movedHeaders )
				this.OnHeadersDropped( movedHeaders );

			this.OnHeaderOrderChanged( );
		}

		/// <summary>
		/// Takes the order of the dropped group headers: each header's visible position becomes
		/// its index in the list and the fixed states of the moved groups come from their clones.
		/// </summary>
		internal void SetOrderedGroups( List<HeaderBase> orderedGroups, HeaderBase[] movedHeaders )
		{
			if ( null == orderedGroups )
				return;

			for ( int i = 0; i < orderedGroups.Count; i++ )
				orderedGroups[i].InternalSetVisiblePosValue( i );

			this.orderedGroupsDirty = true;

			if ( this.GroupsDisplayed && null != movedHeaders )
				this.OnHeadersDropped( movedHeaders );

			this.OnHeaderOrderChanged( );
		}

		private void OnHeaderOrderChanged( )
		{
			// Dirtying the row layout's cache dirties the tab order too.
			this.DirtyRowLayoutCachedInfo( );
			this.BumpFixedHeadersVerifyVersion( );

			if ( null == this.layout )
				return;

			this.layout.SynchronizedColListsDirty = true;
			this.layout.BumpCellChildElementsCacheVersion( );

			ColScrollRegionsCollection colScrollRegions = this.layout.GetColScrollRegions( false );
			if ( null != colScrollRegions )
				colScrollRegions.DirtyMetrics( );

			this.layout.DirtyGridElement( );
		}

		#endregion // SetOrderedCols / SetOrderedGroups

		#region FitColumnsToWidth

		/// <summary>
		/// Widens or narrows the band's visible headers so the band is bandWidth wide: each header
		/// takes a share of the difference in proportion to its width, and what rounding leaves
		/// over is spread one pixel a header. A row layout fits its items through their
		/// preferred sizes instead, and a card view has no header widths.
		/// </summary>
		internal void FitColumnsToWidth( int bandWidth )
		{
			if ( this.CardView )
				return;

			if ( this.UseRowLayoutResolved )
			{
				this.FitRowLayoutToWidth( bandWidth );
				return;
			}

			int delta = bandWidth - this.GetExtent( BandOrigin.PreRowArea );
			if ( 0 == delta )
				return;

			HeadersCollection orderedHeaders = this.OrderedHeaders;
			List<HeaderBase> headers = new List<HeaderBase>( orderedHeaders.Count );
			long totalExtent = 0;

			for ( int i = 0; i < orderedHeaders.Count; i++ )
			{
				HeaderBase header = orderedHeaders[i];
				if ( header.Hidden || header.Extent <= 0 || null != header.ExclusiveColScrollRegion )
					continue;

				headers.Add( header );
				totalExtent += header.Extent;
			}

			if ( 0 == headers.Count || totalExtent <= 0 )
				return;

			int[] newExtents = new int[ headers.Count ];
			int applied = 0;

			for ( int i = 0; i < headers.Count; i++ )
			{
				int share = (int)( delta * (long)headers[i].Extent / totalExtent );
				newExtents[i] = headers[i].Extent + share;
				applied += share;
			}

			int remainder = delta - applied;
			int step = remainder < 0 ? -1 : 1;
			int index = this.autoFit_ColumnLastAdjustmentFullyAppliedToIndex;

			for ( int i = Math.Abs( remainder ); i > 0; i-- )
			{
				index = ( index + 1 ) % headers.Count;
				newExtents[index] += step;
				this.autoFit_ColumnLastAdjustmentFullyAppliedToIndex = index;
			}

			for ( int i = 0; i < headers.Count; i++ )
			{
				if ( newExtents[i] != headers[i].Extent )
					headers[i].InternalSetWidth( Math.Max( 1, newExtents[i] ), true );
			}
		}

		/// <summary>
		/// Lays the cell layout (and the header layout when the headers have their own area) out
		/// in the width the band's items get of bandWidth, and makes the widths the items take
		/// there their preferred widths.
		/// </summary>
		private void FitRowLayoutToWidth( int bandWidth )
		{
			this.VerifyRowLayoutCache( );

			GridBagLayoutManager rowManager = this.gridBagRowLayoutManager;
			if ( null == rowManager )
				return;

			// What the area keeps beside its items: the row selectors and the row borders.
			int areaInset = this.GetLayoutAreaWidth( 1 ) - 1;
			int itemsWidth = bandWidth - this.PreRowAreaExtent - areaInset;

			if ( itemsWidth <= 0 || itemsWidth == Math.Max( this.preferredRowLayoutSize.Width, this.preferredHeaderLayoutSize.Width ) )
				return;

			LayoutContainerCalcSize calcSize = new LayoutContainerCalcSize( );

			calcSize.Initialize( new Size( itemsWidth, this.preferredRowLayoutSize.Height ) );
			this.SetAutoFitColumnsPreferredSizeOverrides( rowManager, rowManager.GetLayoutItemDimensions( calcSize, null ), null, true, false, true );

			GridBagLayoutManager headerManager = this.gridBagHeaderLayoutManager;
			if ( this.AreColumnHeadersInSeparateLayoutArea && null != headerManager )
			{
				calcSize.Initialize( new Size( itemsWidth, this.preferredHeaderLayoutSize.Height ) );
				this.SetAutoFitColumnsPreferredSizeOverrides( headerManager, headerManager.GetLayoutItemDimensions( calcSize, null ), null, true, false, true );
			}

			this.DirtyRowLayoutCachedInfo( );
		}

		/// <summary>
		/// The next fit spreads its remainder from the first header again.
		/// </summary>
		internal void ResetAutoFit_ColumnLastAdjustmentFullyAppliedToIndex( )
		{
			this.autoFit_ColumnLastAdjustmentFullyAppliedToIndex = -1;
		}

		#endregion // FitColumnsToWidth

		#region SetSortedColumn

		/// <summary>
		/// Sorts by the column in the direction of the sort indicator, as a click on its header
		/// does: with combinableSort the column joins the columns already sorted by, else it
		/// replaces them (the group-by columns stay).
		/// </summary>
		internal void SetSortedColumn( UltraGridColumn column, SortIndicator sortIndicator, bool combinableSort )
		{
			this.SortedColumns.SetSortedColumn( column, sortIndicator, column.IsGroupByColumn, !combinableSort, true );
		}

		/// <summary>
		/// Sorts by the column in the direction of the sort indicator, grouping by it when groupBy
		/// is true, and raises the sort events when fireEvents is true.
		/// </summary>
		internal void SetSortedColumn( UltraGridColumn column, SortIndicator sortIndicator, bool groupBy, bool fireEvents )
		{
			this.SortedColumns.SetSortedColumn( column, sortIndicator, groupBy, false, fireEvents );
		}

		/// <summary>
		/// The sorted columns when they have been created, else null: reading it creates nothing.
		/// </summary>
		internal SortedColumnsCollection InternalSortedColumns
		{
			get { return this.sortedColumns; }
		}

		#endregion // SetSortedColumn
	}
}
