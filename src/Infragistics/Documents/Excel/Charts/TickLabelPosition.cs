namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Where the tick labels of an axis stand.
	/// </summary>
	public enum TickLabelPosition
	{
		NextToAxis,
		High,
		Low,
		None,
	}
}
