namespace Infragistics.Win
{
	/// <summary>
	/// What the items of a value list show. Default shows the display text, or the data value when
	/// an item has no display text.
	/// </summary>
	public enum ValueListDisplayStyle
	{
		Default,
		DisplayText,
		DataValue,
		Picture,
		DisplayTextAndPicture,
		DataValueAndPicture
	}
}
