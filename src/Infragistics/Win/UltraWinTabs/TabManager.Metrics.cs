#region Using directives

using System;
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics;

using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Win.UIAutomation;
 
#endregion // Using directives

namespace Infragistics.Win.UltraWinTabs
{
	public partial class TabManager : SubObjectBase, IToolTipItem
	{
		#region AdjustTabsProportionally

		/// <summary>
		/// Distributes an extent change across up to tabsToAdjust visible tabs starting at
		/// startIndex, spreading the remainder over the later tabs, and returns the amount actually
		/// applied. A negative adjustment shrinks tabs, a positive one grows them. priorityTab True
		/// adjusts only priority tabs, False only non-priority tabs, and Default adjusts every
		/// visible tab.
		/// </summary>
		private int AdjustTabsProportionally(IList<ITabItem> tabs,  
			int startIndex, 
			int tabsToAdjust, 
			bool vertical,
			int adjustment, 
			bool expanding, 
			int maxPerTabExtension,
			DefaultableBoolean priorityTab)
		{
			int numTabsAdjusted     = 0;
			int adjustmentPerTab    = 0;
			int numTabItems         = tabs.Count;
			int startingAdjustment  = 0;
			int minWidthResolved    = this.MinTabWidthResolved;
			bool findPriorityTab    = priorityTab == DefaultableBoolean.True;
			bool allTabs            = priorityTab == DefaultableBoolean.Default;

			for ( int i = startIndex; i < numTabItems; ++i )
			{
				ITabItem tab = tabs[ i ];

				if ( tab.Visible &&
						( allTabs ||
						 this.IsPriorityTab( tab ) == findPriorityTab ) )
				{
					TabManager.TabItemMetrics tim = this.GetTabItemMetrics( tab );
					int tabItemExtent;

					if ( vertical )
						tabItemExtent = tim.DisplaySize.Height;
					else
						tabItemExtent = tim.DisplaySize.Width;
						
					// The share is recomputed from what is left, so rounding remainders land on
					// later tabs. For example, an adjustment of -10 over 3 tabs gives -3, then
					// -7/2 = -3, then -4. tabsToAdjust must be greater than numTabsAdjusted here,
					// or this divides by zero.
					adjustmentPerTab = adjustment / ( tabsToAdjust - numTabsAdjusted );

					// When expanding, each tab's share is capped by maxPerTabExtension; zero or
					// less means no cap. With a cap, less than the full adjustment may be applied.
					if ( expanding && maxPerTabExtension > 0 &&
						adjustmentPerTab > maxPerTabExtension )
						adjustmentPerTab = maxPerTabExtension;

					tabItemExtent += adjustmentPerTab;

					// A tab is never shrunk below the minimum tab width. The share is raised by
					// the shortfall, so the returned total reflects what was really applied and
					// can be smaller in magnitude than requested.
					if ( tabItemExtent < minWidthResolved )
					{
						adjustmentPerTab += minWidthResolved - tabItemExtent;
						tabItemExtent    += minWidthResolved - tabItemExtent;
					}

					if ( vertical )
						tim.DisplaySize.Height = tabItemExtent;
					else
						tim.DisplaySize.Width = tabItemExtent;

					startingAdjustment += adjustmentPerTab;
					adjustment         -= adjustmentPerTab;
					numTabsAdjusted++;

					// Stops once the requested number of tabs has been handled or the adjustment
					// is used up.
					if ( numTabsAdjusted == tabsToAdjust || adjustment == 0 )
						return startingAdjustment;
					
					// Stops once the remaining adjustment has crossed zero in the wrong direction,
					// which the minimum-width clamp can cause when shrinking.
					if ( expanding )
					{
						if ( adjustment < 0 )
							return startingAdjustment;
					}
					else if ( adjustment > 0 )
						return startingAdjustment;
				}
			}

			// Reached when fewer matching visible tabs exist from startIndex than tabsToAdjust.
			return startingAdjustment;
		}

		#endregion // AdjustTabsProportionally

		#region BaseBorderStyle

		/// <summary>
		/// Base border style for tabs under the resolved tab style. Any style not listed falls back
		/// to Solid after a debug failure.
		/// </summary>
		internal UIElementBorderStyle BaseBorderStyle
		{
			get
			{
				switch( this.StyleResolved )
				{
					case TabStyle.Standard:
					case TabStyle.PropertyPage:
					case TabStyle.InternetExplorer:
					case TabStyle.IDE:
					case TabStyle.FlatThin:
						return UIElementBorderStyle.Raised;

					case TabStyle.Flat:
					case TabStyle.ButtonsInternetExplorer:
						return UIElementBorderStyle.RaisedSoft;

                    case TabStyle.WindowsForm:
                        return UIElementBorderStyle.None;

					case TabStyle.PropertyPage2003:
					case TabStyle.Cuboid:
					case TabStyle.StateButtons:
					case TabStyle.Wizard:
					case TabStyle.VisualStudio2005:
					case TabStyle.Office2007:
						return UIElementBorderStyle.Solid;

				}
				
				Debug.Fail( "Unhandled TabStyle" );

				return UIElementBorderStyle.Solid;
			}
		}

		#endregion // BaseBorderStyle

		#region CalculateAllMetrics

