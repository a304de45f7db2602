namespace Infragistics.Win {
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// This class provides a simplified interface
    /// to drawing the Tab element in various states
    /// using visual styles if they are supported dynamically
    /// at runtime.
    /// </summary>
    public class ThemedTab : ThemeItemBase {
        internal ThemedTab() :
            base("TAB") {
        }

        /// <summary>
        /// Draws the tab pane part of the tab.
        /// </summary>
        /// <param name="drawParams">The draw params.</param>
        /// <param name="rect">The rectangle bounding the part.</param>
        /// <param name="clipRect">The clip rectangle.</param>
        /// <returns>True if the part was successfully drawn using themes.</returns>
        public bool DrawTabPane( 
				ref UIElementDrawParams drawParams,                         
				Rectangle rect,                         
				Rectangle clipRect) {
            int TABP_PANE = 9;
            bool RTLOn = drawParams.RightToLeft;
            if (RTLOn) {
                drawParams.BeginMirroringThemes();
            }
            // The finally block ends mirroring even if drawing throws, so the mirror state never
            // leaks into later drawing.
            try {
                return base.DrawThemeBackground( ref drawParams, TABP_PANE, 0, rect, clipRect);
            } finally {
                if (RTLOn) {
                    drawParams.EndMirroringThemes();
                }
            }
        }

        /// <summary>
        /// Draws the tab body part of a tab.
        /// </summary>
        /// <param name="drawParams">The draw params.</param>
        /// <param name="rect">The rectangle bounding the part.</param>
        /// <param name="clipRect">The clip rectangle.</param>
        /// <returns>Returns True if the part was successfully drawn using themes.</returns>
        public bool DrawTabBody(
				ref UIElementDrawParams drawParams,
				Rectangle rect,
				Rectangle clipRect) {
            int  TABP_BODY = 10;
            return base.DrawThemeBackground(ref drawParams, TABP_BODY, 0, rect, clipRect);
        }

        /// <summary>
        /// Draws the tab item for a top aligned tab.
        /// </summary>
        /// <param name="leftEdge">if tab is on the left edge of a row or tabgroup</param>
        /// <param name="rightEdge">if tab is on the right edge of a row or tabgroup</param>
        /// <param name="focused">if tab contains focus</param>
        /// <param name="selected">if tab is selected</param>
        /// <param name="tabState">The draw state of the tab.</param>
        /// <param name="drawParams">The draw params.</param>
        /// <param name="rect">The rectangle bounding the part.</param>
        /// <param name="clipRect">The clip rectangle.</param>
        /// <returns>True if the part was successfully drawn using themes.</returns>
        public bool DrawTabItem(
            bool leftEdge,
            bool rightEdge,
            bool focused,
            bool selected,
            UIElementButtonState tabState,
			ref UIElementDrawParams drawParams,
			Rectangle rect,
			Rectangle clipRect
			) {

            return DrawTabItem(leftEdge, rightEdge, focused, selected, tabState, ref drawParams, rect, clipRect, TabLocation.Top);
        }

        /// <summary>
        /// Draws the tab item for a top, bottom, left or right aligned tab.
        /// </summary>
        /// <param name="leftEdge">if tab is on the left edge of a row or tabgroup</param>
        /// <param name="rightEdge">if tab is on the right edge of a row or tabgroup</param>
        /// <param name="focused">if tab contains focus</param>
        /// <param name="selected">if tab is selected</param>
        /// <param name="tabState">The draw state of the tab.</param>
        /// <param name="drawParams">The draw params.</param>
        /// <param name="rect">The rectangle bounding the part.</param>
        /// <param name="clipRect">The clip rectangle.</param>
        /// <param name="tabLocation">The location the tab is aligned to.</param>
        /// <returns>True if the part was successfully drawn using themes.</returns>
        public bool DrawTabItem( 
				bool leftEdge, 
				bool rightEdge, 
				bool focused,
				bool selected,
				UIElementButtonState tabState,
				ref UIElementDrawParams drawParams, 
				Rectangle rect,
				Rectangle clipRect, 
				TabLocation tabLocation) {
            int TABP_TOPTABITEM = 1;
            int TABP_TOPTABITEMLEFTEDGE = 2;
            int TABP_TOPTABITEMRIGHTEDGE = 3;
            int TABP_TOPTABITEMBOTHEDGE = 4;

            int part;
            // A tab touching both edges of its row uses the both-edges part, not the left or right
            // part.
            if (leftEdge && rightEdge) {
                part = TABP_TOPTABITEMBOTHEDGE;
            } else if (leftEdge) {
                part = TABP_TOPTABITEMLEFTEDGE;
            } else if (rightEdge) {
                part = TABP_TOPTABITEMRIGHTEDGE;
            } else {
                part = TABP_TOPTABITEM;
            }

            // Order sets priority: focus wins over selection, selection over disabled, and
            // disabled over hover, so a focused tab that is also hovered draws as focused.
            int state = 0;
            if (focused) {
                state = 5;
            } else if (selected) {
                state = 3;
            } else if ((tabState & UIElementButtonState.Inactive) == UIElementButtonState.Inactive) {
                state = 4;
            } else if ((tabState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver) {
                state = 2;
            } else {
                state = 1;
            }

            bool RTLOn = drawParams.RightToLeft;
            // Top tabs are drawn straight to the target; every other location is drawn off-screen
            // and rotated.
            if (tabLocation == TabLocation.Top) {
                if (RTLOn) {
                    // Mirroring is turned on only for the direct draw, and the rotated path flips
                    // right-to-left by choosing a different rotation.
                    drawParams.BeginMirroringThemes();
                }
                try {
                    return base.DrawThemeBackground(ref drawParams, part, state, rect, clipRect);
                } finally {
                    if (RTLOn) {
                        drawParams.EndMirroringThemes();
                    }
                }
            }

            // We need to do some manipulation since the non-themed theme can draw bottom and right 
            // tabs for us but the themed one can't so we need to rotate the non-clipped image
            // and draw it ourselves
            Rectangle newRect = new Rectangle( Point.Empty, rect.Size );
            RotateFlipType flipType;

            switch (tabLocation) {
                case TabLocation.Right:
                    {
                        newRect = new Rectangle(0, 0, rect.Height, rect.Width);
                        // Drawing the top-tab image with swapped width and height and then
                        // rotating it a quarter turn gives a tab of rect's size whose open edge
                        // faces the content on the right; the flip is reversed for right-to-left.
                        flipType = RTLOn ? RotateFlipType.Rotate90FlipX : RotateFlipType.Rotate90FlipNone;
                        break;
                    }
                case TabLocation.Left:
                    {
                        newRect = new Rectangle(0, 0, rect.Height, rect.Width);
                        // Left tabs use the opposite flip to right tabs, so the open edge faces
                        // right, towards the content; right-to-left swaps the two choices.
                        flipType = RTLOn ? RotateFlipType.Rotate90FlipNone : RotateFlipType.Rotate90FlipX;
                        break;
                    }
                default:
                    {
                        // Bottom tabs keep rect's size and are turned upside down, so the open
                        // edge faces upward.
                        flipType = RTLOn ? RotateFlipType.Rotate180FlipNone : RotateFlipType.Rotate180FlipX;
                        break;
                    }
            }

            Bitmap offBmp = null;
            Graphics offGraph = null;
            try {
               
                offBmp = new Bitmap(newRect.Width, newRect.Height);
                offGraph = Graphics.FromImage(offBmp);

				// The part is drawn into newRect, whose origin is 0,0, so only the bitmap is
				// painted here; clipping to the real clip rectangle happens after the rotation.
				if (!base.DrawThemeBackground(offGraph, part, state, newRect, newRect)) {
					return false;
				}

				// we need to rotate it back
                offBmp.RotateFlip(flipType);

				// and then draw it unrotated to our current graphics
				drawParams.AdjustForDrawing(ref rect);
				// Only the part of rect inside clipRect is copied, and the source offset keeps the
				// bitmap aligned with rect. For example, rect at 10,10 clipped from 15,10 reads
				// from bitmap x 5.
				Rectangle regionToDraw = rect;
				regionToDraw.Intersect(clipRect);

				drawParams.Graphics.DrawImage(offBmp, regionToDraw, 
					regionToDraw.X - rect.X, regionToDraw.Y - rect.Y, 
					regionToDraw.Width, regionToDraw.Height, GraphicsUnit.Pixel);

				return true;

            } catch (Exception) {

                return false;

            } finally {
                // The Graphics is disposed before the bitmap it draws on.
                if (offGraph != null) offGraph.Dispose();
                if (offBmp != null) offBmp.Dispose();
            }
        }
    }
}
