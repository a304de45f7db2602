/*
 * Computes and caches the pixel layout behind a print preview or thumbnail control. Pages are
 * packed into preview rows, and rows are grouped into fixed rows; each fixed row has one zoom and
 * one contiguous segment of the vertical scroll range. Sizes convert between hundredths of an inch
 * and pixels through the screen DPI. Callers mark parts stale with Dirty, and getters call
 * VerifyMetrics, which rebuilds page-number sizes, ruler extent, client area, layout and scroll
 * info in that order. Scroll events update the visible rows and raise page and zoom events. A
 * saved page offset restores the view after relayout, and a preview control keeps back/forward
 * view history.
 */
using System;
using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;
using System.Drawing;
using System.Windows.Forms;


namespace Infragistics.Win.Printing
{
    /// <summary>
    /// Owned by one preview or thumbnail control. Scroll bar infos are created lazily and hooked to
    /// handlers here, and OnDispose unhooks and disposes them.
    /// </summary>
    internal class PreviewMetrics : DisposableObject
    {
        
        /// <summary>
        /// The owning control; page count, page sizes, settings, border sizes and the events raised
        /// by this class all go through it.
        /// </summary>
        private UltraPrintPreviewControlBase control;
        
        
        /// <summary>
        /// Screen resolution in pixels per inch. It stays empty until the Dpi getter first measures
        /// it from a Graphics created on the control.
        /// </summary>
        private PointF dpi;
        
        
        /// <summary>
        /// Every preview row in page order. Each holds a contiguous page range, its pixel size and
        /// its Y origin inside its fixed row, so binary searches by page or by Y work across the
        /// array. It is reset to an empty array whenever PreviewRows is dirtied.
        /// </summary>
        private PreviewRow[] previewRows = new PreviewRow[0];
        
        
        /// <summary>
        /// Groups of consecutive preview rows that share one zoom and one segment of the vertical
        /// scroll range. The segments are laid out back to back, which lets the scroll position be
        /// mapped to a fixed row by binary search.
        /// </summary>
        private FixedPreviewRow[] fixedRows = new FixedPreviewRow[0];
        
        
        /// <summary>
        /// Width reserved to the left of each preview row for page numbers; the
        /// PageNumberExtraRowWidth getter only reports it when page numbers are shown left of the
        /// row.
        /// </summary>
        private int pageNumberExtraRowWidth;
        
        
        /// <summary>
        /// Height added below each page for page numbers; the PageNumberExtraRowHeight getter only
        /// reports it when page numbers are shown below each page.
        /// </summary>
        private int pageNumberExtraRowHeight;
        
        
        /// <summary>
        /// Measured size of a prototype page-number string, padded by two pixels in each direction.
        /// </summary>
        private Size pageNumberTextSize;
        
        
        /// <summary>
        /// Bit set of stale metric groups. It starts as All, so the first verified read computes
        /// everything from scratch.
        /// </summary>
        private MetricsDirtyStates dirtyState = MetricsDirtyStates.All;
        
        
        /// <summary>
        /// Border style used at the last client-area verification. A BorderStyle change compares
        /// the border widths of this style with the new one and only dirties the client area when
        /// they differ.
        /// </summary>
        private UIElementBorderStyle lastBorderStyle;
        
        
        /// <summary>
        /// Border widths computed for lastBorderStyle. They are subtracted from the control size
        /// and offset the client area.
        /// </summary>
        private UIElementBorderWidths borderWidth;
        
        
        /// <summary>
        /// Created on first access through VerticalScrollInfo; HasVerticalScrollInfo tests this
        /// field without forcing creation.
        /// </summary>
        private ScrollBarInfo vertScrollInfo;
        
        
        /// <summary>
        /// Created on first access through HorizontalScrollInfo; HasHorizontalScrollInfo tests this
        /// field without forcing creation.
        /// </summary>
        private ScrollBarInfo horzScrollInfo;
        
        
        /// <summary>
        /// Cached client size after scroll bars, borders and rulers are removed. Size.Empty marks
        /// it for recalculation on the next ActualClientSize read.
        /// </summary>
        private Size calculatedClientAreaSize;
        
        
        /// <summary>
        /// Last horizontal scroll value reported by the scroll bar.
        /// </summary>
        private int lastHorzScrollValue;
        
        
        /// <summary>
        /// Last vertical scroll value that was applied. The fixed-row boundary logic compares
        /// requests against it to decide whether a move may cross into the neighboring fixed row.
        /// </summary>
        private int lastVertScrollValue;
        
        
        /// <summary>
        /// Vertical value captured when a thumb drag begins. In deferred scroll mode it stands in
        /// for the scroll position until the thumb is released, so the view does not follow the
        /// thumb.
        /// </summary>
        private int preScrollTrackMoveValue;
        
        
        /// <summary>
        /// True from the first ThumbTrack event until ThumbPosition or EndScroll. It tells
        /// VerticalScrollValue whether preScrollTrackMoveValue applies.
        /// </summary>
        private bool isScrollTrackValueSet;
        
        
        /// <summary>
        /// Raw index of the fixed row being displayed. It is read through VisibleFixedRow, which
        /// clamps it to the array and yields -1 for an empty layout.
        /// </summary>
        private int visibleFixedRow;
        
        
        /// <summary>
        /// Reentrancy guard for VerifyMetrics. While it is set, the visible-page, current-page,
        /// zoom and history notifications are postponed or skipped.
        /// </summary>
        private bool isInVerifyMetrics;
        
        
        /// <summary>
        /// Index of the first preview row intersecting the client area, computed by
        /// ProcessVertScrollPosChanged within the visible fixed row.
        /// </summary>
        private int firstPreviewRowInView;
        
        
        /// <summary>
        /// Index of the last preview row whose top lies inside the client area in the visible fixed
        /// row.
        /// </summary>
        private int lastPreviewRowInView;
        
        
        /// <summary>
        /// NaN marks the zoom as unknown, for instance when there are no pages.
        /// </summary>
        private const double InvalidVisibleZoom = double.NaN;
        
        
        /// <summary>
        /// Zoom last reported through OnCurrentZoomChanged. It starts as NaN, so the first real
        /// zoom differs from it and raises the event.
        /// </summary>
        private double lastVisibleZoom = double.NaN;
        
        
        /// <summary>
        /// Set when a visible-pages notification is requested during VerifyMetrics; VerifyMetrics
        /// raises it once verification finishes.
        /// </summary>
        private bool isVisPageChangeEventPending;
        
        
        /// <summary>
        /// Back/forward list of views. It is only created for a full preview control, so a
        /// thumbnail has no history and the history members fall back to false or zero.
        /// </summary>
        private HistoryList history;
        
        
        /// <summary>
        /// Set while GoToView applies a history entry. It stops the settings and scroll changes it
        /// makes from being recorded as new entries.
        /// </summary>
        private bool changingHistoryItems;
        
        
        /// <summary>
        /// Nesting counter. While above zero, the automatic history entry recorded at the end of a
        /// full VerifyMetrics is suppressed; explicit AddToViewHistory calls still record.
        /// </summary>
        private int suspendMetricsHistoryCount;
        
        
        /// <summary>
        /// Number of entries the history keeps when the constructor creates it.
        /// </summary>
        private const int DefaultHistoryDepth = 75;
        
        
        /// <summary>
        /// Value of lastCurrentPage when there is no page to report, for example when the page
        /// count is zero.
        /// </summary>
        internal const int InvalidCurrentPage = -1;
        
        
        /// <summary>
        /// Zero-based page last reported through OnCurrentPageChanged, used to raise that event
        /// only on a change.
        /// </summary>
        private int lastCurrentPage = InvalidCurrentPage;
        
        
        /// <summary>
        /// Position saved before a relayout so it can be reapplied afterwards. UpperLeftOrigin
        /// means scroll to the top left, and null means leave the scroll position alone.
        /// </summary>
        private PageOffsetInfo currentPageOffset = PageOffsetInfo.UpperLeftOrigin;
        
        
        /// <summary>
        /// Set while RestorePageOffsetInfo scrolls. It stops StoreCurrentPageOffset from
        /// overwriting the offset being restored and stops nested restores.
        /// </summary>
        private bool isRestoringPageOffsetInfo;
        
        
        /// <summary>
        /// Requests one history entry at the end of the next complete verification. It is set by
        /// layout changes such as rows, columns, zoom or a page reset, and cleared once consumed.
        /// </summary>
        private bool verifyMetricsUpdateHistory = true;
        
        
        /// <summary>
        /// Per-page accessibility objects filled on demand. The array is sized to the page count at
        /// first use and dropped when the pages are reset or regenerated.
        /// </summary>
        private System.Windows.Forms.AccessibleObject[] pageAccessibleObjects;
        
        
        /// <summary>
        /// Set while the VisibleFixedRow setter runs and restored to its previous value afterwards,
        /// even if Dirty throws.
        /// </summary>
        private bool isUpdatingFixedRow;
        
        
        /// <summary>
        /// Ruler data, created on first use. It receives the DPI, the zoom and the largest page
        /// extent as those are computed.
        /// </summary>
        private RulerInfo rulerInfo;
        
        
        /// <summary>
        /// Pixels added above and below the measured ruler text, so the ruler extent is the text
        /// height plus twice this value.
        /// </summary>
        internal const int RulerPadding = 3;
        
        
        /// <summary>
        /// Measured ruler thickness, reset to zero when ruler info is dirtied and recomputed in
        /// VerifyMetrics.
        /// </summary>
        private int rulerExtent;
        
		#region Constructors
		
		
		/// <summary>
		/// Binds the metrics to their control. The control reference is used by nearly every
		/// member, so it must be set before anything else runs.
		/// </summary>
		internal PreviewMetrics(UltraPrintPreviewControlBase control)
        {
            this.control = control;

            // Only the full preview control gets a view history; for thumbnails the history stays
            // null.
            if (control is UltraPrintPreviewControl)
                this.history = new HistoryList(PreviewMetrics.DefaultHistoryDepth);
        }		
		#endregion //Constructors
		
		#region Properties

            #region Private Properties

        private PointF Dpi
        {
            get
            {
                // CalculateDpi returns without setting the field while the control is disposing.
                // The DPI then stays empty, and every display conversion yields zero.
                if (this.dpi.IsEmpty)
                    this.CalculateDpi();

                return this.dpi;
            }
        }

        internal UltraPrintPreviewControlBase Control
        {
            get { return this.control; }
        }

        private FixedPreviewRow[] FixedRows
        {
            get { return this.fixedRows; }
        }

        private PreviewRow[] PreviewRows
        {
            get { return this.previewRows; }
        }

        /// <summary>
        /// Returns -1 when nothing has been laid out. Otherwise it clamps the stored index to the
        /// last fixed row, because the layout can shrink after the index was set.
        /// </summary>
        private int VisibleFixedRow
        { 
            get
            {
                if (this.fixedRows == null || this.fixedRows.Length == 0)
                    return -1;

                return Math.Min(this.fixedRows.Length - 1, this.visibleFixedRow);
            }

            set
            {
                // Skips dirtying when the index does not change, so repeated scrolls within one
                // fixed row do not keep invalidating the horizontal range.
                if (this.visibleFixedRow == value) 
                    return;

                bool prevIsUpdatingFixedRow = this.isUpdatingFixedRow;
                this.isUpdatingFixedRow = true;

                try
                {
                    // Each fixed row has its own pixel width, so the horizontal scroll range must
                    // be rebuilt for the newly visible fixed row. Dirty also stores the current
                    // page offset first, because this state does not include ClientAreaSizeInfo.
                    this.Dirty(MetricsDirtyStates.HorzScrollInfo);

                    this.visibleFixedRow = value;
                }
                finally
                {
                    this.isUpdatingFixedRow = prevIsUpdatingFixedRow;
                }
            }
        }

        private UIElementBorderWidths BorderWidth
        {
            get
            {
                // Verifying the client area recomputes borderWidth from the current border style
                // before it is returned.
                this.VerifyMetrics(MetricsDirtyStates.ClientAreaSizeInfo);
                return this.borderWidth;
            }
        }

        private int VerticalScrollValue
        {
            get
            {
                // During a thumb drag in deferred mode the scroll bar value moves with the thumb,
                // but the view must keep showing the pre-drag position until the thumb is
                // released.
                if (this.isScrollTrackValueSet && 
                    this.Control.ScrollModeResolved == ScrollMode.Deferred)
                    return this.preScrollTrackMoveValue;

                return this.lastVertScrollValue;
            }
        }

        private Rectangle CalculatedClientArea
        {
            get
            {
                // Gives the client rectangle in the visible fixed row's content coordinates: X is
                // the horizontal scroll value and Y is the vertical value minus the fixed row's
                // scroll origin. For example, scroll value 350 with origin 300 and a 600x400
                // client gives (h, 50, 600, 400).
                return this.CalculateClientArea(this.VerticalScrollValue);
            }
        }

        private Point ClientAreaOffset
        {
            get
            {
                // Content starts inside the control border and, when rulers are used, to the right
                // of the vertical ruler and below the horizontal ruler.
                Point p = new Point(this.BorderWidth.Left, this.BorderWidth.Top);

                p.X += this.VerticalRulerWidth;
                p.Y += this.HorizontalRulerHeight;

                return p;
            }
        }

        internal int PageNumberExtraRowWidth
        { 
            get
            {
                // Verified first so the width is measured for the current font and page count. It
                // is then reported only for the left-of-row style, so layout code can add it
                // without checking the style.
                this.VerifyMetrics(MetricsDirtyStates.PageNumberSizeInfo);

                if (this.control.Settings.PageNumberDisplayStyleResolved == PageNumberDisplayStyle.LeftOfRow)
                    return this.pageNumberExtraRowWidth;

                return 0; 
            }
        }

        internal int PageNumberExtraRowHeight
        { 
            get
            {
                // Reported only for the below-each-page style; for other styles the extra height
                // is zero.
                this.VerifyMetrics(MetricsDirtyStates.PageNumberSizeInfo);

                if (this.control.Settings.PageNumberDisplayStyleResolved == PageNumberDisplayStyle.BelowEachPage)
                    return this.pageNumberExtraRowHeight;

                return 0;
            }
        }

        internal int FirstVisibleRow
        {
            get
            {
                // Full verification here guarantees that the scroll position has been processed
                // into the first and last rows in view.
                this.VerifyMetrics(MetricsDirtyStates.All);
                return this.firstPreviewRowInView;
            }
        }

        internal int MaximumVisibleRow
        {
            get
            {
                this.VerifyMetrics(MetricsDirtyStates.All);
                return this.lastPreviewRowInView;
            }
        }

        internal int FirstVisibleRowVerticalOffset
        {
            get
            {
                // Gives the Y of the first visible row relative to the client top. For example,
                // scroll value 120 with fixed row origin 100 is 20 into the fixed row; a first row
                // at Y 10 then gives -10, meaning the row starts 10 pixels above the visible area.
                this.VerifyMetrics(MetricsDirtyStates.All);

                int adjustedVertScrollPos = this.VerticalScrollValue - this.FixedRows[this.VisibleFixedRow].VerticalScrollOrigin;

                return this.PreviewRows[this.FirstVisibleRow].FixedRowOriginY - adjustedVertScrollPos;
            }
        }

        internal int HorizontalOffset
        {
            get
            {
                this.VerifyMetrics(MetricsDirtyStates.All);
                // The layout places rows 4 pixels from the left edge, so the offset is the negated
                // scroll value shifted by that margin.
                return -this.HorizontalScrollInfo.Value + 4;
            }
        }

        internal Size PageNumberTextSize { get { this.VerifyMetrics(MetricsDirtyStates.PageNumberSizeInfo); return this.pageNumberTextSize; } }

        internal Size VisibleRowAreaSize
        {
            get
            {
                // Indexes the fixed row array directly, so it needs at least one laid-out page.
                this.VerifyMetrics(MetricsDirtyStates.All);
                int visibleFixedRow = this.VisibleFixedRow;
                return new Size(this.FixedRows[visibleFixedRow].PixelWidth, this.FixedRows[visibleFixedRow].PixelHeight);
            }
        }

        internal double VisibleZoom
        {
            get
            {
                this.VerifyMetrics(MetricsDirtyStates.All);
                // Zero rather than an exception when no pages are laid out.
                if (this.FixedRows.Length == 0)
                    return 0;

                return this.FixedRows[this.VisibleFixedRow].Zoom;
            }
        }

        public bool IsVerticalScrollBarRequired
        {
            get
            {
                if (this.Control.Settings.ZoomMode != ZoomMode.Standard &&
                    this.Control.Settings.ZoomMode != ZoomMode.AutoFlow)
                {
                    return true;
                }

                if (this.Control.Settings.Rows > 0)
                {
                    int pageCount = this.Control.PageCount;
                    int rowsPerPage = this.Control.ColumnsResolved * this.Control.Settings.Rows;
                    return true;
                }

                return true;
            }
        }

        public bool IsHorizontalScrollBarRequired
        {
            get
            {
                if (this.Control.Settings.ZoomMode != ZoomMode.Standard)
                {
                    return true;
                }

                return true;
            }
        }

        internal ScrollBarInfo VerticalScrollInfo
        {
            get
            {
                // The scroll bar starts with an empty 0..0 range until UpdateVerticalScrollInfo
                // sizes it. Its Scroll and ValueChanged events route drags and value changes back
                // into the layout.
                if (this.vertScrollInfo == null)
                { 
                    this.vertScrollInfo = new ScrollBarInfo(this.Control, Orientation.Vertical, null);
                    this.vertScrollInfo.AutoDisable = true;
                    this.vertScrollInfo.ScrollBarLook = this.Control.Settings.ScrollBarLook;
                    this.vertScrollInfo.Initialize(0, 0, 1, 1); 
                    this.vertScrollInfo.SetFocusOnClick = false;

                    // Hook the scrollbar's Scroll event
                    this.vertScrollInfo.Scroll += new ScrollEventHandler(this.OnVerticalScroll);

                    // Hook the scrollbar's ValueChanged event
                    this.vertScrollInfo.ValueChanged += new EventHandler(this.OnVerticalScrollValueChanged);
                }

                return this.vertScrollInfo;
            }
        }

        internal ScrollBarInfo HorizontalScrollInfo
        {
            get
            {
                // Like the vertical bar, this starts with an empty range. Its ValueChanged event
                // repaints and rechecks visible pages, and its EndScroll records a history entry.
                if (this.horzScrollInfo == null)
                { 
                    this.horzScrollInfo = new ScrollBarInfo(this.Control, Orientation.Horizontal, null);
                    this.horzScrollInfo.AutoDisable = true;
                    this.horzScrollInfo.ScrollBarLook = this.Control.Settings.ScrollBarLook;
                    this.horzScrollInfo.Initialize(0, 0, 1, 1); 
                    this.horzScrollInfo.SetFocusOnClick = false;

                    // Hook the scrollbar's ValueChanged event
                    this.horzScrollInfo.ValueChanged += new EventHandler(this.OnHorizontalScrollValueChanged);

                    // Hook the scrollbar's Scroll event
                    this.horzScrollInfo.Scroll += new ScrollEventHandler(this.OnHorizontalScroll);
                }

                return this.horzScrollInfo;
            }
        }

        internal Size ActualClientSize
        {
            get
            {
                Size size = this.Control.Size;
                
                // A control of size zero has no client area, and nothing is cached in that case.
                if (size.IsEmpty)
                    return Size.Empty;

                if (this.calculatedClientAreaSize.IsEmpty)
                {
                    // The flag is cleared before the border widths are read. This way the
                    // BorderWidth getter returns the cached widths instead of running
                    // VerifyMetrics, which would call back into this getter.
                    this.dirtyState &= ~MetricsDirtyStates.ClientAreaSizeInfo;

                    // For example, a 500x400 control with both scroll bars 17 pixels thick and a
                    // 2-pixel border gives 479x379 before rulers.
                    Size s = this.Control.Size;

                    if (this.Control.IsVerticalScrollBarVisible)
                        s.Width -= this.Control.VerticalScrollBarWidth;

                    if (this.Control.IsHorizontalScrollBarVisible)
                        s.Height -= this.Control.HorizontalScrollBarHeight;

                    UIElementBorderWidths borderWidth = this.BorderWidth;

                    s.Width -= borderWidth.Left + borderWidth.Right;
                    s.Height -= borderWidth.Top + borderWidth.Bottom;

                    s.Width -= this.VerticalRulerWidth;
                    s.Height -= this.HorizontalRulerHeight;

                    this.calculatedClientAreaSize = s;
                }

                return this.calculatedClientAreaSize;
            }
        }

        /// <summary>
        /// The fixed row's first vertical scroll value; positions from here to
        /// VisibleFixedRowScrollBottom show this fixed row.
        /// </summary>
        internal int VisibleFixedRowScrollTop
        {
            get 
            { 
                this.VerifyMetrics(MetricsDirtyStates.All);
                return this.fixedRows[this.VisibleFixedRow].VerticalScrollOrigin; 
            }
        }

        internal int VisibleFixedRowScrollBottom
        {
            get 
            { 
                this.VerifyMetrics(MetricsDirtyStates.All);
                return this.fixedRows[this.VisibleFixedRow].VerticalScrollBottom; 
            }
        }

        /// <summary>
        /// This is the first page of the first row in view; that page may be only partly visible,
        /// or not visible at all if it sits off to the side.
        /// </summary>
        internal int FirstPossiblePageInView
        {
            get
            {
                this.VerifyMetrics(MetricsDirtyStates.All);

                // firstPreviewRowInView stays negative when no visible fixed row exists, so the
                // result is -1 rather than an index into an empty array.
                if (this.firstPreviewRowInView < 0)
                    return -1;

                return this.PreviewRows[this.firstPreviewRowInView].FirstPage;
            }
        }

        /// <summary>
        /// This is the last page of the last row in view; as with the first page, it is only
        /// possibly visible.
        /// </summary>
        internal int LastPossiblePageInView
        {
            get
            {
                this.VerifyMetrics(MetricsDirtyStates.All);

                if (this.lastPreviewRowInView < 0)
                    return -1;

                return this.PreviewRows[this.lastPreviewRowInView].LastPage;
            }
        }

