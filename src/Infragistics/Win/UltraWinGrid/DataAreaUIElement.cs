/*
 * Lays out a grid's data area. It sizes the row and column scroll regions to fill this element's
 * rectangle, then builds one child intersection element for each visible pair of row and column
 * regions. Around those it adds splitter bars, split boxes, scrollbars, scrollbar corners and
 * splitter intersections. Child elements from the previous layout pass are kept as a pool and
 * reused by type, and any left over are disposed at the end. A flag shared across passes records
 * whether any vertical scrollbar was shown, so column metrics are marked dirty when that changes.
 * The element also supplies accessibility and UI Automation objects.
 */
namespace Infragistics.Win.UltraWinGrid
{
    using System;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Windows.Forms;

    using Infragistics.Shared;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;

    /// <summary>
    /// The layout is fixed at construction and is also the primary context. The Rect setter
    /// re-verifies the children as soon as the rectangle changes, so they are positioned before
    /// painting.
    /// </summary>
    public class DataAreaUIElement : UIElement
    {
        #region Nested type: DataAreaUIElementUiaProviderStub

        /// <summary>
        /// UI Automation provider for the data area. It reports a constant automation id, the
        /// Custom control type and keyboard focusability.
        /// </summary>
        internal class DataAreaUIElementUiaProviderStub : UIElementUIAProviderStub
        {
            internal DataAreaUIElementUiaProviderStub(DataAreaUIElement dataAreaUIElement)
                : base(dataAreaUIElement)
            { }

            public DataAreaUIElement DataAreaUIElement
            {
                // The cast yields null if the context is not a DataAreaUIElement.
                get { return this.Context as DataAreaUIElement; }
            }

            protected override string GetAutomationId()
            {
                return "Data Area";
            }

            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.Custom;
            }

            protected override bool GetIsKeyboardFocusable()
            {
                return true;
            }
        }

        #endregion Nested type: DataAreaUIElementUiaProviderStub

        /// <summary>
        /// Marks this element as taking part in UI Automation. Its provider comes from
        /// CreateUIAutomationProvider below.
        /// </summary>
        public override bool IsUiaElement
        {
            get { return true; }
        }

        protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
        {
            // A new stub is built on every call, and only its Provider is returned.
            return new DataAreaUIElementUiaProviderStub(this).Provider;
        }

        /// <summary>
        /// Created lazily by AccessibilityInstance and cached once a grid control is found.
        /// </summary>
        private AccessibleObject accessibilityObject = null;
        /// <summary>
        /// Reset to false at the start of every PositionChildElements pass.
        /// </summary>
        internal bool dontUseUseScrollWindow;

        private UltraGridLayout layout;
        /// <summary>
        /// Holds the value haSSSSVerticalScrollbar had at the end of the previous positioning pass,
        /// so the next pass can detect a change.
        /// </summary>
        internal bool haDDDDVerticalScrollbar = true;
        /// <summary>
        /// Cleared at the start of each positioning pass, then OR-ed with every vertical scrollbar
        /// decision made in AddIntersectionHelper. It ends up true if any region shows one.
        /// </summary>
        private bool haSSSSVerticalScrollbar = true;


        /// <summary>
        /// Nested class: DataAreaAccessibleObject 
        /// </summary>
        public class DataAreaAccessibleObject : Infragistics.Win.UIElementAccessibleObject
        {
            /// <summary>
            /// Exposed with the Grouping role and a localized name taken from the string resources.
            /// </summary>
            public DataAreaAccessibleObject(DataAreaUIElement dataAreaElement)
                : base(dataAreaElement, AccessibleRole.Grouping,
                SR.GetString("AccessibleName_DataArea"))
            {
            }

            /// <summary>
            /// Always reports that no child is selected.
            /// </summary>
            public override AccessibleObject GetSelected()
            {
                return null;
            }

            /// <summary>
            /// Selection requests are ignored.
            /// </summary>
            public override void Select(AccessibleSelection flags)
            {
            }

