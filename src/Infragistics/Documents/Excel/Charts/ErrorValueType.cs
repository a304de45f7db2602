namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// How the extent of error bars is worked out.
	/// </summary>
	public enum ErrorValueType
	{
		FixedValue,
		Percentage,
		StandardDeviation,
		StandardError,
	}
}
