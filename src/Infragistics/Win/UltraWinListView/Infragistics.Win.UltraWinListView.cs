/*
 * Supplies arrow-key, home/end and page navigation for one list view item, plus two helpers: a
 * badge settings resolver and a serializable base collection for items. ItemNavigator reads the
 * owning control's current view style, alignment, item size and viewable area on every call and
 * works out how many items make one logical row. It then steps through visible indexes by one or
 * by that row size to find enabled neighbours. When a step crosses into another group,
 * VerifyTargetItem redirects it to the same column in the nearest enabled group. Location,
 * GroupFromPoint and ItemFromPoint map between visible indexes and pixel positions in a layout
 * where groups stack vertically, and paging uses them when groups are shown. The collection base
 * writes a count, one entry per item and a tag, and on deserialization re-attaches item change
 * handlers.
 */
using System;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.ComponentModel;
using System.Collections;
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Security.Permissions;
using Infragistics.Win.Serialization;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.Notifications;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.AppStyling;
namespace Infragistics.Win.UltraWinListView
{
	#region ItemNavigator class

	/// <summary>
	/// Bound to one item and the control that owns it; nothing is cached, so every property
	/// recomputes from the control's layout at the moment it is read and reflects the current view.
	/// </summary>
	internal class ItemNavigator
	{
		#region Private members
		private UltraListViewItem item;
		private UltraListView listView;
		#endregion Private members

		#region Constructor

		/// <summary>
		/// The item must not be null, because its Control is read before any check; an item with no
		/// owning control makes the constructor throw ArgumentNullException.
		/// </summary>
		internal ItemNavigator(UltraListViewItem item)
		{
			this.item = item;
			this.listView = item.Control;

			if (listView == null)
			{
				throw new ArgumentNullException("CellNavigator instance created with null UltraListView - no can do");
			}
		}

		#endregion // Constructor

		#region Private Properties


		/// <summary>
		/// Items laid along the flow direction before wrapping. Details and List stay at 1 unless
		/// IsMultiColumnList is set, in which case it is how many list item heights fit vertically.
		/// Iconic views divide the viewable width by the item width when aligned left to right,
		/// otherwise the height by the item height; e.g. width 500 and item width 120 give 4. The
		/// result is clamped to at least 1 so callers can divide and take modulo by it.
		/// </summary>
		private int ItemsPerLogicalRow
		{
			get
			{
				UltraListViewStyle style = listView.View;
				Size viewableArea = listView.Metrics.ItemViewableAreaSize;

				int retValue = 1;

				if (style == UltraListViewStyle.Details || style == UltraListViewStyle.List)
				{
					if (listView.ItemSettingsResolved.IsMultiColumnList)
					{
						int itemHeight = listView.ItemMetrics.ItemHeightList;
						retValue = viewableArea.Height / itemHeight;
					}
				}
				else
				{
					bool horizontalFlow = this.ItemsPositionedFromLeftToRight;

					var itemSize = listView.ItemSettingsResolved.GetItemSizeIconic( false );
					int itemSideSize = horizontalFlow ? itemSize.Width : itemSize.Height;
					int availableSpace = horizontalFlow ? viewableArea.Width : viewableArea.Height;

					// Integer division drops a partially visible item, so only whole items count
					// toward a row.
					retValue = availableSpace / itemSideSize;
				}

				return Math.Max( retValue, 1 );
			}
		}

		/// <summary>
		/// True for LeftToRight alignment, where logical rows run horizontally and a horizontal
		/// move steps one index; otherwise items fill columns top to bottom and a horizontal move
		/// spans ItemsPerLogicalRow indexes.
		/// </summary>
		private bool ItemsPositionedFromLeftToRight
		{
			get
			{
				return listView.ItemSettingsResolved.Alignment == ItemAlignment.LeftToRight;
			}
		}




		#endregion Private Properties

		#region Public Properties

		#region ItemToTheLeft

		/// <summary>
		/// Null in Details view and in single-column List view, where there is no horizontal
		/// neighbour.
		/// </summary>
		public UltraListViewItem ItemToTheLeft
		{
			get
			{
				return GetItemToRightOrLeft( NavigationDirection.Left );
			}
		}

		#endregion // ItemToTheLeft

		#region ItemToTheRight

		public UltraListViewItem ItemToTheRight
		{
			get
			{
				return GetItemToRightOrLeft( NavigationDirection.Right );
			}
		}

		#endregion // ItemToTheRight

		#region ItemAbove

		/// <summary>
		/// Resolves the vertical neighbour through GetItemAboveOrBelow, which picks the step size
		/// from the flow direction.
		/// </summary>
		public UltraListViewItem ItemAbove
		{
			get
			{
				return GetItemAboveOrBelow( NavigationDirection.Above );
			}
		}

		#endregion // ItemAbove

		#region ItemBelow

		public UltraListViewItem ItemBelow
		{
			get
			{
				return GetItemAboveOrBelow( NavigationDirection.Below );

			}
		}

		#endregion // ItemBelow

		#region FirstItem

