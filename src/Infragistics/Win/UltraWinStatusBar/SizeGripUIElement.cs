/*
 * Draws a size grip in the corner of a status bar and, on a left-button press, hands the drag to a
 * native resize of the parent container from its bottom-right corner. Themed drawing is tried
 * first. DrawForeground then draws either a staircase of dotted squares (Office2007, Office2003
 * and VisualStudio2005 view styles) or the standard ControlPaint grip. InitAppearance makes the
 * back color, the themed element and (when no image is requested) the foreground transparent, so
 * only the grip marks show. The accessible object is built by the owning status bar on first use
 * and cached in a field.
 */
namespace Infragistics.Win.UltraWinStatusBar
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using Infragistics.Shared;

    public class SizeGripUIElement : UIElement
    {

        public const int DefaultWidth = 16;

        
        /// <summary>
        /// Null until AccessibilityInstance is first read, then reused for the element's lifetime.
        /// </summary>
        private System.Windows.Forms.AccessibleObject accessibleObject;
        /// <summary>
        /// Reports the grip to accessibility clients with a localized name and description and the
        /// Grip role.
        /// </summary>
        public class SizeGripAccessibleObject : UIElementAccessibleObject
		{
			public SizeGripAccessibleObject( SizeGripUIElement element ) : base(element, SR.GetString("AccessibleName_SizeGrip"), SR.GetString("AccessibleDesc_SizeGrip") )
			{
			}

			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.Grip;
				}
			}				
		}

        public SizeGripUIElement(UIElement parent)
            : base(parent)
        {
        }

        public UltraStatusBar StatusBar
        {
            // Null when the hosting control is not an UltraStatusBar; the cursor, drawing and
            // resize paths check for that.
            get { return this.Control as UltraStatusBar; }
        }

        public override Cursor Cursor
        {
            get
            {
                // The diagonal resize cursor is shown only when the status bar reports that its
                // container can be resized; otherwise the base cursor is used.
                if (this.StatusBar != null && this.StatusBar.CanResizeContainer())
                    return Cursors.SizeNWSE;

                return base.Cursor;
            }
        }

        public override bool IsAccessibleElement
        {
            get { return true; }
        }

        public override AccessibleObject AccessibilityInstance
        {
            get
            {
                // Created through the owning status bar on the first request; every later call
                // returns the same cached instance.
                if (this.accessibleObject == null)
                    this.accessibleObject = this.StatusBar.CreateAccessibilityInstance(this);
                
                return this.accessibleObject;
            }
        }

		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get 
			{
				return StyleUtils.GetRole(this.StatusBar, StyleUtils.Role.SizeGrip);
			}
		}
		
		#region DrawTheme
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            // The pane behind the grip is drawn first; if that themed call fails, the method
            // returns false and the gripper part is not drawn.
            if (!XPThemes.StatusBar.DrawStatusBarItem(ThemedStatusBar.StatusBarItem.GripperPane, ref drawParams, this.Rect, drawParams.InvalidRect))
                return false;			

            XPThemes.StatusBar.DrawStatusBarItem(ThemedStatusBar.StatusBarItem.Gripper, ref drawParams, this.Rect, drawParams.InvalidRect);

            return true;
        }
		#endregion //DrawTheme

        #region DrawForeground
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            // Without a status bar, Standard is assumed, so the ControlPaint grip below is used.
            ViewStyle viewStyle = this.StatusBar == null ? ViewStyle.Standard : this.StatusBar.ViewStyleResolved;

            switch (viewStyle)
            {
                case ViewStyle.Office2007:
                case ViewStyle.Office2003:
                case ViewStyle.VisualStudio2005:
                    // These styles get the hand-drawn dotted gripper and return early, so
                    // ControlPaint is not called.
                    this.DrawGripper(drawParams);
                    return;
            }

            // The grip color is derived from the appearance's back color for the current enabled
            // state, after alpha blending.
            Color foreColor = drawParams.GetAlphaBlendColor(drawParams.AppearanceData.GetBackColor(this.Enabled));

            ControlPaint.DrawSizeGrip(drawParams.Graphics, foreColor, this.Rect);
        }
        #endregion DrawForeground

        #region ResizeForm
        private bool ResizeForm(MouseEventArgs e)
        {			
            // Only a press that includes the left button can start a resize; returning false lets
            // OnMouseDown fall through to the base handling.
            if ((e.Button & MouseButtons.Left) == 0)
                return false;

            UltraStatusBar statusBar = this.Control as UltraStatusBar;
            
            // Check for null before using the variable.
            //
            if (statusBar == null)
                return false;

            if (!statusBar.CanResizeContainer())
                return false;

            // Handlers of BeforeDragSizeGrip can set Cancel, in which case no resize starts and
            // the press goes to the base handler.
            System.ComponentModel.CancelEventArgs args = new CancelEventArgs();
            statusBar.FireEvent(StatusBarEventIds.BeforeDragSizeGrip, args);
            if (args.Cancel)
                return false;

            Control parent = this.Control.Parent;
            // Mouse capture is released and the resize cursor set before the native call takes
            // over the drag.
            this.Control.Capture = false;
            Cursor.Current = Cursors.SizeNWSE;
            IntPtr ret = NativeWindowMethods.StartContainerResize(parent, NativeWindowMethods.HTBOTTOMRIGHT);
            // True only when StartContainerResize returns IntPtr.Zero; that value makes
            // OnMouseDown report the press as handled.
            return ret == IntPtr.Zero;
        }
        #endregion ResizeForm

        #region OnMouseDown
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
			// When a resize was started, the press is consumed here and the base handler never
			// sees it.
			if (this.ResizeForm(e))
				return true;

			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
        #endregion //OnMouseDown

        #region Navigate

		/// <summary>
		/// Overridden. Returns the new accessibility object to which one can navigate from this element.
		/// </summary>
		/// <param name="navdir">Navigation direction.</param>
		public override AccessibleObject Navigate( AccessibleNavigation navdir )
		{
            // Left or Previous moves to the last panel; for example, with three panels this is the
            // panel at index 2. All other directions go to the base navigation.
            if (navdir == AccessibleNavigation.Left || navdir == AccessibleNavigation.Previous)
            {
                UltraStatusBar sb = this.StatusBar;
                if (sb != null)
                    return sb.Panels[sb.Panels.Count - 1].AccessibilityObject;
            }

            return base.Navigate(navdir);
		}

		#endregion // Navigate

		#region DrawGripper
		/// <summary>
		/// Draws six 2x2 squares as a right-aligned staircase: three in the rightmost column, two
		/// in the next and one in the third, each with a light square one pixel down and right
		/// under a dark one, giving a shadowed dot.
		/// </summary>
		private void DrawGripper( UIElementDrawParams drawParams ) 
		{
			// Office2007 takes both colors from its color table; the other styles use the status
			// bar's dark grab-handle color with white.
			bool isOffice2007 = this.StatusBar.ViewStyleResolved == ViewStyle.Office2007;

            Color DARK     = !isOffice2007 ? this.StatusBar.MSColors.GrabHandleDarkSquare : Office2007ColorTable.Colors.StatusBarGrabHandleDarkSquare;
            Color LIGHT     = !isOffice2007 ? Color.White : Office2007ColorTable.Colors.StatusBarGrabHandleLightSquare;

            // Since we are not providing a resizing border, just draw in the rectangle inside
            // the borders.
            // 
            Rectangle rect = this.RectInsideBorders;

            Brush 	sBrush = Utilities.CreateSolidBrush( DARK );
            Brush 	lBrush = Utilities.CreateSolidBrush( LIGHT );
		
            int x = rect.X;
            int y = rect.Y;
            // Spacing in pixels between neighbouring squares, both across and down.
            int delta = 4;

            int numGrips, nSquares;

            numGrips = rect.Width / delta;
            nSquares = rect.Height / delta;

            // Need to adjust the x and y since they are calculated based on the rect.X, rect.Y
            // that do not include the borders.
            //
            x = rect.Right - delta - 1;
            // The first square sits one pixel in from the bottom-right corner; for example, with
            // Right 100 and Bottom 20 the dark square is drawn at (95,15) and the light one at
            // (96,16).
            y = rect.Bottom - delta - 1;

            // start at the bottom of the grips and work up/to left
            int i = 1;
            // j is the number of squares in the current column (3, then 2, then 1); i counts the
            // squares already drawn in that column.
            int j = 3;
            while ( j > 0 )
            {
                drawParams.Graphics.FillRectangle( lBrush, x + 1, y + 1, 2, 2 );
                drawParams.Graphics.FillRectangle( sBrush, x    , y    , 2, 2 );

                y = y - delta;
                i++;

                // A column ends after j squares or when the next y would fall above Top+1. With
                // Bottom 20 and Top 10, the first column stops after y 15 and 11 because the next
                // y (7) is too high. The next column starts 4 pixels to the left at the bottom row
                // again.
                if ( i > j || y < rect.Top + 1 )
                {
                    i = 1;
                    j --;
                    x = x - delta;
                    y = rect.Bottom - delta - 1;
                }

            }

            sBrush.Dispose();
		 
		}
		#endregion //DrawGripper

        #region InitAppearance

        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // App-styling role appearance is resolved first, but only when the component's
            // resolution order uses the style before or after control settings.
            UltraStatusBar statusBar = this.StatusBar;
            if ( statusBar != null )
            {
                Infragistics.Win.AppStyling.UIRole role = this.UIRole;

                if ( role != null )
                {
                    Infragistics.Win.AppStyling.ResolutionOrderInfo resInfo = Infragistics.Win.AppStyling.ComponentRole.GetResolutionOrderInfo(this.GetComponentRole());
					
                    if ( resInfo.UseStyleBefore || resInfo.UseStyleAfter )
                        role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );
                }
            }
            

            
            // The XOR clears a bit already known to be set, marking the property as resolved here
            // so base.InitAppearance does not supply it again.
            if ( (requestedProps & AppearancePropFlags.BackColorAlpha) != 0 )
            {
                appearance.BackColorAlpha = Alpha.Transparent;
                requestedProps = requestedProps ^ AppearancePropFlags.BackColorAlpha;
            }

            
            // The themed element is made transparent only for non-Standard view styles; Standard
            // keeps whatever the base resolves.
            if ( (requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0 && statusBar.ViewStyleResolved != ViewStyle.Standard )
            {
                appearance.ThemedElementAlpha = Alpha.Transparent;
                requestedProps = requestedProps ^ AppearancePropFlags.ThemedElementAlpha;
            }

            // When an image is requested, its flag is cleared without assigning an image and
            // foreground alpha is left alone. Only when no image is requested is the foreground
            // made transparent.
            if ( (requestedProps & AppearancePropFlags.Image) != 0 )
            {
                requestedProps = requestedProps ^ AppearancePropFlags.Image;
            }
            else if ( (requestedProps & AppearancePropFlags.ForegroundAlpha) != 0 )
            {
                appearance.ForegroundAlpha = Alpha.Transparent;
                requestedProps = requestedProps ^ AppearancePropFlags.ForegroundAlpha;
            }

            // Every property still flagged as requested is resolved by the base implementation.
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance

        #region DrawImage
		
		protected override void DrawImage(ref UIElementDrawParams drawParams)
        {
			// Draws the image carried by the resolved appearance across the element's whole
			// rectangle.
			Image image = drawParams.AppearanceData.GetImage(null);
            drawParams.DrawImage( image, this.rectValue, false, null );
        }        
		#endregion //DrawImage
    }
}
