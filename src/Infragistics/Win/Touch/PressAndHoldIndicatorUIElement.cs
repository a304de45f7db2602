using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.Touch
{
    /// <summary>
    /// Draws an indicator showing the location at which press and hold is occuring.
    /// </summary>
    public class PressAndHoldIndicatorUIElement : UIElement
    {
        /// <summary>
        /// Width in pixels of the ring, used both for hit testing and for drawing.
        /// </summary>
        private const int RingThickness = 12;
        private const int BorderThickness = 2;
        internal const short FillColorOpacity = 96;

        internal static readonly Color FillColorLight = SystemColors.ControlLight;
        internal static readonly Color FillColorDark = SystemColors.ControlDark;
        internal static readonly Color BorderColor = SystemColors.ControlDarkDark;

        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="PressAndHoldIndicatorUIElement"/> instance
        /// </summary>
        /// <param name="parent">The parent element</param>
        public PressAndHoldIndicatorUIElement(UIElement parent)
            : base(parent)
        {

        }
        #endregion //Constructor	

        #region Base Class Overrides

        #region InitAppearance
        /// <summary>
        /// Used to initialize the appearance for the element. 
        /// </summary>
        /// <param name="appearance">Appearance object that should be modified based on the element.</param>
        /// <param name="requestedProps">Properties that are requested by the element.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Resolving before the base call lets style and default colors take priority over the
            // base values.
            this.ResolveAppearance(ref appearance, ref requestedProps);

            base.InitAppearance(ref appearance, ref requestedProps);
        }
        #endregion //InitAppearance

        #region BorderStyle

        /// <summary>
        /// Returns the style of the border.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.Solid; }
        }
        #endregion //BorderStyle

        #region UIRole
        /// <summary>
        /// Accessor for the element's style role
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                GestureManager gestureManager = GestureManager.GetUltraControl(this.Control)?.GestureManager;
                if (gestureManager == null)
                    return base.UIRole;

                return gestureManager.PressAndHoldIndicatorRole;
            }
        }
        #endregion //UIRole

        #region ResolveAppearance
        private void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            GestureElementStyleInfo styleInfo = GestureManager.GetUltraControl(this.Control)?.GestureManager?.StyleInfo;

            if (styleInfo != null)
            {
                styleInfo.ResolveAppearance(this, ref appearance, ref requestedProps);
            }
            else
            {
                GestureElementStyleInfo.ResolveDefaultPressAndHoldIndicatorAppearance(ref appearance, ref requestedProps);
            }
        }
        #endregion //ResolveAppearance

        #region ClipSelf
        /// <summary>
        /// Gets a value indicating whether the drawing area of the element should clip to its rect</summary>
        protected override bool ClipSelf
        {
            get { return true; }
        }
        #endregion //ClipSelf

        #region Region
        /// <summary>
        /// Gets the region to use for hit test purposes
        /// </summary>
        public override System.Drawing.Region Region
        {
            get
            {
                // Rect is a struct copy, so inflating it below leaves the element's bounds
                // unchanged.
                Rectangle rect = this.Rect;

                if (rect.IsEmpty)
                    return null;

                int ringThickness = PressAndHoldIndicatorUIElement.RingThickness;

                Region result = null;
                // Two nested ellipses in one path make a ring, because the default alternate fill
                // mode leaves the inner ellipse as a hole, so the centre is not hit.
                GraphicsPath graphicsPath = new GraphicsPath();
                try
                {
                    graphicsPath.AddEllipse(rect);
                    rect.Inflate(-ringThickness, -ringThickness);
                    graphicsPath.AddEllipse(rect);
                    result = new Region(graphicsPath);
                }
                finally
                {
                    if (graphicsPath != null)
                        graphicsPath.Dispose();
                }

                return result;
            }
        }
        #endregion //Region

        #region DrawBorders
        /// <summary>
        /// Draws the element's borders
        /// </summary>
        /// <param name="drawParams">Parameters used while drawing</param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            Rectangle rect = drawParams.ElementDrawingRect;

            // Pulls the outer stroke in by half the pen width so it is not clipped at the element
            // edge.
            rect.Inflate(-BorderThickness / 2, -BorderThickness / 2);

            // The caller's smoothing mode is saved and restored in finally so antialiasing does
            // not leak to other elements.
            System.Drawing.Drawing2D.SmoothingMode smoothingMode = drawParams.Graphics.SmoothingMode;
            // Inner ellipse inset is reduced by the border thickness so the drawn ring lines up
            // with the hit-test ring.
            int ringThickness = PressAndHoldIndicatorUIElement.RingThickness - BorderThickness;
            try
            {
                drawParams.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                using (Pen pen = new Pen(drawParams.AppearanceData.BorderColor))
                {
                    drawParams.Graphics.DrawEllipse(pen, rect);
                    rect.Inflate(-ringThickness, -ringThickness);
                    drawParams.Graphics.DrawEllipse(pen, rect);
                }
            }
            finally
            {
                drawParams.Graphics.SmoothingMode = smoothingMode;
            }

            base.DrawBorders(ref drawParams);
        }
        #endregion //DrawBorders

        #region GetRect
        /// <summary>
        /// Centers a rectangle of the given size on center. For an odd width, the extra pixel falls
        /// on the right: width 25 at x 100 gives left 88.
        /// </summary>
        internal static Rectangle GetRect(Point center, Size size)
        {
            Size half = new Size(size.Width / 2, size.Height / 2);

            return new Rectangle(
                center.X - half.Width,
                center.Y - half.Height,
                size.Width,
                size.Height);
        }
        #endregion //GetRect

        #region WantsInputNotification
        /// <summary>
        /// Called to determine whether the element wants to receive notifications about certain input activity. This is only called for elements that return false from the HitTest.
        /// </summary>
        /// <param name="inputType">The type of input.</param>
        /// <param name="point">The client coordinates of the control.</param>
        protected override bool WantsInputNotification(UIElementInputType inputType, Point point)
        {
            // don't want any since we won't be doing any interaction
            return false;
        }
        #endregion //WantsInputNotification
        #endregion //Base Class Overrides
    }
}