		/// <summary>
		/// Recomputes all cached tab strip metrics: row height, rows total and visible, each tab's
		/// display size and row number, scroll button area, required and available tab area sizes,
		/// and whether all tabs fit in view. The outer finally always releases the shared Graphics
		/// and records the tab count.
		/// </summary>
		private void CalculateAllMetrics()
		{
			// Cleared up front. The swap-row handling in the finally block sets it again if the
			// last row's first tab changed.
			tabListDirty = false;

			this.tabAreaSizeVersion = this.metricsVersion;

			this.cachedMaxAvailableSize	= this.tabProvider.MaxAvailableTabAreaSize;

			TabStyle tabStyle = this.StyleResolved;
			Margins tabAreaMargins = null;

			// With no area, no visible tabs and no new tab button, or the Wizard style, there is
			// nothing to lay out. Every cached value is reset to empty or zero, so stale sizes are
			// never used.
			if ( this.cachedMaxAvailableSize.IsEmpty ||
				 ( this.cachedVisibleTabCount == 0 &&
				 this.NewTabButtonLocationResolved == NewTabButtonLocation.None ) ||
				 TabStyle.Wizard == tabStyle )
			{
				this.cachedScrollButtonAreaSize = System.Drawing.Size.Empty;
				this.cachedTabAreaSize = System.Drawing.Size.Empty;
				this.cachedTabRowsTotal = 0;
				this.cachedTabRowsVisible = 0;
				this.cachedTabRowHeight = 0;
				this.cachedScrollButtonsRequired = false;
				this.cachedRequiredTabAreaSize = System.Drawing.Size.Empty;
				this.cachedAvailableTabAreaSize = System.Drawing.Size.Empty;
				this.cachedCompressedImageExtent = 0;
				this.cachedCompressedSelectedExtent = 0;
				// Kept in step with the current tab collection. The next pass treats tabs at or
				// above this index as newly added.
				this.cachedTabCount = this.tabProvider.Tabs.Count;
				this.cachedScrollTrackExtent = 0;

				if (this.firstVisibleTabsOnRowArray != null)
					this.firstVisibleTabsOnRowArray.Clear();

				this.VerifyFirstDisplayedTabItem();

				this.cachedLastMetricsRowFirstTab = null;
				this.cachedLastMetricsRowLastTab = null;

				this.cachedBorderWidths = new UIElementBorderWidths();

				this.cachedDrawStringFlags = GdiDrawStringFlags.None;
                
				return;
			}

			// The branch above returns on an empty max area; from here on both dimensions are
			// expected to be non-negative.
			Debug.Assert( cachedMaxAvailableSize.Width >= 0 && cachedMaxAvailableSize.Height >= 0, "Negative max area size!" );


			// Put items in a local list for faster access speed
			//
			IList<ITabItem> tabList = Utilities.ToGenericIList<ITabItem>(this.tabProvider.Tabs);
			
			// Create a graphics object to share for all tabs
			//
			Graphics marshallingGraphics = DrawUtility.GetCachedGraphics( this.tabProvider.GetMarshallingControl() );

			// The finally at the end of this try releases marshallingGraphics on every return
			// path, including the early exits inside.
			try
			{
				// cache some drawing constants to avoid multiple UtilityMethod calls
				this.cachedDrawStringFlags = DrawUtility.GetGdiDrawStringFlags( false, this.TextRenderingMode );

				// Border style no longer impacts the border width
				this.cachedBorderWidths = this.CalculateTabBorderWidths();
                
				TabLayoutStyle tabLayout		= this.tabProvider.TabLayoutStyle;
				int			   scrollTrackExtent = this.tabProvider.ScrollTrackExtent;
				bool		   vertical			= this.IsVerticalTab;
				bool		   textVertical		= this.IsVerticalText;
				int            rowNumber        = 1;
				bool		   multiRow			= this.IsMultiRowTabStyle;
				int			   maxRows			= this.TabProvider.MaxVisibleTabRows;
				// Extent across the rows that is not tab rows: the selected tab's height increase,
				// the client edge line if shown, and the margins on the cross axis.
				int			   extraNoButtonsRequiredExtent;
						
				if ( this.DisplayTabClientEdge )
					extraNoButtonsRequiredExtent = this.SelectTabHeightIncrease + this.TabLineHeight;
				else
					extraNoButtonsRequiredExtent = this.SelectTabHeightIncrease;

				tabAreaMargins = this.TabAreaMargins;

				// maxExtent runs along the tabs and otherExtent across the rows. They swap roles
				// for vertical tabs.
				int			   maxExtent;
				int			   otherExtent;
				ITabItem	   firstPossibleTabItem = this.FirstDisplayedTabItem;
				ITabItem	   firstVisibleTabItem  = this.FirstVisibleTabItem;

				if ( vertical )
				{
					maxExtent	= this.cachedMaxAvailableSize.Height;
					otherExtent = this.cachedMaxAvailableSize.Width;

					if ( tabAreaMargins != null )
						extraNoButtonsRequiredExtent += tabAreaMargins.Left + tabAreaMargins.Right;
				}
				else
				{
					maxExtent	= this.cachedMaxAvailableSize.Width;
					otherExtent = this.cachedMaxAvailableSize.Height;

					if ( tabAreaMargins != null )
						extraNoButtonsRequiredExtent += tabAreaMargins.Top + tabAreaMargins.Bottom;
				}

				int			   availableSpace		= maxExtent;
				Font		   font					= this.MetricsFont;

				// get it once so we don't call the ToImage stuff multiple times
				Size		   imageSize			= this.tabProvider.ImageSize;
				Size		   textSize;

				// When no Graphics is available, a fallback size with a non-zero extent is used.
				// This keeps the row height from collapsing to the image height alone.
				if ( marshallingGraphics != null )
					textSize = this.GetTextSize( "Wy", font, marshallingGraphics );
				else
					textSize = new Size( 100, font.Height ); // Just need to give a non-zero extent

				Size		   tabPadding			= this.tabProvider.TabPadding;

				// get the interTabSpacing out of the loop, so it is only called once.
				//
				int			   interTabSpacing		= this.InterTabSpacingResolved;

				int			   interRowSpacing      = this.InterRowSpacingResolved;

				Size		   buttonSize			= this.ButtonSize;
				UIElementBorderWidths borderWidths  = this.cachedBorderWidths;
				this.cachedFixedSize		= this.tabProvider.TabSize;
				this.cachedIsFixedSize		= this.IsFixedSize;

				DefaultableBoolean scrollButtonsRequired = this.AreScrollButtonsRequired;

				int			   startingAdjustment = 0;
				List<ITabItem> newTabList         = null;
                Infragistics.Win.UltraWinTabs.NewTabButtonLocation newTabButtonLocation = this.NewTabButtonLocation;

				// A fixed tab height overrides the computed row height. Otherwise the row height
				// is the larger of image and text, plus padding and the borders across the row.
				if ( this.cachedFixedSize.Height > 0 )
				{
					this.cachedTabRowHeight = this.cachedFixedSize.Height;
				}
				else
				{
					if ( textVertical )
						this.cachedTabRowHeight = Math.Max( imageSize.Height, textSize.Width );
					else
						this.cachedTabRowHeight = Math.Max( imageSize.Height, textSize.Height );

					// calc the tabRowHeight
					if ( vertical )
						this.cachedTabRowHeight += 2 * tabPadding.Height + borderWidths.Left + borderWidths.Right;
					else
						this.cachedTabRowHeight += 2 * tabPadding.Height + borderWidths.Top + borderWidths.Bottom;
				}

                // 2003-style tabs have different (greater) insets when selected, which
                // impact the row height. Recalculate the border widths and the inter tab
                // spacing now that we have the calculated row height.
                //
				if (tabStyle == TabStyle.PropertyPage2003)
				{
					borderWidths = cachedBorderWidths = this.CalculateTabBorderWidths();
					interTabSpacing = InterTabSpacingResolved;
				}

				// If we are using multi row style tabs, then compute how many rows of tabs
				// we can actually fit into our available space.
				//
				if ( this.IsMultiRowTabStyle )
				{
					// Rows that fit across the area, never fewer than one. For example, an
					// otherExtent of 100, an extra extent of 10 and a row height of 20 give 4
					// rows, which is then limited by MaxVisibleTabRows.
					int maxRowsCalculated = Math.Max( 1, ( otherExtent - extraNoButtonsRequiredExtent ) / this.cachedTabRowHeight );
					this.cachedTabRowsVisible = Math.Max( 1, Math.Min( this.TabProvider.MaxVisibleTabRows, maxRowsCalculated ) );
				}
				else
				{
					this.cachedTabRowsVisible = 1;
				}


				// A single-row layout with no track extent falls back to the default track extent,
				// so a thumb still has room.
				if ( 0 == scrollTrackExtent && ! multiRow )
					scrollTrackExtent = DefaultSingleRowScrollTrackExtent;

				// assume no buttons needed to start with and see if that is true
				this.CalculateScrollButtonAreaSize( true, scrollTrackExtent );

				// If the strip is already scrolled past the first visible tab, buttons are needed
				// regardless of fit, so their space is reserved now.
				if ( DefaultableBoolean.Default == scrollButtonsRequired &&
					firstPossibleTabItem != firstVisibleTabItem )
				{
					scrollButtonsRequired = DefaultableBoolean.True;
					
					this.cachedScrollButtonsRequired = true;
					this.CalculateScrollButtonAreaSize( false, scrollTrackExtent );
				}

				if ( ! this.cachedScrollButtonAreaSize.IsEmpty )
					availableSpace -= this.cachedScrollButtonAreaSize.Width;

				bool showCloseButton = this.ShowCloseButton( null );

				if ( showCloseButton )
				{
					if ( vertical )
						availableSpace -= buttonSize.Height;
					else
						availableSpace -= buttonSize.Width;
				}

				// add the drop down button to the availableSpace number
				//
				if ( this.ShowTabListButton )
				{
					if ( vertical )
						availableSpace -= buttonSize.Height;
					else
						availableSpace -= buttonSize.Width;
				}

				// The new tab button appears either after the last tab or after
				// the tab area.
				//
				if ( newTabButtonLocation != Infragistics.Win.UltraWinTabs.NewTabButtonLocation.None )
				{
					if ( vertical )
						availableSpace -= buttonSize.Height;
					else
						availableSpace -= buttonSize.Width;
				}

				// Despite its name, spaceBefore holds the space both before and after the tabs
				// plus the margins along the axis. It is added back into the required extent
				// later.
				int spaceBefore = this.SpaceBeforeTabsResolved + this.SpaceAfterTabsResolved;

				if ( tabAreaMargins != null )
				{
					if ( vertical )
						spaceBefore += tabAreaMargins.Top + tabAreaMargins.Bottom;
					else
						spaceBefore += tabAreaMargins.Left + tabAreaMargins.Right;
				}

				availableSpace -= spaceBefore;

				try
				{
					// A single-row strip with no room leaves the finally block to set the sizes
					// and skips per-tab layout. A multi-row strip continues so rows can still be
					// counted.
					if ( availableSpace < 1 )
					{
						if ( ! this.IsMultiRowTabStyle )
						{
							this.cachedTabRowsVisible = 1;

							// Clear the multirow list since we don't need it here
							//
							if ( this.firstVisibleTabsOnRowArray != null )
								this.firstVisibleTabsOnRowArray.Clear();

							// Exit if we don't have enough room and we aren't using
							// a multirow tab style.
							//
							return;
						}
					}

					int numItems = this.tabProvider.Tabs.Count;
				
					#region Ensure the tabs stay put when a tabs or group subtext string changes
								
					// Check for swap row style for multiple row tabs
					//
					if ( multiRow && numItems > 1 &&
						MultiRowSelectionStyle.SwapRow == MultiRowSelectionStyleResolved &&
						this.cachedLastMetricsRowFirstTab != null &&
						this.cachedLastMetricsRowLastTab != null )
					{
						// Cache the current values of the first and last tabs on the
						// last row.
						//
						int rowFirstTabIndex = cachedLastMetricsRowFirstTab.Index;
						int rowLastTabIndex  = cachedLastMetricsRowLastTab.Index;

						// Swaps only when the cached row does not already end at the last visible
						// tab.
						if ( rowFirstTabIndex >= 0 && rowLastTabIndex >= 0 && rowLastTabIndex < this.LastVisibleTabItem.Index )
						{
							newTabList = new List<ITabItem>(numItems);
							List<ITabItem> freshTabs = null;

							// Add the tabs outside the swapped tabs into the temporary newTab array
							//
							for ( int j = 0; j < numItems; j ++ )
							{
								if (j >= rowFirstTabIndex && j <= rowLastTabIndex)
									continue;

								ITabItem tab1 = tabList[j];

								// we need to put the fresh tabs in a
								// separate list and put them at the end of the tablist
								// so when we sort at the end of the method the ones we
								// have just put at the end of the tablist will not get
								// moved.
								//
								if (j >= cachedTabCount && tab1.Tag == null)
								{
									if (freshTabs == null)
										freshTabs = new List<ITabItem>(numItems - cachedTabCount);

									freshTabs.Add(tab1);
									continue;
								}

								newTabList.Add(tab1);
							}

							// Copy the swapped tabs next 
							for (int j = rowFirstTabIndex; j <= rowLastTabIndex; j++)
							{
								newTabList.Add(tabList[j]);
							}

							// add the fresh tabs at the end of the tabList
							//
							if (freshTabs != null)
							{
								for (int j = 0; j < freshTabs.Count; j++)
								{
									newTabList.Add(freshTabs[j]);
								}
							}

							// Reset the localized tabList to the new one
							//
							tabList = newTabList;
						}
					}
					#endregion // Ensure the tabs stay put when a tabs or group subtext string changes
				
					bool allowScrolling;
					int  rowPos;
					int  tabLength;
					int  tabIndex;
					int  prevExtent;
					bool lastTabItemSizeFinal;

					// The loop repeats from the per-tab measuring only when a PropertyPage2003
					// border change sets restartMetrics. The inner do loop repeats the row layout
					// when recalc is set.
					while(true)
					{
						// Check to see if the close button gets put on the tab or in its own
						// 'tile'.
						//
						bool closeButtonOnTab = (this.TabProvider.ShowCloseButton &&
							this.CloseButtonLocationResolved == TabCloseButtonLocation.Tab);

						// create a size that we can pass to the below methods as a variable
						Size closeButtonSize = new Size(0, 0);

						if (closeButtonOnTab)
						{
							closeButtonSize = buttonSize;
							// A close button placed on the tab gets 4 extra pixels along its
							// width. Width and height are swapped for vertical text.
							closeButtonSize.Width = closeButtonSize.Width + 4;

							if (textVertical)
								closeButtonSize = new Size(closeButtonSize.Height, closeButtonSize.Width);
						}

						// Calc the size of each tab at default size and no images
						//
						for ( int j = 0; j < numItems; j ++ )
						{
							this.CalculateTabMetrics( tabList[ j ], vertical, imageSize, marshallingGraphics, closeButtonSize );
						}

						// If its compressed, we calc the extent of the tab image and
						// the extent of the selected tab.
						int compressedSelectedTabHeight;
						int tabButtonImageHeight;

						compressedSelectedTabHeight = tabButtonImageHeight = 0;

						// In compressed layout, unselected tabs use the image-only tab size. The
						// selected tab uses the largest full tab size, and is never smaller than
						// the image-only size.
						if (tabLayout == TabLayoutStyle.SingleRowCompressed)
						{
							Size tabSize;

							if (tabStyle == TabStyle.StateButtons)
								tabSize = GetTabButtonSize(null, 
								tabProvider.ImageSize, 
								System.Drawing.Size.Empty, 
								System.Drawing.ContentAlignment.MiddleCenter,
								closeButtonSize);
							else
								tabSize = this.GetTabItemSize( null, this.tabProvider.ImageSize, 
								System.Drawing.Size.Empty, 
								System.Drawing.ContentAlignment.MiddleCenter,
								closeButtonSize );

							tabButtonImageHeight = vertical ? tabSize.Height : tabSize.Width;

							// Get the max size of the tabs. Note, we don't care about auto
							// size because we know that those were all calculated at
							// the default size and aren't containing images
							//
							for ( int j = 0; j < numItems; j ++ )
							{
								ITabItem tab = tabList[ j ];

								if (!tab.Visible)
									continue;

								TabManager.TabItemMetrics tim = GetTabItemMetrics(tab);

								if (vertical && tim.TotalSize.Height > compressedSelectedTabHeight)
									compressedSelectedTabHeight = tim.TotalSize.Height;
								else if (!vertical && compressedSelectedTabHeight < tim.TotalSize.Width)
									compressedSelectedTabHeight = tim.TotalSize.Width;
							}

							cachedCompressedImageExtent = tabButtonImageHeight;

							// Ensure that the selected tab is at least as large as the
							// other tabs.
							//
							compressedSelectedTabHeight = Math.Max(compressedSelectedTabHeight, tabButtonImageHeight);

							cachedCompressedSelectedExtent = compressedSelectedTabHeight;
						}

						this.cachedTabsPerRow = this.tabProvider.TabsPerRow;
						// Scrolling can be turned on only when the scroll-button setting is
						// Default. Once it is turned on, this flag goes false so the space is
						// subtracted only once.
						allowScrolling = DefaultableBoolean.Default == scrollButtonsRequired;

						bool restartMetrics = false;
						bool recalc;

						do
						{
							recalc = false;

							if ( this.firstVisibleTabsOnRowArray != null )
								this.firstVisibleTabsOnRowArray.Clear();

							rowNumber				= 1;
							rowPos					= 0;
							prevExtent				= 0;
							tabLength				= availableSpace;
							tabIndex				= 0;
							lastTabItemSizeFinal    = true;
							startingAdjustment		= 0;
							int maxExtentLastRow	= 0;

							ITabItem	selectedTab	= this.SelectedTabItem;

							// Calc the max length for tabs based on tabs per row
							//
							int tabsPerRowLength = availableSpace - ( this.cachedTabsPerRow - 1 ) * interTabSpacing;
							// Equal length per tab in tabs-per-row layouts. The remainder goes one
							// pixel each to the first tabs of a row. For example, 302 over 3 tabs
							// gives 100 each with a remainder of 2, so the first two tabs get 101.
							int tabsPerRowTabLength = tabsPerRowLength / this.cachedTabsPerRow;
							int tabsPerRowTabPlusOneLength = tabsPerRowLength - tabsPerRowTabLength * this.cachedTabsPerRow;

							bool sizeToFit = tabLayout == TabLayoutStyle.SingleRowJustified ||
								tabLayout == TabLayoutStyle.SingleRowSizeToFit;
					
							// In single-row layouts with Default scrolling, this tracks the
							// overflow. Size-to-fit and justified layouts count each tab at the
							// minimum width, because those tabs can shrink to it.
							int orgAvailableSpace = tabLength;
							int minTabWidth = this.MinTabWidthResolved;

							for ( int j = 0; j < numItems; j ++ )
							{
								ITabItem tab = tabList[ j ];

								// Skip invisible tabs
								//
								if ( ! tab.Visible )
									continue;

								// Subtract the inter tab spacing if the tab isn't the first on its row
								//
								if ( rowPos > 0 )
								{
									tabLength -= interTabSpacing;

									// if all tabs are the same size, then adjust the orgAvailableSpace
									// as well
									if (allowScrolling && !multiRow)
										orgAvailableSpace -= interTabSpacing;
								}

								TabManager.TabItemMetrics tim = this.GetTabItemMetrics( tab );

								int tabItemExtent;
								int length;

								if ( vertical )
								{
									length = tim.OriginalDisplaySize.Height;
									tabItemExtent = tim.OriginalDisplaySize.Width;
								}
								else
								{
									length = tim.OriginalDisplaySize.Width;
									tabItemExtent = tim.OriginalDisplaySize.Height;
								}

								// If the max item is larger then what we currently have, then
								// grow the row height since all tabs must be the same height
								// when we wrap
								if (tabItemExtent > this.cachedTabRowHeight)
								{
									// reset the rowHeight
									this.cachedTabRowHeight = tabItemExtent;
									maxExtentLastRow = cachedTabRowHeight;

									if (tabStyle == TabStyle.PropertyPage2003)
									{
										int newSpacing = InterTabSpacingResolved;
										UIElementBorderWidths newBorderWidths2 = this.CalculateTabBorderWidths();
					
										// If we need to recalc
										if ( newBorderWidths2.Left != borderWidths.Left || newBorderWidths2.Right != borderWidths.Right || newBorderWidths2.Top != borderWidths.Top || newBorderWidths2.Bottom != borderWidths.Bottom
										)
										{
											interTabSpacing = newSpacing;
						
											cachedBorderWidths = borderWidths = newBorderWidths2;
						
											// attempt to increment the version to avoid recalc'ing stuff that's just calc'd.
											++this.metricsVersion;

											restartMetrics = true;
											break;
										} 

										if ( newSpacing != interTabSpacing )
										{
											// save to avoid calling multiple times
											interTabSpacing = newSpacing;

											recalc = true;
											break;
										}
									}
								}

								if ( rowPos == 0 )
								{
									lastTabItemSizeFinal = true;
									tabIndex = j;
									prevExtent = length;
								}

								if (tabLayout == TabLayoutStyle.SingleRowCompressed)
								{
									if (tab == selectedTab)
										length = compressedSelectedTabHeight;
									else
										length = tabButtonImageHeight;
								}
							
								if (tabLayout == TabLayoutStyle.SingleRowTabsPerRow)
								{
									length = tabsPerRowTabLength;
								}

								// A tab that does not fit the rest of a multi-row row wraps onto a
								// new row. A size-to-fit row is first stretched over its leftover
								// space. A tab that is first on its row and still too long is cut
								// to the row length.
								if ( ( tabLayout == TabLayoutStyle.MultiRowAutoSize ||
									   tabLayout == TabLayoutStyle.MultiRowFixed ||
									   tabLayout == TabLayoutStyle.MultiRowSizeToFit ) &&
									 length > tabLength )
								{
									if ( rowPos > 0 )
									{
										//added adjustment here for last row to adjust (needed to match last to resetCachedSize())
										tabLength += interTabSpacing;

										if ( tabLayout == TabLayoutStyle.MultiRowSizeToFit )
											this.AdjustTabsProportionally( tabList, tabIndex, 
												rowPos,	vertical, tabLength, tabLength > 0,
												this.MaximumSizeToFitAdjustment );

										rowNumber++;
										rowPos = 0;

										if ( multiRow )
											this.FirstVisibleTabsOnRowArray.Add( tab );

										tabLength = availableSpace;
										length    = Math.Min( availableSpace, length );
									}
									else
										length = tabLength;
								}


								if ( tabLayout == TabLayoutStyle.MultiRowTabsPerRow )
								{
									if ( rowPos >= this.cachedTabsPerRow )
									{
										rowNumber++;
										rowPos = 0;

										if ( multiRow )
											this.FirstVisibleTabsOnRowArray.Add( tab );

										tabLength = tabsPerRowLength;
									}

									length = tabsPerRowTabLength;

									// Each row gets tabsPerRow tabs. The first
									// tabsPerRowTabPlusOneLength tabs are one pixel longer, which
									// spreads the remainder.
									if ( rowPos < tabsPerRowTabPlusOneLength )
										length += 1;
								}


								if ( vertical )
									tim.DisplaySize.Height = length;
								else
									tim.DisplaySize.Width = length;

								tabLength -= length;

								if (allowScrolling && !multiRow)
								{
									if (sizeToFit)
										orgAvailableSpace -= minTabWidth;
									else
										orgAvailableSpace -= length;
								}

								// if the tab is on the first row,
								// increment the first row extent
								//
								if (rowNumber == 1)
								{
									startingAdjustment += length;

									if (rowPos > 0)
										startingAdjustment += interTabSpacing;
									else if (multiRow)
										this.FirstVisibleTabsOnRowArray.Add(tab);
								}

								// If the tabs don't fit, the scroll buttons are required. Their
								// space is subtracted from the available space and the layout
								// is calculated again.
								//
								if ( allowScrolling )
								{
									// Overflow turns on scroll buttons. Multi-row overflows when
									// the rows exceed the maximum, or when a taller tab makes the
									// rows exceed the cross extent. Single-row overflows when tabs
									// exceed the space and more than one tab is visible.
									if ((multiRow && rowNumber > maxRows) || 
										(multiRow && maxExtentLastRow < tabItemExtent && cachedTabRowHeight * rowNumber > otherExtent - extraNoButtonsRequiredExtent) ||
										(!multiRow && orgAvailableSpace < 0 && this.cachedVisibleTabCount > 1))
									{
										allowScrolling = false;
										this.cachedScrollButtonsRequired = true;
										this.CalculateScrollButtonAreaSize(false, scrollTrackExtent);

										// if the buttons are required, then subtract
										// their extent from the available space and start over
										if (!this.cachedScrollButtonAreaSize.IsEmpty)
										{
											availableSpace -= this.cachedScrollButtonAreaSize.Width;

											// With room left after the buttons, the rows are laid
											// out again. Without room, layout stops and the
											// finally block sizes the area.
											if (availableSpace >= 1)
											{
												recalc = true;
												break;
											}

											if ( this.firstVisibleTabsOnRowArray != null )
												this.firstVisibleTabsOnRowArray.Clear();

											return;
										}
									}
								}

								// Row-start bookkeeping repeated after any wrap above, so tabIndex
								// and prevExtent point at the first tab of the current row.
								if ( rowPos == 0 )
								{
									lastTabItemSizeFinal = true;
									tabIndex = j;
									prevExtent = length;
								}

								rowPos++;
								tim.TabRowNumber = rowNumber;

								// Remains true only while every tab on the current row has the
								// same length. This decides whether the row may be adjusted in one
								// proportional pass.
								if ( lastTabItemSizeFinal )
									lastTabItemSizeFinal = prevExtent == length;

								prevExtent = length;
							}
						}
						while ( recalc );

						if ( ! restartMetrics )
							break;
					}

					switch( tabLayout )
					{
						case TabLayoutStyle.SingleRowSizeToFit:
						case TabLayoutStyle.SingleRowJustified:
							// tabLength holds the leftover space on the last row; a negative value
							// is overflow. SizeToFit grows or shrinks in one pass when there is
							// leftover space or the tabs are equal. Justified never grows and
							// shrinks in one pass only for equal tabs.
							if ( tabLength != 0 )
							{
								if ( tabLayout == TabLayoutStyle.SingleRowSizeToFit )
								{
									if ( tabLength > 0 || lastTabItemSizeFinal )
									{
										tabLength -= this.AdjustTabsProportionally( tabList, tabIndex, 
											rowPos,	vertical, tabLength, tabLength > 0, 
											this.MaximumSizeToFitAdjustment );
										break;
									}
								}
								else
								{
									// we can't expand them greator then the max so just return here
									if ( tabLength > 0 )
										break;
								
									if ( lastTabItemSizeFinal )
									{
										tabLength -= this.AdjustTabsProportionally( tabList, tabIndex, 
											rowPos,	vertical, tabLength, tabLength > 0 );
										break;
									}
								}

								// we had to scroll, so we can adjust indefintely to ensure all 
								// tabs fit
								List<ITabItem> sortedTabList = new List<ITabItem>( tabList );

								sortedTabList.Sort( new SortBySizeComparer( vertical ) );

								prevExtent = 0;

								#region pass thru equal and ascending
								for ( int equalPass = 0; equalPass < 2; equalPass++ )
								{
									bool priorityPass = equalPass == 1;
									DefaultableBoolean findPriority;

									if ( ! priorityPass )
										findPriority = DefaultableBoolean.False;
									else
										findPriority = DefaultableBoolean.True;

									// based on how AdjustTabsProportionally works we need to keep
									// calling the method until we fit everything in or a pass
									// does no readjusting.
									while ( tabLength < 0 )
									{
										int totalVisibleTabsOfCurrentPriority = 0;
										int numAdjustments = 0;

										bool equalTab = false;
										
										prevExtent = 0;
											
										// The sorted list is expected to hold the visible tabs
										// first, so the first invisible tab ends the scan.
										for ( int j = 0; j < cachedVisibleTabCount; j ++ )
										{
											ITabItem tab1 = sortedTabList[ j ];

											if ( ! tab1.Visible )
												break;

											if ( priorityPass != this.IsPriorityTab( tab1 ) )
												continue;

											totalVisibleTabsOfCurrentPriority++;
											
											TabManager.TabItemMetrics tim = this.GetTabItemMetrics( tab1 );
											int length;

											if ( vertical )
												length = tim.DisplaySize.Height;
											else
												length = tim.DisplaySize.Width;

											if ( ! equalTab )
											{
												equalTab   = true;
												numAdjustments  = 1;
												prevExtent = length;
											}
											else
											{
												if ( prevExtent != length )
												{
													// When a tab's length differs from the run before
													// it, the earlier tabs are shrunk by at most the
													// step to reach it, limited to the overflow. For
													// example, 2 tabs of 80 before a tab of 60 shrink by
													// up to -40.
													int totalAdjustment = Math.Max( tabLength, numAdjustments * ( length - prevExtent ) );

													totalAdjustment = this.AdjustTabsProportionally( 
														sortedTabList, 
														0, 
														numAdjustments, 
														vertical, 
														totalAdjustment, 
														false, 
														0, 
														findPriority );
													tabLength -= totalAdjustment;

													// if we changed the length, we have to
													// stay in this for loop
													//
													prevExtent = length;

													// No progress, or the overflow is resolved, ends
													// this scan.
													if ( totalAdjustment == 0 || tabLength >= 0 )
														break;
												}
													
												numAdjustments++;
											}
										}

										// If the loop terminated because we adjusted the length
										// or the tabLength fell into 0 or greater range, we
										// can exit the main calc loop
										if ( tabLength < 0 )
										{
											int totalAdjustment = this.AdjustTabsProportionally( 
												sortedTabList, 
												0,
												totalVisibleTabsOfCurrentPriority,
												vertical,
												tabLength,
												false,
												0,
												findPriority );

											// if we had no more readjustment, we're done with this
											// pass.
											if ( totalAdjustment == 0 )
												break;

											tabLength -= totalAdjustment;
										}
									}
								}

								#endregion // pass thru equal and ascending
							}

							break;
						case TabLayoutStyle.MultiRowAutoSize:
						case TabLayoutStyle.MultiRowFixed:
						case TabLayoutStyle.MultiRowSizeToFit:
							if ( tabLayout == TabLayoutStyle.MultiRowSizeToFit &&
								tabLength > 0 )
								tabLength -= this.AdjustTabsProportionally( tabList, tabIndex, 
									rowPos,	vertical, tabLength, tabLength > 0, 
									this.MaximumSizeToFitAdjustment );

							break;
					}

					// Adjust tabs in groups proportionally
					//
					if ( tabLength > 0 && this.UsesTabGroups )
						tabLength -= this.AdjustTabsInGroupsProportionally( tabList, tabIndex, 
							rowPos,	vertical, tabLength );
				}
				finally
				{
					// The finally block runs on the early returns too, so the cached sizes are
					// always set from whatever layout was reached.
					this.cachedTabRowsTotal = rowNumber;

					int tabRowsVisible;

					// Reset the list of tabs that start a row each time we recalc
					// metrics
					if ( multiRow )
					{
						tabRowsVisible = Math.Max( 1, ( otherExtent - extraNoButtonsRequiredExtent ) / this.cachedTabRowHeight );
						this.cachedTabRowsVisible = Math.Max( 1, Math.Min( maxRows, tabRowsVisible ) );

						if (this.MultiRowSelectionStyleResolved == MultiRowSelectionStyle.SwapRow)
						{
							ITabItem rowFirstTab = this.cachedLastMetricsRowFirstTab;
							ITabItem rowLastTab  = this.cachedLastMetricsRowLastTab;

							// Remembers the tabs that bound the last row. If that row's first tab
							// changed since the last pass, the list is marked dirty and the cache
							// is cleared, so the next pass does not swap the wrong range.
							if (this.cachedTabRowsTotal > 1)
							{
								this.cachedLastMetricsRowLastTab = tabList[ tabList.Count - 1 ];

								// Search backwards thru the tablist to find
								// the index of the first tab on the last row
								//
								for ( int i = tabList.Count - 1; i >= 0; i-- )
								{
									ITabItem tab = tabList[i];

									if (tab.Visible)
									{
										if (this.GetTabItemRowNumber(tab) < this.cachedTabRowsTotal)
											break;
									
										this.cachedLastMetricsRowFirstTab = tab;
									}
								}

								if (rowFirstTab != null && rowFirstTab != this.cachedLastMetricsRowFirstTab)
								{
									tabListDirty = true;
									this.cachedLastMetricsRowFirstTab = null;
									this.cachedLastMetricsRowLastTab = null;
								}
							}
							else
							{
								this.cachedLastMetricsRowFirstTab = null;
								this.cachedLastMetricsRowLastTab  = null;
							}

							// If the new tabList has been replaced consisting of the swapped tabs
							// we need to save that new tab list for our use.
							//
							if (newTabList != null)
							{
								// The tabList may have changed since we created it,
								// therefore we need to recreate the tabList here again
								tabList	= Utilities.ToGenericIList<ITabItem>(this.tabProvider.Tabs);

								// we need to swap them back if the original first and last tabs
								// have moved
								//
								int rowFirstIndex = tabList.IndexOf(rowFirstTab);
								int rowLastIndex  = tabList.IndexOf(rowLastTab);

								if (rowFirstIndex >= 0 && rowLastIndex >= 0)
								{
									int swapRow = this.GetTabItemRowNumber(rowFirstTab);
									int startRow = 1;

									// find the row this tab is on, starting at the index
									// of the tab we are moving - 1.
									for (int i = rowFirstTab.Index - 1; i >= 0; --i)
									{
										ITabItem tab = tabList[i];

										if (tab.Visible)
										{
											startRow = this.GetTabItemRowNumber(tab) + 1;
											break;
										}
									}

									// Don't do anything if the tabs are on the same row
									//
									if (startRow != swapRow)
									{
										// fix up the row numbers for all tabs
										for (int i = 0; i < tabList.Count; i++)
										{
											ITabItem tab = tabList[i];

											if (tab.Visible)
											{
												TabItemMetrics tim1 = this.GetTabItemMetrics(tab);

												// Replace matches on the last row with the new row number
												//
												if (tim1.TabRowNumber == swapRow)
													tim1.TabRowNumber = startRow;
												else if (tim1.TabRowNumber >= startRow)
													tim1.TabRowNumber += 1;
											}
										}

										// fix up the firstVisbleTabsOnRow list
										//
										if (this.firstVisibleTabsOnRowArray != null)
										{
											ITabItem tabToMove = this.firstVisibleTabsOnRowArray[swapRow - 1];
											this.firstVisibleTabsOnRowArray.RemoveAt(swapRow - 1);

											// verify that the number of tabs we have in this collection does not
											// exceed the current count.
											startRow = Math.Min(startRow, this.firstVisibleTabsOnRowArray.Count);

											this.firstVisibleTabsOnRowArray.Insert(startRow - 1, tabToMove);
										}

									}
								}
							}
						}
							
						// A multi-row scroll position always snaps to the first visible tab of its
						// row.
						if ( this.firstDisplayedTabItem != null )
						{
							this.firstDisplayedTabItem = this.GetFirstVisibleTabOnRow(
								this.GetTabItemRowNumber(this.firstDisplayedTabItem));
						}
					}

					int tabLineHeight;

					this.cachedTabRowsVisible	= Math.Min( this.cachedTabRowsVisible, this.cachedTabRowsTotal );

					// Cross extent of the visible rows: rows times (height plus spacing), minus
					// the trailing spacing, plus the extra extent. For example, 2 rows of 20 with
					// spacing 2 and an extra extent of 5 give 47. The result is never smaller than
					// the buttons.
					tabRowsVisible = this.cachedTabRowsVisible * 
						( this.cachedTabRowHeight + interRowSpacing ) + 
						extraNoButtonsRequiredExtent - 
						interRowSpacing;

					if ( this.DisplayTabClientEdge )
						tabLineHeight = this.TabLineHeight;
					else
						tabLineHeight = 0;

					if ( tabRowsVisible < this.cachedScrollButtonAreaSize.Height + tabLineHeight )
						tabRowsVisible = this.cachedScrollButtonAreaSize.Height + tabLineHeight;

					if ( this.ShowTabListButton || this.ShowCloseButton( null ) )
					{
						if ( tabRowsVisible < buttonSize.Height + tabLineHeight )
							tabRowsVisible = buttonSize.Height + tabLineHeight;
					}

					// if we need to display the new tab button
					// then resize accordingly
					//
					if (this.NewTabButtonLocationResolved != NewTabButtonLocation.None)
						tabRowsVisible = Math.Max(tabRowsVisible, buttonSize.Height);

					int tabRowsTotal = this.cachedTabRowsTotal * 
						( this.cachedTabRowHeight + interRowSpacing ) + 
						extraNoButtonsRequiredExtent - 
						interRowSpacing;

					if ( tabRowsTotal < this.cachedScrollButtonAreaSize.Height + tabLineHeight )
						tabRowsTotal = this.cachedScrollButtonAreaSize.Height + tabLineHeight;

					// When the tabs wrap, the first row takes the whole extent
					if ( rowNumber > 1 )
						startingAdjustment = maxExtent;

					startingAdjustment += spaceBefore;

					// The required extent before any buttons are added, used for the fits-in-view
					// test.
					int noButtonsRequiredExtent = startingAdjustment;

					// add the space needed for the buttons
					if ( vertical )
					{
						if ( showCloseButton )
							startingAdjustment += buttonSize.Height;

						if ( this.ShowTabListButton )
							startingAdjustment += buttonSize.Width;

						if ( newTabButtonLocation != Infragistics.Win.UltraWinTabs.NewTabButtonLocation.None )
							startingAdjustment += buttonSize.Height;

						startingAdjustment += this.cachedScrollButtonAreaSize.Height;

						this.cachedRequiredTabAreaSize = new Size( 
							tabRowsTotal, 
							startingAdjustment );
					}
					else
					{
						if ( showCloseButton )
							startingAdjustment += buttonSize.Width;

						if ( this.ShowTabListButton )
							startingAdjustment += buttonSize.Width;

						if ( newTabButtonLocation != Infragistics.Win.UltraWinTabs.NewTabButtonLocation.None )
							startingAdjustment += buttonSize.Width;

						startingAdjustment += this.cachedScrollButtonAreaSize.Width;

						this.cachedRequiredTabAreaSize = new Size( 
							startingAdjustment, 
							tabRowsTotal );
					}

					otherExtent = Math.Min( otherExtent, tabRowsVisible );

					if ( vertical )
					{
						this.cachedAvailableTabAreaSize	= new Size( otherExtent, availableSpace );
						this.cachedTabAreaSize = new Size( otherExtent, maxExtent );
					}
					else
					{
						this.cachedAvailableTabAreaSize = new Size( availableSpace, otherExtent );
						this.cachedTabAreaSize = new Size( maxExtent, otherExtent );
					}

					// The track extent is kept only when a thumb is shown. For multi-row without a
					// set extent, it fills the available cross extent left after the buttons and
					// the client edge line.
					if ( ( this.ScrollButtonTypesResolved & ScrollButtonTypes.Thumb ) == 0 )
						this.cachedScrollTrackExtent = 0;
					else
					{
						if ( scrollTrackExtent > 0 )
							this.cachedScrollTrackExtent = scrollTrackExtent;
						else if ( multiRow )
						{
							int axialTabLineHeightAdj;

							if ( this.DisplayTabClientEdge )
								axialTabLineHeightAdj = this.TabLineHeight;
							else
								axialTabLineHeightAdj = 0;

							if ( this.IsVerticalTab )
								this.cachedScrollTrackExtent = this.cachedAvailableTabAreaSize.Width - this.cachedScrollButtonAreaSize.Height - axialTabLineHeightAdj;
							else
								this.cachedScrollTrackExtent = this.cachedAvailableTabAreaSize.Height - this.cachedScrollButtonAreaSize.Height - axialTabLineHeightAdj;
						}
					}

					// The button area is recomputed from the final track extent.
					this.CalculateScrollButtonAreaSize( false, this.cachedScrollTrackExtent );

					// after we have calculated stuff, see if we can actually fit them all in
					this.CalculateCanFitAllTabsInView( noButtonsRequiredExtent );
				}
			}
			finally
			{
				// Recorded even on early exits, so the next pass can detect newly added tabs.
				cachedTabCount = tabProvider.Tabs.Count;				

				if (marshallingGraphics != null )
					DrawUtility.ReleaseCachedGraphics( marshallingGraphics );
			}
		}
	
