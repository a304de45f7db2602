namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The comparison a filter condition makes between a cell's value and its operand.
	/// </summary>
	public enum FilterComparisionOperator
	{
		Equals,
		NotEquals,
		LessThan,
		LessThanOrEqualTo,
		GreaterThan,
		GreaterThanOrEqualTo,
		Custom,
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
