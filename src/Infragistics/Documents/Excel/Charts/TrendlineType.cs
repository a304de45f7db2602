namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The type of a trendline.
	/// </summary>
	public enum TrendlineType
	{
		Exponential,
		Linear,
		Logarithmic,
		MovingAverage,
		Polynomial,
		Power,
	}
}
