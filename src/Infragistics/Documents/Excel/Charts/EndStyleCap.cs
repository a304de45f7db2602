namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The end style of error bars.
	/// </summary>
	public enum EndStyleCap
	{
		Cap,
		NoCap,
	}
}
