namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's XsdConstraintFlags setting.
	/// </summary>
	[System.Flags]
	public enum XsdConstraintFlags
	{
		MinRows = 1,
		MaxRows = 2,
		Enumeration = 4
	}
}