		#endregion // CalculateAllMetrics

		#region CalculateCanFitAllTabsInView

		/// <summary>
		/// Multi-row strips fit when all rows are visible. Single-row strips fit when the tab
		/// extent, without the buttons and the space before and after, fits the available length.
		/// With partial tabs shown, SpaceAfterTabs is subtracted once more.
		/// </summary>
		private void CalculateCanFitAllTabsInView( int noButtonsRequiredExtent )
		{
			bool canFitAllTabsInView = false;

			if ( this.IsMultiRowTabStyle )
				canFitAllTabsInView = this.VisibleTabRowCount == this.cachedTabRowsTotal;
			else
			{
				int spaceBefore = this.SpaceBeforeTabsResolved + this.SpaceAfterTabsResolved;
				
				if ( this.ShowPartialTabs )
					spaceBefore += this.SpaceAfterTabs;

				if ( this.IsVerticalTab )
					canFitAllTabsInView = noButtonsRequiredExtent - spaceBefore <= this.cachedAvailableTabAreaSize.Height;
				else
					canFitAllTabsInView = noButtonsRequiredExtent - spaceBefore <= this.cachedAvailableTabAreaSize.Width;
			}	

			this.cachedCanFitAllTabsInView = canFitAllTabsInView;
		}

		#endregion // CalculateCanFitAllTabsInView

