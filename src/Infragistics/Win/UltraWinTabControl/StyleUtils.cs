/*
 * Static helpers that connect the tab controls to application styling: each one gets the control's
 * ComponentRole, which is null for a null control, and either looks up a UIRole by the Role
 * member's int value or reads and caches a property value by the CachedProperty member's int
 * value. Property values are worked out in two steps: the style's value is found first, either as
 * a custom property named after the CachedProperty member or as a role's button style. That value
 * is then passed with the control's value, the default and the resolved value to the component
 * role. Appearances are merged from the role and the control in the order ResolutionOrderInfo
 * gives.
 */
using System;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The application styling roles, cached properties and resolution helpers of the tab controls.
	/// </summary>
	internal sealed class StyleUtils
	{
		/// <summary>
		/// Only static members are used; no instance is created.
		/// </summary>
		private StyleUtils() { }

		// The roles, in the order of their cached indexes (the names ComponentRole.GetRoleNames hands out).
		internal enum Role
		{
			UltraTabControl,
			UltraTabStripControl,
			/// <summary>
			/// The four TabItem roles and the four ItemArea roles must keep the same relative order
			/// (top, bottom, left, right), because GetItemAreaRole maps one set to the other by
			/// offset.
			/// </summary>
			TabItemHorizontalTop,
			TabItemHorizontalBottom,
			TabItemVerticalLeft,
			TabItemVerticalRight,
			ItemAreaHorizontalTop,
			ItemAreaHorizontalBottom,
			ItemAreaVerticalLeft,
			ItemAreaVerticalRight,
			ClientAreaHorizontal,
			ClientAreaVertical,
			TabPageHorizontalOrientation,
			TabPageVerticalOrientation,
			CloseButton,
			HeaderAreaCloseButton,
			TabItemCloseButton,
			SelectedTabItemCloseButton,
			NewTabButton,
			TabListButton,
		}

		internal enum CachedProperty
		{
			/// <summary>
			/// The member's int value is the cache slot, and its name is the custom property name
			/// GetCustomPropertyValue asks the component role for, so renaming a member changes the
			/// lookup.
			/// </summary>
			Style,
			ViewStyle,
			ShowPartialTabs,
			UseHotTracking,
			ImageTransparentColor,
			ScrollArrowStyle,
			TabButtonStyle,
		}

		internal enum ComponentType
		{
			TabControl,
			TabStripControl,
		}

		private static string[] roleNames;

		internal static string[] RoleNames
		{
			get
			{
				// Built on first use from the Role member names, so each name's index matches the
				// int value of its Role.
				if ( roleNames == null )
					roleNames = Enum.GetNames( typeof( Role ) );

				return roleNames;
			}
		}

		internal static ComponentRole GetComponentRole( UltraControlBase ultraCtrl )
		{
			return ultraCtrl == null ? null : ultraCtrl.ComponentRole;
		}

		internal static ResolutionOrderInfo GetResolutionOrder( UltraControlBase ultraCtrl )
		{
			return ComponentRole.GetResolutionOrderInfo( GetComponentRole( ultraCtrl ) );
		}

		internal static UIRole GetRole( UltraControlBase ultraCtrl, Role role )
		{
			ComponentRole componentRole = GetComponentRole( ultraCtrl );

			return componentRole == null ? null : componentRole.GetRole( (int)role );
		}

		internal static UIRole GetRole( UltraControlBase ultraCtrl, Role role, out ResolutionOrderInfo resOrder )
		{
			resOrder = GetResolutionOrder( ultraCtrl );

			return GetRole( ultraCtrl, role );
		}

		internal static Role GetMainRoleEnum( UltraControlBase ultraCtrl )
		{
			// Only a tab strip control gets the strip role; any other control, including null,
			// gets the tab control role.
			return ultraCtrl is UltraTabStripControl ? Role.UltraTabStripControl : Role.UltraTabControl;
		}

		internal static UIRole GetMainRole( UltraControlBase ultraCtrl )
		{
			return GetRole( ultraCtrl, GetMainRoleEnum( ultraCtrl ) );
		}

		internal static Role GetTabItemRole( UltraTabControlBase tabControl )
		{
			// For example, Bottom gives TabItemHorizontalBottom; any orientation not listed falls
			// to the top role.
			switch ( tabControl.TabOrientation )
			{
				case TabOrientation.BottomLeft:
				case TabOrientation.BottomRight:
				case TabOrientation.Bottom:
					return Role.TabItemHorizontalBottom;
				case TabOrientation.LeftTop:
				case TabOrientation.LeftBottom:
					return Role.TabItemVerticalLeft;
				case TabOrientation.RightTop:
				case TabOrientation.RightBottom:
				case TabOrientation.Right:
					return Role.TabItemVerticalRight;
				default:
					return Role.TabItemHorizontalTop;
			}
		}

		internal static Role GetItemAreaRole( UltraTabControlBase tabControl )
		{
			// For example, TabItemVerticalLeft (4) minus TabItemHorizontalTop (2) is 2, and
			// ItemAreaHorizontalTop (6) plus 2 is 8, which is ItemAreaVerticalLeft.
			return Role.ItemAreaHorizontalTop + ( GetTabItemRole( tabControl ) - Role.TabItemHorizontalTop );
		}

		internal static bool GetCachedPropertyVal( UltraControlBase ultraCtrl, CachedProperty prop, out object val )
		{
			ComponentRole componentRole = GetComponentRole( ultraCtrl );

			if ( componentRole != null )
				return componentRole.GetCachedProperty( (int)prop, out val );

			val = null;
			return false;
		}

		internal static object CachePropertyValue( UltraControlBase ultraCtrl, CachedProperty prop, object controlVal, object defVal, object resolveVal )
		{
			return CachePropertyValue( ultraCtrl, prop, GetCustomPropertyValue( ultraCtrl, prop, defVal ), controlVal, defVal, resolveVal );
		}

		internal static object CachePropertyValue( UltraControlBase ultraCtrl, CachedProperty prop, object styleValue,
			object controlVal, object defVal, object resolveVal )
		{
			ComponentRole componentRole = GetComponentRole( ultraCtrl );

			if ( componentRole != null )
				return componentRole.CachePropertyValue( styleValue, controlVal, defVal, resolveVal, (int)prop );

			// Without a component role the style value is ignored. A control value equal to the
			// default is replaced by resolveVal: for example, a control value of Default with
			// defVal Default and resolveVal Standard returns Standard. Any other control value is
			// returned as is.
			if ( defVal != resolveVal && object.Equals( controlVal, defVal ) )
				return resolveVal;

			return controlVal;
		}

		internal static object CacheButtonStylePropertyValue( UltraControlBase ultraCtrl, CachedProperty prop, Role eRole,
			UIElementButtonStyle controlVal, UIElementButtonStyle resolveVal )
		{
			UIRole role = GetRole( ultraCtrl, eRole );
			// With no role the style value is Default, the same value passed as defVal, so the
			// style has no effect.
			UIElementButtonStyle styleValue = role == null ? UIElementButtonStyle.Default : role.GetButtonStyle( GetComponentRole( ultraCtrl ) );

			return CachePropertyValue( ultraCtrl, prop, styleValue, controlVal, UIElementButtonStyle.Default, resolveVal );
		}

		// The value the style library sets for the property under its name, or the default when it sets none.
		internal static object GetCustomPropertyValue( UltraControlBase ultraCtrl, CachedProperty prop, object defVal )
		{
			ComponentRole componentRole = GetComponentRole( ultraCtrl );
			string name = prop.ToString();

			if ( componentRole != null && componentRole.HasProperty( name ) )
				return componentRole.GetProperty( name );

			return defVal;
		}

		internal static void DirtyCachedPropertyVals( UltraControlBase ultraCtrl )
		{
			ComponentRole componentRole = GetComponentRole( ultraCtrl );

			if ( componentRole != null )
				componentRole.ClearCachedPropertyValues();
		}

		internal static ViewStyle ViewStyleToViewStyle( Infragistics.Win.AppStyling.ViewStyle viewStyle )
		{
			ViewStyle value;

			// Matches by member name, so an AppStyling view style with no member of the same name
			// here gives Default.
			return Enum.TryParse( viewStyle.ToString(), out value ) ? value : ViewStyle.Default;
		}

		internal static bool HasFontData( UltraControlBase ultraCtrl, AppearanceBase controlAppearance, Role eRole, RoleState state )
		{
			AppearanceData appData = new AppearanceData();
			// Only font data is requested, so the resolution fills nothing but font settings.
			AppearancePropFlags flags = AppearancePropFlags.FontData;

			ResolveAppearance( ultraCtrl, controlAppearance, eRole, state, ref appData, ref flags );

			return appData.HasFontData;
		}

		internal static void ResolveAppearance( UltraControlBase ultraCtrl, AppearanceBase controlAppearance,
			Role eRole, RoleState state, ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			ResolutionOrderInfo order;
			UIRole role = GetRole( ultraCtrl, eRole, out order );

			ResolveAppearance( controlAppearance, role, state, order, ref appData, ref flags );
		}

		internal static void ResolveAppearance( AppearanceBase controlAppearance, UIRole role, RoleState state,
			ResolutionOrderInfo order, ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			// A role marked both before and after is applied twice, around the control's
			// appearance; a null role or null control appearance skips its step.
			if ( order.UseStyleBefore && role != null )
				role.ResolveAppearance( ref appData, ref flags, state );

			if ( order.UseControlInfo && controlAppearance != null )
				controlAppearance.MergeData( ref appData, ref flags );

			if ( order.UseStyleAfter && role != null )
				role.ResolveAppearance( ref appData, ref flags, state );
		}
	}
}
