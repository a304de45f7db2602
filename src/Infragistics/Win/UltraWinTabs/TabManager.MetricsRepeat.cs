/*
 * Computes and caches the tab area's layout: each tab's display extent and row number, the row
 * height, the scroll button area and the required and available tab area sizes.
 * CalculateAllMetrics reads the provider's settings and removes space for the scroll, close,
 * tab-list and new-tab buttons and the margins. It measures every tab, then walks the visible tabs
 * and assigns rows under the current layout style, restarting when scroll buttons turn out to be
 * needed or PropertyPage2003 borders change. AdjustTabsProportionally spreads a signed extent
 * change over a run of tabs, CalculateScrollButtonAreaSize sizes the button strip from
 * cachedScrollButtonsRequired, and CalculateCanFitAllTabsInView records whether every tab fits.
 * All results are kept in the cached fields, and the cached Graphics is released in a finally
 * block.
 */
#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Runtime.Remoting;
using System.Security;
using System.Security.Permissions;
using System.Drawing.Imaging;
using System.Collections.Generic;

using Infragistics.Shared;
using Infragistics.AppStyling.Runtime;
using Infragistics.Win.UltraWinScrollBar;

#endregion // Using directives

namespace Infragistics.Win.UltraWinTabs
{
	#region TabManager class

	/// <summary>
	/// Provides the calculations necessary to determine the dimensions of the tab area and the scroll buttons.
	/// </summary>
	public partial class TabManager : Infragistics.Shared.SubObjectBase, IToolTipItem
	{
		/// <summary>
		/// Spreads adjustment over up to tabsToAdjust visible tabs from startIndex, changing
		/// DisplaySize height when vertical and width otherwise, and returns the total actually
		/// applied. priorityTab True touches only priority tabs, False only non-priority tabs and
		/// Default every tab. Each tab takes the leftover amount divided by the tabs still to do,
		/// so any remainder moves to later tabs: 10 over 3 tabs gives 3, then 7/2 = 3, then 4/1 =
		/// 4, for a total of 10.
		/// </summary>
		private int AdjustTabsProportionally(IList<ITabItem> tabs, int startIndex, int tabsToAdjust, bool vertical, int adjustment, bool expanding, int maxPerTabExtension, DefaultableBoolean priorityTab)
		{
			int numberAdjusted = 0;
			int adjustmentApplied = 0;
			int count = tabs.Count;
			int totalAdjustment = 0;
			int minTabWidth = this.MinTabWidthResolved;
			bool priorityOnly = priorityTab == DefaultableBoolean.True;
			bool allTabs = priorityTab == DefaultableBoolean.Default;

			for (int i = startIndex; i < count; i++)
			{
				ITabItem tab = tabs[i];

				if (tab.Visible == false)
					continue;

				if (false == allTabs)
				{
					if (this.IsPriorityTab(tab) != priorityOnly)
						continue;
				}

				TabItemMetrics metrics = this.GetTabItemMetrics(tab);

				int currentExtent;

				if (vertical)
					currentExtent = metrics.DisplaySize.Height;
				else
					currentExtent = metrics.DisplaySize.Width;

				// Integer division truncates toward zero, so a shrink of -7 over two tabs gives -3
				// to the first tab and leaves -4 for the second.
				adjustmentApplied = adjustment / (tabsToAdjust - numberAdjusted);

			    // Growth per tab is capped only when expanding and the cap is positive; a cap of 0
			    // means no limit, and shrinking is never capped here.
			    if (expanding && maxPerTabExtension > 0 && adjustmentApplied > maxPerTabExtension)
					adjustmentApplied = maxPerTabExtension;

				currentExtent += adjustmentApplied;

				// A tab cannot drop below the minimum width. The shortfall is added back into
				// adjustmentApplied so the applied value matches the real change: extent 40 with a
				// share of -15 and a minimum of 30 gives 25, which is raised to 30, so applied
				// becomes -10 and the other -5 stays in adjustment for later tabs.
				if (currentExtent < minTabWidth)
				{
					adjustmentApplied += (minTabWidth - currentExtent);
					currentExtent     += (minTabWidth - currentExtent);
				}

				if (vertical)
					metrics.DisplaySize.Height = currentExtent;
				else
					metrics.DisplaySize.Width = currentExtent;

				totalAdjustment += adjustmentApplied;
				adjustment -= adjustmentApplied;

				numberAdjusted++;

				// Stops once every requested tab has been handled or nothing is left to
				// distribute.
				if (numberAdjusted == tabsToAdjust || adjustment == 0)
					return totalAdjustment;

				// Minimum-width clamping can push the leftover past zero to the opposite sign;
				// that overshoot is not handed to later tabs, and the loop ends there.
				if (expanding)
				{
					if (adjustment < 0)
						return totalAdjustment;
				}
				else
				{
					if (adjustment > 0)
						return totalAdjustment;
				}
			}

			// Reached when the list runs out of matching visible tabs before tabsToAdjust are
			// handled, so the result can be less than the amount asked for.
			return totalAdjustment;
		}

		/// <summary>
		/// Used to get the resolved value of the base <see cref="Infragistics.Win.UIElementBorderStyle"/>.
		/// </summary>
		internal UIElementBorderStyle BaseBorderStyle
		{
			get
			{
				// Picks the outer border style from the resolved tab style.
				switch (this.StyleResolved)
				{
					case TabStyle.Standard:
					case TabStyle.PropertyPage:
					case TabStyle.StateButtons:
						return UIElementBorderStyle.Raised;

					case TabStyle.Flat:
						return UIElementBorderStyle.RaisedSoft;

					case TabStyle.Wizard:
						return UIElementBorderStyle.None;

					// Styles not listed above, such as PropertyPage2003, get a solid border.
					default:
						return UIElementBorderStyle.Solid;
				}
			}
		}

