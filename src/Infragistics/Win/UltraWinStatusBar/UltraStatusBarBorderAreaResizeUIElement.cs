/*
 * A strip or corner of the frame around a form that hosts a status bar, identified by a Win32
 * non-client hit-test code such as HTLEFT or HTBOTTOMRIGHT. That code drives all of its behaviour.
 * Contains narrows corner hit areas, Cursor and GetNonClientHitTestCode report the resize
 * direction on rounded forms, and a left press starts a native resize of the parent in that
 * direction. Drawing depends on the toolbars manager's form style: the themed window frame, plain
 * raised borders, or hand-drawn edges and rounded bottom-corner arcs. When a toolbars manager
 * exists, the appearance comes from its form-border resolution.
 */
namespace Infragistics.Win.UltraWinStatusBar
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;
    using System.Drawing;
	using Infragistics.Win.UltraWinToolbars;

	/// <summary>
	/// UltraStatusBarBorderAreaResizeUIElement class.
	/// </summary>
	public class UltraStatusBarBorderAreaResizeUIElement : UIElement
	{
        /// <summary>
        /// The hit-test code is fixed at construction and selects the shape, cursor, drawing and
        /// resize direction; the status bar is stored separately from the hosting Control.
        /// </summary>
        internal UltraStatusBarBorderAreaResizeUIElement(UIElement parent, UltraStatusBar statusBar, int hitTestCode) 
            : base( parent )
		{
			this.hitTestCode = hitTestCode;
			this.statusBar	 = statusBar;
        }

        public override bool Contains(Point point, bool ignoreClipping)
        {
			// The base test runs first, and the corner trimming below applies only to points
			// inside an element that clips itself.
			bool result = base.Contains (point, ignoreClipping );

			if( result == false || this.ClipSelf == false )
				return result;

			Rectangle rectRelativeToSB	= this.Rect;
            Rectangle rectInner			= rectRelativeToSB;
            // A 2x2 square at the element's top-left, used as the only accepted area inside the
            // inner rectangle.
            Rectangle rcOuter			= new Rectangle( rectRelativeToSB.Location, new Size( 2, 2 ) );
            
			// For corners, rectInner is the element rectangle pushed 3 pixels inward, so the
			// 3-pixel band along the outer edges stays outside it. HTBOTTOM and all non-corner
			// codes keep the base result.
			switch( this.hitTestCode )
			{
				case NativeWindowMethods.HTTOPLEFT :
					rectInner.Offset(3, 3);
					break;
				case NativeWindowMethods.HTTOPRIGHT:
					rectInner.Offset(-3, 3);
					rcOuter.Offset( rcOuter.Left - rcOuter.Width, 0);
					break;
				case NativeWindowMethods.HTBOTTOM:
					return result;
				case NativeWindowMethods.HTBOTTOMLEFT:                    
					rectInner.Offset(3, -3);
					rcOuter.Offset( 0,  rcOuter.Top - rcOuter.Height);
					break;
				case NativeWindowMethods.HTBOTTOMRIGHT:                    
					rectInner.Offset(-3, -3);
					rcOuter.Offset( rcOuter.Left - rcOuter.Width, rcOuter.Top - rcOuter.Height );
					break;

				default:
					return result;
			}
			
			
			// Example for HTTOPLEFT with Rect (0,0,8,8): rectInner is (3,3,8,8). Point (1,5) lies
			// outside it and is a hit. Point (5,5) lies inside it and is rejected, because rcOuter
			// (0,0,2,2) does not contain it.
			if (rectInner.Contains(point))
			{
				return rcOuter.Contains(point);
			}

            return true;
        }

		public override Cursor Cursor
		{
			get
			{
				UltraStatusBar	statusBar = this.StatusBar;

				// Resize cursors are given only on rounded forms whose container can be resized.
				// The top, top-left and top-right codes have no case here and get the base cursor.
				if (statusBar != null && statusBar.IsFormRounded && statusBar.CanResizeContainer())
				{
					switch (this.hitTestCode)
					{
						case NativeWindowMethods.HTLEFT:
						case NativeWindowMethods.HTRIGHT:
							return Cursors.SizeWE;
						case NativeWindowMethods.HTBOTTOM:
							return Cursors.SizeNS;
						case NativeWindowMethods.HTBOTTOMLEFT:
							return Cursors.SizeNESW;
						case NativeWindowMethods.HTBOTTOMRIGHT:
							return Cursors.SizeNWSE;
					}
				}

				return base.Cursor;
			}
		}

		#region Border3DSide

        /// <summary>
        /// Overridden. Returns the sides on which Border will be drawn.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
				// Only the NonThemed border style maps each code to fixed border sides; every
				// other style uses the base sides.
				if ( this.statusBar.ToolbarFormBorderStyle == ToolbarFormBorderStyle.NonThemed )
				{
					switch ( this.hitTestCode )
					{
						case NativeWindowMethods.HTLEFT:
							return Border3DSide.Left;
						case NativeWindowMethods.HTRIGHT:
							return Border3DSide.Right;
						case NativeWindowMethods.HTTOP:
							return Border3DSide.Top;
						case NativeWindowMethods.HTTOPLEFT:
							return Border3DSide.Left | Border3DSide.Top;
						case NativeWindowMethods.HTTOPRIGHT:
							return Border3DSide.Top | Border3DSide.Right;
						case NativeWindowMethods.HTBOTTOM:
							return Border3DSide.Bottom;
						case NativeWindowMethods.HTBOTTOMLEFT:
							return Border3DSide.Left | Border3DSide.Bottom;
						case NativeWindowMethods.HTBOTTOMRIGHT:
							return Border3DSide.Top | Border3DSide.Right;
					}
				}

                return base.BorderSides;
            }
            set 
            { 
                base.BorderSides = value;
            }
        }

		#endregion //Border3DSide
		
		#region BorderStyle

        /// <summary>
        /// Returns or sets the BorderStyle.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get 
            {
				// NonThemed border style always draws raised borders; other styles use the base
				// setting.
				if ( this.statusBar.ToolbarFormBorderStyle == ToolbarFormBorderStyle.NonThemed )
					return UIElementBorderStyle.Raised;
					
				return base.BorderStyle;
            }
            set 
            {
                base.BorderStyle = value;
            }
        }

		#endregion //BorderStyle
		
		#region DrawBorders

        /// <summary>
        /// Overridden. Draws the Border using the BorderStyle.
        /// </summary>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
			Infragistics.Win.UltraWinToolbars.IToolbarsManager toolbarsManager = this.statusBar.ToolbarsManager;	
		
			// Without a toolbars manager no border is drawn at all.
			if ( null == toolbarsManager )
				return;

			// Only the rounded form display styles draw anything here; every other style leaves
			// the element without borders.
			switch ( toolbarsManager.FormDisplayStyle )
			{
				case FormDisplayStyle.RoundedFixed:
				case FormDisplayStyle.RoundedSizable:
				{
					bool drawNativelyRounded = false;

					switch ( this.statusBar.ToolbarFormBorderStyle )
					{
						case ToolbarFormBorderStyle.Office2007:
						case ToolbarFormBorderStyle.Office2010:
						case ToolbarFormBorderStyle.Office2013:
							// Hand drawing is used only for the Office2007, Office2010 and
							// Office2013 border styles, and only when the status bar is on a form
							// and docked at the bottom; all other cases use base.DrawBorders.
							drawNativelyRounded = this.statusBar.ParentForm != null && this.statusBar.IsDockedBottom;
							break;
					}

					if ( !drawNativelyRounded )
					{
						base.DrawBorders(ref drawParams);
					}
					else
					{
						#region Corners
						Rectangle rect	= this.Rect;

						if( this.IsCorner )
						{
							// Office2013 corners are left undrawn.
							if ( this.statusBar.ToolbarFormBorderStyle == ToolbarFormBorderStyle.Office2013 )
								return;

							AppearanceData appearanceData = drawParams.AppearanceData;

							using ( 
								Pen borderPen	= new Pen( drawParams.GetAlphaBlendColor( appearanceData.BorderColor  ) ),
								border2Pen		= new Pen( drawParams.GetAlphaBlendColor( appearanceData.BorderColor2 ) )
							)
							{
								// Two concentric arcs are drawn: an 8x8 one in BorderColor and a
								// 6x6 one in BorderColor2, offset one pixel inward.
								int cornerSize	= 8;
								float startAngle	= 0f;
								float sweepAngle	= 0f;

								// Constrain the rectangle to the dimensions of the
								// arc to be drawn. The other rectangle will simply
								// offset by one from this one.
								Rectangle innerBorder = rect;
								Rectangle outerBorder = rect;
					            
								innerBorder.Width = cornerSize;
								innerBorder.Height = cornerSize;

								outerBorder.Width = cornerSize - 2;
								outerBorder.Height = cornerSize - 2;
				    
								// The original smoothing mode is restored on both exits of the
								// corner block.
								SmoothingMode orignalMode = drawParams.Graphics.SmoothingMode;
								drawParams.Graphics.SmoothingMode = SmoothingMode.AntiAlias; 
					    
								// Only bottom corners get arcs (bottom-left sweeps 90 to 180
								// degrees, bottom-right 0 to 90). For example, with Right 200 and
								// Bottom 50 the bottom-right inner arc box is (191,41,8,8) and the
								// outer one is (192,42,6,6).
								switch ( this.hitTestCode )
								{
									case NativeWindowMethods.HTBOTTOMLEFT :
										startAngle = 90;
										sweepAngle = 90;

										innerBorder.X = rect.Left;
										innerBorder.Y = rect.Bottom - ( cornerSize + 1 );					   
										break;
					        
									case NativeWindowMethods.HTBOTTOMRIGHT:
										startAngle = 0;
										sweepAngle = 90;

										innerBorder.X = rect.Right - (cornerSize + 1);
										innerBorder.Y = rect.Bottom - (cornerSize + 1);
										break;
					        
									default:
										drawParams.Graphics.SmoothingMode = orignalMode;
										return; 				        
								}

								outerBorder.X = innerBorder.X + 1;
								outerBorder.Y = innerBorder.Y + 1;

								// Since DrawArc seems to draw one pixel short on every side
								// we adjust the rectangle to accomodate this.
								drawParams.Graphics.DrawArc(border2Pen, outerBorder, startAngle, sweepAngle);
								drawParams.Graphics.DrawArc(borderPen, innerBorder, startAngle, sweepAngle);

								drawParams.Graphics.SmoothingMode = orignalMode;
							}

							return;
						}
						#endregion // Corners

						// Straight edges are built from one-pixel lines over the filled
						// background: BorderColor on the outermost pixel, BorderColor2 on the next
						// and BorderColor3DBase on the one after.
						Rectangle outer	= rect;

                        using (Brush backgroundBrush = drawParams.CreateSolidBrush(drawParams.AppearanceData.BackColor))
						    drawParams.Graphics.FillRectangle(backgroundBrush, rect);

						#region Borders

                        using (Brush borderBrush = drawParams.CreateSolidBrush(drawParams.AppearanceData.BorderColor))
						{
							switch ( this.hitTestCode )
							{
								// Example with X 0 and width 4: BorderColor at x 0, BorderColor2
								// at x 1, BorderColor3DBase at x 2.
								case NativeWindowMethods.HTLEFT:
									drawParams.Graphics.FillRectangle(borderBrush, new Rectangle(rect.Left, rect.Top, 1, rect.Height)); //the darker side

									rect.X ++;
									rect.Width = 1;
									outer = rect;
									outer.Offset( 1, 0);
									break;                            
								case NativeWindowMethods.HTRIGHT:
									// Example with X 6, width 4 and Right 10: BorderColor at x 9,
									// BorderColor2 at x 8, BorderColor3DBase at x 7.
									drawParams.Graphics.FillRectangle(borderBrush, new Rectangle(rect.Right-1, rect.Top, 1, rect.Height));

									rect.Offset(rect.Width - 2, 0);
									rect.Width = 1;
									outer = rect;
									outer.Offset( -1, 0);
									break;                            
								case NativeWindowMethods.HTBOTTOM:                                      
									drawParams.Graphics.FillRectangle(borderBrush, new Rectangle(rect.Left, rect.Bottom-1, rect.Width, 1));

									rect.Offset(0, rect.Height - 2);
									rect.Height = 1;
									outer = rect;
									outer.Offset( 0, -1);
									break;
							}

							#region Fill the inner/outer rects

                            // For HTTOP no edge line is drawn and rect is left whole, so these two
                            // fills cover the entire element.
                            using (Brush borderBrush2 = drawParams.CreateSolidBrush(drawParams.AppearanceData.BorderColor2))
							    drawParams.Graphics.FillRectangle(borderBrush2, rect);
							
							//draw the outline
							using (Brush borderBrush3dBase = drawParams.CreateSolidBrush(drawParams.AppearanceData.BorderColor3DBase))
								drawParams.Graphics.FillRectangle(borderBrush3dBase, outer);							
								
							#endregion //Fill the inner/outer rects
						}
						#endregion // Borders
					}
				
					break;
				}
			}		
        }

		#endregion //DrawBorders

        #region DrawTheme

        /// <summary>
        /// Overridden. Draws the element using the Theme.
        /// </summary>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
        	UltraStatusBar st = this.statusBar;
	
			Infragistics.Win.UltraWinToolbars.IToolbarsManager tlbMgr = st.ToolbarsManager;	
		
			// The themed window frame is drawn only when a toolbars manager exists and its border
			// style is Themed; otherwise base theme drawing decides.
			if ( null == tlbMgr )
				return base.DrawTheme(ref drawParams);			

			// Only draw the themed frame if the toolbar style is set
			// to Themed since we need to draw it when the style is
			// set to Custom
			if ( tlbMgr.ToolbarFormBorderStyle != Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.Themed )
				return base.DrawTheme( ref drawParams );			
			
			// Determine if the Window is active
			bool isActive = tlbMgr.IsFormActive;
			Rectangle rect = this.Rect;

			// Left is the fallback part, so a code not listed below draws the left frame segment.
			ThemedWindow.FramePart iPart = ThemedWindow.FramePart.Left;
    
			// Determine which frame segment to draw
			switch ( this.hitTestCode )
			{
				case NativeWindowMethods.HTLEFT: 
					iPart = ThemedWindow.FramePart.Left;
					break;
				case NativeWindowMethods.HTBOTTOM: 
					iPart = ThemedWindow.FramePart.Bottom;
					break;
				case NativeWindowMethods.HTRIGHT: 
					iPart = ThemedWindow.FramePart.Right;
					break;

				case NativeWindowMethods.HTTOP:
				case NativeWindowMethods.HTTOPLEFT:
				case NativeWindowMethods.HTTOPRIGHT:
				case NativeWindowMethods.HTBOTTOMLEFT:
				case NativeWindowMethods.HTBOTTOMRIGHT:
					// Top and corner codes report themed drawing as done without painting a frame
					// part.
					return true;
			}

			XPThemes.Window.DrawWindowFrame( false, iPart, isActive, ref drawParams, rect, drawParams.InvalidRect );

			return true;
        }

		#endregion //DrawTheme

		#region GetNonClientHitTestCode

		/// <summary>
		/// Overridden. Returns the hit test code for the specified point. Used to determine if the resize cursor should be diplayed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public override int GetNonClientHitTestCode( Point point )
        {
			UltraStatusBar statusBar = this.StatusBar;

			// The real code is reported only on rounded forms for points that pass Contains;
			// otherwise HTBORDER, the Win32 code for a border that offers no sizing.
			if (statusBar != null && statusBar.IsFormRounded && this.Contains(point))
				return this.hitTestCode;

			return NativeWindowMethods.HTBORDER ; 
        }

		#endregion //GetNonClientHitTestCode

        #region InitAppearance

        /// <summary>
        /// Overridden. Initializes the appearance object(s) associated with the element.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			// Back color and image are forced transparent before the form-border appearance is
			// resolved.
			appearance.BackColorAlpha	= Alpha.Transparent;
			appearance.ImageAlpha		= Alpha.Transparent;

			requestedProps = requestedProps ^ AppearancePropFlags.BackColorAlpha;
			requestedProps = requestedProps ^ AppearancePropFlags.ThemedElementAlpha;

			// With a toolbars manager, the remaining properties come from its form-border
			// appearance; without one, the border is made transparent.
			if ( this.statusBar.ToolbarsManager != null )
				this.statusBar.ToolbarsManager.ResolveFormBorderAppearance( ref appearance, ref requestedProps);
			else
				appearance.BorderAlpha = Alpha.Transparent;
			
        }

        #endregion InitAppearance

		#region OnMouseDown
        #region OnMouseDown

		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// When a native resize started, the press is consumed; otherwise the base handler
			// processes it.
			if (this.ResizeForm(e))
				return true;

			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        #endregion OnMouseDown		
		#endregion OnMouseDown

        #region ResizeForm
        private bool ResizeForm(MouseEventArgs e)
        {
            // Only a press including the left button can start a resize, and only when the status
            // bar says its container is resizable.
            if ((e.Button & MouseButtons.Left) == 0)
                return false;

            UltraStatusBar statusBar = this.StatusBar;

            // Check for null before using the variable.
            //
            if (statusBar == null)
                return false;

            if (!statusBar.CanResizeContainer())
				return false;

			Control parent = this.Control.Parent;

			this.Control.Capture = false;

			// The cursor comes from this element's Cursor property, so it matches the hit-test
			// code's direction.
			Cursor.Current = this.Cursor;

			// The element's own hit-test code sets the resize edge, unlike SizeGripUIElement,
			// which always passes HTBOTTOMRIGHT; a zero return makes OnMouseDown treat the press
			// as handled.
			IntPtr ret = NativeWindowMethods.StartContainerResize(parent, this.hitTestCode);

            return ret == IntPtr.Zero;
        }
        #endregion ResizeForm

        #region Private Methods
        #region AdjustRectInner

        /// <summary>
        /// True for the four corner codes; DrawBorders uses it to choose arcs over straight edges.
        /// </summary>
        private bool IsCorner
        {
            get
            {
                switch (this.hitTestCode)
                {
                    case NativeWindowMethods.HTTOPLEFT :
                    case NativeWindowMethods.HTTOPRIGHT:
                    case NativeWindowMethods.HTBOTTOMLEFT :
                    case NativeWindowMethods.HTBOTTOMRIGHT:
                        return true;
                }

                return false;

            }
        }


        /// <summary>
        /// Returns a one-pixel line derived from rect for the left, right and bottom codes; every
        /// other code gets rect unchanged.
        /// </summary>
        private Rectangle AdjustRectInner(Rectangle rect)
		{
			switch (this.hitTestCode)
			{
				case NativeWindowMethods.HTLEFT:
					return new Rectangle(rect.X + 1, rect.Y, 1, rect.Height);
				case NativeWindowMethods.HTRIGHT:
					return new Rectangle(rect.Left - 1, rect.Y, 1, rect.Height);
				case NativeWindowMethods.HTBOTTOM:
					return new Rectangle(rect.X, rect.Top - 1, rect.Width, 1);
			}

			return rect;
        }

        #endregion AdjustRectInner

		/// <summary>
		/// Read from the hosting control, so it can be null even though the constructor also stored
		/// a status bar in a field.
		/// </summary>
		internal UltraStatusBar StatusBar
		{
			get { return this.Control as UltraStatusBar; }
		}
        #endregion Private Methods

        #region Data Members

        private int hitTestCode;
		private UltraStatusBar statusBar;
		#endregion Data Members
    }
}
