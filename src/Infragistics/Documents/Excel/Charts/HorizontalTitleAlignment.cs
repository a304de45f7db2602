namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The horizontal alignment of a chart text area.
	/// </summary>
	public enum HorizontalTitleAlignment
	{
		Center,
		Left,
		Right,
		Justify,
		Distributed,
	}
}
