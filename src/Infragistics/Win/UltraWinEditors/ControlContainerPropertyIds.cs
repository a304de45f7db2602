namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// The ids of the properties whose changes UltraControlContainerEditor reports in its PropChangeInfo.
	/// </summary>
	public enum ControlContainerPropertyIds
	{
		ApplyOwnerAppearanceToEditingControl,
		ApplyOwnerAppearanceToRenderingControl,
		EditingControl,
		EditingControlPropertyName,
		EnterEditModeMouseBehavior,
		RenderingControl,
		RenderingControlPropertyName
	}
}
