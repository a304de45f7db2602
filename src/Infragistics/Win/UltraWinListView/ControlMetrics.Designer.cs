using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
namespace Infragistics.Win.UltraWinListView
{
	internal class ControlMetrics
	{
		#region Members

		UltraListView		listView;

		private int columnHeaderAreaHeight;

		private Size containerSize = Size.Empty;
		
		internal static readonly Size columnHeaderImagePadding = new Size( 2, 2 );
		internal static readonly Size columnHeaderTextPadding = new Size( 3, 3 );

		internal static readonly Size sortIndicatorSize = new Size( 9, 5 );
		internal static readonly Size sortIndicatorPadding = new Size( 3, 3 );

		internal static readonly int minimumColumnWidth = 10;
		#endregion //Members
		
		#region Constructor

		internal ControlMetrics( UltraListView listView )			
		{
			this.listView = listView;
		}
		#endregion //Constructor
		
		#region Properties
		private Size ControlSizeMinusBorders
		{
			get
			{
				Size controlSize = this.listView.Size;
				UltraListViewUIElement uiElement = listView.UIElement;
		
				UIElementBorderStyle borderStyle = uiElement.BorderStyle;
		
				UIElementBorderWidths borders = DrawUtility.CalculateBorderWidths( borderStyle, Border3DSide.All );
		
				controlSize.Width -= borders.Left + borders.Right;
				controlSize.Height -= borders.Top + borders.Bottom;
		
				return controlSize;
			}
		}

		public int ColumnHeaderAreaHeight
		{
			get
			{
				if (this.listView.View == UltraListViewStyle.Details &&
					this.listView.ViewSettingsDetails.ColumnHeadersVisible)
				{
					if (this.columnHeaderAreaHeight == 0)
					{
						AppearanceData appData = new AppearanceData();
						AppearancePropFlags flags = AppearancePropFlags.FontData;

						this.listView.ResolveColumnHeaderAppearance(ref appData, ref flags);

						// We need to consider the font for the appearance, if any.
						Font headerFont = null;
						Font resolvedFont = this.listView.Font;

						if (appData.HasFontData)
						{
							headerFont = appData.CreateFont(resolvedFont);

							if (headerFont != null)
								resolvedFont = headerFont;
						}

						int height = (int)Math.Ceiling((double)resolvedFont.Height);

						// add the padding
						height += ControlMetrics.columnHeaderTextPadding.Height * 2;

						// clean up
						if (headerFont != null)
							headerFont.Dispose();

						// ok check the image size
						Size imageSize = this.listView.ViewSettingsDetails.ColumnHeaderImageSize;

						int imageHeight = imageSize.Height;

						// add the padding
						imageHeight += ControlMetrics.columnHeaderImagePadding.Height * 2;

						// see which is taller
						height = Math.Max( height, imageHeight );

						this.columnHeaderAreaHeight = this.listView.AdjustForTouchMode( height );
					}

					return this.columnHeaderAreaHeight;
				}

				return 0;
			}
		}

		public int ColumnHeaderAreaWidth
		{
			get
			{
				Size containerSize = this.ItemContainerSize;

				int columnHeaderAreaWidth = containerSize.Width;

				Size vpSize = this.ItemViewableAreaSize;
				columnHeaderAreaWidth = Math.Max(columnHeaderAreaWidth, vpSize.Width);

				return columnHeaderAreaWidth;
			}
		}

		public int DummyColumnHeaderWidth
		{
			get
			{
				if (this.listView.View != UltraListViewStyle.Details)
					return 0;

				Size containerSize = this.ItemContainerSize;
				int containerWidth = containerSize.Width;
				int colAreaWidth   = this.ColumnHeaderAreaWidth;

				return Math.Max( colAreaWidth - containerWidth, 0 );
			}
		}

		public Size ItemViewableAreaSize
		{
			get
			{
				// We can't precalc this because the control's size may have been
				// updated since we calculated it
				//
				Size viewableAreaSize = this.ControlSizeMinusBorders;

				int heightOfHorzScrollBar = this.NeedsScrollbarHorizontal
					? this.HorizontalScrollBarHeight
					: 0;

				int widthOfVertScrollBar = this.NeedsScrollbarVertical
					? this.VerticalScrollBarWidth
					: 0;

				viewableAreaSize.Width -= widthOfVertScrollBar;
				viewableAreaSize.Height -= heightOfHorzScrollBar;

				if (this.listView.View == UltraListViewStyle.Details)
					viewableAreaSize.Height -= this.ColumnHeaderAreaHeight;

				// check to make sure we don't have a negative value
				viewableAreaSize.Width = Math.Max(viewableAreaSize.Width, 0);
				viewableAreaSize.Height = Math.Max(viewableAreaSize.Height, 0);

				return viewableAreaSize;
			}
		}
		
