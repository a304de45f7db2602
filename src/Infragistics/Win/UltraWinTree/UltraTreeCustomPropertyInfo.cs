using System;
using System.Drawing;

using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTree
{
    #region UltraTreeCustomPropertyInfo class
    /// <summary>
    /// UltraTreeCustomPropertyInfo is a class that represents information about a custom
    /// tree property that can be provided by application styling: its identifier, name,
    /// type, default values, corresponding PropertyIds value and description.
    /// </summary>
    internal class UltraTreeCustomPropertyInfo : IComparable
    {
        #region Member Variables

        private UltraTreeApplicationStylingCustomProperty identifier;
        private string name = string.Empty;
        private System.Type type;
        private object unresolvedDefaultValue;
        private object ultimateDefaultValue;
        private AppStyleProperty appStyleProperty;
        private PropertyIds propertyId = PropertyIds.ExpansionIndicatorColor;

        private string description = string.Empty;

        #endregion // Member Variables

        #region Constructor
        /// <summary>
        /// Each argument is stored as given; no value is checked or copied here, so a null name or
        /// type passes through to the AppStyleProperty built later.
        /// </summary>
        public UltraTreeCustomPropertyInfo(UltraTreeApplicationStylingCustomProperty identifier, string name, System.Type type, object unresolvedDefaultValue, object ultimateDefaultValue, PropertyIds propertyId, string description)
        {
            this.identifier = identifier;
            this.name = name;
            this.type = type;
            this.unresolvedDefaultValue = unresolvedDefaultValue;
            this.ultimateDefaultValue = ultimateDefaultValue;
            this.propertyId = propertyId;

            this.description = description;
        }
        #endregion // Constructor
        #region Properties
        /// <summary>
        /// Returns UltraTreeApplicationStylingCustomProperty enum value.
        /// </summary>
        public UltraTreeApplicationStylingCustomProperty Identifier
        {
            get
            {
                return this.identifier;
            }
        }

        /// <summary>
        /// Returns AppearancePropertyName.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
        }

        /// <summary>
        /// The type of the property. Typically System.Drawing.Color or Infragistics.Win.DefaultableBoolean.
        /// </summary>
        public System.Type Type
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// The un-resolved default value of the property. That is, the value that would be returned by UltraControlBase or the ComponentRole for this property.
        /// </summary>
        public object UnresolvedDefaultValue
        {
            get
            {
                return this.unresolvedDefaultValue;
            }
        }

        /// <summary>
        /// The 'real' default value of the property that will be used if no other value is provided by AppStyling or the deprecated Overload based appearance logic.
        /// </summary>
        public object UltimateDefaultValue
        {
            get
            {
                return this.ultimateDefaultValue;
            }
        }

        /// <summary>
        /// The AppStyleProperty that corresponds to this property (used for app styled properties)
        /// </summary>
        public AppStyleProperty AppStyleProperty
        {
            get
            {
                // The AppStyleProperty is built lazily on first read and then reused, so every
                // caller shares one instance per info object.
                if (null == this.appStyleProperty)
                {
                    // A null converter is passed on purpose through a typed local.
                    AppStylePropertyConverter converter = null;

                    this.appStyleProperty = new AppStyleProperty(this.Name, this.Type, converter);
                    // The unresolved default, not the ultimate one, is published as the style
                    // default, so a style sees the same value the control reports when nothing is
                    // set.
                    this.appStyleProperty.DefaultValue = this.unresolvedDefaultValue;
                    this.appStyleProperty.Description = this.description;
                }

                return this.appStyleProperty;
            }
        }

        /// <summary>
        /// The PropertyIds identifier that corresponds to the property
        /// </summary>
        public PropertyIds PropertyId
        {
            get
            {
                return this.propertyId;
            }
        }
        #endregion // Properties

        #region Methods

        #region ToName

        public static string ToName(UltraTreeApplicationStylingCustomProperty value)
        {
            return value.ToString();
        }
        #endregion // ToName

        #region ToInteger

        public static int ToInteger(UltraTreeApplicationStylingCustomProperty value)
        {
            return (int)value;
        }
        #endregion // ToInteger

        #region CacheProperty
        /// <summary>
        /// Merges the value held by the tree's ComponentRole with the control's own value and both
        /// defaults, keyed by the enum's integer value, and returns what the role decides to cache.
        /// </summary>
        public object CacheProperty(UltraTree treeControl, object actualPropertyValue)
        {
            object result = null;
            ComponentRole role = treeControl.ComponentRole;

            // When the role has no entry for this name, null is passed as the existing value
            // rather than calling GetProperty.
            object existingValue = role.HasProperty(this.Name) ? role.GetProperty(this.Name) : null;

            result = role.CachePropertyValue(existingValue, actualPropertyValue, this.UnresolvedDefaultValue, this.UltimateDefaultValue, UltraTreeCustomPropertyInfo.ToInteger(this.Identifier));

            return result;
        }
        #endregion // CacheProperty

        #endregion // Methods

        #region IComparable interface
        /// <summary>
        /// Orders infos by the integer value of their identifier, so sorting follows enum
        /// declaration values.
        /// </summary>
        int IComparable.CompareTo(object value)
        {
            // Validate the parameter that was passed in.
            UltraTreeCustomPropertyInfo info = value as UltraTreeCustomPropertyInfo;

            // A null or foreign object throws instead of returning an order.
            if (null == info)
                throw new ArgumentException("UltraTreeCustomPropertyInfo's IComparable.CompareTo method called with an invalid object");

            // do the reference equal check first for speed
            if (value == this)
                return 0;

            int valueInt = UltraTreeCustomPropertyInfo.ToInteger(info.Identifier);
            int thisInt = UltraTreeCustomPropertyInfo.ToInteger(this.Identifier);

            // Equal identifiers on distinct instances compare as 1, never 0; this only holds as a
            // sort order because each identifier appears once in the collection.
            if (thisInt >= valueInt)
                return 1;
            else
                return -1;
        }
        #endregion IComparable interface
    }
    #endregion // UltraTreeCustomPropertyInfo class
}
