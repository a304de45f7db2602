/*
 * Lays out one UltraListViewItemUIElement per visible item, either for the whole list view or for
 * the group element it sits inside. The view style picks the layout: a wrapping grid for the icon
 * views, or stacked rows and columns for List and Details. Old child elements are reused where
 * possible, and layout stops once items fall past the visible bounds. After layout, the visible
 * indexes of the first and last child items are cached. DirtyAssociatedItemElements relies on
 * those cached indexes, so it returns false until PositionChildElements has placed at least one
 * item element.
 */
using Infragistics.Shared;
using Infragistics.Win;
using System;
using System.Collections;
using System.Drawing;

namespace Infragistics.Win.UltraWinListView
{

/// <summary>
/// Container element for item elements; it paints no background of its own and clips its children
/// to its bounds.
/// </summary>
public class UltraListViewItemContainerUIElement : UIElement
{
    public UltraListViewItemContainerUIElement( UIElement parent ) : base( parent ) { }

    /// <summary>
    /// Nearest UltraListViewGroupUIElement ancestor, or null when this container is not nested in a
    /// group element.
    /// </summary>
    private UltraListViewGroupUIElement GroupElement { get { return this.GetAncestor(typeof(UltraListViewGroupUIElement )) as UltraListViewGroupUIElement; } }
	private bool					    HasGroup { get { return null != this.Group; } }
	/// <summary>
	/// Null when there is no group element ancestor; layout then uses the list view's full visible
	/// item list and its scroll position instead of the group's items.
	/// </summary>
	public	UltraListViewGroup		    Group 
	{ 
		get
		{
			UltraListViewGroupUIElement groupElement = this.GetAncestor( typeof( UltraListViewGroupUIElement ) ) as UltraListViewGroupUIElement;

			return groupElement != null ? groupElement.Group : null;
		}
	}

	private UltraListView			listView;
	/// <summary>
	/// Resolved from Control on first use and cached; while Control is not an UltraListView the
	/// lookup is repeated on each access and returns null.
	/// </summary>
	public	UltraListView			ListView  
	{ 
		get
		{	
			if ( this.listView == null )
				this.listView = this.Control as UltraListView;

			return this.listView;
		}
	}

	/// <summary>
	/// Visible index of the first and last child item elements, counted within the group when
	/// groups are shown and across the list otherwise; -1 means no item children were cached.
	/// </summary>
	private int	firstItemVisibleIndex = -1;
	private int	lastItemVisibleIndex = -1;

    #region Base (UIElement) class overrides

    /// <summary>
    /// Items cut by the container's edges are clipped to this element rather than drawn outside it.
    /// </summary>
    protected override bool ClipChildren 
	{
		get { return true; }
	}

    /// <summary>
    /// Exposes the list view's lasso selection manager only while lasso selection is enabled;
    /// otherwise it returns null.
    /// </summary>
    public override Infragistics.Shared.ISelectableItem SelectableItem
    {
        get
        {
            UltraListView listView = this.ListView;

            return (listView != null && listView.LassoSelectEnabled)
                    ? listView.LassoSelectionManager 
                    : null;
        }
    }

	/// <summary>
	/// Left empty, together with DrawBackColor and DrawImageBackground below, so no appearance is
	/// resolved and nothing is painted behind the items.
	/// </summary>
	protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps ) { }

