using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.Notifications
{
    /// <summary>
    /// Defines settings for a notification badge.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class NotificationBadgeSettings : Infragistics.Shared.SubObjectBase, ICloneable, ISerializable
    {
        // Uses the holder so a mixture of UIElement.AppearanceBase and AppearanceBase properties is possible.
        private AppearanceHolder appearanceHolder = null;

        private DisplayPosition preferredDisplayPosition = DisplayPosition.Default;

        private DisplayArea preferredDisplayArea = DisplayArea.Default;

        private NotificationBadgeVisibility visibility = NotificationBadgeVisibility.Default;

        private DefaultableBoolean displayShadow = DefaultableBoolean.Default;
        private UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;

        private bool isInitializing = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public NotificationBadgeSettings()
        {
        }

        #region ISerializable

        #region DeserializationConstructor

        /// <summary>
        /// Called when object is deserialized.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected NotificationBadgeSettings(SerializationInfo info, StreamingContext context)
        {
            // Reads entries by name rather than by position, so names the stream lacks keep their
            // field initializer values and names not listed here are skipped.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;

                switch (entry.Name)
                {
                    case "BorderStyle":
                        // Goes through the property setter, so a value outside
                        // UIElementBorderStyle throws InvalidEnumArgumentException and a
                        // non-default value raises a property change notification during
                        // deserialization.
                        this.BorderStyle = (UIElementBorderStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(UIElementBorderStyle), this.BorderStyle);
                        break;
                    case "DisplayShadow":
                        this.DisplayShadow = (DefaultableBoolean)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.DisplayShadow);
                        break;
                    case "Appearance":
                        // Assigns the field directly, bypassing the Appearance setter, so a holder
                        // restored this way is hooked to SubObjectPropChangeHandler here so that
                        // changes made inside it are forwarded by OnSubObjectPropChanged.
                        appearanceHolder = (AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(AppearanceHolder), appearanceHolder);
                        if (appearanceHolder != null)
                            appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                        break;

                    case "PreferredDisplayArea":
                        this.PreferredDisplayArea = (DisplayArea)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(DisplayArea), this.PreferredDisplayArea);
                        break;

                    case "PreferredDisplayPosition":
                        this.PreferredDisplayPosition = (DisplayPosition)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(DisplayPosition), this.PreferredDisplayPosition);
                        break;
                    case "Visibility":
                        this.Visibility = (NotificationBadgeVisibility)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(NotificationBadgeVisibility), this.Visibility);
                        break;

                    // The tag is written by SerializeTag under TagSerializationName, so this case
                    // and the call in GetObjectData must keep using the same name.
                    case TagSerializationName:
                        this.DeserializeTag(entry);
                        break;
                }
            }
        }
        #endregion //DeserializationConstructor

        #region GetObjectData

        /// <summary>
        /// Called when the object is serialized
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each property is written only when it differs from Default, so a settings object
            // with nothing set produces only the tag entry. The deserialization constructor relies
            // on this and leaves absent entries at their defaults.
            if (this.ShouldSerializeBorderStyle())
            {
                Utils.SerializeProperty(info, "BorderStyle", this.BorderStyle);
            }

            // Writes the holder itself, not the appearance it wraps, so the deserialization
            // constructor must read the same entry back as an AppearanceHolder.
            if (ShouldSerializeAppearance())
            {
                Utils.SerializeProperty(info, "Appearance", this.appearanceHolder);
            }

            if (ShouldSerializePreferredDisplayArea())
            {
                Utils.SerializeProperty(info, "PreferredDisplayArea", this.PreferredDisplayArea);
            }

            if (ShouldSerializePreferredDisplayPosition())
            {
                Utils.SerializeProperty(info, "PreferredDisplayPosition", this.PreferredDisplayPosition);
            }

            if (this.ShouldSerializeDisplayShadow())
            {
                Utils.SerializeProperty(info, "DisplayShadow", this.DisplayShadow);
            }

            if (ShouldSerializeVisibility())
            {
                Utils.SerializeProperty(info, "Visibility", this.Visibility);
            }

            this.SerializeTag(info);
        }

        #endregion //GetObjectData

        #endregion //ISerializable

        #region Appearance

        /// <summary>
        /// Returns or sets the appearance object used to display the control.
        /// </summary>
        [LocalizedDescription("LD_NotificationBadgeSettings_P_Appearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase Appearance
        {
            // The getter always returns an appearance and creates the holder on first access.
            // Reading Appearance therefore allocates, which is why the other members test
            // HasAppearance first.
            get
            {
                if (this.appearanceHolder == null)
                {
                    this.appearanceHolder = new AppearanceHolder();
                    // The holder is hooked here and in the setter so that edits made inside the
                    // appearance reach OnSubObjectPropChanged. Dispose removes this handler.
                    this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.appearanceHolder.Appearance;
            }
            set
            {
                // Assigns when there is no holder, when the holder has no appearance yet, or when
                // the value differs. Assigning the same appearance again does nothing and raises
                // no notification.
                if (this.appearanceHolder == null || !this.appearanceHolder.HasAppearance || value != this.appearanceHolder.Appearance)
                {
                    if (this.appearanceHolder == null)
                    {
                        this.appearanceHolder = new AppearanceHolder();
                        this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    this.appearanceHolder.Appearance = value;

                    // While IsInitializing is true the appearance is stored without a change
                    // notification. The enum setters below do not test this flag.
                    if (!this.isInitializing)
                        this.NotifyPropChange(NotificationSettingsPropertyIds.Appearance);
                }
            }
        }

        /// <summary>
        /// Returns true if the Appearance property has been set to a non-default value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasAppearance
        {
            get
            {
                // Reports false without creating a holder, so callers can test for an appearance
                // without the allocation the getter makes.
                if (this.appearanceHolder != null)
                    return this.appearanceHolder.HasAppearance;
                
                return false;
            }
        }

        /// <summary>
        /// Returns whether the object's properties have been set to non-default values that need to be serialized.
        /// </summary>
        protected bool ShouldSerializeAppearance()
        {
            // The HasAppearance test must come first, because it guarantees appearanceHolder is
            // non-null before ShouldSerialize is called on it.
            if (this.HasAppearance)
                return this.appearanceHolder.ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Resets the Appearance to its default state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAppearance()
        {
            // Does nothing, and raises no notification, when no appearance exists, so resetting
            // never creates a holder.
            if (this.HasAppearance)
            {
                this.appearanceHolder.Reset();
                this.NotifyPropChange(NotificationSettingsPropertyIds.Appearance);
            }
        }
        #endregion //Appearance

        #region PreferredDisplayPosition

        /// <summary>
        /// This property is used to determine the location a the Notification Badge should display in (TopLeft, TopRight, BottomLeft, BottomRight, etc.)
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>PreferredDisplayPosition</b> is of type <see cref="DisplayPosition"/>. If <b>PreferredDisplayArea</b> is set to Default, then this property is ignored.
        /// <br/>
        /// For further details on the <b>DisplayPosition</b> property see <see cref="DisplayPosition"/> enumeration.</para>
        /// </remarks>
        /// <seealso cref="DisplayPosition"/>
        /// <seealso cref="PreferredDisplayArea"/>
        [LocalizedDescription("LD_NotificationBadgeSettings_P_PreferredDisplayPosition")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(DisplayPosition.Default)]
        public DisplayPosition PreferredDisplayPosition
        {
            get
            {
                return this.preferredDisplayPosition;
            }
            set
            {
                // Enum.IsDefined rejects numeric casts that name no member, for example
                // (DisplayPosition)999, so the field only ever holds declared values.
                if (!Enum.IsDefined(typeof(DisplayPosition), value))
                    throw new System.ComponentModel.InvalidEnumArgumentException();

                // Setting the current value again raises no notification. The same pattern applies
                // to every enum property below.
                if (value != this.preferredDisplayPosition)
                {
                    this.preferredDisplayPosition = value;
                    this.NotifyPropChange(NotificationSettingsPropertyIds.PreferredDisplayPosition);
                }
            }
        }

        /// <summary>
        /// Returns whether the <see cref="PreferredDisplayPosition"/> has been set to a non-default value.
        /// </summary>
        public bool ShouldSerializePreferredDisplayPosition()
        {
            // Default means the value is inherited. NotificationBadgeSettingsResolved walks up to
            // the parent owner whenever this property is Default.
            return this.PreferredDisplayPosition != DisplayPosition.Default;
        }

        /// <summary>
        /// Restores the <see cref="PreferredDisplayPosition"/> to its default state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetPreferredDisplayPosition()
        {
            this.PreferredDisplayPosition = DisplayPosition.Default;
        }

        #endregion //PreferredDisplayPosition

        #region PreferredDisplayArea

        /// <summary>
        /// This property is used to determine where the notification badge will be displayed in the host object (e.g. display at Icon Area).
        /// </summary>
        /// <value>Accepts values from the <see cref="DisplayArea"/> enumeration</value>
        /// <seealso cref="PreferredDisplayPosition"/>
        [LocalizedDescription("LD_NotificationBadgeSettings_P_PreferredDisplayArea")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(DisplayArea.Default)]
        public DisplayArea PreferredDisplayArea
        {
            get
            {
                return this.preferredDisplayArea;
            }
            set
            {
                if (!Enum.IsDefined(typeof(DisplayArea), value))
                    throw new System.ComponentModel.InvalidEnumArgumentException();

                if (value != this.preferredDisplayArea)
                {
                    this.preferredDisplayArea = value;
                    this.NotifyPropChange(NotificationSettingsPropertyIds.PreferredDisplayArea);
                }
            }
        }

        /// <summary>
        /// Returns whether the <see cref="PreferredDisplayArea"/> has been set to a non-default value.
        /// </summary>
        public bool ShouldSerializePreferredDisplayArea()
        {
            // Default means the value is inherited. It is resolved from the parent owner and
            // finally from DefaultPreferredDisplayArea.
            return this.PreferredDisplayArea != DisplayArea.Default;
        }

        /// <summary>
        /// Restores the <see cref="PreferredDisplayArea"/> to its default state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetPreferredDisplayArea()
        {
            this.PreferredDisplayArea = DisplayArea.Default;
        }

        #endregion //PreferredDisplayArea

        #region Visibility

        /// <summary>
        /// Indicates the visibility of the notification badge.
        /// </summary>
        [LocalizedDescription("LD_NotificationBadgeSettings_P_Visibility")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue( NotificationBadgeVisibility.Default )]
        public NotificationBadgeVisibility Visibility
        {
            get
            {
                return this.visibility;
            }
            set
            {
                if (!Enum.IsDefined(typeof(NotificationBadgeVisibility), value))
                    throw new System.ComponentModel.InvalidEnumArgumentException();

                if (value != this.visibility)
                {
                    this.visibility = value;
                    this.NotifyPropChange(NotificationSettingsPropertyIds.Visibility);
                }
            }
        }

        /// <summary>
        /// Returns whether the object's properties have been set to non-default values that need to be serialized.
        /// </summary>
        public bool ShouldSerializeVisibility()
        {
            // Default is never used as the final value. The resolver replaces it from a parent
            // owner or from DefaultVisibility.
            return this.Visibility != NotificationBadgeVisibility.Default;
        }

        /// <summary>
        /// Resets the notification badge visiblity to its default state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetVisibility()
        {
            this.Visibility = NotificationBadgeVisibility.Default;
        }
        #endregion //Visibility

        #region DisplayShadow
        /// <summary>
        /// Indicates whether the shadow will be displayed.
        /// </summary>
        [LocalizedDescription("LD_NotificationBadgeSettings_P_DisplayShadow")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(DefaultableBoolean.Default)]
        public DefaultableBoolean DisplayShadow
        {
            get
            {
                return this.displayShadow;
            }
            set
            {
                if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
                    throw new System.ComponentModel.InvalidEnumArgumentException();

                if (value != this.displayShadow)
                {
                    this.displayShadow = value;
                    this.NotifyPropChange(NotificationSettingsPropertyIds.DisplayShadow);
                }
            }
        }

        /// <summary>
        /// Returns whether the object's properties have been set to non-default values that need to be serialized.
        /// </summary>
        public bool ShouldSerializeDisplayShadow()
        {
            // Default is inherited. If no owner in the chain sets it, the resolver uses
            // DefaultDisplayShadow.
            return this.DisplayShadow != DefaultableBoolean.Default;
        }

        /// <summary>
        /// Resets the DisplayShadow to its default state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDisplayShadow()
        {
            this.DisplayShadow = DefaultableBoolean.Default;
        }
        #endregion //DisplayShadow

        #region BorderStyle
        /// <summary>
        /// Indicates the border style used to draw the notification badge.
        /// </summary>
        [LocalizedDescription("LD_NotificationBadgeSettings_P_BorderStyle")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(UIElementBorderStyle.Default)]
        public UIElementBorderStyle BorderStyle
        {
            get
            {
                return this.borderStyle;
            }
            set
            {
                if (!Enum.IsDefined(typeof(UIElementBorderStyle), value))
                    throw new System.ComponentModel.InvalidEnumArgumentException();

                if (value != this.borderStyle)
                {
                    this.borderStyle = value;
                    this.NotifyPropChange(NotificationSettingsPropertyIds.BorderStyle);
                }
            }
        }

        /// <summary>
        /// Returns whether the object's properties have been set to non-default values that need to be serialized.
        /// </summary>
        public bool ShouldSerializeBorderStyle()
        {
            // Default is inherited. For border style the resolved value may also come from the
            // application style role.
            return this.BorderStyle != UIElementBorderStyle.Default;
        }

        /// <summary>
        /// Resets the border style to its default state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetBorderStyle()
        {
            this.BorderStyle = UIElementBorderStyle.Default;
        }
        #endregion //BorderStyle

        #region IsInitializing
        /// <summary>
        /// Used internally to indicate whether property notifications should be tracked
        /// (called before InitializeComponent is invoked by the designer after control creation and 
        /// after it has completed to indicate that it has completed)
        /// </summary>
        protected bool IsInitializing
        {
            // Only the Appearance setter reads this flag. Enum property changes notify even while
            // it is set.
            get { return this.isInitializing; }
            set { this.isInitializing = value; }
        }
        #endregion //IsInitializing

        #region ICloneable
        /// <summary>
        /// Creates a copy of the this object.
        /// </summary>
        /// <returns>A new object with the same property values as this object.</returns>
        public virtual object Clone()
        {
            // Creates the base type. A subclass must override Clone and call CloneBaseSettings on
            // its own instance, or copies lose their derived type.
            NotificationBadgeSettings settings = new NotificationBadgeSettings();

            this.CloneBaseSettings(settings);

            return settings;
        }
        #endregion //Clone

        #region ShouldSerialize
        /// <summary>
        /// Returns whether the object's properties have been set to non-default values that need to be serialized.
        /// </summary>
        /// <returns>True if any properties need to be serialized.</returns>
        public virtual bool ShouldSerialize()
        {
            // True when any single property differs from Default. This must stay in step with what
            // GetObjectData writes, including the tag.
            return
                this.ShouldSerializeBorderStyle() ||
                this.ShouldSerializeAppearance() ||
                this.ShouldSerializePreferredDisplayArea() ||
                this.ShouldSerializePreferredDisplayPosition() ||
                this.ShouldSerializeDisplayShadow() ||
                this.ShouldSerializeVisibility() ||
                this.ShouldSerializeTag();
        }
        #endregion //ShouldSerialize	
    
        #region Reset

        /// <summary>
        /// Resets all properties to their default state.
        /// </summary>
        public virtual void Reset()
        {
            // Resets the appearance object in place and keeps the holder. Unlike ResetAppearance,
            // this path raises no Appearance notification.
            if (this.HasAppearance)
                this.Appearance.Reset();

            this.ResetBorderStyle();

            this.ResetPreferredDisplayArea();
            this.ResetPreferredDisplayPosition();
            this.ResetDisplayShadow();
            this.ResetVisibility();
            this.ResetTag();
        }
        #endregion //Reset

        #region CloneBaseSettings
        /// <summary>
        /// Clones the values of this object to the specified instance
        /// </summary>
        /// <param name="settings">The object that is being cloned.</param>
        protected void CloneBaseSettings(NotificationBadgeSettings settings)
        {
            // Deep-copies the appearance so that the copy and the source never share an
            // AppearanceBase instance. When this object has no appearance, the target's appearance
            // is left as it was.
            if (this.HasAppearance)
                settings.Appearance = (AppearanceBase)this.Appearance.Clone();

            // Fields are assigned directly, so copying raises no change notifications and skips
            // enum validation. The source values were already validated by their setters. The tag
            // is not copied.
            settings.borderStyle = this.borderStyle;

            settings.preferredDisplayArea = this.preferredDisplayArea;
            settings.preferredDisplayPosition = this.preferredDisplayPosition;
            settings.displayShadow = this.displayShadow;
            settings.visibility = this.visibility;
        }

        #endregion //CloneBaseSettings

        #region Infrastructure

        #region Dispose

        /// <summary>
        /// Releases the appearance holder and unhooks from its notifications.
        /// </summary>
        public override void Dispose()
        {
            // The unhook happens only when HasAppearance is true. A holder that exists but has no
            // appearance keeps its handler and stays referenced after Dispose.
            if (this.HasAppearance)
            {
                this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                // Clearing the holder's Collection detaches it from any appearances collection, so
                // it stops tracking a shared appearance.
                this.appearanceHolder.Collection = null;
                this.appearanceHolder = null;
            }
            
            base.Dispose();
        }
        #endregion //Dispose

        #region ToString
        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        /// <returns>An empty string.</returns>
        public override string ToString()
        {
            // Returns an empty string so that property grids show nothing beside the expandable
            // node created by ExpandableObjectConverter.
            return string.Empty;
        }
        #endregion //ToString

        #region OnSubObjectPropChanged

        /// <summary>
        /// Called when a property on a sub object has been modified
        /// </summary>
        /// <param name="propChange">Encapsulates information about the modified property</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // A change inside the held appearance is re-raised as an Appearance change that wraps
            // the original PropChangeInfo. Other sources go to the base handling.
            if (this.appearanceHolder != null && propChange.Source == this.appearanceHolder.Appearance)
            {
                this.NotifyPropChange(new PropChangeInfo(this, NotificationSettingsPropertyIds.Appearance, propChange));
                return;
            }

            base.OnSubObjectPropChanged(propChange);
        }
        #endregion //OnSubObjectPropChanged	
    
        #endregion //Infrastructure
    }
}
