namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the band's card view scroll bars.
	/// </summary>
	public enum CardScrollbars
	{
		Default,
		None,
		Horizontal
	}
}