		#region CalculateScrollButtonAreaSize

		/// <summary>
		/// Sizes the scroll button area: the button size times the button count, plus the track
		/// extent when a thumb is shown. It grows in Height for multi-row and in Width for
		/// single-row. resetCachedValue re-reads the forced setting first.
		/// </summary>
		private void CalculateScrollButtonAreaSize( bool resetCachedValue, int scrollTrackExtent )
		{
			if ( resetCachedValue )
			{
				DefaultableBoolean scrollButtonsRequired = this.AreScrollButtonsRequired;
				
				if ( scrollButtonsRequired == DefaultableBoolean.True )
					this.cachedScrollButtonsRequired = true;
				else
					this.cachedScrollButtonsRequired = false;
			}

			// Without scroll buttons the area is empty, which callers check with IsEmpty.
			if ( ! this.cachedScrollButtonsRequired )
			{
				this.cachedScrollButtonAreaSize = System.Drawing.Size.Empty;
				return;
			}

			this.cachedScrollButtonAreaSize = this.ButtonSize;

			if ( this.IsMultiRowTabStyle )
			{
				this.cachedScrollButtonAreaSize.Height *= this.ScrollButtonCount;

				if ( ( this.ScrollButtonTypesResolved & ScrollButtonTypes.Thumb ) != 0 )
					this.cachedScrollButtonAreaSize.Height += scrollTrackExtent;
			}
			else
			{
				this.cachedScrollButtonAreaSize.Width *= this.ScrollButtonCount;

				if ( ( this.ScrollButtonTypesResolved & ScrollButtonTypes.Thumb ) != 0 )
					this.cachedScrollButtonAreaSize.Width += scrollTrackExtent;
			}
		}

		#endregion // CalculateScrollButtonAreaSize
	}
}
