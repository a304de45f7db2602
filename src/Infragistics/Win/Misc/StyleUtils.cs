/*
 * Static helpers that connect the misc Ultra controls to the AppStyling system: they look up a
 * control's ComponentRole, fetch UIRoles from it, and merge style values with control values
 * according to the component's resolution order. Most control-based overloads simply fetch the
 * ComponentRole and forward to an overload that takes the role, and most of those then deal with a
 * null role. Three flat object arrays hold static metadata and are read in fixed strides: ROLES
 * (six entries per role), COMPONENTS (eight per component) and the custom property info (seven per
 * property). Enum values index into these tables, so the row order of each table must match its
 * enum. Resolved property values are stored through the component role's cache and cleared through
 * DirtyCachedPropertyVals.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.Misc
{
	#region StyleUtils Class
	/// <summary>
	/// Consolidates utility methods primarily used by the AppStyling code.
	/// </summary>
	internal sealed class StyleUtils
	{
		#region Private Member Variables

		/// <summary>
		/// Number of entries in each ROLES row; the ROLES_* constants below are column offsets
		/// within a row, so row r's name sits at r * ROLES_STEP + ROLES_ROLE_NAME.
		/// </summary>
		internal const int ROLES_STEP = 6;
		internal const int ROLES_ROLE_ENUM = 0;
		internal const int ROLES_ROLE_NAME = 1;
		internal const int ROLES_BASE_ROLE_NAME = 2;
		internal const int ROLES_ASSOCIATED_COMPONENTS = 3;
		internal const int ROLES_SUPPORTED_PROPERTIES = 4;
		internal const int ROLES_STATES = 5;

		/// <summary>
		/// Number of entries in each COMPONENTS row: component, name, type, editor type, use
		/// scrollbars, use tooltips, supported properties and main role, read at offsets 0 through
		/// 7.
		/// </summary>
		private const int COMPONENTS_STEP = 8;

		#endregion //Private Member Variables

		#region Private ctor
		// hide ctor since we just have static methods
		private StyleUtils()
		{
		}
		#endregion //Private ctor

		#region Methods

		#region GetRoleInfo stuff

		#region UseControlInfo
		/// <summary>
		/// True when the control's resolution order allows the control's own settings to take part;
		/// it is the UseControlInfo flag of the order computed from the control's component role.
		/// </summary>
		internal static bool UseControlInfo( UltraControlBase ultraCtrl )
		{
			ResolutionOrderInfo resOrder = GetResolutionOrder( ultraCtrl );

			return resOrder.UseControlInfo;
		}
		#endregion //UseControlInfo
		
		#region GetResolutionOrder
		/// <summary>
		/// Resolution order comes from the static ComponentRole.GetResolutionOrderInfo, which
		/// receives the control's component role even when that is null.
		/// </summary>
		internal static ResolutionOrderInfo GetResolutionOrder( UltraControlBase ultraCtrl )
		{
			AppStyling.ComponentRole componentRole = GetComponentRole(ultraCtrl);

			return AppStyling.ComponentRole.GetResolutionOrderInfo(componentRole);
		}
		#endregion //GetResolutionOrder

		#region GetComponentRole

		/// <summary>
		/// Both overloads just read the ComponentRole property, which may be null when no style
		/// applies; callers below check for null before using it.
		/// </summary>
		internal static AppStyling.ComponentRole GetComponentRole(UltraControlBase ultraCtrl)
		{
			return ultraCtrl.ComponentRole;
		}

		internal static AppStyling.ComponentRole GetComponentRole(UltraStylableComponent ultraStylableComponent)
		{
			return ultraStylableComponent.ComponentRole;
		}
		#endregion GetComponentRole
		
		#region GetRole

		#region NEW
		/// <summary>
		/// Convenience overload that discards the resolution order computed along the way.
		/// </summary>
		internal static AppStyling.UIRole GetRole( UltraControlBase ultraCtrl, Role role )
		{
			ResolutionOrderInfo resOrder;
			return GetRole( ultraCtrl, role, out resOrder );
		}

		/// <summary>
		/// The Role enum value is passed as an int to the component role, so a role is found by its
		/// enum number rather than its name; a null component role yields null.
		/// </summary>
		internal static AppStyling.UIRole GetRole( AppStyling.ComponentRole componentRole, Role role )
		{
			if ( componentRole == null )
				return null;

			return componentRole.GetRole( (int)role );
		}
		
		/// <summary>
		/// Resolves the control's component role and forwards to the overload that also reports the
		/// resolution order.
		/// </summary>
		internal static AppStyling.UIRole GetRole( UltraControlBase ultraCtrl, Role role, out ResolutionOrderInfo resOrder )
		{
			return GetRole( GetComponentRole( ultraCtrl ), role, out resOrder );
		}
		
		internal static AppStyling.UIRole GetRole( AppStyling.ComponentRole componentRole, Role role, out ResolutionOrderInfo resOrder )
		{
			// The resolution order is assigned before the null check, so callers get an order even
			// when no role is returned, which lets ResolveAppearance still apply the control's own
			// appearance.
			resOrder = AppStyling.ComponentRole.GetResolutionOrderInfo(componentRole);

			if (componentRole == null)
				return null;

			return componentRole.GetRole( (int)role );
		}

		#endregion //NEW
		#endregion //GetRole

		#region GetCachedPropertyVal
		/// <summary>
		/// Returns false with val set to null when the control has no component role; otherwise the
		/// component role reports whether a value is stored in the slot numbered by prop.
		/// </summary>
		internal static bool GetCachedPropertyVal( UltraControlBase ultraCtrl, CachedProperty prop, out object val )
		{
			AppStyling.ComponentRole componentRole = GetComponentRole(ultraCtrl);

			if (componentRole != null)
				return componentRole.GetCachedProperty((int)prop, out val);

			val = null;
			return false;
		}
		#endregion //GetCachedPropertyVal

		#region CacheBorderStylePropertyValue
		/// <summary>
		/// Looks up the UIRole for eRole on the control, then defers to the overload that takes the
		/// role object.
		/// </summary>
		internal static object CacheBorderStylePropertyValue( UltraControlBase ultraCtrl, CachedProperty prop, Role eRole, 
			UIElementBorderStyle controlVal, UIElementBorderStyle resolveVal )
		{
			return CacheBorderStylePropertyValue( ultraCtrl, prop, GetRole(ultraCtrl, eRole), controlVal, resolveVal );
		}

		/// <summary>
		/// The role's border style is taken as the style value; UIElementBorderStyle.Default serves
		/// as the default value marking when resolveVal should be used.
		/// </summary>
		internal static object CacheBorderStylePropertyValue( UltraControlBase ultraCtrl, CachedProperty prop, 
			AppStyling.UIRole role, UIElementBorderStyle controlVal, UIElementBorderStyle resolveVal )
		{
			UIElementBorderStyle styleValue = GetRoleBorderStyle( ultraCtrl, role );
			
			// Border style values are boxed to object here, so the result must be cast back to
			// UIElementBorderStyle by the caller.
			return CachePropertyValue( ultraCtrl, prop, styleValue, controlVal, UIElementBorderStyle.Default, resolveVal );
		}
		#endregion //CacheBorderStylePropertyValue

		#region CacheButtonStylePropertyValue
		internal static object CacheButtonStylePropertyValue( UltraControlBase ultraCtrl, CachedProperty prop, Role eRole, 
			UIElementButtonStyle controlVal, UIElementButtonStyle resolveVal )
		{
			return CacheButtonStylePropertyValue( ultraCtrl, prop, GetRole( ultraCtrl, eRole ), controlVal, resolveVal );
		}

		internal static object CacheButtonStylePropertyValue( UltraControlBase ultraCtrl, CachedProperty prop, 
			AppStyling.UIRole role, UIElementButtonStyle controlVal, UIElementButtonStyle resolveVal )
		{
			UIElementButtonStyle styleValue = GetRoleButtonStyle( ultraCtrl, role );
			
			return CachePropertyValue( ultraCtrl, prop, styleValue, controlVal, UIElementButtonStyle.Default, resolveVal );
		}
		#endregion //CacheButtonStylePropertyValue

		#region CachePropertyValue

		#region CachedPropertyValue
		/// <summary>
		/// With a component role, the style value, control value, default and resolved value go to
		/// the role's CachePropertyValue, using prop's int value as the cache slot; without one,
		/// the style value is ignored and nothing is cached.
		/// </summary>
		internal static object CachePropertyValue( UltraControlBase ultraCtrl, CachedProperty prop, object styleValue, 
			object controlVal, object defVal, object resolveVal )
		{
			AppStyling.ComponentRole componentRole = GetComponentRole(ultraCtrl);

			if (componentRole != null)
				return componentRole.CachePropertyValue(styleValue, controlVal, defVal, resolveVal, (int)prop);

			// No component role: only the control value is considered, with defVal substituted by
			// resolveVal.
			return ResolveValueHelper(controlVal, defVal, resolveVal);
		}

		/// <summary>
		/// Returns resolveVal when val equals defVal by object.Equals and defVal and resolveVal are
		/// different objects, otherwise returns val. Example: val Default, defVal Default,
		/// resolveVal Solid gives Solid; val Raised gives Raised.
		/// </summary>
		private static object ResolveValueHelper(object val, object defVal, object resolveVal)
		{
			// if the default values don't match, we should check for values
			// that indicate we should use the "resolved" value
			//
			if (defVal != resolveVal && object.Equals(val, defVal))
				return resolveVal;

			return val;
		}

		/// <summary>
		/// Variant used for custom properties: instead of taking a style value from the caller, it
		/// reads the property from the component role by the name tied to prop.
		/// </summary>
		internal static object CachePropertyValue( UltraControlBase ultraCtrl, CachedProperty prop,
			object controlVal, object defVal, object resolveVal )
		{
			AppStyling.ComponentRole componentRole = GetComponentRole(ultraCtrl);

			if (componentRole != null)
			{
				// The name comes from the custom property table by prop's index, so prop must have
				// a row there, such as GroupBoxCaptionAlignment giving "CaptionAlignment".
				string propName = GetCustomPropertyName(prop);
				object styleValue = null;

				// HasProperty is checked first so that a property the style does not set leaves
				// styleValue null.
				if (componentRole.HasProperty(propName))
				{
					styleValue = componentRole.GetProperty(propName);
				}

				// The slot number is the CachedProperty int, the same number GetCachedPropertyVal
				// reads, so both must use the same prop for a value to round-trip.
				return componentRole.CachePropertyValue(styleValue, controlVal, defVal, resolveVal, (int)prop);
			}

			return ResolveValueHelper(controlVal, defVal, resolveVal);
		}
		#endregion //CachedPropertyValue

		#endregion //CachePropertyValue

		#region GetResolvedButtonStyle
		/// <summary>
		/// Resolves the Role enum against the control's component role, then uses the overload
		/// taking the role object.
		/// </summary>
		internal static UIElementButtonStyle GetResolvedButtonStyle( UltraControlBase ultraCtrl,
			Role eRole, UIElementButtonStyle controlVal, UIElementButtonStyle resolveVal )
		{
			AppStyling.ComponentRole componentRole = GetComponentRole( ultraCtrl );
			return GetResolvedButtonStyle( componentRole, GetRole( componentRole, eRole ), controlVal, resolveVal );
		}

		internal static UIElementButtonStyle GetResolvedButtonStyle( UltraControlBase ultraCtrl,
			AppStyling.UIRole role, UIElementButtonStyle controlVal, UIElementButtonStyle resolveVal )
		{
			AppStyling.ComponentRole componentRole = GetComponentRole(ultraCtrl );
			return GetResolvedButtonStyle( componentRole, role, controlVal, resolveVal );
		}

		/// <summary>
		/// Final overload: combines the role's button style with the control value under the
		/// component's resolution order, without touching the property cache.
		/// </summary>
		internal static UIElementButtonStyle GetResolvedButtonStyle(AppStyling.ComponentRole componentRole,
			AppStyling.UIRole role, UIElementButtonStyle controlVal, UIElementButtonStyle resolveVal)
		{

			ResolutionOrder resolutionOrder;

			// With no component role, the default resolution order is used; the role lookup below
			// also yields Default because GetRoleButtonStyle returns Default for a null role.
			if (componentRole == null)
				resolutionOrder = ResolutionOrder.Default;
			else
				resolutionOrder = componentRole.ResolutionOrder;

			// UIElementButtonStyle.Default is the value marking "not set", letting
			// CalculateResolvedValue fall back to resolveVal; the boxed result is cast back to the
			// enum.
			return (UIElementButtonStyle)StyleUtilities.CalculateResolvedValue(resolutionOrder,
				GetRoleButtonStyle(componentRole, role), controlVal, UIElementButtonStyle.Default, resolveVal);
		}

		#endregion //GetResolvedButtonStyle

		#region GetResolvedBorderStyle
		internal static UIElementBorderStyle GetResolvedBorderStyle( UltraControlBase ultraCtrl,
			Role eRole, UIElementBorderStyle controlVal, UIElementBorderStyle resolveVal)
		{
			AppStyling.ComponentRole componentRole = GetComponentRole( ultraCtrl );
			return GetResolvedBorderStyle( componentRole, GetRole( componentRole, eRole ), controlVal, resolveVal );
		}

		internal static UIElementBorderStyle GetResolvedBorderStyle( UltraControlBase ultraCtrl,
			AppStyling.UIRole role, UIElementBorderStyle controlVal, UIElementBorderStyle resolveVal)
		{
			AppStyling.ComponentRole componentRole = GetComponentRole(ultraCtrl );
			return GetResolvedBorderStyle( componentRole, role, controlVal, resolveVal );
		}

		internal static UIElementBorderStyle GetResolvedBorderStyle(AppStyling.ComponentRole componentRole,
			AppStyling.UIRole role, UIElementBorderStyle controlVal, UIElementBorderStyle resolveVal)
		{
			ResolutionOrder resolutionOrder;

			if (componentRole == null)
				resolutionOrder = ResolutionOrder.Default;
			else
				resolutionOrder = componentRole.ResolutionOrder;

			return (UIElementBorderStyle)StyleUtilities.CalculateResolvedValue(resolutionOrder,
				GetRoleBorderStyle(componentRole, role), controlVal, UIElementBorderStyle.Default, resolveVal);
		}
		#endregion //GetResolvedBorderStyle

		#region GetRoleBorderStyle
		/// <summary>
		/// The four overloads converge on the last one; only a non-null UIRole produces a border
		/// style other than Default.
		/// </summary>
		internal static UIElementBorderStyle GetRoleBorderStyle(
			UltraControlBase ultraCtrl, Role eRole )
		{
			return GetRoleBorderStyle( GetComponentRole( ultraCtrl ), eRole );
		}

		internal static UIElementBorderStyle GetRoleBorderStyle(
			UltraControlBase ultraCtrl, AppStyling.UIRole role )
		{
			return GetRoleBorderStyle( GetComponentRole( ultraCtrl ), role );
		}

		internal static UIElementBorderStyle GetRoleBorderStyle(
			AppStyling.ComponentRole componentRole, Role eRole )
		{
			return GetRoleBorderStyle( componentRole, GetRole( componentRole, eRole ) );
		}

		/// <summary>
		/// componentRole is not used here; the border style is read straight from the role, unlike
		/// button style, which asks the role with the component role passed in.
		/// </summary>
		internal static UIElementBorderStyle GetRoleBorderStyle(
			AppStyling.ComponentRole componentRole, AppStyling.UIRole role )
		{
			if ( role == null )
				return UIElementBorderStyle.Default;

			return role.BorderStyle;
		}
		#endregion //GetRoleBorderStyle

		#region GetRoleButtonStyle
		
		internal static UIElementButtonStyle GetRoleButtonStyle(
			UltraControlBase ultraCtrl, Role eRole )
		{
			return GetRoleButtonStyle( GetComponentRole( ultraCtrl ), eRole );
		}

		internal static UIElementButtonStyle GetRoleButtonStyle(
			UltraControlBase ultraCtrl, AppStyling.UIRole role )
		{
			return GetRoleButtonStyle( GetComponentRole(ultraCtrl), role );
		}

		/// <summary>
		/// Looks the role up by its enum number, returning Default when the component role is null
		/// or has no such role.
		/// </summary>
		internal static UIElementButtonStyle GetRoleButtonStyle(
			AppStyling.ComponentRole componentRole, Role eRole )
		{
			AppStyling.UIRole role = GetRole( componentRole, eRole );

			if ( role == null )
				return UIElementButtonStyle.Default;

			return role.GetButtonStyle( componentRole );
		}

		/// <summary>
		/// Button style depends on the component role as well, so it is passed to GetButtonStyle
		/// rather than read from a plain property.
		/// </summary>
		internal static UIElementButtonStyle GetRoleButtonStyle(
			AppStyling.ComponentRole componentRole, AppStyling.UIRole role )
		{
			if ( role == null )
				return UIElementButtonStyle.Default;

			return role.GetButtonStyle( componentRole );
		}
		#endregion //GetRoleButtonStyle

		#region DirtyCachedPropertyVals
		/// <summary>
		/// Calls ClearCachedPropertyValues on the component role shared with CachePropertyValue and
		/// GetCachedPropertyVal; a control without a component role is left as is.
		/// </summary>
		internal static void DirtyCachedPropertyVals( UltraControlBase ultraCtrl )
		{
			AppStyling.ComponentRole componentRole = GetComponentRole(ultraCtrl);

			if (componentRole != null)
				componentRole.ClearCachedPropertyValues();
		}
		#endregion //DirtyCachedPropertyVals
		
		#region Component Role stuff

		#region GetCustomPropertyNames
        /// <summary>
        /// Lazily filled cache of property names in custom property table order; once set it is
        /// returned without rebuilding.
        /// </summary>
        private static string[] cachedCustomPropertyNames = null;

        private static string[] GetCustomPropertyNames()
		{
            if (cachedCustomPropertyNames != null)
                return cachedCustomPropertyNames;

			Object[] info = GetCustomPropertiesInfo();
			// Each property takes seven entries, so the name count is the table length divided by
			// seven; the name is the first entry of each row.
			string[] names = new string[info.Length / 7];

			// Steps one row at a time: entries 0, 7, 14 and so on hold names, stored at positions
			// 0, 1, 2.
			for ( int i = 0; i < info.Length; i += 7 )
				names[i / 7] = (string)info[i];

            cachedCustomPropertyNames = names;
            return cachedCustomPropertyNames;
		}
		#endregion //GetCustomPropertyNames

		#region GetCustomPropertyName
		// this should be in sync with the cached vals above
		internal static string GetCustomPropertyName( CachedProperty prop )
		{
			// The CachedProperty int is used directly as an index into the names, so enum order
			// must match the table's row order; ImageTransparentColor (0) maps to
			// "ImageTransparentColor", BorderStyleInner (1) to "BorderStyleInner".
			string[] names = GetCustomPropertyNames();
			return names[(int)prop];
		}
		#endregion //GetCustomPropertyName

		#region GetCustomPropertiesInfo
		/// <summary>
		/// Each member's int value is both an index into the custom property names and a cache slot
		/// number on the component role, so inserting or reordering members shifts both.
		/// </summary>
		internal enum CachedProperty
		{
			ImageTransparentColor,
			
			BorderStyleInner,
			
			GroupBoxBorderStyle,
			GroupBoxCaptionAlignment,
			GroupBoxHeaderPosition,
			GroupBoxVerticalTextOrientation,
			GroupBoxViewStyle,
			HeaderBorderStyle,
			GroupBoxExpansionIndicator,
			ExpansionIndicatorCollapsed,
			ExpansionIndicatorExpanded,

			PageNumberDisplayStyle,
					
			UseHotTracking,
	
			ButtonExtent,
	
			DragIndicatorColor,
			DragIndicatorOpacity,
	
			ShowShadows,
			
			Style,

			DisplayStyle,
			BorderStyle,
			ButtonStyle,

			PageBorderStyle,
			PageNumberBorderStyle,
			PageViewBoxBorderStyle,

			EmptyTileAreaBorderStyle,
			TileDropAreaBorderStyle,


			/// <summary>
			/// Alias for the highest member, equal to TileDropAreaBorderStyle.
			/// </summary>
			LastValue = TileDropAreaBorderStyle
		}

		// this should be in sync with the internal CachedProperty enum
		// define the values from this class in priority order (when an 
		// instance of this class handles both border style and image
		// transparent color, border style should come first)
		// 
		private static object[] GetCustomPropertiesInfo()
		{
			// Each row holds seven entries: name, value type, default value, converter, value
			// constraint, component flags and a resource key for the description. Converter and
			// constraint are null in every row here. A new array is built on each call, so callers
			// may keep or alter the result.
			return new object[]{
				
				// imageTransparentColor
				"ImageTransparentColor", typeof(Color), Color.Empty, null, null,
				ComponentType.UltraButton | ComponentType.UltraDropDownButton | ComponentType.UltraFormattedLinkLabel | ComponentType.UltraLabel, "LD_ControlBase_P_ImageTransparentColor",
				
				//border style inner
				"BorderStyleInner", typeof(UIElementBorderStyle), UIElementBorderStyle.Default, null, null, ComponentType.UltraLabel, "LD_UltraLabel_P_BorderStyleInner",				
				"BorderStyle", typeof(GroupBoxBorderStyle), GroupBoxBorderStyle.Default, null, null, ComponentType.UltraExpandableGroupBox|ComponentType.UltraGroupBox, "LD_UltraFormattedLinkLabel_P_BorderStyle",
				"CaptionAlignment", typeof(GroupBoxCaptionAlignment), GroupBoxCaptionAlignment.Default, null, null, ComponentType.UltraExpandableGroupBox|ComponentType.UltraGroupBox, "LD_UltraGroupBox_P_CaptionAlignment",
				"HeaderPosition", typeof(GroupBoxHeaderPosition), GroupBoxHeaderPosition.Default, null, null, ComponentType.UltraExpandableGroupBox|ComponentType.UltraGroupBox, "LD_UltraGroupBox_P_HeaderPosition",
				"VerticalTextOrientation", typeof(GroupBoxVerticalTextOrientation), GroupBoxVerticalTextOrientation.Default, null, null, ComponentType.UltraExpandableGroupBox|ComponentType.UltraGroupBox, "LD_UltraGroupBox_P_VerticalTextOrientation",
				"ViewStyle", typeof(GroupBoxViewStyle), GroupBoxViewStyle.Default, null, null, ComponentType.UltraExpandableGroupBox|ComponentType.UltraGroupBox, "LD_UltraGroupBox_P_ViewStyle",
				"HeaderBorderStyle", typeof(UIElementBorderStyle), UIElementBorderStyle.Default, null, null, ComponentType.UltraExpandableGroupBox|ComponentType.UltraGroupBox, "LD_UltraGroupBox_P_HeaderBorderStyle",
				"ExpansionIndicator", typeof(GroupBoxExpansionIndicator), GroupBoxExpansionIndicator.Default, null, null, ComponentType.UltraExpandableGroupBox, "LD_UltraExpandableGroupBox_P_ExpansionIndicator",
				"ExpansionIndicatorCollapsed", typeof(Image), null, null, null, ComponentType.UltraExpandableGroupBox, "LD_UltraExpandableGroupBox_P_ExpansionIndicatorCollapsed",
				"ExpansionIndicatorExpanded", typeof(Image), null, null, null, ComponentType.UltraExpandableGroupBox, "LD_UltraExpandableGroupBox_P_ExpansionIndicatorExpanded",

				"PageNumberDisplayStyle", typeof(Printing.PageNumberDisplayStyle), Printing.PageNumberDisplayStyle.Default, null, null, ComponentType.UltraPrintPreviewControl | ComponentType.UltraPrintPreviewThumbnail, "LD_PreviewSettings_P_PageNumberDisplayStyle",

				"UseHotTracking", typeof(DefaultableBoolean), DefaultableBoolean.Default, null, null, 
					ComponentType.UltraButton|ComponentType.UltraDropDownButton|ComponentType.UltraExpandableGroupBox|ComponentType.UltraLabel|ComponentType.UltraSplitter, "LD_ControlBase_P_UseHotTracking",

				"ButtonExtent", typeof(int), 0, null, null, ComponentType.UltraSplitter, "LD_UltraSplitter_P_ButtonExtent",

				"DragIndicatorColor", typeof(Color), Color.Empty, null, null, ComponentType.UltraSplitter, "LD_UltraSplitter_P_DragIndicatorColor",
				"DragIndicatorOpacity", typeof(double), 0.00, null, null, ComponentType.UltraSplitter, "LD_UltraSplitter_P_DragIndicatorOpacity",

				"ShowShadows", typeof(DefaultableBoolean), DefaultableBoolean.Default, null, null, ComponentType.UltraTilePanel, "LD_UltraTileSettings_P_ShowTileShadow",

				"Style", typeof(PeekStyle), PeekStyle.Default, null, null, ComponentType.UltraPeekPopup, "LD_UltraPeekPopup_P_Style"
			};
		}
		#endregion //GetCustomPropertiesInfo

		#region GetCustomProperties
		/// <summary>
		/// Builds AppStyleProperty objects for every row whose component flags share a bit with
		/// component, in table order. Example: UltraSplitter matches UseHotTracking, ButtonExtent,
		/// DragIndicatorColor and DragIndicatorOpacity, giving four properties.
		/// </summary>
		internal static AppStyleProperty[] GetCustomProperties( ComponentType component )
		{
			Object[] info = GetCustomPropertiesInfo();
			System.Collections.ArrayList props = new System.Collections.ArrayList();

			// Advances one seven-entry row per pass; the offsets 1 to 6 below read the other
			// columns of the same row.
			for ( int i = 0; i < info.Length; i += 7 )
			{
				ComponentType type = (ComponentType)info[5+i];

				// Bitwise test so a combined mask such as UltraGroupBox | UltraLabel collects the
				// properties of either component.
				if ( (component & type ) != 0 )
				{
					string name = (string)info[i];
					Type valueType = (Type)info[1+i];
					object defValue = info[2+i];
					AppStylePropertyConverter converter = (AppStylePropertyConverter)info[3+i];
					ValueConstraint constraint = (ValueConstraint)info[4+i];

					AppStyleProperty	prop = new AppStyleProperty( name, valueType, converter );
					prop.DefaultValue = defValue;
					prop.Constraint = constraint;

					string resString = (string)info[6+i];

					// The description is set only when a non-empty resource key exists; otherwise
					// the property keeps whatever description the constructor gives it.
					if ( resString != null && resString.Length > 0 )
						prop.Description = Shared.MiscResourceLoader.GetString( resString );

					props.Add( prop );
				}
			}

			// An empty array, not null, comes back when no row matches the component.
			return (AppStyleProperty[])props.ToArray( typeof( AppStyleProperty ) );
		}
		#endregion //GetCustomProperties

		#region ResolveAppearance
		/// <summary>
		/// Merges the role's appearance for the given state into appData; a null role leaves
		/// appData and flags unchanged.
		/// </summary>
		internal static void ResolveAppearance( AppStyling.UIRole role, AppStyling.RoleState state,
			ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			if ( role != null )
				role.ResolveAppearance( ref appData, ref flags, state );
		}

		/// <summary>
		/// Finds the role and the resolution order together, so the order used is the one of the
		/// same control's component role.
		/// </summary>
		internal static void ResolveAppearance( UltraControlBase ultraCtrl, AppearanceBase controlAppearance, 
			Role eRole, AppStyling.RoleState state,  ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			ResolutionOrderInfo order;
			// role may be null while order is still valid; the overload below then merges only the
			// control appearance if the order allows it.
			AppStyling.UIRole role = GetRole( ultraCtrl, eRole, out order );

			ResolveAppearance( controlAppearance, role, state, order, ref appData, ref flags );
		}

		/// <summary>
		/// Runs up to three merges in a fixed sequence: style before control, then control, then
		/// style after. appData and flags pass by reference through every step, so later steps see
		/// what earlier ones wrote.
		/// </summary>
		internal static void ResolveAppearance( AppearanceBase controlAppearance, AppStyling.UIRole role, AppStyling.RoleState state,
			ResolutionOrderInfo order, ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			// The resolution order (role->control or control->role) matters when resolving the appearance.
			//
			if ( order.UseStyleBefore && role != null )
				role.ResolveAppearance( ref appData, ref flags, state );

			// The control appearance is merged only when the order permits control info and an
			// appearance object exists.
			if ( order.UseControlInfo && controlAppearance != null )
				controlAppearance.MergeData( ref appData, ref flags );

			// Second chance for the role, used when the order puts the style after the control.
			if ( order.UseStyleAfter && role != null )
				role.ResolveAppearance( ref appData, ref flags, state );
		}

		/// <summary>
		/// False for a null role; otherwise the role reports whether it has an appearance for that
		/// state.
		/// </summary>
		internal static bool HasAppearance( AppStyling.UIRole role, RoleState state )
		{
			if ( role != null )
				return role.HasAppearance( state );

			return false;
		}
		#endregion //ResolveAppearance

		#region ComponentType stuff

		#region GetComponentIndex
		/// <summary>
		/// Returns the position of the lowest set bit, which is the row of that component in
		/// COMPONENTS. Example: UltraLabel (32) returns 5; a combined mask like UltraButton |
		/// UltraLabel (33) returns 0.
		/// </summary>
		internal static int GetIndex( ComponentType componentType )
		{
			int val = (int)componentType;

			// Scans bits 0 to 31 from lowest upward, so with several flags set the earliest one
			// wins.
			for ( int i = 0; i < 32; i++ )
			{
				if ( ( ( val >> i ) & 1 ) != 0 )
					return i;
			}

			// Reached only when no bit is set, as with ComponentType.None.
			return 32;
		}
		#endregion //GetIndex

		#region DebugComponents
		[System.Diagnostics.Conditional("DEBUG")]
		internal static void DebugComponents( StyleUtils.ComponentType componentType )
		{
		}
		#endregion //DebugComponents

		#region GetComponentName
		/// <summary>
		/// Row index times the row width plus column 1 gives the name; UltraLabel sits at 5 * 8 + 1
		/// = 41, which holds "UltraLabel".
		/// </summary>
		internal static string GetComponentName( ComponentType componentType )
		{
            // Relies on COMPONENTS rows being listed in the same order as the ComponentType bits.
            return (string)COMPONENTS[ GetIndex(componentType) * COMPONENTS_STEP + 1 ];
		}
		#endregion //GetComponentName

		#region GetComponentType
		internal static Type GetComponentType( ComponentType componentType )
		{
			return (Type)COMPONENTS[ GetIndex(componentType) * COMPONENTS_STEP + 2 ];
		}
		#endregion //GetComponentType

		#region GetMainRole
		/// <summary>
		/// Column 7 of the component's row holds its main role; UltraPopupControlContainer's main
		/// role is PopupControlContainerDropDownResizeHandle rather than a role named after the
		/// control.
		/// </summary>
		internal static Role GetMainRole( ComponentType componentType )
		{
			return (Role)COMPONENTS[ GetIndex(componentType) * COMPONENTS_STEP + 7 ];
		}

		/// <summary>
		/// Works only when the control's component role is a MiscControlRole, since that type
		/// carries the ComponentType used to find the main role; otherwise returns null.
		/// </summary>
		internal static UIRole GetMainRole( UltraControlBase ultraCtrl )
		{
			MiscControlRole role = GetComponentRole(ultraCtrl) as MiscControlRole;

			if (role == null)
				return null;

			// Two lookups: ComponentType to Role enum through COMPONENTS, then Role enum to UIRole
			// through the component role.
			return GetRole(role, GetMainRole(role.ComponentType));
		}
		#endregion //GetMainRole

		#region GetComponentEditorType
		/// <summary>
		/// Column 3; null for components without a dedicated editor type, so callers must allow
		/// null.
		/// </summary>
		internal static Type GetComponentEditorType( ComponentType componentType )
		{
			return (Type)COMPONENTS[ GetIndex(componentType) * COMPONENTS_STEP + 3 ];
		}
		#endregion //GetComponentEditorType

		#region UseScrollbars
		/// <summary>
		/// Column 4, a boxed bool unboxed here; the row must hold a bool in that position or the
		/// cast fails.
		/// </summary>
		internal static bool UseScrollbars( ComponentType componentType )
		{
			return (bool)COMPONENTS[ GetIndex(componentType) * COMPONENTS_STEP + 4 ];
		}
		#endregion //UseScrollbars

		#region UseToolTips
		/// <summary>
		/// Column 5, read the same way as UseScrollbars.
		/// </summary>
		internal static bool UseToolTips( ComponentType componentType )
		{
			return (bool)COMPONENTS[ GetIndex(componentType) * COMPONENTS_STEP + 5 ];
		}
		#endregion //UseToolTips

		#region GetSupportedProperties
		/// <summary>
		/// Column 6, the SupportedComponentProperties flags for the component.
		/// </summary>
		internal static SupportedComponentProperties GetSupportedProperties( ComponentType componentType )
		{
			return (SupportedComponentProperties)COMPONENTS[ GetIndex(componentType) * COMPONENTS_STEP + 6 ];
		}
		#endregion //GetSupportedProperties

		#region GetRoleDefinitions
		/// <summary>
		/// Asks the shared helper for role definitions only; the names output is left null.
		/// </summary>
		internal static UIRoleDefinition[] GetRoleDefinitions( ComponentType matchComponent )
		{
			string[] roleNames;
			UIRoleDefinition[] roleDefs;

			GetRolesHelper(out roleNames, out roleDefs, matchComponent, false, true );

			return roleDefs;
		}
		#endregion //GetRoleDefinitions

		#region GetRoleNames
		
		/// <summary>
		/// Asks the shared helper for names only; the definitions output is left null.
		/// </summary>
		internal static string[] GetRoleNames( ComponentType matchComponent )
		{
			string[] roleNames;
			UIRoleDefinition[] roleDefs;

			GetRolesHelper(out roleNames, out roleDefs, matchComponent, true, false );

			return roleNames;
		}

		/// <summary>
		/// Linear scan of the role column; returns null when the role has no row.
		/// </summary>
		internal static string GetRoleName( Role eRole )
		{
			for ( int i = 0; i < ROLES.Length; i += ROLES_STEP )
			{
				if ( eRole == (Role)ROLES[i] )
				    return (string)ROLES[i+ROLES_ROLE_NAME];
			}
		
			return null;
		}

		/// <summary>
		/// Concatenates two arrays with arr1 first; when either is null or empty, the other array
		/// itself is returned rather than a new one, and two nulls give null.
		/// </summary>
		internal static string[] Combine( string[] arr1, string[] arr2 )
		{
			if ( arr1 == null || arr1.Length == 0 )
				return arr2;
			if ( arr2 == null || arr2.Length == 0 )
				return arr1;

			// A new array is allocated only when both inputs have entries, so changes to it never
			// affect the inputs.
			string[] arr = new string[arr1.Length + arr2.Length];
			int count = 0;
			for ( int i = 0; i < arr1.Length; i++ )
				arr[count ++] = arr1[i];
			for ( int i = 0; i < arr2.Length; i++ )
				arr[count ++] = arr2[i];

			return arr;
		}

		/// <summary>
		/// Same length as roles; any role without a ROLES row leaves a null at its position.
		/// </summary>
		internal static string[] GetRoleNames( Role[] roles )
		{
			string[] roleNames = new string[roles.Length];
			for ( int i = 0; i < roles.Length; i++ )
				roleNames[i] = GetRoleName( roles[i] );

			return roleNames;
		}

		// This creates an array for fast index access into the roles array.
		// This walks the ROLES array and creates an array where the index
		// is the enum cast to an int. The array elements are the names of
		// the roles for the ROLES array element at that index. If there are 
		// duplicate entries for any index, the first entry is taken.
		//
		internal static string[] GetSortedRoleNamesForCaching()
		{
			// Length equals the number of rows, so the index range covers Role values from 0 up to
			// one less than the row count.
			string[] roleNames = new string[ROLES.Length / ROLES_STEP];

			for ( int i = 0; i < ROLES.Length; i += ROLES_STEP )
			{
				Role role = (Role)ROLES[ i ];
				string name = (string)ROLES[ i + ROLES_ROLE_NAME];
				int index = (int)role;

				// Indexes out of range are skipped, and the null check keeps the first name for a
				// repeated index.
				if ( index >= 0 && index < roleNames.Length && roleNames[index] == null )
					roleNames[ index ] = name;
			}

			return roleNames;
		}

		/// <summary>
		/// Walks ROLES once and collects names, definitions or both for roles whose component flags
		/// overlap matchComponent; an output not requested stays null.
		/// </summary>
		internal static void GetRolesHelper(out string[] roleNames, out UIRoleDefinition[] roleDefs, ComponentType matchComponent, bool getRoleNames, bool getRoleDefs )
		{
			// The lists are created only when requested, and their null state later decides which
			// outputs are filled.
			System.Collections.ArrayList roleDefsArray = getRoleDefs ? new System.Collections.ArrayList() : null ;
			System.Collections.ArrayList roleNamesArray = getRoleNames ? new System.Collections.ArrayList() : null ;

			for ( int i = 0; i < ROLES.Length; i += ROLES_STEP )
			{
				ComponentType roleComponent = (ComponentType)ROLES[i+ROLES_ASSOCIATED_COMPONENTS];
				// A role whose component flags are None never matches, so PrintPreviewRuler and
				// the other ruler roles are never returned here.
				if ( 0 != ( matchComponent & roleComponent ) )
				{
					Role eRole = (Role)ROLES[i+ROLES_ROLE_ENUM];
					string roleName = (string)ROLES[i+ROLES_ROLE_NAME];
					object eBase = ROLES[i+ROLES_BASE_ROLE_NAME];
					// The base column holds either a Role from this table, turned into its name,
					// or a plain string naming a base role that has no row here, such as "Button"
					// or "ControlArea".
					string baseRoleName = eBase is Role ? GetRoleName((Role)eBase) : (string)ROLES[i+ROLES_BASE_ROLE_NAME] ;
					RoleState initState = (RoleState)ROLES[i+ROLES_STATES];
					SupportedRoleProperties supportedProps = (SupportedRoleProperties)ROLES[i+ROLES_SUPPORTED_PROPERTIES];
					if ( roleDefsArray != null )
					{
						UIRoleDefinition roleDef = new UIRoleDefinition( roleName, baseRoleName, initState, supportedProps );
						roleDefsArray.Add( roleDef );
					}

					if ( roleNamesArray != null )
						roleNamesArray.Add( roleName );
				}
			}

			// A requested output with no matches becomes an empty array rather than null.
			roleDefs = roleDefsArray == null ? null : (UIRoleDefinition[])roleDefsArray.ToArray( typeof(UIRoleDefinition) );
			roleNames = roleNamesArray == null ? null : (string[])roleNamesArray.ToArray( typeof(string) );
		}
		#endregion //GetRoleNames

		/// <summary>
		/// Maps a control view style to a button style; Office2000, Standard and any value not
		/// listed give Default.
		/// </summary>
		internal static UIElementButtonStyle ViewStyleToButtonStyle( ViewStyle viewStyle )
		{
			UIElementButtonStyle buttonStyle = UIElementButtonStyle.Default;
			switch ( viewStyle )
			{
				case ViewStyle.Standard:
					buttonStyle = UIElementButtonStyle.Default ;
					break;
				// Falls through without assignment, keeping the Default set above.
				case ViewStyle.Office2000:
					break;
				case ViewStyle.OfficeXp:
					buttonStyle = UIElementButtonStyle.OfficeXPToolbarButton;
					break;
				case ViewStyle.Office2003:
					buttonStyle = UIElementButtonStyle.Office2003ToolbarButton;
					break;
				case ViewStyle.VisualStudio2005:
					buttonStyle = UIElementButtonStyle.VisualStudio2005Button;
					break;
				case ViewStyle.Office2007:
					buttonStyle = UIElementButtonStyle.Office2007RibbonButton;
					break;
                case ViewStyle.ScenicRibbon:
                    buttonStyle = UIElementButtonStyle.ScenicRibbonButton;
                    break;
			}

			return buttonStyle;
		}

		#endregion //ComponentType stuff

		#region IsHottracking
		/// <summary>
		/// Compares the current mouse position with the control's client area at the moment of the
		/// call; a null or disabled control is never treated as hot-tracked.
		/// </summary>
		internal static bool IsHottracking( Control ctrl )
		{
			if ( ctrl == null || !ctrl.Enabled )
				return false;

			// Control.MousePosition is in screen coordinates, so it is converted to client
			// coordinates before testing against ClientRectangle.
			Point p = ctrl.PointToClient( Control.MousePosition );
			return ctrl.ClientRectangle.Contains( p );
		} 
		#endregion //IsHottracking

		#region GetGroupBoxViewStyle
		/// <summary>
		/// Returns the style's value for viewStyleProp, replaced by a group box view style derived
		/// from the component role's ViewStyle when unset or Default; null when there is no
		/// component role.
		/// </summary>
		internal static object GetGroupBoxViewStyle( Infragistics.Win.AppStyling.ISupportAppStyling stylableObj, StyleUtils.CachedProperty viewStyleProp )
		{
			AppStyling.ComponentRole componentRole = stylableObj.ComponentRole;
			object styleVal = null;

			if (componentRole != null)
			{
				string propName = GetCustomPropertyName(viewStyleProp);

				if ( componentRole.HasProperty(propName) )
				{
					styleVal = componentRole.GetProperty(propName);
				}

				// A missing value and an explicit Default are treated alike, so both fall back to
				// the component-wide view style.
				if ( styleVal == null || object.Equals( styleVal, GroupBoxViewStyle.Default ) )
				{
					// ViewStyle values without a case, such as Standard or OfficeXp, leave
					// styleVal as it was, which may be null or Default.
					switch ( componentRole.ViewStyle )
					{
						case ViewStyle.Office2000:
							styleVal = GroupBoxViewStyle.Office2000;
							break;
						case ViewStyle.Office2003:
							styleVal = GroupBoxViewStyle.Office2003;
							break;
						case ViewStyle.VisualStudio2005:
							styleVal = GroupBoxViewStyle.VisualStudio2005;
							break;
						case ViewStyle.Office2007:
							styleVal = GroupBoxViewStyle.Office2007;
							break;
					}
				}
			}

			// Result is boxed; callers must handle null as well as a GroupBoxViewStyle.
			return styleVal;
		}
		#endregion //GetGroupBoxViewStyle

		#region GetSpecificRole
		// This will map the generic header role to the specific header role based 
		// on the header position.
		//
		internal static StyleUtils.Role GetSpecificRole( UltraControlBase ctrl, StyleUtils.Role eRole )
		{
            // Starts from the requested role so any other role, or a control that is not an
            // UltraGroupBox, comes back unchanged.
            Role role = eRole;

			if ( eRole == StyleUtils.Role.UltraGroupBoxHeader )
			{
				UltraGroupBox gb = ctrl as UltraGroupBox;

				if ( gb != null )
				{
					// Uses the resolved header position, so a position left at its default is
					// mapped by what it resolves to; positions without a case keep the generic
					// header role.
					switch ( gb.HeaderPositionResolved )
					{
						case GroupBoxHeaderPosition.TopInsideBorder:
						case GroupBoxHeaderPosition.TopOnBorder:
						case GroupBoxHeaderPosition.TopOutsideBorder:
							role = StyleUtils.Role.UltraGroupBoxHeaderHorizontalTop;
							break;

						case GroupBoxHeaderPosition.RightInsideBorder:
						case GroupBoxHeaderPosition.RightOnBorder:
						case GroupBoxHeaderPosition.RightOutsideBorder:
							role = StyleUtils.Role.UltraGroupBoxHeaderVerticalRight;
							break;

						case GroupBoxHeaderPosition.BottomInsideBorder:
						case GroupBoxHeaderPosition.BottomOnBorder:
						case GroupBoxHeaderPosition.BottomOutsideBorder:
							role = StyleUtils.Role.UltraGroupBoxHeaderHorizontalBottom;
							break;

						case GroupBoxHeaderPosition.LeftInsideBorder:
						case GroupBoxHeaderPosition.LeftOnBorder:
						case GroupBoxHeaderPosition.LeftOutsideBorder:
							role = StyleUtils.Role.UltraGroupBoxHeaderVerticalLeft;
							break;
					}
				}
			}

			// Example: UltraGroupBoxHeader on a group box whose header is RightOnBorder returns
			// UltraGroupBoxHeaderVerticalRight.
			return role;
		}
		#endregion //GetSpecificRole

		#endregion //Component Role stuff

		#endregion //GetRoleInfo stuff
		
		#endregion //Methods

		#region Roles

		/// <summary>
		/// Six entries per row, with row order matching the Role enum so a role's int value equals
		/// its row number. A Role in the base column points at another row; a string names a base
		/// role defined outside this table.
		/// </summary>
		private static object[] ROLES = new object[]{
			// role, role name, base role, associated components, supported properties, states
			Role.UltraButtonBase, "UltraButtonBase", "Button", ComponentType.UltraButton | ComponentType.UltraDropDownButton, SupportedRoleProperties.ButtonStyle, (RoleState)5L,
			Role.UltraButton, "UltraButton", Role.UltraButtonBase, ComponentType.UltraButton, SupportedRoleProperties.ButtonStyle, (RoleState)13L,
			Role.UltraButtonDefault, "UltraButtonDefault", Role.UltraButton, ComponentType.UltraButton, SupportedRoleProperties.ButtonStyle, (RoleState)13L,
			Role.UltraDropDownButton, "UltraDropDownButton", Role.UltraButtonBase, ComponentType.UltraDropDownButton, SupportedRoleProperties.ButtonStyle, (RoleState)13L,
			Role.UltraDropDownButtonMainButton, "UltraDropDownButtonMainButton", Role.UltraDropDownButton, ComponentType.UltraDropDownButton, SupportedRoleProperties.None, (RoleState)13L,
			Role.UltraDropDownButtonSplitButton, "UltraDropDownButtonSplitButton", Role.UltraDropDownButton, ComponentType.UltraDropDownButton, SupportedRoleProperties.None, (RoleState)13L,
			Role.UltraExpandableGroupBox, "UltraExpandableGroupBox", Role.UltraGroupBox, ComponentType.UltraExpandableGroupBox, SupportedRoleProperties.BorderStyle, RoleState.Normal,
			Role.UltraFormattedLinkLabel, "UltraFormattedLinkLabel", Role.UltraLabelBase, ComponentType.UltraFormattedLinkLabel, SupportedRoleProperties.BorderStyle, RoleState.Normal,
			Role.UltraGroupBox, "UltraGroupBox", "ControlArea", ComponentType.UltraExpandableGroupBox | ComponentType.UltraGroupBox, SupportedRoleProperties.None, RoleState.Normal,
			Role.UltraGroupBoxHeader, "UltraGroupBoxHeader", "Base", ComponentType.UltraExpandableGroupBox | ComponentType.UltraGroupBox, SupportedRoleProperties.BorderStyle, (RoleState)68723671045L,
			Role.UltraGroupBoxHeaderHorizontal, "UltraGroupBoxHeaderHorizontal", Role.UltraGroupBoxHeader, ComponentType.UltraExpandableGroupBox | ComponentType.UltraGroupBox, SupportedRoleProperties.BorderStyle, (RoleState)68723671045L,
			Role.UltraGroupBoxHeaderHorizontalTop, "UltraGroupBoxHeaderHorizontalTop", Role.UltraGroupBoxHeaderHorizontal, ComponentType.UltraExpandableGroupBox | ComponentType.UltraGroupBox, SupportedRoleProperties.BorderStyle, (RoleState)68723671045L,
			Role.UltraGroupBoxHeaderHorizontalBottom, "UltraGroupBoxHeaderHorizontalBottom", Role.UltraGroupBoxHeaderHorizontal, ComponentType.UltraExpandableGroupBox | ComponentType.UltraGroupBox, SupportedRoleProperties.BorderStyle, (RoleState)68723671045L,
			Role.UltraGroupBoxHeaderVertical, "UltraGroupBoxHeaderVertical", Role.UltraGroupBoxHeader, ComponentType.UltraExpandableGroupBox | ComponentType.UltraGroupBox, SupportedRoleProperties.BorderStyle, (RoleState)68723671045L,
			Role.UltraGroupBoxHeaderVerticalLeft, "UltraGroupBoxHeaderVerticalLeft", Role.UltraGroupBoxHeaderVertical, ComponentType.UltraExpandableGroupBox | ComponentType.UltraGroupBox, SupportedRoleProperties.BorderStyle, (RoleState)68723671045L,
			Role.UltraGroupBoxHeaderVerticalRight, "UltraGroupBoxHeaderVerticalRight", Role.UltraGroupBoxHeaderVertical, ComponentType.UltraExpandableGroupBox | ComponentType.UltraGroupBox, SupportedRoleProperties.BorderStyle, (RoleState)68723671045L,
			Role.UltraGroupBoxContentArea, "UltraGroupBoxContentArea", "Base", ComponentType.UltraGroupBox, SupportedRoleProperties.None, RoleState.Normal,
			Role.UltraGroupBoxExpansionIndicator, "UltraGroupBoxExpansionIndicator", "Base", ComponentType.UltraExpandableGroupBox, SupportedRoleProperties.ButtonStyle, (RoleState)5L,
			Role.UltraLabelBase, "UltraLabelBase", "ControlArea", ComponentType.UltraFormattedLinkLabel | ComponentType.UltraLabel, SupportedRoleProperties.BorderStyle, RoleState.Normal,
			Role.UltraLabel, "UltraLabel", Role.UltraLabelBase, ComponentType.UltraLabel, SupportedRoleProperties.BorderStyle, (RoleState)5L,
			Role.UltraPrintPreviewControlBase, "UltraPrintPreviewControlBase", "ControlArea", ComponentType.UltraPrintPreviewControl | ComponentType.UltraPrintPreviewThumbnail, SupportedRoleProperties.BorderStyle, RoleState.Normal,
			Role.UltraPrintPreviewControl, "UltraPrintPreviewControl", Role.UltraPrintPreviewControlBase, ComponentType.UltraPrintPreviewControl, SupportedRoleProperties.BorderStyle, RoleState.Normal,
			Role.UltraPrintPreviewThumbnail, "UltraPrintPreviewThumbnail", Role.UltraPrintPreviewControlBase, ComponentType.UltraPrintPreviewThumbnail, SupportedRoleProperties.BorderStyle, RoleState.Normal,
			Role.PrintPreviewPageArea, "PrintPreviewPageArea", "Base", ComponentType.UltraPrintPreviewControl | ComponentType.UltraPrintPreviewThumbnail, SupportedRoleProperties.BorderStyle, RoleState.Normal,
			Role.PrintPreviewPageNumber, "PrintPreviewPageNumber", "Base", ComponentType.UltraPrintPreviewControl | ComponentType.UltraPrintPreviewThumbnail, SupportedRoleProperties.BorderStyle, (RoleState)17179869201L,
			Role.PrintPreviewPage, "PrintPreviewPage", "Base", ComponentType.UltraPrintPreviewControl | ComponentType.UltraPrintPreviewThumbnail, SupportedRoleProperties.BorderStyle, (RoleState)17179869201L,
			Role.PrintPreviewPageShadow, "PrintPreviewPageShadow", "Base", ComponentType.UltraPrintPreviewControl | ComponentType.UltraPrintPreviewThumbnail, SupportedRoleProperties.BorderStyle, RoleState.Normal,
			Role.PrintPreviewPageViewBox, "PrintPreviewPageViewBox", "Base", ComponentType.UltraPrintPreviewControl | ComponentType.UltraPrintPreviewThumbnail, SupportedRoleProperties.BorderStyle, RoleState.Normal,
			Role.PrintPreviewRulerArea, "PrintPreviewRulerArea", "Base", ComponentType.None, SupportedRoleProperties.None, RoleState.Normal,
			Role.PrintPreviewRulerAreaIntersection, "PrintPreviewRulerAreaIntersection", "Base", ComponentType.None, SupportedRoleProperties.None, RoleState.Normal,
			Role.PrintPreviewRuler, "PrintPreviewRuler", "Base", ComponentType.None, SupportedRoleProperties.None, RoleState.Normal,
			Role.UltraFormattedTextEditor, "UltraFormattedTextEditor", "EditorControl", ComponentType.UltraFormattedTextEditor, SupportedRoleProperties.BorderStyle, (RoleState)37L,
			Role.UltraPanel, "UltraPanel", "Base", ComponentType.UltraPanel, SupportedRoleProperties.BorderStyle, RoleState.Normal,
			Role.UltraTilePanel, "UltraTilePanel", "Base", ComponentType.UltraTilePanel, SupportedRoleProperties.BorderStyle, RoleState.Normal,
			Role.UltraTile, "UltraTile", "Base", ComponentType.UltraTile, SupportedRoleProperties.BorderStyle, RoleState.Normal,
			Role.EmptyTileArea, "EmptyTileArea", "ControlArea", ComponentType.UltraTile, SupportedRoleProperties.BorderStyle, RoleState.Normal,
			Role.TileDropArea, "TileDropArea", Role.EmptyTileArea, ComponentType.UltraTile, SupportedRoleProperties.BorderStyle, RoleState.Normal,
			Role.TileHeader, "TileHeader", "Header", ComponentType.UltraTile, SupportedRoleProperties.None, RoleState.Normal,
			Role.TileCloseButton, "TileCloseButton", "Button", ComponentType.UltraTile, SupportedRoleProperties.None, (RoleState)5L,
			Role.TileStateChangeButton, "TileStateChangeButton", "Button", ComponentType.UltraTile, SupportedRoleProperties.None, (RoleState)5L,
			Role.TileStateChangeButtonLarge, "TileStateChangeButtonLarge", Role.TileStateChangeButton, ComponentType.UltraTile, SupportedRoleProperties.None, (RoleState)5L,
			Role.TileStateChangeButtonNormal, "TileStateChangeButtonNormal", Role.TileStateChangeButton, ComponentType.UltraTile, SupportedRoleProperties.None, (RoleState)5L,
			Role.UltraSplitter, "UltraSplitter", "Base", ComponentType.UltraSplitter, SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle, (RoleState)68719476741L,
			Role.UltraSplitterVertical, "UltraSplitterVertical", Role.UltraSplitter, ComponentType.UltraSplitter, SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle, (RoleState)68719476741L,
			Role.UltraSplitterHorizontal, "UltraSplitterHorizontal", Role.UltraSplitter, ComponentType.UltraSplitter, SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle, (RoleState)68719476741L,
			Role.UltraSplitterButton, "UltraSplitterButton", "Base", ComponentType.UltraSplitter, SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle, (RoleState)68719476749L,
			Role.UltraSplitterButtonDockedLeft, "UltraSplitterButtonDockedLeft", Role.UltraSplitterButton, ComponentType.UltraSplitter, SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle, (RoleState)68719476749L,
			Role.UltraSplitterButtonDockedTop, "UltraSplitterButtonDockedTop", Role.UltraSplitterButton, ComponentType.UltraSplitter, SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle, (RoleState)68719476749L,
			Role.UltraSplitterButtonDockedRight, "UltraSplitterButtonDockedRight", Role.UltraSplitterButton, ComponentType.UltraSplitter, SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle, (RoleState)68719476749L,
			Role.UltraSplitterButtonDockedBottom, "UltraSplitterButtonDockedBottom", Role.UltraSplitterButton, ComponentType.UltraSplitter, SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle, (RoleState)68719476749L,
			Role.PopupControlContainerDropDownResizeHandle, "PopupControlContainerDropDownResizeHandle", "DropDownResizeHandle", ComponentType.UltraPopupControlContainer, SupportedRoleProperties.None, RoleState.Normal,
			Role.UltraPeekPopup, "UltraPeekPopup", "PeekControl", ComponentType.UltraPeekPopup, SupportedRoleProperties.None, RoleState.Normal,
			Role.UltraPeekPopupCaption, "UltraPeekPopupCaption", "PeekCaption", ComponentType.UltraPeekPopup, SupportedRoleProperties.None, RoleState.Normal
		};

		#endregion //Roles

		#region Components

		/// <summary>
		/// Eight entries per row; rows must stay in ComponentType bit order because GetIndex turns
		/// a flag into a row number. Example: UltraPanel (512) is bit 9, so its row starts at entry
		/// 72.
		/// </summary>
		private static object[] COMPONENTS = new object[]{
			// component, name, type, editor type, use scrollbars, use tooltips, supported properties, main role
			ComponentType.UltraButton, "UltraButton", typeof(UltraButton), null, false, false,
				SupportedComponentProperties.ButtonStyle | SupportedComponentProperties.UseOsThemes | SupportedComponentProperties.UseFlatMode | SupportedComponentProperties.ResolutionOrder, Role.UltraButton,
			ComponentType.UltraDropDownButton, "UltraDropDownButton", typeof(UltraDropDownButton), null, false, false,
				SupportedComponentProperties.ButtonStyle | SupportedComponentProperties.UseOsThemes | SupportedComponentProperties.UseFlatMode | SupportedComponentProperties.ResolutionOrder, Role.UltraDropDownButton,
			ComponentType.UltraExpandableGroupBox, "UltraExpandableGroupBox", typeof(UltraExpandableGroupBox), null, false, false,
				SupportedComponentProperties.ButtonStyle | SupportedComponentProperties.ResolutionOrder, Role.UltraExpandableGroupBox,
			ComponentType.UltraFormattedLinkLabel, "UltraFormattedLinkLabel", typeof(Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel), typeof(Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor), false, true,
				SupportedComponentProperties.ButtonStyle | SupportedComponentProperties.UseOsThemes | SupportedComponentProperties.UseFlatMode | SupportedComponentProperties.ResolutionOrder, Role.UltraFormattedLinkLabel,
			ComponentType.UltraGroupBox, "UltraGroupBox", typeof(UltraGroupBox), null, false, false,
				SupportedComponentProperties.ButtonStyle | SupportedComponentProperties.ResolutionOrder, Role.UltraGroupBox,
			ComponentType.UltraLabel, "UltraLabel", typeof(UltraLabel), null, false, false,
				SupportedComponentProperties.UseOsThemes | SupportedComponentProperties.UseFlatMode | SupportedComponentProperties.ResolutionOrder, Role.UltraLabel,
			ComponentType.UltraPrintPreviewControl, "UltraPrintPreviewControl", typeof(Infragistics.Win.Printing.UltraPrintPreviewControl), null, true, true,
				SupportedComponentProperties.UseOsThemes | SupportedComponentProperties.UseFlatMode | SupportedComponentProperties.ResolutionOrder, Role.UltraPrintPreviewControl,
			ComponentType.UltraPrintPreviewThumbnail, "UltraPrintPreviewThumbnail", typeof(Infragistics.Win.Printing.UltraPrintPreviewThumbnail), null, true, true,
				SupportedComponentProperties.UseOsThemes | SupportedComponentProperties.UseFlatMode | SupportedComponentProperties.ResolutionOrder, Role.UltraPrintPreviewThumbnail,
			ComponentType.UltraFormattedTextEditor, "UltraFormattedTextEditor", typeof(Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor), typeof(Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor), true, true,
				SupportedComponentProperties.ViewStyle | SupportedComponentProperties.ButtonStyle | SupportedComponentProperties.UseOsThemes | SupportedComponentProperties.UseFlatMode | SupportedComponentProperties.ResolutionOrder | SupportedComponentProperties.CheckBoxGlyphInfo | SupportedComponentProperties.RadioButtonGlyphInfo, Role.UltraFormattedTextEditor,
			ComponentType.UltraPanel, "UltraPanel", typeof(UltraPanel), null, true, false,
				SupportedComponentProperties.UseOsThemes | SupportedComponentProperties.UseFlatMode | SupportedComponentProperties.ResolutionOrder, Role.UltraPanel,
			ComponentType.UltraTilePanel, "UltraTilePanel", typeof(UltraTilePanel), null, true, false,
				SupportedComponentProperties.UseOsThemes | SupportedComponentProperties.UseFlatMode | SupportedComponentProperties.ResolutionOrder, Role.UltraTilePanel,
			ComponentType.UltraTile, "UltraTile", typeof(UltraTile), null, true, false,
				SupportedComponentProperties.UseOsThemes | SupportedComponentProperties.UseFlatMode | SupportedComponentProperties.ResolutionOrder, Role.UltraTile,
			ComponentType.UltraSplitter, "UltraSplitter", typeof(UltraSplitter), null, false, false,
				SupportedComponentProperties.ButtonStyle | SupportedComponentProperties.UseOsThemes | SupportedComponentProperties.UseFlatMode | SupportedComponentProperties.ResolutionOrder, Role.UltraSplitter,
			ComponentType.UltraPopupControlContainer, "UltraPopupControlContainer", typeof(UltraPopupControlContainer), null, false, false,
				SupportedComponentProperties.ViewStyle, Role.PopupControlContainerDropDownResizeHandle,
			ComponentType.UltraPeekPopup, "UltraPeekPopup", typeof(UltraPeekPopup), null, false, false,
				SupportedComponentProperties.ButtonStyle | SupportedComponentProperties.UseOsThemes | SupportedComponentProperties.UseFlatMode | SupportedComponentProperties.ResolutionOrder, Role.UltraPeekPopup
		};

		#endregion //Components

		#region ComponentType
		/// <summary>
		/// Flags enum where each component uses one bit; the bit position is the component's row in
		/// COMPONENTS and masks may combine several components.
		/// </summary>
		[Flags]
		internal enum ComponentType
		{
			None = 0,
			UltraButton = 1,
			UltraDropDownButton = 2,
			UltraExpandableGroupBox = 4,
			UltraFormattedLinkLabel = 8,
			UltraGroupBox = 16,
			UltraLabel = 32,
			UltraPrintPreviewControl = 64,
			UltraPrintPreviewThumbnail = 128,
			UltraFormattedTextEditor = 256,
			UltraPanel = 512,
			UltraTilePanel = 1024,
			UltraTile = 2048,
			UltraSplitter = 4096,
			UltraPopupControlContainer = 8192,
			UltraPeekPopup = 16384,

			LastValue = UltraPeekPopup,
			/// <summary>
			/// Mask covering bits 0 to 15, which includes every component listed above.
			/// </summary>
			All = 0xFFFF
		}
		#endregion //ComponentType

		#region Role
		/// <summary>
		/// The int value of each member is the role's row in ROLES and the number passed to
		/// ComponentRole.GetRole, so new members must be added with a matching row at the same
		/// position.
		/// </summary>
		internal enum Role
		{
			UltraButtonBase,
			UltraButton,
			UltraButtonDefault,
			UltraDropDownButton,
			UltraDropDownButtonMainButton,
			UltraDropDownButtonSplitButton,
			UltraExpandableGroupBox,
			UltraFormattedLinkLabel,
			UltraGroupBox,
			UltraGroupBoxHeader,
			UltraGroupBoxHeaderHorizontal,
			UltraGroupBoxHeaderHorizontalTop,
			UltraGroupBoxHeaderHorizontalBottom,
			UltraGroupBoxHeaderVertical,
			UltraGroupBoxHeaderVerticalLeft,
			UltraGroupBoxHeaderVerticalRight,
			UltraGroupBoxContentArea,
			UltraGroupBoxExpansionIndicator,
			UltraLabelBase,
			UltraLabel,
			UltraPrintPreviewControlBase,
			UltraPrintPreviewControl,
			UltraPrintPreviewThumbnail,
			PrintPreviewPageArea,
			PrintPreviewPageNumber,
			PrintPreviewPage,
			PrintPreviewPageShadow,
			PrintPreviewPageViewBox,
			PrintPreviewRulerArea,
			PrintPreviewRulerAreaIntersection,
			PrintPreviewRuler,
			UltraFormattedTextEditor,
			UltraPanel,
			UltraTilePanel,
			UltraTile,
			EmptyTileArea,
			TileDropArea,
			TileHeader,
			TileCloseButton,
			TileStateChangeButton,
			TileStateChangeButtonLarge,
			TileStateChangeButtonNormal,
			UltraSplitter,
			UltraSplitterVertical,
			UltraSplitterHorizontal,
			UltraSplitterButton,
			UltraSplitterButtonDockedLeft,
			UltraSplitterButtonDockedTop,
			UltraSplitterButtonDockedRight,
			UltraSplitterButtonDockedBottom,
			PopupControlContainerDropDownResizeHandle,
			UltraPeekPopup,
			UltraPeekPopupCaption
		}
		#endregion //Role
	}
	#endregion //StyleUtils Class
}