		/// <summary>
		/// Recompute all the cached tab metrics.
		/// </summary>
		private void CalculateAllMetrics()
		{
			// The dirty flag and the size version are updated before the empty-layout return, so
			// an empty result also counts as current for this metricsVersion.
			this.tabListDirty				= false;
			this.tabAreaSizeVersion			= this.metricsVersion;
			this.cachedMaxAvailableSize		= this.tabProvider.MaxAvailableTabAreaSize;

            Margins tabAreaMargins = null;

			TabStyle	tabStyle			= this.StyleResolved;

			// Nothing is laid out when there is no space, when no tab is visible and no new-tab
			// button is shown, or for the Wizard style. Every cached size, row count and extent is
			// reset to empty or zero, while cachedTabCount still records the provider's tab count.
			if (this.cachedMaxAvailableSize.IsEmpty ||
				(this.cachedVisibleTabCount == 0 &&
				NewTabButtonLocation.Never == this.NewTabButtonLocationResolved) || tabStyle == TabStyle.Wizard)
			{
				this.cachedScrollButtonAreaSize	= Size.Empty;
				this.cachedTabAreaSize			= Size.Empty;
				this.cachedTabRowsTotal			= 0;
				this.cachedTabRowsVisible		= 0;
				this.cachedTabRowHeight			= 0;
				this.cachedScrollButtonsRequired= false;
				this.cachedRequiredTabAreaSize	= Size.Empty;
				this.cachedAvailableTabAreaSize	= Size.Empty;
				this.cachedCompressedImageExtent	= 0;
				this.cachedCompressedSelectedExtent	= 0;
				this.cachedTabCount				= this.tabProvider.Tabs.Count;
				this.cachedScrollTrackExtent	= 0;

				if (null != this.firstVisibleTabsOnRowArray)
					this.firstVisibleTabsOnRowArray.Clear();

				this.VerifyFirstDisplayedTabItem();

				this.cachedLastMetricsRowFirstTab = null;
				this.cachedLastMetricsRowLastTab = null;

				this.cachedBorderWidths = new UIElementBorderWidths();

				this.cachedDrawStringFlags = GdiDrawStringFlags.None;

				return;
			}

			// Working list of tabs; for SwapRow it may be replaced by a reordered copy, and the
			// finally block restores the provider's order.
			IList<ITabItem> tabs		= Utilities.ToGenericIList<ITabItem>(this.tabProvider.Tabs);

			// The Graphics can be null, in which case text size falls back to 100 by the font
			// height; the outer finally releases it.
			Graphics g						= Infragistics.Win.DrawUtility.GetCachedGraphics(this.tabProvider.GetMarshallingControl());

			try
			{
				this.cachedDrawStringFlags = DrawUtility.GetGdiDrawStringFlags(false, this.TextRenderingMode);
				
				this.cachedBorderWidths = this.CalculateTabBorderWidths();

				TabLayoutStyle	tabLayout			= this.tabProvider.TabLayoutStyle;
				int				scrollTrackExtent	= this.tabProvider.ScrollTrackExtent;
				bool			vertical			= this.IsVerticalTab;
				bool			vertText			= this.IsVerticalText;
				int				rowCount			= 1;
				bool			multiRowTabStyle	= this.IsMultiRowTabStyle;
				int				maxVisibleRows		= this.TabProvider.MaxVisibleTabRows;

				// We have to check the DisplayTabClientEdge since then the
				// tabs are overlaid onto the client area.
				//
				int				tabExtentDelta		= this.DisplayTabClientEdge
					? this.SelectTabHeightIncrease + this.TabLineHeight
					: this.SelectTabHeightIncrease;

				tabAreaMargins		= this.TabAreaMargins;
				int				maxUsableExtent;
				int				actualMaxAvailableExtent;

				// Vertical tabs run along the height and rows stack across the width, so the two
				// extents swap roles. maxUsableExtent is the length along the tab strip and
				// actualMaxAvailableExtent is the depth available for rows; margins on the depth
				// axis go into tabExtentDelta.
				if (vertical)
				{
					maxUsableExtent				= this.cachedMaxAvailableSize.Height;
					actualMaxAvailableExtent	= this.cachedMaxAvailableSize.Width;

					if (null != tabAreaMargins)
						tabExtentDelta += (tabAreaMargins.Left + tabAreaMargins.Right);
				}
				else
				{
					maxUsableExtent				= this.cachedMaxAvailableSize.Width;
					actualMaxAvailableExtent	= this.cachedMaxAvailableSize.Height;

					if (null != tabAreaMargins)
						tabExtentDelta += (tabAreaMargins.Top + tabAreaMargins.Bottom);
				}

				int				availableTabsExtent	= maxUsableExtent;

				ITabItem		firstVisibleTabItem	= this.FirstDisplayedTabItem;
				ITabItem		lastVisibleTabItem	= this.FirstVisibleTabItem;
				
				Font			tabFont				= this.MetricsFont;
				Size			tabImageSize		= this.tabProvider.ImageSize;

				// note we should get the horizontal text extent, since it isn't effected by the vertical text bias and thats
				// what we need to compare with the vertical image size.
				//
				Size			sizeToFitText;
				
				// "Wy" gives the height of a line of text, and its width stands in for that height
				// when the text runs vertically.
				if (null != g)
					sizeToFitText = this.GetTextSize("Wy", tabFont, g);
				else 
					sizeToFitText = new Size(100, tabFont.Height);

				Size			tabPadding			= this.tabProvider.TabPadding;
				int				tabSpacing			= this.InterTabSpacingResolved;
				int				rowSpacing			= this.InterRowSpacingResolved;
				Size			buttonSize			= this.ButtonSize;
				UIElementBorderWidths borders		= this.cachedBorderWidths;
				this.cachedFixedSize				= this.tabProvider.TabSize;
				this.cachedIsFixedSize				= this.IsFixedSize;
				DefaultableBoolean needsButtons		= this.AreScrollButtonsRequired;
				int				actualUsedExtent	= 0;
				List<ITabItem> newList = null;
				NewTabButtonLocation newTabButtonLocation = this.NewTabButtonLocation;

				// Row height is the fixed tab height when one is set. Otherwise it is the larger
				// of the image height and the text extent, plus padding on both sides and the
				// borders across the row: image 16, text 13, padding 2 and borders 1+1 give 16 + 4
				// + 2 = 22.
				if (this.cachedFixedSize.Height > 0)
					this.cachedTabRowHeight = this.cachedFixedSize.Height;
				else
				{
					if (vertText)
						this.cachedTabRowHeight = Math.Max(tabImageSize.Height, sizeToFitText.Width);
					else
						this.cachedTabRowHeight = Math.Max(tabImageSize.Height, sizeToFitText.Height);
				
					if (vertical)
						this.cachedTabRowHeight += 2 * tabPadding.Height + borders.Left + borders.Right;
					else
						this.cachedTabRowHeight += 2 * tabPadding.Height + borders.Top + borders.Bottom;
				}

				if (tabStyle == TabStyle.PropertyPage2003)
				{
					// The InterTabSpacing depends on the border widths, so recalculate the
					// borders and then the InterTabSpacing.
					UIElementBorderWidths originalBorders = this.cachedBorderWidths = this.CalculateTabBorderWidths();
					borders = originalBorders;
					tabSpacing = InterTabSpacingResolved;
				}

				int spaceBeforeTabsResolved = this.SpaceBeforeTabsResolved;

				if (multiRowTabStyle)
				{
					// Rows that fit the depth after the delta, limited to between 1 and
					// MaxVisibleTabRows: depth 100, delta 6 and row height 22 give 94/22 = 4, so a
					// maximum of 3 yields 3 rows.
					int maxPossibleTabRows = Math.Max(1, (actualMaxAvailableExtent - tabExtentDelta) / this.cachedTabRowHeight);
					this.cachedTabRowsVisible = Math.Max(1, Math.Min(this.tabProvider.MaxVisibleTabRows, maxPossibleTabRows));
				}
				else
					this.cachedTabRowsVisible = 1;

				// A single row with no track extent set gets the default track extent.
				if (0 == scrollTrackExtent && false == multiRowTabStyle)
					scrollTrackExtent = this.DefaultSingleRowScrollTrackExtent;

				// Passing true resets cachedScrollButtonsRequired from AreScrollButtonsRequired
				// before the area is sized.
				this.CalculateScrollButtonAreaSize(true, scrollTrackExtent);

				// if buttons aren't required only if the first displayed tab is not the first visible, then recalc scroll button size
				if (needsButtons == DefaultableBoolean.Default && firstVisibleTabItem != lastVisibleTabItem)
				{
					needsButtons = DefaultableBoolean.True;
					this.cachedScrollButtonsRequired = true;
					this.CalculateScrollButtonAreaSize(false, scrollTrackExtent);
				}

				// since there are always two buttons only use the button width
				if (false == this.cachedScrollButtonAreaSize.IsEmpty)
					availableTabsExtent -= this.cachedScrollButtonAreaSize.Width;

				// The close, tab-list and new-tab buttons each take one button extent out of the
				// length available to tabs.
				bool showCloseButton	= this.ShowCloseButton(null);

				if ( showCloseButton )
				{
					if (vertical)
						availableTabsExtent -= buttonSize.Height;
					else
						availableTabsExtent -= buttonSize.Width;
				}


				if ( this.ShowTabListButton )
				{
					if (vertical)
						availableTabsExtent -= buttonSize.Height;
					else
						availableTabsExtent -= buttonSize.Width;
				}

				// Reserve space for the AddTab button if it is shown
				if ( newTabButtonLocation != NewTabButtonLocation.Never )
				{
					if (vertical)
						availableTabsExtent -= buttonSize.Height;
					else
						availableTabsExtent -= buttonSize.Width;
				}

				// Reserve space for the spaceBeforeAndAfterSpace.
				int spaceBeforeAndAfterSpace = this.SpaceAfterTabsResolved + spaceBeforeTabsResolved;

				if ( null != tabAreaMargins )
				{
					if (vertical)
						spaceBeforeAndAfterSpace += tabAreaMargins.Top + tabAreaMargins.Bottom;
					else
						spaceBeforeAndAfterSpace += tabAreaMargins.Left + tabAreaMargins.Right;
				}

				availableTabsExtent	-= spaceBeforeAndAfterSpace;

				try
				{
					// A single row with no room leaves early with one row and no first-tab list;
					// the finally block below still computes the area sizes, with rowCount at 1.
					if (availableTabsExtent < 1 && (false == multiRowTabStyle))
					{
						this.cachedTabRowsVisible = 1;

						if (null != this.firstVisibleTabsOnRowArray)
							this.firstVisibleTabsOnRowArray.Clear();

						return;
					}

					int tabCount		= this.tabProvider.Tabs.Count;

					// First and last tabs of the bottom row from the previous pass; SwapRow moves
					// that row to the end.
					ITabItem rowFirstTabItem = this.cachedLastMetricsRowFirstTab;
					ITabItem rowLastTabItem = this.cachedLastMetricsRowLastTab;

					// We shouldn't reorder the list since we walk thru the list several
					// times. Instead, create a new list that has the re-arranged order.
					//
					if (multiRowTabStyle && 
						tabCount > 1
						&& MultiRowSelectionStyleResolved == MultiRowSelectionStyle.SwapRow
						&& rowFirstTabItem != null && rowLastTabItem != null)
					{
						int rowFirstTabDisplayIndex = rowFirstTabItem.Index;
						int rowLastTabDisplayIndex = rowLastTabItem.Index;

						// The row is moved only when it ends before the last visible tab, so a row
						// already at the bottom is left in place. Tabs outside the row keep their
						// order, the row follows them, and trackers go last: for tabs 0–9 with the
						// row at 3–5 the new order is 0,1,2,6,7,8,9,3,4,5.
						if (rowFirstTabDisplayIndex >= 0 && 
							rowLastTabDisplayIndex >= 0 &&
							rowLastTabDisplayIndex < this.LastVisibleTabItem.Index
							)
						{
							newList = new List<ITabItem>(tabCount);
							List<ITabItem> visibleAutoAddedTabTrackers = null;

							for (int i = 0; i < tabCount; i++)
							{
								if (i < rowFirstTabDisplayIndex || 
									i > rowLastTabDisplayIndex)
								{
									// The SwapRow only applies to real tabs. Auto-added trackers
									// are shown at the end.
									//
									ITabItem ti = tabs[i];
									// cachedTabCount still holds the previous pass's count here,
									// since it is set in the outer finally, so tabs at or beyond
									// that index with a null Tag are treated as auto-added
									// trackers.
									if (cachedTabCount <= i && null == ti.Tag)
									{
										if (null == visibleAutoAddedTabTrackers)
											visibleAutoAddedTabTrackers = new List<ITabItem>(tabCount - this.cachedTabCount);

										visibleAutoAddedTabTrackers.Add(ti);
									}
									else
										newList.Add(ti);
								}
							}

							for (int i = rowFirstTabDisplayIndex; i <= rowLastTabDisplayIndex; i++)
							{
								newList.Add(tabs[i]);
							}

							// Show the visible auto trackers at the end.
							//
							if (null != visibleAutoAddedTabTrackers)
							{
								for (int i = 0; i < visibleAutoAddedTabTrackers.Count; i++)
									newList.Add(visibleAutoAddedTabTrackers[i]);
							}

							tabs = newList;
						}
					}

					// These row variables live outside the loops because the sizing steps after
					// the loops use the last row's values.
					int tabsOnThisRow				= 0;
					int remainingRowSpace			= availableTabsExtent;
					int firstTabIndexOnRow			= 0;
					bool displayOnRow				= true;
					int rowFirstTabItemSpaceUsed	= 0;
					int compressedSelectedExtent	= 0;
					int compressedImageExtent		= 0;
					bool fitOnOneRow				= false;
					bool recalcMetrics				= true;

					// The outer loop measures every tab again; it repeats only when
					// PropertyPage2003 border widths change during the row pass.
					while (recalcMetrics)
					{
						recalcMetrics = false;

						// the dimensions for the close button in the selected tab
						Size selTabsCloseButtonSize = Size.Empty;
						// A close button inside the tab takes the button size plus 4 in width,
						// with width and height swapped for vertical text.
						if (this.TabProvider.ShowCloseButton && 
							this.CloseButtonLocationResolved == TabCloseButtonLocation.Tab)
						{
							selTabsCloseButtonSize = buttonSize;
							selTabsCloseButtonSize.Width += 4;
							if (vertText)
								selTabsCloseButtonSize = new Size(selTabsCloseButtonSize.Height, selTabsCloseButtonSize.Width);
						}

						// Every tab is measured, hidden ones included, so the metrics are current
						// whichever tabs later show.
						for (int i = 0; i < tabCount; i++)
						{
							CalculateTabMetrics(tabs[i], vertical, tabImageSize, g, selTabsCloseButtonSize);
						}

						compressedSelectedExtent		= 0;
						compressedImageExtent			= 0;

						// In compressed layout non-selected tabs shrink to an image-only extent.
						// The selected tab gets the largest full size among the visible tabs, and
						// never less than that image extent.
						if (tabLayout == TabLayoutStyle.SingleRowCompressed)
						{
							Size maxImageSize;
							
							if (tabStyle == TabStyle.StateButtons)
								maxImageSize = this.GetTabButtonSize(null, tabProvider.ImageSize, Size.Empty, ContentAlignment.MiddleCenter, selTabsCloseButtonSize);
							else
								maxImageSize = this.GetTabItemSize((ITabItem)null, tabProvider.ImageSize, Size.Empty, ContentAlignment.MiddleCenter, selTabsCloseButtonSize);

							compressedImageExtent = vertical ? maxImageSize.Height : maxImageSize.Width;

							// find the maximum extent of the visible tabs
							for (int i = 0; i < tabCount; i++)
							{
								ITabItem tab = tabs[i];
								if (false == tab.Visible)
									continue;

								TabItemMetrics metrics = this.GetTabItemMetrics(tab);

								if (vertical && metrics.TotalSize.Height > compressedSelectedExtent)
									compressedSelectedExtent = metrics.TotalSize.Height;
								else if (!vertical && metrics.TotalSize.Width > compressedSelectedExtent)
									compressedSelectedExtent = metrics.TotalSize.Width;
							}
							
							this.cachedCompressedImageExtent = compressedImageExtent;
							compressedSelectedExtent = Math.Max(compressedSelectedExtent, compressedImageExtent);
							this.cachedCompressedSelectedExtent = compressedSelectedExtent;
						}

						this.cachedTabsPerRow	= this.tabProvider.TabsPerRow;
						
						fitOnOneRow		= (needsButtons == DefaultableBoolean.Default);

						bool recalcRows = true;

						// The row pass runs again when scroll buttons are added, which reduces
						// availableTabsExtent, or when PropertyPage2003 spacing changes.
						while (recalcRows)
						{
							recalcRows = false;

							if (null != firstVisibleTabsOnRowArray)
								firstVisibleTabsOnRowArray.Clear();

							rowCount				= 1;
							tabsOnThisRow			= 0;
							rowFirstTabItemSpaceUsed	= 0;
							remainingRowSpace		= availableTabsExtent;
							firstTabIndexOnRow		= 0;
							displayOnRow			= true;
							actualUsedExtent		= 0;

							// the row height after the last increase caused by a tab larger than the row
							int increasedRowHeight	= 0;

							ITabItem selectedTabItem	= this.SelectedTabItem;

							int standardSpace			= availableTabsExtent - ((this.cachedTabsPerRow - 1) * tabSpacing);
							int tabsPerRowTabExtent		= standardSpace / this.cachedTabsPerRow;
							int rowAdjustmentRemainder	= standardSpace - tabsPerRowTabExtent * this.cachedTabsPerRow;
							bool singleRowJustifiedOrSizeToFit			= 
								tabLayout == TabLayoutStyle.SingleRowJustified || 
								tabLayout == TabLayoutStyle.SingleRowSizeToFit;

							// availableRowSpace checks the nominal single-row fit. Justified and
							// size-to-fit tabs count only their minimum width there, since they
							// can shrink to it.
							int availableRowSpace = remainingRowSpace;

							int minTabExtent = this.MinTabWidthResolved;

							for (int i2 = 0; i2 < tabCount; i2++)
							{
								ITabItem tab = tabs[i2];

								if (false == tab.Visible)
									continue;

								// Spacing is charged before every tab except the first on a row.
								if (tabsOnThisRow > 0)
								{
									remainingRowSpace	-= tabSpacing;

									// note during this phase, we are only dealing with the nominal fit, never on the expansion.
									if (fitOnOneRow && multiRowTabStyle == false)
										availableRowSpace -= tabSpacing;
								}

								TabItemMetrics metrics = this.GetTabItemMetrics(tab);

								int tabExtent, totalTabRowExtent;

								if (vertical)
								{
									tabExtent = metrics.OriginalDisplaySize.Height;
									totalTabRowExtent = metrics.OriginalDisplaySize.Width;
								}
								else
								{
									tabExtent = metrics.OriginalDisplaySize.Width;
									totalTabRowExtent = metrics.OriginalDisplaySize.Height;
								}

								// A tab deeper than the row raises the row height for all rows;
								// increasedRowHeight remembers the new value.
								if (totalTabRowExtent > this.cachedTabRowHeight)
								{
									this.cachedTabRowHeight = totalTabRowExtent;
									increasedRowHeight = this.cachedTabRowHeight;

									if (tabStyle == TabStyle.PropertyPage2003)
									{
										// Since the spacing can change, we need to see if the borders changed and recalc everything again
										int originalTabSpacingResolved = this.InterTabSpacingResolved;
										UIElementBorderWidths borders2 = this.CalculateTabBorderWidths();

										// A border change bumps metricsVersion and restarts the
										// measure loop. A change in spacing alone restarts only
										// the row pass; either break leaves the tab loop.
										if (borders2.Left != borders.Left ||
											borders2.Right != borders.Right ||
											borders2.Top != borders.Top ||
											borders2.Bottom != borders.Bottom)
										{
											tabSpacing = originalTabSpacingResolved;
											this.cachedBorderWidths = borders2;
											borders = borders2;
											this.metricsVersion++;
											recalcMetrics = true;
											break;
										}
										else if (originalTabSpacingResolved != tabSpacing)
										{
											tabSpacing = originalTabSpacingResolved;
											recalcRows = true;
											break;
										}
									}
								}

								if (tabsOnThisRow == 0)
								{
									displayOnRow	= true;
									rowFirstTabItemSpaceUsed	= tabExtent;
									firstTabIndexOnRow = i2;
								}

								// Single-row styles keep the measured extent, except compressed
								// and tabs-per-row, which substitute computed extents.
								switch (tabLayout)
								{
									case TabLayoutStyle.SingleRowAutoSize:
									case TabLayoutStyle.SingleRowFixed:
									case TabLayoutStyle.SingleRowSizeToFit:
									case TabLayoutStyle.SingleRowJustified:
										break;

									case TabLayoutStyle.SingleRowCompressed:
										if (tab == selectedTabItem)
											tabExtent = compressedSelectedExtent;
										else
											tabExtent = compressedImageExtent;
										break;

									case TabLayoutStyle.SingleRowTabsPerRow:
										tabExtent = tabsPerRowTabExtent;
										break;

									case TabLayoutStyle.MultiRowAutoSize:					
									case TabLayoutStyle.MultiRowFixed:					
									case TabLayoutStyle.MultiRowSizeToFit:
										// A tab that does not fit on a row that already holds tabs
										// wraps. The spacing charged for it is given back, the
										// leftover is spread over the row for size-to-fit, and a
										// new row starts with this tab, cut to the full strip
										// length. A lone tab wider than the remaining space is cut
										// to that space.
										if (tabExtent > remainingRowSpace)
										{
											if (tabsOnThisRow > 0)
											{
												remainingRowSpace = remainingRowSpace + tabSpacing;

												if (tabLayout == TabLayoutStyle.MultiRowSizeToFit)
													this.AdjustTabsProportionally(tabs, firstTabIndexOnRow, tabsOnThisRow, vertical, remainingRowSpace, remainingRowSpace > 0, this.MaximumSizeToFitAdjustment);

												rowCount++;
												tabsOnThisRow = 0;

												if (multiRowTabStyle)
													this.FirstVisibleTabsOnRowArray.Add(tab);

												remainingRowSpace = availableTabsExtent;

												tabExtent = Math.Min(availableTabsExtent, tabExtent);
											}
											else
											{
												tabExtent = remainingRowSpace;
											}
										}

										break;

									case TabLayoutStyle.MultiRowTabsPerRow:
										// A new row starts after every cachedTabsPerRow tabs, and
										// its space is reset to the gap-adjusted standard space.
										if (tabsOnThisRow >= this.cachedTabsPerRow)
										{
											rowCount++;
											tabsOnThisRow = 0;
											if (multiRowTabStyle)
												this.FirstVisibleTabsOnRowArray.Add(tab);
											remainingRowSpace = standardSpace;
										}

										tabExtent = tabsPerRowTabExtent;
										if (tabsOnThisRow < rowAdjustmentRemainder)
											tabExtent = tabExtent + 1;
										break;
								}

								if (vertical)
									metrics.DisplaySize.Height = tabExtent;
								else
									metrics.DisplaySize.Width = tabExtent;

								// remainingRowSpace can go negative in single-row styles; that
								// overflow drives the shrinking after the loop.
								remainingRowSpace = remainingRowSpace - tabExtent;

								// note during this phase, we are only dealing with the nominal fit, never on the expansion.
								if (fitOnOneRow && multiRowTabStyle == false)
								{
									if (singleRowJustifiedOrSizeToFit == true)
										availableRowSpace -= minTabExtent;
									else
										availableRowSpace -= tabExtent;
								}

								// keep track of how much space the first row occupies
								if (rowCount == 1)
								{
									// actualUsedExtent measures the first row only and becomes the
									// required length when everything sits on one row.
									actualUsedExtent += tabExtent;

									if (tabsOnThisRow > 0)
									{
										actualUsedExtent += tabSpacing;
									}
									else
									{
										if (multiRowTabStyle)
											this.FirstVisibleTabsOnRowArray.Add(tab);
									}
								}

								if (fitOnOneRow)
								{
									// Scroll buttons become needed when a multi-row layout has
									// more rows than maxVisibleRows or its rows exceed the depth,
									// or when a single row overflows its nominal fit with more
									// than one visible tab. The button area is then taken off the
									// strip and the row pass restarts, or the method leaves if no
									// space remains; the finally blocks still run.
									if (multiRowTabStyle && rowCount > maxVisibleRows || (multiRowTabStyle && increasedRowHeight < totalTabRowExtent && (this.cachedTabRowHeight * rowCount) > actualMaxAvailableExtent - tabExtentDelta || (false == this.IsMultiRowTabStyle && availableRowSpace < 0 && this.cachedVisibleTabCount > 1)))
									{
										// we need a button so recalc totals 
										fitOnOneRow = false;
										this.cachedScrollButtonsRequired = true;
										this.CalculateScrollButtonAreaSize(false, scrollTrackExtent);

										if( false == this.cachedScrollButtonAreaSize.IsEmpty )
										{
											availableTabsExtent -= this.cachedScrollButtonAreaSize.Width;

											if (availableTabsExtent < 1)
											{
												if (null != this.firstVisibleTabsOnRowArray)
													this.firstVisibleTabsOnRowArray.Clear();

												return;
											}

											recalcRows = true;
											break;
										}
									}
								}

								if (tabsOnThisRow == 0)
								{
									displayOnRow				= true;
									rowFirstTabItemSpaceUsed	= tabExtent;
									firstTabIndexOnRow			= i2;
								}

								tabsOnThisRow++;

								metrics.TabRowNumber = rowCount;

								// displayOnRow stays true only while every tab on the row has the
								// same extent as the one before it. After the loop it chooses an
								// even adjustment over trimming the largest tabs.
								if( displayOnRow )
									displayOnRow = rowFirstTabItemSpaceUsed == tabExtent;

								rowFirstTabItemSpaceUsed	= tabExtent;
							}
						}
					}

					// After the row pass, size-to-fit grows or shrinks the last row's tabs; with a
					// single row that is the whole strip. Size-to-fit grows them when space is
					// left or all extents match, and justified shrinks them only when the tabs
					// overflow and all extents match; otherwise the largest tabs are trimmed.
					if (tabLayout == TabLayoutStyle.SingleRowSizeToFit || tabLayout == TabLayoutStyle.SingleRowJustified)
					{
						if (remainingRowSpace != 0)
						{
							bool reduceLargerTabs = false;

							if (tabLayout == TabLayoutStyle.SingleRowSizeToFit)
							{
								if (remainingRowSpace > 0 || displayOnRow)
									remainingRowSpace -= this.AdjustTabsProportionally(tabs, firstTabIndexOnRow, tabsOnThisRow, vertical, remainingRowSpace, remainingRowSpace > 0, this.MaximumSizeToFitAdjustment);
								else
									reduceLargerTabs = true;
							}
							else if (remainingRowSpace < 0)
							{
								if (displayOnRow)
									remainingRowSpace -= this.AdjustTabsProportionally(tabs, firstTabIndexOnRow, tabsOnThisRow, vertical, remainingRowSpace, remainingRowSpace > 0);
								else
									reduceLargerTabs = true;
							}

							if (reduceLargerTabs)
							{
								// the tabs have different sizes, so trim them by size, priority tabs last
								List<ITabItem> sortedTabs = new List<ITabItem>(tabs);
								// The list is walked largest first. When a smaller extent appears,
								// the leading run of equal tabs shrinks by the gap, limited by the
								// overflow: two tabs of 120 followed by one of 100 give
								// Max(remaining, 2 × -20) = -40. The first pass trims non-priority
								// tabs and the second priority tabs.
								sortedTabs.Sort(new SortBySizeComparer(vertical));

								for (int passCount = 0; passCount < 2; passCount++)
								{
									bool priorityTabPass = passCount == 1;
									DefaultableBoolean priorityTab = priorityTabPass ? DefaultableBoolean.True : DefaultableBoolean.False;

									while (remainingRowSpace < 0)
									{
										int tabsInPass = 0;
										int tabsOfSameExtent = 0;
										bool firstTabFound = false;
										int previousExtent = 0;
										int adjusted;

										// The walk covers at most cachedVisibleTabCount entries
										// and stops at the first hidden tab in sorted order.
										for (int index = 0; index < this.cachedVisibleTabCount; index++)
										{
											ITabItem tab = sortedTabs[index];

											if (false == tab.Visible)
												break;

											if (priorityTabPass != this.IsPriorityTab(tab))
												continue;

											tabsInPass++;

											TabItemMetrics metrics = this.GetTabItemMetrics(tab);
											int extent;

											if (vertical)
												extent = metrics.DisplaySize.Height;
											else
												extent = metrics.DisplaySize.Width;

											if (false == firstTabFound)
											{
												firstTabFound = true;
												tabsOfSameExtent = 1;
												previousExtent = extent;
											}
											else
											{
												if (previousExtent != extent)
												{
													adjusted = Math.Max(remainingRowSpace, tabsOfSameExtent * (extent - previousExtent));
													adjusted = this.AdjustTabsProportionally(sortedTabs, 0, tabsOfSameExtent, vertical, adjusted, false, 0, priorityTab);
													remainingRowSpace -= adjusted;
													previousExtent = extent;

													if (adjusted == 0 || remainingRowSpace >= 0)
														break;
												}

												tabsOfSameExtent++;
											}
										}

										// Tabs still overflowing after the step-down are all
										// shrunk evenly within the pass. The loop ends when
										// nothing more can change, for example when every tab is
										// at its minimum width.
										if (remainingRowSpace < 0)
										{
											adjusted = this.AdjustTabsProportionally(sortedTabs, 0, tabsInPass, vertical, remainingRowSpace, false, 0, priorityTab);

											if (adjusted == 0)
												break;

											remainingRowSpace -= adjusted;
										}
									}
								}
							}
						}
					}
					else if (tabLayout == TabLayoutStyle.MultiRowSizeToFit && remainingRowSpace > 0)
					{
						remainingRowSpace -= this.AdjustTabsProportionally(tabs, firstTabIndexOnRow, tabsOnThisRow, vertical, remainingRowSpace, remainingRowSpace > 0, this.MaximumSizeToFitAdjustment);
					}

					if (remainingRowSpace > 0 && this.UsesTabGroups)
						remainingRowSpace -= this.AdjustTabsInGroupsProportionally(tabs, firstTabIndexOnRow, tabsOnThisRow, vertical, remainingRowSpace);
				}
				finally
				{
					// This finally runs after the early returns at 353 and 704 too, so row totals
					// and area sizes are always recomputed.
					this.cachedTabRowsTotal = rowCount;

					if (multiRowTabStyle)
					{
						// Visible rows are recomputed because a tall tab may have raised the row
						// height during the row pass.
						int maxPossibleTabRows = Math.Max(1, (actualMaxAvailableExtent - tabExtentDelta) / this.cachedTabRowHeight);
						
						this.cachedTabRowsVisible = Math.Max(1, Math.Min(maxVisibleRows, maxPossibleTabRows));

						// SwapRow means we only display 1 row of tabs, the other rows are buttons. To insure that
						// we display all tabs, put the selected tab button as the first on the first or last row
						if (this.MultiRowSelectionStyleResolved == MultiRowSelectionStyle.SwapRow)
						{
							ITabItem prevFirstTabOnBottomRow	= this.cachedLastMetricsRowFirstTab;
							ITabItem prevLastTabOnBottomRow		= this.cachedLastMetricsRowLastTab;

							if (this.cachedTabRowsTotal > 1)
							{
								// The bottom row is recorded as the list's last entry and, walking
								// back, the earliest visible tab on the last row. A change in that
								// first tab marks the tab list dirty and clears the record so the
								// next pass rebuilds it.
								this.cachedLastMetricsRowLastTab = tabs[tabs.Count - 1];

								for (int i2 = tabs.Count - 1; i2 >= 0; i2--)
								{
									ITabItem tab = tabs[i2];

									if (false == tab.Visible)
										continue;

									if (this.GetTabItemRowNumber(tab) >= this.cachedTabRowsTotal)
										this.cachedLastMetricsRowFirstTab = tab;
									else
										break;
								}

								if (prevFirstTabOnBottomRow != null && prevFirstTabOnBottomRow != this.cachedLastMetricsRowFirstTab)
								{
									this.tabListDirty = true;

									// invalidate the cached value so it will be recalc'ed
									this.cachedLastMetricsRowFirstTab = null;
									this.cachedLastMetricsRowLastTab = null;
								}
							}
							else
							{
								this.cachedLastMetricsRowFirstTab = null;
								this.cachedLastMetricsRowLastTab = null;
							}
						
							// reverse the changes made above
							if (newList != null)
							{
								// We want to restore the original tabs.
								//
								tabs = Utilities.ToGenericIList<ITabItem>(this.TabProvider.Tabs);

								// Maps the swapped row back to where it sits in the provider's
								// order: one below the row of the nearest visible tab before it,
								// or row 1 if there is none. With 4 rows and the swapped row's
								// preceding tab on row 1, row 4 becomes row 2, and rows 2 and 3
								// become 3 and 4.
								int prevFirstTabOnBottomRowIndex = tabs.IndexOf(prevFirstTabOnBottomRow);
								int prevLastTabOnBottomRowIndex = tabs.IndexOf(prevLastTabOnBottomRow);

								if (prevFirstTabOnBottomRowIndex >= 0 &&
									prevLastTabOnBottomRowIndex >= 0)
								{
									int prevFirstTabItemOnRow = this.GetTabItemRowNumber(prevFirstTabOnBottomRow);
									int shiftedIndex = 1;

									for (int i2 = prevFirstTabOnBottomRow.Index - 1; i2 >= 0; i2--)
									{
										ITabItem tab = tabs[i2];

										if (false == tab.Visible)
											continue;

										shiftedIndex = this.GetTabItemRowNumber(tab) + 1;
										break;
									}

									if (shiftedIndex != prevFirstTabItemOnRow)
									{
										// We need to swap around the rows as well
										//
										for (int i2 = 0; i2 < tabs.Count; i2++)
										{
											ITabItem tab = tabs[i2];

											if (false == tab.Visible)
												continue;

											TabItemMetrics metricsOnOurRow = this.GetTabItemMetrics(tab);

											if (metricsOnOurRow.TabRowNumber == prevFirstTabItemOnRow)
											{
												metricsOnOurRow.TabRowNumber = shiftedIndex;
											}
											else if (metricsOnOurRow.TabRowNumber >= shiftedIndex)
											{
												metricsOnOurRow.TabRowNumber++;
											}
										}

										if (null != this.firstVisibleTabsOnRowArray)
										{
											// The row's first-tab entry moves to the new row
											// position too; the Min keeps the insert position
											// within the shortened list.
											ITabItem prevFirstTabAtOurRow = this.firstVisibleTabsOnRowArray[prevFirstTabItemOnRow - 1];
											this.firstVisibleTabsOnRowArray.RemoveAt(prevFirstTabItemOnRow - 1);
											shiftedIndex = Math.Min(shiftedIndex, this.firstVisibleTabsOnRowArray.Count);
											this.firstVisibleTabsOnRowArray.Insert(shiftedIndex - 1, prevFirstTabAtOurRow);
										}
									}
								}
							}
						}

						// now that multi-row metrics are complete make sure the first visible tab item is in the first row.
						if (null != this.firstDisplayedTabItem)
						{
							// The first displayed tab is snapped to the first visible tab of its
							// row, so scrolling starts at a whole row.
							this.firstDisplayedTabItem = this.GetFirstVisibleTabOnRow(this.GetTabItemRowNumber(this.firstDisplayedTabItem));
						}
					}

					// make sure that the rows don't exceed the total number of rows
					this.cachedTabRowsVisible = Math.Min(this.cachedTabRowsVisible, this.cachedTabRowsTotal);

					// Depth for the visible rows is rows × (height + spacing) − spacing + delta: 2
					// rows of 22 with spacing 2 and delta 4 give 2 × 24 + 4 − 2 = 50.
					int totalExtentRequired = this.cachedTabRowsVisible * (this.cachedTabRowHeight + rowSpacing) + tabExtentDelta - rowSpacing;

					// account for the tab line extent since it will overlay onto the tab area and buttons
					int tabLineExtent = this.DisplayTabClientEdge
						? this.TabLineHeight
						: 0;

					// The depth is at least the scroll button area plus the tab line, so the
					// buttons are never clipped.
					if (totalExtentRequired < this.cachedScrollButtonAreaSize.Height + tabLineExtent)
						totalExtentRequired = this.cachedScrollButtonAreaSize.Height + tabLineExtent;

					// if we are showing thecloseButton or tabListButton, then at least show them
					if (this.ShowTabListButton || this.ShowCloseButton(null))
					{
						if (totalExtentRequired < buttonSize.Height + tabLineExtent)
							totalExtentRequired = buttonSize.Height + tabLineExtent;
					}


					if ( this.NewTabButtonLocationResolved != NewTabButtonLocation.Never )
						totalExtentRequired = Math.Max( totalExtentRequired, this.ButtonSize.Height );

					// The nominal depth counts every row, not just the visible ones, and sets the
					// depth of the required size.
					int totalExtentRequiredNominal = this.cachedTabRowsTotal * (this.cachedTabRowHeight + rowSpacing) + tabExtentDelta - rowSpacing;
					if ( totalExtentRequiredNominal < this.cachedScrollButtonAreaSize.Height + tabLineExtent )
						totalExtentRequiredNominal = this.cachedScrollButtonAreaSize.Height + tabLineExtent;

					int extentRequired;
						
					// One row needs the first row's actual used length; more rows need the full
					// usable length.
					if (rowCount == 1)
						extentRequired = actualUsedExtent;
					else
						extentRequired = maxUsableExtent;

					extentRequired += spaceBeforeAndAfterSpace;

					// The length before any buttons are added is kept to test whether all tabs fit
					// without scrolling.
					int noButtonRequiredExtent = extentRequired;

					if ( vertical )
					{						
						if ( showCloseButton )
							extentRequired += buttonSize.Height;

						if (this.ShowTabListButton)
							extentRequired += buttonSize.Width;

						// Add space for the AddTab button if it is shown
						if ( newTabButtonLocation != NewTabButtonLocation.Never )
							extentRequired += buttonSize.Height;
	
						extentRequired += this.cachedScrollButtonAreaSize.Height;

						// For vertical tabs the required size is (depth, length); the horizontal
						// branch below builds (length, depth).
						this.cachedRequiredTabAreaSize = new Size(totalExtentRequiredNominal, extentRequired);
					}
					else
					{
						if ( showCloseButton )
							extentRequired += buttonSize.Width;

						if (this.ShowTabListButton)
							extentRequired += buttonSize.Width;

						if ( newTabButtonLocation != NewTabButtonLocation.Never )
							extentRequired += buttonSize.Width;

						extentRequired += this.cachedScrollButtonAreaSize.Width;

						this.cachedRequiredTabAreaSize = new Size(extentRequired, totalExtentRequiredNominal);
					}
	
					// The reported depth is the smaller of the depth available and the depth
					// required.
					actualMaxAvailableExtent	= Math.Min( actualMaxAvailableExtent, totalExtentRequired );

					if (vertical)
					{
						this.cachedAvailableTabAreaSize = new Size( actualMaxAvailableExtent, availableTabsExtent );
						this.cachedTabAreaSize			= new Size( actualMaxAvailableExtent, maxUsableExtent );
					}
					else
					{
						this.cachedAvailableTabAreaSize = new Size( availableTabsExtent, actualMaxAvailableExtent );
						this.cachedTabAreaSize			= new Size( maxUsableExtent, actualMaxAvailableExtent );
					}

					// Track extent is 0 without a Thumb button, otherwise the explicit extent.
					// Failing that, in multi-row style it is the depth left after the button area
					// and the tab line.
					if ( (ScrollButtonTypesResolved & ScrollButtonTypes.Thumb) == 0)
						this.cachedScrollTrackExtent = 0;
					else if ( scrollTrackExtent > 0 )
						this.cachedScrollTrackExtent = scrollTrackExtent;
					else if ( multiRowTabStyle )
					{
						if ( this.IsVerticalTab )
							this.cachedScrollTrackExtent = this.cachedAvailableTabAreaSize.Width - this.cachedScrollButtonAreaSize.Height - tabLineExtent;
						else
							this.cachedScrollTrackExtent = this.cachedAvailableTabAreaSize.Height - this.cachedScrollButtonAreaSize.Height - tabLineExtent;
					}

					// The button area is sized again with the resolved track extent; the required
					// flag is left as set earlier.
					this.CalculateScrollButtonAreaSize(false, this.cachedScrollTrackExtent);

					CalculateCanFitAllTabsInView(noButtonRequiredExtent);
				}
			}
			finally
			{
				this.cachedTabCount = this.tabProvider.Tabs.Count;

				if (null != g)
					Infragistics.Win.DrawUtility.ReleaseCachedGraphics(g);

			}
		}