		/// <summary>
		/// Scans the control-wide VisibleItems from index 0 and returns the first item the resolved
		/// settings report as enabled; null when the collection is empty or every item is disabled.
		/// </summary>
		public UltraListViewItem FirstItem
		{
			get
			{
				VisibleItemsCollection items = listView.VisibleItems;
				int itemsCount = items.Count;
				ItemSettingsResolved settings = listView.ItemSettingsResolved;
				for ( int i = 0; i < itemsCount; i++ )
				{
					UltraListViewItem currentItem = items[ i ];
					if ( settings.IsEnabled( currentItem ) )
					{
						return currentItem;
					}
				}

				return null;
			}
		}

		#endregion // FirstItem

		#region LastItem

		/// <summary>
		/// Mirror of FirstItem, scanning from the last visible index down to 0.
		/// </summary>
		public UltraListViewItem LastItem
		{
			get
			{
				VisibleItemsCollection items = listView.VisibleItems;
				int itemsCount = items.Count;
				ItemSettingsResolved settings = listView.ItemSettingsResolved;
				for ( int i = itemsCount - 1; i >= 0; i-- )
				{
					UltraListViewItem currentItem = items[ i ];
					if ( settings.IsEnabled( currentItem ) )
					{
						return currentItem;
					}
				}

				return null;
			}
		}

		#endregion // LastItem

		#region Location

		/// <summary>
		/// Top-left of the item in a coordinate space where groups are stacked from zero. When
		/// groups are shown, the index is the item's position inside its group, and the top offset
		/// is the height of the earlier groups plus this group's header. Details and single-column
		/// List place items in one column at Y = item height × index.
		/// </summary>
		public Point Location
		{
			get
			{
				// The (-1, -1) start is overwritten in every branch below; it is never returned as
				// is.
				Point point = new Point( -1, -1 );
				UltraListViewStyle style = listView.View;
				bool bShowGroupsResolved = listView.ShowGroupsResolved;
				int top;

				int groupOffset = bShowGroupsResolved ? this.HeightOfPreceedingGroups : 0;

				top = groupOffset + ( bShowGroupsResolved ? listView.GroupMetrics.GetGroupHeaderHeight( this.item.Group ) : 0 );

				Size containerSize = listView.Metrics.ItemContainerSize;
				int numPerRow = this.ItemsPerLogicalRow;
				bool positionedFromLeftToRight = this.ItemsPositionedFromLeftToRight;
				bool isListView = listView.IsViewIconic;
				var visibleItems = bShowGroupsResolved ? item.Group.VisibleItems : listView.VisibleItems;
				int visibleIndex = bShowGroupsResolved ? item.VisibleIndexInGroup : item.VisibleIndex;

				Size itemSize = listView.ItemSettingsResolved.ItemSize;

				if ( style == UltraListViewStyle.Details
					|| style == UltraListViewStyle.List && !listView.ViewSettingsList.MultiColumn
					)
				{

					point.X = 0;
					point.Y = itemSize.Height * visibleIndex;
				}
				else if ( positionedFromLeftToRight )
				{
					// Row-major grid: with 3 per row, index 7 is row 2, column 1, giving (item
					// width, 2 × item height) before the group offset is added.
					int numRows = visibleIndex / numPerRow;
					int itemsInLastRow = visibleIndex % numPerRow;
					point.Y = numRows * itemSize.Height;
					point.X = itemsInLastRow * itemSize.Width;

				}
				else
				{
					// Column-major grid: with 3 per column, index 7 is column 2, row 1. Columns in
					// List view are ColumnWidthList wide, while other views use the item width.
					int numColumns = visibleIndex / numPerRow;
					int itemsInColumn = visibleIndex % numPerRow;

					int itemWidth = listView.View != UltraListViewStyle.List ? itemSize.Width : listView.ItemSettingsResolved.ColumnWidthList;

					point.X = itemWidth * numColumns;
					point.Y = itemsInColumn * itemSize.Height;
				}

				point.Y += top;



				return point;
			}
		}




		#endregion // Location


		#region HeightOfPreceedingGroups

		/// <summary>
		/// Sums GetGroupHeight of the visible groups that come before the item's group, stopping
		/// when that group is reached. If the group is not among the visible groups, every visible
		/// group is summed. The result is 0 when groups are not shown.
		/// </summary>
		private int HeightOfPreceedingGroups
		{
			get
			{

				bool bShowGroup = this.listView.ShowGroupsResolved;
				int totalHeight = 0;
				if ( bShowGroup )
				{
					VisibleGroupsCollection groups = this.listView.VisibleGroups;
					int count = groups.Count;
					for ( int i = 0; i < count; i++ )
					{
						UltraListViewGroup group = groups[ i ];
						if ( this.item.Group == group )
							break;

						totalHeight += this.listView.GroupMetrics.GetGroupHeight( group );
					}
				}

				return totalHeight;
			}
		}

		#endregion // HeightOfPreceedingGroups


		#region LogicalRowsPerPage

