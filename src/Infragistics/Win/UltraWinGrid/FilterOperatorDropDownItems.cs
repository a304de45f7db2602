namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The comparison operators a column's filter operator drop down lists, one flag for each operator.
	/// </summary>
	[System.Flags]
	public enum FilterOperatorDropDownItems
	{
		Default = 0,
		Equals = 0x1,
		NotEquals = 0x2,
		LessThan = 0x4,
		LessThanOrEqualTo = 0x8,
		GreaterThan = 0x10,
		GreaterThanOrEqualTo = 0x20,
		Custom = 0x40,
		Like = 0x80,
		Match = 0x100,
		NotLike = 0x200,
		DoesNotMatch = 0x400,
		StartsWith = 0x800,
		DoesNotStartWith = 0x1000,
		EndsWith = 0x2000,
		DoesNotEndWith = 0x4000,
		Contains = 0x8000,
		DoesNotContain = 0x10000,
		All = 0x1FFFF
	}
}