	/// <summary>
	/// The current children are kept in oldElements and the field is cleared, so the layout helpers
	/// can pull reusable elements from the old list while adding to a new one.
	/// </summary>
	protected override void PositionChildElements( )
	{
		UIElementsCollection oldElements = this.ChildElements;
		this.childElementsCollection = null;

		// List, Details and any unrecognized style all use the row and column layout.
		switch ( this.ListView.View )
		{
			case UltraListViewStyle.LargeIcons:
			case UltraListViewStyle.MediumIcons:
			case UltraListViewStyle.SmallIcons:
				this.PositionChildElementsIconic( oldElements );
				break;
			case UltraListViewStyle.List:
			case UltraListViewStyle.Details:
			default:
				this.PositionChildElementsList( oldElements );
				break;
		}

        // Cache the item visibleindex for the first and last child 
        //
        UltraListView listView = this.ListView;
        if (listView != null)
        {
            bool showGroupsResolved = listView.ShowGroupsResolved;

            // If the first or last child is not an item element, the cast yields null and the
            // cached index becomes -1.
            UltraListViewItemUIElement firstItemElement = this.childElementsCollection != null && this.childElementsCollection.Count > 0 ? this.childElementsCollection[0] as UltraListViewItemUIElement : null;
            UltraListViewItemUIElement lastItemElement = this.childElementsCollection != null && this.childElementsCollection.Count > 0 ? this.childElementsCollection[this.childElementsCollection.Count - 1] as UltraListViewItemUIElement : null;

            // For example, with groups shown and children covering in-group indexes 4 through 9,
            // firstItemVisibleIndex becomes 4 and lastItemVisibleIndex becomes 9.
            this.firstItemVisibleIndex = firstItemElement == null ? -1 : (showGroupsResolved == false ? firstItemElement.Item.VisibleIndex : firstItemElement.Item.VisibleIndexInGroup);
            this.lastItemVisibleIndex = lastItemElement == null ? -1 : (showGroupsResolved == false ? lastItemElement.Item.VisibleIndex : lastItemElement.Item.VisibleIndexInGroup);
        }
        else
        {
            this.firstItemVisibleIndex = -1;
            this.lastItemVisibleIndex = -1;
        }

		// The lasso rectangle element is added only after the indexes are cached, so it never
		// counts as the last child item.
		if ( null != listView &&
			listView.HasLassoSelectionRect )
		{
			LassoSelectionManager lsm = listView.GetLassoSelectionManager(this);

			if ( null != lsm )
				this.ChildElements.Add( lsm.GetSelectionRectElement(this) );
		}
	}

    /// <summary>
    /// Each grid cell is itemSize, spacing included, and the element is inset by half the spacing.
    /// For example, with itemSize 80x90 and spacing 10x10, a cell at (0,0) gives an element rect of
    /// (5,5,70,80). TopToBottom fills rows left to right; the other alignment fills columns top to
    /// bottom.
    /// </summary>
    private void PositionChildElementsIconic(UIElementsCollection oldElements)
    {
        var listView = this.ListView;
        var group = this.Group;
        Rectangle rect = this.RectInsideBorders;
        var visibleItems = group == null ? listView.VisibleItems : group.VisibleItems;
        var visibleItemCount = visibleItems.Count;
        var itemSettings = listView.ItemSettingsResolved;
        var itemSize = itemSettings.GetItemSizeIconic(false);
        var spacing = itemSettings.Spacing;
        var itemSizeWithoutSpacing = itemSize - spacing;
        var containerSize = group != null ? listView.GroupMetrics.GetGroupSizeIconic(group, false) : listView.Metrics.GetContainerSizeIconic(visibleItems);
        var itemAlignment = itemSettings.Alignment;

        // A zero width or height leaves nothing to show, so no children are created.
        if (itemSizeWithoutSpacing.Width == 0 || itemSizeWithoutSpacing.Height == 0)
            return;

        Point itemsStartPosition = new Point(rect.Left, rect.Top);
        int firstVisibleItemIndex = 0;

        // Only the ungrouped layout starts from a scrolled position; a group's items are laid out
        // from index 0 at the container's top-left.
        if (group == null)
        {
            Point scrollPosition = listView.ScrollManager.ScrollPosition;
            int offset = itemAlignment == ItemAlignment.TopToBottom ? scrollPosition.Y : scrollPosition.X;

            Int32 firstVisibleItemOffset = 0;
            var firstVisibleItem = listView.Metrics.GetFirstVisibleGroupOrItem(offset, out firstVisibleItemOffset) as UltraListViewItem;

            // The metrics return the first item at the scroll offset and its pixel offset, which
            // shifts the start point along the scrolling axis.
            if (firstVisibleItem != null)
            {
                itemsStartPosition.X += itemAlignment == ItemAlignment.TopToBottom ? 0 : firstVisibleItemOffset;
                itemsStartPosition.Y += itemAlignment == ItemAlignment.TopToBottom ? firstVisibleItemOffset : 0;
                firstVisibleItemIndex = firstVisibleItem.VisibleIndex;
            }
            else
                return;
        }

        Rectangle itemRect = new Rectangle(itemsStartPosition, itemSize);
        for (int i = firstVisibleItemIndex; i < visibleItemCount; i++)
        {
            var visibleItem = visibleItems[i];
            // Reuses an item element left over from the previous layout when one remains,
            // re-initializing it with the new item instead of allocating a new one.
            var itemElement = ExtractExistingElement(oldElements, typeof(UltraListViewItemUIElement), true) as UltraListViewItemUIElement;

            if (itemElement == null)
                itemElement = new UltraListViewItemUIElement(this, visibleItem);
            else
                itemElement.Initialize(visibleItem);

            var elementRect = itemRect;
            elementRect.X += spacing.Width / 2;
            elementRect.Y += spacing.Height / 2;
            elementRect.Size = itemSizeWithoutSpacing;
            itemElement.Rect = elementRect;
            this.ChildElements.Add(itemElement);

            if (itemAlignment == ItemAlignment.TopToBottom)
            {
                // Wraps when the next cell would pass the right edge. For example, with rect.Right
                // 300 and cell width 100, a cell at X 100 ends at 200, and 200+100 is not greater
                // than 300, so the next cell goes at X 200. That cell ends at 300, so the one
                // after it wraps.
                if ((itemRect.Right + itemSize.Width > rect.Right))
                {
                    itemRect.Y += itemSize.Height;
                    itemRect.X = itemsStartPosition.X;
                }
                else
                {
                    itemRect.X += itemSize.Width;
                }

                // Stops once the next row starts below the container.
                if (itemRect.Y > rect.Bottom)
                    break;
            }
            else
            {
                // Column-filling alignment wraps to the next column when the next cell would pass
                // the bottom edge.
                if ((itemRect.Bottom + itemSize.Height > rect.Bottom))
                {
                    itemRect.Y = itemsStartPosition.Y;
                    itemRect.X += itemSize.Width;
                }
                else
                {
                    itemRect.Y += itemSize.Height;
                }

                if (itemRect.X > rect.Right)
                    break;
            }
        }
    }

