using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// A specialized row selector uielement for filter rows. This adds a button to clear the
    /// filters of the parent band when shown and when enabled on RowSelectorHasClearButton.
    /// </summary>
    public class FilterRowSelectorUIElement : RowSelectorUIElementBase
    {
        internal FilterRowSelectorUIElement(UIElement parent) : base(parent) { }

        /// <summary>
        /// The row being culled to
        /// </summary>
        public UltraGridFilterRow FilterRow
        {
            get
            {
                return (UltraGridFilterRow)this.Row;
            }
        }
        /// <summary>
        /// Returns the BorderStyle for the row selector, BorderStyle of none is returned
        /// if the FilterRow.RowSelectorHasClearButton is true, otherwise the BorderStyleFilterRowSelectorResolved
        /// is returned
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                UltraGridFilterRow filterRow = this.FilterRow;
                // With a clear button shown the button draws its own edge, so the selector draws
                // no border.
                if ( filterRow.RowSelectorHasClearButton )
                    return UIElementBorderStyle.None;
                return filterRow.BandInternal.BorderStyleFilterRowSelectorResolved;
            }
        }

        /// <summary>
        /// Get the header style used when drawing the background of the row selector
        /// </summary>
        protected override Infragistics.Win.HeaderStyle HeaderStyle
        {
            get
            {
                // The standard header style is forced under the clear button so the background
                // does not clash with the button.
                if (this.FilterRow.RowSelectorHasClearButton)
                    return Infragistics.Win.HeaderStyle.Standard;

                return base.HeaderStyle;
            }
        }
        /// <summary>
        /// Position child elements
        /// </summary>
        protected override void PositionChildElements()
        {
            UltraGridFilterRow row = this.FilterRow;
            // Existing children are extracted before the collection is cleared so the clear button
            // is reused rather than rebuilt on every layout pass.
            FilterClearButtonUIElement clearButtonElement = ExtractExistingElement(this.childElementsCollection, typeof(FilterClearButtonUIElement), true) as FilterClearButtonUIElement;

            if (this.childElementsCollection != null)
                this.childElementsCollection.Clear();

            Rectangle rect = this.RectInsideBorders;

            if (row.RowSelectorHasClearButton)
            {
                if (clearButtonElement == null)
                    clearButtonElement = new FilterClearButtonUIElement(this);

                clearButtonElement.Rect = rect;
                this.ChildElements.Add(clearButtonElement);
            }

            // Update the indicator rect
            this.rowIndicatorIconRect = rect;
        }
    }

    /// <summary>
    /// UI element for filter cell areas
    /// </summary>
    public class FilterRowCellAreaUIElement : RowCellAreaUIElementBase
    {
        internal FilterRowCellAreaUIElement(UIElement parent) : base(parent) { }
        /// <summary>
        /// Creates a uielement for the specified column.
        /// </summary>
        /// <param name="oldElems">UIElementsCollection of existing elements for this column position. this collection can be examined to see if an existing element can be reused for another column position.</param>
        /// <returns>A new filter cell ui element</returns>
        protected override CellUIElementBase CreateCellUIElement(UIElementsCollection oldElems)
        {
            FilterCellUIElement cellElement = ExtractExistingElement(oldElems, typeof(FilterCellUIElement), true) as FilterCellUIElement;

            if (cellElement == null)
                return new FilterCellUIElement(this);
            else
                return cellElement;
        }
    }

    /// <summary>
    /// UI Element for a filter cell
    /// </summary>
    public class FilterCellUIElement : CellUIElementBase
    {
        internal FilterCellUIElement(UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Constructor - used only by scriptable object creation
        /// </summary>
        /// <param name="parent">Parent UIElement</param>
        /// <param name="column">Column for the UIElement</param>
        /// <remarks>
        /// <p class="body">This constructor is used only by scriptable object creation.  When the element is added to UltraGrid UI element hierarchy, developers should not call this constructor.</p>
        /// </remarks>
        public FilterCellUIElement(UIElement parent, UltraGridColumn column)
            : base(parent, column)
        {
        }

        /// <summary>
        /// helper
        /// </summary>
        /// <param name="column"></param>
        /// <param name="rowParam"></param>
        /// <param name="rsr"></param>
        /// <param name="csr"></param>
        internal override void PositionChildElementsHelper(UltraGridColumn column, UltraGridRow rowParam, RowScrollRegion rsr, ColScrollRegion csr)
        {
            UltraGridFilterRow filterRow = rowParam as UltraGridFilterRow;
            // Only filter rows get operator and clear elements; any other row leaves the cell
            // empty.
            if (filterRow == null)
            {
                this.ChildElements.Clear();
                return;
            }

            // Existing editor, operator, clear button and prompt elements are taken out before the
            // clear so they can be reused below.
            EmbeddableUIElementBase currentEditorElement = this.FindEmbeddableUIElement(true);
            FilterOperatorUIElement filterOperatorElement = ExtractExistingElement(this.childElementsCollection, typeof(FilterOperatorUIElement), true) as FilterOperatorUIElement;
            FilterClearButtonUIElement filterClearButtonElement = ExtractExistingElement(this.childElementsCollection, typeof(FilterClearButtonUIElement), true) as FilterClearButtonUIElement;
            RowPromptUIElement rowPromptElem = ExtractExistingElement(this.childElementsCollection, typeof(RowPromptUIElement), true) as RowPromptUIElement;

            this.ChildElements.Clear();



            FilterOperatorLocation filterOperatorLoc = column.FilterOperatorLocationResolved;
            Rectangle rectInsideBorders = this.RectInsideBorders;
            UltraGridCell cell = filterRow.GetCellIfAllocated(column);

            currentEditorElement = this.GetEmbeddableEditorElementHelper(
                column,
                filterRow,
                rsr,
                csr,
                cell,
                currentEditorElement);

            // With no editor element, edit elements count as included, so the clear button may
            // still show.
            bool includeEditElements = currentEditorElement == null || currentEditorElement.IncludeEditElements;

            UltraGridLayout layout = this.Column.Layout;
            Control ctlContainer = this.Control;

            Rectangle rectFilterOperator = Rectangle.Empty;
            // Above the operand, the operator takes a strip of ideal height across the top and the
            // operand area moves down by that height.
            if (FilterOperatorLocation.AboveOperand == filterOperatorLoc)
            {
                int height = filterRow.GetIdealOpearatorCellHeight(column);
                rectFilterOperator = rectInsideBorders;
                rectFilterOperator.Height = height;
                rectInsideBorders.Y += height;
                rectInsideBorders.Height -= height;
            }
            else if (FilterOperatorLocation.WithOperand == filterOperatorLoc)
            {
                // Without a layout, the vertical scroll bar width serves as the button width.
                int width = (null == layout)
                    ? Infragistics.Win.ScaledSystemInformation.GetVerticalScrollBarWidth(ctlContainer)
                    : layout.GetIdealOperatorButtonSize().Width;

                rectFilterOperator = rectInsideBorders;
                // Beside the operand, the operator takes the left part, capped at the cell width;
                // e.g. cell 100, button 18 gives operator 0..18 and operand 18..100.
                rectFilterOperator.Width = Math.Min(rectInsideBorders.Width, width);
                rectInsideBorders.Width -= rectFilterOperator.Width;
                rectInsideBorders.X = rectFilterOperator.Right;
            }

            // A zero-size operator rect, as when the location is neither case or the width is
            // zero, adds no operator element.
            if (rectFilterOperator.Width > 0 && rectFilterOperator.Height > 0)
            {
                if (filterOperatorElement == null)
                    filterOperatorElement = new FilterOperatorUIElement(this);

                filterOperatorElement.Rect = rectFilterOperator;
                this.ChildElements.Add(filterOperatorElement);
            }

            if (includeEditElements && column.FilterClearButtonVisibleResolved)
            {
                Rectangle rectFilterClearButton = rectInsideBorders;
                int width = (null == layout)
                    ? Infragistics.Win.ScaledSystemInformation.GetVerticalScrollBarWidth(ctlContainer)
                    : layout.GetIdealClearButtonSize().Width;
                // The clear button is capped at the space left, so the operand width never goes
                // negative.
                rectFilterClearButton.Width = Math.Min(rectInsideBorders.Width, width);
                rectInsideBorders.Width -= rectFilterClearButton.Width;

                // Above the operand the clear button sits on the left and the operand moves right
                // of it; beside the operand it sits at the right edge after the operand is
                // narrowed.
                if (FilterOperatorLocation.AboveOperand == filterOperatorLoc)
                    rectInsideBorders.X = rectFilterClearButton.Right;
                else
                    rectFilterClearButton.X = rectInsideBorders.Right;

                if (rectFilterClearButton.Width > 0 && rectFilterClearButton.Height > 0)
                {
                    if (filterClearButtonElement == null)
                        filterClearButtonElement = new FilterClearButtonUIElement(this);

                    filterClearButtonElement.Rect = rectFilterClearButton;
                    this.ChildElements.Add(filterClearButtonElement);
                }
            }

            // The editor is added after the operator and clear button and gets whatever space
            // remains.
            if (null != currentEditorElement)
            {
                currentEditorElement.Rect = rectInsideBorders;
                this.ChildElements.Add(currentEditorElement);
            }

            // The row prompt is added last, reusing the element extracted above when present.
            RowPromptUIElement.AddRowPromptElementHelper(filterRow, this, null, rowPromptElem);
        }
    }

    /// <summary>
    /// UIElement for the filter operator operand
    /// </summary>
    public class FilterOperatorUIElement : UIElement
    {
        internal const int DEFAULT_FILTER_OPERATOR_BUTTON_SIZE = 18;

        private bool displayingButton;

        /// <summary>
        /// Constructs a new FilterOperatorUIElement
        /// </summary>
        /// <param name="parent">Parent UIElement</param>
        public FilterOperatorUIElement(UIElement parent) : base(parent) { }

        /// <summary>
        /// Child classes override this method if they wish to specify the appearance
        /// for this particular UIElement. <see cref="UIElement.InitAppearance">UIElement.InitAppearance</see> method simply calls this virtual function.
        /// </summary>
        /// <param name="appData">The appearance data.</param>
        /// <param name="flags">The property flags</param>
        protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            this.Column.ResolveFilterOperatorAppearance(ref appData, ref flags);
        }
        /// <summary>
        /// Gets the <see cref="UltraGridFilterRow"/> this element is displayed in
        /// </summary>
        public UltraGridFilterRow FilterRow
        {
            get { return (UltraGridFilterRow)this.GetContext(typeof(UltraGridFilterRow), true); }
        }
        /// <summary>
        /// Gets the column associated with the operator being displayed
        /// </summary>
        public UltraGridColumn Column
        {
            get { return (UltraGridColumn)this.GetContext(typeof(UltraGridColumn), true); }
        }

        /// <summary>
        /// Gets the sides of the element relative to the element's BorderStyle with which borders are drawn.
        /// </summary>
        /// <value>The border sides to be used by the element when drawing borders.</value>
        /// <remarks>
        /// <p class="body">This is a bitcombination of Border3DSide enums that indicate which sides are to have borders drawn on them.</p>
        /// <seealso cref="UIElement.BorderStyle"/>
        /// <seealso cref="UIElement.BorderSides"/>
        /// </remarks>
        public override Border3DSide BorderSides
        {
            get
            {
                // When the operator sits above the operand, only its bottom border separates it
                // from the operand.
                if (FilterOperatorLocation.WithOperand != this.Column.FilterOperatorLocationResolved)
                    return Border3DSide.Bottom;

                // if were drawing the filter button then don't draw the operator element's right border
                if (this.displayingButton)
                    return 0;

                return Border3DSide.Right;
            }
        }
		/// <summary>
        /// Returns the BorderStyle for this UIElement. 
        /// </summary>
        /// <value>A UIElementBorderStyle which represents the border style of the UIElement.</value>
        /// <remarks><p class="note"><b>Note:</b> UltraGridHeaders are a special case with their BorderStyle, recalculating every time the Header redraws. 
        /// The rules for how a Header determines its own border style are documented there.</p></remarks>
        /// <seealso cref="UIElement.BorderStyle"/>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return this.Column.Band.BorderStyleFilterOperatorResolved;
            }
        }

        /// <summary>
        /// Sets the position of the element's child elements.
        /// </summary>
        /// <remarks>
        /// <p class="body">Since scrollable regions are virtualized, the virtualized versions of all the region's child elements are
        /// constructed then positioned. The UIElement's PositionChildElements method is called when the element is constructed or when the element's parent is resized.</p>
        /// <p class="body">When developing a derived element, this method should be overridden by derived classes to set the bounding rects of their child elements, if they have any. The implementation should not call the base
        /// class's method.</p>
        /// </remarks>
        protected override void PositionChildElements()
        {
            UltraGridColumn column = this.Column;
            EmbeddableEditorBase editor = column.FilterOperatorEditor;
            EmbeddableUIElementBase currentEditorElement = CellUIElementBase.FindEmbeddableUIElement(this.childElementsCollection, true);

            this.ChildElements.Clear();

            // The nearest filter cell ancestor decides whether edit elements are shown; with none
            // the button is displayed.
            FilterCellUIElement cellElem = (FilterCellUIElement)this.Parent.GetAncestor(typeof(FilterCellUIElement));
            EmbeddableUIElementBase cellEditorElem = cellElem == null
                ? null
                : cellElem.FindEmbeddableUIElement(false);

            // The operator shows its drop-down button only when the cell editor has no element or
            // includes edit elements, mirroring the clear button rule.
            this.displayingButton = (cellEditorElem == null) || cellEditorElem.IncludeEditElements;

            currentEditorElement = editor.GetEmbeddableElement(
                                                            this,
                                                            column.FilterOperatorEditorOwnerInfo,
                                                            this,
                                                            displayingButton,
                                                            true,
                                                            false, false,
                                                            currentEditorElement);

            // The operator editor fills the whole area inside the borders.
            currentEditorElement.Rect = this.RectInsideBorders;
            this.ChildElements.Add(currentEditorElement);
        }

        /// <summary>
        /// Returns an object containing the element's role-related information or null. [Read Only]
        /// </summary>
        /// <value>An instance of Infragistics.Win.AppStyling.UIRole or null.</value>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get { return StyleUtils.GetRole(this.FilterRow.BandInternal, StyleUtils.Role.FilterOperator); }
        }
    }

    /// <summary>
    /// UIElement for the filter clear button
    /// </summary>
    public class FilterClearButtonUIElement : ImageAndTextButtonUIElement
    {
        internal const int DEFAULT_FILTER_CLEAR_BUTTON_SIZE = 18;
        /// <summary>
        /// Constructs a new FilterClearButtonUIElement
        /// </summary>
        /// <param name="parent">Parent UIElement</param>
        public FilterClearButtonUIElement(UIElement parent) : base(parent) { this.ElementClick += new UIElementEventHandler(this.ButtonClicked); }
        /// <summary>
        /// Initializes the appearance associated with the UIElement. The default implementation here gets the
        /// appearance from the Header associated with the UIElement.
        /// </summary>
        /// <param name="appData">Appearance Data Structure</param>
        /// <param name="flags">Property Flags</param>
        protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            this.FilterRow.BandInternal.ResolveFilterClearButtonAppearance(ref appData, ref flags);
            base.InitAppearance(ref appData, ref flags);
        }

        /// <summary>
        /// Gets the <see cref="UltraGridFilterRow"/> associated with this element
        /// </summary>
        public UltraGridFilterRow FilterRow
        {
            get { return (UltraGridFilterRow)this.GetContext(typeof(UltraGridFilterRow), true); }
        }
        /// <summary>
        /// Gets the column associated with this element
        /// </summary>
        public UltraGridColumn Column
        {
            get { return (UltraGridColumn)this.GetContext(typeof(UltraGridColumn), true); }
        }

        /// <summary>
        /// Sets the position of the element's child elements.
        /// </summary>
        /// <remarks>
        /// <p class="body">Since scrollable regions are virtualized, the virtualized versions of all the region's child elements are
        /// constructed then positioned. The UIElement's PositionChildElements method is called when the element is constructed or when the element's parent is resized.</p>
        /// <p class="body">When developing a derived element, this method should be overridden by derived classes to set the bounding rects of their child elements, if they have any. The implementation should not call the base
        /// class's method.</p>
        /// </remarks>
        protected override void PositionChildElements()
        {
            // Make sure the button has the proper image for resolution and dpi
            UltraGridBand band = this.FilterRow.Band;

			// Text placement is turned off and the button style resolved before the base lays out
			// its image and text.
			this.UseTextPlacement = false;
			this.Style = band.GetButtonStyleResolved( StyleUtils.Role.FilterClearButton, StyleUtils.CachedProperty.ButtonStyleFilterClearButton );

            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.Image;
            this.InitAppearance(ref appData, ref flags);

            this.Image = appData.GetImage(band.Layout.Grid.ImageList);
            // At zoom 1 the image is always scaled; at other zooms only when it does not fit.
            this.ScaleImage = band.Layout.Grid.ZoomFactor == 1f ? ScaleImage.Always : ScaleImage.OnlyWhenNeeded;

            base.PositionChildElements();

            // With no column context the button sits in the row selector and clears the band's
            // filters, so the row selector tool tip is used.
            string toolTip = this.Column == null
                ? Shared.SR.GetString("FilterClearButtonToolTip_RowSelector")
                : Shared.SR.GetString("FilterClearButtonToolTip_FilterCell", this.Column.Header.Caption);

            this.ToolTipItem = GridUtils.CreateToolTipItem(toolTip, this.ToolTipItem);
        }

        /// <summary>
        /// The click handler is subscribed in the constructor and removed in OnDispose so the
        /// element holds no handler after disposal.
        /// </summary>
        private void ButtonClicked(object sender, UIElementEventArgs e)
        {
            if (this.FilterRow != null)
                this.FilterRow.OnFilterClearButtonClicked(this.Column);
        }

        protected override void OnDispose()
        {
            this.ElementClick -= new Infragistics.Win.UIElementEventHandler(this.ButtonClicked);
        }
        
        /// <summary>
        /// Returns an object containing the element's role-related information or null. [Read Only]
        /// </summary>
        /// <value>An instance of Infragistics.Win.AppStyling.UIRole or null.</value>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get { return StyleUtils.GetRole(this.FilterRow.BandInternal, StyleUtils.Role.FilterClearButton); }
        }
    }

    /// <summary>
    /// Used to draw a divider to the right of the last 
    /// visible fixed column that will remain visible
    /// at all times regardless of horizontal scrolling
    /// </summary>
    public class FixedCellSeparatorUIElement : UIElement
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        public FixedCellSeparatorUIElement(UIElement parent) : base(parent) { }

        internal void Initialize(UltraGridBand band)
        {
            this.PrimaryContext = band;
        }

        /// <summary>
        /// Child classes override this method if they wish to specify the appearance
        /// for this particular UIElement. <see cref="UIElement.InitAppearance">UIElement.InitAppearance</see> method simply calls this virtual function.
        /// </summary>
        /// <param name="appearance">The appearance data.</param>
        /// <param name="requestedProps">The property flags</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Back color is resolved here and its flag cleared so no later resolver overrides it.
            if ((requestedProps & AppearancePropFlags.BackColor) != 0)
            {
                UltraGridBand band = (UltraGridBand)this.GetContext(typeof(UltraGridBand), true);
                requestedProps = requestedProps & (~AppearancePropFlags.BackColor);

                // let this resolve to a default color (gray) if the band is null
                appearance.BackColor = band == null
                    ? Color.Gray
                    : band.FixedCellSeparatorColorResolved;
            }
        }

        /// <summary>
        /// Returns the BorderStyle for this UIElement. 
        /// </summary>
        /// <value>A UIElementBorderStyle which represents the border style of the UIElement.</value>
        /// <remarks><p class="note"><b>Note:</b> UltraGridHeaders are a special case with their BorderStyle, recalculating every time the Header redraws. 
        /// The rules for how a Header determines its own border style are documented there.</p></remarks>
        /// <seealso cref="UIElement.BorderStyle"/>
        public override UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.None; }
        }
    }

    /// <summary>
    /// UIElement for a fixed header indicator button. This indicator allows user to manually set/unset fixed headers.
    /// </summary>
    public class FixedHeaderIndicatorUIElement : FixedIndicatorUIElementBase
    {
        /// <summary>
        /// Child classes override this method if they wish to specify the appearance
        /// for this particular UIElement. <see cref="UIElement.InitAppearance">UIElement.InitAppearance</see> method simply calls this virtual function.
        /// </summary>
        /// <param name="appData">The appearance data.</param>
        /// <param name="flags">The property flags</param>
        protected override void InitAppearance(
                                               ref AppearanceData appData,
                                               ref AppearancePropFlags flags)
        {
            HeaderUIElement element = (HeaderUIElement)this.GetAncestor(typeof(HeaderUIElement));

            if (element != null)
            {
                const AppearancePropFlags requestedMask = AppearancePropFlags.ForeColor | AppearancePropFlags.ForeColorDisabled;

                AppearancePropFlags requestedFlags = flags & requestedMask;
                AppearancePropFlags origRequestedFlags = requestedFlags;

                // Let the header element init this appearance (uses same color as header caption)
                element.InternalInitAppearance(ref appData, ref requestedFlags);

                // since we are modifying the flags variable, we need
                // to restore it afterwards. Otherwise this will cause
                // problems for downlevel resolvers that expect
                // certain flags to be set
                flags = flags ^ (origRequestedFlags ^ requestedFlags);
            }

            base.InitAppearance(ref appData, ref flags);
        }
        /// <summary>
        /// Constructs a new FixedHeaderIndicatorUIElement
        /// </summary>
        /// <param name="parent">Parent UIElement</param>
        public FixedHeaderIndicatorUIElement(UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Gets the header associated with this element
        /// </summary>
        public HeaderBase Header
        {
            get { return (HeaderBase)this.GetContext(typeof(HeaderBase), true); }
        }

        /// <summary>
        /// called when the button is clicked
        /// </summary>
        protected override bool ButtonClick()
        {
            // A disabled indicator reports the click as unhandled.
            if (!this.Enabled)
                return false;

            HeaderBase header = this.Header;
            ColScrollRegion csr = (ColScrollRegion)this.GetContext(typeof(ColScrollRegion));

            if (null != header && null != csr)
            {
                // If edit mode cannot be left, the click counts as handled but the header is not
                // toggled.
                if (false == header.Layout.ExitEditModeHelper(true, true))
                    return true;

                header.OnFixedHeaderIndicatorClicked(csr);
            }

            return true;
        }

        internal override Image GetButtonImage(out bool setTransparencyKey, out UltraGridLayout layout)
        {
            HeaderBase header = this.Header;
            layout = header == null ? null : header.Band.Layout;

            RowColRegionIntersectionUIElement csrElement = (RowColRegionIntersectionUIElement)this.Parent.GetAncestor(typeof(RowColRegionIntersectionUIElement));

            Image image = null;
            setTransparencyKey = false;

            if (layout != null && csrElement != null)
            {
                // Fixed state depends on the column scroll region, so the same header can show a
                // different image in each region.
                if (header.Band.IsHeaderFixed(csrElement.ColScrollRegion, header))
                {
                    image = layout.FixedHeaderOnImage;
                    // The transparency key is used only for the default image, i.e. when no custom
                    // image is serialized.
                    setTransparencyKey = !layout.ShouldSerializeFixedHeaderOnImage();
                }
                else
                {
                    image = layout.FixedHeaderOffImage;
                    setTransparencyKey = !layout.ShouldSerializeFixedHeaderOffImage();
                }
            }

            return image;
        }

        /// <summary>
        /// becomes true if the indicator is for fixing a column on the left, false if the indicator is for fixing a column on the right
        /// </summary>
        protected override bool IsFixed
        {
            get
            {
                HeaderBase header = this.Header;
                UltraGridLayout layout = header == null ? null : header.Band.Layout;

                RowColRegionIntersectionUIElement csrElement = (RowColRegionIntersectionUIElement)this.Parent.GetAncestor(typeof(RowColRegionIntersectionUIElement));

                // Without a layout or region element the header counts as not fixed.
                return layout != null && csrElement != null && header.Band.IsHeaderFixed(csrElement.ColScrollRegion, header);
            }
        }
    }

    /// <summary>
    /// The base class for indicator elements used to manually fix columns at a 
    /// specific scrolling position (left or right in the viewport).
    /// </summary>
    public abstract class FixedIndicatorUIElementBase : ButtonUIElementBase
    {
        internal abstract Image GetButtonImage(out bool setTransparencyKey, out UltraGridLayout layout);

        /// <summary>
        /// becomes true if the indicator is for fixing the row on the top, false if the indicator is for fixing the row at the bottom
        /// </summary>
        protected abstract bool IsFixed { get; }

        /// <summary>
        /// Constructs a new FixedIndicatorUIElementBase
        /// </summary>
        /// <param name="parent">Parent UIElement</param>
        public FixedIndicatorUIElementBase(UIElement parent) : base(parent) { }

        /// <summary>
        /// Returns the ButtonStyle describing the type of button. [Read Only]
        /// </summary>
        /// <value>Infragistics.Win.ButtonStyle enumeration value.</value>
        /// <remarks> <p class="body">Returns a Infragistics.Win.ButtonStyle
        /// enumeration value describing the type of button.</p></remarks>
        public override UIElementButtonStyle ButtonStyle
        {
            // The indicator draws as a borderless soft button; theme, back color, image background
            // and focus painting are all suppressed so only the image or glyph shows.
            get { return UIElementButtonStyle.PopupSoftBorderless; }
        }

        /// <summary>
        /// Child classes override this method only if they wish to draw their
        /// backcolor using the UI element Theme.
        /// </summary>
        /// <param name="drawParams">ref UIElementDrawParams</param>
        /// <returns>A bool which specifies whether the theme was drawn</returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            return false;
        }

        /// <summary>
        /// Child classes override this method in order to perform custom UI element backcolor painting.
        /// </summary>
        /// <param name="drawParams">ref UIElementDrawParams</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
        }

        /// <summary>
        /// Draws the imaget background if any
        /// </summary>
        /// <param name="drawParams">UIElementDrawParams</param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
        }

        /// <summary>
        /// Child classes override this method in order to perform custom UI element focus drawing.
        /// </summary>
        /// <param name="drawParams">ref UIElementDrawParams</param>
        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
        }

        /// <summary>
        /// Child classes override this method in order to perform custom UI element foreground drawing.
        /// </summary>
        /// <param name="drawParams">ref UIElementDrawParams</param>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            bool setTransparencyKey;
            UltraGridLayout layout;
            Image image = this.GetButtonImage(out setTransparencyKey, out layout);

            // No layout means no header or row context, so nothing is drawn.
            if (layout == null)
                return;

            int borderThickness = layout.GetBorderThickness(UIElementBorderStyle.RaisedSoft);

            // Without an image the indicator glyph is drawn in the fore color, enabled or
            // disabled, to match the state.
            if (image == null)
            {
                Rectangle rect = GridDrawUtilities.GetImageRectForElement(ref drawParams, layout, true);
                Color color = drawParams.AppearanceData.GetForeColor(drawParams.Element.Enabled);
                GridDrawUtilities.DrawFixedHeaderIndicator(ref drawParams, this.IsFixed, rect, color);
                return;
            }

            Rectangle dst = this.Rect;

            // Without DPI awareness the image keeps a fixed 11 pixel width
            if (InfragisticsDpiAwareness.DpiUnaware == DpiUtilities.DpiAwarenessResolved)
                dst.Width = 11;
            else
                dst.Width = layout.FixedHeaderIndicatorWidth;

            // The image is centered horizontally inside the borders, then shrunk by the border
            // thickness on every side.
            DrawUtility.AdjustHAlign(HAlign.Center, ref dst, this.RectInsideBorders);

            dst.Inflate(-borderThickness, -borderThickness);

            // The key and remap run only for the built-in image; a serialized custom image is
            // drawn as is.
            if (setTransparencyKey)
            {
                ImageAttributes attr = new ImageAttributes();
                AppearanceData appData = drawParams.AppearanceData;
                Color foreColor = appData.ForeColor;

                // A pure white fore color would match the white transparency key set below and
                // vanish, so it is nudged to an off-white that still reads as white.
                if (255 == foreColor.R && 255 == foreColor.G && 255 == foreColor.B)
                {
                    appData.ForeColor = Color.FromArgb(foreColor.A, 254, 255, 255);
                }

                ColorMap[] cmap = new ColorMap[] {
                                                    new ColorMap(),
                                                    new ColorMap()
                                                 };

                // Black pixels of the built-in image take the fore color and the dark gray pixels
                // take a shade of it, so the glyph follows the header or row selector text color.
                cmap[0].OldColor = Color.FromArgb(0, 0, 0);
                cmap[0].NewColor = appData.ForeColor;
                cmap[1].OldColor = Color.FromArgb(0x40, 0x40, 0x40);
                cmap[1].NewColor = UltraGridLayout.GetColorShade(appData.ForeColor, 64);

                attr.SetRemapTable(cmap);
                // White is both ends of the key range, so only exact white becomes transparent.
                attr.SetColorKey(Color.FromArgb(0xff, 0xff, 0xff), Color.FromArgb(0xff, 0xff, 0xff));

                drawParams.DrawImage(image, dst, true, attr, true);

                // ImageAttributes holds a GDI+ handle and is released right after the one draw
                // call.
                if (attr != null)
                    attr.Dispose();
                attr = null;
            }
            else
            {
                drawParams.DrawImage(image, dst, true, null, true);
            }
        }

        /// <summary>
        /// Returns an object containing the element's role-related information or null. [Read Only]
        /// </summary>
        /// <value>An instance of Infragistics.Win.AppStyling.UIRole or null.</value>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get { return null; }
        
        }
    }

    /// <summary>
    /// UIElement for a fixed row indicator button. This indicator allows user to manually set/unset fixed rows.
    /// </summary>
    public class FixedRowIndicatorUIElement : FixedIndicatorUIElementBase
    {
        /// <summary>
        /// Child classes override this method if they wish to specify the appearance
        /// for this particular UIElement. <see cref="UIElement.InitAppearance">UIElement.InitAppearance</see> method simply calls this virtual function.
        /// </summary>
        /// <param name="appData">The appearance data.</param>
        /// <param name="flags">The property flags</param>
        protected override void InitAppearance(
                                               ref AppearanceData appData,
                                               ref AppearancePropFlags flags)
        {
            RowSelectorUIElementBase element = (RowSelectorUIElementBase)this.GetAncestor(typeof(RowSelectorUIElementBase));

            if (element != null)
            {
                const AppearancePropFlags requestedMask = AppearancePropFlags.ForeColor | AppearancePropFlags.ForeColorDisabled;

                AppearancePropFlags requestedFlags = flags & requestedMask;
                AppearancePropFlags origRequestedFlags = requestedFlags;

                // Let the row selector element init this appearance
                element.InternalInitAppearance(ref appData, ref requestedFlags);

                // since we are modifying the flags variable, we need
                // to restore it afterwards. Otherwise this will cause
                // problems for downlevel resolvers that expect
                // certain flags to be set
                flags = flags ^ (origRequestedFlags ^ requestedFlags);
            }

            base.InitAppearance(ref appData, ref flags);
        }

        /// <summary>
        /// Constructs a new FixedRowIndicatorUIElement
        /// </summary>
        /// <param name="parent">Parent UIElement</param>
        public FixedRowIndicatorUIElement(UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Gets the row associated with this element
        /// </summary>
        public UltraGridRow Row
        {
            get 
            { 
                // The row is taken from the parent element's context, not this element's.
                return (UltraGridRow) this.parentElement.GetContext(typeof(UltraGridRow), true);
            }
        }

        internal override Image GetButtonImage(out bool setTransparencyKey, out UltraGridLayout layout)
        {
            UltraGridRow row = this.Row;
            layout = row == null ? null : row.Layout;

            Image image = null;
            setTransparencyKey = false;

            if (layout != null)
            {
                // The image follows the row's fixed state; the transparency key is set only for
                // the default images.
                if (row.Fixed)
                {
                    image = layout.FixedRowOnImage;
                    setTransparencyKey = !layout.ShouldSerializeFixedRowOnImage();
                }
                else
                {
                    image = layout.FixedRowOffImage;
                    setTransparencyKey = !layout.ShouldSerializeFixedRowOffImage();
                }
            }

            return image;
        }

        /// <summary>
        /// called when the button is clicked
        /// </summary>
        protected override bool ButtonClick()
        {
            if (!this.Enabled)
                return false;

            UltraGridRow row = this.Row;

            if (null != row && null != row.Layout)
            {
                // If edit mode cannot be left, the click counts as handled but the row stays as it
                // was.
                if (false == row.Layout.ExitEditModeHelper(true, true))
                    return true;

                row.OnFixedRowIndicatorClicked();
            }

            return true;
        }

        /// <summary>
        /// becomes true if the indicator is for fixing the row on the top, false if the indicator is for fixing the row at the bottom
        /// </summary>
        protected override bool IsFixed
        {
            get
            {
                UltraGridRow row = this.Row;

                return row.Fixed;
            }
        }
    }
}
