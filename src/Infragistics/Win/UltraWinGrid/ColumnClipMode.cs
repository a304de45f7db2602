namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// What happens to a column that a printed page's right edge cuts through.
	/// </summary>
	public enum ColumnClipMode
	{
		/// <summary>
		/// ExcludeClippedColumns for bands with groups or a row layout, else RepeatClippedColumns.
		/// </summary>
		Default,

		/// <summary>
		/// The column is printed again, whole, on the next page.
		/// </summary>
		RepeatClippedColumns,

		/// <summary>
		/// The column is left out of the page and printed on the next one.
		/// </summary>
		ExcludeClippedColumns
	}
}
