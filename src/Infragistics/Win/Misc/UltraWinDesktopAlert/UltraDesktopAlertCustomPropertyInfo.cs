using System;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Shared;

namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
    /// <summary>
    /// Utility class that provides additional metadata for custom properties.
    /// </summary>
    internal class UltraDesktopAlertCustomPropertyInfo : IComparable
    {
        private UltraDesktopAlertApplicationStylingCustomProperty identifier;
        private string name = String.Empty;
        private string description = String.Empty;
        private Type type;
        private object unresolvedDefaultValue;
        private object ultimateDefaultValue;
        private AppStyleProperty appStyleProperty;

        private DesktopAlertPropertyIds propertyId;

        public UltraDesktopAlertCustomPropertyInfo(UltraDesktopAlertApplicationStylingCustomProperty identifier, string name, Type type, object unresolvedDefaultValue, object ultimateDefaultValue, DesktopAlertPropertyIds propertyId, string description)
        {
            this.identifier = identifier;
            this.name = name;
            this.type = type;
            this.unresolvedDefaultValue = unresolvedDefaultValue;
            this.ultimateDefaultValue = ultimateDefaultValue;
            this.propertyId = propertyId;
            this.description = description;
        }

        /// <summary>
        /// Returns the enum value for this property.
        /// </summary>
        public UltraDesktopAlertApplicationStylingCustomProperty Identifier
        {
            get { return this.identifier; }
        }

        /// <summary>
        /// Returns the name of this property.
        /// </summary>
        public string Name
        {
            get { return this.name; }
        }

        public string Description
        {
            get { return this.description; }
        }

        public Type Type
        {
            get { return this.type; }
        }

        public object UnresolvedDefaultValue
        {
            get { return this.unresolvedDefaultValue; }
        }

        public object UltimateDefaultValue
        {
            get { return this.ultimateDefaultValue; }
        }

        /// <summary>
        /// Returns an <see cref="AppStyleProperty"/> that can be used to populate <see cref="UIRoleDefinition.Properties"/> and <see cref="ComponentRoleDefinition.CustomProperties"/>
        /// </summary>
        public AppStyleProperty AppStyleProperty
        {
            // The converter is left null and the description comes from the info; the property
            // object is built once and then shared.
            get
            {
                if (this.appStyleProperty == null)
                {
                    AppStylePropertyConverter converter = null;
                    this.appStyleProperty = new AppStyleProperty(this.Name, this.Type, converter);
                    // The unresolved default is stored, not the ultimate one, so an unset style
                    // value still resolves through the normal fallback chain.
                    this.appStyleProperty.DefaultValue = this.unresolvedDefaultValue;
                    this.appStyleProperty.Description = this.description;
                }

                return this.appStyleProperty;
            }
        }

        /// <summary>
        /// Returns a public identifier for the property which can be used to configure customized resolution orders.
        /// </summary>
        public DesktopAlertPropertyIds PropertyId
        {
            get { return this.propertyId; }
        }

        /// <summary>
        /// Converts a value to its friendly name counterpart.
        /// </summary>
        public static string ToName(UltraDesktopAlertApplicationStylingCustomProperty value)
        {
            return value.ToString();
        }

        /// <summary>
        /// Converts a value to its integral counterpart.
        /// </summary>
        public static int ToInteger(UltraDesktopAlertApplicationStylingCustomProperty value)
        {
            return (int)value;
        }

        /// <summary>
        /// Returns a cachable value
        /// </summary>
        /// <param name="desktopAlert"></param>
        /// <param name="actualPropertyValue">The actual property value (for complexity).</param>
        /// <returns></returns>
        public object CacheProperty(UltraDesktopAlert desktopAlert, object actualPropertyValue)
        {
            object cachableValue = null;

            // A property not present on the current style is passed as null, letting
            // CachePropertyValue fall back to the actual value and the defaults.
            ComponentRole role = desktopAlert.ComponentRole;
            object currentPropertyValue = role.HasProperty(this.Name) ? role.GetProperty(this.Name) : null;
            // The identifier's integer value is the cache slot, matching the lookup in
            // UltraDesktopAlertRole.GetPropertyValue.
            cachableValue = role.CachePropertyValue(currentPropertyValue,
                actualPropertyValue, this.UnresolvedDefaultValue, this.UltimateDefaultValue,
                UltraDesktopAlertCustomPropertyInfo.ToInteger(this.Identifier));

            return cachableValue;
        }



        #region IComparable Members

        int System.IComparable.CompareTo(object value)
        {
            UltraDesktopAlertCustomPropertyInfo info = value as UltraDesktopAlertCustomPropertyInfo;
            if (null == info)
                throw new ArgumentException("UltraDesktopAlertCustomPropertyInfo's IComparable.CompareTo method called with an invalid object");

            // Only the same instance compares as 0; distinct infos with equal identifiers return 1
            // in both directions.
            if (value == this)
                return 0;

            int rightVal = UltraDesktopAlertCustomPropertyInfo.ToInteger(info.Identifier);
            int leftVal = UltraDesktopAlertCustomPropertyInfo.ToInteger(this.Identifier);

            if (leftVal < rightVal)
                return -1;
            else
                return 1;
        }

        #endregion

    }
}
