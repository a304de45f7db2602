/*
 * Builds the UI elements that draw and drive parts of the UltraColorPalette control: grid palette
 * rows, the primary and secondary color preview area with its swap button, the selection overlay
 * around a color well, the custom color grid with its add button and help text, and the options
 * button. Elements ask the owning palette to resolve their appearance and report clicks back
 * through its Resolve… and …Clicked methods. GridPaletteUIElementBase holds the selected well as a
 * (column, row) point, where X of -1 marks a single-button row. Changing the selection dirties
 * child elements so the next layout pass moves the overlay.
 */
namespace Infragistics.Win.UltraColorPalette.UIElements
{
    using System;
    using System.Drawing;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinTabControl;
    using System.Drawing.Text;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.UltraImageEditor;

    /// <summary>
    /// GridPaletteRowSingleButtonUIElement
    /// </summary>
    public class GridPaletteRowSingleButtonUIElement : ButtonWithTextUIElementBase
    {
        #region Private Vars

        /// <summary>
        /// Starts empty. The UIRole getter replaces it with a cache for this element's role on
        /// first use, so the role lookup happens once per element.
        /// </summary>
        UIRoleCache roleCache = new UIRoleCache();
        
        /// <summary>
        /// Row this button stands for. It supplies the button text, the well color and the row
        /// index used in the well's coordinates.
        /// </summary>
        private GridPaletteRow row;

        /// <summary>
        /// Created on first access through ColorWellUIElement and then kept, so every layout pass
        /// reuses one well element.
        /// </summary>
        private ColorWellUIElement colorWellUIElement;

        #endregion Private Vars

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the GridPaletteRowSingleButtonUIElement class.
        /// </summary>
        public GridPaletteRowSingleButtonUIElement(UIElement parent, GridPaletteRow row)
            : base(parent)
        {
            this.row = row;
            // Text is taken from the row only here, at construction, and no member of this class
            // refreshes it later.
            this.Text = row.SingleRowButtonText;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Returns the owning UltraColorPalette control.
        /// </summary>
        public UltraColorPalette ColorPalette
        {
            // Null when the element is not hosted in an UltraColorPalette. InitAppearance checks
            // for that case; OnClick and the layout code use the value directly.
            get { return this.Control as UltraColorPalette; }
        }

        internal ColorWellUIElement ColorWellUIElement
        {
            get
            {
                if (this.colorWellUIElement == null)
                {
                    // X of -1 marks a well that stands for a whole single-button row rather than a
                    // grid column, and RaiseKeyDown in GridPaletteUIElementBase uses this to
                    // detect such rows. Y is the row index, so the fourth row gives (-1, 3).
                    this.colorWellUIElement = new ColorWellUIElement(this, this.row.SingleRowButtonColor, new Point(-1, this.row.Index));
                }
                return this.colorWellUIElement;
            }
        }

        /// <summary>
        /// Always borderless. The hot and pressed looks come from the appearance the palette
        /// resolves for the current ButtonState.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get { return UIElementButtonStyle.Borderless; }
        }

        #endregion Properties
        
        #region Methods

        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraColorPalette ultraColorPalette = this.ColorPalette;
            if (ultraColorPalette != null)
            {
                // The palette fills the appearance for the current ButtonState first. The base
                // call then fills only the properties that are still requested.
                ultraColorPalette.ResolveGridPaletteRowSingleButtonAppearance(ref appearance, ref requestedProps, this.ButtonState);
            }

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance

        #region OnClick

        /// <summary>
        /// A click anywhere on the row button acts as a click on its embedded well. The grid
        /// selection moves to the well, the grid takes palette focus, and then the palette is told
        /// which well was clicked.
        /// </summary>
        protected internal override void OnClick()
        {
            UltraColorPalette ultraColorPalette = this.ColorPalette;
            ColorWellUIElement colorWellUIElement = this.ColorWellUIElement;
            GridPaletteUIElementBase gridPaletteUIElementBase = this.Parent as GridPaletteUIElementBase;
            if (gridPaletteUIElementBase != null)
            {
                // SelectColorWell does nothing when the well's coordinates already equal the
                // grid's selected point, so repeated clicks do not dirty the grid again. The
                // palette notification below still runs on every click.
                gridPaletteUIElementBase.SelectColorWell(colorWellUIElement);
                gridPaletteUIElementBase.SetFocus();
            }

            // Runs on every click, even when the parent is not a grid palette.
            ultraColorPalette.ColorWellElementClicked(colorWellUIElement);
        }

        #endregion OnClick

        #region OnMouse[Event]

        /// <summary>
        /// Repainting on enter and leave lets the appearance resolved from ButtonState switch
        /// between its hot and normal looks.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
           this.Invalidate();
            base.OnMouseEnter();
        }

        protected internal override void OnMouseLeave()
        {
            this.Invalidate();
            base.OnMouseLeave();
        }

        #endregion OnMouse[Event]

        #region PositionChildElements

        /// <summary>
        /// Places the well as a square SingleRowButtonColorWellExtent pixels on a side, inset 4
        /// pixels from the top-left of the inner rectangle. TextRect reserves the same strip, so
        /// the text starts after the well.
        /// </summary>
        protected override void PositionChildElements()
        {
            base.PositionChildElements();
            UltraColorPalette ultraColorPalette = this.ColorPalette;
            GridPaletteMetrics gridPaletteMetrics = ultraColorPalette.Metrics.GridPaletteMetrics;

            Rectangle drawRect = this.RectInsideBorders;

            // Re-initialized on every layout pass, so the well follows any change to the row's
            // SingleRowButtonColor or Index since the previous pass.
            this.ColorWellUIElement.Initialize(this.row.SingleRowButtonColor, new Point(-1, this.row.Index));
            this.ColorWellUIElement.Rect = new Rectangle(drawRect.X + 4, drawRect.Y + 4, gridPaletteMetrics.SingleRowButtonColorWellExtent, gridPaletteMetrics.SingleRowButtonColorWellExtent);

            this.ChildElements.Add(this.ColorWellUIElement);
        }

        #endregion PositionChildElements

        #region TextRect

        /// <summary>
        /// The text area starts after a 4-pixel gap, the well, and another 4-pixel gap. Example:
        /// with a 16-pixel well extent and an inner rectangle at X 10 with width 120, the text
        /// rectangle is at X 34 with width 96.
        /// </summary>
        public override Rectangle TextRect
        {
            get
            {
                UltraColorPalette ultraColorPalette = this.ColorPalette;
                GridPaletteMetrics gridPaletteMetrics = ultraColorPalette.Metrics.GridPaletteMetrics;
                Rectangle drawRect = this.RectInsideBorders;
                drawRect.X += 4;
                drawRect.Width -= 4;

                drawRect.X += gridPaletteMetrics.SingleRowButtonColorWellExtent;
                drawRect.Width -= gridPaletteMetrics.SingleRowButtonColorWellExtent;

                drawRect.X += 4;
                drawRect.Width -= 4;

                return drawRect;
            }
        }

