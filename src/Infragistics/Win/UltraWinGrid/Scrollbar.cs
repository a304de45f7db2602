namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Whether a scroll region shows its scroll bar.
	/// </summary>
	public enum Scrollbar
	{
		/// <summary>
		/// The layout's setting decides.
		/// </summary>
		Default,

		/// <summary>
		/// Always shown.
		/// </summary>
		Show,

		/// <summary>
		/// Shown only when the region's contents do not fit.
		/// </summary>
		ShowIfNeeded,

		/// <summary>
		/// Never shown.
		/// </summary>
		Hide
	}
}
