using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Infragistics.Win.UltraImageEditor;

namespace Infragistics.Win.UltraColorPalette.UIElements
{
    /// <summary>
    /// UIElement subclass for color wells.  This class serves no purpose other than displaying a color
    /// in a rectangle with a border. No behaviors are needed for a ColorWellUIElement instance
    /// because the GridPaletteUIElement already handles all of the behaviors specific to the color wells.
    /// </summary>
    public class ColorWellUIElement : ColorPaletteUIElementBase
    {
        #region Private Members
        private Color color;
        private Point coords;
        private int customPaletteIndex;
        /// <summary>
        /// Press location used to tell a click from a drag; null until the first mouse down.
        /// </summary>
        private Point? lastMouseDown;
        #endregion // Private Members
        
        #region Constructors
        /// <summary>
        /// The UIElement state constructor.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="color">The color this ColorWellUIElement will display.</param>
        /// <param name="coords">The <see cref="GridPaletteColorCell"/> coordinates for this UIElement.  This property is used in the UITypeEditor implementation of the ColorPicker to show which color was clicked by the user.</param>
        public ColorWellUIElement(UIElement parent, Color color, Point coords) : base (parent)
        {
            Initialize(color, coords);
        }
        #endregion Constructors

        #region Internal Properties
        internal Color Color
        {
            get { return color; }
        }
        #endregion Internal Properties
        #region Public Properties

        /// <summary>
        /// Indicates the row and column index that this ColorWellUIElement occupies within the GridPaletteUIElement's
        /// behind-the-scenes array.  This property is only used by the UITypeEditor implementation on the ColorPicker component -
        /// it is used to compare the previously selected color with those shown in the color well area, and to draw a dot in the
        /// appropriate color well for the previous color.
        /// </summary>
        public Point Coords
        {
            get { return coords; }
        }

        /// <summary>
        /// Gets the index of the color well in the palette. It is the sequential number of this color well in the
        /// palette from left to right in the topmost row and continues further down.
        /// </summary>
        public int Index
        {
            get { return this.customPaletteIndex; }

            internal set { this.customPaletteIndex = value; }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Establishes an instance's initial state. This method is always called by the constructor, but may also be called
        /// to reset a valid instance to initial state. See <see cref="Color"/> and <see cref="Coords"/> for information on the
        /// meanings of the parameters.
        /// </summary>
        /// <param name="color"></param>
        /// <param name="coords"></param>
        public void Initialize(Color color, Point coords)
        {
            this.color = color;
            this.coords = coords;
            // The context is set to the grid coordinates so the owner can find this well again
            // among old elements during layout.
            this.PrimaryContext = coords;
        }
        #endregion Public Methods

        #region Base Class Overrides

        #region BorderStyle
        /// <summary>
        /// Color Well elements should always be solid.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.Solid; }
            set
            {
                // The border style is fixed, so setting it throws instead of being silently
                // ignored.
                throw new System.NotSupportedException();
            }
        }
        #endregion //BorderStyle
        #region DrawBackColor
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            Rectangle rect = drawParams.ElementDrawingRectInsideBorders;

            Color backColor = drawParams.AppearanceData.BackColor;

            // A fully transparent colour is drawn as white with a red diagonal rather than filled.
            if (backColor.A == 0)
            {
                drawParams.Graphics.FillRectangle(Brushes.White, rect);

                // Draw dummy color.
                SmoothingMode oldSM = drawParams.Graphics.SmoothingMode;
                drawParams.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                try
                {
                    // The diagonal is inset by one pixel on each side so anti-aliasing stays
                    // inside the border.
                    rect.X++; rect.Y++;
                    rect.Width = rect.Width -3;
                    rect.Height = rect.Height -3;

                    using (Pen p = new Pen(Color.FromArgb(212, 21, 44)))
                        drawParams.Graphics.DrawLine(p, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Top));

                }
                finally
                {
                    drawParams.Graphics.SmoothingMode = oldSM;
                }

                return;
            }
            else if (backColor.A < 255)
            {
                // A partly transparent colour is drawn over a checkerboard so its alpha can be
                // seen; the base call then paints the colour on top.
                drawParams.Graphics.FillRectangle(this.ColorPalette.CheckerboardBrushLarge, rect);
            }

            base.DrawBackColor(ref drawParams);
        }
        #endregion //DrawBackColor

        #region InitAppearance
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if ((AppearancePropFlags.BorderColor & requestedProps) == AppearancePropFlags.BorderColor)
            {
                // The border is the well's own colour darkened by the factor 0.90, so it follows
                // the swatch.
                Color borderColor = ColorPickerUtils.GetDarkerColor(this.color, 0.90f);

                appearance.BorderColor = borderColor;
                // Each flag is cleared once set, so the base call and themes do not override it.
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

            if ((AppearancePropFlags.BackColor & requestedProps) ==
                AppearancePropFlags.BackColor)
            {
                appearance.BackColor = this.color;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            base.InitAppearance(ref appearance, ref requestedProps);
        }
        #endregion //InitAppearance
        #region OnDoubleClick
        protected internal override void OnDoubleClick(bool adjustableArea)
        {
            base.OnDoubleClick(adjustableArea);
            // The base call runs first, then the palette is told which well was double-clicked.
            this.ColorPalette.ColorWellElementDoubleClicked(this);
        }
        #endregion //OnDoubleClick

        #region OnMouseDown
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // In order to handle the Mouse Up event, we must capture the mouse.
            captureMouseForElement = this;

            this.lastMouseDown = e.Location;

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
        #endregion //OnMouseDown

        #region OnMouseMove
        protected internal override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Dragging is considered only with the left button held after a press on this well.
            if (e.Button == MouseButtons.Left && this.lastMouseDown.HasValue)
            {
                if ( this.ColorPalette.IsDraggingColorWell )
                {
                    this.ColorPalette.DragMoveColorWell( );
                    return;
                }

                

                Control control = this.Control;
                Size dragSize = ScaledSystemInformation.GetDragSize(control);

                // A box of the system drag size centred on the press point; the drag starts once
                // the cursor leaves it.
                Rectangle rect = new Rectangle(lastMouseDown.Value.X - (dragSize.Width / 2), 
                    lastMouseDown.Value.Y - (dragSize.Height / 2), 
                    dragSize.Width, dragSize.Height);

                if (!rect.Contains(e.Location))
                {
                    this.ColorPalette.DragStartColorWell(this);
                }
            }
        }
        #endregion //OnMouseMove

        #region OnMouseUp
        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
            UltraColorPalette colorPalette = this.ColorPalette;

            // Releasing the button after a drag ends the drag and does not count as a click on the
            // well.
            if ( colorPalette.IsDraggingColorWell )
                colorPalette.DragEndColorWell( );
            else
            {
                GridPaletteUIElementBase gridPaletteUIElementBase = this.Parent as GridPaletteUIElementBase;
                if ( gridPaletteUIElementBase != null )
                    gridPaletteUIElementBase.SelectColorWell(this);
                
                colorPalette.ColorWellElementClicked(this);
            }

            return base.OnMouseUp(e);
        }

        #endregion //OnMouseUp

        #endregion //Base Class Overrides
    }
}