        #endregion TextRect

        #region UIRole

        /// <summary>
        /// The role name is fixed for this class and is resolved once into roleCache. The other
        /// elements in this file use the same lazy pattern with their own names.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                if (this.roleCache.IsEmpty)
                    this.roleCache = new UIRoleCache(this, "GridPaletteRowSingleButton");

                return this.roleCache.Role;
            }
        }

        #endregion UIRole

        #endregion Methods
    }

    /// <summary>
    /// GridPaletteRowSeparatorUIElement
    /// </summary>
    public class GridPaletteRowSeparatorUIElement : UIElement
    {
        #region Private Vars

        UIRoleCache roleCache = new UIRoleCache();
        
        private GridPaletteRow row;

        #endregion Private Vars

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the GridPaletteRowSeparatorUIElement class.
        /// </summary>
        public GridPaletteRowSeparatorUIElement(UIElement parent, GridPaletteRow row)
            : base(parent)
        {
            this.row = row;
        }

        #endregion Constructor

        #region Methods

        #region DrawBackColor

        /// <summary>
        /// Left empty, so the separator paints no background. Only the line drawn in DrawForeground
        /// is visible.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
        }

        #endregion DrawBackColor

        #region DrawForeground

        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            // The line uses the resolved ForeColor, which InitAppearance gets from the palette's
            // separator appearance.
            Pen pen = drawParams.GetPen(DrawCache.PenType.Solid, drawParams.AppearanceData.ForeColor);

            Rectangle drawRect = this.DrawingRectInsideBorders;
            // Draws a one-pixel horizontal line along the top of the inner area. It starts one
            // pixel in from the left and ends two pixels before the element's right edge. Example:
            // a Rect from X 0 to 100 with no borders draws from X 1 to X 98.
            Point p1 = new Point(drawRect.X + 1, drawRect.Top);
            Point p2 = new Point(this.Rect.Right - 2, drawRect.Top);
            drawParams.Graphics.DrawLine(pen, p1, p2);
        }

        #endregion DrawForeground

        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraColorPalette ultraColorPalette = this.Control as UltraColorPalette;
            if (ultraColorPalette != null)
            {
                ultraColorPalette.ResolveGridPaletteRowSeparatorAppearance(ref appearance, ref requestedProps);
            }

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance

        #region UIRole

        public override UIRole UIRole
        {
            get
            {
                if (this.roleCache.IsEmpty)
                    this.roleCache = new UIRoleCache(this, "GridPaletteRowSeparator");

                return this.roleCache.Role;
            }
        }

        #endregion UIRole

        #endregion Methods
    }

    /// <summary>
    /// GridPaletteRowLabelUIElement
    /// </summary>
    public class GridPaletteRowLabelUIElement : TextUIElementBase
    {
        #region Private Vars

        UIRoleCache roleCache = new UIRoleCache();
        
        GridPaletteRow row;

        /// <summary>
        /// Fixed padding of 2 pixels on each axis, returned by Padding. It cannot be changed
        /// because that setter throws.
        /// </summary>
        readonly Size padding = new Size(2, 2);

        #endregion Private Vars

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the GridPaletteRowLabelUIElement class.
        /// </summary>
        public GridPaletteRowLabelUIElement(UIElement parent, GridPaletteRow row)
            : base(parent)
        {
            this.row = row;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// True, so the label fills its own background with the back color from the palette's row
        /// label appearance.
        /// </summary>
        protected override bool DrawsBackColor
        {
            get { return true; }
        }

        /// <summary>
        /// Label text is drawn literally, so an ampersand in LabelText is not treated as a hotkey
        /// prefix. As with the other overrides in this class, the value is fixed and assigning it
        /// throws NotImplementedException.
        /// </summary>
        public override HotkeyPrefix HotkeyPrefix
        {
            get { return HotkeyPrefix.None; }
            set { throw new NotImplementedException(); }
        }

        #endregion Properties

        #region Methods

        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraColorPalette ultraColorPalette = this.Control as UltraColorPalette;
            if (ultraColorPalette != null)
            {
                ultraColorPalette.ResolveGridPaletteRowLabelAppearance(ref appearance, ref requestedProps);
            }

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance

        #region MultiLine

        /// <summary>
        /// Multi-line is reported as true while WrapText is false. Line breaks in the text can
        /// therefore start new lines, but automatic wrapping stays off.
        /// </summary>
        public override bool MultiLine
        {
            get { return true; }
            set { throw new NotImplementedException(); }
        }

        #endregion MultiLine

        #region Padding

        public override Size Padding
        {
            get { return padding; }
            set { throw new System.NotImplementedException(); }
        }

        #endregion Padding

        #region Text

        public override string Text
        {
            // Read from the row on every access, so a change to the row's label shows on the next
            // paint without rebuilding the element.
            get { return this.row.LabelText; }
            set { throw new NotImplementedException(); }
        }

        #endregion Text

        #region UIRole

        public override UIRole UIRole
        {
            get
            {
                if (this.roleCache.IsEmpty)
                    this.roleCache = new UIRoleCache(this, "GridPaletterRowLabel");

                return this.roleCache.Role;
            }
        }

        #endregion UIRole

        #region Vertical

        public override bool Vertical
        {
            get { return false; }
            set { throw new NotImplementedException(); }
        }

        #endregion Vertical

        #region WrapText

        public override bool WrapText
        {
            get { return false; }
            set { throw new NotImplementedException(); }
        }

        #endregion WrapText
        
        #endregion Methods
    }

    /// <summary>
    /// ColorPaletteButtonUIElementBase
    /// </summary>
    public abstract class ColorPaletteButtonUIElementBase : ButtonUIElementBase
    {
        #region Private Vars

        /// <summary>
        /// Defaults to -1 until a value is assigned through TabIndex.
        /// </summary>
        private int tabIndex = -1;

        #endregion Private Vars

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ColorPaletteButtonUIElementBase class.
        /// </summary>
        public ColorPaletteButtonUIElementBase(UIElement parent)
            : base(parent)
        {
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Borderless for every derived button. The appearance resolved by the palette supplies the
        /// visual state.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                return UIElementButtonStyle.Borderless;
            }
        }

        #endregion Properties

        #region Methods

        #region InitAppearance

        /// <summary>
        /// Empty and with no base call. Derived buttons resolve their appearance through the
        /// palette and then call base, which ends here, so ButtonUIElementBase adds no defaults of
        /// its own.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {            
        }

        #endregion InitAppearance

        #region IsButtonStyleMouseActive

        /// <summary>
        /// Returns true if the button style is recognized as an action indicator as far as the mouse is concerned
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This will indicate if the button style should return true in <see cref="UIElement.IsActionableArea"/>.
        /// </para>
        /// </remarks>
        /// <value><b>True</b> if the button style is recognized as an action indicator by the <see cref="IsActionableArea"/> methods, <b>False</b> otherwise.</value>
        protected override bool IsButtonStyleMouseActive
        {
            // Always true, so every palette button counts as an actionable area for the mouse
            // despite its borderless style.
            get 
            {
                return true;
            }
        }


        #endregion IsButtonStyleMouseActive

        #region OnMouseDown

        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // Only buttons whose CanTakeFocus returns true, such as OptionsButtonUIElement, take
            // focus on a press. The base press handling runs in every case.
            if (this.CanTakeFocus)
            {
                this.SetFocus();
            }
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        #endregion OnMouseDown

        #region Public Props / Methods

        /// <summary>
        /// Returns the owning UltraColorPalette control.
        /// </summary>
        public UltraColorPalette ColorPalette
        {
            get { return this.Control as UltraColorPalette; }
        }

        /// <summary>
        /// Gets the ancestor of type UltraColorPaletteUIElement.
        /// </summary>
        public UltraColorPaletteUIElement UltraColorPaletteControlUIElement
        {            
            // Walks up the parent chain and returns null if no UltraColorPaletteUIElement is
            // found. SetFocus requires this ancestor to exist.
            get { return this.GetAncestor(typeof(UltraColorPaletteUIElement)) as UltraColorPaletteUIElement; }
        }

        /// <summary>
        /// Indicates whether the element accepts focus in keyboard navigation.
        /// </summary>
        internal virtual bool CanTakeFocus
        {
            // False by default. Derived elements return true to be able to hold palette focus.
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the tab index of the element.
        /// </summary>
        internal int TabIndex
        {
            get { return this.tabIndex; }
            set { this.tabIndex = value; }
        }

        /// <summary>
        /// Sets focus to this element.
        /// </summary>
       public void SetFocus()                
        {
            // Focus is recorded in the ElementWithFocus property of the top-level palette element.
            // ColorWellOverlayUIElement reads that property to choose its focused border colors.
            this.UltraColorPaletteControlUIElement.ElementWithFocus = this;
        }

        #endregion Public Props / Methods

        #endregion Methods
    }

    /// <summary>
    /// ColorPreviewAreaUIElement
    /// </summary>
    public class ColorPreviewAreaUIElement : ColorPaletteUIElementBase
    {
        #region Private Vars

        /// <summary>
        /// Box for the palette's current Color. It is anchored at the top-left of the preview area.
        /// </summary>
        private ColorPreviewBoxUIElement selectedColorUIElement;

        /// <summary>
        /// Box for SecondaryColor. It is placed at the bottom-right and added to the children only
        /// when the secondary color is shown.
        /// </summary>
        private ColorPreviewBoxUIElement secondaryColorUIElement;

        private SwapButtonUIElement swapButtonUIElement;

        #endregion Private Vars

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ColorPreviewAreaUIElement class.
        /// </summary>
        public ColorPreviewAreaUIElement(UIElement parent)
            : base(parent)
        {
        }

        #endregion Constructor

        #region Properties

        private ColorPreviewBoxUIElement SelectedColorUIElement
        {
            get
            {
                if (this.selectedColorUIElement == null)
                {
                    // The colors passed here are refreshed on every layout pass by Initialize, so
                    // the values captured at creation do not persist.
                    this.selectedColorUIElement = new ColorPreviewBoxUIElement(this, this.ColorPalette.Color, true);
                }
                return this.selectedColorUIElement;
            }
        }

        internal ColorPreviewBoxUIElement SecondaryColorUIElement
        {
            get
            {
                if (this.secondaryColorUIElement == null)
                {
                    this.secondaryColorUIElement = new ColorPreviewBoxUIElement(this, this.ColorPalette.SecondaryColor, false);
                }
                return this.secondaryColorUIElement;
            }
        }

        internal SwapButtonUIElement SwapButtonUIElement
        {
            get
            {
                if (this.swapButtonUIElement == null)
                {
                    this.swapButtonUIElement = new SwapButtonUIElement(this);
                }
                return this.swapButtonUIElement;
            }
        }

        #endregion Properties

        #region Methods

        #region OnDispose

        /// <summary>
        /// Disposes the lazily created children and clears their fields, so a later property access
        /// builds new elements instead of returning disposed ones.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            if (this.selectedColorUIElement != null)
            {
                this.selectedColorUIElement.Dispose();
                this.selectedColorUIElement = null;
            }

            if (this.secondaryColorUIElement != null)
            {
                this.secondaryColorUIElement.Dispose();
                this.secondaryColorUIElement = null;
            }

            if (this.swapButtonUIElement != null)
            {
                this.swapButtonUIElement.Dispose();
                this.swapButtonUIElement = null;
            }
        }

        #endregion OnDispose

        #region PositionChildElements

        protected override void PositionChildElements()
        {
            // Force a clean positioning
            //
            UIElementsCollection dirtyChildElements = this.childElementsCollection;
            // With the field cleared, the Add calls below rebuild the child list from scratch. A
            // box or the swap button hidden by a settings change is therefore not carried over
            // from the previous pass.
            this.childElementsCollection = null;

            UltraColorPalette ultraColorPalette = this.ColorPalette;
            UltraPaletteInfo paletteInfo = ultraColorPalette.PaletteInfo;
            ColorPaletteMetrics colorPaletteMetrics = ultraColorPalette.Metrics;

            // When this is false, only the primary box is laid out, and it fills the whole area.
            bool showSecondaryColor = ultraColorPalette.ShowSecondaryColorResolved;

            Rectangle drawRect = this.RectInsideBorders;

            // By default, use these settings to position..
            //
            float selectedPercentage = 0.5F;
            int gap = 2;

            // ..but if rendering in different view styles, adjust accordingly..
            //
            float secondaryPercentage;
            // secondaryPercentage sets the size of the primary (selected) box and
            // selectedPercentage sets the size of the secondary box. gap is the spacing used
            // around the swap button.
            if (!showSecondaryColor)
                secondaryPercentage = 1;
            else
            {
                // View styles differ only in the primary box size and the gap. GridPalette uses
                // 70% and 1 pixel, Compact uses 75% and 1 pixel, and the others use 75% and 2
                // pixels. The secondary box is always half of each dimension.
                switch (paletteInfo.ViewStyle)
                {
                    case ColorPaletteViewStyle.GridPalette:
                        secondaryPercentage = 0.7F;
                        selectedPercentage = 0.5F;
                        gap = 1;
                        break;

                    case ColorPaletteViewStyle.Compact:
                        secondaryPercentage = 0.75F;
                        selectedPercentage = 0.5F;
                        gap = 1;
                        break;

                    case ColorPaletteViewStyle.Combined:
                    case ColorPaletteViewStyle.ContinuousPalette:
                    case ColorPaletteViewStyle.Minimal:
                    default:
                        secondaryPercentage = 0.75F;
                        selectedPercentage = 0.5F;
                        gap = 2;
                        break;
                }
            }
            
            // ..Determine preview boxes' sizes..
            //
            if (showSecondaryColor)
            {
                // Example: a 40 by 40 area gives a 20 by 20 secondary box, aligned into the
                // bottom-right corner at (20, 20) relative to the area.
                int secondaryColorBoxWidth = (int)(drawRect.Width * selectedPercentage);
                int secondaryColorBoxHeight = (int)(drawRect.Height * selectedPercentage);
                
                Rectangle secondaryColorBoxRect = drawRect;
                secondaryColorBoxRect.Size = new Size(secondaryColorBoxWidth, secondaryColorBoxHeight);

                DrawUtility.AdjustHAlign(HAlign.Right, ref secondaryColorBoxRect, drawRect);
                DrawUtility.AdjustVAlign(VAlign.Bottom, ref secondaryColorBoxRect, drawRect);

                // Initialize runs on every pass, so the box always shows the current
                // SecondaryColor.
                this.SecondaryColorUIElement.Rect = secondaryColorBoxRect;
                this.SecondaryColorUIElement.Initialize(ultraColorPalette.SecondaryColor, false);
                this.ChildElements.Add(this.SecondaryColorUIElement);
            }

            // The primary box is anchored at the area's top-left and added after the secondary
            // box, so it draws on top where the two overlap. Example: GridPalette on a 40 by 40
            // area gives a 28 by 28 box, which overlaps the 20 by 20 secondary box by 8 pixels in
            // each direction.
            int selectedColorBoxWidth = (int)(drawRect.Width * secondaryPercentage);
            int selectedColorBoxHeight = (int)(drawRect.Height * secondaryPercentage);

            Rectangle selectedColorBoxRect = drawRect;
            selectedColorBoxRect.Size = new Size(selectedColorBoxWidth, selectedColorBoxHeight);
            this.SelectedColorUIElement.Rect = selectedColorBoxRect;
            this.SelectedColorUIElement.Initialize(ultraColorPalette.Color, true);
            this.ChildElements.Add(this.SelectedColorUIElement);

            // ..and then position the swap button between the preview boxes
            //
            if (ultraColorPalette.ShowSwapButtonResolved)
            {
                // The space for the swap button lies below the primary box and left of the
                // secondary box.
                Rectangle secondaryColorRect = this.SecondaryColorUIElement.Rect;

                // Example with the 40 by 40 GridPalette layout and a gap of 1: the space starts at
                // (0, 30), its width is 20 - 0 - 1 = 19, and its height is 40 - 28 = 12.
                Rectangle availableRect = new Rectangle(selectedColorBoxRect.X, 
                    selectedColorBoxRect.Bottom + 1 + gap,
                    secondaryColorRect.Left - selectedColorBoxRect.Left - gap, 
                    secondaryColorRect.Bottom - selectedColorBoxRect.Bottom);

                Rectangle buttonRect = availableRect;
                // The button keeps its size from the metrics and is aligned to the right and top
                // of that space. This puts it beside the secondary box, just below the primary
                // one.
                buttonRect.Size = colorPaletteMetrics.SwapButtonSize;

                DrawUtility.AdjustHAlign(HAlign.Right, ref buttonRect, availableRect);
                DrawUtility.AdjustVAlign(VAlign.Top, ref buttonRect, availableRect);

                this.SwapButtonUIElement.Rect = buttonRect;              
                this.ChildElements.Add(this.SwapButtonUIElement);
            }
        }

        #endregion PositionChildElements

        #endregion Methods
    }

    /// <summary>
    /// ColorPreviewBoxUIElement
    /// </summary>
    public class ColorPreviewBoxUIElement : ColorPaletteUIElementBase
    {
        #region Private Vars

        /// <summary>
        /// True for the box that shows the palette's Color and false for the one that shows
        /// SecondaryColor. The palette receives this element on click and double click, and
        /// IsPrimary tells which box was used.
        /// </summary>
        private bool isPrimary;

        /// <summary>
        /// Color.Empty until Initialize runs. An empty color paints as transparent over the
        /// checkerboard.
        /// </summary>
        private Color color = Color.Empty;

        #endregion Private Vars

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ColorPreviewBoxUIElement class.
        /// </summary>
        public ColorPreviewBoxUIElement(UIElement parent, Color color, bool isPrimary)
            : base(parent)
        {
            this.Initialize(color, isPrimary);
        }

        #endregion Constructor

        #region Properties

        public Color Color
        {
            get { return this.color; }
        }

        public bool IsPrimary
        {
            get { return this.isPrimary; }
        }

        /// <summary>
        /// Gets or sets the border style of the element. Not supported by this UIElement.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.Solid;
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        #endregion Properties

        #region Methods

        #region Initialize

        /// <summary>
        /// Called by the constructor and again on every layout pass of ColorPreviewAreaUIElement.
        /// It only stores the values; they appear on the next paint.
        /// </summary>
        public void Initialize(Color color, bool isPrimary)
        {
            this.color = color;
            this.isPrimary = isPrimary;
        }

        #endregion Initialize

        #region DrawBackColor

        /// <summary>
        /// Draws the BackColor of the UIElement. Called automically.
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            Rectangle drawRect = drawParams.ElementDrawingRectInsideBorders;

            // Any alpha below 255 paints the checkerboard first and then the base back color over
            // it, so partial transparency is visible. Color.Empty has alpha 0, so it also shows
            // the checkerboard, with Transparent set as its back color in InitAppearance.
            if (this.color.A < 255)
                drawParams.Graphics.FillRectangle(this.ColorPalette.CheckerboardBrushLarge, drawRect);

            base.DrawBackColor(ref drawParams);
        }

        #endregion DrawBackColor

        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor)
            {
                // The border is a darker shade of the box color, using a factor of 0.9, so it
                // changes along with the previewed color.
                Color borderColor = ColorPickerUtils.GetDarkerColor(this.color, 0.9f);
                appearance.BorderColor = borderColor;
                // Clearing the flag marks BorderColor as resolved, so base.InitAppearance does not
                // fill it again. BackColor below follows the same pattern.
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

            if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
            {
                appearance.BackColor = this.color.IsEmpty ? Color.Transparent : this.color;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }            

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance

        #region OnClick

        /// <summary>
        /// Performs click action.
        /// </summary>
        protected internal override void OnClick()
        {
            // The base click handling runs first, and then the palette is given this box.
            base.OnClick();

            this.ColorPalette.ColorBoxPreviewElementClicked(this);
        }

        #endregion OnClick

        #region OnDoubleClick

        protected internal override void OnDoubleClick(bool adjustableArea)
        {
            base.OnDoubleClick(adjustableArea);
            // A double click is reported to the palette separately from the single click, after
            // the base handling.
            this.ColorPalette.ColorPreviewBoxElementDoubleClicked(this);
        }

        #endregion OnDoubleClick

        #endregion Methods
    }

    /// <summary>
    /// ColorWellOverlayUIElement
    /// </summary>
    public class ColorWellOverlayUIElement : ColorPaletteUIElementBase
    {
        #region Private Vars

        /// <summary>
        /// The well the overlay frames. It is null when the one-argument constructor is used, so
        /// Initialize must supply a well before appearance is resolved, because InitAppearance
        /// reads its Color.
        /// </summary>
        private ColorWellUIElement colorWellUIElement;

        #endregion Private Vars

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ColorWellOverlayUIElement class.
        /// </summary>
        public ColorWellOverlayUIElement(UIElement parent)
            : this(parent, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ColorWellOverlayUIElement class.
        /// </summary>
        public ColorWellOverlayUIElement(UIElement parent, ColorWellUIElement colorWellUIElement)
            : base(parent)
        {
            this.Initialize(colorWellUIElement);
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the border style of the element. Not supported by this UIElement.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // A two-color border: InitAppearance resolves BorderColor as the outer frame and
                // BorderColor2 as the inner frame. DrawBackColor is empty, so the well shows
                // through inside the border.
                return UIElementBorderStyle.TwoColor;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion Properties

        #region Methods

        #region Initialize

        /// <summary>
        /// CustomPaletteUIElement calls this on each layout pass to attach the overlay to the well
        /// that is currently selected.
        /// </summary>
        public void Initialize(ColorWellUIElement colorWellUIElement)
        {
            this.colorWellUIElement = colorWellUIElement;
        }

        #endregion Initialize

        #region DrawBackColor

        /// <summary>
        /// Draws the BackColor of the UIElement. Called automically.
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
        }

        #endregion DrawBackColor

        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The focused colors are used only when the element holding palette focus is a
            // GridPaletteUIElement or a type derived from it. Any other focus holder, or no focus
            // holder, gives the unfocused colors.
            bool inFocus = false;
            UIElement ele = this.ColorPalette.UIElement.ElementWithFocus;
            if (ele != null && ele is GridPaletteUIElement)
            {
                inFocus = true;
            }

            Color color = this.colorWellUIElement.Color;

            if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor)
            {
                if (inFocus)
                    appearance.BorderColor = UltraColorPalette.SelectorOuterBorderColorFocused;
                else
                    appearance.BorderColor = UltraColorPalette.SelectorOuterBorderColor;

                // Both border flags are cleared once they are set, so the base resolution leaves
                // the colors chosen here.
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

            if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2)
            {
                if (inFocus)
                    appearance.BorderColor2 = UltraColorPalette.SelectorInnerBorderColorFocused;
                else
                    appearance.BorderColor2 = UltraColorPalette.SelectorInnerBorderColor;

                requestedProps &= ~AppearancePropFlags.BorderColor2;
            }

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance

        #region WantsInputNotification

        /// <summary>
        /// Declines every input type, so the overlay takes no mouse input of its own.
        /// </summary>
        protected override bool WantsInputNotification(UIElementInputType inputType, Point point)
        {
            return false;
        }

        #endregion WantsInputNotification

        #endregion Methods
    }

    /// <summary>
    /// AddCustomColorButtonUIElement
    /// </summary>
    public class AddCustomColorButtonUIElement : ColorPaletteButtonUIElementBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the AddCustomColorButtonUIElement class.
        /// </summary>
        public AddCustomColorButtonUIElement(UIElement parent)
            : base(parent)
        {
            // Initialize has no body, so construction sets no state beyond what the base sets.
            this.Initialize();
        }

        #endregion Constructor

        #region Methods

        #region Initialize

        public void Initialize()
        {
        }

        #endregion Initialize

        #region BorderStyle

        /// <summary>
        /// Gets or sets the border style of the element. Not supported by this UIElement.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // No border; the look comes entirely from the palette's add-custom-color
                // appearance. Assigning a border style throws.
                return UIElementBorderStyle.None;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion BorderStyle

        #region ButtonClick

        /// <summary>
        /// The palette is notified first, and then the base result is returned unchanged.
        /// </summary>
        protected override bool ButtonClick()
        {
            this.ColorPalette.AddCustomColorButtonElementClicked();
            return base.ButtonClick();
        }

        #endregion ButtonClick

        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The base call here reaches ColorPaletteButtonUIElementBase.InitAppearance, which
            // adds nothing, so the palette's values are the only ones applied.
            this.ColorPalette.ResolveAddCustomColorButtonAppearance(ref appearance, ref requestedProps, this.ButtonState);
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance

        #endregion Methods
    }

    /// <summary>
    /// CustomPaletteUIElement
    /// </summary>
    public class CustomPaletteUIElement : GridPaletteUIElementBase
    {
        #region Private Vars

        /// <summary>
        /// Created lazily and disposed in OnDispose. It is added to the children only when the
        /// layout ends on the first row.
        /// </summary>
        private AddCustomColorButtonUIElement addCustomColorButtonUIElement;

        /// <summary>
        /// Shown only when there are no custom colors and the add button is placed.
        /// </summary>
        private TextUIElement helpTextUIElement;

        UIRoleCache roleCache = new UIRoleCache();
        
        #endregion Private Vars

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the CustomPaletteUIElement class.
        /// </summary>
        public CustomPaletteUIElement(UIElement parent)
            : base(parent)
        {
        }

        #endregion Constructor

        #region Methods

        #region CalculateDistance

        /// <summary>
        /// Returns the distance from p to the nearest of the rectangle's four corners, not to its
        /// nearest edge. Example: p at (0, 0) and a rectangle at (3, 4) gives 5, the distance to
        /// the top-left corner.
        /// </summary>
        private static double CalculateDistance(Point p, Rectangle rect)
        {
            Point p1 = rect.Location;
            Point p2 = new Point(rect.Right, rect.Top);
            Point p3 = new Point(rect.Left, rect.Bottom);
            Point p4 = new Point(rect.Right, rect.Bottom);

            double distance = CalculateDistance(p, p1);
            distance = Math.Min(distance, CalculateDistance(p, p2));
            distance = Math.Min(distance, CalculateDistance(p, p3));
            distance = Math.Min(distance, CalculateDistance(p, p4));

            return distance;
        }

        /// <summary>
        /// Plain Euclidean distance. The differences are converted to double before squaring, so
        /// large offsets do not overflow int.
        /// </summary>
        private static double CalculateDistance(Point p1, Point p2)
        {
            int delX = Math.Abs(p1.Y - p2.Y);
            int delY = Math.Abs(p1.X - p2.X);
            return Math.Sqrt((double)delX * delX + (double)delY * delY);
        }

        #endregion CalculateDistance

        #region FindClosestColorWellUIElement

        /// <summary>
        /// Scans only the direct children and returns the well whose nearest corner is closest to
        /// point. It returns null when there are no wells, and on a tie it keeps the earlier child
        /// because the comparison is strict.
        /// </summary>
        internal ColorWellUIElement FindClosestColorWellUIElement(Point point)
        {
            double shortestDistance = double.MaxValue;

            ColorWellUIElement closestChild = null;
            
            foreach (UIElement child in this.ChildElements)
            {
                if (child is ColorWellUIElement)
                {
                    double distance = CalculateDistance(point, child.Rect);
                    if (distance < shortestDistance)
                    {
                        shortestDistance = distance;
                        closestChild = child as ColorWellUIElement;
                    }
                }
            }

            return closestChild;
        }

        #endregion FindClosestColorWellUIElement

        #region Private Props / Methods

        #region AddCustomColorButtonUIElement

        private AddCustomColorButtonUIElement AddCustomColorButtonUIElement
        {
            get
            {
                if (this.addCustomColorButtonUIElement == null)
                {
                    this.addCustomColorButtonUIElement = new AddCustomColorButtonUIElement(this);
                }
                return this.addCustomColorButtonUIElement;
            }
        }

        #endregion AddCustomColorButtonUIElement
        
        #region HelpTextUIElement

        private TextUIElement HelpTextUIElement
        {
            get
            {
                if (this.helpTextUIElement == null)
                {
                    // Created with the general help string. PositionChildElements may replace the
                    // text depending on the view style.
                    this.helpTextUIElement = new TextUIElement(this, Infragistics.Shared.SR.GetString("UltraColorPalette_CustomPaletteArea_HelpText"));
                    this.helpTextUIElement.TextVAlign = VAlign.Middle;
                    this.helpTextUIElement.MultiLine = true;
                    this.helpTextUIElement.WrapText = true;
                }
                return this.helpTextUIElement;
            }
        }

        #endregion HelpTextUIElement

        #endregion Private Props / Methods

        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ColorPalette.ResolveCustomPaletteAreaAppearance(ref appearance, ref requestedProps);

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance

        #region OnDispose

        protected override void OnDispose()
        {
            base.OnDispose();
            if (this.addCustomColorButtonUIElement != null)
            {
                this.addCustomColorButtonUIElement.Dispose();
                this.addCustomColorButtonUIElement = null;
            }

            if (this.helpTextUIElement != null)
            {
                this.helpTextUIElement.Dispose();
                this.helpTextUIElement = null;
            }
        }

        #endregion OnDispose

        #region PositionChildElements

        protected override void PositionChildElements()
        {
            // Force a clean positioning
            //
            UIElementsCollection dirtyChildElements = this.childElementsCollection;
            // The previous children stay reachable through dirtyChildElements so wells can be
            // reused below. Clearing the field makes this pass build a new child list.
            this.childElementsCollection = null;

            // Set to the well found at the saved SelectedWell coordinates during the loop, if
            // there is one.
            ColorWellUIElement selectedWell = null;
            UltraColorPalette palette = this.ColorPalette;
            UltraPaletteInfo paletteInfo = palette.PaletteInfo;
            GridPaletteMetrics gridPaletteAreaMetrics = palette.Metrics.GridPaletteMetrics;
            Color color = palette.Color;

            // Set to the first well whose color matches the palette's current Color. It is used
            // when the saved selection is missing or shows a different color.
            ColorWellUIElement matchingColorWellUIElement = null;

            Rectangle drawRect = this.RectInsideBorders;

            // Wells start 8 pixels in from the inner top-left corner and are spaced 2 pixels
            // apart.
            int padding = 8;
            int spacing = 2;

            int rowIndex = 0;
            int columnIndex = 0;
            int x = drawRect.X + padding;
            int y = drawRect.Y + padding;

            // Every well is ColumnWidth wide and RowHeight tall, both taken from the palette info.
            int colorWellWidth = paletteInfo.ColumnWidth;
            int colorWellHeight = paletteInfo.RowHeight;

            int colorCount = paletteInfo.CustomColors.Count;

            for (int i = 0; i < colorCount; i++)
            {
                Color customColor = paletteInfo.CustomColors[i];
                Point selectCoordinates = new Point(columnIndex, rowIndex);
                
                // Reuses the well with the same coordinates from the previous pass when one
                // exists, and otherwise creates one. Either way it gets this pass's color and
                // coordinates.
                ColorWellUIElement colorWellUIElement = UIElement.ExtractExistingElement(dirtyChildElements, typeof(ColorWellUIElement), true, selectCoordinates) as ColorWellUIElement;
                if (colorWellUIElement == null)
                {
                    colorWellUIElement = new ColorWellUIElement(this, customColor, selectCoordinates);

                }
                else
                {
                    colorWellUIElement.Initialize(customColor, selectCoordinates);
                }
                // Index stores the well's position in CustomColors.
                colorWellUIElement.Index = i;

                // Only the first match is kept, so when custom colors repeat, the earliest one is
                // chosen.
                if (matchingColorWellUIElement == null && ColorSelector.IsSameColor(customColor, color))
                    matchingColorWellUIElement = colorWellUIElement;

                colorWellUIElement.Rect = new Rectangle(x, y, colorWellWidth, colorWellHeight);
                this.ChildElements.Add(colorWellUIElement);

                // Here the saved selection is matched by coordinates only. Its color is checked
                // after the loop.
                if (this.SelectedWell == selectCoordinates)
                    selectedWell = colorWellUIElement;

                x += colorWellWidth + spacing;

                columnIndex++;

                // If the next well plus spacing would pass the right edge, the row counters
                // advance and the loop exits, so only wells that fit on the first row are placed.
                // Example: with inner X 0, Right 100 and 12-pixel wells, wells go at X 8, 22, 36,
                // 50, 64 and 78. x is then 92, and 92 + 14 > 100 stops the loop after six wells.
                if (x + colorWellWidth + spacing > drawRect.Right)
                {
                    x = drawRect.X + spacing;
                    y += colorWellHeight + spacing;

                    columnIndex = 0;
                    rowIndex++;
                    break;
                }
            }

            // rowIndex is still 0 only when the loop ends without wrapping. The add button then
            // takes the next free cell after the last well; in the example above, that is X 50
            // after three wells.
            if (rowIndex == 0)
            {
                Rectangle buttonRect = new Rectangle(x, y, colorWellWidth, colorWellHeight);

                this.AddCustomColorButtonUIElement.Rect = buttonRect;
                this.ChildElements.Add(this.AddCustomColorButtonUIElement);

                if (colorCount == 0)
                {
                    // With no custom colors, the button sits at X 8 in the example and the help
                    // text fills the full height to its right, starting 8 pixels after the button.
                    // That gives X 28 and width drawRect.Width - 28.
                    Rectangle textRect = new Rectangle(buttonRect.Right + padding, drawRect.Top, drawRect.Width - (buttonRect.Right + padding), drawRect.Height);

                    switch (paletteInfo.ViewStyle)
                    {
                        case ColorPaletteViewStyle.Combined:
                            this.HelpTextUIElement.Text = Infragistics.Shared.SR.GetString("UltraColorPalette_CustomPaletteArea_ViewStyleCombined_HelpText");
                            break;

                        case ColorPaletteViewStyle.GridPalette:
                            this.HelpTextUIElement.Text = Infragistics.Shared.SR.GetString("UltraColorPalette_CustomPaletteArea_ViewStyleGridPalette_HelpText");
                            break;

                        case ColorPaletteViewStyle.ContinuousPalette:
                            this.HelpTextUIElement.Text = Infragistics.Shared.SR.GetString("UltraColorPalette_CustomPaletteArea_ViewStyleContinuousPalette_HelpText");
                            break;

                        // Compact and Minimal leave the text as it is: the general help string
                        // after first creation, or whatever an earlier pass set.
                        case ColorPaletteViewStyle.Compact:
                        case ColorPaletteViewStyle.Minimal:
                            break;
                    }

                    this.HelpTextUIElement.Rect = textRect;
                    this.ChildElements.Add(this.HelpTextUIElement);
                }
            }

            // The saved selection is kept only if its well exists and still shows the palette's
            // Color. Otherwise the first matching well is selected, or SelectedWell is reset to
            // nullPoint when no well matches.
            if (selectedWell == null || ColorSelector.IsSameColor(selectedWell.Color, color) == false)
            {
                selectedWell = matchingColorWellUIElement;
                this.SelectedWell = selectedWell == null ? GridPaletteUIElementBase.nullPoint : selectedWell.Coords;
            }

            // The overlay is inflated by 1 pixel on each side so its two-color border frames the
            // well. Example: a well at (8, 8, 12, 12) gets an overlay at (7, 7, 14, 14).
            if (selectedWell != null)
            {
                ColorWellOverlayUIElement wellOverlayUIElement = this.ColorWellOverlayUIElement;
                wellOverlayUIElement.Initialize(selectedWell);
                Rectangle wellOverlayRect = selectedWell.Rect;
                wellOverlayRect.Inflate(1, 1);

                wellOverlayUIElement.Rect = wellOverlayRect;

                this.ChildElements.Add(wellOverlayUIElement);
            }
        }

        #endregion PositionChildElements

        #region UIRole

        public override UIRole UIRole
        {
            get
            {
                if (this.roleCache.IsEmpty)
                    this.roleCache = new UIRoleCache(this, "UltraColorPaletteCustomPalette");

                return this.roleCache.Role;
            }
        }

        #endregion UIRole

        #endregion Methods
    }

    /// <summary>
    /// GridPaletteUIElementBase
    /// </summary>
    public abstract class GridPaletteUIElementBase : ColorPaletteUIElementBase
    {
        #region Private Vars

        /// <summary>
        /// The shared selection frame, created on first use and reused across layout passes.
        /// </summary>
        private ColorWellOverlayUIElement colorWellOverlayUIElement;

        /// <summary>
        /// The selected well as a (column, row) point. nullPoint means nothing is selected, and X
        /// of -1 with a valid row means the well of a single-button row.
        /// </summary>
        private Point selectedWell = nullPoint;

        /// <summary>
        /// The (-1, -1) sentinel for no selection. Points are compared by value, so any point equal
        /// to it means nothing is selected.
        /// </summary>
        internal readonly static Point nullPoint = new Point(-1, -1);

        /// <summary>
        /// The color of the well most recently chosen through SelectColorWell, or the value passed
        /// to Initialize.
        /// </summary>
        private Color selectedColor = Color.Empty;

        #endregion Private Vars

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the GridPaletteUIElementBase class.
        /// </summary>
        public GridPaletteUIElementBase(UIElement parent)
            : base(parent)
        {
        }

        #endregion Constructor

        #region Properties

        internal ColorWellOverlayUIElement ColorWellOverlayUIElement
        {
            get
            {
                if (this.colorWellOverlayUIElement == null)
                {
                    this.colorWellOverlayUIElement = new ColorWellOverlayUIElement(this);
                }
                return this.colorWellOverlayUIElement;
            }
        }

        internal Point SelectedWell
        {
            get { return this.selectedWell; }
            set { this.selectedWell = value; }
        }

        #endregion Properties

        #region Methods

        #region GetPaletteBounds

        /// <summary>
        /// Holds the largest valid indices, not a size: Width is ColumnCount - 1 and Height is
        /// RowCount - 1. Example: 10 columns and 7 rows give (0, 0, 9, 6). Without palette info it
        /// returns Rectangle.Empty, which makes every bound 0.
        /// </summary>
        private Rectangle GetPaletteBounds()
        {
            UltraPaletteInfo paletteInfo = this.GetPaletteInfo();
            if (paletteInfo != null)
            {
                return new Rectangle(0, 0, paletteInfo.ColumnCount - 1, paletteInfo.RowCount - 1);
            }
            return Rectangle.Empty;
        }

        #endregion GetPaletteBounds

        #region Initialize

        internal void Initialize(Color selectedColor)
        {
            this.selectedColor = selectedColor;
        }

        #endregion Initialize

        #region RaiseKeyDown

        /// <summary>
        /// Arrow keys move the selection by one cell, and other keys leave point unchanged, so
        /// nothing new is selected. Moves are not clamped here; a point past the edges simply
        /// matches no well in SelectColorWell(Point).
        /// </summary>
        internal void RaiseKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            Point point = this.selectedWell;
            Rectangle paletteBounds = this.GetPaletteBounds();
            // A point with X of -1 that is not nullPoint belongs to a single-button row, which has
            // no columns, so Left and Right return early there.
            bool isCustom = point.X == -1 && point != GridPaletteUIElementBase.nullPoint;

            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Left:                    
                    if (isCustom)
                        return;

                    // With no selection, Left starts at the last column of the first row and Up
                    // starts at the first column of the last row. Right and Down both start at (0,
                    // 0).
                    if (point == GridPaletteUIElementBase.nullPoint)
                    {
                        point = new Point(paletteBounds.Width, paletteBounds.Y);
                    }
                    else
                    {
                        point.X--;
                    }
                    break;

                case System.Windows.Forms.Keys.Up:
                    if (point == GridPaletteUIElementBase.nullPoint)
                    {
                        point = new Point(paletteBounds.X, paletteBounds.Height);
                    }
                    else
                    {
                        point.Y--;
                    }
                    break;

                case System.Windows.Forms.Keys.Right:                    
                    if (isCustom)
                        return;

                    if (point == GridPaletteUIElementBase.nullPoint)
                    {
                        point = new Point(paletteBounds.X, paletteBounds.Y);
                    }
                    else
                    {
                        point.X++;
                    }
                    break;

                case System.Windows.Forms.Keys.Down:
                    if (point == GridPaletteUIElementBase.nullPoint)
                    {
                        point = new Point(paletteBounds.X, paletteBounds.Y);
                    }
                    else
                    {
                        point.Y++;
                    }
                    break;

                default:
                    break;
            }

            UltraPaletteInfo paletteInfo = this.GetPaletteInfo();

            // Prevent custom row keyDown - start
            int targetRow = point.Y;
            // The row-type check runs only for a target row within 0 to RowCount - 1, so Rows is
            // indexed only with such rows.
            if(targetRow >= 0 && targetRow <= paletteBounds.Height)
            {
                // When moving between a single-button row and a normal row, X is remapped: leaving
                // a single-button row sets X to RowCount / 2, and entering one sets X to -1.
                // Example: from (-1, 2), pressing Down onto normal row 3 with RowCount 7 selects
                // (3, 3).
                bool isTargetRowSingleColorButton = paletteInfo.Rows[targetRow].IsSingleColorButton;

                // check if rows types are the same
                if(isCustom != isTargetRowSingleColorButton)
                {
                    // make sure that when callapsing middle the selector will be in the middle
                    if(isCustom)
                        point.X = paletteInfo.RowCount / 2;
                    else
                        point.X = -1;
                }
            }
            //prevent custom row keyDown - end

            if (point != this.selectedWell)
            {
                // Only a changed point is passed on and marks the key as handled. If no well has
                // the new coordinates, the selection stays as it was, but the key is still marked
                // handled.
                this.SelectColorWell(point);
                e.Handled = true;
            }
        }

        #endregion RaiseKeyDown

        #region RaiseKeyUp

        /// <summary>
        /// Key up and key press are accepted and ignored; only RaiseKeyDown moves the selection.
        /// </summary>
        internal void RaiseKeyUp(System.Windows.Forms.KeyEventArgs e, ColorWellUIElement colorWellUIelement)
        {
        }

        #endregion RaiseKeyUp

        #region RaiseKeyPress

        internal void RaiseKeyPress(System.Windows.Forms.KeyPressEventArgs e, ColorWellUIElement colorWellUIelement)
        {
        }

        #endregion RaiseKeyPress

        #region SelectColorWell

        /// <summary>
        /// Entry point for both mouse and keyboard selection. When the coordinates change, it
        /// stores the well's color and coordinates, tells the palette, and dirties the children so
        /// the next layout puts the overlay on the new well. Selecting the current coordinates
        /// again does nothing.
        /// </summary>
        internal void SelectColorWell(ColorWellUIElement colorWellUIElement)
        {
            Point newCoords = colorWellUIElement.Coords;

            if (this.selectedWell != newCoords)
            {
                this.selectedColor = colorWellUIElement.Color;
                this.selectedWell = newCoords;

                this.ColorPalette.SelectColorWell(colorWellUIElement);

                this.DirtyChildElements(true);
            }
        }

        private void SelectColorWell(Point point)
        {
            // Finds the well by its coordinates among all descendants, which includes a
            // single-button row's well nested inside its button. If nothing matches, the selection
            // is left unchanged.
            ColorWellUIElement child = this.GetDescendant(typeof(ColorWellUIElement), point) as ColorWellUIElement;
            if (child != null)
            {
                this.SelectColorWell(child);
            }
        }

        #endregion SelectColorWell

        #endregion Methods

        /// <summary>
        /// Returns true so a grid palette can be the palette's focused element.
        /// </summary>
        internal override bool CanTakeFocus
        {
            get
            {
                return true;
            }
        }

        #region OnDispose

        /// <summary>
        /// Disposes the overlay after the base cleanup and clears the field, so a later access
        /// creates a new overlay.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            if (this.colorWellOverlayUIElement != null)
            {
                this.colorWellOverlayUIElement.Dispose();
                this.colorWellOverlayUIElement = null;
            }
        }

        #endregion OnDispose

        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance
    }

    /// <summary>
    /// OptionsButtonUIElement
    /// </summary>
    public class OptionsButtonUIElement : ColorPaletteButtonUIElementBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the OptionsButtonUIElement class.
        /// </summary>
        public OptionsButtonUIElement(UIElement parent)
            : base(parent)
        {
        }

        #endregion Constructor

        #region Methods

        #region ButtonClick

        /// <summary>
        /// The element rectangle is scaled by the palette's ZoomFactor, and the menu opens at the
        /// button's bottom-left corner, just below the button at any zoom.
        /// </summary>
        protected override bool ButtonClick()
        {
            float zoomFactor = this.ColorPalette.ZoomFactor;
            Rectangle rect = Utilities.GetRectangleForZoomFactor(this.Rect, zoomFactor, false);
            Point point = new Point(rect.Left, rect.Bottom);

            this.ColorPalette.ShowOptionContextMenu(point);

            return base.ButtonClick();
        }

        #endregion ButtonClick

        /// <summary>
        /// Unlike the base default, the options button can take palette focus, so a mouse press
        /// focuses it first through OnMouseDown.
        /// </summary>
        internal override bool CanTakeFocus
        {
            get { return true; }
        }

        #region InitAppearance

        /// <summary>
        /// The appearance for the current ButtonState comes from the palette's options button
        /// settings. The base call adds nothing.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ColorPalette.ResolveOptionsButtonAppearance(ref appearance, ref requestedProps, this.ButtonState);
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance

        #endregion Methods
    }
}
