namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// What the cells of a series' values hold.
	/// </summary>
	internal enum SeriesValuesType
	{
		Numeric,
		String,
		Singular,
	}
}