		public Size ItemContainerSize
		{
			get
			{
				// check the cache first
				if ( this.containerSize.IsEmpty )
				{
					Size viewableAreaSize = this.ControlSizeMinusBorders;
					
					int totalWidth = 0;
					int totalHeight = 0;

					//figure out what's the maximum height a vertical scrollbar
					// can have. This should be the same on both Windows XP and Windows 2000
					int vScrollBarHeight = this.VerticalScrollBarWidth;

					GroupMetrics groupMetrics = this.listView.GroupMetrics;
					bool groupsVisible = this.listView.ShowGroupsResolved;

					// if we are in an iconic view, we need to determine the number
					// of items that will fit in the available area given the size of
					// the items (iconic).
					//
					if (this.listView.IsViewIconic)
					{							
						if (groupsVisible)
						{
							VisibleGroupsCollection groups = this.listView.VisibleGroups;
							int groupCount = groups.Count;
							System.Diagnostics.Debug.Assert(groupCount > 0, "Group count is 0 but group should be visible?");

							Size itemSize = this.listView.ItemSettingsResolved.GetItemSizeIconic(false);

							totalWidth = 0;

							for (int i = 0; i < groupCount; i++)
							{
								UltraListViewGroup group = groups[i];
	
								int itemCount = group.VisibleItems.Count;

								totalWidth = Math.Max(totalWidth, itemCount * itemSize.Width);
							}

							// if we have more items than can fit on the available width, allow
							// room for a vertical scrollbar when we try to determine if a scrollbar
							// will actually be needed
							bool canFitHoriz = totalWidth + vScrollBarHeight <= viewableAreaSize.Width;
							int horzWidth = canFitHoriz 
								? viewableAreaSize.Width
								: viewableAreaSize.Width - vScrollBarHeight;
							
							int itemsPerRow = horzWidth / itemSize.Width;

							// make sure we fit atleast one item per row.
							itemsPerRow = Math.Max(itemsPerRow, 1);
							
							for (int i = 0; i < groupCount; i++)
							{
								UltraListViewGroup group = groups[i];
								
								// for every N items add a row of the height of the item.
								// one the items have all been displayed for that group
								// add the group header height. 
								//
								int itemCount = group.VisibleItems.Count;

								int itemHeights = (int)Math.Ceiling( itemCount / (double)itemsPerRow ) * itemSize.Height;								

								int groupHeaderHeight = groupMetrics.GetGroupHeaderHeight( group );

								itemHeights += groupHeaderHeight;

								totalHeight += itemHeights;
							}

							// totalWidth and totalHeight were calculated leaving room for a vertical
							// scrollbar. If the height needed to display all the items is smaller than
							// the available height, we have more horizontal space available, so
							// recalculate totalHeight by using viewableAreaSize.Width instead of horzWidth.
							//
							if ( totalHeight < viewableAreaSize.Height && !canFitHoriz )
							{
								horzWidth = viewableAreaSize.Width;               
								itemsPerRow = horzWidth / itemSize.Width;

								// make sure we fit atleast one item per row.
								itemsPerRow = Math.Max(itemsPerRow, 1);

								totalHeight = 0;

							
								for (int i = 0; i < groupCount; i++)
								{
									UltraListViewGroup group = groups[i];
								
									// for every N items add a row of the height of the item.
									// one the items have all been displayed for that group
									// add the group header height. 
									//
									int itemCount = group.VisibleItems.Count;

									int itemHeights = (int)Math.Ceiling( itemCount / (double)itemsPerRow ) * itemSize.Height;
									
									int groupHeaderHeight = groupMetrics.GetGroupHeaderHeight( group );

									itemHeights += groupHeaderHeight;

									totalHeight += itemHeights;
								}
							}

							totalWidth = viewableAreaSize.Width;
							totalWidth -= ( totalHeight > viewableAreaSize.Height ) ? vScrollBarHeight : 0;

							this.containerSize = new Size(totalWidth, totalHeight);
						}
						else
							this.containerSize = this.GetContainerSizeIconic(this.listView.VisibleItems);
					}
					else if (groupsVisible)
					{
						VisibleGroupsCollection groups = this.listView.VisibleGroups;

						int count = groups.Count;

						for (int i = 0; i < count; i++)
						{
							UltraListViewGroup group = groups[i];
							Size groupItemSize = this.GetContainerSizeList((VisibleItemsCollection)group.VisibleItems, true);

							totalWidth = Math.Max(totalWidth, groupItemSize.Width);

							totalHeight += groupItemSize.Height;

							int groupHeaderHeight = groupMetrics.GetGroupHeaderHeight(group);

							totalHeight += groupHeaderHeight;
						}

						this.containerSize = new Size(totalWidth, totalHeight);
					}
					else
						this.containerSize = this.GetContainerSizeList(this.listView.VisibleItems);
				}

				return this.containerSize;
			}
		}

