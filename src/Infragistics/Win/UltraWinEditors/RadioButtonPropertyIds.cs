namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// The ids of the properties whose changes UltraRadioButton reports in its PropChangeInfo.
	/// </summary>
	public enum RadioButtonPropertyIds
	{
		GroupManager
	}
}
