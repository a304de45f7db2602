namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Determines the overall style for the add-new box.
	/// </summary>
	public enum AddNewBoxStyle
	{
		Full
	}
}
