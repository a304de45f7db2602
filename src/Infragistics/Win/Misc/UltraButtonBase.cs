namespace Infragistics.Win.Misc
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Reflection;
	using System.Security.Permissions;
	using System.Security;
	using System.Runtime.ConstrainedExecution;
	using System.Diagnostics.CodeAnalysis;

	using Infragistics.Shared;


	/// <summary>
	/// Command button that supports optional images on the button and on the drop down button, if the control has a style that supports drop down buttons.
	/// </summary>
	public abstract class UltraButtonBase
		: AutoSizeControlBase, IButtonControl
	{
		/// <summary>
		/// Static, so once the reflective read of Control.ValidationCancelled fails for any
		/// instance, every button stops trying and reports not cancelled.
		/// </summary>
		private static bool canAccessValidationCancelled = true;

		
		// The default button style
		private const UIElementButtonStyle ButtonStyleDefault = UIElementButtonStyle.OfficeXPToolbarButton;

		// button style
		private UIElementButtonStyle buttonStyle;

		/// <summary>
		/// Created lazily by the PressedAppearance getter or setter; null means no pressed
		/// appearance has ever been touched.
		/// </summary>
		AppearanceHolder pressedAppearanceHolder;
		private const bool AcceptsFocusDefault = true;
		private const bool ShowFocusRectDefault = true;
		private bool		isDefault;
		private const DialogResult DialogResultDefault = DialogResult.None;
		private DialogResult	dialogResult ;
		private bool isInClickEvent = false;
		private const bool ShowOutlineDefault = true;

		private bool acceptsFocus		= AcceptsFocusDefault;
		private bool	showFocusRect	= ShowFocusRectDefault;
		private bool	showOutline		= ShowOutlineDefault;


		/// <summary>
		/// Initializes a new <b>UltraButtonBase</b> instance.
		/// </summary>
		protected UltraButtonBase() : base()
		{
			// create handles for our controls or else we won't receive Mouse events.
			//
			SetStyle( ControlStyles.StandardDoubleClick, false );
			// UserMouse lets the control handle its own mouse input, with standard click and
			// double-click generation turned off around it.
			SetStyle( ControlStyles.UserMouse, true );
			
			// Call SetStyle to ensure that the ControlStyles.StandardClick style bit
			// is set to false. We implement a double click event handler because the click event
			// is not raised based on the RADIO button state
			//
			SetStyle( ControlStyles.StandardClick, false );	
		}    

		#region ButtonStyle

		/// <summary>
		/// Determines how the control renders its button.
		/// </summary>
		[
		LocalizedDescription("LD_UltraButtonBase_P_ButtonStyle")
		,LocalizedCategory("LC_Appearance")
		, DefaultValue( UIElementButtonStyle.Default )
		, RefreshProperties( RefreshProperties.Repaint )
		]
		public UIElementButtonStyle ButtonStyle
		{
			get
			{
				return this.buttonStyle;
			}
			set
			{
				// Setting the same value is a no-op, so the style cache is not dirtied and no
				// change notification is raised.
				if ( value != buttonStyle )
				{
					// validate ( even though our base class does the validation as well )
					if ( !Enum.IsDefined( typeof(UIElementButtonStyle), value ) )
						throw new InvalidEnumArgumentException( SR.GetString("LE__Exception_2"), (int)value, typeof(UIElementButtonStyle) );

					this.buttonStyle = value;
					// The resolved style is cached per control, so the cache must be dirtied
					// before ButtonStyleResolved is read again or it keeps returning the old
					// style.
					StyleUtils.DirtyCachedPropertyVals( this );
					this.NotifyPropChange( ButtonPropertyIds.ButtonStyle );
				}
			}
		}    

		/// <summary>
		/// Returns the evaluated value of the ButtonStyle property. If the ButtonStyle property is set to a value other than Default (or is not set at all), the ButtonStyleResolved property
		/// returns ButtonStyle's value.  If, however, the ButtonStyle property is associated to a UIElementButtonStyle instance, the ButtonStyleResolved property return will resolve the
		/// UIElementButtonStyle instance to a valid UIElementButtonStyle or, if it cannot be resolved will return UIElementButtonStyle.Button.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public virtual UIElementButtonStyle ButtonStyleResolved
		{
			// An active OS theme whose resolved themed alpha is anything but transparent forces
			// Button, ahead of the cached style lookup.
			get
			{
				AppearanceData appData = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.ThemedElementAlpha;

				// If XPThemes are not being used we'll set thie resolved ButtonStyle to Button
				//
				if ( this.UseOsThemesResolved && XPThemes.IsThemeActive )
				{
					this.ResolveAppearance( ref appData, ref flags );
					if ( Alpha.Transparent != appData.ThemedElementAlpha )
						return UIElementButtonStyle.Button;
				}


				Object value;
				// On a cache miss the value is computed from the main role and ButtonStyle,
				// falling back to Button, and stored for later reads.
				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.ButtonStyle, out value ) )
				{
					value = StyleUtils.CacheButtonStylePropertyValue( this, StyleUtils.CachedProperty.ButtonStyle, this.MainRole, this.ButtonStyle, UIElementButtonStyle.Button );
				}

				return (UIElementButtonStyle)value;
			}
		}
		#endregion ButtonStyle

		#region PressedAppearance

		/// <summary>
		/// Returns an <see cref="Infragistics.Win.Appearance"/> object used when 
		/// the button is pressed. It is also used if the Button Style is XP or OfficeXP toolbar button and the mouse is down on the button.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[LocalizedDescription("LD_UltraButtonBase_P_PressedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase PressedAppearance
		{
			get
			{
				if ( pressedAppearanceHolder == null)
				{
					pressedAppearanceHolder = new AppearanceHolder();
					pressedAppearanceHolder.SubObjectPropChanged += new  SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
				}

				// The collection is reassigned on every access so the holder follows the control's
				// current Appearances collection.
				pressedAppearanceHolder.Collection = this.Appearances;
				
				return pressedAppearanceHolder.Appearance;
			}

			set
			{
				// Assigns when the holder is missing, holds no appearance yet, or the value
				// differs; re-assigning the same existing appearance does nothing.
				if ( null == pressedAppearanceHolder || ! pressedAppearanceHolder.HasAppearance ||
					value != pressedAppearanceHolder.Appearance )
				{
					if ( pressedAppearanceHolder == null)
					{
						pressedAppearanceHolder = new AppearanceHolder();
						pressedAppearanceHolder.SubObjectPropChanged += new  SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
					}

					pressedAppearanceHolder.Collection = this.Appearances;
					
					pressedAppearanceHolder.Appearance = value;
					
					this.NotifyPropChange( ButtonPropertyIds.PressedAppearance );
				}
			}
		}
		
		/// <summary>
		/// Returns true if the PressedAppearance property has been set.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasPressedAppearance
		{
			get
			{
				if ( this.pressedAppearanceHolder != null )
					return this.pressedAppearanceHolder.HasAppearance;

				return false;
			}
		}

		/// <summary>
		/// Indicated whether the PressedAppearance property should be serialized.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializePressedAppearance() 
		{
			if ( this.HasPressedAppearance )
				return this.pressedAppearanceHolder.ShouldSerialize();
			else
				return false;
		}
	
		/// <summary>
		/// Resets the PressedAppearance property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetPressedAppearance()
		{
			if ( this.HasPressedAppearance )
			{
				this.pressedAppearanceHolder.Reset();
				this.NotifyPropChange( ButtonPropertyIds.PressedAppearance );
			}
		}
		#endregion PressedAppearance

		#region AcceptsFocus

        /// <summary>
		/// Determines whether the button can accept focus.
		/// </summary>
		[ 
		   LocalizedDescription("LD_UltraButtonBase_P_AcceptsFocus"),
		   LocalizedCategory("LC_Behavior"),
		   DefaultValue( AcceptsFocusDefault ),
		   RefreshProperties( RefreshProperties.Repaint ) ]
		public bool AcceptsFocus
		{
			get
			{
				return this.acceptsFocus;
			}

			set
			{
				if ( value != this.acceptsFocus )
				{
					this.acceptsFocus = value;

					// Focusability follows AcceptsFocus through the Selectable style bit;
					// UpdateStyles and a re-measure only apply once a handle exists.
					this.SetStyle( ControlStyles.Selectable, acceptsFocus );
					if ( this.IsHandleCreated )
					{
						this.UpdateStyles();
						this.UpdateAutoSize( );
					}
					this.NotifyPropChange( ButtonPropertyIds.AcceptsFocus );
				}
			}
		}
		#endregion AcceptsFocus

		#region ShowFocusRect

		/// <summary>
		/// Determines whether a dotted outline is drawn around the button if it has input focus and AcceptsFocus is <b>true</b>.
		/// </summary>
		/// <seealso cref="AcceptsFocus"/>
		[
		LocalizedDescription("LD_UltraButtonBase_P_ShowFocusRect")
		,LocalizedCategory("LC_Appearance")
		, DefaultValue( ShowFocusRectDefault )
		, RefreshProperties( RefreshProperties.Repaint )
		]
		public bool ShowFocusRect
		{
			get
			{
				return this.showFocusRect;
			}

			set
			{
				if ( value != this.showFocusRect )
				{
					this.showFocusRect = value;

					// dirty the button
					this.ControlUIElement.Invalidate();

					this.NotifyPropChange( ButtonPropertyIds.ShowFocusRect );
				}
			}
		}

		#endregion ShowFocusRect

		/// <summary>
		/// OfficeXP toolbar buttons always reserve image shadow space, which adds 2 pixels per axis
		/// in the size calculations below.
		/// </summary>
		internal protected override bool  ReserveImageShadowSpace
		{
			get
			{
				UIElementButtonStyle style = this.ButtonStyleResolved;
				if (style == UIElementButtonStyle.OfficeXPToolbarButton)
					return true;

				return base.ReserveImageShadowSpace;
			}
		}
		

		#region IsDefault

		/// <summary>
		/// Returns a <b>bool</b> indicating whether the button is a default button.
		/// </summary>		
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool IsDefault
		{
			get
			{
				return this.isDefault;
			}    
		}

		#endregion IsDefault

		/// <summary>
		/// Gets/sets the enforced ime mode.
		/// </summary>
		protected override ImeMode DefaultImeMode
		{
			get
			{
				return ImeMode.Disable;
			}
		}

		/// <summary>
		/// Gets/sets the ImeMode
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ Browsable ( false ) ]
		public new ImeMode ImeMode
		{
			get
			{
				return base.ImeMode;
			}

			set
			{
				base.ImeMode = value;
			}
		}

		#region ShowOutline
		/// <summary>
		/// Determines whether a button with an XP or OfficeXP button style will draw an outline around the button to set it off from other UI elements.
		/// </summary>
		[
		LocalizedDescription("LD_UltraButtonBase_P_ShowOutline")
		,LocalizedCategory("LC_Appearance")
		, DefaultValue( ShowOutlineDefault )
		, RefreshProperties( RefreshProperties.Repaint )
		]
		public bool ShowOutline
		{
			get
			{
				return this.showOutline;
			}

			set
			{
				if ( value != this.showOutline )
				{
					this.showOutline = value;

					// dirty the button
					//
					this.ControlUIElement.DirtyChildElements(true);

					this.NotifyPropChange( ButtonPropertyIds.ShowOutline );
				}
			}
		}
		#endregion ShowOutline

		// Since we don't have a separate handler for IsValidationCancelled flag to be raised
		// by the validation managers in eventing, we'll have to use reflection to determine
		// its value.
		//
		internal bool IsValidationCancelled
		{
			
			
			get
			{
				// A previous failure means the internal property cannot be reached, so the flag is
				// treated as not cancelled.
				if ( ! canAccessValidationCancelled )
					return false;

				try
				{
					// The member-access assert is made only where the environment allows
					// asserting; any failure lands in the catch below.
					ReflectionPermission permission = new ReflectionPermission( ReflectionPermissionFlag.MemberAccess );
					if ( Utilities.CanAssert )
						permission.Assert( );

					BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
					PropertyInfo	prop  = typeof( Control ).GetProperty( "ValidationCancelled", flags );
					return (bool)prop.GetValue( this, flags, null, null, null );
				}
				catch
				{
					// Any exception, including a missing property giving a null PropertyInfo,
					// disables the lookup for the rest of the process.
					canAccessValidationCancelled = false;
				}

				return false;
			}
		}

		/// <summary>
		/// A hot-tracking default of True comes from an active OS theme or from a button style that
		/// hot-tracks; every other case gives False.
		/// </summary>
		protected override DefaultableBoolean UseHotTrackingDefault
		{
			get
			{
				// If th OS themes are being used, then always do hot tracking 
				// because themes support hot trcaking.
				//
				if ( this.UseOsThemesResolved && XPThemes.IsThemeActive )
					return DefaultableBoolean.True;

				if ( DrawUtility.IsHotTrackingButtonStyle( this.ButtonStyleResolved ) )					
					return DefaultableBoolean.True;				
				else							
					return DefaultableBoolean.False;							
			}
		}

		/// <summary>
		/// Called to allow derived controls to customize the preferred
		/// size of the control.
		/// </summary>
		/// <param name="proposedSize">Specifies the proposed size for the control.</param>
		/// <returns>Preferred size of the control</returns>
		protected override Size CalculatePreferredSize( Size proposedSize )
		{
			// first calculate the size of the window's borders
			//
			Size extraSize = Size.Empty;

			// Size reserved around the content: 4 for the focus rect, 2 for the outline, 2 for
			// shadow, plus button borders. With all three and 1-pixel borders, a 100x30 proposal
			// leaves 90x20 for image and text.
			if ( this.AcceptsFocus && this.ShowFocusRect )
			{
				extraSize.Width   += 4;
				extraSize.Height  += 4;
			}

			if ( this.ShowOutline )
			{
				extraSize.Width   += 2;
				extraSize.Height  += 2;
			}

			if (this.ReserveImageShadowSpace)
			{
				extraSize.Width   += 2;
				extraSize.Height  += 2;
			}

			// Borders are measured for the default button state, so the preferred size does not
			// change as the button is pressed or hot-tracked.
			UIElementBorderWidths borderWidths = DrawUtility.CalculateButtonBorderWidths(
				this.ButtonStyleResolved, 
				default( UIElementButtonState ), 
				Border3DSide.All,
				this.ControlUIElement, true );

			extraSize.Width   += borderWidths.Left + borderWidths.Right;
			extraSize.Height  += borderWidths.Top + borderWidths.Bottom;

			// The proposed size is shrunk before measuring content, and the same extra is added
			// back afterwards, so the result includes all chrome.
			proposedSize = Size.Subtract( proposedSize, extraSize );

			// now calculate the preferred size for the image and text
			//
			Size newSize = this.GetRequiredImageAndTextSize(proposedSize);

			// add the border size
			//
			newSize = Size.Add(newSize, extraSize);

			return newSize;
		}

		/// <summary>
		/// Calculates the width available for the button's image and text
		/// by subtracting the width of all visible borders.
		/// </summary>
		/// <param name="width">The new width of the control</param>
		/// <returns>The width in pixels available for the button's image and text.</returns>
		protected override int CalculateWidthAvailable(int width)
		{
			// subtract the focus and shadow border widths
			//
			if (this.AcceptsFocus && this.ShowFocusRect)
				width -= 4;

			// These deductions must match CalculatePreferredSize, otherwise text wraps at a width
			// different from the one the size was computed for.
			if (this.ShowOutline)
				width -= 2;

			if (this.ReserveImageShadowSpace)
				width -= 2;


			// also subtract the width of all the 3d borders
			//
			UIElementBorderWidths borderWidths = DrawUtility.CalculateButtonBorderWidths(
				this.ButtonStyleResolved, 
				default( UIElementButtonState ), 
				Border3DSide.All,
				this.ControlUIElement, true );

			width -= borderWidths.Left + borderWidths.Right;


			return width;
		}

		/// <summary>
		/// Called to resolve the appearance for this UI element, based on its current state and appearance settings.
		/// </summary>
		/// <param name="buttonState">Current state of the button</param>
		/// <param name="appearance">An uninitialized AppearanceData instance that is to be populated with the appropriate data.</param>
		/// <param name="requestedProps">A structure indicating which AppearanceData properties the caller still requires. When the passed-in appearance data is populated, this structure should be modified to clear flags for properties that the appearance now provides.</param>
		protected internal virtual void ResolveAppearance( UIElementButtonState buttonState,
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps )
		{
			this.ResolveAppearanceHelper( buttonState, ref appearance, ref requestedProps, this.MainRole );
		}

		internal void ResolveAppearanceHelper( UIElementButtonState buttonState,
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps,
			Infragistics.Win.AppStyling.UIRole buttonRole )
		{
			// Get the appearance object from the main appearances collection
			bool isMouseDown = ( buttonState & UIElementButtonState.MouseDown ) != 0;
			bool isHotTracked = ( buttonState & UIElementButtonState.MouseOver ) != 0;

			// The resolution order decides whether the app style role is applied before the
			// control's own appearance, after it, or both.
			Infragistics.Win.AppStyling.ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder(this);

			Infragistics.Win.AppStyling.UIRole mainRole = buttonRole;

			// Pressed styling applies only while the mouse is both down and over the button;
			// dragging off the button falls back to normal.
			if ( isMouseDown && 
				isHotTracked ) 
			{
				// Each state merges only the properties still requested, so whatever resolves
				// first wins. Pressed and hot-tracked are done before Normal so they take
				// precedence.
				if ( resOrder.UseStyleBefore && mainRole != null )
					mainRole.ResolveAppearance( ref appearance,
						ref requestedProps, Infragistics.Win.AppStyling.RoleState.Pressed );

				if ( this.HasPressedAppearance && resOrder.UseControlInfo )
					this.PressedAppearance.MergeData(ref appearance, ref requestedProps);

				if ( resOrder.UseStyleAfter && mainRole != null )
					mainRole.ResolveAppearance( ref appearance,
						ref requestedProps, Infragistics.Win.AppStyling.RoleState.Pressed );
			}

			// Now the Hot Tracked Appearance
			// Now override them by the hot tracked appearances if the button is hot tracked
			// and the button should be drawn to have hot tracking effect
			//
			if ( isHotTracked && !isMouseDown &&
				this.UseHotTrackingResolved )
			{
				if ( resOrder.UseStyleBefore && mainRole != null )
					mainRole.ResolveAppearance( ref appearance, 
						ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTracked );

				if ( this.HasHotTrackAppearance && resOrder.UseControlInfo )
					this.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);

				if ( resOrder.UseStyleAfter && mainRole != null )
					mainRole.ResolveAppearance( ref appearance, 
						ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTracked );
			}

			// First, overlay the button's current state on the main appearance.
			//
			if ( resOrder.UseStyleBefore && mainRole != null )
				mainRole.ResolveAppearance( ref appearance,
					ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			if ( this.HasAppearance && resOrder.UseControlInfo )
				this.Appearance.MergeData(ref appearance, ref requestedProps);

			if ( resOrder.UseStyleAfter && mainRole != null )
				mainRole.ResolveAppearance( ref appearance,
					ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			// Now the client appearance and the themed appearance might not have the
			// TextHAlign and the TextVAlign properties set. Set them here.
			//
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) 
				&& (requestedProps & AppearancePropFlags.TextHAlign) != 0 )
			{
				appearance.TextHAlign = HAlign.Center;

				// Set the TextHAlign bit in the requestedProps to 0 (false) indicating that we
				// resolved it.
				requestedProps = requestedProps & ~AppearancePropFlags.TextHAlign;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) 
				&& (requestedProps & AppearancePropFlags.TextVAlign) != 0 )
			{
				appearance.TextVAlign = VAlign.Middle;

				// Set the TextVAlign bit in the requestedProps to 0 (false) indicating that we
				// resolved it.
				requestedProps = requestedProps & ~AppearancePropFlags.TextVAlign;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) 
				&& (requestedProps & AppearancePropFlags.ImageHAlign) != 0 )
			{
				appearance.ImageHAlign = HAlign.Left;

				// Set the ImageHAlign bit in the requestedProps to 0 (false) indicating that we
				// resolved it.
				requestedProps = requestedProps & ~AppearancePropFlags.ImageHAlign;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) 
				&& (requestedProps & AppearancePropFlags.ImageVAlign) != 0 )
			{
				appearance.ImageVAlign = VAlign.Middle;

				// Set the ImageVAlign bit in the requestedProps to 0 (false) indicating that we
				// resolved it.
				requestedProps = requestedProps & ~AppearancePropFlags.ImageVAlign;
			}

			// Default border color
			//
			if ( this.ButtonStyle == UIElementButtonStyle.Office2013Button &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) 
				&& (requestedProps & AppearancePropFlags.BorderColor) != 0 )
			{
				if ( isMouseDown )
					appearance.BorderColor = Office2013ColorTable.Colors.PagerButtonPressedBorderColor;
				else if ( isHotTracked )
					appearance.BorderColor = Office2013ColorTable.Colors.PagerButtonHotTrackedBorderColor;
				else
					appearance.BorderColor = Office2013ColorTable.Colors.PagerButtonBorderColor;

				// Set the BorderColor bit in the requestedProps to 0 (false) indicating that we
				// resolved it.
				requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
			}
		}

		/// <summary>
		/// Called when a subobject property of the appearance object has changed.
		/// </summary>
		/// <param name="propChangeInfo">Object containing information about the property change.</param>
		protected override void OnSubObjectPropChange(PropChangeInfo propChangeInfo)
		{
			base.OnSubObjectPropChange (propChangeInfo);

			// Only changes coming from the pressed appearance are handled here; other sub-objects
			// are left to the base class.
			if ( HasPressedAppearance && pressedAppearanceHolder.RootAppearance == propChangeInfo.Source )
			{
				// At design time the auto-size and element refresh are skipped, but the change
				// notification is still raised.
				if ( !this.DesignMode )
				{
					this.UpdateAutoSize( );
					this.ControlUIElement.DirtyChildElements( );
				}

				NotifyPropChange( ButtonPropertyIds.PressedAppearance );
			}
		}

		/// <summary>
		/// Overriden. Called to process a mnemonic character.
		/// </summary>
		/// <param name="charCode"></param>
		/// <returns></returns>
		[UIPermission(SecurityAction.InheritanceDemand, Window=UIPermissionWindow.AllWindows)]
		[UIPermission(SecurityAction.LinkDemand, Window=UIPermissionWindow.AllWindows)]
		protected override bool ProcessMnemonic(char charCode)
		{
			// A disabled, hidden, or mnemonic-disabled button never consumes the key, so it can
			// reach other controls.
			if ( false == this.UseMnemonic || 			// Mnemonic processing must be enabled
				false == this.Enabled || 				// Button must be enabled
				false == this.Visible ) 				// and visible to accept the mnemonic
				return false;	

			// Check to see if the character is a mnemonic character.
			if (  Control.IsMnemonic( charCode,
				this.Text ) )
			{
				// If so, call OnMnemonicPressed to hookup to the button's
				// OnClick event.
				this.OnMnemonicPressed( );
				return true;
			}

			// Failing the above Is/op, return what the control itslef would
			// return when processing a mnemonic.
			return base.ProcessMnemonic( charCode );
		}

		/// <summary>
		/// Raised when a keyboard key is pressed. Handle this event to find out when a key is pressed. 
		/// </summary>
		/// <param name="e">KeyEventArgs</param>
		protected virtual void ButtonKeyDown( KeyEventArgs e )
		{			
		}

		/// <summary>
		/// Raised when a keyboard key is released. Handle this event to find out when a key is released. 
		/// </summary>
		/// <param name="e">KeyEventArgs</param>
		protected virtual void ButtonKeyUp( KeyEventArgs e )
		{
		}

		/// <summary>
		/// Releases the resources used by the <see cref="UltraButtonBase"/>.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if ( this.pressedAppearanceHolder != null )
				{
					// Unhooking the handler keeps the appearance from holding a reference back to
					// this disposed control.
					this.pressedAppearanceHolder.SubObjectPropChanged -= new  SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
					this.pressedAppearanceHolder = null;
				}
			}

			base.Dispose (disposing);
		}

		/// <summary>
		/// Raised when a keyboard key is pressed. 
		/// </summary>
		/// <param name="e">Provides data for the <see cref="Control.KeyDown"/>, <see cref="Control.KeyUp"/>, and <see cref="Control.KeyPress"/> events.</param>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyDown( e );

			this.ButtonKeyDown ( e );    
		}

		/// <summary>
		/// Raised when a keyboard key is released. 
		/// </summary>
		/// <param name="e">Provides data for the <see cref="Control.KeyDown"/>, <see cref="Control.KeyUp"/>, and <see cref="Control.KeyPress"/> events.</param>
		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e )
		{
			base.OnKeyUp( e );

			this.ButtonKeyUp   ( e );    
		}

		/// <summary>
		/// Raised when the he control receives input focus.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> object that contains the event data.</param>
		protected override void OnGotFocus(EventArgs e)
		{
			// invalidate the control, otherwise the back color of the buttons don't fill the entire button
			//
			this.Invalidate(); 

			base.OnGotFocus(e);
		}

		/// <summary>
		/// Restored for backward compatibility. Not used.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		new public event EventHandler DoubleClick
		{
			add { base.DoubleClick += value; }
			remove { base.DoubleClick -= value; }
		}

		/// <summary>
		/// Raises the Click event.
		/// </summary>
		/// <param name="e">An EventArgs object containing the event data.</param>
		protected override void OnClick(System.EventArgs e)
		{
			// Guards against re-entry, for example when a handler clicks the button again while
			// the click is being raised.
			if ( this.isInClickEvent ) 
				return;

			try
			{
				this.isInClickEvent = true;
				
				Form parentForm = null;
				try
				{
					// FindForm can throw in some hosting situations; any failure is treated as
					// having no form.
					parentForm =  this.FindForm() ;
				}
				catch 
				{
				}

				// The form's DialogResult is set before Click handlers run, so a handler can still
				// override it.
				if ( parentForm != null ) 
					parentForm.DialogResult = this.DialogResult;

				base.OnClick(System.EventArgs.Empty);
			}
			finally
			{
				this.isInClickEvent = false;
			}
		}

		/// <summary>
		/// Raises the OnClick event. This is a convenience method for
		/// use by derived members.
		/// </summary>
		internal virtual void OnMnemonicPressed()
		{
			this.PerformClick( );
		}

		/// <summary>
		/// Simulates a button being pressed as if it originated from the user.
		/// </summary>
		public virtual void PerformClick()
		{
			// Non-selectable buttons, such as disabled or hidden ones, ignore PerformClick
			// entirely.
			if (CanSelect)
			{
				// This block of code changes the focus of the ContainerControl based on the clicked button so that
				// the Validation is performed on the correct control. 
				//
				if ( this.CausesValidation && !this.Focused )
				{
					ContainerControl contCtrl =  null;
					try 
					{
						contCtrl = this.GetContainerControl() as ContainerControl;
            
						while (contCtrl != null) 
						{
							if (contCtrl.ActiveControl != null)
								break; 

							contCtrl = contCtrl.Parent as ContainerControl;
						}
					}
					catch
					{
						// throws and exception but we are ok because we just want to know that the containerControl is valid so 
						// we can call validate on it below
					}
          
					if ( contCtrl != null )
                if ( false == contCtrl.Validate( ) )
						return;
				}

				// Validation cancelled during focus handling also suppresses the click.
				if ( ! this.IsValidationCancelled )
					this.OnClick(EventArgs.Empty);
			}
		}

		#region DialogResult

		/// <summary>
		/// Gets or sets a value corresponding to the dialog result for the parent form that is returned when the button is clicked.
		/// </summary>  
		[
		LocalizedDescription("LD_UltraButtonBase_P_DialogResult")
		,LocalizedCategory("LC_Behavior")
		, DefaultValue( DialogResultDefault )
		]
		public DialogResult DialogResult
		{
			get
			{
				return this.dialogResult;
			}

			set
			{
				if (this.dialogResult != value ) 
				{
					this.dialogResult = value ;
					this.ControlUIElement.DirtyChildElements();
					this.NotifyPropChange( ButtonPropertyIds.DialogResult );
				}
			}
		}

		/// <summary>
		/// Implements the DialogResult property for the <see cref="IButtonControl"/>
		/// object.
		/// </summary>
		DialogResult IButtonControl.DialogResult
		{
			get
			{
				return this.DialogResult;
			}

			set
			{
				this.DialogResult = value ;
			}
		}

		#endregion DialogResult

		/// <summary>
		/// Notifies the control of the IsDefault property being changed.
		/// </summary>
		/// <param name="value"></param>
		public virtual void NotifyDefault(bool value)
		{
			this.isDefault = value;

			StyleUtils.DirtyCachedPropertyVals( this );			

			// The default-button state can change the back color and resolved style, so the cache
			// is dirtied and the back color is synced before repainting.
			this.SyncBackColor();

			if ( this.IsHandleCreated )
				this.ControlUIElement.DirtyChildElements( true );
		}
	}
}