		/// <summary>
		/// Logical rows that fit on one screen. For iconic or multi-column List views, rows stack
		/// vertically under left-to-right alignment, so the viewable height is divided by the item
		/// height; otherwise columns act as rows and the width is divided. The result is at least
		/// 1, so paging always moves.
		/// </summary>
		private int LogicalRowsPerPage
		{
			get
			{


				Size viewableArea = listView.Metrics.ItemViewableAreaSize;
				Size itemSize = listView.ItemSettingsResolved.ItemSize;

				bool positionedFromLeftToRight = this.ItemsPositionedFromLeftToRight;
				bool isListView = listView.IsViewIconic;
				bool isMulticolumnListView = listView.ItemSettingsResolved.IsMultiColumnList;


				int numPerPage = 0;
				if ( isListView || isMulticolumnListView )
				{
					numPerPage = positionedFromLeftToRight ? viewableArea.Height / itemSize.Height : viewableArea.Width / itemSize.Width;
				}
				else
				{
					numPerPage = viewableArea.Height / itemSize.Height;
				}

				return Math.Max( numPerPage, 1 );
			}
		}


		#endregion // LogicalRowsPerPage

		#region LogicalColumn

		/// <summary>
		/// Position of the item within its logical row, as index modulo ItemsPerLogicalRow, using
		/// the in-group index when groups are shown. It is -1 when the item has no visible index.
		/// </summary>
		private int LogicalColumn
		{
			get
			{
				if ( item.VisibleIndex < 0 ) return -1;

				bool shouldShowGroup = listView.ShowGroupsResolved;
				int numPerRow = this.ItemsPerLogicalRow;
				int indexResolved = shouldShowGroup ? item.VisibleIndexInGroup : item.VisibleIndex;
				int logicalColumn = indexResolved % numPerRow;

				return logicalColumn;
			}
		}


		#endregion // LogicalColumn



		#region FirstItemInSameIconRow

		/// <summary>
		/// Earliest enabled item before this one in its logical row, or the item itself when there
		/// is none. Details and single-column List rows hold one item, so the item is returned
		/// directly.
		/// </summary>
		public UltraListViewItem FirstItemInSameIconRow
		{
			get
			{
				if ( listView.View == UltraListViewStyle.Details
					|| listView.View == UltraListViewStyle.List && !listView.ViewSettingsList.MultiColumn
					)
				{
					return this.item;
				}


				ItemSettingsResolved settings = listView.ItemSettingsResolved;
				bool horizontalFlow = ItemsPositionedFromLeftToRight;
				bool shouldShowGroup = listView.ShowGroupsResolved;
				VisibleItemsCollection items = shouldShowGroup ? this.item.Group.VisibleItems : listView.VisibleItems;
				int numRows = horizontalFlow ? ItemsPerLogicalRow : listView.VisibleItems.Count / ItemsPerLogicalRow;
				int indexResolved = shouldShowGroup ? this.item.VisibleIndexInGroup : this.item.VisibleIndex;
				// Left to right, numRows holds the items per row, so the start is the row's first
				// index; e.g. index 7 with 3 per row gives 7 / 3 × 3 = 6. In column flow the start
				// is index % ItemsPerLogicalRow, the same position in the first column, and the
				// scan then walks forward one index at a time.
				int itemsInLastEmptyRow = horizontalFlow ? indexResolved / numRows : indexResolved % ItemsPerLogicalRow;
				int rowsToMove = horizontalFlow ? itemsInLastEmptyRow * numRows : itemsInLastEmptyRow;
				int searchStartIndex = rowsToMove;
				searchStartIndex = Math.Max( searchStartIndex, 0 );
				for ( int i = searchStartIndex; i < indexResolved; i++ )
				{
					UltraListViewItem currentItem = items[ i ];
					if ( settings.IsEnabled( currentItem ) )
					{
						return currentItem;
					}
				}

				return this.item;
			}
		}

		#endregion // FirstItemInSameIconRow

		#region LastItemInSameIconRow

		/// <summary>
		/// Farthest enabled item after this one in its logical row, scanning backward toward the
		/// item; the item itself is returned when none is found or the view has one item per row.
		/// </summary>
		public UltraListViewItem LastItemInSameIconRow
		{
			get
			{
				if ( listView.View == UltraListViewStyle.Details
					|| listView.View == UltraListViewStyle.List && !listView.ViewSettingsList.MultiColumn
					)
				{
					return this.item;
				}

				ItemSettingsResolved settings = listView.ItemSettingsResolved;
				bool horizontalFlow = ItemsPositionedFromLeftToRight;
				bool shouldShowGroup = listView.ShowGroupsResolved;
				VisibleItemsCollection items = shouldShowGroup ? this.item.Group.VisibleItems : listView.VisibleItems;
				int numRows = horizontalFlow ? ItemsPerLogicalRow : listView.VisibleItems.Count / ItemsPerLogicalRow;
				int indexResolved = shouldShowGroup ? this.item.VisibleIndexInGroup : this.item.VisibleIndex;
				int emptyItems = horizontalFlow ? indexResolved % ItemsPerLogicalRow : indexResolved / ItemsPerLogicalRow;
				// Left to right this is the row's last index: index 7 with 3 per row gives 7 + (3
				// - 1) - 1 = 8. In column flow it jumps ahead by whole columns: with 10 items, 3
				// per column and index 1, numRows is 3, the column is 0 and the start is 1 + 3 × 3
				// = 10.
				int searchStartIndex = horizontalFlow ? ( indexResolved + ( numRows - emptyItems ) - 1 ) : indexResolved + ( numRows - emptyItems ) * ItemsPerLogicalRow;
				if ( !horizontalFlow && searchStartIndex > items.Count - 1 )
				{
					// Past the end, the start moves back one column, so 10 becomes 7 in that
					// example; the clamp below then keeps it within the collection.
					searchStartIndex = searchStartIndex - ItemsPerLogicalRow;
				}
				searchStartIndex = Math.Min( searchStartIndex, items.Count - 1 );
				for ( int i = searchStartIndex; i > indexResolved; i-- )
				{
					UltraListViewItem currentItem = items[ i ];
					if ( settings.IsEnabled( currentItem ) )
					{
						return currentItem;
					}
				}

				return this.item;
			}
		}

