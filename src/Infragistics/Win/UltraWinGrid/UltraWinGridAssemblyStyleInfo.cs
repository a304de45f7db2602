/*
 * Builds the app-styling metadata for the UltraWinGrid assembly. GetRoles asks StyleUtils for the
 * role definitions of every component type at once. GetComponents creates six
 * ComponentRoleDefinition objects, one per control type. For each one it fills the related role
 * names and custom properties from StyleUtils for that control's component type, then sets the
 * editor type, scrollbar and tooltip use, and a set of supported-property flags. The two methods
 * share no state, and GetComponents creates fresh definition objects on every call.
 */
namespace Infragistics.Win.UltraWinGrid
{
	using Infragistics.Win.AppStyling;
	using Infragistics.Win.AppStyling.Definitions;
	/// <summary>
	/// Provides the AssemblyStyle information for UltraWinGrid assembly.  The GetComponents and GetRoles method are those that are overriddent from a base
	/// class and provide information on the parts and roles contained within the assembly.
	/// </summary>
	public class UltraWinGridAssemblyStyleInfo : AssemblyStyleInfo
	{
		#region GetRoles
		/// <summary>
		/// Provides role information for all of the UIRoles which are contained in the UltraWinGrid assembly
		/// </summary>
		/// <returns></returns>
		public override UIRoleDefinition[] GetRoles()
		{
			// ComponentType.All makes StyleUtils return the roles of every component in one array
			// rather than the roles of a single control.
			return StyleUtils.GetRoleDefinitions(StyleUtils.ComponentType.All);
		}
		#endregion //GetRoles

