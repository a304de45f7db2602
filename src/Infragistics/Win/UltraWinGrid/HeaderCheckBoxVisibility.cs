namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Specifies whether to display a checkbox in the column header.
	/// </summary>
	public enum HeaderCheckBoxVisibility
	{
		Default,
		Never,
		Always,
		WhenUsingCheckEditor
	}
}
