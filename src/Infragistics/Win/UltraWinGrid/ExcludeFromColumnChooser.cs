namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the ExcludeFromColumnChooser setting of a band or a column.
	/// </summary>
	public enum ExcludeFromColumnChooser
	{
		Default,
		True,
		False
	}
}
