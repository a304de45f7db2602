using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// The thumb slider that emulates the thumb slider of a vertical or horizontal scrollbar.
	/// </summary>
	public class TrackBarThumbUIElement : ButtonUIElementBase
	{
		/// <summary>
		/// Initializes a new UIElement object.
		/// </summary>
		/// <param name="parent">The parent element for the new instance.</param>
		public TrackBarThumbUIElement( TrackBarEmbeddableUIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Determines the mouse position relative to the element and returns a value that can be used to change the appearance of the element.
		/// </summary>
		/// <value>
		/// <p class="body">ButtonState is only relevant when the ButtonStyle is set to Button, ButtonSoftFlat or Borderless.</p>
		/// </value>
		public override UIElementButtonState ButtonState
		{
			get 
			{
				UIElementButtonState state = base.ButtonState;
				// While a drag is in progress the thumb reports pressed-and-over even if the
				// cursor has left it, so it keeps its pressed look until the drag ends.
				if ( this.EmbeddableElement.IsThumbDragging )
					state = ( state | UIElementButtonState.MouseDownAndOver );

				return state;
			}
			set
			{
				base.ButtonState = value;
			}
		}

		/// <summary>
		/// Style applied to the button.
		/// </summary>
		/// <value>
		/// <p class="body">The thumb is always drawn borderless.</p>
		/// </value>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				// The style is fixed, so any ButtonStyle set elsewhere has no effect on the thumb.
				return UIElementButtonStyle.Borderless;
			}
		}
 
		/// <summary>
		/// Draws the background of the element.
		/// </summary>
		/// <param name="drawParams">The parameter object containing information relevant to the drawing operation.</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			Image image = drawParams.AppearanceData.GetImage( null );

			// The default non-theme image is recoloured in DrawImage, including Magenta mapped to
			// the back colour. Painting the back colour here as well is skipped for that image.
			if ( image != null && EmbeddableElement.IsDefaultNonThemeImage( image ) )
				return;
			
			base.DrawBackColor( ref drawParams );
		}

		/// <summary>
		/// Draws icon or picture associated with the element.
		/// </summary>
		/// <param name="drawParams">The parameter object containing information relevant to the drawing operation.</param>
		protected override void DrawImage( ref UIElementDrawParams drawParams )
		{
			Image img = drawParams.AppearanceData.GetImage( null );
			if ( img != null )
			{
				// This stays null for any image other than the default one, which is then drawn
				// unchanged.
				ImageAttributes imgAttrs = null;

				if ( EmbeddableElement.IsDefaultNonThemeImage( img ) )
				{
					imgAttrs = new ImageAttributes();

					Color normalColor = drawParams.AppearanceData.GetBackColor( this.Enabled );

					// The default image marks its areas with Magenta, Red, Yellow, Green and Blue.
					// Each marker is replaced by a colour taken from the current appearance.
					ColorMap colorMap1 = new ColorMap();
					colorMap1.OldColor = Color.Magenta;
					colorMap1.NewColor = normalColor;

					ColorMap colorMap2 = new ColorMap();
					colorMap2.OldColor = Color.Red;

					ColorMap colorMap3 = new ColorMap();
					colorMap3.OldColor = Color.Yellow;

					ColorMap colorMap4 = new ColorMap();
					colorMap4.OldColor = Color.Green;

					ColorMap colorMap5 = new ColorMap();
					colorMap5.OldColor = Color.Blue;

					UltraControlBase ctl = this.EmbeddableElement.Control as UltraControlBase;
					// In flat mode, Red and Blue become the border colour and Yellow and Green
					// become the back colour. Otherwise the four markers get light-to-dark shades
					// of the 3D border base.
					if ( ctl != null && ctl.UseFlatModeResolved == true )
					{
						Color borderColor = drawParams.AppearanceData.BorderColor;

						colorMap2.NewColor = borderColor;
						colorMap3.NewColor = normalColor;
						colorMap4.NewColor = normalColor;
						colorMap5.NewColor = borderColor;
					}
					else
					{
						Color borderColor = drawParams.AppearanceData.BorderColor3DBase;
						// When the 3D base is the system Control colour, the system shade colours
						// are used directly instead of deriving shades from it.
						bool isDefaultBorderColor = borderColor == System.Drawing.SystemColors.Control;

						colorMap2.NewColor = isDefaultBorderColor ? SystemColors.ControlLightLight : DrawUtility.LightLight( borderColor );
						colorMap3.NewColor = isDefaultBorderColor ? SystemColors.ControlLight : DrawUtility.Light( borderColor );
						colorMap4.NewColor = isDefaultBorderColor ? SystemColors.ControlDark : DrawUtility.Dark( borderColor );
						colorMap5.NewColor = isDefaultBorderColor ? SystemColors.ControlDarkDark : DrawUtility.DarkDark( borderColor );
					}						

					imgAttrs.SetRemapTable( new ColorMap[] { colorMap1, colorMap2, colorMap3, colorMap4, colorMap5 } );					
				
					if ( this.RightToLeftResolved == true )
					{
						// The image is copied before flipping so the shared source image is not
						// mirrored. The flip is needed in right-to-left layout because the default
						// image is drawn for left-to-right.
						Bitmap bitmap = new Bitmap( img );
						bitmap.RotateFlip( RotateFlipType.RotateNoneFlipX );

						img = bitmap;
					}
				}

				AnimatedImageManager.AnimateImage( img, this );
				drawParams.DrawImage( img, this.Rect, true, imgAttrs );
			}
		}

		/// <summary>
		/// Draws the element using themes.
		/// </summary>
		/// <param name="drawParams">The parameter object containing information relevant to the drawing operation.</param>
		/// <returns></returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// The theme draws the thumb by orientation and button state. Returning its result
			// tells the caller whether theme drawing happened.
			return XPThemes.TrackBar.DrawThumb( this.TrackBarEditor.Orientation, ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState );
		}

		/// <summary>
		/// Initializes the default appearance.
		/// </summary>
		/// <param name="appearanceData">The appearance data object containing the default appearance.</param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps )
		{
			((TrackBarEmbeddableUIElement)this.parentElement).ResolveThumbAppearance( ref appearanceData, ref requestedProps, this.ButtonState, this.UIRole );
            
            // The Image flag is cleared after the thumb appearance resolves, which changes what
            // the base resolution will look at.
            requestedProps = requestedProps & ~AppearancePropFlags.Image;

			// Base appearance defaults apply only in the Standard view style. Other styles rely
			// solely on the resolved thumb appearance.
			if ( this.TrackBarEditor.ViewStyleResolved == TrackBarViewStyle.Standard )
				base.InitAppearance( ref appearanceData, ref requestedProps );
		}

		/// <summary>
		/// Indicates whether the element will respond to mouse activity that is similar to a push button.
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{
			// Returning true makes the thumb track presses like a push button, which ButtonState
			// relies on.
			get{ return true; }
		}

		/// <summary>
		/// Called by the UIElement class whenever ElementCapturedMouse==true and the MouseCaptureAborted event was raised by the assoicated control. This method is used to allow various elements to clean up any changes that they made as a result of the MouseMove event called within the MouseCaptureStarted method.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			// Clearing the flag here keeps the thumb from staying in drag mode after capture is
			// lost without a mouse-up.
			this.EmbeddableElement.IsThumbDragging = false;

			base.OnCaptureAborted();
		}

		/// <summary>
		/// Called when the left mouse button is pressed while the mouse is ove this element.
		/// </summary>
		/// <param name="e">A MouseEventArgs object that contains the event data.</param>
		/// <param name="adjustableArea">true if the mouse is over the adjustable area of the element, false otherwise.</param>
		/// <param name="captureMouseForElement"></param>
		/// <returns>The method returns false to indicate that the mouse event can be passed on to other elements and produce additional actions. Returning true stops any further processing for the mouse event.</returns>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			bool stopProcessing = base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			// The parent element also sees the press, so its own mouse-down handling still runs
			// when the thumb is hit.
			this.parentElement.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			// Dragging starts only for the left button and only while the parent element is the
			// one being edited.
			if ( e.Button == MouseButtons.Left && this.TrackBarEditor.ElementBeingEdited == this.Parent )
			{
				// We are about to drag, so mark ourselves.
				//
				this.EmbeddableElement.IsThumbDragging = true;

				// Find and save the cursor offset left or top side of the thumb.
				// This will offset the 'requested' position which is simply the
				// down-converted cursor position.
				//
				if( this.TrackBarEditor.Orientation == Orientation.Horizontal )
				{
					// The cursorOffset is the relative horizontal location within
					// the center of the element.
					//
					Rectangle drawRect = this.DrawingRect;
					int middle = drawRect.Left + drawRect.Width/2;
					
					// For example, a thumb drawn from Left 40 with Width 11 has its middle at 45.
					// A press at X 47 stores an offset of 2, so dragging keeps that same grip
					// point under the cursor and the thumb does not jump to centre on it.
					this.cursorOffset = e.X - middle;
				}
				else
				{
					// The cursorOffset is the relative vertical location within
					// the center of the element.
					//
					Rectangle drawRect = this.DrawingRect;
					int middle = drawRect.Top + drawRect.Height/2;
					
					this.cursorOffset = e.Y - middle;
				}
			}

			return stopProcessing;
		}

		/// <summary>
		/// Called when the mouse moves over this element and ElementCapturesMouse==true. By setting ElementCapturesMouse==to true.
		/// </summary>
		/// <param name="e">A MouseEventArgs object that contains the event data.</param>
		protected internal override void OnMouseMove( MouseEventArgs e )
		{
			if ( this.EmbeddableElement.IsThumbDragging )
			{
				int thumbCenter;
				
				// Determine the thumb left or top side requested position.
				//
				if( this.TrackBarEditor.Orientation == Orientation.Horizontal )
				{
					Rectangle trackArea = this.EmbeddableElement.EffectiveTrackArea;
					int minOffset = trackArea.X - this.EmbeddableElement.AdditionalTrackExtentMin;

					Rectangle rect = this.Rect;
					int halfThumbHeight = rect.Width / 2;
					// The horizontal path subtracts AdditionalTrackExtentMin from the track's X,
					// while the vertical path subtracts AdditionalTrackExtentMax from its Y. Check
					// both paths if either extent changes.
					thumbCenter = this.cursorOffset + halfThumbHeight + minOffset + this.EmbeddableElement.LogicalThumbOffset;
				}
				else
				{
					Rectangle trackArea = this.EmbeddableElement.EffectiveTrackArea;
					int minOffset = trackArea.Y - this.EmbeddableElement.AdditionalTrackExtentMax;

					Rectangle rect = this.Rect;
					int halfThumbWidth = rect.Height / 2;
					thumbCenter = this.cursorOffset + halfThumbWidth + minOffset + this.EmbeddableElement.LogicalThumbOffset;
				}

				// Determine the value represented by the mouse's position.
				//
				bool isRightToLeft = this.RightToLeftResolved;
				Point mousePos = e.Location;
				
				// In right-to-left layout the point is mirrored across the effective track area
				// first, so the value still grows in the logical direction.
				if ( isRightToLeft )
					UIElementDrawParams.MirrorPoint( this.EmbeddableElement.EffectiveTrackArea, ref mousePos );

				float zoomFactor = ( this.ControlElement == null ) ? 1 : this.ControlElement.ZoomFactor;
				// Mouse coordinates arrive in zoomed space and are scaled back to unzoomed space
				// before hit-testing. With a zoom factor of 2, X 200 becomes 100. A null control
				// element is treated as zoom 1.
				mousePos.X = (int)Math.Round( mousePos.X * ( 1 / zoomFactor ) );
				mousePos.Y = (int)Math.Round( mousePos.Y * ( 1 / zoomFactor ) );

				int value = this.EmbeddableElement.GetValueFromPoint( mousePos, thumbCenter );

				// Determine if the value is out of bounds, and if true
				// defer to the min/max values.
				//
				int minValue = this.EmbeddableElement.MinValue;
				int maxValue = this.EmbeddableElement.MaxValue;

				// GetValueFromPoint can return a value past either end when the cursor leaves the
				// track. Clamping keeps the value passed to the editor within MinValue..MaxValue.
				if ( value < minValue )
					value = minValue;
				else if ( value > maxValue )
					value = maxValue;

                // This raises the editor's value events on every move while dragging, with Thumb
                // as the source.
                this.TrackBarEditor.SetEditorValueWithEvents( value, TrackBarActionSource.Thumb );
			}

			base.OnMouseMove( e );
		}

		/// <summary>
		/// Called when the left mouse button is released while the mouse is over this element
		/// </summary>
		/// <param name="e">A MouseEventArgs object that contains the event data.</param>
		/// <returns>The method returns false to indicate that the mouse event can be passed on to other elements and produce additional actions. Returning true stops any further processing for the mouse event.</returns>
		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			// Only releasing the left button ends the drag, which matches the condition that
			// starts it.
			if ( e.Button == MouseButtons.Left )
				this.EmbeddableElement.IsThumbDragging = false;

			return base.OnMouseUp( e );
		}

		/// <summary>
		/// Gets or sets the role this element should use when resolving its appearance.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				Infragistics.Win.AppStyling.ComponentRole role = this.GetComponentRole();
				string elementRoleNameSuffix = ( this.TrackBarEditor.Orientation == Orientation.Horizontal ) ? "Horizontal" : "Vertical";
				string roleName = "TrackBarThumb" + elementRoleNameSuffix;
				// This is null when there is no component role. Otherwise the role name is
				// "TrackBarThumbHorizontal" or "TrackBarThumbVertical".
				return role == null ? null : role.GetRole( roleName );
			}
		}

		/// <summary>
		/// The parent is always set as a TrackBarEmbeddableUIElement by the constructor, which this
		/// cast relies on.
		/// </summary>
		private TrackBarEmbeddableUIElement EmbeddableElement
		{
			get
			{
				return (TrackBarEmbeddableUIElement)this.parentElement;
			}
		}

		private TrackBarEditor TrackBarEditor
		{
			get
			{
				return this.EmbeddableElement.TrackBarEditor;
			}
		}

		/// <summary>
		/// This holds the cursor's distance from the thumb centre along the orientation axis. It is
		/// set on mouse-down and read while dragging.
		/// </summary>
		private int cursorOffset;

	}
}
