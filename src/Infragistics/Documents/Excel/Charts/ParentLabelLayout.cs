namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The layout of the parent labels of a treemap.
	/// </summary>
	public enum ParentLabelLayout
	{
		None,
		Banner,
		Overlapping,
	}
}
