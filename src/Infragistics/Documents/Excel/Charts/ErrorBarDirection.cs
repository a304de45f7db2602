namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The directions error bars extend in.
	/// </summary>
	public enum ErrorBarDirection
	{
		Both,
		Minus,
		Plus,
	}
}
