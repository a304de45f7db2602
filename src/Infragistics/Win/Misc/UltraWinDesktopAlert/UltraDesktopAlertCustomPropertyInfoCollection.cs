/*
 * Builds one metadata entry for every member of UltraDesktopAlertApplicationStylingCustomProperty
 * and keeps the entries ordered by each member's integer value. The constructor runs Populate,
 * which creates each entry with its type, defaults and description and then sorts the list with
 * this class as the IComparer. UltraDesktopAlertRole holds a single lazily created instance. It
 * takes the instance's Count as the role's property-cache size, reads entries through the enum
 * indexer when a property is not cached yet, and publishes AppStyleProperties as the component's
 * custom properties.
 */
using System;
using System.Collections;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
	/// <summary>
	/// A collection of <see cref="UltraDesktopAlertCustomPropertyInfo"/> elements that are sortable by <see cref="UltraDesktopAlertApplicationStylingCustomProperty"/>.
	/// </summary>
    internal class UltraDesktopAlertCustomPropertyInfoCollection : CollectionBase, IComparer
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="UltraDesktopAlertCustomPropertyInfoCollection"/> class.
		/// </summary>
        public UltraDesktopAlertCustomPropertyInfoCollection()
        {
            // Populate has to run here because every indexer reads InnerList directly and expects
            // it to be filled and sorted already.
            this.Populate();
        }
        /// <summary>
        /// Indexer accepting an <see cref="UltraDesktopAlertApplicationStylingCustomProperty"/>.
        /// </summary>
        /// <param name="property"><see cref="UltraDesktopAlertApplicationStylingCustomProperty"/> to resolve to a <see cref="UltraDesktopAlertCustomPropertyInfo"/> instance.</param>
        /// <returns>A <see cref="UltraDesktopAlertCustomPropertyInfo"/> element.</returns>
        public UltraDesktopAlertCustomPropertyInfo this[UltraDesktopAlertApplicationStylingCustomProperty property]
        {
            get
            {
                // The enum's integer value is used as the list position, so this finds the right
                // entry only while the members are numbered 0, 1, 2 and so on without gaps. For
                // example, after the sort the member with value 1 sits at index 1. A value past
                // the end throws from ArrayList.
                int val = UltraDesktopAlertCustomPropertyInfo.ToInteger(property);
                return this.InnerList[val] as UltraDesktopAlertCustomPropertyInfo;
            }
        }

        /// <summary>
        /// Indexer accepting an <see cref="UltraDesktopAlertCustomPropertyInfo"/> index.
        /// </summary>
        /// <param name="index">The index of the <see cref="UltraDesktopAlertCustomPropertyInfo"/> to return.</param>
        /// <returns>A <see cref="UltraDesktopAlertCustomPropertyInfo"/> element.</returns>
        public UltraDesktopAlertCustomPropertyInfo this[int index]
        {
            get
            {
                return this.InnerList[index] as UltraDesktopAlertCustomPropertyInfo;
            }
        }

        /// <summary>
        /// Indexer accepting a <see cref="DesktopAlertPropertyIds"/>.
        /// </summary>
        public UltraDesktopAlertCustomPropertyInfo this[DesktopAlertPropertyIds property]
        {
            get 
            {
                // This is a linear scan by PropertyId: the first match wins, and it returns null
                // when no entry carries that id.
                ArrayList infos = this.InnerList;
                int count = infos.Count;

                for (int i = 0; i < count; i++)
                {
                    UltraDesktopAlertCustomPropertyInfo info = infos[i] as UltraDesktopAlertCustomPropertyInfo;

                    if (info.PropertyId == property)
                        return info;
                }

                return null;
            }
        }

        /// <summary>
        /// Sorts the collection elements using the <see cref="IComparer"/> interface.
        /// </summary>
        private void Sort()
        {
            this.InnerList.Sort(this);
        }

        /// <summary>
        /// Fills the collection with known elements 
        /// </summary>
        private void Populate()
        {
            Array values = Enum.GetValues(typeof(UltraDesktopAlertApplicationStylingCustomProperty));
            int count = values.Length;
            this.InnerList.Clear();
            for (int i = 0; i < count; i++)
            {
                UltraDesktopAlertApplicationStylingCustomProperty property = (UltraDesktopAlertApplicationStylingCustomProperty)values.GetValue(i);
                string name = UltraDesktopAlertCustomPropertyInfo.ToName(property);
                Type type = null;
                object unresolvedDefaultValue = null;
                object ultimateDefaultValue = null;
                // These defaults stay in place for any member the switch does not handle: a null
                // type and null defaults, an empty description, and PropertyId Style, so such an
                // entry could also match a lookup by the Style id.
                DesktopAlertPropertyIds propertyId = DesktopAlertPropertyIds.Style;
                string description = string.Empty;

                switch (property)
                {
                    case UltraDesktopAlertApplicationStylingCustomProperty.Style:
                        type = typeof(DesktopAlertStyle);
                        // For Style the unresolved default is Default and the ultimate default is
                        // Office2007; CacheProperty passes both values on to the role's
                        // CachePropertyValue.
                        unresolvedDefaultValue = DesktopAlertStyle.Default;
                        ultimateDefaultValue = DesktopAlertStyle.Office2007;
                        propertyId = DesktopAlertPropertyIds.Style;
                        description = SR.GetString("UltraDesktopAlert_P_Style");
                        break;
                    
                    case UltraDesktopAlertApplicationStylingCustomProperty.MainImageAreaBorderColor:
                        type = typeof(Color);
                        unresolvedDefaultValue = Color.Empty;
                        ultimateDefaultValue = Color.Empty;
                        propertyId = DesktopAlertPropertyIds.MainImageAreaBorderColor;
                        description = SR.GetString("UltraDesktopAlert_P_MainImageAreaBorderColor");
                        break;
                }

                this.InnerList.Add(new UltraDesktopAlertCustomPropertyInfo(property, name, type, unresolvedDefaultValue, ultimateDefaultValue, propertyId, description));
            }
            // The sort leaves the entries in ascending order of their identifier's integer value,
            // which the enum indexer relies on.
            this.Sort();
        }

        /// <summary>
        /// Returns an array of property names.
        /// </summary>
        public string[] PropertyNames
        {
            get
            {
                // Names come out in sorted collection order, one name per entry.
                int count = this.Count;
                string[] properties = new string[count];
                for (int i = 0; i < count; i++)
                {
                    properties[i] = this[i].Name;
                }
                return properties;
            }
        }

        /// <summary>
        /// Returns an array of <see cref="ApplicationStyling.AppStyleProperty"/> instances
        /// </summary>
        public Infragistics.Win.AppStyling.Definitions.AppStyleProperty[] AppStyleProperties
        {
            get
            {
                int count = this.Count;
                Infragistics.Win.AppStyling.Definitions.AppStyleProperty[] styleProperties = new Infragistics.Win.AppStyling.Definitions.AppStyleProperty[count];
                for (int i = 0; i < count; i++)
                {
                    // Each entry builds its AppStyleProperty once and caches it, so every call
                    // returns a new array that holds the same property instances.
                    styleProperties[i] = this[i].AppStyleProperty;
                }
                return styleProperties;
            }
        }

        #region IComparer Members
        int IComparer.Compare(object x, object y)
        {
            IComparable comparableX = x as UltraDesktopAlertCustomPropertyInfo;
            IComparable comparableY = y as UltraDesktopAlertCustomPropertyInfo;

            // Objects that are not entries compare as equal instead of throwing; two entries defer
            // to the entry's CompareTo, which orders them by identifier integer.
            if (comparableX == null || comparableY == null)
                return 0;

            return comparableX.CompareTo(comparableY);
        }
        #endregion
    }
}
