namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of a scroll region's SizingMode: whether it may be sized.
	/// </summary>
	public enum SizingMode
	{
		Free,
		Fixed,
		Sizable
	}
}