		/// <summary>
		/// Multi-row tabs fit when every row is visible. For a single row, the no-button length
		/// minus the before and after spaces (and SpaceAfterTabs again with partial tabs) must not
		/// exceed the available length: 420 − 10 = 410 against 400 means they do not fit.
		/// </summary>
		private void CalculateCanFitAllTabsInView(int noButtonsRequiredExtent)
		{
			bool canFitInView = false;

			// when the tabs are shown multirow, all the tabs can be accessed
			if (this.IsMultiRowTabStyle)
				canFitInView = (this.VisibleTabRowCount == this.cachedTabRowsTotal);
			else
			{
				// empty tabs take up space too
				int emptyTabSpace = this.SpaceBeforeTabsResolved + this.SpaceAfterTabsResolved;

				if (this.ShowPartialTabs)
					emptyTabSpace += this.SpaceAfterTabs;

				if (this.IsVerticalTab)
					canFitInView = noButtonsRequiredExtent - emptyTabSpace <= this.cachedAvailableTabAreaSize.Height;
				else
					canFitInView = noButtonsRequiredExtent - emptyTabSpace <= this.cachedAvailableTabAreaSize.Width;
			}

			this.cachedCanFitAllTabsInView = canFitInView;
		}

		/// <summary>
		/// With resetCachedValue, only an explicit True from AreScrollButtonsRequired marks buttons
		/// required; Default and False both leave the flag false until CalculateAllMetrics sets it.
		/// </summary>
		private void CalculateScrollButtonAreaSize(bool resetCachedValue, int scrollTrackExtent)
		{
			if (resetCachedValue)
			{
				DefaultableBoolean needsButtons = this.AreScrollButtonsRequired;

				if (needsButtons == DefaultableBoolean.True)
					this.cachedScrollButtonsRequired = true;
				else
					this.cachedScrollButtonsRequired = false;
			}

			if (this.cachedScrollButtonsRequired == false)
			{
				this.cachedScrollButtonAreaSize = Size.Empty;
				return;
			}
				
			// Multi-row buttons stack in height and single-row buttons line up in width, each
			// followed by the track when a Thumb is shown: 16-pixel buttons, a count of 2 and a
			// 40-pixel track give a width of 72.
			this.cachedScrollButtonAreaSize = this.ButtonSize;

			if (this.IsMultiRowTabStyle)
			{
				this.cachedScrollButtonAreaSize.Height *= this.ScrollButtonCount;

				if ((this.ScrollButtonTypesResolved & ScrollButtonTypes.Thumb) != 0)
					this.cachedScrollButtonAreaSize.Height += scrollTrackExtent;
			}
			else
			{
				this.cachedScrollButtonAreaSize.Width *= this.ScrollButtonCount;

				if ((this.ScrollButtonTypesResolved & ScrollButtonTypes.Thumb) != 0)
					this.cachedScrollButtonAreaSize.Width += scrollTrackExtent;
			}
		}
	}
              
	#endregion // TabManager class
}
