namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Where dragged headers are dropped, relative to the header under the mouse.
	/// </summary>
	public enum DropLocation
	{
		/// <summary>
		/// Before the header.
		/// </summary>
		Before,

		/// <summary>
		/// After the header.
		/// </summary>
		After
	}
}
