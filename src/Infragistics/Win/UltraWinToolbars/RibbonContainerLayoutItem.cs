/*
 * Holds ribbon layout items in a grid-bag layout manager, positions them inside a rectangle and,
 * during element layout, creates or reuses a UI element for each child that falls inside the clip
 * rectangle. LayoutContainer saves the target rectangle, parent element, old-element list and clip
 * rectangle in fields, then runs the manager with this object as the ILayoutContainer, so
 * PositionItem records each child's LastPosition, builds its element and recurses into nested
 * containers. CalculateItemPositions instead uses the stateless PositionLayoutContainer singleton,
 * which only records LastPosition values. The keyboard navigation helpers walk the item tree and
 * compare those LastPosition rectangles, so they depend on an earlier layout pass. Item lists are
 * rebuilt lazily: InvalidateLayoutItems sets a dirty flag, and the next LayoutManager access runs
 * InitializeLayoutItems once.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.Layout;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// A layout item that is itself a layout container, so instances nest: child items may be
    /// tools, separators, groups, button groups or further containers.
    /// </summary>
    internal class RibbonContainerLayoutItem : RibbonLayoutItemBase, ILayoutContainer
    {
        /// <summary>
        /// Starts true, so the first access to LayoutManager calls InitializeLayoutItems before any
        /// layout or size query.
        /// </summary>
        private bool areItemsDirty = true;
        private GridBagLayoutManager layoutManager;
        /// <summary>
        /// This field and the three below it are set only by LayoutContainer and read by GetBounds
        /// and PositionItem while that call runs; between calls they keep the last values.
        /// </summary>
        private Rectangle layoutRect;
        private UIElement layoutElement;
        private ArrayList layoutOldElements;
        private System.Drawing.Rectangle layoutClipRect;
        private Orientation layoutOrientation;
        /// <summary>
        /// -1 is the reset value that ResetReduceLargeToolsLastStartIndex restores across the whole
        /// subtree; nothing else in this class reads it.
        /// </summary>
        private int reduceLargeToolsLastStartIndex = -1;

        /// <summary>
        /// CreateLayoutManager is virtual and is called here, so an override runs before a derived
        /// constructor's body and cannot rely on fields that body sets.
        /// </summary>
        internal RibbonContainerLayoutItem(Orientation layoutOrientation)
        {
            this.layoutManager = this.CreateLayoutManager();
            this.layoutOrientation = layoutOrientation;
        }

        internal bool AreLayoutItemsDirty
        {
            get { return this.areItemsDirty; }
        }

        /// <summary>
        /// An effectively unbounded rectangle, used only as the available area when MinimumSize and
        /// PreferredSize are computed; derived types may override it.
        /// </summary>
        protected virtual System.Drawing.Rectangle Bounds
        {
            get { return new System.Drawing.Rectangle(0, 0, int.MaxValue, int.MaxValue); }
        }

        /// <summary>
        /// Goes through LayoutManager, so pending item initialization runs before the widths are
        /// read.
        /// </summary>
        protected internal int[] ColumnWidths
        {
            get { return this.LayoutManager.ColumnWidths; }
        }

        /// <summary>
        /// Reads the field directly, so unlike LayoutManager it never triggers VerifyLayoutItems
        /// and can return a stale list while the items are dirty.
        /// </summary>
        protected internal LayoutItemsCollection Items
        {
            get { return this.layoutManager.LayoutItems; }
        }

        /// <summary>
        /// Recreates the manager if it is null, then verifies the items on every access, so
        /// anything going through this getter sees an up-to-date item list.
        /// </summary>
        private GridBagLayoutManager LayoutManager
        {
            get
            {
                if (this.layoutManager == null)
                {
                    this.layoutManager = this.CreateLayoutManager();
                }
                this.VerifyLayoutItems();
                return this.layoutManager;
            }
        }

        internal Orientation LayoutOrientation
        {
            get { return this.layoutOrientation; }
        }

        internal int ReduceLargeToolsLastStartIndex
        {
            get { return this.reduceLargeToolsLastStartIndex; }
            set { this.reduceLargeToolsLastStartIndex = value; }
        }

        /// <summary>
        /// Each child is added with its own Constraint, which places it in the grid-bag layout; the
        /// call does nothing when there is no manager.
        /// </summary>
        protected internal void Add(RibbonLayoutItemBase layoutItem)
        {
            if (this.layoutManager != null)
            {
                this.layoutManager.LayoutItems.Add(layoutItem, layoutItem.Constraint);
            }
        }

        /// <summary>
        /// Flattens the tree into a map from each tool to its layout item, recursing into nested
        /// containers and clearing each tool item's SizeAdjustment along the way. Hashtable.Add
        /// throws on a duplicate key, so the same tool appearing twice, or already present in the
        /// map, raises an ArgumentException.
        /// </summary>
        internal virtual void AddLayoutItems(Hashtable layoutItems)
        {
            LayoutItemsCollection items = this.Items;
            int index = 0;
            int count = items.Count;
            while (index < count)
            {
                ILayoutItem item = items[index];
                if (item is RibbonToolLayoutItem)
                {
                    RibbonToolLayoutItem toolItem = (RibbonToolLayoutItem) item;
                    toolItem.SizeAdjustment = Size.Empty;
                    layoutItems.Add(toolItem.Tool, item);
                }
                else if (item is RibbonContainerLayoutItem)
                {
                    ((RibbonContainerLayoutItem) item).AddLayoutItems(layoutItems);
                }
                index++;
            }
        }

        /// <summary>
        /// Computes positions only, without building elements; the bounds come from this
        /// container's own LastPosition, which must be set before the call.
        /// </summary>
        internal void CalculateItemPositions()
        {
            this.LayoutManager.LayoutContainer(PositionLayoutContainer.Instance, this);
        }

        protected internal void Clear()
        {
            if (this.layoutManager != null)
            {
                this.layoutManager.LayoutItems.Clear();
            }
        }

        /// <summary>
        /// Both expand flags make the grid stretch its rows and columns to fill the whole bounds
        /// rather than keep their preferred sizes.
        /// </summary>
        protected virtual GridBagLayoutManager CreateLayoutManager()
        {
            GridBagLayoutManager manager = new GridBagLayoutManager();
            manager.ExpandToFitWidth = true;
            manager.ExpandToFitHeight = true;
            return manager;
        }

        internal RibbonToolLayoutItem FindClosestToolLayoutItem(RibbonToolLayoutItem startingItem, RibbonLayoutItemDirection direction, bool requireSelectable, bool wrap)
        {
            return (RibbonToolLayoutItem) this.FindClosestLayoutItem(startingItem, typeof(RibbonToolLayoutItem), direction, requireSelectable, wrap);
        }

        internal RibbonToolLayoutItem FindClosestToolLayoutItem(RibbonToolLayoutItem itemToExclude, System.Drawing.Rectangle startingRect, RibbonLayoutItemDirection direction, bool requireSelectable)
        {
            return (RibbonToolLayoutItem) this.FindClosestLayoutItem(itemToExclude, typeof(RibbonToolLayoutItem), startingRect, direction, requireSelectable);
        }

        /// <summary>
        /// With no starting item, the search starts from a one-pixel strip just outside the
        /// container's edge opposite the direction of travel. For example, with LastPosition
        /// (10,20,100,50) and Below, the strip is (10,19,100,1), so every visible item whose Bottom
        /// exceeds 20 and that overlaps x 10..109 qualifies. With wrap and no hit from a starting
        /// item, the strip keeps the item's extent along the cross axis but moves to the
        /// container's far edge, and the search runs once more.
        /// </summary>
        internal RibbonLayoutItemBase FindClosestLayoutItem(RibbonLayoutItemBase startingItem, Type requiredLayoutItemType, RibbonLayoutItemDirection direction, bool requireSelectable, bool wrap)
        {
            System.Drawing.Rectangle searchRect;
            if (startingItem != null)
            {
                searchRect = startingItem.LastPosition;
            }
            else
            {
                switch (direction)
                {
                    case RibbonLayoutItemDirection.Below:
                    {
                        System.Drawing.Rectangle lastPosition = this.LastPosition;
                        searchRect = new System.Drawing.Rectangle(lastPosition.Left, lastPosition.Top - 1, lastPosition.Width, 1);
                        break;
                    }
                    case RibbonLayoutItemDirection.Left:
                    {
                        System.Drawing.Rectangle lastPosition = this.LastPosition;
                        searchRect = new System.Drawing.Rectangle(lastPosition.Right, lastPosition.Top, 1, lastPosition.Height);
                        break;
                    }
                    case RibbonLayoutItemDirection.Right:
                    {
                        System.Drawing.Rectangle lastPosition = this.LastPosition;
                        searchRect = new System.Drawing.Rectangle(lastPosition.Left - 1, lastPosition.Top, 1, lastPosition.Height);
                        break;
                    }
                    case RibbonLayoutItemDirection.Above:
                    default:
                    {
                        System.Drawing.Rectangle lastPosition = this.LastPosition;
                        searchRect = new System.Drawing.Rectangle(lastPosition.Left, lastPosition.Bottom, lastPosition.Width, 1);
                        break;
                    }
                }
            }
            RibbonLayoutItemBase item = this.FindClosestLayoutItem(startingItem, requiredLayoutItemType, searchRect, direction, requireSelectable);
            if ((startingItem != null) && (item == null) && wrap)
            {
                switch (direction)
                {
                    case RibbonLayoutItemDirection.Below:
                    {
                        System.Drawing.Rectangle lastPosition = this.LastPosition;
                        searchRect.Y = lastPosition.Top - 1;
                        searchRect.Height = 1;
                        break;
                    }
                    case RibbonLayoutItemDirection.Left:
                    {
                        System.Drawing.Rectangle lastPosition = this.LastPosition;
                        searchRect.X = lastPosition.Right;
                        searchRect.Width = 1;
                        break;
                    }
                    case RibbonLayoutItemDirection.Right:
                    {
                        System.Drawing.Rectangle lastPosition = this.LastPosition;
                        // Wrap example: moving Right from an item at x 80 in a container whose
                        // Left is 10, the strip becomes x 9, width 1, keeping the item's Y and
                        // Height, so the leftmost item in that band is found next.
                        searchRect.X = lastPosition.Left - 1;
                        searchRect.Width = 1;
                        break;
                    }
                    case RibbonLayoutItemDirection.Above:
                    default:
                    {
                        System.Drawing.Rectangle lastPosition = this.LastPosition;
                        searchRect.Y = lastPosition.Bottom;
                        searchRect.Height = 1;
                        break;
                    }
                }
                item = this.FindClosestLayoutItem(startingItem, requiredLayoutItemType, searchRect, direction, requireSelectable);
            }
            return item;
        }

        /// <summary>
        /// Scans the direct items and recurses into nested containers that do not match the
        /// required type. A candidate must match the type, be visible, be enabled and activatable
        /// when requireSelectable is set, lie beyond startingRect in the direction of travel, and
        /// overlap it on the cross axis. When requiredLayoutItemType is null every item matches, so
        /// containers are returned themselves and never searched inside. Returns null when nothing
        /// qualifies.
        /// </summary>
        internal RibbonLayoutItemBase FindClosestLayoutItem(RibbonLayoutItemBase itemToExclude, Type requiredLayoutItemType, System.Drawing.Rectangle startingRect, RibbonLayoutItemDirection direction, bool requireSelectable)
        {
            RibbonLayoutItemBase closest = null;
            int index = 0;
            int count = this.Items.Count;
            while (index < count)
            {
                RibbonLayoutItemBase candidate = this.Items[index] as RibbonLayoutItemBase;
                if (candidate != null)
                {
                    if (candidate == itemToExclude)
                    {
                        candidate = null;
                    }
                    else if ((requiredLayoutItemType == null) || requiredLayoutItemType.IsAssignableFrom(candidate.GetType()))
                    {
                        bool include = true;
                        if (requireSelectable)
                        {
                            RibbonToolLayoutItem toolItem = candidate as RibbonToolLayoutItem;
                            if (toolItem != null)
                            {
                                // Only tool items are tested for selectability; other matching
                                // items pass this check unchanged.
                                include = toolItem.Tool.EnabledResolved ? toolItem.Tool.CanActivate : false;
                            }
                        }
                        if (include && !candidate.IsVisible)
                        {
                            include = false;
                        }
                        if (include)
                        {
                            System.Drawing.Rectangle rect = candidate.LastPosition;
                            switch (direction)
                            {
                                case RibbonLayoutItemDirection.Above:
                                    // Above keeps items whose top is higher than the strip and
                                    // that overlap it horizontally; the other three cases mirror
                                    // this on their own edges and axes.
                                    include = (rect.Top < startingRect.Top) ? RectangleIntersectsWith(rect, startingRect, Orientation.Horizontal) : false;
                                    break;

                                case RibbonLayoutItemDirection.Below:
                                    include = (rect.Bottom > startingRect.Bottom) ? RectangleIntersectsWith(rect, startingRect, Orientation.Horizontal) : false;
                                    break;

                                case RibbonLayoutItemDirection.Left:
                                    include = (rect.Left < startingRect.Left) ? RectangleIntersectsWith(rect, startingRect, Orientation.Vertical) : false;
                                    break;

                                case RibbonLayoutItemDirection.Right:
                                    include = (rect.Right > startingRect.Right) ? RectangleIntersectsWith(rect, startingRect, Orientation.Vertical) : false;
                                    break;
                            }
                        }
                        if (!include)
                        {
                            candidate = null;
                        }
                    }
                    else if (candidate is RibbonContainerLayoutItem)
                    {
                        candidate = ((RibbonContainerLayoutItem) candidate).FindClosestLayoutItem(itemToExclude, requiredLayoutItemType, startingRect, direction, requireSelectable);
                    }
                    else
                    {
                        candidate = null;
                    }
                }
                if (candidate != null)
                {
                    if (closest == null)
                    {
                        closest = candidate;
                    }
                    else
                    {
                        System.Drawing.Rectangle closestRect = closest.LastPosition;
                        System.Drawing.Rectangle candidateRect = candidate.LastPosition;
                        bool replace = false;
                        bool compareHorizontally = false;
                        bool compareVertically = false;
                        // The nearest candidate wins: for Above the larger Bottom, for Below the
                        // smaller Top, for Left the larger Left and for Right the smaller Left. An
                        // equal edge sets the matching compare flag so the tie is settled by
                        // distance to the strip's center below.
                        switch (direction)
                        {
                            case RibbonLayoutItemDirection.Above:
                                if (closestRect.Bottom >= candidateRect.Bottom)
                                {
                                    if (closestRect.Bottom != candidateRect.Bottom)
                                    {
                                        break;
                                    }
                                    compareHorizontally = true;
                                    break;
                                }
                                replace = true;
                                break;

                            case RibbonLayoutItemDirection.Below:
                                if (closestRect.Top <= candidateRect.Top)
                                {
                                    if (closestRect.Top != candidateRect.Top)
                                    {
                                        break;
                                    }
                                    compareHorizontally = true;
                                    break;
                                }
                                replace = true;
                                break;

                            case RibbonLayoutItemDirection.Left:
                                if (closestRect.Left >= candidateRect.Left)
                                {
                                    if (closestRect.Left != candidateRect.Left)
                                    {
                                        break;
                                    }
                                    compareVertically = true;
                                    break;
                                }
                                replace = true;
                                break;

                            case RibbonLayoutItemDirection.Right:
                                if (closestRect.Left <= candidateRect.Left)
                                {
                                    if (closestRect.Left != candidateRect.Left)
                                    {
                                        break;
                                    }
                                    compareVertically = true;
                                    break;
                                }
                                replace = true;
                                break;
                        }
                        if (!replace)
                        {
                            if (compareHorizontally)
                            {
                                // Tie-break example: a strip at Left 40 with Width 20 gives
                                // centerX 50; a candidate spanning x 60..79 scores min(10, 29) =
                                // 10 and the current closest spanning 0..29 scores min(50, 21) =
                                // 21, so the candidate replaces it. On equal scores the earlier
                                // item stays.
                                int centerX = startingRect.Left + (startingRect.Width / 2);
                                int candidateDistance = Math.Min(Math.Abs(candidateRect.Left - centerX), Math.Abs((candidateRect.Right - 1) - centerX));
                                int closestDistance = Math.Min(Math.Abs(closestRect.Left - centerX), Math.Abs((closestRect.Right - 1) - centerX));
                                replace = candidateDistance < closestDistance;
                            }
                            else if (compareVertically)
                            {
                                int centerY = startingRect.Top + (startingRect.Height / 2);
                                int candidateDistance = Math.Min(Math.Abs(candidateRect.Top - centerY), Math.Abs((candidateRect.Bottom - 1) - centerY));
                                int closestDistance = Math.Min(Math.Abs(closestRect.Top - centerY), Math.Abs((closestRect.Bottom - 1) - centerY));
                                replace = candidateDistance < closestDistance;
                            }
                        }
                        if (replace)
                        {
                            closest = candidate;
                        }
                    }
                }
                index++;
            }
            return closest;
        }

        internal RibbonToolLayoutItem FindToolLayoutItem(ToolBase tool)
        {
            return this.FindToolLayoutItem(tool, null);
        }

        /// <summary>
        /// Depth-first search by reference equality on the tool. When parentQueue is given, each
        /// container on the path enqueues itself as the match returns upward, so the innermost
        /// container comes first and this container last. Every item must derive from
        /// RibbonLayoutItemBase, since the direct cast throws otherwise.
        /// </summary>
        internal RibbonToolLayoutItem FindToolLayoutItem(ToolBase tool, Queue parentQueue)
        {
            int index = 0;
            int count = this.Items.Count;
            while (index < count)
            {
                RibbonLayoutItemBase layoutItem = (RibbonLayoutItemBase) this.Items[index];
                RibbonToolLayoutItem toolItem = (layoutItem is RibbonContainerLayoutItem) ? ((RibbonContainerLayoutItem) layoutItem).FindToolLayoutItem(tool, parentQueue) : (layoutItem as RibbonToolLayoutItem);
                if ((toolItem != null) && (tool == toolItem.Tool))
                {
                    if (parentQueue != null)
                    {
                        parentQueue.Enqueue(this);
                    }
                    return toolItem;
                }
                index++;
            }
            return null;
        }

        /// <summary>
        /// Hook for the area children are positioned into during CalculateItemPositions; the base
        /// version returns the rectangle unchanged, and derived types may inset it.
        /// </summary>
        internal virtual System.Drawing.Rectangle GetContentRect(System.Drawing.Rectangle rect)
        {
            return rect;
        }

        internal RibbonToolLayoutItem GetNextToolLayoutItem(RibbonToolLayoutItem startingItem, bool requireSelectable, bool requireVisible)
        {
            return this.GetToolLayoutItemHelper(ref startingItem, requireSelectable, requireVisible, true);
        }

        internal RibbonToolLayoutItem GetPrevToolLayoutItem(RibbonToolLayoutItem startingItem, bool requireSelectable, bool requireVisible)
        {
            return this.GetToolLayoutItemHelper(ref startingItem, requireSelectable, requireVisible, false);
        }

        /// <summary>
        /// Walks the tree in order, or in reverse when forward is false. startingItem is passed by
        /// reference so the container that meets it clears it for every level, and the first
        /// qualifying tool after that point is returned even if it lives in another nested
        /// container. A null startingItem returns the first qualifying tool. If startingItem is
        /// never met, or nothing qualifies after it, the result is null; there is no wrap-around.
        /// </summary>
        private RibbonToolLayoutItem GetToolLayoutItemHelper(ref RibbonToolLayoutItem startingItem, bool requireSelectable, bool requireVisible, bool forward)
        {
            LayoutItemsCollection items = this.Items;
            int index = forward ? 0 : (items.Count - 1);
            int end = forward ? items.Count : -1;
            int step = forward ? 1 : -1;
            while (index != end)
            {
                ILayoutItem layoutItem = items[index];
                RibbonToolLayoutItem toolItem = layoutItem as RibbonToolLayoutItem;
                // The index is advanced before any continue below, so skipping an item can never
                // repeat it.
                index += step;
                if (layoutItem is RibbonContainerLayoutItem)
                {
                    // A nested container returns null when nothing after the start qualifies
                    // inside it; in that case the outer loop goes on, now with startingItem
                    // possibly cleared by that nested call.
                    toolItem = ((RibbonContainerLayoutItem) layoutItem).GetToolLayoutItemHelper(ref startingItem, requireSelectable, requireVisible, forward);
                }
                if (toolItem != null)
                {
                    if (toolItem == startingItem)
                    {
                        startingItem = null;
                        continue;
                    }
                    if ((startingItem == null) && (!requireVisible || toolItem.IsVisible))
                    {
                        if (requireSelectable)
                        {
                            if (!toolItem.Tool.EnabledResolved)
                            {
                                continue;
                            }
                            if (!toolItem.Tool.CanActivate)
                            {
                                continue;
                            }
                        }
                        return toolItem;
                    }
                }
            }
            return null;
        }

        public void InvalidateLayoutItems()
        {
            this.InvalidateLayoutItems(true);
        }

        /// <summary>
        /// Marks the items dirty so the next LayoutManager access rebuilds them, and invalidates
        /// only this container's layout; the index reset, when requested, covers the whole subtree.
        /// </summary>
        public void InvalidateLayoutItems(bool resetReduceLargeToolsLastStartIndex)
        {
            this.areItemsDirty = true;
            this.InvalidateLayout();
            if (resetReduceLargeToolsLastStartIndex)
            {
                this.ResetReduceLargeToolsLastStartIndex();
            }
        }

        public void InvalidateLayout()
        {
            this.InvalidateLayout(false);
        }

        /// <summary>
        /// Without recursive, nested containers keep their cached layouts.
        /// </summary>
        public void InvalidateLayout(bool recursive)
        {
            if (this.layoutManager != null)
            {
                this.layoutManager.InvalidateLayout();
            }
            if (recursive)
            {
                int index = 0;
                int count = this.Items.Count;
                while (index < count)
                {
                    RibbonContainerLayoutItem container = this.Items[index] as RibbonContainerLayoutItem;
                    if (container != null)
                    {
                        container.InvalidateLayout(true);
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// Rebuild hook for derived types; the base version adds nothing, so a plain container
        /// keeps only the items added through Add.
        /// </summary>
        protected virtual void InitializeLayoutItems()
        {
        }

        /// <summary>
        /// The four fields must be stored before the layout call, because the manager calls back
        /// into GetBounds and PositionItem, which read them. The clip rectangle captured here
        /// decides which children get UI elements.
        /// </summary>
        internal virtual void LayoutContainer(System.Drawing.Rectangle layoutRect, UIElement layoutElement, ArrayList oldElements)
        {
            this.layoutRect = layoutRect;
            this.layoutElement = layoutElement;
            this.layoutOldElements = oldElements;
            this.layoutClipRect = layoutElement.ClipRect;
            this.LayoutManager.LayoutContainer(this, null);
        }

        /// <summary>
        /// Copying the other rectangle's Y (or X) removes that axis from the test, so only overlap
        /// along the named axis counts. For example, (0,100,10,10) and (5,0,10,1) tested
        /// horizontally intersect because x 0..9 and 5..14 overlap. Both sizes on the removed axis
        /// must still be positive, or the result is false.
        /// </summary>
        internal static bool RectangleIntersectsWith(System.Drawing.Rectangle rect1, System.Drawing.Rectangle rect2, Orientation orientation)
        {
            if (orientation == Orientation.Horizontal)
            {
                rect1.Y = rect2.Y;
            }
            else
            {
                rect1.X = rect2.X;
            }
            return rect1.IntersectsWith(rect2);
        }

        internal void ResetReduceLargeToolsLastStartIndex()
        {
            this.reduceLargeToolsLastStartIndex = -1;
            foreach (ILayoutItem item in this.Items)
            {
                RibbonContainerLayoutItem container = item as RibbonContainerLayoutItem;
                if (container != null)
                {
                    container.ResetReduceLargeToolsLastStartIndex();
                }
            }
        }

        /// <summary>
        /// The flag is cleared before InitializeLayoutItems runs, so an override that reads
        /// LayoutManager does not start the rebuild again.
        /// </summary>
        internal void VerifyLayoutItems()
        {
            if (this.areItemsDirty)
            {
                this.areItemsDirty = false;
                this.InitializeLayoutItems();
            }
        }

        /// <summary>
        /// Both sizes go through LayoutManager, so dirty items are rebuilt before measuring against
        /// Bounds.
        /// </summary>
        protected internal override Size MinimumSize
        {
            get { return LayoutContainerCalcSize.CalcMinimumSize(this.LayoutManager, this.Bounds); }
        }

        protected internal override Size PreferredSize
        {
            get { return LayoutContainerCalcSize.CalcPreferredSize(this.LayoutManager, this.Bounds); }
        }

        /// <summary>
        /// Forwards the reset to each child, so nested containers pass it down through the whole
        /// tree.
        /// </summary>
        protected internal override void ResetCachedSizes()
        {
            int index = 0;
            int count = this.Items.Count;
            while (index < count)
            {
                RibbonLayoutItemBase layoutItem = this.Items[index] as RibbonLayoutItemBase;
                if (layoutItem != null)
                {
                    layoutItem.ResetCachedSizes();
                }
                index++;
            }
        }

        /// <summary>
        /// Ignores the context and returns the rectangle saved by the most recent LayoutContainer
        /// call.
        /// </summary>
        System.Drawing.Rectangle ILayoutContainer.GetBounds(object containerContext)
        {
            return this.layoutRect;
        }

        void ILayoutContainer.PositionItem(ILayoutItem item, System.Drawing.Rectangle rect, object containerContext)
        {
            // In a button group made only of buttons, every item except the last is widened by one
            // pixel, so each button overlaps its right neighbor by one pixel.
            if ((this is ButtonGroupLayoutItem) && (((ButtonGroupLayoutItem) this).HasOnlyButtons && !ReferenceEquals(item, this.Items[this.Items.Count - 1])))
            {
                rect.Width++;
            }
            // LastPosition is recorded before the clip test, so items scrolled out of view still
            // have positions for the navigation helpers.
            if (item is RibbonLayoutItemBase)
            {
                ((RibbonLayoutItemBase) item).LastPosition = rect;
            }
            // Only children inside the clip rectangle get elements; children outside it get none,
            // and only group items among them are notified.
            if (this.layoutClipRect.IntersectsWith(rect))
            {
                if (item is RibbonToolLayoutItem)
                {
                    RibbonToolLayoutItem toolItem = (RibbonToolLayoutItem) item;
                    ToolBase tool = toolItem.Tool;
                    // An element of the matching type for this tool is taken from the old list
                    // when one exists and handed to the tool for reuse. A null result from the
                    // tool adds nothing.
                    UIElement toolElement = RibbonGroupUIElement.ExtractExistingElement(this.layoutOldElements, tool.GetRibbonToolUIElementType(), tool);
                    toolElement = tool.GetRibbonToolUIElement(this.layoutElement, toolElement, tool.DrawAsActive, tool.IsPressed);
                    if (toolElement != null)
                    {
                        toolElement.Enabled = tool.EnabledResolved;
                        toolElement.Rect = rect;
                        this.layoutElement.ChildElements.Add(toolElement);
                    }
                }
                else if (item is RibbonToolSeparatorLayoutItem)
                {
                    UIElement separatorElement = RibbonGroupUIElement.ExtractExistingElement(this.layoutOldElements, typeof(RibbonToolSeparatorUIElement), null) ?? new RibbonToolSeparatorUIElement(this.layoutElement);
                    separatorElement.Rect = rect;
                    this.layoutElement.ChildElements.Add(separatorElement);
                }
                else if (item is RibbonGroupLayoutItem)
                {
                    UIElement parent = this.layoutElement;
                    RibbonGroupLayoutItem groupItem = (RibbonGroupLayoutItem) item;
                    RibbonGroup group = groupItem.Group;
                    // A collapsed group is shown as a group button element, and an expanded one as
                    // a full group element; each is reused from the old list when possible.
                    UIElement groupElement = groupItem.IsCollapsed ? (RibbonGroupUIElement.ExtractExistingElement(this.layoutOldElements, typeof(RibbonGroupButtonUIElement), group) ?? new RibbonGroupButtonUIElement(parent, group)) : (RibbonGroupUIElement.ExtractExistingElement(this.layoutOldElements, typeof(RibbonGroupUIElement), group) ?? new RibbonGroupUIElement(parent, group));
                    groupElement.Rect = rect;
                    parent.ChildElements.Add(groupElement);
                }
                else if (item is RibbonTabPageLayoutItem)
                {
                }
                else if (item is ButtonGroupLayoutItem)
                {
                    ButtonGroupLayoutItem buttonGroupItem = (ButtonGroupLayoutItem) item;
                    RibbonButtonGroupUIElement buttonGroupElement = RibbonGroupUIElement.ExtractExistingElement(this.layoutOldElements, typeof(RibbonButtonGroupUIElement), buttonGroupItem.ButtonGroup) as RibbonButtonGroupUIElement;
                    if (buttonGroupElement == null)
                    {
                        buttonGroupElement = new RibbonButtonGroupUIElement(this.layoutElement, buttonGroupItem);
                    }
                    else
                    {
                        buttonGroupElement.Initialize(buttonGroupItem);
                    }
                    buttonGroupElement.Rect = rect;
                    this.layoutElement.ChildElements.Add(buttonGroupElement);
                }
                else if (item is RibbonContainerLayoutItem)
                {
                    ((RibbonContainerLayoutItem) item).LayoutContainer(rect, this.layoutElement, this.layoutOldElements);
                }
                else if (item is NewRibbonGroupLayoutItem)
                {
                    // The branches are tested in order, so an item matching an earlier type never
                    // reaches this one.
                    Infragistics.Win.UltraWinToolbars.Design.NewRibbonGroupButtonUIElement newGroupButton = RibbonGroupUIElement.ExtractExistingElement(this.layoutOldElements, typeof(Infragistics.Win.UltraWinToolbars.Design.NewRibbonGroupButtonUIElement), null) as Infragistics.Win.UltraWinToolbars.Design.NewRibbonGroupButtonUIElement;
                    if (newGroupButton == null)
                    {
                        newGroupButton = new Infragistics.Win.UltraWinToolbars.Design.NewRibbonGroupButtonUIElement(this.layoutElement, ((NewRibbonGroupLayoutItem) item).Tab);
                    }
                    else
                    {
                        newGroupButton.Initialize(((NewRibbonGroupLayoutItem) item).Tab);
                    }
                    newGroupButton.ImageAndTextElement.Text = Infragistics.Shared.SR.GetString("AddRibbonGroupButtonCaption");
                    newGroupButton.Style = UIElementButtonStyle.WindowsXPCommandButton;
                    newGroupButton.ImageAndTextElement.UseTextPlacement = false;
                    newGroupButton.ImageAndTextElement.TextHAlign = HAlign.Center;
                    newGroupButton.ImageAndTextElement.TextVAlign = VAlign.Middle;
                    newGroupButton.ImageAndTextElement.ImageHAlign = HAlign.Left;
                    newGroupButton.ImageAndTextElement.ImageVAlign = VAlign.Middle;
                    // Ors the mouse-over flag into the button state, keeping any flags already
                    // set.
                    newGroupButton.ButtonState |= UIElementButtonState.MouseOver;
                    newGroupButton.ImageAndTextElement.MultiLine = true;
                    newGroupButton.ImageAndTextElement.WrapText = true;
                    newGroupButton.Rect = rect;
                    this.layoutElement.ChildElements.Add(newGroupButton);
                }
            }
            else
            {
                RibbonGroupLayoutItem groupItem = item as RibbonGroupLayoutItem;
                if (groupItem != null)
                {
                    groupItem.OnLayoutItemOutOfView();
                }
            }
        }

        /// <summary>
        /// Stateless singleton used by CalculateItemPositions; the container being laid out travels
        /// as the context object, so one instance serves every container.
        /// </summary>
        private class PositionLayoutContainer : ILayoutContainer
        {
            private static RibbonContainerLayoutItem.PositionLayoutContainer instance = new RibbonContainerLayoutItem.PositionLayoutContainer();

            private PositionLayoutContainer()
            {
            }

            internal static ILayoutContainer Instance
            {
                get { return instance; }
            }

            System.Drawing.Rectangle ILayoutContainer.GetBounds(object containerContext)
            {
                RibbonContainerLayoutItem container = containerContext as RibbonContainerLayoutItem;
                // The context must be a RibbonContainerLayoutItem whose LastPosition is already
                // set, either by its parent in this pass or before CalculateItemPositions for the
                // root.
                return container.GetContentRect(container.LastPosition);
            }

            void ILayoutContainer.PositionItem(ILayoutItem item, System.Drawing.Rectangle rect, object containerContext)
            {
                RibbonLayoutItemBase layoutItem = item as RibbonLayoutItemBase;
                if (layoutItem != null)
                {
                    layoutItem.LastPosition = rect;
                }
                // Group items are skipped here, so their inner item positions are not updated by
                // this pass.
                if ((layoutItem is RibbonContainerLayoutItem) && !(layoutItem is RibbonGroupLayoutItem))
                {
                    ((RibbonContainerLayoutItem) layoutItem).LayoutManager.LayoutContainer(this, layoutItem);
                }
            }
        }
    }
}
