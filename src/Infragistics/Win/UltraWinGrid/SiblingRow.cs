namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's SiblingRow setting.
	/// </summary>
	public enum SiblingRow
	{
		Last,
		First,
		Next,
		Previous
	}
}
