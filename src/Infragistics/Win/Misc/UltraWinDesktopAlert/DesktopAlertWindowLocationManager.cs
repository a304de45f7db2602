#region Using directives

using Infragistics.Shared;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

#endregion Using directives

namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
    #region DesktopAlertWindowLocationManager

    internal class DesktopAlertWindowLocationManager
    {
        #region Constants

            private static Size AUTO_ALIGNMENT_THRESHOLD = new Size(16, 16);

        #endregion //Constants	

        #region Methods

            #region Public Methods

                #region GetScreenLocation

            public static Point GetScreenLocation(UltraDesktopAlertWindowInfo windowInfo,
                ScreenPosition screenPosition, Size windowSize)
            {
                return DesktopAlertWindowLocationManager.GetScreenLocation(windowInfo, screenPosition,
                    windowSize, Infragistics.Win.Utilities.GetPrimaryScreen());
            }

            /// <summary>
            /// Returns the screen coordinates for a specified 
            /// ScreenPosition enum and window size.
            /// </summary>
            /// <param name="windowInfo">The UltraDesktopAlertWindowInfo which is being shown</param>
			/// <param name="screenPosition">One of the ScreenPosition enumerations</param>
			/// <param name="windowSize">Window size in pixels</param>
            public static Point GetScreenLocation(UltraDesktopAlertWindowInfo windowInfo,
                ScreenPosition screenPosition, Size windowSize, Screen screen)
            {
                // A null screen falls back to the primary screen.
                screen = screen ?? Infragistics.Win.Utilities.GetPrimaryScreen();
                Rectangle workingArea = screen.WorkingArea;
				Point screenLocation = Point.Empty;

				// Default behaves like BottomRight when calculating
				// where its position would be.
				switch (screenPosition)
				{
					case ScreenPosition.Default:
					case ScreenPosition.BottomRight:
						// The anchors use Right and Bottom, which are exclusive, so a window of
						// the given size ends exactly at the working-area edge.
						screenLocation = new Point(workingArea.Right, workingArea.Bottom);
						screenLocation.X = screenLocation.X - windowSize.Width;
						screenLocation.Y = screenLocation.Y - windowSize.Height;
						break;
					case ScreenPosition.TopLeft:
						screenLocation = new Point(workingArea.Left, workingArea.Top);
						break;
					case ScreenPosition.TopRight:
						screenLocation = new Point(workingArea.Right, workingArea.Top);
						screenLocation.X = screenLocation.X - windowSize.Width;
						break;
					case ScreenPosition.BottomLeft:
						screenLocation = new Point(workingArea.Left, workingArea.Bottom);
						screenLocation.Y = screenLocation.Y - windowSize.Height;
						break;
					case ScreenPosition.Center:
						screenLocation = new Point(workingArea.Left, workingArea.Top);
						// Center uses integer halves. A 1920x1040 area with a 300x100 window gives
						// (810, 470) relative to the area origin.
						screenLocation.X = screenLocation.X + workingArea.Width / 2;
						screenLocation.Y = screenLocation.Y + workingArea.Height / 2;
						screenLocation.X = screenLocation.X - windowSize.Width / 2;
						screenLocation.Y = screenLocation.Y - windowSize.Height / 2;
						break;
					case ScreenPosition.Manual:
                        // We should explicitly throw an exception for manual.
                        //
						throw new Exception("DesktopAlertWindowLocationManager.GetScreenLocation cannot be called with a screenPosition of 'Manual'.");
				}

				return screenLocation;
            }
                #endregion GetScreenLocation

                #region VerifyScreenLocation

			public static bool VerifyScreenLocation( ref Point screenLocation, Size windowSize ) 
			{
                return DesktopAlertWindowLocationManager.VerifyScreenLocation(ref screenLocation, windowSize, false);
            }

            public static bool VerifyScreenLocation(ref Point screenLocation, Size windowSize, bool autoAlign)
            {
                Point originalPoint = screenLocation;

                Screen closestScreen = null;
                int rightMostScreen = 0;
                bool autoAlignedScreenLocation = false;

                for (int i = 0; i < Screen.AllScreens.Length; i++)
                {
                    Screen screen = Screen.AllScreens[i];

                    // Get the rectangle inside which the UltraDesktopAlert window can be placed.
                    Rectangle workingArea = screen.WorkingArea;

                    // If the area is touching the bottom of the screen (say user is working on a flat 
                    // monitor), we should let it go past the bottom of the screen.
                    //
                    if (autoAlign && screenLocation.X >= workingArea.X && screenLocation.X < workingArea.Right && 
                        screenLocation.Y >= workingArea.Bottom)
                        screenLocation.Y = workingArea.Bottom - 1;

                    // If the location is within the screen working area
                    if (workingArea.Contains(screenLocation))
                    {
                        closestScreen = screen;

                        // Auto-align the notification window based on the mouse position.
                        //
                        if (autoAlign)
                        {
                            if (workingArea.Contains(Control.MousePosition))
                            {
                                Size checkThreshold = AUTO_ALIGNMENT_THRESHOLD;
                                Rectangle mouseThresholdRect = workingArea;
                                // The threshold rect is the working area shrunk by 16 pixels on
                                // each side. A window within 16 pixels of an edge is snapped flush
                                // to that edge, but only while the mouse is on the same screen.
                                mouseThresholdRect.Inflate(checkThreshold.Width * -1, checkThreshold.Height * -1);

                                Rectangle windowRect = new Rectangle(screenLocation, windowSize);

                                // if the notification window's rect is not within the threshold rect, then go ahead
                                // and auto-align it so it is nearby the mouse
                                //
                                if (!mouseThresholdRect.Contains(windowRect))
                                {
                                    autoAlignedScreenLocation = true;

                                    if (windowRect.Left < mouseThresholdRect.Left)
                                        screenLocation.X = workingArea.Left;
                                    else if (windowRect.Right > mouseThresholdRect.Right)
                                        screenLocation.X = workingArea.Right - windowSize.Width;

                                    if (windowRect.Top < mouseThresholdRect.Top)
                                        screenLocation.Y = workingArea.Top;
                                    else if (windowRect.Bottom > mouseThresholdRect.Bottom)
                                        screenLocation.Y = workingArea.Bottom - windowSize.Height;
                                }
                            }
                        }
                    }

                    // The clamp below uses the rightmost edge over all screens, not the matched
                    // screen's own edge.
                    rightMostScreen = Math.Max(rightMostScreen, workingArea.Right);
                }

                // The clamp runs only when a screen contains the point and auto-align made no
                // change. A point on no screen is returned unchanged.
                if (!autoAlignedScreenLocation && closestScreen != null)
                {
                    Rectangle screenRect = closestScreen.Bounds;
                    Rectangle screenWorkingArea = closestScreen.WorkingArea;
                    screenLocation.X = Math.Min(screenLocation.X, rightMostScreen - windowSize.Width);
                    screenLocation.Y = Math.Min(screenLocation.Y, screenWorkingArea.Bottom - windowSize.Height);       
                }

                // The return value reports whether the location changed, not whether it is valid.
                return screenLocation.X != originalPoint.X || screenLocation.Y != originalPoint.Y;
            }
                #endregion VerifyScreenLocation	

                #region AnimationScrollDirectionFromScreenPosition

                /// <summary>
        /// This method returns the animation scroll direction 
        /// for a given screen position.
        /// </summary>
        public static AnimationScrollDirection AnimationScrollDirectionFromScreenPosition
            ( ScreenPosition screenPosition, bool show)
        {
            // Default, Center and Manual return Default, and only the top and bottom corners get a
            // vertical slide.
            AnimationScrollDirection retVal = AnimationScrollDirection.Default;

            switch( screenPosition )
            {
                case ScreenPosition.Default:
                    break;

                case ScreenPosition.TopLeft:
                case ScreenPosition.TopRight:
                    retVal = show == true ?
                            AnimationScrollDirection.TopToBottom :
                            AnimationScrollDirection.BottomToTop;

                    break;

                case ScreenPosition.BottomLeft:
                case ScreenPosition.BottomRight:
                    retVal = show == true ?
                         AnimationScrollDirection.BottomToTop :
                         AnimationScrollDirection.TopToBottom;

                    break;

                case ScreenPosition.Center:
                case ScreenPosition.Manual:
                    break;
            }

            return retVal;
        }
                #endregion AnimationScrollDirectionFromScreenPosition

                #region AnimationScrollDirectionFromBounds

                /// <summary>
        /// This method returns the animation scroll direction 
        /// for a given screen bounds.
        /// </summary>
        public static AnimationScrollDirection AnimationScrollDirectionFromBounds
            (Rectangle screenBounds, bool show)
        {
            Rectangle screenWorkingArea = Screen.GetWorkingArea(screenBounds);
            bool isLeft = screenWorkingArea.Left == screenBounds.Left;
            bool isTop = screenWorkingArea.Top == screenBounds.Top;
            bool isRight = screenWorkingArea.Right == screenBounds.Right;
            bool isBottom = screenWorkingArea.Bottom == screenBounds.Bottom;
            
            // Top is checked first, then bottom, left and right. Whichever edge the taskbar
            // shrinks the working area from sets the slide axis, and a working area equal to the
            // bounds gives TopToBottom when showing.
            if (isTop == false)
            {
                if (isBottom == false)
                {
                    if (isLeft == false)
                    {
                        if (isRight == false)
                            return AnimationScrollDirection.Default;
                        
                        return show == false ? 
                            AnimationScrollDirection.LeftToRight : 
                            AnimationScrollDirection.RightToLeft;
                    }

                    return show == false ? 
                        AnimationScrollDirection.RightToLeft : 
                        AnimationScrollDirection.LeftToRight;
                }

                return show == false ? 
                            AnimationScrollDirection.TopToBottom : 
                            AnimationScrollDirection.BottomToTop;
            }

            return show == false ? 
                            AnimationScrollDirection.BottomToTop : 
                            AnimationScrollDirection.TopToBottom;           
        }

                #endregion AnimationScrollDirectionFromBounds

                #region VerifyNoOverlap

        #region ProximitySortComparer

        internal class ProximitySortComparer : IComparer
        {
            private Point centerPoint = Point.Empty;

            internal ProximitySortComparer(Point centerPoint)
            {
                this.centerPoint = centerPoint;
            }

            #region IComparer.Compare

            int IComparer.Compare(object x, object y)
            {
                // A null sorts before any rectangle. Non-null items must be boxed Rectangles, or
                // the cast throws.
                if (x == null && y == null)
                    return 0;
                else if (x != null && y == null)
                    return 1;
                else if (x == null && y != null)
                    return -1;

                Rectangle x_rect = (Rectangle) x;
                Rectangle y_rect = (Rectangle) y;

                // Centres use integer halves, so odd sizes round toward the top left. A 5x5 rect
                // at (0,0) has its centre at (2,2).
                Point x_rect_center = new Point(x_rect.X + (x_rect.Width / 2), x_rect.Y + (x_rect.Height / 2));
                Point y_rect_center = new Point(y_rect.X + (y_rect.Width / 2), y_rect.Y + (y_rect.Height / 2));

                int d1 = DesktopAlertWindowLocationManager.ProximitySortComparer.GetDistanceBetweenPoints(this.centerPoint, x_rect_center);
                int d2 = DesktopAlertWindowLocationManager.ProximitySortComparer.GetDistanceBetweenPoints(this.centerPoint, y_rect_center);

                // if both distances are the same, then pick the most 
                // appropriate quadrant and sort based on that
                if (d1 > 0 && d1 == d2)
                {
                    int quad1, quad2;

                    if (x_rect_center.X >= this.centerPoint.X && x_rect_center.Y <= this.centerPoint.Y)
                        quad1 = 1;
                    else if (x_rect_center.X >= this.centerPoint.X && x_rect_center.Y >= this.centerPoint.Y)
                        quad1 = 2;
                    else if (x_rect_center.X <= this.centerPoint.X && x_rect_center.Y >= this.centerPoint.Y)
                        quad1 = 3;
                    else
                        quad1 = 4;

                    if (y_rect_center.X >= this.centerPoint.X && y_rect_center.Y <= this.centerPoint.Y)
                        quad2 = 1;
                    else if (y_rect_center.X >= this.centerPoint.X && y_rect_center.Y >= this.centerPoint.Y)
                        quad2 = 2;
                    else if (y_rect_center.X <= this.centerPoint.X && y_rect_center.Y >= this.centerPoint.Y)
                        quad2 = 3;
                    else
                        quad2 = 4;

                    if (quad1 < quad2)
                        return -1;
                    else if (quad1 == quad2)
                        return 0;
                    else
                        return 1;
                }
                else
                {
                    if (d1 < d2)
                        return -1;
                    else if (d1 == d2)
                        return 0;
                    else
                        return 1;
                }
            }

            #region GetDistanceBetweenPoints

            private static int GetDistanceBetweenPoints(Point point1, Point point2)
            {
                int x_difference = point1.X > point2.X ? 
                        point1.X - point2.X : 
                        point1.X < point2.X ? point2.X - point1.X :
                        0;

                int y_difference = point1.Y > point2.Y ? 
                        point1.Y - point2.Y :
                        point1.Y < point2.Y ? point2.Y - point1.Y :
                        0;
                
                // if both are 0 return 0
                if (x_difference == 0 && y_difference == 0)
                    return 0;

                // if one is 0, return the other
                if (x_difference == 0 && y_difference != 0)
                    return y_difference;
                if (x_difference != 0 && y_difference == 0)
                    return x_difference;

                // now use the distance formula
                double x_squared = Math.Pow(x_difference, 2);
                double y_squared = Math.Pow(y_difference, 2);
                // The distance is truncated to an int, so candidates whose distances differ by
                // less than one pixel count as equal and fall through to the quadrant rule.
                // Example: differences 3 and 4 give 5.
                return (int) Math.Sqrt(x_squared + y_squared);
            }
            #endregion GetDistanceBetweenPoints
            #endregion IComparer.Compare
        }
        #endregion ProximitySortComparer

        /// <summary>
        /// This method determines whether the specified screenLocation will overlap 
        /// any other open windows. If so it finds a valid open location.
        /// </summary>
        public static bool VerifyNoOverlap(ref Point screenLocation,
            Size windowSize, UltraDesktopAlertWindowInfo windowInfo, ArrayList openWindows, bool show)
        {
            return DesktopAlertWindowLocationManager.VerifyNoOverlap(
                ref screenLocation,
                windowSize,
                windowInfo,
                openWindows,
                show,
                System.Windows.Forms.Orientation.Vertical);
        }

        /// <param name="bias">Indicates whether the window should be moved horizontally or vertically when repositioning</param>
        public static bool VerifyNoOverlap(ref Point screenLocation,
            Size windowSize, UltraDesktopAlertWindowInfo windowInfo, ArrayList openWindows, bool show, Orientation bias)
        {
            if (windowInfo == null)
                return false;

            // Fewer than two open windows means only this window can be present, so there is
            // nothing to avoid.
            if (openWindows == null || openWindows.Count < 2)
                return true;

            // Get the screen position
            ScreenPosition screenPosition = show == true ? windowInfo.ScreenPosition : ScreenPosition.Default;

            // handle these screen positions as a special case
            if (screenPosition == ScreenPosition.Center || screenPosition == ScreenPosition.Manual)
                return DesktopAlertWindowLocationManager.VerifyNoOverlapCenterOrManual(ref screenLocation, windowSize, windowInfo, openWindows);

            bool screenLocationVerified = false;

            // Create a rectangle which specifies the screen location and window size
            Rectangle startRect = new Rectangle(screenLocation, windowSize);
            Rectangle windowRect = startRect;

            // Get the working area from the rectangle
            Rectangle screenWorkingArea = Screen.GetWorkingArea(windowRect);

            bool hBias = bias == System.Windows.Forms.Orientation.Horizontal;
            bool vBias = !hBias;

            bool isBottomLeftOrTopLeft = hBias && (screenPosition == ScreenPosition.BottomLeft || screenPosition == ScreenPosition.TopLeft);
            bool isBottomRightOrTopRight = hBias && (screenPosition == ScreenPosition.BottomRight || screenPosition == ScreenPosition.TopRight);
            bool isTopLeftOrTopRight = vBias && (screenPosition == ScreenPosition.TopLeft || screenPosition == ScreenPosition.TopRight);
            bool isBottomLeftOrBottomRight = vBias && (screenPosition == ScreenPosition.BottomLeft || screenPosition == ScreenPosition.BottomRight);
            bool isTopSide = screenPosition == ScreenPosition.TopLeft || screenPosition == ScreenPosition.TopRight;
            bool isBottomSide = screenPosition == ScreenPosition.BottomLeft || screenPosition == ScreenPosition.BottomRight;
            bool isLeftSide = screenPosition == ScreenPosition.TopLeft || screenPosition == ScreenPosition.BottomLeft;
            bool isRightSide = screenPosition == ScreenPosition.TopRight || screenPosition == ScreenPosition.BottomRight;

            // See if the show effect animation requires the windows to align vertically.
            // In such situation, we should move the new window until it doesn't intersect
            // with any other windows.
			if (show && (isBottomLeftOrTopLeft || isBottomRightOrTopRight || isTopLeftOrTopRight || isBottomLeftOrBottomRight))
            {
                // This loop runs while the rect still touches the working area. It exits through
                // the outside or alignment-only break, or through a false return when the rect
                // leaves the screen's working area.
                while (!Rectangle.Intersect(windowRect, screenWorkingArea).IsEmpty)
                {
                    bool outsideScreenWorkingArea = false;
                    bool verticalAlignmentOnly = true;

                    // Iterate all other windows
                    for (int i = 0; i < openWindows.Count; i++)
					{
                        UltraDesktopAlertWindowInfo openWindow = openWindows[i] as UltraDesktopAlertWindowInfo;

                        // This happens only when the UltraDesktopAlert is being disposed.
                        if (openWindow == null || openWindow.Disposed)
							continue;

                        // Ignore self
                        if (openWindow == windowInfo)
							continue;

                        // Get the window boundaries
                        Rectangle openWindowRect = openWindow.Bounds;
                        
                        Rectangle intersectionRect = Rectangle.Intersect(windowRect, openWindowRect);
                        if (!intersectionRect.IsEmpty)
                        {
                            if (hBias) // horizontal bias
                            {
                                // If we moved the window we need to keep it aligned however 
                                // we need to try to disable vertical alignment so the algorithm
                                // below doesn't "stomp" over the change we make here
                                verticalAlignmentOnly = false;

                                // The window is placed one pixel beyond the overlapping window on
                                // the side facing away from the anchor corner. Left-anchored
                                // windows move right, and right-anchored windows move left.
                                int newAlignmentDeltaX = (isBottomLeftOrTopLeft == true) ?
                                    openWindowRect.Right + 1 :
                                    openWindowRect.Left - (windowRect.Width + 1);

                                windowRect.X = newAlignmentDeltaX;

                                bool leftOffscreen = isBottomRightOrTopRight == true && windowRect.X < screenWorkingArea.X;
                                bool rightOffscreen = isBottomLeftOrTopLeft == true && windowRect.Right > screenWorkingArea.Right;

                                // When the row is full, the window wraps to a new row beyond the
                                // overlapping window and restarts at the anchor edge.
                                if (leftOffscreen || rightOffscreen)
                                {
                                    if (isTopSide == true)
                                        windowRect.Y = openWindowRect.Bottom + 1;
                                    else
                                        windowRect.Y = openWindowRect.Top - (windowRect.Height + 1);

                                    windowRect.X = leftOffscreen == true ?
                                        screenWorkingArea.Right - (windowRect.Width + 1) :
                                        screenWorkingArea.Left;
                                }

                                // If the new notification window would go offscreen, then break out so we can do
                                // it the regular way (by not keeping the rows vertically aligned)
                                //
                                if ((isTopSide == true && windowRect.Bottom > screenWorkingArea.Bottom) ||
                                    (isBottomSide == true && windowRect.Top < screenWorkingArea.Top))
                                {
                                    outsideScreenWorkingArea = true;
                                    break;
                                }
                            }
                            else // vertical bias
                            {
                                // If we moved the window we need to keep it aligned however 
                                // we need to try to disable vertical alignment so the algorithm
                                // below doesn't "stomp" over the change we make here
                                verticalAlignmentOnly = false;

                                int newAlignmentDeltaY = (isBottomLeftOrBottomRight == true) ?
                                    openWindowRect.Top - (windowRect.Height + 1) :
                                    openWindowRect.Bottom + 1;

                                windowRect.Y = newAlignmentDeltaY;

                                bool bottomOffscreen = isBottomLeftOrBottomRight == true && windowRect.Y < screenWorkingArea.Y;
                                bool topOffscreen = isTopLeftOrTopRight == true && windowRect.Bottom > screenWorkingArea.Bottom;

                                if (bottomOffscreen || topOffscreen)
                                {
                                    if (isLeftSide == true)
                                        windowRect.X = openWindowRect.Right + 1;
                                    else
                                        windowRect.X = openWindowRect.Left - (windowRect.Width + 1);

                                    windowRect.Y = bottomOffscreen == true ?
                                        screenWorkingArea.Bottom - (windowRect.Height + 1) :
                                        screenWorkingArea.Top;
                                }

                                // If the new notification window would go offscreen, then break out so we can do
                                // it the regular way (by not keeping the columns aligned horizontally)
                                //
                                if ((isTopSide == true && windowRect.Bottom > screenWorkingArea.Bottom) ||
                                    (isBottomSide == true && windowRect.Top < screenWorkingArea.Top))
                                {
                                    outsideScreenWorkingArea = true;
                                    break;
                                }
                            }
                        }

                        // The window must still lie completely within the working area of a screen
                        Screen screenForWindow = Screen.FromPoint(windowRect.Location);
                        if (screenForWindow == null || !screenForWindow.WorkingArea.Contains(windowRect))
                            return false;
                    }

                    // verticalAlignmentOnly stays true only when a full pass found no overlap, so
                    // the location is written back only then. A break because the window went
                    // offscreen returns false.
                    if (outsideScreenWorkingArea || verticalAlignmentOnly)
                    {
                        if (verticalAlignmentOnly)
                            screenLocation = windowRect.Location;

                        screenLocationVerified = verticalAlignmentOnly;
                        break;
                    }
                }
            }
			else
			{
                screenLocationVerified = true;

                // Iterate all other windows
                Rectangle[] openWindowRects = new Rectangle[openWindows.Count];
                Rectangle intersectingRect = Rectangle.Empty;

                for (int i = 0; i < openWindows.Count; i++)
                {
                    UltraDesktopAlertWindowInfo openWindow = openWindows[i] as UltraDesktopAlertWindowInfo;

                    // This happens only when the UltraDesktopAlert is being disposed.
                    if (openWindow == null || openWindow.Disposed)
                    {
                        openWindowRects[i] = Rectangle.Empty;
                        continue;
                    }

                    // Ignore self
                    if (openWindow == windowInfo)
                    {
                        openWindowRects[i] = Rectangle.Empty;
                        continue;
                    }

                    // Get the window boundaries
                    Rectangle openWindowRect = openWindow.Bounds;
                    openWindowRects[i] = openWindowRect;

                    // Try to do a better job handling when we are intersecting another window
                    //
                    if (windowRect.IntersectsWith(openWindowRect))
                        intersectingRect = openWindowRect;
				}

                // Try to do a better job handling when we are intersecting another window
                // 
                if (!intersectingRect.IsEmpty)
                {
                    bool preserveAlignment = DesktopAlertWindowLocationManager.MoveRect(ref windowRect, intersectingRect, openWindowRects);

                    if (preserveAlignment)
                        screenLocation = windowRect.Location;
                    else
                        screenLocationVerified = false;
                }
            }

            return screenLocationVerified;
        }

        // This method looks for the free location on the screen that lies closest
        // to the requested one without going off screen or colliding with other windows.
        //
        private static bool VerifyNoOverlapCenterOrManual(ref Point screenLocation,
            Size windowSize, UltraDesktopAlertWindowInfo windowInfo, ArrayList openWindows)
        {
            if (windowInfo == null)
                return false;

            if (windowInfo.ScreenPosition != ScreenPosition.Center && windowInfo.ScreenPosition != ScreenPosition.Manual)
                return false;

            // get the screen working area
            Rectangle windowRect = new Rectangle(screenLocation, windowSize);
            Rectangle rectForScreenLookup = windowRect;
            Rectangle screenWorkingArea = Screen.GetWorkingArea(rectForScreenLookup);

            // start with the center of the new rect
            Point windowCenter = new Point(windowRect.X + windowRect.Width / 2, windowRect.Y + windowRect.Height / 2);

            // iterate thru a grid of possible locations based on the space 'windowSize.Width + 1 space' between
            // each grid location based on the window sized
            Size moveSize = new Size(windowSize.Width + 1, windowSize.Height + 1);


            // Offsets of the window from the working-area origin, modulo the grid step, so the
            // grid lines up with the requested location. Example: X 1000, area X 0, width 299
            // gives step 300 and deltaX 100.
            int deltaX = (windowRect.X - screenWorkingArea.X) % moveSize.Width;
            int deltaY = (windowRect.Y - screenWorkingArea.Y) % moveSize.Height;

            // start iterating thru a grid of positions
            Point startingPoint = new Point((moveSize.Width - deltaX) * -1, (moveSize.Height - deltaY) * -1);

            // estimate how many locations will be on the screen, this will be used to initialize
            // the capacity of the locations collection
            int capacity = (windowSize.Width == 0 || windowSize.Height == 0) ? 0 :
                (screenWorkingArea.Width / moveSize.Width) * (screenWorkingArea.Height / moveSize.Height);

            // accumulate a sorted list of locations
            ArrayList locations = new ArrayList(capacity);

            Rectangle rect = new Rectangle(startingPoint, moveSize);

            bool end = false;

            // iterate thru the grid of locations, sorting each location by its distance from the center of the 
            // new rect's location
            while (!end)
            {
                // accumulate a sorted list of locations that lie completely on the screen
                if (rect.Left >= screenWorkingArea.Left &&
                    rect.Top >= screenWorkingArea.Top &&
                    rect.Right < screenWorkingArea.Right &&
                    rect.Bottom < screenWorkingArea.Bottom)
                {
                    locations.Add(rect);
                }

                // increment the x location by the width we are using
                rect.X += rect.Width;

                // if we are off the screen to the right, increment the y location by its height and set the x to the left most point
                if (rect.Right > screenWorkingArea.Right)
                {
                    // Y moves down only after X has run past the right edge, and X resets only
                    // while the row still ends above the bottom, so the loop stops once both edges
                    // are passed.
                    rect.Y += rect.Height;
                    if (rect.Bottom < screenWorkingArea.Bottom)
                        rect.X = startingPoint.X;
                }

                // end the loop if we are off the screen to the bottom
                end = rect.Right > screenWorkingArea.Right && rect.Bottom > screenWorkingArea.Bottom;
            }

            // sort the locations by their distance from the center of the new rect
            ProximitySortComparer comparer = new ProximitySortComparer(windowCenter);

            // ArrayList.Sort is not stable, so candidates that compare equal, including ones in
            // the same quadrant at the same distance, may come out in any order.
            locations.Sort(comparer);

            // iterate thru all possible locations on the screen bearing in mind that we've sorted these
            // locations based on their proximity to our original window location
            for (int i = 0; i < locations.Count; i++)
            {
                Rectangle thisLocation = (Rectangle)locations[i];

                // deflate this location by an amount to reduce the likelihood of collisions
                Rectangle deflatedThisLocation = thisLocation;
                // Shrinking by one pixel on each side lets a candidate touch a neighbour that sits
                // exactly one step away without counting as a collision.
                deflatedThisLocation.Inflate(-1, -1);

                // this flag will be set to false if this location collides with another window
                bool noCollisionForThisLocation = true;

                // iterate thru the list of windows other than the current window and see if 
                // this window collides with it at the location in question
                for (int j = 0; j < openWindows.Count; j++)
                {
                    UltraDesktopAlertWindowInfo thisWindow = openWindows[j] as UltraDesktopAlertWindowInfo;
                    if (thisWindow == null)
                        continue;

                    // ignore self
                    if (thisWindow == windowInfo)
                        continue;

                    Rectangle otherWindowRect = thisWindow.Bounds;
                    Rectangle intersectionRect = Rectangle.Intersect(deflatedThisLocation, otherWindowRect);

                    // if the current window and this window collide at the location in question
                    // then set the noCollisionForThisLocation to false and break out of the loop
                    if (!intersectionRect.IsEmpty)
                    {
                        noCollisionForThisLocation = false;
                        break;
                    }
                }

                // if this location does not collide with other windows then set the location and return true
                if (noCollisionForThisLocation)
                {
                    // use the original thisLocation which we saved before we deflated it
                    screenLocation = thisLocation.Location;
                    return true;
                }
            }

            // if no location was found return false
            return false;
        }

        // Added support to move a rect to the adjacent screen location that is least overlapped
        // between the the 4 edges of the the intersecting rect
        //
        /// <summary>
        /// Flags used to indicate what edges to exclude when repositioning the rectangle
        /// </summary>
        [Flags]
        internal enum RectangleEdges
        {
            None = 0,
            Top = 0x1,
            Left = 0x2,
            Right = 0x4,
            Bottom = 0x8,
            All = 0xf,
        }

        private static bool MoveRect(
            ref Rectangle rectToMove,
            Rectangle intersectingRect,
            Rectangle[] openWindows)
        {
            RectangleEdges excludedEdges = RectangleEdges.None;
            bool preserveAlignment = MoveRect(ref rectToMove, intersectingRect, ref excludedEdges);

            if (preserveAlignment)
            {
                // make sure this rect doesn't intersect any of the windows
                for (int i = 0; i < openWindows.Length; i++)
                {
                    Rectangle openWindowBounds = openWindows[i];

                    if (openWindowBounds.IsEmpty)
                        continue;
                    if (openWindowBounds.IntersectsWith(rectToMove))
                    {
                        preserveAlignment = false;
                        break;
                    }

                }
            }

            return preserveAlignment;
        }

        private static bool MoveRect(
            ref Rectangle rectToMove,
            Rectangle intersectingRect,
            ref RectangleEdges excludedEdges)
        {
            if (excludedEdges == RectangleEdges.All)
                return false;

            // Work on a local copy so that rectToMove is only changed when
            // a suitable location has been found
            Rectangle localRect = rectToMove;

            // determine the amount of movement needed towards the top, left, right or bottom, 
            // for movements towards or against directions which will put the rectangle offscreen 
            // use some arbitrarily large number
            int verticalMoveUpAmount = (localRect.Bottom > intersectingRect.Top && localRect.Bottom < intersectingRect.Bottom) ?
                localRect.Bottom - intersectingRect.Top :
                ushort.MaxValue;

            int horizontalMoveLeftAmount = (localRect.Right > intersectingRect.Left && localRect.Right < intersectingRect.Right) ?
                localRect.Right - intersectingRect.Left :
                ushort.MaxValue;

            int horizontalMoveRightAmount = (localRect.Left < intersectingRect.Right && localRect.Left > intersectingRect.Left) ?
                intersectingRect.Right - localRect.Left :
                ushort.MaxValue;

            int verticalMoveDownAmount = (localRect.Top < intersectingRect.Bottom && localRect.Top > intersectingRect.Top) ?
                intersectingRect.Bottom - localRect.Top :
                ushort.MaxValue;

            // determine the smallest movement needes which will not put the rectangle offscreen 
            bool moveUp = (verticalMoveUpAmount < ushort.MaxValue) &&
                verticalMoveUpAmount <= horizontalMoveLeftAmount &&
                verticalMoveUpAmount <= horizontalMoveRightAmount && 
                verticalMoveUpAmount <= verticalMoveDownAmount;

            bool moveLeft = (horizontalMoveLeftAmount < ushort.MaxValue) &&
                !moveUp &&
                horizontalMoveLeftAmount <= verticalMoveUpAmount &&
                horizontalMoveLeftAmount <= horizontalMoveRightAmount && 
                horizontalMoveLeftAmount <= verticalMoveDownAmount;

            bool moveRight = (horizontalMoveRightAmount < ushort.MaxValue) &&
                !moveUp && !moveLeft &&
                horizontalMoveRightAmount <= horizontalMoveLeftAmount &&
                horizontalMoveRightAmount <= verticalMoveUpAmount && 
                horizontalMoveRightAmount <= verticalMoveDownAmount;

            bool moveDown = (verticalMoveDownAmount < ushort.MaxValue) &&
                !moveUp  && !moveLeft && !moveRight &&
                verticalMoveDownAmount <= verticalMoveUpAmount &&
                verticalMoveDownAmount <= horizontalMoveLeftAmount &&
                verticalMoveDownAmount <= horizontalMoveRightAmount;

            bool isTopEdgeExcluded = (excludedEdges & RectangleEdges.Top) == RectangleEdges.Top;
            bool isLeftEdgeExcluded = (excludedEdges & RectangleEdges.Left) == RectangleEdges.Left;
            bool isRightEdgeExcluded = (excludedEdges & RectangleEdges.Right) == RectangleEdges.Right;
            bool isBottomEdgeExcluded = (excludedEdges & RectangleEdges.Bottom) == RectangleEdges.Bottom;

            // if we are trying to move up but the top edge is excluded try something else
            if (moveUp && isTopEdgeExcluded)
            {
                moveUp = false;
                if (isBottomEdgeExcluded == false)
                    moveDown = true;
                else if (isLeftEdgeExcluded == false)
                    moveLeft = true;
                else if (isRightEdgeExcluded == false)
                    moveRight = true;
            }
            // if we are trying to move left but the left edge is excluded try something else
            else if (moveLeft && isLeftEdgeExcluded)
            {
                moveLeft = false;

                if (isRightEdgeExcluded == false)
                    moveRight = true;
                else if (isBottomEdgeExcluded == false)
                    moveDown = true;
                else if (isTopEdgeExcluded == false)
                    moveUp = true;
            }
            // if we are trying to move right but the right edge is excluded try something else
            else if (moveRight && isRightEdgeExcluded)
            {
                moveRight = false;

                if (isLeftEdgeExcluded == false)
                    moveLeft = true;
                else if (isTopEdgeExcluded == false)
                    moveUp = true;
                else if (isBottomEdgeExcluded == false)
                    moveDown = true;
            }
            // if we are trying to move down but the bottom edge is excluded try something else
            else if (moveDown && isBottomEdgeExcluded)
            {
                moveDown = false;

                if (isTopEdgeExcluded == false)
                    moveUp = true;
                else if (isRightEdgeExcluded == false)
                    moveLeft = true;
                else if (isLeftEdgeExcluded == false)
                    moveRight = true;
            }

            if (moveUp)
            {
                // The one-pixel gap keeps the moved rect from sharing an edge with the
                // intersecting rect, so IntersectsWith stays false.
                localRect.Y = intersectingRect.Top - (localRect.Height + 1);
            }
            else if (moveLeft)
            {
                localRect.X = intersectingRect.Left - (localRect.Width + 1);
            }
            else if (moveRight)
            {
                localRect.X = intersectingRect.Right + 1;
            }
            else if (moveDown)
            {
                localRect.Y = intersectingRect.Bottom + 1;
            }

            RectangleEdges nonVisibleEdges = RectangleEdges.None;

            if (!IsRectangleFullyVisible(localRect, out nonVisibleEdges))
            {
                // Recursion stops when no edge fails that is not already excluded or all four edges
                // are excluded. Otherwise the failed edges are added and the move is retried from the
                // unchanged rectToMove.
                if ((excludedEdges | nonVisibleEdges) == excludedEdges)
                    return false;

                excludedEdges |= nonVisibleEdges;

                return MoveRect(ref rectToMove, intersectingRect, ref excludedEdges);
            }

            // rectToMove is assigned only on success, so a false return leaves the caller's
            // rectangle untouched.
            rectToMove = localRect;
            return true;
        }

        // Determines if all 4 corners of the passed in rectangle lie inside
        // workings areas of screens. THis is best way to determine if the given
        // rect will be fully visible if we don't have access to monitor bounds
        //
        private static bool IsRectangleFullyVisible(Rectangle rectangle, out RectangleEdges nonVisibleEdges)
        {
            nonVisibleEdges = RectangleEdges.None;

            // With a single screen, plain containment is used and nonVisibleEdges stays None even
            // when the result is false.
            if (Screen.AllScreens.Length == 1)
            {
                Rectangle workingArea = Screen.AllScreens[0].WorkingArea;

                return workingArea.Contains(rectangle);
            }

            // The corner points use Right-1 and Bottom-1 because Right and Bottom are exclusive,
            // which keeps each point on the rectangle itself.
            Point topLeft = rectangle.Location;
            Point bottomLeft = new Point(rectangle.Left, rectangle.Bottom - 1); ;
            Point topRight = new Point(rectangle.Right - 1, rectangle.Top);
            Point bottomRight = new Point(rectangle.Right - 1, rectangle.Bottom - 1);

            Screen topLeftScreen = Screen.FromPoint(topLeft);
            Screen topRightScreen = Screen.FromPoint(topRight);
            Screen bottomLeftScreen = Screen.FromPoint(bottomLeft);
            Screen bottomRightScreen = Screen.FromPoint(bottomRight);

            Rectangle topLeftWorkingArea = topLeftScreen != null ? topLeftScreen.WorkingArea : Rectangle.Empty;
            Rectangle topRightWorkingArea = topRightScreen != null ? topRightScreen.WorkingArea : Rectangle.Empty;
            Rectangle bottomLeftWorkingArea = bottomLeftScreen != null ? bottomLeftScreen.WorkingArea : Rectangle.Empty;
            Rectangle bottomRightWorkingArea = bottomRightScreen != null ? bottomRightScreen.WorkingArea : Rectangle.Empty;

            // Each edge is tested against the working area of the screen under each of its two
            // corners. That lets a rect span adjacent monitors while still flagging an edge that
            // leaves all working areas.
            bool left = topLeftScreen != null && bottomLeftScreen != null &&
                topLeft.X >= topLeftWorkingArea.Left &&
                bottomLeft.X >= bottomLeftWorkingArea.Left;

            bool top = topLeftScreen != null && topRightScreen != null &&
                topLeft.Y >= topLeftWorkingArea.Top &&
                topRight.Y >= topRightWorkingArea.Top;

            bool right = topRightScreen != null && bottomRightScreen != null &&
                topRight.X < topRightWorkingArea.Right &&
                bottomRight.X < bottomRightWorkingArea.Right;

            bool bottom = bottomLeftScreen != null && bottomRightScreen != null &&
                bottomLeft.Y < bottomLeftWorkingArea.Bottom &&
                bottomRight.Y < bottomRightWorkingArea.Bottom;

            nonVisibleEdges |= left == false ? RectangleEdges.Left : RectangleEdges.None;
            nonVisibleEdges |= top == false ? RectangleEdges.Top : RectangleEdges.None;
            nonVisibleEdges |= right == false ? RectangleEdges.Right : RectangleEdges.None;
            nonVisibleEdges |= bottom == false ? RectangleEdges.Bottom : RectangleEdges.None;

            return nonVisibleEdges == RectangleEdges.None;
        }

        #endregion VerifyNoOverlap

            #endregion Public Methods	

        #endregion Methods
    }
#endregion DesktopAlertWindowLocationManager

}
