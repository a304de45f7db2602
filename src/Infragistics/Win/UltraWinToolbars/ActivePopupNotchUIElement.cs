using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Represents an arrow-like element on the active popup, pointing to its owning tool
    /// </summary>
    public class ActivePopupNotchUIElement : UIElement
    {
        /// <summary>
        /// Gives the notch its appearance through the content area of this menu; it must not be
        /// null before InitAppearance runs.
        /// </summary>
        private ApplicationMenu2010 applicationMenu;

        /// <summary>
        /// The size of the active notch element when its parented by the navigation menu
        /// </summary>
        internal static Size DefaultSizeOnNavigationMenu = new Size(8, 16);

        /// <summary>
        /// The size of the active notch element when its parented by the content area
        /// </summary>
        internal static Size DefaultSizeOnContentArea = new Size(6, 14);

        private PopupToolBase owningTool;

        internal ActivePopupNotchUIElement(UIElement parentElement, ApplicationMenu2010 backStage, PopupToolBase tool)
            : base(parentElement)
        {
            this.applicationMenu = backStage;
            this.owningTool = tool;
        }

        protected override bool ClipSelf
        {
            get
            {
                return true;
            }
        }

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Takes its colors from the content area, so the notch matches the area it points
            // into.
            this.applicationMenu.ContentArea.ResolveAppearance(ref appearance, ref requestedProps);
        }

        public override Region Region
        {
            get
            {
                // A new Region is built on every call from the current Rect, so it follows size
                // changes.
                return CreateRegion(this.Rect);
            }
        }

        /// <summary>
        /// Internal version of Region that takes a rectangle.
        /// </summary>
        /// <param name="rect">The rectangle.</param>
        /// <returns></returns>
        internal Point[] CreatePointsArray(Rectangle rect)
        {
            // A triangle whose flat side lies on the right edge and whose point is on the left
            // edge at mid-height; the last point repeats the first to close the shape. For rect
            // (0,0,8,16): (8,0), (0,8), (8,16), (8,0).
            return new Point[] {
                new Point(rect.Right, rect.Top),
                new Point(rect.Left, rect.Top + rect.Height / 2),
                new Point(rect.Right, rect.Bottom),
                new Point(rect.Right, rect.Top)
            };
        }

        /// <summary>
        /// Creates the region for the UIElement element.
        /// </summary>
        /// <param name="rect">The rectangle used to create the region.</param>
        /// <returns></returns>
        private Region CreateRegion(Rectangle rect)
        {
            Point[] points = this.CreatePointsArray(rect);
            // One type entry per point; GraphicsPath requires both arrays to be the same length,
            // so adding a point means adding a type here.
            byte[] types = 
				{
					(byte) System.Drawing.Drawing2D.PathPointType.Start,
					(byte) System.Drawing.Drawing2D.PathPointType.Line,
					(byte) System.Drawing.Drawing2D.PathPointType.Line,
					(byte) System.Drawing.Drawing2D.PathPointType.Line
				};

            return new Region(new System.Drawing.Drawing2D.GraphicsPath(points, types));
        }
    }
}