    /// <summary>
    /// Details and single-column List stack one row per item. A multi-column List fills each column
    /// top to bottom, then moves right by ColumnWidthList.
    /// </summary>
    private void PositionChildElementsList(UIElementsCollection oldElements)
    {
        var listView = this.ListView;
        var group = this.Group;
        Rectangle rect = this.RectInsideBorders;
        // The control's inner rectangle is used to skip rows hidden above the control and to stop
        // once rows pass its bottom.
        Rectangle rectWithoutBorders = this.ControlElement.RectInsideBorders;
        var itemSettings = listView.ItemSettingsResolved;
        var isDetails = listView.View == UltraListViewStyle.Details;
        var isMultiColumnList = itemSettings.IsMultiColumnList;
        var fullRowSelect = itemSettings.FullRowSelect;
        var listMetrics = listView.Metrics;
        var itemMetrics = listView.ItemMetrics;
        var visibleItems = group == null ? listView.VisibleItems : group.VisibleItems;
        var visibleItemCount = visibleItems.Count;
        var containerSize = listView.Metrics.GetContainerSizeList(visibleItems);
        var itemStartLocation = new Point(rect.Left, rect.Top);
        var childSize = new Size(containerSize.Width, itemMetrics.ItemHeightList);

        // With FullRowSelect, rows are widened to at least this element's width.
        if (itemSettings.FullRowSelect)
            childSize.Width = Math.Max(childSize.Width, rect.Width);

        Point scrollPosition = listView.ScrollManager.ScrollPosition;
        Int32 firstVisibleItemIndex = 0;

        if (group == null)
        {
            Int32 firstVisibleItemOffset = 0;
            Int32 offset = isMultiColumnList == false ? scrollPosition.Y : scrollPosition.X;
            var firstVisibleItem = listView.Metrics.GetFirstVisibleGroupOrItem(offset, out firstVisibleItemOffset) as UltraListViewItem;

            if (firstVisibleItem != null)
            {
                firstVisibleItemIndex = firstVisibleItem.VisibleIndex;

                // Details also shifts left by the horizontal scroll position. A multi-column List
                // keeps the container's top-left and only starts at the first visible item's
                // index.
                if (isDetails || isMultiColumnList == false)
                {
                    if (isDetails)
                        itemStartLocation.X -= scrollPosition.X;

                    itemStartLocation.Y += firstVisibleItemOffset;
                }
            }
            else
            {
                return;
            }
        }
        else
        {
            // A group element can extend above the control's top, so whole rows hidden there are
            // skipped. For example, an overflow of 45 with rows 20 high skips 2 rows: layout
            // starts at index 2, moved down 40, and that row is partly hidden.
            var yOverflow = rectWithoutBorders.Top - rect.Top;

            if (yOverflow > 0)
            {
                var visibleItemCountInColumn = yOverflow / childSize.Height;

                firstVisibleItemIndex += visibleItemCountInColumn;
                // Keeps the start index between 0 and the visible item count.
                firstVisibleItemIndex = Math.Min(firstVisibleItemIndex, visibleItemCount);
                firstVisibleItemIndex = Math.Max(firstVisibleItemIndex, 0);

                itemStartLocation.Y += visibleItemCountInColumn * childSize.Height;
            }
        }

        Rectangle itemRect = new Rectangle(itemStartLocation, containerSize);

        if (isMultiColumnList == false)
        {
            var itemSize = childSize;
            // The row pitch stays childSize.Height; only the element's own height is replaced here
            // when FullRowSelect is on.
            if (fullRowSelect)
                itemSize.Height = itemMetrics.GetItemHeightList(false);

            for (int i = firstVisibleItemIndex; i < visibleItemCount; i++)
            {
                var visibleItem = visibleItems[i];
                var itemElement = ExtractExistingElement(oldElements, typeof(UltraListViewItemUIElement), true) as UltraListViewItemUIElement;

                if (itemElement == null)
                    itemElement = new UltraListViewItemUIElement(this, visibleItem);
                else
                    itemElement.Initialize(visibleItem);

                var elementRect = itemRect;
                elementRect.Size = childSize;
                elementRect.Height = itemSize.Height;
                itemElement.Rect = elementRect;
                this.ChildElements.Add(itemElement);
                itemRect.Y += childSize.Height;

                // Ends once the next row starts below the control's visible area.
                if (itemRect.Y > rectWithoutBorders.Bottom)
                    break;
            }
        }
        else
        {
            // childSize is replaced as well, so each new column steps right by ColumnWidthList.
            var itemSize =  childSize = new Size(itemSettings.ColumnWidthList, childSize.Height);

            for (int i = firstVisibleItemIndex; i < visibleItemCount; i++)
            {
                var visibleItem = visibleItems[i];
                var itemElement = ExtractExistingElement(oldElements, typeof(UltraListViewItemUIElement), true) as UltraListViewItemUIElement;

                if (itemElement == null)
                    itemElement = new UltraListViewItemUIElement(this, visibleItem);
                else
                    itemElement.Initialize(visibleItem);

                var elementRect = itemRect;
                elementRect.Size = itemSize;
                itemElement.Rect = elementRect;
                this.ChildElements.Add(itemElement);
                itemRect.Y += itemSize.Height;

                // Starts a new column when the next item would not fit entirely. For example, with
                // rect.Bottom 100 and rows 20 high, Y at 90 gives 110 > 100, so the next item goes
                // to the top of the next column.
                if (itemRect.Y + itemSize.Height > rect.Bottom)
                {
                    itemRect.Y = itemStartLocation.Y;
                    itemRect.X += childSize.Width;
                }

                // Stops once a column would start past the right edge.
                if (itemRect.X > rect.Right)
                    break;
            }
        }
    }   

