namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// Type used to describe the UltraWinExplorerBar assembly for style.
    /// </summary>
    /// <remarks>
    /// <p class="body">This class returns an array of <see cref="Infragistics.Win.AppStyling.Definitions.UIRoleDefinition"/> describing the style values that can applied to a UltraExplorerBar, and a <see cref="Infragistics.Win.AppStyling.Definitions.ComponentRoleDefinition"/> instance which describes the V/UltraExplorerBar component.</p>
    /// </remarks>
    public class UltraWinExplorerBarAssemblyStyleInfo : Infragistics.Win.AppStyling.Definitions.AssemblyStyleInfo
    {
        /// <summary>
        /// Returns a list of UIRoleDefinition instances that describe element roles used by the controls in this assembly.
        /// </summary>
        public override Infragistics.Win.AppStyling.Definitions.UIRoleDefinition[] GetRoles()
        {
            return Infragistics.Win.UltraWinExplorerBar.StyleUtils.GetRoleDefinitions();
        }
        /// <summary>
        /// Returns a list of ComponentRoleDefinition instances that describe control roles used in this assembly.
        /// </summary>
        public override Infragistics.Win.AppStyling.Definitions.ComponentRoleDefinition[] GetComponents()
        {
            // Create component role definition.
            Infragistics.Win.AppStyling.Definitions.ComponentRoleDefinition explorerBarRoleDef = new Infragistics.Win.AppStyling.Definitions.ComponentRoleDefinition(UltraExplorerBarRole.EXPLORERBAR_ROLE_NAME, typeof(UltraExplorerBar));
            // Lets every style editor show this component's role.
            explorerBarRoleDef.EditorType = Infragistics.Win.AppStyling.Definitions.ComponentRoleDefinition.AllEditors;
            // Related roles list the element roles the bar exposes, so styles for them are grouped
            // under this component.
            explorerBarRoleDef.RelatedRoles = Infragistics.Win.UltraWinExplorerBar.StyleUtils.GetRoleNames();
            explorerBarRoleDef.UsesScrollbars = true;
            explorerBarRoleDef.UsesToolTips = true;
            explorerBarRoleDef.CustomProperties = Infragistics.Win.UltraWinExplorerBar.StyleUtils.GetCustomPropertyDefinitions();
            // Only these component settings can be driven from an application style; others stay
            // with the control.
            explorerBarRoleDef.SupportedProperties =
                Infragistics.Win.AppStyling.Definitions.SupportedComponentProperties.ViewStyle |
                Infragistics.Win.AppStyling.Definitions.SupportedComponentProperties.UseOsThemes |
                Infragistics.Win.AppStyling.Definitions.SupportedComponentProperties.UseFlatMode |
                Infragistics.Win.AppStyling.Definitions.SupportedComponentProperties.ResolutionOrder;

            return new Infragistics.Win.AppStyling.Definitions.ComponentRoleDefinition[] { explorerBarRoleDef };
        }
    }
}
