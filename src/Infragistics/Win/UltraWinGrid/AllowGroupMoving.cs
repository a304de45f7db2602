namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's AllowGroupMoving setting: where a group may be moved to.
	/// </summary>
	public enum AllowGroupMoving
	{
		Default,
		NotAllowed,
		WithinBand,
		WithinGroup
	}
}