            /// <summary>
            /// Returns the grid this accessibility object is associated with.
            /// </summary>
            public UltraGridBase Grid
            {
                get
                {
                    // Walks up the element tree to the grid element. Returns null when there is no
                    // such ancestor.
                    UltraGridUIElement gridElement = this.UIElement.GetAncestor(typeof(UltraGridUIElement)) as UltraGridUIElement;

                    if (gridElement != null)
                        return gridElement.Grid;

                    return null;
                }
            }
        }

        /// <summary>
        /// DataAreaUIElement constructor
        /// </summary>
        public DataAreaUIElement(UIElement parent, UltraGridLayout layout)
            : base(parent)
        {
            // The layout supplies every scroll region and size setting read while positioning
            // children.
            this.layout = layout;

            this.PrimaryContext = layout;
        }

        /// <summary>
        /// Determines where recursive searching of descendants should terminate. This should optimize recursion 
        /// and result in faster performance.
        /// </summary>
        /// <returns></returns>
        protected override bool ContinueDescendantSearch(Type type, object[] contexts)
        {
            // Never search the descendants of these elements since we know there won't be what we're looking
            // for in them.
            //
            if (typeof(GroupByBoxUIElement) == type ||
                typeof(AddNewBoxUIElement) == type ||
                typeof(CaptionAreaUIElement) == type)
            {
                // Elements of these types hold no data-area content, so searching below them is
                // skipped.
                return false;
            }

            // A null contexts array or null entries are skipped. Any single GroupByBox or
            // AddNewBox context ends the search, even if other contexts are present.
            if (contexts != null)
            {
                for (int i = 0; i < contexts.Length; i++)
                {
                    object contextObject = contexts[i];

                    if (null != contextObject)
                    {
                        if (contextObject is GroupByBox || contextObject is AddNewBox)
                            return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Accesses the UltraGrid layout
        /// </summary>
        public UltraGridLayout Layout
        {
            get
            {
                return this.layout;
            }
        }

        /// <summary>
        /// If recursive is true, calls VerifyChlidElement recursively starting with the topmost
        /// </summary>
        /// <param name="recursive">If true, calls VerifyChlidElement recursively starting with the topmost</param>
        protected override void VerifyChildElements(ControlUIElementBase controlElement, bool recursive)
        {
            // In the recursive case there is first a non-recursive base pass. Then the visible
            // rows and headers of every non-hidden region are regenerated, and finally the
            // recursive base pass runs. The non-recursive case goes straight to the base call.
            if (recursive)
            {
                base.VerifyChildElements(controlElement, false);

                UltraGridLayout layout = this.Layout;

                // These are most likely already up-to-date, but if ever there's
                // a case where they are not, we should make them so now
                // before the elements get verified.
                // 
                int i;
                RowScrollRegion rsr;

                for (i = 0; i < layout.RowScrollRegions.Count; i++)
                {
                    rsr = layout.RowScrollRegions[i];

                    if (false == rsr.Hidden)
                        rsr.RegenerateVisibleRows();
                }

                for (i = 0; i < layout.ColScrollRegions.Count; i++)
                {
                    ColScrollRegion csr = layout.ColScrollRegions[i];

                    if (false == csr.Hidden)
                        csr.RegenerateVisibleHeaders();
                }
            }

            // Runs in both cases; when recursive, it comes after the regions have been
            // regenerated.
            base.VerifyChildElements(controlElement, recursive);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        protected override void PositionChildElements()
        {
            this.dontUseUseScrollWindow = false;

            // Starts false, and AddIntersectionHelper sets it if any intersection gets a vertical
            // scrollbar.
            this.haSSSSVerticalScrollbar = false;

            // Region origins and extents must be set before the intersections are built, because
            // every intersection rectangle is derived from them.
            ResizeRowScrollRegions();
            ResizeColScrollRegions();

            UltraGridLayout layout = this.Layout;
            layout.ColScrollRegions.InitializeMetrics();

            // The previous children become a reuse pool. Clearing the field makes ChildElements
            // start empty, and lets the null check after the loops tell whether anything was
            // added.
            UIElementsCollection oldElements = this.ChildElements;

            this.childElementsCollection = null;

            Rectangle rectInsideBorders = this.RectInsideBorders;

            RowScrollRegion rsrPrevious = null;
            ColScrollRegion csrPrevious = null;
            // The last visible regions are stretched to the right and bottom edges, even when
            // their extent is smaller.
            RowScrollRegion rsrLastVis = (RowScrollRegion)layout.RowScrollRegions.LastVisibleRegion;
            ColScrollRegion csrLastVis = (ColScrollRegion)layout.ColScrollRegions.LastVisibleRegion;

            //if in print layout, there is only one row scroll region and one col scroll region
            //0 is the index of the first (and only) element in these scroll region collections
            if (this.Layout.IsPrintLayout)
            {
                // A print layout uses only the first row and column region. It gets a single
                // intersection with no splitters, split boxes or scrollbars, and returns early.
                RowScrollRegion rsr = this.Layout.RowScrollRegions[0];
                ColScrollRegion csr = this.Layout.ColScrollRegions[0];

                RowColRegionIntersectionUIElement riUIElem1;
                riUIElem1 = (RowColRegionIntersectionUIElement)UIElement.ExtractExistingElement(oldElements, typeof(RowColRegionIntersectionUIElement), true);
                if (riUIElem1 == null)
                {
                    riUIElem1 = new RowColRegionIntersectionUIElement(this);
                }

                riUIElem1.Initialize(rsr, csr);
                this.ChildElements.Add(riUIElem1);

                Rectangle r2 = this.RectInsideBorders;
                Rectangle r3 = r2;
                // Moves the rectangle so its left edge lands on the column origin and its top on
                // the row origin. For example, with r2.Left = 2 and csr.Origin = 50, it shifts by
                // 48 to Left = 50.
                r3.Offset(csr.Origin - r2.Left, rsr.Origin - r2.Top);
                r3.Width = csr.Extent;
                r3.Height = rsr.Extent;

                // Clips the intersection so it never extends past the area inside the borders.
                r3.Intersect(r2);
                riUIElem1.Rect = r3;

                return;
            }

            RowScrollRegion rsr1;

            // Go through all the row scroll regions
            //
            for (int i = 0; i < layout.RowScrollRegions.Count; i++)
            {
                rsr1 = layout.RowScrollRegions[i];

                // Hidden regions get no intersection, and they do not change rsrPrevious.
                if (rsr1.Hidden)
                    continue;

                // A region starting at or below the bottom edge cannot be seen, and the later ones
                // are not laid out either.
                if (rsr1.Origin >= rectInsideBorders.Bottom)
                    break;

                bool lastVerticalRegion = false;

                RowScrollRegion rsrNext = null;

                // Looks at the next region by index, even if that region is hidden. If it starts
                // at or below the bottom edge, the current region is treated as the last one and
                // stretched to the bottom.
                if (1 + i < layout.RowScrollRegions.Count)
                    rsrNext = layout.RowScrollRegions[1 + i];

                if (rsrNext != null &&
                    rsrNext.Origin >= rectInsideBorders.Bottom)
                {
                    lastVerticalRegion = true;
                }

                // Resetting this per row means the first column of each row has no previous
                // column. That is the condition for adding a row splitter bar.
                csrPrevious = null;

                // Go through all the col scroll regions
                //
                for (int j = 0; j < layout.ColScrollRegions.Count; j++)
                {
                    ColScrollRegion csr = layout.ColScrollRegions[j];

                    if (csr.Hidden)
                        continue;

                    // Columns starting at or past the right edge end this row's loop.
                    if (csr.Origin >= rectInsideBorders.Right)
                        break;

                    bool lastHorizontalRegion = false;

                    ColScrollRegion csrNext = null;

                    if (1 + j < layout.ColScrollRegions.Count)
                        csrNext = layout.ColScrollRegions[1 + j];

                    if (csrNext != null &&
                        csrNext.Origin >= rectInsideBorders.Right)
                    {
                        lastHorizontalRegion = true;
                    }

                    // The last flags are true if the next region lies beyond the edge, or if this
                    // is the last visible region.
                    AddIntersectionHelper(oldElements,
                        rsr1, csr,
                        rsrPrevious, csrPrevious,
                        lastVerticalRegion ? true : rsrLastVis == rsr1,
                        lastHorizontalRegion ? true : csrLastVis == csr);

                    csrPrevious = csr;
                }

                // save the previous rsr
                //
                rsrPrevious = rsr1;
            }

            // Nothing was added, for example when the first visible row region starts at or below
            // the bottom. In that case the first visible pair is laid out to fill the whole area.
            if (null == this.childElementsCollection)
            {
                AddIntersectionHelper(oldElements, (RowScrollRegion)layout.RowScrollRegions.FirstVisibleRegion, (ColScrollRegion)layout.ColScrollRegions.FirstVisibleRegion, null, null, true, true);
            }

            // add a splitter intersection element for each pair of row and col
            // splitter bar elements
            //
            for (int i = 0; i < this.childElementsCollection.Count; i++)
            {
                // Pairs every row splitter bar with every column splitter bar, adding one
                // intersection for each pair. Two row bars and one column bar give two
                // intersections. Added elements are of a different type, so they are never matched
                // while the loop is still running.
                if (this.childElementsCollection[i].GetType() == typeof(RowSplitterBarUIElement))
                {
                    for (int j = 0; j < this.childElementsCollection.Count; j++)
                    {
                        if (this.childElementsCollection[j].GetType() == typeof(ColSplitterBarUIElement))
                        {
                            SplitterIntersectionUIElement rcSplitElem;
                            // Reuses a pooled splitter intersection when one exists. New ones are
                            // built as RowColSplitterIntersectionUIElement. Both paths pass the
                            // column bar first and the row bar second.
                            rcSplitElem = (SplitterIntersectionUIElement)UIElement.ExtractExistingElement(
                                oldElements, typeof(SplitterIntersectionUIElement), true);

                            if (rcSplitElem == null)
                            {
                                rcSplitElem = new RowColSplitterIntersectionUIElement(
                                    this, (SplitterUIElement)this.childElementsCollection[j], (SplitterUIElement)this.childElementsCollection[i]);
                            }
                            else
                            {
                                rcSplitElem.Initialize(
                                    (SplitterUIElement)this.childElementsCollection[j], (SplitterUIElement)this.childElementsCollection[i]);
                            }

                            this.ChildElements.Add(rcSplitElem);
                        }
                    }
                }
            }

            // Pooled elements that were not reused in this pass are disposed here.
            oldElements.DisposeElements();

            // if we removed or added scrollbars then we need to refresh the
            // metrics
            if (this.haDDDDVerticalScrollbar != this.haSSSSVerticalScrollbar)
                this.Layout.ColScrollRegions.DirtyMetrics(false);

            // Records this pass's result. The comparison just before it marks column metrics dirty
            // when vertical scrollbars appeared or disappeared since the previous pass.
            this.haDDDDVerticalScrollbar = this.haSSSSVerticalScrollbar;
        }

        /// <summary>
        /// Adds the intersection for one row/column region pair, plus any splitter bars, split
        /// boxes, scrollbars and scrollbar corner it needs. Each is reused from the pool by type
        /// where possible. Returns the intersection, or null if either region or the layout is
        /// null.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private RowColRegionIntersectionUIElement AddIntersectionHelper(
            UIElementsCollection oldElements,
            RowScrollRegion rsr, ColScrollRegion csr,
            RowScrollRegion rsrPrevious, ColScrollRegion csrPrevious,
            bool lastVisibleRsr, bool lastVisibleCsr)
        {
            if (null == rsr)
                return null;

            if (null == csr)
                return null;

            UltraGridLayout layout = this.Layout;

            if (null == layout)
                return null;

            // try and grab one from the old elements since we want
            // to reuse the splitter elements
            //
            RowColRegionIntersectionUIElement rcRegElem = (RowColRegionIntersectionUIElement)UIElement.ExtractExistingElement(oldElements, typeof(RowColRegionIntersectionUIElement), true);

            // create a new one if there are none in the cache
            //
            if (rcRegElem == null)
                rcRegElem = new RowColRegionIntersectionUIElement(this);

            // A reused element is re-initialized with the new regions before being added back.
            rcRegElem.Initialize(rsr, csr);

            this.ChildElements.Add(rcRegElem);

            Rectangle r2 = this.RectInsideBorders;
            Rectangle r3 = r2;
            r3.Offset(csr.Origin - r2.Left, rsr.Origin - r2.Top);
            r3.Width = csr.Extent;
            r3.Height = rsr.Extent;

            // The last column is stretched to the right edge whatever its extent: with r2.Right =
            // 500 and r3.Left = 320 the width becomes 180.
            if (lastVisibleCsr)
                r3.Width = r2.Right - r3.Left;

            if (lastVisibleRsr)
                r3.Height = r2.Bottom - r3.Top;

            r3.Intersect(r2);


            // These all stay zero unless the grid is an UltraGrid. Then no splitter bars are
            // created and split boxes take no width or height.
            int colSplitBoxWidth = 0, rowSplitBoxHeight = 0, colSplitterBarWidth = 0, rowSplitterBarHeight = 0;

            if (this.Layout.Grid is UltraGrid)
            {
                colSplitBoxWidth = layout.ColScrollRegionSplitBoxWidthResolved;
                rowSplitBoxHeight = layout.RowScrollRegionSplitBoxHeightResolved;
                colSplitterBarWidth = layout.ColScrollRegionSplitterBarWidthResolved;
                rowSplitterBarHeight = layout.RowScrollRegionSplitterBarHeightResolved;

                // A column splitter bar is added only in the first visible row (no previous row),
                // and only in front of every column after the first. It sits just left of r3 and
                // is as tall as this whole element, so it spans all rows.
                if (rsrPrevious == null && csrPrevious != null)
                {
                    ColSplitterBarUIElement prevCSBUIElem = (ColSplitterBarUIElement)UIElement.ExtractExistingElement(
                        oldElements, typeof(ColSplitterBarUIElement), true);

                    if (prevCSBUIElem == null)
                        prevCSBUIElem = new ColSplitterBarUIElement(this);


                    prevCSBUIElem.initialize(csrPrevious);

                    this.ChildElements.Add(prevCSBUIElem);

                    prevCSBUIElem.Rect = new Rectangle(
                        r3.Left - colSplitterBarWidth, r3.Top,
                        colSplitterBarWidth, this.Rect.Height);
                }

                // A row splitter bar is added only in the first column of every row after the
                // first. It sits just above r3 and is as wide as this whole element.
                if (csrPrevious == null && rsrPrevious != null)
                {
                    RowSplitterBarUIElement prevRSBUIElem = (RowSplitterBarUIElement)UIElement.ExtractExistingElement(
                        oldElements, typeof(RowSplitterBarUIElement), true);

                    if (prevRSBUIElem == null)
                        prevRSBUIElem = new RowSplitterBarUIElement(this);

                    prevRSBUIElem.initialize(rsrPrevious);

                    this.ChildElements.Add(prevRSBUIElem);

                    prevRSBUIElem.Rect = new Rectangle(
                        r3.Left, r3.Top - rowSplitterBarHeight,
                        this.Rect.Width, rowSplitterBarHeight);
                }
            }

            // now create the scrollbars if the scroll regions say so.
            Rectangle rsb = new Rectangle(0, 0, 0, 0);
            Rectangle csb = new Rectangle(0, 0, 0, 0);

            bool showHorizontalScrollbar = false;
            bool showVerticalScrollbar = false;

            // Only the bottom row of regions can carry a horizontal scrollbar, and only if its
            // column region says one will be shown.
            showHorizontalScrollbar = lastVisibleRsr ? csr.WillScrollbarBeShown() : false;

            if (showHorizontalScrollbar)
            {
                // The scrollbar strip is cut from the bottom of r3. With height 300 and bar height
                // 17, r3 keeps 283, and rsb covers the last 17 pixels.
                rsb = r3;

                int scrollRegionHeight = layout == null
                        ? ScaledSystemInformation.GetHorizontalScrollBarHeight(null)
                        : layout.HorizontalScrollBarHeightResolved;

                r3.Height = r3.Height - scrollRegionHeight;
                rsb.Height = scrollRegionHeight;
                rsb.Offset(0, r3.Height);

                // if rows are not displayed, we need to shift the col scrollbar
                // by the required size
                //
                if (csrPrevious == null && csr.Layout.ColScrollRegions.IsSplitBoxVisible)
                {
                    Rectangle bounds = rsb;
                    bounds.Width = colSplitBoxWidth;
                    rsb.Width -= colSplitBoxWidth;
                    rsb.Offset(colSplitBoxWidth, 0);
                    ColSplitBoxUIElement csbUIElem =
                        (ColSplitBoxUIElement)UIElement.ExtractExistingElement(oldElements,
                        typeof(ColSplitBoxUIElement), true);

                    if (csbUIElem == null)
                        csbUIElem = new ColSplitBoxUIElement(this, csr.Layout.ColScrollRegions);

                    this.ChildElements.Add(csbUIElem);
                    csbUIElem.Rect = bounds;
                }
            }

            // Only the rightmost column of regions can carry a vertical scrollbar, and only if its
            // row region says one will be shown.
            showVerticalScrollbar = lastVisibleCsr ? rsr.WillScrollbarBeShown() : false;

            // Accumulates across every intersection in the pass. One vertical scrollbar anywhere
            // is enough to set the flag.
            this.haSSSSVerticalScrollbar = this.haSSSSVerticalScrollbar || showVerticalScrollbar;

            if (showVerticalScrollbar)
            {
                // The strip is cut from the right side of r3, after any horizontal strip was
                // already removed. This makes csb end exactly where the horizontal bar begins.
                csb = r3;

                int scrollRegionWidth = layout == null
                        ? ScaledSystemInformation.GetVerticalScrollBarWidth(null)
                        : layout.VerticalScrollBarWidthResolved;

                r3.Width = r3.Width - scrollRegionWidth;
                csb.Width = scrollRegionWidth;
                csb.Offset(r3.Width, 0);

                // With both bars, the horizontal bar is shortened so it ends at the vertical bar's
                // left edge. The corner element fills the square below the vertical bar and right
                // of the horizontal bar.
                if (showHorizontalScrollbar)
                {
                    // make sure we don't overlap the vertical scrollbar
                    rsb.Width -= csb.Width;

                    Rectangle bounds = new Rectangle(rsb.Right,
                        csb.Bottom, csb.Width, rsb.Height);

                    GridScrollbarIntersectionUIElement gsIntUIElem =
                        (GridScrollbarIntersectionUIElement)UIElement.ExtractExistingElement(oldElements,
                        typeof(GridScrollbarIntersectionUIElement), true);

                    if (gsIntUIElem == null)
                        gsIntUIElem = new GridScrollbarIntersectionUIElement(this);

                    this.ChildElements.Add(gsIntUIElem);
                    gsIntUIElem.Rect = bounds;
                }

                // if cols are not displayed, we need to shift the row scrollbar
                // by the required size
                //
                if (rsrPrevious == null && csr.Layout.RowScrollRegions.IsSplitBoxVisible)
                {
                    Rectangle bounds = csb;
                    bounds.Height = rowSplitBoxHeight;
                    csb.Height -= rowSplitBoxHeight;
                    csb.Offset(0, rowSplitBoxHeight);
                    RowSplitBoxUIElement rsbUIElem =
                        (RowSplitBoxUIElement)UIElement.ExtractExistingElement(oldElements,
                        typeof(RowSplitBoxUIElement), true);

                    if (rsbUIElem == null)
                        rsbUIElem = new RowSplitBoxUIElement(this, csr.Layout.RowScrollRegions);



                    this.ChildElements.Add(rsbUIElem);
                    rsbUIElem.Rect = bounds;
                }
            }

            // The scrollbar element is initialized with the region whether it is reused or new.
            // Its final rectangle is also stored on the column region.
            if (showHorizontalScrollbar)
            {
                // create the scrollbar and add it to the collection
                ColScrollbarUIElement csbUIElement
                    = (ColScrollbarUIElement)UIElement.ExtractExistingElement(oldElements,
                    typeof(ColScrollbarUIElement), true);

                if (csbUIElement == null)
                    csbUIElement = new ColScrollbarUIElement(this, csr.ScrollBarInfo);

                csbUIElement.initialize(csr, csr.ScrollBarInfo);
                this.ChildElements.Add(csbUIElement);

                csbUIElement.Rect = rsb;

                csr.ScrollbarRect = rsb;
            }
            else if (csr != null & lastVisibleRsr)
            {
                // The bottom row without a horizontal bar clears the stored rectangle. Other rows
                // leave it untouched, so it reflects the bottom row.
                csr.ScrollbarRect = Rectangle.Empty;
            }

            if (showVerticalScrollbar)
            {
                RowScrollbarUIElement rsbUIElement =
                    (RowScrollbarUIElement)UIElement.ExtractExistingElement(oldElements,
                    typeof(RowScrollbarUIElement), true);

                if (rsbUIElement == null)
                    rsbUIElement = new RowScrollbarUIElement(this, rsr.ScrollBarInfo);

                rsbUIElement.initialize(rsr, rsr.ScrollBarInfo);
                this.ChildElements.Add(rsbUIElement);

                rsbUIElement.Rect = csb;

                // The row region keeps the final vertical scrollbar rectangle.
                rsr.ScrollbarRect = csb;
            }
            else if (csr != null & lastVisibleCsr)
            {
                // The rightmost column without a vertical bar clears the row region's stored
                // rectangle.
                rsr.ScrollbarRect = Rectangle.Empty;
            }

            // Set last, so the intersection excludes any scrollbar strips carved out above.
            rcRegElem.Rect = r3;

            return rcRegElem;
        }

        protected override bool ClipSelf
        {
            get
            {
                // Children are clipped to this element's bounds.
                return true;
            }
        }

        public override System.Drawing.Rectangle Rect
        {
            get
            {
                // Reads the backing field directly.
                return this.rectValue;
            }

            set
            {
                // Resize children when the rect is set so that they are
                // positioned before the grid gets painted.
                // 
                base.Rect = value;
                // Non-recursive verification right after the rectangle changes, so children match
                // the new size before painting.
                this.VerifyChildElements(this.ControlElement, false);
            }
        }

        /// <summary>
        /// Stacks the visible row regions from the top of Rect, leaving a splitter-bar gap after
        /// each one. Hidden regions get origin and extent 0 and take no gap. The last visible
        /// region absorbs the remaining height. For example, height 400, bar 4 and extents 150 and
        /// 100 give origins 0 and 154. The last extent becomes 100 + 400 - 254 = 246, ending at
        /// 400.
        /// </summary>
        protected void ResizeRowScrollRegions()
        {
            UltraGridLayout layout = this.Layout;
            Rectangle rect = this.Rect;

            int origin = rect.Top;
            int totalExtent = 0;

            int splitterBarHeight = layout.RowScrollRegionSplitterBarHeightResolved;

            foreach (RowScrollRegion rsr in layout.RowScrollRegions)
            {
                if (rsr.Hidden)
                {
                    rsr.SetOriginAndExtent(0, 0);
                    continue;
                }

                totalExtent += rsr.Extent;

                if (rsr.IsLastVisibleRegion)
                {
                    rsr.SetOriginAndExtent(origin, rsr.Extent + rect.Height - totalExtent);
                }
                else
                {
                    rsr.SetOriginAndExtent(origin, rsr.Extent);
                }

                // Reads the extent just set, so the next origin follows the adjusted size.
                origin += (rsr.Extent + splitterBarHeight);
                totalExtent += splitterBarHeight;
            }
        }

        /// <summary>
        /// Same scheme horizontally. Visible column regions are placed left to right with
        /// splitter-bar gaps, and the last visible one takes the remaining width of Rect.
        /// </summary>
        protected void ResizeColScrollRegions()
        {
            UltraGridLayout layout = this.Layout;
            Rectangle rect = this.Rect;

            int origin = rect.Left;
            int totalExtent = 0;

            int splitterBarWidth = layout.ColScrollRegionSplitterBarWidthResolved;

            foreach (ColScrollRegion csr in layout.ColScrollRegions)
            {
                if (csr.Hidden)
                {
                    csr.SetOriginAndExtent(0, 0);
                    continue;
                }

                totalExtent += csr.Extent;

                if (csr.IsLastVisibleRegion)
                {
                    csr.SetOriginAndExtent(origin, csr.Extent + rect.Width - totalExtent);
                }
                else
                {
                    csr.SetOriginAndExtent(origin, csr.Extent);
                }

                origin += (csr.Extent + splitterBarWidth);
                totalExtent += splitterBarWidth;
            }
        }

        /// <summary>
        /// The back color is drawn elsewhere, so nothing is drawn here.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // don't do anything since we do our own backcolor in the
            // DrawAreaUIElement
        }

        /// <summary>
        /// No image background is drawn for this element.
        /// </summary>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
        }

        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // No border is drawn, so RectInsideBorders spans the full rectangle.
                return UIElementBorderStyle.None;
            }
        }

