using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		private int rowLayoutCacheVersion;

		#region Row layout fields

		// The row layout cache: verified against rowLayoutCacheVersion, and not rebuilt while it
		// is being rebuilt.
		private int verifiedRowLayoutCacheVersion = -1;
		private bool inVerifyRowLayoutCache;

		// The layouts of the band's cells (with their labels when the labels are not in a separate
		// area), of its headers and of its summaries, with the helper that resolves the origins
		// and spans of the top-level items.
		internal GridBagLayoutManager gridBagRowLayoutManager;
		internal GridBagLayoutManager gridBagHeaderLayoutManager;
		internal GridBagLayoutManager gridBagSummaryLayoutManager;
		private GridBagLayoutManager gridBagLayoutManagerHelper;

		// In the group layout the same layouts hold the groups, each laying out its own items.
		internal GridBagLayoutManager groupedGridBagRowLayoutManager;
		internal GridBagLayoutManager groupedGridBagHeaderLayoutManager;
		internal GridBagLayoutManager groupedGridBagSummaryLayoutManager;

		private Size preferredRowLayoutSize = Size.Empty;
		private Size preferredHeaderLayoutSize = Size.Empty;
		private Size minimumRowLayoutSize = Size.Empty;
		private GridBagLayoutItemDimensionsCollection layoutItemDimensionsHeaderArea;
		private GridBagLayoutItemDimensionsCollection layoutItemDimensionsCellArea;

		// The headers of the items the layout shows: left to right, top to bottom.
		private HeadersCollection layoutOrderedVisibleColumnHeaders;
		private HeadersCollection layoutOrderedVisibleColumnHeadersVertical;
		private HeadersCollection layoutOrderedVisibleGroupHeaders;

		#endregion // Row layout fields

		#region DirtyRowLayoutCachedInfo

		/// <summary>
		/// Marks what the band and its groups cached from the row layout as stale: they check
		/// RowLayoutCacheVersion and rebuild on their next use. The tab order follows the row
		/// layout's navigation order, so it is built again too.
		/// </summary>
		internal void DirtyRowLayoutCachedInfo( )
		{
			this.rowLayoutCacheVersion++;
			this.DirtyTabOrderedColumns( );
		}

		/// <summary>
		/// Bumped by DirtyRowLayoutCachedInfo.
		/// </summary>
		internal int RowLayoutCacheVersion
		{
			get { return this.rowLayoutCacheVersion; }
		}

		#endregion // DirtyRowLayoutCachedInfo

		#region VerifyRowLayoutCache

		/// <summary>
		/// Rebuilds what the band caches from its row layout when the layout changed since it was
		/// last built: the headers in layout order, the resolved origins and spans of the items,
		/// the cell, header and summary layouts with their preferred sizes, and the rectangles of
		/// the items laid out at those sizes.
		/// </summary>
		internal void VerifyRowLayoutCache( )
		{
			if ( this.verifiedRowLayoutCacheVersion == this.rowLayoutCacheVersion
				|| this.inVerifyRowLayoutCache || this.dontVerifyRowLayoutCache || null == this.layout )
				return;

			this.inVerifyRowLayoutCache = true;

			// The version is recorded first, so a call made during the rebuild sees it as current.
			this.verifiedRowLayoutCacheVersion = this.rowLayoutCacheVersion;

			try
			{
				if ( !this.UseRowLayoutResolved )
				{
					this.ClearRowLayoutManagers( );
					this.VerifyLayoutOrderedHeaders( );
					return;
				}

				bool needCaptionLayout = this.AreColumnHeadersInSeparateLayoutArea;

				UltraGridColumn[] sortedColumns = this.GetLayoutVisibleColumns( );
				Utilities.SortMerge( sortedColumns, new UltraGridBand.ColumnVisiblePositionComparer( ) );

				UltraGridGroup[] sortedGroups = this.GetLayoutVisibleGroups( true );
				Utilities.SortMerge( sortedGroups, new UltraGridBand.GroupVisiblePositionComparer( ) );

				// The groups are laid out first: their spans and sizes feed the band's layout.
				for ( int i = 0; i < sortedGroups.Length; i++ )
					sortedGroups[i].VerifyRowLayoutCache( );

				this.SetCachedLayoutItemDimensions( sortedColumns, sortedGroups );

				this.FillRowLayoutManagers( sortedColumns, sortedGroups, needCaptionLayout );

				LayoutContainerCalcSize calcSize = new LayoutContainerCalcSize( );
				calcSize.Initialize( );

				this.preferredRowLayoutSize = this.gridBagRowLayoutManager.CalculatePreferredSize( calcSize, null );
				this.preferredHeaderLayoutSize = needCaptionLayout
					? this.gridBagHeaderLayoutManager.CalculatePreferredSize( calcSize, null )
					: Size.Empty;
				this.minimumRowLayoutSize = this.gridBagRowLayoutManager.CalculateMinimumSize( calcSize, null );

				this.CalcLayoutHelper( needCaptionLayout );

				// The headers are ordered by the origins resolved above.
				this.VerifyLayoutOrderedHeaders( );
			}
			finally
			{
				this.inVerifyRowLayoutCache = false;
			}

			// Row heights rest on the layout's sizes.
			this.BumpMajorRowHeightVersion( );
		}

		private void ClearRowLayoutManagers( )
		{
			this.gridBagRowLayoutManager = null;
			this.gridBagHeaderLayoutManager = null;
			this.gridBagSummaryLayoutManager = null;
			this.groupedGridBagRowLayoutManager = null;
			this.groupedGridBagHeaderLayoutManager = null;
			this.groupedGridBagSummaryLayoutManager = null;
			this.preferredRowLayoutSize = Size.Empty;
			this.preferredHeaderLayoutSize = Size.Empty;
			this.minimumRowLayoutSize = Size.Empty;
			this.layoutItemDimensionsHeaderArea = null;
			this.layoutItemDimensionsCellArea = null;
		}

		/// <summary>
		/// The columns the band's own layout places: the visible columns, less those a group of
		/// the group layout places.
		/// </summary>
		private UltraGridColumn[] GetLayoutVisibleColumns( )
		{
			ColumnsCollection columns = this.Columns;
			List<UltraGridColumn> list = new List<UltraGridColumn>( columns.Count );

			for ( int i = 0; i < columns.Count; i++ )
			{
				UltraGridColumn column = columns[i];

				if ( null != column && column.IsVisibleInLayout && this.ShouldIncludeInLayout( column, true ) )
					list.Add( column );
			}

			return list.ToArray( );
		}

		/// <summary>
		/// Lays the top-level items out at their preferred sizes to resolve the origins and spans
		/// a relative origin or a default span leaves open, and whether each item's cell and label
		/// are placed.
		/// </summary>
		private void SetCachedLayoutItemDimensions( UltraGridColumn[] columns, UltraGridGroup[] groups )
		{
			if ( null == this.gridBagLayoutManagerHelper )
				this.gridBagLayoutManagerHelper = UltraGridBand.CreateGridBagLayoutManager( );

			this.gridBagLayoutManagerHelper.LayoutItems.Clear( );

			for ( int i = 0; i < groups.Length; i++ )
			{
				RowLayoutColumnInfo info = groups[i].RowLayoutGroupInfo;
				this.gridBagLayoutManagerHelper.LayoutItems.Add( info,
					new GridBagConstraint( info.OriginX, info.OriginY, info.SpanXResolved, info.SpanYResolved ) );
			}

			for ( int i = 0; i < columns.Length; i++ )
			{
				RowLayoutColumnInfo info = columns[i].RowLayoutColumnInfo;
				this.gridBagLayoutManagerHelper.LayoutItems.Add( info, info );
			}

			LayoutContainerCalcSize calcSize = new LayoutContainerCalcSize( );
			calcSize.Initialize( );
			GridBagLayoutItemDimensionsCollection dimensions = this.gridBagLayoutManagerHelper.GetLayoutItemDimensions( calcSize, null );

			for ( int i = 0; i < groups.Length; i++ )
				UltraGridBand.SetCachedOrigin( groups[i].RowLayoutGroupInfo, dimensions, false );

			for ( int i = 0; i < columns.Length; i++ )
				UltraGridBand.SetCachedOrigin( columns[i].RowLayoutColumnInfo, dimensions, true );
		}

		private static void SetCachedOrigin( RowLayoutColumnInfo info, GridBagLayoutItemDimensionsCollection dimensions, bool setSpans )
		{
			if ( dimensions.Exists( info ) )
			{
				GridBagLayoutItemDimensions itemDimensions = dimensions[info];
				info.cachedOriginXResolved = itemDimensions.OriginX;
				info.cachedOriginYResolved = itemDimensions.OriginY;

				if ( setSpans )
				{
					info.cachedSpanXResolved = Math.Max( 1, itemDimensions.SpanX );
					info.cachedSpanYResolved = Math.Max( 1, itemDimensions.SpanY );
				}
			}

			LabelPosition labelPosition = info.LabelPositionResolved;
			info.shouldPositionCellElement = LabelPosition.LabelOnly != labelPosition;
			info.shouldPositionLabelElement = LabelPosition.None != labelPosition;
		}

		/// <summary>
		/// Fills the cell, header and summary layouts with the items. With a separate header area
		/// the headers go to the header layout (a group's header also to the cell area when the
		/// group's label sits beside its cells); else each label goes before or after its cell by
		/// its label position.
		/// </summary>
		private void FillRowLayoutManagers( UltraGridColumn[] columns, UltraGridGroup[] groups, bool needCaptionLayout )
		{
			if ( null == this.gridBagRowLayoutManager )
				this.gridBagRowLayoutManager = UltraGridBand.CreateGridBagLayoutManager( );

			if ( null == this.gridBagHeaderLayoutManager )
				this.gridBagHeaderLayoutManager = UltraGridBand.CreateGridBagLayoutManager( );

			this.gridBagRowLayoutManager.LayoutItems.Clear( );
			this.gridBagHeaderLayoutManager.LayoutItems.Clear( );

			// Summaries are laid out only when the band has some and is not a card view.
			if ( this.HasSummaries && !this.CardView )
			{
				if ( null == this.gridBagSummaryLayoutManager )
					this.gridBagSummaryLayoutManager = UltraGridBand.CreateGridBagLayoutManager( );

				this.gridBagSummaryLayoutManager.LayoutItems.Clear( );
			}
			else
				this.gridBagSummaryLayoutManager = null;

			GridBagLayoutManager rowManager = this.gridBagRowLayoutManager;
			GridBagLayoutManager headerManager = this.gridBagHeaderLayoutManager;
			GridBagLayoutManager summaryManager = this.gridBagSummaryLayoutManager;

			for ( int i = 0; i < groups.Length; i++ )
			{
				UltraGridGroup group = groups[i];

				if ( needCaptionLayout )
				{
					rowManager.LayoutItems.Add( group.GroupLayoutItemCellContent, group.GroupLayoutItemCellContent );

					bool headerInCellArea = UltraGridBand.ShouldAddGroupHeaderToCellArea( group );
					if ( headerInCellArea )
						rowManager.LayoutItems.Add( group.Header, group.Header );

					headerManager.LayoutItems.Add( group.GroupLayoutItemHeaderContent, group.GroupLayoutItemHeaderContent );
					headerManager.LayoutItems.Add( group.Header, group.Header );

					if ( null != summaryManager )
					{
						summaryManager.LayoutItems.Add( group.GroupLayoutItemSummaryContent, group.GroupLayoutItemSummaryContent );

						if ( headerInCellArea )
							summaryManager.LayoutItems.Add( group.Header, group.Header );
					}
				}
				else
				{
					UltraGridBand.AddLabelledItem( rowManager, summaryManager, group.RowLayoutGroupInfo.LabelPositionResolved,
						group.Header, group.GroupLayoutItemCellContent, group.GroupLayoutItemSummaryContent, group.GroupLayoutItemSummaryContent );
				}
			}

			for ( int i = 0; i < columns.Length; i++ )
			{
				UltraGridColumn column = columns[i];

				if ( needCaptionLayout )
				{
					rowManager.LayoutItems.Add( column, column );
					headerManager.LayoutItems.Add( column.Header, column.Header );

					if ( null != summaryManager )
						summaryManager.LayoutItems.Add( new SummaryLayoutItem( column ), column );
				}
				else
				{
					UltraGridBand.AddLabelledItem( rowManager, summaryManager, column.RowLayoutColumnInfo.LabelPositionResolved,
						column.Header, column, null != summaryManager ? new SummaryLayoutItem( column ) : null, column );
				}
			}

			bool groupLayout = RowLayoutStyle.GroupLayout == this.RowLayoutStyle;
			this.groupedGridBagRowLayoutManager = groupLayout ? rowManager : null;
			this.groupedGridBagHeaderLayoutManager = groupLayout ? headerManager : null;
			this.groupedGridBagSummaryLayoutManager = groupLayout ? summaryManager : null;
		}

		/// <summary>
		/// Adds the label (the header) and the content of an item to the cell and summary layouts:
		/// a label on the left or top before the content, on the right or bottom after it; a label
		/// only item has no content. Each content is its own constraint, a summary content takes
		/// the constraint given.
		/// </summary>
		private static void AddLabelledItem( GridBagLayoutManager rowManager, GridBagLayoutManager summaryManager,
			LabelPosition labelPosition, HeaderBase header, ILayoutItem content, ILayoutItem summaryContent, object summaryConstraint )
		{
			bool labelBefore = LabelPosition.LabelOnly == labelPosition || LabelPosition.Left == labelPosition || LabelPosition.Top == labelPosition;
			bool labelAfter = LabelPosition.Right == labelPosition || LabelPosition.Bottom == labelPosition;

			if ( labelBefore )
			{
				rowManager.LayoutItems.Add( header, header );
				if ( null != summaryManager )
					summaryManager.LayoutItems.Add( header, header );
			}

			if ( LabelPosition.LabelOnly != labelPosition )
			{
				rowManager.LayoutItems.Add( content, content );
				if ( null != summaryManager && null != summaryContent )
					summaryManager.LayoutItems.Add( summaryContent, summaryConstraint );
			}

			if ( labelAfter )
			{
				rowManager.LayoutItems.Add( header, header );
				if ( null != summaryManager )
					summaryManager.LayoutItems.Add( header, header );
			}
		}

		/// <summary>
		/// Lays the header and cell areas out at their preferred sizes: the item dimensions of each
		/// area, and the rectangles each item's label and cell take, from the row selectors' edge.
		/// </summary>
		private void CalcLayoutHelper( bool needCaptionLayout )
		{
			this.layoutItemDimensionsHeaderArea = null;
			this.layoutItemDimensionsCellArea = null;

			LayoutContainerCalcSize calcSize = new LayoutContainerCalcSize( );

			if ( needCaptionLayout )
			{
				calcSize.Initialize( this.preferredHeaderLayoutSize );
				this.layoutItemDimensionsHeaderArea = this.gridBagHeaderLayoutManager.GetLayoutItemDimensions( calcSize, null );
			}

			Size cellAreaSize = this.CardView
				? new Size( Math.Max( this.preferredRowLayoutSize.Width, this.CardWidthResolved ), this.preferredRowLayoutSize.Height )
				: this.preferredRowLayoutSize;
			calcSize.Initialize( cellAreaSize );
			this.layoutItemDimensionsCellArea = this.gridBagRowLayoutManager.GetLayoutItemDimensions( calcSize, null );

			if ( this.CardView )
				return;

			// The rectangles of the labels and cells, measured from the band's row selector origin
			// as the elements lay them out. The containers are the cache's own: an element may be
			// laying out with the band's cached ones when the cache is verified.
			int width = Math.Max( this.preferredRowLayoutSize.Width, this.preferredHeaderLayoutSize.Width );

			if ( needCaptionLayout )
			{
				LayoutContainerHeaderArea headerArea = LayoutContainerHeaderArea.CreateEmpty( );
				headerArea.Initialize( this, new Rectangle( 0, 0, this.GetLayoutAreaWidth( width ), this.preferredHeaderLayoutSize.Height ) );
				this.gridBagHeaderLayoutManager.LayoutContainer( headerArea, null );
			}

			LayoutContainerCellArea cellArea = LayoutContainerCellArea.CreateEmpty( );
			cellArea.Initialize( this, new Rectangle( 0, 0, this.GetLayoutAreaWidth( width ), this.GetLayoutRowHeight( false ) ) );
			this.gridBagRowLayoutManager.LayoutContainer( cellArea, null );

			foreach ( IProvideRowLayoutColumnInfo item in UltraGridBand.GetGroupsAndColumns( this ) )
			{
				RowLayoutColumnInfo info = item.RowLayoutColumnInfo;
				Rectangle header = info.CachedItemRectHeader;
				Rectangle cell = info.CachedItemRectCell;

				if ( needCaptionLayout || cell.IsEmpty )
					info.CachedHeaderRect = header;
				else if ( header.IsEmpty )
					info.CachedHeaderRect = cell;
				else
					info.CachedHeaderRect = Rectangle.Union( header, cell );
			}
		}

		#endregion // VerifyRowLayoutCache

		#region Layout managers

		internal LayoutManagerBase RowLayoutManager
		{
			get
			{
				this.VerifyRowLayoutCache( );
				return this.gridBagRowLayoutManager;
			}
		}

		internal LayoutManagerBase HeaderLayoutManager
		{
			get
			{
				this.VerifyRowLayoutCache( );
				return this.gridBagHeaderLayoutManager;
			}
		}

		/// <summary>
		/// The layout of the summaries under the cells; null when the band has no summaries.
		/// </summary>
		internal LayoutManagerBase SummaryLayoutManager
		{
			get
			{
				if ( !this.HasSummaries )
					return null;

				this.VerifyRowLayoutCache( );
				return this.gridBagSummaryLayoutManager;
			}
		}

		/// <summary>
		/// The summary layout for the summaries of the display area: the items of the summary
		/// layout, with each column's summaries those the area shows.
		/// </summary>
		internal LayoutManagerBase GetSummaryLayoutManager( SummaryDisplayAreaContext context )
		{
			LayoutManagerBase summaryLayoutManager = this.SummaryLayoutManager;
			if ( null == summaryLayoutManager )
				return null;

			LayoutManagerBase contextLayoutManager = UltraGridBand.CreateGridBagLayoutManager( );
			UltraGridBand.GetSummaryLayoutManagerHelper( context, summaryLayoutManager, contextLayoutManager );
			return contextLayoutManager;
		}

		/// <summary>
		/// The size the summaries of the display area need in the row layout.
		/// </summary>
		internal Size GetSummaryLayoutPreferredSize( SummaryDisplayAreaContext context )
		{
			LayoutManagerBase manager = this.GetSummaryLayoutManager( context );
			if ( null == manager )
				return Size.Empty;

			LayoutContainerCalcSize calcSize = this.GetCachedLayoutContainerCalcSize( );
			calcSize.Initialize( );
			return manager.CalculatePreferredSize( calcSize, null );
		}

		#endregion // Layout managers

		#region Layout sizes and dimensions

		internal Size PreferredRowLayoutSize
		{
			get
			{
				this.VerifyRowLayoutCache( );
				return this.preferredRowLayoutSize;
			}
		}

		internal Size PreferredHeaderLayoutSize
		{
			get
			{
				this.VerifyRowLayoutCache( );
				return this.preferredHeaderLayoutSize;
			}
		}

		internal GridBagLayoutItemDimensionsCollection LayoutItemDimensionsHeaderArea
		{
			get
			{
				this.VerifyRowLayoutCache( );
				return this.layoutItemDimensionsHeaderArea;
			}
		}

		internal GridBagLayoutItemDimensionsCollection LayoutItemDimensionsCellArea
		{
			get
			{
				this.VerifyRowLayoutCache( );
				return this.layoutItemDimensionsCellArea;
			}
		}

		/// <summary>
		/// The width of an area whose items need the width: the items' width with what the area
		/// keeps for the row selectors and the row borders.
		/// </summary>
		private int GetLayoutAreaWidth( int itemsWidth )
		{
			Rectangle containerRect = LayoutContainerHelper.GetContainerRectHelper( this,
				new Rectangle( 0, 0, itemsWidth, 0 ), this.BorderStyleRowResolved, this.BorderStyleCellResolved );

			return 2 * itemsWidth - containerRect.Width;
		}

		/// <summary>
		/// The band's width in the row layout, from the row selectors' edge: the wider of the cell
		/// and header layouts with what the rows keep for the row selectors and their borders.
		/// </summary>
		internal int GetExtentLayout( )
		{
			this.VerifyRowLayoutCache( );

			int width = Math.Max( this.preferredRowLayoutSize.Width, this.preferredHeaderLayoutSize.Width );
			if ( width <= 0 )
				return 0;

			return this.GetLayoutAreaWidth( width );
		}

		/// <summary>
		/// The height of a row in the row layout: the cell layout's preferred height (its minimum
		/// height with minimumHeight) with the row's top and bottom borders.
		/// </summary>
		internal int GetLayoutRowHeight( bool minimumHeight )
		{
			this.VerifyRowLayoutCache( );

			int height = minimumHeight ? this.minimumRowLayoutSize.Height : this.preferredRowLayoutSize.Height;
			if ( height <= 0 )
				return 0;

			Rectangle containerRect = LayoutContainerHelper.GetContainerRectHelper( this,
				new Rectangle( 0, 0, 0, height ), this.BorderStyleRowResolved, this.BorderStyleCellResolved, false );

			return 2 * height - containerRect.Height;
		}

		#endregion // Layout sizes and dimensions

		#region Layout ordered headers

		/// <summary>
		/// The headers of the columns the row layout shows, left to right (top to bottom where
		/// they start at the same left).
		/// </summary>
		internal HeadersCollection LayoutOrderedVisibleColumnHeaders
		{
			get
			{
				this.VerifyRowLayoutCache( );
				return this.layoutOrderedVisibleColumnHeaders;
			}
		}

		/// <summary>
		/// The headers of the columns the row layout shows, top to bottom (left to right where
		/// they start at the same top).
		/// </summary>
		internal HeadersCollection LayoutOrderedVisibleColumnHeadersVertical
		{
			get
			{
				this.VerifyRowLayoutCache( );
				return this.layoutOrderedVisibleColumnHeadersVertical;
			}
		}

		private void VerifyLayoutOrderedHeaders( )
		{
			List<UltraGridColumn> columns = new List<UltraGridColumn>( );

			if ( this.UseRowLayoutResolved )
			{
				foreach ( UltraGridColumn column in this.Columns )
				{
					if ( column.IsVisibleInLayout )
						columns.Add( column );
				}
			}

			UltraGridColumn[] horizontal = columns.ToArray( );
			Utilities.SortMerge( horizontal, new UltraGridBand.LayoutColumnPositionComparer( false ) );
			this.layoutOrderedVisibleColumnHeaders = UltraGridBand.CreateHeadersCollection( horizontal );

			UltraGridColumn[] vertical = columns.ToArray( );
			Utilities.SortMerge( vertical, new UltraGridBand.LayoutColumnPositionComparer( true ) );
			this.layoutOrderedVisibleColumnHeadersVertical = UltraGridBand.CreateHeadersCollection( vertical );

			UltraGridGroup[] groups = this.UseRowLayoutResolved ? this.GetLayoutVisibleGroups( false ) : new UltraGridGroup[0];
			Utilities.SortMerge( groups, new UltraGridBand.LayoutGroupPositionComparer( false ) );

			HeadersCollection groupHeaders = new HeadersCollection( Math.Max( 1, groups.Length ) );
			for ( int i = 0; i < groups.Length; i++ )
				groupHeaders.InternalAdd( groups[i].Header );

			groupHeaders.SetReadOnly( true );
			this.layoutOrderedVisibleGroupHeaders = groupHeaders;
		}

		private static HeadersCollection CreateHeadersCollection( UltraGridColumn[] columns )
		{
			HeadersCollection headers = new HeadersCollection( Math.Max( 1, columns.Length ) );

			for ( int i = 0; i < columns.Length; i++ )
				headers.InternalAdd( columns[i].Header );

			headers.SetReadOnly( true );
			return headers;
		}

		#endregion // Layout ordered headers

		#region GetLastDisplayableCardLabel

		/// <summary>
		/// The label shown last on the row's card: the last visible header, in the band's order,
		/// of a column whose value the card shows; null for none.
		/// </summary>
		internal HeaderBase GetLastDisplayableCardLabel( UltraGridRow row )
		{
			HeaderBase lastLabel = null;
			HeadersCollection headers = this.OrderedHeaders;

			for ( int i = 0; i < headers.Count; i++ )
			{
				HeaderBase header = headers[i];
				if ( null == header || header.Hidden )
					continue;

				if ( header.IsGroup )
				{
					IEnumerable<UltraGridColumn> columnsInGroup = header.Group.ColumnsResolved;
					if ( null == columnsInGroup )
						continue;

					foreach ( UltraGridColumn column in columnsInGroup )
					{
						if ( !column.Header.Hidden && column.ShouldCellValueBeDisplayedInCard( row ) )
							lastLabel = column.Header;
					}
				}
				else if ( null != header.Column && header.Column.ShouldCellValueBeDisplayedInCard( row ) )
					lastLabel = header;
			}

			return lastLabel;
		}

		#endregion // GetLastDisplayableCardLabel
	}
}
