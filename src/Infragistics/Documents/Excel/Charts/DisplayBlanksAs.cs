namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// How empty cells of a series' range are plotted.
	/// </summary>
	public enum DisplayBlanksAs
	{
		NotPlotted,
		Zero,
		Interpolated,
	}
}
