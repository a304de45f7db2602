namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's AllowColSwapping setting: where a column may be swapped to.
	/// </summary>
	public enum AllowColSwapping
	{
		Default,
		NotAllowed,
		WithinBand,
		WithinGroup
	}
}
