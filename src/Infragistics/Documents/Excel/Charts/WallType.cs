namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The walls of a 3-D chart.
	/// </summary>
	public enum WallType
	{
		All,
		Back,
		Side,
		Floor,
	}
}
