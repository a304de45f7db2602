namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The order of a polynomial trendline.
	/// </summary>
	public enum TrendlinePolynomialOrder
	{
		Second,
		Third,
		Fourth,
		Fifth,
		Sixth,
	}
}
