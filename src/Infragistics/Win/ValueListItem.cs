/*
 * Represents one entry of a value list: a data value with optional display text, appearance, check
 * state and list object. The item can stand alone or belong to an owning list. When the owning
 * list reports that it is bound, DisplayText and DataValue are read through the list as a
 * BindableValueList instead of from the stored fields. The owning list also supplies the display
 * style, format string, format provider and matching mode that DisplayString, DoesTextMatch and
 * DoesDataValueMatch use to turn values into text and compare them. Changes are announced through
 * NotifyPropChange, and appearance changes come back through the holder's SubObjectPropChanged
 * handler. Binary serialization writes only members whose ShouldSerialize methods say they differ
 * from their defaults, and the protected constructor reads them back by name.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using SerializationUtils = Infragistics.Shared.Serialization.Utils;

namespace Infragistics.Win
{
    /// <Summary>An item of a value list, pairing a data value with its display text</Summary>
    [Serializable]
    [TypeConverter(typeof(ValueListItem.ValueListItemTypeConverter))]
    [DesignerSerializer("Infragistics.Win.Design.SubObjectCodeDomSerializer`1[Infragistics.Win.ValueListItem], Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public class ValueListItem : SubObjectBase, ISerializable
    {
        /// <summary>
        /// The owning list, or null while the item stands alone. Only the internal constructor and
        /// InitValueList set it; the public constructors leave it null.
        /// </summary>
        private ValueList valueList;
        private string displayText;
        private object dataValue;
        /// <summary>
        /// Created lazily by the Appearance getter or setter, or cloned by InitializeFrom. While it
        /// is null the item has no appearance of its own.
        /// </summary>
        private AppearanceHolder appearanceHolder;
        private object listObject;
        internal const CheckState DefaultCheckState = CheckState.Unchecked;
        /// <summary>
        /// The field starts as Unchecked, which matches DefaultCheckState and the default that
        /// ShouldSerializeCheckState skips.
        /// </summary>
        private CheckState checkState;

        internal ValueListItem(ValueList valueList)
        {
            this.valueList = valueList;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ValueListItem()
        {
        }

        public ValueListItem(object dataValue)
        {
            this.dataValue = dataValue;
        }

        public ValueListItem(object dataValue, string displayText)
        {
            this.dataValue = dataValue;
            this.displayText = displayText;
        }

        /// <summary>
        /// The handler is removed before it is added, so calling this repeatedly leaves exactly one
        /// subscription. Detaching with null clears the holder's collection so it no longer points
        /// at the old list's appearances. Nothing happens to the holder when the item has no
        /// appearance.
        /// </summary>
        internal void InitValueList(ValueList valueList)
        {
            this.valueList = valueList;
            if (HasAppearance) {
                if (this.valueList != null) {
                    appearanceHolder.Collection = this.valueList.Appearances;
                    appearanceHolder.SubObjectPropChanged -= SubObjectPropChangeHandler;
                    appearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                } else {
                    appearanceHolder.Collection = null;
                }
            }
        }

        /// <summary>
        /// Only re-points an existing holder at the list's appearances and leaves its change
        /// handler alone. It does nothing when the item is unattached or has no holder.
        /// </summary>
        internal void InitAppearanceHolders()
        {
            if (valueList != null && appearanceHolder != null) {
                appearanceHolder.Collection = valueList.Appearances;
            }
        }

        [Browsable(false)]
        public ValueList ValueList {
            get { return valueList; }
        }

        /// <summary>
        /// Copies the source's stored fields, not its bound values, through the setters, so
        /// notifications fire. Tag is copied only when the source would serialize it; CheckState
        /// and the list object are not copied. The cloned holder gets no change handler here;
        /// InitValueList adds one when the item is attached to a list.
        /// </summary>
        internal void InitializeFrom(ValueListItem source)
        {
            if (source.HasAppearance) {
                appearanceHolder = source.appearanceHolder.Clone();
            }
            DataValue = source.dataValue;
            DisplayText = source.displayText;
            if (source.ShouldSerializeTag()) {
                tagValue = source.Tag;
            }
        }

        [LocalizedDescription("LD_ValueListItem_P_DisplayText")]
        [LocalizedCategory("LC_Appearance")]
        [Localizable(true)]
        public string DisplayText {
            // When bound, the stored displayText is ignored and the text comes from the bound
            // list.
            get {
                if (IsBound) {
                    BindableValueList boundList = this.ValueList as BindableValueList;
                    return boundList.GetBoundDisplayText(this);
                }
                return displayText;
            }
            set {
                // The comparison is against the stored field, so assigning the same string again
                // raises no notification.
                if (displayText != value) {
                    displayText = value;
                    NotifyPropChange(ValueListPropIds.DisplayText);
                }
            }
        }

        /// <summary>
        /// Each member is written only when its ShouldSerialize method allows it. The virtual
        /// GetObjectData runs last so derived classes can add entries to the same info. Entry names
        /// must match the ones the deserialization constructor looks for.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (ShouldSerializeAppearance()) {
                SerializationUtils.SerializeProperty(info, "AppearanceHolder", appearanceHolder);
            }
            if (ShouldSerializeDataValue()) {
                SerializationUtils.SerializeObjectProperty(info, "DataValue", DataValue);
            }
            if (ShouldSerializeDisplayText()) {
                SerializationUtils.SerializeProperty(info, "DisplayText", DisplayText);
            }
            SerializeTag(info);
            if (ShouldSerializeCheckState()) {
                SerializationUtils.SerializeProperty(info, "CheckState", CheckState);
            }
            GetObjectData(info, context);
        }

        /// <summary>
        /// Entries are matched by name in whatever order they were stored. Unknown names are
        /// skipped, and missing names leave defaults. Values go through the property setters, but
        /// with valueList null no list check-state event can fire. The restored appearance holder
        /// has no change handler until InitValueList attaches the item.
        /// </summary>
        protected ValueListItem(SerializationInfo info, StreamingContext context)
        {
            valueList = null;
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext()) {
                SerializationEntry entry = enumerator.Current;
                string name = entry.Name;
                if (name == "AppearanceHolder") {
                    appearanceHolder = (AppearanceHolder)SerializationUtils.DeserializeProperty(entry, typeof(AppearanceHolder), appearanceHolder);
                } else if (name == "DataValue") {
                    DataValue = SerializationUtils.DeserializeObjectProperty(entry);
                } else if (name == "DisplayText") {
                    DisplayText = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), displayText);
                } else if (name == TagSerializationName) {
                    DeserializeTag(entry);
                } else if (name == "CheckState") {
                    CheckState = (CheckState)SerializationUtils.DeserializeProperty(entry, typeof(CheckState), checkState);
                }
            }
        }

        [LocalizedDescription("LD_ValueListItem_P_DataValue")]
        [LocalizedCategory("LC_Appearance")]
        [Editor(typeof(PrimitiveTypeUITypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PrimitiveTypeConverter))]
        public object DataValue {
            get {
                if (IsBound) {
                    BindableValueList boundList = this.ValueList as BindableValueList;
                    return boundList.GetBoundDataValue(this);
                }
                return dataValue;
            }
            // Unlike DisplayText, this setter notifies on every assignment, even when the value is
            // unchanged.
            set {
                dataValue = value;
                NotifyPropChange(ValueListPropIds.DataValue);
            }
        }

        /// <summary>
        /// Looks at the stored field only, so a value supplied by binding never affects
        /// serialization.
        /// </summary>
        protected bool ShouldSerializeDataValue()
        {
            return SerializationUtils.IsSafelySerializable(dataValue);
        }

        /// <summary>
        /// This and ResetDisplayText clear the field without raising a notification.
        /// </summary>
        public void ResetDataValue()
        {
            dataValue = null;
        }

        protected bool ShouldSerializeDisplayText()
        {
            return displayText != null;
        }

        public void ResetDisplayText()
        {
            displayText = null;
        }

        /// <summary>
        /// Default style resolves to DisplayText when it is non-empty and to DataValue otherwise.
        /// For example, with Default style, DisplayText "" and DataValue 5, the style becomes
        /// DataValue and the text is 5 converted with the list's format string. Picture style
        /// leaves text null, so the result is never null, only empty.
        /// </summary>
        internal string DisplayString {
            get {
                string text = null;
                ValueListDisplayStyle style;
                if (valueList != null) {
                    style = valueList.DisplayStyle;
                } else {
                    style = ValueListDisplayStyle.Default;
                }
                if (style == ValueListDisplayStyle.Default) {
                    if (DisplayText == null || DisplayText.Length == 0) {
                        style = ValueListDisplayStyle.DataValue;
                    } else {
                        style = ValueListDisplayStyle.DisplayText;
                    }
                }
                if (style == ValueListDisplayStyle.DisplayText || style == ValueListDisplayStyle.DisplayTextAndPicture) {
                    text = DisplayText;
                } else if (style == ValueListDisplayStyle.DataValue || style == ValueListDisplayStyle.DataValueAndPicture) {
                    if (DataValue != null) {
                        if (this.ValueList != null) {
                            text = SerializationUtils.ConvertToString(DataValue, this.ValueList.FormatString, this.ValueList.FormatProvider);
                        } else {
                            text = (string)SerializationUtils.ConvertValue(DataValue, typeof(string), true);
                        }
                    }
                }
                if (text == null) {
                    text = string.Empty;
                }
                return text;
            }
        }

        /// <summary>
        /// Returns true for Picture and for both AndPicture styles. It reads ValueList directly, so
        /// it expects the item to be attached.
        /// </summary>
        internal bool DisplayPicture {
            get {
                ValueListDisplayStyle style = this.ValueList.DisplayStyle;
                switch (style) {
                case ValueListDisplayStyle.DataValueAndPicture:
                case ValueListDisplayStyle.DisplayTextAndPicture:
                    return true;
                }
                return style == ValueListDisplayStyle.Picture;
            }
        }

        /// <summary>
        /// Comparison ignores case. When DisplayText is null, the data value's text is used, but
        /// only when the list's resolved matching mode is Default. With any other mode the text
        /// stays null. A detached item converts the value without format settings.
        /// </summary>
        internal bool DoesTextMatch(string testString, bool partial)
        {
            if (testString == null) {
                return false;
            }
            string text = DisplayText;
            if (text == null) {
                if (this.ValueList != null) {
                    ValueList list = this.ValueList;
                    if (list.ItemMatchingModeResolved != ValueListItemMatchingMode.Default) {
                        text = null;
                    } else {
                        text = SerializationUtils.ConvertToString(DataValue, list.FormatString, list.FormatProvider);
                    }
                } else {
                    text = (string)SerializationUtils.ConvertValue(DataValue, typeof(string), true);
                }
            }
            if (!partial) {
                return string.Compare(testString, text, true, CultureInfo.CurrentCulture) == 0;
            }
            // Partial mode is a prefix test. Testing "ab" against "Abc" compares the first two
            // characters and matches. A longer test string never matches. An empty test string
            // matches only an item whose text is also empty or null, through the full-compare
            // branch.
            int testLength = testString.Length;
            int textLength = text == null ? 0 : text.Length;
            if (testLength == 0 && textLength != 0) {
                return false;
            }
            if (testLength == textLength) {
                return DoesTextMatch(testString, false);
            }
            if (testLength < textLength) {
                return string.Compare(text, 0, testString, 0, testLength, true, CultureInfo.InstalledUICulture) == 0;
            }
            return false;
        }

        /// <summary>
        /// Matching runs cheapest first: reference equality, then null and DBNull mismatch checks,
        /// then Equals for identical types, then enum conversion, and last a string comparison. A
        /// null or DBNull query fails at once when the list's items report no null data values.
        /// </summary>
        internal bool DoesDataValueMatch(object dataValue)
        {
            if (dataValue == null || dataValue is DBNull) {
                if (this.ValueList != null) {
                    ValueListItemsCollection items = this.ValueList.ValueListItems;
                    if (items != null && !items.HasNullDataValues) {
                        return false;
                    }
                }
            }
            object value = DataValue;
            if (dataValue == value) {
                return true;
            }
            if ((dataValue == null) != (value == null)) {
                return false;
            }
            if ((dataValue is DBNull) != (value is DBNull)) {
                return false;
            }
            // Both values are non-null here, because equal references, including two nulls,
            // returned earlier.
            Type valueType = value.GetType();
            if (valueType == dataValue.GetType()) {
                return value.Equals(dataValue);
            }
            object enumValue = null;
            // Enum.IsDefined accepts a member name or a value of the enum's underlying type and
            // throws for other types. The catch turns that into "no enum match", so the string
            // path below still runs.
            if (typeof(Enum).IsAssignableFrom(valueType)) {
                try {
                    if (Enum.IsDefined(valueType, dataValue)) {
                        enumValue = Enum.ToObject(valueType, dataValue);
                    }
                } catch (Exception) {
                }
            }
            if (enumValue != null) {
                return enumValue.Equals(value);
            }
            // This matching mode stops type-mismatched values from being compared as text.
            if (this.ValueList != null && this.ValueList.ItemMatchingModeResolved == ValueListItemMatchingMode.DoNotConvertDataValueToString) {
                return false;
            }
            // For example, an int 5 and a long 5 differ in type and are not enums, but both format
            // to "5" and match. The final Equals is ordinal and case-sensitive.
            string valueText = null;
            string otherText = null;
            if (this.ValueList != null) {
                valueText = SerializationUtils.ConvertToString(value, this.ValueList.FormatString, this.ValueList.FormatProvider);
                otherText = SerializationUtils.ConvertToString(dataValue, this.ValueList.FormatString, this.ValueList.FormatProvider);
            } else {
                valueText = (string)SerializationUtils.ConvertValue(value, typeof(string), true);
                otherText = (string)SerializationUtils.ConvertValue(dataValue, typeof(string), true);
            }
            return valueText.Equals(otherText);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_ValueListItem_P_Appearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase Appearance {
            // Reading Appearance creates the holder, but HasAppearance still depends on the
            // holder's own state, so a read alone doesn't make the item report an appearance. The
            // collection is re-pointed on every read.
            get {
                if (appearanceHolder == null) {
                    appearanceHolder = new AppearanceHolder();
                    appearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                if (valueList != null && valueList.Appearances != null) {
                    appearanceHolder.Collection = valueList.Appearances;
                }
                return appearanceHolder.Appearance;
            }
            set {
                // The assignment is skipped only when the holder already has this same appearance.
                // Otherwise the holder is created if needed, pointed at the list's collection,
                // assigned, and a notification with no nested change info is raised.
                if (appearanceHolder == null || !appearanceHolder.HasAppearance || appearanceHolder.Appearance != value) {
                    if (appearanceHolder == null) {
                        appearanceHolder = new AppearanceHolder();
                        appearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                    }
                    if (valueList != null && valueList.Appearances != null) {
                        appearanceHolder.Collection = valueList.Appearances;
                    }
                    appearanceHolder.Appearance = value;
                    NotifyPropChange(ValueListPropIds.Appearance, null);
                }
            }
        }

        /// <summary>
        /// Unlike the Appearance getter, this never creates a holder.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasAppearance {
            get {
                if (appearanceHolder != null) {
                    return appearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        protected bool ShouldSerializeAppearance()
        {
            if (HasAppearance) {
                return appearanceHolder.ShouldSerialize();
            }
            return false;
        }

        public void ResetAppearance()
        {
            if (HasAppearance) {
                appearanceHolder.Reset();
                NotifyPropChange(ValueListPropIds.Appearance);
            }
        }

        /// <summary>
        /// True when appearance, data value or display text would be serialized. Tag and CheckState
        /// are not considered.
        /// </summary>
        protected internal bool ShouldSerialize()
        {
            if (!ShouldSerializeAppearance() && !ShouldSerializeDataValue()) {
                return ShouldSerializeDisplayText();
            }
            return true;
        }

        /// <summary>
        /// Clears appearance, data value and text; Tag and CheckState keep their values. Only the
        /// appearance reset raises a notification.
        /// </summary>
        public void Reset()
        {
            ResetAppearance();
            ResetDataValue();
            ResetDisplayText();
        }

        /// <summary>
        /// An Image change from any sub-object tells the list to recompute whether its items have
        /// images and bumps its image size version. Only changes whose source is the holder's root
        /// appearance are forwarded as Appearance changes.
        /// </summary>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            if (this.ValueList != null && (AppearancePropIds)propChange.PropId == AppearancePropIds.Image) {
                this.ValueList.recalcItemHasImages = true;
                this.ValueList.BumpItemImageSizeVersion();
            }
            if (HasAppearance && appearanceHolder.RootAppearance == propChange.Source) {
                NotifyPropChange(ValueListPropIds.Appearance, propChange);
            }
        }

        /// <summary>
        /// The handler is removed before the reset, so the item hears nothing from the holder
        /// during or after the reset.
        /// </summary>
        protected override void OnDispose()
        {
            if (appearanceHolder != null) {
                appearanceHolder.SubObjectPropChanged -= SubObjectPropChangeHandler;
                appearanceHolder.Reset();
                appearanceHolder = null;
            }
            base.OnDispose();
        }

        public override string ToString()
        {
            return DisplayString;
        }

        /// <summary>
        /// Extension point that runs at the end of the explicit ISerializable implementation; the
        /// base version adds nothing.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        /// <summary>
        /// False for an unattached item; otherwise it mirrors the list's IsBound flag.
        /// </summary>
        private bool IsBound {
            get {
                if (this.ValueList == null) {
                    return false;
                }
                return this.ValueList.IsBound;
            }
        }

        [Browsable(false)]
        public object ListObject {
            get { return listObject; }
        }

        internal void SetListObject(object listObj)
        {
            listObject = listObj;
        }

        internal ValueListItemsCollection ValueListItemsCollection {
            get {
                if (valueList == null) {
                    return null;
                }
                return valueList.ValueListItems;
            }
        }

        /// <summary>
        /// Items are always given borders on all four sides.
        /// </summary>
        internal static Border3DSide BorderSides {
            get { return Border3DSide.All; }
        }

        internal UIElementBorderStyle BorderStyle {
            get {
                ValueList list = this.ValueList;
                IValueListOwner owner = list == null ? null : list.Owner;
                return GetBorderStyle(owner);
            }
        }

        /// <summary>
        /// Returns a rounded border for the four listed owner display styles and no border
        /// otherwise, including when there is no owner.
        /// </summary>
        internal static UIElementBorderStyle GetBorderStyle(IValueListOwner valueListOwner)
        {
            if (valueListOwner != null) {
                switch (valueListOwner.DisplayStyle) {
                case EmbeddableElementDisplayStyle.Office2007:
                case EmbeddableElementDisplayStyle.ScenicRibbon:
                case EmbeddableElementDisplayStyle.Office2010:
                case EmbeddableElementDisplayStyle.Office2013:
                    return UIElementBorderStyle.Rounded1;
                }
            }
            return UIElementBorderStyle.None;
        }

        /// <summary>
        /// Gives the item's position among the bound list's unsorted items. It returns -1 when the
        /// list is not a BindableValueList, is not bound, or does not contain the item.
        /// </summary>
        [Browsable(false)]
        public int ListIndex {
            get {
                BindableValueList boundList = this.ValueList as BindableValueList;
                if (boundList == null) {
                    return -1;
                }
                if (!boundList.IsBound) {
                    return -1;
                }
                return boundList.ValueListItems.UnsortedItems.IndexOf(this);
            }
        }

        [LocalizedDescription("LD_ValueListItem_P_CheckState")]
        [LocalizedCategory("LC_Appearance")]
        public CheckState CheckState {
            get { return checkState; }
            set { SetCheckState(value, true); }
        }

        /// <summary>
        /// Does nothing when the state is unchanged. With notify false the field changes silently.
        /// With notify true, the list's check-state event fires before the property change
        /// notification.
        /// </summary>
        internal void SetCheckState(CheckState value, bool notify)
        {
            if (value != checkState) {
                checkState = value;
                if (notify) {
                    if (valueList != null) {
                        valueList.FireCheckStateChanged(this, true);
                    }
                    NotifyPropChange(ValueListPropIds.CheckState);
                }
            }
        }

        /// <summary>
        /// Only Unchecked counts as the default, so Checked and Indeterminate are serialized.
        /// </summary>
        protected bool ShouldSerializeCheckState()
        {
            return checkState != CheckState.Unchecked;
        }

        /// <summary>
        /// Goes through the CheckState setter, so unlike the other reset methods it notifies when
        /// the state changes.
        /// </summary>
        public void ResetCheckState()
        {
            CheckState = CheckState.Unchecked;
        }

        /// <Summary>Lets the designer create items through the parameterless constructor</Summary>
        public sealed class ValueListItemTypeConverter : ExpandableObjectConverter
        {
            /// <summary>
            /// Supporting InstanceDescriptor lets designer code generation create items in code.
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor)) {
                    return true;
                }
                return base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// The descriptor names the item's public parameterless constructor with no arguments
            /// and marks itself incomplete, so property values still have to be written separately.
            /// A type without such a constructor falls through to the base converter.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                // A null destination type throws before any other check.
                if (destinationType == null) {
                    throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_173"));
                }
                if (destinationType == typeof(InstanceDescriptor) && value is ValueListItem) {
                    ConstructorInfo constructor = value.GetType().GetConstructor(new Type[0]);
                    if (constructor != null) {
                        return new InstanceDescriptor(constructor, new object[0], false);
                    }
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }

            public ValueListItemTypeConverter()
            {
            }
        }
    }
}