		#endregion // LastItemInSameIconRow

		#region GetNextOrPreviousEnabledItem

		/// <summary>
		/// Returns the item itself when it is enabled. Otherwise it walks the control-wide
		/// VisibleItems one index at a time from the item's VisibleIndex: backward for Above and
		/// Left, forward for every other direction. It stops at the first enabled item or at the
		/// edge of the collection.
		/// </summary>
		public UltraListViewItem GetNextOrPreviousEnabledItem( UltraListViewItem item, NavigationDirection direction )
		{
			// When switching between Tiles view and Detils view sometimes the item is null.
			// In that case, return null.
			if ( item == null )
			{
				return null;
			}

			ItemSettingsResolved settings = listView.ItemSettingsResolved;

			if ( settings.IsEnabled( item ) )
			{
				return item;
			}

			VisibleItemsCollection items = listView.VisibleItems;

			bool searchBackwards = ( direction == NavigationDirection.Above || direction == NavigationDirection.Left );
			// The boundary index that ends the walk: 0 when going backward, Count - 1 when going
			// forward.
			int searchStart = searchBackwards ? 0 : items.Count - 1;
			int searchStep = searchBackwards ? -1 : 1;
			int indexToCheck = item.VisibleIndex;

			UltraListViewItem result = null;
			// The step comes before the bounds test, so the disabled starting item is never the
			// one returned by the loop.
			do
			{
				indexToCheck += searchStep;

				if ( ( searchBackwards && indexToCheck < searchStart ) || ( !searchBackwards && indexToCheck > searchStart ) )
				{
					break;
				}

				result = items[ indexToCheck ];
			}
			while ( !settings.IsEnabled( result ) );

			return result;
		}

		#endregion // GetNextOrPreviousEnabledItem

		#endregion // Public Properties

		#region Private Methods

		#region GetItemToRightOrLeft

		/// <summary>
		/// Null in Details view and single-column List view. With left-to-right alignment it steps
		/// one index along the row. In column flow it steps a whole column, ItemsPerLogicalRow
		/// indexes, to reach the same row position next door; e.g. with 4 per column, index 5
		/// moving right tries 9, then 13. Disabled items are skipped at the same stride until the
		/// index leaves VisibleItems.
		/// </summary>
		private UltraListViewItem GetItemToRightOrLeft( NavigationDirection direction )
		{
			UltraListViewStyle style = listView.View;
			Size viewableArea = listView.Metrics.ItemViewableAreaSize;


			UltraListViewItem result = null;

			if ( style == UltraListViewStyle.Details
				|| style == UltraListViewStyle.List && !listView.ViewSettingsList.MultiColumn
				)
				return null;
			bool horizontalFlow = ItemsPositionedFromLeftToRight;
			ItemSettingsResolved settings = listView.ItemSettingsResolved;
			VisibleItemsCollection items = listView.VisibleItems;
			int phase = 0;
			int numPerRow = ItemsPerLogicalRow;
			int searchEdge = direction == NavigationDirection.Left ? 0 : items.Count - 1;


			if ( horizontalFlow == true )
			{
				phase = direction == NavigationDirection.Left ? -1 : 1;
			}
			else
			{
				phase = direction == NavigationDirection.Left ? numPerRow * -1 : numPerRow;
			}

			int curVisibleIndex = item.VisibleIndex + phase;
			while ( curVisibleIndex >= 0 && curVisibleIndex < items.Count )
			{
				UltraListViewItem newItem = items[ curVisibleIndex ];

				if ( newItem != item && settings.IsEnabled( newItem ) )
				{
					result = newItem;
					break;

				}
				curVisibleIndex = curVisibleIndex + phase;
			}

			// Only column flow can jump a whole column's worth of indexes into a different group,
			// so only that case is checked against group boundaries.
			if ( horizontalFlow == false )
				VerifyTargetItem( ref result, direction );

			return result;
		}

		#endregion // GetItemToRightOrLeft

		#region GetItemAboveOrBelow

