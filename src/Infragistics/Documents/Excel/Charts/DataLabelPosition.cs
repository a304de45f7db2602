namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Where the data labels of a series stand relative to their data points.
	/// </summary>
	public enum DataLabelPosition
	{
		Default,
		BestFit,
		Center,
		InsideBase,
		InsideEnd,
		OutsideEnd,
		Above,
		Below,
		Left,
		Right,
		Custom,
	}
}
