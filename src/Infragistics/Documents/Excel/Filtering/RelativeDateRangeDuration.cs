namespace Infragistics.Documents.Excel.Filtering
{
	/// <summary>
	/// The length of the period a relative date range filter keeps.
	/// </summary>
	public enum RelativeDateRangeDuration
	{
		Day,
		Week,
		Month,
		Quarter,
		Year,
	}
}
