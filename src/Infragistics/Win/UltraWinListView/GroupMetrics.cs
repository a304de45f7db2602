/*
 * Computes the pixel heights of list view groups. The group header text height is read once from
 * the resolved header font and cached. The full header height adds padding, the separator line and
 * the header margins. GetGroupHeight then either lays the visible items out in rows across the
 * item container (iconic views) or adds the list container height below the header. DirtyCache
 * clears the cached text height so the next read measures it again.
 */
using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Shared;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListView
{
	internal class GroupMetrics
	{
		private UltraListView				listView;
		private int							headerTextHeight;
		
		internal static readonly Size		headerTextPadding;
		internal static readonly Size		headerLineSize;
		internal static readonly int		defaultVerticalHeaderSpacing;
		internal static readonly int		defaultHorizontalHeaderSpacing;

		static GroupMetrics( )
		{
			headerTextPadding				= new Size( 2, 2 );
			headerLineSize					= new Size( 299, 1 );
			defaultVerticalHeaderSpacing	= 12;
			defaultHorizontalHeaderSpacing	= 1;
		}

		internal GroupMetrics( UltraListView listView )
		{
			this.listView = listView;
		}

		public int GroupHeaderTextHeight
		{
			get
			{
				// The field is 0 at first and -1 after DirtyCache, and either value forces a new
				// measurement.
				if ( headerTextHeight <= 0 )
				{					
					AppearanceData appearance = new AppearanceData( );
					AppearancePropFlags requestedProps = AppearancePropFlags.FontData;

					this.listView.ResolveGroupAppearance( ref appearance, ref requestedProps, UltraListViewApplicationStylingRole.ListViewGroupHeader );

					Font fontToUse			= null; 
					Font itemFont			= this.listView.Font;

					if ( appearance.HasFontData )
					{
						fontToUse = appearance.CreateFont( itemFont );
						if ( null != fontToUse )
							itemFont = fontToUse;
					}

					// Only the font made from the appearance is disposed afterwards; the control's
					// own Font is left alone.
					this.headerTextHeight = (int)Math.Ceiling((double)itemFont.Height);

					if ( null != fontToUse )
						fontToUse.Dispose( );
				}

				return this.headerTextHeight;
			}
		}

		public int GroupHeaderTextHeightWithPadding
		{
			get
			{
				// Padding is applied above and below the text, so a text height of 13 gives 13 + 2
				// * 2 = 17.
				return this.GroupHeaderTextHeight + GroupMetrics.headerTextPadding.Height * 2;
			}
		}
		
		public int GetGroupHeaderHeight( UltraListViewGroup group )
		{
			if ( null == group )
				return 0;
			
			// A null group or a hidden header takes up no height at all.
			if ( false == group.HeaderVisibleResolved )
				return 0;

			// The 1-pixel line height from headerLineSize is part of the header.
			return this.GroupHeaderTextHeightWithPadding + GroupMetrics.headerLineSize.Height + group.HeaderMarginsTotalHeightResolved;
		}

		public Size GetGroupSizeIconic( UltraListViewGroup group )
		{
			return this.GetGroupSizeIconic( group, true );
		}

		public Size GetGroupSizeIconic( UltraListViewGroup group, bool includeHeader )
		{
			if ( null == group )
				return Size.Empty;

			int retHeight = includeHeader ? this.listView.GroupMetrics.GetGroupHeaderHeight( group ) : 0;

			Size containerSize  = this.listView.Metrics.ItemContainerSize;
			Size itemSize = this.listView.ItemSettingsResolved.GetItemSizeIconic( false );

			int itemsPerRow = containerSize.Width / itemSize.Width;
			// At least one item per row is kept even when the container is narrower than an item,
			// so the division on the next step never uses zero.
			itemsPerRow = Math.Max( itemsPerRow, 1 );
			int visCount = group.VisibleItems.Count;

			// For example, a container 300 wide with items 80 wide fits 3 per row, so 7 visible
			// items need 3 rows of item height.
			retHeight += (int)Math.Ceiling(visCount / (double)itemsPerRow) * itemSize.Height;
			
			return new Size( containerSize.Width, retHeight );
		}

		public int GetGroupHeight( UltraListViewGroup group )
		{
			int retVal = 0;

			if ( this.listView.IsViewIconic )
			{
				Size groupSizeIconic = this.GetGroupSizeIconic( group );
				retVal = groupSizeIconic.Height;
			}
			else
			{
				retVal = this.GetGroupHeaderHeight( group );

				GroupVisibleItemsCollection visibleItems = group.VisibleItems;
				Size containerSize  = this.listView.Metrics.GetContainerSizeList( visibleItems );

				retVal += containerSize.Height;
			}

			return retVal;
		}

		public void DirtyCache( )
		{
			this.headerTextHeight = -1;
		}
	}
}
