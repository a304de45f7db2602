namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The part of a visible row whose dimensions are asked for.
	/// </summary>
	public enum VisibleRowDimensions
	{
		OutsideRow
	}
}
