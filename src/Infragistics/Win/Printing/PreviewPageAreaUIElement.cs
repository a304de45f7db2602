namespace Infragistics.Win.Printing
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;

    using Infragistics.Win.UltraWinScrollBar;
    using Infragistics.Win.Layout;
    using Infragistics.Win.Printing;
    using Infragistics.Win;
    using Infragistics.Shared;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.AppStyling.Runtime;
    using Infragistics.Shared.Serialization;

	/// <summary>
	/// UIElement for the page area of the print preview.
	/// </summary>
	public class PreviewPageAreaUIElement : UIElement
	{
		#region Private Variables

		private PreviewMouseAction						currentMouseAction;
		private Point									mouseDownLocation;
		private int										mouseDownPageNumber = -1;
		private int										mouseDownScrollValueX;
		private int										mouseDownScrollValueY;
		private double									mouseDownZoom;
		private Rectangle								mouseSelectionRect;
		private System.Windows.Forms.Timer				timer;
		private SnapshotInfo							snapshotInfo;
		private ScrollRange								maxScrollRange;
		private const int								InitialTimerInterval = 500;
		private const int								ScrollTimerInterval = 20;
		private PageOffsetInfo							pageOffsetInfo;

		private TextUIElement							textElement;
		private Rectangle								overlayRect;

		#endregion // Private Variables

		#region Constructor

		/// <summary>
		/// Constructor. Initializes a new instance of the PreviewPageAreaUIElement under the specified parent element.
		/// </summary>
		/// <param name="parent">The parent UIElement</param>
		public PreviewPageAreaUIElement( UltraPrintPreviewControlUIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region PositionChildElements
        
		/// <summary>
		/// Virtual method called to position the child elements when the size of the parent changes. Derived classes need to override this to position its child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Keep the previous children so page frames and page number elements can be reused
			// through ExtractExistingElement; anything left unclaimed in oldChildren is dropped.
			UIElementsCollection oldChildren = this.childElementsCollection;
			this.childElementsCollection = null;

			Rectangle rect = this.RectInsideBorders;
			// With an empty client area no children are kept at all, not even the page area
			// message.
			if ( rect.Width <= 0 || rect.Height <= 0 )
				return;

			UltraPrintPreviewControlBase control = this.PreviewControl;

			// With no control or no pages, only the page area message (if it has text) is shown.
			if ( null == control || 0 == control.PageCount )
			{
				this.AddPageAreaMessageElement( );
				return;
			}

			PreviewMetrics metrics = control.Metrics;
			Size pageBorderSize = control.PageBorderSize;

			int firstRow = metrics.FirstVisibleRow;
			int maxRow = metrics.MaximumVisibleRow;
			float visibleZoom = (float)metrics.VisibleZoom;
			Size visibleRowAreaSize = metrics.VisibleRowAreaSize;
			int horizontalOffset = metrics.HorizontalOffset;
			// Used to center the row area horizontally when it is narrower than the viewing area.
			int rowAreaLeftOffset = 0; // This is to center the horizontal row if the actual viewing area is less than the row area

			// The viewing area is inset 4 pixels at the top left and 2 pixels at the bottom right
			// of the inner rectangle.
			Rectangle viewingArea = Rectangle.FromLTRB(
				rect.Left + 4, rect.Top + 4, rect.Right - 2, rect.Bottom - 2 );
			// Example: a viewing area 600 wide and a row area 400 wide give an offset of (600 -
			// 400) / 2 = 100.
			if ( visibleRowAreaSize.Width < viewingArea.Width )
				rowAreaLeftOffset = ( viewingArea.Width - visibleRowAreaSize.Width ) / 2;

			// Rows are centered vertically the same way when the whole row area is shorter than
			// the viewing area.
			int nextRowVerticalOffset = rect.Top + metrics.FirstVisibleRowVerticalOffset;
			if ( visibleRowAreaSize.Height < viewingArea.Height )
				nextRowVerticalOffset += ( viewingArea.Height - visibleRowAreaSize.Height ) / 2;

			bool doShadow = true;
			int pageNumberExtraCellWidth = metrics.PageNumberExtraRowWidth;
			int extraCellHeight = metrics.PageNumberExtraRowHeight;
			Size pageNumberTextSize = metrics.PageNumberTextSize;
			PageNumberDisplayStyle pageNumberStyle = control.Settings.PageNumberDisplayStyleResolved;
			bool pageNumberBelow = pageNumberStyle == PageNumberDisplayStyle.BelowEachPage;
			bool pageNumberLeft = pageNumberStyle == PageNumberDisplayStyle.LeftOfRow;

			for ( int i = firstRow; i <= maxRow; i++ )
			{
				Size rowSize = metrics.GetRowSize( i );
				// Rows that end at or above the top of the element are skipped, but the vertical
				// offset still moves past them.
				if ( nextRowVerticalOffset + rowSize.Height > rect.Y )
				{
					int firstPage = metrics.GetFirstPageInRow( i );
					int lastPage = metrics.GetLastPageInRow( i );

					int nextPageHorizOffset = horizontalOffset + rect.Left;

					// In LeftOfRow mode, one page number, taken from the row's first page, is
					// drawn to the left of the row and centered vertically on it.
					if ( pageNumberLeft )
					{
						PreviewPageNumberUIElement pageNumberElement = UIElement.ExtractExistingElement( oldChildren, typeof( PreviewPageNumberUIElement ), true ) as PreviewPageNumberUIElement;
						int pageNumber = control.GetPreviewPage( firstPage ).PageNumber;
						if ( null == pageNumberElement )
							pageNumberElement = new PreviewPageNumberUIElement( this, pageNumber );
						else
							pageNumberElement.Initialize( pageNumber );

						int yPos = nextRowVerticalOffset + ( ( rowSize.Height - pageNumberTextSize.Height ) / 2 );
						pageNumberElement.Rect = new Rectangle( nextPageHorizOffset, yPos, pageNumberTextSize.Width, pageNumberTextSize.Height );
						this.ChildElements.Add( pageNumberElement );
					}

					// The extra page number width is always added, so pages sit in the same place
					// whether or not a number is drawn.
					nextPageHorizOffset += pageNumberExtraCellWidth;
					nextPageHorizOffset += rowAreaLeftOffset;
					// Rows narrower than the widest visible row are also centered within the row
					// area.
					if ( rowSize.Width < visibleRowAreaSize.Width )
						nextPageHorizOffset += ( visibleRowAreaSize.Width - rowSize.Width ) / 2;

					for ( int n = firstPage; n <= lastPage; n++ )
					{
						UltraPreviewPageInfo pageInfo = control.GetPreviewPage( n );
						// The physical page size is scaled by the zoom, then the border padding is
						// added to get the frame size.
						Size pageSize = metrics.ConvertToDisplaySize( pageInfo.PhysicalSize, visibleZoom );
						pageSize += pageBorderSize; // add border padding for the actual page

						Rectangle pageFrameRect = new Rectangle( nextPageHorizOffset, nextRowVerticalOffset, pageSize.Width, pageSize.Height );
						// Two extra pixels on the right and bottom leave room for the 2 pixel
						// shadow strips.
						if ( doShadow )
						{
							pageFrameRect.Width += 2;
							pageFrameRect.Height += 2;
						}

						Rectangle frameRow = pageFrameRect;
						// When the number is drawn below each page, the frame grows downward by
						// the extra cell height to hold it.
						if ( pageNumberBelow )
							frameRow.Height += extraCellHeight;

						// Frames shorter than their row are centered vertically; the page
						// rectangle moves by the same offset.
						if ( frameRow.Height < rowSize.Height )
						{
							int offset = ( rowSize.Height - frameRow.Height ) / 2;
							frameRow.Y += offset;
							pageFrameRect.Y += offset;
						}

						// Only frames that intersect the element get an element; pages outside it
						// still advance the offsets.
						if ( frameRow.IntersectsWith( rect ) )
						{
							Rectangle pageRect = new Rectangle(
								nextPageHorizOffset, pageFrameRect.Y, pageSize.Width, pageSize.Height );

							// Frames are matched to old children by page info, so a page keeps its
							// element across layouts.
							PreviewPageFrameUIElement pageFrame = UIElement.ExtractExistingElement( oldChildren, typeof( PreviewPageFrameUIElement ), true, pageInfo ) as PreviewPageFrameUIElement;
							if ( null == pageFrame )
								pageFrame = new PreviewPageFrameUIElement( this, pageInfo );
							else
								pageFrame.Initialize( pageInfo );
							pageFrame.Rect = frameRow;
							pageFrame.PageRect = pageRect;

							if ( pageNumberBelow )
							{
								// The number is centered horizontally and sits 8 pixels above the
								// bottom of the frame.
								pageFrame.PageNumberRect =
									new Rectangle( frameRow.Left + ( ( frameRow.Width - pageNumberTextSize.Width ) / 2 ),
												   frameRow.Bottom - ( pageNumberTextSize.Height + 8 ),
												   pageNumberTextSize.Width,
												   pageNumberTextSize.Height );
							}
							else
								pageFrame.PageNumberRect = Rectangle.Empty;

							if ( doShadow )
							{
								// The shadows are offset 2 pixels from the page's top left edge,
								// so they show only past the right and bottom sides.
								pageFrame.ShadowRightRect = new Rectangle(
									pageFrameRect.Right - 2, pageFrameRect.Top + 2,
									2, pageSize.Height );
								pageFrame.ShadowBottomRect = new Rectangle(
									pageFrameRect.Left + 2, pageFrameRect.Bottom - 2,
									pageSize.Width, 2 );
							}
							else
							{
								pageFrame.ShadowRightRect = Rectangle.Empty;
								pageFrame.ShadowBottomRect = Rectangle.Empty;
							}

							this.ChildElements.Add( pageFrame );
						}

						// move the horizontal offset along
						nextPageHorizOffset += pageFrameRect.Width + 6;
						// This compares against the width only, not the right edge, so a left
						// offset shortens the row. Later pages are clipped anyway.
						if ( nextPageHorizOffset >= rect.Width )
							break;
					}
				}

				// move the vertical offset along
				nextRowVerticalOffset += rowSize.Height;
				nextRowVerticalOffset += 6;
				if ( nextRowVerticalOffset >= rect.Bottom )
					break;
			}

			// The message element is added last, so it is placed over the page frames.
			this.AddPageAreaMessageElement( );
		}
		
		#endregion // PositionChildElements

		#region ClipChildren

		/// <summary>
		/// Gets a value indicating whether the child elements should be clipped to this element's rectangle.
		/// </summary>
		protected override bool ClipChildren
		{
			get { return true; }
		} 

		#endregion // ClipChildren

		#region MousePanning

		/// <summary>
		/// Indicates whether the element supports horizontal mouse panning.
		/// </summary>
		protected override bool SupportsHorizontalMousePanning
		{
			get
			{
				UltraPrintPreviewControlBase control = this.PreviewControl;
				return control != null ? control.SupportsHorizontalMousePanning : false;
			}
		}

		/// <summary>
		/// Indicates whether the element supports vertical mouse panning.
		/// </summary>
		protected override bool SupportsVerticalMousePanning
		{
			get
			{
				UltraPrintPreviewControlBase control = this.PreviewControl;
				return control != null ? control.SupportsVerticalMousePanning : false;
			}
		}

		/// <summary>
		/// Called when the mouse is panned horizontally.
		/// </summary>
		/// <param name="delta">The number of pixels the mouse was moved in the horizontal direction.</param>
		protected override void OnMousePanHorizontal(int delta)
		{
            this.PreviewControl.ProcessHorizontalMousePan(delta);
		}

		/// <summary>
		/// Called when the mouse is panned vertically.
		/// </summary>
		/// <param name="delta">The number of pixels the mouse was moved in the vertical direction.</param>
		protected override void OnMousePanVertical(int delta)
		{
            this.PreviewControl.ProcessVerticalMousePan(delta);
		}
	
		#endregion // MousePanning

		#region Mouse Down/Move/Up & CaptureAborted

		/// <summary>
		/// Called when the left mouse button is pressed.
		/// </summary>
		/// <param name="e">A <b>MouseEventArgs</b> that contains the event data.</param>
		/// <param name="adjustableArea">If true then the mouse is within the adjustable area. The default adjustable area depends upon the system's resize handle (WM_NCHITTEST) however this can be changed by setting the <see cref="UIElement.AdjustableAreaThickness"/></param>
		/// <param name="captureMouseForElement">If this element wants to capture the mouse then set parameter to a non-null value.</param>
		/// <returns>True to stop subsequent processing of the mouse down.</returns>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			const PreviewMouseAction noneAction = PreviewMouseAction.None;

			// A new press while another action still holds capture ends that action first.
			if ( noneAction != currentMouseAction && this.HasCapture )
				this.ControlElement.TerminateCapture( );

			if ( e.Button == System.Windows.Forms.MouseButtons.Left )
			{
				this.mouseDownLocation = new Point( e.X, e.Y );
				ControlUIElementBase orColElement = this.ControlElement;
				UltraPrintPreviewControlBase pvControl = orColElement.Control as UltraPrintPreviewControlBase;
                // The resolved action is fixed at mouse down and stays until
                // OnPreviewMouseActionEnded resets it.
                this.currentMouseAction = pvControl.Metrics.PreviewMouseActionResolved;

				if ( noneAction != currentMouseAction )
				{
					// The scroll position and zoom at mouse down are the baseline that drag, pan
					// and selection deltas are measured against.
					this.mouseDownScrollValueX = pvControl.Metrics.HorizontalScrollInfo.Value;
					this.mouseDownScrollValueY = pvControl.Metrics.VerticalScrollInfo.Value;
					this.mouseDownZoom = pvControl.Metrics.VisibleZoom;
					orColElement.CaptureMouseForElement( this );

					// Capture can be refused. In that case the action state is reset right away,
					// but the press is still treated as handled.
					if ( orColElement.ElementWithMouseCapture == this )
					{
						captureMouseForElement = this;
						System.Windows.Forms.Cursor.Current = this.Cursor;

						switch ( currentMouseAction )
						{
							case PreviewMouseAction.Snapshot:
								UIElement clickedElement = this.ElementFromPoint( new Point( e.X, e.Y ) );
								if ( ( clickedElement as PreviewPageUIElement ) != null )
									this.mouseDownPageNumber = ( clickedElement as PreviewPageUIElement ).Page.PageNumber - 1;
								// The snapshot origin is given relative to this element, not to
								// the control.
								this.snapshotInfo = pvControl.Metrics.CreateSnapshotInfo(
									new Point( e.X - this.Rect.X, e.Y - this.Rect.Y ), clickedElement );
								if ( this.snapshotInfo != null )
									this.maxScrollRange = this.snapshotInfo.ScrollRange;
								break;

							case PreviewMouseAction.Pan:
								// Pan anchors zooming to the point under the mouse only when pages
								// exist; with no pages, pageOffsetInfo stays null.
								if ( pvControl.PageCount > 0 )
									this.pageOffsetInfo = pvControl.Metrics.CreatePageOffsetInfo(
										new Point( e.X - this.Rect.X, e.Y - this.Rect.Y ) );
								else
									this.pageOffsetInfo = null;
								break;

							case PreviewMouseAction.ZoomIn:
							case PreviewMouseAction.ZoomOut:
								{
									if ( pvControl.PageCount > 0 )
									{
										this.maxScrollRange = pvControl.Metrics.CalculateVisibleAreaScrollRange( );
										// This starts the selection rectangle right away, at zero
										// size.
										ProcessMouseMove( e.X, e.Y );
									}
									else
										this.maxScrollRange = ScrollRange.Empty;
								}
								break;
						}

						return true;
					}

					this.OnPreviewMouseActionEnded( );
					return true;
				}
			}

			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		/// <summary>
		/// Called when the left mouse button is held down.
		/// </summary>
		/// <param name="e">A <b>MouseEventArgs</b> that contains the event data.</param>
		protected internal override void OnMouseMove( System.Windows.Forms.MouseEventArgs e )
		{
			if ( currentMouseAction != PreviewMouseAction.None )
			{
				ProcessMouseMove( e.X, e.Y );
			}

			base.OnMouseMove( e );
		}

		/// <summary>
		/// Called when the left mouse button is released.
		/// </summary>
		/// <param name="e">A <b>MouseEventArgs</b> that contains the event data.</param>
		/// <returns>True to stop subsequent processing of the mouse up.</returns>
		protected internal override bool OnMouseUp( System.Windows.Forms.MouseEventArgs e )
		{
			UltraPrintPreviewControlBase printPreviewControl = this.PreviewControl;

			if ( null == printPreviewControl )
				return false;

			switch ( this.currentMouseAction )
			{
				case PreviewMouseAction.Pan:
				case PreviewMouseAction.Drag:
					// The view is added to history only if the press moved the view or changed it;
					// a plain click adds no entry.
					if ( ( this.mouseDownLocation != new Point( e.X, e.Y ) )
						|| ( this.mouseDownZoom != printPreviewControl.Metrics.VisibleZoom )
						|| ( this.mouseDownScrollValueX != printPreviewControl.Metrics.HorizontalScrollInfo.Value )
						|| ( this.mouseDownScrollValueY != printPreviewControl.Metrics.VerticalScrollInfo.Value ) )
					{
						printPreviewControl.Metrics.AddToViewHistory( );
					}
					break;

				case PreviewMouseAction.Snapshot:
                    this.overlayRect = Rectangle.Empty;

					// A click that neither moved nor scrolled copies the whole element; a drag
					// captures only the selection.
					if ( ( this.mouseDownLocation == new Point( e.X, e.Y ) )
						&& ( this.mouseDownScrollValueX == printPreviewControl.Metrics.HorizontalScrollInfo.Value )
						&& ( this.mouseDownScrollValueY == printPreviewControl.Metrics.VerticalScrollInfo.Value ) )
					{
						if ( printPreviewControl.Metrics.CopyElementToClipboard( this ) )
                            this.overlayRect = this.Rect;
					}
					else
					{
						Rectangle selectionRect = this.mouseSelectionRect;
						// The selection is kept in element coordinates here, but the Metrics calls
						// expect coordinates relative to this element.
						selectionRect.Offset( -this.Rect.Left, -this.Rect.Top );
                        this.overlayRect = printPreviewControl.Metrics.ProcessSnapshot( this.snapshotInfo, selectionRect );
					}

                    // The overlay is shown only if something was copied. A one-time 800 ms timer
                    // then clears it.
                    if ( !this.overlayRect.Size.IsEmpty )
                    {
                        Timer overlayTimer = Infragistics.Win.Utilities.CreateTimer( );
                        overlayTimer.Tick += this.OnOverlayTimerTick;
                        overlayTimer.Interval = 800;
                        overlayTimer.Start( );
                    }

					break;

				case PreviewMouseAction.ZoomOut:
					{
						Rectangle selectionRect = this.mouseSelectionRect;
						selectionRect.Offset( -this.Rect.Left, -this.Rect.Top );
						printPreviewControl.Metrics.ProcessZoomOut( selectionRect );
					}
					break;

				case PreviewMouseAction.ZoomIn:
					{
						Rectangle selectionRect = this.mouseSelectionRect;
						selectionRect.Offset( -this.Rect.Left, -this.Rect.Top );
						printPreviewControl.Metrics.ProcessZoomIn( selectionRect );
					}
					break;
			}
			// This always runs, so capture state, the selection and the autoscroll timer are
			// cleared even for unhandled actions.
			this.OnPreviewMouseActionEnded( );
			return base.OnMouseUp( e );
		}

        private void OnOverlayTimerTick( object sender, EventArgs e )
        {
            Timer overlayTimer = sender as Timer;
            // Each overlay timer unhooks and disposes itself on its first tick, so it fires only
            // once.
            overlayTimer.Tick -= this.OnOverlayTimerTick;
            overlayTimer.Stop( );
            overlayTimer.Dispose( );

            this.overlayRect = Rectangle.Empty;
            this.Invalidate( );
        }

		/// <summary>
		/// Called when an element that currently has capture has aborted the capture.
		/// </summary>
		protected internal override void OnCaptureAborted( )
		{
			this.OnPreviewMouseActionEnded( );

			base.OnCaptureAborted( );
		}

		/// <summary>
		/// Determines if the current mouse capture should be aborted if the user presses the escape key. When the value of this property is true and the user presses the <b>Esc</b> key, the <see cref="UIElement.OnCaptureAborted"/> method will be called and the mouse capture will end.
		/// </summary>
		public override bool CancelCaptureOnEscape
		{
			get
			{
				// Esc cancels selection style actions, but not dragging or panning.
				switch ( this.currentMouseAction )
				{
					case PreviewMouseAction.Drag:
					case PreviewMouseAction.Pan:
						return false;

					case PreviewMouseAction.Snapshot:
					case PreviewMouseAction.ZoomOut:
					case PreviewMouseAction.ZoomIn:
						return true;
				}

				return true;
			}
		} 

		#endregion // Mouse Down/Move/Up & CaptureAborted

		#region OnAfterDraw

		/// <summary>
		/// This method is called after any drawing for this element has been performed. This will be called even if <see cref="UIElement.DrawImplemented"/> is false.
		/// </summary>
		/// <param name="defaultDrawParams"></param>
		protected override void OnAfterDraw( ref UIElementDrawParams defaultDrawParams )
		{
			// The selection rectangle is drawn as a dotted frame during snapshot and zoom drags.
			if ( !this.mouseSelectionRect.Size.IsEmpty )
				defaultDrawParams.DrawBorders( UIElementBorderStyle.Dotted, System.Windows.Forms.Border3DSide.All,
					SystemColors.WindowFrame, SystemColors.WindowFrame, this.mouseSelectionRect, defaultDrawParams.InvalidRect );

			// Added a small overlay text after we get the snapshot overly to indicate
			// to the user what they copied to the clipboard just to avoid confusion.
			// 
			Size overlaySize = this.overlayRect.Size;
			if ( !overlaySize.IsEmpty )
			{
				AppearanceData displayTextOverlayAppearance = new AppearanceData( );

				// A semi-transparent black (alpha 170) dims the copied area.
				displayTextOverlayAppearance.BackColor = Color.FromArgb( 128 + 42, 0, 0, 0 );
                defaultDrawParams.DrawBackColor( ref displayTextOverlayAppearance, this.overlayRect, Rectangle.Intersect( this.overlayRect, defaultDrawParams.InvalidRect ), this.Enabled, null );

				string displayText = SR.GetString( "PrintPreview_Snapshot_Text" );
				// The caption is skipped when the resource string is null or empty, leaving only
				// the dim overlay.
				if ( displayText != null && displayText.Length > 0 )
				{
					SizeF textSizeF = DrawUtility.MeasureString( defaultDrawParams.Graphics, displayText, defaultDrawParams.Font,
						overlayRect.Size, DrawUtility.GetGdiDrawStringFlags( this ) );
					
					// Just to be on the safe side, increase some height and width to the measured text to compensate
					// for floating point to int conversions.
					// 
					textSizeF.Height += 4;
					textSizeF.Width += 8;

					// Constrain the display text overlay within the actual print preview screen area.
					// 
					Rectangle displayTextOverlaRect = overlayRect;
					// The caption box is centered within the overlay; a dimension larger than the
					// overlay keeps the overlay's size.
					if ( textSizeF.Height < displayTextOverlaRect.Height )
					{
						displayTextOverlaRect.Y += ( displayTextOverlaRect.Height - (int)textSizeF.Height ) / 2;
						displayTextOverlaRect.Height = (int)textSizeF.Height;
					}
					if ( textSizeF.Width < displayTextOverlaRect.Width )
					{
						displayTextOverlaRect.X += ( displayTextOverlaRect.Width - (int)textSizeF.Width ) / 2;
						displayTextOverlaRect.Width = (int)textSizeF.Width;
					}

					// Draw the black outline rectangle.
					// 
					displayTextOverlayAppearance.BackColor = Color.FromArgb( 255, 0, 0, 0 );
                    defaultDrawParams.DrawBackColor( ref displayTextOverlayAppearance, displayTextOverlaRect, Rectangle.Intersect( displayTextOverlaRect, defaultDrawParams.InvalidRect ), this.Enabled, null );

					// Offset the sunken overlay rectangle by 3 horiz and 2 verti pixels towards the bottom right.
					// 
					displayTextOverlaRect.Offset( 3, 2 );

					DrawUtility.DrawString( defaultDrawParams.Graphics, displayText, defaultDrawParams.Font,
						displayTextOverlaRect, Color.White, DrawUtility.GetGdiDrawStringFlags( this ) );
				}
			}

			base.OnAfterDraw( ref defaultDrawParams );
		}

		#endregion // OnAfterDraw

		#region RoleResolution

		/// <summary>
		/// Provides access to the resolved <see cref="AppStyling.UIRole"/> for this UIElement.
		/// </summary>
		/// <seealso cref="AppStyling.ControlUIRoleProvider"/>
		/// <seealso cref="AppStyling.UIRole"/>
		/// <seealso cref="UIElement.Role"/>
		public override UIRole UIRole
		{
			get
			{
				return Misc.StyleUtils.GetRole( this.PreviewControl, Misc.StyleUtils.Role.PrintPreviewPageArea );
			}
		}

		#endregion //RoleResolution

		#endregion // Base Class Overrides

		#region Private Methods

		private void OnPreviewMouseActionEnded()
		{
			if ( PreviewMouseAction.None == this.currentMouseAction )
				return;

			this.mouseSelectionRect = Rectangle.Empty;
			this.mouseDownZoom = 0;
			this.mouseDownLocation = Point.Empty;
			this.mouseDownScrollValueX = 0;
			this.mouseDownScrollValueY = 0;
			this.currentMouseAction = PreviewMouseAction.None;
			this.maxScrollRange = ScrollRange.Empty;
			this.snapshotInfo = null;
			this.mouseDownPageNumber = -1;
			this.pageOffsetInfo = null;

			// Invalidate false redraws this element only, so the dotted selection is erased.
			this.Invalidate( false );

			this.StopTimer( );
		}

		/// <summary>
		/// The timer first waits 500 ms, then OnTimerTick changes it to repeat every 20 ms for
		/// autoscroll.
		/// </summary>
		private void StartTimer()
		{
			StopTimer();

			this.timer = Infragistics.Win.Utilities.CreateTimer();
			this.timer.Tick += new System.EventHandler( this.OnTimerTick );
			this.timer.Interval = InitialTimerInterval;
			this.timer.Start();
		}

		private void OnTimerTick( object sender, EventArgs e )
		{
			UltraPrintPreviewControlBase previewControl = this.PreviewControl;

			if ( null == previewControl || previewControl.IsDisposed )
				return;

			// The first tick switches the timer to the fast scroll rate.
			if ( this.timer.Interval == InitialTimerInterval )
				this.timer.Interval = ScrollTimerInterval;

			// The cursor is read directly because no mouse move occurs while the pointer sits
			// still outside the element.
			Point screenPoint = Control.MousePosition;
			Point point = previewControl.PointToClient( screenPoint );

			Rectangle tmp = this.Rect;

			// The scroll is limited to maxScrollRange, the range captured at mouse down.
			if ( point.X < tmp.Left )
			{
				previewControl.Metrics.ScrollHorizontal( ScrollBarAction.SmallDecrement, maxScrollRange );
			}
			else if ( point.X >= tmp.Right )
			{
				previewControl.Metrics.ScrollHorizontal( ScrollBarAction.SmallIncrement, maxScrollRange );
			}

			if ( point.Y < tmp.Top )
			{
				previewControl.Metrics.ScrollVertical( ScrollBarAction.SmallDecrement, maxScrollRange );
			}
			else if ( point.Y >= tmp.Bottom )
			{
				previewControl.Metrics.ScrollVertical( ScrollBarAction.SmallIncrement, maxScrollRange );
			}

			// This recomputes the selection after scrolling so it follows the content.
			this.ProcessMouseMove( point.X, point.Y );
		}

		private void StopTimer()
		{
			if ( this.timer == null )
				return;

			this.timer.Stop();
			this.timer.Tick -= new EventHandler(OnTimerTick);
			this.timer.Dispose();
			this.timer = null;
		}

        /// <summary>
		/// This method is called when this element is being disposed. You should override this method to release references to nested elements
		/// </summary>
		protected override void OnDispose()
		{
			this.StopTimer();
			// Calls base.Dispose, not base.OnDispose.
			base.Dispose();
		}

		private void ProcessMouseMove( int x, int y )
		{
			ControlUIElementBase controlUIElement = this.ControlElement;

			// This does nothing unless this element still holds capture.
			if ( ( controlUIElement != null ) && ( ( controlUIElement.ElementWithMouseCapture == this ) ) )
			{
				UltraPrintPreviewControlBase previewControl = (UltraPrintPreviewControlBase)controlUIElement.Control;
                PreviewMouseAction action = this.currentMouseAction;

				switch ( action )
				{
					case PreviewMouseAction.Drag:
						{
							// Drag scrolls opposite to the mouse movement, from the scroll values
							// saved at mouse down, so the content follows the pointer.
							int dx = this.mouseDownLocation.X - x;
							int dy = this.mouseDownLocation.Y - y;
							int newX = this.mouseDownScrollValueX + dx;
							int newY = this.mouseDownScrollValueY + dy;
							previewControl.Metrics.Scroll( newX, newY, true );
						}
						return;

					case PreviewMouseAction.Pan:
						{
							int dy = this.mouseDownLocation.Y - y;
							if ( 0 == dy )
								return;

							// The zoom changes exponentially with vertical travel. Moving up by a
							// full primary screen height reaches MaximumZoom, and moving down
							// reaches MinimumZoom. Example: at a start of 1.0, a maximum of 4.0
							// and half a screen up, the zoom is 1.0 * 4^0.5 = 2.0.
							double zoom;
							if ( dy > 0 )
							{
								double startingZoom = this.mouseDownZoom;
								double differenceFromMaxIfZoomAtStartingPoint = ( (double)previewControl.MaximumZoom / this.mouseDownZoom );
								double moveTerm = dy / (double)( Infragistics.Win.Utilities.GetPrimaryScreen( ).Bounds.Height );
								zoom = startingZoom * Math.Pow( differenceFromMaxIfZoomAtStartingPoint, moveTerm );
							}
							else
							{
								double startingZoom = this.mouseDownZoom;
								double differenceFromMaxIfZoomAtStartingPoint = ( (double)previewControl.MinimumZoom / this.mouseDownZoom );
								double moveTerm = Math.Abs( dy ) / (double)( Infragistics.Win.Utilities.GetPrimaryScreen( ).Bounds.Height );
								zoom = startingZoom * Math.Pow( differenceFromMaxIfZoomAtStartingPoint, moveTerm );
							}

							previewControl.Metrics.SetZoom( zoom );
							// Rescrolling keeps the point grabbed at mouse down under the cursor
							// after the zoom changes.
							previewControl.Metrics.ScrollUsingPageOffsetInfo( this.pageOffsetInfo );

							// This repaints right away so panning follows the mouse.
							previewControl.Update( );
						}
						break;

					case PreviewMouseAction.Snapshot:
					case PreviewMouseAction.ZoomOut:
					case PreviewMouseAction.ZoomIn:
						{
							if ( !this.Rect.Contains( x, y ) )
							{
								// If the mouse had moved outside the pages area, un-pause the autoscroll timer.
								if ( null == this.timer )
									this.StartTimer( );
							}
							else
							{
								// When the mouse moved back onto the pages area, pause the autoscroll timer.
								this.StopTimer( );
							}

							// Scroll movement since mouse down is applied to the selection, so an
							// autoscrolled selection stays fixed to content.
							Size totalDelta = new Size(
								previewControl.Metrics.HorizontalScrollInfo.Value - this.mouseDownScrollValueX,
								previewControl.Metrics.VerticalScrollInfo.Value - this.mouseDownScrollValueY );

							Size logicalMouseSize = new Size(
								totalDelta.Width + ( x - this.mouseDownLocation.X ),
								totalDelta.Height + ( y - this.mouseDownLocation.Y ) );

							// Example: after scrolling 30 pixels down, the mouse-down corner moves
							// up by 30 and the height grows by 30.
							Point logicalMouseDownLocation = new Point(
								this.mouseDownLocation.X - totalDelta.Width,
								this.mouseDownLocation.Y - totalDelta.Height );

							Rectangle newMouseSelectionRect = new Rectangle( logicalMouseDownLocation, logicalMouseSize );

							if ( this.currentMouseAction != PreviewMouseAction.Snapshot )
								this.mouseSelectionRect = newMouseSelectionRect;
							else
							{
								Rectangle maxSelection = previewControl.Metrics.GetMaxSelectionRect( this.snapshotInfo );
								// Snapshot selections are normalized to a positive size and
								// clipped to the area allowed by snapshotInfo.
								this.mouseSelectionRect = Rectangle.Intersect( Misc.Utilities.Normalize( newMouseSelectionRect ), maxSelection );
							}

							previewControl.Invalidate( );
						}
						break;
				}
			}
		}

		private void AddPageAreaMessageElement( )
		{
			// This assumes PreviewControl is not null; the callers reach it only from
			// PositionChildElements.
			string message = this.PreviewControl.PageAreaMessage;

			if ( null != message && message.Length > 0 )
			{
				this.TextElement.Text = message;
				this.TextElement.Rect = this.Rect;
				this.ChildElements.Add( this.TextElement );
			}
		}

		internal PreviewMouseAction CurrentMouseAction
		{
			get
			{
				return this.currentMouseAction;
			}
		}

		private TextUIElement TextElement
		{
			get
			{
				if ( null == this.textElement )
				{
					// The message text element is created once and reused. It is centered, wraps
					// text and takes no focus.
					this.textElement = new TextUIElement( this, string.Empty );
					this.textElement.TextHAlign = HAlign.Center;
					this.textElement.TextVAlign = VAlign.Middle;
					this.textElement.FocusableMouseButtons = MouseButtons.None;
					this.textElement.MultiLine = true;
					this.textElement.WrapText = true;
				}

				return this.textElement;
			}
		}

		private UltraPrintPreviewControlBase PreviewControl
		{
			get { return this.Control as UltraPrintPreviewControlBase; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The control resolves the page area appearance before the base defaults fill in the
			// rest.
			this.PreviewControl.ResolvePageAreaAppearance( ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		} 

		#endregion // Private Methods
	}
}
