/*
 * Keeps the first displayed tab in step with scrolling, selection and changes to the tab list,
 * draws the small button glyphs, answers tool tip and keyboard navigation queries, and resolves
 * styling roles and touch metrics. Scroll bar events and selection changes both end in
 * InitializeFirstDisplayedTabItem or EnsureTabItemInView. VerifyFirstDisplayedTabItem repairs the
 * cached first displayed tab and its cached index after the list changes. The tab list context
 * menu is rebuilt from the visible tabs on each popup, and each item's Tag carries its tab back to
 * the click handler. The fixed-size glyphs come from one lazily loaded strip bitmap whose marker
 * colors are remapped and rotated per orientation, while the scaled variants are drawn by a
 * DPI-aware helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.Runtime.InteropServices;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Shared;
using Infragistics.Win.Layout;
using Infragistics.Win.IGControls;
using Infragistics.Win.Touch;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinTabs
{
	#region TabManager Class

	/// <summary>
    /// Class used to manage the actual layout logic for the horizontal and vertical tabs.
	/// </summary>
    public partial class TabManager : SubObjectBase, IToolTipItem
	{
	#region Dirty

		#region FirstDisplayedTabItem

		/// <summary>
		/// Keeps the scroll bar and the first displayed tab in step. Page clicks scroll one step
		/// through ScrollTabs, and thumb dragging picks the tab at the thumb position. For every
		/// event type except EndScroll, e.NewValue is then overwritten with the position of
		/// FirstDisplayedTabItem, so the thumb snaps to a real tab or row instead of staying where
		/// it was dropped. Other event types, such as SmallIncrement, change nothing here and only
		/// trigger that resync.
		/// </summary>
		private void OnScrollBarScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// when the scrollbar has its value changed with the mouse,
			// set this tab's value to match - the higher scrollbar value.

			// convert a negative value to positive so we could then use it to get the tab item at that position.
			int offset = Math.Abs(e.NewValue);
			// Read once for the page cases; the resync at the end reads the property again. When
			// inverted the bar runs over negative values, so a thumb at -3 gives offset 3 here,
			// and the final value is negated back, turning row 3 into -3.
			bool invertValue = this.InvertScrollBarValues;

			// invert the scroll direction -- when the user is scrolling down (or right)
			// we need to scroll up (or left)
			switch (e.Type)
			{
				// A page step toward lower values maps to the alternate button scroll when values
				// are not inverted and to the normal one when they are, so the tabs move the same
				// way as the thumb in both modes.
				case ScrollEventType.LargeDecrement:
					ScrollType scrollType = (invertValue ? ScrollType.ButtonClick : ScrollType.ButtonClickAlt);
					this.ScrollTabs(scrollType, 1);
					break;
				case ScrollEventType.LargeIncrement:
					scrollType = (invertValue ? ScrollType.ButtonClickAlt : ScrollType.ButtonClick);
					this.ScrollTabs(scrollType, 1);
					break;
				// In multi-row styles the offset is a row number and the first visible tab on that
				// row is used; in single-row styles it is a scroll position passed to
				// GetTabItemAtPosition.
				case ScrollEventType.ThumbTrack:
				{
					ITabItem foundTabItem = null;

                    if ( this.IsMultiRowTabStyle == true )
						foundTabItem = this.GetFirstVisibleTabOnRow( offset );
					else
						foundTabItem = this.GetTabItemAtPosition(offset, 1, false);

					// if the scroll is happening adjust th first displated tab accordingly
					int tabSpan = 0;
					// tabSpan is the signed index distance from the current first displayed tab,
					// for example 2 when moving from index 4 to index 6; it stays 0 when nothing
					// is displayed yet.
					if (this.firstDisplayedTabItem != null)
						tabSpan = foundTabItem.Index - this.firstDisplayedTabItem.Index;

					this.InitializeFirstDisplayedTabItem( foundTabItem, ScrollType.Other, tabSpan, true);
				}
					break;
				// Returning here skips the resync below, so the value the scroll bar reached at
				// the end of the drag is left unchanged.
				case ScrollEventType.EndScroll:
					// no action required
					return;
			}

			// manually set the scrollbar's value to be consistent with the firstDisplayedTabItem
			if (this.IsMultiRowTabStyle == true)
				offset = this.GetTabItemRowNumber(this.FirstDisplayedTabItem);
			else
				offset = this.GetTabItemVisibleOffset(this.FirstDisplayedTabItem);

			// correct for the inverted value
			if (this.InvertScrollBarValues == true)
				offset = -offset;

			// set the value manually
			e.NewValue = offset;
		}
		#endregion FirstDisplayedTabItem

		#region RepositionTabAfterSelection

		/// <summary>
		/// Brings the newly selected tab into view according to the resolved layout, and does
		/// nothing when no tab is selected or in the Wizard style. Single-row layouts just scroll
		/// the tab into view, while multi-row layouts follow MultiRowSelectionStyleResolved.
		/// </summary>
		private void RepositionTabAfterSelection()
		{
			if (this.selectedTabItem != null && this.StyleResolved != TabStyle.Wizard)
			{
				// what needs to be done with the view depends on if we are in a multirow or a
				// single row manager
				if (this.IsMultiRowTabStyle == true)
				{
					MultiRowSelectionStyle multiRowSelectionStyle = this.MultiRowSelectionStyleResolved;

					switch (multiRowSelectionStyle)
					{
						//----------------------------------
						// swap selected and the first row
						//----------------------------------
						case MultiRowSelectionStyle.RowFirst:
						
							// RowFirst reorders the provider's tab list itself so that the
							// selected row moves in front of the first displayed row; see
							// SwapSelectedRow.
							SwapSelectedRow();
							break;
						//----------------------------------
						// keep selected on same row
						//----------------------------------
						case MultiRowSelectionStyle.RowStable:
						
							// just ensure the tab is in view
							EnsureTabItemInView(this.selectedTabItem);
							break;
						//----------------------------------
						// auto
						//----------------------------------
						case MultiRowSelectionStyle.TabFirstNoScroll:
						// Both TabFirst variants go through the FirstDisplayedTabItem property, so
						// its setter runs instead of only the field being written.
						case MultiRowSelectionStyle.TabFirst:

							this.FirstDisplayedTabItem = selectedTabItem;
							break;
						//----------------------------------
						// out of sink
						//----------------------------------
						default:
						
							// just ensure the tab is in view
							EnsureTabItemInView(this.selectedTabItem);
							break;
					}
				}
				else
					EnsureTabItemInView(this.selectedTabItem);
			}

		}
		#endregion RepositionTabAfterSelection

		#region ResetTabItemExtent
		/// <summary>
		/// Sets the width/height of the tab
		/// (based upon whether the tab orientation is horizontal or vertical, respectively)
		/// to be before an SpinUpDown button.
		/// </summary>
		/// <param name="tab">Tab to be updated.</param>
		/// <param name="extent">New Width/Height.</param>
		private void ResetTabItemExtent(ITabItem tab, int extent)
		{
			// Null tabs and tabs without metrics are ignored, so callers can pass any tab without
			// checking it first.
			if (tab == null)
				return;

			TabItemMetrics metrics = GetTabItemMetrics(tab);

			if (metrics == null)
				return;
			
			bool vertical = this.IsVerticalTab;

			// Size is a value type, so the copy is edited and written back below. Only the axis
			// along the strip changes: the height for vertical tabs and the width otherwise.
			Size displaySize = metrics.DisplaySize;

			if (vertical)
				displaySize.Height = extent;
			else
				displaySize.Width = extent;

			metrics.DisplaySize = displaySize;
		}
		#endregion ResetTabItemExtent

		#region SwapSelectedRow
		/// <summary>
		/// Moves the tabs of the selected row so they sit just before the first displayed tab in
		/// the provider's Tabs list, then recalculates metrics and makes the selected tab first
		/// displayed. Hidden tabs whose index lies between the row's first and last visible tab
		/// move too. For example, with rows [A,B], [C,D], [E,F], A first displayed and E selected,
		/// E and F are removed, giving A,B,C,D. They are then reinserted at A's index 0 in reverse
		/// order, F then E, giving E,F,A,B,C,D.
		/// </summary>
		private void SwapSelectedRow()
		{
			// Row numbers come from the metrics, so the metrics are brought up to date before the
			// rows are read.
			this.VerifyMetrics();

			int selectedRow = this.GetTabItemRowNumber( SelectedTabItem );
			int firstRow	= this.GetTabItemRowNumber( FirstDisplayedTabItem );

			// if they are on the same row no update is necessary
			if ( selectedRow == firstRow )
				return;

			// get all the tabs on the selected row
			ITabItem firstOnSelected = this.GetFirstVisibleTabOnRow( selectedRow );
			ITabItem lastOnSelected	 = this.GetLastVisibleTabOnRow( selectedRow );

			int firstOnSelectedIndex = firstOnSelected.Index;
			int lastOnSelectedIndex  = lastOnSelected.Index;

			IList tabItemList = this.TabProvider.Tabs;
			// The row spans a contiguous index range, so its length is last minus first plus one;
			// indexes 4 to 6 give three slots.
			ITabItem[] tabsOnSelected = new ITabItem[ 1 + lastOnSelectedIndex - firstOnSelectedIndex ];

			for ( int i = 0; i < tabsOnSelected.Length; i++ )
			{
				// Each removal shifts the following tabs down, so reading and removing at the same
				// index walks the whole row in order. After reinsertion the cached visible count
				// is refreshed from the provider and all metrics are recalculated, because row
				// assignment depends on the new order.
				tabsOnSelected[i] = tabItemList[ firstOnSelectedIndex ] as ITabItem;
				tabItemList.RemoveAt( firstOnSelectedIndex );
			}

			// find the index of the first displayed
			int insertIndex		= tabItemList.IndexOf( this.firstDisplayedTabItem );

			// insert the tabs of the selected row before the first displayed tab.
			for ( int i = tabsOnSelected.Length - 1; i >= 0; i-- )
				tabItemList.Insert( insertIndex, tabsOnSelected[ i ] );

			// reset how many visible tabs we cache cause something might have changed 
			this.cachedVisibleTabCount = this.tabProvider.VisibleTabsCount;

			// update the metrics and full template
			this.CalculateAllMetrics();

			// reset the first displayed tab
			this.InitializeFirstDisplayedTabItem( this.selectedTabItem, ScrollType.Other, 0, false );
		}
		#endregion SwapSelectedRow

		#region VerifyFirstDisplayedTabItem
		/// <summary>
		/// Verifies the firstDisplayedTabItem is correct
		/// </summary>
		private void VerifyFirstDisplayedTabItem()
		{
			// Repairs firstDisplayedTabItem and firstDisplayedTabItemIndex after the tab list
			// changed; the first check that applies wins. With no visible tabs both fields are
			// cleared. With no current tab, or a negative Index, the first visible tab is used. An
			// Index past the end tries the tab at the cached index, then the first visible tab. A
			// tab still at its own Index and visible is kept. Otherwise the cached index decides:
			// outside 1 to Count gives the first visible tab, equal to Count gives the last
			// visible tab, and anything else starts a backward, then forward, search.
			ITabItem firstVisibleTabItem = FirstVisibleTabItem;

			if ( firstVisibleTabItem == null)
			{
				this.firstDisplayedTabItem		= null;
				this.firstDisplayedTabItemIndex = -1;
				return;
			}

			if ( this.firstDisplayedTabItem == null )
			{
				this.InitializeFirstDisplayedTabItem( firstVisibleTabItem, ScrollType.Other, 0,false);
				return;
			}
			else if ( cachedScrollButtonsRequired &&
						this.AreScrollButtonsRequired == DefaultableBoolean.False && 
						firstVisibleTabItem != this.firstDisplayedTabItem	&&
						this.IsMultiRowTabStyle == false &&
						cachedCanFitAllTabsInView == true )
			{
				// When scroll buttons were needed on the last pass but now resolve to False, all
				// tabs fit in view in a single row, and the first displayed tab is not the first
				// visible one, the strip restarts at the first visible tab and is marked dirty so
				// the layout is recalculated.
				this.InitializeFirstDisplayedTabItem( firstVisibleTabItem, ScrollType.Other, 0, false );
				this.Dirty( true,true, false );

				return;
			}

			// first check if the first displayed tab index is correct
			IList tabItemList = this.tabProvider.Tabs;

			int index = this.firstDisplayedTabItem.Index;

			#region Index Verfication

			// if Index is < 0; set to firstVisible
			if ( index < 0 )
			{
				this.InitializeFirstDisplayedTabItem( firstVisibleTabItem, ScrollType.Other, 0, false );
				return;
			}
			#endregion //Index Verfication
			
			#region Index > Count
			// see if the Index is absolete 
			if ( index >= tabItemList.Count )
			{
				// The tab's own Index is past the end, so the cached index is tried next; with
				// five tabs and a cached index of 2, the tab now at position 2 becomes first
				// displayed.
				if ( this.firstDisplayedTabItemIndex >= 0 && 
					 this.firstDisplayedTabItemIndex < tabItemList.Count )
				{
					this.InitializeFirstDisplayedTabItem( 
						tabItemList[ this.firstDisplayedTabItemIndex ] as ITabItem, ScrollType.Other, 0, false );
					return;
				}
				
				this.InitializeFirstDisplayedTabItem( firstVisibleTabItem, ScrollType.Other, 0, false );
				return;
			}

			#endregion Index > Count

			#region Index < Count AND tabItemList[index] = firstDispTabItem
			// if the index is valid AND it matches with firstDisplayedTab
			if ( index >= 0 && 
				 index < tabItemList.Count && 
				 tabItemList[ index ] == this.firstDisplayedTabItem
				)
			{
				// The tab is still where its Index says, so the cached index is refreshed. A
				// hidden tab falls through to the checks below instead of being kept.
				this.firstDisplayedTabItemIndex = index;

				if ( this.firstDisplayedTabItem.Visible == true )
				{
					this.InitializeFirstDisplayedTabItem( this.firstDisplayedTabItem, ScrollType.Other, 0, false );
					return;
				}
			}
			#endregion Index < Count AND tabItemList[index] = firstDispTabItem

			// if everything failed; check based on the cached first displayed tab index
			if ( this.firstDisplayedTabItemIndex < 1 || 
				 this.firstDisplayedTabItemIndex > tabItemList.Count )
			{
				// The lower bound is 1, so a cached index of 0 also resets to the first visible
				// tab here rather than reaching the backward search.
				this.InitializeFirstDisplayedTabItem( firstVisibleTabItem, ScrollType.Other, 0, false );
				return;
			}

			#region Data Index = Count [Get Last]
			// if the cached index equals Count use the last visible tab
			if ( this.firstDisplayedTabItemIndex == tabItemList.Count )
			{
				// A cached index equal to Count points one past the last slot, so the last visible
				// tab is used instead.
				this.InitializeFirstDisplayedTabItem( this.LastVisibleTabItem, ScrollType.Other, 0, false );
				return;
			}
			#endregion Data Index = Count

			#region Looking Backward [IndexBack]
			if ( index < 0 )
				index = this.firstDisplayedTabItemIndex;

			// look backwards
			// 
			int i;
			// The backward search starts at index itself, so the tab now in that slot wins if it
			// is visible. The forward search runs only when no visible tab exists at or before
			// index.
			for (i = index; i >= 0 ; i -- )
			{
				ITabItem tab = tabItemList[ i ] as ITabItem;

				if ( tab.Visible == true )
				{
					this.InitializeFirstDisplayedTabItem( tab, ScrollType.Other, 0, false );
					return;
				}
			}

			#endregion Looking Backward [IndexBack]

			#region Looking Forward [IndexForward]
			// look forward
			// 
			int iCount = tabItemList.Count;
			for (i = index + 1; i < iCount ; i ++ )
			{
				ITabItem tab = tabItemList[ i ] as ITabItem;

				if ( tab.Visible == true )
				{
					this.InitializeFirstDisplayedTabItem( tab, ScrollType.Other, 0, false );
					return;
				}
			}

			#endregion Looking Forward [IndexForward]
		}

		#endregion VerifyFirstDisplayedTabItem

		#region OnTabListContextMenuClick
		/// <summary>
		/// Invoked when a menu item in the tab list context menu is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTabListContextMenuClick(object sender, System.EventArgs e)
		{
			// The Tag set by OnTabListContextMenuPopup carries the tab for each item; items whose
			// Tag is not a tab are ignored.
			IGMenuItem menuItem = sender as IGMenuItem;

			if (menuItem != null)
			{
                ITabItem tab = menuItem.Tag as ITabItem;

                if (tab != null)
                {
                    // Choosing the tab that is already selected leaves the selection as it is and
                    // only scrolls the tab into view; any other tab becomes selected.
                    if (tab != this.SelectedTabItem)
                        this.SelectedTabItem = tab;
                    else
                        this.EnsureTabItemInView(tab);
                }
			}
		}
		#endregion OnTabListContextMenuClick

		#region OnTabListContextMenuPopup
		/// <summary>
		/// Invoked when the tab list context menu is popped up.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTabListContextMenuPopup(object sender, System.EventArgs e)
		{
			// Rebuilds the items on every popup so they reflect the current visible tabs with
			// their text, images and enabled state; popups of any other menu are ignored.
			if (sender != this.TabListContextMenu)
				return;

			ITabProvider tabProvider		= this.TabProvider;
			// The array is sized by VisibleTabsCount, and the loop below writes one slot per
			// visible tab in list order, so menu order follows tab order.
			int			 visbleTabCount		= tabProvider.VisibleTabsCount;

			// Note we need to use the VisibleTabsCount property instead of the
			// actual tabs count, because we should only show visible tabs.
			//
			MenuItem[] menuItems = new MenuItem[visbleTabCount];
			IGContextMenu contextMenu = this.TabListContextMenu;
			IGMenuItem	  menu = null;

			// Dispose of the existing items.
			//
			this.DisposeTabListMenuItems(false);

			int menuIndex = 0;

			foreach (ITabItem tab in tabProvider.Tabs)
			{
				// Skip tabs that aren't visible.
				//
				if (tab.Visible == false)
					continue;

				// Generate the new menu item.
				//
				menu = new IGMenuItem();
				menu.Text = tab.Text;

				Image image = this.GetTabListItemImage( tab );
				// Copies of the images are cached in the table so that each
				// image is copied only once.
				// 
				if ( null != image )
				{					
					// The copy table is keyed by the source image, so an image shared by several
					// tabs is copied once and the copy is reused for the others.
					Image copyOfImage = this.TabListMenuItemImageTable[ image ] as Image;
					if ( null == copyOfImage )
					{
						copyOfImage = DrawUtility.CopyImage( image, null );
						tabListMenuItemImages.Add( image, copyOfImage );
					}

					menu.Image = copyOfImage;
				}

				menu.Tag = tab;
				// Tag carries the tab back to the click handling, and Enabled mirrors the tab so
				// that disabled tabs still appear, shown as disabled.
				menu.Click += this.TabListContextMenuClickEventHandler;
				menu.Enabled = tab.Enabled;

				// Add the menu to the array.
				//
				menuItems[menuIndex++] = menu;
			}

			// The items are added in one batch after the loop.
			contextMenu.MenuItems.AddRange(menuItems);
		}
		#endregion OnTabListContextMenuPopup

		#endregion Dirty

		#region DrawImages

        /// <summary>
        /// The drop-down arrow glyph is turned 90 degrees for vertical tab strips and drawn
        /// unrotated for horizontal ones.
        /// </summary>
        internal void DrawPopupArrow( ref UIElementDrawParams drawParams, Rectangle rect, Point offset )
        {
            float angle = this.IsVerticalTab ? 90 : 0;
            this.DrawButtonImage( ref drawParams, rect, TabManager.TabButtonImage.DropDown, offset, angle );
        }

        #region DrawCloseImage
        /// <summary>
        /// A close button on the tab follows the text direction: vertical text uses 90 degrees, or
        /// 270 when rotated, and horizontal text uses 0, or 180 when rotated. A close button
        /// anywhere else follows the strip: 90 degrees for vertical tabs and 0 otherwise.
        /// </summary>
        internal void DrawCloseImage(ref UIElementDrawParams drawParams, Rectangle rect, Point offset)
        {
            float angle;
            
            if (this.CloseButtonLocationResolved == TabCloseButtonLocation.Tab)
			{
				if (this.IsVerticalText)
					angle = this.IsRotatedText ? 270 : 90;
				else
					angle = this.IsRotatedText ? 180 : 0;
			}
			else
				angle = this.IsVerticalTab ? 90 : 0;

            this.DrawButtonImage(ref drawParams, rect, TabManager.TabButtonImage.Close, offset, angle);
        }
        #endregion //DrawCloseImage

        #region DrawTabListButtonImage
        /// <summary>
        /// The tab list button always draws unrotated. Which of its two glyphs is used depends on
        /// whether all tabs fit in view, as cached by the last layout.
        /// </summary>
        internal void DrawTabListButtonImage(ref UIElementDrawParams drawParams, Rectangle rect, Point offset)
        {
            float angle = 0;

            if (!this.cachedCanFitAllTabsInView)
                this.DrawButtonImage(ref drawParams, rect, TabManager.TabButtonImage.DropDownVS2005, offset, angle);
            else
                this.DrawButtonImage(ref drawParams, rect, TabManager.TabButtonImage.DropDownNoBarVS2005, offset, angle);
        }
        #endregion //DrawTabListButtonImage

        #region DrawNewTabButtonImage
        internal void DrawNewTabButtonImage(ref UIElementDrawParams drawParams, Rectangle rect, Point offset)
        {
            this.DrawButtonImage(ref drawParams, rect, TabManager.TabButtonImage.NewTab, offset, 0);
        }
        #endregion //DrawNewTabButtonImage

        #region DrawScrollButton
        /// <summary>
        /// Picks the glyph from the button type and the XP flag, with unlisted types using the
        /// single-item glyph. The rotation comes from the direction: Left draws the glyph as
        /// stored, Up turns it 90 degrees, Right 180 and Down 270.
        /// </summary>
        internal void DrawScrollButton(ref UIElementDrawParams drawParams, Rectangle rect, SpinButtonTypes buttonType, System.Windows.Forms.ScrollButton direction, bool xpTheme, Point offset)
        {
 			// The XP glyphs are forced whenever the resolved arrow style is WindowsXP, whatever
 			// the caller passed.
 			if (this.ScrollArrowStyleResolved == ScrollArrowStyle.WindowsXP)
				xpTheme = true;
					
            float angle = 0;

            TabManager.TabButtonImage imageIndex;
            
            switch (buttonType)
            {
                case (SpinButtonTypes.NextOrPreviousPage):
                    imageIndex = xpTheme ? TabButtonImage.ScrollPageXp : TabButtonImage.ScrollPage;
                    break;
                case(SpinButtonTypes.FirstOrLast):
                    imageIndex = xpTheme ? TabButtonImage.ScrollMaxXp : TabButtonImage.ScrollMax;
                    break;
                case (SpinButtonTypes.NextOrPreviousItem):
                default:
                    imageIndex = xpTheme ? TabButtonImage.ScrollItemXp : TabButtonImage.ScrollItem;
                    break;
            }

            switch (direction)
            {
                case (System.Windows.Forms.ScrollButton.Up):
                    angle = 90;
                    break;
                case (System.Windows.Forms.ScrollButton.Down):
		angle = 270;
		break;
                case (System.Windows.Forms.ScrollButton.Left):
                    // default
                    break;
                case (System.Windows.Forms.ScrollButton.Right):
                    angle = 180;
                    break;
            }
            this.DrawButtonImage(ref drawParams, rect, imageIndex, offset, angle);
        }
        #endregion //DrawScrollButton

        #region DrawScaledCloseButton
        /// <summary>
        /// The scaled variants draw through ScaledImageDrawingHelper instead of the bitmap strip
        /// and return its bool result. In each of them a disabled button in the VisualStudio arrow
        /// style gets a transparent color, and an empty appearance color falls back to the system
        /// control text color.
        /// </summary>
        internal bool DrawScaledCloseButton(ref UIElementDrawParams drawParams, bool xpTheme)
        {
            bool enabled = drawParams.Element.Enabled;
            Color foreColor = drawParams.AppearanceData.GetForeColor(enabled);

            if (this.ScrollArrowStyleResolved == ScrollArrowStyle.VisualStudio && !enabled)
                foreColor = Color.Transparent;

            if (foreColor.IsEmpty)
                foreColor = SystemColors.ControlText;

            return ScaledImageDrawingHelper.DrawTabCloseButton(ref drawParams, xpTheme, foreColor);
        }
        #endregion //DrawScaledCloseButton

        #region DrawScaledNewTabButton
        internal bool DrawScaledNewTabButton(ref UIElementDrawParams drawParams, bool xpTheme)
        {
            bool enabled = drawParams.Element.Enabled;
            Color foreColor = drawParams.AppearanceData.GetForeColor(enabled);

            if (this.ScrollArrowStyleResolved == ScrollArrowStyle.VisualStudio && !enabled)
                foreColor = Color.Transparent;

            if (foreColor.IsEmpty)
                foreColor = SystemColors.ControlText;

            return ScaledImageDrawingHelper.DrawNewTabButton(ref drawParams, xpTheme, foreColor);
        }
        #endregion //DrawScaledNewTabButton

        #region DrawScaledTabListButton
        internal bool DrawScaledTabListButton(ref UIElementDrawParams drawParams, bool xpTheme)
        {
            bool enabled = drawParams.Element.Enabled;
            Color foreColor = drawParams.AppearanceData.GetForeColor(enabled);

            if (this.ScrollArrowStyleResolved == ScrollArrowStyle.VisualStudio && !enabled)
                foreColor = Color.Transparent;

            if (foreColor.IsEmpty)
                foreColor = SystemColors.ControlText;

            return ScaledImageDrawingHelper.DrawTabListButton(ref drawParams, xpTheme, null, foreColor);
        }
        #endregion //DrawScaledTabListButton

        #region DrawScaledScrollButton
        /// <summary>
        /// Follows the same color rules as the other scaled buttons. The spin glyph width is a base
        /// of 5 pixels converted by DpiUtilities for the element's control.
        /// </summary>
        internal bool DrawScaledScrollButton(ref UIElementDrawParams drawParams, bool xpTheme)
        {
            bool enabled = drawParams.Element.Enabled;
            Color foreColor = drawParams.AppearanceData.GetForeColor(enabled);

            if (this.ScrollArrowStyleResolved == ScrollArrowStyle.VisualStudio && !enabled)
                foreColor = Color.Transparent;

            if (foreColor.IsEmpty)
                foreColor = SystemColors.ControlText;
            
            System.Windows.Forms.Control control = drawParams.Element.Control;

            int buttonWidth;
            buttonWidth = DpiUtilities.ConvertToScaledDpi(control, 5);

            return ScaledImageDrawingHelper.DrawSpinButton(ref drawParams, xpTheme, buttonWidth, null, foreColor);
        }
        #endregion //DrawScaledScrollButton

        #region DrawButtonImage
        /// <summary>
        /// Draws one 11 by 11 cell of the cached strip bitmap centered in rect and shifted by
        /// offset. Its marker colors are remapped, and when needed it is rotated about its center
        /// and mirrored for right-to-left. Each fixed-size glyph method above ends here.
        /// </summary>
        private void DrawButtonImage( ref UIElementDrawParams drawParams, Rectangle rect, TabManager.TabButtonImage imageIndex, Point offset, float angle )
		{
			Graphics g = drawParams.Graphics;

            bool enabled = drawParams.Element.Enabled;
            Color fontColor		 = drawParams.AppearanceData.GetForeColor(enabled);
            Color backColor		 = drawParams.AppearanceData.GetBackColor(enabled);
            // fontColor and arrowColor start from the same appearance fore color. Only arrowColor
            // is cleared for a disabled button in the VisualStudio style, so the arrow part of the
            // glyph disappears while the rest keeps the text color.
            Color arrowColor	 = drawParams.AppearanceData.GetForeColor(enabled);

            if (this.ScrollArrowStyleResolved == ScrollArrowStyle.VisualStudio && !enabled)
                arrowColor = Color.Transparent;

            if (fontColor.IsEmpty)
                fontColor = SystemColors.ControlText;

            if (arrowColor.IsEmpty)
                arrowColor = SystemColors.ControlText;

            // The background marker is always mapped to transparent, so the back color read above
            // has no effect on the glyph.
            backColor = Color.Transparent;

			// Get the new image
			//
			this.LoadCachedTabButtonImage();

			// The strip uses three marker colors: black pixels take the text color, lime pixels
			// the arrow color, and magenta pixels become transparent. The attributes are disposed
			// when drawing ends.
			using (ImageAttributes imgAttr = new ImageAttributes())
			{
				// Remap the colors in the bitmap.
				//
				ColorMap fontMap = new ColorMap();
				fontMap.OldColor = Color.Black;
				fontMap.NewColor = fontColor;

				ColorMap arrowMap = new ColorMap();
				arrowMap.OldColor = Color.Lime;
				arrowMap.NewColor = arrowColor;

				ColorMap backMap = new ColorMap();
				backMap.OldColor = Color.Magenta;
				backMap.NewColor = backColor;

				imgAttr.SetRemapTable(new ColorMap[] { fontMap, arrowMap, backMap});
			
				// Get the source rect from the cached image.
				//
				Rectangle imgSourceRect = TabManager.GetTabButtonImageRect(imageIndex);
				// The source cell keeps its position in the strip, while the copy is centered in
				// rect and shifted by offset to give the destination.
				Rectangle tempImageRect = imgSourceRect;

				DrawUtility.AdjustHAlign(HAlign.Center, ref tempImageRect, rect);
				DrawUtility.AdjustVAlign(VAlign.Middle, ref tempImageRect, rect);
		
				if (!offset.IsEmpty) 
					tempImageRect.Offset(offset);

				// The pivot is the destination center using integer halves; a cell at (20,5) gives
				// (25,10), since 11 / 2 is 5. It is then adjusted for right-to-left so that
				// rotation happens around the mirrored position.
				PointF pivotPoint = new PointF(
					tempImageRect.Left + tempImageRect.Width / 2, 
					tempImageRect.Top +  tempImageRect.Height / 2);

				drawParams.AdjustForRightToLeft(ref pivotPoint);

				// Drawing straight from the strip is done only with no rotation and a
				// left-to-right layout. Otherwise the graphics transform is rotated inside the
				// using block.
				if (angle == 0 && !drawParams.RightToLeft)
				{
					drawParams.DrawImage(this.cachedTabButtonImage, 
						tempImageRect, 
						imgSourceRect, 
						imgAttr);
				}
				else
				{
					using (GraphicsTransform gt = GraphicsTransform.CacheGraphicsTransform(g, true))
					{
						GraphicsTransform.RotateGraphicsAt(g, angle, pivotPoint);

						// Cant do a tranform rotate on the image is a refernce, so create a new one from 
						// the cached image
						//
						using(Bitmap destImage = new Bitmap(this.cachedTabButtonImage, imgSourceRect.Size))
						{
							using(Graphics g2 = Graphics.FromImage(destImage))
							{
								g2.DrawImage(this.cachedTabButtonImage, 
									new Rectangle(Point.Empty, tempImageRect.Size),
									imgSourceRect,
									GraphicsUnit.Pixel);
							}

						// In right-to-left the extracted cell is flipped horizontally after it is
						// copied, so the glyph is mirrored as well as placed in the mirrored
						// layout.
						if (drawParams.RightToLeft)
							destImage.RotateFlip(RotateFlipType.RotateNoneFlipX);

						// The destination keeps the centered position, while the source is the
						// whole extracted bitmap at its origin. The color remap is applied in this
						// call, not in the copy step.
						drawParams.DrawImage(destImage, 
							tempImageRect, 
							new Rectangle(Point.Empty, imgSourceRect.Size),
							imgAttr);
						}
					}
				}
			}
		}
		#endregion DrawButtonImage

		#region GetButtonImageRect
        /// <summary>
        /// Glyph cells are 11 by 11 and lie side by side along the x axis, so the cell for enum
        /// value n starts at x = n * 11; a value of 3 gives the rectangle (33, 0, 11, 11). The enum
        /// order must therefore match the order of cells in the bitmap.
        /// </summary>
        private static Rectangle GetTabButtonImageRect(TabManager.TabButtonImage imageIndex)
		{
			// The images are hardcoded to be drew in a column,
			// so just multiply the image index by the width to get the
			// x location of the image.  The left and top will be zero.
			//
			Size imageSize = new Size(11, 11);
			
			Point location = new Point((int)imageIndex * imageSize.Width, 0);

			return new Rectangle(location, imageSize);
		}
		#endregion

		#region LoadCachedTabButtonImage
		/// <summary>
		/// Loads the strip once per manager, and later calls return at once. The resource stream is
		/// kept in a field beside the image, since an image loaded with Image.FromStream needs its
		/// stream to stay open while it is in use.
		/// </summary>
		private void LoadCachedTabButtonImage()
		{
			// If the cached image exists don't load it again.
			//
			if ( this.cachedTabButtonImage != null )
				return;

			// Load the image from the resourses.
			//
			Type type = typeof(TabManager);

			this.cachedTabButtonImageStream = type.Assembly.GetManifestResourceStream("Infragistics.Win.Tabs.ButtonsImages.bmp");
			this.cachedTabButtonImage = Image.FromStream(this.cachedTabButtonImageStream);
		}
		#endregion

            #endregion DrawImages

		#region IToolTipItem Interface

        // Implemented the IToolTipItem interface so that no tool tips are
        // displayed while tabs are being dragged.
        // 
		ToolTipInfo IToolTipItem.GetToolTipInfo( Point mousePosition, UIElement element, UIElement previousElement, ToolTipInfo toolTipInfo )
		{
			// While tabs are being dragged the incoming info is returned untouched, so no text is
			// added. Otherwise that same object is filled in and returned.
			if ( this.IsDragging == true )
				return toolTipInfo;

            // Nothing is set when the provider turns tooltips off. Scroll, close, tab list and new
            // tab buttons get fixed localized texts, and any other element is looked up as a tab
            // through its context.
            if (this.TabProvider.ShowToolTips)
            {
                if (element is SpinScrollButtonUIElement)
                {
                    SpinScrollButtonUIElement spinElement = element as SpinScrollButtonUIElement;
                    toolTipInfo.ToolTipText = this.GetSpinScrollButtonText(spinElement);
                }
                else if (element is TabCloseButtonUIElement)
                {
                    toolTipInfo.ToolTipText = Infragistics.Shared.SR.GetString("TabManagerCloseButton");
                }
                else if (element is TabListButtonUIElement)
                {
                    toolTipInfo.ToolTipText = Infragistics.Shared.SR.GetString("TabManagerTabListButton");
                }
                else if (element is NewTabButtonUIElement)
                {
                    toolTipInfo.ToolTipText = Infragistics.Shared.SR.GetString("TabManagerNewTabButton");
                }
                else if (element != null)
                {
                    // The element may be the tab or a child of it; GetContext finds the owning
                    // tab, and elements with no tab context get no text.
                    ITabItem tabItem = element.GetContext(typeof(ITabItem), false) as ITabItem;

                    if (tabItem != null)
                    {
                        // An explicit tab tooltip always wins; otherwise the tab text is shown
                        // only when it is cut off.
                        if (tabItem.ToolTipText != null && tabItem.ToolTipText.Length > 0)
                        {
                            toolTipInfo.ToolTipText = tabItem.ToolTipText;
                        }
                        else
                        {
                            TextUIElementBase text = element.GetDescendant(typeof(TextUIElementBase)) as TextUIElementBase;

                            if (text != null && text.Text != null)
                            {
                                // Truncation is detected from the count of characters rendered
                                // when the text element tracks it, for example 12 of 20
                                // characters, and otherwise from a clip rect that differs from the
                                // element's rect.
                                if (text.TrackCharactersRendered && text.CharactersRendered < text.Text.Length)
                                    toolTipInfo.ToolTipText = text.Text;
                                else if (text.ClipRect != text.Rect)
                                    toolTipInfo.ToolTipText = text.Text;
                            }
                            else if (text == null || text.Text == null || text.Text.Length == 0)
                                // If double buffering is being used, then the text element doesn't
                                // exist even when the tab item is too small to display the entire
                                // tab text. In that case fallback onto the tab text regardless of
                                // whether the text element is null or its text is empty.
                                //
                                if (tabItem.Text != null && tabItem.Text.Length > 0)
                                    toolTipInfo.ToolTipText = tabItem.Text;

                            // With visible hotkey prefixes the mnemonic markers are stripped so
                            // they do not show in the tooltip; texts of two characters or fewer
                            // are left as they are.
                            if (toolTipInfo.ToolTipText != null && toolTipInfo.ToolTipText.Length > 2 && this.TabProvider.HotkeyPrefix == System.Drawing.Text.HotkeyPrefix.Show)
                                toolTipInfo.ToolTipText = Utilities.StripMnemonics(toolTipInfo.ToolTipText);
                        }
                    }
                }
            }

            return toolTipInfo;
        }
		#endregion IToolTipItem Interface

		#region GetRelativeTab(...)

		#region GetRelativeTab(tabItem, direction)
		/// <summary>
		/// Turns the resolved orientation into horizontal and vertical reversal flags before
		/// navigating. Flipped-top and vertical-left-flipped reverse left and right; bottom and
		/// vertical-right reverse up and down; flipped-bottom and vertical-left reverse both. Other
		/// orientations, including HorizontalTop, navigate without reversal.
		/// </summary>
		private ITabItem GetRelativeTab(ITabItem tabItem, AccessibleNavigation navDirection)
		{
			ITabItem others = null;
			
			bool reverseHorz = false;
			bool reverseVert = false;
			
			TabOrientation orientation = this.TabOrientationResolved;
			
			switch(orientation)
			{
				case TabOrientation.HorizontalTopFlippedLogically:
				case TabOrientation.VerticalLeftFlippedLogically:
					reverseHorz = true;
					break;
				case TabOrientation.HorizontalBottom:
				case TabOrientation.VerticalRight:
					reverseVert = true;
					break;
				case TabOrientation.HorizontalBottomFlippedLogically:
				case TabOrientation.VerticalLeft:
					reverseHorz = true;
					reverseVert = true;
					break;
			}

			others = this.GetRelativeTab(tabItem, navDirection, this.IsVerticalTab, reverseHorz, reverseVert);
	
			return others;
		}
		#endregion //GetRelativeTab(tabItem, direction)

		#region GetRelativeTab(tabItem, direction, isVertical, reverseHorz, reverseVert)
		/// <summary>
		/// Maps an arrow direction, after reversal, to a neighbor tab: along the strip it moves to
		/// the next or previous visible tab in the row, across the strip to the matching tab on the
		/// next or previous row. For vertical strips Up means next in row and Right the next row;
		/// for horizontal strips Right means next in row and Up the next row. Any other navigation
		/// value returns null.
		/// </summary>
		private ITabItem GetRelativeTab(ITabItem tabItem, AccessibleNavigation navDirection, bool isVertical, bool reverseHorz, bool reverseVert)
		{
			ITabItem others = null;

			navDirection = TabManager.ReverseNavDirection(navDirection, reverseHorz, reverseVert);
			
			if (isVertical)
			{
				switch(navDirection)
				{
					case AccessibleNavigation.Up:
						others = this.GetNextVisibleTabItemInRow(tabItem);
						break;
					case AccessibleNavigation.Down:
						others = this.GetPreviousVisibleTabItemInRow(tabItem);
						break;
					case AccessibleNavigation.Left:
						others = this.GetCorrespondingTabItemOnPreviousRow(tabItem, false);
						break;
					case AccessibleNavigation.Right:
						others = this.GetCorrespondingTabItemOnNextRow(tabItem, false);
						break;
				}

				return others;
			}

			// not navigating vertically
			switch(navDirection)
			{
				case AccessibleNavigation.Up:
					others = this.GetCorrespondingTabItemOnNextRow(tabItem, false);
					break;
				case AccessibleNavigation.Down:
					others = this.GetCorrespondingTabItemOnPreviousRow(tabItem, false);
					break;
				case AccessibleNavigation.Left:
					others = this.GetPreviousVisibleTabItemInRow(tabItem);
					break;
				case AccessibleNavigation.Right:
					others = this.GetNextVisibleTabItemInRow(tabItem);
					break;
			}
			
			return others;
		}
		#endregion //GetRelativeTab(tabItem, direction, isVertical, reverseHorz, reverseVert)

		#region ReverseNavDirection
		/// <summary>
		/// Swaps opposite directions only on the axis whose flag is set: Down with reverseVert
		/// becomes Up, while Down with only reverseHorz is returned unchanged. Values other than
		/// the four arrows pass through as they are.
		/// </summary>
		private static AccessibleNavigation ReverseNavDirection(AccessibleNavigation navDirection, bool reverseHorz, bool reverseVert)
		{
			switch(navDirection)
			{
				case AccessibleNavigation.Down:
					if (reverseVert)
						return AccessibleNavigation.Up;
					break;
				case AccessibleNavigation.Up:
					if (reverseVert)
						return AccessibleNavigation.Down;
					break;
					case AccessibleNavigation.Right:
					if (reverseHorz)
						return AccessibleNavigation.Left;
					break;
				case AccessibleNavigation.Left:
					if (reverseHorz)
						return AccessibleNavigation.Right;
					break;
			}
			return navDirection;
		}
		#endregion //ReverseNavDirection

		#endregion // GetRelativeTab(...)

        #region ComponentRole

        /// <summary>
        /// Returns the ComponentRole associated with the object that owns this UI element.
        /// </summary>
        protected virtual ComponentRole ComponentRole { get { return null; } }

        #region GetRole(string roleName)
        /// <summary>
        /// Returns null when no ComponentRole is supplied, as in this base class, so styling roles
        /// apply only when a derived class overrides ComponentRole.
        /// </summary>
        private UIRole GetRole(string roleName)
        {
            ComponentRole componentRole = this.ComponentRole;

            if (componentRole == null)
                return null;

            return componentRole.GetRole(roleName);
        }
        #endregion //GetRole(string roleName)

        #region GetRole(TabManager.TabRole role)
        /// <summary>
        /// Maps a tab role to a role name. The client area splits into vertical and horizontal, and
        /// the item area splits by strip side, with flipped orientations sharing the unflipped name
        /// and unlisted orientations treated as HorizontalTop. Both close button roles share one
        /// name. Unmapped roles return null without a lookup.
        /// </summary>
        protected internal virtual UIRole GetRole(TabRole role)
        {
            string roleName;

            switch (role)
            {
                case TabRole.ClientArea:
                    roleName = this.IsVerticalTab ? "TabClientAreaVertical" : "TabClientAreaHorizontal";
                    break;
                case TabRole.ItemArea:
                    switch (this.TabOrientationResolved)
                    {
                        default:
                        case TabOrientation.HorizontalTop:
                        case TabOrientation.HorizontalTopFlippedLogically:
                            roleName = "TabItemAreaHorizontalTop";
                            break;
                        case TabOrientation.HorizontalBottom:
                        case TabOrientation.HorizontalBottomFlippedLogically:
                            roleName = "TabItemAreaHorizontalBottom";
                            break;
                        case TabOrientation.VerticalLeft:
                        case TabOrientation.VerticalLeftFlippedLogically:
                            roleName = "TabItemAreaVerticalLeft";
                            break;
                        case TabOrientation.VerticalRight:
                        case TabOrientation.VerticalRightFlippedLogically:
                            roleName = "TabItemAreaVerticalRight";
                            break;
                    }
                    break;
                case TabRole.CloseButton:
                case TabRole.SelectedTabItemCloseButton:
                    roleName = "TabCloseButton";
                    break;
                case TabRole.TabListButton:
                    roleName = "TabListButton";
                    break;
                case TabRole.NewTabButton:
                    roleName = "NewTabButton";
                    break;
                default:
                    roleName = null;
                    break;
            }

            if (roleName == null)
                return null;

            return this.GetRole(roleName);
        }
        #endregion //GetRole(TabManager.TabRole role)

        #region GetTabItemRole
        /// <summary>
        /// Item roles use the same side-based naming as the item area, and any unlisted orientation
        /// is treated as HorizontalTop.
        /// </summary>
        protected internal virtual UIRole GetTabItemRole(ITabItem item)
        {
            string roleName;

            switch (this.TabOrientationResolved)
            {
                default:
                case TabOrientation.HorizontalTop:
                case TabOrientation.HorizontalTopFlippedLogically:
                    roleName = "TabItemHorizontalTop";
                    break;
                case TabOrientation.HorizontalBottom:
                case TabOrientation.HorizontalBottomFlippedLogically:
                    roleName = "TabItemHorizontalBottom";
                    break;
                case TabOrientation.VerticalLeft:
                case TabOrientation.VerticalLeftFlippedLogically:
                    roleName = "TabItemVerticalLeft";
                    break;
                case TabOrientation.VerticalRight:
                case TabOrientation.VerticalRightFlippedLogically:
                    roleName = "TabItemVerticalRight";
                    break;
            }

            return this.GetRole(roleName);
        }
        #endregion //GetTabItemRole

        #endregion //ComponentRole

        #region ADJUST THEMETRICS


        /// <summary>
        /// Virtual property controls whether the TabManager automatically adjusts its metrics for touch mode.
        /// </summary>
        public virtual bool TouchMetricsEnabled { get { return false; } 
        }

		/// <summary>
		/// The overloads chain down to the three-argument form, with adjustByWidth true and padding
		/// 0 unless given. The control comes from the tab group element when one exists; otherwise
		/// null is passed on to TouchUtilities.
		/// </summary>
		internal int AdjustForTouchMode(int extent)
		{
			return this.AdjustForTouchMode(extent, 0);
		}
		internal int AdjustForTouchMode(int extent, int padding)
		{
			return this.AdjustForTouchMode(extent, true, padding);
		}

		internal int AdjustForTouchMode(int extent, bool adjustByWidth = true, int padding = 0)
		{
			var control = this.tabGroupUIElement == null 
				? null
				: this.tabGroupUIElement.Control;

			return TouchUtilities.AdjustForTouchMode(control, this.TouchMetricsEnabled, extent, adjustByWidth, padding);
		}

		/// <summary>
		/// Unlike the int form, the Size form returns the size unchanged when there is no tab group
		/// control and does not call TouchUtilities.
		/// </summary>
		internal Size AdjustForTouchMode(Size size)
		{
			var control = this.tabGroupUIElement == null 
				? null
				: this.tabGroupUIElement.Control;

			return control == null ? size : TouchUtilities.AdjustForTouchMode(control, this.TouchMetricsEnabled, size);
		}

		/// <summary>
		/// Indicates whether UI elements are drawn from right-to-left.
		/// </summary>
		public virtual bool RightToLeft
		{
			// Left-to-right is assumed until a tab group element exists.
			get
			{
				if (this.TabGroupElement != null)
					return this.TabGroupElement.RightToLeftResolved;

				return false;
			}
		}
		#endregion //ADJUST THEMETRICS

		#region GetDpiScalingControl
		/// <summary>
		/// Picks the control used for DPI scaling: the provider's marshalling control first, then
		/// the scroll bar's owner. The result is null when neither is available.
		/// </summary>
		private System.Windows.Forms.Control GetDpiScalingControl()
		{
			System.Windows.Forms.Control control = this.tabProvider.GetMarshallingControl();

			if (control == null && this.scrollBarInfo != null)
				control = this.scrollBarInfo.OwningControl;

			return control;
		}
		#endregion //GetDpiScalingControl

		#region Structures

		#region ContextualTabGroupAdjustmentInfo
		/// <summary>
		/// Pairs a contextual group key with an adjustment amount. Comparison uses only the
		/// adjustment, in ascending order, so groupId never affects sorting.
		/// </summary>
		private struct ContextualTabGroupAdjustmentInfo : System.IComparable<TabManager.ContextualTabGroupAdjustmentInfo>
		{
			public object groupId;
			public int adjustment;

			internal ContextualTabGroupAdjustmentInfo(object groupId, int adjustment)
			{
				this.groupId = groupId;
				this.adjustment = adjustment;
			}

			int System.IComparable<TabManager.ContextualTabGroupAdjustmentInfo>.CompareTo(TabManager.ContextualTabGroupAdjustmentInfo other)
			{
				return this.adjustment.CompareTo(other.adjustment);
			}
		}
		#endregion //ContextualTabGroupAdjustmentInfo

		#endregion //Structures

		#region Nested SortBySizeComparer class

		/// <summary>
		/// Orders tabs largest first along the strip axis, using the OriginalDisplaySize height for
		/// vertical strips and the width otherwise. Hidden tabs and tabs without metrics in Tag go
		/// to the end. Equal sizes put the higher index first, so widths 80, 60, 80 at indexes 0,
		/// 1, 2 sort as index 2, index 0, index 1.
		/// </summary>
		private class SortBySizeComparer : IComparer<ITabItem>
		{
			bool vertical;

			internal SortBySizeComparer( bool vertical )
			{
				this.vertical = vertical;
			}

			int IComparer<ITabItem>.Compare( ITabItem tab1, ITabItem tab2 )
			{
				if ( tab1 == tab2 )
					return 0;

				// move the invisibles to the end
				if ( tab1.Visible == false )
					return 1;
				if ( tab2.Visible == false )
					return -1;

				// this is the size w/out spinner.
				TabItemMetrics tm1 = tab1.Tag as TabItemMetrics;
				TabItemMetrics tm2 = tab2.Tag as TabItemMetrics;

				if ( tm1 == null )
					return 1;
				if ( tm2 == null )
					return -1;

				// get the appropriate sizes
				int size1, size2;
				if ( this.vertical )
				{
					size1 = tm1.OriginalDisplaySize.Height;
					size2 = tm2.OriginalDisplaySize.Height;
				}
				else
				{
					size1 = tm1.OriginalDisplaySize.Width;
					size2 = tm2.OriginalDisplaySize.Width;
				}

				// Returning 1 when tab1 is smaller places it later, which gives descending size.
				if ( size1 < size2 )
					return 1;

				if ( size1 > size2 )
					return -1;

				// equal sizes are ordered by their index
				if ( tab1.Index >= tab2.Index )
					return -1;
				else
					return 1;
			}
		}

		#endregion // Nested SortBySizeComparer class

		#region Nested TabItemMetrics class

		// NOTE: member variables accessed directly from outside this class for speed.
		private class TabItemMetrics
		{
			/// <summary>
			/// Metrics are kept per tab, and the layout code reads and writes these fields
			/// directly. ResetTabItemExtent changes only DisplaySize and leaves
			/// OriginalDisplaySize, the value that SortBySizeComparer ranks by.
			/// </summary>
			internal Size TotalSize;
			internal Size TextSize;
			internal Size ImageSize;
			internal Size DisplaySize;
			internal Size OriginalDisplaySize;
			internal DefaultableBoolean HasImage;
			internal DefaultableBoolean HasText;
			internal HAlign ImageHAlign;
			internal VAlign ImageVAlign;
			internal HAlign TextHAlign;
			internal VAlign TextVAlign;
			internal int TabRowNumber;
			internal int FixedWidth;

			internal uint metricsVersion;
		}

		#endregion // Nested TabItemMetrics class

		#region Public Event Argument Classes

			#region CancelableTabItemEventArgs Class

		/// <summary>
		/// Event argument used for cancelable TabItem events.
		/// </summary>
		public class CancelableTabItemEventArgs : System.ComponentModel.CancelEventArgs
		{
			/// <summary>
			/// Set once by the constructor and exposed read-only through TabItem. Handlers report a
			/// veto through the inherited Cancel flag.
			/// </summary>
			private ITabItem tab;

			/// <summary>
			/// Class constructor.
			/// </summary>
			/// <param name="tab">TabItem to be passed in event arguments.</param>
			public CancelableTabItemEventArgs(ITabItem tab)
			{
				this.tab = tab;
			}

			/// <summary>
			/// TabItem causing the event.
			/// </summary>
			public ITabItem TabItem
			{
				get
				{
					return this.tab;
				}
			}
		}
			#endregion CancelableTabItemEventArgs Class

			#region TabItemEventArgs Class

		/// <summary>
		/// Event argument used in TabItem events.
		/// </summary>
		public class TabItemEventArgs : System.EventArgs
		{
			private ITabItem tab;

			/// <summary>
			/// Class constructor.
			/// </summary>
			/// <param name="tab">TabItem to be passed in event arguments.</param>
			public TabItemEventArgs(ITabItem tab)
			{
				this.tab = tab;
			}

			/// <summary>
			/// TabItem causing the event.
			/// </summary>
			public ITabItem TabItem
			{
				get
				{
					return this.tab;
				}
			}
		}
			#endregion TabItemEventArgs Class

			#region SelectedTabItemChangedEventArgs Class

		/// <summary>
		/// Event argument used in the SelectedTabItemChanged events.
		/// </summary>
		public partial class SelectedTabItemChangedEventArgs : TabManager.TabItemEventArgs
		{
			/// <summary>
			/// Holds the tab that was selected before the change, alongside the new tab exposed by
			/// the base class's TabItem property.
			/// </summary>
			private ITabItem	previousSelectedTabItem;

			/// <summary>
			/// Class constructor.
			/// </summary>
			/// <param name="tab">TabItem to be passed in event arguments.</param>
			/// <param name="previousSelectedTabItem">The previously selected TabItem.</param>
			public SelectedTabItemChangedEventArgs(ITabItem tab, ITabItem previousSelectedTabItem) : base(tab)
			{
				this.previousSelectedTabItem = previousSelectedTabItem;
			}
		}
			#endregion SelectedTabItemChangedEventArgs Class

		#endregion Public Event Argument Classes
	}

	#endregion //TabManager class
}