		public bool NeedsScrollbarHorizontal
		{
			get
			{
				// We can't precalc this because the control's size may have been
				// updated since we calculated it
				//
				if (this.listView.IsViewIconic)
				{
					ItemSettingsResolved settings = this.listView.ItemSettingsResolved;

					if (settings.Alignment == ItemAlignment.LeftToRight)
						return false;

					Size containerSize = this.ItemContainerSize;
					Size viewableAreaSize = this.ControlSizeMinusBorders;

					int viewableWidth = viewableAreaSize.Width;
					int containerWidth = containerSize.Width;

					if (containerWidth == settings.ItemSize.Width)
						return false;

					return containerWidth > viewableWidth;
				}

				bool needsHorizontal = false, needsVertical = false;
				this.GetScrollbarVisibilityList(out needsHorizontal, out needsVertical);

				return needsHorizontal;
			}
		}

		public bool NeedsScrollbarVertical
		{
			get
			{
				// We can't precalc this because the control's size may have been
				// updated since we calculated it
				//
				if (this.listView.IsViewIconic)
				{
					ItemSettingsResolved settings = this.listView.ItemSettingsResolved;

					if (settings.Alignment == ItemAlignment.TopToBottom)
						return false;

					Size containerSize = this.ItemContainerSize;
					Size viewableAreaSize = this.ControlSizeMinusBorders;

					int viewableHeight = viewableAreaSize.Height;
					int containerHeight = containerSize.Height;

					if (containerHeight == settings.ItemSize.Height)
						return false;

					return containerSize.Height > viewableHeight;
				}

				bool needsHorizontal = false, needsVertical = false;
				this.GetScrollbarVisibilityList(out needsHorizontal, out needsVertical);

				return needsVertical;
			}
		}

		public int ItemBorderOverlap
		{
			get
			{
				UIElementBorderStyle borderStyle = this.listView.ItemSettingsResolved.BorderStyle;

				switch (borderStyle)
				{
					case UIElementBorderStyle.Solid:
					case UIElementBorderStyle.Inset:
					case UIElementBorderStyle.Raised:
					case UIElementBorderStyle.Rounded1:
					case UIElementBorderStyle.TwoColor:
						{
							// have a one pixel border
							//
							return 1;
						}

					default:
						{
							// no vertical offset.
							//
							return 0;
						}
				}
			}
		}

		internal int HorizontalScrollBarHeight
		{
			get 
			{ 
				if (this.listView != null)
				{
					UltraWinScrollBar.ScrollBarLook resolvedScrollBarLook = this.listView.GetScrollBarLookIfAllocated();
					return UltraWinScrollBar.ScrollBarLook
						.GetHorizontalScrollBarHeightResolved(this.listView, resolvedScrollBarLook, listView.ComponentRole);
				}
				return ScaledSystemInformation.GetHorizontalScrollBarHeight( this.listView );
			}
		}

		internal	int VerticalScrollBarWidth
		{
			get 
			{ 
				if (this.listView != null)
				{
					UltraWinScrollBar.ScrollBarLook resolvedScrollBarLook = this.listView.GetScrollBarLookIfAllocated();
					return UltraWinScrollBar.ScrollBarLook
						.GetVerticalScrollBarWidthResolved(this.listView, resolvedScrollBarLook, listView.ComponentRole);
				}
				return ScaledSystemInformation.GetVerticalScrollBarWidth( this.listView );
			}
		}
		#endregion //Properties
		
