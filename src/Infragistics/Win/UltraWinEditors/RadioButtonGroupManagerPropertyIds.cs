namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// The ids of the properties whose changes UltraRadioButtonGroupManager reports.
	/// </summary>
	public enum RadioButtonGroupManagerPropertyIds
	{
		AllowAllUp,
		Appearance,
		CheckedAppearance,
		HotTrackingAppearance
	}
}
