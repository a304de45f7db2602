namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The unit of a time-scale category axis.
	/// </summary>
	public enum TimeUnit
	{
		Days,
		Months,
		Years,
	}
}
