using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// Resize grip for the flyout. Its size limits come from the explorer bar's resolved flyout
    /// minimum and maximum sizes.
    /// </summary>
    public class FlyoutResizeHandleUIElement : DropDownResizeHandleUIElement
    {
        public readonly static Size elementSize = new Size( 12, 12 );


        /// <summary>
        /// Initializes a new <see cref="FlyoutResizeHandleUIElement"/>
        /// </summary>
        /// <param name="parent"></param>
        public FlyoutResizeHandleUIElement( UIElement parent )
            : base( parent )
        {
        }

        /// <summary>
        /// Called by the UIElement to indicate it should reinitialize itself.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            ControlUIElementBase containingControlUIElement = this.ControlElement;
            UltraExplorerBar explorerBar = null == containingControlUIElement ? null : containingControlUIElement.UltraControl as UltraExplorerBar;

            if ( null != explorerBar )
            {
                // constrain to the control max/min size
                Size minSize = explorerBar.NavigationPaneFlyoutMinimumSizeResolved;
                Size maxSize = explorerBar.NavigationPaneFlyoutMaximumSizeResolved;

                int minWidth = minSize.Width;
                int maxWidth = maxSize.Width;
                int minHeight = minSize.Height;
                int maxHeight = maxSize.Height;

                // If a minimum exceeds its maximum, the minimum is lowered to the maximum. For
                // example, min width 300 and max width 200 give a fixed 200. After this, min never
                // exceeds max on either axis.
                minWidth = Math.Min( minWidth, maxWidth );
                minHeight = Math.Min( minHeight, maxHeight );

                maxWidth = Math.Max( maxWidth, minWidth );
                maxHeight = Math.Max( maxHeight, minHeight );

                // The limits are set only when an explorer bar is found; otherwise the values from
                // base.Initialize stay.
                this.MaximumSize = new Size( maxWidth, maxHeight );
                this.MinimumSize = new Size( minWidth, minHeight );
            }
        }

        #region DrawForeground

        /// <summary>
        /// Draws the foreground at the specified drawing rectangle.
        /// </summary>
        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {
            Rectangle rect = drawParams.ElementDrawingRectInsideBorders;

            Graphics g = drawParams.Graphics;

            // draw the resize indicator - based on the NET control
            Point p1 = Point.Empty, p2 = Point.Empty;
            int dir;
            // Three parallel diagonals are drawn 4 pixels apart. Left to right they run
            // bottom-left to top-right and step right; in right-to-left they run bottom-right to
            // top-left and step left.
            if ( !drawParams.RightToLeft )
            {
                p1 = new Point( rect.Left, rect.Bottom );
                p2 = new Point( rect.Right, rect.Top );
                dir = 4;
            }
            else
            {
                p1 = new Point( rect.Right, rect.Bottom );
                p2 = new Point( rect.Left, rect.Top );
                dir = -4;
            }
            // For a 12 pixel wide rect starting at x = 0, the lines start at the bottom at x = 0,
            // 4 and 8.
            g.DrawLine( SystemPens.WindowText, p1, p2 );
            p1.Offset( dir, 0 );
            p2.Offset( dir, 0 );
            g.DrawLine( SystemPens.WindowText, p1, p2 );
            p1.Offset( dir, 0 );
            p2.Offset( dir, 0 );
            g.DrawLine( SystemPens.WindowText, p1, p2 );
        }
        #endregion	//DrawForeground

        #region DrawBackColor

        /// <summary>
        /// Draws the background color at the specified drawing rectangle.
        /// </summary>
        /// <param name="drawParams">Draw parameter object.</param>
        protected override void DrawBackColor( ref UIElementDrawParams drawParams )
        {
        }
        #endregion // DrawBackColor

        #region DrawImageBackground

        /// <summary>
        /// Draws the image background at the specified drawing rectangle.
        /// </summary>
        protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
        {
        }
        #endregion // DrawImageBackground
        #region PointInAdjustableArea

        /// <summary>
        /// Determines whether a point is in the element's adjustable area
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override bool PointInAdjustableArea( Point point )
        {
            Rectangle drawRect = this.DrawingRectInsideBorders;
            // grabHandleRect is refreshed on each hit test, so it matches the current drawing rect
            // even if the element moved since the last test.
            this.grabHandleRect = drawRect;

            if ( !drawRect.Contains( point ) )
                return false;

            Point p = point;

            // This moves the origin to the bottom-left corner with y growing upward, so the
            // diagonal from bottom-left to top-right becomes the line y = x.
            p.X -= drawRect.Left;
            p.Y = drawRect.Bottom - p.Y;

            if ( this.RightToLeftResolved )
            {
                p.X = drawRect.Right - p.X;
            }

            // A point is adjustable only below that diagonal, where y/x < 1. In a 12x12 rect,
            // offset (9,3) gives 0.33 and is adjustable, while (3,9) gives 3.0 and is not. Points
            // with x <= 0 get 1.0, which avoids a divide by zero and counts them as outside.
            double ratio = p.X <= 0 ? 1.0 : p.Y / (double)p.X;

            // if the ratio is < 1, then the slope of the line will be < 1 so point is below the diagonal, adjustment area
            return ratio < 1.0;
        }

        #endregion PointInAdjustableArea
        #region OnElementAdjusted

        /// <summary>
        /// Called after the element has been adjusted.
        /// </summary>
        public override void OnElementAdjusted( Point delta )
        {
            base.OnElementAdjusted( delta );

            UltraExplorerBar explorerBar = this.ExplorerBar;

            if ( null != explorerBar )
            {
                // After a resize, the drop shadow is recomputed so it follows the flyout's new
                // bounds.
                explorerBar.NavigationPaneExpansionManager.UpdateDropShadow();
            }
        }
        #endregion  // OnElementAdjusted
        #region OnElementAdjustmentStart

        /// <summary>
        /// Called when the element adjustment begins
        /// </summary>
        protected override void OnElementAdjustmentStart( bool isUpDownAdjustment, bool initialUpDownAdjustmentPointInBottomBorder, bool isLeftRightAdjustment, bool initialLeftRightAdjustmentPointInRightBorder )
        {
            base.OnElementAdjustmentStart( isUpDownAdjustment, initialUpDownAdjustmentPointInBottomBorder, isLeftRightAdjustment, initialLeftRightAdjustmentPointInRightBorder );

            UltraExplorerBar explorerBar = this.ExplorerBar;

            if ( null != explorerBar )
            {
                // At the start of an adjustment the shadow is updated with true. The end and abort
                // paths both call the parameterless form, so an abort does not leave it in the
                // start state.
                explorerBar.NavigationPaneExpansionManager.UpdateDropShadow( true );
            }
        }
        #endregion  // OnElementAdjustmentStart
        #region OnElementAdjustmentAborted

        /// <summary>
        /// Called if the element adjustment is aborted.
        /// </summary>
        public override void OnElementAdjustmentAborted()
        {
            base.OnElementAdjustmentAborted();

            UltraExplorerBar explorerBar = this.ExplorerBar;

            if ( null != explorerBar )
            {
                explorerBar.NavigationPaneExpansionManager.UpdateDropShadow();
            }
        }
        #endregion  // OnElementAdjustmentAborted

        #region Properties

        #region ExplorerBar

        /// <summary>
        /// Assumes the element is attached to a control element. Returns null when that control is
        /// not an UltraExplorerBar.
        /// </summary>
        public UltraExplorerBar ExplorerBar
        {
            get { return this.ControlElement.UltraControl as UltraExplorerBar; }
        }
        #endregion  // ExplorerBar

        #endregion  // Properties
    }
}
