using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable 0618
#pragma warning disable 1591

namespace Infragistics.Win.Printing
{
	#region PreviewPageShadowUIElement

	/// <summary>
	/// Element that is used to display the one pixel border on the right and bottom of the page element.
	/// </summary>
    public class PreviewPageShadowUIElement : UIElement
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="PreviewPageShadowUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent element.</param>
        public PreviewPageShadowUIElement(PreviewPageFrameUIElement parent) : base(parent)
        {
        }

		private UltraPrintPreviewControlBase PreviewControl
		{
			get
			{
				return this.Control as UltraPrintPreviewControlBase;
			}
		}

		/// <summary>
		/// Called to initialize the appearance of the element.
		/// </summary>
		/// <param name="appearance">Appearance object passed by reference. </param>
		/// <param name="requestedProps">Flags passed in indicating what property values are required. The UIElement
		/// should set on this reference the properties it resolves in this method so the base UIElement
		/// method doesn't resolve them all for that element.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraPrintPreviewControlBase control = this.PreviewControl;

			// Style-library settings are applied first; the black default below is used only if
			// back colour is still unresolved.
			Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = Infragistics.Win.Misc.StyleUtils.GetResolutionOrder( control );
			Infragistics.Win.AppStyling.UIRole role = this.UIRole;