        internal PreviewMouseAction PreviewMouseActionResolved
        {
            get
            {
                // Only a full preview control has mouse actions. An action the control cannot
                // currently perform, and any thumbnail, resolve to None.
                UltraPrintPreviewControl printControl = this.Control as UltraPrintPreviewControl;

                if (printControl != null)
                {
                    PreviewMouseAction action = printControl.MouseActionResolved;

                    if (!printControl.CanPerformMouseAction(action))
                        return PreviewMouseAction.None;

                    return action;
                }

                return PreviewMouseAction.None;
            }
        }

        internal bool IsVerifyingMetrics { get { return this.isInVerifyMetrics; } }

        internal double CurrentZoom
        {
            // Returns the zoom last reported by CheckForCurrentZoomChange, which runs at the end
            // of the verification done here; it is NaN when there are no pages.
            get { this.VerifyMetrics(MetricsDirtyStates.All); return this.lastVisibleZoom; }
        }

        internal bool CanGoToPreviousView { get { return this.history != null ? this.history.CanMoveBack : false; } }
        internal bool CanGoToNextView { get { return this.history != null ? this.history.CanMoveForward : false; } }

        internal int MaxHistoryDepth 
        { 
            get { return this.history != null ? this.history.MaxDepth : 0; }
            // Thumbnails have no history, so setting the depth there throws instead of being
            // ignored.
            set
            {
                if (this.history == null)
                    throw new InvalidOperationException();

                this.history.MaxDepth = value;
            }
        }

        internal bool HasPreviousPage
        {
            get
            {
                // No pages means no previous page; otherwise any current page after the first has
                // one.
                if (this.Control.PageCount == 0)
                    return false;

                return this.GetCurrentPage() > 0;
            }
        }

        internal bool HasNextPage
        {
            get
            {
                // False when there are no pages or when the current page is already the last one.
                if (this.Control.PageCount == 0)
                    return false;

                if (this.GetCurrentPage() == this.Control.PageCount - 1)
                    return false;

                // Pages beyond the last one that can be in view exist, so scrolling forward can
                // reach them.
                if (this.LastPossiblePageInView < this.Control.PageCount - 1)
                    return true;

                // Everything up to the last page may be in view, so the last row decides. A
                // single-page row has a next page only if that page is cut off. For a multi-page
                // row, if its last page is fully visible, there is more to show only when its
                // first page is not.
                int last = this.PreviewRows.Length - 1;

                if (this.PreviewRows[last].FirstPage == this.PreviewRows[last].LastPage)
                    return !this.IsPageFullyInView(this.PreviewRows[last].LastPage);

                if (this.IsPageFullyInView(this.PreviewRows[last].LastPage))
                    return !this.IsPageFullyInView(this.PreviewRows[last].FirstPage);

                return true;
            }
        }

        internal int HorizontalRulerHeight
        {
            get
            {
                // UsesRulerInfo returns false, so this height, the ruler width and the client
                // offsets they feed are all zero.
                if (!this.UsesRulerInfo)
                    return 0;

                var previewControl = this.control as UltraPrintPreviewControl;

                if (previewControl == null)
                    return 0;

                // Rulers are only measured for the full preview control, so a thumbnail never
                // reaches the measurement.
                this.VerifyMetrics(MetricsDirtyStates.RulerInfo);

                return this.rulerExtent;
            }
        }

        internal int VerticalRulerWidth
        {
            get
            {
                if (!this.UsesRulerInfo)
                    return 0;

                var previewControl = this.control as UltraPrintPreviewControl;

                if (previewControl == null)
                    return 0;

                this.VerifyMetrics(MetricsDirtyStates.RulerInfo);

                // Both rulers share one measured extent: the text height plus padding.
                return this.rulerExtent;
            }
        }

        internal RulerInfo RulerInfo
        {
            get
            {
                if (this.rulerInfo == null)
                    this.rulerInfo = new RulerInfo(this);

                return this.rulerInfo;
            }
        }

        /// <summary>
        /// Returning false turns off ruler space in the client area and skips ruler measurement in
        /// Dirty and VerifyMetrics.
        /// </summary>
        internal bool UsesRulerInfo { get { return false; } }

        internal bool HasVerticalScrollInfo { get { return this.vertScrollInfo != null; } }

        internal bool HasHorizontalScrollInfo { get { return this.horzScrollInfo != null; } }

            #endregion // Private Properties

		#endregion // Properties	
	
		#region Methods

			#region Internal Methods
        internal void OnFontChanged()
        {
            // A font change alters the page-number text size, which can change the layout, and it
            // alters the ruler height.
            this.Dirty(MetricsDirtyStates.PageNumberSizeInfo);
            this.Dirty(MetricsDirtyStates.RulerInfo);
        }

        internal void OnClientAreaChanged()
        {
            // Dirty decides from the zoom mode whether a size change needs a full relayout or only
            // new scroll ranges.
            this.Dirty(MetricsDirtyStates.ClientAreaSizeInfo);
        }

        internal void OnPreviewPagesReset()
        {
            // New pages invalidate everything. The next restore scrolls to the top left, the
            // history is cleared without keeping the current entry, per-page accessibility objects
            // are dropped, and the next full verification records a new history entry.
            this.Dirty(MetricsDirtyStates.All);
            this.ResetPageOffsetInfo(true);
            this.ResetViewHistory(false);
            this.pageAccessibleObjects = null;
            this.verifyMetricsUpdateHistory = true;
        }

        internal void OnPropertyChanged(Infragistics.Shared.PropChangeInfo pci)
        {
            // Changes made during initialization or disposal are not tracked; the next
            // verification picks up the final state.
            if (this.Control.IsInitializing)
                return;

            if (this.Control.Disposing)
                return;

            if (pci.PropId is UltraPrintPreviewControlPropertyIds)
            {
                UltraPrintPreviewControlPropertyIds propertyId = (UltraPrintPreviewControlPropertyIds)pci.PropId;

                switch (propertyId)
                {
                    // The grid shape and the page number separator change how pages pack into
                    // rows, so they force a relayout and a history entry for the new view.
                    case UltraPrintPreviewControlPropertyIds.Rows:
                    case UltraPrintPreviewControlPropertyIds.Columns:
                    case UltraPrintPreviewControlPropertyIds.PageNumberSeparator:
                        this.verifyMetricsUpdateHistory = true;
                        this.Dirty(MetricsDirtyStates.Layout);
                        break;
                    case UltraPrintPreviewControlPropertyIds.Zoom:

                        // In PageWidth, MarginsWidth and WholePage modes the zoom is computed from
                        // the available space, so the Zoom property has no effect and is ignored.
                        if (this.Control.Settings.ZoomMode != ZoomMode.Standard &&
                            this.Control.Settings.ZoomMode != ZoomMode.AutoFlow)
						{
							break;
						}

						this.verifyMetricsUpdateHistory = true;
						this.Dirty(MetricsDirtyStates.Layout);
						break;
                    case UltraPrintPreviewControlPropertyIds.PageBorderSize:
                        this.Dirty(MetricsDirtyStates.Layout);
                        break;
                    // Only a change in the actual border widths affects the client area; a style
                    // change that keeps the same widths changes nothing here.
                    case UltraPrintPreviewControlPropertyIds.BorderStyle:
                        {
                            UIElementBorderWidths prev = DrawUtility.CalculateBorderWidths(this.lastBorderStyle, Border3DSide.All, ((IUltraControlElement)this.Control).MainUIElement);
                            UIElementBorderWidths curr = DrawUtility.CalculateBorderWidths(this.Control.BorderStyleResolved, Border3DSide.All, ((IUltraControlElement)this.Control).MainUIElement);

                            if (prev.Left != curr.Left ||
                                prev.Top != curr.Top ||
                                prev.Right != curr.Right ||
                                prev.Bottom != curr.Bottom)
                            {
                                this.Dirty(MetricsDirtyStates.ClientAreaSizeInfo);
                            }
                        }
                        break;
                    // These change scroll bar appearance or docking borders. They need a new
                    // client size and new scroll ranges, which Dirty may escalate to a relayout
                    // depending on the zoom mode.
                    case UltraPrintPreviewControlPropertyIds.SettingsResolved:
                    case UltraPrintPreviewControlPropertyIds.DockingBorderStyle:
                        this.Dirty(MetricsDirtyStates.ClientAreaSizeInfo
                                | MetricsDirtyStates.HorzScrollInfo
                                | MetricsDirtyStates.VertScrollInfo);
                        break;
                    case UltraPrintPreviewControlPropertyIds.BackColor:
                    case UltraPrintPreviewControlPropertyIds.ForeColor:
                    case UltraPrintPreviewControlPropertyIds.Font:
                    case UltraPrintPreviewControlPropertyIds.PageHeaderFont:
                    case UltraPrintPreviewControlPropertyIds.PageNumberSeparatorFont:
                    case UltraPrintPreviewControlPropertyIds.RulerFont:
                        // A null trigger means the whole value was replaced, so the font may have
                        // changed. A nested change only matters when it touches font data.
                        if (pci.Trigger == null)
                        {
                            this.OnFontChanged();
                            break;
                        }

                        if (Infragistics.Win.Misc.Utilities.IsFontDataChange(pci.Trigger))
                            this.OnFontChanged();
                        break;
                    // Page header settings do not affect the metrics here.
                    case UltraPrintPreviewControlPropertyIds.PageHeaderHeight:
                    case UltraPrintPreviewControlPropertyIds.PageHeaderLeft:
                    case UltraPrintPreviewControlPropertyIds.PageHeaderLeftVisible:
                    case UltraPrintPreviewControlPropertyIds.PageHeaderRight:
                    case UltraPrintPreviewControlPropertyIds.PageHeaderRightVisible:
                    case UltraPrintPreviewControlPropertyIds.PageHeaderSeparatorColor:
                    case UltraPrintPreviewControlPropertyIds.PageHeaderSeparatorThickness:
                    case UltraPrintPreviewControlPropertyIds.PageHeaderSeparatorVisible:
                        break;
                    case UltraPrintPreviewControlPropertyIds.Appearance:
						// A change inside an appearance object is handled by recursing with the
						// nested change info, so the font rules above apply to it.
						if (pci.Trigger != null)
						{
							this.OnPropertyChanged(pci.Trigger);
							
							return;
						}

						// A replaced appearance can change fonts, borders and sizes, so everything
						// is recomputed and a history entry is requested.
						this.Dirty(MetricsDirtyStates.All);
                        this.verifyMetricsUpdateHistory = true;
                        break;

                }

                return;
            }

            // Base control properties: only FlatMode affects border widths and therefore the
            // client area.
            if (pci.PropId is UltraControlPropIds)
            {
                UltraControlPropIds propertyId = (UltraControlPropIds)pci.PropId;

                switch (propertyId)
                {
                    case UltraControlPropIds.FlatMode:
                        this.Dirty(MetricsDirtyStates.ClientAreaSizeInfo);
                        break;
                }

                return;
            }
        }

        internal void OnPreviewPagesGenerated()
        {
            // Pages were regenerated, so the layout is rebuilt. Unlike OnPreviewPagesReset, this
            // keeps the history and the saved page offset.
            this.Dirty(MetricsDirtyStates.All);
            this.pageAccessibleObjects = null;
        }

        internal SizeF ConvertToDisplaySize(SizeF sizeInHundredsOfAnInch, float zoom)
        {
            // Each axis uses its own DPI. For example, 850 hundredths of an inch at 96 DPI and
            // zoom 1 is 8.5 * 96 = 816 pixels; at zoom 0.5 it is 408.
            return new SizeF(PreviewMetrics.ConvertToDisplaySize(sizeInHundredsOfAnInch.Width, zoom, this.Dpi.X),
                             PreviewMetrics.ConvertToDisplaySize(sizeInHundredsOfAnInch.Height, zoom, this.Dpi.Y));
        }

        internal Size ConvertToDisplaySize(Size sizeInHundredsOfAnInch, float zoom)
        {
            return new Size(PreviewMetrics.ConvertToDisplaySize(sizeInHundredsOfAnInch.Width, zoom, this.Dpi.X),
                            PreviewMetrics.ConvertToDisplaySize(sizeInHundredsOfAnInch.Height, zoom, this.Dpi.Y));
        }

        internal Point ConvertToDisplaySize(Point ptInHundredsOfAnInch, float zoom)
        {
            return new Point(PreviewMetrics.ConvertToDisplaySize(ptInHundredsOfAnInch.X, zoom, this.Dpi.X),
                             PreviewMetrics.ConvertToDisplaySize(ptInHundredsOfAnInch.Y, zoom, this.Dpi.Y));
        }

        internal PointF ConvertToDisplaySize(PointF ptInHundredsOfAnInch, float zoom)
        {
            return new PointF(PreviewMetrics.ConvertToDisplaySize(ptInHundredsOfAnInch.X, zoom, this.Dpi.X),
                              PreviewMetrics.ConvertToDisplaySize(ptInHundredsOfAnInch.Y, zoom, this.Dpi.Y));
        }

        internal Rectangle ConvertToDisplaySize(Rectangle rectInHundredsOfAnInch, float zoom)
        {
            // Location and size are converted separately, and the int overloads truncate each
            // independently, so the far edge can differ by a pixel from a converted right
            // coordinate.
            return new Rectangle(this.ConvertToDisplaySize(rectInHundredsOfAnInch.Location, zoom),
                                 this.ConvertToDisplaySize(rectInHundredsOfAnInch.Size, zoom));
        }

        internal RectangleF ConvertToDisplaySize(RectangleF rectInHundredsOfAnInch, float zoom)
        {
            return new RectangleF(this.ConvertToDisplaySize(rectInHundredsOfAnInch.Location, zoom),
                                  this.ConvertToDisplaySize(rectInHundredsOfAnInch.Size, zoom));
        }

        internal RectangleF ConvertToDisplaySize(RectangleF rectInHundredsOfAnInch, float oldZoom, float newZoom)
        {
            // Rescales a pixel value from one zoom to another by going through inches. For
            // example, 100 pixels at zoom 0.5 and 96 DPI is 208.3 hundredths, which is 200 pixels
            // at zoom 1.
            RectangleF tempRect = this.ConvertToActualSize(rectInHundredsOfAnInch, oldZoom);

            return this.ConvertToDisplaySize(tempRect, newZoom);
        }

        internal PointF ConvertToDisplaySize(PointF value, float oldZoom, float newZoom)
        {
            PointF tempPoint = this.ConvertToActualSize(value, oldZoom);

            return this.ConvertToDisplaySize(tempPoint, newZoom);
        }

        private static float ConvertToDisplaySize(float valueInHundredsOfAnInch, float zoom, float dpi)
        {
            // Pixels = inches * DPI * zoom, where inches = hundredths / 100.
            return (valueInHundredsOfAnInch / 100f) * dpi * zoom;
        }

        private static int ConvertToDisplaySize(int valueInHundredsOfAnInch, float zoom, float dpi)
        {
            // Truncates toward zero instead of rounding: 333 hundredths at 96 DPI and zoom 1 is
            // 319.68, which becomes 319.
            return (int)ConvertToDisplaySize((float)valueInHundredsOfAnInch, zoom, dpi);
        }

        internal Size ConvertToActualSize(Size sizeInPixels, float zoom)
        {
            // The inverse of ConvertToDisplaySize: for example, 816 pixels at zoom 1 and 96 DPI
            // gives 850 hundredths of an inch.
            return new Size(PreviewMetrics.ConvertToActualSize(sizeInPixels.Width, zoom, this.Dpi.X),
                            PreviewMetrics.ConvertToActualSize(sizeInPixels.Height, zoom, this.Dpi.Y));
        }

        internal SizeF ConvertToActualSize(SizeF sizeInPixels, float zoom)
        {
            return new SizeF(PreviewMetrics.ConvertToActualSize(sizeInPixels.Width, zoom, this.Dpi.X),
                             PreviewMetrics.ConvertToActualSize(sizeInPixels.Height, zoom, this.Dpi.Y));
        }

        internal Point ConvertToActualSize(Point ptInPixels, float zoom)
        {
            return new Point(PreviewMetrics.ConvertToActualSize(ptInPixels.X, zoom, this.Dpi.X),
                             PreviewMetrics.ConvertToActualSize(ptInPixels.Y, zoom, this.Dpi.Y));
        }

        internal PointF ConvertToActualSize(PointF ptInPixels, float zoom)
        {
            return new PointF(PreviewMetrics.ConvertToActualSize(ptInPixels.X, zoom, this.Dpi.X),
                              PreviewMetrics.ConvertToActualSize(ptInPixels.Y, zoom, this.Dpi.Y));
        }

        internal Rectangle ConvertToActualSize(Rectangle rectInPixels, float zoom)
        {
            return new Rectangle(this.ConvertToActualSize(rectInPixels.Location, zoom),
                                 this.ConvertToActualSize(rectInPixels.Size, zoom));
        }

        internal RectangleF ConvertToActualSize(RectangleF rectInPixels, float zoom)
        {
            return new RectangleF(this.ConvertToActualSize(rectInPixels.Location, zoom),
                                  this.ConvertToActualSize(rectInPixels.Size, zoom));
        }

        private static float ConvertToActualSize(float valueInPixels, float zoom, float dpi)
        {
            // Hundredths = pixels / zoom / DPI * 100.
            return ((valueInPixels / zoom) / dpi) * 100f;
        }

        private static int ConvertToActualSize(int valueInPixels, float zoom, float dpi)
        {
            // Truncates like the display conversion, so converting there and back can lose up to a
            // pixel or a hundredth.
            return (int)ConvertToActualSize((float)valueInPixels, zoom, dpi);
        }

        internal int GetFirstPageInRow(int rowNumber)
        {
            // Row indexes are only meaningful after the layout is current; an index outside the
            // rows throws from the array access.
            this.VerifyMetrics(MetricsDirtyStates.All);

            return this.previewRows[rowNumber].FirstPage;
        }

        internal int GetLastPageInRow(int rowNumber)
        {
            this.VerifyMetrics(MetricsDirtyStates.All);

            return this.previewRows[rowNumber].LastPage;
        }

        internal Size GetRowSize(int rowNumber)
        {
            this.VerifyMetrics(MetricsDirtyStates.All);

            return new Size(this.previewRows[rowNumber].PixelWidth,
                                this.previewRows[rowNumber].PixelHeight);
        }

        internal void ProcessMouseWheelMessage(MouseEventArgs e)
        {
            // While the mouse is captured, for instance during a selection drag, wheel input is
            // ignored.
            if (this.Control.Capture)
                return;

            // Perform a dynamic zoom using the wheel when that is the current mouse action
            if (this.Control is UltraPrintPreviewControl && ((UltraPrintPreviewControl)this.Control).MouseActionResolved == PreviewMouseAction.DynamicZoom)
            {
                ((UltraPrintPreviewControl)this.Control).ChangeZoomUsingIncrements(e.Delta < 0);
                return;
            }

            // Wheel scrolling during a thumb drag would fight the drag, so it is ignored.
            if (this.VerticalScrollInfo.IsThumbInDrag)
                return;

            // For example, 3 wheel lines with delta -120 gives +3 lines, and with SmallChange 15
            // the view moves 45 pixels down. Delta 240 gives -6 lines. A delta below 120 gives
            // zero, because integer division truncates.
            int numLines = SystemInformation.MouseWheelScrollLines;

            numLines = numLines * Math.Abs(e.Delta / 120);
            if (e.Delta > 0)
                numLines = -numLines;

            int newScrollPos = this.VerticalScrollValue + this.VerticalScrollInfo.SmallChange * numLines;

            // Clip the value to the scroll range
            newScrollPos = Math.Max(0, Math.Min(newScrollPos, this.VerticalScrollInfo.MaximumDragValue));

            // Snaps the result at fixed-row boundaries, so a wheel turn stops at the edge of the
            // current fixed row and moves at most one fixed row.
            newScrollPos = this.AdjustVerticalScrollValueForFixedRows(newScrollPos, true);

            this.VerticalScrollInfo.Value = newScrollPos;

            return;
        }

