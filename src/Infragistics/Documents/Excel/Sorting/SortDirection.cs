namespace Infragistics.Documents.Excel.Sorting
{
	/// <summary>
	/// The order a sort condition puts values in.
	/// </summary>
	public enum SortDirection
	{
		/// <summary>
		/// Smallest first (numbers, then text from A, then FALSE and TRUE, then errors; blank cells last).
		/// </summary>
		Ascending,

		/// <summary>
		/// Largest first (blank cells still last).
		/// </summary>
		Descending,
	}
}
