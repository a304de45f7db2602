using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using System.Text;
using System.Security.Permissions;

using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// This object manages the layout and drawing of tabs. It is a centralized engine that works on top of a data model provided by <see cref="ITabProvider"/>.
	/// </summary>
	public partial class TabManager : SubObjectBase, IToolTipItem
	{
		#region Public Methods

		#region EnsureTabItemInView

		/// <summary>
		/// Scrolls the tabs so that the specified tab is in view.
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> that is to be made visible</param>
		public void EnsureTabItemInView(ITabItem tab)
		{
			// Hidden tabs, a null tab or an empty strip need no scrolling.
			if (this.tabProvider.VisibleTabsCount == 0 || tab == null || tab.Visible == false)
				return;

			// Nothing has been laid out yet if there is no first displayed tab item.
			//
			if ( null == this.FirstDisplayedTabItem )
				return;

			Size tabArea = this.GetTabArea();
			int tabIndex = this.tabProvider.Tabs.IndexOf( tab );
			int firstDisplayedTabIndex = this.FirstDisplayedTabItem.Index;
			bool vertical = this.IsVerticalTab;
			int interTabSpacing = this.InterTabSpacingResolved;

			// A tab that is already first is in view. An index of -1 means the tab is not in the
			// provider's list.
			if (tabIndex == firstDisplayedTabIndex)
				return;
			else if (tabIndex == -1)
				// The tab is not in the tabs collection, which happens when the collection
				// is modified while it is being enumerated.
				//
				throw new NotSupportedException(SR.GetString("LE_NotSupportedException_156"));

			this.VerifyMetrics();

			TabItemMetrics tabMetrics = this.GetTabItemMetrics( tab );

			// If the tab item is before the FirstDisplayedTabItem or the tab area is too
			// small to show it then just make it the new FirstDisplayedTabItem.
			//
			if ( tabIndex < firstDisplayedTabIndex || tabArea.Width <= 0 || tabArea.Height <= 0 
				|| ( vertical && tabArea.Height <= tabMetrics.DisplaySize.Height )
				|| !vertical && tabArea.Width <= tabMetrics.DisplaySize.Width )
			{
				this.InitializeFirstDisplayedTabItem( 
					this.tabProvider.Tabs[ tabIndex ] as ITabItem, ScrollType.Other, 0, true );
				return;
			}

			if ( this.IsTabItemInView( tab ) )
			{
				return;
			}

			if ( this.IsMultiRowTabStyle )
			{
				this.EnsureTabItemInView_MultiRowhelper( tab );
				return;
			}

			// Traverse the tabs backwards starting at the tabIndex until we
			// reach the FirstDisplayedTabItem. Substract the display size
			// of those tabs from the tabArea. When the tabArea becomes 0,
			// set the FirstDisplayedTabItem to the last tab that we traversed
			// thereby guaranteeing that the tab item at tabIndex will be visible.
			//
			int firstDisplayedIndex = tabIndex;
			// This walks backwards from the target tab and subtracts each visible tab's size plus
			// the spacing. When space runs out, the last tab that still fit becomes the first
			// displayed one. For example, with a 200 pixel area, 80 pixel tabs and 2 pixel
			// spacing, the target and one tab before it fit, since 200 - 80 - 2 - 80 - 2 = 36, and
			// a third tab would take the area below zero.
			for ( int i = tabIndex; i >= 0; i-- )
			{
				ITabItem iTab = this.tabProvider.Tabs[i] as ITabItem;

				if ( iTab.Visible )
				{
					TabItemMetrics metrics = this.GetTabItemMetrics( iTab );

					if ( vertical )
						tabArea.Height -= metrics.DisplaySize.Height;
					else
						tabArea.Width -= metrics.DisplaySize.Width;

					// The check comes before the spacing is subtracted, so spacing alone never
					// pushes a tab out of view. Only a tab that doesn't fit ends the walk.
					if ( tabArea.Width <= 0 || tabArea.Height <= 0 )
					{
						this.InitializeFirstDisplayedTabItem( 
							this.tabProvider.Tabs[firstDisplayedIndex] as ITabItem, ScrollType.Other, 0, true );
						return;
					}

					if ( vertical )
						tabArea.Height -= interTabSpacing;
					else
						tabArea.Width -= interTabSpacing;

					firstDisplayedIndex = i;
				}
			}
		}

		/// <summary>
		/// This scrolls by whole rows, so the target tab's row ends up in the visible row range.
		/// </summary>
		private void EnsureTabItemInView_MultiRowhelper( ITabItem tab )
		{
			int rowCount = this.VisibleTabRowCount;
			int bringIntoRow = this.GetTabItemRowNumber( tab );
			int firstDisplayedRow = this.GetTabItemRowNumber( this.FirstDisplayedTabItem );
			// Rows are 1-based. The visible rows run from firstDisplayedRow up to
			// firstDisplayedRow + rowCount - 1.
			if ( bringIntoRow >= firstDisplayedRow && bringIntoRow < firstDisplayedRow + rowCount )
				return;
			
			int newRow;

			// If the row of the target tab is above the first visible row, scroll up
			// so that it's in view.
			//
			if ( bringIntoRow < firstDisplayedRow )
				newRow = bringIntoRow;
			else
			{
				// Otherwise scroll down so that the target row becomes the last visible row.
				//
				newRow = bringIntoRow + 1 - rowCount;
			}
			
			this.InitializeFirstDisplayedTabItem( this.GetFirstVisibleTabOnRow( newRow ), 
				ScrollType.Other, 0, true );
		}
		#endregion // EnsureTabItemInView

		#region GetCorrespondingTabItemOnNextRow

		/// <summary>
		/// Returns the tab that is just after the specified tab on the next multi row.
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to look before.</param>
		/// <returns>Returns the tab that is after the specified tab on the next multi row. May return null.</returns>
		public ITabItem GetCorrespondingTabItemOnNextRow( ITabItem tab )
		{
			return this.GetCorrespondingTabItemOnNextRow( 
                tab,
				(MultiRowSelectionStyle.ScrollRowWrap == this.MultiRowSelectionStyleResolved) );
		}

		/// <summary>
		/// Returns the tab that is just after the specified tab on the next multi row.
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to look before.</param>
		/// <param name="wrap">Specifies whether to wrap around.</param>
		/// <returns>Returns the tab that is after the specified tab on the next multi row. May return null.</returns>
        public ITabItem GetCorrespondingTabItemOnNextRow( ITabItem tab, bool wrap )
		{
			this.VerifyMetrics( );

			if ( ! this.IsMultiRowTabStyle || this.TabRowCount < 2 )
				return null;

			int row = this.GetTabItemRowNumber( tab );
			// Row numbers start at 1, so a value below 1 means the tab has no row in the layout.
			if ( row < 1 )
				return null;

			int position = this.GetPositionInRow( tab );
            if (row < this.TabRowCount)
			{
				row++;
			}
			else if ( wrap )
			{
				row = 1;
			}
			else
				return null;

            // Passing true makes a disabled tab at the same position give way to a selectable
            // neighbor on that row. If the target row is shorter, the last tab on it is returned.
            return this.GetTabItemAtPosition(position, row, true);
		}

		#endregion // GetCorrespondingTabItemOnNextRow

		#region GetCorrespondingTabItemOnPreviousRow

		/// <summary>
		/// Returns the tab that is just before the specified tab on the previous multi row.
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to look before.</param>
		/// <returns>Returns the tab that is before the specified tab on the previous multi row. May return null.</returns>
		public ITabItem GetCorrespondingTabItemOnPreviousRow( ITabItem tab )
		{
			return this.GetCorrespondingTabItemOnPreviousRow( 
				tab,
				( MultiRowSelectionStyle.ScrollRowWrap == this.MultiRowSelectionStyleResolved ) );
		}

		/// <summary>
		/// Returns the tab that is just before the specified tab on the previous multi row.
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to look before.</param>
		/// <param name="wrap">Specifies whether to wrap around.</param>
		/// <returns>Returns the tab that is before the specified tab on the previous multi row. May return null.</returns>
		public ITabItem GetCorrespondingTabItemOnPreviousRow( ITabItem tab, bool wrap )
		{
			this.VerifyMetrics( );

			if ( ! this.IsMultiRowTabStyle || this.TabRowCount < 2 )
				return null;

			int row = this.GetTabItemRowNumber( tab );
			if ( row < 1 )
				return null;

			int position = this.GetPositionInRow( tab );
            if (row > 1)
			{
				row--;
			}				
			else if ( wrap )
			{
				row = this.TabRowCount;
			}
			else
				return null;

			return this.GetTabItemAtPosition( position, row, true );
		}

		#endregion // GetCorrespondingTabItemOnPreviousRow

		#region GetCorrespondingTabItemOnNextPage

		/// <summary>
		/// Returns the tab that corresponds to the specified tab on the next page.
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to look before.</param>
		/// <returns>The ITabItem on the next page or a null reference if there are no more pages left.</returns>
		public ITabItem GetCorrespondingTabItemOnNextPage( ITabItem tab )
		{
			return this.GetCorrespondingTabItemOnNextPage( 
				tab, ( this.MultiRowSelectionStyleResolved == MultiRowSelectionStyle.ScrollRowWrap ) );
		}

		/// <summary>
		/// Returns the tab that corresponds to the specified tab on the next page.
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to look before.</param>
		/// <param name="wrap">If true then will wrap back to the first tab if there are no more pages left.</param>
		/// <returns>The ITabItem on the next page or a null reference if there are no more pages left and <b>wrap</b> is false.</returns>
		public ITabItem GetCorrespondingTabItemOnNextPage( ITabItem tab, bool wrap )
		{
			return this.GetTabItemOnRelativePageHelper( tab, true, wrap );
		}

		#endregion // GetCorrespondingTabItemOnNextPage
	
		#region GetCorrespondingTabItemOnPreviousPage

		/// <summary>
		/// Returns the tab that corresponds to the specified tab on the previous page.
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to look before.</param>
		/// <returns>The ITabItem on the previous page or a null reference if there are no more pages left.</returns>
		public ITabItem GetCorrespondingTabItemOnPreviousPage( ITabItem tab )
		{
			return this.GetCorrespondingTabItemOnPreviousPage( 
				tab, ( this.MultiRowSelectionStyleResolved == MultiRowSelectionStyle.ScrollRowWrap ) );
		}

		/// <summary>
		/// Returns the tab that corresponds to the specified tab on the previous page.
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to look before.</param>
		/// <param name="wrap">If true then will wrap back to the last tab if there are no more pages left.</param>
		/// <returns>The ITabItem on the previous page or a null reference if there are no more pages left and <b>wrap</b> is false.</returns>
		public ITabItem GetCorrespondingTabItemOnPreviousPage( ITabItem tab, bool wrap )
		{
			return this.GetTabItemOnRelativePageHelper( tab, false, wrap );
		}

		#endregion // GetCorrespondingTabItemOnPreviousPage

		#region GetFirstVisibleTabOnRow

		/// <summary>
		/// Returns the first visible tab on the specified row.
		/// </summary>
		/// <param name="rowNumber">The row number.</param>
		/// <returns>The first <see cref="ITabItem"/> on the specified row or null if the specified row doesn't have a tab.</returns>
		public ITabItem GetFirstVisibleTabOnRow( int rowNumber )
		{
			if ( rowNumber < 2 )
				return this.FirstVisibleTabItem;

			this.VerifyMetrics();

			// FirstVisibleTabsOnRowArray is 0-based, while rows are 1-based. The linear scan below
			// covers rows beyond the cached array.
			if ( rowNumber <= this.FirstVisibleTabsOnRowArray.Count )
				return this.FirstVisibleTabsOnRowArray[ rowNumber - 1 ];

			int count = this.tabProvider.Tabs.Count;
			IList tabs = this.tabProvider.Tabs;

			for ( int i = 0; i < count; i++ )
			{
				ITabItem tab = tabs[i] as ITabItem;

				if ( tab.Visible )
				{
					TabItemMetrics metrics = this.GetTabItemMetrics( tab );
					int tabRowNumber = metrics.TabRowNumber;

					if ( tabRowNumber == rowNumber )
						return tab;
				}
			}

			return null;
		}

		#endregion // GetFirstVisibleTabOnRow

		#region GetLastVisibleTabOnRow

		/// <summary>
		/// Returns the last visible tab on the specified row.
		/// </summary>
		/// <param name="rowNumber">The row number.</param>
		/// <returns>The last <see cref="ITabItem"/> on the specified row or null if the specified row doesn't have a tab.</returns>
		public ITabItem GetLastVisibleTabOnRow( int rowNumber )
		{
			// The last row, or any row number past it, ends at the last visible tab.
			if ( this.TabRowCount <= rowNumber )
				return this.LastVisibleTabItem;

			this.VerifyMetrics( );

			// The last tab on row N is the tab just before the first tab on row N+1. Row N+1 is
			// stored at array index N, because the array is 0-based.
			if ( rowNumber < this.FirstVisibleTabsOnRowArray.Count )
			{
				ITabItem tab = this.FirstVisibleTabsOnRowArray[ rowNumber ];
				if ( null != tab )
					return this.GetPreviousVisibleTabItem( tab );
			}

			// It's possible for one extra row to show up because of the tab area adjustment
			// that's done in MatchMultiRowTabAreaSize. The method checks if adjusting
			// tab area causes the extra row to vanish and if that's the case, then
			// removes the extra row. However, the first tab on the extra row is still
			// in the FirstVisibleTabsOnRowArray and we have this here to handle that
			// situation.
			//
			// Start at the last tab and iterate backwards looking for the visible tabs. 
			// Take the first tab that we hit that's on the required row.
			//
			int count = this.tabProvider.Tabs.Count;
			IList tabs = this.tabProvider.Tabs;
			for ( int i = count - 1; i >= 0; i-- )
			{
				ITabItem tab2 = tabs[i] as ITabItem;

				if ( tab2.Visible )
				{
					TabItemMetrics metrics = this.GetTabItemMetrics( tab2 );
					int tabRowNumber = metrics.TabRowNumber;

					if ( tabRowNumber == rowNumber )
						return tab2;
				}
			}

			return null;
		}

		#endregion // GetLastVisibleTabOnRow

		#region GetNextSelectableTabItem

		/// <summary>
		/// Returns the next tab item that is visible and enabled.
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to start the search from.</param>
		/// <returns>The next <see cref="ITabItem"/> or a null reference if no more tabs are available.</returns>
		public ITabItem GetNextSelectableTabItem(ITabItem tab)
		{
			return this.GetNextSelectableTabItem(tab, false);
		}

		/// <summary>
		/// Returns the next tab item that is visible and enabled
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to start the search from.</param>
		/// <param name="wrap">Specifies whether to wrap</param>
		/// <returns>The next <see cref="ITabItem"/> or a null reference if no more tabs are available.</returns>
		public ITabItem GetNextSelectableTabItem(ITabItem tab, bool wrap)
		{
			int startIndex = tab != null ? tab.Index + 1 : 0;
			int count = this.tabProvider.Tabs.Count;
			IList tabs = this.tabProvider.Tabs;

			for (int i = startIndex; i < count; i++)
			{
				ITabItem iTab = tabs[i] as ITabItem;

				if (iTab.Visible && iTab.Enabled)
					return iTab;
			}

			// Wrapping restarts the search from index 0 with wrap off, so it runs at most once.
			// When the search already began at 0 there is nothing left to wrap to.
			if ( wrap && startIndex > 0 )
				return this.GetNextSelectableTabItem( null, false );

			return null;
		}

		#endregion // GetNextSelectableTabItem

		#region GetNextVisibleTabItem
		/// <summary>
		/// Returns the next tab item that is visible
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to start the search from.</param>
		/// <returns>The next <see cref="ITabItem"/> or a null reference if no more visible tabs are available.</returns>
		public ITabItem GetNextVisibleTabItem(ITabItem tab)
		{
			return this.GetNextVisibleTabItem(tab, false);
		}

		/// <summary>
		/// Returns the next tab item that is visible
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to start the search from.</param>
		/// <param name="wrap">Specifies whether to wrap</param>
		/// <returns>The next <see cref="ITabItem"/> or a null reference if no more visible tabs are available.</returns>
		public ITabItem GetNextVisibleTabItem(ITabItem tab, bool wrap)
		{
			int startIndex = tab != null ? tab.Index + 1 : 0;
			int count = this.tabProvider.Tabs.Count;
			IList tabs = this.tabProvider.Tabs;

			for (int i = startIndex; i < count; i++)
			{
				ITabItem iTab = tabs[i] as ITabItem;

				if ( iTab.Visible )
					return iTab;
			}

			// If the wrap flag is set then wrap around and start looking at tabs that
			// are before this tab.
			//
			if ( wrap && startIndex > 0 )
				return this.GetNextVisibleTabItem( null, false );

			return null;
		}
		#endregion // GetNextVisibleTabItem

		#region GetNextVisibleTabItemInRow

		/// <summary>
		/// Returns the next tab item that is visible. If there are no more tabs 
		/// after the specified tab then this method returns null. 
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to start the search from.</param>
		/// <returns>The next <see cref="ITabItem"/> that's on the same row as the specified tab or null if no more tabs are available.</returns>
		public ITabItem GetNextVisibleTabItemInRow( ITabItem tab )
		{
			ITabItem ret = this.GetNextVisibleTabItem( tab );
			if ( null == ret )
				return null;

			return this.GetTabItemRowNumber( tab ) == this.GetTabItemRowNumber( ret ) ? ret : null;
		}

		#endregion // GetNextVisibleTabItemInRow

		#region GetPositionInRow

		/// <summary>
		/// Returns the index of the specified tab in the multi row. This method determines the row number of the
		/// tab first and then counts the number of visible tabs before it on the same row and returns that.
		/// </summary>
		/// <param name="tab">Reference to the tab whose position you want to find.</param>
		/// <returns>Returns the index of the specified tab in its row.</returns>
		public int GetPositionInRow( ITabItem tab )
		{
			this.VerifyMetrics( );

			int rowNum = this.GetTabItemRowNumber( tab );
			int position = 0;
			int count = this.tabProvider.Tabs.Count;
			IList tabs = this.tabProvider.Tabs;

			for ( int i = 0; i < count; i++ )
			{
				ITabItem iTab = tabs[i] as ITabItem;

				if ( iTab == tab )
					return position;
				else if ( iTab.Visible && rowNum == this.GetTabItemMetrics( iTab ).TabRowNumber )
					position++;
			}

			// This is reached only when the tab is not in the provider's list. Release builds then
			// report position 0.
			Debug.Assert( false );
			return 0;
		}

		#endregion // GetPositionInRow

		#region GetPreviousSelectableTabItem

		/// <summary>
		/// Returns the previous tab item that is visible and enabled.
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to start the search from.</param>
		/// <returns>The previous <see cref="ITabItem"/> or a null reference if no more tabs are available.</returns>
		public ITabItem GetPreviousSelectableTabItem(ITabItem tab)
		{
			return this.GetPreviousSelectableTabItem(tab, false);
		}

		/// <summary>
		/// Returns the previous tab item that is visible and enabled
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to start the search from.</param>
		/// <param name="wrap">Specifies whether to wrap</param>
		/// <returns>The previous <see cref="ITabItem"/> or a null reference if no more tabs are available.</returns>
		public ITabItem GetPreviousSelectableTabItem(ITabItem tab, bool wrap)
		{
			int startIndex = tab != null ? tab.Index - 1 : this.tabProvider.Tabs.Count - 1;
			IList tabs = this.tabProvider.Tabs;

			for (int i = startIndex; i >= 0; i--)
			{
				ITabItem iTab = tabs[i] as ITabItem;

				if (iTab.Visible && iTab.Enabled)
					return iTab;
			}

			// Wrapping restarts from the last index with wrap off. It is skipped when the search
			// already began at the end of the list.
			if ( wrap && startIndex < this.tabProvider.Tabs.Count - 1 )
				return this.GetPreviousSelectableTabItem( null, false );
			
			return null;
		}

		#endregion // GetPreviousSelectableTabItem

		#region GetPreviousVisibleTabItem
		/// <summary>
		/// Returns the previous tab item that is visible
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to start the search from.</param>
		/// <returns>The previous <see cref="ITabItem"/> or a null reference if no more visible tabs are available.</returns>
		public ITabItem GetPreviousVisibleTabItem(ITabItem tab)
		{
			return this.GetPreviousVisibleTabItem(tab, false);
		}

		/// <summary>
		/// Returns the previous tab item that is visible
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to start the search from.</param>
		/// <param name="wrap">Specifies whether to wrap</param>
		/// <returns>The previous <see cref="ITabItem"/> or a null reference if no more visible tabs are available.</returns>
		public ITabItem GetPreviousVisibleTabItem(ITabItem tab, bool wrap)
		{
			int startIndex = tab != null ? tab.Index - 1 : this.tabProvider.Tabs.Count - 1;
			IList tabs = this.tabProvider.Tabs;

			for (int i = startIndex; i >= 0; i--)
			{
				ITabItem iTab = tabs[i] as ITabItem;

				if (iTab.Visible)
					return iTab;
			}

			if ( wrap && startIndex < this.tabProvider.Tabs.Count - 1 )
				return this.GetPreviousVisibleTabItem( null, false );

			return null;
		}

		#endregion // GetPreviousVisibleTabItem

		#region GetPreviousVisibleTabItemInRow

		/// <summary>
		/// Returns the previous tab item that is visible. If there are no more tabs 
		/// before the specified tab then this method returns null. 
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to start the search from.</param>
		/// <returns>The previous <see cref="ITabItem"/> that's on the same row as the specified tab or null if no more tabs that are available.</returns>
		public ITabItem GetPreviousVisibleTabItemInRow( ITabItem tab )
		{
			ITabItem ret = this.GetPreviousVisibleTabItem( tab );
			if ( null == ret )
				return null;

			return this.GetTabItemRowNumber( tab ) == this.GetTabItemRowNumber( ret ) ? ret : null;
		}

		#endregion // GetPreviousVisibleTabItemInRow

		#region GetRequiredExtent

		/// <summary>
		/// Returns the cached required extent. The required extent is determined via a measurement pass 
		/// and is the amount of width or height that would be required for the current tabs to not need 
		/// scrolling. This can be used to determine if any scroll arrows would be needed based on the 
		/// amount of space allotted to the tab area.
		/// </summary>
		/// <returns>Returns the height if the <see cref="ITabProvider"/> is horizontal or the width if vertical.</returns>
		public int GetRequiredExtent()
		{
			Size requiredSize = this.GetRequiredSize();

			return this.IsVerticalTab 
				? requiredSize.Width 
				: requiredSize.Height;
		}

		#endregion // GetRequiredExtent

		#region GetRequiredSize

		/// <summary>
		/// Returns the cached required size. The required size is determined via a measurement pass 
		/// and is the amount of size that would be required for the current tabs to not need 
		/// scrolling. This can be used to determine if any scroll arrows would be needed based on the 
		/// amount of space allotted to the tab area.
		/// </summary>
		/// <returns>Returns the required size.</returns>
		public Size GetRequiredSize()
		{
			this.VerifyMetrics();

			return this.cachedRequiredTabAreaSize;
		}

		#endregion // GetRequiredSize

		#region GetTabItemAtPosition

        /// <summary>
        /// Returns the tab item at the specifed row and position in row. If there's no tab item at the specifed position
        /// on the speficied row, then this method may return the last tab that was visible on the specified row.
        /// </summary>
        /// <param name="positionInRow">Position in the specified row.</param>
        /// <param name="rowNumber">Row for which to find the tab at the specified position.</param>
        /// <param name="ignoreDisabled">Specify whether the method ignores disabled tabs or returns tabs that are not enabled as well.</param>
        /// <returns>Returns the visible ITabItem at the specified location or null if there isn't one.</returns>
        public ITabItem GetTabItemAtPosition(int positionInRow, int rowNumber, bool ignoreDisabled)
        {
            ITabItem tab = GetTabItemAtPosition(positionInRow, rowNumber);

            if (tab != null
                && ignoreDisabled
                && !tab.Enabled)
            {
                // If the tab at the specified position is disabled, then check
                // after the specified tab since that takes a higher precedence over
                // the one before.
                //
                ITabItem candidate = this.GetNextSelectableTabItem(tab);
                // A null candidate is passed straight into GetTabItemRowNumber here.
                if (this.GetTabItemRowNumber(candidate) == rowNumber)
                    return candidate;

                // If we couldn't find any next selectable tabs, then check the tab before
                // the specified one.
                //
                candidate = this.GetPreviousSelectableTabItem(tab);
                if (this.GetTabItemRowNumber(candidate) == rowNumber)
                    return candidate;
            }

            return tab;
        }

		/// <summary>
		/// Returns the tab item at the specifed row and position in row. If there's no tab item at the specifed position
		/// on the speficied row, then this method may return the last tab that was visible on the specified row.
		/// </summary>
		/// <param name="positionInRow">Position in the specified row.</param>
		/// <param name="rowNumber">Row for which to find the tab at the specified position.</param>
		/// <returns>Returns the visible ITabItem at the specified location or null if there isn't one.</returns>
		public ITabItem GetTabItemAtPosition( int positionInRow, int rowNumber )
		{
			this.VerifyMetrics( );

			ITabItem lastVisibleTab = null;
			int position = 0;

			int count = this.tabProvider.Tabs.Count;
			IList tabs = this.tabProvider.Tabs;

			for ( int i = 0; i < count; i++ )
			{
				ITabItem iTab = tabs[i] as ITabItem;

				if ( iTab.Visible && rowNumber == this.GetTabItemMetrics( iTab ).TabRowNumber )
				{
					if ( positionInRow == position )
						return iTab;

					lastVisibleTab = iTab;
					position++;
				}
			}

			// At this point we are not able to find a tab item at the specifed position,
			// so return the last visible tab item. Note that may return null if there
			// are no visible tabs.
			//
			return lastVisibleTab;
		}

		#endregion // GetTabItemAtPosition

		#region GetTabItemRowNumber

		/// <summary>
		/// Returns the row number on which the tab item is. This method can be used even if the TabManager is 
		/// not in a multi row tab style.
		/// </summary>
		/// <param name="tab">Tab item whose row number is to be returned.</param>
		/// <returns>Returns the row number of the specified tab.</returns>
		public int GetTabItemRowNumber( ITabItem tab )
		{
			if ( !this.IsMultiRowTabStyle )
				return 1;

			this.VerifyMetrics( );
			return this.GetTabItemMetrics( tab ).TabRowNumber;
		}

		#endregion // GetTabItemRowNumber

		#region GetTabItemSize

		/// <summary>
		/// Returns the actual 'DisplaySize' of the tab.
		/// </summary>
		/// <param name="tab">The tab.</param>
		/// <returns>The tab item size.</returns>
		public Size GetTabItemSize(ITabItem tab)
		{
			this.VerifyMetrics();

			// We may need to return the larger size for the tab so that rotated vertical
			// text could fit.
			//
			Size tabItemSize = this.GetTabItemMetrics( tab ).DisplaySize;

			if ( this.IsVerticalTab )
			{
				// The returned size is widened to at least the cached row height, so short or
				// rotated-text tabs still fill the row.
				if ( tabItemSize.Width < this.cachedTabRowHeight )
					tabItemSize.Width = this.cachedTabRowHeight;
			}
			else
			{
				if ( tabItemSize.Height < this.cachedTabRowHeight )
					tabItemSize.Height = this.cachedTabRowHeight;
			}

			return tabItemSize;
		}

		#endregion // GetTabItemSize

		#region GetTabItemState

		/// <summary>
		/// Returns the state of the specified tab item.
		/// </summary>
		/// <param name="tab">The tab item.</param>
		/// <returns>The state of the specified tab item.</returns>
		public TabState GetTabItemState(ITabItem tab)
		{
			return this.tabProvider.GetTabItemState(tab);
		}

		#endregion // GetTabItemState

		#region GetUIElement

		/// <summary>
		/// Returns the UIElement corresponding to the tab, or null if the tab is not in view.
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> in question.</param>
		/// <returns>The <see cref="UIElement"/> for the specified tab or null.</returns>
		public UIElement GetUIElement( ITabItem tab )
		{
			if ( null == this.tabGroupUIElement )
				return null;

			if ( !this.IsTabItemInView( tab, false ) )
				return null;

			return this.tabGroupUIElement.GetDescendant( this.GetTabItemUIElementType( tab ), tab);
		}

		#endregion // GetUIElement

		#region HitTest

		/// <summary>
		/// Hit tests the tab area of the specified Tab object.
		/// </summary>
		/// <param name="point">The point in question.</param>
		/// <returns>Returns information about the item the point makes contact with.</returns>
		public virtual TabHitTestInfo HitTest( Point point )
		{
			TabHitTestInfo info = new TabHitTestInfo( );

			if ( null == this.tabGroupUIElement )
				return info;

			this.tabGroupUIElement.VerifyChildElements();
			Control control = tabGroupUIElement.Control;

			if( control == null || !control.IsHandleCreated )
				return info;

			UIElement element = this.TabElementFromPoint( point );

			if ( null != element )
			{
				info.Element = element;

				info.Tab = element.GetContext( ) as ITabItem;
			}

			this.VerifyMetrics();

			Rectangle rowArea = this.GetRowArea();

			info.RowAreaRect = rowArea;

			bool isMultiRow = this.IsMultiRowTabStyle;

			if ( isMultiRow )
			{
				// When every tab already fits, there is no drag-scroll information to compute, so
				// only the element and row area are returned.
				if ( this.VisibleTabRowCount >= this.TabRowCount )
					return info;
			}
			else if ( this.IsTabItemInView( this.FirstVisibleTabItem ) 
				&& this.IsTabItemInView( this.LastVisibleTabItem ) )
				return info;
			
			int distance = 0;

			bool vertical = this.IsVerticalTab;

			// If either the orientation is vertical or we are in multi row style,
			// but not both, then the area we set aside for spin buttons is vertical,
			// which is at the top and bottom of the tab area.
			//
			bool vScrollButtons = vertical && ! isMultiRow || ( ! vertical && isMultiRow );

			ScrollButton scrollButton = ScrollButton.Up;

			if ( vScrollButtons )
			{
				if ( point.Y < rowArea.Y + rowArea.Height / 2 )
				{
					distance = point.Y - rowArea.Y;
					scrollButton = ScrollButton.Up;
				}
				else
				{
					distance = point.Y - rowArea.Bottom;
					scrollButton = ScrollButton.Down;
				}
			}
			else
			{
				if ( point.X < rowArea.X + rowArea.Width / 2 )
				{
					distance = point.X - rowArea.X;
					scrollButton = ScrollButton.Left;
				}
				else
				{
					distance = point.X - rowArea.Right;
					scrollButton = ScrollButton.Right;
				}
			}
				
			if ( 0 != distance )
			{
				if ( this.CanSpin( scrollButton, SpinButtonTypes.NextOrPreviousItem ) )
				{
					ScrollType scrollType = this.GetScrollType( scrollButton, SpinButtonTypes.NextOrPreviousItem );
					if ( ScrollType.Next == scrollType )
						info.ScrollDirection = DragScrollDirection.Next;
					else if ( ScrollType.Previous == scrollType )
						info.ScrollDirection = DragScrollDirection.Previous;
				}

				// A positive Distance means the point is outside the row area along the scroll
				// axis. A negative one means it is inside, measured from the nearer edge.
				if ( vScrollButtons && ! rowArea.Contains( rowArea.X, point.Y )
					|| ! vScrollButtons && ! rowArea.Contains( point.X, rowArea.Y ) )
					info.Distance = Math.Abs( distance );
				else
					info.Distance = -Math.Abs( distance );
			}

			return info;
		}

		#endregion // HitTest

		#region InvalidateTabItem

		/// <summary>
		/// Invalidates the visual element for the specified tab.
		/// </summary>
		/// <param name="tab">The tab item that's invalidates the visual element of.</param>
		public void InvalidateTabItem(ITabItem tab)
		{
			if ( tab == null )
				throw new ArgumentNullException("tab");

			if (TabStyle.Wizard == this.StyleResolved)
				return;

			UIElement element = this.GetUIElement(tab);

			if (null != element)
			{
				element.Invalidate();
			}
		}

		#endregion // InvalidateTabItem

		#region IsTabItemInView

		/// <summary>
		/// Returns a boolean indicating if the specified tab is currently in view.
		/// The tab is considered in view even if a part of it is showing.
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to test.</param>
		/// <returns>True if the specified tab is currently in view. Otherwise false.</returns>
		/// <exception cref="ArgumentNullException">Thrown if tab is null.</exception>
		public bool IsTabItemInView( ITabItem tab )
		{
			return this.IsTabItemInView( tab, true );
		}

		#endregion // IsTabItemInView
	
		#region MoveTabItem

		/// <summary>
		/// Moves the specified tab to a new location.
		/// </summary>
		/// <param name="tab">The <see cref="ITabItem"/> to move.</param>
		/// <param name="relativeTab">The tab used to determine where the tab will get moved to based on the <b>relativePosition</b>.</param>
		/// <param name="relativePosition">Position to put the tab relative to the <b>relativeTab</b>. If the <b>relativeTab</b> is null then the tab is put at the beginning of the tabs collection.</param>
		/// <returns>True if the tab was successfully moved. A handler of the <see cref="UltraTabControl.BeforeTabMove"/> event can return false if it wishes to cancel the operation.</returns>
		/// <exception cref="ArgumentNullException">Thrown when tab is a null reference.</exception>
		public bool MoveTabItem(ITabItem tab, ITabItem relativeTab, RelativePosition relativePosition)
		{
			if (null == tab)
				throw new ArgumentNullException("tab");

			if (this.TabItemMoving != null)
			{
				TabItemMovingEventArgs e = new TabItemMovingEventArgs(tab, relativeTab, relativePosition);

				TabItemMoving(this, e);

				if ( e.Cancel )
					return false;
			}

			ITabItem tabToScrollIntoView = null;
			// If the moved tab was the first displayed one, the next visible tab is remembered
			// now, before the removal changes the indices.
			if (tab == this.firstDisplayedTabItem)
				tabToScrollIntoView = this.GetNextVisibleTabItem(tab);

			// remove the tab	
			IList tabs = this.tabProvider.Tabs;

			tabs.Remove(tab);

			int tabIndex = -1;

			if (null != relativeTab)
				tabIndex = tabs.IndexOf(relativeTab);
			else
				tabIndex = -1;

			// A relativeTab that is not in the list, or an empty list, puts the tab at index 0.
			if (tabIndex < 0)
				tabIndex = 0;
			else
			{
				// After the removal, the index of relativeTab is final, so After simply inserts
				// one slot further on.
				if ( relativePosition == RelativePosition.After )
					tabIndex++;
			}

			
			// insert the tab at the new location
			tabs.Insert(tabIndex, tab);

			// Make sure to reset cachedLastMetricsRowLastTab as well which we need if the move
			// operation moved the last tab in the display row.
			//
			if ( this.cachedLastMetricsRowLastTab == relativeTab && RelativePosition.After == relativePosition )
				this.cachedLastMetricsRowLastTab = tab;

			// since the position of a tab changed we may need to adjust the firstdisplayedtabitem or change it.
			// if the tab we just moved was the first displayed then make it the first displayed tab item again.
			if ( this.firstDisplayedTabItem == relativeTab && relativePosition == RelativePosition.Before )
			{
				this.InitializeFirstDisplayedTabItem(tab, ScrollType.Other, 0, false);
			}
			else if (tabToScrollIntoView != null)
				this.InitializeFirstDisplayedTabItem(tabToScrollIntoView, ScrollType.Other, 0, false);

			if (this.TabItemMoved != null)
				this.TabItemMoved(this, new TabItemMovedEventArgs(tab, relativeTab, relativePosition));

			this.Dirty(true, true, false);

			// If it's MultiRow style then we should verify the FirstDisplayedTabItem. This
			// is needed if we are scrolled to the very bottom and we remove a tab from the 
			// last page thereby having a chance of having to show extra blank space in the
			// last page.
			//
			if ( this.IsMultiRowTabStyle )
			{
				// Removing rows from the end can leave the last page partly empty, so the first
				// displayed tab is checked again.
				this.VerifyFirstDisplayedTabItem( );
			}

			return true;
		}

		#endregion // MoveTabItem

		#region ScrollTabs

		/// <summary>
		/// Scrolls to the specified tab.
		/// </summary>
		/// <param name="scrollType">The <see cref="ScrollType"/></param>
		/// <param name="scrollIncrement">The number of tabs, pages, rows, etc. to scroll (based on the specified <b>scrollType</b> value.</param>
		/// <returns>True if scrolling occurred.</returns>
		/// <remarks>
		/// <p class="body">This provides a convenient means to navigate to a tab and should be used instead of setting the <see cref="ITabProvider.FirstDisplayedTabItem"/> directly.</p>
        /// <p class="body">Note: If the <b>scrollIncrement</b> is negative then the scroll direction will be reversed.  e.g. -1 for ScrollType.Next is the same as calling ScrollTabs( ScrollType.Previous, 1 ).</p>
        /// </remarks>
		public bool ScrollTabs(ScrollType scrollType, int scrollIncrement)
		{
			if (!Enum.IsDefined(typeof(ScrollType), scrollType))
				return false;

			// A negative increment for a relative scroll type is made positive, and the direction
			// is flipped. For example, (Next, -2) becomes (Previous, 2). First and Last ignore the
			// increment. A zero increment for the other types does nothing and returns false.
			if (false == (scrollType == ScrollType.First || scrollType == ScrollType.Last || scrollIncrement > 0))
			{
				if (scrollIncrement == 0)
					return false;

				scrollIncrement *= -1;

				switch (scrollType)
				{
					case ScrollType.Next:
						scrollType = ScrollType.Previous;
						break;
					case ScrollType.Previous:
						scrollType = ScrollType.Next;
						break;
					case ScrollType.NextPage:
						scrollType = ScrollType.PreviousPage;
						break;
					case ScrollType.PreviousPage:
						scrollType = ScrollType.NextPage;
						break;
				}
			}

			ITabItem newFirstDisplayedTabItem = this.FirstDisplayedTabItem;

			switch (scrollType)
			{
				case ScrollType.Next:

					// Multi-row tabs scroll by rows for the Next and Previous scroll types.
					//
					for ( int i = scrollIncrement; i > 0 && null != newFirstDisplayedTabItem; i-- )
					{
                        if ( this.IsMultiRowTabStyle )
                            newFirstDisplayedTabItem = this.GetFirstTabOnNextRow( newFirstDisplayedTabItem );
                        else
    						newFirstDisplayedTabItem = this.GetNextVisibleTabItem( newFirstDisplayedTabItem );
					}

					if (null == newFirstDisplayedTabItem)
					{
						// there might be a valid tab scrolling that we simply could not find because the increment was too large
						newFirstDisplayedTabItem = this.LastVisibleTabItem;
					}
                
					break;

				case ScrollType.Previous:

					// Multi-row tabs scroll by rows for the Next and Previous scroll types.
					//
					for ( int i = scrollIncrement; i > 0 && null != newFirstDisplayedTabItem; i-- )
					{
                        if ( this.IsMultiRowTabStyle )
						    newFirstDisplayedTabItem = this.GetFirstTabOnPreviousRow( newFirstDisplayedTabItem );
                        else
						    newFirstDisplayedTabItem = this.GetPreviousVisibleTabItem( newFirstDisplayedTabItem );
					}

					if (null == newFirstDisplayedTabItem)
					{
						// there might be a valid tab scrolling that we simply could not find because the increment was too large
						newFirstDisplayedTabItem = this.FirstVisibleTabItem;
					}

					break;

				case ScrollType.NextPage:
					
					for ( int i = scrollIncrement; i > 0 && null != newFirstDisplayedTabItem; i-- )
						newFirstDisplayedTabItem = this.GetFirstVisibleTabOnNextPage( newFirstDisplayedTabItem );

					if (null == newFirstDisplayedTabItem)
					{
						// there might be a valid tab scrolling that we simply could not find because the increment was too large
						newFirstDisplayedTabItem = this.LastVisibleTabItem;
					}

					break;

				case ScrollType.PreviousPage:

					for ( int i = scrollIncrement; i > 0 && null != newFirstDisplayedTabItem; i-- )
						newFirstDisplayedTabItem = this.GetFirstVisibleTabOnPreviousPage( newFirstDisplayedTabItem );

					if (null == newFirstDisplayedTabItem)
					{
						// there might be a valid tab scrolling that we simply could not find because the increment was too large
						newFirstDisplayedTabItem = this.FirstVisibleTabItem;
					}

					break;

				case ScrollType.First:
					newFirstDisplayedTabItem = this.FirstVisibleTabItem;
					break;

				case ScrollType.Last:
					newFirstDisplayedTabItem = this.LastVisibleTabItem;
					break;
			}

			// See if scrolling can occur
			if ( null == newFirstDisplayedTabItem || null != newFirstDisplayedTabItem && newFirstDisplayedTabItem == this.FirstDisplayedTabItem )
			{
				return false;
			}

			return this.InitializeFirstDisplayedTabItem(newFirstDisplayedTabItem, scrollType, scrollIncrement, true);
		}

		#endregion // ScrollTabs

		#region TabElementFromPoint

		/// <summary>
		/// Returns the topmost UIElement from the specified logical point.
		/// </summary>
		/// <param name="point">The point in question.</param>
		/// <returns>The topmost <see cref="UIElement"/> from the specified logical point.</returns>
		public UIElement TabElementFromPoint( Point point )
		{
			if ( null == this.tabGroupUIElement )
				return null;

			UIElement element = this.tabGroupUIElement.ElementFromPoint( point );

			ITabItem tab = null;

			while ( null == tab && null != element )
			{
				tab = element.GetContext(typeof(Infragistics.Win.UltraWinTabs.ITabItem), false) as ITabItem;

				if ( null != tab )
					return element;

				element = element.Parent;
			}

			return null;
		}

		#endregion // TabElementFromPoint

		#region TranslateAlignment

		/// <summary>
		/// Translates horizontal and vertical alignment based on orientation being vertical or rotated.
		/// </summary>
		/// <param name="hAlign">Specify the horizontal alignment or Default.</param>
		/// <param name="vAlign">Specify the vertical alignment or Default.</param>
		/// <param name="vertical">Specify true if orientation is vertical and false if horizontal.</param>
		/// <param name="rotated">Specify true if text is rotated.</param>
		public static void TranslateAlignment( 
			ref HAlign hAlign, ref VAlign vAlign, bool vertical, bool rotated )
		{
			HAlign srch = hAlign;
			VAlign srcv = vAlign;

			// Each axis is read from the saved copies srch and srcv, so the first switch's writes
			// don't feed into the second. The casts to int let any undefined or Default value fall
			// through unchanged.
			switch ( (int)srcv )
			{
				case (int)VAlign.Top:
					if ( vertical && rotated )
						hAlign = HAlign.Left;
					else if ( vertical )
						hAlign = HAlign.Right;
					else if ( rotated )
						vAlign = VAlign.Bottom;
					break;
				case (int)VAlign.Middle:
					if ( vertical )
						hAlign = HAlign.Center;
					break;
				case (int)VAlign.Bottom:
					if ( vertical && rotated )
						hAlign = HAlign.Right;
					else if ( vertical )
						hAlign = HAlign.Left;
					else if ( rotated )
						vAlign = VAlign.Top;
					break;
			}

			switch ( (int)srch )
			{
				case (int)HAlign.Left:
					if ( vertical && rotated )
						vAlign = VAlign.Bottom;
					else if ( vertical )
						vAlign = VAlign.Top;
					else if ( rotated )
						hAlign = HAlign.Right;
					break;
				case (int)HAlign.Center:
					if ( vertical )
					{
						vAlign = VAlign.Middle;
					}
					break;
				case (int)HAlign.Right:
					if ( vertical && rotated )
						vAlign = VAlign.Top;
					else if ( vertical )
						vAlign = VAlign.Bottom;
					else if ( rotated )
						hAlign = HAlign.Left;
					break;
			}
		}

		#endregion // TranslateAlignment

		#endregion // Public Methods
		
		#region Internal Methods

		#region CanShowCloseButton

		// Close buttons can be shown either on the tabs or in the header area.
		//
		internal bool CanShowCloseButton( ITabItem tab )
		{
			if ( !this.TabProvider.ShowCloseButton )
				return false;

			TabCloseButtonLocation location = this.CloseButtonLocationResolved;

			// A null tab asks about the header-area close button. A non-null tab asks about the
			// button on that tab.
			if ( null == tab )
				return TabCloseButtonLocation.HeaderArea == location;

			if ( TabCloseButtonLocation.Tab != location )
				return false;

			return !( TabCloseButtonVisibility.Never == this.GetCloseButtonVisibilityResolved( tab ) );
		}

		#endregion // CanShowCloseButton

		#region DrawTabSeparator
		internal void DrawTabSeparator( ITabItem tabAfter, 
			ref UIElementDrawParams drawParams )
		{		
			TabStyle style = this.TabProvider.Style;

			switch (style)
			{
				case TabStyle.StateButtons:
				{
					Color color = drawParams.AppearanceData.BorderColor3DBase;
					if (color == Color.Empty)
					{
						color = drawParams.AppearanceData.GetBackColor(drawParams.Element.Enabled);
					}

					Pen pen = drawParams.GetPen(DrawCache.PenType.Dark, color);
					Pen penWhite = drawParams.GetPen(DrawCache.PenType.LightLight, color);

					// Draw a horizontal or vertical separtor line between this tab and the preceeding tab.
					Rectangle elemRect = drawParams.Element.Rect;

					if ( !IsVerticalTab )
					{
						int midX = elemRect.Width / 2 + elemRect.Left;
						Point top1 = new Point( midX, elemRect.Top );
						Point bot1 = new Point( midX, elemRect.Bottom );

						// A second line one pixel further on, drawn with the light pen, gives the
						// separator an etched look. Dropping it leaves a flat dark line.
						midX++;
						Point top2 = new Point( midX, elemRect.Top ); 
						Point bot2 = new Point( midX, elemRect.Bottom ); 

						drawParams.Graphics.DrawLine( pen, top1, bot1 );
						drawParams.Graphics.DrawLine( penWhite, top2, bot2 );
					}
					else
					{
						int midY = elemRect.Height / 2 + elemRect.Top;
						Point left1 = new Point( elemRect.Left, midY );
						Point right1 = new Point( elemRect.Right, midY );

						midY++;
						Point left2 = new Point( elemRect.Left, midY );
						Point right2 = new Point( elemRect.Right, midY ); 

						drawParams.Graphics.DrawLine( pen, left1, right1 );
						drawParams.Graphics.DrawLine( penWhite, left2, right2 );
					}

					break;
				}
				case TabStyle.Office2007Ribbon:
				case TabStyle.Office2010Ribbon:
				{
					// The metrics come from the tab before the separator, so the fade follows how
					// far that tab was stretched.
					ITabItem tab = this.GetPreviousVisibleTabItem( tabAfter );
					TabItemMetrics tim = this.GetTabItemMetrics( tab );
					Size origSize = tim.OriginalDisplaySize;
					Size origDisplaySize = tim.DisplaySize;

					// Adjust alpha amounts based on how much the tab's preferred_size and
					// it's actual size.
					int alphaAmt = 0xff;
					Color sepColor1 = this.TabItemSeparatorColor;
					Color sepColor2 = this.TabItemSeparatorColor2;
					if ( this.MaximumSizeToFitAdjustment > 0 )
					{
						// The alpha is adjusted only in the size to fit layout styles
						// where the tab sizes differ from their original sizes.
						//
						if ( this.TabProvider.TabLayoutStyle == TabLayoutStyle.MultiRowSizeToFit 
							|| this.TabProvider.TabLayoutStyle == TabLayoutStyle.SingleRowSizeToFit )
						{
							int sizeDiff;
							if ( this.IsVerticalTab )
								sizeDiff = origDisplaySize.Height - origSize.Height;
							else
								sizeDiff = origDisplaySize.Width - origSize.Width;

							// alphaPercent is the share of the largest size-to-fit growth that
							// this tab received. For example, if a tab grew 15 pixels and
							// MaximumSizeToFitAdjustment is 30, alphaPercent is 0.5 and alphaAmt
							// is 255 - 127 = 128.
							double alphaPercent = sizeDiff / (double)this.MaximumSizeToFitAdjustment;

							// When the alphaPercent is 1 then the alpha value should be 0. When its 0
							// the alpha value should be full.
							//
							alphaAmt = 0xff - (int)( alphaPercent * 0xff );
							// The result is clamped to 0..255 because a tab can grow more than the
							// maximum or shrink, which would push alpha out of range.
							// Color.FromArgb throws on an alpha outside that range.
							alphaAmt = Math.Min( 0xff, Math.Max( 0x0, alphaAmt ) );
							sepColor1 = Color.FromArgb( alphaAmt, sepColor1 );
							sepColor2 = Color.FromArgb( alphaAmt, sepColor2 );
						}
					}

					Rectangle rect = drawParams.Element.Rect;
					float pastMiddlePercent = (float)0.75;
					bool reverse = true;

					int madd;
					Point lineStart;
					Point lineEnd;
					LinearGradientMode gradientMode;

					if ( !this.IsVerticalTab )
					{
						madd = rect.Width / 2 + rect.Left;
						lineStart = new Point( madd, rect.Top );
						lineEnd = new Point( madd, rect.Bottom ); 
						gradientMode = LinearGradientMode.Vertical;
					}
					else
					{
						madd = rect.Height / 2 + rect.Top;
						lineStart = new Point( rect.Left, madd ); 
						lineEnd = new Point( rect.Right, madd ); 
						gradientMode = LinearGradientMode.Horizontal;
					}

					// Tabs at the bottom or on the right get the gradient the other way around.
					//
					switch ( this.TabOrientationResolved )
					{
						case TabOrientation.BottomLeft:
						case TabOrientation.BottomRight:
						case TabOrientation.RightTop:
						case TabOrientation.RightBottom:
							Color swapColor = sepColor1;
							sepColor1 = sepColor2;
							sepColor2 = swapColor;
							reverse = true;
							break;
					}

					rect.Inflate( 1, 1 );

					// The brush rectangle is one pixel larger on each side than the element, so
					// the line endpoints never sit exactly on the gradient's edge colors.
					LinearGradientBrush lgb = new LinearGradientBrush( rect, sepColor1, sepColor2, gradientMode );

					try
					{
						Blend blend = new Blend( 3 );
						if ( !reverse )
						{
							// This branch, for the other direction, keeps the start color up to
							// 75% of the way along and then fades to the end color. reverse is set
							// to true above, so this branch is never taken here.
							blend.Positions = new float[] { 0f, pastMiddlePercent, 1f };
							blend.Factors = new float[] { 0f, 0f, 1f };
						}
						else
						{
							// Here the start color holds only up to 25% of the way along, then the
							// end color is reached and held to the far end. For example, on a 40
							// pixel tall line the blend reaches sepColor2 about 10 pixels in.
							blend.Positions = new float[] { 0f, 1f - pastMiddlePercent, 1f };
							blend.Factors = new float[] { 0f, 1f, 1f };
						}

						lgb.Blend = blend;

						Pen pen = new Pen( lgb );

						try
						{
							drawParams.Graphics.DrawLine( pen, lineStart, lineEnd );
						}
						finally
						{
							pen.Dispose( );
						}
					} 
					finally
					{
						lgb.Dispose( );
					}

					break;
				}
			}
		}
		#endregion // DrawTabSeparator

		#region GetCloseButtonAlignmentResolved

		// Resolves the alignment of the close button on a tab item.
		//
		internal TabCloseButtonAlignment GetCloseButtonAlignmentResolved( ITabItem tab )
		{
			TabCloseButtonAlignment alignment = this.GetCloseButtonAlignment( tab );
					
			if ( alignment == TabCloseButtonAlignment.Default )
			{
				return TabCloseButtonAlignment.AfterContent;
			}

			return alignment;
		}

		#endregion // GetCloseButtonAlignmentResolved

		#region GetCloseButtonTabOrientation

		// Determines the orientation of the close button on a tab item.
		//
		internal TabOrientation GetCloseButtonTabOrientation( ITabItem tab )
		{
			TextOrientation textOrien = this.TextOrientationResolved;
			TabCloseButtonAlignment align = this.GetCloseButtonAlignmentResolved( tab );

			switch ( textOrien )
			{
				case TextOrientation.Horizontal:
					return align == TabCloseButtonAlignment.BeforeContent 
						? TabOrientation.TopRight : TabOrientation.TopLeft;

				case TextOrientation.Vertical:
					return align == TabCloseButtonAlignment.BeforeContent 
						? TabOrientation.LeftBottom : TabOrientation.LeftTop;

				case TextOrientation.Horizontal180:
					return align == TabCloseButtonAlignment.BeforeContent 
						? TabOrientation.TopLeft : TabOrientation.TopRight;

				case TextOrientation.Vertical270:
					return align == TabCloseButtonAlignment.BeforeContent 
						? TabOrientation.LeftTop : TabOrientation.LeftBottom;
			}

			return TabOrientation.TopLeft;
		}

		#endregion // GetCloseButtonTabOrientation

		#region GetCloseButtonVisibilityResolved

		// Resolves the visibility of the close button on a tab item.
		//
		internal TabCloseButtonVisibility 
			GetCloseButtonVisibilityResolved( ITabItem tab )
		{
			TabCloseButtonVisibility vis = this.GetCloseButtonVisibility( tab );

			// Default resolves to Always, just as Default alignment resolves to AfterContent.
			if ( (int)TabCloseButtonVisibility.Default == vis )
				return TabCloseButtonVisibility.Always;
			return vis;
		}

		#endregion // GetCloseButtonVisibilityResolved

		#region GetFirstTabOnNextRow

		/// <summary>
		/// This returns the first visible tab on the row after the given tab's row, or null in
		/// single-row layouts. Wrapping follows ScrollRowWrap.
		/// </summary>
		internal ITabItem GetFirstTabOnNextRow( ITabItem firstTabOnRow )
		{
			int tabRowCount = this.TabRowCount;
			if ( tabRowCount < 2 )
				return null;

			int nextRowNumber = this.GetTabItemRowNumber( firstTabOnRow ) + 1;
			int startIndex = firstTabOnRow.Index + 1;
			// Wrapping back to row 1 restarts the scan at index 0. Without wrapping, going past
			// the last row finds nothing and returns null.
			if ( nextRowNumber > this.TabRowCount && MultiRowSelectionStyle.ScrollRowWrap == this.MultiRowSelectionStyleResolved )
			{
				nextRowNumber = 1;
				startIndex = 0;
			}

			IList tabs = this.TabProvider.Tabs;
            int count = tabs.Count;

			for ( int i = startIndex; i < count; i++ )
			{
				ITabItem tab = tabs[i] as ITabItem;
                if (tab != null
                    && tab.Visible
                    && this.GetTabItemRowNumber(tab) == nextRowNumber)
                    return tab;
			}

			return null;
		}

		#endregion // GetFirstTabOnNextRow

		#region GetFirstTabOnPreviousRow

		internal ITabItem GetFirstTabOnPreviousRow( ITabItem firstTabOnRow )
		{
			int tabRowCount = this.TabRowCount;
			if ( tabRowCount < 2 )
				return null;

			int prevRowNumber = this.GetTabItemRowNumber( firstTabOnRow ) - 1;
			int startIndex = firstTabOnRow.Index - 1;

			IList tabs = this.TabProvider.Tabs;
            int count = tabs.Count;
			if ( prevRowNumber <= 0 && MultiRowSelectionStyle.ScrollRowWrap == this.MultiRowSelectionStyleResolved )
			{
                // On wrap, the scan restarts from the end of the list and looks for the first
                // matching tab on the last row.
                Debug.Assert(prevRowNumber == 0, "How can it ever be negative?");
				prevRowNumber = this.TabRowCount;
				startIndex = count - 1;
			}

			for ( int i = startIndex; i >= 0; i-- )
			{
				ITabItem tab = tabs[i] as ITabItem;

				// Scanning backward, the first match is the last tab on the previous row, so the
				// first visible tab of that row is returned instead.
				if ( tab != null && tab.Visible && this.GetTabItemRowNumber( tab ) == prevRowNumber )
					return this.GetFirstVisibleTabOnRow( prevRowNumber );
			}

			return null;
		}

		#endregion // GetFirstTabOnPreviousRow

		#region IsVerticalTab

		/// <summary>
		/// Returns true if the orientiation is one of the vertical values.
		/// </summary>
		protected internal bool IsVerticalTab 
		{
			get
			{
				switch (this.TabOrientationResolved)
				{
					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						return true;
				}

				return false;
			}
		}
		#endregion IsVerticalTab

		#endregion // Internal Methods
	}
}
