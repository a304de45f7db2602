using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using XPThemes = Infragistics.Win.XPThemes;

namespace Infragistics.Win
{
	#region CheckIndicatorUIElement Class
	/// <summary>
	/// Specialized UIElement that represents the check mark graphic drawn by 
	/// <see cref="System.Windows.Forms.CheckBox"/> and <see cref="System.Windows.Forms.RadioButton"/>
	/// controls.
	/// </summary>
	/// <seealso cref="CheckBoxUIElement"/>
	public class CheckIndicatorUIElement : UIElement
	{
		/// <summary>
		/// Supplies the check state and button state read at draw time; this element keeps no check
		/// state of its own.
		/// </summary>
		private IButtonDrawStateSource buttonDrawStateSource;
		private bool				   threeState;
		/// <summary>
		/// Left empty until first read, then fixed by the GlyphType getter.
		/// </summary>
		private GlyphType?             glyphType = null;

		/// <summary>
		/// Creates a new instance of a <see cref="CheckIndicatorUIElement"/>
		/// </summary>
		/// <param name="parent">The parent <see cref="UIElement"/></param>
		/// <param name="buttonDrawStateSource">The state source of the button, which denotes glyph state</param>
		public CheckIndicatorUIElement( UIElement parent, IButtonDrawStateSource buttonDrawStateSource ) : base(parent)
		{		
			this.buttonDrawStateSource = buttonDrawStateSource;
		}

		/// <summary>
		/// Creates an indicator that draws the given glyph whatever its parent is.
		/// </summary>
		internal CheckIndicatorUIElement( UIElement parent, IButtonDrawStateSource buttonDrawStateSource, GlyphType glyphType ) : this( parent, buttonDrawStateSource )
		{
			this.glyphType = glyphType;
		}
				
		#region DrawBackColor
		/// <summary>
		/// Overridden. Do not call. CheckIndicatorUIElement does not support background painting.
		/// </summary>
		/// <param name="drawParams">The UIElementDrawParams</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// Do nothing, there isn't any backcolor for check indicator
		}
		#endregion DrawBackColor