		/// <summary>
		/// Steps one index in column flow and in Details or single-column List. Under left-to-right
		/// alignment in other views it steps one row of ItemsPerLogicalRow indexes; e.g. with 3 per
		/// row, index 7 moving up tries 4, then 1. Disabled items are skipped at the same stride.
		/// </summary>
		private UltraListViewItem GetItemAboveOrBelow( NavigationDirection direction )
		{
			UltraListViewStyle style = listView.View;
			Size viewableArea = listView.Metrics.ItemViewableAreaSize;


			UltraListViewItem result = null;
			bool horizontalFlow = ItemsPositionedFromLeftToRight;
			ItemSettingsResolved settings = listView.ItemSettingsResolved;
			VisibleItemsCollection items = listView.VisibleItems;
			int phase = 0;
			int numPerRow = ItemsPerLogicalRow;
			int searchEdge = direction == NavigationDirection.Left ? 0 : items.Count - 1;

			if ( !horizontalFlow
				|| style == UltraListViewStyle.Details
				|| style == UltraListViewStyle.List && !listView.ViewSettingsList.MultiColumn
				)
			{
				phase = direction == NavigationDirection.Above ? -1 : 1;
			}
			else
			{
				phase = direction == NavigationDirection.Above ? numPerRow * -1 : numPerRow;
			}

			int curVisibleIndex = item.VisibleIndex + phase;
			while ( curVisibleIndex >= 0 && curVisibleIndex < items.Count )
			{
				UltraListViewItem newItem = items[ curVisibleIndex ];

				if ( newItem != item && settings.IsEnabled( newItem ) )
				{
					result = newItem;
					break;

				}

				curVisibleIndex = curVisibleIndex + phase;
			}

			// A row-sized jump can land in another group, so the target is then checked against
			// group boundaries.
			if ( horizontalFlow == true )
				VerifyTargetItem( ref result, direction );

			return result;
		}

		#endregion // GetItemAboveOrBelow

		#region VerifyTargetItem

		/// <summary>
		/// Leaves the target alone when it is null, when groups are not shown, or when it is in the
		/// current item's group. Otherwise it replaces the target with the nearest enabled item in
		/// an adjacent enabled group that has the same column position (VisibleIndexInGroup %
		/// ItemsPerLogicalRow) as the current item. With 4 per row and in-group index 6 (column 2),
		/// moving down picks the next group's index 2, and moving up picks, for example, index 10
		/// of a 12-item previous group.
		/// </summary>
		private void VerifyTargetItem( ref UltraListViewItem targetItem, NavigationDirection direction )
		{
			if ( targetItem == null)
				return;
			if ( !listView.ShowGroupsResolved || this.item.Group == targetItem.Group )
				return;

			ItemSettingsResolved settings = listView.ItemSettingsResolved;
			UltraListViewGroup group = targetItem.Group;
			int numPerRow = ItemsPerLogicalRow;
			int normalizedVisibleIndex = item.VisibleIndexInGroup % numPerRow;

			VisibleGroupsCollection groups = listView.VisibleGroups;

			int indexOfCurrentGroup = groups.IndexOf( this.item.Group );

			// Cleared before the search, so a direction the switch does not handle, or a failed
			// search, leaves the target null.
			targetItem = null;

			switch ( direction )
			{
				case NavigationDirection.Below:
				case NavigationDirection.Right:
					{
						// Groups after the current one are tried in VisibleGroups order, nearest
						// first; a group whose EnabledResolved is false is skipped entirely.
						int groupStart = indexOfCurrentGroup + 1;
						for ( int i = groupStart; i < groups.Count; i++ )
						{
							UltraListViewGroup gr = groups[ i ];
							if ( gr.EnabledResolved )
							{
								VisibleItemsCollection items = gr.VisibleItems;
								int numItems = items.Count;
								for ( int j = 0; j < numItems; j++ )
								{
									UltraListViewItem currentItem = items[ j ];
									int normailzedIndex = currentItem.VisibleIndexInGroup % numPerRow;
									if ( normailzedIndex == normalizedVisibleIndex && settings.IsEnabled( currentItem ) )
									{
										targetItem = currentItem;
										return;
									}
								}
							}
						}
						return;
					}

				case NavigationDirection.Above:
				case NavigationDirection.Left:
					{
						// traverse from the position of the current item back to the group header of the current group
						// then traverse to the nearest group above looking for an item that has the same visible index
						// in group as the current item.
						//
						int groupStart = indexOfCurrentGroup - 1;

						for ( int i = groupStart; i >= 0; i-- )
						{
							UltraListViewGroup gr = groups[ i ];
							if ( gr.EnabledResolved )
							{
								VisibleItemsCollection items = gr.VisibleItems;
								int numItems = items.Count;
								// Each earlier group is scanned from its last item backward, so
								// the match found is in the row closest to the current group.
								for ( int j = numItems - 1; j >= 0; j-- )
								{
									UltraListViewItem currentItem = items[ j ];
									int normailzedIndex = currentItem.VisibleIndexInGroup % numPerRow;
									if ( normailzedIndex == normalizedVisibleIndex && settings.IsEnabled( currentItem ) )
									{
										targetItem = currentItem;
										return;
									}
								}
							}

						}
						return;
					}
			}
		}

		#endregion // VerifyTargetItem

		#region GetItemOnNextOrPreviousPage

