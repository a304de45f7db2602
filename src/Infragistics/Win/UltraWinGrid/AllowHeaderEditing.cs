namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Whether and when the user may edit a header's caption.
	/// </summary>
	public enum AllowHeaderEditing
	{
		Default,
		None,
		OnDoubleClick,
		Manual
	}
}