        internal Rectangle GetViewBoxRect(UltraPreviewPageInfo page, PreviewPageUIElement thumbnailPageElement)
        {
            // Only a thumbnail linked to a preview control has a view box. For anything else the
            // result is empty.
            UltraPrintPreviewThumbnail thumb = this.Control as UltraPrintPreviewThumbnail;
            UltraPrintPreviewControl control = this.Control as UltraPrintPreviewThumbnail != null ? ((UltraPrintPreviewThumbnail)this.Control).PreviewControl : null;

            if (thumb == null || control == null)
                return Rectangle.Empty;

            if (thumb.ViewBoxDisplayStyle == ViewBoxDisplayStyle.None)
                return Rectangle.Empty;

            // While the preview control's metrics are stale, no rectangle is produced, rather than
            // forcing a recomputation from inside thumbnail painting.
            if (control.Metrics.IsDirty(MetricsDirtyStates.All))
                return Rectangle.Empty;

            if (page == null || thumbnailPageElement == null)
                return Rectangle.Empty;

            // Page numbers on page info objects are one-based, while metrics indexes are
            // zero-based.
            int pageIndex = page.PageNumber - 1;

            if (pageIndex < control.Metrics.FirstPossiblePageInView ||
                pageIndex > control.Metrics.LastPossiblePageInView)
                return Rectangle.Empty;

            ControlUIElementBase controlElement = thumbnailPageElement.ControlElement;

            // Support the different display styles
            if (thumb.ViewBoxDisplayStyle == ViewBoxDisplayStyle.CurrentPreviewPage)
            {
                // In CurrentPreviewPage style only one box is drawn: on the page whose box is
                // being dragged, or, when no box is captured, on the preview control's current
                // page.
                if (controlElement.ElementWithMouseCapture is PreviewPageViewBoxUIElement)
                {
                    // If there is an element with the mouse capture then make
                    // sure it is the view box element within our scope
                    if (controlElement.ElementWithMouseCapture != thumbnailPageElement.ViewBoxElement)
                        return Rectangle.Empty;
                }
                else
                {
                    // otherwise just make sure the pagenumber is the same as the main control
                    if (page.PageNumber != control.CurrentPage)
                        return Rectangle.Empty;
                }
            }

            ControlUIElementBase mainControlElement = ((IUltraControlElement)control).MainUIElement;

            if (mainControlElement == null)
                return Rectangle.Empty;

            // Forces the preview control's elements to exist, so the element for this page can be
            // found and its visible clip read.
            mainControlElement.VerifyChildElements(true);

            PreviewPageUIElement pageElement = mainControlElement.GetDescendant(typeof(PreviewPageUIElement), page) as PreviewPageUIElement;

            if (pageElement == null)
                return Rectangle.Empty;

            Rectangle pageRect = pageElement.RectInsideBorders;
            // The part of the page actually visible in the preview control, shifted so that it is
            // relative to the page's inner top-left corner.
            Rectangle clipRect = Rectangle.Intersect(pageElement.ClipRect, pageRect);

            clipRect.Offset(-pageRect.Left, -pageRect.Top);

            int fixedRow = this.GetFixedRowFromPage(pageIndex);

            // Rescales from the preview control's zoom to this thumbnail's zoom for that page. For
            // example, a 200x100 visible area at zoom 1 becomes 20x10 at thumbnail zoom 0.1.
            clipRect = Rectangle.Round(this.ConvertToDisplaySize(clipRect, (float)control.Metrics.VisibleZoom, (float)this.FixedRows[fixedRow].Zoom));

            Rectangle tnRect = thumbnailPageElement.RectInsideBorders;

            clipRect.Offset(tnRect.Location);

            clipRect.Intersect(thumbnailPageElement.RectInsideBorders);

            return clipRect;
        }

        internal void Scroll(int scrollValueX, int scrollValueY, bool update)
        {
            // Vertical goes first and without repainting. Then verification updates the horizontal
            // range, because the new position may be in a fixed row with a different width. Only
            // then is the horizontal value clamped and applied.
            this.ScrollVertical(scrollValueY, false);

            this.VerifyMetrics(MetricsDirtyStates.All);

            this.ScrollHorizontal(scrollValueX, update);
        }

        internal void Scroll(int scrollValueX, int scrollValueY, bool update, int fixedRow)
        {
            // Same order as the two-axis overload, but the vertical value is clamped into the
            // given fixed row's segment rather than the visible one.
            this.ScrollVertical(scrollValueY, false, fixedRow);

            this.VerifyMetrics(MetricsDirtyStates.All);

            this.ScrollHorizontal(scrollValueX, update);
        }

        internal void ScrollVertical(int scrollValue, bool update)
        {
            this.ScrollVertical(scrollValue, update, this.VisibleFixedRow);
        }

        private void ScrollVertical(int scrollValue, bool update, int fixedRow)
        {
            // Keeps the value inside the fixed row's scroll segment. For example, with origin 100
            // and bottom 249, a request of 300 becomes 249 and a request of 50 becomes 100.
            this.VerticalScrollInfo.Value =
                Math.Max(this.FixedRows[fixedRow].VerticalScrollOrigin,
                Math.Min(scrollValue, this.FixedRows[fixedRow].VerticalScrollBottom));

            if (update && !this.Control.IsUpdating)
                this.Control.Update();
        }

        internal void ScrollHorizontal(int scrollValue, bool update)
        {
            // Clamps to 0..MaximumDragValue so the largest value still leaves the thumb at the end
            // of the track.
            this.HorizontalScrollInfo.Value = Math.Max(0, Math.Min(scrollValue, this.HorizontalScrollInfo.MaximumDragValue));

            if (update && !this.Control.IsUpdating)
                this.Control.Update();
        }

        /// <summary>
        /// Keyboard or button style scrolling limited by a range, used while selecting so the view
        /// does not run past the pages involved.
        /// </summary>
        internal void ScrollHorizontal(ScrollBarAction action, ScrollRange scrollRange)
        {
            if (scrollRange.IsEmpty)
                return;

            int prev = this.HorizontalScrollInfo.Value;
            int cur = prev;

            switch (action)
            {
                case ScrollBarAction.First:
                    cur = this.HorizontalScrollInfo.Minimum;
                    break;
                case ScrollBarAction.Last:
                    cur = this.HorizontalScrollInfo.MaximumDragValue;
                    break;
                case ScrollBarAction.SmallIncrement:
                    cur += this.HorizontalScrollInfo.SmallChange;
                    break;
                case ScrollBarAction.SmallDecrement:
                    cur -= this.HorizontalScrollInfo.SmallChange;
                    break;
                case ScrollBarAction.LargeIncrement:
                    cur += this.HorizontalScrollInfo.LargeChange;
                    break;
                case ScrollBarAction.LargeDecrement:
                    cur -= this.HorizontalScrollInfo.LargeChange;
                    break;

                default:
                    return;
            }

            // A move past the range limit stops at the limit but never reverses. For example, prev
            // 50 with a large increment to 450 and range max 300 gives 300. If prev is already
            // 350, beyond the max, it stays at 350.
            if (cur < prev)
            {
                if (cur < scrollRange.MinimumHorizontalValue)
                    cur = Math.Min(prev, scrollRange.MinimumHorizontalValue);
            }
            else if (cur > prev)
            {
                if (cur > scrollRange.MaximumHorizontalValue)
                    cur = Math.Max(prev, scrollRange.MaximumHorizontalValue);
            }	
			
            // Clip the value to the scroll range
            cur = Math.Max(0, Math.Min(cur, this.HorizontalScrollInfo.MaximumDragValue));

            this.HorizontalScrollInfo.Value = cur;

            return;
        }

        internal void ScrollVertical(ScrollBarAction action, ScrollRange scrollRange)
        {
            if (scrollRange.IsEmpty)
                return;

            int prev = this.VerticalScrollInfo.Value;
            int cur = prev;

            switch (action)
            {
                case ScrollBarAction.First:
                    cur = this.VerticalScrollInfo.Minimum;
                    break;
                case ScrollBarAction.Last:
                    cur = this.VerticalScrollInfo.MaximumDragValue;
                    break;
                case ScrollBarAction.SmallIncrement:
                    cur += this.VerticalScrollInfo.SmallChange;
                    break;
                case ScrollBarAction.SmallDecrement:
                    cur -= this.VerticalScrollInfo.SmallChange;
                    break;
                case ScrollBarAction.LargeIncrement:
                    cur += this.VerticalScrollInfo.LargeChange;
                    break;
                case ScrollBarAction.LargeDecrement:
                    cur -= this.VerticalScrollInfo.LargeChange;
                    break;

                default:
                    return;
            }

            if (cur < prev)
            {
                if (cur < scrollRange.MinimumVerticalValue)
                    cur = Math.Min(prev, scrollRange.MinimumVerticalValue);
            }
            else if (cur > prev)
            {
                if (cur > scrollRange.MaximumVerticalValue)
                    cur = Math.Max(prev, scrollRange.MaximumVerticalValue);
            }		

            // Applies fixed-row snapping before the final clip, so a step stops at a fixed row
            // edge and never skips a whole fixed row.
            cur = this.AdjustVerticalScrollValueForFixedRows (cur, true);
				
            // Clip the value to the scroll range
			cur = Math.Max(0, Math.Min(cur, this.VerticalScrollInfo.MaximumDragValue));

            this.VerticalScrollInfo.Value = cur;

            return;
        }

        /// <summary>
        /// Handles dragging the thumbnail's view box. The drag offset in thumbnail pixels is added
        /// to the preview control's scroll position at the start of the drag. Returns false when
        /// nothing moved.
        /// </summary>
        internal bool ScrollPreviewControl(UltraPreviewPageInfo page, int newOffsetX, int newOffsetY, 
            int origPreviewScrollValueX, int origPreviewScrollValueY, 
            bool restrictToOriginalScrollValue, ScrollRange freeScrollRange)
        {
            UltraPrintPreviewThumbnail thumbnail = this.Control as UltraPrintPreviewThumbnail;
            UltraPrintPreviewControl control = this.Control as UltraPrintPreviewThumbnail != null ? ((UltraPrintPreviewThumbnail)this.Control).PreviewControl : null;

            if (thumbnail == null || control == null)
                return false;

            PreviewMetrics controlMetrics = control.Metrics;

            int pageIndex = page.PageNumber - 1;

            int localFixedRow = this.GetFixedRowFromPage(pageIndex);
            int controlFixedRow = controlMetrics.GetFixedRowFromPage(pageIndex);

            float localZoom     = (float)this.FixedRows[localFixedRow].Zoom;
            float controlZoom   = (float)controlMetrics.FixedRows[controlFixedRow].Zoom;

            // Converts through inches because the two controls use different zooms. For example, a
            // 10-pixel drag at thumbnail zoom 0.1 becomes 100 pixels in a preview control at zoom
            // 1.
            SizeF actualSize = this.ConvertToActualSize(new SizeF(newOffsetX, newOffsetY), localZoom);
            SizeF displaySize = controlMetrics.ConvertToDisplaySize(actualSize, controlZoom);

            // Always round to the nearest integer since we can't scroll "partial" pixels
            int newScrollValueX = (int)Infragistics.Win.Misc.Utilities.Round((double)(origPreviewScrollValueX + displaySize.Width));
            int newScrollValueY = (int)Infragistics.Win.Misc.Utilities.Round((double)(origPreviewScrollValueY + displaySize.Height));

            // The preview control's range for this page; an empty range means no scrolling is
            // possible.
            ScrollRange pageScrollRange = controlMetrics.GetPageScrollRange(pageIndex);

            if (pageScrollRange.IsEmpty)
                return false;

            int curScrollPosX = controlMetrics.HorizontalScrollInfo.Value;
            int curScrollPosY = controlMetrics.VerticalScrollInfo.Value;

            // In restricted mode, a move past the page range stops at the range edge without
            // moving backwards, like the keyboard scroll overloads. Otherwise the value is simply
            // clamped into the free range.
            if (restrictToOriginalScrollValue)
            {
                if (newScrollValueX < curScrollPosX)
                {
                    if (newScrollValueX < pageScrollRange.MinimumHorizontalValue)
                        newScrollValueX = Math.Min(curScrollPosX, pageScrollRange.MinimumHorizontalValue);
                }
                else if (newScrollValueX > curScrollPosX)
                {
                    if (newScrollValueX > pageScrollRange.MaximumHorizontalValue)
                        newScrollValueX = Math.Max(curScrollPosX, pageScrollRange.MaximumHorizontalValue);
                }

                if (newScrollValueY < curScrollPosY)
                {
                    if (newScrollValueY < pageScrollRange.MinimumVerticalValue)
                        newScrollValueY = Math.Min(curScrollPosY, pageScrollRange.MinimumVerticalValue);
                }
                else if (newScrollValueY > curScrollPosY)
                {
                    if (newScrollValueY > pageScrollRange.MaximumVerticalValue)
                        newScrollValueY = Math.Max(curScrollPosY, pageScrollRange.MaximumVerticalValue);
                }
            }
            else
            {
                newScrollValueX = Math.Max(freeScrollRange.MinimumHorizontalValue, Math.Min(freeScrollRange.MaximumHorizontalValue, newScrollValueX));
                newScrollValueY = Math.Max(freeScrollRange.MinimumVerticalValue, Math.Min(freeScrollRange.MaximumVerticalValue, newScrollValueY));
            }

            // Returning false when the position is unchanged lets the caller skip repainting.
            if (curScrollPosX == newScrollValueX &&
                curScrollPosY == newScrollValueY)
                return false;

            controlMetrics.Scroll(newScrollValueX, newScrollValueY, true, controlFixedRow);

            return true;
        }

        /// <summary>
        /// Gives the range of scroll values for which the client area still overlaps the page
        /// interior, with the border removed.
        /// </summary>
        internal ScrollRange CalculatePageScrollRange(UltraPreviewPageInfo page)
        {
            int pageIndex = page.PageNumber - 1;

            if (pageIndex < 0 || pageIndex > this.Control.PageCount - 1)
                return ScrollRange.Empty;

            Rectangle clientArea = this.CalculatedClientArea;
            Rectangle pageArea   = this.GetPageRectangle(pageIndex);

            int row = this.GetPreviewRowFromPage(pageIndex);

            int fixedRow = this.GetFixedRowFromPreviewRow(row);

            pageArea.Inflate(-this.Control.PageBorderSize.Width, -this.Control.PageBorderSize.Height);

            // Page rectangles are relative to their fixed row, so the fixed row's scroll origin is
            // added to express Y in vertical scroll bar units.
            pageArea.Y += this.FixedRows[fixedRow].VerticalScrollOrigin;

            // The minimum puts the client's right or bottom edge one pixel inside the page's near
            // edge, and the maximum puts the client's left or top edge one pixel inside its far
            // edge. For example, a page spanning X 100..700 with a 400-pixel client gives
            // -299..699.
            return new ScrollRange(pageArea.Left - clientArea.Width + 1,
                                    pageArea.Top - clientArea.Height + 1,
                                    pageArea.Right - 1,
                                    pageArea.Bottom - 1);
        }

        internal ScrollRange CalculateVisibleAreaScrollRange()
        {
            return this.CalculateFixedRowScrollRange(this.VisibleFixedRow);
        }

        internal ScrollRange CalculateFixedRowScrollRange(int fixedRow)
        {
            int minVal = 0;
            int vertOffset = this.FixedRows[fixedRow].VerticalScrollOrigin;
            // The horizontal maximum keeps the client area inside the fixed row's width; the
            // vertical limits are the fixed row's scroll segment.
            int maxVal = this.FixedRows[fixedRow].PixelWidth - this.ActualClientSize.Width - 1;

            int maxPos = this.FixedRows[fixedRow].VerticalScrollBottom;

            return new ScrollRange(minVal, vertOffset, maxVal, maxPos);
        }

        /// <summary>
        /// Builds the state for a snapshot selection drag: the page rectangles the selection may
        /// cover, a scroll range for autoscrolling, and the fixed row they belong to.
        /// </summary>
        internal SnapshotInfo CreateSnapshotInfo(Point pageAreaOffset, UIElement elementAtOffset)
        {
            if (elementAtOffset == null)
                return null;

            int visibleFixedRow = this.VisibleFixedRow;
            UltraPreviewPageInfo page = elementAtOffset is PreviewPageUIElement ? ((PreviewPageUIElement)elementAtOffset).Page : null;
            Rectangle clientArea = this.CalculatedClientArea;

            Rectangle rectAll;
            PageRect[] pageRects;

            // If the mouse was over a page use the page's rect
            if (page != null)
            {
                int pageNumber = page.PageNumber - 1;

                rectAll = this.GetPageRectangle(pageNumber);

                pageRects = new PageRect[] { new PageRect(pageNumber, rectAll) };
            }
            else
            {
                int adjustedVertScrollPos = this.VerticalScrollValue - this.FixedRows[visibleFixedRow].VerticalScrollOrigin;
                Point fixedRowOffset = this.GetFixedRowOffset(visibleFixedRow);

                // Off a page, the row under the pointer is found in fixed row coordinates: the
                // scroll position within the fixed row, plus the pointer Y, minus the centering
                // offset of the fixed row.
                int row = this.GetPreviewRowFromScrollPos(adjustedVertScrollPos + pageAreaOffset.Y - fixedRowOffset.Y, visibleFixedRow);
                bool topRow = (this.FixedRows[visibleFixedRow].FirstPreviewRow == row);
                bool bottomRow = (this.FixedRows[visibleFixedRow].LastPreviewRow == row);

                // Get an array of closest pages from the horizontal offset. Typically this
                // will only return one, but if the offset lies between two pages
                // both of them are returned
                int[] pageNumbers = this.GetClosestPagesFromHorizontalOffset(row, this.HorizontalScrollInfo.Value + pageAreaOffset.X - fixedRowOffset.X);

                PageRect[] rowPageRects = new PageRect[pageNumbers.Length];

                for (int i = 0; i < pageNumbers.Length; i++)
                {
                    rowPageRects[i] = new PageRect(pageNumbers[i], this.GetPageRectangle(pageNumbers[i]));
                }

                PageRect[] pageRects2 = null;

                // A fixed row with more than one preview row may need the neighboring row as well,
                // when the pointer sits in the gap between rows.
                if (!topRow || !bottomRow)
                {
                    // Iterate thru the page rects and if the pageAreaOffset is
                    // between the top and bottom of all the pages then assume that the
                    // preview area was over one of the page rows, so we don't have 
                    // to expand the selection to the previous or next row
                    bool processMiddle=true;

                    for (int i = 0; i < rowPageRects.Length; i++)
                    {
                        if (pageAreaOffset.Y + adjustedVertScrollPos < rowPageRects[i].Rect.Y ||
                            pageAreaOffset.Y + adjustedVertScrollPos >= rowPageRects[i].Rect.Bottom)
                        {
                            processMiddle = false;
                            break;
                        }
                    }

                    if (!processMiddle)
                    {
                        // Get the vertical mid point of the first page
                        int midRow = rowPageRects[0].Rect.Y + rowPageRects[0].Rect.Height / 2 - adjustedVertScrollPos;
                        int otherRow;

                        if (topRow)
                        {
                            otherRow = pageAreaOffset.Y >= midRow ? row + 1 : -1;
                        }
                        else if (bottomRow)
                        {
                            otherRow = pageAreaOffset.Y <= midRow ? row - 1 : -1;
                        }
                        else
                        {
                            otherRow = pageAreaOffset.Y >= midRow ? row + 1 : row - 1;
                        }

                        if (otherRow >= 0)
                        {
                            pageNumbers     = this.GetClosestPagesFromHorizontalOffset(otherRow, this.HorizontalScrollInfo.Value + pageAreaOffset.X - fixedRowOffset.X);
                            pageRects2      = new PageRect[pageNumbers.Length];

                            for (int i = 0; i < pageNumbers.Length; i++)
                            {
                                pageRects2[i] = new PageRect(pageNumbers[i], this.GetPageRectangle(pageNumbers[i]));
                            }
                        }
                    }

                }

                if (pageRects2 == null)
                    pageRects = rowPageRects;
                else
                {
                    pageRects = new PageRect[rowPageRects.Length + pageRects2.Length];

                    for (int i = 0; i < rowPageRects.Length; i++)
                        pageRects[i] = rowPageRects[i];

                    for (int i = 0; i < pageRects2.Length; i++)
                        pageRects[i + rowPageRects.Length] = pageRects2[i];
                }

                // The union of all candidate pages is the area the selection may cover.
                rectAll = pageRects[0].Rect;

                for (int i = 1; i < pageRects.Length; i++)
                {
                    rectAll = Rectangle.Union(rectAll, pageRects[i].Rect);
                }

            }

            rectAll.Y += this.FixedRows[visibleFixedRow].VerticalScrollOrigin;

            Rectangle rectMerged = Rectangle.Intersect(clientArea, rectAll);

            // If all candidate pages are already inside the client area, no scroll range is needed
            // and an empty one is returned. Otherwise the range runs from the union's near edges
            // to its far edges minus the client size.
            ScrollRange scrollRange = Rectangle.Intersect(clientArea, rectAll) == rectAll ?
                                      ScrollRange.Empty :
                                      new ScrollRange(rectAll.Left, 
                                                      rectAll.Top, 
                                                      rectAll.Right - clientArea.Width, 
                                                      rectAll.Bottom - clientArea.Height);

            return new SnapshotInfo(pageRects, scrollRange, visibleFixedRow);
        }

        /// <summary>
        /// Maps the union of the snapshot's pages to control coordinates for drawing the selection
        /// limits. It removes the scroll offsets, taking the vertical one relative to the
        /// snapshot's fixed row, then adds the border and ruler offset.
        /// </summary>
        internal Rectangle GetMaxSelectionRect(SnapshotInfo snapShot)
        {
            if (snapShot == null || snapShot.PageRects == null || snapShot.PageRects.Length == 0)
                return Rectangle.Empty;

            Rectangle rect = snapShot.PageRects[0].Rect;

            for (int i = 1; i < snapShot.PageRects.Length; i++)
                rect = Rectangle.Union(rect, snapShot.PageRects[i].Rect);

            rect.Offset(-this.HorizontalScrollInfo.Value, 
                        -(this.VerticalScrollValue - this.FixedRows[snapShot.FixedRow].VerticalScrollOrigin));

            rect.Offset(this.ClientAreaOffset);

            return rect;
        }

        /// <summary>
        /// Copies the part of the selection that overlaps one page to the clipboard and returns
        /// that part in client coordinates, or an empty rectangle if nothing was copied.
        /// </summary>
        internal Rectangle ProcessSnapshot(SnapshotInfo snapshotInfo, Rectangle selectionRect)
        {
            int     maxAreaIndex    = -1;
            int     maxArea         = 0;

            Point   scrollOffset = new Point(-this.HorizontalScrollInfo.Value, 
                                             -(this.VerticalScrollValue - this.FixedRows[snapshotInfo.FixedRow].VerticalScrollOrigin));

            Size    borderOffset    = this.Control.PageBorderSize;

            // Page rectangles include the page border, so half of it is added to line the
            // rectangles up with the drawn page.
            scrollOffset.X += borderOffset.Width / 2;
            scrollOffset.Y += borderOffset.Height / 2;

            for (int i = 0; i < snapshotInfo.PageRects.Length; i++)
            {
                Rectangle   pageRect    = snapshotInfo.PageRects[i].Rect;
                
                pageRect.Offset(scrollOffset);

                Rectangle   intersectRect   = Rectangle.Intersect(selectionRect, pageRect);
                int         area            = intersectRect.Width * intersectRect.Height;

                // The page with the largest overlap wins; with the strict comparison, a tie keeps
                // the earlier page. For example, overlaps of 300 and 1200 square pixels pick the
                // second page.
                if(area > maxArea)
                {
                    maxArea = area;
                    maxAreaIndex = i;
                }
            }

            if (maxAreaIndex < 0)
                return Rectangle.Empty;

            PageRect   pageRect2            = snapshotInfo.PageRects[maxAreaIndex];
            Rectangle   pageRect2Rect        = pageRect2.Rect;
            pageRect2Rect.Offset(scrollOffset);
            int         pageRect2PageNumber  = pageRect2.PageNumber;
            Rectangle   intersectRectangle   = Rectangle.Intersect(selectionRect, pageRect2Rect);

            Rectangle   returnRect  = intersectRectangle;

            // The copy area must be relative to the page's top left, while the returned rectangle
            // stays in client coordinates for the caller.
            intersectRectangle.Offset(-pageRect2Rect.Left, -pageRect2Rect.Top);

            if (this.CopyPageToClipboard(pageRect2PageNumber, intersectRectangle, this.FixedRows[snapshotInfo.FixedRow].Zoom))
                return returnRect;

            return Rectangle.Empty;
        }

