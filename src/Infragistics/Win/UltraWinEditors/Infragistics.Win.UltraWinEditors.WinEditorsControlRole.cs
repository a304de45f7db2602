namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Control role for the UltraWinEditors
	/// </summary>
	public class WinEditorsControlRole : Infragistics.Win.AppStyling.UltraControlRole
	{
		private StyleUtils.ComponentType componentType;
		private string[] cachedRoleNames;

		internal WinEditorsControlRole(UltraControlBase ultraCtrl, StyleUtils.ComponentType componentType) :
					base(ultraCtrl, StyleUtils.GetComponentName(componentType))
		{
			this.componentType = componentType;

			// Sets the size of the role's property cache to 7.
			this.PropertiesCacheCount = 7;
		}

		internal StyleUtils.ComponentType ComponentType
		{
			get
			{
				return this.componentType;
			}
		}

		#region Role Hierarchy

		/// <summary>
		/// Returns the array of role names that will provide values for this control role.
		/// </summary>
		/// <returns>An array containing all the role names that will return values for this control role in order of highest priority to lowest priority.</returns>
		protected override string[] GetRoleNames()
		{
			// Built once on first request and reused, so every later call returns the same array
			// instance.
			if (this.cachedRoleNames == null)
				this.cachedRoleNames = StyleUtils.GetSortedRoleNamesForCaching();

			return this.cachedRoleNames;
		}
		#endregion

		#region OnStyleChanged
		/// <summary>
		/// Called when the style changes
		/// </summary>
		protected override void OnStyleChanged()
		{
			base.OnStyleChanged();

			// Each check is independent with no else, so a component matching several of these
			// types is notified once per matching type. Non-editor components fall through
			// untouched.
			UltraToggleEditorBase toggleEditorBase = this.Component as UltraToggleEditorBase;

			if (toggleEditorBase != null)
				toggleEditorBase.OnAppStyleChanged();

			TextEditorControlBase textEditorControlBase = this.Component as TextEditorControlBase;

			if (textEditorControlBase != null)
				textEditorControlBase.OnAppStyleChanged();

			UltraDateTimeEditor dateTimeEditor = this.Component as UltraDateTimeEditor;

			if (dateTimeEditor != null)
				dateTimeEditor.OnAppStyleChanged();

			UltraNumericEditorBase numericEditorBase = this.Component as UltraNumericEditorBase;

			if (numericEditorBase != null)
				numericEditorBase.OnAppStyleChanged();

			UltraOptionSet optionSet = this.Component as UltraOptionSet;

			if (optionSet != null)
				optionSet.OnAppStyleChanged();

			Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculator ultraCalculator = this.Component as Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculator;

			if (ultraCalculator != null)
				ultraCalculator.OnAppStyleChanged();

			UltraTrackBar trackBar = this.Component as UltraTrackBar;

			if (trackBar != null)
				trackBar.OnAppStyleChanged();
		}
		#endregion //OnStyleChanged
	}

}