		/// <summary>
		/// Pages backward for Above and forward for any other direction. Without groups, it moves
		/// VisibleIndex by rows per page × items per row; e.g. 5 × 4 = 20, so index 3 paging
		/// forward targets 23. The target is clamped into the visible range and then resolved to an
		/// enabled item in the same direction.
		/// </summary>
		public UltraListViewItem GetItemOnNextOrPreviousPage( NavigationDirection direction )
		{
			ItemSettingsResolved settings = listView.ItemSettingsResolved;
			bool shouldShowGroup = listView.ShowGroupsResolved;
			int numPerRow = ItemsPerLogicalRow;
			int numRowsPerPage = LogicalRowsPerPage;
			int numberPerPage = numRowsPerPage * numPerRow;
			int numPhase = direction == NavigationDirection.Above ? -1 : 1;
			VisibleItemsCollection items = listView.VisibleItems;

			int visibleIndex = 0;
			if ( shouldShowGroup )
			{
				// With groups, index arithmetic cannot span group headers, so the item's pixel
				// location is shifted by one viewable height and hit-tested instead.
				Point itemLocation = this.Location;
				Size viewArea = listView.Metrics.ItemViewableAreaSize;
				Size itemArea = listView.Metrics.ItemContainerSize;

				// shift viewarea
				itemLocation.Y += direction == NavigationDirection.Below ? viewArea.Height : viewArea.Height * -1;


				// Clamped to the item container so the shifted point stays inside the laid-out
				// area.
				itemLocation.Y = Math.Max( itemLocation.Y, 0 );
				itemLocation.X = Math.Max( itemLocation.X, 0 );

				itemLocation.Y = Math.Min( itemLocation.Y, itemArea.Height );
				itemLocation.X = Math.Min( itemLocation.X, itemArea.Width );

				// next page
				UltraListViewItem locNextItem = this.ItemFromPoint( itemLocation );

				// A miss falls back to the first visible item when paging up and the last visible
				// item otherwise.
				visibleIndex = null == locNextItem ? ( direction == NavigationDirection.Above ? 0 : items.Count - 1 ) : locNextItem.VisibleIndex;
			}
			else
			{
				int indexResolved = item.VisibleIndex;
				visibleIndex = indexResolved + ( numberPerPage * numPhase );

			}
			visibleIndex = Math.Max( visibleIndex, 0 );
			visibleIndex = Math.Min( visibleIndex, items.Count - 1 );

			UltraListViewItem searchStartItem = items[ visibleIndex ];
			return GetNextOrPreviousEnabledItem( searchStartItem, direction );
		}

		#endregion // GetItemOnNextOrPreviousPage

		#endregion // Private Methods

		#region Public Methods

		#region GetLogicalItemRowCount

		/// <summary>
		/// Ceiling of the item count divided by items per row; e.g. 10 items at 4 per row give 3,
		/// and no items give 0. A null group counts all of the control's visible items.
		/// </summary>
		public int GetLogicalItemRowCount( UltraListViewGroup group )
		{
			VisibleItemsCollection viewableItems = group == null ? listView.VisibleItems : group.VisibleItems;
			int itemsCount = viewableItems.Count;
			bool isListView = listView.IsViewIconic;
			int numPerRow = ItemsPerLogicalRow;
			int numberOfRows = ( int )Math.Ceiling( itemsCount / ( double )numPerRow );
			return numberOfRows;
		}

		#endregion // GetLogicalItemRowCount

		#region GroupFromPoint

		/// <summary>
		/// Walks the visible groups, adding up their heights, and returns the first group whose
		/// bottom edge is below point.Y, with top set to that group's top edge. The comparison is
		/// strict, so a point on a boundary belongs to the lower group; e.g. with heights 100 and
		/// 150, Y = 120 returns the second group with top = 100. Only Y is considered. The method
		/// returns null with top 0 when groups are hidden or the point lies below every group.
		/// </summary>
		public UltraListViewGroup GroupFromPoint( Point point, out int top )
		{
			top = 0;

			bool shouldShowGroups = listView.ShowGroupsResolved;

			if ( !shouldShowGroups )
				return null;

			VisibleGroupsCollection groups = listView.VisibleGroups;
			int count = groups.Count;
			int totalHeight = 0;
			for ( int i = 0; i < count; i++ )
			{
				UltraListViewGroup group = groups[ i ];
				int height = listView.GroupMetrics.GetGroupHeight( group );
				totalHeight += height;

				if ( totalHeight > point.Y )
				{
					top = totalHeight - height;
					return group;
				}
			}

			return null;
		}

		#endregion // GroupFromPoint

		#region ItemFromPoint

