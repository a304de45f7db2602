namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Whether printed text is clipped to its cell.
	/// </summary>
	public enum ClippingOverride
	{
		/// <summary>
		/// Clipped only on the printers known to draw text past its cell.
		/// </summary>
		Auto,

		/// <summary>
		/// Always clipped.
		/// </summary>
		Yes,

		/// <summary>
		/// Never clipped.
		/// </summary>
		No
	}
}