    protected override void DrawBackColor(ref UIElementDrawParams drawParams) { }

    protected override void DrawImageBackground(ref UIElementDrawParams drawParams) { }

    #endregion Base (UIElement) class overrides

    /// <summary>
    /// Filters the given items to those in this container's group and within the cached index
    /// range, then sorts them. It walks the children from a computed start, dirtying each child
    /// whose item matches and dropping that item from the list. Returns true when at least one
    /// child was dirtied.
    /// </summary>
    internal bool DirtyAssociatedItemElements(UltraListViewItem[] items, bool invalidate)
    {
        if (items == null || items.Length == 0)
			return false;

		UltraListView listView = this.ListView;

		if (listView == null)
			return false;

        // If the cached indexes are invalid this element is out of the group or outside of the view
        if (this.firstItemVisibleIndex == -1 || this.lastItemVisibleIndex == -1)
            return false;

        bool showGroups = listView.ShowGroupsResolved;

        // groupContainer stays null when groups are hidden, and the group checks below are skipped
        // then.
        UltraListViewGroup groupContainer = showGroups == false ? null : this.Group;

        UIElementsCollection childElements	          = this.ChildElements;
        int				     childElementCount        = childElements.Count;

        // keep track of whether or not an item is actually associated with this child element
        bool itemAssociated = false;

        // Need to make our own cloned list - otherwise the list is getting smaller and indices are goofy        
		ArrayList itemList = new ArrayList( items.Length );

        for (int i = 0; i < items.Length; i++)
        {
            UltraListViewItem item = items[i];

            if (item == null)
                continue;

            // If we are showing groups and the item isn't of the same group
            // continue onto the next child.
            if (showGroups)
            {
                UltraListViewGroup group = item.Group;
                if (!object.ReferenceEquals(group, groupContainer))
                    continue;
            }

            // The index kind must match the one cached in PositionChildElements: in-group when
            // groups are shown, overall otherwise.
            int itemVisibleIndex = showGroups == false ? item.VisibleIndex : item.VisibleIndexInGroup;

            if (itemVisibleIndex < this.firstItemVisibleIndex ||
                itemVisibleIndex > this.lastItemVisibleIndex)
                continue;

			itemList.Add( item );
        }

		if ( 0 == itemList.Count )
			return false;

        // Sort the items in order since we can make an assumption that the children are 
        // all in order
		itemList.Sort( new VisibleItemsCollection.SortByVisibleIndexComparer( showGroups ) );

		UltraListViewItem firstSpecifiedItem = (UltraListViewItem)itemList[0];        
        int firstSpecifiedItemVisibleIndex = showGroups == false ? firstSpecifiedItem.VisibleIndex : firstSpecifiedItem.VisibleIndexInGroup;        

        // Start the loop at the difference between the first
        // of these items' visible index and the first visible
        // child's
        int startLoop = Math.Max(firstSpecifiedItemVisibleIndex - this.firstItemVisibleIndex, 0);

        // For example, if the first cached index is 10 and the first requested item has index 13,
        // the search begins at child 3; Max keeps the start at 0 or above.
        for (int i = startLoop; i < childElementCount; i++)
        {
            UltraListViewItemUIElement childElement = childElements[i] as UltraListViewItemUIElement;
            UltraListViewItem childElementItem = null != childElement ? childElement.Item : null;

            if ( null == childElementItem)
                continue;

            for ( int j = 0; j < itemList.Count; j++ )
            {
                UltraListViewItem item = (UltraListViewItem)itemList[j];

                if ( null != item )
                {
                    // If we are showing groups and the item isn't of the same group
                    // continue onto the next item.
                    if (showGroups)
                    {
                        UltraListViewGroup group = item.Group;
                        if (!object.ReferenceEquals(group, groupContainer))
                            continue;
                    }

                    if ( childElementItem == itemList[ j ] )
                    {

                        itemAssociated	= true;
                        childElement.DirtyChildElements( invalidate );

                    
                        // Removing the match shrinks the list, so the inner loop breaks at once;
                        // when the list empties, the outer loop also ends early.
                        itemList.Remove( item );
                        break;
                    }
                }
            }

            if (itemList.Count == 0)
                break;
         }

        return itemAssociated;
    }


}// end class

} // end namespace
