namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the column's FilterOperatorLocation setting: where the filter row shows the operator of a column.
	/// </summary>
	public enum FilterOperatorLocation
	{
		Default,
		WithOperand,
		AboveOperand,
		Hidden
	}
}
