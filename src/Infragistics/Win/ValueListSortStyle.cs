namespace Infragistics.Win
{
	/// <summary>
	/// How a value list sorts its items: not at all, by their text or by their data values.
	/// </summary>
	public enum ValueListSortStyle
	{
		None,
		Ascending,
		Descending,
		AscendingByValue,
		DescendingByValue
	}
}
