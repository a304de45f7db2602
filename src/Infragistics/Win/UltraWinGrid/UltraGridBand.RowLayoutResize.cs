using System;
using System.Drawing;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		#region GetLayoutResizeItems

		/// <summary>
		/// Finds the layout that places the item being resized (the header layout for an element
		/// of the header area when the headers have an area of their own, else the cell layout; a
		/// group's layout for an item of a group) and lays it out: resizePreferredSize is the size
		/// its items prefer, dimensions their dimensions at that size and resizedDimensions their
		/// dimensions in the container. A column stands for its header, and the other way round,
		/// where only the other is in the layout. Unless the layout was only invalidated, the row
		/// layout cache is verified first.
		/// </summary>
		internal void GetLayoutResizeItems( UIElement elem, ref ILayoutItem resizeItem, Size containerSize,
			out GridBagLayoutManager manager, out Size resizePreferredSize,
			out GridBagLayoutItemDimensionsCollection dimensions, out GridBagLayoutItemDimensionsCollection resizedDimensions,
			bool layoutInvalidated )
		{
			manager = null;
			resizePreferredSize = Size.Empty;
			dimensions = null;
			resizedDimensions = null;

			if ( !layoutInvalidated )
				this.VerifyRowLayoutCache( );

			if ( null == resizeItem || null == this.gridBagRowLayoutManager )
				return;

			bool headerAreaFirst = this.AreColumnHeadersInSeparateLayoutArea && null != elem
				&& ( null != elem.GetAncestor( typeof( BandHeadersUIElement ) ) || null != elem.GetAncestor( typeof( CardLabelAreaUIElement ) ) );

			GridBagLayoutManager first = headerAreaFirst ? this.gridBagHeaderLayoutManager : this.gridBagRowLayoutManager;
			GridBagLayoutManager second = headerAreaFirst ? this.gridBagRowLayoutManager : this.gridBagHeaderLayoutManager;

			ILayoutItem item = resizeItem;
			manager = UltraGridBand.FindLayoutManager( first, item ) ?? UltraGridBand.FindLayoutManager( second, item );

			if ( null == manager )
			{
				// The column and its header stand for each other.
				if ( item is UltraGridColumn )
					item = ( (UltraGridColumn)item ).Header;
				else if ( item is ColumnHeader )
					item = ( (ColumnHeader)item ).Column;
				else
					return;

				manager = UltraGridBand.FindLayoutManager( first, item ) ?? UltraGridBand.FindLayoutManager( second, item );
				if ( null == manager )
					return;

				resizeItem = item;
			}

			LayoutContainerCalcSize calcSize = this.GetCachedLayoutContainerCalcSize( );
			calcSize.Initialize( );
			resizePreferredSize = manager.CalculatePreferredSize( calcSize, null );

			calcSize.Initialize( resizePreferredSize );
			dimensions = manager.GetLayoutItemDimensions( calcSize, null );

			// A dimension of the container given as 0 is not constrained: the preferred one is taken.
			Size resizeContainerSize = new Size(
				containerSize.Width > 0 ? containerSize.Width : resizePreferredSize.Width,
				containerSize.Height > 0 ? containerSize.Height : resizePreferredSize.Height );

			calcSize.Initialize( resizeContainerSize );
			resizedDimensions = manager.GetLayoutItemDimensions( calcSize, null );
		}

		/// <summary>
		/// The grid bag layout that holds the item: the layout itself, else the layout of one of
		/// the groups it holds; null for none.
		/// </summary>
		private static GridBagLayoutManager FindLayoutManager( LayoutManagerBase manager, ILayoutItem item )
		{
			GridBagLayoutManager gridBagManager = manager as GridBagLayoutManager;
			if ( null == gridBagManager )
				return null;

			if ( gridBagManager.LayoutItems.IndexOf( item ) >= 0 )
				return gridBagManager;

			for ( int i = 0; i < gridBagManager.LayoutItems.Count; i++ )
			{
				GroupLayoutItemBase groupItem = gridBagManager.LayoutItems[i] as GroupLayoutItemBase;
				if ( null == groupItem )
					continue;

				GridBagLayoutManager groupManager = UltraGridBand.FindLayoutManager( groupItem.LayoutManager, item );
				if ( null != groupManager )
					return groupManager;
			}

			return null;
		}

		#endregion // GetLayoutResizeItems

		#region GetLayoutItemResizeRange

		/// <summary>
		/// The range the item of the row layout may be resized in: at least its minimum size, at
		/// most its column's maximum width (0: no maximum); the height has no maximum.
		/// </summary>
		internal void GetLayoutItemResizeRange( ILayoutItem item, Size containerSize,
			ref int minWidth, ref int maxWidth, ref int minHeight, ref int maxHeight )
		{
			this.GetLayoutItemResizeRange( null, item, containerSize, ref minWidth, ref maxWidth, ref minHeight, ref maxHeight );
		}

		internal void GetLayoutItemResizeRange( UIElement elem, ILayoutItem item, Size containerSize,
			ref int minWidth, ref int maxWidth, ref int minHeight, ref int maxHeight )
		{
			GridBagLayoutManager manager;
			Size preferredSize;
			GridBagLayoutItemDimensionsCollection dimensions;
			GridBagLayoutItemDimensionsCollection resizedDimensions;

			this.GetLayoutResizeItems( elem, ref item, containerSize, out manager, out preferredSize, out dimensions, out resizedDimensions, false );

			if ( null == manager || null == item )
				return;

			Size minimumSize = item.MinimumSize;
			minWidth = Math.Max( 0, minimumSize.Width );
			minHeight = Math.Max( 0, minimumSize.Height );
			maxHeight = 0;

			UltraGridColumn column = GridUtils.GetColumnFromLayoutItem( item );
			maxWidth = null != column ? Math.Max( 0, column.MaxWidth ) : 0;

			// The maximum never falls below the minimum.
			if ( maxWidth > 0 && maxWidth < minWidth )
				maxWidth = minWidth;
		}

		#endregion // GetLayoutItemResizeRange

		#region Preferred sizes of the layout items

		/// <summary>
		/// The size the row layout gives the item when it has the room.
		/// </summary>
		internal Size GetLayoutItemPreferredSize( ILayoutItem item )
		{
			return item.PreferredSize;
		}

		/// <summary>
		/// Sets the preferred size the item's row layout info keeps for it: the label size for a
		/// header, else the cell size. Only the dimensions asked for change.
		/// </summary>
		internal void SetLayoutItemPreferredSize( ILayoutItem item, Size preferredSize, bool setWidth, bool setHeight )
		{
			if ( !setWidth && !setHeight )
				return;

			bool isLabel;
			RowLayoutColumnInfo info = UltraGridBand.GetLayoutItemInfo( item, out isLabel );
			if ( null == info )
				return;

			Size current = isLabel ? info.PreferredLabelSize : info.PreferredCellSize;
			Size newSize = new Size( setWidth ? preferredSize.Width : current.Width, setHeight ? preferredSize.Height : current.Height );

			if ( isLabel )
				info.PreferredLabelSize = newSize;
			else
				info.PreferredCellSize = newSize;
		}

		/// <summary>
		/// The row layout info that keeps the item's sizes, and whether the item is its label.
		/// </summary>
		private static RowLayoutColumnInfo GetLayoutItemInfo( ILayoutItem item, out bool isLabel )
		{
			isLabel = false;

			if ( item is HeaderBase )
			{
				isLabel = true;
				IProvideRowLayoutColumnInfo provider = ( (HeaderBase)item ).RowLayoutColumnInfoProvider;
				return null != provider ? provider.RowLayoutColumnInfo : null;
			}

			if ( item is GroupLayoutItemBase )
				return ( (GroupLayoutItemBase)item ).Group.RowLayoutGroupInfo;

			UltraGridColumn column = GridUtils.GetColumnFromLayoutItem( item );
			return null != column ? column.RowLayoutColumnInfo : null;
		}

		/// <summary>
		/// Makes the sizes the items were laid out at their preferred sizes, so the next layout
		/// starts from them: the widths and the heights as asked, the labels' too with
		/// includeLabels; the item to skip keeps its own.
		/// </summary>
		internal void SetAutoFitColumnsPreferredSizeOverrides( GridBagLayoutManager manager, GridBagLayoutItemDimensionsCollection dimensions,
			ILayoutItem skipItem, bool setWidths, bool setHeights, bool includeLabels )
		{
			if ( null == manager || null == dimensions )
				return;

			for ( int i = 0; i < manager.LayoutItems.Count; i++ )
			{
				ILayoutItem item = manager.LayoutItems[i];

				if ( null == item || item == skipItem || !dimensions.Exists( item ) )
					continue;

				if ( !includeLabels && item is HeaderBase )
					continue;

				this.SetLayoutItemPreferredSize( item, dimensions[item].Bounds.Size, setWidths, setHeights );
			}
		}

		#endregion // Preferred sizes of the layout items
	}
}
