namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// How the quartiles of a box and whisker series are worked out.
	/// </summary>
	public enum QuartileCalculation
	{
		InclusiveMedian,
		ExclusiveMedian,
	}
}