        /// <summary>
        /// Renders a page at the given zoom into a bitmap and places it on the clipboard. An empty
        /// area copies the whole page. Returns false when the clipboard is unavailable, the area is
        /// smaller than a pixel, or setting the clipboard throws.
        /// </summary>
        internal bool CopyPageToClipboard(int pageNumber, Rectangle areaOfPageToCopy, double zoom)
        {
            if (!Infragistics.Win.Misc.Utilities.IsClipboardUsagePossible)
                return false;

            UltraPreviewPageInfo  page        = this.Control.GetPreviewPage(pageNumber);

            Rectangle   pageRect    = new Rectangle(Point.Empty, this.ConvertToDisplaySize(page.PhysicalSize, (float)zoom));

            if (areaOfPageToCopy.IsEmpty)
                areaOfPageToCopy = pageRect;

            if (areaOfPageToCopy.Width < 1 || areaOfPageToCopy.Height < 1)
                return false;

            // The bitmap is only as large as the requested area. For example, area (100, 50, 200,
            // 100) gives a 200x100 bitmap, and the translation of -100, -50 below makes the
            // full-page drawing land with that area at its origin.
            using(Bitmap bitMap = new Bitmap(areaOfPageToCopy.Width, areaOfPageToCopy.Height))
            {
                // Resolve the page appearance and call DrawUtility.DrawBackColor
                // to draw into the bitmap
                AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;

                AppearanceData appearance = new AppearanceData();

                // Resolves background colors so the copy matches the page background shown on
                // screen, not just the page image.
                this.Control.ResolvePageAppearance(page, ref appearance, ref requestedProps);

                // draw the image
                Image image = page.Image;

                using (Graphics g = Graphics.FromImage(bitMap))
                {
                    Rectangle imageRect = new Rectangle(Point.Empty, image.Size);

                    g.TranslateTransform(-areaOfPageToCopy.Left, -areaOfPageToCopy.Top);

                    DrawUtility.DrawBackColor(null, g, ref appearance, pageRect, pageRect, true, AlphaBlendMode.Disabled, ColorRenderMode.Color);

                    // The whole page image is stretched into the page rectangle at this zoom, and
                    // the bitmap keeps only the translated area.
                    g.DrawImage(image, pageRect, imageRect.Left, imageRect.Top, imageRect.Width, imageRect.Height, GraphicsUnit.Pixel, null);
                }

                try
                {
                    // copy the data object to the clipboard
                    Clipboard.SetDataObject(bitMap, true);

                    // The snapshot event is raised only after the clipboard accepted the bitmap.
                    if (this.Control is UltraPrintPreviewControl)
                        ((UltraPrintPreviewControl)this.Control).OnSnapshotCreated(EventArgs.Empty);

                    return true;
                }
                catch { }
            }

            return false;
        }

        /// <summary>
        /// Copies the pixels an element would draw, such as a thumbnail page, using the element's
        /// own Draw into an offscreen bitmap translated to the element's origin.
        /// </summary>
        internal bool CopyElementToClipboard(UIElement element)
        {
            if (!Infragistics.Win.Misc.Utilities.IsClipboardUsagePossible)
                    return false;

            if (element == null)
                return false;

            Rectangle elementRect = element.Rect;

            if (elementRect.Width < 1 || elementRect.Height < 1)
                return false;

            // copy the data object to the clipboard
            using(Bitmap bitMap = new Bitmap(elementRect.Width, elementRect.Height))
            {
                // draw the image
                using (Graphics g = Graphics.FromImage(bitMap))
                {
                    g.TranslateTransform(-elementRect.Left, -elementRect.Top);

                    element.Draw(g, elementRect, false, AlphaBlendMode.Disabled, false);
                }

                try
                {
                    // copy the data object to the clipboard
                    Clipboard.SetDataObject(bitMap, true);

                    if (this.Control is UltraPrintPreviewControl)
                        ((UltraPrintPreviewControl)this.Control).OnSnapshotCreated(EventArgs.Empty);

                    return true;
                }
                catch {}
            }

            return false;
        }

        /// <summary>
        /// Handles a page-number click in a thumbnail. The preview control is scrolled to that
        /// page, unless the page already has an element on screen there.
        /// </summary>
        internal void ProcessPageNumberClick(PreviewPageNumberUIElement pageNumberElement)
        {
            UltraPrintPreviewThumbnail thumbnail = this.Control as UltraPrintPreviewThumbnail; 
            UltraPrintPreviewControl control = this.Control as UltraPrintPreviewThumbnail != null ? ((UltraPrintPreviewThumbnail)this.Control).PreviewControl : null;

            if (control == null || thumbnail == null || pageNumberElement == null)
                return;

            control.Metrics.VerifyMetrics(MetricsDirtyStates.All);

            int pageNumber = pageNumberElement.PageNumber - 1;

            if (pageNumber < 0 || pageNumber >= this.Control.PageCount)
                return;

            // The main UI should already have all the page elements created, so check to see if we already have them on screen
            if (((IUltraControlElement)control).MainUIElement.GetDescendant(typeof(PreviewPageUIElement), control.GetPreviewPage(pageNumber)) != null)
                return;

            // Scroll so that the selected page is center top
            control.Metrics.Scroll(
                control.Metrics.GetPageHorizontalScrollValue(pageNumber),
                control.Metrics.GetPageVerticalScrollValue(pageNumber),
                false,
                control.Metrics.GetFixedRowFromPage(pageNumber));

            control.Metrics.AddToViewHistory();
        }

        /// <summary>
        /// Handles a mouse press on a thumbnail page. The preview control is centered on the
        /// pressed point, and, if the page shows the view box, the press is forwarded to it to
        /// start a drag. Returns false only when there is no linked preview control or no element.
        /// </summary>
        internal bool ProcessPageMouseDown(PreviewPageUIElement pageElement, MouseEventArgs mouseArgs, ref UIElement captureMouseForElement)
        {
            UltraPrintPreviewThumbnail thumbnail = this.Control as UltraPrintPreviewThumbnail;
            UltraPrintPreviewControl control = this.Control as UltraPrintPreviewThumbnail != null ? ((UltraPrintPreviewThumbnail)this.Control).PreviewControl : null;

            if (control == null || thumbnail == null || pageElement == null)
                return false;

            control.Metrics.VerifyMetrics(MetricsDirtyStates.All);

            Rectangle pageElementRect = pageElement.Rect;

            int pageIndex = pageElement.Page.PageNumber - 1;

            int fixedRow = control.Metrics.GetFixedRowFromPage(pageIndex);

            PointF unscaledPageOffset = new Point(mouseArgs.X - pageElementRect.Left, mouseArgs.Y - pageElementRect.Top);

            // Converts the click from thumbnail pixels to the preview zoom. For example, 30 pixels
            // at thumbnail zoom 0.1 and 96 DPI is 3125 hundredths, which is 300 pixels at preview
            // zoom 1; Ceiling keeps fractions from moving the center up or left.
            PointF actualPageOffset = this.ConvertToActualSize(unscaledPageOffset, (float)this.VisibleZoom);
            
            Point displayPageOffset = Point.Ceiling(this.ConvertToDisplaySize(actualPageOffset, (float)control.Metrics.FixedRows[fixedRow].Zoom));

            Rectangle pageRect = control.Metrics.GetPageRectangle(pageIndex);

            Size controlSize = control.Metrics.ActualClientSize;

            // Subtracting half the client size centers the point. The 4 offsets the left margin
            // that HorizontalOffset adds back.
            int newHorzScrollPos = pageRect.Left - 4 + (displayPageOffset.X - controlSize.Width / 2);

            int newVertScrollPos = control.Metrics.FixedRows[fixedRow].VerticalScrollOrigin + pageRect.Top + displayPageOffset.Y - controlSize.Height / 2;

            // Kept inside the page's fixed row segment, so centering near a fixed row edge does
            // not jump to the neighboring fixed row.
            newVertScrollPos = Math.Max(control.Metrics.FixedRows[fixedRow].VerticalScrollOrigin, 
                                        Math.Min(control.Metrics.FixedRows[fixedRow].VerticalScrollBottom, newVertScrollPos));

            control.Metrics.Scroll(newHorzScrollPos, newVertScrollPos, false, fixedRow);

            control.Metrics.AddToViewHistory();

            // If we clicked on a page that contains the view box then pass the event on to it
            UIElement mainControlElement = ((IUltraControlElement)thumbnail).MainUIElement;

            if (mainControlElement != null)
            {
                // Rebuilds the thumbnail's elements so the page's view box child reflects the
                // scroll just made.
                mainControlElement.VerifyChildElements(true);
            }
            
            if (pageElement.ChildElements.Contains(pageElement.ViewBoxElement))
            {
                // The control may have scrolled after the call to mainControlElement.VerifyChildElements resulting
                // in a different scrolled child rect. Therefore we need to get a new control rectangle in that case.
                Rectangle newControlElementRect = pageElement.Rect;

                MouseEventArgs newMouseArgs = mouseArgs;

                // If rebuilding moved the page element, the cursor is moved by the same amount,
                // and the event is shifted with it, so the view box drag starts under the pointer.
                if (newControlElementRect != pageElementRect)
                {
                    // wrap the call to SetCursorPosition in a try/catch in case the app doesn't have permissions to do it
                    try
                    {
                        Point delta = new Point(newControlElementRect.X - pageElementRect.X, newControlElementRect.Y - pageElementRect.Y);

                        Point cursorPosition = Cursor.Position;
                        cursorPosition.X += delta.X;
                        cursorPosition.Y += delta.Y;

                        if (Infragistics.Win.Misc.Utilities.SetCursorPosition(cursorPosition))
                            newMouseArgs = new MouseEventArgs(mouseArgs.Button, mouseArgs.Clicks, mouseArgs.X + delta.X, mouseArgs.Y + delta.Y, mouseArgs.Delta);
                    }
                    catch (System.Security.SecurityException) { }
                }

                // Passing the press on makes the view box capture the mouse, so the same gesture
                // continues as a view box drag.
                pageElement.ViewBoxElement.InternalProcessMouseDown(newMouseArgs, false, ref captureMouseForElement);
            }
            
            return true;
        }

        internal void ProcessZoomIn(Rectangle selectionRect)
        {
            selectionRect = Infragistics.Win.Misc.Utilities.Normalize(selectionRect);

            // If just clicked then zoom in using an increment
            if (selectionRect.Width <= 2 || selectionRect.Height <= 2)
            {
                this.ZoomUsingIncrement(selectionRect.Location, false);
                return;
            }

            selectionRect = Infragistics.Win.Misc.Utilities.Normalize(selectionRect);
            // Shrinking by a pixel on each side drops the outline pixels of the selection
            // rectangle.
            selectionRect.Inflate(-1, -1);

            Size size = selectionRect.Size;

            if (size.IsEmpty)
                return;

            // Determine actual selection size
            float visibleZoom = (float)this.VisibleZoom;
            // Dividing by the current zoom gives the selection's size at zoom 1.
            SizeF actSelSize = new SizeF(selectionRect.Width / visibleZoom, selectionRect.Height / visibleZoom);

            // determine new zoom factor
            double horzMaxZoom = Infragistics.Win.Misc.Utilities.Round(this.ActualClientSize.Width / (double)actSelSize.Width - 0.0005d, 3);
            double vertMaxZoom = Infragistics.Win.Misc.Utilities.Round(this.ActualClientSize.Height / (double)actSelSize.Height - 0.0005d, 3);
            double newZoom = Math.Min(horzMaxZoom, vertMaxZoom);

            Point selectionCenter = new Point(selectionRect.X + selectionRect.Width / 2, selectionRect.Y + selectionRect.Height / 2);

            // The selection center is captured relative to its page before zooming, because the
            // page positions change with the zoom.
            PageOffsetInfo offsetInfo = this.CreatePageOffsetInfo(selectionCenter);

            try
            {
                // Prevent the zoom change and the scroll position change from being added
                // to the view history.
                this.SuspendMetricsHistoryAdditions();

                // Perform zoom
                this.SetZoom(newZoom);

                // Scroll so that the original selection is the center of the viewable area
                this.ScrollUsingPageOffsetInfo(offsetInfo);

                // Update the view history
                this.AddToViewHistory();
            }
            finally
            {
                // Restore view history handling
                this.ResumeMetricsHistoryAdditions();
            }
        }

        internal void ProcessZoomOut(Rectangle selectionRect)
        {
            selectionRect = Infragistics.Win.Misc.Utilities.Normalize(selectionRect);

            // If just clicked then zoom out using an increment
            if (selectionRect.Width <= 2 || selectionRect.Height <= 2)
            {
                this.ZoomUsingIncrement(selectionRect.Location, true);
                return;
            }

            selectionRect = Infragistics.Win.Misc.Utilities.Normalize(selectionRect);
            selectionRect.Inflate(-1, -1);

            Size size = selectionRect.Size;

            if (size.IsEmpty)
                return;

            // Determine actual page size
            float actPageWidth  = this.ActualClientSize.Width / (float)this.VisibleZoom;
            float actPageHeight = this.ActualClientSize.Height / (float)this.VisibleZoom;

            SizeF actPageSize = new SizeF(actPageWidth, actPageHeight);

            // determine new zoom factor
            double horzMinZoom = Infragistics.Win.Misc.Utilities.Round(selectionRect.Width / (double)actPageSize.Width - 0.0005d, 3);
            double vertMinZoom = Infragistics.Win.Misc.Utilities.Round(selectionRect.Height / (double)actPageSize.Height - 0.0005d, 3);
            double newZoom = Math.Max(horzMinZoom, vertMinZoom);

            Point selectionCenter = new Point(selectionRect.X + selectionRect.Width / 2, selectionRect.Y + selectionRect.Height / 2);

            PageOffsetInfo offsetInfo = this.CreatePageOffsetInfo(selectionCenter);

            try
            {
                // Prevent the zoom change and the scroll position change from being added
                // to the view history.
                this.SuspendMetricsHistoryAdditions();

                // Perform zoom
                this.SetZoom(newZoom);

                // Scroll so that the original selection is the center of the viewable area
                this.ScrollUsingPageOffsetInfo(offsetInfo);

                // Update the view history
                this.AddToViewHistory();
            }
            finally
            {
                // Restore view history handling
                this.ResumeMetricsHistoryAdditions();
            }
        }

        /// <summary>
        /// Captures the position at the center of the client area, or null when the client area has
        /// no size.
        /// </summary>
        internal PageOffsetInfo CreatePageOffsetInfo()
        {
            Size size = this.ActualClientSize;

            if (size.Width <= 0 || size.Height <= 0)
                return null;

            return this.CreatePageOffsetInfo(new Point(size.Width / 2, size.Height / 2));
        }

        /// <summary>
        /// Describes a client point relative to its nearest page, so the same spot can be found
        /// again after a zoom or relayout. Inside the page the offset is stored in pixels at the
        /// current zoom and rescaled later. Outside the page, the distance from the nearest edge is
        /// kept unscaled.
        /// </summary>
        internal PageOffsetInfo CreatePageOffsetInfo(Point pageAreaLocation)
        {
            int fixedRow = this.VisibleFixedRow;

            // With no fixed rows there is no layout, so there is nothing to anchor the point to.
            if (fixedRow < 0)
                return null;
            
            int adjustedVertScrollPos = this.VerticalScrollValue - this.FixedRows[fixedRow].VerticalScrollOrigin;

            Point fixedRowOffset = this.GetFixedRowOffset(this.VisibleFixedRow);

            // The point is first turned into a preview row, then into candidate pages near its X,
            // using the same coordinates as the snapshot code.
            int row = this.GetPreviewRowFromScrollPos(adjustedVertScrollPos + pageAreaLocation.Y - fixedRowOffset.Y, this.VisibleFixedRow);

            int[] pageNumbers = this.GetClosestPagesFromHorizontalOffset(row, this.HorizontalScrollInfo.Value + pageAreaLocation.X - fixedRowOffset.X);

            PageRect[] pageRects = new PageRect[pageNumbers.Length];

            for (int i = 0; i < pageNumbers.Length; i++)
            {
                pageRects[i] = new PageRect(pageNumbers[i], this.GetPageRectangle(pageNumbers[i]));
            }

            int minXDiff = Int32.MaxValue;

            PageRect pageRect = pageRects[0];

            // From here on the point is in fixed-row content coordinates, matching the page
            // rectangles.
            pageAreaLocation.Offset(this.HorizontalScrollInfo.Value, adjustedVertScrollPos);

            // Picks the candidate whose left or right edge is closest to the point's X. This
            // matters when the point falls in the gap between two pages.
            for (int i = 0; i < pageRects.Length; i++)
            {
                Rectangle rect = pageRects[i].Rect;

                if (Math.Abs(rect.X - pageAreaLocation.X) < minXDiff || 
                    Math.Abs(rect.Right - pageAreaLocation.X) < minXDiff)
                {
                    pageRect = pageRects[i];
                    minXDiff = Math.Min(Math.Abs(rect.X - pageAreaLocation.X),
                                        Math.Abs(rect.Right - pageAreaLocation.X));
                }
            }

            Point pageRectOffset = Point.Empty;
            Point scaledPageRectOffset = Point.Empty;

            Rectangle r = pageRect.Rect;

            // Inside the page vertically, the Y offset is stored as scalable. Above the page, it
            // is stored as a negative distance from the top; below, as a positive distance from
            // the bottom. For example, a page spanning Y 100..900 with the point at 950 stores 50
            // from the bottom.
            if (r.Contains (r.X, pageAreaLocation.Y))
            {
                scaledPageRectOffset.Y = pageAreaLocation.Y - r.Y;
            }
            else if (pageAreaLocation.Y < r.Y)
            {
                pageRectOffset.Y = pageAreaLocation.Y - r.Y;
            }
            else
            {
                pageRectOffset.Y = pageAreaLocation.Y - r.Bottom;
            }

            // The same rules apply horizontally. For example, a page spanning X 100..700 with the
            // point at 750 stores 50 past the right edge, and a point at 300 stores a scalable
            // 200.
            if (r.Contains (pageAreaLocation.X, r.Y))
            {
                scaledPageRectOffset.X = pageAreaLocation.X - r.X;
            }
            else if (pageAreaLocation.X < r.X)
            {
                pageRectOffset.X = pageAreaLocation.X - r.X;
            }
            else
            {
                pageRectOffset.X = pageAreaLocation.X - r.Right;
            }

            return new PageOffsetInfo(pageRect.PageNumber, scaledPageRectOffset, pageRectOffset, this.FixedRows[fixedRow].Zoom);
        }

        /// <summary>
        /// Reverses CreatePageOffsetInfo: the stored spot is found on the page in the current
        /// layout and scrolled to the center of the client area.
        /// </summary>
        internal void ScrollUsingPageOffsetInfo(PageOffsetInfo offsetInfo)
        {
            if (offsetInfo == null)
                return;

            this.VerifyMetrics(MetricsDirtyStates.All);

            if (this.FixedRows.Length == 0)
                return;

            // The shared UpperLeftOrigin instance is compared by reference and means scroll to the
            // very top left.
            if (offsetInfo == PageOffsetInfo.UpperLeftOrigin)
            {
                this.Scroll(0, 0, false, 0);
                return;
            }

            int         fixedRow    = this.GetFixedRowFromPage(offsetInfo.PageNumber);
            Rectangle   pageRect    = this.GetPageRectangle(offsetInfo.PageNumber);
            // The in-page offset is rescaled from the zoom it was captured at to the page's
            // current fixed row zoom. For example, 200 pixels captured at zoom 1 becomes 100 at
            // zoom 0.5.
            Point       offset      = Point.Ceiling(this.ConvertToDisplaySize(offsetInfo.ScaleableOffset, (float)offsetInfo.OriginalZoom, (float)this.FixedRows[fixedRow].Zoom));

            int newScrollPosX = pageRect.X + offset.X + offsetInfo.NonScalableOffset.X;
            
            // A positive unscaled offset was measured from the far edge, so the page size is added
            // back to get the distance from the near edge; a negative one is already measured from
            // the near edge.
            if (offsetInfo.NonScalableOffset.X > 0)
                newScrollPosX += pageRect.Width;

            int newScrollPosY = this.FixedRows[fixedRow].VerticalScrollOrigin + pageRect.Top + offset.Y + offsetInfo.NonScalableOffset.Y;

            if (offsetInfo.NonScalableOffset.Y > 0)
                newScrollPosY += pageRect.Height;

            // Subtracting half the client size centers the spot. For example, page X 50 plus 100
            // is 150, and with a 600-pixel client that gives -150, which ScrollHorizontal clamps
            // to 0.
            newScrollPosX -= this.ActualClientSize.Width / 2;
            newScrollPosY -= this.ActualClientSize.Height / 2;

            this.Scroll(newScrollPosX, newScrollPosY, false, fixedRow);
        }