		/// <summary>
		/// Works only when groups are shown, because a group must be found first. Only items in the
		/// same column position as this navigator's item are tested, starting at that column and
		/// stepping one row at a time; a point in another column therefore returns null. The
		/// rectangles assume a left-to-right grid of item-size cells.
		/// </summary>
		public UltraListViewItem ItemFromPoint( Point point )
		{
			bool shouldShowGroups = listView.ShowGroupsResolved;

			int top = 0;

			UltraListViewGroup group = this.GroupFromPoint( point, out top );

			if ( group == null )
				return null;

			ItemSettingsResolved settings = listView.ItemSettingsResolved;

			// adjust point to make the rows start a 0 from the top of the group
			//
			point.Y -= top;


			Size itemSize = settings.ItemSize;
			int numPerRow = ItemsPerLogicalRow;
			UltraListViewItem result = null;
			VisibleItemsCollection items = group.VisibleItems;
			int numItems = items.Count;
			Rectangle itemRect = Rectangle.Empty;
			int startIndex = this.item.VisibleIndexInGroup % numPerRow;
			for ( int i = startIndex; i < numItems; i += numPerRow )
			{
				UltraListViewItem currentItem = items[ i ];
				int itemIndex = currentItem.VisibleIndexInGroup;
				int numRowsDown = itemIndex / numPerRow;
				int xCoord = itemIndex % numPerRow;
				Point itemLocation = new Point( xCoord * itemSize.Width, numRowsDown * itemSize.Height );
				itemRect = new Rectangle( itemLocation, itemSize );
				int currentGroupHeaderHeight = listView.GroupMetrics.GetGroupHeaderHeight( currentItem.Group );

				// If this is the first row expand the rect to include the groupHeader
				// if not then adjust the y ordinate to compensate for the group header
				if ( i < numPerRow )
					itemRect.Height += currentGroupHeaderHeight;
				else
					itemRect.Y += currentGroupHeaderHeight;

				if ( itemRect.Contains( point ) )
				{
					result = currentItem;
					break;
				}
			}

			return result;


		}

		#endregion // ItemFromPoint

		#endregion
	}

	#endregion // ItemNavigator class
}


namespace Infragistics.Win.UltraWinListView
{
	using Infragistics.Win.Notifications;
    /// <summary>
    /// Exposes resolved notification badge settings for a UltraListViewItem.
    /// </summary>
    internal class ItemNotificationBadgeSettingsResolved : NotificationBadgeSettingsResolved
    {
        /// <summary>
        /// The item becomes the settings provider; DefaultPreferredDisplayArea casts Provider back
        /// to UltraListViewItem to reach its control.
        /// </summary>
        internal ItemNotificationBadgeSettingsResolved( UltraListViewItem item )
            : base( item )
        {
        }

        #region DefaultPreferredDisplayArea

        /// <summary>
        /// Specifies the default value of the PreferredDisplayArea property. It is determined by the view style of the UltraListViewItem.
        /// </summary>
        public override DisplayArea DefaultPreferredDisplayArea
        {
            // Thumbnails and Details use the whole area, Icons and Tiles the icon area, and List
            // the text area. The base default applies when the item has no control or the view is
            // none of these.
            get
            {
                UltraListView listView = ( ( UltraListViewItem ) this.Provider ).Control;

                if ( listView != null )
                {
                    switch ( listView.View )
                    {
                        case UltraListViewStyle.Thumbnails:
                        case UltraListViewStyle.Details:
                            return DisplayArea.WholeArea;

                        case UltraListViewStyle.Icons:
                        case UltraListViewStyle.Tiles:
                            return DisplayArea.IconArea;

                        case UltraListViewStyle.List:
                            return DisplayArea.TextArea;
                    }
                }

                return base.DefaultPreferredDisplayArea;
            }
            // Stored through the base; the getter only reaches that value through its base
            // fallback, when no control or an unlisted view is present.
            set
            {
                base.DefaultPreferredDisplayArea = value;
            }
        }

        #endregion // DefaultPreferredDisplayArea
    }
}


namespace Infragistics.Win.UltraWinListView
{
    #region UltraListViewItemsCollectionBase Class

    /// <summary>
    /// Base class for an enumerable collection of items within an <see cref="UltraListView"/> control.
    /// </summary>
    [Serializable()]
	[ListBindable( false )]
    public abstract class UltraListViewItemsCollectionBase : Infragistics.Shared.KeyedSubObjectsCollectionBase, ISerializable, IDeserializationCallback
    {

        #region Private Members

        /// <summary>
        /// Read and written only through IsSortDirty; nothing in this class sets it.
        /// </summary>
        bool isSortDirty;
        /// <summary>
        /// Starts at 5 and is only raised by a deserialized Count, never lowered.
        /// </summary>
        private int initialCapacity = 5;
        #endregion //Private Members

		#region Constructor
		internal UltraListViewItemsCollectionBase() : base() { }
		#endregion Constructor

		#region Constructor (Deserialization)

