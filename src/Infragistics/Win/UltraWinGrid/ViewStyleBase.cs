using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// How a layout shows its bands (one band, several bands one under another, several bands side by side, grouped
	/// rows): which headers a column scroll region shows, where each band starts, and which rows a row scroll region
	/// shows from its first row down, each placed after the one before it.
	/// </summary>
	internal abstract class ViewStyleBase
	{
		private UltraGridLayout layout;
		private Dictionary<UltraGridBand, int> totalHeaderHeightCache;
		private bool fixedHeaderHeightCachingEnabled;

		// The last visible row of the row list being built that was given the band's headers.
		protected VisibleRow lastVisibleRowHadHeaders;

		protected ViewStyleBase( UltraGridLayout layout )
		{
			this.layout = layout;
		}

		/// <summary>
		/// The layout shown.
		/// </summary>
		internal UltraGridLayout Layout
		{
			get { return this.layout; }
		}

		#region Kind of view

		/// <summary>Whether the child bands are shown, each below or beside its parent rows.</summary>
		internal virtual bool IsMultiBandDisplay
		{
			get { return false; }
		}

		/// <summary>Whether child rows are shown beside their parent row, on a tier of their own.</summary>
		internal virtual bool HasMultiRowTiers
		{
			get { return false; }
		}

		/// <summary>Whether the rows are grouped under group-by rows with their group-by box.</summary>
		internal virtual bool IsOutlookGroupBy
		{
			get { return false; }
		}

		/// <summary>Whether rows can be fixed at the top or bottom of a region.</summary>
		internal virtual bool SupportsFixedRows
		{
			get { return true; }
		}

		/// <summary>Whether the rows can be grouped under group-by rows.</summary>
		internal virtual bool SupportsGroupByRows
		{
			get { return false; }
		}

		/// <summary>Whether a parent row's child bands can be collapsed.</summary>
		internal bool CanCollapseChildBands( )
		{
			return this.IsMultiBandDisplay || this.SupportsGroupByRows;
		}

		/// <summary>Whether the filter row and the other special rows are shown in this view.</summary>
		internal bool ShouldApplySpecialRowFiltersCode( )
		{
			return !this.HasMultiRowTiers;
		}

		/// <summary>Whether the band's headers stay at the top of the region while its rows scroll.</summary>
		internal bool BandHasFixedHeaders( UltraGridBand band )
		{
			return HeaderPlacement.FixedOnTop == band.HeaderPlacementResolved;
		}

		#endregion // Kind of view

		#region Header heights

		/// <summary>
		/// Whether the bands' total header heights are cached (while a row list is built).
		/// </summary>
		internal bool FixedHeaderHeightCachingEnabled
		{
			get { return this.fixedHeaderHeightCachingEnabled; }
		}

		/// <summary>
		/// The total header height of each band, while caching is enabled.
		/// </summary>
		internal Dictionary<UltraGridBand, int> TotalHeaderHeightCache
		{
			get
			{
				if ( null == this.totalHeaderHeightCache )
					this.totalHeaderHeightCache = new Dictionary<UltraGridBand, int>( );

				return this.totalHeaderHeightCache;
			}
		}

		/// <summary>
		/// The height of the headers fixed at the top of a region.
		/// </summary>
		internal int GetFixedHeaderHeight( )
		{
			return this.GetFixedHeaderHeight( true );
		}

		/// <summary>
		/// The height of the headers fixed at the top of a region: the first band's headers, when they are fixed.
		/// </summary>
		protected int GetFixedHeaderHeight( bool includeSpacing )
		{
			BandsCollection bands = this.layout.SortedBands;
			if ( bands.Count < 1 )
				return 0;

			UltraGridBand band = bands[0];
			if ( !this.BandHasFixedHeaders( band ) )
				return 0;

			int height = band.TotalHeaderHeight;
			if ( includeSpacing && height > 0 )
				height += this.layout.InterBandSpacing;

			return height;
		}

		#endregion // Header heights

		#region Rows

		/// <summary>
		/// The last row the view shows: the last row of the layout's rows.
		/// </summary>
		internal virtual UltraGridRow LastRow
		{
			get { return this.layout.Rows.GetLastRow( IncludeRowTypes.SpecialRows ); }
		}

		/// <summary>Whether the row is the last row the view shows.</summary>
		internal virtual bool IsLastRow( UltraGridRow row )
		{
			return row == this.LastRow;
		}

		/// <summary>
		/// The last row shown under the row: the last row of its last expanded descendants, else the row itself.
		/// </summary>
		internal UltraGridRow GetLastDescendantRow( UltraGridRow row )
		{
			while ( null != row && row.Expanded && this.ShowsChildRows( row ) )
			{
				UltraGridRow last = row.ChildBands.GetLastRow( false, IncludeRowTypes.SpecialRows );
				if ( null == last )
					break;

				row = last;
			}

			return row;
		}

		/// <summary>
		/// Whether the view shows the row's child rows (its group's rows for a group-by row).
		/// </summary>
		private bool ShowsChildRows( UltraGridRow row )
		{
			if ( row is UltraGridGroupByRow )
				return true;

			return this.IsMultiBandDisplay && null != row.ChildBands && row.HasChildRowsInternal( IncludeRowTypes.SpecialRows );
		}

		/// <summary>
		/// The row shown after the row: its first child row when it is expanded, else its next sibling, else the next
		/// sibling of the nearest ancestor that has one.
		/// </summary>
		private UltraGridRow GetNextRowToShow( UltraGridRow row )
		{
			if ( row.Expanded && this.ShowsChildRows( row ) )
			{
				UltraGridRow child = row.ChildBands.GetFirstRow( false, IncludeRowTypes.SpecialRows );
				if ( null != child )
					return child;
			}

			for ( UltraGridRow current = row; null != current; current = current.ParentRow )
			{
				UltraGridRow next = current.GetSibling( SiblingRow.Next, this.IsMultiBandDisplay, false, IncludeRowTypes.SpecialRows );
				if ( null != next )
					return next;
			}

			return null;
		}

		/// <summary>
		/// The visible row of the row's parent among the rows already placed, null for a top level row.
		/// </summary>
		private static VisibleRow GetParentVisibleRow( ref VisibleRowFetchRowContext context, UltraGridRow row )
		{
			UltraGridRow parentRow = row.ParentRow;
			return null != parentRow ? context.ParentVisibleRowMap[parentRow] as VisibleRow : null;
		}

		/// <summary>
		/// Rebuilds the region's visible rows when they were dirtied since they were last made.
		/// </summary>
		internal void VerifyRowList( RowScrollRegion rowScrollRegion, bool notify )
		{
			if ( rowScrollRegion.VisibleRows.Dirty )
				this.RecreateRowList( rowScrollRegion, notify );
		}

		/// <summary>
		/// True when the row is hidden and so leaves the region's rows; this view style fixes no hidden row in
		/// place, so the row's fixing never changes here.
		/// </summary>
		internal bool VerifyShouldRemoveHiddenRow( RowScrollRegion rowScrollRegion, UltraGridRow row, out bool fixingStateChanged )
		{
			fixingStateChanged = false;
			return null == row || row.HiddenResolved;
		}

		/// <summary>
		/// Rebuilds the region's visible rows: from the region's first row down, each row is placed after the one before
		/// it until the region is filled.
		/// </summary>
		internal void RecreateRowList( RowScrollRegion rowScrollRegion, bool notify )
		{
			VisibleRowsCollection visibleRows = rowScrollRegion.VisibleRows;
			visibleRows.InternalClear( );

			this.lastVisibleRowHadHeaders = null;
			this.TotalHeaderHeightCache.Clear( );
			this.fixedHeaderHeightCachingEnabled = true;

			rowScrollRegion.isInRecreateRowList = true;
			try
			{
				VisibleRowFetchRowContext context = new VisibleRowFetchRowContext( rowScrollRegion );

				for ( UltraGridRow row = rowScrollRegion.FirstRow; null != row; row = this.GetNextRowToShow( row ) )
				{
					if ( row.HiddenResolved )
						continue;

					VisibleRow visibleRow = new VisibleRow( rowScrollRegion );
					visibleRow.Initialize( GetParentVisibleRow( ref context, row ), row );

					this.OrientVisibleRowForward( ref context, visibleRow );

					visibleRows.InternalAdd( visibleRow );
					context.ParentVisibleRowMap[row] = visibleRow;
					context.lastRowInserted = visibleRow;

					if ( visibleRow.GetTop( ) + visibleRow.GetTotalHeight( ) - rowScrollRegion.ScrollOffset >= context.regionHeight )
						break;
				}
			}
			finally
			{
				rowScrollRegion.isInRecreateRowList = false;
				this.fixedHeaderHeightCachingEnabled = false;
			}

			visibleRows.Dirty = false;

			if ( notify )
				OnAfterRowListCreated( rowScrollRegion );
		}

		internal void InternalOrientVisibleRowForward( ref VisibleRowFetchRowContext context, VisibleRow visibleRow )
		{
			this.OrientVisibleRowForward( ref context, visibleRow );
		}

		/// <summary>
		/// Places a visible row added after the rows already placed: its top, tier, headers and spacing.
		/// </summary>
		protected abstract void OrientVisibleRowForward( ref VisibleRowFetchRowContext context, VisibleRow visibleRow );

		/// <summary>
		/// Places a visible row added before the rows already placed.
		/// </summary>
		protected abstract void OrientVisibleRowBackward( ref VisibleRowFetchRowContext context, VisibleRow visibleRow );

		/// <summary>
		/// Places a visible row below the rows already placed, one row under another: a row of another band, or of
		/// another parent row when the band repeats its headers, gets the band's headers.
		/// </summary>
		protected void OrientVerticalForward( ref VisibleRowFetchRowContext context, VisibleRow visibleRow )
		{
			VisibleRow last = context.lastRowInserted;

			if ( null == last )
			{
				visibleRow.Tier = 0;
				int fixedHeaderOffset = context.isBottomFixedRowsContext ? 0 : this.GetFixedHeaderHeight( );
				visibleRow.SetTop( fixedHeaderOffset + context.rowScrollRegion.ScrollOffset );
				this.SetHasHeaderHelper( ref context, visibleRow, !visibleRow.Row.IsGroupByRow );
				visibleRow.PostRowSpacing = 0;
				visibleRow.SpecialFlags = this.CalculateRowSpecialFlags( visibleRow, null );
				return;
			}

			visibleRow.Tier = last.Tier + 1;

			bool sameBand = visibleRow.Band == last.Band;
			bool hasHeader = !sameBand;
			if ( sameBand && !visibleRow.Row.IsGroupByRow && HeaderPlacement.FixedOnTop != visibleRow.Band.HeaderPlacementResolved )
				hasHeader = visibleRow.Row.ParentRow != last.Row.ParentRow;

			this.SetHasHeaderHelper( ref context, visibleRow, hasHeader );

			last.PostRowSpacing = hasHeader && !sameBand ? this.Layout.InterBandSpacing : 0;
			visibleRow.SetTop( last.GetTop( ) + last.GetTotalHeight( ) + last.PostRowSpacing );

			this.SetNextCrossBandSibling( ref context, visibleRow );
			visibleRow.SpecialFlags = this.CalculateRowSpecialFlags( visibleRow, last );
		}

		/// <summary>
		/// Places a visible row above the rows already placed, one row over another, starting from the bottom of the
		/// region.
		/// </summary>
		protected void OrientVerticalBackward( ref VisibleRowFetchRowContext context, VisibleRow visibleRow )
		{
			VisibleRow last = context.lastRowInserted;

			if ( null == last )
			{
				visibleRow.Tier = 0;
				visibleRow.SetTop( context.rowScrollRegion.Extent - visibleRow.GetTotalHeight( ) );
				this.SetHasHeaderHelper( ref context, visibleRow, 0 >= visibleRow.GetTop( ) );
				visibleRow.PostRowSpacing = 0;
				return;
			}

			visibleRow.Tier = last.Tier - 1;

			bool sameBand = visibleRow.Band == last.Band;
			bool lastHasHeader = !sameBand || ( !last.Row.IsGroupByRow && visibleRow.Row.ParentRow != last.Row.ParentRow
				&& HeaderPlacement.FixedOnTop != last.Band.HeaderPlacementResolved );

			this.SetHasHeaderHelper( ref context, last, lastHasHeader );

			visibleRow.PostRowSpacing = lastHasHeader && !sameBand ? this.Layout.InterBandSpacing : 0;
			visibleRow.SetTop( last.GetTop( ) - visibleRow.PostRowSpacing - visibleRow.GetTotalHeight( ) );
			visibleRow.SpecialFlags = this.CalculateRowSpecialFlags( visibleRow, null );
		}

		/// <summary>
		/// Gives the visible row its band's headers or not; a row given headers becomes the band's current header row.
		/// </summary>
		protected void SetHasHeaderHelper( ref VisibleRowFetchRowContext context, VisibleRow visibleRow, bool hasHeader )
		{
			visibleRow.HasHeader = hasHeader;

			if ( visibleRow.HasHeader )
			{
				context.CurrentHeaders[visibleRow.Band] = visibleRow;
				this.lastVisibleRowHadHeaders = visibleRow;
			}
		}

		/// <summary>
		/// Notes whether the visible row follows a sibling of its own rows collection.
		/// </summary>
		protected void SetNextCrossBandSibling( ref VisibleRowFetchRowContext context, VisibleRow visibleRow )
		{
			VisibleRow last = context.lastRowInserted;
			visibleRow.HasPrevSibling = null != last && last.Row.ParentCollection == visibleRow.Row.ParentCollection;
		}

		/// <summary>
		/// The connector lines drawn for the row: a child row is joined to its parent.
		/// </summary>
		protected virtual ViewStyleSpecialFlags CalculateRowSpecialFlags( VisibleRow visibleRow, VisibleRow lastVisibleRow )
		{
			return null != visibleRow.Row.ParentRow ? ViewStyleSpecialFlags.DrawParentConnector : 0;
		}

		/// <summary>
		/// After the row list of a region was rebuilt: each band's formulas that number rows by their visible index are
		/// told.
		/// </summary>
		internal static void OnAfterRowListCreated( RowScrollRegion rowScrollRegion )
		{
			UltraGridLayout layout = rowScrollRegion.Layout;
			if ( null == layout )
				return;

			BandsCollection bands = layout.SortedBands;
			for ( int i = 0; i < bands.Count; i++ )
				OnAfterRowListCreated_ProcessBand( bands[i] );
		}

		internal static void OnAfterRowListCreated_ProcessBand( UltraGridBand band )
		{
			if ( FormulaRowIndexSource.VisibleIndex == band.FormulaRowIndexSourceResolved )
				band.Layout.Rows.DirtyRows( );
		}

		#endregion // Rows

		#region Scrolling

		/// <summary>
		/// Scrolls the region's rows: a line or a page up or down, or to the thumb's position, and rebuilds the rows.
		/// </summary>
		internal void ScrollRows( ref ScrollRowsContext context )
		{
			RowScrollRegion rowScrollRegion = context.rowScrollRegion;
			UltraGridRow firstRow = rowScrollRegion.FirstRow;
			if ( null == firstRow )
				return;

			int rowsToMove;
			switch ( context.scrollType )
			{
				case ScrollEventType.SmallIncrement:
					rowsToMove = 1;
					break;
				case ScrollEventType.SmallDecrement:
					rowsToMove = -1;
					break;
				case ScrollEventType.LargeIncrement:
					rowsToMove = System.Math.Max( 1, context.VisibleRows.Count - 1 );
					break;
				case ScrollEventType.LargeDecrement:
					rowsToMove = -System.Math.Max( 1, context.VisibleRows.Count - 1 );
					break;
				default:
					rowsToMove = context.scrollTrackPos - this.GetScrollPosition( firstRow );
					break;
			}

			UltraGridRow newFirstRow = this.GetRowAtOffset( firstRow, rowsToMove );
			if ( null == newFirstRow || newFirstRow == firstRow )
				return;

			rowScrollRegion.FirstRow = newFirstRow;
			this.RecreateRowList( rowScrollRegion, true );
			context.invalidate = true;
		}

		/// <summary>
		/// A scroll that was cancelled leaves the rows where they are.
		/// </summary>
		internal void ScrollRowsCancelled( ref ScrollRowsContext context )
		{
			context.invalidate = false;
			context.scrollDelta = 0;
		}

		/// <summary>
		/// The number of rows shown before the row.
		/// </summary>
		private int GetScrollPosition( UltraGridRow row )
		{
			int position = 0;
			for ( UltraGridRow current = this.layout.Rows.GetFirstRow( IncludeRowTypes.SpecialRows ); null != current && current != row; current = this.GetNextRowToShow( current ) )
				position++;

			return position;
		}

		/// <summary>
		/// The row shown the number of rows after (or, negative, before) the row.
		/// </summary>
		private UltraGridRow GetRowAtOffset( UltraGridRow row, int offset )
		{
			int position = System.Math.Max( 0, this.GetScrollPosition( row ) + offset );

			UltraGridRow current = this.layout.Rows.GetFirstRow( IncludeRowTypes.SpecialRows );
			UltraGridRow last = current;
			for ( int i = 0; i < position && null != current; i++ )
			{
				last = current;
				current = this.GetNextRowToShow( current );
			}

			return null != current ? current : last;
		}

		#endregion // Scrolling

		#region Bands and headers

		/// <summary>
		/// Where the band starts: band zero at the left, a child band indented by its parent's pre-row area.
		/// </summary>
		internal virtual void AdjustBandOrigin( UltraGridBand band, UltraGridBand priorBand, ref int origin )
		{
			origin = null != band.ParentBand && this.IsMultiBandDisplay
				? band.ParentBand.GetOrigin( ) + band.ParentBand.PreRowAreaExtent
				: 0;
		}

		/// <summary>
		/// Moves the bands under the band when its width changes; bands one under another do not move.
		/// </summary>
		internal virtual void AdjustDescendantBandOrigins( UltraGridBand band, int adjustment )
		{
		}

		/// <summary>
		/// Places the header in the column scroll region: after the header before it of the same band, else at the
		/// band's start.
		/// </summary>
		internal virtual void AdjustExclusiveMetrics( ColScrollRegion csr, HeaderBase header, HeaderBase priorHeader )
		{
			int origin = null != priorHeader && priorHeader.Band == header.Band
				? priorHeader.Origin + priorHeader.Extent
				: 0;

			this.SetExclusiveMetrics( header, origin );
		}

		protected void SetExclusiveMetrics( HeaderBase header, int origin )
		{
			header.SetOrigin( origin );
		}

		/// <summary>
		/// Makes the column scroll region's header list: the visible headers of the shown bands.
		/// </summary>
		internal virtual bool RecreateHeaderList( ColScrollRegion csr )
		{
			csr.VisibleHeaders.InternalClear( );

			bool headers = false;
			BandsCollection bands = this.layout.SortedBands;
			for ( int i = 0; i < bands.Count; i++ )
			{
				UltraGridBand band = bands[i];
				if ( band.HiddenResolved || ( i > 0 && !this.IsMultiBandDisplay ) )
					continue;

				headers = this.AddBandHeaders( csr, band ) || headers;
			}

			return headers;
		}

		/// <summary>
		/// Adds the band's visible headers, in their order, to the region's header list, placing each after the one
		/// before it.
		/// </summary>
		protected bool AddBandHeaders( ColScrollRegion csr, UltraGridBand band )
		{
			bool added = false;
			HeaderBase priorHeader = null;

			foreach ( HeaderBase header in band.OrderedHeaders )
			{
				if ( header.Hidden )
					continue;

				this.AdjustExclusiveMetrics( csr, header, priorHeader );
				csr.VisibleHeaders.InternalAdd( header );
				priorHeader = header;
				added = true;
			}

			return added;
		}

		/// <summary>
		/// Fits the columns to the region's width; the vertical views fit them through the band's auto fit.
		/// </summary>
		internal virtual void FitColumnsToWidth( )
		{
		}

		/// <summary>
		/// The bands whose headers are fixed at the top of the region: the first shown row's band and its ancestors.
		/// </summary>
		internal virtual void GetFixedHeaderBands( VisibleRowsCollection visibleRows, UltraGridBand[] headerBands, ref int headerBandCount )
		{
			headerBandCount = 0;

			UltraGridRow row = visibleRows.Count > 0 ? visibleRows[0].Row : null;
			if ( null == row )
			{
				if ( this.layout.SortedBands.Count > 0 )
					headerBands[headerBandCount++] = this.layout.SortedBands[0];

				return;
			}

			int level = row.Band.HierarchicalLevel;
			headerBandCount = level + 1;
			for ( ; null != row && level >= 0; row = row.ParentRow, level-- )
				headerBands[level] = row.Band;
		}

		/// <summary>
		/// The width of the column the connectors of the band's group-by rows are drawn in, which fixed headers
		/// start after: the band's group-by indent.
		/// </summary>
		internal int CalcGroupByConnectorsExtent( UltraGridBand band )
		{
			return CalculateGroupByIndent( band );
		}

		/// <summary>
		/// The indent of a band's rows under its group-by rows: one group-by level for each group-by column.
		/// </summary>
		internal static int CalculateGroupByIndent( UltraGridBand band )
		{
			int groupByColumns = 0;
			for ( int i = 0; i < band.SortedColumns.Count; i++ )
			{
				if ( band.SortedColumns[i].IsGroupByColumn )
					groupByColumns++;
			}

			return groupByColumns * band.IndentationGroupByRowResolved;
		}

		#endregion // Bands and headers
	}
}
