namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the column's InvalidValueBehavior setting: what the grid does when a cell is left with a value the column refuses.
	/// </summary>
	public enum InvalidValueBehavior
	{
		Default
	}
}
