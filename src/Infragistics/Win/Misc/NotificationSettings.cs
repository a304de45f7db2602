/*
 * Holds how a validation failure is announced to the user: an action, a caption, a text, an image
 * and a sound. Notify reads these through the public getters, plays the sound, and then shows a
 * message box, an error image or a balloon tip according to the action. A shared read-only
 * instance, Empty, returns default values from every getter and rejects every setter. The
 * ShouldSerialize methods decide which values are written, both by the binary serialization code
 * and by designer code serialization. Designer code serialization writes the sound through
 * SoundAsString, because Sound itself is hidden from the designer.
 */
namespace Infragistics.Win.Misc
{
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Media;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using Infragistics.Win.Misc.Design;
    using Infragistics.Win.Misc.UltraWinValidator;
    using Infragistics.Win.UltraMessageBox;
    using Infragistics.Win.UltraWinToolTip;

    [Serializable, TypeConverter(typeof(NotificationSettingsTypeConverter))]
    public class NotificationSettings : SubObjectBase, ISerializable
    {
        // Fields...
        private string caption = string.Empty;
        /// <summary>
        /// A system sound is kept here as a SoundEditor.SystemSoundConstants value, not as a
        /// SystemSound, so that it can be saved and loaded by name. The Sound getter turns it back
        /// into a SystemSound.
        /// </summary>
        private NotificationAction action;
        private string text = string.Empty;
        private Image image;
        private object sound;

        // This is a readonly copy of the default properties.
        static private NotificationSettings emptyValue;
        /// <summary>
        /// Set only through the private constructor, which Empty uses. When it is true, every
        /// public getter returns a default value and every setter throws NotSupportedException.
        /// </summary>
        private bool isReadOnly;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public NotificationSettings()
        {
        }

        // Private constructor - we don't want developers to be able to create one of these...
        private NotificationSettings(bool isReadOnly) : this()
        {
            // Only Empty calls this with true. Every other constructor leaves the flag false.
            this.isReadOnly = isReadOnly;
        }

        // This constructor is inteded to be used internally only.
        internal NotificationSettings(NotificationAction action, string caption, string text, Image image, object sound)
        {
            // Initialize writes the fields directly, so no change notification is raised during
            // construction.
            this.Initialize(action, caption, text, image, sound);
        }

        /// <summary>
        /// Assigns all five fields directly. It skips the read-only check, the change notification,
        /// the SystemSound-to-constant conversion and the sound validation that the Sound setter
        /// performs. A SystemSound passed here is therefore stored as the object itself.
        /// </summary>
        internal void Initialize(NotificationAction action, string caption, string text, Image image, object sound)
        {
            this.action = action;
            this.caption = caption;
            this.text = text;
            this.image = image;
            this.sound = sound;
        }

        [LocalizedCategoryAttribute("LC_ValidatorNotification"), LocalizedDescriptionAttribute("NotificationSettings_P_Action")]
        public NotificationAction Action
        {
            get
            {
                // On the read-only Empty instance this returns None, whatever the field holds.
                if (this.isReadOnly)
                    return NotificationAction.None;

                return this.action;
            }
            set
            {
                if (this.isReadOnly)
                    throw new NotSupportedException(SR.GetString("NotificationSettings_Exception_ReadOnly"));

                // A notification is raised only on a real change, so assigning the current value
                // again is silent.
                if (value != this.action)
                {
                    this.action = value;
                    this.NotifyPropChange(ValidatorPropertyIds.Action);
                }
            }
        }
        protected bool ShouldSerializeAction()
        {
            return this.Action != NotificationAction.Default;
        }
        public void ResetAction()
        {
            this.Action = NotificationAction.Default;
        }

        [LocalizedCategoryAttribute("LC_ValidatorNotification"), LocalizedDescriptionAttribute("NotificationSettings_P_Caption")]
        public string Caption
        {
            get
            {
                if (this.isReadOnly)
                    return string.Empty;

                // A null caption set through the setter is reported as an empty string, so callers
                // never receive null.
                if (this.caption != null)
                {
                    return this.caption;
                }

                return string.Empty;
            }
            set
            {
                if (this.isReadOnly)
                    throw new NotSupportedException(SR.GetString("NotificationSettings_Exception_ReadOnly"));

                if (value != this.caption)
                {
                    this.caption = value;
                    this.NotifyPropChange(ValidatorPropertyIds.Caption);
                }
            }
        }
        protected bool ShouldSerializeCaption()
        {
            return !string.IsNullOrEmpty(this.caption);
        }
        public void ResetCaption()
        {
            this.Caption = string.Empty;
        }

