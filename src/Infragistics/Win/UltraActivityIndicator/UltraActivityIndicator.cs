using System.ComponentModel;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraActivityIndicator
{

	/// <summary>
	/// Represents a control that presents immediate feedback to the user that an operation might take a while to complete.
	/// </summary>
	[System.Drawing.ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraActivityIndicator.png")]
	[Infragistics.Shared.ProductLicense("UltraActivityIndicator")]
	[System.ComponentModel.LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
	[System.ComponentModel.Designer("Infragistics.Win.UltraActivityIndicator.UltraActivityIndicatorDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	[System.ComponentModel.DefaultProperty("AnimationEnabled")]
	[Infragistics.Shared.LocalizedDescription("LD_UltraActivityIndicator")]
	public class UltraActivityIndicator : Infragistics.Win.UltraControlBase, Infragistics.Shared.IUltraLicensedComponent
	{
        /// <summary>
        /// Names under which application styling looks up the marker width and view style.
        /// </summary>
        internal const string AppStyling_MarqueeMarkerWidth = "MarqueeMarkerWidth";
        internal const string AppStyling_ViewStyle = "ViewStyle";

        #region Member Variables

        private bool animationEnabled;
        private UIElementBorderStyle borderStyle;
        private ActivityIndicatorControlUIElement controlUIElement;
        private MarqueeAnimationStyle marqueeAnimationStyle;
        private int marqueeMarkerWidth;
        private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;
        private ActivityIndicatorViewStyle viewStyle;
        private AppearancesCollection appearances;
        private AppearanceHolder appearanceHolder;
        private AppearanceHolder marqueeFillAppearanceHolder;
        private string animationEnabledText;
        /// <summary>
        /// Default interval in milliseconds between animation steps; ShouldSerializeAnimationSpeed
        /// and ResetAnimationSpeed rely on this same value.
        /// </summary>
        private int animationSpeed = 100;

        #endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraActivityIndicator"/> class.
		/// </summary>
		public UltraActivityIndicator()
			: base()
		{	
			// Validation failing with a missing file is ignored, so the control is still built
			// with the license left null.
			try
			{
				this.license = System.ComponentModel.LicenseManager.Validate(typeof( UltraActivityIndicator ), this) as Infragistics.Shared.UltraLicense;
			}
			catch ( System.IO.FileNotFoundException )
			{
			}

			// The control is drawn entirely by its UI elements: repaint on resize, paint only in
			// WM_PAINT with double buffering, and it never takes focus or hosts children.
			this.SetStyle( System.Windows.Forms.ControlStyles.ResizeRedraw, true );
			this.SetStyle( System.Windows.Forms.ControlStyles.ContainerControl, false );
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
			this.SetStyle( System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true );
			this.SetStyle( System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true );
			// A non-selectable control is skipped by focus and tabbing, which is why TabStop,
			// TabIndex and the key and focus events are hidden below.
			this.SetStyle( System.Windows.Forms.ControlStyles.Selectable, false );
		}

        #endregion Constructor

        #region ControlUIElement

        /// <summary>
        /// Returns a reference to the primary UIElement for the control.
        /// </summary>
        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                // The element is recreated when it has been disposed as well as when it is
                // missing, so callers after Dispose or a rebuild still get a live element.
                if (this.controlUIElement == null || this.controlUIElement.Disposed)
                    this.controlUIElement = new ActivityIndicatorControlUIElement(this, this);

                return this.controlUIElement;
            }
        }

        #endregion

        #region ComponentRole
        /// <summary>
        /// Method which creates the component role used by this instance of the component.
        /// </summary>
        /// <returns>An instance of the ActivityIndicatorRole class.</returns>
        protected override ComponentRole CreateComponentRole()
        {
            return new ActivityIndicatorRole(this);
        }
        #endregion

        #region DefaultResolvedUseOsThemes

        /// <summary>
        /// Returns the default resolved value for the UseOsThemes property.
        /// </summary>
        protected override DefaultableBoolean DefaultResolvedUseOsThemes
        {
            get
            {
                // Without an explicit setting the control draws without OS themes, so the themed
                // overlay is used only when themes are turned on.
                return DefaultableBoolean.False;
            }
        }

        #endregion DefaultResolvedUseOsThemes

        #region DefaultSize

        /// <summary>
        /// Returns the default size of the control.
        /// </summary>
        protected override System.Drawing.Size DefaultSize
        {
            get
            {
                // Default size in pixels used when the control is first placed.
                return new System.Drawing.Size(100, 23);
            }
        }

        #endregion DefaultSize

        #region ActivityIndicatorRole

        /// <summary>
        /// The role class for this instance of the control.
        /// </summary>
        protected internal class ActivityIndicatorRole : UltraControlRole
        {
            private const string ActivityIndicatorRoleName = "ActivityIndicator";

            internal const int MainRoleIndex = 0;
            internal const int PropertyBorderStyle     = 0;
            internal const int PropertyViewStyle       = 1;

            /// <summary>
            /// ActivityIndicatorRole contructor.
            /// </summary>
            /// <param name="control">Control instance associated with this role instance.</param>
            public ActivityIndicatorRole(UltraControlBase control)
                : base(control, "UltraActivityIndicator")
            {
                // Two cached property slots are reserved for this role.
                this.PropertiesCacheCount = 2;
            }

            /// <summary>
            /// Returns the names of control roles that should be created when an instance of this control is created.
            /// </summary>
            /// <returns>An array of string values representing the names of the control roles to
            /// create when an instance of this control is created.</returns>
            protected override string[] GetRoleNames()
            {
                // One role name is registered, used by application styling to resolve this
                // control.
                string[] roleNames = new string[] { 
                    ActivityIndicatorRole.ActivityIndicatorRoleName
                };

                return roleNames;
            }
        }
        #endregion ActivityIndicatorRole

        #region Backcolor

        /// <summary>
		/// Specifies the background color of the control. Not Browsable.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override System.Drawing.Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}
		#endregion Backcolor

		#region BackgroundImage

		/// <summary>
		/// Specifies the background image of the control. Not Browsable.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override System.Drawing.Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
			}
		}
		#endregion BackgroundImage

		#region BackgroundImageChanged

		/// <summary>
		/// Event is fired after the BackgroundImage property has been changed. Note, this event is
		/// not visible in the Visual Studio property browser nor in the Visual Studio code editor intellisense.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new event System.EventHandler BackgroundImageChanged
		{
			add
			{
				base.BackgroundImageChanged += value;
			}

			remove
			{
				base.BackgroundImageChanged -= value;
			}
		}
		#endregion BackgroundImageChanged

		#region BackgroundImageLayoutChanged

		/// <summary>
		/// Event is fired after the BackgroundImageLayout property has been changed. Note, this event is
		/// not visible in the Visual Studio property browser nor in the Visual Studio code editor intellisense.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new event System.EventHandler BackgroundImageLayoutChanged
		{
			add	
			{
				base.BackgroundImageLayoutChanged += value;
			}

			remove
			{
				base.BackgroundImageLayoutChanged -= value;
			}
		}
		#endregion BackgroundImageLayoutChanged

        #region BorderStyle

        /// <summary>
		/// Returns or sets the style of the border around the indicator.
		/// </summary>
		/// <remarks>
		/// <p class="body">The style of the border around the indicator.</p>
		/// </remarks>
		[Infragistics.Shared.LocalizedCategory( "LC_Appearance" )]
        [Infragistics.Shared.LocalizedDescription("LD_UltraActivityIndicator_P_BorderStyle")]
        public UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				if (this.borderStyle == value)
					return;

				// Values outside the enum, such as an int cast to the type, are rejected before
				// any state changes, so the field never holds an undefined style.
				if ( !System.Enum.IsDefined( typeof( UIElementBorderStyle ), value ) )
				{
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( UIElementBorderStyle ) );
				}

				this.borderStyle = value;
                // Cached property values of the role are cleared so a resolved border style from
                // the previous value is not reused.
                this.ComponentRole.ClearCachedPropertyValues();
                this.ControlUIElement.DirtyChildElements();

				this.NotifyPropChange( ActivityIndicatorPropertyIds.BorderStyle );
			}
		}

		/// <summary>Resets the BorderStyle property to its default value.</summary>
		public void ResetBorderStyle()
		{
			// Reset goes through the setter, so the enum check, cache clear and notification all
			// run.
			if ( this.ShouldSerializeBorderStyle() )
				this.BorderStyle = UIElementBorderStyle.Default;
		}

		/// <summary>
		/// Returns true if code other than the control's constructor has changed the value of the BorderStyle property.
		/// </summary>
		protected bool ShouldSerializeBorderStyle()
		{
			return UIElementBorderStyle.Default != this.BorderStyle;
		}

        #endregion BorderStyle

        #region Disposing

        protected override void Dispose(bool disposing)
        {           
            // Managed parts are released only when disposing; the element goes first, then the
            // holders are unhooked from the shared handler before being reset so the reset raises
            // no change back into this control.
            if (disposing)
            {
                if (this.controlUIElement != null)
                {
                    this.controlUIElement.Dispose();
                    this.controlUIElement = null;
                }

                if (this.appearanceHolder != null)
                {
                    // Unhooking before Reset keeps the reset from calling OnSubObjectPropChange on
                    // a control that is being disposed.
                    this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.appearanceHolder.Reset();
                    this.appearanceHolder = null;
                }

                if (this.marqueeFillAppearanceHolder != null)
                {
                    this.marqueeFillAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.marqueeFillAppearanceHolder.Reset();
                    this.marqueeFillAppearanceHolder = null;
                }

                // The license is released last among these because it was obtained in the
                // constructor and is not used by the parts above.
                if (this.license != null)
                {
                    this.license.Dispose();
                    this.license = null;
                }
            }

            base.Dispose(disposing);
        }

        #endregion Disposing

        #region OnPropertyChanged

        protected override void OnPropertyChanged(Infragistics.Win.PropertyChangedEventArgs e)
        {
            bool updateAnimation = false;

            // FindTrigger walks the change chain down to the change that started it, so nested
            // appearance changes are handled by the id of their innermost source.
            Infragistics.Shared.PropChangeInfo trigger = e.ChangeInfo.FindTrigger(null);
            // Appearance property changes from either holder arrive here with an appearance id as
            // trigger, and only need a repaint.
            if (trigger != null && trigger.PropId is Infragistics.Win.AppearancePropIds)
            {
                this.ControlUIElement.DirtyChildElements();
            }
            else if (trigger != null)
            {
                #region ActivityIndicatorPropertyIds
                if (trigger.PropId is ActivityIndicatorPropertyIds)
                {
                    ActivityIndicatorPropertyIds activityIndicatorPropertyIds = (ActivityIndicatorPropertyIds)trigger.PropId;
                    MarqueeActivityIndicatorInfo marqueeActivityIndicatorInfo = null;

                    switch (activityIndicatorPropertyIds)
                    {
                        #region AnimationSpeed
                        case ActivityIndicatorPropertyIds.AnimationSpeed:
                            // The interval is copied before Enabled is recomputed, because a
                            // change to or from 0 also changes EnabledResolved and must start or
                            // stop the animation in the same step.
                            this.ActivityIndicatorInfo.AnimationSpeed = this.animationSpeed;
                            this.ActivityIndicatorInfo.Enabled = this.EnabledResolved;
                            updateAnimation = true;
                            break;
                        #endregion

                        #region MarqueeAnimationStyle
                        case ActivityIndicatorPropertyIds.MarqueeAnimationStyle:
                            marqueeActivityIndicatorInfo = this.ActivityIndicatorInfo as MarqueeActivityIndicatorInfo;

                            if (marqueeActivityIndicatorInfo != null)
                                marqueeActivityIndicatorInfo.MarqueeAnimationStyle = this.marqueeAnimationStyle;

                            break;
                        #endregion

                        #region Appearances
                        case ActivityIndicatorPropertyIds.Appearances:
                            break;
                        #endregion

                        #region Appearance
                        case ActivityIndicatorPropertyIds.Appearance:
                            this.ActivityIndicatorInfo.Appearance = this.appearanceHolder.Appearance;
                            this.ControlUIElement.DirtyChildElements();
                            break;
                        #endregion

                        #region MarqueeFillAppearance
                        case ActivityIndicatorPropertyIds.MarqueeFillAppearance:

                            marqueeActivityIndicatorInfo = this.ActivityIndicatorInfo as MarqueeActivityIndicatorInfo;

                            if (marqueeActivityIndicatorInfo != null)
                                marqueeActivityIndicatorInfo.MarqueeFillAppearance = this.marqueeFillAppearanceHolder.Appearance;

                            this.ControlUIElement.DirtyChildElements();
                            break;
                        #endregion

                        #region AnimationEnabled
                        case ActivityIndicatorPropertyIds.AnimationEnabled:
                            this.ActivityIndicatorInfo.Enabled = this.EnabledResolved;
                            updateAnimation = true;
                            this.ControlUIElement.DirtyChildElements();
                            break;
                        #endregion

                        #region BorderStyle
                        case ActivityIndicatorPropertyIds.BorderStyle:
                            // Border style is copied into the info; the element tree was already
                            // dirtied in the setter.
                            this.ActivityIndicatorInfo.BorderStyle = this.BorderStyle;
                            break;
                        #endregion

                        #region RightToLeft
                        case ActivityIndicatorPropertyIds.RightToLeft:
                            // Direction changes the marquee movement, so the themed overlay is
                            // restarted below.
                            this.ActivityIndicatorInfo.RightToLeft = this.RightToLeft;
                            updateAnimation = true;
                            break;
                        #endregion RightToLeft

                        #region ViewStyle
                        case ActivityIndicatorPropertyIds.ViewStyle:
                            // The setter already rebuilt the elements, so only the info is updated
                            // here.
                            this.ActivityIndicatorInfo.ViewStyle = this.ViewStyle;
                            break;
                        #endregion

                        #region MarqueeMarkerWidth
                        case ActivityIndicatorPropertyIds.MarqueeMarkerWidth:
                            marqueeActivityIndicatorInfo = this.ActivityIndicatorInfo as MarqueeActivityIndicatorInfo;

                            if (marqueeActivityIndicatorInfo != null)
                                marqueeActivityIndicatorInfo.MarqueeMarkerWidth = this.marqueeMarkerWidth;

                            break;
                        #endregion

                        #region AnimationEnabledText

                        case ActivityIndicatorPropertyIds.AnimationEnabledText:
                            // The shown label depends on this text only while animating, but the
                            // elements are rebuilt either way.
                            this.ControlUIElement.DirtyChildElements();
                            break;
                        #endregion //AnimationEnabledText
                    }
                }
                #endregion ActivityIndicatorPropertyIds

                #region UltraControlPropIds
                else if (trigger.PropId is UltraControlPropIds)
                {
                    UltraControlPropIds ucPropIds = (UltraControlPropIds)trigger.PropId;

                    switch (ucPropIds)
                    {
                        case UltraControlPropIds.UseOsThemes:
                            {
                                // Switching themes changes which overlay draws the marquee, so the
                                // animation is updated below.
                                this.ActivityIndicatorInfo.UseOsThemes = this.UseOsThemes;
                                updateAnimation = true;
                                break;
                            }
                    }

                }
                #endregion UltraControlPropIds

                #region Theming Animation
                // The themed overlay runs its own animation, so any change that can start, stop or
                // retime the marquee also has to start or stop that overlay, and then force a full
                // re-layout of the child elements.
                if (updateAnimation && this.ActivityIndicatorInfo.IsUsingThemes)
                {
                    {
                        MarqueeActivityIndicatorInfo marqueeActivityIndicatorInfo = this.ActivityIndicatorInfo as MarqueeActivityIndicatorInfo;

                        if (marqueeActivityIndicatorInfo != null)
                            marqueeActivityIndicatorInfo.ThemedOverlay.StartStopAnimation(this.AnimationEnabled);

                        // Passing true makes the dirtying reach the whole element tree, so the
                        // overlay is drawn again with its new animation state.
                        this.ControlUIElement.DirtyChildElements(true);
                    }
                }
                #endregion Theming Animation
            }

            base.OnPropertyChanged(e);
        }

        #endregion OnPropertyChanged

        #region OnRightToLeft

        protected override void OnRightToLeftChanged(System.EventArgs e)
        {
            base.OnRightToLeftChanged(e);

            // notify the appearance chain that something changed
            this.NotifyPropChange(ActivityIndicatorPropertyIds.RightToLeft);
        }

        #endregion OnRightToLeft

        #region OnVisibleChanged

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            // Visibility is one input of EnabledResolved, so hiding the control stops the
            // animation and showing it again restarts it when AnimationEnabled is still true. This
            // runs before the base call so handlers of VisibleChanged already see the updated
            // state.
            this.ActivityIndicatorInfo.Enabled = this.EnabledResolved;

            base.OnVisibleChanged(e);
        }

        #endregion OnVisibleChanged

        #region RightToLeft

        /// <summary>
		/// Indicates whether the control is laid out from right to left.
		/// </summary>
		public override System.Windows.Forms.RightToLeft RightToLeft
		{
			get { return base.RightToLeft; }
			set { base.RightToLeft = value; }
		}

		#endregion RightToLeft

		#region Control overrides

		#region CausesValidation

        [System.ComponentModel.Browsable( false )]
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
        [System.ComponentModel.DefaultValue( false )]
		public bool CausesValidation
		{
			get
			{
				return base.CausesValidation;
			}
			set
			{
				base.CausesValidation = value;
			}
		}

		#endregion CausesValidation

		#region Enabled

		/// <summary>
		/// Specifies whether the control is Enabled. Not Browsable.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				base.Enabled = value;
			}
		}
		#endregion Enabled

		#region ForeColor

		/// <summary>
		/// Specifies the foreground color of the control. Not Browsable.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override System.Drawing.Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}
		#endregion ForeColor
 
		#region ForeColorChanged

		/// <summary>
		/// Event is fired after the ForeColor property has been changed. Note, this event is
		/// not visible in the Visual Studio property browser nor in the Visual Studio code editor intellisense.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new event System.EventHandler ForeColorChanged
		{
			add
			{
				base.ForeColorChanged += value;
			}

			remove
			{
				base.ForeColorChanged -= value;
			}
		}
		#endregion ForeColorChanged

		#region Font

		/// <summary>
		/// Specifies the font of the text displayed by the control. Not Browsable.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override System.Drawing.Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
			}
		}
		#endregion Font

		#region FontChanged

		/// <summary>
		/// Event is fired after the Font property has been changed. Note, this event is
		/// not visible in the Visual Studio property browser nor in the Visual Studio code editor intellisense.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new event System.EventHandler FontChanged
		{
			add
			{
				base.FontChanged += value;
			}

			remove
			{
				base.FontChanged -= value;
			}
		}
		#endregion FontChanged

		#region ImeMode

		/// <summary>
		/// Property is not browsable.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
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
		#endregion ImeMode

		#region ImeModeChanged

		/// <summary>
		/// Event is fired after the ImeMode property has been changed. Note, this event is
		/// not visible in the Visual Studio property browser nor in the Visual Studio code editor intellisense.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new event System.EventHandler ImeModeChanged
		{
			add
			{
				base.ImeModeChanged += value;
			}

			remove
			{
				base.ImeModeChanged -= value;
			}
		}
		#endregion ImeModeChanged

		#region KeyDown

		/// <summary>
		/// Event is not browsable and is fired when a key is pushed down over the control. 
		/// Note, this event is not visible in the Visual Studio property browser nor in the Visual Studio code editor intellisense.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new event System.Windows.Forms.KeyEventHandler KeyDown
		{
			add
			{
				base.KeyDown += value;
			}

			remove
			{
				base.KeyDown -= value;
			}
		}
		#endregion KeyDown

		#region KeyPress

		/// <summary>
		/// Event is not browsable and is fired when a key is pushed down over the control.
		/// Note, this event is not visible in the Visual Studio property browser nor in the Visual Studio code editor intellisense.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new event System.Windows.Forms.KeyPressEventHandler KeyPress
		{
			add
			{
				base.KeyPress += value;
			}

			remove
			{
				base.KeyPress -= value;
			}
		}
		#endregion KeyPress

		#region KeyUp

		/// <summary>
		/// Event is not browsable and is fired when a key is released over the control. 
		/// Note, this event is not visible in the Visual Studio property browser nor in the Visual Studio code editor intellisense.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new event System.Windows.Forms.KeyEventHandler KeyUp
		{
			add
			{
				base.KeyUp += value;
			}

			remove
			{
				base.KeyUp -= value;
			}
		}
		#endregion KeyUp 

		#region Leave

		/// <summary>
		/// Event is not browsable and is fired when the focus leaves this control. 
		/// Note, this event is not visible in the Visual Studio property browser nor in the Visual Studio code editor intellisense.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new event System.EventHandler Leave
		{
			add
			{
				base.Leave += value;
			}

			remove
			{
				base.Leave -= value;
			}
		}
		#endregion Leave

		#region TabIndex

		/// <summary>
		/// Specifies the tabbing index of this control. Not Browsable.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new int TabIndex
		{
			get
			{
				return base.TabIndex;
			}
			set
			{
				base.TabIndex = value;
			}
		}
		#endregion TabIndex

		#region Enter

		/// <summary>
		/// Event is not browsable and is fired when the control receives focus. 
		/// Note, this event is not visible in the Visual Studio property browser nor in the Visual Studio code editor intellisense.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new event System.EventHandler Enter
		{
			add
			{
				base.Enter += value;
			}

			remove
			{
				base.Enter -= value;
			}
		}
		#endregion Enter

		#region TabStop

        [System.ComponentModel.Browsable( false )]
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
        [System.ComponentModel.DefaultValue( false )]
		public bool TabStop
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
		#endregion TabStop

		#region TabStopChanged

		/// <summary>
		/// Event is fired after the TabStop property has been changed. Note, this event is
		/// not visible in the Visual Studio property browser nor in the Visual Studio code editor intellisense.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new event System.EventHandler TabStopChanged
		{
			add
			{
				base.TabStopChanged += value;
			}

			remove
			{
				base.TabStopChanged -= value;
			}
		}
		#endregion TabStopChanged

		#region Text

		/// <summary>
		/// Gets or sets the text associated with this control.
		/// </summary>
		/// <remarks>
		/// <p class="body">If this control is an indicator for a longer running
		/// asynchronous operation, you can use this text to inform the user of the task
		/// being performed.</p>
		/// </remarks>
		public string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}
		#endregion Text

		#region TextChanged

		/// <summary>
		/// Event is not browsable and is fired after the value of Text property is modified. 
		/// Note, this event is not visible in the Visual Studio property browser nor in the Visual Studio code editor intellisense.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new event System.EventHandler TextChanged
		{
			add
			{
				base.TextChanged += value;
			}

			remove
			{
				base.TextChanged -= value;
			}
		}

		/// <summary>
		/// Called when the Text property has changed.
		/// </summary>
        /// <param name="e">An instance of the EventArgs class.</param>
		protected override void OnTextChanged(System.EventArgs e)
		{
			// Text may be the shown label, so the elements are dirtied before listeners run.
			this.ControlUIElement.DirtyChildElements();

			base.OnTextChanged(e);
		}
		#endregion Text

		#endregion Control overrides
        #region License Related

        #region IUltraLicensedComponent members

        private Infragistics.Shared.UltraLicense license;


        Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
        {
            get
            {
                return this.license;
            }
        }

        #endregion IUltraLicensedComponent members

        #endregion License Related

        #region AnimationEnabled
        /// <summary>
		/// Continuously animates the control indicating to the user that the operation is making progress. Must be used in code as the default value is false. Use the start and stop methods for convenience
		/// </summary>
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraActivityIndicator_P_AnimationEnabled")]
        public bool AnimationEnabled
		{
			get
			{
				return this.animationEnabled;
			}
			set
			{
				if ( this.animationEnabled == value )
					return;

                this.animationEnabled = value;

                this.NotifyPropChange(ActivityIndicatorPropertyIds.AnimationEnabled);
			}
		}

		/// <summary>
		/// Returns true if code other than the control's constructor has changed the value of the AnimationEnabled property.
		/// </summary>
		protected bool ShouldSerializeAnimationEnabled()
		{
			// The default is false, so the property is serialized only when animation was turned
			// on.
			return this.AnimationEnabled;
		}

		/// <summary>
		/// Resets AnimationEnabled back to its default value.
		/// </summary>
		public void ResetAnimationEnabled()
		{
			// Reset goes through the setter so a running animation is stopped and listeners are
			// notified.
			if ( this.ShouldSerializeAnimationEnabled() )
				this.AnimationEnabled = false;
		}

        #region EnabledResolved

        private bool EnabledResolved
        {
            get
            {
                if ( this.DesignMode )
                    return false;
                
                // Animation runs only when enabled, visible and given a non-zero interval; in the
                // designer it never runs, so a form being edited does not tick a timer. For
                // example, AnimationEnabled true with AnimationSpeed 0 resolves to false.
                return this.animationEnabled && this.Visible && this.animationSpeed != 0;
            }
        }

        #endregion EnabledResolved
		#endregion AnimationEnabled

        #region AnimationEnabledText

        /// <summary>
        /// When <seealso cref="AnimationEnabled" /> is <tt>true</tt>, this text will be used in place of the <see cref="Text" />.
        /// </summary>
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraActivityIndicator_P_AnimationEnabledText")]
        public string AnimationEnabledText
        {
            get
            {
                // An empty string is normalised to null on read, so callers and TextResolved see
                // only null or non-empty text.
                if (string.IsNullOrEmpty(this.animationEnabledText))
                    this.animationEnabledText = null;

                return this.animationEnabledText;
            }
            set
            {
                // Null and empty are compared as different here, so setting empty after null still
                // raises a change even though both read back as null.
                if (this.animationEnabledText == value)
                    return;

                this.animationEnabledText = value;
                this.NotifyPropChange(ActivityIndicatorPropertyIds.AnimationEnabledText);
            }
        }

        /// <summary>
        /// Returns true if the AnimationEnabledText should be serialized.
        /// </summary>
        protected bool ShouldSerializeAnimationEnabledText()
        {
            // Null and empty are both treated as unset, matching the getter's normalisation.
            return !string.IsNullOrEmpty(this.AnimationEnabledText);
        }

        /// <summary>
        /// Resets the AnimationEnabledText by setting it to its default value.
        /// </summary>
        public void ResetAnimationEnabledText()
        {
            if (this.ShouldSerializeAnimationEnabledText())
                this.AnimationEnabledText = null;
        }

        #endregion //AnimationEnabledText

        #region AnimationSpeed

        /// <summary>
        /// The speed in milliseconds that animations will be paused between. For example, the marqueue will move every specified millisecond.
        /// </summary>
        /// <remarks>
        /// Setting the value to 0 stops any animation.
        /// </remarks>
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraActivityIndicator_P_AnimationSpeed")]
        public int AnimationSpeed
        {
            get
            {
                return this.animationSpeed;
            }
            set
            {
                if ( this.animationSpeed == value )
					return;

				// Negative intervals are rejected; 0 is allowed and stops the animation through
				// EnabledResolved.
				if ( value < 0 || value > int.MaxValue )
					throw new System.ArgumentOutOfRangeException( Shared.SR.GetString( "LE_ArgumentOutOfRangeException_187" ) );

                this.animationSpeed = value;

                this.NotifyPropChange(ActivityIndicatorPropertyIds.AnimationSpeed);
            }
        }

        /// <summary>
        /// Returns true if code other than the control's constructor has changed the value of the AnimationSpeed property.
        /// </summary>
        protected bool ShouldSerializeAnimationSpeed()
        {
            // 100 matches the field initializer, so the designer only writes out a changed
            // interval.
            return this.animationSpeed != 100;
        }

        /// <summary>
        /// Resets AnimationSpeed back to its default value.
        /// </summary>
        public void ResetAnimationSpeed()
        {
            if ( this.ShouldSerializeAnimationSpeed() )
                this.AnimationSpeed = 100;
        }
        #endregion AnimationSpeed

        #region Appearance

        /// <summary>
		/// Returns or sets the appearance used when displaying the control.
		/// </summary>
		/// <remarks>
		/// <p class="body">When you set the value of the Appearance property, the control
		/// starts using the specified appearance if the Appearance tag is set, else it starts using the appearance from the AppearancesCollection </p>
		/// </remarks>
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraActivityIndicator_P_Appearance")]
        public Infragistics.Win.AppearanceBase Appearance
		{
			get
			{
                if (null == this.appearanceHolder)
                {
                    this.appearanceHolder = new AppearanceHolder();
                    this.appearanceHolder.SubObjectPropChanged +=
                        this.SubObjectPropChangeHandler;

                    // The info receives the holder's appearance as soon as the holder is created,
                    // so drawing uses the same object that callers then edit through this getter.
                    this.ActivityIndicatorInfo.Appearance = this.appearanceHolder.Appearance;
                }

                // The collection is assigned on every read, because Appearances can be created
                // after the holder and a holder without it cannot resolve an appearance that
                // refers to a collection entry.
                this.appearanceHolder.Collection = this.appearances;

				return this.appearanceHolder.Appearance;
			}
			set
			{
                // The holder is updated when it does not exist yet, holds no appearance, or holds
                // a different one; setting the same appearance again raises no change
                // notification.
                if (null == this.appearanceHolder || !this.appearanceHolder.HasAppearance || value != this.appearanceHolder.Appearance)
                {
                    if (null == this.appearanceHolder)
                    {
                        this.appearanceHolder = new AppearanceHolder();
                        this.appearanceHolder.SubObjectPropChanged +=
                            this.SubObjectPropChangeHandler;
                    }

                    this.appearanceHolder.Collection = this.appearances;

                    this.appearanceHolder.Appearance = value;

                    // The info is set directly from the value, and the notification below sets it
                    // again from the holder, so both paths leave the info pointing at the holder's
                    // current appearance.
                    this.ActivityIndicatorInfo.Appearance = value;
                    
                    this.NotifyPropChange(ActivityIndicatorPropertyIds.Appearance);
                }
			}
		}

        /// <summary>
        /// Returns true if the Appearance has been set.
        /// </summary>
		/// <remarks>
		/// <p class="body">Note that this property is only set when <b>Appearance</b> property is set explicitly by the programmer.</p>
		/// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasAppearance
		{
			// False until a holder exists and holds an appearance; reading Appearance alone
			// creates a holder.
			get { return null != this.appearanceHolder && this.appearanceHolder.HasAppearance; }
		}

        /// <summary>
        /// Returns true if the Appearance property has been modified since the last time Reset was called.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAppearance()
		{
			// Serialized only for an explicitly set appearance whose holder reports changes.
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

        /// <summary>
		/// Resets the Appearance property to its default value.
		/// </summary>
		/// <remarks>
		/// <p class="body">The Reset methods restore a property to its default value. When Reset methods are invoked, the relevant appearance properties are restored to their default values. Through this method you can reset the appearance to the previous state (has to be set explicity). </p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAppearance()
		{
            if (this.HasAppearance)
            {
                this.appearanceHolder.Reset();
                // Clearing the info appearance makes drawing fall back to defaults; without it the
                // info would still hold the reset appearance object.
                this.ActivityIndicatorInfo.Appearance = null;

                this.NotifyPropChange(ActivityIndicatorPropertyIds.Appearance);
            }
		}
		#endregion Appearance

		#region Appearances

        /// <summary>
		/// Returns the AppearancesCollection instance.
		/// </summary>
		/// <remarks>
		/// <p class="body">The AppearancesCollection object contains the individual appearance objects that can describe a ActivityIndicator.</p>
		/// </remarks>
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Infragistics.Shared.LocalizedDescription("LD_UltraActivityIndicator_P_Appearances")]
        public AppearancesCollection Appearances
		{
			get
			{
                if (this.appearances == null)
                {
                    // The collection is created with no image list provider and hooked to the
                    // shared handler when first read; ShouldSerializeAppearances treats a
                    // never-read collection as empty.
                    this.appearances = new AppearancesCollection(null);
                    this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.appearances;
			}
		}

		/// <summary>
		/// Returns true if code other than the control's constructor has created appearance instances.
		/// </summary>
		protected bool ShouldSerializeAppearances()
		{
			// A collection that was never created, or is empty, is not serialized.
			return this.appearances == null ? false : this.appearances.Count > 0;
		}

		/// <summary>
		/// Resets the Appearances collection to its default value.
		/// </summary>
        public virtual void ResetAppearances()
		{
			if ( this.appearances != null )
			{
				// The notification is raised only when a collection exists; a null collection is
				// left null.
				this.appearances.Clear( );

                this.NotifyPropChange(ActivityIndicatorPropertyIds.Appearances);
			}
		}
		#endregion Appearances

        #region MarqueeAnimationStyle

        /// <summary>
		/// Returns or sets a value that determines how the marquee is animated.
		/// </summary>
		/// <remarks>
		/// <p class="body">This value is only relevant when the control is showing a marquee.</p>
		/// </remarks>
		[Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraActivityIndicator_P_MarqueeAnimationStyle")]
        public MarqueeAnimationStyle MarqueeAnimationStyle
		{
			get
			{
				return this.marqueeAnimationStyle;
			}
			set
			{
				if (this.marqueeAnimationStyle == value)
					return;

				// Undefined values are rejected before the field changes, so the marquee info is
				// only ever given a defined style.
				if ( !System.Enum.IsDefined( typeof( MarqueeAnimationStyle ), value ) )
				{
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( MarqueeAnimationStyle ) );
				}

				this.marqueeAnimationStyle = value;

                this.NotifyPropChange(ActivityIndicatorPropertyIds.MarqueeAnimationStyle);
			}
		}

		/// <summary>Resets the <see cref="MarqueeAnimationStyle"/> property to its default value.</summary>
		public void ResetMarqueeAnimationStyle()
		{
			// Continuous is the default style, matching ShouldSerializeMarqueeAnimationStyle.
			if ( this.ShouldSerializeMarqueeAnimationStyle() )
				this.MarqueeAnimationStyle = MarqueeAnimationStyle.Continuous;
		}

		/// <summary>
		/// Returns true if code other than the control's constructor has changed the value of the MarqueeAnimationStyle property.
		/// </summary>
		protected bool ShouldSerializeMarqueeAnimationStyle()
		{
			return MarqueeAnimationStyle.Continuous != this.marqueeAnimationStyle;
		}
		#endregion MarqueeAnimationStyle

        #region MarqueeFillAppearance

        /// <summary>
		/// Returns or sets the <see cref="Appearance"/> used when displaying the marquee indicator.
		/// </summary>
		/// <remarks>
		/// <p class="body">When you set the value of the Appearance property, the control
		/// starts using the specified appearance if the Appearance tag is set, else it starts using the appearance from the AppearancesCollection </p>
		/// </remarks>
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraActivityIndicator_P_MarqueeFillAppearance")]
        public Infragistics.Win.AppearanceBase MarqueeFillAppearance
		{
			get
			{
                if(null == this.marqueeFillAppearanceHolder)
                {
                    this.marqueeFillAppearanceHolder = new AppearanceHolder();
                    this.marqueeFillAppearanceHolder.SubObjectPropChanged +=
                        this.SubObjectPropChangeHandler;

                    // The marquee fill only exists for the marquee info type; with another info
                    // type the holder is still created but nothing is drawn from it.
                    MarqueeActivityIndicatorInfo marqueeInfo = this.ActivityIndicatorInfo as MarqueeActivityIndicatorInfo;

                    if (marqueeInfo != null)
                        marqueeInfo.MarqueeFillAppearance = this.marqueeFillAppearanceHolder.Appearance;
                }

                this.marqueeFillAppearanceHolder.Collection = this.appearances;

				return this.marqueeFillAppearanceHolder.Appearance;
			}
			set
			{
                // Same rule as Appearance: a new holder is made when needed, and an unchanged
                // value raises no notification.
                if (null == this.marqueeFillAppearanceHolder || !this.marqueeFillAppearanceHolder.HasAppearance || value != this.marqueeFillAppearanceHolder.Appearance)
                {
                    if (null == this.marqueeFillAppearanceHolder)
                    {
                        this.marqueeFillAppearanceHolder = new AppearanceHolder();
                        this.marqueeFillAppearanceHolder.SubObjectPropChanged +=
                            this.SubObjectPropChangeHandler;
                    }

                    this.marqueeFillAppearanceHolder.Collection = this.appearances;

                    this.marqueeFillAppearanceHolder.Appearance = value;

                    MarqueeActivityIndicatorInfo marqueeInfo = this.ActivityIndicatorInfo as MarqueeActivityIndicatorInfo;

                    if (marqueeInfo != null)
                        marqueeInfo.MarqueeFillAppearance = value;

                    this.NotifyPropChange(ActivityIndicatorPropertyIds.MarqueeFillAppearance);
                }
			}
		}

        /// <summary>
        /// Returns true if the <see cref="MarqueeFillAppearance"/> has been set.
        /// </summary>
		/// <remarks>
		/// <p class="body">Note that this property is only set when <see cref="MarqueeFillAppearance"/> property is set explicitly by the programmer.</p>
		/// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasMarqueeFillAppearance
		{
			// False until a holder exists and holds an appearance.
			get { return null != this.marqueeFillAppearanceHolder && this.marqueeFillAppearanceHolder.HasAppearance; }
		}        

        /// <summary>
        /// Returns true if the <see cref="MarqueeFillAppearance"/> property has been modified since the last time Reset was called.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeMarqueeFillAppearance()
		{
			// Serialized only for an explicitly set fill appearance whose holder reports changes.
			return this.HasMarqueeFillAppearance && this.marqueeFillAppearanceHolder.ShouldSerialize();
		}

        /// <summary>
		/// Resets the <see cref="MarqueeFillAppearance"/> property to its default value.
		/// </summary>
		/// <remarks>
		/// <p class="body">The Reset methods restore a property to its default value. When Reset methods are invoked, the relevant appearance properties are restored to their default values. Through this method you can reset the appearance to the previous state (has to be set explicity). </p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMarqueeFillAppearance()
		{
            if (this.HasMarqueeFillAppearance)
            {
                this.marqueeFillAppearanceHolder.Reset();

                MarqueeActivityIndicatorInfo marqueeInfo = this.ActivityIndicatorInfo as MarqueeActivityIndicatorInfo;

                // Reset clears the marquee info's fill appearance so drawing falls back to its
                // default fill.
                if (marqueeInfo != null)
                    marqueeInfo.MarqueeFillAppearance = null;

                this.NotifyPropChange(ActivityIndicatorPropertyIds.MarqueeFillAppearance);
            }
		}
        #endregion MarqueeFillAppearance

        #region MarqueeMarkerWidth

        /// <summary>
		/// Returns or sets a value that determines the width of the marquee.
		/// </summary>
		/// <remarks>
		/// <p class="body">This value is only relevant when the control is showing a marquee.</p>
		/// </remarks>
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraActivityIndicator_P_MarqueeMarkerWidth")]
        public int MarqueeMarkerWidth
		{
			get
			{
				return this.marqueeMarkerWidth;
			}
			set
			{
				if ( this.marqueeMarkerWidth == value )
					return;

				// A width of 0 is allowed and is also the default checked by
				// ShouldSerializeMarqueeMarkerWidth.
				if ( value < 0 )
					throw new System.ArgumentOutOfRangeException( Shared.SR.GetString( "LE_ArgumentOutOfRangeException_188" ) );

				this.marqueeMarkerWidth = value;
                // The element tree is dirtied before the notification so the new width is laid out
                // even when the marquee info is not the marquee type.
                this.ControlUIElement.DirtyChildElements();

				this.NotifyPropChange( ActivityIndicatorPropertyIds.MarqueeMarkerWidth );
			}
		}

		/// <summary>
		/// Returns true if code other than the control's constructor has changed the value of the MarqueeMarkerWidth property.
		/// </summary>
		protected bool ShouldSerializeMarqueeMarkerWidth()
		{
			return 0 != this.MarqueeMarkerWidth;
		}

		/// <summary>Resets the MarqueeMarkerWidth property to its default value.</summary>
		public void ResetMarqueeMarkerWidth()
		{
			if ( this.ShouldSerializeMarqueeMarkerWidth() )
				this.MarqueeMarkerWidth = 0;
		}
		#endregion MarqueeMarkerWidth

        #region ViewStyle

        /// <summary>
		/// Returns or sets the view style of the control.
		/// </summary>
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_UltraActivityIndicator_P_ViewStyle")]
        public ActivityIndicatorViewStyle ViewStyle
		{
			get
			{
				return this.viewStyle;
			}
			set
			{
				if (this.viewStyle == value)
					return;

				// Undefined values are rejected before the field changes and before the elements
				// are dirtied.
				if ( !System.Enum.IsDefined( typeof( ActivityIndicatorViewStyle ), value ) )
				{
					throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( ActivityIndicatorViewStyle ) );
				}
                
				this.viewStyle = value;
                // A new view style can need different child elements, so they are rebuilt before
                // listeners are notified.
                this.ControlUIElement.DirtyChildElements();

				this.NotifyPropChange( ActivityIndicatorPropertyIds.ViewStyle );
			}
		}

		/// <summary>Resets the ViewStyle property to its default value.</summary>
		public void ResetViewStyle()
		{
			// Reset goes through the setter so the elements are rebuilt for the default style.
			if ( this.ShouldSerializeViewStyle() )
				this.ViewStyle = ActivityIndicatorViewStyle.Default;
		}

		/// <summary>
		/// Returns true if code other than the control's constructor has changed the value of the ViewStyle property.
		/// </summary>
		protected bool ShouldSerializeViewStyle()
		{
			return ActivityIndicatorViewStyle.Default != this.ViewStyle;
		}

		#endregion ViewStyle

        #region ActivityIndicatorInfo

        internal ActivityIndicatorInfoBase ActivityIndicatorInfo
        {
            get
            {
                // The info object belongs to the control UI element; since ControlUIElement
                // rebuilds that element after disposal, this returns the info of whatever element
                // is current.
                return this.ActivityIndicatorUIElement.ActivityIndicatorInfo;
            }
        }

        /// <summary>
        /// Returns the text that should be used for the label.
        /// </summary>
        internal string TextResolved
        {
            get
            {
                // The animation text replaces Text only while AnimationEnabled is true and the
                // text is non-empty; otherwise Text is shown, so an empty AnimationEnabledText
                // never blanks the label.
                if (this.AnimationEnabled)
                {
                    string animationEnabledText = this.AnimationEnabledText;

                    if (!string.IsNullOrEmpty(animationEnabledText))
                        return animationEnabledText;
                }

                return this.Text;
            }
        }

        #endregion //ActivityIndicatorInfo

        #region ActivityIndicatorUIElement
        
        private ActivityIndicatorControlUIElement ActivityIndicatorUIElement
        {
            get
            {
                // Returns null if the element is not of this type; callers above dereference the
                // result directly.
                return this.ControlUIElement as ActivityIndicatorControlUIElement;
            }
        }

        #endregion //ActivityIndicatorUIElement

        #region SubObjectPropChangeHandler

        private Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                // One handler instance is created lazily and reused, so the same delegate can be
                // removed later with -= in Dispose.
                if (null == this.subObjectPropChangeHandler)
                    this.subObjectPropChangeHandler =
                         new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnSubObjectPropChange);

                return this.subObjectPropChangeHandler;
            }
        }
        #endregion //SubObjectPropChangeHandler

        #region Start/Stop Methods
        /// <summary>
        /// Allows you to restart an animation that is paused or stopped.
        /// </summary>
        public void ResetAnimation()
        {
            // Only the animation position is reset; whether it runs still depends on
            // EnabledResolved.
            this.ActivityIndicatorInfo.ResetAnimation();
        }

        /// <summary>
        /// Public Method that starts the AnimationEnabled property
        /// </summary>
        public void Start()
        {
            this.Start(false);
        }

        /// <summary>
        /// Public method that starts the AnimationEnabled property
        /// </summary>
        /// <param name="resetAnimation"></param>
        public void Start(bool resetAnimation)
        {
            // Setting the property goes through NotifyPropChange, so the info and themed overlay
            // are updated before the optional reset below.
            this.AnimationEnabled = true;
            if ( resetAnimation )
                this.ActivityIndicatorInfo.ResetAnimation();
        }

        /// <summary>
        /// Public method that stops the AnimationEnabled property
        /// </summary>
        public void Stop()
        {
            this.Stop(false);
        }

        /// <summary>
        /// Public method that stops the AnimationEnabled proeprty
        /// </summary>
        /// <param name="resetAnimation"></param>
        public void Stop(bool resetAnimation)
        {
            // The animation is stopped first; with resetAnimation it is also put back to its
            // starting position for the next start.
            this.AnimationEnabled = false;
            if ( resetAnimation )
                this.ActivityIndicatorInfo.ResetAnimation();
        }

        #endregion Start/Stop Methods

        #region OnSubObjectPropChange
        private void OnSubObjectPropChange(Infragistics.Shared.PropChangeInfo propChangeInfo)
        {
            // Only changes coming from the root appearance of one of the two holders are
            // forwarded; the original change info is passed along so OnPropertyChanged can find
            // the appearance property id as the trigger and dirty the elements.
            if (this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance)
            {
                this.NotifyPropChange(ActivityIndicatorPropertyIds.Appearance, propChangeInfo);
            }
            else if (this.HasMarqueeFillAppearance && propChangeInfo.Source == this.marqueeFillAppearanceHolder.RootAppearance)
            {
                this.NotifyPropChange(ActivityIndicatorPropertyIds.MarqueeFillAppearance, propChangeInfo);
            }
        }
        #endregion //OnSubObjectPropChange

        #region aboutbox

        /// <summary>
        ///  Displays the about box for Infragistics controls.
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LD_UltraActivityIndicator_P_About")]
        [Infragistics.Shared.LocalizedCategory("LC_Design")]
        [DesignOnly(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [MergableProperty(false)]
        [ParenthesizePropertyName(true)]
        public System.Object About
        {
            // Always null; the value exists only so the designer can show the about editor.
            get { return null; }
        }

        #endregion aboutbox

	}
}