        internal void SetZoom(double zoom)
        {
            // Only Standard and AutoFlow modes use the Zoom property, so a computed mode is
            // switched to Standard first, or the new zoom would have no effect.
            if (this.Control.Settings.ZoomMode != ZoomMode.Standard &&
                this.Control.Settings.ZoomMode != ZoomMode.AutoFlow)
            {
                this.Control.Settings.ZoomMode = ZoomMode.Standard;
            }

            this.Control.Settings.Zoom = this.Control.EnsureZoomIsInRange(zoom);
        }

        internal void AddToViewHistory()
        {
            this.AddToViewHistory(false);
        }

        /// <summary>
        /// Moves the history cursor first and then applies the entry at the new position.
        /// </summary>
        internal void GoToPreviousView()
        {
            if (!this.CanGoToPreviousView)
                return;

            this.history.MoveBack();

            this.GoToView((PageHistoryItem)this.history.Current);
        }

        internal void GoToNextView()
        {
            if (!this.CanGoToNextView)
                return;

            this.history.MoveForward();

            this.GoToView((PageHistoryItem)this.history.Current);
        }

        /// <summary>
        /// Clears the list, optionally re-adding the entry that was current. OnPreviewPagesReset
        /// passes false, because old scroll positions do not apply to new pages.
        /// </summary>
        internal void ResetViewHistory(bool keepCurrentEntry)
        {
            if (this.history == null)
                return;

            object current = this.history.Current;

            this.history.Clear();

            if (keepCurrentEntry && current != null)
                this.history.AddItem(current);

            this.OnViewHistoryChangedHelper();
        }

        internal int GetCurrentPage()
        {
            // The current page is recalculated when the scroll position is processed, so verifying
            // first brings it up to date.
            this.VerifyMetrics(MetricsDirtyStates.All);

            return this.lastCurrentPage;
        }

        /// <summary>
        /// Takes a zero-based page index, while the exception reports the allowed one-based range.
        /// Scrolls the page's top left to the client's top left, records history, and returns
        /// whether the page became current or is at least fully visible.
        /// </summary>
        internal bool SetCurrentPage(int newCurrentPage, bool update)
        {
            this.VerifyMetrics(MetricsDirtyStates.All);

            int currentPageUI = newCurrentPage + 1;
            int pageCount = this.Control.PageCount;

            if (currentPageUI > pageCount || currentPageUI < 1)
            {
                throw new ArgumentOutOfRangeException("value", currentPageUI, 
                    Shared.SR.GetString("LE_PropertyValueOutOfRange", "CurrentPage", 1, pageCount));
            }

            int prevValue = this.GetCurrentPage();

            int fixedRow = this.GetFixedRowFromPage(newCurrentPage);
            int vertValue = this.GetPageVerticalScrollValue(newCurrentPage);
            int horzValue = this.GetPageHorizontalScrollValue(newCurrentPage);
            // Half the page border is subtracted so the page outline stays visible at the client
            // edge rather than being scrolled just out of view.
            horzValue -= this.Control.PageBorderSize.Width / 2;

            vertValue -= this.Control.PageBorderSize.Height / 2;

            this.Scroll(horzValue, vertValue, update, fixedRow);

            // Verifying again processes the new scroll position, which updates the current page
            // compared below.
            this.VerifyMetrics(MetricsDirtyStates.All);

            this.AddToViewHistory();

            if (this.GetCurrentPage() != newCurrentPage)
                return this.IsPageFullyInView(newCurrentPage);

            return true;
        }

        /// <summary>
        /// Moves to the page before the current one; returns false at the first page or when there
        /// are no pages.
        /// </summary>
        internal bool ScrollToPreviousPage()
        {
            this.VerifyMetrics(MetricsDirtyStates.All);

            if (!this.HasPreviousPage)
                return false;
            
            int pageIndex = this.GetCurrentPage();

            if (pageIndex <= 0)
                return false;
            
            int newPageNumber = pageIndex - 1;

            return this.SetCurrentPage(newPageNumber, true);
        }

        internal bool ScrollToNextPage()
        {
            this.VerifyMetrics(MetricsDirtyStates.All);

            if (!this.HasNextPage)
                return false;
            
            int pageIndex = this.GetCurrentPage();

            if (pageIndex >= this.Control.PageCount - 1)
                return false;

            // Searches for the next page that is not fully visible, so the step moves to content
            // that is not yet in view rather than to the page after the current one.
            int row = this.GetPreviewRowFromPage(pageIndex);

            // Get the next page
            int nextPageNumber = -1;

            // Get the page borders
            Size pageBorders = this.Control.PageBorderSize;

            // get the actual client area
            Rectangle rectVisible = this.CalculatedClientArea;

            // First candidate: a later page in the current row that is clipped, after shrinking
            // its rectangle by half the border.
            if (pageIndex < this.PreviewRows[row].LastPage)
            {
                // there are more pages in the current row
                PageRect[] pageRects = this.GetPreviewRowPageRects(row, row);
                for (int i = 0; i < pageRects.Length; i++)
                {
                    if (pageRects[i].PageNumber <= pageIndex)
                        continue;
                    
                    Rectangle rect = pageRects[i].Rect;

                    rect.Inflate(-pageBorders.Width / 2, -pageBorders.Height / 2);

                    Rectangle rectInv = rect;

                    rectInv.Intersect(rectVisible);

                    if (rect != rectInv)
                    {
                        nextPageNumber = pageRects[i].PageNumber;
                        break;
                    }
                }
            }

            if (nextPageNumber < 0)
            {
                // if there isn't a next row return false;
                if (row + 1 >= this.PreviewRows.Length)
                    return false;

                int otherRow = row + 1;
                // The current row is the last in its fixed row, so the next row starts the next
                // fixed row and its first page is taken directly.
                int maxOtherRow = this.FixedRows[this.GetFixedRowFromPreviewRow(row)].LastPreviewRow;

                if (maxOtherRow == row)
                {
                    nextPageNumber = this.PreviewRows[otherRow].FirstPage;
                }
                else
                {
                    // Rows below in the same fixed row are searched only down to one past the last
                    // row in view.
                    maxOtherRow = Math.Min(this.lastPreviewRowInView+1, maxOtherRow);

                    PageRect[] pageRects = this.GetPreviewRowPageRects(otherRow, maxOtherRow);

                    for (int i = 0; i < pageRects.Length; i++)
                    {
                        Rectangle rect = pageRects[i].Rect;

                        rect.Inflate(-pageBorders.Width / 2, -pageBorders.Height / 2);

                        Rectangle rectInv = rect;

                        rectInv.Intersect(rectVisible);

                        if (rect != rectInv)
                        {
                            nextPageNumber = pageRects[i].PageNumber;
                            break;
                        }
                    }
                }

                // if we didn't find a non-fully visible page it means everything on the 
                // next row was visible. So see if the current page lies at the same
                // top offset
                if (nextPageNumber < 0)
                {
                    // compare the top offset of the current page with that of the first
                    // page on the next row.
                    int curPageOffsetY  = this.GetPageVerticalScrollValue(this.PreviewRows[otherRow].FirstPage);

                    // If they are the same we'll have to scroll down to the next fixed row
                    if (curPageOffsetY == this.GetPageVerticalScrollValue(pageIndex))
                    {
                        int fixedRow = this.GetFixedRowFromPreviewRow(row);

                        fixedRow++;

                        if (fixedRow >= this.FixedRows.Length)
                            return false;

                        nextPageNumber = this.PreviewRows[this.FixedRows[fixedRow].FirstPreviewRow].FirstPage;
                    }
                }

            }

            return this.SetCurrentPage(nextPageNumber, true);
        }

        /// <summary>
        /// Scrolls to the page only when it is neither current nor fully visible, so the view does
        /// not jump for a page already on screen. Throws for an index outside the pages.
        /// </summary>
        internal void EnsurePageIsInView(int pageNumber)
        {
            this.VerifyMetrics(MetricsDirtyStates.All);

            if (pageNumber < 0 || pageNumber >= this.Control.PageCount)
                throw new ArgumentOutOfRangeException();

            int currentPage = this.GetCurrentPage();
            
            // Ignore the proposed page number if it is in view
            if (currentPage == pageNumber)
                return;

            if (this.IsPageFullyInView(pageNumber))
                return;	

            this.SetCurrentPage(pageNumber, false);
        }

        internal bool IsPageFullyInView(int pageNumber)
        {
            this.VerifyMetrics(MetricsDirtyStates.All);

            if (pageNumber < 0 || pageNumber >= this.Control.PageCount)
                throw new ArgumentOutOfRangeException();

            Rectangle rectPage = this.GetPageRectangle(pageNumber);

            // Shrinking by half the border ignores the page outline, so a page counts as fully
            // visible even if its outer border pixels are clipped. For example, a 4x4 border trims
            // 2 pixels on each side.
            rectPage.Inflate(-this.Control.PageBorderSize.Width / 2, -this.Control.PageBorderSize.Height / 2);

            Rectangle rectVisible = this.CalculatedClientArea;

            // See if the page is completely in view
            return Rectangle.Intersect(rectVisible, rectPage) == rectPage;
        }

        internal bool IsPageInView(int pageNumber)
        {
            this.VerifyMetrics(MetricsDirtyStates.All);

            if (pageNumber < 0 || pageNumber >= this.Control.PageCount)
                throw new ArgumentOutOfRangeException();

            Rectangle rectPage = this.GetPageRectangle(pageNumber);

            rectPage.Inflate(-this.Control.PageBorderSize.Width / 2, -this.Control.PageBorderSize.Height / 2);

            Rectangle rectVisible = this.CalculatedClientArea;

            Rectangle rectInvertible = Rectangle.Intersect( rectVisible, rectPage );

            // Any overlap with the client area counts, unlike IsPageFullyInView, which needs the
            // whole inner rectangle.
            return !rectInvertible.Size.IsEmpty;
        }

        internal System.Windows.Forms.AccessibleObject GetPageAccessibleObject(int pageIndex)
        {
            if (pageIndex < 0 || pageIndex > this.Control.PageCount - 1)
                return null;

            // The cache is sized to the page count at first use and dropped whenever the pages
            // change, so the index stays within the array.
            if (this.pageAccessibleObjects == null)
                this.pageAccessibleObjects = new System.Windows.Forms.AccessibleObject[this.Control.PageCount];

            if (this.pageAccessibleObjects[pageIndex] == null)
                this.pageAccessibleObjects[pageIndex] = this.Control.CreatePageAccessibilityInstance(pageIndex);

            return this.pageAccessibleObjects[pageIndex];
        }

        internal System.Windows.Forms.AccessibleObject Navigate(int pageIndex, AccessibleNavigation navdir)
        {
            this.VerifyMetrics(MetricsDirtyStates.All);

            switch (navdir)
            {
                case AccessibleNavigation.Down:
                case AccessibleNavigation.Up:
                    {
                        // Up and Down pick the page in the adjacent row that overlaps this page
                        // horizontally, falling back to the first or last page when the page lies
                        // beyond the row's ends.
                        int newPageIndex = this.NavigateUpDownHelper(pageIndex, navdir == AccessibleNavigation.Up);

                        if (newPageIndex < 0 || newPageIndex >= this.Control.PageCount)
                            return null;

                        return this.GetPageAccessibleObject(newPageIndex);
                    }
                case AccessibleNavigation.Left:
                    {
                        // Left and Right stay inside the page's own row and return null at its
                        // ends, while Next and Previous follow page order across rows.
                        int row = this.GetPreviewRowFromPage(pageIndex);

                        if (this.PreviewRows[row].FirstPage < pageIndex)
                            return this.GetPageAccessibleObject(pageIndex - 1);
                        
                        break;
                    }

                case AccessibleNavigation.Right:
                    {
                        int row = this.GetPreviewRowFromPage(pageIndex);

                        if (this.PreviewRows[row].LastPage > pageIndex)
                            return this.GetPageAccessibleObject(pageIndex + 1);
                        
                        break;
                    }

                case AccessibleNavigation.Next:
                    if (pageIndex < this.Control.PageCount - 1)
                        return this.GetPageAccessibleObject(pageIndex + 1);
                    
                    break;

                case AccessibleNavigation.Previous:
                    if (pageIndex > 0)
                        return this.GetPageAccessibleObject(pageIndex - 1);
                    
                    break;
            }

            return null;
        }

        /// <summary>
        /// The Conditional attribute removes calls to this method unless the DRAW_TEST_PAGE_RECTS
        /// symbol is defined. It outlines computed page rectangles in red dashes over the page
        /// area, so they can be compared with the drawn pages.
        /// </summary>
        [System.Diagnostics.Conditional("DRAW_TEST_PAGE_RECTS")]
        internal void DrawTestPageRects(PreviewPageAreaUIElement pageAreaElement, Graphics g)
        {
            AppearanceData appearance = new AppearanceData();

            appearance.BorderColor = Color.Red;

            foreach (UIElement element in pageAreaElement.ChildElements)
            {
                PreviewPageFrameUIElement pageFrameElement = element as PreviewPageFrameUIElement;

                if (pageFrameElement == null)
                    continue;

                int pageNumber = pageFrameElement.Page.PageNumber - 1;
                int row = this.GetPreviewRowFromPage(pageNumber);
                int fixedRow = this.GetFixedRowFromPreviewRow(row);

                Rectangle rect = this.GetPageRectangle(pageNumber);

                PageRect[] rects = this.GetPreviewRowPageRects(row, row);

                Rectangle areaRect = pageAreaElement.Rect;

                rect.Offset(areaRect.Location);

                Rectangle clientArea = this.CalculatedClientArea;

                rect.Offset(-clientArea.Left, -clientArea.Top);

                DrawUtility.DrawBorders(g, UIElementBorderStyle.Dashed, Border3DSide.All, ref appearance, AlphaBlendMode.Disabled, rect, rect, ColorRenderMode.Color);
            }
        }

        /// <summary>
        /// Converts the current page's near or far margin to pixels at the current zoom. For
        /// example, a page 850 wide with its right margin bound at 775 has a far margin of 75,
        /// which is 72 pixels at 96 DPI and zoom 1.
        /// </summary>
        internal int GetMarginExtent(bool isHorizontal, bool near)
        {
            int currentPage = this.GetCurrentPage();

            if (currentPage < 0)
                return 0;

            UltraPreviewPageInfo page = this.control.GetPreviewPage(currentPage);

            int logicalMeasure;
            
            if (isHorizontal)
            {
                if (near)
                    logicalMeasure = page.MarginBounds.Left;
                else
                    logicalMeasure = page.PhysicalSize.Width - page.MarginBounds.Right;
            }
            else
            {
                if (near)
                    logicalMeasure = page.MarginBounds.Top;
                else
                    logicalMeasure = page.PhysicalSize.Height - page.MarginBounds.Bottom;
            }

            return PreviewMetrics.ConvertToDisplaySize(logicalMeasure, (float)this.CurrentZoom, isHorizontal ? this.Dpi.X : this.Dpi.Y);
        }

        /// <summary>
        /// The margin-bounds size of the current page in pixels at the current zoom, or zero when
        /// there is no current page.
        /// </summary>
        internal int GetVisiblePageExtent(bool isHorizontal)
        {
            int currentPage = this.GetCurrentPage();

            if (currentPage < 0)
                return 0;

            UltraPreviewPageInfo page = this.control.GetPreviewPage(currentPage);

            int logicalMeasure = isHorizontal ? page.MarginBounds.Width : page.MarginBounds.Height;

            return PreviewMetrics.ConvertToDisplaySize(logicalMeasure, (float)this.CurrentZoom, isHorizontal ? this.Dpi.X : this.Dpi.Y);
        }

        /// <summary>
        /// The current page's rectangle in control coordinates, with the scroll offset removed and
        /// the border and ruler offset added. Without the border, the rectangle shrinks by the full
        /// border size on each side.
        /// </summary>
        internal Rectangle GetCurrentPageRect(bool includeBorder)
        {
            int currentPage = this.GetCurrentPage();

            if (currentPage < 0)
                return Rectangle.Empty;

            Rectangle result = this.GetPageRectangle(currentPage);

            Rectangle clientArea = this.CalculatedClientArea;

            result.Offset(-clientArea.Left, -clientArea.Top);
            result.Offset(this.ClientAreaOffset);

            if (!includeBorder)
            {
                Size size = this.Control.PageBorderSize;

                result.Inflate(-size.Width, -size.Height);
            }

            return result;
        }

        /// <summary>
        /// Returns the current page's physical size in hundredths of an inch along one axis, or
        /// zero when there is no valid current page.
        /// </summary>
        internal int GetRulerPageExtentInHundredthsOfAnInch(bool isHorizontal)
        {
            int pageIndex = this.GetCurrentPage();

            if (pageIndex >= 0 && pageIndex < this.Control.PageCount)
            {
                Size size = this.Control.GetPreviewPage(pageIndex).PhysicalSize;

                return isHorizontal ? size.Width : size.Height;
            }

            return 0;
        }


			#endregion //Internal Methods			
	
			#region Private Methods

        private Rectangle CalculateClientArea(int verticalScrollValue)
        {
            Rectangle rect = new Rectangle(Point.Empty, this.ActualClientSize);

            // Y is made relative to the visible fixed row, because page and row coordinates
            // restart at each fixed row.
            rect.Offset(this.HorizontalScrollInfo.Value, 
                        verticalScrollValue - this.FixedRows[this.VisibleFixedRow].VerticalScrollOrigin);

            return rect;
        }

        /// <summary>
        /// Computes the zoom that fits the pages from firstPage through firstPage + rows *
        /// columnsPerRow into the available size. The widest row sets the width, and the height is
        /// either the tallest row or all rows stacked. The result is clamped by
        /// EnsureZoomIsInRange.
        /// </summary>
        private double CalculateRowZoom(Size availableSize, int firstPage, 
            int columnsPerRow, int rows, bool includeHeight, bool useMarginSize)
        {
            int pageCount = this.control.PageCount;

            if (pageCount == 0)
                return 0;

            // With a row count set, each fixed row stacks several rows, so their heights add up.
            // Without one, only the tallest row is fitted.
            bool fixedRowsPerFixedRow = this.Control.Settings.Rows > 0;

            Size borderSize = this.control.PageBorderSize;

            int maxNeededHeight = 0;

            int maxNeededColWidth = 0;

            int lastPage = rows * columnsPerRow + firstPage;

            int endPage = Math.Min(pageCount, lastPage);

            bool topRow = true;

            // Outside margin mode, the 6-pixel rendering border and the page-number column are
            // removed from the space the pages can use.
            if ( !useMarginSize )
            {
                availableSize.Width -= 6;
                availableSize.Height -= 6;

                if (this.control.Settings.PageNumberDisplayStyleResolved == PageNumberDisplayStyle.LeftOfRow)
                    availableSize.Width -= this.PageNumberExtraRowWidth;
            }

            int maxRowRequiredWidth = 0;

            int requiredHeight = 0;

            int rowHeight = borderSize.Height;

            // topRow is true here, so each page row gets 2 extra pixels of frame height and each
            // page 2 extra pixels of frame width.
            if (topRow)
                rowHeight += 2;

            if (PageNumberDisplayStyle.BelowEachPage == this.control.Settings.PageNumberDisplayStyleResolved)
                rowHeight += this.PageNumberExtraRowHeight;

            for (int i = firstPage; i < endPage; i += columnsPerRow)
            {
                // get the total width and the max height of all pages in this row
                int rowWidth = 0;
                int rowRequiredWidth = 0;
                int maxRowPageHeight = 0;

                for (int j = 0; j < columnsPerRow && i + j < endPage; j++)
                {
                    UltraPreviewPageInfo page = this.control.GetPreviewPage(i + j);

                    Size displaySize = page.PhysicalSize;

                    rowWidth += displaySize.Width;

                    // In margin mode the first page's left margin and the last column's right
                    // margin are excluded, so the printable area fills the width.
                    if (useMarginSize)
                    {
                        if (j == 0)
                            rowWidth -= page.MarginBounds.Left;

                        if (j == columnsPerRow - 1)
                            rowWidth -= (displaySize.Width - page.MarginBounds.Right);
                    }

                    if (topRow)
                        rowRequiredWidth += 2;

                    // Per page: border width plus frame, with a 6-pixel gap before every page
                    // except the first. These fixed pixels do not scale with zoom, so they are
                    // subtracted before dividing.
                    rowRequiredWidth += borderSize.Width;

                    if (j > 0)
                        rowRequiredWidth += 6;

                    maxRowPageHeight = Math.Max(maxRowPageHeight, displaySize.Height);
                }

                // In margin mode one page's frame and border are given back, so they may fall off
                // screen with the margins.
                if (useMarginSize)
                {
                    if (topRow)
                        rowRequiredWidth -= 2;

                    rowRequiredWidth -= borderSize.Width;
                }

                if (fixedRowsPerFixedRow)
                {
                    requiredHeight += rowHeight;
                    maxNeededHeight += maxRowPageHeight;
                }
                else
                {
                    maxNeededHeight = Math.Max(maxNeededHeight, maxRowPageHeight);
                }

                if (fixedRowsPerFixedRow && i > firstPage)
                    requiredHeight += 6;

                if (rowWidth > maxNeededColWidth)
                {
                    maxNeededColWidth = rowWidth;

                    maxRowRequiredWidth = rowRequiredWidth;
                }
            }

            if (!fixedRowsPerFixedRow)
                requiredHeight += rowHeight;

            Size maxNeededVisibleSize = new Size(maxNeededColWidth, maxNeededHeight);

            availableSize.Width -= maxRowRequiredWidth;
            availableSize.Height -= requiredHeight;

            // The widest row's width at zoom 1 in pixels: hundredths to inches, times DPI. For
            // example, a row of one 850-wide page at 96 DPI needs 816 pixels, so 408 available
            // pixels gives a zoom of about 0.5.
            float availableWidth = maxNeededVisibleSize.Width / 100f;

            // get the screen res so we know the number of pixels per inch
            PointF actualDpi = this.Dpi;
            int displayWidth = (int)(availableWidth * actualDpi.X);

            double widthZoom = Infragistics.Win.Misc.Utilities.Round(availableSize.Width / (double)displayWidth - 0.0005d, 3);
            double heightZoom;

            // Width-only modes ignore height. WholePage takes the smaller of the width and height
            // zooms so the pages fit both ways.
            if (!includeHeight)
            {
                heightZoom = widthZoom;
            }
            else
            {
                float availableHeight = maxNeededVisibleSize.Height / 100f;

                // get the screen res so we know the number of pixels per inch
                int displayHeight = (int)(availableHeight * actualDpi.Y);

                heightZoom = Infragistics.Win.Misc.Utilities.Round(availableSize.Height / (double)displayHeight - 0.0005d, 3);

                heightZoom = Math.Min(widthZoom, heightZoom);
            }

            return this.Control.EnsureZoomIsInRange(heightZoom);
        }

