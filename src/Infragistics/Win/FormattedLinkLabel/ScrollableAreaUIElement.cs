/*
 * Shows part of a larger client element through a viewport, with optional scrollbars on the right
 * and bottom edges. The offset is held in scrollDelta, which is zero or negative on each axis.
 * Scrollbar events, Scroll, ScrollSmallChange and ScrollClientRectIntoView all end in
 * SetScrollDelta. SetScrollDelta clamps the offset, moves the client element through
 * OffsetClientElem and syncs the scrollbars back. PositionChildElements places a clipping
 * container over the viewport, the visible scrollbars and a corner filler, then reapplies the
 * offset. The visibility flags must be set before layout, because only they decide whether a
 * scrollbar takes space from the viewport.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;
using System.Drawing;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Touch;

namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// This element serves as a viewport onto a single, much larger element.
    /// </summary>
    public class ScrollableAreaUIElement : UIElement
    {
        #region Private Vars

        /// <summary>
        /// The large element being viewed; the constructor rejects null, so every layout and scroll
        /// calculation can read its Rect.
        /// </summary>
        private UIElement clientElem;
        /// <summary>
        /// Created on first access through ContainerElem and then reused across layouts.
        /// </summary>
        private ScrollableAreaUIElement.ContainerElement containerElem;

        /// <summary>
        /// Allocated lazily by the HorizScrollbarInfo and VertScrollbarInfo properties. Code that
        /// reads these fields directly checks for null, so it never allocates them as a side
        /// effect.
        /// </summary>
        private ScrollBarInfo horizScrollbarInfo;
        private ScrollBarInfo vertScrollbarInfo;
        /// <summary>
        /// Offset of the client's top-left corner from the viewport's top-left corner.
        /// SetScrollDelta keeps each axis within [viewport size - client size, 0]; for example, a
        /// 100-wide viewport over a 300-wide client allows X from -200 to 0.
        /// </summary>
        private Point scrollDelta = Point.Empty;

        /// <summary>
        /// Created on the first layout in which the matching scrollbar is visible, then reused by
        /// later layouts.
        /// </summary>
        private Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement horizScrollbarElem;
        private Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement vertScrollbarElem;

        /// <summary>
        /// Stored only; nothing here computes them. ViewPort and PositionChildElements read them to
        /// reserve space for each scrollbar.
        /// </summary>
        private bool horizScrollbarVisible;
        private bool vertScrollbarVisible;
        /// <summary>
        /// Blocks re-entry into PositionChildElements while it calls SetScrollDelta and
        /// OffsetClientElem, which can dirty and invalidate elements.
        /// </summary>
        private bool inPositionChildElements;
        /// <summary>
        /// Set while a scrollbar event is being applied. Nested scroll events are then ignored, and
        /// ResetScrollbarValues does not write values back into the scrollbar that raised the
        /// event.
        /// </summary>
        private bool inOnScrollbarScrolled;


        #endregion Private Vars

        #region Constructor

        internal ScrollableAreaUIElement(UIElement parent, UIElement clientElem)
            : base(parent)
        {
            if (clientElem == null)
                throw new ArgumentNullException();

            this.clientElem = clientElem;
        }

        #endregion Constructor

        #region Properties

        #region ContainerElem

        /// <summary>
        /// Lazily creates the clipping container, with this element as its parent.
        /// </summary>
        public ContainerElement ContainerElem
        {
            get
            {
                if (this.containerElem == null)
                    this.containerElem = new ScrollableAreaUIElement.ContainerElement(this);

                return this.containerElem;
            }
        }

        #endregion ContainerElem

        #region ClientElem

        internal UIElement ClientElem
        {
            get { return this.clientElem; }
        }

        #endregion ClientElem

        #region HorizScrollbarInfo

        private ScrollBarInfo HorizScrollbarInfo
        {
            get
            {
                if (this.horizScrollbarInfo == null)
                {
                    // The Scroll handler is attached once, here, and detached in OnDispose before
                    // the info is disposed.
                    this.horizScrollbarInfo = new ScrollBarInfo(this.Control, System.Windows.Forms.Orientation.Horizontal, null);
                    this.horizScrollbarInfo.Scroll += new ScrollEventHandler(this.OnHorizScrollbarScrolled);
                }

                return this.horizScrollbarInfo;
            }
        }

        #endregion HorizScrollbarInfo

        #region VertScrollbarInfo

        private ScrollBarInfo VertScrollbarInfo
        {
            get
            {
                if (this.vertScrollbarInfo == null)
                {
                    this.vertScrollbarInfo = new ScrollBarInfo(this.Control, System.Windows.Forms.Orientation.Vertical, null);
                    this.vertScrollbarInfo.Scroll += new ScrollEventHandler(this.OnVertScrollbarScrolled);
                }

                return this.vertScrollbarInfo;
            }
        }

        #endregion VertScrollbarInfo

        #region HorizScrollbarVisible

        /// <summary>
        /// The setter only stores the flag and does not re-lay out. A change takes effect on the
        /// next ViewPort read or PositionChildElements pass.
        /// </summary>
        internal bool HorizScrollbarVisible
        {
            get { return this.horizScrollbarVisible; }
            set
            {
                if (this.horizScrollbarVisible != value)
                    this.horizScrollbarVisible = value;
            }
        }

        #endregion HorizScrollbarVisible

        #region VertScrollbarVisible

        internal bool VertScrollbarVisible
        {
            get { return this.vertScrollbarVisible; }
            set
            {
                if (this.vertScrollbarVisible != value)
                    this.vertScrollbarVisible = value;
            }
        }

        #endregion VertScrollbarVisible

        #region VertScrollbarWidth

        /// <summary>
        /// Uses the application-styling width when the control element has a component role,
        /// passing the scrollbar look only if one is already allocated; otherwise it uses scaled
        /// system metrics. With touch metrics on, the width grows to at least the optimal touch
        /// width, so a 17-pixel bar with a 24-pixel touch size becomes 24.
        /// </summary>
        internal int VertScrollbarWidth
        {
            get
            {
                ControlUIElementBase controlElem = this.ControlElement;
                ComponentRole componentRole = controlElem == null ? null : controlElem.ComponentRole;
                int width;

                if (componentRole != null)
                {
                    // Reads the field rather than the property, so measuring the width never
                    // creates a ScrollBarInfo or hooks its event.
                    ScrollBarLook look = this.vertScrollbarInfo == null ? null : this.vertScrollbarInfo.GetScrollBarLookIfAllocated();
                    width = ScrollBarLook.GetVerticalScrollBarWidthResolved(controlElem.Control, look, componentRole);
                }
                else
                    width = ScaledSystemInformation.GetVerticalScrollBarWidth(controlElem.Control);

                if (this.AreTouchMetricsEnabled)
                {
                    Size touchSize = TouchUtilities.GetTouchElementSize(controlElem.Control, TouchElementSizes.Optimal);
                    width = Math.Max(width, touchSize.Width);
                }

                return width;
            }
        }

        #endregion VertScrollbarWidth

        #region HorizScrollbarHeight

        /// <summary>
        /// Mirrors VertScrollbarWidth for height: styled height when a component role exists,
        /// otherwise the system metric, raised to the optimal touch height when touch metrics are
        /// enabled.
        /// </summary>
        internal int HorizScrollbarHeight
        {
            get
            {
                ControlUIElementBase controlElem = this.ControlElement;
                ComponentRole componentRole = controlElem == null ? null : controlElem.ComponentRole;
                int height;

                if (componentRole != null)
                {
                    ScrollBarLook look = this.horizScrollbarInfo == null ? null : this.horizScrollbarInfo.GetScrollBarLookIfAllocated();
                    height = ScrollBarLook.GetHorizontalScrollBarHeightResolved(this.Control, look, componentRole);
                }
                else
                    height = ScaledSystemInformation.GetHorizontalScrollBarHeight(controlElem.Control);

                if (this.AreTouchMetricsEnabled)
                {
                    Size touchSize = TouchUtilities.GetTouchElementSize(controlElem.Control, TouchElementSizes.Optimal);
                    height = Math.Max(height, touchSize.Height);
                }

                return height;
            }
        }

        #endregion HorizScrollbarHeight

        #endregion Properties

        #region Context Callbacks

        #region OnHorizScrollbarScrolled

        /// <summary>
        /// Uses the current scrollbar value when no event args are given. int.MinValue tells
        /// OnScrollbarScrolled to leave the vertical offset unchanged.
        /// </summary>
        private void OnHorizScrollbarScrolled(object sender, ScrollEventArgs e)
        {
            int value = e != null ? e.NewValue : this.HorizScrollbarInfo.Value;

            this.OnScrollbarScrolled(value, int.MinValue);
        }

        #endregion OnHorizScrollbarScrolled

        #region OnVertScrollbarScrolled

        /// <summary>
        /// Same as the horizontal handler, but int.MinValue leaves the horizontal offset unchanged.
        /// </summary>
        private void OnVertScrollbarScrolled(object sender, ScrollEventArgs e)
        {
            int value = e != null ? e.NewValue : this.VertScrollbarInfo.Value;

            this.OnScrollbarScrolled(int.MinValue, value);
        }

        #endregion OnVertScrollbarScrolled

        #region OnScrollbarScrolled

        /// <summary>
        /// Scrollbar values count up from 0 while scrollDelta moves the client up and left, so each
        /// value is negated; a horizontal value of 40 gives X = -40. An axis passed as int.MinValue
        /// keeps its current offset.
        /// </summary>
        private void OnScrollbarScrolled(int horizScrollbarValue, int vertScrollbarValue)
        {
            if (this.inOnScrollbarScrolled)
                return;

            this.inOnScrollbarScrolled = true;

            try
            {
                Point newScrollDelta = this.scrollDelta;

                if (horizScrollbarValue != int.MinValue)
                    newScrollDelta.X = -horizScrollbarValue;

                if (vertScrollbarValue != int.MinValue)
                    newScrollDelta.Y = -vertScrollbarValue;

                this.SetScrollDelta(newScrollDelta);
            }
            finally
            {
                this.inOnScrollbarScrolled = false;
            }
        }

        #endregion OnScrollbarScrolled
        
        #region Scroll
        
        /// <summary>
        /// Shifts the current offset by the given amounts. SetScrollDelta then clamps the result,
        /// so the return value is false when the shift is fully absorbed at an edge.
        /// </summary>
        internal bool Scroll(int deltaX, int deltaY)
        {
            Point temp = this.scrollDelta;
            temp.Offset(deltaX, deltaY);

            return this.SetScrollDelta(temp);
        }

        #endregion Scroll

        #region OffsetClientElem

        /// <summary>
        /// The client's top-left should sit at the viewport origin plus scrollDelta, and the
        /// element is moved by the difference. For example, viewport X 5, delta -40 and client X 5
        /// give deltaX = -40. The method does nothing when the client is already in place.
        /// </summary>
        private void OffsetClientElem()
        {
            Rectangle viewPort = this.ViewPort;
            Rectangle clientRect = this.clientElem.Rect;

            int deltaX = viewPort.X + this.scrollDelta.X - clientRect.X;
            int deltaY = viewPort.Y + this.scrollDelta.Y - clientRect.Y;

            if (deltaX != 0 || deltaY != 0)
            {
                this.clientElem.Offset(deltaX, deltaY, true);
                this.Invalidate();

				// A spell checker attached to the editor is told, separately for each axis that
				// moved, that scrolling happened. The second argument is false while that axis's
				// thumb is being dragged.
				FormattedTextEditInfo editInfo = (FormattedTextEditInfo)this.GetContext(typeof(FormattedTextEditInfo));
				if (editInfo != null && editInfo.HasSpellCheckerTarget)
				{
					if (deltaX != 0)
						editInfo.SpellCheckerTarget.RaiseScrolled(true, (this.horizScrollbarInfo != null ? !this.horizScrollbarInfo.IsThumbInDrag : true));
					if (deltaY != 0)
						editInfo.SpellCheckerTarget.RaiseScrolled(false, (this.vertScrollbarInfo != null ? !this.vertScrollbarInfo.IsThumbInDrag : true));
				}
            }
        }

        #endregion OffsetClientElem

        #region ViewPort

        /// <summary>
        /// The area inside the borders, less the scrollbar strips. For example, a 200x100 inner
        /// rect with both bars at 17 pixels gives a 183x83 viewport.
        /// </summary>
        internal Rectangle ViewPort
        {
            get
            {
                Rectangle viewPort = this.RectInsideBorders;
                if (this.VertScrollbarVisible)
                    viewPort.Width -= this.VertScrollbarWidth;

                if (this.HorizScrollbarVisible)
                    viewPort.Height -= this.HorizScrollbarHeight;

                return viewPort;
            }
        }

        #endregion ViewPort
        
        #region ScrollDelta

        internal Point ScrollDelta
        {
            get { return this.scrollDelta; }
        }

        #endregion ScrollDelta

        #region CalcScrollDataHelper
 
        #region ScrollClientPointIntoView
        
        /// <summary>
        /// Scrolls the point into view.
        /// </summary>
        /// <param name="pointToScrollIntoView">Point to scroll into view</param>
        /// <returns>True if the scrolling delta moved. False means no scrolling was necessary</returns>
        public bool ScrollClientPointIntoView(Point pointToScrollIntoView)
        {
            // A point is treated as a zero-size rectangle at that location.
            return this.ScrollClientRectIntoView(new Rectangle(pointToScrollIntoView, new Size(0, 0)));
        }

        #endregion ScrollClientPointIntoView
        
        /// <summary>
        /// Returns the offset unchanged when the rectangle is already fully visible. Otherwise the
        /// rectangle is clipped to the client, and the offset shifts just enough to bring the
        /// clipped part's near edge into view. For example, with a viewport spanning 0-100 and a
        /// rect spanning 120-130, X moves by -30. The result is not clamped here; SetScrollDelta
        /// does that.
        /// </summary>
        private Point CalcScrollDataHelper(Rectangle rectToScrollIntoView)
        {
            Rectangle viewPort = this.ViewPort;

            if (viewPort.Contains(rectToScrollIntoView))
                return this.scrollDelta;

            Rectangle intersect = Rectangle.Intersect(rectToScrollIntoView, this.clientElem.Rect);

            Point calculatedScrollDelta = this.scrollDelta;

            if (intersect.X < viewPort.X)
                calculatedScrollDelta.X += viewPort.X - intersect.X;

            else if (intersect.Right > viewPort.Right)
            {
                calculatedScrollDelta.X -= intersect.Right - viewPort.Right;

                if (intersect.X < viewPort.X)
                    calculatedScrollDelta.X += viewPort.X - intersect.X;
            }

            if (intersect.Y < viewPort.Y)
                calculatedScrollDelta.Y += viewPort.Y - intersect.Y;

            else if (intersect.Bottom > viewPort.Bottom)
            {
                calculatedScrollDelta.Y -= intersect.Bottom - viewPort.Bottom;

                if (intersect.Y < viewPort.Y)
                    calculatedScrollDelta.Y += viewPort.Y - intersect.Y;
            }

            return calculatedScrollDelta;
        }

        #endregion CalcScrollDataHelper

        #region ScrollClientRectIntoView

        /// <summary>
        /// Scrolls a rectangle into view.
        /// </summary>
        /// <param name="rectToScrollIntoView">Rectangle to scroll into view.</param>
        /// <returns>True if the scrolling delta moved. False means no scrolling was necessary</returns>
        public bool ScrollClientRectIntoView(Rectangle rectToScrollIntoView)
        {
            // The target offset is computed against the current viewport, then clamped and applied
            // by SetScrollDelta.
            Point newScrollDelta = this.CalcScrollDataHelper(rectToScrollIntoView);

            return this.SetScrollDelta(newScrollDelta);
        }

        #endregion ScrollClientRectIntoView

        #region SetScrollDelta

        /// <summary>
        /// Sets the scroll delta.
        /// </summary>
        /// <param name="newScrollDelta">The new scroll delta</param>
        /// <returns>True if the scrolling delta moved. False means no scrolling was necessary</returns>
        internal bool SetScrollDelta(Point newScrollDelta)
        {
            // Clamps each axis into [viewport - client, 0]. With viewport 100, client 300 and a
            // requested -250, Max gives -200 and Min keeps -200. When the client is smaller than
            // the viewport, the lower bound is positive and Min forces 0, so a small client never
            // scrolls.
            Rectangle viewPort = this.ViewPort;
            Rectangle clientRect = this.clientElem.Rect;

            newScrollDelta.X = Math.Min(0, Math.Max(viewPort.Width - clientRect.Width, newScrollDelta.X));
            newScrollDelta.Y = Math.Min(0, Math.Max(viewPort.Height - clientRect.Height, newScrollDelta.Y));

            if (this.scrollDelta != newScrollDelta)
            {
                // The steps below run only on a real change. They store the offset, move the
                // client, resync the scrollbars (skipped while a scrollbar event is being handled)
                // and dirty the descendants whose positions depend on the offset. The method
                // returns true only in this case.
                this.scrollDelta = newScrollDelta;

                this.OffsetClientElem();
                this.ResetScrollbarValues(false);

                // The scroll delta affects the position of the client element, which affects the
                // position of its children, so we need to dirty those
                this.clientElem.DirtyChildElements();

                UIElement embeddableElem = this.GetAncestor(typeof(FormattedLinkEmbeddableUIElement));

                if (embeddableElem != null)
                {
                    // Make sure that the text is recalculated.
                    embeddableElem.DirtyChildElements();
                }

                return true;
            }

            return false;
        }

        #endregion SetScrollDelta

        #region SetValueHelper

        /// <summary>
        /// Clamps to [Minimum, Maximum + 1 - LargeChange], the highest value at which a full page
        /// still fits; Maximum 300 and LargeChange 100 give 201.
        /// </summary>
        private void SetValueHelper(bool horizScrollbar, int val)
        {
            ScrollBarInfo scrollInfo = horizScrollbar ? this.HorizScrollbarInfo : this.VertScrollbarInfo;

            int minValue = scrollInfo.Minimum;
            int maxValue = scrollInfo.Maximum + 1 - scrollInfo.LargeChange;

            scrollInfo.Value = Math.Max(minValue, Math.Min(maxValue, val));
        }

        #endregion SetValueHelper

        #region ResetScrollbarValuesHelper

        /// <summary>
        /// Maps the client extent to Maximum, the viewport extent (at least 10) to LargeChange and
        /// the negated offset to Value. For example, client 300, viewport 100 and delta -50 give
        /// Maximum 300, LargeChange 100, Value 50 and SmallChange 10. The bar is enabled when the
        /// client overflows or the offset is not zero.
        /// </summary>
        internal void ResetScrollbarValuesHelper(bool horizScrollbar, bool fromPositionChildElems)
        {
            Rectangle viewPort = this.ViewPort;
            Size clientSize = this.clientElem.Rect.Size;
            ScrollBarInfo scrollInfo = horizScrollbar ? this.HorizScrollbarInfo : this.VertScrollbarInfo;

            int maximum = horizScrollbar ? clientSize.Width : clientSize.Height;
            int value = horizScrollbar ? -this.scrollDelta.X : -this.scrollDelta.Y;
            int largeChange = Math.Max(10, horizScrollbar ? viewPort.Width : viewPort.Height);
            int maxValue = maximum + 1 - largeChange;

            scrollInfo.Minimum = 0;

            // A Value above the new Maximum is pulled down before Maximum is assigned, so Value
            // never exceeds Maximum while the range shrinks.
            if (scrollInfo.Value > maximum)
                this.SetValueHelper(horizScrollbar, maximum);

            scrollInfo.Maximum = maximum;

            if (value > maxValue)
                value = maxValue;

            // SetValueHelper clamps with the LargeChange still in place, because the new
            // LargeChange is assigned only after this call.
            this.SetValueHelper(horizScrollbar, value);

            scrollInfo.LargeChange = largeChange;
            scrollInfo.SmallChange = Math.Max(1, scrollInfo.LargeChange / 10);

            if (horizScrollbar)
                scrollInfo.Enabled = clientSize.Width > viewPort.Width || this.scrollDelta.X != 0;
            else
                scrollInfo.Enabled = clientSize.Height > viewPort.Height || this.scrollDelta.Y != 0;
        }

        #endregion ResetScrollbarValuesHelper

        #region ResetScrollbarValues

        /// <summary>
        /// Skipped while a scrollbar event is being applied, so the scrollbar being used is not
        /// rewritten mid-scroll. Only visible bars are updated, vertical first.
        /// </summary>
        internal void ResetScrollbarValues(bool fromPositionChildElems)
        {
            if (this.inOnScrollbarScrolled)
                return;

            if (this.VertScrollbarVisible)
                this.ResetScrollbarValuesHelper(false, fromPositionChildElems);

            if (this.HorizScrollbarVisible)
                this.ResetScrollbarValuesHelper(true, fromPositionChildElems);
        }

        #endregion ResetScrollbarValues

        #region ScrollSmallChange

        /// <summary>
        /// Moves one SmallChange along the axis; leftOrUp negates the step. Nothing happens on an
        /// axis whose ScrollBarInfo has never been allocated.
        /// </summary>
        internal void ScrollSmallChange(bool horizontal, bool leftOrUp)
        {
            if (horizontal)
            {
                if (this.horizScrollbarInfo != null)
                {
                    int delta = this.horizScrollbarInfo.SmallChange;

                    if (leftOrUp)
                        delta = -delta;

                    this.Scroll(delta, 0);
                }
            }
            else
            {
                if (this.vertScrollbarInfo != null)
                {
                    int delta = this.vertScrollbarInfo.SmallChange;

                    if (leftOrUp)
                        delta = -delta;

                    this.Scroll(0, delta);
                }
            }
        }
        
        #endregion ScrollSmallChange

        #endregion Context Callbacks
        
        #region Base Overrides

        #region PositionChildElements

        /// <summary>
        /// Rebuilds the child list on every pass: the clipping container over the viewport, the
        /// visible scrollbars along the right and bottom edges, and a filler in the corner they
        /// share. It then re-clamps the offset against the new sizes, resyncs the scrollbars and
        /// places the client.
        /// </summary>
        protected override void PositionChildElements()
        {
            if (this.inPositionChildElements)
                return;

            this.inPositionChildElements = true;

            try
            {
                this.ChildElements.Clear();

                this.ContainerElem.Rect = this.ViewPort;
                this.ChildElements.Add(this.ContainerElem);

                // The look is assigned before the widths are read, because the styled width and
                // height depend on it.
                this.InitializeScrollbarLook();

                Rectangle borderRect = this.RectInsideBorders;
                int vertScrollbarWidth = this.VertScrollbarWidth;
                int horizScrollbarHeight = this.HorizScrollbarHeight;

                if (this.VertScrollbarVisible)
                {
                    if (this.vertScrollbarElem == null)
                        this.vertScrollbarElem = new ScrollBarUIElement(this, this.VertScrollbarInfo);

                    Rectangle r = borderRect;
                    // The vertical bar spans the full inner height, less the horizontal bar's
                    // strip when both are shown.
                    r.X = borderRect.Right - vertScrollbarWidth;
                    r.Width = vertScrollbarWidth;

                    if (this.HorizScrollbarVisible)
                        r.Height -= horizScrollbarHeight;

                    this.vertScrollbarElem.Rect = r;
                    this.ChildElements.Add(this.vertScrollbarElem);
                }

                if (this.HorizScrollbarVisible)
                {
                    if (this.horizScrollbarElem == null)
                        this.horizScrollbarElem = new ScrollBarUIElement(this, this.HorizScrollbarInfo);

                    Rectangle r = borderRect;
                    r.Y = borderRect.Bottom - horizScrollbarHeight;
                    r.Height = horizScrollbarHeight;

                    if (this.VertScrollbarVisible)
                        r.Width -= vertScrollbarWidth;

                    this.horizScrollbarElem.Rect = r;
                    this.ChildElements.Add(this.horizScrollbarElem);
                }

                // Leave a little tiny corner empty when both scrollbars are visible
                if (this.VertScrollbarVisible && this.HorizScrollbarVisible)
                {
                    UIElement e = new UIElement(this);
                    e.Rect = new Rectangle(borderRect.Right - vertScrollbarWidth, borderRect.Bottom - horizScrollbarHeight, vertScrollbarWidth, horizScrollbarHeight);
                    this.ChildElements.Add(e);
                }

                // Re-clamps the existing offset; after a resize or a shrunken client, the old
                // offset may fall outside the new range.
                this.SetScrollDelta(this.scrollDelta);
                this.ResetScrollbarValues(true);
                // Called even when SetScrollDelta changed nothing, so the client follows a
                // viewport whose origin moved during this layout.
                this.OffsetClientElem();
            }
            finally
            {
                this.inPositionChildElements = false;
            }
        }

        #endregion PositionChildElements

        #region InitializeScrollbarLook

        /// <summary>
        /// Only visible scrollbars get a look, so a hidden axis does not allocate its ScrollBarInfo
        /// here.
        /// </summary>
        private void InitializeScrollbarLook()
        {
            if (this.HorizScrollbarVisible)
                this.InitializeScrollbarLook(this.HorizScrollbarInfo);

            if (this.VertScrollbarVisible)
                this.InitializeScrollbarLook(this.VertScrollbarInfo);
        }

        /// <summary>
        /// Takes the view style and look from the owner of the nearest embeddable ancestor. With no
        /// such ancestor, Default and a null look are assigned, which replaces any look set
        /// earlier.
        /// </summary>
        private void InitializeScrollbarLook(ScrollBarInfo scrollInfo)
        {
            EmbeddableUIElementBase embeddableElem = (EmbeddableUIElementBase)this.GetAncestor(typeof(EmbeddableUIElementBase));
            ScrollBarViewStyle viewStyle = ScrollBarViewStyle.Default;
            ScrollBarLook look = null;

            if (embeddableElem != null)
            {
                EmbeddableEditorOwnerBase owner = embeddableElem.Owner;
                object ownerContext = embeddableElem.OwnerContext;

                viewStyle = owner.GetScrollBarViewStyle(ownerContext);
                look = owner.GetScrollBarLook(ownerContext);
            }

            scrollInfo.ViewStyle = viewStyle;
            scrollInfo.ScrollBarLook = look;
        }
        #endregion InitializeScrollbarLook

        #region OnDispose

        /// <summary>
        /// Unhooks and disposes each allocated scrollbar info and clears the field, so any later
        /// access through the properties would allocate a fresh one.
        /// </summary>
        protected override void OnDispose()
        {
            if (this.vertScrollbarInfo != null)
            {
                this.vertScrollbarInfo.Scroll -= new ScrollEventHandler(this.OnVertScrollbarScrolled);
                this.vertScrollbarInfo.Dispose();
                this.vertScrollbarInfo = null;
            }

            if (this.horizScrollbarInfo != null)
            {
                this.horizScrollbarInfo.Scroll -= new ScrollEventHandler(this.OnHorizScrollbarScrolled);
                this.horizScrollbarInfo.Dispose();
                this.horizScrollbarInfo = null;
            }

            base.OnDispose();
        }

        #endregion OnDispose
        
        #region DrawBackcolor

        /// <summary>
        /// Left empty so that only the client content and the scrollbars paint.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // Don't draw a background for this element
        }

        #endregion DrawBackcolor

        #region DrawImageBackGround

        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            // Don't draw a background for this element
        }

        #endregion DrawImageBackGround

        #endregion Infragositc Added Base Overrides

        #region ContainerElement

        /// <summary>
        /// Element that clips the client element to the viewport.
        /// </summary>
        public class ContainerElement : UIElement
        {
            /// <summary>
            /// Requires the scrollable element as its parent; a null parent throws.
            /// </summary>
            public ContainerElement(ScrollableAreaUIElement parent)
                : base(parent)
            {
                if (parent == null)
                    throw new ArgumentNullException();
            }

            /// <summary>
            /// Clipping to this element's rect, which equals the viewport, hides the parts of the
            /// larger client outside the visible area.
            /// </summary>
            protected override bool ClipChildren
            {
                get { return true; }
            }

            /// <summary>
            /// Holds only the client element. The client's position is set by OffsetClientElem, not
            /// here.
            /// </summary>
            protected override void PositionChildElements()
            {
                this.ChildElements.Clear();

                ScrollableAreaUIElement scrollableElem = this.Parent as ScrollableAreaUIElement;

                if (scrollableElem != null && scrollableElem.clientElem != null)
                    this.ChildElements.Add(scrollableElem.clientElem);
            }

            protected override void DrawBackColor(ref UIElementDrawParams drawParams)
            {
                // Don't draw a background for this element
            }

            protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
            {
                // Don't draw a background for this element
            }
        }

        #endregion ContainerElement
    }
}
