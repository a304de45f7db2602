namespace Infragistics.Win.UltraWinListBar
{
	/// <summary>
	/// How a list bar group shows its items, as the explorer bar's designer reads it from a list bar
	/// it imports.
	/// </summary>
	public enum GroupStyle
	{
		LargeIconWithText,
		SmallIconWithText
	}
}
