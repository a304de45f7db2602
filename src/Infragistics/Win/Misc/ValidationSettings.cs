/*
 * Holds one control's validation rules for an UltraValidator: what counts as a valid value
 * (Condition, DataType, IsRequired, EmptyValueCriteria), how a failure is shown (notification
 * settings, error appearance, error image) and when validation runs (trigger, validation group).
 * Construction ties the settings to a validator and a control and reports the attachment to the
 * validator. Setters raise NotifyPropChange only on a real change, and changes inside the child
 * notification settings and appearance holder are forwarded through OnSubObjectPropChanged as a
 * change of this object. The "Resolved" members merge local values with the validator's values and
 * fixed defaults. The ShouldSerialize/Reset pairs drive designer persistence, ISerializable
 * output, ToString and the converter that emits the (validator, control) constructor.
 */
namespace Infragistics.Win.Misc
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Globalization;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using Infragistics.Shared;
    using Infragistics.Win;

    /// <summary>
    /// Supports both binary serialization (GetObjectData plus the protected serialization
    /// constructor) and designer code generation through the nested converter. The converter
    /// rebuilds an instance from its validator and control, and the remaining properties are
    /// persisted by their ShouldSerialize methods.
    /// </summary>
    [Serializable]
    [TypeConverter( typeof( ValidationSettings.ValidationSettingsTypeConverter ) )]
    public class ValidationSettings : SubObjectBase, ISerializable
    {
        /// <summary>
        /// These default values match the field initializers and the values that ResetEnabled,
        /// ResetIsRequired and ResetRetainFocusOnError restore.
        /// </summary>
        internal const bool defaultEnabled = true;
        internal const bool defaultIsRequired = false;
        internal const bool defaultRetainFocusOnError = false;

        /// <summary>
        /// This is the value that ResetMergeErrorAppearanceCriteria restores and that
        /// ShouldSerializeMergeErrorAppearanceCriteria treats as not worth persisting.
        /// </summary>
        internal const MergeErrorAppearanceCriteria defaultMergeErrorAppearanceCriteria = MergeErrorAppearanceCriteria.Always;

        /// <summary>
        /// ValidationPropertyNameResolved falls back to this name when ValidationPropertyName is
        /// empty, so the Text property is validated unless another property is named.
        /// </summary>
        private const string defaultValidationPropertyNameActual = "Text";

        /// <summary>
        /// The owning validator, set once by Initialize. The serialization constructor does not
        /// call Initialize, so this field stays null on a deserialized instance.
        /// </summary>
        private UltraValidator ultraValidator = null;

        private Control control = null;
        private ICondition condition = null;
        private Type dataType = null;
        private bool enabled = true;
        private EmptyValueCriteria emptyValueCriteria = EmptyValueCriteria.Default;
        /// <summary>
        /// An empty string or null means "use the default property". The public getter turns null
        /// into an empty string.
        /// </summary>
        private string validationPropertyName = string.Empty;
        /// <summary>
        /// Holds a group key that has not yet been matched to a ValidationGroup object, for example
        /// after deserialization or while in design mode. The ValidationGroup getter sets it to
        /// null once the key is resolved.
        /// </summary>
        private string validationGroupKey = string.Empty;
        private bool isRequired = false;
        private bool retainFocusOnError = false;
        private NotificationSettings notificationSettings = null;
        private ValidationGroup validationGroup;
        /// <summary>
        /// Default means the trigger is taken from the validator (see ValidationTriggerResolved).
        /// </summary>
        private ValidationTrigger validationTrigger = ValidationTrigger.Default;

        /// <summary>
        /// Both objects are created on the first ShowErrorImage with show set to true, reused
        /// afterwards, and disposed in OnDispose.
        /// </summary>
        private ErrorImageControl errorImageControl = null;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipInfo errorImageToolTipInfo = null;

        /// <summary>
        /// The holder is created lazily by ErrorAppearance. The flag records whether
        /// SubObjectPropChangeHandler is attached, so the handler is added at most once and removed
        /// only if it was added.
        /// </summary>
        private AppearanceHolder errorAppearanceHolder = null;
        private bool errorAppearanceEventsHooked = false;

        /// <summary>
        /// The setter of the matching property repaints the error appearance whenever this value
        /// changes.
        /// </summary>
        private ValidationStatus lastValidationStatusControl;

        private ValidationStatus lastValidationStatusEditor;

        private MergeErrorAppearanceCriteria mergeErrorAppearanceCriteria;

		/// <summary>
		/// Public but hidden from IntelliSense. This is the constructor that the nested type
		/// converter targets, so designer-generated code builds instances through it.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
        public ValidationSettings(UltraValidator ultraValidator, Control control)
        {
            this.Initialize(ultraValidator, control);
        }

        /// <summary>
        /// Both arguments are required. The fields are stored before the validator is notified, so
        /// they are already set when OnValidationSettingsAttached runs.
        /// </summary>
        internal void Initialize(UltraValidator ultraValidator, Control control)
        {
            if (null == ultraValidator)
                throw new ArgumentNullException("ultraValidator");

            if (null == control)
                throw new ArgumentNullException("control");

            this.ultraValidator = ultraValidator;
            this.control = control;

            this.ultraValidator.OnValidationSettingsAttached(this, true);
        }

		#region Condition

		/// <summary>
		/// The setter compares references, so assigning the same condition instance again raises no
		/// notification.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("ValidationSettings_P_Condition"),
			Infragistics.Shared.LocalizedCategory("LC_ValidatorValidationCriteria"),
			TypeConverter( typeof(Infragistics.Win.IConditionTypeConverter) ),
			Editor( typeof(Infragistics.Win.Design.IConditionUITypeEditor), typeof(UITypeEditor) )
		]
		public ICondition Condition
		{
			get
			{
				return this.condition;
			}
			set
			{
				if ( value != this.condition )
				{
					this.condition = value;
					this.NotifyPropChange( ValidatorPropertyIds.Condition );
				}
			}
		}

		#region ShouldSerialize/Reset

		/// <summary>
		/// Persisted only when a condition is set. ResetCondition clears it through the property,
		/// so listeners are notified.
		/// </summary>
		protected bool ShouldSerializeCondition( )
		{
			return null != this.Condition;
		}

		public void ResetCondition( )
		{
			this.Condition = null;
		}

		#endregion // ShouldSerialize/Reset

		#endregion // Condition

		#region DataType

		/// <summary>
		/// Besides being a validation criterion, ResolveNotificationProperties uses this type in
		/// the default conversion-failure text, with object used when it is null.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("ValidationSettings_P_DataType"),
			Infragistics.Shared.LocalizedCategory("LC_ValidatorValidationCriteria"),
			Editor( typeof(Infragistics.Win.Design.DataTypeUITypeEditor), typeof(UITypeEditor) )
		]
		public Type DataType
		{
			get
			{
				return this.dataType;
			}
			set
			{
				if ( value != this.dataType )
				{
					this.dataType = value;
					this.NotifyPropChange( ValidatorPropertyIds.DataType );
				}
			}
		}

		#region ShouldSerialize/Reset

		protected bool ShouldSerializeDataType( )
		{
			return null != this.dataType;
		}

		public void ResetDataType( )
		{
			this.DataType = null;
		}

		#endregion // ShouldSerialize/Reset

		#endregion // DataType

		#region Enabled

		/// <summary>
		/// This is the local switch only. Whether validation actually applies also depends on the
		/// group (see EnabledResolved).
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("ValidationSettings_P_Enabled"),
			Infragistics.Shared.LocalizedCategory("LC_Misc")
		]
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				if ( value != this.enabled )
				{
					this.enabled = value;
					this.NotifyPropChange( ValidatorPropertyIds.Enabled );
				}
			}
		}

		#region ShouldSerialize/Reset

		/// <summary>
		/// Only false is persisted because true is the default, so a cleared Enabled is the only
		/// state worth writing.
		/// </summary>
		protected bool ShouldSerializeEnabled( )
		{
			return false == this.Enabled;
		}

		public void ResetEnabled( )
		{
			this.Enabled = true;
		}

		#endregion // ShouldSerialize/Reset

		#region EnabledResolved

		/// <summary>
		/// Both this flag and the group's flag must be on. For example, Enabled true with a
		/// disabled group gives false, and Enabled true with no group gives true.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool EnabledResolved
		{
			get
			{
				bool enabled = this.Enabled;
				ValidationGroup group = this.ValidationGroup;
				return enabled && ( null == group || group.Enabled );
			}
		}

		#endregion // EnabledResolved
		#endregion // Enabled

		#region EmptyValueCriteria

		/// <summary>
		/// Default is stored as is and mapped to a concrete criterion by
		/// EmptyValueCriteriaResolved.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("ValidationSettings_P_EmptyValueCriteria"),
			Infragistics.Shared.LocalizedCategory( "LC_ValidatorValidationCriteria" )
		]
		public EmptyValueCriteria EmptyValueCriteria
		{
			get
			{
				return this.emptyValueCriteria;
			}
			set
			{
				if ( value != this.emptyValueCriteria )
				{
					this.emptyValueCriteria = value;
					this.NotifyPropChange( ValidatorPropertyIds.EmptyValueCriteria );
				}
			}
		}

		#region ShouldSerialize/Reset

		protected bool ShouldSerializeEmptyValueCriteria( )
		{
			return EmptyValueCriteria.Default != this.emptyValueCriteria;
		}

		public void ResetEmptyValueCriteria( )
		{
			this.EmptyValueCriteria = EmptyValueCriteria.Default;
		}

		#endregion // ShouldSerialize/Reset

		#region EmptyValueCriteriaResolved

		/// <summary>
		/// Maps Default to NullOrEmptyString and passes any explicit choice through unchanged.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public EmptyValueCriteria EmptyValueCriteriaResolved
		{
			get
			{
				if ( EmptyValueCriteria.Default == this.emptyValueCriteria )
					return EmptyValueCriteria.NullOrEmptyString;

				return this.emptyValueCriteria;
			}
		}

		#endregion // EmptyValueCriteriaResolved
		#endregion // EmptyValueCriteria

		#region ErrorAppearance

		/// <summary>
		/// Reading this property allocates the holder and hooks its change handler as a side
		/// effect, so code that only needs to test for an appearance should use HasErrorAppearance
		/// instead.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("ValidationSettings_P_ErrorAppearance"),
			Infragistics.Shared.LocalizedCategory("LC_Appearance")
		]
		public AppearanceBase ErrorAppearance
		{
			get
			{
				if ( null == this.errorAppearanceHolder )
					this.errorAppearanceHolder = new AppearanceHolder();

				// The flag keeps repeated reads from adding the same handler more than once.
				// OnDispose relies on the flag to know whether to unhook.
				if ( !this.errorAppearanceEventsHooked )
				{
					this.errorAppearanceEventsHooked = true;
					this.errorAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.errorAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.errorAppearanceHolder )
					this.errorAppearanceHolder = new AppearanceHolder();

				if ( !this.errorAppearanceEventsHooked )
				{
					this.errorAppearanceEventsHooked = true;
					this.errorAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				Debug.Assert( null != this.errorAppearanceHolder, "Notification Appearance holder not allocated !" );

				// A holder with no appearance always accepts the assignment and notifies, even
				// when the value is null. Otherwise only a different reference triggers the
				// assignment and the notification.
				if ( !this.errorAppearanceHolder.HasAppearance || value != this.errorAppearanceHolder.Appearance )
				{
					this.errorAppearanceHolder.Appearance = value;
					this.NotifyPropChange( ValidatorPropertyIds.ErrorAppearance );
				}
			}
		}

		#region ShouldSerialize/Reset

		/// <summary>
		/// Never allocates. It is true only when the holder exists, holds an appearance, and that
		/// appearance itself has something to serialize.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasErrorAppearance
		{
			get
			{
				return null != this.errorAppearanceHolder && this.errorAppearanceHolder.HasAppearance &&
					this.errorAppearanceHolder.Appearance.ShouldSerialize( );
			}
		}

		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeErrorAppearance( )
		{
			return this.HasErrorAppearance;
		}

		/// <summary>
		/// Acts only when HasErrorAppearance is true, so an appearance object with nothing to
		/// serialize is left in place.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetErrorAppearance( )
		{
			if ( this.HasErrorAppearance )
				this.ErrorAppearance = null;
		}

		#endregion // ShouldSerialize/Reset

		#endregion // ErrorAppearance

		#region IsRequired

		/// <summary>
		/// When true, an empty value is an error. What counts as empty comes from
		/// EmptyValueCriteriaResolved.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("ValidationSettings_P_IsRequired"),
			Infragistics.Shared.LocalizedCategory("LC_ValidatorValidationCriteria")
		]
		public bool IsRequired
		{
			get
			{
				return this.isRequired;
			}
			set
			{
				if ( value != this.isRequired )
				{
					this.isRequired = value;
					this.NotifyPropChange( ValidatorPropertyIds.IsRequired );
				}
			}
		}

		#region ShouldSerialize/Reset

		/// <summary>
		/// Only true is persisted because false is the default.
		/// </summary>
		protected bool ShouldSerializeIsRequired( )
		{
			return this.isRequired;
		}

		public void ResetIsRequired( )
		{
			this.IsRequired = false;
		}

		#endregion // ShouldSerialize/Reset

		#endregion // IsRequired

		#region MergeErrorAppearanceCriteria

		/// <summary>
		/// This property is not part of ShouldSerialize, Reset or GetObjectData below, so only the
		/// designer's own ShouldSerialize/Reset lookup handles it.
		/// </summary>
		[
		Infragistics.Shared.LocalizedDescription("ValidationSettings_P_MergeErrorAppearanceCriteria"),
		Infragistics.Shared.LocalizedCategory("LC_ValidatorValidationCriteria") ]
		public MergeErrorAppearanceCriteria MergeErrorAppearanceCriteria
		{
			get
			{
				return this.mergeErrorAppearanceCriteria;
			}
			set
			{
				if ( value != this.mergeErrorAppearanceCriteria )
				{
					this.mergeErrorAppearanceCriteria = value;

					this.NotifyPropChange( ValidatorPropertyIds.MergeErrorAppearanceCriteria );
				}
			}
		}

		#region ShouldSerialize/Reset

		protected bool ShouldSerializeMergeErrorAppearanceCriteria( )
		{
			return MergeErrorAppearanceCriteria.Always != this.mergeErrorAppearanceCriteria;
		}

		public void ResetMergeErrorAppearanceCriteria( )
		{
			this.MergeErrorAppearanceCriteria = MergeErrorAppearanceCriteria.Always;
		}

		#endregion // ShouldSerialize/Reset

		#endregion // MergeErrorAppearanceCriteria

		#region NotificationSettings

		/// <summary>
		/// A read-only property, created on first access with the change handler attached. The
		/// Content visibility makes the designer write the object's inner properties instead of
		/// assigning a new instance.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("UltraValidator_P_NotificationSettings"),
			Infragistics.Shared.LocalizedCategory("LC_ValidatorNotification"),
			DesignerSerializationVisibility( DesignerSerializationVisibility.Content )
		]
		public NotificationSettings NotificationSettings
		{
			get
			{
				if ( null == this.notificationSettings )
				{
					this.notificationSettings = new NotificationSettings( );
					this.notificationSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.notificationSettings;
			}
		}

		/// <summary>
		/// Never allocates. It is true only when settings exist and hold something worth
		/// serializing.
		/// </summary>
		internal bool HasNotificationSettings
		{
			get
			{
				return null != this.notificationSettings && this.notificationSettings.ShouldSerialize( );
			}
		}

		#region ShouldSerialize/Reset

		protected bool ShouldSerializeNotificationSettings( )
		{
			return this.HasNotificationSettings;
		}

		/// <summary>
		/// Resets the existing instance in place, so the instance and its hooked handler stay
		/// attached.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNotificationSettings( )
		{
			if ( null != this.notificationSettings )
				this.notificationSettings.Reset( );
		}

		#endregion // ShouldSerialize/Reset

		#region Utility Methods

		/// <summary>
		/// A convenience overload that discards the resolved action and sound.
		/// </summary>
		internal void ResolveNotificationProperties( object value,
			ref string caption, ref string text, ref Image image )
		{
			NotificationAction action = NotificationAction.Default;
			object sound = null;
			this.ResolveNotificationProperties( value, ref action, ref caption, ref text, ref image, ref sound );
		}

		internal void ResolveNotificationProperties( object value,
			ref string caption, ref string text, ref Image image, ref object sound )
		{
			NotificationAction action = NotificationAction.Default;
			this.ResolveNotificationProperties( value, ref action, ref caption, ref text, ref image, ref sound );
		}

		/// <summary>
		/// Passes ValidationStatus.Valid, so the conversion-failure default text is never selected
		/// through this path.
		/// </summary>
		internal void ResolveNotificationProperties( object value,
			ref NotificationAction action, ref string caption, ref string text, ref Image image,
			ref object sound )
		{
			this.ResolveNotificationProperties( value, ref action, ref caption, ref text, ref image, ref sound, ValidationStatus.Valid );
		}

		/// <summary>
		/// All ref values are outputs: whatever the caller passes in is overwritten. This object's
		/// own notification settings take precedence field by field, the validator's settings fill
		/// any gaps, and fixed defaults fill whatever is still missing.
		/// </summary>
		internal void ResolveNotificationProperties( object value,
			ref NotificationAction action, ref string caption, ref string text, ref Image image,
			ref object sound, ValidationStatus status )
		{
			UltraValidator validator = this.UltraValidator;
			// Uses HasNotificationSettings rather than the property, so neither side creates an
			// empty settings object just to resolve values.
			NotificationSettings ns1 = this.HasNotificationSettings ? this.NotificationSettings : null;
			NotificationSettings ns2 = null != validator && validator.HasNotificationSettings ? validator.NotificationSettings : null;

			action = NotificationAction.Default;
			caption = null;
			text = null;
			image = null;
			sound = null;

			if ( null != ns1 )
			{
				action = ns1.Action;
				caption = ns1.Caption;
				text = ns1.Text;
				image = ns1.Image;
				sound = ns1.Sound;
			}

			if ( null != ns2 )
			{
				// Each field is merged separately. For example, if this object has Caption "A" and
				// no Text, and the validator has Caption "B" and Text "C", the result is caption
				// "A" and text "C".
				action = NotificationAction.Default != action ? action : ns2.Action;
				caption = null != caption ? caption : ns2.Caption;
				text = null != text ? text : ns2.Text;
				image = null != image ? image : ns2.Image;
				sound = null != sound ? sound : ns2.Sound;
			}

			// The default action is to show the error image.
			// 
			if ( action == NotificationAction.Default )
				action = NotificationAction.Image;

			// Both null and an empty string fall back to the default caption resource.
			if ( string.IsNullOrEmpty( caption ) )
				caption = Infragistics.Shared.SR.GetString( "NotificationSettings_DefaultCaption" );

			// The default text depends on the status. A conversion failure formats the value
			// together with DataType (or object when DataType is null). Otherwise the text reports
			// a missing required value when the value is empty under EmptyValueCriteriaResolved,
			// and a general message that includes the value when it is not empty.
			if ( string.IsNullOrEmpty( text ) )
			{
				if ( ValidationStatus.ConversionFailure == status )
				{
					Type type = null != this.dataType ? this.dataType : typeof( object );
					text = Infragistics.Shared.SR.GetString( "NotificationSettings_DefaultText_ConversionFailure", value, type );
				}
				else
				{
					bool isNullOrEmpty = Infragistics.Win.Misc.UltraWinValidator.ValidatorUtilities.IsNullOrEmpty( value, this.EmptyValueCriteriaResolved );
					text = isNullOrEmpty
						? Infragistics.Shared.SR.GetString( "NotificationSettings_DefaultText_RequiredValueMissing" )
						: Infragistics.Shared.SR.GetString( "NotificationSettings_DefaultText", value );
				}
			}

			// The validator's DefaultErrorImage is used only when neither settings object supplies
			// an image.
			if ( null == image )
				image = validator.DefaultErrorImage;
		}

		/// <summary>
		/// Resolves only the action and the image, with the same precedence and defaults as the
		/// full overload, without building any text.
		/// </summary>
		internal void ResolveNotificationProperties( ref NotificationAction action, ref Image image )
		{
			UltraValidator validator = this.UltraValidator;
			NotificationSettings ns1 = this.HasNotificationSettings ? this.NotificationSettings : null;
			NotificationSettings ns2 = null != validator && validator.HasNotificationSettings ? validator.NotificationSettings : null;

			action = NotificationAction.Default;
			image = null;

			if ( null != ns1 )
			{
				action = ns1.Action;
				image = ns1.Image;
			}

			if ( null != ns2 )
			{
				action = NotificationAction.Default != action ? action : ns2.Action;
				image = null != image ? image : ns2.Image;
			}

			// The default action is to show the error image.
			// 
			if ( action == NotificationAction.Default )
				action = NotificationAction.Image;

			if ( null == image )
				image = validator.DefaultErrorImage;
		}

		/// <summary>
		/// Returns a new NotificationSettings snapshot of the fully resolved values for the given
		/// value and status. The action computed here is passed in but is overwritten by the
		/// resolver.
		/// </summary>
		internal NotificationSettings GetResolvedNotificationSettings( object value, ValidationStatus status )
		{
			NotificationAction action = this.NotificationActionResolved;
			string caption = null;
			string text = null;
			Image image = null;
			object sound = null;
			this.ResolveNotificationProperties( value, ref action, ref caption, ref text, ref image, ref sound, status );
			return new NotificationSettings( action, caption, text, image, sound );
		}

		/// <summary>
		/// Reads the fields directly, so it never allocates settings. A local action other than
		/// Default wins, then the validator's action, and otherwise Image is returned.
		/// </summary>
		internal NotificationAction NotificationActionResolved
		{
			get
			{
				NotificationAction action = NotificationAction.Default;

				if ( null != this.notificationSettings )
					action = this.notificationSettings.Action;

				if ( NotificationAction.Default == action && null != this.ultraValidator && this.ultraValidator.HasNotificationSettings )
					action = this.ultraValidator.NotificationSettings.Action;

				// The default action is to show the error image.
				// 
				if ( action == NotificationAction.Default )
					action = NotificationAction.Image;

				return action;
			}
		}

		#endregion // Utility Methods

		#endregion // NotificationSettings

		#region RetainFocusOnError

		/// <summary>
		/// Persisted only when true, because false is the default.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("ValidationSettings_P_RetainFocusOnError"),
			Infragistics.Shared.LocalizedCategory("LC_Behavior")
		]
		public bool RetainFocusOnError
		{
			get
			{
				return this.retainFocusOnError;
			}
			set
			{
				if ( value != this.retainFocusOnError )
				{
					this.retainFocusOnError = value;
					this.NotifyPropChange( ValidatorPropertyIds.RetainFocusOnError );
				}
			}
		}

		#region ShouldSerialize/Reset

		protected bool ShouldSerializeRetainFocusOnError( )
		{
			return this.RetainFocusOnError;
		}

		public void ResetRetainFocusOnError( )
		{
			this.RetainFocusOnError = false;
		}

		#endregion // ShouldSerialize/Reset

		#endregion // RetainFocusOnError

		#region UltraValidator

		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UltraValidator UltraValidator
		{
			get
			{
				return this.ultraValidator;
			}
		}

		#endregion // UltraValidator

		#region Control

		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public Control Control
		{
			get
			{
				return this.control;
			}
		}

		#endregion // Control

		#region Editor

		/// <summary>
		/// Null when the control does not implement IProvidesEmbeddableEditor.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public EmbeddableEditorBase Editor
		{
			get
			{
				IProvidesEmbeddableEditor ipee = this.control as IProvidesEmbeddableEditor;
				return null != ipee ? ipee.Editor : null;
			}
		}

		#endregion // Editor

		#region ValidationPropertyName
		
		/// <summary>
		/// The getter turns a stored null into an empty string, so callers never receive null.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("ValidationSettings_P_ValidationPropertyName"),
			Infragistics.Shared.LocalizedCategory("LC_ValidatorValidationCriteria"),
			Editor("Infragistics.Win.ValidationSettingsPropertyNameUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor)) ]
		public string ValidationPropertyName
		{
			get
			{
				return null != this.validationPropertyName ? this.validationPropertyName : string.Empty;
			}
			set
			{
				// Compares against the raw field, so assigning null over an empty string still
				// stores null and notifies, even though the getter reports no visible change.
				if ( value != this.validationPropertyName )
				{
					this.validationPropertyName = value;
					
					this.NotifyPropChange( ValidatorPropertyIds.ValidationPropertyName );
				}
			}
		}

		#region ShouldSerialize/Reset

		protected bool ShouldSerializeValidationPropertyName( )
		{
			return ! string.IsNullOrEmpty( this.validationPropertyName );
		}

		public void ResetValidationPropertyName( )
		{
			this.ValidationPropertyName = string.Empty;
		}

		#endregion // ShouldSerialize/Reset

		#region ValidationPropertyNameResolved

		/// <summary>
		/// For example, an empty name resolves to "Text" and "Value" stays "Value".
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public string ValidationPropertyNameResolved
		{
			get
			{
				string propName = this.ValidationPropertyName;
				return string.IsNullOrEmpty( propName ) ? defaultValidationPropertyNameActual : propName;
			}
		}

		#endregion // ValidationPropertyNameResolved

		#endregion // ValidationPropertyName

		#region Misc

		#region ValidationGroup
		#region Property

		/// <summary>
		/// Hidden from designer serialization because the group is persisted through
		/// ValidationGroupKey as a plain string.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("ValidationSettings_P_ValidationGroup"),
			Infragistics.Shared.LocalizedCategory("LC_Misc"),
			Editor( typeof(ValidationGroup.ValidationGroupUITypeEditor), typeof(UITypeEditor) ),
			DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public ValidationGroup ValidationGroup
		{
			// Resolves lazily. If no group object is held but a key is pending, the key is looked
			// up in the validator's ValidationGroups. On a match the group is stored and the key
			// is cleared. An unmatched key stays pending for later reads.
			get
			{
				if ( null != this.validationGroup )
					return this.validationGroup;

				if ( null != this.validationGroupKey && this.validationGroupKey.Length > 0 )
				{
					UltraValidator validator = this.UltraValidator;
					ValidationGroup group = ValidationSettings.ValidationGroupFromKey( this.validationGroupKey, validator );
					if ( null != group )
					{
						this.SetValidationGroup( group );

						// Clearing the key makes the group object the single source. The
						// ValidationGroupKey getter rebuilds the key from the group whenever it is
						// asked for.
						this.validationGroupKey = null;
					}
				}

				return this.validationGroup;
			}
			// Runs only on a change of reference. The pending key is replaced first, and in design
			// mode the new group's key is kept alongside the object so it can be persisted.
			set
			{
				if ( value != this.validationGroup )
				{
					this.validationGroupKey = null;
					if ( null != value )
					{
						UltraValidator validator = this.UltraValidator;
						if ( null != validator && validator.IsDesignMode )
							this.validationGroupKey = value.Key;
					}

					// A group that is not in this validator's ValidationGroups collection, or any
					// non-null group when there is no validator, raises an exception before
					// validationGroup is changed.
					if ( null != value && (null == this.ultraValidator ||
						!this.ultraValidator.ValidationGroups.Contains( value ) ) )
					{
						throw new Exception( Infragistics.Shared.SR.GetString( "ValidationSettings_Exception_ValidationGroup" ) );
					}

					this.SetValidationGroup( value );

					this.NotifyPropChange( ValidatorPropertyIds.ValidationGroup );
				}
			}
		}

		#region ShouldSerialize/Reset

		/// <summary>
		/// Goes through the property getter, so calling this can resolve a pending key as a side
		/// effect.
		/// </summary>
		protected bool ShouldSerializeValidationGroup( )
		{
			return null != this.ValidationGroup;
		}

		/// <summary>
		/// The explicit key reset is needed because, when no group object is held, the setter sees
		/// no change and leaves a pending key in place.
		/// </summary>
		public void ResetValidationGroup( )
		{
			this.ValidationGroup = null;
			this.ValidationGroupKey = null;
		}

		#endregion // ShouldSerialize/Reset

		/// <summary>
		/// Returns null when there is no validator or the key is absent. The Exists check keeps the
		/// indexer from being used with an unknown key.
		/// </summary>
		private static ValidationGroup ValidationGroupFromKey( string key, UltraValidator ultraValidator )
		{
			ValidationGroupsCollection groups = null != ultraValidator ? ultraValidator.ValidationGroups : null;
			return null != groups && groups.Exists( key ) ? groups[key] : null;
		}

		#endregion // Property

		#region ValidationGroupKey

		/// <summary>
		/// Visible to designer serialization although hidden from browsing. This is the persisted
		/// form of ValidationGroup.
		/// </summary>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ),
			DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public string ValidationGroupKey
		{
			get
			{
				// A missing key is derived from the held group, so serialization gets a key even
				// after the getter has cleared it.
				if ( string.IsNullOrEmpty( this.validationGroupKey ) && null != this.validationGroup )
					this.validationGroupKey = this.validationGroup.Key;

				return this.validationGroupKey;
			}
			set
			{
				// Stores the raw string without a lookup. The ValidationGroup getter resolves it
				// later, and a key that names no group stays pending.
				this.validationGroupKey = value;
			}
		}

		#region ShouldSerialize/Reset

		/// <summary>
		/// A pending key is always persisted, even when it matches no group yet. Otherwise the
		/// decision follows ShouldSerializeValidationGroup.
		/// </summary>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
		protected bool ShouldSerializeValidationGroupKey( )
		{
			if ( string.IsNullOrEmpty( this.validationGroupKey ) )
				return this.ShouldSerializeValidationGroup( );
			else
				return true;
		}

		#endregion // ShouldSerialize/Reset

		#endregion // ValidationGroupKey

		/// <summary>
		/// Both the group that loses this control and the group that gains it are told through
		/// DirtyControlListVersion. Null is accepted on either side.
		/// </summary>
		private void SetValidationGroup( ValidationGroup group )
		{
			ValidationGroup oldGroup = this.validationGroup;
			this.validationGroup = group;

			if ( null != oldGroup )
				oldGroup.DirtyControlListVersion( );

			if ( null != this.validationGroup )
				this.validationGroup.DirtyControlListVersion( );
		}

		#endregion // ValidationGroup

		#region ValidationTrigger

		/// <summary>
		/// Default defers to the validator (see ValidationTriggerResolved).
		/// </summary>
		[
		Infragistics.Shared.LocalizedDescription( "UltraValidator_P_ValidationTrigger" ),
		Infragistics.Shared.LocalizedCategory( "LC_Behavior" ) ]
		public ValidationTrigger ValidationTrigger
		{
			get
			{
				return this.validationTrigger;
			}
			set
			{
				if ( value != this.validationTrigger )
				{
					this.validationTrigger = value;
					this.NotifyPropChange( ValidatorPropertyIds.ValidationTrigger );
				}
			}
		}

		#region ShouldSerialize/Reset

		protected bool ShouldSerializeValidationTrigger( )
		{
			return ValidationTrigger.Default != this.validationTrigger;
		}

		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetValidationTrigger( )
		{
			this.ValidationTrigger = ValidationTrigger.Default;
		}

		#endregion // ShouldSerialize/Reset

		#region ValidationTriggerResolved

		/// <summary>
		/// An explicit trigger wins. Default takes the validator's resolved trigger, or
		/// OnValidating when there is no validator.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public ValidationTrigger ValidationTriggerResolved
		{
			get
			{
				if ( ValidationTrigger.Default != this.validationTrigger )
					return this.validationTrigger;

				UltraValidator ultraValidator = this.UltraValidator;
				if ( null == ultraValidator )
					return ValidationTrigger.OnValidating;

				return ultraValidator.ValidationTriggerResolved;
			}
		}

		#endregion // ValidationTriggerResolved

		#endregion // ValidationTrigger

		#endregion // Misc

		#region Internal Properties and Methods

		#region Focused

		/// <summary>
		/// Reports the control's focus. The editor is consulted only when there is no control, and
		/// in that case Editor is also null, so the result is false.
		/// </summary>
		internal bool Focused
		{
			get
			{
				Control ctrl = this.Control;
				EmbeddableEditorBase editor = null == ctrl ? this.Editor : null;
				return null != ctrl ? ctrl.Focused : null != editor && editor.Focused;
			}
		}

		#endregion // Focused

		#region LastValidationStatusControl

		/// <summary>
		/// Refreshes the error appearance, with invalidation, only when the status actually
		/// changes, so setting the same status again causes no repaint.
		/// </summary>
		internal ValidationStatus LastValidationStatusControl
		{
			get
			{
				return this.lastValidationStatusControl;
			}
			set
			{
				if ( value != this.lastValidationStatusControl )
				{
					this.lastValidationStatusControl = value;
					this.RefreshErrorAppearance( true );
				}
			}
		}

		#endregion // LastValidationStatusControl

		#region LastValidationStatusEditor

		/// <summary>
		/// Unlike the control status, storing this value has no side effects.
		/// </summary>
		internal ValidationStatus LastValidationStatusEditor
		{
			get
			{
				return this.lastValidationStatusEditor;
			}
			set
			{
				this.lastValidationStatusEditor = value;
			}
		}

		#endregion // LastValidationStatusEditor

		#endregion // Internal Properties and Methods

		#region Base Overrides

		/// <summary>
		/// Wraps any change from the notification settings or the error appearance holder under the
		/// ValidationSettings id, so listeners see it as a change of this object.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( ValidatorPropertyIds.ValidationSettings, propChange );
		}

		/// <summary>
		/// The error image is hidden before its control is disposed, and the handlers are unhooked
		/// before the references are dropped, so the child objects no longer call back into this
		/// instance.
		/// </summary>
		protected override void OnDispose()
		{
			if ( null != this.errorImageToolTipInfo )
			{
				this.errorImageToolTipInfo.Dispose( );
				this.errorImageToolTipInfo = null;
			}
			if ( null != this.errorImageControl )
			{
				this.HideErrorImage( );
				this.errorImageControl.Dispose( );
				this.errorImageControl = null;
			}

			if ( null != this.notificationSettings )
			{
				this.notificationSettings.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				this.notificationSettings.Dispose( );
				this.notificationSettings = null;
			}

			// The holder is unhooked only if it was hooked. A holder that has been deserialized
			// but never read was never hooked.
			if ( null != this.errorAppearanceHolder && this.errorAppearanceEventsHooked )
			{
				this.errorAppearanceEventsHooked = false;
				this.errorAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				this.errorAppearanceHolder = null;
			}

			base.OnDispose();
		}

		#endregion // Base Overrides

		#region Reset/ShouldSerialize

		/// <summary>
		/// True when at least one persisted property differs from its default. ToString uses this
		/// check to return an empty string for untouched settings. Evaluating it may resolve a
		/// pending group key through ShouldSerializeValidationGroup.
		/// </summary>
		public bool ShouldSerialize()
		{
			return this.ShouldSerializeCondition()
				|| this.ShouldSerializeDataType()
				|| this.ShouldSerializeEnabled( )
				|| this.ShouldSerializeEmptyValueCriteria( )
				|| this.ShouldSerializeErrorAppearance( )
				|| this.ShouldSerializeIsRequired()
				|| this.ShouldSerializeNotificationSettings()
				|| this.ShouldSerializeRetainFocusOnError()
				|| this.ShouldSerializeValidationTrigger()
				|| this.ShouldSerializeValidationGroup( )
				|| this.ShouldSerializeValidationPropertyName();
		}

		/// <summary>
		/// Each reset goes through the public setters, so every property that actually changes
		/// raises its own notification.
		/// </summary>
		public void Reset()
		{
			this.ResetCondition();
			this.ResetDataType();
			this.ResetEnabled( );
			this.ResetEmptyValueCriteria( );
			this.ResetErrorAppearance( );
			this.ResetIsRequired();
			this.ResetNotificationSettings();
			this.ResetRetainFocusOnError();
			this.ResetValidationTrigger();
			this.ResetValidationGroup( );
			this.ResetValidationPropertyName();
		}

		#endregion // Reset/ShouldSerialize

		#region Internal Methods

		#region GetControlPropertyValue

		/// <summary>
		/// For a control that provides an embeddable editor and has no explicit property name, the
		/// editor's owner value is tried first. Otherwise, or if that lookup fails, the property
		/// named by ValidationPropertyNameResolved is read through TypeDescriptor. For example, a
		/// plain TextBox with no name set returns its Text. An unknown property name returns null.
		/// </summary>
		internal object GetControlPropertyValue( )
		{
			Control ctrl = this.Control;
			if ( null == ctrl )
				return null;

			if ( ctrl is IProvidesEmbeddableEditor && string.IsNullOrEmpty( this.validationPropertyName ) )
			{
				object value;
				bool gotOwnerValue = Infragistics.Win.Misc.UltraWinValidator.ValidatorUtilities.GetOwnerValue( ctrl, out value );
				if ( gotOwnerValue )
					return value;
			}

			PropertyDescriptorCollection props = TypeDescriptor.GetProperties( ctrl );
			PropertyDescriptor descriptor = props[this.ValidationPropertyNameResolved];
			object controlPropertyValue = null != descriptor ? descriptor.GetValue( ctrl ) : null;

			return controlPropertyValue;
		}

		#endregion GetControlPropertyValue

		#region Error Image Functionality

		#region Api

		internal void HideErrorImage()
		{
			this.ShowErrorImage( null, null, null, false );   
		}

		internal bool ShowErrorImage( string caption, string text, Image image )
		{
			return this.ShowErrorImage( caption, text, image, true );
		}

		/// <summary>
		/// Returns false when nothing could be shown: no control, no validator, or no parent. The
		/// hide path returns true even if no image was ever created.
		/// </summary>
		private bool ShowErrorImage( string caption, string text, Image image, bool show )
		{
			Control ctrl = this.Control;
			if ( null == ctrl )
				return false;

			if ( ! show )
			{
				if ( null == this.errorImageControl )
					return true;
				
				this.errorImageControl.HideErrorImage( );
				return true;
			}

			UltraValidator validator = this.UltraValidator;
			if ( null == validator )
				return false;

			Control parent = null;
			
			// A failure while reading Parent is swallowed, leaving parent null, so showing simply
			// fails instead of throwing.
			try
			{
				parent = ctrl.Parent;
			}
			catch
			{
				Debug.Fail( "Accessing control.Parent property raised an exception !" );
			}

			// The control's Bounds are in its parent's coordinates, so without a parent there is
			// nothing to place the image against.
			if ( null == parent )
				return false;

			Size errorImageSize = validator.ErrorImageSizeResolved;
			Color transColor = validator.ErrorImageTransparentColor;

			// The image control is created once and reused. Later calls only update its image,
			// size, tooltip and position.
			if ( null == this.errorImageControl )
				this.errorImageControl = ErrorImageControl.CreateInstance( this.Control, this.UltraValidator );
			
			this.errorImageControl.SetImage( image, errorImageSize, transColor );

			// The size mode is derived from the target size and the image, so an image of a
			// different size is fitted into ErrorImageSizeResolved.
			PictureBoxSizeMode sizeMode = Infragistics.Win.Misc.UltraWinValidator.ValidatorUtilities.GetSizeMode( errorImageSize, image );
			this.errorImageControl.Size = errorImageSize;
			this.errorImageControl.SizeMode = sizeMode;

			// The same tooltip info object is updated in place and reassigned through the
			// validator's tooltip manager on every show.
			Infragistics.Win.UltraWinToolTip.UltraToolTipInfo tipInfo = this.SetErrorImageToolTipInfo( caption, text );
			validator.ToolTipManager.SetUltraToolTip( this.errorImageControl, tipInfo );

			// The position is computed from the control's current bounds. A control that has moved
			// needs another show (see RefreshErrorImage) for the image to follow it.
			Rectangle ctrlBounds = ctrl.Bounds;
			Point loc = Infragistics.Win.Misc.UltraWinValidator.ValidatorUtilities.GetErrorImageBounds( validator, ctrlBounds );
			this.errorImageControl.Location = loc;

			this.errorImageControl.ShowErrorImage( );
			return true;
		}

		/// <summary>
		/// Creates the tooltip info once and overwrites its title and text on each call.
		/// RefreshErrorImage later reads these values back.
		/// </summary>
		private Infragistics.Win.UltraWinToolTip.UltraToolTipInfo SetErrorImageToolTipInfo( string caption, string text )
		{
			if ( null == this.errorImageToolTipInfo )
				this.errorImageToolTipInfo = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo( );

			this.errorImageToolTipInfo.ToolTipText = text;
			this.errorImageToolTipInfo.ToolTipTitle = caption;

			return this.errorImageToolTipInfo;
		}

		/// <summary>
		/// Re-shows a visible image with the caption, text and image it already has, so it picks up
		/// the current size, transparent color and control position. It returns true when nothing
		/// is visible and false when no tooltip info was ever created.
		/// </summary>
		internal bool RefreshErrorImage( )
		{
			if ( ! this.IsErrorImageVisible )
				return true;

			if ( null == this.errorImageToolTipInfo )
				return false;

			string caption = this.errorImageToolTipInfo.ToolTipTitle;
			string text = this.errorImageToolTipInfo.ToolTipText;
			Image image = this.errorImageControl.Image;

			this.HideErrorImage( );
			this.ShowErrorImage( caption, text, image );

			return true;
		}

		/// <summary>
		/// "Visible" here means the image control currently has a parent, not the state of its
		/// Visible flag. A failure while reading Parent counts as not visible.
		/// </summary>
		internal bool IsErrorImageVisible
		{
			get
			{
				if ( null == this.errorImageControl )
					return false;

				Control parent = null;
				try
				{
					parent = this.errorImageControl.Parent;
				}
				catch
				{
					Debug.Fail( "Getting the Parent property threw an exception !" );
				}

				return null != parent;
			}
		}

		/// <summary>
		/// Both visibility helpers do nothing until an error image control has been created.
		/// </summary>
		internal void SetErrorImageVisibility( bool value )
		{
			if ( null != this.errorImageControl )
				this.errorImageControl.SetErrorImageVisibility( value );
		}

		internal void ToggleErrorImageVisibility( )
		{
			if ( null != this.errorImageControl )
				this.errorImageControl.ToggleErrorImageVisibility( );
		}

		#endregion // Api

		#endregion // Error Image Functionality

		#region Error Appearance

		/// <summary>
		/// Defaults checkErrorAppearance to true, so a repaint happens only when an error
		/// appearance is configured on this object or on the validator.
		/// </summary>
		internal void RefreshErrorAppearance( bool invalidate )
		{
			this.RefreshErrorAppearance( invalidate, true );
		}

		/// <summary>
		/// Finds the first embeddable element under the control's main UI element. A control that
		/// is not an IUltraControlElement yields null, and then the refresh does nothing.
		/// </summary>
		internal void RefreshErrorAppearance( bool invalidate, bool checkErrorAppearance )
		{
			IUltraControlElement iUIElement = this.control as IUltraControlElement;
			ControlUIElementBase controlElem = null != iUIElement ? iUIElement.MainUIElement : null;
			EmbeddableUIElementBase embeddableElem =
				null != controlElem ? controlElem.GetDescendant( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase : null;
			this.RefreshErrorAppearance( embeddableElem, invalidate, checkErrorAppearance );
		}

		internal void RefreshErrorAppearance( EmbeddableUIElementBase embeddableElement, bool invalidate )
		{
			this.RefreshErrorAppearance( embeddableElement, invalidate, true );
		}

		/// <summary>
		/// Dirties the parent of the embeddable element so its children are rebuilt with the
		/// current error state. It is skipped when there is no element or no validator, and also
		/// when checking is on and neither this object nor the validator has an error appearance.
		/// </summary>
		internal void RefreshErrorAppearance( EmbeddableUIElementBase embeddableElement, bool invalidate, bool checkErrorAppearance )
		{
			if ( null != embeddableElement && null != this.ultraValidator )
			{
				bool needsRefresh = this.HasErrorAppearance || this.ultraValidator.HasErrorAppearance;

				if ( ! checkErrorAppearance || needsRefresh )
				{
					UIElement parent = embeddableElement.Parent;
					
						parent.DirtyChildElements( invalidate );
				}
			}
		}

		#endregion // Error Appearance

		#endregion // Internal Methods

		#region Overrides

		#region ToString

		/// <summary>
		/// The first match wins. Untouched settings give an empty string, a disabled setting
		/// reports Enabled even if IsRequired is also set, a required setting comes next, and
		/// otherwise the condition's type name is shown (or an empty string when there is no
		/// condition).
		/// </summary>
		public override string ToString()
		{
			if (!this.ShouldSerialize())
				return string.Empty;

			bool enabled = this.Enabled;
			if ( ! enabled )
				return Infragistics.Shared.SR.GetString( "ValidationSettings_ToString_Enabled", enabled );

			bool isRequired = this.IsRequired;
			if (isRequired)
				return Infragistics.Shared.SR.GetString("ValidationSettings_ToString_IsRequired", isRequired);

			ICondition condition = this.Condition;
			if (condition != null)
				return condition.GetType().Name;
			else
				return string.Empty;
		}

		#endregion // ToString

		#region ISerializable.GetObjectData

		/// <summary>
		/// Writes only what ShouldSerialize approves, so an absent entry means the default value.
		/// </summary>
		[SecurityPermission( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			if ( this.ShouldSerializeCondition() ) 
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Condition", this.Condition );

			if ( this.ShouldSerializeDataType() ) 
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "DataType", this.dataType );

			// Only properties whose ShouldSerialize method returns true are serialized.
			// 
			if ( this.ShouldSerializeEnabled() ) 
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Enabled", this.enabled );

			if ( this.ShouldSerializeEmptyValueCriteria() ) 
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "EmptyValueCriteria", this.emptyValueCriteria );

			if ( this.ShouldSerializeErrorAppearance( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ErrorAppearance", this.errorAppearanceHolder );

			if ( this.ShouldSerializeIsRequired() ) 
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "IsRequired", this.isRequired );

			if ( this.ShouldSerializeNotificationSettings() ) 
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "NotificationSettings", this.notificationSettings );

			if ( this.ShouldSerializeRetainFocusOnError() ) 
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "RetainFocusOnError", this.retainFocusOnError );

			if ( this.ShouldSerializeValidationTrigger() ) 
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ValidationTrigger", this.validationTrigger );

			// The group is written by key, and the deserializing constructor restores it as a
			// pending key that the ValidationGroup getter resolves later.
			if ( this.ShouldSerializeValidationGroup() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ValidationGroupKey", this.ValidationGroup.Key );

			if ( this.ShouldSerializeValidationPropertyName() ) 
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ValidationPropertyName", this.ValidationPropertyName );

			// Tag goes through the base class's own ShouldSerialize check and serialization name.
			if ( this.ShouldSerializeTag() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, ValidationSettings.TagSerializationName, this.Tag );
		}
		#endregion // ISerializable.GetObjectData

		#region Serialization Constructor
		
		/// <summary>
		/// Does not call Initialize, so the validator and control stay null and the validator is
		/// not notified of the attachment. Entries with names that are not listed are ignored. A
		/// deserialized appearance holder is hooked on the first ErrorAppearance access, because
		/// errorAppearanceEventsHooked starts out false.
		/// </summary>
		protected ValidationSettings( SerializationInfo info, StreamingContext context )
		{
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while ( enumerator.MoveNext( ) )
			{
				SerializationEntry entry = enumerator.Current;
				switch ( entry.Name )
				{
					case "Condition":
						this.condition = (ICondition)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(ICondition), this.condition );
						break;
					case "DataType":
						this.dataType = (Type)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(Type), this.dataType );
						break;
					case "Enabled":
						this.enabled = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(bool), this.enabled );
						break;
					case "ErrorAppearance":
						this.errorAppearanceHolder = (AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(AppearanceHolder), this.errorAppearanceHolder );
						break;
					case "EmptyValueCriteria":
						this.emptyValueCriteria = (EmptyValueCriteria)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(EmptyValueCriteria), this.emptyValueCriteria );
						break;
					case "IsRequired":
						this.isRequired = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(bool), this.isRequired );
						break;
					case "NotificationSettings":
						this.notificationSettings = (NotificationSettings)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(NotificationSettings), this.notificationSettings );
						break;
					case "RetainFocusOnError":
						this.retainFocusOnError = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(bool), this.retainFocusOnError );
						break;
					case "ValidationTrigger":
						this.validationTrigger = (ValidationTrigger)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( ValidationTrigger ), this.validationTrigger );
						break;
					case "ValidationGroupKey":
						this.validationGroupKey = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(string), this.validationGroupKey );
						break;
					case "ValidationPropertyName":
						this.validationPropertyName = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(string), this.validationPropertyName );
						break;
					case TagSerializationName:
						this.tagValue = Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( object ), this.tagValue );
						break;
				}
			}
		}
		#endregion Serialization Constructor

		#endregion // Overrides

		#region ValidationSettingsTypeConverter Class

        /// <summary>
        /// Extends the expandable-object converter with InstanceDescriptor support, so designer
        /// code can recreate the settings through the (UltraValidator, Control) constructor.
        /// </summary>
        public sealed class ValidationSettingsTypeConverter : System.ComponentModel.ExpandableObjectConverter
        {
        
            /// <summary>
            /// Returns whether this converter can convert an object to the specified type, using the specified context.
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext that provides a format context. You can use this object to get additional information about the environment this converter is being invoked from. This may be null, so you should always check. Also, properties on the context object may also return null.</param>
            /// <param name="destinationType">A Type that represents the type you wish to convert to.</param>
            /// <returns>True if this converter can perform the operation; otherwise, false.</returns>
            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
            {
				// Any other destination type is delegated to the base converter.
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                    return true;
				else
					return base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Converts the given object to another type. The most common types to convert are to and from a string object. The default implementation will make a call to ToString on the object if the object is valid and if the destination type is string. If this cannot convert to the desitnation type, this will throw a NotSupportedException.
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext that provides a format context. You can use this object to get additional information about the environment this converter is being invoked from. This may be null, so you should always check. Also, properties on the context object may also return null.</param>
            /// <param name="culture">A CultureInfo object. If a null reference (Nothing in Visual Basic) is passed, the current culture is assumed.</param>
            /// <param name="value">The Object to convert.</param>
            /// <param name="destinationType">The Type to convert the value parameter to.</param>
            /// <returns>An Object that represents the converted value.</returns>
            /// <exception cref="System.ArgumentNullException">The destinationType parameter is a Nothing reference (Nothing in Visual Basic).</exception>
            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
            {
                // The null check runs before any comparison, so a missing destination type always
                // fails with an exception.
                if (destinationType == null)
                    throw new System.ArgumentNullException(Infragistics.Shared.SR.GetString("LE_V2_Exception_13"));

                // Convert to InstanceDescriptor.
				//
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is ValidationSettings)
                {                    
					ValidationSettings tag = value as ValidationSettings;
					// The constructor is looked up on the runtime type, so a subclass takes this
					// path only if it also declares an (UltraValidator, Control) constructor.
					// Otherwise conversion falls through to the base converter. Passing false
					// marks the descriptor as incomplete, so the designer still writes the
					// remaining serializable properties.
					ConstructorInfo ctor = value.GetType().GetConstructor(new Type[]{typeof(UltraValidator), typeof(Control) });

                    if (ctor != null)
						return new InstanceDescriptor(ctor, new object[] {tag.UltraValidator, tag.Control }, false);
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
        
        #endregion // ValidationSettingsTypeConverter Class
	}
}