		#region Methods
		/// <summary>
		/// determines if we need scrollbars for a non-iconic view.
		/// </summary>
		/// <param name="needsHorizontal"></param>
		/// <param name="needsVertical"></param>
		private void GetScrollbarVisibilityList( out bool needsHorizontal, out bool needsVertical )
		{
			Size containerSize = this.ItemContainerSize;
			Size viewableAreaSize = this.ControlSizeMinusBorders;

			viewableAreaSize.Height -= this.ColumnHeaderAreaHeight;

			needsHorizontal = false;
			needsVertical = false;

			// first determine if there are regions past the outermost
			// items.
			//
			int widthDiff  = Math.Max(containerSize.Width - viewableAreaSize.Width, 0);
			int heightDiff = Math.Max(containerSize.Height - viewableAreaSize.Height, 0);

			// set a reasonable size for scrollbars based on whether
			// we are in multi-column mode or not.
			//
			int widthOfVertScrollBar   = this.VerticalScrollBarWidth;
			int heightOfHorizScrollBar = this.HorizontalScrollBarHeight;

			// We don't need a horizonal scrollbar for the list if the
			// user called for a single column.
			//
			if (this.listView.View == UltraListViewStyle.List)
			{
				if (!this.listView.ViewSettingsList.MultiColumn)
				{
					heightOfHorizScrollBar = 0;
				}
			}

			// Don't show the horz scrollbar in detail view if auto fit is on.
			if (this.listView.View == UltraListViewStyle.Details &&
				this.listView.ViewSettingsDetails.AutoFitColumnsResolved)
			{
				heightOfHorizScrollBar = 0;
			}

			bool canFitHoriz = widthDiff > widthOfVertScrollBar;
			bool canFitVert = heightDiff > heightOfHorizScrollBar;

			ItemSettingsResolved settings = this.listView.ItemSettingsResolved;

			if (settings.IsMultiColumnList)
			{
				// determine the width
				int wWidth = settings.ColumnWidthList;

				if (containerSize.Width <= viewableAreaSize.Width || containerSize.Width == wWidth)
				{
					needsHorizontal = false;
					needsVertical = false;

					return;
				}
				else
					canFitVert = false;
			}


			if (canFitHoriz && canFitVert)
			{
				needsHorizontal = needsVertical = true;
				return;
			}

			// We need to consider vertical scrollbar when calculating 
			// whether a horizontal scrollbar is needed and vice versa.
			//
			if ( canFitHoriz )
				viewableAreaSize.Height -= heightOfHorizScrollBar;
			if ( canFitVert )
				viewableAreaSize.Width -= widthOfVertScrollBar;

			int vertDiff  = viewableAreaSize.Height - containerSize.Height;
			int horzDiff = viewableAreaSize.Width - containerSize.Width;

			// Check for regions beyond the outermost items
			//
			if ( !( canFitHoriz || canFitVert ) && 
				( vertDiff < 0 || vertDiff < heightOfHorizScrollBar) &&
				( horzDiff < 0 || horzDiff < widthOfVertScrollBar ) )
			{
				needsHorizontal = true;
				needsVertical = true;
			}
			else
			{
				widthDiff  = Math.Max(containerSize.Width - viewableAreaSize.Width, 0);
				heightDiff = Math.Max(containerSize.Height - viewableAreaSize.Height, 0);

				needsHorizontal = widthDiff > 0;
				needsVertical = heightDiff > 0;
			}

			if (settings.IsMultiColumnList)
				needsVertical = false;
			else if (this.listView.View == UltraListViewStyle.List && !this.listView.ViewSettingsList.MultiColumn)
				needsHorizontal = false;

			// Don't show the horz scrollbar in detail view if auto fit is on.
			//
			if (this.listView.View == UltraListViewStyle.Details &&
				this.listView.ViewSettingsDetails.AutoFitColumnsResolved)
			{
				needsHorizontal = false;
			}
		}

		/// <summary>
		/// Returns the item below or before the position that is the specified distance from the current top of the control.
		/// </summary>
		/// <param name="scrollPosition">The size of the scrollbar</param>
		/// <param name="pixelOffset">The distance from the top of the control to the item (always 0 in iconic)</param>
		/// <returns>The item that's first for the current scrolled position. If the listview has groups returns a UltraListViewGroup object.</returns>
		public object GetFirstVisibleGroupOrItem( int scrollPosition, out int pixelOffset )	
		{
			// ok being in iconic view we can compute this for more quickly.
			//
			pixelOffset = 0;

