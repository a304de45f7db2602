namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Whether a row or cell can be activated and edited.
	/// </summary>
	public enum Activation
	{
		AllowEdit,
		ActivateOnly,
		NoEdit,
		Disabled
	}
}
