namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's ViewStyleSpecialFlags setting.
	/// </summary>
	[System.Flags]
	public enum ViewStyleSpecialFlags
	{
		DrawParentConnector = 1,
		DrawLongParentConnector = 2
	}
}