        /// <summary>
        /// Rebuilds the preview rows and fixed rows for the current pages, settings and available
        /// size. Pages fill rows left to right, and rows fill fixed rows top to bottom. Each fixed
        /// row gets a zoom, computed per fixed row in the fit modes, and Y positions starting at 4
        /// with 6-pixel gaps.
        /// </summary>
        private void GeneratePreviewLayout(Size availableSize)
        {
            UltraPrintPreviewControlBase control = this.Control;

            bool autoFlow = control.Settings.ZoomMode == ZoomMode.AutoFlow;

            int columnsPerFixedRow = control.ColumnsResolved;
            int rowsPerFixedRow = control.Settings.Rows;
            int columnsPerRow = control.Settings.Columns;
            // Without a row count, one fixed row holds every preview row.
            int rowsPerPage = rowsPerFixedRow == 0 ? control.PageCount : rowsPerFixedRow;

            // The fit modes compute the zoom per fixed row. Standard and AutoFlow use the Zoom
            // setting.
            bool calcZoom = (control.Settings.ZoomMode != ZoomMode.Standard) && (!autoFlow);

            bool calcHeightZoom = false;
            bool useMarginSize = false;
            switch (control.Settings.ZoomMode)
            {
                default:
                case ZoomMode.PageWidth:
                    break;
                case ZoomMode.MarginsWidth:
                    useMarginSize = true;
                    break;
                case ZoomMode.WholePage:
                    calcHeightZoom = true;
                    break;
            }



            PreviewRow[] rows;
            FixedPreviewRow[] fixedRows;

            int pageCount = control.PageCount;

            if (pageCount == 0)
            {
                this.previewRows = new PreviewRow[0];
                this.fixedRows = new FixedPreviewRow[0];
                return;
            }

            // calculate the number of rows necessary to show all the pages
            int numPreviewRows = pageCount / Math.Max(1, columnsPerFixedRow);

            // account for the remainder of pages
            if (pageCount % columnsPerFixedRow > 0)
                numPreviewRows++;

            // calculate the number of fixed rows based on the row count per fixed row
            int numFixedPreviewRows;
            // AutoFlow sizes the arrays from this estimate and trims them to the rows actually
            // built after the loop.
            if (autoFlow)
                numFixedPreviewRows = numPreviewRows;
            else
            {
                numFixedPreviewRows = numPreviewRows / rowsPerPage;
                if (numPreviewRows % rowsPerPage > 0)
                    numFixedPreviewRows++;
            }

            rows = new PreviewRow[numPreviewRows];
            fixedRows = new FixedPreviewRow[numFixedPreviewRows];

            double zoom = control.Settings.Zoom;

            PageNumberDisplayStyle pageNumberStyle = control.Settings.PageNumberDisplayStyleResolved;

            // subtract the rendering border from the width and the height of the viewable area
            int availableWidth = availableSize.Width - 6;
            int availableHeight = availableSize.Height - 6;

            // the maximum number of pages in a row
            int endPage = !autoFlow ? columnsPerFixedRow : pageCount;

            Size pageBorderSize = control.PageBorderSize;

            bool topRow = true;

            int rowCounter = 0;
            int fixedRowCounter = 0;

            int maxPageExtent = 0;

            int nextX;
            int nextY;
            int prevNextY;
            int maxHeightOfPagesInRow;
            int pageCountInRow;
            UltraPreviewPageInfo page;
            Size displaySize;

            for (int i = 0; i < pageCount; )
            {
                // each fixed row starts below a top border
                nextY = 4;

                int fixedRowStart = rowCounter;

                // Each fixed row is fitted on its own in the fit modes, starting at its first
                // page, so fixed rows with different page sizes can have different zooms.
                if (calcZoom)
                    zoom = this.CalculateRowZoom(availableSize, i, columnsPerFixedRow, rowsPerPage, calcHeightZoom, useMarginSize);

                int fixedRowMaxWidth = 0;

                prevNextY = nextY;

                // loop thru all the rows
                for (int j = 0; j < rowsPerPage && i < pageCount; j++)
                {
                    pageCountInRow = 0;
                    nextX = 0;

                    // get the max height of all pages in this row
                    maxHeightOfPagesInRow = 0;

                    // The page-number column sits before the first page of each row.
                    if (pageNumberStyle == PageNumberDisplayStyle.LeftOfRow)
                        nextX += this.PageNumberExtraRowWidth;

                    // add the pages that fit into this row
                    for (int k = i; k < pageCount && pageCountInRow < endPage; pageCountInRow++, k++)
                    {
                        page = control.GetPreviewPage(k);

                        maxPageExtent = Math.Max(maxPageExtent, Math.Max(page.PhysicalSize.Width, page.PhysicalSize.Height));

                        // Each page takes its zoomed size plus a 2-pixel frame and its border,
                        // with a 6-pixel gap before every page but the first. The same steps
                        // appear in GetPageHorizontalScrollValue,
                        // GetClosestPagesFromHorizontalOffset and GetPreviewRowPageRects, so they
                        // must stay in step.
                        displaySize = this.ConvertToDisplaySize(page.PhysicalSize, (float)zoom);

                        // add a border around the page
                        if (topRow)
                        {
                            displaySize.Width += 2;
                            displaySize.Height += 2;
                        }

                        displaySize += pageBorderSize;

                        if (k > i)
                            displaySize.Width += 6;

                        // Check whether the page still fits into the row
                        if ((autoFlow && k > i && availableWidth < displaySize.Width + nextX) ||
                            (autoFlow && columnsPerRow > 0 && k - i > columnsPerRow - 1))
                        {
                            break;
                        }

                        nextX += displaySize.Width;

                        maxHeightOfPagesInRow = Math.Max(maxHeightOfPagesInRow, displaySize.Height);
                    }

                    // Account for the page numbers below the pages
                    if (pageNumberStyle == PageNumberDisplayStyle.BelowEachPage)
                        maxHeightOfPagesInRow += this.PageNumberExtraRowHeight;

                    // A row is committed unless, in AutoFlow with a row count, it is not the first
                    // row of its fixed row and would overflow the available height. An uncommitted
                    // row leaves i unchanged, so its pages start the next fixed row.
                    if (!autoFlow || rowsPerFixedRow <= 0 || rowCounter <= fixedRowStart ||
                        availableHeight >= nextY + maxHeightOfPagesInRow + 6)
                    {
                        fixedRowMaxWidth = Math.Max(nextX, fixedRowMaxWidth);

                        rows[rowCounter] = new PreviewRow(i, i + (pageCountInRow - 1), nextX, maxHeightOfPagesInRow, nextY);
                        nextY += maxHeightOfPagesInRow + 6;

                        // Move on to the next preview page
                        i += pageCountInRow;

                        rowCounter++;
                    }
                }

                // The fixed row's height runs from its starting Y to the last row's bottom,
                // without the trailing 6-pixel gap.
                int fixedHeight = nextY - prevNextY - 6;

                fixedRows[fixedRowCounter++] = new FixedPreviewRow(fixedRowStart, rowCounter - 1, zoom, fixedRowMaxWidth, fixedHeight);
            }

            if (autoFlow)
            {
                if (rowCounter < rows.Length)
                {
                    PreviewRow[] temp = new PreviewRow[rowCounter];
                    Array.Copy(rows, 0, temp, 0, rowCounter);
                    rows = temp;
                }

                if (fixedRowCounter < fixedRows.Length)
                {
                    FixedPreviewRow[] temp = new FixedPreviewRow[fixedRowCounter];
                    Array.Copy(fixedRows, 0, temp, 0, fixedRowCounter);
                    fixedRows = temp;
                }

            }

            this.previewRows = rows;
            this.fixedRows = fixedRows;

            // Tells the ruler the largest page dimension, in hundredths of an inch, found in this
            // layout.
            this.RulerInfo.MaxExtentInHundredthsOfInch = maxPageExtent;

            // Layout alone clears only the PreviewRows bit, so scroll info dirtied alongside it is
            // still rebuilt by VerifyMetrics.
            this.dirtyState &= ~MetricsDirtyStates.PreviewRows;
        }

        private void CalculateDpi()
        {
            // A disposing control cannot create a Graphics, so the DPI is left empty and measured
            // on a later read.
            if (this.control.IsDisposed || this.control.Disposing)
                return;

            using (Graphics g = this.control.CreateGraphics())
            {
                this.dpi = new PointF(g.DpiX, g.DpiY);
            }

            this.RulerInfo.Dpi = this.dpi;
        }

        private void CalculatePageNumberSizeInfo()
        {
            // Initialize sizes
            this.pageNumberExtraRowWidth = 0;
            this.pageNumberExtraRowHeight = 0;
            this.pageNumberTextSize = Size.Empty;

            int pageCount = this.control.PageCount;

            // Get the page number appearances
            AppearanceData[] appearances = this.CreatePageNumberAppearances();

            Font font = this.control.Font;
            Font largestFont = null;
            Graphics g = null;

            try
            {
                g = DrawUtility.GetCachedGraphics(this.control);

                // Get a font to use in our calcs
                largestFont = Infragistics.Win.Misc.Utilities.CreateLargestFont(appearances, font, DrawUtility.GetGdiDrawStringFlags( this.Control));

                if (largestFont == null)
                    largestFont = font;

                // The prototype string is nines, one digit longer than the page count, for
                // headroom. For example, 250 pages gives "9999".
                string prototypeString = new String('9', pageCount.ToString().Length + 1);

                this.pageNumberTextSize = Size.Ceiling(DrawUtility.MeasureString(g,
                                                          prototypeString,
                                                          largestFont,
                                                          DrawUtility.GetGdiDrawStringFlags(this.Control)));

                // Add some padding for rounding
                this.pageNumberTextSize += new Size(2, 2);

                // The row height is the text height plus 8 pixels of padding and 2 pixels more;
                // the row width adds 8 pixels of side buffers.
                this.pageNumberExtraRowHeight = this.pageNumberTextSize.Height + 8 + 2;

                // Add buffers on left and right
                this.pageNumberExtraRowWidth = this.pageNumberTextSize.Width + 8;
            }
            finally
            {
                if (g != null) DrawUtility.ReleaseCachedGraphics(g);

                if (largestFont != null)
                {
                    // Release our font if it is not the same as the one
                    // passed in (in which case we didn't create it).
                    if (largestFont != font)
                        largestFont.Dispose();
                }
            }

            this.dirtyState &= ~MetricsDirtyStates.PageNumberSizeInfo;
        }

        /// <summary>
        /// Splits the vertical scroll range into back-to-back segments, one per fixed row, sized by
        /// how far each fixed row overflows the client height. Then the new position is processed
        /// so the visible rows update.
        /// </summary>
        private void UpdateVerticalScrollInfo(Size clientSize)
        {
            int scrollMaxVal = 0;

            int fixedRowsWithOverflow = 0;

            int maxHeightOverClient = int.MinValue;

            // Calc max scroll val and count the fixed rows that fit in the client area
            for (int i = 0; i < this.fixedRows.Length; i++)
            {
                // Overflow is the fixed row height plus 7 pixels of top and bottom margin minus
                // the client height.
                int heightOverClient = 7 + this.fixedRows[i].PixelHeight - clientSize.Height;
                
                if (heightOverClient > 1)
                {
                    maxHeightOverClient = Math.Max(maxHeightOverClient, heightOverClient);
                    scrollMaxVal += heightOverClient;
                }
                else
                {
                    fixedRowsWithOverflow += 1;
                }
            }

            // If no fixed row overflows by more than a pixel, each one gets a single scroll unit.
            // Scrolling then steps one fixed row per unit, with a 0..n-1 range and small and large
            // changes of 1.
            if (fixedRowsWithOverflow >= 1 && fixedRowsWithOverflow == this.fixedRows.Length)
            {
                // Each fixed row is entirely in view, so each fixed row has a small scroll extent
                int scrollOrigin = 0;

                for (int i = 0; i < this.fixedRows.Length; i++)
                {
                    this.fixedRows[i].VerticalScrollOrigin = scrollOrigin;
                    this.fixedRows[i].VerticalScrollExtent = 1;

                    scrollOrigin += 1;
                }

                this.VerticalScrollInfo.Initialize(0, fixedRowsWithOverflow - 1, 1, 1);
            }
            else
            {
                if (this.fixedRows.Length > 0)
                {
                    int minExtent = 1;
                    int scrollOrigin = 0;

                    for (int i = 0; i < this.fixedRows.Length; i++)
                    {
                        this.fixedRows[i].VerticalScrollOrigin = scrollOrigin;

                        int heightOverClient = 7 + this.fixedRows[i].PixelHeight - clientSize.Height;

                        // A fixed row that fits still needs one unit, so it can be scrolled to.
                        // The last one is kept at 1 or more. For example, a 500-pixel client with
                        // rows 800, 300 and 900 tall gives extents 307, 1 and 407, origins 0, 307
                        // and 308, and a maximum of 714.
                        if (heightOverClient <= minExtent)
                        {
                            if (i < this.fixedRows.Length - 1)
                                heightOverClient = minExtent;
                            else
                                heightOverClient = Math.Max(1, heightOverClient);
                        }

                        this.fixedRows[i].VerticalScrollExtent = heightOverClient;

                        scrollOrigin += heightOverClient;
                    }

                    scrollMaxVal = scrollOrigin - 1;
                }

                // Use a bigger small change since it looks better
                this.VerticalScrollInfo.Initialize(0, Math.Max(scrollMaxVal, 0), 15, Math.Max(Math.Min(maxHeightOverClient, clientSize.Height), 0));
            }

            this.VerticalScrollInfo.Enabled = true;

            // Processing the position here updates the visible fixed row and rows even when the
            // value itself did not change under the new range.
            this.ProcessVertScrollPosChanged(this.VerticalScrollInfo.Value);

            // If the new range pulled the value down, the last value is lowered to match, so the
            // boundary logic compares against a reachable position.
            this.lastVertScrollValue = Math.Min(this.lastVertScrollValue, this.VerticalScrollInfo.Value);

            this.dirtyState &= ~MetricsDirtyStates.VertScrollInfo;
        }

        private void UpdateHorizontalScrollInfo(Size clientSize)
        {
            int maxXDelta = 0;

            // The horizontal range follows only the visible fixed row's width: 6 pixels of margin
            // plus the width minus the client width. For example, a 900-pixel fixed row in a
            // 700-pixel client gives 0..206.
            if (this.Control.PageCount > 0)
            {
                int fixedRow = this.VisibleFixedRow;
                    
                if (fixedRow >= 0)
                    maxXDelta = 6 + this.fixedRows[fixedRow].PixelWidth - clientSize.Width;
            }

            // Use a bigger small change since it looks better
            this.HorizontalScrollInfo.Initialize(0, Math.Max(maxXDelta, 0), 15, Math.Max(clientSize.Width, 0));
            this.HorizontalScrollInfo.Enabled = true;

            this.dirtyState &= ~MetricsDirtyStates.HorzScrollInfo;

            // A new horizontal range can change which pages are visible, so the check runs, and is
            // postponed if this happens inside VerifyMetrics.
            this.OnVisiblePreviewPagesChangedHelper();
        }

        private void OnVisiblePreviewPagesChangedHelper()
        {
            // Don't fire the event while in VerifyMetrics. We'll call 
            // it again when we're done verifying.
            if (this.isInVerifyMetrics)
            {
                this.isVisPageChangeEventPending = true;
                return;
            }

            this.Control.OnVisiblePreviewPagesChanged(EventArgs.Empty);
            // A change of visible pages can change the current page, so that is rechecked right
            // after.
            this.CheckForCurrentPageChange();
        }

        private void OnHorizontalScroll(object sender, ScrollEventArgs e)
        {
            switch (e.Type)
            {
                // Recording only on EndScroll adds one history entry per scroll gesture rather
                // than one per step.
                case ScrollEventType.EndScroll:
                    this.AddToViewHistory();
                    break;
            }
        }

        private void OnHorizontalScrollValueChanged(object sender, EventArgs e)
        {
            this.lastHorzScrollValue = this.HorizontalScrollInfo.Value;

            // Page elements are placed from scroll values, so they are marked for rebuild.
            this.Control.DirtyChildElements(true);

            this.OnVisiblePreviewPagesChangedHelper();
        }

        private void OnVerticalScroll(object sender, ScrollEventArgs e)
        {
            switch (e.Type)
            {
                case ScrollEventType.SmallDecrement:
                case ScrollEventType.SmallIncrement:
                case ScrollEventType.LargeDecrement:
                case ScrollEventType.LargeIncrement:
                    // optimize the NewValue to align with the fixed row
                    // boundaries
                    e.NewValue = this.AdjustVerticalScrollValueForFixedRows(e.NewValue, true);
                    break;

                // In deferred mode the layout waits for the drop. If a scroll tip was shown and
                // the thumb lands in another fixed row, the value is snapped to the top of the
                // tipped row's first page, which is where the tip pointed.
                case ScrollEventType.ThumbPosition:
                    if (this.Control.ScrollModeResolved == ScrollMode.Deferred)
                    {
                        if (this.Control.ScrollTipStyleResolved == ScrollTipStyle.Show)
                        {
                            int row = GetPreviewRowFromScrollPos(e.NewValue, true);

                            if (this.GetFixedRowFromPreviewRow(row) != this.VisibleFixedRow)
                                e.NewValue = this.GetPageVerticalScrollValue(this.previewRows[row].FirstPage);
                        }

                        this.ProcessVertScrollPosChanged(e.NewValue);

                        this.Control.DirtyChildElements(true);
                    }

                    // The drag is over, so VerticalScrollValue reports the real scroll bar value
                    // again.
                    this.isScrollTrackValueSet = false;

                    this.Control.HideScrollTip();
                    break;

                case ScrollEventType.ThumbTrack:

                    // Only the first track event records the starting value, so deferred mode
                    // keeps showing the view from before the drag.
                    if (!this.isScrollTrackValueSet)
                    {
                        this.isScrollTrackValueSet = true;
                        this.preScrollTrackMoveValue = this.VerticalScrollInfo.Value;
                    }

                    if (this.Control.ScrollTipStyleResolved == ScrollTipStyle.Show)
                    {
                        // The tip names the first page of the row under the thumb, rounding to the
                        // next row past a row's midpoint.
                        int row = GetPreviewRowFromScrollPos(e.NewValue, true);

                        if (row >= 0)
                            this.Control.ShowScrollTip(this.previewRows[row].FirstPage);
                    }
                    break;

                case ScrollEventType.First:
                case ScrollEventType.Last:
                    break;

                // Ends the drag state even without a ThumbPosition event and records one history
                // entry for the gesture.
                case ScrollEventType.EndScroll:

                    this.isScrollTrackValueSet = false;

                    this.AddToViewHistory();

                    break;
            }
        }

        private void OnVerticalScrollValueChanged(object sender, EventArgs e)
        {
            // The layout follows value changes except during a deferred-mode thumb drag, where it
            // waits for the drop.
            if (!this.VerticalScrollInfo.IsThumbInDrag || 
                 this.Control.ScrollModeResolved != ScrollMode.Deferred)
            {
                this.ProcessVertScrollPosChanged(this.VerticalScrollInfo.Value);

                this.Control.DirtyChildElements(true);
            }

            // Recorded even during a deferred drag; the boundary logic then compares against the
            // thumb's position.
            this.lastVertScrollValue = this.VerticalScrollInfo.Value;
        }

        /// <summary>
        /// Applies fixed-row snapping, and optionally limits one move to the neighboring fixed row.
        /// For example, from fixed row 2, a target in fixed row 5 becomes fixed row 3's origin; a
        /// target in fixed row 0 becomes fixed row 1's bottom.
        /// </summary>
        private int AdjustVerticalScrollValueForFixedRows(int newVertScrollPos, bool ensureSingleFixedRowChange)
        {
            int adjustedScrollPos = this.AdjustVerticalScrollValueForFixedRows(newVertScrollPos);

            if (ensureSingleFixedRowChange)
            {
                int newFixedRow = this.GetFixedRowFromScrollPos(adjustedScrollPos);

                int indexOfCurrentFixedRow = this.VisibleFixedRow;

                if (Math.Abs(indexOfCurrentFixedRow - newFixedRow) > 1)
                {
                    if (newFixedRow < indexOfCurrentFixedRow)
                        adjustedScrollPos = this.FixedRows[indexOfCurrentFixedRow - 1].VerticalScrollBottom;
                    else
                        adjustedScrollPos = this.FixedRows[indexOfCurrentFixedRow + 1].VerticalScrollOrigin;
                }
            }

            return adjustedScrollPos;
        }

