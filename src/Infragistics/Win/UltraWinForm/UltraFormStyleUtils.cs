using System;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// The style tables of the form manager: its custom style property, the roles of its elements and
	/// their resolution through the manager's component role.
	/// </summary>
	internal static class UltraFormStyleUtils
	{
		#region GetResolutionOrder

		internal static ResolutionOrderInfo GetResolutionOrder(UltraFormManager manager)
		{
			if (manager != null)
				return manager.ComponentRole.GetResolutionOrderInfo();

			return new ResolutionOrderInfo(ResolutionOrder.ControlOnly);
		}

		#endregion // GetResolutionOrder

		#region GetRole

		internal static UIRole GetRole(UltraFormManager manager, Role role)
		{
			return manager.ComponentRole.GetRole((int)role);
		}

		internal static UIRole GetRole(UltraFormManager manager, Role role, out ResolutionOrderInfo resOrder)
		{
			ComponentRole componentRole = manager.ComponentRole;
			resOrder = componentRole.GetResolutionOrderInfo();
			return componentRole.GetRole((int)role);
		}

		#endregion // GetRole

		#region Cached property values

		internal static bool GetCachedPropertyVal(UltraFormManager manager, CustomProperty prop, out object val)
		{
			ComponentRole componentRole = manager != null ? manager.ComponentRole : null;

			if (componentRole != null)
				return componentRole.GetCachedProperty((int)prop, out val);

			val = null;
			return false;
		}

		/// <summary>
		/// Resolves the property from the style, the control's value and the fallback and caches the
		/// result. The Style property follows the component's view style when the style sets none.
		/// </summary>
		internal static object CachePropertyValue(UltraFormManager manager, CustomProperty prop, object controlVal, object notSetVal, object fallbackVal)
		{
			ComponentRole componentRole = manager != null ? manager.ComponentRole : null;

			if (componentRole == null)
				return object.Equals(controlVal, notSetVal) ? fallbackVal : controlVal;

			string propertyName = prop.ToString();
			object propStyleVal = componentRole.HasProperty(propertyName) ? componentRole.GetProperty(propertyName) : null;

			if (prop == CustomProperty.Style && (!(propStyleVal is UltraFormStyle) || (UltraFormStyle)propStyleVal == UltraFormStyle.Default))
			{
				switch (componentRole.ViewStyle)
				{
					case ViewStyle.Standard:
						propStyleVal = UltraFormStyle.Standard;
						break;
					case ViewStyle.Office2000:
						propStyleVal = UltraFormStyle.Office2000;
						break;
					case ViewStyle.OfficeXp:
						propStyleVal = UltraFormStyle.OfficeXP;
						break;
					case ViewStyle.Office2003:
						propStyleVal = UltraFormStyle.Office2003;
						break;
					case ViewStyle.VisualStudio2005:
						propStyleVal = UltraFormStyle.VisualStudio2005;
						break;
					case ViewStyle.Office2007:
						propStyleVal = UltraFormStyle.Office2007;
						break;
					case ViewStyle.ScenicRibbon:
						propStyleVal = UltraFormStyle.ScenicRibbon;
						break;
					case ViewStyle.Office2010:
						propStyleVal = UltraFormStyle.Office2010;
						break;
					case ViewStyle.Office2013:
					case ViewStyle.Office2013_2016:
						propStyleVal = UltraFormStyle.Office2013;
						break;
					default:
						propStyleVal = UltraFormStyle.Default;
						break;
				}
			}

			return componentRole.CachePropertyValue(propStyleVal, controlVal, notSetVal, fallbackVal, (int)prop);
		}

		internal static void DirtyCachedPropertyVals(UltraFormManager manager)
		{
			ComponentRole componentRole = manager != null ? manager.ComponentRole : null;

			if (componentRole != null)
				componentRole.ClearCachedPropertyValues();
		}

		/// <summary>
		/// The custom style properties; the value is the cache slot.
		/// </summary>
		internal enum CustomProperty
		{
			Style
		}

		#endregion // Cached property values

		#region Roles

		/// <summary>
		/// The roles of the form manager's elements; the value is the index of the role's name in
		/// <see cref="RoleNames"/>.
		/// </summary>
		internal enum Role
		{
			UltraFormArea,
			UltraFormBorder,
			UltraFormCaptionArea,
			UltraFormCaptionMinimizeButton,
			UltraFormCaptionMaximizeButton,
			UltraFormCaptionRestoreButton,
			UltraFormCaptionCloseButton,
			UltraFormCaptionContextHelpButton,
			UltraFormMdiParentMenuBar,
			UltraFormMaximizedMdiChildCaptionMinimizeButton,
			UltraFormMaximizedMdiChildCaptionMaximizeButton,
			UltraFormMaximizedMdiChildCaptionRestoreButton,
			UltraFormMaximizedMdiChildCaptionCloseButton,
			UltraFormMaximizedMdiChildCaptionContextHelpButton,
			UltraFormDockArea,
			UltraFormDockAreaTop,
			UltraFormDockAreaBottom,
			UltraFormDockAreaLeft,
			UltraFormDockAreaRight
		}

		/// <summary>
		/// The role names, in <see cref="Role"/> order: each role is named as its member.
		/// </summary>
		internal static string[] RoleNames
		{
			get { return Enum.GetNames(typeof(Role)); }
		}

		#endregion // Roles
	}
}