        [LocalizedCategoryAttribute("LC_ValidatorNotification"), LocalizedDescriptionAttribute("NotificationSettings_P_Caption")]
        public Image Image
        {
            get
            {
                if (this.isReadOnly)
                    return null;

                return this.image;
            }
            set
            {
                if (this.isReadOnly)
                    throw new NotSupportedException(SR.GetString("NotificationSettings_Exception_ReadOnly"));

                // This compares references, so a different Image object with the same pixels still
                // counts as a change and raises a notification.
                if (value != this.image)
                {
                    this.image = value;
                    this.NotifyPropChange(ValidatorPropertyIds.Image);
                }
            }
        }
        protected bool ShouldSerializeImage()
        {
            return this.image != null;
        }
        public void ResetImage()
        {
            this.Image = null;
        }

        [LocalizedCategoryAttribute("LC_ValidatorNotification"), LocalizedDescriptionAttribute("NotificationSettings_P_Sound")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Editor(typeof(SoundPropertyUITypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(SoundPropertyTypeConverter))]
        public object Sound
        {
            get
            {
                if (this.isReadOnly)
                    return null;

                // Turns the stored constant back into a SystemSound, so callers get a playable
                // object even though the constant is what gets stored.
                if (this.sound is SoundEditor.SystemSoundConstants)
                {
                    return SoundEditor.ToSystemSound((SoundEditor.SystemSoundConstants)this.sound);
                }

                return this.sound;
            }
            set
            {
                if (this.isReadOnly)
                    throw new NotSupportedException(SR.GetString("NotificationSettings_Exception_ReadOnly"));

                // A system sound is stored as its constant, which saves and loads by name.
                if (value is SystemSound)
                    value = SoundEditor.ToSystemSoundConstant((SystemSound)value);

                // Because of the conversion above, assigning the same system sound twice compares
                // two equal boxed constants. The != operator on object compares references,
                // though, so the two boxes still differ and a notification is raised each time.
                if (value != this.sound)
                {
                    // An empty string is stored as null, so ShouldSerializeSound returns false for
                    // it and Notify treats it as having no sound.
                    if (value != null && value is string && ((string)value).Length == 0)
                        value = null;

                    // Whether a value is accepted is decided by ValidatorUtilities.IsValidSound. A
                    // rejected value throws before the field changes, so the old sound is kept.
                    if (!ValidatorUtilities.IsValidSound(value))
                        throw new Exception(SR.GetString("NotificationSettings_Exception_SoundNotValid"));

                    this.sound = value;
                    this.NotifyPropChange(ValidatorPropertyIds.Sound);
                }
            }
        }
        protected bool ShouldSerializeSound()
        {
            return this.sound != null;
        }
        public void ResetSound()
        {
            this.Sound = null;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public string SoundAsString
        {
            get
            {
                // A constant is written by its enum name, which the setter can parse back into the
                // same constant.
                return (this.sound == null) ? string.Empty : this.sound.ToString();
            }
            set
            {
                // This setter writes the field directly, so it raises no change notification and
                // runs neither the read-only check nor IsValidSound.
                if (string.IsNullOrEmpty(value))
                {
                    this.sound = null;
                    return;
                }

                // Check if it is a constant...
                bool isSetAsConstant = false;
                try
                {
                    // A name that parses as a SystemSoundConstants value is stored as the matching
                    // constant. Any other text falls through to line 239 and is kept as given,
                    // for example a file name.
                    object soundObj = Enum.Parse(typeof(SoundEditor.SystemSoundConstants), value);

                    if (soundObj is SoundEditor.SystemSoundConstants)
                    {
                        isSetAsConstant = true;
                        this.sound = soundObj;
                    }
                }
                catch{};

                // Otherwise, save the string name...
                if (!isSetAsConstant)
                {
                    this.sound = value;
                }
            }
        }
        protected bool ShouldSerializeSoundAsString()
        {
            if (this.sound == null)
                return false;

            if (this.sound is string)
                return ((string)this.sound).Length > 0;

            // Any non-string sound reaches this line only when it is non-null, so this line always
            // returns true.
            return this.sound != null;
        }

        [LocalizedCategoryAttribute("LC_ValidatorNotification"), LocalizedDescriptionAttribute("NotificationSettings_P_Text")]
        public string Text
        {
            get
            {
                if (this.isReadOnly)
                    return string.Empty;

                if (this.text != null)
                {
                    return this.text;
                }

                return string.Empty;
            }
            set
            {
                if (this.isReadOnly)
                    throw new NotSupportedException(SR.GetString("NotificationSettings_Exception_ReadOnly"));

                if (value != this.text)
                {
                    this.text = value;
                    this.NotifyPropChange(ValidatorPropertyIds.Text);
                }
            }
        }
        protected bool ShouldSerializeText()
        {
            return !string.IsNullOrEmpty(this.text);
        }
        public void ResetText()
        {
            this.Text = string.Empty;
        }

        // This static value is for internal use and saves us from having to create
        // a new one to compare against...
        static internal NotificationSettings Empty
        {
            // The instance is created on first access and then reused for every later access.
            get
            {
                if (emptyValue == null)
                {
                    emptyValue = new NotificationSettings(true);
                }
                return emptyValue;
            }
        }

        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Forwards a change in a nested object, tagged with the NotificationSettings id and
            // carrying the original change, so that listeners on this object's owner also see it.
            this.NotifyPropChange(ValidatorPropertyIds.NotificationSettings, propChange);
        }


        public bool ShouldSerialize()
        {
            // Returns true as soon as any single property differs from its default. A designer
            // uses this to skip the whole object when nothing has been set.
            return  ShouldSerializeAction() || 
                    ShouldSerializeCaption() ||
                    ShouldSerializeImage() ||
                    ShouldSerializeSound() ||
                    ShouldSerializeText() ||
                    ShouldSerializeTag();
        }
        public void Reset()
        {
            // Each Reset method goes through a public setter, so on the read-only Empty instance
            // the first call throws.
            this.ResetAction();
            this.ResetCaption();
            this.ResetImage();
            this.ResetSound();
            this.ResetText();
            this.ResetTag();
        }
        public override string ToString()
        {
            return string.Format(SR.GetString("NotificationSettings_ToString_Action", this.action));
        }

        internal static void Notify(UltraValidator ultraValidator, object entity, object value, ValidationSettings validationSettings, NotificationSettings notificationSettings)
        {
            // notificationSettings is not checked for null here, so callers must always pass an
            // instance.
            if (entity == null || validationSettings == null)
                return;

            // These values come through the getters, so the Empty instance yields None and no
            // sound, and nothing happens.
            NotificationAction action = notificationSettings.Action;
            string caption = notificationSettings.Caption;
            string text = notificationSettings.Text;
            Image image = notificationSettings.Image;
            object sound = notificationSettings.Sound;

            // For every action except None, a configured sound is played. SoundOnly with no sound
            // falls back to the system beep, so it still produces an audible cue.
            if (action != NotificationAction.None)
            {
                // Play the sound...
                if (sound != null)
                {
                    ValidatorUtilities.PlaySound(sound);
                }
                else if (action == NotificationAction.SoundOnly)
                {
                    System.Media.SystemSounds.Beep.Play();
                }
            }

            switch (action)
            {
                case NotificationAction.None:
                    break;
                // The sound was already handled above, so there is nothing left to show.
                case NotificationAction.SoundOnly:
                    break;
                case NotificationAction.MessageBox:
                    MessageBoxIcon icon = ultraValidator.MessageBoxIcon;
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    // The message box is owned by the form that contains the control, when the
                    // entity is a control.
                    Form form = ValidatorUtilities.GetForm(entity as Control);

                    UltraMessageBoxManager.Show(form, text, caption, buttons, icon);
                    break;
                case NotificationAction.ErrorProvider:
                    // The error image is shown only when the entity is a Control. For an
                    // embeddable editor this action does nothing beyond the sound.
                    Control control1 = entity as Control;
                    if (control1 != null)
                    {
                        validationSettings.ShowErrorImage(caption, text, image);
                    }
                    break;
                case NotificationAction.BalloonTooltip:
                    Rectangle bounds = Rectangle.Empty;
                    // For a control, the tip is anchored to its whole area starting at (0,0). For
                    // an embeddable editor, the element being edited supplies both the owning
                    // control and the element's rectangle within it.
                    Control ownerControl = entity as Control ?? null;

                    if (ownerControl == null)
                    {
                        EmbeddableEditorBase editor = entity as EmbeddableEditorBase;
                        EmbeddableUIElementBase element = (editor != null) ? editor.ElementBeingEdited : null;
                        if (element != null)
                        {
                            ownerControl = element.Owner.GetControl(element.OwnerContext);
                            bounds = element.Rect;
                        }
                    }
                    else
                    {
                        bounds = new Rectangle(Point.Empty, ownerControl.Size);
                    }

                    // If neither path finds a control, no balloon is shown.
                    if (ownerControl != null)
                    {
                        UltraToolTipInfo toolTipInfo = ultraValidator.GetToolTipInfo(caption, text, image);
                        // The tip points at the top-right corner. For a control sized 120 by 20,
                        // that is (120, 0), and PointToScreen then converts it to screen
                        // coordinates for ShowBalloonTip.
                        Point topRightPoint = new Point(bounds.Right, bounds.Top);
                        Point screenPoint = ownerControl.PointToScreen(topRightPoint);
                        ultraValidator.ShowBalloonTip(toolTipInfo, ownerControl, screenPoint);
                    }
                    break;
                default:
                    break;
            }
        }

        #region Serialization / Deserialization Code

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only non-default values are written. Missing entries leave the field defaults in
            // place on load, such as the empty caption and text.
            if (this.ShouldSerializeAction())
            {
                Utils.SerializeProperty(info, "Action", this.Action);
            }

            if (this.ShouldSerializeCaption())
            {
                Utils.SerializeProperty(info, "Caption", this.Caption);
            }

            if (this.ShouldSerializeImage())
            {
                Utils.SerializeProperty(info, "Image", this.Image);
            }

            if (this.ShouldSerializeSound())
            {
                // This writes the raw field, not the Sound getter, so a system sound is stored as
                // its constant rather than as a SystemSound object.
                Utils.SerializeProperty(info, "Sound", this.sound);
            }

            if (this.ShouldSerializeText())
            {
                Utils.SerializeProperty(info, "Text", this.Text);
            }

            if (this.ShouldSerializeTag())
            {
                Utils.SerializeProperty(info, NotificationSettings.TagSerializationName, this.Tag);
            }
        }
        /// <summary>
        /// This constructor does not chain to another one, but C# field initializers still run, so
        /// caption and text start as empty strings before the entries are read.
        /// </summary>
        protected NotificationSettings(SerializationInfo info, StreamingContext context)
        {
            System.Runtime.Serialization.SerializationInfoEnumerator serializedValues = info.GetEnumerator();

            while (serializedValues.MoveNext())
            {
                System.Runtime.Serialization.SerializationEntry val = serializedValues.Current;
                // Entries are matched by name, so their order does not matter. Any unknown name
                // other than the tag name is ignored.
                switch (val.Name)
                {
                    case "Action":
                        this.action = (NotificationAction)Utils.DeserializeProperty(val, typeof(NotificationAction), this.action);
                        break;
                    case "Caption":
                        this.caption = (string)Utils.DeserializeProperty(val, typeof(string), this.caption);
                        break;
                    case "Image":
                        this.image = (Image)Utils.DeserializeProperty(val, typeof(Image), this.image);
                        break;
                    case "Sound":
                        // Like SoundAsString, this loads the sound without the checks in the Sound
                        // setter.
                        this.sound = Utils.DeserializeProperty(val, typeof(object), this.sound);
                        break;
                    case "Text":
                        this.text = (string)Utils.DeserializeProperty(val, typeof(string), this.text);
                        break;
                    default:
                        if (val.Name == NotificationSettings.TagSerializationName)
                        {
                            this.tagValue = Utils.DeserializeProperty(val, typeof(object), this.tagValue);
                        }
                        break;
                }
            }
        }