			Size containerSize = this.ItemContainerSize;

			// determine the dimensions of an iconic item
			//
			ItemSettingsResolved settings = this.listView.ItemSettingsResolved;

			// We need to handle the two modes and account for a resized 
			// view.
			//
			bool isIconic = this.listView.IsViewIconic;

			Size iconicSize = Size.Empty;

			if (isIconic)
			{
				iconicSize = settings.GetItemSizeIconic(false);
			}
			else
			{
				iconicSize = new Size(containerSize.Width, this.listView.ItemMetrics.ItemHeightList);
			}

			// Only use the group alignment if the list is iconic. In a list style
			// the items are directly below in a single column.
			//
			ItemAlignment alignment = isIconic ? settings.Alignment : ItemAlignment.TopToBottom;
			
			bool groupsVisible = this.listView.ShowGroupsResolved;

			// add the offsets of any groups
			//
			VisibleItemsCollection visibleItems = this.listView.VisibleItems;
			int itemCount = visibleItems.Count;

			// if we have no items jump out
			if (itemCount == 0)
				return null;

			// determine how many items are on a row
			int itemsPerRow = 0;
			int itemXOffset = 0;

			if (isIconic)
			{
				if (alignment == ItemAlignment.LeftToRight)
				{
					itemsPerRow = iconicSize.Width <= 0 ? 0 : containerSize.Width / iconicSize.Width;
					itemXOffset = iconicSize.Height;
				}				
				else
				{
					itemsPerRow = iconicSize.Height <= 0 ? 0 : containerSize.Height / iconicSize.Height;
					itemXOffset = iconicSize.Width;
				}					
			}
			else
			{
				// each item in a list is on its own line.
				//
				itemsPerRow = 1;

				itemXOffset = this.listView.ItemMetrics.ItemHeightList;
			}

			// ensure that we get at least one item per row
			itemsPerRow = Math.Max(itemsPerRow, 1);

			object retObject = null;

			if (groupsVisible)
			{
				VisibleGroupsCollection groups = this.listView.VisibleGroups;
				
				int groupCount = groups.Count;

				GroupMetrics groupMetrics = this.listView.GroupMetrics;

				int curOffset = scrollPosition;

				int i;

				// loop through the items adding the group and item sizes
				//
				for (i = 0; i < groupCount; i++)
				{
					UltraListViewGroup group = groups[i];

					// add the group header
					int groupHeight = groupMetrics.GetGroupHeaderHeight(group);
					
					// add the item height * number of items
					int groupItemCount = group.VisibleItems.Count;

					int iconHeightAmt = (int)Math.Ceiling(groupItemCount / (double)itemsPerRow) * itemXOffset;
					
					int totalGroupOffset = groupHeight + iconHeightAmt;

					if (curOffset < totalGroupOffset)
					{
						pixelOffset = curOffset;
						retObject = group;
						break;
					}
					else
					{
						curOffset -= totalGroupOffset;						
					}
				}
			}
			else
			{
				bool isMultiColumn = settings.IsMultiColumnList;

				// in the iconic view just display a location in the collection based on the current
				// scrollbar position and the size of the amount scrolled
				//
				if (!isMultiColumn)
				{
					// figure out how many rows we've scrolled thru.
					int fullRowsScrolled = scrollPosition / itemXOffset;

					// check the remainder to setup the pixel offset
					//
					if (fullRowsScrolled > 0 && itemXOffset > 0)
						pixelOffset = scrollPosition % (fullRowsScrolled * itemXOffset);
					else
						pixelOffset = scrollPosition;

					// determine the index
					//
					int retIndex = fullRowsScrolled * itemsPerRow;

					// prevent an error when scrolling to the end of the list
					retIndex = Math.Min(retIndex, itemCount - 1);

					retObject = visibleItems[retIndex];
				}
				else
				{
					// compute how many fit on a column
					//
					int itemsPerCol = Math.Max(containerSize.Height / itemXOffset, 1);
					int wForIndex = settings.ColumnWidthList;

					int retInc = ( scrollPosition / wForIndex ) *
							itemsPerCol;

					// When the scroll position is less than a column width the
					// first item is the first visible one.
					//
					if ( scrollPosition >= wForIndex )
						retInc = Math.Min( retInc, itemCount - 1 );
					else
						retInc = 0;

					retObject = visibleItems[retInc];

					// reset the offset
					//					
					pixelOffset = 0;
				}
			}

