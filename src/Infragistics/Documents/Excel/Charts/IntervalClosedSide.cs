namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The side of a histogram bin that is closed.
	/// </summary>
	public enum IntervalClosedSide
	{
		Left,
		Right,
	}
}
