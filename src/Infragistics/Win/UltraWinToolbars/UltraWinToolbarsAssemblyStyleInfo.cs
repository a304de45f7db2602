using Infragistics.Win.AppStyling.Definitions;

#region Using directives

using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.UltraWinToolbars;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraWinToolbarsAssemblyStyleInfo Class

	/// <summary>
	/// Class used to identify the roles provides for this assembly
	/// </summary>
	public class UltraWinToolbarsAssemblyStyleInfo : AssemblyStyleInfo
	{
		/// <summary>
		/// Returns the roles (<see cref="UIRoleDefinition"/>) provided by this assembly.
		/// </summary>
		/// <returns>A list of UIRoleDefinitions</returns>
		public override UIRoleDefinition[] GetRoles()
		{
			// The same role list that StyleUtils provides is given to the styling system here.
			return StyleUtils.GetRoleDefinitions();
		}

		/// <summary>
		/// Returns the component roles (<see cref="ComponentRoleDefinition"/>) provided by this assembly
		/// </summary>
		/// <returns>A list of ComponentRoleDefinitions<</returns>
		public override ComponentRoleDefinition[] GetComponents()
		{
			ComponentRoleDefinition toolbarsManagerRole;
			// The name must match the one the UltraToolbarsManagerRole constructor passes, so the
			// definition and the runtime role are tied together.
			toolbarsManagerRole = new ComponentRoleDefinition( UltraToolbarsManagerRole.TOOLBARSMANAGER_ROLE_NAME, typeof( UltraToolbarsManager ) );
			toolbarsManagerRole.EditorType				= ComponentRoleDefinition.AllEditors;
			// The related roles list is the set the component role can style; the runtime role
			// keeps its own cached sorted list.
			toolbarsManagerRole.RelatedRoles			= StyleUtils.GetRoleNames();
			toolbarsManagerRole.UsesScrollbars			= true;
			toolbarsManagerRole.UsesToolTips			= true;
			toolbarsManagerRole.CustomProperties		= StyleUtils.GetCustomProperties();
			// Only these component properties are offered for the manager in the styling tools.
			toolbarsManagerRole.SupportedProperties		= SupportedComponentProperties.UseOsThemes |
														  SupportedComponentProperties.UseFlatMode |
														  SupportedComponentProperties.ResolutionOrder |
														  SupportedComponentProperties.CheckBoxGlyphInfo |
				                                          SupportedComponentProperties.RadioButtonGlyphInfo;

			return new ComponentRoleDefinition[] { toolbarsManagerRole };
		}
	}
	#endregion UltraWinToolbarsAssemblyStyleInfo Class
}