			pixelOffset *= -1;

			return retObject;
		}

		/// <summary>
		/// Returns the container size for icons (still ignores scrollbars)
		/// </summary>
		public Size GetContainerSizeIconic( VisibleItemsCollection visibleItemsCollection )
		{
			Size controlSize = this.ControlSizeMinusBorders;
			ItemSettingsResolved itemSettings = this.listView.ItemSettingsResolved;
			Size iconicItemSize = itemSettings.GetItemSizeIconic(false);
			ItemAlignment alignment = itemSettings.Alignment;			

			Size retSize = Size.Empty;

			// if no items we just return empty
			//
			int itemCount = visibleItemsCollection.Count;

			if (itemCount != 0)
			{
				if (alignment == ItemAlignment.LeftToRight)
				{
					retSize.Width = controlSize.Width;

					int itemsPerRow = iconicItemSize.Width <= 0 ? 0 : retSize.Width / iconicItemSize.Width;
					
					// make sure we fit atleast one item per row.
					itemsPerRow = Math.Max(itemsPerRow, 1);

					int numOfRows = itemsPerRow <= 0 ? 0 : (int)Math.Ceiling( (double)itemCount / (double)itemsPerRow ) ;

					retSize.Height = numOfRows * iconicItemSize.Height;

					// if the items overlap them make sure that we correctly
					// add the size of a vertical scrollbar to the width
					//
					if (retSize.Height > controlSize.Height)
					{
						retSize.Width -= this.VerticalScrollBarWidth;

						itemsPerRow = iconicItemSize.Width <= 0 ? 0 : retSize.Width / iconicItemSize.Width;
						
						// make sure we fit atleast one item per row.
						itemsPerRow = Math.Max(itemsPerRow, 1);

						numOfRows = itemsPerRow <= 0 ? 0 : (int)Math.Ceiling( (double)itemCount / (double)itemsPerRow ) ;

						retSize.Height = numOfRows * iconicItemSize.Height;
					}
				}
				else
				{
					retSize.Height = controlSize.Height;

					int itemsPerCol = iconicItemSize.Height <= 0 ? 0 : retSize.Height / iconicItemSize.Height;
					
					// make sure we fit atleast one item per col.
					itemsPerCol = Math.Max(itemsPerCol, 1);

					int numOfCols = itemsPerCol <= 0 ? 0 : (int)Math.Ceiling( (double)itemCount / (double)itemsPerCol ) ;

					retSize.Width = numOfCols * iconicItemSize.Width;

					// if the items overlap them make sure that we correctly
					// account for the size of a horizontal scrollbar in the height
					//
					if (retSize.Width > controlSize.Width)
					{
						retSize.Height -= this.HorizontalScrollBarHeight;

						itemsPerCol = iconicItemSize.Height <= 0 ? 0 : retSize.Height / iconicItemSize.Height;
						
						// make sure we fit atleast one item per col.
						itemsPerCol = Math.Max(itemsPerCol, 1);

						numOfCols = itemsPerCol <= 0 ? 0 : (int)Math.Ceiling( (double)itemCount / (double)itemsPerCol ) ;

						retSize.Width = numOfCols * iconicItemSize.Width;
					}
				}
			}
			
			return retSize;
		}

		public Size GetContainerSizeList( VisibleItemsCollection visibleItemsCollection )
		{
			return this.GetContainerSizeList(visibleItemsCollection, true);
		}

