namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// What refreshing rows does besides redrawing them.
	/// </summary>
	public enum RefreshRow
	{
		/// <summary>
		/// The rows are redrawn.
		/// </summary>
		RefreshDisplay,

		/// <summary>
		/// The InitializeRow event is fired for each row, and the rows are redrawn.
		/// </summary>
		FireInitializeRow
	}
}
