namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// How the categories of a category axis are scaled.
	/// </summary>
	public enum CategoryType
	{
		Automatic,
		AutomaticScale,
		CategoryScale,
		TimeScale,
	}
}