        #endregion //Serialization / Deserialization Code
        #region NotificationSettingsTypeConverter Class

        public sealed class NotificationSettingsTypeConverter : ExpandableObjectConverter
        {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                    return true;

                return base.CanConvertTo(context, destinationType);
            }
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == null)
                {
                    throw new ArgumentNullException(SR.GetString("LE_V2_Exception_13"));
                }

                if (destinationType == typeof(InstanceDescriptor))
                {
                    NotificationSettings notificationSettings = value as NotificationSettings;
                    if (notificationSettings != null)
                    {
                        // GetType is used here, so a derived class is described by its own
                        // parameterless constructor. If that type has none, the call falls through
                        // to the base conversion.
                        ConstructorInfo constructorInfo = notificationSettings.GetType().GetConstructor(new Type[0]);

                        // The false marks the description as incomplete. The code generator then
                        // emits the constructor call and serializes each property separately.
                        if (constructorInfo != null)
                            return new InstanceDescriptor(constructorInfo, new object[0], false);
                    }
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        #endregion // NotificationSettingsTypeConverter Class
        #region SoundPropertyTypeConverter Class

        public sealed class SoundPropertyTypeConverter : TypeConverter
        {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(System.String))
                    return true;

                return base.CanConvertTo(context, destinationType);
            }
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == null)
                {
                    throw new ArgumentNullException(SR.GetString("LE_V2_Exception_13"));
                }

                if (destinationType == typeof(string))
                {
                    // A SystemSound becomes its constant's name, for example the same text that
                    // SoundAsString stores.
                    if (value is System.Media.SystemSound)
                    {
                        SoundEditor.SystemSoundConstants constant = SoundEditor.ToSystemSoundConstant(value as System.Media.SystemSound);
                        return constant.ToString();
                    }

                    // No sound, whether null or an empty string, is displayed as the localized
                    // none text rather than as a blank.
                    if (value == null || (value is string && string.IsNullOrEmpty((string)value)))
                    {
                        return SR.GetString("SoundEditor_None");
                    }
                }

                // Any other value, such as a sound file name held as a string, falls through to
                // the base conversion.
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        #endregion // SoundPropertyTypeConverter Class
    }
}
