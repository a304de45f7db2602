namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's FixedRowIndicator setting: how a row is shown as fixable.
	/// </summary>
	public enum FixedRowIndicator
	{
		Default,
		None,
		Button
	}
}
