/*
 * Supplies the toolbars manager's app styling data and the helpers that read and cache styled
 * values. Two flat object arrays act as tables: the custom property table, six entries per row,
 * becomes published AppStyleProperty descriptors and a lazily cached name list, and the ROLES
 * table, five entries per row, becomes UIRoleDefinition objects and role name lists. Property
 * values are read through GetCachedPropertyVal, which on a miss calls CachePropertyValue to
 * combine the style value with the control's own value inside the manager's ComponentRole;
 * DirtyCachedPropertyVals empties that cache. The CustomProperty and Role enums serve as numeric
 * indexes into these tables and into the component role, so member order and row order must stay
 * in step. The caching helpers accept a null manager and fall back to the control value, while
 * GetRole reads the manager without a null check.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Holds the static style tables for the toolbars manager: the custom style properties it
    /// exposes, the roles with their base roles and states, and helpers that resolve and cache
    /// property values through the manager's ComponentRole.
    /// </summary>
    internal sealed class StyleUtils
    {
        #region Private Constructor

        // This is a static class. No need to ever instantiate it.
        // 
        private StyleUtils() { }

        #endregion //Private Constructor

        #region GetResolutionOrder

        /// <summary>
        /// A null manager has no component role, so resolution falls back to the control's own
        /// settings only.
        /// </summary>
        internal static ResolutionOrderInfo GetResolutionOrder(UltraToolbarsManager manager)
        {
            // Nothing is cached in this method; each call asks the component role again, so
            // callers always get the order the component role reports at that moment.
            if (manager != null)
                return manager.ComponentRole.GetResolutionOrderInfo();
            else
                return new ResolutionOrderInfo(ResolutionOrder.ControlOnly);
        }

        #endregion //GetResolutionOrder

        #region GetRole

        /// <summary>
        /// The manager must not be null; its ComponentRole is read directly. The enum value is
        /// passed as the role index, so it has to line up with the role order the component role
        /// was built with.
        /// </summary>
        internal static UIRole GetRole(UltraToolbarsManager manager, Role role)
        {
            // The cast uses the member's declaration position. Role.Toolbar is the thirteenth
            // member, so index 12 is requested. A null manager throws NullReferenceException on
            // the ComponentRole read, unlike the null-tolerant caching helpers further down.
            return manager.ComponentRole.GetRole((int)role);
        }

        /// <summary>
        /// Same precondition as the overload above. This one also hands back the resolution order,
        /// so a caller gets both from one ComponentRole read.
        /// </summary>
        internal static UIRole GetRole(UltraToolbarsManager manager, Role role, out ResolutionOrderInfo resOrder)
        {
            // Reading ComponentRole once into a local means the resolution order and the role both
            // come from the same component role instance.
            ComponentRole components = manager.ComponentRole;
            // The out parameter is filled before the role lookup. With a null manager the read
            // above has already thrown, so this line is never reached in that case.
            resOrder = components.GetResolutionOrderInfo();
            // Same enum-to-index cast as the single-result overload, so Role.Toolbar again asks
            // for index 12.
            return components.GetRole((int)role);
        }

        #endregion //GetRole

        #region CachedPropertyValue

        // get cached property
        internal static bool GetCachedPropertyVal(UltraToolbarsManager manager, CustomProperty prop, out object val)
        {
            // The enum value is the cache slot, so the CustomProperty order is also the cache
            // layout.
            return GetCachedPropertyVal(manager, (int)prop, out val);
        }
        /// <summary>
        /// Returns false with a null value when there is no manager. Callers then treat the lookup
        /// as a miss and resolve the value themselves.
        /// </summary>
        private static bool GetCachedPropertyVal(UltraToolbarsManager manager, int prop, out object val)
        {
            // A null manager yields a null component role; that is the only way this branch
            // returns false without consulting a cache.
            ComponentRole componentRole = GetComponentRole(manager);
            if (componentRole != null)
            {
                // The component role reports hit or miss itself. Callers rely on the returned
                // flag, not on whether val is null, to decide whether a cached value exists.
                return componentRole.GetCachedProperty(prop, out val);
            }
            else
            {
                // An out parameter must be assigned on every return path; null together with false
                // is how the no-manager case reports a miss.
                val = null;
                return false;
            }
        }

        // get or cache property
        internal static object GetCachedPropertyVal(UltraToolbarsManager manager, CustomProperty prop, object controlVal, object defVal, object resolveVal)
        {
            // Filled by the out call below. On a hit it is returned as it is, without resolving
            // again or looking at the three passed values.
            object val;
            // On a miss the value is resolved and stored in one step. The next call for the same
            // property is then served from the cache until DirtyCachedPropertyVals clears it.
            if (!GetCachedPropertyVal(manager, prop, out val))
            {
                // controlVal, defVal and resolveVal are passed on unchanged as the control value,
                // the not-set marker and the fallback. The cached result therefore reflects the
                // arguments of this first call; later calls with different arguments still get the
                // cached value until DirtyCachedPropertyVals runs.
                val = CachePropertyValue(manager, prop, controlVal, defVal, resolveVal);
            }
            // With a null manager both the miss above and CachePropertyValue take their no-manager
            // paths, so the value comes from ResolveValueHelper and nothing is stored; every call
            // then resolves again.
            return val;
        }

        /// <summary>
        /// Swaps in the fallback only when the control's value still equals the "not set" value.
        /// For example, if val is Color.Empty and defVal is Color.Empty, the result is resolveVal;
        /// any other colour is returned unchanged.
        /// </summary>
        private static object ResolveValueHelper(object val, object defVal, object resolveVal)
        {
            // "!=" on two object references compares identity, not value. So the swap is skipped
            // only when the very same object is passed as both defVal and resolveVal; separately
            // boxed equal values still take the swap, which gives the same result.
            if (defVal != resolveVal && object.Equals(val, defVal))
                return resolveVal;

            // Reached when the control value differs from the not-set marker, or when the marker
            // and the fallback are the same object. For example, an int property with val 5 and
            // defVal 0 returns 5 whatever resolveVal is.
            return val;
        }

        // cache property or return cached value
        internal static object CachePropertyValue(UltraToolbarsManager manager, CustomProperty prop, object controlVal, object notSetVal, object fallbackVal)
        {
            // With no manager there is no style data, so the method drops to the plain
            // control-value resolution at the end.
            ComponentRole componentRole = GetComponentRole(manager);
            if (componentRole != null)
            {
                // The name comes from the first column of the property table, looked up by enum
                // index.
                string propertyName = StyleUtils.GetCustomPropertyName(prop);
                object propStyleVal = null;
                // A property the style does not define leaves propStyleVal null. For Style, that
                // null then falls through to the view-style mapping below.
                if (componentRole.HasProperty(propertyName))
                {
                    // GetProperty returns object, so only the Style property has its runtime type
                    // checked below; every other property passes whatever the style holds straight
                    // to the component role.
                    propStyleVal = componentRole.GetProperty(propertyName);
                }
                // The Style property is the only one derived from another setting. When the app
                // style gives no explicit toolbar style (missing, wrong type or Default), it
                // follows the component's ViewStyle, so the look still matches the chosen view
                // style.
                if (prop == CustomProperty.Style && (!(propStyleVal is ToolbarStyle) || (ToolbarStyle)propStyleVal == ToolbarStyle.Default))
                {
                    // For example, with no Style in the app style and ViewStyle Office2007,
                    // propStyleVal becomes ToolbarStyle.Office2007 before it is handed on. An
                    // explicit non-Default ToolbarStyle from the style never reaches this switch.
                    switch (componentRole.ViewStyle)
                    {
                        // Standard shares the Office XP toolbar look; there is no separate
                        // Standard toolbar style.
                        case ViewStyle.Standard:
                        case ViewStyle.OfficeXp:
                            // Both Standard and OfficeXp land on this assignment.
                            propStyleVal = ToolbarStyle.OfficeXP;
                            break;
                        case ViewStyle.Office2000:
                            // Each remaining case maps a view style to the toolbar style of the
                            // same name.
                            propStyleVal = ToolbarStyle.Office2000;
                            break;
                        case ViewStyle.Office2003:
                            propStyleVal = ToolbarStyle.Office2003;
                            break;
                        case ViewStyle.VisualStudio2005:
                            propStyleVal = ToolbarStyle.VisualStudio2005;
                            break;
                        case ViewStyle.Office2007:
                            propStyleVal = ToolbarStyle.Office2007;
                            break;
                        case ViewStyle.ScenicRibbon:
                            propStyleVal = ToolbarStyle.ScenicRibbon;
                            break;
                        case ViewStyle.Office2010:
                            propStyleVal = ToolbarStyle.Office2010;
                            break;
                        case ViewStyle.Office2013:
                            propStyleVal = ToolbarStyle.Office2013;
                            break;
                        // Any view style without a case here leaves Style at Default. Adding a
                        // ViewStyle value needs a case here for the toolbar style to follow it.
                        default:
                            // Every branch of this switch stores a ToolbarStyle, so a style value
                            // of the wrong type is replaced and the component role always receives
                            // a ToolbarStyle for this property.
                            propStyleVal = ToolbarStyle.Default;
                            break;
                    }
                }
                // The component role decides how the style value, the control value, the "not set"
                // marker and the fallback combine. It also stores the result under the property's
                // index.
                return componentRole.CachePropertyValue(propStyleVal, controlVal, notSetVal, fallbackVal, (int)prop);
            }
            else
            {
                // The style layer has nothing to offer without a manager, so only the control
                // value and fallback count, and nothing is cached.
                return StyleUtils.ResolveValueHelper(controlVal, notSetVal, fallbackVal);
            }
        }

        // dirty property caches
        internal static void DirtyCachedPropertyVals(UltraToolbarsManager manager)
        {
            // Clearing the caches makes the next read of every custom property re-resolve. Call it
            // after the style, the view style or a control-level value changes, or stale values
            // keep being served.
            ComponentRole componentRole = GetComponentRole(manager);
            // Without a manager there is nothing to clear; the no-manager path of
            // CachePropertyValue never stores anything.
            if (componentRole != null)
            {
                // All cached custom properties are dropped together; no single property can be
                // invalidated on its own through this class.
                componentRole.ClearCachedPropertyValues();
            }
        }

        #endregion //CachedPropertyValue

        #region Custom Properties

        /// <summary>
        /// The order of these members must match the row order in GetCustomPropertiesInfo. Both the
        /// name lookup and the cache slot use the numeric value as an index.
        /// </summary>
        internal enum CustomProperty
        {
            /// <summary>
            /// Value 0. Its name is entry 0 of the property table and its row declares
            /// DefaultableBoolean with DefaultableBoolean.Default as default.
            /// </summary>
            AlwaysShowMenusExpanded,
            /// <summary>
            /// Value 1. Its row declares GrabHandleStyle with GrabHandleStyle.Default as default.
            /// </summary>
            GrabHandleStyle,
            /// <summary>
            /// Value 2, the member CachePropertyValue compares against when deciding whether to
            /// derive the value from the component role's ViewStyle.
            /// </summary>
            Style,
            /// <summary>
            /// Value 3. GetCustomPropertyNames reads its name from entry 3 * 6 = 18 of the property
            /// table, the first column of the fourth row.
            /// </summary>
            ToolSeparatorColor,
            ToolSeparatorColor2,
            /// <summary>
            /// The separator colour members come in pairs, each second member with a 2 suffix;
            /// every one of them declares Color with Color.Empty as default.
            /// </summary>
            MenuItemSeparatorColor,
            MenuItemSeparatorColor2,
            NavigationToolSeparatorColor,
            NavigationToolSeparatorColor2,
            /// <summary>
            /// Value 9. This and VerticalToolbarGrabHandleHeight are int properties whose table
            /// default is 0.
            /// </summary>
            HorizontalToolbarGrabHandleWidth,
            VerticalToolbarGrabHandleHeight,
            /// <summary>
            /// Value 11, a Color property defaulting to Color.Empty like the separator colours.
            /// </summary>
            ImageTransparentColor,
            /// <summary>
            /// Value 12. Its row's localization key belongs to the ribbon group of resource strings
            /// rather than the manager's.
            /// </summary>
            RibbonToolSeparatorColor,
            RibbonToolSeparatorColor2,
            /// <summary>
            /// Value 14, an int property. It is the only row whose default is not Default, zero or
            /// Color.Empty: the table gives -4.
            /// </summary>
            RecentHistoryButtonOffset,
            /// <summary>
            /// Value 15, the last real slot, which LastValue aliases.
            /// </summary>
            PopupToolHighlightColor,
            /// <summary>
            /// An alias for the highest member, so a count of CustomProperty.LastValue + 1 (16)
            /// covers every real property; it adds no slot of its own.
            /// </summary>
            LastValue = PopupToolHighlightColor,
        }
        #region GetCustomPropertyNames

        /// <summary>
        /// Built lazily on first use and kept for the life of the process. The table is constant,
        /// so two threads building it at once would produce identical arrays.
        /// </summary>
        private static string[] cachedCustomPropertyNames = null;
        /// <summary>
        /// Returns the shared cached array itself. A caller that wrote into it would change the
        /// name every later lookup gets for that slot.
        /// </summary>
        private static string[] GetCustomPropertyNames()
        {
            // After the first build this is the only work done; the same array instance is
            // returned on every later call.
            if (cachedCustomPropertyNames != null)
                return cachedCustomPropertyNames;

            // A full fresh table is built here only to read one of its columns; once the field
            // below is set, later calls skip this.
            object[] props = StyleUtils.GetCustomPropertiesInfo();
            // Each row holds PROPS_STEP (6) entries, so 16 rows give 96 entries and a 16-element
            // name array.
            string[] propsNames = new string[props.Length / PROPS_STEP];
            // i walks 0, 6, 12 and so on up to 90 for 16 rows, one pass per property.
            for (int i = 0; i < props.Length; i += PROPS_STEP)
            {
                // Only column 0, the property name, is kept; entry i * 6 becomes name i.
                propsNames[i / PROPS_STEP] = (string)props[i];
            }
            // Set after the array is fully filled, so later calls return a complete name list.
            cachedCustomPropertyNames = propsNames;
            return propsNames;
        }

        /// <summary>
        /// Turns an enum value into the string key CachePropertyValue uses to ask the component
        /// role whether the style defines that property.
        /// </summary>
        internal static string GetCustomPropertyName(CustomProperty prop)
        {
            // The cached array, so no table is rebuilt after the first call.
            string[] props = StyleUtils.GetCustomPropertyNames();
            // No range check: a value outside 0..LastValue throws IndexOutOfRangeException.
            return props[(int)prop];
        }
        #endregion //GetCustomPropertyNames

        #region GetCustomPropertiesInfo

        /// <summary>
        /// Entries per row in the property table: name, type, default, converter, constraint,
        /// localization key. Changing the row layout means changing this value and the column
        /// offsets read in GetCustomProperties.
        /// </summary>
        private const int PROPS_STEP = 6;
        /// <summary>
        /// GetCustomProperties casts the name and key columns to string, the type column to Type,
        /// the fourth column to AppStylePropertyConverter and the fifth to ValueConstraint, so a
        /// row holding a value of another type fails there with InvalidCastException. The default
        /// column stays object and is boxed per row.
        /// </summary>
        private static object[] GetCustomPropertiesInfo()
        {
            // A new array is built on every call; only the name list derived from it is cached.
            // Rows must stay in CustomProperty order.
            return new object[]
            {
                //property name                         type                                     default                            converter                callback method                            localization api key
                "AlwaysShowMenusExpanded",              typeof(DefaultableBoolean),              DefaultableBoolean.Default,        null,                    null,                                      "LD_UltraToolbarsManager_P_AlwaysShowMenusExpanded",
                "GrabHandleStyle",                      typeof(GrabHandleStyle),                 GrabHandleStyle.Default,           null,                    null,                                      "LD_ToolbarSettings_P_GrabHandleStyle",
                "Style",                                typeof(ToolbarStyle),                    ToolbarStyle.Default,              null,                    null,                                      "LD_UltraToolbarsManager_P_Style",
                "ToolSeparatorColor",                   typeof(System.Drawing.Color),            System.Drawing.Color.Empty,        null,                    null,                                      "LD_UltraToolbarsManager_P_ToolSeparatorColor",
                "ToolSeparatorColor2",                  typeof(System.Drawing.Color),            System.Drawing.Color.Empty,        null,                    null,                                      "LD_UltraToolbarsManager_P_ToolSeparatorColor2",
                "MenuItemSeparatorColor",               typeof(System.Drawing.Color),            System.Drawing.Color.Empty,        null,                    null,                                      "LD_UltraToolbarsManager_P_MenuItemSeparatorColor",
                "MenuItemSeparatorColor2",              typeof(System.Drawing.Color),            System.Drawing.Color.Empty,        null,                    null,                                      "LD_UltraToolbarsManager_P_MenuItemSeparatorColor2",
                "NavigationToolSeparatorColor",         typeof(System.Drawing.Color),            System.Drawing.Color.Empty,        null,                    null,                                      "LD_UltraToolbarsManager_P_NavigationToolSeparatorColor",
                "NavigationToolSeparatorColor2",        typeof(System.Drawing.Color),            System.Drawing.Color.Empty,        null,                    null,                                      "LD_UltraToolbarsManager_P_NavigationToolSeparatorColor2",
                "HorizontalToolbarGrabHandleWidth",     typeof(int),                             0,                                 null,                    null,                                      "LD_UltraToolbarsManager_P_HorizontalToolbarGrabHandleWidth",
                "VerticalToolbarGrabHandleHeight",      typeof(int),                             0,                                 null,                    null,                                      "LD_UltraToolbarsManager_P_VerticalToolbarGrabHandleHeight",
                "ImageTransparentColor",                typeof(System.Drawing.Color),            System.Drawing.Color.Empty,        null,                    null,                                      "LD_UltraToolbarsManager_P_ImageTransparentColor",
                "RibbonToolSeparatorColor",             typeof(System.Drawing.Color),            System.Drawing.Color.Empty,        null,                    null,                                      "LD_Ribbon_P_ToolSeparatorColor",
                "RibbonToolSeparatorColor2",            typeof(System.Drawing.Color),            System.Drawing.Color.Empty,        null,                    null,                                      "LD_Ribbon_P_ToolSeparatorColor2",
                "RecentHistoryButtonOffset",            typeof(int),                             -4,                                null,                    null,                                      "LD_NavigationToolbarSettings_P_RecentHistoryButtonOffset",
                "PopupToolHighlightColor",              typeof(System.Drawing.Color),            System.Drawing.Color.Empty,        null,                    null,                                      "LD_UltraToolbarsManager_P_PopupToolHighlightColor",
            };
        }
        #endregion //GetCustomPropertiesInfo
        #region GetCustomProperties
        /// <summary>
        /// Builds the property descriptors published to the app styling framework, one per table
        /// row and in the same order.
        /// </summary>
        internal static AppStyleProperty[] GetCustomProperties()
        {
            // A fresh table per call means new AppStyleProperty objects and newly boxed default
            // values every time this runs.
            object[] props = StyleUtils.GetCustomPropertiesInfo();
            // Sixteen rows give sixteen descriptors, in the same order as the CustomProperty
            // members.
            List<AppStyleProperty> properties = new List<AppStyleProperty>();
            // A table length that is not a multiple of 6 would make the last partial row read past
            // the end of the array at i + 5 and throw.
            for (int i = 0; i < props.Length; i += PROPS_STEP)
            {
                // Column 0 is the name the styling framework will use to match this property in an
                // app style.
                string name = (string)props[i];
                // Column 1 is the declared value type, for example typeof(int) for the grab handle
                // sizes.
                Type type = (Type)props[i + 1];
                // Column 2 is kept as object; for RecentHistoryButtonOffset it is a boxed -4.
                object defval = props[i + 2];
                // The converter and constraint columns are null in every row; a null casts to a
                // reference type without error, so those properties get no converter or
                // constraint.
                AppStylePropertyConverter converter = (AppStylePropertyConverter)props[i + 3];
                ValueConstraint constraint = (ValueConstraint)props[i + 4];
                // Column 5 is a resource key, not display text; it is only used for the
                // description lookup below.
                string localizationApiKey = (string)props[i + 5];
                // The converter is a constructor argument, while the default value and constraint
                // are set as properties after construction.
                AppStyleProperty property = new AppStyleProperty(name, type, converter);
                property.DefaultValue = defval;
                property.Constraint = constraint;
                // The description is looked up by its localization key each time this runs, so it
                // follows the current resource strings.
                property.Description = Shared.SR.GetString(localizationApiKey);
                // Added in row order, so descriptor n belongs to CustomProperty value n.
                properties.Add(property);
            }
            // The list is copied out so callers get a plain array they own.
            return properties.ToArray();
        }
        #endregion //GetCustomProperties

        #endregion //Custom Properties

        #region GetComponentRole
        /// <summary>
        /// Null-tolerant accessor used by the caching helpers, so they can treat "no manager" as
        /// "no style data".
        /// </summary>
        internal static ComponentRole GetComponentRole(UltraToolbarsManager manager)
        {
            // Every helper in this class that tolerates a missing manager goes through this check.
            if (manager != null)
            {
                return manager.ComponentRole;
            }
            // A null result is the signal the caching helpers test for to take their no-manager
            // paths.
            return null;
        }
        #endregion //GetComponentRole

        #region Roles / RoleDefitions

        /// <summary>
        /// The numeric value of each role is the index GetRole passes to the component role and the
        /// slot in GetSortedRoleNamesForCaching. Append new roles instead of inserting them, and
        /// add the matching row to ROLES.
        /// </summary>
        internal enum Role
        {
            /// <summary>
            /// Value 0. Its row's base role, ControlArea, is not defined in this table, so the
            /// styling framework has to provide it.
            /// </summary>
            ToolbarDockArea,
            ToolbarDockAreaFloating,
            ToolbarDockAreaVertical,
            ToolbarDockAreaHorizontal,
            /// <summary>
            /// Left and Right derive from ToolbarDockAreaVertical, and Top and Bottom from
            /// ToolbarDockAreaHorizontal, giving a two-level chain under ToolbarDockArea.
            /// </summary>
            ToolbarDockAreaLeft,
            ToolbarDockAreaRight,
            ToolbarDockAreaTop,
            ToolbarDockAreaBottom,
            ToolbarDockAreaPopup,
            /// <summary>
            /// TaskPane and TaskPaneNavigationButtonArea, values 9 and 10, both derive directly
            /// from Base.
            /// </summary>
            TaskPane,
            TaskPaneNavigationButtonArea,

            /// <summary>
            /// Value 11, the parent of Toolbar, MainMenubar, QuickCustomizeToolbar,
            /// TaskPaneToolbar, MiniToolbar, MdiParentMenuBar, NavigationToolbar,
            /// QuickAccessToolbar and RibbonTabItemToolbar in their ROLES rows.
            /// </summary>
            ToolbarBase,
            /// <summary>
            /// Value 12. GetRole(manager, Role.Toolbar) requests index 12, and
            /// GetSortedRoleNamesForCaching stores "Toolbar" in slot 12.
            /// </summary>
            Toolbar,
            ToolbarHorizontal,
            ToolbarVertical,
            MainMenubar,
            MainMenubarHorizontal,
            MainMenubarVertical,
            QuickCustomizeToolbar,
            /// <summary>
            /// Its row lists Normal and Active, while most other toolbar rows list Normal alone.
            /// </summary>
            TaskPaneToolbar,
            /// <summary>
            /// Its row derives from ToolbarHorizontal rather than from ToolbarBase, so it inherits
            /// the horizontal toolbar styling.
            /// </summary>
            ApplicationMenuFooterToolbar,
            MiniToolbar,
            MdiParentMenuBar,
            NavigationToolbar,
            /// <summary>
            /// Back and Forward buttons derive from this role, while
            /// NavigationToolbarRecentHistoryButton derives from Base directly.
            /// </summary>
            NavigationToolbarButton,
            NavigationToolbarBackButton,
            NavigationToolbarForwardButton,
            NavigationToolbarRecentHistoryButton,
            NavigationToolbarButtonArea,
            /// <summary>
            /// Its row's base is PopupMenu, which is declared further down; base names may refer
            /// forward, so rows do not have to list parents first.
            /// </summary>
            NavigationToolbarRecentHistoryMenu,
            /// <summary>
            /// Its row's style name is "ToolbarItemNavigationRecentHistoryMenu", so the name the
            /// styling framework sees differs from this member's name; GetSortedRoleNamesForCaching
            /// stores that style name in this member's slot.
            /// </summary>
            NavigationToolbarRecentHistoryMenuItem,
            NavigationToolbarRecentHistoryMenuItemIconArea,

            /// <summary>
            /// Value 32. Its row derives from Base, and PopupMenu and the list, picker, system,
            /// add-remove and task pane menus derive from it.
            /// </summary>
            Menu,
            /// <summary>
            /// PopupGallery, QatCustomizeMenu and NavigationToolbarRecentHistoryMenu all name
            /// PopupMenu as their base.
            /// </summary>
            PopupMenu,
            ToolbarListMenu,
            PopupGalleryFilterListMenu,
            ToolbarPickerMenu,
            SystemMenu,
            AddRemoveToolsMenu,
            TaskPaneToolbarMenu,
            /// <summary>
            /// Its row derives from Base rather than from Menu.
            /// </summary>
            PopupControlContainer,
            PopupGallery,

            /// <summary>
            /// Value 42, the parent of most toolbar item roles; its own row lists only the Normal
            /// state.
            /// </summary>
            ToolbarItem,
            /// <summary>
            /// Its row supports ButtonStyle, while ToolbarItemButtonVertical, which derives from
            /// it, lists SupportedRoleProperties.None.
            /// </summary>
            ToolbarItemButton,
            ToolbarItemButtonVertical,
            /// <summary>
            /// Its chain in ROLES runs ToolbarItemComboBox, ToolbarItemTextBox,
            /// ToolbarItemTextEditor, ToolbarItemEditor, ToolbarItem, Base; ToolbarItemFontList
            /// sits one level below it.
            /// </summary>
            ToolbarItemComboBox,
            ToolbarItemControlContainer,
            /// <summary>
            /// Its row lists only Normal and Active, while the text editors derived from it add
            /// HotTracked.
            /// </summary>
            ToolbarItemEditor,
            ToolbarItemFontList,
            ToolbarItemLabel,
            ToolbarItemLabelVertical,
            ToolbarItemMaskedEdit,
            /// <summary>
            /// Parent of the colour picker, control container and popup menu item roles, each
            /// listing Normal, HotTracked and Active.
            /// </summary>
            ToolbarItemPopup,
            ToolbarItemPopupColorPicker,
            ToolbarItemPopupControlContainer,
            ToolbarItemPopupMenu,
            ToolbarItemPopupMenuVertical,
            /// <summary>
            /// Derives from ToolbarItemEditor and lists only Normal; the vertical variant derives
            /// from it.
            /// </summary>
            ToolbarItemProgressBar,
            ToolbarItemProgressBarVertical,
            ToolbarItemStateButton,
            ToolbarItemStateButtonVertical,
            ToolbarItemTextEditor,
            ToolbarItemTextBox,
            ToolbarItemQuickCustomize,
            ToolbarItemSystemMenu,
            /// <summary>
            /// Close, Minimize and Restore derive from this role, and ToolbarCloseButton in turn
            /// derives from the Close role.
            /// </summary>
            ToolbarItemSystemAction,
            ToolbarItemSystemActionClose,
            ToolbarItemSystemActionMinimize,
            ToolbarItemSystemActionRestore,
            ToolbarItemTaskPaneLabel,
            /// <summary>
            /// The two task pane menu variants below derive from this role, which itself derives
            /// from ToolbarItemPopupMenu.
            /// </summary>
            ToolbarItemTaskPaneMenu,
            ToolbarItemTaskPaneMenuWithLabel,
            ToolbarItemTaskPaneMenuDropDownOnly,
            ToolbarItemTaskPaneNavigation,
            ToolbarItemTaskPaneNavigationForward,
            ToolbarItemTaskPaneNavigationBack,
            ToolbarItemTaskPaneNavigationHome,
            /// <summary>
            /// Its row supports BorderStyle and lists only the Normal state.
            /// </summary>
            ToolbarItemNewToolPlaceHolder,
            /// <summary>
            /// Derives from ToolbarItemPopupMenu; the vertical variant below derives from
            /// ToolbarItemPopupMenuVertical instead of from this role.
            /// </summary>
            ToolbarItemPopupGallery,
            ToolbarItemPopupGalleryVertical,
            ToolbarItemPopupRibbonGroup,


            //Menus
            //
            MenuItem,
            /// <summary>
            /// Value 82. Its row derives from MenuItem, the member declared just above, which
            /// itself derives from Base.
            /// </summary>
            MenuItemButton,
            /// <summary>
            /// Mirrors the toolbar chain: MenuItemComboBox, MenuItemTextBox, MenuItemTextEditor,
            /// MenuItemEditor, MenuItem.
            /// </summary>
            MenuItemComboBox,
            MenuItemControlContainer,
            MenuItemEditor,
            MenuItemFontList,
            /// <summary>
            /// Derives from Base, not MenuItem. MenuItemLabelHeader and PopupGalleryHeader derive
            /// from it directly, MenuItemQatCustomizeHeader through MenuItemLabelHeader.
            /// </summary>
            MenuItemHeaderBase,
            MenuItemLabel,
            MenuItemLabelHeader,
            /// <summary>
            /// MenuItemMdiWindowListItem and PopupGalleryItem both name this role as their base.
            /// </summary>
            MenuItemListItem,
            MenuItemMaskedEdit,
            MenuItemMdiWindowListItem,
            MenuItemPopup,
            MenuItemPopupColorPicker,
            MenuItemPopupControlContainer,
            MenuItemPopupMenu,
            MenuItemAddRemoveToolPopup,
            MenuItemProgressBar,
            /// <summary>
            /// Derives from MenuItemButton; the task pane, toolbar list, gallery filter list,
            /// add-remove tool and QAT customize tool items derive from it.
            /// </summary>
            MenuItemStateButton,
            MenuItemTextEditor,
            MenuItemTextBox,
            MenuItemSystemAction,
            MenuItemTaskPane,
            MenuItemToolbarList,
            MenuItemPopupGalleryFilterList,
            MenuItemToolbarPicker,
            MenuItemAddRemoveTool,
            MenuItemNewToolPlaceHolder,
            MenuItemLockToolbars,
            MenuItemCustomize,
            MenuItemResetToolbar,
            MenuItemPopupGallery,
            MenuItemQatAddRemove,
            MenuItemQatCustomizeTool,
            MenuItemQatCustomizeHeader,
            MenuItemQatPosition,
            MenuItemMinimizeRibbon,
            MenuItemCustomizeQAT,
            MenuItemCustomizeRibbon,

            /// <summary>
            /// Its row is the only one whose states include Checked.
            /// </summary>
            MenuCheckMark,
            MenuIconArea,
            MenuIconAreaRecentlyUsed,
            MenuIconAreaNonRecentlyUsed,
            MenuSideStrip,
            /// <summary>
            /// Derives from MenuItemButton and supports ButtonStyle; the Up and Down variants keep
            /// ButtonStyle too.
            /// </summary>
            MenuScrollButton,
            MenuScrollButtonUp,
            MenuScrollButtonDown,
            MenuExpander,
            /// <summary>
            /// Derives from Base and supports BorderStyle, with Normal and HotTracked states.
            /// </summary>
            MenuTearAwayStrip,

            /// <summary>
            /// Its base is the toolbar item close action role, so it sits four levels below
            /// ToolbarItem.
            /// </summary>
            ToolbarCloseButton,
            /// <summary>
            /// The vertical and horizontal grab handle roles derive from it; all three list only
            /// Normal.
            /// </summary>
            ToolbarGrabHandle,
            ToolbarGrabHandleVertical,
            ToolbarGrabHandleHorizontal,
            ToolbarFloatingCaption,

            /// <summary>
            /// Chain for the edit areas: FontList, ComboBox, TextBox, TextBase, EditArea;
            /// MaskedEdit derives from TextBase and ProgressBar from EditArea directly.
            /// </summary>
            ToolbarEditArea,
            ToolbarEditAreaTextBase,
            ToolbarEditAreaTextBox,
            ToolbarEditAreaComboBox,
            ToolbarEditAreaFontList,
            ToolbarEditAreaMaskedEdit,
            ToolbarEditAreaProgressBar,

            /// <summary>
            /// Pager and PagerContentArea both derive from Base and support BorderStyle.
            /// </summary>
            Pager,
            PagerContentArea,
            /// <summary>
            /// Derives from MenuItemButton with ButtonStyle; the Up and Down rows below list
            /// SupportedRoleProperties.None.
            /// </summary>
            PagerScrollButton,
            PagerScrollButtonUp,
            PagerScrollButtonDown,

            /// <summary>
            /// Derives from ToolbarItemLabel and lists Normal and HotTracked.
            /// </summary>
            PopupGalleryFilterBar,
            /// <summary>
            /// The group, preview and item areas all derive from ControlArea, the same external
            /// base as ToolbarDockArea.
            /// </summary>
            PopupGalleryGroupArea,
            PopupGalleryPreviewArea,
            PopupGalleryHeader,
            PopupGalleryItemArea,
            /// <summary>
            /// Derives from MenuItemListItem and lists five states, including Selected, Pressed and
            /// HotTrackSelected; the preview variant repeats them.
            /// </summary>
            PopupGalleryItem,
            PopupGalleryItemPreview,
            PopupGalleryItemImageHighlight,
            /// <summary>
            /// Its base PopupGalleryPreviewButton is declared three members later, another forward
            /// reference in the table.
            /// </summary>
            PopupGalleryPreviewDropDownButton,
            PopupGalleryPreviewScrollDownButton,
            PopupGalleryPreviewScrollUpButton,
            /// <summary>
            /// Derives from Button, a base role not defined in this table.
            /// </summary>
            PopupGalleryPreviewButton,

            /// <summary>
            /// Both application menu halves derive from Menu and list only Normal.
            /// </summary>
            ApplicationMenuLeft,
            ApplicationMenuRight,

            /// <summary>
            /// Value 161 by declaration position; its row derives from Base.
            /// </summary>
            Ribbon,
            RibbonCaptionArea,
            /// <summary>
            /// Derives from the external Button role; the close, maximize, minimize, restore,
            /// context help and display options caption buttons derive from it.
            /// </summary>
            RibbonCaptionButton,
            RibbonCaptionCloseButton,
            RibbonCaptionMaximizeButton,
            RibbonCaptionMinimizeButton,
            RibbonCaptionRestoreButton,
            RibbonCaptionContextHelpButton,
            RibbonCaptionDisplayOptionsButton,
            RibbonDisplayOptionsMenuItem,
            /// <summary>
            /// Derives from Header, a base role supplied outside this table, as RibbonGroupCaption
            /// does.
            /// </summary>
            RibbonContextualTabGroupCaption,
            /// <summary>
            /// Derives from Base and lists Normal, Pressed and HotTracked.
            /// </summary>
            ApplicationMenuButton,
            /// <summary>
            /// Lists Normal and HotTracked; RibbonGroupDropDown derives from it with the same
            /// states.
            /// </summary>
            RibbonGroup,
            RibbonGroupDropDown,
            RibbonGroupDialogBoxLauncher,
            RibbonGroupCaption,
            RibbonGroupCollapsed,
            /// <summary>
            /// The Left and Right pager buttons derive from it; all three derive ultimately from
            /// Button.
            /// </summary>
            RibbonPagerButton,
            RibbonPagerButtonLeft,
            RibbonPagerButtonRight,
            /// <summary>
            /// Derives from TabItem, and its row lists Normal, Selected, HotTracked, Active and
            /// HotTrackSelected, the states GetRoleState can produce.
            /// </summary>
            RibbonTabItem,
            RibbonTabItemArea,
            /// <summary>
            /// Derives from TabClientArea; the drop-down variant below derives from it, both
            /// listing Normal and Selected.
            /// </summary>
            RibbonTabPage,
            RibbonTabPageDropDown,
            RibbonTabItemToolbar,

            RibbonGroupItem,
            /// <summary>
            /// Its row and the state button row are the only ones whose states include Disabled.
            /// </summary>
            RibbonGroupItemButton,
            /// <summary>
            /// Derives from RibbonGroupItemButton and lists seven states, the most of any row.
            /// </summary>
            RibbonGroupItemStateButton,
            RibbonGroupItemButtonGroup,
            RibbonGroupItemEditor,
            RibbonGroupItemProgressBar,
            RibbonGroupItemTextEditor,
            RibbonGroupItemMaskedEdit,
            RibbonGroupItemTextBox,
            /// <summary>
            /// Chain: ComboBox, TextBox, TextEditor, Editor, RibbonGroupItem;
            /// RibbonGroupItemFontList sits one level below.
            /// </summary>
            RibbonGroupItemComboBox,
            RibbonGroupItemFontList,
            RibbonGroupItemGalleryPreview,
            RibbonGroupItemLabel,
            RibbonGroupItemNewToolPlaceHolder,
            /// <summary>
            /// Parent of the ribbon colour picker, control container and popup menu items, each
            /// listing Normal, HotTracked, Pressed and Active.
            /// </summary>
            RibbonGroupItemPopup,
            RibbonGroupItemPopupColorPicker,
            RibbonGroupItemPopupControlContainer,
            RibbonGroupItemPopupMenu,
            RibbonGroupItemPopupGallery,
            RibbonGroupItemControlContainer,

            QatCustomizeMenu,
            /// <summary>
            /// Derives from ToolbarItemQuickCustomize, and QatQuickCustomizeToolbar derives from
            /// QuickCustomizeToolbar.
            /// </summary>
            QatItemQuickCustomize,
            QatQuickCustomizeToolbar,

            /// <summary>
            /// Top and Bottom variants derive from it; it derives from ToolbarBase like the other
            /// toolbars.
            /// </summary>
            QuickAccessToolbar,
            QuickAccessToolbarBottom,
            QuickAccessToolbarTop,

            //tool form
            ToolbarFormBorder,

            //popup menu resize handle
            PopupMenuResizeHandle,

            /// <summary>
            /// The header and navigation menu rows support BorderStyle; the content area row lists
            /// None.
            /// </summary>
            ApplicationMenu2010Header,
            ApplicationMenu2010NavigationMenu,
            ApplicationMenu2010ContentArea,
            ApplicationMenuHeader,

            /// <summary>
            /// Derives from RibbonGroupItem and lists only Normal.
            /// </summary>
            RibbonGroupSeperator,
            /// <summary>
            /// Derives from ToolbarItemButton and lists Normal, Pressed and HotTracked.
            /// </summary>
            ApplicationMenuBackButton,

            /// <summary>
            /// The last member and the last ROLES row; its base NotificationBadge is not defined in
            /// this table.
            /// </summary>
            ToolNotificationBadge,
        }

        // {RoleEnum, RoleName, BaseRoleName, RoleStates, SupportedProps}
        internal const int ROLES_STEP = 5;
        /// <summary>
        /// Column offsets within one ROLES row; each row is ROLES_STEP (5) entries long.
        /// </summary>
        internal const int ROLES_ROLE_ENUM = 0;
        internal const int ROLES_ROLE_NAME = ROLES_ROLE_ENUM + 1;
        internal const int ROLES_BASE_ROLE_NAME = ROLES_ROLE_NAME + 1;
        internal const int ROLES_STATES = ROLES_BASE_ROLE_NAME + 1;
        internal const int ROLES_SUPPORTED_PROPS = ROLES_STATES + 1;

        /// <summary>
        /// A flat table of five-entry rows: enum, style name, base role name, states, supported
        /// properties. Base names that are not defined here refer to roles supplied by the styling
        /// library. The rows follow the Role order, so row i belongs to Role value i.
        /// </summary>
        private static object[] ROLES = {   
			StyleUtils.Role.ToolbarDockArea, "ToolbarDockArea", "ControlArea", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarDockAreaFloating, "ToolbarDockAreaFloating", "ToolbarDockArea", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarDockAreaVertical, "ToolbarDockAreaVertical", "ToolbarDockArea", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarDockAreaHorizontal, "ToolbarDockAreaHorizontal", "ToolbarDockArea", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarDockAreaLeft, "ToolbarDockAreaLeft", "ToolbarDockAreaVertical", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarDockAreaRight, "ToolbarDockAreaRight", "ToolbarDockAreaVertical", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarDockAreaTop, "ToolbarDockAreaTop", "ToolbarDockAreaHorizontal", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarDockAreaBottom, "ToolbarDockAreaBottom", "ToolbarDockAreaHorizontal", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarDockAreaPopup, "ToolbarDockAreaPopup", "ToolbarDockArea", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.TaskPane, "TaskPane", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.TaskPaneNavigationButtonArea, "TaskPaneNavigationButtonArea", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
									StyleUtils.Role.ToolbarBase, "ToolbarBase", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.Toolbar, "Toolbar", "ToolbarBase", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarHorizontal, "ToolbarHorizontal", "Toolbar", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarVertical, "ToolbarVertical", "Toolbar", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.MainMenubar, "MainMenubar", "ToolbarBase", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.MainMenubarHorizontal, "MainMenubarHorizontal", "MainMenubar", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.MainMenubarVertical, "MainMenubarVertical", "MainMenubar", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.QuickCustomizeToolbar, "QuickCustomizeToolbar", "ToolbarBase", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.TaskPaneToolbar, "TaskPaneToolbar", "ToolbarBase", new RoleState[] { RoleState.Normal |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ApplicationMenuFooterToolbar, "ApplicationMenuFooterToolbar", "ToolbarHorizontal", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.MiniToolbar, "MiniToolbar", "ToolbarBase", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.MdiParentMenuBar, "MdiParentMenuBar", "ToolbarBase", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.NavigationToolbar, "NavigationToolbar", "ToolbarBase", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.NavigationToolbarButton, "NavigationToolbarButton", "Base", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Pressed }, SupportedRoleProperties.None,
			StyleUtils.Role.NavigationToolbarBackButton, "NavigationToolbarBackButton", "NavigationToolbarButton", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Pressed }, SupportedRoleProperties.None,
			StyleUtils.Role.NavigationToolbarForwardButton, "NavigationToolbarForwardButton", "NavigationToolbarButton", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Pressed }, SupportedRoleProperties.None,
			StyleUtils.Role.NavigationToolbarRecentHistoryButton, "NavigationToolbarRecentHistoryButton", "Base", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Pressed }, SupportedRoleProperties.None,
			StyleUtils.Role.NavigationToolbarButtonArea, "NavigationToolbarButtonArea", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.NavigationToolbarRecentHistoryMenu, "NavigationToolbarRecentHistoryMenu", "PopupMenu", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.NavigationToolbarRecentHistoryMenuItem, "ToolbarItemNavigationRecentHistoryMenu", "MenuItem", new RoleState[] { RoleState.Normal |
													 RoleState.Selected |
													 RoleState.HotTracked |
													 RoleState.HotTrackSelected }, SupportedRoleProperties.None,
			StyleUtils.Role.NavigationToolbarRecentHistoryMenuItemIconArea, "NavigationToolbarRecentHistoryMenuItemIconArea", "MenuIconArea", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.Menu, "Menu", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupMenu, "PopupMenu", "Menu", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarListMenu, "ToolbarListMenu", "Menu", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupGalleryFilterListMenu, "PopupGalleryFilterListMenu", "Menu", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarPickerMenu, "ToolbarPickerMenu", "Menu", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.SystemMenu, "SystemMenu", "Menu", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.AddRemoveToolsMenu, "AddRemoveToolsMenu", "Menu", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.TaskPaneToolbarMenu, "TaskPaneToolbarMenu", "Menu", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupControlContainer, "PopupControlContainer", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupGallery, "PopupGallery", "PopupMenu", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItem, "ToolbarItem", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemButton, "ToolbarItemButton", "ToolbarItem", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.ButtonStyle,
			StyleUtils.Role.ToolbarItemButtonVertical, "ToolbarItemButtonVertical", "ToolbarItemButton", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemComboBox, "ToolbarItemComboBox", "ToolbarItemTextBox", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemControlContainer, "ToolbarItemControlContainer", "ToolbarItem", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemEditor, "ToolbarItemEditor", "ToolbarItem", new RoleState[] { RoleState.Normal |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemFontList, "ToolbarItemFontList", "ToolbarItemComboBox", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemLabel, "ToolbarItemLabel", "ToolbarItem", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemLabelVertical, "ToolbarItemLabelVertical", "ToolbarItemLabel", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemMaskedEdit, "ToolbarItemMaskedEdit", "ToolbarItemTextEditor", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemPopup, "ToolbarItemPopup", "ToolbarItem", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemPopupColorPicker, "ToolbarItemPopupColorPicker", "ToolbarItemPopup", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemPopupControlContainer, "ToolbarItemPopupControlContainer", "ToolbarItemPopup", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemPopupMenu, "ToolbarItemPopupMenu", "ToolbarItemPopup", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemPopupMenuVertical, "ToolbarItemPopupMenuVertical", "ToolbarItemPopupMenu", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemProgressBar, "ToolbarItemProgressBar", "ToolbarItemEditor", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemProgressBarVertical, "ToolbarItemProgressBarVertical", "ToolbarItemProgressBar", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemStateButton, "ToolbarItemStateButton", "ToolbarItemButton", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemStateButtonVertical, "ToolbarItemStateButtonVertical", "ToolbarItemStateButton", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemTextEditor, "ToolbarItemTextEditor", "ToolbarItemEditor", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemTextBox, "ToolbarItemTextBox", "ToolbarItemTextEditor", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemQuickCustomize, "ToolbarItemQuickCustomize", "ToolbarItem", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemSystemMenu, "ToolbarItemSystemMenu", "ToolbarItemButton", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemSystemAction, "ToolbarItemSystemAction", "ToolbarItemButton", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemSystemActionClose, "ToolbarItemSystemActionClose", "ToolbarItemSystemAction", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemSystemActionMinimize, "ToolbarItemSystemActionMinimize", "ToolbarItemSystemAction", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemSystemActionRestore, "ToolbarItemSystemActionRestore", "ToolbarItemSystemAction", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemTaskPaneLabel, "ToolbarItemTaskPaneLabel", "ToolbarItemLabel", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemTaskPaneMenu, "ToolbarItemTaskPaneMenu", "ToolbarItemPopupMenu", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemTaskPaneMenuWithLabel, "ToolbarItemTaskPaneMenuWithLabel", "ToolbarItemTaskPaneMenu", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemTaskPaneMenuDropDownOnly, "ToolbarItemTaskPaneMenuDropDownOnly", "ToolbarItemTaskPaneMenu", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemTaskPaneNavigation, "ToolbarItemTaskPaneNavigation", "ToolbarItem", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Pressed }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemTaskPaneNavigationForward, "ToolbarItemTaskPaneNavigationForward", "ToolbarItemTaskPaneNavigation", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Pressed }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemTaskPaneNavigationBack, "ToolbarItemTaskPaneNavigationBack", "ToolbarItemTaskPaneNavigation", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Pressed }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemTaskPaneNavigationHome, "ToolbarItemTaskPaneNavigationHome", "ToolbarItemTaskPaneNavigation", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Pressed }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemNewToolPlaceHolder, "ToolbarItemNewToolPlaceHolder", "ToolbarItem", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.BorderStyle,
			StyleUtils.Role.ToolbarItemPopupGallery, "ToolbarItemPopupGallery", "ToolbarItemPopupMenu", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemPopupGalleryVertical, "ToolbarItemPopupGalleryVertical", "ToolbarItemPopupMenuVertical", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarItemPopupRibbonGroup, "ToolbarItemPopupRibbonGroup", "ToolbarItem", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItem, "MenuItem", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemButton, "MenuItemButton", "MenuItem", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemComboBox, "MenuItemComboBox", "MenuItemTextBox", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemControlContainer, "MenuItemControlContainer", "MenuItem", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemEditor, "MenuItemEditor", "MenuItem", new RoleState[] { RoleState.Normal |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemFontList, "MenuItemFontList", "MenuItemComboBox", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemHeaderBase, "MenuItemHeaderBase", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemLabel, "MenuItemLabel", "MenuItem", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemLabelHeader, "MenuItemLabelHeader", "MenuItemHeaderBase", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemListItem, "MenuItemListItem", "MenuItem", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemMaskedEdit, "MenuItemMaskedEdit", "MenuItemTextEditor", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemMdiWindowListItem, "MenuItemMdiWindowListItem", "MenuItemListItem", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemPopup, "MenuItemPopup", "MenuItem", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemPopupColorPicker, "MenuItemPopupColorPicker", "MenuItemPopup", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemPopupControlContainer, "MenuItemPopupControlContainer", "MenuItemPopup", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemPopupMenu, "MenuItemPopupMenu", "MenuItemPopup", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemAddRemoveToolPopup, "MenuItemAddRemoveToolPopup", "MenuItemPopup", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemProgressBar, "MenuItemProgressBar", "MenuItemEditor", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemStateButton, "MenuItemStateButton", "MenuItemButton", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemTextEditor, "MenuItemTextEditor", "MenuItemEditor", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemTextBox, "MenuItemTextBox", "MenuItemTextEditor", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemSystemAction, "MenuItemSystemAction", "MenuItemButton", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemTaskPane, "MenuItemTaskPane", "MenuItemStateButton", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemToolbarList, "MenuItemToolbarList", "MenuItemStateButton", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemPopupGalleryFilterList, "MenuItemPopupGalleryFilterList", "MenuItemStateButton", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemToolbarPicker, "MenuItemToolbarPicker", "MenuItemButton", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemAddRemoveTool, "MenuItemAddRemoveTool", "MenuItemStateButton", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemNewToolPlaceHolder, "MenuItemNewToolPlaceHolder", "MenuItem", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemLockToolbars, "MenuItemLockToolbars", "MenuItem", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemCustomize, "MenuItemCustomize", "MenuItem", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemResetToolbar, "MenuItemResetToolbar", "MenuItem", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemPopupGallery, "MenuItemPopupGallery", "MenuItemPopupMenu", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemQatAddRemove, "MenuItemQatAddRemove", "MenuItem", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemQatCustomizeTool, "MenuItemQatCustomizeTool", "MenuItemStateButton", new RoleState[] { RoleState.Normal |
													 RoleState.Pressed |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemQatCustomizeHeader, "MenuItemQatCustomizeHeader", "MenuItemLabelHeader", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemQatPosition, "MenuItemQatPosition", "MenuItem", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemMinimizeRibbon, "MenuItemMinimizeRibbon", "MenuItem", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemCustomizeQAT, "MenuItemCustomizeQAT", "MenuItem", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuItemCustomizeRibbon, "MenuItemCustomizeRibbon", "MenuItem", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuCheckMark, "MenuCheckMark", "Base", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Checked }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuIconArea, "MenuIconArea", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuIconAreaRecentlyUsed, "MenuIconAreaRecentlyUsed", "MenuIconArea", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuIconAreaNonRecentlyUsed, "MenuIconAreaNonRecentlyUsed", "MenuIconArea", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuSideStrip, "MenuSideStrip", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.MenuScrollButton, "MenuScrollButton", "MenuItemButton", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked }, SupportedRoleProperties.ButtonStyle,
			StyleUtils.Role.MenuScrollButtonUp, "MenuScrollButtonUp", "MenuScrollButton", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked }, SupportedRoleProperties.ButtonStyle,
			StyleUtils.Role.MenuScrollButtonDown, "MenuScrollButtonDown", "MenuScrollButton", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked }, SupportedRoleProperties.ButtonStyle,
			StyleUtils.Role.MenuExpander, "MenuExpander", "MenuItemButton", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked }, SupportedRoleProperties.ButtonStyle,
			StyleUtils.Role.MenuTearAwayStrip, "MenuTearAwayStrip", "Base", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked }, SupportedRoleProperties.BorderStyle,
			StyleUtils.Role.ToolbarCloseButton, "ToolbarCloseButton", "ToolbarItemSystemActionClose", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked }, SupportedRoleProperties.ButtonStyle,
			StyleUtils.Role.ToolbarGrabHandle, "ToolbarGrabHandle", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarGrabHandleVertical, "ToolbarGrabHandleVertical", "ToolbarGrabHandle", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarGrabHandleHorizontal, "ToolbarGrabHandleHorizontal", "ToolbarGrabHandle", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarFloatingCaption, "ToolbarFloatingCaption", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarEditArea, "ToolbarEditArea", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarEditAreaTextBase, "ToolbarEditAreaTextBase", "ToolbarEditArea", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarEditAreaTextBox, "ToolbarEditAreaTextBox", "ToolbarEditAreaTextBase", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarEditAreaComboBox, "ToolbarEditAreaComboBox", "ToolbarEditAreaTextBox", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarEditAreaFontList, "ToolbarEditAreaFontList", "ToolbarEditAreaComboBox", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarEditAreaMaskedEdit, "ToolbarEditAreaMaskedEdit", "ToolbarEditAreaTextBase", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarEditAreaProgressBar, "ToolbarEditAreaProgressBar", "ToolbarEditArea", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.Pager, "Pager", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.BorderStyle,
			StyleUtils.Role.PagerContentArea, "PagerContentArea", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.BorderStyle,
			StyleUtils.Role.PagerScrollButton, "PagerScrollButton", "MenuItemButton", new RoleState[] { RoleState.Normal | 
													 RoleState.HotTracked }, SupportedRoleProperties.ButtonStyle,
			StyleUtils.Role.PagerScrollButtonUp, "PagerScrollButtonUp", "PagerScrollButton", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.PagerScrollButtonDown, "PagerScrollButtonDown", "PagerScrollButton", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupGalleryFilterBar, "PopupGalleryFilterBar", "ToolbarItemLabel", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupGalleryGroupArea, "PopupGalleryGroupArea", "ControlArea", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupGalleryPreviewArea, "PopupGalleryPreviewArea", "ControlArea", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupGalleryHeader, "PopupGalleryHeader", "MenuItemHeaderBase", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupGalleryItemArea, "PopupGalleryItemArea", "ControlArea", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupGalleryItem, "PopupGalleryItem", "MenuItemListItem", new RoleState[] { RoleState.Normal |
													 RoleState.Selected |
													 RoleState.HotTracked |
													 RoleState.Pressed |
													 RoleState.HotTrackSelected }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupGalleryItemPreview, "PopupGalleryItemPreview", "PopupGalleryItem", new RoleState[] { RoleState.Normal |
													 RoleState.Selected |
													 RoleState.HotTracked |
													 RoleState.Pressed |
													 RoleState.HotTrackSelected }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupGalleryItemImageHighlight, "PopupGalleryItemImageHighlight", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupGalleryPreviewDropDownButton, "PopupGalleryPreviewDropDownButton", "PopupGalleryPreviewButton", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Pressed }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupGalleryPreviewScrollDownButton, "PopupGalleryPreviewScrollDownButton", "PopupGalleryPreviewButton", new RoleState[] { RoleState.Normal | 
													 RoleState.HotTracked |
													 RoleState.Pressed }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupGalleryPreviewScrollUpButton, "PopupGalleryPreviewScrollUpButton", "PopupGalleryPreviewButton", new RoleState[] { RoleState.Normal | 
													 RoleState.HotTracked |
													 RoleState.Pressed }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupGalleryPreviewButton, "PopupGalleryPreviewButton", "Button", new RoleState[] { RoleState.Normal |
													 RoleState.HotTracked |
													 RoleState.Pressed }, SupportedRoleProperties.None,
			StyleUtils.Role.ApplicationMenuLeft, "ApplicationMenuLeft", "Menu", new RoleState[] {   RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ApplicationMenuRight, "ApplicationMenuRight", "Menu", new RoleState[] {   RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.Ribbon, "Ribbon", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonCaptionArea, "RibbonCaptionArea", "Base", new RoleState[] { RoleState.Normal |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonCaptionButton, "RibbonCaptionButton", "Button", new RoleState[] { RoleState.Normal |
												 RoleState.Pressed |
												 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonCaptionCloseButton, "RibbonCaptionCloseButton", "RibbonCaptionButton", new RoleState[] { RoleState.Normal |
												 RoleState.Pressed |
												 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonCaptionMaximizeButton, "RibbonCaptionMaximizeButton", "RibbonCaptionButton", new RoleState[] { RoleState.Normal |
												 RoleState.Pressed |
												 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonCaptionMinimizeButton, "RibbonCaptionMinimizeButton", "RibbonCaptionButton", new RoleState[] { RoleState.Normal |
												 RoleState.Pressed |
												 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonCaptionRestoreButton, "RibbonCaptionRestoreButton", "RibbonCaptionButton", new RoleState[] { RoleState.Normal |
												 RoleState.Pressed |
												 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonCaptionContextHelpButton, "RibbonCaptionContextHelpButton", "RibbonCaptionButton", new RoleState[] { RoleState.Normal |
												 RoleState.Pressed |
												 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonCaptionDisplayOptionsButton, "RibbonCaptionDisplayOptionsButton", "RibbonCaptionButton", new RoleState[] { RoleState.Normal |
												 RoleState.Pressed |
												 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonDisplayOptionsMenuItem, "RibbonDisplayOptionsMenuItem", "MenuItem", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonContextualTabGroupCaption, "RibbonContextualTabGroupCaption", "Header", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ApplicationMenuButton, "ApplicationMenuButton", "Base", new RoleState[] { RoleState.Normal |
												 RoleState.Pressed |
												 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroup, "RibbonGroup", "Base", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupDropDown, "RibbonGroupDropDown", "RibbonGroup", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupDialogBoxLauncher, "RibbonGroupDialogBoxLauncher", "Button", new RoleState[] { RoleState.Normal |
												 RoleState.Pressed |
												 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupCaption, "RibbonGroupCaption", "Header", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupCollapsed, "RibbonGroupCollapsed", "Button", new RoleState[] { RoleState.Normal |
												 RoleState.Pressed |
												 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonPagerButton, "RibbonPagerButton", "Button", new RoleState[] { RoleState.Normal |
											 RoleState.Pressed |
											 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonPagerButtonLeft, "RibbonPagerButtonLeft", "RibbonPagerButton", new RoleState[] { RoleState.Normal |
												 RoleState.Pressed |
												 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonPagerButtonRight, "RibbonPagerButtonRight", "RibbonPagerButton", new RoleState[] { RoleState.Normal |
												 RoleState.Pressed |
												 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonTabItem, "RibbonTabItem", "TabItem", new RoleState[] { RoleState.Normal |
											 RoleState.Selected |
											 RoleState.HotTracked |
											 RoleState.Active |
											 RoleState.HotTrackSelected }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonTabItemArea, "RibbonTabItemArea", "TabItemArea", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonTabPage, "RibbonTabPage", "TabClientArea", new RoleState[] { RoleState.Normal |
										 RoleState.Selected }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonTabPageDropDown, "RibbonTabPageDropDown", "RibbonTabPage", new RoleState[] { RoleState.Normal |
										 RoleState.Selected }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonTabItemToolbar, "RibbonTabItemToolbar", "ToolbarBase", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItem, "RibbonGroupItem", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemButton, "RibbonGroupItemButton", "RibbonGroupItem", new RoleState[] { RoleState.Normal |
												 RoleState.Pressed |
												 RoleState.HotTracked |
												 RoleState.Active |
												 RoleState.Disabled}, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemStateButton, "RibbonGroupItemStateButton", "RibbonGroupItemButton", new RoleState[] { RoleState.Normal |
												 RoleState.Selected |
												 RoleState.Pressed |
												 RoleState.HotTracked |
												 RoleState.Active |
												 RoleState.HotTrackSelected |
												 RoleState.Disabled }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemButtonGroup, "RibbonGroupItemButtonGroup", "RibbonGroupItem", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemEditor, "RibbonGroupItemEditor", "RibbonGroupItem", new RoleState[] { RoleState.Normal |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemProgressBar, "RibbonGroupItemProgressBar", "RibbonGroupItemEditor", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemTextEditor, "RibbonGroupItemTextEditor", "RibbonGroupItemEditor", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemMaskedEdit, "RibbonGroupItemMaskedEdit", "RibbonGroupItemTextEditor", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemTextBox, "RibbonGroupItemTextBox", "RibbonGroupItemTextEditor", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemComboBox, "RibbonGroupItemComboBox", "RibbonGroupItemTextBox", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemFontList, "RibbonGroupItemFontList", "RibbonGroupItemComboBox", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemGalleryPreview, "RibbonGroupItemGalleryPreview", "RibbonGroupItem", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemLabel, "RibbonGroupItemLabel", "RibbonGroupItem", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemNewToolPlaceHolder, "RibbonGroupItemNewToolPlaceHolder", "RibbonGroupItem", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemPopup, "RibbonGroupItemPopup", "RibbonGroupItem", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Pressed |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemPopupColorPicker, "RibbonGroupItemPopupColorPicker", "RibbonGroupItemPopup", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Pressed |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemPopupControlContainer, "RibbonGroupItemPopupControlContainer", "RibbonGroupItemPopup", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Pressed |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemPopupMenu, "RibbonGroupItemPopupMenu", "RibbonGroupItemPopup", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Pressed |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemPopupGallery, "RibbonGroupItemPopupGallery", "RibbonGroupItemPopupMenu", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Pressed |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.RibbonGroupItemControlContainer, "RibbonGroupItemControlContainer", "RibbonGroupItem", new RoleState[] { RoleState.Normal |
												 RoleState.HotTracked |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.QatCustomizeMenu, "QatCustomizeMenu", "PopupMenu", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.QatItemQuickCustomize, "QatItemQuickCustomize", "ToolbarItemQuickCustomize", new RoleState[] { RoleState.Normal |
												 RoleState.Pressed |
												 RoleState.HotTracked |
												 RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.QatQuickCustomizeToolbar, "QatQuickCustomizeToolbar", "QuickCustomizeToolbar", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.QuickAccessToolbar, "QuickAccessToolbar", "ToolbarBase", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.QuickAccessToolbarBottom, "QuickAccessToolbarBottom", "QuickAccessToolbar", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.QuickAccessToolbarTop, "QuickAccessToolbarTop", "QuickAccessToolbar", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolbarFormBorder, "ToolbarFormBorder", "Base", new RoleState[] { RoleState.Normal | RoleState.Active }, SupportedRoleProperties.None,
			StyleUtils.Role.PopupMenuResizeHandle, "PopupMenuResizeHandle", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ApplicationMenu2010Header, "ApplicationMenu2010Header", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.BorderStyle,
			StyleUtils.Role.ApplicationMenu2010NavigationMenu, "ApplicationMenu2010NavigationMenu", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.BorderStyle,
			StyleUtils.Role.ApplicationMenu2010ContentArea, "ApplicationMenu2010ContentArea", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ApplicationMenuHeader, "ApplicationMenuHeader", "Base", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
            StyleUtils.Role.RibbonGroupSeperator, "RibbonGroupSeperator", "RibbonGroupItem", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.None,
			StyleUtils.Role.ApplicationMenuBackButton, "ApplicationMenuBackButton", "ToolbarItemButton", new RoleState[] { RoleState.Normal |
																																						RoleState.Pressed |
																																						RoleState.HotTracked }, SupportedRoleProperties.None,
			StyleUtils.Role.ToolNotificationBadge, "ToolNotificationBadge", "NotificationBadge", new RoleState[] { RoleState.Normal }, SupportedRoleProperties.BorderStyle
        };
        #region GetRoleDefinitions
        /// <summary>
        /// Only the definitions are requested, so no name list is built.
        /// </summary>
        internal static UIRoleDefinition[] GetRoleDefinitions()
        {
            string[] roleNames;
            UIRoleDefinition[] roleDefs;

            // The two flags are getRoleNames then getRoleDefs; false for names leaves roleNames
            // null, and it is discarded here.
            StyleUtils.GetRolesHelper(out roleNames, out roleDefs, false, true);

            // A new array on every call, one definition per ROLES row, in row order.
            return roleDefs;
        }
        #endregion //GetRoleDefinitions

        #region GetRoleNames
        /// <summary>
        /// Only the names are requested, in ROLES row order, so no definitions are built.
        /// </summary>
        internal static string[] GetRoleNames()
        {
            string[] roleNames;
            UIRoleDefinition[] roleDefs;

            // The definitions flag is false, so roleDefs comes back null and no UIRoleDefinition
            // objects are created.
            StyleUtils.GetRolesHelper(out roleNames, out roleDefs, true, false);

            // The order follows the rows, not the enum values; GetSortedRoleNamesForCaching gives
            // the enum-indexed form.
            return roleNames;
        }
        #endregion //GetRoleNames


        #region GetSortedRoleNamesForCaching

        /// <summary>
        /// Returns the role names indexed by Role value rather than by row order. The array length
        /// is the number of rows (ROLES.Length / 5).
        /// </summary>
        internal static string[] GetSortedRoleNamesForCaching()
        {
            // The length is the row count, so every Role value has a slot as long as each member
            // has exactly one row.
            string[] roles = new string[StyleUtils.ROLES.Length / StyleUtils.ROLES_STEP];
            for (int i = 0; i < StyleUtils.ROLES.Length; i += StyleUtils.ROLES_STEP)
            {
                // Column 0 holds the boxed Role; here it decides the slot, which GetRolesHelper
                // never reads.
                StyleUtils.Role roleEnum = (StyleUtils.Role)StyleUtils.ROLES[i];
                string roleName = (string)StyleUtils.ROLES[i + StyleUtils.ROLES_ROLE_NAME];
                // For example the Toolbar row gives index 12, so roles[12] becomes "Toolbar".
                int index = (int)roleEnum;
                // An out-of-range enum is skipped. If two rows use the same enum, the first one
                // wins. A Role value with no row leaves its slot null.
                if (index >= 0 && index < roles.Length && roles[index] == null)
                {
                    // The stored name is the style name from column 1, which can differ from the
                    // enum member's name.
                    roles[index] = roleName;
                }
            }

            // Positions follow enum values, so a caller can index the result with (int)role
            // directly.
            return roles;
        }

        #endregion // GetSortedRoleNamesForCaching

        #region GetRolesHelper
        /// <summary>
        /// One pass over ROLES serves both public entry points. Each flag chooses which output is
        /// built; an output not requested is returned as null.
        /// </summary>
        internal static void GetRolesHelper(out string[] roleNames, out UIRoleDefinition[] roleDefs, bool getRoleNames, bool getRoleDefs)
        {
            // A list exists only for a requested output; a null list both skips the Add below and
            // yields a null result.
            List<UIRoleDefinition> newRoleDefs = getRoleDefs ? new List<UIRoleDefinition>() : null;
            List<string> newRoleNames = getRoleNames ? new List<string>() : null;

            for (int i = 0; i < StyleUtils.ROLES.Length; i += StyleUtils.ROLES_STEP)
            {
                // Column 0, the enum, is not read here, so definitions and names follow row order
                // and do not depend on the enum values.
                string roleName = (string)StyleUtils.ROLES[i + StyleUtils.ROLES_ROLE_NAME];
                string baseRoleName = (string)StyleUtils.ROLES[i + StyleUtils.ROLES_BASE_ROLE_NAME];
                // Each row stores a RoleState array, typically with one element holding all of the
                // role's states OR-ed together.
                RoleState[] states = (RoleState[])StyleUtils.ROLES[i + StyleUtils.ROLES_STATES];
                // One SupportedRoleProperties value per row, such as ButtonStyle, BorderStyle or
                // None.
                SupportedRoleProperties supportedProps = (SupportedRoleProperties)StyleUtils.ROLES[i + StyleUtils.ROLES_SUPPORTED_PROPS];
                // The fold starts at Normal, so every definition includes Normal, even one whose
                // states array is empty.
                RoleState allStates = RoleState.Normal;
                for (int s = 0; s < states.Length; s++)
                {
                    // A row may list its states as one combined flag value or as separate
                    // elements; OR-ing them all gives the same mask either way.
                    allStates |= states[s];
                }
                // One definition per row, built from the name, the base name, the merged state
                // mask and the supported properties.
                if (newRoleDefs != null)
                    newRoleDefs.Add(new UIRoleDefinition(roleName, baseRoleName, allStates, supportedProps));

                // Names are added in the same pass, so index n in the names matches index n in the
                // definitions when both are requested.
                if (newRoleNames != null)
                    newRoleNames.Add(roleName);
            }
            // Both outs are assigned on every path, as C# requires, with null for any output not
            // requested.
            roleDefs = (newRoleDefs == null) ? null : newRoleDefs.ToArray();
            roleNames = (newRoleNames == null) ? null : newRoleNames.ToArray();
        }
        #endregion // GetRolesHelper
        #endregion //Roles / RoleDefitions

        #region GetRoleStateFromPhase

        /// <summary>
        /// Maps a ribbon tab resolution phase to the role state used for styling. Tab, Final and
        /// any unknown phase all resolve as Normal, so they never pick up state-specific styling.
        /// </summary>
        internal static RoleState GetRoleState(RibbonTab.AppearanceResolutionPhase phase)
        {
            RoleState state;
            // Each of the first four cases maps a phase to the role state of the matching name.
            switch (phase)
            {
                case RibbonTab.AppearanceResolutionPhase.Active:
                    // Active is one of the states RibbonTabItem lists in its ROLES row.
                    state = RoleState.Active;
                    break;
                case RibbonTab.AppearanceResolutionPhase.Selected:
                    // Selected is also listed by RibbonTabPage and RibbonTabPageDropDown.
                    state = RoleState.Selected;
                    break;
                case RibbonTab.AppearanceResolutionPhase.HotTrack:
                    state = RoleState.HotTracked;
                    break;
                case RibbonTab.AppearanceResolutionPhase.HotTrackSelected:
                    // HotTrackSelected is a distinct state, not a merge of HotTracked and Selected
                    // here.
                    state = RoleState.HotTrackSelected;
                    break;
                case RibbonTab.AppearanceResolutionPhase.Tab:
                    state = RoleState.Normal;
                    break;
                case RibbonTab.AppearanceResolutionPhase.Final:
                    state = RoleState.Normal;
                    break;
                default:
                    state = RoleState.Normal;
                    break;
            }
            // Exactly one state is returned per call; the phase is never combined with Normal.
            return state;
        }

        #endregion //GetRoleStateFromPhase
    }
}