        public override Border3DSide BorderSides
        {
            // Zero means no border sides.
            get { return 0; }
        }


        /// <summary>
        /// Determines whether the Data Area element will participate in a RowLayoutColumnDesigner search. Overridden in the Data Area element subclass.
        /// </summary> 
        protected internal virtual bool RowLayoutDesignerElement
        {
            get
            {
                // The base element never takes part in that search, and subclasses can override
                // this.
                return false;
            }
        }


        public override AccessibleObject AccessibilityInstance
        {
            get
            {
                // Stays null, and is retried on the next call, until a grid element ancestor with
                // a non-null grid control exists. After that the instance is cached.
                if (this.accessibilityObject == null)
                {
                    UltraGridUIElement grid = this.GetAncestor(typeof(UltraGridUIElement)) as UltraGridUIElement;

                    if (grid != null)
                    {
                        UltraGridBase gridControl = grid.Grid;

                        if (gridControl != null)
                            this.accessibilityObject = gridControl.CreateAccessibilityInstance(this);
                    }
                }

                return this.accessibilityObject;
            }
        }

        /// <summary>
        /// <p class="body">This method is used to invalidate this element's cache. The Grid's paint event handler calls this method to ensure all the elements manually draws itself.</p>
        /// </summary>
        public override void Invalidate(bool update)
        {
            // if running through the export, prevent the control from drawing 
            if (this.layout.IsExportLayout)
                return;

            // An export layout returns before this line, so it never invalidates or draws.
            base.Invalidate(update);
        }

    }
}