		public Size GetContainerSizeList( VisibleItemsCollection visibleItemsCollection, bool calculateWidth )
		{
			Size					controlSize			= this.ControlSizeMinusBorders;
			ItemSettingsResolved	itemSettings		= this.listView.ItemSettingsResolved;
			int						itemCount			= visibleItemsCollection.Count;

			int itemHeight = this.listView.ItemMetrics.ItemHeightList;					
			
			int heightOfHorizScrollBar = this.HorizontalScrollBarHeight;
			int widthOfVertScrollBar   = this.VerticalScrollBarWidth;

			Size retSize = Size.Empty;

			if (this.listView.View == UltraListViewStyle.Details)
			{
				// We need to handle when we have no items so that we don't show the
				// scrollbars unless they are absolutely needed.
				//
				if (itemCount != 0)
				{
					retSize.Height = itemHeight * itemCount;
				}

				if (calculateWidth)
				{
					if (this.listView.ViewSettingsDetails.AutoFitColumnsResolved)
					{
						// Determine if the items would fill the available height. If not,
						// we should not include the width of a potential vertical scrollbar
						// as part of the scroll area.
						//
						int totalHeight = 0;

						if (this.listView.ShowGroupsResolved)
						{
							VisibleGroupsCollection groups = this.listView.VisibleGroups;

							for (int i = 0; i < groups.Count; i++)
							{
								UltraListViewGroup group = groups[i];

								totalHeight += (group.VisibleItems.Count * itemHeight);
								totalHeight += this.listView.GroupMetrics.GetGroupHeaderHeight(group);
							}
						}
						else
						{
							totalHeight = itemHeight * itemCount;
						}

						if (totalHeight <= controlSize.Height - this.ColumnHeaderAreaHeight)
							widthOfVertScrollBar = 0;

						retSize.Width = controlSize.Width - widthOfVertScrollBar;
					}
					else
					{
						VisibleColumnsCollection columns = listView.VisibleColumns;
						int colCount = columns.Count;

						for (int i = 0; i < colCount; i++)
						{
							UltraListViewColumnBase column = columns[i];

							// use the column's size
							retSize.Width += column.SettingsResolved.Width;
						}
					}
				}
			}
			else if (this.listView.ViewSettingsList.MultiColumn)
			{													
				// determine the width
				int wWidth = itemSettings.ColumnWidthList;

				int viewHeight = controlSize.Height;

				// determine how many items we can put in a 'column'
				int itemsPerCol = itemHeight <= 0 ? 1 : viewHeight / itemHeight;

				// Make sure that we have atleast one item per column so that every
				// item is assigned a column.
				itemsPerCol = Math.Max(itemsPerCol, 1);

				// Figure out how many columns we need.
				int itemsPerRow = (int)Math.Ceiling( (double)itemCount / (double)itemsPerCol );

				// do we need a scrollbar
				//
				if (itemsPerRow * wWidth > controlSize.Width)
				{
					viewHeight = controlSize.Height - heightOfHorizScrollBar;
					itemsPerCol = itemHeight <= 0 ? 1 : viewHeight / itemHeight;
					itemsPerCol = Math.Max(itemsPerCol, 1);
					itemsPerRow = (int)Math.Ceiling( (double)itemCount / (double)itemsPerCol );
				}

				// Don't include the borders in the container size.
				retSize.Width = wWidth * itemsPerRow;

				retSize.Height = viewHeight;				
			}
			else
			{
				retSize.Height = itemHeight * itemCount;
				retSize.Width  = controlSize.Width;

				// if the container is bigger then reduces the
				// viewable width then account for a scrollbar
				//
				if (retSize.Height > controlSize.Height)
					retSize.Width -= widthOfVertScrollBar;
			}

			// on last, account for the item overlap
			//
			retSize.Height += this.ItemBorderOverlap;

			return retSize;
		}
		#endregion //Methods

		#region Cache Dirtying

		public void DirtyCache()
		{
			this.DirtyContainerSize();

			this.DirtyColumnHeaderHeight();
		}

		public void DirtyContainerSize()
		{
			this.containerSize = Size.Empty;

			this.listView.ScrollManager.IsDirty = true;
		}

		public void DirtyColumnHeaderHeight()
		{
			this.columnHeaderAreaHeight = 0;
		}

		public Size MeasureString(string text, ref AppearanceData appData)
		{
			return this.MeasureString(text, ref appData, 0, false);
		}

		public Size MeasureString(string text, ref AppearanceData appData, int constrainingWidth, bool wrapText)
		{
			UltraListView listView = this.listView;
			Font fontToUse = null;
			Graphics g = DrawUtility.GetCachedGraphics(listView);
			Font font = listView.Font;

			if (appData.HasFontData)
			{
				fontToUse = appData.CreateFont(font);

				if (fontToUse != null)
					font = fontToUse;
			}

			SizeF textSize = SizeF.Empty;

			if (!wrapText || constrainingWidth == 0)
				textSize = DrawUtility.MeasureString(g, text, font);
			else
				textSize = DrawUtility.MeasureString(g, text, font, constrainingWidth);


			if (fontToUse != null)
				fontToUse.Dispose();

			DrawUtility.ReleaseCachedGraphics(g);

			Size retVal = new Size((int)Math.Ceiling(textSize.Width), (int)Math.Ceiling(textSize.Height));
			return retVal;			
		}

		#endregion //Cache Dirtying
	}
}
