/*
 * Holds three behaviour settings for a checked-list editor (which part of an item toggles its
 * check, the text separator between values, and the source of the editor's value), and converts
 * between a delimited string and a list of checked values. Each setter raises a property-change
 * notification only when the value really changes. The public ShouldSerialize and Reset methods go
 * through private switches keyed by a property id, where Undefined means every property plus the
 * tag. GetObjectData writes only non-default values, and the deserialization constructor reads
 * them back by entry name. GetValues and ConvertValue use the resolved separator, so parsing and
 * formatting agree.
 */
using System.Data;

namespace Infragistics.Win
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.ComponentModel;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;

    /// <summary>
    /// Contains behavior settings for the <see cref="EditorCheckBoxList"/> control.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EditorCheckedListSettings : SubObjectBase, ISerializable
    {
        #region Member Variables

        /// <summary>
        /// The default value of the <see cref="ItemCheckArea"/> property.
        /// </summary>
        protected const ItemCheckArea DefaultItemCheckArea = ItemCheckArea.CheckBox;

        /// <summary>
        /// The default value of the <see cref="EditorValueSource"/> property.
        /// </summary>
        protected const EditorWithComboValueSource DefaultEditorValueSource = EditorWithComboValueSource.SelectedItem;

        /// <summary>
        /// The constructor assigns nothing, so a new instance holds the enum's zero value here, and
        /// null and the zero value in the other two fields. ShouldSerialize compares this field
        /// against DefaultItemCheckArea.
        /// </summary>
        private ItemCheckArea itemCheckArea;
        /// <summary>
        /// Null and empty both mean "no custom separator": the getter turns either into
        /// String.Empty, and ListSeparatorResolved falls back to the culture's separator.
        /// </summary>
        private string listSeparator;
        private EditorWithComboValueSource editorValueSource;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Initializes an instance of the <see cref="EditorCheckedListSettings"/> class.
        /// </summary>
        public EditorCheckedListSettings()
        {
        }

        #endregion // Constructor

        #region ItemCheckArea

        /// <summary>
        /// Gets or sets the area of an item that changes its check state.
        /// </summary>
        /// <seealso cref="ItemCheckArea"/>
        [LocalizedDescription("LD_EditorCheckedListSettings_P_ItemCheckArea")]
        [LocalizedCategory("LC_Behavior")]
        public ItemCheckArea ItemCheckArea
        {
            get
            {
                return this.itemCheckArea;
            }
            set
            {
                // Skipping equal values means Reset on an already-default property raises no
                // change notification.
                if (value != this.itemCheckArea)
                {
                    this.itemCheckArea = value;

                    this.NotifyPropChange(EditorCheckedListSettingsPropIds.ItemCheckArea);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="ItemCheckArea"/> property should be persisted.
        /// </summary>
        protected bool ShouldSerializeItemCheckArea()
        {
            return this.ShouldSerialize(EditorCheckedListSettingsPropIds.ItemCheckArea);
        }

        /// <summary>
        /// Resets the <see cref="ItemCheckArea"/> to its default value.
        /// </summary>
        public void ResetItemCheckArea()
        {
            this.Reset(EditorCheckedListSettingsPropIds.ItemCheckArea);
        }

        #endregion // ItemCheckArea

        #region ListSeparator

        /// <summary>
        /// Gets or sets the separator used when displaying a list of values.
        /// </summary>
        /// <seealso cref="ListSeparatorResolved"/>
        [LocalizedDescription("LD_EditorCheckedListSettings_P_ListSeparator")]
        [LocalizedCategory("LC_Behavior")]
        public string ListSeparator
        {
            get
            {
                // The getter never returns null, so it cannot tell a null field from an empty one.
                // ShouldSerialize and ListSeparatorResolved read the field directly instead.
                if (null != this.listSeparator && this.listSeparator.Length > 0)
                    return this.listSeparator;

                return String.Empty;
            }

            set
            {
                // String equality is by value, but null and "" differ. Setting "" while the field
                // is null stores it and raises a notification, even though the getter's result
                // stays String.Empty.
                if (value != this.listSeparator)
                {
                    this.listSeparator = value;

                    this.NotifyPropChange(EditorCheckedListSettingsPropIds.ListSeparator);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="ListSeparator"/> property should be persisted.
        /// </summary>
        protected bool ShouldSerializeListSeparator()
        {
            return this.ShouldSerialize(EditorCheckedListSettingsPropIds.ListSeparator);
        }

        /// <summary>
        /// Resets the <see cref="ListSeparator"/> to its default value.
        /// </summary>
        public void ResetListSeparator()
        {
            this.Reset(EditorCheckedListSettingsPropIds.ListSeparator);
        }

        /// <summary>
        /// Returns the list separator used when displaying a list of values.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ListSeparatorResolved
        {
            get
            {
                // With no custom separator, the culture's list separator gets one trailing space.
                // If that separator is ",", the result is ", ". A custom separator is returned
                // exactly as stored, with nothing appended.
                if (string.IsNullOrEmpty(this.listSeparator))
                    return String.Format("{0} ", CultureInfo.CurrentCulture.TextInfo.ListSeparator);

                return this.listSeparator;
            }
        }

        #endregion // ListSeparator

        #region EditorValueSource

        /// <summary>
        /// Gets or sets the source of the value reported by the editor.
        /// </summary>
        /// <seealso cref="EditorValueSource"/>
        [LocalizedDescription("LD_EditorCheckedListSettings_P_EditorValueSource")]
        [LocalizedCategory("LC_Behavior")]
        public EditorWithComboValueSource EditorValueSource
        {
            get
            {
                return this.editorValueSource;
            }
            set
            {
                if (value != this.editorValueSource)
                {
                    this.editorValueSource = value;

                    this.NotifyPropChange(EditorCheckedListSettingsPropIds.EditorValueSource);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="EditorValueSource"/> property should be persisted.
        /// </summary>
        protected bool ShouldSerializeEditorValueSource()
        {
            return this.ShouldSerialize(EditorCheckedListSettingsPropIds.EditorValueSource);
        }

        /// <summary>
        /// Resets the <see cref="EditorValueSource"/> to its default value.
        /// </summary>
        public void ResetEditorValueSource()
        {
            this.Reset(EditorCheckedListSettingsPropIds.EditorValueSource);
        }

        #endregion // EditorValueSource

        #region ShouldSerialize

        /// <summary>
        /// Returns true if any of the properties should be persisted.
        /// </summary>
        public virtual bool ShouldSerialize()
        {
            // Undefined is handled in the private overload as "any property, or the tag, differs
            // from its default".
            return this.ShouldSerialize(EditorCheckedListSettingsPropIds.Undefined);
        }

        private bool ShouldSerialize(EditorCheckedListSettingsPropIds propertyId)
        {
            switch (propertyId)
            {
                case EditorCheckedListSettingsPropIds.Undefined:
                    // The || chain stops at the first property that needs persisting.
                    // ShouldSerializeTag comes from the base class.
                    return this.ShouldSerialize(EditorCheckedListSettingsPropIds.EditorValueSource) ||
                        this.ShouldSerialize(EditorCheckedListSettingsPropIds.ItemCheckArea) ||
                        this.ShouldSerialize(EditorCheckedListSettingsPropIds.ListSeparator) ||
                        this.ShouldSerializeTag();

                case EditorCheckedListSettingsPropIds.ItemCheckArea:
                    return this.itemCheckArea != DefaultItemCheckArea;

                case EditorCheckedListSettingsPropIds.ListSeparator:
                    // An empty string counts as the default, just like null, so it is never
                    // persisted.
                    return this.listSeparator != null && this.listSeparator.Length > 0;

                case EditorCheckedListSettingsPropIds.EditorValueSource:
                    return this.editorValueSource != DefaultEditorValueSource;
            }

            // Any other id is treated as having nothing to persist.
            return false;
        }

        #endregion //ShouldSerialize

        #region Reset

        /// <summary>
        /// Resets all of the properties to their default value.
        /// </summary>
        public virtual void Reset()
        {
            this.Reset(EditorCheckedListSettingsPropIds.Undefined);
        }

        private void Reset(EditorCheckedListSettingsPropIds propertyId)
        {
            switch (propertyId)
            {
                case EditorCheckedListSettingsPropIds.Undefined:
                    // Each reset goes through the public setters, so each property raises its own
                    // notification, and only if its value actually changes. ResetTag is the
                    // base-class counterpart for the tag.
                    this.Reset(EditorCheckedListSettingsPropIds.EditorValueSource);
                    this.Reset(EditorCheckedListSettingsPropIds.ItemCheckArea);
                    this.Reset(EditorCheckedListSettingsPropIds.ListSeparator);

                    this.ResetTag();
                    break;

                case EditorCheckedListSettingsPropIds.ItemCheckArea:
                    this.ItemCheckArea = DefaultItemCheckArea;
                    break;

                case EditorCheckedListSettingsPropIds.ListSeparator:
                    // Null makes the getter return String.Empty and makes ListSeparatorResolved
                    // fall back to the culture's separator.
                    this.ListSeparator = null;
                    break;

                case EditorCheckedListSettingsPropIds.EditorValueSource:
                    this.EditorValueSource = DefaultEditorValueSource;
                    break;
            }
        }

        #endregion // Reset

        #region ToString

        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        /// <returns>The string representation.</returns>
        public override string ToString()
        {
            // An empty string gives the object no summary text wherever it is shown as a whole.
            return string.Empty;
        }

        #endregion // ToString

        #region Implementation

        #region GetValues

        /// <summary>
        /// Turns the owner's value into a list of item values. A null value or an existing IList is
        /// returned unchanged. A string is split on ListSeparatorResolved, and each part is looked
        /// up through the checked list.
        /// </summary>
        internal IList GetValues(ICheckedItemList checkedItemList, object ownerValue)
        {
            // With no checked list, a non-list value is not parsed. The as-cast then yields null:
            // for example, the string "Red" comes back as null.
            if (ownerValue == null || ownerValue is IList || checkedItemList == null)
                return ownerValue as IList;

            // Non-string values, such as an int, fall through to the final return null.
            string text = ownerValue as string;
            if (!string.IsNullOrEmpty(text))
            {
                string separator = this.ListSeparatorResolved;
                // Parts are not trimmed, and empty parts are dropped. With separator ", ", the
                // text "Red, Green, , Blue" gives "Red", "Green", "Blue". "Red,Green" stays one
                // part, because the space is part of the separator.
                string[] parts = text.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
                if (parts != null && parts.Length > 0)
                {
                    List<object> values = new List<object>(parts.Length);
                    // Here checkedItemList must also implement IValueList, because the result of
                    // the as-cast is dereferenced with no null check.
                    IValueList valueList = checkedItemList as IValueList;
                    // The same index, starting at -1, is passed by reference to every GetValue
                    // call. Whatever GetValue writes to it carries over into the lookup of the
                    // next part.
                    int index = -1;

                    foreach (string part in parts)
                    {
                        object value = valueList.GetValue(part, ref index);
                        // Parts with no matching value are dropped, so the list can be shorter
                        // than the parts, or even empty.
                        if (value != null)
                            values.Add(value);
                    }

                    return values;
                }
            }

            // Reached for null or empty text, and for text made only of separators. For example,
            // ", " split on ", " leaves no parts.
            return null;
        }

        #endregion // GetValues

        #region ConvertValue

        /// <summary>
        /// Converts a checked-values object to destinationType. A null return is ambiguous:
        /// isValidConversion tells a converted null or DBNull apart from an unsupported conversion.
        /// </summary>
        internal object ConvertValue(ICheckedItemList checkedItemList, object sourceVal, Type destinationType, out bool isValidConversion)
        {
            isValidConversion = false;

            // A null destination becomes object, so any non-null source passes the assignability
            // check below unchanged.
            if (destinationType == null)
                destinationType = typeof(object);

            // Null and DBNull pass through for every destination type and count as valid.
            if (sourceVal == null || sourceVal == DBNull.Value)
            {
                isValidConversion = true;
                return sourceVal;
            }

            // A source that already fits the destination is returned as the same instance, not a
            // copy.
            if (destinationType.IsAssignableFrom(sourceVal.GetType()))
            {
                isValidConversion = true;
                return sourceVal;
            }

            IList sourceList = sourceVal as IList;

            // Only list sources convert to string. An int source, for instance, returns null with
            // isValidConversion still false.
            if (destinationType == typeof(string))
            {
                if (sourceList != null)
                {
                    isValidConversion = true;
                    // GetText joins the items with the same resolved separator that GetValues
                    // splits on.
                    return checkedItemList.GetText(sourceList, this.ListSeparatorResolved);
                }
            }
            else if (destinationType == typeof(string[]))
            {
                if (sourceList != null)
                {
                    isValidConversion = true;
                    // Items become strings one by one, and null items become empty strings. For
                    // example, {1, null, "a"} becomes {"1", "", "a"}.
                    string[] strings = new string[sourceList.Count];
                    for (int i = 0; i < sourceList.Count; i++)
                    {
                        object item = sourceList[i];
                        strings[i] = item == null ? string.Empty : item.ToString();
                    }

                    return strings;
                }
            }
            else if (destinationType.IsAssignableFrom(typeof(object[])) || destinationType.IsAssignableFrom(typeof(List<object>)))
            {
                if (sourceVal is object[] || sourceVal is List<object>)
                {
                    isValidConversion = true;

                    // Both conversions make a new collection, so the result does not share storage
                    // with the source. For example, object[] {1, 2} becomes a new List<object>
                    // holding 1 and 2.
                    if (sourceVal is object[] && destinationType.IsAssignableFrom(typeof(List<object>)))
                        return new List<object>((object[])sourceVal);

                    if (sourceVal is List<object> && destinationType.IsAssignableFrom(typeof(object[])))
                        return ((List<object>)sourceVal).ToArray();
                }
            }

            // Reached when no supported conversion applies. isValidConversion is false unless the
            // branch above set it.
            return null;
        }

        #endregion // ConvertValue

        #region Constructor (Deserialization)

        /// <summary>
        /// Initializes a new <see cref="EditorCheckedListSettings"/> instance. (This constructor supports the Infragistics infrastructure and is not intended to be used directly from your code.) 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected EditorCheckedListSettings(SerializationInfo info, StreamingContext context)
        {
            // Entries are matched by name, so unknown names are ignored and absent names leave
            // their fields as the language default.
            SerializationInfoEnumerator en = info.GetEnumerator();
            while (en.MoveNext())
            {
                SerializationEntry entry = en.Current;
                switch (entry.Name)
                {
                    case "ItemCheckArea":
                        // The entry names here must match the names written in GetObjectData.
                        this.itemCheckArea = (ItemCheckArea)Utils.DeserializeProperty(entry, typeof(ItemCheckArea), this.itemCheckArea);
                        break;

                    case "ListSeparator":
                        this.listSeparator = (string)Utils.DeserializeProperty(entry, typeof(string), this.listSeparator);
                        break;
                    case "EditorValueSource":
                        this.editorValueSource = (EditorWithComboValueSource)Utils.DeserializeProperty(entry, typeof(EditorWithComboValueSource), this.editorValueSource);
                        break;
                    // TagSerializationName and DeserializeTag belong to the base class, which
                    // handles the tag entry.
                    case TagSerializationName:
                        this.DeserializeTag(entry);
                        break;

                }
            }
        }

        #endregion // Constructor (Deserialization)

        #region GetObjectData (ISerializable Members)

        /// <summary>
        /// Callers through ISerializable must hold the SerializationFormatter permission.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The explicit interface member only forwards, so derived code can call the protected
            // overload directly.
            this.GetObjectData(info, context);
        }

        /// <summary>
        /// Serializes the properties that should be persisted.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only non-default values are written. A property left at its default has no entry,
            // and the deserialization constructor then leaves that field as the language default.
            if (this.ShouldSerialize(EditorCheckedListSettingsPropIds.ItemCheckArea))
            {
                Utils.SerializeProperty(info, "ItemCheckArea", this.itemCheckArea);
            }
            if (this.ShouldSerialize(EditorCheckedListSettingsPropIds.ListSeparator))
            {
                Utils.SerializeProperty(info, "ListSeparator", this.listSeparator);
            }
            if (this.ShouldSerialize(EditorCheckedListSettingsPropIds.EditorValueSource))
            {
                Utils.SerializeProperty(info, "EditorValueSource", this.editorValueSource);
            }
            // Called whether or not any property was written; whether a tag entry is produced is
            // left to the base class.
            this.SerializeTag(info);

        }

        #endregion // GetObjectData (ISerializable Members)

        #region CheckStateChangedEventArgs

        /// <summary>
        /// Provides data for an event raised when the check state of an item changes.
        /// </summary>
        public class CheckStateChangedEventArgs : EventArgs
        {
            #region Member Variables

            /// <summary>
            /// Stores the item exactly as passed to the constructor, which may be null.
            /// </summary>
            private object item;

            #endregion // Member Variables

            #region Constructor

            /// <summary>
            /// Initializes a new instance of the <see cref="CheckStateChangedEventArgs"/> class.
            /// </summary>
            /// <param name="item">The item whose check state changed.</param>
            public CheckStateChangedEventArgs(object item)
            {
                this.item = item;
            }

            #endregion // Constructor

            #region Item

            /// <summary>
            /// Returns the item whose check state changed.
            /// </summary>
            public object Item { get { return this.item; } }

            #endregion // Item
        }

        #endregion // CheckStateChangedEventArgs

        #region CheckStateChangedHandler

        /// <summary>
        /// Represents the method that will handle an event raised when the check state of an item changes.
        /// </summary>
        public delegate void CheckStateChangedHandler(object sender, CheckStateChangedEventArgs e);

        #endregion // CheckStateChangedHandler

        #endregion // Implementation
    }
}
