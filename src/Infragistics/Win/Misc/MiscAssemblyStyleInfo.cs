/*
 * Supplies app-styling role metadata for a set of controls. MiscControlRole is the per-control
 * role: it caches its role names and, when the style changes, passes the notification on to the
 * control it styles. MiscAssemblyStyleInfo builds arrays of role definitions and component role
 * definitions from StyleUtils and from the desktop-alert and navigation-bar roles.
 */
using System;
using System.Collections;

using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;

using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.Misc.UltraWinDesktopAlert; 
using Infragistics.Win.Misc.UltraWinNavigationBar;
using Infragistics.Win.Printing;

namespace Infragistics.Win.Misc
{
	public class MiscControlRole : UltraControlRole
	{
		/// <summary>
		/// Which component kind this role serves; it also supplies the role's name to the base
		/// constructor.
		/// </summary>
		private StyleUtils.ComponentType componentType;

		internal MiscControlRole(UltraControlBase ultraCtrl, StyleUtils.ComponentType componentType)
			: base(ultraCtrl, StyleUtils.GetComponentName(componentType))
		{
			this.componentType = componentType;

			PropertiesCacheCount = 26;
		}

		internal StyleUtils.ComponentType ComponentType
		{
			get { return componentType; }
		}

		private string[] cachedRoleNames;
		protected override string[] GetRoleNames()
		{
			// The array is built on the first call, and every later call on this instance returns
			// that same array.
			if ( null == cachedRoleNames )
			{
				cachedRoleNames = StyleUtils.GetSortedRoleNamesForCaching();
			}

			return cachedRoleNames;
		}

		protected override void OnStyleChanged()
		{
			base.OnStyleChanged( );

			// The base handling runs first; if the component is not an UltraControlBase, nothing
			// further happens.
			UltraControlBase ctrl = Component as UltraControlBase;

			if ( null == ctrl )
				return;

			UltraGroupBox groupbox = ctrl as UltraGroupBox;

			// The type checks run in this order and return on the first match, so only one
			// OnAppStyleChanged is called; a control matching none of them gets no call.
			if ( null != groupbox )
			{
				groupbox.OnAppStyleChanged();
				return;
			}

			ControlBase baseControl = ctrl as ControlBase;

			if ( null != baseControl )
			{
				baseControl.OnAppStyleChanged();
				return;
			}

			UltraFormattedLinkLabel ultraFormattedLink = ctrl as UltraFormattedLinkLabel;

			if ( null != ultraFormattedLink )
			{
				ultraFormattedLink.OnAppStyleChanged();
				return;
			}

			UltraPrintPreviewControlBase printingCtrl = ctrl as UltraPrintPreviewControlBase;

			if ( null != printingCtrl )
			{
				printingCtrl.OnAppStyleChanged();
				return;
			}
		}
	}


	public class MiscAssemblyStyleInfo : AssemblyStyleInfo
	{
		public override UIRoleDefinition[] GetRoles()
		{
			ArrayList list = new ArrayList();

			//roles for all of the base winforms roles
			UIRoleDefinition[]  common = StyleUtils.GetRoleDefinitions( StyleUtils.ComponentType.All );
			UIRoleDefinition[]  barDef = Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRole.Roles.UIRoleDefinitions;
			// The result keeps this order: common roles, then desktop-alert roles, then
			// navigation-bar roles.
			list.AddRange(common);
			list.AddRange(barDef);

			UIRoleDefinition[]  navDef = Infragistics.Win.Misc.UltraWinNavigationBar.UltraNavigationBarRole.Roles.UIRoleDefinitions;

			list.AddRange (navDef);
			
			return list.ToArray(typeof(UIRoleDefinition)) as UIRoleDefinition[];
		}

		private ComponentRoleDefinition CreateComponentRoleDef(StyleUtils.ComponentType componentType)
		{
			ComponentRoleDefinition componentRoleDef = new ComponentRoleDefinition(StyleUtils.GetComponentName(componentType), StyleUtils.GetComponentType(componentType));

			// Set the editor type
			System.Type editorType = StyleUtils.GetComponentEditorType(componentType);
			// A null editor type leaves the definition's EditorType as it was.
			if (null != editorType)
			{
				componentRoleDef.EditorType = editorType;
			}

			componentRoleDef.RelatedRoles = StyleUtils.GetRoleNames(componentType);
			componentRoleDef.CustomProperties = StyleUtils.GetCustomProperties(componentType);
			componentRoleDef.UsesScrollbars = StyleUtils.UseScrollbars(componentType);
			componentRoleDef.UsesToolTips = StyleUtils.UseToolTips(componentType);
			componentRoleDef.SupportedProperties = StyleUtils.GetSupportedProperties(componentType);
			return componentRoleDef;
		}
		
		public override ComponentRoleDefinition[] GetComponents()
		{
			ArrayList list = new ArrayList();
		
			// Iterate through the single-bit component types.
			for (int i = 1; i <= 16384; i <<= 1 )
			{
				// The shift walks i = 1, 2, 4, … 16384, which is 15 single-bit values, so 15
				// definitions are made here.
				list.Add(CreateComponentRoleDef((StyleUtils.ComponentType)i));

			}
			// The desktop-alert and navigation-bar definitions follow the 15 single-bit ones,
			// giving 17 entries.
			list.Add(Infragistics.Win.Misc.UltraWinDesktopAlert.UltraDesktopAlertRole.GetComponentRoleDefinition());
			list.Add(Infragistics.Win.Misc.UltraWinNavigationBar.UltraNavigationBarRole.GetComponentRoleDefinition());
			return (ComponentRoleDefinition[])list.ToArray(typeof(ComponentRoleDefinition));
		}
	}
}