		#region GetComponents
		/// <summary>
		/// Provide component role definition info for all of the controls which implement IUIElementRendererResolver.
		/// </summary>
		/// <returns></returns>
		public override ComponentRoleDefinition[] GetComponents()
		{
			// Each definition pairs a string name with a control type, and the two need not match:
			// the chooser name "UltraGridColumnChooser" is paired with the ColumnChooserGrid type.
			ComponentRoleDefinition gridDefinition = new ComponentRoleDefinition("UltraGrid", typeof(Infragistics.Win.UltraWinGrid.UltraGrid));
			ComponentRoleDefinition dropDownDefinition = new ComponentRoleDefinition("UltraDropDown", typeof(Infragistics.Win.UltraWinGrid.UltraDropDown));
			ComponentRoleDefinition comboDefinition = new ComponentRoleDefinition("UltraCombo", typeof(Infragistics.Win.UltraWinGrid.UltraCombo));
			ComponentRoleDefinition chooserDefinition = new ComponentRoleDefinition("UltraGridColumnChooser", typeof(Infragistics.Win.UltraWinGrid.ColumnChooserGrid));

			// The grid, drop-down, combo and cell proxy accept every editor via AllEditors, while
			// the column chooser below is limited to CheckEditor.
			gridDefinition.EditorType = ComponentRoleDefinition.AllEditors;
			gridDefinition.RelatedRoles = StyleUtils.GetRoleNames(StyleUtils.ComponentType.Grid);
			gridDefinition.UsesScrollbars = true;
			gridDefinition.UsesToolTips = true;
			// The grid is the only definition here that declares a shared object,
			// "DragDropIndicatorManager".
			gridDefinition.SharedObjects = new string[] { "DragDropIndicatorManager" };
			gridDefinition.CustomProperties = StyleUtils.GetCustomProperties(StyleUtils.ComponentType.Grid);
			// The flags are combined with bitwise OR into one value; the grid and the drop-down
			// get the same seven flags.
			gridDefinition.SupportedProperties = SupportedComponentProperties.HeaderStyle |
												 SupportedComponentProperties.ButtonStyle |
												 SupportedComponentProperties.UseOsThemes |
												 SupportedComponentProperties.UseFlatMode |
												 SupportedComponentProperties.ResolutionOrder |
												 SupportedComponentProperties.CheckBoxGlyphInfo |
				SupportedComponentProperties.RadioButtonGlyphInfo;//Custom properties are always supported.							
			
			dropDownDefinition.EditorType = ComponentRoleDefinition.AllEditors;
			dropDownDefinition.RelatedRoles = StyleUtils.GetRoleNames(StyleUtils.ComponentType.DropDown);
			dropDownDefinition.UsesScrollbars = true;
			dropDownDefinition.UsesToolTips = true;
			dropDownDefinition.CustomProperties = StyleUtils.GetCustomProperties(StyleUtils.ComponentType.DropDown);
			dropDownDefinition.SupportedProperties = SupportedComponentProperties.HeaderStyle |
													 SupportedComponentProperties.ButtonStyle |
													 SupportedComponentProperties.UseOsThemes |
													 SupportedComponentProperties.UseFlatMode |
													 SupportedComponentProperties.ResolutionOrder |
													 SupportedComponentProperties.CheckBoxGlyphInfo |
				SupportedComponentProperties.RadioButtonGlyphInfo;//Custom properties are always supported.

			comboDefinition.EditorType = ComponentRoleDefinition.AllEditors;
			comboDefinition.RelatedRoles = StyleUtils.GetRoleNames(StyleUtils.ComponentType.Combo);
			comboDefinition.UsesScrollbars = true;
			comboDefinition.UsesToolTips = true;
			comboDefinition.CustomProperties = StyleUtils.GetCustomProperties(StyleUtils.ComponentType.Combo);
			// The combo uses the same flags as the grid plus ViewStyle, and it is the only
			// definition here that includes ViewStyle.
			comboDefinition.SupportedProperties = SupportedComponentProperties.ViewStyle |
												  SupportedComponentProperties.HeaderStyle |
												  SupportedComponentProperties.ButtonStyle |
												  SupportedComponentProperties.UseOsThemes |
												  SupportedComponentProperties.UseFlatMode |
												  SupportedComponentProperties.ResolutionOrder |
												  SupportedComponentProperties.CheckBoxGlyphInfo |
				SupportedComponentProperties.RadioButtonGlyphInfo;//Custom properties are always supported.	

			// The column chooser's flag set below leaves out ButtonStyle, unlike the grid,
			// drop-down and combo.
			chooserDefinition.EditorType = typeof(Infragistics.Win.CheckEditor);
			chooserDefinition.RelatedRoles = StyleUtils.GetRoleNames(StyleUtils.ComponentType.ColumnChooser);
			chooserDefinition.UsesScrollbars = true;
			chooserDefinition.UsesToolTips = true;
			chooserDefinition.CustomProperties = StyleUtils.GetCustomProperties(StyleUtils.ComponentType.ColumnChooser);
			chooserDefinition.SupportedProperties = SupportedComponentProperties.HeaderStyle |
													SupportedComponentProperties.UseOsThemes |
													SupportedComponentProperties.UseFlatMode |
													SupportedComponentProperties.ResolutionOrder |
													SupportedComponentProperties.CheckBoxGlyphInfo |
				SupportedComponentProperties.RadioButtonGlyphInfo;//Custom properties are always supported.				

			// The row edit template sets no editor type, scrollbar or tooltip use, and it supports
			// only ResolutionOrder among the flags.
			ComponentRoleDefinition rowEditTemplateDefinition = new ComponentRoleDefinition("UltraGridRowEditTemplate", typeof(Infragistics.Win.UltraWinGrid.UltraGridRowEditTemplate));
			rowEditTemplateDefinition.RelatedRoles = StyleUtils.GetRoleNames(StyleUtils.ComponentType.RowEditTemplate);
			rowEditTemplateDefinition.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			rowEditTemplateDefinition.CustomProperties = StyleUtils.GetCustomProperties(StyleUtils.ComponentType.RowEditTemplate);
				
			// The cell proxy accepts all editors but supports only ButtonStyle, UseOsThemes and
			// UseFlatMode, with no ResolutionOrder or glyph info.
			ComponentRoleDefinition cellProxyDefinition = new ComponentRoleDefinition("UltraGridCellProxy", typeof(Infragistics.Win.UltraWinGrid.UltraGridCellProxy));
			cellProxyDefinition.RelatedRoles = StyleUtils.GetRoleNames(StyleUtils.ComponentType.CellProxy);
			cellProxyDefinition.EditorType = ComponentRoleDefinition.AllEditors;
			cellProxyDefinition.SupportedProperties = SupportedComponentProperties.ButtonStyle |
													SupportedComponentProperties.UseOsThemes |
													SupportedComponentProperties.UseFlatMode;
			cellProxyDefinition.CustomProperties = StyleUtils.GetCustomProperties(StyleUtils.ComponentType.CellProxy);

			// The array order is grid, drop-down, combo, column chooser, row edit template, then
			// cell proxy; the rowEditTemplate and cellProxy definitions are declared later in the
			// method but still belong in this array.
			return new ComponentRoleDefinition[] { gridDefinition, dropDownDefinition, comboDefinition, chooserDefinition, rowEditTemplateDefinition,cellProxyDefinition };
		}
		#endregion //GetComponents
	}
}
