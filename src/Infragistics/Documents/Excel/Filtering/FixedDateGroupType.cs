namespace Infragistics.Documents.Excel.Filtering
{
	/// <summary>
	/// How much of a date a date group of a fixed values filter covers: its year, month, day, hour, minute or
	/// second.
	/// </summary>
	public enum FixedDateGroupType
	{
		Year,
		Month,
		Day,
		Hour,
		Minute,
		Second,
	}
}
