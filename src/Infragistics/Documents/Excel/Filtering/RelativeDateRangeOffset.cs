namespace Infragistics.Documents.Excel.Filtering
{
	/// <summary>
	/// Which period a relative date range filter keeps: the one before the current one, the current one, or the
	/// next one.
	/// </summary>
	public enum RelativeDateRangeOffset
	{
		Previous,
		Current,
		Next,
	}
}