		/// <summary>
		/// Initializes a new <see cref="UltraListViewItemsCollectionBase"/>
		/// </summary>
		protected UltraListViewItemsCollectionBase( SerializationInfo info, StreamingContext context )
		{
			// Entries are told apart by value type, not by name: any UltraListViewItemBase value
			// is added as an item, while non-item entries are matched by name as the count or the
			// tag.
			SerializationInfoEnumerator siEnum = info.GetEnumerator();
			while ( siEnum.MoveNext() )
			{
				SerializationEntry entry = siEnum.Current;

				if ( entry.Value is UltraListViewItemBase )
				{
					UltraListViewItemBase item = Utils.DeserializeProperty( entry, typeof( UltraListViewItemBase ), null ) as UltraListViewItemBase;

					if ( item != null )
						this.InternalAdd( item );
				}
				else
				{
					if ( entry.Name == "Count" )
					{
						// Math.Max keeps the floor of 5: a stored Count of 3 leaves 5, and 40
						// gives 40.
						this.initialCapacity = Math.Max( this.initialCapacity, ( int )Utils.DeserializeProperty( entry, typeof( int ), this.initialCapacity ) );
					}
					else if ( entry.Name == TagSerializationName )
					{
						this.DeserializeTag( info, TagSerializationName );
					}
				}
			}
		}

		#endregion // Constructor (Deserialization)

		#region ISerializable

		[SecurityPermission( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The count is written first, then each item under its index as a string ("0", "1",
			// ...), then the tag; these are the names the deserializing constructor reads back.
			Utils.SerializeProperty( info, "Count", this.Count );

			for ( int i = 0; i < this.Count; i++ )
			{
				UltraListViewItemBase item = this.GetItem( i ) as UltraListViewItemBase;

				Utils.SerializeProperty( info, i.ToString(), item );
			}

			this.SerializeTag( info );
		}

		#endregion // ISerializable

		#region IsFixedSize

		/// <summary>
		/// Indicates whether the collection has a fixed size.
		/// </summary>
		public bool IsFixedSize
		{
			get { return false; }
		}

		#endregion //IsFixedSize

		#region InitialCapacity

		/// <summary>
		/// Gets the initial capacity of the list.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		protected override int InitialCapacity
		{
			get
			{
				return this.initialCapacity;
			}
		}

		#endregion // InitialCapacity

		#region IsReadOnly

		/// <summary>
		/// Indicates whether the collection is readonly.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override bool IsReadOnly
		{
			get { return false; }
		}

		#endregion //IsReadOnly

		#region IsSortDirty



		internal bool IsSortDirty
		{
			get
			{
				return this.isSortDirty;
			}
			set
			{
				this.isSortDirty = value;
			}
		}


		#endregion //IsSortDirty

		#region "Methods"

		#region Protected Methods

		#region ShouldSerialize

		/// <summary>
		/// Returns true if any properties of the items within the collection are not set to default values.
		/// </summary>
		protected internal virtual bool ShouldSerialize()
		{
			// Any item at all makes the collection worth serializing; when it is empty, only a
			// non-default tag does.
			return ( this.Count > 0 ) ? true : this.ShouldSerializeTag();
		}

		#endregion //ShouldSerialize

		#region UltraListViewItemBaseEnumerator

		/// <summary>
		/// Implements strongly-typed enumeration of <see cref="UltraListViewItemBase"/> objects.
		/// </summary>
		public class UltraListViewItemBaseEnumerator : DisposableObjectEnumeratorBase
		{
			internal UltraListViewItemBaseEnumerator( UltraListViewItemsCollectionBase items ) : base( items )
			{
			}

			/// <summary>
			/// Returns the current item in the collection.
			/// </summary>
			public UltraListViewItemBase Current
			{
				get
				{
					// A direct cast, so an element that is not an UltraListViewItemBase throws
					// InvalidCastException here.
					return ( UltraListViewItemBase )((IEnumerator)this).Current;
				}
			}
		}

		#endregion // UltraListViewItemBaseEnumerator

		#endregion //Protected Methods

		#region Private Methods

		/// <summary>
		/// Keyed lookup through the base collection; the as cast yields null for an entry that is
		/// not an UltraListViewItemBase.
		/// </summary>
		internal UltraListViewItemBase GetItemFromKey( string key )
		{
			return this.GetItem( key ) as UltraListViewItemBase;
		}

		#region InitializeSubItems

		/// <summary>
		/// The foreach casts every element to UltraListViewItem, so this is only valid for
		/// collections that hold list items; an empty list skips enumeration.
		/// </summary>
		internal void InitializeSubItems()
		{
			if ( this.List.Count > 0 )
			{
				foreach ( UltraListViewItem item in this )
				{
					item.InitializeSubItems();
				}
			}
		}
		#endregion // InitializeSubItems



		#endregion //Private Methods

		#endregion //Methods

		#region IDeserializationCallback Implementation

		/// <summary>
		/// Subscribes the collection's SubObjectPropChangeHandler to every stored item, so that
		/// property changes on items restored by the deserializing constructor reach the
		/// collection. The virtual hook runs afterwards, so derived classes see the handlers
		/// already attached.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( object sender )
		{
			for (int i = 0; i < this.List.Count; i++)
			{
				UltraListViewItemBase item = this.List[i] as UltraListViewItemBase;

				// re-hook up to the collection items
				item.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			this.OnDeserialization(sender);
		}

		/// <summary>
		/// Invoked when deserialization has been finished.
		/// </summary>
		/// <remarks>Derived classes can override this to do additional work during deserialization.</remarks>
		protected virtual void OnDeserialization(object sender)
		{
		}

		#endregion //IDeserializationCallback Implementation
	}

	#endregion //UltraListViewItemsCollectionBase Class
}
