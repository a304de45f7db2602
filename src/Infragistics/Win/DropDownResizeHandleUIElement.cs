/*
 * Lets the user resize a drop-down form by dragging a grab handle drawn on one of its edges or
 * corners. A drag starts when PointInAdjustableArea and CanStartAdjustment both accept it.
 * OnElementAdjustmentStart then reads the system full-window-drag setting, and that choice holds
 * for the whole drag. As the cumulative mouse deltas arrive in OnNewDeltaX and OnNewDeltaY, the
 * code does one of two things: it turns them into increments and resizes the form through
 * ApplyAdjustment, clamped to the resolved minimum and maximum sizes, or it moves an XOR outline
 * with AdjustRectForResizeDirection and InvertFrame until mouse up. Appearance comes first from
 * the owner found through the form, then from the base class, then from display-style defaults.
 * The handle is drawn either as a painted grip or as a thumbnail image turned to match
 * GrabHandleLocation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win
{
    /// <summary>
    /// UI element for the resize grip of a drop-down. It resolves the DropDownFormBase that hosts
    /// its control and changes that form's Bounds directly while the user drags.
    /// </summary>
    public class DropDownResizeHandleUIElement : AdjustableUIElement
    {
        /// <summary>
        /// The form lookup here finds nothing while the element has no Control yet.
        /// CanStartAdjustment and Initialize retry it later.
        /// </summary>
        public DropDownResizeHandleUIElement( UIElement parent ) : base(parent, true, true)
        {
            this.GetDropDownForm( );
        }

        /// <summary>
        /// Resolves the hosting drop-down form again, for cases where the element was built before
        /// its control had a parent.
        /// </summary>
        public virtual void Initialize()
        {
            this.GetDropDownForm();
        }

        /// <summary>
        /// Takes effect only during live resizing (full-window drag on). ApplyAdjustment then
        /// dirties the child elements and calls Update on the control and its parent, so each move
        /// repaints at once.
        /// </summary>
        public bool ForceUpdateOnAdjustment
        {
            get
            {
                return this.forceUpdateOnAdjustment;
            }
            set
            {
                this.forceUpdateOnAdjustment = value;
            }
        }

        /// <summary>
        /// Nearly every computed value depends on this property: the preferred minimum size, which
        /// borders move, the cursor, the grab rectangle and the rotation of the thumbnail. Setting
        /// it repaints nothing by itself. The default is BottomRight.
        /// </summary>
        public GrabHandleLocation GrabHandleLocation
        {
            get
            {
                return this.grabHandleLocation;
            }
            set
            {
                if ( this.grabHandleLocation != value )
                {
                    this.grabHandleLocation = value;
                }
            }
        }

        /// <summary>
        /// Size.Empty means no maximum was set. Read MaximumSizeResolved rather than this field
        /// when clamping.
        /// </summary>
        public Size MaximumSize
        {
            get
            {
                return this.maximumSize;
            }
            set
            {
                if ( this.maximumSize != value )
                {
                    this.maximumSize = value;
                }
            }
        }

        public Size MaximumSizeResolved
        {
            get
            {
                // IsEmpty is true only when both dimensions are zero. For example, MaximumSize
                // (200, 0) is returned as it stands, with a zero height, and GetAdjustmentRange
                // handles that zero height by falling back to the screen limits.
                if ( this.MaximumSize.IsEmpty )
                {
                    return new Size(32767, 32767);
                }
                else
                {
                    return this.MaximumSize;
                }
            }
        }

        /// <summary>
        /// Size.Empty by default. MinimumSizeResolved raises it to the grip's preferred minimum.
        /// </summary>
        public Size MinimumSize
        {
            get
            {
                return this.minimumSize;
            }
            set
            {
                if ( this.minimumSize != value )
                {
                    this.minimumSize = value;
                }
            }
        }

        /// <summary>
        /// Gets the minimum size resolved.
        /// </summary>
        public Size MinimumSizeResolved
        {
            get
            {
                // Compares each dimension but replaces the whole size. With GrabHandleLocation
                // Bottom (preferred 8x5) and MinimumSize (40, 3), the height 3 is below 5, so (8,
                // 5) is returned and the width 40 is dropped. An unset (empty) minimum always
                // resolves to the preferred size, which is 11x11 for the default BottomRight
                // location.
                if ( this.minimumSize.Width < this.PreferredMinimumSize.Width || this.minimumSize.Height < this.PreferredMinimumSize.Height )
                {
                    return this.PreferredMinimumSize;
                }
                else
                {
                    return this.minimumSize;
                }
            }
        }

        /// <summary>
        /// Gets the preferred minimum size.
        /// </summary>
        public Size PreferredMinimumSize
        {
            get
            {
                // Edge handles on the top or bottom need more width than height, edge handles on
                // the left or right need the reverse, and corner handles get a square. A location
                // not listed gives Size.Empty, which lets MinimumSizeResolved keep MinimumSize.
                switch ( this.grabHandleLocation )
                {
                    case GrabHandleLocation.Bottom:
                    case GrabHandleLocation.Top:
                        return new Size(8, 5);

                    case GrabHandleLocation.BottomLeft:
                    case GrabHandleLocation.BottomRight:
                    case GrabHandleLocation.TopLeft:
                    case GrabHandleLocation.TopRight:
                        return new Size(11, 11);

                    case GrabHandleLocation.Left:
                    case GrabHandleLocation.Right:
                        return new Size(5, 8);

                    default:
                        return Size.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the <see cref="ImageUIElement"/> responsible for the custom drop down resize 
        /// grabhandle image.
        /// </summary>
        public ImageUIElement ResizeHandleImageUIElement
        {
            get
            {
                // Created lazily and then reused. DrawGrabHandleImage sets its Image and
                // PositionChildElements sets its Rect and adds it as a child, so both work on this
                // single instance.
                if (this.resizeHandleImageUIElement == null)
                {
                    this.resizeHandleImageUIElement = new ImageUIElement(this, null);
                }

                return this.resizeHandleImageUIElement;
            }
        }

        /// <summary>
        /// Gets a boolean indicating if the user can resize the drop down vertically by grabbing the handle.
        /// </summary>
        protected bool CanResizeVertically
        {
            get
            {
                // False only for the Left and Right edge handles. Corner handles allow both
                // directions.
                return this.GrabHandleLocation != GrabHandleLocation.Left && this.GrabHandleLocation != GrabHandleLocation.Right;
            }
        }


        /// <summary>
        /// Gets a boolean indicating if the user can resize the drop down horizontally by grabbing the handle.
        /// </summary>
        protected bool CanResizeHorizontally
        {
            get
            {
                // False only for the Top and Bottom edge handles.
                return this.GrabHandleLocation != GrabHandleLocation.Top && this.GrabHandleLocation != GrabHandleLocation.Bottom;
            }
        }

        /// <summary>
        /// Gets a the color for shadow of the grab handle.
        /// </summary>
        protected virtual Color GrabHandleDarkColor
        {
            get
            {
                // Chosen by display style. DrawGrabHandle uses it only when the appearance has no
                // ForeColor.
                return this.ResolveGrabHandleDarkColor();
            }
        }

        /// <summary>
        /// The highlight counterpart of GrabHandleDarkColor, used under the same condition in
        /// DrawGrabHandle.
        /// </summary>
        protected virtual Color GrabHandleLightColor
        {
            get
            {
                return this.ResolveGrabHandleLightColor();
            }
        }

        /// <summary>
        /// Gets a boolean indicating if the element is anchored on the bottom border.
        /// </summary>
        protected bool IsAdjustmentFromBottomBorder
        {
            get
            {
                // Takes no account of right-to-left, unlike IsAdjustmentFromRightBorder.
                return ( this.GrabHandleLocation == GrabHandleLocation.Bottom || this.GrabHandleLocation == GrabHandleLocation.BottomLeft || this.GrabHandleLocation == GrabHandleLocation.BottomRight );
            }
        }

        /// <summary>
        /// Gets a boolean indicating if the element is anchored on the right border.
        /// </summary>
        protected bool IsAdjustmentFromRightBorder
        {
            get
            {
                // In right-to-left layout the left-named locations are treated as the right
                // border. For example, BottomLeft returns true here when RightToLeftResolved is
                // set and false otherwise.
                if ( this.RightToLeftResolved )
                {
                    return ( this.GrabHandleLocation == GrabHandleLocation.BottomLeft || this.GrabHandleLocation == GrabHandleLocation.Left || this.GrabHandleLocation == GrabHandleLocation.TopLeft );
                }
                else
                {
                    return ( this.GrabHandleLocation == GrabHandleLocation.BottomRight || this.GrabHandleLocation == GrabHandleLocation.Right || this.GrabHandleLocation == GrabHandleLocation.TopRight );
                }
            }
        }

		/// <summary>
		/// Renders the drop down size grip.
		/// </summary>
		/// <param name="drawParams"></param>
		protected void DrawGrabHandle( ref UIElementDrawParams drawParams )
		{
			Color foreColor;
			Color lightColor;

			// An explicit ForeColor from the appearance wins, and its highlight is derived with
			// ControlPaint.Light. Otherwise both colors come from the display-style resolution.
			if ( !drawParams.AppearanceData.ForeColor.IsEmpty )
			{
				foreColor = drawParams.AppearanceData.ForeColor;
				lightColor = ControlPaint.Light( foreColor );
			}
			else
			{
				foreColor = this.GrabHandleDarkColor;
				lightColor = this.GrabHandleLightColor;
			}

			Rectangle handleRect;

			// The helper reports the rectangle it painted. Storing it in grabHandleRect is what
			// later lets PointInAdjustableArea accept hits: until this has run once (or
			// PositionChildElements has set it), the rectangle is empty and no drag can start.
			ScaledImageDrawingHelper.DrawDropDownGrabHandle( ref drawParams, this.grabHandleLocation, foreColor, lightColor, out handleRect );

			this.grabHandleRect = handleRect;
		}

		private void DrawGrabHandleImage( ref UIElementDrawParams drawParams )
		{
			// Reuses the oriented copy when it was made from the same thumbnail instance and for
			// the same location, so the image is not cloned and rotated again on every paint. The
			// method only assigns the image. The child ImageUIElement does the actual drawing.
			if ( this.orientedGrabHandleThumbImage != null && this.orientedGrabHandleThumbSource == this.currentGrabHandleThumbImage && this.orientedGrabHandleLocation == this.grabHandleLocation )
			{
				this.ResizeHandleImageUIElement.Image = this.orientedGrabHandleThumbImage;
				return;
			}

			// The oriented copy belongs to this element alone, so it is disposed before being
			// replaced.
			if ( this.orientedGrabHandleThumbImage != null )
			{
				this.orientedGrabHandleThumbImage.Dispose( );
			}

			// The thumbnail is also handed to the DropDownManager in ManageGrabHandleImage.
			// Working on a clone keeps RotateFlip from changing that shared instance.
			this.orientedGrabHandleThumbImage = this.currentGrabHandleThumbImage != null ? (Image)this.currentGrabHandleThumbImage.Clone( ) : null;
			this.orientedGrabHandleThumbSource = this.currentGrabHandleThumbImage;
			this.orientedGrabHandleLocation = this.grabHandleLocation;

			this.ResizeHandleImageUIElement.Image = this.orientedGrabHandleThumbImage;

			// Bottom, BottomRight, Left and Right fall to the default case and show the thumbnail
			// in its original orientation.
			switch ( this.grabHandleLocation )
			{
				case GrabHandleLocation.BottomLeft:
					// A copy of the thumbnail is flipped or rotated once for the current
					// location, so neither the shared thumbnail nor the source image changes.
					this.ResizeHandleImageUIElement.Image.RotateFlip( RotateFlipType.RotateNoneFlipX );
					break;

				case GrabHandleLocation.Top:
					this.resizeHandleImageUIElement.Image.RotateFlip( RotateFlipType.Rotate180FlipX );
					break;

				case GrabHandleLocation.TopLeft:
					this.ResizeHandleImageUIElement.Image.RotateFlip( RotateFlipType.Rotate270FlipX );
					break;

				case GrabHandleLocation.TopRight:
					this.ResizeHandleImageUIElement.Image.RotateFlip( RotateFlipType.Rotate180FlipX );
					break;

				default:
					break;
			}
		}

        /// <summary>
        /// Maps the current display style to a static color table. The classic styles and any
        /// unknown value share the table of the default branch, so the result is never null.
        /// </summary>
        internal MicrosoftColorTable GetColorTableFromDisplayStyle()
        {
            MicrosoftColorTable colors = null;

            switch (this.dropDownResizeHandleDisplayStyle)
            {
                case EmbeddableElementDisplayStyle.Default:
                case EmbeddableElementDisplayStyle.Office2000:
                case EmbeddableElementDisplayStyle.OfficeXP:
                case EmbeddableElementDisplayStyle.Standard:
                case EmbeddableElementDisplayStyle.WindowsVista:
                    colors = WindowsVistaColorTable.Colors;
                    break;
                case EmbeddableElementDisplayStyle.Office2003:
                    colors = Office2003ColorTable.Colors;
                    break;
                case EmbeddableElementDisplayStyle.VisualStudio2005:
                    colors = VisualStudio2005ColorTable.Colors;
                    break;
                case EmbeddableElementDisplayStyle.Office2007:
                    colors = Office2007ColorTable.Colors;
                    break;
                case EmbeddableElementDisplayStyle.ScenicRibbon:
                    colors = ScenicRibbonColorTable.Colors;
                    break;
                case EmbeddableElementDisplayStyle.Office2010:
                    colors = Office2010ColorTable.Colors;
                    break;
                case EmbeddableElementDisplayStyle.Office2013:
                    colors = Office2013ColorTable.Colors;
                    break;
                default:
                    colors = WindowsVistaColorTable.Colors;
                    break;
            }

            return colors;
        }

        protected void GetDropDownForm()
        {
            // With no control yet, the method returns early and dropDownForm keeps its previous
            // value, which may be null.
            if ( this.Control == null )
			{
                return; 
			}

            // The "as" cast gives null when the control's parent is not a DropDownFormBase.
            // ApplyAdjustment then does nothing and CanStartAdjustment refuses the drag.
            this.dropDownForm = Utilities.GetParent( this.Control ) as DropDownManager.DropDownFormBase;

		}

        protected int GetMaxVerticalDeltaFromPoint(Point point)
        {
            // Finds how far a vertical drag from the given point may go before it leaves the
            // screen area. Among all screens whose horizontal span contains the point's screen X,
            // it picks the lowest one for bottom-border drags and the highest one otherwise.
            Point screenPoint = Control.PointToScreen(point);
            int leftBoundsCoord = screenPoint.X;
            Rectangle bestScreenRect = Rectangle.Empty;

            foreach (Screen s in Screen.AllScreens)
            {
                Rectangle r = s.Bounds;

                if (r.Left <= leftBoundsCoord && r.Right >= leftBoundsCoord)
                {
                    if (bestScreenRect == Rectangle.Empty)
                    {
                        bestScreenRect = r;
                    }
                    else if ((IsAdjustmentFromBottomBorder && r.Top > bestScreenRect.Top) ||
                             (IsAdjustmentFromBottomBorder == false && r.Top < bestScreenRect.Top))
                    {
                        bestScreenRect = r;
                    }
                }
            }

            // If no screen spans the X coordinate, bestScreenRect stays Rectangle.Empty and the
            // distances below are measured from zero.
            if (IsAdjustmentFromBottomBorder)
            {
                // A positive delta down to the chosen screen's bottom. For example, a screen from
                // 0 to 1080 with the point at screen Y 700 gives 380.
                return bestScreenRect.Bottom - screenPoint.Y;
            }
            else
            {
                // Returns a negative delta, since an upward drag moves toward smaller Y. With Top
                // 0 and Y 700 this gives -(0 + 700) = -700. For a screen above the primary one
                // with Top -1080 and Y -300, it gives -1080 - (-300) = -780.
                return bestScreenRect.Top < 0 ? bestScreenRect.Top - screenPoint.Y : -(bestScreenRect.Top + screenPoint.Y);
            }
        }
        
        protected int GetMaxHorizontalDeltaFromPoint(Point point)
        {
            // The horizontal counterpart of GetMaxVerticalDeltaFromPoint. It picks among the
            // screens whose vertical span contains the point's screen Y: the rightmost for
            // right-border drags and the leftmost otherwise.
            Point screenPoint = Control.PointToScreen(point);
            int topBound = screenPoint.Y;
            Rectangle bestScreenRect = Rectangle.Empty;

            foreach (Screen s in Screen.AllScreens)
            {
                Rectangle r = s.Bounds;

                if (r.Top <= topBound && r.Bottom >= topBound)
                {
                    if (bestScreenRect == Rectangle.Empty)
                    {
                        bestScreenRect = r;
                    }
                    else if ((IsAdjustmentFromRightBorder && r.Left > bestScreenRect.Left) ||
                             (IsAdjustmentFromRightBorder == false && r.Left < bestScreenRect.Left))
                    {
                        bestScreenRect = r;
                    }
                }
            }

            // For right-border drags, the result is the positive distance to the chosen screen's
            // right edge. For example, a screen spanning 0 to 1920 with the point at screen X 1500
            // gives 420.
            if (IsAdjustmentFromRightBorder)
            {
                return bestScreenRect.Right - screenPoint.X;
            }
            else
            {
                return bestScreenRect.Left < 0 ? bestScreenRect.Left - screenPoint.X : -(bestScreenRect.Left + screenPoint.X);
            }
        }

        /// <summary>
        /// Draws the resize outline with DrawReversibleFrame, which XORs onto the screen, so
        /// drawing the same rectangle a second time erases it. The rectangle is in the form's
        /// client coordinates and is converted to screen coordinates first, so dropDownForm must be
        /// set.
        /// </summary>
        protected void InvertFrame( Rectangle rect )
        {
            System.Windows.Forms.ControlPaint.DrawReversibleFrame( this.dropDownForm.RectangleToScreen( rect ), Color.Black, FrameStyle.Dashed );

            // Tracks whether an outline is currently on screen. Repeating the same rectangle
            // toggles visibility, and a new rectangle counts as freshly drawn. OnNewDeltaX,
            // OnNewDeltaY and OnMouseUp use this state to erase the old outline before drawing
            // again.
            if ( this.lastDrawnRect == rect )
            {
                this.isLastDrawnRectVisible = !this.isLastDrawnRectVisible;
            }
            else
            {
                this.lastDrawnRect = rect;
                this.isLastDrawnRectVisible = true;
            }
        }

        protected void AdjustRectForResizeDirection(ref Rectangle rect, int deltaX, int deltaY)
        {
            if ( deltaX != 0 )
            {
                // The incoming deltas are totals since the drag started, so the last applied total
                // is subtracted to get this step. For example, lastDeltaX 10 and deltaX 15 give a
                // 5-pixel step. No minimum or maximum clamping is applied to the outline here.
                int relativeDeltaX = deltaX - this.lastDeltaX;

                // The drop down can either be resized horizontally by dragging the grab handle on the left
                // or the grab handle on the right. The two operations differ in what location of the drop down is fixed.
                // It the drop is resized from the left border, the right border has to stay in place and the rectangle
                // has to be offset as well as resized. If th drop down is resized from the right border, the left border
                // needs to stay into place. The location of the rectangle remains unchanged in this case, but it is being resized.
                if ( IsAdjustmentFromRightBorder )
                {
                    rect.Width += relativeDeltaX;

                }
                else
                {
                    rect.Offset(relativeDeltaX, 0);
                    rect.Width -= relativeDeltaX;
                }
            }
            
            if ( deltaY != 0 )
            {
                // Same step calculation for the vertical axis, using lastDeltaY.
                int relativeDeltaY = deltaY - this.lastDeltaY;

                // The drop down can either be resized vertically by dragging the grab handle on the bottom
                // or the grab handle on the top. The two operations differ in what location of the drop down is fixed.
                // If the drop is resized from the top border, the bottom border has to stay in place and the rectangle
                // has to be offset as well as resized. If the drop down is resized from the bottom border, the top border
                // needs to stay into place. The location of the rectangle remains unchanged in this case, but it is being resized.
                if ( IsAdjustmentFromBottomBorder )
                {
                    rect.Height += relativeDeltaY;
                }
                else
                {
                    rect.Offset(0, relativeDeltaY);
                    rect.Height -= relativeDeltaY;
                }
            }
        }

        protected Color ResolveGrabHandleDarkColor()
        {
            // The classic styles use the system ControlDark color. The themed styles read the dark
            // grip square from the style's color table. An unknown style gives Color.Empty.
            switch ( this.dropDownResizeHandleDisplayStyle )
            {
                case EmbeddableElementDisplayStyle.Default:
                case EmbeddableElementDisplayStyle.Office2000:
                case EmbeddableElementDisplayStyle.OfficeXP:
                case EmbeddableElementDisplayStyle.Standard:
                    return SystemColors.ControlDark;

                case EmbeddableElementDisplayStyle.VisualStudio2005:
                case EmbeddableElementDisplayStyle.Office2003:
                case EmbeddableElementDisplayStyle.Office2007:
                case EmbeddableElementDisplayStyle.WindowsVista:
                case EmbeddableElementDisplayStyle.ScenicRibbon:
                case EmbeddableElementDisplayStyle.Office2010:
                case EmbeddableElementDisplayStyle.Office2013:
                    return this.GetColorTableFromDisplayStyle( ).DropdownResizeGrabHandleDarkSquare;

                default:
                    return Color.Empty;
            }
        }

        /// <summary>
        /// Mirrors ResolveGrabHandleDarkColor, but reads the light grip square from the color table
        /// for the themed styles.
        /// </summary>
        protected Color ResolveGrabHandleLightColor()
        {
            switch ( this.dropDownResizeHandleDisplayStyle )
            {
                case EmbeddableElementDisplayStyle.Default:
                case EmbeddableElementDisplayStyle.Office2000:
                case EmbeddableElementDisplayStyle.OfficeXP:
                case EmbeddableElementDisplayStyle.Standard:
                    return SystemColors.ControlDark;

                case EmbeddableElementDisplayStyle.VisualStudio2005:
                case EmbeddableElementDisplayStyle.Office2003:
                case EmbeddableElementDisplayStyle.Office2007:
                case EmbeddableElementDisplayStyle.WindowsVista:
                case EmbeddableElementDisplayStyle.ScenicRibbon:
                case EmbeddableElementDisplayStyle.Office2010:
                case EmbeddableElementDisplayStyle.Office2013:
                    return this.GetColorTableFromDisplayStyle().DropdownResizeGrabHandleLightSquare;
                
                default:
                    return Color.Empty;
            }
        }




        protected override bool AdjustForControlPosition
        {
            get
            {
                return true;
            }
        }

        public override void ApplyAdjustment( Point delta )
        {
            // Does nothing without a form. During live resizing, only the forced calls made from
            // OnNewDeltaX and OnNewDeltaY get through. Those calls have already applied each
            // increment, so any other call is ignored and the movement is not applied twice.
            if ( this.dropDownForm == null || this.shouldResizeImmediately && this.forceAdjustment == false )
            {
                return;
            }

            Rectangle bounds = this.dropDownForm.Bounds;
            Size minimumSize = this.MinimumSizeResolved;
            Size maximumSize = this.MaximumSizeResolved;

            #region Horizontal adjustment

            if ( delta.X != 0 )
            {
                // On the right border the left edge stays put and the width is clamped. For
                // example, width 200 with delta -250 gives -50, which is raised to the minimum of
                // 11 for the default BottomRight handle.
                if ( this.IsAdjustmentFromRightBorder )
                {
                    // resize from the right border
                    bounds.Width += delta.X;
                    bounds.Width = Math.Max( bounds.Width, minimumSize.Width );
                    bounds.Width = Math.Min( bounds.Width, maximumSize.Width );
                }
                else
                {
                    // resize from the left border
                    bounds.X += delta.X;
                    bounds.Width -= delta.X;
                    if ( bounds.Width < minimumSize.Width )
                    {
                        int dWidth = minimumSize.Width - bounds.Width;
                        bounds.X -= dWidth;
                        bounds.Width += dWidth;
                    }
                    else if ( bounds.Width > maximumSize.Width )
                    {
                        int dWidth = bounds.Width - maximumSize.Width;
                        bounds.X += dWidth;
                        bounds.Width -= dWidth;
                    }
                }
            }

            #endregion // Horizontal adjustment

            #region Vertical adjustment

            if ( delta.Y != 0 )
            {
                // Same rules as the horizontal case. A bottom-border drag keeps the top fixed and
                // clamps the height. A top-border drag moves Y, and any clamp correction is
                // applied to Y so the bottom edge stays where it was.
                if ( this.IsAdjustmentFromBottomBorder )
                {
                    // resize from the bottom border
                    bounds.Height += delta.Y;
                    bounds.Height = Math.Max( bounds.Height, minimumSize.Height );
                    bounds.Height = Math.Min( bounds.Height, maximumSize.Height );
                }
                else
                {
                    // resize from the top border
                    bounds.Y += delta.Y;
                    bounds.Height -= delta.Y;
                    if ( bounds.Height < minimumSize.Height )
                    {
                        int dHeight = minimumSize.Height - bounds.Height;
                        bounds.Y -= dHeight;
                        bounds.Height += dHeight;
                    }
                    else if ( bounds.Height > maximumSize.Height )
                    {
                        int dHeight = bounds.Height - maximumSize.Height;
                        bounds.Y += dHeight;
                        bounds.Height -= dHeight;
                    }
                }
            }

            #endregion // Vertical adjustment
            // Child drop-downs of this form's manager are closed before the form changes position
            // or size.
            DropDownManager dropDownManager = DropDownManager.GetManagerFromDropDownForm(this.dropDownForm);
            if (dropDownManager != null)
                dropDownManager.CloseChildManagers();
           
            this.dropDownForm.Bounds = bounds;

            // The new size is written back to the owner's PreferredDropDownSize, when an owner
            // exists.
            IDropDownResizeHandleOwner owner = this.dropDownForm.GetDropDownResizeHandleOwner();

            if ( owner != null )
            {
                owner.PreferredDropDownSize = new Size( bounds.Width, bounds.Height );
            }

            // Live resizing with ForceUpdateOnAdjustment set repaints the control and its parent
            // synchronously. Without that flag, the live path relies on OnElementAdjusted to dirty
            // the children.
            if ( this.forceUpdateOnAdjustment && this.shouldResizeImmediately )
            {
                this.Parent.DirtyChildElements();

                this.Control.Update();

                Control parent = Utilities.GetParent( this.Control );

                if ( parent != null )
                {
                    parent.Update();
                }
            }
            else if ( this.forceAdjustment == false && this.shouldResizeImmediately == false )
            {
                this.Parent.DirtyChildElements();
            }
        }

        protected override bool CanStartAdjustment( MouseEventArgs e )
        {
            // Resolves the form lazily in case the element was constructed before its control had
            // a parent. The drag is refused if no DropDownFormBase can be found.
            if ( this.dropDownForm == null )
            {
                this.GetDropDownForm();

                if ( this.dropDownForm == null )
                {
                    return false;
                }
            }
            
            return true;
        }




        /// <summary>
        /// The base adjustment bar is suppressed, because this element draws its own outline with
        /// InvertFrame instead.
        /// </summary>
        protected override bool DrawAdjustmentBarWhileSizing
        {
            get
            {
                return false;
            }
        }

        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {

			// An image in the resolved appearance selects the thumbnail path. Otherwise the grip
			// is painted. Only the painted path updates grabHandleRect during drawing.
			if ( drawParams.AppearanceData.Image != null )
			{
				this.DrawGrabHandleImage( ref drawParams );
			}
			else
			{
				this.DrawGrabHandle( ref drawParams );
			}
        }

        protected override void OnElementAdjustmentStart( bool isUpDownAdjustment, bool initialUpDownAdjustmentPointInBottomBorder, bool isLeftRightAdjustment, bool initialLeftRightAdjustmentPointInRightBorder )
        {
            // The before-resize notification fires ahead of the base start logic, and only when
            // the hosting control is a DropDownResizeControl.
            DropDownResizeControl resizeControl = this.Control as DropDownResizeControl;

            if ( resizeControl != null )
            {
                resizeControl.FireBeforeDropDownResizeStart();
            }

            base.OnElementAdjustmentStart(
                isUpDownAdjustment,
                initialUpDownAdjustmentPointInBottomBorder,
                isLeftRightAdjustment,
                initialLeftRightAdjustmentPointInRightBorder );

            // The system full-window-drag setting decides, for the whole drag, between resizing
            // live and moving an outline that is applied at the end.
            this.shouldResizeImmediately = System.Windows.Forms.SystemInformation.DragFullWindows;
            // The outline starts as the form's client rectangle, at origin 0,0, and InvertFrame
            // converts it to screen coordinates each time it is drawn.
            this.adjustBordersRectangle = this.dropDownForm.ClientRectangle;
        }

        public override void OnElementAdjusted( Point delta )
        {
            // During live resizing the child elements are dirtied before the base class handles
            // the adjustment.
            if (this.shouldResizeImmediately)
            {
                this.Parent.DirtyChildElements();
            }
            base.OnElementAdjusted(delta);
        }

        protected override internal bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
        {
            // Clears the last deltas so that the first step of a new drag is measured from zero
            // instead of from the end of the previous drag.
            this.lastDeltaX = 0;
            this.lastDeltaY = 0;

            return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
        }

        protected override internal bool OnMouseUp( System.Windows.Forms.MouseEventArgs e )
        {
            // Erases an outline that is still on screen before the base class completes the
            // mouse-up, but only for the left button.
            if ( this.isLastDrawnRectVisible && e.Button == System.Windows.Forms.MouseButtons.Left )
            {
                this.InvertFrame( this.lastDrawnRect );
            }

            bool captureMouseForElementWasSet = base.OnMouseUp( e );

            // The after-resize notification fires only when the base call returns true, and only
            // for a DropDownResizeControl host.
            if ( captureMouseForElementWasSet )
            {
                DropDownResizeControl resizeControl = this.Control as DropDownResizeControl;

                if ( resizeControl != null )
                {
                    resizeControl.FireAfterDropDownResize();
                }
            }

            return captureMouseForElementWasSet;
        }

        protected override void OnNewDeltaX( int newDeltaX )
        {
            // Erases the previous outline first, so no stale XOR frame stays on screen whichever
            // branch runs below.
            if ( this.isLastDrawnRectVisible )
            {
                this.InvertFrame( this.lastDrawnRect );
            }

            if ( this.shouldResizeImmediately )
            {
                // Turns the total delta into a step and sets forceAdjustment only for the duration
                // of the call, which is how it passes the guard at the top of ApplyAdjustment.
                int relativeDeltaX = newDeltaX - this.lastDeltaX;

                this.forceAdjustment = true;
                this.ApplyAdjustment( new Point( relativeDeltaX, 0 ) );
                this.forceAdjustment = false;

            }
            else
            {
                // In outline mode the stored rectangle grows by the step and is drawn at its new
                // size. The form's bounds are not touched.
                this.AdjustRectForResizeDirection( ref this.adjustBordersRectangle, newDeltaX, 0 );
                this.InvertFrame( this.adjustBordersRectangle );
            }

            // The stored total is what later steps are measured against. For example, totals of 4
            // and then 9 apply steps of 4 and then 5.
            this.lastDeltaX = newDeltaX;
        }

        protected override void OnNewDeltaY( int newDeltaY )
        {
            // Same sequence as OnNewDeltaX for the vertical axis: erase the old outline, then
            // either apply the step live or move the outline, then store the total.
            if ( this.isLastDrawnRectVisible )
            {
                this.InvertFrame( this.lastDrawnRect );
            }

            if ( this.shouldResizeImmediately )
            {
                int relativeDeltaY = newDeltaY - this.lastDeltaY;
                
                this.forceAdjustment = true;
                this.ApplyAdjustment( new Point( 0, relativeDeltaY ) );
                this.forceAdjustment = false;
            }
            else
            {
                this.AdjustRectForResizeDirection( ref this.adjustBordersRectangle, 0, newDeltaY );
                this.InvertFrame( this.adjustBordersRectangle );
            }

            this.lastDeltaY = newDeltaY;
        }

        public override void GetAdjustmentRange( Point point, out UIElementAdjustmentRangeParams range )
        {
            // Every field stays at its default unless the point lies inside GrabRect and the
            // handle allows that direction, so a point outside the grip gives no range.
            range = new UIElementAdjustmentRangeParams();

            Rectangle elementRect = this.Parent.Rect;
            Size maximumSize = this.MaximumSizeResolved;
            Rectangle grabRect = this.GrabRect;

            // get the up/down adjustment range

            if ( grabRect.Contains( point ) && this.CanResizeVertically )
            {
                // A zero-height bar as wide as the parent element, placed at the parent's bottom
                // or top depending on which border is dragged.
                range.upDownAdjustmentBar.Height = 0;
                range.upDownAdjustmentBar.Width = elementRect.Width;

                // For a bottom-border drag, growth is a positive delta down and shrinking is a
                // negative delta up to the minimum. For example, a form of height 300 with a
                // maximum of 500 and a minimum of 11 gives maxDeltaDown 200 and maxDeltaUp -289.
                if ( this.IsAdjustmentFromBottomBorder )
                {
                    if ( maximumSize.Height == 0 )
                    {
                        // if the maximum size is not specified, allow the drop down to expand as long 
                        // as the active screen allows it
                        range.maxDeltaDown = this.GetMaxVerticalDeltaFromPoint( point );
                    }
                    else
                    {
                        range.maxDeltaDown = maximumSize.Height - this.dropDownForm.Height;
                    }

                    range.maxDeltaUp = -( this.dropDownForm.Height - this.MinimumSizeResolved.Height );

                    range.upDownAdjustmentBar.X += elementRect.Left;
                    range.upDownAdjustmentBar.Y += elementRect.Bottom;
                }
                else
                {
                    // For a top-border drag the signs are reversed: growth is a negative delta up,
                    // and shrinking to the minimum is a positive delta down.
                    if ( maximumSize.Height == 0 )
                    {
                        // if the maximum size is not specified, allow the drop down to expand as long 
                        // as the active screen allows it
                        range.maxDeltaUp = this.GetMaxVerticalDeltaFromPoint( point );
                    }
                    else
                    {
                        range.maxDeltaUp = -( maximumSize.Height - this.dropDownForm.Height );
                    }

                    range.maxDeltaDown = this.dropDownForm.Height - this.MinimumSizeResolved.Height;

                    range.upDownAdjustmentBar.X += elementRect.Left;
                    range.upDownAdjustmentBar.Y += elementRect.Top;
                }
            }

            // get the left/right adjustment range

            if ( grabRect.Contains( point ) && this.CanResizeHorizontally )
            {
                // A zero-width bar as tall as the parent element, placed at the parent's right or
                // left edge.
                range.leftRightAdjustmentBar.Height = elementRect.Height;
                range.leftRightAdjustmentBar.Width = 0;

                // Same sign rules as the vertical case: growth toward the dragged border and
                // shrinking toward the minimum width. For example, a form 250 wide with a maximum
                // of 400 and a minimum of 11 gives maxDeltaRight 150 and maxDeltaLeft -239.
                if ( this.IsAdjustmentFromRightBorder )
                {
                    if ( this.MaximumSizeResolved.Width == 0 )
                    {
                        // if the maximum size is not specified, allow the drop down to expand as long 
                        // as the active screen allows it
                        range.maxDeltaRight = this.GetMaxHorizontalDeltaFromPoint( point );
                    }
                    else
                    {
                        range.maxDeltaRight = this.MaximumSizeResolved.Width - this.dropDownForm.Width;
                    }

                    range.maxDeltaLeft = -( this.dropDownForm.Width - this.MinimumSizeResolved.Width );

                    range.leftRightAdjustmentBar.X += elementRect.Right;
                    range.leftRightAdjustmentBar.Y += elementRect.Top + 1;
                }
                else
                {
                    if ( this.MaximumSizeResolved.Width == 0 )
                    {
                        // if the maximum size is not specified, allow the drop down to expand as long 
                        // as the active screen allows it
                        range.maxDeltaLeft = this.GetMaxHorizontalDeltaFromPoint( point );
                    }
                    else
                    {
                        range.maxDeltaLeft = -( this.MaximumSizeResolved.Width - this.dropDownForm.Width );
                    }

                    range.maxDeltaRight = this.dropDownForm.Width - this.MinimumSizeResolved.Width;

                    range.leftRightAdjustmentBar.X += elementRect.Left;
                    range.leftRightAdjustmentBar.Y += elementRect.Top + 1;
                }
            }
        }

        public override Cursor GetAdjustableCursor( Point point )
        {
            // Corner handles swap their diagonal cursor in right-to-left layout. For example,
            // BottomRight shows SizeNWSE normally and SizeNESW when right-to-left. An unknown
            // location returns null.
            bool rightToLeft = this.ParentIsRightToLeft;

            switch ( this.grabHandleLocation )
            {
                case GrabHandleLocation.Bottom:
                case GrabHandleLocation.Top:
                    return Cursors.SizeNS;

                case GrabHandleLocation.BottomLeft:
                case GrabHandleLocation.TopRight:
                    return rightToLeft ? Cursors.SizeNWSE : Cursors.SizeNESW;

                case GrabHandleLocation.BottomRight:
                case GrabHandleLocation.TopLeft:
                    return rightToLeft ? Cursors.SizeNESW : Cursors.SizeNWSE;

                case GrabHandleLocation.Left:
                case GrabHandleLocation.Right:
                    return Cursors.SizeWE;

                default:
                    return null;
            }
        }

        public override bool PointInAdjustableArea( Point point )
        {
            // No hit is possible until a grab rectangle has been recorded by painting or by child
            // positioning.
            if ( this.grabHandleRect == Rectangle.Empty )
            {
                return false;
            }

            Rectangle grabRect = this.GrabRect;

            bool pointInAdjustableArea = grabRect.Contains( point );

            // Records the starting borders from the handle location, not from where inside the
            // grip the point lies. Every location without a left side, including Top and Bottom,
            // is treated as starting on the right border.
            if ( pointInAdjustableArea )
            {
                if ( this.SupportsLeftRightAdjustmentsFromLeftBorder )
                {
                    this.initialLeftRightAdjustmentPointInRightBorder = false;
                }
                else
                {
                    this.initialLeftRightAdjustmentPointInRightBorder = true;
                }

				if ( this.SupportsUpDownAdjustmentsFromBottomBorder )
				{
					this.initialUpDownAdjustmentPointInBottomBorder = true;
				}
				else
				{
					this.initialUpDownAdjustmentPointInBottomBorder = false;
				}
            }

            return pointInAdjustableArea;
        }

        /// <summary>
        /// Indicates if the drop down supports resizing from the left horizontal border.
        /// </summary>
        protected override bool SupportsLeftRightAdjustmentsFromLeftBorder
        {
            get
            {
                // Based on the location name alone, with no right-to-left handling.
                return this.GrabHandleLocation == GrabHandleLocation.Left || this.GrabHandleLocation == GrabHandleLocation.TopLeft || this.GrabHandleLocation == GrabHandleLocation.BottomLeft;
            }
        }

        /// <summary>
        /// Indicates if the drop down supports resizing from the right horizontal border.
        /// </summary>
        protected override bool SupportsLeftRightAdjustmentsFromRightBorder
        {
            get
            {
                return this.GrabHandleLocation == GrabHandleLocation.Right || this.GrabHandleLocation == GrabHandleLocation.TopRight || this.GrabHandleLocation == GrabHandleLocation.BottomRight;
            }
        }

        /// <summary>
        /// Indicates if the drop down supports resizing from the bottom vertical border.
        /// </summary>
        protected override bool SupportsUpDownAdjustmentsFromBottomBorder
        {
            get
            {
                return this.GrabHandleLocation == GrabHandleLocation.Bottom || this.GrabHandleLocation == GrabHandleLocation.BottomLeft || this.GrabHandleLocation == GrabHandleLocation.BottomRight;
            }
        }

        /// <summary>
        /// Indicates if the drop down supports resizing from the top vertical border.
        /// </summary>
        protected override bool SupportsUpDownAdjustmentsFromTopBorder
        {
            get
            {
                return this.GrabHandleLocation == GrabHandleLocation.Top || this.GrabHandleLocation == GrabHandleLocation.TopRight || this.GrabHandleLocation == GrabHandleLocation.TopLeft;
            }
        }

        /// <summary>
        /// Initializes a specified <see cref="Infragistics.Win.AppearanceData"/> structure and the <see cref="Infragistics.Win.AppearancePropFlags"/> for the element.
        /// </summary>
        /// <param name="appearance">The <see cref="Infragistics.Win.AppearanceData"/> to initialize</param>
        /// <param name="requestedProps">The properties that have been requested to resolve the appearance.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // Whether an image was requested is captured before the owner and the base class
            // receive requestedProps by reference, since resolving properties can clear their
            // bits.
            bool resolveImage = false;

            if ( ( requestedProps & AppearancePropFlags.Image ) == AppearancePropFlags.Image )
            {
                resolveImage = true;
            }

            IDropDownResizeHandleOwner owner = this.dropDownForm != null ? this.dropDownForm.GetDropDownResizeHandleOwner( ) : null;

            if ( owner != null )
            {
                // The display style is refreshed from the owner on every resolve. Color lookups,
                // grip colors and the defaults further down all depend on it.
                this.dropDownResizeHandleDisplayStyle = owner.DisplayStyle;
                owner.ResolveDropDownResizeHandleAppearance( ref appearance, ref requestedProps );
            }            

            // The order matters. The owner resolves first, then the base class, and
            // ResolveAppearanceDefaults fills only the bits still requested, so values from the
            // owner or the base class are never overwritten.
            base.InitAppearance(ref appearance, ref requestedProps);

            if ( resolveImage )
			{
				// The thumbnail is managed after the owner and the base class have run, so it
				// reflects whatever image they resolved.
				this.ManageGrabHandleImage( appearance );
			}

            this.ResolveAppearanceDefaults( ref appearance, ref requestedProps );
        }

        private void ResolveAppearanceDefaults( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // Each default is applied only when its flag is still requested, and the flag is then
            // cleared. A style with no matching case leaves the appearance unchanged.
            MicrosoftColorTable colorTable = this.GetColorTableFromDisplayStyle( );

            switch ( this.dropDownResizeHandleDisplayStyle )
            {
                case EmbeddableElementDisplayStyle.Default:
                    // The default style gets a light glass gradient built from system colors, with
                    // no border color.
                    if ( AppearancePropFlags.BackColor == ( requestedProps & AppearancePropFlags.BackColor ) )
                    {
                        appearance.BackColor = SystemColors.ControlLight;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ( AppearancePropFlags.BackColor2 == ( requestedProps & AppearancePropFlags.BackColor2 ) )
                    {
                        appearance.BackColor2 = SystemColors.ControlLightLight;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }

                    if ( AppearancePropFlags.BackGradientStyle == ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
                    {
                        appearance.BackGradientStyle = GradientStyle.GlassTop20;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    break;

                // These classic styles get a flat light background with a system border color, and
                // no gradient.
                case EmbeddableElementDisplayStyle.Office2000:
                case EmbeddableElementDisplayStyle.Standard:
                    if ( AppearancePropFlags.BackColor == ( requestedProps & AppearancePropFlags.BackColor ) )
                    {
                        appearance.BackColor = SystemColors.ControlLight;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ( AppearancePropFlags.BorderColor == ( requestedProps & AppearancePropFlags.BorderColor ) )
                    {
                        appearance.BorderColor = SystemColors.ControlDark;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    break;

                case EmbeddableElementDisplayStyle.OfficeXP:
                    if ( AppearancePropFlags.BackColor == ( requestedProps & AppearancePropFlags.BackColor ) )
                    {
                        appearance.BackColor = SystemColors.ControlLight;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ( AppearancePropFlags.BorderColor == ( requestedProps & AppearancePropFlags.BorderColor ) )
                    {
                        appearance.BorderColor = SystemColors.GrayText;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    break;

                case EmbeddableElementDisplayStyle.VisualStudio2005:
                case EmbeddableElementDisplayStyle.Office2003:
                case EmbeddableElementDisplayStyle.Office2007:
                case EmbeddableElementDisplayStyle.WindowsVista:
                case EmbeddableElementDisplayStyle.ScenicRibbon:
                case EmbeddableElementDisplayStyle.Office2010:
                case EmbeddableElementDisplayStyle.Office2013:
                    // The themed styles take the gradient and border colors for the resize area
                    // from the style's color table.
                    if ( AppearancePropFlags.BackColor == ( requestedProps & AppearancePropFlags.BackColor ) )
                    {
                        appearance.BackColor = colorTable.DropDownResizeAreaHandleBackGradientLight;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ( AppearancePropFlags.BackColor2 == ( requestedProps & AppearancePropFlags.BackColor2 ) )
                    {
                        appearance.BackColor2 = colorTable.DropDownResizeAreaHandleBackGradientDark;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }

                    if ( AppearancePropFlags.BackGradientStyle == ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
                    {
                        appearance.BackGradientStyle = GradientStyle.GlassTop20;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    if ( AppearancePropFlags.BorderColor == ( requestedProps & AppearancePropFlags.BorderColor ) )
                    {
                        appearance.BorderColor = colorTable.DropDownResizeAreaHandleBorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    break;

                default:
                    break;
            }
        }

        protected override void PositionChildElements( )
        {
            // Resolves only the image. When there is one, the image child is sized as a square
            // whose side is the manager's handle height, and grabHandleRect is set too, because
            // the image path never runs DrawGrabHandle.
            base.PositionChildElements( );

			AppearanceData appearance = new AppearanceData( );
            AppearancePropFlags app = AppearancePropFlags.Image;

            this.InitAppearance( ref appearance, ref app );

			if ( appearance.Image != null )
			{
				Rectangle r = this.rectValue;

				int left = r.X;
				int top = r.Y;
				int midx = left + r.Width / 2;
				int right = left + r.Width;

                // For example, with r.X 0, width 200 and height 16, midx is 100. A Bottom handle
                // is then placed at X 92, and a BottomRight handle at X 184.
                int height = DropDownManager.GetDropdownResizeHandleHeight( Control );

				switch ( grabHandleLocation )
				{
					case GrabHandleLocation.Bottom:
						this.ResizeHandleImageUIElement.Rect = this.grabHandleRect = new Rectangle( midx - height / 2, top, height, height );							
						break;

					case GrabHandleLocation.BottomLeft:
                        this.ResizeHandleImageUIElement.Rect = this.grabHandleRect = new Rectangle(left, top, height, height);							
						break;

					case GrabHandleLocation.BottomRight:
                        this.ResizeHandleImageUIElement.Rect = this.grabHandleRect = new Rectangle(right - height, top, height, height);							
						break;

					// The Left and Right locations leave both rectangles unchanged, so
					// grabHandleRect keeps whatever value it had before.
					case GrabHandleLocation.Left:
						break;

					case GrabHandleLocation.Right:
						break;

					case GrabHandleLocation.Top:
                        this.ResizeHandleImageUIElement.Rect = this.grabHandleRect = new Rectangle(midx - height / 2, top, height, height);							
						break;

					case GrabHandleLocation.TopLeft:
                        this.ResizeHandleImageUIElement.Rect = this.grabHandleRect = new Rectangle(left, top, height, height);							
						break;

					case GrabHandleLocation.TopRight:
                        this.ResizeHandleImageUIElement.Rect = this.grabHandleRect = new Rectangle(right - height, top, height, height);							
						break;

					default:
						break;
				}

				// Added for every location when an image exists, including the ones whose
				// rectangle was not updated above.
				this.ChildElements.Add( this.ResizeHandleImageUIElement );
			}
        }

        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                // Built once on first access for the role name and cached for all later calls.
                if ( this.roleCache.IsEmpty )
                {
                    this.roleCache = new Infragistics.Win.AppStyling.UIRoleCache(this, "DropDownResizeHandle");
                }

                return this.roleCache.Role;
            }
        }

        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // Always solid, whatever the display style.
                return UIElementBorderStyle.Solid;
            }
        }

		private void ManageGrabHandleImage( AppearanceData appearance )
		{
			// The thumbnail created here is shared with the manager through
			// DropDownHandleThumbImage, and the two are kept in step.
			DropDownManager dropDownManager = DropDownManager.GetManagerFromDropDownForm(this.dropDownForm);

			if ( appearance.Image == null )
			{
				// Clears the thumbnail, on both this element and the manager, only when both the
				// image and its thumbnail are set.
				if ( this.currentGrabHandleImage != null && this.currentGrabHandleThumbImage != null )
				{
					this.currentGrabHandleThumbImage.Dispose( );
					this.currentGrabHandleThumbImage = null;

                    dropDownManager.DropDownHandleThumbImage = null;

					this.currentGrabHandleImage = null;
				}

				return;
			}
            
            // Equals on the image means the same instance keeps the existing thumbnail, with no
            // new allocation.
            if (this.currentGrabHandleImage != null && ( (Image)appearance.Image ).Equals(this.currentGrabHandleImage) )
            {
                return;
            }

			// The previous thumbnail is disposed before a new one replaces it. Its oriented clone
			// is rebuilt on the next paint, because the source no longer matches.
			if ( this.currentGrabHandleThumbImage != null )
			{
				this.currentGrabHandleThumbImage.Dispose( );
			}

			int height = dropDownManager.GetDropdownResizeHandleHeight();

			this.currentGrabHandleImage = (Image)appearance.Image;
			// Scales the image to a square whose side is the handle height, with no abort
			// callback.
			this.currentGrabHandleThumbImage = this.currentGrabHandleImage.GetThumbnailImage( height, height, null, IntPtr.Zero );

            dropDownManager.DropDownHandleThumbImage = this.currentGrabHandleThumbImage;
		}

        #region Properties

        private Rectangle GrabRect
        {
            get
            {
                // Corner handles use a square at the left or right end of the drawing rectangle,
                // with the rectangle's height as the side. For example, DrawingRect (0, 0, 200,
                // 16) at BottomRight gives (184, 0, 16, 16). Edge handles use the rectangle
                // recorded when drawing or positioning.
                Rectangle result = this.DrawingRect;

                switch ( this.grabHandleLocation )
                {
                    case GrabHandleLocation.BottomLeft:
                    case GrabHandleLocation.TopLeft:
                        result.Width = result.Height;
                        break;

                    case GrabHandleLocation.BottomRight:
                    case GrabHandleLocation.TopRight:
                        result.X = result.Right - result.Height;
                        result.Width = result.Height;
                        break;

                    default:
                        result = this.grabHandleRect;
                        break;
                }

                return result;
            }
        }

        #endregion // Properties

        #region Fields

        // grab handles data
        private GrabHandleLocation grabHandleLocation = GrabHandleLocation.BottomRight;
        /// <summary>
        /// Empty means unset. The resolved properties supply the effective limits.
        /// </summary>
        private Size minimumSize = Size.Empty;
        private Size maximumSize = Size.Empty;

        // drawing data
        private DropDownManager.DropDownFormBase dropDownForm;
        /// <summary>
        /// The outline rectangle in the form's client coordinates. It is reset at each drag start
        /// and changed only in outline mode.
        /// </summary>
        private Rectangle adjustBordersRectangle;
        /// <summary>
        /// The last rectangle passed to InvertFrame, and whether it is currently XOR-drawn on
        /// screen.
        /// </summary>
        private Rectangle lastDrawnRect;
        /// <summary>
        /// Written by DrawGrabHandle and PositionChildElements. An empty value disables hit
        /// testing.
        /// </summary>
        protected Rectangle grabHandleRect;
        /// <summary>
        /// Cumulative drag totals from the previous delta callback, reset on mouse down.
        /// </summary>
        private int lastDeltaX;
        private int lastDeltaY;
        private bool isLastDrawnRectVisible;
        /// <summary>
        /// Set from the system drag setting at the start of each drag.
        /// </summary>
        private bool shouldResizeImmediately;
		/// <summary>
		/// True only while OnNewDeltaX or OnNewDeltaY is inside its own ApplyAdjustment call.
		/// </summary>
		private bool forceAdjustment;
        /// <summary>
        /// Backing field for ForceUpdateOnAdjustment.
        /// </summary>
        private bool forceUpdateOnAdjustment;
        private ImageUIElement resizeHandleImageUIElement;
        /// <summary>
        /// The source image, its thumbnail (shared with the manager), and this element's own
        /// rotated clone, together with the source and location it was made for.
        /// </summary>
        private Image currentGrabHandleImage;
        private Image currentGrabHandleThumbImage;
        private Image orientedGrabHandleThumbImage;
        private Image orientedGrabHandleThumbSource;
        private GrabHandleLocation orientedGrabHandleLocation;

        // role information
        private Infragistics.Win.AppStyling.UIRoleCache roleCache;

        /// <summary>
        /// Copied from the owner in InitAppearance. All the style switches in this class read it.
        /// </summary>
        private EmbeddableElementDisplayStyle dropDownResizeHandleDisplayStyle;

        #endregion // Fields
    }
}
