namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Where the tick marks of an axis stand.
	/// </summary>
	public enum TickMark
	{
		None,
		Inside,
		Outside,
		Cross,
	}
}
