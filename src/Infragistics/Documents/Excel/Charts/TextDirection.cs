namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The direction of the text of a chart text area.
	/// </summary>
	public enum TextDirection
	{
		Horizontal,
		Vertical,
		Vertical270,
		WordArtVertical,
		EastAsianVertical,
		MongolianVertical,
		WordArtVerticalRtl,
	}
}
