/*
 * Shows a square of shades for one fixed hue and lets the user pick a color with the left mouse
 * button or the arrow keys, with a child indicator element marking the selected spot. A point maps
 * to a color by layering white and black over the fully saturated hue, and GetPointFromColor
 * reverses this by searching a grid of sample points. The indicator position is cached in
 * lastClickedPoint, which is set by selection, cleared by DirtyCachedPoint or by Initialize when
 * it no longer yields the palette's color, and read by PositionChildElements and keyboard
 * navigation. The palette area is inset from the element so the indicator fits at the edges.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraImageEditor;

namespace Infragistics.Win.UltraColorPalette.UIElements
{
    /// <summary>
    /// UIElement for the Continuous palette.  Composed of a UIElement for retrieving the next clicked color, and a second
    /// UIElement for showing the selection guide.
    /// </summary>
    public class ContinuousPaletteUIElement : ColorPaletteUIElementBase
    {
        #region Private Members
        /// <summary>
        /// Fed to XPItemColor.ColorFromHLS with fixed 0.5 and 1.0 arguments to get the base color
        /// of the whole square, both when drawing and when mapping points.
        /// </summary>
        private short hue;

        /// <summary>
        /// Where the indicator was last placed; null means the position has to be searched for from
        /// the palette's color.
        /// </summary>
        private Point? lastClickedPoint;

        /// <summary>
        /// Created lazily by SelectedColorIndicatorUIElement and disposed in OnDispose.
        /// </summary>
        private ContinuousPaletteSelectedColorIndicatorUIElement selectedColorIndicatorUIElement;
        #endregion // Private Members
        
        #region Constructor
        /// <summary>
        /// The UIElement state constructor.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="hue"></param>
        public ContinuousPaletteUIElement(UIElement parent, short hue) : base(parent)
        {
            this.Initialize(hue);
        }
        #endregion // Constructor
        
        #region Private Properties

        private ContinuousPaletteSelectedColorIndicatorUIElement SelectedColorIndicatorUIElement
        {
            get
            {
                // Created once with this element as parent and reused on every layout pass.
                if (null == this.selectedColorIndicatorUIElement)
                    this.selectedColorIndicatorUIElement = new ContinuousPaletteSelectedColorIndicatorUIElement(this);

                return this.selectedColorIndicatorUIElement;
            }
        }

        #endregion // Private Properties

        #region Private Methods


        #region DirtyCachedPoint
        internal void DirtyCachedPoint()
        {
            // The next layout pass or arrow key then locates the point again from the current
            // color with GetPointFromColor.
            this.lastClickedPoint = null;
        }
        #endregion //DirtyCachedPoint
        #region GetColorFromPoint
        /// <summary>
        /// Uses the specified point to determine what color to set.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private Color GetColorFromPoint(PointF p)
        {
            // Points are measured against the inset palette area, the same area that DrawBackColor
            // fills.
            RectangleF rect = GetPaletteRect();

            return GetColorFromPoint(p, rect);
        }
        #endregion GetColorFromPoint
        #region GetColorFromPoint (PointF, RectangleF)
        private Color GetColorFromPoint(PointF p, RectangleF paletteRect)
        {
            // One percentage, inverted, sets the alpha of the white layer and the other sets the
            // alpha of the black layer; for example, 0.25 gives a white alpha of (int)(0.75 * 255)
            // = 191.
            float whiteToHuePercentage = 1.0f - ColorPickerUtils.GetPercentageFromPoint(ref p, ref paletteRect, true);
            float huePercentage = ColorPickerUtils.GetPercentageFromPoint(ref p, ref paletteRect, false);

            Color hueColor = XPItemColor.ColorFromHLS(this.hue, 0.5f, 1.0f);

            Color white = Color.FromArgb((int)(whiteToHuePercentage * 255.0f), Color.White);
            Color black = Color.FromArgb((int)(huePercentage * 255.0f), Color.Black);

            Color color = hueColor;

            // White is blended in first and black second, so the darkening is applied over the
            // already lightened hue.
            color = ColorPickerUtils.AlphaBlend(color, white);
            color = ColorPickerUtils.AlphaBlend(color, black);

            return color;
        }
        #endregion //GetColorFromPoint 
        #region GetIndicatorSize
        private Size GetIndicatorSize()
        {
            UltraColorPalette palette = this.ColorPalette;
            if ( palette != null )
                return palette.Metrics.ContinuousPaletteSelectorSize;

            // Fallback size used when the element is not hosted in a palette.
            return new Size( 19, 19 );
        }
        #endregion //GetIndicatorSize
        #region GetPaletteRect
        private Rectangle GetPaletteRect()
        {
            Rectangle elementRect = this.DrawingRectInsideBorders;

            return this.GetPaletteRect(elementRect);
        }

        private Rectangle GetPaletteRect(ref UIElementDrawParams drawParams)
        {
            return this.GetPaletteRect(drawParams.ElementDrawingRectInsideBorders);
        }

        private Rectangle GetPaletteRect(Rectangle elementDrawingRectInsideBorders)
        {
            Rectangle rect = elementDrawingRectInsideBorders;
            Size indicatorSize = this.GetIndicatorSize();
            // Shrinks each side by half the indicator size plus one: with a 19 by 19 indicator
            // each side moves in by 19 / 2 + 1 = 10, so a 200 by 200 element yields a 180 by 180
            // palette area.
            rect.Inflate(-(indicatorSize.Width / 2 + 1), -(indicatorSize.Height / 2 + 1));

            return rect;
        }
        #endregion //GetPaletteRect
        #region GetColorDiff
        private static double GetColorDiff(Color color1, Color color2)
        {
            // Sum of squared differences in brightness and saturation; hue does not enter the
            // distance, and zero means an exact match on both.
            return Math.Pow(color1.GetBrightness() - color2.GetBrightness(), 2) + Math.Pow(color1.GetSaturation() - color2.GetSaturation(), 2);
        }
        #endregion GetColorDiff
        #region GetPointFromColor
        private PointF GetPointFromColor(Color color)
        {
            double min = double.MaxValue;
            PointF closestPoint = PointF.Empty;

            RectangleF paletteRect = GetPaletteRect();

            // Decimal steps of 0.01 reach 1 exactly, so each axis takes 101 samples, from 0
            // through 1, giving 101 by 101 points in all.
            const decimal INCREMENT = .01m;
            for (decimal yPercentage = 0; yPercentage <= 1; yPercentage += INCREMENT)
            {
                for (decimal xPercentage = 0; xPercentage <= 1; xPercentage += INCREMENT)
                {
                    // Sample coordinates are truncated to whole pixels before the color at them is
                    // computed.
                    int x = (int)((decimal)paletteRect.Left + (decimal)paletteRect.Width * xPercentage);
                    int y = (int)((decimal)paletteRect.Top + (decimal)paletteRect.Height * yPercentage);

                    PointF p = new PointF(x, y);
                    Color closeColor = this.GetColorFromPoint(p);

                    double diff = GetColorDiff(color, closeColor);
                    // An exact match ends the search at once; otherwise the strict comparison
                    // below keeps the earliest sample among equally close ones.
                    if (0 == diff)
                        return p;

                    if (diff < min)
                    {
                        min = diff;
                        closestPoint = p;
                    }
                }
            }

            return closestPoint;
        }
        #endregion //GetPointFromColor
        #region GetSelectedColor
        /// <summary>
        /// Retuns the currently selected color
        /// </summary>
        protected virtual Color GetSelectedColor()
        {
            UltraColorPalette ucpParent = ColorPalette;
            if (ucpParent != null)
            {
                return ucpParent.Color;
            }

            // An empty color tells PositionChildElements to show no indicator.
            return Color.Empty;
        }
        #endregion //GetSelectedColor

        #region Initialize
        internal void Initialize(short hue)
        {
            this.hue = hue;

            // After a hue change the cached point is kept only if its color under the new hue
            // still equals the palette's color in red, green and blue, with alpha ignored;
            // otherwise the indicator is relocated by search.
            if (this.lastClickedPoint != null)
            {
                Color color = this.GetColorFromPoint(this.lastClickedPoint.Value);
                Color colorInPalette = this.ColorPalette.Color;
                if (color.R != colorInPalette.R || color.G != colorInPalette.G || color.B != colorInPalette.B)
                {
                    this.DirtyCachedPoint();
                }
            }
        }
        #endregion //Initialize
        #region RaiseKeyDown
        internal void RaiseKeyDown(KeyEventArgs e)
        {
            // Only key down moves the selection; RaiseKeyUp and RaiseKeyPress do nothing.
            SelectColorByKeyboard(e);
        }
        #endregion //RaiseKeyDown
        #region RaiseKeyUp
        internal void RaiseKeyUp(KeyEventArgs e)
        {
        }
        #endregion //RaiseKeyUp
        #region RaiseKeyPress
        internal void RaiseKeyPress(KeyPressEventArgs e)
        {
        }
        #endregion //RaiseKeyPress
        #region SelectColorAtPoint
        private void SelectColorAtPoint(Point point)
        {
            Color color = this.GetColorFromPoint(point);

            // When clicking arrow keys, we need to try to move the selection indicator
            // to the previous color in the palette. This can happen for example when clicking
            // up arrow the second time if initially all 4 colorwells were red. When clicking the third time
            // up arrow, we need for the indicator to remain at the same place.
            // 
            if (this.lastClickedPoint != point)
            {
                this.lastClickedPoint = point;
                this.DirtyChildElements();
            }

            if (this.ColorPalette.Color != color)
                this.ColorPalette.SetColor(color, false, false);
        }
        #endregion //SelectColorAtPoint

        #region SelectColorByKeyboard
        private void SelectColorByKeyboard(KeyEventArgs e)
        {
            // On the first arrow key with no cached point, the start is found by search and
            // rounded up to whole pixels with Point.Ceiling.
            if (!this.lastClickedPoint.HasValue)
            {
                Color currentColor = this.ColorPalette.Color;
                this.lastClickedPoint = Point.Ceiling(this.GetPointFromColor(currentColor));
            }

            Point point = this.lastClickedPoint.Value;

            // Each arrow key moves the point one pixel, for example Left from (50, 40) to (49,
            // 40); any other key leaves it unchanged, so Handled stays false.
            switch (e.KeyCode)
            {
                case Keys.Left:
                    point.X--;
                    break;
                case Keys.Up:
                    point.Y--;
                    break;
                case Keys.Right:
                    point.X++;
                    break;
                case Keys.Down:
                    point.Y++;
                    break;
            }

            // The point is not constrained here; PositionChildElements clamps where the indicator
            // is shown.
            if (point != lastClickedPoint.Value)
            {
                this.SelectColorAtPoint(point);

                // Mark the event as handled if the color has been changed.
                // 
                e.Handled = true;
            }
        }
        #endregion //SelectColorByKeyboard
        #region SelectColorByMouse
        private void SelectColorByMouse(MouseEventArgs e)
        {
            // Only the left button selects; OnMouseMove calls this too, so dragging with the left
            // button held keeps picking colors.
            if (e.Button == MouseButtons.Left)
            {
                SelectColorAtPoint(e.Location);
            }
        }
        #endregion SelectColorByMouse
        
        #endregion // Private Methods

        #region Base Class Overrides

        internal override bool CanTakeFocus
        {
            get
            {
                // Lets the base OnMouseDown give this element focus when clicked.
                return true;
            }
        }

        #region DrawBackColor
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            Rectangle fillRect = this.GetPaletteRect(ref drawParams);

            // A palette area with no width or height is left undrawn, which happens when the
            // element is not larger than the inset.
            if (fillRect.Width <= 0 || fillRect.Height <= 0)
                return;

            // Three layers are painted: the solid hue, then white fading to transparent from left
            // to right, then transparent darkening to black from top to bottom.
            Color color = XPItemColor.ColorFromHLS(this.hue, 0.5f, 1.0f);

            // The solid background
            Brush brush = new SolidBrush(color);
            try
            {
                drawParams.Graphics.FillRectangle(brush, fillRect);
            }
            finally {
                if (brush != null) ((IDisposable)brush).Dispose();
            }

            // Linear gradient for white
            brush = new LinearGradientBrush(new Point(fillRect.Left - 1, fillRect.Top), new Point(fillRect.Right, fillRect.Top), Color.White, Color.Transparent);
            try
            {
                drawParams.Graphics.FillRectangle(brush, fillRect);
            }
            finally
            {
                if (brush != null)
                    ((IDisposable)brush).Dispose();
            }


            // Linear gradient for black
            brush = new LinearGradientBrush(new Point(fillRect.Left, fillRect.Top - 1), new Point(fillRect.Left, fillRect.Bottom), Color.Transparent, Color.Black);
            try
            {
                drawParams.Graphics.FillRectangle(brush, fillRect);
            }
            finally
            {
                if (brush != null) ((IDisposable)brush).Dispose();
            }
        }
        #endregion // DrawBackColor

        #region InitAppearance
        /// <summary>
        /// Called to initialize the appearance structure. This method is meant to be overridden by the implementing classes.
        /// </summary>
        /// <param name="appearance">The appearance structure to be filled in. This structure may have values already set and/or flags set 'to signal' that it is already resolved from some other appearance/theme.</param>
        /// <param name="requestedProps">Requested properties. As the appearance properties are resolved, this parameter should be set to 0 to indicate that the appearance has already been resolved (thereby avoiding property resolution from themes).</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            base.InitAppearance(ref appearance, ref requestedProps);
        }
        #endregion //InitAppearance

        #region OnDispose
        protected override void OnDispose()
        {
            base.OnDispose();

            // The indicator is created lazily, so it may not exist yet when the element is
            // disposed.
            if (null != this.selectedColorIndicatorUIElement)
            {
                this.selectedColorIndicatorUIElement.Dispose();
                this.selectedColorIndicatorUIElement = null;
            }
        }
        #endregion //OnDispose

        #region OnMouseDown
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // The color is picked before capture is requested, so the press point itself selects a
            // color.
            SelectColorByMouse(e);


            // Capturing the mouse keeps move events coming to this element while the button is
            // held.
            captureMouseForElement = this;

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
        #endregion // OnMouseDown

        #region OnMouseMove
        protected internal override void OnMouseMove(MouseEventArgs e)
        {
            SelectColorByMouse(e);

            base.OnMouseMove(e);
        }
        #endregion // OnMouseMove

        #region PositionChildElements
        protected override void PositionChildElements()
        {
            this.ChildElements.Clear();

            Color colorToMatch = this.GetSelectedColor();

            if (colorToMatch.IsEmpty)
                return;

            PointF p;

            // A cached point is preferred over the search, so the indicator stays where the user
            // put it even when other points yield the same color.
            if (null == this.lastClickedPoint)
                p = Point.Ceiling(GetPointFromColor(colorToMatch));
            else
                p = this.lastClickedPoint.Value;

            Rectangle constrainRect = GetPaletteRect();

            // Ensure that the point is within the bounds by constraining to with the rectangle.
            p.X = Math.Max(Math.Min(p.X, constrainRect.Right), constrainRect.Left);
            p.Y = Math.Max(Math.Min(p.Y, constrainRect.Bottom), constrainRect.Top);

            // Display the indicator.
            Size sz = this.GetIndicatorSize();
            // Centers the indicator on the point with integer halving: a 19 wide indicator at X
            // 100 starts at 91, while a 20 wide one starts at 90 and is moved one more pixel left
            // to 89 below.
            Rectangle indicatorRect = new Rectangle((int)(p.X - sz.Width / 2), (int)(p.Y - sz.Height / 2), sz.Width, sz.Height);
            if (sz.Width % 2 == 0)
                indicatorRect.X -= 1;
            if (sz.Height % 2 == 0)
                indicatorRect.Y -= 1;


            // Always select the current color. Color selected using the keyboard or by
            // dragging the selection indicator should select the currently selected color.
            // 
            this.SelectedColorIndicatorUIElement.SelectedColor = ColorPalette.Color;
            this.SelectedColorIndicatorUIElement.Rect = indicatorRect;


            this.ChildElements.Add(this.SelectedColorIndicatorUIElement);
        }
        #endregion PositionChildElements
        #endregion // Base Class Overrides
    }
}
