namespace Infragistics.Win.UltraColorPalette.UIElements
{
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// Represents the element in the UltraColorPalette that shows the selected color is 
    /// the continuos layout (inside the ContinuousPaletteCursorUIElement)
    /// </summary>
    public class ContinuousPaletteSelectedColorIndicatorUIElement : UIElement
    {
        /// <summary>
        /// Fixed marker size in pixels.
        /// </summary>
        private Size indicatorSize = new Size(19, 19);
        private Color selectedColor = Color.Empty;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ContinuousPaletteSelectedColorIndicatorUIElement"/> class.
        /// </summary>
        /// <param name="parent">The parent UIElement.</param>
        public ContinuousPaletteSelectedColorIndicatorUIElement(UIElement parent)
            : base(parent)
        {
        }

        #endregion

        #region Properties
        #region Public

        /// <summary>
        /// The selcted color.
        /// </summary>
        public Color SelectedColor
        {
            get
            {
                return this.selectedColor;
            }

            set
            {
                if (this.selectedColor == value)
                {
                    return;
                }

                this.selectedColor = value;
                // Redrawn only when the color actually changes.
                this.Invalidate();
            }
        }

        #endregion // Public

        #region Public Overrides

        /// <summary>
        /// Called when the background color is drawn.
        /// </summary>
        /// <param name="drawParams">The <see cref="UIElementDrawParams"/> used to draw.</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            Color selectedColor = this.SelectedColor;
            // Alpha is dropped so the marker always shows the opaque color, whatever the palette
            // beneath it.
            if (selectedColor.A < 255 && !selectedColor.IsEmpty)
            {
                selectedColor = Color.FromArgb(selectedColor.R, selectedColor.G, selectedColor.B);
            }

            // An empty color draws no fill, only the borders.
            if (selectedColor.IsEmpty)
            {
                return;
            }

            Rectangle colorEllipseBounds = drawParams.ElementDrawingRectInsideBorders;
            // The fill is inset by one pixel so it sits inside the selector border.
            colorEllipseBounds.Inflate(-1, -1);

            using (SolidBrush brush = drawParams.CreateSolidBrush(selectedColor))
            {
                drawParams.Graphics.FillEllipse(brush, colorEllipseBounds);
            }
        }

        /// <summary>
        /// Draws the borders.
        /// </summary>
        /// <param name="drawParams">The <see cref="UIElementDrawParams"/> used to draw.</param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            Rectangle colorEllipseBounds = drawParams.ElementDrawingRectInsideBorders;
            // The border drawing is handed to the shared selector helper, using both border colors
            // from the appearance.
            ColorPickerUtils.DrawSelectorBorders(drawParams.Graphics, colorEllipseBounds, drawParams.AppearanceData.BorderColor, drawParams.AppearanceData.BorderColor2, true);
        }

        /// <summary>
        /// Resolves the appearance.
        /// </summary>
        /// <param name="appearance">The <see cref="Infragistics.Win.AppearanceData"/> to resolve.</param>
        /// <param name="requestedProps">The minimum properties that need to be resolved.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraColorPalette colorPalette = this.Control as UltraColorPalette;

            if (colorPalette != null)
            {
                // Outside an UltraColorPalette, the fallback branch below clears the requested
                // flags so the base resolution does not fill them.
                colorPalette.ResolveContinuousPaletteSelectedColorIndicatorAppearance(ref appearance, ref requestedProps);
            }
            else
            {
                if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor)
                {
                    appearance.TextHAlign = HAlign.Center;
                    requestedProps = (requestedProps & ~AppearancePropFlags.BorderColor);
                }

                if ((requestedProps & AppearancePropFlags.TextVAlign) == AppearancePropFlags.TextVAlign)
                {
                    appearance.TextHAlign = HAlign.Center;
                    requestedProps = (requestedProps & ~AppearancePropFlags.TextVAlign);
                }
            }
        }

        #endregion // Public Overrides
        #endregion // Properties
    }
}