        /// <summary>
        /// Makes fixed-row edges sticky. A move stops at the current fixed row's edge first, and
        /// only a move that starts exactly at that edge crosses into the fixed row containing the
        /// target. A single fixed row only clamps to its bottom.
        /// </summary>
        private int AdjustVerticalScrollValueForFixedRows(int newVertScrollPos)
        {
            if (this.fixedRows.Length <= 1)
            {
                if (this.fixedRows.Length == 0)
                    return newVertScrollPos;

                return Math.Min(this.FixedRows[0].VerticalScrollBottom, newVertScrollPos);
            }

            int indexOfCurrentFixedRow = this.VisibleFixedRow;
            int maxFixedRowCount = this.fixedRows.Length - 1;

            // Moving up past the top: if the last value was already the origin, and the target is
            // not negative, the view goes to the bottom of the target's fixed row; otherwise it
            // stops at the origin. For example, origin 300, last value 320, target 250 gives 300.
            if (newVertScrollPos < this.fixedRows[indexOfCurrentFixedRow].VerticalScrollOrigin)
            {
                // If the user is moving up in the scroll range and ended up just before the
                // current fixed row, move back to the previous fixed row
                if (newVertScrollPos >= 0 && this.lastVertScrollValue == this.fixedRows[indexOfCurrentFixedRow].VerticalScrollOrigin)
                    return this.fixedRows[GetFixedRowFromScrollPos(newVertScrollPos)].VerticalScrollBottom;

                return this.fixedRows[indexOfCurrentFixedRow].VerticalScrollOrigin;
            }
            else if (indexOfCurrentFixedRow == maxFixedRowCount)
            {
                // Clip the scroll value
                return Math.Min(this.FixedRows[indexOfCurrentFixedRow].VerticalScrollBottom, newVertScrollPos);

            }
            else if (indexOfCurrentFixedRow != maxFixedRowCount &&
                newVertScrollPos <= this.fixedRows[indexOfCurrentFixedRow].VerticalScrollBottom)
            {
                return newVertScrollPos;
            }
            else
            {
                // Moving down past the bottom works the same way. For example, with a segment of
                // 100..249 and a target of 260, a last value of 249 crosses to the target fixed
                // row's origin, and a last value of 200 stops at 249.
                if (this.lastVertScrollValue == this.fixedRows[indexOfCurrentFixedRow].VerticalScrollBottom)
                    return this.fixedRows[GetFixedRowFromScrollPos(newVertScrollPos)].VerticalScrollOrigin;

                return this.fixedRows[indexOfCurrentFixedRow].VerticalScrollBottom;
            }
        }

        private bool IsDirty(MetricsDirtyStates state)
        {
            return (this.dirtyState & state) != 0;
        }

        /// <summary>
        /// Marks metric groups stale and clears their dependants: page numbers can affect the
        /// layout, and the client area can affect the layout or scroll ranges. Nothing is
        /// recomputed here; VerifyMetrics does that on the next read.
        /// </summary>
        internal void Dirty(MetricsDirtyStates state)
        {
            // Except for client-area changes, the view position is saved before the state goes
            // stale. StoreCurrentPageOffset only saves while everything is still valid.
            if ((state & MetricsDirtyStates.ClientAreaSizeInfo) == 0)
                this.StoreCurrentPageOffset();

            this.dirtyState |= state;

            if ((state & MetricsDirtyStates.PageNumberSizeInfo) != 0)
            {
                this.pageNumberExtraRowWidth = 0;
                this.pageNumberExtraRowHeight = 0;
                this.pageNumberTextSize = Size.Empty;

                // Page number space is part of row sizes, so it changes the layout only when page
                // numbers are shown.
                if (this.Control.Settings.PageNumberDisplayStyleResolved != PageNumberDisplayStyle.None)
                    this.Dirty(MetricsDirtyStates.Layout);
            }

            if ((state & MetricsDirtyStates.RulerInfo) != 0 && this.UsesRulerInfo)
            {
                this.RulerInfo.DirtyTextSizeInfo();

                this.rulerExtent = 0;

                // A different ruler size changes the space left for pages.
                this.Dirty(MetricsDirtyStates.ClientAreaSizeInfo);
            }

            if ((state & MetricsDirtyStates.ClientAreaSizeInfo) != 0)
            {
                // After a size change the saved position is dropped, so the view is not pulled
                // back to it.
                this.ResetPageOffsetInfo(false);

                Size prevClientAreaSize = this.calculatedClientAreaSize;

                this.calculatedClientAreaSize = Size.Empty;

                bool refreshAll = true;

                // In Standard mode a new client size only changes scroll ranges. Width-fitting
                // modes relayout only when the width changed. AutoFlow and WholePage depend on
                // both dimensions, so they relayout.
                switch (this.Control.Settings.ZoomMode)
                {
                    case ZoomMode.Standard:
                        this.Dirty(MetricsDirtyStates.ScrollInfo);
                        refreshAll = false;
                        break;

                    case ZoomMode.AutoFlow:
                        break;

                    case ZoomMode.PageWidth:
                    case ZoomMode.MarginsWidth:
                        if (prevClientAreaSize.Width == this.ActualClientSize.Width)
                        {
                            this.Dirty(MetricsDirtyStates.VertScrollInfo);
                            refreshAll = false;
                        }
                        break;
                }

                if (refreshAll)
                    this.Dirty(MetricsDirtyStates.Layout);

            }

            if ((state & MetricsDirtyStates.PreviewRows) != 0)
            {
                // Empty arrays stop stale rows from being used before the layout is rebuilt.
                this.previewRows = new PreviewRow[0];
                this.fixedRows = new FixedPreviewRow[0];
            }

            // While stale, the scroll bar is disabled. For a full invalidation it is reset to an
            // empty range, so its visibility logic sees a change and refreshes. Nothing is touched
            // during disposal.
            if ((state & MetricsDirtyStates.HorzScrollInfo) != 0 &&
                !this.Disposed &&
                !this.Control.Disposing &&
                !this.Control.IsDisposed)
            {
                // make sure the ShowIfChanged is interpreted correctly
                // by issuing at least a fake Refresh
                if (state == MetricsDirtyStates.All)
                    this.HorizontalScrollInfo.Initialize(0, 0, 1, 1);
                else
                    this.HorizontalScrollInfo.Enabled = false;
            }

            if ((state & MetricsDirtyStates.VertScrollInfo) != 0 &&
                !this.Disposed &&
                !this.Control.Disposing &&
                !this.Control.IsDisposed)
            {
                // make sure the ShowIfChanged is interpreted correctly
                // by issuing at least a fake Refresh
                if (state == MetricsDirtyStates.All)
                    this.VerticalScrollInfo.Initialize(0, 0, 1, 1);
                else
                    this.VerticalScrollInfo.Enabled = false;
            }

            // Page elements depend on every metric, so they are rebuilt on the next layout pass.
            this.Control.DirtyChildElements(true);
        }

        /// <summary>
        /// Recomputes only the requested groups that are stale, in dependency order. Page-number
        /// and ruler sizes come first, then borders and client size, then the preview layout, then
        /// the vertical range and visible fixed row, and last the horizontal range, which depends
        /// on the visible fixed row.
        /// </summary>
        private void VerifyMetrics(MetricsDirtyStates requestedState)
        {
            if ((this.dirtyState & requestedState) == 0)
                return;

            // Reentrant calls return at once, so getters used during recomputation read the cached
            // values.
            if (this.isInVerifyMetrics)
                return;

            bool prevInVerifyMetrics = this.isInVerifyMetrics;

            this.isInVerifyMetrics = true;

            MetricsDirtyStates prevDirtyState = this.dirtyState;

            try
            {
                if ((requestedState & MetricsDirtyStates.PageNumberSizeInfo) != 0 && this.IsDirty(MetricsDirtyStates.PageNumberSizeInfo))
                    this.CalculatePageNumberSizeInfo();
                
                if ((requestedState & MetricsDirtyStates.RulerInfo) != 0 && this.IsDirty(MetricsDirtyStates.RulerInfo))
                {
                    if (this.UsesRulerInfo)
                    {
                        Graphics g = DrawUtility.GetCachedGraphics(this.control);

                        Font font = this.Control.Font;
                        Font fontResolved = null;

                        try
                        {
                            AppearanceData appearance = new AppearanceData();
                            AppearancePropFlags requestedProps = AppearancePropFlags.FontData;

                            ((UltraPrintPreviewControl)this.control).ResolveRulerAppearance(ref appearance, ref requestedProps);

                            fontResolved = appearance.CreateFont(font);

                            if (fontResolved == null)
                                fontResolved = font;

                            this.rulerExtent = Size.Ceiling(DrawUtility.MeasureString(g, "0123456789", fontResolved, DrawUtility.GetGdiDrawStringFlags( this.Control))).Height;

                            this.rulerExtent += 2 * PreviewMetrics.RulerPadding;
                        }
                        finally
                        {
                            DrawUtility.ReleaseCachedGraphics(g);

                            if (!object.ReferenceEquals(fontResolved, font))
                                fontResolved.Dispose();
                        }
                    }
                    
                    this.dirtyState &= ~MetricsDirtyStates.RulerInfo;
                }

                if ((requestedState & MetricsDirtyStates.ClientAreaSizeInfo) != 0 && this.IsDirty(MetricsDirtyStates.ClientAreaSizeInfo))
                {
                    this.lastBorderStyle = this.Control.BorderStyleResolved;
                    this.borderWidth = DrawUtility.CalculateBorderWidths(this.lastBorderStyle, Border3DSide.All, ((IUltraControlElement)this.Control).MainUIElement);

                    // Reading ActualClientSize here recomputes the cached size with the new border
                    // widths.
                    Size size = this.ActualClientSize;

                    this.dirtyState &= ~MetricsDirtyStates.ClientAreaSizeInfo;
                }
                
                if ((requestedState & MetricsDirtyStates.PreviewRows) != 0 && this.IsDirty(MetricsDirtyStates.PreviewRows))
                    this.GeneratePreviewLayout(this.ActualClientSize);

                if ((requestedState & MetricsDirtyStates.VertScrollInfo) != 0 && this.IsDirty(MetricsDirtyStates.VertScrollInfo))
                    this.UpdateVerticalScrollInfo(this.ActualClientSize);

                if ((requestedState & MetricsDirtyStates.HorzScrollInfo) != 0 && this.IsDirty(MetricsDirtyStates.HorzScrollInfo))
                    this.UpdateHorizontalScrollInfo(this.ActualClientSize);
            }
            finally
            {
                this.isInVerifyMetrics = prevInVerifyMetrics;

                // Requested bits are cleared even if a step threw, so a failure does not trigger
                // the same recomputation on every read.
                this.dirtyState = this.dirtyState & ~requestedState;
            }
            
            // Only when everything is valid again is the saved page position restored and the
            // pending history entry recorded.
            if (this.dirtyState == 0)
            {
                // Restoring is skipped when the only stale group was the horizontal range, as
                // happens when the visible fixed row changes. Restoring then would scroll back
                // from the position the user just moved to.
                if (prevDirtyState != MetricsDirtyStates.HorzScrollInfo)
                    this.RestorePageOffsetInfo();

                this.AddToViewHistory(true);
            }

            // Fire the delayed VisiblePreviewPagesChanged event
            if (this.isVisPageChangeEventPending && !this.isInVerifyMetrics)
                this.OnVisiblePreviewPagesChangedHelper();

            this.CheckForCurrentZoomChange();
        }

        /// <summary>
        /// Applies a vertical scroll value: the fixed row is chosen by binary search, then the
        /// first and last preview rows in view are found inside it. For example, with the fixed row
        /// origin at 100, a value of 220 and a 400-pixel client, rows are in view from the one at Y
        /// 120 down to the last one starting at or above Y 519.
        /// </summary>
        private void ProcessVertScrollPosChanged(int newVertScrollValue)
        {
            this.VisibleFixedRow = this.GetFixedRowFromScrollPos(newVertScrollValue);

            this.lastVertScrollValue = newVertScrollValue;

            int visibleRow = this.VisibleFixedRow;

            if (visibleRow > -1)
            {
                int adjustedVertScrollPos = newVertScrollValue - this.FixedRows[visibleRow].VerticalScrollOrigin;
                int firstPreviewRow = this.GetPreviewRowFromScrollPos(adjustedVertScrollPos, visibleRow);

                // Add the client area height so we know the max Y value needed for visibility
                adjustedVertScrollPos += this.ActualClientSize.Height - 1;

                // Set the last visible row to the first preview row
                int lastPreviewRow = this.FixedRows[visibleRow].LastPreviewRow;
                int lastRowInView = firstPreviewRow;

                // Iterate thru the preview rows in the fixed row and jump out of 
                // the loop once we hit ones that are outside the region we are trying 
                // to display.
                for (int i = firstPreviewRow + 1; i <= lastPreviewRow; i++)
                {
                    // Rows are ordered by Y, so the first row starting below the visible bottom
                    // ends the scan.
                    if (this.previewRows[i].FixedRowOriginY > adjustedVertScrollPos)
                        break;

                    lastRowInView = i;
                }

                this.firstPreviewRowInView = firstPreviewRow;
                this.lastPreviewRowInView  = lastRowInView;
            }

            this.OnVisiblePreviewPagesChangedHelper();
            this.CheckForCurrentZoomChange();
        }

        /// <summary>
        /// Binary search over the back-to-back scroll segments. A value past every segment maps to
        /// the last fixed row, and an empty layout yields -1.
        /// </summary>
        private int GetFixedRowFromScrollPos(int vertScrollPos)
        {
            // Use a binary search to find the row we are in
            int Lo = 0;
            int Hi = this.fixedRows.Length;
            int Mid;

            Hi += Lo - 1;
            while (Lo <= Hi)
            {
                Mid = (Lo + Hi) >> 1;
                if (this.fixedRows[Mid].VerticalScrollOrigin > vertScrollPos)
                    Hi = Mid - 1;
                else if (this.fixedRows[Mid].VerticalScrollBottom < vertScrollPos)
                    Lo = Mid + 1;
                else
                    return Mid;
            }

            return this.fixedRows.Length - 1;
        }

        /// <summary>
        /// Binary search for the preview row at a Y inside a fixed row. The position is shifted by
        /// the 4-pixel top margin, and the 6-pixel gap above each row after the first counts as
        /// part of that row. A position below every row maps to the last row.
        /// </summary>
        private int GetPreviewRowFromScrollPos(int adjustedVertScrollPos, int fixedRow)
        {
            // Check row
            adjustedVertScrollPos += 4;

            int Lo = this.fixedRows[fixedRow].FirstPreviewRow;
            int Hi = this.fixedRows[fixedRow].LastPreviewRow;

            int FirstRow = Lo;
            int LastRow = Hi;

            int Mid;

            while (Lo <= Hi)
            {
                Mid = (Lo + Hi) >> 1;

                if (Mid == FirstRow &&
                    previewRows[Mid].FixedRowOriginY > adjustedVertScrollPos)
                {
                    Hi = Mid - 1;
                }
                else if (Mid != FirstRow && 
                         previewRows[Mid].FixedRowOriginY - 6 > adjustedVertScrollPos)
                {
                    Hi = Mid - 1;
                }
                else if (previewRows[Mid].FixedRowOriginY + previewRows[Mid].PixelHeight < adjustedVertScrollPos)
                {
                    Lo = Mid + 1;
                }
                else
                    return Mid;
            }

            return LastRow;
        }

        /// <summary>
        /// Finds the row for an absolute scroll value, optionally moving to the next row when the
        /// position is past the middle of a row that fits in the client. For example, a row at Y 4
        /// that is 300 tall switches to the next row past 154.
        /// </summary>
        private int GetPreviewRowFromScrollPos(int vertScrollPos, bool adjustBasedOnPositionWithinRow)
        {
            int fixedRow = this.GetFixedRowFromScrollPos(vertScrollPos);

            int adjustedVertScrollPos = vertScrollPos - this.fixedRows[fixedRow].VerticalScrollOrigin;

            int row = this.GetPreviewRowFromScrollPos(adjustedVertScrollPos, fixedRow);

            // if the flag is set and the preview row fits in the 
            // visible area, then check to see how far the scrollpos
            // is within the row. If it is past the mid point we'll return the 
            // next row.
            if (adjustBasedOnPositionWithinRow && 
                this.PreviewRows[row].PixelHeight < this.ActualClientSize.Height &&
                adjustedVertScrollPos > this.PreviewRows[row].FixedRowOriginY + this.PreviewRows[row].PixelHeight / 2)
            {
                row = Math.Min(row + 1, this.FixedRows[fixedRow].LastPreviewRow);
            }

            return row;
        }

        /// <summary>
        /// X of a page inside its fixed row. The row is centered in the fixed row, shifted by 4 and
        /// the page-number column, then each earlier page in the row adds its width, border, the
        /// 6-pixel gap and the 2-pixel frame. For example, a fixed row 1000 wide with an 800-wide
        /// row starts at 104, and one earlier 400-pixel page with a 4-pixel border puts the next
        /// page at 516.
        /// </summary>
        private int GetPageHorizontalScrollValue(int pageNumber)
        {
            if (pageNumber < 0 || pageNumber >= this.Control.PageCount)
                return 0;

            int row = this.GetPreviewRowFromPage(pageNumber);
            int fixedRow = this.GetFixedRowFromPreviewRow(row);

            if (fixedRow < 0 || row < 0)
                return 0;

            int newOrigin = (this.FixedRows[fixedRow].PixelWidth - this.PreviewRows[row].PixelWidth) / 2;

            newOrigin += 4;

            if (this.Control.Settings.PageNumberDisplayStyleResolved == PageNumberDisplayStyle.LeftOfRow)
                newOrigin += this.PageNumberExtraRowWidth;

            float zoomPercent = (float)this.fixedRows[fixedRow].Zoom;
            Size borderOffset = this.Control.PageBorderSize;
            int offsetDelta = borderOffset.Width;

            for (int i = this.previewRows[row].FirstPage; i < pageNumber; i++)
            {
                newOrigin += this.ConvertToDisplaySize(this.Control.GetPreviewPage(i).PhysicalSize, zoomPercent).Width;

                newOrigin += 6 + offsetDelta;
                newOrigin += 2;
            }

            return newOrigin;
        }

        /// <summary>
        /// Vertical scroll value of a page top: the fixed row origin plus the row's Y. A page
        /// shorter than the tallest in its row is centered, so half the difference is added. The
        /// result is capped at the fixed row's bottom.
        /// </summary>
        private int GetPageVerticalScrollValue(int previewPage)
        {
            int row = this.GetPreviewRowFromPage(previewPage);

            if (row < 0)
                return 0;

            int fixedRow            = this.GetFixedRowFromPreviewRow(row);

            if (fixedRow < 0)
                return 0;

            int newScrollValue      = this.FixedRows[fixedRow].VerticalScrollOrigin + this.previewRows[row].FixedRowOriginY;
            float zoomPercent       = (float)this.FixedRows[fixedRow].Zoom;

            if (previewRows[row].LastPage != this.previewRows[row].FirstPage)
            {
                Size origSize       = this.ConvertToDisplaySize(this.Control.GetPreviewPage(previewPage).PhysicalSize, zoomPercent);
                int origHeight      = origSize.Height;

                int maxPageHeight   = 0;

                for (int i = this.previewRows[row].FirstPage; i <= this.previewRows[row].LastPage; i++)
                {
                    maxPageHeight   = Math.Max(
                                            maxPageHeight,
                                            this.ConvertToDisplaySize(this.Control.GetPreviewPage(i).PhysicalSize, zoomPercent).Height);
                }

                newScrollValue += (maxPageHeight - origHeight) / 2;
            }

            return Math.Min(newScrollValue, this.FixedRows[fixedRow].VerticalScrollBottom);
        }

        /// <summary>
        /// Binary search over the fixed rows' preview row ranges; -1 when no fixed row contains the
        /// row.
        /// </summary>
        private int GetFixedRowFromPreviewRow(int previewRow)
        {
            // Use a binary search to find the row we are in
            int Lo = 0;
            int Hi = this.fixedRows.Length;
            int Mid;

            Hi += Lo - 1;
            while (Lo <= Hi)
            {
                Mid = (Lo + Hi) >> 1;
                if (this.fixedRows[Mid].FirstPreviewRow > previewRow)
                    Hi = Mid - 1;
                else if (this.fixedRows[Mid].LastPreviewRow < previewRow)
                    Lo = Mid + 1;
                else
                    return Mid;
            }

            return -1;
        }

        /// <summary>
        /// Binary search over the page ranges of the rows, which increase in page order; -1 when
        /// the page is not laid out.
        /// </summary>
        private int GetPreviewRowFromPage(int pageIndex)
        {
            // Use a binary search to find the row we are in
            int Lo = 0;
            int Hi = this.previewRows.Length;
            int Mid;

            Hi += Lo - 1;
            while (Lo <= Hi)
            {
                Mid = (Lo + Hi) >> 1;
                if (this.previewRows[Mid].FirstPage > pageIndex)
                    Hi = Mid - 1;
                else if (this.previewRows[Mid].LastPage < pageIndex)
                    Lo = Mid + 1;
                else
                    return Mid;
            }

            return -1;
        }

        private int GetFixedRowFromPage(int pageNumber)
        {
            int previewRow = this.GetPreviewRowFromPage(pageNumber);

            if (previewRow < 0)
                return -1;

            return this.GetFixedRowFromPreviewRow(previewRow);
        }

        /// <summary>
        /// Scroll positions from the page's top left until the client's far edges reach the page's
        /// far edges. For example, an 816-wide page in a 600-wide client gives minX..minX+215. Each
        /// axis keeps at least one value.
        /// </summary>
        private ScrollRange GetPageScrollRange(int pageNumber)
        {
            int minX = this.GetPageHorizontalScrollValue(pageNumber);
            int minY = this.GetPageVerticalScrollValue(pageNumber);

            int fixedRow = this.GetFixedRowFromPage(pageNumber);

            Size jumpXY = this.ConvertToDisplaySize(this.Control.GetPreviewPage(pageNumber).PhysicalSize, (float)this.FixedRows[fixedRow].Zoom);

            // Subtract viewable area from page rectangle dimension
            jumpXY.Width -= this.ActualClientSize.Width;
            jumpXY.Height -= this.ActualClientSize.Height;

            // Scroll origin values must differ by at least 1 for all 
            // scroll positions to be accessible
            jumpXY.Width = Math.Max(jumpXY.Width, 1);
            jumpXY.Height = Math.Max(jumpXY.Height, 1);

            return new ScrollRange(minX, minY, minX + jumpXY.Width - 1, minY + jumpXY.Height - 1);
        }

