/*
 * Describes the navigation bar's application-styling roles and custom properties, and turns them
 * into style-library definitions. The role collection's constructor goes through every
 * UltraNavigationBarApplicationStylingRole value. It pairs each value with a base role name and a
 * list of states, wraps them in an UltraNavigationBarRoleInfo, and sorts the list by the enum's
 * integer value. Role names and UIRoleDefinition objects are then read from that list in the same
 * order. Custom properties follow the same pattern: each info builds an AppStyleProperty on demand
 * and resolves its value through the navigation bar's ComponentRole cache.
 */
using System;
using System.Collections.Generic;

using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
    internal sealed class ApplicationStylingUtilities
    {
        /// <summary>
        /// Private so the class, whose members are all static, cannot be instantiated.
        /// </summary>
        private ApplicationStylingUtilities() { }

        #region ResolveAppearance

        /// <summary>
        /// Accepts a role that may be null: with a null role, appData and flags are left untouched;
        /// otherwise the role fills them for the given state.
        /// </summary>
        internal static void ResolveAppearance(UIRole role, RoleState state, ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            if (role != null)
                role.ResolveAppearance(ref appData, ref flags, state);
        }

        #endregion // ResolveAppearance
        
        #region HasAppearance

        /// <summary>
        /// Returns false when role is null, so a missing role reads as having no appearance for any
        /// state.
        /// </summary>
        internal static bool HasAppearance(UIRole role, RoleState state)
        {
            if (role != null)
                return role.HasAppearance(state);

            return false;
        }

        #endregion HasAppearance
    }

    /// <summary>
    /// Describes one styling role: its enum identifier, role name, base role name, the states it
    /// can be styled in and its supported properties. Instances compare by the identifier's integer
    /// value.
    /// </summary>
    internal class UltraNavigationBarRoleInfo : IComparable
    {
        #region Private Members

        private UltraNavigationBarApplicationStylingRole identifier = UltraNavigationBarApplicationStylingRole.NavigationBarLocationTextButton;
        private string roleName = string.Empty;
        private string baseRoleName = string.Empty;
        private RoleState[] roleStates = null;
        private SupportedRoleProperties supportedRoleProperties = SupportedRoleProperties.None;
        /// <summary>
        /// Built on the first read of UIRoleDefinition and reused afterwards.
        /// </summary>
        private UIRoleDefinition uiRoleDefinition = null;

        #endregion // Private Members

        #region Constructor

        public UltraNavigationBarRoleInfo(UltraNavigationBarApplicationStylingRole identifier,
                                          string roleName,
                                          string baseRoleName,
                                          RoleState[] roleStates,
                                          SupportedRoleProperties supportedRoleProperties)
        {
            this.identifier = identifier;
            this.roleName = roleName;
            this.baseRoleName = baseRoleName;
            this.roleStates = roleStates;
            this.supportedRoleProperties = supportedRoleProperties;
        }

        #endregion // Constructor
      
        #region Public Properties

        public UltraNavigationBarApplicationStylingRole Identifier
        {
            get { return this.identifier; }
        }

        public string Name
        {
            get { return this.roleName; }
        }

        public string BaseName
        {
            get { return this.baseRoleName; }
        }

        public RoleState[] States
        {
            get { return this.roleStates; }
        }

        /// <summary>
        /// Builds the definition once from Name, BaseName, the OR of all States and
        /// SupportedRoleProperties, then returns the same instance. States must not be null here,
        /// because ToRoleState throws ArgumentNullException on a null array.
        /// </summary>
        public UIRoleDefinition UIRoleDefinition
        {
            get
            {
                if (this.uiRoleDefinition == null)
                    this.uiRoleDefinition = new UIRoleDefinition(this.Name, this.BaseName, ToRoleState(this.States), this.SupportedRoleProperties);

                return this.uiRoleDefinition;
            }
        }

        public SupportedRoleProperties SupportedRoleProperties
        {
            get { return this.supportedRoleProperties; }
        }
        #endregion // Public Properties
        
        #region Public Methods

        /// <summary>
        /// The role name is the enum member's name as text, e.g. NavigationBarButton.
        /// </summary>
        public static string ToName(UltraNavigationBarApplicationStylingRole value)
        {
            return value.ToString();
        }
        
        /// <summary>
        /// The collection's role indexer uses this integer as a list position, and
        /// UltraNavigationBarRole passes it to GetRole as a role id.
        /// </summary>
        public static int ToInteger(UltraNavigationBarApplicationStylingRole value)
        {
            return (int)value;
        }
        
        /// <summary>
        /// Folds a state array into one flag value by OR-ing each element; e.g. {Normal,
        /// HotTracked, Pressed} gives Normal | HotTracked | Pressed. An empty array yields 0, and a
        /// null array throws ArgumentNullException.
        /// </summary>
        public static RoleState ToRoleState(RoleState[] roleStates)
        {
            if (roleStates == null)
                throw new ArgumentNullException();

            RoleState retVal = 0;

            for (int i = 0; i < roleStates.Length; i++)
                retVal |= roleStates[i];

            return retVal;
        }
        #endregion // Public Methods
        
        #region IComparable Members

        /// <summary>
        /// Orders role infos by the integer value of their identifiers. An argument that is not an
        /// UltraNavigationBarRoleInfo (null included) throws ArgumentException.
        /// </summary>
        int IComparable.CompareTo(object value)
        {
            UltraNavigationBarRoleInfo valueAsEditor = value as UltraNavigationBarRoleInfo;

            if (valueAsEditor == null)
                throw new System.ArgumentException("UltraNavigationBarRoleInfo's IComparable.CompareTo method called with an invalid object");

            // Only the same reference compares equal.
            if (value == this)
                return 0;

            int compareToValue = ToInteger(valueAsEditor.Identifier);
            int thisValue = ToInteger(this.Identifier);

            // A lower identifier gives -1; every other case between distinct instances gives 1.
            return (thisValue < compareToValue) ? -1 : 1;
        }

        #endregion IComparable Members
    }

    #region UltraNavigationBarRoleInfoCollection
    /// <summary>
    /// Holds one UltraNavigationBarRoleInfo per role enum value, built in the constructor, and acts
    /// as its own comparer when sorting.
    /// </summary>
    internal class UltraNavigationBarRoleInfoCollection : System.Collections.CollectionBase, System.Collections.IComparer
    {
        #region Constructor

        public UltraNavigationBarRoleInfoCollection()
        {
            // The list is filled and sorted as soon as the collection is constructed.
            this.Populate();
        }
        #endregion // Constructor
        
        #region Indexers

        /// <summary>
        /// Accesses the <see cref="UltraNavigationBarRoleInfo"/> object found at the specifed index.
        /// </summary>
        public UltraNavigationBarRoleInfo this[UltraNavigationBarApplicationStylingRole role]
        {
            get
            {
                // The role's integer value is used directly as the list position. This relies on
                // the enum values running from 0 upward without gaps, so that the sorted list
                // holds each role at the position equal to its value.
                int i = UltraNavigationBarRoleInfo.ToInteger(role);
                return this.InnerList[i] as UltraNavigationBarRoleInfo;
            }
        }

        /// <summary>
        /// Accesses the <see cref="UltraNavigationBarRoleInfo"/> object found at the specifed index.
        /// </summary>
        public UltraNavigationBarRoleInfo this[int index]
        {
            get
            {
                // Plain positional access; an index outside 0..Count-1 throws
                // ArgumentOutOfRangeException from the ArrayList.
                return this.InnerList[index] as UltraNavigationBarRoleInfo;
            }
        }
        #endregion // Indexers

        #region Private Methods

        private void Sort()
        {
            // Passes this collection as the IComparer, so entries are ordered by identifier value
            // through the role infos' CompareTo.
            this.InnerList.Sort(this);
        }

        /// <summary>
        /// Rebuilds the list from scratch: clears it, adds one info per enum value, then sorts.
        /// </summary>
        private void Populate()
        {
            Array roles = Enum.GetValues(typeof(UltraNavigationBarApplicationStylingRole));
            int size = roles.Length;

            // Clearing first keeps a repeated call from adding a second entry for each role.
            this.InnerList.Clear();

            for (int i = 0; i < size; i++)
            {
                UltraNavigationBarApplicationStylingRole identifier = (UltraNavigationBarApplicationStylingRole)roles.GetValue(i);

                string roleName = UltraNavigationBarRoleInfo.ToName(identifier);
                // A role that no switch case matches keeps this generic base name and a null state
                // array.
                string baseRoleName = "Base";

                RoleState[] roleStates = null;
                // No case changes this, so every role is created with
                // SupportedRoleProperties.None.
                SupportedRoleProperties supportedRoleProperties = SupportedRoleProperties.None;

                // Each case sets the base role name given to UIRoleDefinition and the role's
                // states. For example, NavigationBarLocationTextButton names
                // NavigationBarLocationButton, which names NavigationBarButton, which names
                // Button.
                switch (identifier)
                {
                    case UltraNavigationBarApplicationStylingRole.NavigationBarButton:
                        baseRoleName = "Button";
                        roleStates = new RoleState[] { global::Infragistics.Win.AppStyling.RoleState.Normal, global::Infragistics.Win.AppStyling.RoleState.HotTracked, global::Infragistics.Win.AppStyling.RoleState.Pressed};
                        break;
                    // Active appears among the states of this role only.
                    case UltraNavigationBarApplicationStylingRole.NavigationBarLocationTextButton:
                        baseRoleName = "NavigationBarLocationButton";
                        roleStates = new RoleState[] { global::Infragistics.Win.AppStyling.RoleState.Normal, global::Infragistics.Win.AppStyling.RoleState.HotTracked, global::Infragistics.Win.AppStyling.RoleState.Active, global::Infragistics.Win.AppStyling.RoleState.Pressed};
                        break;
                    // Expanded appears among the states of this role only.
                    case UltraNavigationBarApplicationStylingRole.NavigationBarLocationDropDownButton:
                        baseRoleName = "NavigationBarLocationButton";
                        roleStates = new RoleState[] { global::Infragistics.Win.AppStyling.RoleState.Normal, global::Infragistics.Win.AppStyling.RoleState.HotTracked, global::Infragistics.Win.AppStyling.RoleState.Pressed, global::Infragistics.Win.AppStyling.RoleState.Expanded };
                        break;
                    case UltraNavigationBarApplicationStylingRole.NavigationBarLocationButton:
                        baseRoleName = "NavigationBarButton";
                        roleStates = new RoleState[] { global::Infragistics.Win.AppStyling.RoleState.Normal, global::Infragistics.Win.AppStyling.RoleState.HotTracked, global::Infragistics.Win.AppStyling.RoleState.Pressed };
                        break;
                    // Selected appears among the states of this role only.
                    case UltraNavigationBarApplicationStylingRole.NavigationBarLocationListItem:
                        baseRoleName = "Base";
                        roleStates = new RoleState[] { global::Infragistics.Win.AppStyling.RoleState.Normal, global::Infragistics.Win.AppStyling.RoleState.HotTracked, global::Infragistics.Win.AppStyling.RoleState.Selected };
                        break;
                    case UltraNavigationBarApplicationStylingRole.NavigationBarPreviousLocationsDropDownButton:
                        baseRoleName = "DropDownButton";
                        roleStates = new RoleState[] { global::Infragistics.Win.AppStyling.RoleState.Normal, global::Infragistics.Win.AppStyling.RoleState.HotTracked, global::Infragistics.Win.AppStyling.RoleState.Pressed };
                        break;
                    case UltraNavigationBarApplicationStylingRole.NavigationBarPreviousLocationsDropDownList:
                        baseRoleName = "ComboValueListDropDown";
                        roleStates = new RoleState[] { global::Infragistics.Win.AppStyling.RoleState.Normal};
                        break;
                    case UltraNavigationBarApplicationStylingRole.NavigationBarLocationsDropDownList:
                        baseRoleName = "Base";
                        roleStates = new RoleState[] { global::Infragistics.Win.AppStyling.RoleState.Normal };
                        break;
                    case UltraNavigationBarApplicationStylingRole.NavigationBarEditModeClickArea:
                        baseRoleName = "Base";
                        roleStates = new RoleState[] { global::Infragistics.Win.AppStyling.RoleState.Normal };
                        break;
                    case UltraNavigationBarApplicationStylingRole.NavigationBarSelectedLocationImageArea:
                        baseRoleName = "Base";
                        roleStates = new RoleState[] { global::Infragistics.Win.AppStyling.RoleState.Normal };
                        break;
                    case UltraNavigationBarApplicationStylingRole.NavigationBarActionButton:
                        baseRoleName = "NavigationBarButton";
                        roleStates = new RoleState[] { global::Infragistics.Win.AppStyling.RoleState.Normal, global::Infragistics.Win.AppStyling.RoleState.HotTracked, global::Infragistics.Win.AppStyling.RoleState.Pressed };
                        break;
                    case UltraNavigationBarApplicationStylingRole.NavigationBarControlArea:
                        baseRoleName = "ControlArea";
                        roleStates = new RoleState[] { global::Infragistics.Win.AppStyling.RoleState.Normal };
                        break;
                }

                // The state array is stored as is, so a role that no case matched carries null
                // States.
                this.InnerList.Add(new UltraNavigationBarRoleInfo(identifier, roleName, baseRoleName, roleStates, supportedRoleProperties));
            }

            // Sorting makes each entry's list position follow its identifier's integer value,
            // which the role indexer and the RoleNames order depend on.
            this.Sort();
        }

        #endregion // Private Methods
        
        #region Non-Public Properties
        
        /// <summary>
        /// Allocates a new array of role names in list order on every read; UltraNavigationBarRole
        /// keeps its own copy of the result.
        /// </summary>
        public string[] RoleNames
        {
            get
            {
                int size = this.Count;
                string[] retVal = new string[size];

                for (int i = 0; i < size; i++)
                    retVal[i] = this[i].Name;

                return retVal;
            }
        }

        /// <summary>
        /// Returns each role's definition in list order. Reading this builds any definition not yet
        /// created, which throws for a role whose States is null.
        /// </summary>
        public Infragistics.Win.AppStyling.Definitions.UIRoleDefinition[] UIRoleDefinitions
        {
            get
            {
                int size = this.Count;
                UIRoleDefinition[] retVal = new UIRoleDefinition[size];

                for (int i = 0; i < size; i++)
                    retVal[i] = this[i].UIRoleDefinition;

                return retVal;
            }
        }
        #endregion // Non-Public Properties
        
        #region Interface IComparer Implementation
        
        /// <summary>
        /// Arguments that are not role infos compare as equal (0) rather than throwing; otherwise
        /// the order comes from the role infos' own CompareTo.
        /// </summary>
        int System.Collections.IComparer.Compare(object x, object y)
        {
            IComparable xAsComparable = x as UltraNavigationBarRoleInfo;
            IComparable yAsComparable = y as UltraNavigationBarRoleInfo;

            if (xAsComparable == null || yAsComparable == null)
                return 0;

            return xAsComparable.CompareTo(yAsComparable);
        }

        #endregion // Interface IComparer Implementation
    }
    #endregion // UltraNavigationBarRoleInfoCollection

    #region UltraNavigationBarCustomPropertyInfo

    /// <summary>
    /// Describes one styling custom property: its enum identifier, value type, two default values,
    /// the NavigationBarPropertyIds it maps to and a description, plus an AppStyleProperty built on
    /// demand.
    /// </summary>
    internal class UltraNavigationBarCustomPropertyInfo : IComparable
    {
        #region Private Members

        private UltraNavigationBarApplicationStylingCustomProperty identifier;
        private System.Type                                        type;
        /// <summary>
        /// Becomes the AppStyleProperty's DefaultValue and is passed to CachePropertyValue as the
        /// unresolved default.
        /// </summary>
        private object                                             unresolvedDefaultValue;
        /// <summary>
        /// Passed to CachePropertyValue as the ultimate default.
        /// </summary>
        private object                                             ultimateDefaultValue;
        private AppStyleProperty                                   appStyleProperty;
        /// <summary>
        /// Lets the collection find this info by NavigationBarPropertyIds.
        /// </summary>
        private NavigationBarPropertyIds                           propertyId;
        private string                                             name        = string.Empty;
        private string                                             description = string.Empty;

        #endregion // Private Members

        #region Constructor

        public UltraNavigationBarCustomPropertyInfo(UltraNavigationBarApplicationStylingCustomProperty identifier, 
                                                    string name, 
                                                    System.Type type, 
                                                    object unresolvedDefaultValue, 
                                                    object ultimateDefaultValue,
                                                    NavigationBarPropertyIds propertyId,
                                                    string description)
        {
            this.identifier             = identifier;
            this.name                   = name;
            this.type                   = type;
            this.unresolvedDefaultValue = unresolvedDefaultValue;
            this.ultimateDefaultValue   = ultimateDefaultValue;
            this.propertyId             = propertyId;
            this.description            = description;
        }
        #endregion // Constructor

        #region Public Properties

        public UltraNavigationBarApplicationStylingCustomProperty Identifier                { get { return this.identifier; } }
        public string                                             Name                      { get { return this.name; } }
        public string                                             Description               { get { return this.description; } }
        public System.Type                                        Type                      { get { return this.type; } }
        public object                                             UnresolvedDefaultValue    { get { return this.unresolvedDefaultValue; } }
        public object                                             UltimateDefaultValue      { get { return this.ultimateDefaultValue; } }
        #endregion // Public Properties
        
        #region Non-Public Properties

        /// <summary>
        /// Created on the first read with no converter, the unresolved default as DefaultValue and
        /// the description; later reads return that same object.
        /// </summary>
        public AppStyleProperty AppStyleProperty
        {
            get
            {
                if (this.appStyleProperty == null)
                {

                        AppStylePropertyConverter converter = null;

                    this.appStyleProperty = new AppStyleProperty(this.Name, this.Type, converter);

                    this.appStyleProperty.DefaultValue = this.unresolvedDefaultValue;
                    this.appStyleProperty.Description = this.description;
                }
                return this.appStyleProperty;
            }
        }
        
        public NavigationBarPropertyIds PropertyId { get { return this.propertyId; } }
        #endregion // Non-Public Properties
        
        #region Methods

        public static string ToName(UltraNavigationBarApplicationStylingCustomProperty value)
        {
            return value.ToString();
        }
        
        /// <summary>
        /// This integer also identifies the property's slot in the component role's property cache.
        /// </summary>
        public static int ToInteger(UltraNavigationBarApplicationStylingCustomProperty value)
        {
            return (int)value;
        }
        
        /// <summary>
        /// Resolves this property's value for a navigation bar through its ComponentRole.
        /// </summary>
        public object CacheProperty(UltraNavigationBar navigationBar, object actualPropertyValue)
        {
            object retVal = null;

            ComponentRole navigationBarRole = navigationBar.ComponentRole;
            // The style's value is read only when the role has a property with this Name;
            // otherwise null is passed as the documented value.
            object documentedPropertyValue = navigationBarRole.HasProperty(this.Name) ? navigationBarRole.GetProperty(this.Name) : null;

            // Passes the documented value, the control's actual value, both defaults and the
            // identifier's integer as the cache key; the result is returned unchanged.
            retVal = navigationBarRole.CachePropertyValue(documentedPropertyValue, actualPropertyValue, this.UnresolvedDefaultValue, this.UltimateDefaultValue, UltraNavigationBarCustomPropertyInfo.ToInteger(this.Identifier));

            return retVal;
        }


        
        #endregion Methods

        #region Interface IComparable Implementation

        /// <summary>
        /// Uses the same rule as the role info: ArgumentException for any other type, 0 only for
        /// the same reference, -1 for a lower identifier and 1 otherwise.
        /// </summary>
        int IComparable.CompareTo(object value)
        {
            UltraNavigationBarCustomPropertyInfo valueAsEditor = value as UltraNavigationBarCustomPropertyInfo;

            if (valueAsEditor == null)
                throw new System.ArgumentException("UltraNavigationBarCustomPropertyInfo's IComparable.CompareTo method called with an invalid object");

            if (value == this)
                return 0;

            int compareToValue = ToInteger(valueAsEditor.Identifier);
            int thisValue = ToInteger(this.Identifier);

            return (thisValue < compareToValue) ? -1 : 1;
        }

        #endregion
    }
    #endregion // UltraNavigationBarCustomPropertyInfo

    #region UltraNavigationBarCustomPropertyInfoCollection
    /// <summary>
    /// Collection of custom property infos with three lookups: by property enum value used as a
    /// position, by position, and by NavigationBarPropertyIds through a search.
    /// </summary>
    internal class UltraNavigationBarCustomPropertyInfoCollection : System.Collections.CollectionBase, System.Collections.IComparer
    {
        #region Constructor

        public UltraNavigationBarCustomPropertyInfoCollection()
        {
            this.Populate();
        }
        #endregion // Constructor
        
        #region Indexers

        /// <summary>
        /// Accesses the <see cref="UltraNavigationBarCustomPropertyInfo"/> object found at the specifed index.
        /// </summary>
        public UltraNavigationBarCustomPropertyInfo this[UltraNavigationBarApplicationStylingCustomProperty property]
        {
            get
            {
                // The enum value serves as the list position. This presumes the list is ordered by
                // identifier, with values starting at 0 and no gaps.
                int i = UltraNavigationBarCustomPropertyInfo.ToInteger(property);
                return this.InnerList[i] as UltraNavigationBarCustomPropertyInfo;
            }
        }

        /// <summary>
        /// Accesses the <see cref="UltraNavigationBarCustomPropertyInfo"/> object found at the specifed index.
        /// </summary>
        public UltraNavigationBarCustomPropertyInfo this[int index]
        {
            get
            {
                return this.InnerList[index] as UltraNavigationBarCustomPropertyInfo;
            }
        }

        public UltraNavigationBarCustomPropertyInfo this[NavigationBarPropertyIds property]
        {
            get
            {
                System.Collections.ArrayList theList = this.InnerList;
                int size = theList.Count;

                // Linear search that returns the first info whose PropertyId matches, or null when
                // none does or the list is empty.
                for (int i = 0; i < size; i++)
                {
                    UltraNavigationBarCustomPropertyInfo propInfo = theList[i] as UltraNavigationBarCustomPropertyInfo;

                    if (propInfo.PropertyId == property)
                        return propInfo;
                }

                return null;
            }
        }
        #endregion // Indexers
        
        #region Private Methods

        private void Sort()
        {
            this.InnerList.Sort(this);
        }

        private void Populate()
        {
        }

        #endregion // Private Methods
        
        #region Non-Public Properties

        /// <summary>
        /// Names in list order, newly allocated on each read.
        /// </summary>
        public string[] PropertyNames
        {
            get
            {
                int size = this.Count;
                string[] retVal = new string[size];

                for (int i = 0; i < size; i++)
                    retVal[i] = this[i].Name;

                return retVal;
            }
        }

        /// <summary>
        /// Each entry's AppStyleProperty, built on first access; UltraNavigationBarRole assigns
        /// this array to the component role definition's CustomProperties.
        /// </summary>
        public AppStyleProperty[] AppStyleProperties
        {
            get
            {
                int size = this.Count;
                AppStyleProperty[] retVal = new AppStyleProperty[size];

                for (int i = 0; i < size; i++)
                    retVal[i] = this[i].AppStyleProperty;

                return retVal;
            }
        }
        #endregion // Non-Public Properties
        
        #region Interface IComparer Implementation

        int System.Collections.IComparer.Compare(object x, object y)
        {
            IComparable xAsComparable = x as UltraNavigationBarCustomPropertyInfo;
            IComparable yAsComparable = y as UltraNavigationBarCustomPropertyInfo;

            // Arguments that are not property infos compare as equal (0) rather than throwing.
            if (xAsComparable == null || yAsComparable == null)
                return 0;

            return xAsComparable.CompareTo(yAsComparable);
        }
        #endregion // Interface IComparer Implementation
    }
    #endregion // UltraNavigationBarCustomPropertyInfoCollection
}
