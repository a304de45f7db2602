/*
 * Holds the settings for the navigation bar's previous-locations drop down: whether its button
 * shows, the button tooltip text, two item limits, and the appearances of the drop down button and
 * list. The button's normal, hot-track and pressed appearances live in index slots kept by
 * ButtonAppearancesBase. This class adds one more slot for the list, at index
 * base.AppearancePropertyCount, and raises AppearancePropertyCount to match. Each setter writes
 * its field only when the value changes, then calls NotifyPropChange with that property's id.
 * Binary serialization writes only values that differ from their defaults, and the protected
 * constructor reads them back by the same entry names.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Settings for the previous locations drop down of the navigation bar.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [LocalizedDescription("UltraNavigationBarPreviousLocationsSettings_ClassDescription")]
    public class UltraNavigationBarPreviousLocationsSettings : ButtonAppearancesBase, ISerializable
    {
        #region Variable Declarations

        private const int DROPDOWNLISTAPPEARANCE_INDEX = 0;
        /// <summary>
        /// The number of appearance slots this class adds beyond the base class's slots;
        /// AppearancePropertyCount adds it to the base count.
        /// </summary>
        private const int MY_APPEARANCE_PROPERTY_COUNT = 1;
        internal const int defaultMaximumDropDownItems = 14;
        internal const int defaultMaximumItems = 25;
        internal const bool defaultDropDownButtonVisible = true;

        /// <summary>
        /// Read from the localized resources once per type, and used as the field's initial value,
        /// as the reset target and as the comparison in ShouldSerializeDropDownButtonToolTipText.
        /// </summary>
        internal static readonly string defaultDropDownButtonToolTipText = SR.GetString("UltraNavigationBar_PreviousLocationsDropDownButtonToolTipText");

        private DefaultableBoolean dropDownButtonVisible;
        private int maximumDropDownItems = defaultMaximumDropDownItems;
        private int maximumItems = defaultMaximumItems;
        private string dropDownButtonToolTipText = defaultDropDownButtonToolTipText;

        #endregion

        #region Constructors

        internal UltraNavigationBarPreviousLocationsSettings(Infragistics.Win.Misc.UltraWinNavigationBar.ISubObjectOwner owner) : base(owner)
        {
        }

        /// <summary>
        /// Restores the settings from serialized data.
        /// </summary>
        protected UltraNavigationBarPreviousLocationsSettings(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // The virtual AppearancePropertyCount resolves to this class's override, so it
            // includes the list slot. The base count alone is the list's index. For example, if
            // the base reported 3, the list index would be 3 and the full count 4.
            int appearanceCount = AppearancePropertyCount;
            int dropDownListIndex = base.AppearancePropertyCount;

            // Reads entries by name. Any name not matched below is skipped, and a field with no
            // entry keeps its initializer value, since field initializers run before the base
            // constructor.
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "DropDownListAppearance":
                        // Passed the full count so that the holder array has room for the list
                        // slot at the last index before it is assigned.
                        CreateAppearanceHolderArray(appearanceCount);
                        appearanceHolder[dropDownListIndex] = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
                        break;
                    case "DropDownButtonToolTipText":
                        // Each read passes the field's current value as the fallback argument,
                        // which at this point is still its initializer value.
                        dropDownButtonToolTipText = (string)Utils.DeserializeProperty(entry, typeof(string), dropDownButtonToolTipText);
                        break;
                    case "DropDownButtonVisible":
                        dropDownButtonVisible = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), dropDownButtonVisible);
                        break;
                    case "MaximumDropDownItems":
                        maximumDropDownItems = (int)Utils.DeserializeProperty(entry, typeof(int), maximumDropDownItems);
                        break;
                    case "MaximumItems":
                        maximumItems = (int)Utils.DeserializeProperty(entry, typeof(int), maximumItems);
                        break;
                }
            }
        }

        #endregion

        #region Property Ids

        /// <summary>
        /// Maps the base class's three button appearances to the drop down button's property ids,
        /// so their changes are reported under those ids.
        /// </summary>
        internal override NavigationBarPropertyIds AppearancePropId
        {
            get { return NavigationBarPropertyIds.DropDownButtonAppearance; }
        }

        internal override NavigationBarPropertyIds HotTrackAppearancePropId
        {
            get { return NavigationBarPropertyIds.DropDownButtonHotTrackAppearance; }
        }

        internal override NavigationBarPropertyIds PressedAppearancePropId
        {
            get { return NavigationBarPropertyIds.DropDownButtonPressedAppearance; }
        }

        #endregion

        #region DropDownButtonVisible

        /// <summary>
        /// Whether the drop down button is shown.
        /// </summary>
        [LocalizedDescription("UltraNavigationBarPreviousLocationsSettings_P_DropDownButtonVisible")]
        [LocalizedCategory("LC_PreviousLocations")]
        public DefaultableBoolean DropDownButtonVisible
        {
            get { return dropDownButtonVisible; }
            set
            {
                if (value != dropDownButtonVisible)
                {
                    dropDownButtonVisible = value;
                    NotifyPropChange(NavigationBarPropertyIds.DropDownButtonVisible);
                }
            }
        }

        /// <summary>
        /// The component model finds ShouldSerializeX and ResetX methods by name for property X.
        /// Only an explicit True or False is persisted.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeDropDownButtonVisible()
        {
            return dropDownButtonVisible != DefaultableBoolean.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDropDownButtonVisible()
        {
            this.DropDownButtonVisible = DefaultableBoolean.Default;
        }

        /// <summary>
        /// The resolved visibility of the drop down button.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DropDownButtonVisibleResolved
        {
            // Default and True both count as visible, so the button is hidden only when the
            // property is set to False.
            get { return this.DropDownButtonVisible != DefaultableBoolean.False; }
        }

        #endregion

        #region MaximumDropDownItems

        /// <summary>
        /// The maximum number of items shown in the drop down.
        /// </summary>
        [LocalizedDescription("UltraNavigationBarPreviousLocationsSettings_P_MaximumDropDownItems")]
        [LocalizedCategory("LC_PreviousLocations")]
        public int MaximumDropDownItems
        {
            get { return maximumDropDownItems; }
            set
            {
                // Assigning the same value raises no notification.
                if (value != maximumDropDownItems)
                {
                    maximumDropDownItems = value;
                    NotifyPropChange(NavigationBarPropertyIds.MaximumDropDownItems);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeMaximumDropDownItems()
        {
            // Because the initializer and the reset both use defaultMaximumDropDownItems, a value
            // of 14 is never persisted.
            return maximumDropDownItems != defaultMaximumDropDownItems;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMaximumDropDownItems()
        {
            MaximumDropDownItems = defaultMaximumDropDownItems;
        }

        internal bool MaximumDropDownItemsLimited
        {
            // A value of 0 means no limit. For example, MaximumDropDownItems = 0 gives false, and
            // 14 gives true.
            get { return MaximumDropDownItems != 0; }
        }

        #endregion

        #region MaximumItems

        /// <summary>
        /// The maximum number of previous locations kept.
        /// </summary>
        [LocalizedDescription("UltraNavigationBarPreviousLocationsSettings_P_MaximumItems")]
        [LocalizedCategory("LC_PreviousLocations")]
        public int MaximumItems
        {
            get { return maximumItems; }
            set
            {
                if (value != maximumItems)
                {
                    // The field is stored first so that VerifyCollectionSize sees the new limit.
                    maximumItems = value;

                    // Control may be null, for example when the settings are not attached to a
                    // navigation bar. In that case only the field and the notification change.
                    UltraNavigationBar navigationBar = Control;
                    NavigationBarPreviousLocationsCollection previousLocations = navigationBar != null ? navigationBar.PreviousLocations : null;

                    // The collection is checked against the new limit only when it exists and
                    // already holds entries.
                    if (previousLocations != null && previousLocations.Count > 0)
                    {
                        previousLocations.VerifyCollectionSize();
                    }

                    // Listeners are notified only after the collection has been brought in line
                    // with the new limit.
                    NotifyPropChange(NavigationBarPropertyIds.MaximumItems);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeMaximumItems()
        {
            return maximumItems != defaultMaximumItems;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMaximumItems()
        {
            MaximumItems = defaultMaximumItems;
        }

        internal bool MaximumItemsLimited
        {
            // Same convention as MaximumDropDownItemsLimited: 0 means the number of kept locations
            // is not limited.
            get { return MaximumItems != 0; }
        }

        #endregion

        #region DropDownButtonAppearance

        /// <summary>
        /// The appearance of the drop down button.
        /// </summary>
        [LocalizedDescription("UltraNavigationBarPreviousLocationsSettings_P_DropDownButtonAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase DropDownButtonAppearance
        {
            // The index constants come from the base class. Each call forwards to the base helpers
            // for that slot, and the setter notifies only when SetAppearance reports a change.
            get { return GetAppearance(ButtonAppearancesBase.BUTTON_APPEARANCE_INDEX); }
            set
            {
                // Each button appearance reports its own id, as does the list appearance.
                // Listeners that tell them apart must use the id.
                if (SetAppearance(ButtonAppearancesBase.BUTTON_APPEARANCE_INDEX, value))
                {
                    NotifyPropChange(NavigationBarPropertyIds.DropDownButtonAppearance);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasDropDownButtonAppearance
        {
            get { return GetHasAppearance(ButtonAppearancesBase.BUTTON_APPEARANCE_INDEX); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeDropDownButtonAppearance()
        {
            return GetShouldSerializeAppearance(ButtonAppearancesBase.BUTTON_APPEARANCE_INDEX);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDropDownButtonAppearance()
        {
            ResetAppearance(ButtonAppearancesBase.BUTTON_APPEARANCE_INDEX);
        }

        #endregion

        #region DropDownButtonHotTrackAppearance

        /// <summary>
        /// The appearance of the drop down button while the mouse is over it.
        /// </summary>
        [LocalizedDescription("UltraNavigationBarPreviousLocationsSettings_P_DropDownButtonHotTrackAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase DropDownButtonHotTrackAppearance
        {
            get { return GetAppearance(ButtonAppearancesBase.BUTTON_HOTTRACK_APPEARANCE_INDEX); }
            set
            {
                if (SetAppearance(ButtonAppearancesBase.BUTTON_HOTTRACK_APPEARANCE_INDEX, value))
                {
                    NotifyPropChange(NavigationBarPropertyIds.DropDownButtonHotTrackAppearance);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasDropDownButtonHotTrackAppearance
        {
            get { return GetHasAppearance(ButtonAppearancesBase.BUTTON_HOTTRACK_APPEARANCE_INDEX); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeDropDownButtonHotTrackAppearance()
        {
            return GetShouldSerializeAppearance(ButtonAppearancesBase.BUTTON_HOTTRACK_APPEARANCE_INDEX);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDropDownButtonHotTrackAppearance()
        {
            ResetAppearance(ButtonAppearancesBase.BUTTON_HOTTRACK_APPEARANCE_INDEX);
        }

        #endregion

        #region DropDownButtonPressedAppearance

        /// <summary>
        /// The appearance of the drop down button while it is pressed.
        /// </summary>
        [LocalizedDescription("UltraNavigationBarPreviousLocationsSettings_P_DropDownButtonPressedAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase DropDownButtonPressedAppearance
        {
            get { return GetAppearance(ButtonAppearancesBase.BUTTON_PRESSED_APPEARANCE_INDEX); }
            set
            {
                if (SetAppearance(ButtonAppearancesBase.BUTTON_PRESSED_APPEARANCE_INDEX, value))
                {
                    NotifyPropChange(NavigationBarPropertyIds.DropDownButtonPressedAppearance);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasDropDownButtonPressedAppearance
        {
            get { return GetHasAppearance(ButtonAppearancesBase.BUTTON_PRESSED_APPEARANCE_INDEX); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeDropDownButtonPressedAppearance()
        {
            return GetShouldSerializeAppearance(ButtonAppearancesBase.BUTTON_PRESSED_APPEARANCE_INDEX);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDropDownButtonPressedAppearance()
        {
            ResetAppearance(ButtonAppearancesBase.BUTTON_PRESSED_APPEARANCE_INDEX);
        }

        #endregion

        #region DropDownListAppearance

        /// <summary>
        /// The appearance of the drop down list.
        /// </summary>
        [LocalizedDescription("UltraNavigationBarPreviousLocationsSettings_P_DropDownListAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase DropDownListAppearance
        {
            // Calling base.AppearancePropertyCount avoids the override, so the index is the first
            // slot after the base class's slots, which is the one slot this class adds.
            get { return GetAppearance(base.AppearancePropertyCount); }
            set
            {
                // Raises DropDownListAppearance only when SetAppearance reports a change. Changes
                // made inside the appearance object itself are forwarded by
                // OnSubObjectPropChanged.
                if (SetAppearance(base.AppearancePropertyCount, value))
                {
                    NotifyPropChange(NavigationBarPropertyIds.DropDownListAppearance);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasDropDownListAppearance
        {
            get { return GetHasAppearance(base.AppearancePropertyCount); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeDropDownListAppearance()
        {
            return GetShouldSerializeAppearance(base.AppearancePropertyCount);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDropDownListAppearance()
        {
            ResetAppearance(base.AppearancePropertyCount);
        }

        protected internal override int AppearancePropertyCount
        {
            // Makes the base class size its appearance storage to include the list slot. For
            // example, a base count of 3 gives 4.
            get { return base.AppearancePropertyCount + MY_APPEARANCE_PROPERTY_COUNT; }
        }

        #endregion

        #region DropDownButtonToolTipText

        /// <summary>
        /// The tooltip text of the drop down button.
        /// </summary>
        [LocalizedDescription("UltraNavigationBarPreviousLocationsSettings_P_DropDownButtonToolTipText")]
        [LocalizedCategory("LC_PreviousLocations")]
        public string DropDownButtonToolTipText
        {
            get
            {
                // A null value stored through the setter is read back as an empty string, so
                // callers never receive null.
                if (dropDownButtonToolTipText != null)
                {
                    return dropDownButtonToolTipText;
                }
                return string.Empty;
            }
            set
            {
                // Strings compare by value here, so setting equal text raises no notification.
                if (value != dropDownButtonToolTipText)
                {
                    dropDownButtonToolTipText = value;
                    NotifyPropChange(NavigationBarPropertyIds.DropDownButtonToolTipText);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeDropDownButtonToolTipText()
        {
            // A null or empty value differs from the localized default, so it is persisted, and
            // HasDropDownButtonToolTipText reports true for it.
            return dropDownButtonToolTipText != defaultDropDownButtonToolTipText;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDropDownButtonToolTipText()
        {
            DropDownButtonToolTipText = defaultDropDownButtonToolTipText;
        }

        internal bool HasDropDownButtonToolTipText
        {
            // True whenever the text has been changed from the localized default, including to
            // null or to an empty string.
            get { return ShouldSerializeDropDownButtonToolTipText(); }
        }

        #endregion

        #region Overrides

        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // The base call runs first and handles the slots it owns. This override only detects
            // changes from the list appearance.
            base.OnSubObjectPropChanged(propChange);

            NavigationBarPropertyIds propertyId = NavigationBarPropertyIds.Undefined;
            int dropDownListIndex = base.AppearancePropertyCount;

            // A change is attributed to the list only when the holder array exists, the list slot
            // is filled, and the change came from that slot's root appearance.
            if (appearanceHolder != null && appearanceHolder[dropDownListIndex] != null && propChange.Source == appearanceHolder[dropDownListIndex].RootAppearance)
            {
                propertyId = NavigationBarPropertyIds.DropDownListAppearance;
            }

            if (propertyId != NavigationBarPropertyIds.Undefined)
            {
                // The original change is passed along with the list id, so listeners can see the
                // nested change that caused it.
                NotifyPropChange(propertyId, propChange);
            }
        }

        protected override void OnDispose()
        {
            base.OnDispose();
        }

        #endregion

        #region Reset and Serialization

        /// <summary>
        /// Resets all properties to their defaults.
        /// </summary>
        public void Reset()
        {
            // ResetHelper handles the base class's state. Each later call goes through a setter or
            // ResetAppearance, so every property that actually changes raises its own
            // notification.
            ResetHelper();
            ResetDropDownButtonToolTipText();
            ResetDropDownButtonVisible();
            ResetDropDownListAppearance();
            ResetMaximumDropDownItems();
            ResetMaximumItems();
        }

        /// <summary>
        /// Whether any property differs from its default.
        /// </summary>
        public bool ShouldSerialize()
        {
            // The checks short-circuit: the first property that differs from its default makes the
            // result true, and the rest are not evaluated.
            return ShouldSerializeHelper()
                || ShouldSerializeDropDownButtonToolTipText()
                || ShouldSerializeDropDownButtonVisible()
                || ShouldSerializeMaximumDropDownItems()
                || ShouldSerializeMaximumItems()
                || ShouldSerializeDropDownListAppearance();
        }

        /// <summary>
        /// Callers must hold the serialization formatter permission before the object data is
        /// written.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base class writes its entries first. The names written below must match the case
            // labels in the deserializing constructor, or the values are silently dropped when
            // read back.
            GetObjectDataHelper(info, context);

            int dropDownListIndex = base.AppearancePropertyCount;

            // Each value is written only when its ShouldSerialize method reports a non-default
            // value. A missing entry is read back as the field's initializer value.
            if (ShouldSerializeDropDownListAppearance())
            {
                Utils.SerializeProperty(info, "DropDownListAppearance", appearanceHolder[dropDownListIndex]);
            }
            if (ShouldSerializeDropDownButtonToolTipText())
            {
                Utils.SerializeProperty(info, "DropDownButtonToolTipText", dropDownButtonToolTipText);
            }
            if (ShouldSerializeDropDownButtonVisible())
            {
                Utils.SerializeProperty(info, "DropDownButtonVisible", dropDownButtonVisible);
            }
            if (ShouldSerializeMaximumDropDownItems())
            {
                Utils.SerializeProperty(info, "MaximumDropDownItems", maximumDropDownItems);
            }
            if (ShouldSerializeMaximumItems())
            {
                Utils.SerializeProperty(info, "MaximumItems", maximumItems);
            }
        }

        #endregion
    }
}
