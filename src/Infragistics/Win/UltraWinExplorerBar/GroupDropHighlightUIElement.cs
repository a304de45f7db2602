/*
 * Draws the red marker that shows where a dragged group will land. The group area creates or
 * reuses one of these during a group drag and passes it the group element flagged as the
 * drop-highlight group. Initialize reads the drop position from the control's group drag-drop info
 * and sizes this element as a thin strip at the matching edge of that group. DrawForeground then
 * paints corner triangles and a line inside that strip, shaped by the same position.
 */
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// Paints no background, so only the marker shows over the group beneath it.
    /// </summary>
    public class GroupDropHighlightUIElement : UIElement
    {
        /// <summary>
        /// Starts as Next and keeps its last value whenever Initialize returns early, so a reused
        /// element with no current drop group still draws the Next shape.
        /// </summary>
        private ItemPosition GroupPosition = ItemPosition.Next;

        /// <summary>
        /// The rectangle and shape come from the group element right away, so the element can be
        /// added to the parent's children without a further call.
        /// </summary>
        public GroupDropHighlightUIElement( GroupAreaUIElement parent, GroupUIElement groupElement )
            : base( parent )
        {
            Initialize( groupElement );
        }

        /// <summary>
        /// Brush and pen are created on each call and disposed after the switch; any other position
        /// value draws nothing.
        /// </summary>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            System.Drawing.Brush b = new SolidBrush( Color.Red );
            System.Drawing.Pen p = new Pen( Color.Red );
            System.Drawing.Point[] points = new Point[3];
            // Previous and Next use this height of 4, while First and Last raise it to 7.
            int indicatorHeight = 4;

            Rectangle r = drawParams.ElementDrawingRect;

            switch ( GroupPosition )
            {
                // At the top-left corner (0,0), the first triangle is (0,0), (0,7), (8,0); the
                // second mirrors it at Right-1, and the lines run along the top edge and down the
                // right edge.
                case ItemPosition.First:
                    indicatorHeight = 7;
                    points[0] = new Point( r.Left, r.Top );
                    points[1] = new Point( r.Left, r.Top + indicatorHeight );
                    points[2] = new Point( r.Left + ( indicatorHeight + 1 ), r.Top );
                    drawParams.Graphics.FillPolygon( b, points );
                    points[0] = new Point( r.Right-1, r.Top );
                    points[1] = new Point( r.Right-1, r.Top + indicatorHeight );
                    points[2] = new Point( ( r.Right ) - indicatorHeight - 1, r.Top );
                    drawParams.Graphics.FillPolygon( b, points );
                    drawParams.Graphics.DrawLine( p, r.Right - 1, r.Top, r.Right - 1, r.Top + ( indicatorHeight - 1 ) );
                    drawParams.Graphics.DrawLine( p, r.Left, r.Top, r.Right - 1, r.Top );
                    break;

                // The same shape as First, flipped to the bottom edge at Bottom-1.
                case ItemPosition.Last:
                    indicatorHeight = 7;

                    points[0] = new Point( r.Left, r.Bottom - 1 );
                    points[1] = new Point( r.Left, ( r.Bottom ) - indicatorHeight - 1 );
                    points[2] = new Point( r.Left + ( indicatorHeight + 1 ), r.Bottom - 1 );
                    drawParams.Graphics.FillPolygon( b, points );
                    points[0] = new Point( r.Right - 1, r.Bottom - 1 );
                    points[1] = new Point( r.Right - 1, r.Bottom - indicatorHeight - 1 );
                    points[2] = new Point( ( r.Right ) - indicatorHeight - 1, r.Bottom - 1 );
                    drawParams.Graphics.FillPolygon( b, points );
                    drawParams.Graphics.DrawLine( p, r.Right - 1, r.Bottom - 1, r.Right - 1,r.Bottom - indicatorHeight );
                    drawParams.Graphics.DrawLine( p, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1 );
                    break;

                case ItemPosition.Previous:
                case ItemPosition.Next:
                    points[0] = new Point( r.Left, r.Bottom );
                    points[1] = new Point( r.Left, ( r.Bottom ) - indicatorHeight );
                    points[2] = new Point( r.Left + ( indicatorHeight * 2 ), ( r.Bottom ) - indicatorHeight - 1 );
                    drawParams.Graphics.FillPolygon( b, points );
                    points[0] = new Point( r.Right, r.Bottom );
                    points[1] = new Point( r.Right, ( r.Bottom ) - indicatorHeight );
                    points[2] = new Point( ( r.Right ) - ( indicatorHeight * 2 ), ( r.Bottom ) - indicatorHeight - 1 );
                    drawParams.Graphics.FillPolygon( b, points );
                    drawParams.Graphics.DrawLine( p, r.Left, r.Top + indicatorHeight, r.Right - 1, r.Top+indicatorHeight );

                    points[0] = new Point( r.Left, r.Top );
                    points[1] = new Point( r.Left, r.Top + indicatorHeight );
                    points[2] = new Point( r.Left + ( indicatorHeight * 2 ), r.Top + indicatorHeight );
                    drawParams.Graphics.FillPolygon( b, points );
                    points[0] = new Point( r.Right, r.Top );
                    points[1] = new Point( r.Right, r.Top + indicatorHeight );
                    points[2] = new Point( ( r.Right ) - ( indicatorHeight * 2 ), r.Top + indicatorHeight );
                    drawParams.Graphics.FillPolygon( b, points );

                    drawParams.Graphics.DrawLine( p, r.Left, r.Top + indicatorHeight, r.Right - 1, r.Top + indicatorHeight );
                    break;
            }
            // Disposal is needed because GDI+ brushes and pens hold unmanaged handles.
            b.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Positions this element from the group element's rectangle; it must run after that
        /// rectangle has been set.
        /// </summary>
        internal void Initialize( GroupUIElement groupElement )
        {
            if ( null == groupElement )
                return;

            // With no drop group, both the rectangle and the shape keep their previous values.
            if ( null == groupElement.Group.ExplorerBar.GroupDragDropInfo.DropGroup )
                return;

            GroupPosition = groupElement.Group.ExplorerBar.GroupDragDropInfo.DropPosition;

            switch ( GroupPosition )
            {
                case ItemPosition.First:
                    // A strip of drop-highlight height, flush with the top of the group.
                    this.Rect = new Rectangle( 
                              groupElement.Rect.Left, 
                              groupElement.Rect.Top, 
                              groupElement.Rect.Width, 
                              ItemAreaInnerUIElement.DROP_HIGHLIGHT_HEIGHT );
                    break;

                case ItemPosition.Last:
                    // The strip's bottom lands on Bottom-1, the last pixel row of the group.
                    this.Rect = new Rectangle(
                        groupElement.Rect.Left,
                        ( groupElement.Rect.Bottom - 1 ) - ItemAreaInnerUIElement.DROP_HIGHLIGHT_HEIGHT,
                        groupElement.Rect.Width, 
                        ItemAreaInnerUIElement.DROP_HIGHLIGHT_HEIGHT );
                    break;

                case ItemPosition.Previous:
                    // Centered on the group's top edge by moving it up half the strip height.
                    this.Rect = new Rectangle(
                        groupElement.Rect.Left,
                        groupElement.Rect.Top - ItemAreaInnerUIElement.DROP_HIGHLIGHT_HEIGHT / 2,
                        groupElement.Rect.Width, 
                        ItemAreaInnerUIElement.DROP_HIGHLIGHT_HEIGHT );

                    // In the explorer bar style the strip moves up by half the group spacing, to
                    // the middle of the gap above the group. A spacing of 6 moves it 3 pixels; 5
                    // moves it 2, because integer division rounds down.
                    if ( groupElement.ExplorerBar.IsExplorerBarStyle && 0 < groupElement.ExplorerBar.GroupSpacingResolved )
                    {
                        this.Rect = new Rectangle(
                            this.Rect.Left,
                            this.Rect.Top - groupElement.ExplorerBar.GroupSpacingResolved / 2,
                            this.Rect.Width,
                            this.Rect.Height );
                    }
                    break;

                case ItemPosition.Next:
                    // Centered on Bottom-1, then moved down by half the group spacing, the same
                    // way as Previous.
                    this.Rect = new Rectangle( 
                        groupElement.Rect.Left, 
                        ( groupElement.Rect.Bottom - 1 ) - ItemAreaInnerUIElement.DROP_HIGHLIGHT_HEIGHT / 2,
                        groupElement.Rect.Width, 
                        ItemAreaInnerUIElement.DROP_HIGHLIGHT_HEIGHT );

                    if ( groupElement.ExplorerBar.IsExplorerBarStyle && 0 < groupElement.ExplorerBar.GroupSpacingResolved )
                    {
                        this.Rect = new Rectangle(
                            this.Rect.Left,
                            this.Rect.Top + groupElement.ExplorerBar.GroupSpacingResolved / 2,
                            this.Rect.Width,
                            this.Rect.Height );
                    }
                    break;
            }
        }

        /// <summary>
        /// An empty override leaves the groups underneath visible around the marker.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // The back color is not drawn for the drop highlight.
        }
    }
}
