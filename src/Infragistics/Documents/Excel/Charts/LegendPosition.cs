namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The position of a chart's legend.
	/// </summary>
	public enum LegendPosition
	{
		Default,
		Bottom,
		Left,
		Right,
		Top,
		TopRight,
		Custom,
		None,
		TopLeft,
		BottomLeft,
		BottomRight,
	}
}
