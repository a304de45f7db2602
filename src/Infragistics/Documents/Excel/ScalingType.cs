namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// How a worksheet is scaled when printed: by a percentage, or to fit a number of pages (ECMA-376 Part 1,
	/// 18.3.1.65 pageSetUpPr fitToPage).
	/// </summary>
	public enum ScalingType
	{
		UseScalingFactor,
		FitToPages,
	}
}
