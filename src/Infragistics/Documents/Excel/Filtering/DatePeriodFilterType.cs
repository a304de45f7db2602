namespace Infragistics.Documents.Excel.Filtering
{
	/// <summary>
	/// The kind of period a date period filter keeps.
	/// </summary>
	public enum DatePeriodFilterType
	{
		Month,
		Quarter,
	}
}
