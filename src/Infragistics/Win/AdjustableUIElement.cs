using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// A UIElement which can be resized.
    /// </summary>
    public class AdjustableUIElement : UIElement
    {
        #region MouseCaptureData private class

        private class MouseCaptureData
        {
            internal Point originalCapturePoint;
            internal Point lastDelta;
            internal UIElementAdjustmentRangeParams range;
        }

        #endregion MouseCaptureData private class

        private MouseCaptureData mouseData;
        private bool supportsUpDownAdjustments;
        private bool supportsLeftRightAdjustments;
        private UIElementAdjustedEventHandler elementAdjustedDelegate;
        private Point originalControlOrigin;

        private ResizeIndicatorForm indicatorForm;

        /// <summary>
        /// True if the last up/down hit test found the point in the bottom border.
        /// </summary>
        protected bool initialUpDownAdjustmentPointInBottomBorder = true;

        /// <summary>
        /// True if the last left/right hit test found the point in the right border.
        /// </summary>
        protected bool initialLeftRightAdjustmentPointInRightBorder = true;

        #region ResizeIndicatorForm private class

        private class ResizeIndicatorForm : Form
        {
            private Brush brush;

            internal ResizeIndicatorForm()
            {
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.Selectable, false);

                // Set the transparency key so that anything painted magenta
                // is transparent.
                //
                this.TransparencyKey = Color.Magenta;

                // Set the back color so the user won't see any black onscreen.
                //
                this.BackColor = this.TransparencyKey;

                // Hide the form so the alt-tab user won't see this window.
                //
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.Manual;
                this.FormBorderStyle = FormBorderStyle.None;

                // Move the form offscreen until it is positioned over the element.
                //
                this.Bounds = new Rectangle(-10000, -10000, 0, 0);
            }

            protected override CreateParams CreateParams
            {
                [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
                get
                {
                    CreateParams cp = base.CreateParams;
                    // WS_EX_TRANSPARENT
                    cp.ExStyle |= 0x20;

                    return cp;
                }
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing &&
                    this.brush != null)
                {
                    this.brush.Dispose();
                    this.brush = null;
                }

                base.Dispose(disposing);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                if (this.brush == null)
                {
                    // The brush is created once on first paint and released in Dispose.
                    this.brush = new HatchBrush(HatchStyle.Percent50, Color.White, Color.Black);
                }
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }

            // Show the window without activating it so the control keeps mouse capture.
            //
            protected override bool ShowWithoutActivation
            {
                get
                {
                    return true;
                }
            }
        }

        #endregion ResizeIndicatorForm private class

        /// <summary>
        /// Event that gets raised after an element has been adjusted.
        /// </summary>
        public event UIElementAdjustedEventHandler ElementAdjusted
        {
            add
            {
                // Handlers are combined in order, and removing one that was never added leaves the
                // list as it was.
                if ( this.elementAdjustedDelegate == null )
                    this.elementAdjustedDelegate = value;
                else
                    this.elementAdjustedDelegate = (UIElementAdjustedEventHandler)System.Delegate.Combine( this.elementAdjustedDelegate, value );
            }
            remove
            {
                if ( this.elementAdjustedDelegate != null )
                    this.elementAdjustedDelegate = (UIElementAdjustedEventHandler)System.Delegate.Remove( this.elementAdjustedDelegate, value );
            }
        }

        /// <summary>
        /// Initializes a new <see cref="AdjustableUIElement"/>
        /// </summary>
        /// <param name="parent">The parent element (may not be null).</param>
        /// <param name="supportsLeftRightAdjustments">True if the element can be resized backward and forward.</param>
        /// <param name="supportsUpDownAdjustments">True if the element can be resized up or down.</param>
        public AdjustableUIElement(UIElement parent, bool supportsLeftRightAdjustments, bool supportsUpDownAdjustments)
            : base(parent)
        {
            this.supportsLeftRightAdjustments = supportsLeftRightAdjustments;
            this.supportsUpDownAdjustments = supportsUpDownAdjustments;
            this.mouseData = null;

            // A null parent is rejected with ArgumentNullException.
            if (parent == null)
                throw new ArgumentNullException();
        }

        /// <summary>
        /// True if the element supports being resized in the up and down directions.
        /// </summary>
        protected bool SupportsUpDownAdjustments
        {
            get { return this.supportsUpDownAdjustments; }
        }
        /// <summary>
        /// True if the element supports being resized by its top border.
        /// </summary>
        protected virtual bool SupportsUpDownAdjustmentsFromTopBorder
        {
            get { return false; }
            }
        /// <summary>
        /// True if the element supports being resized by its bottom border.
        /// </summary>
        protected virtual bool SupportsUpDownAdjustmentsFromBottomBorder
        {
            get { return true; }
            }
        /// <summary>
        /// True if the element supports being resized in the forward/backward directions.
        /// </summary>
        protected bool SupportsLeftRightAdjustments
        {
            get { return this.supportsLeftRightAdjustments; }
        }
        /// <summary>
        /// True if the element supports being resized by its left border.
        /// </summary>
        protected virtual bool SupportsLeftRightAdjustmentsFromLeftBorder
        {
            get { return false; }
            }
        /// <summary>
        /// True if the element supports being resized by its right border.
        /// </summary>
        protected virtual bool SupportsLeftRightAdjustmentsFromRightBorder
        {
            get { return true; }
            }
        /// <summary>
        /// True if the default is used to display a bar valuated while sizing
        /// </summary>
        protected virtual bool DrawAdjustmentBarWhileSizing
        {
            get { return true; }
            }

        /// <summary>
        /// Returns true.
        /// </summary>
        public override bool Adjustable
        {
            get { return true; }
        }
        /// <summary>
        /// If true the resize bar is rendered in a floating control (supports transparency).  If false the bar is drawn using xor.
        /// </summary>
        protected virtual bool UseFloatingDragIndicatorWindow
        {
            get { return true; }
        }

        /// <summary>
        /// Returns true if the point, expresse in client coordinates, is in the ajsuatble area for up/down adjustments.
        /// </summary>
        /// <param name="point">The point to verify.</param>
        /// <returns>True if the point, expresse in client coordinates, is in the ajsuatble area for up/down adjustments.</returns>
        public virtual bool SupportsUpDownAdjustmentsFromPoint(System.Drawing.Point point)
		{
			if ( !this.SupportsUpDownAdjustments || !this.Adjustable )
				return false;

			// The following handles border adjustment anywhere
			// within the border area while an  AdjustableUIElement
			// element is being drawn.
			//
			Rectangle bottomBorderRect	= this.DrawingRect;
			Rectangle topBorderRect		= bottomBorderRect;

			int scaledBorderThickness;
			int scaledHalfBorderThickness;
			this.GetScaledBorderRectExtent( out scaledBorderThickness, out scaledHalfBorderThickness );

			// Sizing is supported from both ends of an element.
			//
			// Test for bottom border being adjustable
			//
			if ( this.SupportsUpDownAdjustmentsFromBottomBorder )
			{
				// The bottom grab zone straddles the bottom edge: it starts a rounded-up half
				// thickness above the edge and is a full thickness tall.
				bottomBorderRect.Offset(0, bottomBorderRect.Height - scaledHalfBorderThickness);
				bottomBorderRect.Height = scaledBorderThickness;
			}

			// Test for top border being adjustable
			//
			if ( this.SupportsUpDownAdjustmentsFromTopBorder )
			{
				// The top grab zone straddles the top edge the same way, starting half a thickness
				// above it.
				topBorderRect.Offset( 0, - scaledHalfBorderThickness );
				topBorderRect.Height = scaledBorderThickness;
			}

			bool bottomUpDownAdjustmentAdjustment = false;
			// Test for the point in the bottom border.
			//
			if ( this.SupportsUpDownAdjustmentsFromBottomBorder && bottomBorderRect.Contains( point ) )
			{
				bottomUpDownAdjustmentAdjustment = true;
				// Indicate that the point is in the bottom border.
				//
				this.initialUpDownAdjustmentPointInBottomBorder = true;
			}

			// Test for the point in the top border.
			//
			if ( this.SupportsUpDownAdjustmentsFromTopBorder && topBorderRect.Contains( point ) )
			{
				bottomUpDownAdjustmentAdjustment = true;
				// Indicate that the point is not in the bottom border.
				//
				this.initialUpDownAdjustmentPointInBottomBorder = false;
			}

			// Return true if the point is in either border.
			//
			return bottomUpDownAdjustmentAdjustment;
        }
        /// <summary>
        /// Returns true if the point, expresse in client coordinates, is in the ajsuatble area for left/right adjustments.
        /// </summary>
        /// <param name="point">The point to verify.</param>
        /// <returns>True if the point, expresse in client coordinates, is in the ajsuatble area for left/right adjustments.</returns>
        public virtual bool SupportsLeftRightAdjustmentsFromPoint(System.Drawing.Point point)
        {
			if ( !this.SupportsLeftRightAdjustments || !this.Adjustable )
				return false;

            int scaledBorderThickness;
            int scaledHalfBorderThickness;
            this.GetScaledBorderRectExtent(out scaledBorderThickness, out scaledHalfBorderThickness);

            // We need to check to see if the parent is right-to-left.
            // If so, we will reverse the adjustments.
            //
            bool parentIsRightToLeft = this.ParentIsRightToLeft;
            
            // The following handles border adjustment anywhere
            // within the border area while an  AdjustableUIElement
            // element is being drawn.
            //
            Rectangle leftBordRect = this.DrawingRect;
			Rectangle rightBordRect	= leftBordRect;

            // If we are right-to-left, we want to reverse the orientation
            // of the borders we test.
            //
			bool supportsRightBordDrag = this.SupportsLeftRightAdjustmentsFromRightBorder;
			bool supportsLeftBordDrag = this.SupportsLeftRightAdjustmentsFromLeftBorder;
			// In right-to-left layout the parent mirrors the element, so the edge the user sees on
			// the right is the logical left. Swapping the two capability flags tests the mirrored
			// edges.
			if (parentIsRightToLeft)
			{
				bool temp = supportsRightBordDrag;
				supportsRightBordDrag = supportsLeftBordDrag;
				supportsLeftBordDrag = temp;
			}

            // Sizing is supported from both ends of an element.
            //
            // Test for right border being adjustable
            //
			if ( supportsRightBordDrag )
			{
				rightBordRect.Offset(rightBordRect.Width - scaledHalfBorderThickness, 0);
				rightBordRect.Width = scaledBorderThickness;
            }

            // Test for left border being adjustable
            //
			if ( supportsLeftBordDrag )
			{
				leftBordRect.Offset(-scaledHalfBorderThickness, 0);
				leftBordRect.Width = scaledBorderThickness;
			}

			bool leftRightAdjustmentAdjustment = false;
            // Test for the point in the right border.
            //
			if ( supportsRightBordDrag && rightBordRect.Contains( point ) )
			{
				leftRightAdjustmentAdjustment =true;
                // Indicate that the point is in the right border.
                //
                this.initialLeftRightAdjustmentPointInRightBorder = true;
            }

            // Test for the point in the left border.
            //
			if ( supportsLeftBordDrag && leftBordRect.Contains( point ) )
			{
				leftRightAdjustmentAdjustment = true;
                // Indicate that the point is not in the right border.
                //
                this.initialLeftRightAdjustmentPointInRightBorder = false;
            }

            // Return true if the point is in either border.
            //
			return leftRightAdjustmentAdjustment;
        }

        /// <summary>
        /// Returns true if the point, expresse in client coordinates, is in the ajsuatble area for up/down adjustments or for left/right adjustments.
        /// </summary>
        /// <param name="point">The point to verify.</param>
        /// <returns>True if the point, expresse in client coordinates, is in the ajsuatble area for adjustments.</returns>
        public override bool PointInAdjustableArea(Point point)
        {
            // The left/right test runs first. When it succeeds, the up/down test is skipped and
            // its border flag keeps its previous value.
            return this.SupportsLeftRightAdjustmentsFromPoint(point)
                ? true
                : this.SupportsUpDownAdjustmentsFromPoint(point);
        }

        /// <summary>
        /// Returns a cursor to be used during mouse-moves when the specified point in client coordinates is in an adjustable area.
        /// </summary>
        /// <param name="point">The mouse position.</param>
        /// <returns>Returns null if the point isn't over an AjustableUIElement.  
        /// Else, it returns a cursor depending of the type of adjustment allowed.</returns>
        public override System.Windows.Forms.Cursor GetAdjustableCursor(System.Drawing.Point point)
        {
            // The hit tests also record which border was grabbed. The cursor choice below relies
            // on those flags, so the tests must run before the flags are read.
            if ( SupportsLeftRightAdjustmentsFromPoint( point ) )
            {
                // Sizing is supported from both ends of an element.
                // Therefore we need to pick the diagonal cursor depending
                // on which ends of each border we were initialized from.
                //
                if ( SupportsUpDownAdjustmentsFromPoint( point ) )
                {
                    // With the mirrored layout the diagonal pairs swap: bottom-right becomes NESW
                    // and bottom-left becomes NWSE.
                    if (ParentIsRightToLeft)
                        {
                        if ( this.initialUpDownAdjustmentPointInBottomBorder )
                        {
                            // In right-to-left mode the diagonal cursors are mirrored.
                            if(this.initialLeftRightAdjustmentPointInRightBorder)                                
                                return Cursors.SizeNESW;
                            else
                                return Cursors.SizeNWSE;
                        }
                        else
                        {
                            if(this.initialLeftRightAdjustmentPointInRightBorder)
                                return Cursors.SizeNWSE;
                            else
                                return Cursors.SizeNESW;
                        }
                    }

                    if ( this.initialUpDownAdjustmentPointInBottomBorder )
                    {
                        if ( this.initialLeftRightAdjustmentPointInRightBorder )
                            return Cursors.SizeNWSE;
                        else
                            return Cursors.SizeNESW;
                    }
                    else
                    {
                        if ( this.initialLeftRightAdjustmentPointInRightBorder )
                            return Cursors.SizeNESW;
                        else
                            return Cursors.SizeNWSE;
                    }
                }
                else
                    return Cursors.SizeWE;
            }
            else
            {
                return this.SupportsUpDownAdjustmentsFromPoint( point ) ? Cursors.SizeNS : null;
            }
        }
        /// <summary>
        /// Returns a UIElementAdjustmentRangeParams describing the range of valid adjustment values.
        /// </summary>
        /// <param name="point">The point from which the adjustment is occuring.</param>
        /// <param name="range">Structure containing the adjustment range.</param>
        public override void GetAdjustmentRange(System.Drawing.Point point, out UIElementAdjustmentRangeParams range)
        {
			// The deltas set below are offsets from the grab point. Left and up limits are zero or
			// negative, right and down limits are zero or positive. A direction that cannot be
			// dragged keeps both of its limits at zero.
			range = new UIElementAdjustmentRangeParams();

            // Get the bounds of the element.
            //
            Rectangle elemRect = this.Rect;
		
			// Get the parent's rect.
			//
			Rectangle parentRect = this.Parent.Rect;

            // Set up the max up and down adjustments.
            //
			if ( this.SupportsUpDownAdjustmentsFromPoint( point ) )
			{
				// Sizing is supported from both ends of an element.
				// Therefore we need to check which end is being dragged.
				//
				if ( this.initialUpDownAdjustmentPointInBottomBorder )
				{
					// Bottom border.
					//
					range.maxDeltaUp = -( elemRect.Height - 1 );
					// For a 30-pixel-high element, up is limited to -29 so at least one pixel of
					// height remains, and down is limited to the gap left before the parent's
					// bottom edge.
					range.maxDeltaDown = parentRect.Bottom - elemRect.Bottom;
				
					// Set the size of the adjustment bar to the width of the parent.
					//
					range.upDownAdjustmentBar.Width = parentRect.Width;
					range.upDownAdjustmentBar.Height = 0;

					// Set the adjustment bar's origin so it is at the left edge
					// of the parent and at the bottom edge of the element.
					//
					range.upDownAdjustmentBar.Offset( parentRect.Left, elemRect.Bottom );
				}
				else
				{
					// Top border.
					//
					range.maxDeltaUp = -( elemRect.Top - parentRect.Top );
					// Dragging the top edge down may shrink the height only to one pixel (29 for a
					// 30-pixel element), and up only as far as the parent's top.
					range.maxDeltaDown = elemRect.Height - 1;
				
					// Set the size of the adjustment bar to the width of the parent.
					//
					range.upDownAdjustmentBar.Width = parentRect.Width;
					range.upDownAdjustmentBar.Height = 0;

					// Set the adjustment bar's origin so it is at the left edge
					// of the parent and at the top edge of the element.
					//
					range.upDownAdjustmentBar.Offset( parentRect.Left, elemRect.Top );
				}
			}

			// Set up the max left and right adjustments.
			//
            if ( this.SupportsLeftRightAdjustmentsFromPoint( point ) )
			{
				// Sizing is supported from both ends of an element.
				// Therefore we need to check which end is being dragged.
				//
				if ( this.initialLeftRightAdjustmentPointInRightBorder )
				{
					// Right border.
					//
					range.maxDeltaLeft = -(elemRect.Width - 1);
					// As for the bottom edge: shrink to one pixel wide at most, and grow only to
					// the parent's right edge.
					range.maxDeltaRight = parentRect.Right - elemRect.Right;
				
					// Set the size of the adjustment bar to the height of the parent.
					//
					range.leftRightAdjustmentBar.Height = parentRect.Height;
					range.leftRightAdjustmentBar.Width = 0;

					// Set the adjustment bar's origin so it is at the top edge
					// of the parent and at the right edge of the element.
					//
					range.leftRightAdjustmentBar.Offset( elemRect.Right, parentRect.Top + 1 );
				}
				else
				{
					// Left border.
					//
					range.maxDeltaLeft = -( elemRect.Left - parentRect.Left );
					// Mirror of the right-edge case: grow left only to the parent's left edge, and
					// shrink to one pixel.
					range.maxDeltaRight = elemRect.Width - 1;

					// Set the size of the adjustment bar to the height of the parent.
					//
					range.leftRightAdjustmentBar.Height = parentRect.Height;
					range.leftRightAdjustmentBar.Width = 0;
					
					// Set the adjustment bar's origin so it is at the top edge
					// of the parent and at the left edge of the element.
					//
					range.leftRightAdjustmentBar.Offset( elemRect.Left, parentRect.Top + 1 );
				}
			}
		}

        /// <summary>
        /// This method is invoked when a mouse down happens within an adjustable area.
        /// Returns true if the adjustment should be allowed.
        /// </summary>
        /// <param name="e">The MouseEventArgs class instance from the Windows message.</param>
        /// <returns>True if the adjustment should be allowed.</returns>
        protected virtual bool CanStartAdjustment( MouseEventArgs e )
        {
            return true;
        }

        /// <summary>
        /// True if the element should process a mouse down.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        protected virtual bool ShouldProcessMouseDown
        {
            get { return this.Enabled; }
        }


        /// <summary>
        /// Called when the control recieves a mouse down.
        /// </summary>
        /// <param name="e">Information about the mouse down message.</param>
        /// <param name="adjustableArea">True if the mouse down occurred over an adjustable area of a <see cref="AdjustableUIElement"/>.</param>
        /// <param name="captureMouseForElement">Out parameter set to the element that should receive mouse moves and ups for this mouse down while the mouse is captured.</param>
        /// <returns>True if the element is handling the mouse down process.</returns>
        protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
        {
            // A disabled element, by default, does not take the mouse down at all, so nothing
            // further happens.
            if ( !this.ShouldProcessMouseDown )
                return false;

            // A press outside a grab zone, or one that CanStartAdjustment vetoes, is handled as an
            // ordinary mouse down.
            if ( !adjustableArea || !CanStartAdjustment( e ) )
                return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

            if ( mouseData == null )
                mouseData = new MouseCaptureData();

            // The grab point is kept in client coordinates. Every later delta is measured from it.
            mouseData.originalCapturePoint = new Point( e.X, e.Y );

            Control control = this.Control;
            // The screen position of the control's origin is recorded so OnMouseMove can correct
            // for the control moving during the drag.
            if ( control != null )
                this.originalControlOrigin = control.PointToScreen( Point.Empty );

            // Runs the hit tests again, which also resets the border flags that the range, the
            // cursor and the start event use.
            this.GetAdjustmentRange( mouseData.originalCapturePoint, out mouseData.range );

            // Mirroring must happen before the bar is first drawn, so the first drawing and the
            // later redraws use the same coordinates.
            this.AdjustForDrawing(ref mouseData.range);

            // Brings the control's painting up to date before the XOR bar is drawn over it.
            // Otherwise a later repaint could cover one half of an XOR pair.
            UltraControlBase.UpdateHelper(control);

            // Draws the guide bars for the first time. Each later move erases and redraws them in
            // pairs, and cleanup performs the final erase.
            this.InvertHorizontalBar();
            this.InvertVerticalBar();

            // Only fire the start event if we are actually going to adjust it.
            //
            bool isUpDowAdjustment = mouseData.range.maxDeltaUp != 0 || mouseData.range.maxDeltaDown != 0;
            bool isLeftRightAdjustment = mouseData.range.maxDeltaLeft != 0 || mouseData.range.maxDeltaRight != 0;
            if (isUpDowAdjustment || isLeftRightAdjustment)
                this.OnElementAdjustmentStart(isUpDowAdjustment, this.initialUpDownAdjustmentPointInBottomBorder,
                isLeftRightAdjustment, this.initialLeftRightAdjustmentPointInRightBorder);

            // The element captures the mouse even when no axis can move, so the mouse up still
            // comes back here.
            captureMouseForElement = this;
            return true;
        }

        /// <summary>
        /// Called when an adjustment is about to occur.
        /// </summary>
		protected virtual void OnElementAdjustmentStart( bool isUpDownAdjustment, bool initialUpDownAdjustmentPointInBottomBorder,
														bool isLeftRightAdjustment, bool initialLeftRightAdjustmentPointInRightBorder )
        {
        }
        
        /// <summary>
        /// Inverts the horiztonal bar while adjusting.
        /// </summary>
		protected void InvertHorizontalBar()
        {
            if (this.mouseData != null && this.DrawAdjustmentBarWhileSizing)                
            {
                if (this.mouseData.range.maxDeltaUp != 0 || this.mouseData.range.maxDeltaDown != 0)
                {
                    if (this.UseFloatingDragIndicatorWindow)
                    {
                        // Converts the bar from control coordinates to screen coordinates, because
                        // the indicator is a top-level window.
                        Rectangle rect = Utilities.RectangleToScreen(this.Control, this.mouseData.range.upDownAdjustmentBar, false);

                        // The window is created and shown once per drag. Later calls only move it.
                        // CleanUpDisplayElementsForDrag and OnCaptureAborted dispose it.
                        if (this.indicatorForm == null)
                        {
                            this.indicatorForm = new ResizeIndicatorForm();
                            this.indicatorForm.Show();
                        }

                        this.indicatorForm.Bounds = rect;
                    }
                    else
                    {
                        // A bar with zero height is drawn as a line. A bar that has height is
                        // drawn as a filled inverted rectangle.
                        if (this.mouseData.range.upDownAdjustmentBar.Height < 1)
                            InvertLine(this.mouseData.range.upDownAdjustmentBar);
                        else
                            InvertRect(this.mouseData.range.upDownAdjustmentBar);
                    }
                }
            }
        }

        /// <summary>
        /// Inverts the vertical bar while adjusting.
        /// </summary>
		protected void InvertVerticalBar()
        {
            if (this.mouseData != null && (this.DrawAdjustmentBarWhileSizing))
            {
                if (this.mouseData.range.maxDeltaLeft != 0 || this.mouseData.range.maxDeltaRight != 0)
                {
                    if (this.UseFloatingDragIndicatorWindow)
                    {
                        Rectangle rect = Infragistics.Win.Utilities.RectangleToScreen(this.Control, this.mouseData.range.leftRightAdjustmentBar, false);

                        if (this.indicatorForm == null)
                        {
                            this.indicatorForm = new ResizeIndicatorForm();
                            this.indicatorForm.Show();
                        }

                        // When both axes move, the single indicator window takes the vertical
                        // bar's bounds, which are set after the horizontal one.
                        this.indicatorForm.Bounds = rect;
                    }
                    else
                        if (this.mouseData.range.leftRightAdjustmentBar.Width < 1)
                        InvertLine(this.mouseData.range.leftRightAdjustmentBar);
                    else
                        InvertRect(this.mouseData.range.leftRightAdjustmentBar);
                }
            }
        }

        /// <summary>
        /// Inverts a filled rectangle as part of an drag resize operation.
        /// </summary>
        /// <param name="rect">The rect to filled.</param>
		protected virtual void InvertRect(Rectangle rect)
		{
			// Reversible (XOR) fill: drawing the same rectangle twice restores the screen.
			ControlPaint.FillReversibleRectangle(Utilities.RectangleToScreen(this.Control,rect,false),Color.Black);
		}

        /// <summary>
        /// Inverts a line as part of an adjustment operation.
        /// </summary>
        /// <param name="rect"></param>
        protected virtual void InvertLine(Rectangle rect)
        {
            rect = Infragistics.Win.Utilities.RectangleToScreen(this.Control, rect, false);
            Point a = rect.Location;
            Point b = a;
            // The line runs from the location to location plus size, so a zero-width bar gives a
            // vertical line the bar's height long.
            b.Offset(rect.Width, rect.Height);
            ControlPaint.DrawReversibleLine(a, b, Color.Black);
        }


        /// <summary>
        /// Called when a mouse move occurs over a capturing element.
        /// </summary>
        /// <param name="e">Information about the mouse down message.</param>
        protected internal override void OnMouseMove( System.Windows.Forms.MouseEventArgs e ) 
        {
            if ( this.mouseData == null)
                return;

            // The delta is measured from the original grab point, not from the previous move.
            Point newDelta = new Point( e.X - this.mouseData.originalCapturePoint.X,
                                        e.Y - this.mouseData.originalCapturePoint.Y ); 

            // Need to convert to screen coords so as the client moves
            // we will properly adjust for it so the delta is correct.
			if ( this.AdjustForControlPosition )
			{
				Point newOrigin = this.Control.PointToScreen( Point.Empty );
				// If the control moved 10 pixels right during the drag, the client x shifts by
				// -10. Subtracting (old origin - new origin) = -10 adds the 10 back, so the delta
				// follows the mouse on screen.
				newDelta.X -= this.originalControlOrigin.X - newOrigin.X;
				newDelta.Y -= this.originalControlOrigin.Y - newOrigin.Y;
			}

            // maxDeltaLeft and maxDeltaUp are zero or negative, so only negative deltas are
            // checked against them. A zero delta falls into the positive branch, where it is
            // within range.
            if ( newDelta.X < 0 )
            {
                if ( newDelta.X < this.mouseData.range.maxDeltaLeft )
                    newDelta.X = this.mouseData.range.maxDeltaLeft;
            }
            else
                if ( newDelta.X > this.mouseData.range.maxDeltaRight )
                    newDelta.X = this.mouseData.range.maxDeltaRight;

            if ( newDelta.Y < 0 )
            {
                if ( newDelta.Y < this.mouseData.range.maxDeltaUp )
                    newDelta.Y = this.mouseData.range.maxDeltaUp;
            }
            else
                if ( newDelta.Y > this.mouseData.range.maxDeltaDown )
                    newDelta.Y = this.mouseData.range.maxDeltaDown;

            // Exceptions from overridable delta handlers are swallowed. When one is thrown,
            // lastDelta is not updated, so the next move compares against the old value again.
            try
            {
                if ( newDelta.X != this.mouseData.lastDelta.X )
                    this.OnNewDeltaX( newDelta.X );

                if ( newDelta.Y != this.mouseData.lastDelta.Y )
                    this.OnNewDeltaY( newDelta.Y );

                // lastDelta holds the deltas that were already drawn. The offsets below move the
                // bars by the difference from it.
                this.mouseData.lastDelta = newDelta;
            }
            catch {}
        }

        /// <summary>
        /// Called when the resize operation results in a new left-right delta value.
        /// </summary>
		protected virtual void OnNewDeltaX(int newDeltaX)
        {
            // The first call erases the bar at its old place (XOR), the offset moves it, and the
            // second call draws it at the new place. With the floating window, both calls only
            // reposition it.
            InvertVerticalBar();
            this.mouseData.range.leftRightAdjustmentBar.Offset( newDeltaX - this.mouseData.lastDelta.X, 0);
            InvertVerticalBar();
        }

        /// <summary>
        /// Called when the resize operation results in a new up-down delta value.
        /// </summary>
		protected virtual void OnNewDeltaY(int newDeltaY)
        {
            // The same erase, move and redraw pairing as in OnNewDeltaX, for the horizontal bar.
            InvertHorizontalBar();
            this.mouseData.range.upDownAdjustmentBar.Offset(0, newDeltaY - this.mouseData.lastDelta.Y );
            InvertHorizontalBar();

        }

        /// <summary>
        /// Overridden. Called when the control recieves a mouse up.
        /// </summary>
        /// <param name="e">Information about the mouse down message.</param>
        protected internal override bool OnMouseUp( System.Windows.Forms.MouseEventArgs e )
        {
            // Releasing any other button leaves the drag running.
            if ( e.Button != MouseButtons.Left )
                return base.OnMouseUp( e ); 

            if ( this.mouseData != null )
            {
                // The guide bars are removed before the size changes, while the bars are still
                // where they were drawn.
                this.CleanUpDisplayElementsForDrag();

				// The drag was measured on the mirrored screen, so the horizontal delta changes
				// sign before it is applied to the logical layout.
				if ( this.ParentIsRightToLeft )
					this.mouseData.lastDelta.X = -this.mouseData.lastDelta.X;

				// Reflect WYSIWYG changes in the capabilities.
				//
				ControlUIElementBase ctrlElem = this.ControlElement;
                float zoomFactor = ctrlElem != null ? ctrlElem.ZoomFactor : 1f;
                // At a zoom factor of 1 the delta is already in layout units. At any other factor
                // it is converted with the flag opposite to the one used when zooming the range.
                if ( 1f != zoomFactor )
                {
					this.mouseData.lastDelta.X = Win.Utilities.GetZoomedValue( this.mouseData.lastDelta.X, zoomFactor, true );
					this.mouseData.lastDelta.Y = Win.Utilities.GetZoomedValue( this.mouseData.lastDelta.Y, zoomFactor, true );
				}

                // The size is applied first, then listeners are notified with the same delta, and
                // then the drag state is cleared.
                this.ApplyAdjustment( this.mouseData.lastDelta );
                this.OnElementAdjusted( this.mouseData.lastDelta );
                // Clearing mouseData ends the drag, so later moves return early.
                this.mouseData = null;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Called to apply the adjustment.
        /// </summary>
        /// <param name="delta">The delta for this operation.</param>
        public virtual void ApplyAdjustment(System.Drawing.Point delta)
		{
			// Only width and height change, so the top-left corner stays fixed. Delta values can
			// be negative.
			Rectangle rectValue = this.Rect;
            
			rectValue.Width += delta.X;
			rectValue.Height += delta.Y;

            this.rectValue		= rectValue;

			// Marks the siblings for a new layout so they take up the changed size.
			this.Parent.DirtyChildElements();
		}
        
        /// <summary>
        /// Override. Called to notify the element that an operation moving it was aborted.
        /// </summary>
        public virtual void OnElementAdjustmentAborted()
		{
		}

        /// <summary>
        /// The invoking of the <b>ElementAdjusted</b> event.
        /// </summary>
        /// <param name="delta">The delta for this operation.</param>
        public virtual void OnElementAdjusted(System.Drawing.Point delta)
		{
			if ( this.elementAdjustedDelegate != null )
			{
				System.Windows.Forms.Control control = this.Control;

				// The event is raised only when the element belongs to a control, with the control
				// as the sender.
				if ( control != null )
					this.elementAdjustedDelegate( control, new UIElementAdjustedEventArgs( this, delta ) );
			}
		}
		
        // Cancel the adjustment if capture is aborted.
        //
        /// <summary>
        /// Override. Called to do any cleanup due to an aborted capture operaiton.
        /// </summary>
        protected internal override void OnCaptureAborted()
		{
            if ( this.mouseData != null )
            {
                // Erases the XOR bars. With the floating window, these calls only reposition it
                // before it is disposed below.
                this.InvertHorizontalBar();
                this.InvertVerticalBar();
                this.OnElementAdjustmentAborted();
                // Cleared before the window is disposed, so no later move or redraw can use the
                // old range.
                this.mouseData = null;

				this.DisposeIndicatorForm();
            }
		}

		/// <summary>
		/// Returns true if the control's origin should be compared after a drag is started.
		/// </summary>
		protected virtual bool AdjustForControlPosition
		{
			get { return false; }
		}

        /// <summary>
        /// Adjusts the amount the element may be resized if it is drawn in a right to left mode.
        /// </summary>
        /// <param name="range"></param>
		protected void AdjustRangeForRightToLeft(ref UIElementAdjustmentRangeParams range)
        {
			if ( this.ParentIsRightToLeft )
            {
                // Reads the limits from mouseData.range, so mouseData must already be set.
                // Mirroring swaps and negates them: left -99 and right 40 become left -40 and
                // right 99.
                int temp = this.mouseData.range.maxDeltaLeft;

                range.maxDeltaLeft      = -this.mouseData.range.maxDeltaRight;
                range.maxDeltaRight     = -temp;

                range.leftRightAdjustmentBar = this.AdjustRectForRightToLeft( this.mouseData.range.leftRightAdjustmentBar );
            }
		}

        /// <summary>
        /// Adjusts the amount the element may be resized if it is drawn at a non-normal zoom factor
        /// </summary>
        /// <param name="range"></param>
		protected void AdjustRangeForZooming(ref UIElementAdjustmentRangeParams range)
        {
            ControlUIElementBase ctrlElem = this.ControlElement;

            if (ctrlElem == null)
                return;

            float zoomFactor = ctrlElem.ZoomFactor;

            range.leftRightAdjustmentBar = Win.Utilities.GetRectangleForZoomFactor( range.leftRightAdjustmentBar, zoomFactor, false );
            range.upDownAdjustmentBar    = Win.Utilities.GetRectangleForZoomFactor( range.upDownAdjustmentBar   , zoomFactor, false );

            range.maxDeltaDown = Win.Utilities.GetZoomedValue( range.maxDeltaDown, zoomFactor, false );
            range.maxDeltaLeft = Win.Utilities.GetZoomedValue( range.maxDeltaLeft, zoomFactor, false );
            range.maxDeltaRight= Win.Utilities.GetZoomedValue( range.maxDeltaRight,zoomFactor, false );
            range.maxDeltaUp   = Win.Utilities.GetZoomedValue( range.maxDeltaUp  , zoomFactor, false );
        }
        
        /// <summary>
        /// Modifies the specified range in preparation for drawing.
        /// </summary>
        /// <param name="range"></param>
        protected void AdjustForDrawing(ref UIElementAdjustmentRangeParams range)
        {
            // The right-to-left mirroring runs before zooming, because it reads mouseData's range,
            // which at this point is the same one passed in.
            AdjustRangeForRightToLeft( ref range );
            AdjustRangeForZooming( ref range );
        }

		private void DisposeIndicatorForm()
		{
			if (this.indicatorForm != null)
			{
				this.indicatorForm.Close();
				this.indicatorForm.Dispose();
				this.indicatorForm = null;
			}
		}
        
		/// <summary>
		/// Called when the control recieves a double-click
		/// </summary>
		/// <param name="adjustableArea">True if the mouse down occurred over an adjustable area of a <see cref="AdjustableUIElement"/>.</param>
		protected internal override void OnDoubleClick( bool adjustableArea ) 
		{
			base.OnDoubleClick( adjustableArea );

			// A double-click during a drag drops it without applying a size or raising events.
			if ( null != this.mouseData )
			{
				this.CleanUpDisplayElementsForDrag( );
				this.mouseData = null;
			}
		}

		private void CleanUpDisplayElementsForDrag( )
		{
			// The floating window is disposed. Without it, the XOR bars are drawn a second time,
			// which erases them.
			if ( null != this.indicatorForm )
				this.DisposeIndicatorForm( );
			else
			{
				this.InvertHorizontalBar( );
				this.InvertVerticalBar( );
			}
		}

		private int GetScaledBorderRectExtent( )
        {
            // The 5-pixel grab zone is scaled for the control's DPI, then bumped to the next odd
            // number (10 becomes 11). An odd width splits into a half that rounds up, as done in
            // the overload below.
            int borderThickness = DpiUtilities.ConvertToScaledDpi(this.Control, 5);
            
            // The border rect's width has to be always an odd number.
            for ( ; 0 == borderThickness % 2; ++borderThickness ) ;
            return borderThickness;
        }

        private void GetScaledBorderRectExtent(out int fullScaledBorderRectExtent, out int halfScaledBorderRectExtent)
        {
            fullScaledBorderRectExtent = this.GetScaledBorderRectExtent();
            // Rounds the half up, so for an odd full width of 5 the half is 2 + 1 = 3. Offsetting
            // an edge by -3 and making the zone 5 wide covers the three pixels before the edge and
            // the two after it.
            halfScaledBorderRectExtent = fullScaledBorderRectExtent / 2 + fullScaledBorderRectExtent % 2;
        }
    }
}
