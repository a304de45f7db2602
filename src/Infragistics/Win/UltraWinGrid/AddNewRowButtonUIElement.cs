namespace Infragistics.Win.UltraWinGrid
{
    #region AddNewRowButtonUIElement Class

    using System;
    using System.Drawing.Drawing2D;
	using System.Windows.Automation.Provider;
	using System.Runtime.InteropServices;

	/// <summary>
	/// UIElement representing an add row button.
	/// </summary>
	public class AddNewRowButtonUIElement : ButtonUIElement
	{
        /// <summary>
        /// Initializes a new instance of <see cref="AddNewRowButtonUIElement"/>.
        /// </summary>
        /// <param name="parent">The parent UIElement.</param>
        /// <param name="band">The band associated with this button.</param>
        public AddNewRowButtonUIElement(
            UIElement parent,
            UltraGridBand band)
            : base(parent)
		{
			// The band is stored as the primary context, so Band, ButtonStyle and appearance all
			// read from it; it must be set before anything queries those members.
			this.Initialize(band);

            // subscribe to the left click event
            //
			this.ElementClick += new UIElementEventHandler(this.LeftClick);
		}

		/// <summary>
		/// Internal so a cached element can be rebound to another band without being recreated.
		/// </summary>
		internal void Initialize(UltraGridBand band)
		{
			this.PrimaryContext = band;
		}

		/// <summary>
		/// The handler is removed before base disposal so a disposed element never adds a row on a
		/// stray click.
		/// </summary>
		protected override void OnDispose()
		{
			// unhook the left click event
			//
            this.ElementClick -= new UIElementEventHandler(this.LeftClick);
            
            base.OnDispose();
		}

		/// <summary>
		/// Enabled only when both the base element and the band's resolved add-new setting allow
		/// it; either one being false disables the button.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				if (!base.Enabled) return false;

				// The UIA provider reports this same band setting, but without the base check, so
				// the two can differ when the base element is disabled.
				return this.Band.AddNewBoxButtonEnabledResolved;
			}
		}

		/// <summary>
		/// UltraGridBand that this UIElement is associated with
		/// </summary>
		protected UltraGridBand Band 
        { 
			get
			{
				// Throws InvalidCastException if the primary context was ever set to something
				// other than an UltraGridBand.
				return (UltraGridBand)this.PrimaryContext; 
			}
		}

		/// <summary>
		/// Returns the ButtonStyle of the Band's AddNewBox
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				UltraGridBand band = this.Band;
				// The style comes from the layout-wide add-new box, resolved per band, so buttons
				// of different bands may look different.
				return band.Layout.AddNewBox.GetButtonStyleResolved(band);
			}
		}
	
		/// <summary>
		/// Called to initialize the appearance data used in positioning the child elements. The base class implementation merges and resolves its particular appearance.
		/// </summary>
		/// <param name="appData">The AppearanceData structure to merge and resolve. The AppearanceData.FontData is also initialized in this method.</param>
		/// <param name="flags"></param>
		protected override void InitControlAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			// First call the base class method to get the controls appearance
			base.InitControlAppearance( ref appData, ref flags );

			AddNewBox addNewBox = this.Band.Layout.AddNewBox;

			// Passing false resolves the control-level appearance used to lay out children; the
			// default pass below passes true.
			addNewBox.ResolveButtonAppearance ( ref appData, ref flags, false );
		}
	
		/// <summary>
		/// Called to initialize the appearance when the element is drawn. This method must be overriden to provide element default appearance.
		/// </summary>
		/// <param name="appData">The AppearanceData structure to merge and resolve. The AppearanceData.FontData is also initialized in this method.</param>
		/// <param name="flags">Flags indicating the properties that have not been resolved yet. As properties are resolved the corresponding flag is unset so that subsequent controls do not override the previously resolved value</param>
		protected override void InitializeDefaultAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			// First call the base class method to get the default appearance
			base.InitializeDefaultAppearance( ref appData, ref flags );

			AddNewBox addNewBox = this.Band.Layout.AddNewBox;

			// Runs after the base defaults, so the add-new box settings override only flags still
			// left unresolved.
			addNewBox.ResolveButtonAppearance ( ref appData, ref flags, true );
		}
		
		/// <summary>
		/// Called to position the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// First get the base class to position its child elements
			base.PositionChildElements ();

            // A cached text element is preferred; otherwise the descendant tree is searched for
            // the first text element.
            TextUIElementBase textElement = this.textElement;

            if (textElement == null)
                textElement = (TextUIElementBase)this.GetDescendant (typeof (TextUIElementBase));

            if (textElement != null)
            {
                // Shows the mnemonic underline, so a caption with an ampersand displays the
                // underlined access key.
                textElement.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            }		
		}

		/// <summary>
		/// Adds a new row to the band when the button is clicked while enabled.
		/// </summary>
		private void LeftClick(
            object sender,
            UIElementEventArgs e)
        {
            // Clicks are ignored while disabled, so the base state and the band setting both gate
            // adding a row.
            if (!this.Enabled)
                return;
  
            this.Band.InternalAddNew();
        }

		// Implemented Tooltips for these elements.
		//
        /// <summary>
		/// Returns true if the UIElement expects MouseEnter/MouseLeave notification. Overridden to return true.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get { return true; }
		}
		
		/// <summary>
		/// Called when the mouse hovers on the button
		/// </summary>
		protected internal override void OnMouseHover()
		{
			// Only an UltraGrid owns a tooltip tool; under any other grid type no tooltip is
			// shown.
			UltraGrid grid = this.Band.Layout.Grid as UltraGrid;

			if ( grid == null )
				return;

			// Added code to check for a non-Null ToolTip tool.
			//
			if ( this.Band.AddButtonToolTipText != null )
			{
				ToolTip toolTip = grid.TooltipTool;
				if ( toolTip != null )
				{
					// Margin and text are reset on every hover because the tooltip tool is shared
					// across the grid.
					toolTip.SetMargin ( 1, 1, 1, 1 );

					toolTip.ToolTipText	= this.Band.AddButtonToolTipText;
					toolTip.Show();
				}
			}
		}

		// Implemented Tooltips for these elements.
		//
		/// <summary>
		/// Called when the mouse leaves the button
		/// </summary>
		protected internal override void OnMouseLeave() 
		{
			// Base handling runs first so leave processing happens even when no tooltip is hidden.
			base.OnMouseLeave();

			// Added code to check for a non-Null ToolTip tool.
			//
			UltraGrid grid = this.Band.Layout.Grid as UltraGrid;

			if ( grid == null )
				return;

			// HasTooltipTool is checked first so leaving the button does not create a tooltip tool
			// just to hide it.
			if ( grid.HasTooltipTool )
			{
				ToolTip toolTip = grid.TooltipTool;
				if ( toolTip != null )
				{
					toolTip.Hide();
				}
			}
		}

        #region Accessibility

		// Provide this button with accessibility support
		//
		/// <summary>		
		/// Returns true if the UIElement has its own UI Automation implementation.  If false,
		/// and IsAccessibleElement returns true, the UIElement's accessbile child elements
		/// ancestors will be used.
		/// </summary>
		public override bool IsAccessibleElement
		{
			get
			{
				return true;
			}
		}

        /// <summary>
        /// Created lazily and reused, so every accessibility query for this element gets the same
        /// object.
        /// </summary>
        private System.Windows.Forms.AccessibleObject accessibleObject;

		/// <summary>		
		/// Returns a <see cref="System.Windows.Forms.AccessibleObject"/> representing the element.
		/// </summary>
		public override System.Windows.Forms.AccessibleObject AccessibilityInstance
		{
			get
			{
				// The grid decides the concrete accessible type, which is expected to be
				// AddNewButtonAccessibleObject for this element.
				if ( null == this.accessibleObject )
					this.accessibleObject = this.Band.Layout.Grid.CreateAccessibilityInstance( this );

				return this.accessibleObject;
			}
		}

		/// <summary>
		/// Exposes a subclass of ButtonUIElementBase.ButtonElementAccessibleObject that provides accessibility on the AddNewRowButtonUIElement
		/// </summary>
		[ComVisible(false)]
		public class AddNewButtonAccessibleObject : ButtonUIElementBase.ButtonElementAccessibleObject
		{
			/// <summary>
			/// Initializes a new instance of AddNewButtonAccessibleObject
			/// </summary>
			/// <param name="element">The element that is being accessed.</param>
			public AddNewButtonAccessibleObject( AddNewRowButtonUIElement element ) : base( element )
			{
			}

			private AddNewRowButtonUIElement Button
			{
				// Null if the accessible object wraps a different element type; Band would then
				// throw.
				get { return this.UIElement as AddNewRowButtonUIElement; }
			}

			private UltraGridBand Band
			{
				get { return this.Button.Band; }
			}
			
			/// <summary>
			/// Returns the mnemonic of the button
			/// </summary>
			public override string KeyboardShortcut
			{
				get
				{
					char firstMnemonic = Utilities.GetFirstMnemonicChar( this.Band.AddButtonCaptionResolved );
					
					// A zero char means the caption has no mnemonic, which is reported as no
					// shortcut rather than an empty string.
					return firstMnemonic == 0
						? null
						: new string( firstMnemonic, 1 );
				}
			}

			/// <summary>
			/// Returns a string that identifies the button
			/// </summary>
			public override string Name
			{
				get
				{
					string name = base.Name;

					// An explicitly set name wins; otherwise the caption is used with mnemonic
					// markers stripped, so "&Add" becomes "Add".
					if ( name == null )
						name = Utilities.StripMnemonics( this.Band.AddButtonCaptionResolved );

					return name;
				}
				set
				{
					base.Name = value;
				}
			}
		}

		/// <summary>
		/// A stub class that implements the <see cref="UIElement.UIElementUIAProviderStub"/> for the <see cref="AddNewRowButtonUIElement"/>
		/// </summary>
		internal class AddNewRowButtonUIElementUiaProviderStub : UIElement.UIElementUIAProviderStub
		{
			/// <summary>
			/// Initializes a new instance of <see cref="AddNewRowButtonUIElementUiaProviderStub"/>
			/// </summary>
			/// <param name="addNewRowButtonUIElement">The target <see cref="AddNewRowButtonUIElement"/></param>
			internal AddNewRowButtonUIElementUiaProviderStub(AddNewRowButtonUIElement addNewRowButtonUIElement)
				: base(addNewRowButtonUIElement)
			{
			}

			/// <summary>
            /// Gets the associated band.
            /// </summary>
			public UltraGridBand Band
			{
				get
				{
					// Looks the band up through the element context rather than the protected Band
					// property, which this nested class cannot reach through another type's
					// instance.
					return this.AddNewRowButtonUIElement.GetContext( typeof( UltraGridBand ) ) as UltraGridBand;
				}
			}

			/// <summary>
            /// Gets the AddNewRowButtonUIElement represented by this UiaProvider.
            /// </summary>
			public AddNewRowButtonUIElement AddNewRowButtonUIElement
			{
				get
				{
					return this.Context as AddNewRowButtonUIElement;
				}
			}

			#region Virtual Methods

			/// <summary>
            /// Gets the default automation name
            /// </summary>
			/// <returns>The default automation name</returns>
			protected internal override string GetDefaultName()
			{
				// Unlike the accessible object's Name, mnemonic markers are left in this caption.
				return this.Band.AddButtonCaptionResolved;
			}

			/// <summary>
			/// Returns the AutomationId property of the associated UIElement
			/// </summary>
			/// <returns>The AutomationId property of the associated UIElement</returns>
			protected override string GetAutomationId()
            {
                // The band index serves as the id, so it stays unique only while each band has one
                // add-new button.
                return this.Band.Index.ToString();
            }                       
 
			/// <summary>
			/// Returns the ControlType identifier corresponding to the add new row button.
			/// </summary>
			/// <returns>System.Windows.Automation.ControlType.Button</returns>
			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.Button;
			}

			/// <summary>
			/// Gets an indication of whether or not the element is enabled
			/// </summary>
			/// <returns>Specifies whether or not the element is enabled</returns>
			protected override bool GetIsEnabled()
			{
				return this.Band.AddNewBoxButtonEnabledResolved;
			}

			/// <summary>
			/// Gets an indication of whether or not the associated UIElement can have keyboard focus.
			/// </summary>
			/// <returns>Specifies whether or not the associated UIElement can have keyboard focus.</returns>
			protected override bool GetIsKeyboardFocusable()
			{
				// Reported as focusable even while disabled.
				return true;
			}
			#endregion //Virtual Methods
		}
        #endregion //Accessibilty
		/// <summary>
		/// Method used by a Cache element to determine whether or not its painted contents need to be regenerated.  If this
		/// element and all descendant elements use a visual style renderer, then let those draw the element.  Otherwise,
		/// execute default painting code (regardless of the visual style settings).
		/// </summary>
		/// <param name="drawParams">UIElement drawing parameters.  Element bounds will be used to get/cache/draw painted content.</param>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			// Only 3D buttons are theme drawn; any other style returns false and falls back to
			// default painting.
			if (this.ButtonStyle == UIElementButtonStyle.Button3D)
				return base.DrawTheme(ref drawParams);

			return false;
		}

        #region UI Role
       
        /// <summary>
		/// (read only)<see cref="UIElement.UIRole"/> of this element.
		/// </summary>
		/// <value>Returns <see cref="Infragistics.Win.AppStyling.Definitions.CommonRole"/>.<see cref="Infragistics.Win.AppStyling.Definitions.CommonRole.AddNewBoxButton"/>.</value>
		/// <remarks>
		/// <p class="body">This element has a fixed UIRole (<see cref="Infragistics.Win.AppStyling.Definitions.CommonRole"/>.<see cref="Infragistics.Win.AppStyling.Definitions.CommonRole.AddNewBoxButton"/>) and does not support a <see cref="UIElement.DefaultUIRole"/> (always returns a <see langword="null"/>).</p>
		/// </remarks>
		public override Infragistics.Win.AppStyling.UIRole UIRole { get { return StyleUtils.GetRole(this.Band, StyleUtils.Role.AddNewBoxButton); } }
        #endregion UI Role

        #region UIA Provider

        /// <summary>
        /// Gets a value that indicates whether or not the UIElement has a UI Automation provider implementation.
        /// </summary>
        public override bool IsUiaElement
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the UI Automation provider for this element
        /// </summary>
        /// <returns></returns>
        protected override IRawElementProviderFragment CreateUIAutomationProvider()
        {
            // A new stub is built each time this is called; only its provider is returned.
            return new AddNewRowButtonUIElementUiaProviderStub( this ).Provider;
        }
        #endregion UIA Provider		
	}

	#endregion AddNewRowButtonUIElement Class
}
