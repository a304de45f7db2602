namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the column's FilterOperandStyle setting: the editor of the filter row's operand cell.
	/// </summary>
	public enum FilterOperandStyle
	{
		Default,
		None,
		Disabled,
		Combo,
		DropDownList,
		UseColumnEditor
	}
}
