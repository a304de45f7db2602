using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		private bool firstItem;
		private bool firstItemInLevel;
		private int widthDuringDrag;
		private int cellChildElementsCacheVersion;
		private UltraGridColumn nextLinkedListItem;
		private UltraGridColumn prevLinkedListItem;

		#region FirstItem, FirstItemInLevel

		/// <summary>
		/// Whether the column is the leftmost one of its band: set by its group when the band shows
		/// groups, else its header's flag.
		/// </summary>
		internal bool FirstItem
		{
			get
			{
				if ( null != this.band && this.band.GroupsDisplayed )
					return this.firstItem;

				return this.IsHeaderAllocated && this.Header.FirstItem;
			}
			set { this.firstItem = value; }
		}

		/// <summary>
		/// Whether the column is the first one with a width on its level of its group; without
		/// groups the columns are on one level, so the first item of the band.
		/// </summary>
		internal bool FirstItemInLevel
		{
			get
			{
				if ( null != this.band && this.band.GroupsDisplayed )
					return this.firstItemInLevel;

				return this.FirstItem;
			}
			set { this.firstItemInLevel = value; }
		}

		#endregion // FirstItem, FirstItemInLevel

		#region GetActualWidth, GetResizeRange

		/// <summary>
		/// The width the column shows: the width it is being dragged to during a resize drag, else
		/// its width.
		/// </summary>
		internal int GetActualWidth( )
		{
			return this.GetActualWidth( false );
		}

		/// <summary>
		/// The width the column shows; a positive drag width stands for the width while the user
		/// drags the column's edge, unless ignoreDraggingWidth.
		/// </summary>
		internal int GetActualWidth( bool ignoreDraggingWidth )
		{
			if ( this.widthDuringDrag > 0 && !ignoreDraggingWidth )
				return this.widthDuringDrag;

			return this.Width;
		}

		/// <summary>
		/// The narrowest and widest the user may size the column to: the range its group leaves
		/// it when the band shows groups, else its MinWidth and MaxWidth (0 for no maximum).
		/// </summary>
		internal void GetResizeRange( ref int minWidth, ref int maxWidth )
		{
			minWidth = maxWidth = 0;

			UltraGridGroup group = this.Group;
			if ( null != group && null != this.band && this.band.GroupsDisplayed )
			{
				group.GetColumnWidthRange( true, true, this, ref minWidth, ref maxWidth );
				return;
			}

			minWidth = this.MinWidthActual;
			maxWidth = this.MaxWidthActual;
		}

		#endregion // GetActualWidth, GetResizeRange

		#region GetDisplayLevel

		/// <summary>
		/// The level of the row the column's cells and header show on: its level, within the
		/// levels the band shows.
		/// </summary>
		internal int GetDisplayLevel( )
		{
			if ( null == this.band )
				return 0;

			int levels = this.band.ActualColDisplayLevels;
			int level = this.LevelResolved;

			return level < levels ? level : Math.Max( 0, levels - 1 );
		}

		#endregion // GetDisplayLevel

		#region CalculateHeaderRect

		/// <summary>
		/// The rect of the column's header within its group's column headers: at its level, as
		/// wide as the column; and the rect of its sort indicator at the right of it, empty when
		/// the column shows none.
		/// </summary>
		internal void CalculateHeaderRect( ref Rectangle labelRect, ref Rectangle sortIndicatorRect,
			BandHeadersUIElement.BandHeaderMetricsCache bandHeaderMetricsCache )
		{
			int levels = Math.Max( 1, this.band.ActualColDisplayLevels );
			int headerHeight = null != bandHeaderMetricsCache
				? bandHeaderMetricsCache.ColumnHeaderHeight
				: this.band.GetColumnHeaderHeight( );
			int levelHeight = headerHeight / levels;

			labelRect = new Rectangle( 0, this.GetDisplayLevel( ) * levelHeight, this.GetActualWidth( false ), levelHeight );

			if ( SortIndicator.Ascending == this.SortIndicator || SortIndicator.Descending == this.SortIndicator )
			{
				int indicatorWidth = this.Layout.SORT_INDICATOR_ELEMENT_WIDTH;
				sortIndicatorRect = new Rectangle( labelRect.Right - indicatorWidth - 2, labelRect.Top, indicatorWidth, labelRect.Height );
			}
			else
				sortIndicatorRect = Rectangle.Empty;
		}

		#endregion // CalculateHeaderRect

		#region Text widths

		/// <summary>
		/// The width the column's header needs: its caption in the header font with the header's
		/// frame, adornments, sort indicator and check box, at most maxWidth when positive.
		/// </summary>
		internal int CalculateHeaderTextWidth( int maxWidth )
		{
			return this.CalculateHeaderTextWidth( maxWidth, false );
		}

		/// <summary>
		/// The width of the column header's caption in the header font, with the header's frame
		/// and adornments unless textOnly; at most maxWidth when positive.
		/// </summary>
		internal int CalculateHeaderTextWidth( int maxWidth, bool textOnly )
		{
			UltraGridLayout layout = this.Layout;
			if ( null == layout || null == layout.Grid )
				return 0;

			AppearanceData appData = new AppearanceData( );
			this.Header.ResolveAppearance( ref appData, AppearancePropFlags.FontData );

			string caption = this.Header.Caption;
			int width = string.IsNullOrEmpty( caption ) ? 0
				: layout.CalculateFontSize( ref appData, caption, -1, this.Header.TextOrientationResolved ).Width;

			if ( !textOnly )
			{
				width += HeaderStyle.WindowsXPCommand == this.band.HeaderStyleResolved ? 7 : 3;
				width += this.WidthOfHeaderAdornments;
				width += layout.SORT_INDICATOR_ELEMENT_WIDTH + 2;

				if ( this.ContainsVisibleHeaderCheckBoxOnLeftOrRight )
					width += this.band.GetHeaderCheckBoxSize( GlyphType.CheckBox, layout.UIElementInternal ).Width;
			}

			return maxWidth > 0 ? Math.Min( width, maxWidth ) : width;
		}

		/// <summary>
		/// The width of the text of the row's cell of the column, measured in the cell's font with
		/// the string format; at most maxWidth when positive.
		/// </summary>
		internal int CalculateCellTextWidth( UltraGridRow row, Graphics gr, StringFormat stringFormat, int maxWidth )
		{
			UltraGridLayout layout = this.Layout;
			if ( null == row || null == layout || null == layout.Grid )
				return 0;

			string text = this.GetCellText( row );
			if ( string.IsNullOrEmpty( text ) )
				return 0;

			AppearanceData appData = new AppearanceData( );
			row.ResolveCellAppearance( this, ref appData, AppearancePropFlags.FontData );

			return this.MeasureTextWidth( gr, text, ref appData, stringFormat, maxWidth );
		}

		/// <summary>
		/// The widest text of the summaries shown under the column for the summary row's rows
		/// collection.
		/// </summary>
		internal int CalculateMaxSummaryTextWidth( int maxWidth, UltraGridRow summaryRow )
		{
			return null != summaryRow ? this.CalculateMaxSummaryTextWidth( maxWidth, summaryRow.ParentCollection ) : 0;
		}

		/// <summary>
		/// The widest text of the rows collection's summaries that are shown under the column, in
		/// their font; at most maxWidth when positive.
		/// </summary>
		internal int CalculateMaxSummaryTextWidth( int maxWidth, RowsCollection rows )
		{
			UltraGridLayout layout = this.Layout;
			if ( null == rows || null == layout || null == layout.Grid )
				return 0;

			int width = 0;
			SummaryValuesCollection summaryValues = rows.SummaryValues;

			for ( int i = 0; i < summaryValues.Count; i++ )
			{
				SummaryValue summaryValue = summaryValues[ i ];

				if ( this != summaryValue.SummarySettings.SummaryPositionColumnResolved )
					continue;

				string text = summaryValue.SummaryText;
				if ( string.IsNullOrEmpty( text ) )
					continue;

				AppearanceData appData = new AppearanceData( );
				AppearancePropFlags flags = AppearancePropFlags.FontData;
				summaryValue.ResolveAppearance( ref appData, ref flags );

				width = Math.Max( width, this.MeasureTextWidth( null, text, ref appData, null, maxWidth ) );

				if ( maxWidth > 0 && width >= maxWidth )
					return maxWidth;
			}

			return width;
		}

		/// <summary>
		/// The width of the text in the font of the appearance data, with the grid's font for
		/// what it leaves unset; at most maxWidth when positive.
		/// </summary>
		private int MeasureTextWidth( Graphics gr, string text, ref AppearanceData appData, StringFormat stringFormat, int maxWidth )
		{
			UltraGridLayout layout = this.Layout;
			Font font = layout.Grid.Font;
			Font appFont = appData.CreateFont( font );
			Graphics graphics = null != gr ? gr : layout.GetCachedGraphics( );

			try
			{
				int width = layout.MeasureString( graphics, text, null != appFont ? appFont : font,
					maxWidth > 0 ? maxWidth : 0, stringFormat ).Width;

				return maxWidth > 0 ? Math.Min( width, maxWidth ) : width;
			}
			finally
			{
				if ( null != appFont )
					appFont.Dispose( );

				if ( null == gr )
					layout.ReleaseCachedGraphics( graphics );
			}
		}

		#endregion // Text widths

		#region AutoFitExtendLastColumn_WidthDelta

		/// <summary>
		/// How much wider than its width the column shows when it is the last column and the
		/// layout extends the last column to the right edge of the column scroll region.
		/// </summary>
		internal int AutoFitExtendLastColumn_WidthDelta
		{
			get
			{
				UltraGridLayout layout = this.Layout;
				if ( null == layout || null == this.band || !layout.AutoFitExtendLastColumn
					|| !this.IsHeaderAllocated || !this.Header.LastItem )
					return 0;

				ColScrollRegion colScrollRegion = layout.ColScrollRegions[ 0 ];
				int headerRight = this.Header.OverallOrigin + this.Header.Extent - colScrollRegion.Position;

				return Math.Max( 0, colScrollRegion.Extent - headerRight );
			}
		}

		#endregion // AutoFitExtendLastColumn_WidthDelta

		#region ClearFontCache, DirtyHasColSpan

		/// <summary>
		/// Forgets the sizes measured in the column's fonts, so they are measured again, and
		/// dirties the column metrics.
		/// </summary>
		internal void ClearFontCache( )
		{
			this.ClearFontCache( true );
		}

		/// <summary>
		/// Forgets the sizes measured in the column's fonts; the column scroll regions' metrics
		/// are dirtied as well when dirtyColMetrics.
		/// </summary>
		internal void ClearFontCache( bool dirtyColMetrics )
		{
			this.cachedCardLabelSize = Size.Empty;
			this.cachedCellSizeDefault = Size.Empty;

			// A version that matches none makes the next card label check measure again.
			this.verifiedColumnHeaderHeightVersionNumber = -1;

			UltraGridLayout layout = this.Layout;
			if ( dirtyColMetrics && null != layout && null != layout.ColScrollRegions )
			{
				layout.DirtyGridElement( true );
				layout.ColScrollRegions.DirtyMetrics( );
			}
		}

		/// <summary>
		/// Makes the layout find again whether any column spans more than one sync position.
		/// </summary>
		internal void DirtyHasColSpan( )
		{
			UltraGridLayout layout = this.Layout;
			if ( null != layout )
				layout.needToVerifyColSpan = true;
		}

		#endregion // ClearFontCache, DirtyHasColSpan

		#region CellChildElementsCacheVersion

		/// <summary>
		/// Changes whenever the layout's cell child elements version changes or the column's own
		/// is bumped; a cell element of the column positions its children again when it differs
		/// from the one it was built for.
		/// </summary>
		internal int CellChildElementsCacheVersion
		{
			get
			{
				UltraGridLayout layout = this.Layout;
				return this.cellChildElementsCacheVersion + ( null != layout ? layout.CellChildElementsCacheVersion : 0 );
			}
		}

		/// <summary>
		/// Makes the cell elements of the column alone position their children again.
		/// </summary>
		internal void BumpCellChildElementsCacheVersion( )
		{
			this.cellChildElementsCacheVersion++;
		}

		#endregion // CellChildElementsCacheVersion

		#region InsertAfterLinkedList

		/// <summary>
		/// Links the column after the item in the list of the columns of the synchronized bands
		/// whose widths are kept in step, taking it out of the place it had.
		/// </summary>
		internal void InsertAfterLinkedList( UltraGridColumn item )
		{
			if ( null == item || this == item )
				return;

			if ( null != this.prevLinkedListItem )
				this.prevLinkedListItem.nextLinkedListItem = this.nextLinkedListItem;

			if ( null != this.nextLinkedListItem )
				this.nextLinkedListItem.prevLinkedListItem = this.prevLinkedListItem;

			this.prevLinkedListItem = item;
			this.nextLinkedListItem = item.nextLinkedListItem;

			if ( null != item.nextLinkedListItem )
				item.nextLinkedListItem.prevLinkedListItem = this;

			item.nextLinkedListItem = this;
		}

		#endregion // InsertAfterLinkedList

		#region GroupId, IndexInGroup, HasRowLayoutColumnInfo

		/// <summary>
		/// The internal id of the column's group; the id it was loaded with when the group is not
		/// set yet; 0 for none.
		/// </summary>
		internal int GroupId
		{
			get { return null != this.group ? this.group.InternalID : this.groupId; }
		}

		/// <summary>
		/// The column's position among its group's columns; 0 when it is in no group.
		/// </summary>
		internal int IndexInGroup
		{
			get { return null != this.group ? Math.Max( 0, this.group.Columns.IndexOf( this ) ) : 0; }
		}

		/// <summary>
		/// Whether the column's RowLayoutColumnInfo has been created.
		/// </summary>
		internal bool HasRowLayoutColumnInfo
		{
			get { return null != this.rowLayoutColumnInfo; }
		}

		#endregion // GroupId, IndexInGroup, HasRowLayoutColumnInfo
	}
}
