namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's AllowColMoving setting: where a column may be moved to.
	/// </summary>
	public enum AllowColMoving
	{
		Default,
		NotAllowed,
		WithinBand,
		WithinGroup
	}
}
