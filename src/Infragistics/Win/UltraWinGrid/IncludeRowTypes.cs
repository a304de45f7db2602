namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's IncludeRowTypes setting.
	/// </summary>
	public enum IncludeRowTypes
	{
		DataRowsOnly,
		SpecialRows
	}
}
