namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// What a column writes to its data source for an empty cell.
	/// </summary>
	public enum Nullable
	{
		Automatic,
		Null,
		Nothing,
		EmptyString,
		Disallow
	}
}
