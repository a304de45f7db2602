namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Up or down bars of a line chart.
	/// </summary>
	public enum UpDownBarType
	{
		Up,
		Down,
	}
}
