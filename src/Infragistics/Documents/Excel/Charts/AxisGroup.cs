namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The group (primary or secondary) of a chart's axes a series is plotted on.
	/// </summary>
	public enum AxisGroup
	{
		Primary,
		Secondary,
	}
}
