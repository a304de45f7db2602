namespace Infragistics.Documents.Excel.Filtering
{
	/// <summary>
	/// Whether an average filter keeps the values above or below the average of the column.
	/// </summary>
	public enum AverageFilterType
	{
		AboveAverage,
		BelowAverage,
	}
}
