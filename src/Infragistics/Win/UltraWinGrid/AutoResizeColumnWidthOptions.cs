namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// What a column's automatic resize measures: the header, the cells, the summary rows.
	/// </summary>
	[System.Flags]
	public enum AutoResizeColumnWidthOptions
	{
		Default = 0,
		IncludeHeader = 1,
		IncludeCells = 2,
		IncludeSummaryRows = 4,
		All = IncludeHeader | IncludeCells | IncludeSummaryRows
	}
}
