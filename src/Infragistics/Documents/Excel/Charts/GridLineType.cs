namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Major or minor gridlines of an axis.
	/// </summary>
	public enum GridLineType
	{
		Major,
		Minor,
	}
}
