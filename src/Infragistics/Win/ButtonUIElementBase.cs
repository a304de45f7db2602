namespace Infragistics.Win
{
    using Infragistics.Shared;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.UltraWinScrollBar;
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Represents the base class for all UIElement objects that behave like buttons.
    /// </summary>
    /// <remarks>
    /// <p class="body">This class is the base class for Button UIElements. Class derived from <b>Infragistics.Win.ButtonUIElementBase</b> provides basic methods and events required to implement a button object. It provides the following properties that will be used by the derived classes to determine how the button should be drawn and how it should behave.</p>
    /// <p class="note"><b>Note: </b>Since <b>ButtonUIElementBase</b> is an abstract class, you cannot create its object to be used directly. Implementation via one of its derived classes is required.</p>
    /// </remarks>
    public abstract class ButtonUIElementBase : UIElement
	{
		#region Private Members

		private bool isDefaultButton = false;
		private bool reserveDefaultOutlineSpace = false;
		private ImageRegion imageRegion = null;
		private Infragistics.Win.AppStyling.UIRoleCache roleCache;
		private UIElementButtonType type;
		private bool threeState;
		private CheckState checkState;

		/// <summary>
		/// The current state of the button.
		/// </summary>
		protected UIElementButtonState buttonStateValue;

		/// <summary>
		/// True when the left mouse button was pressed over the element.
		/// </summary>
		protected bool leftButtonDown;

		private AppearanceBase appearance;
		private UIElementEventHandler elementClickDelegate;
		private bool hotTracking = true;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ButtonUIElementBase"/> class.
		/// </summary>
		/// <param name="parent">The parent UI element.</param>
		protected ButtonUIElementBase(UIElement parent)
            : base(parent)
		{
			if (parent == null)
				throw new ArgumentNullException();
		}
		#endregion // Constructor

		#region Check State and Click

		/// <summary>
		/// Gets or sets the type of the button.
		/// </summary>
		public virtual UIElementButtonType ButtonType
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;
			}
		}

		/// <summary>
		/// Gets or sets whether a toggle button cycles through three states.
		/// </summary>
		public virtual bool ThreeState
		{
			get
			{
				return this.threeState;
			}
			set
			{
				this.threeState = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the button is checked.
		/// </summary>
		public bool IsChecked
		{
			get
			{
				return this.checkState != CheckState.Unchecked;
			}
			set
			{
				// Already at the requested value: returns before the CanClickButton check, so
				// setting the current value never throws even on a disabled button. Setting true
				// while Indeterminate moves the state to Checked.
				if ( ( value && this.checkState == CheckState.Checked ) || ( !value && this.checkState == CheckState.Unchecked ) )
					return;

				// A disabled (or otherwise unclickable) button rejects a programmatic change of
				// check state with NotSupportedException, rather than silently ignoring it.
				if ( ! this.CanClickButton )
					throw new NotSupportedException( SR.GetString( "LE_NotSupportedException_39" ) );

				this.internalSetCheckState( value );
				// The setter raises OnCheckStateChange, which by default fires ElementClick; the
				// Initialize methods below use internalSetCheckState directly to avoid that.
				this.OnCheckStateChange( );
			}
		}

		/// <summary>
		/// Gets or sets the check state of the button.
		/// </summary>
		public virtual CheckState CheckState
		{
			get
			{
				return this.checkState;
			}
			set
			{
				// Same short-circuit as IsChecked: an unchanged value returns before the
				// CanClickButton check and raises nothing.
				if ( this.checkState == value )
					return;

				if ( ! this.CanClickButton )
					throw new NotSupportedException( SR.GetString( "LE_NotSupportedException_39" ) );

				this.internalSetCheckState( value );
				this.OnCheckStateChange( );
			}
		}

		/// <summary>
		/// Maps a boolean onto the two-state values; Indeterminate can only be reached through the
		/// CheckState overload.
		/// </summary>
		private void internalSetCheckState( bool isChecked )
		{
			this.internalSetCheckState( isChecked ? CheckState.Checked : CheckState.Unchecked );
		}

		/// <summary>
		/// Central place where the check state is copied into buttonStateValue. Checked sets
		/// StateButtonDown; Indeterminate sets its own flag and clears StateButtonDown; Unchecked
		/// clears both. The flags are kept mutually exclusive so drawing code never sees both.
		/// </summary>
		private void internalSetCheckState( CheckState checkState )
		{
			UIElementButtonState oldButtonState = this.buttonStateValue;

			this.checkState = checkState;

			switch ( checkState )
			{
				case CheckState.Unchecked:
					this.buttonStateValue &= ~UIElementButtonState.StateButtonDown;
					this.buttonStateValue &= ~UIElementButtonState.Indeterminate;
					break;
				case CheckState.Checked:
					this.buttonStateValue |= UIElementButtonState.StateButtonDown;
					this.buttonStateValue &= ~UIElementButtonState.Indeterminate;
					break;
				case CheckState.Indeterminate:
					this.buttonStateValue &= ~UIElementButtonState.StateButtonDown;
					this.buttonStateValue |= UIElementButtonState.Indeterminate;
					break;
			}

			// Repaint and the state-change notification happen only when the flag bits actually
			// changed; setting the same check state again, or a change that maps to the same bits,
			// raises nothing here.
			if ( oldButtonState != this.buttonStateValue )
			{
				// Invalidating while the element is being painted would queue another paint from
				// inside the current one, so it is skipped during drawing.
				if ( ! this.IsDrawing )
					this.InvalidateBtnStateArea( );

				// Raised whether or not the element is drawing, so derived classes always see
				// state changes even when the repaint was skipped.
				this.OnButtonStateChange( );
			}
		}

		/// <summary>
		/// Initializes the check state without raising any notifications.
		/// </summary>
		/// <param name="isChecked">True to check the button.</param>
		public void InitializeCheckState( bool isChecked )
		{
			this.internalSetCheckState( isChecked );
		}

		/// <summary>
		/// Initializes the check state without raising any notifications.
		/// </summary>
		/// <param name="checkState">The new check state.</param>
		public void InitializeCheckState( CheckState checkState )
		{
			this.internalSetCheckState( checkState );
		}

		/// <summary>
		/// Sets the check state to the next state in the cycle.
		/// </summary>
		public void ToggleCheckState( )
		{
			// Goes through the CheckState setter, so this throws NotSupportedException when the
			// button cannot be clicked, and fires ElementClick through OnCheckStateChange when the
			// state changes.
			this.CheckState = this.NextCheckState;
		}

		/// <summary>
		/// Gets the check state the button will have after it is toggled.
		/// </summary>
		public CheckState NextCheckState
		{
			get
			{
				// ThreeState decides whether Indeterminate is part of the cycle.
				return ToggleEditorBase.CalculateNextState( this.checkState, this.ThreeState );
			}
		}

		/// <summary>
		/// Clicks the button if it can be clicked.
		/// </summary>
		public void PerformClick( )
		{
			// A disabled button does nothing here and raises no event, in contrast to the
			// CheckState setter, which throws.
			if ( this.CanClickButton )
			{
				// For a toggle button ElementClick can be fired twice: once by OnCheckStateChange
				// inside ToggleCheckState and once by FireClickEvent below.
				if ( this.ButtonType == UIElementButtonType.Toggle )
					this.ToggleCheckState( );

				this.ButtonClick( );
				// Fired regardless of what ButtonClick returns.
				this.FireClickEvent( );
			}
		}

		/// <summary>
		/// Called when the element is clicked.
		/// </summary>
		protected internal override void OnClick( )
		{
			bool wasLeftButtonDown = this.leftButtonDown;
			ControlUIElementBase captureControlElement = ControlUIElementBase.ControlElementWithMouseCapture;

			// If the left button is no longer physically down, the remembered press is cleared,
			// unless this element still holds the mouse capture of its control element.
			// wasLeftButtonDown was already read above, so this click is still handled by the old
			// value and only later clicks see the cleared flag.
			if ( ( Control.MouseButtons & MouseButtons.Left ) != MouseButtons.Left )
			{
				if ( null == captureControlElement || captureControlElement.ElementWithMouseCapture != this )
					this.leftButtonDown = false;
			}

			// A click that did not start from a left-button press over this element is still
			// honoured at design time, so that toggling a button on a designer surface works
			// without a real mouse press.
			bool inDesignMode = false;
			if ( ! wasLeftButtonDown )
			{
				ControlUIElementBase ctlElement = this.ControlElement;
				if ( null != ctlElement && null != ctlElement.Control && null != ctlElement.Control.Site && ctlElement.Control.Site.DesignMode )
					inDesignMode = true;
			}

			// The toggle is applied here through internalSetCheckState rather than the CheckState
			// setter. That skips the CanClickButton check, which has already been made, and skips
			// the setter's equality short-circuit; OnCheckStateChange is then raised once below.
			if ( ( wasLeftButtonDown || inDesignMode ) && this.CanClickButton )
			{
				if ( this.ButtonType == UIElementButtonType.Toggle )
				{
					// Two-state cycle: Checked becomes Unchecked, and Unchecked or Indeterminate
					// becomes Checked, because IsChecked treats Indeterminate as checked... no:
					// IsChecked is true for Indeterminate, so Indeterminate becomes Unchecked
					// here.
					if ( ! this.ThreeState )
					{
						this.internalSetCheckState( ! this.IsChecked );
					}
					else
					{
						// Three-state cycle is Unchecked, then Checked, then Indeterminate, then
						// back to Unchecked.
						switch ( this.checkState )
						{
							case CheckState.Unchecked:
								this.internalSetCheckState( CheckState.Checked );
								break;
							case CheckState.Checked:
								this.internalSetCheckState( CheckState.Indeterminate );
								break;
							case CheckState.Indeterminate:
								this.internalSetCheckState( CheckState.Unchecked );
								break;
						}
					}

					this.OnCheckStateChange( );
				}

				// When ButtonClick reports the click as handled (by default, for toggle buttons),
				// base.OnClick is not called, so the element's generic click processing does not
				// run a second time for the same press.
				if ( this.ButtonClick( ) )
					return;
			}

			// Reached for normal buttons, disabled buttons, and clicks with no prior left press
			// outside design mode.
			base.OnClick( );
		}

		/// <summary>
		/// Called when the button is clicked. Returns true if the click was handled.
		/// </summary>
		protected virtual bool ButtonClick( )
		{
			// Toggle buttons report the click as handled so OnClick stops before base.OnClick;
			// derived classes override this to take action on a click.
			return this.ButtonType == UIElementButtonType.Toggle;
		}

		/// <summary>
		/// Draws the button using the operating system theme.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// Returning false makes the caller fall back to the non-themed drawing path.
			// Borderless buttons and buttons shaped by an image region are never drawn by the OS
			// theme, because a themed push button always fills the rectangular bounds.
			if ( this.ButtonStyle == UIElementButtonStyle.Borderless )
				return false;

			if ( this.ImageRegion != null && this.ImageRegion.Region != null )
				return false;

			// Toggle buttons are always passed as default buttons to the theme renderer, so they
			// get the default-button look regardless of isDefaultButton.
			bool isDefault = this.ButtonType == UIElementButtonType.Toggle || this.isDefaultButton;

			return XPThemes.Button.DrawPushButton( ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState, isDefault );
		}

		/// <summary>
		/// Called when the check state changes.
		/// </summary>
		protected virtual void OnCheckStateChange( )
		{
			// Default behaviour is to fire ElementClick on every check state change; overriding
			// this without calling the base suppresses the event for toggles.
			this.FireClickEvent( );
		}

		/// <summary>
		/// Called when the button state changes.
		/// </summary>
		protected virtual void OnButtonStateChange( )
		{
		}

		/// <summary>
		/// Draws the back color and any style specific overlay.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// The base back colour is painted first; the style overlays below are drawn on top of
			// it.
			base.DrawBackColor( ref drawParams );

			if ( this.ButtonStyle == UIElementButtonStyle.WindowsVistaToolbarButton )
			{
				// Types other than Normal are passed as state buttons, so the overlay can show the
				// toggled-down look.
				DrawUtility.DrawWindowsVistaToolbarButtonOverlay( ref drawParams, this.Enabled, this.IsMouseDown,
					this.ButtonType != UIElementButtonType.Normal, this.IsStateButtonDown, this.IsMouseOver );
			}
			else if ( this.ButtonStyle == UIElementButtonStyle.WindowsVistaButton )
			{
				DrawUtility.DrawWindowsVistaButtonOverlay( ref drawParams, this.Enabled, this.IsMouseDown,
					this.ButtonType != UIElementButtonType.Normal, this.IsStateButtonDown, this.IsMouseOver );
			}
			else if ( this.ButtonStyle == UIElementButtonStyle.Office2010Button && this.IsHotTracked && ! this.IsMouseDown &&
				this.GetContext( ).ToString( ).Equals( "Infragistics.Win.Misc.UltraButton" ) )
			{
				DrawUtility.DrawGlowGradient( this.Rect, GlowOrientation.Bottom, drawParams.Graphics,
					Office2010ColorTable.Colors.ButtonHighlightGlow, Color.Transparent, 19, 55, 100 );
			}

			// An indeterminate toggle gets a 50 percent white hatch over the invalid area, drawn
			// after the overlays so it lies on top of them.
			if ( this.ButtonType == UIElementButtonType.Toggle && this.CheckState == CheckState.Indeterminate )
			{
				HatchBrush brush = drawParams.CreateHatchBrush( HatchStyle.Percent50, Color.White, Color.Transparent );
				drawParams.Graphics.FillRectangle( brush, drawParams.InvalidRect );
				// The brush is created per paint and disposed right after use; an exception in
				// FillRectangle would skip this Dispose.
				brush.Dispose( );
			}
		}

		/// <summary>
		/// Occurs when the button is clicked.
		/// </summary>
		public event UIElementEventHandler ElementClick
		{
			add
			{
				// Backed by a single multicast delegate field rather than an event list, so adding
				// the same handler twice makes it run twice, and removing a handler that was never
				// added has no effect.
				this.elementClickDelegate = (UIElementEventHandler)Delegate.Combine( this.elementClickDelegate, value );
			}
			remove
			{
				this.elementClickDelegate = (UIElementEventHandler)Delegate.Remove( this.elementClickDelegate, value );
			}
		}

		#endregion // Check State and Click

		#region Public members & Properties

		/// <summary>
		/// Resolves the styles and control-level appearance.
		/// </summary>
		/// <param name="appearanceData">The current appearance data.</param>
		/// <param name="requestedProps">The current appearance flags.</param>
		protected internal virtual void ResolveStyleAndControlAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
		{
			// Get the ui role for this UIElement.
			UIRole role = this.UIRole;

			// Get the resolution order info object that specifies the order in which appearances need to be resolved.
			ResolutionOrderInfo resolutionOrderInfo = ComponentRole.GetResolutionOrderInfo(GetComponentRole());            

			// If we are resolving the style either before or after the control, we need to
			// resolve the pressed, hottracked or toggle role state since those may be set.
			if ( resolutionOrderInfo.UseStyleBefore || resolutionOrderInfo.UseStyleAfter )
			{
				// A null role skips all style resolution; only the control appearance can then
				// apply.
				if ( null != role )
				{
					// Resolve the pressed, hottracked or toggle role states if set for this UIElement.
					//
					if ( this.IsPressed )
						role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.Pressed );

					if ( this.IsHotTracked )
						role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.HotTracked );

					// The check state role state is resolved after Pressed and HotTracked, so on a
					// toggle the pressed and hot appearances take priority over the checked one.
					if ( UIElementButtonType.Toggle == this.ButtonType )
					{
						RoleState state = StyleUtilities.GetRoleStateFromCheckState(this.CheckState);
						role.ResolveAppearance(ref appearanceData, ref requestedProps, state );
					}
				}
			}

			// Resolve based on the orders set.
			//
			if ( resolutionOrderInfo.UseStyleBefore && null != role )
				role.ResolveAppearance( ref appearanceData, ref requestedProps, RoleState.Normal);

			// With UseStyleBefore, the style's Normal appearance fills properties before the
			// control appearance can; with UseStyleAfter, the control appearance has first claim
			// and the style only fills what is left.
			if ( resolutionOrderInfo.UseControlInfo )
				this.InitControlAppearance( ref appearanceData, ref requestedProps );

			if ( resolutionOrderInfo.UseStyleAfter && null != role )
				role.ResolveAppearance( ref appearanceData, ref requestedProps, RoleState.Normal);
		}

		/// <summary>
		/// Returns a reference to the appearance associated with this UIElement.
		/// </summary>
		/// <param name="appearanceData"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
		{
			// The style is read once before resolving so every branch of the switch uses the same
			// value.
			UIElementButtonStyle buttonStyle = this.ButtonStyle;

			// Resolve the style and control
			//
			this.ResolveStyleAndControlAppearance(ref appearanceData, ref requestedProps);

			switch (buttonStyle)
			{
				case UIElementButtonStyle.OfficeXPToolbarButton:
					{
						// If the mouse is down, or the mouse is over the element, highlight the element
						if (IsMouseDown ||
							IsMouseOver ||
							IsStateButtonDown)
						{
							// A disabled button leaves the highlight properties unresolved, so
							// they take the default appearance instead.
							if (this.Enabled == false)
								break;

							// This branch writes BackColor without the HasPropertyBeenSet check
							// used by the border and the other styles, so it only tests whether
							// BackColor is still requested.
							if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor)
							{
								if (this.ButtonType == UIElementButtonType.Normal)
								{
									if (this.IsMouseDownAndOver)
										appearanceData.BackColor = XPItemColor.HighlightMouseDown;
									else
										appearanceData.BackColor = XPItemColor.HighlightMouseOver;
								}
								else
								{
									// Toggle buttons keep the pressed colour while the mouse is
									// down if either the mouse is over them or they are already
									// toggled on; a mouse dragged off an unchecked toggle shows
									// only the hover colour.
									if (this.IsMouseDown)
									{
										if ( this.IsMouseOver )
											appearanceData.BackColor = XPItemColor.HighlightMouseDown;
										else if ( this.IsStateButtonDown )
											appearanceData.BackColor = XPItemColor.HighlightMouseDown;
										else
											appearanceData.BackColor = XPItemColor.HighlightMouseOver;
									}
									else
									{
										// If the button is toggled on and the mouse gets moved away, then still
										// keep the toggled appearance.
										// 
										if ( this.IsStateButtonDown && ! this.IsMouseOver )
											appearanceData.BackColor = XPItemColor.HighlightStateToolPressed;
										else if ( this.IsMouseOver )
										{															
											// If neither StateButtonDown nor MouseOver holds here
											// (only possible when a disabled path is skipped
											// above), no BackColor is assigned but the flag is
											// still cleared below.
											if (this.IsStateButtonDown)		// pressed
												appearanceData.BackColor = XPItemColor.HighlightMouseDown;
											else							// unpressed
												appearanceData.BackColor = XPItemColor.HighlightMouseOver;
										}
									}									
								}

								// BackColor is marked resolved even in the one path that assigned
								// nothing, so InitializeDefaultAppearance will not give it a
								// default.
								requestedProps &= ~(AppearancePropFlags.BackColor);
							}

							if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
								// If the button element's appearance sets the border color, we should not overwrite it.
								appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
							{
								appearanceData.BorderColor = XPItemColor.HighlightBorder;
								requestedProps &= ~(AppearancePropFlags.BorderColor);
							}
						}
					}
					break;
				case UIElementButtonStyle.WindowsXPCommandButton:
					{
						// The state is rebuilt from the public Is properties rather than taken
						// from buttonStateValue, so the hot-tracking setting filters MouseOver the
						// same way the other styles see it.
						UIElementButtonState state = 0;

						if ( this.IsMouseDown )
							state |= UIElementButtonState.MouseDown;

						if ( this.IsMouseOver )
							state |= UIElementButtonState.MouseOver;
						
						if ( this.IsStateButtonDown )
							state |= UIElementButtonState.StateButtonDown;

						ResolveWindowsXPCommandButtonAppearance( ref appearanceData, ref requestedProps, state );
					}
					break;
				case UIElementButtonStyle.Office2003ToolbarButton: // Style Mgr. Integration
					{
						if ( this.IsMouseDown || this.IsMouseOver || this.IsStateButtonDown )
						{
							if (this.Enabled == false)
								break;

							Color bgColor = Color.Empty;
							Color bgColor2 = Color.Empty;

							GradientStyle activeGradientStyle = GradientStyle.Default;

							// Normal buttons and unchecked toggles share the same colours: pressed
							// gradient while the mouse is down and over, otherwise the hover
							// gradient.
							if ( this.ButtonType == UIElementButtonType.Normal ||
								false == this.IsStateButtonDown 
								)
							{
								if ( this.IsMouseDownAndOver )
								{
									bgColor = Office2003Colors.HighlightPressedGradientLight;
									bgColor2 = Office2003Colors.HighlightPressedGradientDark;
									activeGradientStyle = GradientStyle.Vertical;
								}
								else
								{
									bgColor = Office2003Colors.HighlightNotPressedGradientLight;
									bgColor2 = Office2003Colors.HighlightNotPressedGradientDark;									
									activeGradientStyle = GradientStyle.Vertical;									
								}
							}
							else // toggle button
							{
								// For a checked toggle, hover takes priority over mouse down, so a
								// checked toggle being pressed while hovered shows the
								// pressed-highlight gradient.
								if ( this.IsMouseOver )
								{
									bgColor = Office2003Colors.HighlightPressedGradientLight;
									bgColor2 = Office2003Colors.HighlightPressedGradientDark;
									activeGradientStyle = GradientStyle.Vertical;
								}
								else if ( this.IsMouseDown )
								{
									bgColor = Office2003Colors.HighlightMouseDownGradientLight;
									bgColor2 = Office2003Colors.HighlightMouseDownGradientDark;
									activeGradientStyle = GradientStyle.Vertical;
								}
								else		// since state button and not mouse down or was
								{
									bgColor = Office2003Colors.PressedGradientLight;
									bgColor2 = Office2003Colors.PressedGradientDark;
									activeGradientStyle = GradientStyle.Vertical;
								}
							}

							// Properties already supplied by the style or control appearance are
							// never overwritten; only those still requested and unset receive the
							// style colours.
							if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
								// If the button element's appearance sets the back color, we should not overwrite it.
								appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
							{
								appearanceData.BackColor = bgColor;
								requestedProps &= ~(AppearancePropFlags.BackColor);
							}								

							if (( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle &&
								// If the button element's appearance sets the back gradient style, we should not overwrite it.
								appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false)
							{
								appearanceData.BackGradientStyle = activeGradientStyle;
								requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
							}
							
								if (( requestedProps & AppearancePropFlags.BackColor2 ) == AppearancePropFlags.BackColor2 &&
								// If the button element's appearance sets the back color 2, we should not overwrite it.
								appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false)
							{
								appearanceData.BackColor2 = bgColor2;
								requestedProps &= ~(AppearancePropFlags.BackColor2);
							}							
							if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
								// If the button element's appearance sets the border color, we should not overwrite it.
								appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
							{
								appearanceData.BorderColor = Office2003Colors.ToolBorder;
								requestedProps &= ~(AppearancePropFlags.BorderColor);
							}
						}
					}
					break;
				case UIElementButtonStyle.VisualStudio2005Button: // Style Mgr. Integration
					{
						if ( this.IsMouseDown || this.IsMouseOver || this.IsStateButtonDown )
						{
							if (this.Enabled == false)
								break;

							Color borderColor = Color.Empty;
							Color bgColor = Color.Empty;
							Color bgColor2 = Color.Empty;

							GradientStyle activeGradientStyle = GradientStyle.Default;

							// Same state table as the Office 2003 branch, with a border colour
							// added per state.
							if ( this.ButtonType == UIElementButtonType.Normal ||
								false == this.IsStateButtonDown 
								)
							{
								if ( this.IsMouseDownAndOver )
								{
									borderColor = VisualStudio2005ColorTable.Colors.ToolBorderMouseDown;
									bgColor = VisualStudio2005ColorTable.Colors.HighlightPressedGradientLight;
									bgColor2 = VisualStudio2005ColorTable.Colors.HighlightPressedGradientDark;
									activeGradientStyle = GradientStyle.Vertical;
								}
								else
								{
									borderColor = VisualStudio2005ColorTable.Colors.ToolBorder;
									bgColor = VisualStudio2005ColorTable.Colors.HighlightNotPressedGradientLight;
									bgColor2 = VisualStudio2005ColorTable.Colors.HighlightNotPressedGradientDark;									
									activeGradientStyle = GradientStyle.Vertical;									
								}
							}
							else // toggle button
							{
								if ( this.IsMouseOver )
								{
									borderColor = VisualStudio2005ColorTable.Colors.ToolBorder;
									bgColor = VisualStudio2005ColorTable.Colors.HighlightPressedGradientLight;
									bgColor2 = VisualStudio2005ColorTable.Colors.HighlightPressedGradientDark;
									activeGradientStyle = GradientStyle.Vertical;
								}
								else if ( this.IsMouseDown )
								{
									borderColor = VisualStudio2005ColorTable.Colors.ToolBorderMouseDown;
									bgColor = VisualStudio2005ColorTable.Colors.HighlightMouseDownGradientLight;
									bgColor2 = VisualStudio2005ColorTable.Colors.HighlightMouseDownGradientDark;
									activeGradientStyle = GradientStyle.Vertical;
								}
								else		// since state button and not mouse down or was
								{
									borderColor = VisualStudio2005ColorTable.Colors.ToolBorder;
									bgColor = VisualStudio2005ColorTable.Colors.PressedGradientLight;
									bgColor2 = VisualStudio2005ColorTable.Colors.PressedGradientDark;
									activeGradientStyle = GradientStyle.Vertical;
								}
							}

							if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
								// If the button element's appearance sets the border color, we should not overwrite it.
								appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
							{
								appearanceData.BorderColor = borderColor;
								requestedProps &= ~(AppearancePropFlags.BorderColor);
							}
							
							if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
								// If the button element's appearance sets the back color, we should not overwrite it.
								appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
							{
								appearanceData.BackColor = bgColor;
								requestedProps &= ~(AppearancePropFlags.BackColor);
							}							
							if (( requestedProps & AppearancePropFlags.BackColor2 ) == AppearancePropFlags.BackColor2 &&
								// If the button element's appearance sets the back color 2, we should not overwrite it.
								appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false)
							{
								appearanceData.BackColor2 = bgColor2;
								requestedProps &= ~(AppearancePropFlags.BackColor2);
							}

							if (( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle &&
								// If the button element's appearance sets the back gradient style, we should not overwrite it.
								appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false)
							{
								appearanceData.BackGradientStyle = activeGradientStyle;
								requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
							}
						}
					}
					break;

				case UIElementButtonStyle.Office2007RibbonButton:
					{
						ButtonUIElementBase.ResolveOffice2007RibbonButtonAppearance(ref appearanceData, ref requestedProps,
							this.Enabled, this.IsMouseDown, this.ButtonType != UIElementButtonType.Normal, this.IsStateButtonDown, this.IsMouseOver);
					}
					break;

				case UIElementButtonStyle.Office2007ScrollbarButton:
					{
						// Defaults to transparent colours with no border, which is what an enabled
						// idle scrollbar button would show if the else branch below did not set
						// track colours.
						Color newDarkStateBackColor = Color.Transparent;
						Color newDarkStateBackColor2 = Color.Transparent;

						Color foreColor = Office2007ColorTable.Colors.ScrollBarButtonForeColor;
						Color borderColor = Color.Transparent;
						Color innerBorderColor = Color.Transparent;

                        GradientStyle gradientStyle = GradientStyle.Default;

						// A disabled scrollbar button changes only its fore colour; back colours
						// stay transparent and the gradient style stays Default.
						if (!this.Enabled)
						{
							foreColor = Office2007ColorTable.Colors.ButtonForeColorDisabled;
						}
						else if (this.IsMouseDownAndOver || (this.IsStateButtonDown && this.IsMouseOver))
						{
							borderColor = Office2007ColorTable.Colors.ScrollBarButtonPressedBorderColor;
							innerBorderColor = Office2007ColorTable.Colors.ButtonPressedBorderInner;

							newDarkStateBackColor = Office2007ColorTable.Colors.ScrollBarThumbHorizontalPressedBackColor;
							newDarkStateBackColor2 = Office2007ColorTable.Colors.ScrollBarThumbHorizontalPressedBackColor2;
							
							gradientStyle = GradientStyle.GlassTop50;
						}
						else if (this.IsMouseOver || this.IsStateButtonDown)
						{
							borderColor = Office2007ColorTable.Colors.ScrollBarButtonHighlightBorderColor;
							innerBorderColor = Office2007ColorTable.Colors.ButtonHighlightBorderInner;

							newDarkStateBackColor = Office2007ColorTable.Colors.ScrollBarThumbHorizontalHighlightBackColor;
							newDarkStateBackColor2 = Office2007ColorTable.Colors.ScrollBarThumbHorizontalHighlightBackColor2;

							gradientStyle = GradientStyle.GlassTop50;
						}
						else
						{
							newDarkStateBackColor = Office2007ColorTable.Colors.ScrollBarTrackHorizontalBackColor;
							newDarkStateBackColor2 = Office2007ColorTable.Colors.ScrollBarTrackHorizontalBackColor2;

							// The idle gradient depends on the resolved Office 2007 colour scheme:
							// the Black scheme uses a bottom glass gradient and the others a flat
							// fill.
							if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black)
                                gradientStyle = GradientStyle.GlassBottom20;
							else
								gradientStyle = GradientStyle.None;
						}

						if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
							// If the button element's appearance sets the back color, we should not overwrite it.
							appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
						{
							appearanceData.BackColor = newDarkStateBackColor;
							requestedProps &= ~(AppearancePropFlags.BackColor);
						}

						if ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2 &&
							// If the button element's appearance sets the back color 2, we should not overwrite it.
							appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false)
						{
							appearanceData.BackColor2 = newDarkStateBackColor2;
							requestedProps &= ~(AppearancePropFlags.BackColor2);
						}

						if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle &&
							// If the button element's appearance sets the back gradient style, we should not overwrite it.
							appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false)
						{
							appearanceData.BackGradientStyle = gradientStyle;
							requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
						}

						if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
							// If the button element's appearance sets the border color, we should not overwrite it.
							appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
						{
							appearanceData.BorderColor = borderColor;
							requestedProps &= ~(AppearancePropFlags.BorderColor);
						}

						if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2 &&
							// If the button element's appearance sets the border color 2, we should not overwrite it.
							appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) == false)
						{
							appearanceData.BorderColor2 = innerBorderColor;
							requestedProps &= ~(AppearancePropFlags.BorderColor2);
						}

						if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor &&
							// If the button element's appearance sets the fore color, we should not overwrite it.
							appearanceData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) == false)
						{
							appearanceData.ForeColor = foreColor;
							requestedProps &= ~(AppearancePropFlags.ForeColor);
						}
					}
					break;

				case UIElementButtonStyle.WindowsVistaToolbarButton:
				case UIElementButtonStyle.WindowsVistaButton:
					{
						// Both Vista styles share one colour resolver; they differ only in the
						// overlay drawn by DrawBackColor.
						ButtonUIElementBase.ResolveWindowsVistaButtonAppearance(ref appearanceData, ref requestedProps,
							this.Enabled, this.IsMouseDown, this.ButtonType != UIElementButtonType.Normal, this.IsStateButtonDown, this.IsMouseOver);
					}
					break;

				case UIElementButtonStyle.ScenicRibbonButton:
					{
						ResolveScenicRibbonButtonAppearance(ref appearanceData, ref requestedProps,
							this.Enabled, this.IsMouseDown, this.ButtonType != UIElementButtonType.Normal, this.IsStateButtonDown, this.IsMouseOver);
					}
					break;

				case UIElementButtonStyle.ScenicRibbonScrollbarButton:
					{
						// Same state table as the Office 2007 scrollbar branch, without an inner
						// border colour.
						Color newDarkStateBackColor = Color.Transparent;
						Color newDarkStateBackColor2 = Color.Transparent;

						Color foreColor = ScenicRibbonColorTable.Colors.ScrollbarButtonForeColor;
						Color borderColor = Color.Transparent;

						GradientStyle backGradientStyle = GradientStyle.Default;

						if (!this.Enabled)
						{
							foreColor = ScenicRibbonColorTable.Colors.ScrollbarButtonForeColorDisabled;
						}
						else if (this.IsMouseDownAndOver || (this.IsStateButtonDown && this.IsMouseOver))
						{
							borderColor = ScenicRibbonColorTable.Colors.ScrollbarButtonPressedBorderColor;
							newDarkStateBackColor = ScenicRibbonColorTable.Colors.ScrollbarButtonPressedGradientDark;
							// Note the Dark colour goes to BackColor and the Light one to
							// BackColor2, which sets the direction of the glass gradient.
							newDarkStateBackColor2 = ScenicRibbonColorTable.Colors.ScrollbarButtonPressedGradientLight;
							backGradientStyle = GradientStyle.GlassTop50;
						}
						else if (this.IsMouseOver || this.IsStateButtonDown)
						{
							borderColor = ScenicRibbonColorTable.Colors.ScrollbarButtonHotTrackedBorderColor;
							newDarkStateBackColor = ScenicRibbonColorTable.Colors.ScrollbarButtonHotTrackedGradientDark;
							newDarkStateBackColor2 = ScenicRibbonColorTable.Colors.ScrollbarButtonHotTrackedGradientLight;
							backGradientStyle = GradientStyle.GlassTop50;
						}
						else
						{
							// Idle track colour is a flat fill; BackColor2 stays transparent.
							newDarkStateBackColor = ScenicRibbonColorTable.Colors.ScrollBarTrackBackColor;
							backGradientStyle = GradientStyle.None;
						}

						if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
							// If the button element's appearance sets the back color, we should not overwrite it.
							appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
						{
							appearanceData.BackColor = newDarkStateBackColor;
							requestedProps &= ~(AppearancePropFlags.BackColor);
						}

						if ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2 &&
							// If the button element's appearance sets the back color 2, we should not overwrite it.
							appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false)
						{
							appearanceData.BackColor2 = newDarkStateBackColor2;
							requestedProps &= ~(AppearancePropFlags.BackColor2);
						}

						if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle &&
							// If the button element's appearance sets the back gradient style, we should not overwrite it.
							appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false)
						{
							appearanceData.BackGradientStyle = backGradientStyle;
							requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
						}

						if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
							// If the button element's appearance sets the border color, we should not overwrite it.
							appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
						{
							appearanceData.BorderColor = borderColor;
							requestedProps &= ~(AppearancePropFlags.BorderColor);
						}

						if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor &&
							// If the button element's appearance sets the fore color, we should not overwrite it.
							appearanceData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) == false)
						{
							appearanceData.ForeColor = foreColor;
							requestedProps &= ~(AppearancePropFlags.ForeColor);
						}
					}
					break;

				case UIElementButtonStyle.Office2010Button:
					{
						ButtonUIElementBase.ResolveOffice2010ButtonAppearance(ref appearanceData, ref requestedProps,
							this.Enabled, this.IsMouseDown, this.ButtonType != UIElementButtonType.Normal, this.IsStateButtonDown, this.IsMouseOver);
					}
					break;

				case UIElementButtonStyle.Office2010ScrollbarButton:
					{
						Color newDarkStateBackColor = Color.Transparent;
						Color newDarkStateBackColor2 = Color.Transparent;

						Color foreColor = Office2010ColorTable.Colors.ScrollbarButtonForeColor;
						Color borderColor = Color.Transparent;

						GradientStyle backGradientStyle = GradientStyle.Default;

						if (!this.Enabled)
						{
							foreColor = Office2010ColorTable.Colors.ScrollbarButtonForeColorDisabled;
						}
						else if (this.IsMouseDownAndOver || (this.IsStateButtonDown && this.IsMouseOver))
						{
							borderColor = Office2010ColorTable.Colors.ScrollbarButtonPressedBorderColor;
							newDarkStateBackColor = Office2010ColorTable.Colors.ScrollbarButtonPressedGradientDark;
							newDarkStateBackColor2 = Office2010ColorTable.Colors.ScrollbarButtonPressedGradientLight;
							// Pressed Office 2010 scrollbar buttons use a flat fill, while hovered
							// and idle ones keep the Default gradient style.
							backGradientStyle = GradientStyle.None;
						}
						else if (this.IsMouseOver || this.IsStateButtonDown)
						{
							borderColor = Office2010ColorTable.Colors.ScrollbarButtonHotTrackedBorderColor;
							newDarkStateBackColor = Office2010ColorTable.Colors.ScrollbarButtonHotTrackedGradientDark;
							newDarkStateBackColor2 = Office2010ColorTable.Colors.ScrollbarButtonHotTrackedGradientLight;
							backGradientStyle = GradientStyle.Default;
						}
						else
						{
							newDarkStateBackColor = Office2010ColorTable.Colors.ScrollBarTrackBackColor;
							backGradientStyle = GradientStyle.Default;
						}

						if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
							// If the button element's appearance sets the back color, we should not overwrite it.
							appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
						{
							appearanceData.BackColor = newDarkStateBackColor;
							requestedProps &= ~(AppearancePropFlags.BackColor);
						}

						if ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2 &&
							// If the button element's appearance sets the back color 2, we should not overwrite it.
							appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false)
						{
							appearanceData.BackColor2 = newDarkStateBackColor2;
							requestedProps &= ~(AppearancePropFlags.BackColor2);
						}

						if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle &&
							// If the button element's appearance sets the back gradient style, we should not overwrite it.
							appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false)
						{
							appearanceData.BackGradientStyle = backGradientStyle;
							requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
						}

						if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
							// If the button element's appearance sets the border color, we should not overwrite it.
							appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
						{
							appearanceData.BorderColor = borderColor;
							requestedProps &= ~(AppearancePropFlags.BorderColor);
						}

						if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor &&
							// If the button element's appearance sets the fore color, we should not overwrite it.
							appearanceData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) == false)
						{
							appearanceData.ForeColor = foreColor;
							requestedProps &= ~(AppearancePropFlags.ForeColor);
						}
					}
					break;

				case UIElementButtonStyle.Office2013Button:
				{
                        ButtonUIElementBase.ResolveOffice2013ButtonAppearance(ref appearanceData, ref requestedProps,
                            this.Enabled, this.IsMouseDown, this.ButtonType != UIElementButtonType.Normal, this.IsStateButtonDown, this.IsMouseOver);
				}
				break;

				case UIElementButtonStyle.Office2013ScrollbarButton:
				{
					Color newDarkStateBackColor = Color.Transparent;
					Color foreColor = Office2013ColorTable.Colors.ScrollbarButtonForeColor;
					Color borderColor = Color.Transparent;
					GradientStyle backGradientStyle = GradientStyle.Default;

					if (!this.Enabled)
					{
						foreColor = Office2013ColorTable.Colors.ScrollbarButtonForeColorDisabled;
					}
					else if (this.IsMouseDownAndOver || (this.IsStateButtonDown && this.IsMouseOver))
					{
						borderColor = Office2013ColorTable.Colors.ScrollbarButtonPressedBorderColor;

                        // A scroll thumb uses the light pressed colour and other scrollbar buttons
                        // the dark one; this style has no BackColor2, so only one colour is
                        // chosen.
                        if (this is ScrollThumbUIElement)
                            newDarkStateBackColor = Office2013ColorTable.Colors.ScrollbarButtonPressedGradientLight;
                        else
						    newDarkStateBackColor = Office2013ColorTable.Colors.ScrollbarButtonPressedGradientDark;

						backGradientStyle = GradientStyle.None;
					}
					else if (this.IsMouseOver || this.IsStateButtonDown)
					{
						borderColor = Office2013ColorTable.Colors.ScrollbarButtonHotTrackedBorderColor;
						newDarkStateBackColor = Office2013ColorTable.Colors.ScrollbarButtonHotTrackedGradientDark;
						backGradientStyle = GradientStyle.Default;
					}
					else
					{
						newDarkStateBackColor = Office2013ColorTable.Colors.ScrollBarTrackBackColor;
						backGradientStyle = GradientStyle.Default;
					}

					if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
						// If the button element's appearance sets the back color, we should not overwrite it.
						appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
					{
						appearanceData.BackColor = newDarkStateBackColor;
						requestedProps &= ~(AppearancePropFlags.BackColor);
					}

					if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle &&
						// If the button element's appearance sets the back gradient style, we should not overwrite it.
						appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false)
					{
						appearanceData.BackGradientStyle = backGradientStyle;
						requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
					}
					if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
						// If the button element's appearance sets the border color, we should not overwrite it.
						appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
					{
						appearanceData.BorderColor = borderColor;
						requestedProps &= ~(AppearancePropFlags.BorderColor);
					}
					if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor &&
						// If the button element's appearance sets the fore color, we should not overwrite it.
						appearanceData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) == false)
					{
						appearanceData.ForeColor = foreColor;
						requestedProps &= ~(AppearancePropFlags.ForeColor);
					}
				}
				break;
				case UIElementButtonStyle.Windows8Button:
				{
					// Uses ButtonState, which adds Inactive when disabled and drops MouseOver when
					// hot tracking is off and the mouse is not down.
					UIElementButtonState buttonState = this.ButtonState;
						ResolveWindow8ButtonAppearanceUltimateDefaults(ref appearanceData, ref requestedProps, buttonState);
				}
				break;
			}

			// Initialize the default appearance for any remaining unresolved properties.
			//
			if ( 0 != requestedProps )
				this.InitializeDefaultAppearance( ref appearanceData, ref requestedProps );
		}

        // Shared so that drop-down buttons can reuse this logic.
        internal static void ResolveWindow8ButtonAppearanceUltimateDefaults(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState state, bool isDropDownButton = false, bool isDroppedDown = false)
        {
			Color newDarkStateBackColor  = Color.Empty;
			Color borderColor = Color.Empty;
			Color foreColor = Color.Empty;

			// MouseDownAndOver is a combination of flags, so the full mask must be compared; a
			// state with only MouseDown (mouse pressed but dragged off the button) does not count
			// as pressed.
			bool isPressed = (state & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver;
			bool isHot = (state & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver;
			// A drop-down button that is currently dropped down is drawn as pressed even when the
			// mouse is elsewhere.
			isPressed |= isDropDownButton && isDroppedDown;

			// Each colour is left empty unless ShouldResolve says the property is still wanted;
			// empty colours are never written below, so properties already supplied by an
			// appearance keep their values.
			if (AppearanceBase.ShouldResolve(AppearancePropFlags.BackColor, ref appearance, ref requestedProps, true))
			{
				// Priority order is pressed, then hot, then idle. An idle drop-down button gets a
				// transparent face and border so it blends into its host; a plain button gets the
				// normal face.
				newDarkStateBackColor = isPressed ? Windows8ButtonColors.ButtonFacePressed : isHot ? Windows8ButtonColors.ButtonFaceHot : isDropDownButton ? Color.Transparent : Windows8ButtonColors.ButtonFace;
			}

			if (AppearanceBase.ShouldResolve(AppearancePropFlags.BorderColor, ref appearance, ref requestedProps, true))
			{
                borderColor = isPressed ? Windows8ButtonColors.ButtonBorderPressed : isHot ? Windows8ButtonColors.ButtonBorderHot : isDropDownButton ? Color.Transparent : Windows8ButtonColors.ButtonBorder;
			}

			if (AppearanceBase.ShouldResolve(AppearancePropFlags.ForeColor, ref appearance, ref requestedProps, true))
			{
                foreColor = isPressed ? Windows8ButtonColors.ButtonForeColorPressed : isHot ? Windows8ButtonColors.ButtonForeColorHot : isDropDownButton ? Windows8ButtonColors.ButtonForeColorInactive : Windows8ButtonColors.ButtonForeColor;
			}

			// Color.Empty is used as "not resolved" here, so a resolved colour that is itself
			// Color.Empty could never be assigned; every branch above yields a table colour or
			// Transparent.
			if (!newDarkStateBackColor.IsEmpty)
				appearance.BackColor = newDarkStateBackColor;

			if (!borderColor.IsEmpty)
				appearance.BorderColor = borderColor;

			if (!foreColor.IsEmpty)
				appearance.ForeColor = foreColor;
		}

		/// <summary>
		/// Resolves the control-level appearance.
		/// </summary>
		/// <param name="appData">The current appearance data.</param>
		/// <param name="flags">The current appearance flags.</param>
		protected virtual void InitControlAppearance(ref AppearanceData appData,
            ref AppearancePropFlags flags)
		{
			// A null appearance leaves everything unresolved, so the style and default appearances
			// decide.
			if (this.appearance != null)
				this.appearance.MergeData(ref appData, ref flags);
		}

		/// <summary>
		/// Resolves the Windows XP command button appearance into what's provided.
		/// </summary>
		/// <param name="appearanceData"></param>
		/// <param name="requestedProps"></param>
		/// <param name="buttonState"></param>
        public static void ResolveWindowsXPCommandButtonAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState)
		{
			bool isMouseDown = 0 != (buttonState & UIElementButtonState.MouseDown);
			bool isMouseOver = 0 != (buttonState & UIElementButtonState.MouseOver);
			bool isStateButtonDown = 0 != (buttonState & UIElementButtonState.StateButtonDown);

			if ( (requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
				// If the button element's appearance sets the back color, we should not overwrite it.
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false )
			{
				// The gradient is reversed when the button is pressed or toggled on: light to
				// control colour normally, control colour to light when down.
				if ( !isMouseDown && !isStateButtonDown )
					appearanceData.BackColor = SystemColors.ControlLightLight;
				else
					appearanceData.BackColor = SystemColors.Control;

				requestedProps &= ~(AppearancePropFlags.BackColor);
			}

			if ( (requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2 &&
				// If the button element's appearance sets the back color 2, we should not overwrite it.
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false )
			{
				if ( !isMouseDown && !isStateButtonDown )
					appearanceData.BackColor2 = SystemColors.Control;
				else
					appearanceData.BackColor2 = SystemColors.ControlLightLight;

				requestedProps &= ~(AppearancePropFlags.BackColor2);
			}

			if ( (requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle &&
				// If the button element's appearance sets the back gradient style, we should not overwrite it.
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false )
			{
				appearanceData.BackGradientStyle = GradientStyle.Vertical;
				requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
			}

			// The 3D border base follows BackColor2 when a real gradient is in effect and
			// BackColor otherwise. It reads the already resolved values above, so it must stay
			// after the back colour and gradient steps.
			if ( (requestedProps & AppearancePropFlags.BorderColor3DBase) == AppearancePropFlags.BorderColor3DBase &&
				// If the button element's appearance sets the border color 3d base, we should not overwrite it.
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase) == false )
			{
				if ( appearanceData.BackGradientStyle != GradientStyle.None && appearanceData.BackGradientStyle != GradientStyle.Default )
					appearanceData.BorderColor3DBase = appearanceData.BackColor2;
				else
					appearanceData.BorderColor3DBase = appearanceData.BackColor;

				requestedProps &= ~(AppearancePropFlags.BorderColor3DBase);
			}

			// The hover border is set unconditionally, without checking whether BorderColor is
			// requested or already set, so on hover it always overwrites any border colour from
			// the appearance.
			if ( isMouseOver )
			{
				// Without an active OS theme, a fixed orange accent is used.
				appearanceData.BorderColor = XPThemes.IsThemeActive ? XPThemes.Button.ButtonAccentColor : Color.FromArgb(0xf8, 0xb2, 0x30);
				requestedProps &= ~(AppearancePropFlags.BorderColor);
			}
		}

		/// <summary>
		/// Initializes the default appearance for any unresolved flags.
		/// </summary>
		/// <param name="appearanceData"></param>
		/// <param name="requestedProps"></param>
		protected virtual void InitializeDefaultAppearance( ref AppearanceData appearanceData,
			ref AppearancePropFlags requestedProps )
		{
			// Fills properties left unresolved after the style switch. The style-specific defaults
			// come first, and the general BackColor and ForeColor defaults at the end apply only
			// to what those left open.
			UIElementButtonStyle btnStyle = this.ButtonStyle;

			// These gradient defaults give an idle toolbar button the same look as its toolbar,
			// since the hover branches above only apply while hot, pressed or toggled.
			if ( btnStyle == UIElementButtonStyle.Office2003ToolbarButton )
			{
				// Set the normal background gradient color if not previously resolved.
				//
				if ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor &&
					// If the button element's appearance sets the back color, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false )
				{
					appearanceData.BackColor = Office2003Colors.ToolbarGradientLight;
					requestedProps &= ~(AppearancePropFlags.BackColor);
				}

				if (( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle &&
					// If the button element's appearance sets the back gradient style, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false )
				{
					appearanceData.BackGradientStyle = GradientStyle.Vertical;
					requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
				}

				if ( ( requestedProps & AppearancePropFlags.BackColor2 ) == AppearancePropFlags.BackColor2 &&
					// If the button element's appearance sets the back color 2, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false )
				{
					appearanceData.BackColor2 = Office2003Colors.ToolbarGradientDark;
					requestedProps &= ~(AppearancePropFlags.BackColor2);
				}
			}


			if ( btnStyle == UIElementButtonStyle.VisualStudio2005Button )
			{
				// Set the normal background gradient color if not previously resolved.
				//
				if ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor &&
					// If the button element's appearance sets the back color, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false )
				{
					appearanceData.BackColor = VisualStudio2005ColorTable.Colors.ToolbarGradientLight;
					requestedProps &= ~(AppearancePropFlags.BackColor);
				}

				if ( ( requestedProps & AppearancePropFlags.BackColor2 ) == AppearancePropFlags.BackColor2 &&
					// If the button element's appearance sets the back color 2, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false )
				{
					appearanceData.BackColor2 = VisualStudio2005ColorTable.Colors.ToolbarGradientDark;
					requestedProps &= ~(AppearancePropFlags.BackColor2);
				}
							
				if (( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle &&
					// If the button element's appearance sets the back gradient style, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false )
				{
					appearanceData.BackGradientStyle = GradientStyle.Vertical;
					requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
				}
			}

			if ( btnStyle == UIElementButtonStyle.Office2007RibbonButton )
			{
				// Set the normal background gradient color if not previously resolved.
				//
				if ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor &&
					// If the button element's appearance sets the back color, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false )
				{
					appearanceData.BackColor = Office2007ColorTable.Colors.ToolbarGradientLight;
					requestedProps &= ~(AppearancePropFlags.BackColor);
				}

				if (( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle &&
					// If the button element's appearance sets the back gradient style, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false )
				{
					appearanceData.BackGradientStyle = GradientStyle.Vertical;
					requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
				}

				if ( ( requestedProps & AppearancePropFlags.BackColor2 ) == AppearancePropFlags.BackColor2 &&
					// If the button element's appearance sets the back color 2, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false )
				{
					appearanceData.BackColor2 = Office2007ColorTable.Colors.ToolbarGradientDark;
					requestedProps &= ~(AppearancePropFlags.BackColor2);
				}
			}

			if ( btnStyle == UIElementButtonStyle.Office2007ScrollbarButton )
			{
				// Set the normal background gradient color if not previously resolved.
				//
				if ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor &&
					// If the button element's appearance sets the back color, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false )
				{
					appearanceData.BackColor = Office2007ColorTable.Colors.ScrollBarTrackHorizontalBackColor;
					requestedProps &= ~(AppearancePropFlags.BackColor);
				}

				if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle &&
					// If the button element's appearance sets the back gradient style, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false )
				{
					// Must match the idle branch of the Office 2007 scrollbar case, which uses the
					// same scheme test.
					if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black)
						appearanceData.BackGradientStyle = GradientStyle.GlassBottom20;
					else
						appearanceData.BackGradientStyle = GradientStyle.None;
					
					requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
				}

				if ( ( requestedProps & AppearancePropFlags.BackColor2 ) == AppearancePropFlags.BackColor2 &&
					// If the button element's appearance sets the back color 2, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false )
				{
					appearanceData.BackColor2 = Office2007ColorTable.Colors.ScrollBarTrackHorizontalBackColor2;
					requestedProps &= ~(AppearancePropFlags.BackColor2);
				}
			}

			if (btnStyle == UIElementButtonStyle.ScenicRibbonScrollbarButton)
			{
				// Set the normal background gradient color if not previously resolved.
				//
				if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
					// If the button element's appearance sets the back color, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
				{
					appearanceData.BackColor = ScenicRibbonColorTable.Colors.ScrollBarTrackBackColor;
					requestedProps &= ~(AppearancePropFlags.BackColor);
				}

				if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle &&
					// If the button element's appearance sets the back gradient style, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false)
				{
					appearanceData.BackGradientStyle = GradientStyle.None;
					requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
				}
			}

			if ( btnStyle == UIElementButtonStyle.Office2010Button )
			{
				// Set the normal background gradient color if not previously resolved.
				//
				if ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor &&
					// If the button element's appearance sets the back color, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false )
				{
					appearanceData.BackColor = Office2010ColorTable.Colors.ButtonBackColor;
					requestedProps &= ~(AppearancePropFlags.BackColor);
				}

				if (( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle &&
					// If the button element's appearance sets the back gradient style, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false )
				{
					appearanceData.BackGradientStyle = GradientStyle.VerticalBump;
					requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
				}

				if ( ( requestedProps & AppearancePropFlags.BackColor2 ) == AppearancePropFlags.BackColor2 &&
					// If the button element's appearance sets the back color 2, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false )
				{
					appearanceData.BackColor2 = Office2010ColorTable.Colors.ToolbarGradientDark;
					requestedProps &= ~(AppearancePropFlags.BackColor2);
				}
			}

			if ( btnStyle == UIElementButtonStyle.Office2010ScrollbarButton )
			{
				// Set the normal background gradient color if not previously resolved.
				//
				if ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor &&
					// If the button element's appearance sets the back color, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false )
				{
					appearanceData.BackColor = Office2010ColorTable.Colors.ScrollBarTrackBackColor;
					requestedProps &= ~(AppearancePropFlags.BackColor);
				}

				if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) == AppearancePropFlags.BackGradientStyle &&
					// If the button element's appearance sets the back gradient style, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false )
				{
					appearanceData.BackGradientStyle = GradientStyle.None;
					requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
				}
			}

			if (btnStyle == UIElementButtonStyle.Office2013Button)
			{
				// Set the normal background gradient color if not previously resolved.
				//
				if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
					// If the button element's appearance sets the back color, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
				{
					appearanceData.BackColor = Office2013ColorTable.Colors.ButtonBackColor;
					requestedProps &= ~(AppearancePropFlags.BackColor);
				}

				if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle &&
					// If the button element's appearance sets the back gradient style, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false)
				{
					appearanceData.BackGradientStyle = GradientStyle.VerticalBump;
					requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
				}

				if ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2 &&
					// If the button element's appearance sets the back color 2, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false)
				{
					appearanceData.BackColor2 = Office2013ColorTable.Colors.ToolbarGradientDark;
					requestedProps &= ~(AppearancePropFlags.BackColor2);
				}
			}

			if (btnStyle == UIElementButtonStyle.Office2013ScrollbarButton)
			{
				// Set the normal background gradient color if not previously resolved.
				//
				if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
					// If the button element's appearance sets the back color, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
				{
					appearanceData.BackColor = Office2013ColorTable.Colors.ScrollBarTrackBackColor;
					requestedProps &= ~(AppearancePropFlags.BackColor);
				}

				if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle &&
					// If the button element's appearance sets the back gradient style, we should not overwrite it.
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false)
				{
					appearanceData.BackGradientStyle = GradientStyle.None;
					requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
				}
			}

			// Final fallback for every style; derived classes change it through DefaultBackColor
			// and DefaultForeColor.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor &&
				// If the button element's appearance sets the back color, we should not overwrite it.
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false )
			{
				appearanceData.BackColor = this.DefaultBackColor;
				requestedProps &= ~(AppearancePropFlags.BackColor);
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) == AppearancePropFlags.ForeColor &&
				// If the button element's appearance sets the fore color, we should not overwrite it.
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) == false )
			{
				appearanceData.ForeColor = this.DefaultForeColor;
				requestedProps &= ~(AppearancePropFlags.ForeColor);
			}
		}

		/// <summary>
		/// Returns the default back color that is drawn first, occupying the entire area of the button.
		/// </summary>
		protected virtual Color DefaultBackColor
		{
			get
			{
				return SystemColors.Control;
			}
		}

		/// <summary>
		/// Returns the default foreground color that the image element is drawn in.
		/// </summary>
		protected virtual Color DefaultForeColor
		{
			get
			{
				return SystemColors.ControlText;
			}
		}
		/// <summary>
		/// Draws the UIElement's borders using the border style and color information obtained from the color map.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// A button with an image region draws its borders along that region's outline instead
			// of the rectangular bounds.
			if (this.ImageRegion != null && this.ImageRegion.Region != null)
				drawParams.DrawButtonRegion(this.ImageRegion, this.ButtonStyle, this.ButtonState, this.isDefaultButton);
			else
				drawParams.DrawButtonBorders(this.ButtonStyle, this.ButtonState, this.BorderSides, this.Rect, drawParams.InvalidRect, this.isDefaultButton);
		}

		/// <summary>
		/// Called when the mouse enters this UIElement.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			ControlUIElementBase ctlElement = this.ControlElement;			

			// At design time hover state is not tracked, so a designer surface shows no
			// hot-tracking.
			bool inDesignMode = null != this.Control && null != this.Control.Site && this.Control.Site.DesignMode;

			if ( null != ctlElement && ! inDesignMode )
			{
				UIElement exculsiveElement = ctlElement.ElementWithMouseCapture;

				// MouseOver is only set when no element, or this element itself, has mouse
				// capture, so dragging from another pressed element over this button does not
				// highlight it.
				if ( this == exculsiveElement || null == exculsiveElement )
				{
					this.buttonStateValue |= UIElementButtonState.MouseOver;
					
					// Child elements are dirtied only for styles that visibly react to the mouse;
					// others would repaint for nothing.
					if ( this.IsButtonStyleMouseActive )
						this.DirtyChildElements();

					// Even if the style is not mouse active, we still need to fire this
					// because derived classes might care about it.
					//
					this.OnButtonStateChange();
				}
			}

			base.OnMouseEnter();
		}

		/// <summary>
		/// Called when the mouse leaves this UIElement.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			// Cleared unconditionally, even if entering never set it, and children are always
			// dirtied, but the state-change notification is only raised for mouse-active styles.
			this.buttonStateValue &= ~(UIElementButtonState.MouseOver);
			this.DirtyChildElements();

			if ( this.IsButtonStyleMouseActive )
				this.OnButtonStateChange();

			base.OnMouseLeave ();
		}

		/// <summary>
		/// Returns a boolean value indicating whether the element needs special mouse action processing.
		/// </summary>
		/// <remarks>
		/// <para class="body">The general approach taken by the framework when the mouse is within an embeddable element is to fire the mouse move event on the embeddable element. In order to support proper hot tracking without firing down the actual mouse move environment down to the specific UIElement, <b>ButtonUIElementBase</b> overrides this property to change this behavior. If this read only property returns true, the background mouse move processing is fired down to this UIElement so any necessary cleanup could be done (like hot tracking another UIElement).</para>
		/// </remarks>
		protected virtual bool IsButtonStyleMouseActive
		{
			// True when hover or press changes how the button looks, which decides whether mouse
			// moves update MouseOver and whether children are repainted on enter.
			get
			{
				// When used in a toggle button mode, button hottrack
				//
				if (this.ButtonType == UIElementButtonType.Toggle)
					return true;

				ControlUIElementBase ctlElement = this.ControlElement;

				// With OS themes active and supported by the control, every button style is drawn
				// with hover feedback.
				if (XPThemes.ThemesSupported && XPThemes.IsAppThemed && ctlElement.UltraControl.SupportThemes)
					return true;

				// The application style may provide an appearance for the hot tracked or pressed state.
				//
				if (ctlElement.ComponentRole != null && ctlElement.ComponentRole.ResolutionOrder != ResolutionOrder.ControlOnly)
				{
					UIRole role = this.UIRole;
					if (role != null && (role.HasAppearance(RoleState.HotTracked) || role.HasAppearance(RoleState.Pressed)))
						return true;
				}

				// The style is adjusted for the control element before the check, so the answer
				// matches how the button will really be drawn.
				UIElementButtonStyle btnStyle = DrawUtility.AdjustedButtonStyle(this.ButtonStyle, ctlElement);
				
				switch (btnStyle)
				{
					case UIElementButtonStyle.FlatBorderless:
					case UIElementButtonStyle.PopupSoft:
					case UIElementButtonStyle.PopupSoftBorderless:
					case UIElementButtonStyle.Popup:
					case UIElementButtonStyle.PopupBorderless:
					case UIElementButtonStyle.ButtonSoftExtended:
					case UIElementButtonStyle.OfficeXPToolbarButton:// Style Mgr. Integration
					case UIElementButtonStyle.WindowsXPCommandButton:
					case UIElementButtonStyle.Office2003ToolbarButton:
					case UIElementButtonStyle.VisualStudio2005Button:
					case UIElementButtonStyle.Office2007RibbonButton:
					case UIElementButtonStyle.Office2007ScrollbarButton:
					case UIElementButtonStyle.WindowsVistaToolbarButton:
					case UIElementButtonStyle.WindowsVistaButton:
					case UIElementButtonStyle.ScenicRibbonButton:
					case UIElementButtonStyle.ScenicRibbonScrollbarButton:
					case UIElementButtonStyle.Office2010Button:
					case UIElementButtonStyle.Office2010ScrollbarButton:
					case UIElementButtonStyle.Office2013Button:
						case UIElementButtonStyle.Office2013ScrollbarButton:
					case UIElementButtonStyle.Windows8Button:
						return true;
					// Classic styles draw the same whether hovered or not.
					case UIElementButtonStyle.Default:
					case UIElementButtonStyle.Button:
					case UIElementButtonStyle.ButtonSoft:
					case UIElementButtonStyle.Flat:
					case UIElementButtonStyle.Borderless:
					case UIElementButtonStyle.Button3D:
					case UIElementButtonStyle.Button3DOldStyle:
						return false;
					default:
						return false;
				}
			}
		}

		/// <summary>
		/// Called when the mouse moves over this UIElement.
		/// </summary>
		protected internal override void OnMouseMove(MouseEventArgs e)
		{
            // While the mouse is held down MouseOver must keep tracking even for inactive styles,
            // since it decides whether releasing the button counts as a click.
            if ((this.ButtonState & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown || this.IsButtonStyleMouseActive)
                this.VerifyMouseOverButton();


			base.OnMouseMove (e);
		}

		/// <summary>
		/// Called when the left mouse button is pressed down over this element.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="adjustableArea"></param>
		/// <param name="captureMouseForElement"></param>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool
			adjustableArea, ref UIElement captureMouseForElement)
		{
			// Recorded before any early return, so OnClick and OnDoubleClick know which button
			// started the interaction even when the press is passed to the base.
			this.leftButtonDown = e.Button == MouseButtons.Left;

			// If the element is disabled, or the left button was not pressed over it, call the base.
			if ( ! this.Enabled || ! this.Contains(new Point(e.X, e.Y)) || e.Button != MouseButtons.Left )
				return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);

			ControlUIElementBase ctlElement = this.ControlElement;

			// Without a control element or control, the press is neither handled nor passed on.
			if ( null == ctlElement || null == ctlElement.Control )
				return false;

			// If the control already has the focus, then don't attempt to focus it again.
			// 
			if ( ctlElement.Control.CanSelect && !ctlElement.Control.Focused && !ctlElement.Control.ContainsFocus )
			{
				this.OnControlFocus( ref ctlElement );
			}

			// Control.MouseButtons is read again after focusing, because focus handlers may run
			// code in between; if the left button was released meanwhile, the press is abandoned.
			if ( (Control.MouseButtons & MouseButtons.Left) != 0 && this.CanClickButton )
			{
				// Capturing the mouse makes the mouse-up come back to this element even if the
				// pointer leaves it, which is what lets OnMouseUp decide whether the release
				// completes a click.
				captureMouseForElement = this;
				this.buttonStateValue |= UIElementButtonState.MouseDownAndOver;
				this.DirtyChildElements();

				this.OnButtonStateChange();

				return true;
			}

			// The press is not kept when the button cannot be clicked, so the following OnClick
			// does nothing.
			this.leftButtonDown = false;

			return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);
		}

		/// <summary>
		/// Invalidates the area affected by a change of the button state.
		/// </summary>
		protected virtual void InvalidateBtnStateArea( )
		{
			this.Invalidate( );
		}

		/// <summary>
		/// On control focus.
		/// </summary>
		/// <param name="controlElement"></param>
		protected virtual void OnControlFocus( ref ControlUIElementBase controlElement )
		{	
			try
			{
				// The outer catch covers the key comparison and Utilities.FocusControl as well, so
				// any exception during focusing is ignored and the button still goes on to capture
				// the mouse.
				if ( DisposableObject.HasSamePublicKey( controlElement.Control.GetType( ) ) )
					Utilities.FocusControl( controlElement.Control );
				else
				{
					try
					{
						controlElement.Control.Focus( );
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Gets a value indicating whether the button can be clicked.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>CanClickButton</b> property is a read-only property that returns a Boolean value indicating whether the button can be clicked. By default this method returns the value of the control's <seealso cref="ButtonUIElementBase.Enabled"/> property.</p>
		/// </remarks>
		protected internal virtual bool CanClickButton
		{
			get
			{
				return this.Enabled;
			}
		}

		/// <summary>
		/// Called when a mouse up event occurs on this UIElement.
		/// </summary>
		/// <param name="e"></param>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			// Only middle-button releases are passed on to the base.
			if ( (e.Button & MouseButtons.Middle) != MouseButtons.None )
				base.OnMouseUp( e );

			// The release counts as a click only if the mouse was still down and over the button;
			// releasing after dragging off cancels the press so OnClick will ignore it.
			bool cancelCapture = ! ( ( this.ButtonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver );

			if ( cancelCapture )
				this.leftButtonDown = false;

			// Clears MouseDown and MouseOver, then re-reads whether the mouse is over the button,
			// so hover is restored correctly after the release.
			this.ResetCaptureFlags();


			return cancelCapture;
		}

		/// <summary>
		/// Resets all capture surface related flags.
		/// </summary>
		protected void ResetCaptureFlags()
		{
			this.ResetButtonState();
		}

		/// <summary>
		/// Called when mouse capture is released for theis element.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			// Capture ended without a mouse-up, for example through TerminateCapture when the
			// button is disabled; the press is forgotten so no click follows.
			this.ResetCaptureFlags();
			this.leftButtonDown = false;
		}

		/// <summary>
		/// Invokes the <see cref="ButtonUIElementBase.ElementClick"/> event.
		/// </summary>

		public void FireClickEvent()
		{
			// Copied to a local first so a handler removed on another thread cannot turn the
			// delegate null between the test and the call.
			UIElementEventHandler temp = this.elementClickDelegate;

			if ( temp != null )
			{
				// Don't fire the click event if there is no control because it
				// could cause an exception otherwise.
				//
				Control control = this.Control;
				if ( null != control )
					temp( control, new UIElementEventArgs(this) );
			}
		}

		/// <summary>
		/// Gets or sets the appearance used by the button.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>Appearance</b> property is a read/write property that allows you to access the object's <see cref="AppearanceBase">appearance object</see> that determine how it is drawn. For example, the BackColor of the button is determined by this property by reading the BackColor of the appearance. If not object is provided in the property, the default drawing mechanism will be used.</p>	
		///	<p class="body">Setting this property to a new <b>appearance</b> object instance will not change the original object. For example, if two button objects both share an appearance since their <b>ShareAppearance</b> property was set to true and then one of the button objects has its <b>appearance</b> property set to a new object, the other button object's <b>appearance</b> will not change.</p>
		/// </remarks>
		public AppearanceBase Appearance
		{
			get
			{
				return this.appearance;
			}
			set
			{
				// Replacing the reference only; the previous appearance object is left untouched,
				// as the remarks describe. Repaint is skipped while the parent is drawing.
				if ( value != this.appearance )
				{
					this.appearance = value;
					if ( ! this.Parent.IsDrawing )
						this.Invalidate( false );
				}
			}
		}

		/// <summary>
		/// Gets a value that indicates how the button will be drawn.
		/// </summary>
		public virtual UIElementButtonStyle ButtonStyle
		{
			get
			{
				return StyleUtilities.GetResolvedButtonStyle( this, UIElementButtonStyle.Default, UIElementButtonStyle.Button );
			}
		}

		/// <summary>
		/// Gets or sets a value indicating if hot tracking is enabled for this UIElement.
		/// </summary>
		/// <remarks>
		/// <p> Note: For the IsMouseOver and IsMouseDown states, hot tracking is always on.</p>
		/// </remarks>
		public bool HotTracking
		{
			get
			{
				return this.hotTracking;
			}
			set
			{
				this.hotTracking = value;
			}
		}

		/// <summary>
		/// Gets a value that indicates the current button state.
		/// </summary>
		/// <remarks>
		/// <para class="body">The <b>ButtonState</b> property returns a <see cref="UIElementButtonState"/> value that indicates the current state of the button. This state is used in conjunction with style-related properties of the control (such as <see cref="UltraWinEditors.UltraButton.ButtonStyle"/> in <see cref="UltraWinEditors.UltraButton"/>) to determine how the button is painted. </para>
		/// <para class="body">The <see cref="UIElementButtonState"/> enumeration has values that can specify the following button states:</para>
		/// <ul>
		/// <li><see cref="UIElementButtonState.StateButtonDown"/> - The button is toggled on, or "down", as indicated by the button's <see cref="IsChecked"/> property being True.</li>
		/// <li><see cref="UIElementButtonState.MouseDown"/> - The button is "down" as a result of the user pressing the primary (usually the left) mouse button.</li>
		/// <li><see cref="UIElementButtonState.MouseOver"/> - The user is pointing at the button with the mouse pointer.</li>
		/// </ul>
		/// <p>The <b>UIElementButtonState</b> enumeration provides a number of combinations of the above flags.</p>
		/// </remarks>
		public virtual UIElementButtonState ButtonState
		{
			get
			{
				UIElementButtonState buttonState = this.buttonStateValue;

				// Inactive is derived from Enabled on every read and is never stored; the setter
				// strips it so it cannot get stuck in buttonStateValue.
				if (!this.Enabled)
					buttonState |= UIElementButtonState.Inactive;

				// With hot tracking off, MouseOver is reported only while the mouse is down, so a
				// pressed button still shows pressed-and-over while idle hover shows nothing.
				if (this.hotTracking == false && (buttonState & UIElementButtonState.MouseDown) == 0)
					buttonState &= ~UIElementButtonState.MouseOver;

				return buttonState;
			}
			set
			{
				// Compared before Inactive is stripped, so setting a value equal to the stored one
				// plus Inactive still invalidates and notifies.
				if ((value != this.buttonStateValue))
				{
					value &= ~UIElementButtonState.Inactive;
					this.buttonStateValue = value;
					// Children are invalidated too (Invalidate(true)) since their look depends on
					// the state.
					if (!this.IsDrawing)
						this.Invalidate(true);
					this.OnButtonStateChange();
				}
			}
		}

		/// <summary>
		/// Resets the button state.
		/// </summary>
        protected virtual void ResetButtonState()
		{
			// StateButtonDown and Indeterminate survive a reset; only transient mouse flags are
			// cleared.
			this.buttonStateValue &= ~( UIElementButtonState.MouseDown | UIElementButtonState.MouseOver );
			this.VerifyMouseOverButton();
		}

		/// <summary>
		/// Verifies the mouse over button.
		/// </summary>
		protected void VerifyMouseOverButton()
		{
			ControlUIElementBase controlElement = this.ControlElement;

			Control control = null;
			if ( null != controlElement )
                control = controlElement.Control;

			UIElementButtonState oldButtonState = this.buttonStateValue;

			// With no usable window every flag is cleared, including StateButtonDown and
			// Indeterminate, so check state and buttonStateValue can disagree until the check
			// state is set again.
			if ( null == control || control.IsDisposed || control.Disposing || ! control.IsHandleCreated )
			{
				this.buttonStateValue = 0;
			}
			else if ( ! control.Visible )
			{
				this.buttonStateValue &= ~ (UIElementButtonState.MouseOver | UIElementButtonState.MouseDown);
			}
			else if ( !control.Enabled || !this.Enabled )
			{
				this.buttonStateValue &= ~ (UIElementButtonState.MouseOver | UIElementButtonState.MouseDown);
			}
			else
			{
				// Position comes from the control element rather than the current mouse event, so
				// this can be called from places with no event arguments, such as after capture
				// ends.
				Point currentMousePos = controlElement.CurrentMousePosition;

				// If the mouse is over the button, set the flag saying so
				if ( this.Contains(currentMousePos) )
					this.buttonStateValue |= UIElementButtonState.MouseOver;
				// The mouse is no longer over the button, so remove the indication
				else
					this.buttonStateValue &= ~ UIElementButtonState.MouseOver;
			}

			// If the state has changed we want to redraw
			if (this.buttonStateValue != oldButtonState)
			{
				this.Invalidate( );
				this.OnButtonStateChange( );
			}
		}

		/// <summary>
		/// Returns the rectangle that is smaller than the Rect property value by the border 
		/// size.
		/// </summary>
		public virtual System.Drawing.Rectangle RectInsideButtonBorders
		{
			get
			{
				// Pass in the element so that any padding can be taken into account.
				Rectangle clientRect = DrawUtility.CalculateSmallestButtonClientRect(this.ButtonStyle, Rect, this);

				// The extra one-pixel inset leaves room for the default-button outline on every
				// side. Example: a 75 by 23 client rectangle becomes 73 by 21.
				if (reserveDefaultOutlineSpace == true)
					clientRect.Inflate(-1,-1);

				return clientRect;
			}
		}

		/// <summary>
		/// Gets the rectangle that is smaller than the Rect property value by the border size and adjusted for RTL (like the DrawingRect).
		/// </summary>
		public System.Drawing.Rectangle DrawingRectInsideButtonBorders
		{
			get
			{
				// The right-to-left adjustment is applied before zooming, matching how DrawingRect
				// is computed.
				Rectangle rect = this.AdjustRectForRightToLeft(this.RectInsideButtonBorders);
				return this.AdjustRectForZooming(rect);
			}
		}

		/// <summary>
		/// Calculates and returns the sizes of the various border.
		/// </summary>
		/// <param name="style"></param>
		/// <param name="sides"></param>
		/// <returns></returns>
		public override UIElementBorderWidths GetBorderWidths( UIElementBorderStyle style, Border3DSide sides )
		{
			UIElementButtonStyle actualStyle = this.ButtonStyle;

			// Ignores the given style and sides argument use only; the button style decides the
			// widths, and they may differ per button state.
			return DrawUtility.CalculateButtonBorderWidths( actualStyle, this.ButtonState, sides, this, false );
		}

		/// <summary>
		/// When set to true, the capture associated with this object will be aborted when the user presses Escape key.
		/// </summary>
		public override bool CancelCaptureOnEscape
		{
			get
			{
				// Escape never aborts the capture on a pressed button.
				return false;
			}
		}



		#endregion		//	Public members and Properties

		#region Overrides

		/// <summary>
		/// Called when a double-click of the left mouse button is performed on this element.
		/// </summary>
		/// <param name="adjustableArea"></param>
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			// A double-click that started with the left button is treated as a second click, so
			// rapid clicks toggle a toggle button twice instead of being swallowed, and then the
			// embeddable owner, if any, is told of the double-click.
			if ( this.leftButtonDown )
			{
				this.OnClick( );

				EmbeddableUIElementBase owner = (EmbeddableUIElementBase)this.GetAncestor( typeof( EmbeddableUIElementBase ) );
				if ( owner != null )
					owner.RaiseDoubleClickEvent( this, true );
			}
			else
				base.OnDoubleClick( adjustableArea );
		}

		/// <summary>
		/// Gets a value that determines if the mouse is within the control.
		/// </summary>
		public bool IsMouseOver
		{
			get
			{
				// With hot tracking off, hover is only reported while the mouse is down, matching
				// ButtonState.
				if ( !this.hotTracking && !this.IsMouseDown )
					return false;

				return ( this.buttonStateValue & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;
			}
		}

		/// <summary>
		/// Gets a value that determines if the mouse is currently pressed.
		/// </summary>
		public bool IsMouseDown
		{
			get
			{
				return ( this.buttonStateValue & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown;
			}
		}


		/// <summary>
		/// Gets a value that determines if the mouse is pressed and within the control.
		/// </summary>
		public bool IsMouseDownAndOver
		{
			get
			{
				// Without hot tracking this falls back to IsMouseOver, which already requires the
				// mouse to be down.
				if ( !this.hotTracking )
				{
					if ( this.IsMouseDown )
						return this.IsMouseOver;

					return false;
				}

				return ( this.buttonStateValue & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver;
			}
		}

		/// <summary>
		/// Gets a value that determines if the button is toggled on.
		/// </summary>
		public bool IsStateButtonDown
		{
			get
			{
				return ( this.buttonStateValue & UIElementButtonState.StateButtonDown ) == UIElementButtonState.StateButtonDown;
			}
		}

		/// <summary>
		/// Returns or sets whether this element is enabled.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				// Disabling the button while it is being pressed ends the capture, which calls
				// OnCaptureAborted and prevents a click on release.
				base.Enabled = value;
				if (!value)
				{
					ControlUIElementBase controlUIElement = ControlElement;
					if (controlUIElement != null && controlUIElement.ElementWithMouseCapture == this)
						controlUIElement.TerminateCapture();
				}
			}
		}

		#endregion // Overrides

		#region Public Properties

		/// <summary>
		/// Gets or sets whether the button is a default button, which affects how it is drawn.
		/// </summary>
		public bool IsDefaultButton
		{
			get
			{
				return this.isDefaultButton;
			}
			set
			{
				this.isDefaultButton = value;
			}
		}

		/// <summary>
		/// Returns or sets a boolean indicating whether this button UIElement will reserve space around its border for the 'default button' thick outline used by the OS. If set to false, this button will draw at its normal size. If true, this button's normal bounds will be inset by 1 pixel around all sides to provide a 1 pixel 'frame' around the button.
		/// </summary>
		public bool ReserveDefaultButtonArea
		{
			get
			{
				return this.reserveDefaultOutlineSpace;
			}
			set
			{
				// Only read by RectInsideButtonBorders; changing it does not invalidate, so the
				// new inset appears on the next layout or paint.
				this.reserveDefaultOutlineSpace = value;
			}
		}

		/// <summary>
		/// Gets or sets the image region.
		/// </summary>
		public ImageRegion ImageRegion
		{
			get
			{
				return this.imageRegion;
			}
			set
			{
				// Setting the same region again does nothing; otherwise children are dirtied, with
				// invalidation only when not already drawing.
				if ( this.imageRegion == value )
					return;

				this.imageRegion = value;

				bool isDrawing = this.IsDrawing;
				this.DirtyChildElements( !isDrawing );
			}
		}

		/// <summary>
		/// Contains the allocated client area in which all the UIElements, this element contains, are drawn.
		/// </summary>
		public override Region Region
		{
			get
			{
				Region region = null;
				// The image region is stored relative to the element's top left, so a copy is
				// moved to client coordinates and clipped to Rect. The caller gets a new clone on
				// every call.
				if ( this.ImageRegion != null && this.ImageRegion.Region != null )
				{
					region = this.ImageRegion.Region.Clone( );

					Rectangle rect = this.Rect;
					region.Translate( rect.X, rect.Y );

					region.Intersect( rect );
				}
				else
					region = base.Region;

				return region;
			}
		}

		/// <summary>
		/// Determines whether the point (in client coordinates) is within this UIElement.
		/// </summary>
		/// <param name="point">Point to check if it's within the element.</param>
		/// <param name="ignoreClipping">Specifies whether to ignore clipping that the element might have applied to itself.</param>
		/// <returns>Returns true if the point is within the region of this UIElement.</returns>
		public override bool Contains( System.Drawing.Point point, bool ignoreClipping )
		{
			bool retVal = base.Contains( point, ignoreClipping );

			if ( ! retVal )
				return false;

			// Outside the rectangle the result is already false; inside it, a region-shaped button
			// only accepts points the region covers, so clicks on transparent corners miss the
			// button.
			if ( this.ImageRegion == null || this.ImageRegion.Region == null )
				return retVal;

			Rectangle rect = this.Rect;
			// Point is a struct, so the offset only changes the local copy passed in.
			point.Offset( -rect.X, -rect.Y );
			return this.ImageRegion.Region.IsVisible( point );
		}

		/// <summary>
		/// Returns true if there is something special to apply
		/// to the clip region of this element.
		/// </summary>
		protected override bool ClipSelf
		{
			get
			{
				// Any image region, even one whose Region is null, turns on self-clipping.
				if ( this.ImageRegion != null )
					return true;

				return base.ClipSelf;
			}
		}

		#endregion // Public Properties

		/// <summary>
		/// Returns the ui role of the UIElement. To make use of it, derived classes will need to
		/// override RoleName, UIRoleKey and possibly the OverridesRole property to return
		/// the role name, some kind of a key and for elements that have any sub elements to
		/// return true. See <see cref="Infragistics.Win.AppStyling.UIRole.ElementRole"/> for additional information.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// The role cache is a value type; it is built lazily on first use with the role
				// name "Button" and kept for later calls.
				if ( this.roleCache.IsEmpty )
					this.roleCache = new Infragistics.Win.AppStyling.UIRoleCache( this, "Button" );

				return this.roleCache.Role;
			}
		}

		/// <summary>
		/// Returns true when the element is in a pressed state.
		/// </summary>
		public virtual bool IsPressed
		{
			get
			{
				UIElementButtonState buttonState = this.buttonStateValue;

				// Without hot tracking, the mouse over state only counts while the mouse is down.
				//
				if ( ! this.hotTracking && 0 == ( buttonState & UIElementButtonState.MouseDown ) )
					buttonState &= ~UIElementButtonState.MouseOver;

				return Utilities.IsPressed( buttonState );
			}
		}

		/// <summary>
		/// Returns true when the mouse is hovering over the element. This is a shortcut to 
		/// <i>(this.ButtonState &amp; UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver</i>.
		/// </summary>
		public bool IsHotTracked
		{
			get
			{
				UIElementButtonState buttonState = this.buttonStateValue;

				// Without hot tracking, the mouse over state only counts while the mouse is down.
				//
				if ( ! this.hotTracking && 0 == ( buttonState & UIElementButtonState.MouseDown ) )
					buttonState &= ~UIElementButtonState.MouseOver;

				return Utilities.IsHotTracked( buttonState );
			}
		}

		#region ResolveButtonAppearance Methods

		/// <summary>
		/// Resolves the Office 2007 ribbon button appearance into what's provided.
		/// </summary>
		public static void ResolveOffice2007RibbonButtonAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps,
			bool enabled, bool isMouseDown, bool isStateButton, bool isStateButtonDown, bool isMouseOver)
		{
			ResolveOffice2007RibbonButtonAppearance(ref appearanceData, ref requestedProps,
				enabled, isMouseDown, isStateButton, isStateButtonDown, isMouseOver, GradientStyle.GlassTop50Bright);
		}

		/// <summary>
		/// Resolves the Office 2007 ribbon button appearance into what's provided, using the given gradient style for active states.
		/// </summary>
		public static void ResolveOffice2007RibbonButtonAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps,
			bool enabled, bool isMouseDown, bool isStateButton, bool isStateButtonDown, bool isMouseOver, GradientStyle activeGradientStyle)
		{
			Color backColor = Office2007ColorTable.Colors.ButtonBackColor;
			Color backColor2 = Color.Empty;
			Color foreColor = Office2007ColorTable.Colors.ButtonForeColor;
			Color borderColor = Color.Transparent;
			Color borderColor2 = Color.Transparent;
			Color innerBorderColor = Color.Transparent;
			GradientStyle gradientStyle = GradientStyle.Default;

			// Pressed requires both flags; a mouse held down after leaving the button is drawn as
			// not pressed.
			bool isPressed = isMouseDown && isMouseOver;

			// Disabled buttons change only the fore colour; back colours, borders and gradient
			// keep their idle defaults.
			if (!enabled)
			{
				foreColor = Office2007ColorTable.Colors.ButtonForeColorDisabled;
			}
			else if (isPressed)
			{
				foreColor = Office2007ColorTable.Colors.ButtonForeColorHighlight;
				backColor = Office2007ColorTable.Colors.ButtonPressedGradientDark;
				backColor2 = Office2007ColorTable.Colors.ButtonPressedGradientLight;
				gradientStyle = activeGradientStyle;
				borderColor = Office2007ColorTable.Colors.ButtonPressedBorderGradientDark;
				borderColor2 = Office2007ColorTable.Colors.ButtonPressedBorderGradientLight;
				innerBorderColor = Office2007ColorTable.Colors.ButtonPressedBorderInner;
			}
			else if (!isStateButton || !isStateButtonDown)
			{
				if (isMouseOver)
				{
					foreColor = Office2007ColorTable.Colors.ButtonForeColorHighlight;
					backColor = Office2007ColorTable.Colors.ButtonHighlightGradientDark;
					backColor2 = Office2007ColorTable.Colors.ButtonHighlightGradientLight;
					gradientStyle = activeGradientStyle;
					borderColor = Office2007ColorTable.Colors.ButtonHighlightBorderGradientDark;
					borderColor2 = Office2007ColorTable.Colors.ButtonHighlightBorderGradientLight;
					innerBorderColor = Office2007ColorTable.Colors.ButtonHighlightBorderInner;
				}
			}
			else if (isMouseOver)
			{
				foreColor = Office2007ColorTable.Colors.ButtonForeColorHighlight;
				backColor = Office2007ColorTable.Colors.ButtonHighlightCheckedGradientDark;
				backColor2 = Office2007ColorTable.Colors.ButtonHighlightCheckedGradientLight;
				gradientStyle = activeGradientStyle;
				borderColor = Office2007ColorTable.Colors.ButtonHighlightCheckedBorderGradientDark;
				borderColor2 = Office2007ColorTable.Colors.ButtonHighlightCheckedBorderGradientLight;
				innerBorderColor = Office2007ColorTable.Colors.ButtonHighlightCheckedBorderInner;
			}
			else
			{
				foreColor = Office2007ColorTable.Colors.ButtonForeColorHighlight;
				backColor = Office2007ColorTable.Colors.ButtonCheckedGradientDark;
				backColor2 = Office2007ColorTable.Colors.ButtonCheckedGradientLight;
				gradientStyle = activeGradientStyle;
				borderColor = Office2007ColorTable.Colors.ButtonCheckedBorderGradientDark;
				// The checked state uses the dark border colour for both border colours.
				borderColor2 = Office2007ColorTable.Colors.ButtonCheckedBorderGradientDark;
				innerBorderColor = Office2007ColorTable.Colors.ButtonCheckedBorderInner;
			}

			if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
			{
				appearanceData.BackColor = backColor;
				requestedProps &= ~(AppearancePropFlags.BackColor);
			}

			if ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2 &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false)
			{
				appearanceData.BackColor2 = backColor2;
				requestedProps &= ~(AppearancePropFlags.BackColor2);
			}

			if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false)
			{
				appearanceData.BackGradientStyle = gradientStyle;
				requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
			}

			if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
			{
				appearanceData.BorderColor = borderColor;
				requestedProps &= ~(AppearancePropFlags.BorderColor);
			}

			if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2 &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) == false)
			{
				appearanceData.BorderColor2 = borderColor2;
				requestedProps &= ~(AppearancePropFlags.BorderColor2);
			}

			if ((requestedProps & AppearancePropFlags.BorderColor3DBase) == AppearancePropFlags.BorderColor3DBase &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase) == false)
			{
				appearanceData.BorderColor3DBase = innerBorderColor;
				requestedProps &= ~(AppearancePropFlags.BorderColor3DBase);
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) == false)
			{
				appearanceData.ForeColor = foreColor;
				requestedProps &= ~(AppearancePropFlags.ForeColor);
			}
		}

		/// <summary>
		/// Resolves the scenic ribbon button appearance into what's provided.
		/// </summary>
		public static void ResolveScenicRibbonButtonAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps,
			bool enabled, bool isMouseDown, bool isStateButton, bool isStateButtonDown, bool isMouseOver)
		{
			ResolveScenicRibbonButtonAppearance(ref appearanceData, ref requestedProps,
				enabled, isMouseDown, isStateButton, isStateButtonDown, isMouseOver, GradientStyle.GlassTop50Bright);
		}

		/// <summary>
		/// Resolves the scenic ribbon button appearance into what's provided, using the given gradient style for active states.
		/// </summary>
		public static void ResolveScenicRibbonButtonAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps,
			bool enabled, bool isMouseDown, bool isStateButton, bool isStateButtonDown, bool isMouseOver, GradientStyle activeGradientStyle)
		{
			Color backColor = ScenicRibbonColorTable.Colors.ButtonBackColor;
			Color backColor2 = Color.Empty;
			Color foreColor = ScenicRibbonColorTable.Colors.ToolForecolor;
			Color borderColor = Color.Transparent;
			GradientStyle gradientStyle = GradientStyle.Default;

			bool isPressed = isMouseDown && isMouseOver;

			if (!enabled)
			{
				foreColor = ScenicRibbonColorTable.Colors.ButtonForeColorDisabled;
			}
			else if (isPressed)
			{
				backColor = ScenicRibbonColorTable.Colors.ButtonPressedGradientDark;
				backColor2 = ScenicRibbonColorTable.Colors.ButtonPressedGradientLight;
				gradientStyle = activeGradientStyle;
				borderColor = ScenicRibbonColorTable.Colors.ButtonPressedBorderColor;
			}
			else if (!isStateButton || !isStateButtonDown)
			{
				if (isMouseOver)
				{
					backColor = ScenicRibbonColorTable.Colors.ButtonHighlightGradientDark;
					backColor2 = ScenicRibbonColorTable.Colors.ButtonHighlightGradientLight;
					gradientStyle = activeGradientStyle;
					borderColor = ScenicRibbonColorTable.Colors.ButtonHighlightBorderColor;
				}
			}
			else if (isMouseOver)
			{
				backColor = ScenicRibbonColorTable.Colors.ButtonHighlightCheckedGradientDark;
				backColor2 = ScenicRibbonColorTable.Colors.ButtonHighlightCheckedGradientLight;
				gradientStyle = activeGradientStyle;
				borderColor = ScenicRibbonColorTable.Colors.ButtonHighlightCheckedBorderColor;
			}
			else
			{
				backColor = ScenicRibbonColorTable.Colors.ButtonCheckedGradientDark;
				backColor2 = ScenicRibbonColorTable.Colors.ButtonCheckedGradientLight;
				gradientStyle = activeGradientStyle;
				borderColor = ScenicRibbonColorTable.Colors.ButtonCheckedBorderColor;
			}

			if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
			{
				appearanceData.BackColor = backColor;
				requestedProps &= ~(AppearancePropFlags.BackColor);
			}

			if ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2 &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false)
			{
				appearanceData.BackColor2 = backColor2;
				requestedProps &= ~(AppearancePropFlags.BackColor2);
			}

			if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false)
			{
				appearanceData.BackGradientStyle = gradientStyle;
				requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
			}

			if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
			{
				appearanceData.BorderColor = borderColor;
				requestedProps &= ~(AppearancePropFlags.BorderColor);
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) == false)
			{
				appearanceData.ForeColor = foreColor;
				requestedProps &= ~(AppearancePropFlags.ForeColor);
			}
		}

		/// <summary>
		/// Resolves the Office 2010 button appearance into what's provided.
		/// </summary>
		public static void ResolveOffice2010ButtonAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps,
			bool enabled, bool isMouseDown, bool isStateButton, bool isStateButtonDown, bool isMouseOver)
		{
			ResolveOffice2010ButtonAppearance(ref appearanceData, ref requestedProps,
				enabled, isMouseDown, isStateButton, isStateButtonDown, isMouseOver, GradientStyle.GlassBottom20);
		}

		/// <summary>
		/// Resolves the Office 2010 button appearance into what's provided, using the given gradient style for active states.
		/// </summary>
		public static void ResolveOffice2010ButtonAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps,
			bool enabled, bool isMouseDown, bool isStateButton, bool isStateButtonDown, bool isMouseOver, GradientStyle activeGradientStyle)
		{
			// BackColor and BackColor2 are named the other way round from the Office 2007
			// resolver: the idle button colour goes to BackColor2 while BackColor stays
			// transparent.
			Color backColor2 = Office2010ColorTable.Colors.ButtonBackColor;
			Color backColor = Color.Transparent;
			Color foreColor = Office2010ColorTable.Colors.ToolForecolor;
			Color borderColor = Color.Transparent;
			Color innerBorderColor = Color.Transparent;
			GradientStyle gradientStyle = GradientStyle.Default;

			bool isPressed = isMouseDown && isMouseOver;

			if (!enabled)
			{
				foreColor = Office2010ColorTable.Colors.ButtonForeColorDisabled;
			}
			else if (isPressed)
			{
				backColor2 = Office2010ColorTable.Colors.ButtonPressedGradientLight;
				backColor = Office2010ColorTable.Colors.ButtonPressedGradientDark;
				// Pressed uses a fixed backward diagonal gradient, ignoring activeGradientStyle.
				gradientStyle = GradientStyle.BackwardDiagonal;
				borderColor = Office2010ColorTable.Colors.ButtonPressedBorderColor;
				innerBorderColor = Office2010ColorTable.Colors.ButtonPressedBorderInner;
			}
			else if (!isStateButton || !isStateButtonDown)
			{
				if (isMouseOver)
				{
					backColor2 = Office2010ColorTable.Colors.ButtonHighlightGradientDark;
					backColor = Office2010ColorTable.Colors.ButtonHighlightGradientLight;
					gradientStyle = activeGradientStyle;
					borderColor = Office2010ColorTable.Colors.ButtonHighlightBorderColor;
					innerBorderColor = Office2010ColorTable.Colors.ButtonHighlightBorderInner;
				}
			}
			else if (isMouseOver)
			{
				backColor2 = Office2010ColorTable.Colors.ButtonHighlightCheckedGradientDark;
				backColor = Office2010ColorTable.Colors.ButtonHighlightCheckedGradientLight;
				gradientStyle = activeGradientStyle;
				borderColor = Office2010ColorTable.Colors.ButtonHighlightCheckedBorderColor;
				innerBorderColor = Office2010ColorTable.Colors.ButtonHighlightCheckedBorderInner;
			}
			else
			{
				backColor2 = Office2010ColorTable.Colors.ButtonCheckedGradientDark;
				backColor = Office2010ColorTable.Colors.ButtonCheckedGradientLight;
				// The checked state sets no inner border colour, so it stays transparent.
				gradientStyle = activeGradientStyle;
				borderColor = Office2010ColorTable.Colors.ButtonCheckedBorderColor;
			}

			if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
			{
				appearanceData.BackColor = backColor;
				requestedProps &= ~(AppearancePropFlags.BackColor);
			}

			if ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2 &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false)
			{
				appearanceData.BackColor2 = backColor2;
				requestedProps &= ~(AppearancePropFlags.BackColor2);
			}

			if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false)
			{
				appearanceData.BackGradientStyle = gradientStyle;
				requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
			}

			if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
			{
				appearanceData.BorderColor = borderColor;
				requestedProps &= ~(AppearancePropFlags.BorderColor);
			}

			if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2 &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) == false)
			{
				appearanceData.BorderColor2 = innerBorderColor;
				requestedProps &= ~(AppearancePropFlags.BorderColor2);
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) == false)
			{
				appearanceData.ForeColor = foreColor;
				requestedProps &= ~(AppearancePropFlags.ForeColor);
			}
		}

		/// <summary>
		/// Resolves the Office 2013 button appearance into what's provided.
		/// </summary>
		public static void ResolveOffice2013ButtonAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps,
			bool enabled, bool isMouseDown, bool isStateButton, bool isStateButtonDown, bool isMouseOver)
		{
			ResolveOffice2013ButtonAppearance(ref appearanceData, ref requestedProps,
				enabled, isMouseDown, isStateButton, isStateButtonDown, isMouseOver, GradientStyle.GlassBottom20);
		}

		/// <summary>
		/// Resolves the Office 2013 button appearance into what's provided, using the given gradient style for active states.
		/// </summary>
		public static void ResolveOffice2013ButtonAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps,
			bool enabled, bool isMouseDown, bool isStateButton, bool isStateButtonDown, bool isMouseOver, GradientStyle activeGradientStyle)
		{
			Color backColor2 = Office2013ColorTable.Colors.ButtonBackColor;
			Color backColor = Color.Transparent;
			Color foreColor = Office2013ColorTable.Colors.ToolForecolor;
			Color borderColor = Color.Transparent;
			Color innerBorderColor = Color.Transparent;
			GradientStyle gradientStyle = GradientStyle.Default;

			bool isPressed = isMouseDown && isMouseOver;

			if (!enabled)
			{
				foreColor = Office2013ColorTable.Colors.ButtonForeColorDisabled;
			}
			else if (isPressed)
			{
				backColor2 = Office2013ColorTable.Colors.ButtonPressedGradientLight;
				backColor = Office2013ColorTable.Colors.ButtonPressedGradientDark;
				gradientStyle = GradientStyle.BackwardDiagonal;
				borderColor = Office2013ColorTable.Colors.ButtonPressedBorderColor;
				innerBorderColor = Office2013ColorTable.Colors.ButtonPressedBorderInner;
			}
			else if (!isStateButton || !isStateButtonDown)
			{
				if (isMouseOver)
				{
					backColor2 = Office2013ColorTable.Colors.ButtonHighlightGradientDark;
					backColor = Office2013ColorTable.Colors.ButtonHighlightGradientLight;
					gradientStyle = activeGradientStyle;
					borderColor = Office2013ColorTable.Colors.ButtonHighlightBorderColor;
					innerBorderColor = Office2013ColorTable.Colors.ButtonHighlightBorderInner;
				}
			}
			else if (isMouseOver)
			{
				backColor2 = Office2013ColorTable.Colors.ButtonHighlightCheckedGradientDark;
				backColor = Office2013ColorTable.Colors.ButtonHighlightCheckedGradientLight;
				gradientStyle = activeGradientStyle;
				borderColor = Office2013ColorTable.Colors.ButtonHighlightCheckedBorderColor;
				innerBorderColor = Office2013ColorTable.Colors.ButtonHighlightCheckedBorderInner;
			}
			else
			{
				backColor2 = Office2013ColorTable.Colors.ButtonCheckedGradientDark;
				backColor = Office2013ColorTable.Colors.ButtonCheckedGradientLight;
				gradientStyle = activeGradientStyle;
				borderColor = Office2013ColorTable.Colors.ButtonCheckedBorderColor;
			}

			if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
			{
				appearanceData.BackColor = backColor;
				requestedProps &= ~(AppearancePropFlags.BackColor);
			}

			if ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2 &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false)
			{
				appearanceData.BackColor2 = backColor2;
				requestedProps &= ~(AppearancePropFlags.BackColor2);
			}

			if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false)
			{
				appearanceData.BackGradientStyle = gradientStyle;
				requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
			}

			if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
			{
				appearanceData.BorderColor = borderColor;
				requestedProps &= ~(AppearancePropFlags.BorderColor);
			}

			if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2 &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) == false)
			{
				appearanceData.BorderColor2 = innerBorderColor;
				requestedProps &= ~(AppearancePropFlags.BorderColor2);
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) == false)
			{
				appearanceData.ForeColor = foreColor;
				requestedProps &= ~(AppearancePropFlags.ForeColor);
			}
		}

		/// <summary>
		/// Resolves the Windows Vista button appearance into what's provided.
		/// </summary>
		public static void ResolveWindowsVistaButtonAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps,
			bool enabled, bool isMouseDown, bool isStateButton, bool isStateButtonDown, bool isMouseOver)
		{
			WindowsVistaColorTable colors = WindowsVistaColorTable.Colors;

			// A disabled Vista button resolves only the disabled back and fore colours and
			// returns; every other property is left to the default appearance.
			if (!enabled)
			{
				if ((requestedProps & AppearancePropFlags.BackColorDisabled) == AppearancePropFlags.BackColorDisabled &&
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled) == false)
				{
					appearanceData.BackColorDisabled = colors.ButtonDisabledBackColor;
					requestedProps &= ~(AppearancePropFlags.BackColorDisabled);
				}

				if ((requestedProps & AppearancePropFlags.ForeColorDisabled) == AppearancePropFlags.ForeColorDisabled &&
					appearanceData.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled) == false)
				{
					appearanceData.ForeColorDisabled = colors.ButtonForeColorDisabled;
					requestedProps &= ~(AppearancePropFlags.ForeColorDisabled);
				}

				return;
			}

			Color backColor = colors.ButtonBackColor;
			Color foreColor = colors.ButtonForeColor;
			Color borderColor = colors.ButtonBorderColor;
			Color innerBorderColor = colors.ButtonBorderColorInner;

			bool isPressed = isMouseDown && isMouseOver;

			if (isPressed)
			{
				backColor = colors.ButtonPressedBackColor;
				borderColor = colors.ButtonPressedBorderColor;
				innerBorderColor = colors.ButtonPressedBorderColorInner;
			}
			else if (!isStateButton || !isStateButtonDown)
			{
				if (isMouseOver)
				{
					backColor = colors.ButtonHighlightBackColor;
					borderColor = colors.ButtonHighlightBorderColor;
					innerBorderColor = colors.ButtonHighlightBorderColorInner;
				}
			}
			else
			{
				// A checked toggle that is not pressed draws exactly like a pressed button,
				// whether or not the mouse is over it.
				backColor = colors.ButtonPressedBackColor;
				borderColor = colors.ButtonPressedBorderColor;
				innerBorderColor = colors.ButtonPressedBorderColorInner;
			}

			if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
			{
				appearanceData.BackColor = backColor;
				requestedProps &= ~(AppearancePropFlags.BackColor);
			}

			if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
			{
				appearanceData.BorderColor = borderColor;
				requestedProps &= ~(AppearancePropFlags.BorderColor);
			}

			if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2 &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) == false)
			{
				appearanceData.BorderColor2 = innerBorderColor;
				requestedProps &= ~(AppearancePropFlags.BorderColor2);
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor &&
				appearanceData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) == false)
			{
				appearanceData.ForeColor = foreColor;
				requestedProps &= ~(AppearancePropFlags.ForeColor);
			}
		}

		/// <summary>
		/// AccessibleObject class for ButtonElement.
		/// </summary>
		public class ButtonElementAccessibleObject : UIElementAccessibleObject
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="ButtonElementAccessibleObject"/> class.
			/// </summary>
			/// <param name="element">Element the AccessibleObject represents.</param>
			/// <param name="defaultName">Default name of the element.</param>
			/// <param name="defaultDescription">Default description.</param>
			public ButtonElementAccessibleObject( ButtonUIElementBase element,
				string defaultName, string defaultDescription )
				: base( element, defaultName, null )
			{
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="ButtonElementAccessibleObject"/> class.
			/// </summary>
			/// <param name="element">Element the AccessibleObject represents.</param>
			/// <param name="defaultName">Default name of the element.</param>
			public ButtonElementAccessibleObject( ButtonUIElementBase element, string defaultName )
				: this( element, defaultName, null )
			{
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="ButtonElementAccessibleObject"/> class.
			/// </summary>
			/// <param name="element">Element the AccessibleObject represents.</param>
			public ButtonElementAccessibleObject( ButtonUIElementBase element )
				: this( element, null, null )
			{
			}

			#region Role

			/// <summary>
			/// Accessible role.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					ButtonUIElementBase buttonElement = (ButtonUIElementBase)this.UIElement;
					// Toggle buttons are announced as check buttons and all others as push
					// buttons.
					return UIElementButtonType.Toggle == buttonElement.ButtonType
						? AccessibleRole.CheckButton : AccessibleRole.PushButton;
				}
			}

			#endregion // Role

			#region State

			/// <summary>
			/// State.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = base.State;
					ButtonUIElementBase buttonElement = this.UIElement as ButtonUIElementBase;

					if ( UIElementButtonType.Toggle == buttonElement.ButtonType )
					{
						// Indeterminate is reported as Mixed, and Unchecked adds no state.
						if ( buttonElement.CheckState == CheckState.Indeterminate )
							state |= AccessibleStates.Mixed;
						else if ( buttonElement.CheckState == CheckState.Checked )
							state |= AccessibleStates.Checked;
					}

					// Pressed takes priority over HotTracked; only one of them is reported.
					if ( buttonElement.IsMouseDownAndOver )
						state |= AccessibleStates.Pressed;
					else if ( buttonElement.IsMouseOver )
						state |= AccessibleStates.HotTracked;

					return state;
				}
			}

			#endregion // State

			#region DefaultAction

			/// <summary>
			/// Default action.
			/// </summary>
			public override string DefaultAction
			{
				get
				{
					ButtonUIElementBase buttonElement = this.UIElement as ButtonUIElementBase;
					// No default action is offered when the button cannot be clicked.
					if ( ! buttonElement.CanClickButton )
						return null;

					if ( UIElementButtonType.Toggle == buttonElement.ButtonType )
					{
						// The action describes the state the button will move to, so a two-state
						// toggle that is checked reports Uncheck.
						switch ( buttonElement.NextCheckState )
						{
							case CheckState.Unchecked:
								return SR.GetString( "AccessibleActionUncheck" );
							case CheckState.Indeterminate:
								return SR.GetString( "AccessibleActionSetIndeterminate" );
							case CheckState.Checked:
							default:
								return SR.GetString( "AccessibleActionCheck" );
						}
					}

					return SR.GetString( "AccessibleActionPush" );
				}
			}

			#endregion // DefaultAction

			#region DoDefaultAction

			/// <summary>
			/// Does the default action.
			/// </summary>
			public override void DoDefaultAction( )
			{
				ButtonUIElementBase buttonElement = this.UIElement as ButtonUIElementBase;
				if ( null == buttonElement )
					return;

				// Goes through PerformClick, so the button's own enabled check applies and
				// ElementClick is fired the same way as a user click.
				buttonElement.PerformClick( );
			}

			#endregion // DoDefaultAction

			#region CanPerformDefaultAction

			/// <summary>
			/// Returns a value indicating whether DefaultAction can be performed on the element.
			/// </summary>
			protected override bool CanPerformDefaultAction
			{
				get
				{
					ButtonUIElementBase buttonElement = this.UIElement as ButtonUIElementBase;
					if ( !buttonElement.CanClickButton )
						return false;

					return base.CanPerformDefaultAction;
				}
			}

			#endregion // CanPerformDefaultAction
		}

		#endregion // ResolveButtonAppearance Methods

		internal void DrawScrollArrowImageHelper( ref UIElementDrawParams drawParams )
		{
			Image image = drawParams.AppearanceData.GetImage( null );
			if ( null != image )
			{
				Rectangle imageRect = this.RectInsideButtonBorders;

				// Stretch if the image is larger than the rect.
				bool stretch = image.Width > imageRect.Width || image.Height > imageRect.Height;

				Image disabledImage = this.Enabled ? image : DrawUtility.CreateDisabledImage( image, drawParams.AppearanceData.GetBackColor( false ) );
				drawParams.DrawImage( image, imageRect, stretch, null, true );

				if ( disabledImage != image )
					disabledImage.Dispose( );
			}
		}

		internal virtual Orientation OverlayOrientation
		{
			get
			{
				// Horizontal unless a derived class overrides it.
				return Orientation.Horizontal;
			}
		}
	}
}
