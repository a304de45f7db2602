namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// What the cells of a series' x values hold.
	/// </summary>
	internal enum XValuesDataType
	{
		Auto,
		Number,
		String,
		StringArray,
	}
}
