namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's AllowGroupSwapping setting.
	/// </summary>
	public enum AllowGroupSwapping
	{
		Default,
		NotAllowed
	}
}
