namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The alignment of the tick labels of an axis.
	/// </summary>
	public enum TickLabelAlignment
	{
		Center,
		Left,
		Right,
	}
}
