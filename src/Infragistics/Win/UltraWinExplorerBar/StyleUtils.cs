/*
 * Connects the explorer bar to the application styling system. It describes the control's custom
 * style properties and UI roles as flat tables, which are turned into the definitions the styling
 * system uses. It also answers role, resolution order and cached property queries through
 * explorerBar.ComponentRole. At run time a Role value is cast to an int to look up its UIRole.
 * Property values are merged by CachePropertyValue and read back through GetCachedPropertyVal
 * until DirtyCachedPropertyVals clears the cache. GetRole and GetResolutionOrder accept a null
 * explorer bar, but the caching methods read ComponentRole from it directly, so they need a
 * non-null bar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// modExplorerBarStuff:  Infragistics-specific functionality and supporting code
	/// </summary>
    internal sealed class StyleUtils
    {
        /// <summary>
        /// Layout of CUSTOMPROPS: each property takes five consecutive slots, and these offsets
        /// pick a slot within one property's group, so property n starts at index n * 5.
        /// </summary>
        internal const int CUSTOMPROPS_STEP = 5;
        internal const int CUSTOMPROPS_NAME = 0;
        internal const int CUSTOMPROPS_TYPE = 1;
        internal const int CUSTOMPROPS_DEFAULTVALUE = 2;
        internal const int CUSTOMPROPS_CONVERTER = 3;
        internal const int CUSTOMPROPS_VALUECONSTRAINT = 4;

        /// <summary>
        /// Layout of ROLES: each role takes five consecutive slots (enum, role name, base role
        /// name, states, supported properties), read at these offsets from a row start that steps
        /// by five.
        /// </summary>
        internal const int ROLES_STEP = 5;
        internal const int ROLES_ROLE_ENUM = 0;
        internal const int ROLES_ROLE_NAME = 1;
        internal const int ROLES_BASE_ROLE_NAME = 2;
        internal const int ROLES_STATES = 3;
        internal const int ROLES_SUPPORTED_PROPS = 4;

        /// <summary>
        /// A private constructor means no instance can be created; every member is static.
        /// </summary>
        private StyleUtils() { }  // Class is only intended for internal static access.

        //---------------------------- Internal Members ------------------------------
        internal enum Role
        {
            /// <summary>
            /// The int value of each member is passed to ComponentRole.GetRole and used as an index
            /// by GetRoleNamesInEnumOrderForCaching, so the members must stay in the same order as
            /// the rows in ROLES.
            /// </summary>
            ControlArea,                // CONTROL AREA

            GroupHeader,                // GROUP
            GroupItemAreaInner,
            GroupItemAreaOuter,

            Item,                       // ITEMS

            ButtonBase,                 // BUTTONS
            
            NavigationSplitter,         // Navigation splitter bar
            
            NavigationOverflowButtonArea, // Area surrounding Overflow and QuickCustomize buttons
            
            NavigationOverflowButton    , // NAV OVERFLOW BUTTON
            NavigationOverflowQuickCustomizeButton, // NAV OVERFLOW QUICK CUSTOMIZE BUTTON
            ItemScrollButton,                       // NAV ITEM SCROLL BUTTON

            // ACCORDION ROLES
            NavigationPaneHeader,
            NavigationPaneExpansionButton,
            NavigationPaneExpansionButtonExpanded,
            NavigationPaneExpansionButtonCollapsed,
            NavigationPaneCollapsedGroupArea,

            //UIElementBorderStyle Roles
            ExplorerBarNotificationBadge,
            ExplorerBarGroupNotificationBadge,
            ExplorerBarItemNotificationBadge
        }

        // CustomProperty enum order references CUSTOMPROPS array
        internal enum CustomProperty
        {
            /// <summary>
            /// The int values 0, 1 and 2 index the names built from CUSTOMPROPS and also serve as
            /// cache keys, so the order must match the rows in CUSTOMPROPS.
            /// </summary>
            ExpansionButtonCollapsedImage,
            ExpansionButtonExpandedImage,
            ItemHotTrackStyle,
            LastValue = ItemHotTrackStyle
        }

        // Cache property values to allow queries and possibly faster access
        internal enum CachedProperty
        {
            /// <summary>
            /// Starts at 3, just past CustomProperty's last value of 2, so both enums can share one
            /// integer key space in the ComponentRole cache without colliding.
            /// </summary>
            ItemHotTrackBorderStyle = 3,

            LastValue = ItemHotTrackBorderStyle
        }

        /// <summary>
        /// Determines whether the specified explorerBar's ResolutionOrder has 
        /// UseControlInfo set to true or False. True means the ExplorerBar is 
        /// using styleLibrary(these are OV defined) properties false means the 
        /// CustomProps would be used
        /// </summary>
        /// <param name="explorerBar">Explorer bar being resolved</param>
        internal static bool UseControlInfo(UltraExplorerBar explorerBar)
        {
            // A null explorer bar gives ResolutionOrder.None here, and UseControlInfo is read from
            // that result.
            ResolutionOrderInfo orderInfo = StyleUtils.GetResolutionOrder(explorerBar);

            return orderInfo.UseControlInfo;
        }

        /// <summary>
        /// Retrieves the resolution order for the explorer bar.
        /// </summary>
        /// <param name="explorerBar">Explorer bar whose resolution order is being resolved</param>
        /// <returns>The resolution order</returns>
        internal static ResolutionOrderInfo GetResolutionOrder(UltraExplorerBar explorerBar)
        {
            // A null bar returns a fresh ResolutionOrderInfo built from ResolutionOrder.None
            // instead of throwing, so callers always get an object back.
            if (explorerBar == null)
            {
                return new Infragistics.Win.AppStyling.ResolutionOrderInfo(ResolutionOrder.None);
            }
            else
            {
                // The order comes from the component role, so two bars can resolve styles in
                // different orders.
                return explorerBar.ComponentRole.GetResolutionOrderInfo();
            }
        }

        /// <summary>
        /// Retrieves the ui role to use for the specified explorerbar role.
        /// </summary>
        /// <param name="explorerBar">Explorer bar</param>
        /// <param name="role">Role being checked</param>
        /// <returns>UIRole</returns>
        internal static UIRole GetRole(UltraExplorerBar explorerBar, Role role)
        {
            // Returns null for a null bar. Callers such as GetRoleBorderStyle and
            // MergeAppearanceFromApplication check for null and then use defaults or skip merging.
            if (explorerBar == null)
                return null;

            return explorerBar.ComponentRole.GetRole((int) role);
        }

         /// <summary>
         /// Does the same lookup as GetRole but also hands back the resolution order, reading
         /// ComponentRole only once. A null bar gives a null role and ResolutionOrder.None.
         /// </summary>
         internal static UIRole GetRole(UltraExplorerBar explorerBar, Role role, out ResolutionOrderInfo resOrder)
        {
            if (explorerBar == null)
            {
                resOrder = new Infragistics.Win.AppStyling.ResolutionOrderInfo(ResolutionOrder.None);
                return null;
            }

            ComponentRole compRole = explorerBar.ComponentRole;
            resOrder = compRole.GetResolutionOrderInfo();
            return compRole.GetRole((int) role);
        }

        /// <summary>
        /// Casts the enum to its int key, for example ItemHotTrackBorderStyle becomes 3, and hands
        /// the lookup to the int overload shared with CustomProperty keys.
        /// </summary>
        internal static bool GetCachedPropertyVal(UltraExplorerBar explorerBar, CachedProperty prop, out object val)
        {
            return GetCachedPropertyVal(explorerBar, (int) prop, out val);
        }

        /// <summary>
        /// Reads explorerBar.ComponentRole without a null check on the bar, so the bar must be
        /// non-null. Only a null component role is handled.
        /// </summary>
        private static bool GetCachedPropertyVal(UltraExplorerBar explorerBar, int prop, out object val)
        {
            ComponentRole compRole = explorerBar.ComponentRole;
            if (compRole != null)
            {
                return compRole.GetCachedProperty(prop, out val);
            }

            // No component role means no cache. The method reports a miss with a null value, so
            // callers fall back to computing the value.
            val = null;
            return false;
        }

        /// <summary>
        /// This should only be used for internal custom properties not abstracted from AppStyling.
        /// </summary>
        internal static object GetCachedPropertyVal(UltraExplorerBar explorerBar, CustomProperty prop,
                                                    object controlVal, object defVal, object resolveVal)
        {
            // This is a read-through cache. A hit returns the stored value, and a miss computes
            // the value with CachePropertyValue, which also stores it under the same int key. For
            // example, ItemHotTrackStyle is looked up under key 2.
            object retVal;
            if (!GetCachedPropertyVal(explorerBar, (int) prop, out retVal))
            {
                // On a miss the style value is read by name from the component role and merged
                // with the control, default and resolve values.
                retVal = CachePropertyValue(explorerBar, prop, controlVal, defVal, resolveVal);
            }
            return retVal;
        }
        /// <summary>
        /// Cache the given border style into the property cache based on the properties of the passed in role
        /// </summary>
        /// <param name="explorerBar">Explorer bar whose role's border style is being stored in cache</param>
        /// <param name="prop">Enum for cached property key</param>
        /// <param name="role">The role whose border style is being cached</param>
        /// <param name="controlVal">BorderStyle on the control</param>
        /// <param name="resolveVal">Report specified appearance value</param>
        /// <returns>Resolved border style for this role that is also now in the cache for use across all other role links</returns>      
        internal static object CacheBorderStylePropertyValue(UltraExplorerBar explorerBar, CachedProperty prop, Role role,
                                                             UIElementBorderStyle controlVal, UIElementBorderStyle resolveVal)
        {
            // first get borderStyle from the role
            UIElementBorderStyle roleStyle = StyleUtils.GetRoleBorderStyle(explorerBar, role);
            // use cache mechanism to combine with passed in values
            return CachePropertyValue(explorerBar, prop, roleStyle, controlVal, UIElementBorderStyle.Default, resolveVal);
        }

        /// <summary>
        /// Takes passed in StyleValue and merges it with the others and caches it
        /// </summary>
        /// <param name="explorerBar">The explorer bar being resolved</param>
        /// <param name="prop">The property enum to use as cache key</param>
        /// <param name="styleValue">Value from style</param>
        /// <param name="controlVal">CustomProperty value set on control</param>
        /// <param name="defVal">Default value for the property</param>
        /// <param name="resolveVal">Report value set on control</param>
        /// <returns>Merged value</returns>
        internal static object CachePropertyValue(UltraExplorerBar explorerBar, CachedProperty prop, object styleValue,
                                                  object controlVal, object defVal, object resolveVal)
        {
            // With a component role, the merge and the storing are both done by
            // ComponentRole.CachePropertyValue under the int key of prop. Without one, nothing is
            // cached and the value is merged locally.
            ComponentRole compRole = explorerBar.ComponentRole;
            if (compRole != null)
            {
                return (compRole.CachePropertyValue(styleValue, controlVal, defVal, resolveVal, (int) prop));
            }
            else
            {
                // The style value takes no part in this fallback. Only the control, default and
                // resolve values are merged.
                return ResolveValueHelper(controlVal, defVal, resolveVal);
            }
        }

        /// <summary>
        /// The result is resolveVal when val equals the default, and val otherwise. For example,
        /// with val = Default, defVal = Default and resolveVal = Dotted the result is Dotted, while
        /// with val = Solid the result is Solid.
        /// </summary>
        private static object ResolveValueHelper(object val, object defVal, object resolveVal)
        {
            // On object operands != compares references. Two separately boxed equal values
            // therefore count as different, and resolveVal is returned, which in that case equals
            // val anyway.
            if (defVal != resolveVal && object.Equals(val, defVal))
                return resolveVal;

            return val;
        }

        /// <summary>
        /// This should only be used for internal custom properties not abstracted from AppStyling.
        /// </summary>
        internal static object CachePropertyValue(UltraExplorerBar explorerBar, CustomProperty prop, object controlVal, object defVal, object resolveVal)
        {
            // Custom properties are looked up by name, so the enum is first turned into its
            // CUSTOMPROPS name.
            ComponentRole compRole = explorerBar.ComponentRole;
            if (compRole != null)
            {
                string propertyName = GetCustomPropertyName(prop);
                object styleVal = null;
                // A style that does not define the property leaves styleVal null, which is still
                // passed on so the merge can use the control, default and resolve values.
                if (compRole.HasProperty(propertyName))
                {
                    styleVal = compRole.GetProperty(propertyName);
                }

                // The cache key is the CustomProperty int (0 to 2), which is separate from the
                // CachedProperty keys starting at 3.
                return compRole.CachePropertyValue(styleVal, controlVal, defVal, resolveVal, (int)prop);
            }
            else
            {
                return ResolveValueHelper(controlVal, defVal, resolveVal);
            }
        }


        /// <summary>
        /// Retrieves the border style to use for the specified style role.
        /// </summary>
        /// <param name="eRole">Enumeration identifying the role</param>
        /// <returns>Borderstyle of the role</returns>
        internal static UIElementBorderStyle GetRoleBorderStyle(UltraExplorerBar explorerBar, Role eRole)
        {
            // A null bar or an unknown role gives UIElementBorderStyle.Default, which the caching
            // merge then treats as "not set".
            UIRole element = GetRole(explorerBar, eRole);
            if (element == null)
                return UIElementBorderStyle.Default;
            return element.BorderStyle;
        }

        // Marks the cache invalid for all cached custom properties and state property settings.
        internal static void DirtyCachedPropertyVals(UltraExplorerBar explorerBar)
        {
            // Clears values stored under both CustomProperty and CachedProperty keys, so the next
            // GetCachedPropertyVal misses and resolves again. As elsewhere here, the bar itself
            // must be non-null.
            ComponentRole compRole = explorerBar.ComponentRole;
            if (compRole != null)
            {
                compRole.ClearCachedPropertyValues();
            }
        }
        
        /// <summary>
        /// Filled on first use by GetCustomPropertyNames and kept for the lifetime of the process,
        /// since CUSTOMPROPS is fixed.
        /// </summary>
        private static string[] cachedCustomPropertyNames = null;

        // Set of consumable properties: associated with the entire control.
        private static object[] CUSTOMPROPS =
		{
			// Key					Type			Default value		Serialization converter					Constraint
            "ExpansionButtonCollapsedImage", typeof(System.Drawing.Image), null, null, null, 
            "ExpansionButtonExpandedImage"    , typeof(System.Drawing.Image), null, null, null, 
            "ItemHotTrackStyle"               , typeof(ItemHotTrackStyle), ItemHotTrackStyle.Default, null, null,
		};

        // Set of consumable roles
        private static object[] ROLES =
        {
            // UI Roles are mainly to avoid having constants for string names of roles
            Role.ControlArea,
            "ExplorerBarControlArea",
            "ControlArea", new RoleState[] {RoleState.Normal},
            SupportedRoleProperties.BorderStyle,

            Role.GroupHeader,
            "ExplorerBarGroupHeader", 
            "Header", new RoleState[] {RoleState.Normal, RoleState.HotTracked, RoleState.Active, RoleState.Expanded, RoleState.EditMode},
            SupportedRoleProperties.ButtonStyle,

            Role.GroupItemAreaInner,
            "ExplorerBarGroupItemAreaInner", 
            "Base", new RoleState[] {RoleState.Normal, RoleState.HotTracked, RoleState.Active, RoleState.Selected},
            SupportedRoleProperties.None,

            Role.GroupItemAreaOuter,
            "ExplorerBarGroupItemAreaOuter", 
            "Base", new RoleState[] {RoleState.Normal, RoleState.HotTracked, RoleState.Active, RoleState.Selected},
            SupportedRoleProperties.BorderStyle,

            Role.Item,
            "ExplorerBarItem",
            "Base", new RoleState[] {RoleState.Normal, RoleState.HotTracked, RoleState.Active, RoleState.EditMode, RoleState.Checked},
            SupportedRoleProperties.None,
            
            Role.ButtonBase,
            "ExplorerBarButton",
            "Button", new RoleState[] {RoleState.Normal},
            SupportedRoleProperties.None,
            
            Role.NavigationSplitter,
            "ExplorerBarNavigationSplitter",
            "SplitterBar", new RoleState[] {RoleState.Normal},
            SupportedRoleProperties.None,
            
            Role.NavigationOverflowButtonArea,
            "ExplorerBarNavigationOverflowButtonArea",
            "Base", new RoleState[] { RoleState.Normal },
            SupportedRoleProperties.None,
            
            Role.NavigationOverflowButton,
            "ExplorerBarNavigationOverflowButton",
            "ExplorerBarButton",
            new RoleState[] {RoleState.Normal, RoleState.HotTracked, RoleState.Active, RoleState.Selected},
            SupportedRoleProperties.None,
            
            Role.NavigationOverflowQuickCustomizeButton,
            "ExplorerBarNavigationOverflowQuickCustomizeButton",
            "ExplorerBarButton",
            new RoleState[] {RoleState.Normal, RoleState.HotTracked, RoleState.Active},
            SupportedRoleProperties.None,
            
            Role.ItemScrollButton,
            "ExplorerBarItemScrollButton",
            "ExplorerBarButton",
            new RoleState[] {RoleState.Normal, RoleState.HotTracked},
            SupportedRoleProperties.None,
            
            Role.NavigationPaneHeader,
            "ExplorerBarNavigationPaneHeader",
            "ExplorerBarGroupHeader", new RoleState[] {RoleState.Normal},
            SupportedRoleProperties.None,
            
            Role.NavigationPaneExpansionButton,
            "ExplorerBarNavigationPaneExpansionButton",
            "ExplorerBarButton", new RoleState[] { RoleState.Normal, RoleState.HotTracked },
            SupportedRoleProperties.ButtonStyle,
            
            Role.NavigationPaneExpansionButtonExpanded,
            "ExplorerBarNavigationPaneExpansionButtonExpanded",
            "ExplorerBarNavigationPaneExpansionButton", new RoleState[] {RoleState.Normal, RoleState.HotTracked},
            SupportedRoleProperties.ButtonStyle,
            
            Role.NavigationPaneExpansionButtonCollapsed,
            "ExplorerBarNavigationPaneExpansionButtonCollapsed",
            "ExplorerBarNavigationPaneExpansionButton", new RoleState[] {RoleState.Normal, RoleState.HotTracked},
            SupportedRoleProperties.ButtonStyle,
            
            Role.NavigationPaneCollapsedGroupArea,
            "ExplorerBarNavigationPaneCollapsedGroupArea",
            "Base", new RoleState[] {RoleState.Normal, RoleState.HotTracked},
            SupportedRoleProperties.None,
            
            //UIElementBorderStyle Roles
            Role.ExplorerBarNotificationBadge,
            "ExplorerBarNotificationBadge",
            "NotificationBadge", new RoleState[] { RoleState.Normal },
            SupportedRoleProperties.BorderStyle,
            
            Role.ExplorerBarGroupNotificationBadge,
            "ExplorerBarGroupNotificationBadge",
            "ExplorerBarNotificationBadge", new RoleState[] { RoleState.Normal },
            SupportedRoleProperties.BorderStyle,
            
            Role.ExplorerBarItemNotificationBadge,
            "ExplorerBarItemNotificationBadge",
            "ExplorerBarNotificationBadge", new RoleState[] { RoleState.Normal },
            SupportedRoleProperties.BorderStyle
        };
		
        internal static string GetCustomPropertyName(CustomProperty prop)
        {
            // The enum value indexes the array of names directly. For example, ItemHotTrackStyle
            // (2) gives "ItemHotTrackStyle".
            return GetCustomPropertyNames()[(int) prop];
        }

        private static string[] GetCustomPropertyNames()
        {
            // Later calls return the same array instance, so callers must not modify it.
            if (cachedCustomPropertyNames != null)
                return cachedCustomPropertyNames;

            string[] names;
            // For the three rows in CUSTOMPROPS this gives 15 / 5 = 3 names.
            int count = CUSTOMPROPS.Length / 5;
            names = new string[count];
            // Steps one row at a time. Dividing the row start by five gives the slot, so index 10
            // fills slot 2.
            for (int i = 0; i < CUSTOMPROPS.Length; i += 5)
            {
                string propName = (string) (CUSTOMPROPS[i]);
                names[i / 5] = propName;
            }

            cachedCustomPropertyNames = names;

            return names;
        }

        internal static AppStyleProperty[] GetCustomPropertyDefinitions()
        {
            // A new list is built on every call from the same table, so each caller receives its
            // own AppStyleProperty objects.
            System.Collections.ArrayList defs = new System.Collections.ArrayList();

            for (int i = 0; i < CUSTOMPROPS.Length; i += 5)
            {
                string propName = (string)(CUSTOMPROPS[i]);
                // The slot offsets match the CUSTOMPROPS_* constants: type at +1, default at +2,
                // converter at +3, constraint at +4.
                System.Type propType = (System.Type)(CUSTOMPROPS[(1) + i]);
                object propDefVal = CUSTOMPROPS[(2) + i];
                // Both the converter and the constraint slots are null in every current row, and
                // casting null to these types is allowed.
                AppStylePropertyConverter propConverter = (AppStylePropertyConverter)(CUSTOMPROPS[(3) + i]);
                Infragistics.Win.ValueConstraint propConstraint = (Infragistics.Win.ValueConstraint)(CUSTOMPROPS[(4) + i]);

                // The default value and the constraint are set after construction. For
                // ItemHotTrackStyle the default is the boxed ItemHotTrackStyle.Default, while the
                // image properties default to null.
                AppStyleProperty appProp = new AppStyleProperty(propName, propType, propConverter);
                appProp.DefaultValue = propDefVal;
                appProp.Constraint = propConstraint;

                defs.Add(appProp);
            }

            return (AppStyleProperty[])defs.ToArray(typeof(AppStyleProperty));
        }


        internal static void ResolveAppearance(UIRole role, RoleState state, ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            // A null role leaves appData and flags unchanged, so the caller's existing values
            // stand.
            if (role != null)
            {
                role.ResolveAppearance(ref appData, ref flags, state);
            }
        }


        internal static bool HasAppearance(UIRole role, RoleState state)
        {
            if (role != null)
            {
                // The answer depends on the state: a role may define an appearance for HotTracked
                // but not for Normal.
                return role.HasAppearance(state);
            }

            return false;
        }
        
        internal static UIRoleDefinition[] GetRoleDefinitions()
        {
            string[] names;
            UIRoleDefinition[] roleDefs;

            // Asks only for definitions, so the names list is not built and the names output stays
            // null.
            GetRolesHelper(out names, out roleDefs, false, true);

            return roleDefs;
        }

        internal static string[] GetRoleNames()
        {
            string[] names;
            UIRoleDefinition[] roleDefs;

            // Asks only for names, so no UIRoleDefinition objects are created and roleDefs stays
            // null.
            GetRolesHelper(out names, out roleDefs, true, false);

            return names;
        }

        internal static string[] GetRoleNamesInEnumOrderForCaching()
        {
            // There is one slot per ROLES row, and each slot is filled at the index given by the
            // row's Role value, not by its position in the table.
            string[] names = new string[ROLES.Length / 5];

            for (int i = 0; i < ROLES.Length; i += 5)
            {
                Role role = (StyleUtils.Role)(ROLES[i]);
                string roleName = (string)(ROLES[i + 1]);

                int roleIndex = (int)role;
                // The guard skips a Role value that falls outside the array and keeps the first
                // name if a value appears twice. Because the rows follow enum order, row n fills
                // slot n, so for example Item (4) gets "ExplorerBarItem".
                if (roleIndex >= 0 && roleIndex < names.Length && names[roleIndex] == null)
                    names[roleIndex] = roleName;

            }

            return names;
        }

        /// <summary>
        /// Each output is built only when its flag is true and is null otherwise. Both outputs
        /// follow the row order of ROLES.
        /// </summary>
        internal static void GetRolesHelper(out string[] roleNames, out UIRoleDefinition[] roleDefs, bool getRoleNames, bool getRoleDefs)
        {
            // Table rows are read in order. A base role name such as "ExplorerBarButton" or
            // "ExplorerBarNotificationBadge" refers to a role defined on an earlier row.
            System.Collections.ArrayList defs = getRoleDefs ? new System.Collections.ArrayList() : null;
            System.Collections.ArrayList names = getRoleNames ? new System.Collections.ArrayList() : null;

            for (int i = 0; i < ROLES.Length; i += 5)
            {
                Role role = (StyleUtils.Role)(ROLES[i]);
                string roleName = (string)(ROLES[i + 1]);
                string baseRoleName = (string)(ROLES[(2) + i]);
                RoleState[] supportedRoleStates = (RoleState[])(ROLES[(3) + i]);
                // The state array is folded into one flags value starting from zero. For example,
                // GroupItemAreaInner lists Normal, HotTracked, Active and Selected, which combine
                // into Normal | HotTracked | Active | Selected.
                RoleState aggregatedSupportedRoleStates = 0;

                for (int sIndex = 0; sIndex < supportedRoleStates.Length; sIndex++)
                {
                    aggregatedSupportedRoleStates |= supportedRoleStates[sIndex];
                }

                // The supported properties say which role-level properties, such as BorderStyle or
                // ButtonStyle, a style may set. Rows with None allow neither.
                SupportedRoleProperties supportedRoleProps = (SupportedRoleProperties)(ROLES[(4) + i]);

                if (defs != null)
                    defs.Add(new UIRoleDefinition(roleName, baseRoleName, aggregatedSupportedRoleStates, supportedRoleProps));

                if (names != null)
                    names.Add(roleName);
            }

            // ArrayList.ToArray with a type yields a strongly typed array, and it is empty if
            // ROLES has no rows.
            roleDefs = defs == null ? null : (UIRoleDefinition[])defs.ToArray(typeof(UIRoleDefinition));
            roleNames = names == null ? null : (string[])names.ToArray(typeof(string));
        }



        internal static void MergeAppearanceFromApplication(UltraExplorerBar explorerBar,
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Role role, RoleState roleState)
        {
            // Looks up the role for this bar. When the bar or role is null, the appearance and
            // flags come back unchanged. Otherwise the role fills in appearance values for the
            // given state.
            UIRole uiRole = StyleUtils.GetRole(explorerBar, role);
            if (uiRole != null)
            {
                uiRole.ResolveAppearance(ref appearance, ref requestedProps, roleState);
            }
        }

    
    }
}
