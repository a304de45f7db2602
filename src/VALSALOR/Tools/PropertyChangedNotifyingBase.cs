/*
 * Gives derived classes a dictionary-backed property store with change notification, default
 * values read from attributes, and reset and text helpers. At construction, reflection over the
 * runtime type records each public instance property's default value, reset links, reset-all
 * exclusion and text settings in propertyDetailStore. Property getters call GetValue and setters
 * call SetValue, which read and write propertyValues. A property with no entry there is treated as
 * being at its default. SetValue lets PropertyValueSet handlers change or cancel a write, then
 * raises PropertyChanged and PropertyValueChanged. ToString, Equals and GetHashCode all read every
 * recorded property through GetValue.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Diagnostics;
using VALSALOR.Tools;
using System.Text;
using System.Xml.Serialization;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.Tools
{

    /// <summary>
    /// Summary description for PropertyChangedNotifyingBase.
    /// </summary>
    public abstract class PropertyChangedNotifyingBase : INotifyPropertyChanged
    {

        /// <summary>
        /// These delegate types back the PropertyValueGet, PropertyValueSet and
        /// PropertyValueChanged events declared further down; handlers receive this instance as
        /// sender.
        /// </summary>
        public delegate void PropertyValueGetEventHandler(object sender, ValueGetEventArgs e);
        public delegate void PropertyValueSetEventHandler(object sender, ValueSetEventArgs e);
        public delegate void PropertyValueChangedEventHandler(object sender, PropertyValueChangedEventArgs e);
       
        /// <summary>
        /// Holds only values written through SetValue, keyed by property name. A name that is
        /// absent means the property has never been set, so GetValue falls back to its default.
        /// </summary>
        private readonly Dictionary<string, object> propertyValues = new Dictionary<string, object>();

        /// <summary>
        /// Sentinel DateTime defaults: GetDefaultValueFromPropertyAttribute swaps a DateTime
        /// default equal to one of these three moments for today, yesterday or tomorrow relative to
        /// DateTime.Today.
        /// </summary>
        protected const string DefaultDateValueToday = "1900-01-01T00:00:00";
        protected const string DefaultDateValueYesterday = "1899-12-31T00:00:00";
        protected const string DefaultDateValueTomorrow = "1900-01-02T00:00:00";

        #region *** Exclusion Helper Attributes ***

        /// <summary>
        /// Used to set a property in the class to ForReset=False by default.
        /// </summary>
        /// <remarks></remarks>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
        protected class ExcludeFromResetToDefaultValueAttribute : Attribute
        {
            /// <summary>
            /// A marker with no data. InitializePropertyDetails only checks whether it is present,
            /// and only ResetAllPropertiesToDefafaultValue respects it; ResetPropertyToDefaultValue
            /// still resets a marked property when called by name.
            /// </summary>
            public ExcludeFromResetToDefaultValueAttribute()
            {
            }
        }

        #endregion

        #region *** Reset Helper Attributes ***

        /// <summary>
        /// Used to declare that setting the property mark with this attribute should also set the property listed in this attribute to its dafault value.
        /// </summary>
        /// <remarks></remarks>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
        protected class ResetAlsoAttribute : Attribute
        {
            private string _PropertyName;

            #region *** Declaration  ***

            /// <summary>
            /// AllowMultiple is true, so one property can name several others. The names are not
            /// checked when the details are built; ResetPropertyToDefaultValue silently skips names
            /// that have no details entry.
            /// </summary>
            public ResetAlsoAttribute(string propertyName_p)
            {
                PropertyName = propertyName_p;
            }

            #endregion

            #region *** Properties ***
            public string PropertyName
            {
                get
                {
                    return _PropertyName;
                }
                set
                {
                    _PropertyName = value;
                }
            }
            #endregion
        }

        #endregion

        #region *** Private Structures ***

        /// <summary>
        /// Contains information about a property:
        ///    default value of the property
        ///    list of other properties to reset when the parent property is reset
        /// </summary>
        /// <remarks></remarks>
        private struct PropertyDetails
        {
            /// <summary>
            /// Because PropertyDetails is a struct, dictionary lookups return copies. The list in
            /// _ResetAlsoPropertyNames is still one shared reference. In default(PropertyDetails),
            /// which GetPropertyDetails returns for unknown names, every field is null or false.
            /// </summary>
            private PropertyInfo _PropertyInfo;
            private object _DefaultValue;
            private List<string> _ResetAlsoPropertyNames;
            private bool _ExcludeFromResetAll;
            private ToStringSettingsAttribute _ToStringSettings;

            #region *** Properties ***

            public PropertyInfo PropertyInfo
            {
                get
                {
                    return _PropertyInfo;
                }
                set
                {
                    _PropertyInfo = value;
                }
            }

            public object DefaultValue
            {
                get
                {
                    return _DefaultValue;
                }
                set
                {
                    _DefaultValue = value;
                }
            }

            public List<string> ResetAlsoPropertyNames
            {
                get
                {
                    return _ResetAlsoPropertyNames;
                }
                set
                {
                    _ResetAlsoPropertyNames = value;
                }
            }

            public bool ExcludeFromResetAll
            {
                get
                {
                    return _ExcludeFromResetAll;
                }
                set
                {
                    _ExcludeFromResetAll = value;
                }
            }

            public ToStringSettingsAttribute ToStringSettings
            {
                get
                {
                    return _ToStringSettings;
                }
                set
                {
                    _ToStringSettings = value;
                }
            }
            #endregion
        }
        #endregion

        #region *** Public structures ***
        /// <summary>
        /// OnPropertyValueGet reads only Value back after the handlers run, so a handler can
        /// replace the value that a never-set property reports.
        /// </summary>
        public class ValueGetEventArgs : CancelEventArgs
        {
            private string _PropertyName;
            private object _Value;

            public ValueGetEventArgs()
            {
            }

            public string PropertyName
            {
                get
                {
                    return _PropertyName;
                }
                set
                {
                    _PropertyName = value;
                }
            }

            public object Value
            {
                get
                {
                    return _Value;
                }
                set
                {
                    _Value = value;
                }
            }
        }

        /// <summary>
        /// After handlers run, OnPropertyValueSet copies NewValue and the inherited Cancel flag
        /// back to SetValue. A handler can therefore substitute the value to store or veto the
        /// write.
        /// </summary>
        public class ValueSetEventArgs : CancelEventArgs
        {
            private string _PropertyName;
            private object _OldValue;
            private object _NewValue;

            public ValueSetEventArgs()
            {
            }

            public string PropertyName
            {
                get
                {
                    return _PropertyName;
                }
                set
                {
                    _PropertyName = value;
                }
            }

            public object OldValue
            {
                get
                {
                    return _OldValue;
                }
                set
                {
                    _OldValue = value;
                }
            }

            public object NewValue
            {
                get
                {
                    return _NewValue;
                }
                set
                {
                    _NewValue = value;
                }
            }
        }

        /// <summary>
        /// Extends the standard PropertyChanged arguments with the previous and new values, so
        /// PropertyValueChanged handlers see both.
        /// </summary>
        public class PropertyValueChangedEventArgs : PropertyChangedEventArgs
        {
            private object _OldValue;
            private object _NewValue;

            public PropertyValueChangedEventArgs(string propertyName, object oldValue, object newValue) : base(propertyName)
            {
                OldValue = oldValue;
                NewValue = newValue;
            }

            public object OldValue
            {
                get
                {
                    return _OldValue;
                }
                set
                {
                    _OldValue = value;
                }
            }

            public object NewValue
            {
                get
                {
                    return _NewValue;
                }
                set
                {
                    _NewValue = value;
                }
            }
        }
        #endregion

        #region *** Attributes ***

        /// <summary>
        /// Used to set a property in the class to support ToStringCustom.
        /// </summary>
        /// <remarks></remarks>
        public sealed class ToStringSettingsAttribute : Attribute
        {
            private string _Label;
            private bool _IncludeDefaultValue = false;
            private bool _Exclude = false;
            /// <summary>
            /// The field initializer matters for the two constructors with parameters, which do not
            /// set MaxValueStringLength; they keep this limit of 10 characters.
            /// </summary>
            private int _MaxValueStringLength = 10;

            #region *** Declaration  ***

            public ToStringSettingsAttribute()
            {
                IncludeDefaultValue = false;
                Exclude = false;
                MaxValueStringLength = 10;
                Label = null;
            }

            /// <summary>
            /// Leaves Label null, so ToString falls back to the property name as the label.
            /// </summary>
            public ToStringSettingsAttribute(bool exclude, bool includeDefaultValue = false)
            {
                Exclude = exclude;
                IncludeDefaultValue = includeDefaultValue;
            }

            /// <summary>
            /// Passing an empty label differs from null: ToString then prints the value with no
            /// "label=" prefix, whereas null prints the property name.
            /// </summary>
            public ToStringSettingsAttribute(string label, bool exclude = false, bool includeDefaultValue = false)
            {
                Label = label;
                Exclude = exclude;
                IncludeDefaultValue = includeDefaultValue;
            }
            #endregion

            #region *** Properties ***
            public string Label
            {
                get
                {
                    return _Label;
                }
                set
                {
                    _Label = value;
                }
            }
            public bool IncludeDefaultValue
            {
                get
                {
                    return _IncludeDefaultValue;
                }
                set
                {
                    _IncludeDefaultValue = value;
                }
            }
            public bool Exclude
            {
                get
                {
                    return _Exclude;
                }
                set
                {
                    _Exclude = value;
                }
            }
            public int MaxValueStringLength
            {
                get
                {
                    return _MaxValueStringLength;
                }
                set
                {
                    _MaxValueStringLength = value;
                }
            }
            #endregion
        }
        #endregion

        #region *** Class members ***

        /// <summary>
        /// Filled once by InitializePropertyDetails from the constructor, keyed by property name.
        /// Every enumeration below (reset all, raise all, ToString, Equals, GetHashCode) walks this
        /// dictionary, not propertyValues.
        /// </summary>
        private readonly Dictionary<string, PropertyDetails> propertyDetailStore = new Dictionary<string, PropertyDetails>();

        /// <summary>
        /// Backing delegates for the four public events; each is null while it has no subscribers.
        /// The custom add and remove accessors update them.
        /// </summary>
        private PropertyValueGetEventHandler PropertyValueGetEvent;
        private PropertyValueSetEventHandler PropertyValueSetEvent;
        private PropertyChangedEventHandler PropertyChangedEvent;
        private PropertyValueChangedEventHandler PropertyValueChangedEvent;
        #endregion

        #region *** Constructors ***

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyChangedNotifyingBase"/> class.
        /// </summary>
        /// <remarks></remarks>
        protected PropertyChangedNotifyingBase()
        {
            // GetType() returns the most derived type here, so the properties of the concrete
            // subclass are recorded before any derived constructor body runs.
            InitializePropertyDetails();
        }
        #endregion

        #region *** Value Get Methods ***
        /// <summary>
        /// With CallerMemberName, a property getter can call GetValue() with no argument and the
        /// getter's own property name is passed. This overload always reads the value as a string.
        /// </summary>
        protected string GetValue([CallerMemberName] string propertyName = "")
        {
            return GetValue<string>(propertyName);
        }
        /// <summary>
        /// Returns the stored value converted to TValue if one exists. Otherwise it returns the
        /// recorded default, which PropertyValueGet handlers may replace first.
        /// </summary>
        protected TValue GetValue<TValue>([CallerMemberName] string propertyName = "")
        {

            object value_l = null;
            // The default is computed even when a stored value exists, because the conversion
            // branches below use it as a fallback.
            TValue defaultValue_l = GetDefaultValue<TValue>(propertyName);
            if (propertyValues.TryGetValue(propertyName, out value_l))
            {
                // Enum.ToObject accepts either a boxed enum or an integral value. For example, a
                // stored int 2 comes back as the enum member whose underlying value is 2, even
                // without a direct cast.
                if (typeof(TValue).IsEnum)
                {
                    // read http://stackoverflow.com/questions/9109505/textboxbinding-with-enum-datatype-to-object-property-woes/9122018#9122018
                    object result_l = Enum.ToObject(typeof(TValue), value_l);
                    return (TValue)result_l;
                }
                else if (JF_Tools.CTypeTry<TValue>(value_l, ref defaultValue_l))
                {
                    // When CTypeTry reports success, the returned value is whatever it left in
                    // defaultValue_l through the ref parameter.
                    return defaultValue_l;
                }
                else
                {
                    // If the stored value could not be converted, the default is put through
                    // Convert.ChangeType. If that throws, default(TValue) is returned, for example
                    // 0 for int or null for string.
                    try
                    {
                        return (TValue)Convert.ChangeType(defaultValue_l, typeof(TValue));
                    }
                    catch (Exception ex)
                    {
                        return default(TValue);
                    }
                }
            }
            else
            {
                // This is the only path that raises PropertyValueGet, and it runs for never-set
                // properties only. The handler's possibly replaced object is converted back to
                // TValue with the Visual Basic generic conversion.
                object tmpObj = defaultValue_l;
                OnPropertyValueGet(propertyName, ref tmpObj);
                defaultValue_l = Conversions.ToGenericParameter<TValue>(tmpObj);
                return defaultValue_l;
            }
        }
        #endregion

        #region *** Value Set Methods ***
        /// <summary>
        /// propertyName comes last because of CallerMemberName, so a setter can call
        /// SetValue(value) alone. Names with no details entry are still stored, with a null assumed
        /// old value.
        /// </summary>
        protected void SetValue(object newValue, bool forcePropertyChangedEvent = false, [CallerMemberName] string propertyName = "")
        {
            object oldValue = null;
            PropertyDetails property;

            // The old value of a never-set property is its recorded default. For example, an int
            // property with [DefaultValue(5)] reports oldValue 5 on its first set.
            if (!propertyValues.TryGetValue(propertyName, out oldValue))
            {
                property = GetPropertyDetails(propertyName);
                oldValue = property.DefaultValue;
            }
            bool cancelSet = default(bool);
            // Handlers may rewrite newValue or set cancelSet. A cancelled set leaves
            // propertyValues untouched and raises no change events.
            OnPropertyValueSet(propertyName, oldValue, ref newValue, ref cancelSet);
            if (!cancelSet)
            {
                // The value stored is the one after handler changes, and the same value is passed
                // on to the change notification.
                PropertyValueAddOrUpdate(propertyName, newValue);
                // object.Equals compares boxed values by value, so setting 5 over a stored 5
                // counts as unchanged. The non-short-circuit | evaluates both sides, which has no
                // effect here because neither has side effects.
                if (!object.Equals(oldValue, newValue) | forcePropertyChangedEvent)
                {
                    OnPropertyValueChanged(propertyName, oldValue, newValue);
                }
            }
        }
        #endregion

        #region *** Helper Methods ***

        /// <summary> 
        /// Adds or updates the stored value of a property
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <remarks></remarks>
        private void PropertyValueAddOrUpdate(string propertyName, object value)
        {
            // Explicit add or update keeps the first write and later overwrites on the same key
            // without a duplicate-key exception.
            if (propertyValues.ContainsKey(propertyName))
                propertyValues[propertyName] = value;
            else
                propertyValues.Add(propertyName, value);
        }

        /// <summary>
        /// Resets the value of this property (PropertyName) and all the porperties that are mark to be reset when this property is reset
        /// </summary>
        /// <param name="propertyName"></param>
        /// <remarks></remarks>
        public void ResetPropertyToDefaultValue(string propertyName)
        {
            // Starts the recursion with an empty visited set; the set is what keeps ResetAlso
            // cycles from recursing forever.
            ResetPropertyToDefaultValue(propertyName, new HashSet<string>());
        }

        private void ResetPropertyToDefaultValue(string propertyName, HashSet<string> visited)
        {
            PropertyDetails property;
            property = default(PropertyDetails);
            // Add returns false for a name already seen. For example, if A lists B and B lists A,
            // resetting A resets B, then the call for A from B stops at once. A name is marked
            // visited even when it has no details entry.
            if (visited.Add(propertyName) && propertyDetailStore.TryGetValue(propertyName, out property))
            {
                // Set this property to its default value
                SetValue(property.DefaultValue, true, propertyName);

                // Reset the properties that are marked to be reset when this property is reset
                foreach (string propName in property.ResetAlsoPropertyNames)
                   ResetPropertyToDefaultValue(propName, visited);
            }
        }

        /// <summary>
        /// Resets the value of all the properties NOT marked (ExcludeResetAll) as excluded
        /// </summary>
        /// <remarks></remarks>
        public void ResetAllPropertiesToDefafaultValue()
        {
            // Resets each recorded property that lacks the exclusion marker, passing true for
            // forcePropertyChangedEvent. ResetAlso links are not followed here, since every
            // non-excluded property is visited directly anyway.
            foreach (KeyValuePair<string, PropertyDetails> kvp in propertyDetailStore)
            {
                PropertyDetails value = kvp.Value;
                if (value.ExcludeFromResetAll == false)
                    SetValue(value.DefaultValue, true, kvp.Key);
            }

 

        }

        /// <summary>
        /// Initializes the dictionary that will be used to get detail info about the class properties
        /// </summary>
        /// <remarks></remarks>
        private void InitializePropertyDetails()
        {
            // Clearing first makes the store reflect only this scan. Dictionary.Add below throws
            // if the reflected properties contain a repeated name.
            propertyDetailStore.Clear();

            // Only public instance properties of the runtime type and its bases are recorded.
            // Static and non-public properties get no details, so they have no default, reset or
            // ToString entry.
            foreach (PropertyInfo propertyInfo_p in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty))
            {
                // Initialize some helper values
                var DefaultValueFromAttribute = GetDefaultValueFromPropertyAttribute(propertyInfo_p);
                // Copying into a List runs the yield-based GetResetAlsoPropertyNames iterator once
                // now, so the stored list does not read attributes again on each reset.
                var ResetAlsoPropertyNames = new List<string>(GetResetAlsoPropertyNames(propertyInfo_p));
                bool ExcludeFromResetAll = GetExcludeFromResetAllFromPropertyAttribute(propertyInfo_p);
                ToStringSettingsAttribute ToStringSettings = GetToStringSettingsFromPropertyAttribute(propertyInfo_p);

                // Add info about the current property to the dictionary
                propertyDetailStore.Add(propertyInfo_p.Name, new PropertyDetails() { PropertyInfo = propertyInfo_p
                    , DefaultValue = DefaultValueFromAttribute
                    , ResetAlsoPropertyNames = ResetAlsoPropertyNames
                    , ExcludeFromResetAll = ExcludeFromResetAll
                    , ToStringSettings = ToStringSettings });

            }

        }

        /// <summary>
        /// Fetches the property default value from PropertyInfo
        /// </summary>
        [DebuggerStepThrough()]
        private object GetDefaultValueFromPropertyAttribute(PropertyInfo propertyInfo)
        {
            // Only the first DefaultValueAttribute is read, with inherit set to false on the
            // property lookup.
            var customAttributes = propertyInfo.GetCustomAttributes(typeof(System.ComponentModel.DefaultValueAttribute), false);

            if (customAttributes.Length > 0)
            {
                System.ComponentModel.DefaultValueAttribute defaultValue = null;
                if (JF_Tools.CTypeTry<System.ComponentModel.DefaultValueAttribute>(customAttributes[0], ref defaultValue))
                {
                    // NOTE: if the property is of type DateTime and the default value (DefaultValue.Value) is of type DateTime we're doing the following
                    //       if the date is Today or Yesterday or tomorrow we get these dates instead of the one set
                    if (propertyInfo.PropertyType == typeof(DateTime) & defaultValue.Value is DateTime)
                    {
                        var defaultDateTimeValue = Conversions.ToDate(defaultValue.Value);
                        var dateValue = defaultDateTimeValue;
                        // The comparison happens while the details are built in the constructor,
                        // so "today" means the date when the instance was created, not when it is
                        // read later.
                        if (DateTime.Compare(dateValue, Conversions.ToDate(DefaultDateValueToday)) == 0)
                            return DateTime.Today;
                        else if (DateTime.Compare(dateValue, Conversions.ToDate(DefaultDateValueYesterday)) == 0)
                            return DateTime.Today.AddDays(-1);
                        else if (DateTime.Compare(dateValue, Conversions.ToDate(DefaultDateValueTomorrow)) == 0)
                            return DateTime.Today.AddDays(1);
                        else
                            return defaultDateTimeValue;
                    }
                    else
                    {
                        try
                        {

                            // Converts the attribute value to the property type. For example,
                            // [DefaultValue(5)] on a long property stores a boxed long 5 rather
                            // than an int. Without this, a later object.Equals against a stored
                            // long 5 would be false.
                            if (propertyInfo.PropertyType.IsEnum)
                                return Enum.ToObject(propertyInfo.PropertyType, defaultValue.Value);
                            else
                                return Convert.ChangeType(defaultValue.Value, propertyInfo.PropertyType);
                        }
                        catch (Exception ex)
                        {
                            // If the conversion throws, the raw attribute value is kept as the
                            // default, even though its type differs from the property type.
                            return defaultValue.Value;
                        }
                    }
                }
            }

            // Without a usable attribute, an enum defaults to the first entry that Enum.GetValues
            // returns, and a primitive defaults to its zero value (0, false, '\0'). Every other
            // type gets null, including string, decimal and DateTime, since those are not
            // primitives.
            if (propertyInfo.PropertyType.IsEnum)
            {
                return Enum.GetValues(propertyInfo.PropertyType).GetValue(0);
            }
            else if (propertyInfo.PropertyType.IsPrimitive)
            {
                return Activator.CreateInstance(propertyInfo.PropertyType);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Fetches the value of 'ExcludeFromResetAll' attribute of a property 
        /// An attribute of type 'ExcludeFromResetAll' indicates that the property should be exluded when ResetAll is called
        /// </summary>
        /// <remarks></remarks>
        private bool GetExcludeFromResetAllFromPropertyAttribute(PropertyInfo propertyInfo)
        {
            // Only the marker's presence on the property itself is checked; inherit is false on
            // this lookup.
            return propertyInfo.GetCustomAttributes(typeof(ExcludeFromResetToDefaultValueAttribute), false).Length > 0;
        }

        /// <summary>
        /// Fetches the value of 'ResetAlso' attribute of a property 
        ///    An attribute of type 'ResetAlso' indicates that when such property is reset, this property should also be reset
        /// </summary>
        /// <remarks></remarks>
        private IEnumerable<string> GetResetAlsoPropertyNames(PropertyInfo propertyInfo)
        {
            // Yields one name per ResetAlso attribute on the property, in the order reflection
            // returns the attributes.
            foreach (ResetAlsoAttribute resetAlso in propertyInfo.GetCustomAttributes(typeof(ResetAlsoAttribute), false))
                yield return resetAlso.PropertyName;
        }

        private ToStringSettingsAttribute GetToStringSettingsFromPropertyAttribute(PropertyInfo propertyInfo)
        {
            // If a property has no settings attribute, it gets a fresh default instance: not
            // excluded, labelled with the property name, and values cut at 10 characters.
            var customAttributes = propertyInfo.GetCustomAttributes(typeof(ToStringSettingsAttribute), false);

            if (customAttributes.Length > 0)
            {
                return (ToStringSettingsAttribute)customAttributes[0];
            }
            else
            {
                return new ToStringSettingsAttribute();
            }
        }

        /// <summary>
        /// Unknown property names yield default(TValue). Known names pass the recorded default to
        /// CTypeTryDefault, and its return value is the result.
        /// </summary>
        protected TValue GetDefaultValue<TValue>(string propertyName)
        {
            TValue retVal;
            retVal = default(TValue);
            PropertyDetails propertyDetail;
            propertyDetail = default(PropertyDetails);

            if (propertyDetailStore.TryGetValue(propertyName, out propertyDetail))
            {
                return JF_Tools.CTypeTryDefault<TValue>(propertyDetail.DefaultValue, ref retVal);
            }
            else
            {
                return retVal;
            }
        }

        /// <summary>
        /// Returns default(PropertyDetails) for unknown names, so callers see a null DefaultValue
        /// instead of an exception.
        /// </summary>
        private PropertyDetails GetPropertyDetails(string propertyName)
        {
            if (propertyDetailStore.ContainsKey(propertyName))
            {
                return propertyDetailStore[propertyName];
            }
            else
            {
                return default(PropertyDetails);
            }
        }
        #endregion

        #region *** Event raisers ***
        /// <summary>
        /// The null check skips creating the argument object when no one listens. Every handler
        /// shares one args instance, so the last one to assign Value decides the result.
        /// </summary>
        protected virtual void OnPropertyValueGet(string propertyName, ref object value)
        {
            if (PropertyValueGetEvent != null)
            {
                var args = new ValueGetEventArgs() { PropertyName = propertyName, Value = value };
                PropertyValueGetEvent?.Invoke(this, args);
                value = args.Value;
            }
        }
        public event PropertyValueGetEventHandler PropertyValueGet
        {
            add
            {
                // Lock-free subscribe: combine with the handler read earlier and publish only if
                // the field still holds that delegate. If another thread changed it meanwhile,
                // CompareExchange returns the newer delegate and the loop retries on it. The other
                // three event accessors use the same pattern, with Delegate.Remove for
                // unsubscribing.
                PropertyValueGetEventHandler handler = PropertyValueGetEvent;
                PropertyValueGetEventHandler assumed;
                do
                {
                    assumed = handler;
                    var combined = (PropertyValueGetEventHandler)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref PropertyValueGetEvent, combined, assumed);
                }
                while (handler != (object)assumed);
            }
            remove
            {
                PropertyValueGetEventHandler handler = PropertyValueGetEvent;
                PropertyValueGetEventHandler assumed;
                do
                {
                    assumed = handler;
                    var removed = (PropertyValueGetEventHandler)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref PropertyValueGetEvent, removed, assumed);
                }
                while (handler != (object)assumed);
            }
        }

        /// <summary>
        /// Without subscribers, newValue and cancelSet pass through unchanged, so SetValue stores
        /// the caller's value.
        /// </summary>
        protected virtual void OnPropertyValueSet(string propertyName, object oldValue, ref object newValue, ref bool cancelSet)
        {
            if (PropertyValueSetEvent != null)
            {
                var args = new ValueSetEventArgs() { PropertyName = propertyName, OldValue = oldValue, NewValue = newValue };
                PropertyValueSetEvent?.Invoke(this, args);
                newValue = args.NewValue;
                cancelSet = args.Cancel;
            }

        }
        public event PropertyValueSetEventHandler PropertyValueSet
        {
            add
            {
                PropertyValueSetEventHandler handler = PropertyValueSetEvent;
                PropertyValueSetEventHandler assumed;
                do
                {
                    assumed = handler;
                    var combined = (PropertyValueSetEventHandler)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref PropertyValueSetEvent, combined, assumed);
                }
                while (handler != (object)assumed);
            }
            remove
            {
                PropertyValueSetEventHandler handler = PropertyValueSetEvent;
                PropertyValueSetEventHandler assumed;
                do
                {
                    assumed = handler;
                    var removed = (PropertyValueSetEventHandler)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref PropertyValueSetEvent, removed, assumed);
                }
                while (handler != (object)assumed);
            }
        }

        /// <summary>
        /// Old and new values are the same current value, read through GetValue&lt;object&gt;.
        /// raiseEvenIfValueNotChanged is therefore needed, or the equality check in
        /// OnPropertyValueChanged would suppress every event. Reading a never-set property this way
        /// also raises PropertyValueGet.
        /// </summary>
        public void RaisePropertyChangedForAllProprties()
        {
            foreach (KeyValuePair<string, PropertyDetails> kvp in propertyDetailStore)
            {
                var propertyName = kvp.Key;
                object newPropValue = GetValue<object>(propertyName);
               OnPropertyValueChanged(propertyName, newPropValue, newPropValue, raiseEvenIfValueNotChanged: true);
            }
        }

        /// <summary>
        /// The equality check is repeated here for callers other than SetValue. PropertyChanged is
        /// raised before PropertyValueChanged.
        /// </summary>
        protected void OnPropertyValueChanged(string propertyName, object oldValue, object newValue, bool raiseEvenIfValueNotChanged = false)
        {
            if (raiseEvenIfValueNotChanged | !object.Equals(oldValue, newValue))
            {
                if (PropertyChangedEvent != null)
                {
                    PropertyChangedEventArgs e1 = new PropertyChangedEventArgs(propertyName);
                    // Copying the delegate to a local before the call means a handler removed on
                    // another thread after the check cannot leave a null to invoke.
                    PropertyChangedEventHandler handler1 = PropertyChangedEvent;
                    if (handler1 != null)
                        handler1(this, e1);
                }

                if (PropertyValueChangedEvent != null)
                {
                    var args = new PropertyValueChangedEventArgs(propertyName, oldValue, newValue);
                    var handler = PropertyValueChangedEvent;
                    if (handler != null)
                        handler(this, args);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler = PropertyChangedEvent;
                PropertyChangedEventHandler assumed;
                do
                {
                    assumed = handler;
                    var combined = (PropertyChangedEventHandler)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, combined, assumed);
                }
                while (handler != (object)assumed);
            }
            remove
            {
                PropertyChangedEventHandler handler = PropertyChangedEvent;
                PropertyChangedEventHandler assumed;
                do
                {
                    assumed = handler;
                    var removed = (PropertyChangedEventHandler)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, removed, assumed);
                }
                while (handler != (object)assumed);
            }
        }

        public event PropertyValueChangedEventHandler PropertyValueChanged
        {
            add
            {
                PropertyValueChangedEventHandler handler = PropertyValueChangedEvent;
                PropertyValueChangedEventHandler assumed;
                do
                {
                    assumed = handler;
                    var combined = (PropertyValueChangedEventHandler)Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref PropertyValueChangedEvent, combined, assumed);
                }
                while (handler != (object)assumed);
            }
            remove
            {
                PropertyValueChangedEventHandler handler = PropertyValueChangedEvent;
                PropertyValueChangedEventHandler assumed;
                do
                {
                    assumed = handler;
                    var removed = (PropertyValueChangedEventHandler)Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref PropertyValueChangedEvent, removed, assumed);
                }
                while (handler != (object)assumed);
            }
        }
        #endregion

        #region ***ToString Methods***
        /// <summary>
        /// By default, only properties that differ from their recorded default, or that opt in
        /// through IncludeDefaultValue, appear in the text.
        /// </summary>
        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// Builds "label=value" pairs joined by "; ". For example, a Code property holding
        /// "abcdefghijkl" with a default of null and default settings gives "Code=abcdefghij".
        /// </summary>
        public string ToString(bool includePropertiesWithDefaultValues)
        {
            var sb = new StringBuilder();
            foreach (KeyValuePair<string, PropertyDetails> kvp in propertyDetailStore)
            {
                string propertyName = kvp.Key;
                PropertyDetails propertyDetails = kvp.Value;
                var toStringSettings = propertyDetails.ToStringSettings;
                if (toStringSettings.Exclude == false)
                {
                    var label = toStringSettings.Label ?? propertyName;
                    object newPropValue = GetValue<object>(propertyName);
                    // A property is shown if its settings opt in, if the caller asked for
                    // defaults, or if its current value does not equal the recorded default under
                    // object.Equals.
                    if (toStringSettings.IncludeDefaultValue || (includePropertiesWithDefaultValues || !object.Equals(newPropValue, propertyDetails.DefaultValue)))
                    {
                        if (sb.Length > 0)
                            sb.Append("; ");

                        // A bool property contributes only its label, whatever its value. With the
                        // default filter, that usually means it appears only when it differs from
                        // its default.
                        if (kvp.Value.PropertyInfo.PropertyType == typeof(bool))
                            sb.Append(label);
                        else
                        {
                            var strNewPropValue = string.Format("{0}", newPropValue);
                            // Strings.Left cuts the text to MaxValueStringLength characters;
                            // shorter text passes unchanged.
                            if (strNewPropValue.Length > toStringSettings.MaxValueStringLength)
                                strNewPropValue = Strings.Left(strNewPropValue, toStringSettings.MaxValueStringLength);

                            // An empty label prints the bare value. A null label never reaches
                            // here, because it was replaced by the property name above.
                            if (!string.IsNullOrEmpty(label))
                            {
                                sb.AppendFormat("{0}={1}", label, strNewPropValue);
                            }
                            else
                                sb.AppendFormat("{0}", strNewPropValue);
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Compares every property recorded for this instance, reading both sides through the
        /// string GetValue overload. Properties are therefore compared by their string form, and
        /// never-set ones on either side raise PropertyValueGet. Only this instance's property
        /// names are checked.
        /// </summary>
        protected bool Equals(PropertyChangedNotifyingBase other)
        {
            foreach (KeyValuePair<string, PropertyDetails> kvp in propertyDetailStore)
            {
                string propertyName = kvp.Key;
                string value = GetValue(propertyName);
                string otherValue = other.GetValue(propertyName);
                // Two nulls are equal and are skipped. Otherwise object.Equals on the two strings
                // decides, and one mismatch returns false at once.
                if (value != null || otherValue != null)
                {
                    if (!object.Equals(value, otherValue))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Null, the same reference, and non-PropertyChangedNotifyingBase objects are settled here,
        /// so the protected overload always receives a non-null instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(null, obj))
                return false;
            else if (object.ReferenceEquals(this, obj))
                return true;
            else
            {
                PropertyChangedNotifyingBase propertyChangedNotifyingClass = obj as PropertyChangedNotifyingBase;
                if (propertyChangedNotifyingClass != null)
                    return Equals(propertyChangedNotifyingClass);
                else
                    return false;
            }
        }

        /// <summary>
        /// Mixes the string form of each non-null property value, read the same way Equals reads
        /// it, so properties that Equals treats as null do not change the hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 0;

            foreach (KeyValuePair<string, PropertyDetails> kvp in propertyDetailStore)
            {
                string propertyName = kvp.Key;
                string value = GetValue(propertyName);
                // The multiply is done in long and reduced modulo 2147483647 before the cast, so
                // it cannot overflow int. For example, a running hash of 10 becomes 3970, which is
                // then XORed with the next string's hash code.
                if (value != null)
                    hashCode = ((int)(hashCode * 397L % 2147483647L)) ^ value.GetHashCode();
            }
            return hashCode;
        }

        /// <summary>
        /// object.Equals handles null on either side before calling the virtual Equals, so
        /// comparing with a null operand does not throw.
        /// </summary>
        public static bool operator ==(PropertyChangedNotifyingBase left, PropertyChangedNotifyingBase right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(PropertyChangedNotifyingBase left, PropertyChangedNotifyingBase right)
        {
            return !object.Equals(left, right);
        }
        #endregion

    }
}
