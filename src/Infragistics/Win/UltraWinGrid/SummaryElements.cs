using System;
using System.Collections;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    #region SummaryFooterUIElement

    /// <summary>
    /// The UIElement that manages layout and drawing of the SummaryFooter in an UltraWinGrid.
    /// </summary>
    public class SummaryFooterUIElement : UIElement
    {
        internal bool usingFixedHeaders;
        private SummaryDisplayAreaContext summaryDisplayAreaContext;

        /// <summary>
        /// Creates the UIAutomation provider for this instance of the UIElement.
        /// </summary>
        protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
        {
            // The provider comes from the row stub that the row/column intersection element keeps
            // for this footer's summary row. Without that ancestor or stub, null is returned.
            var rowColRegionIntersectionUIElement = this.GetAncestor(typeof(RowColRegionIntersectionUIElement)) as RowColRegionIntersectionUIElement;
            if (rowColRegionIntersectionUIElement != null)
            {
                UltraGridSummaryRow summaryRow = this.GetSummaryRow();
                var rowStub = rowColRegionIntersectionUIElement.GetRowUiaProviderStub(summaryRow);
                if (rowStub != null)
                {
                    return rowStub.Provider;
                }
            }
            
            return null;
        }

        /// <summary>
        /// The UIAutomation provider for this UIElement.
        /// </summary>
        public override System.Windows.Automation.Provider.IRawElementProviderFragment UIAutomationProvider
        {
            get { return this.CreateUIAutomationProvider(); }
        }

        /// <summary>
        /// Indicates that this element is exposed as a UIAutomation element.
        /// </summary>
        public override bool IsUiaElement
        {
            get { return true; }
        }

        /// <summary>
        /// Initializes a new <b>SummaryFooterUIElement</b> that covers all summary display areas.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="rows">The <see cref="RowsCollection"/> that the <b>UIElement</b> represents.</param>
        public SummaryFooterUIElement(UIElement parent, RowsCollection rows)
            : this(parent, rows, SummaryDisplayAreas.Top | SummaryDisplayAreas.TopFixed | SummaryDisplayAreas.Bottom | SummaryDisplayAreas.BottomFixed)
        {
        }

        private System.Drawing.Rectangle clipSelfRect = System.Drawing.Rectangle.Empty;
        internal System.Drawing.Rectangle lastClipRect = System.Drawing.Rectangle.Empty;

        internal SummaryFooterUIElement(UIElement parent, RowsCollection rows, SummaryDisplayAreaContext summaryDisplayAreaContext)
            : base(parent)
        {
            this.Initialize(rows, summaryDisplayAreaContext);
        }

        /// <summary>
        /// Initializes a new <b>SummaryFooterUIElement</b>.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="rows">The <see cref="RowsCollection"/> that the <b>UIElement</b> represents.</param>
        /// <param name="summaryDisplayArea">The <see cref="SummaryDisplayAreas">SummaryDisplayArea</see> the <b>SummaryFooterUIElement</b> represents.</param>
        public SummaryFooterUIElement(UIElement parent, RowsCollection rows, SummaryDisplayAreas summaryDisplayArea)
            : this(parent, rows, new SummaryDisplayAreaContext(summaryDisplayArea))
        {
        }

        /// <summary>
        /// Group-by summaries are resolved from the group-by row context. Otherwise the first
        /// summary row among the top or bottom special rows is used, chosen by the display area.
        /// Returns null when nothing matches.
        /// </summary>
        internal UltraGridSummaryRow GetSummaryRow()
        {
            var summaryDisplayAreaContext = this.SummaryDisplayAreaContext;
            if (summaryDisplayAreaContext == null)
                return null;

            if (summaryDisplayAreaContext.IsGroupByRowSummaries)
            {
                return UltraGridSummaryRow.GetInGroupByRowSummaryContext(summaryDisplayAreaContext.GroupByRowContext);
            }
            else
            {
                var rows = this.Rows;

                if (rows == null)
                    return null;

                var specialRows = this.SummaryDisplayAreaContext.IsDisplayAreaTop ? rows.GetTopSpecialRows() : rows.GetBottomSpecialRows();

                foreach (var row in specialRows)
                {
                    if (row.IsSummaryRow)
                        return row as UltraGridSummaryRow;
                }
            }
            return null;
        }

        /// <summary>
        /// Initializes the element with the rows and the summary display area it represents.
        /// </summary>
        /// <param name="rows">The <see cref="RowsCollection"/> that the <b>UIElement</b> represents.</param>
        /// <param name="summaryDisplayArea">The <see cref="SummaryDisplayAreas">SummaryDisplayArea</see> the <b>SummaryFooterUIElement</b> represents.</param>
        public void Initialize(RowsCollection rows, SummaryDisplayAreas summaryDisplayArea)
        {
            this.Initialize(rows, new SummaryDisplayAreaContext(summaryDisplayArea));
        }

        /// <summary>
        /// Rows and context must both be non-null. The clip rect is reset because elements are
        /// reused across layouts.
        /// </summary>
        internal void Initialize(RowsCollection rows, SummaryDisplayAreaContext summaryDisplayAreaContext)
        {
            if (rows == null)
                throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_342"), SR.GetString("LE_ArgumentNullException_343"));
            this.PrimaryContext = rows;
            GridUtils.ValidateNull(summaryDisplayAreaContext);
            this.summaryDisplayAreaContext = summaryDisplayAreaContext;
            this.clipSelfRect = System.Drawing.Rectangle.Empty;
        }
        
        /// <summary>
        /// The <see cref="RowsCollection"/> this element represents.
        /// </summary>
        public RowsCollection Rows { get { return (RowsCollection)this.PrimaryContext; } }

        internal SummaryValuesCollection SummaryValues
        {
            get
            {
                var rows = this.Rows;
                return rows == null ? null : rows.SummaryValues;
            }
        }

        internal SummaryDisplayAreaContext SummaryDisplayAreaContext { get { return this.summaryDisplayAreaContext; } }

        /// <summary>
        /// Retrieves the specified context.
        /// </summary>
        /// <param name="type">Type of context</param>
        /// <param name="checkParentElementContexts">True to check parents</param>
        public override object GetContext(Type type, bool checkParentElementContexts)
        {
            if (typeof(SummaryValuesCollection) == type)
            {
                var rows = this.Rows;
                return rows == null ? null : rows.SummaryValues;
            }

            if (typeof(SummaryDisplayAreaContext) == type && this.SummaryDisplayAreaContext != null)
                return this.SummaryDisplayAreaContext;

            return base.GetContext(type, checkParentElementContexts);
        }

        // If we are looking for a specific object then don't continue further to the grand-parents
        // since it would be a waste.
        //
        /// <summary>
        /// Continues the apperance/border/context search.
        /// </summary>
        /// <param name="type">Type of context</param>
        /// <param name="contexts">Current contexts</param>
        protected override bool ContinueDescendantSearch(Type type, object[] contexts)
        {
            // Stops the search at rows, at cells, and at any other summary values collection or
            // primary context of this element's type that is not this element's own. This keeps
            // lookups for another footer's objects from walking down this subtree.
            if (null != contexts)
            {
                object primaryContext = this.PrimaryContext;
                Type primaryContextType = null != primaryContext ? primaryContext.GetType() : null;

                for (int i = 0; i < contexts.Length; i++)
                {
                    object context = contexts[i];

                    if (null != context)
                    {
                        if (context is UltraGridRow || context is UltraGridCell)
                            return false;

                        Type contextType = context.GetType();

                        if (typeof(SummaryValuesCollection) == contextType && context != this.SummaryValues)
                            return false;

                        if (primaryContextType == contextType && context != primaryContext)
                            return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Called to initialize the appearance
        /// </summary>
        /// <param name="appearance">App data</param>
        /// <param name="requestedProps">Props to init</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            var summaryValues = this.SummaryValues;

            if (summaryValues != null)
                summaryValues.ResolveSummaryFooterAppearance(this.SummaryDisplayAreaContext, ref appearance, ref requestedProps);
        }

        /// <summary>
        /// The border staye of the <b>UIElement</b>.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return this.Rows.Band.GetBorderStyleSummaryFooterResolved(this.SummaryDisplayAreaContext);
            }
        }

        // The band is always considered to be using fixed headers when laying out, so the children
        // are clipped whenever fixed headers are in use.
        protected override bool ClipChildren
        {
            get
            {
                if (this.usingFixedHeaders)
                    return true;

                return base.ClipChildren;
            }
        }

        /// <summary>
        /// Positions the element's children.
        /// </summary>
        protected override void PositionChildElements()
        {
            ColScrollRegion region = (ColScrollRegion)this.GetContext(typeof(ColScrollRegion), true);
            // Fixed-header use is recomputed on every layout, and ClipChildren reads it
            // afterwards.
            this.usingFixedHeaders = region != null && this.Rows != null && this.Rows.Band.UseFixedHeadersResolved(region);

            // get a the array list
            //
            UIElementsCollection invalidItems = this.childElementsCollection;

            // Temporarily set childElementsCollection to null so a new one doesn't get created
            // each time.
            //
            this.childElementsCollection = null;

            RowsCollection rows = this.Rows;
            // Each early return below leaves the footer with no children, because the collection
            // was already reset.
            if (rows == null)
                return;

            UltraGridBand band = rows.Band;
            if (!band.HasSummaries)
                return;

            SummaryValuesCollection summaryValues = rows.SummaryValues;
            if (summaryValues == null)
                return;

            SummarySettingsCollection summaries = band.Summaries;
            bool hasFixedSummaries = summaries.HasFixedSummaries(this.SummaryDisplayAreaContext);
            bool hasFreeFormSummaries = summaries.HasFreeFormSummaries(this.SummaryDisplayAreaContext);

            // get the rect of the whole area passed to us
            Rectangle clientRect = this.RectInsideBorders;

            // setup the caption area height
            //
            int captionHeight = summaryValues.GetCaptionAreaHeight(this.SummaryDisplayAreaContext);
            bool hasCaptions = captionHeight > 0;

            // Add the footer caption element
            //
            if (hasCaptions)
            {
                int captionElementHeight = captionHeight;

                // get a caption element from the cache
                //
                SummaryFooterCaptionUIElement captionElement;
                captionElement = (SummaryFooterCaptionUIElement)UIElement.ExtractExistingElement(invalidItems, typeof(SummaryFooterCaptionUIElement), true);

                if (captionElement == null)
                    captionElement = new SummaryFooterCaptionUIElement(this);

                // get a rectangle for the caption
                //
                Rectangle captionRect = clientRect;
                captionRect.Height = captionElementHeight;
                if (band.Layout.CanMergeAdjacentBorders(this.BorderStyle) &&
                    band.Layout.CanMergeAdjacentBorders(band.BorderStyleSummaryFooterCaptionResolved))
                {
                    // When both the footer border and the caption border can merge, the caption is
                    // pulled up and widened by one border thickness on each side so its border
                    // overlaps the footer's own border instead of drawing a second line. Example:
                    // with a thickness of 1 and a caption 20 high, the caption rect starts 1 pixel
                    // higher and is 2 pixels wider.
                    int borderThickness = band.Layout.GetBorderThickness(this.BorderStyle);
                    clientRect.Y -= borderThickness;
                    clientRect.Height += borderThickness;

                    // With no summary areas below, the caption also takes the merged bottom
                    // border, so its height grows by the same thickness to reach the footer's
                    // bottom edge.
                    if (false == hasFixedSummaries && false == hasFreeFormSummaries)
                        captionElementHeight += borderThickness;

                    captionRect.Y = clientRect.Y;
                    captionRect.Height = captionElementHeight;
                    captionRect.X -= borderThickness;
                    captionRect.Width += 2 * borderThickness;
                }

                // adjust our client rect by the space used by the caption
                //
                clientRect.Height = clientRect.Bottom - captionRect.Bottom;
                clientRect.Y = captionRect.Bottom;

                // set the caption elements rect and add it as an onscreen element
                //
                captionElement.Rect = captionRect;
                this.ChildElements.Add(captionElement);
            }

            // Determine the area taken up by borders
            if (band.Layout.CanMergeAdjacentBorders(this.BorderStyle, band.BorderStyleSummaryValueResolved))
            {
                int borderThickness = band.Layout.GetBorderThickness(band.BorderStyleSummaryValueResolved);
                clientRect.X -= borderThickness;
                clientRect.Width += 2 * borderThickness;

                if (false == hasCaptions)
                {
                    clientRect.Y -= borderThickness;
                    clientRect.Height += borderThickness;
                }
                clientRect.Height += borderThickness;
            }

            // When a caption exists, the value area moves up by one thickness so its top border
            // shares the caption's bottom border.
            if (hasCaptions && band.Layout.CanMergeAdjacentBorders(band.BorderStyleSummaryFooterCaptionResolved, band.BorderStyleSummaryValueResolved))
            {
                int borderThickness = band.Layout.GetBorderThickness(band.BorderStyleSummaryValueResolved);
                clientRect.Y -= borderThickness;
                clientRect.Height += borderThickness;
            }

            if (hasFixedSummaries)
            {
                // Add a fixed element
                //
                int fixedElementHeight = summaryValues.GetFixedFooterAreaHeight(this.SummaryDisplayAreaContext);

                // get a fixed footer element from the cache
                //
                FixedSummaryAreaUIElement fixedElement;
                fixedElement = (FixedSummaryAreaUIElement)UIElement.ExtractExistingElement(invalidItems, typeof(FixedSummaryAreaUIElement), true);
                if (fixedElement == null)
                    fixedElement = new FixedSummaryAreaUIElement(this);

                // Get a rect for the element
                //
                Rectangle fixedRect = clientRect;
                // The fixed area takes its computed height only when a free-form area follows it.
                // Otherwise it fills all remaining space so that no gap is left at the bottom.
                fixedRect.Height = hasFreeFormSummaries ? fixedElementHeight : clientRect.Height;

                // Adjust the rect of our elements
                //
                clientRect.Height = clientRect.Bottom - fixedRect.Bottom;
                clientRect.Y = fixedRect.Bottom;

                // set the fixed rows element
                //
                fixedElement.Rect = fixedRect;
                this.ChildElements.Add(fixedElement);
            }

            if (hasFreeFormSummaries)
            {
                // Add a freeform element
                //
                FreeFormSummaryAreaUIElement freeFormElement;

                freeFormElement = (FreeFormSummaryAreaUIElement)UIElement.ExtractExistingElement(invalidItems, typeof(FreeFormSummaryAreaUIElement), true);
                if (freeFormElement == null)
                    freeFormElement = new FreeFormSummaryAreaUIElement(this);

                // The free-form area overlaps the fixed area by one border thickness so that
                // adjacent value borders are drawn once.
                if (hasFixedSummaries && band.Layout.CanMergeAdjacentBorders(band.BorderStyleSummaryValueResolved))
                {
                    int borderThickness = band.Layout.GetBorderThickness(band.BorderStyleSummaryValueResolved);
                    clientRect.Y -= borderThickness;
                    clientRect.Height += borderThickness;
                }

                freeFormElement.Rect = clientRect;
                this.ChildElements.Add(freeFormElement);
            }

            // clear the remaining cached elements
            //
            if (invalidItems != null)
                invalidItems.Clear();

            invalidItems = null;
        }

        /// <summary>
        /// Draws the background of the summary footer.
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // Skip drawing back color for group-by row summaries.
            //
            if (!this.SummaryDisplayAreaContext.IsGroupByRowSummaries)
                base.DrawBackColor(ref drawParams);
        }

        /// <summary>
        /// Indicates whether this element should create and maintain the ClipRegion based on the ClipRect.
        /// </summary>
        /// <seealso cref="ClipRect">ClipRect</seealso>
        protected override bool ClipSelf
        {
            get
            {
                return false == this.clipSelfRect.IsEmpty;
            }
        }
		
        /// <summary>
        /// Returns the clipping region for this element.
        /// </summary>
        public override System.Drawing.Region Region
        {
            get
            {
                // if the clip self rect for the element is empty then return then
                // return the normal region
                //
                if (this.clipSelfRect.IsEmpty)
                    return base.Region;

                // otherwise, return a region based on the rect
                //
                return new System.Drawing.Region(this.clipSelfRect);
            }
        }

        /// <summary>
        /// When a self clip rect is set, the invalid rect is intersected with that rect after it is
        /// mapped into drawing coordinates. The mapping mirrors the rect for right-to-left, applies
        /// the offset, then applies zoom, matching how the element is actually drawn.
        /// </summary>
        protected override System.Drawing.Rectangle IntersectInvalidRect(System.Drawing.Rectangle invalidRect, int rightToLeftOffset, float zoomFactor)
        {
            if (this.clipSelfRect.IsEmpty)
                return base.IntersectInvalidRect(invalidRect, rightToLeftOffset, zoomFactor);

            // Adjust the clip self rect so it matches the element's actual clipping region
            // which would be the same as the drawing rect.
            //
            Rectangle tmp = this.clipSelfRect;
            if (this.RightToLeftResolved)
            {
                UIElementDrawParams.MirrorRect(this.rectValue, ref tmp, false);
            }
            tmp.Offset(rightToLeftOffset, 0);
            tmp = Utilities.GetRectangleForZoomFactor(tmp, zoomFactor, false);

            return Rectangle.Intersect(tmp, invalidRect);
        }

        internal void InternalSetClipSelfRegion(Rectangle clipSelfRect)
        {
            this.clipSelfRect = clipSelfRect;
        }

        /// <summary>
        /// Offset the <b>UIElement</b>'s position.
        /// </summary>
        /// <param name="deltaX">Amount to offset on x-axis</param>
        /// <param name="deltaY">Amount to offset on y-axis</param>
        /// <param name="recursive">True to offset child elements</param>
        public override void Offset(int deltaX, int deltaY, bool recursive)
        {
            // The clip rect moves with the element. Otherwise, after scrolling, clipping and hit
            // testing would use the old position.
            if (!this.clipSelfRect.IsEmpty)
                this.clipSelfRect.Offset(deltaX, deltaY);

            base.Offset(deltaX, deltaY, recursive);
        }

        /// <summary>
        /// Gets the value of the <see cref="Infragistics.Win.AppStyling.StyleUtils.Role"/> property that determines 
        /// which <see cref="RoleState"/> object will be used to resolve the element's appearance.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                return StyleUtils.GetRole(this.Rows.Band, StyleUtils.Role.SummaryFooter);
            }
        }

        internal Rectangle DrawingClipSelfRect
        {
            get { return GridUtils.CalculateDrawingClipSelfRect(this, this.clipSelfRect); }
        }

        /// <summary>
        /// Determines whether the UIElement contains the specified point.
        /// </summary>
        /// <param name="point"></param>
        /// <param name="ignoreClipping"></param>
        /// <returns></returns>
        /// <seealso cref="FixedSummaryAreaUIElement.Contains"/>
        public override bool Contains(Point point, bool ignoreClipping)
        {
            // A point outside the self clip rect, in drawing coordinates, is never a hit, even if
            // it lies inside the element's Rect.
            Rectangle clipRect = this.clipSelfRect;
            if (!clipRect.IsEmpty)
            {
                Rectangle drawingClipSelfRect = this.DrawingClipSelfRect;
                if (!drawingClipSelfRect.Contains((point)))
                    return false;
            }

            return base.Contains(point, ignoreClipping);
        }
    }
    #endregion // SummaryFooterUIElement

    #region SummaryValueUIElement

    /// <summary>
    /// The UIElement used to display an instance of a <see cref="Infragistics.Win.UltraWinGrid.SummaryValue"/>.
    /// </summary>
    /// <seealso cref="Infragistics.Win.UltraWinGrid.SummaryValue"/>
    /// <seealso cref="Infragistics.Win.UIElement"/>
    public class SummaryValueUIElement : UIElement
    {
        private SummaryValue summaryValue;

        /// <summary>
        /// Creates the UIAutomation provider for this instance of the UIElement.
        /// </summary>
        protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
        {
            // The value's provider is found through the footer's summary row stub, so it depends
            // on both the footer and the intersection element being ancestors.
            var summaryElement = this.GetAncestor(typeof(SummaryFooterUIElement)) as SummaryFooterUIElement;
            if (summaryElement == null) 
                return null;

            UltraGridSummaryRow summaryRow = summaryElement.GetSummaryRow();
            var rowColRegionIntersectionUIElement = this.GetAncestor(typeof(RowColRegionIntersectionUIElement)) as RowColRegionIntersectionUIElement;
            if (rowColRegionIntersectionUIElement != null)
            {
                var rowStub = (RowColRegionIntersectionUIElement.SummaryRowUiaProviderStub)rowColRegionIntersectionUIElement.GetRowUiaProviderStub(summaryRow);
                if (rowStub != null)
                {
                    var summaryValueStub = rowStub.GetSummaryValueUiaProviderStub(this.SummaryValue);
                    return summaryValueStub.Provider;
                }
            }

            return null;
        }

        /// <summary>
        /// The UIAutomation provider for this UIElement.
        /// </summary>
        public override System.Windows.Automation.Provider.IRawElementProviderFragment UIAutomationProvider
        {
            get { return this.CreateUIAutomationProvider(); }
        }

        /// <summary>
        /// Indicates that this element is exposed as a UIAutomation element.
        /// </summary>
        public override bool IsUiaElement
        {
            get { return true; }
        }

        private System.Drawing.Rectangle clipSelfRect = System.Drawing.Rectangle.Empty;

        internal SummaryValueUIElement(UIElement parent, SummaryValue summaryValue)
            : base(parent)
        {
            this.Initialize(summaryValue);
        }

        /// <summary>
        /// The clip rect is reset so a reused element does not keep the clipping from an earlier
        /// layout.
        /// </summary>
        internal void Initialize(SummaryValue summaryValue)
        {
            if (summaryValue == null)
                throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_345"), SR.GetString("LE_ArgumentNullException_346"));
            this.summaryValue = summaryValue;
            this.PrimaryContext = summaryValue;
            this.clipSelfRect = System.Drawing.Rectangle.Empty;
        }

        /// <summary>
        /// Returns the SummaryValue
        /// </summary>
        public SummaryValue SummaryValue
        {
            get { return this.summaryValue; }
        }

        private RowsCollection Rows
        {
            get { return (RowsCollection)this.GetContext(typeof(RowsCollection), true); }
        }

        internal SummaryDisplayAreaContext SummaryDisplayAreaContext
        {
            get { return (SummaryDisplayAreaContext)this.GetContext(typeof(SummaryDisplayAreaContext)); }
        }

        internal void InternalSetClipSelfRegion(System.Drawing.Rectangle clipSelfRect)
        {
            this.clipSelfRect = clipSelfRect;
        }

        internal System.Drawing.Rectangle ClipSelfRect { get { return this.clipSelfRect; } }

        /// <summary>
        /// Called to initialize the appearance
        /// </summary>
        /// <param name="appearance">App data</param>
        /// <param name="requestedProps">Props to init</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (this.SummaryValue != null)
                this.SummaryValue.ResolveAppearance(ref appearance, ref requestedProps, this.SummaryDisplayAreaContext);
        }

        /// <summary>
        /// The border staye of the <b>UIElement</b>.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return this.SummaryValue.BorderStyleResolved;
            }
        }

        /// <summary>
        /// Positions the element's children.
        /// </summary>
        protected override void PositionChildElements()
        {
            // get rid of the extra initital logic by extracting existing cell elements
            //
            SummaryValue summaryValue = this.SummaryValue;
            // Multi-line text is used only when the settings ask for more than one line. Word
            // wrapping stays off.
            bool multiLine = summaryValue.SummarySettings.Lines > 1;
            bool wordWrap = false;

            // see if we can reuse our text element
            //
            TextUIElement textElement = (TextUIElement)UIElement.ExtractExistingElement(this.ChildElements, typeof(TextUIElement), true);
            this.ChildElements.Clear();

            if (textElement == null)
                textElement = new TextUIElement(this, summaryValue.SummaryText);
            else
                textElement.Text = summaryValue.SummaryText;

            textElement.MultiLine = multiLine;
            textElement.WrapText = wordWrap;

            SummarySettings summarySettings = summaryValue.SummarySettings;
            UltraGridColumn summaryPositionColumn = summarySettings.SummaryPosition == SummaryPosition.UseSummaryPositionColumn ? summarySettings.SummaryPositionColumnResolved : null;

            if (null != summaryPositionColumn)
            {
                // Padding follows the band cell padding only when the summary is positioned under
                // a column, so the value lines up with the cell text.
                int cellPadding = summaryPositionColumn.Band.CellPaddingResolved;
                textElement.Padding = new Size(cellPadding, cellPadding);
                
            }

            textElement.Rect = this.RectInsideBorders;
            this.ChildElements.Add(textElement);

            ImageUIElement imageElement = null;
            Rectangle textRect = textElement.Rect;

            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign | AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image;
            if (summaryValue != null)
                summaryValue.ResolveAppearance(ref appearance, ref requestedProps);
            else
                this.InitAppearance(ref appearance, ref requestedProps);

            if (appearance.Image != null)
            {
                Image image = appearance.GetImage(((UltraGridBase)this.Control).ImageList);

                if (image != null)
                {
                    if (imageElement == null)
                        imageElement = new ImageUIElement(this, image);
                    else
                        imageElement.Image = image;

                    imageElement.Scaled = true;
                    Size imageSize = image.Size;

                    // An image taller than the text area minus 2 pixels is scaled down to that
                    // height, keeping its aspect ratio. Example: a 32x32 image in a 18-high text
                    // rect becomes 16x16. A text rect of 2 pixels or less leaves the size
                    // unchanged.
                    if (textRect.Height > 2 && imageSize.Height > textRect.Height - 2)
                    {
                        imageSize.Width = (int)(imageSize.Width * ((textRect.Height - 2) / (double)imageSize.Height));
                        imageSize.Height = textRect.Height - 2;
                    }

                    // Width is capped at the text width minus 2. This does not keep the aspect
                    // ratio.
                    if (textRect.Width > 2 && imageSize.Width > textRect.Width - 2)
                        imageSize.Width = textRect.Width - 2;

                    Rectangle imageRect = textRect;

                    imageRect.Width = imageSize.Width;
                    imageRect.Height = imageSize.Height;

                    DrawUtility.AdjustHAlign(appearance.ImageHAlign, ref imageRect, textRect);
                    DrawUtility.AdjustVAlign(appearance.ImageVAlign, ref imageRect, textRect);

                    // A 1-pixel gap is kept between the image and the top or bottom edge it is
                    // aligned to.
                    if (imageRect.Top == textRect.Top)
                        imageRect.Y += 1;
                    else if (imageRect.Bottom == textRect.Bottom)
                        imageRect.Y -= 1;

                    // Text gives up the image width plus 1 pixel. For right alignment the text
                    // shrinks from the right. For left and any other non-center value it also
                    // shifts right. A centered image overlaps the text.
                    switch (appearance.ImageHAlign)
                    {
                        case Infragistics.Win.HAlign.Center:
                            break;
                        case Infragistics.Win.HAlign.Right:
                            imageRect.X -= 1;
                            textRect.Width -= (imageRect.Width + 1);
                            break;
                        default:
                            imageRect.X += 1;
                            textRect.Width -= (imageRect.Width + 1);
                            textRect.X += (imageRect.Width + 1);
                            break;

                    }

                    imageElement.Rect = imageRect;
                    this.ChildElements.Add(imageElement);
                }
            }

            // The text rect is assigned again because the image may have narrowed it.
            textElement.Rect = textRect;

            // Resolve and then set the tooltip based on our resolved text
            GridUtils.SetupElementToolTip(this, summaryValue.ToolTipTextResolved, true);
        }

        /// <summary>
        /// Indicates whether this element should create and maintain the ClipRegion based on the ClipRect.
        /// </summary>
        /// <seealso cref="ClipRect">ClipRect</seealso>
        protected override bool ClipSelf
        {
            get
            {
                return false == this.clipSelfRect.IsEmpty;
            }
        }

        /// <summary>
        /// Returns the clipping region for this element.
        /// </summary>
        public override System.Drawing.Region Region
        {
            get
            {
                // if the clip self rect for the element is empty then return then
                // return the normal region
                //
                if (this.clipSelfRect.IsEmpty)
                    return base.Region;

                // otherwise, return a region based on the rect
                //
                return new System.Drawing.Region(this.clipSelfRect);
            }
        }
		
        /// <summary>
        /// Determines whether the UIElement contains the specified point.
        /// </summary>
        /// <param name="point"></param>
        /// <param name="ignoreClipping"></param>
        /// <returns></returns>
        public override bool Contains(Point point, bool ignoreClipping)
        {
            Rectangle clipRect = this.clipSelfRect;
            if (!clipRect.IsEmpty)
            {
                Rectangle drawingClipSelfRect = this.DrawingClipSelfRect;
                if (!drawingClipSelfRect.Contains((point)))
                    return false;
            }

            return base.Contains(point, ignoreClipping);
        }		

        /// <summary>
        /// Retrieves the specified context.
        /// </summary>
        /// <param name="type">Type of context</param>
        /// <param name="checkParentElementContexts">True to check parents</param>
        public override object GetContext(Type type, bool checkParentElementContexts)
        {
            // Settings are served from the value so that descendants resolve against this
            // summary's settings.
            if (typeof(SummarySettings) == type && this.SummaryValue != null)
                return this.SummaryValue.SummarySettings;

            return base.GetContext(type, checkParentElementContexts);
        }

        /// <summary>
        /// Offset the <b>UIElement</b>'s position.
        /// </summary>
        /// <param name="deltaX">Amount to offset on x-axis</param>
        /// <param name="deltaY">Amount to offset on y-axis</param>
        /// <param name="recursive">True to offset child elements</param>
        public override void Offset(int deltaX, int deltaY, bool recursive)
        {
            if (!this.clipSelfRect.IsEmpty)
                this.clipSelfRect.Offset(deltaX, deltaY);

            base.Offset(deltaX, deltaY, recursive);
        }

        /// <summary>
        /// Gets the value of the <see cref="Infragistics.Win.AppStyling.StyleUtils.Role"/> property that determines 
        /// which <see cref="RoleState"/> object will be used to resolve the element's appearance.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                return StyleUtils.GetRole(this.Rows.Band, StyleUtils.Role.SummaryValue);
            }
        }

        internal Rectangle DrawingClipSelfRect
        {
            get { return GridUtils.CalculateDrawingClipSelfRect(this, this.clipSelfRect); }
        }
    }
    #endregion // SummaryValueUIElement
}
