namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The vertical alignment of a chart text area.
	/// </summary>
	public enum VerticalTitleAlignment
	{
		Center,
		Top,
		Bottom,
		Justify,
		Distributed,
	}
}
