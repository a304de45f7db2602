namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The character casing of a column's text.
	/// </summary>
	public enum Case
	{
		Unchanged,
		Upper,
		Lower
	}
}