        /// <summary>
        /// Page rectangle in fixed row coordinates with the centering offset applied, including the
        /// page border. The page is centered vertically against the tallest page in its row.
        /// </summary>
        private Rectangle GetPageRectangle(int pageNumber)
        {
            int previewRow = this.GetPreviewRowFromPage(pageNumber);
            int fixedRow = this.GetFixedRowFromPreviewRow(previewRow);

            float zoomPercent = (float)this.FixedRows[fixedRow].Zoom;

            Point fixedRowOffset = this.GetFixedRowOffset(fixedRow);
            int xOffset = this.GetPageHorizontalScrollValue(pageNumber);
            int yOffset = this.PreviewRows[previewRow].FixedRowOriginY;

            xOffset += fixedRowOffset.X;
            yOffset += fixedRowOffset.Y;

            Size origSize = this.ConvertToDisplaySize(this.Control.GetPreviewPage(pageNumber).PhysicalSize, zoomPercent);
            Size borderSize = this.Control.PageBorderSize;
            origSize += borderSize;

            if (previewRows[previewRow].LastPage != this.previewRows[previewRow].FirstPage)
            {
                int maxPageHeight = origSize.Height;

                for (int i = this.previewRows[previewRow].FirstPage; i <= this.previewRows[previewRow].LastPage; i++)
                {
                    Size s = this.ConvertToDisplaySize(this.Control.GetPreviewPage(i).PhysicalSize, zoomPercent);

                    maxPageHeight = Math.Max(maxPageHeight, s.Height + borderSize.Height);
                }

                yOffset += (maxPageHeight - origSize.Height) / 2;
            }

            return new Rectangle(xOffset, yOffset, origSize.Width, origSize.Height);
        }

        /// <summary>
        /// Finds the page under a horizontal offset in a row. An offset inside a page gives that
        /// page. An offset in the gap after a page gives both neighbors, or only the last page. An
        /// offset before the row start gives the first page.
        /// </summary>
        private int[] GetClosestPagesFromHorizontalOffset(int previewRow, int horizontalOffset)
        {
            int fixedRow = this.GetFixedRowFromPreviewRow(previewRow);

            int newOrigin = (this.FixedRows[fixedRow].PixelWidth - this.PreviewRows[previewRow].PixelWidth) / 2;

            newOrigin += 4;

            if ( this.Control.Settings.PageNumberDisplayStyleResolved == PageNumberDisplayStyle.LeftOfRow )
                newOrigin += this.PageNumberExtraRowWidth;

            float zoomPercent = (float)this.fixedRows[fixedRow].Zoom;
            Size borderSize = this.Control.PageBorderSize;
            int borderWidth = borderSize.Width;
            int firstPage = this.previewRows[previewRow].FirstPage;
            int lastPage = this.previewRows[previewRow].LastPage;

            if (horizontalOffset <= newOrigin || firstPage == lastPage)
                return new [] {firstPage};
                
            for (int i = firstPage; i <= lastPage; i++)
            {
                newOrigin += this.ConvertToDisplaySize(this.Control.GetPreviewPage(i).PhysicalSize, zoomPercent).Width;

                if ( horizontalOffset <= newOrigin )
                    return new [] {i};

                newOrigin += borderWidth;

                newOrigin += 2;

                newOrigin += 6;

                if (horizontalOffset < newOrigin)
                    return i == lastPage ? new [] {i} : new [] {i, i+1} ;
            }

            return new [] {lastPage};
        }

        /// <summary>
        /// Centers a fixed row that is smaller than the client area, after removing the 6-pixel
        /// margin. For example, an 800-wide client and a 500-wide fixed row give an X offset of
        /// (794 - 500) / 2 = 147.
        /// </summary>
        private Point GetFixedRowOffset(int fixedRow)
        {
            Size actualClientSize = this.ActualClientSize;

            actualClientSize.Width -= 6;
            actualClientSize.Height -= 6;
            
            int yOffset = 0, xOffset = 0;

            if (this.FixedRows[fixedRow].PixelHeight < actualClientSize.Height)
                yOffset = (actualClientSize.Height - this.FixedRows[fixedRow].PixelHeight) / 2;

            if (this.FixedRows[fixedRow].PixelWidth < actualClientSize.Width)
                xOffset = (actualClientSize.Width - this.FixedRows[fixedRow].PixelWidth) / 2;

            return new Point(xOffset, yOffset);
        }

        private void CheckForCurrentZoomChange()
        {
            // Abort if we are in VerifyMetrics since we'll fire the event
            // again after verification is complete.
            if (this.isInVerifyMetrics)
                return;

            // Reports a change only when the value differs. With no pages the zoom is NaN, and NaN
            // never equals itself, so the comparison reports a change on every call.
            double currentZoom = this.Control.PageCount == 0 ? PreviewMetrics.InvalidVisibleZoom : this.VisibleZoom;

            if (currentZoom != this.lastVisibleZoom)
            {
                this.RulerInfo.Zoom = currentZoom;
                this.lastVisibleZoom = currentZoom;
                this.Control.OnCurrentZoomChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Saves the view position so it can be restored after the next relayout. Only a fully
        /// valid layout is recorded, and a save during a restore would overwrite the position being
        /// restored.
        /// </summary>
        private void StoreCurrentPageOffset()
        {
            if (this.IsDirty(MetricsDirtyStates.All)) 
                return;

            if (this.isRestoringPageOffsetInfo)
                return;

            this.currentPageOffset = this.CreatePageOffsetInfo();
        }

        /// <summary>
        /// Scrolling to the saved offset runs VerifyMetrics, which can call back here; the flag
        /// stops that nested restore.
        /// </summary>
        private void RestorePageOffsetInfo()
        {
            if (this.isRestoringPageOffsetInfo)
                return;

            this.isRestoringPageOffsetInfo = true;

            try
            {
                this.ScrollUsingPageOffsetInfo(this.currentPageOffset);
            }
            finally
            {
                this.isRestoringPageOffsetInfo = false;
            }

        }

        /// <summary>
        /// True makes the next restore scroll to the top left; false makes it do nothing.
        /// </summary>
        private void ResetPageOffsetInfo(bool startAtTop)
        {
            if (startAtTop)
                this.currentPageOffset = PageOffsetInfo.UpperLeftOrigin;
            else
                this.currentPageOffset = null;
        }

        private void SuspendMetricsHistoryAdditions()
        {
            this.suspendMetricsHistoryCount++;
        }

        private void ResumeMetricsHistoryAdditions()
        {
            this.suspendMetricsHistoryCount--;
        }

        /// <summary>
        /// Records the current view unless it matches the current entry. The automatic call from
        /// verification only records once after a layout change, and not while suspended, during
        /// mouse capture or with no pages.
        /// </summary>
        private void AddToViewHistory(bool calledFromVerify)
        {
            if (this.history == null)
                return;

            if (changingHistoryItems)
                return;

            if (calledFromVerify)
            {
                // Only add to the history when a change that affects the layout
                // has been flagged
                if (!this.verifyMetricsUpdateHistory)
                    return;
                else
                    this.verifyMetricsUpdateHistory = false;

                if (this.suspendMetricsHistoryCount > 0)
                    return;

                if (this.Control.IsHandleCreated && this.Control.Capture)
                    return;

                if (this.Control.PageCount == 0)
                    return;
            }

            PageHistoryItem pageHistoryItem = 
                new PageHistoryItem(
                this.HorizontalScrollInfo.Value,
                this.VerticalScrollValue,
                this.VisibleZoom,
                this.Control.Settings.ZoomMode,
                this.VisibleFixedRow,
                this.Control.Settings.Rows,
                this.Control.Settings.Columns);

            if (pageHistoryItem != null)
            {
                PageHistoryItem current = (PageHistoryItem)this.history.Current;

                // A view equal in every stored field to the current entry is not added again, so
                // repeated scroll events at the same place do not fill the history.
                if (current != null &&
                    current.HorizontalScrollPos == pageHistoryItem.HorizontalScrollPos &&
                    current.VerticalScrollPos == pageHistoryItem.VerticalScrollPos &&
                    current.ZoomMode == pageHistoryItem.ZoomMode &&
                    current.Zoom == pageHistoryItem.Zoom &&
                    current.FixedRow == pageHistoryItem.FixedRow &&
                    current.Columns == pageHistoryItem.Columns &&
                    current.Rows == pageHistoryItem.Rows)
                {
                    return;
                }

                this.history.AddItem(pageHistoryItem);

                this.OnViewHistoryChangedHelper();
            }
        }

        /// <summary>
        /// Applies a history entry: its settings are restored, the layout is verified, and the
        /// stored position is scrolled to in its fixed row. changingHistoryItems stops these steps
        /// from recording entries of their own.
        /// </summary>
        private void GoToView(PageHistoryItem pageHistoryItem)
        {
            bool prevChangingHistoryItems = changingHistoryItems;
            changingHistoryItems = true;

            try
            {
                this.Control.Settings.ZoomMode = pageHistoryItem.ZoomMode;
                this.Control.Settings.Zoom = pageHistoryItem.Zoom;
                this.Control.Settings.Columns = pageHistoryItem.Columns;
                this.Control.Settings.Rows = pageHistoryItem.Rows;

                this.VerifyMetrics(MetricsDirtyStates.All);

                this.Scroll(pageHistoryItem.HorizontalScrollPos, pageHistoryItem.VerticalScrollPos, false, pageHistoryItem.FixedRow);

                // since we scrolled manually, update the last scroll value
                this.lastVertScrollValue = this.VerticalScrollInfo.Value;
            }
            finally
            {
                changingHistoryItems = prevChangingHistoryItems;
            }

            this.OnViewHistoryChangedHelper();
        }

        private void OnViewHistoryChangedHelper()
        {
            // No notification is raised during verification, and thumbnails have no history to
            // report.
            if (this.isInVerifyMetrics || this.history == null)
                return;

            if (this.Control is UltraPrintPreviewControl)
                ((UltraPrintPreviewControl)this.Control).OnViewHistoryChanged(EventArgs.Empty);
        }

        private PageRect[] GetVisiblePageRects()
		{
            this.VerifyMetrics(MetricsDirtyStates.All);

            int firstRow = this.firstPreviewRowInView;
            int lastRow = this.lastPreviewRowInView;

            return this.GetPreviewRowPageRects(this.firstPreviewRowInView, this.lastPreviewRowInView);
        }

        /// <summary>
        /// Page rectangles for a run of rows, possibly across fixed rows, switching zoom and
        /// centering offset at each fixed row boundary. Returns null if a row index is past the
        /// end.
        /// </summary>
        private PageRect[] GetPreviewRowPageRects(int firstPreviewRow, int lastPreviewRow)
        {
            this.VerifyMetrics(MetricsDirtyStates.All);

            if (firstPreviewRow >= this.PreviewRows.Length ||
                lastPreviewRow >= this.PreviewRows.Length)
            {
                return null;
            }

            int fixedRow = this.GetFixedRowFromPreviewRow(firstPreviewRow);

            float zoomPercent = (float)this.FixedRows[fixedRow].Zoom;

            Point fixedRowOffset = this.GetFixedRowOffset(fixedRow);

            // The array covers every page from the first row's first page to the last row's last
            // page, so it is filled in page order.
            PageRect[] pageRects = new PageRect[this.PreviewRows[lastPreviewRow].LastPage - this.PreviewRows[firstPreviewRow].FirstPage + 1];

            int j = 0;

            for (int i = firstPreviewRow; i <= lastPreviewRow; i++)
            {
                if (i > this.FixedRows[fixedRow].LastPreviewRow)
                {
                    fixedRow = fixedRow + 1;

                    zoomPercent = (float)this.FixedRows[fixedRow].Zoom;

                    fixedRowOffset = this.GetFixedRowOffset(fixedRow);
                }

                int yOffset = this.PreviewRows[i].FixedRowOriginY;
                int xOffset = (this.FixedRows[fixedRow].PixelWidth - this.PreviewRows[i].PixelWidth) / 2;

                yOffset += fixedRowOffset.Y;
                xOffset += 4;

                if (this.Control.Settings.PageNumberDisplayStyleResolved == PageNumberDisplayStyle.LeftOfRow)
                    xOffset += PageNumberExtraRowWidth;

                xOffset += fixedRowOffset.X;

                int firstPage = this.PreviewRows[i].FirstPage;
                int lastPage = this.PreviewRows[i].LastPage;
                Size[] pageRectSizes = new Size[lastPage - firstPage + 1];

                Size borderSize = this.Control.PageBorderSize;

                int maxHeight = 0;

                for (int pageIndex = firstPage; pageIndex <= lastPage; pageIndex++)
                {
                    int k = pageIndex - firstPage;

                    pageRectSizes[k] = this.ConvertToDisplaySize(this.Control.GetPreviewPage(pageIndex).PhysicalSize, zoomPercent);
                    pageRectSizes[k] += borderSize;
                    maxHeight = Math.Max(maxHeight, pageRectSizes[k].Height);
                }

                for (int pageIndex = firstPage; pageIndex <= lastPage; pageIndex++)
                {
                    Size actualSize = pageRectSizes[pageIndex - firstPage];

                    // Each page is centered vertically against the tallest page in its row, and
                    // the next X advances by the page size with its border, the 6-pixel gap and
                    // the 2-pixel frame.
                    pageRects[j++] = new PageRect(
                        pageIndex,
                        new Rectangle(
                        xOffset,
                        yOffset + (maxHeight - actualSize.Height) / 2,
                        actualSize.Width,
                        actualSize.Height));

                    xOffset += actualSize.Width;
                    xOffset += 6;
                    xOffset += 2;
                }
            }

            return pageRects;
        }

        /// <summary>
        /// The current page is the visible page with the largest visible area, measured inside half
        /// the border; a fully visible page stops the search. On a tie the earlier page wins. For
        /// example, visible areas of 40,000 and 90,000 pick the second page.
        /// </summary>
        private int CalculateCurrentPage()
        {
            if (this.Control.PageCount == 0)
                return InvalidCurrentPage;

            PageRect[] pageRects = this.GetVisiblePageRects();

            if (pageRects == null)
                return InvalidCurrentPage;

            Rectangle rectVisible = this.CalculateClientArea(this.lastVertScrollValue);

            int pageNumber = -1;
            int maxInvertArea = 0;

            Size borderSize = this.Control.PageBorderSize;

            for (int i = 0; i < pageRects.Length; i++)
            {
                Rectangle rect = pageRects[i].Rect;

                rect.Inflate(-borderSize.Width / 2, -borderSize.Height / 2);

                Rectangle rectInvertible = rect;

                rectInvertible.Intersect(rectVisible);

                // Get the area of the visible part of the page
                int area = rectInvertible.Width * rectInvertible.Height;

                // Keep the page with the largest visible area
                if (maxInvertArea < area)
                {
                    maxInvertArea = area;
                    pageNumber = pageRects[i].PageNumber;

                    // If the whole page is visible, jump out
                    if (rectInvertible == rect)
                    {
                        break;
                    }
                }
            }

            // If one of the pages is visible, return that one.
            if (pageNumber >= 0)
                return pageNumber;

            // Otherwise return a page of the first visible row, based on the left
            // edge of the client area
            int firstPreviewRow = this.firstPreviewRowInView;

            int pageCount = this.PreviewRows[firstPreviewRow].LastPage - this.PreviewRows[firstPreviewRow].FirstPage + 1;

            for (int i = 0; i < pageCount; i++)
            {
                Rectangle rect = pageRects[i].Rect;

                if (rect.Right <= rectVisible.X)
                    return pageRects[i].PageNumber;
            }

            return pageRects[pageCount - 1].PageNumber;
        }

        /// <summary>
        /// Raises the current-page event only when the computed page differs from the last one
        /// reported, and not during verification.
        /// </summary>
        private void CheckForCurrentPageChange()
        {
            // Abort if we are in VerifyMetrics since we'll fire the event
            // again after verification is complete.
            if (this.isInVerifyMetrics)
                return;

            int currentPage = this.CalculateCurrentPage();

            if (currentPage != this.lastCurrentPage)
            {
                this.lastCurrentPage = currentPage;
                this.Control.OnCurrentPageChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Resolves only font data, for measuring page numbers. The preview control has two
        /// variants, selected by one flag; the thumbnail has four, one for each combination of two
        /// flags.
        /// </summary>
        private AppearanceData[] CreatePageNumberAppearances()
        {
            UltraPrintPreviewThumbnail preview = this.control as UltraPrintPreviewThumbnail;

            // A thumbnail resolves four page number appearances, the preview control two
            AppearanceData[] appearances = new AppearanceData[preview != null ? 4 : 2];

            for (int i = 0; i < appearances.Length; i++)
                appearances[i] = new AppearanceData();

            if (preview == null)
            {
                AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
                
                // Resolve the page number appearance for the even and odd rows
                this.control.ResolvePageNumberAppearance(false, ref appearances[0], ref requestedProps);

                requestedProps = AppearancePropFlags.FontData;
                this.control.ResolvePageNumberAppearance(true, ref appearances[1], ref requestedProps);
                
            }
            else
            {
                AppearancePropFlags requestedProps = AppearancePropFlags.FontData;

                // Resolve the page number appearance for each combination of the two flags
                preview.ResolvePageNumberAppearance(false, false, ref appearances[0], ref requestedProps);
                
                requestedProps = AppearancePropFlags.FontData;
                preview.ResolvePageNumberAppearance(false, true, ref appearances[1], ref requestedProps);

                requestedProps = AppearancePropFlags.FontData;
                preview.ResolvePageNumberAppearance(true, false, ref appearances[2], ref requestedProps);

                requestedProps = AppearancePropFlags.FontData;
                preview.ResolvePageNumberAppearance(true, true, ref appearances[3], ref requestedProps);
            }

            return appearances;
        }

        /// <summary>
        /// Zooms one step in or out around a point, keeping the spot under the point centered.
        /// Returns whether the zoom changed. The verification history entry is suspended, so only
        /// one entry is recorded.
        /// </summary>
        private bool ZoomUsingIncrement(Point pageOffsetLocation, bool zoomOut)
        {
            bool zoomChanged = false;

            if (this.Control is UltraPrintPreviewControl)
            {
                PageOffsetInfo offsetInfo = this.CreatePageOffsetInfo(pageOffsetLocation);

                try
                {
                    // Prevent the zoom change and the scroll position change from being added
                    // to the view history.
                    this.SuspendMetricsHistoryAdditions();

                    zoomChanged = ((UltraPrintPreviewControl)this.Control).ChangeZoomUsingIncrements(zoomOut);

                    if (zoomChanged)
                    {
                        // The layout must match the new zoom before the saved offset can be
                        // converted into a scroll position.
                        this.VerifyMetrics(MetricsDirtyStates.All);

                        // Scroll so that the original selection is the center of the viewable area
                        this.ScrollUsingPageOffsetInfo(offsetInfo);

                        this.AddToViewHistory();
                    }
                }
                finally
                {
                    this.ResumeMetricsHistoryAdditions();
                }
            }

            return zoomChanged;
        }

        /// <summary>
        /// Finds the page above or below in the adjacent row. Y is ignored, and the first page
        /// overlapping this page's X range wins. For example, a page spanning X 300..500 picks the
        /// page at X 200..450 in the row below. Returns -1 when there is no such row.
        /// </summary>
        private int NavigateUpDownHelper(int pageIndex, bool up)
        {
            int row = this.GetPreviewRowFromPage(pageIndex);
            int nextRow = up ? row - 1 : row + 1;

            if (up && nextRow < 0)
                return -1;

            if (!up && nextRow >= this.PreviewRows.Length)
                return -1;

            Rectangle pageRect = this.GetPageRectangle(pageIndex);

            PageRect[] pageRects = this.GetPreviewRowPageRects(nextRow, nextRow);

            // Get the page rect with the y coordinate zeroed out so the intersection
            // test below focuses on the x coordinate only
            Rectangle searchRect = pageRect;

            searchRect.Y = 0;

            // Find the first page rect in the preview row that intersects with the 
            // search rect (ignoring y coordinates) and return the associated
            // page number.
            for (int j = 0; j < pageRects.Length; j++)
            {
                Rectangle rect = pageRects[j].Rect;

                rect.Y = 0;

                if (rect.IntersectsWith(searchRect))
                    return pageRects[j].PageNumber;
            }

            // If the page in question lies left of the preview
            // row then return the first page
            if (pageRect.Left < pageRects[0].Rect.Left)
                return pageRects[0].PageNumber;

            // If the page in question lies right of the preview
            // row then return the last page
            if (pageRect.Left >= pageRects[pageRects.Length - 1].Rect.Right)
                return pageRects[pageRects.Length - 1].PageNumber;

            return -1;
        }
			#endregion //Private Methods	
		#endregion // Methods


        /// <summary>
        /// Event handlers are removed before the scroll bars are disposed, so the scroll bars no
        /// longer call back into these metrics.
        /// </summary>
        protected override void OnDispose()
        {
            if (this.vertScrollInfo != null)
            {
                // Unhook the scrollbar's Scroll event
                this.vertScrollInfo.Scroll -= new ScrollEventHandler(this.OnVerticalScroll);

                // Unhook the scrollbar's ValueChanged event
                this.vertScrollInfo.ValueChanged -= new EventHandler(this.OnVerticalScrollValueChanged);

                this.vertScrollInfo.Dispose();
                this.vertScrollInfo = null;
            }

            if (this.horzScrollInfo != null)
            {
                // Unhook the scrollbar's ValueChanged event
                this.horzScrollInfo.ValueChanged -= new EventHandler(this.OnHorizontalScrollValueChanged);

                // Unhook the scrollbar's Scroll event
                this.horzScrollInfo.Scroll -= new ScrollEventHandler(this.OnHorizontalScroll);

                this.horzScrollInfo.Dispose();
                this.horzScrollInfo = null;
            }
        }


    }
}