			if ( resolutionOrder.UseStyleBefore || resolutionOrder.UseStyleAfter )
			{
				if ( role != null )
					role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );
			}

			if ( Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColor ) )
			{
				// Black is the default shadow colour; clearing the flag keeps the base class from
				// resolving it again.
				appearance.BackColor = Color.Black;
				requestedProps &= ~ AppearancePropFlags.BackColor;
			}
			
			base.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Returns the element's <see cref="AppStyling.UIRole"/>.
		/// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraControlBase ctrl = this.PreviewControl;

                return Infragistics.Win.Misc.StyleUtils.GetRole(ctrl, Infragistics.Win.Misc.StyleUtils.Role.PrintPreviewPageShadow);
            }
        }		
	}
	#endregion //PreviewPageShadowUIElement


    #region PreviewPageUIElement

    /// <summary>
    /// Element class that displays an individual <see cref="UltraPreviewPageInfo"/>.
    /// </summary>
    public class PreviewPageUIElement : UIElement
    {
        UltraPreviewPageInfo	page = null;
        PreviewPageViewBoxUIElement  viewBoxElement = null;

        /// <summary>
        /// Initializes the element.
        /// </summary>
        /// <param name="parent">Parent element</param>
        /// <param name="page">The page that contains the information about where and how to draw the page's output.</param>		
        public PreviewPageUIElement(PreviewPageFrameUIElement parent,
            UltraPreviewPageInfo page)
            : base(parent)
        {
            Initialize(page);
        }

        /// <summary>
        /// The ultra preview page info this page ui element is associated with.
        /// </summary>
        public UltraPreviewPageInfo Page
        {
            get { return this.page; }
        }

        private UltraPrintPreviewControlBase PreviewControl
        {
            get
            {
                return this.Control as UltraPrintPreviewControlBase;
            }
        }

        /// <summary>
        /// Margin bounds converted to display pixels at the visible zoom, rounded, then offset to
        /// this element's inner top-left. Empty when there is no page or control.
        /// </summary>
        private Rectangle MarginBounds
        {
            get
            {
                UltraPrintPreviewControlBase uc = this.PreviewControl;

                if (this.page == null || uc == null)
                    return Rectangle.Empty;

                RectangleF marginRect = page.MarginBounds;
                marginRect = uc.Metrics.ConvertToDisplaySize(
                    marginRect, (float)uc.Metrics.VisibleZoom);

                Rectangle rect = new Rectangle((int)Infragistics.Win.Misc.Utilities.Round(marginRect.Left, false),
                    (int)Infragistics.Win.Misc.Utilities.Round(marginRect.Top, false),
                    (int)Infragistics.Win.Misc.Utilities.Round(marginRect.Width, false),
                    (int)Infragistics.Win.Misc.Utilities.Round(marginRect.Height, false));

                Rectangle r = this.RectInsideBorders;

                rect.Offset(r.Location);

                return rect;
            }
        }

        internal PreviewPageViewBoxUIElement ViewBoxElement
        {
            get
            {
                if ( this.viewBoxElement == null )
                    this.viewBoxElement = new PreviewPageViewBoxUIElement( this );

                return this.viewBoxElement;
            }
        }

        internal void Initialize(UltraPreviewPageInfo page)
        {
            this.page = page;

            // The page info becomes the element's primary context, so a later layout can match
            // this element to its page.
            this.PrimaryContext = page;
        }

        /// <summary>
        /// Compiled in only when PRINT_MARGIN_OUTLINE is defined; otherwise calls to it are
        /// removed.
        /// </summary>
        [System.Diagnostics.ConditionalAttribute("PRINT_MARGIN_OUTLINE")]
        private void DrawMarginOutline(Graphics g)
        {
            Rectangle r = this.MarginBounds;

            System.Windows.Forms.ControlPaint.DrawFocusRectangle(g, r, Color.Blue, Color.Red);
        }

        /// <summary>
        /// Overridden. The border style.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // Read straight from the control; the setter always throws, so the border style
                // cannot be set on the element.
                return this.PreviewControl.PageBorderStyleResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Called to initialize the appearance of the element.
        /// </summary>
        /// <param name="appearance">Appearance object passed by reference. </param>
        /// <param name="requestedProps">Flags passed in indicating what property values are required. The UIElement
        /// should set on this reference the properties it resolves in this method so the base UIElement
        /// method doesn't resolve them all for that element.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.PreviewControl.ResolvePageAppearance(this.Page, ref appearance, ref requestedProps);

            base.InitAppearance(ref appearance, ref requestedProps);
        }

		/// <summary>
		/// Overridden. Called to draw the image background of the element. 
		/// </summary>
		/// <param name="drawParams">UIElement draw params</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// The base draws any appearance image first; the page image is then drawn over it
			// using the same draw params.
			base.DrawImageBackground( ref drawParams );
			
			AppearanceData appData = new AppearanceData();

            // Draw the page image
			appData.ImageBackground = this.Page.Image;

			DrawUtility.DrawImageBackground( drawParams.Graphics, ref appData, 
                                drawParams.AlphaBlendMode, drawParams.InvalidRect,
								this, null );
		}
		
		/// <summary>
        /// Overridden. Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			// Get the inside borders rect and exit if its definitely invalid.
			Rectangle rect = this.RectInsideBorders;

			if ( rect.Width <= 0 || rect.Height <= 0 )
				return;

            UltraPrintPreviewControlBase uppc = this.PreviewControl;

            if (uppc == null || uppc.PageCount == 0)
                return;


            // A view box exists only where the metrics give one; in the main preview it is
            // normally empty and no child is added.
            Rectangle viewBoxRect = uppc.Metrics.GetViewBoxRect(this.Page, this);

            if (viewBoxRect.Width <= 0 || viewBoxRect.Height <= 0)
            {
                // Keep the view box element positioned while it holds the mouse capture.
                // 
                if (((IUltraControlElement)uppc).MainUIElement.ElementWithMouseCapture == this.ViewBoxElement)
                    viewBoxRect = Rectangle.Empty;
                else
				return;
            }

            if ( ! viewBoxRect.IsEmpty )
                viewBoxRect.Inflate( 2, 2 );

            this.ViewBoxElement.Rect = viewBoxRect;

            this.ChildElements.Add( this.ViewBoxElement );
		}

		/// <summary>
		/// Overridden. Determines whether the element is clipped to fit in the preview area.
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Overridden. Determines whether the element is clipped to fit in the preview area.
		/// </summary>
		protected override Rectangle ClipRectChildren
		{
			get
			{
				// Children are clipped to the full page rect, border included, so the inflated
				// view box border can overlap the page border.
				return this.Rect;
			}
		}

		/// <summary>
		/// Overridden. Called when the mouse goes down while on this UIElement.
		/// </summary>
		/// <param name="e">MouseEventsargs of the event.</param>
		/// <param name="adjustableArea">Whether the mouse is in the adjustable area when it went down.</param>
		/// <param name="captureMouseForElement">Whether we need to capture mouse for this class.</param>
		/// <returns>Returns whether it needed the mouse captured to itself.</returns>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{        
			bool ret =  false;
			UltraPrintPreviewControlBase uc = this.PreviewControl;

			if ( uc == null )
				return ret;

			if ( e.Button == MouseButtons.Left )
			{
                // A left click the metrics handle is consumed here; other clicks go to the base.
                if (uc.Metrics.ProcessPageMouseDown(this, e, ref captureMouseForElement))
					return true;
			}

			ret = base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			return ret;
		}

        /// <summary>
        /// Overriden. Called when the mouse goes up when the capture was to this or any of the 
        /// children element.
        /// </summary>
        /// <param name="e">MouseEventArgs.</param>
        /// <returns>Returns whether mouse capture needs to remain to this element.</returns>
        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
            UltraPrintPreviewControlBase uc = this.PreviewControl;

            if ( uc == null )
                return false;
            
			return base.OnMouseUp( e );
        }

        /// <summary>
		/// Overridden. Returns a new context infstance.
        /// </summary>
        /// <param name="type">Type of the context instance being requested</param>
        /// <param name="checkParentElementContexts">Whether to check for the instance in the parent hierarchy.</param>
        /// <returns>New context instance associated with this UIElement.</returns>
        public override object GetContext(Type type, bool checkParentElementContexts)
        {
            // An int context request gets the page number, so callers can find which page was hit.
            if (type == typeof(int))
                return this.Page.PageNumber;

            return base.GetContext(type, checkParentElementContexts);
        }

        #region AccessibilityInstance

        /// <summary>
        /// Returns the accessible object of the page.
        /// </summary>
        public override AccessibleObject AccessibilityInstance
        {
            // Page numbers are 1-based; the accessible objects are indexed from 0.
            get { return this.PreviewControl.Metrics.GetPageAccessibleObject( this.Page.PageNumber - 1 ); }
        }

        #endregion //AccessibilityInstance	
    
		/// <summary>
		/// Returns the element's <see cref="AppStyling.UIRole"/>.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get 
			{ 
				return Infragistics.Win.Misc.StyleUtils.GetRole(this.PreviewControl, Infragistics.Win.Misc.StyleUtils.Role.PrintPreviewPage); 
			}
		}

        /// <summary>
		/// Overridden. Specifies whether or not the associated UIElement instance supports accessibility. We report this per instance because specific UIElements may or may not provide accessibility support depending their current state. Failing to override properly could result in .Net - based AccessibleObjects not returned for the UIElement instance.
		/// </summary>
        public override bool IsAccessibleElement
        {
            get
            {
                return true;
            }
        }    
    }

	#endregion PreviewPageUIElement

	#region PreviewPageViewBoxUIElement

    /// <summary>
    /// Element that represents the view of the current page area displayed inside the preview control.
    /// </summary>
    public class PreviewPageViewBoxUIElement : AdjustableUIElement
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="PreviewPageViewBoxUIElement"/> class.
		/// </summary>
		/// <param name="parent">Parent uiElement object</param>
		public PreviewPageViewBoxUIElement (PreviewPageUIElement parent) : base(parent, true, true)
		{
		}

		private UltraPrintPreviewControlBase PreviewControl
		{
			get
			{
				return this.Control as UltraPrintPreviewControlBase;
			}
		}

		private UltraPreviewPageInfo Page
		{
			get
			{
				return ((PreviewPageUIElement)this.Parent).Page;
			}
		}

        /// <summary>
        /// Overridden. The border style.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return this.PreviewControl.PageViewBoxBorderStyleResolved;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

		/// <summary>
		/// Called to initialize the appearance of the element.
		/// </summary>
		/// <param name="appearance">Appearance object passed by reference. </param>
		/// <param name="requestedProps">Flags passed in indicating what property values are required. The UIElement
		/// should set on this reference the properties it resolves in this method so the base UIElement
		/// method doesn't resolve them all for that element.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraPrintPreviewThumbnail thumbnail = this.PreviewControl as UltraPrintPreviewThumbnail;

			if ( thumbnail != null )
				thumbnail.ResolveViewBoxAppearance( ref appearance, ref requestedProps );

			// Get the resolved cursor value.
			//
			if ( Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.Cursor )	)
			{
				// During a drag the closed-hand cursor always shows; otherwise the open hand shows
				// only if the box can be dragged.
				if ( this.viewBeingRepositioned )
					appearance.Cursor = this.PreviewControl.GetCursor( CursorType.HandClosed );
				else
				{
					ViewBoxDragMode dragMode = thumbnail != null ? thumbnail.ViewBoxDragModeResolved : ViewBoxDragMode.None;
			
					// The view box drag mode may restrict the scrolling within the page.
					//
					if ( dragMode == ViewBoxDragMode.Free ||
						( dragMode == ViewBoxDragMode.RestrictWithinPage && 
							Rectangle.Intersect( this.RectInsideBorders, this.Parent.RectInsideBorders ) != this.Parent.RectInsideBorders )
						)
						appearance.Cursor = this.PreviewControl.GetCursor( CursorType.HandOpen );
				}
				// reset the resolution requirement
				//
				if ( appearance.Cursor != null )
					requestedProps &= ~AppearancePropFlags.Cursor;
			}

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Overridden. Returns the inside of the borders.
		/// </summary>
		public override Rectangle RectInsideBorders
		{
			get
			{
				Rectangle rect = this.Rect;

				// Deflate by two pixels to compensate for the border.
				//
				rect.Inflate(-2, -2);

				return rect;
			}
		}

		/// <summary>
		/// Overridden. Draws the element's borders.
		/// </summary>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// Let the base draw whatever it is supposed to draw first.
			//
			base.DrawBorders(ref drawParams);
			
			// Draws a second border 1 pixel inside the first, making the 2 pixel frame that
			// RectInsideBorders removes.
			drawParams.DrawBorders    ( this.BorderStyle, this.BorderSides, Rectangle.Inflate( this.Rect, -1, -1 ) );
		}


		/// <summary>
		/// Overridden. Determines whether this element supports dragging on the left and right.
		/// </summary>
		protected override bool SupportsLeftRightAdjustmentsFromLeftBorder
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Overridden. Determines whether this element supports dragging on the top and bottom.
		/// </summary>
		protected override bool SupportsUpDownAdjustmentsFromTopBorder
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Overridden. Determines whether this element draws the adjustment bar when being sized. Default base class implementation returns false.
		/// </summary>
		protected override bool DrawAdjustmentBarWhileSizing
		{
			get
			{
				return false;
			}
		}


		/// <summary>
		/// Overridden. Determines whether the element support adjustments.
		/// </summary>
		public override bool Adjustable
		{
			get
			{
				// Adjusting is turned off.
				//
				return false;
			}
		}


		/// <summary>
		/// Indicates if the view box is being repositioned.
		/// </summary>
		private bool viewBeingRepositioned = false;
		/// <summary>
		/// Indicates the mouse down location.
		/// </summary>
		private Point mouseDownLocation;
		/// <summary>
		/// Scroll values, box rect and scroll range captured at mouse down; every move scrolls from
		/// these, not step by step, so rounding does not build up during a drag.
		/// </summary>
		private int mouseDownScrollValueX;
		private int mouseDownScrollValueY;
		private Rectangle mouseDownInsideBorderRect;
		private Point lastMousePoint;
        // Keep track of horiz/vert scroll range of the page at the time of mouse drag.
        // This is used to adjust the scroll positions.
        // 
        private ScrollRange mouseDownPreviewScrollRange;

        /// <summary>
        /// Overridden. Called when the mouse goes down while on this UIElement.
        /// </summary>
        /// <param name="e">MouseEventsargs of the event.</param>
        /// <param name="adjustableArea">Whether the mouse is in the adjustable area when it went down.</param>
        /// <param name="captureMouseForElement">Whether we need to capture mouse for this class.</param>
        /// <returns>Returns whether it needed the mouse captured to itself.</returns>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if ( this.InternalProcessMouseDown( e, adjustableArea, ref captureMouseForElement ) )
				return true;

			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		/// <summary>
		/// Overridden. Called to sets the cursor when movign over this element and not moving.
		/// </summary>
		/// <param name="e">MouseEventsargs of the event.</param> 
		protected internal override void OnMouseMove(MouseEventArgs e)
		{
			// Moves that repeat the last point are skipped so a stationary mouse causes no scroll
			// or repaint.
			if ( this.viewBeingRepositioned && lastMousePoint	!= new Point( e.X, e.Y ) )
			{
				Rectangle parentInsideBorderRect = this.Parent.RectInsideBorders;
				Rectangle rc = this.mouseDownInsideBorderRect;
				Rectangle modifiedRect = rc;

				// Where the box would be after the total mouse movement since mouse down.
				modifiedRect.Offset( e.X - this.mouseDownLocation.X, e.Y - this.mouseDownLocation.Y );

				lastMousePoint = new Point( e.X, e.Y );

				ControlUIElementBase controlElement = this.ControlElement;
				UltraPrintPreviewThumbnail thumbnail = controlElement.Control as UltraPrintPreviewThumbnail;

				// The thumbnail is used without a null check; a drag can start only when
				// InternalProcessMouseDown found a thumbnail control.
				bool restrictRectInPageRect = thumbnail.ViewBoxDragModeResolved == ViewBoxDragMode.RestrictWithinPage;
                // View box should not be moved outside the current page boundary.
				if ( restrictRectInPageRect )
				{
					// Pulls the box back inside the page on each axis. Example: box right at 130
					// and page right at 120 moves X back by 10.
					if ( modifiedRect.Right > parentInsideBorderRect.Right )
						modifiedRect.X -= modifiedRect.Right - parentInsideBorderRect.Right;
					else if ( modifiedRect.Left < parentInsideBorderRect.Left )
						modifiedRect.X -= modifiedRect.Left - parentInsideBorderRect.Left;
					if ( modifiedRect.Bottom > parentInsideBorderRect.Bottom )
						modifiedRect.Y -= modifiedRect.Bottom - parentInsideBorderRect.Bottom;
					else if ( modifiedRect.Top < parentInsideBorderRect.Top )
						modifiedRect.Y -= modifiedRect.Top - parentInsideBorderRect.Top;
				}

                // The offset passed is relative to the box's rect at mouse down, together with the
                // scroll values from then.
                if (thumbnail.Metrics.ScrollPreviewControl(this.Page,
                    (modifiedRect.Left - rc.Left),
                    (modifiedRect.Top - rc.Top),
                    this.mouseDownScrollValueX,
                    this.mouseDownScrollValueY, restrictRectInPageRect, this.mouseDownPreviewScrollRange))
				{
					// Repaints at once so the box follows the mouse while dragging.
					controlElement.DirtyChildElements( false );  
					controlElement.Control.Invalidate( this.Parent.Rect );			
					controlElement.Control.Update();
				}

			}
			base.OnMouseMove( e );
		}

		/// <summary>
		/// Overridden. Called when the mouse goes up on an element that has captured the mouse.
		/// </summary>
		/// <param name="e">Mouse event args</param>
		protected internal override bool OnMouseUp( MouseEventArgs e)
		{
			if ( this.viewBeingRepositioned )
			{
				UltraPrintPreviewThumbnail uppt = this.ControlElement.Control as UltraPrintPreviewThumbnail;

				// Add to the view history if the scrolled position changed as a result of
				// the dragging.
				//
				if ( uppt != null && uppt.PreviewControl != null )
				{
					// A view-history entry is added only when the drag actually changed a scroll
					// position.
					if ( mouseDownScrollValueX != uppt.PreviewControl.Metrics.HorizontalScrollInfo.Value
						|| mouseDownScrollValueY != uppt.PreviewControl.Metrics.VerticalScrollInfo.Value )
						uppt.PreviewControl.Metrics.AddToViewHistory();
				}

				if ( uppt != null )
					uppt.EnsureCurrentPreviewPageIsInView();

				this.OnRepositionEnded();
			}
			
			return base.OnMouseUp( e );
		}


		/// <summary>
		/// Overridden. Called when a capture held by UIElement is aborted - e.g. by the control losing focus, somebody showing a modal dialog, window getting de-activated, etc ...
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			// Drag state is reset the same way as on mouse up, but with no history entry and no
			// scroll into view.
			if ( this.viewBeingRepositioned )
				this.OnRepositionEnded();

			base.OnCaptureAborted();
		}

		/// <summary>
		/// Overridden. Indicates whether to cancel the capture on escape.
		/// </summary>
		public override bool CancelCaptureOnEscape
		{
			get
			{
				// Escape does not cancel the capture while a drag is in progress.
				return !this.viewBeingRepositioned;
			}
		}

		/// <summary>
		/// Returns the element's <see cref="AppStyling.UIRole"/>.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				return Infragistics.Win.Misc.StyleUtils.GetRole(this.PreviewControl, Infragistics.Win.Misc.StyleUtils.Role.PrintPreviewPageViewBox);
			}
		}
		
		/// <summary>
		/// Handles only left presses outside the adjustable area; true is returned for any such
		/// press, even when no drag starts, so the base does not act on it.
		/// </summary>
		internal bool InternalProcessMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// Let the user move the view box inside the control.
			//
			if ( !adjustableArea && e.Button == MouseButtons.Left )
			{
				ControlUIElementBase controlElement = this.ControlElement;

				if ( controlElement != null && controlElement.Control is UltraPrintPreviewThumbnail )
				{
					UltraPrintPreviewThumbnail thumbnail = controlElement.Control as UltraPrintPreviewThumbnail;
					
					ViewBoxDragMode dragMode = thumbnail != null ? thumbnail.ViewBoxDragModeResolved : ViewBoxDragMode.None;

					// The view box drag mode may restrict the scrolling within the page.
					//
					if ( thumbnail.PreviewControl != null )
					{
						// Same drag condition as the cursor test in InitAppearance, so the
						// open-hand cursor shows exactly where a drag can start.
						if ( dragMode == ViewBoxDragMode.Free ||
							( dragMode == ViewBoxDragMode.RestrictWithinPage && 
							Rectangle.Intersect( this.RectInsideBorders, this.Parent.RectInsideBorders ) != this.Parent.RectInsideBorders )
							)
						{
							this.viewBeingRepositioned = true;

							// Store the mouse location when the mouse went down
							//
							this.mouseDownLocation = new Point( e.X, e.Y );
							this.lastMousePoint = this.mouseDownLocation;

							// capture mouse to this element.
							//
							controlElement.CaptureMouseForElement( this );

							this.mouseDownScrollValueX = thumbnail.PreviewControl.Metrics.HorizontalScrollInfo.Value;
							this.mouseDownScrollValueY = thumbnail.PreviewControl.Metrics.VerticalScrollInfo.Value;
							this.mouseDownInsideBorderRect = this.RectInsideBorders;

							// Keep track of current scroll range.
							// 
							PreviewPageUIElement ppuie = this.GetAncestor( typeof( PreviewPageUIElement ) ) as PreviewPageUIElement;
							this.mouseDownPreviewScrollRange = ppuie != null 
								? thumbnail.PreviewControl.Metrics.CalculatePageScrollRange( ppuie.Page ) 
								: ScrollRange.Empty;
                        }
					}

					if ( controlElement.ElementWithMouseCapture == this )
					{
						captureMouseForElement = this;

						Cursor.Current = this.Cursor;
					}
					else
					{
						// If capture was not taken, any state set above is cleared so a
						// half-started drag cannot stay active.
						this.OnRepositionEnded();
					}

				}
				return true;
			}

			return false;
		}

        private void OnRepositionEnded()
        {
			this.viewBeingRepositioned = false;
			this.mouseDownLocation = Point.Empty;
			this.mouseDownInsideBorderRect = Rectangle.Empty;
			this.mouseDownScrollValueX = 0;
			this.mouseDownScrollValueY = 0;
			this.lastMousePoint = new Point( 0, 0 );

			// Marks the page area's children dirty so the next layout places the view box again
			// from the scroll positions.
			PreviewPageAreaUIElement ppaei = this.GetAncestor( typeof( PreviewPageAreaUIElement ) ) as PreviewPageAreaUIElement;
			if ( ppaei != null )
				ppaei.DirtyChildElements( true );
        }
	}

	#endregion // PreviewPageViewBoxUIElement
}
