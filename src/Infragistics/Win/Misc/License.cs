using System;
using System.Linq;
using System.Text;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Infragistics.Shared;
	using Infragistics.Win;
	using Infragistics.Win.AppStyling;

    /// <summary>
    /// UltraLabel displays a single-line, read-only string that can include hot keys to set the focus on a designated control.
    /// </summary>
    [LicenseProvider(typeof(UltraLicenseProvider))]
    [ToolboxBitmap(typeof(ControlBase), "ToolboxBitmaps.CLR2.UltraLabel.png")]
    [Designer("Infragistics.Win.Misc.Design.UltraLabelDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
    [LocalizedDescription("LD_UltraLabel")]
    [Infragistics.Shared.LicensedProducts("UltraLabel")]
    [DefaultBindingProperty("Text")]
    public class UltraLabel : Infragistics.Win.Misc.AutoSizeControlBase, Infragistics.Shared.IUltraLicensedComponent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UltraLabel"/> class.
        /// </summary>
        public UltraLabel() : base()
        {
            this.license = Utilities.ValidateLicense(typeof(UltraLabel), this);

			// Not selectable and no tab stop: the label only passes focus on through its hotkey.
			this.SetStyle(ControlStyles.Selectable, false);
			this.TabStop = false;
        }

		/// <summary>
		/// The ControlUIElement associated with the control.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get 
			{
				// The element is recreated if it was disposed, so callers never get a dead
				// element.
				if (this.controlElement == null || this.controlElement.Disposed)
				{
					this.controlElement = new UltraLabelControlUIElement( this );
				}

				return this.controlElement;
			}
		}

		#region Border Style Properties

		private const UIElementBorderStyle BorderStyleOuterDefault = UIElementBorderStyle.None;
		private const UIElementBorderStyle BorderStyleInnerDefault = UIElementBorderStyle.None;

		private UIElementBorderStyle borderStyleOuter;
		private UIElementBorderStyle borderStyleInner;

		private UltraLabelControlUIElement controlElement;

		/// <summary>
		/// Returns or sets the border style for the label.
		/// </summary>
		[LocalizedDescription( "LD_UltraLabel_P_BorderStyleInner" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DefaultValue(UIElementBorderStyle.Default)]
		public UIElementBorderStyle BorderStyleInner
		{
			get { return borderStyleInner; }
			set
			{
				if (this.borderStyleInner == value) return;

				// Equal values return before validation, so an undefined value is rejected only
				// when it differs from the current one.
				if (!Enum.IsDefined(typeof(UIElementBorderStyle), value))
					throw new InvalidEnumArgumentException(SR.GetString("LE__Exception_2"), (int)value, typeof(UIElementBorderStyle));

				this.borderStyleInner = value;

				// Cached resolved style values are cleared so the Resolved getters recompute with
				// the new setting.
				StyleUtils.DirtyCachedPropertyVals( this );
				this.NotifyPropChange( LabelPropertyIds.BorderStyleInner );
			}
		}

		/// <summary>
		/// Returns the resolved border style for the label using the style library associated
		/// with it.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property returns the resolved border style that's being used by the button. This could
		/// be the same as the value returned by the <see cref="UltraLabel.BorderStyleInner"/> property if it's not set to UIElementBorderStyle.Default. But if it's set to 
		/// UIElementBorderStyle.Default then determining what the actual border style will depend on the style preset set in the 
		/// <i>UltraWinLabel</i> on the UltraWinStyleLibrary associated with the button. It's this value that <b>BorderStyleResolved</b> returns.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIElementBorderStyle BorderStyleInnerResolved
		{
			get
			{
				object val;
				// Computed once and then cached until DirtyCachedPropertyVals runs. Default falls
				// back to the style library and in the end to None.
				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.BorderStyleInner, out val ) )
					val = StyleUtils.CachePropertyValue( this, StyleUtils.CachedProperty.BorderStyleInner, this.BorderStyleInner,
						UIElementBorderStyle.Default, UIElementBorderStyle.None );

				return (UIElementBorderStyle)val;
			}
		}

		/// <summary>
		/// Returns or sets the border style for the label.
		/// </summary>
		[LocalizedDescription( "LD_UltraLabel_P_BorderStyleOuter" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DefaultValue(UIElementBorderStyle.Default)]
		public UIElementBorderStyle BorderStyleOuter
		{
			get { return borderStyleOuter; }
			set
			{
				if (this.borderStyleOuter == value) return;

				if (!Enum.IsDefined(typeof(UIElementBorderStyle), value))
					throw new InvalidEnumArgumentException(SR.GetString("LE__Exception_2"), (int)value, typeof(UIElementBorderStyle));

				this.borderStyleOuter = value;

				StyleUtils.DirtyCachedPropertyVals( this );
				this.NotifyPropChange( LabelPropertyIds.BorderStyleOuter );
			}
		}

		/// <summary>
		/// Returns the resolved border style for the label using the style library associated
		/// with it.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property returns the resolved border style that's being used by the button. This could
		/// be the same as the value returned by the <see cref="UltraLabel.BorderStyleOuter"/> property if it's not set to UIElementBorderStyle.Default. But if it's set to 
		/// UIElementBorderStyle.Default then determining what the actual border style will depend on the style preset set in the 
		/// <i>UltraWinLabel</i> on the UltraWinStyleLibrary associated with the button. It's this value that <b>BorderStyleResolved</b> returns.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIElementBorderStyle BorderStyleOuterResolved
		{
			get
			{
				object val;
				// The outer style resolves through the main UI role's border setting, unlike the
				// inner style's generic cache.
				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.BorderStyle, out val ) )
					val = StyleUtils.CacheBorderStylePropertyValue( this, StyleUtils.CachedProperty.BorderStyle,
						StyleUtils.GetMainRole( this ),
						this.BorderStyleOuter, UIElementBorderStyle.None );

				return (UIElementBorderStyle)val;
			}
		}

		#endregion
		//
		// ---------------------------------------------------------------------
		protected override bool ProcessMnemonic(char charCode)
		{
			// Hotkeys are ignored when disabled, hidden or UseMnemonic is off, so an inactive
			// label never moves focus.
			if ( !this.UseMnemonic || !this.Enabled || !this.Visible )
				return false;

			if ( Control.IsMnemonic(charCode, this.Text) )
			{
				try
				{
					// The label cannot take focus itself, so its hotkey moves focus to the next
					// tab-stop control after it. This assumes the label has a parent.
					this.Parent.SelectNextControl(this, true, false, true, false);
				}
				catch (System.Security.SecurityException)
				{
					// Ignore errors that might occur from having call stack permissions
				}

				// Returning true claims the key once the mnemonic matches, even if moving focus
				// threw a security exception.
				return true;
			}
			return false;
		}
		// ---------------------------------------------------------------------

		



		/// <summary>
		/// Returns or sets the inner border padding
		/// </summary>
		[LocalizedDescription("LD_UltraLabel_P_InnerBorderPadding")]
		[LocalizedCategory("LC_Appearance")]
		public Size InnerBorderPadding
		{
			get { return innerBorderPadding; }
			set
			{
				if (this.innerBorderPadding == value) return;

				// Negative padding is rejected, since it would grow the content area beyond the
				// borders.
				if (value.Width < 0 || value.Height < 0)
					throw new ArgumentOutOfRangeException(SR.GetString("LE__Exception_2"), value, SR.GetString("LE__Exception_3"));

				this.innerBorderPadding = value;
				StyleUtils.DirtyCachedPropertyVals(this);
				this.NotifyPropChange(LabelPropertyIds.InnerBorderPadding);
			}
		}

		/// <summary>
		/// Resets the InnerBorderPadding property to its default value.
		/// </summary>
		public void ResetInnerBorderPadding()
		{
			this.InnerBorderPadding = InnerBorderPaddingDefault;
		}

		/// <summary>
		/// Indicates whether the InnerBorderPadding should be serialized
		/// </summary>
		/// <returns>Returns true if the current InnerBorderPadding value is different from the default</returns>
		protected bool ShouldSerializeInnerBorderPadding()
		{
			return this.InnerBorderPadding != UltraLabel.InnerBorderPaddingDefault;
		}


		/// <summary>
		/// UltraLabel doesn't support TabStop setting. This setting doesn't have any affect.
		/// </summary>
		[DefaultValue(false)]
		[Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public new bool TabStop
		{
			get
			{
				return base.TabStop;
			}
			set
			{
				base.TabStop = value;
			}
		}

        #region ImeMode

        /// <summary>
        /// Gets the ime mode to be used when the control gets the focus.
        /// </summary>
        protected override System.Windows.Forms.ImeMode DefaultImeMode
        {
            get
            {
                return System.Windows.Forms.ImeMode.Disable;
            }
        }

        /// <summary>
        /// Specifies the IME (Input Method Editor) status supported by the control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new System.Windows.Forms.ImeMode ImeMode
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

        #endregion // ImeMode

        /// <summary>
		/// Default control size
		/// </summary>
		/// <returns></returns>
		protected override Size DefaultSize
		{
			get
			{
				return new Size( 100, 23 );
			}
		}

		/// <summary>
		/// Indicates whether text should be truncated to show an ellipsis (…) when it is too long to fit in the display area.
		/// </summary>
		[DefaultValue( true )]
		[LocalizedDescription("LD_UltraLabel_P_AutoEllipsis")]
		[LocalizedCategory("LC_Behavior")]
		public bool AutoEllipsis
		{
			get
			{
				return this.autoEllipsis;
			}
			set
			{
				if ( this.autoEllipsis == value )
					return;

				this.autoEllipsis = value;
				this.NotifyPropChange( LabelPropertyIds.AutoEllipsis );
			}
		}

		/// <summary>
		/// Resets the AutoEllipsis property to its default value.
		/// </summary>
		public void ResetAutoEllipsis( )
		{
			this.AutoEllipsis = true;
		}

		/// <summary>
		/// Indicates whether the AutoEllipsis should be serialized
		/// </summary>
		/// <returns>Returns true if the current AutoEllipsis value is different from the default</returns>
		protected bool ShouldSerializeAutoEllipsis( )
		{
			// The default is true, so only false is serialized.
			return !this.AutoEllipsis;
		}

        /// <summary>
        /// Calculates the preferred size of the control based on the specified constraining proposed size. The resulting
        /// size is used when autosizing the layout item associated with the control.
        /// </summary>
        /// <param name="proposedSize">Proposed size based on constraints imposed by siblings</param>
        /// <returns>A System.Drawing.Size representing the preferred size of the control</returns>
        protected override Size CalculatePreferredSize(Size proposedSize)
        {
            Size innerSpaceSize = Size.Empty;

            UIElementBorderStyle borderStyle = this.BorderStyleOuterResolved;
            if (borderStyle != UIElementBorderStyle.None)
            {
                UIElementBorderWidths widths = DrawUtility.CalculateBorderWidths(
                    borderStyle, Border3DSide.All,
                    this.ControlUIElement );

                // Outer border widths come first; this order matches the nesting that
                // RectInsideBorders and DrawBorders use.
                innerSpaceSize.Width += widths.Left + widths.Right;
                innerSpaceSize.Height += widths.Top + widths.Bottom;
            }

            UIElementBorderStyle innerBorderStyle = this.BorderStyleInnerResolved;
            if (innerBorderStyle != UIElementBorderStyle.None)
            {
                UIElementBorderWidths widths = DrawUtility.CalculateBorderWidths(
                    innerBorderStyle, Border3DSide.All,
                    this.ControlUIElement );

                innerSpaceSize.Width += widths.Left + widths.Right;
                innerSpaceSize.Height += widths.Top + widths.Bottom;
            }

            Size innerBorderPadding = this.InnerBorderPadding;
            if (!innerBorderPadding.IsEmpty)
            {
                // Padding applies on both sides, hence the factor of two. The getters and the
                // drawing code inflate by the negative padding on each side.
                innerSpaceSize.Width += innerBorderPadding.Width * 2;
                innerSpaceSize.Height += innerBorderPadding.Height * 2;
            }

            // Borders and padding are taken out before measuring the content and added back after,
            // so the content sees only the space inside them. Example: outer border 1 per side,
            // inner 2 per side, padding (3,3) give 2+4+6 = 12 on each axis; a proposed 100x30 is
            // measured as 88x18.
            proposedSize = Size.Subtract(proposedSize, innerSpaceSize);
            Size preferredSize = this.GetRequiredImageAndTextSize(proposedSize);

            preferredSize = Size.Add( preferredSize, innerSpaceSize );

            return preferredSize;
        }

		/// <summary>
		/// Used to find how much width is available for text if the control width were 'width' after taking into account 
		/// the border widths, etc...
		/// </summary>
		/// <param name="width"></param>
		/// <returns></returns> <remarks>We want to subtract the width of the borders and any extra stuff we add as new
		/// features come along. Just for future reference, we also need to take into account the non-default borders that 
		/// may come along (things like the flat border)</remarks>
		protected override int CalculateWidthAvailable( int width )
		{
			UIElementBorderStyle borderStyle = this.BorderStyleOuterResolved;
			if ( borderStyle != UIElementBorderStyle.None )
			{
				UIElementBorderWidths widths = DrawUtility.CalculateBorderWidths( borderStyle, Border3DSide.All,
					this.ControlUIElement );

				width = width - ( widths.Left + widths.Right );
			}

			UIElementBorderStyle iborderStyle = this.BorderStyleInnerResolved;
			if ( iborderStyle != UIElementBorderStyle.None )
			{
				UIElementBorderWidths widths = DrawUtility.CalculateBorderWidths( iborderStyle, Border3DSide.All,
					this.ControlUIElement );

				width = width - ( widths.Left + widths.Right );
			}

			Size innerBorderPadding = this.InnerBorderPadding;
			if ( !innerBorderPadding.IsEmpty )
				width -= innerBorderPadding.Width * 2;

			return width;
		}

		/// <summary>
		/// Resolves the /default/ appearance for the label
		/// </summary>
		/// <param name="appearance">The AppearanceData object to be resolved</param>
		/// <param name="requestedProps">The appearance props that are being requested resolution</param>
		protected override void ResolveDefaultAppearance(ref Infragistics.Win.AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ( !appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign) &&
				(requestedProps & AppearancePropFlags.TextHAlign) != 0)
			{
				// Label defaults to top-left text. Only props that were requested and not set
				// explicitly are filled in, and they are cleared from requestedProps so the base
				// class does not resolve them again.
				appearance.TextHAlign = HAlign.Left;
				requestedProps = requestedProps & ~AppearancePropFlags.TextHAlign;
			}

			if ( !appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign) &&
				(requestedProps & AppearancePropFlags.TextVAlign) != 0)
			{
				appearance.TextVAlign = VAlign.Top;
				requestedProps = requestedProps & ~AppearancePropFlags.TextVAlign;  
			}

            // Ellipsis trimming is a default only; trimming set explicitly on an appearance wins
            // over AutoEllipsis.
            if (this.AutoEllipsis && !appearance.HasPropertyBeenSet( AppearancePropFlags.TextTrimming )
				&& (requestedProps & AppearancePropFlags.TextTrimming) != 0)
			{
				appearance.TextTrimming = TextTrimming.EllipsisCharacterWithLineLimit;
				requestedProps = requestedProps & ~AppearancePropFlags.TextTrimming;  
			}

			base.ResolveDefaultAppearance (ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Function used against creating a component role instance the very first time when needed. If roling is disabled for the control
		/// then doesn't create a component role. If role for this component has been dynamically turned off, then returns null.
		/// </summary>
		/// <returns>A component role object or null.</returns>
		protected override ComponentRole CreateComponentRole( )
		{
			return new MiscControlRole(this, StyleUtils.ComponentType.UltraLabel);
		}

		#region About

		/// <summary>
		/// Displays the About dialog at design time.
		/// </summary>
		[DesignOnly(true)]
		[LocalizedDescription("LD_UltraLabel_P_About")]
		[LocalizedCategory("LC_Design")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ParenthesizePropertyName(true)]
		[Editor(typeof(AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[MergableProperty(false)]
		public object About
		{
			get
			{
				return null;
			}
		}

		#endregion //About

		#region IUltraLicensedComponent Members

		UltraLicense IUltraLicensedComponent.License
		{
			get
			{
				return this.license;
			}
		}

		#endregion //IUltraLicensedComponent Members

        #region UltraLabelAccessibilityInstance

        /// <summary>
        /// Accessible object for the UltraLabel.
        /// </summary>
        protected class UltraLabelAccessibleObject : UltraControlAccessibleObject
        {
            UltraLabel label;

            /// <summary>
            /// Constructor for the accessibility instance. Saves off the AccessibleObject being wrapped.
            /// </summary>
            /// <param name="label">UltraLabel that is giving up Accessiblity Info</param>
            public UltraLabelAccessibleObject(UltraLabel label) : base(label)
            {
                this.label = label;
            }

            #region GetFocused

            /// <summary>
            /// Retrieves the currently focused accessible child
            /// </summary>
            /// <remarks>
            /// <para class="body">Returns an AccessibleObject that represents the currently focused
            /// accessible child of the control or null if no accessible child has the focus.</para>
            /// </remarks>
            /// <returns>Returns an AccessibleObject that represents the currently focused accessible child of the control or null if no accessible child has the focus</returns>
            public override AccessibleObject GetFocused()
            {
                return this.GetFocusedChildControl();
            }

            #endregion //GetFocused

            #region GetSelected

            /// <summary>
            /// Retrieves the currently selected accessible child.
            /// </summary>
            /// <remarks>
            /// <p class="body">The label has no selectable accessible children, so this always returns null.</p>
            /// </remarks>
            /// <returns>Always null.</returns>
            public override AccessibleObject GetSelected()
            {
                return null;
            }

            #endregion //GetSelected

            #region HitTest

            /// <summary>
            /// Returns the accessible object at the specified point.
            /// </summary>
            /// <remarks>
            /// <p class="body">HitTest is used to retrieve the accessible child of the control that is displayed at the input coordinates.</p>
            /// </remarks>
            /// <param name="x">X coordinate to test</param>
            /// <param name="y">Y coordinate to test</param>
            /// <returns>Returns an AccessibleObject at the specified coordinates. If does not exist returns this AccessibleObject</returns>
            public override AccessibleObject HitTest(int x, int y)
            {
                AccessibleObject hitTestResult = base.HitTest(x, y);
                if (hitTestResult != this)
                    return hitTestResult;
                return this;
            }

            #endregion //HitTest

            #region Navigate

            /// <summary>
            /// Retrieves an object that is bound to a specific location and direction.
            /// </summary>
            /// <param name="navdir">A AccessibleNavigation value specifying the direction.</param>
            /// <remarks>
            /// <p class="body">Retrieves the AccessibleObject that represents, relative to the location forwhich navigation is requested, 
            /// the next accessible object in the direction identified in the navdir parameter. Locations with no associated 
            /// AccessibleObject return null unless the navigation is AccessibleNavigation.FirstChild or 
            /// AccessibleNavigation.LastChild.</p>
            /// </remarks>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                return base.Navigate(navdir);
            }

            #endregion //Navigate

            #region Role

            /// <summary>
            /// Returns the accessible Role for the UltraLabel
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    // An explicit AccessibleRole set on the label is honored; otherwise the label
                    // reports as static text.
                    if (this.label.AccessibleRole != AccessibleRole.Default)
                        return base.Role;

                    return AccessibleRole.StaticText;
                }
            }

            #endregion //Role

            #region State

            /// <summary>
            /// Indicates the state of the UltraLabel
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    // Always read-only. A control with empty bounds is reported as offscreen.
                    AccessibleStates stateVale = AccessibleStates.ReadOnly;

                    // True if the object visible
                    if (!this.label.Visible)
                        stateVale |= AccessibleStates.Invisible;

                    // True if the object is off the screen.
                    Rectangle rect = this.label.Bounds;

                    if (rect.IsEmpty)
                        stateVale |= AccessibleStates.Offscreen;

                    return stateVale;
                }
            }

            #endregion // State

            /// <summary>
            /// Gets the UltraLabel.
            /// </summary>
            public UltraLabel UltraLabel
            {
                get
                {
                    return this.label;
                }
            }

        }
        #endregion // UltraLabelAccessibilityInstance

        #region CreateAccesibilityInstance

        /// <summary>
        /// Called only the first time accessibility is requested.
        /// </summary>
        /// <returns></returns>
        protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new UltraLabelAccessibleObject(this);
		}

		#endregion //CreateAccesibilityInstance	

		#region Private Members

		private Infragistics.Shared.UltraLicense license;
		private const bool AutoEllipsisDefault = true;
		private bool autoEllipsis = true;

		#endregion //Private Members

		private static readonly Size InnerBorderPaddingDefault = Size.Empty;
		private Size innerBorderPadding = UltraLabel.InnerBorderPaddingDefault;
	}

    /// <summary>
    /// The UI element for the Control (which is derived from ControlBase)
    /// </summary>
    public class UltraLabelControlUIElement : ControlUIElementBase, IToolTipItem
	{
		#region Private Variables

		private ImageAndTextUIElementEx imageAndTextElement				= null;

		#endregion Private Variables

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="label">The label for which to create an element</param>
		public UltraLabelControlUIElement( UltraLabel label )
            : base(label, label)
		{
		}

		#endregion Constructor

		#region Base Class Overrides

			#region Label

		/// <summary>
		/// Returns the label control.
		/// </summary>
		public UltraLabel Label
		{
			get
			{
				return this.Control as UltraLabel;
			}
		}

			#endregion Label

			#region ImageAndTextElement

		/// <summary>
		/// Lazily initialized ImageAndTextUIElement reference that contains the image and text that 
		/// will be displayed in the label.
		/// </summary>
		public ImageAndTextUIElementEx ImageAndTextElement
		{
			get
			{
				if ( null == this.imageAndTextElement ) 
					this.imageAndTextElement = new ImageAndTextUIElementEx( this );

				return this.imageAndTextElement;
			}
		}

			#endregion ImageAndTextElement

		#region RectInsideBorders

		/// <summary>
		/// Returns the client rectangle once any borders have been subtracted out.
		/// </summary>
		public override System.Drawing.Rectangle RectInsideBorders
		{
			get
			{
				Rectangle insideBorders = base.RectInsideBorders;

				UIElementBorderStyle borderStyle = this.BorderStyleInner;
				UltraLabel ultraLabel = this.Label;
				if ( null != ultraLabel && borderStyle != UIElementBorderStyle.None )
				{
					UIElementBorderWidths widths = DrawUtility.CalculateBorderWidths(
						borderStyle, Border3DSide.All,
						this
						);

					insideBorders.X += widths.Left;
					insideBorders.Width -= (widths.Right + widths.Left);
					insideBorders.Y += widths.Top;
					insideBorders.Height -= (widths.Bottom + widths.Top);
				}

				// subtract out the inner padding
				Size innerBorderPadding = ultraLabel.InnerBorderPadding;
				// Padding is removed even when there is no inner border, matching
				// CalculatePreferredSize. If Label is null, this line throws, unlike the guarded
				// check above.
				insideBorders.Inflate( -innerBorderPadding.Width, -innerBorderPadding.Height );

				return insideBorders;
			}
		}

			#endregion RectInsideBorders

			#region BorderStyle

		/// <summary>
		/// Returns the enumerated border style for the button.  Derived classes needing to
		/// return an actual border style override this property.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraLabel label = this.Label;
				return null == label ? UIElementBorderStyle.None : label.BorderStyleOuterResolved;
			}
		}

		private UIElementBorderStyle BorderStyleInner
		{
			get
			{
				UltraLabel label = this.Label;
				return null == label ? UIElementBorderStyle.None : label.BorderStyleInnerResolved;
			}
		}

			#endregion BorderStyle

        /// <summary>
        /// Retrieves the UI role as resolved on this object
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                return StyleUtils.GetMainRole( this.Label );
            }
        }

            #region Region

		/// <summary>
		/// The region to be used for the element
		/// </summary>
		public override Region Region
		{
			get
			{
				return DrawUtility.CreateBorderRegion(this.rectValue, this.BorderStyle, Corners.All);				
			}
		}

			#endregion Region

			#region ClipSelf

        /// <summary>
        /// Indicates whether the element clips its children.
        /// </summary>
        protected override bool ClipSelf
        {			
			get
			{
				UIElementBorderStyle borderStyle = this.BorderStyle;

				// Only rounded border styles clip children, so content cannot paint outside the
				// rounded corners. The Region getter shapes the element the same way.
				if ( DrawUtility.IsRoundedBorderStyle( borderStyle ) )
					return true;

				return false;
        	}
		}

		#endregion ClipSelf

			#region ToolTipItem

		/// <summary>
		/// Returns or sets the tooltip item for this element. If not null or set, returns
		/// the tooltip item set in the the parent element. If this is not set to something
		/// it will end up getting set to the a default tooltip item when people try to
		/// show tool tips for this element.
		/// </summary>
		public override IToolTipItem ToolTipItem
		{
			// The element serves as its own tooltip item so cut-off text decides the tooltip. The
			// setter throws because another item would bypass that.
			get
			{
				return this;
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

        /// <summary>
        /// When <see cref="UltraLabel.AutoEllipsis" /> is enabled, this returns 
        /// the Text or String.Empty if the text is fully visible.
        /// </summary>
		internal string ToolTipText
		{
			get
			{
                // An empty string means no tooltip. The full text is shown only when AutoEllipsis
                // is on and the text element reports that some text was cut off.
                if (!this.Label.AutoEllipsis || this.ImageAndTextElement.TextElement.IsTextFullyVisible)
					return string.Empty;

				return this.Label.Text;
			}
		}

			#endregion Tooltip item

		#endregion Base Class Overrides

        #region Base Overrides

        #region PositionChildElements

        /// <summary>
        /// Allows derived classes to postion child elements.
        /// Called when tihe element's rect fields are set or if 
        /// a border or padding changes.
        /// </summary>
        protected override void PositionChildElements()
        {
			// Clear old elements
			this.ChildElements.Clear();

			UltraLabel label = this.Label;

			if ( label == null )
				return;

			ImageAndTextUIElementEx imageTextElement = this.ImageAndTextElement;

			imageTextElement.Text = label.Text;
			imageTextElement.HotkeyPrefix = label.HotkeyStyle;
			imageTextElement.UseTextPlacement = false;
			imageTextElement.WrapText = label.WrapText;
			imageTextElement.MultiLine = true;			
			imageTextElement.Padding = label.Padding;

			// Add text and image parameters

			Infragistics.Win.AppearanceData appData = new AppearanceData();

			// We don't really care that we have to request all of the props below. you can still turn off
			// individual props in the inner appearance collection that should not be inherited from the parent
			AppearancePropFlags flags = AppearancePropFlags.AllRender;

			// Resolves through the label's ResolveAppearance, so defaults such as left/top
			// alignment and ellipsis trimming apply here.
			this.InitAppearance(ref appData, ref flags);

			imageTextElement.ImageHAlign = appData.ImageHAlign;
			imageTextElement.ImageVAlign = appData.ImageVAlign;
			imageTextElement.TextHAlign = appData.TextHAlign;
			imageTextElement.TextVAlign = appData.TextVAlign;

			// If an image was specified for the label then use it.
			// We are not checking for the existence of an imagelist, since the appearance object will
			// deal with that
			//
			imageTextElement.ImageElement.ColorMaps = label.GetImageColorMapTable( appData.Image );

			// A direct Image wins. Otherwise the image is looked up in the ImageList of whichever
			// control provides one; if neither does, the image set earlier is left in place.
			if ( appData.Image is System.Drawing.Image )
			{
				imageTextElement.Image = (Image)appData.Image;
			}
			else
			{
				ControlUIElementBase elem = this.ControlElement;

				// The appearance 'should' have an image list, but if not, then we need
				// to check the control to see if it is an ImageListProvider, and if so, we
				// need to call GetImage with the Control's ImageList, otherwise call it with
				// null
				//
				if ( elem != null )
				{
					if ( elem.Control is IImageListProvider)
                        imageTextElement.Image = appData.GetImage(((IImageListProvider)this.Control).ImageList);
					else if ( elem.UltraControl is IImageListProvider )
						imageTextElement.Image = appData.GetImage(((IImageListProvider)this.ControlElement.UltraControl).ImageList);
				}
				else
					imageTextElement.Image = null;
			}
			imageTextElement.ScaledImageSize = label.GetImageSize( ref appData );
			imageTextElement.ScaleImage = Infragistics.Win.ScaleImage.Always;
			// The child gets the rectangle inside both borders and the padding, which keeps it in
			// line with CalculatePreferredSize.
			imageTextElement.Rect = this.RectInsideBorders;

			// Counting rendered characters lets IsTextFullyVisible tell whether the ellipsis cut
			// text. It is enabled only with AutoEllipsis, so the tooltip check depends on this
			// flag.
			imageTextElement.TextElement.TrackCharactersRendered = label.AutoEllipsis;

			// Newer elements such as this one, shouldn't have to create subitem
			// objects (which seem clunky) - simply add their child elements instead
			this.ChildElements.Add( imageTextElement );
        }

		#endregion PositionChildElements

		#region InitAppearance

		/// <summary>
		/// Called to give the element a chance to init its appearance data. The
		/// 'requestedProps' parameter includes only those props that the caller
		/// expects to use when rendering. ResolveAppearance calls can be expensive
		/// if lots of props need to be evaluated and many times this method is called 
		/// when only a few props are needed, so this parameter gives us an opportunity 
		/// to avoid a potentially lot of extra work. 
		/// </summary>
		/// <param name="appearance">AppearanceData struct to use when calling ResolveAppearance</param>
		/// <param name="requestedProps">Indicates which appearance settings will be needed</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraLabel label = this.Label;
			if ( label != null )
				label.ResolveAppearance(ref appearance, ref requestedProps);

			base.InitAppearance(ref appearance, ref requestedProps);
		}

		#endregion InitAppearance

        #region DrawBorders

        /// <summary>
        /// Draws the borders of the element
        /// </summary>
        /// <param name="drawParams">structure containing the device contxt, clip rects, appearance, etc.</param>
        protected override void DrawBorders( ref UIElementDrawParams drawParams )
        {
            base.DrawBorders( ref drawParams );
			
			// Draw borders using colors from appearance
			//
			UIElementBorderStyle iborderstyle = this.BorderStyleInner;
			if ( iborderstyle == UIElementBorderStyle.None )
				return;

			// The inner border is drawn just inside the outer border, then moved inward by the
			// padding. RectInsideBorders takes the padding off inside the inner border as well, so
			// text sits that far from the inner edge.
			Rectangle innerBorders	= base.RectInsideBorders;

			Color borderColor;
			// Flat styles use the plain border color. 3D styles use BorderColor3DBase and fall
			// back to the back color when that is empty, so their shading comes from the
			// background.
			switch( iborderstyle )
			{
				case UIElementBorderStyle.Dotted:
				case UIElementBorderStyle.Dashed:
				case UIElementBorderStyle.Solid:
					borderColor	= drawParams.AppearanceData.BorderColor;
					break;
				default :
					borderColor	= drawParams.AppearanceData.BorderColor3DBase;
					if ( borderColor == Color.Empty )
						borderColor = drawParams.AppearanceData.GetBackColor( this.Enabled );
					break;
			}

			// subtract out the inner padding
			//
			UltraLabel label = this.Label;
			if ( label != null && iborderstyle != UIElementBorderStyle.None )
			{
				Size innerBorderPadding = label.InnerBorderPadding;
				innerBorders.Inflate( -innerBorderPadding.Width, -innerBorderPadding.Height );
			}

			drawParams.DrawBorders( iborderstyle, Border3DSide.All, borderColor, innerBorders, drawParams.InvalidRect );
		}

		#endregion DrawBorders

		#region RightToLeft

		/// <summary>
		/// Returns the right-to-left setting of the owning control.
		/// </summary>
		public override RightToLeft RightToLeft
		{
			get
			{
				return this.Control.RightToLeft;
			}
		}

		#endregion RightToLeft

		#endregion Base Overrides

		#region IToolTipItem Members

		ToolTipInfo IToolTipItem.GetToolTipInfo(Point mousePosition, UIElement element, UIElement previousToolTipElement, Infragistics.Win.ToolTipInfo toolTipInfo)
		{
			string text = this.ToolTipText;
			// With no text, the tooltip info is passed back unchanged, so no cut-off text means no
			// tooltip text is added.
			if ( !string.IsNullOrEmpty( text ) )
				toolTipInfo.ToolTipText = text;

			return toolTipInfo;
		}

		#endregion
	}

    #region ControlLayoutItem

    /// <summary>
	/// Class used to embed a control in Layout Manager.
	/// </summary>
	public class ControlLayoutItem : 
		Infragistics.Win.Layout.ILayoutItem
	{
		#region Private Members

		private System.Windows.Forms.Control control;

        private object constraint;
		private Size minimumSize						= System.Drawing.Size.Empty;
		private Size preferredSize						= System.Drawing.Size.Empty;
		private bool includeInLayout					= true;

		#endregion Private Members

		#region Constructor

        public ControlLayoutItem(Control control)
        {
            if (control == null)
                throw new ArgumentNullException("control");

            this.control = control;

            this.includeInLayout = this.IncludeInLayoutDefault;

            // -1 marks the size as unset so the getters defer to the control. Size.Empty cannot
            // serve, since (0,0) is a valid explicit size.
            this.minimumSize = new Size(-1, -1);

            this.preferredSize = new Size(-1, -1);


        }

		#endregion Constructor

		#region ControlLayoutItem-Specific Methods and properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.Control Control
		{
			get
			{
				return this.control;
			}
		}
		#endregion ControlLayoutItem-Specific Methods and properties

		#region ILayoutItem Members

		public Size MinimumSize 
		{
			get 
			{
				// A width or height of -1 means "not set". Then the size comes from the control,
				// via ILayoutItem when the control implements it, otherwise from
				// Control.MinimumSize. An explicit size is used only when both parts are set.
				if ((this.minimumSize.Width == -1) || (this.minimumSize.Height == -1))
				{
					// if the control implements the interface,
					// then return its minimum pref sizes,
					// otherwise return the control's pref sizes
					if (this.Control is Infragistics.Win.Layout.ILayoutItem)
						return((Infragistics.Win.Layout.ILayoutItem)this.Control).MinimumSize;
					else
						return this.Control.MinimumSize;
				}
				else
					return this.minimumSize;
			}
			set 
			{
				this.minimumSize = value;
			}
		}

		public bool ShouldSerializeMinimumSize()
		{
			// Serialize when either part is set, matching the getter, which treats the pair as
			// unset only when both are -1.
			if (this.minimumSize.Width != -1)
				return true;

			if (this.minimumSize.Height != -1)
				return true;

			return false;
		}

		public void ResetMinimumSize()
		{
			this.MinimumSize = new Size(-1,-1);
		}

		public Size PreferredSize
		{
			get 
			{
				// Same -1 rule as MinimumSize. An auto-sized control gives its PreferredSize
				// unless that is empty; otherwise the current Size is used.
				if ((this.preferredSize.Width == -1) || (this.preferredSize.Height == -1))
				{
					// if the control implements the interface,
					// then return its preferred size,
					// otherwise return the control's sizes
					//
					if (this.Control is Infragistics.Win.Layout.ILayoutItem)
						return ((Infragistics.Win.Layout.ILayoutItem)this.Control).PreferredSize;
					if (this.Control.AutoSize)
					{
						Size size = this.Control.PreferredSize;
						if (!size.IsEmpty)
							return size;
					}

					return this.Control.Size;
				}
				else
					return this.preferredSize;
			}
			set
			{
				this.preferredSize = value;
			}
		}

		public bool ShouldSerializePreferredSize()
		{
			if (this.preferredSize.Width != -1)
				return true;

			if (this.preferredSize.Height != -1)
				return true;

			return false;
		}

		public void ResetPreferredSize()
		{
			this.PreferredSize = new Size(-1,-1);
		}

		[DefaultValue(true)]
		public bool IncludeInLayout 
		{
			get
			{
				return this.includeInLayout;
			}
			set 
			{
				// Equal values return early; no notification is raised either way.
				if (this.includeInLayout == value)
					return;

				this.includeInLayout = value;
			}
		}

        public object Constraint
        {
            get
            {
                return this.constraint;
            }

            set
            {
                this.constraint = value;
            }
        }

		internal bool IncludeInLayoutDefault
		{
			get
			{
				// Error image controls are left out of layout by default; everything else is
				// included.
				if (this.control != null && this.control is ErrorImageControl)
					return false;
                
				return true;
			}
		}

		Size Infragistics.Win.Layout.ILayoutItem.MinimumSize
		{
			get
			{
				return this.MinimumSize;
			}
		}

		Size Infragistics.Win.Layout.ILayoutItem.PreferredSize
		{
			get
			{
				return this.PreferredSize;
			}
		}

		bool Infragistics.Win.Layout.ILayoutItem.IsVisible
		{
			get
			{
				// Items excluded by IncludeInLayout, and disposed or disposing controls, are never
				// laid out; the disposed check comes before any property of the control is read.
				if( ! this.IncludeInLayout )
					return false;

				if ( this.Control.IsDisposed || this.Control.Disposing )
					return false;

				// We want to check the 'local' visibility of the control. We only
				// want to look at the visibility of the parent if the control itself
				// is visible.
				if( !  this.Control.Visible )
				{
					// Reached only when the control itself reports not visible; a parent is needed
					// to tell "hidden because the parent is hidden" apart from "hidden on its
					// own", and without a parent the item is treated as not visible.
					System.Windows.Forms.Control parent = Utilities.GetParent( this.Control );
					if ( null == parent )
						return false;

					// In design mode inside a grid-bag layout panel, the designer's Visible
					// property descriptor is read instead of the runtime Visible, since the layout
					// manager itself toggles runtime visibility while cells are moved.
					if ( parent is Infragistics.Win.Misc.UltraGridBagLayoutPanel
						&& null != parent.Site && parent.Site.DesignMode )
					{
						// In grid-bag layout manager, the control is made visible/invisible in design
						// mode automatically when the cell contents are moved around by the layout manager.
						// Therefore take the designer's Visible value into consideration when checking
						// for whether the control is visible.
						System.ComponentModel.PropertyDescriptor propertyDescriptor
							= System.ComponentModel.TypeDescriptor.GetProperties( this.control )[ "Visible" ];

						if ( null != propertyDescriptor && false.Equals( propertyDescriptor.GetValue( this.Control ) ) )
							return false;
					}
					else
					{
						// A hidden control under a visible parent was hidden on its own, so it
						// leaves the layout. If the parent is hidden too, the control's own flag
						// says nothing and it stays in the layout.
						if ( parent.Visible )
							return false;
					}
				}
				
				// If the control is docked, there is no need to do the auto sizing or layouting.
				//
				if ( System.Windows.Forms.DockStyle.None != this.Control.Dock )
					return false;

                // Drop-down controls float above the form and must not take layout space.
                if (DropDownManager.IsDropDownControl(this.Control))
                    return false;

                if ( this.Control is Infragistics.Win.Layout.ILayoutItem )
					return ((Infragistics.Win.Layout.ILayoutItem)this.Control).IsVisible;

				// Ignore the chart's tooltip control which is added to the chart's controls collection.
				//
				if ( "Infragistics.Win.UltraWinChart.IGWinTooltip" == this.Control.GetType().FullName )
					return false;

				return true;
			}
		}

		#endregion
	}
	#endregion // ControlLayoutItem
}
