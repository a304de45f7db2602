namespace Infragistics.Win.Misc
{
    using System;
	using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win;
    using System.Runtime.InteropServices;
    using Infragistics.Win.AppStyling;

	/// <summary>
	/// DropDownButtonControlUIElement
	/// </summary>
	public class DropDownButtonControlUIElement : ControlUIElementBase
	{
		/// <summary>
		/// Created lazily by SplitButtonElement and reused across layouts, so its button state
		/// survives each PositionChildElements pass.
		/// </summary>
		private SplitButtonUIElement splitButtonElement;
		/// <summary>
		/// Created lazily by DropDownElement; only added to ChildElements while the control has a
		/// separate drop-down part, but keeps its state when hidden.
		/// </summary>
		private SplitButtonDropDownUIElement dropDownElement;
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Infragistics.Win.Misc.DropDownButtonControlUIElement"/> class.
		/// </summary>
		/// <param name="splitButton">splitButton</param>
		public DropDownButtonControlUIElement(UltraDropDownButton splitButton) : base(splitButton, splitButton)
		{
		}

		/// <summary>
		/// Gets the border style of the control.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraDropDownButton splitButton = this.Control as UltraDropDownButton;

				// A solid outline only for the default button with ShowOutline set, and only when
				// OS themes are not drawing it; otherwise no border, so the children fill the
				// whole rectangle.
				if (splitButton != null && splitButton.IsDefault && splitButton.ShowOutline && (!XPThemes.IsThemeActive || !splitButton.UseOsThemesResolved))
					return UIElementBorderStyle.Solid;

				return UIElementBorderStyle.None;
			}
		}
		/// <summary>
		/// Specifies the main button of the split button. This is the component that gets the click event.
		/// </summary>
		private SplitButtonUIElement SplitButtonElement
		{
			get
			{
				if (this.splitButtonElement == null)
					this.splitButtonElement = new SplitButtonUIElement(this);

				return this.splitButtonElement;
			}
		}
		/// <summary>
		/// Specifies the drop down button of the split button. Clicking the element will invoke the DropDown event for the SplitButton
		/// </summary>
		private SplitButtonDropDownUIElement DropDownElement
		{
			get
			{
				if (this.dropDownElement == null)
					this.dropDownElement = new SplitButtonDropDownUIElement(this);

				return this.dropDownElement;
			}
		}
		/// <summary>
		/// Convenience property accessor to return the control.
		/// </summary>
		private UltraDropDownButton SplitButton
		{
			get
			{
				return this.Control as UltraDropDownButton;
			}
		}

		/// <summary>
		/// Returns the element's UIRole.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				return StyleUtils.GetMainRole(this.SplitButton);
			}
		}

		/// <summary>
		/// Positions child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Children are rebuilt on every layout pass; the drop-down part is added first only
			// when HasSplitDropDownButton is true, and the main button is always added last.
			this.ChildElements.Clear();

			// Get the inside the borders position
			Rectangle rectInsideBorders = this.RectInsideBorders;

			UltraDropDownButton splitButton = this.SplitButton;

			// When false, the main button takes the full inside rectangle and draws its own arrow
			// in its rightmost 13 pixels.
			bool hasDropDownButton = splitButton.HasSplitDropDownButton;

			if (hasDropDownButton)
			{
				// the height of the dropdown should be same to the height of the main button
				int dropDownElementWidth = 13;

				// Calculate size of drop down element
				// - we want the drop down element to occupy the inside the borders position
				// of the main button element on the right side.
				// - width is 13 pixels
				//
				Rectangle ddButtonRect = new Rectangle(rectInsideBorders.Right - dropDownElementWidth, rectInsideBorders.Top, dropDownElementWidth, rectInsideBorders.Height);

				// Update main button size
				rectInsideBorders.Width -= dropDownElementWidth;

				// Set size to drop down button element
				this.DropDownElement.Rect = ddButtonRect;

				// Set border sides
				switch (splitButton.ButtonStyleResolved)
				{
					// Any style not listed falls back to all four sides, the same as Borderless
					// and WindowsVista.
					default:
					case UIElementButtonStyle.Borderless:
					case UIElementButtonStyle.WindowsVista:
						this.DropDownElement.BorderSides = Border3DSide.All;
						break;
					// These styles omit the left side so the arrow part does not draw a second
					// border where it meets the main button; for example an 80-pixel inside
					// rectangle gives a 67-pixel main button at x 0 and a 13-pixel arrow at x 67.
					case UIElementButtonStyle.Flat:
					case UIElementButtonStyle.FlatBorderless:
					case UIElementButtonStyle.Office2007CommandButton:
					case UIElementButtonStyle.Office2010CommandButton:
					case UIElementButtonStyle.VisualStudio2008:
						this.DropDownElement.BorderSides = Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom | Border3DSide.Middle;
						break;
				}

				// Update the hottacking reset
				this.DropDownElement.HotTracking = splitButton.UseHotTrackingResolved;

				// Add the child element
				this.ChildElements.Add(this.DropDownElement);
			}

			// Update Split button main element's rectangle
			SplitButtonUIElement splitButtonElement = this.SplitButtonElement;

			// set its hottracking
			splitButtonElement.HotTracking = splitButton.UseHotTrackingResolved;

			// clear children structures
			splitButtonElement.DirtyChildElements(false);

			// Set rectangle to split button main button element
			splitButtonElement.Rect = rectInsideBorders;

			// Add child element to the collection
			this.ChildElements.Add(splitButtonElement);
		}

		/// <summary>
		/// Gets the button state of the dropdown section of the control by taking into account 
		/// the state of the drop down button and the state of the control
		/// </summary>
		/// <param name="baseState">The base state of the element calling this method</param>
		/// <returns>The button state of the dropdown section of the button</returns>
		internal UIElementButtonState GetDropDownButtonState(UIElementButtonState baseState)
		{
			// The base state comes from the drop-down element itself; flags are only added or
			// removed here, and the state is never stored.
			UIElementButtonState state = baseState;

			// In the designer the arrow always shows hover and never pressed, whatever the mouse
			// does.
			if (this.SplitButton.IsDesignMode)
			{
				state |= UIElementButtonState.MouseOver;
				state &= ~UIElementButtonState.MouseDownAndOver;
			}
			else if (this.SplitButton.IsDroppedDown)
			{
				// While the list is open the arrow stays drawn pressed even after the mouse leaves
				// it.
				state |= UIElementButtonState.MouseDownAndOver;
			}
			else
			{
				// Pressing the main button also shows the arrow pressed, so both halves look like
				// one button; only the MouseDownAndOver bits are copied across.
				UIElementButtonState tempState = this.SplitButtonElement.ButtonState;
				tempState &= UIElementButtonState.MouseDownAndOver;

				state |= tempState;
			}

			return state;
		}

		/// <summary>
		/// Gets the button state of the main button section of the control by taking into account 
		/// the state of the drop down button and the state of the control
		/// </summary>
		/// <param name="baseState">The base state of the element calling this method</param>
		/// <returns>The button state of the main button section of the button</returns>
		internal UIElementButtonState GetPrimaryButtonState(UIElementButtonState baseState)
		{
			UIElementButtonState state = baseState;

			// in design mode we don't want the mouse down state for the primary element
			if (this.SplitButton.IsDesignMode)
			{
				// Same designer rule as the arrow: hover look, never pressed.
				state |= UIElementButtonState.MouseOver;
				state &= ~UIElementButtonState.MouseDownAndOver;
			}
			else if (this.SplitButton.IsDroppedDown)
			{
				// With a separate arrow only the arrow looks pressed while open, and the main
				// button shows hover; with no arrow the whole button is the drop-down and shows
				// pressed.
				if (this.SplitButton.HasSplitDropDownButton)
				{
					state |= UIElementButtonState.MouseOver;
					state &= ~UIElementButtonState.MouseDownAndOver;
				}
				else
					state |= UIElementButtonState.MouseDownAndOver;
			}
			else
			{
				if (this.SplitButton.HasSplitDropDownButton)
				{
					// Pressing the arrow puts the main button into hover so the pair reads as one
					// control; it is never shown pressed from here.
					UIElementButtonState tempState = this.DropDownElement.ButtonState;
					if ((tempState & UIElementButtonState.MouseDownAndOver) != 0)
						state |= UIElementButtonState.MouseOver;
				}
			}

			return state;
		}

		/// <summary>
		/// Invoked when the button state of a child button element has changed.
		/// </summary>
		/// <param name="buttonElement">The element whose button state was changed</param>
		internal void NotifyButtonStateChanged(ButtonUIElementBase buttonElement)
		{
			// pass the notification on to the child elements which have a stake 
			// in their counterpart element's state being tracked
			DirtyChildElements(true);
		}

		/// <summary>
		/// Invoked before OnMouseDown for the MouseElement.
		/// 
		/// Return true to cancel further processing
		/// </summary>
		/// <param name="msgInfo"></param>
		/// <returns></returns>
		protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
		{
			// This cast is not null-checked, so this element must only be created for an
			// UltraDropDownButton.
			UltraDropDownButton splitButton = this.Control as UltraDropDownButton;

			// We need to close the up and return true because the embeddable control might have left over the focus
			// from previously. The control retains the focus even though we close it here.
			//
			if (splitButton.IsDroppedDown)
			{
				splitButton.CloseUp();
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Handles the DrawBackColor() call on behalf of the control. Overriing this method 
		/// and not calling the base implementation prevents both background coloring and 
		/// background image painting. This method is not called if the AllowBackColorInset 
		/// property of the owning control is true and the borderstyle of the UIElement we 
		/// are painting allows for backcolor insets.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// Override DrawBackColor and don't call base in order to prevent
			// the borders from being repainted. When this method was called it would 
			// reset the border coloring which was just set by the child elements.
		}

		/// <summary>
        /// Gets the RightToLeft property that belongs to this element.
        /// </summary>
        public override System.Windows.Forms.RightToLeft RightToLeft
        {
            get
            {
                // Taken from the owning control so mirroring follows the control setting.
                return this.Control.RightToLeft;
            }
		}
	}

    #region SplitButtonDropDownUIElement class

    /// <summary>
    /// This element is the dropdown part of a split button control.
    /// </summary>
    public class SplitButtonDropDownUIElement : ButtonUIElementBase
    {
		/// <summary>
		/// Set by the parent on each layout according to the resolved button style.
		/// </summary>
		private System.Windows.Forms.Border3DSide sides = Border3DSide.All;	// border sides

        #region Constructor
        /// <summary>
        /// Creates a new instance of the SplitButtonDropDownUIElement class
        /// </summary>
        /// <param name="parent">Element that owns this instance</param>
        public SplitButtonDropDownUIElement(DropDownButtonControlUIElement parent)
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

		#endregion ButtonStyle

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
                // Falls back to the raw state if not hosted under DropDownButtonControlUIElement,
                // since the combined state rules live there.
                DropDownButtonControlUIElement parentElem = this.ControlElement as DropDownButtonControlUIElement;
                if (parentElem == null)
                    return this.ButtonState;

                return parentElem.GetDropDownButtonState(this.ButtonState);
			}
		}
		#endregion //ButtonDisplayState	
    
		#region BorderSides
		/// <summary>
		/// Indicates the sides of the borders to render(optional).
		/// </summary>
		public override Border3DSide BorderSides { get { return this.sides; } set { this.sides = value; } }
		#endregion //BorderSides	
          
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
				return StyleUtils.GetRole(this.SplitButton, StyleUtils.Role.UltraDropDownButtonSplitButton);
			}
		}

		#endregion //UIRole	

		#region DrawBorders

		/// <summary>
		/// Draws the button border
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// Borders use the combined display state rather than ButtonState, so this part matches
			// the main button's pressed and hover look.
			drawParams.DrawButtonBorders(this.ButtonStyle, this.ButtonDisplayState, this.BorderSides, 
				this.Rect, drawParams.InvalidRect, this.IsDefaultButton);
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
			// Drawn as the split-arrow half of a themed toolbar button; the main button passes the
			// other half of the flags.
			return XPThemes.ToolBar.DrawToolbarButton(true, true, this.ButtonDisplayState, ref drawParams, this.Rect, drawParams.InvalidRect);
		}
		#endregion //DrawTheme

        #region DrawForeground

		/// <summary>
		/// Draws the foreground content.
		/// </summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			// Get button image offset
			Size imageOffset = DrawCache.GetButtonImageOffset(this.ButtonDisplayState, this.ButtonStyle, ButtonType);

			// The arrow fills this element's whole rectangle and is shifted by the same press
			// offset the style uses for button content.
			drawParams.DrawArrowIndicator(System.Windows.Forms.ScrollButton.Down, this.Rect, this.Rect.Size, imageOffset, false, false, false);
		}

		#endregion DrawForeground  		

		#region OnButtonStateChange

		/// <summary>
		/// Invoked whenever the button changes state. This method provides subclassed buttons a mechanism for acting when the state of the button changes. This method should be called whenever a developer changes the state of the button. Overridden versions of this method should call the base implementation at the end of the overridden code.
		/// </summary>
		protected override void OnButtonStateChange()
		{
			// The parent is told after the base handler so each half sees the other's new state
			// and both repaint.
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
			// The capture set by the base is released so the drop-down can take the mouse once it
			// opens.
			bool baseRetVal = base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			if (captureMouseForElement == this)
				captureMouseForElement = null;

			// Drop down the button when the left mouse button is pressed
			if (this.CanClickButton && e.Button == MouseButtons.Left)
			{
				// The list opens on mouse down, not mouse up, and the pressed state is cleared
				// straight away; the open look then comes from IsDroppedDown in
				// GetDropDownButtonState.
				this.SplitButton.DropDown();
				this.ResetButtonState();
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
			// buttonStateValue is swapped only for the length of this call; the finally block
			// restores it even if resolving throws, so the element's real state is never left
			// changed.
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
		private System.Windows.Forms.AccessibleObject accessibleObject = null;

		/// <summary>
		/// Returns an instance of an object which can be used by accessibility aids to gain information about the element.
		/// </summary>
		/// <seealso cref="IsAccessibleElement"/>
		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				// Created once on first request and cached; stays null while the control is not an
				// UltraDropDownButton, so it is tried again on each request.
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

		#region SplitButtonDropDownUIElementAccessibleObject

		/// <summary>
		/// Accessible object for the <see cref="SplitButtonDropDownUIElement"/>
		/// </summary>
		public class SplitButtonDropDownUIElementAccessibleObject : UIElementAccessibleObject
		{
			private SplitButtonDropDownUIElement splitButtonDropDownUIElement;

			/// <summary>
			/// Initializes a new <see cref="SplitButtonDropDownUIElementAccessibleObject"/>
			/// </summary>
			/// <param name="splitButtonDropDownUIElement">The associated <see cref="SplitButtonDropDownUIElement"/></param>
			public SplitButtonDropDownUIElementAccessibleObject(SplitButtonDropDownUIElement splitButtonDropDownUIElement)
				: base(splitButtonDropDownUIElement, System.Windows.Forms.AccessibleRole.PushButton, "Drop down")
			{
				if (splitButtonDropDownUIElement == null)
					throw new ArgumentNullException("splitButtonDropDownUIElement");

				this.splitButtonDropDownUIElement = splitButtonDropDownUIElement;
			}

			/// <summary>
			/// Determines whether a UI Automation fragment object contains a specified point in client coordinates.
			/// </summary>
			/// <param name="navdir">A member of the System.Windows.Forms.AccessibleNavigation enumeration.</param>
			/// <returns>Object that enables spatial navigation of UI Automation fragment roots. The specified point is in client coordinates. In control implementations, this method should support the ability to return any descendents of the fragment, not only direct children of the fragment root.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				// Previous maps to Left because the arrow sits to the right of the main button, so
				// stepping back from it reaches the main button.
				AccessibleNavigation navdirResolved = navdir;

				// if the navdirection is Previous, resolve it to left in case
				// this is called by the UIA to navigate
				//
				if (navdir == AccessibleNavigation.Previous)
					navdirResolved = AccessibleNavigation.Left;

				return base.Navigate(navdirResolved);
			}

			/// <summary>
			/// Gets the state of this object.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates states = AccessibleStates.None;

					UltraDropDownButton control = this.splitButtonDropDownUIElement.Control as UltraDropDownButton;
					if (control == null)
						return states;

					// Disabled takes precedence: an invisible but disabled control reports only
					// Unavailable.
					if (!control.Enabled)
						states |= AccessibleStates.Unavailable;
					else
						if (!control.Visible)
						states |= AccessibleStates.Invisible;

					Rectangle visibleRect = this.Bounds;
					// An empty Bounds, such as when the arrow part is not laid out, is reported as
					// Offscreen.
					if (visibleRect.IsEmpty)
						states |= AccessibleStates.Offscreen;

					return states;
				}
			}
		}
		#endregion //SplitButtonDropDownUIElementAccessibleObject
    }
    #endregion // SplitButtonDropDownUIElement class
}
