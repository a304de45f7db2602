namespace Infragistics.Win.UltraWinTree
{
	using Infragistics.Win;
	using Infragistics.Win.AppStyling;
	using Infragistics.Win.AppStyling.Definitions;

	/// <summary>
	/// Represents the styling characteristics of an UltraTree control.
	/// </summary>
	public	class UltraWinTreeAssemblyStyleInfo : AssemblyStyleInfo
	{
		/// <summary>
		/// Returns an array of <see cref="UIRoleDefinition"/> objects each of which represent a UIRole used by this control.
		/// </summary>
		public override UIRoleDefinition[] GetRoles()
		{
			return UltraTreeRole.Roles.UIRoleDefinitions;
		}

		#region GetComponents

		/// <summary>
		/// Returns an array of <see cref="ComponentRoleDefinition"/> objects each of which represent a componnet/editor used by this control.
		/// </summary>
		/// <returns>An array of <see cref="ComponentRoleDefinition"/> instances representing the components/editors used by this control.</returns>
		public override ComponentRoleDefinition[] GetComponents()
		{
			ComponentRoleDefinition crd = new ComponentRoleDefinition("UltraTree", typeof(UltraTree) );
			crd.EditorType = ComponentRoleDefinition.AllEditors;
			// Every role name from the shared collection is related to this component, so adding a
			// role to the enum also adds it here.
			crd.RelatedRoles = UltraTreeRole.Roles.RoleNames;
			crd.UsesScrollbars = true;
			crd.UsesToolTips = true;
			// Custom properties come from the same static collection the role instances use to
			// size their property caches.
			crd.CustomProperties = UltraTreeRole.CustomProperties.AppStyleProperties;
			crd.SharedObjects = new string[]{"DragDropIndicatorManager"};
			crd.SupportedProperties = SupportedComponentProperties.HeaderStyle 
									| SupportedComponentProperties.ButtonStyle 
									| SupportedComponentProperties.UseOsThemes
									| SupportedComponentProperties.UseFlatMode
									| SupportedComponentProperties.ResolutionOrder
									| SupportedComponentProperties.CheckBoxGlyphInfo
									| SupportedComponentProperties.RadioButtonGlyphInfo;


			// The tree registers a single component definition that covers every editor type.
			return new ComponentRoleDefinition[]{crd};
		}

		#endregion // GetComponents
	}
}
