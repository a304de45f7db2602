namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Specifies the location of the checkbox in the column header (always left, right, or center).
	/// </summary>
	public enum HeaderCheckBoxAlignment
	{
		Default,
		Top,
		Bottom,
		Center,
		Left,
		Right
	}
}
