namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The position of a chart element (title, legend, label) within the chart.
	/// </summary>
	public enum ElementPosition
	{
		Automatic,
		Custom,
		Top,
		TopLeft,
		TopRight,
		Bottom,
		BottomLeft,
		BottomRight,
		Left,
		LeftTop,
		LeftBottom,
		Right,
		RightTop,
		RightBottom,
	}
}