		#region DrawImageBackground
		/// <summary>
		/// Overridden. Do not call. CheckIndicatorUIElement does not support image background painting.
		/// </summary>
		/// <param name="drawParams">The <see cref="UIElementDrawParams"/> to use.</param>
		/// <remarks>
		/// <p class="body">Do not call. CheckIndicatorUIElement does not support image background painting.</p>
		/// </remarks>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// Do nothing, there isn't any image background for check indicator
		}
		#endregion DrawImageBackground

		#region DrawBorders
		/// <summary>
		/// Overridden. Do not call. CheckIndicatorUIElement does not support border painting.
		/// </summary>
		/// <param name="drawParams">The UIElementDrawParams</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// Do nothing, there isn't any border for check indicator
		}
		#endregion DrawBorders

		#region DrawForeground
		/// <summary>
		/// Displays the check or radio button graphic
		/// </summary>
		/// <param name="drawParams">The <see cref="UIElementDrawParams"/> to use.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{	
			System.Windows.Forms.ButtonState buttonState = this.buttonDrawStateSource.ButtonDrawState;

			// Used only when printing with a page scale other than 1. The glyph is drawn 1:1 into
			// a bitmap the size of Rect, then stretched onto the scaled page.
			if ( drawParams.IsPrint && 1f != drawParams.Graphics.PageScale )
			{
				Rectangle bounds = this.Rect;

				int bmpWidth  = bounds.Width;
				int bmpHeight = bounds.Height;

				Bitmap bmp = new Bitmap( bmpWidth, bmpHeight );

				using(Graphics g = Graphics.FromImage(bmp))
				{
					// The bitmap starts transparent, so the element's back color is filled in
					// first to give the glyph a backdrop.
					DrawUtility.DrawBackColor( drawParams.ControlElement == null ? null : drawParams.ControlElement.Control, g, ref drawParams.AppearanceData, new Rectangle(0, 0, bmpWidth, bmpHeight), new Rectangle(0, 0, bmpWidth, bmpHeight), this.Enabled );

					// This path uses the classic ControlPaint glyphs in every case, not themed or
					// custom ones.
					switch ( this.GlyphType )
					{
						case GlyphType.RadioButton:
							
							System.Windows.Forms.ControlPaint.DrawRadioButton( g, 
								new Rectangle(0, 0, bmpWidth, bmpHeight),
								buttonDrawStateSource.ButtonDrawState );

							break;
						default:
			
							// ControlPaint has a separate mixed-check drawing for the
							// Indeterminate state.
							if ( this.buttonDrawStateSource.CheckState == CheckState.Indeterminate )
							{
								System.Windows.Forms.ControlPaint.DrawMixedCheckBox(g,
									new Rectangle(0, 0, bmpWidth, bmpHeight),
									buttonState );
							}
							else
							{
								System.Windows.Forms.ControlPaint.DrawCheckBox( g,
									new Rectangle(0, 0, bmpWidth, bmpHeight),
									buttonState );				
							}
												
							break;
					}

					// Copies the whole bitmap in pixel units into the drawing rect, which applies
					// the page scaling.
					drawParams.Graphics.DrawImage( bmp, drawParams.ElementDrawingRect, 0, 0, bmpWidth, bmpHeight, GraphicsUnit.Pixel );
				}

				// The bitmap is disposed only after the Graphics made from it has been disposed by
				// the using block.
				bmp.Dispose();
				
				return;
			}

			// non print code path
			switch ( this.GlyphType )
			{
				case GlyphType.RadioButton:

					drawParams.DrawRadioButton( this.rectValue, this.buttonDrawStateSource );

					break;

				default:

					// The radio case never checks for Indeterminate; only check boxes have a mixed
					// glyph.
					if ( this.buttonDrawStateSource.CheckState == CheckState.Indeterminate )
						drawParams.DrawMixedCheckBox( this.rectValue,  buttonDrawStateSource );
					else
						drawParams.DrawCheckBox( this.rectValue, this.buttonDrawStateSource );

					break;
			}
		}
		#endregion DrawForeground

		#region DrawTheme
		/// <summary>
		/// Themed painting code
		/// </summary>
		/// <param name="drawParams">The <see cref="UIElementDrawParams"/> to use.</param>
		/// <returns>True if themed painting was used, false if standard painting required</returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			// With the default themed alpha, a custom glyph must be drawn the standard way.
			// Returning false makes the caller fall back to DrawForeground.
			if ( drawParams.AppearanceData.ThemedElementAlpha == Alpha.Default )
			{
				// We need to see if the glyph we're about to draw is custom
				// or one of the standard glyphs. The easiest way 
				// (rather than recoding some of this stuff) is simply
				// to try to get the glyph from the UIElementDrawParams.
				// If it is a custom glyph, we'll use standard painting.
				//
				GlyphInfoBase glyphInfo = UIElementDrawParams.GetGlyphInfo( this.GlyphType, this );
				// A null glyph info skips this test and goes on to themed drawing.
				if ( null != glyphInfo )
				{
					switch ( this.GlyphType )
					{
						case GlyphType.RadioButton :
							// Compares by reference: any glyph other than the shared standard
							// instance counts as custom.
							if ( glyphInfo != UIElementDrawParams.StandardRadioButtonGlyphInfo )
								return false;
							break;
						default :
							if ( glyphInfo != UIElementDrawParams.StandardCheckBoxGlyphInfo )
								return false;
							break;
					}
				}
			}

			switch ( this.GlyphType )
			{
				case GlyphType.RadioButton:
					
					// Themed drawing uses the full Rect, clipped to the invalid area, with the
					// element button state rather than the WinForms ButtonState.
					return XPThemes.Button.DrawRadioButton( ref drawParams, this.Rect, drawParams.InvalidRect, this.buttonDrawStateSource.ElementButtonState );

				default:
					
					// Only the check box theme call is given the check state; the radio call gets
					// the button state alone.
					return XPThemes.Button.DrawCheckBox( ref drawParams, this.Rect, drawParams.InvalidRect, this.buttonDrawStateSource.ElementButtonState, this.buttonDrawStateSource.CheckState );
			}
		}
		#endregion DrawTheme

		#region ThreeState
		/// <summary>
		/// Property: If true, we support three check states, otherwise we support two.
		/// </summary>
		internal bool ThreeState
		{
			get {return threeState;}
			set {threeState = value;}
		}
		#endregion ThreeState

		#region ClipSelf
		/// <summary>
		/// Specifies whether or not the element will clip it's children against the bounds of it's rectangle.  Elements that are 
		/// known to not paint outside their borders can return false from this method which may improve performance.
		/// </summary>
		/// <remarks>
		/// <p class="body">Users should not call ClipSelf.  It is public for internal use only.</p>
		/// </remarks>
		protected override bool ClipSelf
		{
			get
			{
				// Clips only when the clip rect differs from Rect, so the glyph is cut off when
				// the element is partly covered.
				return this.Rect != this.ClipRect;
			}
		}
		#endregion ClipSelf
        
		#region Region
		/// <summary>
		/// The UIElement's region.  The region defines the shape of the element which can be irregular
		/// and used to determine mouse hit tests.
		/// </summary>
		public override System.Drawing.Region Region
		{
			get
			{
				// Hit testing uses the visible clip rect, not the full Rect. A new Region is
				// returned on every call.
				return new System.Drawing.Region(this.ClipRect);
			}
		}
		#endregion

        #region GlyphType
		private GlyphType GlyphType
		{
			get
			{
				// Read once and cached. The parent's glyph type is taken only when the parent is a
				// CheckBoxUIElement; any other parent gives a check box.
				if ( !this.glyphType.HasValue )
				{
					// Because of the cache, a later change of glyph type on the parent is never
					// seen here.
					this.glyphType = this.parentElement is CheckBoxUIElement ? ((CheckBoxUIElement)this.parentElement).GlyphType : GlyphType.CheckBox;
				}

				return this.glyphType.Value;
			}
		}
		#endregion //GlyphType
	}
	#endregion CheckIndicatorUIElement Class
    
	#region CheckBoxUIElement Class
	/// <summary>
	/// Specialized button element that represents check box controls (<see cref="System.Windows.Forms.CheckBox"/> and <see cref="System.Windows.Forms.RadioButton"/>).
	/// </summary>
	/// <seealso cref="ButtonWithTextUIElementBase"/>
	public class CheckBoxUIElement : ButtonWithTextUIElementBase, IButtonDrawStateSource
    {
		private CheckState					checkState;
        private CheckIndicatorUIElement		checkIndicator;
		private bool						threeState;
		private bool						drawBackColor = true;
		private GlyphType					glyphType;

		// Check Indicator Alignment
		//
		protected ContentAlignment		    checkAlignValue = ContentAlignment.MiddleLeft;
		/// <summary>
		/// When set, CanClickButton returns false, so clicks no longer toggle the check state.
		/// </summary>
		private bool readOnly = false;


		#region ButtonState
		/// <summary>
		/// Returns a <see cref="UIElementButtonState"/> that represents the state of this check box element
		/// </summary>
		/// <remarks>
		/// <p class="body">This method adds in the check state of the element to the button state.</p>
		/// </remarks>
		public override UIElementButtonState ButtonState
		{
			get
			{
				UIElementButtonState buttonState = base.ButtonState;

				// Adds the check state to the base state, so Checked draws as held down and
				// Indeterminate as indeterminate.
				if( this.CheckState == CheckState.Checked )
					buttonState |= UIElementButtonState.StateButtonDown;
				else if ( this.CheckState == CheckState.Indeterminate )
					buttonState |= UIElementButtonState.Indeterminate;

				return buttonState;
			}
		}
		#endregion ButtonState
		
		#region Constructors
		/// <summary>
		/// Creates a new instance of the <see cref="CheckBoxUIElement"/>.
		/// </summary>
		/// <param name="parent">The parent</param>
		/// <exception cref="ArgumentNullException">parent is a nulll reference.</exception>
		public CheckBoxUIElement( UIElement parent ) 
			: this( parent, GlyphType.CheckBox )
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="CheckBoxUIElement"/>.
		/// </summary>
		/// <param name="parent">The parent</param>
        /// <param name="glyphType">The glyph type which specifies whether the glyph is a check box or radio button</param>
		/// <exception cref="ArgumentNullException">parent is a nulll reference.</exception>
		public CheckBoxUIElement( UIElement parent, GlyphType glyphType ) 
			: base( parent )
		{
			// A new element starts unchecked and two-state until InitializeState or the setters
			// change this.
			this.checkState = CheckState.Unchecked;

			// Create a check-indicator child element
			//
			this.checkIndicator = new CheckIndicatorUIElement( this, this );

			// Synchronize the "three-state" properties of our checker
			// element and this check box (we'll leave both properties
			// in place to make the forwarding more obvious)
			//
			this.checkIndicator.ThreeState = false;
			// The indicator's flag and this flag are kept equal by this constructor,
			// InitializeState and the ThreeState setter.
			this.threeState = false;

			// Fixed at construction. There is no setter, and the indicator caches this value.
			this.glyphType = glyphType;
		}
		#endregion Constructors

		#region InitializeState
		/// <summary>
		/// Senior elements must call this to init us
		/// </summary>
        /// <param name="threeState">Boolean indicating whether the glyph can support three states or just two</param>
        /// <param name="checkState">The CheckState value.</param>
		public void InitializeState( bool threeState, CheckState checkState )
		{
			// Initialize the CheckIndicatorUIElement as well so that
			// check boxes paint properly without being clicked.
			//
			if ( null != checkIndicator )
				checkIndicator.ThreeState = threeState;

			// Assigns the fields directly, without invalidating or raising a click, so it is safe
			// to call before the first paint.
			this.threeState = threeState;
			this.checkState = checkState;
		}
		#endregion InitializeState

		#region CheckState (IButtonDrawStateSource Member)
		/// <summary>
		/// Property: Returns the <see cref="CheckState"/> of the check box
		/// </summary>
		/// <seealso cref="CheckState" />
		CheckState IButtonDrawStateSource.CheckState
		{
			get { return this.CheckState; }
		}
		#endregion CheckState
        
		#region ElementButtonState (IButtonDrawStateSource Member)
		/// <summary>
		/// Property: The UIElementButtonState of the button, which describes the display state of the element
		/// </summary>
		/// <seealso cref="UIElementButtonState " />
		UIElementButtonState IButtonDrawStateSource.ElementButtonState
		{
			get { return this.ButtonState; }
		}
		#endregion ElementButtonState
        
		#region ButtonDrawState (IButtonDrawStateSource Member)
		/// <summary>
		/// Gets the current <see cref="System.Windows.Forms.ButtonState"/>.
		/// </summary>
		System.Windows.Forms.ButtonState IButtonDrawStateSource.ButtonDrawState
		{
			get
			{
				// All states are mutually exclusive
				//
				System.Windows.Forms.ButtonState state = System.Windows.Forms.ButtonState.Normal;

				// Drawn as pushed only when the mouse is both down and over the element.
				if ((this.ButtonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
					state |= System.Windows.Forms.ButtonState.Pushed;
				else
					state |= System.Windows.Forms.ButtonState.Normal;

				// Indeterminate also sets Checked, so classic drawing marks it; the mixed glyph is
				// chosen from CheckState separately.
				if (CheckState.Checked == this.checkState || CheckState.Indeterminate == this.checkState)
					state |= System.Windows.Forms.ButtonState.Checked;

				if (!this.Enabled)
					state |= System.Windows.Forms.ButtonState.Inactive;

				// Added support for flat mode.
				//
				ControlUIElementBase controlElement = this.ControlElement;
				// The flat flag is added only when a control element exists and its control is in
				// flat mode.
				if ( null != controlElement && controlElement.UltraControl.IsFlatMode  )
					state |= System.Windows.Forms.ButtonState.Flat;

				return state;
			}
		}
		#endregion ButtonDrawState
        
		#region PositionChildElements
		/// <summary>
		/// Subclasses should override this method to set the 
		/// Rect property of child elements and to add them to
		/// the ChildElements collection of this element.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The whole collection is dropped instead of cleared, so ChildElements is built anew.
			// The indicator is always added first, then the caption.
			childElementsCollection = null;

			// Position the check-indicator child element
			//
			if ( null == this.checkIndicator )
				return;

			this.ChildElements.Add( this.checkIndicator );
			this.checkIndicator.Rect = this.CheckRect;

			// Postion the text child element, if any
			//
			if ( null == this.textElement )
				return;

			this.ChildElements.Add( this.textElement );
	        // Only the left mouse button on the caption gives focus.
	        textElement.FocusableMouseButtons = MouseButtons.Left;
			this.textElement.Rect = this.TextRect;
		}
		#endregion PositionChildElements
        
		#region CheckSize
		/// <summary>
		/// Returns the size of the check-indicator glyph.
		/// </summary>
		public virtual Size CheckSize
		{
			get
			{
                // Uses the glyph type passed to the constructor, so radio and check glyphs can
                // differ in size.
                return UIElementDrawParams.GetGlyphSize( this.glyphType, this );
			}
		}
		#endregion CheckSize

		#region CheckRect
		/// <summary>
		/// Returns the rect of the check-indicator - note that the size of the rect 
		/// returned may not be the standard size for a check-indicator as it is determined
		/// by the theme (if one is defined). 
		/// Please see <see cref="CheckSize"/> for the standard check size.
		/// </summary>
		public virtual Rectangle CheckRect
		{
			get
			{
				Rectangle boundingRect	= this.Rect;
				Size			     size	= this.CheckSize;

				// The glyph keeps its natural size and starts at the top-left of the element. The
				// two switches below only move it.
				Rectangle checkRect     = new Rectangle( boundingRect.Left, boundingRect.Top, size.Width, size.Height );

				int nDeltaX = 0, nDeltaY = 0;

				// Align the check rect in the bounding box...
				//
				switch ( this.checkAlignValue )
				{
					case ContentAlignment.TopCenter:
					case ContentAlignment.BottomCenter:
					case ContentAlignment.MiddleCenter:
						// Example: in a 100-pixel-wide element with a 13-pixel glyph, the glyph
						// moves right by (100 - 13) / 2 = 43. The division rounds down.
						nDeltaX = (boundingRect.Width - checkRect.Width) / 2;
						break;
					case ContentAlignment.TopRight:
					case ContentAlignment.MiddleRight:
					case ContentAlignment.BottomRight:
						nDeltaX = boundingRect.Width - checkRect.Width;
						break;
					default:
						break;
				}
				// Vertical placement is independent of the horizontal switch. Top alignments keep
				// a Y offset of 0.
				switch ( this.checkAlignValue )
				{
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.MiddleRight:
						nDeltaY = (boundingRect.Height - checkRect.Height) / 2;
						break;
					case ContentAlignment.BottomLeft:
					case ContentAlignment.BottomCenter:
					case ContentAlignment.BottomRight:
						nDeltaY = boundingRect.Height - checkRect.Height;
						break;
					default:
						break;
				}

				checkRect.Offset(nDeltaX, nDeltaY);
		
				return checkRect;
			}
		}
		#endregion CheckRect

		#region TextRect
		/// <summary>
		/// The <see cref="System.Drawing.Rectangle"/> of the text area of the button
		/// </summary>
		public override Rectangle TextRect
		{
			get
			{
				Rectangle		textRect = this.rectValue;
				Rectangle		checkRect = this.CheckRect;
				// Widens the glyph area by 2 pixels on each side, 4 in total, so the text keeps a
				// gap from the glyph.
				int             slop   = 2;

				// Inflate the check rect by slop pixels on all sides when calculating
				// where to put the text; this helps prevent text from hitting the check box
				//
				checkRect.Inflate( slop, slop );

				// Align the text rect...
				//
				switch ( this.checkAlignValue )
				{
					case ContentAlignment.TopLeft:
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.BottomLeft:
						// For a left-aligned glyph the text takes the space to its right. Example:
						// a 13-pixel glyph reserves 17 pixels.
						textRect.Width -= checkRect.Width;
						textRect.Offset( checkRect.Width, 0 );
						break;
					case ContentAlignment.TopCenter:
					case ContentAlignment.MiddleCenter:
						// For a top or middle-centered glyph the text goes below the widened
						// glyph; its height shrinks by the distance from the element top.
						textRect.Height -= checkRect.Bottom - this.Rect.Top;
						textRect.Offset( 0, checkRect.Bottom - this.Rect.Top );
						break;
					case ContentAlignment.BottomCenter:
						// For a bottom-centered glyph the text keeps its top and gives up the
						// glyph's height at the bottom.
						textRect.Height -= checkRect.Height;
						break;
					case ContentAlignment.TopRight:
					case ContentAlignment.MiddleRight:
					case ContentAlignment.BottomRight:
						// For a right-aligned glyph the text keeps its left edge and only loses
						// width.
						textRect.Width -= checkRect.Width;
						break;
				}

				return textRect;
			}
		}
		#endregion TextRect

		#region OnClick
		/// <summary>
		/// Protected override, OnClick
		/// </summary>
		protected internal override void OnClick()
		{
			// Only a left-button click on a clickable element (not read-only) changes the state.
			// Anything else falls through to the base click.
			if( this.leftButtonDown && this.CanClickButton )
			{
				// Toggle the check state...
				//
				if( CheckState.Unchecked == this.checkState )
					this.checkState = CheckState.Checked;
				else if( this.ThreeState && CheckState.Checked == this.checkState )
					this.checkState = CheckState.Indeterminate;
				else
					this.checkState = CheckState.Unchecked;

				// The field was set directly above, so the setter's invalidation and click are
				// skipped. OnCheckStateChange reports the change instead.
				this.OnCheckStateChange();
                EmbeddableUIElementBase embeddableEditor = this.GetAncestor(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
				// Inside an embeddable editor with an owner, the owner is also told of the click.
				if ( null != embeddableEditor &&
					null != embeddableEditor.Owner )
				{
					EmbeddableClickEventArgs args = new EmbeddableClickEventArgs( embeddableEditor, false );
					embeddableEditor.Owner.OnEditorClick( embeddableEditor, args );
				}
			}
			else
				base.OnClick();
		}
		#endregion OnClick

		#region InvalidateBtnStateArea()
		/// <summary>
		/// Causes invalidation of the non-button border part of the element
		/// </summary>
		protected override void InvalidateBtnStateArea()
		{
			// Only the glyph needs repainting when the state changes, not the caption.
			this.checkIndicator.Invalidate();
		}
		#endregion InvalidateBtnStateArea

		#region CheckState
		/// <summary>
		/// Property: Returns the <see cref="CheckState"/> of the check box
		/// </summary>
		public override CheckState CheckState
		{
			get
			{
				return this.checkState;
			}
			set
			{
				if( this.checkState != value )
				{
					this.checkState = value;
					// During a paint, the new state is stored without invalidating or raising a
					// click.
					if (!this.Parent.IsDrawing)
					{
						this.InvalidateBtnStateArea();

						// Raises the base click, so setting the state from code also gives click
						// handling. The toggle logic is bypassed.
						base.OnClick( );
					}
				}
			}
		}
		#endregion CheckState

		#region CheckAlign
		/// <summary>
		/// Determines the alignment of the check indicator within the check box
		/// </summary>
		public ContentAlignment CheckAlign
		{
			get
			{
				return this.checkAlignValue;
			}
			set
			{
				// Only named ContentAlignment members are accepted. An invalid value throws even
				// if it equals the current one.
				if ( !Enum.IsDefined( typeof( ContentAlignment ), value ) )
					throw new ArgumentException( );

				if ( value != this.checkAlignValue )
				{
					this.checkAlignValue = value;
					
					if ( !this.Parent.IsDrawing )
						this.Invalidate( );
				}
			}
		}
		#endregion CheckAlign
        
		#region ThreeState
		/// <summary>
		/// Determines whether the control supports three states instead of two.
		/// </summary>
		public override bool ThreeState
		{
			get
			{
				return this.threeState;
			}
			set
			{
				if ( this.threeState != value )
				{
					this.threeState = value;
					this.checkIndicator.ThreeState = value;

					// A repaint is needed only when the shown state is Indeterminate.
					if ( !this.Parent.IsDrawing && CheckState.Indeterminate == this.CheckState )
						this.InvalidateBtnStateArea( );
				}
			}
		}
		#endregion ThreeState

		#region ButtonStyle

		/// <summary>
		/// The border style of the button. This property forces
		/// the button to be borderless
		/// </summary>
		/// <b>Note</b> This property overrides and sets the style to system defined borderless style.
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				return UIElementButtonStyle.Borderless;
			}
		}
		#endregion ButtonStyle

         #region InitAppearance

		/// <summary>
		/// Initializes an appearance object for this button.
		/// </summary>
		/// <param name="appearance">The <see cref="AppearanceData"/> that holds the cumulative 
		/// appearance attributes for this element.</param>
		/// <param name="requestedProps">The AppearancePropFlags enum whose flags are set to 
		/// indicate the requested appearance properties</param>
		protected override void InitAppearance(ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps)
		{
            // Merges only this element's own Appearance. It does not call the base, so the
            // centered text defaults and the parent's appearance are not applied here.
            if ( this.Appearance != null )
                this.Appearance.MergeData( ref appearance, ref requestedProps );

		}
		#endregion InitAppearance

		#region IsButtonStyleMouseActive
		/// <summary>
		/// Determines whether mouse actions are able to make the button appear to be pressed.
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{
			get
			{
				return true;
			}
		}
		#endregion IsButtonStyleMouseActive

		#region DrawsBackColor
		/// <summary>
		/// Determines whether this check box UIElement draws the backcolor.
		/// </summary>
		public bool DrawsBackColor
		{
			get
			{
				return this.drawBackColor;
			}
			set
			{
				this.drawBackColor = value;
			}
		}
		#endregion DrawsBackColor

		#region DrawBackColor
		/// <summary>
		/// Overridden. Draws the backcolor of this element using the base class implementation
		/// when <see cref="DrawsBackColor"/> is true.
		/// </summary>
		/// <param name="drawParams">Parameters used for drawing the element</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams ) 
		{
			// If the element needs to draw the backcolor then do the base class's job
			//
			if ( this.drawBackColor )
				base.DrawBackColor( ref drawParams );
		}
		#endregion DrawBackColor
		
		#region TextArea
		
		/// <summary>
		/// Property: The area in the control that contains the text associated with the button.
		/// </summary>
		public Rectangle TextArea
		{
			get
			{ 
				if ( null == this.textElement )
					return Rectangle.Empty;

				return this.textElement.TextArea; 
			}
		}
		#endregion TextArea

 		#region ReadOnly
		/// <summary>
		/// Determines whether the user can click the check box to change the check state.
		/// </summary>
		public bool ReadOnly
		{
			get 
			{
				return this.readOnly;
			}
			set
			{
				this.readOnly = value;
			}
		}
		#endregion ReadOnly

		#region CanClickButton
		/// <summary>
		/// Determines if this button can receive click events.
		/// </summary>
		/// <remarks>
		/// <p class="note">Returns false when the element is read-only; otherwise defers to the base implementation.</p>
		/// </remarks>
		protected internal override bool CanClickButton
		{
			get
			{
				if ( this.readOnly )
					return false;

				return base.CanClickButton;
			}
		}
		#endregion CanClickButton

		#region GlyphType
		internal GlyphType GlyphType
		{
			get
			{
				return this.glyphType;
			}
		}
		#endregion GlyphType
	}
	#endregion CheckBoxUIElement Class

	#region CheckBoxWithImageUIElement Class

    /// <summary>
    /// A check box or radio button that can also show a picture, placed either around the caption
    /// or inside the text area.
    /// </summary>
    public class CheckBoxWithImageUIElement : CheckBoxUIElement
    {
        #region Member Variables

        private ImageUIElement imageElement;
        private bool positionImageInsideTextRect = false;
        private ContentAlignment imageAlign = ContentAlignment.MiddleLeft;

        #endregion // Member Variables

        #region Constructor

        public CheckBoxWithImageUIElement(UIElement parent, GlyphType glyphType)
            : base(parent, glyphType)
        { }

        public CheckBoxWithImageUIElement(UIElement parent)
            : this(parent, GlyphType.CheckBox)
        { }

        public CheckBoxWithImageUIElement(UIElement parent, bool positionImageInsideTextRect)
            : base(parent, GlyphType.CheckBox)
        {
            this.PositionImageInsideTextRect = positionImageInsideTextRect;
        }
        #endregion // Constructor	
    
        #region OnDispose Method
        protected override void OnDispose()
        {
            if (this.imageElement != null)
            {
                this.imageElement.Dispose();
                this.imageElement = null;
            }

            base.OnDispose();
        }
        #endregion // OnDispose Method

        #region PositionChildElements Method
        protected override void PositionChildElements()
        {
            // Cleared here and rebuilt by the base method, then the image is put at the front of
            // the list.
            this.ChildElements.Clear();

            base.PositionChildElements();

            if (this.HasImage)
            {
                // Aligned against the caption rect that the base layout just set, or against the
                // inside of the borders when there is no text.
                Rectangle rectImage = this.GetImageRectAligned();

                // Unless the image sits inside the text rect, the caption is moved or shrunk to
                // make room for the image.
                if (!this.PositionImageInsideTextRect && this.HasTextElement)
                {
                    Rectangle rectText = this.textElement.Rect;
                    Rectangle imageRect = this.ImageElement.Rect;

                    // Uses the image rect read before this layout run, not the newly aligned one.
                    if (this.ImageAlign == ContentAlignment.BottomCenter ||
                        this.ImageAlign == ContentAlignment.BottomRight ||
                        this.ImageAlign == ContentAlignment.BottomLeft)
                    {
                        rectText.Height -= imageRect.Height;
                    }
                    else if (this.ImageAlign == ContentAlignment.TopCenter ||
                            this.ImageAlign == ContentAlignment.TopRight ||
                            this.ImageAlign == ContentAlignment.TopLeft)
                    {
                        rectText.Height -= imageRect.Height;
                        rectText.Y += imageRect.Height;
                    }
                    else if (this.ImageAlign == ContentAlignment.MiddleLeft ||
                        this.ImageAlign == ContentAlignment.MiddleRight)
                    {
                        rectText.Width -= imageRect.Width;
                        rectText.X += imageRect.Width;
                    }

                    // For any alignment that is not on the left, the caption is also shifted left
                    // by the image width.
                    if (this.ImageAlign != ContentAlignment.TopLeft &&
                        this.ImageAlign != ContentAlignment.MiddleLeft &&
                        this.ImageAlign != ContentAlignment.BottomLeft)
                    {
                        rectText.Offset(-imageRect.Width, 0);
                    }

                    this.textElement.Rect = rectText;
                }

                // Get rect inside border and check mark glyph
                Rectangle rectInsideBorders = this.RectInsideBorders;

                // First move it to stick to the top-left
                // and then make sure it adheres to the borders 
                //
                if (rectImage.X < rectInsideBorders.X)
                    rectImage.X = rectInsideBorders.X;
                // Clamps the image to the inside of the borders. Width or height can drop to zero
                // or below when it does not fit.
                if (rectImage.Y < rectInsideBorders.Y)
                    rectImage.Y = rectInsideBorders.Y;

                // Fit in image rect inside the borders.
                if (rectImage.Right > rectInsideBorders.Right)
                    rectImage.Width -= (rectImage.Right - rectInsideBorders.Right);

                if (rectImage.Bottom > rectInsideBorders.Bottom)
                    rectImage.Height -= (rectImage.Bottom - rectInsideBorders.Bottom);

                this.ImageElement.Rect = rectImage;

                // It's important to insert it before everything else since we calc'ed image rect based on it.
                this.ChildElements.Insert(0, this.ImageElement);
            }
        }
        #endregion // PositionChildElements Method

        #region ImageElement Property
        public ImageUIElement ImageElement
        {
            get
            {
                // Created on first use, so even reading HasImage creates an empty image element.
                if (this.imageElement == null)
                {
                    this.imageElement = new ImageUIElement(this, null);
                }

                return this.imageElement;
            }
        } 
        #endregion // ImageElement Property

        #region HasImage Property
        private bool HasImage
        {
            get 
            {
                // A non-null image is what counts. An image element with no image gives false.
                return this.ImageElement.Image != null;
            }
        } 
        #endregion // HasImage Property

        #region HasTextElement Property
        private bool HasTextElement
        {
            get 
            { 
                return this.textElement != null;
            }
        } 
        #endregion // HasTextElement Property

        #region HasText Property
        private bool HasText
        {
            get 
            {
                // Both null text and an empty string count as no text, so the image is then
                // aligned to the inside of the borders.
                if (this.textElement != null &&
                    this.textElement.Text != null )
                    return this.textElement.Text.Length > 0;
                return false;
            }
        }
        #endregion // HasText Property

        #region PositionImageInsideTextRect Property
        public bool PositionImageInsideTextRect
        {
            get { return this.positionImageInsideTextRect; }
            set { this.positionImageInsideTextRect = value; }
        }
        #endregion // PositionImageInsideTextRect Property

        #region Image Property
        public Image Image
        {
            set
            {
                this.ImageElement.Image = value;

                if (this.HasImage)
                {
                    // The rect starts at the origin with the image's natural size. Layout moves it
                    // later, keeping that size.
                    this.ImageElement.Rect = new Rectangle(new Point(0, 0), this.ImageElement.Image.Size);
                }
                else
                    this.ImageElement.Rect = new Rectangle();

                // Asks for a repaint only when the element is not painting.
                this.DirtyChildElements(!this.IsDrawing);
            }
            get
            {
                return this.ImageElement.Image;
            }
        } 
        #endregion // Image Property

        #region ImageAlign Property
        public ContentAlignment ImageAlign
        {
            get 
            {
                return this.imageAlign;
            }
            set 
            {
                if (value != this.imageAlign)
                {
                    this.imageAlign = value;
                    // Only rebuilds when the value actually changes.
                    this.DirtyChildElements();
                }
            }
        }
        #endregion // ImageAlign Property

        #region GetImageRectAligned Method
        private Rectangle GetImageRectAligned()
        {
            Rectangle rectImage = this.ImageElement.Rect;
            // Halves round down. Example: a 15-pixel-wide image centered on a caption whose middle
            // is at x = 50 starts at 50 - 7 = 43.
            int halfImageWidth = rectImage.Width / 2;
            int halfImageHeight = rectImage.Height / 2;

            // Align image inside text rect.
            Rectangle alignedRect = rectImage;
            Rectangle rectText = this.HasText ? this.textElement.Rect : this.RectInsideBorders;
            // Despite the name, this is the absolute midpoint X of the rect, not half its width.
            int halfTextWidth = rectText.Left + rectText.Width / 2;
            int halfTextHeight = rectText.Top + rectText.Height / 2;

            switch (this.ImageAlign)
            {
                case ContentAlignment.TopLeft:
                    {
                        alignedRect.X = rectText.X;
                        alignedRect.Y = rectText.Top;
                        break;
                    }
                case ContentAlignment.TopCenter:
                    {
                        alignedRect.X = halfTextWidth - halfImageWidth;
                        alignedRect.Y = rectText.Top;
                        break;
                    }
                case ContentAlignment.TopRight:
                    {
                        alignedRect.X = rectText.Right - rectImage.Width;
                        alignedRect.Y = rectText.Top;
                        break;
                    }
                case ContentAlignment.MiddleLeft:
                    {
                        alignedRect.X = rectText.X;
                        alignedRect.Y = halfTextHeight - halfImageHeight;
                        break;
                    }
                case ContentAlignment.MiddleCenter:
                    {
                        alignedRect.X = halfTextWidth - halfImageWidth;
                        alignedRect.Y = halfTextHeight - halfImageHeight;
                        break;
                    }
                case ContentAlignment.MiddleRight:
                    {
                        alignedRect.X = rectText.Right - rectImage.Width;
                        alignedRect.Y = halfTextHeight - halfImageHeight;
                        break;
                    }
                case ContentAlignment.BottomLeft:
                    {
                        alignedRect.X = rectText.X;
                        alignedRect.Y = rectText.Bottom - rectImage.Height;
                        break;
                    }
                case ContentAlignment.BottomCenter:
                    {
                        alignedRect.X = halfTextWidth - halfImageWidth;
                        alignedRect.Y = rectText.Bottom - rectImage.Height;
                        break;
                    }
                case ContentAlignment.BottomRight:
                    {
                        alignedRect.X = rectText.Right - rectImage.Width;
                        alignedRect.Y = rectText.Bottom - rectImage.Height;
                        break;
                    }
                // An undefined alignment leaves the image where its rect already is.
                default:
                    break;
            }

            return alignedRect; 
        }
        #endregion // GetImageRectAligned Method

        #region GetPrefferedSize Method

        public Size GetPrefferedSize(Font sizeFont)
        {
            return this.GetPrefferedSize(sizeFont, false);
        }

        public Size GetPrefferedSize(Font sizeFont, bool includeImageHeight)
        {
            // Text is measured with a cached Graphics: the editor owner's when embedded, otherwise
            // the control's. The same source must release it.
            Graphics g = null;
            StringFormat stringFormat = null;
            SizeF stringSize = Size.Empty;
            EmbeddableUIElementBase embeddableUIElement = (EmbeddableUIElementBase)this.GetAncestor(typeof(EmbeddableUIElementBase));

            try
            {
                if (embeddableUIElement != null)
                    g = embeddableUIElement.Owner.GetCachedGraphics(embeddableUIElement.OwnerContext);
                else
                    g = DrawUtility.GetCachedGraphics(this.Control);

                // If no Graphics is available, the result is an empty size.
                if (g == null)
                    return Size.Empty;

                // Measured as a single line. Vertical text is measured in vertical direction.
                stringFormat = new StringFormat(StringFormatFlags.NoWrap);

                if (this.Vertical)
                    stringFormat.FormatFlags |= StringFormatFlags.DirectionVertical;

                stringSize = DrawUtility.MeasureString(g, this.Text, sizeFont,
                    Size.Empty, stringFormat, DrawUtility.GetGdiDrawStringFlags(embeddableUIElement));
            }
            finally
            {
                if (g != null)
                {
                    if (embeddableUIElement != null)
                        embeddableUIElement.Owner.ReleaseCachedGraphics(g);
                    else
                        DrawUtility.ReleaseCachedGraphics(g);
                }

                if (stringFormat != null)
                    stringFormat.Dispose();
            }

            Size rectDimension = new Size(0, 0);

            Size checkMarkSize = this.CheckSize;

            // Image and glyph heights count only when includeImageHeight is set. Otherwise the
            // height is the text height alone.
            if (this.HasImage && includeImageHeight)
            {
                if (this.Image.Size.Height > stringSize.Height)
                    rectDimension.Height = this.Image.Size.Height;
                else
                    rectDimension.Height = (int)stringSize.Height;

                if (checkMarkSize.Height > rectDimension.Height)
                    rectDimension.Height = checkMarkSize.Height;
            }
            else
                rectDimension.Height = (int)stringSize.Height;

            // Width is the text width plus the glyph width plus 4, which equals the 2-pixel gap on
            // each side used in TextRect. Example: 60.7 + 13 + 4 gives 77.
            rectDimension.Width = (int)(stringSize.Width + (checkMarkSize.Width + 4));

            if (this.HasImage)
            {
                // The image width is always added when there is an image, even when its height is
                // left out.
                rectDimension.Width += this.Image.Width;

                if (includeImageHeight)
                {
                    if (this.Image.Height > rectDimension.Height)
                        rectDimension.Height = this.Image.Height;
                }
            }

            return rectDimension;
        }
        #endregion // GetPrefferedSize Method
    }

    #endregion // CheckBoxWithImageUIElement Class
}
