namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The comparison operator a filter row's cell starts with; Default leaves it to the override chain.
	/// </summary>
	public enum FilterOperatorDefaultValue
	{
		Default,
		Equals,
		NotEquals,
		LessThan,
		LessThanOrEqualTo,
		GreaterThan,
		GreaterThanOrEqualTo,
		Like,
		Match,
		NotLike,
		DoesNotMatch,
		StartsWith,
		DoesNotStartWith,
		EndsWith,
		DoesNotEndWith,
		Contains,
		DoesNotContain
	}
}
