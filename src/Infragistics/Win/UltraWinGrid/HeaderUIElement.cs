namespace Infragistics.Win.UltraWinGrid
{
    #region Using directives

    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Automation;
    using System.Windows.Automation.Provider;
    using System.Windows.Forms;

    #endregion // Using directives

    /// <summary>
    /// A UIElement that represents a single column header of a grid.
    /// </summary>
	public class HeaderUIElement : HeaderUIElementBase
    {
        internal bool sortClickPending;
        protected bool dragging;
        protected bool startDragging;
        private System.Windows.Forms.Timer dragScrollTimer;
        private bool wasShowingSpanCursor;
        private bool isHotTracking;
        private bool isRightFixedHeaderSeparator;
        private bool forceMouseDownProcessing;

        #region Infragistics Automation Peer
        /// <summary>
        /// returns the UIA Provider for this element.
        /// </summary>
        /// <returns></returns>
        protected override IRawElementProviderFragment CreateUIAutomationProvider()
        {
            // The provider depends on where the header sits in the element tree. Band headers area
            // means normal grid headers. A card label area means card view. A row element without
            // either means a row layout whose labels sit with the cells. Any other location gets
            // no provider.
            UIElement headerUiElement = GetAncestor(typeof(BandHeadersUIElement)) as BandHeadersUIElement;
            if (null != headerUiElement)
            {
                // This is the "normal" case - the header is inside the col hdr region.
                return CreateUIAutomationProviderNormal();
            }
            else
            {
                // See if we are part of a cardview (Either in the label area as is the default,
                // or in the data area as the result of RowLayoutColumnInfo.LabelPosition = LabelOnly
                CardLabelAreaUIElement cardUIElement = GetAncestor(typeof(CardLabelAreaUIElement)) as CardLabelAreaUIElement;
                if (null != cardUIElement)
                {
                    return CreateUIAutomationProviderCardView();
                }
                else
                {
                    // Otherwise, see if we are part of a non-cardview row-layout.
                    RowUIElement rowUIElement = GetAncestor(typeof(RowUIElement)) as RowUIElement;
                    if (null != rowUIElement)
                    {
                        return CreateUIAutomationProviderRowLayout(rowUIElement.Row);
                    }
                }
            }

            return null;
        } //CreateUIAutomationProvider

        /// <summary>
        /// Gets the UI Automation provider for the element
        /// </summary>
        public override IRawElementProviderFragment UIAutomationProvider
        {
            get
            {
                // A provider lookup is done on every access instead of caching one. Element
                // instances are reused across headers and positions, so a cached provider could
                // point to the wrong header.
                return this.CreateUIAutomationProvider();
            }
        } // UIAutomationProvider

        /// <summary>
        /// returns the UIA provider for the CardView
        /// </summary>
        /// <returns></returns>
        private IRawElementProviderFragment CreateUIAutomationProviderCardView()
        {
            // Every lookup walks stubs owned by the row-column region intersection, so all
            // providers come from the same region's tree. Any missing step in the chain yields
            // null instead of an exception.
            RowColRegionIntersectionUIElement rowColRegionIntersectionUIElement = this.GetAncestor(typeof(RowColRegionIntersectionUIElement)) as RowColRegionIntersectionUIElement;
            if (null != rowColRegionIntersectionUIElement)
            {
                RowUIElement rowUIElement = this.GetAncestor(typeof(RowUIElement)) as RowUIElement;
                if (null != rowUIElement)
                {
                    UltraGridRow row = this.GetContext(typeof(UltraGridRow)) as UltraGridRow;
                    if (null != row)
                    {
                        RowColRegionIntersectionUIElement.RowUiaProviderStub rowUiaProviderStub =
                            rowColRegionIntersectionUIElement.GetRowUiaProviderStub(row) as RowColRegionIntersectionUIElement.RowUiaProviderStub;

                        if (null != rowUiaProviderStub)
                        {
                            RowColRegionIntersectionUIElement.CardLabelAreaUiaProviderStub cardLabelUiaProviderStub =
                                rowUiaProviderStub.GetCardLabelAreaUiaProviderStub();

                            if (null != cardLabelUiaProviderStub)
                            {
                                RowColRegionIntersectionUIElement.HeaderUiaProviderStub headerUiaProviderStub =
                                    cardLabelUiaProviderStub.GetHeaderUiaProviderStub(this.Header);

                                if (null != headerUiaProviderStub)
                                {
                                    return headerUiaProviderStub.Provider;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The row layout card-view header is not part of the RowUIElement
                    //
                    RowsCollection rows = this.GetContext(typeof(RowsCollection)) as RowsCollection;
                    if (null != rows)
                    {
                        RowColRegionIntersectionUIElement.CardMergedLabelAreaUiaProviderStub cardAreaProxy =
                            rowColRegionIntersectionUIElement.GetCardMergedLabelAreaUiaProviderStub(rows);
                        if (null != cardAreaProxy)
                        {
                            HeaderBase headerBaseContext = this.Header;
                            if(null != headerBaseContext)
                                return cardAreaProxy.GetHeaderUiaProviderStub(headerBaseContext).Provider;
                        }
                    }
                }
            }

            return null;
        } //CreateUIAutomationProviderCardView

        private IRawElementProviderFragment CreateUIAutomationProviderNormal()
        {
            RowColRegionIntersectionUIElement rowColRegionIntersectionUIElement = this.GetAncestor(typeof(RowColRegionIntersectionUIElement)) as RowColRegionIntersectionUIElement;
            if (null != rowColRegionIntersectionUIElement)
            {
                RowsCollection rows = this.GetContext(typeof(RowsCollection)) as RowsCollection;
                if ( null != rows)
                {
                    RowColRegionIntersectionUIElement.BandHeadersUiaProviderStub bandHeadersUiaProviderStub =
                        rowColRegionIntersectionUIElement.GetBandHeadersUiaProviderStub(rows);

                    if (null != bandHeadersUiaProviderStub)
                    {
                        HeaderBase headerBaseContext = this.Header;
                        if (null != headerBaseContext)
                            return bandHeadersUiaProviderStub.GetHeaderUiaProviderStub(headerBaseContext).Provider;
                    }
                }
            }

            return null;
        } //CreateUIAutomationProviderNormal

        /// <summary>
        /// returns the UIA provider for the RowLayout non-CardView
        /// </summary>
        /// <returns></returns>
        private IRawElementProviderFragment CreateUIAutomationProviderRowLayout(UltraGridRow row)
        {
            RowColRegionIntersectionUIElement rowColRegionIntersectionUIElement = this.GetAncestor(typeof(RowColRegionIntersectionUIElement)) as RowColRegionIntersectionUIElement;
            if (null != rowColRegionIntersectionUIElement)
            {
                RowColRegionIntersectionUIElement.RowUiaProviderStub rowUiaProviderStub =
                    rowColRegionIntersectionUIElement.GetRowUiaProviderStub(row) as RowColRegionIntersectionUIElement.RowUiaProviderStub;
                if (null != rowUiaProviderStub)
                {
                    // In row layout the header is addressed as a layout item, because the row's
                    // stub tracks headers and cells by their layout items.
                    Infragistics.Win.Layout.ILayoutItem headerLayoutItem = this.Header;
                    if (null != headerLayoutItem)
                        return rowUiaProviderStub.GetLayoutItemUiaProviderStub(headerLayoutItem).Provider;
                }
            }

            return null;
        } //CreateUIAutomationProviderRowLayout

        /// <summary>
        /// Gets a value determining if this element provides a UiAProvider and receives Automation related events
        /// </summary>
        public override bool IsUiaElement
        {
            get
            {
                return true;
            }
        } // IsUiaElement
        #endregion //Infragistics Automation Peer

        private System.Drawing.Point lastClickedPoint = System.Drawing.Point.Empty;

        private Rectangle clipSelfRect = Rectangle.Empty;
        internal UIElementBorderStyle borderStyle = UIElementBorderStyle.None;

        #region Constructor

        /// <summary>
        /// Constructor for HeaderUIElement that does not initialize the header
        /// </summary>
        /// <param name="parent">The parent UIElement which will contain this one</param>
        public HeaderUIElement(UIElement parent)
            : base(parent, true, true)
        {
        }

        /// <summary>
        /// Constructor for HeaderUIElement that will initialize the element with a Header
        /// </summary>
        /// <param name="parent">The parent UIElement which will contain this one</param>
        /// <param name="header">The Header this UIElement will represent</param>
        public HeaderUIElement(UIElement parent, HeaderBase header)
            : this(parent, header, false)
        {
        }

        internal HeaderUIElement(UIElement parent, HeaderBase header, bool isRightFixedHeaderSeparator)
            : this(parent)
        {
            this.InitializeHeader(header, isRightFixedHeaderSeparator);
        }

        internal void InitializeHeader(HeaderBase header)
        {
            this.InitializeHeader(header, false);
        }

        /// <summary>
        /// This resets the clip rectangle on every re-initialisation. A pooled element that is
        /// reused for another header must not keep the clip area of the previous header.
        /// </summary>
        internal void InitializeHeader(HeaderBase header, bool isRightFixedHeaderSeparator)
        {
            // The header is stored as the primary context. Header, GetContext and the
            // accessibility providers all read it back from there.
            this.PrimaryContext = header;
            this.clipSelfRect = Rectangle.Empty;
            this.isRightFixedHeaderSeparator = isRightFixedHeaderSeparator;
        }

        #endregion Constructor

        #region Base Class Overrides

        #region GetContext

        /// <summary>
        /// Returns the context for the specified type
        /// </summary>
        /// <param name="type">The type of context to retrieve</param>
        /// <param name="checkParentElementContexts">Whether or not to check the parent elements for the context</param>
        /// <returns>The requested context</returns>
        public override object GetContext(Type type, bool checkParentElementContexts)
        {
            // The base lookup goes first. The column is derived from the header only when no
            // element in the chain provides an UltraGridColumn context directly.
            object context = base.GetContext(type, checkParentElementContexts);

            if (null != context)
                return context;

            if (type != null)
            {
                // IsAssignableFrom lets callers that ask for a base type or interface of
                // UltraGridColumn, such as object, still get the column. The header's Column can
                // be null for group and band headers.
                if (typeof(UltraGridColumn) == type || type.IsAssignableFrom(typeof(UltraGridColumn)))
                {
                    HeaderBase header = GetContext(typeof(HeaderBase)) as HeaderBase;
                    if (null != header)
                        return header.Column;
                }
            }

            return null;
        } // GetContext
        #endregion GetContext

        #region Header

        /// <summary>
        /// Returns the HeaderBase Object being represented by this HeaderUIElement.
        /// </summary>
        public HeaderBase Header
        {
            get { return this.PrimaryContext as HeaderBase; }
        }
        #endregion Header

        #region DrawBorders

        /// <summary>
        /// Draws the element borders.
        /// </summary>
        /// <param name="drawParams">The relevant UIElement draw params</param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            UltraGridBand band = this.Header.Band;
            if (band != null && band.UseFixedHeaders)
            {
                // Only a copy of the element rect is narrowed, so hit testing and child layout
                // still see the full rect.
                Rectangle headerRect = this.Rect;

                // the only time we need to "clip" the header is when it is 
                // adjacent to a fixed header on the right side. In that 
                // case we check to see if the header's rect is less than
                // the rowscrollregion element rect of the header band. If
                // it is then we need to clip the header's rect at that 
                // left edge
                // this is for border drawing only
                //
                Rectangle testRect = this.Parent.Rect;

                // we only care about the left edge
                int left = testRect.X;

                // A header scrolled partly under the fixed area starts left of its parent. For
                // example, header X 80 and width 100 with parent left 100 gives width 100 + (80 -
                // 100) = 80 at X 100, so its left border is drawn at the visible edge instead of
                // hidden under the fixed headers.
                if (headerRect.X < left)
                {
                    headerRect.Width = headerRect.Width + (headerRect.X - left);
                    headerRect.X = left;

                    // Header styles not listed here draw no border at all when clipped. The method
                    // returns anyway, so the base border is skipped for them too.
                    switch (this.HeaderStyle)
                    {
                        case HeaderStyle.Standard:
                        case HeaderStyle.XPThemed:
                        case HeaderStyle.WindowsVista:
                            drawParams.DrawBorders(this.BorderStyle, this.BorderSides, headerRect);
                            break;
                        case HeaderStyle.WindowsXPCommand:
                            drawParams.DrawButtonBorders(UIElementButtonStyle.WindowsXPCommandButton, this.HeaderState, this.BorderSides, headerRect, this.ClipRect);
                            break;
                    }

                    return;
                }
            }

            base.DrawBorders(ref drawParams);
        }
        #endregion DrawBorders

        #region ClipSelf

        /// <summary>
        /// Returns true if the element wants to clip its children.
        /// </summary>
        protected override bool ClipSelf
        {
            get
            {
                // The right-fixed separator always clips itself, because its region is narrowed to
                // a one-pixel strip.
                if (this.isRightFixedHeaderSeparator)
                    return true;

                return !this.clipSelfRect.IsEmpty;
            }
        }

        /// <summary>
        /// Returns the region of this header element.
        /// </summary>
		public override System.Drawing.Region Region
		{
			get
			{
                if (this.isRightFixedHeaderSeparator)
                {
                    // The separator occupies only the rightmost pixel column of the rect. For
                    // example, a rect at X 200 with width 50 becomes X 249, width 1.
                    Rectangle rect = this.Rect;
                    rect.X = rect.Right - 1;
                    rect.Width = 1;
                    return new Region(rect);
                }

				if (this.clipSelfRect.IsEmpty)
					return base.Region;

				return new Region(this.clipSelfRect);
			}
		}

		/// <summary>
		/// Intersects the invalid rect with our rect and returns the area to be redraw. 
		/// </summary>
		/// <param name="invalidRect">The invalid rect passed to the draw method</param>
		/// <param name="rightToLeftOffset">The offset applied to the rect due to right to left</param>
		/// <param name="zoomFactor">The relevant zoom factor</param>
		/// <returns>The intersected rect which is the area that needs to be redrawn</returns>
		protected override Rectangle IntersectInvalidRect(Rectangle invalidRect, int rightToLeftOffset, float zoomFactor)
		{
			if (this.clipSelfRect.IsEmpty)
				return base.IntersectInvalidRect(invalidRect, rightToLeftOffset, zoomFactor);

			// The clip rect is mirrored in right-to-left mode, shifted, and then scaled for zoom
			// before intersecting. The same steps are applied to the base rect, so the two
			// rectangles are in the same space.
			Rectangle cellRect = this.clipSelfRect;

			if (this.RightToLeftResolved)
				UIElementDrawParams.MirrorRect(this.rectValue, ref cellRect, false);

			cellRect.Offset(rightToLeftOffset, 0);
            cellRect = Utilities.GetRectangleForZoomFactor(cellRect, zoomFactor, false);
            return Rectangle.Intersect(
				base.IntersectInvalidRect(invalidRect, rightToLeftOffset, zoomFactor),
				cellRect);
		}

		#endregion //ClipSelf

        /// <summary>
        /// Returns true if the specified point is contained by the element
        /// </summary>
        /// <param name="point"></param>
        /// <param name="ignoreClipping">specifies whether to ignore the clipping of the elemnts parent</param>
        public override bool Contains(System.Drawing.Point point, bool ignoreClipping)
        {
            // When a clip rect is set, points outside the visible clip area miss this header. A
            // click on the part hidden under a fixed header then goes to the element drawn there.
            Rectangle cellRect = this.clipSelfRect;

            if (!cellRect.IsEmpty)
            {
                Rectangle drawingRect = this.DrawingClipSelfRect;

                if (!drawingRect.Contains(point))
                    return false;
            }

            return base.Contains(point, ignoreClipping);
        }
        #endregion Base Class Overrides

        internal void InternalSetClipSelfRegion(Rectangle clipSelfRect)
        {
            this.clipSelfRect = clipSelfRect;
        }

        internal Rectangle InternalGetClipSelfRegion()
        {
            return this.clipSelfRect;
        }

        #region PositionChildElements

        /// <summary>
        /// Used to position the child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            HeaderBase header = this.Header;

            // A header outside a band headers element, for example in a card label area or a row
            // layout cell area, takes its border style from the band instead of from the parent.
            BandHeadersUIElement bandHeader = this.parentElement as BandHeadersUIElement;
            if (bandHeader != null)
                this.borderStyle = bandHeader.headerBorderStyle;
            else
            {
                this.borderStyle = header.Band.BorderStyleHeaderResolved;
            }

            // Clipping is kept only for fixed headers in a non-row-layout band headers area; every
            // other layout clears it on each layout pass.
            if (null == bandHeader || !bandHeader.usingFixedHeaders || header.Band.UseRowLayoutResolved)
                this.clipSelfRect = Rectangle.Empty;

            // the separator shown next to the right fixed headers has no content
            if (this.isRightFixedHeaderSeparator)
            {
                // The separator has no content, so reused children are cleared and nothing else is
                // laid out.
                if (null != this.childElementsCollection)
                    this.childElementsCollection.Clear();

                return;
            }

            TextUIElement         textElement     = null;
            SortIndicatorUIElement sortIndicatorElement = null;
            SwapButtonUIElement swapButtonElement = null;
            ImageUIElement imageElement = null;

            #region Setup variables

            bool shouldUseEditor = this.ShouldUseEditor;
            UltraGridBand band = header.Band;
            UltraGridLayout layout = band.Layout;

            // get the cell value editor
            EmbeddableEditorBase editor = header.EditorResolved;

            // get the element type for the editor
            EmbeddableUIElementBase editorElement = null;
            // editor is dereferenced only when ShouldUseEditor is true, which relies on
            // EditorResolved being non-null whenever an editor is to be used.
            Type editorElementType = shouldUseEditor ? editor.GetEmbeddableElementType() : typeof(TextUIElement);

            FilterDropDownButtonUIElement filterIconElement = null;
            RowSummariesButtonUIElement rowSummariesButtonElement = null;
            FixedHeaderIndicatorUIElement fixedHeaderIndicatorUIElement = null;

            HeaderCheckBoxUIElement headerCheckBoxUIElement = null;

            GroupExpansionIndicatorUIElement groupExpansionIndicatorUIElement = null;

            // Existing child elements of each type are pulled out for reuse before the collection
            // is cleared. Any child that is not re-added below is dropped, which is how buttons
            // disappear when their feature is turned off.
            if (null != this.childElementsCollection)
            {
                // Re-use any objects already present
                if (shouldUseEditor)
                {
                    editorElement = UIElement.ExtractExistingElement(this.childElementsCollection, editorElementType, true) as EmbeddableUIElementBase;
                    // An editor element created by a different editor cannot be reused, so a new
                    // one is requested.
                    if (null != editorElement && editorElement.Editor != editor)
                        editorElement = null;
                }
                else
                    textElement = UIElement.ExtractExistingElement(this.childElementsCollection, typeof(TextUIElement), true) as TextUIElement;

                sortIndicatorElement = (SortIndicatorUIElement)UIElement.ExtractExistingElement(this.childElementsCollection, typeof(SortIndicatorUIElement), true);
                swapButtonElement = (SwapButtonUIElement)UIElement.ExtractExistingElement(this.childElementsCollection, typeof(SwapButtonUIElement), true);
                imageElement = (ImageUIElement)UIElement.ExtractExistingElement(this.childElementsCollection, typeof(ImageUIElement), true);
                filterIconElement = (FilterDropDownButtonUIElement)UIElement.ExtractExistingElement(this.childElementsCollection, typeof(FilterDropDownButtonUIElement), true);
                fixedHeaderIndicatorUIElement = (FixedHeaderIndicatorUIElement)UIElement.ExtractExistingElement(this.childElementsCollection, typeof(FixedHeaderIndicatorUIElement), true);

                headerCheckBoxUIElement = (HeaderCheckBoxUIElement)UIElement.ExtractExistingElement(this.childElementsCollection, typeof(HeaderCheckBoxUIElement), true);

                groupExpansionIndicatorUIElement = (GroupExpansionIndicatorUIElement)UIElement.ExtractExistingElement(this.childElementsCollection, typeof(GroupExpansionIndicatorUIElement), true);

                // The collection is cleared after the reusable children have been extracted.
                // Children are re-added below in z-order: the fixed indicator and the buttons
                // first, then the image, sort indicator, swap button, expander, text or editor,
                // and finally the check box on top.
                this.childElementsCollection.Clear();
            }
            #endregion // Setup variables

            AppearanceData tempAppearance = new AppearanceData();
            AppearancePropFlags requestedProps;

            #region Init Paint Elements
            if (header != null)
            {
                requestedProps = AppearancePropFlags.AllRender;

                // Appearance is resolved with hot tracking applied, so the header image chosen
                // below follows the hover state.
                header.ResolveAppearance(ref tempAppearance, ref requestedProps, true, this.IsHotTracking);

                if (!shouldUseEditor)
                {
                    if (null == textElement)
                    {
						// Create an initially empty text UIElement
						textElement = new TextUIElement( this, string.Empty );
						// Multi-line is set only when the text element is created. A reused
						// element keeps that setting, while wrapping and orientation are refreshed
						// on every pass.
						textElement.MultiLine = true;
					}

                    textElement.WrapText = header.Band.WrapHeaderTextResolved;

                    textElement.TextOrientation = this.Header.TextOrientationResolved;
                    
                    // Reinitilize the element's text with the new header caption
                    textElement.Text = this.Header.Caption;
                }
                else
                {
                    if (null == editorElement)
						editorElement = editor.GetEmbeddableElement(this, layout.HeaderEditorOwner, this, null);
                }
			}
			#endregion //Init Paint Elements
			
            #region Position Child elements

            // Space is taken from the right-hand side in this order: fixed-header indicator, swap
            // button, filter button, row summaries button, then sort indicator. The group expander
            // takes space from the left. Whatever remains holds the image, the check box and the
            // caption.
            Rectangle rect = this.RectInsideBorders;

            // The swap container starts as the full inner rect. Its X and Width are set only when
            // swapping is allowed, and its Y and Height are set later from the final caption rect.
            Rectangle swapRectContainer = rect;

            bool shouldEmbedSortIndicator = false;

            if (bandHeader != null && bandHeader.usingFixedHeaders && FixedHeaderIndicator.Button == header.FixedHeaderIndicatorResolved)
            {
                if (null == fixedHeaderIndicatorUIElement)
                    fixedHeaderIndicatorUIElement = new FixedHeaderIndicatorUIElement(this);

                Rectangle fixedIconRectContainer = rect;

                fixedIconRectContainer.Width = band.FixedHeaderIndicatorWidth;

                // now shrink the rect back
                rect.Width -= fixedIconRectContainer.Width;

                fixedIconRectContainer.X = rect.Right;

                fixedHeaderIndicatorUIElement.Rect = fixedIconRectContainer;
                this.ChildElements.Add(fixedHeaderIndicatorUIElement);
            }

            bool includeSwapButton = header.AllowSwapping;

            // Calculate the contained area for the swap button
            if (includeSwapButton)
            {
                int width = band.SwapDropDownButtonWidth;
                
                // position the button
                swapRectContainer.X = rect.Right - width;
                swapRectContainer.Width = width;

                // now shrink the rect back
                rect.Width = swapRectContainer.Left - rect.Left;
            }
            
            // Allocate space for expansion indicator
            int eiW = band.ExpansionIndicatorWidth;

			Size ei_size = new Size(eiW, eiW);
            
            // emblem_rect is placed at the rect's origin before any later shrink, and is centered
            // inside the padded strip only when group collapsing is allowed.
            Rectangle emblem_rect = new Rectangle(rect.Location, ei_size);

            // Create the emblem for expandable groups
            //
            GroupHeader groupHeader = header as GroupHeader;
            bool allowGroupCollapsing = null != groupHeader && groupHeader.AllowGroupCollapsingResolved;
            if ( allowGroupCollapsing )
			{
                Rectangle imageExpIndRect = rect;
                // The strip is the expander width plus padding on each side. For example, a width
                // of 11 with padding 2 gives a 15-pixel strip that is cut from the left of the
                // caption.
                imageExpIndRect.Width = eiW + layout.GROUP_EXPANSIONINDICATOR_PADDING * 2;

                DrawUtility.AdjustHAlign(HAlign.Center, ref emblem_rect, imageExpIndRect);
                DrawUtility.AdjustVAlign(VAlign.Middle, ref emblem_rect, imageExpIndRect);

                // Shrink the rect to protect space for expansion indicator
                rect.X += imageExpIndRect.Width;
                rect.Width -= imageExpIndRect.Width;
            }

            if (header.HasFilterIcons)
            {
                if (null == filterIconElement)
                    filterIconElement = new FilterDropDownButtonUIElement(this);

                // position the button
                Rectangle filterIconRectContainer = rect;
                int filterDropdownButtonWidth = band.FilterDropdownButtonWidth;

                filterIconRectContainer.X = rect.Right - filterDropdownButtonWidth;
                filterIconRectContainer.Width = filterDropdownButtonWidth;

                // now shrink the rect back
                rect.Width = rect.Width - filterDropdownButtonWidth;

                filterIconElement.Rect = filterIconRectContainer;
                this.ChildElements.Add(filterIconElement);
            }

            // Create a child element for the row summaries if allowed.
            if (header.AllowRowSummaries)
            {
				if (null == rowSummariesButtonElement)
					rowSummariesButtonElement = new RowSummariesButtonUIElement(this);

				// position the button
				Rectangle rowSummariesRectContainer = rect;
                int rowSummariesButtonWidth = band.RowSummariesButtonWidth;

                rowSummariesRectContainer.X = rect.Right - rowSummariesButtonWidth;
				rowSummariesRectContainer.Width = rowSummariesButtonWidth;

				// now shrink the rect back
                rect.Width -= rowSummariesButtonWidth;

				rowSummariesButtonElement.Rect = rowSummariesRectContainer;
				this.ChildElements.Add(rowSummariesButtonElement);
            }

            Rectangle siRect = rect;

            int textWidth;
            // This uses the header text width for a 1000-pixel limit, plus the sort indicator
            // width, to decide below whether there is room for a sort indicator. Headers without a
            // column use 40.
            if (this.Header.Column != null)
                textWidth = this.Header.Column.CalculateHeaderTextWidth(1000, true) + layout.SORT_INDICATOR_ELEMENT_WIDTH;
            else
                textWidth = 40; // just some default value

            // A sort indicator is embedded only when the remaining width is more than the smaller
            // of 40 and the text width. For example, with a text width of 60 a header 35 wide
            // shows no indicator, but one 41 wide does. Otherwise the space is left for the
            // caption.
            if ( rect.Width > Math.Min( 40, textWidth ) )
            {
                // Define the rect for the sort indicator
                SortIndicator indicator = header.SortIndicator;

                if ( indicator == SortIndicator.Ascending || 
                    indicator == SortIndicator.Descending )
                {
                    shouldEmbedSortIndicator = true;

                    // Allocate space for SortIndicator
                    siRect = rect;

                    // Just allocate space on the right of the caption
                    siRect.X     = rect.Right - layout.SORT_INDICATOR_ELEMENT_WIDTH;
                    siRect.Width = layout.SORT_INDICATOR_ELEMENT_WIDTH;

                    // Now lets shrink the width of the rect 
                    rect.Width   = siRect.Left - rect.Left;
                }
            }

            #region Create the check box element

            UltraGridColumn column = this.Header.Column;
            bool includeCheckBox = false;

            if (false == this.IsColumnChooserHeader &&
                null != column &&
                column.IsHeaderCheckBoxVisible)
            {
				if (null == headerCheckBoxUIElement)
					headerCheckBoxUIElement = new HeaderCheckBoxUIElement(this);

                HeaderCheckBoxSynchronization headerCheckBoxSynchronization = column.HeaderCheckBoxSynchronizationResolved;
                HeaderCheckBoxAlignment headerCheckBoxAlignment = column.HeaderCheckBoxAlignmentResolved;

                switch (headerCheckBoxSynchronization)
                {
                    case HeaderCheckBoxSynchronization.RowsCollection:
                        {
                            // RowsCollection mode reads the check state of this rows collection,
                            // so headers of the same band in different child row islands can show
                            // different states. Band mode shares one state across the band. Other
                            // values leave the element's state as it is.
                            RowsCollection rows = this.GetContext(typeof(RowsCollection)) as RowsCollection;

                            if (null != rows)
								headerCheckBoxUIElement.CheckState = rows.GetHeaderCheckState(column);                            
                        }
                        break;
					case HeaderCheckBoxSynchronization.Band:
						{
							headerCheckBoxUIElement.CheckState = column.Band.GetHeaderCheckState(column);
						}
						break;
					case HeaderCheckBoxSynchronization.ResolutionOrder:
						{
							RowsCollection rows = this.GetContext(typeof(RowsCollection)) as RowsCollection;
            
							if (null != rows)
							{
								headerCheckBoxUIElement.CheckState = rows.GetHeaderCheckState(column);
							}
						}
						break;
                }

                Size checkSize = headerCheckBoxUIElement.CheckSize;
                // The size is adjusted for touch mode before clamping, so the clamps below apply
                // to the enlarged size.
                checkSize = band.AdjustForTouchMode(checkSize);

                if (this.AreTouchMetricsEnabled)
                {
                    headerCheckBoxUIElement.CheckAlign = ContentAlignment.MiddleCenter;
                }

                // A check box taller than the rect minus a 1-pixel margin on each side is scaled
                // down keeping its aspect ratio. For example, a 16x16 box in a rect of height 12
                // becomes 10x10. Rects of 2 pixels or less are left unscaled.
                if (rect.Height > 2 && checkSize.Height > rect.Height - 2)
                {
                    checkSize.Width = (int)(checkSize.Width * ((rect.Height - 2) / (double)checkSize.Height));
                    checkSize.Height = rect.Height - 2;
                }

                // A width clamp that follows a height clamp does not rescale the height, so the
                // box may lose its square shape in very narrow headers.
                if (rect.Width > 2 && checkSize.Width > rect.Width - 2)
                {
                    checkSize.Width = rect.Width - 2;
                }

                Rectangle checkRectContainer = rect;
                checkRectContainer.Width = checkSize.Width;
                checkRectContainer.Height = checkSize.Height;

                switch (headerCheckBoxAlignment)
                {
                    case HeaderCheckBoxAlignment.Left:
                        DrawUtility.AdjustHAlign(HAlign.Left, ref checkRectContainer, rect);
                        DrawUtility.AdjustVAlign(VAlign.Middle, ref checkRectContainer, rect);
                        break;
                    case HeaderCheckBoxAlignment.Center:
                        DrawUtility.AdjustHAlign(HAlign.Center, ref checkRectContainer, rect);
                        DrawUtility.AdjustVAlign(VAlign.Middle, ref checkRectContainer, rect);
                        break;
                    case HeaderCheckBoxAlignment.Right:
                        DrawUtility.AdjustHAlign(HAlign.Right, ref checkRectContainer, rect);
                        DrawUtility.AdjustVAlign(VAlign.Middle, ref checkRectContainer, rect);
                        break;
                    case HeaderCheckBoxAlignment.Top:
                        DrawUtility.AdjustHAlign(HAlign.Center, ref checkRectContainer, rect);
                        DrawUtility.AdjustVAlign(VAlign.Top, ref checkRectContainer, rect);
                        break;
                    case HeaderCheckBoxAlignment.Bottom:
                        DrawUtility.AdjustHAlign(HAlign.Center, ref checkRectContainer, rect);
                        DrawUtility.AdjustVAlign(VAlign.Bottom, ref checkRectContainer, rect);
                        break;
                }

                // A box that touches the top or bottom edge is moved 1 pixel in, to keep it off
                // the border.
                if (checkRectContainer.Top == rect.Top)
                    checkRectContainer.Y++;
                else if (checkRectContainer.Bottom == rect.Bottom)
                    checkRectContainer.Y--;

                // Left, Right, Top and Bottom alignments take the box's size plus a 1-pixel gap
                // out of the caption rect. Center alignment takes nothing, so the caption is laid
                // out under the check box, which is added last and drawn on top.
                switch (headerCheckBoxAlignment)
                {
                    case HeaderCheckBoxAlignment.Left:
                        checkRectContainer.X++;
                        rect.Width -= checkRectContainer.Width + 1;
                        rect.X += checkRectContainer.Width + 1;
                        break;

                    case HeaderCheckBoxAlignment.Center:
                        break;
                    case HeaderCheckBoxAlignment.Right:
                        {
                            checkRectContainer.X--;
                            rect.Width -= checkRectContainer.Width + 1;
                            break;
                        }
                    case HeaderCheckBoxAlignment.Top:
                        {
                            checkRectContainer.Y++;
                            rect.Height -= checkRectContainer.Height + 1;
                            rect.Y += checkRectContainer.Height + 1;
                            break;
                        }
                    case HeaderCheckBoxAlignment.Bottom:
                        {
                            checkRectContainer.Y--;
                            rect.Height -= checkRectContainer.Height + 1;
                            break;
                        }
                }
 
				headerCheckBoxUIElement.Rect = checkRectContainer;

                includeCheckBox = true;
            }

            #endregion //Create the check box element

            if (null != tempAppearance.Image)
            {
                ImageList imageList = null;

                // The image list belongs to the grid. This assumes the header's band has a layout
                // with a grid whenever the appearance has an image.
                imageList = this.Header.Band.Layout.Grid.ImageList;

                Image image = tempAppearance.GetImage(imageList);

                if (null != image)
                {
                    if (null == imageElement)
                        imageElement = new ImageUIElement(this, image);
                    else
                        imageElement.Image = image;

                    imageElement.Scaled = true;

                    Size imageSize = image.Size;

                    // The image is scaled to fit the rect minus a 1-pixel margin on each side, the
                    // same way as the check box. For example, a 32x16 image in a rect of height 10
                    // becomes 16x8.
                    if (rect.Height > 2 && imageSize.Height > rect.Height - 2)
                    {
                        imageSize.Width = (int)(imageSize.Width * ((rect.Height - 2) / (double)imageSize.Height));
                        imageSize.Height = rect.Height - 2;
                    }

                    if (rect.Width > 2 && imageSize.Width > rect.Width - 2)
                    {
                        imageSize.Width = rect.Width - 2;
                    }

					Rectangle imageRectContainer = rect;
                    imageRectContainer.Width = imageSize.Width;
                    imageRectContainer.Height = imageSize.Height;

                    DrawUtility.AdjustHAlign(tempAppearance.ImageHAlign, ref imageRectContainer, rect );
                    DrawUtility.AdjustVAlign(tempAppearance.ImageVAlign, ref imageRectContainer, rect );

                    if (imageRectContainer.Top == rect.Top)
                        imageRectContainer.Y++;
                    else if (imageRectContainer.Bottom == rect.Bottom)
                        imageRectContainer.Y--;

                    // Any horizontal alignment other than Center or Right is treated as left and
                    // reserves space on the left. Center reserves nothing, so a centered image
                    // shares the rect with the caption.
                    switch (tempAppearance.ImageHAlign)
                    {
                        case HAlign.Center:
                            break;
                        case HAlign.Right:
                            {
                                imageRectContainer.X--;
                                rect.Width -= imageRectContainer.Width + 1;
                                break;
                            }
                        default:
                            imageRectContainer.X++;
                            rect.Width -= imageRectContainer.Width + 1;
                            rect.X += imageRectContainer.Width + 1;
                            break;
                    }

                    imageElement.Rect = imageRectContainer;
                    this.ChildElements.Add(imageElement);
                }
            }

            // The sort indicator and swap button take the vertical extent of the final caption
            // rect. Top or bottom check boxes and images that shrank the rect vertically therefore
            // shrink these too.
            swapRectContainer.Y = siRect.Y = rect.Top;
            swapRectContainer.Height = siRect.Height = rect.Height;

            if ( shouldEmbedSortIndicator )
            {
                // create an instance of a sortIndicatorElement.
                if ( null == sortIndicatorElement )
                    sortIndicatorElement = new SortIndicatorUIElement( this, header.SortIndicator == SortIndicator.Ascending );
                else
                    sortIndicatorElement.InitAscending( header.SortIndicator == SortIndicator.Ascending );

                sortIndicatorElement.Rect = siRect;
                this.ChildElements.Add(sortIndicatorElement);
            }

            if ( includeSwapButton )
            {
				if (null == swapButtonElement)
					swapButtonElement = new SwapButtonUIElement(this);

				swapButtonElement.Rect = swapRectContainer;

				this.ChildElements.Add(swapButtonElement);
            }

			if (allowGroupCollapsing)
			{
				if (null == groupExpansionIndicatorUIElement)
					groupExpansionIndicatorUIElement = new GroupExpansionIndicatorUIElement(this);

				groupExpansionIndicatorUIElement.Rect = emblem_rect;
				this.ChildElements.Add(groupExpansionIndicatorUIElement);
			}

            // Add in the text element after we get a chance to calculate
            // the remaining rect
            UIElement listContentsElement = shouldUseEditor ? editorElement : textElement;

            // The caption or editor gets whatever space is left after every other part has been
            // placed, even if that is zero or negative width.
            listContentsElement.Rect = rect;
            this.ChildElements.Add(listContentsElement);

            // The check box is added after the caption so it is drawn over it and receives input
            // first.
            if (includeCheckBox)
            this.ChildElements.Add(headerCheckBoxUIElement);

            #endregion // Position Child elements

            #region Add tip

            // add a tool tip item
            if ( TipStyle.Show == header.TipStyleHeaderResolved )
                GridUtils.SetupElementToolTip(this, header.ToolTipText, true);
            else
                this.ToolTipItem = null;

            #endregion // Add tip
        }
        #endregion // PositionChildElements

        #region Enabled

        /// <summary>
        /// Returns if the HeaderUIElement is enabled, based on its Header.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // A disabled header disables the element no matter what the base class would
                // return.
                if (!this.Header.Enabled)
                    return false;

                return base.Enabled;
            }
        }
        #endregion // Enabled

        #region InitAppearance

        /// <summary>
        /// Overridden. Initializes the appearance structure.
        /// </summary>
        /// <param name="appearance">The appearance structure to initialize.</param>
        /// <param name="requestedProps">The properties being requested.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            HeaderBase header = this.Header;

            bool isHotTracking = this.IsHotTracking;

            // The header is resolved first without appearance-element properties. The base then
            // fills its defaults, and a second resolve with those properties lets them win over
            // the defaults but not over what the header already set.
            header.ResolveAppearance(ref appearance, ref requestedProps, false, isHotTracking);

            // Initialize the base class *after* the object's appearance has
            // been resolved
            //
            base.InitAppearance(ref appearance, ref requestedProps);
			
            // Call ResolveAppearance again to read the AE appearance properties.
            //
            header.ResolveAppearance(ref appearance, ref requestedProps, true, isHotTracking);
        }

        internal void InternalInitAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            this.InitAppearance(ref appData, ref flags);
        }
        #endregion // InitAppearance

		#region IsHotTracking
		internal bool IsHotTracking
		{
			get { return GridUtils.IsHotTracking(this, this.isHotTracking); }
		}
		#endregion //IsHotTracking

        #region BorderStyle

        /// <summary>
        /// Returns the border style of the element.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return this.borderStyle;
            }
        }
        #endregion BorderStyle

        #region BorderSides
        /// <summary>
        /// Returns the border sides for the element.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                // We should merge the borders
                UltraGridBand band = this.Band;

                // When row selector headers are separate elements and borders can merge, the first
                // header drops its left border. It shares an edge with the row selector header, so
                // the edge is not drawn twice.
                if (band != null && 
                    band.RowSelectorHeaderStyleResolved == RowSelectorHeaderStyle.SeparateElement)
                {
                    UltraGridLayout layout = band.Layout;

                    if (layout != null
                        && layout.CanMergeAdjacentBorders(this.BorderStyle)
                        && this.Header.FirstItem)
                    {
                        return Border3DSide.Top | Border3DSide.Right | 
                            Border3DSide.Bottom | Border3DSide.Middle;
                    }
                }

                return Border3DSide.All;
            }
        }
        #endregion BorderSides

        #region GetAdjustableCursor

        /// <summary>
        /// Returns the cursor to be displayed in the adjustable area.
        /// </summary>
        /// <param name="point">Point to look at.</param>
        public override Cursor GetAdjustableCursor(Point point)
        {
            // With Ctrl down in row layout, the span cursors take priority over the normal resize
            // cursor. The flag records which cursor was shown, so OnKeyToggled can tell when
            // pressing or releasing Ctrl changes it.
            if (GridUtils.IsControlKeyDown && this.SupportsSpanSizing)
            {
                if (SupportsLeftRightSpanSizingFromPoint(point))
                {
                    this.wasShowingSpanCursor = true;
                    return this.SpanResizeCursorHoriz;
                }
                else if (SupportsUpDownSpanSizingFromPoint(point))
                {
                    this.wasShowingSpanCursor = true;
                    return this.SpanResizeCursorVert;
                }
            }

            this.wasShowingSpanCursor = false;

            // The WE cursor is used only for a purely horizontal edge. When the point also allows
            // vertical sizing, for example a bottom-right corner, the base class picks the cursor.
            if (this.SupportsLeftRightAdjustmentsFromPoint(point) &&
                !this.SupportsUpDownAdjustmentsFromPoint(point))
            {
                if (this.SupportsAutoSizing)
                {
                    // An auto-size cursor set on the layout replaces SizeWE, but only when a
                    // double-click on the edge would auto-size the column.
                    Cursor cursor = this.Header.Band.Layout.AutoSizeCursor;

                    if (cursor != null)
                        return cursor;
                }

                return Cursors.SizeWE;
            }

            return base.GetAdjustableCursor(point);
        }
        #endregion //GetAdjustableCursor

        #region Adjustable
        /// <summary>
        /// Returns true if the element is adjustable, false otherwise.
        /// </summary>
        public override bool Adjustable
        {
            get
            {
                if (this.Header != null)
                {
                    UltraGridColumn column = this.Header.Column;

                    if (column != null)
                    {
                        // In row layout, label sizing settings decide everything, and the
                        // AllowSizing and sizing-area checks below are skipped.
                        if (column.Band.UseRowLayoutResolved)
                            return RowLayoutSizing.None != column.RowLayoutColumnInfo.AllowLabelSizingResolved;

                        if (column.Band.CardView)
                            return false;
                    }
                    else if (this.Header is GroupHeader)
                    {
                        UltraGridGroup group = this.Header.Group;

                        if (group != null && group.Band.UseRowLayoutResolved)
                            return RowLayoutSizing.None != group.RowLayoutGroupInfo.AllowLabelSizingResolved;
                    }

					if (this.Header.AllowSizing)
					{
						// Group and band headers with AllowSizing are always adjustable. Column
						// headers also need the band's sizing area to include the headers.
						if ( null == column 
							|| ColumnSizingArea.HeadersOnly == column.Band.ColumnSizingAreaResolved 
							|| ColumnSizingArea.EntireColumn == column.Band.ColumnSizingAreaResolved )
						{
							return true;
						}
					}
				}

                return false;
            }
        }
        #endregion // Adjustable

        #region ApplyAdjustment
        /// <summary>
        /// Applies the specified delta.
        /// </summary>
        /// <param name="delta">Delta the element was adjusted by</param>	
        public override void ApplyAdjustment(Point delta)
        {
            HeaderBase theHeader = this.Header;
			
			// We should return if the header object is null 
			//
            if (theHeader == null)
                return;
            
            // don't let users muck with hidden items since it doesn't make sense
            if (theHeader.Column != null)
            {
                if (theHeader.Column.HiddenResolved == true)
                    return;
            }
            else
            {
                if (theHeader.Group != null && theHeader.Group.HiddenResolved == true)
                    return;
            }

            // If the header is last item in its group then it should
            // should behave like the group header
            //
            if (false == theHeader.IsGroup)
            {
                UltraGridColumn column = this.Header.Column;

                if (column.Group != null &&
                    column.LastItemInLevel &&
                    !column.ProportionalResize)
                {
                    theHeader = column.Group.Header;
                }
            }

            UltraGridLayout layout = this.Header.Band.Layout;

            // Edit mode is ended before any width change, because the editor's element would
            // otherwise keep the old geometry.
            layout.ExitEditModeHelper(true, true);

            // The new width is the current extent plus the horizontal delta. For example, an
            // extent of 120 with delta -30 gives 90. Row layout ignores this value and resizes
            // through the band instead.
            int newWidth = theHeader.Extent;

            newWidth += delta.X;

            UltraGridBand band = this.Header.Band;
            if (null != band && band.UseRowLayoutResolved)
            {
                #region Row Layout

                // if we're using free positioning with a drag strategy then
                // let it do its work since we need to track the mouse and
                // not just the adjustment of the header.
                if (null != this.Grid && null != this.Grid.gridBagLayoutDragStrategy)
                {
                    Point mouseLoc = this.Grid.EditorContainerControl.PointToClient(Control.MousePosition);
                    IProvideRowLayoutColumnInfo provider = this.Header.RowLayoutColumnInfoProvider;
                    Infragistics.Win.Layout.ILayoutItem layoutItem = provider.ResizeLayoutItem;
                    this.Grid.DragSpanEnd(mouseLoc, this, theHeader, layoutItem);
                    return;
                }

                Size containerSize = this.GetLayoutContainerSize();
                UIElement container = GridBagLayoutDragManager.GetContainerElement(this);

                if (container is BandHeadersUIElement || container is CardLabelAreaUIElement)
                {
                    // The horizontal and vertical deltas are applied separately. Outside card
                    // view, the width goes to the header's resize item and the height to the
                    // header itself; card view does it the other way round. For example, a delta
                    // of (12, -4) sends 12 to one item and -4 to the other.
                    Point headerDelta = new Point(delta.X, 0);
                    Point itemDelta = new Point(0, delta.Y);
					
					if (false == band.CardView)
					{
						Infragistics.Win.Layout.ILayoutItem layoutItem = this.Header.RowLayoutColumnInfoProvider.ResizeLayoutItem;
						band.ResizeLayoutItem(this, layoutItem, new Size(containerSize.Width, 0), headerDelta);

						// The row layout cache is rebuilt between the two resizes only when both
						// deltas are non-zero. The second resize must then see the sizes produced
						// by the first.
						if (headerDelta.X != 0 && itemDelta.Y != 0)
							band.VerifyRowLayoutCache();

						band.ResizeLayoutItem(this, theHeader, containerSize, itemDelta);
					}
					else
					{
						band.ResizeLayoutItem(this, theHeader, containerSize, headerDelta);

                        if (headerDelta.X != 0 && itemDelta.Y != 0)
                            band.VerifyRowLayoutCache();

                        IProvideRowLayoutColumnInfo provider = this.Header.RowLayoutColumnInfoProvider;
						Infragistics.Win.Layout.ILayoutItem layoutItem = provider.ResizeLayoutItem;
						band.ResizeLayoutItem(this, layoutItem, new Size(0, containerSize.Height), itemDelta);
					}
                }
                else
                    band.ResizeLayoutItem(this, this.Header, containerSize, delta);

                #endregion //Row Layout
            }
            else
            {
				ApplyAdjustmentNonRowLayoutMode(theHeader, newWidth);
            }
        }

		internal static void ApplyAdjustmentNonRowLayoutMode(HeaderBase header, int newWidth)
		{
			// set the resolved value of ProportionalResize to false regardless
			// of whether the column is in proportional resize mode
			//
			header.proportionalResizeOverride = DefaultableBoolean.False;

			try
			{
				header.InternalSetWidth(newWidth, false);
			
				// Initialze the metrics in case it was initialized when in proportional resize mode
				// and because we have turned off proportional resize mode just to adjust this element
				// we have to initialize the metrics here
				//
				if (header.Band != null)
					header.Band.Layout.ColScrollRegions.InitializeMetrics();
			}
			finally
			{
				// Restore back the proportionalResizeOverride flag
				//
				header.proportionalResizeOverride = DefaultableBoolean.Default;

				// Dirty the metrics now that we are out of proportional resize mode
				//
				if (header.Band != null)
					header.Band.Layout.ColScrollRegions.DirtyMetrics();
			}
		}
        #endregion // ApplyAdjustment

        #region GetAdjustmentRange
        /// <summary>
        /// Used to determine the adjustment range.
        /// </summary>
        /// <param name="point">Current cursor mouse point.</param>
        /// <param name="range">Returns structure containing adjustment range.</param>
        public override
            void GetAdjustmentRange(System.Drawing.Point point, out UIElementAdjustmentRangeParams range)
		{
            base.GetAdjustmentRange(point, out range);

            int minWidthIfFirstItem = 0;
            int maxWidthIfFirstItem = 0;

			UltraGridBand band = this.Header.Band;
			if (null != band && band.UseRowLayoutResolved)
			{
                // The rect is shifted to start where the cell starts when headers sit in a
                // separate layout area. The resize range is then measured from the cell's left
                // edge.
                Rectangle thisRect = this.Rect;

                this.AdjustForFirstItem(ref thisRect);

				UIElement rowColElem = this.GetAncestor(typeof(RowColRegionIntersectionUIElement));
				UIElement rowsElem = this.GetAncestor(typeof(DataAreaUIElement));
				Rectangle clientRect = this.ControlElement.Rect;
				Rectangle clippingRect = Rectangle.Intersect(clientRect, 
					null != rowsElem ? rowsElem.RectInsideBorders : clientRect);
				Rectangle adjustableRect = null != rowColElem ? rowColElem.Rect : this.Grid.GridClientAreaRectangle;

                // A one-pixel point near the header's right edge finds the monitor whose work area
                // limits how far the header can grow to the right.
                Rectangle topLeft = new Rectangle(thisRect.Right - 1, thisRect.Top + thisRect.Width / 2, 1, 1);
                topLeft = Control.RectangleToScreen(topLeft);
                Rectangle screenWorkingArea = UIElement.GetDeskTopWorkArea(topLeft);

				int upMinDelta = 0;
				int upMaxDelta = 0;
				int downMinDelta = 0;
				int downMaxDelta = 0;

                Size containerSize = this.GetLayoutContainerSize();

                if (this.SupportsLeftRightAdjustmentsFromPoint(point))
				{
					if (band.AreColumnHeadersInSeparateLayoutArea && false == band.CardView)
					{
						Infragistics.Win.Layout.ILayoutItem layoutItem = this.Header.RowLayoutColumnInfoProvider.HeaderLayoutItem;
						band.GetLayoutItemResizeRange(layoutItem, new Size(containerSize.Width, 0), 
							ref minWidthIfFirstItem, ref maxWidthIfFirstItem, ref downMinDelta, ref downMaxDelta);
					}
					else
					{
                        band.GetLayoutItemResizeRange(this, this.Header, containerSize,
							ref minWidthIfFirstItem, ref maxWidthIfFirstItem, ref downMinDelta, ref downMaxDelta);
					}

					// first calculate based on the size of the element so we don't allow it to get too
					// small
					// calc the left
					range.maxDeltaLeft = Math.Min(0, thisRect.Left + minWidthIfFirstItem - thisRect.Right);

					// calc the Right
					Rectangle rectScreenCoordinates = Control.RectangleToScreen(thisRect);

                    // A maximum of 0 means no maximum, so only the monitor's right edge limits
                    // growth.
                    if (maxWidthIfFirstItem > 0)
						range.maxDeltaRight = Math.Max(0, Math.Min(maxWidthIfFirstItem - thisRect.Width, screenWorkingArea.Right - rectScreenCoordinates.Right));
					else
						range.maxDeltaRight = Math.Max(0, screenWorkingArea.Right - rectScreenCoordinates.Right); 

					// for left-right adjustment
					range.leftRightAdjustmentBar.Y      = clippingRect.Top;
					range.leftRightAdjustmentBar.Height = clippingRect.Bottom - clippingRect.Top;
				}

				if (this.SupportsUpDownAdjustmentsFromPoint(point))
				{
					if (band.AreColumnHeadersInSeparateLayoutArea && band.CardView)
					{
						Infragistics.Win.Layout.ILayoutItem layoutItem = this.Header.RowLayoutColumnInfoProvider.HeaderLayoutItem;
						band.GetLayoutItemResizeRange(layoutItem, new Size(0, containerSize.Height), 
							ref downMinDelta, ref downMaxDelta, ref upMinDelta, ref upMaxDelta);
					}
					else
					{
                        band.GetLayoutItemResizeRange(this, this.Header, containerSize,
							ref downMinDelta, ref downMaxDelta, ref upMinDelta, ref upMaxDelta);
					}

					// The upward limit is set only when no drag strategy runs; with a drag
					// strategy the base range is kept.
					if (this.Grid.gridBagLayoutDragStrategy == null)
						range.maxDeltaUp = Math.Min(0, thisRect.Top + upMinDelta - thisRect.Bottom);

					// calc the bottom
					if (upMaxDelta > 0)
						range.maxDeltaDown = Math.Max(0, Math.Min(upMaxDelta - thisRect.Height, adjustableRect.Bottom - thisRect.Bottom));
					else
						range.maxDeltaDown = Math.Max(0, adjustableRect.Bottom - thisRect.Bottom); 

					range.upDownAdjustmentBar.X      = clippingRect.Left;
					range.upDownAdjustmentBar.Width  = clippingRect.Right - clippingRect.Left;
				}
			}
			else
			{
				if (!this.SupportsLeftRightAdjustmentsFromPoint(point))
					return;

				Rectangle rect = this.GetAncestor(typeof(DataAreaUIElement)).Rect;
				Rectangle rectRowColRegion = this.GetAncestor(typeof(RowColRegionIntersectionUIElement)).Rect;
			
				this.Header.GetResizeRange(ref minWidthIfFirstItem, ref maxWidthIfFirstItem);

				Rectangle thisRect = this.Rect;
				// first calculate based on the size of the element so we don't allow it to get too
				// small
				// calc the left
				if (thisRect.Width > minWidthIfFirstItem)
				{
					// The left limit is the smaller of the space down to the minimum width and the
					// distance to the region's left edge. For example, a width of 100, minimum 30
					// and 50 pixels from the region edge give -50.
					range.maxDeltaLeft = -Math.Min(thisRect.Right - rectRowColRegion.Left, thisRect.Width - minWidthIfFirstItem);
				}
				else
					range.maxDeltaLeft = 0;

				// calc the Right
				if (maxWidthIfFirstItem > 0)
				{
					if (rectRowColRegion.Right > thisRect.Right)
					{
						int rowSelectorWidth = 0;

						int firstVisiblePos = this.Header.VisiblePosition;

						// if first item don't let it go inside of row selectors
						if (firstVisiblePos == 0 && this.Header.Band.HasRowSelectors)
							rowSelectorWidth = this.Header.Band.RowSelectorExtent;

						range.maxDeltaRight = rectRowColRegion.Right - thisRect.Right;
						range.maxDeltaRight = Math.Min(rectRowColRegion.Right - thisRect.Right, (maxWidthIfFirstItem - (thisRect.Width - rowSelectorWidth)));
					}
					else
						range.maxDeltaRight = 0;
				}
				else
				{
					// With no maximum width, growth is limited only by the right edge of the
					// monitor's work area.
					Rectangle topLeft = new Rectangle(thisRect.Right - 1, thisRect.Top - 1, 0, 1);

					topLeft = Control.RectangleToScreen(topLeft);

					Rectangle screenWorkingArea = UIElement.GetDeskTopWorkArea(topLeft);

                    range.maxDeltaRight = screenWorkingArea.Right - topLeft.Right;
				}
			
				// for left-right adjustment
				range.leftRightAdjustmentBar.Y      = rect.Top;
				range.leftRightAdjustmentBar.Height = rect.Height;
			}
		}

        /// <summary>
        /// Returns true in scenarios where this element wants to sizing support in the left-right adjustment area.
        /// </summary>
        /// <param name="point">The relevant point</param>
        /// <returns>true if the element supports left-right adjustments from the specified point.</returns>
        public override bool SupportsLeftRightAdjustmentsFromPoint(Point point)
        {
            if (!base.SupportsLeftRightAdjustmentsFromPoint(point))
                return false;

            if (!this.Adjustable)
                return false;

            int minWidthIfFirstItem = 0;
            int maxWidthIfFirstItem = 0;

            HeaderBase header = this.Header;

            if (null != header)
            {
                IProvideRowLayoutColumnInfo provider = header.RowLayoutColumnInfoProvider;
                if (null != provider)
                {
                    UltraGridBand band = provider.Band;
                    if (null != band && band.UseRowLayoutResolved)
                    {
                        // If we are in a RowLayoutDesignerElement containing the a DataAreaUIElement,
                        // then we need to check that CTRL is NOT pressed.
                        if (this.RowLayoutDesignerElement && Keys.Control == Control.ModifierKeys)
                            return false;

						// If there is a left, right, or both sizing then we want to support it.
						//
						RowLayoutSizing sizingMode = provider.RowLayoutColumnInfo.AllowLabelSizingResolved;
						if (RowLayoutSizing.Horizontal != sizingMode && RowLayoutSizing.Both != sizingMode)
							return false;

						int minDelta = 0;
						int maxDelta = 0;

						Size containerSize = this.GetLayoutContainerSize();

						if (band.AreColumnHeadersInSeparateLayoutArea && false == band.CardView)
						{
							Infragistics.Win.Layout.ILayoutItem layoutItem = provider.ResizeLayoutItem;
							band.GetLayoutItemResizeRange(layoutItem, new Size(containerSize.Width, 0),
								ref minWidthIfFirstItem, ref maxWidthIfFirstItem,
								ref minDelta, ref maxDelta);
						}
						else
						{
							band.GetLayoutItemResizeRange(this, header, containerSize,
								ref minWidthIfFirstItem, ref maxWidthIfFirstItem,
								ref minDelta, ref maxDelta);
						}

                        // When the minimum and maximum are equal and non-zero, the size is fixed,
                        // so no sizing edge is offered.
                        if (0 != maxWidthIfFirstItem && maxWidthIfFirstItem == minWidthIfFirstItem)
                            return false;

                        return true;
                    }
                }
            }

			// If we get here then the column layout area sizing is not in play so we'll follow the usual behavior.
			//
			this.Header.GetResizeRange(ref minWidthIfFirstItem, ref maxWidthIfFirstItem);

			// A header that is fixed in width and already at or below its minimum offers no sizing
			// edge.
			if (minWidthIfFirstItem == maxWidthIfFirstItem && 
				(this.Rect.Width <= minWidthIfFirstItem))
				return false;

			return true;
        }

        /// <summary>
        /// Returns true in scenarios where this element wants to sizing support in the up-down adjustment area.
        /// </summary>
        /// <param name="point">The relevant point</param>
        /// <returns>true if the element supports up-down adjustments from the specified point.</returns>
        public override bool SupportsUpDownAdjustmentsFromPoint(Point point)
        {
            UltraGridBand band = this.Header.Band;
            if (null == band || false == band.UseRowLayoutResolved)
                return false;

            if (!base.SupportsUpDownAdjustmentsFromPoint(point))
                return false;

            if (!this.Adjustable)
                return false;

            Rectangle thisRect = this.Rect;
            // The vertical sizing strip runs from 2 pixels above the bottom edge to 2 pixels below
            // it. For example, a rect whose bottom is at 40 gives the strip 38 to 41.
            thisRect.Y = thisRect.Bottom - 2;
            thisRect.Height = 4;

            if (!thisRect.Contains(point))
                return false;

            int upMinDelta = 0;
            int upMaxDelta = 0;

			RowLayoutSizing sizingMode = this.Header.RowLayoutColumnInfo.AllowLabelSizingResolved;
			if (RowLayoutSizing.Vertical != sizingMode && RowLayoutSizing.Both != sizingMode)
				return false;

			// If we are in a RowLayoutDesignerElement containing the a DataAreaUIElement,
			// then we need to check that CTRL is NOT pressed.
			if (this.RowLayoutDesignerElement && Keys.Control == Control.ModifierKeys)
				return false;

			int downMinDelta = 0;
			int downMaxDelta = 0;

			Size containerSize = this.GetLayoutContainerSize();

			if (band.AreColumnHeadersInSeparateLayoutArea && band.CardView)
			{
				Infragistics.Win.Layout.ILayoutItem layoutItem = this.Header.RowLayoutColumnInfoProvider.HeaderLayoutItem;
				band.GetLayoutItemResizeRange(layoutItem, new Size(0, containerSize.Height), 
					ref downMinDelta, ref downMaxDelta, ref upMinDelta, ref upMaxDelta);
			}
			else
			{
                band.GetLayoutItemResizeRange(this, this.Header, containerSize,
					ref downMinDelta, ref downMaxDelta, ref upMinDelta, ref upMaxDelta);
			}

			// Equal non-zero vertical limits mean a fixed height, so there is no vertical sizing
			// edge.
			if (0 != upMaxDelta && upMinDelta == upMaxDelta)
				return false;

			return true;
        }

        // Indicates whether we are in a RowLayoutDesigner element context.
        private bool RowLayoutDesignerElement
        {
            get
            {
                // The hard cast throws for an ancestor of the wrong type, but a missing ancestor
                // gives null, which this property treats as not being in the designer.
                DataAreaUIElement elem = (DataAreaUIElement)this.GetAncestor(typeof(DataAreaUIElement));
                return elem != null && elem.RowLayoutDesignerElement;
            }
        }

        #endregion // GetAdjustmentRange

        #region OnMouseDown

		#region ShouldProcessMouseDown
		/// <summary>
		/// Indicates if the element should take part in OnMouseDown processing
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool ShouldProcessMouseDown
		{
		    get
		    {
		        if (this.forceMouseDownProcessing)
		            return true;

		        return base.ShouldProcessMouseDown;
		    }
		}
		#endregion //ShouldProcessMouseDown

        /// <summary>
        /// Overridden.  Called when a mouse down message has targeted either the adjustable
        /// area (edge) of this UIElement or its content area.
        /// </summary>
		/// <param name="e">MouseEventArgs for mouse down.</param>
        /// <param name="adjustableArea">Specifies whether the adjustable area was hit or not.</param>
        /// <param name="captureMouseForElement">Reference to a UIElement object that you must set to request that the control have the UIElement capture the mouse.</param>
        /// <returns>True to stop other elements from handling Mouse Down event.</returns>
       protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
			// If we are in a RowLayoutDesignerElement containing the a DataAreaUIElement,
			// then we need to process the mouse down via the base, even when the Band header
			// is involved.
			if (this.RowLayoutDesignerElement)
			{
				// The previous flag value is saved and restored in finally rather than reset to
				// false. This keeps a nested or re-entrant call from clearing a flag that an outer
				// call still relies on, and the flag is restored even if the base handler throws.
				bool wasProcessingForced = this.forceMouseDownProcessing;

				try
				{
					// Setting the flag makes ShouldProcessMouseDown return true for the whole base
					// call, so the base class processes the press even in cases it would normally
					// skip.
					this.forceMouseDownProcessing = true;
					return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
				}
				finally
				{
					this.forceMouseDownProcessing = wasProcessingForced;
				}
			}

            HeaderBase header = this.Header;
            // Band headers never sort or drag. They only close any open edit and then go through
            // the base handling; the ExitEditModeHelper result is ignored on this path.
            if (header is BandHeader)
            {
                header.Layout.ExitEditModeHelper(true, true);
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
            }

            // If the layout refuses to leave edit mode, for example because the pending value
            // fails validation, the click is swallowed. Returning true keeps the header from
            // sorting or dragging on top of an edit that is still open.
            if (!header.Band.Layout.ExitEditModeHelper(true, true))
                return true;

            this.lastClickedPoint = new Point(e.X, e.Y);
            this.startDragging    = false;

            this.sortClickPending = false;

            bool  wasDragging       = this.dragging;
            this.dragging             = false;

            ISelectionManager grid = this.Header.Band.Layout.Grid as ISelectionManager;

            // A mouse-down that arrives while a drag is still flagged ends that drag as cancelled
            // instead of starting a new gesture. Capture is released and the element is repainted
            // so no drag feedback is left on screen.
            if ( wasDragging && null != grid )
            {
                // get the end drag
                grid.OnDragEnd(true);

				// Restore the ability to capture the mouse.
				// 
				if ( null != this.ControlElement )
					this.ControlElement.TerminateCapture( );

                // refresh the display if we don't need to be redrawn
                if ( !IsDrawing )
                    this.Invalidate();

                return true;
            }

            // we don't want to initiate a drag operation if
            // we're on the sizer border
            //
            if (e.Button == MouseButtons.Left &&
                ! this.SupportsLeftRightAdjustmentsFromPoint(new Point(e.X, e.Y)) &&
                ! this.SupportsUpDownAdjustmentsFromPoint(new Point(e.X, e.Y)))
            {
                switch (this.Header.Band.HeaderClickActionResolved)
                {
                    case HeaderClickAction.SortMulti:
                    case HeaderClickAction.SortSingle:
                        break;

					default:
						if (!this.IsColumnChooserHeader)
							return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);

						break;
                }

                // Only column headers get a pending sort click. Group headers can still be
                // captured and dragged, but releasing them without a drag never sorts because
                // EndDragHelper needs a ColumnHeader.
                if ( this.Header is ColumnHeader )
                    this.sortClickPending = true;

                // Capturing the mouse here makes the later moves and the mouse-up come to this
                // element even when the pointer leaves it. That is what lets OnMouseMove turn the
                // press into a drag and lets EndDragHelper turn it into a sort click.
                captureMouseForElement = this;
                this.startDragging     = true;
                // Returning true stops any other element from handling this press. Sort and drag
                // are then decided only on mouse move or mouse up.
                return true; // stop the processing
            }

			// call the base
            return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);
        }
        #endregion // OnMouseDown

       #region SupportsAutoSizing
       private bool SupportsAutoSizing
       {
           get
           {
               if (this.Header is ColumnHeader &&
                   this.Adjustable &&
                   !this.Header.Band.CardView &&
                   !this.Header.Band.Layout.Grid.DesignMode)
                   return ColumnAutoSizeMode.None != this.Header.Column.AutoSizeModeResolved;

               return false;
           }
       }
       #endregion //SupportsAutoSizing

       #region OnDoubleClick
       /// <summary>
       /// Processes the double click action
       /// </summary>
       /// <param name="adjustableArea">True if on a resize area</param>
       protected internal override void OnDoubleClick(bool adjustableArea)
       {
           base.OnDoubleClick(adjustableArea);

           // The pointer is checked again on double-click, because the click may have been on a
           // vertical edge that does not support auto-sizing.
           if (adjustableArea &&
               this.SupportsAutoSizing &&
               null != this.Control &&
               this.SupportsLeftRightAdjustmentsFromPoint(this.Control.PointToClient(Control.MousePosition)))
           {
               bool IsRowLayout = this.Header != null && this.Header.Band != null && this.Header.Band.UseRowLayoutResolved;

               if (IsRowLayout)
               {
                   RowsCollection rows = (RowsCollection)this.GetContext(typeof(RowsCollection));

                   this.Header.Band.AutoResizeLayoutItem(this.Header, rows, this.GetLayoutContainerSize(), this);
               }
               else
					AutoResizeNonRowLayoutMode(this.Header as ColumnHeader, this);
           }

           // Fire an event.
           // 
           UltraGrid grid = this.Grid;
           // The event is raised even when the double-click did not auto-size.
           if ( null != grid && null != this.Header )
               grid.FireEvent( GridEventIds.DoubleClickHeader, new DoubleClickHeaderEventArgs( this.Header ) );
       }

		internal static void AutoResizeNonRowLayoutMode(ColumnHeader header, UIElement element)
		{
			UltraGridColumn column = header.Column;

			ColumnAutoSizeMode mode = column.AutoSizeModeResolved;
			// SiblingRowsOnly sizes the column to the rows of this element's rows collection.
			// Without such a context it falls through to the plain auto-resize.
			if (ColumnAutoSizeMode.SiblingRowsOnly == mode && null != element.GetContext(typeof(RowsCollection)))
				column.PerformAutoResizeHelper(element.GetContext(typeof(RowsCollection), true) as RowsCollection, 0);
			else if (ColumnAutoSizeMode.AllRowsInBand == mode)
				column.PerformAutoResizeHelper(null, 0);
			else if (ColumnAutoSizeMode.None != mode)
				column.PerformAutoResize();
		}

       #endregion //OnDoubleClick

       #region OnMouseMove

		private void OnTimerTick( object sender, System.EventArgs e ) 
		{
			// The timer removes itself once the drag has ended or the header has lost its band,
			// layout or grid. A Tick that is already queued after cleanup then does no work.
			if (!this.dragging || this.Header == null || this.Header.Band == null || this.Header.Band.Layout == null || this.Header.Band.Layout.Grid == null )
			{
				if (this.dragScrollTimer != null)
				{
					// dispose of the timer
					//
					this.dragScrollTimer.Enabled = false;
					this.dragScrollTimer.Dispose();
					this.dragScrollTimer = null;
				}
				return;
			}

            UltraGridBase ultraGridBase = this.Header.Band.Layout.Grid;
            ISelectionManager seldMgr = ultraGridBase as ISelectionManager;
            
            if ( null != seldMgr )
            {
				int timerInterval = 0;

                // The pointer position is read again at each tick because the mouse may be held
                // still at the grid edge. Without the timer no mouse-move events arrive there, and
                // scrolling would stop.
                if (seldMgr.DoesDragNeedScrollHorizontal(ultraGridBase.ControlForGridDisplay.PointToClient(Control.MousePosition), ref timerInterval))
                    seldMgr.DoDragScrollHorizontal(timerInterval);

                // Vertical auto-scroll during a timer tick happens only in card view. This differs
                // from OnMouseMove, which also scrolls vertically when band is null; here the band
                // was already checked as non-null above.
                if (this.Header.Band.CardView &&
                    seldMgr.DoesDragNeedScrollVertical(ultraGridBase.ControlForGridDisplay.PointToClient(Control.MousePosition), ref timerInterval))
                    seldMgr.DoDragScrollVertical(timerInterval);

                // timerInterval stays 0 when neither direction needs scrolling. In that case the
                // existing interval is kept, because a timer interval must be positive.
                if (this.dragScrollTimer != null && timerInterval > 0)
                    this.dragScrollTimer.Interval = timerInterval;
            }
        }

		/// <summary>
		/// Child controls such as the column chooser or a card area host the header in a control
		/// other than the grid. Points are passed through screen coordinates so that the grid's
		/// drag logic receives them in its editor container's client space. When the header is
		/// hosted by the grid itself, the point is returned unchanged.
		/// </summary>
		private Point ToGridFromControlCoordinates( Point p )
		{
			// Convert from control containing the header to the grid control.
			//
			UltraGridBase ultraGrid2 = this.Band != null ? this.Band.Layout.Grid : null;
			Control containerControl = this.Control;

			if ( ultraGrid2 != containerControl && null != containerControl &&
				null != ultraGrid2 )
			{
				p = containerControl.PointToScreen( p );
				p = ultraGrid2.EditorContainerControl.PointToClient( p );
			}

			return p;
		}

        internal virtual bool IsColumnChooserHeader
        {
            get
            {
                return false;
            }
        }

        internal virtual bool IsMultiSelectColumnChooserHeader
        {
            get
            {
                return false;
            }
        }

        /// <summary>
		/// Processes the MouseMove to support sizing or dragging.
		/// </summary>
		/// <param name="e">MouseEventArgs for mouse move.</param>
        protected internal override void OnMouseMove(MouseEventArgs e)
        {
            Point p = new Point(e.X, e.Y);

            UltraGrid ultraGrid = null;
            UltraGridBand band = null;

            if (this.Header != null)
            {
                band = this.Header.Band;

                if (null != band && null != band.Layout)
                    ultraGrid = this.Header.Band.Layout.Grid as UltraGrid;
            }

			// The point is in client coordinates of this header element, which
			// is a child of some grid control. We need the point in the grid control.
			//
			p = this.ToGridFromControlCoordinates( p );

            // The dragging branch works on the grid-converted point p. The start-drag branch below
            // works on raw event coordinates.
            if (ultraGrid != null
                && (this.dragging))
            {
                ISelectionManager _ultraGrid = ultraGrid;

                if (_ultraGrid != null)
                {
                    // For continuous scrolling
                    bool needsScrolling = false;

					// 200 ms is the starting interval handed to the scroll-need checks. The checks
					// can lower or raise it by ref, depending on how far the pointer is past the
					// edge.
					int  timerInterval = 200; 

                    // Horizontal and vertical scrolling are exclusive by view type: non-card bands
                    // scroll horizontally, card-view bands scroll vertically. A null band allows
                    // both.
                    if (null == band || !band.CardView)
                    {
                        if (_ultraGrid.DoesDragNeedScrollHorizontal(p, ref timerInterval))
                        {
                            _ultraGrid.DoDragScrollHorizontal(timerInterval);
                            needsScrolling = true;
                        } 
                    }

                    if (null == band || band.CardView)
                    {
                        if (_ultraGrid.DoesDragNeedScrollVertical(p, ref timerInterval))
                        {
                            _ultraGrid.DoDragScrollVertical(timerInterval);
                            needsScrolling = true;
                        }
                    }

					if ( needsScrolling )
					{
						// this.dragScrollTimer member variable is the timer object that we use for continuous
						// scrolling (if the mouse is at the edge of the grid then we don't expect a mouse
						// event for the header and therefore the continuous scrolling wont happen)
						//
						if (this.dragScrollTimer == null)
						{
                            this.dragScrollTimer = Utilities.CreateTimer();

                            this.dragScrollTimer.Tick += new EventHandler(OnTimerTick);

							// The first timer interval is at least 500 ms, even if the checks
							// asked for a faster rate. For example, a requested 100 ms becomes 500
							// ms, so the column being dragged does not race away the moment the
							// edge is reached. Later moves use the requested rate directly.
							this.dragScrollTimer.Interval = Math.Max( 500, timerInterval );

							this.dragScrollTimer.Enabled  = true;
						}
						else
						{
							this.dragScrollTimer.Interval = timerInterval;
							this.dragScrollTimer.Enabled = true;
						}
					}
					else if ( this.dragScrollTimer != null )
					{
						// The timer is only disabled here, not disposed, so a return to the edge
						// during the same drag reuses it. It is disposed in EndDragHelper and
						// OnCaptureAborted.
						this.dragScrollTimer.Enabled = false;
					}
				}

				// A drag that is already running always returns here, so base.OnMouseMove never
				// sees the moves of a header drag.
				ultraGrid.DragMoveHelper(p, this.IsMultiSelectColumnChooserHeader);
				return;
			}

			if (this.startDragging)
			{
				// Both deltas use the raw element coordinates from the event, not the
				// grid-converted point p, because lastClickedPoint was stored in the same raw
				// coordinates in OnMouseDown.
				int dx = e.X - this.lastClickedPoint.X;
				int dy = e.Y - this.lastClickedPoint.Y;

				// If the displacement is more than 4 pixels in any direction
				if (Math.Sqrt(dx * dx + dy * dy) > 4)
				{
                    HeaderClickAction clickAction = band.HeaderClickActionResolved;

                    if (ultraGrid != null && this.Header.Draggable)
                    {
                        bool canStartDrag;

                        switch (clickAction)
                        {
                            case HeaderClickAction.SortMulti:
                            case HeaderClickAction.SortSingle:
                                canStartDrag = true;
                                break;
                            default:
                                // When the header click action does not sort, only a
                                // column-chooser header may be dragged. This matches OnMouseDown,
                                // which captures the mouse in that case only for column-chooser
                                // headers.
                                canStartDrag = this.IsColumnChooserHeader;
                                break;
                        }

                        if (canStartDrag)
                        {
                            this.sortClickPending = false;
                            bool startDrag = false;

                            if (this.Header is ColumnHeader)
                            {
                                // A multi-select column chooser starts its drag without changing
                                // the header selection; a regular header asks
                                // StartDragNoSelection, which can refuse.
                                if (this.IsMultiSelectColumnChooserHeader)
                                {
                                    startDrag = true;
                                }
                                else
                                {
                                    ColumnHeader columnHeader = (ColumnHeader)this.Header;
                                    startDrag = columnHeader.StartDragNoSelection();
                                }
                            }
                            else if (this.Header is GroupHeader)
                            {
                                GroupHeader groupHeader = (GroupHeader)this.Header;
                                startDrag = groupHeader.StartDragNoSelection();
                            }

                            if (startDrag)
                            {
                                // remember last header
                                ultraGrid.ActiveColScrollRegion.InternalSetLastPivotItem(this.Header);

                                // The first drag move passes false for multi-select, even for a
                                // multi-select chooser header. Later moves in the dragging branch
                                // pass the real value.
                                ultraGrid.DragMoveHelper(p, false);

                                this.startDragging    = false;
                                this.dragging = true; 

                                // refresh the display if we don't need to be redrawn
                                if (!this.IsDrawing)
                                    this.Invalidate();

                                return;
                            }
                        }
                    }
				}
			}

			base.OnMouseMove(e);
        }
        #endregion // OnMouseMove

		#region OnCaptureAborted

		/// <summary>
		/// Called if this element has captured the mouse and the capture has been aborted.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			if (this.dragScrollTimer != null)
			{
				this.dragScrollTimer.Stop();
				this.dragScrollTimer.Dispose();
				this.dragScrollTimer = null;
			}

			// The band is not null-checked here, unlike Header and Layout, so this path assumes
			// every header with a non-null Header has a band.
			UltraGrid ultraGrid = null;
			if ( this.Header != null && this.Header.Band.Layout != null )
				ultraGrid = this.Header.Band.Layout.Grid as UltraGrid;
			
			if ( null != ultraGrid && null != ultraGrid.ActiveColScrollRegion )
				ultraGrid.ActiveColScrollRegion.InternalSetLastPivotItem( null );

			this.startDragging = false;

			// If capture mouse has been lost then cancel the drag operation.
			//
			if ( this.dragging && null != ultraGrid )
			{
				// get the end drag
				this.dragging = false;
				this.sortClickPending = false;
				((ISelectionManager)ultraGrid).OnDragEnd( true );

				// refresh the display if we don't need to be redrawn
				if ( !this.IsDrawing )
					this.Invalidate( );
			}
			else
				base.OnCaptureAborted( );
		}

		#endregion // OnCaptureAborted

        #region OnMouseUp
        /// <summary>
		/// Processes the MouseUp action and processes sorting if performed on the header only.
		/// </summary>
		/// <param name="e">MouseEventArgs for mouse down.</param>
        protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
			bool handled;

			handled = this.EndDragHelper(false);

			if (!handled)
				return base.OnMouseUp(e);
            else
                return true;
        }
        #endregion // OnMouseUp

        #region EndDragHelper
        /// <summary>
        /// Returns true when a drag was ended or a sort was applied, so OnMouseUp skips the base
        /// handling. It returns false when nothing was pending.
        /// </summary>
        internal virtual bool EndDragHelper(bool cancelled)
        {
            // Cancel the scrolling timer if enabled
			if (this.dragScrollTimer != null)
			{
				this.dragScrollTimer.Stop();
				this.dragScrollTimer.Dispose();
				this.dragScrollTimer = null;
			}

            UltraGrid ultraGrid = null;
            if (this.Header != null && this.Header.Band.Layout != null)
                ultraGrid = this.Header.Band.Layout.Grid as UltraGrid;

            // The last pivot item is cleared on every end path, so a later drag or selection never
            // starts from this header by mistake.
            if (null != ultraGrid && null != ultraGrid.ActiveColScrollRegion)
                ultraGrid.ActiveColScrollRegion.InternalSetLastPivotItem(null);

            this.startDragging = false;

            // Tell the grid that we are no longer dragging.
			if (this.dragging && ultraGrid != null)
			{
                this.dragging = false;
                this.sortClickPending = false;
				((ISelectionManager)ultraGrid).OnDragEnd(cancelled);

				// refresh the display if we don't need to be redrawn
				if (!this.IsDrawing)
					this.Invalidate();

				return true;
			}

			// A sort is applied only when no drag happened between press and release. OnMouseMove
			// clears sortClickPending as soon as a drag is allowed to start.
			if (this.sortClickPending)
			{
				// reset the pending sort flag
				this.sortClickPending = false;

				ColumnHeader columnHeader = this.Header as ColumnHeader;

				if (columnHeader != null)
				{
					// Use column's ClickSortIndicator
					columnHeader.Column.ClickSortIndicator();

					this.Invalidate();

					return true;
				}
			}

			return false;
        }
        #endregion // EndDragHelper

		#region RequiresSeparator

		protected override bool RequiresSeparator 
		{
			get
			{
				return !(this.Header is BandHeader);
			}
		}
		#endregion RequiresSeparator

        #region ActiveThemeMouseTracking
        /// <summary>
		/// Returns true if the element wants to participate in  mouse-over highlighting for themes.
		/// </summary>
		protected override bool ActiveThemeMouseTracking 
		{
			get
			{
				// Don't want mouse over hilights for BandHeader
				return !(this.Header is BandHeader);
			}
		}
		#endregion ActiveThemeMouseTracking

    #region GetHeaderState

    /// <summary>
    /// Returns the state of the element for drawing purposes. Used for themed buttons.
    /// </summary>
    protected override UIElementButtonState HeaderState
    {
        get
        {
            HeaderBase headerBase = this.Header;

            if ( headerBase is BandHeader )
                return UIElementButtonState.Normal;

            // A selected or captured header is drawn pressed, except in the column chooser, where
            // selection is shown by the base state.
            if ( headerBase.Selected || this.HasCapture )
                if (this.IsColumnChooserHeader)
                    return base.HeaderState;
                else
                    return UIElementButtonState.MouseDownAndOver;

            return base.HeaderState;
        }
    }
    #endregion GetHeaderState
    
        #region SelectableItem

        /// <summary>
        /// Returns the selectable item associated with this element.
        /// </summary>
        public override Infragistics.Shared.ISelectableItem SelectableItem
        {
            get
            {
                HeaderBase headerBase = this.Header;
                UltraGridColumn column;

                if (headerBase != null)
                    column = headerBase.Column;
                else
                    column = null;

				UltraGridBand band;

                if (column != null)
                    band = column.Band;
                else
                    band = null;

                // Headers that share a layout area with the cells act on behalf of the row or cell
                // for selection. Row-select mode and drop-downs select the row; other modes select
                // the cell under this header's column.
                if ( band != null && band.UseRowLayoutResolved && !band.AreColumnHeadersInSeparateLayoutArea )
                {
                    UltraGridRow row = (UltraGridRow)this.GetContext(typeof(UltraGridRow), true);
                    
                    if (row != null)
                    {
                        if (CellClickAction.RowSelect == band.CellClickActionResolved ||                            
                            (band.Layout != null && band.Layout.Grid is UltraDropDownBase))
                        {
                            return row;
                        }
                        
                        return row.Cells[column];
                    }
                }

                return base.SelectableItem;
            }
        }
        #endregion //SelectableItem

        #region AdjustForFirstItem

        private void AdjustForFirstItem(ref Rectangle rect)
        {
            UltraGridColumn column = this.Header is ColumnHeader ? this.Header.Column : null;

            if (column != null && column.Band.AreColumnHeadersInSeparateLayoutArea && false == column.Band.CardView)
            {
                // The header rect is moved to start where the cell starts. For example, a cell
                // left at 30 and a header left at 10 move the rect 20 to the right and make it 20
                // pixels narrower.
                int lhsAdjustment = column.RowLayoutColumnInfo.CachedItemRectCell.Left - column.RowLayoutColumnInfo.CachedItemRectHeader.Left;
                rect.X += lhsAdjustment;
                rect.Width -= lhsAdjustment;
            }
        }
        #endregion //AdjustForFirstItem

        #region GetLayoutContainerSize

        private Size GetLayoutContainerSize()
        {
            UltraGridBand band = this.Band;
			UltraGridColumn column;

			// In group layout, the parent group's cell rect is the container. Columns with no
			// parent group fall through to the band headers size.
			if (null != band && RowLayoutStyle.GroupLayout == band.RowLayoutStyle 
				&& null != (column = this.GetContext(typeof(UltraGridColumn)) as UltraGridColumn))
			{
				// in group layout the group is the container
				//
				if (null != column.RowLayoutColumnInfo.ParentGroup)
				{
					Rectangle groupRect = column.RowLayoutColumnInfo.ParentGroup.RowLayoutGroupInfo.CachedItemRectCell;

					return groupRect.Size;
				}
			}

			BandHeadersUIElement bandHeaderElem;
			if (null != (bandHeaderElem = (BandHeadersUIElement)this.GetAncestor(typeof(BandHeadersUIElement))))
            {
                Rectangle r1 = bandHeaderElem.Rect;
                int sel = bandHeaderElem.Band.RowSelectorExtent;

				// The reported height of the band headers element includes
				// the band header caption area
				//
				int workingHeight = null != bandHeaderElem.Band ? bandHeaderElem.Band.Header.GetBandHeaderHeight() : 0;

				if (this.RowLayoutDesignerElement)
					workingHeight = 0;

				r1.Y = r1.Y + workingHeight;
				r1.Height = r1.Height - workingHeight;

                // Row selectors are not part of the layout area, so their width comes off the
                // left.
                r1.X = r1.X + sel;
                r1.Width = r1.Width - sel;

                // Fixed headers are indented from the left
                if (bandHeaderElem.usingFixedHeaders)
                {
                    ColScrollRegion csr = (ColScrollRegion)this.GetContext(typeof(ColScrollRegion), true);
                    
                    int originDelta;

                    if (csr != null && bandHeaderElem != null && bandHeaderElem.Band != null)
                        originDelta = bandHeaderElem.Band.GetFixedHeaders_OriginDelta(csr);
                    else
                        originDelta = 0;

                    // Fixed headers add the origin delta back to the left, which widens the
                    // container by the scrolled amount.
                    r1.X -= originDelta;
                    r1.Width += originDelta;
                }

                return r1.Size;
            }

            RowCellAreaUIElement rowCellAreaElem = (RowCellAreaUIElement)this.GetAncestor(typeof(RowCellAreaUIElement));

            if (null != rowCellAreaElem)
                return rowCellAreaElem.GetLayoutContainerSize();

            return Size.Empty;
        }
        #endregion //GetLayoutContainerSize

        #region Band
        private UltraGridBand Band
        {
            get
            {
                return this.Header.Band;
            }
        }
        #endregion //Band

        #region Grid
        private UltraGrid Grid
        {
            get
            {
                UltraGridBand band = this.Band;
                if (null == band || null == band.Layout)
                    return null;

                return band.Layout.Grid as UltraGrid;
            }
        }
        #endregion //Grid

        #region SpanResizeCursorVert
        private Cursor SpanResizeCursorVert
        {
            get
            {
                UltraGrid grid = this.Grid;
                if (null == grid)
                    return null;

                return grid.SpanResizeCursorVert;
            }
        }
        #endregion //SpanResizeCursorVert

        #region SpanResizeCursorHoriz
        private Cursor SpanResizeCursorHoriz
        {
            get
            {
                UltraGrid grid = this.Grid;
                if (null == grid)
                    return null;

                return grid.SpanResizeCursorHoriz;
            }
        }
        #endregion //SpanResizeCursorHoriz

        #region IsColumnHeader
        private bool IsColumnHeader
        {
            get
            {
                return this.Header is ColumnHeader;
            }
        }
        #endregion //IsColumnHeader

        #region SupportsSpanSizing
        private bool SupportsSpanSizing
        {
            get
            {
                // Span sizing applies only to column and group headers in row layout while Ctrl is
                // held.
                if (false == this.IsColumnHeader && false == this.IsGroupHeader)
                    return false;

                if (false == GridUtils.IsControlKeyDown)
                    return false;

                if (false == this.Band.UseRowLayoutResolved)
                    return false;

                return true;
            }
        }
        #endregion //SupportsSpanSizing

        #region SupportsLeftRightSpanSizingFromPoint
        internal bool SupportsLeftRightSpanSizingFromPoint(Point point)
        {
            if (!base.SupportsLeftRightAdjustmentsFromPoint(point))
                return false;

            if (this.IsColumnHeader)
            {
                // fall out of the switch if we're a column header
            }
            else if (this.IsGroupHeader)
            {
                // A group only changes its column span when its label sits beside it or is the
                // whole item. Its row span changes only when the label sits above or below.
                switch (this.Header.Group.RowLayoutGroupInfo.LabelPositionResolved)
                {
                    case LabelPosition.Left:
                    case LabelPosition.Right:
                    case LabelPosition.LabelOnly:
                        break;
                    default:
                        return false;
                }
            }
            else
            {
                return false;
            }

            if (null == this.Band)
                return false;

            Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing allowSpanSizing = this.Band.AllowRowLayoutLabelSpanSizingResolved;
            return
                Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.AllowAll == allowSpanSizing ||
                Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.AllowSpanXChange == allowSpanSizing;
        }
        #endregion //SupportsLeftRightSpanSizingFromPoint

        #region SupportsUpDownSpanSizingFromPoint
        internal bool SupportsUpDownSpanSizingFromPoint(Point point)
        {
            if (!base.SupportsUpDownAdjustmentsFromPoint(point))
                return false;

            if (this.IsColumnHeader)
            {
                // fall out of the switch if we're a column header
            }
            else if (this.IsGroupHeader)
            {
                switch (this.Header.Group.RowLayoutGroupInfo.LabelPositionResolved)
                {
                    case LabelPosition.Top:
                    case LabelPosition.Bottom:
                    case LabelPosition.LabelOnly:
                        break;
                    default:
                        return false;
                }
            }
            else
            {
                return false;
            }

            if (null == this.Band)
                return false;

            Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing allowSpanSizing = this.Band.AllowRowLayoutLabelSpanSizingResolved;
            return
                Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.AllowAll == allowSpanSizing ||
                Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.AllowSpanYChange == allowSpanSizing;
        }

        #endregion //SupportsUpDownSpanSizingFromPoint

        #region OnKeyToggled

        internal void OnKeyToggled()
        {
            // Outside row layout, the cursor is refreshed on every Ctrl toggle. Setting the cursor
            // to its own position makes Windows ask again for the cursor to show.
            if (null == this.Grid || null == this.Band || !this.Band.UseRowLayoutResolved)
            {
                GridUtils.SetCursorPosition(Cursor.Position);
                return;
            }

            if (!this.Grid.IsHandleCreated)
                return;

            // if the cursor being shown has changed from the one displayed then force a WM_SETCURSOR to go out
            Point point = this.Grid.EditorContainerControl.PointToClient(Control.MousePosition);

            // In row layout the cursor is refreshed only when the span cursor would change; the
            // grid's handle must exist.
            if (this.wasShowingSpanCursor == this.WillShowSpanCursor(point))
                return;

            GridUtils.SetCursorPosition(Cursor.Position);
        }
        #endregion //OnKeyToggled

        #region WillShowSpanCursor

        private bool WillShowSpanCursor(Point point)
        {
            if (GridUtils.IsControlKeyDown && this.SupportsSpanSizing)
            {
                if (SupportsLeftRightSpanSizingFromPoint(point) ||
                    SupportsUpDownSpanSizingFromPoint(point))
                    return true;
            }

            return false;
        }
        #endregion //WillShowSpanCursor

        #region CanStartAdjustment
        /// <summary>
        /// Determines if an adjustment can be started for this element
        /// </summary>
        /// <param name="e">MouseEventArgs that caused the element to want to adjust</param>
        protected override bool CanStartAdjustment(MouseEventArgs e)
        {
            Point point = new Point(e.X, e.Y);

            if (null != this.Grid && this.SupportsSpanSizing)
            {
                if (this.SupportsLeftRightSpanSizingFromPoint(point) ||
                    this.SupportsUpDownSpanSizingFromPoint(point))
                {
                    // we should only support span sizing for column header or group headers
                    if (false == this.IsColumnHeader && false == this.IsGroupHeader)
                        return false;

                    // up is always passed as true. Span sizing here is reached only with Ctrl
                    // down, and left is based on whether the point lies on a horizontal edge.
                    bool left = this.SupportsLeftRightAdjustmentsFromPoint(new Point(e.X, e.Y));
                    // the control key is known to be down here
                    bool up = true;
                    return this.Grid.StartRowLayoutSpanResizeDrag(this.Header.RowLayoutColumnInfoProvider, left, up);
                }
            }

            return base.CanStartAdjustment(e);
        }
        #endregion //CanStartAdjustment

        #region OnNewDeltaX

        /// <summary>
        /// Called when the horizontal adjustment delta changes.
        /// </summary>
        /// <param name="newDeltaX">The new horizontal delta</param>
        protected override void OnNewDeltaX(int newDeltaX)
        {
            // While a span drag strategy runs, delta changes only move its visual feedback. The
            // base adjustment bar is not drawn for column headers in that case.
            if (null != this.Grid && null != this.Grid.gridBagLayoutDragStrategy)
            {
                // we simply change the visual representation of the column
                Point mouseLoc = this.Grid.EditorContainerControl.PointToClient(Control.MousePosition);
                this.Grid.DragSpanMove(mouseLoc, this, this.Header, this.Header.Column);
                return;
            }

            base.OnNewDeltaX(newDeltaX);
        }
        #endregion //OnNewDeltaX

        #region OnNewDeltaY

        /// <summary>
        /// Called when the vertical adjustment delta changes.
        /// </summary>
        /// <param name="newDeltaY">The new vertical delta</param>
        protected override void OnNewDeltaY(int newDeltaY)
        {
            if (null != this.Grid && null != this.Grid.gridBagLayoutDragStrategy)
            {
                // we simply change the visual representation of the column
                Point mouseLoc = this.Grid.EditorContainerControl.PointToClient(Control.MousePosition);
                this.Grid.DragSpanMove(mouseLoc, this, this.Header, this.Header.Column);
                return;
            }

            base.OnNewDeltaY(newDeltaY);
        }
        #endregion //OnNewDeltaY

        #region DrawAdjustmentBarWhileSizing

        /// <summary>
        /// Returns true if the adjustment bar should be drawn while sizing.
        /// </summary>
        protected override bool DrawAdjustmentBarWhileSizing 
        {
            get
            {
                if (this.IsColumnHeader && null != this.Grid && null != this.Grid.gridBagLayoutDragStrategy)
                    return false;

                return base.DrawAdjustmentBarWhileSizing;
            }
        }
        #endregion //DrawAdjustmentBarWhileSizing

        #region OnElementAdjustmentAborted

        /// <summary>
        /// Called to notify the element that the adjustment was aborted (e.g. when escape is pressed or when the adjustment isn't committed e.g. user drops outside of the container). 
        /// </summary>
        public override void OnElementAdjustmentAborted()
        {
            if (null == this.Grid)
                return;

            // An aborted adjustment resets the drag strategy, so no span drag is left running.
            this.Grid.ResetGridBagLayoutDragStrategy();
        }
        #endregion //OnElementAdjustmentAborted

        #region HeaderStyle

        /// <summary>
        /// Returns the Header style to use.
        /// </summary>
        protected override HeaderStyle HeaderStyle
        {
            get
            {
                UltraGridBand band = this.Band;

                if (null != band)
                    return band.HeaderStyleResolved;

                return HeaderStyle.XPThemed;
            }
        }
        #endregion //HeaderStyle

        #region Offset

        /// <summary>
        /// Offsets the metrics of this element and its children by the specified amount.
        /// </summary>
        /// <param name="deltaX">Number of pixels to offset element's metrics in X axis.</param>
        /// <param name="deltaY">Number of pixels to offset element's metrics in Y axis.</param>
        /// <param name="recursive">When true the child elements will be offset as well.</param>
        public override void Offset(int deltaX, int deltaY, bool recursive)
        {
            if (!this.clipSelfRect.IsEmpty)
            {
                // The clip rect moves with the element; otherwise it would no longer cover the
                // header after a scroll offset.
                clipSelfRect.Offset(deltaX, deltaY);
            }

            base.Offset(deltaX, deltaY, recursive);
        }
        #endregion //Offset

		#region OnMouseEnterLeave
		private void OnMouseEnterLeave(bool enter)
		{
			// set the member
			this.isHotTracking = enter;

			// invalidate header cells that have hot tracking appearances
			HeaderBase header = this.Header;

			if (null == header || false == header.HasHotTrackingAppearances)
				return;

			CellHottrackInvalidationStyle invalidationStyle = header.Layout.CellHottrackInvalidationStyleResolved;

			// Children are dirtied only when hot-track invalidation is not set to Never. The
			// hot-tracking flag itself is updated in every case.
			bool needsInvalidateOnRowChange = CellHottrackInvalidationStyle.Never != invalidationStyle;

			if (needsInvalidateOnRowChange)
			{
				this.DirtyChildElements();
			}
		}

		internal bool InvalidateIfHotTracked()
		{
			bool isTracked = this.isHotTracking;
			// This repeats only the enter path for an element that is already hot, dirtying its
			// children again; a header that is not hot is left as is.
			if (isTracked)
				this.OnMouseEnterLeave(isTracked);

			return isTracked;
		}
		#endregion //OnMouseEnterLeave

		#region OnMouseEnter
		/// <summary>
		/// Handles the mouse entering an element.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			this.OnMouseEnterLeave(true);
			base.OnMouseEnter();
		}
		#endregion //OnMouseEnter

		#region OnMouseLeave
		/// <summary>
		/// Handles the mouse leaving an element.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			this.OnMouseEnterLeave(false);
			base.OnMouseLeave();
		}
		#endregion //OnMouseLeave

        #region UIRole
        /// <summary>
		/// Returns the image and background for the primary element. 
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
                StyleUtils.Role role = StyleUtils.GetHeaderRole(this.Header, false);

                return StyleUtils.GetRole(this.Band, role);
            }
        }
        #endregion //UIRole

        #region OnDispose
        /// <summary>
		/// Invoked by the Dispose method.
		/// </summary>
		protected override void OnDispose()
		{
			// end any pending drag operation
			this.EndDragHelper(true);

			base.OnDispose();
		}
        #endregion //OnDispose

        #region IsGroupHeader
        private bool IsGroupHeader
        {
            get { return this.Header is GroupHeader; }
        }
        #endregion //IsGroupHeader

        #region IsRightFixedHeader
        private bool IsRightFixedHeader
        {
            get
            {
                if (false == this.Header.FixOnRightResolved)
                    return false;

                ColScrollRegion csr = (ColScrollRegion)this.GetContext(typeof(ColScrollRegion), true);
                return this.Band.IsHeaderFixed(csr, this.Header);
            }
        }
        #endregion //IsRightFixedHeader

        #region SupportsLeftRightAdjustmentsFromLeftBorder

        /// <summary>
        /// Returns true if the element can made adjustments by dragging the left border
        /// </summary>
        protected override bool SupportsLeftRightAdjustmentsFromLeftBorder
        {
            get { return base.SupportsLeftRightAdjustmentsFromLeftBorder; }
        }
        #endregion //SupportsLeftRightAdjustmentsFromLeftBorder

		#region SupportsLeftRightAdjustmentsFromRightBorder

		/// <summary>
		/// Returns true if the element can made adjustments by dragging the right border
		/// </summary>
		protected override bool SupportsLeftRightAdjustmentsFromRightBorder
		{
			get { return base.SupportsLeftRightAdjustmentsFromRightBorder; }
		}
		#endregion //SupportsLeftRightAdjustmentsFromRightBorder

        #region WantsInputNotification

        /// <summary>
		/// Returns false when the point lies over a right-fixed header, otherwise defers to the base.
		/// </summary>
        /// <param name="inputType"></param>
        /// <param name="point"></param>
        /// <returns></returns>
		protected override bool WantsInputNotification(UIElementInputType inputType, System.Drawing.Point point)
		{
            // The right fixed header separator does not want inputs at all.
            //
            if (this.isRightFixedHeaderSeparator)
                return false;

            UltraGridBand band = this.Band;

            // Left and non-fixed headers pass input on when the point is right of the first
            // right-fixed header's origin. That header is drawn over them there and must get the
            // input.
            if (band.UseFixedHeaders && false == this.IsRightFixedHeader)
            {
                ColScrollRegion csr = (ColScrollRegion)this.GetContext(typeof(ColScrollRegion), true);

                // get the first right (where applicable) fixed header
                HeaderBase rfHeaderBase = band.GetFirstRightFixedHeader(csr);

                if (null != rfHeaderBase)
                {
                    int rfOrigin = rfHeaderBase.GetOnScreenOrigin(csr, false);

                    // if the mouse is over the right-fixed header then it shouldn't
                    // want input notification
                    if (rfOrigin < point.X)
                        return false;
                }
            }

            return base.WantsInputNotification(inputType, point);
        }

        #endregion //WantsInputNotification

        #region EnsureEditControlFocused

        /// <summary>
		/// Sets the input focus on the header's editor.
		/// </summary>
		/// <remarks>
		/// <p class="body">This is a workaround for keyboard input focus not going to the edit sub control after the edit operation is initiated by a mouse click.</p>
		/// </remarks>
		private void EnsureEditControlFocused( )
		{
			// We only want to enter the editing (edit sub-control) when the grid is focused.
			//
			HeaderBase header = this.Header;
			Infragistics.Win.UltraWinGrid.UltraGridLayout layout =
				null != header ? header.Layout : null;
			UltraGridBase gridBase =
				null != layout ? layout.Grid : null;
			UltraGrid ultraGrid = gridBase as UltraGrid;

			HeaderBase focusedHeader = null != ultraGrid ? ultraGrid.ActiveHeader : null;

			// Enter edit mode only if this header really should be in edit mode.
			//
			if ( null != focusedHeader && focusedHeader == header && header.IsInEditMode  && ultraGrid.Focused)
			{
				EmbeddableEditorBase editorResolved = header.EditorResolved;
				if ( null != editorResolved && editorResolved.CanFocus && editorResolved.IsInEditMode ) 
				{
					// Focus errors are ignored on purpose, because edit mode has already been
					// entered.
					try { editorResolved.Focus( ); } catch {}
				}
			}
		}

        #endregion //EnsureEditControlFocused

		#region FindEmbeddableUIElement

		internal EmbeddableUIElementBase FindEmbeddableUIElement( )
		{
			return this.FindEmbeddableUIElement( false );
		}

		internal EmbeddableUIElementBase FindEmbeddableUIElement( bool extract )
		{
            return CellUIElementBase.FindEmbeddableUIElement(this.childElementsCollection, extract);
		}

        internal static EmbeddableUIElementBase FindEmbeddableUIElement( UIElementsCollection childElementsCollection, bool extract )
        {
            if ( null != childElementsCollection )
            {
                int count = childElementsCollection.Count;

                for ( int i = 0; i < count; i++ )
                {
                    EmbeddableUIElementBase childUIElemBase = childElementsCollection[ i ] as EmbeddableUIElementBase;

                    if ( null != childUIElemBase )
                    {
                        if ( extract )
                        {
                            // Optimization. Check equality first.
                            if ( 1 == count )
                                childElementsCollection.Clear( );
                            else
                                childElementsCollection[ i ] = null;
                        }

                        return childUIElemBase;
                    }
                }
            }

            return null;
        }

		#endregion // FindEmbeddableUIElement

		#region OnEmbeddableElementMouseDown

		internal void OnEmbeddableElementMouseDown( object sender, EmbeddableMouseDownEventArgs e )
		{
            if (this.RowLayoutDesignerElement)
                return;

			HeaderBase headerBase = this.Header;

			if ( null == headerBase )
				return;

			// Only wanted on left mouse button.
			//
			if ( e.MouseArgs.Button == MouseButtons.Left )
			{
				// Only ignore if the ctrl or shift keys are down and
				// the mouse is over a link.
				//
				Keys controlKey = Control.ModifierKeys;

				// With Ctrl or Shift held, edit mode is not entered. A link passes the click
				// through unless the header is already editing.
				if ( ( controlKey & Keys.Control ) == Keys.Control ||
					( controlKey & Keys.Shift ) == Keys.Shift )
				{
					if ( EmbeddableClickEventArgs.EmbeddableElementType.Link == e.ElementType )
					{
						if ( null == headerBase || !headerBase.IsInEditMode )
							e.EatMessage = false;
					}

					return;
				}

				// If not already in edit mode, enter edit mode
				EmbeddableEditorBase editor = headerBase.EditorResolved;

				// A click edits the header only for links or when editing is set to double-click.
				// In that case the click itself is eaten, so the editor does not act on it.
				if ( ( EmbeddableClickEventArgs.EmbeddableElementType.Link == e.ElementType
					|| AllowHeaderEditing.OnDoubleClick == headerBase.AllowEditingResolved ) )
				{
					if ( headerBase.IsInEditMode )
					{
						e.EatMessage = true;
					}
					else 
					{
						if ( this.CanEnterEditMode )
						{
							headerBase.SetFocusAndActivate( true, true, false, this );

							// Focus the edit sub-control.
							// 
							this.EnsureEditControlFocused( );

							// Eat the message, since we Activate the editor control with 
							// click, we don't want to let the default message processing
							// continue coz the click message will be set to the custom
							// edit control, and it might interpret that message to be performing
							// some action (eg. clicking a button) that we don't want to happen.
							e.EatMessage = true;
						}
						else if ( EmbeddableClickEventArgs.EmbeddableElementType.Link == e.ElementType )
						{
							bool eatMessage = false;

							// A link that cannot enter edit mode activates the header if
							// activation is allowed. Otherwise the click passes to the parent.
							if ( Activation.Disabled != headerBase.ActivationResolvedInternal &&
								null != this.Grid )  
							{
								UltraGrid ultraGrid2 = headerBase.Layout != null ? headerBase.Layout.Grid as UltraGrid : null;
								if ( null != ultraGrid2 )
									ultraGrid2.ClearAllSelected( );

								headerBase.SetFocusAndActivate( true, false );

								if ( headerBase.IsActiveHeader )
									eatMessage = true;

								// Don't let the item behind the editor's header get the message.
								//
								e.NotifyParentElement = false;
							}
							else
							{
								// If it's a link then we need to tunnel the message to the parent if activation not allowed.
								e.NotifyParentElement = true;
							}

							e.EatMessage = eatMessage;
						}

						// Send an OnClick to the header as well so that it 
						// can be handled directly.
						//
						if ( e.EatMessage && !e.NotifyParentElement )
							this.OnClick();
					}
				}
			}
			else // if not left
			{
				UltraGridLayout layout = null != headerBase.Band ? headerBase.Band.Layout : null;
				HeaderBase activeHeader = layout.ActiveHeader;

				// A non-left click on the active header in edit mode keeps editing and focuses the
				// editor.
				if ( activeHeader == headerBase && headerBase.IsInEditMode )
				{
					// Don't handle the message since we don't want the editor to get the focus if
					// the user clicks on a non-editable area of the editor, such as on the combo
					// arrow button.
					//
					EnsureEditControlFocused( );
					e.EatMessage = true;
					return;
				}
				
				if ( null != activeHeader )
					activeHeader.ExitEditMode();

                if (null == activeHeader ||
                    false == activeHeader.IsInEditMode)
                    e.NotifyParentElement = true;
			}
		}

		#endregion // OnEmbeddableElementMouseDown

		#region OnEmbeddableElementDoubleClick

        internal void OnEmbeddableElementDoubleClick(GridHeaderEmbeddableEditorOwnerInfoBase gridHeaderEmbeddableEditorOwnerInfoBase, EmbeddableClickEventArgs e)
		{
            if (this.RowLayoutDesignerElement)
                return;

			HeaderBase headerBase = this.Header;

			if ( null == headerBase )
				return;

			EmbeddableEditorBase editor = headerBase.EditorResolved;

			if ( AllowHeaderEditing.OnDoubleClick == headerBase.AllowEditingResolved )
			{
				EmbeddableUIElementBase editorUIElement = 
					this.FindEmbeddableUIElement( false );

				// Header and editor edit states are brought in line before a new edit attempt.
				if ( headerBase.IsInEditMode &&
					! editorUIElement.IsInEditMode )
				{
					headerBase.Band.Layout.ExitEditModeHelper( false, true );
				}

				if ( ! headerBase.IsInEditMode && headerBase.CanEnterEditMode )
				{
					headerBase.SetFocusAndActivate( true, true, false, this );

					// Focus the edit control.
					//
					this.EnsureEditControlFocused( );
				}
			}
		}

		#endregion // OnEmbeddableElementDoubleClick

        #region EnterEditMode

        // Puts the header into edit mode from code.
        //
        internal void EnterEditMode( )
        {
            HeaderBase headerBase = this.Header;

            if ( ! headerBase.IsInEditMode )
            {
                if ( headerBase.CanEnterEditMode )
                {
                    headerBase.SetFocusAndActivate( true, true );

					// Focus the edit sub-control.
					// 
					this.EnsureEditControlFocused( );
                    
                    return;
				}

				// Calling this on a header that cannot edit throws; on a header already in edit
				// mode it does nothing.
				throw new InvalidOperationException( "LE_InvalidOperationException_HeaderCannotEnterEditMode" );
            }
        }

        #endregion // EnterEditMode

		#region CanEnterEditMode

		protected virtual bool CanEnterEditMode
		{
			get
			{
				return this.Header.CanEnterEditMode;
			}
		}

		#endregion // CanEnterEditMode

		#region ShouldUseEditor

		protected virtual bool ShouldUseEditor
		{
			get
			{
				return this.Header.ShouldUseEditor;
			}
		}

		#endregion // ShouldUseEditor

		#region DrawingClipSelfRect
		internal Rectangle DrawingClipSelfRect
		{
			get
			{
				return GridUtils.CalculateDrawingClipSelfRect(this, this.clipSelfRect);
			}
		}
		#endregion //DrawingClipSelfRect
	}
}
