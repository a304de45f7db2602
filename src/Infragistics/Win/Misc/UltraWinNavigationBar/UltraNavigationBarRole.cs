/*
 * Connects the navigation bar to the application-styling system as a ComponentRole named
 * "UltraNavigationBar". The role list and custom property list are static and created on first
 * use, so all instances share them. GetComponentRoleDefinition exposes their names and
 * AppStyleProperty objects. Each instance caches its role-name array and resolves custom property
 * values through the base class's property cache, asking the property info only on a miss.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
    /// <summary>
    /// This class defines the element roles for the UltraNavigationBar control.
    /// </summary>
    public class UltraNavigationBarRole : ComponentRole
    {
        internal const string ultraNavigationBarRoleName = "UltraNavigationBar";
        
        #region Static Variables

        /// <summary>
        /// Shared by every instance; created on the first read of Roles.
        /// </summary>
        private static UltraNavigationBarRoleInfoCollection roles;
        private static UltraNavigationBarCustomPropertyInfoCollection customProperties;
        
        #endregion Static Variables

        #region Member Variables

        private UltraNavigationBar navigationBar;
        private string[] cachedRoleNames;
        /// <summary>
        /// Taken from DrawUtility when the instance is created and returned by the
        /// SynchronizingObject override.
        /// </summary>
        private System.ComponentModel.ISynchronizeInvoke synchronizingObject = DrawUtility.SynchronizingObject;

        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// Initializes an instance of the <see cref="UltraNavigationBarRole"/> class.
        /// </summary>
        /// <param name="navigationBar">Specifies the associated UltraNavigationBar instance that owns the role.</param>
        public UltraNavigationBarRole(UltraNavigationBar navigationBar)
            : base(navigationBar, ultraNavigationBarRoleName)
        {
            // Cache the number of ultra navigation bar properties.
            this.PropertiesCacheCount = UltraNavigationBarRole.CustomProperties.Count;

            this.navigationBar = navigationBar;
        }
        #endregion Constructors

        #region Public Properties

        public UltraNavigationBar NavigationBar
        {
            get { return this.navigationBar; }
        }

        #endregion Public Properties

        #region Non-Public Properties

        internal static UltraNavigationBarRoleInfoCollection Roles
        {
            get
            {
                if (roles == null)
                    roles = new UltraNavigationBarRoleInfoCollection();

                return roles;
            }
        }

        internal static UltraNavigationBarCustomPropertyInfoCollection CustomProperties
        {
            get
            {
                if (customProperties == null)
                    customProperties = new UltraNavigationBarCustomPropertyInfoCollection();

                return customProperties;
            }
        }
        #endregion Non-Public Properties

        #region Base Class Overrides

        protected override System.ComponentModel.ISynchronizeInvoke SynchronizingObject
        {
            get { return this.synchronizingObject; }
        }

        /// <summary>
        /// After a style change the root element's children are marked dirty; nothing happens while
        /// the control has no UIElement.
        /// </summary>
        protected override void OnStyleChanged()
        {
            UIElement root = this.navigationBar.UIElement;
            if (root != null)
                root.DirtyChildElements(true);
        }

        /// <summary>
        /// RoleNames allocates a new array on every read, so the first result is kept for this
        /// instance.
        /// </summary>
        protected override string[] GetRoleNames()
        {
            if (this.cachedRoleNames == null)
                this.cachedRoleNames = UltraNavigationBarRole.Roles.RoleNames;

            return this.cachedRoleNames;
        }

        #endregion Base Class Overrides

        #region Methods

        #region Internal Methods

        /// <summary>
        /// Only the HotTracked flag is mapped; any other combination of flags yields Normal.
        /// </summary>
        internal static RoleState ToRoleState(FormattedTextUIState state)
        {
            RoleState retVal = RoleState.Normal;

            if ((state & FormattedTextUIState.HotTracked) == FormattedTextUIState.HotTracked)
                retVal = RoleState.HotTracked;

            return retVal;
        }

        internal static RoleState ToRoleState(ButtonUIState state)
        {
            RoleState retVal = RoleState.Normal;

            if ((state & ButtonUIState.HotTracked) == ButtonUIState.HotTracked)
                retVal = RoleState.HotTracked;
            
            return retVal;
        }

        /// <summary>
        /// A cache hit, looked up by the property's integer value, returns at once. On a miss, the
        /// property info's CacheProperty resolves the value and its result is returned.
        /// </summary>
        internal object GetPropertyValue(UltraNavigationBarApplicationStylingCustomProperty property, object actualPropertyValue)
        {
            object resolvedValue = null;

            if (this.GetCachedProperty(UltraNavigationBarCustomPropertyInfo.ToInteger(property), out resolvedValue))
                return resolvedValue;

            UltraNavigationBarCustomPropertyInfo propertyInfo = UltraNavigationBarRole.CustomProperties[property];
            
            return propertyInfo.CacheProperty(this.navigationBar, actualPropertyValue);
        }

        internal static ComponentRoleDefinition GetComponentRoleDefinition()
        {
            ComponentRoleDefinition definition = new ComponentRoleDefinition(UltraNavigationBarRole.ultraNavigationBarRoleName, typeof(UltraNavigationBar));
            definition.RelatedRoles = UltraNavigationBarRole.Roles.RoleNames;
            definition.UsesScrollbars = false;
            definition.UsesToolTips = true;
            definition.CustomProperties = UltraNavigationBarRole.CustomProperties.AppStyleProperties;
            definition.SupportedProperties = SupportedComponentProperties.ButtonStyle |
                                             SupportedComponentProperties.UseOsThemes |
                                             SupportedComponentProperties.UseFlatMode |
                                             SupportedComponentProperties.ResolutionOrder;
            return definition;
        }

        /// <summary>
        /// Passes the role's integer value to GetRole. That value equals the role's position in the
        /// GetRoleNames array when the enum values start at 0 without gaps.
        /// </summary>
        internal UIRole FromRoleId(UltraNavigationBarApplicationStylingRole roleId)
        {
            return this.GetRole(UltraNavigationBarRoleInfo.ToInteger(roleId));
        }
        #endregion Internal Methods

        #endregion Methods
    }
}
