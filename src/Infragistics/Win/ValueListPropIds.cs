namespace Infragistics.Win
{
	/// <summary>
	/// The ids a value list and its items notify their property changes with.
	/// </summary>
	public enum ValueListPropIds
	{
		Add,
		AddRange,
		Appearance,
		CheckState,
		Clear,
		DataValue,
		DisplayStyle,
		DisplayText,
		DropDownListWidth,
		FormatProvider,
		FormatString,
		MaxDropDownItems,
		PreferredDropDownSize,
		Remove,
		SortStyle,
		ValueList,
		ValueListItem,
		ValueListItems
	}
}
