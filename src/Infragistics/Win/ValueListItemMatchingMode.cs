namespace Infragistics.Win
{
	/// <summary>
	/// How text is matched against the items of a value list that have no display text: through
	/// the data value's text (Default, AllowConvertDataValueToString), not at all
	/// (DoNotConvertDataValueToString), or only when the data value is itself text
	/// (DataValueMustMatchDataType).
	/// </summary>
	public enum ValueListItemMatchingMode
	{
		Default,
		AllowConvertDataValueToString,
		DoNotConvertDataValueToString,
		DataValueMustMatchDataType
	}
}
