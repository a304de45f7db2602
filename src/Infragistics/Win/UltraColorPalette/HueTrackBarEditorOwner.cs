using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraColorPalette
{
    /// <summary>
    /// Class that provides the HueTrackBarEditor owner
    /// </summary>
    internal class HueTrackBarEditorOwner : ColorPaletteTrackBarEditorOwnerBase
    {
        #region Members

        #region minH

        private const int minH = 0;

        #endregion //minH

        #region maxH

        /// <summary>
        /// The maximum value for hue
        /// </summary>
        internal const int maxH = 359;

        #endregion //maxH

        #endregion //Members

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="colorPalette">The palette this object provides the editor owner for</param>
        public HueTrackBarEditorOwner(UltraColorPalette colorPalette)
            : base(colorPalette)
        {
        }

        #endregion //Constructor

        #region Methods

        #region GetEditor

        /// <summary>
        /// Retrieves the editor.
        /// </summary>
        /// <param name="ownerContext">The editor owner's context.</param>
        /// <returns>The EmbeddableEditorBase object that represents the editor associated with this editor owner.</returns>
        public override EmbeddableEditorBase GetEditor(object ownerContext)
        {
            return this.ColorPalette.HueTrackBarEditor;
        }

        #endregion //GetEditor

        #region GetEditorElement

        /// <summary>
        /// Returns the UIElement that represents the editor. This method is used when calculating
        /// the text in textboxes.
        /// </summary>
        /// <param name="ownerContext">The editor owner's context</param>
        public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
        {
            // Either the main element or the hue slider may be absent, for example before the
            // control has been laid out, and null is returned then.
            UIElement elem = ((IUltraControlElement)this.ColorPalette).MainUIElement;
            if (elem == null)
                return null;

            // get the hue slider
            elem = elem.GetDescendant(typeof(UIElements.HueSliderUIElement));

            if (elem == null)
                return null;

            // The editor's embeddable element type is searched for inside the hue slider only, so
            // that the trackbars of other colour components are not matched.
            Type elemType = this.GetEditor(ownerContext).GetEmbeddableElementType();

            return elem.GetDescendant(elemType) as EmbeddableUIElementBase;
        }

        #endregion //GetEditorElement

        #region GetMaxValue

        /// <summary>
        /// Returns the maximum value
        /// </summary>
        /// <param name="ownerContext">The editor owner's context</param>
        /// <returns></returns>
        public override object GetMaxValue(object ownerContext)
        {
            return maxH;
        }

        #endregion //GetMaxValue

        #region GetMinValue

        /// <summary>
        /// Returns the minimum value
        /// </summary>
        /// <param name="ownerContext">The editor owner's context</param>
        /// <returns></returns>
        public override object GetMinValue(object ownerContext)
        {
            return minH;
        }

        #endregion //GetMinValue

        #region GetThumbImage

        /// <summary>
        /// Returns the image used to display the thumb in an editor. <see cref="ColorPaletteTrackBarEditorOwnerBase"/>
        /// </summary>
        /// <param name="size">The size of the thumb image</param>
        /// <param name="focused">Whether the editor that is using this image has focus</param>
        /// <returns></returns>
        protected override Image GetThumbImage(Size size, bool focused)
        {
            // The caller owns the returned bitmap; only the Graphics is disposed here.
            Bitmap image = new Bitmap(size.Width, size.Height);
            Graphics g = Graphics.FromImage(image);

            try
            {
                Rectangle ellipseRect = new Rectangle(Point.Empty, size);

                // GetValue returns a boxed int, so the cast must be to int.
                int hue = (int)this.GetValue(null);

                TrackBarEditor editor = (TrackBarEditor)this.GetEditor(null);

                if (editor.Orientation == Orientation.Vertical)
                {
                    // A vertical slider reports maxH minus the hue, so this reverses it again to
                    // fill the thumb with the real hue; with hue 100, GetValue gives 259 and this
                    // gives back 100.
                    hue = maxH - hue;
                }

                Color fillColor = ColorPickerUtils.GetColor(hue, 0.5f, 1f);

                using (Brush brush = new SolidBrush(fillColor))
                {
                    g.FillEllipse(brush, ellipseRect);
                }

                Rectangle borderRect = ellipseRect;

                ColorPickerUtils.DrawSelectorBorders(g, borderRect, focused, true);
            }
            finally
            {
                g.Dispose();
            }

            return image;
        }

        #endregion //GetThumbImage

        #region GetTrackImage

        /// <summary>
        /// Returns the image used to display the track in an editor. <see cref="ColorPaletteTrackBarEditorOwnerBase"/>
        /// </summary>
        /// <param name="size">The size of the track image</param>
        protected override Image GetTrackImage(Size size)
        {
            // regenerate the image whenever the track size has changed
            if (this.trackImage == null || this.trackImage.Size != size)            
                this.trackImage = this.GenerateTrackImage(size);
            
            return this.trackImage;
        }
        #endregion //GetTrackImage

        #region GetValue

        /// <summary>
        /// Gets the current value
        /// </summary>
        /// <param name="ownerContext">The editor owner's context</param>
        /// <returns></returns>
        public override object GetValue(object ownerContext)
        {
            // get the hue from the color
            TrackBarEditor editor = (TrackBarEditor)this.GetEditor(ownerContext);

            int hue = this.ColorPalette.GetHue();

            if (editor.Orientation == Orientation.Vertical)
            {
                // On a vertical slider the value is reversed so that the rotated track image and
                // the thumb position agree; hue 0 maps to 359.
                return maxH - hue;
            }

            return hue;
        }
        #endregion //GetValue

        #region GetHFromPoint 

        /// <summary>
        /// Retrieves the hue value for a passed in point
        /// </summary>
        /// <param name="p">The specified location</param>
        /// <param name="trackRect">The track's bounds</param>
        /// <returns></returns>
        private float GetHFromPoint(PointF p, RectangleF trackRect)
        {
            TrackBarEditor editor = this.ColorPalette.HueTrackBarEditor;

            bool horizontal = editor.Orientation == Orientation.Horizontal;

            return GetHFromPoint(p, trackRect, horizontal);
        }

        /// <summary>
        /// Retrieves the hue value for a passed in point
        /// </summary>
        /// <param name="p">The specified location</param>
        /// <param name="trackRect">The track's bounds</param>
        /// <param name="horizontal">Whether this is for the vertical/horizontal editor</param>
        /// <returns></returns>
        private float GetHFromPoint(PointF p, RectangleF trackRect, bool horizontal = true)
        {
            float percentage = ColorPickerUtils.GetPercentageFromPoint(ref p, ref trackRect, horizontal);

            // A fraction of 0 to 1 along the track maps onto 0 to 359; halfway gives 179.5.
            return percentage * maxH;
        }

        #endregion //GetHFromPoint

        #region GenerateTrackImage

        /// <summary>
        /// Generates the image used for the track for this editor
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        private Image GenerateTrackImage(Size size)
        {
            // Orientation is inferred from the shape of the requested size rather than from the
            // editor, so a square size is treated as horizontal.
            bool vertical = size.Height > size.Width;

            if (vertical)
            {
                size = new Size(size.Height, size.Width);
            }
            
            // The bitmap is always drawn horizontally; a vertical track is rendered at swapped
            // size here and rotated back after drawing.
            Bitmap retVal = new Bitmap(size.Width, size.Height);
            Graphics backBufferGraphics = Graphics.FromImage(retVal);

            try
            {
                int minH = Infragistics.Win.UltraColorPalette.HueTrackBarEditorOwner.minH;

                int maxH = Infragistics.Win.UltraColorPalette.HueTrackBarEditorOwner.maxH;

                float S = 0.5f;

                float L = 1f;

                // calculate the proper gradient
                ColorPaletteMetrics metrics = this.ColorPalette.Metrics;

                // The gradient is inset by half the trackbar thickness on each side so hue 0 and
                // hue 359 line up with the thumb's centre at either end of its travel.
                Rectangle r = new Rectangle(metrics.TrackbarThickness / 2, 0, size.Width - metrics.TrackbarThickness, size.Height);

                if (r.IsEmpty == false)
                {
                    int range = maxH - minH;

                    float qS = r.Width;

                    // No more strips than hue steps are drawn: a 718-pixel-wide gradient uses 359
                    // strips of 2 pixels, while a 100-pixel one uses 100 strips of 1 pixel.
                    float brushQuantity = Math.Min(range, qS);

                    float brushSize = qS / brushQuantity;

                    float top = r.Top;

                    float height = r.Height;

                    // The loop bound is a float, so a fractional width still gets one more strip
                    // for the leftover part.
                    for (int i = 0; i < brushQuantity; i++)
                    {
                        float l = r.Left + (brushSize * i);

                        RectangleF brushBounds = new RectangleF(l, top, brushSize, height);

                        // Hue is sampled at each strip's left edge, so the first strip always
                        // shows hue 0.
                        float H = GetHFromPoint(brushBounds.Location, r, true);

                        RectangleF inflatedRect = r;

                        inflatedRect.Y--;

                        Color color = ColorPickerUtils.GetColor(H, S, L);

                        using (Brush brush = new SolidBrush(color))
                        {
                            backBufferGraphics.FillRectangle(brush, brushBounds);
                        }
                    }
                }
            }
            finally
            {
                backBufferGraphics.Dispose();
            }

            if (vertical)
            {
                // Rotating 90 degrees clockwise puts hue 0 at the top of a vertical track;
                // GetValue reverses the value to match.
                retVal.RotateFlip(RotateFlipType.Rotate90FlipNone);
            }

            return retVal;
        }

        #endregion //GenerateTrackImage

        #endregion //Methods
    }
}
