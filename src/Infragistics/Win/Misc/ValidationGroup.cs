using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using Infragistics.Shared;
using System.Runtime.Serialization;
using Infragistics.Shared.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using System.Reflection;
using SerializationUtils = Infragistics.Shared.Serialization.Utils;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// A ValidationGroup defines a group by which validation can be performed 
    /// separately for all controls in the group.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ValidationGroup.ValidationGroupTypeConverter))]
    public class ValidationGroup : KeyedSubObjectBase, ISerializable
    {
		#region UITypeEditor 
		/// <summary>
		/// Defines a editor for <see cref="UltraValidator.ValidationGroup"/> property through which end-users in Visual Studio 
		/// can associate a validation group associated with an <see cref="Infragistics.Win.Misc.UltraValidator"/> component.
		/// </summary>
        public class ValidationGroupUITypeEditor :  System.Drawing.Design.UITypeEditor
		{
            private IWindowsFormsEditorService edSvc;

            /// <summary>
            /// Indicates the editor supports DropDown edit style.
            /// </summary>
            /// <param name="context">Type descriptor context.</param>
            /// <returns>DropDown edit style.</returns>
            public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
            {
                return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
            }

            public override object EditValue(
                System.ComponentModel.ITypeDescriptorContext context, 
                IServiceProvider provider, 
                object value) 
            {
                // The editor service must be fetched before any use of this.edSvc below; the list
                // box closes the drop-down through it.
                this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // Resolves to a validator only when the edited object is a ValidationSettings;
                // otherwise no list is shown.
                UltraValidator ultraValidator = ValidationGroupTypeConverter.UltraValidatorFromTypeDescriptorContext(context);

                if ( ultraValidator != null )
                {
                    ListBox listBox = new ValidationGroupsListBox(this.edSvc, ultraValidator, value as ValidationGroup);

                    this.edSvc.DropDownControl(listBox);

                    // The list holds group keys, so the selection is a key string, or null if
                    // nothing was picked.
                    string key = listBox.SelectedItem as string;

                    if (!string.IsNullOrEmpty(key))
                    {
                        ValidationGroupsCollection groups = ultraValidator.ValidationGroups;
                        // The key is looked up again, because the collection could have changed
                        // while the drop-down was open.
                        if ( groups.Exists(key) )
                            return groups[key];
                    }
                }

                // With no validator, no selection, or a key that no longer exists, the base editor
                // returns the value unchanged.
                return base.EditValue(context, provider, value);
            }



            #region ValidationGroupsListBox

            internal class ValidationGroupsListBox : ListBox
            {
                private IWindowsFormsEditorService edSvc;
                private UltraValidator ultraValidator;
                private bool isPopulating;

                // Public Contructor
                public ValidationGroupsListBox(IWindowsFormsEditorService edSvc, UltraValidator ultraValidator, ValidationGroup initialValue)
                {
                    this.edSvc = edSvc;
                    this.ultraValidator = ultraValidator;

                    // Populate.
                    //
                    Populate(initialValue);
                }

                // Override OnClick to Close the dialog
                protected override void OnClick(System.EventArgs e)
                {
                    base.OnClick(e);
                    // Clicks that happen while the list is being filled must not close the
                    // drop-down.
                    if (!this.isPopulating)
                        this.edSvc.CloseDropDown();
                }

                // Override OnKeyDown to Close the dialog when keys are pressed
                protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
                {
                    base.OnKeyDown(e);
                    if (e.KeyCode == Keys.Return)
                        this.edSvc.CloseDropDown();
                }

                // Helper for populating the listbox
                private bool Populate(ValidationGroup initialValue)
                {
                    try
                    {
                        this.isPopulating = true; 
                        // Items are added in collection order, so the loop index is also the list
                        // index used for the selection.
                        this.Items.Clear();

                        ValidationGroupsCollection groups = ultraValidator.ValidationGroups;
                        int selectedIndex = -1;
                        for (int i = 0; i < groups.Count; i++)
                        {
                            ValidationGroup group = groups[i];
                            this.Items.Add(group.Key);

                            if (group == initialValue)
                                selectedIndex = i;
                        }

                        // Stays -1, which means no selection, when initialValue is null or not in
                        // this validator's groups.
                        this.SelectedIndex = selectedIndex;
                    }
                    finally
                    {
                        // Reset in finally so that a failure while filling the list does not leave
                        // clicks ignored.
                        this.isPopulating = false;
                    }
                    // Always true; callers can ignore the result.
                    return true;
                }
            }
            #endregion // ValidationGroupsListBox            
		}
		#endregion // UITypeEditor 

        #region Private Variables

        private List<Control> controls;

        /// <summary>
        /// Default state of whether the group is enabled.
        /// </summary>
        private const bool defaultEnabled = true;

        /// <summary>
        /// Starts at the default so that ShouldSerializeEnabled is false for a new group.
        /// </summary>
        private bool enabled = ValidationGroup.defaultEnabled;

        private ValidationGroupsCollection parentCollection;
        /// <summary>
        /// Cached copy of the validator's ValidationGroupControlListVersion at the time the
        /// Controls list was last built.
        /// </summary>
        private int controlsVersion;

        #endregion // Private Variables

        #region Constructor

        /// <summary>
		/// Creates an new ValidationGroup instance.
		/// </summary>
		/// <param name="key">The key of this item.</param>
		public ValidationGroup( string key ) : base( key )
		{
			// Null and empty keys are both rejected; every group must have a key that can be
			// looked up.
			if ( string.IsNullOrEmpty( key ) )
                throw new Exception(SR.GetString("ValidationGroup_KeyCannotBeEmpty"));
 		}

        #endregion // Constructor

        #region Object Model
        /// <summary>
        /// Returns or sets a value indicating whether the validation group is enabled.
        /// </summary>
        [Infragistics.Shared.MiscLocalizedCategory("LC_Misc")]
        [Infragistics.Shared.MiscLocalizedDescription("ValidationGroup_P_Enabled")]
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                // Notifies only on a real change, so setting the same value raises nothing.
                if (value != this.enabled)
                {
                    this.enabled = value;
                    this.NotifyPropChange(ValidatorPropertyIds.Enabled);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="Enabled"/> property differs from its default value and should be persisted.
        /// </summary>
        protected bool ShouldSerializeEnabled()
        {
            // Since the default is true, only a disabled group is persisted.
            return this.Enabled != ValidationGroup.defaultEnabled;
        }

        /// <summary>
        /// Resets the <see cref="Enabled"/> property back to its default value.
        /// </summary>
        public void ResetEnabled()
        {
            this.Enabled = ValidationGroup.defaultEnabled;
        }


        /// <summary>
        /// Returns or sets the key of the instance of the ValidationGroup class instance.
        /// </summary>
        [MiscLocalizedCategory("LC_Misc")]
        [MiscLocalizedDescription("ValidationGroup_P_Key")]      
		public override string Key
		{
            get
            {
                return base.Key;
            }
            set
            {
                string originalKey = base.Key;

                // Setting the key to its current value does nothing at all.
                if (value != originalKey)
                {
                    try
                    {
                        base.Key = value;
                    }
                    catch
                    {
                        // A failed key change is reported as a duplicate only if a sibling in the
                        // parent collection already has that key.
                        if (this.parentCollection != null && this.parentCollection.Exists(value))
                            throw new Exception(SR.GetString("ValidationGroupsCollection_KeyMustBeUnique", value));
                    }
                }
            }
		}

        /// <summary>
        /// Returns the UltraValidator that owns this object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraValidator UltraValidator
        {
            get
            {
                // Null while the group is not in any collection.
                return null != this.parentCollection
                    ? parentCollection.UltraValidator
                    : null;
            }
        }
        #endregion // Object Model

        #region Non-public Methods/Properties

        internal ValidationGroupsCollection ParentCollection
		{
			get
			{
				return parentCollection;
			}
		}

        internal List<Control> Controls
        {
            get
            {
                // The list is created empty and then rebuilt by VerifyControls whenever the
                // validator's control list has changed.
                if (this.controls == null)
                {
                    this.controls = new List<Control>();
                }

                this.VerifyControls();

                return this.controls;
            }
        }

        private void VerifyControls()
        {
            UltraValidator ultraValidator = this.UltraValidator;

            // Without a validator the current version equals the cached one, so the rebuild below
            // is skipped and ultraValidator is never dereferenced while null.
            int currentVersion = ultraValidator == null
                ? this.controlsVersion
                : ultraValidator.ValidationGroupControlListVersion;

            if (this.controlsVersion != currentVersion)
            {
                // The version is stored before this.Controls is read below, so the nested
                // VerifyControls call sees matching versions and returns at once.
                this.controlsVersion = currentVersion;

                Dictionary<Control, ValidationSettings> controls = ultraValidator.ValidationManager.Controls;

                this.Controls.Clear();

                foreach (KeyValuePair<Control, ValidationSettings> pair in controls )
                {
                    Control controlKey = pair.Key;
                    ValidationSettings controlValue = pair.Value;
			
                    // Only controls whose settings point at this exact group instance are
                    // collected; controls without settings are skipped.
                    if (controlValue != null && controlValue.ValidationGroup == this)
                    {
                        this.controls.Add(controlKey);
                    }
                }
            }
        }


        /// <summary>
        /// Used internally to clear the version of the control list.
        /// </summary>
        internal void DirtyControlListVersion()
        {
            // Forces a rebuild on the next Controls access, unless the validator's version is also
            // 0.
            this.controlsVersion = 0;
        }

        #endregion // Non-public Methods/Properties

        #region Base Class Overrides

        /// <summary>
        /// Invoked when a property of an attached object changes.
        /// </summary>
        /// <param name="propChange"><see cref="PropChangeInfo"/> for the property change.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Property changes from attached objects are reported as a ValidationGroup change, and
            // the original change info is passed along.
            this.NotifyPropChange(ValidatorPropertyIds.ValidationGroup, propChange);
        }

        #endregion // Base Class Overrides

        #region Group Methods

        /// <summary>
        /// Called after the group is initially added to a collection
        /// </summary>
        internal void InitParentCollection(ValidationGroupsCollection parentCollection)
        {
            // Called by the collection after the insert succeeds; it is not cleared on removal.
            this.parentCollection = parentCollection;
		}

		internal void OnRemovedFromCollection()
		{
		}
        #endregion // Group Methods

        #region Methods

        /// <summary>
        /// Used to start the validation process for this <see cref="ValidationGroup"/> only.
        /// </summary>
        /// <returns></returns>
        public Validation Validate()
        {
            UltraValidator ultraValidator = this.UltraValidator;
            // A group that has never been added to a validator's collection cannot be validated.
            if (ultraValidator == null)
                throw new Exception(SR.GetString("ValidatorGroup_Exception_Validate_NoAssociatedUltraValidator"));

            return ultraValidator.Validate(this);
        }

        #endregion // Methods

        /// <summary>
        /// Returns true if any property of the group differs from its default value
        /// </summary>
        public bool ShouldSerialize()
        {
            return this.ShouldSerializeEnabled();
        }

        /// <summary>
        /// Resets the state of a group's properies to the default value
        /// </summary>
        public void Reset()
        {
            this.ResetEnabled();
            if (this.controls != null)
            {
                // Clears the cached list without touching its version, so the next Controls access
                // rebuilds it only if the validator's version differs.
                this.controls.Clear();
            }
        }

        #region Serialization Constructors and Methods

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only values that differ from their defaults are written; the deserialization
            // constructor leaves anything missing at its default.
            SerializationUtils.SerializeProperty(info, "Key", this.Key);

            if (this.ShouldSerializeEnabled())
                SerializationUtils.SerializeProperty(info, "Enabled", this.Enabled);

            if (this.ShouldSerializeTag())
                SerializationUtils.SerializeProperty(info, TagSerializationName, this.Tag);
        }

        /// <summary>
        /// Handled un-persisted members of non-dynamic object paths.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
        protected ValidationGroup(SerializationInfo info, StreamingContext context)
        {
            // Entries are matched by name; unknown names are ignored.
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "Key":
                        this.Key = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), this.Key);
                        break;

                    case "Enabled":
                        // The current field value is passed as the fallback, so this is the
                        // default true if the entry cannot be read.
                        this.enabled = (bool)SerializationUtils.DeserializeProperty(entry, typeof(bool), this.enabled);
                        break;

                    case TagSerializationName:
                        this.tagValue = SerializationUtils.DeserializeProperty(entry, typeof(object), this.tagValue);
                        break;

                    default:
                        break;
                }
            }
        }

		#endregion //Serialization Constructors and Methods

		
        #region ValidationGroupTypeConverter Class

        // Use a type converter to provide a string based UI experience.
        /// <summary>
        /// Defines a <see cref="ValidationGroup"/> type converter.
        /// </summary>
        public sealed class ValidationGroupTypeConverter : TypeConverter
        {
            /// <summary>
            /// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
            /// <param name="destinationType">A Type that represents the type you wish to convert to.</param>
            /// <returns><b>true</b> if this converter can perform the conversion; otherwise, <b>false</b>.</returns>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // InstanceDescriptor support lets designer code recreate a group through its
                // string constructor.
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                    return true;

                if (destinationType == typeof(string))
                    return true;

                return base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Converts the given value object to the specified type, using the specified context and culture information.
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
            /// <param name="culture">A CultureInfo. If null is passed, the current culture is assumed.</param>
            /// <param name="value">The Object to convert.</param>
            /// <param name="destinationType">The Type to convert the value parameter to.</param>
            /// <returns>An Object that represents the converted value.</returns>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == null)
                    throw new ArgumentNullException(SR.GetString("LE_V2_Exception_13"));

                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is ValidationGroup)
                {
                    ValidationGroup group = value as ValidationGroup;

                    // Looked up on the runtime type, so a subclass needs its own (string)
                    // constructor for this to apply. Passing false marks the description as
                    // incomplete, so further properties can still be set after construction.
                    ConstructorInfo ctor = value.GetType().GetConstructor( new Type[] { typeof(string) } );
                    if ( ctor != null )
                        return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor, new object[] { group.Key }, false);
                }

                if (destinationType == typeof(string))
                {
                    ValidationGroup group = value as ValidationGroup;
                    if (group != null)
                        return group.Key;

                    // A null or non-group value is shown as the localized "none" text.
                    return SR.GetString("ValidationGroupTypeConverter_None");
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }

            /// <summary>
            /// Returns whether this converter can convert the object to the specified type, using the specified context.
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
            /// <param name="sourceType">A Type that represents the type you wish to convert from.</param>
            /// <returns>A Boolean value indicating if conversion is possible.</returns>
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string) )
                {
                    UltraValidator ultraValidator = ValidationGroupTypeConverter.UltraValidatorFromTypeDescriptorContext(context);

                    if (ultraValidator != null)
                        return ultraValidator.ValidationGroups.Count > 0;
                }

                return base.CanConvertFrom(context, sourceType);
            }

            /// <summary>
            /// Converts the given object to the type of this converter, using the specified context and culture information.
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
            /// <param name="culture">An optional CultureInfo. If not supplied, the current culture is assumed.</param>
            /// <param name="value">The value to convert.</param>
            /// <returns>An Object that represents the converted value.</returns>
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                string editorValue = value as string;

                if (!string.IsNullOrEmpty(editorValue))
                {
                    UltraValidator ultraValidator = ValidationGroupTypeConverter.UltraValidatorFromTypeDescriptorContext(context);
                    ValidationGroupsCollection groups = ultraValidator != null ? ultraValidator.ValidationGroups : null;

                    if (groups != null && groups.Exists(editorValue))
                        return groups[editorValue];

                    // A non-empty key that matches no group is passed to the base converter.
                    return base.ConvertFrom(context, culture, value);
                }

                // A null or empty string, for example the "none" choice, converts to no group.
                return null;
            }

            internal static UltraValidator UltraValidatorFromTypeDescriptorContext(ITypeDescriptorContext context)
            {
                // A validator is found only when the edited object is a ValidationSettings; any
                // other context yields null.
                ValidationSettings settings = context == null ? null : context.Instance as ValidationSettings;
                UltraValidator ultraValidator = settings == null ? null : settings.UltraValidator;

                return ultraValidator;
            }
        }
        #endregion //ValidationGroupTypeConverter Class
    }
}
