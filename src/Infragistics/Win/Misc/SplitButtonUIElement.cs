namespace Infragistics.Win.Misc
{
    using System;
	using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win;
    using System.Runtime.InteropServices;
    using Infragistics.Win.AppStyling;

    #region SplitButtonUIElement class

    /// <summary>
    /// The primary button of a split button control
    /// </summary>
    public class SplitButtonUIElement : ButtonUIElementBase
    {
		/// <summary>
		/// Created once and reused; its properties are reset on every PositionChildElements pass.
		/// </summary>
		private ImageAndTextUIElementEx imageAndTextElement = null;    // caches the imageandtext element
		/// <summary>
		/// Created on the first AccessibilityInstance request and cached.
		/// </summary>
		private System.Windows.Forms.AccessibleObject accessibleObject = null;
        #region Constructor
        /// <summary>
        /// Creates a new instance of the SplitButtonUIElement class
        /// </summary>
        /// <param name="parent">The element that owns this instance</param>
        public SplitButtonUIElement(DropDownButtonControlUIElement parent)
            : base(parent)
        {
        }
		#endregion //Constructor

		#region ButtonStyle

		/// <summary>
		/// Returns the button style to use for this button element
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				return this.SplitButton.ButtonStyleResolved;
			}
		}
		#endregion //ButtonStyle

		#region SplitButton
		private UltraDropDownButton SplitButton
		{
			get
			{
				return this.Control as UltraDropDownButton;
			}
		}
		#endregion //SplitButton

		#region ButtonDisplayState
		private UIElementButtonState ButtonDisplayState
		{
			get
			{
                // Without the expected parent the raw state is used, because the combined rules
                // live in the parent.
                DropDownButtonControlUIElement parentElem = this.ControlElement as DropDownButtonControlUIElement;
                if (parentElem == null)
                    return this.ButtonState;

                return parentElem.GetPrimaryButtonState(this.ButtonState);
			}
		}
		#endregion //ButtonDisplayState			

		#region ImageAndTextElement
		/// <summary>
		/// Returns or sets the element that displays the button's text and image (read-only)
		/// </summary>
		public ImageAndTextUIElementEx ImageAndTextElement
		{
			get
			{
				if ( this.imageAndTextElement == null )
					this.imageAndTextElement = new ImageAndTextUIElementEx(this);

				return this.imageAndTextElement;
			}
		}
		#endregion ImageAndTextElement


		#region DrawsFocusRect
		/// <summary>
		/// Returns whether this button element will draw a focus relative to the button state.
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get
			{
				UltraDropDownButton button = this.SplitButton;

				// Focus is drawn only while the control is focused and ShowFocusRect is set.
				if ( button != null )
					return button.Focused && button.ShowFocusRect;
				else
					return base.DrawsFocusRect; // base will account for all flat button states but hottracking which is business specific
			}
		}

		#endregion //DrawsFocusRect	
          
		#region DefaultBackColor
		/// <summary>
		/// Returns the color to use when there is not a back color specified for 
		/// the button.
		/// </summary>
		protected override Color DefaultBackColor
		{
			get
			{
				return this.SplitButton.BackColor;
			}
		}
		#endregion //DefaultBackColor
				
		#region DefaultForeColor
		/// <summary>
		/// Returns the color to use when there is not a foreground color specified for 
		/// the button.
		/// </summary>
		protected override Color DefaultForeColor
		{
			get
			{
				return this.SplitButton.ForeColor;
			}
		}
		#endregion //DefaultForeColor
        
		#region UIRole

		/// <summary>
		/// Returns the element's role
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				return StyleUtils.GetRole(this.SplitButton, StyleUtils.Role.UltraDropDownButtonMainButton);
			}
		}

		#endregion //UIRole	
    
		#region DrawBorders

		/// <summary>
		/// Draws the button borders
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawButtonBorders(this.ButtonStyle, this.ButtonDisplayState, 
				this.BorderSides, this.Rect, drawParams.InvalidRect, this.IsDefaultButton);
		}
		#endregion //DrawBorders	
    
		#region DrawTheme
		/// <summary>
		/// Draws the background using the windows theme. This is invoked just before DrawBorders is called and will provide the derived classes with an opportunity to do several things... Paint the background using the current windows theme as in the ButtonUIElementBase and StatusLampUIElement classes, perform a custom painting and return true to indicate that the back color was already drawn, or indicate if custom painting is to be performed just by returning false.
		/// </summary>
		/// <param name="drawParams">An initialized <see cref="UIElementDrawParams"/> structure that should be passed to methods called in the process of drawing the element.</param>
		/// <returns>True if the background is drawn already, and false if back color still needs to be drawn..</returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			// With a separate arrow only the main half is themed here and the arrow draws its own
			// part; a single button themes the whole shape and draws the arrow at once.
			if (this.SplitButton.HasSplitDropDownButton)
			{
				return XPThemes.ToolBar.DrawToolbarButton(true, false, this.ButtonDisplayState, ref drawParams, this.Rect, drawParams.InvalidRect);
			}
			else
			{
				if (XPThemes.ToolBar.DrawToolbarButton(false, true, this.ButtonDisplayState, ref drawParams, this.Rect, drawParams.InvalidRect))
				{
					// The arrow is drawn here because the themed call has already painted the
					// whole button and true is returned.
					this.DrawForeground(ref drawParams);

					return true;
				}
			}

			// False means the theme drew nothing and the normal back color and border painting
			// runs.
			return false;
		}
		#endregion //DrawTheme	

		#region OnButtonStateChange

		/// <summary>
		/// Invoked whenever the button changes state. This method provides subclassed buttons a mechanism for acting when the state of the button changes. This method should be called whenever a developer changes the state of the button. Overridden versions of this method should call the base implementation at the end of the overridden code.
		/// </summary>
		protected override void OnButtonStateChange()
		{
			// Base runs first so the parent sees the new state when it dirties its children.
			base.OnButtonStateChange();

			// notify the parent of the button state change
			DropDownButtonControlUIElement parentCtrlElem = this.ControlElement as DropDownButtonControlUIElement;
			if (parentCtrlElem != null)
				parentCtrlElem.NotifyButtonStateChanged(this);
		}

		#endregion OnButtonStateChange

		#region OnControlFocus

		/// <summary>
		/// Invoked when the owning control receives the focus.
		/// </summary>
		/// <param name="controlElement">The contorl element for the control.</param>
		protected override void OnControlFocus(ref ControlUIElementBase controlElement)
		{
			// do not adjust the state of the element
		}

		#endregion OnControlFocus	

		#region OnMouseDown
		/// <summary>
		/// Invoked when the mouse button is pressed over this element and the mouse was in the
		/// adjustable area of the element.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="adjustableArea"></param>
		/// <param name="captureMouseForElement">Reference to the element which should have the mouse captured.  Should be
		/// set to null if the mouse has already been captured.</param>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// Base handling always runs; the rest applies only when this element is the whole
			// button.
			bool baseRetVal = base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			// We only want to support clicking the primary button if the 
			// split button doesn't have a dropdown button child element
			if (!this.SplitButton.HasSplitDropDownButton)
			{
				if (captureMouseForElement == this)
					captureMouseForElement = null;

				// Only handle OnClick if this a single button which is why we check the HasSplitDropDownButton
				if (this.CanClickButton && e.Button == MouseButtons.Left)
				{
					// As a single button the list opens on mouse down; with a separate arrow,
					// Click is raised from OnMouseUp instead.
					this.SplitButton.DropDown();
					this.ResetButtonState();
				}
			}

			return baseRetVal;
		}
		#endregion //OnMouseDown

		#region InitAppearance

		/// <summary>
		/// Allows the element to initialize the passed in appearance with the
		/// properties it wants initialized.
		/// </summary>
		/// <param name="appearance">Uninitialized appearance that should be filled in.</param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Same temporary swap as the arrow part; the finally block always restores the real
			// state.
			UIElementButtonState prevValue = this.buttonStateValue;

			try
			{
				// Temporarily set the buttonStateValue to the 
				// ButtonDisplayState value so that base.InitAppearance for the 
				// ButtonUIElementBase will initialize the appearance based upon on that value
				this.buttonStateValue = this.ButtonDisplayState;

				// Utilize consolidated ResolveAppearanceHelper
				//
				this.SplitButton.ResolveAppearanceHelper(this.ButtonState, ref appearance, ref requestedProps, this.UIRole);

				// Always pass on this call to the base for properties not set
				base.InitAppearance(ref appearance, ref requestedProps);
			}
			finally
			{
				// Reset the buttonStateValue after the InitAppearance occurs
				this.buttonStateValue = prevValue;
			}
		}
		#endregion //InitAppearance

        #region PositionChildElements

        /// <summary>
        /// Positions child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            // clear children
            this.ChildElements.Clear();

            UltraDropDownButton splitButton = this.SplitButton;

			// Leaves no children if the control is not an UltraDropDownButton; every later step
			// needs it.
			if (splitButton == null)
				return;

			ImageAndTextUIElementEx textAndImage = this.ImageAndTextElement;

			textAndImage.Text = splitButton.Text;
			textAndImage.DrawsImageBackground = false;
			textAndImage.DrawsBackColor = false;
			textAndImage.HotkeyPrefix = splitButton.HotkeyStyle;
			textAndImage.UseTextPlacement = false;
			textAndImage.WrapText = splitButton.WrapText;
			textAndImage.MultiLine = true;

			// Settings will differ based upon designer
			textAndImage.ReserveShadowSpace = splitButton.ReserveImageShadowSpace;
            UIElementButtonState btnState = this.ButtonDisplayState;
			// Pressed is given as MouseDownAndOver; this holds only for plain hover, so the image
			// shadow shows on hover but not while pressed.
			bool isMouseButtonDown = (btnState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseOver;
			textAndImage.ShadowImage = textAndImage.ReserveShadowSpace && isMouseButtonDown;
			textAndImage.Padding = splitButton.Padding;

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedprops = AppearancePropFlags.AllRender;
			// Resolved against the display state, so alignment and image follow the combined
			// pressed and hover look.
			this.InitAppearance(ref appData, ref requestedprops);

			textAndImage.ImageElement.ColorMaps = splitButton.GetImageColorMapTable(appData.Image);
			textAndImage.ImageHAlign = appData.ImageHAlign;
			textAndImage.ImageVAlign = appData.ImageVAlign;
			textAndImage.TextHAlign = appData.TextHAlign;
			textAndImage.TextVAlign = appData.TextVAlign;
			textAndImage.Image = appData.GetImage(splitButton.ImageList);
			textAndImage.ScaledImageSize = splitButton.GetImageSize(ref appData);
			textAndImage.ScaleImage = Infragistics.Win.ScaleImage.Always;

			// Example: a 100x30 inside area with focus rect shown becomes 96x26, then 83 wide when
			// no separate arrow.
			Rectangle tempRect = this.RectInsideButtonBorders;

			// leave room for focus rectangle
			// Account for button having ShowButtonFocusRect to true
			if (splitButton.AcceptsFocus && splitButton.ShowFocusRect)
				tempRect.Inflate(-2, -2);

			// Adjust the text area to leave room for the arrow drawn on the primary button,
			// but only if the button has no dropdown button element
			if (!splitButton.HasSplitDropDownButton)
				tempRect.Width -= 13;

			textAndImage.Rect = tempRect;

			// add child
			this.ChildElements.Add(textAndImage);
		}

		#endregion // PositionChildElements

        #region DrawFocus

        /// <summary>
        /// Draws the focus state of the button
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
            // If the main button has an alpha region assigned
            // then Draw focus rectangle using that draw method so it can take
            // the alpha region into consideration
            if (this.ImageRegion != null && this.ImageRegion.Region != null)
            {
                // With an image region the base draws focus following the region shape instead of
                // a plain rectangle.
                base.DrawFocus(ref drawParams);
                return;
            }

            Rectangle focusRect = this.RectInsideButtonBorders;
            focusRect.Inflate(-1, -1);
            drawParams.DrawFocusRectangle(focusRect);
        }

        #endregion // DrawFocus

        #region OnMouseUp

        /// <summary>
        /// Invoked when the mouse button is released over this element.
        /// </summary>
        /// <param name="e"></param>
        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
            // Captured before the base call because the base resets the pressed state and may
            // alter Enabled-dependent handling.
            bool wasMouseDownAndOver = this.IsMouseDownAndOver;
            bool enabled = this.Enabled;
            bool baseRetVal = base.OnMouseUp(e);

            // the primary button raises the click when the control has a separate dropdown button
            if (enabled && wasMouseDownAndOver && this.SplitButton.HasSplitDropDownButton)
            {
                this.SplitButton.InvokeClick();
                return true;
            }

            // Refreshes the shadow and alignment that depend on the display state.
            this.DirtyChildElements();
            return enabled || baseRetVal;
        }

        #endregion // OnMouseUp

        #region Reset

        /// <summary>
        /// Resets the state of the button.
        /// </summary>
        public void Reset()
        {
            this.ResetButtonState();
        }

        #endregion // Reset

        #region DrawForeground

        /// <summary>
        /// Draws the foreground content.
        /// </summary>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            Rectangle arrowRect = this.RectInsideButtonBorders;

            UltraDropDownButton button = this.SplitButton;

            if (button == null)
                return;

            // return if we have dropdown button
            if (button.HasSplitDropDownButton)
                return;

            // Inset by 2 only when the control accepts focus, mirroring the text-area inset, so
            // the arrow keeps clear of the focus rectangle.
            if (button.AcceptsFocus)
                arrowRect.Inflate(-2, -2);

            // increase the region to accomodate the drop down part on the primary button
            arrowRect.X = arrowRect.Right - 13;
            arrowRect.Width = 13;

            // Get button image offset
            Size imageOffset = DrawCache.GetButtonImageOffset(this.ButtonDisplayState, this.ButtonStyle, ButtonType);

            // The arrow rectangle is mirrored for right-to-left layouts so the arrow moves to the
            // left edge.
            drawParams.MirrorRectIfNeeded(ref arrowRect, false);

            drawParams.DrawArrowIndicator(System.Windows.Forms.ScrollButton.Down, arrowRect, arrowRect.Size, imageOffset, false, false, false);
        }

        #endregion DrawForeground  	

		#region accessibility members
		/// <summary>
		/// Returns true if this element can accept focus.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property returns false by default. Elements which do not have a path between themselves
		/// and any ancestor element which returns true for this property will not be accessible via the user-interface.
		/// For example, if this property is false for the element returned by <see cref="ControlUIElementBase.MainUIElement"/> then
		/// no elements will be accessible since the user will not be able to tab to or click into the control. However... if 
		/// the element returns true for this property and an ancestor element returns false then the elements with this property
		/// set to true will still be accessible via the user-interface.</para>
		/// <para class="body">The default implementation of this property will return true for elements that are not added directly
		/// to the <see cref="UIElement.ChildElements"/> collection of elements whose <see cref="IsAccessibleElement"/> (or in the
		/// case of the <see cref="ControlUIElementBase"/> the <see cref="ControlUIElementBase.ExportsService"/>) method returns true since
		/// they may be siblings of items which the user would normally interact with.</para>
		/// </remarks>
		/// <seealso cref="AccessibilityInstance"/>
		public override bool IsAccessibleElement { get { return true; } }

		#region AccessibilityInstance
		/// <summary>
		/// Returns an instance of an object which can be used by accessibility aids to gain information about the element.
		/// </summary>
		/// <seealso cref="IsAccessibleElement"/>
		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				if (accessibleObject == null)
				{
					UltraDropDownButton splitButton = this.Control as UltraDropDownButton;

					if (splitButton != null)
						this.accessibleObject = splitButton.CreateAccessibilityInstance(this);
				}

				return this.accessibleObject;
			}
		}
		#endregion //AccessibilityInstance

		#region SplitButtonUIElementAccessibleObject

		/// <summary>
		/// Accessibile object for the <see cref="SplitButtonUIElement"/>
		/// </summary>
		public class SplitButtonUIElementAccessibleObject : UIElementAccessibleObject
		{
			private SplitButtonUIElement splitButtonUIElement;

			/// <summary>
			/// Initializes a new <see cref="SplitButtonUIElementAccessibleObject"/>
			/// </summary>
			/// <param name="splitButtonUIElement">The associated <see cref="SplitButtonUIElement"/></param>
			public SplitButtonUIElementAccessibleObject(SplitButtonUIElement splitButtonUIElement) :
				base(splitButtonUIElement, AccessibleRole.PushButton)
			{
				if (splitButtonUIElement == null)
					throw new ArgumentNullException("splitButtonUIElement");
				else
					this.splitButtonUIElement = splitButtonUIElement;
			}

			/// <summary>
			/// Gets or sets the name of an accessible object.
			/// </summary>
			public override string Name
			{
				get
				{
					string name = base.Name;
					// An explicitly set name wins; otherwise the control's Text is used, and null
					// when the control is not an UltraDropDownButton.
					if (name != null && name.Length > 0)
						return name;

					UltraDropDownButton control = this.splitButtonUIElement.Control as UltraDropDownButton;
					if (control != null)
						return control.Text;

					return null;
				}
				set
				{
					base.Name = value;
				}
			}

			/// <summary>
			/// Determines whether a UI Automation fragment object contains a specified point in client coordinates.
			/// </summary>
			/// <param name="navdir">A member of the System.Windows.Forms.AccessibleNavigation enumeration.</param>
			/// <returns>Object that enables spatial navigation of UI Automation fragment roots. The specified point is in client coordinates. In control implementations, this method should support the ability to return any descendents of the fragment, not only direct children of the fragment root.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				// resolve navigate next to navigate right first to capture the 
				// case when we will be in a row..
				//
				if (navdir == AccessibleNavigation.Next)
					navdir = AccessibleNavigation.Right;

				return base.Navigate(navdir);
			}

			/// <summary>
			/// Gets the state of this <see cref="SplitButtonUIElement"/>
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates states = AccessibleStates.None;

					UltraDropDownButton control = this.splitButtonUIElement.Control as UltraDropDownButton;
					if (control == null)
						return states;

					// Disabled takes precedence, so an invisible disabled control reports only
					// Unavailable.
					if (!control.Enabled)
						states |= AccessibleStates.Unavailable;
					else if (!control.Visible)
						states |= AccessibleStates.Invisible;

					Rectangle visibleRect = this.Bounds;
					if (visibleRect.IsEmpty)
						states |= AccessibleStates.Offscreen;

					return states;
				}
			}
		}
		#endregion //SplitButtonUIElementAccessibleObject 

		#endregion //accessibility members

    }
    #endregion // SplitButtonUIElement class
}
