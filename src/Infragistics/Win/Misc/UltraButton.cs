using System;
using Infragistics.Win;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using Infragistics.Win.Misc;
using System.ComponentModel.Design;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using System.Windows.Automation.Provider;

namespace Infragistics.Win.Misc 
{
    /// <summary>
    /// Creates a customized Windows 'Button.
    /// </summary>
    /// <remarks>
    /// 	<para class="body">You can use the <b>UltraButton</b> control in your application to create a Windows-style button whose appearance you can customize. This button performs an action immediately when it is clicked on.</para>
    /// 	<para class="body">The <b>UltraButton</b> can display a text caption, an image, or both a text caption and an image.</para>
    /// </remarks>
    [ToolboxBitmap(typeof(ControlBase), "ToolboxBitmaps.CLR2.UltraButton.png")]
    [StyleClassName("UltraButton")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    [DefaultEvent("Click")]
    [DefaultProperty("Text")]
    [LocalizedDescription("LD_UltraButton")]
    [Designer("Infragistics.Win.Misc.UltraButtonDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0c" + "b", typeof(IDesigner))]
    public class UltraButton : UltraButtonBase, IUltraLicensedComponent
    {
        private UltraLicense license;

        // Sink events to autorepeat while keyboard pressed
        private const bool AutoRepeatDefault = false;
        private bool autoRepeat;

        private const int AutoRepeatDelayDefault = 250;
        private int autoRepeatDelay = AutoRepeatDelayDefault;

        private const int AutoRepeatIntervalDefault = 100;
        private int autoRepeatInterval = AutoRepeatIntervalDefault;

        private DateTime lastKeyDown = DateTime.MinValue;

        // Our derirved control ui element that creates a Button element and does the default
        // scaling for us.
        //
        private UltraButtonControlUIElement controlElement;

        // Have we passed the AutoRepeatDelay yet?
        private bool passedAutoRepeatDelay;

        private System.Drawing.Image shapeImage;
        private ImageRegion imageRegion;        

        // Saves last KeyDown - so that we know if the space bar went down 
        // before invoking a KeyUp (click) event.
        private System.Nullable<Keys> lastKeyDownKeyData = null;                

        /// <summary>
        /// Provides UI automation support for the <see cref="UltraButton"/>.
        /// </summary>
        protected class UltraButtonUIAutomationProviderStub : UltraControlBase.UltraControlUIAProviderStub,
                                                            IInvokeProvider
        {
            internal UltraButtonUIAutomationProviderStub(UltraButton ultraButton)
                : base(ultraButton)
            {
            }

            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.Button;
            }

            protected internal override string GetDefaultName()
            {
                // The button text is the automation name. The base default is used only when the
                // text is empty.
                if (!String.IsNullOrEmpty(UltraButton.Text))
                {
                    return UltraButton.Text;
                }
                return base.GetDefaultName();
            }

            private UltraButton UltraButton
            {
                get
                {
                    return this.UltraControl as UltraButton;
                }
            }

            #region IInvokeProvider Members

            void IInvokeProvider.Invoke()
            {
                UltraButton.InvokeClick();
            }

            #endregion
        }

        private UltraButtonUIAutomationProviderStub ultraButtonUIAutomationProviderStub;

        /// <summary>
		/// Initializes a new <b>UltraButton</b> instance.
		/// </summary>
		public UltraButton()
		{
			this.license = Utilities.ValidateLicense(typeof(UltraButton), this);
		}

        /// <summary> 
        /// Returns or sets a value that determines whether the button provides auto repeat clicks when the button is pressed and held.</summary> 
        /// <remarks>
        ///    <para class="body">When <b>AutoRepeat</b> is <b>true</b>, the <b>UltraButton</b> raises multiple <b>Click</b> events 
        ///    in succession (at a specific interval after an initial time delay) when the
        ///    Spacebar key is pressed and held.  This can be useful when the button is used for modifying a value that is reversible in nature, 
        ///    such as a scroll bar or a set of spin buttons.</para>
        /// </remarks> 
		[LocalizedDescription("LD_UltraButton_P_AutoRepeat")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(AutoRepeatDefault)] 
        public bool AutoRepeat
        {
            get { return this.autoRepeat; }
            set
            {
                if (this.autoRepeat == value)
                    return;

                this.autoRepeat = value;
                this.NotifyPropChange(ButtonPropertyIds.AutoRepeat);
            }
        }

        /// <summary> 
        /// Returns or sets a value that determines the time delay in milliseconds before the system begins to auto repeat a 
        /// button click (if the <see cref="AutoRepeat"/> property is set to true).</summary>
		[LocalizedDescription("LD_UltraButton_P_AutoRepeatDelay")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(AutoRepeatDelayDefault)] 
        public int AutoRepeatDelay
        {
            get { return this.autoRepeatDelay; }
            set
            {
                if (this.autoRepeatDelay == value)
                    return;

                if (value < 0)
                    throw new ArgumentOutOfRangeException(Shared.SR.GetString("LE__Exception_2"), value, Shared.SR.GetString("LE__Exception_4"));

                this.autoRepeatDelay = value;
                this.NotifyPropChange(ButtonPropertyIds.AutoRepeatDelay);
            }
        }

        /// <summary> 
        /// Returns or sets a value that determines the interval in milliseconds between consecutive click events once the delay specified has
        /// passed (if the <see cref="AutoRepeat"/> property is set to true).</summary>
        /// <remarks>A value of -1 stops the repetition after the first repeated click.</remarks>
		[LocalizedDescription("LD_UltraButton_P_AutoRepeatInterval")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(AutoRepeatIntervalDefault)] 
        public int AutoRepeatInterval
        {
            get { return this.autoRepeatInterval; }
            set
            {
                if (this.autoRepeatInterval == value)
                    return;

                if (value < -1)
                    throw new ArgumentOutOfRangeException(Shared.SR.GetString("LE__Exception_2"), value, Shared.SR.GetString("LE__Exception_5"));

                this.autoRepeatInterval = value;
                this.NotifyPropChange(ButtonPropertyIds.AutoRepeatInterval);
            }
        }

		/// <summary>
		/// Returns our derived UI element.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
                // A disposed element is replaced, because controls can dispose their UI elements,
                // for example on handle recreation.
                if ( this.controlElement == null ||
                     this.controlElement.Disposed == true )
                    this.controlElement = new UltraButtonControlUIElement( this );

				return this.controlElement;
            }
		}

        /// <summary>
        /// Specifies the Image property should be used as a template to define the region of this button.  Any part of the button with the button alpha will not be visible.
        /// </summary>
        [LocalizedDescription("LD_UltraButton_P_ShapeImage")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(null)]
        public System.Drawing.Image ShapeImage
        {
            set
            {
                // Don't bother to do anything if we are trying to set the same image.
                // Note: Don't use op_equals on an Image. It won't work.
                if (Object.ReferenceEquals(this.shapeImage, value)) return;

                // Set the member var.
                this.shapeImage = value;
				
                // Only an existing region is updated. If none exists yet, the ImageRegion getter
                // builds one from shapeImage later.
                if (this.imageRegion != null)
                {
                    this.ImageRegion.ShapeImage = value;					
                }

                // This will cause us to be repainted simpler than calling .invalidate.
                this.ControlUIElement.DirtyChildElements(true);

                // Fire the property change event.
                this.NotifyPropChange(ButtonPropertyIds.ShapeImage);
            }
            get
            {
                return this.shapeImage;
            }
        }

        /// <summary>
        /// Provides access to the underlying image region object.
        /// </summary>
        protected internal ImageRegion ImageRegion
        {
            get
            {
                if (this.imageRegion == null)
                {
                    // Create one using the local vars.
                    //
                    this.imageRegion = new ImageRegion(this.shapeImage, this.Size);

                    // Hook up the event handlers needed.
                    ImageRegion ir = this.imageRegion;
                    ir.RegionCreated += new System.EventHandler(this.OnImageRegionCreated);
                    ir.RegionDestroyed += new System.EventHandler(this.OnImageRegionDestroyed);
                }

                return this.imageRegion;
            }
        }

		/// <summary>
		/// Determines the look and feel of the button.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <see cref="UIElementButtonStyle"/> enumeration contains values for
		/// for several button styles, including Flat2, HighlightText, and TextOnlyFlat.
		/// Select or set the <b>ButtonStyle</b> property to one of these values to
		/// change the way an <b>UltraButton</b> control 'behaves' (its behavior).</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override UIElementButtonStyle ButtonStyleResolved
		{
			get
			{
				// Under an active OS theme, an image that cannot be drawn transparently forces the
				// plain Button style. A ShapeImage bypasses this because it supplies its own
				// outline.
				if ( this.UseOsThemesResolved && XPThemes.IsThemeActive &&
					this.ShapeImage == null)
				{
					// Resolve to see how an Image color is handled by the theme.
					//
					AppearanceData appearance = new AppearanceData();
					AppearancePropFlags requestedProps  = AppearancePropFlags.ThemedElementAlpha;

					this.ResolveAppearance(ref appearance, ref requestedProps);

					// If the Image can not be rendered transparently then themes 
					// will only work as a standard button.
					//
					if ( Alpha.Transparent != appearance.ThemedElementAlpha )
					{
						return UIElementButtonStyle.Button;
					}
				}

				object storedVal;

				// The resolved style is cached per control so app-style resolution is not repeated
				// on every paint.
				if ( StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.ButtonStyle, out storedVal ) == false )
					storedVal = StyleUtils.CacheButtonStylePropertyValue(
                        this, 
                        StyleUtils.CachedProperty.ButtonStyle,
                        this.MainRole,
						this.ButtonStyle,
						UIElementButtonStyle.Button );

				return (UIElementButtonStyle)storedVal;
			}

		}

        /// <summary>
        /// Gets the default size.
        /// </summary>
        protected override System.Drawing.Size DefaultSize
        {
            get { return new Size(75, 23); }
        }

        internal UIRole ButtonUIRole
        {
            get
            {
                return StyleUtils.GetRole(this, this.IsDefault
                    ? StyleUtils.Role.UltraButtonDefault
                    : StyleUtils.Role.UltraButton);
            }
        }

        internal override UIRole MainRole
        {
            get { return this.ButtonUIRole; }
        }

        /// <summary>
        /// Overriden. Called when key is pressed and control is focused.
        /// </summary>
        /// <param name="e">Event Arguments</param>
        protected override void ButtonKeyDown(KeyEventArgs e)
        {
            if (!e.Handled)
            {
                if (e.KeyCode == Keys.Space)
                {
                    // Since we have an element under the mouse, 
                    // let it set the appearance. Also, we need to account
                    // for a mouse down.
                    //
                    UltraButtonUIElement button =
                        this.ControlUIElement.GetDescendant(typeof(UltraButtonUIElement)) as UltraButtonUIElement;

                    // When the mouse has captured the button element, the mouse drives its state,
                    // so the space key leaves the visuals and lastKeyDownKeyData alone.
                    if (button != null && this.ControlUIElement.ElementWithMouseCapture != button)
                    {
                        if (!button.IsMouseDown)
                            button.DirtyChildElements(true);

                        button.ButtonState = UIElementButtonState.MouseDownAndOver;

                        // We are sure that the space key went down...
                        this.lastKeyDownKeyData = e.KeyData;
                      
                    }

                    // Keyboard UI - Support AutoRepeat
                    if (this.AutoRepeat)
                    {
                        DateTime now = System.DateTime.Now;

                        TimeSpan span = now.Subtract(this.lastKeyDown);

                        // autorepeat the delay then the interval - otherwise the interval
                        if ((!this.passedAutoRepeatDelay
                            &&
                            span.TotalMilliseconds >= this.AutoRepeatDelay)
                            ||
                            (this.passedAutoRepeatDelay
                            &&
                            this.AutoRepeatInterval != -1
                            &&
                            span.TotalMilliseconds >= this.AutoRepeatInterval))
                        {
                            if (this.passedAutoRepeatDelay == false)
                            {
                                // We want to do this check in case the app wants to
                                // autorepeat without the initial delay.
                                //
                                if (this.lastKeyDown != DateTime.MinValue || this.AutoRepeatDelay <= 0)
                                    this.passedAutoRepeatDelay = true;
                            }

                            this.lastKeyDown = now;

                            // just invoke the state code so it will multiple click off the AutoRepeat properties
                            this.OnClick(EventArgs.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overridden. Called when a key is released and control is focused.
        /// </summary>
        /// <param name="e">Event Arguments</param>
        protected override void ButtonKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                // Since we have an element under the mouse, 
                // let it set the appearance.

                UltraButtonUIElement button =
                    this.ControlUIElement.GetDescendant(typeof(UltraButtonUIElement)) as UltraButtonUIElement;

                if (button != null && this.ControlUIElement.ElementWithMouseCapture != button)
                {
                    if (!button.IsMouseDown)
                        button.DirtyChildElements(true);

                    button.Reset();
                }
                this.ControlUIElement.DirtyChildElements(true);

                // Auto-repeat timing is reset on every release so the next press starts with an
                // immediate click and then the full delay again.
                this.ResetAutoRepeatKeyInfo();

                bool hadKeyDown = this.lastKeyDownKeyData.HasValue;
                this.lastKeyDownKeyData = null;

                // Only provide a click event when not handled, not auto repeating,
                // and a space key-down preceded this key-up
                if (!e.Handled && !this.AutoRepeat
                    && hadKeyDown)// Do not allow keyup without corresponding keydown to generate a click event
                {
                    this.OnClick(EventArgs.Empty);
                    e.Handled = true;
                }                
            }
        }        

        /// <summary>
        /// Overrides <see cref="ButtonBase.ResolveAppearance"/>
        /// </summary>
        /// <param name="appearance"><see cref="AppearanceData"/> object whose properties should be resolved.</param>
        /// <param name="requestedProps">Identifies the properties that should be resolved in the AppearanceData object. Set individual properties to false if they ahve already been resolved. Upon exit, each property that was resolved will be set to false.</param>
        /// <seealso cref="ButtonBase.ResolveAppearance"/>
        /// <seealso cref="AppearanceData"/>
        /// <seealso cref="AppearancePropFlags"/>
        public override void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Reflect the state of the UltraButtonUIElement

            UltraButtonUIElement button =
                this.ControlUIElement.GetDescendant(typeof(UltraButtonUIElement)) as UltraButtonUIElement;
            if (button != null)
                this.ResolveAppearance(button.ButtonState, ref appearance, ref requestedProps);

            // In case there's no UltraButtonUIElement render us in the normal state.
            else
                this.ResolveAppearance(0, ref appearance, ref requestedProps);
        }

        // Return Shape image dimensions for preferred size
        /// <summary>
        /// Calculates the preferred size of the control.
        /// </summary>
        /// <param name="proposedSize">The suggested size of the control.</param>
        /// <returns>The preferred size of the control.</returns>
        protected override Size CalculatePreferredSize(Size proposedSize)
        {
            // A shape image dictates the preferred size exactly, ignoring text, and
            // ApplyBoundsConstraints is applied afterwards.
            if (this.shapeImage != null)
                return this.shapeImage.Size;

            return base.CalculatePreferredSize(proposedSize);
        }

        /// <summary>
		/// Called when the underlying <see cref="ImageRegion"/> object is destroyed, this method removes the region for this
		/// control.
		/// </summary>
		/// <param name="sender">Object that fired the event.</param>
		/// <param name="e">Empty event data.</param>
		/// <seealso cref="ImageRegion"/>
		/// <seealso cref="ImageRegion.Region"/>
		private void OnImageRegionDestroyed(object sender, System.EventArgs e)
		{
			this.Region = null;
		}
		
        /// <summary>
		/// Called when the underlying <see cref="ImageRegion"/> object is created, this method creates a region for this
		/// control.
		/// </summary>
		/// <param name="sender">Object that fired the event.</param>
		/// <param name="e">Empty event data.</param>
		/// <seealso cref="ImageRegion"/>
		/// <seealso cref="ImageRegion.Region"/>
		private void OnImageRegionCreated(object sender, System.EventArgs e)
		{
            if (this.ImageRegion.Region != null)
            {
                // The region is cloned because Control.Region takes ownership of what it is given
                // and the ImageRegion keeps its own copy.
                this.Region = this.imageRegion.Region.Clone();                
            }
		}

		/// <summary>
		/// Overridden. Handles mouse up events.  Invokes the Click event when appropriate.
		/// </summary>
		/// <param name="e">Details regarding the mouse event</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (	this.Capture 
				&& false == this.AutoRepeat 
				&& (e.Button & MouseButtons.Left) != 0 )
			{
				Rectangle rect = this.DisplayRectangle;

				// Validation of the previously focused control may cancel the click. A release
				// outside the display rectangle also cancels it.
				if ( rect.Contains( new Point( e.X, e.Y ) )
					&& this.IsValidationCancelled == false)
				{
					if ( this.controlElement != null && this.IsHandleCreated )
					{
						// Capture is ended and the control repainted before Click is raised, so
						// the pressed look is gone before handlers run, for example one that opens
						// a dialog.
						this.controlElement.TerminateCapture();
                        this.Refresh();
                    }

                    this.OnClick(EventArgs.Empty);
                    this.OnMouseClick(e);
                }                
			}
			
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Overridden. Called when the size of the button changes.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override  void OnSizeChanged(System.EventArgs e)
		{
			// Reading ImageRegion here creates it on the first size change, so the shape follows
			// every resize.
			this.ImageRegion.ShapeSize  = this.Size;

			base.OnSizeChanged(e);
		}

        /// <summary>
        /// Overridden. Called when a focus is lost.
        /// </summary>
        /// <param name="e">Event Args</param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            this.ResetAutoRepeatKeyInfo();

            // Since we have an element under the mouse, 
            // let it set the appearance.
            UltraButtonUIElement button =
                this.ControlUIElement.GetDescendant(typeof(UltraButtonUIElement)) as UltraButtonUIElement;

            if (button != null)
                button.Reset();

            // Note that the non-short-circuit & evaluates the active-form check even when button
            // is null.
            if (button != null & false == Infragistics.Win.Utilities.IsControlOnActiveForm(this))
            {

                // We lost focus and we are not on an active form, then we should remove the
                // pressed state.
                button.ButtonState = button.ButtonState & ~UIElementButtonState.StateButtonDown;
            }
        }        	

        internal void InvokeClick()
        {
            this.OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// Resets the autorepeat logic
        /// </summary>
        private void ResetAutoRepeatKeyInfo()
        {
            this.passedAutoRepeatDelay = false;
            this.lastKeyDown = DateTime.MinValue;
        }

        #region AppStyling

        /// <summary>
        /// Creates a component role based on the created object type
        /// </summary>
        /// <remarks>
        /// <para class="body">Called when the <see cref="UltraControlBase.StyleSetName"/> property is first accessed and the <see cref="UltraControlBase.Role"/> property has not yet been set.</para>    
        /// </remarks>
        /// <returns>A new <see cref="ComponentRole"/> instance for the object.</returns>
        protected override ComponentRole CreateComponentRole()
        {
            return new MiscControlRole(this, StyleUtils.ComponentType.UltraButton);
        }

        #endregion //AppStyling

        /// <summary>
        /// Displays the About dialog at design time.
        /// </summary>
        [DesignOnly(true)]
        [LocalizedDescription("LD_UltraButton_P_About")]
        [LocalizedCategory("LC_Design")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ParenthesizePropertyName(true)]
        [Editor(typeof(AboutDialogEditor), typeof(UITypeEditor))]
        [MergableProperty(false)]
        public object About
        {
            get { return null; }
        }

        UltraLicense IUltraLicensedComponent.License
        {
            get { return this.license; }
        }

        /// <summary>
        /// Creates an <see cref="T:System.Windows.Forms.AccessibleObject"/> for this control.
        /// </summary>
        /// <returns>
        /// A new <see cref="T:System.Windows.Forms.AccessibleObject"/> for the control.
        /// </returns>
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new UltraButton.UltraButtonAccessibleObject(this);
        }

        /// <summary>
        /// Creates the UI automation provider for the control.
        /// </summary>
        /// <param name="context">The object the provider is requested for.</param>
        /// <returns>The UI automation provider.</returns>
        protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider(object context)
        {
            if (context == this)
            {
                // One provider stub is created per button and reused, so automation clients see a
                // stable provider.
                if (this.ultraButtonUIAutomationProviderStub == null)
                {
                    this.ultraButtonUIAutomationProviderStub = new UltraButtonUIAutomationProviderStub(this);
                }
                return this.ultraButtonUIAutomationProviderStub.Provider;
            }
            return base.CreateUIAutomationProvider(context);
        }

        /// <summary>
        /// Provides information about the object that will be displayed by the accessibility aids.
        /// </summary>
        protected class UltraButtonAccessibleObject : UltraControlBase.UltraControlAccessibleObject
        {
            #region Member Vars

            private UltraButton button = null;

            #endregion

            #region Constructor

            /// <summary>
            /// Initializes an instance of the <see cref="UltraButtonAccessibleObject"/> class with the specified object.
            /// </summary>
            /// <param name="button">The object associated with the <see cref="UltraButtonAccessibleObject"/>.</param>
            public UltraButtonAccessibleObject(UltraButton button) : base(button)
            {
                this.button = button;
            }

            #endregion

            #region Accessibility Overrides

            /// <summary>
            /// Gets a description of the default action for the control..
            /// </summary>
            public override string DefaultAction
            {
                get { return Shared.SR.GetString("DefaultAction_Press"); }
            }

            /// <summary>
            /// Performs the default action for the control.
            /// </summary>
            public override void DoDefaultAction()
            {
                button.InvokeClick();
            }

            /// <summary>
            /// Retrieves the child object that currently has the focus.
            /// </summary>
            /// <returns>The child object that currently has the keyboard focus, or null if the control does not contain any children that can have the focus.</returns>
            public override AccessibleObject GetFocused()
            {
                // Is the control focused?
                if (this.button.Focused)
                    return this;

                // No, get the child control with the focus
                return this.GetFocusedChildControl();
            }

            /// <summary>
            /// Retrieves the currently selected child.
            /// </summary>
            /// <returns>Null.</returns>
            public override AccessibleObject GetSelected()
            {
                return null;
            }

            /// <summary>
            /// Gets the child object at the specified screen coordinates.
            /// </summary>
            public override AccessibleObject HitTest(int x, int y)
            {
                AccessibleObject child = base.HitTest(x, y);

                return child == this ? this : child;
            }

            /// <summary>
            /// Navigates to another object.
            /// </summary>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                return base.Navigate(navdir);
            }

            /// <summary>
            /// Gets the role of this accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    // An AccessibleRole set explicitly on the button takes precedence. PushButton
                    // is used only when it is left at Default.
                    if (this.button.AccessibleRole != AccessibleRole.Default)
                        return base.Role;

                    // No specific role set
                    return AccessibleRole.PushButton;
                }
            }

            /// <summary>
            /// Gets the state of the object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates states = AccessibleStates.None;
                    if (this.button.Enabled == false)
                    {
                        states |= AccessibleStates.Unavailable;
                    }
                    else if (this.button.Visible)
                    {
                        // If the control is visible, then it can be focused
                        if (this.button.AcceptsFocus)
                            states |= AccessibleStates.Focusable;

                        if (this.button.Focused)
                            states |= AccessibleStates.Focused;
                    }
                    else
                    {
                        states |= AccessibleStates.Invisible;
                    }

                    // Check if the control is visible on/off the screen
                    Rectangle bounds = this.button.Bounds;
                    // Only empty bounds count as offscreen. A control scrolled out of view is not
                    // detected.
                    if (bounds.IsEmpty)
                        states |= AccessibleStates.Offscreen;

                    return states;
                }
            }

            /// <summary>
            /// Gets the UltraButton object associated with the <see cref="UltraButtonAccessibleObject"/>.
            /// </summary>
            public UltraButton UltraButton
            {
                get
                {
                    return button;
                }
            }

            #endregion

        }

    }


    #region UltraButtonControlUIElement Class



	/// <summary>
	/// <see cref="UltraButton"/>'s primary display element.  Hosts a <see cref="UltraButtonUIElement"/> as its child element.
	/// </summary>
	public class UltraButtonControlUIElement : ControlUIElementBase
	{        
		private UltraButtonUIElement buttonElement;

        /// <summary>
        /// Creates a new UIElement instance
        /// </summary>
        /// <param name="button">The button that owns this element.</param>
        public UltraButtonControlUIElement(UltraButton button) : base(button, button) 
        {
        }

        /// <summary>
        /// Exposes the control that is associated with this element cast to UltraButton
        /// </summary>
        /// <remarks>
        /// This is a convenience method which provides cast access to the control since the base
        /// element has a reference to the control of type <see cref="System.Windows.Forms.Control"/>
        /// </remarks>
        public UltraButton Button
        {
            get
            {
                return this.Control as UltraButton;
            }
        }

		/// <summary>
		/// Overridden. Returns the border style of this element instance.  Returns UIElementBorderStyle.None
		/// since this element does not utilize a border.
		/// </summary>
        public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.None; } }

		/// <summary>
		/// Returns the lazily created <see cref="UltraButtonUIElement"/>
		/// </summary>
		private UltraButtonUIElement ButtonElement
		{
			get
			{
                if ( this.buttonElement == null )
                    this.buttonElement = new UltraButtonUIElement( this );

				return this.buttonElement;
			}
		}

        /// <summary>
        /// Overridden. Returns the role of the button
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                UltraButton button = this.Button;

                if (button == null)
                    return base.UIRole;

                return button.ButtonUIRole;
            }
        }

		/// <summary>
		/// Positions the child elements of this element instance.  This overridden version positions the <see cref="UltraButtonUIElement"/> host.
		/// </summary>
		protected override void PositionChildElements() 
		{
			// Clear the child elements collection.
			//
			this.ChildElements.Clear();

			// Ensure that our ButtonElement is instantiated and preinitialized
			//
			this.ButtonElement.DirtyChildElements(false);

            this.ButtonElement.Rect = this.RectInsideBorders;

			// Add the child element
			//
			this.ChildElements.Add( this.ButtonElement );
		}

        /// <summary>
        /// Overridden. Draws the background color for this element.  Draws nothing.
        /// </summary>
        /// <param name="drawParams">Contains relavent draw parameters that calculations can consult.</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // This element should not paint its border or background.  Host elements provide that functionality.
        }

        /// <summary>
        /// Indicates whether a control is right-to-left.
        /// </summary>
        /// <value>One of the <see cref="T:System.Windows.Forms.RightToLeft"/> values. The default is <see cref="F:System.Windows.Forms.RightToLeft.Inherit"/>.</value>
        public override System.Windows.Forms.RightToLeft RightToLeft
        {
            get { return this.Control.RightToLeft; }
        }

        /// <summary>
        /// Overridden. Indicates that scaling the control element dirties its child elements.
        /// </summary>
        protected override bool ControlElementScalingDirtiesChildElements
        {
            get { return true; }
        }
	}


    #endregion //UltraButtonControlUIElement Class


}
