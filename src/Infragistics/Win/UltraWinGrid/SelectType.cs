namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's SelectTypeCell, SelectTypeCol, SelectTypeRow and SelectTypeGroupByRow settings.
	/// </summary>
	public enum SelectType
	{
		Default,
		None,
		Single,
		Extended,
		SingleAutoDrag,
		ExtendedAutoDrag
	}
}
