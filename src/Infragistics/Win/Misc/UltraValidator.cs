using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;
using System.IO;
using Infragistics.Win.Misc.UltraWinValidator;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Sits on a form and validates controls.
	/// </summary>
	[ToolboxBitmapAttribute( typeof( ControlBase ), "ToolboxBitmaps.CLR2.UltraValidator.png" )]
	[ToolboxItem( true )]
	[DefaultProperty( "NotificationSettings" )]
	[DefaultEvent("ValidationError")]
	[Infragistics.Shared.LicensedProducts( "UltraValidator" )]
	[LicenseProvider( typeof( UltraLicenseProvider ) )]
	[Infragistics.Shared.LocalizedDescription( "UltraValidator_Class_Description" )]   
	[ProvideProperty( "ValidationSettings", typeof( Control ) )]
    [Designer("Infragistics.Win.Misc.UltraWinValidator.Design.UltraValidatorDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    public class UltraValidator : UltraComponentBase, IUltraLicensedComponent, System.ComponentModel.ISupportInitialize, IExtenderProvider, IUltraValidator
	{
		#region Constants

		internal const ValidationTrigger defaultValidationTriggerActual			= ValidationTrigger.OnValidating;
		internal const NotificationAction defaultNotificationAction				= NotificationAction.Image;
		internal const ErrorIconAlignment defaultErrorIconAlignment				= ErrorIconAlignment.MiddleRight;
		internal const MessageBoxIcon defaultMessageBoxIcon						= MessageBoxIcon.Error;
		
		/// <summary>
		/// A version of zero marks a cached group control list as dirty, so the live version
		/// counter is never allowed to equal it.
		/// </summary>
		internal const int	validationGroupControlListVersionDirty				= 0;
		internal static readonly Size defaultErrorImageSizeActual = SystemInformation.SmallIconSize;
		// Internal since they are needed by the ValidationManager.
		//
		internal const int defaultErrorImageBlinkRate = 250;
		internal const ErrorImageBlinkStyle defaultErrorImageBlinkStyle = ErrorImageBlinkStyle.Never;

		#endregion //Constants

		#region Member Variables

		// Set while the component is being initialized.
		private bool isInitializing;

		// Event manager object which is only created on demand.
		private UltraValidatorEventManager eventManager;

		// License associated with this class.
		//
		private UltraLicense license;

		// For list item's Prop change event handling
		//
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;

		private AppearanceHolder errorAppearanceHolder = null;
		private ErrorIconAlignment errorImageAlignment = ErrorIconAlignment.MiddleRight;
		private ErrorImageBlinkStyle errorImageBlinkStyle = ErrorImageBlinkStyle.Never;
		private int errorImageBlinkRate = defaultErrorImageBlinkRate;
		private int errorImagePadding = 0;
		private Size errorImageSize = Size.Empty;
		private MessageBoxIcon messageBoxIcon = MessageBoxIcon.Error;
		private ValidationGroupsCollection validationGroups = null;
		private NotificationSettings notificationSettings = null;
		private ValidationTrigger validationTrigger = ValidationTrigger.Default;

		private ValidationManager validationManager = null;

		// This flag indicates if we are currently in validating mode validating some
		// controls.
		//
		internal bool validationInProgress = false;

		private UltraToolTipManager toolTipManager = null;
		private UltraToolTipInfo toolTipInfo = null;
		private Panel toolTipHost = null;

		// Color.Empty because we need to know if the user has explicitly set it.
		// 
		private Color errorImageTransparentColor = Color.Empty;

		// Stored the default image in a member variable so it can be cached
		// and not loaded each time we need the error image (which is in blinking).
		//
		private Bitmap defaultErrorImage = null;

		/// <summary>
		/// Starts at int.MinValue so the first real version is far from the reserved dirty value of
		/// zero; for example, one change moves it to int.MinValue + 1.
		/// </summary>
		private int validationGroupControlListVersion = int.MinValue;
        private bool validateHiddenControls = false;

		#endregion //Member Variables

		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="UltraValidator"/> instance.
		/// </summary>
		public UltraValidator()
		{
			license = Utilities.ValidateLicense(typeof(UltraValidator), this);			
		}

		/// <summary>
		/// Initializes a new <see cref="UltraValidator"/> instance with the specifed container.
		/// </summary>
		/// <param name="container">Container that this component should be added to.</param>
		public UltraValidator(System.ComponentModel.IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}
		#endregion //Constructor

		#region ErrorAppearance

		/// <summary>
		/// Gets or sets the appearance object representing the error appearance.
		/// </summary>
		[LocalizedDescription("UltraValidator_P_ErrorAppearance")]		
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ErrorAppearance
		{
			get
			{
				if ( null == this.errorAppearanceHolder )
				{
					this.errorAppearanceHolder = new AppearanceHolder();
					// The handler is hooked as soon as the holder is created, so changes made to
					// the appearance later are passed on to this validator.
					this.errorAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.errorAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.errorAppearanceHolder )
				{
					this.errorAppearanceHolder = new AppearanceHolder( );
					this.errorAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// The appearance is assigned when the holder has none yet, even if the value
				// equals what the holder would return, so the first set always sends a change
				// notification.
				if ( ! this.errorAppearanceHolder.HasAppearance || value != this.errorAppearanceHolder.Appearance )
				{
					this.errorAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(ValidatorPropertyIds.ErrorAppearance);
				}
			}
		}
		#endregion ErrorAppearance

		#region HasErrorAppearance
		/// <summary>
		/// Returns true if Appearance has been set for this instance of UltraValidator.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasErrorAppearance
		{
			get
			{
				// The appearance counts as set only if it exists and holds values worth
				// persisting; an empty appearance is not serialized.
				return null != this.errorAppearanceHolder 
					&& this.errorAppearanceHolder.HasAppearance 
					&& this.errorAppearanceHolder.Appearance.ShouldSerialize( );
			}
		}
		#endregion HasErrorAppearance

		#region ShouldSerializeErrorAppearance

		/// <summary>
		/// Determines if the Appearance property should be persisted.
		/// </summary>
		/// <returns>True if property should be serialized.</returns>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeErrorAppearance( )
		{
			return this.HasErrorAppearance;
		}
		#endregion ShouldSerializeErrorAppearance

		#region ResetErrorAppearance
		/// <summary>
		/// Resets the Appearance property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetErrorAppearance( )
		{
			// Setting null goes through the setter, so the reset still raises a change
			// notification.
			if ( this.HasErrorAppearance )
				this.ErrorAppearance = null;
		}
		#endregion ResetErrorAppearance

		#region ErrorIconAlignment
		/// <summary>
		/// Determines where the error image appears on the embeddable element.
		/// </summary>
		[LocalizedDescription("UltraValidator_P_ErrorImageAlignment")]		
		[LocalizedCategory("LC_ValidatorErrorImage")]
		public ErrorIconAlignment ErrorImageAlignment
		{
			get
			{
				return this.errorImageAlignment;
			}
			set
			{
				if ( this.errorImageAlignment != value )
				{
					this.errorImageAlignment = value;
                    this.NotifyPropChange(ValidatorPropertyIds.ErrorImageAlignment);
				}
			}
		}

		/// <summary>
		/// Determines if the ErrorImageAlignment property should be persisted.
		/// </summary>
		/// <returns>True if property should be serialized.</returns>
		protected bool ShouldSerializeErrorImageAlignment( )
		{
			return ErrorIconAlignment.MiddleRight != this.errorImageAlignment;
		}

		/// <summary>
		/// Resets the ErrorImageAlignment property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetErrorImageAlignment( )
		{
			this.ErrorImageAlignment = ErrorIconAlignment.MiddleRight;
		}
		#endregion ErrorIconAlignment

		#region ErrorImageBlinkRate

		/// <summary>
		/// Error, white indicator, image blink rate in milliseconds. Specify 0 to turn off blinking.
		/// </summary>
		[LocalizedDescription("UltraValidator_P_ErrorImageBlinkRate")]		
		[LocalizedCategory("LC_ValidatorErrorImage")]
		public int ErrorImageBlinkRate
		{
			get
			{
				return this.errorImageBlinkRate;
			}
			set
			{
				if ( this.errorImageBlinkRate != value )
				{
					// Negative rates are rejected; zero is allowed and means no blinking. An
					// unchanged value is accepted without checking.
					if ( value < 0 )
						throw new ArgumentOutOfRangeException( "ErrorImageBlinkRate", value, SR.GetString("UltraValidator_Exception_ErrorImageBlinkRate") );

					this.errorImageBlinkRate = value;
                    this.NotifyPropChange(ValidatorPropertyIds.ErrorImageBlinkRate);
				}
			}
		}

		/// <summary>
		/// Determines if the ErrorImageBlinkRate property should be persisted.
		/// </summary>
		/// <returns>True if property should be serialized.</returns>
		protected bool ShouldSerializeErrorImageBlinkRate()
		{
			return defaultErrorImageBlinkRate != this.errorImageBlinkRate;
		}

		/// <summary>
		/// Resets the ErrorImageBlinkRate property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetErrorImageBlinkRate()
		{
			this.ErrorImageBlinkRate = defaultErrorImageBlinkRate;
		}

		#endregion // ErrorImageBlinkRate

		#region ErrorImageBlinkStyle

		/// <summary>
		/// Specifies the blinking style of the error image.
		/// </summary>
		[LocalizedDescription("UltraValidator_P_ErrorImageBlinkStyle")]		
		[LocalizedCategory("LC_ValidatorErrorImage")]
		public ErrorImageBlinkStyle ErrorImageBlinkStyle
		{
			get
			{
				return this.errorImageBlinkStyle;
			}
			set
			{
				if ( this.errorImageBlinkStyle != value )
				{
					this.errorImageBlinkStyle = value;
                    this.NotifyPropChange(ValidatorPropertyIds.ErrorImageBlinkStyle);
				}
			}
		}

		/// <summary>
		/// Determines if the ErrorImageBlinkStyle property should be persisted.
		/// </summary>
		/// <returns>True if property should be serialized.</returns>
		protected bool ShouldSerializeErrorImageBlinkStyle()
		{
			return defaultErrorImageBlinkStyle != this.errorImageBlinkStyle;
		}

		/// <summary>
		/// Resets the ErrorImageBlinkStyle property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetErrorImageBlinkStyle()
		{
			this.ErrorImageBlinkStyle = ErrorImageBlinkStyle.Never;
		}

		/// <summary>
		/// A blink rate of zero turns blinking off whatever style is chosen, so consumers should
		/// read this value rather than ErrorImageBlinkStyle.
		/// </summary>
		internal ErrorImageBlinkStyle ErrorImageBlinkStyleResolved 
		{
			get
			{
				return 0 == this.errorImageBlinkRate ? 
					ErrorImageBlinkStyle.Never : this.ErrorImageBlinkStyle;
			}
		}

		#endregion // ErrorImageBlinkStyle

		#region ErrorImagePadding
		/// <summary>
		/// Specifies the amount of padding between the error icon and the edge of the control it indicates errors for.
		/// </summary>
		[LocalizedDescription("UltraValidator_P_ErrorImagePadding")]		
		[LocalizedCategory("LC_ValidatorErrorImage")]
		public int ErrorImagePadding
		{
			get
			{
				return this.errorImagePadding;
			}
			set
			{
				if ( this.errorImagePadding != value )
				{
					this.errorImagePadding = value;
                    this.NotifyPropChange(ValidatorPropertyIds.ErrorImagePadding);
				}
			}
		}

		/// <summary>
		/// Determines if the ErrorIconPadding property should be persisted.
		/// </summary>
		/// <returns>True if property should be serialized.</returns>
		protected bool ShouldSerializeErrorImagePadding()
		{
			return 0 != this.errorImagePadding;
		}

		/// <summary>
		/// Resets the ErrorIconPadding property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetErrorImagePadding()
		{
			this.ErrorImagePadding = 0;
		}
		#endregion ErrorIconPadding

		#region ErrorImageSize

		/// <summary>
		/// Specifies the size of the error image.
		/// </summary>
		[LocalizedDescription("UltraValidator_P_ErrorImageSize")]		
		[LocalizedCategory("LC_ValidatorErrorImage")]
		public Size ErrorImageSize
		{
			get
			{
				return this.errorImageSize;
			}
			set
			{
				if ( this.errorImageSize != value )
				{
					// Zero in either dimension is allowed and means the system small icon size in
					// that dimension.
					if ( value.Width < 0 || value.Height < 0 )
						throw new ArgumentOutOfRangeException( "ErrorImageSize", value, SR.GetString("UltraValidator_Exception_ErrorImageSize") );

					this.errorImageSize = value;
                    this.NotifyPropChange(ValidatorPropertyIds.ErrorImageSize);
				}
			}
		}

		/// <summary>
		/// Determines if the ErrorImageSize property should be persisted.
		/// </summary>
		/// <returns>True if property should be serialized.</returns>
		protected bool ShouldSerializeErrorImageSize( )
		{
			return this.errorImageSize != Size.Empty;
		}

		/// <summary>
		/// Resets the ErrorImageSize property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetErrorImageSize( )
		{
			this.ErrorImageSize = Size.Empty;
		}

		/// <summary>
		/// Error image size resolved. Returns ErrorImageSize if it's set otherwise default size.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public Size ErrorImageSizeResolved
		{
			// Each dimension falls back on its own: a size of (0, 20) becomes (small icon width,
			// 20).
			get
			{
				int width = this.errorImageSize.Width;
				width = 0 != width ? width : defaultErrorImageSizeActual.Width;

				int height = this.errorImageSize.Height;
				height = 0 != height ? height : defaultErrorImageSizeActual.Height;

				return new Size( width, height );
			}
		}
		#endregion // ErrorImageSize

		#region ErrorImageTransparentColor

		/// <summary>
		/// Specifies the color that should be treated as transparent on the error images.
		/// </summary>
		[LocalizedDescription("UltraValidator_P_ErrorImageTransparentColor")]		
		[LocalizedCategory("LC_ValidatorErrorImage")]
		public Color ErrorImageTransparentColor
		{
			get
			{
				return this.errorImageTransparentColor;
			}
			set
			{
				if ( value != this.errorImageTransparentColor )
				{
					this.errorImageTransparentColor = value;
                    this.NotifyPropChange(ValidatorPropertyIds.ErrorImageTransparentColor);
				}
			}
		}

		internal protected bool ShouldSerializeErrorImageTransparentColor()
		{
			return ! this.errorImageTransparentColor.IsEmpty;
		}

		/// <summary>
		/// Resets the ErrorImageTransparentColor property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetErrorImageTransparentColor()
		{
			this.ErrorImageTransparentColor = Color.Empty;
		}

		#endregion // ErrorImageTransparentColor

		#region MessageBoxIcon

		/// <summary>
		/// Indicates the icon to display on the message box.
		/// </summary>
		[LocalizedDescription("UltraValidator_P_MessageBoxIcon")]		
		[LocalizedCategory("LC_ValidatorNotification")]
		[Editor( typeof( Infragistics.Win.Misc.MessageBoxIconTypeEditor ), typeof( UITypeEditor ) )]
		public MessageBoxIcon MessageBoxIcon
		{
			get
			{
				return this.messageBoxIcon;
			}
			set
			{
				if ( value != this.messageBoxIcon )
				{
					this.messageBoxIcon = value;
                    this.NotifyPropChange(ValidatorPropertyIds.MessageBoxIcon);
				}
			}
		}

		/// <summary>
		/// Determines if the property should be persisted.
		/// </summary>
		/// <returns>True if the property should be written to .Designer.cs file.</returns>
		protected bool ShouldSerializeMessageBoxIcon( )
		{
			return MessageBoxIcon.Error != this.messageBoxIcon;
		}

		/// <summary>
		/// Resets the property to default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMessageBoxIcon( )
		{
			this.MessageBoxIcon = MessageBoxIcon.Error;
		}

		#endregion // MessageBoxIcon

		#region NotificationSettings

		/// <summary>
		/// A reference to the <see cref="NotificationSettings"/> object.
		/// </summary>
		[LocalizedDescription("UltraValidator_P_NotificationSettings")]		
		[LocalizedCategory("LC_ValidatorNotification")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public NotificationSettings NotificationSettings
		{
			get
			{
				if ( null == this.notificationSettings )
				{					
					this.notificationSettings = new NotificationSettings( );

					this.notificationSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.notificationSettings;
			}
		}

		internal bool HasNotificationSettings
		{
			get
			{
				return null != this.notificationSettings && this.notificationSettings.ShouldSerialize( );
			}
		}

		/// <summary>
		/// Determines if the NotificationSettings property should be persisted.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeNotificationSettings( )
		{
			return this.HasNotificationSettings;
		}

		/// <summary>
		/// Resets the NotificationSettings property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetNotificationSettings( )
		{
			if ( null != this.notificationSettings )
				this.notificationSettings.Reset( );
		}
		#endregion NotificationSettings

		#region ValidationTrigger

		/// <summary>
		/// Specifies when and how an edit control should be validated (See ValidationTrigger).
		/// </summary>
		[LocalizedDescription("UltraValidator_P_ValidationTrigger")]		
		[LocalizedCategory("LC_Behavior")]
		public ValidationTrigger ValidationTrigger
		{
			get
			{
				return this.validationTrigger;
			}
			set
			{
				if ( this.validationTrigger != value )
				{
					this.validationTrigger = value;
                    this.NotifyPropChange(ValidatorPropertyIds.ValidationTrigger);
				}
			}
		}

		/// <summary>
		/// Determines if the property should be serialized.
		/// </summary>
		protected bool ShouldSerializeValidationTrigger( )
		{
			return ValidationTrigger.Default != this.validationTrigger;
		}

		/// <summary>
		/// Resets the property to default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetValidationTrigger( )
		{
			this.ValidationTrigger = ValidationTrigger.Default;
		}

		/// <summary>
		/// Returns the actual value of the validation trigger.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ValidationTrigger ValidationTriggerResolved
		{
			get 
			{
				// Default is never returned; it resolves to OnValidating.
				return ValidationTrigger.Default == this.validationTrigger ? defaultValidationTriggerActual : this.validationTrigger;
			}
		}

		#endregion // ValidationTrigger

		#region ValidationGroups
		
		/// <summary>
		/// Typesafe collection of <see cref="ValidationGroup"/> instances.
		/// </summary>
		[LocalizedDescription("UltraValidator_P_ValidationGroups")]		
		[LocalizedCategory("LC_Misc")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ValidationGroupsCollection ValidationGroups
		{
			get
			{
				if ( null == this.validationGroups )
				{
					// Created lazily with a back reference to this validator; its changes are
					// forwarded through the shared handler.
					this.validationGroups = new ValidationGroupsCollection( this );

					this.validationGroups.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.validationGroups;
			}
		}

        protected bool ShouldSerializeValidationGroups()
        {
            // Only a non-empty collection is persisted.
            return null == this.validationGroups ? false : this.validationGroups.Count > 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetValidationGroups()
        {
            if (null != this.validationGroups)
                this.validationGroups.Reset();
        }
		
		#endregion //ValidationGroups

		#region SubObjectPropChangeHandler

		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( null == this.subObjectPropChangeHandler )
				{
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
				}

				return this.subObjectPropChangeHandler;
			}
		}

		#endregion	// SubObjectPropChangeHandler

		#region EventManager

		/// <summary>
		/// Returns a reference to the event manager for this control.  The event manager tracks
		/// which events are disabled for this instance.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraValidatorEventManager EventManager
		{
			get
			{
				if (this.eventManager == null)
					this.eventManager = new UltraValidatorEventManager(this);

				return this.eventManager;
			}
		}

		#endregion // EventManager

		#region ValidationManager

		internal ValidationManager ValidationManager
		{
			get
			{
				if ( null == this.validationManager )
					this.validationManager = new ValidationManager( this );

				return this.validationManager;
			}
		}

		#endregion // ValidationManager

		#region IsDesignMode

		internal bool IsDesignMode
		{
			get
			{
				return this.DesignMode;
			}
		}

		#endregion // IsDesignMode

		#region ToolTipManager

		internal UltraToolTipManager ToolTipManager
		{
			get
			{
				if ( null == this.toolTipManager )
				{
					this.toolTipManager = new UltraToolTipManager( );
				}

				return this.toolTipManager;
			}
		}

		#endregion // ToolTipManager

		#region DefaultErrorImage

		// The default image is cached so it is not loaded each time the error image
		// is needed (which is in blinking).
		//
		internal Image DefaultErrorImage
		{
			get
			{
				// The image is loaded once from the embedded resource and cached, since blinking
				// asks for it again and again; Dispose frees it.
				if ( null == this.defaultErrorImage )
				{
					string resourceName = string.Format("{0}.{1}.bmp", "UltraValidator", "ErrorImage");
					Type type = typeof(UltraValidator);
					Stream oStream = type.Module.Assembly.GetManifestResourceStream(type, resourceName);
					this.defaultErrorImage = Image.FromStream(oStream) as Bitmap;
				}

				return this.defaultErrorImage;
			}
		}

		#endregion // DefaultErrorImage

		#region MessageBoxCaption

		internal string MessageBoxCaption
		{
			get
			{
				// The caption comes from NotificationSettings only when those settings hold
				// serializable values. An empty or null caption falls back to the localized
				// default.
				String caption = this.HasNotificationSettings ? this.NotificationSettings.Caption : String.Empty;
				if ( null == caption || 0 == caption.Length )
					caption = SR.GetString( "NotificationSettings_DefaultCaption" );

				return caption;
			}
		}

		#endregion // MessageBoxCaption

		#region ValidationGroupControlListVersion

		internal int ValidationGroupControlListVersion
		{
			get
			{
				return this.validationGroupControlListVersion;
			}
		}

		internal void DirtyValidationGroupControlListVersion()
		{
			// The version starts at int.MinValue and only moves forward, so a cached control list
			// tagged with an older version is rebuilt after a group change. When the counter wraps
			// past int.MaxValue it lands on int.MinValue and keeps counting; the zero check below
			// is the only value it refuses to hold.
			this.validationGroupControlListVersion++;

			// Skip zero since it marks a dirty version.
			//
			if ( 0 == this.validationGroupControlListVersion )
				this.validationGroupControlListVersion++;
		}

		#endregion // ValidationGroupControlListVersion

		#region ValidateHiddenControls
        
		/// <summary>
        /// Specifies if hidden controls should be validated or not. Default is False.
		/// </summary>
		/// <remarks>
        /// <para class="body"><see cref="ValidationSettings.Enabled"/> must be true for the control in order validation to take place for it.</para>
		/// </remarks>
		[LocalizedDescription("UltraValidator_P_ValidateHiddenControls")]        
		[LocalizedCategory("LC_ValidatorValidation")]
        public bool ValidateHiddenControls
        {
            get
            {
                return this.validateHiddenControls;
            }
            set
            {
                if (this.validateHiddenControls != value)
                {
                    this.validateHiddenControls = value;
                    this.NotifyPropChange(ValidatorPropertyIds.ValidateHiddenControls);
                }
            }
        }

        /// <summary>
        /// Determines if the property should be persisted.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeValidateHiddenControls()
        {
            return this.validateHiddenControls;
        }
		
		/// <summary>
		/// This method just calls the setter with the property's default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetValidateHiddenControls()
        {
            this.ValidateHiddenControls = false;
		}
		#endregion ValidateHiddenControls

		#region Dispose

		/// <summary>
		/// Releases the resources used by the component.
		/// </summary>
		/// <param name="disposing">A Boolean value indicating whether the object is disposing</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( null != this.errorAppearanceHolder )
				{
					// Each sub-object is unhooked before it is released, so a late property change
					// cannot call back into a disposed validator.
					this.errorAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.errorAppearanceHolder = null;
				}

                if ( null != this.validationGroups )
                {
					this.validationGroups.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.validationGroups.Dispose();
                    this.validationGroups = null;
                }

				if ( null != this.notificationSettings )
				{
					this.notificationSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

					this.notificationSettings.Dispose( );
					this.notificationSettings = null;
				}

				// Hide the balloon if it was displayed.
				//
				this.HideBalloonTip( true );

				if ( null != this.validationManager )
				{
					this.validationManager.Dispose( );
					this.validationManager = null;
				}

				if ( null != this.defaultErrorImage )
				{
					this.defaultErrorImage.Dispose( );
					this.defaultErrorImage = null;
				}
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose

		#region OnSubObjectPropChanged

		// Called when a property of a sub object has changed.
		//
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			ValidatorPropertyIds id = ValidatorPropertyIds.Undefined;

			// Only changes that come from the root error appearance are mapped to a validator
			// property id. Other sub-object changes only go through OnPropertyChanged.
			if ( null != this.errorAppearanceHolder && propChange.Source == this.errorAppearanceHolder.RootAppearance )
				id = ValidatorPropertyIds.ErrorAppearance;

			// Call the OnPropertyChanged method.
			//
			this.OnPropertyChanged( propChange );

			// Do the necessary processing based on the type of object that changed. 
			//
			if ( ValidatorPropertyIds.Undefined != id )
			{
				this.NotifyPropChange( id, propChange );
			}
		}
		#endregion // OnSubObjectPropChanged

		#region OnPropertyChanged
        
		/// <summary>
		/// Raises the PropertyChange event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected override void OnPropertyChanged( PropertyChangedEventArgs e )
		{
		    this.OnPropertyChanged(e.ChangeInfo);
            base.OnPropertyChanged(e);
		}

        internal void OnPropertyChanged(PropChangeInfo propChange)
        {
            PropChangeInfo trigger = propChange.FindTrigger(null);

            if (trigger != null && trigger.PropId is ValidatorPropertyIds)
            {
                ValidatorPropertyIds propId = (ValidatorPropertyIds)trigger.PropId;

                switch (propId)
                {
                    case ValidatorPropertyIds.ErrorAppearance:
                        // In the designer no error appearance is shown, so there is nothing to
                        // refresh.
                        if (!this.DesignMode)
                            this.ValidationManager.OnErrorAppearanceChanged();
                        break;
                    case ValidatorPropertyIds.ErrorImageAlignment:
                    case ValidatorPropertyIds.ErrorImagePadding:
                    case ValidatorPropertyIds.ErrorImageSize:
                    case ValidatorPropertyIds.ErrorImageTransparentColor:
                        this.ValidationManager.OnErrorImageChanged();
                        break;
                    case ValidatorPropertyIds.ErrorImageBlinkRate:
                    case ValidatorPropertyIds.ErrorImageBlinkStyle:
                        // Blink changes made during initialization are not forwarded; EndInit
                        // applies the final values once.
                        if (!this.IsInitializing)
                            this.ValidationManager.OnErrorImageBlinkPropertyChanged(this.ErrorImageBlinkStyleResolved, this.ErrorImageBlinkRate);
                        break;
                    case ValidatorPropertyIds.EnableNotification:
                    case ValidatorPropertyIds.MessageBoxIcon:
                    case ValidatorPropertyIds.NotificationImage:
                    case ValidatorPropertyIds.NotificationMessageFormat:
                    case ValidatorPropertyIds.NotificationMessageMaxSize:					
                        // Nothing to do here.
                        break;
                    case ValidatorPropertyIds.ValidateHiddenControls:
                        // Nothing to do here.
                        break;
                    case ValidatorPropertyIds.ValidationGroupEnabled:
                    case ValidatorPropertyIds.ValidationGroupControls:
                    case ValidatorPropertyIds.ValidationGroupName:
                        // Changes to a group's enabled state, controls or name invalidate every
                        // cached group control list by moving the version forward.
                        this.DirtyValidationGroupControlListVersion();
                        break;
                    case ValidatorPropertyIds.ValidationPropertyDataSource:
                    case ValidatorPropertyIds.ValidationPropertyName:
                        // We need to hook up the controls again.
                        // 
                        if (!this.IsInitializing && !this.DesignMode)
                        {
                            // Rehooking events in the middle of a validation pass would change the
                            // handlers that pass relies on, so changing these properties while
                            // validating throws.
                            if (validationInProgress)
                            {
                                string propName = propId.ToString();
                                throw new Exception(SR.GetString("UltraValidator_Exception_CannotChangePropertyValueWhileValidating", propName));
                            }

                            ValidationSettings validationSettings = trigger.Source as ValidationSettings;
                            Control associatedControl = null != validationSettings ? validationSettings.Control : null;
                            ValidationManager vm = this.ValidationManager;
                            // A change that is not tied to one control's settings rehooks every
                            // control. A change tied to one control rehooks only that control, and
                            // only if the manager already tracks it.
                            if (null == associatedControl)
                                vm.HookEvents(true);
                            else if (vm.Controls.ContainsKey(associatedControl))
                            {
                                // Unhook and then hook them back up.
                                vm.HookEvents(associatedControl, false);
                                vm.HookEvents(associatedControl, true);
                            }
                        }
                        break;

                    default:
                        break;
                }
            }
            else if (trigger != null && trigger.PropId is AppearancePropIds
                && !this.DesignMode)
            {
                // Refresh the borders when the appearance properties change
                //
                ValidationSettings validationSettings = propChange.Source as ValidationSettings;
                if (null != validationSettings)
                {
                    validationSettings.RefreshErrorAppearance(true, false);
                }
                else
                {
                    this.ValidationManager.OnErrorAppearanceChanged();
                }
            }
        }

		#endregion	// OnPropertyChanged

		#region ResolveErrorAppearance

		internal void ResolveErrorAppearance( ValidationSettings validationSettings, bool isProvidedEditor, EmbeddableUIElementBase embeddableElement, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The merge criteria are checked first, so neither the appearance nor the error image
			// is merged when the criteria say no.
			if ( ! ShouldMergeErrorAppearance( validationSettings, embeddableElement ) )
				return;

			// Merge order sets precedence: the per-control settings come first, then this
			// validator's ErrorAppearance, then the default image. A property set by an earlier
			// source is kept, because later merges only fill properties that are still requested.
			if ( null != validationSettings && validationSettings.HasErrorAppearance )
			{
				validationSettings.ErrorAppearance.MergeData( ref appearance, ref requestedProps );
			}

			// Resolve the image from the ValidationSettings.
			//
			if ( isProvidedEditor && ( requestedProps & AppearancePropFlags.Image ) == AppearancePropFlags.Image
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.Image ) && null != validationSettings
				&& validationSettings.HasNotificationSettings )
			{
				Image image = validationSettings.NotificationSettings.Image;
				if ( null != image )
				{
					appearance.Image = image;
					// Clearing the flag marks the image as resolved, so the later image steps
					// leave it alone.
					requestedProps &= ~AppearancePropFlags.Image;
				}
			}

			if ( this.HasErrorAppearance )
				this.ErrorAppearance.MergeData( ref appearance, ref requestedProps );

			// Ok now resolve the image from this instance of the error provider.
			//
			if ( isProvidedEditor && ( requestedProps & AppearancePropFlags.Image ) == AppearancePropFlags.Image
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.Image ) && null != validationSettings
				&& this.HasNotificationSettings )
			{
				Image image = this.NotificationSettings.Image;
				if ( null != image )
				{
					appearance.Image = image;
					requestedProps &= ~AppearancePropFlags.Image;
				}
			}

			// And finall if none of the validation settings or the UltraValidator itself have an image set,
			// then use the default image.
			//
			if ( isProvidedEditor && ( requestedProps & AppearancePropFlags.Image ) == AppearancePropFlags.Image
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.Image ) )
			{
				appearance.Image = this.DefaultErrorImage;
				requestedProps &= ~AppearancePropFlags.Image;
			}

			// Alignment is only filled in when it was requested and no merged appearance has
			// already set it.
			bool isImageHAlignRequested = ( requestedProps & AppearancePropFlags.ImageHAlign ) == AppearancePropFlags.ImageHAlign && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign );
			bool isImageVAlignRequested = ( requestedProps & AppearancePropFlags.ImageVAlign ) == AppearancePropFlags.ImageVAlign && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign );
			if ( isImageHAlignRequested || isImageVAlignRequested )
			{
				ErrorIconAlignment errorIconAlignment = this.ErrorImageAlignment;
				if ( isImageHAlignRequested )
				{
					// ErrorIconAlignment has no centre column, so every value that is not on the
					// right is aligned left.
					HAlign hAlign = HAlign.Default;
					switch ( errorIconAlignment )
					{
						case ErrorIconAlignment.MiddleRight:
						case ErrorIconAlignment.TopRight:
						case ErrorIconAlignment.BottomRight:
							hAlign = HAlign.Right;
							break;
						default:
							hAlign = HAlign.Left;
							break;
					}

					appearance.ImageHAlign = hAlign;
					requestedProps &= ~AppearancePropFlags.ImageHAlign;
				}

				if ( isImageVAlignRequested )
				{
					// Any value that is not in the middle or top rows is taken as the bottom row.
					VAlign vAlign = VAlign.Default;
					if ( errorIconAlignment == ErrorIconAlignment.MiddleRight
						|| errorIconAlignment == ErrorIconAlignment.MiddleLeft )
					{
						vAlign = VAlign.Middle;
					}
					else if ( errorIconAlignment == ErrorIconAlignment.TopLeft
						|| errorIconAlignment == ErrorIconAlignment.TopRight )
					{
						vAlign = VAlign.Top;
					}
					else
					{
						vAlign = VAlign.Bottom;
					}

					appearance.ImageVAlign = vAlign;
					requestedProps &= ~AppearancePropFlags.ImageVAlign;
				}
			}
			
		}
		#endregion // ResolveErrorAppearance

		#region Validate

		/// <summary>
		/// The method to call to validate the controls. This method calls validate of each control.
		/// </summary>
		public Validation Validate()
		{
			return Validate( true, true );
		}

		/// <summary>
		/// Calls validation on all the controls whose ValidationSettings are added for this instanc 
		/// of UltraValidator. If any control is found to be invalid, then ValidationFailed event is 
		/// fired.
		/// </summary>
		/// <param name="showErrorImage">If true, Validate() will automatically show the error image for each item
		/// that fails validation.  Note that if the item is in another dialog, it may not show the error image for
		/// that item.</param>
		public Validation Validate( bool showErrorImage )
		{
			return this.Validate( showErrorImage, true );
		}

		/// <summary>
		/// Calls validation on all the controls whose ValidationSettings are added for this instanc 
		/// of UltraValidator. If any control is found to be invalid, then ValidationFailed event is 
		/// fired.
		/// </summary>
		/// <param name="showErrorImage">If true, Validate() will automatically show the error image for each item
		/// that fails validation.  Note that if the item is in another dialog, it may not show the error image for
		/// that item.</param>
		/// <param name="showMessageBox">Display message box describing the errors that the operation
		/// produced. Settings specified in <see cref="NotificationSettings"/> are used to determine
		/// the behavior of the message box and the text to display. Specify false for this parameter 
		/// if you don't want to display a message box and want to show custom messages that way or
		/// use some other means to display notification.</param>
		public Validation Validate( bool showErrorImage, bool showMessageBox )
		{
			// A nested call from inside a validation handler throws instead of starting a second
			// pass.
			this.VerifyValidationNotInProgress( );

			// Every control with settings on this validator is validated, and all failures are
			// then reported together in one notification.
			List<Control> controlList = this.ValidationManager.GetControlList();
			Validation validation = ValidationManager.ValidateControls( this, controlList, true, true );

			ValidationManager.NotifyForMultipleEntityValidation( this, validation, showErrorImage, showMessageBox );

			return validation;
		}

		/// <summary>
		/// This method validates the passed in control. If UltraValidator
		/// has <see cref="ValidationSettings"/> for the control then the control is validated based
		/// on those settings. Otherwise the control is validated based on
		/// custom validation. If the control fails validation then ValidationFailed is fired and
		/// an instance of <see cref="Validation"/> is returned that has information about calidation
		/// failures. <see cref="NotificationSettings"/> also control the behavior of this method.
		/// </summary>
		/// <param name="control"></param>
		public Validation Validate( Control control )
		{
			if ( null == control )
				throw new ArgumentNullException( "control" );

			ValidationManager vm = this.ValidationManager;
			// The control must already have ValidationSettings with this validator; otherwise
			// validating it is an error rather than a silent success.
			ValidationSettings validationSettings = vm.ValidationSettingsTable[control];
			if ( null == validationSettings )
				throw new Exception( SR.GetString( "UltraValidator_Exception_Validate_ControlNotAssociated" ) );

			// The in-progress check comes after the argument checks, so an unknown control reports
			// that problem even during a validation pass.
			this.VerifyValidationNotInProgress( );

			Validation validation = null;
			object value = validationSettings.GetControlPropertyValue( );
			ValidationResult vr = ValidationManager.ValidationHelper( this, value, control, validationSettings,
				ValidationTrigger.Programmatic, true, true, true, true, out validation );

			// A programmatic check that passes also removes an error image left over from an
			// earlier failure.
			if ( vr.IsValid )
				validationSettings.HideErrorImage( );

			return validation;
		}

		/// <summary>
		/// Validate the specified <see cref="ValidationGroup"/>
		/// </summary>
		/// <param name="validationGroup"></param>
		public Validation Validate( ValidationGroup validationGroup )
		{
			return this.Validate( validationGroup, true, true );
		}

		/// <summary>
		/// Validate the specified <see cref="ValidationGroup"/>
		/// </summary>
		/// <param name="validationGroup"></param>
		/// <param name="showErrorImage">If true, Validate() will automatically show the error image for each item
		/// that fails validation.  Note that if the item is in another dialog, it may not show the error image for
		/// that item.</param>
		public Validation Validate( ValidationGroup validationGroup, bool showErrorImage )
		{
			return this.Validate( validationGroup, showErrorImage, true );
		}

		/// <summary>
		/// Validate the specified <see cref="ValidationGroup"/>
		/// </summary>
		/// <param name="validationGroup"></param>
		/// <param name="showErrorImage">If true, Validate() will automatically show the error image for each item
		/// that fails validation.  Note that if the item is in another dialog, it may not show the error image for
		/// that item.</param>
		/// <param name="showMessageBox">Specify false for this parameter if you don't want to 
		/// display message box pertaining to validation errors.</param>
		public Validation Validate( ValidationGroup validationGroup, bool showErrorImage, bool showMessageBox )
		{
			if ( null == validationGroup )
				throw new ArgumentNullException( "validationGroup" );

			// Also verify that the validation group is valid.
			if ( null == this.validationGroups || ! this.validationGroups.Contains( validationGroup ) )
				throw new Exception( SR.GetString( "UltraValidator_Exception_Validate_ValidationGroupNotAssociated" ) );

			this.VerifyValidationNotInProgress( );

			// A disabled group is reported valid without validating any control and without any
			// notification.
			if ( ! validationGroup.Enabled )
				return Validation.Valid;

			List<Control> controlList = validationGroup.Controls;
			Validation validation = ValidationManager.ValidateControls( this, controlList, true, true );

			ValidationManager.NotifyForMultipleEntityValidation( this, validation, showErrorImage, showMessageBox );

			return validation;
		}

		/// <summary>
		/// Validates the specified validation group.
		/// </summary>
		/// <param name="validationGroupKey">Key of the <see cref="ValidationGroup"/> to validate.</param>
		public Validation Validate( string validationGroupKey )
		{
			return this.Validate( validationGroupKey, true, true );
		}

		/// <summary>
		/// Validates the specified validation group.
		/// </summary>
		/// <param name="validationGroupKey">Key of the <see cref="ValidationGroup"/> to validate.</param>
		/// <param name="showErrorImage">If true, Validate() will automatically show the error image for each item
		/// that fails validation.  Note that if the item is in another dialog, it may not show the error image for
		/// that item.</param>
		public Validation Validate( string validationGroupKey, bool showErrorImage )
		{
			return this.Validate( validationGroupKey, showErrorImage, true );
		}

		/// <summary>
		/// Validates the specified validation group.
		/// </summary>
		/// <param name="validationGroupKey">Key of the <see cref="ValidationGroup"/> to validate.</param>
		/// <param name="showErrorImage">If true, Validate() will automatically show the error image for each item
		/// that fails validation.  Note that if the item is in another dialog, it may not show the error image for
		/// that item.</param>
		/// <param name="showMessageBox">Specify false for this parameter if you don't want to 
		/// display message box pertaining to validation errors.</param>
		public Validation Validate( string validationGroupKey, bool showErrorImage, bool showMessageBox )
		{
			if ( null == validationGroupKey )
				throw new ArgumentNullException( "validationGroupKey" );

			// An empty key, or a validator that has no groups yet, is treated like an unknown key.
			if ( 0 == validationGroupKey.Length || null == this.validationGroups 
				|| ! this.validationGroups.Exists( validationGroupKey ) )
				throw new Exception( SR.GetString( "UltraValidator_Exception_Validate_ValidationGroupNotFound" ) );

			ValidationGroup validationGroup = this.validationGroups[ validationGroupKey  ];
			return this.Validate( validationGroup, showErrorImage, showMessageBox );
		}

		/// <summary>
		/// Indicates if actively validating.
		/// </summary>
		internal bool IsValidationInProgress
		{
			get
			{
				return this.validationInProgress;
			}
		}

		/// <summary>
		/// Throws an exception if in the process of validating controls.
		/// </summary>
		private void VerifyValidationNotInProgress( )
		{
			if ( this.IsValidationInProgress )
				throw new Exception( SR.GetString( "UltraValidator_Exception_Validate_ValidationAlreadyInProgress" ) );
		}

		#endregion // Validate

		#region OnValidationSettingsAttached

		/// <summary>
		/// Attaching and detaching must be paired, or a detached ValidationSettings would keep
		/// forwarding changes to this validator.
		/// </summary>
		internal void OnValidationSettingsAttached( ValidationSettings validationSettings, bool attach )
		{
			if ( null == validationSettings )
				return;

            if ( attach )
            {
                validationSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }
            else
                validationSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
        }
		#endregion // OnValidationSettingsAttached

		#region GetToolTipInfo

		/// <summary>
		/// A single tool tip info is reused and overwritten on each call, so a returned instance
		/// only holds the values from the latest call.
		/// </summary>
		internal UltraToolTipInfo GetToolTipInfo( string title, string text, Image image )
		{
			// To avoid creating new instances of ultra tool tip info every time, we are
			// going to reuse an instance of ultra tool tip info.
			//
			if ( null == this.toolTipInfo )
				this.toolTipInfo = new UltraToolTipInfo();

			this.toolTipInfo.Appearance.Image = image;
			this.toolTipInfo.ToolTipText	= text;			
			this.toolTipInfo.ToolTipTitle	= title;

			return this.toolTipInfo;
		}
		#endregion // GetToolTipInfo
		 
		#region ShowBalloonTip
		    
		/// <summary>
		/// A tool tip manager created here gets the balloon style and AutoPopDelay of zero. One
		/// already created by the ToolTipManager property keeps its own settings.
		/// </summary>
		internal void ShowBalloonTip( UltraToolTipInfo toolTipInfo, Control control, Point screenLocation )
		{
			if ( null == this.toolTipManager )
			{
				this.toolTipManager = new UltraToolTipManager( this.Container );
				this.toolTipManager.DisplayStyle = ToolTipDisplayStyle.BalloonTip;
				this.toolTipManager.AutoPopDelay = 0;
			}

			if ( null == this.toolTipHost )
			{
				// The balloon is attached to a hidden panel rather than to the failing control, so
				// the control's own tool tip setup is left untouched.
				this.toolTipHost = new Panel( );
				this.toolTipHost.Visible = false;
			}

			this.toolTipManager.SetUltraToolTip( this.toolTipHost, toolTipInfo );

			// The balloon is shown for an invisible host control at the given screen location.
			this.toolTipManager.ShowToolTip( this.toolTipHost, screenLocation );
		}
		#endregion // ShowBalloonTip

		#region HideBalloonTip

		internal void HideBalloonTip( ) 
		{ 
			this.HideBalloonTip( false ); 
		}

		/// <summary>
		/// Without dispose only the visible tip is hidden and the manager, info and host are kept
		/// for reuse. Dispose also frees them, and the next balloon creates them again.
		/// </summary>
		internal void HideBalloonTip( bool dispose ) 
		{
			if ( null != this.toolTipManager )
				this.toolTipManager.HideToolTip( );

			if ( dispose )
			{				
				if ( null != this.toolTipManager )
				{
					this.toolTipManager.Dispose( );
					this.toolTipManager = null;
				}

				if ( null != this.toolTipInfo )
				{
					this.toolTipInfo.Dispose( );
					this.toolTipInfo = null;
				}

				if ( null != this.toolTipHost )
				{
					this.toolTipHost.Dispose( );
					this.toolTipHost = null;
				}
			}
		}
		#endregion // HideBalloonTip

		#region ShouldMergeErrorAppearance

		/// <summary>
		/// With no settings the Default criteria apply, and Default falls through to merging
		/// always. NotInEditMode also refuses to merge when there is no element to check.
		/// </summary>
		private static bool ShouldMergeErrorAppearance( ValidationSettings validationSettings, EmbeddableUIElementBase embeddableElement )
		{
			MergeErrorAppearanceCriteria criteria = null != validationSettings
				? validationSettings.MergeErrorAppearanceCriteria
				: MergeErrorAppearanceCriteria.Default;

			switch ( criteria )
			{
				case MergeErrorAppearanceCriteria.Never:
					return false;
				case MergeErrorAppearanceCriteria.NotInEditMode:
					return null != embeddableElement && ! embeddableElement.IsInEditMode;
				case MergeErrorAppearanceCriteria.Always:
				default:
					return true;
			}
		}

		#endregion // ShouldMergeErrorAppearance

		#region Events

		/// <summary>
		/// Occurs when a control is being validated.
		/// </summary>
		[LocalizedDescription( "UltraValidator_E_Validating" )]
		public event ValidatingHandler Validating
		{
			add
			{
				this.Events.AddHandler( UltraValidatorEventManager.Validating_Event, value );
			}
			remove
			{
				this.Events.RemoveHandler( UltraValidatorEventManager.Validating_Event, value );
			}
		}

		/// <summary>
		/// Raises the Validating event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected internal virtual void OnValidating( ValidatingEventArgs e )
		{
			// Handlers are kept in the component's Events list, so no delegate field is allocated
			// until someone subscribes.
			ValidatingHandler handler = this.Events[ UltraValidatorEventManager.Validating_Event ] as ValidatingHandler;
			if ( null != handler )
				handler( this, e );
		}

		/// <summary>
		/// Occurs when a control fails validation.
		/// </summary>
		[LocalizedDescription( "UltraValidator_E_ValidationError" )]
		public event ValidationErrorHandler ValidationError
		{
			add
			{
				this.Events.AddHandler( UltraValidatorEventManager.ValidationError_Event, value );
			}
			remove
			{
				this.Events.RemoveHandler( UltraValidatorEventManager.ValidationError_Event, value );
			}
		}

		/// <summary>
		/// Raises the ValidationError event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected internal virtual void OnValidationError( ValidationErrorEventArgs e )
		{
			ValidationErrorHandler handler = this.Events[ UltraValidatorEventManager.ValidationError_Event ] as ValidationErrorHandler;
			if ( null != handler )
				handler( this, e );
		}

		#endregion // Events

		#region About

		/// <summary>
		/// Show about box.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This property is provided for the Visual Studio .NET designer support only. It is
		/// not meant for programmatic usage.</p>
		/// </remarks>
		[DesignOnly( true )]
		[LocalizedDescription( "LD_UltraValidator_About" )]
		[LocalizedCategory( "LC_Design" )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ParenthesizePropertyName( true ), Editor( typeof( AboutDialogEditor ), typeof( UITypeEditor ) )]
		[MergableProperty( false )]
		public object About
		{
			get { return null; }
		}

		#endregion  // About

        #region IUltraLicensedComponent Members

        UltraLicense IUltraLicensedComponent.License
        {
            get { return this.license; }
        }

        #endregion

        #region ISupportInitialize Members

        void System.ComponentModel.ISupportInitialize.BeginInit()
        {
            // While this flag is set, changes to blink properties and to the validation property
            // data source or name are not forwarded to the validation manager.
            this.isInitializing = true;
            this.OnBeginInit();			
        }

        void System.ComponentModel.ISupportInitialize.EndInit()
        {
            // OnEndInit runs while isInitializing is still true, so derived classes see the
            // component as initializing during their own end-of-init work.
            this.OnEndInit();

            // Clear the initializing flag before hooking the events.
            //
            this.isInitializing = false;

            // Hooking happens only after the flag is cleared, because property-change handling
            // skips rehooking and blink updates while initializing. The blink settings are pushed
            // here once, since every change to them during initialization was ignored.
            this.ValidationManager.HookEvents(false);
            // The raw blink style is passed here, whereas property changes pass
            // ErrorImageBlinkStyleResolved, which maps a rate of zero to Never.
            this.ValidationManager.OnErrorImageBlinkPropertyChanged(this.ErrorImageBlinkStyle, this.ErrorImageBlinkRate);
        }

        // These methods do nothing by default, derived classes can override these methods to provide custom handling for begin/end init notifications
        //
        protected virtual void OnBeginInit() { }
        protected virtual void OnEndInit() { }

        internal bool IsInitializing
        {
            get
            {
				return isInitializing;
            }
        }

        #endregion

        #region IExtenderProvider Members

        /// <summary>
        /// Controls that implement IValidatorClient, and non-controls, get no ValidationSettings
        /// property in the designer.
        /// </summary>
        bool IExtenderProvider.CanExtend( object extendee )
        {
            Control control = extendee as Control;

            if ( null != control )
            {
                // Return false if the control implements IValidatorClient interface since
                // we don't want validation settings for such controls.
                //
                IValidatorClient validationClient = control as IValidatorClient;
                if ( null != validationClient )
                    return false;

                return true;
            }

            return false;
        }

        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        [LocalizedDescription("UltraValidator_P_ValidationSettingsExtender")]		
		[LocalizedCategory("LC_ValidatorValidation")]
        [MergableProperty( false )]
        public ValidationSettings GetValidationSettings( Control control )
        {
            return this.ValidationManager.GetValidationSettings( control );
        }

        public void SetValidationSettings(Control control, ValidationSettings validationSettings)
        {
            this.ValidationManager.SetValidationSettings( control, validationSettings );
        }

        [EditorBrowsable( EditorBrowsableState.Never )]
        public bool ShouldSerializeValidationSettings( Control control )
        {
            return this.ValidationManager.ShouldSerializeValidationSettings( control );
        }
        
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void ResetValidationSettings( Control control )
        {
            this.ValidationManager.ResetValidationSettings( control );
        }

        #endregion

        #region IUltraValidator Members

        bool IUltraValidator.IsValueValid( Control extendee, object value, bool isProvidedEditor )
        {
            // In the designer every value is reported valid so design-time editing is never
            // interrupted.
            if ( this.DesignMode )
                return true;

            ValidationManager vm = this.ValidationManager;
            Dictionary<Control, ValidationSettings> validationSettingsTable = vm.Controls;
            ValidationSettings settings = validationSettingsTable.ContainsKey(extendee) ? validationSettingsTable[ extendee ] : null;

            // Controls without settings, or with validation disabled, always count as valid so
            // they never block the editor.
            if ( null == settings || ! settings.EnabledResolved )
                return true;

            // For a control that is not a provided editor and has a validation property name, the
            // value is read from that property rather than trusting the value the editor passed
            // in.
            if ( ! isProvidedEditor && ! string.IsNullOrEmpty( settings.ValidationPropertyName ) )
                value = settings.GetControlPropertyValue( );

            bool isValid = ValidationManager.IsValid( this, value, settings );
            return isValid;
        }

        void IUltraValidator.ResolveErrorAppearance( Control extendee, bool isProvidedEditor, EmbeddableUIElementBase embeddableElement, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            if ( this.DesignMode )
                return;

            ValidationManager vm = this.ValidationManager;

            // The indexer is used directly here, so the extendee must already be tracked by the
            // manager.
            ValidationSettings settings = vm.Controls[extendee];

            if ( null == settings )
                return;

            this.ResolveErrorAppearance( settings, isProvidedEditor, embeddableElement, ref appearance, ref requestedProps );
        }

        bool IUltraValidator.ShouldValidate( EmbeddableUIElementBase embeddableElement, out Control extendee, out bool isProvidedEditor )
        {
            extendee = null;
            isProvidedEditor = false;

            // Don't validate if the editor element is null.
            // 
            if ( null == embeddableElement )
                return false;

            if ( this.DesignMode )
                return false;

			// Validation started by this component must not trigger a nested validation from an
			// editor, so editors are told to skip it while one is already running.
			if ( this.IsValidationInProgress )
				return false;

            EmbeddableEditorBase editor = embeddableElement.Editor;
            ValidationManager vm = this.ValidationManager;
            Dictionary<EmbeddableEditorBase, Control> editors = vm.Editors;
            Dictionary<Control, ValidationSettings> validationSettingsTable = vm.Controls;

            ValidationSettings settings = null;

            // If embeddable editor is not found in our collection of embeddable editors, then
            // get the control using the owner data.
            //
            Control control = editors.ContainsKey( editor ) ? editors[ editor ] : null;

            // Userful for cases where the embeddable editor, for instance, the embeddable editor
            // of the UltraCombo, DropDown and DropDownButton which are provided to the control
            // rather then the control being a derived control.
            //
            IProvidesEmbeddableEditor providedEditor = control as IProvidesEmbeddableEditor;
            // When the control exposes its own embedded editor, comparing it with the element's
            // editor tells apart the control's provided editor from any other editor hosted inside
            // it. The null check on control comes first, so providedEditor is only dereferenced
            // once a control has been found in the editors table.
            isProvidedEditor = null != control && editor == providedEditor.Editor;

            settings = null != control && validationSettingsTable.ContainsKey( control ) ? 
                validationSettingsTable[ control ] : null;

            // No settings were found through the editor table, so the control is taken from the
            // element's owner and its context instead. This covers editors that were never
            // registered with the manager, such as those embedded by a grid or combo.
            if ( null == settings )
            {
                EmbeddableEditorOwnerBase owner = embeddableElement.Owner;
                object ownerContext = embeddableElement.OwnerContext;
                // The owner is asked for the control using the element's owner context.
                control = owner.GetControl( ownerContext );

                settings = null != control && validationSettingsTable.ContainsKey( control ) ? 
                    validationSettingsTable[ control ] : null;
            }

            bool enabled = null != settings ? settings.EnabledResolved : false;
            // The extendee is handed back only when validation is enabled for it, so callers can
            // treat a null extendee as "do not validate".
            extendee = enabled ? control : null;

            // Return true if enabled (extendee != null).
            //
            return null != extendee;
        }

        #endregion
	}
}
