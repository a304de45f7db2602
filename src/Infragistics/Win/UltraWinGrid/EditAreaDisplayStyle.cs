namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// How the selected row(s) is displayed within the edit area.
	/// </summary>
	public enum EditAreaDisplayStyle
	{
		Default,
		DisplayText
	}
}
