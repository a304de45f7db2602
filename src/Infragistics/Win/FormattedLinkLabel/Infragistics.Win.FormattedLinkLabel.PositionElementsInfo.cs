using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Mutable layout state shared with nodes through ref parameters. Dispose hands elements that
    /// were not reused back to the container info, so callers are expected to wrap an instance in a
    /// using block or call Dispose.
    /// </summary>
    internal struct PositionElementsInfo : IDisposable
    {
        #region Private Members

        /// <summary>
        /// Null when no container element was given; all element creation and ChildElements updates
        /// go through it.
        /// </summary>
        private ContainerElemInfo containerElemInfo;
        /// <summary>
        /// Source of fonts, measurement helpers, the trimming state and the owner settings; the
        /// constructor rejects null.
        /// </summary>
        private PositionElementsCache cache;
        /// <summary>
        /// Changing this through CurrNode clears cachedLineAlignment, so alignment is resolved
        /// again for each new node.
        /// </summary>
        private NodeBase currNode;

        /// <summary>
        /// LineAlignment.Default here means "not resolved yet"; the LineAlignment property fills it
        /// in lazily.
        /// </summary>
        private LineAlignment cachedLineAlignment;
        /// <summary>
        /// A zero height means no vertical limit (see HasMoreSpace), and a zero width in
        /// CalcSizeOnly mode means no horizontal limit (see GetAvailableHorizArea).
        /// </summary>
        internal Rectangle layoutRect;  // this is the layout rect
        /// <summary>
        /// Grows monotonically through the IncreaseCalcSize helpers to the union of every placed
        /// line and floating object.
        /// </summary>
        internal Rectangle calcSizeRect;
        private bool calcSizeOnly;
        /// <summary>
        /// Floats that have been announced but not yet given a rectangle; they are placed below the
        /// current line on the next wrap.
        /// </summary>
        private List<FloatingObjectInfo> pendingFloatingObjects;
        /// <summary>
        /// Floats that already have a rectangle; GetAvailableHorizArea subtracts them from the
        /// horizontal area of every later line.
        /// </summary>
        private List<FloatingObjectInfo> floatingObjects;
        internal Size percentageSize;
        internal LineInfo currLineInfo;

        /// <summary>
        /// Scroll offsets between the viewport and the container client area; elements outside the
        /// viewport are shifted by these instead of being added as children.
        /// </summary>
        private int viewOffsetX;
        private int viewOffsetY;
        /// <summary>
        /// Empty when the container has no ScrollableAreaUIElement ancestor, and in that case every
        /// element is added as a child.
        /// </summary>
        private Rectangle viewPort;

        #endregion Private Members

        #region Constructor

        public PositionElementsInfo(PositionElementsCache cache, UIElement containerElem)
        {
            // A null cache would fail on the first font lookup, so it is rejected up front.
            if (cache == null)
            {
                throw new ArgumentNullException("cache");
            }

            this.cache = cache;

            this.currNode = null;
            this.cachedLineAlignment = LineAlignment.Default;

            this.layoutRect = Rectangle.Empty;
            this.calcSizeRect = Rectangle.Empty;
            this.percentageSize = Size.Empty;

            this.calcSizeOnly = false;

            // A default LineInfo has zero bounds; InitializeFirstLine gives it real ones.
            this.currLineInfo = new LineInfo();
            this.floatingObjects = null;
            this.pendingFloatingObjects = null;

            // Without a container element, layout still computes sizes but never creates or adds
            // elements.
            this.containerElemInfo = containerElem != null ? new ContainerElemInfo(containerElem) : null;
            this.viewOffsetX = 0;
            this.viewOffsetY = 0;
            this.viewPort = Rectangle.Empty;

            if (containerElem != null)
            {
                // Only a scrollable ancestor enables viewport culling.
                ScrollableAreaUIElement scrollableAreaUIElem = containerElem.GetAncestor(typeof(ScrollableAreaUIElement)) as ScrollableAreaUIElement;
                if (scrollableAreaUIElem != null)
                {
                    this.viewPort = scrollableAreaUIElem.ViewPort;
                    Rectangle containerClientRect = scrollableAreaUIElem.ClientElem.Rect;

                    // For example a viewport X of 10, a scroll delta X of 50 and a client X of 10
                    // give an offset of 50.
                    this.viewOffsetX = (this.viewPort.X + scrollableAreaUIElem.ScrollDelta.X) - containerClientRect.X;
                    this.viewOffsetY = (this.viewPort.Y + scrollableAreaUIElem.ScrollDelta.Y) - containerClientRect.Y;

                    // Moves the viewport by the negated offsets so that it can be tested directly
                    // against element rectangles computed during layout.
                    this.viewPort.Offset(-this.viewOffsetX, -this.viewOffsetY);
                }
            }
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Swaps in a new container and returns the previous one, so a caller can lay out into a
        /// nested container and then restore the old info through the ContainerElemInfo setter.
        /// </summary>
        internal ContainerElemInfo InitContainerElemInfo(UIElement containerElem)
        {
            ContainerElemInfo originalContainerElemInfo = this.containerElemInfo;
            this.containerElemInfo = containerElem != null ? new ContainerElemInfo(containerElem) : null;
            return originalContainerElemInfo;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Created on first access; the Has* properties below check for items without allocating.
        /// </summary>
        internal List<FloatingObjectInfo> FloatingObjects
        {
            get
            {
                if (this.floatingObjects == null)
                    this.floatingObjects = new List<FloatingObjectInfo>();
                return this.floatingObjects;
            }
        }

        internal bool HasFloatingObjects
        {
            get
            {
                return this.floatingObjects != null && this.floatingObjects.Count > 0;
            }
        }

        internal List<FloatingObjectInfo> PendingFloatingObjects
        {
            get
            {
                if (this.pendingFloatingObjects == null)
                    this.pendingFloatingObjects = new List<FloatingObjectInfo>();
                return this.pendingFloatingObjects;
            }
        }

        internal bool HasPendingFloatingObjects
        {
            get
            {
                return this.pendingFloatingObjects != null && this.pendingFloatingObjects.Count > 0;
            }
        }

        /// <summary>
        /// When true, FixupCurrLineElems only grows calcSizeRect and pushes right floats;
        /// alignment, element placement and trimming are skipped.
        /// </summary>
        internal bool CalcSizeOnly
        {
            get { return calcSizeOnly; }
            set { calcSizeOnly = value; }
        }

        /// <summary>
        /// Increase calcSizeRect.Right if necessary.
        /// </summary>
        internal void IncreaseCalcSizeRight(int newRight)
        {
            // Accommodate point or rectangles anchored to the left
            if (this.calcSizeRect.Right < newRight)
                this.calcSizeRect.Width = newRight - this.calcSizeRect.X;
        }

        /// <summary>
        /// Increase calcSizeRect.Bottom if necessary.
        /// </summary>
        internal void IncreaseCalcSizeBottom(int newBottom)
        {
            // Accommodate point or rectangles anchored to the top
            if (this.calcSizeRect.Bottom < newBottom)
                this.calcSizeRect.Height = newBottom - this.calcSizeRect.Y;
        }

        /// <summary>
        /// Rectangle.Union with a still empty calcSizeRect also stretches the result to cover the
        /// origin, because Empty sits at (0, 0).
        /// </summary>
        internal void IncreaseCalcSize(Rectangle rect)
        {
            calcSizeRect = Rectangle.Union(calcSizeRect, rect);
        }

        internal ContainerElemInfo ContainerElemInfo
        {
            get { return this.containerElemInfo; }
            set { this.containerElemInfo = value; }
        }

        /// <summary>
        /// The setter compares by reference, so setting the same node again keeps the cached
        /// alignment.
        /// </summary>
        internal NodeBase CurrNode
        {
            get { return this.currNode; }
            set
            {
                if (this.currNode != value)
                {
                    this.currNode = value;
                    this.cachedLineAlignment = LineAlignment.Default;
                }
            }
        }

        /// <summary>
        /// Null when no node is current; WrapTextEnabled then uses the owner's setting.
        /// </summary>
        internal NodeBlock CurrBlockNode
        {
            get
            {
                return this.currNode != null ? this.currNode.BlockNode : null;
            }
        }

        /// <summary>
        /// False only when the layout has a positive height and the current line starts at or below
        /// its bottom; with a zero height there is always more space.
        /// </summary>
        internal bool HasMoreSpace
        {
            get
            {
                return !(this.layoutRect.Height > 0 && this.currLineInfo.Top >= this.layoutRect.Bottom);
            }
        }

        internal PositionElementsCache Cache
        {
            get { return this.cache; }
        }

        /// <summary>
        /// Clamped at zero: a line that is already overflowing reports no room rather than a
        /// negative width.
        /// </summary>
        internal int RemainingLineWidth
        {
            get
            {
                int width = this.currLineInfo.LayoutAreaRight - this.currLineInfo.Right;
                return width < 0 ? 0 : width;
            } 
        }

        /// <summary>
        /// A strict comparison, so a line that ends exactly at the layout edge is not overflowing.
        /// </summary>
        internal bool IsLineOverflowed
        {
            get
            {
                return this.currLineInfo.Right > this.currLineInfo.LayoutAreaRight;
            }
        }

        internal bool LineHasContent
        {
            get { return this.currLineInfo.HasLineItems; }
        }

        /// <summary>
        /// Marking the logical line as ended lets the first item added start a new logical line.
        /// </summary>
        internal void InitializeFirstLine()
        {
            this.currLineInfo.Initialize(this.layoutRect.Top, false, ref this);
            this.currLineInfo.LogicalLineEnded = true;
        }

        /// <summary>
        /// Places the first itemsToProcess items of the current line: computes an alignment offset
        /// or an amount of extra space, grows calcSizeRect, then moves each element to its x and to
        /// a y taken from its offset type, adds visible elements to the container and records items
        /// for later trimming. isLastLine stops Justify from stretching the final line of a block.
        /// </summary>
        private void FixupCurrLineElems(int itemsToProcess, bool isLastLine)
        {
            List<LineItem> lineItems = this.currLineInfo.LineItems;

            int horzOffset = 0;
            float extraPerSpace = 0; // justify

            if (!this.CalcSizeOnly)
            {
                // Alignment only uses positive slack; an overflowing line stays left-aligned from
                // LayoutAreaLeft.
                int remainingSpace = this.currLineInfo.LayoutAreaRight - this.currLineInfo.Right;
                if (remainingSpace > 0)
                {
                    LineAlignment effLineAlignment = this.LineAlignment;
                    // For example 20 pixels of slack gives an offset of 20 for Right and 10 for
                    // Center.
                    if (LineAlignment.Center == effLineAlignment || LineAlignment.Right == effLineAlignment)
                    {
                        // Adjust horzOffset
                        horzOffset = remainingSpace;
                        if (LineAlignment.Center == effLineAlignment)
                            horzOffset /= 2;
                    }
                    else if (LineAlignment.Justify == effLineAlignment && !isLastLine)
                    {
                        // The whole slack is stored here; the loop below hands it out one gap at a
                        // time.
                        extraPerSpace = remainingSpace;
                    }
                    else if (LineAlignment.Distributed == effLineAlignment)
                    {
                        // Distributed stretches through the gaps only when the processed items
                        // contain a space; otherwise the content is centered.
                        bool containsSpace = false;
                        for (int itemIndex = 0; itemIndex < itemsToProcess; ++itemIndex)
                        {
                            LineItem item = lineItems[itemIndex];
                            if (item.IsSpace)
                            {
                                containsSpace = true;
                                break;
                            }
                        }

                        if (containsSpace)
                            extraPerSpace = remainingSpace;
                        else
                            horzOffset = remainingSpace / 2;
                    }
                }
            }

            // Both the shifted right edge and the stretched right edge are pushed into
            // calcSizeRect, and the line bottom as well.
            this.IncreaseCalcSizeRight(horzOffset + this.currLineInfo.Right);
            this.IncreaseCalcSizeRight((int)extraPerSpace + this.currLineInfo.Right);
            this.IncreaseCalcSizeBottom(this.currLineInfo.Bottom);

            // When only measuring, right floats that overlap the line are moved out of its way and
            // nothing else is placed.
            if (this.CalcSizeOnly)
            {
                this.ShiftRightFloatingObjectsAsNecessary(this.currLineInfo.GetLineRect());
                return;
            }

            float totalExtraForSpaces = 0;
            // x is the line start after alignment; xWithExtra also accumulates the justify extras
            // and the widths already placed.
            int x = this.currLineInfo.LayoutAreaLeft + horzOffset;
            int xWithExtra = x;
            UIElement lastSpaceElem = null;
            int top = this.currLineInfo.Top;
            int bottom = this.currLineInfo.Bottom;
            int mid = (top + bottom) / 2;
            int right = this.currLineInfo.Right;
            int layoutAreaRight = this.currLineInfo.LayoutAreaRight;
            int topBaseLine = this.currLineInfo.TopBaseLine;
            int bottomBaseLine = this.currLineInfo.BottomBaseLine;
            int lineNumber = this.currLineInfo.LineNumber;
            bool needsEllipsisTrim = false;
            List<LineItem> textTrimmingPrevLine = null;
            bool isInEditMode = this.cache.IsInEditMode;
            TextTrimmingInfo ellipsisInfo = this.cache.textTrimmingInfo;
            if (ellipsisInfo != null)
            {
                // With a line-limit trimming mode, a line that runs past the layout bottom causes
                // the previous line to be trimmed instead; from the second line on, the current
                // line's elements are then not placed at all.
                if (bottom > this.layoutRect.Bottom && this.layoutRect.Height > 0 && Utilities.IsLineLimit(ellipsisInfo.mode))
                {
                    this.TrimPreviousLineHelper();
                    if (this.currLineInfo.LineNumber > 1)
                        return;
                }

                // A horizontally overflowing line is trimmed after its elements are placed, unless
                // the mode only limits lines.
                if (right > layoutAreaRight && TextTrimming.NoneWithLineLimit != ellipsisInfo.mode)
                    needsEllipsisTrim = true;

                // The shared list is cleared and refilled with this line's items, so that
                // TrimPreviousLineHelper can trim this line now or when the next line turns out to
                // fall outside the layout.
                textTrimmingPrevLine = ellipsisInfo.prevLineItems;
                textTrimmingPrevLine.Clear();
                ellipsisInfo.prevLineLayoutRect = this.currLineInfo.GetLayoutAreaRect();
            }

            for (int itemIndex = 0; itemIndex < itemsToProcess; ++itemIndex)
            {
                LineItem lineItem = lineItems[itemIndex];
                UIElement elem = lineItem.Elem;
                // An item that already has an element from an earlier pass is only moved: its
                // stored location relative to the line start plus the new x. It skips vertical
                // placement and space distribution.
                if (this.ContainerElemInfo != null)
                {
                    if (elem != null)
                    {
                        Rectangle rect = new Rectangle(lineItem.OriginalElemLocation, elem.Rect.Size);
                        rect.Offset(x, 0);
                        elem.Rect = rect;

                        // > to not start clipping/adding ... but not always possible because of words that do not fit on a single line
                        // Edit mode: if the stuff does not fit, add them anyway. they will be removed when they actually get deactivated ...
                        if (xWithExtra < layoutAreaRight || isInEditMode)
                            xWithExtra += lineItem.size.Width;

                        // Elements outside the viewport are not added as children; they are
                        // shifted by the view offsets instead.
                        if (this.viewPort.IsEmpty || this.viewPort.IntersectsWith(elem.Rect))
                            this.ContainerElemInfo.ContainerElem.ChildElements.Add(elem);
                        else
                            elem.Offset(viewOffsetX, viewOffsetY);

                        SectionUIElement cachedSection = elem as SectionUIElement;
                        if (cachedSection != null)
                        {
                            cachedSection.ResetSelectedPortion();
                            cachedSection.LineNumber = lineNumber;

                            cachedSection.InternalSetShouldDrawBackColor(DefaultableBoolean.Default);
                        }
                        lastSpaceElem = lineItem.IsSpace ? elem : null;

                        // line trimming
                        if (textTrimmingPrevLine != null)
                            textTrimmingPrevLine.Add(lineItem);

                        continue;
                    }
                    else
                    {
                        // Items without an element get one from their node here; the node may
                        // still leave Elem null.
                        lineItem.Node.CreateUIElement(ref this, lineItem);
                        elem = lineItem.Elem;
                    }
                }

                if (elem == null)
                    continue;

                int theY;

                // For example, BottomBaseLine with a bottom baseline of 20, an item height of 14
                // and an offset of 3 gives y = 20 - 14 + 3 = 9.
                switch (lineItem.OffsetType)
                {
                    case LineItem.LineItemOffsetType.TopBaseLine:
                        theY = topBaseLine + lineItem.Offset;
                        break;
                    case LineItem.LineItemOffsetType.Top:
                        theY = top + lineItem.Offset;
                        break;
                    case LineItem.LineItemOffsetType.Center:
                        theY = mid + lineItem.Offset;
                        break;
                    case LineItem.LineItemOffsetType.Bottom:
                        theY = bottom - lineItem.size.Height + lineItem.Offset;
                        break;
                    case LineItem.LineItemOffsetType.BottomBaseLine:
                    default:
                        theY = bottomBaseLine - lineItem.size.Height + lineItem.Offset;
                        break;
                }


                // Each qualifying gap gets the remaining extra divided by the items left. With 12
                // pixels over 4 items and a space at index 0, the items at indexes 1, 2 and 3 each
                // get (12-0)/3 = 4, (12-4)/2 = 4 and (12-8)/1 = 4.
                int extraPerCurrSpaceInt = 0;
                if (extraPerSpace > 0)
                {
                    if (itemIndex > 0)
                    {
                        // Distribute the extra space around spaces
                        if (lastSpaceElem != null || lineItem.IsSpace)
                        {
                            // Truncating to int can leave a pixel or two of the slack unused on
                            // the line.
                            extraPerCurrSpaceInt = (int)((extraPerSpace - totalExtraForSpaces) / (itemsToProcess - itemIndex));

                            totalExtraForSpaces += extraPerCurrSpaceInt;
                            xWithExtra += extraPerCurrSpaceInt;
                        }
                    }
                }

                // The third argument makes the offset absolute rather than relative, as in the
                // floating-object placement further down.
                elem.Offset(xWithExtra, theY, true);
                Rectangle elemRect = elem.Rect;

                // Storing the location relative to x lets a later pass reposition the element by
                // adding the new line start, as the cached-element branch above does.
                Point point = elemRect.Location;
                point.Offset(-x, 0);
                lineItem.OriginalElemLocation = point;

                // Once an element starts at or beyond the layout edge, the rest of the line is not
                // added as children, except in edit mode.
                if (xWithExtra >= layoutAreaRight && !isInEditMode)
                    break;  // we are done

                xWithExtra += lineItem.size.Width;

                // Extra adjustment on space and current element
                if (extraPerCurrSpaceInt > 0)
                {
                    // The gap pixels are painted by widening a space element: a current space
                    // grows to the left, otherwise the previous space grows to the right.
                    int extraSpaceLeft = 0;
                    int extraSpaceRight = 0;
                    UIElement extraElem = null;
                    if (lineItem.IsSpace)
                    {
                        extraSpaceLeft = extraPerCurrSpaceInt;
                        extraElem = elem;
                    }
                    else
                    {
                        extraSpaceRight = extraPerCurrSpaceInt;
                        extraElem = lastSpaceElem;
                    }

                    if (extraElem != null)
                    {
                        Rectangle rect = extraElem.Rect;
                        rect.X -= extraSpaceLeft;
                        rect.Width += extraSpaceLeft + extraSpaceRight;  // width is adjusted left and right
                        extraElem.Rect = rect;

                        // Only the current element's stored location changes; the previous space
                        // keeps the location recorded when it was placed.
                        if (extraElem == elem)
                        {
                            // update the original offset
                            point = rect.Location;
                            point.Offset(-x, 0);
                            lineItem.OriginalElemLocation = point;
                        }
                    }
                }

                lastSpaceElem = lineItem.IsSpace ? elem : null;
                if (this.viewPort.IsEmpty || this.viewPort.IntersectsWith(elem.Rect))
                    this.ContainerElemInfo.ContainerElem.ChildElements.Add(elem);
                else
                    elem.Offset(viewOffsetX, viewOffsetY);

                SectionUIElement section = elem as SectionUIElement;
                if (section != null)
                {
                    section.ResetSelectedPortion();
                    section.LineNumber = lineNumber;
                }

                // line trimming
                if (textTrimmingPrevLine != null)
                    textTrimmingPrevLine.Add(lineItem);
            }

            // Trims this line now that all of its visible elements are recorded and added.
            if (needsEllipsisTrim)
                this.TrimPreviousLineHelper();
        }

        /// <summary>
        /// The block node's setting wins; Default falls back to the owner's WrapText, and anything
        /// other than False, including Default again, enables wrapping.
        /// </summary>
        internal bool WrapTextEnabled
        {
            get
            {
                NodeBlock blockNode = this.CurrBlockNode;
                DefaultableBoolean wrapTextResolved = blockNode != null ? blockNode.WrapTextResolved : DefaultableBoolean.Default;
                if (DefaultableBoolean.Default == wrapTextResolved)
                    wrapTextResolved = this.cache.Owner.WrapText;
                return DefaultableBoolean.False != wrapTextResolved;
            }
        }

        /// <summary>
        /// Resolved once per current node: the node's resolved alignment, then the default
        /// appearance's TextHAlign mapped to Left, Center or Right, and finally Left.
        /// </summary>
        internal LineAlignment LineAlignment
        {
            get
            {
                if (LineAlignment.Default == this.cachedLineAlignment)
                {

                    this.cachedLineAlignment = this.CurrNode != null ? this.CurrNode.LineAlignmentResolved : LineAlignment.Default;

                    if (LineAlignment.Default == this.cachedLineAlignment)
                    {
                        HAlign hAlign = this.Cache.DefaultAppearanceData.TextHAlign;
                        switch (hAlign)
                        {
                            case HAlign.Left:
                                this.cachedLineAlignment = LineAlignment.Left;
                                break;
                            case HAlign.Center:
                                this.cachedLineAlignment = LineAlignment.Center;
                                break;
                            case HAlign.Right:
                                // I am not supporting HAlign.Default and HAlign.Justify for NodeText.
                                this.cachedLineAlignment = LineAlignment.Right;
                                break;
                        }
                    }

                    // Covers HAlign values not handled by the switch, so Default is never
                    // returned.
                    if (LineAlignment.Default == this.cachedLineAlignment)
                        this.cachedLineAlignment = LineAlignment.Left;
                }

                return this.cachedLineAlignment;
            }
        }

        /// <summary>
        /// Marks a wrap point after the last item, then wraps repeatedly until the line is empty,
        /// so every pending item is placed before the next logical line starts.
        /// </summary>
        internal void FinishCurrentLine()
        {
            bool wrapText = this.WrapTextEnabled;

            this.AddLineBreakPoint();

            // Each successful WrapLine removes at least one item from the front of the line, which
            // shrinks the loop.
            while (this.LineHasContent)
            {
                this.WrapLine(wrapText);
            }

            this.currLineInfo.LogicalLineEnded = true;
        }

        


        /// <returns>
        /// -1 when not found, othwerwise returns the index of the item before
        /// which a break should take place when wrapping a line.
        /// </returns>
        private int FindWrapPoint(out bool needToBreakWrapItem, out bool allItemsFitOnTheLine)
        {
            // Returns the index of the item after which to wrap, or -1. needToBreakWrapItem is set
            // when that item has a break point inside it rather than a wrap point after it, and
            // allItemsFitOnTheLine reports whether the whole line fits.
            needToBreakWrapItem = false;
            int idx = -1;

            // Find if the entire line fits into one line by trying to remove width after width
            if (!this.currLineInfo.HasFloatingObjects)
            {
                // Fast path without floats. Widths are removed from the end until the line fits;
                // the first wrap-capable item found from the end after that point wins. For
                // example, with a right edge at 100, A(40, wrappable), B(50) and C(40): dropping C
                // leaves 90, B cannot wrap, so A at index 0 is returned.
                int currRight = this.currLineInfo.Right;
                allItemsFitOnTheLine = currRight <= this.currLineInfo.LayoutAreaRight;

                // This should include trailing spaces since they will be part of multiple spaces
                List<LineItem> lineItems = this.currLineInfo.LineItems;

                // Find the first spot just beyond overflow, then check if we need to continue to find more
                for (int lineItemIdx = lineItems.Count - 1; lineItemIdx >= 0; lineItemIdx--)
                {
                    LineItem lineItem = lineItems[lineItemIdx];

                    // allItemsFitOnTheLine is already set to its final value before any early
                    // return from this pass.
                    if (currRight > this.currLineInfo.LayoutAreaRight)
                    {
                        allItemsFitOnTheLine = false;

                        // the item doesn't fit in the remaining width, so get rid of its width
                        currRight -= lineItem.size.Width;
                    }
                    else if (lineItem.CanWrapAfterThisItem || lineItem.ContainsBreakPoint)
                    {
                        // Items that still fit but cannot wrap are passed over without changing
                        // currRight.
                        idx = lineItemIdx;
                        needToBreakWrapItem = !lineItem.CanWrapAfterThisItem;
                        break;
                    }
                }

                if (idx >= 0)
                    return idx;
            }

            // Horizontal area affected by floating objects
            this.currLineInfo.ResetBaseLinesAndRight();
            // Slow path: the line is rebuilt item by item, because a taller line can overlap more
            // floats and so lose width.
            int lastItemIdx = -1;

            List<LineItem> items = this.currLineInfo.LineItems;
            for (int itemIdx = 0, itemCount = items.Count; itemIdx < itemCount; itemIdx++)
            {
                LineItem item = items[itemIdx];

                // The height before the item is kept so that growth can be detected after adding
                // it.
                int height = this.currLineInfo.Height;
                this.currLineInfo.AdjustBaseLinesAndRight(item);
                lastItemIdx = itemIdx;

                // We found a point where we had to wrap even if there's a wrap point before
                if (this.currLineInfo.Right > this.currLineInfo.LayoutAreaRight)
                    break;

                // The height of the line changed, which means more floating objects may have been introduced.
                // If they intersect the layout area, find the next spot to wrap to, which may be false which means
                // we need to wrap from where we currently are
                if (this.currLineInfo.Height > height && this.currLineInfo.HasFloatingObjects)
                {
                    // If the taller band is narrower than the line's current bounds, the line
                    // cannot go further and wraps at the last wrap point found.
                    Rectangle lineClearArea = this.GetAvailableHorizArea(this.currLineInfo.Top, this.currLineInfo.Height);
                    if (this.currLineInfo.LayoutAreaLeft < lineClearArea.Left ||
                        this.currLineInfo.Right > lineClearArea.Right)
                    {
                        break;
                    }
                }

                // Remembers the last wrap-capable item that still fit; later items overwrite
                // earlier ones.
                if (item.CanWrapAfterThisItem || item.ContainsBreakPoint)
                {
                    idx = itemIdx;
                    needToBreakWrapItem = !item.CanWrapAfterThisItem;
                }
            }

            // Try to find a spot to wrap:
            // 1) If we didn't find one, go backwards to see if one is available
            // 2) Otheriwse, see if a line is available that doesn't intersect
            //    floating objects but still intersects the layout area
            if (idx < 0)
            {
                // No wrap point fit, so the first wrap-capable item on the line is used even if
                // the line still overflows.
                idx = this.FindFirstWrapPoint();
                if (idx >= 0 && currLineInfo.HasFloatingObjects)
                {
                    // See if this new line is clear of floating objects
                    currLineInfo.RecalcBaseLinesAndRight(1 + idx);
                    Rectangle lineRect = currLineInfo.GetLineRect();
                    this.ClearNecessaryFloatingObjects(ref lineRect);

                    // Clearing floats moved the line down, so the line is reinitialised at its new
                    // top and the search starts again against the new bounds.
                    if (lineRect.Top != currLineInfo.Top)
                    {
                        // Our current line moved, otherwise we wouldn't have found a different line above/below
                        // that doesn't intersect floating objects.
                        // Simply restart this part of the logic by calling FindWrapPoint again, which will then recalculate
                        // boundaries and floating objects
                        currLineInfo.RecalcBaseLinesAndRight(1 + idx);
                        currLineInfo.Initialize(lineRect.Top, false, ref this);
                        return FindWrapPoint(out needToBreakWrapItem, out allItemsFitOnTheLine);
                    }
                }
            }

            // Everything fits only when the loop reached the last item without breaking and the
            // rebuilt right edge is within bounds.
            allItemsFitOnTheLine = 1 + lastItemIdx == items.Count && currLineInfo.Right <= this.currLineInfo.LayoutAreaRight;
            return idx;
        }

        /// <summary>
        /// Returns the first item that can wrap after itself or contains a break point, or -1 when
        /// none does.
        /// </summary>
        private int FindFirstWrapPoint()
        {
            List<LineItem> lineItems = this.currLineInfo.LineItems;
            for (int lineItemIdx = 0, lineCount = lineItems.Count; lineItemIdx < lineCount; lineItemIdx++)
            {
                LineItem lineItem = lineItems[lineItemIdx];
                if (lineItem.CanWrapAfterThisItem ||  lineItem.ContainsBreakPoint)
                    return lineItemIdx;
            }
            return -1;
        }

        /// <summary>
        /// Replaces an item holding a break point with the pieces its node produces, keeping their
        /// order at the same index, and mirrors the swap in the node's line item cache so that
        /// later passes see the pieces.
        /// </summary>
        private void SplitLineItemAtBreakPointHelper(int itemIndex)
        {
            List<LineItem> currLineItems = this.currLineInfo.LineItems;
            LineItem theLineItem = currLineItems[itemIndex];

            if (theLineItem.ContainsBreakPoint)
            {
                NodeBase currNode = theLineItem.Node;
                LineItem newLineItem1;
                LineItem newLineItem2;
                currNode.SplitFromLastBreakPoint(ref this, theLineItem, out newLineItem1, out newLineItem2);

                // The original is removed before inserting, so a first piece takes its index and a
                // second piece follows it.
                currLineItems.RemoveAt(itemIndex);  //remove the input lineItem.

                List<LineItem> trackThisItems = new List<LineItem>();

                if (newLineItem1 != null)
                {
                    currLineItems.Insert(itemIndex++, newLineItem1);
                    trackThisItems.Add(newLineItem1);
                }

                if (newLineItem2 != null)
                {
                    currLineItems.Insert(itemIndex, newLineItem2);
                    trackThisItems.Add(newLineItem2);
                }

                // If we split a line item, which was added in a previous layout pass,
                // remove it from our cache and add ours
                if (theLineItem.Node.HasLineItemCache && !currNode.IsPositioningFromCache)
                {
                    // Matching on the last occurrence updates the most recently cached copy of the
                    // item.
                    NodeBase.LineItemCache lineItemCache = currNode.CachedLineItems;
                    int cacheIndex = lineItemCache.LastIndexOf(theLineItem);
                    if (cacheIndex >= 0)
                    {
                        lineItemCache.RemoveAt(cacheIndex);
                        lineItemCache.InsertRange(cacheIndex, trackThisItems);
                    }
                }
            }
        }

        /// <summary>
        /// Advances index past consecutive space items, stopping at the list end.
        /// </summary>
        private void SkipSpaces(ref int index)
        {
            List<LineItem> currLineItems = this.currLineInfo.LineItems;

            while (index < currLineItems.Count && currLineItems[index].IsSpace)
            {
                index++;
            }
        }

        /// <summary>
        /// Wraps without the empty-space check, so a line that fits entirely is still wrapped.
        /// </summary>
        internal bool WrapLine(bool wrapFromBreakPoint)
        {
            return WrapLine(wrapFromBreakPoint, false);
        }

        /// <summary>
        /// Gives the owning node the chance to release resources tied to an item that is being
        /// replaced.
        /// </summary>
        private void DisposeItem(LineItem item)
        {
            item.Node.CleanUpLineItem(item);
        }

        /// <summary>
        /// Asks the node to trim trailing spaces from the item at itemIndex. A new item replaces
        /// the old one, the same item means nothing changed, and null removes the item and
        /// decrements itemIndex so the caller processes only the items before it.
        /// </summary>
        private void RemoveTrailingSpaces(ref int itemIndex)
        {
            List<LineItem> lineItems = this.currLineInfo.LineItems;

            LineItem lineItem = lineItems[itemIndex];
            NodeBase node = lineItem.Node;
            LineItem newItem = node.TrimTrailingSpaces(ref this, lineItem);

            if (newItem != null)
            {
                if (newItem != lineItem)
                {
                    lineItems[itemIndex] = newItem;

                    // We modified an item that was added to our cache, so remove
                    // the original and add ours
                    if (node.HasLineItemCache && !node.IsPositioningFromCache)
                    {
                        int cacheIndex = node.CachedLineItems.LastIndexOf(lineItem);
                        if (cacheIndex >= 0)
                            node.CachedLineItems[cacheIndex] = newItem;
                    }

                    this.DisposeItem(lineItem);
                }
            }
            else
            {
                // We need to remove the whole lineItem
                lineItems.RemoveAt(itemIndex--);

                // We trimmed the whole item.  Remove it from the cache
                if (node.HasLineItemCache && !node.IsPositioningFromCache)
                {
                    // Only the last matching cache entry is removed, mirroring the replacement
                    // branch above.
                    int cacheIndex = node.CachedLineItems.LastIndexOf(lineItem);
                    if (cacheIndex >= 0)
                        node.CachedLineItems.RemoveAt(cacheIndex);
                }
            }
        }

        /// <summary>
        /// Finds where text in elem must be cut so that the cut plus ellipsisWidth ends by
        /// layoutAreaRight. caretPos is a character index and caretLocX the measured width up to
        /// it; for a non-text element caretLocX is its right edge and caretPos stays -1. Returns
        /// false when no cut leaves at least one character.
        /// </summary>
        private bool FindEllipsisLocation(UIElement elem, int layoutAreaRight, int ellipsisWidth, bool byWord, bool itemAfterIsSpace, out int caretLocX, out int caretPos)
        {
            caretLocX = -1;
            caretPos = -1;

            Rectangle elemRect = elem.Rect;
            // For example, a right edge of 200 with a 10 pixel ellipsis leaves text up to 190; an
            // element starting at or beyond 190 cannot hold any visible text.
            int availSpace = layoutAreaRight - ellipsisWidth;
            if (availSpace <= elemRect.X)
                return false;

            // A non-text element cannot be cut, so it fits only as a whole.
            TextSectionUIElement textElem = elem as TextSectionUIElement;
            if (textElem == null)
            {
                if (availSpace >= elemRect.Right)
                {
                    caretLocX = elemRect.Right;
                    return true;
                }
                return false;
            }

            string text = textElem.Text;
            int availableWidth = availSpace - elemRect.X;
            Font font = null;
            font = this.cache.GetFont(textElem.Node, true);

            // cache helps to compute font widths. now we need to figure out the
            // caret location based on pixel width
            int pos = this.cache.GetClosestCaretLocation(text, font, availableWidth);
            // A position of zero would leave the element empty, which counts as no location.
            if (pos <= 0)
                return false;

            // The closest caret may land slightly past the limit, so it is measured and moved back
            // one character if needed.
            int caretLoc = this.cache.MeasureCaretLocation(text, pos, font);
            if (caretLoc > availableWidth)
            {
                // move back
                pos--;

                if (pos <= 0)
                    return false;

                caretLoc = this.cache.MeasureCaretLocation(text, pos, font);

                if (caretLoc > availableWidth)
                    return false;
            }

            // Trailing whitespace before the cut is dropped so that the ellipsis follows the last
            // visible character.
            int oldPos = pos;
            // skip spaces back from break point
            while (pos > 0 && Parser.IsWhiteSpace(text, pos - 1))
                pos--;

            // Word mode that did not land on a space falls back to the start of the current word.
            // For "hello world" cut at index 8, the code steps back to 6 and then over the space
            // to 5, leaving "hello".
            if (byWord && oldPos == pos)
            {
                if (pos < text.Length)
                    itemAfterIsSpace = Parser.IsWhiteSpace(text, pos);

                // skip non-space characters to break at a word boundary
                if (!itemAfterIsSpace)
                {
                    // The pos > 1 guard in the following whitespace loop keeps at least one
                    // character before the cut.
                    while (pos > 0 && !Parser.IsWhiteSpace(text, pos - 1))
                        pos--;

                    while (pos > 0 && Parser.IsWhiteSpace(text, pos - 1) && pos > 1)
                    {
                        pos--;
                    }
                }
            }

            // Remeasures only when the position moved, and gives up if it reached the start of the
            // text.
            if (oldPos != pos)
            {
                if (pos <= 0)
                    return false;

                caretLoc = this.cache.MeasureCaretLocation(text, pos, font);
            }

            caretPos = pos;
            caretLocX = caretLoc;
            return true;
        }

        /// <summary>
        /// Trims the items recorded for the previous placed line against that line's layout
        /// rectangle, then forgets them so that the same line is never trimmed twice.
        /// </summary>
        private void TrimPreviousLineHelper()
        {
            TextTrimmingInfo trimInfo = this.cache.textTrimmingInfo;
            if (trimInfo != null && trimInfo.prevLineItems.Count > 0)
            {
                this.TrimLineHelper(trimInfo.prevLineItems, trimInfo.prevLineLayoutRect);
                trimInfo.prevLineItems.Clear();
            }
        }

        /// <summary>
        /// Width of the one-character ellipsis string in the node's font, rounded up so the
        /// ellipsis is never clipped.
        /// </summary>
        private int CalcEllipsisWidth(NodeBase node)
        {
            Font font = this.cache.GetFont(node, true);
            string ellipsis = "\u2026";
            SizeF ellipsisSize = this.cache.MeasureText(ellipsis, 0, ellipsis.Length, font);
            return (int)Math.Ceiling(ellipsisSize.Width);
        }

        /// <summary>
        /// Cuts a placed line at its layout edge. Items are walked from the end; elements that
        /// cannot hold a cut are removed from their parents until one element can be cut, and that
        /// element gets trimming info plus an optional ellipsis element.
        /// </summary>
        private void TrimLineHelper(List<LineItem> lineItems, Rectangle lineLayoutArea)
        {
            TextTrimming textTrimming = this.cache.textTrimmingInfo.mode;
            bool addEllipsis;
            bool byWord;
            // The mode picks whether an ellipsis is drawn and whether cuts fall on word
            // boundaries; path modes and NoneWithLineLimit do no trimming here.
            switch (textTrimming)
            {
                case TextTrimming.Character:
                case TextTrimming.CharacterWithLineLimit:
                    addEllipsis = false;
                    byWord = false;
                    break;
                case  TextTrimming.EllipsisCharacter:
                case TextTrimming.EllipsisCharacterWithLineLimit:
                    addEllipsis = true;
                    byWord = false;
                    break;

                case TextTrimming.EllipsisPath:
                case TextTrimming.NoneWithLineLimit:
                case TextTrimming.EllipsisPathWithLineLimit:
                    return;

                case TextTrimming.EllipsisWord:
                case TextTrimming.EllipsisWordWithLineLimit:
                    addEllipsis = true;
                    byWord = true;
                    break;

                case TextTrimming.Word:
                case TextTrimming.WordWithLineLimit:
                    addEllipsis = false;
                    byWord = true;
                    break;

                default:
                    return;
            }
            // A starting value only; it is replaced by the measured width as soon as an item with
            // an element is reached.
            int ellipsisWidth = addEllipsis ? 10 : 0;

            NodeBase currNode = null;
            int ellipsisLoc = -1; // x pixel location
            int ellipsisPos = -1; // text index location
            UIElement nodeElem = null;
            // itemAfterIsSpace starts true because nothing follows the last item on the line.
            int itemIdx = lineItems.Count;
            bool itemAfterIsSpace = true;
            for (int i = itemIdx - 1; i >= 0; i--)
            {
                LineItem item = lineItems[i];
                UIElement elem = item.Elem;
                if (elem != null)
                {
                    // The ellipsis is measured again whenever the owning node changes, since nodes
                    // can use different fonts.
                    if (currNode != item.Node)
                    {
                        currNode = item.Node;
                        if (addEllipsis)
                            ellipsisWidth = CalcEllipsisWidth(item.Node);
                    }

                    // A true result here means a cut location was found inside this element.
                    bool overflow = FindEllipsisLocation(elem, lineLayoutArea.Right, ellipsisWidth, byWord, itemAfterIsSpace, out ellipsisLoc, out ellipsisPos);

                    // If !overflow, we haven't found a good trimming location. But we can't hide
                    // this whole line now, because the remaining line would go to an empty area
                    // instead of being trimmed.
                    if (i == 0 && !overflow)
                    {
                        // The first item is never hidden, so word mode gets one more try in
                        // character mode to avoid leaving an empty line.
                        if (byWord)
                        {
                            byWord = false;
                            overflow = FindEllipsisLocation(elem, lineLayoutArea.Right, ellipsisWidth, byWord, itemAfterIsSpace, out ellipsisLoc, out ellipsisPos);
                        }

                        if (!overflow && ellipsisPos > 0)
                        {
                            ellipsisWidth = 0;
                            overflow = FindEllipsisLocation(elem, lineLayoutArea.Right, ellipsisWidth, byWord, itemAfterIsSpace, out ellipsisLoc, out ellipsisPos);
                        }
                    }

                    if (overflow)
                    {
                        nodeElem = elem;
                        break;
                    }

                    // We didn't find a good location so we need to hide the element
                    if (i == 0)
                        break;

                    // Elements to the right of the cut are taken out of their parent so that they
                    // are not drawn.
                    UIElement parent = elem.Parent;
                    if (parent != null)
                        parent.ChildElements.Remove(elem);
                }
                // Passed to the next, earlier item so that word mode knows whether the cut falls
                // just before a space.
                itemAfterIsSpace = item.IsSpace;
            }

            // ellipsisPos stays -1 for non-text elements, so only a text element that holds a cut
            // gets trimming info.
            if (nodeElem != null && nodeElem.Parent != null && ellipsisLoc >= 0 && ellipsisPos > 0)
            {
                ElementTextTrimmingInfo elemTrimInfo = new ElementTextTrimmingInfo();
                elemTrimInfo.ellipsisCharPos = ellipsisPos;
                elemTrimInfo.ellipsisLocX = ellipsisLoc;
                elemTrimInfo.nodeElem = nodeElem;
                if (ellipsisWidth > 0)
                {
                    // An ellipsis is drawn only when the final ellipsis width is positive; a zero
                    // width leaves just the cut.
                    elemTrimInfo.ellipsisElem = new EllipsisUIElement(nodeElem.Parent);
                    elemTrimInfo.ellipsisElem.Initialize(elemTrimInfo);

                    // The ellipsis rectangle starts at the element's left edge plus the measured
                    // width of the kept text.
                    Rectangle ellipsisRect = elemTrimInfo.nodeElem.Rect;
                    ellipsisRect.X += elemTrimInfo.ellipsisLocX;
                    ellipsisRect.Width = ellipsisWidth;
                    elemTrimInfo.ellipsisElem.Rect = ellipsisRect;
                    elemTrimInfo.ellipsisElem.Parent.ChildElements.Add(elemTrimInfo.ellipsisElem);
                }
                TextSectionUIElement textSectionElem = elemTrimInfo.nodeElem as TextSectionUIElement;
                if (textSectionElem != null)
                    textSectionElem.textTrimmingInfo = elemTrimInfo;
            }
        }

        /// <summary>
        /// Ends the current line at a chosen item, places everything up to it, drops leading spaces
        /// of the rest and starts a new line below holding the remaining items. Returns false when
        /// nothing was placed, including when dontWrapIfThereIsEmptySpace is set and the whole line
        /// fits.
        /// </summary>
        internal bool WrapLine(bool wrapFromBreakPoint, bool dontWrapIfThereIsEmptySpace)
        {
            List<LineItem> lineItems = this.currLineInfo.LineItems;
            
            #region Find wrap location

            // Without break points, the line ends after its last item and takes everything.
            int itemIndex;
            if (!wrapFromBreakPoint)
            {
                // We'll just wrap on the last item
                itemIndex = lineItems.Count - 1;
            }
            else
            {
                bool needToBreakWrapItem;
                bool allItemsFitOnTheLine;

                itemIndex = this.FindWrapPoint(out needToBreakWrapItem, out allItemsFitOnTheLine);

                // Accounts for empty TextSections that contains mostly a <br/> which will always wrap on their own lines
                if (allItemsFitOnTheLine && dontWrapIfThereIsEmptySpace)
                    return false;

                // A break point inside the chosen item is only split when the line really
                // overflows.
                if (!allItemsFitOnTheLine && needToBreakWrapItem && itemIndex >= 0)
                    this.SplitLineItemAtBreakPointHelper(itemIndex);
            }

            #endregion Find wrap locaiton

            #region Remove Trailing Spaces

            LineItem lastLineItem = null;
            if (itemIndex >= 0)
            {
                lastLineItem = lineItems[itemIndex];
                // Skipped while positioning from a cache, so an item's flag is set only during
                // fresh layout.
                bool calcSizeOrEdit = (this.currNode == null ? false : this.currNode.IsPositioningFromCache);
                if (!calcSizeOrEdit && lineItems.Count - 1 == itemIndex)
                {
                    NodeText.TextLineItem nodeTextLineItem = lastLineItem as NodeText.TextLineItem;
                    if (nodeTextLineItem != null)
                        nodeTextLineItem.isLastLineItemInBlock = true;
                }

                // May shrink itemIndex when the chosen item turns out to be only spaces.
                this.RemoveTrailingSpaces(ref itemIndex);
            }

            #endregion Remove Trailing Spaces

            // For example, itemIndex -1 after trailing spaces are removed gives 0 items, and the
            // line is left unchanged.
            int itemsToProcess = Math.Min(1 + itemIndex, lineItems.Count);
            if (itemsToProcess <= 0)
                return false;

            // Height, baselines and right edge are recomputed from only the items that stay on
            // this line, so alignment uses the right values.
            this.currLineInfo.RecalcBaseLinesAndRight(itemsToProcess);
            // The line counts as last only when every item is placed, so Justify does not stretch
            // a final partial line.
            this.FixupCurrLineElems(itemsToProcess, itemsToProcess == lineItems.Count);

            // Leading spaces of the next line are dropped together with the placed items.
            this.SkipSpaces(ref itemsToProcess);    // skip any empty layouts before the current line

            lineItems.RemoveRange(0, itemsToProcess);

            // Floats queued while this line was open are placed right under it, before the next
            // line computes its bounds.
            this.PositionPendingFloatingObjects();
     
            // The remaining items carry over; Initialize recomputes their wrap point and baselines
            // at the new top.
            this.currLineInfo.Initialize(this.currLineInfo.Bottom, false, ref this);
            this.currLineInfo.BumpLineNumber();

            // Last item on the wrapped line, which we already cached since ChildElements has a reference
            // for it.  For subsequent passes, we need to ensure we don't cache items for the node being positioned or
            // skip adding our null pivot to the cache
            if (!this.CurrNode.IsPositioningFromCache)
            {
                // A null entry in a node's line item cache marks a line boundary; it goes right
                // after the last placed item when that item sits inside its node's cache,
                // otherwise at the end of the current node's cache.
                if (lastLineItem == null)
                {
                    this.CurrNode.CachedLineItems.Add(null);
                }
                else
                {
                    NodeBase.LineItemCache lineItemCache = lastLineItem.Node.CachedLineItems;
                    int indexOfLastItem = lineItemCache.LastIndexOf(lastLineItem);

                    if (indexOfLastItem < 0 || indexOfLastItem == lineItemCache.Count - 1)
                        this.CurrNode.CachedLineItems.Add(null);
                    else
                        lineItemCache.Insert(indexOfLastItem + 1, null);
                }
            }

            return true;
        }

        /// <summary>
        /// Moves the open line down while keeping its items; its bounds are recomputed against the
        /// floats at the new top.
        /// </summary>
        internal void OffsetCurrLineVertically(int vertOffset)
        {
            int newTop = this.currLineInfo.Top + vertOffset;
            this.currLineInfo.Initialize(newTop, false, ref this);
            this.IncreaseCalcSizeBottom(this.currLineInfo.Bottom);
        }

        internal void AddLineItem(LineItem item)
        {
            this.AddLineItem(item, true);
        }

        /// <summary>
        /// Adds one item to the open line, marks wrap points from its leading and trailing spaces,
        /// clears floats its style asks to clear, wraps if the line overflows, and caches the item
        /// on its node when it stays on this line.
        /// </summary>
        internal void AddLineItem(LineItem item, bool cacheItem)
        {
            if (item == null)
            {
                return;
            }

            #region Begins with space

            // A leading space makes the item before it a valid wrap point.
            if (item.BeginsWithSpace)
                AddLineBreakPoint();

            #endregion Begins with space

            // Clear
            this.ClearFloatingObjectsHelper(item.Node.StyleIfAllocated);

            #region Blah code that adds an item to the line

            // Clearing floats above may have finished the previous line, so the item goes onto a
            // fresh line.
            this.currLineInfo.InternalAddLineItem(item);

            bool lineItemAddedToNodeCache = false;
            // Only cache a line item if they will remain in the line (not wrapped to the next line.) For example,
            // some space items like hyphens are temporary in which case they won't stay on the line. We need to
            // only add useful items to the cache.
            if (cacheItem && ! this.currLineInfo.WillLastItemMoveToNextLineOnWrap()
                // The WillLastItemMoveToNextLineOnWrap won't return true in some cases ...
                && this.currLineInfo.LineItems.Contains( item ) )
            {
                // Caching the item in the Node should go here as the item might be moved to the next
                // line during the wrap below
                item.Node.CachedLineItems.Add(item);
                lineItemAddedToNodeCache = true;
            }
            #endregion End code

            #region EndsWithSpace

            // Edit spaces do not create wrap points.
            if (item.EndsWithSpace && !(item.Node is NodeEditSpace))
            {
                this.AddLineBreakPoint();
            }
            else if (item.ContainsBreakPoint)
            {
                // LastWordBreakPoint tracks words ending with some sort of space, since
                // we can wrap without deleting the space item.  BreakPoints define a point
                // in which we need to wrap the word within the next Justify pass, so if we
                // wrap in this pass the break point is cleared.  For example "HelloWor" whould
                // have a break point after the first r.  Once we get "HelloWorld", break point
                // is cleared and "He" or "Hell" or "Hello " will be wrapped and we're left w/"World"
                this.currLineInfo.LastWrapPoint = this.currLineInfo.LineItems.Count;
            }
            #endregion EndsWithSpace

            #region Common code
            // if we exceeded our max width, and we have a wrap point
            // then wrap again finding a new wrapPoint within the line
            if (this.IsLineOverflowed && this.WrapTextEnabled && !item.Node.IsPositioningFromCache)
            {
                // We don't want to add the item until we have full context, but we shouldn't skip any elements,
                // except for getting rid of characters that are beyond the node height
                this.WrapLine(true, true);      // dontWrapIfThereIsEmptySpace = true to accomodate for TextSections where they contain mostly a <br/>
            }

            // NOTE: See if item didn't get wrapped. If this was the case, we already cached it on the node.
            //       We have to be careful with all this right now because we don't cache spaces and there are
            //       spans of spaces with wrapping ...
            if (cacheItem && this.currLineInfo.LineItems.Contains(item) && !lineItemAddedToNodeCache)
            {
                // Catches items that were not cached before wrapping and still remain on the line
                // afterwards; the flag keeps them from being cached twice.
                item.Node.CachedLineItems.Add(item);
            }
            #endregion Common code
        }

        /// <summary>
        /// Allows a wrap after the current last item and records the count as the last wrap point;
        /// an empty line is left unchanged.
        /// </summary>
        internal void AddLineBreakPoint()
        {
            if (this.currLineInfo.HasLineItems)
            {
                this.currLineInfo.LastItem.CanWrapAfterThisItem = true;
                this.currLineInfo.LastWrapPoint = this.currLineInfo.LineItems.Count;
            }
        }

        /// <summary>
        /// Adds vertical space equal to one line of the current font.
        /// </summary>
        internal void InsertEmptyLine()
        {
            int height = this.GetFontHeight();
            this.OffsetCurrLineVertically(height);
        }

        /// <summary>
        /// Uses the base font when no node is current.
        /// </summary>
        internal int GetFontHeight()
        {
            if (this.CurrNode == null)
            {
                return this.cache.GetFontHeight(this.cache.BaseFont);
            }
            else
            {
                return this.cache.GetFontHeight(this.CurrNode);
            }
        }

        /// <summary>
        /// True when adding item would make the line taller and the taller band is narrower than
        /// the line's current bounds because of floats, meaning the line would have to be
        /// re-fitted.
        /// </summary>
        internal bool AffectsAvailableWidth(LineItem item)
        {
            int newHeight;
            if (this.currLineInfo.HasFloatingObjects && this.currLineInfo.AffectsHeight(item, out newHeight))
            {
                // See if we're affected horizontally by our available space changing
                Rectangle availableArea = this.GetAvailableHorizArea(this.currLineInfo.Top, newHeight);
                if (availableArea.Width < this.currLineInfo.LayoutAreaWidth)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Used in measuring mode: a right float that overlaps the line horizontally and vertically
        /// is pushed right by the overlap. For example, a float at 120 and a line ending at 150
        /// move the float right by 30.
        /// </summary>
        private void ShiftRightFloatingObjectsAsNecessary(Rectangle lineRect)
        {
            if (this.HasFloatingObjects)
            {
                foreach (FloatingObjectInfo floatInfo in this.FloatingObjects)
                {
                    if (FloatType.Right == floatInfo.FloatTyle &&
                        floatInfo.rect.Left < lineRect.Right &&
                        FormattedTextUtils.IntersectsVertically(floatInfo.rect, lineRect))
                    {
                        floatInfo.OffsetHorizontally(lineRect.Right - floatInfo.rect.Left);
                    }
                }
            }
        }

        /// <summary>
        /// Places each queued float below the current line, honoring its clear style and the floats
        /// already placed, aligns right floats to the right edge, creates and adds its element
        /// unless measuring, and moves it to the placed list.
        /// </summary>
        internal void PositionPendingFloatingObjects()
        {
            if (this.HasPendingFloatingObjects)
            {
                // top is carried between floats, so a float moved below a cleared one also lowers
                // the next float.
                int top = this.currLineInfo.Bottom;
                foreach (FloatingObjectInfo floatInfo in this.PendingFloatingObjects)
                {
                    BlockItem item = floatInfo.Item;

                    // Adjust rect if requested
                    Rectangle rect = new Rectangle(this.layoutRect.Left, top, item.size.Width, item.size.Height);
                    // A float whose style asks to clear other floats starts at the bottom of the
                    // lowest matching float.
                    FloatingObjectInfo floating = item.Node.HasStyle ? GetBottomMostFloatingObject(item.Node.Style.ClearFloatingElements) : null;
                    if (floating != null)
                    {
                        top = floating.rect.Bottom;
                        rect.Y = floating.rect.Bottom;
                    }

                    // Clear spaces if necessary
                    Rectangle availableArea = rect;
                    // Moves the rectangle down past floats if it does not fit beside them, and
                    // reports whether floats were involved.
                    bool spaceCleared = this.ClearNecessaryFloatingObjects(ref availableArea);
                    rect.Location = availableArea.Location;

                    // A right float narrower than the layout goes to the right edge of the layout,
                    // or to the right edge of the cleared area when floats narrowed it.
                    if (FloatType.Right == floatInfo.FloatTyle && rect.Width < this.layoutRect.Width)
                    {
                        if (!spaceCleared)
                            DrawUtility.AdjustHAlign(HAlign.Right, ref rect, this.layoutRect);
                        else
                            DrawUtility.AdjustHAlign(HAlign.Right, ref rect, availableArea);
                    }

                    floatInfo.rect = rect;
                    this.IncreaseCalcSize(rect);

                    #region Create element

                    if (!this.CalcSizeOnly)
                    {
                        if (item.Elem == null && this.ContainerElemInfo != null)
                        {
                            item.Node.CreateUIElement(ref this, item);
                        }

                        if (item.Elem != null)
                        {
                            item.Elem.Offset(floatInfo.rect.X, floatInfo.rect.Y, true);
                            this.ContainerElemInfo.ContainerElem.ChildElements.Add(item.Elem);
                        }
                    }
                    #endregion Create element

                    // Once added, the float narrows every later line that overlaps it vertically.
                    this.FloatingObjects.Add(floatInfo);
                }
                this.PendingFloatingObjects.Clear();
            }
        }


        #region GetAvailableHorizArea Overloads

        /// <summary>
        /// Returns the available horizontal area for the vertical range starting with <b>y</b>. 
        /// </summary>
        internal Rectangle GetAvailableHorizArea(int y, int height)
        {
            // Convenience overload that drops the "affected by floats" result.
            Rectangle area;
            this.GetAvailableHorizArea(y, height, out area);
            return area;
        }

        /// <summary>
        /// Returns the available horizontal area.
        /// </summary>
        internal Rectangle GetAvailableHorizArea(Rectangle verticalArea)
        {
            Rectangle area;
            this.GetAvailableHorizArea(verticalArea, out area);
            return area;
        }

        /// <summary>
        /// Returns the 1-pixel wide area vertically, starting with <b>y</b>. 
        /// </summary>
        /// <returns>True if horizontal area was affected by floats</returns>
        internal bool GetAvailableHorizArea(int y, out Rectangle availableHorizArea)
        {
            // A one-pixel band, used to probe the clear area at a single y.
            return this.GetAvailableHorizArea(y, 1, out availableHorizArea);
        }

        /// <summary>
        /// Returns the available horizontal area given verticalY and height.
        /// </summary>
        /// <returns>True if horizontal area was affected by floats</returns>
        private bool GetAvailableHorizArea(int y, int height, out Rectangle horizontalArea)
        {
            // Only the Y and Height of the rectangle matter to the worker overload.
            return this.GetAvailableHorizArea(new Rectangle(0, y, 0, height), out horizontalArea);
        }

        /// <summary>
        /// Returns the available horizontal area given a verticalArea.
        /// </summary>
        /// <returns>True if horizontal area was affected by floats</returns>
        private bool GetAvailableHorizArea(Rectangle verticalArea, out Rectangle horizontalArea)
        {
            // Starts from the full layout width and narrows it by each float overlapping the band:
            // right floats cap the right edge at their left side, other floats raise the left edge
            // to their right side. With a layout from 0 to 200, a left float ending at 50 and a
            // right float starting at 150, the area is 50 to 150.
            bool spaceCleared = false;
            horizontalArea = this.layoutRect;
            horizontalArea.Y = verticalArea.Y;
            horizontalArea.Height = verticalArea.Height;

            if (this.HasFloatingObjects)
            {
                int left = horizontalArea.X;
                int right = horizontalArea.Right;
                foreach (FloatingObjectInfo floating in this.FloatingObjects)
                {
                    Rectangle floatRect = floating.rect;
                    if (FormattedTextUtils.IntersectsVertically(verticalArea, floatRect))
                    {
                        spaceCleared = true;
                        if (FloatType.Right == floating.FloatTyle)
                            right = Math.Min(right, floatRect.X);
                        else
                            left = Math.Max(left, floatRect.Right);
                    }
                }

                horizontalArea.X = left;
                horizontalArea.Width = right - left;
            }

            // With no width to measure against, the area is made unbounded so that nothing wraps
            // while only sizes are computed.
            if (this.CalcSizeOnly && this.layoutRect.Width == 0)
            {
                horizontalArea.Width = int.MaxValue - horizontalArea.X;
            }

            return spaceCleared;
        }

        #endregion GetAvailableHorizArea Overloads

        /// <summary>
        /// Moves down requiredArea if necessary and updates requiredArea with cleared area.
        /// </summary>
        /// <returns>True if space was cleared</returns>
        private bool ClearNecessaryFloatingObjects(ref Rectangle requiredArea)
        {
            // Moves requiredArea down past floats until a band is wide enough, then sets its X and
            // Width to that band. Floats are visited in the order of FloatingObjectBottomComparer
            // on a copy, so the placed list keeps its own order.
            bool cleared = false;
            if (this.HasFloatingObjects)
            {
                List<FloatingObjectInfo> floats = new List<FloatingObjectInfo>(this.FloatingObjects);
                floats.Sort(new FloatingObjectInfo.FloatingObjectBottomComparer());

                foreach (FloatingObjectInfo floating in floats)
                {
                    // Floats that end at or above the area's top cannot block it.
                    if (floating.rect.Bottom > requiredArea.Top)
                    {
                        Rectangle availableArea;

                        // Area horizontally
                        if (!this.GetAvailableHorizArea(requiredArea, out availableArea))
                        {
                            break;
                        }

                        // When the band beside the floats is wide enough, the area takes that
                        // band's position and width.
                        if (availableArea.Width >= requiredArea.Width)
                        {
                            requiredArea.X = availableArea.X;
                            requiredArea.Width = availableArea.Width;
                            cleared = true;
                            break;
                        }
                        else
                        {
                            // Otherwise the area drops to the bottom of this float; if no float
                            // overlaps there it takes the full width, and otherwise the next float
                            // is tried.
                            requiredArea.Y = floating.rect.Bottom;

                            // See if have room available now
                            if (!this.GetAvailableHorizArea(requiredArea, out availableArea))
                                requiredArea.Width = availableArea.Width;

                            cleared = true;
                            continue;
                        }
                    }
                }
            }

            return cleared;
        }

        /// <summary>
        /// Returns the lowest float of the kind being cleared, or null when clearing nothing or
        /// when no float matches. With equal bottoms the later float in the list wins.
        /// </summary>
        internal FloatingObjectInfo GetBottomMostFloatingObject(ClearFloatingElements clearFloatingElems)
        {
            // Easy case - we're not clearing any floats or have no floats so a new line with space
            // will sufice
            FloatingObjectInfo bottomMostFloat = null;
            // A zero value is checked as well as None, so either one means "clear nothing".
            if (clearFloatingElems != 0 &&
                ClearFloatingElements.None != clearFloatingElems)
            {
                bool clearLeftFloats = (ClearFloatingElements.Left == clearFloatingElems || ClearFloatingElements.All == clearFloatingElems);
                bool clearRightFloats = (ClearFloatingElements.Right == clearFloatingElems || ClearFloatingElements.All == clearFloatingElems);

                // Worst-case scenario - find the max bottom floating element
                foreach (FloatingObjectInfo floating in this.FloatingObjects)
                {
                    // See that current floating object matches our rule
                    if ((clearLeftFloats && FloatType.Left == floating.FloatTyle) ||
                        (clearRightFloats && FloatType.Right == floating.FloatTyle))
                    {
                        // See if it's the lowest so far
                        if (bottomMostFloat == null || floating.rect.Bottom >= bottomMostFloat.rect.Bottom)
                            bottomMostFloat = floating;
                    }
                }
            }

            return bottomMostFloat;
        }


        /// <summary>
        /// Clears floats and finishes the current line first.
        /// </summary>
        internal bool ClearFloatingObjectsHelper(ClearFloatingElements clearFloatingElems)
        {
            return this.ClearFloatingObjectsHelper(clearFloatingElems, true);
        }

        /// <summary>
        /// Moves the current line below the lowest matching float, optionally finishing the line's
        /// pending items first so that they stay above the float. Returns true whenever a matching
        /// float exists, even if the line is already below it.
        /// </summary>
        internal bool ClearFloatingObjectsHelper(ClearFloatingElements clearFloatingElems, bool finishCurrentLine)
        {
            if (this.currLineInfo.HasFloatingObjects)
            {
                FloatingObjectInfo bottomMostFloat = this.GetBottomMostFloatingObject(clearFloatingElems);
                if (bottomMostFloat != null)
                {
                    // The line only moves down, by the distance from its top to the float's
                    // bottom.
                    int diff = bottomMostFloat.rect.Bottom - this.currLineInfo.Top;
                    if (diff > 0)
                    {
                        if (finishCurrentLine)
                            this.FinishCurrentLine();

                        this.OffsetCurrLineVertically(diff);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null style means nothing to clear.
        /// </summary>
        internal bool ClearFloatingObjectsHelper(StyleInfo style)
        {
            if (style != null)
                return this.ClearFloatingObjectsHelper(style.ClearFloatingElements);

            return false;
        }

        /// <summary>
        /// Queues a float. On an empty line it is placed at once and the line is reinitialised at
        /// the same top, so the line's bounds already exclude the new float.
        /// </summary>
        internal void AddFloatingItem(BlockItem item)
        {
            FloatingObjectInfo floatInfo = new FloatingObjectInfo(item);
            this.PendingFloatingObjects.Add(floatInfo);

            if (!this.LineHasContent)
            {
                // Reinit line for floating element to push it downward
                this.PositionPendingFloatingObjects();
                this.currLineInfo.Initialize(this.currLineInfo.Top, false, ref this);
            }
        }

        /// <summary>
        /// The container info is cleared afterwards, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (containerElemInfo != null)
            {
                this.containerElemInfo.DisposeUnusedElems();
                containerElemInfo = null;
            }
        }


        /// <summary>
        /// Trimming state shared through the cache: the resolved mode plus the items and layout
        /// rectangle of the last placed line, which TrimPreviousLineHelper trims when needed.
        /// </summary>
        internal class TextTrimmingInfo
        {
            internal TextTrimming mode;

            // We need to keep track of previous line item so we 
            // can trim it for ellipsis text
            //
            internal List<LineItem> prevLineItems;
            internal Rectangle prevLineLayoutRect;

            internal TextTrimmingInfo(TextTrimming trimmingModeResolved)
            {
                this.mode = trimmingModeResolved;
                this.prevLineItems = new List<LineItem>();
                this.prevLineLayoutRect = Rectangle.Empty;
            }
        }

        /// <summary>
        /// Per-element result of trimming: the cut text element, an optional ellipsis element, the
        /// pixel width of the kept text and the character index of the cut. The -1 defaults mean no
        /// cut.
        /// </summary>
        internal class ElementTextTrimmingInfo
        {
            internal UIElement nodeElem;
            internal EllipsisUIElement ellipsisElem = null;
            internal int ellipsisLocX = -1;
            internal int ellipsisCharPos = -1;
        }

        /// <summary>
        /// The open line: its top, running right edge, horizontal bounds at its vertical band,
        /// baseline spacing, items and wrap point. Height only grows while items are added and is
        /// rebuilt from the items by the Recalc methods.
        /// </summary>
        internal struct LineInfo
        {
            #region Private Members

            private int top;
            private int right;

            private int lastWrapPoint;
            private List<LineItem> lineItems;

            private int layoutAreaLeft;
            private int layoutAreaRight;
            private bool hasFloatingObjects;

            /// <summary>
            /// Items aligned to the top baseline raise spaceAboveTopBaseLine, those aligned to the
            /// bottom baseline raise spaceBelowBottomBaseLine, and both raise
            /// spaceBetweenBaseLines.
            /// </summary>
            private int spaceAboveTopBaseLine;
            private int spaceBetweenBaseLines;
            private int spaceBelowBottomBaseLine;

            private int height;

            private int lineNumber;

            private bool logicalLineEnded;

            #endregion Private Members

            #region Properties

            #region Top

            internal int Top
            {
                get { return this.top; }
            }

            #endregion Top

            #region TopBaseLine

            internal int TopBaseLine
            {
                // Items with the TopBaseLine offset type are placed relative to this.
                get { return this.top + this.spaceAboveTopBaseLine; }
            }

            #endregion TopBaseLine

            #region BottomBaseLine

            internal int BottomBaseLine
            {
                // Items with the BottomBaseLine offset type are placed relative to this, counting
                // up from the line bottom.
                get { return this.Bottom - this.spaceBelowBottomBaseLine; }
            }

            #endregion BottomBaseLine

            #region Height

            internal int Height
            {
                get { return this.height; }
            }

            #endregion Height

            #region Bottom

            internal int Bottom
            {
                get { return this.top + this.height; }
            }

            #endregion Bottom

            #region Right

            internal int Right
            {
                get { return this.right; }
            }

            #endregion Right

            #region SpaceAboveTopBaseLine

            internal int SpaceAboveTopBaseLine
            {
                get { return this.spaceAboveTopBaseLine; }
            }

            #endregion SpaceAboveTopBaseLine

            #region SpaceBetweenBaseLines

            internal int SpaceBetweenBaseLines
            {
                get { return this.spaceBetweenBaseLines; }
            }

            #endregion SpaceBetweenBaseLines

            #region SpaceBelowBottomBaseLine

            internal int SpaceBelowBottomBaseLine
            {
                get { return this.spaceBelowBottomBaseLine; }
            }

            #endregion SpaceBelowBottomBaseLine

            #region LastWrapPoint

            internal int LastWrapPoint
            {
                get { return this.lastWrapPoint; }
                set { this.lastWrapPoint = value; }
            }

            #endregion LastWrapPoint

            #region HasWrapPoint

            internal bool HasWrapPoint
            {
                // -1 means no wrap point; otherwise it is the index of the item that would start
                // the next line.
                get { return this.lastWrapPoint >= 0; }
            }

            #endregion HasWrapPoint

            #region LineItems

            /// <summary>
            /// Created on first access with a small initial capacity.
            /// </summary>
            internal List<LineItem> LineItems
            {
                get
                {
                    if (this.lineItems == null)
                        this.lineItems = new List<LineItem>(4);
                    return this.lineItems;
                }
            }

            /// <summary>
            /// Adding any item reopens the logical line.
            /// </summary>
            internal void InternalAddLineItem(LineItem lineItem)
            {
                this.LogicalLineEnded = false;

                this.LineItems.Add(lineItem);
                this.AdjustBaseLinesAndRight(lineItem);
            }

            /// <summary>
            /// Moves the right edge by the item's width and grows the height to fit the item's
            /// vertical placement.
            /// </summary>
            internal void AdjustBaseLinesAndRight(LineItem item)
            {
                this.right += item.size.Width;
                AdjustBaseLines(item, ref this.height, ref this.spaceAboveTopBaseLine, ref this.spaceBetweenBaseLines, ref this.spaceBelowBottomBaseLine);
            }

            /// <summary>
            /// Updates the baseline spacing and line height for one item; height never shrinks. For
            /// example, a BottomBaseLine item 16 high with offset 4 gives 4 below and 12 between, a
            /// height of 16. A TopBaseLine item 10 high with offset -2 then adds 2 above, for 18.
            /// </summary>
            internal static void AdjustBaseLines(LineItem item, ref int height, ref int spaceAboveTopBaseLine, ref int spaceBetweenBaseLines, ref int spaceBelowBottomBaseLine)
            {
                int itemOffset = item.Offset;
                LineItem.LineItemOffsetType itemOffsetType = item.OffsetType;

                int lineHeight;
                switch (itemOffsetType)
                {
                    case LineItem.LineItemOffsetType.TopBaseLine:
                        spaceAboveTopBaseLine = Math.Max(spaceAboveTopBaseLine, -itemOffset);
                        spaceBetweenBaseLines = Math.Max(spaceBetweenBaseLines, item.size.Height + itemOffset);
                        lineHeight = spaceAboveTopBaseLine + spaceBetweenBaseLines + spaceBelowBottomBaseLine;
                        break;
                    case LineItem.LineItemOffsetType.Top:
                        lineHeight = item.size.Height + itemOffset;
                        break;
                    case LineItem.LineItemOffsetType.Center:
                        // A centered item needs symmetric room. With offset -5 and height 12 it
                        // sits 5 above and 7 below the middle, so the line needs 2 * 7 = 14.
                        int offsetFromTop = -itemOffset;
                        int offsetFromBottom = (item.size.Height - offsetFromTop);
                        lineHeight = 2 * Math.Max(offsetFromTop, offsetFromBottom);
                        break;
                    case LineItem.LineItemOffsetType.Bottom:
                        lineHeight = item.size.Height - itemOffset;
                        break;
                    case LineItem.LineItemOffsetType.BottomBaseLine:
                    default:
                        spaceBelowBottomBaseLine = Math.Max(spaceBelowBottomBaseLine, itemOffset);
                        spaceBetweenBaseLines = Math.Max(spaceBetweenBaseLines, item.size.Height - itemOffset);
                        lineHeight = spaceAboveTopBaseLine + spaceBetweenBaseLines + spaceBelowBottomBaseLine;
                        break;
                }

                // Each item can require a minimum height even when its own extent is smaller.
                if (lineHeight < item.MinLineHeight)
                    lineHeight = item.MinLineHeight;

                if (height < lineHeight)
                    height = lineHeight;
            }

            /// <summary>
            /// Tries the item on copies of the spacing values, so the line itself is not changed;
            /// newHeight gets the height the line would have.
            /// </summary>
            internal bool AffectsHeight(LineItem item, out int newHeight)
            {
                int spaceAbove = this.spaceAboveTopBaseLine;
                int spaceBetween = this.spaceBetweenBaseLines;
                int spaceBelow = this.spaceBelowBottomBaseLine;

                newHeight = this.height;
                AdjustBaseLines(item, ref newHeight, ref spaceAbove, ref spaceBetween, ref spaceBelow);

                return !(newHeight == this.height);
            }

            /// <summary>
            /// Returns the line to an empty state at its left bound without removing its items.
            /// </summary>
            internal void ResetBaseLinesAndRight()
            {
                this.spaceAboveTopBaseLine = this.spaceBetweenBaseLines = this.spaceBelowBottomBaseLine = this.height = 0;
                this.right = this.LayoutAreaLeft;
            }

            internal void RecalcBaseLinesAndRight()
            {
                this.RecalcBaseLinesAndRight(null != this.lineItems ? this.lineItems.Count : 0);
            }

            /// <summary>
            /// Rebuilds height, baselines and right edge from the first itemsToProcess items, which
            /// lets WrapLine measure only the part of the line it keeps.
            /// </summary>
            internal void RecalcBaseLinesAndRight(int itemsToProcess)
            {
                this.ResetBaseLinesAndRight();
                if (null != this.lineItems)
                {
                    for (int i = 0; i < itemsToProcess; i++)
                    {
                        this.AdjustBaseLinesAndRight(this.lineItems[i]);
                    }
                }
            }

            /// <summary>
            /// Spans from the left bound to the current right edge at the current height.
            /// </summary>
            internal Rectangle GetLineRect()
            {
                return new Rectangle(this.LayoutAreaLeft, this.Top, this.Right - this.LayoutAreaLeft, this.Height);
            }

            /// <summary>
            /// Spans the full horizontal bounds rather than only the placed content.
            /// </summary>
            internal Rectangle GetLayoutAreaRect()
            {
                return new Rectangle(this.LayoutAreaLeft, this.Top, this.LayoutAreaWidth, this.Height);
            }

            /// <summary>
            /// Null for an empty or unallocated item list.
            /// </summary>
            internal LineItem LastItem
            {
                get
                {
                    int idx = this.lineItems != null ? this.lineItems.Count - 1 : -1;
                    return idx >= 0 ? this.lineItems[idx] : null;
                }
            }

            #region HasLineItems

            internal bool HasLineItems
            {
                get { return this.lineItems != null && this.lineItems.Count > 0; }
            }

            #endregion HasLineItems

            #endregion LineItems

            #region LayoutAreaLeft

            internal int LayoutAreaLeft
            {
                get { return this.layoutAreaLeft; }
            }

            #endregion LayoutAreaLeft

            #region LayoutAreaRight

            internal int LayoutAreaRight
            {
                get { return this.layoutAreaRight; }
            }

            #endregion LayoutAreaRight

            #region LayoutAreaWidth

            internal int LayoutAreaWidth
            {
                get { return this.layoutAreaRight - this.layoutAreaLeft; }
            }

            #endregion LayoutAreaWidth

            #region HasFloatingObjects

            internal bool HasFloatingObjects
            {
                get { return this.hasFloatingObjects; }
            }

            #endregion HasFloatingObjects

            /// <summary>
            /// Scans from the end: a wrap point after an item yields the index after it, a break
            /// point inside an item yields that item's index, and -1 means neither was found.
            /// </summary>
            private void InitializeLastWrapPoint()
            {
                this.lastWrapPoint = -1;
                if (this.lineItems != null)
                {
                    for (int itemIdx = this.lineItems.Count - 1; itemIdx >= 0; itemIdx--)
                    {
                        LineItem item = this.lineItems[itemIdx];
                        if (item.CanWrapAfterThisItem)
                        {
                            this.lastWrapPoint = itemIdx + 1;
                            break;
                        }

                        // Use element without space, but cut off specifically
                        // with ContainsBreakpoint
                        if (item.ContainsBreakPoint)
                        {
                            this.lastWrapPoint = itemIdx;
                            break;
                        }
                    }
                }
            }
            #region LineNumber

            internal int LineNumber
            {
                get { return this.lineNumber; }
            }

            #endregion LineNumber

            #region BumpLineNumber

            internal void BumpLineNumber()
            {
                this.lineNumber++;
            }

            #endregion BumpLineNumber

            /// <summary>
            /// Moves the line to top and takes its horizontal bounds from the clear area at that
            /// height, then rebuilds the wrap point and baselines from the items that remain.
            /// </summary>
            internal void Initialize(int top, bool clearLineItems, ref PositionElementsInfo info)
            {
                this.top = top;

                Rectangle lineClearArea;
                // The band height is the line's height before the rebuild (at least 1), so a line
                // carrying tall items is checked against floats over its full height.
                this.hasFloatingObjects = info.GetAvailableHorizArea(top, Math.Max(1, this.Height), out lineClearArea);
                this.layoutAreaLeft = lineClearArea.Left;
                this.layoutAreaRight = lineClearArea.Right;
                this.right = this.layoutAreaLeft;

                if (null != this.lineItems && clearLineItems)
                    this.lineItems.Clear();

                // The wrap point is recomputed because the carried-over items now start at index
                // 0.
                this.InitializeLastWrapPoint();

                // Recalc base lines
                this.RecalcBaseLinesAndRight();

                // Line numbers start at 1 and are advanced only by BumpLineNumber.
                if (this.lineNumber == 0)
                    this.lineNumber = 1;
            }

            #region LogicalLineEnded

            /// <summary>
            /// True if we finished positioning all hard-wrapped elements of the current LineInfo, which may be multiple lines
            /// </summary>
            internal bool LogicalLineEnded
            {
                get { return logicalLineEnded; }
                set { logicalLineEnded = value; }
            }

            #endregion LogicalLineEnded

            #region WillLastItemMoveToNextLineOnWrap

            /// <summary>
            /// True when some item before the last already allows a wrap after it, so a wrap there
            /// would move the last item to the next line; AddLineItem uses this to delay caching
            /// such items.
            /// </summary>
            internal bool WillLastItemMoveToNextLineOnWrap( )
            {
                if ( LineItems.Count == 0 )
                    return false;

                IEnumerable<LineItem> previousItems = LineItems.Take(LineItems.Count - 1);

                foreach (LineItem item in previousItems)
                {
                    if (item.CanWrapAfterThisItem)
                        return true;
                }

                return false;
            }
            #endregion // WillLastItemMoveToNextLineOnWrap

            #endregion Properties
        }

        #endregion Properties
    }
}
